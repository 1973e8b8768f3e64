/*
 * Shows, in a dockable panel, the projects whose segment records overlap the road segment
 * currently selected in the shared RoadDataManager. The constructor subscribes to the manager's
 * segment-change event, Load pulls the starting segment, and both go through the CurrentSegment
 * setter, which either reruns the grid query or clears the grid. View/Edit opens the project
 * editor for the selected row and then rereads just that project, updating its row or removing it
 * when it can no longer be read back. Dispose removes the event subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road.Forms
{
    public class ProjectViewForm : RSLDCBaseDockableForm
    {
        private RoadDataManager _DataManager;
        private Segment _CurrentSegment;
        /// <summary>
        /// Column names used to copy a reread project back into its grid row; they must match the
        /// SQL column names and aliases, because the grid's columns are generated from the query
        /// result.
        /// </summary>
        private const string FINISHDATECOL = "FinishDate";
        private const string PROJECTNUMCOL = "ProjectNum";
        private const string LOCATIONCOL = "location";
        private const string DESCRIPTIONCOL = "Description";
        private const string SURFACECOL = "Surface";
        private const string ACTIVITYCOL = "Activity";
        private const string STATUSCOL = "Status"; 
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private DataGridView _ProjectGridView;
        private Button _ViewEditButton;

        private Segment CurrentSegment
        {
            get { return _CurrentSegment; }
            set
            {
                // Setting the same segment again does nothing, so a repeated notification does not
                // rerun the query; a null segment empties the grid and disables View/Edit because
                // there is nothing to pick.
                if (value != _CurrentSegment)
                {
                    _CurrentSegment = value;
                    if (_CurrentSegment != null)
                    {
                        UpdateProjectGrid();
                    }
                    else
                    {
                        _ProjectGridView.DataSource = null;
                        _ViewEditButton.Enabled = false;
                    }
                }
            }
        }

        private void UpdateProjectGrid()
        {
            try
            {
                // Selects each project on this road (PRNo) that has any segment record overlapping
                // the current range: record BMP < current EMP and record EMP > current BMP. For a
                // current segment 1.0–2.0, a record 1.5–2.5 matches, but 2.0–3.0 does not, because
                // both comparisons are strict. DISTINCT keeps a project with several overlapping
                // records to one row, and the newest finish date comes first.
                string sSql = "SELECT DISTINCT proj.[ID], proj.FinishDate, proj.[ProjectNum], proj.[Location], subType.[Description] AS Surface, treatment.[Description] AS Activity, projStatus.[Description] AS Status\r\n" +
                "FROM [dbo].[PROJECT] proj\r\n" +
                "   INNER JOIN [dbo].[PROJ_Segment] projSeg ON projSeg.[ProjectID] = proj.[ID]\r\n" +
                "   INNER JOIN [dbo].[zlkROAD_ProjectStatus] projStatus ON projStatus.[Code] = proj.[Status]\r\n" +
                "   INNER JOIN [dbo].[ROAD_zlk_Treatment] treatment ON treatment.[ActivityID] = proj.[ActivityID]\r\n" +
                "   INNER JOIN [dbo].[ROAD_zlk_SurfaceSubType] subType ON subType.[Code] = proj.[SubTypeID]\r\n" +
                "WHERE projSeg.[PRNo]=@PRNo AND projSeg.[BMP]<@Emp AND projSeg.[EMP]>@Bmp\r\n" +
                "ORDER BY proj.FinishDate DESC, proj.ProjectNum";
                _ProjectGridView.DataSource = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sSql,
                    "@PRNo", CurrentSegment.PRNo, "@Bmp", CurrentSegment.BMP, "@Emp", CurrentSegment.EMP);
                // The ID column stays in the grid, only hidden, because ViewEditClick reads the
                // project key from it.
                _ProjectGridView.Columns["ID"].Visible = false;
                if (_ProjectGridView.Rows.Count > 0)
                {
                    _ViewEditButton.Enabled = true;
                }
                else
                {
                    _ViewEditButton.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                CommonUtils.DisplayException(Ex, this);
            }
        }

        public ProjectViewForm(RoadDataManager dataManager)
        {
            InitializeComponent();

            // Columns are built from the returned DataTable, so their names are the query's column
            // names and aliases.
            _ProjectGridView.AutoGenerateColumns = true;

            _DataManager = dataManager;
            dataManager.CurrentSegmentChanged +=
                DataManager_CurrentSegmentChanged;

            Load += Form_Load;
        }

        void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // The change event only reports later changes, so the segment already selected
                // before the form loaded is pulled here.
                CurrentSegment = _DataManager.CurrentSegment;
            }
            catch (Exception Ex)
            {
                CommonUtils.DisplayException(Ex, this);
            }
        }

        private void DataManager_CurrentSegmentChanged(
            Segment previousSegment)
        {
            // The previous segment passed by the event is not needed; the grid always follows the
            // manager's current value.
            CurrentSegment = _DataManager.CurrentSegment;
        }

        private void ViewEditClick(object sender, EventArgs e)
        {
            if (_ProjectGridView.SelectedRows.Count == 0)
            {
                return;
            }

            DataGridViewRow currentRow = _ProjectGridView.SelectedRows[0];
            // The cast requires the ID column to come back as an int.
            int projectId = (int)currentRow.Cells["ID"].Value;

            var project = new Project(projectId);

            // True means the user saved; only then is the row refreshed.
            bool save = ProjectAddEditForm.EditProject(_DataManager.ViewManager, project, false);

            if (save)
            {
                // Rereads the one project without the segment join, so an edited project stays
                // listed even if its segments no longer overlap. The inner joins still return
                // nothing when its status, activity or surface code has no lookup match.
                string sSql = "SELECT proj.[ID], proj.FinishDate, proj.[ProjectNum], proj.[Location], subType.[Description] AS Surface, treatment.[Description] AS Activity, projStatus.[Description] AS Status\r\n" +
                "FROM [dbo].[PROJECT] proj\r\n" +
                "   INNER JOIN [dbo].[zlkROAD_ProjectStatus] projStatus ON projStatus.[Code] = proj.[Status]\r\n" +
                "   INNER JOIN [dbo].[ROAD_zlk_Treatment] treatment ON treatment.[ActivityID] = proj.[ActivityID]\r\n" +
                "   INNER JOIN [dbo].[ROAD_zlk_SurfaceSubType] subType ON subType.[Code] = proj.[SubTypeID]\r\n" +
                "WHERE proj.ID=@ID";
                var modifiedRow = DAL.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, sSql, "@ID", projectId);

                if (modifiedRow != null)
                {
                    currentRow.Cells[FINISHDATECOL].Value = modifiedRow[FINISHDATECOL];
                    currentRow.Cells[PROJECTNUMCOL].Value = modifiedRow[PROJECTNUMCOL];
                    currentRow.Cells[LOCATIONCOL].Value = modifiedRow[LOCATIONCOL];
                    currentRow.Cells[SURFACECOL].Value = modifiedRow[SURFACECOL];
                    currentRow.Cells[ACTIVITYCOL].Value = modifiedRow[ACTIVITYCOL];
                    currentRow.Cells[STATUSCOL].Value = modifiedRow[STATUSCOL];
                }
                else
                {
                    // With no row read back the project is dropped from the grid, and View/Edit is
                    // turned off once the grid is empty.
                    _ProjectGridView.Rows.Remove(currentRow);
                    if (_ProjectGridView.Rows.Count == 0)
                    {
                        _ViewEditButton.Enabled = false;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unhooks from the data manager so it keeps no reference to this form and a later
            // segment change cannot call into disposed controls.
            if (disposing && _DataManager != null)
                _DataManager.CurrentSegmentChanged -= DataManager_CurrentSegmentChanged;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._ProjectGridView = new DataGridView();
            this._ViewEditButton = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this._ProjectGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._ProjectGridView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._ViewEditButton, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(800, 450);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _ProjectGridView
            // 
            this._ProjectGridView.AllowUserToAddRows = false;
            this._ProjectGridView.AllowUserToDeleteRows = false;
            this._ProjectGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this._ProjectGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ProjectGridView.Dock = DockStyle.Fill;
            this._ProjectGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            this._ProjectGridView.Location = new Point(3, 3);
            this._ProjectGridView.MultiSelect = false;
            this._ProjectGridView.Name = "_ProjectGridView";
            this._ProjectGridView.ReadOnly = true;
            this._ProjectGridView.RowHeadersVisible = false;
            this._ProjectGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._ProjectGridView.ShowEditingIcon = false;
            this._ProjectGridView.Size = new Size(794, 415);
            this._ProjectGridView.TabIndex = 0;
            // 
            // _ViewEditButton
            // 
            this._ViewEditButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._ViewEditButton.Location = new Point(722, 424);
            this._ViewEditButton.Name = "_ViewEditButton";
            this._ViewEditButton.Size = new Size(75, 23);
            this._ViewEditButton.TabIndex = 1;
            this._ViewEditButton.Text = "View/Edit";
            this._ViewEditButton.UseVisualStyleBackColor = true;
            this._ViewEditButton.Click += new EventHandler(this.ViewEditClick);
            // 
            // ProjectViewForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ProjectViewForm";
            this.Text = "Projects";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this._ProjectGridView)).EndInit();
            this.ResumeLayout(false);
        }
   }
}
