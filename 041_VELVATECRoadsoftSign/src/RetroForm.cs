/*
 * Shows and edits the retroreflectivity management record of the sign currently selected in a
 * SignDataManager, as a docked form built around a SmartPropertyGrid. On each sign selection
 * change it copies the current sign and calls PopulateData, which rebuilds the grid from a
 * SignRetro made from that sign. The handler then enables or disables editing by the read-only
 * flag and the sign's archive state. Hyperlink rows and button rows in the grid carry negative
 * PropertyIDs values; the click handlers switch on these to open assessment or group dialogs,
 * insert or delete rows through direct SQL, and rebuild the grid. _SignRetro stays in an open edit
 * session between rebuilds: Save ends and reopens it, Undo cancels it, and each PopulateData that
 * finds a record starts a fresh one.
 */
using System;
using System.Linq;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Entity.Storage.TSQL;
using System.Data.SqlClient;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Dockable form built on the shared base; the TabText set in InitializeComponent supplies its
    /// tab caption.
    /// </summary>
    internal class RetroForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm
    {
        /// <summary>
        /// Source of the selected sign and support; the form subscribes to its SignSelectionChanged
        /// event in the constructor and unsubscribes in Dispose.
        /// </summary>
        private SignDataManager _SignDataManager;

        /// <summary>
        /// Record being edited in the grid. It is replaced only when PopulateData finds a record
        /// (RetroID &gt; 0) and is left in an edit session so that Save and Undo can commit or roll
        /// back grid changes.
        /// </summary>
        private VELVATEC.Roadsoft.Sign.PCL.OM.SignRetro _SignRetro;

        /// <summary>
        /// Measurements loaded by the last PopulateData; the Edit Measurement link looks up its
        /// measurement here by the ID stored in the link's Tag.
        /// </summary>
        private System.Collections.Generic.IEnumerable<VELVATEC.Roadsoft.Sign.PCL.OM.RetroMeasurement> _RetroMeasurements;

        /// <summary>
        /// Sign captured on the last selection change; PopulateData builds each SignRetro from its
        /// fields, and the insert and delete paths use its ID to rebuild.
        /// </summary>
        private VELVATEC.Roadsoft.Sign.PCL.OM.SignDetails _SignDetails;

        /// <summary>
        /// Support ID captured on selection; used only as the SupportID value when a new SIGN_Retro
        /// row is inserted.
        /// </summary>
        private int _SupportID;

        /// <summary>
        /// When true, the selection handler keeps the grid and buttons disabled for every sign,
        /// overriding the enabling that PopulateData does.
        /// </summary>
        private bool _ReadOnly;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.Button _UndoButton;

        /// <summary>
        /// The grid style and the two grid event hooks are set here, while InitializeComponent
        /// hooks the hyperlink and mouse-enter events. Until the first selection change the grid is
        /// empty, and in read-only mode it starts disabled.
        /// </summary>
        public RetroForm(SignDataManager signDataManager, bool readOnly) : base()
        {
            InitializeComponent();
            _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.disk;
            _UndoButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.undo_green;

            _SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _SignDataManager = signDataManager;

            _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
            _SmartPropertyGrid.PropertyButtonClicked += _SmartPropertyGrid_PropertyButtonClicked;

            _SignDataManager.SignSelectionChanged += _SignDataManager_SignSelectionChanged;

            _ReadOnly = readOnly;
            if (readOnly)
            {
                _SmartPropertyGrid.Enabled = false;
                _SaveButton.Enabled = false;
                _UndoButton.Enabled = false;
            }
       }

        /// <summary>
        /// Runs whenever the manager's selection changes. If either the sign or the support is
        /// missing, it clears the grid and disables editing. Otherwise it stores the sign, rebuilds
        /// the grid and records the support ID.
        /// </summary>
        void _SignDataManager_SignSelectionChanged(object sender, EventArgs e)
        {
            if ((_SignDataManager.CurrentSign == null) || (_SignDataManager.CurrentSupport == null))
            {
                _SmartPropertyGrid.Enabled = false;
                _SaveButton.Enabled = false;
                _UndoButton.Enabled = false;

                _SmartPropertyGrid.Clear();
            }
            else
            {
                _SignDetails = _SignDataManager.CurrentSign;
                PopulateData(_SignDataManager.CurrentSign.ID);

                _SupportID = _SignDataManager.CurrentSupport.ID;

                // This check must come after PopulateData, because PopulateData enables Save and
                // Undo whenever a record exists; here they are turned off again for read-only mode
                // or an archived sign.
                if (_ReadOnly || _SignDetails.ArchiveInd)
                {
                    _SmartPropertyGrid.Enabled = false;
                    _SaveButton.Enabled = false;
                    _UndoButton.Enabled = false;
                }
                else
                {
                    _SmartPropertyGrid.Enabled = true;
                    _SaveButton.Enabled = true;
                    _UndoButton.Enabled = true;
                }
            }
            return;
        }

        /// <summary>
        /// Labels the in-place button shown on button-feel rows (Control Group and Blanket Group)
        /// with the text "Edit".
        /// </summary>
        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            if (e.InPlaceCtrl is PropInPlaceButton)
                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
        }

        /// <summary>
        /// Handles the Edit buttons on the Control Group and Blanket Group rows, whose property Ids
        /// are EditControl and EditBlanket. A chosen group is assigned, the matching Use flag is
        /// set from the group's ID, the record is committed with Save and the grid is rebuilt.
        /// </summary>
        void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            switch (e.PropertyEnum.Property.Id)
            {
                case (int)PropertyIDs.EditControl:
                    using (RetroControlGroupListForm _ControlForm =
                        new RetroControlGroupListForm(_SignRetro.ControlGroup))
                    {
                        // Nothing changes if the dialog is cancelled or returns no group.
                        if ((_ControlForm.ShowDialog(this) == DialogResult.OK) &&
                            (_ControlForm.ControlGroup != null))
                        {
                            _SignRetro.ControlGroup = _ControlForm.ControlGroup;

                            // A group ID above zero turns the method on, and any other ID turns it
                            // off; for example, picking a group with ID 0 sets UseControlGroup to
                            // false.
                            if (_SignRetro.ControlGroup.ID > 0)
                                _SignRetro.UseControlGroup = true;
                            else
                                _SignRetro.UseControlGroup = false;

                            Save();
                            PopulateData(_SignRetro.ID);
                        }
                    }
                    break;
                case (int)PropertyIDs.EditBlanket:
                    using (RetroBlanketGroupListForm _BlanketForm =
                        new RetroBlanketGroupListForm(_SignRetro.BlanketGroup))
                    {
                        if ((_BlanketForm.ShowDialog(this) == DialogResult.OK) &&
                            (_BlanketForm.BlanketGroup != null))
                        {
                            _SignRetro.BlanketGroup = _BlanketForm.BlanketGroup;

                            // Same rule as the control group: BlanketGroup.ID 5 sets
                            // UseBlanketGroup to true, and ID 0 sets it to false.
                            if (_SignRetro.BlanketGroup.ID > 0)
                                _SignRetro.UseBlanketGroup = true;
                            else
                                _SignRetro.UseBlanketGroup = false;

                            Save();
                            PopulateData(_SignRetro.ID);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Recomputes the label column width whenever the mouse enters the form.
        /// </summary>
        private void RetroForm_MouseEnter(object sender, EventArgs e)
        {
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Does the same when the mouse enters the grid itself.
        /// </summary>
        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Ids given to hyperlink and button rows. They are negative, while the data rows that
        /// PopulateData appends take record IDs as their Id; the click handlers switch on these
        /// values.
        /// </summary>
        private enum PropertyIDs //:int
        {
            AddManagement = -1,
            EditVisual = -2,
            EditMeasurement = -3,
            AddVisual = -4,
            AddMeasurement = -5,
            EditControl = -6,
            EditBlanket = -7,
            AddControl = -8,
            AddBlanket = -9,
            DeleteMeasurement = -10,
            DeleteVisual = -11
        }

        /// <summary>
        /// Dispatches clicks on hyperlink rows by their property Id. The add paths check the dialog
        /// result, set the matching Use flag, commit with EndEdit and rebuild the grid.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            // Rows without a Tag leave this at 0. PopulateData sets a Tag only on the
            // per-measurement Edit and Delete links, where it holds the measurement ID.
            int selectedMeasurementID = 0;

            if (e.PropertyEnum.Property.Tag != null)
                selectedMeasurementID = (int)e.PropertyEnum.Property.Tag;

            switch (e.PropertyEnum.Property.Id)
            {
                case (int)PropertyIDs.AddManagement:
                    AddNewManagement();
                    break;
                case (int)PropertyIDs.AddVisual:
                    using (RetroAssessmentForm _AssessmentForm =
                        new RetroAssessmentForm(RetroAssessmentFormLoad.VisualAdd, _SignRetro))
                    {
                        if (_AssessmentForm.ShowDialog(this) == DialogResult.OK)
                        {
                            //set the sign to use visual
                            _SignRetro.UseVisual = true;
                            // Commits the dialog's changes together with the Use flag before the
                            // rebuild, which starts a new edit session.
                            _SignRetro.EndEdit();
                           
                            PopulateData(_SignRetro.ID);
                        }
                    }
                    break;
                case (int)PropertyIDs.EditVisual:
                    // The visual edit dialog opens on LastVisual; its result is not checked and
                    // the grid is not rebuilt here.
                    using (RetroAssessmentForm _AssessmentForm =
                        new RetroAssessmentForm(RetroAssessmentFormLoad.VisualEdit, _SignRetro, _SignRetro.LastVisual))
                    {
                        _AssessmentForm.ShowDialog(this);
                    }
                    break;
                case (int)PropertyIDs.AddMeasurement:
                    // Stops before the dialog opens when the colours or ASTM types needed for a
                    // measurement are missing; IsRequiredDataFound shows the message.
                    if (!IsRequiredDataFound())
                        return;
                    using (RetroAssessmentForm _AssessmentForm =
                        new RetroAssessmentForm(RetroAssessmentFormLoad.MeasurementAdd, _SignRetro))
                    {
                        if (_AssessmentForm.ShowDialog(this) == DialogResult.OK)
                        {
                            //set the sign to use measurement
                            _SignRetro.UseMeasurement = true;
                            _SignRetro.EndEdit();

                            PopulateData(_SignRetro.ID);
                        }
                    }
                    break;
                case (int)PropertyIDs.EditMeasurement:
                    // Takes the first measurement whose ID matches the link's Tag. The list is the
                    // one loaded by the last PopulateData.
                    RetroMeasurement _measurement = _RetroMeasurements.Where(x => x.ID == selectedMeasurementID).ElementAt(0);
                    using (RetroAssessmentForm _AssessmentForm =
                        new RetroAssessmentForm(RetroAssessmentFormLoad.MeasurementEdit, _SignRetro, _measurement))
                    {
                        if (_AssessmentForm.ShowDialog(this) == DialogResult.OK)
                        {
                            //set the sign to use measurement
                            _SignRetro.UseMeasurement = true;
                            // Commits the edit and reloads so the grid shows the new values.
                            _SignRetro.EndEdit();

                            PopulateData(_SignRetro.ID);
                        }
                    }
                    break;
                case (int)PropertyIDs.DeleteMeasurement:
                    // Asks for confirmation, then deletes and rebuilds the grid.
                    DeleteMeasurementData(selectedMeasurementID);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Commits the grid edits and rebuilds the grid, which starts a new edit session on a fresh
        /// SignRetro.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            Save();
            PopulateData(_SignRetro.ID);
        }

        /// <summary>
        /// Rolls back edits made since the last BeginEdit, which is either the rebuild or the last
        /// Save, then rebuilds the grid.
        /// </summary>
        private void _UndoButton_Click(object sender, EventArgs e)
        {
            _SignRetro.CancelEdit();
            PopulateData(_SignRetro.ID);
        }

        /// <summary>
        /// Creates the management record for the selected sign by inserting a SIGN_Retro row with
        /// the sign ID, the support ID saved at selection and the sign's install date. It then
        /// rebuilds the grid so the new row can appear in place of the "No RetroReflectivity
        /// Management Found" link.
        /// </summary>
        private void AddNewManagement()
        {
            // Opens its own connection from the global user connection info; this cast expects SQL
            // Server connection info.
            using (SqlConnection con = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {   
                con.Open();
               
                using (SqlCommand cmd = con.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandText = "INSERT INTO SIGN_Retro (SignID, SupportID, DateInstalled) " +
                                    "VALUES (@SignID, @SupportID, @DateInstalled) ";
                    cmd.Parameters.AddWithValue("@SignID", _SignDetails.ID);
                    cmd.Parameters.AddWithValue("@SupportID", _SupportID);
                    // The install date is sent as a typed date value, so no text conversion is needed.
                    cmd.Parameters.AddWithValue("@DateInstalled", (object)_SignDetails.DateInstalled ?? DBNull.Value);
                    cmd.ExecuteNonQuery();
                }
                con.Close();
            }
            PopulateData(_SignDetails.ID);
        }

        /// <summary>
        /// Deletes one SIGN_RetroMeasurement row by ID after the user answers Yes; any other answer
        /// returns without touching the database or the grid.
        /// </summary>
        private void DeleteMeasurementData(int RetroMeasurementID)
        {
            if (DialogResult.Yes != MessageBox.Show("Delete Retro Measurement?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                return;
            using (SqlConnection con = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                con.Open();
                using (SqlCommand cmd = con.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandText = "DELETE FROM SIGN_RetroMeasurement WHERE ID = @ID";
                    cmd.Parameters.AddWithValue("@ID", RetroMeasurementID);
                    cmd.ExecuteNonQuery();
                }
                con.Close();
            }
            // Rebuilding reloads _RetroMeasurements, so the deleted measurement's sub-category and
            // links disappear.
            PopulateData(_SignDetails.ID);
        }

        /// <summary>
        /// Makes every row under the given property read-only. Setting
        /// RestrictedToThisLevelAndUnder keeps the enumerator inside that subtree, and RightBound
        /// marks its end. The parent row itself is not changed, so it keeps its button feel.
        /// </summary>
        private void DisableSmartPropertyGridChildren (PropertyEnumerator catEnum, VisualHint.SmartPropertyGrid.PropertyGrid grid)
        {
            PropertyEnumerator item = catEnum.Children;
            item.RestrictedToThisLevelAndUnder = true;
            while (item != item.RightBound)
            {
                item.SetPropertyReadOnly();

                item.MoveNext();
            }
        }

        /// <summary>
        /// Checks that a measurement can be rated: background and legend colours must be defined
        /// and the ASTM sheeting types in range. It shows a message and returns false on the first
        /// failed check.
        /// </summary>
        private bool IsRequiredDataFound()
        {
            if (_SignRetro.BackgroundColor == BackgroundColor.NotApplicable)
            {
                MessageBox.Show(this, "No background color is defined for MUTCD: " + _SignRetro.MUTCDCode, "Background Color Required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // The legend colour is compared with BackgroundColor.NotApplicable cast to
            // LegendColor, that is, with the same numeric value in the LegendColor enum.
            if (_SignRetro.LegendColor == (LegendColor)BackgroundColor.NotApplicable)
            {
                MessageBox.Show(this, "No legend color is defined for MUTCD: " + _SignRetro.MUTCDCode, "Legend Color Required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // A type ID passes only if it is not 0 and not above 12; for example, ID 9 passes,
            // while 0 and 13 each show the message.
            if (0 == _SignRetro.BackgroundRetroType.ID || 12 < _SignRetro.BackgroundRetroType.ID)
            {
                MessageBox.Show(this, "A valid Background ASTM type must be defined in order to determine minimum retroreflectivity",
                                "Background ASTM type required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // The legend type is checked only when the legend colour is not
            // LegendColor.NotApplicable.
            if (_SignRetro.LegendColor != LegendColor.NotApplicable)
            {
                if (0 == _SignRetro.LegendRetroType.ID || 12 < _SignRetro.LegendRetroType.ID)
                {
                    MessageBox.Show(this, "A valid Legend ASTM type must be defined in order to determine minimum retroreflectivity",
                                    "Legend ASTM type required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clears the grid and builds a new SignRetro from the fields of _SignDetails. The signID
        /// argument is used only as the Id of the data rows, not to load the record. If the record
        /// has a RetroID above zero, the method shows one category per management method and
        /// collapses each category whose Use flag is false. Otherwise it shows a single link for
        /// adding management.
        /// </summary>
        public void PopulateData(int signID)
        {
            _SmartPropertyGrid.Clear();

            PCL.OM.SignRetro signRetro = new PCL.OM.SignRetro(_SignDetails.SupportID, _SignDetails.ID, 
                                                  _SignDetails.MUTCDCode, _SignDetails.Description,
                                                  _SignDetails.Image, _SignDetails.Type, _SignDetails.FunctionalCategory,
                                                  _SignDetails.BackgroundColor, _SignDetails.LegendColor, _SignDetails.AuxColor1, _SignDetails.AuxColor2,
                                                  _SignDetails.BoldSymbol, _SignDetails.SheetShape,
                                                  _SignDetails.ArchiveInd, _SignDetails.ArchiveDate
                                              );

            if (signRetro.RetroID > 0)
            {
                _SignRetro = signRetro;
                // Opens the edit session that Save ends and reopens and that Undo cancels.
                _SignRetro.BeginEdit();

                PropertyEnumerator managementCatEnum = _SmartPropertyGrid.AppendRootCategory(0, "Current Sign Material");
                PropertyEnumerator signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Sheeting Install Date", _SignRetro, "DateInstalled", "Date sign Sheeting was installed.");
                // The install date is shown but cannot be edited here; the replacement year on the
                // next row can.
                signEnum.SetPropertyReadOnly();

                signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Replacement Year", _SignRetro, "UserReplaceYear", "Date sign Sheeting to replace.");

                // Visual Assessment
                managementCatEnum = _SmartPropertyGrid.AppendRootCategory(0, "Visual Assessment");
                // Use-flag rows follow the same pattern: a checkbox feel and look with the values
                // shown as Yes and No.
                signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Use Visual", _SignRetro, "UseVisual", "Nighttime inspection with age 60+ inspector in an SUV or pickup truck.");
                signEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                signEnum.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                signEnum.Property.Value.ResetDisplayedValues("Yes", "No");

                // The Last Visual sub-category, with its read-only details and an Edit link,
                // appears only when a previous visual inspection exists.
                if (_SignRetro.LastVisual != null)
                {
                    PropertyEnumerator subCatEnum = _SmartPropertyGrid.AppendSubCategory(managementCatEnum, _SignRetro.LastVisual.ID, "Last Visual");

                    signEnum = _SmartPropertyGrid.AppendProperty(subCatEnum, _SignRetro.LastVisual.ID, "Date", _SignRetro.LastVisual, "Date", "");
                    signEnum.SetPropertyReadOnly();

                    signEnum = _SmartPropertyGrid.AppendProperty(subCatEnum, _SignRetro.LastVisual.ID, "Procedure", _SignRetro.LastVisual, "ProcedureType", "");
                    signEnum.SetPropertyReadOnly();

                    signEnum = _SmartPropertyGrid.AppendProperty(subCatEnum, _SignRetro.LastVisual.ID, "Condition", _SignRetro.LastVisual, "Condition", "");
                    signEnum.SetPropertyReadOnly();

                    signEnum = _SmartPropertyGrid.AppendProperty(subCatEnum, _SignRetro.LastVisual.ID, "Inspectors", _SignRetro.LastVisual, "Inspectors", "");
                    signEnum.SetPropertyReadOnly();

                    // Appended with the Inspectors row as its parent rather than the sub-category,
                    // so it appears nested under Inspectors.
                    signEnum = _SmartPropertyGrid.AppendProperty(signEnum, _SignRetro.LastVisual.ID, "60+ Years Old", _SignRetro.LastVisual, "SixtyYearsPlus", "");
                    signEnum.SetPropertyReadOnly();
                    signEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                    signEnum.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    signEnum.Property.Value.ResetDisplayedValues("Yes", "No");

                    signEnum = _SmartPropertyGrid.AppendProperty(subCatEnum, _SignRetro.LastVisual.ID, "Vehicle", _SignRetro.LastVisual, "Vehicle", "");
                    signEnum.SetPropertyReadOnly();

                    // Likewise nested under the Vehicle row.
                    signEnum = _SmartPropertyGrid.AppendProperty(signEnum, _SignRetro.LastVisual.ID, "HeadLts Checked", _SignRetro.LastVisual, "HeadlightsChecked", "");
                    signEnum.SetPropertyReadOnly();
                    signEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                    signEnum.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    signEnum.Property.Value.ResetDisplayedValues("Yes", "No");

                    signEnum = _SmartPropertyGrid.AppendProperty(subCatEnum, _SignRetro.LastVisual.ID, "Memo", _SignRetro.LastVisual, "Memo",
                    "Additional information that you would like to store for this sign.");
                    // The memo is drawn as a multiline box three rows high.
                    signEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
                    signEnum.Property.HeightMultiplier = 3;
                    signEnum.SetPropertyReadOnly();

                    signEnum = _SmartPropertyGrid.AppendHyperLinkProperty(subCatEnum, (int)PropertyIDs.EditVisual, "Edit Visual Inspection...", "");
                }
                signEnum = _SmartPropertyGrid.AppendHyperLinkProperty(managementCatEnum, (int)PropertyIDs.AddVisual, "Add New Visual Inspection...", "");

                // Collapsing happens after the category's rows are added, so the links remain in
                // the grid, just hidden until the user expands it.
                if (_SignRetro.UseVisual == false)
                    _SmartPropertyGrid.ExpandProperty(managementCatEnum, false);

                //Measurement
                managementCatEnum = _SmartPropertyGrid.AppendRootCategory(0, "Measurement Assessment");
                signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Use Measurement", _SignRetro, "UseMeasurement", "Retroreflectivity is measured using a retroreflectometer.");
                signEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                signEnum.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                signEnum.Property.Value.ResetDisplayedValues("Yes", "No");
                signEnum = _SmartPropertyGrid.AppendHyperLinkProperty(managementCatEnum, (int)PropertyIDs.AddMeasurement, "Add New Measurement...", "");

                // The list is reloaded on each rebuild, so edits and deletes appear after
                // PopulateData.
                _RetroMeasurements = RetroMeasurement.GetRetroMeasurements(_SignRetro.RetroID);
                // The Add link carries no Tag, so the click handler reads measurement ID 0 for it.
                signEnum.Property.Tag = null;

                foreach (RetroMeasurement measurement in _RetroMeasurements)
                {
                    // Each measurement gets a sub-category labelled with its short date and
                    // identified by the measurement ID.
                    PropertyEnumerator measurementsEnum = _SmartPropertyGrid.AppendSubCategory(managementCatEnum, measurement.ID, measurement.Date.ToShortDateString());

                    signEnum = _SmartPropertyGrid.AppendProperty(measurementsEnum, measurement.RetroID, "Below Minimum?", measurement, "IsFailed", "Maintenance level below minimum levels.");
                    signEnum.SetPropertyReadOnly();

                    signEnum = _SmartPropertyGrid.AppendProperty(measurementsEnum, measurement.RetroID, "Backgrd Reading", measurement, "BackgroundReading", "Background Reading");
                    signEnum.SetPropertyReadOnly();

                    signEnum = _SmartPropertyGrid.AppendProperty(measurementsEnum, measurement.RetroID, "Legend Reading", measurement, "LegendReading", "Legend Reading");
                    signEnum.SetPropertyReadOnly();

                    // Auxiliary reading rows appear only when the auxiliary colour differs from
                    // both NotApplicable values; for example, an AuxColor2 equal to
                    // LegendColor.NotApplicable hides the Aux 2 row.
                    if ((_SignRetro.AuxColor1 != (LegendColor)BackgroundColor.NotApplicable) &&
                        ( _SignRetro.AuxColor1 != LegendColor.NotApplicable) )
                    {
                        signEnum = _SmartPropertyGrid.AppendProperty(measurementsEnum, measurement.RetroID, "Auxiliary 1 Reading", measurement, "Aux1Reading", "");
                        signEnum.SetPropertyReadOnly();
                    }
                    
                    if ((_SignRetro.AuxColor2 != (LegendColor)BackgroundColor.NotApplicable) &&
                        (_SignRetro.AuxColor2 != LegendColor.NotApplicable) )
                    {
                        signEnum = _SmartPropertyGrid.AppendProperty(measurementsEnum, measurement.RetroID, "Auxiliary 2 Reading", measurement, "Aux2Reading", "");
                        signEnum.SetPropertyReadOnly();
                    }
                    
                    signEnum = _SmartPropertyGrid.AppendProperty(measurementsEnum, measurement.RetroID, "Instrument", measurement, "Instrument", "Instruments used to measure the sign.");
                    signEnum.SetPropertyReadOnly();

                    signEnum = _SmartPropertyGrid.AppendProperty(measurementsEnum, measurement.RetroID, "Memo", measurement, "Memo",
                                "Additional information that you would like to store for this sign.");
                    signEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();

                    signEnum.Property.HeightMultiplier = 3;
                    signEnum.SetPropertyReadOnly();

                    signEnum = _SmartPropertyGrid.AppendHyperLinkProperty(measurementsEnum, (int)PropertyIDs.EditMeasurement, "Edit Measurement...", "");
                    // The Tag is how the click handler knows which measurement to edit or delete.
                    signEnum.Property.Tag = measurement.ID;
                    signEnum = _SmartPropertyGrid.AppendHyperLinkProperty(measurementsEnum, (int)PropertyIDs.DeleteMeasurement, "Delete Measurement...", "");
                    signEnum.Property.Tag = measurement.ID;
                   }
                if (_SignRetro.UseMeasurement == false)
                    _SmartPropertyGrid.ExpandProperty(managementCatEnum, false);

                managementCatEnum = _SmartPropertyGrid.AppendRootCategory(0, "Expected Sign Life Method");
                signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Use Exp. Sign Life", _SignRetro, "UseExpectedSignLife", "Expected sign life is based on the experience of sign " +
                                    "retroreflectivity degradation in a geographic area compared to the minimum levels. Signs older than the expected life " +
                                    "should be replaced.");
                signEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                signEnum.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                signEnum.Property.Value.ResetDisplayedValues("Yes", "No");
                signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "ESL Replace Year", _SignRetro, "ESLReplaceYear", "Expected Sign Life replace year.");
                if (_SignRetro.UseExpectedSignLife == false)
                    _SmartPropertyGrid.ExpandProperty(managementCatEnum, false);

                // Control Group
                managementCatEnum = _SmartPropertyGrid.AppendRootCategory(0, "Control Group Method");
                signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Use Control Group", _SignRetro, "UseControlGroup", "Replacement of signs in the field is based on " +
                                    "the performance of a sample of control signs. The control signs might be a small sample located in a " +
                                    "maintenance yard or a sample of signs in the field. The control signs are monitored to determine the " +
                                    "end of their retroreflective life. All field signs represented by the control sample should be replaced " +
                                    "before the retroreflectivity levels of the control sample reach the minimum levels.");
                signEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                signEnum.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                signEnum.Property.Value.ResetDisplayedValues("Yes", "No");

                PropertyEnumerator controlGroupEnum;
                // This row uses the EditControl Id and a button feel, so its Edit button is routed
                // to PropertyButtonClicked.
                controlGroupEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, (int)PropertyIDs.EditControl, "Control Group", _SignRetro, "ControlGroup", "Type of control group used.");
                controlGroupEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                if (_SignRetro.UseControlGroup == false)
                    _SmartPropertyGrid.ExpandProperty(managementCatEnum, false);

                // The Is Control Sign row is offered only when a control group with an ID above
                // zero is assigned.
                if (_SignRetro.ControlGroup.ID > 0)
                {
                    signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Is Control Sign", _SignRetro, "IsControlSign", "");
                }

                 // Makes the control group's child rows read-only, so the group is changed only
                 // through the Edit dialog.
                 DisableSmartPropertyGridChildren(controlGroupEnum, _SmartPropertyGrid);

                // Blanket Group

                 managementCatEnum = _SmartPropertyGrid.AppendRootCategory(0, "Blanket Replacement Method");
                signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Use Blanket Method", _SignRetro, "UseBlanketGroup", "All signs in an area/corridor or" +
                     " of a given type should be replaced at specified intervals. This eliminates the need to assess retroreflectivity or track the" +
                     " life of individual signs. The replacement interval is based on the expected sign life, compared to the minimum levels, for " +
                     "the shortest-life material used on the affected signs.");
                signEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                signEnum.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                signEnum.Property.Value.ResetDisplayedValues("Yes", "No");
                
                PropertyEnumerator blanketRetroEnum;
                // Same arrangement as the control group: the EditBlanket Id with a button feel,
                // and children made read-only below.
                blanketRetroEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, (int)PropertyIDs.EditBlanket, "Blanket Group", _SignRetro, "BlanketGroup", "Blanket group method used.");
                blanketRetroEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                if (_SignRetro.UseBlanketGroup == false)
                    _SmartPropertyGrid.ExpandProperty(managementCatEnum, false);

                DisableSmartPropertyGridChildren(blanketRetroEnum, _SmartPropertyGrid);

                 managementCatEnum = _SmartPropertyGrid.AppendRootCategory(0, "Other Method");
                signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Use Other Method", _SignRetro, "UseOther", "Use other method.");
                signEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                signEnum.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                signEnum.Property.Value.ResetDisplayedValues("Yes", "No");
                signEnum = _SmartPropertyGrid.AppendProperty(managementCatEnum, signID, "Description", _SignRetro, "OtherField", "Description of other methods.");
                if (_SignRetro.UseOther == false)
                    _SmartPropertyGrid.ExpandProperty(managementCatEnum, false);

                _SmartPropertyGrid.AdjustLabelColumn();

                // Caps a wide label column; for example, a ratio of 0.6 becomes 0.4, and 0.45 is
                // left as it is.
                if (_SmartPropertyGrid.LabelColumnWidthRatio > 0.5)
                    _SmartPropertyGrid.LabelColumnWidthRatio = 0.4;

                // The selection handler can disable these again for read-only mode or an archived
                // sign.
                _SaveButton.Enabled = true;
                _UndoButton.Enabled = true;
            }
            else
            {
                // No management record exists, so only the add link is shown, and Save and Undo
                // are disabled because there is no record to commit or cancel.
                PropertyEnumerator managementCatEnum = _SmartPropertyGrid.AppendRootCategory(0, "No RetroReflectivity Management Found");
                _SmartPropertyGrid.AppendHyperLinkProperty(managementCatEnum, (int)PropertyIDs.AddManagement, "Add Sign Retroreflectivity Management...", "");

                _SaveButton.Enabled = false;
                _UndoButton.Enabled = false;
            }
        }

        /// <summary>
        /// Commits the pending edits and immediately opens a new session, so _SignRetro stays
        /// editable and a later Undo reverts only changes made after this save.
        /// </summary>
        private void Save()
        {
            _SignRetro.EndEdit();
            _SignRetro.BeginEdit();
        }

        private void RetroForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Detaches the grid handlers whenever a grid exists, and on disposing also releases
        /// components and unsubscribes from the data manager. An exception during that
        /// unsubscription is written to the trace and not rethrown, so base disposal still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_SmartPropertyGrid != null)
            {
                _SmartPropertyGrid.InPlaceCtrlVisible -= _SmartPropertyGrid_InPlaceCtrlVisible;
                _SmartPropertyGrid.PropertyButtonClicked -= _SmartPropertyGrid_PropertyButtonClicked;
            }

            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                try
                {
                    if (_SignDataManager != null)
                        _SignDataManager.SignSelectionChanged -= _SignDataManager_SignSelectionChanged;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking SignDataManager.SignSelectionChanged: " + ex.ToString(),
                                                       typeof(RetroForm).Name);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the table places the grid at column 3, row 2, spanning two rows, and
        /// the button panel at column 0, row 4, spanning four columns. The panel flows right to
        /// left, so Save appears to the right of Undo. It also wires the button clicks, the
        /// hyperlink click and the mouse-enter handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._SaveButton = new System.Windows.Forms.Button();
            this._UndoButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._FlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 6);
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.AutoSize = true;
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.SetColumnSpan(this._FlowLayoutPanel, 4);
            this._FlowLayoutPanel.Controls.Add(this._SaveButton);
            this._FlowLayoutPanel.Controls.Add(this._UndoButton);
            this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(2, 602);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(311, 58);
            this._FlowLayoutPanel.TabIndex = 31;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._SaveButton.AutoSize = true;
            this._SaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.Location = new System.Drawing.Point(203, 5);
            this._SaveButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Size = new System.Drawing.Size(106, 48);
            this._SaveButton.TabIndex = 29;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _UndoButton
            // 
            this._UndoButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._UndoButton.AutoSize = true;
            this._UndoButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._UndoButton.Location = new System.Drawing.Point(93, 5);
            this._UndoButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this._UndoButton.Name = "_UndoButton";
            this._UndoButton.Size = new System.Drawing.Size(106, 48);
            this._UndoButton.TabIndex = 30;
            this._UndoButton.Text = "&Undo";
            this._UndoButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UndoButton.UseVisualStyleBackColor = true;
            this._UndoButton.Click += new System.EventHandler(this._UndoButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 50;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(4, 5);
            this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.tableLayoutPanel1.SetRowSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(307, 590);
            this._SmartPropertyGrid.TabIndex = 24;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyWithAutoFocus;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.856512F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 95.14349F));
            this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this._FlowLayoutPanel, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(315, 662);
            this.tableLayoutPanel1.TabIndex = 25;
            // 
            // RetroForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 662);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "RetroForm";
            this.TabText = "RetroReflectivity";
            this.Text = "RetroReflectivity";
            this.MouseEnter += new System.EventHandler(this.RetroForm_MouseEnter);
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
