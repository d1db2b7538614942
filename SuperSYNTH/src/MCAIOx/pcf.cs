/*
 * Reads and writes the fixed-size binary headers of a PCF spectrum file using BinaryReader and
 * BinaryWriter, which are little-endian. PCFMasterHeader is a 16-bit count followed by 254
 * identifier bytes, and PCFheader is three 60-byte text fields, 23 bytes of collection time, a tag
 * byte, twelve floats and a channel count. Both total 256 bytes. Each read method fills fields in
 * exactly the order its write method emits them, so the two must change together. All methods log
 * exceptions and return false instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace MCAIOx
{
    internal class PCFMasterHeader
    {
        public short nrps;
        public byte[] fileIdentifierInformation;

        /// <summary>
        /// The identifier array is presized so a new header writes exactly 254 bytes.
        /// </summary>
        public PCFMasterHeader()
        {
            this.fileIdentifierInformation = new byte[254];
        }

        public static bool ReadMasterHeader(BinaryReader br, ref PCFMasterHeader masterHeader)
        {
            try
            {
                masterHeader.nrps= br.ReadInt16();
                // ReadBytes returns a shorter array instead of throwing when the stream ends
                // early, so a truncated master header is not reported as a failure here.
                masterHeader.fileIdentifierInformation = br.ReadBytes(254);
            }
            catch (Exception e)
            {
                Err.HandleException("PCF_ST ReadMasterHeader", e);

                Debug.Print(e.Message);
                return false;
            }
            return true;
        }

        public static bool WriteMasterHeader(BinaryWriter bw, ref PCFMasterHeader masterHeader)
        {
            try
            {
                bw.Write(masterHeader.nrps);
                // The array is written as it is, so any length other than 254 shifts every
                // following byte in the file.
                bw.Write(masterHeader.fileIdentifierInformation);

            }
            catch (Exception e)
            {
                Err.HandleException("PCF_ST WriteMasterHeader", e);

                Debug.Print(e.Message);

                return false;
            }
            return true;
        }
    }

    internal class PCFheader
    {
        public byte[] spectrumTitle;
        public byte[] additionalSpectrumInformation;
        public byte[] sourceListingUsingSourceIds;
        public byte[] collectionTime;
        public byte characterTag;
        public float liveTime;
        public float trueTime;
        public float halfLife;
        public float molecularWeight;
        public float spectrumMultiplier;
        public float energyOffset;
        public float energyFullScale;
        public float energyQuad;
        public float neutronCountRateSigma;
        public float gammaDetectorSolidAngleCorrection;
        public float neutronDetectorSolidAngleCorrection;
        public float neutronCounts;
        public int nChannels;

        /// <summary>
        /// Presizing the byte fields keeps a new header at its 256-byte layout when written.
        /// </summary>
        public PCFheader()
        {
            this.spectrumTitle = new byte[60];
            this.additionalSpectrumInformation = new byte[60];
            this.sourceListingUsingSourceIds = new byte[60];
            this.collectionTime = new byte[23];
        }

        public static bool ReadHeader(BinaryReader br, ref PCFheader header)
        {
            try
            {
                // A short read of these byte fields at end of stream does not fail by itself; the
                // ReadSingle calls that follow throw and make the method return false.
                header.spectrumTitle = br.ReadBytes(60);
                header.additionalSpectrumInformation = br.ReadBytes(60);
                header.sourceListingUsingSourceIds = br.ReadBytes(60);

                header.collectionTime = br.ReadBytes(23);
                header.characterTag = br.ReadByte();
                header.liveTime = br.ReadSingle();
                header.trueTime = br.ReadSingle();
                header.halfLife = br.ReadSingle();
                header.molecularWeight = br.ReadSingle();
                header.spectrumMultiplier = br.ReadSingle();
                header.energyOffset = br.ReadSingle();
                header.energyFullScale = br.ReadSingle();
                header.energyQuad = br.ReadSingle();
                header.neutronCountRateSigma = br.ReadSingle();
                header.gammaDetectorSolidAngleCorrection = br.ReadSingle();
                header.neutronDetectorSolidAngleCorrection = br.ReadSingle();
                header.neutronCounts = br.ReadSingle();
                header.nChannels = br.ReadInt32();
            }
            catch (Exception e)
            {
                Err.HandleException("PCF_ST ReadHeader", e);

                Debug.Print(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The four byte arrays are written at their current lengths, so callers replacing them
        /// must keep them at 60, 60, 60 and 23 bytes.
        /// </summary>
        public static bool WriteHeader(BinaryWriter bw, PCFheader header)
        {
            try
            {
                bw.Write(header.spectrumTitle);
                bw.Write(header.additionalSpectrumInformation);
                bw.Write(header.sourceListingUsingSourceIds);
                bw.Write(header.collectionTime);

                bw.Write(header.characterTag);
                bw.Write(header.liveTime);
                bw.Write(header.trueTime);
                bw.Write(header.halfLife);
                bw.Write(header.molecularWeight);
                bw.Write(header.spectrumMultiplier);
                bw.Write(header.energyOffset);
                bw.Write(header.energyFullScale);
                bw.Write(header.energyQuad);
                bw.Write(header.neutronCountRateSigma);
                bw.Write(header.gammaDetectorSolidAngleCorrection);
                bw.Write(header.neutronDetectorSolidAngleCorrection);
                bw.Write(header.neutronCounts);
                bw.Write(header.nChannels);
            }
            catch (Exception e)
            {
                Err.HandleException("PCF_ST WriteHeader", e);

                Debug.Print(e.Message);
                return false;
            }
            return true;
        }
    }
}
