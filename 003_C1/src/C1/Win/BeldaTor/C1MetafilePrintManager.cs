/*
 * Prints a document page by page through a System.Drawing PrintDocument, drawing each page as a
 * metafile that DocumentSource supplies. InternalPrint stores the options, hooks three
 * PrintDocument events and runs Print. BeginPrint builds an enumerator of page numbers from the
 * output range. For the current page, QueryPageSettings fetches its metafile and computes a
 * scaled, centered target rectangle, and may flip the sheet's orientation; PrintPage then draws it
 * and advances. The fields carry this state between handlers during one Print call, and a metafile
 * the source marks as disposable is disposed after drawing, or in InternalPrint's finally block if
 * it was never drawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

using C1.Win.BeldaTor;

namespace C1.Win.BeldaTor
{
#pragma warning disable 1591
	//Metafile printing.
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class C1MetafilePrintManager : C1PrintManager
	{
		/// <summary>
		/// Share of the progress bar reported before the first page. PrintPage spreads the
		/// remaining 0.9 over the pages: with _currPage 2 of 4 it reports 0.1 + 0.9 * 0.5 = 0.55.
		/// </summary>
		private const double ProgressBarInitialValue = 0.1;
		/// <summary>
		/// Non-null only while InternalPrint runs; the event handlers read it.
		/// </summary>
		private C1PrintOptions _printOptions;
		private int _currPage;
		private int _totalPages;
		/// <summary>
		/// Yields 1-based page numbers; QueryPageSettings subtracts one to get the source's page
		/// index.
		/// </summary>
		private IEnumerator<int> _pagesEnumerator;
		/// <summary>
		/// Printable area, rotated to match the page orientation; PrintPage subtracts its origin
		/// before drawing.
		/// </summary>
		private RectangleF _printableArea;
		private RectangleF _metafileRect;
		/// <summary>
		/// Fetched in QueryPageSettings and drawn in PrintPage; _disposePageMetafile says whether
		/// this class must dispose it.
		/// </summary>
		private Metafile _pageMetafile;
		private bool _disposePageMetafile;

		public C1MetafilePrintManager()
		{
		}

		//Get image dimensions in specified units.
		private static void GetImageDimensions(Image image, PageSettings pageSettings, UnitTypeEnum unit, out SizeF imageSize, out RectangleF imageRectangle)
		{
			imageSize = SizeF.Empty;
			SizeF physicalImageizeInUnitType = image.PhysicalDimension;
			imageSize = SizeF.Empty;
			if (image is Metafile)
			{
				// Metafile PhysicalDimension is in hundredths of a millimetre, so dividing by 100
				// gives millimetres before conversion.
				imageSize.Width = (float)Unit.Convert(physicalImageizeInUnitType.Width / 100, UnitTypeEnum.Mm, unit);
				imageSize.Height = (float)Unit.Convert(physicalImageizeInUnitType.Height / 100, UnitTypeEnum.Mm, unit);
			}
			else
			{
				//Length values in pixels must be converted to current metafile length units.
				imageSize.Width = (float)Unit.Convert(physicalImageizeInUnitType.Width, image.HorizontalResolution, unit);
				// Bitmap dimensions are pixels, converted using the image's own DPI.
				imageSize.Height = (float)Unit.Convert(physicalImageizeInUnitType.Height, image.VerticalResolution, unit);
			}
			//Image rectangle contains physical dimensions (page margins and body offset included).
			imageRectangle = new RectangleF(PointF.Empty, imageSize);
			// Without page settings the rectangle stays at the origin with the full image size.
			if (pageSettings != null)
			{
				//Shift image rectangle for margins.
				float margXInU = (float)Unit.Convert(pageSettings.Margins.Left, UnitTypeEnum.InHs, unit);
				// PageSettings margins are in hundredths of an inch. With a width of 850, a left
				// margin of 100 and a right margin of 100, the rectangle becomes X = 100, Width =
				// 650.
				float margYInU = (float)Unit.Convert(pageSettings.Margins.Top, UnitTypeEnum.InHs, unit);
				float margRightInU = (float)Unit.Convert(pageSettings.Margins.Right, UnitTypeEnum.InHs, unit);
				float margBottomInU = (float)Unit.Convert(pageSettings.Margins.Bottom, UnitTypeEnum.InHs, unit);
				imageRectangle.X += margXInU;
				imageRectangle.Y += margYInU;
				imageRectangle.Width -= margXInU + margRightInU;
				imageRectangle.Height -= margYInU + margBottomInU;
			}
		}

		//Swap width with height of the supplied size.
		private static SizeF FlipSize(SizeF source)
		{
			return new SizeF(source.Height, source.Width);
		}

		//Rotate size & rectangle depending on angle.
		private static void RotatePage(int angle, ref SizeF pageSize, ref RectangleF pageRectangle)
		{
			if (angle == 90)
			{
				// Rotating 90 degrees: the new X is the old top and the new Y is the gap to the
				// right edge. Page 850x1100 with rect (25,20,800,1050) gives (20,25,1050,800) on a
				// 1100x850 page.
				pageRectangle = new RectangleF(pageRectangle.Top, pageSize.Width - pageRectangle.Right, pageRectangle.Height, pageRectangle.Width);
				pageSize = FlipSize(pageSize);
			}
			else if (angle == 270)
			{
				// Rotating 270 degrees: page 850x1100 with rect (25,20,800,1050) gives X = 1100 -
				// 1070 = 30, Y = 25.
				pageRectangle = new RectangleF(pageSize.Height - pageRectangle.Bottom, pageRectangle.Left, pageRectangle.Height, pageRectangle.Width);
				pageSize = FlipSize(pageSize);
			}
			else if (angle != 0)
			{
				// Angle 0 leaves both values unchanged; any other angle throws.
				throw new ArgumentOutOfRangeException("Valid values are 90 & 270.");
			}
		}

		//Inverted rotation angle.
		private static int InvertedRotationAngle(int angleToInvert)
		{
			if (angleToInvert == 90)
			{
				return 270;
			}
			if (angleToInvert == 270)
			{
				return 90;
			}
			if (angleToInvert == 0)
			{
				return 0;
			}
			throw new ArgumentOutOfRangeException("Valid values are 90 & 270.");
		}

		//Check that sizes are opposite (LandscapeToPortrait or PortraitToLandscape).
		private static bool IsLandscapeChanged(SizeF sizeA, SizeF sizeB)
		{
			// True when exactly one size is wider than tall; a square counts as portrait.
			return !((sizeA.Width > sizeA.Height) == (sizeB.Width > sizeB.Height));
		}

		//Center given rectangle within a container.
		private static RectangleF CenterRectangle(SizeF rectSize, RectangleF containerWithinPageBounds)
		{
			// A rectangle larger than the container gets a negative offset and overhangs it
			// equally on both sides.
			return new RectangleF(
				containerWithinPageBounds.X + (containerWithinPageBounds.Width - rectSize.Width) / 2,
				containerWithinPageBounds.Y + (containerWithinPageBounds.Height - rectSize.Height) / 2,
				rectSize.Width, rectSize.Height);
		}

		//Scale size.
		private static SizeF ScaleSize(SizeF source, double scale)
		{
			return new SizeF((float)(source.Width * scale), (float)(source.Height * scale));
		}

		//Scale rectangle.
		private static RectangleF ScaleRect(RectangleF source, double scale)
		{
			return new RectangleF((float)(source.X * scale), (float)(source.Y * scale), (float)(source.Width * scale), (float)(source.Height * scale));
		}

		//Calculates offset (upper-left corner position) for scaled image rectangle.
		//Scales supplied image to fit page with aspect keeping.
		private static void ApplyPageScaling(SizeF pageSize, RectangleF printableArea, int printerRotationAngle,
			SizeF imageSize, RectangleF metafileRect, C1PrintOptions printOptions,
			out PointF pointOffset, out double appliedScale, out bool shouldFlipLandscape)
		{
			//Update rectangles if landscape modification made and flipping supported to provide possibility of automatic orientation selection.
		    if (printOptions.FlipLandscapeSheet && IsLandscapeChanged(pageSize, imageSize)) {
			    // Page and printable area are rotated so the fit below uses the flipped sheet; the
			    // caller then toggles Landscape.
			    shouldFlipLandscape = true;
			    RotatePage(InvertedRotationAngle(printerRotationAngle), ref pageSize, ref printableArea);
			} else {
			    shouldFlipLandscape = false;
			}

			// Only the two fit modes are handled; any other PageScaling throws
			// InvalidOperationException.
			switch (printOptions.PageScaling) {
				case PageScaling.FitToPaper:
				case PageScaling.FitToPrintableArea: {
						SizeF originalImageSize = imageSize;
						double widthScale = pageSize.Width / imageSize.Width;
						double heightScale = pageSize.Height / imageSize.Height;
						// The smaller ratio keeps the aspect ratio. Page 850x1100 and image
						// 1100x850 give min(0.773, 1.294) = 0.773, so the image becomes 850x657.
						appliedScale = Math.Min(widthScale, heightScale);
						imageSize = ScaleSize(imageSize, appliedScale);
						metafileRect = ScaleRect(metafileRect, appliedScale);
						if (printOptions.PageScaling == PageScaling.FitToPrintableArea) {
							//Correct appliedScale finally:
							//we can scale page (excluding margins) to fit printable area
							//or content to fit printable area.
							double appliedScaleCorrection = 1;
							//Content starts beyond left bound of page area.
							if (metafileRect.Left < printableArea.Left) {
								// Shrinks about the page centre so the content's edge lands on the
								// printable edge. Page width 850, printable left 25 and content
								// left 10 give (425 - 25) / (425 - 10) = 0.964.
								appliedScaleCorrection = (pageSize.Width / 2 - printableArea.Left) / (pageSize.Width / 2 - metafileRect.Left);
							}
							//Content ends beyond right bound of page area.
							if (metafileRect.Right > printableArea.Right) {
								appliedScaleCorrection = Math.Min(appliedScaleCorrection, (printableArea.Right - pageSize.Width / 2) / (metafileRect.Right - pageSize.Width / 2));
							}
							//Content starts beyond upper bound of page area.
							if (metafileRect.Top < printableArea.Top) {
								appliedScaleCorrection = Math.Min(appliedScaleCorrection, (pageSize.Height / 2 - printableArea.Top) / (pageSize.Height / 2 - metafileRect.Top));
							}
							//Content ends beyond lower bound of page area.
							if (metafileRect.Bottom > printableArea.Bottom) {
								appliedScaleCorrection = Math.Min(appliedScaleCorrection, (printableArea.Bottom - pageSize.Height / 2) / (metafileRect.Bottom - pageSize.Height / 2));
							}
							// Each side that overflows lowers the correction, and the smallest
							// factor wins; FitToPaper keeps the plain page fit.
							appliedScale *= appliedScaleCorrection;
						}
						double scaledW = originalImageSize.Width * appliedScale;
						double scaledH = originalImageSize.Height * appliedScale;
						// Uses the original size times the final scale, so the offset includes the
						// correction and centres the image on the page.
						pointOffset = new PointF((float)((pageSize.Width - scaledW) / 2), (float)((pageSize.Height - scaledH) / 2));
						break;
					}
				default:
					throw new InvalidOperationException();
			}
		}

		//Page settings of the current page.
		private void _printDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
			//Retrieve current metafile.
			DocumentSource.GetPageMetafile(_pagesEnumerator.Current - 1, out _pageMetafile, out _disposePageMetafile);
			// Setting Cancel here stops the print job when the source has no metafile for the
			// page.
			if (_pageMetafile == null) {
				e.Cancel = true;
				return;
			}

			SizeF imagePhysicalSize;
			RectangleF metafileRect;
			// Measured in the same hundredths-of-an-inch units as PaperSize and PrintableArea.
			GetImageDimensions(_pageMetafile, e.PageSettings, UnitTypeEnum.InHs, out imagePhysicalSize, out metafileRect);

			// PaperSize gives portrait dimensions, so a landscape page is rotated to match.
			SizeF pageSize = new SizeF(e.PageSettings.PaperSize.Width, e.PageSettings.PaperSize.Height);
			_printableArea = e.PageSettings.PrintableArea;
			if (e.PageSettings.Landscape) {
				RotatePage(InvertedRotationAngle(e.PageSettings.PrinterSettings.LandscapeAngle), ref pageSize, ref _printableArea);
			}

			PointF pointOffset;
			double appliedScale;
			bool shouldFlipLandscape;
			
			ApplyPageScaling(pageSize, _printableArea, e.PageSettings.PrinterSettings.LandscapeAngle,
				imagePhysicalSize, metafileRect, _printOptions,
				out pointOffset, out appliedScale, out shouldFlipLandscape);
			// The size is built from the unscaled physical size, matching how pointOffset was
			// computed.
			_metafileRect = new RectangleF(pointOffset, ScaleSize(imagePhysicalSize, appliedScale));

            if (shouldFlipLandscape) {
				// The toggled orientation applies to the page about to be printed.
				e.PageSettings.Landscape = (!e.PageSettings.Landscape);
            }
		}

		//Prepare for printing.
		private void _printDocument_BeginPrint(object sender, PrintEventArgs e)
		{
			// A false return from OnLongOperation aborts the job before any page is fetched.
			if (!DocumentSource.OnLongOperation(ProgressBarInitialValue, true)) {
				e.Cancel = true;
				return;
			}
			OutputRange resultOutputRange = _printOptions.OutputRange;
			// Without an explicit range, the range is taken from the printer settings' page range.
			if (resultOutputRange == null) {
				int startPage, endPage;
				GetPrintPageRange(_printOptions.PrinterSettings, out startPage, out endPage);
				resultOutputRange = new OutputRange(startPage, endPage);
			}
			_currPage = 0;
			_totalPages = resultOutputRange.GetPageCount(1, DocumentSource.PageCount);
			_pagesEnumerator = resultOutputRange.GetEnumerator(1, DocumentSource.PageCount);
			// An empty range cancels printing; otherwise the enumerator is positioned on the first
			// page for QueryPageSettings.
			e.Cancel = !_pagesEnumerator.MoveNext();
		}

		//Print a page.
		private void _printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			// Reports progress before drawing; a false return cancels the remaining pages.
			if (!DocumentSource.OnLongOperation((double)(ProgressBarInitialValue + (1 - ProgressBarInitialValue) * ((double)_currPage / (double)_totalPages)), true)) {
				e.Cancel = true;
				return;
			}
			//Shift _metafileRect pos according to _printableArea.
			_metafileRect.Offset(-_printableArea.X, -_printableArea.Y);
			e.Graphics.DrawImage(_pageMetafile, _metafileRect);
			if (_disposePageMetafile) {
				_pageMetafile.Dispose();
			}
			// Cleared so the finally block in InternalPrint does not dispose this metafile again.
			_pageMetafile = null;
			_currPage++;
			// HasMorePages comes from the enumerator, which also sets the page for the next
			// QueryPageSettings call.
			e.HasMorePages = _pagesEnumerator.MoveNext();
		}

		//Prints the document.
		protected override void InternalPrint(C1PrintOptions options)
		{
			using (PrintDocument printDocument = new PrintDocument()) {
				try {
					printDocument.PrinterSettings = options.PrinterSettings;
					printDocument.DocumentName = options.PrintJobName;
					printDocument.BeginPrint += new PrintEventHandler(_printDocument_BeginPrint);
					printDocument.QueryPageSettings += new QueryPageSettingsEventHandler(_printDocument_QueryPageSettings);
					printDocument.PrintPage += new PrintPageEventHandler(_printDocument_PrintPage);
					// Must be set before Print, because BeginPrint reads it straight away.
					_printOptions = options;
					printDocument.Print();
				} finally {
					// Removing with a new delegate works because delegates with the same target
					// and method compare equal.
					printDocument.BeginPrint -= new PrintEventHandler(_printDocument_BeginPrint);
					printDocument.QueryPageSettings -= new QueryPageSettingsEventHandler(_printDocument_QueryPageSettings);
					printDocument.PrintPage -= new PrintPageEventHandler(_printDocument_PrintPage);
					// A metafile can remain here if printing stopped between QueryPageSettings and
					// PrintPage.
					if (_pageMetafile != null) {
						if (_disposePageMetafile) {
							_pageMetafile.Dispose();
						}
						_pageMetafile = null;
					}
					_printOptions = null;
				}
			}
		}
	}
#pragma warning restore 1591
}
