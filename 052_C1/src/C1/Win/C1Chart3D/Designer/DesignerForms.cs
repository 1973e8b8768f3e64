using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Chart3D.Designer
{
	/// <summary>
	/// Borderless box laid over a chart element to edit its text in place. It closes when it loses
	/// the focus or on Escape; the caller reads the text in its Closing handler.
	/// </summary>
	internal class TextEntryForm : Form
	{
		private TextBox _text;

		public TextEntryForm()
		{
			_text = new TextBox();
			_text.Multiline = true;
			_text.Dock = DockStyle.Fill;
			_text.BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(_text);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			KeyPreview = true;
		}

		public string TextContent
		{
			get { return _text.Text; }
			set { _text.Text = value; }
		}

		public Font TextFont
		{
			get { return _text.Font; }
			set { _text.Font = value; }
		}

		/// <summary>
		/// Shows the box without modality and selects its text.
		/// </summary>
		public void ShowTextDialog()
		{
			Show();
			_text.SelectAll();
			_text.Focus();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape)
				Close();
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			Close();
		}
	}

	/// <summary>
	/// Drop-down picker for the background of a chart element: two colours, gradient, hatch and
	/// opacity. The caller reads the values in its Closing handler.
	/// </summary>
	internal class FillPickerForm : DialogBase
	{
		private ColorButton _color1 = new ColorButton();
		private ColorButton _color2 = new ColorButton();
		private ComboBox _gradient = new ComboBox();
		private ComboBox _hatch = new ComboBox();
		private CheckBox _opaque = new CheckBox();

		public FillPickerForm(Control owner) : base(owner)
		{
			_gradient.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (GradientStyleEnum g in Enum.GetValues(typeof(GradientStyleEnum)))
				_gradient.Items.Add(g);
			_hatch.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (HatchStyleEnum h in Enum.GetValues(typeof(HatchStyleEnum)))
				_hatch.Items.Add(h);
			_opaque.Text = Localizer.GetString("Opaque");
			Control[] rows = { _color1, _color2, _gradient, _hatch, _opaque };
			int y = 4;
			foreach (Control c in rows)
			{
				c.Location = new Point(4, y);
				c.Width = 150;
				Controls.Add(c);
				y += c.Height + 4;
			}
			ClientSize = new Size(158, y);
			ApplyCaptionLayout();
		}

		public Color Color1
		{
			get { return _color1.SwatchColor; }
			set { _color1.SwatchColor = value; }
		}

		public Color Color2
		{
			get { return _color2.SwatchColor; }
			set { _color2.SwatchColor = value; }
		}

		public GradientStyleEnum GradientStyle
		{
			get { return (GradientStyleEnum)_gradient.SelectedItem; }
			set { _gradient.SelectedItem = value; }
		}

		public HatchStyleEnum HatchStyle
		{
			get { return (HatchStyleEnum)_hatch.SelectedItem; }
			set { _hatch.SelectedItem = value; }
		}

		public bool Opaque
		{
			get { return _opaque.Checked; }
			set { _opaque.Checked = value; }
		}

		/// <summary>
		/// The dialog must not close while a colour drop-down is still open.
		/// </summary>
		protected override bool IsInputValid
		{
			get { return !_color1.IsPressed && !_color2.IsPressed; }
		}

		public DialogResult ShowPicker()
		{
			return Show();
		}
	}
}
