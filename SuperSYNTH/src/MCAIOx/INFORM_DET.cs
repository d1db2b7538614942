using System;


namespace MCAIOx
{

    /// <summary>
    /// Detector record. Its field order and byte lengths fix the on-disk layout of
    /// 2+2+8+2+40+2+2+42+2+26 = 128 bytes.
    /// </summary>
    internal class INFORM_DET
    {
        // Detector Description Record 
        //
        public byte[] res1;             // Reserved bytes
        public short desptr;            // Detector Description Record Pointer
        public byte[] res2;             // Reserved bytes      0-7/0,8-47/$,9/'{','}'
        public short maxever;           // Maximum # ever in existence
        public short maxrec;            // Number of existing records now
        public byte[] res3;             // Reserved bytes      0-13/0
        public short detid;             // Detector ID number
        public byte[] res4;             // Reserved bytes      0-9/0,10-25/

        public short one = 1;           // Misc. counting integer
        public short sixteen = 16;      // Misc. counting integer



        public INFORM_DET()
        {
            res1 = new byte[8];
            res2 = new byte[40];
            res3 = new byte[42];
            res4 = new byte[26];
        }



        //
        // Position binary fetch to the 2-byte point
        // and then sequentially fetch the fields.
        //

        public static bool ReadDetRecord(System.IO.BinaryReader br, ref INFORM_DET det)
        {
            try
            {
                // The reader must already be positioned at the start of the record. The fields are
                // read strictly in their file order.
                det.one = br.ReadInt16();
                det.sixteen = br.ReadInt16();
                det.res1 = br.ReadBytes(8);
                det.desptr = br.ReadInt16();
                det.res2 = br.ReadBytes(40);
                det.maxever = br.ReadInt16();
                det.maxrec = br.ReadInt16();
                det.res3 = br.ReadBytes(42);
                det.detid = br.ReadInt16();
                det.res4 = br.ReadBytes(26);
            }
            catch (Exception ex)
            {
                Err.HandleException("INFORM_DET ReadDetRecord", ex);
                return false;
            }

            return true;
        }




        //
        //  Write records in order to binary file stream
        //

        public static bool WriteDetRecord(System.IO.BinaryWriter bw, INFORM_DET det)
        {
            try
            {
                bw.Write(det.one);
                bw.Write(det.sixteen);

                // Fewer than the full bytes read on input would be written back short, which would
                // shift every later field in the file.
                bw.Write(det.res1);
                bw.Write(det.desptr);
                bw.Write(det.res2);
                bw.Write(det.maxever);
                bw.Write(det.maxrec);
                bw.Write(det.res3);
                bw.Write(det.detid);
                bw.Write(det.res4);
            }
            catch (Exception ex)
            {
                Err.HandleException("INFORM_DET WriteDetRecord", ex);
                return false;
            }

            return true;
        }
    }
}
