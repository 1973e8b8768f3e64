/*
 * Provides a drop-down button that shows and edits a color swatch, a button that drops down a list
 * of items, a dialog base class, and a color picker dialog with Web, System and Custom tabs.
 * ColorButton opens ColorPickerDialog below itself, seeds it with the swatch color, and pumps
 * messages until the dialog hides. It then reads SelectedColor back. Inside the dialog, list
 * selections, palette clicks and the ARGB spinners all end up setting SelectedColor. The
 * named-color lists are built once into static ArrayLists that every dialog instance shares, and
 * the Web colors are ordered by ColorComparer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;

/// <summary>
/// Button that paints a filled color rectangle beside the drop arrow and lets the user change that
/// color through a ColorPickerDialog on click.
/// </summary>
internal class ColorButton : BorderControlBase
{
    /// <summary>
    /// Kept for the life of the control and recolored in OnPaint rather than allocated on each
    /// paint; released and nulled in Dispose.
    /// </summary>
    private SolidBrush swatchBrush;
    private Color swatchColor = Color.Red;
    /// <summary>
    /// Hidden from the property grid and from designer serialization; the setter invalidates so the
    /// swatch repaints with the new color.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public Color SwatchColor
    {
        get
        {
            return swatchColor;
        }
        set
        {
            swatchColor = value;
            this.Invalidate();
        }
    }

    public ColorButton()
    {
        swatchBrush = new SolidBrush(swatchColor);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        // The swatch sits left of the 15-pixel drop arrow drawn by the base class. For a 120x23
        // client area it spans x 67 to 97 and is 13 pixels tall, and the arrow spans x 100 to 115.
        Rectangle swatchRect = new Rectangle(this.ClientRectangle.Right - 53, this.ClientRectangle.Top + 5, 30, this.ClientRectangle.Height - 10);
        // base.OnPaint has already drawn the face and raised Paint, which drew the arrow, so the
        // swatch is drawn last, on top; after Dispose the brush is null and the swatch is skipped.
        if (swatchBrush != null)
        {
            // Only touches the brush when SwatchColor has changed since the last paint.
            if (swatchBrush.Color != swatchColor)
                swatchBrush.Color = swatchColor;
            e.Graphics.FillRectangle(swatchBrush, swatchRect);
        }
    }

    /// <summary>
    /// isPressed stays true while the picker is open, because ShowPicker does not return until the
    /// dialog is hidden.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
        isPressed = true;
        ColorPickerDialog dialog = new ColorPickerDialog(this);
        dialog.SelectedColor = this.SwatchColor;
        dialog.ShowPicker();
        // Whatever the dialog holds when it hides is taken, whether the user picked a color or
        // dismissed the dialog.
        this.SwatchColor = dialog.SelectedColor;
        base.OnClick(e);
        isPressed = false;
    }

    protected override void Dispose(bool disposing)
    {
        // The brush is released only on explicit disposal; the null check keeps a second call
        // harmless.
        if (disposing && swatchBrush != null)
        {
            this.swatchBrush.Dispose();
            swatchBrush = null;
        }
        base.Dispose(disposing);
    }
}


/// <summary>
/// Button base that adds a combo-style drop arrow at the right edge through its own Paint handler,
/// and exposes a read-only pressed flag.
/// </summary>
internal class BorderControlBase : Button
{
    /// <summary>
    /// Set by subclasses around their click handling; outside code can only read it through
    /// IsPressed.
    /// </summary>
    protected bool isPressed;
    public bool IsPressed
    {
        get
        {
            return isPressed;
        }
    }

    public BorderControlBase()
    {
        this.FlatStyle = FlatStyle.Standard;
        // Hooked to the Paint event, so the arrow is drawn after the base button painting raises
        // that event.
        this.Paint += new PaintEventHandler(this.OnPaintButton);
    }

    private void OnPaintButton(object sender, PaintEventArgs e)
    {
        // A 15-pixel-wide arrow inset 5 pixels from the right and 3 from top and bottom; with a
        // 23-pixel-high client it is 17 pixels tall.
        Rectangle buttonRect = new Rectangle(this.ClientRectangle.Right - 20, this.ClientRectangle.Top + 3, 15, this.ClientRectangle.Height - 6);
        if (this.FlatStyle == FlatStyle.Flat)
        {
            ControlPaint.DrawComboButton(e.Graphics, buttonRect, ButtonState.Flat);
            return;
        }
        // With visual styles on, the themed combo button is used, shown disabled when the control
        // is; otherwise, as with FlatStyle.Flat, the classic flat combo button is drawn.
        if (Application.RenderWithVisualStyles)
        {
            ComboBoxState state = ComboBoxState.Normal;
            if (!this.Enabled)
                state = ComboBoxState.Disabled;
            ComboBoxRenderer.DrawDropDownButton(e.Graphics, buttonRect, state);
        }
        else
            ControlPaint.DrawComboButton(e.Graphics, buttonRect, ButtonState.Flat);
    }
}

/// <summary>
/// Drop-down chooser: a borderless, caption-less form holding a ListBox opens under the button, and
/// the list's selection becomes SelectedItem when that form hides.
/// </summary>
internal class TypeButton : BorderControlBase
{
    protected ListBox dropList;
    protected Form dropForm;
    protected object selectedItem;

    public TypeButton()
    {
        // The list fills the drop form, has no border and matches the button's font;
        // IntegralHeight is off so the list fills the fixed form height exactly.
        this.dropList = new ListBox();
        this.dropList.Font = this.Font;
        this.dropList.BorderStyle = BorderStyle.None;
        this.dropList.IntegralHeight = false;
        this.dropList.Dock = DockStyle.Fill;
        this.dropList.MouseUp += new MouseEventHandler(this.OnListMouseUp);

        // create the drop down form
        this.dropForm = new Form();
        this.dropForm.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.dropForm.StartPosition = FormStartPosition.Manual;
        this.dropForm.Font = this.Font;
        this.dropForm.Controls.Add(this.dropList);
        // The form hides when it loses activation, when Escape is pressed, or when the mouse is
        // released over the list; each of these ends the wait loop in LaunchDropDown.
        this.dropForm.Deactivate += new EventHandler(this.OnFormDeactivate);
        this.dropForm.KeyDown += new KeyEventHandler(this.OnFormKeyDown);
        // KeyPreview lets the form see Escape even while the list has focus.
        this.dropForm.KeyPreview = true;
        this.dropForm.Name = "";
        this.dropForm.ControlBox = false;
        this.dropForm.ShowInTaskbar = false;
        // Gives the list the form's background so the list shows no separate box.
        this.dropList.BackColor = this.dropForm.BackColor;
    }

    /// <summary>
    /// Write-only; replaces the list contents with a copy of the sequence. A null value throws when
    /// the foreach starts.
    /// </summary>
    public IEnumerable ItemsSource
    {
        set
        {
            this.dropList.Items.Clear();
            foreach (object item in value)
                this.dropList.Items.Add(item);
        }
    }

    /// <summary>
    /// The setter also selects the value in the list, so the next drop-down opens with it
    /// highlighted.
    /// </summary>
    public object SelectedItem
    {
        get
        {
            return selectedItem;
        }
        set
        {
            dropList.SelectedItem = value;
            selectedItem = value;
            this.Invalidate();
        }
    }

    public ListBox.ObjectCollection Items
    {
        get
        {
            return dropList.Items;
        }
    }

    /// <summary>
    /// Opens the list modally in effect, then commits the list's selection; a null selection leaves
    /// the previous item in place.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
        isPressed = true;
        this.LaunchDropDown(this);

        if (dropList.SelectedItem != null)
            selectedItem = dropList.SelectedItem;

        this.Invalidate();
        base.OnClick(e);
        isPressed = false;
    }

    /// <summary>
    /// Sizes and places the drop form under the button, shows it, and pumps messages until one of
    /// the hide handlers runs.
    /// </summary>
    private DialogResult LaunchDropDown(Control parent)
    {
        this.dropForm.Location = this.PointToScreen(new Point(0, this.Height));
        // One extra item height of room, capped at 400: 5 items of height 13 give 78 pixels, and
        // 40 items give 533, which is cut to 400.
        int height = dropList.ItemHeight * (dropList.Items.Count + 1);
        if (height > 400)
            height = 400;

        this.dropForm.SuspendLayout();
        // Equal minimum and maximum sizes keep the form at exactly the button's width and the
        // computed height.
        this.dropForm.MaximumSize = new Size(this.Width, height);
        this.dropForm.MinimumSize = new Size(this.Width, height);
        this.dropForm.Size = new Size(this.Width, height);
        this.dropForm.ResumeLayout();

        if (parent != null)
            NumericHelpers.PositionFormBelowControl(parent, this.dropForm);

        this.dropForm.Show();
        this.dropForm.Width = this.Width;

        // Application.DoEvents keeps the UI responsive while this call blocks until the form is
        // hidden.
        while (dropForm.Visible)
        {
            Application.DoEvents();
        }

        // Focus goes back to the calling control once the list closes.
        if (parent != null)
            parent.Focus();
        return this.dropForm.DialogResult;
    }

    private void OnFormKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
            this.dropForm.Hide();
    }

    private void OnFormDeactivate(object sender, EventArgs e)
    {
        this.dropForm.Hide();
    }

    /// <summary>
    /// Only a release inside the list closes it, so a drag that ends outside leaves it open.
    /// </summary>
    private void OnListMouseUp(object sender, MouseEventArgs e)
    {
        if (((Control)sender).ClientRectangle.Contains(new Point(e.X, e.Y)))
            this.dropForm.Hide();
    }
}

/// <summary>
/// Caption-less fixed dialog that closes on Escape or on losing activation, unless a subclass turns
/// CloseOnDeactivate off; Show can block until the form is hidden.
/// </summary>
internal class DialogBase : CustomCaptionForm
{
    private Control owner;

    /// <summary>
    /// When true, Show waits in a DoEvents loop; when false it returns at once with the current
    /// DialogResult.
    /// </summary>
    private bool waitForClose = true;
    public bool WaitForClose { get { return waitForClose; } set { waitForClose = value; } }

    internal DialogBase(Control owner)
    {
        this.owner = owner;
        this.KeyPreview = true;
        this.ControlBox = false;
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.Manual;
        if (owner != null)
            this.SetCaptionText(owner.Text);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        // Escape closes only under the same condition as deactivation, so one override controls
        // both.
        if (e.KeyCode == Keys.Escape && this.CloseOnDeactivate)
            this.Close();
    }

    protected override void OnDeactivate(EventArgs e)
    {
        base.OnDeactivate(e);
        if (this.CloseOnDeactivate)
            this.Close();
    }

    /// <summary>
    /// This hides Form.Show, so calls made through a base-type reference do not
    /// reach it. It shows the form without modality and, when WaitForClose is set, pumps messages
    /// until the form is hidden.
    /// </summary>
    protected new DialogResult Show()
    {
        base.Show();
        if (this.WaitForClose)
            while (this.Visible)
            {
                Application.DoEvents();
            }
        if (this.owner != null)
            this.owner.Focus();
        return this.DialogResult;
    }

    /// <summary>
    /// Subclasses return false to keep the dialog open on focus loss and on Escape.
    /// </summary>
    protected virtual bool CloseOnDeactivate
    {
        get { return true; }
    }

    /// <summary>
    /// Location and MousePosition are both in screen coordinates for a top-level form, so the test
    /// compares like with like.
    /// </summary>
    protected bool IsCursorInside
    {
        get
        {
            Rectangle bounds = new Rectangle(this.Location, this.Size);
            return bounds.Contains(Control.MousePosition);
        }
    }
}

/// <summary>
/// Color picker with Web and System named-color lists and a Custom tab of ARGB spinners plus a 7x7
/// palette. It closes on Escape, deactivation, a popup list pick, a palette click or the custom
/// color button.
/// </summary>
internal class ColorPickerDialog : CustomCaptionForm
{
    /// <summary>
    /// Static and filled once by ParseColors; every instance copies these into its own list boxes.
    /// </summary>
    private static ArrayList webColors = new ArrayList();
    private static ArrayList systemColors = new ArrayList();
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.ListBox lbWebColors;
    private System.ComponentModel.Container components = null;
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

    private Color selectedColor;
    /// <summary>
    /// Set only by ShowPicker after it has preselected the current color, so that preselection does
    /// not close the dialog through ColorSelect.
    /// </summary>
    private bool isPopup = false;

    private bool waitUntilClosed = true;
    public bool WaitUntilClosed { get { return waitUntilClosed; } set { waitUntilClosed = value; } }

    public Color SelectedColor
    {
        get { return selectedColor; }
        set { selectedColor = value; }
    }

    /// <summary>
    /// Builds the controls, positions the form under the host, fills the lists, and builds the
    /// palette; the tab control is then undocked to sit one pixel inside the client area after the
    /// caption layout.
    /// </summary>
    public ColorPickerDialog(Control hostcontrol)
    {
        InitializeComponent();
        this.Size = new Size(this.Size.Width, this.Size.Height - this.FontHeight);
        if (hostcontrol != null)
            NumericHelpers.PositionFormBelowControl(hostcontrol, this);
        ParseColors();
        // Indexed [column, row]: column 0 is a grey ramp and columns 1 to 6 are red, green, blue,
        // cyan, magenta and yellow, each running dark to light down the rows.
        Color[,] palette = new Color[7, 7];
        for (int i = 0; i < 7; i++)
        {
            // Integer steps of 255/6: i = 0 gives 0, i = 3 gives 127, i = 6 gives 255.
            palette[0, i] = Color.FromArgb(i * 255 / 6, i * 255 / 6, i * 255 / 6);
        }
        for (int i = 0; i < 7; i++)
        {
            // From 96 up to 255 so no cell is black: i = 0 gives 96, i = 3 gives 175, i = 6 gives
            // 255.
            palette[1, i] = Color.FromArgb(96 + i * 159 / 6, 0, 0);
        }
        for (int i = 0; i < 7; i++)
        {
            palette[2, i] = Color.FromArgb(0, 96 + i * 159 / 6, 0);
        }
        for (int i = 0; i < 7; i++)
        {
            palette[3, i] = Color.FromArgb(0, 0, 96 + i * 159 / 6);
        }
        for (int i = 0; i < 7; i++)
        {
            palette[4, i] = Color.FromArgb(0, 96 + i * 159 / 6, 96 + i * 159 / 6);
        }
        for (int i = 0; i < 7; i++)
        {
            palette[5, i] = Color.FromArgb(96 + i * 159 / 6, 0, 96 + i * 159 / 6);
        }
        for (int i = 0; i < 7; i++)
        {
            palette[6, i] = Color.FromArgb(96 + i * 159 / 6, 96 + i * 159 / 6, 0);
        }
        this.CreateHuePalette(this.pnlPal, 7, 7, palette);

        base.ApplyCaptionLayout();

        if (hostcontrol != null)
            this.SetCaptionText(hostcontrol.Text);
        // The designer docks the tab control to Fill; here it is sized and anchored by hand so it
        // follows resizing while leaving a 1-pixel margin.
        this.tabControl1.Dock = DockStyle.None;
        this.tabControl1.Left = 1;
        this.tabControl1.Height = ClientSize.Height - tabControl1.Top - 1;
        this.tabControl1.Width = ClientSize.Width - 2;
        this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        Localizer.ApplyFormLocalization(this, components);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Convert the list of colors from the Enumeration to an ArrayList of Color objects.
    /// </summary>
    private void ParseColors()
    {
        // only do this once, the static lists are shared by all instances
        if (webColors.Count == 0 && systemColors.Count == 0)
        {
            // build the array
            Array colors = System.Enum.GetValues(typeof(KnownColor));
            foreach (KnownColor kc in colors)
            {
                Color clr = Color.FromKnownColor(kc);

                // System colors go to the System tab unsorted, in enumeration order; all other
                // known colors go to the Web tab and are then sorted.
                if (clr.IsSystemColor)
                    systemColors.Add(clr);
                else
                    webColors.Add(clr);
            }

            // sort the array by color
            webColors.Sort(new ColorComparer());
        }

        // mirror the ArrayLists in the listboxes
        foreach (Color clr in systemColors)
            this.lbSysColors.Items.Add(clr);
        foreach (Color clr in webColors)
            lbWebColors.Items.Add(clr);
    }

    #region Initialize Designer
    /// <summary>
    /// Designer layout of the tab control and its three pages. It also wires the handlers: both
    /// lists are owner-drawn through OnDrawItem, and btnCustColor.BackColorChanged feeds
    /// SetSelectedColor, which is how palette clicks and spinner changes reach SelectedColor.
    /// </summary>
    private void InitializeComponent()
    {
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
        this.Deactivate += new EventHandler(this.OnFormDeactivate);

        this.tabControl1 = new System.Windows.Forms.TabControl();
        this.tpWeb = new System.Windows.Forms.TabPage();
        this.lbWebColors = new System.Windows.Forms.ListBox();
        this.tpSystem = new System.Windows.Forms.TabPage();
        this.lbSysColors = new System.Windows.Forms.ListBox();
        this.tpCustom = new System.Windows.Forms.TabPage();
        this.pnlPal = new System.Windows.Forms.Panel();
        this.btnCustColor = new System.Windows.Forms.Button();
        this.label5 = new System.Windows.Forms.Label();
        this.udA = new System.Windows.Forms.NumericUpDown();
        this.label4 = new System.Windows.Forms.Label();
        this.udG = new System.Windows.Forms.NumericUpDown();
        this.label3 = new System.Windows.Forms.Label();
        this.udB = new System.Windows.Forms.NumericUpDown();
        this.label2 = new System.Windows.Forms.Label();
        this.udR = new System.Windows.Forms.NumericUpDown();
        this.label1 = new System.Windows.Forms.Label();
        this.tabControl1.SuspendLayout();
        this.tpWeb.SuspendLayout();
        this.tpSystem.SuspendLayout();
        this.tpCustom.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.udA)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.udG)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.udB)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.udR)).BeginInit();
        this.SuspendLayout();
        // 
        // tabControl1
        // 
        this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                                                        this.tpWeb,
                                                                                                                                        this.tpSystem,
                                                                                                                                        this.tpCustom});
        this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControl1.Name = "tabControl1";
        this.tabControl1.SelectedIndex = 0;
        this.tabControl1.Size = new System.Drawing.Size(194, 234);
        this.tabControl1.TabIndex = 0;
        this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
        this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.OnTabIndexChanged);
        // 
        // tpWeb
        // 
        this.tpWeb.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                                                            this.lbWebColors});
        this.tpWeb.Location = new System.Drawing.Point(4, 22);
        this.tpWeb.Name = "tpWeb";
        this.tpWeb.Size = new System.Drawing.Size(186, 208);
        this.tpWeb.TabIndex = 0;
        this.tpWeb.Text = "Web";
        // 
        // lbWebColors
        // 
        this.lbWebColors.BackColor = System.Drawing.SystemColors.Control;
        this.lbWebColors.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.lbWebColors.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lbWebColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.lbWebColors.IntegralHeight = false;
        this.lbWebColors.Name = "lbWebColors";
        this.lbWebColors.Size = new System.Drawing.Size(186, 208);
        this.lbWebColors.TabIndex = 0;
        this.lbWebColors.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnListKeyDown);
        this.lbWebColors.DoubleClick += new System.EventHandler(this.OnDoubleClick);
        this.lbWebColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawItem);
        this.lbWebColors.SelectedIndexChanged += new System.EventHandler(this.ColorSelect);
        // 
        // tpSystem
        // 
        this.tpSystem.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                                                            this.lbSysColors});
        this.tpSystem.Location = new System.Drawing.Point(4, 22);
        this.tpSystem.Name = "tpSystem";
        this.tpSystem.Size = new System.Drawing.Size(186, 208);
        this.tpSystem.TabIndex = 1;
        this.tpSystem.Text = "System";
        // 
        // lbSysColors
        // 
        this.lbSysColors.BackColor = System.Drawing.SystemColors.Control;
        this.lbSysColors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lbSysColors.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lbSysColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.lbSysColors.IntegralHeight = false;
        this.lbSysColors.Name = "lbSysColors";
        this.lbSysColors.Size = new System.Drawing.Size(186, 208);
        this.lbSysColors.TabIndex = 1;
        this.lbSysColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawItem);
        this.lbSysColors.SelectedIndexChanged += new System.EventHandler(this.ColorSelect);
        // 
        // tpCustom
        // 
        this.tpCustom.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                                                        this.pnlPal,
                                                                                                                                        this.btnCustColor,
                                                                                                                                        this.label5,
                                                                                                                                        this.udA,
                                                                                                                                        this.label4,
                                                                                                                                        this.udG,
                                                                                                                                        this.label3,
                                                                                                                                        this.udB,
                                                                                                                                        this.label2,
                                                                                                                                        this.udR,
                                                                                                                                        this.label1});
        this.tpCustom.Location = new System.Drawing.Point(4, 22);
        this.tpCustom.Name = "tpCustom";
        this.tpCustom.Size = new System.Drawing.Size(186, 208);
        this.tpCustom.TabIndex = 2;
        this.tpCustom.Text = "Custom";
        // 
        // pnlPal
        // 
        this.pnlPal.Location = new System.Drawing.Point(4, 72);
        this.pnlPal.Name = "pnlPal";
        this.pnlPal.Size = new System.Drawing.Size(184, 136);
        this.pnlPal.TabIndex = 17;
        // 
        // btnCustColor
        // 
        this.btnCustColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.btnCustColor.Location = new System.Drawing.Point(100, 8);
        this.btnCustColor.Name = "btnCustColor";
        this.btnCustColor.Size = new System.Drawing.Size(84, 24);
        this.btnCustColor.TabIndex = 9;
        this.btnCustColor.Click += new System.EventHandler(this.CustomColorCick);
        this.btnCustColor.BackColorChanged += new System.EventHandler(this.SetSelectedColor);
        // 
        // label5
        // 
        this.label5.Location = new System.Drawing.Point(148, 32);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(16, 16);
        this.label5.TabIndex = 8;
        this.label5.Text = "A:";
        // 
        // udA
        // 
        this.udA.Location = new System.Drawing.Point(148, 48);
        this.udA.Maximum = new System.Decimal(new int[] {
                                                                                                        255,
                                                                                                        0,
                                                                                                        0,
                                                                                                        0});
        this.udA.Name = "udA";
        this.udA.Size = new System.Drawing.Size(40, 20);
        this.udA.TabIndex = 7;
        this.udA.ValueChanged += new System.EventHandler(this.OnValueChanged);
        // 
        // label4
        // 
        this.label4.ForeColor = System.Drawing.Color.Green;
        this.label4.Location = new System.Drawing.Point(52, 32);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(16, 16);
        this.label4.TabIndex = 6;
        this.label4.Text = "G:";
        // 
        // udG
        // 
        this.udG.Location = new System.Drawing.Point(52, 48);
        this.udG.Maximum = new System.Decimal(new int[] {
                                                                                                        255,
                                                                                                        0,
                                                                                                        0,
                                                                                                        0});
        this.udG.Name = "udG";
        this.udG.Size = new System.Drawing.Size(40, 20);
        this.udG.TabIndex = 5;
        this.udG.ValueChanged += new System.EventHandler(this.OnValueChanged);
        // 
        // label3
        // 
        this.label3.ForeColor = System.Drawing.Color.Blue;
        this.label3.Location = new System.Drawing.Point(100, 32);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(16, 16);
        this.label3.TabIndex = 4;
        this.label3.Text = "B:";
        // 
        // udB
        // 
        this.udB.Location = new System.Drawing.Point(100, 48);
        this.udB.Maximum = new System.Decimal(new int[] {
                                                                                                        255,
                                                                                                        0,
                                                                                                        0,
                                                                                                        0});
        this.udB.Name = "udB";
        this.udB.Size = new System.Drawing.Size(40, 20);
        this.udB.TabIndex = 3;
        this.udB.ValueChanged += new System.EventHandler(this.OnValueChanged);
        // 
        // label2
        // 
        this.label2.ForeColor = System.Drawing.Color.Red;
        this.label2.Location = new System.Drawing.Point(4, 32);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(16, 16);
        this.label2.TabIndex = 2;
        this.label2.Text = "R:";
        // 
        // udR
        // 
        this.udR.Location = new System.Drawing.Point(4, 48);
        this.udR.Maximum = new System.Decimal(new int[] {
                                                                                                    255,
                                                                                                    0,
                                                                                                    0,
                                                                                                    0});
        this.udR.Name = "udR";
        this.udR.Size = new System.Drawing.Size(40, 20);
        this.udR.TabIndex = 1;
        this.udR.ValueChanged += new System.EventHandler(this.OnValueChanged);
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(4, 8);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(80, 24);
        this.label1.TabIndex = 0;
        this.label1.Text = "Selected color:";
        this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // ColorPickerForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(194, 234);
        this.ControlBox = false;
        this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                                        this.tabControl1});
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(200, 240);
        this.Name = "ColorPickerForm";
        this.ShowInTaskbar = false;
        this.ShowIcon = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.tabControl1.ResumeLayout(false);
        this.tpWeb.ResumeLayout(false);
        this.tpSystem.ResumeLayout(false);
        this.tpCustom.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.udA)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.udG)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.udB)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.udR)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion

    #region Color Picker Events
    private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            this.Close();
    }

    /// <summary>
    /// Each list row shows a 20-pixel color box outlined in the text color, followed by the color's
    /// name.
    /// </summary>
    private void OnDrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
        ListBox lb = sender as ListBox;
        e.DrawBackground();
        Color val = (Color)lb.Items[e.Index];
        SolidBrush br = new SolidBrush(val);
        Pen pen = new Pen(e.ForeColor);

        // draw a color box
        e.Graphics.FillRectangle(br, e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
        e.Graphics.DrawRectangle(pen, e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
        // The same brush is reused for the text after the box is filled.
        br.Color = e.ForeColor;
        e.Graphics.DrawString(val.Name, e.Font, br, e.Bounds.X + 24, e.Bounds.Y);
        br.Dispose();
        pen.Dispose();

        // draw focus
        if (e.State == DrawItemState.Selected)
            e.DrawFocusRectangle();
    }

    private void OnDoubleClick(object sender, System.EventArgs e)
    {
    }

    private void OnListKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            this.Close();
    }

    private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
    }

    private void OnFormDeactivate(object sender, System.EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// Shared by both lists; once the dialog is up as a popup, any selection change commits the
    /// color and closes it.
    /// </summary>
    private void ColorSelect(object sender, EventArgs e)
    {
        ListBox lb = sender as ListBox;
        if (lb != null)
        {
            this.SelectedColor = (Color)lb.SelectedItem;
            if (isPopup)
                this.Close();
        }
    }

    /// <summary>
    /// Shows the tab that holds the current color, then, if WaitUntilClosed is set, blocks in a
    /// DoEvents loop until the form is hidden.
    /// </summary>
    public DialogResult ShowPicker()
    {
        // set the initial tab and selected color
        int i = lbWebColors.Items.IndexOf(this.SelectedColor);
        // Color equality also compares named state, so a color built with FromArgb that matches
        // Red in value is not found in either list and opens the Custom tab.
        if (i != -1)
        {
            this.tabControl1.SelectedIndex = 0;
            this.lbWebColors.SelectedIndex = i;
        }
        else
        {
            i = this.lbSysColors.Items.IndexOf(this.SelectedColor);
            if (i != -1)
            {
                this.tabControl1.SelectedIndex = 1;
                this.lbSysColors.SelectedIndex = i;
            }
            else
                this.tabControl1.SelectedIndex = 2;
        }

        // Armed only after the preselection above, whose SelectedIndexChanged runs ColorSelect
        // without closing.
        isPopup = true;
        this.Show();

        if (this.WaitUntilClosed)
            while (this.Visible)
            {
                Application.DoEvents();
            }
        return this.DialogResult;
    }

    /// <summary>
    /// Loads the spinners and the custom button from SelectedColor whenever the Custom tab is
    /// shown, including the switch made by ShowPicker.
    /// </summary>
    private void OnTabIndexChanged(object sender, EventArgs e)
    {
        if (tabControl1.SelectedTab == this.tpCustom)
        {
            // The guard stops OnValueChanged from rebuilding SelectedColor from a half-updated set
            // of spinners. For example, after udR is set, G and B would still hold the old values.
            updatingChannels = true;
            this.udR.Value = this.SelectedColor.R;
            this.udG.Value = this.SelectedColor.G;
            this.udB.Value = this.SelectedColor.B;
            this.udA.Value = this.SelectedColor.A;
            this.btnCustColor.BackColor = this.SelectedColor;
            this.RefreshCustomColor();
            updatingChannels = false;
        }
    }

    private bool updatingChannels = false;
    private void OnValueChanged(object sender, EventArgs e)
    {
        if (!updatingChannels)
        {
            // Spinners are limited to 0 to 255, so FromArgb always gets valid channel values,
            // passed in alpha, red, green, blue order.
            this.SelectedColor = Color.FromArgb((int)this.udA.Value, (int)this.udR.Value, (int)this.udG.Value, (int)this.udB.Value);
            // Setting BackColor raises BackColorChanged and runs SetSelectedColor, which writes
            // back the same value.
            this.btnCustColor.BackColor = this.SelectedColor;
            this.btnCustColor.Text = this.SelectedColor.Name;
            this.RefreshCustomColor();
        }
    }

    private void CustomColorCick(object sender, EventArgs e)
    {
        this.Close();
    }

    private void RefreshCustomColor()
    {
    }

    /// <summary>
    /// The back color is copied onto btnCustColor before closing; its BackColorChanged handler
    /// updates SelectedColor, so the caller sees the palette color.
    /// </summary>
    private void OnPaletteClick(object sender, EventArgs e)
    {
        Button button = sender as Button;
        if (button != null)
        {
            this.btnCustColor.BackColor = button.BackColor;
            this.Close();
        }
    }

    /// <summary>
    /// Lays out columns x rows popup buttons with a 4-pixel gap; each column takes colors[col, *]
    /// from top to bottom.
    /// </summary>
    private void CreateHuePalette(Panel panel, int columns, int rows, Color[,] colors)
    {
        // build a panel with a grid of colors
        int gap = 4;
        // For the 184x136 palette panel with 7 columns and 7 rows, each button is 22x15, and
        // columns start at x = 2, 28, 54 and so on.
        int width = panel.Width / columns - gap;
        int height = panel.Height / rows - gap;
        Button[,] buttons = new Button[columns, rows];

        int left = gap / 2;
        for (int col = 0; col < columns; col++)
        {
            int top = gap / 2;
            for (int row = 0; row < rows; row++)
            {
                buttons[col, row] = new Button();
                buttons[col, row].Size = new Size(width, height);
                buttons[col, row].Location = new Point(left, top);
                buttons[col, row].FlatStyle = FlatStyle.Popup;
                if (colors != null)
                    buttons[col, row].BackColor = colors[col, row];
                buttons[col, row].Click += new EventHandler(this.OnPaletteClick);
                panel.Controls.Add(buttons[col, row]);
                top += height + gap;
            }
            left += width + gap;
        }
    }

    /// <summary>
    /// Runs on every btnCustColor.BackColorChanged event, making the button's back color the
    /// dialog's result.
    /// </summary>
    private void SetSelectedColor(object sender, EventArgs e)
    {
        this.SelectedColor = this.btnCustColor.BackColor;
    }
    #endregion

}

/// <summary>
/// Orders colors by alpha, then hue, then saturation, then brightness; for example, Transparent
/// (alpha 0) comes first, and White (hue 0, saturation 0) comes before Red (hue 0, saturation 1).
/// </summary>
internal class ColorComparer : IComparer
{
    /// <summary>
    /// Both arguments must be boxed Color values; any other type throws on the cast.
    /// </summary>
    public int Compare(object x, object y)
    {
        Color clr1 = (Color)x;
        Color clr2 = (Color)y;
        int a, b;
        int comp = 0;

        // get the alpha values
        a = clr1.A;
        b = clr2.A;

        // get the hue, saturation and brightness values
        float h1 = clr1.GetHue();
        float h2 = clr2.GetHue();
        float s1 = clr1.GetSaturation();
        float s2 = clr2.GetSaturation();
        float b1 = clr1.GetBrightness();
        float b2 = clr2.GetBrightness();

        // round to 6 digits to avoid conversion relative non-integral errors
        h1 = (float)System.Math.Round(h1, 6, MidpointRounding.ToEven);
        h2 = (float)System.Math.Round(h2, 6, MidpointRounding.ToEven);
        s1 = (float)System.Math.Round(s1, 6, MidpointRounding.ToEven);
        s2 = (float)System.Math.Round(s2, 6, MidpointRounding.ToEven);
        b1 = (float)System.Math.Round(b1, 6, MidpointRounding.ToEven);
        b2 = (float)System.Math.Round(b2, 6, MidpointRounding.ToEven);

        // evaluate
        if (a < b)
            comp = -1;
        else
        if (a > b)
            comp = 1;
        else
        if (h1 < h2)
            comp = -1;
        else
        if (h1 > h2)
            comp = 1;
        else
        if (s1 < s2)
            comp = -1;
        else
        if (s1 > s2)
            comp = 1;
        else
        if (b1 < b2)
            comp = -1;
        else
        if (b1 > b2)
            comp = 1;

        // Zero only when all four rounded keys are equal; each later key is checked only when the
        // earlier keys tie.
        return comp;
    }
}
