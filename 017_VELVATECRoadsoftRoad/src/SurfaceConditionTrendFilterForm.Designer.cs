namespace VELVATEC.Roadsoft.Road
{
    partial class SurfaceConditionTrendFilterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurfaceConditionTrendFilterForm));
            this.lblFrom = new System.Windows.Forms.Label();
            this._MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._FilterBuilderControl = new VELVATEC.Roadsoft.Core.Filter.FilterBuilderControl();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this.lblFilter = new System.Windows.Forms.Label();
            this._TableLayoutPanelTop = new System.Windows.Forms.TableLayoutPanel();
            this._cboBoxTo = new System.Windows.Forms.ComboBox();
            this.lblFr = new System.Windows.Forms.Label();
            this._Cancel = new System.Windows.Forms.Button();
            this._Run = new System.Windows.Forms.Button();
            this.lblTo = new System.Windows.Forms.Label();
            this._cboBoxFrom = new System.Windows.Forms.ComboBox();
            this._MainTableLayoutPanel.SuspendLayout();
            this._TableLayoutPanelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            this.lblFrom.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(33, 13);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(88, 13);
            this.lblFrom.TabIndex = 0;
            // 
            // _MainTableLayoutPanel
            // 
            this._MainTableLayoutPanel.ColumnCount = 1;
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._MainTableLayoutPanel.Controls.Add(this._FilterBuilderControl, 0, 3);
            this._MainTableLayoutPanel.Controls.Add(this._DividerPanel, 0, 1);
            this._MainTableLayoutPanel.Controls.Add(this.lblFilter, 0, 2);
            this._MainTableLayoutPanel.Controls.Add(this._TableLayoutPanelTop, 0, 0);
            this._MainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._MainTableLayoutPanel.Name = "_MainTableLayoutPanel";
            this._MainTableLayoutPanel.RowCount = 4;
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 26.66667F));
            this._MainTableLayoutPanel.Size = new System.Drawing.Size(820, 697);
            this._MainTableLayoutPanel.TabIndex = 0;
            // 
            // _FilterBuilderControl
            // 
            this._FilterBuilderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FilterBuilderControl.Location = new System.Drawing.Point(3, 64);
            this._FilterBuilderControl.Name = "_FilterBuilderControl";
            this._FilterBuilderControl.Size = new System.Drawing.Size(814, 630);
            this._FilterBuilderControl.TabIndex = 5;
            // 
            // _DividerPanel
            // 
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._DividerPanel.Location = new System.Drawing.Point(3, 40);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(798, 5);
            this._DividerPanel.TabIndex = 4;
            // 
            // lblFilter
            // 
            this.lblFilter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFilter.AutoSize = true;
            this.lblFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilter.Location = new System.Drawing.Point(3, 48);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(82, 13);
            this.lblFilter.TabIndex = 6;
            this.lblFilter.Text = "Filter Builder:";
            // 
            // _TableLayoutPanelTop
            // 
            this._TableLayoutPanelTop.AutoSize = true;
            this._TableLayoutPanelTop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelTop.ColumnCount = 7;
            this._TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelTop.Controls.Add(this._cboBoxTo, 3, 0);
            this._TableLayoutPanelTop.Controls.Add(this.lblFr, 0, 0);
            this._TableLayoutPanelTop.Controls.Add(this._Cancel, 6, 0);
            this._TableLayoutPanelTop.Controls.Add(this._Run, 5, 0);
            this._TableLayoutPanelTop.Controls.Add(this.lblTo, 2, 0);
            this._TableLayoutPanelTop.Controls.Add(this._cboBoxFrom, 1, 0);
            this._TableLayoutPanelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelTop.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelTop.Name = "_TableLayoutPanelTop";
            this._TableLayoutPanelTop.RowCount = 1;
            this._TableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelTop.Size = new System.Drawing.Size(814, 31);
            this._TableLayoutPanelTop.TabIndex = 7;
            // 
            // _cboBoxTo
            // 
            this._cboBoxTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._cboBoxTo.FormattingEnabled = true;
            this._cboBoxTo.Location = new System.Drawing.Point(200, 5);
            this._cboBoxTo.Name = "_cboBoxTo";
            this._cboBoxTo.Size = new System.Drawing.Size(55, 21);
            this._cboBoxTo.TabIndex = 1;
            // 
            // lblFr
            // 
            this.lblFr.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFr.AutoSize = true;
            this.lblFr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFr.Location = new System.Drawing.Point(3, 9);
            this.lblFr.Name = "lblFr";
            this.lblFr.Size = new System.Drawing.Size(68, 13);
            this.lblFr.TabIndex = 1;
            this.lblFr.Text = "Year From:";
            this.lblFr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _Cancel
            // 
            this._Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._Cancel.AutoSize = true;
            this._Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Cancel.Location = new System.Drawing.Point(743, 3);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Padding = new System.Windows.Forms.Padding(1);
            this._Cancel.Size = new System.Drawing.Size(68, 25);
            this._Cancel.TabIndex = 3;
            this._Cancel.Text = "Cancel";
            this._Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _Run
            // 
            this._Run.AutoSize = true;
            this._Run.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Run.Location = new System.Drawing.Point(669, 3);
            this._Run.Name = "_Run";
            this._Run.Padding = new System.Windows.Forms.Padding(1);
            this._Run.Size = new System.Drawing.Size(68, 25);
            this._Run.TabIndex = 2;
            this._Run.Text = "Run";
            this._Run.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._Run.UseVisualStyleBackColor = true;
            this._Run.Click += new System.EventHandler(this._Run_Click);
            // 
            // lblTo
            // 
            this.lblTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTo.AutoSize = true;
            this.lblTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTo.Location = new System.Drawing.Point(138, 9);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(56, 13);
            this.lblTo.TabIndex = 4;
            this.lblTo.Text = "Year To:";
            this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cboBoxFrom
            // 
            this._cboBoxFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._cboBoxFrom.FormattingEnabled = true;
            this._cboBoxFrom.Location = new System.Drawing.Point(77, 5);
            this._cboBoxFrom.Name = "_cboBoxFrom";
            this._cboBoxFrom.Size = new System.Drawing.Size(55, 21);
            this._cboBoxFrom.TabIndex = 0;
            // 
            // SurfaceConditionTrendFilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 697);
            this.Controls.Add(this._MainTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SurfaceConditionTrendFilterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Surface Condition Trend Filter";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SurfaceConditionTrendFilterForm_FormClosed);
            this.Load += new System.EventHandler(this.SurfaceConditionTrendFilterForm_Load);
            this._MainTableLayoutPanel.ResumeLayout(false);
            this._MainTableLayoutPanel.PerformLayout();
            this._TableLayoutPanelTop.ResumeLayout(false);
            this._TableLayoutPanelTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.TableLayoutPanel _MainTableLayoutPanel;
        private System.Windows.Forms.Label lblFr;
        private System.Windows.Forms.Button _Run;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Button _Cancel;
        private System.Windows.Forms.Panel _DividerPanel;
        private VELVATEC.Roadsoft.Core.Filter.FilterBuilderControl _FilterBuilderControl;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.ComboBox _cboBoxFrom;
        private System.Windows.Forms.ComboBox _cboBoxTo;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelTop;


    }
}
