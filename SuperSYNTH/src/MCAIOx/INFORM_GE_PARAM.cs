/*
 * Holds a fixed 128-byte parameter block, mostly 16-bit integers plus floats, one double and three
 * byte fields, and moves it to or from a stream in one fixed order. ReadGeParams fills an existing
 * instance in place and WriteGeParams emits the same fields in the same order, so the two lists
 * must change together. Each returns false after passing any exception to Err.HandleException, and
 * true otherwise.
 */
using System;

namespace MCAIOx
{
	/// <summary>
	/// Summary description for INFORM_GE_PARAM.
	/// </summary>
	class INFORM_GE_PARAM
	{
		/// <summary>
		/// Defaults to 1; every other numeric field starts at zero until read.
		/// </summary>
		public Int16 geli = 1;
		public Int16 fchan;
		/// <summary>
		/// Unsigned, unlike fchan, and read with ReadUInt16, so values from 32768 to 65535 keep
		/// their magnitude.
		/// </summary>
		public UInt16 lchan;
		public Int16 sigma;
		public Int16 unpeks;
		public Int16 engcal;
		public Int16 decdur;
		public Int16 Form;
		public Int16 recov;
		public Int16 mpcon;
		public Int16 pbcor;
		public Int16 rndsum;
		public Int16 decay;
		public Int16 GEOM;
		public float faccor;
		public Int16 efcalb;
		public Int16 mdatyp;
		public Int16 libnot;
		public Int16 lstiso;
		public Int16 five;
		public float sens;
		public Int16 recfct;
		public Int16 detidn;
		public Int16 matiso;
		public Int16 matchn;
		public float rsfct;
		public float sorfct;
		/// <summary>
		/// The only 8-byte numeric field; ReadDouble and Write(double) keep its full width.
		/// </summary>
		public double days;
		public float samwgh;
		public float ufctn;
		public float ufctd;
		public float irrad;
		public float pkrpro;
		public float gerpro;
		public Byte[] units;
		public Byte[] cordat;
		public Byte[] cortim;
		public Int16 sorp;
		/// <summary>
		/// Preallocates the byte fields at their on-disk sizes so a fresh instance still writes all
		/// 128 bytes.
		/// </summary>
		public INFORM_GE_PARAM()
		{
			units = new Byte[14];
			cordat = new Byte[10];
			cortim = new Byte[8];
		}


		/// <summary>
		/// The reads total 128 bytes: 14 shorts (28), faccor (4), 5 shorts (10), sens (4), 4 shorts
		/// (8), two floats (8), days (8), six floats (24), then 14+10+8 bytes and a final short
		/// (2).
		/// </summary>
		public static bool ReadGeParams(System.IO.BinaryReader br, ref INFORM_GE_PARAM geParam)
		{
			try
			{
				geParam.geli = br.ReadInt16();
				geParam.fchan = br.ReadInt16();
				geParam.lchan = br.ReadUInt16();
				geParam.sigma = br.ReadInt16();
				geParam.unpeks = br.ReadInt16();
				geParam.engcal = br.ReadInt16();
				geParam.decdur = br.ReadInt16();
				geParam.Form = br.ReadInt16();
				geParam.recov = br.ReadInt16();
				geParam.mpcon = br.ReadInt16();
				geParam.pbcor = br.ReadInt16();
				geParam.rndsum = br.ReadInt16();
				geParam.decay = br.ReadInt16();
				geParam.GEOM = br.ReadInt16();
				geParam.faccor = br.ReadSingle();
				geParam.efcalb = br.ReadInt16();
				geParam.mdatyp = br.ReadInt16();
				geParam.libnot = br.ReadInt16();
				geParam.lstiso = br.ReadInt16();
				geParam.five = br.ReadInt16();
				geParam.sens = br.ReadSingle();
				geParam.recfct = br.ReadInt16();
				geParam.detidn = br.ReadInt16();
				geParam.matiso = br.ReadInt16();
				geParam.matchn = br.ReadInt16();
				geParam.rsfct = br.ReadSingle();
				geParam.sorfct = br.ReadSingle();
				geParam.days = br.ReadDouble();
				geParam.samwgh = br.ReadSingle();
				geParam.ufctn = br.ReadSingle();
				geParam.ufctd = br.ReadSingle();
				geParam.irrad = br.ReadSingle();
				geParam.pkrpro = br.ReadSingle();
				geParam.gerpro = br.ReadSingle();
				// ReadBytes returns a shorter array when the stream ends early, and WriteGeParams
				// would write that shorter array back as is.
				geParam.units = br.ReadBytes(14);
				geParam.cordat = br.ReadBytes(10);
				geParam.cortim = br.ReadBytes(8);
				geParam.sorp = br.ReadInt16();	
			}
			catch (Exception e)
			{
				Err.HandleException("INFORM_GE_PARAM ReadGeParams", e);
				return false;
			}
			return true;
		}

		public static bool WriteGeParams(System.IO.BinaryWriter bw,  INFORM_GE_PARAM geParam)
		{
			try
			{
				// Three writes per line, matching ReadGeParams field for field; each Write
				// overload follows the field's declared type, so retyping a field changes its
				// on-disk width.
				bw.Write(geParam.geli);				bw.Write(geParam.fchan);			bw.Write(geParam.lchan);
				bw.Write(geParam.sigma);			bw.Write(geParam.unpeks);			bw.Write(geParam.engcal);
				bw.Write(geParam.decdur);			bw.Write(geParam.Form);				bw.Write(geParam.recov);
				bw.Write(geParam.mpcon);			bw.Write(geParam.pbcor);			bw.Write(geParam.rndsum);
				bw.Write(geParam.decay);			bw.Write(geParam.GEOM);				bw.Write(geParam.faccor);
				bw.Write(geParam.efcalb);			bw.Write(geParam.mdatyp);			bw.Write(geParam.libnot);
				bw.Write(geParam.lstiso);			bw.Write(geParam.five);				bw.Write(geParam.sens);
				bw.Write(geParam.recfct);			bw.Write(geParam.detidn);			bw.Write(geParam.matiso);
				bw.Write(geParam.matchn);			bw.Write(geParam.rsfct);			bw.Write(geParam.sorfct);
				bw.Write(geParam.days);				bw.Write(geParam.samwgh);			bw.Write(geParam.ufctn);
				bw.Write(geParam.ufctd);			bw.Write(geParam.irrad);			bw.Write(geParam.pkrpro);
				bw.Write(geParam.gerpro);			bw.Write(geParam.units);			bw.Write(geParam.cordat);
				bw.Write(geParam.cortim);			bw.Write(geParam.sorp);


			}
			catch (Exception e )
			{
				Err.HandleException("INFORM_GE_PARAM WriteGeParams", e);
				return false;
			}
			return true;
		}
					
	}
}
