/*
 * Holds the designer app's constant title and description strings; as const values, they are
 * compiled into each caller.
 */
#pragma warning disable 1591

namespace FlexReportDesignerApp
{
	using System.ComponentModel;

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public static class AssemblyNames 
	{
		public const string Title = "FlexReportDesigner App";
		public const string Desc = "FlexReport Designer Application for .NET";
	}
}

#pragma warning restore 1591
