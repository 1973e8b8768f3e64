/*
 * Declares only compile-time integer constants, with no behaviour of its own; several runs restart
 * from 1, so a bare value does not show which constant produced it.
 */
using System.Windows.Forms;

/// <summary>
/// The class contains constants for theming support.
/// </summary>
internal class NativeConstants
{
	internal const int Constant01 = 1;
	internal const int Constant02 = 2;
	internal const int Constant03 = 3;
	internal const int Constant04 = 6;
	internal const int Constant05 = 1;
	internal const int Constant06 = 2;
	internal const int Constant07 = 3;
	internal const int Constant08 = 4;
	internal const int Constant09 = 5;
	internal const int Constant10 = 6;
	internal const int Constant11 = 1;
	internal const int Constant12 = 2;
	internal const int Constant13 = 3;
	internal const int Constant14 = 4;
	internal const int Constant15 = 1;
	internal const int Constant16 = 2;
	internal const int Constant17 = 3;
	internal const int Constant18 = 4;
	internal const int Constant19 = 5;
	internal const int Constant20 = 6;
	internal const int Constant21 = 7;
	/// <summary>
	/// Values 1, 2, 4 and 8 are single bits, and the ones after them are unions of two such bits,
	/// for example 3 = 1|2 and 12 = 4|8; 5 and 10 each appear under two names.
	/// </summary>
	internal const int Constant22 = 1;
	internal const int Constant23 = 2;
	internal const int Constant24 = 4;
	internal const int Constant25 = 8;
	internal const int Constant26 = 3;
	internal const int Constant27 = 12;
	internal const int Constant28 = 5;
	internal const int Constant29 = 10;
	internal const int Constant30 = 5;
	internal const int Constant31 = 10;
	internal const int Constant32 = 6;
	internal const int Constant33 = 9;
	internal const int Constant34 = 1;
	internal const int Constant35 = 2;
	internal const int Constant36 = 4;
	internal const int Constant37 = 8;
	internal const int Constant38 = 3;
	internal const int Constant39 = 6;
	internal const int Constant40 = 9;
	internal const int Constant41 = 12;
	/// <summary>
	/// 15 sets all four low bits, 1|2|4|8.
	/// </summary>
	internal const int Constant42 = 15;
	internal const int Constant43 = 16;
	internal const int Constant44 = 22;
	internal const int Constant45 = 19;
	internal const int Constant46 = 25;
	internal const int Constant47 = 28;
	/// <summary>
	/// Each value doubles the previous one, from 2048 (bit 11) to 32768 (bit 15), so these can be
	/// combined with bitwise OR without overlapping.
	/// </summary>
	internal const int Constant48 = 2048;
	internal const int Constant49 = 4096;
	internal const int Constant50 = 8192;
	internal const int Constant51 = 16384;
	internal const int Constant52 = 32768;
}
