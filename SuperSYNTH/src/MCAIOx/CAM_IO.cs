/*
 * Moves spectrum data between CAM files and the program's ST_DATA records through native calls
 * exposed by Win32. Each transfer creates a data-source context in the shared static m_hDSC, opens
 * or creates the file, reads or writes parameters, calibration records and 128-channel spectrum
 * blocks one by one, then closes and deletes the context. Read_CAMfile calls Read_CAM and places
 * the result in Spectrum_IO.st_DataArray. Write_CAM first writes presets through SetDefaults and
 * then overwrites them with the record's values, refitting FWHM and efficiency curves in some
 * cases. Most parameter failures become warning lines in a returned message; only setup failures,
 * a failed channel count on a .cnf file and caught exceptions end a call early. XdateToC_Time,
 * C_TimeToXdate, StripNulls and Strcpy convert between the native fixed-length text and date forms
 * and managed values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace MCAIOx
{

    /// <summary>
    /// Every field and method is static, so the class holds no per-instance state. The only
    /// non-constant fields the methods read are the m_hDSC handle, which each transfer creates,
    /// uses and deletes, and the DEBUG_OUTPUT switch.
    /// </summary>
    internal class CAM_IO
    {
        private const Boolean READ_LIBRARY = true;

        /// <summary>
        /// When set, Write_CAM replaces its accumulated message with a dump of the automatic
        /// efficiency fit. The dump holds the coefficients and the fit routine's chi-square. For
        /// each point it gives the measured efficiency, the recomputed efficiency and their
        /// difference, followed by the sum of squared differences. Only the branch that fits more
        /// than four points with no stored high-energy degree produces this dump.
        /// </summary>
        private static Boolean DEBUG_OUTPUT = false;

        /// <summary>
        /// Separator placed before each warning appended to a message, so a caller receives one
        /// warning per line in the platform's line-ending form.
        /// </summary>
        private static readonly String newLine = Environment.NewLine;

        /// <summary>
        /// Handle of the native data-source context. Read_CAM and Write_CAM each create a new
        /// context into this one static field, pass it to every native call and delete it at the
        /// end. Transfers must therefore run one at a time: a second call started before the first
        /// finished would replace the handle the first is still using.
        /// </summary>
        private static int m_hDSC = 0;

        /// <summary>
        /// Record types for the structured calibration entries. The struct calls in Read_CAM and
        /// Write_CAM pass the literals 16 and 18, which equal WST_EnergyCal and WST_EFEntry.
        /// </summary>
        public const uint WST_EnergyCal = 16;
        public const uint WST_ShapeCal = 17;
        public const uint WST_EFEntry = 18;

        /// <summary> Set to 0xFFFFFFFF for acquired data [CAM_L_CTYPE] </summary>
        public const uint CAM_CTYP_ACQD = 4294967295;
        /// <summary> Supports graphics for displaying the spectra [CAM_I_CAPABILIT] </summary>
        public const uint CAM_CAP_GSPEC = (uint)1;
        /// <summary> Nuclides library - Fields: Nuclide, Parent, Daughter, Half Life, Line count, Number(s)... </summary>
        public const ushort CAM_CLS_NUCL = 8199;
        /// <summary> Lines library    - Fields: Energy, Yield, Flags, Nuclide </summary>
        public const ushort CAM_CLS_NLINES = 8200;
        /// <summary> Certificate - Fields: Nuclide, Half Life, Energy, Rate, Abundance, Mass </summary>
        public const ushort CAM_CLS_CERTIF = 8201;
        /// <summary> Length of Activity units symbol [CAM_N_ACTIVUNITS] </summary>
        public const uint CAM_N_ACTIVUNITS = (uint)17;
        /// <summary> Length of Acquisition mode [CAM_N_ACQMOD] </summary>
        public const uint CAM_N_ACQMOD = (uint)5;
        /// <summary> Length of Detector description [CAM_N_DETECTOR] </summary>
        public const uint CAM_N_DETECTOR = (uint)17;
        /// <summary> Length of Energy cal. type [CAM_N_ECALTYPE] </summary>
        public const uint CAM_N_ECALTYPE = (uint)9;
        /// <summary> Length of Energy units [CAM_N_ECALUNITS] </summary>
        public const uint CAM_N_ECALUNITS = (uint)17;
        /// <summary> Length of Efficiency cal. type [CAM_N_EFFTYPE] </summary>
        public const uint CAM_N_EFFTYPE = (uint)9;
        /// <summary> Length of EXPLIB file name [CAM_N_EXPLIB] </summary>
        public const uint CAM_N_EXPLIB = (uint)97;
        /// <summary> Length of FWHM cal. type [CAM_N_FWCALTYPE] </summary>
        public const uint CAM_N_FWCALTYPE = (uint)9;
        /// <summary> Length of Gain-shift setting [CAM_N_GAINSHIFT] </summary>
        public const uint CAM_N_GAINSHIFT = (uint)5;
        /// <summary> Length of Geometry description [CAM_N_GEOMETRY] </summary>
        public const uint CAM_N_GEOMETRY = (uint)17;
        /// <summary> Length of Nuclide Library 'Daughter' [CAM_N_NCLDAUGHT] </summary>
        public const uint CAM_N_NCLDAUGHT = (uint)9;
        /// <summary> Length of Nuclide Library 'Hlife Units' [CAM_N_NCLHLFUNITS] </summary>
        public const uint CAM_N_NCLHLFUNITS = (uint)3;
        /// <summary> Length of Nuclide Library 'Nuclide Name' [CAM_N_NCLNAME] </summary>
        public const uint CAM_N_NCLNAME = (uint)9;
        /// <summary> Length of Nuclide Library 'Parent' [CAM_N_NCLPARENT] </summary>
        public const uint CAM_N_NCLPARENT = (uint)9;
        /// <summary> Length of PKLIB file name [CAM_N_PEAKLIB] </summary>
        public const uint CAM_N_PEAKLIB = (uint)97;
        /// <summary> Length of report template file name [CAM_N_REPTEMPLATE] </summary>
        public const uint CAM_N_REPTEMPLATE = (uint)97;
        /// <summary> Length of ROI Peak Shape Begin Type [CAM_N_ROIPSBTYP] </summary>
        public const uint CAM_N_ROIPSBTYP = (uint)7;
        /// <summary> Length of ROI Peak Shape Type [CAM_N_ROIPSTYP] </summary>
        public const uint CAM_N_ROIPSTYP = (uint)6;
        /// <summary> Length of report section name, e.g. 'Header' [CAM_N_RPTSECTNAME] </summary>
        public const uint CAM_N_RPTSECTNAME = (uint)17;
        /// <summary> Length of Sample description lines 1 to 4 [CAM_N_SDESC1..4] </summary>
        public const uint CAM_N_SDESC1 = (uint)65;
        /// <summary>
        /// The second to fourth description fields share the 65-byte length of the first. Read_CAM
        /// and Write_CAM each size a description buffer from its own constant, so changing one
        /// length affects only that field.
        /// </summary>
        public const uint CAM_N_SDESC2 = (uint)65;
        public const uint CAM_N_SDESC3 = (uint)65;
        public const uint CAM_N_SDESC4 = (uint)65;
        /// <summary> Length of Sample ID [CAM_N_SIDENT] </summary>
        public const uint CAM_N_SIDENT = (uint)17;
        /// <summary> Length of Sample Geometry symbol [CAM_N_SGEOMTRY] </summary>
        public const uint CAM_N_SGEOMTRY = (uint)17;
        /// <summary> Length of Sample Title [CAM_N_STITLE] </summary>
        public const uint CAM_N_STITLE = (uint)65;
        /// <summary> Length of Sample Type symbol [CAM_N_STYPE] </summary>
        public const uint CAM_N_STYPE = (uint)17;
        /// <summary> Length of Sample Units symbol [CAM_N_SUNITS] </summary>
        public const uint CAM_N_SUNITS = (uint)17;
        /// <summary> Length of Weighting setting [CAM_N_WEIGHTING] </summary>
        public const uint CAM_N_WEIGHTING = (uint)8;
        /// <summary> Length of Library title [CAM_N_NCLTITLE] </summary>
        public const uint CAM_N_NCLTITLE       = (uint)65;
        /// <summary> Length of Library sub header [CAM_N_NCLSBHDR] </summary>
        public const uint CAM_N_NCLSBHDR       =  (uint)17;
        /// <summary> Length of Certificate material [CAM_N_CTFASTMMATER] </summary>
        public const uint CAM_N_CTFASTMMATER   = (uint)CAM_N_SDESC1;
        /// <summary> Length of Certificate matrix [CAM_N_CTFASTMMATRX] </summary>
        public const uint CAM_N_CTFASTMMATRX   = (uint)33;
        /// <summary> Length of Certificate activity units [CAM_N_CTFAUNITS] </summary>
        public const uint CAM_N_CTFAUNITS      = (uint)5;
        /// <summary> Length of Certificate energy units [CAM_N_CTFEUNITS] </summary>
        public const uint CAM_N_CTFEUNITS      = (uint)CAM_N_ACQMOD;
        /// <summary> Length of Certificate half life units [CAM_N_CTFHLFUNITS] </summary>
        public const uint CAM_N_CTFHLFUNITS    = (uint)CAM_N_NCLHLFUNITS;
        /// <summary> Length of Certificate name [CAM_N_CTFNAME] </summary>
        public const uint CAM_N_CTFNAME        = (uint)CAM_N_SDESC1;
        /// <summary> Length of Certificate nuclide name [CAM_N_CTFNUCL] </summary>
        public const uint CAM_N_CTFNUCL        = (uint)CAM_N_NCLDAUGHT;
        /// <summary> Flags for acquisition modes [CAM_M_PMOD_LIVE] </summary>
        public const uint CAM_M_PMOD_LIVE = 0x0000001;
        /// <summary> Flags for acquisition modes [CAM_M_PMOD_REAL] </summary>
        public const uint CAM_M_PMOD_REAL = 0x0000002;
        /// <summary> Flags for acquisition modes [CAM_M_PMOD_TOTAL] </summary>
        public const uint CAM_M_PMOD_TOTAL = 0x0000004;
        /// <summary> Flags for acquisition modes [CAM_M_PMOD_LEVEL] </summary>
        public const uint CAM_M_PMOD_LEVEL = 0x0000008;
        /// <summary> Flags for acquisition modes [CAM_M_PMOD_SWEEP] </summary>
        public const uint CAM_M_PMOD_SWEEP = 0x0000010;
        /// <summary> Flags for acquisition modes [CAM_M_PMOD_AREA] </summary>
        public const uint CAM_M_PMOD_AREA = 0x0000020;
        /// <summary> Flags for acquisition modes [CAM_M_PMOD_PERR] </summary>
        public const uint CAM_M_PMOD_PERR = 0x0000040;

        /// <summary> Acquisition mode [CAM_T_ACQMOD] </summary>
        public const uint CAM_T_ACQMOD = 0x20000004;

        /// <summary> Number of Bytes per channel [CAM_L_BYTES] </summary>
        public const uint CAM_L_BYTES = 0x20000006;
        /// <summary> Count of channels [CAM_L_CHANNELS] </summary>
        public const uint CAM_L_CHANNELS = 0x20000007;
        /// <summary> Count of rows [CAM_L_ROWS] </summary>
        public const uint CAM_L_ROWS = 0x20000008;
        /// <summary> Count of groups [CAM_L_GROUPS] </summary>
        public const uint CAM_L_GROUPS = 0x20000009;

        /// <summary> AcqD - Acq Start time as XDATE [CAM_X_ASTIME] </summary>
        public const uint CAM_X_ASTIME = 0x20000015;
        /// <summary> AcqD - Real time (seconds) [CAM_X_EREAL] </summary>
        public const uint CAM_X_EREAL = 0x20000016;
        /// <summary> AcqD - Live time (seconds) [CAM_X_ELIVE] </summary>
        public const uint CAM_X_ELIVE = 0x20000017;

        /// <summary> EnRg - Energy offset [CAM_F_ECOFFSET] </summary>
        public const uint CAM_F_ECOFFSET = 0x20000020;
        /// <summary> EnRg - Energy slope [CAM_F_ECSLOPE] </summary>
        public const uint CAM_F_ECSLOPE = 0x20000021;
        /// <summary> EnRg - Energy quad term [CAM_F_ECQUAD] </summary>
        public const uint CAM_F_ECQUAD = 0x20000022;

        /// <summary> EnRg - Energy units e.g. keV [CAM_T_ECALUNITS] </summary>
        public const uint CAM_T_ECALUNITS = 0x20000026; // 536870950

        /// <summary> EnRg - Energy calibration time as XDATE [CAM_X_ECALTIME] </summary>
        public const uint CAM_X_ECALTIME = 0x20000046;
        /// <summary> EnRg - Energy calibration conversion factor [CAM_F_ECALCNV] </summary>
        public const uint CAM_F_ECALCNV = 0x20000047;
        /// <summary> EnRg - FWHM offset [CAM_F_FWHMOFF] </summary>
        public const uint CAM_F_FWHMOFF = 0x20000048;
        /// <summary> EnRg - FWHM slope [CAM_F_FWHMSLOPE] </summary>
        public const uint CAM_F_FWHMSLOPE = 0x20000049;
        /// <summary> FWHM constant [CAM_F_FWHMCONST] </summary>
        public const uint CAM_F_FWHMCONST = 0x20000055;
        /// <summary> Background channels [CAM_L_BACKGNDCHNS] </summary>
        public const uint CAM_L_BACKGNDCHNS = 0x20000059;
        /// <summary> Energy cal. type [CAM_T_ECALTYPE] </summary>
        public const uint CAM_T_ECALTYPE = 0x20000061;
        /// <summary> Shape calibration time as XDATE [CAM_X_SCALTIME] </summary>
        public const uint CAM_X_SCALTIME = 0x20000064;
        /// <summary> FWHM cal. type [CAM_T_FWCALTYPE] </summary>
        public const uint CAM_T_FWCALTYPE = 0x2000006B;
        /// <summary> EnRg - Nonlinearity correction terms [CAM_L_ECALTERMS] </summary>
        public const uint CAM_L_ECALTERMS = 0x2000006C;
        /// <summary> EnRg - Energy cal flag [CAM_L_ECFENCAL] </summary>
        public const uint CAM_L_ECFENCAL = 0x200000B8;
        /// <summary> EnRg - FWHM cal flag [CAM_L_ECFFWCAL] </summary>
        public const uint CAM_L_ECFFWCAL = 0x200000B9;
        /// <summary> EnRg - Nonlinearity term 1 flag [CAM_L_ECFT1CAL] </summary>
        public const uint CAM_L_ECFT1CAL = 0x200000BA;
        /// <summary> EnRg - Nonlinearity term 2 flag [CAM_L_ECFT2CAL] </summary>
        public const uint CAM_L_ECFT2CAL = 0x200000BB;

        /// <summary> Correction flags [CAM_L_NEFFFLAGS] </summary>
        public const uint CAM_L_NEFFFLAGS = 0x201C0068;
        /// <summary> Correction order [CAM_L_NEFFNMCORDER] </summary>
        public const uint CAM_L_NEFFNMCORDER = 0x201C0067;

        /// <summary> SmplTlDt - Sample title [CAM_T_STITLE] </summary>
        public const uint CAM_T_STITLE = 0x20010002;
        /// <summary> SmplTlDt - Sample ID [CAM_T_SIDENT] </summary>
        public const uint CAM_T_SIDENT = 0x20010003;
        /// <summary> SmplTlDt - Sample type [CAM_T_STYPE] </summary>
        public const uint CAM_T_STYPE = 0x20010004;
        /// <summary> SmplTlDt - Sample quantity [CAM_F_SQUANT] </summary>
        public const uint CAM_F_SQUANT = 0x20010005;
        /// <summary> SmplTlDt - Sample Units symbol [CAM_T_SUNITS] </summary>
        public const uint CAM_T_SUNITS = 0x20010006;
        /// <summary> SmplTlDt - Sample Geometry symbol [CAM_T_SGEOMTRY] </summary>
        public const uint CAM_T_SGEOMTRY = 0x20010007;
        /// <summary> SmplTlDt - Sample time as XDATE [CAM_X_STIME] </summary>
        public const uint CAM_X_STIME = 0x20010008;
        /// <summary> SmplTlDt - Sample deposit time as XDATE [CAM_X_SDEPOSIT] </summary>
        public const uint CAM_X_SDEPOSIT = 0x20010016;
        /// <summary> SmplTlDt - Sample description line 1 [CAM_T_SDESC1] </summary>
        public const uint CAM_T_SDESC1 = 0x20010059;
        /// <summary> SmplTlDt - Sample description line 2 [CAM_T_SDESC2] </summary>
        public const uint CAM_T_SDESC2 = 0x2001005A;
        /// <summary> SmplTlDt - Sample description line 3 [CAM_T_SDESC3] </summary>
        public const uint CAM_T_SDESC3 = 0x2001005B;
        /// <summary> SmplTlDt - Sample description line 4 [CAM_T_SDESC4] </summary>
        public const uint CAM_T_SDESC4 = 0x2001005C;

        /// <summary> DetSetup - Efficiency calibration time as XDATE [CAM_X_DCALTIME] </summary>
        public const uint CAM_X_DCALTIME = 0x20020002;
        /// <summary> DetSetup - Geometry description [CAM_T_GEOMETRY] </summary>
        public const uint CAM_T_GEOMETRY = 0x20020004;
        /// <summary> DetSetup - Detector description [CAM_T_DETECTOR] </summary>
        public const uint CAM_T_DETECTOR = 0x20020005;
        /// <summary> DetSetup - Sample-detector distance [CAM_F_DCSAMPDIST] </summary>
        public const uint CAM_F_DCSAMPDIST = 0x20020011;
        /// <summary> DetSetup - Efficiency cal. type [CAM_T_EFFTYPE] </summary>
        public const uint CAM_T_EFFTYPE = 0x20020028;

        /// <summary> EffCal - Low-energy equation constants [CAM_F_DLCALFAC1] </summary>
        public const uint CAM_F_DLCALFAC1 = 0x2002002A;
        /// <summary> EffCal - Low-energy equation constants [CAM_F_DLCALFAC2] </summary>
        public const uint CAM_F_DLCALFAC2 = 0x2002002B;
        /// <summary> EffCal - Low-energy equation constants [CAM_F_DLCALFAC3] </summary>
        public const uint CAM_F_DLCALFAC3 = 0x2002002C;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC1] </summary>
        public const uint CAM_F_DHCALFAC1 = 0x2002002D;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC2] </summary>
        public const uint CAM_F_DHCALFAC2 = 0x2002002E;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC3] </summary>
        public const uint CAM_F_DHCALFAC3 = 0x2002002F;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC4] </summary>
        public const uint CAM_F_DHCALFAC4 = 0x20020030;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC5] </summary>
        public const uint CAM_F_DHCALFAC5 = 0x20020031;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC6] </summary>
        public const uint CAM_F_DHCALFAC6 = 0x20020032;
        /// <summary> EffCal - Crossover energy between low and high equations (keV) [CAM_F_CROSSOVER] </summary>
        public const uint CAM_F_CROSSOVER = 0x20020043;
        /// <summary> EffCal - High-energy equation degree [CAM_L_DHDEGREE] </summary>
        public const uint CAM_L_DHDEGREE = 0x20020044;
        /// <summary> EffCal - Chi-square of Low-energy equation [CAM_F_DLCALCHI] </summary>
        public const uint CAM_F_DLCALCHI = 0x20020045;
        /// <summary> EffCal - Chi-square of High-energy equation [CAM_F_DHCALCHI] </summary>
        public const uint CAM_F_DHCALCHI = 0x20020046;
        /// <summary> EffCal - Low-energy equation constants [CAM_F_DLCALFAC4] </summary>
        public const uint CAM_F_DLCALFAC4 = 0x2002004A;
        /// <summary> EffCal - Low-energy equation constants [CAM_F_DLCALFAC5] </summary>
        public const uint CAM_F_DLCALFAC5 = 0x2002004B;
        /// <summary> EffCal - Low-energy equation constants [CAM_F_DLCALFAC6] </summary>
        public const uint CAM_F_DLCALFAC6 = 0x2002004C;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC7] </summary>
        public const uint CAM_F_DHCALFAC7 = 0x20020051;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC8] </summary>
        public const uint CAM_F_DHCALFAC8 = 0x20020052;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC9] </summary>
        public const uint CAM_F_DHCALFAC9 = 0x20020053;
        /// <summary> EffCal - High-energy equation constants [CAM_F_DHCALFAC10] </summary>
        public const uint CAM_F_DHCALFAC10 = 0x20020054;
        /// <summary> EffCal - Low-energy equation degree [CAM_L_DLDEGREE] </summary>
        public const uint CAM_L_DLDEGREE = 0x2002007E;
        /// <summary> EffCal - Use average [CAM_L_USEAVRG] </summary>
        public const uint CAM_L_USEAVRG = 0x20020080;

        /// <summary> Activity units [CAM_T_ACTIVUNITS] </summary>
        public const uint CAM_T_ACTIVUNITS = 0x20030002;
        /// <summary> Activity multiplier [CAM_F_ACTIVMULT] </summary>
        public const uint CAM_F_ACTIVMULT = 0x20030003;
        /// <summary> Processing flags [CAM_L_PROCFLAGS] </summary>
        public const uint CAM_L_PROCFLAGS = 0x20030004;
        /// <summary> Peak Sensitivity [CAM_F_SENSITVTY] </summary>
        public const uint CAM_F_SENSITVTY = 0x20030005;
        /// <summary> Gaussian Sensitivity [CAM_F_GSENSITVTY] </summary>
        public const uint CAM_F_GSENSITVTY = 0x20030006;
        /// <summary> Iterations [CAM_L_ITERATIONS] </summary>
        public const uint CAM_L_ITERATIONS = 0x20030007;
        /// <summary> Peak search start channel [CAM_L_PEAKSTART] </summary>
        public const uint CAM_L_PEAKSTART = 0x20030008;
        /// <summary> Peak search end channel [CAM_L_PEAKEND] </summary>
        public const uint CAM_L_PEAKEND = 0x20030009;
        /// <summary> Half Life ratio [CAM_F_HALFLIFERAT] </summary>
        public const uint CAM_F_HALFLIFERAT = 0x2003000A;
        /// <summary> Abundance limit [CAM_F_ABUNDANLIM] </summary>
        public const uint CAM_F_ABUNDANLIM = 0x2003000B;
        /// <summary> Tolerance [CAM_F_TOLERANCE] </summary>
        public const uint CAM_F_TOLERANCE = 0x2003000C;
        /// <summary> Weighted mean limit [CAM_F_WTMLIMIT] </summary>
        public const uint CAM_F_WTMLIMIT = 0x20030011;
        /// <summary> VP width [CAM_F_VPWIDTH] </summary>
        public const uint CAM_F_VPWIDTH = 0x20030012;
        /// <summary> MDA confidence [CAM_F_MDACONFID] </summary>
        public const uint CAM_F_MDACONFID = 0x20030013;
        /// <summary> Number of sigma [CAM_L_NSIGMA] </summary>
        public const uint CAM_L_NSIGMA = 0x20030019;
        /// <summary> Net Peak Area Sensitivity [CAM_F_RSENSITVTY] </summary>
        public const uint CAM_F_RSENSITVTY = 0x2003001A;
        /// <summary> Chi-Square Sensitivity [CAM_F_CHISENSITVTY] </summary>
        public const uint CAM_F_CHISENSITVTY = 0x2003001B;
        /// <summary> Area Sum Sensitivity [CAM_F_SUMSENSITVTY] </summary>
        public const uint CAM_F_SUMSENSITVTY = 0x2003001C;
        /// <summary> Shift channels [CAM_L_MSCHANS] </summary>
        public const uint CAM_L_MSCHANS = 0x20030020;
        /// <summary> Secondary sensitivity [CAM_F_SECSENS] </summary>
        public const uint CAM_F_SECSENS = 0x20030021;
        /// <summary> Background channels [CAM_L_PRNBKCHN] </summary>
        public const uint CAM_L_PRNBKCHN = 0x20030026;
        /// <summary> ROI Peak Shape Type [CAM_T_ROIPSTYP] </summary>
        public const uint CAM_T_ROIPSTYP = 0x20030027;
        /// <summary> ROI Peak Shape Begin Type [CAM_T_ROIPSBTYP] </summary>
        public const uint CAM_T_ROIPSBTYP = 0x20030028;
        /// <summary> Sample quantity multiplier [CAM_F_SQUANTMULT] </summary>
        public const uint CAM_F_SQUANTMULT = 0x20030029;
        /// <summary> Gain-shift setting [CAM_T_GAINSHIFT] </summary>
        public const uint CAM_T_GAINSHIFT = 0x2003002A;
        /// <summary> Weighting setting [CAM_T_WEIGHTING] </summary>
        public const uint CAM_T_WEIGHTING = 0x2003002B;
        /// <summary> Sigma rejection [CAM_F_SIGMAREJ] </summary>
        public const uint CAM_F_SIGMAREJ = 0x2003002C;
        /// <summary> Calculate weights [CAM_L_CALCWGT] </summary>
        public const uint CAM_L_CALCWGT = 0x2003002D;
        /// <summary> Shift threshold [CAM_L_THRSHFT] </summary>
        public const uint CAM_L_THRSHFT = 0x2003002E;
        /// <summary>
        /// These codes, written without summaries, continue the 0x2003 group. SetDefaults writes
        /// most of them with fixed presets, several of which depend on its bNaI switch. PAEND is
        /// later overwritten by Write_CAM.
        /// </summary>
        public const uint CAM_T_PSTYPE = 0x2003002F;
        public const uint CAM_L_ANALCNT = 0x20030030;
        public const uint CAM_L_INCREP = 0x20030031;
        public const uint CAM_T_LIBNAME = 0x20030032;
        public const uint CAM_F_AREAWIND1 = 0x20030033;
        public const uint CAM_F_AREAWIND2 = 0x20030034;
        public const uint CAM_F_INTFWIND1 = 0x20030035;
        public const uint CAM_F_INTFWIND2 = 0x20030036;
        public const uint CAM_F_OVERWIND1 = 0x20030037;
        public const uint CAM_F_OVERWIND2 = 0x20030038;
        public const uint CAM_L_NBACKTERMS = 0x20030039;
        public const uint CAM_F_BACKREJ = 0x2003003A;
        public const uint CAM_F_VARREJ = 0x2003003B;
        public const uint CAM_L_MAXGAINPASS = 0x2003003C;
        public const uint CAM_F_GAINREJ = 0x2003003D;
        public const uint CAM_F_REJMDASIG = 0x2003003E;
        public const uint CAM_F_REJMDACONST = 0x2003003F;
        public const uint CAM_F_UNIDETOL = 0x20030040;
        public const uint CAM_F_UNIDREJ = 0x20030041;
        public const uint CAM_F_UNIDCONST = 0x20030042;
        /// <summary>
        /// SetDefaults writes PASTART as 1 and PAEND as 65535. Write_CAM then replaces PAEND, and
        /// CAM_L_PEAKEND as well, with nChannels - 5, for example 4091 for a 4096-channel spectrum.
        /// </summary>
        public const uint CAM_L_PASTART = 0x20030046;
        public const uint CAM_L_PAEND = 0x20030047;
        public const uint CAM_F_CONFID = 0x20030048;
        public const uint CAM_F_SIGMA = 0x20030049;
        /// <summary> Gain shift setting [CAM_L_PRGAINSHFT] </summary>
        public const uint CAM_L_PRGAINSHFT = 0x20030050;

        /// <summary> Calibration tolerance [CAM_F_ECALTOL] </summary>
        public const uint CAM_F_ECALTOL = 0x20030056;
        /// <summary> Variable tolerance [CAM_F_VARTOLERANCE] </summary>
        public const uint CAM_F_VARTOLERANCE = 0x20030057;
        /// <summary> Variable calibration tolerance [CAM_F_VARECALTOL] </summary>
        public const uint CAM_F_VARECALTOL = 0x20030058;
        /// <summary> Show ROIs [CAM_L_SHOWROIS] </summary>
        public const uint CAM_L_SHOWROIS = 0x2003006A;
        /// <summary> MDA additive constant [CAM_F_MDAADDCONST] </summary>
        public const uint CAM_F_MDAADDCONST = 0x20030082;
        /// <summary> MDA multiplicative constant [CAM_F_MDAMULTCONST] </summary>
        public const uint CAM_F_MDAMULTCONST = 0x20030083;
        /// <summary> Use MDA constants [CAM_L_USEMDACONSTS] </summary>
        public const uint CAM_L_USEMDACONSTS = 0x20030084;
        /// <summary> Unknown search [CAM_L_DOUNKSRCH] </summary>
        public const uint CAM_L_DOUNKSRCH = 0x20030085;

        /// <summary> Predicted peak width tolerance multiplier [CAM_F_PRFWHMPKMULT] </summary>
        public const uint CAM_F_PRFWHMPKMULT = 0x200300B1;
        /// <summary> Predicted FWHM tolerance left [CAM_F_PRFWHMPKLEFT] </summary>
        public const uint CAM_F_PRFWHMPKLEFT = 0x200300B2;
        /// <summary> Predicted FWHM tolerance right [CAM_F_PRFWHMPKRGHT] </summary>
        public const uint CAM_F_PRFWHMPKRGHT = 0x200300B3;

        /// <summary> Use VBK channels [CAM_L_PRUSEVBKCHN] </summary>
        public const uint CAM_L_PRUSEVBKCHN = 0x200300C3;
        /// <summary> Cursor channel [CAM_L_CURSORCH] </summary>
        public const uint CAM_L_CURSORCH = 0x2004001A;

        /// <summary> Nuclide library file name [CAM_T_EXPLIB] </summary>
        public const uint CAM_T_EXPLIB = 0x2010004A;
        /// <summary> Peak library file name [CAM_T_PEAKLIB] </summary>
        public const uint CAM_T_PEAKLIB = 0x20100072;
        /// <summary> Sample FPL [CAM_T_SAMPFPL] </summary>
        public const uint CAM_T_SAMPFPL = 0x20100073;
        /// <summary> Report template file name [CAM_T_REPTEMPLATE] </summary>
        public const uint CAM_T_REPTEMPLATE = 0x20100074;
        /// <summary> Report section name, e.g. 'Header' [CAM_T_RPTSECTNAME] </summary>
        public const uint CAM_T_RPTSECTNAME = 0x2010007A;

        /// <summary> Write report to screen [CAM_L_RPTFSCREEN] </summary>
        public const uint CAM_L_RPTFSCREEN = 0x20100085;
        /// <summary> Write report to new file [CAM_L_RPTFNEWFILE] </summary>
        public const uint CAM_L_RPTFNEWFILE = 0x2010008A;

        /// <summary> CTF - Certificate name [CAM_T_CTFNAME] </summary>
        public const uint CAM_T_CTFNAME = 0x20090009;
        /// <summary> CTF - Certificate date as XDATE [CAM_X_CTFDATE] </summary>
        public const uint CAM_X_CTFDATE = 0x2009000A;
        /// <summary> CTF - Quantity [CAM_F_CTFQUANT] </summary>
        public const uint CAM_F_CTFQUANT = 0x2009000B;

        /// <summary> CTF - Nuclide name [CAM_T_CTFNUCL] </summary>
        public const uint CAM_T_CTFNUCL = 0x20090002;
        /// <summary> CTF - Energy [CAM_F_CTFENER] </summary>
        public const uint CAM_F_CTFENER = 0x20090003;
        /// <summary> CTF - Rate [CAM_F_CTFRATE] </summary>
        public const uint CAM_F_CTFRATE = 0x20090004;
        /// <summary> CTF - Abundance [CAM_F_CTFABUN] </summary>
        public const uint CAM_F_CTFABUN = 0x20090005;
        /// <summary> CTF - Half Life [CAM_X_CTFHLFLIFE] </summary>
        public const uint CAM_X_CTFHLFLIFE = 0x20090006;
        /// <summary> CTF - Flags [CAM_L_CTFFLAGS] </summary>
        public const uint CAM_L_CTFFLAGS = 0x20090007;
        /// <summary> CTF - Half life units [CAM_T_CTFHLFUNITS] </summary>
        public const uint CAM_T_CTFHLFUNITS = 0x20090008;
        /// <summary> CTF - Quantity uncertainty [CAM_F_CTFERROR] </summary>
        public const uint CAM_F_CTFERROR = 0x2009000C;
        /// <summary> CTF - [CAM_L_CTFNOASKINI] </summary>
        public const uint CAM_L_CTFNOASKINI = 0x2009000D;
        /// <summary> CTF - Half life uncertainty [CAM_X_CTFHLFERR] </summary>
        public const uint CAM_X_CTFHLFERR = 0x2009000E;
        /// <summary> CTF - Energy conversion factor [CAM_F_CTFECNVFAC] </summary>
        public const uint CAM_F_CTFECNVFAC = 0x2009000F;
        /// <summary> CTF - Energy units [CAM_T_CTFEUNITS] </summary>
        public const uint CAM_T_CTFEUNITS = 0x20090010;
        /// <summary> CTF - Activity units [CAM_T_CTFAUNITS] </summary>
        public const uint CAM_T_CTFAUNITS = 0x20090011;
        /// <summary> CTF - Activity conversion factor [CAM_F_CTFACNVFAC] </summary>
        public const uint CAM_F_CTFACNVFAC = 0x20090012;
        /// <summary> CTF - Tracer [CAM_L_CTFTRACER] </summary>
        public const uint CAM_L_CTFTRACER = 0x20090013;
        /// <summary> CTF - Matrix [CAM_T_CTFASTMMATRX] </summary>
        public const uint CAM_T_CTFASTMMATRX = 0x20090014;
        /// <summary> CTF - Material [CAM_T_CTFASTMMATER] </summary>
        public const uint CAM_T_CTFASTMMATER = 0x20090015;
        /// <summary> CTF - Mass [CAM_F_CTFASTMMASS] </summary>
        public const uint CAM_F_CTFASTMMASS = 0x20090016;
        /// <summary> CTF - Mass uncertainty [CAM_F_CTFASTMMERR] </summary>
        public const uint CAM_F_CTFASTMMERR = 0x20090017;

        /// <summary> LN- Nuclide key [CAM_L_NCLKEY] </summary>
        public const uint CAM_L_NCLKEY = 0x2007001F;
        /// <summary> LN- Nuclide name [CAM_T_NCLNAME] </summary>
        public const uint CAM_T_NCLNAME = 0x20070002;
        /// <summary> LN- Parent [CAM_T_NCLPARENT] </summary>
        public const uint CAM_T_NCLPARENT = 0x2007003F;
        /// <summary> LN- Line numbers of a nuclide [CAM_L_NCLLINE] </summary>
        public const uint CAM_L_NCLLINE = 0x20070010;
        /// <summary> LN- Half life units [CAM_T_NCLHLFUNITS] </summary>
        public const uint CAM_T_NCLHLFUNITS = 0x20070020;
        /// <summary> LN- Daughter [CAM_T_NCLDAUGHT] </summary>
        public const uint CAM_T_NCLDAUGHT = 0x20070040;
        /// <summary> LN- Parent Ratio [CAM_F_NCLPARENTRAT] </summary>
        public const uint CAM_F_NCLPARENTRAT = 0x200700F0;

        /// <summary> NL- Line energy [CAM_F_NLENERGY] </summary>
        public const uint CAM_F_NLENERGY = 0x20080002;
        /// <summary> NL- Line abundance [CAM_F_NLABUN] </summary>
        public const uint CAM_F_NLABUN = 0x20080003;
        /// <summary> NL- Line nuclide [CAM_L_NLNUCL] </summary>
        public const uint CAM_L_NLNUCL = 0x20080007;
        /// <summary> NL- Line flags [CAM_L_NLFLAGS] </summary>
        public const uint CAM_L_NLFLAGS = 0x20080008;
        /// <summary>
        /// These share the 0x2008 prefix of the line parameters such as CAM_F_NLENERGY and are
        /// parameter codes, not bit masks. The flag text Read_CAM builds comes from testing bits of
        /// the CAM_L_NLFLAGS value against literal masks that equal the CAM_M_NLF_* constants
        /// further down.
        /// </summary>
        public const uint CAM_L_NLFPHOTO = 0x20080011;
        public const uint CAM_L_NLFKEYLINE = 0x20080012;
        public const uint CAM_L_NLFACCSUM = 0x20080013;
        public const uint CAM_L_NLFCOINSUM = 0x20080014;
        public const uint CAM_L_NLFBACKGND = 0x20080015;
        public const uint CAM_L_NLFBCKSCTR = 0x20080016;
        public const uint CAM_L_NLFCOMPTON = 0x20080017;
        public const uint CAM_L_NLFSESC = 0x20080018;
        public const uint CAM_L_NLFDESC = 0x20080019;
        public const uint CAM_L_NLFIDENT = 0x2008001A;
        public const uint CAM_L_NLFWTMEAN = 0x2008001B;

        /// <summary> LN- Library sub header [CAM_T_NCLSBHDR] </summary>
        public const uint CAM_T_NCLSBHDR = 0x20070003;
        /// <summary> LN- Half Life [CAM_X_NCLHLFLIFE] </summary>
        public const uint CAM_X_NCLHLFLIFE = 0x20070004;
        /// <summary>
        /// More codes in the 0x2007 nuclide group. Read_CAM reads only the name, sub header,
        /// parent, parent ratio, daughter, half life, line list and title codes from this group.
        /// </summary>
        public const uint CAM_F_NCLMPC = 0x20070005;
        public const uint CAM_G_NCLMDA = 0x20070006;
        public const uint CAM_F_NCLGAMMA = 0x20070007;
        public const uint CAM_F_NCLBETA = 0x20070008;
        /// <summary> LN- Abundance Limit [CAM_F_NCLABNLIM] </summary>
        public const uint CAM_F_NCLABNLIM = 0x20070009;
        public const uint CAM_F_NCLMAC = 0x2007000A;
        public const uint CAM_F_NCLAFRAC = 0x2007000B;
        public const uint CAM_G_NCLDECAY = 0x2007000C;
        public const uint CAM_L_NCLFLAGS = 0x2007000D;
        public const uint CAM_F_NCLSP1 = 0x2007000E;
        public const uint CAM_F_NCLSP2 = 0x2007000F;
        public const uint CAM_L_NCLFAPPEARS = 0x20070011;
        public const uint CAM_L_NCLFIDENT = 0x20070011;
        public const uint CAM_L_NCLFFDECAY = 0x20070012;
        public const uint CAM_L_NCLFFABUN = 0x20070013;
        /// <summary> LN- Library title [CAM_T_NCLTITLE] </summary>
        public const uint CAM_T_NCLTITLE = 0x20070014;
        public const uint CAM_L_NCLFWTMEAN = 0x20070015;
        public const uint CAM_L_NCLFMDA = 0x20070016;
        public const uint CAM_L_NCLFKEYOUT = 0x20070017;
        public const uint CAM_L_NCLFSHORTHL = 0x20070018;
        public const uint CAM_L_NIDFLAGS = 0x20070019;
        /// <summary> LN- Library version [CAM_T_NIDVERS] </summary>
        public const uint CAM_T_NIDVERS = 0x2007001A;

        /// <summary> Line Flag [CAM_M_NLF_PHOTO] </summary>
        public const uint CAM_M_NLF_PHOTO = 0x00000002;
        /// <summary> Line Flag : Key line [CAM_M_NLF_KEYLINE] </summary>
        public const uint CAM_M_NLF_KEYLINE = 0x00000004;
        /// <summary> Line Flag [CAM_M_NLF_ACCSUM] </summary>
        public const uint CAM_M_NLF_ACCSUM = 0x00000008;
        /// <summary> Line Flag : Coincidence sum [CAM_M_NLF_COINSUM] </summary>
        public const uint CAM_M_NLF_COINSUM = 0x00000010;
        /// <summary> Line Flag : Background [CAM_M_NLF_BACKGND] </summary>
        public const uint CAM_M_NLF_BACKGND = 0x00000020;
        /// <summary> Line Flag : Backscatter [CAM_M_NLF_BCKSCTR] </summary>
        public const uint CAM_M_NLF_BCKSCTR = 0x00000040;
        /// <summary> Line Flag : Compton Edge [CAM_M_NLF_COMPTON] </summary>
        public const uint CAM_M_NLF_COMPTON = 0x00000080;
        /// <summary> Line Flag : Single Escape [CAM_M_NLF_SESC] </summary>
        public const uint CAM_M_NLF_SESC = 0x00000100;
        /// <summary> Line Flag : Double Escape [CAM_M_NLF_DESC] </summary>
        public const uint CAM_M_NLF_DESC = 0x00000200;
        /// <summary> Line Flag [CAM_M_NLF_IDENT] </summary>
        public const uint CAM_M_NLF_IDENT = 0x00000400;
        /// <summary> Line Flag [CAM_M_NLF_FWTMEAN] </summary>
        public const uint CAM_M_NLF_FWTMEAN = 0x00000800;
        /// <summary> Line Flag [CAM_M_NLF_FINTERF] </summary>
        public const uint CAM_M_NLF_FINTERF = 0x00001000;
        /// <summary> Line Flag [CAM_M_NLF_ELOUT] </summary>
        public const uint CAM_M_NLF_ELOUT = 0x00002000;
        /// <summary> Line Flag [CAM_M_NLF_MDA] </summary>
        public const uint CAM_M_NLF_MDA = 0x00004000;
        /// <summary> Line Flag [CAM_M_NLF_OUTOFRNG] </summary>
        public const uint CAM_M_NLF_OUTOFRNG = 0x00008000;
        /// <summary> Line Flag [CAM_M_NLF_WTMINTREJ] </summary>
        public const uint CAM_M_NLF_WTMINTREJ = 0x00010000;
        /// <summary> Line Flag [CAM_M_NLF_NOUSEWTM] </summary>
        public const uint CAM_M_NLF_NOUSEWTM = 0x00020000; //131072
        /// <summary>
        /// The masks continue the doubling sequence, each one bit above the last. The trailing
        /// decimals give the same values, for example 0x00040000 is 262144 and 0x00200000 is
        /// 2097152.
        /// </summary>
        public const uint CAM_M_NLF_NLCORRACT = 0x00040000; //262144
        public const uint CAM_M_NLF_USEBCK = 0x00080000;    //524288
        public const uint CAM_M_NLF_COIAPPLIED = 0x00100000;//1048576
        public const uint CAM_M_NLF_COINOTINVLVD = 0x00200000;//2097152

    	/// <summary>
    	/// Explicit layout lets the two fields share storage, so the struct works as a
    	/// reinterpreting union rather than a pair of values.
    	/// </summary>
    	[StructLayout(LayoutKind.Explicit)]  
		public struct ST_FloatIntUnion
		{
		  /// <summary>
		  /// Both fields start at byte 0 and overlay the same four bytes. Storing 1.0f in f32 and
		  /// reading i32 yields 0x3F800000 (1065353216), the IEEE 754 bit pattern of 1.0, with no
		  /// numeric conversion.
		  /// </summary>
		  [FieldOffset(0)] public  float f32;
	      [FieldOffset(0)] public  int i32;
		}  
		
    	/// <summary>
    	/// Reads fileName into a fresh ST_DATA and stores it in Spectrum_IO.st_DataArray only when
    	/// Read_CAM succeeds. On failure the array is left as it was and message carries the
    	/// reason. For a primary spectrum the whole array is rebuilt before the store, which
    	/// discards any background or reference loaded earlier. Background and reference loads
    	/// replace only their own slot and need the array to exist already.
    	/// </summary>
    	internal static Boolean Read_CAMfile(String fileName, Spectrum_IO.SpectrumType spectrumType, out String message)
        {
            // message is cleared first. Read_CAM then appends to it by reference, so the returned
            // text holds only this file's warnings and errors.
            message = String.Empty;

            // A temporary record is filled, so a failed or partial read never overwrites a slot in
            // the shared array.
            ST_DATA tmpData = new ST_DATA();

            if (Read_CAM(fileName, ref tmpData, ref message) == false)
            {
                return false;
            }
            else
            {
                // Slot 0 receives the primary spectrum. Any spectrumType other than background or
                // reference also lands in slot 0, but without the rebuild that the spectrum type
                // performs.
                Int32 i = 0;
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                {
                    Spectrum_IO.nPrimarySpectra = 1;
                    // The array length is nPrimarySpectra + 2, which is 3 here. Each slot gets a
                    // new ST_DATA before slot 0 is replaced, so the other slots start from fresh
                    // records after a primary load.
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    for (Int32 j = 0; j < (Spectrum_IO.nPrimarySpectra + 2); j++)
                    {
                        Spectrum_IO.st_DataArray[j] = new ST_DATA();
                    }
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.background)
                {
                    i = Spectrum_IO.BackgroundSpectrumIndex;
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.reference)
                {
                    i = Spectrum_IO.ReferenceSpectrumIndex;
                }
                // Background and reference indices come from Spectrum_IO and must fall within the
                // current array length. An index outside it makes this assignment throw
                // IndexOutOfRangeException.
                Spectrum_IO.st_DataArray[i] = tmpData;
                return true;
            }
        }

        /// <summary>
        /// Reads a CAM file into the given data structure.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="stData"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private static Boolean Read_CAM(String fileName, ref ST_DATA stData, ref String message)
        {
            // The native environment must be present before any handle can be created. Without it
            // the method returns before touching m_hDSC.
            if (Win32.BG2KEnv() == 0)
            {
                message = "Unsupported-F- Unable to get the Genie2000 environment";
                return (false);
            }

            short sts;
            uint uiStat;

            // The path is upper-cased before it is handed to the native open call. The .cnf test
            // further down uses its own lower-cased copy of fileName.
            string strFile = fileName.ToUpper();

            try
            {
                // Creates the context into the shared m_hDSC field. No context exists yet if this
                // call fails, so that failure path returns without a delete call.
                sts = Win32.VBSadCreateDSC2(0, ref m_hDSC, 1, 0);
                if (sts != 0)
                {
                    // SadStat turns the short return code into the 32-bit status shown in hex. A
                    // return code of -1 triggers a query of the context's own status instead.
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "Unsupported-F- Unable to crate a DSC" + newLine + "CAM Error Code: 0x" + uiStat.ToString("x").ToUpper();
                    return false;
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            try
            {
                // The native open takes char pointers, so Marshal.StringToHGlobalAnsi copies the
                // path and an empty string as ANSI text into unmanaged memory.
                IntPtr charPtrTmp1 = Marshal.StringToHGlobalAnsi(strFile);
                IntPtr emptyString = Marshal.StringToHGlobalAnsi(String.Empty);
                sts = Win32.SadOpenDataSource(m_hDSC, charPtrTmp1, 1, 0x89, 0, emptyString);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "Unsupported-F- Unable to open the input file" + newLine + "CAM Error Code: 0x" + uiStat.ToString("x").ToUpper();
                    // Once the context exists, an early return deletes it first so the handle is
                    // released. The status of this delete is not checked on this path.
                    sts = Win32.SadDeleteDSC(m_hDSC);
                    return false;
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            try
            {
                // The channel count is read first because the spectrum loop at the end takes its
                // block count from stData.nChannels. A failure here is fatal only for names ending
                // in .cnf: the data source is closed and the context deleted before false is
                // returned. For any other name the method carries on with the remaining reads.
                sts = Win32.SadGetParamInt32(m_hDSC, CAM_L_CHANNELS, 1, 1, out stData.nChannels, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    string szTMP = uiStat.ToString("x").ToUpper();

                    // The hex status is appended before the extension test, so it reaches the
                    // caller whether or not the read stops here.
                    message = message + szTMP;
                    if (fileName.ToLower().EndsWith(".cnf"))
                    {
                        message = message + newLine + "Unsupported-F- Unable to read the input file"
                                + newLine  + "CAM Error Code: 0x" + uiStat.ToString("x").ToUpper();

                        // Close comes before delete. A failure in either step adds a ReadCAM-W-
                        // warning but does not skip the other step.
                        sts = Win32.SadCloseDataSource(m_hDSC);
                        if (sts != 0)
                        {
                            uiStat = SadStat(m_hDSC, sts);
                            message = message + newLine + "ReadCAM-W- Error closing the data source: 0x" + uiStat.ToString("x").ToUpper();
                        }

                        sts = Win32.SadDeleteDSC(m_hDSC);
                        if (sts != 0)
                        {
                            uiStat = SadStat(m_hDSC, sts);
                            message = message + newLine + "ReadCAM-W- Error deleting the DSC: 0x" + uiStat.ToString("x").ToUpper();
                        }
                        return false;
                    }
                }

                // From here on, most failed parameter reads are warnings: the status is appended
                // as a ReadCAM-W- line and the method continues. This lets a file with some
                // parameters absent still load.
                double dTmp = 0;
                sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_ASTIME, 1, 1, out dTmp, 8);

                // The XDATE value is converted even when the read failed. XdateToC_Time returns a
                // default C_Time when the native formatter yields no usable text.
                stData.stAcqStartTime = XdateToC_Time(dTmp);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_X_ASTIME: 0x" + uiStat.ToString("x").ToUpper();
                }

                dTmp = (double)-1.0;
                sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_EREAL, 1, 1, out dTmp, 8);
                // The native double is narrowed to Single, keeping about seven significant digits.
                // For example, 86400.123 s is held as 86400.125, because Single values near 86400
                // are spaced 1/128 apart.
                stData.fRealTime = (Single)dTmp;
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_X_EREAL: 0x" + uiStat.ToString("x").ToUpper();
                }

                dTmp = (double)-1.0;
                sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_ELIVE, 1, 1, out dTmp, 8);
                // Live time is narrowed the same way. Write_CAM later widens both Single values
                // back to doubles when writing them.
                stData.fLiveTime = (Single)dTmp;
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_X_ELIVE: 0x" + uiStat.ToString("x").ToUpper();
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            // ***************************************************************************
            // ** Energy and FWHM Calibration Parameters                                **
            // ***************************************************************************

            double eTmp = (double)0.0;
            sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_ECALTIME, 1, 1, out eTmp, 8);

            // The calibration timestamp goes through the same XDATE conversion as the acquisition
            // start time, with the same default on unusable text.
            stData.stEnergyCalTime = XdateToC_Time(eTmp);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                message = message + newLine + "ReadCAM-W- Error reading CAM_X_ECALTIME: 0x" + uiStat.ToString("x").ToUpper();
            }

            // The three energy terms are read straight into the record through out parameters.
            // fEGain must be in place before the calibration-point loop further down, which
            // divides each stored FWHM by it.
            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_ECOFFSET, 1, 1, out stData.fEZero, 4);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                message = message + newLine + "ReadCAM-W- Error reading CAM_F_ECOFFSET: 0x" + uiStat.ToString("x").ToUpper();
            }

            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_ECSLOPE, 1, 1, out stData.fEGain, 4);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                message = message + newLine + "ReadCAM-W- Error reading CAM_F_ECSLOPE: 0x" + uiStat.ToString("x").ToUpper();
            }

            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_ECQUAD, 1, 1, out stData.fEQuad, 4);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                message = message + newLine + "ReadCAM-W- Error reading CAM_F_ECQUAD: 0x" + uiStat.ToString("x").ToUpper();
            }

            try
            {
                eTmp = (double)0.0;
                sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_SCALTIME, 1, 1, out eTmp, 8);

                stData.stShapeCalTime = XdateToC_Time(eTmp);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "Error reading CAM_X_SCALTIME: 0x" + uiStat.ToString("x").ToUpper();
                }

                // The FWHM type is forced to 0 and the equation label to the square-root form.
                // Write_CAM treats type 0 with a non-zero slope as a curve to copy back unchanged.
                stData.lFWtype = 0;

                stData.szFwEqn = "FWHM = C0 + C1*Sqrt(E), [E in keV])";

                // The offset and slope read here are the C0 and C1 of that square-root equation.
                // They are stored as read, with no unit conversion.
                sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_FWHMOFF, 1, 1, out stData.fFWZero, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_F_FWHMOFF: 0x" + uiStat.ToString("x").ToUpper();
                }

                sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_FWHMSLOPE, 1, 1, out stData.fFWSlope, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_F_FWHMSLOPE: 0x" + uiStat.ToString("x").ToUpper();
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            // ***************************************************************************
            // ** Sample Title and Description Parameters                               **
            // ***************************************************************************

            try
            {
                // Text parameters arrive as fixed-length byte fields sized by their CAM_N_*
                // constant, 65 bytes for the title. Encoding.ASCII maps any byte above 127 to '?'.
                // StripNulls then cuts at the first zero byte, so "Soil A" followed by zero bytes
                // becomes "Soil A".
                var sTitle = new Byte[CAM_N_STITLE];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_STITLE, 1, 1, sTitle, (UInt16)CAM_N_STITLE);
                stData.szSampleTitle = StripNulls(Encoding.ASCII.GetString(sTitle));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_STITLE: 0x" + uiStat.ToString("x").ToUpper();
                }
                // The same local is reused for each field, each time with a new buffer of that
                // field's length, so no text from an earlier field can carry over.
                sTitle = new Byte[(CAM_N_SDESC1)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_SDESC1, 1, 1, sTitle, (UInt16)CAM_N_SDESC1);
                stData.szSampleDesc1 = StripNulls(Encoding.ASCII.GetString(sTitle));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_SDESC1: 0x" + uiStat.ToString("x").ToUpper();
                }

                sTitle = new Byte[(CAM_N_SDESC2)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_SDESC2, 1, 1, sTitle, (UInt16)CAM_N_SDESC2);
                stData.szSampleDesc2 = StripNulls(Encoding.ASCII.GetString(sTitle));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_SDESC2: 0x" + uiStat.ToString("x").ToUpper();
                }

                sTitle = new Byte[(CAM_N_SDESC3)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_SDESC3, 1, 1, sTitle, (UInt16)CAM_N_SDESC3);
                stData.szSampleDesc3 = StripNulls(Encoding.ASCII.GetString(sTitle));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_SDESC3: 0x" + uiStat.ToString("x").ToUpper();
                }

                sTitle = new Byte[(CAM_N_SDESC4)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_SDESC4, 1, 1, sTitle, (UInt16)CAM_N_SDESC4);
                stData.szSampleDesc4 = StripNulls(Encoding.ASCII.GetString(sTitle));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_SDESC4: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Sample ID, type and geometry use 17-byte fields, so at most 17 characters
                // survive, and fewer when a zero byte ends the text earlier.
                sTitle = new Byte[(CAM_N_SIDENT)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_SIDENT, 1, 1, sTitle, (UInt16)CAM_N_SIDENT);
                stData.szSampleIdent = StripNulls(Encoding.ASCII.GetString(sTitle));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_SIDENT: 0x" + uiStat.ToString("x").ToUpper();
                }

                sTitle = new Byte[(CAM_N_STYPE)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_STYPE, 1, 1, sTitle, (UInt16)CAM_N_STYPE);
                stData.szSampleType = StripNulls(Encoding.ASCII.GetString(sTitle));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_STYPE: 0x" + uiStat.ToString("x").ToUpper();
                }

                sTitle = new Byte[(CAM_N_SGEOMTRY)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_SGEOMTRY, 1, 1, sTitle, (UInt16)CAM_N_SGEOMTRY);
                stData.szSampleGeometry = StripNulls(Encoding.ASCII.GetString(sTitle));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_SGEOMTRY: 0x" + uiStat.ToString("x").ToUpper();
                }

                // The deposit time is stored as the record's sample start time and CAM_X_STIME as
                // its stop time. Write_CAM writes them back with the same pairing, so a
                // read-then-write keeps each time in its own parameter.
                double tTmp = (double)0.0;
                sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_SDEPOSIT, 1, 1, out tTmp, 8);
                stData.stSampleStartTime = XdateToC_Time(tTmp);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_X_SDEPOSIT: 0x" + uiStat.ToString("x").ToUpper();
                }

                tTmp = (double)0.0;
                sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_STIME, 1, 1, out tTmp, 8);
                stData.stSampleStopTime = XdateToC_Time(tTmp);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_X_STIME: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Sample quantity is read into fSampleWeight. SetDefaults writes 1 for this
                // parameter, and Write_CAM then overwrites it with this field.
                sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_SQUANT, 1, 1, out stData.fSampleWeight, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_F_SQUANT: 0x" + uiStat.ToString("x").ToUpper();
                }

                sTitle = new Byte[(CAM_N_SUNITS)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_SUNITS, 1, 1, sTitle, (UInt16)CAM_N_SUNITS);
                stData.szSampleUnits = StripNulls(Encoding.ASCII.GetString(sTitle));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_SUNITS: 0x" + uiStat.ToString("x").ToUpper();
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            // ***************************************************************************
            // ** Detector Setup Parameters                                             **
            // ***************************************************************************

            try
            {
                double _dTmp = (double)0.0;
                // A status of 0x27805a is passed over without a warning, and any other failure is
                // reported. The same status value ends the calibration-struct loops below without
                // a message.
                sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_DCALTIME, 1, 1, out _dTmp, 8);
                stData.stEffCalTime = XdateToC_Time(_dTmp);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    if (uiStat != 0x27805a)
                        message = message + newLine + "ReadCAM-W- Error reading CAM_X_DCALTIME: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Geometry and detector descriptions use 17-byte fields and the same decode and
                // trim as the sample text.
                var szGeometryDesc = new Byte[(CAM_N_GEOMETRY)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_GEOMETRY, 1, 1, szGeometryDesc, (UInt16)CAM_N_GEOMETRY);
                stData.szGeometryDesc = StripNulls(Encoding.ASCII.GetString(szGeometryDesc));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_GEOMETRY: 0x" + uiStat.ToString("x").ToUpper();
                }

                var szDetectorDesc = new Byte[(CAM_N_DETECTOR)];
                sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_DETECTOR, 1, 1, szDetectorDesc, (UInt16)CAM_N_DETECTOR);
                stData.szDetectorDesc = StripNulls(Encoding.ASCII.GetString(szDetectorDesc));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_T_DETECTOR: 0x" + uiStat.ToString("x").ToUpper();
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            // ***************************************************************************
            // ** Certificate Parameters                                                **
            // ***************************************************************************

            try
            {
                UInt16 tmpParentCount = 0;
                // The number of certificate records decides whether a certificate listing is
                // produced at all. A failed count is only reported.
                sts = Win32.SadClassCount(m_hDSC, CAM_CLS_CERTIF, out tmpParentCount);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_CLS_CERTIF: 0x" + uiStat.ToString("x").ToUpper();
                }

                Int32 iParentCount;
                iParentCount = (Int32)tmpParentCount;
                if (iParentCount > 0)
                {
                    // The listing goes to camio_certificate_reader.txt in the current working
                    // directory, replacing any earlier file of that name. The using block closes
                    // the writer even if a later call throws. The catch below then turns that
                    // exception into a false return.
                    StreamWriter sw = new StreamWriter("camio_certificate_reader.txt");

                    using (sw)
                    {
                        sw.WriteLine("Data from file: " + fileName);

                        // Title, date, quantity, matrix and material are header values read from
                        // record 1, entry 1. The per-nuclide values in the loop below use the
                        // record number instead.
                        var szTMP = new Byte[CAM_N_CTFNAME];
                        sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_CTFNAME, 1, 1, szTMP, (UInt16)szTMP.Length);
                        if (sts != 0)
                        {
                            uiStat = SadStat(m_hDSC, sts);
                            message = message + newLine + "ReadCAM-W- Error reading CAM_T_CTFNAME: 0x" + uiStat.ToString("x").ToUpper();
                        }
                        String sTitle = StripNulls(Encoding.ASCII.GetString(szTMP));
                        sw.WriteLine("\nCertificate title: " + sTitle.ToString() + "\n");

                        // The title is kept separately because sTitle is reused for the matrix and
                        // material text before the second section prints the title.
                        String szCTFTITLE = sTitle;

                        double tTmp = 0;
                        sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_CTFDATE, 1, 1, out tTmp, 8);
                        if (sts != 0)
                        {
                            uiStat = SadStat(m_hDSC, sts);
                            message = message + newLine + "ReadCAM-W- Error reading CAM_X_CTFDATE: 0x" + uiStat.ToString("x").ToUpper();
                        }

                        // The certificate date string is kept in sTime. It is reused as the
                        // calibration-date column for every nuclide in the tab-separated section.
                        C_Time cTime = XdateToC_Time(tTmp);
                        String sTime = cTime.ToShortDateString();
                        sw.WriteLine("Date: " + sTime + " " + cTime.ToLongTimeString());

                        Single fTmp = (Single)0.0;
                        sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFQUANT, 1, 1, out fTmp, 4);
                        if (sts != 0)
                        {
                            uiStat = SadStat(m_hDSC, sts);
                            message = message + newLine + "ReadCAM-W- Error reading CAM_F_CTFQUANT: 0x" + uiStat.ToString("x").ToUpper();
                        }
                        sw.WriteLine("Quantity: " + fTmp.ToString("0.00"));

                        var szMatrix = new Byte[CAM_N_CTFASTMMATRX];
                        sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_CTFASTMMATRX, 1, 1, szMatrix, (UInt16)szMatrix.Length);
                        if (sts != 0)
                        {
                            uiStat = SadStat(m_hDSC, sts);
                            message = message + newLine + "ReadCAM-W- Error reading CAM_T_CTFASTMMATRX: 0x" + uiStat.ToString("x").ToUpper();
                        }
                        sTitle = StripNulls(Encoding.ASCII.GetString(szMatrix));
                        sw.WriteLine("Matrix: " + sTitle.ToString());

                        var szMaterial = new Byte[CAM_N_CTFASTMMATER];
                        sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_CTFASTMMATER, 1, 1, szMaterial, (UInt16)szMaterial.Length);
                        if (sts != 0)
                        {
                            uiStat = SadStat(m_hDSC, sts);
                            message = message + newLine + "ReadCAM-W- Error reading CAM_T_CTFASTMMATER: 0x" + uiStat.ToString("x").ToUpper();
                        }
                        sTitle = StripNulls(Encoding.ASCII.GetString(szMaterial));
                        sw.WriteLine("Material: " + sTitle.ToString() + "\n");

                        // These lists feed the tab-separated section. LSTnuc holds distinct
                        // nuclide names in first-seen order and LSThlf their half lives. LSTlib,
                        // LSTenergy and LSTrate have one entry per record. For records Co-60,
                        // Co-60, Cs-137, LSTnuc is [Co-60, Cs-137] and LSTlib is [1, 1, 2].
                        List<String> LSTnuc = new List<string>();
                        List<Int32> LSTlib = new List<int>();
                        List<String> LSThlf = new List<string>();
                        List<Single> LSTenergy = new List<float>();
                        List<Single> LSTrate = new List<float>();

                        sw.WriteLine("     Nuclide   Half Life    Energy     Rate    % Abundance    Mass" + sTitle.ToString());
                        // Certificate records are numbered from 1 to the count, and each is read
                        // with that number as its record index and 1 as its entry.
                        for (Int32 iCTFIndex = 1; iCTFIndex <= iParentCount; iCTFIndex++)
                        {
                            StringBuilder sLine = new StringBuilder();

                            // The nuclide name
                            var szCTFName = new Byte[CAM_N_CTFNUCL];
                            sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_CTFNUCL, (UInt16)iCTFIndex, 1,
                                                         szCTFName, (UInt16)szCTFName.Length);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_T_CTFNAME: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            String szNuclideName = StripNulls(Encoding.ASCII.GetString(szCTFName));
                            sLine.Append(iCTFIndex.ToString().PadLeft(3) + "   " + szNuclideName.PadRight(7) + ", ");
                            // A name is added only the first time it appears. IndexOf + 1 then
                            // gives its 1-based position whether it was just added or seen before.
                            Boolean bNewNuclide = !LSTnuc.Contains(szNuclideName);
                            if (bNewNuclide) LSTnuc.Add(szNuclideName);
                            Int32 iLibrary = LSTnuc.IndexOf(szNuclideName) + 1;
                            LSTlib.Add(iLibrary);

                            // The half life
                            tTmp = 0.0;
                            sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_CTFHLFLIFE, (UInt16)iCTFIndex, 1, out tTmp, 8);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_X_NCLHLFLIFE: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            String szSep = " ";
                            // The half life arrives as a double and is formatted by
                            // SegreChart.Cvt.HlifeToStr, which also returns a separator through
                            // szSep. The two are joined to form the half-life column text.
                            String szTMP2 = SegreChart.Cvt.HlifeToStr(tTmp, out szSep) + szSep;
                            sLine.Append(szTMP2.PadRight(9) + ", ");
                            // Only a nuclide's first record adds a half life, which keeps LSThlf
                            // index-aligned with LSTnuc.
                            if (bNewNuclide) LSThlf.Add(szTMP2);

                            // The energy
                            fTmp = 0.0f;
                            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFENER, (UInt16)iCTFIndex, 1, out fTmp, 4);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_L_CTFENER: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            sLine.Append(fTmp.ToString("0.00").PadLeft(8) + ", ");
                            // Energies and rates are kept for every record, so LSTenergy, LSTrate
                            // and LSTlib stay index-aligned with record order.
                            LSTenergy.Add(fTmp);

                            // The rate
                            fTmp = 0.0f;
                            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFRATE, (UInt16)iCTFIndex, 1, out fTmp, 4);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_F_CTFRATE: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            sLine.Append(fTmp.ToString("0.00").PadLeft(10) + "  ");
                            LSTrate.Add(fTmp);

                            // The abundance and mass values below are printed in the table but not
                            // kept for the tab-separated section.
                            fTmp = 0.0f;
                            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFABUN, (UInt16)iCTFIndex, 1, out fTmp, 4);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_F_CTFABUN: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            sLine.Append(fTmp.ToString("0.00").PadLeft(8) + "  ");

                            fTmp = 0.0f;
                            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFASTMMASS, (UInt16)iCTFIndex, 1, out fTmp, 4);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_F_CTFASTMMASS: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            sLine.Append(fTmp.ToString("0.00").PadLeft(8));
                            sw.WriteLine(sLine.ToString());
                        }

                        // The second section repeats the data in a tab-separated layout with '#'
                        // comment lines. Nuclide rows come first, then one row per record.
                        sw.WriteLine("");
                        sw.WriteLine("====================================================================================");
                        sw.WriteLine("");
                        sw.WriteLine("Certificate title: " + szCTFTITLE);
                        sw.WriteLine("    translated from File: " + fileName);
                        sw.WriteLine("");
                        sw.WriteLine("#");
                        sw.WriteLine("#\tNuclides\tGammas\t\tType\t\tTimeStamp");
                        // Counts row: the number of distinct nuclides, the number of certificate
                        // records, a '*' in the type column, and today's date from DateTime.Now
                        // rather than a date taken from the file.
                        sw.WriteLine("\t" + LSTnuc.Count + "\t" + iParentCount + "\t*\t" + DateTime.Now.ToShortDateString());
                        sw.WriteLine("");
                        sw.WriteLine("#");
                        sw.WriteLine("#\tZ\t A\tP\tD\tUse\tHlife\t       Calib-Date \tUnc.");
                        sw.WriteLine("#");
                        sw.WriteLine("");

                        // Replace("-", "\t") splits a name such as Co-60 into Co and 60 across two
                        // tab-separated columns. The columns after it are filled with fixed 0
                        // values and a fixed 0.03.
                        for (int i = 0; i < LSTnuc.Count; ++i) sw.WriteLine((i+1) + "\t" + LSTnuc[i].Replace("-", "\t") + "\t0\t0\t0\t" + LSThlf[i] + "\t\t" + sTime + "\t0.03");

                        sw.WriteLine("");
                        sw.WriteLine("#");
                        sw.WriteLine("#\tEnergy\t\tLibrary");
                        sw.WriteLine("#\t(keV)\t\tNuclide\t\tg/s\t\tAg1\tAg2");
                        sw.WriteLine("");

                        // One row per certificate record, with energy and rate to one decimal. The
                        // 1-based number from LSTlib links the row to the nuclide rows above.
                        for (int i = 0; i < iParentCount; ++i) sw.WriteLine((i + 1) + "\t" + LSTenergy[i].ToString("0.0") + "\t\t" + LSTlib[i] + "\t\t" + LSTrate[i].ToString("0.0") + "\t\t0\t0");
                    }
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            // ***************************************************************************
            // ** Nuclide Library                                                       **
            // ***************************************************************************

            try
            {
                UInt16 tmpParentCount = 0;
                // Nuclide library records. When any exist, their listing goes to
                // camio_library_reader.txt, also in the working directory and also overwritten on
                // each read.
                sts = Win32.SadClassCount(m_hDSC, CAM_CLS_NUCL, out tmpParentCount);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    message = message + newLine + "ReadCAM-W- Error reading CAM_CLS_NUCL: 0x" + uiStat.ToString("x").ToUpper();
                }

                Int32 iParentCount;
                iParentCount = (Int32)tmpParentCount;
                if (iParentCount > 0)
                {
                    StreamWriter sw = new StreamWriter("camio_library_reader.txt");

                    using (sw)
                    {
                        sw.WriteLine("Data from file: " + fileName);

                        var szTMP = new Byte[CAM_N_NCLTITLE];
                        sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLTITLE, 1, 1, szTMP, (UInt16)szTMP.Length);
                        if (sts != 0)
                        {
                            uiStat = SadStat(m_hDSC, sts);
                            message = message + newLine + "ReadCAM-W- Error reading CAM_T_NCLTITLE: 0x" + uiStat.ToString("x").ToUpper();
                        }
                        String sTitle = StripNulls(Encoding.ASCII.GetString(szTMP));
                        sw.WriteLine("\nLibrary title: " + sTitle.ToString() + "\n");

                        sw.WriteLine("     Nuclide   Type                Parent   Yield  Daughter  Half Life     Lines   Line number(s)");

                        // Unlike the certificate lists, these three get one entry per nuclide
                        // record with no de-duplication. They stay index-aligned with the record
                        // numbers 1 to iParentCount.
                        List<String> LSTnuc = new List<string>();
                        List<String> LSTnucB= new List<string>();
                        List<String> LSThlf = new List<string>();

                        Single fTmp = 0.0f;

                        // Each nuclide record is read field by field with its number as the record
                        // index. All fields go into one text row, ending with the line numbers it
                        // lists.
                        for (Int32 iParentIndex = 1; iParentIndex <= iParentCount; iParentIndex++)
                        {
                            StringBuilder sLine = new StringBuilder();

                            var szCTFName = new Byte[CAM_N_NCLNAME];
                            sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLNAME, (UInt16)iParentIndex, 1,
                                                         szCTFName, (UInt16)szCTFName.Length);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_T_NCLNAME: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            String szValue = StripNulls(Encoding.ASCII.GetString(szCTFName));
                            sLine.Append(iParentIndex.ToString().PadLeft(3) + "   " + szValue.PadRight(7) + ", ");
                            LSTnuc.Add(szValue);

                            var szLibraryData = new Byte[CAM_N_NCLSBHDR];
                            sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLSBHDR, (UInt16)iParentIndex, 1,
                                                                 szLibraryData, (UInt16)szLibraryData.Length);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_T_NCLNAME: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            szValue = StripNulls(Encoding.ASCII.GetString(szLibraryData));
                            sLine.Append(szValue.PadRight(17) + ", ");
                            LSTnucB.Add(szValue);

                            var szCTFParent = new Byte[CAM_N_NCLPARENT];
                            sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLPARENT, (UInt16)iParentIndex, 1,
                                                         szCTFParent, (UInt16)szCTFParent.Length);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_T_NCLPARENT: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            szValue = StripNulls(Encoding.ASCII.GetString(szCTFParent));
                            sLine.Append("  " + szValue.PadRight(7) + ", ");

                            // The parent ratio is printed with one decimal but not kept.
                            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_NCLPARENTRAT, (UInt16)iParentIndex, 1, out fTmp, 4);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_F_NCLPARENTRAT: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            sLine.Append(fTmp.ToString("0.0") + ", ");

                            var szCTFDaugh = new Byte[CAM_N_NCLDAUGHT];
                            sts = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLDAUGHT, (UInt16)iParentIndex, 1,
                                                         szCTFDaugh, (UInt16)szCTFDaugh.Length);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_T_NCLDAUGHT: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            szValue = StripNulls(Encoding.ASCII.GetString(szCTFDaugh));
                            sLine.Append("  " + szValue.PadRight(7) + ", ");

                            // The half life
                            double dTmpHLFLIFE = 0.0;
                            sts = Win32.SadGetParamDouble(m_hDSC, CAM_X_NCLHLFLIFE, (UInt16)iParentIndex, 1, out dTmpHLFLIFE, 8);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_X_NCLHLFLIFE: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            String szSep = " ";
                            String szTMP2 = SegreChart.Cvt.HlifeToStr(dTmpHLFLIFE, out szSep) + szSep;
                            sLine.Append(szTMP2.PadRight(9) + ", ");
                            LSThlf.Add(szTMP2);

                            UInt16 tmpLineCount = 0;
                            // SadEntryCount gives how many CAM_L_NCLLINE entries this nuclide
                            // record holds. The inner loop reads each one with the record number
                            // and a 1-based entry number. A nuclide n with two lines is read as
                            // (n, 1) and (n, 2).
                            sts = Win32.SadEntryCount(m_hDSC, CAM_L_NCLLINE, (UInt16)iParentIndex, out tmpLineCount);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error counting CAM_L_NCLLINE entries: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            Int32 iLineCount = (Int32)tmpLineCount;
                            sLine.Append(tmpLineCount.ToString().PadLeft(5) + "... ");

                            for (Int32 iLineIndex = 1; iLineIndex <= iLineCount; iLineIndex++)
                            {
                                Int32 iTmp = 0;
                                sts = Win32.SadGetParamInt32(m_hDSC, CAM_L_NCLLINE, (UInt16)iParentIndex, (UInt16)iLineIndex,
                                                                    out iTmp, 4);
                                if (sts != 0)
                                {
                                    uiStat = SadStat(m_hDSC, sts);
                                    message = message + newLine + "ReadCAM-W- Error reading CAM_L_NCLLINE: 0x" + uiStat.ToString("x").ToUpper();
                                }
                                sLine.Append(iTmp.ToString().PadLeft(5) + ", ");
                            }
                            sw.WriteLine(sLine.ToString());
                        }

                        UInt16 tmpLineCount2 = 0;
                        // Line records form a separate class with their own count. Each line's
                        // CAM_L_NLNUCL value ties it back to a nuclide record.
                        sts = Win32.SadClassCount(m_hDSC, CAM_CLS_NLINES, out tmpLineCount2);
                        if (sts != 0)
                        {
                            uiStat = SadStat(m_hDSC, sts);
                            message = message + newLine + "ReadCAM-W- Error reading CAM_CLS_NLINES: 0x" + uiStat.ToString("x").ToUpper();
                        }

                        Int32 iLineCount2 = (Int32)tmpLineCount2;

                        sw.WriteLine("\n\n       Energy   % Yield      Flags            Nuclide");

                        // These three lists have one entry per line record, in record order, for
                        // the tab-separated line rows at the end.
                        List<Int32> LSTline = new List<Int32>();
                        List<Single> LSTenergy = new List<Single>();
                        List<Single> LSTyield = new List<Single>();

                        for (Int32 iLineIndex = 1; iLineIndex <= iLineCount2; iLineIndex++)
                        {
                            StringBuilder sLine = new StringBuilder();

                            fTmp = 0.0f;
                            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_NLENERGY, (UInt16)iLineIndex, 1, out fTmp, 4);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_L_NLENERGY: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            sLine.Append(iLineIndex.ToString().PadLeft(4) + " " + fTmp.ToString("0.00").PadLeft(8) + ", ");
                            LSTenergy.Add(fTmp);

                            fTmp = 0.0f;
                            sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_NLABUN, (UInt16)iLineIndex, 1, out fTmp, 4);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_L_NLABUN: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            sLine.Append(fTmp.ToString("0.00").PadLeft(8) + ", ");
                            // The yield is kept as a fraction rather than a percent: 85.10 becomes
                            // 0.851. It is later printed in scientific form as 8.510E-01.
                            LSTyield.Add(fTmp / 100f);

                            Int32 iTmp = 0;
                            StringBuilder sFlags = new StringBuilder();
                            sts = Win32.SadGetParamInt32(m_hDSC, CAM_L_NLFLAGS, (UInt16)iLineIndex, 1, out iTmp, 4);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_L_NLFLAGS: 0x" + uiStat.ToString("x").ToUpper();
                            }

                            // The literal masks equal CAM_M_NLF_KEYLINE, COINSUM, BACKGND,
                            // BCKSCTR, COMPTON, SESC, DESC and ELOUT. A flags value of 0x14 (20)
                            // gives "Key Line Coinc Sum ". Bits not tested here, such as 0x2, show
                            // only in the numeric column.
                            if ((iTmp & 0x00000004) == 0x00000004) sFlags.Append("Key Line ");
                            if ((iTmp & 0x00000010) == 0x00000010) sFlags.Append("Coinc Sum ");
                            if ((iTmp & 0x00000020) == 0x00000020) sFlags.Append("Bkgd Line ");
                            if ((iTmp & 0x00000040) == 0x00000040) sFlags.Append("Backscatter ");
                            if ((iTmp & 0x00000080) == 0x00000080) sFlags.Append("Compton Edge ");
                            if ((iTmp & 0x00000100) == 0x00000100) sFlags.Append("Single Esc ");
                            if ((iTmp & 0x00000200) == 0x00000200) sFlags.Append("Double Esc ");
                            if ((iTmp & 0x00002000) == 0x00002000) sFlags.Append("Out of Spect ");

                            sLine.Append(iTmp.ToString().PadLeft(5) + " " + sFlags.ToString().PadRight(13) + ", ");

                            iTmp = 0;
                            sts = Win32.SadGetParamInt32(m_hDSC, CAM_L_NLNUCL, (UInt16)iLineIndex, 1, out iTmp, 4);
                            if (sts != 0)
                            {
                                uiStat = SadStat(m_hDSC, sts);
                                message = message + newLine + "ReadCAM-W- Error reading CAM_L_NLNUCL: 0x" + uiStat.ToString("x").ToUpper();
                            }
                            sLine.Append(iTmp.ToString().PadLeft(5));
                            // LSTline keeps each line's nuclide number for the Library column of
                            // the tab-separated rows.
                            LSTline.Add(iTmp);
                            sw.WriteLine(sLine.ToString());
                        }

                        sw.WriteLine("");
                        sw.WriteLine("====================================================================================");
                        sw.WriteLine("");
                        sw.WriteLine("Library title: " + sTitle);
                        sw.WriteLine("    translated from File: " + fileName);
                        sw.WriteLine("");
                        sw.WriteLine("#");
                        sw.WriteLine("#\tNuclides\tGammas\t\tType\t\tTimeStamp");
                        // Counts row: nuclide records, line records, a '*' type and today's date.
                        sw.WriteLine("\t" + iParentCount + "\t\t" + iLineCount2 + "\t\t*\t\t" + DateTime.Now.ToShortDateString());
                        sw.WriteLine("");
                        sw.WriteLine("#");
                        sw.WriteLine("#\tZ\t A\tP\tD\tUse\tHlife\t       El-Factor \tUnc.\tType");
                        sw.WriteLine("#");
                        sw.WriteLine("");
                        // One row per nuclide record, with the name split at '-' and the half-life
                        // text padded to 9 characters. The El-Factor and uncertainty columns are
                        // the fixed 1.000E-01 and 0.01, and the sub-header text fills the last
                        // column.
                        for (int i = 0; i < iParentCount; ++i) sw.WriteLine((i + 1) + "\t" + LSTnuc[i].Replace("-", "\t") + "\t0\t0\t0\t" + LSThlf[i].PadRight(9) + "\t1.000E-01\t0.01\t" + LSTnucB[i]);

                        sw.WriteLine("");
                        sw.WriteLine("#");
                        sw.WriteLine("#\tEnergy\t\tLibrary");
                        sw.WriteLine("#\t(keV)\t\tNuclide\t\tYield\t\tAg1\tAg2");
                        sw.WriteLine("");
                        // One row per line record: energy to one decimal, the nuclide number, and
                        // the yield fraction in scientific form.
                        for (int i = 0; i < iLineCount2; ++i) sw.WriteLine((i + 1) + "\t" + LSTenergy[i].ToString("0.0") + "\t\t" + LSTline[i] + "\t\t" + LSTyield[i].ToString("0.000E+00") + "\t0\t0");
                    }
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            // ***************************************************************************
			// ** Efficiency Calibration Parameters                                     **
			// ***************************************************************************

			try
			{
				// lEnergyUnits is set to 0 and both equation labels to the log-polynomial form.
				// With lEnergyUnits 0, Write_CAM copies the stored coefficients back only when the
				// high-energy degree is at least 4.
				stData.lEnergyUnits = 0;
				stData.szFffLowEqn  = "Ln(Eff) = C0 + C1*Ln(E) + C2*Ln(E)^2 + C3*Ln(E)^3 + ... [E in keV]";
				stData.szFffHighEqn = "Ln(Eff) = C0 + C1*Ln(E) + C2*Ln(E)^2 + C3*Ln(E)^3 + ... [E in keV]";

				// The crossover energy is stored as fEFFknee, the energy that separates the low
				// and high equations.
				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_CROSSOVER, 1, 1, out stData.fEFFknee, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_CROSSOVER: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamInt32(m_hDSC, CAM_L_DLDEGREE, 1, 1, out stData.lEFFDegreeLow, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_L_DLDEGREE: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamInt32(m_hDSC, CAM_L_DHDEGREE, 1, 1, out stData.lEFFDegreeHigh, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_L_DHDEGREE: 0x" + uiStat.ToString("x").ToUpper();
				}

				// Low-energy constants CAM_F_DLCALFAC1 to 6 go to fEff0Low to fEff5Low. The codes
				// for factors 4 to 6 start at 0x2002004A and do not follow on from 1 to 3, so each
				// factor is addressed by its own constant.
				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC1, 1, 1, out stData.fEff0Low, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC1: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC2, 1, 1, out stData.fEff1Low, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC2: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC3, 1, 1, out stData.fEff2Low, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC3: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC4, 1, 1, out stData.fEff3Low, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC4: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC5, 1, 1, out stData.fEff4Low, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC5: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC6, 1, 1, out stData.fEff5Low, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "Error reading CAM_F_DLCALFAC6: 0x" + uiStat.ToString("x").ToUpper();
				}

				// High-energy constants CAM_F_DHCALFAC1 to 10 go to fEff0High to fEff9High.
				// Write_CAM reads these ten fields back in the same order.
				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC1, 1, 1, out stData.fEff0High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC1: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC2, 1, 1, out stData.fEff1High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC2: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC3, 1, 1, out stData.fEff2High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC3: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC4, 1, 1, out stData.fEff3High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC4: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC5, 1, 1, out stData.fEff4High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC5: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC6, 1, 1, out stData.fEff5High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC6: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC7, 1, 1, out stData.fEff6High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC7: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC8, 1, 1, out stData.fEff7High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC8: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC9, 1, 1, out stData.fEff8High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC9: 0x" + uiStat.ToString("x").ToUpper();
				}

				sts = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC10, 1, 1, out stData.fEff9High, 4);
				if (sts != 0)
				{
					uiStat = SadStat(m_hDSC, sts);
					message = message + newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC10: 0x" + uiStat.ToString("x").ToUpper();
				}
			}
			catch (Exception e)
			{
				message = message + newLine + "\n" + e.Message;
				return false;
			}

            // ***************************************************************************
            // ** Efficiency and energy-centroid-FWHM calibration data                  **
            // ***************************************************************************

            try
            {
                // The counters are reset before the loops, so nEffprs and nFWpts end up as the
                // number of entries actually read.
                stData.nEffprs = 0;

                // Entries are read until fEffEnergy is full or a native call fails. Each entry is
                // a 16-byte block of four Singles, of which the first two are kept as energy and
                // efficiency.
                for (int i = 0; i < stData.fEffEnergy.Length; ++i)
                {
                    Single[] Tmp = new Single[4];

                    // Record type 18 (WST_EFEntry) is addressed as record 1, entry i + 1.
                    sts = Win32.SadGetStruct(m_hDSC, 18, 1, (UInt16)(i + 1), Tmp, 16);
                    if (sts != 0)
                    {
                        uiStat = SadStat(m_hDSC, sts);
                        // Status 0x27805a ends the loop quietly, the same status that is passed
                        // over for CAM_X_DCALTIME above.
                        if (uiStat == 0x27805a)
                        {
                            break;
                        }
                        // Other failures also stop the loop, but only a failure on the very first
                        // entry is reported.
                        if (i == 0) message = message + newLine + "ReadCAM-W- Error reading energy-efficiency data: 0x" + uiStat.ToString("x").ToUpper();
                        break;
                    }

                    stData.fEffEnergy[i] = Tmp[0];
                    stData.fEfficiency[i] = Tmp[1];
                    stData.nEffprs++;
                }

                stData.nFWpts = 0;

                // Record type 16 (WST_EnergyCal) is addressed the other way round, as record i +
                // 1, entry 1, with a 20-byte block of five Singles.
                for (int i = 0; i < stData.fEnergy.Length; ++i)
                {
                    Single[] Tmp = new Single[5];

                    sts = Win32.SadGetStruct(m_hDSC, 16, (UInt16)(i + 1), 1, Tmp, 20);
                    if (sts != 0)
                    {
                        uiStat = SadStat(m_hDSC, sts);
                        if (uiStat == 0x27805a)
                        {
                            break;
                        }
                        if (i == 0) message = message + newLine + "ReadCAM-W- Error reading energy-centroid-FWHM calibration data: 0x" + uiStat.ToString("x");
                        break;
                    }

                    stData.fEnergy[i] = Tmp[0];
                    stData.fCentroid[i] = Tmp[1];
                    // The stored FWHM is divided by the energy slope to give a width in channels.
                    // For example, 1.5 at 0.5 per channel gives 3. Under float division a zero
                    // fEGain gives infinity or NaN rather than an exception.
                    stData.fFWHMc[i] = Tmp[3] / stData.fEGain;
                    stData.nFWpts++;
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            // ***************************************************************************
            // ** Spectrum data                                                         **
            // ***************************************************************************

            Int32[] tSpec = new Int32[128];

            try
            {
                // Channels are fetched in 128-channel blocks, and the block count is nChannels /
                // 128 with integer division. A 4096-channel spectrum takes 32 blocks.
                for (int j = 0; j < stData.nChannels / 128; j++)
                {
                    Int32 dwTmp = j * 128;

                    // Blocks are requested with a 1-based start channel. The block at j = 1 starts
                    // at channel 129 and fills specData[128..255]. A failing block is skipped
                    // without a message, leaving those elements of specData untouched.
                    sts = Win32.SadGetIntegerSpectrum(m_hDSC, (UInt16)(dwTmp + 1), 128, 0, tSpec);
                    if (sts == 0)
                    {
                        for (int k = 0; k < 128; k++)
                        {
                            stData.specData[dwTmp + k] = tSpec[k];
                        }
                    }
                }
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            try
            {
                // Close precedes delete. Their statuses are not checked here, so a failure at this
                // point does not change the true result.
                sts = Win32.SadCloseDataSource(m_hDSC);
                sts = Win32.SadDeleteDSC(m_hDSC);
            }
            catch (Exception e)
            {
                message = message + newLine + "\n" + e.Message;
                return false;
            }

            return (true);
        }

        /// <summary>
        /// Converts an XDATE (days since 12/30/1899) to a C_Time.
        /// </summary>
        private static C_Time XdateToC_Time(double dDate)
        {
            // The native formatter writes ASCII text into these 8-byte date and 11-byte time
            // buffers.
            Byte[] cDate = new Byte[8];
            Byte[] cTime = new Byte[11];

            // The formatter's status is not checked. The length of the text it produced decides
            // the result instead.
            short sts = Win32.VBfUtlCAMToStr(dDate, cDate, cTime);
            String szDate = StripNulls(Encoding.ASCII.GetString(cDate));
            String szTime = StripNulls(Encoding.ASCII.GetString(cTime));

            String szDateTime = szDate + " " + szTime;
            // Joined text longer than 10 characters is parsed as a date and time. With both
            // buffers empty the joined text is a single space, so a default C_Time is returned.
            // Convert.ToDateTime uses the current culture and throws FormatException on text it
            // cannot read, and that exception passes to the caller.
            if (szDateTime.Length > 10)
            {
                DateTime dtDateTime = Convert.ToDateTime(szDateTime);
                return C_Time.DateTimeToC_Time(dtDateTime);
            }
            else
                return new C_Time();  //Error Case
        }

        /// <summary>
        /// Reverse conversion: the C_Time is written as short-date and long-time strings into
        /// zero-filled 16-byte buffers, and the native parser turns them into an XDATE double. The
        /// parser's status is not checked, so the returned value is whatever it wrote into _dXdate.
        /// </summary>
        private static double C_TimeToXdate(C_Time cDate)
        {
            Byte[] pDateStr = new Byte[16];
            Byte[] pTimeStr = new Byte[16];
            Byte[] pStatusStr = new Byte[2];

            // A null argument is replaced by a default C_Time, so the native parser always
            // receives some date and time text.
            if (cDate == null) cDate = new C_Time();

            // Both strings follow the current culture's formats, so the parser receives text in
            // that layout. Strcpy keeps at most 15 characters of each, leaving the 16th byte zero.
            String szDate = cDate.ToShortDateString();
            Strcpy(pDateStr, szDate);

            String szTime = cDate.ToLongTimeString();
            Strcpy(pTimeStr, szTime);

            double _dXdate = (double)0.0;
            short sts = Win32.VBfUtlStrToCAM(pDateStr, pTimeStr, out _dXdate, pStatusStr);

            return (_dXdate);
        }

        /// <summary>
        /// The parameter m_hDSC shadows the static field of the same name, so this method uses only
        /// the handle it is given. Every caller passes the shared field.
        /// </summary>
        private static uint SadStat(int m_hDSC, short sRC)
        {
            // Returns the most recent 32-bit status code: the DSC status if sRC is -1,
            // otherwise one built from the function return code.

            uint iStatus;
            short sts;
            short msgLength;
            ushort FKV;

            if (sRC == -1)
            {
                sts = Win32.SadGetStatus(m_hDSC, out iStatus, out msgLength, out FKV);
                // If the status query itself fails, its own return code is returned instead of the
                // DSC status.
                if (sts != 0)
                {
                    // If the status query itself fails, its own code is returned, reinterpreted as
                    // unsigned.
                    iStatus = unchecked((uint)sts);
                }
            }
            else
            {
                // Any other return code is reinterpreted bit for bit: -2 becomes 0xFFFFFFFE, and a
                // positive code keeps its value.
                iStatus = unchecked((uint)sRC);
            }

            return (iStatus);
        }

        /// <summary>
        /// Returns the text before the first NUL character, or the whole string if there is none.
        /// For example, "Ge\0\0" becomes "Ge" and "\0abc" becomes an empty string.
        /// </summary>
        private static string StripNulls(string dirtyString)
        {
            int index = dirtyString.IndexOf("\0");
            if (index < 0)
            {
                return (dirtyString);
            }
            else
            {
                return (dirtyString.Substring(0, index));
            }
        }

        /// <summary>
        /// Writes stData into fileName and returns a message that is empty when every step
        /// succeeded, otherwise it holds warning lines. A message starting with "Unsupported-F-"
        /// means the file was neither opened nor created. The record is passed by ref because some
        /// branches change lFWtype and several values go to the native calls by reference straight
        /// from its fields.
        /// </summary>
        public static String Write_CAM(String fileName, ref ST_DATA stData)
        {
            short sts;
            uint uiStat;
            string szMessage = String.Empty;

            // The environment check and context creation mirror Read_CAM. Their failures return
            // only the error text.
            if (Win32.BG2KEnv() == 0)
            {
                szMessage = "Unsupported-F- Unable to get the Genie2000 environment";
                return (szMessage);
            }

            sts = Win32.VBSadCreateDSC2(0, ref m_hDSC, 1, 0);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = "Unsupported-F- Unable to crate a DSC" + newLine + "CAM Error Code: 0x" + uiStat.ToString("x").ToUpper();
                return (szMessage);
            }

            IntPtr charPtrTmp1;
            IntPtr emptyString;

            // An existing file is opened with the same arguments Read_CAM uses and then
            // overwritten parameter by parameter. A missing file is created new.
            if (System.IO.File.Exists(fileName) == true)
            {
                charPtrTmp1 = Marshal.StringToHGlobalAnsi(fileName.ToUpper());
                emptyString = Marshal.StringToHGlobalAnsi(String.Empty);
                sts = Win32.SadOpenDataSource(m_hDSC, charPtrTmp1, 1, 0x89, 0, emptyString);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = "Unsupported-F- Unable to open the input file" + newLine + "CAM Error Code: 0x" + uiStat.ToString("x").ToUpper();
                    sts = Win32.SadDeleteDSC(m_hDSC);
                    return (szMessage);
                }
            }
            else
            {
                charPtrTmp1 = Marshal.StringToHGlobalAnsi(fileName.ToUpper());
                // A new file is created with the record's channel count cast to ushort. Counts
                // above 65535 wrap under this cast, so 65536 would be passed as 0.
                sts = Win32.SadCreateFile(m_hDSC, charPtrTmp1, 0, (ushort)0xFFFF, 1, (ushort)(stData.nChannels));
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = "Unsupported-F- Unable to create the output file" + newLine + "CAM Error Code: 0x" + uiStat.ToString("x").ToUpper();

                    // A failed creation still deletes the context and adds a second line if that
                    // delete also fails.
                    sts = Win32.SadDeleteDSC(m_hDSC);
                    if (sts != 0)
                    {
                        uiStat = SadStat(m_hDSC, sts);
                        szMessage = szMessage + newLine + "CAM Error deleting the DSC: 0x" + uiStat.ToString("x").ToUpper();
                    }
                    return (szMessage);
                }
            }

            // The presets go in before any record value. Parameters written by both, such as
            // CAM_F_ECSLOPE, CAM_F_SQUANT, CAM_T_SUNITS, CAM_L_ECALTERMS and the FWHM pair,
            // therefore end up with the record's value. Swapping this order would leave the
            // presets in the file.
            SetDefaults(m_hDSC, false);
            Int32 iTmp = stData.nChannels;
            // The count is copied to a local because the native call takes the value by reference.
            sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_CHANNELS, 1, 1, ref iTmp, 4);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_L_CHANNELS: 0x" + uiStat.ToString("x").ToUpper();
            }

            // Timestamps are converted back to XDATE doubles with C_TimeToXdate. A null time field
            // is written as a default C_Time.
            double dTmp = C_TimeToXdate(stData.stAcqStartTime);
            sts = Win32.SadPutParamDouble(m_hDSC, CAM_X_ASTIME, 0, 0, ref dTmp, 8);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_X_ASTIME: 0x" + uiStat.ToString("x").ToUpper();
            }

            // The Single real and live times are widened to double for the 8-byte parameters.
            dTmp = stData.fRealTime;
            sts = Win32.SadPutParamDouble(m_hDSC, CAM_X_EREAL, 0, 0, ref dTmp, 8);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = szMessage + newLine + "WriteCAM-W- Error CAM_X_EREAL: 0x" + uiStat.ToString("x").ToUpper();
            }

            dTmp = stData.fLiveTime;
            sts = Win32.SadPutParamDouble(m_hDSC, CAM_X_ELIVE, 0, 0, ref dTmp, 8);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = szMessage + newLine + "WriteCAM-W- Error CAM_X_ELIVE: 0x" + uiStat.ToString("x").ToUpper();
            }

            dTmp = C_TimeToXdate(stData.stEnergyCalTime);
            sts = Win32.SadPutParamDouble(m_hDSC, CAM_X_ECALTIME, 1, 1, ref dTmp, 8);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_X_ECALTIME: 0x" + uiStat.ToString("x").ToUpper();
            }

			// Replaces the 0 that SetDefaults wrote for CAM_L_ECALTERMS with 3, written alongside
			// the offset, slope and quadratic terms that follow.
			iTmp = 3;
            sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECALTERMS, 1, 1, ref iTmp, 4);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = szMessage + newLine + "Error setting CAM_L_ECALTERMS: 0x" + uiStat.ToString("x").ToUpper();
            }

            // Record fields are passed by reference directly. This is possible because stData
            // itself arrives by ref.
            sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECOFFSET, 1, 1, ref stData.fEZero, 4);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_ECOFFSET: 0x" + uiStat.ToString("x").ToUpper();
            }

            sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECSLOPE, 1, 1, ref stData.fEGain, 4);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_ECSLOPE: 0x" + uiStat.ToString("x").ToUpper();
            }

            sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECQUAD, 1, 1, ref stData.fEQuad, 4);
            if (sts != 0)
            {
                uiStat = SadStat(m_hDSC, sts);
                szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_ECQUAD: 0x" + uiStat.ToString("x").ToUpper();
            }

            try
            {
                // The shape calibration time is written before the FWHM pair that is chosen next.
                dTmp = C_TimeToXdate(stData.stShapeCalTime);
                sts = Win32.SadPutParamDouble(m_hDSC, CAM_X_SCALTIME, 1, 1, ref dTmp, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_X_SCALTIME: 0x" + uiStat.ToString("x").ToUpper();
                }

                // The cases below choose, in order, the FWHM offset and slope to write. Every case
                // leaves lFWtype at 0, the square-root form, so the record itself is updated to
                // match what is written.
                Single fFWZero;
                Single fFWSlope;

                // Type 1 with no slope falls back to offset 1.0 and slope 0.03, the same values
                // SetDefaults writes when bNaI is false.
                if (stData.lFWtype == 1 && stData.fFWSlope == 0.0)
                {
					stData.lFWtype = 0;
					fFWZero = 1.0f;
					fFWSlope = 0.03f;
				}
				else if (stData.lFWtype == 1 && stData.fFWSlope != 0.0)
				{
					// Recalculate as a square root fit over the standard energies
					StandardEnergies stdNRGys = new StandardEnergies();

					// num_entries sizes the work arrays. m counts how many leading standard
					// energies were accepted and is the point count the fit uses. npoly = 2 asks
					// for two coefficients, an offset and a square-root slope.
					Int32 num_entries = stdNRGys.Energy.Length;
					Int32 m = 0;              //number of entries in fitted array
					Int32 npoly = 2;
                    Int32 iflag = 0;

					Double[] x = new Double[num_entries];
					Double[] y = new Double[num_entries];
					Double[] w = new Double[num_entries];
					Double[] res = new Double[npoly];

					// chnnl receives Utils.ChannelToEnergy for channel nChannels and is compared
					// against standard energies. The loop below therefore stops at the first
					// standard energy at or above it, and only energies before that one are
					// fitted.
					Double chnnl = Utils.ChannelToEnergy(stData, stData.nChannels);

					for (Int32 i = 0; i < num_entries; i++ ) 
					{
						Single Altten = stdNRGys.Energy[i];
						if (Altten >= chnnl) 
						{
							break;
						}
						Double Entry =  Utils.EnergyToChannel (stData, Altten );  

						// fFWPower is the exponent of the record's own FWHM curve, evaluated at
						// each energy's channel and then converted to energy by fEGain. With power
						// 0.5, offset 1, slope 0.1, no quadratic or cubic term and channel 400,
						// the width is 1 + 0.1 × 20 = 3 channels, or 1.5 at gain 0.5.
						Double dTmp35 = stData.fFWPower;
						x[i] = Math.Sqrt(Altten);
						y[i] = stData.fFWZero  + 
							   stData.fFWSlope * Math.Pow(Entry, dTmp35)  + 
							   stData.fFWQuad  * Math.Pow(Entry, 2*dTmp35) + 
							   stData.fFWCubic * Math.Pow(Entry, 3*dTmp35);
						y[i] = y[i] * stData.fEGain;
						w[i] = (double) 1.0;
						m = i+1;
					}

					Double tmp;
				
					// The fit uses unit weights on the first m points. res[0] is written as the
					// offset and res[1] as the slope.
					POLYFIT.FIT (x, y, w, m, npoly, iflag, res, out tmp);

					stData.lFWtype = 0;
					fFWZero = (Single) res[0]; 
					fFWSlope = (Single) res[1]; 
				}
				else if (stData.lFWtype == 0 && stData.fFWSlope != 0f)
				{
					// A type-0 record with a non-zero slope already holds a square-root curve, so
					// it is written unchanged.
					fFWZero = stData.fFWZero;
					fFWSlope = stData.fFWSlope;
				}
                else if (stData.nFWpts < 2)
                {
                    stData.lFWtype = 0;
                    fFWZero = 1;
                    fFWSlope = 0.03f;
                }
                else if (stData.nFWpts == 2)
                {
                    stData.lFWtype = 0;
                    // Two points give an exact line in √E. For example, E = 100 and 400 with
                    // widths 2 and 3 channels at gain 0.5 are 1.0 and 1.5 in energy. The slope is
                    // 0.5 / (20 − 10) = 0.05 and the offset is 1.0 − 0.05 × 10 = 0.5. Equal
                    // energies give a zero divisor, which yields infinity or NaN in float
                    // arithmetic.
                    fFWSlope = (stData.fFWHMc[1] - stData.fFWHMc[0]);
                    fFWSlope *= stData.fEGain;
                    fFWSlope /= ((Single)Math.Sqrt(stData.fEnergy[1]) - (Single)Math.Sqrt(stData.fEnergy[0]));
                    fFWZero = (stData.fFWHMc[0] * stData.fEGain) - (fFWSlope * (Single)Math.Sqrt(stData.fEnergy[0]));
                }
                else
                {
                    // Three or more points are least-squares fitted with FWHM in energy units
                    // against √E, all weighted 1.
                    Double[] res = new Double[8];
                    Double[] x = new Double[stData.nFWpts];
                    Double[] y = new Double[stData.nFWpts];
                    Double[] w = new Double[stData.nFWpts];
                    Double sigma;
                    for (int i = 0; i < stData.nFWpts; ++i)
                    {
                        x[i] = Math.Sqrt(stData.fEnergy[i]);
                        y[i] = stData.fFWHMc[i] * stData.fEGain;
                        w[i] = (double)1.0;
                    }

                    Int32 npts = stData.nFWpts;
                    Int32 npoly = 2;
                    Int32 iflag = 0;

                    POLYFIT.FIT(x, y, w, npts, npoly, iflag, res, out sigma);

                    stData.lFWtype = 0;
                    fFWZero = (float)res[0];
                    fFWSlope = (float)res[1];

                    // This line is appended even on success, so a write with three or more
                    // calibration points always returns a non-empty message.
                    szMessage = szMessage + newLine + "Points: " + stData.nFWpts
                        + "  FWoffset: " + fFWZero 
                        + "  FWslope: " + fFWSlope;
                }

                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMOFF, 1, 1, ref fFWZero, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_FWHMOFF: 0x" + uiStat.ToString("x").ToUpper();
                }

                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMSLOPE, 1, 1, ref fFWSlope, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_FWHMSLOPE: 0x" + uiStat.ToString("x").ToUpper();
                }
           }
           catch (Exception e)
           {
               return (szMessage + "\n" + e.Message);
           }

            try
            {
                Byte[] TMP = new Byte[CAM_N_STITLE];
                Strcpy(TMP, stData.szSampleTitle);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_STITLE, 0, 0, TMP, (UInt16)CAM_N_STITLE);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_STITLE: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_SDESC1];
                Strcpy(TMP, stData.szSampleDesc1);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_SDESC1, 0, 0, TMP, (UInt16)CAM_N_SDESC1);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_SDESC1: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_SDESC2];
                Strcpy(TMP, stData.szSampleDesc2);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_SDESC2, 0, 0, TMP, (UInt16)CAM_N_SDESC2);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_SDESC2: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_SDESC3];
                Strcpy(TMP, stData.szSampleDesc3);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_SDESC3, 0, 0, TMP, (UInt16)CAM_N_SDESC3);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_SDESC3: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_SDESC4];
                Strcpy(TMP, stData.szSampleDesc4);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_SDESC4, 0, 0, TMP, (UInt16)CAM_N_SDESC4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_SDESC4: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_SIDENT];
                Strcpy(TMP, stData.szSampleIdent);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_SIDENT, 0, 0, TMP, (UInt16)CAM_N_SIDENT);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_SIDENT: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_STYPE];
                Strcpy(TMP, stData.szSampleType);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_STYPE, 0, 0, TMP, (UInt16)CAM_N_STYPE);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_STYPE: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_SGEOMTRY];
                Strcpy(TMP, stData.szSampleGeometry);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_SGEOMTRY, 0, 0, TMP, (UInt16)CAM_N_SGEOMTRY);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_SGEOMTRY: 0x" + uiStat.ToString("x").ToUpper();
                }

                dTmp = C_TimeToXdate(stData.stSampleStartTime);
                sts = Win32.SadPutParamDouble(m_hDSC, CAM_X_SDEPOSIT, 0, 0, ref dTmp, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_X_SDEPOSIT: 0x" + uiStat.ToString("x").ToUpper();
                }

                dTmp = C_TimeToXdate(stData.stSampleStopTime);
                sts = Win32.SadPutParamDouble(m_hDSC, CAM_X_STIME, 0, 0, ref dTmp, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_X_STIME: 0x" + uiStat.ToString("x").ToUpper();
                }

                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_SQUANT, 1, 1, ref stData.fSampleWeight, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_SQUANT: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_SUNITS];
                Strcpy(TMP, stData.szSampleUnits);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_SUNITS, 1, 1, TMP, (UInt16)CAM_N_SUNITS);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_SUNITS: 0x" + uiStat.ToString("x").ToUpper();
                }

                dTmp = C_TimeToXdate(stData.stEffCalTime);
                sts = Win32.SadPutParamDouble(m_hDSC, CAM_X_DCALTIME, 1, 1, ref dTmp, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_X_DCALTIME: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_GEOMETRY];
                Strcpy(TMP, stData.szGeometryDesc);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_GEOMETRY, 1, 1, TMP, (UInt16)CAM_N_GEOMETRY);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_GEOMETRY: 0x" + uiStat.ToString("x").ToUpper();
                }

                TMP = new Byte[CAM_N_DETECTOR];
                Strcpy(TMP, stData.szDetectorDesc);
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_DETECTOR, 1, 1, TMP, (UInt16)CAM_N_DETECTOR);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_T_DETECTOR: 0x" + uiStat.ToString("x").ToUpper();
                }
            }
            catch (Exception e)
            {
                return (szMessage + "\n" + e.Message);
            }

            try
            {
                // The ln-energy and ln-efficiency arrays hold one entry per stored efficiency
                // pair. fLowCoef and fHighCoef collect the coefficients that are finally written.
                Double[] dCoef = new Double[8];
                Double[] lnEnergy = new Double[stData.nEffprs];
                Double[] lnEff = new Double[stData.nEffprs];
                Double[] weight = new Double[stData.nEffprs];
                Single[] fLowCoef = new Single[7];
                Single[] fHighCoef = new Single[10];
                // These starting values are written unchanged when none of the three cases below
                // applies: crossover 1, both degrees 0 and every coefficient zero.
                Single fKnee = 1f;
                Int32 iDegreeLow = 0;
                Int32 iDegreeHigh = 0;
                Int32 nLow = 0;

                for (int i = 0; i < stData.nEffprs; ++i)
                {
                    Single[] Tmp = new Single[4];

                    Tmp[0] = stData.fEffEnergy[i];
                    Tmp[1] = stData.fEfficiency[i];
                    Tmp[2] = 0.0f;
                    // Each pair is written with a third value of 0 and a fourth of 5 % of the
                    // efficiency, so 0.02 gets 0.001.
                    Tmp[3] = stData.fEfficiency[i] * 0.05f;

                    // Type 18 entries are written as record 1, entry i + 1, the same addressing
                    // Read_CAM reads them with.
                    sts = Win32.SadPutStruct(m_hDSC, 18, 1, (UInt16)(i + 1), Tmp, 16);
                    if (sts != 0)
                    {
                        uiStat = SadStat(m_hDSC, sts);
                        szMessage = szMessage + newLine + "WriteCAM-W- Error writing energy-efficiency data: 0x" + uiStat.ToString("x").ToUpper();
                    }

                    // Math.Log of a zero energy or efficiency gives negative infinity, and of a
                    // negative value gives NaN. Either then enters the fit arrays.
                    lnEnergy[i] = Math.Log(stData.fEffEnergy[i]);
                    lnEff[i] = Math.Log(stData.fEfficiency[i]);
                    weight[i] = 1.0;
                }

                Int32 npts = stData.nEffprs;
                Int32 npoly = 5;
                Int32 iflag = 0;

                // An automatic fit needs more than four pairs and a high-energy degree of 0. Five
                // pairs qualify and four do not. The five coefficients come from a polynomial in
                // ln E fitted to ln efficiency.
                if (npts > 4 && stData.lEFFDegreeHigh == 0)
                {
                    Double chiSqr;
                    POLYFIT.FIT(lnEnergy, lnEff, weight, npts, npoly, iflag, dCoef, out chiSqr);

                    // The debug dump rebuilds each fitted value as the sum of dCoef[j] × (ln E)^j,
                    // compares the exponentials with the measured efficiency, and sums the squared
                    // differences as MyChiSqr.
                    if (DEBUG_OUTPUT)
                    {
                        szMessage = " ";
                        for (int i = 0; i < npoly; ++i)
                        {
                            szMessage = szMessage + newLine + "dA[" + i.ToString() + "] = " + dCoef[i + 1].ToString();
                        }
                        szMessage = szMessage + newLine + "ChiSqr = " + chiSqr.ToString();
                        szMessage = szMessage + newLine + " ";

                        Double myChiSqr = 0.0;
                        Double[] yCalc = new Double[stData.nEffprs];
                        Double[] yDiff = new Double[stData.nEffprs];
                        szMessage = szMessage + newLine + "i   X[i]           Y[i]               Yc[i]             Y[i] - Yc[i]";
                        for (int i = 0; i < npts; ++i)
                        {
                            yCalc[i] = 0.0;
                            for (int j = 0; j < npoly; ++j)
                            {
                                yCalc[i] += dCoef[j] * Math.Pow(lnEnergy[i], j);
                            }
                            yDiff[i] = Math.Exp(lnEff[i]) - Math.Exp(yCalc[i]);
                            myChiSqr += yDiff[i] * yDiff[i];
                            szMessage = szMessage + i.ToString() + "   " + Math.Exp(lnEnergy[i]).ToString("0.0")
                                + "   " + Math.Exp(lnEff[i]).ToString() + "   " + Math.Exp(yCalc[i]).ToString()
                                + "   " + yDiff[i].ToString();
                        }
                        szMessage = szMessage + newLine + "MyChiSqr = " + myChiSqr.ToString();
                    }

                    fKnee = 1f;
                    iDegreeLow = 0;
                    // The fitted curve is written as a single high-energy equation of degree 4,
                    // with crossover 1 and low degree 0.
                    iDegreeHigh = 4;
                    for (int i = 0; i < npoly; ++i)
                    {
                        fHighCoef[i] = (Single)dCoef[i];
                    }
                }
                else if (stData.lEFFDegreeHigh >= 4 && stData.lEnergyUnits == 0)
                {
                    // Stored coefficients are copied as they are when the high degree is at least
                    // 4 and lEnergyUnits is 0, which is the state Read_CAM leaves. All six low and
                    // all ten high terms are carried over.
                    fKnee = stData.fEFFknee;
                    iDegreeLow = stData.lEFFDegreeLow;
                    iDegreeHigh = stData.lEFFDegreeHigh;
                    fLowCoef[0] = stData.fEff0Low;
                    fLowCoef[1] = stData.fEff1Low;
                    fLowCoef[2] = stData.fEff2Low;
                    fLowCoef[3] = stData.fEff3Low;
                    fLowCoef[4] = stData.fEff4Low;
                    fLowCoef[5] = stData.fEff5Low;
                    fHighCoef[0] = stData.fEff0High;
                    fHighCoef[1] = stData.fEff1High;
                    fHighCoef[2] = stData.fEff2High;
                    fHighCoef[3] = stData.fEff3High;
                    fHighCoef[4] = stData.fEff4High;
                    fHighCoef[5] = stData.fEff5High;
                    fHighCoef[6] = stData.fEff6High;
                    fHighCoef[7] = stData.fEff7High;
                    fHighCoef[8] = stData.fEff8High;
                    fHighCoef[9] = stData.fEff9High;
                }
                else if (stData.lEFFDegreeHigh == 5 && stData.lEnergyUnits == 1)
                {
                    // Refit the efficiency curve over the standard energies, split at the knee
                    StandardEnergies stdNRGys = new StandardEnergies();
                    // This case rebuilds a two-part curve with its crossover fixed at 120. It
                    // evaluates the stored six-term curve at each standard energy and fits a
                    // three-coefficient polynomial in ln E separately below and above the
                    // crossover.
                    fKnee = 120f;
                    npoly = 3;
                    iflag = 0;
                    npts = stdNRGys.Energy.Length;
                    Double[] x = new Double[npts];
                    Double[] y = new Double[npts];
                    Double[] w = new Double[npts];
                    Double[] res = new Double[npoly];
                    Double sigma = 0.0;

                    // With fKnee set to 120 just above, this test passes, so the low-energy fit is
                    // always attempted.
                    if (fKnee > 60f)
                    {
                        nLow = 0;
                        for (int i = 0; i < npts; ++i)
                        {
                            if (stdNRGys.Energy[i] > fKnee)
                            {
                                break;
                            }
                            try
                            {
                                // Energies are divided by 1000 before the stored curve is
                                // evaluated: 661.7 becomes 0.6617.
                                Double dE = stdNRGys.Energy[i] / 1000f;
                                x[nLow] = Math.Log(stdNRGys.Energy[i]);
                                // The stored curve is c0·e + c1 + c2/e + c3/e² + c4/e³ + c5/e⁴.
                                // Its value, the efficiency itself rather than its logarithm,
                                // becomes the fit target at ln E.
                                y[nLow] = stData.fEff0High * Math.Pow(dE, 1.0) + stData.fEff1High * Math.Pow(dE, 0.0)
                                        + stData.fEff2High * Math.Pow(dE, -1.0) + stData.fEff3High * Math.Pow(dE, -2.0)
                                        + stData.fEff4High * Math.Pow(dE, -3.0) + stData.fEff5High * Math.Pow(dE, -4.0);
                                w[nLow] = 1.0;
                                nLow++;
                            }
                            catch (Exception e)
                            {
                                return (szMessage + e.Message);
                            }
                        }
                        // The fit runs only when at least one energy was accepted. The low degree
                        // is then set to npoly − 1 = 2 and the three coefficients are copied into
                        // the low slots.
                        if (nLow > 0) POLYFIT.FIT(x, y, w, nLow, npoly, iflag, res, out sigma);
                        iDegreeLow = npoly - 1;
                        for (int i = 0; i < npoly; ++i)
                        {
                            fLowCoef[i] = (Single)res[i];
                        }
                    }

                    // The high-side loop skips energies below the crossover rather than stopping.
                    // An energy exactly equal to 120 therefore falls in both the low and the high
                    // point sets.
                    npts = 0;
                    for (int i = 0; i < stdNRGys.Energy.Length; ++i)
                    {
                        if (stdNRGys.Energy[i] < fKnee)
                        {
                            continue;
                        }
                        try
                        {
                            Double dE = stdNRGys.Energy[i] / 1000f;
                            x[npts] = Math.Log(stdNRGys.Energy[i]);
                            y[npts] = stData.fEff0High * Math.Pow(dE, 1.0) + stData.fEff1High * Math.Pow(dE, 0.0)
                                    + stData.fEff2High * Math.Pow(dE, -1.0) + stData.fEff3High * Math.Pow(dE, -2.0)
                                    + stData.fEff4High * Math.Pow(dE, -3.0) + stData.fEff5High * Math.Pow(dE, -4.0);
                            w[npts] = 1.0;
                            npts++;
                        }
                        catch (Exception e)
                        {
                            return (szMessage + e.Message);
                        }
                    }
                    // The high fit reuses the same arrays from index 0. Its three coefficients go
                    // to the first three high slots, with degree 2.
                    if (npts > 0) POLYFIT.FIT(x, y, w, npts, npoly, iflag, res, out sigma);
                    iDegreeHigh = npoly - 1;
                    for (int i = 0; i < npoly; ++i)
                    {
                        fHighCoef[i] = (Single)res[i];
                    }
                }

                // The crossover, the degrees and all sixteen coefficient slots are written
                // whichever case ran. Slots a case did not fill are written as zero.
                float fTmp360 = fKnee;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_CROSSOVER, 1, 1, ref fTmp360, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_CROSSOVER: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Low Degree
                Int32 iTmp360 = iDegreeLow;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_DLDEGREE, 1, 1, ref iTmp360, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_L_DLDEGREE: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Six low-energy factors are written from fLowCoef[0..5]. The seventh slot of
                // fLowCoef is never written to the file.
                fTmp360 = fLowCoef[0];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC1, 1, 1, ref fTmp360, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC1: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp360 = fLowCoef[1];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC2, 1, 1, ref fTmp360, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC2: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp360 = fLowCoef[2];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC3, 1, 1, ref fTmp360, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC3: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp360 = fLowCoef[3];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC4, 1, 1, ref fTmp360, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC4: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp360 = fLowCoef[4];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC5, 1, 1, ref fTmp360, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC5: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp360 = fLowCoef[5];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC6, 1, 1, ref fTmp360, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC6: 0x" + uiStat.ToString("x").ToUpper();
                }

                // High Degree
                Int32 iTmp362 = iDegreeHigh;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_DHDEGREE, 1, 1, ref iTmp362, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_L_DHDEGREE: 0x" + uiStat.ToString("x").ToUpper();
                }

                // The ten high-energy factors are written from fHighCoef[0..9] to CAM_F_DHCALFAC1
                // to 10, mirroring the order Read_CAM reads them in.
                float fTmp362 = fHighCoef[0];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC1, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC1: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp362 = fHighCoef[1];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC2, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC2: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp362 = fHighCoef[2];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC3, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC3: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp362 = fHighCoef[3];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC4, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC4: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp362 = fHighCoef[4];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC5, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC5: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp362 = fHighCoef[5];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC6, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC6: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp362 = fHighCoef[6];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC7, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC7: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp362 = fHighCoef[7];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC8, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC8: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp362 = fHighCoef[8];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC9, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC9: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp362 = fHighCoef[9];
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC10, 1, 1, ref fTmp362, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC10: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Both range ends are set five channels below the channel count, replacing the
                // 65535 presets: 4096 channels give 4091.
                iTmp360 = (Int32)stData.nChannels - 5;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_PAEND, 1, 1, ref iTmp360, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing CAM_L_PAEND: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp360 = (Int32)stData.nChannels - 5;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_PEAKEND, 1, 1, ref iTmp360, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing CAM_L_PEAKEND: 0x" + uiStat.ToString("x").ToUpper();
                }
            }
            catch (Exception e)
            {
                return (szMessage + "\n" + e.Message);
            }

            try
            {
                for (int i = 0; i < stData.nFWpts; ++i)
                {
                    Single[] Tmp = new Single[5];

                    Tmp[0] = stData.fEnergy[i];
                    Tmp[1] = stData.fCentroid[i];
                    // Each calibration point is written as energy, centroid, the constant 0.02,
                    // the FWHM converted back to energy units and 0. Multiplying by fEGain undoes
                    // Read_CAM's division: 3 channels at 0.5 per channel is written as 1.5.
                    Tmp[2] = (Single)0.02f;
                    Tmp[3] = stData.fFWHMc[i] * stData.fEGain;
                    Tmp[4] = (Single)0.0f;

                    // Type 16 entries are written as record i + 1, entry 1, matching Read_CAM's
                    // addressing.
                    sts = Win32.SadPutStruct(m_hDSC, 16, (UInt16)(i + 1), 1, Tmp, 20);
                    if (sts != 0)
                    {
                        uiStat = SadStat(m_hDSC, sts);
                        szMessage = szMessage + newLine + "WriteCAM-W- Error writing energy-centroid-FWHM calibration data: 0x" + uiStat.ToString("x");
                    }
                }

            }
            catch (Exception e)
            {
                return (szMessage + "\n" + e.Message);
            }

            try
            {
                // Write the spectrum
                Int32[] tmpConversionArray = new Int32[128];

                // The spectrum is written in 128-channel blocks counted by integer division, as in
                // Read_CAM. 4096 channels make 32 blocks starting at channels 1, 129, 257 and so
                // on.
                for (int j = 0; j < stData.nChannels / 128; j++)
                {
                    Int32 dwTmp3 = j * 128;

                    for (int k = 0; k < 128; k++)
                    {
                        // Each value is cast to Int32 into a reused block buffer before the native
                        // call receives it.
                        tmpConversionArray[k] = (Int32)stData.specData[dwTmp3 + k];
                    }

                    sts = Win32.SadPutSpectrum(m_hDSC, (UInt16)(dwTmp3 + 1), 128, tmpConversionArray);
                    if (sts != 0)
                    {
                        uiStat = SadStat(m_hDSC, sts);
                        szMessage = szMessage + newLine + "WriteCAM-W- Error writing spectrum data: 0x" + uiStat.ToString("x");
                    }
                }

            }
            catch (Exception e)
            {
                return (szMessage + "\n" + e.Message);
            }

            try
            {
                // Pending changes are flushed before the data source is closed and the context
                // deleted. Each step reports its own failure and does not stop the next.
                sts = Win32.SadFlush(m_hDSC);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error saving changes to the new configuration: 0x" + uiStat.ToString("x");
                }

                sts = Win32.SadCloseDataSource(m_hDSC);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error closing the DataSource: 0x" + uiStat.ToString("x");
                }

                sts = Win32.SadDeleteDSC(m_hDSC);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "WriteCAM-W- Error deleting the DSC: 0x" + uiStat.ToString("x");
                }
            }
            catch (Exception e)
            {
                return (szMessage + "\n" + e.Message);
            }

            return (szMessage);
        }

        /// <summary>
        /// Writes a fixed set of analysis and layout presets into the open context and returns the
        /// warnings it gathered. bNaI picks between two preset sets for the FWHM, tolerance,
        /// sensitivity and window values; Write_CAM passes false. Write_CAM overwrites several of
        /// these afterwards, so the call must come first.
        /// </summary>
        private static String SetDefaults(int m_hDSC,Boolean bNaI)
        {
            short sts;
            Int32 iTmp;
            uint uiStat;
            Byte[] szTmp;
            float fTmp;

            string szMessage = String.Empty;
            try
            {
                // Four bytes per channel match the Int32 blocks Write_CAM sends. A single row and
                // a single group describe a one-dimensional spectrum layout.
                iTmp = 4;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_BYTES, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing BYTES: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_ROWS, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ROWS: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_GROUPS, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing GROUPS: 0x" + uiStat.ToString("x").ToUpper();
                }

                // The energy-calibration flag values are all set to 1 here. CAM_L_ECFT2CAL is not
                // written.
                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECFENCAL, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ECFENCAL: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECFFWCAL, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ECFFWCAL: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECFT1CAL, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ECFT1CAL: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Write_CAM later replaces this 0 with 3.
                iTmp = 0;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECALTERMS, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ECALTERMS: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 10;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_ITERATIONS, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ITERATIONS: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_PEAKSTART, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PEAKSTART: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_PASTART, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PASTART: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 19;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_MSCHANS, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing MSCHANS: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 2;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_NBACKTERMS, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing NBACKTERMS: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_PRGAINSHFT, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PRGAINSHFT: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 10;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_MAXGAINPASS, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing MAXGAINPASS: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_NSIGMA, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing NSIGMA: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_SHOWROIS, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing SHOWROIS: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_DOUNKSRCH, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing DOUNKSRCH: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_CURSORCH, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing CURSORCH: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_RPTFSCREEN, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing RPTFSCREEN: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_RPTFNEWFILE, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing RPTFNEWFILE: 0x" + uiStat.ToString("x").ToUpper();
                }

                // 65535 fills both range ends until Write_CAM replaces them with nChannels − 5.
                iTmp = 65535;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_PEAKEND, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PEAKEND: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 65535;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_PAEND, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PAEND: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 50;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMCONST, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing FWHMCONST: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Write_CAM later replaces this 1 with the record's fSampleWeight.
                fTmp = 1;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_SQUANT, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing SQUANT: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 3;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_SENSITVTY, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing SENSITVTY: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 4;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_CHISENSITVTY, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing CHISENSITVTY: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 4;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_RSENSITVTY, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing RSENSITVTY: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 1.75f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_SECSENS, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing SECSENS: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 1;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_SUMSENSITVTY, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing SUMSENSITVTY: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 1;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_SQUANTMULT, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing SQUANTMULT: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 0.3f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_OVERWIND1, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing OVERWIND1: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 0.3f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_OVERWIND2, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing OVERWIND2: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 2.5f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_REJMDASIG, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing REJMDASIG: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 3;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_REJMDACONST, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing REJMDACONST: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 6;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_UNIDCONST, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing UNIDCONST: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 8;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_HALFLIFERAT, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing HALFLIFERAT: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 75;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_ABUNDANLIM, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ABUNDANLIM: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 3;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_WTMLIMIT, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing WTMLIMIT: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 3;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_VPWIDTH, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing VPWIDTH: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 5;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_MDACONFID, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing MDACONFID: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 1;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_ACTIVMULT, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ACTIVMULT: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 0.3f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_CONFID, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing CONFID: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 1;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_SIGMA, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing SIGMA: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 2.71f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_MDAADDCONST, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing MDAADDCONST: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 3.29f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_MDAMULTCONST, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing MDAMULTCONST: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Strcpy fills the fixed field and keeps its last byte zero. "PHA " is four
                // characters in a five-byte field, and "Derived" further down is seven characters
                // in an eight-byte field, each leaving exactly one terminating zero.
                szTmp = new Byte[CAM_N_ACQMOD];
                Strcpy(szTmp, "PHA ");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_ACQMOD, 1, 1, szTmp, (UInt16)CAM_N_ACQMOD);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ACQMOD: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_ECALTYPE];
                Strcpy(szTmp, "POLY");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_ECALTYPE, 1, 1, szTmp, (UInt16)CAM_N_ECALTYPE);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ECALTYPE: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Write_CAM later replaces "Unit" with the record's szSampleUnits.
                szTmp = new Byte[CAM_N_SUNITS];
                Strcpy(szTmp, "Unit");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_SUNITS, 1, 1, szTmp, (UInt16)CAM_N_SUNITS);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing SUNITS: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_ROIPSTYP];
                Strcpy(szTmp, "Net");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_ROIPSTYP, 1, 1, szTmp, (UInt16)CAM_N_ROIPSTYP);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ROIPSTYP: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_GAINSHIFT];
                Strcpy(szTmp, "AUTO");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_GAINSHIFT, 1, 1, szTmp, (UInt16)CAM_N_GAINSHIFT);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing GAINSHIFT: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_WEIGHTING];
                Strcpy(szTmp, "Derived");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_WEIGHTING, 1, 1, szTmp, (UInt16)CAM_N_WEIGHTING);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing WEIGHTING: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_ACTIVUNITS];
                Strcpy(szTmp, "uCi");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_ACTIVUNITS, 1, 1, szTmp, (UInt16)CAM_N_ACTIVUNITS);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ACTIVUNITS: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 2;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_PRFWHMPKLEFT, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PRFWHMPKLEFT: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 2;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_PRFWHMPKRGHT, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PRFWHMPKRGHT: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 5;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_PRFWHMPKMULT, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PRFWHMPKMULT: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 3;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_UNIDREJ, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing UNIDREJ: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = 0.5f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_DCSAMPDIST, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing DCSAMPDIST: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 4;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_BACKGNDCHNS, 1, 1, ref iTmp, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing BACKGNDCHNS: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 4;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_PRNBKCHN, 1, 1, ref iTmp, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PRNBKCHN: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 0;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_USEAVRG, 1, 1, ref iTmp, 8);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing USEAVRG: 0x" + uiStat.ToString("x").ToUpper();
                }

                // These FWHM values and the unit energy slope are overwritten by Write_CAM with
                // the record's slope and its chosen FWHM pair.
                fTmp = 1.0f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECSLOPE, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ECSLOPE: 0x" + uiStat.ToString("x").ToUpper();
                }

                // With bNaI false, the FWHM preset is offset 1 and slope 0.03, the same fallback
                // Write_CAM uses when no curve or points exist. With bNaI true, it is offset −7
                // and slope 2.0.
                fTmp = bNaI ? -7 : 1;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMOFF, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing FWHMOFF: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 2.0f : 0.03f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMSLOPE, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing FWHMSLOPE: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Each conditional below gives the bNaI value first and the other value second.
                // For example, CAM_F_ECALTOL becomes 30 when bNaI is true and 1.5 when it is
                // false.
                fTmp = bNaI ? 30f : 1.5f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECALTOL, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ECACTOL: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 0.75f : 1.5f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_VARECALTOL, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing VARECALTOL: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 35 : 10;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_GSENSITVTY, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing GSENSITVTY: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 1.0f : 2.5f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_AREAWIND1, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing AREAWIND1: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 1.5f : 3.0f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_AREAWIND2, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing AREAWIND2: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 1.5f : 3.0f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_INTFWIND1, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing INTFWIND1: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 2.5f : 4.0f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_INTFWIND2, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing INTFWIND2: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 1.0f : 0.0f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_BACKREJ, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing BACKREJ: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 1.0f : 0.0f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_VARREJ, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing VARREJ: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 0.005f : 0.0001f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_GAINREJ, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing GAINREJ: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 0.5f : 1.5f;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_UNIDETOL, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing UNIDETOL: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 20 : 1;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_TOLERANCE, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing TOLERANCE: 0x" + uiStat.ToString("x").ToUpper();
                }

                fTmp = bNaI ? 0.5f : 1;
                sts = Win32.SadPutParamSingle(m_hDSC, CAM_F_VARTOLERANCE, 1, 1, ref fTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing VARTOLERANCE: 0x" + uiStat.ToString("x").ToUpper();
                }

                // Both library name fields get the same "STDLIB.NLB" text, ten characters in a
                // 97-byte field.
                szTmp = new Byte[CAM_N_EXPLIB];
                Strcpy(szTmp, "STDLIB.NLB");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_EXPLIB, 1, 1, szTmp, (UInt16)CAM_N_EXPLIB);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing EXPLIB: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_PEAKLIB];
                Strcpy(szTmp, "STDLIB.NLB");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_PEAKLIB, 1, 1, szTmp, (UInt16)CAM_N_PEAKLIB);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PEAKLIB: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_REPTEMPLATE];
                Strcpy(szTmp, "ANALYSIS.TPL");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_REPTEMPLATE, 1, 1, szTmp, (UInt16)CAM_N_REPTEMPLATE);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing REPTEMPLATE: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_ECALUNITS];
                Strcpy(szTmp, "keV");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_ECALUNITS, 1, 1, szTmp, (UInt16)CAM_N_ECALUNITS);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ECALUNITS: 0x" + uiStat.ToString("x").ToUpper();
                }

                // "SQRT" as the FWHM type agrees with the square-root offset and slope that
                // Write_CAM always writes.
                szTmp = new Byte[CAM_N_FWCALTYPE];
                Strcpy(szTmp, "SQRT");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_FWCALTYPE, 1, 1, szTmp, (UInt16)CAM_N_FWCALTYPE);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing FWCALTYPE: 0x" + uiStat.ToString("x").ToUpper();
                }

                // "DUAL" is written together with the separate low and high coefficient sets and
                // the crossover that Write_CAM stores.
                szTmp = new Byte[CAM_N_EFFTYPE];
                Strcpy(szTmp, "DUAL");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_EFFTYPE, 1, 1, szTmp, (UInt16)CAM_N_EFFTYPE);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing EFFTYPE: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_ROIPSBTYP];
                Strcpy(szTmp, "STEP");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_ROIPSBTYP, 1, 1, szTmp, (UInt16)CAM_N_ROIPSBTYP);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing ROIPSBTYP: 0x" + uiStat.ToString("x").ToUpper();
                }

                szTmp = new Byte[CAM_N_RPTSECTNAME];
                Strcpy(szTmp, "HEADER");
                sts = Win32.SadPutParamBytes(m_hDSC, CAM_T_RPTSECTNAME, 1, 1, szTmp, (UInt16)CAM_N_RPTSECTNAME);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing RPTSECTNAME: 0x" + uiStat.ToString("x").ToUpper();
                }

                iTmp = 1;
                sts = Win32.SadPutParamInt32(m_hDSC, CAM_L_PRUSEVBKCHN, 1, 1, ref iTmp, 4);
                if (sts != 0)
                {
                    uiStat = SadStat(m_hDSC, sts);
                    szMessage = szMessage + newLine + "SetDefPs-W- Error writing PRUSEVBKCHN: 0x" + uiStat.ToString("x").ToUpper();
                }

            }
            catch (Exception e)
            {
                return (szMessage + "\n" + e.Message);
            }

            // The message is empty when every preset was written. A thrown exception instead
            // returns the warnings gathered so far plus its text.
            return (szMessage);
        }

		/// <summary>
		/// Copies a string into a zero-filled byte buffer, leaving room for the terminating null.
		/// </summary>
        private static void Strcpy(byte[] szParam, string parameter)
        {
            // A null parameter throws NullReferenceException when its Length is read.
            char[] uleft = new char[parameter.Length];
            uleft = parameter.ToCharArray(0, parameter.Length);

            // Clearing first means every byte after the copied text is zero, whatever the buffer
            // held before.
            Array.Clear(szParam, 0, szParam.Length);

            // At most Length − 1 characters are copied, so the last byte stays zero. "STDLIB.NLB"
            // fills 10 of 97 bytes, while a 70-character title in a 65-byte field keeps only its
            // first 64 characters.
            for (int i = 0; i < Math.Min(szParam.Length - 1, parameter.Length); i++)
            {
                // Convert.ToByte(char) throws OverflowException for a character above 255.
                // Characters from 128 to 255 are stored as their code value unchanged.
                szParam[i] = Convert.ToByte(uleft[i]);
            }
        }
    }

}
