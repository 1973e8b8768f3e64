/*
 * Adds or edits one record tied to a culvert (a rating, a maintenance entry or a work order), or
 * edits the culvert's scheduled maintenance, all through one property grid. The form type passed
 * to the constructor picks a Populate method: add modes build managed rows that hold their own
 * values, edit modes load the record, call BeginEdit and bind rows to its properties, and
 * scheduled mode binds to the culvert's schedule object. Rows carry negative ids from the private
 * enums so handlers and save code can find them with FindProperty. Save validates, then commits
 * the bound object or inserts a new row through a stored procedure. Callers read DialogResult,
 * ActivityDate and WorkOrder afterwards.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.MapComponent;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using EditorAttribute = System.ComponentModel.EditorAttribute;
using TypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;


namespace VELVATEC.Roadsoft.Culvert
{
    using Culvert = VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert;

    public partial class ActivityForm : RSLDCBaseForm
    {
        //Primarily for Rating Forms
        
        private Rating _Rating;
        /// <summary>
        /// Holds the loaded record in MaintenanceEdit, as _Rating does in RatingEdit. The populate
        /// method calls BeginEdit on it, so Save's EndEdit commits what the bound grid wrote into
        /// it and Cancel's CancelEdit reverts it. The field stays null in the add and scheduled
        /// modes.
        /// </summary>
        private Maintenance _Maintenance;
        /// <summary>
        /// Set on load in WorkOrderEdit. After SaveNewWorkOrder succeeds it is also reloaded from
        /// the database with the new id, which is how a caller gets the inserted order through the
        /// WorkOrder property.
        /// </summary>
        private WorkOrder _WorkOrder;
        /// <summary>
        /// Fixed by the constructor. The cancel, save, property-change and selection handlers all
        /// switch on it, so a new mode needs a case in each of those switches.
        /// </summary>
        private ActivityFormLoad _FormType;  //Idea is to use this when doing Save()

        //Go here after saving the data so the forms that instantiated this class can
        //know what to do next (eg. open the data tabs up again and display the new data)
        private DateTime _ActivityDate;
        /// <summary>
        /// The culvert whose ID goes into every load and insert here. In ScheduledMaintenanceEdit
        /// the grid edits its scheduledMaintenance object in place, and Save or Undo on the culvert
        /// then keeps or reverts those edits.
        /// </summary>
        private Culvert _Culvert;
        /// <summary>
        /// Only the two rating populate methods add this label to the layout. It is shown while the
        /// Date row is selected, and hidden when another rating row is selected or a non-Date
        /// rating value changes.
        /// </summary>
        private System.Windows.Forms.Label _RequiredText = new System.Windows.Forms.Label() { Text = "Required Field", ForeColor = Color.DarkRed, Visible = false, Anchor = AnchorStyles.Right, Dock = DockStyle.Right, AutoSize = true };
    
        #region enums

        /// <summary>
        /// Each value doubles as a grid row id. The range -1 to -7 holds the main rating rows and
        /// -51 to -58 the element rows. Several loops walk the element block by numeric range, from
        /// Abutment up to StructuralDeterioration, so any new element must stay inside that
        /// contiguous block and move the end points.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter<RatingFields>))]
        private enum RatingFields
        {
            RatingInformation = -1,
            Date = -2,
            CulvertRating = -3,
            ChannelRating = -4,
            WaterwayRating = -5,
            Memo = -6,
            Inspector = -7,
            /// <summary>
            /// These descriptions serve as grid labels and also as the keys written into the rating
            /// memo as "Description=value.". AppendCulvertRatingComponents parses them back by the
            /// same text, so renaming one stops stored memos from restoring that element's value.
            /// </summary>
            [Description("Structural Deterioration")]
            StructuralDeterioration = -51,
            [Description("Invert Deterioration")]
            InvertDeterioration = -52,
            [Description("Section Deformation")]
            SectionDeformation = -53,
            [Description("Joint/Seams")]
            JointSeams = -54,
            Blockage = -55,
            Scour = -56,
            Slab = -57,
            Abutment = -58
        }

        /// <summary>
        /// Row ids for the work order grid. In edit mode only UserWorkOrderID, EnteredDate,
        /// Activity, Status, CompletedDate and ShortDesc are registered under these ids. The other
        /// rows use the work order's ID, so a FindProperty call on those ids finds them only in add
        /// mode.
        /// </summary>
        private enum WorkOrderFields
        {
            WorkOrderInformation = -1,
            EnteredDate = -2,
            Status = -3,
            Priority = -4,
            AssignedTo = -5,
            AuthorizedBy = -6,
            CompletedDate = -7,
            ShortDesc = -8,
            WorkDetails = -9,
            Comments = -10,
            UserWorkOrderID = -11,
            Activity = -12
        }

        /// <summary>
        /// Row ids for both maintenance grids. SaveNewMaintenance and ValidateMaintenanceData look
        /// up every one of them, so the add and edit grids must both register each id.
        /// </summary>
        private enum MaintenanceFields
        {
            MaintenanceInformation = -1,
            Date = -2,
            Activity = -3,
            ActivityType = -4,
            Authorization = -5,
            Memo = -6
        }

        private enum ErosionFields
        {
            Depth = -1,
            ID = -2,
            IsReachingStream = -3,
            Length = -4,
            Location = -5,
            MaterialEroded = -6,
            SurveyID = -7,
            Width = -8
        }

        private enum StreamHyperlinkVals
        {
            AddSpan = -1,
            RemoveSpan = -2,
            RemoveErosion = -4,
            AddErosion = -3
        }

        private enum StreamCrossingSpanFields
        {
            CulvertID = -1,
            Height = -2,
            SurveyID = -3,
            Length = -4,
            Material = -5,
            SpanNumber = -6,
            Width = -7
        }

        private enum StreamCrossingSurveyFields
        {
            AdjacentLandowner = -1,
            ApproachLengthLeft = -2,
            ApproachLengthRight = -3,
            ApproachSlopeLeft = -4,
            ApproachSlopeRight = -5,
            CrossingType = -6,
            CrushedLocation = -7,
            CrushedPercent = -8,
            ErosionExtent = -9,
            ErosionNotes = -10,
            FillDepthUpStream = -11,
            FillDepthDownStream = -12,
            FutureComments = -13,
            FutureVisit = -14,
            GeneralCondition = -15,
            InletStructure = -16,
            IsErosionCorrectable = -17,
            IsErosionPresent = -18,
            IsPassable = -19,
            IsPerched = -20,
            IsPrioritySite = -21,
            IsRustedThrough = -22,
            IsScourPoolPresent = -23,
            IsUpstreamPondPresent = -24,
            LocationComments = -25,
            LocationOfLowPoint = -26,
            NonNativeInvasiveSpecies = -27,
            NumberOfCulverts = -28,
            Observers = -29,
            OutletStructure = -30,
            OutletType = -31,
            PerchHeight = -32,
            PluggedLocation = -33,
            PluggedPercent = -34,
            PriorityComments = -35,
            PriorityReason = -36,
            RiffleBankfullWidth = -37,
            RiffleMeasuredWith = -38,
            RiffleSubstrate = -39,
            RiffleWaterDepth = -40,
            RiffleWaterVelocity = -41,
            RiffleWettedWidth = -42,
            RoadCondition = -43,
            RoadSurface = -44,
            RoadWidth = -45,
            RunOffPath = -46,
            ScourPoolLength = -47,
            ScourPoolWidth = -48,
            ScourPoolDepth = -49,
            SiteID = -50,
            SlopeUpStream = -51,
            SlopeDownStream = -52,
            SpeciesObserved = -53,
            StreamFlow = -54,
            StructureEmbeddedDepthInlet = -55,
            StructureEmbeddedDepthOutlet = -56,
            StructureInterior = -57,
            StructureShape = -58,
            StructureWaterDepthInlet = -59,
            StructureWaterDepthOutlet = -60,
            StructureWaterVelocityInlet = -61,
            StructureWaterVelocityMeasured = -62,
            StructureWaterVelocityMeasuredWith = -63,
            StructureWaterVelocityOutlet = -64,
            SubstrateInStructure = -65,
            SurveyDate = -66,
            UpstreamPondLength = -67,
            UpstreamPondWidth = -68,
            VegetationDitchLeft = -69,
            VegetationDitchRight = -70,
            SurveyID = -71,
            SurveyInfo = -72
        }

        /// <summary>
        /// Row ids in the scheduled-maintenance grid. ApplyActivity is matched by the hyperlink
        /// handler. ResetCulvertType, MaterialType and MaterialSubType are matched by the
        /// property-change handler, which hides and clears the two material rows.
        /// </summary>
        private enum ScheduledMaintenanceFields
        {
            ResetCulvertType = -1,
            MaterialType = -2,
            ApplyActivity = -3,
            MaterialSubType = -4
        }
        #endregion

        /// <summary>
        /// Builds the grid for the three add modes and for scheduled maintenance. The edit modes
        /// need a record id and are only filled by the overload that takes one. With this overload
        /// alone, an edit-mode form keeps an empty grid.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, Culvert culvert)
        {
            InitializeComponent();

            //Updates Image
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.save;

            // The grid gets its shared editable style with the comment pane before any rows are
            // added by the populate call below.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _Culvert = culvert;

            //Either 'Add' or 'Edit' for both Rating & Maintenance
            _FormType = eFormType;

            // Add modes start from defaults, and scheduled maintenance reads the culvert directly.
            // Edit modes deliberately fall through to do nothing here.
            switch (eFormType)
            {
                case ActivityFormLoad.RatingAdd:
                    PopulateRatingDataNew();
                    break;
                case ActivityFormLoad.MaintenanceAdd:
                    PopulateMaintenanceDataNew();
                    break;
                case ActivityFormLoad.WorkOrderAdd:
                    PopulateWorkOrderDataNew();
                    break;
                case ActivityFormLoad.ScheduledMaintenanceEdit:
                    PopulateScheduledMaintenance();
                    break;
                case ActivityFormLoad.RatingEdit:
                case ActivityFormLoad.MaintenanceEdit:
                case ActivityFormLoad.WorkOrderEdit:
                default:
                    break;
            }
        }

        /// <summary>
        /// The chained constructor runs first and sets _FormType. This body then loads the record
        /// for the three edit modes by culvert ID and record id. For the other modes the id is
        /// ignored, because their grid was already built.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, Culvert culvert, int id)
            : this(eFormType, culvert)
        {
            switch (eFormType)
            {
                case ActivityFormLoad.RatingAdd:
                case ActivityFormLoad.MaintenanceAdd:
                case ActivityFormLoad.WorkOrderAdd:
                case ActivityFormLoad.ScheduledMaintenanceEdit: //already handled by constructor
                default:
                    break;
                case ActivityFormLoad.RatingEdit:
                    PopulateRatingDataExisting(culvert.ID, id);
                    break;
                case ActivityFormLoad.MaintenanceEdit:
                    PopulateMaintenanceDataExisting(culvert.ID, id);
                    break;
                case ActivityFormLoad.WorkOrderEdit:
                    PopulateWorkOrderDataExisting(culvert.ID, id);
                    break;
            }
        }

        /// <summary>
        /// Pre-fills a new rating with the given activity date and sets Culvert, Channel and
        /// Waterway ratings to Good in place of the NotRated defaults. Other form types get the
        /// base grid unchanged. FindProperty succeeds only because the chained constructor has
        /// already created these rows.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, Culvert culvert, string crew, DateTime activityDate)
            : this(eFormType, culvert)
        {
            if(eFormType == ActivityFormLoad.RatingAdd)
            {
                _SmartPropertyGrid.FindProperty((int)RatingFields.Date).Property.Value.SetValue(activityDate);
                _SmartPropertyGrid.FindProperty((int)RatingFields.CulvertRating).Property.Value.SetValue(CulvertChannelWaterwayRatings.Good);
                _SmartPropertyGrid.FindProperty((int)RatingFields.ChannelRating).Property.Value.SetValue(CulvertChannelWaterwayRatings.Good);
                _SmartPropertyGrid.FindProperty((int)RatingFields.WaterwayRating).Property.Value.SetValue(CulvertChannelWaterwayRatings.Good);
            }
        }

        /// <summary>
        /// Starts a new maintenance entry from a finished work order. It copies the completion date
        /// and activity and writes a three-line summary into the memo. For any other form type the
        /// work order argument is not touched.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, Culvert culvert, WorkOrder workOrder) : this(eFormType, culvert)
        {
            if (eFormType == ActivityFormLoad.MaintenanceAdd)
            {
                _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Date).Property.Value.SetValue(workOrder.DateCompleted);
                _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Activity).Property.Value.SetValue(workOrder.Activity);
                var memo = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Memo);
                // The memo row is switched to a multiline look three rows high here, so the
                // three-line summary is visible without opening the editor.
                memo.Property.Look = new PropertyMultilineEditLook();
                memo.Property.HeightMultiplier = 3;
                // For example, an order with user id "W-12", short description "Clear inlet" and
                // assignee "Crew A" gives "Work Order: W-12", "Description: Clear inlet" and
                // "Assigned To: Crew A" on separate lines.
                memo.Property.Value.SetValue("Work Order: " + workOrder.UserWorkOrderID + Environment.NewLine + "Description: " + workOrder.DescriptionShort + Environment.NewLine + "Assigned To: " + workOrder.AssignedTo);
            }            
        }

        /// <summary>
        /// Pre-selects the maintenance activity, for example when the caller already knows which
        /// activity is due. Every other row keeps its default.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, Culvert culvert, ActivityLookupValue activity) 
            : this(eFormType, culvert)
        {
            if (eFormType == ActivityFormLoad.MaintenanceAdd)
            {
                _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Activity).Property.Value.SetValue(activity);
            }
        }


        /// <summary>
        /// SaveNewMaintenance and SaveNewRating set this to the saved date with the time removed,
        /// so a caller can show the new entry. The edit, work order and scheduled modes leave it at
        /// default(DateTime).
        /// </summary>
        public DateTime ActivityDate
        {
            get { return _ActivityDate; }
            set
            {
                if (_ActivityDate != value)
                {
                    _ActivityDate = value;
                }
            }
        }

        /// <summary>
        /// Read by callers after the form closes. In WorkOrderAdd it holds the order reloaded by
        /// its new id; in WorkOrderEdit it holds the edited order.
        /// </summary>
        public WorkOrder WorkOrder
        {
            get { return _WorkOrder; }
            set
            {
                if (!ReferenceEquals(_WorkOrder, value))
                {
                    _WorkOrder = value;
                }
            }
        }


        #region ClickEvents

        /// <summary>
        /// Reverts whatever the bound grid already wrote into the loaded object before the form
        /// closes. Add modes keep their values only in the grid, so they need no rollback and just
        /// close.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                switch (_FormType)
                {
                    case ActivityFormLoad.RatingEdit:
                        _Rating.CancelEdit();
                        break;
                    case ActivityFormLoad.MaintenanceEdit:
                        _Maintenance.CancelEdit();
                        break;
                    case ActivityFormLoad.WorkOrderEdit:
                        _WorkOrder.CancelEdit();
                        break;
                    case ActivityFormLoad.ScheduledMaintenanceEdit:
                        // The scheduled grid edits _Culvert.scheduledMaintenance directly, so Undo
                        // on the culvert is what discards those edits.
                        _Culvert.Undo();
                        break;
                }
                
                // The designer sets this button's DialogResult to Cancel, so a modal caller sees
                // Cancel for this path.
                this.Close();
            }                    
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Each mode validates first. A false result breaks out of the switch and leaves the form
        /// open with the user's entries. Add modes hand off to a Save method that closes the form
        /// itself. Any exception, including a database failure, is shown and the form stays open.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                switch (_FormType)
                {
                    case ActivityFormLoad.RatingEdit:
                        if (!ValidateRatingData())
                            break;
                        // The element ratings live only in grid rows and not on the Rating object,
                        // so they are folded into the memo text before EndEdit commits the record.
                        _Rating.Memo = BuildRatingMemo(_Rating.Memo);
                        _Rating.EndEdit();
                        Close();
                        break;
                    case ActivityFormLoad.RatingAdd:
                        if (!ValidateRatingData())
                            break;
                        // SaveNewRating sets ActivityDate and DialogResult.OK and closes the form
                        // itself.
                        SaveNewRating();
                        break;
                    case ActivityFormLoad.MaintenanceEdit:
                        if (!ValidateMaintenanceData())
                            break;
                        _Maintenance.EndEdit();
                        Close();
                        break;
                    case ActivityFormLoad.MaintenanceAdd:
                        if (!ValidateMaintenanceData())
                            break;
                        SaveNewMaintenance();
                        break;
                    case ActivityFormLoad.ScheduledMaintenanceEdit:
                        if(!ValidateScheduledMaintenanceData())
                            break;
                        // Saves the culvert with the schedule values the grid wrote into it.
                        _Culvert.Save();
                        Close();
                        break;
                    case ActivityFormLoad.WorkOrderEdit:
                        if (!ValidateWorkOrderData())
                            break;
                        _WorkOrder.EndEdit();
                        // Of the edit modes, only WorkOrderEdit sets DialogResult.OK before
                        // closing.
                        this.DialogResult = DialogResult.OK;
                        Close();
                        break;
                    case ActivityFormLoad.WorkOrderAdd:
                        if (!ValidateWorkOrderData())
                            break;
                        SaveNewWorkOrder();
                        break;

                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region PGrid Events
        /// <summary>
        /// Reacts to value edits per mode. Rating forms recompute the overall Culvert Rating from
        /// the element rows, work order forms show or hide the completion date by status, and the
        /// scheduled form shows or hides the material rows from the reset checkbox.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                int _PropertySelectedId = e.PropertyEnum.Property.Id;
                switch (_FormType)
                {
                    case ActivityFormLoad.RatingAdd:
                    case ActivityFormLoad.RatingEdit:
                        // Ids run negative, so "<= -51 and >= -58" means the changed row is one of
                        // the eight element rows.
                        if (_PropertySelectedId <= (int)RatingFields.StructuralDeterioration && _PropertySelectedId >= (int)RatingFields.Abutment)
                        {
                            // 11 acts as a sentinel above any element value this loop accepts. For
                            // example, elements of 7, 0 and 5 with the rest 0 give 5. Zero or
                            // negative values count as unrated and are skipped.
                            int minRating = 11;
                            for (int i = (int)RatingFields.Abutment; i <= (int)RatingFields.StructuralDeterioration; i++)
                            {
                                int rating = (int)(CulvertChannelWaterwayRatings)_SmartPropertyGrid.FindProperty(i).Property.Value.GetValue();
                                if (rating > 0 && rating < minRating)
                                {
                                    minRating = rating;
                                }
                            }
                            // When no element has a positive value, the sentinel survives and the
                            // Culvert Rating is left as the user set it.
                            if (minRating < 11)
                            {
                                _SmartPropertyGrid.FindProperty((int)RatingFields.CulvertRating).Property.Value.SetValue((CulvertChannelWaterwayRatings)minRating);
                            }
                        }
                        // A Date change re-runs UpdateSaveButton so Save follows the date's
                        // validity. Any other change only hides the required-field hint.
                        if (_PropertySelectedId == (int)RatingFields.Date)
                        {
                            UpdateSaveButton();
                        }
                        else
                        {
                            _RequiredText.Visible = false;
                        }
                        break;
                    case ActivityFormLoad.WorkOrderAdd:
                    case ActivityFormLoad.WorkOrderEdit:
                        if(_PropertySelectedId == (int)WorkOrderFields.Status)
                        {                            
                            // Choosing Completed stamps today's date and reveals the row. Any
                            // other status only hides it and keeps the value, so a hidden date is
                            // still sent by SaveNewWorkOrder.
                            if ((StatusWorkOrder)e.PropertyEnum.Property.Value.GetValue() == StatusWorkOrder.Completed)
                            {
                                var dateEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
                                dateEnum.Property.Value.SetValue(DateTime.Today);
                                _SmartPropertyGrid.ShowProperty(dateEnum, true);
                            }
                            else
                            {
                                var dateEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
                                _SmartPropertyGrid.ShowProperty(dateEnum, false);
                            }
                        }
                        break;
                    case ActivityFormLoad.ScheduledMaintenanceEdit:
                        if (_PropertySelectedId == (int)ScheduledMaintenanceFields.ResetCulvertType)
                        {
                            // The checkbox value decides whether the culvert material is reset
                            // when the activity is applied.
                            var showMaterialType = (bool)e.PropertyEnum.Property.Value.GetValue();
                            var materialType = _SmartPropertyGrid.FindProperty((int)ScheduledMaintenanceFields.MaterialType);
                            if (!showMaterialType)
                            {
                                // Clearing to None matters because the hyperlink handler offers
                                // the reset only when MaterialType is not None.
                                materialType.Property.Value.SetValue(MaterialType.None);
                            }
                            _SmartPropertyGrid.ShowProperty(materialType, showMaterialType);
                            _SmartPropertyGrid.ExpandProperty(e.PropertyEnum, showMaterialType);

                            //Material subtype is hidden until the user sets the MaterialType as it is populated off of it
                            var materialSubtype = _SmartPropertyGrid.FindProperty((int)ScheduledMaintenanceFields.MaterialSubType);
                            if (!showMaterialType)
                            {
                                // The lookup entry with id 0 serves as the empty subtype, matching
                                // the None material type.
                                materialSubtype.Property.Value.SetValue(Lookups.MaterialSubtypeLookup.GetByID(0));
                            }
                            _SmartPropertyGrid.ShowProperty(materialSubtype, showMaterialType);
                            _SmartPropertyGrid.ExpandProperty(e.PropertyEnum, showMaterialType);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Only the Apply Activity hyperlink is handled. After validation and confirmation it may
        /// copy the schedule's material onto the culvert, then closes with DialogResult.Yes.
        /// Nothing is saved here, so the caller must act on that Yes result.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                if (e.PropertyEnum.Property.Id == (int)ScheduledMaintenanceFields.ApplyActivity)
                {
                    // Uses the same year and activity checks as Save, so an invalid schedule
                    // cannot be applied.
                    if (!ValidateScheduledMaintenanceData())
                        return;
                    if (MessageBox.Show("Apply Scheduled Maintenance/Inspection Activity to Maintenance/Inspection Activity History?", "Apply Scheduled Maintenance", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // A MaterialType of None means the reset checkbox was off, so the
                        // culvert's material is left alone.
                        if (_Culvert.scheduledMaintenance.MaterialType != MaterialType.None)
                        {
                            if (MessageBox.Show("Reset the current culvert type to " + _Culvert.scheduledMaintenance.MaterialType.GetDescription() + "?", "Reset Culvert Material", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                // The subtype is copied with the type, so the culvert never keeps
                                // a subtype from its old material.
                                _Culvert.MaterialType = _Culvert.scheduledMaintenance.MaterialType;
                                _Culvert.MaterialSubtype = _Culvert.scheduledMaintenance.MaterialSubtype;
                            }
                        }
                        // Yes, rather than OK, tells the caller the activity should be applied,
                        // not just the schedule saved.
                        this.DialogResult = DialogResult.Yes;
                        this.Close();
                    }                    
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        /// <summary>
        /// Adds the eight element rating rows under a sub-category of the Culvert Rating row. Each
        /// row's starting value comes from the given memo text. An empty memo, as used for new
        /// ratings, leaves every element at 0.
        /// </summary>
        private void AppendCulvertRatingComponents(PropertyEnumerator propEnum, string memo)
        {
            var culvertComponents = _SmartPropertyGrid.AppendSubCategory(propEnum, -99, "Culvert Rating Elements");
            // Walks -51 down to -58, so rows appear in the enum's declared order and each row's id
            // equals its enum value.
            for (int i = (int)RatingFields.StructuralDeterioration; i >= (int)RatingFields.Abutment; i--)
            {
                RatingFields rf = (RatingFields)i;
                int val = 0;
                // For example, with a memo containing "Scour=4.", splitting on "Scour=" and taking
                // the text before the next period gives "4". The first match in the memo wins.
                if (memo.Contains(rf.GetDescription() + "="))
                {
                    var parsedValue = memo.Split(new string[] { rf.GetDescription() + "=" }, StringSplitOptions.None)[1];
                    parsedValue = parsedValue.Split(new char[] { '.' })[0].Trim();                    
                    // int.Parse throws when the text before the period is not a plain number, and
                    // the exception leaves this method.
                    val = int.Parse(parsedValue);
                }
                var sourceInfo = "Assessment based on the 1986 FHWA Culvert Inspection Manual rating tables.";
                // Slab and Abutment get a different source note in the comment pane from the other
                // six elements.
                if (rf == RatingFields.Slab || rf == RatingFields.Abutment)
                    sourceInfo = "Assessment based on the 2017 Ohio Department of Transportation Culvert Management Manual rating tables.";
                // The parsed number is cast through short before becoming the rating enum, so 4
                // becomes the rating with value 4.
                propEnum = _SmartPropertyGrid.AppendManagedProperty(culvertComponents, i, rf.GetDescription(), typeof(CulvertChannelWaterwayRatings), (CulvertChannelWaterwayRatings)(short)val, sourceInfo);
            }
        }

        /// <summary>
        /// Returns the user's memo with any earlier element block removed and a fresh block
        /// appended. The block lists each element with a positive rating, so grid edits replace the
        /// stored values instead of stacking.
        /// </summary>
        private string BuildRatingMemo(string enteredMemo)
        {
            var START_HEADER = "\r\n--- Rating Elements Start ---";
            // For example, "Old note" followed by the start header, "Scour=4." and the end line
            // gives, after the header, a tail of Scour=4. plus the end line. Removing that tail
            // with its line break, then the header, leaves "Old note".
            if (enteredMemo.Contains(START_HEADER))
            {
                var noriginalRatingMemo = enteredMemo.Split(new string[] { START_HEADER }, StringSplitOptions.None)[1];
                noriginalRatingMemo = noriginalRatingMemo.Trim();
                enteredMemo = enteredMemo.Replace("\r\n" + noriginalRatingMemo, "");
                enteredMemo = enteredMemo.Replace(START_HEADER, "");
            }
            var ratingMemo = "";
            // Same order as the grid rows. Elements rated 0 or below are left out, so a memo with
            // no rated elements gets no header or footer.
            for (int i = (int)RatingFields.StructuralDeterioration; i >= (int)RatingFields.Abutment; i--)
            {
                var description = ((RatingFields)i).GetDescription();
                var value = (int)(CulvertChannelWaterwayRatings)_SmartPropertyGrid.FindProperty(i).Property.Value.GetValue();
                if (value > 0)
                {
                    if (ratingMemo.Length == 0)
                    {
                        // The header is added only once, before the first rated element. It starts
                        // with a line break, which separates it from the user's text.
                        ratingMemo += START_HEADER;
                    }
                    description = description + "=" + value.ToString() + ".";
                    ratingMemo = ratingMemo + Environment.NewLine + description;
                }
            }
            if (ratingMemo.Length > 0)
            {
                ratingMemo = ratingMemo + Environment.NewLine + "--- Rating Elements End ---";
            }
            // For example, "Old note" with Scour 4 and Slab 6 becomes "Old note", the start
            // header, "Scour=4.", "Slab=6." and the end line, one per line.
            return enteredMemo + ratingMemo;
        }


        #region Maintenance Methods
        /// <summary>
        /// Loads one maintenance record and binds the grid rows to its properties. The rows use the
        /// MaintenanceFields ids that validation looks up later. A missing record gets a single
        /// placeholder category.
        /// </summary>
        private void PopulateMaintenanceDataExisting(int culvertID, int maintenanceID)
        {
            this.Text = "Edit Maintenance";
            _Maintenance = Maintenance.GetMaintenance(culvertID, maintenanceID);
            if (_Maintenance == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Maintenance Not Found");
            }
            else
            {
                // BeginEdit marks the point that CancelEdit returns to and EndEdit commits, since
                // grid edits go straight into the object.
                _Maintenance.BeginEdit();

                var informationCategory = _SmartPropertyGrid.AppendRootCategory(_Maintenance.ID, "Maintenance Information");
                if (informationCategory != null)
                {
                    // The yellow rows, Date, Activity, Activity Type and Authorization, are
                    // exactly the fields ValidateMaintenanceData requires.
                    _SmartPropertyGrid.AppendProperty(informationCategory, (int)MaintenanceFields.Date, "Maintenance Date", _Maintenance, "Date", "").Property.BackColor = Color.LightGoldenrodYellow;
                    _SmartPropertyGrid.AppendProperty(informationCategory, (int)MaintenanceFields.Activity, "Activity", _Maintenance, "Activity", "", new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray())).Property.BackColor = Color.LightGoldenrodYellow;
                    _SmartPropertyGrid.AppendProperty(informationCategory, (int)MaintenanceFields.ActivityType, "Activity Type", _Maintenance, "ActivityType", "", new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityTypeLookup.ToArray())).Property.BackColor = Color.LightGoldenrodYellow;
                    _SmartPropertyGrid.AppendProperty(informationCategory, (int)MaintenanceFields.Authorization, "Authorization", _Maintenance, "Authorization", "", new PropertyValueDisplayedAsAttribute(false, Lookups.WorkAuthorizationLookup.ToArray())).Property.BackColor = Color.LightGoldenrodYellow;
                    // The text box editor plus the multiline look three rows high lets the memo
                    // show and edit several lines.
                    var memo = _SmartPropertyGrid.AppendProperty(informationCategory, (int)MaintenanceFields.Memo, "Memo", _Maintenance, "Memo", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                    memo.Property.Look = new PropertyMultilineEditLook();
                    memo.Property.HeightMultiplier = 3;
                    
                    _SmartPropertyGrid.ExpandProperty(informationCategory, true);
                }
            }

            // Runs in both branches, so even the not-found placeholder gets a fitted label column.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Builds managed rows that hold their own values, because no object exists until
        /// SaveNewMaintenance inserts one. The rows use the same ids and highlighting as the edit
        /// grid.
        /// </summary>
        private void PopulateMaintenanceDataNew()
        {
            this.Text = "Add Maintenance";            

            var informationCategory = _SmartPropertyGrid.AppendRootCategory(-1, "Maintenance Information");
            _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)MaintenanceFields.Date, "Date", typeof(System.DateTime), DateTime.Today, "").Property.BackColor = Color.LightGoldenrodYellow;
            // Lookup entries with id 0 are the "nothing chosen" defaults. Validation rejects id 0,
            // so the user must pick each lookup before saving.
            _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)MaintenanceFields.Activity, "Activity", typeof(VELVATEC.Roadsoft.Culvert.OM.PCL.ActivityLookupValue), Lookups.ActivityLookup.GetByID(0), "", new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray())).Property.BackColor = Color.LightGoldenrodYellow;
            _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)MaintenanceFields.ActivityType, "Activity Type", typeof(VELVATEC.Roadsoft.Culvert.OM.PCL.ActivityTypeLookupValue), Lookups.ActivityTypeLookup.GetByID(0), "", new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityTypeLookup.ToArray())).Property.BackColor = Color.LightGoldenrodYellow;
            _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)MaintenanceFields.Authorization, "Authorization", typeof(VELVATEC.Roadsoft.Culvert.OM.PCL.WorkAuthorizationLookupValue), Lookups.WorkAuthorizationLookup.GetByID(0), "", new PropertyValueDisplayedAsAttribute(false, Lookups.WorkAuthorizationLookup.ToArray())).Property.BackColor = Color.LightGoldenrodYellow;
            var memo = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)MaintenanceFields.Memo, "Memo", typeof(System.String), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            memo.Property.Look = new PropertyMultilineEditLook();
            memo.Property.HeightMultiplier = 3;

            _SmartPropertyGrid.ExpandProperty(informationCategory, true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        #endregion

        #region Rating Methods
        /// <summary>
        /// Loads one rating and binds the summary rows to it. Element rows are rebuilt from the
        /// memo, because the Rating object stores them only as memo text. A missing rating gets a
        /// placeholder category.
        /// </summary>
        private void PopulateRatingDataExisting(int culvertID, int inspectionID)
        {
            this.Text = "Edit Rating";
            _Rating = Rating.GetRating(culvertID, inspectionID);
            if (_Rating == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Rating Not Found");
            }
            else
            {
                // BeginEdit lets CancelEdit undo changes that the bound rows write directly into
                // _Rating.
                _Rating.BeginEdit();

                var informationCategory = _SmartPropertyGrid.AppendRootCategory(-1, "Rating Information");
                PropertyEnumerator propEnum = null;
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)RatingFields.Date, "Date", _Rating, "Date", "Date of culvert rating.\nFormat: MM/DD/YYYY");
                propEnum.Property.BackColor = Color.LightGoldenrodYellow;
                // A new row takes the remaining height, and the hint label goes into row 1 across
                // both columns, between the grid and the buttons.
                _RooTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                _RooTableLayoutPanel.Controls.Add(_RequiredText, 0, 1);
                _RooTableLayoutPanel.SetColumnSpan(_RequiredText, 2);
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)RatingFields.CulvertRating, "Culvert Rating", _Rating, "CulvertRating", "Automatic selection based on lowest culvert element rating. Selection is editable.");
                // The element rows go under Culvert Rating, and their values are parsed from the
                // stored memo.
                AppendCulvertRatingComponents(propEnum, _Rating.Memo);
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)RatingFields.ChannelRating, "Channel Rating", _Rating, "ChannelRating", "Assessment of the stream channel which might affect the hydraulic performance of this culvert");
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)RatingFields.WaterwayRating, "Waterway Rating", _Rating, "WaterwayRating", "Assessment of the culvert's ability to handle peak flows (high water marks, watershed changes, and stream channel changes).");
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)RatingFields.Inspector, "Inspector", _Rating, "Inspector", "The name(s) of the inspector(s).");
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)RatingFields.Memo, "Memo", _Rating, "Memo", "Additional culvert rating information.", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                propEnum.Property.Look = new PropertyMultilineEditLook();
                propEnum.Property.HeightMultiplier = 3;
            }

            // Sets Save's initial state from the loaded date. It also runs when the rating was not
            // found; then the Date row is missing and nothing disables Save.
            UpdateSaveButton();
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Save is enabled unless the Date is missing, empty, unparseable, or in year 1900 or earlier. The
        /// loop walks ids -2 to -7, but only Date is tested and Memo is skipped. Any other field
        /// therefore never disables Save.
        /// </summary>
        private void UpdateSaveButton()
        {
            _SaveButton.Enabled = true;
            for (int i = (int)RatingFields.Date; i >= (int)RatingFields.Inspector; i--)
            {
                // The null-conditional gives a null string when the row has no property, and the
                // Date check below treats that like an empty date.
                var value = _SmartPropertyGrid.FindProperty(i).Property?.Value.GetValue().ToSafeString();
                if ((int)RatingFields.Memo == i)
                {
                    continue;
                }
                else if ((int)RatingFields.Date == i)
                {
                    DateTime date;
                    // For example, the year-1900 placeholder fails here, as does any text that
                    // DateTime.TryParse rejects under the current culture.
                    if (value.IsNullOrEmpty() || !DateTime.TryParse(value, out date) || date.Year <= 1900)
                    {
                        _SaveButton.Enabled = false;
                        continue;
                    }

                }
            }
        }

        /// <summary>
        /// Builds managed rating rows for a new rating, using the same ids and layout as the edit
        /// grid. SaveNewRating reads them back by id.
        /// </summary>
        private void PopulateRatingDataNew()
        {
            this.Text = "Add Rating";            

            var informationCategory = _SmartPropertyGrid.AppendRootCategory(-1, "Rating Information");
            PropertyEnumerator propEnum = null;
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)RatingFields.Date, "Date", typeof(System.DateTime), DateTime.Today, "Date of culvert rating.\nFormat: MM/DD/YYYY");
            propEnum.Property.BackColor = Color.LightGoldenrodYellow;
            _RooTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _RooTableLayoutPanel.Controls.Add(_RequiredText, 0, 1);
            _RooTableLayoutPanel.SetColumnSpan(_RequiredText, 2);
            propEnum.Property.BackColor = Color.LightGoldenrodYellow;
            // The three summary ratings start as NotRated. The Culvert Rating is only replaced
            // once an element gets a positive value.
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)RatingFields.CulvertRating, "Culvert Rating", typeof(CulvertChannelWaterwayRatings), CulvertChannelWaterwayRatings.NotRated, "Automatic selection based on lowest culvert element rating. Selection is editable.");
            // An empty memo gives every element a starting value of 0.
            AppendCulvertRatingComponents(propEnum, "");
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)RatingFields.ChannelRating, "Channel Rating", typeof(CulvertChannelWaterwayRatings), CulvertChannelWaterwayRatings.NotRated, "Assessment of the stream channel which might affect the hydraulic performance of this culvert");
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)RatingFields.WaterwayRating, "Waterway Rating", typeof(CulvertChannelWaterwayRatings), CulvertChannelWaterwayRatings.NotRated, "Assessment of the culvert's ability to handle peak flows (high water marks, watershed changes, and stream channel changes).");            
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)RatingFields.Inspector, "Inspector", typeof(System.String), String.Empty, "The name(s) of the inspector(s).");
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)RatingFields.Memo, "Memo", typeof(System.String), String.Empty, "Additional culvert rating information.", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            propEnum.Property.Look = new PropertyMultilineEditLook();
            propEnum.Property.HeightMultiplier = 3;

            // The default date is today, so Save starts enabled.
            UpdateSaveButton();
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Selection handler for rating forms: the required-field hint shows only while the Date
        /// row is selected. Both rating modes behave the same.
        /// </summary>
        private void _SmartPropertyGrid_Click(object sender, PropertySelectedEventArgs e)
        {
            try
            {
                // Selecting a row with no property returns before the id is read.
                if (e.PropertyEnum.Property == null)
                    return;
                int _PropertySelectedId = e.PropertyEnum.Property.Id;
                switch (_FormType)
                {
                    case ActivityFormLoad.RatingAdd:
                        if (_PropertySelectedId == (int)RatingFields.Date)
                        {
                            _RequiredText.Visible = true;
                        }                        
                        else
                        {
                            _RequiredText.Visible = false;
                        }
                        break;
                    case ActivityFormLoad.RatingEdit:
                        if (_PropertySelectedId == (int)RatingFields.Date)
                        {
                            _RequiredText.Visible = true;
                        }
                        else
                        {
                            _RequiredText.Visible = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region Scheduled Maintenance Methods
        /// <summary>
        /// Binds rows straight to _Culvert.scheduledMaintenance, so edits change the culvert until
        /// Save or Undo. The material rows sit under a reset checkbox and are shown only when the
        /// schedule already has a material type.
        /// </summary>
        private void PopulateScheduledMaintenance()
        {
            this.Text = "Edit Scheduled Maintenance/Inspection Activity";

            // A schedule with a material other than None opens with the reset box checked and the
            // material rows visible.
            bool showMaterialType = (_Culvert.scheduledMaintenance.MaterialType == MaterialType.None) ? false : true;
            var informationCategory = _SmartPropertyGrid.AppendRootCategory(_Culvert.ID, "Scheduled Maintenance/Inspection Activity");            
            // Appended first so it sits at the top. Clicking it raises HyperLinkPropertyClicked,
            // and the id routes it to the apply handler.
            var propEnum = _SmartPropertyGrid.AppendHyperLinkProperty(informationCategory, (int)ScheduledMaintenanceFields.ApplyActivity, "Apply Activity...", "");
            // Year, Month and Activity rows take the culvert's ID as row id. No handler looks them
            // up by id; validation reads the schedule object directly.
            propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, _Culvert.ID, "Year", _Culvert.scheduledMaintenance, "Year", "");
            propEnum.Property.BackColor = Color.LightGoldenrodYellow;
            propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, _Culvert.ID, "Month", _Culvert.scheduledMaintenance, "Month", "");
            propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, _Culvert.ID, "Activity", _Culvert.scheduledMaintenance, "Activity", "", new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
            propEnum.Property.BackColor = Color.LightGoldenrodYellow;
            //Allows user to set Culvert (MaterialType and Subtype) from schedule
            var resetEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)ScheduledMaintenanceFields.ResetCulvertType, "Reset Culvert Material?", typeof(System.Boolean), showMaterialType, "");
            resetEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            resetEnum.Property.Value.Look = new PropertyCheckboxLook();
            // Shows Yes and No beside the checkbox in place of the raw Boolean text.
            resetEnum.Property.Value.ResetDisplayedValues("Yes","No");
            // Material and subtype are children of the checkbox row, so expanding or collapsing it
            // shows or hides them together.
            propEnum = _SmartPropertyGrid.AppendProperty(resetEnum, (int)ScheduledMaintenanceFields.MaterialType, "Material", _Culvert.scheduledMaintenance, "MaterialType", "");
            _SmartPropertyGrid.ShowProperty(propEnum, showMaterialType);
            propEnum = _SmartPropertyGrid.AppendProperty(resetEnum, (int)ScheduledMaintenanceFields.MaterialSubType, "Material Subtype", _Culvert.scheduledMaintenance, "MaterialSubtype","", new PropertyValueDisplayedAsAttribute(false, Lookups.MaterialSubtypeLookup.ToArray()));
            _SmartPropertyGrid.ShowProperty(propEnum, showMaterialType);
            _SmartPropertyGrid.ExpandProperty(resetEnum, showMaterialType);
        }
        #endregion

        #region Work Order Methods

        /// <summary>
        /// Loads one work order and binds its rows. Rows that validation or the status handler need
        /// use WorkOrderFields ids, while the rest share the order's ID. A missing order gets a
        /// placeholder category.
        /// </summary>
        private void PopulateWorkOrderDataExisting(int culvertID, int WOID)
        {            
            this.Text = "Edit Work Order";
            // GetWorkOrder takes the work order id first and the culvert id second, the reverse of
            // the other loaders in this form.
            _WorkOrder = WorkOrder.GetWorkOrder(WOID, culvertID);
            if (_WorkOrder != null)
            {
                // BeginEdit lets Cancel revert edits the bound rows make to the order.
                _WorkOrder.BeginEdit();
                var informationCategory = _SmartPropertyGrid.AppendRootCategory(_WorkOrder.ID, "Work Order Information");
                PropertyEnumerator propEnum = null;
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", _WorkOrder, "UserWorkOrderID", "");
                propEnum.Property.BackColor = Color.LightGoldenrodYellow;
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)WorkOrderFields.EnteredDate, "Entered Date", _WorkOrder, "DateEntered", "");
                propEnum.Property.BackColor = Color.LightGoldenrodYellow;                
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)WorkOrderFields.Activity, "Activity", _WorkOrder, "Activity", "", new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
                propEnum.Property.BackColor = Color.LightGoldenrodYellow;
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)WorkOrderFields.Status, "Status", _WorkOrder, "Status", "");                                
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)WorkOrderFields.CompletedDate, "Completed Date", _WorkOrder, "DateCompleted", "");                                    
                // The completion date is visible only for completed orders. Changing Status
                // afterwards toggles it in the property-change handler.
                if(_WorkOrder.Status != StatusWorkOrder.Completed)
                {
                    _SmartPropertyGrid.ShowProperty(propEnum, false);
                }
                // These rows share the order's ID, so FindProperty with their WorkOrderFields ids
                // finds nothing in edit mode.
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, _WorkOrder.ID, "Priority", _WorkOrder, "Priority", "");
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, _WorkOrder.ID, "Assigned To", _WorkOrder, "AssignedTo", "");
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, _WorkOrder.ID, "Authorized By", _WorkOrder, "AuthorizedBy", "");
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, (int)WorkOrderFields.ShortDesc, "Short Desc.", _WorkOrder, "DescriptionShort", "");
                propEnum.Property.BackColor = Color.LightGoldenrodYellow;
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, _WorkOrder.ID, "Work Details", _WorkOrder, "Description", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                propEnum.Property.Look = new PropertyMultilineEditLook();
                propEnum.Property.HeightMultiplier = 3;
                propEnum = _SmartPropertyGrid.AppendProperty(informationCategory, _WorkOrder.ID, "Worker Comments", _WorkOrder, "Comments", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                propEnum.Property.Look = new PropertyMultilineEditLook();
                propEnum.Property.HeightMultiplier = 3;
            }
            else
                _SmartPropertyGrid.AppendRootCategory(0, "Work Order Not Found");

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Builds managed rows for a new order, giving each row its WorkOrderFields id.
        /// SaveNewWorkOrder reads every value back by those ids.
        /// </summary>
        private void PopulateWorkOrderDataNew()
        {            
            this.Text = "Add Work Order";

            var informationCategory = _SmartPropertyGrid.AppendRootCategory(-1, "Work Order Information");
            PropertyEnumerator propEnum = null;
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", typeof(System.String), "", "");
            propEnum.Property.BackColor = Color.LightGoldenrodYellow;
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.EnteredDate, "Entered Date", typeof(System.DateTime), DateTime.Today, "");
            propEnum.Property.BackColor = Color.LightGoldenrodYellow;
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.Activity, "Activity", typeof(VELVATEC.Roadsoft.Culvert.OM.PCL.ActivityLookupValue), Lookups.ActivityLookup.GetByID(0), "", new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
            propEnum.Property.BackColor = Color.LightGoldenrodYellow;
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.Status, "Status", typeof(VELVATEC.Roadsoft.Culvert.OM.PCL.StatusWorkOrder), StatusWorkOrder.NotCompleted, "");
            // The completion date needs a value even while hidden. It starts in year 1900 and
            // stays there unless Status becomes Completed, which stamps today.
            DateTime dummyDate = DateTime.Parse("01/01/1900 00:00:00");
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.CompletedDate, "Completed Date", typeof(DateTime), dummyDate, "");
            _SmartPropertyGrid.ShowProperty(propEnum, false);
            // New orders start as NotCompleted with High priority.
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.Priority, "Priority", typeof(VELVATEC.Roadsoft.Culvert.OM.PCL.PriorityWorkOrder), PriorityWorkOrder.High, "");
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.AssignedTo, "Assigned To", typeof(System.String), "", "");
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.AuthorizedBy, "Authorized By", typeof(System.String), "", "");
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.ShortDesc, "Short Desc.", typeof(System.String), "", "");
            propEnum.Property.BackColor = Color.LightGoldenrodYellow;
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.WorkDetails, "Work Details", typeof(System.String), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            propEnum.Property.Look = new PropertyMultilineEditLook();
            propEnum.Property.HeightMultiplier = 3;
            propEnum = _SmartPropertyGrid.AppendManagedProperty(informationCategory, (int)WorkOrderFields.Comments, "Worker Comments", typeof(System.String), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            propEnum.Property.Look = new PropertyMultilineEditLook();
            propEnum.Property.HeightMultiplier = 3;

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }
        #endregion

        #region SaveMethods

        /// <summary>
        /// Reads the managed rows, inserts one maintenance row for this culvert through a stored
        /// procedure, then reports the saved date and OK to the caller. Database errors throw out
        /// to the Save handler, which shows them and keeps the form open.
        /// </summary>
        private void SaveNewMaintenance()
        {
            DateTime date = (DateTime)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.Date).Property.Value.GetValue();
            // Dropping the time keeps every stored maintenance date at midnight, which is also the
            // value handed back through ActivityDate.
            date = date.Date;  //No time, only date should be stored.                        
            var activity = (VELVATEC.Roadsoft.Culvert.OM.PCL.ActivityLookupValue)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.Activity).Property.Value.GetValue();
            var type = (VELVATEC.Roadsoft.Culvert.OM.PCL.ActivityTypeLookupValue)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.ActivityType).Property.Value.GetValue();
            var authorization = (VELVATEC.Roadsoft.Culvert.OM.PCL.WorkAuthorizationLookupValue)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.Authorization).Property.Value.GetValue();
            PropertyEnumerator memoEnum = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Memo);
            memoEnum.Property.Look = new PropertyMultilineEditLook();
            memoEnum.Property.HeightMultiplier = 3;
            String memo = (String)memoEnum.Property.Value.GetValue();

            // The argument array alternates parameter name and value. Lookup values are sent as
            // their ids.
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.CulvertMaintenance_Insert", new object[] {
                "@CulvertID"      , _Culvert.ID,
                "@MaintDate"      , date,
                "@Activity"       , activity.ID,
                "@ActType"        , type.ID,
                "@Authorizat"     , authorization.ID,
                "@Memo"           , memo});
            
            // The caller reads ActivityDate after OK to locate the new entry.
            this._ActivityDate = date;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Reads the rating rows, folds the element ratings into the memo, and inserts one rating
        /// row. It then reports the date-only value and OK the same way as SaveNewMaintenance.
        /// </summary>
        private void SaveNewRating()
        {
            DateTime date = (DateTime)_SmartPropertyGrid.FindProperty((int)RatingFields.Date).Property.Value.GetValue();
            date = date.Date; //No time, only date should be stored.                        
            var culvertRating = (CulvertChannelWaterwayRatings)_SmartPropertyGrid.FindProperty((int)RatingFields.CulvertRating).Property.Value.GetValue();
            var channelRating = (CulvertChannelWaterwayRatings)_SmartPropertyGrid.FindProperty((int)RatingFields.ChannelRating).Property.Value.GetValue();            
            var waterwayRating = (CulvertChannelWaterwayRatings)_SmartPropertyGrid.FindProperty((int)RatingFields.WaterwayRating).Property.Value.GetValue();
            
            String memo = _SmartPropertyGrid.FindProperty((int)RatingFields.Memo).Property.Value.GetValue().ToSafeString();
            // The element ratings are stored only inside this memo text, which is why the edit
            // form can parse them back out of it.
            memo = BuildRatingMemo(memo);
            String inspector = (string)_SmartPropertyGrid.FindProperty((int)RatingFields.Inspector).Property.Value.GetValue();
            
            // The three ratings go to the database as their enum values. Name and value alternate
            // in the array.
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.CulvertRating_Insert", new object[] {
                "@CulvertID"      , _Culvert.ID,
                "@RatingDate"     , date,
                "@Rating"         , culvertRating,
                "@ChnnlRatng"     , channelRating,
                "@WatrwayRtg"     , waterwayRating,
                "@Inspector"      , inspector,
                "@Memo"           , memo});            
            this._ActivityDate = date;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Inserts a new work order through a stored procedure with typed parameters and reads the
        /// new id from an output parameter. On success it reloads the order into _WorkOrder and
        /// closes with OK. A negative id shows an error and leaves the form open.
        /// </summary>
        private void SaveNewWorkOrder()
        {
            string userWorkOrderID = string.Empty;
            string descShort = string.Empty;
            ActivityLookupValue activity = null;
            var propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Activity);
            // Activity, Work Order ID and Short Description keep their defaults when their rows
            // are missing. The remaining rows are read without that check.
            if (propEnum != null)
            {
                activity = (VELVATEC.Roadsoft.Culvert.OM.PCL.ActivityLookupValue)propEnum.Property.Value.GetValue();
            }
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.UserWorkOrderID);
            if (propEnum != null)
            {
                userWorkOrderID = (string)propEnum.Property.Value.GetValue();
            }         
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.ShortDesc);
            if (propEnum != null)
            {
                descShort = (string)propEnum.Property.Value.GetValue();
            }
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AssignedTo);
            string assignedTo = (string)propEnum.Property.Value.GetValue();
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AuthorizedBy);
            var authBy = (string)propEnum.Property.Value.GetValue();            
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Comments);
            string comments = (string)propEnum.Property.Value.GetValue();
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.WorkDetails);
            string workDetails = (string)propEnum.Property.Value.GetValue();
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
            var dateCompleted = (DateTime)propEnum.Property.Value.GetValue();
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.EnteredDate);
            var enteredDate = (DateTime)propEnum.Property.Value.GetValue();
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Priority);
            var priority = (VELVATEC.Roadsoft.Culvert.OM.PCL.PriorityWorkOrder)propEnum.Property.Value.GetValue();
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Status);
            StatusWorkOrder status = (StatusWorkOrder)propEnum.Property.Value.GetValue();
            long iRetVal = 0;
            // The using blocks dispose the command and connection even when ExecuteNonQuery
            // throws, and that exception reaches the Save handler.
            using (var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "CulvertWorkOrder_Insert";
                    cmd.Parameters.Add("@CulvertID", SqlDbType.Int).Value = _Culvert.ID;
                    cmd.Parameters.Add("@Activity", SqlDbType.TinyInt).Value = activity.ID;
                    cmd.Parameters.Add("@Status", SqlDbType.SmallInt).Value = status;
                    cmd.Parameters.Add("@Priority", SqlDbType.SmallInt).Value = priority;
                    // Both dates are sent without their time, as SmallDateTime. The completion
                    // date may still be the year-1900 placeholder when the order is not completed.
                    cmd.Parameters.Add("@EnteredDate", SqlDbType.SmallDateTime).Value = enteredDate.Date;
                    cmd.Parameters.Add("@ComplDate", SqlDbType.SmallDateTime).Value = dateCompleted.Date;
                    cmd.Parameters.Add("@ShortDesc", SqlDbType.VarChar, 80).Value = descShort;
                    cmd.Parameters.Add("@Description", SqlDbType.Text).Value = workDetails;
                    cmd.Parameters.Add("@WorkAuthBy", SqlDbType.VarChar, 50).Value = authBy;
                    cmd.Parameters.Add("@AssignedTo", SqlDbType.VarChar, 50).Value = assignedTo;
                    cmd.Parameters.Add("@WorkerComments", SqlDbType.Text).Value = comments;                    
                    cmd.Parameters.Add("@UserWorkOrderID", SqlDbType.VarChar, 25).Value = userWorkOrderID;
                    // The procedure returns the new order's id through this output parameter. It
                    // is read only after ExecuteNonQuery completes.
                    var outParam = new SqlParameter("@ID", SqlDbType.Int);
                    outParam.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(outParam);                    
                    cmd.ExecuteNonQuery();
                    iRetVal = int.Parse(cmd.Parameters["@ID"].Value.ToString());                    
                }
                conn.Close();
                // A negative id means nothing was inserted. The message box leaves the form open
                // so the user can retry.
                if (iRetVal < 0)
                {
                    MessageBox.Show(this, "Work Order not saved", "Work Order Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    int resultID;
                    int.TryParse(iRetVal.ToString(), out resultID);
                    // Reloading by the returned id gives the caller a complete WorkOrder object
                    // through the WorkOrder property.
                    _WorkOrder = WorkOrder.GetWorkOrder(resultID, _Culvert.ID);
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }
        #endregion

        #region Validation Methods
        /// <summary>
        /// Checks the four highlighted fields in order and stops at the first failure, showing a
        /// message. Save then breaks out and keeps the form open.
        /// </summary>
        private bool ValidateMaintenanceData()
        {
            String dateS = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Date).Property.Value.GetValue().ToSafeString();
            DateTime date;
            // ToSafeString turns the stored value into text before TryParse. Empty text,
            // unparseable text or a year of 1900 or earlier is rejected.
            if (dateS.IsNullOrEmpty() || !DateTime.TryParse(dateS, out date) || date.Year <= 1900)
            {
                MessageBox.Show(this, "Please choose a valid date.", "Choose Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            var activity = (VELVATEC.Roadsoft.Culvert.OM.PCL.ActivityLookupValue)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.Activity).Property.Value.GetValue();
            // Each lookup defaults to its id-0 entry, so id 0 means the user never picked one.
            if (activity.ID == 0)
            {
                MessageBox.Show(this, "Please choose an Activity.", "Choose Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            var type = (VELVATEC.Roadsoft.Culvert.OM.PCL.ActivityTypeLookupValue)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.ActivityType).Property.Value.GetValue();
            if (type.ID == 0)
            {
                MessageBox.Show(this, "Please choose an Activity Type.", "Choose Activity Type", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            var authorization = (VELVATEC.Roadsoft.Culvert.OM.PCL.WorkAuthorizationLookupValue)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.Authorization).Property.Value.GetValue();
            if (authorization.ID == 0)
            {
                MessageBox.Show(this, "Please choose an Authorization.", "Choose Authorization", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }            
            return true;
        }

        //Scheduled Maintenance
        private bool ValidateScheduledMaintenanceData()
        {
            // The year must be between 2000 and 2099 inclusive, so 1999 and 2100 are both
            // rejected. This also runs before Apply Activity.
            if (_Culvert.scheduledMaintenance.Year < 2000 || _Culvert.scheduledMaintenance.Year > 2099)
            {
                MessageBox.Show(this, "Please choose a valid year.", "Choose Year", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // Activity id 0 is the empty lookup entry, so a schedule needs a chosen activity to be
            // saved or applied.
            if(_Culvert.scheduledMaintenance.Activity.ID == 0)
            {
                MessageBox.Show(this, "Please choose an activity.", "Choose Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        //RatingForm
        private bool ValidateRatingData()
        {
            // Date checking for ratings happens through UpdateSaveButton, which disables Save for
            // a bad date, so this method rejects nothing.
            return true;
        }

        /// <summary>
        /// Checks Work Order ID, Entered Date, Activity and Short Description, the highlighted
        /// rows, in that order, showing a message and stopping at the first failure. A row that
        /// cannot be found fails with a generic message.
        /// </summary>
        private bool ValidateWorkOrderData()
        {
            var propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.UserWorkOrderID);
            if (propEnum != null)
            {
                // The managed and bound values are read as strings, so an empty Work Order ID has
                // length 0.
                if (((string)propEnum.Property.Value.GetValue()).Length == 0)
                {
                    MessageBox.Show(this, "Please enter a Work Order ID.", "Enter Work Order ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.EnteredDate);
            String dateS = propEnum.Property.Value.GetValue().ToSafeString();
            DateTime date;
            // Same date rule as maintenance: empty, unparseable, or in year 1900 or earlier is
            // rejected.
            if (dateS.IsNullOrEmpty() || !DateTime.TryParse(dateS, out date) || date.Year <= 1900)
            {
                MessageBox.Show(this, "Please choose a valid date.", "Choose Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Activity);
            if (propEnum != null)
            {
                var activity = (VELVATEC.Roadsoft.Culvert.OM.PCL.ActivityLookupValue)propEnum.Property.Value.GetValue();
                if (activity.ID == 0)
                {
                    MessageBox.Show(this, "Please choose an Activity.", "Choose Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            propEnum = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.ShortDesc);
            if(propEnum != null)
            {
                if(((string)propEnum.Property.Value.GetValue()).Length == 0)
                {
                    MessageBox.Show(this, "Please enter a Short Description.", "Enter Short Description", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }
        #endregion
    }
}
