/*
 * Reads and writes two fixed-size binary records of a calibration file through a BinaryReader or
 * BinaryWriter that the caller positions and owns. INFORM_CAL2 holds seven raw byte fields
 * totalling 128 bytes, and INFORM_CAL mixes Int16 values with reserved byte blocks, also 128
 * bytes. Each Read method fills the fields of an existing instance in stream order, and the
 * matching Write method emits them in that same order, so a read and its write must change
 * together to keep a round trip intact. Exceptions are passed to Err.HandleException with a
 * context label and reported as false.
 */
using System;
using System.IO;
using System.Windows.Forms;



namespace MCAIOx
{
    #region INFORM_CAL2
    /// <summary>
    /// CAL2 record of a calibration file.
    /// </summary>
    internal class INFORM_CAL2
        {
        public byte[] calspc;
        public byte[] credat;
        public byte[] cretim;
        public byte[] res1;
        public byte[] effdat;
        public byte[] efftim;
        public byte[] res2;

        /// <summary>
        /// Allocates zero-filled arrays of 32, 10, 8, 14, 10, 8 and 46 bytes, 128 in all, so a
        /// fresh record written without changes is 128 zero bytes.
        /// </summary>
        public INFORM_CAL2( )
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
        /// Reads the seven fields back to back from the reader's current position and advances it
        /// by 128 bytes. cal2 must refer to an instance, because its fields are replaced rather
        /// than a new object being made. At end of stream ReadBytes hands back a shorter array
        /// instead of throwing, so a truncated record can still return true with short fields.
        /// </summary>
        public static bool ReadCal2Record(BinaryReader br, ref INFORM_CAL2 cal2 )
            {
            try
                {
                cal2.calspc = br.ReadBytes ( 32 );
                cal2.credat = br.ReadBytes ( 10 );
                cal2.cretim = br.ReadBytes ( 8 );
                cal2.res1 = br.ReadBytes ( 14 );
                cal2.effdat = br.ReadBytes ( 10 );
                cal2.efftim = br.ReadBytes ( 8 );
                cal2.res2 = br.ReadBytes ( 46 );
                }
            catch (Exception e)
                {
                Err.HandleException( "INFORM_CAL2 ReadCal2Record", e );
                return false;
                }
            return true;
            }

        /// <summary>
        /// Writes the arrays in the order ReadCal2Record reads them. Each array goes out at its own
        /// length with no length prefix, so the record is 128 bytes only while the arrays keep the
        /// sizes set by the constructor.
        /// </summary>
        public static bool WriteCal2Record(BinaryWriter bw, INFORM_CAL2 cal2)
            {
            try
                {
                bw.Write ( cal2.calspc );
                bw.Write ( cal2.credat );
                bw.Write ( cal2.cretim );
                bw.Write ( cal2.res1 );
                bw.Write ( cal2.effdat );
                bw.Write ( cal2.efftim );
                bw.Write ( cal2.res2 );
                }
            catch (Exception e)
                {
                Err.HandleException( "INFORM_CAL2 WriteCal2Record", e );
                return false;
                }
            return true;
            }
    } //class
    #endregion

    #region INFORM_CAL
    /// <summary>
    /// INFORM_CAL
    /// </summary>
    internal class INFORM_CAL {
        
        public byte[] res1;                // [28] reserved - filled with zeros
        public Int16 desptr;
        public Int16 cal1ptr;
        public Int16 cal2ptr;
        public Int16 efprptr;     // PTREPR
        public Int16 res2;
        public Int16 enprptr;     // PTRENP
        public Int16 neppr;                // NEPPR
        public byte[] res3;                // [8] reserved
        public Int16 maxever;              // MAXEVR Max file could hold when created
        public Int16 maxrec;               // MAXREC Current file capacity
        public Int16 numpairs;             // NUMPRS number of calibration pairs
        public byte[] res4;                // [68] reserved
        /// <summary>
        /// These two are declared last but are the first values in the stream. When a new record is
        /// written without being read first, their defaults go out as the little-endian bytes 01 00
        /// and 00 01.
        /// </summary>
        public Int16 one = 1;
        public Int16 twofiftysix = 256;

        /// <summary>
        /// Only the reserved blocks are allocated here, as 28, 8 and 68 zero bytes. Every Int16
        /// starts at zero except one and twofiftysix.
        /// </summary>
        public INFORM_CAL()            // Constructor
            {
            res1 = new byte[28];
            res3 = new byte[8];
            res4 = new byte[68];
            }

        /// <summary>
        /// Consumes 128 bytes in this order: two leading Int16 values, 28 reserved bytes, four
        /// Int16 pointers, an Int16 reserved slot, two more Int16 values, 8 reserved bytes, three
        /// Int16 counts and 68 reserved bytes. BinaryReader reads each Int16 little-endian. A short
        /// stream raises EndOfStreamException on an Int16 read, which becomes a false return, with
        /// the fields read so far already replaced.
        /// </summary>
        public static bool ReadCalRecord(BinaryReader br, ref INFORM_CAL cal )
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
                catch (Exception e)
                {
                    Err.HandleException("INFORM_CAL ReadCalRecord", e);
                    return false;
                }
                return true;
            }

        /// <summary>
        /// Mirrors ReadCalRecord field for field. The byte arrays are written at whatever length
        /// they hold, so the 128-byte size depends on res1, res3 and res4 staying at 28, 8 and 68
        /// bytes.
        /// </summary>
        public static bool WriteCalRecord(BinaryWriter bw, INFORM_CAL cal )
            {
            try
                {
                bw.Write ( cal.one );
                bw.Write ( cal.twofiftysix );

                bw.Write ( cal.res1 );

                bw.Write ( cal.desptr );
                bw.Write ( cal.cal1ptr );
                bw.Write ( cal.cal2ptr );
                bw.Write ( cal.efprptr );

                bw.Write ( cal.res2 );

                bw.Write ( cal.enprptr );
                bw.Write ( cal.neppr );

                bw.Write ( cal.res3 );

                bw.Write ( cal.maxever );
                bw.Write ( cal.maxrec );
                bw.Write ( cal.numpairs );

                bw.Write ( cal.res4 );
                }
            catch (Exception e)
                {
                Err.HandleException( "INFORM_CAL WriteCalRecord", e );
                return false;
                }
            return true;
            }
    } 
    #endregion
} // namespace MCAIOx
