using System;
using System.Linq;
using System.Collections.Generic;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using DALRINOR.WinForms.Controls;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1FlexGrid;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Holds one or more strategy buttons stacked top-down above a shared comparison grid flanked
    /// by left and right scroll buttons. The container only exists while it holds at least one
    /// button; removing the last one disposes it.
    /// </summary>
    public class CompareStrategiesGridContainer : Draggable
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel _MainTableLayoutPanel;
        private Button _MoveRightButton;
        private Button _MoveLeftButton;
        private FlowLayoutPanel _CompareStrategiesFlowLayoutPanel;
        private C1FlexGrid _DataC1FlexGrid;

        public event EventHandler MoveLeft;

        public event EventHandler MoveRight;

        /// <summary>
        /// Constructor
        /// </summary>
        public CompareStrategiesGridContainer()
            : base()
        {
            // Redraws the whole control on every resize, since its width is recomputed whenever
            // buttons, parent or parent size change.
            ResizeRedraw = true;
            //set the designer stuff
            InitializeComponent();

            //set the images
            _MoveRightButton.Image = Properties.Resources.RightScroll;
            _MoveLeftButton.Image = Properties.Resources.LeftScroll;

            //attach events
            this._MoveRightButton.Click += new System.EventHandler(this.MoveRightButton_Click);
            this._MoveLeftButton.Click += new System.EventHandler(this.MoveLeftButton_Click);

            //Us the static class to dig through the tree and set the new font on all the controls
            Utilities.SetFontForAllControls(this);           
            
            //allow for an increase in resolution
            _DataC1FlexGrid.Rows.DefaultSize = _DataC1FlexGrid.Rows.DefaultSize * (DeviceDpi / 96);
        }

        /// <summary>
        /// Setting DockParent before adding matters: the add raises ControlAdded, which reloads the
        /// grid and resizes, and the button must already point at this container by then.
        /// </summary>
        public void AddButton(CompareStrategiesStrategyButton button)
        {
            button.DockParent = this;
            _CompareStrategiesFlowLayoutPanel.Controls.Add(button);
        }

        /// <summary>
        /// Function for notifying when left and right arrows have been clicked
        /// </summary>
        private void OnMoveRight()
        {
            EventHandler move = MoveRight;
            if (move != null)
            {
                move(this, EventArgs.Empty);
            }
        }

        private void OnMoveLeft()
        {
            EventHandler move = MoveLeft;
            if (move != null)
            {
                move(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// gets the control to be dropped when stuff is dropped
        /// </summary>
        /// <param name="inThisMode"></param>
        /// <returns></returns>
        public override Draggable GetDroppableControl(Mode inThisMode)
        {
            // Collapsing hands out the first button only, switched to undocked. With an empty
            // panel Controls[0] throws, so this relies on the container never being empty while
            // alive.
            if (inThisMode == Mode.Collapsed)
            {
                //need to return a new strategy button
                CompareStrategiesStrategyButton strat = _CompareStrategiesFlowLayoutPanel.Controls[0] as CompareStrategiesStrategyButton;

                strat.ControlMode = CompareStrategiesStrategyButton.ButtonMode.Undocked;

                return strat;
            }
            else if (inThisMode == Mode.Expanded)
            {
                //need to return this strategy Button
                return this;
            }

            return null;
        }

        /// <summary>
        /// Function for loading the grid based on the buttons owned by the contaienr
        /// </summary>
        private void LoadGrid()
        {
            //get the data that we will use to populate the grid
            List<StrategyCompareChartData> data = new List<StrategyCompareChartData>();

            //get the first stratcompare button
            CompareStrategiesStrategyButton controller = _CompareStrategiesFlowLayoutPanel.Controls[0] as CompareStrategiesStrategyButton;

            // Every child of the flow panel is cast to CompareStrategiesStrategyButton here;
            // adding any other control type to that panel would throw.
            foreach (CompareStrategiesStrategyButton button in _CompareStrategiesFlowLayoutPanel.Controls)
            {
                // Order of the list follows child order in the panel, so reordering buttons by
                // drag reorders the grid data.
                data.Add(button.GridData);

            }

            //have the controller form the grid
            controller.GridData.CalibrateGrid(data, ref _DataC1FlexGrid);
        }


        /// <summary>
        /// function for getting the width of the control
        /// </summary>
        /// <returns></returns>
        private int ReWidth()
        {            
            //with of the flow layout panel
            int min = (DeviceDpi / 96) * _CompareStrategiesFlowLayoutPanel.Controls.Count * 321 + 159;

            //with of the form
            int max = Int32.MaxValue;            
            if (Parent != null)
            {
                // Keeps an 8 pixel margin (scaled by DPI) inside the parent so the container does
                // not overflow it.
                max = Parent.Width - (DeviceDpi / 96) * 8;
            }
            
            //width of the flex grid
            int gridWidth = (DeviceDpi / 96) * 22 + _MoveRightButton.Width + _MoveLeftButton.Width;
            // Grid width is the sum of displayed column widths plus both scroll buttons and 22
            // scaled pixels of chrome, clamped to the parent.
            foreach (Column col in _DataC1FlexGrid.Cols)
            {
                gridWidth += col.WidthDisplay;
            }
            gridWidth = Math.Min(gridWidth, max);
            // The button stack wins over the parent limit: with 2 buttons at 96 DPI min is 2 * 321
            // + 159 = 801, returned even if the parent allows only 600.
            return Math.Max(min, gridWidth);
        }
        #region EventHandlers

        /// <summary>
        /// event handler for when the left button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveLeftButton_Click(object sender, EventArgs e)
        {
            OnMoveLeft();
        }

        /// <summary>
        /// event handler for when the right button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveRightButton_Click(object sender, EventArgs e)
        {
            OnMoveRight();
        }

        /// <summary>
        /// event handler for when a drag is over the flow layout panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CompareStrategiesFlowLayoutPanel_DragEnter(object sender, DragEventArgs e)	
		{
            // Any drag entering the panel is accepted at first; DragOver narrows it to matching
            // strategy types.
            e.Effect = DragDropEffects.All;			
		}


        /// <summary>
        /// event handler for when a drag is dropped over the flow layout panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CompareStrategiesFlowLayoutPanel_DragDrop(object sender, DragEventArgs e)
        {
            // get the dragged control from the data
            Draggable dragEventDroppableControl = (Draggable)e.Data.GetData(e.Data.GetFormats()[0]);

            //get the FlowLayoutPanel dropped on and the one currently containing the control
            FlowLayoutPanel previousFlowLayoutPanel = (FlowLayoutPanel)sender;
            // Assumes the dragged control currently sits directly inside a FlowLayoutPanel; a
            // different parent type makes this cast throw.
            FlowLayoutPanel currentFlowLayoutPanel = (FlowLayoutPanel)dragEventDroppableControl.Parent;

            // Collapsing the dragged item yields a bare button: either the button itself or the
            // first button of a dragged container.
            CompareStrategiesStrategyButton dockableControl = dragEventDroppableControl.GetDroppableControl(Mode.Collapsed) as CompareStrategiesStrategyButton;

            dockableControl.ControlMode = CompareStrategiesStrategyButton.ButtonMode.Docked;
            dockableControl.DockParent = this;

            //get the location of the drag
            Point cp = previousFlowLayoutPanel.PointToClient(new Point(e.X, e.Y));

            //get the control at the drop point
            Control dragToControl = previousFlowLayoutPanel.GetChildAtPoint(cp);

            // Only reparent when the button comes from another panel; adding triggers
            // ControlAdded, which reloads and resizes.
            if (currentFlowLayoutPanel != previousFlowLayoutPanel)
            {
                previousFlowLayoutPanel.Controls.Add(dockableControl);
            }

            // get the index of the control that the user is currently dragging to
            int dragToControlIndex = previousFlowLayoutPanel.Controls.GetChildIndex(dragToControl, false);

            // set the index of the dragged control 
            previousFlowLayoutPanel.Controls.SetChildIndex(dockableControl, dragToControlIndex);
            // Reload after reordering so grid columns follow the new button order; SetChildIndex
            // alone raises no add event.
            LoadGrid();
            // force a refresh
            previousFlowLayoutPanel.Invalidate();
        }


        /// <summary>
        /// function for handling drag event over
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CompareStrategiesFlowLayoutPanel_DragOver(object sender, DragEventArgs e)
        {
            //make sure the strategy type is the same. there is a function in the model object 
            //for this
            CompareStrategiesStrategyButton StratButton = e.Data.GetData(e.Data.GetFormats()[0]) as CompareStrategiesStrategyButton;
            if (StratButton == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            //get the control already here
            CompareStrategiesStrategyButton CompareStrategiesStrategyButton = _CompareStrategiesFlowLayoutPanel.Controls[0] as CompareStrategiesStrategyButton;
            //make sure we are still allowed to drop
            if (StratButton.GridData.GetType() != CompareStrategiesStrategyButton.GridData.GetType())
            {
                // Blocks mixing strategies whose grid data types differ, since one controller's
                // CalibrateGrid builds the grid for all.
                e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// when a control is added, make sure to reload the flex grid and resize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CompareStrategiesFlowLayoutPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            LoadGrid();
            // A flow break after each button keeps one button per row, which the height and min
            // width assume.
            _CompareStrategiesFlowLayoutPanel.SetFlowBreak(e.Control, true);
            Width = ReWidth();
        }

        /// <summary>
        /// when a control is removed, make sure to reload the flex grid and resize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CompareStrategiesFlowLayoutPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            //if there are no more strategies, close this container.
            if (_CompareStrategiesFlowLayoutPanel.Controls.Count == 0)
            {
                // An empty container has nothing to show and LoadGrid would fail on Controls[0],
                // so it removes itself instead.
                Dispose();
                return;
            }
            LoadGrid();
            this.Width = ReWidth();
        }

        /// <summary>
        /// event handler for when the parent changes so we can resize accordingly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompareStrategiesGridContainer_ParentChanged(object sender, EventArgs e)
        {
            Width = ReWidth();
        }

        /// <summary>
        /// event handler for when the container is resized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void StrategyChartCompareForm_SizeChanged(object sender, EventArgs e)
        {
            Width = ReWidth();        
        }

        /// <summary>
        /// Signature matches EventHandler so it can be subscribed directly to events that change
        /// strategy data.
        /// </summary>
        internal void RefreshGrid(object sender, EventArgs e)
        {
            LoadGrid();
        }

        /// <summary>
        /// when the parent font is changed, we need to loop through all the controls and set the things
        /// </summary>
        /// <param name="e"></param>
        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged(e);
            // Parent is assumed non-null here, as a parent font change implies one.
            Utilities.SetFontForAllControls(this, Parent.Font);
        }
        #endregion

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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareStrategiesGridContainer));
            this._MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._MoveRightButton = new System.Windows.Forms.Button();
            this._MoveLeftButton = new System.Windows.Forms.Button();
            this._CompareStrategiesFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._DataC1FlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this._MainTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataC1FlexGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainTableLayoutPanel
            // 
            this._MainTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._MainTableLayoutPanel.AutoSize = true;
            this._MainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._MainTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._MainTableLayoutPanel.ColumnCount = 3;
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._MainTableLayoutPanel.Controls.Add(this._MoveRightButton, 2, 1);
            this._MainTableLayoutPanel.Controls.Add(this._MoveLeftButton, 0, 1);
            this._MainTableLayoutPanel.Controls.Add(this._CompareStrategiesFlowLayoutPanel, 0, 0);
            this._MainTableLayoutPanel.Controls.Add(this._DataC1FlexGrid, 1, 1);
            this._MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._MainTableLayoutPanel.Name = "_MainTableLayoutPanel";
            this._MainTableLayoutPanel.RowCount = 2;
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._MainTableLayoutPanel.Size = new System.Drawing.Size(480, 386);
            this._MainTableLayoutPanel.TabIndex = 0;
            // 
            // _MoveRightButton
            // 
            this._MoveRightButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MoveRightButton.Location = new System.Drawing.Point(463, 34);
            this._MoveRightButton.Margin = new System.Windows.Forms.Padding(0);
            this._MoveRightButton.Name = "_MoveRightButton";
            this._MoveRightButton.Size = new System.Drawing.Size(17, 352);
            this._MoveRightButton.TabIndex = 1;
            this._MoveRightButton.UseVisualStyleBackColor = true;
            // 
            // _MoveLeftButton
            // 
            this._MoveLeftButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MoveLeftButton.Location = new System.Drawing.Point(0, 34);
            this._MoveLeftButton.Margin = new System.Windows.Forms.Padding(0);
            this._MoveLeftButton.Name = "_MoveLeftButton";
            this._MoveLeftButton.Size = new System.Drawing.Size(17, 352);
            this._MoveLeftButton.TabIndex = 2;
            this._MoveLeftButton.UseVisualStyleBackColor = true;
            // 
            // _CompareStrategiesFlowLayoutPanel
            // 
            this._CompareStrategiesFlowLayoutPanel.AllowDrop = true;
            this._MainTableLayoutPanel.SetColumnSpan(this._CompareStrategiesFlowLayoutPanel, 3);
            this._CompareStrategiesFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CompareStrategiesFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._CompareStrategiesFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._CompareStrategiesFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._CompareStrategiesFlowLayoutPanel.Name = "_CompareStrategiesFlowLayoutPanel";
            this._CompareStrategiesFlowLayoutPanel.Size = new System.Drawing.Size(480, 34);
            this._CompareStrategiesFlowLayoutPanel.TabIndex = 4;
            this._CompareStrategiesFlowLayoutPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this._CompareStrategiesFlowLayoutPanel_ControlAdded);
            this._CompareStrategiesFlowLayoutPanel.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this._CompareStrategiesFlowLayoutPanel_ControlRemoved);
            this._CompareStrategiesFlowLayoutPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this._CompareStrategiesFlowLayoutPanel_DragDrop);
            this._CompareStrategiesFlowLayoutPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this._CompareStrategiesFlowLayoutPanel_DragEnter);
            this._CompareStrategiesFlowLayoutPanel.DragOver += new System.Windows.Forms.DragEventHandler(this._CompareStrategiesFlowLayoutPanel_DragOver);
            // 
            // _DataC1FlexGrid
            // 
            this._DataC1FlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this._DataC1FlexGrid.AutoResize = true;
            this._DataC1FlexGrid.ColumnInfo = resources.GetString("_DataC1FlexGrid.ColumnInfo");
            this._DataC1FlexGrid.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this._DataC1FlexGrid.ColumnPickerInfo.ShowColumnMenuItem = false;
            this._DataC1FlexGrid.ColumnPickerInfo.ShowToolButton = false;
            this._DataC1FlexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DataC1FlexGrid.Location = new System.Drawing.Point(17, 34);
            this._DataC1FlexGrid.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this._DataC1FlexGrid.Name = "_DataC1FlexGrid";
            this._DataC1FlexGrid.Rows.DefaultSize = 19;
            this._DataC1FlexGrid.Size = new System.Drawing.Size(446, 349);
            this._DataC1FlexGrid.TabIndex = 5;
            this._DataC1FlexGrid.UseCompatibleTextRendering = false;
            // 
            // CompareStrategiesGridContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._MainTableLayoutPanel);
            this.Name = "CompareStrategiesGridContainer";
            this.Size = new System.Drawing.Size(480, 389);
            this.ParentChanged += new System.EventHandler(this.CompareStrategiesGridContainer_ParentChanged);
            this._MainTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DataC1FlexGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
