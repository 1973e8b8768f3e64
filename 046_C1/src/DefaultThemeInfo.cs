using System;

/// <summary>
/// Theme format versions the grid reads (the same numbering as the theme reader of
/// C1.Win.Ribbon): a theme without a FormatVersion property is format 1.0, and from format 1.1 on
/// the background image no longer sits under the Background key.
/// </summary>
internal static class DefaultThemeInfo
{
	internal static readonly Version DefaultVersion = new Version(1, 0);

	internal static readonly Version BackImageFormatVersion = new Version(1, 1);
}
