/*
 * Prints drawing produced by a callback on a single page, scaling the control's size into the page
 * margins or into a given rectangle according to a mode. ChartPrinter keeps lazily created printer
 * and page settings, optional image attributes and dialog options. Each Print call creates a
 * PrintJob that builds a PrintDocument, optionally shows the print dialog and, on OK, draws in its
 * PrintPage handler. ShowPageSetupDialog and ShowPrintDialog edit the same cached settings that
 * later jobs use when no PageSettings is passed in. Exceptions raised while a job runs are
 * swallowed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Microsoft.Win32;

/// <summary>
/// Prints a control's drawing.
/// </summary>
internal class ChartPrinter
{
	#region ** fields

	protected PrinterSettings printerSettings;
	protected PageSettings	pageSettings;
	protected Control ownerControl;
	ImageAttributes		_ia = null;
	/// <summary>
	/// Draws the chart into the given graphics and rectangle. PrintJob always passes a scale of
	/// 1,1.
	/// </summary>
	internal PrintRenderCallback renderCallback;
	protected bool printDialogEnabled = true;
	protected bool useDefaultPage = true;

	#endregion

	#region ** constructor

	internal ChartPrinter(Control ctrl, PrintRenderCallback drawMetafile)
	{
		ownerControl = ctrl;
		renderCallback  = drawMetafile;
	}
	#endregion

	#region ** properties

	internal PrinterSettings Printer
	{
		get
		{
			if (printerSettings == null)
				printerSettings = new PrinterSettings();
			return printerSettings;
		}
	}

	internal PageSettings Page
	{
		get
		{
			// Page settings are built from Printer, so reading Page also creates the printer
			// settings.
			if (pageSettings == null)
				pageSettings = new PageSettings(Printer);
			return pageSettings;
		}
	}

	internal ImageAttributes RenderAttributes
	{
		get
		{
			return _ia; 
		}
		set
		{
			_ia = value; 
		}
	}
	#endregion
	
	#region ** print

	/// <summary>
	/// Each overload builds a fresh PrintJob, so page scaling state never carries over between
	/// prints.
	/// </summary>
	internal virtual void Print(AnimationMode zoom, Rectangle rect, PageSettings pgs, bool printbackground)
	{
		PrintJob printer = new PrintJob(this, ownerControl);
		printer.Execute(zoom, rect, pgs, printbackground);
	}

	internal virtual void Print(AnimationMode zoom, Rectangle rect, PageSettings pgs)
	{
		PrintJob printer = new PrintJob(this, ownerControl);
		printer.Execute(zoom, rect, pgs);
	}

	internal virtual void Print(AnimationMode zoom, Rectangle rect)
	{
		PrintJob printer = new PrintJob(this, ownerControl);
		printer.Execute(zoom, rect);
	}

	/// <summary>
	/// Shorter overloads pass an empty rectangle, which prints within the margin bounds. The
	/// parameterless overload uses Fade, which falls into the default fit branch that keeps the
	/// aspect ratio.
	/// </summary>
	internal virtual void Print(AnimationMode zoom)
	{
		Print(zoom, Rectangle.Empty);
	}

	internal virtual void Print()
	{
		Print(AnimationMode.Fade, Rectangle.Empty);
	}

	/// <summary>
	/// Gets or sets whether the print dialog is shown before printing.
	/// </summary>
	[DefaultValue(true)]
	internal virtual bool PrintDialogEnabled
	{
		get { return printDialogEnabled; }
		set { printDialogEnabled = value; }
	}

	/// <summary>
	/// Page setup dialog.
	/// </summary>
	internal virtual void ShowPageSetupDialog()
	{
		PageSetupDialog dlg = new PageSetupDialog();
		Margins originalMargins = (Margins)Page.Margins.Clone();
		// Becomes true on metric systems. A Windows iMeasure value of "0" means metric; if the
		// registry read fails, the current region decides.
		bool bInchOrMM = false;
		try
		{
			RegistryKey CurrKey = Microsoft.Win32.Registry.CurrentUser;
			CurrKey = CurrKey.OpenSubKey("Control Panel\\International");
			bInchOrMM = ((String)CurrKey.GetValue("iMeasure")).Equals("0");
		}
		catch
		{
			bInchOrMM = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
		}
		if (bInchOrMM)
		{
			// Margins are scaled by 2.54 because PageSetupDialog reads them in tenths of a
			// millimetre on metric systems. For example, 100 hundredths of an inch becomes 254.
			Page.Margins.Left   = (int)Math.Round(Page.Margins.Left * 2.54);
			Page.Margins.Right  = (int)Math.Round(Page.Margins.Right * 2.54);
			Page.Margins.Bottom = (int)Math.Round(Page.Margins.Bottom * 2.54);
			Page.Margins.Top    = (int)Math.Round(Page.Margins.Top * 2.54);
		}
		dlg.PageSettings = Page;
		// On cancel the saved original margins are restored, which also undoes the 2.54 scaling
		// above. On OK the margins the dialog wrote back are kept.
		if (dlg.ShowDialog() != DialogResult.OK)
			Page.Margins = originalMargins;
		dlg.Dispose();
	}

	/// <summary>
	/// Print setup dialog.
	/// </summary>
	internal virtual void ShowPrintDialog()
	{
		PrintDialog dlg = new PrintDialog();
		// Eight-byte pointers mean a 64-bit process, where the extended dialog style is used.
		if (System.IntPtr.Size == 8)
			dlg.UseEXDialog = true;
		dlg.PrinterSettings = Printer;
		// The dialog result is not checked. Any choices stay in the Printer object for later jobs.
		dlg.ShowDialog();
		dlg.Dispose();
	}

	/// <summary>
	/// Clearing makes the next Page access rebuild default settings from Printer.
	/// </summary>
	internal void ResetPageSettings()
	{
		pageSettings = null;
	}

	internal void ResetPrinterSettings()
	{
		printerSettings = null;
	}

	/// <summary>
	/// Unlike Page and Printer, these stores return null when nothing has been created yet.
	/// </summary>
	internal PageSettings PageSettingsStore
	{
		get { return pageSettings; }
		set { pageSettings = value; }
	}

	internal PrinterSettings PrinterSettingsStore
	{
		get { return printerSettings; }
		set { printerSettings = value; }
	}

	internal bool UseDefaultPage
	{
		get { return useDefaultPage; }
		set { useDefaultPage = value; }
	}
	#endregion

	#region ** private class

	private class PrintJob
	{
		#region ** fields
		private bool		_backgroundDraw;
		private AnimationMode _zoom = AnimationMode.Fade;
		private RectangleF	_rect = RectangleF.Empty;
		private SizeF		_size = SizeF.Empty;
		SizeF				_defaultDrawingScale = SizeF.Empty;
		Control				_ctrl;
		ChartPrinter		_mfp;
		#endregion

		#region ** constructor
		public PrintJob(ChartPrinter mfp, Control ctrl)
		{
			_mfp = mfp;
			_ctrl = ctrl;
			// Converts the control size from pixels to hundredths of an inch, the unit of print
			// margin bounds. For example, 400 px at 96 dpi gives 416.7.
			Graphics g = ctrl.CreateGraphics();
			_size = new SizeF(_ctrl.Size.Width, _ctrl.Size.Height);
			_defaultDrawingScale = new SizeF(1, 1);
			_size.Width *= (100 / g.DpiX);
			_size.Height *= (100 / g.DpiY);
			g.Dispose();
		}
		#endregion

		#region **public method
		public virtual void OnPrintPage(object sender, PrintPageEventArgs ev)
		{
			// The job clears _ctrl at the end of its first page, so any later call returns without
			// drawing.
			if (_ctrl == null || _mfp.renderCallback == null) return;

			//  Calculates the printing area.
			RectangleF marginsRect;
			// An empty rectangle prints within the page margins; otherwise the given rectangle, in
			// page units, is used.
			if (_rect.IsEmpty)
				marginsRect = new RectangleF(ev.MarginBounds.X, ev.MarginBounds.Y, ev.MarginBounds.Width, ev.MarginBounds.Height);
			else
				marginsRect = _rect;
			float xscale = 1;
			float yscale = 1;
			Matrix myMatrix = new Matrix();
			myMatrix.Translate(marginsRect.X, marginsRect.Y);
			// None keeps unit scale. Slide fits the height and Custom fits the width, each keeping
			// the aspect ratio. Zoom stretches each axis independently. Any other mode fits the
			// whole drawing while keeping the aspect ratio. For example, a 416.7x312.5 drawing in
			// 650x900 margins gives ratios 1.56 and 2.88, so the default branch uses 1.56 for both
			// axes.
			switch (_zoom)
			{
				case AnimationMode.None:
					marginsRect.Size = _size;
					break;
				case AnimationMode.Slide:
					xscale = marginsRect.Height / _size.Height;
					yscale = xscale;
					break;
				case AnimationMode.Custom:
					xscale = marginsRect.Width / _size.Width;
					yscale = xscale;
					break;
				case AnimationMode.Zoom:
					xscale = marginsRect.Width / _size.Width;
					yscale = marginsRect.Height / _size.Height;
					break;
				default:
					xscale = marginsRect.Width / _size.Width;
					yscale = marginsRect.Height / _size.Height;
					if (xscale < yscale)
						yscale = xscale;
					else
						xscale = yscale;
					break;
			}
			if (xscale != 1 || yscale != 1)
				myMatrix.Scale(xscale, yscale);
			// The callback draws at the origin at unscaled size; the matrix then moves it to the
			// margin corner and scales it. The saved state lets the transform be undone
			// afterwards.
			Rectangle rect = new Rectangle(new Point(0), Size.Round(_size));
			Graphics g = ev.Graphics;
			GraphicsState gs = g.Save();
			g.MultiplyTransform(myMatrix, MatrixOrder.Append);
			Graphics g2 = null;
			Bitmap bmp = null;

			// Background mode renders into an offscreen bitmap of the drawing size, then draws
			// that bitmap onto the page in one call.
			if (_backgroundDraw)
			{
				g2 = g;
				bmp = new Bitmap(rect.Width, rect.Height);
				g = Graphics.FromImage(bmp);
			}

			// Attributes are applied only on colour pages. The drawing is recorded into a metafile
			// referenced to the screen, then replayed through the attributes. Without attributes,
			// or on monochrome pages, the callback draws directly.
			if (_mfp._ia != null && ev.PageSettings.Color)
			{
				Graphics bg = _ctrl.CreateGraphics();
				Metafile mtf = new Metafile(bg.GetHdc(), rect, MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);

				if (mtf != null)
				{
					Graphics g1 = Graphics.FromImage(mtf);
					if (g1 != null)
					{
						_mfp.renderCallback(g1, rect, _defaultDrawingScale);
						g1.Dispose();
					}

					g.DrawImage(mtf, rect, rect.X, rect.Y, rect.Width, rect.Height, GraphicsUnit.Pixel, _mfp._ia);
					mtf.Dispose();
					mtf = null;
				}

				if (bg != null)
					bg.Dispose();
			}
			else
				_mfp.renderCallback(g, rect, _defaultDrawingScale);

			// The bitmap's graphics is released before the bitmap is drawn onto the restored page
			// graphics.
			if (_backgroundDraw)
			{
				g.Flush();
				g.Dispose();

				g = g2;
				g.DrawImage(bmp, rect);
				bmp.Dispose();
				bmp = null;
			}
			myMatrix.Dispose();
			g.Restore(gs);
			// Exactly one page is printed.
			ev.HasMorePages = false;
			// Repaints the control and releases the reference, which marks this job as finished.
			_ctrl.Invalidate();
			_ctrl = null;
        }
		/// <summary>
		/// Prints the drawing.
		/// </summary>
		public void Execute(AnimationMode zoom, Rectangle rect)
		{
			Execute(zoom, rect, null);
		}

		public void Execute(AnimationMode zoom, Rectangle rect, PageSettings pgs)
		{
			Execute(zoom, rect, pgs, false);
		}

		/// <summary>
		/// An empty rectangle stays empty after conversion, which OnPrintPage treats as a request
		/// to use the margins.
		/// </summary>
		public void Execute(AnimationMode zoom, Rectangle rect, PageSettings pgs, bool background)
		{
			_zoom = zoom;
			_backgroundDraw = background;
			_rect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);

			try
			{
				PrintDocument pd = new PrintDocument();
				pd.PrintPage += new PrintPageEventHandler(this.OnPrintPage);

				// Explicit page settings also supply the printer. Otherwise the cached Page and
				// Printer are used, and are created if needed.
				if (pgs != null)
				{
					pd.DefaultPageSettings = pgs;
					pd.PrinterSettings = pgs.PrinterSettings;
				}
				else
				{
					pd.DefaultPageSettings = _mfp.Page;
					pd.PrinterSettings = _mfp.Printer;
				}
				DialogResult result = DialogResult.OK;
				if (_mfp.printDialogEnabled)
				{
					PrintDialog printDialog = new PrintDialog();
					if (System.IntPtr.Size == 8)
						printDialog.UseEXDialog = true;
					printDialog.Document = pd;
					result = printDialog.ShowDialog();
					printDialog.Dispose();
				}

				// Printing happens only on OK, or always when the dialog is disabled. Any
				// exception, including printer errors, is swallowed by the catch below.
				if (result == DialogResult.OK)
				{
					pd.Print();
				}
				pd.Dispose();
			}
			catch (Exception) { }
        }
		#endregion
	}

	internal delegate void PrintRenderCallback(Graphics g, Rectangle rect, SizeF scale);
	#endregion
}
