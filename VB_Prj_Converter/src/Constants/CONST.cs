using System;

namespace Constants
{
    /// <summary>
    /// Holds compile-time constants, so callers embed these values when built and must be rebuilt
    /// to see a change.
    /// </summary>
    public static class CONST
    {
        /// <summary>
        /// The copyright.
        /// </summary>
        public const string COPYRIGHT = "Copyright © 2014 - 2019";

        /// <summary>
        /// The developer.
        /// </summary>
        public const string DEVELOPER = "Contoso Development";

        /// <summary>
        /// The distributer.
        /// </summary>
        public const string DISTRIBUTER = "Fabrikam";

        /// <summary>
        /// The version.
        /// </summary>
        public const string VERSION = "Version 6.0.1   ";

        /// <summary>
        /// The ver date.
        /// </summary>
        public const string VER_DATE = "Fall, 2019";

        /// <summary>
        /// gamma line flags
        /// </summary>
        [Flags]
        public enum BrCodeType
        {
            /// <summary>
            /// Each gamma-line flag is a distinct power of two so codes combine bitwise; for
            /// example Weak | Uncertain is 96, and a new flag needs the next free bit, 2048.
            /// </summary>
            Absolute = 1, Relative = 2, X_RAY = 4, Unresolved = 8, Complex = 16, Weak = 32
            , Uncertain = 64, LessThan = 128, P_511 = 256, SINGLE_ESCAPE = 512, DOUBLE_ESCAPE = 1024
        }

        /// <summary>
        /// nuclide generation modes
        /// </summary>
        [Flags]
        public enum GenMode
        {
            /// <summary>
            /// Generation modes are single bits and may be combined, so a nuclide produced by NTH
            /// and NAT carries the value 9.
            /// </summary>
            NTH = 1, NFA = 2, NFI = 4, NAT = 8, PHO = 16, CHA = 32
        }

        /// <summary>
        /// radiation mode references
        /// </summary>
        public enum RadMode
        {
            /// <summary>
            /// Radiation modes are exclusive values starting at zero, not flags, and must not be
            /// combined.
            /// </summary>
            GAMMA = 0, BETA = 1, ALPHA = 2
        }

        /// <summary>
        /// photopeak sort flags
        /// </summary>
        public enum SortFlag
        {
            /// <summary>
            /// Only one sort order applies at a time; ENERGY is zero and so is the default value of
            /// this type.
            /// </summary>
            ENERGY = 0, BRANCH = 1, SORTINDEX = 2
        }

        /// <summary>
        /// The zmax.
        /// </summary>
        public const int ZMAX = 131;

        /// <summary>
        /// The nmax.
        /// </summary>
        public const int NMAX = 256;

        /// <summary>
        /// The maxnucs.
        /// </summary>
        public const int MAXNUCS = 4500;
    }
}
