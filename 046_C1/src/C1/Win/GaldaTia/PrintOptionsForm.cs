using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// The print options dialog PrintInfo shows before printing, previewing or exporting; a form
	/// named by PrintInfo.PrintOptionsFormClassName must derive from it. PrintInfo fills the
	/// controls from its settings and reads them back when the dialog closes with OK.
	/// </summary>
	public class PrintOptionsForm : Form
	{
		internal CheckBox m_chkColFooter = new CheckBox { Text = "Repeat column footers" };
		internal CheckBox m_chkColHeader = new CheckBox { Text = "Repeat column headers" };
		internal CheckBox m_chkUseGridColors = new CheckBox { Text = "Use grid colors" };
		internal CheckBox m_chkGridHeader = new CheckBox { Text = "Repeat grid header" };
		internal CheckBox m_chkSplitHeader = new CheckBox { Text = "Repeat split headers" };
		internal CheckBox m_chkPrintHorzSplits = new CheckBox { Text = "Print horizontal splits" };
		internal CheckBox m_chkShowProgress = new CheckBox { Text = "Show progress" };
		internal CheckBox m_chkOneFormPerPage = new CheckBox { Text = "One form per page" };
		/// <summary>
		/// The properties below use the item index as the enum value, so this only matches while
		/// the enum's values run 0, 1, 2… without gaps.
		/// </summary>
		internal ComboBox m_cmbHorzPageBreak = NewList(typeof(PrintInfo.PageBreaksEnum));
		internal ComboBox m_cmbStretchToWidth = NewList(typeof(PrintInfo.FillEmptyEnum));
		internal ComboBox m_cmbWrapText = NewList(typeof(PrintInfo.WrapTextEnum));
		internal ComboBox m_cmbRowHeight = NewList(typeof(PrintInfo.RowHeightEnum));
		internal TextBox m_txtHeader = new TextBox();
		internal TextBox m_txtFooter = new TextBox();
		/// <summary>
		/// NumericUpDown caps at 100 by default, so the header and footer heights get a wider range
		/// here. m_numMaxRowHeight keeps 0 to 100 and throws on a larger Value.
		/// </summary>
		internal NumericUpDown m_numHeaderHeight = new NumericUpDown { Maximum = 10000 };
		internal NumericUpDown m_numFooterHeight = new NumericUpDown { Maximum = 10000 };
		internal NumericUpDown m_numMaxRowHeight = new NumericUpDown();
		/// <summary>
		/// Print starts checked, so Action reports Print until something else is chosen.
		/// </summary>
		private readonly RadioButton m_rbPrint = new RadioButton { Text = "Print", Checked = true };
		private readonly RadioButton m_rbPreview = new RadioButton { Text = "Preview" };
		private readonly RadioButton m_rbExport = new RadioButton { Text = "Export" };
		private PrintInfo.ActionFlags actionMask = PrintInfo.ActionFlags.MaskAll;

		public PrintOptionsForm()
		{
			Text = "Print Options";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
			// The three radio buttons share this panel, so checking one unchecks the others.
			panel.Controls.AddRange(new Control[] { m_rbPrint, m_rbPreview, m_rbExport,
				m_chkColHeader, m_chkColFooter, m_chkGridHeader, m_chkSplitHeader, m_chkPrintHorzSplits,
				m_chkUseGridColors, m_chkShowProgress, m_chkOneFormPerPage,
				m_cmbHorzPageBreak, m_cmbStretchToWidth, m_cmbWrapText, m_cmbRowHeight,
				m_txtHeader, m_numHeaderHeight, m_txtFooter, m_numFooterHeight, m_numMaxRowHeight });
			// A button's DialogResult closes the dialog with that result; AcceptButton and
			// CancelButton also bind Enter and Escape.
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			panel.Controls.Add(ok);
			panel.Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(300, 520);
			Controls.Add(panel);
		}

		private static ComboBox NewList(Type enumType)
		{
			ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
			box.Items.AddRange(Enum.GetNames(enumType));
			return box;
		}

		/// <summary>
		/// The export provider chosen in the dialog (passed in by PrintInfo, read back after OK).
		/// </summary>
		public object Exporter { get; set; }

		/// <summary>
		/// The export file name.
		/// </summary>
		public string OutputFileName { get; set; }

		internal PrintInfo.ExportDocumentHandler SetExportDocument { get; set; }

		/// <summary>
		/// The action chosen in the dialog; only actions within ActionMask can be chosen.
		/// </summary>
		public PrintInfo.ActionFlags Action
		{
			get
			{
				if (m_rbExport.Checked) return PrintInfo.ActionFlags.Export;
				if (m_rbPreview.Checked) return PrintInfo.ActionFlags.Preview;
				return PrintInfo.ActionFlags.Print;
			}
			set
			{
				// Print wins over everything: any value holding the Print flag selects Print,
				// Export beats Preview, and 0 also ends on Print. For example, Preview | Export
				// gives Export, while Print | Export gives Print. ActionMask is not consulted
				// here.
				m_rbExport.Checked = (value & PrintInfo.ActionFlags.Export) != 0 && (value & PrintInfo.ActionFlags.Print) == 0;
				// This reads the Export result just set, so these three lines must stay in this
				// order. The last one makes sure exactly one button ends up checked.
				m_rbPreview.Checked = !m_rbExport.Checked && (value & PrintInfo.ActionFlags.Preview) != 0 && (value & PrintInfo.ActionFlags.Print) == 0;
				m_rbPrint.Checked = !m_rbExport.Checked && !m_rbPreview.Checked;
			}
		}

		public PrintInfo.ActionFlags ActionMask
		{
			get { return actionMask; }
			set
			{
				actionMask = value;
				// Disabling a button leaves its Checked state alone. Set the mask before Action if
				// a masked-out action must not stay chosen.
				m_rbPrint.Enabled = (value & PrintInfo.ActionFlags.Print) != 0;
				m_rbPreview.Enabled = (value & PrintInfo.ActionFlags.Preview) != 0;
				m_rbExport.Enabled = (value & PrintInfo.ActionFlags.Export) != 0;
			}
		}

		public PrintInfo.RowHeightEnum RowHeight
		{
			// SelectedIndex is -1 when nothing is selected; that maps to the enum's first value
			// instead.
			get { return (PrintInfo.RowHeightEnum)Math.Max(0, m_cmbRowHeight.SelectedIndex); }
			// Throws ArgumentOutOfRangeException when the value is not below the item count.
			set { m_cmbRowHeight.SelectedIndex = (int)value; }
		}

		public PrintInfo.PageBreaksEnum PageBreaks
		{
			get { return (PrintInfo.PageBreaksEnum)Math.Max(0, m_cmbHorzPageBreak.SelectedIndex); }
			set { m_cmbHorzPageBreak.SelectedIndex = (int)value; }
		}

		public PrintInfo.FillEmptyEnum FillEmpty
		{
			get { return (PrintInfo.FillEmptyEnum)Math.Max(0, m_cmbStretchToWidth.SelectedIndex); }
			set { m_cmbStretchToWidth.SelectedIndex = (int)value; }
		}

		public PrintInfo.WrapTextEnum WrapText
		{
			get { return (PrintInfo.WrapTextEnum)Math.Max(0, m_cmbWrapText.SelectedIndex); }
			set { m_cmbWrapText.SelectedIndex = (int)value; }
		}

		/// <summary>
		/// Called before the dialog is filled, with the culture of the grid's texts.
		/// </summary>
		public virtual void Initilize(CultureInfo culture)
		{
			DisplayCulture = culture;
		}

		/// <summary>
		/// The culture the dialog's texts are meant for.
		/// </summary>
		protected CultureInfo DisplayCulture { get; private set; }
	}
}
