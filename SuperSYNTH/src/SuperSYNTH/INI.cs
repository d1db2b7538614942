/*
 * Loads and saves the program's settings as an INI file, moving values between named sections of
 * the file and static fields of the program's forms and helpers. Read first gives every setting a
 * hard-coded default and registers a default source absorber. It then opens the file and walks
 * each section in turn, splitting every item at its first equals sign and matching the lowercased
 * key; unknown keys are ignored. Each section has its own try block, so a bad item ends only that
 * section's reading and later sections still load. ParseMaterialString turns the comma-separated
 * material layout into a CMaterial, and Write saves the same keys with the values the static
 * fields hold.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Globalization;
using System.Drawing;

using IniFile;
using MCAIOx;

namespace SuperSYNTH
{
	/// <summary>
	/// Has only static members, and the private constructor below stops instances from being
	/// created, so callers reach it only through Read, Write and defaultPath.
	/// </summary>
	public class INI
	{
        // default path to the INI file. It is overridden by the file name
        // passed to Read() or Write()
		private INI() {}

        /// <summary>
        /// Backing store for defaultPath; Read and Write both open a reader on this path before
        /// they look at their own file name argument.
        /// </summary>
        private static string m_DefaultPath;

        /// <summary>
        /// Passes the stored value through without checks, so whatever is assigned, including null,
        /// is exactly what Read and Write give to IniFileReader.
        /// </summary>
        public static string defaultPath
        {
            get { return m_DefaultPath; }
            set { m_DefaultPath = value; }
        }

        /// <summary>
        /// Resets all settings to defaults, then overlays values from inputFileName, or from
        /// defaultPath when inputFileName is null or empty. Because every default is assigned
        /// before the file is opened, a section or key missing from the file leaves the default in
        /// place rather than a value kept from an earlier call to Read.
        /// </summary>
        public static void Read(string inputFileName)
		{
            #region Read General
            // Default display name; the startupscreen key in the General section replaces it with
            // the file's text unchanged.
            Frm_SuperSynth.SavedDisplayName = "\\\\.\\DISPLAY1";
            Frm_SuperSynth.TestHistories = 1000000;
            Frm_SuperSynth.TimeThreshold = 5.0f;
            Frm_SuperSynth.BigIntegers = true;
            Frm_SuperSynth.DopplerBroadening = true;
            // Default material library file name, replaced by the materials key in the General
            // section.
            Frm_MaterialLibrary.MaterialLibrary = "materials.mlb";

            // Geometry 3 is the code that the absorber set-up below turns into "DISK"; the
            // Source_Geometry section can replace it.
            Frm_SourceGeometry.Geometry = 3;
            Frm_SourceGeometry.Offset = 0.0f;
            Frm_SourceGeometry.Distance = 5.0f;
            Frm_SourceGeometry.Radius = 0.5f;
            Frm_SourceGeometry.Thickness = 0.2f;
            Frm_SourceGeometry.Mass = 0.146f;
            Frm_SourceGeometry.DiskFlip = false;
            // Traced through ParseMaterialString: the name is "Polyethylene", the density 0.93 and
            // the element count 2, so the two parts that follow go to AddElement. The trailing
            // comma leaves one more part that is never read, because the loop stops at the count.
            Frm_SourceGeometry.SourceMaterial = ParseMaterialString(
                "Polyethylene, 0.93, 2, 1 0 0.666662 $ Hydrogen, 6 0 0.333338 $ Carbon, ");
            
            // Builds absorber number 0 from the default source geometry, so one is registered even
            // when the file has no Source_Geometry section.
            CAbsorber pAbsorber = new CAbsorber();
			pAbsorber.Set_number(0);
            pAbsorber.Set_AbsorberColor(Color.Red);

            // Geometry code 3 becomes "DISK"; every other code becomes "SHELL".
            pAbsorber.Set_AbsorberGeometry(Frm_SourceGeometry.Geometry == 3 ? "DISK" : "SHELL");
            pAbsorber.Set_Offset(System.Convert.ToSingle(Frm_SourceGeometry.Offset));
            pAbsorber.Set_Distance(System.Convert.ToSingle(Frm_SourceGeometry.Distance));
            // The form keeps a radius but the absorber takes a diameter, so the radius is doubled:
            // the default 0.5 gives 1.0.
            pAbsorber.Set_Diameter(System.Convert.ToSingle(Frm_SourceGeometry.Radius * 2.0));
            pAbsorber.Set_Thickness(System.Convert.ToSingle(Frm_SourceGeometry.Thickness));
            pAbsorber.Set_DiskFlip(Frm_SourceGeometry.DiskFlip);
            pAbsorber.Set_MaterialName(Frm_SourceGeometry.SourceMaterial.Get_Name().Trim());
            pAbsorber.Set_Density(Frm_SourceGeometry.SourceMaterial.Get_Density());

            int nElements;
            // Get_Elements returns the array and its used length separately; the loop is bounded
            // by nElements, not by the array length.
            CElement[] aElements = Frm_SourceGeometry.SourceMaterial.Get_Elements(out nElements);
            for (int i = 0; i < nElements; i++)
            {
                // Each element is copied with an empty third argument and its comment prefixed by
                // "$ ", the marker the material strings place before an element's comment.
                pAbsorber.AddElement(
                    aElements[i].Z, aElements[i].A, "", aElements[i].Number,
                    "$ " + aElements[i].Comment);
            }
            // Registers the default absorber before the file is opened.
            AbsorberUtils.SetAbsorber(pAbsorber);

            Frm_Source.SourceLibrary_FileName = "NuDat 2.6 [10-21-16].db";
            // Cleared so the three default terms replace any terms left in the shared list by an
            // earlier call.
            Frm_Source.sourceTerms.Clear();
            // Each default term is one string of five tab-separated fields; terms read from the
            // Source_Term section are stored as the same kind of whole string without being split.
            Frm_Source.sourceTerms.Add("3.700E+05d\t950241\tFalse\t1s\t241 Americium" + 
                "                       , 95");
            Frm_Source.sourceTerms.Add("3.700E+05d\t550137\tFalse\t1s\t137 Cesium" +
                "                       , 55");
            Frm_Source.sourceTerms.Add("3.700E+05d\t270060\tFalse\t1s\t60 Cobalt" +
                "                       , 27");

            // Source options with defaults; each can be replaced by a key of the same name in the
            // Source_Term section.
            Frm_Source.ViewDiagnostics = true;
            Frm_Source.BatemanEquations = true;
            Frm_Source.IncludeGammas = true;
            Frm_Source.IncludeBetas = false;

            // The LLD default is replaced by the lld key, which Read looks for in the Source_Term
            // section.
            Frm_LLD.LLD = 0.0f;
            #endregion Read General

            // Set to zero so that, with no Absorbers section in the file, no further absorbers are
            // counted and Write later saves none.
            AbsorberUtils.numberOfAbsorbers = 0;

 			// Default sensor type, replaced by sensor_type in the General section.
 			Frm_SuperSynth.SensorType = 0;

			// Coaxial detector defaults; each one has a matching key in the Ge_Detector section.
			Frm_GeCoax.Description = "";
			Frm_GeCoax.DiodeType = "P";
			Frm_GeCoax.SensorDiameter = 7.62f;
			Frm_GeCoax.SensorLength = 7.62f;
            Frm_GeCoax.DeadLayerWall = 0.07f;
            Frm_GeCoax.DeadLayerFace = 0.07f;
            Frm_GeCoax.HoleDiameter = 1.0f;
            Frm_GeCoax.HoleOffset = 1.4f;
            Frm_GeCoax.BulletType = "Torus";
            Frm_GeCoax.BulletRadius = 0.8f;
			Frm_GeCoax.EndCapMaterial = "Al";
			Frm_GeCoax.EndCapThickness = 0.05f;
			Frm_GeCoax.EndCapSpacing = 0.3f;
			Frm_GeCoax.WindowMaterial = "Al";
			Frm_GeCoax.WindowThickness = 0.05f;
			Frm_GeCoax.GEB_0 = 0.0001f;
			Frm_GeCoax.GEB_1 = 0.0018f;
			Frm_GeCoax.GEB_2 = 0.0f;
            // The default special materials go through the same parser as the values from the
            // file, so defaults and loaded values build their CMaterial objects in one way.
            Frm_GeCoax.specialEndCapMaterial = ParseMaterialString("Aluminum, 2.7, 1, "+
                "13 0 1 $ Aluminum, ");
            Frm_GeCoax.specialEndCapWindowMaterial = ParseMaterialString("Carbon Fiber, 0.05, 1, "+
                "6 0 1 $ Carbon, ");

			// Defaults for the RCC detector, each matched by a key in the RCC_Detector section.
			Frm_RCCDetector.Description = "";
			Frm_RCCDetector.SensorMaterial = "LaBr3";
			Frm_RCCDetector.SensorDiameter = 7.62f;
			Frm_RCCDetector.SensorLength = 7.62f;
            Frm_RCCDetector.DeadLayer = 0.0f;
			Frm_RCCDetector.EndCapMaterial = "Al";
			Frm_RCCDetector.EndCapThickness = 0.05f;
			Frm_RCCDetector.EndCapSpacing = 0.1f;
			Frm_RCCDetector.WindowMaterial = "Al";
			Frm_RCCDetector.WindowThickness = 0.05f;
			Frm_RCCDetector.GEB_0 = 0.0f;
			Frm_RCCDetector.GEB_1 = 0.05086f;
			Frm_RCCDetector.GEB_2 = 0.30486f;
            // The RCC and box detectors use the same default text, but each call to
            // ParseMaterialString makes a new CMaterial, so the two forms never share one object.
            Frm_RCCDetector.specialSensorMaterial = ParseMaterialString("tomato, 0.987, "+
                "3, 1 0 31 $ Hydrogen, 6 0 19 $ Carbon, 8 0 11 $ Oxygen, ");
            Frm_RCCDetector.specialEndCapMaterial = ParseMaterialString("Aluminum, 2.7, 1, " +
                "13 0 1 $ Aluminum, ");
            Frm_RCCDetector.specialEndCapWindowMaterial = ParseMaterialString("Carbon Fiber, 0.05, 1, " +
                "6 0 1 $ Carbon, ");

            // Defaults for the box detector, each matched by a key in the Box_Detector section.
            Frm_BoxDetector.Description = "";
            Frm_BoxDetector.SensorMaterial = "LaBr3";
            Frm_BoxDetector.SensorLength = 7.62f;
			Frm_BoxDetector.SensorWidth = 3.0f;
			Frm_BoxDetector.SensorDepth = 3.0f;
			Frm_BoxDetector.DeadLayer = 0.0f;
			Frm_BoxDetector.EndCapMaterial = "Al";
			Frm_BoxDetector.EndCapThickness = 0.05f;
			Frm_BoxDetector.EndCapSpacing = 0.1f;
			Frm_BoxDetector.WindowMaterial = "Al";
			Frm_BoxDetector.WindowThickness = 0.05f;
			Frm_BoxDetector.GEB_0 = 0.0f;
			Frm_BoxDetector.GEB_1 = 0.05086f;
			Frm_BoxDetector.GEB_2 = 0.30486f;
            Frm_BoxDetector.specialSensorMaterial = ParseMaterialString("tomato, 0.987, "+
                "3, 1 0 31 $ Hydrogen, 6 0 19 $ Carbon, 8 0 11 $ Oxygen, ");
            Frm_BoxDetector.specialEndCapMaterial = ParseMaterialString("Aluminum, 2.7, 1, "+
                "13 0 1 $ Aluminum, ");
            Frm_BoxDetector.specialEndCapWindowMaterial = ParseMaterialString("Carbon Fiber, 0.05, 1, "+
                "6 0 1 $ Carbon, ");

            // Electronics defaults; the Electronics section can replace each one.
            Frm_CountParam.Zero = 0.0f;
            Frm_CountParam.Gain = 1.0f;
            Frm_CountParam.Quad = 0.0f;
            Frm_CountParam.IntrinsicNonLinearity = false;
            Frm_CountParam.Count_Time = 10.0f;
            Frm_CountParam.Channels = 4096; //4096

            // Six separate CMaterial objects, one per room layer, so a thickness or number set on
            // one layer leaves the others unchanged.
            Frm_Environment.InnerCeilingMaterial = new CMaterial();
            Frm_Environment.InnerWallMaterial = new CMaterial();
            Frm_Environment.InnerFloorMaterial = new CMaterial();
            Frm_Environment.OuterCeilingMaterial = new CMaterial();
            Frm_Environment.OuterWallMaterial = new CMaterial();
            Frm_Environment.OuterFloorMaterial = new CMaterial();
            Frm_Environment.InnerCeilingMaterial.Set_Name("Void Material");
            // The numbers 801 to 807 are given again whenever the Environment section replaces a
            // layer's material, so each layer keeps its number after loading.
            Frm_Environment.InnerCeilingMaterial.Set_number(801);
            Frm_Environment.InnerCeilingMaterial.Set_Density(8); //g/cc
            Frm_Environment.InnerCeilingMaterial.Set_Thickness(0.1f); //cm

            Frm_Environment.InnerWallMaterial.Set_Name("Void Material");
            Frm_Environment.InnerWallMaterial.Set_number(802);
            Frm_Environment.InnerWallMaterial.Set_Density(8); //g/cc
            Frm_Environment.InnerWallMaterial.Set_Thickness(0.1f); //cm

            Frm_Environment.InnerFloorMaterial.Set_Name("Void Material");
            Frm_Environment.InnerFloorMaterial.Set_number(803);
            Frm_Environment.InnerFloorMaterial.Set_Density(8); //g/cc
            Frm_Environment.InnerFloorMaterial.Set_Thickness(0.1f); //cm

            Frm_Environment.OuterCeilingMaterial.Set_Name("Void Material");
            Frm_Environment.OuterCeilingMaterial.Set_number(805);
            Frm_Environment.OuterCeilingMaterial.Set_Density(11); //g/cc
            Frm_Environment.OuterCeilingMaterial.Set_Thickness(5.0f); //cm

            Frm_Environment.OuterWallMaterial.Set_Name("Void Material");
            Frm_Environment.OuterWallMaterial.Set_number(806);
            Frm_Environment.OuterWallMaterial.Set_Density(11); //g/cc
            Frm_Environment.OuterWallMaterial.Set_Thickness(5.0f); //cm

            Frm_Environment.OuterFloorMaterial.Set_Name("Void Material");
            Frm_Environment.OuterFloorMaterial.Set_number(807);
            Frm_Environment.OuterFloorMaterial.Set_Density(11); //g/cc
            Frm_Environment.OuterFloorMaterial.Set_Thickness(5.0f); //cm

            // Spectrum file filter indexes start at 1; input_format and output_format in the
            // Spectrum section replace them.
            Spectrum_IO.InputFileFilterIndex = 1;
            Spectrum_IO.OutputFileFilterIndex = 1;
			Frm_Spectrum.Integer_Data_Option = false;
			Frm_Spectrum.AutoSaveSpectra = true;
			// Default viewer path, replaced by spectrumviewer_path in the Spectrum section.
			Frm_Spectrum.SpectrumViewer_Path = "D:\\SpectrumViewer";
			// The settings folder, which the program has made; file names are appended to it.
			Frm_SuperSynth.MCNP_PathName = Frm_SuperSynth.AppDataPath + System.IO.Path.DirectorySeparatorChar;
			// These three paths copy MCNP_PathName as it is now, before the General section is
			// read. A later mcnp_path value changes MCNP_PathName only, so these paths differ from
			// it unless the Spectrum section sets them as well.
			Spectrum_IO.SpectrumPath = Frm_SuperSynth.MCNP_PathName;
			Spectrum_IO.BackgroundPath = Frm_SuperSynth.MCNP_PathName;
			Spectrum_IO.ReferencePath = Frm_SuperSynth.MCNP_PathName;

			// A reader is always created on defaultPath first; a non-empty inputFileName replaces
			// it, and then every value comes from inputFileName.
			IniFileReader IniFile = new IniFileReader(defaultPath);
			if(!System.String.IsNullOrEmpty(inputFileName))
				IniFile = new IniFileReader(inputFileName);

			// GENERAL
			try
			{
				// Every item is handled as a key=value string; when the section is missing the
				// collection is null and nothing in this block runs.
				StringCollection m_Collection = IniFile.AllItemsInSection("general");
				if(m_Collection != null)
				{
					foreach (string item in m_Collection)
					{
						string ln = item;
						// The split is at the first equals sign, so a value may hold further
						// equals signs. An item without one gives -1 here, Substring(0, -1)
						// throws, and the catch ends this section while keeping the keys already
						// applied.
						int p = ln.IndexOf("=");
						// Keys are lowercased, so "Sensor_Type" as Write saves it matches
						// "sensor_type" here; the value keeps its case and any spaces.
						string l = ln.Substring(0, p).ToLower();
						string v = ln.Substring(p + 1);
						switch (l)
						{
							case "sensor_type":
								// Convert.ToInt32 throws on a non-numeric value, and that also
								// ends the General section through the catch below.
								Frm_SuperSynth.SensorType = 
									System.Convert.ToInt32(v);
								break;
							// Replaces MCNP_PathName, which was built from AppDataPath in the
							// defaults.
							case "mcnp_path":
								string s = System.Convert.ToString(v);
                                Frm_SuperSynth.MCNP_PathName = s;
								break;
							case "test_histories":
                                // Parsed as a 64-bit integer, so values above the Int32 range,
                                // such as ten billion, are accepted.
                                Frm_SuperSynth.TestHistories = 
									System.Convert.ToInt64(v);
								break;
							case "time_threshold":
                                // Convert.ToSingle parses with the current culture, the same
                                // culture Write's ToString uses, so a file written and read on one
                                // machine keeps its decimal separator consistent.
                                Frm_SuperSynth.TimeThreshold =
									System.Convert.ToSingle(v);
								break;
                            case "big_integers":
                                // Convert.ToBoolean accepts "True" or "False" in any letter case,
                                // which covers the text bool.ToString gives in Write.
                                Frm_SuperSynth.BigIntegers =
                                    System.Convert.ToBoolean(v);
                                break;
                            case "doppler_broadening":
                                Frm_SuperSynth.DopplerBroadening =
                                    System.Convert.ToBoolean(v);
                                break;
                            case "materials":
                                Frm_MaterialLibrary.MaterialLibrary =
                                    System.Convert.ToString(v);
                                break;
                            case "startupscreen":
                                // Stored as the raw value with no conversion.
                                Frm_SuperSynth.SavedDisplayName = v;
                                break;
                        }
					}
				}
			}
			catch (Exception ex)
			{
				// The handler gets a label naming the section; Read then carries on with the next
				// section.
				Err.HandleException("INI.Read-General", ex);
			}

			// A fresh absorber 0 for this section. It is filled and passed to SetAbsorber only
			// inside the null check below; with no Source_Geometry section SetAbsorber is not
			// called again.
			pAbsorber = new CAbsorber();
			pAbsorber.Set_number(0);
            pAbsorber.Set_AbsorberColor(Color.Red);
			
            // SOURCE_GEOMETRY
			try
			{
				StringCollection m_Collection = IniFile.AllItemsInSection("source_geometry");
				if(m_Collection != null)
				{
					foreach (string item in m_Collection)
					{
						string ln = item;
						int p = ln.IndexOf("=");
						string l = ln.Substring(0, p).ToLower();
						string v = ln.Substring(p + 1);
						switch (l)
						{
							// The keys only update form fields; the absorber is built after the
							// loop, so the order of keys in the section does not change the
							// absorber.
							case "geometry":
								Frm_SourceGeometry.Geometry = 
									System.Convert.ToInt32(v);
								break;
							case "distance":
								Frm_SourceGeometry.Distance = 
									System.Convert.ToSingle(v);
								break;
							case "offset":
								Frm_SourceGeometry.Offset = 
									System.Convert.ToSingle(v);
								break;
							case "radius":
								Frm_SourceGeometry.Radius = 
									System.Convert.ToSingle(v);
								break;
							case "thickness":
								Frm_SourceGeometry.Thickness = 
									System.Convert.ToSingle(v);
								break;
							case "mass":
								Frm_SourceGeometry.Mass = 
									System.Convert.ToSingle(v);
								break;
							case "diskflip":
								Frm_SourceGeometry.DiskFlip = 
									System.Convert.ToBoolean(v);
								break;
							// A material value replaces the whole SourceMaterial object;
							// ParseMaterialString describes the comma layout it expects.
							case "material":
								string s = System.Convert.ToString(v);
                                Frm_SourceGeometry.SourceMaterial = ParseMaterialString(s);
								break;
						}
					}
                    // Runs after every key of the section has been applied, so the absorber takes
                    // the final geometry, radius and material: a radius of 1.25 read from the file
                    // gives a diameter of 2.5.
                    pAbsorber.Set_AbsorberGeometry(Frm_SourceGeometry.Geometry == 3 ? "DISK" : "SHELL");
                    pAbsorber.Set_Offset(System.Convert.ToSingle(Frm_SourceGeometry.Offset));
                    pAbsorber.Set_Distance(System.Convert.ToSingle(Frm_SourceGeometry.Distance));
                    pAbsorber.Set_Diameter(System.Convert.ToSingle(Frm_SourceGeometry.Radius * 2.0));
                    pAbsorber.Set_Thickness(System.Convert.ToSingle(Frm_SourceGeometry.Thickness));
                    pAbsorber.Set_DiskFlip(Frm_SourceGeometry.DiskFlip);
                    pAbsorber.Set_MaterialName(Frm_SourceGeometry.SourceMaterial.Get_Name().Trim());
                    pAbsorber.Set_Density(Frm_SourceGeometry.SourceMaterial.Get_Density());

                    // Reuses aElements and nElements from the defaults block; the element list now
                    // comes from the material the file may have replaced.
                    aElements = Frm_SourceGeometry.SourceMaterial.Get_Elements(out nElements);
                    for (int i = 0; i < nElements; i++)
                    {
                        pAbsorber.AddElement(
                            aElements[i].Z, aElements[i].A, "",
                            aElements[i].Number, "$ " + aElements[i].Comment);
                    }
                    // Registers the rebuilt absorber, still numbered 0 from Set_number above.
                    AbsorberUtils.SetAbsorber(pAbsorber);
                }
			}
			catch (Exception ex)
			{
				Err.HandleException("INI.Read- Source geometry", ex);
			}

			// SOURCE_TERM
			try
			{
				// Source term items are matched by a chain of key tests rather than a switch,
				// because term keys carry an index.
				StringCollection m_Collection = IniFile.AllItemsInSection("Source_Term");
				if(m_Collection != null)
				{
					// n holds the n_terms value and starts at 0, so Term_ keys that come before
					// n_terms in the section are dropped.
					int n = 0;
                    // The default terms are removed only when the section exists; a file without
                    // it keeps the three defaults.
                    Frm_Source.sourceTerms.Clear(); 
					foreach (string item in m_Collection)
					{
						string ln = item;
						int p = ln.IndexOf("=");
						string l = ln.Substring(0, p).ToLower();
						string v = ln.Substring(p + 1);

						// These five tests are separate ifs, so every key is also tested against
						// the chain below; none of these five names matches that chain.
						if (l == "lld") Frm_LLD.LLD = System.Convert.ToSingle(v);
                        if (l == "include_gammas") Frm_Source.IncludeGammas = System.Convert.ToBoolean(v);
                        if (l == "include_betas") Frm_Source.IncludeBetas = System.Convert.ToBoolean(v);
                        if (l == "bateman_equations") Frm_Source.BatemanEquations = System.Convert.ToBoolean(v);
                        if (l == "view_diagnostics") Frm_Source.ViewDiagnostics = System.Convert.ToBoolean(v);
                        // data_library, n_terms and term_ keys form one if/else chain, so a key
                        // takes at most one of these branches.
                        if (l == "data_library")
                            Frm_Source.SourceLibrary_FileName = System.Convert.ToString(v);
                        else if (l == "n_terms") n = System.Convert.ToInt32(v);
						else if (l.Contains("term_"))
						{
                            for (int i = 0; i < n; i++)
                            {
                                string s = "term_" + i.ToString();
                                if (l == s)
                                    Frm_Source.sourceTerms.Add(System.Convert.ToString(v));
                            }
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A failed conversion here leaves the terms added so far in the list and skips the
				// rest of the section.
				Err.HandleException("INI.Read- Source term", ex);
			}

			// ABSORBERS
			try
			{
				// Any exception in this section sets numberOfAbsorbers to 0 without calling the
				// error handler, so Write later saves no absorbers; entries already stored in
				// aoAbsorber are left in place.
				StringCollection m_Collection = IniFile.AllItemsInSection("Absorbers");
				if (m_Collection != null)
				{
					foreach (string item in m_Collection)
					{
						string ln = item;
						int p = ln.IndexOf("=");
						string l = ln.Substring(0, p).ToLower();
						string v = ln.Substring(p + 1);

						switch (l)
						{
							// n_absorbers must appear before the absorber lines, because an
							// absorber_n key is accepted only while n is at most
							// numberOfAbsorbers.
							case "n_absorbers":
								AbsorberUtils.numberOfAbsorbers = 
									System.Convert.ToInt32(v);
								break;
						}
				
						// A new Random is created for every item of the section, and it only picks
						// a display colour.
						Random rnd = new Random();
						// Absorbers read from the file are numbered from 1; number 0 is the source
						// absorber built above.
						for (int n = 1; n <= AbsorberUtils.numberOfAbsorbers; n++)
						{
							string s = "absorber_" + n.ToString();
							if (l == s)
							{
								string absp = System.Convert.ToString(v);
								// The value is split on every comma, giving fixed positions: 0
								// geometry, 1 diameter, 2 distance, 3 thickness, 4 offset, 5 disk
								// flip, 6 material name, 7 density, 8 element count, then that
								// many element parts from position 9. This is the order Write
								// saves, with the material part in ParseMaterialString's layout.
								string[] p1 = absp.Split(new char[] { ',' });
								
								pAbsorber = new CAbsorber();
								// The geometry text is stored as split, without trimming.
								pAbsorber.Set_AbsorberGeometry(p1[0]);
								pAbsorber.Set_number(n);
								// Each colour channel is NextDouble times 200 plus 55, cut to an
								// int, so it lies from 55 to 254: a draw of 0.5 gives 155.
								Color col = Color.FromArgb(255, 
                                        (int)(rnd.NextDouble() * 200 + 55),
                                        (int)(rnd.NextDouble() * 200 + 55), 
                                        (int)(rnd.NextDouble() * 200 + 55));
								pAbsorber.Set_AbsorberColor(col);

								// TryParse leaves t at 0 when a field does not parse, so a bad
								// number becomes 0 instead of an error. It uses the current
								// culture and allows the leading space that Write's ", "
								// separators leave.
								float t;
								float.TryParse(p1[1], out t);
								pAbsorber.Set_Diameter(t);
								
								float.TryParse(p1[2], out t);
								pAbsorber.Set_Distance(t);

								float.TryParse(p1[3], out t);
								pAbsorber.Set_Thickness(t);

								float.TryParse(p1[4], out t);
								pAbsorber.Set_Offset(t);

								// Convert.ToBoolean throws on text other than true or false, which
								// ends the whole Absorbers section through the catch.
								pAbsorber.Set_DiskFlip(Convert.ToBoolean(p1[5]));
								// The material name is trimmed, unlike the geometry text, so the
								// space after the comma is removed.
								pAbsorber.Set_MaterialName(p1[6].Trim());

								float.TryParse(p1[7], out t);
								pAbsorber.Set_Density(t);

								int n2, n1;
								// An unparsable count leaves n2 at 0 and no elements are added; a
								// count larger than the parts after position 8 throws
								// IndexOutOfRangeException, which the catch turns into a zero
								// absorber count.
								int.TryParse(p1[8], out n2);
								n1 = n2;
								for (int k= 0; k < n1; k++) 
                                { pAbsorber.AddElement(p1[9 + k]); }

								// Stored at index n, matching Write, which reads aoAbsorber[1] to
								// aoAbsorber[numberOfAbsorbers].
								AbsorberUtils.aoAbsorber[n] = pAbsorber;
							}
						}
					}
				}
			}
			catch(Exception)
			{ AbsorberUtils.numberOfAbsorbers = 0; }
			
			// GECOAX_DETECTOR
			try
			{
				// Coaxial detector keys, matched case-insensitively like the other sections.
				StringCollection m_Collection = IniFile.AllItemsInSection("Ge_Detector");
				if(m_Collection != null)
				{
					foreach (string item in m_Collection)
					{
						string ln = item;
						int p = ln.IndexOf("=");
						string l = ln.Substring(0, p).ToLower();
						string v = ln.Substring(p + 1);
						switch (l)
						{
							case "description":
								Frm_GeCoax.Description = 
									System.Convert.ToString(v);
								break;
							case "diode_type":
								Frm_GeCoax.DiodeType = 
									System.Convert.ToString(v);
								break;
							case "diameter_cm":
								Frm_GeCoax.SensorDiameter = 
									System.Convert.ToSingle(v);
								break;
							case "length_cm":
								Frm_GeCoax.SensorLength = 
									System.Convert.ToSingle(v);
								break;
                            // The wall and face dead layers have separate keys; Write saves them
                            // as DeadLayerWall and DeadLayerFace, which lowercase to these names.
                            case "deadlayerwall":
                                Frm_GeCoax.DeadLayerWall = 
                                    System.Convert.ToSingle(v);
                                break;
                            case "deadlayerface":
                                Frm_GeCoax.DeadLayerFace = 
                                    System.Convert.ToSingle(v);
                                break;
                            case "hole_diameter_cm":
                                Frm_GeCoax.HoleDiameter = 
									System.Convert.ToSingle(v);
                                break;
                            case "hole_offset_cm":
                                Frm_GeCoax.HoleOffset =
									System.Convert.ToSingle(v);
                                break;
                            case "bullet_type":
                                Frm_GeCoax.BulletType =
                                    System.Convert.ToString(v);
                                break;
                            case "bullet_radius":
                                Frm_GeCoax.BulletRadius =
									System.Convert.ToSingle(v);
                                break;
							case "end_cap_material":
								Frm_GeCoax.EndCapMaterial = 
									System.Convert.ToString(v);
								break;
							case "end_cap_thickness_cm":
								Frm_GeCoax.EndCapThickness = 
									System.Convert.ToSingle(v);
								break;
							case "end_cap_spacing_cm":
								Frm_GeCoax.EndCapSpacing = 
									System.Convert.ToSingle(v);
								break;
							case "window_material":
								Frm_GeCoax.WindowMaterial = 
									System.Convert.ToString(v);
								break;
							case "window_thickness_cm":
								Frm_GeCoax.WindowThickness = 
									System.Convert.ToSingle(v);
								break;
							case "geb_0":
								Frm_GeCoax.GEB_0 = 
									System.Convert.ToSingle(v);
								break;
							case "geb_1":
								Frm_GeCoax.GEB_1 = 
									System.Convert.ToSingle(v);
								break;
							case "geb_2":
								Frm_GeCoax.GEB_2 = 
									System.Convert.ToSingle(v);
								break;
                            // The special material keys replace whole CMaterial objects through
                            // ParseMaterialString.
                            case "specialendcapmaterial":
                                string s = System.Convert.ToString(v);
                                Frm_GeCoax.specialEndCapMaterial = ParseMaterialString(s);
                                break;
                            case "specialendcapwindowmaterial":
                                // s was declared in an earlier case; all cases of one switch share
                                // one scope, so here it is only assigned.
                                s = System.Convert.ToString(v);
                                Frm_GeCoax.specialEndCapWindowMaterial = ParseMaterialString(s);
                                break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A failed conversion keeps the coaxial values already applied and skips the rest
				// of the section.
				Err.HandleException("INI.Read- Ge Detector", ex);
			}

			// RCC_DETECTOR
			try
			{
				// Same item handling as the other sections; each key replaces one RCC detector
				// setting.
				StringCollection m_Collection = IniFile.AllItemsInSection("RCC_Detector");
				if(m_Collection != null)
				{
					foreach (string item in m_Collection)
					{
						string ln = item;
						int p = ln.IndexOf("=");
						string l = ln.Substring(0, p).ToLower();
						string v = ln.Substring(p + 1);
						switch (l)
						{
							case "description":
								Frm_RCCDetector.Description = 
									System.Convert.ToString(v);
								break;
							case "material":
								Frm_RCCDetector.SensorMaterial = 
									System.Convert.ToString(v);
								break;
							case "diameter_cm":
								Frm_RCCDetector.SensorDiameter = 
									System.Convert.ToSingle(v);
								break;
							case "length_cm":
								Frm_RCCDetector.SensorLength = 
									System.Convert.ToSingle(v);
								break;
							case "deadlayer":
								Frm_RCCDetector.DeadLayer = 
									System.Convert.ToSingle(v);
								break;
							case "end_cap_material":
								Frm_RCCDetector.EndCapMaterial = 
									System.Convert.ToString(v);
								break;
							case "end_cap_thickness_cm":
								Frm_RCCDetector.EndCapThickness = 
									System.Convert.ToSingle(v);
								break;
							case "end_cap_spacing_cm":
								Frm_RCCDetector.EndCapSpacing = 
									System.Convert.ToSingle(v);
								break;
							case "window_material":
								Frm_RCCDetector.WindowMaterial = 
									System.Convert.ToString(v);
								break;
							case "window_thickness_cm":
								Frm_RCCDetector.WindowThickness = 
									System.Convert.ToSingle(v);
								break;
                            case "geb_0":
                                Frm_RCCDetector.GEB_0 =
                                    System.Convert.ToSingle(v);
                                break;
							case "geb_1":
								Frm_RCCDetector.GEB_1 = 
									System.Convert.ToSingle(v);
								break;
							case "geb_2":
								Frm_RCCDetector.GEB_2 = 
									System.Convert.ToSingle(v);
								break;
                            // Unlike the coaxial section, the RCC detector also has a special
                            // sensor material.
                            case "specialsensormaterial":
                                string s = System.Convert.ToString(v);
                                Frm_RCCDetector.specialSensorMaterial = ParseMaterialString(s);
                                break;
                            case "specialendcapmaterial":
                                s = System.Convert.ToString(v);
                                Frm_RCCDetector.specialEndCapMaterial = ParseMaterialString(s);
                                break;
                            case "specialendcapwindowmaterial":
                                s = System.Convert.ToString(v);
                                Frm_RCCDetector.specialEndCapWindowMaterial = ParseMaterialString(s);
                                break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Reports the failure and moves on to the box detector section.
				Err.HandleException("INI.Read- RCC Detector", ex);
			}

            // BOX_DETECTOR
            try
            {
                // The box detector has length, width and depth keys instead of a diameter.
                StringCollection m_Collection = IniFile.AllItemsInSection("Box_Detector");
                if (m_Collection != null)
                {
                    foreach (string item in m_Collection)
                    {
                        string ln = item;
                        int p = ln.IndexOf("=");
                        string l = ln.Substring(0, p).ToLower();
                        string v = ln.Substring(p + 1);
                        switch (l)
                        {
                            case "description":
                                Frm_BoxDetector.Description =
                                    System.Convert.ToString(v);
                                break;
                            case "material":
                                Frm_BoxDetector.SensorMaterial =
                                    System.Convert.ToString(v);
                                break;
                            case "length_cm":
                                Frm_BoxDetector.SensorLength =
                                    System.Convert.ToSingle(v);
                                break;
                            case "width_cm":
                                Frm_BoxDetector.SensorWidth =
                                    System.Convert.ToSingle(v);
                                break;
                            case "depth_cm":
                                Frm_BoxDetector.SensorDepth =
                                    System.Convert.ToSingle(v);
                                break;
                            case "deadlayer":
                                Frm_BoxDetector.DeadLayer =
                                    System.Convert.ToSingle(v);
                                break;
                            case "end_cap_material":
                                Frm_BoxDetector.EndCapMaterial =
                                    System.Convert.ToString(v);
                                break;
                            case "end_cap_thickness_cm":
                                Frm_BoxDetector.EndCapThickness =
                                    System.Convert.ToSingle(v);
                                break;
                            case "end_cap_spacing_cm":
                                Frm_BoxDetector.EndCapSpacing =
                                    System.Convert.ToSingle(v);
                                break;
                            case "window_material":
                                Frm_BoxDetector.WindowMaterial =
                                    System.Convert.ToString(v);
                                break;
                            case "window_thickness_cm":
                                Frm_BoxDetector.WindowThickness =
                                    System.Convert.ToSingle(v);
                                break;
                            case "geb_0":
                                Frm_BoxDetector.GEB_0 =
                                    System.Convert.ToSingle(v);
                                break;
                            case "geb_1":
                                Frm_BoxDetector.GEB_1 =
                                    System.Convert.ToSingle(v);
                                break;
                            case "geb_2":
                                Frm_BoxDetector.GEB_2 =
                                    System.Convert.ToSingle(v);
                                break;
                            // Same three special material keys and parser as the RCC detector
                            // section.
                            case "specialsensormaterial":
                                string s = System.Convert.ToString(v);
                                Frm_BoxDetector.specialSensorMaterial = ParseMaterialString(s);
                                break;
                            case "specialendcapmaterial":
                                s = System.Convert.ToString(v);
                                Frm_BoxDetector.specialEndCapMaterial = ParseMaterialString(s);
                                break;
                            case "specialendcapwindowmaterial":
                                s = System.Convert.ToString(v);
                                Frm_BoxDetector.specialEndCapWindowMaterial = ParseMaterialString(s);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the failure and moves on to the electronics section.
                Err.HandleException("INI.Read- Box Detector", ex);
            }

            // ELECTRONICS
			try
			{
				// Zero, gain and quad are parsed as floats and channels as an int; a bad value
				// ends the section.
				StringCollection m_Collection = IniFile.AllItemsInSection("Electronics");
				if(m_Collection != null)
				{
					foreach (string item in m_Collection)
					{
						string ln = item;
						int p = ln.IndexOf("=");
						string l = ln.Substring(0, p).ToLower();
						string v = ln.Substring(p + 1);
						switch (l)
						{
							case "zero":
								Frm_CountParam.Zero =
									System.Convert.ToSingle(v);
								break;
							case "gain":
								Frm_CountParam.Gain =
									System.Convert.ToSingle(v);
								break;
							case "quad":
								Frm_CountParam.Quad =
									System.Convert.ToSingle(v);
								break;
							case "intrinsic_non_linearity":
								Frm_CountParam.IntrinsicNonLinearity =
									System.Convert.ToBoolean(v);
								break;
							case "count_time":
								Frm_CountParam.Count_Time =
									System.Convert.ToSingle(v);
								break;
							case "channels":
								// Convert.ToInt32 throws on a value with a fraction such as
								// "4096.5", which also ends this section.
								Frm_CountParam.Channels =
									System.Convert.ToInt32(v);
								break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Err.HandleException("INI.Read- Electronics", ex);
			}

			// ENVIRONMENT
			try
			{
				StringCollection m_Collection = IniFile.AllItemsInSection("Environment");
                // Each room layer keeps the material set in the defaults above until a key below
                // replaces it.
				if(m_Collection != null)
				{
					foreach (string item in m_Collection)
					{
						string ln = item;
						int p = ln.IndexOf("=");
						string l = ln.Substring(0, p).ToLower();
						string v = ln.Substring(p + 1);
						switch (l)
						{
							// A material key replaces the layer's object with a new one, so any
							// thickness set for that layer earlier in the section is dropped; a
							// thickness key holds only when it comes after its material key, the
							// order Write uses.
							case "inner_ceiling_material":
								string s = System.Convert.ToString(v);
                                Frm_Environment.InnerCeilingMaterial = ParseMaterialString(s);
                                // Numbered again because ParseMaterialString returns a new
                                // CMaterial that has no number from this section.
                                Frm_Environment.InnerCeilingMaterial.Set_number(801);
								break;
							case "inner_ceiling_thickness":
                                // Thickness is set on whichever object the layer holds now, the
                                // default or one parsed just before.
                                Frm_Environment.InnerCeilingMaterial.Set_Thickness(
                                    System.Convert.ToSingle(v));
								break;
							case "inner_wall_material":
								s = System.Convert.ToString(v);
                                Frm_Environment.InnerWallMaterial = ParseMaterialString(s);
                                Frm_Environment.InnerWallMaterial.Set_number(802);
								break;
							case "inner_wall_thickness":
                                Frm_Environment.InnerWallMaterial.Set_Thickness(
                                    System.Convert.ToSingle(v));
								break;
							case "inner_floor_material":
								s = System.Convert.ToString(v);
                                Frm_Environment.InnerFloorMaterial = ParseMaterialString(s);
                                Frm_Environment.InnerFloorMaterial.Set_number(803);
								break;
							case "inner_floor_thickness":
                                Frm_Environment.InnerFloorMaterial.Set_Thickness(
                                    System.Convert.ToSingle(v));
								break;
							case "outer_ceiling_material":
								s = System.Convert.ToString(v);
                                Frm_Environment.OuterCeilingMaterial = ParseMaterialString(s);
                                Frm_Environment.OuterCeilingMaterial.Set_number(805);
								break;
							case "outer_ceiling_thickness":
                                Frm_Environment.OuterCeilingMaterial.Set_Thickness(
                                    System.Convert.ToSingle(v));
								break;
							case "outer_wall_material":
								s = System.Convert.ToString(v);
                                Frm_Environment.OuterWallMaterial = ParseMaterialString(s);
                                Frm_Environment.OuterWallMaterial.Set_number(806);
								break;
							case "outer_wall_thickness":
                                Frm_Environment.OuterWallMaterial.Set_Thickness(
                                    System.Convert.ToSingle(v));
								break;
							case "outer_floor_material":
								s = System.Convert.ToString(v);
                                Frm_Environment.OuterFloorMaterial = ParseMaterialString(s);
                                Frm_Environment.OuterFloorMaterial.Set_number(807);
								break;
							case "outer_floor_thickness":
                                Frm_Environment.OuterFloorMaterial.Set_Thickness(
                                    System.Convert.ToSingle(v));
								break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Err.HandleException("INI.Read- Environment", ex);
			}

			// SPECTRUM
			try
			{
				// Spectrum keys replace the format indexes, the viewer path and the three paths
				// copied from MCNP_PathName.
				StringCollection m_Collection = IniFile.AllItemsInSection("Spectrum");
				if(m_Collection != null)
				{
					foreach (string item in m_Collection)
					{
						string ln = item;
						int p = ln.IndexOf("=");
						string l = ln.Substring(0, p).ToLower();
						string v = ln.Substring(p + 1);
						switch (l)
						{
							case "input_format":
								Spectrum_IO.InputFileFilterIndex =
									System.Convert.ToInt32(v);
								break;
							case "output_format":
								Spectrum_IO.OutputFileFilterIndex =
									System.Convert.ToInt32(v);
								break;
							case "integer_data_option":
								Frm_Spectrum.Integer_Data_Option =
									System.Convert.ToBoolean(v);
								break;
							case "autosave_spectra":
								Frm_Spectrum.AutoSaveSpectra =
									System.Convert.ToBoolean(v);
								break;
							case "spectrumviewer_path":
								Frm_Spectrum.SpectrumViewer_Path =
									System.Convert.ToString(v);
								break;
							// Replaces the path copied from MCNP_PathName in the defaults.
							case "spectrum_path":
								Spectrum_IO.SpectrumPath =
									System.Convert.ToString(v);
								break;
							case "background_path":
                                Spectrum_IO.BackgroundPath =
									System.Convert.ToString(v);
								break;
							case "reference_path":
                                Spectrum_IO.ReferencePath =
									System.Convert.ToString(v);
								break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Reports the failure; Read ends here and returns to its caller.
				Err.HandleException("INI.Read- Spectrum", ex);
			}
		}

        /// <summary>
        /// Splits the text on every comma into name, density, element count and then that many
        /// element parts, so no part may hold a comma. Example: "Aluminum, 2.7, 1, 13 0 1 $
        /// Aluminum, " gives name "Aluminum", density 2.7 and the single element part " 13 0 1 $
        /// Aluminum". An unparsable density or count gives 0, and with too few parts the
        /// IndexOutOfRangeException reaches the caller's catch.
        /// </summary>
        private static CMaterial ParseMaterialString(string matString)
        {
            float t;
            int n2;
            string[] p1 = matString.Split(new char[] { ',' });
            CMaterial material = new CMaterial();
            // The name is kept untrimmed here; the source geometry code trims it with
            // Get_Name().Trim() when it copies it to the absorber.
            material.Set_Name(p1[0]);
            
            // Only the density is parsed with InvariantCulture, so it needs a dot as decimal
            // separator whatever the machine culture; the leading space after the comma is allowed
            // by NumberStyles.Float.
            float.TryParse(p1[1], NumberStyles.Float, CultureInfo.InvariantCulture, out t);
            material.Set_Density(t);
            int n1;
            // Parsed with the default integer style, which allows surrounding spaces, so " 2"
            // gives 2.
            int.TryParse(p1[2], out n1);
            n2 = n1;
            // Element parts go to AddElement untrimmed, starting at index 3.
            for (int k = 0; k < n2; k++)
            { material.AddElement(p1[3 + k]); }
            return material;
        }

        /// <summary>
        /// Copies the current value of every setting into the file's sections and saves it to
        /// outFileName, or to defaultPath when outFileName is null or empty. Any exception goes to
        /// Err.HandleException, and Save is then skipped.
        /// </summary>
        public static void Write(string outFileName)
		{
			try
			{
				// The reader on defaultPath is replaced when a non-empty outFileName is given;
				// OutputFilename is set to the same path in both branches.
				IniFileReader IniFile = new IniFileReader(defaultPath);
				IniFile.OutputFilename = defaultPath;
				if(!System.String.IsNullOrEmpty(outFileName))
				{
					IniFile = new IniFileReader(outFileName);
					IniFile.OutputFilename = outFileName;
				}

                string section = "SuperSYNTH";
                // Read does not look at this section; the version text is written on every save.
                IniFile.SetIniValue(section, "Code_Version", "Version  5.2.0");
				// GENERAL
				section = "General";
				// Key names are written in mixed case; Read lowercases keys before matching, so
				// "Sensor_Type" is found as "sensor_type".
				IniFile.SetIniValue(section, "Sensor_Type", Frm_SuperSynth.SensorType.ToString());
                IniFile.SetIniValue(section, "MCNP_Path", Frm_SuperSynth.MCNP_PathName);
                // Written in the current culture, which is also the culture Read's Convert calls
                // use.
                IniFile.SetIniValue(section, "Test_Histories", (Frm_SuperSynth.TestHistories).ToString());
                IniFile.SetIniValue(section, "Time_Threshold", Frm_SuperSynth.TimeThreshold.ToString());
                IniFile.SetIniValue(section, "big_integers", Frm_SuperSynth.BigIntegers.ToString());
                IniFile.SetIniValue(section, "doppler_broadening", Frm_SuperSynth.DopplerBroadening.ToString());
                IniFile.SetIniValue(section, "Materials", Frm_MaterialLibrary.MaterialLibrary.ToString());
                IniFile.SetIniValue(section, "StartupScreen", Frm_SuperSynth.SavedDisplayName);

				// SOURCE_GEOMETRY
				section = "Source_Geometry";
				IniFile.SetIniValue(section, "Geometry", Frm_SourceGeometry.Geometry.ToString());
                // The "0.00" format rounds to two decimals, so a distance of 5.126 is saved as
                // "5.13" and read back as 5.13; Mass keeps three decimals.
                IniFile.SetIniValue(section, "Distance", Frm_SourceGeometry.Distance.ToString("0.00"));
                IniFile.SetIniValue(section, "Offset", Frm_SourceGeometry.Offset.ToString("0.00"));
                IniFile.SetIniValue(section, "Radius", Frm_SourceGeometry.Radius.ToString("0.00"));
                IniFile.SetIniValue(section, "Thickness", Frm_SourceGeometry.Thickness.ToString("0.00"));
                IniFile.SetIniValue(section, "Mass", Frm_SourceGeometry.Mass.ToString("0.000"));
				IniFile.SetIniValue(section, "DiskFlip", Frm_SourceGeometry.DiskFlip.ToString());
                // The material string is saved under "Material" and read back through
                // ParseMaterialString under "material".
                IniFile.SetIniValue(section, "Material", Frm_SourceGeometry.SourceMaterial.MakePropertiesString());

				// SOURCE_TERM
				section = "Source_Term";
                // LLD is saved in Source_Term, the section where Read looks for it.
                IniFile.SetIniValue(section, "LLD", Frm_LLD.LLD.ToString());
                IniFile.SetIniValue(section, "include_gammas", Frm_Source.IncludeGammas.ToString());
                IniFile.SetIniValue(section, "include_betas", Frm_Source.IncludeBetas.ToString());
				IniFile.SetIniValue(section, "Bateman_Equations", Frm_Source.BatemanEquations.ToString());
				IniFile.SetIniValue(section, "View_Diagnostics", Frm_Source.ViewDiagnostics.ToString());
                IniFile.SetIniValue(section, "Data_Library", Frm_Source.SourceLibrary_FileName.ToString());
                // n_Terms is written before the Term_ lines, the order Read needs to accept them.
                IniFile.SetIniValue(section, "n_Terms", Frm_Source.sourceTerms.Count.ToString());
                for (int n = 0; n < Frm_Source.sourceTerms.Count; n++)
                {
                    string s = "Term_" + n.ToString();
                    // Terms are numbered from 0 and trimmed of surrounding whitespace; tabs inside
                    // a term stay.
                    IniFile.SetIniValue(section, s, Frm_Source.sourceTerms[n].Trim());
                }
            
                // ABSORBERS SECTION
                section = "Absorbers";
				// The count is written before the absorber lines, as Read requires.
				IniFile.SetIniValue(section, "n_Absorbers", AbsorberUtils.numberOfAbsorbers.ToString());

				for (int n = 1; n <= AbsorberUtils.numberOfAbsorbers; n++)
				{
					// Each slot from 1 to numberOfAbsorbers is dereferenced; a null slot throws
					// and the catch below skips Save.
					CAbsorber tempAbsorber = AbsorberUtils.aoAbsorber[n];
					StringBuilder absp = new StringBuilder();
					// The first six fields are joined with ", " in the order of Read's positions 0
					// to 5, and the material string supplies the rest, giving for example "DISK,
					// 1, 5, 0.2, 0, False, " followed by the material text.
					absp.Append(tempAbsorber.Get_AbsorberGeometry() + ", ");
					absp.Append(tempAbsorber.Get_Diameter().ToString() + ", ");
					absp.Append(tempAbsorber.Get_Distance().ToString() + ", ");
					absp.Append(tempAbsorber.Get_Thickness().ToString() + ", ");
					absp.Append(tempAbsorber.Get_Offset().ToString() + ", ");
					absp.Append(tempAbsorber.Get_DiskFlip().ToString() + ", ");
                    // The material part must keep ParseMaterialString's layout, because Read takes
                    // the material name, density, count and elements from positions 6 onwards.
                    absp.Append(tempAbsorber.Get_Material().MakePropertiesString());
                    string s = "Absorber_" + n.ToString();
                    IniFile.SetIniValue(section, s, absp.ToString());
				}

				// GECOAX_DETECTOR
				section = "Ge_Detector";
				// Description and diode type are written as held; Read takes the text after the
				// first equals sign back unchanged.
				IniFile.SetIniValue(section, "Description", Frm_GeCoax.Description);
				IniFile.SetIniValue(section, "Diode_Type", Frm_GeCoax.DiodeType);
				IniFile.SetIniValue(section, "Diameter_cm", Frm_GeCoax.SensorDiameter.ToString("0.00"));
				IniFile.SetIniValue(section, "Length_cm", Frm_GeCoax.SensorLength.ToString("0.00"));
                // Face is written before wall; Read matches keys by name, so the order does not
                // matter here.
                IniFile.SetIniValue(section, "DeadLayerFace", Frm_GeCoax.DeadLayerFace.ToString("0.00"));
                IniFile.SetIniValue(section, "DeadLayerWall", Frm_GeCoax.DeadLayerWall.ToString("0.00"));
                IniFile.SetIniValue(section, "hole_diameter_cm", Frm_GeCoax.HoleDiameter.ToString("0.00"));
                IniFile.SetIniValue(section, "hole_offset_cm", Frm_GeCoax.HoleOffset.ToString("0.00"));
                IniFile.SetIniValue(section, "bullet_type", Frm_GeCoax.BulletType.ToString());
                // Saved with default formatting, unlike most lengths in this section, so no
                // decimals are dropped.
                IniFile.SetIniValue(section, "bullet_radius", Frm_GeCoax.BulletRadius.ToString());
				IniFile.SetIniValue(section, "End_Cap_Material", Frm_GeCoax.EndCapMaterial.ToString());
				IniFile.SetIniValue(section, "End_Cap_Thickness_cm", Frm_GeCoax.EndCapThickness.ToString("0.00"));
				IniFile.SetIniValue(section, "End_Cap_Spacing_cm", Frm_GeCoax.EndCapSpacing.ToString("0.00"));
				IniFile.SetIniValue(section, "Window_Material", Frm_GeCoax.WindowMaterial.ToString());
				IniFile.SetIniValue(section, "Window_Thickness_cm", Frm_GeCoax.WindowThickness.ToString("0.00"));
                // The geb values are written unformatted, so their full float text is kept.
                IniFile.SetIniValue(section, "geb_0", Frm_GeCoax.GEB_0.ToString());
				IniFile.SetIniValue(section, "geb_1", Frm_GeCoax.GEB_1.ToString());
				IniFile.SetIniValue(section, "geb_2", Frm_GeCoax.GEB_2.ToString());
                // Special materials are saved as material strings, which Read turns back into
                // CMaterial objects.
                IniFile.SetIniValue(section, "SpecialEndCapMaterial", 
                    Frm_GeCoax.specialEndCapMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "SpecialEndCapWindowMaterial", 
                    Frm_GeCoax.specialEndCapWindowMaterial.MakePropertiesString());

				// RCC_DETECTOR
				section = "RCC_Detector";
				// The RCC detector keys match the cases Read lowercases and compares.
				IniFile.SetIniValue(section, "Description", Frm_RCCDetector.Description);
				IniFile.SetIniValue(section, "Material", Frm_RCCDetector.SensorMaterial);
				IniFile.SetIniValue(section, "Diameter_cm", Frm_RCCDetector.SensorDiameter.ToString("0.00"));
				IniFile.SetIniValue(section, "Length_cm", Frm_RCCDetector.SensorLength.ToString("0.00"));
				IniFile.SetIniValue(section, "DeadLayer", Frm_RCCDetector.DeadLayer.ToString("0.00"));
				IniFile.SetIniValue(section, "End_Cap_Material", Frm_RCCDetector.EndCapMaterial.ToString());
				IniFile.SetIniValue(section, "End_Cap_Thickness_cm", Frm_RCCDetector.EndCapThickness.ToString("0.00"));
				IniFile.SetIniValue(section, "End_Cap_Spacing_cm", Frm_RCCDetector.EndCapSpacing.ToString("0.00"));
				IniFile.SetIniValue(section, "Window_Material", Frm_RCCDetector.WindowMaterial.ToString());
				IniFile.SetIniValue(section, "Window_Thickness_cm", Frm_RCCDetector.WindowThickness.ToString("0.00"));
				IniFile.SetIniValue(section, "geb_0", Frm_RCCDetector.GEB_0.ToString());
				IniFile.SetIniValue(section, "geb_1", Frm_RCCDetector.GEB_1.ToString());
				IniFile.SetIniValue(section, "geb_2", Frm_RCCDetector.GEB_2.ToString());
                IniFile.SetIniValue(section, "SpecialSensorMaterial", 
                    Frm_RCCDetector.specialSensorMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "SpecialEndCapMaterial", 
                    Frm_RCCDetector.specialEndCapMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "SpecialEndCapWindowMaterial", 
                    Frm_RCCDetector.specialEndCapWindowMaterial.MakePropertiesString());

                // BOX_DETECTOR
                section = "Box_Detector";
                // The box detector keys match Read's Box_Detector cases.
                IniFile.SetIniValue(section, "Description", Frm_BoxDetector.Description);
                IniFile.SetIniValue(section, "Material", Frm_BoxDetector.SensorMaterial);
                IniFile.SetIniValue(section, "Length_cm", Frm_BoxDetector.SensorLength.ToString("0.00"));
                IniFile.SetIniValue(section, "Width_cm", Frm_BoxDetector.SensorWidth.ToString("0.00"));
                IniFile.SetIniValue(section, "Depth_cm", Frm_BoxDetector.SensorDepth.ToString("0.00"));
                IniFile.SetIniValue(section, "DeadLayer", Frm_BoxDetector.DeadLayer.ToString("0.00"));
                IniFile.SetIniValue(section, "End_Cap_Material", Frm_BoxDetector.EndCapMaterial.ToString());
                IniFile.SetIniValue(section, "End_Cap_Thickness_cm", Frm_BoxDetector.EndCapThickness.ToString("0.00"));
                IniFile.SetIniValue(section, "End_Cap_Spacing_cm", Frm_BoxDetector.EndCapSpacing.ToString("0.00"));
                IniFile.SetIniValue(section, "Window_Material", Frm_BoxDetector.WindowMaterial.ToString());
                IniFile.SetIniValue(section, "Window_Thickness_cm", Frm_BoxDetector.WindowThickness.ToString("0.00"));
                IniFile.SetIniValue(section, "geb_0", Frm_BoxDetector.GEB_0.ToString());
                IniFile.SetIniValue(section, "geb_1", Frm_BoxDetector.GEB_1.ToString());
                IniFile.SetIniValue(section, "geb_2", Frm_BoxDetector.GEB_2.ToString());
                IniFile.SetIniValue(section, "SpecialSensorMaterial",
                    Frm_BoxDetector.specialSensorMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "SpecialEndCapMaterial",
                    Frm_BoxDetector.specialEndCapMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "SpecialEndCapWindowMaterial",
                    Frm_BoxDetector.specialEndCapWindowMaterial.MakePropertiesString());

                // ELECTRONICS
                section = "Electronics";
				// Electronics values are saved with default formatting.
				IniFile.SetIniValue(section, "Zero", Frm_CountParam.Zero.ToString());
				IniFile.SetIniValue(section, "Gain", Frm_CountParam.Gain.ToString());
				IniFile.SetIniValue(section, "Quad", Frm_CountParam.Quad.ToString());
				IniFile.SetIniValue(section, "Intrinsic_Non_Linearity", 
					Frm_CountParam.IntrinsicNonLinearity.ToString());
				IniFile.SetIniValue(section, "Count_Time", Frm_CountParam.Count_Time.ToString());
				IniFile.SetIniValue(section, "Channels", Frm_CountParam.Channels.ToString());

				// ENVIRONMENT
				section = "Environment";
                // Each layer's material is written before its thickness, the order Read needs so
                // the thickness is set on the parsed object.
                IniFile.SetIniValue(section, "inner_ceiling_material", 
                    Frm_Environment.InnerCeilingMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "inner_ceiling_thickness", 
                    Frm_Environment.InnerCeilingMaterial.Get_Thickness().ToString());
                IniFile.SetIniValue(section, "inner_wall_material",
                    Frm_Environment.InnerWallMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "inner_wall_thickness",
                    Frm_Environment.InnerWallMaterial.Get_Thickness().ToString());
                IniFile.SetIniValue(section, "inner_floor_material", 
                    Frm_Environment.InnerFloorMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "inner_floor_thickness", 
                    Frm_Environment.InnerFloorMaterial.Get_Thickness().ToString());
                IniFile.SetIniValue(section, "outer_ceiling_material",
                    Frm_Environment.OuterCeilingMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "outer_ceiling_thickness",
                    Frm_Environment.OuterCeilingMaterial.Get_Thickness().ToString());
                IniFile.SetIniValue(section, "outer_wall_material", Frm_Environment.OuterWallMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "outer_wall_thickness", Frm_Environment.OuterWallMaterial.Get_Thickness().ToString());
                IniFile.SetIniValue(section, "outer_floor_material", Frm_Environment.OuterFloorMaterial.MakePropertiesString());
                IniFile.SetIniValue(section, "outer_floor_thickness", Frm_Environment.OuterFloorMaterial.Get_Thickness().ToString());

				// SPECTRUM
				section = "Spectrum";
				// Spectrum_IO is named with its namespace here; Read uses the same class through
				// the using directive.
				IniFile.SetIniValue(section, "Input_Format", MCAIOx.Spectrum_IO.InputFileFilterIndex.ToString());
				IniFile.SetIniValue(section, "Output_Format", MCAIOx.Spectrum_IO.OutputFileFilterIndex.ToString());
				IniFile.SetIniValue(section, "Integer_Data_Option", Frm_Spectrum.Integer_Data_Option.ToString());
				IniFile.SetIniValue(section, "Autosave_Spectra", Frm_Spectrum.AutoSaveSpectra.ToString());
				IniFile.SetIniValue(section, "Spectrumviewer_Path", Frm_Spectrum.SpectrumViewer_Path.ToString());
				IniFile.SetIniValue(section, "Spectrum_Path", MCAIOx.Spectrum_IO.SpectrumPath.ToString());
                IniFile.SetIniValue(section, "Background_Path", MCAIOx.Spectrum_IO.BackgroundPath.ToString());
                IniFile.SetIniValue(section, "Reference_Path", MCAIOx.Spectrum_IO.ReferencePath.ToString());
			
				// Save is the last call in the try block and is reached only when every earlier
				// line succeeded.
				IniFile.Save();
			}
			catch(Exception ex)
			{
				// Failures are reported through the shared error handler under the label
				// "INI.Write", and Write returns without rethrowing.
				Err.HandleException("INI.Write", ex);
			}
		}
	}
}
