using System;
using System.IO;
using System.Windows.Forms;


namespace MCAIOx
{

/// <summary>
/// Holds a fixed 128-byte header record. ReadHeaderRecord and WriteHeaderRecord walk the fields in
/// the same sequence, and that sequence is the on-disk layout: 8 bytes of type and flag words, 60
/// bytes of thirty two-byte words, acqtim and acqti8 (12), five shorts (10), two floats (8), seven
/// pointer shorts (14), res3 (12) and rrsfct (4).
/// </summary>
class INFORM_HEADER
{
    /// <summary>
    /// Starts at 1, so a header built with new and written without a prior read still carries that
    /// value; a read overwrites it with whatever the stream holds.
    /// </summary>
    public short inftyp = 1;
    public short filtyp;
    public short contents_flg;
    public short res1;

    public short acqirp;
    public short samdrp;
    public short detdrp;
    public short ebrdesc;
    public short anarp1;
    public short anarp2;
    public short anarp3;
    public short anarp4;
    public short srpdes;
    public short ieqdesc;
    public short geodes;
    public short mpcdesc;
    public short caldes;
    public short calrp1;
    public short calrp2;
    public short effprp;
    public short roirp1;
    public short epairs;
    public short nepairs;
    public short res2;
    public short decon;
    public short units;
    public short perptr;
    public short maxrcs;
    public short lstrec;
    public short effpnm;
    public short spctrp;
    public short spcrcn;
    /// <summary>
    /// spcchn is the only unsigned word in this record, so it is read with ReadUInt16 and covers 0
    /// to 65535 instead of turning negative above 32767.
    /// </summary>
    public ushort spcchn;
    public short abstch;
    public float acqtim;

    /// <summary>
    /// acqti8 is an 8-byte double at offsets 72 to 79, directly after the 4-byte acqtim at 68;
    /// BinaryReader and BinaryWriter insert no padding between them.
    /// </summary>
    public double acqti8;
    public short seqnum;
    public short mcanum;
    public short segnum;
    public short mcadvt;
    public short chnsrt;
    public float rltmdt;
    public float lvtmdt;
    /// <summary>
    /// Declared before rrsfct and the pointer fields, but only the read and write methods set the
    /// stream order, and they place res3 after expHdr_ptr. Moving a declaration changes nothing on
    /// disk, while reordering a line in one method but not the other breaks round trips.
    /// </summary>
    public short[] res3;
    public float rrsfct;
    public short mgaptr;
    public short framptr;
    public short trifidptr;
    public short naiptr;
    public short Loc_ptr;
    public short nMCSdata;
    public short expHdr_ptr;


    public INFORM_HEADER()
    {
        // Six reserved words, 12 bytes. The read loop fills this array in place, so an array
        // shorter than six makes the read or write throw IndexOutOfRangeException partway, which
        // the catch turns into false.
        res3 = new short[6];
    }

    /// <summary>
    /// Fills the existing header object field by field from the current stream position, consuming
    /// 128 bytes on success. If the stream ends early, a ReadInt16 or ReadSingle throws
    /// EndOfStreamException, which is caught: false is returned, the fields read before the break
    /// are already overwritten and the stream is left partway through the record. A null header
    /// also lands in the catch, because the first assignment throws.
    /// </summary>
    public static bool ReadHeaderRecord(BinaryReader br, ref INFORM_HEADER header)
    {
        try
        {
            header.inftyp = br.ReadInt16();
            header.filtyp = br.ReadInt16();
            header.contents_flg = br.ReadInt16();
            header.res1 = br.ReadInt16();

            header.acqirp = br.ReadInt16();
            header.samdrp = br.ReadInt16();
            header.detdrp = br.ReadInt16();
            header.ebrdesc = br.ReadInt16();
            header.anarp1 = br.ReadInt16();
            header.anarp2 = br.ReadInt16();
            header.anarp3 = br.ReadInt16();
            header.anarp4 = br.ReadInt16();
            header.srpdes = br.ReadInt16();
            header.ieqdesc = br.ReadInt16();
            header.geodes = br.ReadInt16();
            header.mpcdesc = br.ReadInt16();
            header.caldes = br.ReadInt16();
            header.calrp1 = br.ReadInt16();
            header.calrp2 = br.ReadInt16();
            header.effprp = br.ReadInt16();
            header.roirp1 = br.ReadInt16();
            header.epairs = br.ReadInt16();
            header.nepairs = br.ReadInt16();
            header.res2 = br.ReadInt16();
            header.decon = br.ReadInt16();
            header.units = br.ReadInt16();
            header.perptr = br.ReadInt16();
            header.maxrcs = br.ReadInt16();
            header.lstrec = br.ReadInt16();
            header.effpnm = br.ReadInt16();
            header.spctrp = br.ReadInt16();
            header.spcrcn = br.ReadInt16();
            header.spcchn = br.ReadUInt16();
            header.abstch = br.ReadInt16();
            header.acqtim = br.ReadSingle();
            header.acqti8 = br.ReadDouble();
            header.seqnum = br.ReadInt16();
            header.mcanum = br.ReadInt16();
            header.segnum = br.ReadInt16();
            header.mcadvt = br.ReadInt16();
            header.chnsrt = br.ReadInt16();
            header.rltmdt = br.ReadSingle();
            header.lvtmdt = br.ReadSingle();
            header.mgaptr = br.ReadInt16();
            header.framptr = br.ReadInt16();
            header.trifidptr = br.ReadInt16();
            header.naiptr = br.ReadInt16();
            header.Loc_ptr = br.ReadInt16();
            header.nMCSdata = br.ReadInt16();
            header.expHdr_ptr = br.ReadInt16();

            // res3 occupies offsets 112 to 123, and rrsfct then takes the last 4 bytes, 124 to
            // 127.
            for (int i = 0; i < 6; i++)
                header.res3[i] = br.ReadInt16();

            header.rrsfct = br.ReadSingle();
        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_HEADER ReadHeaderRecord", ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Writes the same 128 bytes in the same order as ReadHeaderRecord, so a header that is read
    /// and then written unchanged yields the same field values in the same layout. On an exception
    /// the error goes to Err.HandleException and false is returned, but any bytes already written
    /// stay in the writer.
    /// </summary>
    public static bool WriteHeaderRecord(BinaryWriter bw, INFORM_HEADER header)
    {
        try
        {
            bw.Write(header.inftyp);
            bw.Write(header.filtyp);
            bw.Write(header.contents_flg);
            bw.Write(header.res1);

            bw.Write(header.acqirp);
            bw.Write(header.samdrp);
            bw.Write(header.detdrp);
            bw.Write(header.ebrdesc);
            bw.Write(header.anarp1);
            bw.Write(header.anarp2);
            bw.Write(header.anarp3);
            bw.Write(header.anarp4);
            bw.Write(header.srpdes);
            bw.Write(header.ieqdesc);
            bw.Write(header.geodes);
            bw.Write(header.mpcdesc);
            bw.Write(header.caldes);
            bw.Write(header.calrp1);
            bw.Write(header.calrp2);
            bw.Write(header.effprp);
            bw.Write(header.roirp1);
            bw.Write(header.epairs);
            bw.Write(header.nepairs);
            bw.Write(header.res2);
            bw.Write(header.decon);
            bw.Write(header.units);
            bw.Write(header.perptr);
            bw.Write(header.maxrcs);
            bw.Write(header.lstrec);
            bw.Write(header.effpnm);
            bw.Write(header.spctrp);
            bw.Write(header.spcrcn);
            bw.Write(header.spcchn);
            bw.Write(header.abstch);
            bw.Write(header.acqtim);

            bw.Write(header.acqti8);
            bw.Write(header.seqnum);
            bw.Write(header.mcanum);
            bw.Write(header.segnum);
            bw.Write(header.mcadvt);
            bw.Write(header.chnsrt);
            bw.Write(header.rltmdt);
            bw.Write(header.lvtmdt);
            bw.Write(header.mgaptr);
            bw.Write(header.framptr);
            bw.Write(header.trifidptr);
            bw.Write(header.naiptr);
            bw.Write(header.Loc_ptr);
            bw.Write(header.nMCSdata);
            bw.Write(header.expHdr_ptr);


            for (int i = 0; i < 6; i++)
                bw.Write(header.res3[i]);

            bw.Write(header.rrsfct);
        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_HEADER WriteHeaderRecord", ex);
            return false;
        }

        return true;
    }
}

/// <summary>
/// Another 128-byte record: three shorts followed by 61 reserved shorts, 64 two-byte words in all.
/// </summary>
class Expansion_Header
{
    public short OneEleven;
    public short GPSptr;
    public short Rptptr;
    public short[] res1;

    public Expansion_Header()
    {
        res1 = new short[61];
    }


    /// <summary>
    /// Unlike the header methods, this has no try block, so an EndOfStreamException or a null
    /// ExHeader propagates to the caller. The return value is true whenever the method returns at
    /// all.
    /// </summary>
    public static bool ReadExpansionHeader(BinaryReader br, ref Expansion_Header ExHeader)
    {

        ExHeader.OneEleven = br.ReadInt16();
        ExHeader.GPSptr = br.ReadInt16();
        ExHeader.Rptptr = br.ReadInt16();
        // The loop count of 61 must match the array size set in the constructor; a shorter array
        // throws IndexOutOfRangeException here.
        for (int i = 0; i < 61; i++)
            ExHeader.res1[i] = br.ReadInt16();

        return true;
    }

    /// <summary>
    /// Writes the 64 words in the read order. Like the reader, it catches nothing and only ever
    /// returns true.
    /// </summary>
    public static bool WriteExpansionHeader(BinaryWriter bw, Expansion_Header ExHeader)
    {

        bw.Write(ExHeader.OneEleven);
        bw.Write(ExHeader.GPSptr);
        bw.Write(ExHeader.Rptptr);
        for (int i = 0; i < 61; i++)
            bw.Write(ExHeader.res1[i]);

        return true;
    }
} //end class Expansion_Header

/// <summary>
/// The report record is 2 + 2 + 124 bytes, which is 128.
/// </summary>
class AppReport
{
    /// <summary>
    /// nBytes and rptsource come first as two-byte words, so txt starts at byte 4 of the record.
    /// </summary>
    public short nBytes;
    public short rptsource;
    public byte[] txt;

    public AppReport()
    {
        txt = new byte[124];
    }

    /// <summary>
    /// No exceptions are caught here. ReadBytes does not throw at end of stream; it returns
    /// whatever bytes remain. Near the end of a stream txt can therefore hold fewer than 124 bytes,
    /// and because txt is replaced by that array, the shorter length carries into any later write.
    /// </summary>
    public static bool ReadAppReport(BinaryReader br, ref AppReport report)
    {
        report.nBytes = br.ReadInt16();
        report.rptsource = br.ReadInt16();
        report.txt = br.ReadBytes(124);

        return true;
    }

    /// <summary>
    /// Writes txt at its current length, so the output is 128 bytes only while txt holds exactly
    /// 124 bytes.
    /// </summary>
    public static bool WriteAppReport(BinaryWriter bw, AppReport report)
    {
        bw.Write(report.nBytes);
        bw.Write(report.rptsource);
        bw.Write(report.txt);

        return true;
    }
} //end class AppReport

/// <summary>
/// Holds a record of ten fixed-width raw byte fields of 16, 12, 10, 10, 10, 34, 10, 8, 10 and 8
/// bytes, kept as bytes with no text decoding.
/// </summary>
class INFORM_ACQ
{
    public byte[] def_fname;
    public byte[] date;
    public byte[] time;
    public byte[] ltime;
    public byte[] rtime;
    public byte[] res1;
    public byte[] startdate;
    public byte[] starttime;
    public byte[] stopdate;
    public byte[] stoptime;

    public INFORM_ACQ()
    {
        def_fname = new byte[16];
        date = new byte[12];
        time = new byte[10];
        ltime = new byte[10];
        rtime = new byte[10];
        res1 = new byte[34];
        startdate = new byte[10];
        starttime = new byte[8];
        stopdate = new byte[10];
        stoptime = new byte[8];
    }

    /// <summary>
    /// reads the 128byte Acq record
    /// </summary>
    /// <param name="br"></param>
    /// <param name="acq"></param>
    /// <returns></returns>
    public static bool ReadAcqRecord(BinaryReader br, ref INFORM_ACQ acq)
    {
        try
        {
            // Each ReadBytes replaces the preallocated array with the one it returns. At end of
            // stream it returns a shorter array instead of throwing, so a short record does not
            // produce a false return.
            acq.def_fname = br.ReadBytes(16);
            acq.date = br.ReadBytes(12);
            acq.time = br.ReadBytes(10);
            acq.ltime = br.ReadBytes(10);
            acq.rtime = br.ReadBytes(10);
            acq.res1 = br.ReadBytes(34);

            acq.startdate = br.ReadBytes(10);
            acq.starttime = br.ReadBytes(8);
            acq.stopdate = br.ReadBytes(10);
            acq.stoptime = br.ReadBytes(8);
        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_ACQ ReadAcqRecord", ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// BinaryWriter.Write(byte[]) writes each array at its current length, so the output matches
    /// the widths above only while every array keeps its constructed size. A null array throws
    /// ArgumentNullException, which the catch turns into a false return.
    /// </summary>
    public static bool WriteAcqRecord(BinaryWriter bw, INFORM_ACQ acq)
    {
        try
        {
            bw.Write(acq.def_fname);
            bw.Write(acq.date);
            bw.Write(acq.time);
            bw.Write(acq.ltime);
            bw.Write(acq.rtime);
            bw.Write(acq.res1);
            bw.Write(acq.startdate);
            bw.Write(acq.starttime);
            bw.Write(acq.stopdate);
            bw.Write(acq.stoptime);

        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_ACQ WriteAcqRecord", ex);
            return false;
        }

        return true;
    }
} //end class INFORM_ACQ

/// <summary>
/// Seven byte fields of 32, 10, 8, 14, 10, 8 and 46 bytes, 128 in total, read and written in
/// declaration order.
/// </summary>
class INFORM_CAL2
{
    public byte[] calspc;
    public byte[] credat;
    public byte[] cretim;
    public byte[] res1;
    public byte[] effdat;
    public byte[] efftim;
    public byte [] res2;

    public INFORM_CAL2()
    {
        calspc = new byte[32];
        credat = new byte[10];
        cretim = new byte[8];
        res1 = new byte[14];
        effdat = new byte[10];
        efftim = new byte[8];
        res2 = new byte[46];
    }

    /// <summary>
    /// Follows the same pattern as the acquisition record: the arrays are replaced by what
    /// ReadBytes returns, and a short stream gives short arrays rather than a false return. Only
    /// thrown exceptions reach Err.HandleException.
    /// </summary>
    public static bool ReadCal2Record(BinaryReader br, ref INFORM_CAL2 cal2)
    {
        try
        {
            cal2.calspc = br.ReadBytes(32);
            cal2.credat = br.ReadBytes(10);
            cal2.cretim = br.ReadBytes(8);
            cal2.res1 = br.ReadBytes(14);

            cal2.effdat = br.ReadBytes(10);
            cal2.efftim = br.ReadBytes(8);
            cal2.res2 = br.ReadBytes(46);
        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_CAL2 ReadCal2Record", ex);
            return false;
        }

        return true;
    }

    public static bool WriteCal2Record(BinaryWriter bw, INFORM_CAL2 cal2)
    {
        try
        {
            bw.Write(cal2.calspc);
            bw.Write(cal2.credat);
            bw.Write(cal2.cretim);
            bw.Write(cal2.res1);
            bw.Write(cal2.effdat);
            bw.Write(cal2.efftim);
            bw.Write(cal2.res2);
        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_CAL2 WriteCal2Record", ex);
            return false;
        }

        return true;
    }
} //end class INFORM_CAL2

/// <summary>
/// A 128-byte record: two leading words and 28 reserved bytes; seven words from desptr through
/// neppr at offsets 32 to 45; 8 reserved bytes; three words at 54 to 59; and 68 trailing reserved
/// bytes.
/// </summary>
class INFORM_CAL
{
    /// <summary>
    /// The defaults of 1 and 256 apply only to records built with new and written directly;
    /// ReadCalRecord overwrites both with whatever the stream holds, without checking them.
    /// </summary>
    public short one = 1;
    public short twofiftysix = 256;
    public byte[] res1;
    public short desptr;
    public short cal1ptr;
    public short cal2ptr;
    public short efprptr;
    public short res2;
    public short enprptr;
    public short neppr;
    public byte[] res3;
    public short maxever;
    public short maxrec;
    public short numpairs;
    public byte[] res4;

    public INFORM_CAL()
    {
        res1 = new byte[28];
        res3 = new byte[8];
        res4 = new byte[68];
    }

    /// <summary>
    /// Reads the record in the layout above. An EndOfStreamException from any ReadInt16 is caught
    /// and reported as false, while the three ReadBytes calls return short arrays at end of stream
    /// instead of failing.
    /// </summary>
    public static bool ReadCalRecord(BinaryReader br, ref INFORM_CAL cal)
    {
        try
        {
            cal.one = br.ReadInt16();
            cal.twofiftysix = br.ReadInt16();
            cal.res1 = br.ReadBytes(28);

            cal.desptr = br.ReadInt16();

            cal.cal1ptr = br.ReadInt16();
            cal.cal2ptr = br.ReadInt16();

           
            cal.efprptr = br.ReadInt16();
            cal.res2 = br.ReadInt16();

            cal.enprptr = br.ReadInt16();

            cal.neppr = br.ReadInt16();

            cal.res3 = br.ReadBytes(8);

            cal.maxever = br.ReadInt16();
            cal.maxrec = br.ReadInt16();

            cal.numpairs = br.ReadInt16();

            cal.res4 = br.ReadBytes(68);

        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_CAL ReadCalRecord", ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Writes the fields in the read order; the record stays 128 bytes only while res1, res3 and
    /// res4 keep 28, 8 and 68 bytes.
    /// </summary>
    public static bool WriteCalRecord(BinaryWriter bw, INFORM_CAL cal)
    {
        try
        {
            bw.Write(cal.one);
            bw.Write(cal.twofiftysix);
            bw.Write(cal.res1);
            bw.Write(cal.desptr);
            
            bw.Write(cal.cal1ptr);
            bw.Write(cal.cal2ptr);
            bw.Write(cal.efprptr);
            bw.Write(cal.res2);
            bw.Write(cal.enprptr);
            bw.Write(cal.neppr);
            bw.Write(cal.res3);
            bw.Write(cal.maxever);
            bw.Write(cal.maxrec);
            bw.Write(cal.numpairs);
            bw.Write(cal.res4);
        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_CAL WriteCalRecord", ex);
            return false;
        }

        return true;
    }
} //end class INFORM_CAL

/// <summary>
/// A 128-byte record: two words, 6 reserved bytes, desptr at offset 10, 42 reserved bytes, maxever
/// and maxrec at 54 and 56, then 70 reserved bytes.
/// </summary>
class INFORM_SAMP
{
    /// <summary>
    /// As in INFORM_CAL, these starting values matter only when a fresh object is written; a read
    /// replaces them unchecked.
    /// </summary>
    public short one = 1;
    public short eight = 8;
    public byte[] res1;
    public short desptr;
    public byte[] res2;
    public short maxever;
    public short maxrec;
    public byte[] res3;

    public INFORM_SAMP()
    {
        res1 = new byte[6];
        res2 = new byte[42];
        res3 = new byte[70];
    }

    /// <summary>
    /// Follows the same failure rules as the other guarded readers. Thrown exceptions go to
    /// Err.HandleException and give false, while short byte arrays at end of stream do not.
    /// </summary>
    public static bool ReadSampleRecord(BinaryReader br, ref INFORM_SAMP samp)
    {
        try
        {
            samp.one = br.ReadInt16();
            samp.eight = br.ReadInt16();
            samp.res1 = br.ReadBytes(6);
            samp.desptr = br.ReadInt16();
            samp.res2 = br.ReadBytes(42);
            samp.maxever = br.ReadInt16();
            samp.maxrec = br.ReadInt16();
            samp.res3 = br.ReadBytes(70);
        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_SAMP ReadSampleRecord", ex);
            return false;
        }

        return true;
    }

    public static bool WriteSampleRecord(BinaryWriter bw, INFORM_SAMP samp)
    {
        try
        {
            bw.Write(samp.one);
            bw.Write(samp.eight);
            bw.Write(samp.res1);
            bw.Write(samp.desptr);
            bw.Write(samp.res2);
            bw.Write(samp.maxever);
            bw.Write(samp.maxrec);
            bw.Write(samp.res3);
        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_SAMP WriteSampleRecord", ex);
            return false;
        }

        return true;
    }
}

/// <summary>
/// A 128-byte record: four words, fifteen floats, fwhtyp, 4 reserved bytes, three words, nine more
/// floats, then fc_4 and 8 reserved bytes. Floats are 4-byte single precision, read and written
/// little-endian as BinaryReader and BinaryWriter always do.
/// </summary>
class INFORM_CAL1
{
    public short afit;
    public short bfit;
    public short effprs;

    public short chn;
    public float knee;
    
    public float asig;
    public float bsig;

    public float ec_1;
    public float ec_2;
    public float ec_3;
    
    public float fc_1;
    public float fc_2;
    public float fc_3;
    /// <summary>
    /// fc_4 is declared beside fc_1 to fc_3 but sits at offsets 116 to 119, after r_10. Both the
    /// read and the write methods place it there, and that order, not this declaration, sets the
    /// layout.
    /// </summary>
    public float fc_4;
    public float pe_1;
    public float pe_2;
    public float pe_3;


    public float se_1;
    public float se_2;
    public float se_3;

    public short fwhtyp;

    /// <summary>
    /// Four reserved bytes at offsets 70 to 73, between fwhtyp and engprs.
    /// </summary>
    public byte[] res1;

    public short engprs;

    public short detnum;

    public short nbknee;


    public float ena2;
    public float enb2;
    public float enc2;

    public float calunc;

    public float caldif;

    public float r_7;
    public float r_8;
    public float r_9;
    public float r_10;
    public byte[] res2;


    public INFORM_CAL1()
    {
        res1 = new byte[4];
        res2 = new byte[8];
    }

    /// <summary>
    /// Each ReadSingle takes 4 bytes, so one misplaced read shifts every later field by that
    /// amount. This sequence must stay identical to WriteCal1Record.
    /// </summary>
    public static bool ReadCal1Record(BinaryReader br, ref INFORM_CAL1 cal1)
    {
        try
        {
            cal1.afit = br.ReadInt16();
            cal1.bfit = br.ReadInt16();
            cal1.effprs = br.ReadInt16();
            cal1.chn = br.ReadInt16();
            cal1.knee = br.ReadSingle();

            cal1.asig = br.ReadSingle();
            cal1.bsig = br.ReadSingle();
            cal1.ec_1 = br.ReadSingle();
            cal1.ec_2 = br.ReadSingle();
            cal1.ec_3 = br.ReadSingle();
            cal1.fc_1 = br.ReadSingle();
            cal1.fc_2 = br.ReadSingle();
            cal1.fc_3 = br.ReadSingle();
            cal1.pe_1 = br.ReadSingle();
            cal1.pe_2 = br.ReadSingle();
            cal1.pe_3 = br.ReadSingle();

            cal1.se_1 = br.ReadSingle();
            cal1.se_2 = br.ReadSingle();
            cal1.se_3 = br.ReadSingle();

            cal1.fwhtyp = br.ReadInt16();

            cal1.res1 = br.ReadBytes(4);

            cal1.engprs = br.ReadInt16();
            cal1.detnum = br.ReadInt16();

            cal1.nbknee = br.ReadInt16();

            cal1.ena2 = br.ReadSingle();
            cal1.enb2 = br.ReadSingle();
            cal1.enc2 = br.ReadSingle();

            cal1.calunc = br.ReadSingle();

            cal1.caldif = br.ReadSingle();

            cal1.r_7 = br.ReadSingle();
            cal1.r_8 = br.ReadSingle();
            cal1.r_9 = br.ReadSingle();
            cal1.r_10 = br.ReadSingle();

            // Read last among the floats, at offset 116, matching its position in WriteCal1Record.
            cal1.fc_4 = br.ReadSingle();


            cal1.res2 = br.ReadBytes(8);


        }
        catch (Exception ex)
        {
            Err.HandleException("INFORM_CAL1 ReadCal1Record", ex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Mirrors ReadCal1Record exactly, including fc_4 after r_10. res1 and res2 are written at
    /// their current lengths, which are 4 and 8 bytes as constructed.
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

        return true;
    }
}

}
