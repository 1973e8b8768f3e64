/*
 * Lets a user add one scheduled maintenance record, made of a date, a surface sub-type and a
 * treatment, to every segment in a multi-edit selection, or delete a shared record from those
 * segments. LoadBindingSource fills the segment rows. PreloadMultiEditValues then builds a fresh
 * _Maintenance with defaults taken from those rows, and BindPropertyGridForEditing binds the grid
 * directly to that object, so grid edits change it in place. A change of surface sub-type rebuilds
 * the treatment choices through the PropertyChanged handler. CanEdit and IsValid gather messages
 * before Save sends the segment IDs as XML, together with the chosen values, to the update
 * procedure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Road.OM;
using static VELVATEC.Roadsoft.Road.OM.DAL;
using VELVATEC.Common.DB.DALUtils;
using Enumerable = System.Linq.Enumerable;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    internal class ScheduledMaintenance : MultiEditBase
    {
        /// <summary>
        /// Property IDs used in the grid; the values 0 to 4 match the literal IDs passed in
        /// BindPropertyGridForEditing, so FindProperty and the hyperlink handler can locate the
        /// root, treatment and delete entries.
        /// </summary>
        private enum Properties
        {
            SmTopLevel,
            SmScheduledDate,
            SmSurfaceType,
            SmTreatment,
            SmDelete
        }

        private readonly BindingSource _BindingSource = new BindingSource();

        /// <summary>
        /// Holds the values being entered; it is replaced on each preload, which is why the
        /// PropertyChanged subscription is moved along with it.
        /// </summary>
        private OM.ScheduledMaintenance _Maintenance = new OM.ScheduledMaintenance(0);

        public OM.ScheduledMaintenance Maintenance
        {
            get { return _Maintenance; }
        }

        protected override void BindPropertyGridEvents()
        {
            base.BindPropertyGridEvents();
            // Hooked here so the delete hyperlink appended by PopulateProperty_Treatment reaches
            // DeleteScheduledMaintenance; UnBindPropertyGridEvents removes the same handler.
            PropertyGrid.HyperLinkPropertyClicked += _PropertyGrid_HyperLinkPropertyClicked;
        }

        protected override void BindPropertyGridForEditing()
        {
            // ID 0 is Properties.SmTopLevel, which PopulateProperty_Treatment looks up to
            // re-append its entries under this category.
            PropertyEnumerator rootProp = PropertyGrid.AppendRootCategory(0, "Scheduled Maintenance");

            PropertyGrid.AppendProperty(rootProp, 1, "Scheduled Date", Maintenance, "ScheduledDate", "The date the treatment will be done.");
            PropertyGrid.AppendProperty(rootProp, 2, "Surface Type", Maintenance, "SurfaceSubType", "The Surface Sub-type for the segments after the treatment is done.");

            // Treatment and the delete link are built separately because their choices depend on
            // the current surface sub-type and must be rebuilt when it changes.
            PopulateProperty_Treatment();
        }

        public override bool CanEdit(out string message)
        {
            if (!base.CanEdit(out message))
                return false;
            // A project-created record for the entered date blocks editing; its text is appended
            // to any base message, separated by a newline.
            if (HasScheduledMaintenanceFromProject())
            {
                if (message.Length > 0)
                {
                    message += "\n";
                }
                message += "One or more segments in the selection already has a Scheduled Maintenance record created via the Project Builder for this date. Unable to Multi-edit";
            }

            // Any accumulated message text makes this false, including text left by the base
            // check.
            return  message.Length <= 0;
        }

        private void DeleteScheduledMaintenance()
        {
            // Lists the existing scheduled maintenance records for this session and SelectedPR;
            // the same table feeds the deletion form and the project check below.
            var scheduledMaintenances = (DataTable)Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_MultiEditSelect_ScheduledMaintenance_List", "@SessionID", SessionID, "@SelectedPR", SelectedPR);
            if (scheduledMaintenances.Rows.Count == 0)
            {
                MessageBox.Show("There is no data to delete.", "Multi-Delete Scheduled maintenance", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            using (var scheduledMaintenanceDeletionForm = new ScheduledMaintenanceDeletionForm(scheduledMaintenances))
            {
                bool cancel = false;
                scheduledMaintenanceDeletionForm.ShowDialog();
                if (scheduledMaintenanceDeletionForm.DialogResult == DialogResult.OK)
                {
                    // _ToDelete is the row picked in the form; its date, sub-type and treatment
                    // identify the record, since the delete procedure takes those three values
                    // rather than a row ID.
                    var toDelete = scheduledMaintenanceDeletionForm._ToDelete;

                    DateTime? scheduledDate = toDelete.Field<DateTime?>("ScheduledDate");
                    string surfaceSubType = toDelete.Field<string>("SurfaceSubType");
                    string treatment = toDelete.Field<string>("Treatment");

                    // Any loaded row with the same three values and a positive ProjectID belongs
                    // to a project, so the delete is refused and the loop stops at the first such
                    // row.
                    foreach (DataRow dataRow in scheduledMaintenances.Rows)
                    {
                        int? projectId = dataRow.Field<int?>("ProjectID");
                        // A null ProjectID compares as false here, so rows without a project never
                        // block the delete.
                        if (projectId > 0)
                        {
                            DateTime? dataRowScheduledDate = dataRow.Field<DateTime?>("ScheduledDate");
                            string dataRowSurfaceSubType = dataRow.Field<string>("SurfaceSubType");
                            string dataRowTreatment = dataRow.Field<string>("Treatment");

                            // Lifted DateTime? equality treats two null dates as equal.
                            if (dataRowScheduledDate == scheduledDate && dataRowSurfaceSubType == surfaceSubType && dataRowTreatment == treatment)
                            {
                                MessageBox.Show("The selected record cannot be deleted because it is assigned to a project." +Environment.NewLine
                                    + "Please remove it from the project and try again.");
                                cancel = true;
                                break;
                            }
                        }
                    }
                    if (!cancel)
                    {
                        Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_MultiEditDelete_ScheduledMaintenance",
                        "@SessionID", SessionID, "@ScheduledDate", scheduledDate, "@SurfaceSubType", surfaceSubType, "@Treatment", treatment, "@SelectedPR", SelectedPR);

                        // Raised only after the delete procedure runs, not when the user cancels
                        // or a project row blocks it.
                        OnScheduledMaintenanceDeleted();
                    }
                }
            }
        }

        /// <summary>
        /// Asks the validation procedure whether any selected segment already has a project-created
        /// record on the entered date; the time part is dropped with .Date before the call.
        /// </summary>
        public bool HasScheduledMaintenanceFromProject()
        {
            int i = 0;
            List<object> args = new List<object>();
            // Segment IDs from the loaded rows are packed into an XML string with Segments and
            // SegmentID names, the same way Save sends them.
            string strIDs = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList().CreateXmlIDString("Segments", "SegmentID");
            args.Add("@IDs");
            args.Add(strIDs);
            args.Add("@ScheduledDate");
            args.Add(_Maintenance.ScheduledDate.Date);
            // The scalar is parsed as text; a null or non-numeric result leaves i at 0, so only a
            // returned 1 counts as a match.
            int.TryParse(Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_MultiEditValidate_ScheduledMaintenance", args.ToArray()).ToSafeString(), out i);
            return i == 1;
        }

        /// <summary>
        /// Collects every failing rule into one newline-separated message instead of stopping at
        /// the first.
        /// </summary>
        public override bool IsValid(out string message)
        {
            if (!base.IsValid(out message))
                return false;

            // A null value and the lookup's UndefinedValue are both treated as not chosen.
            if (Maintenance.SurfaceSubType == null || Maintenance.SurfaceSubType == SurfaceSubtype.UndefinedValue)
            {
                if (message.Length > 0)
                {
                    message += "\n";
                }
                message += "You must select a Surface Type for the selected segments before adding a Scheduled Maintenance.";
            }
            if (Maintenance.Treatment == null || Maintenance.Treatment == OM.Treatment.UndefinedValue)
            {
                if (message.Length > 0)
                {
                    message += "\n";
                }
                message += "You must select a treatment for the selected segments before adding a Scheduled Maintenance.";
            }
            
            // The date must be after today; today's date, which is the preload default, fails, so
            // the user has to pick at least tomorrow.
            if (Maintenance.ScheduledDate <= DateTime.Now.Date)
            {
                if (message.Length > 0)
                {
                    message += "\n";
                }
                message += "Scheduled Date needs to be in the future.";
            }

            return message.Length <= 0;
        }

        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_ScheduledMaintenance");
            return _BindingSource;
        }

        /// <summary>
        /// Hides the raw code columns and relabels the description columns, which show each
        /// segment's latest scheduled maintenance.
        /// </summary>
        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);
            dataGridView.Columns["SurfaceSubType"].Visible = false;
            dataGridView.Columns["ScheduledSurfaceSubType"].Visible = false;
            dataGridView.Columns["TreatmentCode"].Visible = false;

            dataGridView.Columns["SurfaceSubTypeDescription"].HeaderText = "CurrentSurface Type";
            dataGridView.Columns["ScheduledDate"].HeaderText = "Latest SM Date";
            dataGridView.Columns["ScheduledSurfaceSubTypeDescription"].HeaderText = "Latest SM SubType";
            dataGridView.Columns["TreatmentDescription"].HeaderText = "Latest SM Treatment";
        }

        public override void PreloadMultiEditValues()
        {
            // Skipped when DataChanged is set, so a rebuild does not discard values the user has
            // already entered.
            if (!DataChanged)
            {
                //Unbind Maintenance property changed
                if (_Maintenance != null)
                {
                    // Detaches from the old object before replacing it, so it no longer raises
                    // events into this handler.
                    _Maintenance.PropertyChanged -= _Maintenance_PropertyChanged;
                }
                _Maintenance = new OM.ScheduledMaintenance(0);
                _Maintenance.ScheduledDate = DateTime.Now.Date;
                // Collects the distinct surface sub-type IDs of the selected segments; e.g. rows
                // with 5, 5 and 5 give [5] and preset sub-type 5, while rows with 5 and 7 give two
                // IDs and leave it unset.
                List <int> alist = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => int.Parse(r["SurfaceSubType"].ToString())).Distinct().ToList();

                if (alist.Count == 1)
                {
                    _Maintenance.SurfaceSubType = Lookups.SurfaceSubTypeLookup.GetByID(alist[0]);
                }
                
                // Subscribed after the defaults are set, so assigning them triggers neither the
                // treatment rebuild nor OnPropertyChanged.
                _Maintenance.PropertyChanged += _Maintenance_PropertyChanged;

                // When the grid exists, it is cleared and rebound to the new object.
                if (PropertyGrid != null)
                {
                    PropertyGrid.Clear();
                    BindPropertyGridForEditing();
                }
            }
        }

        /// <summary>
        /// Both sub-type and treatment must be set, as IsValid requires, because their ID is read
        /// directly below.
        /// </summary>
        public override bool Save()
        {
            List<object> args = new List<object>();
            string strIDs = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList().CreateXmlIDString("Segments", "SegmentID");
            args.Add("@IDs");
            args.Add(strIDs);
            args.Add("@ScheduledDate");
            args.Add(_Maintenance.ScheduledDate);

            args.Add("@SurfaceSubType");
            args.Add(_Maintenance.SurfaceSubType.ID);

            args.Add("@Treatment");
            args.Add(_Maintenance.Treatment.ID);

            Save("dbo.ROAD_MultiEditUpdate_ScheduledMaintenance", args.ToArray());

            return true;
        }

        public override void UnBindPropertyGridEvents()
        {
            base.UnBindPropertyGridEvents();
            PropertyGrid.HyperLinkPropertyClicked -= _PropertyGrid_HyperLinkPropertyClicked;
        }

        #region Event Handlers

        void _Maintenance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SurfaceSubType")
            {
                // While IsKeyHushed reports true, the handler returns early, skipping both the
                // treatment rebuild and OnPropertyChanged for this change.
                if (PropertyGrid.IsKeyHushed())
                {
                    return;
                }
           // A new sub-type can change which treatments are allowed, so the list is rebuilt.
           PopulateProperty_Treatment();
            }
            // Forwards the change, sub-type changes included, under the same property name.
            OnPropertyChanged(e.PropertyName);
        }
        
        void _PropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            // Only the delete link triggers anything; other hyperlink clicks are ignored.
            if (e.PropertyEnum.Property.Id == (int)Properties.SmDelete)
            {
                DeleteScheduledMaintenance();
            }
        }

        /// <summary>
        /// Removes any existing treatment and delete entries first, then re-appends both, so they
        /// stay in that order at the end of the root category and are not duplicated on rebuild.
        /// </summary>
        private void PopulateProperty_Treatment()
        {
            PropertyEnumerator p = PropertyGrid.FindProperty((int)Properties.SmTreatment);
            if (p.Property != null)
            {
                PropertyGrid.DeleteProperty(p);
            }

            p = PropertyGrid.FindProperty((int)Properties.SmDelete);
            if (p.Property != null)
            {
                PropertyGrid.DeleteProperty(p);
            }

            // Treatments are fetched for the surface type of the chosen sub-type, and any whose
            // name contains "New Construction" is left out.
            OM.Treatment[] treatments = OMDAL.Treatment.GetTreatmentsBySurfaceType((int)Maintenance.SurfaceSubType.SurfTypeID)
                .Where(t => !t.Name.Contains("New Construction")).ToArray();
            
            PropertyEnumerator rootProp = PropertyGrid.FindProperty((int)Properties.SmTopLevel);
            // A treatment not allowed for the new surface type is cleared, so IsValid then demands
            // a new choice.
            if (!treatments.Contains(Maintenance.Treatment))
            {
                Maintenance.Treatment = null;
            }

            // The filtered array is passed as the displayed choices for the treatment value.
            p = PropertyGrid.AppendProperty(rootProp, (int) Properties.SmTreatment, "Treatment", Maintenance, "Treatment", "The treatment that will be done.", new PropertyValueDisplayedAsAttribute(false, treatments));
            p =PropertyGrid.AppendHyperLinkProperty(rootProp, (int)Properties.SmDelete, "Delete Scheduled Maintenance...", "");

        }
        #endregion

    }
}
