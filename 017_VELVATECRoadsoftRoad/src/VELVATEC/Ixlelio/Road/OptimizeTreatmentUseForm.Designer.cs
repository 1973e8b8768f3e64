namespace VELVATEC.Roadsoft.Road
{
    partial class OptimizeTreatmentUseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptimizeTreatmentUseForm));
            this._StrategyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DesignGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this._StrategyTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DesignGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _StrategyTableLayoutPanel
            // 
            this._StrategyTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this._StrategyTableLayoutPanel.ColumnCount = 1;
            this._StrategyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._StrategyTableLayoutPanel.Controls.Add(this._DesignGrid, 0, 0);
            this._StrategyTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._StrategyTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._StrategyTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._StrategyTableLayoutPanel.Name = "_StrategyTableLayoutPanel";
            this._StrategyTableLayoutPanel.RowCount = 1;
            this._StrategyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._StrategyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._StrategyTableLayoutPanel.Size = new System.Drawing.Size(433, 587);
            this._StrategyTableLayoutPanel.TabIndex = 11;
            // 
            // _DesignGrid
            // 
            this._DesignGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this._DesignGrid.AllowEditing = false;
            this._DesignGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this._DesignGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this._DesignGrid.AutoResize = true;
            this._DesignGrid.ColumnInfo = "22,1,0,0,0,95,Columns:";
            this._DesignGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DesignGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this._DesignGrid.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DesignGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this._DesignGrid.Location = new System.Drawing.Point(6, 7);
            this._DesignGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DesignGrid.Name = "_DesignGrid";
            this._DesignGrid.Rows.Count = 1;
            this._DesignGrid.Rows.DefaultSize = 22;
            this._DesignGrid.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;
            this._DesignGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this._DesignGrid.Size = new System.Drawing.Size(421, 573);
            this._DesignGrid.StyleInfo = resources.GetString("_DesignGrid.StyleInfo");
            this._DesignGrid.TabIndex = 4;
            this._DesignGrid.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this._DesignGrid_StartEdit);
            this._DesignGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this._DesignGrid_OwnerDrawCell);
            this._DesignGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this._DesignGrid_MouseDown);
            // 
            // OptimizeTreatmentUseForm
            // 
            this.AllowEndUserDocking = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 587);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._StrategyTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "OptimizeTreatmentUseForm";
            this.ShowInTaskbar = false;
            this.TabText = "Treatment Selection";
            this.Text = "Treatment Selection";
            this.Load += new System.EventHandler(this._OptimizeTreatmentUseForm_Load);
            this._StrategyTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DesignGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _StrategyTableLayoutPanel;
        private C1.Win.C1FlexGrid.C1FlexGrid _DesignGrid;
    }
}
