/*
 * Holds a fixed 32-byte header (2+2+2+2+4+4+8+4+2+2 bytes) and moves it to or from a stream field
 * by field. ReadHeader and WriteHeader share one field order, so adding or moving a field means
 * changing both. Each passes any exception to Err.HandleException and returns false, else true.
 */
using System;

namespace MCAIOx
{
	/// <summary>
	/// Summary description for ADCAM_HEADER.
	/// </summary>
	class ADCAM_HEADER
	{
		public Int16 neg1 = -1;
		public Int16 mcbnum;
		public Int16 segnum;
		public Byte[] secnds; 
		public Int32 rtime;
		public Int32 ltime;
		public Byte[] date;
		public Byte[] time;
		public Int16 schan;
		public UInt16 nChan;

		public ADCAM_HEADER()
		{
			// Sizes the byte fields to their on-disk widths, so a header written without a prior
			// read still emits 32 bytes.
			secnds = new Byte[2];
			date = new Byte[8];
			time = new Byte[4];
		}


		/// <summary>
		/// Fills the caller's instance in place; a failure partway leaves the earlier fields
		/// already overwritten.
		/// </summary>
		public static bool ReadHeader(System.IO.BinaryReader br, ref ADCAM_HEADER head)
		{
			try
			{

				head.neg1 = br.ReadInt16();
				head.mcbnum = br.ReadInt16();
				head.segnum = br.ReadInt16();
				head.secnds = br.ReadBytes(2);
				head.rtime = br.ReadInt32();
				head.ltime = br.ReadInt32();
				head.date = br.ReadBytes(8);
				head.time = br.ReadBytes(4);
				head.schan = br.ReadInt16();
				head.nChan = br.ReadUInt16();
			}
			catch (Exception e)
			{
				Err.HandleException("ADCAM_ST.ReadHeader", e);
				return false;
			}
			return true;
		}

		public static bool WriteHeader(System.IO.BinaryWriter bw, ADCAM_HEADER head)
		{
			try
			{
				bw.Write(head.neg1);
				bw.Write(head.mcbnum);
				bw.Write(head.segnum);
				// Byte arrays are written at their current length, so secnds, date and time must
				// keep 2, 8 and 4 bytes or the later fields shift.
				bw.Write(head.secnds);
				bw.Write(head.rtime);
				bw.Write(head.ltime);
				bw.Write(head.date);
				bw.Write(head.time);
				bw.Write(head.schan);
				bw.Write(head.nChan);
			}
			catch (Exception e)
			{
				Err.HandleException("ADCAM_ST.WriteHeader", e);
				return false;
			}
			return true;
		}
	}
}
