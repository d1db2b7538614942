/*
 * Declares P/Invoke entry points into three native libraries for creating a handle, opening and
 * creating data files, reading and writing spectra, parameters and structures, and converting time
 * values. Every function returns an Int16 status code, and the managed caller decides what to do
 * with it. Most calls take the Int32 handle that VBSadCreateDSC2 fills in through its ref
 * parameter. Several managed methods bind to one native export with different buffer types, so the
 * caller must pick the overload whose type matches the data being moved.
 */
using System;
using System.Runtime.InteropServices;

namespace MCAIOx
{
    /// <summary>
    /// Holds only static extern declarations, and is internal, so only code in this assembly can
    /// reach them.
    /// </summary>
    internal class Win32
    {
        [DllImport("G2K_VB.dll", EntryPoint = "bG2KEnv")]
        public static extern Int16 BG2KEnv();

        /// <summary>
        /// The handle comes back through ref hDSC; its value is what the Sad.dll entry points
        /// receive as their first argument.
        /// </summary>
        [DllImport("SadVB.dll", EntryPoint = "VBSadCreateDSC2")]
        public static extern Int16 VBSadCreateDSC2(Int32 stConfig, ref Int32 hDSC, Int16 fAdv, Int32 hWin);

        /// <summary>
        /// Date, time and format text go in as byte arrays passed by pointer, so each must already
        /// hold the bytes the native side reads; the converted time is written to dCAMTime.
        /// </summary>
        [DllImport("SadVB.dll", EntryPoint = "VBfUtlStrToCAM")]
        public static extern Int16 VBfUtlStrToCAM(Byte[] szDate, Byte[] szTime, out double dCAMTime, Byte[] szFmt);

        /// <summary>
        /// The native side writes into szDate and szTime but receives no length for them, so each
        /// array must be allocated large enough before the call.
        /// </summary>
        [DllImport("SadVB.dll", EntryPoint = "VBfUtlCAMToStr")]
        public static extern Int16 VBfUtlCAMToStr(double dCAMTime, Byte[] szDate, Byte[] szTime);


        [DllImport("Sad.dll", EntryPoint = "SadGetStatus")]
        public static extern Int16 SadGetStatus(Int32 hDSC, out UInt32 pulRC, out Int16 psCli, out UInt16 pusAct);

        /// <summary>
        /// IntPtr arguments carry unmanaged memory that the caller allocates, fills, keeps alive
        /// for the call and frees; marshaling neither copies nor releases it.
        /// </summary>
        [DllImport("Sad.dll", EntryPoint = "SadOpenDataSource")]
        public static extern Int16 SadOpenDataSource(Int32 hDSC, IntPtr pszName, UInt16 usType, Int16 fsAccess, Int16 fVerify, IntPtr pszShellID);

        [DllImport("Sad.dll", EntryPoint = "SadCreateFile")]
        public static extern Int16 SadCreateFile(Int32 hDSC, IntPtr szFile, UInt16 fEvenIf, UInt16 usFTy, UInt16 usApp, UInt16 usChans);

        [DllImport("Sad.dll", EntryPoint = "SadFlush")]
        public static extern Int16 SadFlush(Int32 hDSC);

        [DllImport("Sad.dll", EntryPoint = "SadCloseDataSource")]
        public static extern Int16 SadCloseDataSource(Int32 hDSC);

        [DllImport("Sad.dll", EntryPoint = "SadDeleteDSC")]
        public static extern Int16 SadDeleteDSC(Int32 hDSC);


        /// <summary>
        /// SadGetIntegerSpectrum and SadGetRealSpectrum are two managed views of one export. The
        /// array is passed as a pointer with no length, so usCount is the only bound the native
        /// side receives, and the array type decides how the returned data is read on the managed
        /// side.
        /// </summary>
        [DllImport("Sad.dll", EntryPoint = "SadGetSpectrum")]
        public static extern Int16 SadGetIntegerSpectrum(Int32 hDSC, UInt16 usStart, UInt16 usCount, Int16 bFloat, Int32[] pvData);

        [DllImport("Sad.dll", EntryPoint = "SadGetSpectrum")]
        public static extern Int16 SadGetRealSpectrum(Int32 hDSC, UInt16 usStart, UInt16 usCount, Int16 bFloat, float[] pvData);

        [DllImport("Sad.dll", EntryPoint = "SadPutSpectrum")]
        public static extern Int16 SadPutSpectrum(Int32 hDSC, UInt16 usStart, UInt16 usCount, Int32[] pvData);


        /// <summary>
        /// The five SadGetParam overloads differ only in the type of pvData. The out forms hand the
        /// native code a pointer to a single value, while the string and byte forms pass a buffer
        /// the caller must size.
        /// </summary>
        [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
        public static extern Int16 SadGetParamInt32(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, out Int32 pvData, UInt16 usExpect);

        [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
        public static extern Int16 SadGetParamSingle(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, out float pvData, UInt16 usExpect);

        [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
        public static extern Int16 SadGetParamDouble(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, out double pvData, UInt16 usExpect);

        [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
        public static extern Int16 SadGetParamString(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, IntPtr pvData, UInt16 usExpect);

        [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
        public static extern Int16 SadGetParamBytes(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, Byte[] pvData, UInt16 usExpect);

        /// <summary>
        /// The SadPutParam overloads mirror the get forms, passing the value by reference alongside
        /// usSize.
        /// </summary>
        [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
        public static extern Int16 SadPutParamInt32(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, ref Int32 pvData, UInt16 usSize);

        [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
        public static extern Int16 SadPutParamSingle(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, ref float pvData, UInt16 usSize);

        [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
        public static extern Int16 SadPutParamDouble(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, ref double pvData, UInt16 usSize);

        [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
        public static extern Int16 SadPutParamString(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, IntPtr pvData, UInt16 usSize);

        [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
        public static extern Int16 SadPutParamBytes(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, UInt16 usEntry, Byte[] pvData, UInt16 usSize);


        /// <summary>
        /// The float array is passed as a pointer, so usSize is the only extent the native call
        /// receives.
        /// </summary>
        [DllImport("Sad.dll", EntryPoint = "SadGetStruct")]
        public static extern Int16 SadGetStruct(Int32 hDSC, UInt16 usWhich, UInt16 usRecord, UInt16 usEntry, float[] pvData, UInt16 usSize);

        [DllImport("Sad.dll", EntryPoint = "SadPutStruct")]
        public static extern Int16 SadPutStruct(Int32 hDSC, UInt16 usWhich, UInt16 usRecord, UInt16 usEntry, float[] pvData, UInt16 usSize);


        /// <summary>
        /// The count comes back through the out parameter, separate from the Int16 status.
        /// </summary>
        [DllImport("Sad.dll", EntryPoint = "SadClassCount")]
        public static extern Int16 SadClassCount(Int32 hDSC, UInt16 usClass, out UInt16 pusCount);

        [DllImport("Sad.dll", EntryPoint = "SadEntryCount")]
        public static extern Int16 SadEntryCount(Int32 hDSC, UInt32 ulParam, UInt16 usRecord, out UInt16 pusCount);
    }
}
