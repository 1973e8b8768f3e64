/*
 * Shows a read-only summary of one strategy in a dockable form: a property grid of its settings
 * and included pavement subtypes above a tree grid that totals lane miles by surface subtype and
 * RALLANEX category. The constructor stores the data manager and its strategy, then waits for the
 * form's Shown event to build both grids. Any exception during that build is shown against this
 * form instead of escaping the event handler. BuildForm fills the tree grid first and then the
 * property grid, and each fill method clears its grid before loading. Dispose drops the strategy
 * references and clears and disposes the property grid.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using SPG = VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Shared;
using UOM = VELVATEC.Roadsoft.Core.UnitsOfMeasure;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Road
{
    public class StrategyNetworkForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Source of the strategy. FilterName and the subtype list are read through it at build
        /// time, while the other settings use the strategy captured in the constructor.
        /// </summary>
        private StrategyDataManager _SDM;
        private Road.OM.Strategy.Strategy _Strategy;

        public StrategyNetworkForm(StrategyDataManager sdm)
        {
            InitializeComponent();
            this.IncreaseDecreaseDefaultFont = -1;  // Reduce the form font size by 1
            // Set the SmartPropertyGrid Style
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments);
            _SDM = sdm;
            _Strategy = sdm.Strategy;
            this.Shown += new EventHandler( (o,e) =>
            {
                try
                {
                    BuildForm();
                }
                catch(Exception ex)
                {
                    ex.DisplayException(this);
                }
            });
        }

        private void _FilterSummary_MouseDown(object sender, MouseEventArgs e)
        {
            // Toggles the node on the grid's current row on any mouse press, so clicking a
            // subtotal row opens or closes its group. Plain data rows are left as they are.
            if (_FilterSummary.Rows[_FilterSummary.Row].IsNode)
                 _FilterSummary.Rows[_FilterSummary.Row].Node.Expanded = !_FilterSummary.Rows[_FilterSummary.Row].Node.Expanded;
        }

        #region Application

        /// <summary>
        /// Rebuilds the rating tree from _Strategy.FilterSummary: one data row per summary, then
        /// three levels of lane-mile subtotals, then per-row styles and images. The steps must stay
        /// in this order, because subtotals group adjacent rows and the styling loop looks for the
        /// level-2 nodes they create.
        /// </summary>
        private void PopulateFilterSummaryGrid()
        {
            // Clear the grid
            if (_FilterSummary.Rows.Count > 1)
            {
                // Row 0 is the fixed header. Clearing the whole range and cutting the count back
                // to 1 removes old data and subtotal rows, so a second call starts empty.
                _FilterSummary.GetCellRange(0, 0, _FilterSummary.Rows.Count - 1,  _FilterSummary.Cols.Count - 1).Clear(ClearFlags.All);
                _FilterSummary.Rows.Count = 1;
            }
            // Disable redraw during grid load
            _FilterSummary.Redraw = false;
            // Load the filter summary data into the grid
            foreach(Road.OM.Strategy.Summary summary in _Strategy.FilterSummary.OrderBy(fsd => fsd.SubTypeName).ThenByDescending(fsd => fsd.Bratetor))
                _FilterSummary.AddItem(summary.SubTypeName + "\t" + summary.RALLANEX_Desc + "\tBRATETOR: " + summary.Bratetor.ToString() + "\t" + summary.Rating.ToString() + "\t" + summary.LaneMiles.ToString());
            
            // Set the grid columns
            int i = -1;
            // Each added item is one tab-separated line that fills columns 0 to 4 in order. For
            // example, SubTypeName "A", description "B", Bratetor 7 and 12.5 lane miles give A, B,
            // "BRATETOR: 7", the rating, 12.5. The counter i ends at 4 here and is reused further
            // down to zero the width of any extra columns.
            _FilterSummary.Cols[++i].Name = "SubType"; _FilterSummary.Cols[(i)].Caption = "Surface Subtype";
            _FilterSummary.Cols[++i].Name = "RALLANEX"; _FilterSummary.Cols[(i)].Caption = "RALLANEX Category";
            _FilterSummary.Cols[++i].Name = "Bratetor"; _FilterSummary.Cols[(i)].Caption = "";  _FilterSummary.Cols[(i)].TextAlign = TextAlignEnum.GeneralCenter; _FilterSummary.Cols[(i)].TextAlignFixed =  TextAlignEnum.CenterCenter;
            _FilterSummary.Cols[++i].Name = "Rating"; _FilterSummary.Cols[(i)].Caption = "Rating";  _FilterSummary.Cols[(i)].TextAlign = TextAlignEnum.GeneralCenter; _FilterSummary.Cols[(i)].TextAlignFixed =  TextAlignEnum.CenterBottom;
            _FilterSummary.Cols[++i].Name = "LaneMiles"; _FilterSummary.Cols[(i)].Caption = "Lane " + Environment.NewLine + "Miles";  _FilterSummary.Cols[(i)].TextAlign = TextAlignEnum.GeneralCenter; _FilterSummary.Cols[(i)].TextAlignFixed =  TextAlignEnum.CenterBottom;

            // Set the Header row height then set the grid row/col settings
            _FilterSummary.Rows[0].Height = (int)_FilterSummary.CreateGraphics().MeasureString("X", _FilterSummary.Styles["normal"].Font).Height * 2 + 4;
            // Column 2 holds the tree, so the node labels for subtotals show in the Bratetor column.
            // This is why that column has an empty caption and is the widest.
            _FilterSummary.Tree.Column = 2;
            _FilterSummary.Tree.Style = TreeStyleFlags.Lines;

            // Set the grid surview style
            CellStyle h = _FilterSummary.Styles[CellStyleEnum.Subtotal1];
            h.BackColor = Color.LightSteelBlue; h.ForeColor = Color.Black; h.Border.Color = Color.LightSteelBlue; h.Font = new Font(_FilterSummary.Font, FontStyle.Bold);
            CellStyle h2 = _FilterSummary.Styles[CellStyleEnum.Subtotal2];
            h2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption; h2.ForeColor = Color.Black; h2.Border.Color = Color.LightSteelBlue;
            CellStyle normal = _FilterSummary.Styles[CellStyleEnum.Subtotal3];
            normal.BackColor = Color.White; normal.ForeColor = Color.Black; normal.Border.Color = Color.LightSteelBlue;
            // Add subtotal rows
            _FilterSummary.Subtotal(AggregateEnum.Sum, 0, -1, _FilterSummary.Cols["LaneMiles"].Index, "Total Pavement");
            // The Subtotal calls depend on the sort order of the rows loaded above. Rows that
            // share a SubType, and then a RALLANEX value, must sit next to each other, or one group
            // would be split into several subtotal nodes.
            _FilterSummary.Subtotal(AggregateEnum.Sum, 1, "SubType", "SubType", "LaneMiles", "{0}");
            _FilterSummary.Subtotal(AggregateEnum.Sum, 2, "RALLANEX", "RALLANEX", "LaneMiles", "{0}");
            // Allow the grid to merge cells when at the same row or column level
            _FilterSummary.AllowMerging = AllowMergingEnum.Spill | AllowMergingEnum.Spill | AllowMergingEnum.Nodes;

            // Show the grid tree and hide the grouping columns
            _FilterSummary.Tree.Show(2);
            // The subtype and category values already appear as node labels in the tree column, so
            // their own columns are given zero width.
            _FilterSummary.Cols["SubType"].Width = 0;
            _FilterSummary.Cols["RALLANEX"].Width = 0;
            // Widths are scaled from 96-dpi pixel values, and the multiply runs before the integer
            // divide. At 144 dpi this column becomes 140*144/96 = 210, and Rating becomes 6768/96
            // = 70 after truncation.
            _FilterSummary.Cols["Bratetor"].Width = 140 * this.DeviceDpi/96;
            _FilterSummary.Cols["Rating"].Width = 47 * this.DeviceDpi / 96;
            _FilterSummary.Cols["LaneMiles"].Width = 43 * this.DeviceDpi / 96;

            // Make sure that the grid row color is the same as the grid background when images are used
            Color cellColor = SystemColors.Control;
            // Add the image to the bratetor rows
            Image good = Utilities.RescaleImageForHighDPI(Properties.Resources.Good_Square, this);
            Image fair = Utilities.RescaleImageForHighDPI(Properties.Resources.Fair_Square, this);
            Image poor = Utilities.RescaleImageForHighDPI(Properties.Resources.Poor_Square, this);
            // Add styles for the bratetor rating rows
            CellStyle ms = _FilterSummary.Styles.Add("normal2");
            // normal2 is set only on the LaneMiles cell of rated rows, so that cell takes its font
            // and colors from this style instead of from the row's rating style.
            ms.Font = _FilterSummary.Styles["normal"].Font;
            ms.ForeColor = Color.Black; ms.Border.Color = Color.LightSteelBlue; ms.BackColor = cellColor;
            // The three rating styles carry identical settings and differ only by name; the
            // colored square image set on each row is what tells the ratings apart.
            CellStyle Greenstyle = _FilterSummary.Styles.Add("good");
            Greenstyle.Border.Color = Color.LightSteelBlue; Greenstyle.BackColor = cellColor; Greenstyle.ImageAlign = ImageAlignEnum.LeftCenter; Greenstyle.TextAlign = TextAlignEnum.RightCenter;
            CellStyle Yellowstyle = _FilterSummary.Styles.Add("fair");
            Yellowstyle.Border.Color = Color.LightSteelBlue; Yellowstyle.BackColor = cellColor; Yellowstyle.ImageAlign = ImageAlignEnum.LeftCenter; Yellowstyle.TextAlign = TextAlignEnum.RightCenter;
            CellStyle Redstyle = _FilterSummary.Styles.Add("poor");
            Redstyle.Border.Color = Color.LightSteelBlue; Redstyle.BackColor = cellColor; Redstyle.ImageAlign = ImageAlignEnum.LeftCenter; Redstyle.TextAlign = TextAlignEnum.RightCenter;
            // Walks every row, including the header and the subtotal rows added above, so each
            // index used inside refers to the final layout.
            foreach (Row row in _FilterSummary.Rows)
            {

               // Level-2 nodes are the RALLANEX subtotal rows. Their style and image come from whether
               // the group text contains "Good", "Fair" or "Poor", and the first match wins. A
               // group with none of these words keeps the Subtotal3 style and gets no image.
               if ((row.IsNode) && (row.Node.Level == 2))
               {
                   if (row.Node.Data.ToString().Contains("Good"))
                   {
                       _FilterSummary.Rows[row.Index].Style = Greenstyle;
                       _FilterSummary.SetCellStyle(row.Index, _FilterSummary.Cols["LaneMiles"].Index, ms);
                       _FilterSummary.SetCellImage(row.Index, _FilterSummary.Cols["Bratetor"].Index, good);
                   }
                   else if (row.Node.Data.ToString().Contains("Fair"))
                   {
                       _FilterSummary.Rows[row.Index].Style = Yellowstyle;
                       _FilterSummary.SetCellStyle(row.Index, _FilterSummary.Cols["LaneMiles"].Index, ms);
                       _FilterSummary.SetCellImage(row.Index, _FilterSummary.Cols["Bratetor"].Index, fair);
                   }
                   else if (row.Node.Data.ToString().Contains("Poor"))
                   {
                       _FilterSummary.Rows[row.Index].Style = Redstyle;
                       _FilterSummary.SetCellStyle(row.Index, _FilterSummary.Cols["LaneMiles"].Index, ms);
                       _FilterSummary.SetCellImage(row.Index, _FilterSummary.Cols["Bratetor"].Index, poor);
                   }
               }
               // Row 0 keeps the header height set earlier; every other row is sized to its
               // content.
               if (row.Index > 0) _FilterSummary.AutoSizeRow(row.Index);
            }
            // Shrink the invisible columns
            while (i < _FilterSummary.Cols.Count - 1)
                _FilterSummary.Cols[++i].Width = 0;
            // Autosize the visible columns then extend the last column to fill up the page extra space
            _FilterSummary.AutoSizeCol(_FilterSummary.Cols["Rating"].Index);
            _FilterSummary.AutoSizeCol(_FilterSummary.Cols["LaneMiles"].Index);
            _FilterSummary.ExtendLastCol = true;
            // Enable redraw now that the grid is done loading
            _FilterSummary.Redraw = true;
        }
        /// <summary>
        /// Rebuilds the read-only settings panel. The strategy settings are bound by property name
        /// to the strategy object, followed by the filter name and one entry per surface subtype
        /// sorted by name. The whole grid is disabled at the end, which keeps every value
        /// read-only, and the name entry is focused so its comment shows in the comment area.
        /// </summary>
        private void PopulateSmartPropertyGrid()
        {
            _SmartPropertyGrid.Clear();

            // Root Category
            SPG.PropertyEnumerator root = _SmartPropertyGrid.AppendRootCategory(0, "Strategy Settings");
            root.Property.Comment = "The settings for the current strategy. Use the Edit button on the tool bar to change.";

            SPG.PropertyEnumerator nameProperty = _SmartPropertyGrid.AppendProperty(root, 0, "Strategy Name", _Strategy, "StrategyName", "The name of the current strategy.");
            nameProperty.Property.ForeColor = SystemColors.GradientInactiveCaption;
            // The "none" feel gives the name no in-place editor.
            nameProperty.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("none");
            SPG.PropertyEnumerator pe = _SmartPropertyGrid.AppendProperty(root, 0, "Base Year", _Strategy, "BaseYear", "The year that treatments will start for the strategy.");
            pe = _SmartPropertyGrid.AppendProperty(root, 0, "Percent Inflation", _Strategy, "Inflation", "The Inflation of the current strategy");
            pe = _SmartPropertyGrid.AppendProperty(root, 0, "Number of Years", _Strategy, "Years", "The total years of the current strategy");
            SPG.PropertyEnumerator filters = _SmartPropertyGrid.AppendRootCategory(0, "Filter Information");
            // Reads from _SDM.Strategy rather than the cached _Strategy. Both are the same object
            // unless the manager's strategy is replaced after construction.
            pe = _SmartPropertyGrid.AppendProperty(filters, 0, "Current Filter", _SDM.Strategy, "FilterName", "The filter name of the current strategy");
            SPG.PropertyEnumerator pavement = _SmartPropertyGrid.AppendSubCategory(filters, 0, "Pavement Types in Filter");
            foreach(SurfaceSubtype subtype in _SDM.Strategy.SubTypes.OrderBy(st => st.Subtype))
            {
                // Create The property and make is non-editable.
                pe = _SmartPropertyGrid.AppendManagedProperty(pavement, subtype.ID, subtype.Subtype, typeof(string), "Lane Miles: " + subtype.LaneMiles.ToString(), "Checked types are included in the current strategy");
                // Each subtype entry is keyed by its ID and shows the text "Lane Miles: n". After
                // it is marked manually disabled, its enabled state follows subtype.Use, which
                // marks whether the strategy includes that subtype.
                _SmartPropertyGrid.SetManuallyDisabled(pe, true);
                _SmartPropertyGrid.EnableProperty(pe, subtype.Use);
            }

            // Clean-Up
            _SmartPropertyGrid.Enabled = false;
            _SmartPropertyGrid.AdjustComments(true);
            _SmartPropertyGrid.SelectAndFocusProperty(nameProperty, false);

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Public entry point that refills both panels from the current strategy; the Shown handler
        /// calls it once the form first appears.
        /// </summary>
        public void BuildForm()
        {
            // Fill the FilterSummary Grid
            PopulateFilterSummaryGrid();

            // Fill the SmartPropertyGrid
            PopulateSmartPropertyGrid();

        }


        #endregion

        #region Cleanup

        /// <summary>
        /// Besides releasing designer components, this lays out the dock panel and its pane again,
        /// detaches the form from its parent, drops the strategy references, and clears and then
        /// disposes the property grid before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Need this to dump the elements in the dock panel
            if (this.DockPanel != null) this.DockPanel.PerformLayout();
            if (this.DockHandler.Pane != null) this.DockHandler.Pane.PerformLayout();

            this.Parent = null;
            this.PerformLayout();

            // Cleanup
            _SDM = null;
            _Strategy = null;
            _SmartPropertyGrid.Clear();
            _SmartPropertyGrid.Dispose();
 
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container; Dispose disposes it only when disposing is true and it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrategyNetworkForm));
            _NetworkTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _FilterSummary = new C1.Win.C1FlexGrid.C1FlexGrid();
            label2 = new System.Windows.Forms.Label();
            _NetworkTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_FilterSummary).BeginInit();
            SuspendLayout();
            // 
            // _NetworkTableLayoutPanel
            // 
            _NetworkTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _NetworkTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            _NetworkTableLayoutPanel.ColumnCount = 1;
            _NetworkTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _NetworkTableLayoutPanel.Controls.Add(_SmartPropertyGrid, 0, 0);
            _NetworkTableLayoutPanel.Controls.Add(_FilterSummary, 0, 2);
            _NetworkTableLayoutPanel.Controls.Add(label2, 0, 1);
            _NetworkTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _NetworkTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _NetworkTableLayoutPanel.Name = "_NetworkTableLayoutPanel";
            _NetworkTableLayoutPanel.RowCount = 3;
            _NetworkTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            _NetworkTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _NetworkTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            _NetworkTableLayoutPanel.Size = new System.Drawing.Size(376, 653);
            _NetworkTableLayoutPanel.TabIndex = 13;
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BackColor = System.Drawing.SystemColors.Control;
            _SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _SmartPropertyGrid.CommentsHeight = 47;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            _SmartPropertyGrid.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            _SmartPropertyGrid.GridBackColor = System.Drawing.SystemColors.Control;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Location = new System.Drawing.Point(6, 6);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.FromArgb(248, 247, 246);
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            _SmartPropertyGrid.ReadOnlyVisual = VisualHint.SmartPropertyGrid.PropertyGrid.ReadOnlyVisuals.Fields;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            _SmartPropertyGrid.Size = new System.Drawing.Size(364, 241);
            _SmartPropertyGrid.TabIndex = 5;
            _SmartPropertyGrid.Text = "Design Panel";
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.PropertyValue;
            // 
            // _FilterSummary
            // 
            _FilterSummary.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            _FilterSummary.AllowEditing = false;
            _FilterSummary.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            _FilterSummary.AutoResize = true;
            _FilterSummary.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            _FilterSummary.ColumnInfo = resources.GetString("_FilterSummary.ColumnInfo");
            _FilterSummary.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.StartsWith;
            _FilterSummary.ColumnPickerInfo.ShowColumnMenuItem = false;
            _FilterSummary.ColumnPickerInfo.ShowToolButton = false;
            _FilterSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            _FilterSummary.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            _FilterSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            _FilterSummary.Location = new System.Drawing.Point(6, 282);
            _FilterSummary.Name = "_FilterSummary";
            _FilterSummary.Rows.Count = 1;
            _FilterSummary.Rows.DefaultSize = 22;
            _FilterSummary.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.AlwaysVisible;
            _FilterSummary.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            _FilterSummary.Size = new System.Drawing.Size(364, 365);
            _FilterSummary.StyleInfo = resources.GetString("_FilterSummary.StyleInfo");
            _FilterSummary.TabIndex = 1;
            _FilterSummary.UseCompatibleTextRendering = false;
            _FilterSummary.MouseDown += _FilterSummary_MouseDown;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(6, 253);
            label2.Name = "label2";
            label2.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            label2.Size = new System.Drawing.Size(111, 23);
            label2.TabIndex = 4;
            label2.Text = "Rating Summary";
            // 
            // StrategyNetworkForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(376, 653);
            CloseButton = false;
            CloseButtonVisible = false;
            ControlBox = false;
            Controls.Add(_NetworkTableLayoutPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StrategyNetworkForm";
            Text = "Strategy Settings";
            _NetworkTableLayoutPanel.ResumeLayout(false);
            _NetworkTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)_FilterSummary).EndInit();
            ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Three-row layout: the property grid takes 40 percent, the Rating Summary label takes its
        /// own height, and the tree grid takes 60 percent.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel _NetworkTableLayoutPanel;
        private SPG.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Tree grid of lane-mile totals filled by PopulateFilterSummaryGrid; its MouseDown handler
        /// toggles node expansion.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid _FilterSummary;
    }
}
