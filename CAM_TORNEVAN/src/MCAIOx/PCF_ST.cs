/*
 * Defines the binary layouts of PCF master and spectrum headers and moves them through
 * BinaryReader and BinaryWriter. Each class reads its fields in one order and writes them back in
 * that same order, so a read followed by a write reproduces the byte layout. The master header
 * spans 2 + 254 = 256 bytes, and a spectrum header spans 60 + 60 + 60 + 23 + 1 + 12 × 4 + 4 = 256
 * bytes. On failure, every method calls Err.HandleException, prints the message and returns false
 * instead of throwing.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace MCAIOx
{
    /// <summary>
    /// Holds a 16-bit count field and an identifier block that the read and write methods move as
    /// raw bytes.
    /// </summary>
    internal class PCFMasterHeader
    {
        public Int16 nrps;
        public byte[] fileIdentifierInformation;

        public PCFMasterHeader()
        {
            fileIdentifierInformation = new Byte[254]; // Character only array (1 Byte)
        }

        /// <summary>
        /// Fills the passed object in place from the stream's current position, leaving the stream
        /// just past the header. If the stream has ended, ReadInt16 throws and false is returned.
        /// ReadBytes, by contrast, can return fewer than 254 bytes without throwing.
        /// </summary>
        public static bool ReadMasterHeader(BinaryReader br, ref PCFMasterHeader masterHeader)
        {
            try
            {
                masterHeader.nrps = br.ReadInt16();
                masterHeader.fileIdentifierInformation = br.ReadBytes(254);
            }
            catch (Exception ex)
            {
                Err.HandleException("PCF_ST ReadMasterHeader", ex);
                Debug.Print(ex.Message);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Writes the fields in the order ReadMasterHeader reads them. The byte array is written at
        /// whatever length it holds, so only a 254-byte array keeps the 256-byte layout.
        /// </summary>
        public static bool WriteMasterHeader(BinaryWriter bw, ref PCFMasterHeader masterHeader)
        {
            try
            {
                bw.Write(masterHeader.nrps);
                bw.Write(masterHeader.fileIdentifierInformation);
            }
            catch (Exception ex)
            {
                Err.HandleException("PCF_ST WriteMasterHeader", ex);
                Debug.Print(ex.Message);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Per-spectrum header: byte fields first, then twelve 32-bit floats and a 32-bit channel
    /// count, in the order ReadHeader and WriteHeader share.
    /// </summary>
    internal class PCFheader
    {
        public byte[] spectrumTitle; // ascii (may contain ASCII blanks)
        public byte[] additionalSpectrumInformation; // ascii   
        public byte[] sourceListingUsingSourceIds; // bcd (maximum 5 entries, five bytes per entry)
        public byte[] collectionTime; // time code format
        public byte characterTag; // character tag

        public Single liveTime;
        public Single trueTime;
        public Single halfLife;
        public Single molecularWeight;
        public Single spectrumMultiplier;
        public Single energyOffset;
        public Single energyGain;
        public Single energyQuad;
        public Single neutronCountRateSigma;
        public Single gammaDetectorSolidAngleCorrection;
        public Single neutronDetectorSolidAngleCorrection;
        public Single neutronCounts;
        public Int32 nChannels;

        /// <summary>
        /// Sizes the byte arrays so that a freshly built header writes at full length; ReadHeader
        /// replaces them with the arrays it reads.
        /// </summary>
        public PCFheader()
        { // ByteSizes = 60, 60, 60, 23, 01, 04, 04 ...
            spectrumTitle = new byte[60]; // ascii (may contain ASCII blanks)
            additionalSpectrumInformation = new byte[60]; // ascii   
            sourceListingUsingSourceIds = new byte[60]; // bcd (maximum 5 entries, five bytes per entry)
            collectionTime = new byte[23]; // time code format
        }

        /// <summary>
        /// Reads the fields in declaration order, with the numbers in BinaryReader's little-endian
        /// form. nChannels is taken from the file as is; reading the channel values that follow is
        /// left to the caller.
        /// </summary>
        public static bool ReadHeader(BinaryReader br, ref PCFheader header)
        {
            try
            {
                header.spectrumTitle = br.ReadBytes(60); // ascii (may contain ASCII blanks)
                header.additionalSpectrumInformation = br.ReadBytes(60); // ascii   
                header.sourceListingUsingSourceIds = br.ReadBytes(60); // bcd (maximum 5 entries, five bytes per entry)
                header.collectionTime = br.ReadBytes(23); // time code format
                header.characterTag = br.ReadByte();

                // The floats begin right after the tag byte, at byte offset 60 + 60 + 60 + 23 + 1
                // = 204 within the header.
                header.liveTime = br.ReadSingle();
                header.trueTime = br.ReadSingle();
                header.halfLife = br.ReadSingle();
                header.molecularWeight = br.ReadSingle();
                header.spectrumMultiplier = br.ReadSingle();
                header.energyOffset = br.ReadSingle();
                header.energyGain = br.ReadSingle();
                header.energyQuad = br.ReadSingle();
                header.neutronCountRateSigma = br.ReadSingle();
                header.gammaDetectorSolidAngleCorrection = br.ReadSingle();
                header.neutronDetectorSolidAngleCorrection = br.ReadSingle();
                header.neutronCounts = br.ReadSingle();
                header.nChannels = br.ReadInt32();
            }
            catch (Exception ex)
            {
                Err.HandleException("PCF_ST ReadHeader", ex);
                Debug.Print(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mirror of ReadHeader, taking the header without ref since it only reads from it. A byte
        /// array of another length changes the record size and shifts everything written after it.
        /// </summary>
        public static bool WriteHeader(BinaryWriter bw, PCFheader header)
        {
            try
            {
                bw.Write(header.spectrumTitle); // ascii (may contain ASCII blanks)
                bw.Write(header.additionalSpectrumInformation); // ascii   
                bw.Write(header.sourceListingUsingSourceIds); // bcd (maximum 5 entries, five bytes per entry)
                bw.Write(header.collectionTime); // time code format
                bw.Write(header.characterTag);

                bw.Write(header.liveTime);
                bw.Write(header.trueTime);
                bw.Write(header.halfLife);
                bw.Write(header.molecularWeight);
                bw.Write(header.spectrumMultiplier);
                bw.Write(header.energyOffset);
                bw.Write(header.energyGain);
                bw.Write(header.energyQuad);
                bw.Write(header.neutronCountRateSigma);
                bw.Write(header.gammaDetectorSolidAngleCorrection);
                bw.Write(header.neutronDetectorSolidAngleCorrection);
                bw.Write(header.neutronCounts);
                bw.Write(header.nChannels);
            }
            catch (Exception ex)
            {
                Err.HandleException("PCF_ST WriteHeader", ex);
                Debug.Print(ex.Message);
                return false;
            }

            return true;
        }

    }

    
}
