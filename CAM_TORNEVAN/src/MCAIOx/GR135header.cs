/*
 * Reads and writes a fixed-order binary record header with BinaryReader and BinaryWriter.
 * WriteHeader emits the fields in exactly the order ReadHeader consumes them, so a written header
 * reads back field for field. Both methods report any exception through Err.HandleException, print
 * the message to the debug output, and return false instead of throwing.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace MCAIOx
{
  internal class GR135header
  {
    public char[] Synchro;
    public char[] Itype;
    public char RecType;
    public UInt32 SequenceNumber;
    public byte Year;
    public byte Month;
    public byte Day;
    public byte Hour;
    public byte Minute;
    public byte Second;
    public UInt16 nch;
    public UInt32 Clock_time;
    public UInt16 Gain;
    public UInt16 Peak;
    public UInt16 FW;
    public byte Unit;
    public UInt32 Geiger;
    public UInt16 Neutron;
    public UInt16 Pileup;
    public UInt16 SerialNumber;
    public UInt16 VersionNumber;
    public float Ecal0;
    public float Ecal1;
    public float Ecal2;
    public byte Temp0;
    public byte Temp1;
    public byte Temp2;
    public byte[] Spare;

    /// <summary>
    /// Sizes the arrays to the counts ReadHeader reads and WriteHeader writes: 4 chars, 4 chars and
    /// 16 bytes.
    /// </summary>
    public GR135header()
    {
      this.Synchro = new char[4];
      this.Itype = new char[4];

      this.Spare = new byte[16];
    } // constructor()
 
    // read header as a succcesive serie of single bytes 
    
    public static Boolean ReadHeader(BinaryReader br, ref GR135header header)
    {
      // Fields are assigned one at a time, so if a read throws partway, the earlier fields already
      // hold new values and the later ones keep their old values.
      try
      {
        // ReadChars and ReadBytes return shorter arrays at end of stream instead of throwing, so a
        // truncated header can still give true here.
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
        header.Spare = br.ReadBytes(16);
      }
      catch (Exception e)
      {
        Err.HandleException("GR135_ST ReadHeader", e);
        Debug.Print(e.Message);
        return false;
      }

      return true;
    } // ReadHeader()

    /// <summary>
    /// The reader's encoding must match the writer's, or the char fields shift every later offset.
    /// </summary>
    public static bool WriteHeader(BinaryWriter bw, GR135header header)
    {
      try
      {
        // the following writes are in the order they must be written  
        bw.Write(header.Synchro);
        // Writing a char array emits only the encoded characters with no length prefix, matching
        // ReadChars(4) on the read side.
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
        // The whole array is written, so Spare must hold exactly 16 bytes for the layout to match
        // ReadBytes(16).
        bw.Write(header.Spare);
      }
      catch (Exception e)
      {
        Err.HandleException("GR135_ST WriteHeader", e);
        Debug.Print(e.Message);
        return false;
      }

      return true;
    } // WriteHeader()

  } // class GR135header
}
