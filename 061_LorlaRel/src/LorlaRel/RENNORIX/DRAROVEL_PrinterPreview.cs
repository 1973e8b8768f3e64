using System;
using System.Drawing;
using System.Drawing.Printing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// ** Description **
	/// 
	/// A printer preview widget.
	/// </summary>
	/// <example>
	/// <code>
	///  DRAROVEL_PrinterPreview pr = new DRAROVEL_PrinterPreview( DRAROVEL_Printer.PrintDocument );
	///
	///  pr.BeginDoc();
	///  pr.Title = "GIS printing";
	/// 
	///  maplayout.FillPrinter( pr );
	/// 
	///  pr.EndDoc();
	/// 
	///  pr.Dispose();
	/// </code>
	/// </example>
	public class DRAROVEL_PrinterPreview : DRAROVEL_Printer
	{
		/// <summary>
		/// Preview surface for the current page; replaced on every NewPage, so earlier pages are
		/// not kept.
		/// </summary>
		protected internal Bitmap FBitmap;
		protected internal int FPixelsPerInch;
		protected internal bool FAborted;
		protected internal bool FPrinting;
		protected internal String FTitle;

		// Get preview approximated PPI for X axis.
		protected internal override int fget_PpiX()
		{
			return FPixelsPerInch;
		}

		// Get preview approximated PPI for Y axis.
		protected internal override int fget_PpiY()
		{
			return FPixelsPerInch;
		}

		// Get page height in public units.
		protected internal override int fget_PageHeight()
		{
			if ( FPrinter != null )
				return base.fget_PageHeight() * FPixelsPerInch / base.fget_PpiY();
			else
				return 0;
		}

		// Get page width in public units.
		protected internal override int fget_PageWidth()
		{
			if ( FPrinter != null )
				return base.fget_PageWidth() * FPixelsPerInch / base.fget_PpiX();
			else
				return 0;
		}

		// Get page size in public units.
		protected internal override Size fget_PageSize()
		{
			Size sz;

			if ( FPrinter != null )
			{
				sz = base.fget_PageSize();
				return new Size( sz.Width * FPixelsPerInch / base.fget_PpiX(),
								 sz.Height * FPixelsPerInch / base.fget_PpiY()
							   ) ;
			}
			else
				return new Size( 0,0 );
		}
		
		// Get printable area in public units.
		protected internal override Rectangle fget_PrintArea()
		{
			Rectangle Rect;

			if ( FPrinter != null )
			{
				// Goes through the virtual hidden area so subclasses can supply their own source
				// rectangle before scaling.
				Rect = fget_PrinterPrintArea();

				// Each edge is scaled separately, so width and height can differ by one pixel from
				// scaling the size directly.
				return RTL.__Global.Rect( Rect.Left   * FPixelsPerInch / base.fget_PpiX(),
										  Rect.Top    * FPixelsPerInch / base.fget_PpiY(),
										  Rect.Right  * FPixelsPerInch / base.fget_PpiX(),
										  Rect.Bottom * FPixelsPerInch / base.fget_PpiY()
										);
			}
			else
				return RTL.__Global.Rect(0, 0, 0, 0);
		}

		// Hidden printer printing area.
		protected internal virtual Rectangle fget_PrinterPrintArea()
		{
			if ( FPrinter != null )
				return base.fget_PrintArea();
			else
				return new Rectangle();
		}

		// Whether printing was manually aborted.
		protected internal override bool fget_Aborted()
		{
			return FAborted;
		}

		// Title of the printed document.
		protected internal override String fget_Title()
		{
			return FTitle;
		}

		// Title of the printed document.
		protected internal override void fset_Title(String _value)
		{
			FTitle = _value;
		}

		protected internal override void doDestroy()
		{
			object bmp = FBitmap;
			// FreeObject takes an object reference, so the bitmap goes through a local and the
			// result is written back.
			RTL.__Global.FreeObject(ref bmp);
			FBitmap = (Bitmap)bmp;

			base.doDestroy();
		}

		// Create a new printer preview instance.
		// Parameters:
		//   _printer: PrintDocument used to print
		public DRAROVEL_PrinterPreview( PrintDocument _printer )
			: base( _printer )
		{	
			FVirtualPrinter = true;
			FAborted        = false;
			FPrinting       = false;
			// Default preview resolution; PPI can change it, and the new value applies to page
			// metrics and the next bitmap.
			FPixelsPerInch  = 96 ;
			FTitle          = "";
			FBitmap         = null;
		}

		// Begins a print job.
		public override void BeginDoc()
		{
			base.BeginDoc();

			FAborted        = false;
			FPrinting       = true;
			// Reset before NewPage, which increments it, so the first page is numbered 1.
			FPageNumber     = 0;
			NewPage();
		}

		// Ends a print job.
		public override void EndDoc()
		{
			FPrinting = false;
		}

		// Begins printing on a new page.
		public override void NewPage()
		{
			Rectangle Rect;

			FPageNumber++;
			// Read before the old bitmap is freed; the new bitmap matches the printable area, not
			// the full page.
			Rect = fget_PrintArea();
			object bmp = FBitmap;
			RTL.__Global.FreeObject(ref bmp);
			FBitmap = (Bitmap)bmp;

			FBitmap = new Bitmap( Rect.Width,
								  Rect.Height
								) ;
			// Tags the bitmap with the preview PPI so drawing code that reads the resolution gets
			// the same scale as the metrics.
			FBitmap.SetResolution((float)this.PPI, (float)this.PPI);
		}

		/// <summary>
		/// Bitmap containing preview.
		/// </summary>
		public Bitmap Bitmap
		{
			get
			{
				return FBitmap ;
			}
		}

		/// <summary>
		/// GetPrinterPrintArea.
		/// </summary>
		public Rectangle PrinterPrintArea
		{
			get
			{
				return this.fget_PrinterPrintArea();
			}
		}

		/// <summary>
		/// Pixels per inch used by the preview.
		/// </summary>
		public int PPI
		{
			get
			{
				return FPixelsPerInch;
			}

			set
			{
				FPixelsPerInch = value ;
			}
		}
	}
}
