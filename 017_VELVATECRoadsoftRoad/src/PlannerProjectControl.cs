/*
 * Shows one planner project as a small rounded tile with its sort order, its lane-mile total or
 * budget, its map color, and a button to create or edit a linked road project. The tile subscribes
 * to a PlannerDataManager and highlights itself whenever its project is the manager's current
 * project. Each user action first makes this project current through SetAsCurrentProject and then
 * hands the work to the data manager. DataManager must be assigned before Project, because the
 * Project setter reads DataManager.CurrentProject and DataManager.CurrentPlan.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using static VELVATEC.Roadsoft.Road.OM.Strategy.Planner;
using Project = VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Project;
using Segment = VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Segment;

namespace VELVATEC.Roadsoft.Road
{
    public class PlannerProjectControl : UserControl
    {

        #region Constructor
        public PlannerProjectControl()
        {
            InitializeComponent();

            // The button starts with the accept image, and the Project setter removes it when the
            // project has no linked road project.
            _CreateProjectButton.Image = Shared.Properties.Resources.accept;

            _CD = new ColorDialog();
            // Fill color for the table panel while this tile's project is current; at other times
            // the panel uses SystemColors.Control.
            _SelectedBackColor = Color.FromArgb(131, 147, 154);

            Utilities.SetFontForAllControls(this);
        }

        #endregion

        #region Fields
        /// <summary>
        /// A single dialog instance is reused for every color pick made from this tile.
        /// </summary>
        private readonly ColorDialog _CD;
        private Color _SelectedColor;
        private Color _SelectedBackColor;
        private Project _Project;
        private PlannerDataManager _DataManager;

        private IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private Label _SelectedLaneMilesLabel;
        private Button _ColorButton;
        private Button _CreateProjectButton;
        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripMenuItem _DeleteToolStripMenuItem;
        private ToolTip _ToolTip;
        private ToolStripMenuItem _PrintProjectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private Label _SortOrderLabel;

        #endregion

        #region Events
        public event EventHandler SelectedColorChanged;

        #endregion

        #region PropertyProtocol
        /// <summary>
        /// The setter detaches all three handlers from the old manager before it attaches them to
        /// the new one, so the tile never reacts to a manager it no longer shows. Assigning null,
        /// as Dispose does, only detaches them.
        /// </summary>
        public PlannerDataManager DataManager
        {
            [DebuggerStepThrough]
            get { return _DataManager; }
            set
            {
                if (_DataManager != value)
                {
                    if (_DataManager != null)
                    {
                        _DataManager.CurrentProjectChanged -= _DataManager_CurrentProjectChanged;
                        _DataManager.SelectionChanged -= _DataManager_SelectionChanged;
                        _DataManager.UserSettings.DisplayChanged -= StrategyModuleSettings_DisplayChanged;
                    }

                    _DataManager = value;

                    if (_DataManager != null)
                    {
                        _DataManager.CurrentProjectChanged += _DataManager_CurrentProjectChanged;
                        _DataManager.SelectionChanged += _DataManager_SelectionChanged;
                        _DataManager.UserSettings.DisplayChanged += StrategyModuleSettings_DisplayChanged;
                    }
                }
            }
        }

        /// <summary>
        /// The setter needs a non-null DataManager and a non-null value, because it reads both
        /// without checks. A RoadProjectID above zero marks a linked project; for example, 0 or -1
        /// gives "Create Proj." with no image.
        /// </summary>
        public Project Project
        {
            [DebuggerStepThrough]
            get { return _Project; }
            set
            {
                if (_Project != value)
                {
                    _Project = value;

                    SetLabelText();

                    if (DataManager.CurrentProject == _Project)
                        _TableLayoutPanel.BackColor = _SelectedBackColor;
                    else
                        _TableLayoutPanel.BackColor = SystemColors.Control;

                    // This writes the ARGB value back into _Project.Color and raises
                    // SelectedColorChanged only if the color differs from the previous project's
                    // color.
                    SelectedColor = Color.FromArgb(_Project.Color);

                    if (_Project.RoadProjectID > 0)
                    {
                        _CreateProjectButton.Text = "Edit Proj.";
                        _CreateProjectButton.Image = Shared.Properties.Resources.accept;
                    }
                    else
                    {
                        _CreateProjectButton.Text = "Create Proj.";
                        _CreateProjectButton.Image = null;
                    }

                }
            }
        }

        /// <summary>
        /// The setter acts only on a real change. It tints the button, uses black text when
        /// PerceivedBrightness is above 130 and white text otherwise, stores the ARGB value in the
        /// project, and then raises SelectedColorChanged.
        /// </summary>
        [Category("Appearance")]
        [Description("The color of the segments.")]
        public Color SelectedColor
        {
            [DebuggerStepThrough]
            get { return _SelectedColor; }
            set
            {
                if (_SelectedColor != value)
                {
                    _SelectedColor = value;
                    _ColorButton.BackColor = value;
                    _ColorButton.ForeColor = PlannerDataManager.PerceivedBrightness(_SelectedColor) > 130 ? Color.Black : Color.White;
                    _Project.Color = value.ToArgb();

                    OnSelectedColorChanged();
                }
            }
        }

        #endregion

        #region Overrides
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The rounded region is built from the current ClientRectangle, so it must be rebuilt
            // on every resize or the clipping would keep the old size.
            Region = PlannerDataManager.GetRoundedRectagle(ClientRectangle, 10);
            Invalidate();
        }

        #endregion

        #region Methods
        /// <summary>
        /// The budget is CostPerLaneMile times the total lane miles; for example, 2.5 miles at
        /// 40000 per mile gives 100000, formatted as currency with no decimals in the current
        /// culture. PlannerDisplayBudget decides which of the two values goes in the label and
        /// which goes in the tooltip.
        /// </summary>
        private void SetLabelText()
        {
            decimal sum = 0;

            // A null or empty segment list leaves the sum at 0, so the label shows 0.000 and the
            // budget is zero.
            if (_Project != null && _Project.Segments != null && _Project.Segments.Count > 0)
            {
                sum = _Project.Segments.Sum(x => x.LaneMiles);
            }

            string suffix = " Lane Mi.";

            decimal budget = DataManager.CurrentPlan.CostPerLaneMile * sum;

            if (!DataManager.UserSettings.PlannerDisplayBudget)
            {
                _SelectedLaneMilesLabel.Text = sum.ToString("0.000") + suffix;
                _ToolTip.SetToolTip(_SelectedLaneMilesLabel, string.Format("{0:C0}", budget));
            }
            else
            {
                _SelectedLaneMilesLabel.Text = string.Format("{0:C0}", budget);
                _ToolTip.SetToolTip(_SelectedLaneMilesLabel, sum.ToString("0.000") + suffix);
            }

            _SortOrderLabel.Text = "#" + _Project.SortOrder;
        }

        /// <summary>
        /// Every button and mouse action calls this first, and the assignment runs inside a
        /// HushHelper scope keyed on this control type.
        /// </summary>
        private void SetAsCurrentProject()
        {
            using (new HushHelper(typeof(PlannerProjectControl)))
            {
                _DataManager.CurrentProject = _Project;
            }
        }

        #endregion

        #region Events

        private void OnSelectedColorChanged()
        {
            // Copying the event into a local keeps the invoke valid even if the last handler
            // unsubscribes between the check and the call.
            var eh = SelectedColorChanged;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        private void ColorButton_Click(object sender, EventArgs e)
        {
            try
            {
                SetAsCurrentProject();
                _CD.Color = _SelectedColor;
                _CD.FullOpen = true;

                // Cancel keeps the old color and skips ChangeColor; any other result applies the
                // picked color.
                if (_CD.ShowDialog(ParentForm) == DialogResult.Cancel)
                    return;

                SelectedColor = _CD.Color;

                // ChangeColor runs after SelectedColor has already stored the new ARGB value in
                // the project.
                _DataManager.ChangeColor();
            }
            catch (Exception exception)
            {
                exception.DisplayException(ParentForm);
            }
        }

        private void _CreateProjectButton_Click(object sender, EventArgs e)
        {
            try
            {
                SetAsCurrentProject();

                // For a linked project, the code first opens the editor and then checks whether
                // any road project still carries the linked ID. If none does, the planner project
                // is deleted from storage, dropped from the manager and the planner list, unlinked
                // with -1, and the button goes back to create mode.
                if (_Project.RoadProjectID > 0)
                {
                    _DataManager.EditLinkedProject();

                    if (OM.Project.GetProjects().ToList().Count(project => project.ID == _Project.RoadProjectID) == 0)
                    {
                        OM.Strategy.Planner.Delete_PlannerProject(_Project);
                        _DataManager.DeleteProject(_Project);

                        _DataManager.Planner.Projects.Remove(_Project);

                        _Project.RoadProjectID = -1;

                        _CreateProjectButton.Text = "Create Proj.";
                        _CreateProjectButton.Image = null;
                    }
                }
                else
                {
                    // The button switches to edit mode only when AddProjectLink reports success.
                    if ( _DataManager.AddProjectLink() )
                    {
                        _CreateProjectButton.Text = "Edit Proj.";
                        _CreateProjectButton.Image = Shared.Properties.Resources.accept;
                    }
                }
            }
            catch (Exception exception)
            {
                exception.DisplayException(ParentForm);
            }
        }

        private void _TableLayoutPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button makes this project current, but only the right button opens the
            // menu. Delete is disabled while the manager holds one project or fewer, so the last
            // one cannot be removed from here.
            SetAsCurrentProject();
            if (e.Button == MouseButtons.Right)
            {
                _ContextMenuStrip.Show(Cursor.Position);
                if (_DataManager.CurrentProjects.Count <= 1)
                    _DeleteToolStripMenuItem.Enabled = false;
                else
                    _DeleteToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// The sort order is refreshed on every selection change, but the totals are recomputed
        /// only on the tile whose project is current.
        /// </summary>
        private void _DataManager_SelectionChanged(object sender, EventArgs e)
        {
            _SortOrderLabel.Text = "#" + _Project.SortOrder.ToString();

            if (DataManager.CurrentProject == _Project && DataManager.CurrentProject != null && DataManager.CurrentProject.Segments != null)
            {
                SetLabelText();
            }
        }

        private void _DataManager_CurrentProjectChanged(object sender, EventArgs e)
        {
            // Every tile receives this event and decides its own highlight, so exactly the current
            // project's tile uses the selected back color.
            _SortOrderLabel.Text = "#" + _Project.SortOrder.ToString();

            if (DataManager.CurrentProject == _Project)
                _TableLayoutPanel.BackColor = _SelectedBackColor;
            else
                _TableLayoutPanel.BackColor = SystemColors.Control;
        }

        private void _DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The user is asked to confirm only when the project has segments; an empty project is
            // deleted at once.
            if (_Project.Segments.Count > 0)
            {
                if (MessageBox.Show(this, "Are you sure you want to delete the project plan?", "Delete Project Plan?",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }

            _DataManager.DeleteProject(_Project);
        }

        private void _PrintProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Printing is refused for a project with no segments, and the print request goes
            // through the data manager.
            if (_Project.Segments.Count == 0)
            {
                MessageBox.Show(this, "The project plan does not contain any selected segments.", "Project Plan Segments Not Found",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            _DataManager.OnPrintProjectRequest();
        }

        private void StrategyModuleSettings_DisplayChanged(object sender, EventArgs e)
        {
            // Toggling the budget display swaps the label and tooltip texts on every tile.
            SetLabelText();
        }

        private void _UndoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Not coded yet.", "Not Coded", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region Override

        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged(e);
            // The parent's font is pushed down to all child controls so the tile matches its
            // container.
            Utilities.SetFontForAllControls(this, Parent.Font);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing DataManager detaches the event handlers, so the manager stops calling
                // into a disposed tile.
                DataManager = null;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The sort and lane-mile labels sit on the top row, and the two buttons span the rows
        /// below. MouseDown is wired on both the panel and the lane-mile label, so a right-click on
        /// either one opens the menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SortOrderLabel = new System.Windows.Forms.Label();
            this._SelectedLaneMilesLabel = new System.Windows.Forms.Label();
            this._ColorButton = new System.Windows.Forms.Button();
            this._CreateProjectButton = new System.Windows.Forms.Button();
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._PrintProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            this._ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._TableLayoutPanel.ColumnCount = 6;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this._TableLayoutPanel.Controls.Add(this._SortOrderLabel, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SelectedLaneMilesLabel, 2, 0);
            this._TableLayoutPanel.Controls.Add(this._ColorButton, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._CreateProjectButton, 3, 1);
            this._TableLayoutPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(159, 74);
            this._TableLayoutPanel.TabIndex = 2;
            this._TableLayoutPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._TableLayoutPanel_MouseDown);
            // 
            // _SortOrderLabel
            // 
            this._SortOrderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._SortOrderLabel.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._SortOrderLabel, 2);
            this._SortOrderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SortOrderLabel.ForeColor = System.Drawing.Color.Blue;
            this._SortOrderLabel.Location = new System.Drawing.Point(2, 5);
            this._SortOrderLabel.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this._SortOrderLabel.Name = "_SortOrderLabel";
            this._SortOrderLabel.Size = new System.Drawing.Size(28, 15);
            this._SortOrderLabel.TabIndex = 3;
            this._SortOrderLabel.Text = "#99";
            this._SortOrderLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._ToolTip.SetToolTip(this._SortOrderLabel, "9,999 Budget");
            // 
            // _SelectedLaneMilesLabel
            // 
            this._SelectedLaneMilesLabel.AutoEllipsis = true;
            this._TableLayoutPanel.SetColumnSpan(this._SelectedLaneMilesLabel, 4);
            this._SelectedLaneMilesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedLaneMilesLabel.Location = new System.Drawing.Point(31, 3);
            this._SelectedLaneMilesLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this._SelectedLaneMilesLabel.Name = "_SelectedLaneMilesLabel";
            this._SelectedLaneMilesLabel.Size = new System.Drawing.Size(125, 17);
            this._SelectedLaneMilesLabel.TabIndex = 0;
            this._SelectedLaneMilesLabel.Text = "22.345 Lane Mi.";
            this._SelectedLaneMilesLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._ToolTip.SetToolTip(this._SelectedLaneMilesLabel, "9,999 Budget");
            this._SelectedLaneMilesLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._TableLayoutPanel_MouseDown);
            // 
            // _ColorButton
            // 
            this._ColorButton.AutoSize = true;
            this._ColorButton.BackColor = System.Drawing.Color.Yellow;
            this._TableLayoutPanel.SetColumnSpan(this._ColorButton, 3);
            this._ColorButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ColorButton.FlatAppearance.BorderSize = 0;
            this._ColorButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ColorButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ColorButton.Location = new System.Drawing.Point(3, 23);
            this._ColorButton.Name = "_ColorButton";
            this._TableLayoutPanel.SetRowSpan(this._ColorButton, 2);
            this._ColorButton.Size = new System.Drawing.Size(73, 48);
            this._ColorButton.TabIndex = 1;
            this._ColorButton.Text = "Edit Color";
            this._ToolTip.SetToolTip(this._ColorButton, "Choose a map color for the project plan.");
            this._ColorButton.UseVisualStyleBackColor = false;
            this._ColorButton.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // _CreateProjectButton
            // 
            this._CreateProjectButton.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._CreateProjectButton, 3);
            this._CreateProjectButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CreateProjectButton.FlatAppearance.BorderSize = 0;
            this._CreateProjectButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CreateProjectButton.Location = new System.Drawing.Point(82, 23);
            this._CreateProjectButton.Name = "_CreateProjectButton";
            this._TableLayoutPanel.SetRowSpan(this._CreateProjectButton, 2);
            this._CreateProjectButton.Size = new System.Drawing.Size(74, 48);
            this._CreateProjectButton.TabIndex = 2;
            this._CreateProjectButton.Text = "Edit Project";
            this._CreateProjectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._ToolTip.SetToolTip(this._CreateProjectButton, "Create or Edit a linked Roadsoft Project.");
            this._CreateProjectButton.UseVisualStyleBackColor = true;
            this._CreateProjectButton.Click += new System.EventHandler(this._CreateProjectButton_Click);
            // 
            // _ContextMenuStrip
            // 
            this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PrintProjectToolStripMenuItem,
            this.toolStripSeparator1,
            this._DeleteToolStripMenuItem});
            this._ContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._ContextMenuStrip.Size = new System.Drawing.Size(166, 54);
            // 
            // _PrintProjectToolStripMenuItem
            // 
            this._PrintProjectToolStripMenuItem.Name = "_PrintProjectToolStripMenuItem";
            this._PrintProjectToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this._PrintProjectToolStripMenuItem.Text = "Print Plan Project";
            this._PrintProjectToolStripMenuItem.Click += new System.EventHandler(this._PrintProjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(162, 6);
            // 
            // _DeleteToolStripMenuItem
            // 
            this._DeleteToolStripMenuItem.Name = "_DeleteToolStripMenuItem";
            this._DeleteToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this._DeleteToolStripMenuItem.Text = "Delete Item";
            this._DeleteToolStripMenuItem.ToolTipText = "Delete this plan project from list";
            this._DeleteToolStripMenuItem.Click += new System.EventHandler(this._DeleteToolStripMenuItem_Click);
            // 
            // PlannerProjectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._TableLayoutPanel);
            this.Name = "PlannerProjectControl";
            this.Size = new System.Drawing.Size(159, 74);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
