/*
 * Assembly and product name constants, hidden from the property grid and from editor browsing.
 */
using System.ComponentModel;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
static class TrueDBGridInfo
{
	public const string AssemblyName = "C1.Win.GaldaTia";
	public const string GridProductName = "TrueDBGrid for .NET";
}
