/*
 * Moves whole int, float or byte arrays to and from binary streams, one element at a time. Read
 * methods fill the caller's existing array, so its length sets how many values are read. Write
 * methods emit every element in index order, so each Write pairs with its matching Read and an
 * array of equal length.
 */
using System.IO;

namespace MCAIOx {
    //***************************************************
    // Handle READING AND WRITING AN UNCHANGED C ARRAY
    internal class INFORM_DATA
    {
     private INFORM_DATA()
     {
     }
        // ASSIGNMENT AN ARRAY OF BYTES TO A C STYLE ARRAY FOR INT's
        public static void Read_Int(System.IO.BinaryReader br,int[] Idata)
        {
                // If the stream is shorter than the array, ReadInt32 throws EndOfStreamException,
                // and the elements read before that are already overwritten.
                for (int I = 0;I < Idata.Length;I++)
                    Idata[I] = br.ReadInt32();
        }
        public static void Write_Int(System.IO.BinaryWriter bw,int[] Idata)
        {
            for (int I = 0;I < Idata.Length;I++)
                bw.Write(Idata[I]);
        }
        public static void Read_Float(System.IO.BinaryReader br,float[] Fdata)
        {
            for (int I = 0;I < Fdata.Length;I++)         
                    Fdata[I] = br.ReadSingle();
        }
        public static void Write_Float(System.IO.BinaryWriter bw,float[] Fdata)
        {
            for (int I = 0;I < Fdata.Length;I++)
                bw.Write(Fdata[I]);
        }
        public static void Read_Byte(System.IO.BinaryReader br,byte[] Bdata)
        {
            for (int I = 0;I < Bdata.Length;I++)
                    Bdata[I] = br.ReadByte();
        }
        public static void Write_Byte(System.IO.BinaryWriter bw,byte[] Bdata)
        {
             for (int I = 0;I < Bdata.Length;I++)
                bw.Write(Bdata[I]);
        }
    }
}
