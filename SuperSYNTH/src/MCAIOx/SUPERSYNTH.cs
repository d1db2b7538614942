namespace MCAIOx
{
	using System;
	using System.Drawing.Printing;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Timers;
	using System.Windows.Forms;

	using Constants;

	/// <summary>
	/// Mirrors one fixed 128-byte sample record: 2+2+6+2+42+2+2+70 bytes, in the field order read
	/// and written below.
	/// </summary>
	class INFORM_SAMP
	{
		//these are the public variables contained in the SAMP record definition
		//no size parameters are given in C#, so DO NOT alter the length of these
		//in any was, shape, or form!  In special cases where unused records are
		//included in an array, no initialization in required.  as needed.
		public Byte[] res1;   //6 size - reserved (empty)
		public Int16 desptr;

		public Byte[] res2;   //42 size -reserved (empty)
		public Int16 maxever;
		public Int16 maxrec;
		public Byte[] res3;   //70 size - reserved (empty)
		/// <summary>
		/// The defaults 1 and 8 are written as-is for a new record; ReadSampleRecord overwrites
		/// them with the file's values.
		/// </summary>
		public Int16 one = 1;
		public Int16 eight = 8;
		//class constructor - also declares the sizes of all empty record members       
		public INFORM_SAMP()
		{
			// Write emits each reserved array at its current length, so these lengths fix the
			// 128-byte record size; replacing an array with one of another length shifts every
			// later record.
			res1 = new Byte[6];
			res2 = new Byte[42];
			res3 = new Byte[70];
		}//end con

		//reads the SMAP record from the file if there is a problem returns false
		//the poiter to the samp record is past in by REFERENCE
		public static bool ReadSampleRecord(BinaryReader br, ref INFORM_SAMP samp)
		{
			// BinaryReader is little-endian. ReadInt16 throws at end of stream and the method
			// returns false, but ReadBytes just returns a shorter array, so a file cut inside a
			// reserved block still reads as success.
			try
			{
				// Fields are assigned as they are read, so on failure samp holds a mix of new and
				// old values.
				samp.one = br.ReadInt16(); //count record indicated by one = 2 bytes
				samp.eight = br.ReadInt16();//count record indicated by once = 2 bytes

				samp.res1 = br.ReadBytes(6); //how many bytes     

				samp.desptr = br.ReadInt16(); //1 int point to description for sample line 12 =       

				samp.res2 = br.ReadBytes(42);//how many bytes     
				// Read and write must keep this exact order; swapping maxever and maxrec would
				// swap their values on disk without any error.
				samp.maxever = br.ReadInt16();//maximum channels this sample has ever seen = 2 bytes
				samp.maxrec = br.ReadInt16();//max number of channels read in this sample = 2 bytes

				samp.res3 = br.ReadBytes(70);//how many bytes
			}
			catch (Exception ex)
			{
				Err.HandleException("INFORM_SAMP ReadSampleRecord", ex);
				return false;
			}
			return true;  //  SUCCESS
		}//end ok

		//Write
		public static bool WriteSampleRecord(BinaryWriter bw, INFORM_SAMP samp)
		{
			// On failure the bytes already written stay in the stream, leaving a partial record; a
			// null reserved array fails here after the earlier fields are out.
			try
			{
				bw.Write(samp.one); //count record indicated by one = 2 bytes
				bw.Write(samp.eight); //count record indicated by once = 2 bytes

				bw.Write(samp.res1);//write the bytes    

				bw.Write(samp.desptr);//1 int point to description for sample line 12 =       

				bw.Write(samp.res2);//write the bytes      

				bw.Write(samp.maxever);//maximum threshold number this sample has ever seen = 2 bytes
				bw.Write(samp.maxrec);//max number of channels read in this sample = 2 bytes

				bw.Write(samp.res3);  //write the bytes
			}
			catch (Exception ex)
			{
				Err.HandleException("INFORM_SAMP WriteSampleRecord", ex);
				return false;
			}
			return true;  //  SUCCESS
		}//end write
	}//end SAMP ********************************************************

	/// <summary>
	/// Mirrors one fixed 128-byte calibration record. The offset beside each field is its start;
	/// the offsets in ReadCal1Record mark where each field ends.
	/// </summary>
	class INFORM_CAL1
	{
		//these are the public variables contained in the CAL1 record definition
		//no size parameters are given in C#, so DO NOT alter the length of these
		//in any was, shape, or form!

		public Int16 afit;    //  0
		public Int16 bfit;    //  2

		public Int16 effprs; //4
		public Int16 chn;    //6

		public float knee;    //8
		public float asig;    //12
		public float bsig;    //16

		public float ec_1;     //20
		public float ec_2;     //24
		public float ec_3;     //28

		public float fc_1;     //32
		public float fc_2;     //36
		public float fc_3;     //40

		public float pe_1;     //44
		public float pe_2;     //48
		public float pe_3;     //52

		public float se_1;     //56
		public float se_2;     //60
		public float se_3;     //64
		public Int16 fwhtyp;   //68

		/// <summary>
		/// This occupies bytes 70-73, which is why engprs starts at 74.
		/// </summary>
		public Byte[] res1;   //4 size - reserved (empty)
		public Int16 engprs;  //74

		public Int16 detnum;   //76
		/// <summary>
		/// Starts at byte 78; the two Int16 fields before it bring the float block to the 4-byte
		/// boundary at 80.
		/// </summary>
		public Int16 nbknee;

		public float ena2;    //80
		public float enb2;    //84
		public float enc2;    //88

		public float calunc;   //92
		/// <summary>
		/// Starts at byte 96.
		/// </summary>
		public float caldif;

		public float r_7;	//100
		public float r_8;   //104
		public float r_9;   //108
		public float r_10;	//112

		public float fc_4;	//116 end of used bytes

		/// <summary>
		/// This occupies bytes 120-127 and pads the record to 128 bytes.
		/// </summary>
		public Byte[] res2;   //8 size - reserved (empty)
		//120
		//class constructor - also declares the sizes of all empty record members       
		public INFORM_CAL1()
		{
			// These lengths fix the record size because Write emits each array at its current
			// length.
			res1 = new Byte[4];
			res2 = new Byte[8];
		}//end con

		//reads the CAL1 record from the file if there is a problem returns false
		//the poiter to the cal1 record is past in by REFERENCE
		public static bool ReadCal1Record(BinaryReader br, ref INFORM_CAL1 cal1)
		{
			// As with the sample record, a stream ending inside a float throws and the method
			// returns false, while a stream ending inside res2 returns a short array and success.
			// Fields read before a failure stay overwritten.
			try
			{
				cal1.afit = br.ReadInt16();      //2
				cal1.bfit = br.ReadInt16();     // 4

				cal1.effprs = br.ReadInt16();     //  6
				cal1.chn = br.ReadInt16();       //  8

				cal1.knee = br.ReadSingle();      //  12
				cal1.asig = br.ReadSingle();       //   16
				cal1.bsig = br.ReadSingle();       //    20

				cal1.ec_1 = br.ReadSingle();      //24
				cal1.ec_2 = br.ReadSingle();      //28
				cal1.ec_3 = br.ReadSingle();      //32

				cal1.fc_1 = br.ReadSingle();      //36
				cal1.fc_2 = br.ReadSingle();      //40
				cal1.fc_3 = br.ReadSingle();      //44

				cal1.pe_1 = br.ReadSingle();      //48
				cal1.pe_2 = br.ReadSingle();      //52
				cal1.pe_3 = br.ReadSingle();      //56

				cal1.se_1 = br.ReadSingle();      //60
				cal1.se_2 = br.ReadSingle();      //64
				cal1.se_3 = br.ReadSingle();     // 68

				cal1.fwhtyp = br.ReadInt16();     //  70 
				cal1.res1 = br.ReadBytes(4);	//	74

				cal1.engprs = br.ReadInt16();	//76
				cal1.detnum = br.ReadInt16();   //78
				cal1.nbknee = br.ReadInt16();   //80

				cal1.ena2 = br.ReadSingle();   //84
				cal1.enb2 = br.ReadSingle();   //88
				cal1.enc2 = br.ReadSingle();   //92

				cal1.calunc = br.ReadSingle();   //96
				cal1.caldif = br.ReadSingle();   //100

				cal1.r_7 = br.ReadSingle();      //  104
				cal1.r_8 = br.ReadSingle();      //  108
				cal1.r_9 = br.ReadSingle();      //  112
				cal1.r_10 = br.ReadSingle();    //116
				cal1.fc_4 = br.ReadSingle();    // 120

				cal1.res2 = br.ReadBytes(8);    // 128
			}
			catch (Exception ex)
			{
				Err.HandleException("INFORM_CAL1 ReadCal1Record", ex);
				return false;
			}
			return true;  //  SUCCESS
		}//end 

		/// <summary>
		/// The write order must match ReadCal1Record field for field; any field added here must
		/// also be added there at the same position.
		/// </summary>
		public static bool WriteCal1Record(BinaryWriter bw, INFORM_CAL1 cal1)
		{
			try
			{
				bw.Write(cal1.afit);
				bw.Write(cal1.bfit);

				bw.Write(cal1.effprs);
				bw.Write(cal1.chn);

				bw.Write(cal1.knee);
				bw.Write(cal1.asig);
				bw.Write(cal1.bsig);

				bw.Write(cal1.ec_1);
				bw.Write(cal1.ec_2);
				bw.Write(cal1.ec_3);

				bw.Write(cal1.fc_1);
				bw.Write(cal1.fc_2);
				bw.Write(cal1.fc_3);

				bw.Write(cal1.pe_1);
				bw.Write(cal1.pe_2);
				bw.Write(cal1.pe_3);

				bw.Write(cal1.se_1);
				bw.Write(cal1.se_2);
				bw.Write(cal1.se_3);

				bw.Write(cal1.fwhtyp);
				bw.Write(cal1.res1);

				bw.Write(cal1.engprs);
				bw.Write(cal1.detnum);
				bw.Write(cal1.nbknee);

				bw.Write(cal1.ena2);
				bw.Write(cal1.enb2);
				bw.Write(cal1.enc2);
				bw.Write(cal1.calunc);
				bw.Write(cal1.caldif);


				bw.Write(cal1.r_7);
				bw.Write(cal1.r_8);
				bw.Write(cal1.r_9);
				bw.Write(cal1.r_10);

				bw.Write(cal1.fc_4);

				bw.Write(cal1.res2);
			}
			catch (Exception ex)
			{
				Err.HandleException("INFORM_CAL1 WriteCal1Record", ex);
				return false;
			}


			return true;  //  SUCCESS
		}//end

	}//end 

}

namespace MCAIOx
{
	/// <summary>
	/// Holds one energy and its efficiency as a pair of floats.
	/// </summary>
	struct EFF_PAIR
	{
		public float Energy, Efficiency;
	}
}

enum IniItemTypeEnum
{
	GetKeys,
	GetValues,
	GetKeysAndValues
}

namespace Constants
{
	using System;

	public static class CONST
	{
		// Constants
		internal const string VERSION = "Version  5.2.0";
		internal const string VER_DATE = "Winter, 2020";
		internal const string COPYRIGHT = "Copyright © 2012 - 2020";
		internal const string DEVELOPER = "Example Instruments Group";

		/// <summary>
		/// Must stay the same as Normal_N_MAX; code that uses NMAX depends on both values agreeing.
		/// </summary>
		public const int ZMAX = 131;
		public const int Normal_N_MAX = 256;
		public const int NMAX = Normal_N_MAX;
		public const int MAXNUCS = 4500;

		// Nested Types
		[Flags]
		public enum GammaType
		{
			/// <summary>
			/// These are bit flags, so one value can combine several types, e.g. GAMMA_RAY | E_511
			/// = 0x05. New members must take an unused power of two.
			/// </summary>
			GAMMA_RAY = 0x01,
			X_RAY = 0x02,
			E_511 = 0x04,
			SINGLE_ESCAPE = 0x08,
			DOUBLE_ESCAPE = 0x10
		}

		/// <summary>
		/// These are also bit flags that may be combined, e.g. NTH | PHO = 0x11.
		/// </summary>
		[Flags]
		public enum GenMode
		{
			NTH = 0x01,
			NFA = 0x02,
			NFI = 0x04,
			NAT = 0x08,
			PHO = 0x10,
			CHA = 0x20
		}

		/// <summary>
		/// RadMode and SortFlag are plain ordinals, not flags, so their values must not be
		/// combined.
		/// </summary>
		public enum RadMode
		{
			GAMMA = 0,
			BETA = 1,
			ALPHA = 2
		}

		public enum SortFlag
		{
			ENERGY = 0,
			BRANCH = 1,
			SORTINDEX = 2
		}
	}
}
