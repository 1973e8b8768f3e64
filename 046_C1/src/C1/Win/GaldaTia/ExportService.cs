using System.Collections.Generic;
using System.Drawing.Printing;
using C1.TalreNex;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Stand-in for the loader of the export and preview engine that the grid's print info uses.
	/// That engine is not part of this build, so <see cref="Load"/> finds none, <see cref="Loaded"/>
	/// stays false and the print info offers no export providers.
	/// </summary>
	internal class ExportService
	{
		private readonly PrintInfo _printInfo;

		public ExportService(PrintInfo printInfo)
		{
			_printInfo = printInfo;
		}

		/// <summary>Whether an export engine has been found.</summary>
		public static bool Loaded
		{
			get { return false; }
		}

		/// <summary>Looks for the export engine (there is none in this build).</summary>
		public static void Load()
		{
		}

		/// <summary>Export providers of all formats (none without an engine).</summary>
		public static List<object> GetProviders()
		{
			return new List<object>();
		}

		/// <summary>Export providers of one format (none without an engine).</summary>
		public static List<object> GetProvider(string exportType)
		{
			return new List<object>();
		}

		/// <summary>File dialog filter listing the formats of providers (empty without an engine).</summary>
		public static string FormatFilter(List<object> providers)
		{
			return string.Empty;
		}

		public void SetExportDocument(object exportProvider, C1PrintDocument document)
		{
		}

		public void Export(object exportProvider, string fileName)
		{
		}

		public void Preview(C1PrintDocument document)
		{
		}

		public void Print(C1PrintDocument document, PrinterSettings printerSettings)
		{
		}
	}
}
