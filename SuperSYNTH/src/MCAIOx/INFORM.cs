/*
 * Reads and writes fixed-layout binary records with BinaryReader and BinaryWriter: a main header,
 * an expansion header, an application report and an acquisition record. Each class pairs a field
 * list with a static read method and a static write method that walk the fields in the same order.
 * Writing a freshly read object therefore emits its values in the order they were read. With the
 * array sizes the constructors set, every record comes to 128 bytes. The header and expansion
 * readers fill arrays in an object the caller has already built, so the constructor must run
 * before reading.
 */
using System;
using System.IO;

namespace MCAIOx
{
    /// <summary>
    /// Main header record: 34 two-byte integers, a Single and a Double, five more integers, two
    /// Singles, seven integers, six reserved integers and a final Single, 128 bytes in all.
    /// </summary>
    class INFORM_HEADER
    {
        public Int16 inftyp;
        public Int16 filtyp;
        public Int16 contents_flg;
        public Int16 res1;
        public Int16 acqirp;
        public Int16 samdrp;
        public Int16 detdrp;
        public Int16 ebrdesc;
        public Int16 anarp1;
        public Int16 anarp2;
        public Int16 anarp3;
        public Int16 anarp4;
        public Int16 srpdes;
        public Int16 ieqdesc;
        public Int16 geodes;
        public Int16 mpcdesc;
        public Int16 caldes;
        public Int16 calrp1;
        public Int16 calrp2;
        public Int16 effprp;
        public Int16 roirp1;
        public Int16 epairs;
        public Int16 nepairs;
        public Int16 res2;
        public Int16 decon;
        public Int16 units;
        public Int16 perptr;
        public Int16 maxrcs;
        public Int16 lstrec;
        public Int16 effpnm;
        public Int16 spctrp;
        public Int16 spcrcn;
        /// <summary>
        /// The only unsigned field; it is read and written as UInt16, so values from 32768 to 65535
        /// keep their value instead of turning negative.
        /// </summary>
        public UInt16 spcchn;
        public Int16 abstch;
        public Single acqtim;
        public Double acqti8;
        public Int16 seqnum;
        public Int16 mcanum;
        public Int16 segnum;
        public Int16 mcadvt;
        public Int16 chnsrt;
        public Single rltmdt;
        public Single lvtmdt;
        public Int16 mgaptr;
        public Int16 framptr;
        public Int16 trifidptr;
        public Int16 naiptr;
        public Int16 Loc_ptr;
        public Int16 nMCSdata;
        public Int16 expHdr_ptr;
        /// <summary>
        /// Six reserved words; the read and write loops index this array, so it must hold at least
        /// six entries.
        /// </summary>
        public Int16[] res3;
        public Single rrsfct;
        /// <summary>
        /// A new header starts with inftyp 1 and every other numeric field 0. It allocates res3 so
        /// ReadHeaderRecord can fill it.
        /// </summary>
        public INFORM_HEADER()
        {
            inftyp = 1;
            this.res3 = new Int16[6];
        }

        /// <summary>
        /// Overwrites the fields of the passed header in stream order; the object itself is filled,
        /// so ref is not needed for that. Any failure, such as EndOfStreamException from a stream
        /// shorter than 128 bytes, goes to Err.HandleException and returns false. Fields read
        /// before the failure stay updated and the rest keep their old values.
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
                // acqtim starts at byte 68 and acqti8 at byte 72, so their order and sizes fix the
                // offset of every field after them.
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
                for (int i = 0; i < 6; i++)
                    header.res3[i] = br.ReadInt16();
                // rrsfct occupies bytes 124 to 127, closing the 128-byte record.
                header.rrsfct = br.ReadSingle();
            }
            catch (Exception er)
            {
                Err.HandleException("INFORM_HEADER ReadHeaderRecord", er);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Emits the fields in exactly the order ReadHeaderRecord consumes them, so any change to
        /// one method's order or types has to be made in the other. Exceptions, such as a null
        /// res3, are passed to Err.HandleException and give false, possibly after some bytes were
        /// already written.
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
            catch (Exception er)
            {
                Err.HandleException("INFORM_HEADER WriteHeaderRecord", er);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Expansion record: three integers followed by 61 reserved integers, 128 bytes.
    /// </summary>
    class Expansion_Header
    {
        public Int16 OneEleven;
        public Int16 GPSptr;
        public Int16 Rptptr;
        public Int16[] res1;
        public Expansion_Header()
        {
            // The 61 slots must exist before reading, because ReadExpansionHeader writes into this
            // array instead of replacing it.
            this.res1 = new Int16[61];
        }

        /// <summary>
        /// Has no exception handling, so end-of-stream and I/O errors reach the caller; when it
        /// does return, the value is always true.
        /// </summary>
        public static bool ReadExpansionHeader(BinaryReader br, ref Expansion_Header ExHeader)
        {
            ExHeader.OneEleven = br.ReadInt16();
            ExHeader.GPSptr = br.ReadInt16();
            ExHeader.Rptptr = br.ReadInt16();
            for (int i = 0; i < 61; i++)
                ExHeader.res1[i] = br.ReadInt16();
            return true;
        }
        /// <summary>
        /// Like the reader, lets exceptions through and otherwise returns true; res1 must have at
        /// least 61 entries.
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
    }

    /// <summary>
    /// Report record: two integers and 124 text bytes, 128 bytes.
    /// </summary>
    class AppReport
    {
        public Int16 nBytes;
        public Int16 rptsource;
        public Byte[] txt;

        public AppReport()
        {
            this.txt = new Byte[124];
        }

        /// <summary>
        /// txt is replaced by whatever ReadBytes returns: 124 bytes, or fewer if the stream ends
        /// first, which also makes a later write shorter. nBytes is stored but not used to size
        /// txt, and exceptions are not caught.
        /// </summary>
        public static bool ReadAppReport(BinaryReader br, ref AppReport report)
        {
            report.nBytes = br.ReadInt16();
            report.rptsource = br.ReadInt16();
            report.txt = br.ReadBytes(124);
            return true;
        }

        /// <summary>
        /// Writes txt at whatever length it has; a new record holds 124 zero bytes.
        /// </summary>
        public static bool WriteAppReport(BinaryWriter bw, AppReport report)
        {
            bw.Write(report.nBytes);
            bw.Write(report.rptsource);
            bw.Write(report.txt);
            return true;
        }
    }

    /// <summary>
    /// Acquisition record of fixed-width byte fields: 16+12+10+10+10+34+10+8+10+8 = 128 bytes with
    /// the constructor's sizes.
    /// </summary>
    class INFORM_ACQ
    {
        public Byte[] def_fname;
        public Byte[] date;
        public Byte[] time;
        public Byte[] ltime;
        public Byte[] rtime;
        public Byte[] res1;
        public Byte[] startdate;
        public Byte[] starttime;
        public Byte[] stopdate;
        public Byte[] stoptime;
        public INFORM_ACQ()
        {
            this.def_fname = new Byte[16];
            this.date = new Byte[12];
            this.time = new Byte[10];
            this.ltime = new Byte[10];
            this.rtime = new Byte[10];
            this.res1 = new Byte[34];
            this.startdate = new Byte[10];
            this.starttime = new Byte[8];
            this.stopdate = new Byte[10];
            this.stoptime = new Byte[8];
        }

        /// <summary>
        /// Each field is replaced by a new array from ReadBytes, so the constructor's arrays are
        /// discarded. If the stream ends early, a field comes back short and the later ones empty,
        /// without an exception. Other exceptions go to Err.HandleException and give false.
        /// </summary>
        public static bool ReadAcqRecord(BinaryReader br, ref INFORM_ACQ acq)
        {
            try
            {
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
            catch (Exception er)
            {
                Err.HandleException("INFORM_ACQ ReadAcqRecord", er);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes each array at its current length, so the record stays 128 bytes only while every
        /// field keeps its constructor size. A null field throws inside the try and gives false
        /// after the earlier fields were written.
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
            catch (Exception er)
            {
                Err.HandleException("INFORM_ACQ WriteAcqRecord", er);
                return false;
            }
            return true;
        }
    }
}
