using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// The options a document source is printed with.
	/// </summary>
	public class C1PrintOptions
	{
		/// <summary>
		/// Gets or sets the pages to print (1-based); null prints the range of the printer settings.
		/// </summary>
		public OutputRange OutputRange { get; set; }

		public string PrintJobName { get; set; }

		/// <summary>
		/// Gets or sets whether the pages are printed last to first.
		/// </summary>
		public bool IsTurnOver { get; set; }

		public PageScaling PageScaling { get; set; }

		public bool OmitPrintDialog { get; set; }

		/// <summary>
		/// Gets or sets the resolution factor the page images are made at (1 makes them at 96 dpi).
		/// </summary>
		public double ImagesScaleFactor { get; set; } = 1;

		/// <summary>
		/// Gets or sets whether a page of the other orientation than the sheet is turned to fit it.
		/// </summary>
		public bool FlipLandscapeSheet { get; set; }

		public PrinterSettings PrinterSettings { get; set; }

		/// <summary>
		/// Gets or sets the page settings the sheets are printed with; null keeps the printer's.
		/// </summary>
		public PageSettings PageSettings { get; set; }
	}

	/// <summary>
	/// Prints the pages of a document source with print options.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class C1PrintManager
	{
		public BeldaTorSource DocumentSource { get; set; }

		public C1PrintOptions Options { get; set; }

		/// <summary>
		/// Prints the document source with <see cref="Options"/> (default options when null).
		/// </summary>
		public void Print()
		{
			C1PrintOptions options = Options ?? new C1PrintOptions();
			if (options.PrinterSettings == null)
				options.PrinterSettings = new PrinterSettings();
			InternalPrint(options);
		}

		protected abstract void InternalPrint(C1PrintOptions options);

		/// <summary>
		/// The pages (1-based) that the printer settings ask for.
		/// </summary>
		protected void GetPrintPageRange(PrinterSettings settings, out int startPage, out int endPage)
		{
			int pageCount = DocumentSource.PageCount;
			if (settings != null && settings.PrintRange == PrintRange.SomePages)
			{
				startPage = Math.Max(1, settings.FromPage);
				endPage = Math.Min(pageCount, settings.ToPage);
			}
			else
			{
				startPage = 1;
				endPage = pageCount;
			}
		}
	}

	/// <summary>
	/// Prints each page by drawing its fragments straight onto the sheet, scaled to fit the paper
	/// or the printable area with its aspect kept, centred.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class C1DXPrintManager : C1PrintManager
	{
		protected override void InternalPrint(C1PrintOptions options)
		{
			OutputRange range = options.OutputRange;
			if (range == null)
			{
				int startPage, endPage;
				GetPrintPageRange(options.PrinterSettings, out startPage, out endPage);
				range = new OutputRange(startPage, endPage);
			}
			var pages = new System.Collections.Generic.List<int>();
			using (var e = range.GetEnumerator(1, DocumentSource.PageCount))
				while (e.MoveNext())
					pages.Add(e.Current);
			if (options.IsTurnOver)
				pages.Reverse();
			if (pages.Count == 0)
				return;
			int next = 0;
			using (var document = new PrintDocument())
			{
				document.PrinterSettings = options.PrinterSettings;
				if (options.PageSettings != null)
					document.DefaultPageSettings = options.PageSettings;
				document.DocumentName = options.PrintJobName;
				document.PrintController = new StandardPrintController();
				document.PrintPage += (sender, e) =>
				{
					if (!DocumentSource.OnLongOperation((double)next / pages.Count, true))
					{
						e.Cancel = true;
						return;
					}
					C1Page page = DocumentSource.GetPage(pages[next] - 1);
					// Hundredths of an inch on the sheet; the page is in 1/96 inch.
					RectangleF area = options.PageScaling == PageScaling.FitToPrintableArea
						? new RectangleF(e.MarginBounds.Location, e.MarginBounds.Size)
						: new RectangleF(0, 0, e.PageBounds.Width, e.PageBounds.Height);
					float width = (float)page.PageWidth * 100f / 96f;
					float height = (float)page.PageHeight * 100f / 96f;
					float scale = Math.Min(area.Width / width, area.Height / height);
					e.Graphics.PageUnit = GraphicsUnit.Display;
					e.Graphics.TranslateTransform(area.X + (area.Width - width * scale) / 2 - e.PageSettings.HardMarginX,
						area.Y + (area.Height - height * scale) / 2 - e.PageSettings.HardMarginY);
					e.Graphics.ScaleTransform(scale * 100f / 96f, scale * 100f / 96f);
					page.Draw(new Util.C1Graphics(e.Graphics), new C1.Win.Interop.Point(), null, null, DrawAttrs.Whiten);
					next++;
					e.HasMorePages = next < pages.Count;
				};
				document.Print();
			}
		}
	}
}
