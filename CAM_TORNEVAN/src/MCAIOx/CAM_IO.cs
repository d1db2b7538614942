/*
 * Reads and writes spectrum files through native CAM library calls reached via the Win32 and spLib
 * wrappers, moving values between file parameters and an in-memory ST_DATA record. Read_CAMfile
 * calls Read_CAM, which creates a context in the shared m_hDSC handle, opens the file, reads
 * counts, times, calibrations and sample text, dumps any certificate or nuclide-library records to
 * text files, then closes the source and deletes the context. Write_CAM opens or creates the file
 * the same way and lets SetDefaults seed a fixed parameter set. It then overwrites part of that
 * set from ST_DATA, refits width and efficiency curves where needed, and flushes. A failed
 * parameter call only adds a warning line to the message; an exception ends the call.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace MCAIOx
{
    /// <summary>
    /// Static-only holder for the parameter numbers, bit masks and buffer sizes the native calls
    /// expect, plus the read, write, defaults and conversion routines. Every routine that talks to
    /// the library goes through the one static handle m_hDSC. Each create call replaces the handle
    /// stored there, and each method releases it with SadDeleteDSC when it finishes normally.
    /// </summary>
    class CAM_IO
    {
        /// <summary>
        /// Separator placed before every warning appended to a message, so each failed call reads
        /// as its own line. Exception handlers add it together with a literal "\n", which sets
        /// exception text off by two line breaks.
        /// </summary>
        static string newLine = Environment.NewLine;
        const bool DEBUG_OUTPUT = false;
        const bool READ_LIBRARY = true;

        // Worksheet types
        public const uint WST_EnergyCal = 0x0010;	// Energy calibration
        /// <summary>
        /// Worksheet type numbers are passed as the structure selector to SadGetStruct and
        /// SadPutStruct. WST_EFEntry addresses the efficiency point table and WST_EnergyCal the
        /// energy, centroid and width point table. Both tables are read and written with fixed
        /// float layouts of 16 and 20 bytes.
        /// </summary>
        public const uint WST_ShapeCal = 0x0011;	// Shape calibration
        public const uint WST_EFEntry = 0x0012;	// Efficiency calibration

        public const uint CAM_CTYP_ACQD = 0xFFFFFFFF;	// Disabled classification type

        public const uint CAM_CAP_GSPEC = 0x00000001;	// G Spec (HPGe, GHP, GMX)

        /// <summary>
        /// Classification codes are passed to SadClassCount to find how many records a file holds
        /// in the certificate, nuclide and nuclide-line groups. Records are then numbered 1 to that
        /// count and supplied as the record argument of the per-record parameter reads. A count of
        /// 0 skips the matching text dump entirely.
        /// </summary>
        public const ushort
          CAM_CLS_NUCL = 0x2007,	// Nuclide classification class
          CAM_CLS_NLINES = 0x2008,	// Nuclide line classification Class
          CAM_CLS_CERTIF = 0x2009;	// G Calibration Certificate classification class

        /// <summary>
        /// Maximum text sizes include the terminating NUL. The read and write code allocates byte
        /// buffers of exactly these sizes, and strcpy always leaves the last byte zero, so a
        /// 17-byte field holds at most 16 characters and a 65-byte field at most 64. Buffers
        /// smaller than the library expects for a parameter would cut the stored text short.
        /// </summary>
        public const uint	// Attribute/Parameter numbers - maxima
          CAM_N_ACTIVUNITS = 17,	// Weighted activity units: 16 chars + NULL
        CAM_N_ACQMOD = 5,	// Acquisition mode: 4 chars + NULL
        CAM_N_DETECTOR = 17,	// Detector description: 16 chars + NULL
        CAM_N_ECALTYPE = 9,	// Energy calibration polynomial type: 8 chars + NULL
        CAM_N_ECALUNITS = 17,	// Energy cal units: 16 chars + NULL
        CAM_N_EFFTYPE = 9,	// Efficiency calibration polynomial type: 8 chars + NULL
        CAM_N_EXPLIB = 97,	// Library filename: 96 chars + NULL
        CAM_N_FWCALTYPE = 9,	// Full Width curve type
        CAM_N_GAINSHIFT = 5,	// Gain shift: 4 chars + NULL
        CAM_N_GEOMETRY = 17,	// Detector geometry name: 16 chars + NULL
        CAM_N_NCLDAUGHT = 9,	// Name of the daughter: 8 chars + NULL
        CAM_N_NCLHLFUNITS = 3,	// One-character half life units + NULL
        CAM_N_NCLNAME = 9,	// Nuclide name: 8 chars + NULL
        CAM_N_NCLPARENT = 9,	// Parent name: 8 chars + NULL
        CAM_N_PEAKLIB = 97,	// Library filename: 96 chars + NULL
        CAM_N_REPTEMPLATE = 97,	// Report template filename: 96 chars + NULL
        CAM_N_ROIPSBTYP = 7,	// Net Counts Baseline Option: 6 chars + NULL
        CAM_N_ROIPSTYP = 6,	// Type of net area calculation: 5 chars + NULL
        CAM_N_RPTSECTNAME = 17,	// Name of the report section: 16 chars + NULL
        CAM_N_SDESC1 = 65,	// First free-text description line: 64 chars + NULL
        CAM_N_SDESC2 = 65,	// Second free-text description line: 64 chars + NULL
        CAM_N_SDESC3 = 65,	// Third free-text description line: 64 chars + NULL
        CAM_N_SDESC4 = 65,	// Fourth free-text description line: 64 chars + NULL
        CAM_N_SGEOMTRY = 17,	// Sample geometry
        CAM_N_SIDENT = 17,	// Sample ID: 16 chars + NULL
        CAM_N_STITLE = 65,	// Sample title: 64 chars + NULL
        CAM_N_STYPE = 17,	// Sample Type: 16 chars + NULL
        CAM_N_SUNITS = 17,	// Sample units: 16 chars + NULL
        CAM_N_WEIGHTING = 8,	// Weighting: 7 chars + NULL

        // Attributes of nuclides library (any size) (not written to ACB_HEADER)
        CAM_N_NCLTITLE = 65,	// Nuclide library title for nuide library: 64 chars + NULL

        // Attributes of nuclide library lines
        CAM_N_NCLSBHDR = 17,	// Subject Header: 16 chars + NULL
        CAM_N_CTFASTMMATER = 65,	// Material
        CAM_N_CTFASTMMATRX = 33,	// Matrix: 32 chars + NULL
        CAM_N_CTFAUNITS = 5,	// Activity units: 4 chars + NULL
        CAM_N_CTFEUNITS = 5,	// Energy units: 4 chars + NULL
        CAM_N_CTFHLFUNITS = 3,	// One character half life + NULL
        CAM_N_CTFNAME = 65,	// Certificate Name
        CAM_N_CTFNUCL = 9;	// Nuclide name:  8 chars + NULL


        // Parameter mode numbers - CAM_T_ACQMOD
        public const uint
        // Multichannel Device Control parameters
        CAM_M_PMOD_LIVE = 0x00000001, 	/* Live time preset */
        CAM_M_PMOD_REAL = 0x00000002, 	/* Real time preset */
        CAM_M_PMOD_TOTAL = 0x00000004, 	/* Total counts Preset */
        CAM_M_PMOD_LEVEL = 0x00000008, 	/* Level stop */
        CAM_M_PMOD_SWEEP = 0x00000010, 	/* Sweeps per cycle */

        // Multichannel Analyzer peak search parameters
        CAM_M_PMOD_AREA = 0x00000020, 	/* Maximum search area */
        CAM_M_PMOD_PERR = 0x00000040;	/* Maximum permitted analysis area error */



        // Parameter numbers sorted by type - maxima
        public const uint
        // UINT32
        CAM_T_ACQMOD = 0x20000004,	// Acquisition mode
        CAM_L_BYTES = 0x20000006,	// Channel width in bytes
        CAM_L_CHANNELS = 0x20000007,	// Number of channels in sample spectrum
        CAM_L_ROWS = 0x20000008,	// Number of rows in acquisition
        CAM_L_GROUPS = 0x20000009,	// Number of groups in acquisition

        // Sample
        CAM_X_ASTIME = 0x20000015,	// Acquisition date-time
        CAM_X_EREAL = 0x20000016,	// True (elapsed) time
        CAM_X_ELIVE = 0x20000017,	// Live time

        // Energy calibration packet (defined as one multiplet)
        CAM_F_ECOFFSET = 0x20000020,	// Energy offset (zero) term
        CAM_F_ECSLOPE = 0x20000021,	// Energy slope (gain) term
        CAM_F_ECQUAD = 0x20000022,	// Energy calibration quadratic term
        CAM_T_ECALUNITS = 0x20000026,	// Energy calibration units
        CAM_X_ECALTIME = 0x20000046,	// Energy Calibration Date

        // Unweighted function curve (FWHM) calibration (read only for ACB)
        CAM_F_ECALCNV = 0x20000047,	// Unweighted calibration conversion factor
        CAM_F_FWHMOFF = 0x20000048,	// Unweighted full width curve offset (read only, assumes “full width” curve)
        CAM_F_FWHMSLOPE = 0x20000049,	// Unweighted full width curve slope (read only, assumes “full width” curve)
        CAM_F_FWHMCONST = 0x20000055,	// Unweighted full width curve constant (read only, assumes “full width” curve)
        CAM_L_BACKGNDCHNS = 0x20000059,	// Channel background length
        CAM_T_ECALTYPE = 0x20000061,	// Energy calibration polynomial type
        CAM_X_SCALTIME = 0x20000064,	// Shape Calibration Date
        CAM_T_FWCALTYPE = 0x2000006B,	// Full Width curve type
        CAM_L_ECALTERMS = 0x2000006C,	// Number of coefficients in energy calibration polynomial
        CAM_L_ECFENCAL = 0x200000B8,	// Last EXaminE used energy calibration flag
        CAM_L_ECFFWCAL = 0x200000B9,	// TMP flag for EXaminE shape calibration
        CAM_L_ECFT1CAL = 0x200000BA,	// TMP flag for TrueFWHM shape calibration
        CAM_L_ECFT2CAL = 0x200000BB,	// TMP flag for EXaminE shape calibration
        CAM_L_NEFFFLAGS = 0x201C0068,	// Efficiency calibration flags
        CAM_L_NEFFNMCORDER = 0x201C0067,	// High Energy Efficiency Curve Order; controls N&M
                                        /* for Ratio to Peak calculation */

        // Sample
        CAM_T_STITLE = 0x20010002,	// Sample title
        CAM_T_SIDENT = 0x20010003,	// Sample ID
        CAM_T_STYPE = 0x20010004,	// Sample Type
        CAM_F_SQUANT = 0x20010005,	// amount of sample
        CAM_T_SUNITS = 0x20010006,	// Count time relative to this amount
        CAM_T_SGEOMTRY = 0x20010007,	// Sample Geom (see Net geometry field
        CAM_X_STIME = 0x20010008,	// Acquisition stop date-time
        CAM_X_SDEPOSIT = 0x20010016,	// Acquisition start date-time
        CAM_T_SDESC1 = 0x20010059,	// First sample description line
        CAM_T_SDESC2 = 0x2001005A,	// Second sample description line
        CAM_T_SDESC3 = 0x2001005B,	// Third sample description line
        CAM_T_SDESC4 = 0x2001005C,	// Fourth sample description line

        // Efficiency calibration
        CAM_X_DCALTIME = 0x20020002,	// Efficiency calibration date-time
        CAM_T_GEOMETRY = 0x20020004,	// Geometry description
        CAM_T_DETECTOR = 0x20020005,	// Detector description
        CAM_F_DCSAMPDIST = 0x20020011,	// Sample distance
        CAM_T_EFFTYPE = 0x20020028,	// Efficiency calibration type
        CAM_F_DLCALFAC1 = 0x2002002A,	// Low energy calibration factor 1
        CAM_F_DLCALFAC2 = 0x2002002B,	// Low energy calibration factor 2
        CAM_F_DLCALFAC3 = 0x2002002C,	// Low energy calibration factor 3
        CAM_F_DHCALFAC1 = 0x2002002D,	// High energy calibration factor 1
        CAM_F_DHCALFAC2 = 0x2002002E,	// High energy calibration factor 2
        CAM_F_DHCALFAC3 = 0x2002002F,	// High energy calibration factor 3
        CAM_F_DHCALFAC4 = 0x20020030,	// High energy calibration factor 4
        CAM_F_DHCALFAC5 = 0x20020031,	// High energy calibration factor 5
        CAM_F_DHCALFAC6 = 0x20020032,	// High energy calibration factor 6
        CAM_F_CROSSOVER = 0x20020043,	// High/Low energy cross-over
        CAM_L_DHDEGREE = 0x20020044,	// high degree energy curve degree; controls combined or split curve
        CAM_F_DLCALCHI = 0x20020045,	// Low energy correlation coefficient
        CAM_F_DHCALCHI = 0x20020046,	// High energy correlation coefficient
        CAM_F_DLCALFAC4 = 0x2002004A,	// Low energy calibration factor 4
        CAM_F_DLCALFAC5 = 0x2002004B,	// Low energy calibration factor 5
        CAM_F_DLCALFAC6 = 0x2002004C,	// Low energy calibration factor 6
        CAM_F_DHCALFAC7 = 0x20020051,	// High energy calibration factor 7
        CAM_F_DHCALFAC8 = 0x20020052,	// High energy calibration factor 8
        CAM_F_DHCALFAC9 = 0x20020053,	// High energy calibration factor 9
        CAM_F_DHCALFAC10 = 0x20020054,	// High energy calibration factor 10
        CAM_L_DLDEGREE = 0x2002007E,	// Low energy efficiency curve degree
        CAM_L_USEAVRG = 0x20020080,	// Use average flag for missing nuclide efficiency

        // Analysis
        CAM_T_ACTIVUNITS = 0x20030002,	// Activity units used for manual RIP entry
        CAM_F_ACTIVMULT = 0x20030003,	// Activity units multiplier
        CAM_L_PROCFLAGS = 0x20030004,	// Processing flags (manually discovered) - shape cal storage flag
        CAM_F_SENSITVTY = 0x20030005,	// Sensitivity
        CAM_F_GSENSITVTY = 0x20030006,	// Gaussian sensitivity
        CAM_L_ITERATIONS = 0x20030007,	// Number of iterations of peak fit (UI=MCA: Multiplet: Iterations)
        CAM_L_PEAKSTART = 0x20030008,	// First channel for peak area evaluation (UI=MCA:Peak Search Start Channel)
        CAM_L_PEAKEND = 0x20030009,	// Last channel for peak area evaluation (UI=MCA:Peak Search End Channel)
        CAM_F_HALFLIFERAT = 0x2003000A,	// Half Life Ratio
        CAM_F_ABUNDANLIM = 0x2003000B,	// Nuclide abundance limit (UI=Abundance)
        CAM_F_TOLERANCE = 0x2003000C,	// Nuclide Identfcn tolerance (UI=Nuclide:Energy Tolerance)
        CAM_F_WTMLIMIT = 0x20030011,	// Weighted Mean Limit, std dev (UI=Nuclide:WtdMean)
        CAM_F_VPWIDTH = 0x20030012,	// Voigt profile width
        CAM_F_MDACONFID = 0x20030013,	// Highest MDA confidence (UI=MDA)
        CAM_L_NSIGMA = 0x20030019,	// Rice Problem sigma
        CAM_F_RSENSITVTY = 0x2003001A,	// Rice sensitivity
        CAM_F_CHISENSITVTY = 0x2003001B,	//	Chi-squared sensitivity
        CAM_F_SUMSENSITVTY = 0x2003001C,	// Summation sensitivity
        CAM_L_MSCHANS = 0x20030020,	// Multiplet Separation Channels
        CAM_F_SECSENS = 0x20030021,	// Secondary Sensitivity
        CAM_L_PRNBKCHN = 0x20030026,	// Printer background channels
        CAM_T_ROIPSTYP = 0x20030027,	// Type of net area calculation
        CAM_T_ROIPSBTYP = 0x20030028,	// Net Counts Baseline Option
        CAM_F_SQUANTMULT = 0x20030029,	// Sample Quantity Multiplier
        CAM_T_GAINSHIFT = 0x2003002A,	// Gain shift type
        CAM_T_WEIGHTING = 0x2003002B,	// Type of weighting to be used
        CAM_F_SIGMAREJ = 0x2003002C,	// Sigma weight detection limit - for rejection of “high confidence” MDA numbers
        CAM_L_CALCWGT = 0x2003002D,	// Weight peak areas by deviation from weighted mean
        CAM_L_THRSHFT = 0x2003002E,	// Threshold adjust shifts
        CAM_T_PSTYPE = 0x2003002F,	// Peak shape type
        CAM_L_ANALCNT = 0x20030030,	// Count analsis iterations per cycle
        CAM_L_INCREP = 0x20030031,	// Incremental report
        CAM_T_LIBNAME = 0x20030032,	// Energy and nuclide library names
        CAM_F_AREAWIND1 = 0x20030033,	// Area peak width factor
        CAM_F_AREAWIND2 = 0x20030034,	// Area step width factor
        CAM_F_INTFWIND1 = 0x20030035,	// MDA IRON interference peak width factor
        CAM_F_INTFWIND2 = 0x20030036,	// MDA IRON interf step width factor
        CAM_F_OVERWIND1 = 0x20030037,	// MDA IRON over/under estimate peak width factor
        CAM_F_OVERWIND2 = 0x20030038,	// MDA IRON over/under estmt step width factor
        CAM_L_NBACKTERMS = 0x20030039,	// Background function string length
        CAM_F_BACKREJ = 0x2003003A,	// Main loop peak rejection: max background cps
        CAM_F_VARREJ = 0x2003003B,	// Main loop peak rejection: max VAR
        CAM_L_MAXGAINPASS = 0x2003003C,	// Auto gain loop: maximum number of passes
        CAM_F_GAINREJ = 0x2003003D,	// Gain quality measure rejection limit (0=>not used)
        CAM_F_REJMDASIG = 0x2003003E,	// Peak rejection: MDA area below # sigma of zero
        CAM_F_REJMDACONST = 0x2003003F,	// Peak rejection: MDA >> Area * REJ_KLEVEL + REJ_CLEVEL
        CAM_F_UNIDETOL = 0x20030040,	// Unidentified peak energy tolerance
        CAM_F_UNIDREJ = 0x20030041,	// Unidentified peak rejection confidence
        CAM_F_UNIDCONST = 0x20030042,	// Unidentified peak rejection constant %error
        CAM_L_PASTART = 0x20030046,	// Energy Cal check first channel
        CAM_L_PAEND = 0x20030047,	// Energy Cal check Last Channel
        CAM_F_CONFID = 0x20030048,	// Nuclide Identfcn confidence level
        CAM_F_SIGMA = 0x20030049,	// Nuclide Identfcn Rice problem sigma value
        CAM_L_PRGAINSHFT = 0x20030050,	// Printer gain shift
        CAM_F_ECALTOL = 0x20030056,	// Energy calibration acceptance tolerance
        CAM_F_VARTOLERANCE = 0x20030057,	// Energy check residual tolerance
        CAM_F_VARECALTOL = 0x20030058,	// Energy recalibration residual tolerance
        CAM_L_SHOWROIS = 0x2003006A,	// Plot ROI's
        CAM_F_MDAADDCONST = 0x20030082,	// MDA additive constant
        CAM_F_MDAMULTCONST = 0x20030083,	// MDA multiplier constant
        CAM_L_USEMDACONSTS = 0x20030084,	// Use the MDA constants in MDA calculations
        CAM_L_DOUNKSRCH = 0x20030085,	// Perform an unknown peak search
        CAM_F_PRFWHMPKMULT = 0x200300B1,	// Report peak search FWHM multiplier
        CAM_F_PRFWHMPKLEFT = 0x200300B2,	// Report peak search FWHM left width factor
        CAM_F_PRFWHMPKRGHT = 0x200300B3,	// Report peak search FWHM right width factor
        CAM_L_PRUSEVBKCHN = 0x200300C3,	// Use locally varying background channel

        // Spectrum caching control flag - UI=MCA:Analyze Cursor
        CAM_L_CURSORCH = 0x2004001A,

        // Library Files: Paths are expressed as hard paths or relative paths using the environment variables in [ENVIRONMENT] section. In ISO/NIST calibrate the
        // selections are re-displayed as entered with env variables (e.g. [CERTIFICATE]). In GeneSys the stored paths are replaced with the actual environment
        // variable assignments. Calibration data (efficiency and shape cal) is copied from the old to the new libraries.
        CAM_T_EXPLIB = 0x2010004A,	// Energy library (*.NLB)
        CAM_T_PEAKLIB = 0x20100072,	// Nuclide library (*.NLB)
        CAM_T_SAMPFPL = 0x20100073,	// Sample peak file for report filter templates (not used)
        CAM_T_REPTEMPLATE = 0x20100074,	// Report filter template (*.TPL)
        CAM_T_RPTSECTNAME = 0x2010007A,	// Name of the report section for report filter templates

        // Report destination - report filters only
        CAM_L_RPTFSCREEN = 0x20100085,	// Non-zero for output to screen
        CAM_L_RPTFNEWFILE = 0x2010008A,	// Non-zero for output to a new file

        // Parameter numbers sorted by type - certificates
        CAM_T_CTFNAME = 0x20090009,	// Certificate Name
        CAM_X_CTFDATE = 0x2009000A,	// Certificate generation date
        CAM_F_CTFQUANT = 0x2009000B,	// Sample quantity, relative to ACT(CAL)SIZEunits attribute
        CAM_T_CTFNUCL = 0x20090002,	// Nuclide name
        CAM_F_CTFENER = 0x20090003,	// Characteristic emission
        CAM_F_CTFRATE = 0x20090004,	// Reference activty
        CAM_F_CTFABUN = 0x20090005,	// Nuclide abundance
        CAM_X_CTFHLFLIFE = 0x20090006,	// Half-Life (h=h,d=d,y=y,m=min,s=sec)
        CAM_L_CTFFLAGS = 0x20090007,	// Nuclide flags 
        CAM_T_CTFHLFUNITS = 0x20090008,	// Half-Life units; NULL=table, else type letter
        CAM_F_CTFERROR = 0x2009000C,	// Reference activity uncertainty (percent)
        CAM_L_CTFNOASKINI = 0x2009000D,	// Donot ASK user to open initial library on startup
        CAM_X_CTFHLFERR = 0x2009000E,	// Half-Life error##
        CAM_F_CTFECNVFAC = 0x2009000F,	// Energy conversion factor
        CAM_T_CTFEUNITS = 0x20090010,	// Energy units
        CAM_T_CTFAUNITS = 0x20090011,	// Activity units
        CAM_F_CTFACNVFAC = 0x20090012,	// Activity conversion factor
        CAM_L_CTFTRACER = 0x20090013,	// Tracer nuclide index (0=noT Found)
        CAM_T_CTFASTMMATRX = 0x20090014,	// Matrix
        CAM_T_CTFASTMMATER = 0x20090015,	// Material
        CAM_F_CTFASTMMASS = 0x20090016,	// Mass standard
        CAM_F_CTFASTMMERR = 0x20090017;	// Mass standard error


        // * Total combined RIP fields per NUCLIDE   * 
        // Parameter types for classifications: CAM_CLS_NUCL
        public const uint
        CAM_L_NCLKEY = 0x2007001F,// Index of key line in multiplet  
        CAM_T_NCLNAME = 0x20070002,// Nuclide name 
        CAM_T_NCLPARENT = 0x2007003F,// Parent name - CAM_N_NCLPARENT 
        CAM_L_NCLLINE = 0x20070010,// Library line numbers of the nuclide
        CAM_T_NCLHLFUNITS = 0x20070020,// One-character half life units + NULL  CAM_N_NCLHLFUNITS 
        CAM_T_NCLDAUGHT = 0x20070040,// Name of the daughter - CAM_N_NCLDAUGHT 
        CAM_F_NCLPARENTRAT = 0x200700F0,// Total parent production rate 

        // * library line data *
        // Classification: CAM_N_NCLNAME , "_"NUMBER, type=CAM_L_NLFLAGS etc
        CAM_F_NLENERGY = 0x20080002,  // Gamma/x-ray energy 
        CAM_F_NLABUN = 0x20080003, // Manufacturers abundance (as entered) 
        CAM_L_NLNUCL = 0x20080007, // Index of nuclide (first=1) 
        CAM_L_NLFLAGS = 0x20080008,// Type bits 
        CAM_L_NLFPHOTO = 0x20080011,// Photopeak 
        CAM_L_NLFKEYLINE = 0x20080012,// Key library line 
        CAM_L_NLFACCSUM = 0x20080013,// Accidental summing 
        CAM_L_NLFCOINSUM = 0x20080014,// Coincidence summing 
        CAM_L_NLFBACKGND = 0x20080015,// Background 
        CAM_L_NLFBCKSCTR = 0x20080016,// Bkgnd scattering line 
        CAM_L_NLFCOMPTON = 0x20080017,// Compton edge 
        CAM_L_NLFSESC = 0x20080018,// Single escape 
        CAM_L_NLFDESC = 0x20080019,// Double escape 
        CAM_L_NLFIDENT = 0x2008001A,// Nuclide identification 
        CAM_L_NLFWTMEAN = 0x2008001B;// Weighted Mean 


        // * Single RIP fields per NUCLIDE  I.e. nuclide.nlb library *
        public const uint
        CAM_T_NCLSBHDR = 0x20070003,// Single RIP_tab label 
        CAM_X_NCLHLFLIFE = 0x20070004,// Half-life - CAM_DATE 
        CAM_F_NCLMPC = 0x20070005,// Excess production criterion 
        CAM_G_NCLMDA = 0x20070006,// Minimum detectable area 
        CAM_F_NCLGAMMA = 0x20070007,// Abundance limit 
        CAM_F_NCLBETA = 0x20070008,// Secular equilibrium coefficient 
        CAM_F_NCLABNLIM = 0x20070009,// Intensity test limit 
        CAM_F_NCLMAC = 0x2007000A,// Maximum abundance correction 
        CAM_F_NCLAFRAC = 0x2007000B,// Atom fraction 
        CAM_G_NCLDECAY = 0x2007000C,// Exponential decay rate 
        CAM_L_NCLFLAGS = 0x2007000D,// Nuclide flags 
        CAM_F_NCLSP1 = 0x2007000E,// Spare 
        CAM_F_NCLSP2 = 0x2007000F,// Spare 
        CAM_L_NCLFAPPEARS = 0x20070011,// Valid peaks 
        CAM_L_NCLFIDENT = 0x20070011,// Valid peaks 
        CAM_L_NCLFFDECAY = 0x20070012,// decay correction constant not selected 
        CAM_L_NCLFFABUN = 0x20070013,// abundance limit not selected 
        CAM_T_NCLTITLE = 0x20070014,// Nuclide library title (for nuclide library) CAM_N_NCLTITLE
        CAM_L_NCLFWTMEAN = 0x20070015,// Weighted mean 
        CAM_L_NCLFMDA = 0x20070016,// MDA calc 
        CAM_L_NCLFKEYOUT = 0x20070017,// Output for key line only 
        CAM_L_NCLFSHORTHL = 0x20070018,// short time or decay pck flag 
        CAM_L_NIDFLAGS = 0x20070019,// nuclide identifcation override 
        CAM_T_NIDVERS = 0x2007001A;// nuclide identifcation override 

        /// <summary>
        /// Single-bit masks for the nuclide line flags word read from CAM_L_NLFLAGS. Read_CAM tests
        /// eight of them (key line, coincidence sum, background, backscatter, Compton edge, single
        /// and double escape, out of spectrum) with a bitwise AND to build a readable flag list;
        /// bits outside those eight only show in the decimal value printed beside the text.
        /// </summary>
        public const uint
        // Nuclide Line Flags
        CAM_M_NLF_PHOTO = 0x00000002,	// Photopeak
        CAM_M_NLF_KEYLINE = 0x00000004,	// Key library line
        CAM_M_NLF_ACCSUM = 0x00000008,	// Accidental summing
        CAM_M_NLF_COINSUM = 0x00000010,	// Coincidence summing
        CAM_M_NLF_BACKGND = 0x00000020,	// Background
        CAM_M_NLF_BCKSCTR = 0x00000040,	// Bkgnd scattering line
        CAM_M_NLF_COMPTON = 0x00000080,	// Compton edge
        CAM_M_NLF_SESC = 0x00000100,	// Single escape
        CAM_M_NLF_DESC = 0x00000200,	// Double escape
        CAM_M_NLF_IDENT = 0x00000400,	// Nuclide identification
        CAM_M_NLF_FWTMEAN = 0x00000800,	// Weighted mean
        CAM_M_NLF_FINTERF = 0x00001000,	// Interference line
        CAM_M_NLF_ELOUT = 0x00002000,	// Energy line outside valid energy range
        CAM_M_NLF_MDA = 0x00004000,	// Calculate scientific MDA
        CAM_M_NLF_OUTOFRNG = 0x00008000,	// Out of spectrum energy range
        CAM_M_NLF_WTMINTREJ = 0x00010000,	// Do not include in Weighted Mean
        CAM_M_NLF_NOUSEWTM = 0x00020000,	// Do not use in Weighted mean calc.
        CAM_M_NLF_NLCORRACT = 0x00040000,	// Do NL Normalized intensity correction
        CAM_M_NLF_USEBCK = 0x00080000,	// Use background radiation standard 
        CAM_M_NLF_COIAPPLIED = 0x00100000,	// Coincidence summing correction applied 
        CAM_M_NLF_COINOTINVLVD = 0x00200000;	// Coincidence summing correction not applied, as not involved


        #region READCAM
        /// <summary>
        /// Loads fileName through Read_CAM into a fresh ST_DATA and, only on success, stores it in
        /// the Spectrum_IO.st_DataArray slot chosen by spectrumType. On failure the shared array is
        /// left untouched and message carries Read_CAM's text. A true result can still arrive with
        /// warning lines in message, because Read_CAM continues past most failed parameter reads,
        /// so callers should show message in both cases.
        /// </summary>
        internal static bool Read_CAMfile(string fileName, Spectrum_IO.spectrumType spectrumType, out string message)
        {//022
            // The message starts empty so Read_CAM can append to it by reference; every later line
            // is added with a leading separator.
            message = string.Empty;
            // A new record is built for each call, so a failed read leaves nothing partially
            // copied into the shared array and a successful one never mixes values with an earlier
            // load.
            ST_DATA stData = new ST_DATA();
            if (!Read_CAM(fileName, ref stData, ref message))
            {//011
                return false;
            }//011
            else
            {//012
                // Slot 0 is the primary spectrum. The index also stays 0 for any spectrumType not
                // matched by the branches below, in which case slot 0 is overwritten without the
                // array being rebuilt.
                int iSpectrumArrayIndex = 0;

                // The primary spectrum must be set first because it initializes the ST_DATA array. This is kind
                // of obscure and is due to the primary having been at index 0 back in the VB code days.
                // The secondary or any other spectrum we want to processed can be read in anytime after that.
                if (spectrumType == Spectrum_IO.spectrumType.spectrum)
                {//013
                    // Exactly one primary spectrum is kept, so the array size below works out to 1
                    // + 2 = 3 slots.
                    Spectrum_IO.nPrimarySpectra = 1;
                    // Rebuilding the array discards every earlier entry, including background and
                    // reference data loaded before this primary. Loading a new primary therefore
                    // requires reloading any secondary spectra afterwards.
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                    {//014
                        // Each slot starts as an empty ST_DATA, so code that later reads a slot
                        // that was never loaded finds a record rather than null.
                        Spectrum_IO.st_DataArray[i] = new ST_DATA();
                    }//014
                }//013
                else if (spectrumType == Spectrum_IO.spectrumType.background)
                {//015
                    // The background slot number comes from Spectrum_IO. It has to fall inside the
                    // three-slot array built by the last primary load, or the store below throws
                    // IndexOutOfRangeException.
                    iSpectrumArrayIndex = Spectrum_IO.BackgroundSpectrumIndex;
                }//015
                else if (spectrumType == Spectrum_IO.spectrumType.reference)
                {//016
                    // The reference slot follows the same rule as the background slot: its index
                    // comes from Spectrum_IO and must lie within the array built by the primary
                    // load.
                    iSpectrumArrayIndex = Spectrum_IO.ReferenceSpectrumIndex;
                }//016

                // The freshly read record replaces whatever the slot held before; only the
                // reference is stored, so later changes through st_DataArray affect this same
                // object.
                Spectrum_IO.st_DataArray[iSpectrumArrayIndex] = stData;
                return true;
            }//012
        }//022

        // All CAM files read in for CAL purposes should be plopped into the secondary section of the ST_DATA array regardless
        // of previous contents. This now means also that the secondary section must be may be dynamically created and also
        // a spectrum flag needs to be added to select the spectrum being used.
        static bool Read_CAM(string fileName, ref ST_DATA stData, ref string message)
        {//023
            // Fills stData in a fixed order: channel count and times, energy and shape
            // calibration, sample text, efficiency header, certificate and library text dumps,
            // efficiency coefficients and point tables, then counts. It returns false only when
            // the environment check, context creation or open fails, when the channel count fails
            // on a .cnf file, or when an exception escapes a block. Any other failed read adds a
            // ReadCAM-W- line and continues. The environment probe comes first because every later
            // library call depends on it.
            if (Win32.bG2KEnv() == 0)
            {//024
                message = "Unsupported-F- Unable to get the Genie2000 environment";
                return false;
            }//024
            short rc;
            uint eCode;
            // The path is upper-cased only for the native open call. The unchanged fileName is
            // still used for the .cnf extension test and is written into the header lines of both
            // text dumps.
            string srcString = fileName.ToUpper();

            System.Exception exMyException;
            IntPtr ptrInFilename, ptrDataSourceType;
            string strErrorCode;
            double xValue;

            // The acquisition time variables start at 0 and -1, but the out arguments of the read
            // calls below assign them before they are converted or stored.
            double m_dAcqStart = 0, m_dAcqTrue = -1, m_dAcqLive = -1;
            float valueAsFloat;
            // Zstring holds the header text buffers, Zstring10 the certificate and library record
            // buffers, Zuint16 record and entry counts, and Zint32 integer parameters. Each is
            // reallocated or reset right before its next use, so a field never starts out holding
            // bytes or a count left over from the previous read.
            byte[] Zstring = null;
            byte[] Zstring10 = null;
            ushort Zuint16 = 0;
            int Zint32 = 0;


            // Create a DSC needed for all calls (even new file creation)
            try
            {//025
                // Creates the context and writes its handle into the static m_hDSC by reference.
                // If this fails, no file has been opened yet, so the method only reports the code
                // and returns false.
                rc = Win32.VBSadCreateDSC2(0, ref m_hDSC, 1, 0);
                if (rc != spLib.S_OK)
                {//026
                    // SadStat turns the short return code into the 32-bit code shown in hex; when
                    // rc is -1 it first asks the library for the detailed status of this context.
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "Unsupported-F- Unable to crate a DSC" + newLine + "CAM Error Code: 0x" + eCode.ToString("x").ToUpper();
                    return false;
                }//026
            }//025
            catch (System.Exception exception)
            {//027
                // Exceptions thrown by the interop layer, for example when a native entry point
                // cannot be resolved, end the read with false and add the exception text to
                // message.
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//027

            // Open the view
            try
            {//028
                // Marshal.StringToHGlobalAnsi copies each string into unmanaged memory as
                // NUL-terminated ANSI text, which is the form the native open call takes for the
                // path and for the data source type. The type is passed as an empty string.
                ptrInFilename = Marshal.StringToHGlobalAnsi(srcString);
                ptrDataSourceType = Marshal.StringToHGlobalAnsi(string.Empty);
                rc = Win32.SadOpenDataSource(m_hDSC, ptrInFilename, 1, 137, 0, ptrDataSourceType);
                if (rc != spLib.S_OK)
                {//029
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "Unsupported-F- Unable to open the input file" + newLine + "CAM Error Code: 0x" + eCode.ToString("x").ToUpper();
                    // When the open fails, the context is deleted before returning false, so
                    // m_hDSC is not left pointing at a live context for the next call.
                    rc = Win32.SadDeleteDSC(m_hDSC);
                    return false;
                }//029
            }//028
            catch (System.Exception exception)
            {//030
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//030


            // Start getting the data from the Spectrum file
            try
            {//031
                // Get the (absolutly required) number of channels.
                rc = Win32.SadGetParamInt32(m_hDSC,
                    CAM_L_CHANNELS,
                    1, 1,
                    out stData.nChannels,
                    4);
                // The channel count sizes the spectrum loop at the end. If reading it fails for a
                // file ending in .cnf, the source is closed, the context deleted and false
                // returned. For any other name the raw code is appended and reading continues with
                // whatever value nChannels received from the call.
                if (rc != spLib.S_OK)
                {//032
                    eCode = SadStat(m_hDSC, rc);
                    strErrorCode = eCode.ToString("x").ToUpper();
                    // The bare hex code is appended with no separator or prefix. For .cnf files
                    // the fuller warning line added below follows it.
                    message = message + strErrorCode;

                    // if file read: .CNF
                    if (fileName.ToLower().EndsWith(".cnf"))
                    {//033
                        message += newLine + "Unsupported-F- Unable to read the input file" + newLine + "CAM Error Code: 0x" + eCode.ToString("x").ToUpper();
                        // Close and delete are tried in that order and each reports its own
                        // warning, so a failed close does not stop the delete from releasing the
                        // context.
                        rc = Win32.SadCloseDataSource(m_hDSC);
                        if (rc != spLib.S_OK)
                        {//034
                            eCode = SadStat(m_hDSC, rc);
                            message += newLine + "ReadCAM-W- Error closing the data source: 0x" + eCode.ToString("x").ToUpper();
                        }//034
                        rc = Win32.SadDeleteDSC(m_hDSC);
                        if (rc != spLib.S_OK)
                        {//035
                            eCode = SadStat(m_hDSC, rc);
                            message += newLine + "ReadCAM-W- Error deleting the DSC: 0x" + eCode.ToString("x").ToUpper();
                        }//035
                        return false;
                    }//033
                }//032

                // Each scalar read passes record 1, entry 1 and the byte size of the target: 8 for
                // doubles, 4 for singles and 32-bit integers. The conversion on the next line runs
                // before rc is checked, so a failed read still converts whatever the out value
                // holds.
                rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_ASTIME, 1, 1, out m_dAcqStart, 8);
                // XdateToC_Time gives an empty C_Time when the library's date text is 10
                // characters or fewer. It throws FormatException when longer text does not parse,
                // and the catch of this block then returns false.
                stData.stAcqStartTime = XdateToC_Time(m_dAcqStart);
                if (rc != spLib.S_OK)
                {//036
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_X_ASTIME: 0x" + eCode.ToString("x").ToUpper();
                }//036

                rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_EREAL, 1, 1, out m_dAcqTrue, 8);
                // Real and live times arrive as doubles and are narrowed to float, which keeps
                // about seven significant digits; a real time of 86400.123 seconds is stored as
                // 86400.125.
                stData.fRealTime = (float)m_dAcqTrue;
                if (rc != spLib.S_OK)
                {//037
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_X_EREAL: 0x" + eCode.ToString("x").ToUpper();
                }//037

                rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_ELIVE, 1, 1, out m_dAcqLive, 8);
                stData.fLiveTime = (float)m_dAcqLive;
                if (rc != spLib.S_OK)
                {//038
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_X_ELIVE: 0x" + eCode.ToString("x").ToUpper();
                }//038


            }//031
            catch (System.Exception exception)
            {//039
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//039



            xValue = 0.0;
            rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_ECALTIME, 1, 1, out xValue, 8);
            // The energy calibration date is converted the same way as the acquisition start time,
            // and a failed read only adds a warning.
            stData.stEnergyCalTime = XdateToC_Time(xValue);
            if (rc != spLib.S_OK)
            {//0310
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "ReadCAM-W- Error reading CAM_X_ECALTIME: 0x" + eCode.ToString("x").ToUpper();
            }//0310
            // The energy calibration terms go straight into stData by reference: offset to fEZero,
            // slope to fEGain and quadratic term to fEQuad. fEGain must be read before the
            // calibration point table further down, because that loop divides every stored width
            // by it.
            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_ECOFFSET, 1, 1, out stData.fEZero, 4);
            if (rc != spLib.S_OK)
            {//0311
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "ReadCAM-W- Error reading CAM_F_ECOFFSET: 0x" + eCode.ToString("x").ToUpper();
            }//0311
            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_ECSLOPE, 1, 1, out stData.fEGain, 4);
            if (rc != spLib.S_OK)
            {//0312
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "ReadCAM-W- Error reading CAM_F_ECSLOPE: 0x" + eCode.ToString("x").ToUpper();
            }//0312
            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_ECQUAD, 1, 1, out stData.fEQuad, 4);
            if (rc != spLib.S_OK) {//0313
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "ReadCAM-W- Error reading CAM_F_ECQUAD: 0x" + eCode.ToString("x").ToUpper();
            }//0313

            try
            {//0314
                xValue = 0.0;
                rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_SCALTIME, 1, 1, out xValue, 8);
                // The shape calibration date is read through the same conversion as the other
                // dates; its warning line is the only one in this method without the ReadCAM-W-
                // prefix.
                stData.stShapeCalTime = XdateToC_Time(xValue);
                if (rc != spLib.S_OK)
                {//0315
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "Error reading CAM_X_SCALTIME: 0x" + eCode.ToString("x").ToUpper();
                }//0315

                // The width model is set to type 0 with its display equation before the
                // coefficients are read. That matches the only form Write_CAM stores: a line in
                // the square root of energy with an offset and a slope.
                stData.lFWtype = 0;
                stData.szFwEqn = "FWHM = C0 + C1*Sqrt(E) [E in keV])";
                // Only the offset and slope of the width curve are read here; fFWQuad, fFWCubic
                // and fFWPower keep whatever values the new ST_DATA was created with.
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_FWHMOFF, 1, 1, out stData.fFWZero, 4);
                if (rc != spLib.S_OK)
                {//0316
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_FWHMOFF: 0x" + eCode.ToString("x").ToUpper();
                }//0316
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_FWHMSLOPE, 1, 1, out stData.fFWSlope, 4);
                if (rc != spLib.S_OK)
                {//0317
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_FWHMSLOPE: 0x" + eCode.ToString("x").ToUpper();
                }//0317
            }//0314
            catch (System.Exception exception)
            {//0318
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//0318

            try
            {//0319
                // Each text field gets a new buffer sized to its CAM_N_ maximum: 65 bytes for the
                // title and the four description lines, 17 for ident, type, geometry and units.
                // The bytes are decoded as ASCII, which turns any byte above 127 into '?', and
                // StripNulls then cuts the text at the first NUL.
                Zstring = new byte[65];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_STITLE, 1, 1, Zstring, 65);
                stData.szSampleTitle = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0320
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_STITLE: 0x" + eCode.ToString("x").ToUpper();
                }//0320
                Zstring = new byte[65];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_SDESC1, 1, 1, Zstring, 65);
                stData.szSampleDesc1 = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0321
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_SDESC1: 0x" + eCode.ToString("x").ToUpper();
                }//0321
                Zstring = new byte[65];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_SDESC2, 1, 1, Zstring, 65);
                stData.szSampleDesc2 = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0322
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_SDESC2: 0x" + eCode.ToString("x").ToUpper();
                }//0322
                Zstring = new byte[65];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_SDESC3, 1, 1, Zstring, 65);
                stData.szSampleDesc3 = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0323
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_SDESC3: 0x" + eCode.ToString("x").ToUpper();
                }//0323
                Zstring = new byte[65];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_SDESC4, 1, 1, Zstring, 65);
                stData.szSampleDesc4 = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0324
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_SDESC4: 0x" + eCode.ToString("x").ToUpper();
                }//0324
                Zstring = new byte[17];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_SIDENT, 1, 1, Zstring, 17);
                stData.szSampleIdent = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0325
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_SIDENT: 0x" + eCode.ToString("x").ToUpper();
                }//0325
                Zstring = new byte[17];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_STYPE, 1, 1, Zstring, 17);
                stData.szSampleType = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0326
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_STYPE: 0x" + eCode.ToString("x").ToUpper();
                }//0326
                Zstring = new byte[17];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_SGEOMTRY, 1, 1, Zstring, 17);
                stData.szSampleGeometry = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0327
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_SGEOMTRY: 0x" + eCode.ToString("x").ToUpper();
                }//0327
                xValue = 0.0;
                // The sample start time comes from CAM_X_SDEPOSIT and the stop time from
                // CAM_X_STIME; Write_CAM writes the same two parameters back from
                // stSampleStartTime and stSampleStopTime.
                rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_SDEPOSIT, 1, 1, out xValue, 8);
                stData.stSampleStartTime = XdateToC_Time(xValue);
                if (rc != spLib.S_OK)
                {//0328
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_X_SDEPOSIT: 0x" + eCode.ToString("x").ToUpper();
                }//0328
                xValue = 0.0;
                rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_STIME, 1, 1, out xValue, 8);
                stData.stSampleStopTime = XdateToC_Time(xValue);
                if (rc != spLib.S_OK)
                {//0329
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_X_STIME: 0x" + eCode.ToString("x").ToUpper();
                }//0329
                // The sample quantity is read into fSampleWeight. Write_CAM writes it back over
                // the 1.0 that SetDefaults stores.
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_SQUANT, 1, 1, out stData.fSampleWeight, 4);
                if (rc != spLib.S_OK)
                {//0330
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_SQUANT: 0x" + eCode.ToString("x").ToUpper();
                }//0330
                Zstring = new byte[17];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_SUNITS, 1, 1, Zstring, 17);
                stData.szSampleUnits = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0331
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_SUNITS: 0x" + eCode.ToString("x").ToUpper();
                }//0331
            }//0319
            catch (System.Exception exception)
            {//0332
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//0332
            try
            {//0333
                xValue = 0.0;
                // The efficiency calibration header holds the calibration date plus the geometry
                // and detector descriptions. Both descriptions use 17-byte buffers, so each holds
                // at most 16 characters.
                rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_DCALTIME, 1, 1, out xValue, 8);
                stData.stEffCalTime = XdateToC_Time(xValue);
                if (rc != spLib.S_OK)
                {//0334
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_X_DCALTIME: 0x" + eCode.ToString("x").ToUpper();
                }//0334
                Zstring = new byte[17];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_GEOMETRY, 1, 1, Zstring, 17);
                stData.szGeometryDesc = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0335
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_GEOMETRY: 0x" + eCode.ToString("x").ToUpper();
                }//0335
                Zstring = new byte[17];
                rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_DETECTOR, 1, 1, Zstring, 17);
                stData.szDetectorDesc = StripNulls(Encoding.ASCII.GetString(Zstring));
                if (rc != spLib.S_OK)
                {//0336
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_T_DETECTOR: 0x" + eCode.ToString("x").ToUpper();
                }//0336
            }//0333
            catch (System.Exception exception)
            {//0337
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//0337

            //
            // Certificate attributes
            //
            #region READ CERTIFICATE (and write to a text file)
            try
            {//0338
                // The certificate count is zeroed before the call so that the record count starts
                // from a known value for this classification.
                Zuint16 = (ushort)0;
                rc = Win32.SadClassCount(m_hDSC, CAM_CLS_CERTIF, out Zuint16);
                if (rc != spLib.S_OK)
                {//0339
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_CLS_CERTIF: 0x" + eCode.ToString("x").ToUpper();
                }//0339

                // With a count of 0 the whole certificate block is skipped and no certificate text
                // file is created or touched.
                int nCertificates = (int)Zuint16;
                if (nCertificates > 0)
                {//0340
                    // The dump goes to a fixed relative file name, so it lands in the process's
                    // current working directory. StreamWriter replaces any earlier dump of that
                    // name, and the using block closes the file even when a read inside throws.
                    using (StreamWriter sw = new StreamWriter("camio_certificate_reader.txt"))
                    {//0341
                        sw.WriteLine("Data from file: " + fileName);

                        // The header fields come from record 1 only: certificate name, generation
                        // date, quantity, matrix and material. Each is written as its own labelled
                        // line before the per-record table.
                        Zstring10 = new byte[65]; // CAM_N_CTFNAME = 65,	// Certificate Name
                        rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_CTFNAME, 1, 1, Zstring10, (ushort)Zstring10.Length);
                        if (rc != spLib.S_OK)
                        {//0342
                            eCode = SadStat(m_hDSC, rc);
                            message += newLine + "ReadCAM-W- Error reading CAM_T_CTFNAME: 0x" + eCode.ToString("x").ToUpper();
                        }//0342
                        string certiTitle = StripNulls(Encoding.ASCII.GetString(Zstring10));
                        sw.WriteLine("\nCertificate title: " + certiTitle.ToString() + "\n");
                        string strTemp = certiTitle;

                        double value10 = 0;
                        rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_CTFDATE, 1, 1, out value10, 8);
                        if (rc != spLib.S_OK)
                        {//0343
                            eCode = SadStat(m_hDSC, rc);
                            message += newLine + "ReadCAM-W- Error reading CAM_X_CTFDATE: 0x" + eCode.ToString("x").ToUpper();
                        }//0343

                        // The generation date is kept as a short date string because every nuclide
                        // row of the summary block below repeats it in its calibration date
                        // column.
                        C_Time dateString = XdateToC_Time(value10);
                        string generationTime = dateString.ToShortDateString();
                        sw.WriteLine("Date: " + generationTime + " " + dateString.ToLongTimeString());

                        float sampleQuantity = 0;
                        rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFQUANT, 1, 1, out sampleQuantity, 4);
                        if (rc != spLib.S_OK)
                        {//0344
                            eCode = SadStat(m_hDSC, rc);
                            message += newLine + "ReadCAM-W- Error reading CAM_F_CTFQUANT: 0x" + eCode.ToString("x").ToUpper();
                        }//0344
                        sw.WriteLine("Quantity: " + sampleQuantity.ToString("0.00"));

                        // The matrix buffer is sized from CAM_N_CTFASTMMATRX, which is 33 bytes,
                        // so it holds 32 characters; the name and material fields use 65 bytes.
                        Zstring10 = new byte[(int)CAM_N_CTFASTMMATRX]; // CAM_T_CTFASTMMATRX	// Matrix
                        rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_CTFASTMMATRX, 1, 1, Zstring10, (ushort)Zstring10.Length);
                        if (rc != spLib.S_OK)
                        {//0345
                            eCode = SadStat(m_hDSC, rc);
                            message += newLine + "ReadCAM-W- Error reading CAM_T_CTFASTMMATRX: 0x" + eCode.ToString("x").ToUpper();
                        }//0345
                        certiTitle = StripNulls(Encoding.ASCII.GetString(Zstring10));
                        sw.WriteLine("Matrix: " + certiTitle.ToString());

                        Zstring10 = new byte[65]; // CAM_N_CTFASTMMATER = 65,		// Material
                        rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_CTFASTMMATER, 1, 1, Zstring10, (ushort)Zstring10.Length);
                        if (rc != spLib.S_OK)
                        {//0346
                            eCode = SadStat(m_hDSC, rc);
                            message += newLine + "ReadCAM-W- Error reading CAM_T_CTFASTMMATER: 0x" + eCode.ToString("x").ToUpper();
                        }//0346
                        certiTitle = StripNulls(Encoding.ASCII.GetString(Zstring10));
                        sw.WriteLine("Material: " + certiTitle.ToString() + "\n");

                        // These parallel lists feed the tab-separated summary after the table.
                        // nuclids holds each distinct name once, in first-seen order;
                        // nuclDefinitionIndex holds the 1-based position in nuclids of each
                        // record's name; nuclHlife holds one half-life string per distinct name;
                        // nuclGamma and nuclGammaRate hold each record's energy and rate.
                        var nuclids = new System.Collections.Generic.List<string>();
                        var nuclDefinitionIndex = new System.Collections.Generic.List<int>();
                        var nuclHlife = new System.Collections.Generic.List<string>();
                        var nuclGamma = new System.Collections.Generic.List<float>();
                        var nuclGammaRate = new System.Collections.Generic.List<float>();

                        sw.WriteLine("     Nuclide   Half Life    Energy     Rate    % Abundance    Mass" + certiTitle.ToString());
                        // Records are numbered 1 to nCertificates and passed as the record
                        // argument with entry 1; each record becomes one fixed-width row of index,
                        // name, half-life, energy, rate, abundance and mass.
                        for (int i = 1; i <= nCertificates; i++)
                        {
                            StringBuilder strLine = new StringBuilder();
                            Zstring10 = new byte[9]; // CAM_T_CTFNUCL	// Nuclide name
                            rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_CTFNUCL, (ushort)i, 1, Zstring10, (ushort)Zstring10.Length);
                            if (rc != spLib.S_OK)
                            {//0347
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_T_CTFNAME: 0x" + eCode.ToString("x").ToUpper();
                            }//0347
                             //Here the names look like this e.g., HO-166.
                            strTemp = StripNulls(Encoding.ASCII.GetString(Zstring10));
                            strLine.Append((i).ToString().PadLeft(3) + "   " + strTemp.PadRight(7) + ", ");
                            // Duplicate names are added to nuclids only once. For records named
                            // CO-60, CO-60 and CS-137, nuclids becomes [CO-60, CS-137] and the
                            // indices added are 1, 1 and 2, so each gamma row of the summary
                            // points at its nuclide row.
                            if (!nuclids.Contains(strTemp)) nuclids.Add(strTemp);
                            int nIx = nuclids.IndexOf(strTemp) + 1;
                            nuclDefinitionIndex.Add(nIx);

                            value10 = 0;
                            rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_CTFHLFLIFE, (ushort)i, 1, out value10, 8);
                            if (rc != spLib.S_OK)
                            {//0348
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_X_NCLHLFLIFE: 0x" + eCode.ToString("x").ToUpper();
                            }//0348
                            string backupHLtype = " ";
                            // HlifeToStr formats the half-life value, and the text it returns
                            // through its out argument is appended directly after the formatted
                            // number to make one string.
                            string strHlife = SegreChart.Cvt.HlifeToStr(value10, out backupHLtype) + backupHLtype;

                            strLine.Append(strHlife.PadRight(9) + ", ");
                            // nuclHlife gets one entry per unique nuclide, from its first line,
                            // as the summary loop below reads it by nuclids' index.
                            if (nuclHlife.Count < nuclids.Count) nuclHlife.Add(strHlife);

                            sampleQuantity = 0;
                            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFENER, (ushort)i, 1, out sampleQuantity, 4);
                            if (rc != spLib.S_OK)
                            {//0349
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_L_CTFENER: 0x" + eCode.ToString("x").ToUpper();
                            }//0349
                            strLine.Append(sampleQuantity.ToString("0.00").PadLeft(8) + ", ");
                            // The energy and the rate read next are collected in the lists for the
                            // summary. Abundance and mass appear only in the fixed-width table
                            // row.
                            nuclGamma.Add(sampleQuantity);

                            sampleQuantity = 0;
                            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFRATE, (ushort)i, 1, out sampleQuantity, 4);
                            if (rc != spLib.S_OK)
                            {//0350
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_F_CTFRATE: 0x" + eCode.ToString("x").ToUpper();
                            }//0350
                            strLine.Append(sampleQuantity.ToString("0.00").PadLeft(10) + "  ");
                            nuclGammaRate.Add(sampleQuantity);

                            sampleQuantity = 0;
                            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFABUN, (ushort)i, 1, out sampleQuantity, 4);
                            if (rc != spLib.S_OK)
                            {//0351
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_F_CTFABUN: 0x" + eCode.ToString("x").ToUpper();
                            }//0351
                            // The abundance and mass values are formatted with two decimals and
                            // right-padded columns, so a value wider than the pad simply extends
                            // the row.
                            strLine.Append(sampleQuantity.ToString("0.00").PadLeft(8) + "  ");

                            sampleQuantity = 0;
                            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_CTFASTMMASS, (ushort)i, 1, out sampleQuantity, 4);
                            if (rc != spLib.S_OK)
                            {//0352
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_F_CTFASTMMASS: 0x" + eCode.ToString("x").ToUpper();
                            }//0352
                            strLine.Append(sampleQuantity.ToString("0.00").PadLeft(8));

                            sw.WriteLine(strLine.ToString());
                        }
                        // After the table a second, tab-separated block is written. It contains a
                        // count line with the number of distinct nuclides, the number of records,
                        // a '*' type and today's date, then one row per distinct nuclide, then one
                        // row per record.
                        sw.WriteLine("");
                        sw.WriteLine("====================================================================================");
                        sw.WriteLine("");
                        sw.WriteLine("Certificate title: " + strTemp);
                        sw.WriteLine("    translated from File: " + fileName);
                        sw.WriteLine();
                        sw.WriteLine("#");
                        sw.WriteLine("#\tNuclides\tGammas\t\tType\t\tTimeStamp");
                        sw.WriteLine("\t" + nuclids.Count + "\t" + nCertificates + "\t*\t" + DateTime.Now.ToShortDateString());
                        sw.WriteLine();
                        sw.WriteLine("#");
                        sw.WriteLine("#\tZ\t A\tP\tD\tUse\tHlife\t       Calib-Date \tUnc.");
                        sw.WriteLine("#");
                        sw.WriteLine();
                        for (int i = 0; i < nuclids.Count; i++)
                            sw.WriteLine((i + 1) + "\t" + nuclids[i].Replace("-", "\t") + "\t0\t0\t0\t" +
                                nuclHlife[i] + "\t\t" + generationTime + "\t0.03");
                        sw.WriteLine();
                        sw.WriteLine("#");
                        sw.WriteLine("#\tEnergy\t\tLibrary");
                        sw.WriteLine("#\t(keV)\t\tNuclide\t\tg/s\t\tAg1\tAg2");
                        sw.WriteLine();
                        // Each record row gives its energy and rate rounded to one decimal, the
                        // 1-based nuclide row from nuclDefinitionIndex, and 0 for the Ag1 and Ag2
                        // columns; with records CO-60, CO-60 and CS-137 the third row refers to
                        // nuclide 2.
                        for (int i = 0; i < nCertificates; i++)
                            sw.WriteLine((i + 1) + "\t" + nuclGamma[i].ToString("0.0") + "\t\t" + nuclDefinitionIndex[i] +
                                "\t\t" + nuclGammaRate[i].ToString("0.0") + "\t\t0\t0");

                    }//0341
                }//0340

            }//0338
            catch (System.Exception exception)
            {//0353
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//0353
            #endregion

            #region READ NLB
            #region READ NUCLIDES
            try
            {//0354
                // The count is zeroed before the call so that the nuclide record count starts from
                // a known value, as in the certificate block.
                Zuint16 = (ushort)0;
                rc = Win32.SadClassCount(m_hDSC, CAM_CLS_NUCL, out Zuint16);
                if (rc != spLib.S_OK)
                {//0355
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_CLS_NUCL: 0x" + eCode.ToString("x").ToUpper();
                }//0355

                // With no nuclide records this whole block is skipped, and the library text file
                // is neither created nor replaced.
                int nNuclides = (int)Zuint16;
                if (nNuclides > 0)
                {//0356
                    // Like the certificate dump, this one goes to a fixed name in the current
                    // working directory and replaces any earlier file of that name; the using
                    // block closes it on every path out.
                    using (StreamWriter sw = new StreamWriter("camio_library_reader.txt"))
                    {//0357
                        sw.WriteLine("Data from file: " + fileName);
                        Zstring10 = new byte[65];
                        // The library title is read from record 1 with a 65-byte buffer, so it
                        // holds up to 64 characters.
                        rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLTITLE, 1, 1, Zstring10, (ushort)Zstring10.Length);
                        if (rc != spLib.S_OK)
                        {//0358
                            eCode = SadStat(m_hDSC, rc);
                            message += newLine + "ReadCAM-W- Error reading CAM_T_NCLTITLE: 0x" + eCode.ToString("x").ToUpper();
                        }//0358
                        string NclTitle = StripNulls(Encoding.ASCII.GetString(Zstring10));
                        sw.WriteLine("\nLibrary title: " + NclTitle.ToString() + "\n");
                        sw.WriteLine("     Nuclide   Type                Parent   Yield  Daughter  Half Life     Lines   Line number(s)");


                        // nuclids receives every nuclide name in record order, with duplicates
                        // kept. nuclDefinitionIndex receives the CAM_T_NCLSBHDR text of the same
                        // record and nuclHlife its half-life string. The three lists stay
                        // index-aligned and drive one summary row each.
                        var nuclids = new System.Collections.Generic.List<string>();
                        var nuclDefinitionIndex = new System.Collections.Generic.List<string>();
                        var nuclHlife = new System.Collections.Generic.List<string>();


                        for (int i = 1; i <= nNuclides; i++)
                        {//0359
                            StringBuilder myMessage = new StringBuilder();
                            Zstring10 = new byte[9];
                            // Nuclide, parent and daughter names use 9-byte buffers, so each holds
                            // at most 8 characters before the NUL.
                            rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLNAME, (ushort)i, 1, Zstring10, (ushort)Zstring10.Length);
                            if (rc != spLib.S_OK)
                            {//0360
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_T_NCLNAME: 0x" + eCode.ToString("x").ToUpper();
                            }//0360
                            string strNuclide = StripNulls(Encoding.ASCII.GetString(Zstring10));
                            myMessage.Append(i.ToString().PadLeft(3) + "   " + strNuclide.PadRight(7) + ", ");

                            // this part is added for the writing of the csv file
                            nuclids.Add(strNuclide);

                            Zstring10 = new byte[17];
                            rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLSBHDR, (ushort)i, 1, Zstring10, (ushort)Zstring10.Length);
                            if (rc != spLib.S_OK)
                            {//0361
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_T_NCLNAME: 0x" + eCode.ToString("x").ToUpper();
                            }//0361
                            strNuclide = StripNulls(Encoding.ASCII.GetString(Zstring10));
                            myMessage.Append(strNuclide.PadRight(17) + ", ");

                            // added for .csv writing
                            nuclDefinitionIndex.Add(strNuclide);


                            Zstring10 = new byte[9];
                            rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLPARENT, (ushort)i, 1, Zstring10, (ushort)Zstring10.Length);
                            if (rc != spLib.S_OK)
                            {//0362
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_T_NCLPARENT: 0x" + eCode.ToString("x").ToUpper();
                            }//0362
                            strNuclide = StripNulls(Encoding.ASCII.GetString(Zstring10));
                            myMessage.Append("  " + strNuclide.PadRight(7) + ", ");

                            // The parent production rate is printed with one decimal and goes only
                            // into the table row, not into the summary block.
                            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_NCLPARENTRAT, (ushort)i, 1, out valueAsFloat, 4);
                            if (rc != spLib.S_OK)
                            {//0363
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_F_NCLPARENTRAT: 0x" + eCode.ToString("x").ToUpper();
                            }//0363
                            myMessage.Append(valueAsFloat.ToString("0.0") + ", ");

                            Zstring10 = new byte[9];
                            rc = Win32.SadGetParamBytes(m_hDSC, CAM_T_NCLDAUGHT, (ushort)i, 1, Zstring10, (ushort)Zstring10.Length);
                            if (rc != spLib.S_OK)
                            {//0365
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_T_NCLDAUGHT: 0x" + eCode.ToString("x").ToUpper();
                            }//0365
                            strNuclide = StripNulls(Encoding.ASCII.GetString(Zstring10));
                            myMessage.Append("  " + strNuclide.PadRight(7) + ", ");


                            double value10 = 0;
                            rc = Win32.SadGetParamDouble(m_hDSC, CAM_X_NCLHLFLIFE, (ushort)i, 1, out value10, 8);
                            if (rc != spLib.S_OK)
                            {//0366
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_X_NCLHLFLIFE: 0x" + eCode.ToString("x").ToUpper();
                            }//0366
                            string backupHLtype = " ";
                            // The half-life string is built the same way as in the certificate
                            // block and is stored for the summary row of this nuclide.
                            string strHlife = SegreChart.Cvt.HlifeToStr(value10, out backupHLtype) + backupHLtype;
                            myMessage.Append(strHlife.PadRight(9) + ", ");

                            // added for .csv writing
                            nuclHlife.Add(strHlife);


                            // get number of lines:
                            Zuint16 = (ushort)0;
                            // SadEntryCount gives how many CAM_L_NCLLINE entries record i holds.
                            // Those entries are then read 1 to nLines through the entry argument,
                            // unlike the other fields, which always use entry 1.
                            rc = Win32.SadEntryCount(m_hDSC, CAM_L_NCLLINE, (ushort)i, out Zuint16);
                            if (rc != spLib.S_OK)
                            {//0367
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error counting CAM_L_NCLLINE entries: 0x" + eCode.ToString("x").ToUpper();
                            }//0367
                            int nLines = (int)Zuint16;
                            myMessage.Append(nLines.ToString().PadLeft(5) + "... ");


                            // Each entry is a library line number printed after the count; a
                            // nuclide with 3 lines adds entries 1, 2 and 3 to its row, and one
                            // with 0 lines adds none.
                            for (int j = 1; j <= nLines; j++)
                            {
                                Zint32 = 0;
                                rc = Win32.SadGetParamInt32(m_hDSC, CAM_L_NCLLINE, (ushort)i, (ushort)j, out Zint32, 4);
                                if (rc != spLib.S_OK)
                                {//0368
                                    eCode = SadStat(m_hDSC, rc);
                                    message += newLine + "ReadCAM-W- Error reading CAM_L_NCLLINE: 0x" + eCode.ToString("x").ToUpper();
                                }//0368
                                myMessage.Append(Zint32.ToString().PadLeft(5) + ", ");
                            }
                            sw.WriteLine(myMessage.ToString());
                        }//0359


                        Zuint16 = (ushort)0;
                        // The line records are counted separately from the nuclides; nClasses sets
                        // both the table length and the number of gamma rows in the summary.
                        rc = Win32.SadClassCount(m_hDSC, CAM_CLS_NLINES, out Zuint16);
                        if (rc != spLib.S_OK)
                        {//0369
                            eCode = SadStat(m_hDSC, rc);
                            message += newLine + "ReadCAM-W- Error reading CAM_CLS_NLINES: 0x" + eCode.ToString("x").ToUpper();
                        }//0369
                        int nClasses = (int)Zuint16;
                        sw.WriteLine("\n\n       Energy   % Yield      Flags            Nuclide");

                        // for csv creation
                        var certiNuclidLibIndex = new System.Collections.Generic.List<int>();
                        // certiGamma, certiGammaRateDividedBy100 and certiNuclidLibIndex stay
                        // index-aligned with the line records, one entry each per record.
                        var certiGamma = new System.Collections.Generic.List<float>();
                        var certiGammaRateDividedBy100 = new System.Collections.Generic.List<float>();

                        for (int i = 1; i <= nClasses; i++)
                        {//0370
                            StringBuilder myMessage = new StringBuilder();
                            valueAsFloat = 0f;

                            // The line energy is read with record i and entry 1, printed with two
                            // decimals and kept for the summary.
                            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_NLENERGY, (ushort)i, 1, out valueAsFloat, 4);
                            if (rc != spLib.S_OK)
                            {//0371
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_L_NLENERGY: 0x" + eCode.ToString("x").ToUpper();
                            }//0371
                            myMessage.Append(i.ToString().PadLeft(4) + " " + valueAsFloat.ToString("0.00").PadLeft(8) + ", ");

                            // added for certificate writing
                            certiGamma.Add(valueAsFloat);

                            valueAsFloat = 0f;
                            rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_NLABUN, (ushort)i, 1, out valueAsFloat, 4);
                            if (rc != spLib.S_OK)
                            {//0372
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_L_NLABUN: 0x" + eCode.ToString("x").ToUpper();
                            }//0372
                            myMessage.Append(valueAsFloat.ToString("0.00").PadLeft(8) + ", ");

                            // added for certificate writing
                            certiGammaRateDividedBy100.Add(valueAsFloat / 100f);


                            Zint32 = 0;
                            StringBuilder strFlags = new StringBuilder();
                            rc = Win32.SadGetParamInt32(m_hDSC, CAM_L_NLFLAGS, (ushort)i, 1, out Zint32, 4);
                            if (rc != spLib.S_OK)
                            {//0373
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_L_NLFLAGS: 0x" + eCode.ToString("x").ToUpper();
                            }//0373
                            // Each test compares the masked bits with the mask, so only a set bit
                            // adds its label. A flags value of 36, or 0x24, has the key line bit
                            // 0x04 and the background bit 0x20 set and gives "Key Line Bkgd Line
                            // ". The label text is padded to 13 characters but never cut, so a
                            // longer combination pushes the nuclide column right.
                            if ((Zint32 & CAM_M_NLF_KEYLINE) == CAM_M_NLF_KEYLINE) strFlags.Append("Key Line ");
                            if ((Zint32 & CAM_M_NLF_COINSUM) == CAM_M_NLF_COINSUM) strFlags.Append("Coinc Sum ");
                            if ((Zint32 & CAM_M_NLF_BACKGND) == CAM_M_NLF_BACKGND) strFlags.Append("Bkgd Line ");
                            if ((Zint32 & CAM_M_NLF_BCKSCTR) == CAM_M_NLF_BCKSCTR) strFlags.Append("Backscatter ");
                            if ((Zint32 & CAM_M_NLF_COMPTON) == CAM_M_NLF_COMPTON) strFlags.Append("Compton Edge ");
                            if ((Zint32 & CAM_M_NLF_SESC) == CAM_M_NLF_SESC) strFlags.Append("Single Esc ");
                            if ((Zint32 & CAM_M_NLF_DESC) == CAM_M_NLF_DESC) strFlags.Append("Double Esc ");
                            if ((Zint32 & CAM_M_NLF_ELOUT) == CAM_M_NLF_ELOUT) strFlags.Append("Out of Spect ");
                            myMessage.Append(Zint32.ToString().PadLeft(5) + " " + strFlags.ToString().PadRight(13) + ", ");

                            Zint32 = 0;
                            // CAM_L_NLNUCL is the index of the owning nuclide, starting at 1. It
                            // is written unchanged in the summary, where it refers to the row
                            // numbers of the nuclide block, which follow record order.
                            rc = Win32.SadGetParamInt32(m_hDSC, CAM_L_NLNUCL, (ushort)i, 1, out Zint32, 4);
                            if (rc != spLib.S_OK)
                            {//0374
                                eCode = SadStat(m_hDSC, rc);
                                message += newLine + "ReadCAM-W- Error reading CAM_L_NLNUCL: 0x" + eCode.ToString("x").ToUpper();
                            }//0374
                            myMessage.Append(Zint32.ToString().PadLeft(5));

                            // added for certificate writing
                            certiNuclidLibIndex.Add(Zint32);

                            sw.WriteLine(myMessage.ToString());
                        }//0370
                        sw.WriteLine("");
                        sw.WriteLine("====================================================================================");
                        sw.WriteLine("");
                        sw.WriteLine("Library title: " + NclTitle);
                        sw.WriteLine("    translated from File: " + fileName);
                        sw.WriteLine();
                        sw.WriteLine("#");
                        sw.WriteLine("#\tNuclides\tGammas\t\tType\t\tTimeStamp");

                        // The count line uses nuclids.Count, which here counts every nuclide
                        // record including repeated names, and nClasses for the gamma records.
                        sw.WriteLine("\t" + nuclids.Count + "\t\t" + nClasses + "\t\t*\t\t" + DateTime.Now.ToShortDateString());
                        sw.WriteLine();
                        sw.WriteLine("#");
                        sw.WriteLine("#\tZ\t A\tP\tD\tUse\tHlife\t       El-Factor \tUnc.\tType");
                        sw.WriteLine("#");
                        sw.WriteLine();
                        for (int i = 0; i < nuclids.Count; i++)
                            sw.WriteLine((i + 1) + "\t" + nuclids[i].Replace("-", "\t") + "\t0\t0\t0\t" + nuclHlife[i].PadRight(9)
                                + "\t1.000E-01\t0.01\t" + nuclDefinitionIndex[i]);
                        sw.WriteLine();
                        sw.WriteLine("#");
                        sw.WriteLine("#\tEnergy\t\tLibrary");
                        sw.WriteLine("#\t(keV)\t\tNuclide\t\tYield\t\tAg1\tAg2");
                        sw.WriteLine();
                        // Each gamma row gives the energy with one decimal, the owning nuclide
                        // index, the abundance as a fraction in exponent form and zeros for Ag1
                        // and Ag2.
                        for (int i = 0; i < nClasses; i++)
                            sw.WriteLine((i + 1) + "\t" + certiGamma[i].ToString("0.0") + "\t\t" + certiNuclidLibIndex[i] +
                                "\t\t" + certiGammaRateDividedBy100[i].ToString("0.000E+00") + "\t0\t0");
                    }//0357
                }//0356
            }//0354
            catch (System.Exception exception)
            {//0375
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//0375
            #endregion

            #region READ MORE CAL PARAMETERS
            try
            {//0376
                // lEnergyUnits is set to 0, which steers Write_CAM's efficiency step toward
                // copying the stored coefficients whenever the high degree read below is 4 or
                // more.
                stData.lEnergyUnits = 0;
                // Both equation strings are display text for a polynomial in ln(E); they do not
                // affect how coefficients are read or written.
                stData.szFffLowEqn = "Ln(Eff) = C0 + C1*Ln(E) + C2*Ln(E)^2 + C3*Ln(E)^3 + ... [E in keV]";
                stData.szFffHighEqn = "Ln(Eff) = C0 + C1*Ln(E) + C2*Ln(E)^2 + C3*Ln(E)^3 + ... [E in keV]";
                // The crossover energy and the two curve degrees go straight into fEFFknee,
                // lEFFDegreeLow and lEFFDegreeHigh by reference.
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_CROSSOVER, 1, 1, out stData.fEFFknee, 4);
                if (rc != spLib.S_OK)
                {//0377
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_CROSSOVER: 0x" + eCode.ToString("x").ToUpper();
                }//0377
                rc = Win32.SadGetParamInt32(m_hDSC, CAM_L_DLDEGREE, 1, 1, out stData.lEFFDegreeLow, 4);
                if (rc != spLib.S_OK)
                {//0378
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_L_DLDEGREE: 0x" + eCode.ToString("x").ToUpper();
                }//0378
                rc = Win32.SadGetParamInt32(m_hDSC, CAM_L_DHDEGREE, 1, 1, out stData.lEFFDegreeHigh, 4);
                if (rc != spLib.S_OK)
                {//0379
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_L_DHDEGREE: 0x" + eCode.ToString("x").ToUpper();
                }//0379
                // CAM factors are numbered from 1 and ST_DATA fields from 0. DLCALFAC1 to 6 fill
                // fEff0Low to fEff5Low, and DHCALFAC1 to 10 fill fEff0High to fEff9High, even
                // though the parameter numbers of DLCALFAC4 to 6 and DHCALFAC7 to 10 are not
                // contiguous with the rest. Write_CAM writes them back with the same shift.
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC1, 1, 1, out stData.fEff0Low, 4);
                if (rc != spLib.S_OK)
                {//0380
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC1: 0x" + eCode.ToString("x").ToUpper();
                }//0380
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC2, 1, 1, out stData.fEff1Low, 4);
                if (rc != spLib.S_OK)
                {//0381
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC2: 0x" + eCode.ToString("x").ToUpper();
                }//0381
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC3, 1, 1, out stData.fEff2Low, 4);
                if (rc != spLib.S_OK)
                {//0382
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC3: 0x" + eCode.ToString("x").ToUpper();
                }//0382
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC4, 1, 1, out stData.fEff3Low, 4);
                if (rc != spLib.S_OK)
                {//0383
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC4: 0x" + eCode.ToString("x").ToUpper();
                }//0383
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC5, 1, 1, out stData.fEff4Low, 4);
                if (rc != spLib.S_OK)
                {//0384
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DLCALFAC5: 0x" + eCode.ToString("x").ToUpper();
                }//0384
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DLCALFAC6, 1, 1, out stData.fEff5Low, 4);
                if (rc != spLib.S_OK)
                {//0385
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "Error reading CAM_F_DLCALFAC6: 0x" + eCode.ToString("x").ToUpper();
                }//0385
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC1, 1, 1, out stData.fEff0High, 4);
                if (rc != spLib.S_OK)
                {//0386
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC1: 0x" + eCode.ToString("x").ToUpper();
                }//0386
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC2, 1, 1, out stData.fEff1High, 4);
                if (rc != spLib.S_OK)
                {//0387
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC2: 0x" + eCode.ToString("x").ToUpper();
                }//0387
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC3, 1, 1, out stData.fEff2High, 4);
                if (rc != spLib.S_OK)
                {//0388
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC3: 0x" + eCode.ToString("x").ToUpper();
                }//0388
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC4, 1, 1, out stData.fEff3High, 4);
                if (rc != spLib.S_OK)
                {//0389
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC4: 0x" + eCode.ToString("x").ToUpper();
                }//0389
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC5, 1, 1, out stData.fEff4High, 4);
                if (rc != spLib.S_OK)
                {//0390
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC5: 0x" + eCode.ToString("x").ToUpper();
                }//0390
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC6, 1, 1, out stData.fEff5High, 4);
                if (rc != spLib.S_OK)
                {//0391
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC6: 0x" + eCode.ToString("x").ToUpper();
                }//0391
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC7, 1, 1, out stData.fEff6High, 4);
                if (rc != spLib.S_OK)
                {//0392
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC7: 0x" + eCode.ToString("x").ToUpper();
                }//0392
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC8, 1, 1, out stData.fEff7High, 4);
                if (rc != spLib.S_OK)
                {//0393
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC8: 0x" + eCode.ToString("x").ToUpper();
                }//0393
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC9, 1, 1, out stData.fEff8High, 4);
                if (rc != spLib.S_OK)
                {//0394
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC9: 0x" + eCode.ToString("x").ToUpper();
                }//0394
                rc = Win32.SadGetParamSingle(m_hDSC, CAM_F_DHCALFAC10, 1, 1, out stData.fEff9High, 4);
                if (rc != spLib.S_OK)
                {//0395
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "ReadCAM-W- Error reading CAM_F_DHCALFAC10: 0x" + eCode.ToString("x").ToUpper();
                }//0395
            }//0376
            catch (System.Exception exception)
            {//0396
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//0396

            try
            {//0397
                // The loop reads efficiency points until the first failed struct read or until
                // fEffEnergy is full; the record stays 1 and the entry advances. Each struct is
                // four floats (16 bytes), of which only the energy [0] and efficiency [1] are
                // kept. A warning appears only when the first read fails, so a file with 7 points
                // ends quietly with nEffprs 7.
                stData.nEffprs = 0;
                for (int i = 0; i < stData.fEffEnergy.Length; i++)
                {//0398
                    float[] fArray = new float[4];
                    rc = Win32.SadGetStruct(m_hDSC, WST_EFEntry, 1, (ushort)(i + 1), fArray, 16);
                    if (rc != spLib.S_OK)
                    {//0399
                        eCode = SadStat(m_hDSC, rc);
                        if (i == 0) message += newLine + "ReadCAM-W- Error reading energy-efficiency data: 0x" + eCode.ToString("x");
                        break;
                    }//0399
                    stData.fEffEnergy[i] = fArray[0];
                    stData.fEfficiency[i] = fArray[1];
                    stData.nEffprs++;
                }//0398

                // The energy calibration table is read with the record advancing and the entry
                // fixed at 1, the reverse of the efficiency table. Each struct is five floats (20
                // bytes): [0] energy, [1] centroid and [3] width, with [2] and [4] ignored. As
                // above, only a failure on the first point adds a warning.
                stData.nFWpts = 0;
                for (int i = 0; i < stData.fEnergy.Length; i++)
                {//03100
                    float[] fArray = new float[5];
                    rc = Win32.SadGetStruct(m_hDSC, WST_EnergyCal, (ushort)(i + 1), 1, fArray, 20);
                    if (rc != spLib.S_OK)
                    {//03101
                        eCode = SadStat(m_hDSC, rc);
                        if (i == 0) message += newLine + "ReadCAM-W- Error reading energy-centroid-FWHM calibration data: 0x" + eCode.ToString("x");
                        break;
                    }//03101
                    stData.fEnergy[i] = fArray[0];
                    stData.fCentroid[i] = fArray[1];
                    // Dividing by fEGain turns the stored width into the in-memory scale, and
                    // Write_CAM multiplies by it again when writing; a stored 1.8 with a gain of
                    // 0.3 becomes 6.0.
                    stData.fFWHM[i] = fArray[3] / stData.fEGain;
                    stData.nFWpts++;
                }//03100
            }//0397
            catch (System.Exception exception)
            {//03102
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//03102
            #endregion

            #endregion

            // Retreive Spectrum
            int[] counts = new int[128];
            try
            {//03103
                // Counts are fetched in 128-channel blocks starting at channel c + 1, since
                // channels are numbered from 1. The block count uses integer division, so 4096
                // channels take 32 blocks while 1000 channels take 7 blocks covering 896 channels.
                // A block whose call fails is skipped, and its specData slots keep their previous
                // values without any warning.
                for (int i = 0; i < stData.nChannels / 128; i++)
                {//03104
                    int c = i * 128;
                    // The same 128-element buffer is reused for every block; its contents are
                    // copied into specData only when the call returns S_OK.
                    rc = Win32.SadGetIntegerSpectrum(m_hDSC, (ushort)(c + 1), 128, 0, counts);
                    if (rc == spLib.S_OK)
                    {//03105
                        for (int j = 0; j < 128; j++)
                        {//03106
                            stData.specData[c + j] = counts[j];
                        }//03106
                    }//03105
                }//03104
            }//03103
            catch (System.Exception exception)
            {//03107
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//03107


            // Close data source
            try
            {//03108
                // The results of close and delete are assigned but not checked, so the method
                // still returns true if either of them fails.
                rc = Win32.SadCloseDataSource(m_hDSC);
                rc = Win32.SadDeleteDSC(m_hDSC);
            }//03108
            catch (System.Exception exception)
            {//03109
                exMyException = exception;
                message = message + newLine + "\n" + exMyException.Message;
                return false;
            }//03109

            return true;
        }//023



        /// <summary>
        /// Converts Genie date to C_Time
        /// </summary>
        /// <param name="dDate">Date in Xdate format</param>
        /// <returns></returns>
        static C_Time XdateToC_Time(double dDate)
        {
            // VBfUtlCAMToStr renders the double date value as a date text and a time text in 8-
            // and 11-byte buffers. Each text is cut at its first NUL, and the two are joined with
            // a single space.
            byte[] b_MyDate = new byte[8];
            byte[] b_MyTime = new byte[11];
            short rc;
            rc = Win32.VBfUtlCAMToStr(dDate, b_MyDate, b_MyTime);
            string date = StripNulls(Encoding.ASCII.GetString(b_MyDate));
            string time = StripNulls(Encoding.ASCII.GetString(b_MyTime));
            string s = date + " " + time;

            // A joined string of 10 characters or fewer gives a default C_Time. An 8-character
            // date alone makes 9 characters, so at least two characters of time text are needed to
            // reach the parser. Convert.ToDateTime parses with the current culture and throws
            // FormatException on text it cannot read.
            if (s.Length > 10)
            {
                DateTime tDateTime = Convert.ToDateTime(s);
                return C_Time.DateTimeToC_Time(tDateTime);
            }
            else
                return new C_Time();
        }


        /// <summary>
        /// Converts C_Time value to Dbl
        /// </summary>
        /// <param name="cDate">Date value to be converted</param>
        /// <returns></returns>
        static double C_TimeToXdate(C_Time cDate)
        {
            // This is the reverse of XdateToC_Time. It formats the value as a short date and a
            // long time string, copies each into a 16-byte NUL-terminated buffer (at most 15
            // characters), and lets VBfUtlStrToCAM parse them into the double date value that is
            // returned.
            byte[] zDate = new byte[16];
            byte[] zTime = new byte[16];
            byte[] zParts = new byte[2];
            // A null argument is replaced by a default C_Time, so Write_CAM can write records
            // whose dates were never set without throwing here.
            if (cDate == null) cDate = new C_Time();
            string date = cDate.ToShortDateString();
            strcpy(zDate, date);
            string time = cDate.ToLongTimeString();
            strcpy(zTime, time);
            double dDate = 0.0;
            short iRet = Win32.VBfUtlStrToCAM(zDate, zTime, out dDate, zParts);
            return dDate;
        }

        /// <summary>
        /// The shared context handle: VBSadCreateDSC2 writes it by reference in Read_CAM and
        /// Write_CAM, every library call in those methods passes it, and SadDeleteDSC releases it
        /// at the end. Each new create replaces the value held here.
        /// </summary>
        private static int m_hDSC = 0;	// Data Source Context Object
        /// <summary>
        /// The explicit layout puts f32 and i32 at byte offset 0, so writing one field and reading
        /// the other reinterprets the same 32 bits; setting f32 to 1.0f reads back as i32
        /// 0x3F800000.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct ST_FloatIntUnion
        {
            [FieldOffset(0)]
            public float f32;
            [FieldOffset(0)]
            public int i32;
        }
        /// <summary>
        /// Gets error code.
        /// </summary>
        /// <param name="m_hDSC">Data source context.</param>
        /// <param name="sRC">Return code of the failed call.</param>
        /// <returns></returns>
        private static uint SadStat(int m_hDSC, short sRC)
        {//037
            uint eCode;
            short pInfo;
            ushort pData;
            short SadRet;

            // Only rc == -1 asks the library for the detailed status of the context; any other
            // return code is reported as it is. If the status query itself fails, its own return
            // code is reported instead of the detail.
            if (sRC == -1)
            {//038
                SadRet = Win32.SadGetStatus(m_hDSC, out eCode, out pInfo, out pData);
                if (SadRet != spLib.S_OK)
                {//039
                    // unchecked reinterprets the negative short through sign extension instead of
                    // throwing, so -2 becomes 0xFFFFFFFE when printed in hex.
                    eCode = unchecked((uint)SadRet);
                }//039
            }//038
            else
            {//040
                eCode = unchecked((uint)sRC);
            }//040
            return eCode;
        }//037

        #endregion

        private static string StripNulls(string dirtyString)
        {//041
            // The text is cut at the first NUL: "ABC\0\0" gives "ABC", a leading NUL gives an
            // empty string, and text without a NUL comes back unchanged. Every buffer decoded here
            // starts zero-filled, so any bytes after the text turn into NUL characters until they
            // are cut off.
            int pFirstNull = dirtyString.IndexOf("\0");
            if (pFirstNull < 0)
            {//042
                return dirtyString;
            }//042
            else
            {//043
                return dirtyString.Substring(0, pFirstNull);
            }//043
        }//041


        #region WRITECAM


        /// <summary>
        /// Writes stData to fileName and returns its warnings as one string. Setup failures return
        /// a single -F- line, and an exception in any block returns the text collected so far plus
        /// the exception message. Warnings from SetDefaults are not part of the result. The width
        /// fit for three or more points always adds a Points line, so a non-empty result does not
        /// by itself mean a call failed.
        /// </summary>
        public static string Write_CAM(string fileName, ref ST_DATA stData)
        {//01
            short rc;
            uint eCode;
            string message = string.Empty;
            // The same environment probe as in Read_CAM runs first, because the context creation
            // and every write below depend on it.
            if (Win32.bG2KEnv() == 0)
            {
                message = "Unsupported-F- Unable to get the Genie2000 environment";
                return message;
            }
            // The context handle goes into the shared m_hDSC. A failure here returns before any
            // file is opened or created.
            rc = Win32.VBSadCreateDSC2(0, ref m_hDSC, 1, 0);
            if (rc != spLib.S_OK)
            {
                eCode = SadStat(m_hDSC, rc);
                message = "Unsupported-F- Unable to crate a DSC" + newLine + "CAM Error Code: 0x" + eCode.ToString("x").ToUpper();
                return message;
            }

            // An existing file is opened and updated in place, so any parameter not written below
            // keeps its stored value. A missing file is created with stData.nChannels cast to
            // ushort, so a channel count above 65535 wraps, for example 65536 becomes 0.
            if (File.Exists(fileName))
            {
                IntPtr ptrOutFilename = Marshal.StringToHGlobalAnsi(fileName.ToUpper());
                IntPtr ptrDataSourceType = Marshal.StringToHGlobalAnsi(string.Empty);
                rc = Win32.SadOpenDataSource(m_hDSC, ptrOutFilename, 1, 137, 0, ptrDataSourceType);
                if (rc != spLib.S_OK)
                {
                    eCode = SadStat(m_hDSC, rc);
                    message = "Unsupported-F- Unable to open the input file" + newLine + "CAM Error Code: 0x" + eCode.ToString("x").ToUpper();
                    // When the open fails, the context is deleted before returning, as in
                    // Read_CAM, so no live handle is left behind.
                    rc = Win32.SadDeleteDSC(m_hDSC);
                    return message;
                }
            }
            else
            {//02
                IntPtr ptrOutFilename = Marshal.StringToHGlobalAnsi(fileName.ToUpper());
                // Only a path is passed when creating the file; the remaining arguments are fixed
                // values passed through to the library together with the channel count.
                rc = Win32.SadCreateFile(m_hDSC, ptrOutFilename, 0, 65535, 1, (ushort)stData.nChannels);
                if (rc != spLib.S_OK)
                {//03
                    eCode = SadStat(m_hDSC, rc);
                    message = "Unsupported-F- Unable to create the output file" + newLine + "CAM Error Code: 0x" + eCode.ToString("x").ToUpper();
                    rc = Win32.SadDeleteDSC(m_hDSC);
                    if (rc != spLib.S_OK)
                    {//04
                        eCode = SadStat(m_hDSC, rc);
                        message += newLine + "CAM Error deleting the DSC: 0x" + eCode.ToString("x").ToUpper();
                    }//04
                    return message;
                }//03
            }//02

            // Setup the default configuration
            SetDefaults(m_hDSC, false);

            // SetDefaults has already run, so the writes from here on override its values where
            // they overlap: ECALTERMS 0 becomes 3, ECSLOPE 1.0 becomes fEGain, the width offset
            // and slope, SQUANT 1.0 becomes fSampleWeight, SUNITS "Unit" becomes szSampleUnits,
            // and PEAKEND and PAEND 65535 become nChannels - 5. Calling SetDefaults after these
            // writes would leave its defaults in the file instead.
            int iQuan = stData.nChannels;
            rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_CHANNELS, 1, 1, ref iQuan, 4);
            if (rc != spLib.S_OK)
            {
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "WriteCAM-W- Error writing CAM_L_CHANNELS: 0x" + eCode.ToString("x").ToUpper();
            }
            // Dates go through C_TimeToXdate, while real and live times are widened from float to
            // double before being written.
            double dQuan = C_TimeToXdate(stData.stAcqStartTime);
            rc = Win32.SadPutParamDouble(m_hDSC, CAM_X_ASTIME, 0, 0, ref dQuan, 8);
            if (rc != spLib.S_OK)
            {
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "WriteCAM-W- Error writing CAM_X_ASTIME: 0x" + eCode.ToString("x").ToUpper();
            }
            dQuan = (double)stData.fRealTime;
            rc = Win32.SadPutParamDouble(m_hDSC, CAM_X_EREAL, 0, 0, ref dQuan, 8);
            if (rc != spLib.S_OK)
            {
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "WriteCAM-W- Error CAM_X_EREAL: 0x" + eCode.ToString("x").ToUpper();
            }
            dQuan = (double)stData.fLiveTime;
            rc = Win32.SadPutParamDouble(m_hDSC, CAM_X_ELIVE, 0, 0, ref dQuan, 8);
            if (rc != spLib.S_OK)
            {
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "WriteCAM-W- Error CAM_X_ELIVE: 0x" + eCode.ToString("x").ToUpper();
            }
            dQuan = C_TimeToXdate(stData.stEnergyCalTime);
            rc = Win32.SadPutParamDouble(m_hDSC, CAM_X_ECALTIME, 1, 1, ref dQuan, 8);
            if (rc != spLib.S_OK)
            {
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "WriteCAM-W- Error writing CAM_X_ECALTIME: 0x" + eCode.ToString("x").ToUpper();
            }
            // Three energy terms are declared, matching the offset, slope and quadratic values
            // written next; this replaces the 0 that SetDefaults stored.
            iQuan = 3;
            rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECALTERMS, 1, 1, ref iQuan, 4);
            if (rc != spLib.S_OK) {
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "Error setting CAM_L_ECALTERMS: 0x" + eCode.ToString("x").ToUpper();
            }
            rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECOFFSET, 1, 1, ref stData.fEZero, 4);
            if (rc != spLib.S_OK) {
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "WriteCAM-W- Error writing CAM_F_ECOFFSET: 0x" + eCode.ToString("x").ToUpper();
            }
            rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECSLOPE, 1, 1, ref stData.fEGain, 4);
            if (rc != spLib.S_OK)
            {
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "WriteCAM-W- Error writing CAM_F_ECSLOPE: 0x" + eCode.ToString("x").ToUpper();
            }
            rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECQUAD, 1, 1, ref stData.fEQuad, 4);
            if (rc != spLib.S_OK)
            {
                eCode = SadStat(m_hDSC, rc);
                message += newLine + "WriteCAM-W- Error writing CAM_F_ECQUAD: 0x" + eCode.ToString("x").ToUpper();
            }

            // Shape calibration values
            try
            {//01
                // The shape calibration date is written first, and then one width curve is chosen
                // from the branches below.
                dQuan = C_TimeToXdate(stData.stShapeCalTime);
                rc = Win32.SadPutParamDouble(m_hDSC, CAM_X_SCALTIME, 1, 1, ref dQuan, 8);
                if (rc != spLib.S_OK)
                {//03
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_X_SCALTIME: 0x" + eCode.ToString("x").ToUpper();
                }//03

                // Every branch below sets both _fFWZero and _fFWSlope. After this block lFWtype is
                // 0 in the caller's record in every case, since stData is passed by reference, so
                // reading the file back gives the same linear form.
                float _fFWZero, _fFWSlope;
                if (stData.lFWtype == 1 && stData.fFWSlope == 0.0F)
                {//05
                    // Reset the shape calibration to the defaults because
                    // it has been initialized to a completely flat curve
                    stData.lFWtype = 0;
                    // 1.0 and 0.03 are the same offset and slope that SetDefaults writes when bNaI
                    // is false, so a flat type-1 curve leaves those defaults in effect.
                    _fFWZero = 1.0F;
                    _fFWSlope = 0.03F;
                }//05
                else if (stData.lFWtype == 1 && stData.fFWSlope != 0.0F)
                {//06
                    // If it's a square root curve fit it to a linear curve
                    StandardEnergies StdEnergies = new StandardEnergies();
                    // Standard energies are used only while they lie below x, the energy
                    // Utils.ChannelToEnergy gives for channel nChannels. The loop stops at the
                    // first energy at or above x, and p counts the leading entries used.
                    int pFW = StdEnergies.Energy.Length;

                    double error = 0.0;
                    int p = 0, m = 2, w = 0;
                    double x = Utils.ChannelToEnergy(stData, (stData.nChannels));
                    double[] InData = new double[pFW];
                    double[] OutData = new double[pFW];
                    double[] Weights = new double[pFW];
                    double[] Coef = new double[m];
                    for (int i = 0; i < pFW; i++)
                    {//07
                        float StdEnergy = StdEnergies.Energy[i];
                        if (StdEnergy >= x)
                            break;
                        double channel = Utils.EnergyToChannel(stData, StdEnergy);
                        double FWpower = stData.fFWPower;
                        // InData is sqrt(E) and OutData is the power-law width at the channel of
                        // E, multiplied by fEGain. The fit is therefore a straight line of width
                        // against sqrt(E), the form Read_CAM labels in szFwEqn.
                        InData[i] = Math.Sqrt(StdEnergy);
                        OutData[i] = stData.fFWZero + stData.fFWSlope * Math.Pow(channel, FWpower) + stData.fFWQuad * Math.Pow(channel, 2.0 * FWpower) + stData.fFWCubic * Math.Pow(channel, 3.0 * FWpower);
                        OutData[i] = OutData[i] * stData.fEGain;	// *FWHM is stored unadjusted in the file
                        Weights[i] = 1.0;
                        p = i + 1;
                    }//07

                    // The fit runs over the first p points with m = 2 coefficients and weighting
                    // flag w = 0. Coef[0] is then used as the offset and Coef[1] as the slope; if
                    // p is 0, the fit still runs with zero points.
                    POLYFIT.FIT(InData, OutData, Weights, p, m, w, Coef, out error);

                    stData.lFWtype = 0;			// FWHM = Sqrt (m_nFWzero + fFWHM_a*Channel + fFWHM_b*Channel^2)
                    _fFWZero = (float)Coef[0];
                    _fFWSlope = (float)Coef[1];
                }//06
                else if (stData.lFWtype == 0 && stData.fFWSlope != 0.0F)
                {//08
                    // If it's already linear just do nothing
                    _fFWZero = stData.fFWZero;
                    _fFWSlope = stData.fFWSlope;
                }//08
                else if (stData.nFWpts < 2)
                {//011
                    // Deafult Multi-Channel Floor setting, but no slope
                    stData.lFWtype = 0;
                    _fFWZero = 1.0F;
                    _fFWSlope = 0.03F;
                }//011
                else if (stData.nFWpts == 2)
                {//012
                    // Only two points (HMS5000)
                    stData.lFWtype = 0;
                    // The two-point line through sqrt(E) works out as follows. For energies 100
                    // and 400 (roots 10 and 20), widths 2 and 3 and gain 0.5, the slope is (3 - 2)
                    // * 0.5 / (20 - 10) = 0.05 and the offset is 2 * 0.5 - 0.05 * 10 = 0.5. At
                    // energy 400 that gives 0.5 + 0.05 * 20 = 1.5, which equals 3 * 0.5.
                    _fFWSlope = stData.fFWHM[1] - stData.fFWHM[0];
                    _fFWSlope *= stData.fEGain;
                    _fFWSlope /= (float)Math.Sqrt((double)stData.fEnergy[1]) - (float)Math.Sqrt((double)stData.fEnergy[0]);
                    _fFWZero = stData.fFWHM[0] * stData.fEGain - _fFWSlope * (float)Math.Sqrt(stData.fEnergy[0]);
                }//012
                else
                {//013
                    // Do a linear fit of FWHM
                    double[] _Coefs = new double[8];    // Genie2000 Polynomial fit output
                    // Three or more points get an unweighted least-squares line in sqrt(E).
                    // _Coefs[0] and [1] become the offset and slope, and a Points line reporting
                    // them is appended to message, so this path always returns non-empty text.
                    double[] InData = new double[stData.nFWpts];
                    double[] OutData = new double[stData.nFWpts];
                    double[] Weights = new double[stData.nFWpts];
                    for (int i = 0; i < stData.nFWpts; i++)
                    {//014
                        InData[i] = Math.Sqrt(stData.fEnergy[i]);
                        OutData[i] = stData.fFWHM[i] * stData.fEGain;	// *FWHM is stored unadjusted in the file
                        Weights[i] = 1.0;
                    }//014
                    int nPts = stData.nFWpts;
                    int m = 2;
                    int w = 0;						// NO WEIGHTED FIT
                    double error;
                    POLYFIT.FIT(InData, OutData, Weights, nPts, m, w, _Coefs, out error);

                    stData.lFWtype = 0;			// FWHM = Sqrt (m_nFWzero + fFWHM_a*Channel + fFWHM_b*Channel^2)
                    _fFWZero = (float)_Coefs[0];
                    _fFWSlope = (float)_Coefs[1];

                    message += newLine + "Points: " + stData.nFWpts.ToString() + "  FWoffset: " +
                        _fFWZero.ToString() + "  FWslope: " + _fFWSlope.ToString();
                }//013

                // Whichever branch ran, only the offset and slope are written; the default width
                // constant from SetDefaults stays as it was.
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMOFF, 1, 1, ref _fFWZero, 4);
                if (rc != spLib.S_OK)
                {
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_FWHMOFF: 0x" + eCode.ToString("x").ToUpper();
                }
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMSLOPE, 1, 1, ref _fFWSlope, 4);
                if (rc != spLib.S_OK)
                {
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_FWHMSLOPE: 0x" + eCode.ToString("x").ToUpper();
                }
            }//01
            catch (System.Exception exception)
            {//02
                // An exception ends the write here, returning the warnings collected so far
                // followed by the exception text.
                return message + "\n" + exception.Message;
            }//02

            // Sample values
            try
            {//03
                // Each string is copied by strcpy into a zeroed buffer of its CAM_N_ size, and the
                // last byte is always kept NUL, so a 70-character title is stored as its first 64
                // characters. A null string field throws inside strcpy, and the catch below turns
                // that into the returned message.
                byte[] __Zstring = new byte[65];
                strcpy(__Zstring, stData.szSampleTitle);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_STITLE, 0, 0, __Zstring, 65);
                if (rc != spLib.S_OK)
                {//04
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_STITLE: 0x" + eCode.ToString("x").ToUpper();
                }//04
                __Zstring = new byte[65];
                strcpy(__Zstring, stData.szSampleDesc1);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_SDESC1, 0, 0, __Zstring, 65);
                if (rc != spLib.S_OK)
                {//05
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_SDESC1: 0x" + eCode.ToString("x").ToUpper();
                }//05
                __Zstring = new byte[65];
                strcpy(__Zstring, stData.szSampleDesc2);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_SDESC2, 0, 0, __Zstring, 65);
                if (rc != spLib.S_OK)
                {//06
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_SDESC2: 0x" + eCode.ToString("x").ToUpper();
                }//06
                __Zstring = new byte[65];
                strcpy(__Zstring, stData.szSampleDesc3);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_SDESC3, 0, 0, __Zstring, 65);
                if (rc != spLib.S_OK)
                {//07
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_SDESC3: 0x" + eCode.ToString("x").ToUpper();
                }//07
                __Zstring = new byte[65];
                strcpy(__Zstring, stData.szSampleDesc4);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_SDESC4, 0, 0, __Zstring, 65);
                if (rc != spLib.S_OK)
                {//08
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_SDESC4: 0x" + eCode.ToString("x").ToUpper();
                }//08
                __Zstring = new byte[17];
                strcpy(__Zstring, stData.szSampleIdent);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_SIDENT, 0, 0, __Zstring, 17);
                if (rc != spLib.S_OK)
                {//09
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_SIDENT: 0x" + eCode.ToString("x").ToUpper();
                }//09
                __Zstring = new byte[17];
                strcpy(__Zstring, stData.szSampleType);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_STYPE, 0, 0, __Zstring, 17);
                if (rc != spLib.S_OK)
                {//010
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_STYPE: 0x" + eCode.ToString("x").ToUpper();
                }//010
                __Zstring = new byte[17];
                strcpy(__Zstring, stData.szSampleGeometry);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_SGEOMTRY, 0, 0, __Zstring, 17);
                if (rc != spLib.S_OK)
                {//011
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_SGEOMTRY: 0x" + eCode.ToString("x").ToUpper();
                }//011
                dQuan = C_TimeToXdate(stData.stSampleStartTime);
                rc = Win32.SadPutParamDouble(m_hDSC, CAM_X_SDEPOSIT, 0, 0, ref dQuan, 8);
                if (rc != spLib.S_OK)
                {//012
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_X_SDEPOSIT: 0x" + eCode.ToString("x").ToUpper();
                }//012
                dQuan = C_TimeToXdate(stData.stSampleStopTime);
                rc = Win32.SadPutParamDouble(m_hDSC, CAM_X_STIME, 0, 0, ref dQuan, 8);
                if (rc != spLib.S_OK)
                {//013
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_X_STIME: 0x" + eCode.ToString("x").ToUpper();
                }//013
                // The sample quantity written here replaces the 1.0 that SetDefaults stored, and
                // the units that follow replace its "Unit".
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_SQUANT, 1, 1, ref stData.fSampleWeight, 4);
                if (rc != spLib.S_OK)
                {//014
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_SQUANT: 0x" + eCode.ToString("x").ToUpper();
                }//014
                __Zstring = new byte[17];
                strcpy(__Zstring, stData.szSampleUnits);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_SUNITS, 1, 1, __Zstring, 17);
                if (rc != spLib.S_OK)
                {//015
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_SUNITS: 0x" + eCode.ToString("x").ToUpper();
                }//015
            }//03
            catch (System.Exception exception)
            {//016
                return message + "\n" + exception.Message;
            }//016

            // Efficiency calibration values
            try
            {//017
                // The efficiency header mirrors the read side: the calibration date, then geometry
                // and detector descriptions in 17-byte buffers.
                dQuan = C_TimeToXdate(stData.stEffCalTime);
                rc = Win32.SadPutParamDouble(m_hDSC, CAM_X_DCALTIME, 1, 1, ref dQuan, 8);
                if (rc != spLib.S_OK)
                {//018
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_X_DCALTIME: 0x" + eCode.ToString("x").ToUpper();
                }//018
                Byte[] __Zstring = new byte[17];
                strcpy(__Zstring, stData.szGeometryDesc);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_GEOMETRY, 1, 1, __Zstring, 17);
                if (rc != spLib.S_OK)
                {//019
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_GEOMETRY: 0x" + eCode.ToString("x").ToUpper();
                }//019
                __Zstring = new byte[17];
                strcpy(__Zstring, stData.szDetectorDesc);
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_DETECTOR, 1, 1, __Zstring, 17);
                if (rc != spLib.S_OK)
                {//020
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_T_DETECTOR: 0x" + eCode.ToString("x").ToUpper();
                }//020
            }//017
            catch (System.Exception exception)
            {//021
                return message + "\n" + exception.Message;
            }//021
            try
            {//022
                // Pr receives up to 8 fit coefficients. svx and fwx hold ln(energy) and
                // ln(efficiency) for each point, and f holds unit weights. _Coefs (7 slots) and
                // _CoefsHigh (10 slots) are what actually gets written, and any slot no branch
                // fills stays zero.
                double[] Pr = new double[8];
                double[] svx = new double[stData.nEffprs];
                double[] fwx = new double[stData.nEffprs];
                double[] f = new double[stData.nEffprs];
                float[] _Coefs = new float[7];
                float[] _CoefsHigh = new float[10];

                // Read with default values - probably a big mistake to do this!
                float _knee = 1.0F;
                int iLowDeg = 0;
                int iHighDeg = 0;
                for (int i = 0; i < stData.nEffprs; i++)
                {//023
                    // Each point is written as four floats, [energy, efficiency, 0, efficiency *
                    // 0.05], in the same 16-byte layout Read_CAM reads; an efficiency of 0.02 is
                    // stored with 0.001 in the last slot.
                    float[] fArray = new float[4];
                    fArray[0] = stData.fEffEnergy[i];
                    fArray[1] = stData.fEfficiency[i];
                    fArray[2] = 0.0f; 		// No uncertainties stored in memory
                    fArray[3] = stData.fEfficiency[i] * 0.05f;	// so use 5.0% uncs
                    rc = Win32.SadPutStruct(m_hDSC, WST_EFEntry, 1, (ushort)(i + 1), fArray, 16);
                    if (rc != spLib.S_OK)
                    {//024
                        eCode = SadStat(m_hDSC, rc);
                        message += newLine + "WriteCAM-W- Error writing energy-efficiency data: 0x" + eCode.ToString("x").ToUpper();
                    }//024
                    // Math.Log of an efficiency of zero gives negative infinity, and of a negative
                    // one NaN; such values go into the fit arrays unchanged.
                    svx[i] = Math.Log(stData.fEffEnergy[i]);
                    fwx[i] = Math.Log(stData.fEfficiency[i]);
                    f[i] = 1.0;
                }//023

                int nEffprs = stData.nEffprs;
                int m = 5;
                int w = 0;
                // With more than four points and a high degree of 0, the log-log points are fitted
                // with m = 5 coefficients into the high set alone. The knee is 1.0, the low degree
                // 0 and the high degree 4, so the low coefficients stay zero. Six points with
                // degree 0 take this path; four points do not.
                if (nEffprs > 4 && stData.lEFFDegreeHigh == 0)
                {//025
                    double error;
                    POLYFIT.FIT(svx, fwx, f, (int)nEffprs, (int)m, w, Pr, out error);

                    _knee = 1.0F;
                    iLowDeg = 0;
                    iHighDeg = 4;
                    for (int i = 0; i < m; i++)
                        _CoefsHigh[i] = (float)Pr[i];
                }//025
                else if (stData.lEFFDegreeHigh >= 4 && stData.lEnergyUnits == 0)
                {//026
                    // A high degree of 4 or more with lEnergyUnits 0, the value Read_CAM sets,
                    // copies the stored knee, degrees and all coefficients through unchanged, so a
                    // file read and then written keeps its efficiency curve.
                    _knee = stData.fEFFknee;
                    iLowDeg = stData.lEFFDegreeLow;
                    iHighDeg = stData.lEFFDegreeHigh;
                    _Coefs[0] = stData.fEff0Low;
                    _Coefs[1] = stData.fEff1Low;
                    _Coefs[2] = stData.fEff2Low;
                    _Coefs[3] = stData.fEff3Low;
                    _Coefs[4] = stData.fEff4Low;
                    _Coefs[5] = stData.fEff5Low;
                    _CoefsHigh[0] = stData.fEff0High;
                    _CoefsHigh[1] = stData.fEff1High;
                    _CoefsHigh[2] = stData.fEff2High;
                    _CoefsHigh[3] = stData.fEff3High;
                    _CoefsHigh[4] = stData.fEff4High;
                    _CoefsHigh[5] = stData.fEff5High;
                    _CoefsHigh[6] = stData.fEff6High;
                    _CoefsHigh[7] = stData.fEff7High;
                    _CoefsHigh[8] = stData.fEff8High;
                    _CoefsHigh[9] = stData.fEff9High;
                }//026
                else if (stData.lEFFDegreeHigh == 5 &&      /* just write calibration */
                    stData.lEnergyUnits == 1)
                {//028
                    // This branch is reached only with a high degree of exactly 5 and lEnergyUnits
                    // 1, because the branch above already takes degree 5 when the units are 0. It
                    // evaluates the stored series at the standard energies and refits two
                    // quadratic pieces, m = 3, split at a knee of 120.
                    StandardEnergies StdEnergies = new StandardEnergies();
                    _knee = 120.0F;
                    m = 3;
                    w = 0;
                    iQuan = StdEnergies.Energy.Length;
                    double[] InData = new double[iQuan];
                    double[] OutData = new double[iQuan];
                    double[] Weights = new double[iQuan];
                    double[] Coef = new double[m];
                    double error = 0.0;
                    // Low energy range
                    if (_knee > 60.0F)
                    {//029
                        // With the knee fixed at 120, the test above is always true and the
                        // low-range fit always runs; p counts the standard energies at or below
                        // the knee.
                        int p = 0;
                        for (int i = 0; i < iQuan; i++)
                        {//030
                            if (StdEnergies.Energy[i] > _knee) break;
                            try
                            {//031
                                double dEnergy = (StdEnergies.Energy[i] / 1000f);
                                InData[p] = Math.Log(StdEnergies.Energy[i]);
                                // The efficiency is evaluated as fEff0High*e + fEff1High +
                                // fEff2High/e + fEff3High/e^2 + fEff4High/e^3 + fEff5High/e^4,
                                // with e = energy / 1000. It is fitted against ln(energy), and the
                                // fitted value is the efficiency itself, not its log.
                                OutData[p] = stData.fEff0High * Math.Pow(dEnergy, 1.0) +
                                    stData.fEff1High * Math.Pow(dEnergy, 0.0) +
                                    stData.fEff2High * Math.Pow(dEnergy, -1.0) +
                                    stData.fEff3High * Math.Pow(dEnergy, -2.0) +
                                    stData.fEff4High * Math.Pow(dEnergy, -3.0) +
                                    stData.fEff5High * Math.Pow(dEnergy, -4.0);
                                Weights[p] = 1.0;
                                p++;
                            }//031
                            catch (System.Exception exception)
                            {//032
                                return message = message + exception.Message;
                            }//032
                        }//030
                        // Now do the fit for the low range
                        if (p > 0)
                            POLYFIT.FIT(InData, OutData, Weights, p, m, w, Coef, out error);
                        // Put the coefs into place
                        iLowDeg = (int)m - 1;
                        // iLowDeg becomes m - 1 = 2 even when p is 0 and no fit runs; Coef then
                        // still holds its initial zeros, and those are copied.
                        for (int i = 0; i < m; i++)
                            _Coefs[i] = (float)Coef[i];
                    }//029
                    // High energy range
                    iQuan = 0;
                    // Energies below the knee are skipped here, so an energy of exactly 120 is
                    // used in both ranges. InData, OutData and Coef are reused from index 0; if no
                    // energy reaches the knee, the high coefficients repeat the low-range ones.
                    for (int i = 0; i < StdEnergies.Energy.Length; i++)
                    {//033
                        if (StdEnergies.Energy[i] < _knee) continue;
                        try
                        {//034
                            double dEnergy = (StdEnergies.Energy[i] / 1000f);
                            InData[iQuan] = Math.Log(StdEnergies.Energy[i]);
                            OutData[iQuan] = stData.fEff0High * Math.Pow(dEnergy, 1.0) +
                                stData.fEff1High * Math.Pow(dEnergy, 0.0) +
                                stData.fEff2High * Math.Pow(dEnergy, -1.0) +
                                stData.fEff3High * Math.Pow(dEnergy, -2.0) +
                                stData.fEff4High * Math.Pow(dEnergy, -3.0) +
                                stData.fEff5High * Math.Pow(dEnergy, -4.0);
                            Weights[iQuan] = 1.0;
                            iQuan++;
                        }//034
                        catch (System.Exception exception)
                        {//035
                            return message = message + exception.Message;
                        }//035
                    }//033
                    if (iQuan > 0)
                        POLYFIT.FIT(InData, OutData, Weights, iQuan, m, w, Coef, out error);

                    iHighDeg = (int)m - 1;
                    for (int i = 0; i < m; i++)
                        _CoefsHigh[i] = (float)Coef[i];
                }//028

                // The knee, both degrees and all 16 coefficient slots are written whichever branch
                // ran. When no branch is taken, for example three points with a high degree of 0,
                // the file gets knee 1.0, degrees 0 and all-zero coefficients.
                float _fKnee = _knee;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_CROSSOVER, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//037
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_CROSSOVER: 0x" + eCode.ToString("x").ToUpper();
                }//037
                int _iLowDeg = iLowDeg;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_DLDEGREE, 1, 1, ref _iLowDeg, 8);
                if (rc != spLib.S_OK)
                {//038
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_L_DLDEGREE: 0x" + eCode.ToString("x").ToUpper();
                }//038
                // One float temporary is reassigned for each coefficient because the write takes
                // its value by reference; _Coefs[0] to [5] go to DLCALFAC1 to 6.
                _fKnee = _Coefs[0];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC1, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//039
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC1: 0x" + eCode.ToString("x").ToUpper();
                }//039
                _fKnee = _Coefs[1];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC2, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//040
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC2: 0x" + eCode.ToString("x").ToUpper();
                }//040
                _fKnee = _Coefs[2];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC3, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//041
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC3: 0x" + eCode.ToString("x").ToUpper();
                }//041
                _fKnee = _Coefs[3];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC4, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//042
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC4: 0x" + eCode.ToString("x").ToUpper();
                }//042
                _fKnee = _Coefs[4];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC5, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//043
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC5: 0x" + eCode.ToString("x").ToUpper();
                }//043
                _fKnee = _Coefs[5];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DLCALFAC6, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//044
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DLCALFAC6: 0x" + eCode.ToString("x").ToUpper();
                }//044
                // The same integer temporary now carries the high degree, followed by
                // _CoefsHigh[0] to [9] for DHCALFAC1 to 10.
                _iLowDeg = iHighDeg;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_DHDEGREE, 1, 1, ref _iLowDeg, 8);
                if (rc != spLib.S_OK)
                {//045
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_L_DHDEGREE: 0x" + eCode.ToString("x").ToUpper();
                }//045
                _fKnee = _CoefsHigh[0];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC1, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//046
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC1: 0x" + eCode.ToString("x").ToUpper();
                }//046
                _fKnee = _CoefsHigh[1];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC2, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//047
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC2: 0x" + eCode.ToString("x").ToUpper();
                }//047
                _fKnee = _CoefsHigh[2];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC3, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//048
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC3: 0x" + eCode.ToString("x").ToUpper();
                }//048
                _fKnee = _CoefsHigh[3];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC4, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//049
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC4: 0x" + eCode.ToString("x").ToUpper();
                }//049
                _fKnee = _CoefsHigh[4];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC5, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//050
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC5: 0x" + eCode.ToString("x").ToUpper();
                }//050
                _fKnee = _CoefsHigh[5];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC6, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//051
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC6: 0x" + eCode.ToString("x").ToUpper();
                }//051
                _fKnee = _CoefsHigh[6];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC7, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//052
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC7: 0x" + eCode.ToString("x").ToUpper();
                }//052
                _fKnee = _CoefsHigh[7];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC8, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//053
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC8: 0x" + eCode.ToString("x").ToUpper();
                }//053
                _fKnee = _CoefsHigh[8];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC9, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//054
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC9: 0x" + eCode.ToString("x").ToUpper();
                }//054
                _fKnee = _CoefsHigh[9];
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DHCALFAC10, 1, 1, ref _fKnee, 4);
                if (rc != spLib.S_OK)
                {//055
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error writing CAM_F_DHCALFAC10: 0x" + eCode.ToString("x").ToUpper();
                }//055

                // Both end channels are set 5 below the channel count, for example 4096 channels
                // give 4091, replacing the 65535 that SetDefaults wrote.
                iQuan = stData.nChannels - 5;	// Set the peak search range -- this tends to fix the BNNG problem
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_PAEND, 1, 1, ref iQuan, 8);
                if (rc != spLib.S_OK)
                {//056
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing CAM_L_PAEND: 0x" + eCode.ToString("x").ToUpper();
                }//056
                iQuan = stData.nChannels - 5;	// this will fix the BNN problem above
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_PEAKEND, 1, 1, ref iQuan, 8);
                if (rc != spLib.S_OK)
                {//057
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing CAM_L_PEAKEND: 0x" + eCode.ToString("x").ToUpper();
                }//057
            }//022
            catch (System.Exception exception)
            {//058
                return message + "\n" + exception.Message;
            }//058
            try
            {//059
                // Each calibration point is written as five floats with the record advancing, the
                // same 20-byte layout Read_CAM reads, with fixed values in slots [2] and [4].
                for (int i = 0; i < stData.nFWpts; i++)
                {//060
                    float[] fArray = new float[5];
                    fArray[0] = stData.fEnergy[i];
                    fArray[1] = stData.fCentroid[i];
                    fArray[2] = 0.02f;									// what is a sensible centroid precision?
                    fArray[3] = stData.fFWHM[i];
                    // Multiplying by fEGain undoes the division Read_CAM applies on reading, so a
                    // width of 6.0 with a gain of 0.3 is stored as 1.8.
                    fArray[3] *= stData.fEGain;
                    fArray[4] = 0.0f;									// what is a sensible fwhm precision?
                    rc = Win32.SadPutStruct(m_hDSC, WST_EnergyCal, (ushort)(i + 1), 1, fArray, 20);
                    if (rc != spLib.S_OK)
                    {//062
                        eCode = SadStat(m_hDSC, rc);
                        message += newLine + "WriteCAM-W- Error writing energy-centroid-FWHM calibration data: 0x" + eCode.ToString("x");
                    }//062
                }//060
            }//059
            catch (System.Exception exception)
            {//063
                return message + "\n" + exception.Message;
            }//063

            // Writing Spectrum
            try
            {//064
                int[] tempSwap = new int[128];
                // The spectrum is written in 128-channel blocks starting at channel c + 1, using
                // the same integer division as the read, so channels after the last full block are
                // not written. Each failed block adds a warning and the loop goes on.
                for (int i = 0; i < stData.nChannels / 128; i++)
                {//065
                    int c = i * 128;
                    for (int j = 0; j < 128; j++)
                    {//066
                        tempSwap[j] = (int)stData.specData[c + j];
                    }//066
                    rc = Win32.SadPutSpectrum(m_hDSC, (ushort)(c + 1), 128, tempSwap);
                    if (rc != spLib.S_OK)
                    {//067
                        eCode = SadStat(m_hDSC, rc);
                        message += newLine + "WriteCAM-W- Error writing spectrum data: 0x" + eCode.ToString("x");
                    }//067
                }//065
            }//064
            catch (System.Exception exception)
            {//068
                return message + "\n" + exception.Message;
            }//068

            // Close the DataSource now that we're All done.
            try
            {//069
                // Flush commits the changes before the source is closed. Flush, close and delete
                // each report their own warning, and none of them stops the next from running.
                rc = Win32.SadFlush(m_hDSC);
                if (rc != spLib.S_OK)
                {//070
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error saving changes to the new configuration: 0x" + eCode.ToString("x");
                }//070

                rc = Win32.SadCloseDataSource(m_hDSC);
                if (rc != spLib.S_OK)
                {//071
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error closing the DataSource: 0x" + eCode.ToString("x");
                }//071

                rc = Win32.SadDeleteDSC(m_hDSC);
                if (rc != spLib.S_OK)
                {//072
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "WriteCAM-W- Error deleting the DSC: 0x" + eCode.ToString("x");
                }//072
            }//069
            catch (System.Exception exception)
            {//073
                return message + "\n" + exception.Message;
            }//073
            return message;
        }//01

        /// <summary>
        /// Writes a fixed baseline of acquisition, processing, peak-search, identification, MDA,
        /// report and library parameters. bNaI chooses between two value sets for the width,
        /// tolerance, window and rejection settings; Write_CAM passes false. Each failed write adds
        /// a SetDefPs-W- line to the returned string, and an exception stops at that point and
        /// returns the lines so far with its message.
        /// </summary>
        private static string SetDefaults(int m_hDSC, bool bNaI)
        {
            // Setup the default configuration
            // Acquisition parameters
            short rc;
            int iQuan;
            uint eCode;
            byte[] _Zstring;
            float _fValue;
            string message = string.Empty;
            try
            {//01
                // The channel width is set to 4 bytes, matching the 32-bit integer counts
                // Write_CAM sends, with a single row and a single group.
                iQuan = 4;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_BYTES, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//02
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing BYTES: 0x" + eCode.ToString("x").ToUpper();
                }//02
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_ROWS, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//03
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ROWS: 0x" + eCode.ToString("x").ToUpper();
                }//03
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_GROUPS, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//04
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing GROUPS: 0x" + eCode.ToString("x").ToUpper();
                }//04

                // Processing attributes
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECFENCAL, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//05
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ECFENCAL: 0x" + eCode.ToString("x").ToUpper();
                }//05
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECFFWCAL, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//06
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ECFFWCAL: 0x" + eCode.ToString("x").ToUpper();
                }//06
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECFT1CAL, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//07
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ECFT1CAL: 0x" + eCode.ToString("x").ToUpper();
                }//07
                // The 0 written for the number of energy terms is replaced by 3 in Write_CAM once
                // the actual calibration is written.
                iQuan = 0;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_ECALTERMS, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//08
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ECALTERMS: 0x" + eCode.ToString("x").ToUpper();
                }//08
                iQuan = 10;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_ITERATIONS, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//09
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ITERATIONS: 0x" + eCode.ToString("x").ToUpper();
                }//09
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_PEAKSTART, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//010
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PEAKSTART: 0x" + eCode.ToString("x").ToUpper();
                }//010
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_PASTART, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//011
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PASTART: 0x" + eCode.ToString("x").ToUpper();
                }//011
                iQuan = 19;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_MSCHANS, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//012
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing MSCHANS: 0x" + eCode.ToString("x").ToUpper();
                }//012
                iQuan = 2;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_NBACKTERMS, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//013
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing NBACKTERMS: 0x" + eCode.ToString("x").ToUpper();
                }//013
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_PRGAINSHFT, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//014
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PRGAINSHFT: 0x" + eCode.ToString("x").ToUpper();
                }//014
                iQuan = 10;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_MAXGAINPASS, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//015
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing MAXGAINPASS: 0x" + eCode.ToString("x").ToUpper();
                }//015
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_NSIGMA, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//016
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing NSIGMA: 0x" + eCode.ToString("x").ToUpper();
                }//016
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_SHOWROIS, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//017
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing SHOWROIS: 0x" + eCode.ToString("x").ToUpper();
                }//017
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_DOUNKSRCH, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//018
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing DOUNKSRCH: 0x" + eCode.ToString("x").ToUpper();
                }//018
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_CURSORCH, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//019
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing CURSORCH: 0x" + eCode.ToString("x").ToUpper();
                }//019
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_RPTFSCREEN, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//020
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing RPTFSCREEN: 0x" + eCode.ToString("x").ToUpper();
                }//020
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_RPTFNEWFILE, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//021
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing RPTFNEWFILE: 0x" + eCode.ToString("x").ToUpper();
                }//021
                // 65535 fills both end channels until Write_CAM replaces them with the channel
                // count minus 5.
                iQuan = 65535;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_PEAKEND, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//022
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PEAKEND: 0x" + eCode.ToString("x").ToUpper();
                }//022
                iQuan = 65535;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_PAEND, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//023
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PAEND: 0x" + eCode.ToString("x").ToUpper();
                }//023

                // Real numbers
                _fValue = 50.0f;
                // The width constant is set only here; Write_CAM writes the offset and slope but
                // never this value.
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMCONST, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//024
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing FWHMCONST: 0x" + eCode.ToString("x").ToUpper();
                }//024
                _fValue = 1.0f;
                // The quantity 1.0 written here is replaced by stData.fSampleWeight in Write_CAM.
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_SQUANT, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//025
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing SQUANT: 0x" + eCode.ToString("x").ToUpper();
                }//025
                _fValue = 3.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_SENSITVTY, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//026
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing SENSITVTY: 0x" + eCode.ToString("x").ToUpper();
                }//026
                _fValue = 4.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_CHISENSITVTY, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//027
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing CHISENSITVTY: 0x" + eCode.ToString("x").ToUpper();
                }//027
                _fValue = 4.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_RSENSITVTY, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//028
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing RSENSITVTY: 0x" + eCode.ToString("x").ToUpper();
                }//028
                _fValue = 1.75f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_SECSENS, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//029
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing SECSENS: 0x" + eCode.ToString("x").ToUpper();
                }//029
                _fValue = 1.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_SUMSENSITVTY, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//030
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing SUMSENSITVTY: 0x" + eCode.ToString("x").ToUpper();
                }//030
                _fValue = 1.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_SQUANTMULT, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//031
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing SQUANTMULT: 0x" + eCode.ToString("x").ToUpper();
                }//031
                _fValue = 0.3f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_OVERWIND1, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//032
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing OVERWIND1: 0x" + eCode.ToString("x").ToUpper();
                }//032
                _fValue = 0.3f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_OVERWIND2, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//033
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing OVERWIND2: 0x" + eCode.ToString("x").ToUpper();
                }//033
                _fValue = 2.5f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_REJMDASIG, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//034
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing REJMDASIG: 0x" + eCode.ToString("x").ToUpper();
                }//034
                _fValue = 3.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_REJMDACONST, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//035
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing REJMDACONST: 0x" + eCode.ToString("x").ToUpper();
                }//035
                _fValue = 6.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_UNIDCONST, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//036
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing UNIDCONST: 0x" + eCode.ToString("x").ToUpper();
                }//036
                _fValue = 8.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_HALFLIFERAT, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//037
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing HALFLIFERAT: 0x" + eCode.ToString("x").ToUpper();
                }//037
                _fValue = 75.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_ABUNDANLIM, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//038
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ABUNDANLIM: 0x" + eCode.ToString("x").ToUpper();
                }//038
                _fValue = 3.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_WTMLIMIT, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//039
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing WTMLIMIT: 0x" + eCode.ToString("x").ToUpper();
                }//039
                _fValue = 3.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_VPWIDTH, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//040
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing VPWIDTH: 0x" + eCode.ToString("x").ToUpper();
                }//040
                _fValue = 5.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_MDACONFID, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//041
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing MDACONFID: 0x" + eCode.ToString("x").ToUpper();
                }//041
                _fValue = 1.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_ACTIVMULT, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//042
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ACTIVMULT: 0x" + eCode.ToString("x").ToUpper();
                }//042
                _fValue = 0.3f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_CONFID, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//043
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing CONFID: 0x" + eCode.ToString("x").ToUpper();
                }//043
                _fValue = 1.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_SIGMA, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//044
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing SIGMA: 0x" + eCode.ToString("x").ToUpper();
                }//044
                _fValue = 2.71f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_MDAADDCONST, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//045
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing MDAADDCONST: 0x" + eCode.ToString("x").ToUpper();
                }//045
                _fValue = 3.29f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_MDAMULTCONST, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//046
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing MDAMULTCONST: 0x" + eCode.ToString("x").ToUpper();
                }//046

                // Parameters
                _Zstring = new byte[5];
                // Text values go through strcpy into buffers of their CAM_N_ size: "PHA " uses all
                // four characters of the 5-byte acquisition mode buffer, and "Derived" uses all
                // seven characters of the 8-byte weighting buffer, each leaving one NUL.
                strcpy(_Zstring, "PHA ");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_ACQMOD, 1, 1, _Zstring, 5);
                if (rc != spLib.S_OK)
                {//047
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ACQMOD: 0x" + eCode.ToString("x").ToUpper();
                }//047
                _Zstring = new byte[9];
                strcpy(_Zstring, "POLY");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_ECALTYPE, 1, 1, _Zstring, 9);
                if (rc != spLib.S_OK)
                {//048
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ECALTYPE: 0x" + eCode.ToString("x").ToUpper();
                }//048
                _Zstring = new byte[17];
                // "Unit" is replaced by stData.szSampleUnits in Write_CAM.
                strcpy(_Zstring, "Unit");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_SUNITS, 1, 1, _Zstring, 17);
                if (rc != spLib.S_OK)
                {//049
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing SUNITS: 0x" + eCode.ToString("x").ToUpper();
                }//049
                _Zstring = new byte[6];
                strcpy(_Zstring, "Net");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_ROIPSTYP, 1, 1, _Zstring, 6);
                if (rc != spLib.S_OK)
                {//050
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ROIPSTYP: 0x" + eCode.ToString("x").ToUpper();
                }//050
                _Zstring = new byte[5];
                strcpy(_Zstring, "AUTO");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_GAINSHIFT, 1, 1, _Zstring, 5);
                if (rc != spLib.S_OK)
                {//051
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing GAINSHIFT: 0x" + eCode.ToString("x").ToUpper();
                }//051
                _Zstring = new byte[8];
                strcpy(_Zstring, "Derived");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_WEIGHTING, 1, 1, _Zstring, 8);
                if (rc != spLib.S_OK)
                {//052
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing WEIGHTING: 0x" + eCode.ToString("x").ToUpper();
                }//052
                _Zstring = new byte[17];
                strcpy(_Zstring, "uCi");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_ACTIVUNITS, 1, 1, _Zstring, 17);
                if (rc != spLib.S_OK)
                {//053
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ACTIVUNITS: 0x" + eCode.ToString("x").ToUpper();
                }//053
                _fValue = 2.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_PRFWHMPKLEFT, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//054
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PRFWHMPKLEFT: 0x" + eCode.ToString("x").ToUpper();
                }//054
                _fValue = 2.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_PRFWHMPKRGHT, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//055
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PRFWHMPKRGHT: 0x" + eCode.ToString("x").ToUpper();
                }//055
                _fValue = 5.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_PRFWHMPKMULT, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//056
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PRFWHMPKMULT: 0x" + eCode.ToString("x").ToUpper();
                }//056
                _fValue = 3.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_UNIDREJ, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//059
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing UNIDREJ: 0x" + eCode.ToString("x").ToUpper();
                }//059
                _fValue = 0.5f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_DCSAMPDIST, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//060
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing DCSAMPDIST: 0x" + eCode.ToString("x").ToUpper();
                }//060
                iQuan = 4;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_BACKGNDCHNS, 1, 1, ref iQuan, 8);
                if (rc != spLib.S_OK)
                {//061
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing BACKGNDCHNS: 0x" + eCode.ToString("x").ToUpper();
                }//061
                iQuan = 4;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_PRNBKCHN, 1, 1, ref iQuan, 8);
                if (rc != spLib.S_OK)
                {//062
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PRNBKCHN: 0x" + eCode.ToString("x").ToUpper();
                }//062
                iQuan = 0;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_USEAVRG, 1, 1, ref iQuan, 8);
                if (rc != spLib.S_OK)
                {//063
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing USEAVRG: 0x" + eCode.ToString("x").ToUpper();
                }//063
                _fValue = 1.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECSLOPE, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//064
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ECSLOPE: 0x" + eCode.ToString("x").ToUpper();
                }//064
                // With bNaI false, the offset 1.0 and slope 0.03 match the fallback width curve
                // Write_CAM writes when no usable width data exists.
                _fValue = bNaI ? -7.0f : 1.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMOFF, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//065
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing FWHMOFF: 0x" + eCode.ToString("x").ToUpper();
                }//065
                _fValue = bNaI ? 2.0f : 0.03f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_FWHMSLOPE, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//066
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing FWHMSLOPE: 0x" + eCode.ToString("x").ToUpper();
                }//066
                _fValue = bNaI ? 30.0f : 1.5f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_ECALTOL, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//067
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ECACTOL: 0x" + eCode.ToString("x").ToUpper();
                }//067
                _fValue = bNaI ? 0.75f : 1.5f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_VARECALTOL, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//068
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing VARECALTOL: 0x" + eCode.ToString("x").ToUpper();
                }//068
                _fValue = bNaI ? 35.0f : 10.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_GSENSITVTY, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//069
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing GSENSITVTY: 0x" + eCode.ToString("x").ToUpper();
                }//069
                _fValue = bNaI ? 1.0f : 2.5f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_AREAWIND1, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//070
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing AREAWIND1: 0x" + eCode.ToString("x").ToUpper();
                }//070
                _fValue = bNaI ? 1.5f : 3.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_AREAWIND2, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//071
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing AREAWIND2: 0x" + eCode.ToString("x").ToUpper();
                }//071
                _fValue = bNaI ? 1.5f : 3.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_INTFWIND1, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//072
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing INTFWIND1: 0x" + eCode.ToString("x").ToUpper();
                }//072
                _fValue = bNaI ? 2.5f : 4.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_INTFWIND2, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//073
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing INTFWIND2: 0x" + eCode.ToString("x").ToUpper();
                }//073
                _fValue = bNaI ? 1.0f : 0.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_BACKREJ, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//074
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing BACKREJ: 0x" + eCode.ToString("x").ToUpper();
                }//074
                _fValue = bNaI ? 1.0f : 0.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_VARREJ, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//075
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing VARREJ: 0x" + eCode.ToString("x").ToUpper();
                }//075
                _fValue = bNaI ? 0.005f : 0.0001f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_GAINREJ, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//076
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing GAINREJ: 0x" + eCode.ToString("x").ToUpper();
                }//076
                _fValue = bNaI ? 0.5f : 1.5f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_UNIDETOL, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//077
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing UNIDETOL: 0x" + eCode.ToString("x").ToUpper();
                }//077
                _fValue = bNaI ? 20.0f : 1.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_TOLERANCE, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//078
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing TOLERANCE: 0x" + eCode.ToString("x").ToUpper();
                }//078
                _fValue = bNaI ? 0.5f : 1.0f;
                rc = Win32.SadPutParamSingle(m_hDSC, CAM_F_VARTOLERANCE, 1, 1, ref _fValue, 4);
                if (rc != spLib.S_OK)
                {//079
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing VARTOLERANCE: 0x" + eCode.ToString("x").ToUpper();
                }//079
                // The library and template entries are bare file names in 97-byte buffers, so each
                // can hold up to 96 characters of path.
                _Zstring = new byte[97];
                strcpy(_Zstring, "STDLIB.NLB");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_EXPLIB, 1, 1, _Zstring, 97);
                if (rc != spLib.S_OK)
                {//0103
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing EXPLIB: 0x" + eCode.ToString("x").ToUpper();
                }//0103
                _Zstring = new byte[97];
                strcpy(_Zstring, "STDLIB.NLB");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_PEAKLIB, 1, 1, _Zstring, 97);
                if (rc != spLib.S_OK)
                {//0104
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PEAKLIB: 0x" + eCode.ToString("x").ToUpper();
                }//0104
                _Zstring = new byte[97];
                strcpy(_Zstring, "ANALYSIS.TPL");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_REPTEMPLATE, 1, 1, _Zstring, 97);
                if (rc != spLib.S_OK)
                {//0105
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing REPTEMPLATE: 0x" + eCode.ToString("x").ToUpper();
                }//0105
                _Zstring = new byte[17];
                strcpy(_Zstring, "keV");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_ECALUNITS, 1, 1, _Zstring, 17);
                if (rc != spLib.S_OK)
                {//0106
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ECALUNITS: 0x" + eCode.ToString("x").ToUpper();
                }//0106
                _Zstring = new byte[9];
                // "SQRT" names the width curve type; it agrees with the line in the square root of
                // energy that Write_CAM stores as an offset and a slope.
                strcpy(_Zstring, "SQRT");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_FWCALTYPE, 1, 1, _Zstring, 9);
                if (rc != spLib.S_OK)
                {//0107
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing FWCALTYPE: 0x" + eCode.ToString("x").ToUpper();
                }//0107
                _Zstring = new byte[9];
                strcpy(_Zstring, "DUAL");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_EFFTYPE, 1, 1, _Zstring, 9);
                if (rc != spLib.S_OK)
                {//0108
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing EFFTYPE: 0x" + eCode.ToString("x").ToUpper();
                }//0108
                _Zstring = new byte[7];
                strcpy(_Zstring, "STEP");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_ROIPSBTYP, 1, 1, _Zstring, 7);
                if (rc != spLib.S_OK)
                {//0109
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing ROIPSBTYP: 0x" + eCode.ToString("x").ToUpper();
                }//0109
                _Zstring = new byte[17];
                strcpy(_Zstring, "HEADER");
                rc = Win32.SadPutParamBytes(m_hDSC, CAM_T_RPTSECTNAME, 1, 1, _Zstring, 17);
                if (rc != spLib.S_OK)
                {//0110
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing RPTSECTNAME: 0x" + eCode.ToString("x").ToUpper();
                }//0110
                iQuan = 1;
                rc = Win32.SadPutParamInt32(m_hDSC, CAM_L_PRUSEVBKCHN, 1, 1, ref iQuan, 4);
                if (rc != spLib.S_OK)
                {//0111
                    eCode = SadStat(m_hDSC, rc);
                    message += newLine + "SetDefPs-W- Error writing PRUSEVBKCHN: 0x" + eCode.ToString("x").ToUpper();
                }//0111
            }//01
            catch (System.Exception exception)
            {//0112
                return message + "\n" + exception.Message;
            }//0112
            return message;
        }//023

        /// <summary>
        /// Copies a string into a fixed buffer as NUL-terminated single-byte text. The buffer is
        /// zeroed, then at most length - 1 characters are copied, so the last byte is always 0;
        /// "keV" in 17 bytes fills bytes 0 to 2 and leaves 14 zeros. Convert.ToByte throws
        /// OverflowException for a character above 255, and a null string throws before the buffer
        /// is cleared.
        /// </summary>
        private static void strcpy(byte[] szParam, string parameter)
        {
            char[] param = new char[parameter.Length];
            param = parameter.ToCharArray(0, parameter.Length);
            // Clearing the whole buffer first leaves zeros after the copied text and in the final
            // byte, whatever the buffer held before.
            Array.Clear(szParam, 0, szParam.Length);
            // The bound is the smaller of the string length and one less than the buffer length,
            // so a string that is too long is cut and the terminator is never overwritten.
            for (int i = 0; i < Math.Min(szParam.Length - 1, parameter.Length); i++)
            {
                szParam[i] = Convert.ToByte(param[i]);
            }
        }

        #endregion
    }
}
