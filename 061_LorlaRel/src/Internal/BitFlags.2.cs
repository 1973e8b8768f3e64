/*
 * Named integer constants for single-bit masks from bit 0 up to bit 31, plus a power-of-two
 * constant and three further numeric constants, all compile-time values shared by code that
 * combines or tests flags.
 */
namespace Internal {
    internal static class BitFlags {
        public const int Bit0 = 1 ;
        public const int Bit1 = 2 ;
        public const int Bit2 = 4 ;
        public const int Bit3 = 8 ;
        public const int Bit4 = 16 ;
        public const int Bit5 = 32 ;
        public const int Bit6 = 64 ;
        public const int Bit7 = 128 ;
        public const int Bit8 = 256 ;
        public const int Bit9 = 512 ;
        public const int Bit10 = 1024 ;
        public const int Bit11 = 2048 ;
        public const int Bit12 = 4096 ;
        public const int Bit13 = 8192 ;
        public const int Bit14 = 16384 ;
        public const int Bit15 = 32768 ;
        public const int Bit16 = 65536 ;
        public const int Bit17 = 131072 ;
        public const int Bit18 = 262144 ;
        public const int Bit19 = 524288 ;
        public const int Bit20 = 1048576 ;
        public const int Bit21 = 2097152 ;
        public const int Bit22 = 4194304 ;
        public const int Bit23 = 8388608 ;
        public const int Bit24 = 16777216 ;
        public const int Bit25 = 33554432 ;
        public const int Bit26 = 67108864 ;
        public const int Bit27 = 134217728 ;
        public const int Bit28 = 268435456 ;
        public const int Bit29 = 536870912 ;
        public const int Bit30 = 1073741824 ;
        /// <summary>
        /// Bit 31 is declared as uint because 2147483648 exceeds int.MaxValue (2147483647), so it
        /// would not compile as an int constant.
        /// </summary>
        public const uint Bit31 = 2147483648U ;
        /// <summary>
        /// Same value as Bit24, named as the power 2^24 rather than as a flag.
        /// </summary>
        public const int TwoPow24 = 16777216 ;
        public const int Constant1 = 294955 ;
        public const int Constant2 = 498379 ;
        public const int Constant3 = 3645131 ;
    } // class BitFlags
} // namespace
