/*
 * Lets the user set a title, subtitle, fonts, scale-bar units and page orientation, previews the
 * result, and prints the map held by the viewer passed in. The form subscribes
 * GIS_Viewer_PrintPage to that viewer's PrintPage event when it is first shown, so both the
 * preview and the real print run through the same page layout code. Every settings handler updates
 * the viewer or the scale bar and then calls UpdatePreview, which redraws the single preview page.
 * Dispose removes the PrintPage handler from the viewer.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Roadsoft.Intersection
{
	/// <summary>
	/// Dialog for setting up and printing the current map in your current extent
	/// </summary>
	public class PrintIntersectionForm : RSLDCBaseForm
	{

		#region Fields

		/// <summary>
		/// Viewer supplied by the caller; the preview control is pointed at this same object in
		/// PrintMapForm_Shown.
		/// </summary>
		private DRAROVEL_ViewerWnd _Viewer;
		/// <summary>
		/// Document shared by the preview, the page-setup dialog and the print dialog, so
		/// orientation chosen in one shows up in the others; it is created in PrintMapForm_Shown
		/// and is null until then.
		/// </summary>
		private PrintDocument _PreviewDoc;
		/// <summary>
		/// Units name in the form ByWKT accepts, applied to the scale bar when the form is shown.
		/// </summary>
		private string _ScaleBarUnits;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintIntersectionForm"/> class.
		/// </summary>
		/// <param name="viewer">The viewer.</param>
		public PrintIntersectionForm(DRAROVEL_ViewerWnd viewer, string scaleBarUnits)
		{
			// Must run first because the buttons whose images are set below are created inside
			// InitializeComponent.
			InitializeComponent();

			this._PrintButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.printer;
			this._PageSetupButton.Image = global::VELVATEC.Roadsoft.Intersection.Properties.Resources.page_white_gear;
			this._Viewer = viewer;
			this._ScaleBarUnits = scaleBarUnits;
		}

		#endregion Constructors


		#region Methods

		private void PrintMapForm_Shown(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				this.DoOnUIThread(() =>
					{
						this._ScaleBar.GIS_Viewer = this._Viewer;
						// The scale bar is hidden on the form and serves only to draw the scale on
						// the printed page, so it needs the viewer and units before the first
						// preview.
						this._ScaleBar.Units = DRAROVEL_Utils.CSUnitsList.ByWKT(this._ScaleBarUnits);
					}, true);

				this._PrintPreview.GIS_Viewer = this._Viewer;
				this._TitleTextBox.Text = this._Viewer.PrintTitle;
				// Selects the combo item whose text, with spaces turned into underscores, equals
				// the scale bar's units string; if none matches, the selection is left unchanged.
				foreach (object obj in this._ScalebarUnitsComboBox.Items)
				{
					if (this._ScaleBar.Units.ToSafeString().Equals(obj.ToSafeString().Replace(' ', '_')))
					{
						this._ScalebarUnitsComboBox.SelectedItem = obj;
						break;
					}
				}

				this._PreviewDoc = new PrintDocument();
				// Wired only after the combo selection above, so setting the initial selection
				// does not run the units handler and reset the units.
				this._Viewer.PrintPage += new DRAROVEL_PrintPageEvent(GIS_Viewer_PrintPage);
				this._ScalebarUnitsComboBox.SelectedValueChanged += new EventHandler(_ScalebarUnitsComboBox_SelectedValueChanged);

				// Landscape is set both on the printer's default page settings and on the
				// document's own default page settings, so that the two stay in step.
				this._PreviewDoc.PrinterSettings.DefaultPageSettings.Landscape = true;
				this._PreviewDoc.DefaultPageSettings.Landscape = true;

				this._TitleTextBox.Validated += new EventHandler(this._Titles_Validated);

				this._SubTitleTextBox.Validated += new EventHandler(this._Titles_Validated);

				this._PageSetupButton.Enabled = true;
				this._PrintButton.Enabled = true;

				this._TitleTextBox.Enabled = true;
				this._SubTitleTextBox.Enabled = true;
				this._TitleFontButton.Enabled = true;
				this._SubtitleFontButton.Enabled = true;
				this._ScalebarUnitsComboBox.Enabled = true;

				// Controls are enabled only after the document and handlers exist, so no handler
				// can run against a null _PreviewDoc.
				this.UpdatePreview();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			// Restored after the catch, so the wait cursor is cleared even when setup fails.
			this.Cursor = Cursors.Default;
		}

		private void _PageSetupButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (PageSetupDialog pageSetupDialog = new PageSetupDialog())
				{
					pageSetupDialog.AllowOrientation = true;
					pageSetupDialog.Document = this._PreviewDoc;
					Trace.WriteLine("Landscape = " + this._PreviewDoc.PrinterSettings.DefaultPageSettings.Landscape.ToString(), typeof(VELVATEC.Tatuk.PrintMapForm).Name);
					pageSetupDialog.PrinterSettings = this._PreviewDoc.PrinterSettings;
					if (pageSetupDialog.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}
					// Copies the chosen orientation back into both settings objects, in the same
					// way as PrintMapForm_Shown, before redrawing the preview.
					this._PreviewDoc.PrinterSettings.DefaultPageSettings.Landscape = pageSetupDialog.PageSettings.Landscape;
					this._PreviewDoc.DefaultPageSettings.Landscape = pageSetupDialog.PageSettings.Landscape;
					Trace.WriteLine("Landscape = " + this._PreviewDoc.PrinterSettings.DefaultPageSettings.Landscape.ToString(), typeof(VELVATEC.Tatuk.PrintMapForm).Name);
					this.UpdatePreview();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _PrintButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (PrintDialog printDialog = new PrintDialog())
				{
					// Page ranges, selection and print-to-file are turned off because the layout
					// always produces exactly one page.
					printDialog.AllowCurrentPage = false;
					printDialog.AllowPrintToFile = false;
					printDialog.AllowSelection = false;
					printDialog.AllowSomePages = false;
					printDialog.Document = this._PreviewDoc;
					printDialog.PrinterSettings = this._PreviewDoc.PrinterSettings;
					printDialog.UseEXDialog = true;
					if (printDialog.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}
					this.UpdatePreview();
				}
				// Runs only when the dialog was not cancelled; the document carries the printer
				// settings the dialog just edited.
				this._Viewer.Print(this._PreviewDoc);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Handles the SelectedValueChanged event of the _ScalebarUnitsComboBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void _ScalebarUnitsComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// "Foot" and "Mile" are mapped to "US_Survey_Foot" and "US_Survey_Mile" before
				// lookup; the other items are passed to ByWKT unchanged.
				if (this._ScalebarUnitsComboBox.Text.Equals("Foot") || this._ScalebarUnitsComboBox.Text.Equals("Mile"))
				{
					this._ScaleBar.Units = LorlaRel.RENNORIX.DRAROVEL_Utils.CSUnitsList.ByWKT("US_Survey_" + _ScalebarUnitsComboBox.Text);
				}
				else
				{
					this._ScaleBar.Units = LorlaRel.RENNORIX.DRAROVEL_Utils.CSUnitsList.ByWKT(_ScalebarUnitsComboBox.Text);
				}
				this.UpdatePreview();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void _SubtitleFontButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (FontDialog fontDialog = new FontDialog())
				{
					fontDialog.Color = this._PrintPreview.GIS_Viewer.PrintSubtitleFontColor;
					fontDialog.Font = this._PrintPreview.GIS_Viewer.PrintSubtitleFont;
					fontDialog.ShowColor = true;
					if (fontDialog.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}
					this._PrintPreview.GIS_Viewer.PrintSubtitleFont = fontDialog.Font;
					this._PrintPreview.GIS_Viewer.PrintSubtitleFontColor = fontDialog.Color;
					this.UpdatePreview();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _TitleFontButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (FontDialog fontDialog = new FontDialog())
				{
					fontDialog.Color = this._PrintPreview.GIS_Viewer.PrintTitleFontColor;
					fontDialog.Font = this._PrintPreview.GIS_Viewer.PrintTitleFont;
					fontDialog.ShowColor = true;
					if (fontDialog.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}
					this._PrintPreview.GIS_Viewer.PrintTitleFont = fontDialog.Font;
					this._PrintPreview.GIS_Viewer.PrintTitleFontColor = fontDialog.Color;
					this.UpdatePreview();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _TitlesKeyClick(object sender, KeyEventArgs e)
		{
			// Enter commits the text at once; otherwise the title is committed when the box is
			// validated.
			if (e.KeyCode == Keys.Return)
			{
				this.UpdateTitles((TextBox)sender);
			}
		}

		private void _Titles_Validated(object sender, EventArgs e)
		{
			this.UpdateTitles((TextBox)sender);
		}

		/// <summary>
		/// Converts inches to device units at the given DPI, e.g. 0.1 inch at 300 dpi gives 30.
		/// </summary>
		private int inch(double _value, int _dpi)
		{
			return Convert.ToInt32(Math.Round(_value * (double)_dpi));
		}

		/// <summary>
		/// Scales a page value into the printable area, e.g. 30 with a factor of 0.9 gives 27.
		/// </summary>
		private int xy(double _value, double _factor)
		{
			return (int)Math.Round(_value * _factor);
		}

		/// <summary>
		/// Lays out one page: the title and subtitle are stacked at the top left, then a grey
		/// frame, a white bordered map panel, the map itself, and a framed scale bar at the top
		/// right. headerHeight grows by each line of text drawn plus a 0.1 inch gap, pushing the
		/// map area down.
		/// </summary>
		private void GIS_Viewer_PrintPage(object _sender, DRAROVEL_PrintPageEventArgs _e)
		{
			int headerHeight = 0;
			DRAROVEL_Printer printer = _e.Printer;
			DRAROVEL_GDI gdi = _e.Canvas;
			int dpiX = printer.DpiX;
			// Ratio of the printable area to the whole page; every inch offset below is multiplied
			// by it so the layout fits inside the printer's margins.
			double xFactor = (double)printer.PrintArea.Width / (double)printer.PageWidth;
			double yFactor = (double)printer.PrintArea.Height / (double)printer.PageHeight;
			if (!string.IsNullOrEmpty(this._TitleTextBox.Text.Trim()))
			{
				int textX = xy((double)this.inch(0.1, dpiX), xFactor);
				int textY = xy((double)this.inch(0.1, dpiX), yFactor);
				gdi.Font.Name = "Arial";
				gdi.Font.Size = 12;
				gdi.Font.Assign(_PrintPreview.GIS_Viewer.PrintTitleFont);
				gdi.Font.Color = _PrintPreview.GIS_Viewer.PrintTitleFontColor;
				gdi.TextOut(textX, textY, _PrintPreview.GIS_Viewer.PrintTitle);
				headerHeight = gdi.TextHeight(_PrintPreview.GIS_Viewer.PrintTitle) + xy((double)this.inch(0.1, dpiX), xFactor);
			}
			else
			{
				// A title of only whitespace is cleared in the text box and skipped, leaving
				// headerHeight at 0.
				this._TitleTextBox.Text = "";
			}
			if (!string.IsNullOrEmpty(this._SubTitleTextBox.Text.Trim()))
			{
				int textX = xy((double)this.inch(0.1, dpiX), xFactor);
				int textY = xy((double)this.inch(0.1, dpiX), yFactor) + headerHeight;
				gdi.Font.Name = "Arial";
				gdi.Font.Size = 12;
				gdi.Font.Assign(_PrintPreview.GIS_Viewer.PrintSubtitleFont);
				gdi.Font.Color = _PrintPreview.GIS_Viewer.PrintSubtitleFontColor;
				gdi.TextOut(textX, textY, _PrintPreview.GIS_Viewer.PrintSubtitle);
				headerHeight += gdi.TextHeight(_PrintPreview.GIS_Viewer.PrintSubtitle) + xy((double)this.inch(0.1, dpiX), xFactor);
			}
			else
			{
				this._SubTitleTextBox.Text = "";
			}
			gdi.Brush.Color = Color.Black;
			gdi.Brush.Style = DRAROVEL_BrushStyle.Solid;
			int x = xy((double)this.inch(0.1, dpiX), xFactor);
			int y = xy((double)this.inch(0.1, dpiX), yFactor) + headerHeight;
			int right = printer.PrintArea.Width;
			int bottom = printer.PrintArea.Height;
			// Draw a grey rectangle for the background, extending to margin by right and bottom borders
			// (no additional borders needed, printer boundaries will cut it off right there)
			Rectangle r = new Rectangle(x, y, right - x, bottom - y);
			gdi.Brush.Color = Color.Gray;
			gdi.FillRect(r);
			// Draw a white area for the background map, with a margin to allow for a border
			r = new Rectangle(r.Left - xy((double)this.inch(0.1, dpiX), xFactor), r.Top - xy((double)this.inch(0.1, dpiX), yFactor), r.Width, r.Height);
			gdi.Brush.Color = Color.White;
			gdi.FillRect(r);
			// Now draw a black border on that same margin
			gdi.Brush.Color = Color.Black;
			gdi.FrameRect(r);
			// Finally, move inside the border and draw the map in the remaining space with no background
			x = r.Left + xy((double)this.inch(0.2, dpiX), xFactor);
			y = r.Top + xy((double)this.inch(0.2, dpiX), yFactor);
			right = r.Right - xy((double)this.inch(0.1, dpiX), xFactor);
			bottom = r.Bottom - xy((double)this.inch(0.1, dpiX), yFactor);
			r = new Rectangle(x, y, right - x, bottom - y);

			// And there's the map
			double scale = 0.0;
			// PrintRect returns the scale it used through the ref parameter; that value is handed
			// to the scale bar so the bar matches the printed map.
			_PrintPreview.GIS_Viewer.PrintRect(gdi, r, _PrintPreview.GIS_Viewer.Extent, ref scale);
			// The scale box spans from 1.2 inch left of the map's right edge to 0.1 inch past it,
			// and from 0.1 inch to 0.39 inch below the top of the page, so it overlaps the header
			// area rather than the map.
			x = r.Right - xy((double)this.inch(1.2, dpiX), xFactor);
			y = xy((double)this.inch(0.1, dpiX), yFactor);
			right = r.Right + xy((double)this.inch(0.1, dpiX), yFactor);
			bottom = xy((double)this.inch(0.39, dpiX), yFactor);
			r = new Rectangle(x, y, right - x, bottom - y);
			gdi.Brush.Color = Color.White;
			gdi.FillRect(r);
			gdi.Brush.Color = Color.Black;
			gdi.FrameRect(r);
			this._ScaleBar.PrintRect(gdi, r, scale);
			// Ends the job after this page, so preview and print each produce a single page.
			_e.LastPage = true;
		}

		/// <summary>
		/// Updates the preview.
		/// </summary>
		private void UpdatePreview()
		{
			// Returns without redrawing when IsKeyHushed reports true.
			if (this._PrintPreview.IsKeyHushed())
			{
				return;
			}
			this.DoOnUIThread(() =>
			{
				// Renders page 1 of the shared document into the preview control, which fires the
				// viewer's PrintPage event and so runs GIS_Viewer_PrintPage.
				this._PrintPreview.Preview(this._PreviewDoc, 1);
			}, false);
		}

		/// <summary>
		/// Writes the edited text to the viewer and redraws only when it differs from the stored
		/// value, so validation without a change causes no redraw. The check reads _Viewer, while
		/// the write goes through the preview's viewer, which PrintMapForm_Shown sets to that same
		/// object.
		/// </summary>
		private void UpdateTitles(TextBox changedTextBox)
		{
			try
			{
				if (changedTextBox.Equals(this._TitleTextBox))
				{
					if (this._Viewer.PrintTitle == this._TitleTextBox.Text)
					{
						return;
					}
					this._PrintPreview.GIS_Viewer.PrintTitle = this._TitleTextBox.Text;
				}
				else if (changedTextBox.Equals(this._SubTitleTextBox))
				{
					if (this._Viewer.PrintSubtitle == this._SubTitleTextBox.Text)
					{
						return;
					}
					this._PrintPreview.GIS_Viewer.PrintSubtitle = this._SubTitleTextBox.Text;
				}

				this.UpdatePreview();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		#endregion Methods

		#region Standard Componant Designer Code

		/// <summary>
		/// Releases the unmanaged resources used by the Form and optionally
		/// releases the managed resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and
		/// unmanaged resources; false to release only unmanaged
		/// resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (_Viewer != null)
				{
					// The viewer comes from the caller, so the handler is removed here to stop the
					// viewer from calling into this disposed form.
					_Viewer.PrintPage -= new DRAROVEL_PrintPageEvent(GIS_Viewer_PrintPage);
				}
				// An exception while disposing the document is traced and swallowed, so
				// base.Dispose still runs.
				try
				{
					if (_PreviewDoc != null)
					{
						_PreviewDoc.Dispose();
					}
				}
				catch (Exception exception)
				{
					Trace.WriteLine("Swallowed exception (" + exception.GetType().Name + ") disposing of Print Preview Document: " + exception.ToHumanReadableString(), typeof(PrintIntersectionForm).Name);
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Button _PrintButton;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label _LabelTitle;
		private System.Windows.Forms.TextBox _TitleTextBox;
		private System.Windows.Forms.Label _LabelSubTitle;
		private System.Windows.Forms.TextBox _SubTitleTextBox;
		private DRAROVEL_ControlPrintPreview _PrintPreview;
		private System.Windows.Forms.Button _TitleFontButton;
		private System.Windows.Forms.Button _SubtitleFontButton;
		private System.Windows.Forms.Button _PageSetupButton;
		/// <summary>
		/// Hidden on the form (Visible is false); it only draws the scale onto the printed page.
		/// </summary>
		private DRAROVEL_ControlScale _ScaleBar;
		private System.Windows.Forms.Label _LabelScalebarUnits;
		private System.Windows.Forms.ComboBox _ScalebarUnitsComboBox;


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			LorlaRel.RENNORIX.DRAROVEL_CSUnits draroVel_CSUnits = new LorlaRel.RENNORIX.DRAROVEL_CSUnits();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._PrintButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this._LabelTitle = new System.Windows.Forms.Label();
			this._TitleTextBox = new System.Windows.Forms.TextBox();
			this._LabelSubTitle = new System.Windows.Forms.Label();
			this._SubTitleTextBox = new System.Windows.Forms.TextBox();
			this._PrintPreview = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview();
			this._TitleFontButton = new System.Windows.Forms.Button();
			this._SubtitleFontButton = new System.Windows.Forms.Button();
			this._PageSetupButton = new System.Windows.Forms.Button();
			this._ScaleBar = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale();
			this._LabelScalebarUnits = new System.Windows.Forms.Label();
			this._ScalebarUnitsComboBox = new System.Windows.Forms.ComboBox();
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AutoSize = true;
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 5;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._PrintButton, 5, 8);
			this._TableLayoutPanel.Controls.Add(this.panel1, 0, 7);
			this._TableLayoutPanel.Controls.Add(this._LabelTitle, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._TitleTextBox, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._LabelSubTitle, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._SubTitleTextBox, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._PrintPreview, 3, 1);
			this._TableLayoutPanel.Controls.Add(this._TitleFontButton, 2, 1);
			this._TableLayoutPanel.Controls.Add(this._SubtitleFontButton, 2, 3);
			this._TableLayoutPanel.Controls.Add(this._PageSetupButton, 3, 8);
			this._TableLayoutPanel.Controls.Add(this._ScaleBar, 1, 8);
			this._TableLayoutPanel.Controls.Add(this._LabelScalebarUnits, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._ScalebarUnitsComboBox, 0, 5);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 9;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(916, 604);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _PrintButton
			// 
			this._PrintButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._PrintButton.AutoSize = true;
			this._PrintButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._PrintButton.Location = new System.Drawing.Point(835, 578);
			this._PrintButton.Name = "_PrintButton";
			this._PrintButton.Size = new System.Drawing.Size(78, 23);
			this._PrintButton.TabIndex = 12;
			this._PrintButton.Text = "&Print Map";
			this._PrintButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._PrintButton.UseVisualStyleBackColor = true;
			this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this.panel1, 5);
			this.panel1.Location = new System.Drawing.Point(3, 568);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(910, 4);
			this.panel1.TabIndex = 1;
			// 
			// _LabelTitle
			// 
			this._LabelTitle.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._LabelTitle, 3);
			this._LabelTitle.Location = new System.Drawing.Point(3, 2);
			this._LabelTitle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
			this._LabelTitle.Name = "_LabelTitle";
			this._LabelTitle.Size = new System.Drawing.Size(30, 13);
			this._LabelTitle.TabIndex = 0;
			this._LabelTitle.Text = "Title:";
			// 
			// _TitleTextBox
			// 
			this._TitleTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._TableLayoutPanel.SetColumnSpan(this._TitleTextBox, 2);
			this._TitleTextBox.Location = new System.Drawing.Point(3, 19);
			this._TitleTextBox.Name = "_TitleTextBox";
			this._TitleTextBox.Size = new System.Drawing.Size(281, 20);
			this._TitleTextBox.TabIndex = 1;
			this._TitleTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._TitlesKeyClick);
			// 
			// _LabelSubTitle
			// 
			this._LabelSubTitle.AutoSize = true;
			this._LabelSubTitle.Location = new System.Drawing.Point(3, 46);
			this._LabelSubTitle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
			this._LabelSubTitle.Name = "_LabelSubTitle";
			this._LabelSubTitle.Size = new System.Drawing.Size(49, 13);
			this._LabelSubTitle.TabIndex = 3;
			this._LabelSubTitle.Text = "SubTitle:";
			// 
			// _SubTitleTextBox
			// 
			this._SubTitleTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._TableLayoutPanel.SetColumnSpan(this._SubTitleTextBox, 2);
			this._SubTitleTextBox.Location = new System.Drawing.Point(3, 63);
			this._SubTitleTextBox.Name = "_SubTitleTextBox";
			this._SubTitleTextBox.Size = new System.Drawing.Size(281, 20);
			this._SubTitleTextBox.TabIndex = 4;
			this._SubTitleTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._TitlesKeyClick);
			// 
			// _PrintPreview
			// 
			this._PrintPreview.BackColor = System.Drawing.Color.Gray;
			this._TableLayoutPanel.SetColumnSpan(this._PrintPreview, 2);
			this._PrintPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PrintPreview.GIS_Viewer = null;
			this._PrintPreview.Location = new System.Drawing.Point(343, 18);
			this._PrintPreview.Name = "_PrintPreview";
			this._TableLayoutPanel.SetRowSpan(this._PrintPreview, 6);
			this._PrintPreview.Size = new System.Drawing.Size(570, 544);
			this._PrintPreview.TabIndex = 10;
			// 
			// _TitleFontButton
			// 
			this._TitleFontButton.AutoSize = true;
			this._TitleFontButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TitleFontButton.Location = new System.Drawing.Point(290, 18);
			this._TitleFontButton.Name = "_TitleFontButton";
			this._TitleFontButton.Size = new System.Drawing.Size(47, 23);
			this._TitleFontButton.TabIndex = 2;
			this._TitleFontButton.Text = "Font...";
			this._TitleFontButton.UseVisualStyleBackColor = true;
			this._TitleFontButton.Click += new System.EventHandler(this._TitleFontButton_Click);
			// 
			// _SubtitleFontButton
			// 
			this._SubtitleFontButton.AutoSize = true;
			this._SubtitleFontButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SubtitleFontButton.Location = new System.Drawing.Point(290, 62);
			this._SubtitleFontButton.Name = "_SubtitleFontButton";
			this._SubtitleFontButton.Size = new System.Drawing.Size(47, 23);
			this._SubtitleFontButton.TabIndex = 5;
			this._SubtitleFontButton.Text = "Font...";
			this._SubtitleFontButton.UseVisualStyleBackColor = true;
			this._SubtitleFontButton.Click += new System.EventHandler(this._SubtitleFontButton_Click);
			// 
			// _PageSetupButton
			// 
			this._PageSetupButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._PageSetupButton.AutoSize = true;
			this._PageSetupButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._PageSetupButton.Location = new System.Drawing.Point(740, 578);
			this._PageSetupButton.Name = "_PageSetupButton";
			this._PageSetupButton.Size = new System.Drawing.Size(89, 23);
			this._PageSetupButton.TabIndex = 11;
			this._PageSetupButton.Text = "Page &Setup";
			this._PageSetupButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._PageSetupButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._PageSetupButton.UseVisualStyleBackColor = true;
			this._PageSetupButton.Click += new System.EventHandler(this._PageSetupButton_Click);
			// 
			// _ScaleBar
			// 
			this._ScaleBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._ScaleBar.DividerColor1 = System.Drawing.Color.Black;
			this._ScaleBar.DividerColor2 = System.Drawing.Color.White;
			this._ScaleBar.FreeThread = false;
			this._ScaleBar.GIS_Viewer = null;
			this._ScaleBar.Location = new System.Drawing.Point(58, 578);
			this._ScaleBar.Name = "_ScaleBar";
			this._ScaleBar.Size = new System.Drawing.Size(129, 23);
			this._ScaleBar.TabIndex = 16;
			this._ScaleBar.TextColor = System.Drawing.Color.Black;
			this._ScaleBar.Transparent = false;
			draroVel_CSUnits.DescriptionEx = null;
			this._ScaleBar.Units = draroVel_CSUnits;
			this._ScaleBar.UnitsEPSG = 904202;
			this._ScaleBar.Visible = false;
			// 
			// _LabelScalebarUnits
			// 
			this._LabelScalebarUnits.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._LabelScalebarUnits, 2);
			this._LabelScalebarUnits.Location = new System.Drawing.Point(3, 90);
			this._LabelScalebarUnits.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
			this._LabelScalebarUnits.Name = "_LabelScalebarUnits";
			this._LabelScalebarUnits.Size = new System.Drawing.Size(79, 13);
			this._LabelScalebarUnits.TabIndex = 6;
			this._LabelScalebarUnits.Text = "Scalebar Units:";
			// 
			// _ScalebarUnitsComboBox
			// 
			this._ScalebarUnitsComboBox.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this._TableLayoutPanel.SetColumnSpan(this._ScalebarUnitsComboBox, 2);
			this._ScalebarUnitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ScalebarUnitsComboBox.FormattingEnabled = true;
			this._ScalebarUnitsComboBox.Items.AddRange(new object[] { "Kilometer", "Meter", "Foot", "Yard", "Mile" });
			this._ScalebarUnitsComboBox.Location = new System.Drawing.Point(3, 106);
			this._ScalebarUnitsComboBox.Name = "_ScalebarUnitsComboBox";
			this._ScalebarUnitsComboBox.Size = new System.Drawing.Size(281, 21);
			this._ScalebarUnitsComboBox.TabIndex = 7;
			// 
			// PrintIntersectionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(916, 604);
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = global::VELVATEC.Roadsoft.Intersection.Properties.Resources.printer_icon;
			this.MinimizeBox = false;
			this.Name = "PrintIntersectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Map Print Setup";
			this.Shown += new System.EventHandler(this.PrintMapForm_Shown);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
