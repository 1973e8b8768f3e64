/*
 * Defines named integer constants Index1 to Index24 for use elsewhere.
 */
using System.Runtime.InteropServices;
namespace Internal
{
    #region IndexConstants
    [StructLayout(LayoutKind.Sequential)]
    internal class IndexConstants
    {
        /// <summary>
        /// Each constant equals the number in its name, from 1 to 24; because they are const, their
        /// values are copied into the code that uses them at compile time.
        /// </summary>
        public const int
            Index1 = 1,
            Index2 = 2,
            Index3 = 3,
            Index4 = 4,
            Index5 = 5,
            Index6 = 6,
            Index7 = 7,
            Index8 = 8,
            Index9 = 9,
            Index10 = 10,
            Index11 = 11,
            Index12 = 12,
            Index13 = 13,
            Index14 = 14,
            Index15 = 15,
            Index16 = 16,
            Index17 = 17,
            Index18 = 18,
            Index19 = 19,
            Index20 = 20,
            Index21 = 21,
            Index22 = 22,
            Index23 = 23,
            Index24 = 24;
    }
    #endregion
}
