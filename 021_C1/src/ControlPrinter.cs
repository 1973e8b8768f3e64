using System.Windows.Forms;
using System.Drawing;
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;

#region ** C1PrintUtility
/// <summary>
/// Provides utilities for printing.
/// </summary>
internal class ControlPrinter {
	#region ** fields
	internal delegate void PrintDrawCallback(
		Graphics graphics,
		Rectangle bounds,
		System.Drawing.SizeF scale
		);

	protected PrinterSettings printerSettings;
	protected PageSettings pageSettings;

	protected Control control;
	protected bool showDialogs = true;
	protected bool enabled = true;
	internal ControlPrinter.PrintDrawCallback drawCallback;
	ImageAttributes imageAttributes;
	#endregion

	#region ** methods
	/// <summary>
	/// The callback does all the drawing; this class only sets up the page transform, color
	/// handling and dialogs.
	/// </summary>
	internal ControlPrinter(Control drawingCtrl, ControlPrinter.PrintDrawCallback drawingLogic) {
		this.control = drawingCtrl;
		this.drawCallback = drawingLogic;
	}

	#endregion
	#region ** overridable properties

	/// <summary>
	/// PrinterSetting which is used when print the picture.
	/// </summary>
	internal PrinterSettings Printer
	{
		get
		{
			// Created on first use; reset methods set the fields back to null so defaults are
			// rebuilt.
			if(printerSettings == null) 
				printerSettings = new PrinterSettings();
			return printerSettings;
		}
	}
	/// <summary>
	/// PageSetting which is used when print the picture.
	/// </summary>
	internal PageSettings Page
	{
		get
		{
			if(this.pageSettings == null) 
				this.pageSettings = new PageSettings(this.Printer);
			return this.pageSettings;
		}
	}

	internal ImageAttributes Attributes { get { return this.imageAttributes; } set { this.imageAttributes = value; } }
	#endregion

	#region ** public methods for printing
	/// <summary>
	/// Prints the the drawing by specifying the position mode, rectangle paper coordinates of the printout and page settings.
	/// </summary>
	/// <param name="mode">Position mode.</param>
	/// <param name="paperRect">Rectangle paper coordinates of the printout.</param>
	/// <param name="settings">Page settings.</param>
	/// <param name="fullColor">Whether to print in a fully color mode.</param>
	internal virtual void Print(PrintDestination mode, System.Drawing.Rectangle paperRect, System.Drawing.Printing.PageSettings settings,
		bool fullColor) {
		PagePrintHandler handler = new PagePrintHandler(this, this.control);
		handler.Print(mode, paperRect, settings, fullColor);
	}
	/// <summary>
	/// Prints the the drawing by specifying the position mode, rectangle paper coordinates of the printout and page settings.
	/// </summary>
	/// <param name="mode">Position mode.</param>
	/// <param name="paperRect">Rectangle paper coordinates of the printout.</param>
	/// <param name="settings">Page settings.</param>
	internal virtual void Print(PrintDestination mode, System.Drawing.Rectangle paperRect, System.Drawing.Printing.PageSettings settings) {
		PagePrintHandler handler = new PagePrintHandler(this, this.control);
		handler.Print(mode, paperRect, settings);
	}

	/// <summary>
	/// Prints the the drawing by specifying the position mode, rectangle paper coordinates of the printout.
	/// </summary>
	/// <param name="mode">Position mode.</param>
	/// <param name="paperRect">Rectangle paper coordinates of the printout.</param>
	internal virtual void Print(PrintDestination mode, System.Drawing.Rectangle paperRect) {
		PagePrintHandler handler = new PagePrintHandler(this, this.control);
		handler.Print(mode, paperRect);
	}

	/// <summary>
	/// Prints the the drawing by specifying the print mode.
	/// </summary>
	/// <param name="mode">Print mode.</param>
	internal virtual void Print(PrintDestination mode) {
		// An empty rectangle means the page margin bounds are used.
		this.Print(mode, System.Drawing.Rectangle.Empty);
	}

	/// <summary>
	/// Prints the the drawing by using the default print mode(PrintDestination.Fit).
	/// </summary>
	internal virtual void Print() {
		this.Print(PrintDestination.Fit, System.Drawing.Rectangle.Empty);
	}

	private class PagePrintHandler {
		#region ** fields
		internal PagePrintHandler(ControlPrinter printUtility, System.Windows.Forms.Control drawingControl) {
			this.owner = printUtility;
			this.control = drawingControl;
			// The control size is converted from pixels to hundredths of an inch to match printer
			// page units; e.g. 480 px at 96 dpi gives 500.
			System.Drawing.Graphics g = drawingControl.CreateGraphics();
			this.controlSize = new System.Drawing.SizeF(this.control.Size.Width, (float)this.control.Size.Height);
			this.drawScale = new System.Drawing.SizeF(1, 1);
			this.controlSize.Width *= 100 / g.DpiX;
			this.controlSize.Height *= 100 / g.DpiY;
			g.Dispose();
		}
		private System.Windows.Forms.Control control;
		ControlPrinter owner;
		/// <summary>
		/// Whether to print in a fully color mode.
		/// </summary>
		private bool fullColor = false;

		/// <summary>
		/// The current position mode.
		/// </summary>
		private PrintDestination mode = PrintDestination.Fit;

		/// <summary>
		/// The current paper rect.
		/// </summary>
		private System.Drawing.RectangleF paperRect = System.Drawing.RectangleF.Empty;

		/// <summary>
		/// The size of the drawing control to render.
		/// </summary>
		private System.Drawing.SizeF controlSize = System.Drawing.SizeF.Empty;
		private System.Drawing.SizeF drawScale = System.Drawing.SizeF.Empty;
		#endregion

		public virtual void OnPrintPage(object sender, PrintPageEventArgs ev) {
			if(control == null || this.owner.drawCallback == null) {
				return;
			}
			#region prepare the initial gdi state
			System.Drawing.RectangleF printRect;
			// With no paper rectangle the margin bounds are used; the origin is translated there
			// before scaling.
			if(paperRect.IsEmpty)
				printRect = new RectangleF(ev.MarginBounds.X, ev.MarginBounds.Y, ev.MarginBounds.Width, ev.MarginBounds.Height);
			else
				printRect = paperRect;

			float scaleX = 1, scaleY = 1;
			System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
			matrix.Translate(printRect.X, printRect.Y);
			switch(mode) {
				// UpperLeft prints at natural size with no scaling.
				case PrintDestination.UpperLeft:
					printRect.Size = controlSize;
					break;
				// Bottom and Right each scale uniformly to fill one dimension, so the other may
				// run past the print area.
				case PrintDestination.Bottom:
					scaleX = (printRect.Height / controlSize.Height);
					scaleY = scaleX;
					break;
				case PrintDestination.Right:
					scaleX = (printRect.Width / controlSize.Width);
					scaleY = scaleX;
					break;
				// BottomRight stretches both axes independently and may distort the aspect ratio.
				case PrintDestination.BottomRight:
					scaleX = (printRect.Width / controlSize.Width);
					scaleY = (printRect.Height / controlSize.Height);
					break;
				// Fit and any other mode take the smaller ratio so the whole drawing fits with its
				// aspect ratio kept.
				default:
					scaleX = (printRect.Width / controlSize.Width);
					scaleY = (printRect.Height / controlSize.Height);
					if(scaleX < scaleY) {
						scaleY = scaleX;
					}
					else {
						scaleX = scaleY;
					}
					break;
			}
			if(((scaleX != 1) || (scaleY != 1))) {
				matrix.Scale(scaleX, scaleY);
			}
			// Drawing happens in control-sized coordinates; the matrix maps them onto the page.
			System.Drawing.Rectangle clientRect = new Rectangle(new Point(0), System.Drawing.Size.Round(controlSize));
			Graphics g = ev.Graphics;
			// The state is saved so the transform can be undone after drawing.
			System.Drawing.Drawing2D.GraphicsState gs = g.Save();
			g.MultiplyTransform(matrix, System.Drawing.Drawing2D.MatrixOrder.Append);
			#endregion

			#region prepare the temp bitmap for high resolution clipping, and draw it
			Graphics originalG = null;
			Bitmap bitmap = null;

			// Full color draws into an offscreen bitmap that is then scaled onto the page, so the
			// printer receives a raster image.
			if(this.fullColor) {
				originalG = g;
				bitmap = new Bitmap(clientRect.Width, clientRect.Height);
				g = Graphics.FromImage(bitmap);
			}
			// Attributes are used only on color pages; drawing goes into a metafile that is
			// replayed through DrawImage with them.
			if(owner.Attributes != null && ev.PageSettings.Color) {
				Graphics referenceGraphics = control.CreateGraphics();
				Metafile vector = new Metafile(referenceGraphics.GetHdc(), clientRect, MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
				if(vector != null) {
					Graphics vectorG = Graphics.FromImage(vector);
					if(vectorG != null) {
						this.owner.drawCallback.Invoke(vectorG, clientRect, this.drawScale);
						vectorG.Dispose();
					}

					g.DrawImage(vector, clientRect, clientRect.X, clientRect.Y, clientRect.Width, clientRect.Height, GraphicsUnit.Pixel, owner.Attributes);
					vector.Dispose();
					vector = null;
				}
				if(referenceGraphics != null) {
					referenceGraphics.Dispose();
				}
			}
			else {
				owner.drawCallback.Invoke(g, clientRect, this.drawScale);
			}

			// The bitmap Graphics is flushed and disposed before the bitmap is drawn, so all
			// drawing has reached it.
			if(this.fullColor) {
				g.Flush();
				g.Dispose();
				g = originalG;
				g.DrawImage(bitmap, clientRect);
				bitmap.Dispose();
				bitmap = null;
			}
			#endregion

			matrix.Dispose();
			g.Restore(gs);

			// Output always fits on one page.
			ev.HasMorePages = false;

			control.Invalidate();
			// The control is cleared after one page, so another PrintPage on this handler returns
			// at once.
			control = null;
		}

		#region ** public method for printing
		/// <summary>
		/// Prints the the drawing by specifying the print mode and rectangle paper coordinates of the printout.
		/// </summary>
		/// <param name="mode">Print mode.</param>
		/// <param name="paperRect">Rectangle paper coordinates of the printout.</param>
		public void Print(PrintDestination mode, System.Drawing.Rectangle paperRect) {
			this.Print(mode, paperRect, null);
		}

		/// <summary>
		/// Prints the the drawing by specifying the print mode, rectangle paper coordinates of the printout and page settings.
		/// </summary>
		/// <param name="mode">Print mode.</param>
		/// <param name="paperRect">Rectangle paper coordinates of the printout.</param>
		/// <param name="settings">Page settings.</param>
		public void Print(PrintDestination mode, System.Drawing.Rectangle paperRect, System.Drawing.Printing.PageSettings settings) {
			this.Print(mode, paperRect, settings, false);
		}

		/// <summary>
		/// Prints the the drawing by specifying the position mode, rectangle paper coordinates of the printout and page settings.
		/// </summary>
		/// <param name="mode">Position mode.</param>
		/// <param name="paperRect">Rectangle paper coordinates of the printout.</param>
		/// <param name="settings">Page settings.</param>
		/// <param name="fullColor">Whether to print in a fully color mode.</param>
		public void Print(PrintDestination mode, System.Drawing.Rectangle paperRect, System.Drawing.Printing.PageSettings settings,
			bool fullColor) 
		{
			this.mode = mode;
			this.fullColor = fullColor;
			this.paperRect = new RectangleF(paperRect.X, paperRect.Y, paperRect.Width, paperRect.Height);
			#region prepare pagesetting and printersetting for printing
			try {
				System.Drawing.Printing.PrintDocument pd = new PrintDocument();
				pd.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
				if(settings != null) {
					// Given settings bring their own printer; otherwise the stored lazily built
					// page and printer settings are used.
					pd.DefaultPageSettings = settings;
					pd.PrinterSettings = pd.DefaultPageSettings.PrinterSettings;
				}
				else {
					pd.DefaultPageSettings = owner.Page;
					pd.PrinterSettings = owner.Printer;
				}
				DialogResult result = DialogResult.OK;
				if(owner.showDialogs) // bUsePrintDialog
				{
					System.Windows.Forms.PrintDialog dlg = new System.Windows.Forms.PrintDialog();
					// 64-bit processes use the newer dialog style.
					if(System.IntPtr.Size == 8) dlg.UseEXDialog = true;
					dlg.Document = pd;
					result = dlg.ShowDialog();
					dlg.Dispose();
				}
				if(result == DialogResult.OK) {
					pd.Print();
				}
				pd.Dispose();
			}
			catch(Exception) { }
			#endregion
		}
		#endregion
	}
	#endregion
	#region ** public properties
	/// <summary>
	/// PageSetting which is used when print the picture.
	/// </summary>
	internal System.Drawing.Printing.PageSettings RawPageSettings {
		get {
			return this.pageSettings;
		}
		set {
			this.pageSettings = value;
		}
	}
	/// <summary>
	/// PrinterSetting which is used when print the picture.
	/// </summary>
	internal System.Drawing.Printing.PrinterSettings RawPrinterSettings {
		get {
			return printerSettings;
		}
		set {
			printerSettings = value;
		}
	}
	/// <summary>
	/// Whether to show the print dialog before printing.
	/// </summary>
	/// <returns>true if show ,otherwise false.</returns>
	[System.ComponentModel.DefaultValue(true)]
	internal virtual bool ShowDialogs { get { return showDialogs; } set { showDialogs = value; } }

	internal bool PrintEnabled { get { return this.enabled; } set { this.enabled = value; } }
	#endregion

	#region ** public methods for page setup and print dialog display
	/// <summary>
	/// Display the page setup dialog.
	/// </summary>
	internal virtual void ShowPageSetup() {
		PageSetupDialog dlg = new PageSetupDialog();
		Margins originalMargins = (Margins)this.Page.Margins.Clone();
		bool isMetric = false;
		try {
			// An iMeasure of "0" means metric; a missing key or value falls back to the current
			// region.
			string value = (string)
					Microsoft.Win32.Registry.CurrentUser.
						OpenSubKey(@"Control Panel\International").GetValue("iMeasure");
			if(value.Equals("0")) isMetric = true;
		}
		catch {
			isMetric = RegionInfo.CurrentRegion.IsMetric;
		}
		if(isMetric) {
			// In metric mode margins are multiplied by 2.54 before the dialog opens, because the
			// dialog converts them back when it shows them in millimeters.
			this.Page.Margins.Left = (int)Math.Round(this.Page.Margins.Left * 2.54);
			this.Page.Margins.Right = (int)Math.Round(this.Page.Margins.Right * 2.54);
			this.Page.Margins.Bottom = (int)Math.Round(this.Page.Margins.Bottom * 2.54);
			this.Page.Margins.Top = (int)Math.Round(this.Page.Margins.Top * 2.54);
		}
		dlg.PageSettings = this.Page;
		if(dlg.ShowDialog() != DialogResult.OK)
			this.Page.Margins = originalMargins;
		dlg.Dispose();
	}
	/// <summary>
	/// Display the print dialog.
	/// </summary>
	internal virtual void ShowPrintDialog() {
		PrintDialog dlg = new PrintDialog();
		if(System.IntPtr.Size == 8) dlg.UseEXDialog = true;
		dlg.PrinterSettings = this.Printer;
		dlg.ShowDialog();
		dlg.Dispose();
	}
	#endregion
	#region ** methods for clearing the printer and page settings
	/// <summary>
	/// Clear the page settings.
	/// </summary>
	internal void ResetPageSettings() {
		this.pageSettings = null;
	}

	/// <summary>
	/// Clear the printer settings.
	/// </summary>
	internal void ResetPrinterSettings() {
		printerSettings = null;
	}
	#endregion
}
#endregion
