/*
 * Loads gamma spectra from ANSI N42 XML files into Spectrum_IO's shared ST_DATA array, and saves
 * one ST_DATA back as N42 XML. Read loads the document with comments dropped and no external
 * resolution, then passes it to Read_2012 or Read_2006 according to the root element's name. Each
 * reader gathers spectrum, detector and calibration nodes with descendant XPath queries and skips
 * spectra tied to non-gamma detectors. It fills one array slot per kept spectrum through helpers
 * that parse header fields, calibrations, channel counts, timestamps and durations. A primary load
 * rebuilds the whole array, while background and reference loads write one spectrum into a slot
 * whose index Spectrum_IO supplies, so they need an array from an earlier primary load. Write
 * produces the newer layout with fixed detector and calibration ids, which Read_2012 resolves when
 * the file is read back.
 */
#region NameSpaces

using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion //NameSpaces

namespace MCAIOx
{
    /// <summary>
    /// The class holds no instance state. Results go only into the three static lists below and
    /// into Spectrum_IO's array, so each read replaces what the previous read left there, and two
    /// reads running at once would work on the same storage.
    /// </summary>
    static class ANSI_N42_IO
    {

        #region Declarations

        /// <summary>
        /// Captured once and used only to break the calibration warning text into lines.
        /// </summary>
        static readonly string newLine = Environment.NewLine;
        // Create Tables
        internal static List<Detector> detectors;
        /// <summary>
        /// Rebuilt from scratch on every Read_2012 call. Read_2006 never assigns these lists, so
        /// after a file in the older layout they still hold the entries from the last newer-layout
        /// file read, if there was one.
        /// </summary>
        internal static List<EnergyCalibration> energyCalibrations;
        /// <summary>
        /// An entry is added only after its FWHMCalibration's last child has been read and
        /// MakeCoefficients has run, so every entry in the list has been through that step.
        /// </summary>
        internal static List<FWHMCalibration> FWHMCalibrations;

        #endregion //Declarations

        
        #region Open N42 Files

        //----------------------------------------------------------------------------
        // Read ANSI N42 file header
        // First, figure out if we are reading an N42-2006 file or N42-2012
        // The way xml objects are stored will be different, so we need two separate
        //  methods to read the file
        //----------------------------------------------------------------------------
        internal static bool Read(String fileName, Spectrum_IO.SpectrumType spectrumType, out String message)
        {
            // Returns false with message set when the chosen reader finds no instrument data node
            // or no spectrum elements. Otherwise it returns true, and message may then hold a
            // calibration warning. Errors from opening the file, from malformed XML and from most
            // number conversions inside the readers are not caught here and reach the caller as
            // exceptions.
            message = String.Empty;

            // XmlDocument keeps PreserveWhitespace false, so the indentation between elements is
            // not loaded as text nodes. The XmlElement casts in the sibling walks of both readers
            // depend on meeting only element nodes.
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, the load does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            // DtdProcessing.Parse lets a file that carries a DOCTYPE load; the default setting,
            // Prohibit, would throw on it instead.
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            // The reader is disposed as soon as Load returns, so the file is not held open while
            // the spectrum readers run.
            using (XmlReader reader = XmlReader.Create(fileName, settings))
                doc.Load(reader);
            XmlNode root = doc.DocumentElement;

            // XML numbers and durations have a decimal point, whatever the user's culture.
            using (new SegreChart.InvariantCultureScope())
            {
                // The switch compares the qualified name, so a root written with a prefix, such as
                // n42:RadInstrumentData, does not match the first case and goes to Read_2006.
                switch (root.Name)
                {
                    case "RadInstrumentData":
                        return Read_2012(doc, spectrumType, out message);
                    case "N42InstrumentData":
                        return Read_2006(doc, spectrumType, out message);
                    default:
                        // Roots with any other name also go to Read_2006, which then looks for an
                        // N42InstrumentData descendant and returns false with a message if there
                        // is none.
                        return Read_2006(doc, spectrumType, out message);
                }
            }
        }


        //----------------------------------------------------------------------------
        // Read ANSI N42-2012 data format
        //----------------------------------------------------------------------------
        private static bool Read_2012(XmlDocument doc, Spectrum_IO.SpectrumType spectrumType, out String message)
        {
            // Both false returns below happen before any Spectrum_IO field or static list is
            // touched, so a rejected file leaves the data from earlier loads intact.
            message = String.Empty;
            XmlNode root = doc.DocumentElement;

            // The three prefixes are bound only for the XPath queries. n42Header takes the prefix
            // whose URI equals the root's namespace. For a root in no namespace, or in an unlisted
            // one, it stays empty, and an unprefixed XPath name then matches only elements in no
            // namespace, so a file in an unlisted namespace finds no spectra and returns false.
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("dndons", "http://www.DNDO.gov/N42Schema/2006/DNDOSchema");
            ns.AddNamespace("dndoarns", "http://www.DNDO.gov/N42Schema/2006/DNDOARSchema");
            ns.AddNamespace("n42", "http://physics.nist.gov/N42/2011/N42");
            String n42Header = String.Empty;
            // The prefix is used only for the XPath queries. Element Name comparisons later use a
            // bare name, which matches only when the file uses a default namespace with no prefix.
            if (root.NamespaceURI == "http://www.DNDO.gov/N42Schema/2006/DNDOSchema")
                n42Header = "dndons:"; // Not useful for 2012 files, the old name space was used
            else if (root.NamespaceURI == "http://www.DNDO.gov/N42Schema/2006/DNDOARSchema")
            {
                n42Header = "dndoarns:"; // Not useful for 2012 files, the old name space was used
            }
            else if (root.NamespaceURI == "http://physics.nist.gov/N42/2011/N42")
                n42Header = "n42:";

            // Allow for Summation and BackGround data
            XmlNodeList nL;
            // A root with another name is accepted only when some descendant is a
            // RadInstrumentData element in the namespace chosen above.
            if (root.Name != "RadInstrumentData")
            {
                nL = root.SelectNodes("//" + n42Header + "RadInstrumentData", ns);
                if (nL.Count <= 0)
                {
                    message = "No RadInstrumentData nodes found";
                    return (false);
                }
            }
            //
            //
            // Start parsing file
            XmlNodeList riNL = root.SelectNodes("//" + n42Header + "RadInstrumentInformation", ns);
            // Each query starts with //, so it searches the whole document and returns matches
            // from every nesting level as one flat list in document order. The position of a node
            // in these lists therefore does not tie it to any particular measurement.
            XmlNodeList rdNL = root.SelectNodes("//" + n42Header + "RadDetectorInformation", ns);
            XmlNodeList ecNL = root.SelectNodes("//" + n42Header + "EnergyCalibration", ns);
            XmlNodeList fcNL = root.SelectNodes("//" + n42Header + "FWHMCalibration", ns);
            XmlNodeList rmNL = root.SelectNodes("//" + n42Header + "RadMeasurement", ns);
            XmlNodeList sNL = root.SelectNodes("//" + n42Header + "Spectrum", ns);
            XmlNodeList sumNL = root.SelectNodes("//" + n42Header + "SpectrumSummed", ns);
            XmlNodeList bgNL = root.SelectNodes("//" + n42Header + "BackgroundSpectrum", ns);

            // Reset appropriate n42Header string
            n42Header = String.Empty;

            if ((sNL.Count <= 0) && (sumNL.Count <= 0) && (bgNL.Count <= 0))
            {
                // The message starts with a line break and lists all three counts, each on its own
                // line; when this branch runs, all three are zero.
                message = "\nFound " + sNL.Count + " <Spectrum> nodes\n" + sumNL.Count + " <SpectrumSummed> nodes\n" + bgNL.Count
                        + " <BackgroundSpectrum> nodes";

                return (false);
            }

            // Spectrum elements take precedence; RadMeasurement nodes are the fallback. Spectra
            // found only as SpectrumSummed or BackgroundSpectrum pass the check above but leave
            // spNL null.
            XmlNodeList spNL = null;
            if (sNL.Count > 0)
                spNL = sNL;
            else if (rmNL.Count > 0)
                spNL = rmNL;


            // iOffset is the first array slot to fill and SpectraToProcess is the number of spNL
            // entries to try. In background and reference mode the loop below may raise
            // SpectraToProcess when it skips a non-gamma spectrum.
            int iOffset = 0;
            int SpectraToProcess = 0;
            // Primary mode tries every entry in spNL and replaces the shared array, discarding
            // every spectrum from earlier loads. The other two modes fill one slot of the existing
            // array, so that array must already exist from an earlier primary load.
            if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
            {
                // Example: four Spectrum elements set nPrimarySpectra to 4 and allocate six slots;
                // if one of them is skipped later, the count drops to 3 at the end of the method.
                Spectrum_IO.nPrimarySpectra = SpectraToProcess = spNL.Count;
                // Two slots past the primary spectra are allocated; the background and reference
                // indexes are expected to fall in that range.
                Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                // Every slot, the two extra ones included, gets a fresh ST_DATA, so a primary load
                // starts from clean slots.
                for (int i = 0; i < (Spectrum_IO.nPrimarySpectra + 2); i++)
                {
                    Spectrum_IO.st_DataArray[i] = new ST_DATA();
                }
                iOffset = 0;
            }
            else if (spectrumType == Spectrum_IO.SpectrumType.background)
            {
                // The slot at BackgroundSpectrumIndex is overwritten field by field rather than
                // replaced, so any field this file does not set keeps the value left by whatever
                // was loaded into that slot before.
                iOffset = Spectrum_IO.BackgroundSpectrumIndex;
                SpectraToProcess = 1;
            }
            else if (spectrumType == Spectrum_IO.SpectrumType.reference)
            {
                // Handled the same way as the background case: one spectrum written into the
                // existing slot at ReferenceSpectrumIndex.
                iOffset = Spectrum_IO.ReferenceSpectrumIndex;
                SpectraToProcess = 1;
            }

            // Parse General Radiological Instrument Data
            XmlElement element = (XmlElement)riNL.Item(0);
            // The first RadInstrumentInformation must exist and must start with an element child.
            // Without one, element or child is null and the walk throws a NullReferenceException.
            XmlElement child = (XmlElement)element.FirstChild;
            XmlElement lastchild = (XmlElement)element.LastChild;
            String infoName;
            // Sibling walks here and below stop when they reach the last child node.
            // Comments are dropped at load; other non-element nodes make the cast fail.
            while (true)
            {
                if (child.Name == (n42Header + "RadInstrumentManufacturerName"))
                    infoName = child.InnerText;
                else if (child.Name == (n42Header + "RadInstrumentModelName"))
                    infoName = child.InnerText;
                else if (child.Name == (n42Header + "RadInstrumentClassCode"))
                    infoName = child.InnerText;
                if (child == lastchild) break;

                child = (XmlElement)child.NextSibling;
            }


            // Parse General Radiological Instrument Detector Data
            detectors = new List<Detector>();
            // Each RadDetectorInformation becomes one Detector holding its id, its category and
            // kind codes and any Characteristic entries. The spectrum loop later looks detectors
            // up by that id to decide whether to keep a spectrum.
            for (int i = 0; i < rdNL.Count; i++)
            {
                Detector detector = new Detector();
                element = (XmlElement)rdNL.Item(i);
                // GetAttribute returns an empty string when id is missing. Such a detector never
                // matches, because a spectrum with an empty reference skips the lookup.
                detector.ID = element.GetAttribute("id").Trim();
                child = (XmlElement)element.FirstChild;
                lastchild = (XmlElement)element.LastChild;

                while (true)
                {
                    // The codes are stored as raw inner text, with no trimming and no change of
                    // case.
                    if (child.Name == (n42Header + "RadDetectorCategoryCode"))
                        detector.CategoryCode = child.InnerText;
                    else if (child.Name == (n42Header + "RadDetectorKindCode"))
                        detector.KindCode = child.InnerText;
                    else if (child.Name == (n42Header + "RadDetectorVolumeValue"))
                        Convert.ToDouble(child.InnerText);
                    else if (child.Name == (n42Header + "RadDetectorCharacteristics"))
                    {
                        XmlElement subchild = (XmlElement)child.FirstChild;
                        XmlElement sublastchild = (XmlElement)child.LastChild;
                        while (true)
                        {
                            // Only children named Characteristic produce entries. Other children
                            // of RadDetectorCharacteristics are stepped over, but they still count
                            // toward reaching the last child.
                            if (subchild.Name == (n42Header + "Characteristic"))
                            {
                                // Each Characteristic element gets a fresh object, so a field
                                // missing from one element does not inherit the previous entry's
                                // value.
                                Characteristic characteristic = new Characteristic();
                                XmlElement grandchild = (XmlElement)subchild.FirstChild;
                                XmlElement grandlastchild = (XmlElement)subchild.LastChild;
                                while (true)
                                {
                                    if (grandchild.Name == (n42Header + "CharacteristicName"))
                                        characteristic.Name = grandchild.InnerText;
                                    else if (grandchild.Name == (n42Header + "CharacteristicValue"))
                                        characteristic.Value = grandchild.InnerText;
                                    else if (grandchild.Name == (n42Header + "CharacteristicValueUnits"))
                                        characteristic.Units = grandchild.InnerText;
                                    else if (grandchild.Name == (n42Header + "CharacteristicValueDataClassCode"))
                                        characteristic.ClassCode = grandchild.InnerText;

                                    if (grandchild == grandlastchild)
                                    {
                                        // The entry is added when its last child is reached, so it
                                        // is added once, after every field it contains has been
                                        // read.
                                        detector.characteristics.Add(characteristic);
                                        break;
                                    }
                                    grandchild = (XmlElement)grandchild.NextSibling;
                                }
                            }

                            if (subchild == sublastchild) break;
                            subchild = (XmlElement)subchild.NextSibling;
                        }
                    }
                    if (child == lastchild)
                    {
                        // The detector is added when its last child has been processed, so its
                        // characteristics list is complete by then, and each
                        // RadDetectorInformation adds exactly one detector.
                        detectors.Add(detector);
                        break;
                    }

                    child = (XmlElement)child.NextSibling;
                }
            }

            // Find Energy calibrations
            energyCalibrations = new List<EnergyCalibration>();
            // Each EnergyCalibration becomes an entry keyed by its trimmed id. Entries with the
            // same id are all kept, and the spectrum loop applies every match in list order, so
            // the last one wins.
            for (int i = 0; i < ecNL.Count; i++)
            {
                EnergyCalibration enCal = new EnergyCalibration();
                XmlNode enNode = ecNL.Item(i);
                element = (XmlElement)enNode;
                enCal.ID = element.GetAttribute("id").Trim();
                // The first child must be an element. A calibration with no children gives null,
                // and one whose first child is text fails the cast.
                child = (XmlElement)element.FirstChild;
                // Only the first child's text is kept as the coefficient string, whatever element
                // that is.
                enCal.Coefficients = child.InnerText;

                energyCalibrations.Add(enCal);
            }

            // Find FWHM calibrations
            FWHMCalibrations = new List<FWHMCalibration>();
            // Each FWHMCalibration contributes its trimmed id and the EnergyValues and FWHMValues
            // texts, which are stored as given, before MakeCoefficients runs on the entry.
            for (int i = 0; i < fcNL.Count; i++)
            {
                FWHMCalibration fwhmCal = new FWHMCalibration();
                XmlNode enNode = fcNL.Item(i);
                element = (XmlElement)enNode;
                fwhmCal.ID = element.GetAttribute("id").Trim();
                child = (XmlElement)element.FirstChild;
                lastchild = (XmlElement)element.LastChild;
                while (true)
                {
                    // The text is kept exactly as found; nothing is split or converted in this
                    // loop.
                    if (child.Name == (n42Header + "EnergyValues"))
                        fwhmCal.Energies = child.InnerText;
                    else if (child.Name == (n42Header + "FWHMValues"))
                        fwhmCal.FWHMs = child.InnerText;

                    if (child == lastchild)
                    {
                        // Coefficients are built only after both EnergyValues and FWHMValues have
                        // been read, because the walk ends on the last child.
                        fwhmCal.MakeCoefficients();
                        FWHMCalibrations.Add(fwhmCal);
                        break;
                    }

                    child = (XmlElement)child.NextSibling;
                }
            }

            // Process spectra
            int nSkipped = 0;
            // nSkipped shifts later spectra down so kept gamma spectra stay contiguous. Example:
            // with the spectra A, neutron and B, B is stored in slot 1.
            for (int i = 0; i < SpectraToProcess; i++)
            {
                // iSpectrum counts every spNL entry tried, skipped ones included. The slot
                // actually written is iSpectrum - nSkipped.
                int iSpectrum = iOffset + i;

                XmlNode node = spNL.Item(i);
                String name = node.Name;
                element = (XmlElement)node;
                // A missing radDetectorInformationReference gives an empty string, and the
                // spectrum is then kept without any detector lookup.
                String detName = element.GetAttribute("radDetectorInformationReference").Trim();
                bool skip = false;
                // A spectrum is skipped only when its referenced detector exists and is not of
                // category "Gamma". An unknown reference keeps the spectrum.
                if (detName.Length > 0)
                {
                    for (int j = 0; j < detectors.Count; j++)
                    {
                        Detector det = detectors[j];
                        // IDs must match exactly and case-sensitively; both sides were trimmed
                        // when they were read.
                        if (det.ID == detName)
                        {
                            // CategoryCode must be exactly "Gamma". A detector coded "gamma", or "
                            // Gamma" with surrounding whitespace, counts as non-gamma, and its
                            // spectra are skipped.
                            if (det.CategoryCode != "Gamma")
                            {
                                nSkipped++;
                                skip = true;
                            }
                        }
                    }
                }
                if (skip)
                {
                    // In background or reference mode a skip lengthens the loop by one, up to
                    // spNL.Count, so the next spectrum is tried for the same slot. Example: with
                    // spectra neutron then A, i = 0 is skipped and nSkipped becomes 1; i = 1 gives
                    // iSpectrum = iOffset + 1, and subtracting nSkipped writes A into slot
                    // iOffset.
                    if (spectrumType != Spectrum_IO.SpectrumType.spectrum && SpectraToProcess < spNL.Count)
                        SpectraToProcess++;
                    continue;
                }


                // The spectrum's own id becomes the sample title. Without an id, the title already
                // in the slot stays.
                name = element.GetAttribute("id").Trim();
                if (name.Length > 0)
                    Spectrum_IO.st_DataArray[iSpectrum - nSkipped].szSampleTitle = name;

                String energyCalibrationReference = element.GetAttribute("energyCalibrationReference").Trim();
                // An empty or unmatched reference leaves the energy fields as they are, and the
                // gain check after the channel data then decides whether the fallback scale
                // applies.
                if (energyCalibrationReference.Length > 0)
                {
                    for (int j = 0; j < energyCalibrations.Count; j++)
                    {
                        EnergyCalibration enCal = energyCalibrations[j];
                        if (enCal.ID == energyCalibrationReference)
                        {
                            name = enCal.Coefficients;
                            // An empty separator array splits on whitespace. A missing quadratic
                            // coefficient is taken as zero.
                            string[] coefficients = name.Split(new Char[] { }, StringSplitOptions.RemoveEmptyEntries);

                            // Example: coefficients "-1.2 0.75 0.0002" give EZero -1.2, EGain 0.75
                            // and EQuad 0.0002, while "5 2" gives EZero 5, EGain 2 and EQuad 0. A
                            // single token leaves coefficients[1] out of range, and that exception
                            // is not caught.
                            Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEZero = Convert.ToSingle(coefficients[0]);
                            Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEGain = Convert.ToSingle(coefficients[1]);
                            Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEQuad = (coefficients.Length > 2) ? Convert.ToSingle(coefficients[2]) : 0.0F;
                        }
                    }
                }

                String FWHMCalibrationReference = element.GetAttribute("FWHMCalibrationReference").Trim();
                if (FWHMCalibrationReference.Length > 0)
                {
                    for (int j = 0; j < FWHMCalibrations.Count; j++)
                    {
                        FWHMCalibration fwhmCal = FWHMCalibrations[j];
                        if (fwhmCal.ID == FWHMCalibrationReference)
                        {
                            // All five FWHM fields are copied together from the matching
                            // calibration, so when ids repeat, the last match in the list supplies
                            // the whole set.
                            Spectrum_IO.st_DataArray[iSpectrum - nSkipped].lFWtype = (int)fwhmCal.Type;
                            Spectrum_IO.st_DataArray[iSpectrum - nSkipped].szFwEqn = fwhmCal.Equation;
                            Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fFWZero = Convert.ToSingle(fwhmCal.Zero);
                            Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fFWSlope = Convert.ToSingle(fwhmCal.Slope);
                            Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fFWQuad = Convert.ToSingle(fwhmCal.Quad);
                        }
                    }
                }

                // Channel data is read before the gain check below because the fallback gain needs
                // nChannels.
                Parse_N42_2012_SpectralData(node, ref Spectrum_IO.st_DataArray[iSpectrum - nSkipped], n42Header, iSpectrum - nSkipped);
                // If no usable gain was found, a linear 0 to 3000 keV scale is used. Example: 1024
                // channels gives 3000 / 1024 ≈ 2.93 keV per channel. Only the warning from the
                // last spectrum that needs it stays in message.
                if (Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEGain <= 0)
                {
                    // All three terms are replaced together, so an offset or quadratic term read
                    // alongside a zero or negative gain is discarded as well.
                    Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEZero = 0.0F;
                    Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEGain = 3000.0F / Spectrum_IO.st_DataArray[iSpectrum - nSkipped].nChannels;
                    Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEQuad = 0.0F;

                    message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
                }
            }
            // The skipped count is subtracted only when the primary spectra were loaded on this call.
            if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                Spectrum_IO.nPrimarySpectra -= nSkipped;

            // Returns true even when every spectrum was skipped; in primary mode nPrimarySpectra
            // then ends at zero.
            return true;
        }

        /// <summary>
        /// Reads times, channel data and location from the RadMeasurement or DerivedData element
        /// that encloses node. The walk climbs ancestors until it finds one of these and assumes
        /// one exists. Only the Spectrum child that is node itself is parsed into index.
        /// </summary>
        private static void Parse_N42_2012_SpectralData(XmlNode node, ref ST_DATA st_Data, String n42_Header, int index)
        {
            string name;

            string state = "SPECTRUM";

            // Find the start time attribute
            XmlElement parent;
            XmlElement child = (XmlElement)node;
            name = child.Name;
            parent = (XmlElement)node.ParentNode;
            // The ancestor search starts at the parent, so node itself is never matched.
            while (!(parent.Name == (n42_Header + "RadMeasurement")) && !(parent.Name == (n42_Header + "DerivedData")))
            {
                // Without a RadMeasurement or DerivedData ancestor, the climb reaches the document
                // node, whose cast to XmlElement fails, so a Spectrum outside those elements ends
                // the whole read with an exception.
                parent = (XmlElement)parent.ParentNode;
                name = parent.Name;
            }

            // Every child of the ancestor is visited. When one RadMeasurement holds several
            // Spectrum elements, each call copies the same start time, real time and location into
            // its own slot, while live time and channel data come only from the Spectrum that is
            // node.
            child = (XmlElement)parent.FirstChild;
            XmlElement lastchild = (XmlElement)parent.LastChild;
            while (true)
            {
                if (child.Name == (n42_Header + "StartDateTime"))
                {
                    if (state == "SPECTRUM")
                    {
                        st_Data.stAcqStartTime = ISO_8601_String_to_tmTime(child.InnerText);
                    };
                }
                else if (child.Name == (n42_Header + "RealTimeDuration"))
                {
                    // Example: a RealTimeDuration of "PT5M" gives 300 seconds.
                    float time = FParse_N42_Time(child.InnerText);
                    st_Data.fRealTime = (float)time;
                }
                else if (child.Name == (n42_Header + "Spectrum") && child == node)
                {
                    XmlElement subchild = (XmlElement)child.FirstChild;
                    XmlElement sublastchild = (XmlElement)child.LastChild;
                    while (true)
                    {
                        // Live time is read from inside the Spectrum and real time from the
                        // measurement level, so spectra sharing a measurement can differ in live
                        // time but not in real time.
                        if (subchild.Name == (n42_Header + "LiveTimeDuration"))
                        {
                            float time = FParse_N42_Time(subchild.InnerText);
                            st_Data.fLiveTime = (float)time;
                        }
                        else if (subchild.Name == (n42_Header + "ChannelData"))
                        {
                            String compression = String.Empty;
                            String CountedZeros = "CountedZeroes";
                            // Only the exact 2012 attribute value "CountedZeroes" turns on
                            // decompression.
                            if (subchild.GetAttribute("compressionCode") == CountedZeros)
                                compression = CountedZeros;

                            // index is the slot that st_Data refers to, so the channel counts and
                            // nChannels land in the same slot as the times set through st_Data.
                            Parse_N42_Spectral_Data(subchild.InnerText, compression, index);
                        }

                        if (subchild == sublastchild)
                            break;
                        subchild = (XmlElement)subchild.NextSibling;
                    }
                }
                else if (child.Name == (n42_Header + "RadInstrumentState"))
                {
                    // The instrument state may come before or after the Spectrum; either way its
                    // coordinates reach st_Data, because the walk visits every child of the
                    // ancestor.
                    XmlElement subchild = (XmlElement)child.FirstChild;
                    XmlElement sublastchild = (XmlElement)child.LastChild;
                    while (true)
                    {
                        if (subchild.Name == (n42_Header + "RadInstrumentModeCode"))
                        {
                            String modeCode = subchild.InnerText;
                        }
                        else if (subchild.Name == (n42_Header + "StateVector"))
                        {
                            XmlElement grandchild = (XmlElement)subchild.FirstChild;
                            XmlElement grandlastchild = (XmlElement)subchild.LastChild;
                            while (true)
                            {
                                if (grandchild.Name == (n42_Header + "GeographicPoint"))
                                {
                                    XmlElement grandgrandchild = (XmlElement)grandchild.FirstChild;
                                    XmlElement grandgrandlastchild = (XmlElement)grandchild.LastChild;
                                    while (true)
                                    {

                                        if (grandgrandchild.Name == (n42_Header + "LatitudeValue"))
                                            st_Data.location.Latitude = Convert.ToDouble(grandgrandchild.InnerText);
                                        else if (grandgrandchild.Name == (n42_Header + "LongitudeValue"))
                                            st_Data.location.Longitude = Convert.ToDouble(grandgrandchild.InnerText);
                                        else if (grandgrandchild.Name == (n42_Header + "ElevationValue"))
                                            st_Data.location.Elevation = Convert.ToDouble(grandgrandchild.InnerText);
                                        else if (grandgrandchild.Name == (n42_Header + "GeoPointAccuracyValue"))
                                            Convert.ToDouble(grandgrandchild.InnerText);
                                        else if (grandgrandchild.Name == (n42_Header + "ElevationAccuracyValue"))
                                            Convert.ToDouble(grandgrandchild.InnerText);
                                        if (grandgrandchild == grandgrandlastchild)
                                            break;
                                        grandgrandchild = (XmlElement)grandgrandchild.NextSibling;
                                    }

                                }
                                else if (grandchild.Name == (n42_Header + "Orientation"))
                                {
                                }
                                else if (grandchild.Name == (n42_Header + "SpeedValue"))
                                {
                                    Convert.ToDouble(grandchild.InnerText);
                                }
                                if (grandchild == grandlastchild)
                                    break;
                                grandchild = (XmlElement)grandchild.NextSibling;
                            }
                        }
                        if (subchild == sublastchild)
                            break;
                        subchild = (XmlElement)subchild.NextSibling;
                    }
                }
                // The walk ends at the ancestor's last child, and Read_2012 then runs the gain
                // check for this slot.
                if (child == lastchild)
                    return;
                child = (XmlElement)child.NextSibling;
            }
        }


        //----------------------------------------------------------------------------
        // Read ANSI N42-2006 data format
        //----------------------------------------------------------------------------
        private static bool Read_2006(XmlDocument doc, Spectrum_IO.SpectrumType spectrumType, out String message)
        {
            // As in Read_2012, both false returns come before Spectrum_IO is changed, so a
            // rejected file leaves earlier spectra untouched.
            message = String.Empty;
            XmlNode root = doc.DocumentElement;

            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("dndons", "http://www.DNDO.gov/N42Schema/2006/DNDOSchema");
            ns.AddNamespace("dndoarns", "http://www.DNDO.gov/N42Schema/2006/DNDOARSchema");
            // This URI differs from the one Read_2012 binds to the same prefix, so each reader
            // recognizes only its own schema namespace for the n42 prefix.
            ns.AddNamespace("n42", "http://physics.nist.gov/Divisions/Div846/Gp4/ANSIN4242/2005/ANSIN4242");
            String n42Header = String.Empty;
            if (root.NamespaceURI == "http://www.DNDO.gov/N42Schema/2006/DNDOSchema")
                n42Header = "dndons:";
            else if (root.NamespaceURI == "http://www.DNDO.gov/N42Schema/2006/DNDOARSchema")
                n42Header = "dndoarns:";
            else if (root.NamespaceURI == "http://physics.nist.gov/Divisions/Div846/Gp4/ANSIN4242/2005/ANSIN4242")
                n42Header = "n42:";

            // Allow for Summation and Background data
            XmlNodeList nL;
            if (root.Name != "N42InstrumentData")
            {
                nL = root.SelectNodes("//" + n42Header + "N42InstrumentData", ns);
                if (nL.Count <= 0)
                {
                    message = "No N42InstrumentData nodes found";
                    return(false);
                }
            }

            //  Start parsing file 
            XmlNodeList measurementNL = root.SelectNodes("//" + n42Header + "Measurement", ns);
            // Calibration elements are gathered from the whole document, so a spectrum's
            // CalibrationIDs can name one defined anywhere in the file, not only one under that
            // spectrum.
            XmlNodeList calibrationNL = root.SelectNodes("//" + n42Header + "Calibration", ns);
            XmlNodeList sNL = root.SelectNodes("//" + n42Header + "Spectrum", ns);

            XmlNodeList sumNL = root.SelectNodes("//" + n42Header + "SpectrumSummed", ns);
            XmlNodeList bgNL = root.SelectNodes("//" + n42Header + "BackgroundSpectrum", ns);

            // Reset appropriate n42Header string
            n42Header = String.Empty;

            if ((sNL.Count <= 0) && (sumNL.Count <= 0) && (bgNL.Count <= 0))
            {
                message = "\nFound " + sNL.Count + " <Spectrum> nodes\n" + sumNL.Count + " <SpectrumSummed> nodes\n" + bgNL.Count
                        + " <BackgroundSpectrum> nodes";

                return (false);
            }

            // Spectrum elements are preferred; Measurement elements are used only when the file
            // has no Spectrum element at all.
            XmlNodeList spNL = null;
            if (sNL.Count > 0)
                spNL = sNL;
            else if (measurementNL.Count > 0)
                spNL = measurementNL;


            int iOffset = 0;
            int SpectraToProcess = 0;
            if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
            {
                Spectrum_IO.nPrimarySpectra = SpectraToProcess = spNL.Count;
                // The slot layout is the same as in Read_2012: one slot per spNL entry, followed
                // by the two extra slots.
                Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                for (int i = 0; i < (Spectrum_IO.nPrimarySpectra+2); i++)
                {
                    Spectrum_IO.st_DataArray[i] = new ST_DATA();
                }
                iOffset = 0;
            }
            else if (spectrumType == Spectrum_IO.SpectrumType.background)
            {
                iOffset = Spectrum_IO.BackgroundSpectrumIndex;
                SpectraToProcess = 1;
            }
            else if (spectrumType == Spectrum_IO.SpectrumType.reference)
            {
                iOffset = Spectrum_IO.ReferenceSpectrumIndex;
                SpectraToProcess = 1;
            }

            int nSkipped = 0;
            for (int i = 0; i < SpectraToProcess; i++)
            {
                int iSpectrum = iOffset + i;

                XmlNode node = spNL.Item(i);
                String name =  node.Name;
                // Header information is written into the slot before the detector check. A skipped
                // spectrum's slot is then reused by the next kept one, which overwrites it.
                Parse_N42_HeaderInfo(node, ref Spectrum_IO.st_DataArray[iSpectrum - nSkipped], n42Header);



                XmlElement child;

                child = (XmlElement)node;
                name = "";
                // The decision here uses the Detector attribute's text instead of a detector
                // lookup. Any other name, or a missing attribute, keeps the spectrum.
                name = child.GetAttribute("Detector").Trim();
                if (name.Length > 0)
                {
                    // Neutron and GM-tube spectra are dropped by name; the comparison ignores
                    // case.
                    if ((name.ToLower() == "neutron") || (name.ToLower() == "gmtube"))
                    {
                        nSkipped++;
                        // The loop is extended the same way as in Read_2012, so a single
                        // background or reference slot is filled by the first kept spectrum.
                        if (spectrumType != Spectrum_IO.SpectrumType.spectrum && SpectraToProcess < spNL.Count)
                            SpectraToProcess++;
                        continue;
                    };
                };

                name = "";
                name = child.GetAttribute("SpectrumID").Trim();
                // When present, SpectrumID overwrites the ItemDescription that
                // Parse_N42_HeaderInfo stored as the title a few steps earlier.
                if (name.Length > 0)
                    Spectrum_IO.st_DataArray[iSpectrum - nSkipped].szSampleTitle = name;

                name = "";
                name = child.GetAttribute("CalibrationIDs").Trim();
                if (name.Length > 0)
                {

                    // CalibrationIDs is a space-separated list, and each ID is applied in turn. A
                    // later calibration of the same type overwrites an earlier one.
                    do
                    {
                        // Example: CalibrationIDs "EC1 FW1" yields "EC1" first, leaving name as
                        // "FW1 ". The second pass yields "FW1" and leaves name empty, which ends
                        // the loop.
                        string theCalibrationID = SGetEnt(ref name);

                        for (int j = 0; j < calibrationNL.Count; j++)
                        {
                            XmlElement calibrationElement = (XmlElement)calibrationNL.Item(j);
                            // The attribute is matched as ID in upper case and compared exactly;
                            // the break means only the first Calibration carrying a given ID is
                            // applied.
                            if (calibrationElement.GetAttribute("ID") == theCalibrationID)
                            {
                                Parse_Calibration_Data(calibrationElement, n42Header, iSpectrum - nSkipped);
                                break;
                            }
                        }

                    } while (name.Length > 0);
                }

                // The spectrum's children are walked after the referenced calibrations have been
                // applied, so in primary mode an inline Calibration of the same type overrides a
                // referenced one.
                child = (XmlElement)node.FirstChild;
                XmlElement lastchild = (XmlElement)node.LastChild;

                // These hold the last parsed times; neither one feeds anything else below.
                float live_time = 0;
                float real_time = 1;
                while (true)
                {
                    if (child.Name == (n42Header + "StartTime"))
                    {
                        // This StartTime is read after Parse_N42_HeaderInfo has set the start from
                        // DetectorData, so the Spectrum's own value wins when both exist.
                        Spectrum_IO.st_DataArray[iSpectrum - nSkipped].stAcqStartTime = ISO_8601_String_to_tmTime(child.InnerText);
                    }
                    else if (child.Name == (n42Header + "RealTime"))
                    {
                        real_time = FParse_N42_Time(child.InnerText);
                        Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fRealTime = real_time;
                    }
                    else if (child.Name == (n42Header + "LiveTime"))
                    {
                        live_time = FParse_N42_Time(child.InnerText);
                        Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fLiveTime = live_time;
                    }
                    else if (child.Name == (n42Header + "Calibration"))
                    {
                        // Inline calibrations are applied only when loading primary spectra.
                        // Calibrations referenced by CalibrationIDs are applied in every mode.
                        if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                        {// load calibration data from the spectrum
                            Parse_Calibration_Data(child, n42Header, iSpectrum - nSkipped);
                        }
                    }
                    else if (child.Name == (n42Header + "ChannelData"))
                    {
                        String compression = "";
                        // The older layout names the attribute Compression. A missing attribute
                        // gives an empty string, and the counts are then parsed as plain values.
                        compression = child.GetAttribute("Compression");
                        Parse_N42_Spectral_Data(child.InnerText, compression, iSpectrum - nSkipped);
                    }
                    if (child == lastchild) break;

                    child = (XmlElement)child.NextSibling;
                }

                // This is the same fallback as in Read_2012, checked after the child walk so that
                // nChannels is set. An Energy calibration parsed for this slot has already
                // replaced the gain with at least its identity value of 1.
                if (Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEGain <= 0)
                {
                    Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEZero = 0.0F;
                    Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEGain = 3000.0F / Spectrum_IO.st_DataArray[iSpectrum - nSkipped].nChannels;
                    Spectrum_IO.st_DataArray[iSpectrum - nSkipped].fEQuad = 0.0F;

                    message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
                }
            }
            // Only primary loads change nPrimarySpectra; background and reference loads leave the
            // primary count as it was.
            if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                Spectrum_IO.nPrimarySpectra -= nSkipped;

            return true;
        }

        /// <summary>
        /// Copies instrument ID, item description, reference date, quantity, coordinates and start
        /// time from the enclosing Measurement element into st_Data. A Measurement ancestor is
        /// required, otherwise the walk reaches the document root and the cast fails.
        /// </summary>
        private static void Parse_N42_HeaderInfo(XmlNode node, ref ST_DATA st_Data, String n42_Header)
        {
            string name;

            string state = "SPECTRUM";

            // Find the start time attribute
            XmlElement parent;
            XmlElement child = (XmlElement)node;
            name = child.Name;
            parent = (XmlElement)node.ParentNode;
            // Unlike the climb in Parse_N42_2012_SpectralData, only a Measurement ancestor ends
            // this climb.
            while (parent.Name != (n42_Header + "Measurement"))
            {
                parent = (XmlElement)parent.ParentNode;
                name = parent.Name;
            }

            // Parse General Radiological Instrument Data
            child = (XmlElement)parent.FirstChild;
            // Every header child of the Measurement is read for each spectrum under it, so spectra
            // sharing a Measurement receive identical header fields.
            XmlElement lastchild = (XmlElement)parent.LastChild;
            while (true)
            {
                if (child.Name == (n42_Header + "InstrumentInformation"))
                {
                    XmlElement subchild = (XmlElement)child.FirstChild;
                    XmlElement sublastchild = (XmlElement)child.LastChild;
                    while (true)
                    {
                        if (subchild.Name == (n42_Header + "InstrumentID"))
                        {
                            // The InstrumentID text goes into the detector description unchanged;
                            // Write_2006 writes the same field back as InstrumentID.
                            st_Data.szDetectorDesc = subchild.InnerText;
                        }

                        if (subchild == sublastchild) break;
                        subchild = (XmlElement)subchild.NextSibling;
                    }
                }

                else if (child.Name == (n42_Header + "MeasuredItemInformation"))
                {
                    XmlElement subchild = (XmlElement)child.FirstChild;
                    XmlElement sublastchild = (XmlElement)child.LastChild;
                    while (true)
                    {
                        if (subchild.Name == (n42_Header + "ItemDescription"))
                        {
                            st_Data.szSampleTitle = subchild.InnerText;
                        }
                        else if (subchild.Name == (n42_Header + "ItemReferenceDate"))
                        {
                            // ItemReferenceDate is stored as the sample stop time. Write_2006
                            // writes that field back as ItemReferenceDate when its year is above
                            // zero.
                            st_Data.stSampleStopTime = ISO_8601_String_to_tmTime(subchild.InnerText);
                        }
                        else if (subchild.Name == (n42_Header + "ItemQuantity"))
                        {
                            st_Data.szSampleUnits = subchild.GetAttribute("Units");
                            // Example: ItemQuantity with Units "g" and text 12.5 gives units "g"
                            // and weight 12.5. A missing Units attribute gives an empty string,
                            // and text that is not a number throws, since this conversion is not
                            // guarded.
                            st_Data.fSampleWeight = Convert.ToSingle(subchild.InnerText);
                        }

                        if (subchild == sublastchild) break;
                        subchild = (XmlElement)subchild.NextSibling;
                    }
                }

                else if (child.Name == (n42_Header + "InstrumentLocation"))
                {
                    XmlElement subchild = (XmlElement)child.FirstChild;
                    XmlElement sublastchild = (XmlElement)child.LastChild;
                    while (true)
                    {
                        if (subchild.Name == (n42_Header + "Coordinates"))
                        {
                            string value = subchild.InnerText;
                            // Coordinates are "lat lon elev" separated by spaces; all three are
                            // required.
                            string[] coords = value.Split(new Char[] { }, StringSplitOptions.RemoveEmptyEntries);
                            // Example: "45.5 -120.25 300" gives latitude 45.5, longitude -120.25
                            // and elevation 300. Fewer than three tokens throws
                            // IndexOutOfRangeException.
                            st_Data.location.Latitude = Convert.ToDouble(coords[0]);
                            st_Data.location.Longitude = Convert.ToDouble(coords[1]);
                            st_Data.location.Elevation = Convert.ToDouble(coords[2]);
                        }

                        if (subchild == sublastchild) break;
                        subchild = (XmlElement)subchild.NextSibling;
                    }

                }
                else if (child.Name == (n42_Header + "DetectorData"))
                {
                    XmlElement subchild = (XmlElement)child.FirstChild;
                    XmlElement sublastchild = (XmlElement)child.LastChild;
                    while (true)
                    {
                        if (subchild.Name == (n42_Header + "StartTime"))
                        {
                            if (state == "SPECTRUM")
                            {
                                st_Data.stAcqStartTime = ISO_8601_String_to_tmTime(subchild.InnerText);
                            };
                        }
                        if (subchild == sublastchild) break;
                        subchild = (XmlElement)subchild.NextSibling;
                    }
                }

                if (child == lastchild) return;
                child = (XmlElement)child.NextSibling;
            }
        }

        /// <summary>
        /// Dispatches on the Type attribute. Types not listed are ignored and leave the slot
        /// unchanged.
        /// </summary>
        private static void Parse_Calibration_Data(XmlElement CalibrationElement, String n42_Header, int index)
        {


            // First check and see if this is an "Energy" calibration or a "FWHM"   calibration
            switch (CalibrationElement.GetAttribute("Type"))
            {
                // Type values are matched exactly and case-sensitively, so a Type of "energy"
                // falls to the default and changes nothing.
                case "Energy":
                    Parse_N42_Energy_CalibrationElement(CalibrationElement, n42_Header, index);
                    break;

                case "FWHM":
                    Parse_N42_FWHM_CalibrationElement(CalibrationElement, n42_Header, index);
                    break;

                // This is the Type string Write_2006 gives its efficiency block, so a file it
                // wrote is routed here when read.
                case "FullEnergyPeakEfficiency":
                    Parse_N42_PeakEfficiency_CalibrationElement(CalibrationElement, n42_Header, index);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Resets the energy calibration to identity and then reads Coefficients. The identity gain
        /// of 1 passes the gain &lt;= 0 fallback in the readers.
        /// </summary>
        private static void Parse_N42_Energy_CalibrationElement(XmlElement CalibrationElement, String n42_Header, int index)
        {

            // Set Defaults
            Spectrum_IO.st_DataArray[index].fEZero = 0.0F;		// Offset
            Spectrum_IO.st_DataArray[index].fEGain = 1.0F;		// Gain
            Spectrum_IO.st_DataArray[index].fEQuad = 0.0F;		// Quadratic

            XmlElement element = (XmlElement)CalibrationElement.FirstChild;
            XmlElement element_last = (XmlElement)CalibrationElement.LastChild;
            while (true)
            {
                // The creation date goes into stEnergyCalTime, the field Write_2006 writes back as
                // CalibrationCreationDate.
                if (element.Name == (n42_Header + "CalibrationCreationDate"))
                {
                    Spectrum_IO.st_DataArray[index].stEnergyCalTime = ISO_8601_String_to_tmTime(element.InnerText);
                }
                else if (element.Name == (n42_Header + "Equation"))
                {
                    if (element.GetAttribute("Model") == "Polynomial")
                    {
                        // If the Equation has no Coefficients child, the search runs off the end,
                        // element1 becomes null and the next Name access throws.
                        XmlElement element1 = (XmlElement)element.FirstChild;
                        // Coefficients is matched by its bare name, with no namespace prefix.
                        while (element1.Name != "Coefficients")
                        {
                            element1 = (XmlElement)element1.NextSibling;
                        }

                        String ValueString = element1.InnerText;
                        string[] coefficients = ValueString.Split(new Char[] { }, StringSplitOptions.RemoveEmptyEntries);
                        // Unlike Read_2012, this reader needs all three tokens: "0 1.5" has no
                        // third token and throws an IndexOutOfRangeException that is not caught.
                        // Example: "2.0 0.5 0.00001" gives offset 2.0, gain 0.5 and quadratic
                        // 0.00001.
                        Spectrum_IO.st_DataArray[index].fEZero = Convert.ToSingle(coefficients[0]);
                        Spectrum_IO.st_DataArray[index].fEGain = Convert.ToSingle(coefficients[1]);
                        Spectrum_IO.st_DataArray[index].fEQuad = Convert.ToSingle(coefficients[2]);

                    }
                    else
                    {

                        XmlElement element1 = (XmlElement)element.FirstChild;
                        // In the non-polynomial branch the first child is never examined, so
                        // Coefficients must not be the first child.
                        do
                        {
                            element1 = (XmlElement)element1.NextSibling;

                        } while (element1.Name != "Coefficients");


                        String ValueString = element1.InnerText;
                        string[] coefficients = ValueString.Split(new Char[] { }, StringSplitOptions.RemoveEmptyEntries);
                        Spectrum_IO.st_DataArray[index].fEZero = Convert.ToSingle(coefficients[0]);
                        Spectrum_IO.st_DataArray[index].fEGain = Convert.ToSingle(coefficients[1]);
                        Spectrum_IO.st_DataArray[index].fEQuad = Convert.ToSingle(coefficients[2]);
                    }
                }

                if (element.Name == element_last.Name) return;
                element = (XmlElement)element.NextSibling;
            }
        }

        /// <summary>
        /// Units other than empty or "Energy" give lFWtype 1. Non-polynomial models reset FWHM to a
        /// constant 1. Cubic and power terms are reset on each Equation.
        /// </summary>
        private static void Parse_N42_FWHM_CalibrationElement(XmlElement CalibrationElement, String n42_Header, int index)
        {

            XmlElement element = (XmlElement)CalibrationElement.FirstChild;
            XmlElement element_last = (XmlElement)CalibrationElement.LastChild;

            String Value_String = "";
            Value_String = CalibrationElement.GetAttribute("FWHMUnits");
            // Example: FWHMUnits "Channels" gives lFWtype 1, which Write_2006 turns back into
            // "Channels"; "Energy" or a missing attribute gives 0, written back as "Energy".
            if (Value_String == "" || Value_String == "Energy")
            {
                Spectrum_IO.st_DataArray[index].lFWtype = 0;
            }
            else
            {
                Spectrum_IO.st_DataArray[index].lFWtype = 1;
            }

            while (true)
            {
                if (element.Name == (n42_Header + "CalibrationCreationDate"))
                {
                    try
                    {
                        // The FWHM creation date goes into the same stEnergyCalTime field as the
                        // energy calibration's, so whichever of the two is parsed later decides
                        // its value.
                        Spectrum_IO.st_DataArray[index].stEnergyCalTime = ISO_8601_String_to_tmTime(element.InnerText);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    };
                }
                else if (element.Name == (n42_Header + "Equation"))
                {
                    Spectrum_IO.st_DataArray[index].fFWCubic = 0.0F;
                    Spectrum_IO.st_DataArray[index].fFWPower = 1.0F;

                    if (element.GetAttribute("Model") == "Polynomial")
                    {
                        XmlElement element1 = (XmlElement)element.FirstChild;
                        while (element1.Name != "Coefficients")
                        {
                            element1 = (XmlElement)element1.NextSibling;
                        }

                        Value_String = element1.InnerText;
                        string[] coefficients = Value_String.Split(new Char[] { }, StringSplitOptions.RemoveEmptyEntries);
                        try
                        {
                            // Example: "2.1 0.03" sets fFWZero 2.1 and fFWSlope 0.03, then
                            // coefficients[2] throws. The catch logs the message, and fFWQuad
                            // keeps the value it had before.
                            Spectrum_IO.st_DataArray[index].fFWZero = Convert.ToSingle(coefficients[0]);
                            Spectrum_IO.st_DataArray[index].fFWSlope = Convert.ToSingle(coefficients[1]);
                            Spectrum_IO.st_DataArray[index].fFWQuad = Convert.ToSingle(coefficients[2]);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        };
                    }
                    else
                    {
                        try
                        {
                            Spectrum_IO.st_DataArray[index].fFWZero = 1.0F;
                            Spectrum_IO.st_DataArray[index].fFWSlope = 0.0F;
                            Spectrum_IO.st_DataArray[index].fFWQuad = 0.0F;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        };
                    }
                }

                if (element.Name == element_last.Name) return;
                element = (XmlElement)element.NextSibling;
            }
        }

        /// <summary>
        /// Reads efficiency curves. An Equation with UpperLimit fills the low-energy curve, which
        /// takes six coefficients; one without it fills the high-energy curve, which takes ten. The
        /// knee is the boundary between them. The degree is the highest nonzero coefficient, so
        /// trailing zeros lower it. Exceptions are logged and leave values already parsed in place.
        /// </summary>
        private static void Parse_N42_PeakEfficiency_CalibrationElement(XmlElement CalibrationElement, String n42_Header, int index)
        {
            Spectrum_IO.st_DataArray[index].lEnergyUnits = 0;
            // Only the exact value "MeV" sets the units to 1; "keV", any other text or a missing
            // attribute leaves them at 0.
            if (CalibrationElement.GetAttribute("EnergyUnits") == "MeV")
            {
                Spectrum_IO.st_DataArray[index].lEnergyUnits = 1;
            };

            XmlElement element = (XmlElement)CalibrationElement.FirstChild;
            XmlElement element_last = (XmlElement)CalibrationElement.LastChild;

            while (true)
            {
                if (element.Name == (n42_Header + "CalibrationCreationDate"))
                {
                    try
                    {
                        // This creation date also goes into stEnergyCalTime, the field the energy
                        // and FWHM readers set, so it overwrites theirs when the efficiency
                        // calibration is parsed last.
                        Spectrum_IO.st_DataArray[index].stEnergyCalTime = ISO_8601_String_to_tmTime(element.InnerText);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    };
                }
                else if (element.Name == (n42_Header + "Equation"))
                {
                    if (element.GetAttribute("Model") == "Polynomial")
                    {
                        try
                        {
                            XmlElement element1 = (XmlElement)element.FirstChild;
                            while (element1.Name != "Coefficients")
                            {
                                element1 = (XmlElement)element1.NextSibling;
                            }

                            String ValueString = element1.InnerText;
                            String Value_String = "";
                            Value_String = element.GetAttribute("LowerLimit");
                            String Value_String2 = "";
                            Value_String2 = element.GetAttribute("UpperLimit");

                            // Example: an Equation with UpperLimit 200 sets the knee to 200 and
                            // fills the six low coefficients. An Equation without UpperLimit, for
                            // example one with LowerLimit 200, fills the ten high ones.
                            if (Value_String2.Length > 0)
                            {
                                Spectrum_IO.st_DataArray[index].fEFFknee = Convert.ToSingle(Value_String2);
                                Spectrum_IO.st_DataArray[index].szFffLowEqn = element.GetAttribute("Form");
                                string[] coefficients = ValueString.Split(new Char[] { }, StringSplitOptions.RemoveEmptyEntries);
                                // Six tokens are needed. With fewer, the tokens present are
                                // stored, the first missing index throws, and the catch skips the
                                // degree update, so lEFFDegreeLow keeps its earlier value.
                                Spectrum_IO.st_DataArray[index].fEff0Low = Convert.ToSingle(coefficients[0]);
                                Spectrum_IO.st_DataArray[index].fEff1Low = Convert.ToSingle(coefficients[1]);
                                Spectrum_IO.st_DataArray[index].fEff2Low = Convert.ToSingle(coefficients[2]);
                                Spectrum_IO.st_DataArray[index].fEff3Low = Convert.ToSingle(coefficients[3]);
                                Spectrum_IO.st_DataArray[index].fEff4Low = Convert.ToSingle(coefficients[4]);
                                Spectrum_IO.st_DataArray[index].fEff5Low = Convert.ToSingle(coefficients[5]);


                                // Example: "0.1 0.2 0 0.4 0 0" gives degree 3, because fEff5Low
                                // and fEff4Low are zero and fEff3Low is not.
                                if (Spectrum_IO.st_DataArray[index].fEff5Low != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeLow = 5;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff4Low != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeLow = 4;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff3Low != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeLow = 3;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff2Low != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeLow = 2;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff1Low != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeLow = 1;
                                else
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeLow = 0;

                            }
                            else
                            {
                                // A LowerLimit on the high curve also sets the knee, so when both
                                // Equations carry limits, the one read later decides fEFFknee.
                                if (Value_String.Length > 0)
                                {
                                    Spectrum_IO.st_DataArray[index].fEFFknee = Convert.ToSingle(Value_String);
                                }
                                Spectrum_IO.st_DataArray[index].szFffHighEqn = element.GetAttribute("Form");
                                string[] coefficients = ValueString.Split(new Char[] { }, StringSplitOptions.RemoveEmptyEntries);
                                // Ten tokens are needed here. Write_2006 always writes all ten
                                // high coefficients, so a file it wrote has enough; a shorter list
                                // stops at the first missing index and the degree stays unchanged.
                                Spectrum_IO.st_DataArray[index].fEff0High = Convert.ToSingle(coefficients[0]);
                                Spectrum_IO.st_DataArray[index].fEff1High = Convert.ToSingle(coefficients[1]);
                                Spectrum_IO.st_DataArray[index].fEff2High = Convert.ToSingle(coefficients[2]);
                                Spectrum_IO.st_DataArray[index].fEff3High = Convert.ToSingle(coefficients[3]);
                                Spectrum_IO.st_DataArray[index].fEff4High = Convert.ToSingle(coefficients[4]);
                                Spectrum_IO.st_DataArray[index].fEff5High = Convert.ToSingle(coefficients[5]);
                                Spectrum_IO.st_DataArray[index].fEff6High = Convert.ToSingle(coefficients[6]);
                                Spectrum_IO.st_DataArray[index].fEff7High = Convert.ToSingle(coefficients[7]);
                                Spectrum_IO.st_DataArray[index].fEff8High = Convert.ToSingle(coefficients[8]);
                                Spectrum_IO.st_DataArray[index].fEff9High = Convert.ToSingle(coefficients[9]);

                                if (Spectrum_IO.st_DataArray[index].fEff9High != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 9;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff8High != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 8;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff7High != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 7;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff6High != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 6;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff5High != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 5;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff4High != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 4;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff3High != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 3;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff2High != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 2;
                                else
                                if (Spectrum_IO.st_DataArray[index].fEff1High != 0.0F)
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 1;
                                else
                                    Spectrum_IO.st_DataArray[index].lEFFDegreeHigh = 0;

                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        };
                    }
                }
                else if (element.Name == (n42_Header + "ArrayXY"))
                {
                    try
                    {
                        // index2 counts the PointXY elements read so far and is also the array
                        // position each pair is stored at.
                        int index2 = 0;
                        XmlElement element1 = (XmlElement)element.FirstChild;
                        XmlElement element1_last = (XmlElement)element.LastChild;
                        // Each PointXY gives one energy/efficiency pair. Only the first token of X
                        // and Y is taken, so the " 0" suffix written by Write_2006 is ignored. The
                        // index is not checked against array length.
                        while (element1 != null)
                        {
                            String ValueString = element1.Name;
                            // Only PointXY children create points; Remark and any other children
                            // are stepped over without using an index.
                            if (element1.Name == "PointXY")
                            {
                                XmlElement element2 = (XmlElement)element1.FirstChild;
                                ValueString = element2.InnerText;
                                // The first child is taken as the energy when it is named X and as
                                // the efficiency otherwise, so a point written with Y before X
                                // still lands in the right arrays.
                                if (element2.Name == "X")
                                {
                                    Spectrum_IO.st_DataArray[index].fEffEnergy[index2] = Convert.ToSingle(SGetEnt(ref ValueString));
                                }
                                else
                                {
                                    Spectrum_IO.st_DataArray[index].fEfficiency[index2] = Convert.ToSingle(SGetEnt(ref ValueString));
                                }
                                // The last child fills the other value. With a single child, first
                                // and last are the same element, so only one of the two arrays is
                                // written for that point.
                                element2 = (XmlElement)element1.LastChild;
                                ValueString = element2.InnerText;
                                if (element2.Name == "Y")
                                {
                                    Spectrum_IO.st_DataArray[index].fEfficiency[index2] = Convert.ToSingle(SGetEnt(ref ValueString));
                                }
                                else
                                {
                                    Spectrum_IO.st_DataArray[index].fEffEnergy[index2] = Convert.ToSingle(SGetEnt(ref ValueString));
                                }
                                index2++;
                                // The count is updated after each complete point, so if an
                                // exception interrupts point k, nEffprs stays at k, covering
                                // points 0 through k - 1.
                                Spectrum_IO.st_DataArray[index].nEffprs = index2;

                            }

                            element1 = (XmlElement)element1.NextSibling;
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    };
                }

                if (element.Name == element_last.Name) return;
                element = (XmlElement)element.NextSibling;
            }
        }

        /// <summary>
        /// Fills specData of slot index from whitespace-separated counts and sets nChannels. With
        /// "CountedZeroes" a 0 is followed by a repeat count, so "5 0 3 7" gives 5,0,0,0,7 and
        /// nChannels 5. Any other non-empty compression string is read as plain values. specData is
        /// cleared first, so channels past the new data read as zero.
        /// </summary>
        private static void Parse_N42_Spectral_Data(String s, String sCompression, int index)
        {
            bool decompress = false;

            if (sCompression == "")
            {
                decompress = false;
            }
            else if (sCompression == "CountedZeroes")
            {
                decompress = true;
            }

            // Line breaks become spaces so both the SGetEnt tokenizer and Split see only
            // space-separated tokens.
            s = s.Replace('\r', ' ');
            s = s.Replace('\n', ' ');

            // Clear the spectrum
            Array.Clear(Spectrum_IO.st_DataArray[index].specData, 0, Spectrum_IO.st_DataArray[index].specData.GetLength(0));

            // ipt counts the channels written and becomes nChannels at the end.
            int ipt = 0;

            if (decompress)
            {
                // SGetEnt leaves s empty after the last token, so the loop ends without an extra
                // read. A blank input still makes one read of an empty token, which
                // Convert.ToSingle rejects with a FormatException.
                do
                {
                    Single value = Convert.ToSingle(SGetEnt(ref s));

                    // In CountedZeroes form a zero never stands alone; the next token is always
                    // taken as its run length, even when that run is zero.
                    if (value == 0.0F)
                    {    // Zero value - must be followed by repeat counter
                        int repeat = Convert.ToInt32(SGetEnt(ref s));
                        // A repeat count of zero or less writes nothing. A run that would pass the
                        // end of specData throws IndexOutOfRangeException.
                        for (int kk = 1; kk <= repeat; kk++)
                        {
                            Spectrum_IO.st_DataArray[index].specData[ipt] = 0.0F;
                            ipt++;
                        }
                    }
                    else
                    {
                        // Any non-zero value, including a fraction or a negative number, fills
                        // exactly one channel.
                        Spectrum_IO.st_DataArray[index].specData[ipt] = value;
                        ipt++;
                    }
                } while (s.Length > 0);
            }
            else
            {
                // Split with no separators splits on any whitespace, so tabs are accepted on this
                // path. The decompress path, which goes through SGetEnt, separates tokens only on
                // spaces.
                string[] values = s.Split(new Char[] { }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < values.Length; i++)
                    Spectrum_IO.st_DataArray[index].specData[i] = Convert.ToSingle(values[i]);

                // Example: "10 20 30" fills channels 0 to 2 and sets ipt to 3. A list longer than
                // specData throws at the first index past its end.
                ipt = values.Length;
            }

            // A single parsed channel is widened to two so later code that works on channel pairs
            // or divides by nChannels - 1 has a second channel, set to zero.
            if (ipt == 1)
            {     // Should not happen, but if it does -- make a "fake" channel
                Spectrum_IO.st_DataArray[index].nChannels = 2;
                Spectrum_IO.st_DataArray[index].specData[1] = 0.0F;
            }
            else
            {
                // An empty list gives nChannels 0; only exactly one channel is widened to two.
                Spectrum_IO.st_DataArray[index].nChannels = ipt;
            };
        }

        #endregion // Open N42 Files

        #region Save N42 File

        /// <summary>
        /// Always writes the 2012 form.
        /// </summary>
        public static bool Write(string fileName, ref ST_DATA st_Data)
        {
            // Numbers are written with a decimal point, as XML and the reader have them.
            using (new SegreChart.InvariantCultureScope())
                return Write_2012(fileName, ref st_Data);
        }


        //----------------------------------------------------------------------------
        // Write ANSI N42-2012 Data Format
        //----------------------------------------------------------------------------
        static private bool Write_2012(string fileName, ref ST_DATA st_Data)
        {
            // The constructor creates or truncates fileName at once. The writer's default
            // Formatting.None adds no layout, so every line break and indent in the output comes
            // from the Indent calls below.
            XmlTextWriter myXmlTextWriter = new XmlTextWriter(fileName, Encoding.UTF8);

            // The XML declaration carries the UTF-8 encoding the writer was created with.
            myXmlTextWriter.WriteStartDocument();
            // Two Indent(0) calls put a blank line between the declaration and the root element.
            myXmlTextWriter.WriteWhitespace(Indent(0));
            myXmlTextWriter.WriteWhitespace(Indent(0));

            myXmlTextWriter.WriteStartElement("RadInstrumentData");
            // This declares a default namespace, so the unprefixed elements written below belong
            // to it. When the file is read back, the root's namespace matches the third prefix
            // bound in Read_2012, and its XPath queries use that prefix.
            myXmlTextWriter.WriteAttributeString("xmlns", "http://physics.nist.gov/N42/2011/N42");
            // A new GUID is generated on every save, so two saves of the same data differ in this
            // attribute.
            myXmlTextWriter.WriteAttributeString("n42DocUUID", Guid.NewGuid().ToString());

            int iLevel = 1;
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteStartElement("RadInstrumentInformation");
            // RadInstrumentState, written further down, refers back to this id through
            // radInstrumentInformationReference.
            myXmlTextWriter.WriteAttributeString("id", "RadInstrument-1");


            // iLevel is raised before an element's children are written and lowered before its
            // closing tag, so the whitespace written just before WriteEndElement puts the end tag
            // at its parent's depth.
            myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
            myXmlTextWriter.WriteElementString("RadInstrumentManufacturerName", "Unknown");
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteElementString("RadInstrumentModelName", "Unknown");
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteElementString("RadInstrumentClassCode", "Other"); // |Portal|Other
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));

            myXmlTextWriter.WriteStartElement("RadInstrumentVersion");
            myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
            myXmlTextWriter.WriteElementString("RadInstrumentComponentName", "Software");
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteElementString("RadInstrumentComponentVersion", "Unknown");
            myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
            myXmlTextWriter.WriteEndElement();

            // Two Indent calls at the same level leave a line holding only spaces between
            // top-level blocks.
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteStartElement("RadDetectorInformation");
            // The id GammaDetector and the category Gamma together make Read_2012 keep the
            // spectrum that references this detector when the file is read back.
            myXmlTextWriter.WriteAttributeString("id", "GammaDetector");
            myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
            myXmlTextWriter.WriteElementString("RadDetectorCategoryCode", "Gamma");
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteElementString("RadDetectorKindCode", "NaI?");
            myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteStartElement("EnergyCalibration");
            myXmlTextWriter.WriteAttributeString("id", "ENCAL");
            myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
            // Read_2012 takes the first child of EnergyCalibration as the coefficient text, so
            // CoefficientValues must remain the first child.
            myXmlTextWriter.WriteStartElement("CoefficientValues");
            // Example: offset 0, gain 0.5 and quadratic 0 are written as "0 0.5 0", which
            // Read_2012 splits back into the same three values.
            myXmlTextWriter.WriteString(st_Data.fEZero.ToString() + " " + st_Data.fEGain.ToString() + " " + st_Data.fEQuad.ToString());
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(iLevel));

            // The FWHM block is written only when fitted points exist. Energies and FWHM values
            // are built as two parallel space-separated lists with one entry per point.
            if (st_Data.nFWpts > 0)
            {
                string sEnergy = "";
                string sFWHM = "";

                for (int i = 0; i < st_Data.nFWpts; i++)
                {
                    // Example: an energy of 661.657 is written as "661.66". Each entry gets a
                    // trailing space, which Trim removes before the list is written.
                    sEnergy += st_Data.fEnergy[i].ToString("0.00") + " ";
                    // fFWHMc is scaled by fEGain, which turns FWHM in channels into energy.
                    // Example: 2.5 channels × 0.5 keV/channel = 1.3 keV after 0.0 rounding.
                    sFWHM += (st_Data.fFWHMc[i] * st_Data.fEGain).ToString("0.0") + " ";
                }

                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                myXmlTextWriter.WriteStartElement("FWHMCalibration");
                myXmlTextWriter.WriteAttributeString("id", "FWHMCAL");
                myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
                myXmlTextWriter.WriteStartElement("EnergyValues");
                myXmlTextWriter.WriteString(sEnergy.Trim());
                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                myXmlTextWriter.WriteStartElement("FWHMValues");
                myXmlTextWriter.WriteString(sFWHM.Trim());
                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
                myXmlTextWriter.WriteEndElement();

                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            }

            //
            iLevel = 1;
            // RadMeasurement is a direct child of the root, at the same depth as the calibration
            // blocks, so the level is set back to 1 rather than carried over from them.
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            myXmlTextWriter.WriteStartElement("RadMeasurement");
            myXmlTextWriter.WriteAttributeString("id", "Measurement-1");

            myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
            myXmlTextWriter.WriteElementString("MeasurementClassCode", "Foreground");
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            // The start time carries no timezone designator; ISO_8601_String_to_tmTime reads it
            // anyway, because it only splits on separators.
            myXmlTextWriter.WriteElementString("StartDateTime", TmTime_to_ISO_8601_String(st_Data.stAcqStartTime));
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            // Example: 300 seconds is written as "PT300.00S", which FParse_N42_Time reads back as
            // 300.
            myXmlTextWriter.WriteElementString("RealTimeDuration", "PT" + st_Data.fRealTime.ToString("0.00") + "S");
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));


            //
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));

            // The Spectrum sits inside RadMeasurement next to StartDateTime and RealTimeDuration,
            // which is the layout Parse_N42_2012_SpectralData climbs to and walks.
            myXmlTextWriter.WriteStartElement("Spectrum");
            myXmlTextWriter.WriteAttributeString("id", "Spectrum-1");
            myXmlTextWriter.WriteAttributeString("radDetectorInformationReference", "GammaDetector");
            myXmlTextWriter.WriteAttributeString("energyCalibrationReference", "ENCAL");

            myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
            myXmlTextWriter.WriteElementString("LiveTimeDuration", "PT" + st_Data.fLiveTime.ToString("0.00") + "S");
            myXmlTextWriter.WriteWhitespace(Indent(iLevel));

            // No compressionCode attribute is written, so the reader parses the counts as plain
            // values.
            myXmlTextWriter.WriteStartElement("ChannelData");
            myXmlTextWriter.WriteWhitespace(Indent(++iLevel));

            StringBuilder spec = new StringBuilder();
            // Math.Round rounds halves to the even neighbour, so a count of 2.5 is written as 2
            // and 3.5 as 4.
            for (int i = 0; i < st_Data.nChannels; i++)
            {
                // Counts are rounded to whole numbers with 16 per line. Fractional counts are
                // lost.
                spec.Append(System.Math.Round(st_Data.specData[i]).ToString() + " ");
                // A line break and indent go after every 16th value. The reader turns line breaks
                // into spaces and splits on whitespace, so this layout has no effect on the counts
                // read back.
                if (((i + 1) % 16) == 0)
                    spec.Append(Indent(iLevel));
            };
            // The whole channel list is written as one text node.
            myXmlTextWriter.WriteString(spec.ToString());

            myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(iLevel));

            // A latitude of exactly zero is taken to mean no location, and the state block is
            // omitted.
            if (st_Data.location.Latitude != 0.0D)
            {
                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                // RadInstrumentState is written inside RadMeasurement as a sibling of Spectrum,
                // where Parse_N42_2012_SpectralData looks for GeographicPoint.
                myXmlTextWriter.WriteStartElement("RadInstrumentState");
                myXmlTextWriter.WriteAttributeString("radInstrumentInformationReference", "RadInstrument-1");
                myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
                myXmlTextWriter.WriteElementString("RadInstrumentModeCode", "Other");
                myXmlTextWriter.WriteWhitespace(Indent(iLevel));

                myXmlTextWriter.WriteStartElement("StateVector");
                myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
                myXmlTextWriter.WriteStartElement("GeographicPoint");
                myXmlTextWriter.WriteWhitespace(Indent(++iLevel));
                // Example: a latitude of 35.1234567 is written as 35.123457; elevation keeps two
                // decimals.
                myXmlTextWriter.WriteElementString("LatitudeValue", st_Data.location.Latitude.ToString("0.000000"));
                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                myXmlTextWriter.WriteElementString("LongitudeValue", st_Data.location.Longitude.ToString("0.000000"));
                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                myXmlTextWriter.WriteElementString("ElevationValue", st_Data.location.Elevation.ToString("0.00"));
                myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
                myXmlTextWriter.WriteEndElement();

                myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            }

            // Closes RadMeasurement, whose opening tag was written at level 1.
            myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(iLevel));

            //
            iLevel = 1;

            // Entries 0 through nAnalysisResults - 1 of stAnalysisResults are read, so the array
            // must hold at least that many results.
            int nIDs = st_Data.nAnalysisResults;
            if (nIDs > 0)
            {
                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                myXmlTextWriter.WriteStartElement("AnalysisResults");
                myXmlTextWriter.WriteAttributeString("radMeasurementReferences", "Measurement-1");
                myXmlTextWriter.WriteWhitespace(Indent(++iLevel));

                myXmlTextWriter.WriteStartElement("NuclideAnalysisResults");
                myXmlTextWriter.WriteWhitespace(Indent(++iLevel));

                // Each result becomes one Nuclide element with an identified flag, a name and a
                // confidence; activity is not written in this layout.
                for (int j = 0; j < nIDs; j++)
                {

                    myXmlTextWriter.WriteStartElement("Nuclide");
                    myXmlTextWriter.WriteWhitespace(Indent(++iLevel));

                    myXmlTextWriter.WriteElementString("NuclideIdentifiedIndicator", "true");
                    myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                    myXmlTextWriter.WriteElementString("NuclideName", st_Data.stAnalysisResults[j].szNuclideName);
                    myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                    // The confidence is written with two decimals; for example, 0.876 becomes
                    // 0.88.
                    myXmlTextWriter.WriteElementString("NuclideIDConfidenceValue", st_Data.stAnalysisResults[j].dNuclideIDConfidence.ToString("0.00"));

                    myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
                    myXmlTextWriter.WriteEndElement();
                    myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                }

                myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.WriteWhitespace(Indent(--iLevel));
                // The extra whitespace keeps indentation after two levels are closed.
                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.WriteWhitespace(Indent(iLevel));
            }


            // A line break is written before the root's end tag, then the document is closed;
            // Close flushes the output and releases the file.
            myXmlTextWriter.WriteWhitespace(Indent(0));
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.WriteEndDocument();
            myXmlTextWriter.Close();

            // Returns true whenever execution gets this far; a writer failure surfaces as an
            // exception rather than a false result.
            return true;
        }

        //----------------------------------------------------------------------------
        // Write ANSI N42-2006 Data Format
        //----------------------------------------------------------------------------
        static private bool Write_2006(string fileName, ref ST_DATA st_Data)
        {
            // Writes the older layout: one Measurement holding InstrumentInformation,
            // MeasuredItemInformation and a Spectrum with inline Energy, FWHM and efficiency
            // Calibration elements, the shape Read_2006 and its helpers parse. Each element's
            // indentation depth is a fixed number rather than a tracked level.
            XmlTextWriter myXmlTextWriter = new XmlTextWriter(fileName, Encoding.UTF8);

            myXmlTextWriter.WriteStartDocument();
            myXmlTextWriter.WriteWhitespace(Indent(0));
            // The comment text comes from the Windows Forms Application class. Read drops comments
            // on load, so the comment is not read back.
            myXmlTextWriter.WriteComment("File created by " + Application.ProductName
                + "  Version " + Application.ProductVersion);

            myXmlTextWriter.WriteWhitespace(Indent(0));

            myXmlTextWriter.WriteStartElement("N42InstrumentData");
            myXmlTextWriter.WriteWhitespace(Indent(1));
            // Empty Remark elements are written as placeholders; the reader's walks step over them
            // because they match none of the names they look for.
            myXmlTextWriter.WriteElementString("Remark", "");			//Remark;
            myXmlTextWriter.WriteWhitespace(Indent(1));
            myXmlTextWriter.WriteStartElement("Measurement");

            myXmlTextWriter.WriteWhitespace(Indent(2));
            myXmlTextWriter.WriteElementString("Remark", "");			//Remark;
            myXmlTextWriter.WriteWhitespace(Indent(2));
            myXmlTextWriter.WriteStartElement("InstrumentInformation");

            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("Remark", "");			//Remark;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("InstrumentType", "Spectrometer");	// Instrument Type;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("Manufacturer", "");					// Manufacturer;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("InstrumentModel", "");				// Instrument Model;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("InstrumentVersion", "");				// Instrument Version;
            // Because st_Data is passed by ref, this placeholder text stays in the caller's data
            // after the save.
            if (String.IsNullOrEmpty(st_Data.szDetectorDesc))
                st_Data.szDetectorDesc = "No detector description available";
            myXmlTextWriter.WriteWhitespace(Indent(3));
            // Read back by Parse_N42_HeaderInfo into szDetectorDesc, so a blank description
            // returns as the placeholder text.
            myXmlTextWriter.WriteElementString("InstrumentID", st_Data.szDetectorDesc);	// Instrument ID;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("ProbeType", "");						// Probe Type;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("InstrumentMode", "");					// Instrument Mode;
            myXmlTextWriter.WriteWhitespace(Indent(3));


            myXmlTextWriter.WriteStartElement("QualityControl", "");				// Quality Control;
            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("InspectionDate", "");				// QC Date;
            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("InService", "");						// In Service;
            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("Remark", "");						// Remark;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteEndElement();				// /QualityControl;


            myXmlTextWriter.WriteWhitespace(Indent(2));
            myXmlTextWriter.WriteEndElement();				// /InstrumentInformation

            //
            myXmlTextWriter.WriteWhitespace(Indent(2));
            myXmlTextWriter.WriteStartElement("MeasuredItemInformation");

            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("Remark", "");					//Remark;
            // As with the detector description, the placeholder title is stored into the caller's
            // data through the ref parameter.
            if (String.IsNullOrEmpty(st_Data.szSampleTitle))
                st_Data.szSampleTitle = "No sample description available";
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("ItemDescription", st_Data.szSampleTitle);	// Item Desc;

            // A negative weight suppresses ItemQuantity.
            if (0 <= st_Data.fSampleWeight)
            {
                // Example: weight 12.5 with units "g" writes ItemQuantity with Units "g" and text
                // 12.5. Empty or null units leave the attribute out.
                myXmlTextWriter.WriteWhitespace(Indent(3));
                myXmlTextWriter.WriteStartElement("ItemQuantity");
                if (!String.IsNullOrEmpty(st_Data.szSampleUnits))
                {
                    myXmlTextWriter.WriteAttributeString("Units", st_Data.szSampleUnits.Trim());	// Item Quantity Unit;
                }
                myXmlTextWriter.WriteString(st_Data.fSampleWeight.ToString());	// Item Weight;
                myXmlTextWriter.WriteEndElement();
            };


            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteStartElement("MeasurementLocation");					// Measurement Location;
            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("Remark", "");				// Remark;
            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("InstrumentLocationName", "");			// Instrument Location Name;
            //
            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteStartElement("Coordinates");							// Coordinates;

            myXmlTextWriter.WriteAttributeString("Datum", "1");

            // Example: latitude 35.5, longitude -106.25 and elevation 1500 give "35.500000
            // -106.250000 1500.00". The element is written even when all three values are zero.
            string Position = st_Data.location.Latitude.ToString("0.000000") + " "
                            + st_Data.location.Longitude.ToString("0.000000") + " "
                            + st_Data.location.Elevation.ToString("0.00");
            myXmlTextWriter.WriteString(Position);
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteEndElement();				// /MeasurementLocation;

            // A year of zero means no reference date.
            if (st_Data.stSampleStopTime.Year > 0)
            {
                myXmlTextWriter.WriteWhitespace(Indent(3));
                // Parse_N42_HeaderInfo reads this element back into stSampleStopTime.
                myXmlTextWriter.WriteElementString("ItemReferenceDate", TmTime_to_ISO_8601_String(st_Data.stSampleStopTime));	// Item Reference Date;
            }

            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("MeasurementGeometryDescription", "");	// Geometry Description;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteStartElement("ItemToDetectorDistance");				// Item To Detector Distance;
            myXmlTextWriter.WriteAttributeString("Units", " ");
            myXmlTextWriter.WriteString("0");
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("MeasurementOperator", "");			// Measurement Operator;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("Remark", "");						// Remark;

            myXmlTextWriter.WriteWhitespace(Indent(2));
            myXmlTextWriter.WriteEndElement();				// /MeasuredItemInformation

            //
            myXmlTextWriter.WriteWhitespace(Indent(2));
            myXmlTextWriter.WriteStartElement("Spectrum");
            // Type "PHA" is a fixed attribute; Read_2006 does not read it.
            myXmlTextWriter.WriteAttributeString("Type", "PHA");				// Spectrum Type;

            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("Remark", "");				// Remark;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            // StartTime, RealTime and LiveTime are direct children of Spectrum, where Read_2006's
            // child walk reads them; this StartTime also wins over any start time from
            // DetectorData.
            myXmlTextWriter.WriteElementString("StartTime", TmTime_to_ISO_8601_String(st_Data.stAcqStartTime)); 	// Start Time;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("RealTime", "PT" + st_Data.fRealTime.ToString("0.00") + "S");			// Real Time;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("LiveTime", "PT" + st_Data.fLiveTime.ToString("0.00") + "S");			// Live Time;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("SourceType", "");							// Source Type;
            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteElementString("DetectorType", "");							// Detector Type;

            //
            myXmlTextWriter.WriteWhitespace(Indent(3));
            // No ID attribute is written on this Calibration, so it can only be found inline under
            // the Spectrum, not through CalibrationIDs.
            myXmlTextWriter.WriteStartElement("Calibration");							// Energy Calibration;
            myXmlTextWriter.WriteAttributeString("Type", "Energy");

            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("Remark", "");			// Remark;
            myXmlTextWriter.WriteWhitespace(Indent(4));

            myXmlTextWriter.WriteElementString("CalibrationCreationDate", TmTime_to_ISO_8601_String(st_Data.stEnergyCalTime));	// Calibration Created;

            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteStartElement("Equation");
            // Model "Polynomial" sends the energy parser to its search from the first child, which
            // passes over the Remark written before Coefficients.
            myXmlTextWriter.WriteAttributeString("Model", "Polynomial");

            myXmlTextWriter.WriteWhitespace(Indent(5));
            myXmlTextWriter.WriteElementString("Remark", "");		// Remark;
            myXmlTextWriter.WriteWhitespace(Indent(5));
            myXmlTextWriter.WriteStartElement("Coefficients");					// Equation Element
            // All three coefficients are always written, which covers the three tokens the energy
            // parser requires.
            myXmlTextWriter.WriteString(st_Data.fEZero.ToString() + " " + st_Data.fEGain.ToString() + " " + st_Data.fEQuad.ToString());	// Coefficients;
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteEndElement();						// /Equation;

            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteEndElement();						// /Energy Calibration;

            myXmlTextWriter.WriteWhitespace(Indent(3));						// FWHM Calibration;
            myXmlTextWriter.WriteStartElement("Calibration");
            myXmlTextWriter.WriteAttributeString("Type", "FWHM");

            // lFWtype 0 maps to "Energy" and any other value to "Channels", and the reader maps
            // these back to 0 and 1.
            if (st_Data.lFWtype == 0)
            {
                myXmlTextWriter.WriteAttributeString("FWHMUnits", "Energy");
            }
            else
            {
                myXmlTextWriter.WriteAttributeString("FWHMUnits", "Channels");
            }

            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("Remark", "");			// Remark;
            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("CalibrationCreationDate", TmTime_to_ISO_8601_String(st_Data.stEnergyCalTime));	// Calibration Created;

            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteStartElement("Equation");			// Equation Element
            myXmlTextWriter.WriteAttributeString("Model", "Polynomial");

            myXmlTextWriter.WriteWhitespace(Indent(5));
            myXmlTextWriter.WriteElementString("Remark", "");		// Remark;
            myXmlTextWriter.WriteWhitespace(Indent(5));
            // Three FWHM coefficients are written even when some are zero, so the reader's
            // polynomial branch can fill all three.
            myXmlTextWriter.WriteElementString("Coefficients", st_Data.fFWZero.ToString() + " " + st_Data.fFWSlope.ToString() + " "
                                                                + st_Data.fFWQuad.ToString());	// Coefficients;

            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteEndElement();						// /Equation;

            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteEndElement();						// /FWHM Calibration;

            myXmlTextWriter.WriteWhitespace(Indent(3));					// Efficiency Calibration;
            myXmlTextWriter.WriteStartElement("Calibration");
            myXmlTextWriter.WriteAttributeString("Type", "FullEnergyPeakEfficiency");			// Type;

            // lEnergyUnits 0 writes "keV" and any other value writes "MeV"; the reader maps "MeV"
            // back to 1 and anything else to 0.
            if (st_Data.lEnergyUnits == 0)
            {
                myXmlTextWriter.WriteAttributeString("EnergyUnits", "keV");
            }
            else
            {
                myXmlTextWriter.WriteAttributeString("EnergyUnits", "MeV");
            }

            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("Remark", "");			// Remark;
            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteElementString("CalibrationCreationDate", TmTime_to_ISO_8601_String(st_Data.stEffCalTime));	// Calibration Created;

            // The low curve is written only when it has degree and a positive knee. That knee then
            // becomes the LowerLimit of the high curve, matching how the reader tells the two
            // apart.
            if (st_Data.lEFFDegreeLow > 0 && st_Data.fEFFknee > 0)
            {
                myXmlTextWriter.WriteWhitespace(Indent(4));
                myXmlTextWriter.WriteStartElement("Equation");
                myXmlTextWriter.WriteAttributeString("Model", "Polynomial");
                // Example: a knee of 150 writes UpperLimit 150 here and LowerLimit 150 on the high
                // curve below.
                myXmlTextWriter.WriteAttributeString("UpperLimit", st_Data.fEFFknee.ToString());
                // szFffLowEqn must be non-null here; the high form is checked with IsNullOrEmpty.
                if (st_Data.szFffLowEqn.Length > 0)
                {
                    myXmlTextWriter.WriteAttributeString("Form", st_Data.szFffLowEqn);
                }

                myXmlTextWriter.WriteWhitespace(Indent(5));
                myXmlTextWriter.WriteElementString("Remark", "");		// Remark;
                myXmlTextWriter.WriteWhitespace(Indent(5));
                myXmlTextWriter.WriteStartElement("Coefficients");
                // All six low coefficients are written, matching the six the reader requires.
                myXmlTextWriter.WriteString(st_Data.fEff0Low.ToString() + " " + st_Data.fEff1Low.ToString() + " "
                    + st_Data.fEff2Low.ToString() + " " + st_Data.fEff3Low.ToString() + " "
                    + st_Data.fEff4Low.ToString() + " " + st_Data.fEff5Low.ToString()); 	// Coefficients;
                myXmlTextWriter.WriteEndElement();

                myXmlTextWriter.WriteWhitespace(Indent(4));
                myXmlTextWriter.WriteEndElement();						// /Equation;
            };

            // The high curve is always written, even when every one of its coefficients is zero.
            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteStartElement("Equation");
            myXmlTextWriter.WriteAttributeString("Model", "Polynomial");

            if (st_Data.lEFFDegreeLow > 0 && st_Data.fEFFknee > 0)
            {
                myXmlTextWriter.WriteAttributeString("LowerLimit", st_Data.fEFFknee.ToString());
            }
            // Form is written only when set. On reading, a missing Form comes back as an empty
            // string, because GetAttribute returns empty for an absent attribute.
            if (!String.IsNullOrEmpty(st_Data.szFffHighEqn))
            {
                myXmlTextWriter.WriteAttributeString("Form", st_Data.szFffHighEqn);
            }

            myXmlTextWriter.WriteWhitespace(Indent(5));
            myXmlTextWriter.WriteElementString("Remark", "");		// Remark;
            myXmlTextWriter.WriteWhitespace(Indent(5));
            myXmlTextWriter.WriteStartElement("Coefficients");
            myXmlTextWriter.WriteString(st_Data.fEff0High.ToString() + " " + st_Data.fEff1High.ToString() + " " + st_Data.fEff2High.ToString() + " " + st_Data.fEff3High.ToString() + " " + st_Data.fEff4High.ToString() + " " + st_Data.fEff5High.ToString() + " " + st_Data.fEff6High.ToString() + " " + st_Data.fEff7High.ToString() + " " + st_Data.fEff8High.ToString() + " " + st_Data.fEff9High.ToString());	// Coefficients;
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteWhitespace(Indent(4));
            myXmlTextWriter.WriteEndElement();						// /Equation;

            // The ArrayXY block appears only when at least one pair is stored; the reader counts
            // PointXY children to rebuild nEffprs.
            if (st_Data.nEffprs > 0)
            {
                myXmlTextWriter.WriteWhitespace(Indent(4));
                myXmlTextWriter.WriteStartElement("ArrayXY");		// for effciency and lines.
                myXmlTextWriter.WriteAttributeString("X", "Energy");
                myXmlTextWriter.WriteAttributeString("Y", "Efficiency");

                myXmlTextWriter.WriteWhitespace(Indent(5));
                myXmlTextWriter.WriteElementString("Remark", "");		// Remark;

                for (int i = 0; i < st_Data.nEffprs; i++)
                {
                    myXmlTextWriter.WriteWhitespace(Indent(5));
                    myXmlTextWriter.WriteStartElement("PointXY");
                    myXmlTextWriter.WriteWhitespace(Indent(6));
                    // The trailing " 0" is an uncertainty field; the reader keeps only the first
                    // token.
                    myXmlTextWriter.WriteElementString("X", st_Data.fEffEnergy[i].ToString() + " 0");
                    myXmlTextWriter.WriteWhitespace(Indent(6));
                    myXmlTextWriter.WriteElementString("Y", st_Data.fEfficiency[i].ToString() + " 0");
                    myXmlTextWriter.WriteWhitespace(Indent(5));
                    myXmlTextWriter.WriteEndElement();
                };

                myXmlTextWriter.WriteWhitespace(Indent(4));
                myXmlTextWriter.WriteEndElement();
            };

            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteEndElement();						// /Efficiency Calibration;

            //
            myXmlTextWriter.WriteWhitespace(Indent(3));
            // Unlike Write_2012, counts are written unrounded with ToString, eight per line, and
            // without a Compression attribute, so the reader parses them as plain values.
            myXmlTextWriter.WriteStartElement("ChannelData");				// Spectrum;
            myXmlTextWriter.WriteWhitespace(Indent(4));


            StringBuilder spec = new StringBuilder();

            for (int i = 0; i < st_Data.nChannels; i++)
            {
                spec.Append(st_Data.specData[i].ToString() + " ");
                if (((i + 1) % 8) == 0)
                    spec.Append(Indent(4));
            };
            myXmlTextWriter.WriteString(spec.ToString());


            myXmlTextWriter.WriteWhitespace(Indent(3));
            myXmlTextWriter.WriteEndElement();							// /ChannelData

            // Analysis Results
            //
            if (st_Data.nAnalysisResults > 0)
            {
                myXmlTextWriter.WriteWhitespace(Indent(3));
                myXmlTextWriter.WriteStartElement("AnalysisResults");				// Analysis Results;

                // ThreatDescription is written only when non-empty and comes before
                // NuclideAnalysis.
                if (!String.IsNullOrEmpty(st_Data.szThreatDescription))
                {
                    myXmlTextWriter.WriteWhitespace(Indent(4));
                    myXmlTextWriter.WriteElementString("ThreatDescription", st_Data.szThreatDescription);	// Threat Description
                }


                myXmlTextWriter.WriteWhitespace(Indent(4));
                myXmlTextWriter.WriteStartElement("NuclideAnalysis");				// Nuclide Analysis;
                // ActivityUnits is copied straight from szActivityUnits.
                myXmlTextWriter.WriteAttributeString("ActivityUnits", st_Data.szActivityUnits);

                for (int j = 0; j < st_Data.nAnalysisResults; j++)
                {
                    myXmlTextWriter.WriteWhitespace(Indent(5));
                    myXmlTextWriter.WriteStartElement("Nuclide");
                    myXmlTextWriter.WriteWhitespace(Indent(6));
                    myXmlTextWriter.WriteElementString("Remark", "");	// Remark;
                    myXmlTextWriter.WriteWhitespace(Indent(6));
                    myXmlTextWriter.WriteElementString("NuclideName", st_Data.stAnalysisResults[j].szNuclideName);	// Nuclide Name;
                    myXmlTextWriter.WriteWhitespace(Indent(6));
                    myXmlTextWriter.WriteElementString("NuclideType", st_Data.stAnalysisResults[j].szNuclideType);	// Nuclide Type;
                    myXmlTextWriter.WriteWhitespace(Indent(6));
                    // Example: an activity of 1500 with an uncertainty of 25 is written as
                    // "1.500E+03   2.500E+01", the two separated by three spaces.
                    myXmlTextWriter.WriteElementString("NuclideActivity", st_Data.stAnalysisResults[j].dNuclideActivity.ToString("0.000E+00")
                                                        + "   " + st_Data.stAnalysisResults[j].dNuclideUncertainty.ToString("0.000E+00")); // Nuclide Activity;
                    // Confidence is written only when it is positive, with one decimal; for
                    // example, 0.86 becomes 0.9.
                    if (0 < st_Data.stAnalysisResults[j].dNuclideIDConfidence)
                    {
                        myXmlTextWriter.WriteWhitespace(Indent(6));
                        myXmlTextWriter.WriteElementString("NuclideIDConfidenceIndication", st_Data.stAnalysisResults[j].dNuclideIDConfidence.ToString("0.0"));
                    }
                    // szNuclideIDDescription must not be null, because its Length is read
                    // directly; an empty string leaves the element out.
                    if (0 < st_Data.stAnalysisResults[j].szNuclideIDDescription.Length)
                    {
                        myXmlTextWriter.WriteWhitespace(Indent(6));
                        myXmlTextWriter.WriteElementString("NuclideIDConfidenceDescription", st_Data.stAnalysisResults[j].szNuclideIDDescription);
                    }

                    myXmlTextWriter.WriteWhitespace(Indent(5));
                    myXmlTextWriter.WriteEndElement();				// /Nuclide;
                };

                myXmlTextWriter.WriteWhitespace(Indent(4));
                myXmlTextWriter.WriteEndElement();					// /NuclideAnalysis;

                myXmlTextWriter.WriteWhitespace(Indent(3));
                myXmlTextWriter.WriteEndElement();					// /AnalysisResults;
            };

            // Closes Spectrum, Measurement and the root in that order, stepping the indentation
            // back from 2 to 0.
            myXmlTextWriter.WriteWhitespace(Indent(2));
            myXmlTextWriter.WriteEndElement();						// /Spectrum;

            myXmlTextWriter.WriteWhitespace(Indent(1));
            myXmlTextWriter.WriteEndElement();							// /Measurement;

            myXmlTextWriter.WriteWhitespace(Indent(0));
            myXmlTextWriter.WriteEndElement();							// /N42InstrumentData;
            myXmlTextWriter.WriteEndDocument();
            myXmlTextWriter.Close();

            // As in Write_2012, the method returns true whenever it finishes; failures surface as
            // exceptions.
            return true;
        }
        #endregion // Save N42 File

        
        #region Helper Functions

        /// <summary>
        /// Returns a newline followed by four spaces per level, so every WriteWhitespace call also
        /// begins a new line.
        /// </summary>
        static private string Indent(Int32 count)
        {
            StringBuilder sb = new StringBuilder();

            // Example: Indent(2) returns a line break followed by eight spaces.
            for (int i = 0; i < count; i++)
            {
                sb.Append("    ");
            }

            return Environment.NewLine + sb.ToString();
        }

        /// <summary>
        /// Writes the fields without a timezone designator. Example: 2014-03-05T07:08:09.
        /// </summary>
        private static string TmTime_to_ISO_8601_String(C_Time tm)
        {
            // Each field is zero-padded, the year to four digits and the rest to two. A C_Time
            // whose fields are all zero gives a string that cannot become a DateTime, so
            // ISO_8601_String_to_tmTime reads it back as its fallback value.
            string s = tm.Year.ToString("0000") + "-" + tm.Month.ToString("00") + "-" + tm.Day.ToString("00") + "T" + tm.Hour.ToString("00") + ":" + tm.Minute.ToString("00") + ":" + tm.Second.ToString("00");
            return s;
        }

        /// <summary>
        /// Converts "yyyy-MM-ddTHH:mm:ss[Z]" into C_Time by splitting on '-', ':', '.', '+' and
        /// spaces, so six numeric fields are needed. Fractional seconds and a timezone offset are
        /// dropped. On any failure the result is year 1, January 1 at 12:00:00 and
        /// no exception reaches the caller.
        /// </summary>
        private static C_Time ISO_8601_String_to_tmTime(string s)
        {
            DateTime myDate;
            bool canBeParsed = false;
            string[] value;
            try
            {
                // Every T becomes a space, so the date and the time become separate tokens in the
                // split below.
                if (0 <= s.IndexOf("T"))
                {
                    s = s.Replace("T", " ");
                }
                // Z is blanked the same way, so a value marked as UTC and one with no designator
                // yield the same six fields.
                if (0 <= s.IndexOf("Z"))
                {
                    s = s.Replace("Z", " ");
                    canBeParsed = true;
                }
                // Example: a value with a date but no time part yields only three tokens, so
                // value[3] is out of range and the fallback is used. A negative offset is split on
                // '-' as well and lands after the sixth token.
                value = s.Split(new Char[] { '-', ':', ' ', '.', '+' }, StringSplitOptions.RemoveEmptyEntries);
                // The DateTime constructor checks ranges, so a month of 13 or an hour of 24 throws
                // and leads to the fallback.
                myDate = new DateTime(Convert.ToInt32(value[0]), Convert.ToInt32(value[1]), Convert.ToInt32(value[2]),
                        Convert.ToInt32(value[3]), Convert.ToInt32(value[4]), Convert.ToInt32(value[5]));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                myDate = new DateTime(1, 1, 1, 12, 0, 0);
            }
            // Only the six whole fields are copied, so the result has one-second resolution.
            C_Time newTime = new C_Time();
            newTime.Year = myDate.Year;
            newTime.Month = myDate.Month;
            newTime.Day = myDate.Day;
            newTime.Hour = myDate.Hour;
            newTime.Minute = myDate.Minute;
            newTime.Second = myDate.Second;

            return newTime;
        }


        /// <summary>
        /// Parses an ISO 8601 duration such as "PT1H2M3.5S" into seconds: 3600 + 120 + 3.5 =
        /// 3723.5. The first two characters are assumed to be the "PT" prefix and are dropped
        /// without being checked. A day or year part is not handled.
        /// </summary>
        private static float FParse_N42_Time(string str)
        {
            int start;
            int index;
            int hours;
            int minutes;
            float seconds;
            // ToUpper lets lower-case unit letters parse. Substring(2) throws for a one-character
            // input.
            string str2 = str.Substring(2).ToUpper();

            start = 0;
            index = str2.IndexOf("H");
            if (index > -1)
            {
                // Hours go through Convert.ToInt32, as minutes do below, so a fraction such as
                // "PT1.5H" throws a FormatException; only seconds may carry a decimal part.
                hours = Convert.ToInt32(str2.Substring(start, index - start));
                start = index + 1;
            }
            else
                hours = 0;

            // The search for M starts after the H so that minutes are read only from the part that
            // follows the hours.
            index = str2.IndexOf("M", start);
            if (index > -1)
            {
                // Example: "PT90M" gives 0 hours and 90 minutes, 5400 seconds in total; minutes
                // are not limited to 59.
                minutes = Convert.ToInt32(str2.Substring(start, index - start));
                start = index + 1;
            }
            else
                minutes = 0;

            index = str2.IndexOf("S", start);
            if (index > -1)
            {
                // Example: "PT45.25S" gives 45.25 seconds. Without an S the seconds are 0, so
                // "PT2H" returns 7200.
                seconds = Convert.ToSingle(str2.Substring(start, index - start));
            }
            else
            {
                seconds = 0;
            }

            return (float)(hours * 60 * 60 + minutes * 60 + seconds);
        }


        // Cuts out substring from a string
        // Input String is modified so that substring is deleted
        internal static string SGetEnt(ref string inStr)
        {
            // Whitespace is trimmed from both ends first, so an all-blank input returns an empty
            // token and leaves inStr unchanged.
            string u = inStr.Trim();
            if (u.Length == 0) return string.Empty;

            // The trailing space makes sure there is always a space after the last token, so the
            // final token is found the same way as the others and inStr ends up empty.
            u = u + " ";
            // Runs of spaces collapse to one, so "5    0" still splits into "5" and "0". Tabs are
            // not collapsed and stay inside a token.
            while (u.IndexOf("  ") > -1)
            {
                u = u.Replace("  ", " ");
            }

            int posn = u.IndexOf(" ");

            if (posn > -1)
            {
                // Example: inStr " 5  0 3 " gives u "5 0 3 ", returns "5" and leaves inStr as "0 3
                // ". The next call returns "0", and the one after returns "3" and leaves inStr
                // empty.
                inStr = u.Substring(posn + 1);
                string uu = u.Substring(0, posn);
                return uu.Trim();
            }
            else return string.Empty;
        }
        #endregion //Helper Functions
    }
}
