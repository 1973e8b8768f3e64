/*
 * Holds two read-only version strings, Min and Current, as static fields visible only inside this
 * assembly.
 */
namespace C1.Win.C1Themes
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
	internal class ControlThemeVersion
	{
		public static readonly string Min = "1.0 4.5.20133.12";
		public static readonly string Current = "1.1 4.5.20141.20";
	}
}
