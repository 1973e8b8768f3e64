/*
 * Runs a popup for a chart symbol's shape, fill colour, size and optional outline. Changes from
 * the colour, shape and size controls invalidate the sample button, whose Paint handler draws a
 * C1Symbol preview; clicking the sample closes the form. An empty OutlineColor stands for no
 * outline. The Outline check box sets it to Empty when cleared, and to the existing colour or
 * black when checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart.Designer
{
    internal class SymbolEditorForm : FormBase
    {
        private ColorButton btnColor;
        private System.Windows.Forms.CheckBox cbOutline;
        private ColorButton btnOutlineColor;
        private System.Windows.Forms.Label lblSize;
        private ShapeButton btnSymbol;
        private Button button1;
        private NumericUpDown sizeUpDown;
        private System.ComponentModel.Container components = null;
        private NumericUpDown udOutlineWidth;
        private Label lblOutlineWidth;

		internal SymbolEditorForm(Control ownerWindow)
            : base(ownerWindow)
        {
            InitializeComponent();
            this.Size = new Size(this.Size.Width, this.Size.Height - FontHeight);

            if (ownerWindow != null)
            {
                ChartLocalizer.SetShowLocation(ownerWindow, this);
            }

            GetCaption();

            Localizer.ApplyFormLocalization(this, this.components);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public System.Drawing.Color Color
        {
            get { return this.btnColor.Color; }
            set { this.btnColor.Color = value; }
        }

        public System.Drawing.Color OutlineColor
        {
            get { return this.btnOutlineColor.Color; }
            set { this.btnOutlineColor.Color = value; }
        }

        /// <summary>
        /// NumericUpDown throws on values outside its Minimum and Maximum; neither is set here, so
        /// the defaults of 0 to 100 apply.
        /// </summary>
        public int SymbolSize
        {
            get { return (int)this.sizeUpDown.Value; }
            set { this.sizeUpDown.Value = value; }
        }

        public int OutlineWidth
        {
            get { return (int)this.udOutlineWidth.Value; }
            set { this.udOutlineWidth.Value = value; }
        }

        public SymbolShapeEnum Shape
        {
            get 
			{
				// A null shape, as InitializeComponent sets it, reads as None.
				if (this.btnSymbol.Shape == null)
					return SymbolShapeEnum.None;
				return (SymbolShapeEnum)this.btnSymbol.Shape; 
			}
            set { this.btnSymbol.Shape = value; }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
			this.btnColor = new ColorButton();
			this.cbOutline = new CheckBox();
			this.btnOutlineColor = new ColorButton();
			this.button1 = new Button();
            this.sizeUpDown = new NumericUpDown();
            this.lblSize = new Label();
            this.btnSymbol = new ShapeButton();
            this.lblOutlineWidth = new Label();
            this.udOutlineWidth = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.sizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udOutlineWidth)).BeginInit();
            this.SuspendLayout();
			// 
			// color
			// 
			this.btnColor.Color = Color.Red;
			this.btnColor.Location = new Point(8, 62);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new System.Drawing.Size(96, 22);
			this.btnColor.TabIndex = 4;
			this.btnColor.Text = "Color";
			this.btnColor.TextAlign = ContentAlignment.MiddleLeft;
			this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// cbOutline
			// 
			this.cbOutline.Location = new Point(8, 144);
			this.cbOutline.Name = "cbOutline";
			this.cbOutline.Size = new Size(80, 20);
			this.cbOutline.TabIndex = 5;
			this.cbOutline.Text = "Outline";
			this.cbOutline.CheckedChanged += new EventHandler(this.cbOutline_CheckedChanged);
			// 
			// outlineColor
			// 
			this.btnOutlineColor.Color = Color.Red;
			this.btnOutlineColor.Location = new Point(8, 166);
			this.btnOutlineColor.Name = "btnOutlineColor";
			this.btnOutlineColor.Size = new System.Drawing.Size(96, 22);
			this.btnOutlineColor.TabIndex = 6;
			this.btnOutlineColor.Text = "Color";
			this.btnOutlineColor.TextAlign = ContentAlignment.MiddleLeft;
			this.btnOutlineColor.Click += new System.EventHandler(this.btnColor_Click);
            //
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Location = new Point(8, 8);
            this.button1.Name = "btnSample";
            this.button1.Size = new Size(96, 48);
            this.button1.TabIndex = 7;
			this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.Paint += new System.Windows.Forms.PaintEventHandler(this.button1_Paint);

            // 
            // sizeUpDown
            // 
            this.sizeUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sizeUpDown.Location = new Point(64, 114);
            this.sizeUpDown.Name = "udSize";
            this.sizeUpDown.Size = new Size(40, 20);
            this.sizeUpDown.TabIndex = 8;
            this.sizeUpDown.ValueChanged += new System.EventHandler(this.btnColor_Click);
            // 
            // lblSize
            // 
            this.lblSize.Location = new Point(8, 114);
            this.lblSize.Name = "label1";
            this.lblSize.Size = new Size(48, 20);
            this.lblSize.TabIndex = 9;
            this.lblSize.Text = "Size:";
            this.lblSize.TextAlign = ContentAlignment.MiddleLeft;

            // 
            // btnSymbol
            // 
            this.btnSymbol.Location = new Point(8, 88);
            this.btnSymbol.Name = "btnShape";
            this.btnSymbol.Size = new Size(96, 22);
            this.btnSymbol.TabIndex = 10;
            this.btnSymbol.Text = "Shape";
            this.btnSymbol.TextAlign = ContentAlignment.MiddleLeft;
            this.btnSymbol.Shape = null;
            this.btnSymbol.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // lblOutlineWidth
            // 
            this.lblOutlineWidth.Location = new Point(8, 192);
            this.lblOutlineWidth.Name = "lblOutlineWidth";
            this.lblOutlineWidth.Size = new Size(48, 20);
            this.lblOutlineWidth.TabIndex = 12;
            this.lblOutlineWidth.Text = "Width:";
            this.lblOutlineWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // udOutlineWidth
            // 
            this.udOutlineWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.udOutlineWidth.Location = new Point(64, 192);
            this.udOutlineWidth.Name = "udOutlineWidth";
            this.udOutlineWidth.Size = new Size(40, 20);
            this.udOutlineWidth.TabIndex = 11;
            this.udOutlineWidth.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // SymbolEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(114, 216);
            this.ControlBox = false;
            this.Controls.Add(this.lblOutlineWidth);
            this.Controls.Add(this.udOutlineWidth);
            this.Controls.Add(this.btnSymbol);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.sizeUpDown);
            this.Controls.Add(this.button1);
			this.Controls.Add(this.btnOutlineColor);
            this.Controls.Add(this.cbOutline);
            this.Controls.Add(this.btnColor);
            this.MinimumSize = new System.Drawing.Size(122, 224);
            this.Name = "SymbolEditorForm";
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.SymbolEditorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.sizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udOutlineWidth)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        /// <summary>
        /// Keeps the form open while either colour list or the shape list is open.
        /// </summary>
        protected override bool CanClose
        {
            get
            {
                return !this.btnColor.IsListOpen
					&& !this.btnOutlineColor.IsListOpen
					&& !this.btnSymbol.IsListOpen;
            }
        }

        public DialogResult ShowForm()
        {
            return base.GetResult();
        }

        /// <summary>
        /// Checks Outline when an outline colour is already set, then calls the handler directly,
        /// because assigning an unchanged Checked value raises no event.
        /// </summary>
        private void SymbolEditorForm_Load(object sender, EventArgs e)
        {
            this.cbOutline.Checked = !this.OutlineColor.IsEmpty;
            this.cbOutline_CheckedChanged(this, new EventArgs());
        }

		private void button1_Paint(object sender, PaintEventArgs e)
		{
			// Nothing is drawn for None. Outline values are copied only when an outline colour
			// exists. The preview is capped at size 30 and outline width 5 without changing the
			// values returned to the caller, then drawn at the centre of the sample's client area.
			if (this.Shape != SymbolShapeEnum.None)
			{
				C1Symbol symbol = new C1Symbol((C1.Win.C1ChartBase.SymbolShapeEnum)this.Shape,
					this.Color, this.SymbolSize);
				if (!this.OutlineColor.IsEmpty)
				{
					symbol.Outline = this.OutlineColor;
					symbol.OutlineWidth = this.OutlineWidth;
				}
				if (symbol.Size > 30)
					symbol.Size = 30;
				if (symbol.OutlineWidth > 5)
					symbol.OutlineWidth = 5;
				symbol.DrawSymbol(e.Graphics, new PointF(this.button1.ClientRectangle.Location.X + this.button1.ClientRectangle.Width / 2, this.button1.ClientRectangle.Location.Y + this.button1.ClientRectangle.Height / 2));
				symbol.Dispose();
			}
		}

		private void btnColor_Click(object sender, System.EventArgs e)
		{
			this.button1.Invalidate();
		}

		/// <summary>
		/// Enables the outline colour, width and label together with the check box. Unchecking
		/// writes Color.Empty, so OutlineColor then reports no outline. Checking keeps any existing
		/// colour or falls back to black, and the sample is repainted either way.
		/// </summary>
		private void cbOutline_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btnOutlineColor.Enabled = this.cbOutline.Checked;
			this.udOutlineWidth.Enabled = this.cbOutline.Checked;
			this.lblOutlineWidth.Enabled = this.cbOutline.Checked;
			if (this.cbOutline.Checked)
			{
				if (!this.OutlineColor.IsEmpty)
					this.btnOutlineColor.Color = this.OutlineColor;
				else
					this.btnOutlineColor.Color = Color.Black;
			}
			else
				this.btnOutlineColor.Color = Color.Empty;
			this.button1.Invalidate();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
