/*
 * Holds a fixed 512-byte trailer and reads or writes it field by field. It has two shorts, six
 * calibration floats, reserved blocks and two length-prefixed 63-byte ID fields. ReadTrailer and
 * WriteTrailer must keep the same field order. Both pass any exception to Err.HandleException and
 * return false, else true.
 */
using System;

namespace MCAIOx
{
	/// <summary>
	/// Summary description for ADCAM_TRAILER.
	/// </summary>
	class ADCAM_TRAILER
	{
		/// <summary>
		/// Defaults to -102 and is the first value WriteTrailer emits.
		/// </summary>
		public Int16 neg_101 = -102;
		public Int16 res1;
		public float E_Zero = (float)0.0;
		public float E_Gain = (float)1.0;
		public float E_Quad = (float)0.0;
		public float Peak_Zero = (float)1.0;
		public float Peak_Slope = (float)1.0;
		public float Peak_Quad = (float)0.0;
		public Byte[] res3;
		/// <summary>
		/// Each length byte sits just before its 63-byte buffer; the buffer is read and written at
		/// full width whatever the length byte says.
		/// </summary>
		public Byte Det_Len = 0;
		public Byte[] DetectorID; 
		public Byte Samp_Len = 0;
		public Byte[] SampleID;
		public Byte[] res4;

		/// <summary>
		/// Widths used on disk: 4 + 24 + 228 + (1+63) + (1+63) + 128 = 512 bytes.
		/// </summary>
		public ADCAM_TRAILER()
		{
			res3 = new Byte[228];
			DetectorID = new Byte[63];
			SampleID = new Byte[63];
			res4 = new Byte[128];
		}

		public static bool ReadTrailer(System.IO.BinaryReader br, ref ADCAM_TRAILER tail)
		{
			try
			{
				tail.neg_101 = br.ReadInt16();
				tail.res1 = br.ReadInt16();
				tail.E_Zero = br.ReadSingle();
				tail.E_Gain = br.ReadSingle();
				tail.E_Quad = br.ReadSingle();
				tail.Peak_Zero = br.ReadSingle();
				tail.Peak_Slope = br.ReadSingle();
				tail.Peak_Quad = br.ReadSingle();
				tail.res3 = br.ReadBytes(228);
				tail.Det_Len = br.ReadByte();
				tail.DetectorID = br.ReadBytes(63);
				tail.Samp_Len = br.ReadByte();
				tail.SampleID = br.ReadBytes(63);
				tail.res4 = br.ReadBytes(128);
			}
			catch (Exception e)
			{
				Err.HandleException("ADCAM_ST.ReadTrailer", e);
				return false;
			}
			return true;
		}

		public static bool WriteTrailer(System.IO.BinaryWriter bw, ADCAM_TRAILER tail)
		{
			try
			{
				bw.Write(tail.neg_101);
				bw.Write(tail.res1);
				bw.Write(tail.E_Zero);
				bw.Write(tail.E_Gain);
				bw.Write(tail.E_Quad);
				bw.Write(tail.Peak_Zero);
				bw.Write(tail.Peak_Slope);
				bw.Write(tail.Peak_Quad);
				// Arrays are written at their current length, so each must keep its constructed
				// size for the 512-byte layout to hold.
				bw.Write(tail.res3);
				bw.Write(tail.Det_Len);
				bw.Write(tail.DetectorID);
				bw.Write(tail.Samp_Len);
				bw.Write(tail.SampleID);
				bw.Write(tail.res4);

			}
			catch (Exception e)
			{
				Err.HandleException("ADCAM_ST.WriteTrailer", e);
				return false;
			}
			return true;
		}

	}
}
