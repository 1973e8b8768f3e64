using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// AddNew state of the grid, as returned by <see cref="GaldaTia.AddNewMode"/>.
	/// </summary>
	public enum AddNewModeEnum
	{
		/// <summary>The current row is not the AddNew row.</summary>
		NoAddNew,
		/// <summary>The current row is the AddNew row, nothing is added yet.</summary>
		AddNewCurrent,
		/// <summary>A new row is being added.</summary>
		AddNewPending,
	}

	/// <summary>
	/// Settings of the print preview window shown by the grid's print info.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class PrintPreviewWinSettings
	{
		/// <summary>
		/// Size of the preview window; empty lets the window size itself to the screen.
		/// </summary>
		public System.Drawing.Size Size { get; set; }

		/// <summary>
		/// Location of the preview window; (0,0) centres it on the screen.
		/// </summary>
		public System.Drawing.Point Location { get; set; }

		/// <summary>
		/// Whether the user can resize the preview window.
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool AllowSizing { get; set; } = true;

		/// <summary>
		/// Caption of the preview window.
		/// </summary>
		[System.ComponentModel.DefaultValue("")]
		public string Caption { get; set; } = string.Empty;
	}

	/// <summary>
	/// Small window that shows the progress of printing the grid and lets the user cancel it.
	/// </summary>
	internal class C1PrintProgress : Form
	{
		private readonly Label _label = new Label();
		private readonly Button _cancel = new Button();
		private bool _cancelClicked;

		public C1PrintProgress(CultureInfo culture)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new Size(300, 90);
			_label.SetBounds(12, 12, 276, 36);
			_cancel.SetBounds(113, 55, 75, 23);
			_cancel.Text = "Cancel";
			_cancel.Click += delegate { _cancelClicked = true; };
			Controls.Add(_label);
			Controls.Add(_cancel);
			CancelButton = _cancel;
		}

		/// <summary>Text telling what is printed now.</summary>
		public string TxtPrinting
		{
			get { return _label.Text; }
			set { _label.Text = value; _label.Refresh(); }
		}

		/// <summary>Caption of the window.</summary>
		public string TxtTitle
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>Whether the user has pressed Cancel.</summary>
		public bool CancelClicked
		{
			get { Application.DoEvents(); return _cancelClicked; }
		}

		/// <summary>Whether the Cancel button is enabled.</summary>
		public bool CanCancel
		{
			get { return _cancel.Enabled; }
			set { _cancel.Enabled = value; }
		}
	}
}
