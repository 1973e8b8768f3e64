/*
 * Runs a popup fill editor where the user sets an Opaque toggle, two colours, and a simple,
 * gradient or hatch-pattern fill. Every radio change goes through rbSimple_CheckedChanged into
 * rb_CheckedChanged, which rebuilds a list of 64x64 preview swatches from the current colours. The
 * _loading flag stops that rebuild from being taken as a user pick. Picking a swatch records the
 * style for the active mode and closes the form. Colour-button clicks refresh the swatches and,
 * when the owner is a BaseChart, copy every fill setting to it. Load checks the radio that matches
 * the stored styles before the form appears.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart.Designer
{
    internal class FillPickerForm : FormBase
    {
        internal RadioButton rbSimple;
        internal RadioButton rbGradient;
        internal RadioButton rbPattern;
        internal CheckBox cbOpaque;
        private Button btnSwap;
        private ColorButton btnColor1;
        private ColorButton btnColor2;
        private ColorListBox lbFills;
        private ImageList _ImageList;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// True while rb_CheckedChanged clears and refills the swatch list, so that
        /// lbFills_SelectedIndexChanged ignores the selection changes this causes instead of
        /// closing the form.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Set only when a non-null owner is passed in; btnChanged_Click pushes the fill settings
        /// to it when it is a BaseChart.
        /// </summary>
        private Control _ownerCtrl;

        /// <summary>
        /// None means no gradient is chosen; Load reads it to decide which radio to check.
        /// </summary>
        private GradientStyleEnum _gradient = GradientStyleEnum.None;

        public Color Color1
        {
            get { return this.btnColor1.Color; }
            set { this.btnColor1.Color = value; }
        }
        public Color Color2
        {
            get { return this.btnColor2.Color; }
            set { this.btnColor2.Color = value; }
        }
        public GradientStyleEnum GradientStyle
        {
            get { return _gradient; }
            set { _gradient = value; }
        }
        public HatchStyleEnum HathcStyle
        {
            get { return _hatch; }
            set { _hatch = value; }
        }

        public bool Opaque
        {
            get
            {
                return this.cbOpaque.Checked;
            }
            set
            {
                this.cbOpaque.Checked = value;
            }
        }

        /// <summary>
        /// Rebuilds the swatch list for whichever radio is checked, and exits early when none is.
        /// Simple mode only hides the list, the second colour and the swap button.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbSimple.Checked && !rbGradient.Checked && !rbPattern.Checked)
                return;
            this._loading = true;

            if (rbSimple.Checked)
            {
                this.lbFills.Visible = false;
                this.btnColor2.Visible = false;
                this.btnSwap.Visible = false;
                //
                this._loading = false;
                return;
            }
            else
            {
                this.lbFills.Visible = true;
                this.btnColor2.Visible = true;
                this.btnSwap.Visible = true;
            }

            // The image list and the item list are cleared together and filled in the same order,
            // so the nth image and the nth item describe the same style.
            this._ImageList.Images.Clear();
            this.lbFills.BeginUpdate();
            this.lbFills.Items.Clear();

            if (rbGradient.Checked)
            {
                foreach (GradientStyleEnum val in System.Enum.GetValues(typeof(GradientStyleEnum)))
                {
                    // None gets no swatch, so the list holds one item per remaining enum value.
                    if (val != GradientStyleEnum.None)
                    {
                        Bitmap bmp = new Bitmap(this._ImageList.ImageSize.Width, this._ImageList.ImageSize.Height);
                        Rectangle rect = new Rectangle(Point.Empty, bmp.Size);
                        // The style is cast to the themes gradient type by its numeric value; if
                        // no brush comes back, the swatch is painted plain Color1.
                        Brush brush = GDIPlusUtil.CreateGradientBrush(Color1, Color2, rect, (C1.Win.C1Themes.Shared.C1MapGradientStyle)val);
                        if (brush == null)
                            brush = new SolidBrush(Color1);
                        Graphics g = Graphics.FromImage(bmp);
                        g.FillRectangle(brush, rect);
                        g.Dispose();
                        if (brush != null)
                            brush.Dispose();
                        this._ImageList.Images.Add(bmp);
                        this.lbFills.Items.Add(val);
                    }
                }
                // Reselects the stored style so the current choice is highlighted; the
                // SelectedIndexChanged this raises is suppressed by _loading.
                if (this._gradient != GradientStyleEnum.None)
                    this.lbFills.SelectedItem = this._gradient;
            }
            else if (rbPattern.Checked)
            {
                foreach (HatchStyleEnum val in System.Enum.GetValues(typeof(HatchStyleEnum)))
                {
                    if (val != HatchStyleEnum.None)
                    {
                        Bitmap bmp = new Bitmap(this._ImageList.ImageSize.Width, this._ImageList.ImageSize.Height);
                        Rectangle rect = new Rectangle(Point.Empty, bmp.Size);
                        // HatchBrush draws the hatch lines in its foreground colour, Color2 here,
                        // over a background of Color1.
                        Brush brush = new HatchBrush((System.Drawing.Drawing2D.HatchStyle)val, Color2, Color1);
                        if (brush == null)
                            brush = new SolidBrush(Color1);
                        Graphics g = Graphics.FromImage(bmp);
                        g.FillRectangle(brush, rect);
                        g.Dispose();
                        if (brush != null)
                            brush.Dispose();
                        this._ImageList.Images.Add(bmp);
                        this.lbFills.Items.Add(val);
                    }
                    if (this._hatch != HatchStyleEnum.None)
                        this.lbFills.SelectedItem = this._hatch;
                }
            }

            this.lbFills.EndUpdate();

            this._loading = false;
        }

        internal FillPickerForm(Control ownerWindow)
            : base(ownerWindow)
        {
            this._hatch = HatchStyleEnum.None;
            InitializeComponent();
            // Shrinks the designed height by one line of the form's font.
            this.Size = new Size(this.Size.Width, this.Size.Height - FontHeight);

            if (ownerWindow != null)
            {
                ChartLocalizer.SetShowLocation(ownerWindow, this);
                this._ownerCtrl = ownerWindow;
            }

            GetCaption();

            Localizer.ApplyFormLocalization(this, this.components);

            // This runs after InitializeComponent, so it replaces the Flat style assigned there.
            this.btnSwap.FlatStyle = FlatStyle.System;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// None means no hatch pattern is chosen; the constructor sets it before
        /// InitializeComponent runs.
        /// </summary>
        private HatchStyleEnum _hatch;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.Font = new Font("Tahoma", 8);
            this.components = new System.ComponentModel.Container();
            this.rbSimple = new System.Windows.Forms.RadioButton();
            this.rbGradient = new System.Windows.Forms.RadioButton();
            this.rbPattern = new System.Windows.Forms.RadioButton();
            this.lbFills = new C1.Win.C1ChartBase.ColorListBox();
            this._ImageList = new System.Windows.Forms.ImageList(this.components);
            this.btnColor1 = new C1.Win.C1ChartBase.ColorButton();
            this.btnColor2 = new C1.Win.C1ChartBase.ColorButton();
            this.btnSwap = new System.Windows.Forms.Button();
            this.cbOpaque = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // rbSimple
            // 
            this.rbSimple.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbSimple.Location = new System.Drawing.Point(72, 4);
            this.rbSimple.Name = "rbSimple";
            this.rbSimple.Size = new System.Drawing.Size(64, 20);
            this.rbSimple.TabIndex = 0;
            this.rbSimple.Text = "Simple";
            this.rbSimple.CheckedChanged += new System.EventHandler(this.rbSimple_CheckedChanged);
            // 
            // rbGradient
            // 
            this.rbGradient.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbGradient.Location = new System.Drawing.Point(136, 4);
            this.rbGradient.Name = "rbGradient";
            this.rbGradient.Size = new System.Drawing.Size(90, 20);
            this.rbGradient.TabIndex = 1;
            this.rbGradient.Text = "Gradient";
            this.rbGradient.CheckedChanged += new System.EventHandler(this.rbSimple_CheckedChanged);
            // 
            // rbPattern
            // 
            this.rbPattern.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbPattern.Location = new System.Drawing.Point(226, 4);
            this.rbPattern.Name = "rbPattern";
            this.rbPattern.Size = new System.Drawing.Size(64, 20);
            this.rbPattern.TabIndex = 2;
            this.rbPattern.Text = "Pattern";
            this.rbPattern.CheckedChanged += new System.EventHandler(this.rbSimple_CheckedChanged);
            // 
            // lbFills
            // 
            this.lbFills.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbFills.ColumnWidth = 72;
            this.lbFills.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbFills.ImageList = this._ImageList;
            this.lbFills.IntegralHeight = false;
            this.lbFills.ItemHeight = 72;
            this.lbFills.Location = new System.Drawing.Point(8, 64);
            this.lbFills.MultiColumn = true;
            this.lbFills.Name = "lbFills";
            this.lbFills.Size = new System.Drawing.Size(272, 168);
            this.lbFills.TabIndex = 3;
            this.lbFills.SelectedIndexChanged += new System.EventHandler(this.lbFills_SelectedIndexChanged);
            // 
            // _ImageList
            // 
            this._ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this._ImageList.ImageSize = new System.Drawing.Size(64, 64);
            this._ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnColor1
            // 
            this.btnColor1.Color = System.Drawing.Color.Red;
            this.btnColor1.Location = new System.Drawing.Point(8, 34);
            this.btnColor1.Name = "btnColor1";
            this.btnColor1.Size = new System.Drawing.Size(100, 22);
            this.btnColor1.TabIndex = 4;
            this.btnColor1.Text = "Color1";
            this.btnColor1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnColor1.Click += new System.EventHandler(this.btnChanged_Click);
            // 
            // btnColor2
            // 
            this.btnColor2.Color = System.Drawing.Color.Red;
            this.btnColor2.Location = new System.Drawing.Point(180, 34);
            this.btnColor2.Name = "btnColor2";
            this.btnColor2.Size = new System.Drawing.Size(100, 22);
            this.btnColor2.TabIndex = 5;
            this.btnColor2.Text = "Color2";
            this.btnColor2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnColor2.Click += new System.EventHandler(this.btnChanged_Click);
            // 
            // btnSwap
            // 
            this.btnSwap.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwap.Location = new System.Drawing.Point(115, 34);
            this.btnSwap.Name = "btnSwap";
            this.btnSwap.Size = new System.Drawing.Size(58, 22);
            this.btnSwap.TabIndex = 6;
            this.btnSwap.Text = "Swap";
            this.btnSwap.Click += new System.EventHandler(this.btnSwap_Click);
            // 
            // cbOpaque
            // 
            this.cbOpaque.Location = new System.Drawing.Point(8, 4);
            this.cbOpaque.Name = "cbOpaque";
            this.cbOpaque.Size = new System.Drawing.Size(64, 20);
            this.cbOpaque.TabIndex = 7;
            this.cbOpaque.Text = "Opaque";
            this.cbOpaque.CheckedChanged += new System.EventHandler(this.cbOpaque_CheckedChanged);
            // 
            // FillPickerForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(274, 242);
            this.ControlBox = false;
            this.Controls.Add(this.cbOpaque);
            this.Controls.Add(this.btnSwap);
            this.Controls.Add(this.btnColor2);
            this.Controls.Add(this.btnColor1);
            this.Controls.Add(this.lbFills);
            this.Controls.Add(this.rbPattern);
            this.Controls.Add(this.rbGradient);
            this.Controls.Add(this.rbSimple);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimumSize = new System.Drawing.Size(300, 248);
            this.Name = "FillPickerForm";
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.FillPickerForm_Load);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        /// <summary>
        /// Calls the base GetResult, then clears both stored styles if Simple is the active mode,
        /// so callers reading GradientStyle and HathcStyle see None for a plain fill.
        /// </summary>
        public DialogResult GetResult()
        {
            base.GetResult();

            if (this.rbSimple.Checked)
            {
                this._hatch = HatchStyleEnum.None;
                this._gradient = GradientStyleEnum.None;
            }

            return this.DialogResult;
        }

        /// <summary>
        /// Keeps the form open while either colour button's drop-down list is open.
        /// </summary>
        protected override bool CanClose
        {
            get
            {
                return !this.btnColor1.IsListOpen && !this.btnColor2.IsListOpen;
            }
        }

        /// <summary>
        /// Rebuilds the swatches with the new colours. If the owner is a BaseChart, it then copies
        /// all five fill settings to the chart and invalidates it so the change shows at once. With
        /// no owner, or an owner of another type, only the swatches change.
        /// </summary>
        private void btnChanged_Click(object sender, System.EventArgs e)
        {
            this.rb_CheckedChanged(null, null);
            BaseChart chart = this._ownerCtrl as BaseChart;
            if (chart != null)
            {
                chart.FillForeColor = this.Color1;
                chart.FillBackColor = this.Color2;
                chart.FillOpaque = this.Opaque;
                chart.FillGradientStyle = this.GradientStyle;
                chart.FillHatchStyle = this.HathcStyle;
                chart.Invalidate();
            }
        }

        /// <summary>
        /// A pick commits the style for the active mode and resets the other style to None, so at
        /// most one style is set. It then closes the form.
        /// </summary>
        private void lbFills_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._loading)
                return;
            // Skips the cleared or unselected state, where SelectedItem would be null and unboxing
            // it to an enum would throw.
            if (this.lbFills.Items.Count > 0 && this.lbFills.SelectedIndex >= 0)
            {
                if (this.rbGradient.Checked)
                    this._gradient = (GradientStyleEnum)this.lbFills.SelectedItem;
                else
                    this._gradient = GradientStyleEnum.None;

                if (this.rbPattern.Checked)
                    this._hatch = (HatchStyleEnum)this.lbFills.SelectedItem;
                else
                    this._hatch = HatchStyleEnum.None;
                this.Close();
            }
        }

        /// <summary>
        /// First syncs enabling and visibility with the Opaque box. It then checks the radio that
        /// matches the stored styles; a gradient wins if both styles are set.
        /// </summary>
        private void FillPickerForm_Load(object sender, EventArgs e)
        {
            cbOpaque_CheckedChanged(this, new EventArgs());

            if (this._gradient != GradientStyleEnum.None)
                this.rbGradient.Checked = true;
            else if (this._hatch != HatchStyleEnum.None)
                this.rbPattern.Checked = true;
            else
                this.rbSimple.Checked = true;
            // Setting Checked on a radio that is already checked raises no CheckedChanged, so the
            // list is built explicitly here.
            this.rb_CheckedChanged(null, null);
        }

        /// <summary>
        /// Shared CheckedChanged handler for all three radios. The radio being unchecked also
        /// raises this event, and the Checked test skips it so the rebuild runs once per switch.
        /// Choosing Simple clears both stored styles.
        /// </summary>
        private void rbSimple_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null && rb.Checked)
            {
                if (rb.Name == "rbSimple")
                {
                    this._gradient = GradientStyleEnum.None;
                    this._hatch = HatchStyleEnum.None;
                }

                this.rb_CheckedChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Swaps the colours and rebuilds the swatches; equal colours are left alone because
        /// swapping them changes nothing. This handler does not push the new colours to the chart.
        /// </summary>
        private void btnSwap_Click(object sender, System.EventArgs e)
        {
            if (this.Color1 != this.Color2)
            {
                Color tmp = this.Color1;
                this.Color1 = this.Color2;
                this.Color2 = tmp;
                this.rb_CheckedChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Unchecking Opaque disables every fill control and hides the swatches. Checking it
        /// re-enables them, and shows the swatches again only outside Simple mode; Simple mode keeps
        /// the second colour and swap hidden.
        /// </summary>
        private void cbOpaque_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.cbOpaque.Checked)
            {
                this.rbSimple.Enabled = true;
                this.rbGradient.Enabled = true;
                this.rbPattern.Enabled = true;
                this.btnColor1.Enabled = true;
                this.btnColor2.Enabled = true;
                this.btnSwap.Enabled = true;

                if (!this.rbSimple.Checked)
                {
                    this.lbFills.Visible = true;
                }
            }
            else
            {
                this.rbSimple.Enabled = false;
                this.rbGradient.Enabled = false;
                this.rbPattern.Enabled = false;
                this.btnColor1.Enabled = false;
                this.lbFills.Visible = false;
                this.btnColor2.Enabled = false;
                this.btnSwap.Enabled = false;
            }
        }
    }
}
