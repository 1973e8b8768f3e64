/*
 * Provides drop-down editors for picking a color or a compass position, plus the color math they
 * use. ColorButton and CompassButton each build their editor form on click, pass in the current
 * value, show it, and copy the edited value back once the call returns. ColorPickerForm offers Web
 * and System list boxes and a Custom tab with ARGB spinners and a 7x7 palette. Every path ends by
 * updating _color and calling Close, and closing also ends the wait loop in ShowPicker.
 * ColorHueComparer orders the web colors, and ColorMath round-trips colors through HSL to set or
 * scale one component.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1Chart.Designer;

#region ** ColorPickerForm
/// <summary>
/// Drop-down form used to pick a web, system or custom color.
/// </summary>
internal class ColorPickerForm : CaptionedForm
{
	#region ** fields
	// color picker UI
	private System.Windows.Forms.TabControl tabControl1;
	private System.Windows.Forms.ListBox lbWebColors;
	private Container components;
	private System.Windows.Forms.TabPage tpWeb;
	private System.Windows.Forms.TabPage tpSystem;
	private System.Windows.Forms.ListBox lbSysColors;
	private System.Windows.Forms.TabPage tpCustom;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.NumericUpDown udR;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.NumericUpDown udB;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.NumericUpDown udG;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.NumericUpDown udA;
	private System.Windows.Forms.Button btnCustColor;
	private System.Windows.Forms.Panel pnlPal;

	/// <summary>
	/// Static, so every picker instance shares them; LoadColors fills them on first use and
	/// afterwards only copies them into each new form's list boxes.
	/// </summary>
	private static ArrayList WebColors = new ArrayList();
	private static ArrayList SystemColors = new ArrayList();

	private Color _color;
	/// <summary>
	/// Stays false until ShowPicker has preselected the current color, so that preselection does
	/// not close the form through lbColors_SelectedIndexChanged.
	/// </summary>
	private bool _dropped;
	/// <summary>
	/// True while the Custom tab loads the spinners from _color; without it, each spinner change
	/// would rebuild _color from partly updated values, e.g. the new R with the old G, B and A.
	/// </summary>
	private bool _custom;
	#endregion

	#region ** properties
	/// <summary>
	/// When true, ShowPicker pumps messages until the form hides, so the caller can read
	/// CurrentColor right after the call.
	/// </summary>
	public bool WaitForClose
	{
		get {return _runModal;}
		set {_runModal = value;}
	}
	private bool _runModal = true;
	
	public Color CurrentColor
	{
		get {return _color;}
		set {_color = value;}
	}
	#endregion

	#region ** ctor
	public ColorPickerForm(Control control)
		: base()
	{
		InitializeComponent();
		this.Size = new Size(Size.Width, Size.Height - FontHeight);

		// anchor to control
		if (control != null) ChartMath.PositionFormBelowControl(control, this);

		// create well-known colors
		LoadColors();

		// create palette buttons
		Color[,] palColors = new Color[7,7];
		// Gray column: i*255/6 in integer math gives 0, 42, 85, 127, 170, 212, 255; the other
		// columns use 96+i*159/6 = 96, 122, 149, 175, 202, 228, 255. AddPalButtons treats the
		// first index as the column, so each loop fills one vertical column.
		for(int i = 0; i < 7; i++) palColors[0,i] = Color.FromArgb(i*255/6, i*255/6, i*255/6);
		for(int i = 0; i < 7; i++) palColors[1,i] = Color.FromArgb((96 + i*159/6), 0, 0);
		for(int i = 0; i < 7; i++) palColors[2,i] = Color.FromArgb(0, (96+i*159/6), 0);
		for(int i = 0; i < 7; i++) palColors[3,i] = Color.FromArgb(0, 0, (96+i*159/6));
		for(int i = 0; i < 7; i++) palColors[4,i] = Color.FromArgb(0, (96+i*159/6), (96+i*159/6));
		for(int i = 0; i < 7; i++) palColors[5,i] = Color.FromArgb((96 + i*159/6), 0, (96+i*159/6));
		for(int i = 0; i < 7; i++) palColors[6,i] = Color.FromArgb((96 + i*159/6), (96+i*159/6), 0);
		AddPalButtons(pnlPal, 7, 7, palColors);
		
		base.ShowModal();

		// fill control 
		if (control != null)
			SetTitle(control.Text);

		// dock tab control to whole form
		tabControl1.Dock = DockStyle.None;
		// Undocks the tab control and sizes it to the client area with a 1-pixel margin on the
		// left, right and bottom; the anchors keep that margin when the form resizes.
		tabControl1.Left = 1;
		tabControl1.Height = ClientSize.Height - tabControl1.Top - 1; // important!
		tabControl1.Width = ClientSize.Width - 2;
		tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		Localizer.ApplyFormLocalization(this, components);
	}
	protected override void Dispose(bool disposing)
	{
		if(disposing && components != null) components.Dispose();
		base.Dispose(disposing);
	}
	private void LoadColors()
	{
		// Both lists are empty only before the first load, so the enumeration and sort run once
		// per process.
		if (WebColors.Count == 0 && SystemColors.Count == 0)
		{
			// enum item and sort custom colors
			foreach (object eval in Enum.GetValues(typeof(KnownColor)))
			{
				Color c = Color.FromKnownColor((KnownColor)eval);
				if (c.IsSystemColor)
					SystemColors.Add(c);
				else
					WebColors.Add(c);
			}
			// Only web colors are sorted; system colors keep KnownColor enumeration order.
			WebColors.Sort(new ColorHueComparer());
		}

		// fill colors
		foreach (Color c in SystemColors)
			lbSysColors.Items.Add(c);
		// Items are boxed Color values; lbColors_DrawItem and lbColors_SelectedIndexChanged cast
		// them back.
		foreach (Color c in WebColors)
			lbWebColors.Items.Add(c);
	}
	#endregion

	#region ** initialization
	private void InitializeComponent()
	{
		tabControl1		= new System.Windows.Forms.TabControl();
		tpWeb			= new System.Windows.Forms.TabPage();
		lbWebColors		= new System.Windows.Forms.ListBox();
		tpSystem		= new System.Windows.Forms.TabPage();
		lbSysColors		= new System.Windows.Forms.ListBox();
		tpCustom		= new System.Windows.Forms.TabPage();
		pnlPal			= new System.Windows.Forms.Panel();
		btnCustColor	= new System.Windows.Forms.Button();
		label5			= new System.Windows.Forms.Label();
		udA				= new System.Windows.Forms.NumericUpDown();
		label4			= new System.Windows.Forms.Label();
		udG				= new System.Windows.Forms.NumericUpDown();
		label3			= new System.Windows.Forms.Label();
		udB				= new System.Windows.Forms.NumericUpDown();
		label2			= new System.Windows.Forms.Label();
		udR				= new System.Windows.Forms.NumericUpDown();
		label1			= new System.Windows.Forms.Label();

		this.tabControl1.SuspendLayout();
		this.tpWeb.SuspendLayout();
		this.tpSystem.SuspendLayout();
		tpCustom.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.udA).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.udG).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.udB).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.udR).BeginInit();
		this.SuspendLayout();
		// tabControl1
		this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {this.tpWeb,
																				  this.tpSystem,
																				  tpCustom});
		this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabControl1.Name = "tabControl1";
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new System.Drawing.Size(194, 234);
		this.tabControl1.TabIndex = 0;
		this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
		this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
		// tp palettes
		tpWeb.Controls.AddRange(new System.Windows.Forms.Control[] {lbWebColors});
		tpWeb.Location = new System.Drawing.Point(4, 22);
		tpWeb.Name = "tpWeb";
		tpWeb.Size = new System.Drawing.Size(186, 208);
		tpWeb.TabIndex = 0;
		tpWeb.Text = "Web";
		// lbWebColors
		lbWebColors.BackColor = System.Drawing.SystemColors.Control;
		lbWebColors.BorderStyle = System.Windows.Forms.BorderStyle.None;
		lbWebColors.Dock = System.Windows.Forms.DockStyle.Fill;
		lbWebColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		lbWebColors.IntegralHeight = false;
		lbWebColors.Name = "lbWebColors";
		lbWebColors.Size = new System.Drawing.Size(186, 208);
		lbWebColors.TabIndex = 0;
		lbWebColors.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lb_KeyDown);
		lbWebColors.DoubleClick += new System.EventHandler(this.lbWebColors_DoubleClick);
		lbWebColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbColors_DrawItem);
		lbWebColors.SelectedIndexChanged += new System.EventHandler(this.lbColors_SelectedIndexChanged);
		// tpSystem
		tpSystem.Controls.AddRange(new System.Windows.Forms.Control[] {lbSysColors});
		tpSystem.Location = new System.Drawing.Point(4, 22);
		tpSystem.Name = "tpSystem";
		tpSystem.Size = new System.Drawing.Size(186, 208);
		tpSystem.TabIndex = 1;
		tpSystem.Text = "System";
		// tpSystem palettes
		lbSysColors.BackColor = System.Drawing.SystemColors.Control;
		lbSysColors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		lbSysColors.Dock = System.Windows.Forms.DockStyle.Fill;
		lbSysColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		lbSysColors.IntegralHeight = false;
		lbSysColors.Name = "lbSysColors";
		lbSysColors.Size = new System.Drawing.Size(186, 208);
		lbSysColors.TabIndex = 1;
		lbSysColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbColors_DrawItem);
		lbSysColors.SelectedIndexChanged += new System.EventHandler(this.lbColors_SelectedIndexChanged);
		// tpCustom
		tpCustom.Controls.AddRange(new System.Windows.Forms.Control[] {pnlPal,
																		 btnCustColor,
																		 label5,
																		 udA,
																		 label4,
																		 udG,
																		 label3,
																		 udB,
																		 label2,
																		 udR,
																		 label1});
		tpCustom.Location = new System.Drawing.Point(4, 22);
		tpCustom.Name = "tpCustom";
		tpCustom.Size = new System.Drawing.Size(186, 208);
		tpCustom.TabIndex = 2;
		tpCustom.Text = "Custom";
		// pnlPal
		pnlPal.Location = new System.Drawing.Point(4, 72);
		pnlPal.Name = "pnlPal";
		pnlPal.Size = new System.Drawing.Size(184, 136);
		pnlPal.TabIndex = 17;
		// btnCustColor
		btnCustColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		btnCustColor.Location = new System.Drawing.Point(100, 8);
		btnCustColor.Name = "btnCustColor";
		btnCustColor.Size = new System.Drawing.Size(84, 24);
		btnCustColor.TabIndex = 9;
		btnCustColor.BackColorChanged += new System.EventHandler(this.btnCustColor_BackColorChanged);
		btnCustColor.Click += new System.EventHandler(this.btnOk_Click);
		// label5
		label5.Location = new System.Drawing.Point(148, 32);
		label5.Name = "label5";
		label5.Size = new System.Drawing.Size(16, 16);
		label5.TabIndex = 8;
		label5.Text = "A:";
		// udA
		udA.Location = new System.Drawing.Point(148, 48);
		udA.Maximum = new System.Decimal(new int[] {255, 0, 0, 0});
		udA.Name = "udA";
		udA.Size = new System.Drawing.Size(40, 20);
		udA.TabIndex = 7;
		udA.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
		// label4
		label4.ForeColor = System.Drawing.Color.Green;
		label4.Location = new System.Drawing.Point(52, 32);
		label4.Name = "label4";
		label4.Size = new System.Drawing.Size(16, 16);
		label4.TabIndex = 6;
		label4.Text = "G:";
		// udG
		udG.Location = new System.Drawing.Point(52, 48);
		udG.Maximum = new System.Decimal(new int[] {255, 0, 0, 0});
		udG.Name = "udG";
		udG.Size = new System.Drawing.Size(40, 20);
		udG.TabIndex = 5;
		udG.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
		// label3
		label3.ForeColor = System.Drawing.Color.Blue;
		label3.Location = new System.Drawing.Point(100, 32);
		label3.Name = "label3";
		label3.Size = new System.Drawing.Size(16, 16);
		label3.TabIndex = 4;
		label3.Text = "B:";
		// udB
		udB.Location = new System.Drawing.Point(100, 48);
		udB.Maximum = new System.Decimal(new int[] {255, 0, 0, 0});
		udB.Name = "udB";
		udB.Size = new System.Drawing.Size(40, 20);
		udB.TabIndex = 3;
		udB.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
		// label2
		label2.ForeColor = System.Drawing.Color.Red;
		label2.Location = new System.Drawing.Point(4, 32);
		label2.Name = "label2";
		label2.Size = new System.Drawing.Size(16, 16);
		label2.TabIndex = 2;
		label2.Text = "R:";
		// udR
		udR.Location = new System.Drawing.Point(4, 48);
		udR.Maximum = new System.Decimal(new int[] {255, 0, 0, 0});
		udR.Name = "udR";
		udR.Size = new System.Drawing.Size(40, 20);
		udR.TabIndex = 1;
		udR.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
		// label1
		label1.Location = new System.Drawing.Point(4, 8);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(80, 24);
		label1.TabIndex = 0;
		label1.Text = "Selected color:";
		label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// ColorPickerForm
		AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		ClientSize = new System.Drawing.Size(194, 234);
		ControlBox = false;
		Controls.AddRange(new System.Windows.Forms.Control[] {this.tabControl1});
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size(200, 240);
		Name = "ColorPickerForm";
		ShowInTaskbar = false;
		ShowIcon = false;
		SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
		MouseDown += new MouseEventHandler(this.OnMouseDown);
		this.Deactivate += new System.EventHandler(this.OnDeactivate);
		this.tabControl1.ResumeLayout(false);
		this.tpWeb.ResumeLayout(false);
		this.tpSystem.ResumeLayout(false);
		tpCustom.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.udA).EndInit();
		((System.ComponentModel.ISupportInitialize)this.udG).EndInit();
		((System.ComponentModel.ISupportInitialize)this.udB).EndInit();
		((System.ComponentModel.ISupportInitialize)this.udR).EndInit();
		this.ResumeLayout(false);
	}
	#endregion

	#region ** event handlers
	private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Escape) Close();
	}
	private void lbColors_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
	{
		// get listbox
		ListBox lb = sender as ListBox;

		// background
		e.DrawBackground();

		// color
		Color cc = (Color)lb.Items[e.Index];

		// draw blob
		SolidBrush br = new SolidBrush(cc);
		Pen pn = new Pen(e.ForeColor);
		// Swatch is 20 px wide and inset 2 px; the name starts at x+24, just right of it.
		e.Graphics.FillRectangle(br, e.Bounds.X+2, e.Bounds.Y+2, 20, e.Bounds.Height-4);
		e.Graphics.DrawRectangle(pn, e.Bounds.X+2, e.Bounds.Y+2, 20, e.Bounds.Height-4);

		// draw label
		br.Color = e.ForeColor;
		// The brush is reused with the item fore color to draw the text, then both GDI objects are
		// disposed.
		e.Graphics.DrawString(cc.Name, e.Font, br, e.Bounds.X + 24, e.Bounds.Y + 0);
		br.Dispose();
		pn.Dispose();

		// draw focus rectangle
		if (e.State == DrawItemState.Selected)
			e.DrawFocusRectangle();
	}
	private void lbWebColors_DoubleClick(object sender, System.EventArgs e)
	{
	}
	private void lb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Escape) Close();
	}
	private void OnMouseDown(object sender, MouseEventArgs e)
	{
	}
	// deactivate (other control or another app is being activated 
	private void OnDeactivate(object sender, EventArgs e)
	{
		// Clicking outside dismisses the picker; hiding also ends the wait loop in ShowPicker.
		Close();
	}
	// click on any color changes the current color
	private void lbColors_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		ListBox lb = sender as ListBox;
		if (lb != null)
		{
			// Any selection, whether made on the Web or System tab, becomes the current color.
			_color = (Color)lb.SelectedItem;
			if (_dropped) 
				Close();
		}
	}
	#endregion

	#region ** methods
	public DialogResult ShowPicker()
	{
		// select current color
		int i = lbWebColors.Items.IndexOf(_color) ;
		if (i != -1)
		{
			tabControl1.SelectedIndex = 0;
			lbWebColors.SelectedIndex = i;
		}
		else
		{
			i = lbSysColors.Items.IndexOf(_color);
			if (i != -1)
			{
				tabControl1.SelectedIndex = 1;
				lbSysColors.SelectedIndex = i;
			}
			else
			{
				// Changing to tab 2 fires tabControl1_SelectedIndexChanged, which loads the
				// spinners from _color.
				tabControl1.SelectedIndex = 2;
			}
		}

		// run as form	
		_dropped = true;
		// Show is modeless; with WaitForClose the loop below blocks until Close hides the form,
		// otherwise the method returns at once while the form stays open.
		Show();

		// run modal?
		if (WaitForClose)
		{
			while (Visible) Application.DoEvents();
		}
		return DialogResult;
	}
	private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (tabControl1.SelectedTab == tpCustom)
		{
			_custom = true;
			udR.Value = _color.R;
			udG.Value = _color.G;
			udB.Value = _color.B;
			udA.Value = _color.A;
			// Setting BackColor fires btnCustColor_BackColorChanged, which writes the same value
			// back into _color.
			btnCustColor.BackColor = _color;
			UpdatePreview();
			_custom = false;
		}
	}
	private void ud_ValueChanged(object sender, System.EventArgs e)
	{
		if (!_custom)
		{
			// The spinners run from 0 to 255, so FromArgb always gets valid components.
			_color = Color.FromArgb((int)udA.Value, (int)udR.Value, (int)udG.Value, (int)udB.Value);
			btnCustColor.BackColor = _color;
			btnCustColor.Text = _color.Name;
			UpdatePreview();
		}
	}
	private void btnOk_Click(object sender, System.EventArgs e)
	{
		Close();
	}
	private void UpdatePreview()
	{
	}
	private void btn_Click(object sender, System.EventArgs e)
	{
		Button btn = sender as Button;
		if (btn != null)
		{
			// The custom button's BackColorChanged handler copies this color into _color before
			// the form closes.
			btnCustColor.BackColor = btn.BackColor;
			Close();
		}
	}
	
	/// <summary>
	/// Divides the panel into equal cells with a 4 px gap; for the 184x136 panel and 7x7 grid,
	/// buttons are 184/7-4 = 22 by 136/7-4 = 15, stepping 26 and 19 px from a 2 px origin.
	/// </summary>
	private void AddPalButtons(Panel panel, int cols, int rows, Color[,] clrButtons)
	{
		int offset = 4;
		int sizeX = panel.Width/cols-offset;
		int sizeY = panel.Height/rows-offset;

		Button[,] buttons = new Button[cols, rows];
		int locationX =  offset/2;

		for(int i = 0; i < cols; i++)
		{
			int locationY = offset/2;
			for(int j = 0; j < rows; j++)
			{
				buttons[i,j] = new Button();
				buttons[i,j].Size = new Size(sizeX, sizeY);
				buttons[i,j].Location = new Point(locationX, locationY);

				buttons[i,j].FlatStyle = FlatStyle.Popup;
				// With a null array the buttons keep their default color.
				if (clrButtons != null)
					buttons[i,j].BackColor = clrButtons[i,j];

				buttons[i,j].Click += new EventHandler(this.btn_Click);


				panel.Controls.Add(buttons[i,j]);
				locationY += (sizeY + offset);
			}
			locationX += (sizeX + offset);
		}
	}

	private void btnCustColor_BackColorChanged(object sender, System.EventArgs e)
	{
		// Every change to the custom button's color, from spinners, palette or tab load, becomes
		// the picked color.
		this._color = this.btnCustColor.BackColor;
	}


	#endregion
}
#endregion

#region ** UI components
	/// <summary>
	/// Basic button that has a combo-box-like drop-down arrow.
	/// </summary>
internal class EditorBase : Button
{
	/// <summary>
	/// Gets a value indicating whether the dropdown is currently open.
	/// </summary>
	protected bool dropDownOpen;
	
	/// <summary>
	/// Gets a value indicating whether the dropdown is currently open.
	/// </summary>
	public bool DropDownOpen
	{
		get { return dropDownOpen; }
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="T:EditorBase"/> class.
	/// </summary>
	public EditorBase() : base()
	{
		this.FlatStyle = FlatStyle.Standard;
		this.Paint += new PaintEventHandler(DroppableButton_Paint);
	}

	private void DroppableButton_Paint(object sender, PaintEventArgs e)
	{
		// Arrow box is 15 px wide, starts 20 px from the right edge and is inset 3 px top and
		// bottom.
		Rectangle rcFrame = new Rectangle(this.ClientRectangle.Right - 20, this.ClientRectangle.Top+3, 15, this.ClientRectangle.Height-6);

		if(this.FlatStyle == FlatStyle.Flat)
		{
			ControlPaint.DrawComboButton(e.Graphics, rcFrame, ButtonState.Flat);
			return;
		}

		// Uses the themed combo arrow, disabled when the control is disabled; without visual
		// styles it falls back to the classic flat arrow.
		if (Application.RenderWithVisualStyles)
		{
			System.Windows.Forms.VisualStyles.ComboBoxState st = System.Windows.Forms.VisualStyles.ComboBoxState.Normal;
			if (!Enabled)
				st = System.Windows.Forms.VisualStyles.ComboBoxState.Disabled;
			ComboBoxRenderer.DrawDropDownButton(e.Graphics, rcFrame, st);
		}
		else
			ControlPaint.DrawComboButton(e.Graphics, rcFrame, ButtonState.Flat);
	}
}
#endregion

#region ** ColorButton
/// <summary>
/// Designer-friendly color button with fill brush.
/// </summary>
internal class ColorButton : EditorBase
{
	#region ** fields
	/// <summary>
	/// Created once in the constructor and recolored in OnPaint only when _color differs; nulled on
	/// dispose so painting then skips the swatch.
	/// </summary>
	private SolidBrush _brush;
	private Color _color = Color.Red;
	#endregion

	#region ** properties
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Color SelectedColor
	{
		get { return _color; }
		set { _color = value; Invalidate(); }
	}
	#endregion

	#region ** ctor
	public ColorButton()
	{
		_brush = new SolidBrush(_color);
	}
	#endregion

	#region ** overrides
	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);

		// draw color
		Rectangle rc = new Rectangle(this.ClientRectangle.Right-53, this.ClientRectangle.Top+5, 30, this.ClientRectangle.Height-10);
		if (_brush != null)
		{
			if (_brush.Color != _color) _brush.Color = _color;
			e.Graphics.FillRectangle(_brush, rc);
		}
	}
	protected override void OnClick(EventArgs e)
	{
		// Stays true for the whole time the picker runs, so DropDownOpen reports it to outside
		// code.
		dropDownOpen = true;
		Button host = (Button)this;

		ColorPickerForm form = new ColorPickerForm(host);

		form.CurrentColor = this.SelectedColor;

		// let chart wiz know it should not close
		ChartWizard2Form wiz = this.FindForm() as ChartWizard2Form;
		// The wizard's SuppressActivation flag is raised only for the duration of ShowPicker and
		// reset afterwards.
		if (wiz != null) wiz.SuppressActivation = true;
		// WaitForClose defaults to true, so this blocks until the picker closes and CurrentColor
		// holds the user's choice.
		form.ShowPicker();
		if (wiz != null) wiz.SuppressActivation = false;

		// done
		this.SelectedColor = form.CurrentColor;

		base.OnClick(e);
		dropDownOpen = false;
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && _brush != null)
		{
			_brush.Dispose();
			_brush = null;
		}
		base.Dispose(disposing);
	}
	#endregion
}
#endregion

#region ** utilities: colors
internal class ColorHueComparer : IComparer
{
	#region IComparer Members
	/// <summary>
	/// Orders by alpha, then hue, saturation and brightness, each rounded to 6 decimals so
	/// near-equal floats compare equal; with all components tied it returns 0. Transparent, with
	/// alpha 0, sorts before every opaque web color.
	/// </summary>
	public int Compare(object objA, object objB)
	{
		Color x = (Color)objA;
		Color y = (Color)objB;

		// get colors
		byte xA = x.A;
		byte yA = y.A;
		float xH = x.GetHue();
		float yH = y.GetHue();
		float xS = x.GetSaturation();
		float yS = y.GetSaturation();
		float xB = x.GetBrightness();
		float yB = y.GetBrightness();

		// round
		xH = (float)Math.Round(xH, 6, MidpointRounding.ToEven);
		yH = (float)Math.Round(yH, 6, MidpointRounding.ToEven);
		xS = (float)Math.Round(xS, 6, MidpointRounding.ToEven);
		yS = (float)Math.Round(yS, 6, MidpointRounding.ToEven);
		xB = (float)Math.Round(xB, 6, MidpointRounding.ToEven);
		yB = (float)Math.Round(yB, 6, MidpointRounding.ToEven);

		// compare
		int cmp = 0;
		if (xA < yA)			cmp = -1;
		else if (xA > yA)		cmp = +1;
		else if (xH < yH)		cmp = -1; 
		else if (xH > yH)		cmp = +1; 
		else if (xS < yS)		cmp = -1; 
		else if (xS > yS)		cmp = +1; 
		else if (xB < yB)		cmp = -1; 
		else if (xB > yB)		cmp = +1;

		// done
		return cmp;
	}
	#endregion
}
#endregion

#region ** CompassEditorForm
/// <summary>
/// Drop-down form used to pick a compass position.
/// </summary>
internal class CompassEditorForm : PopupDialogForm
{
	#region ** fields
	private System.Windows.Forms.Button btnNorth;
	private System.Windows.Forms.Button btnWest;
	private System.Windows.Forms.Button btnEast;
	private System.Windows.Forms.Button btnSouth;
	private Container components;
	/// <summary>
	/// Backs HideUnavailable despite its name.
	/// </summary>
	private bool _canShowHorizontal;
	private CompassEnum _position;
	#endregion

	#region ** properties
	// position
	public CompassEnum CompassPosition
	{
		get { return _position; }
		set { _position = value; }
	}
	// show only the buttons that fit the current orientation?
	public bool HideUnavailable 
	{
		get { return _canShowHorizontal; }
		set { _canShowHorizontal = value; }
	}
	#endregion

	#region ** ctor
	/// <summary>
	/// Initialize
	/// </summary>
	internal CompassEditorForm(Control control) : base(control)
	{
		// initial setup
		_position = CompassEnum.East;
		InitializeComponent();
		if (control != null)
			Location = control.PointToScreen(new Point(0, control.Height));

		// New height is the vertical frame size minus the horizontal frame size, i.e.
		// (Height-ClientHeight)-(Width-ClientWidth); MinimumSize bounds it from below.
		Size = new Size(this.Size.Width, this.Size.Height - ClientSize.Height - this.Size.Width + ClientSize.Width);
		((CaptionedForm)this).ShowModal();
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) components.Dispose();
		base.Dispose(disposing);
	}
	#endregion

	#region ** methods
	// execute (modal)
	public new DialogResult ShowModal()
	{
		// Example: with HideUnavailable set and position South, only North and South are shown;
		// East or West shows only East and West.
		if (_canShowHorizontal)
		{
			bool isVertical = ((_position == CompassEnum.North || _position == CompassEnum.South));
			btnEast.Visible= !isVertical;
			btnWest.Visible = !isVertical;
			btnNorth.Visible = isVertical;
			btnSouth.Visible = isVertical;
		}
		return base.ShowModal();
	}
	#endregion

	#region ** initialization
	/// <summary>
	/// Create components
	/// </summary>
	private void InitializeComponent()
	{
		btnNorth = new System.Windows.Forms.Button();
		btnWest = new System.Windows.Forms.Button();
		btnEast = new System.Windows.Forms.Button();
		btnSouth = new System.Windows.Forms.Button();
		SuspendLayout();

		//
		// btnNorth
		//
		btnNorth.Location = new System.Drawing.Point(48, 0);
		btnNorth.Name = "btnNorth";
		btnNorth.Size = new System.Drawing.Size(48, 23);
		btnNorth.TabIndex = 0;
		btnNorth.Text = "North";
		btnNorth.Click += new System.EventHandler(this.OnButtonClick);
		//
		// btnWest
		//
		btnWest.Location = new System.Drawing.Point(0, 24);
		btnWest.Name = "btnWest";
		btnWest.Size = new System.Drawing.Size(48, 23);
		btnWest.TabIndex = 1;
		btnWest.Text = "West";
		btnWest.Click += new System.EventHandler(this.OnButtonClick);
		//
		// btnEast
		//
		btnEast.Location = new System.Drawing.Point(96, 24);
		btnEast.Name = "btnEast";
		btnEast.Size = new System.Drawing.Size(48, 23);
		btnEast.TabIndex = 2;
		btnEast.Text = "East";
		btnEast.Click += new System.EventHandler(this.OnButtonClick);
		//
		// btnSouth
		//
		btnSouth.Location = new System.Drawing.Point(48, 48);
		btnSouth.Name = "btnSouth";
		btnSouth.Size = new System.Drawing.Size(48, 23);
		btnSouth.TabIndex = 3;
		btnSouth.Text = "South";
		btnSouth.Click += new System.EventHandler(this.OnButtonClick);

		AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		ClientSize = new System.Drawing.Size(144, 72);
		ControlBox = false;
		Controls.AddRange(new System.Windows.Forms.Control[] { btnEast, btnWest, btnSouth, btnNorth });
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		MinimumSize = new Size(150, 78);
		Name = "CompassEditorForm";
		ShowInTaskbar = false;
		ShowIcon = false;
		StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		Load += new System.EventHandler(this.OnLoad);
		ResumeLayout(false);
	}
	#endregion

	#region ** event handlers
	private void OnLoad(object sender, System.EventArgs e)
	{
		// Marks the button for the current position with a dark flat look.
		switch (_position)
		{
			case CompassEnum.East:
				btnEast.BackColor = SystemColors.ControlDark;
				btnEast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				break;
			case CompassEnum.West:
				btnWest.BackColor = SystemColors.ControlDark;
				btnWest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				break;
			case CompassEnum.South:
				btnSouth.BackColor = SystemColors.ControlDark;
				btnSouth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				break;
			case CompassEnum.North:
				btnNorth.BackColor = SystemColors.ControlDark;
				btnNorth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				break;
			default:
				break;
		}
	}
	private void OnButtonClick(object sender, System.EventArgs e)
	{
		// Compares by reference; any other sender leaves the position unchanged but still closes.
		if (sender == (object)btnWest)			_position = CompassEnum.West;
		else if (sender == (object)btnEast)		_position = CompassEnum.East;
		else if (sender == (object)btnNorth)	_position = CompassEnum.North;
		else if (sender == (object)btnSouth)	_position = CompassEnum.South;
		Close();
	}
	#endregion
}
#endregion

#region ** utilities: colors
/// <summary>
/// Color conversion utilities: brightness, saturation and hue.
/// </summary>
internal class ColorMath
{
	#region ** HSL
	// contains dimensions of a color stored in HSL form
	public class HslColor
	{
		#region ** fields
		/// <summary>
		/// All three components are kept in the range 0 to 1 by the setters.
		/// </summary>
		private double _hue;
		private double _saturation;
		private double _brightness;
		#endregion

		#region ** constructors
		// constructor.  initializes it to black. (hue is undefined)
		public HslColor()
		{
			_hue = 0.0;
			_saturation = 0.0;
			_brightness = 0.0;
		}
		#endregion

		#region ** properties
		public double Hue
		{
			get { return _hue;}
			// Clamps rather than wraps, so setting 1.3 stores 1.0.
			set { _hue = value; _hue = (_hue > 1.0 ? 1.0 : (_hue < 0.0 ? 0.0 : _hue)); }
		}
		public double Saturation
		{
			get { return _saturation;}
			set { _saturation = value; _saturation = (_saturation > 1.0 ? 1.0 : (_saturation < 0.0 ? 0.0 : _saturation)); }
		}
		public double Luminance
		{
			get { return _brightness;}
			set { _brightness = value; _brightness = (_brightness > 1.0 ? 1.0 : (_brightness < 0.0 ? 0.0 : _brightness)); }
		}
		#endregion
	}
	#endregion

	#region ** brightness and opacity control
	// change luminance
	public static Color SetLuminance(Color set, double brightness)
	{
		HslColor hsl = FromColor(set);
		hsl.Luminance = brightness;
		return ToColor(hsl);
	}
	public static Color ScaleLuminance(Color set, double brightness)
	{
		HslColor hsl = FromColor(set);
		// Multiplies then clamps, e.g. 0.6 scaled by 2 gives 1.2, stored as 1.0, so the result is
		// white.
		hsl.Luminance *= brightness;
		return ToColor(hsl);
	}
	// change saturation
	public static Color SetSaturation(Color set, double saturation)
	{
		HslColor hsl = FromColor(set);
		hsl.Saturation = saturation;
		return ToColor(hsl);
	}
	public static Color ScaleSaturation(Color set, double saturation)
	{
		HslColor hsl = FromColor(set);
		hsl.Saturation *= saturation;
		return ToColor(hsl);
	}
	// change hue
	public static Color SetHue(Color set, double hue)
	{
		HslColor hsl = FromColor(set);
		hsl.Hue = hue;
		return ToColor(hsl);
	}
	public static Color ScaleHue(Color set, double hue)
	{
		HslColor hsl = FromColor(set);
		hsl.Hue *= hue;
		return ToColor(hsl);
	}
	// hsl/rgb conversions
	public static Color ToColor(HslColor hslColor)
	{
		// Zero saturation yields a gray of the luminance. Otherwise temp2 and temp1 bound each
		// channel, and each channel's hue is offset by +1/3, 0 and -1/3, wrapped into 0..1.
		// Example: red (H=0, S=1, L=0.5) gives temp2=1 and temp1=0; R's offset 1/3 falls in the
		// temp2 band, giving 1, and G's offset 0 gives 0.
		double r=0,g=0,b=0;
		if (hslColor.Saturation != 0) 
		{
			double temp2 = ((hslColor.Luminance <= 0.5) ? hslColor.Luminance*(1.0 + hslColor.Saturation) : hslColor.Luminance+hslColor.Saturation - (hslColor.Luminance*hslColor.Saturation));
			double temp1 = 2.0 * hslColor.Luminance - temp2;

			double[] temp3 = new double[]{hslColor.Hue + 1.0/3.0, hslColor.Hue, hslColor.Hue - 1.0/3.0};
			double[] rgb = new double[3];

			for(int i = 0; i < 3; i++) 
			{
				if (temp3[i] < 0) 
					temp3[i] += 1.0;
				else if (temp3[i] > 1) 
					temp3[i] -= 1.0;

				if (6.0 * temp3[i] < 1)						rgb[i] = temp1 + (temp2 - temp1) * temp3[i] * 6.0;
				else if (2.0 * temp3[i] < 1)				rgb[i] = temp2;
				else if (3.0 * temp3[i] < 2.0)				rgb[i] = (temp1 + (temp2 - temp1) * ((2.0 / 3.0) - temp3[i]) * 6.0);
				else										rgb[i] = temp1;
			}
			r = rgb[0];
			g = rgb[1];
			b = rgb[2];
		}
		else
		{
			r = g = b = hslColor.Luminance;
		}
		// Channels are truncated, not rounded, and the result is always opaque, so any alpha of
		// the input color is lost.
		return Color.FromArgb((int) (255.0*r),(int)(255.0*g),(int)(255.0*b));
	}
	public static HslColor FromColor(Color rgbColor)
	{
		HslColor hslColor			= new HslColor();
		// GetHue returns degrees from 0 to 360, scaled here to 0..1, e.g. 240 becomes about 0.667;
		// GetBrightness is the HSL lightness.
		hslColor.Hue				= rgbColor.GetHue() / 360;
		hslColor.Luminance			= rgbColor.GetBrightness();
		hslColor.Saturation			= rgbColor.GetSaturation();
		return hslColor;
	}
	#endregion
}
#endregion

#region ** CompassButton
/// <summary>
/// Drop-down button that picks a compass position.
/// </summary>
internal class CompassButton : EditorBase
{
	#region ** fields
	private CompassEnum _position = CompassEnum.East;
	private bool _canShowHorizontal;
	#endregion

	#region ** object model
	public bool HideUnavailable
	{
		// Write-only; the value is only passed to the editor form on click.
		set { _canShowHorizontal = value; }
	}
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CompassEnum CompassPosition
	{
		get { return _position; }
		set
		{
			_position = value;
			// The label combines the localized prefix with the enum member name.
			this.Text = Localizer.GetString("Position: ") + _position.ToString();
			Invalidate();
		}
	}
	#endregion

	#region ** event handlers
	protected override void OnClick(EventArgs e)
	{
		// The editor is anchored under this button; the position is read back after ShowModal
		// returns, and only then is the Click event raised.
		CompassEditorForm form = new CompassEditorForm(this);
		form.CompassPosition = this.CompassPosition;
		form.HideUnavailable = _canShowHorizontal;
		form.ShowModal();

		// done
		this.CompassPosition = form.CompassPosition;

		base.OnClick(e);
	}
	#endregion
}
#endregion
