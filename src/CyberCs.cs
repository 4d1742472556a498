using System;
using System.Runtime.InteropServices;

namespace ScanDemo
{
    /// <summary>
    /// These values are passed to the native library as ints, so they must match its numbering.
    /// </summary>
    public enum DeviceCode
    {
        EDEV200A4_1728 = 1,
    }

    public enum ConfigSettings : int
    {
        /// <summary>
        /// Implicitly 0. CV_CAL_FORCESCAN follows CV_CAL_SET_DEV and is therefore 11.
        /// </summary>
        CV_CAL_STOPSCAN,      /* stop scanner			                                */
        CV_CAL_SET_RESO = 4,   /* set resolution	for scanning	w = m (0 <  		        */
        CV_CAL_STARTSCAN = 6, /* start scanner       w = m (data buffer size	    m<b		*/
        CV_CAL_SET_LIGHT = 8, /* set light variable  w = m (DA Base Value, 0 - 255	    */
        CV_CAL_SET_DEV = 10,  /* set device            ( EDEV200A4_1728 , EDEV200A3)	    */
        CV_CAL_FORCESCAN,     /* force scanner to continue scan						    */
        CV_CAL_PAPER = 24,
    }

    /* Resolution Definition */
    public enum Resolutions
    {
        EACRmFULL2 = 2
    }

    /// <summary>
    /// One scanned image as the native library hands it over: wWid x wHei pixels at 1 bit a pixel,
    /// wWidBy bytes a row, the rows at pIm. The layout must match the native struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CyberImg
    {
        public ushort wWid;
        public ushort wHei;
        public ushort wWidBy;
        public IntPtr pIm;
    }

    /// <summary>
    /// Every import and callback delegate uses Cdecl. The convention must match on both sides or
    /// the stack is corrupted.
    /// </summary>
    internal class CyberCs
    {
        // delegates
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ScanDataCallback(ref CyberImg data );
        /// <summary>
        /// Return true to let the part scan continue.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate bool ScanPartDataCallback(ref CyberImg data);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ErrorReportCallback(int error, int type);

        // dll interfaces
        [DllImport("CyberSc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ScInit(ScanDataCallback fpFinScanning, ErrorReportCallback fpError);

        /// <summary>
        /// steps is marshalled in and out, so the native side may write back into it. numSteps is
        /// its element count.
        /// </summary>
        [DllImport("CyberSc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ScSetupPartScan([In, Out] int[] steps, int numSteps, ScanPartDataCallback fpPartScan);

        [DllImport("CyberSc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ScSCalibrate(ConfigSettings step, int param);

        [DllImport("CyberSc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ScRejectPaper();
    }
}
