/*
 * Maps a fixed-order binary header record onto public fields and moves it to and from a stream.
 * ReadHeader fills an existing instance field by field from a BinaryReader. WriteHeader emits the
 * same fields in the same order through a BinaryWriter, so a header that is read and then written
 * back keeps its layout. Both methods catch any exception, hand it to Err.HandleException with a
 * tag, and return false instead of throwing.
 */
using System;
using System.IO;

namespace MCAIOx
{
    internal class GR135header
    {

        /// <summary>
        /// Synchro and Itype are written as whole arrays, so their current length sets how many
        /// chars go out; the constructor makes them 4 long and ReadHeader asks for 4.
        /// </summary>
        public char[] Synchro;
        public char[] Itype;
        public char RecType;
        public UInt32 SequenceNumber;
        public Byte Year;
        public Byte Month;
        public Byte Day;
        public Byte Hour;
        public Byte Minute;
        public Byte Second;
        public UInt16 nch;
        public UInt32 Clock_time;
        public UInt16 Gain;
        public UInt16 Peak;
        public UInt16 FW;
        public Byte Unit;
        public UInt32 Geiger;
        public UInt16 Neutron;
        public UInt16 Pileup;
        public UInt16 SerialNumber;
        public UInt16 VersionNumber;
        public float Ecal0;
        public float Ecal1;
        public float Ecal2;
        public Byte Temp0;
        public Byte Temp1;
        public Byte Temp2;
        /// <summary>
        /// Sixteen bytes after the temperature fields; with one byte per char the record spans
        /// 4+4+1+4+6+2+4+6+1+4+8+12+3+16 = 75 bytes.
        /// </summary>
        public Byte[] Spare;

        /// <summary>
        /// Preallocates the arrays so a header written without a prior read emits 4, 4 and 16
        /// zero-valued elements.
        /// </summary>
        public GR135header()
        {
            Synchro = new char[4];
            Itype = new char[4];
            Spare = new Byte[16];
        }

        /// <summary>
        /// Overwrites the fields of the passed instance in place. If a read throws, the method
        /// returns false and the fields read before it keep their new values.
        /// </summary>
        public static bool ReadHeader(BinaryReader br, ref GR135header header)
        {
            try
            {
                // How many bytes these chars consume depends on the reader's encoding.
                header.Synchro = br.ReadChars(4);
                header.Itype = br.ReadChars(4);
                header.RecType = br.ReadChar();
                header.SequenceNumber = br.ReadUInt32();
                header.Year = br.ReadByte();
                header.Month = br.ReadByte();
                header.Day = br.ReadByte();
                header.Hour = br.ReadByte();
                header.Minute = br.ReadByte();
                header.Second = br.ReadByte();
                header.nch = br.ReadUInt16();
                header.Clock_time = br.ReadUInt32();
                header.Gain = br.ReadUInt16();
                header.Peak = br.ReadUInt16();
                header.FW = br.ReadUInt16();
                header.Unit = br.ReadByte();
                header.Geiger = br.ReadUInt32();
                header.Neutron = br.ReadUInt16();
                header.Pileup = br.ReadUInt16();
                header.SerialNumber = br.ReadUInt16();
                header.VersionNumber = br.ReadUInt16();
                header.Ecal0 = br.ReadSingle();
                header.Ecal1 = br.ReadSingle();
                header.Ecal2 = br.ReadSingle();
                header.Temp0 = br.ReadByte();
                header.Temp1 = br.ReadByte();
                header.Temp2 = br.ReadByte();
                // ReadBytes returns fewer than 16 bytes, without throwing, if the stream ends
                // first.
                header.Spare = br.ReadBytes(16);
            }
            catch (Exception ex)
            {
                Err.HandleException("GR135_ST ReadHeader", ex);
                // Debug.Print is compiled only into debug builds.
                System.Diagnostics.Debug.Print(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes every field in exactly the order ReadHeader reads them; changing the order in one
        /// method without the other breaks round-tripping.
        /// </summary>
        public static bool WriteHeader(BinaryWriter bw, GR135header header)
        {
            try
            {
                bw.Write(header.Synchro);
                bw.Write(header.Itype);
                bw.Write(header.RecType);
                bw.Write(header.SequenceNumber);
                bw.Write(header.Year);
                bw.Write(header.Month);
                bw.Write(header.Day);
                bw.Write(header.Hour);
                bw.Write(header.Minute);
                bw.Write(header.Second);
                bw.Write(header.nch);
                bw.Write(header.Clock_time);
                bw.Write(header.Gain);
                bw.Write(header.Peak);
                bw.Write(header.FW);
                bw.Write(header.Unit);
                bw.Write(header.Geiger);
                bw.Write(header.Neutron);
                bw.Write(header.Pileup);
                bw.Write(header.SerialNumber);
                bw.Write(header.VersionNumber);
                bw.Write(header.Ecal0);
                bw.Write(header.Ecal1);
                bw.Write(header.Ecal2);
                bw.Write(header.Temp0);
                bw.Write(header.Temp1);
                bw.Write(header.Temp2);
                // Writes whatever length Spare has, so a shorter array left by a truncated read
                // shifts any data written after it.
                bw.Write(header.Spare);
            }
            catch (Exception ex)
            {
                Err.HandleException("GR135_ST WriteHeader", ex);
                System.Diagnostics.Debug.Print(ex.Message);
                return false;
            }
            return true;
        }
    }
}
