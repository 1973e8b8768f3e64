/*
 * Shows the driveway record held by a DrivewayDataManager in a property grid and lets the user
 * edit, save, undo, delete, print, apply defaults to or add a reminder for it. When the manager
 * reports a new CurrentDriveway, _DrivewayDataManager_PropertyChanged hooks that record's
 * custom-field events and calls PopulateDrivewayGrid. That method first runs CheckForChanges on
 * the previously shown record, then rebuilds the grid groups, choosing rows from the module
 * settings. Unsaved state comes from the record's DataChanged flag and from custom-field dirty
 * events, and UpdateUnsavedChangesIndication turns it into the look of the Save and Undo buttons.
 * The lookup rows and their edit links are tracked in _zlkPropEnums, so a global lookup refresh
 * can swap them without a full rebuild, and results leave the form through the PrintRequested,
 * DrivewayUpdated and EditPointRequest events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;

using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VisualHint.SmartPropertyGrid;

using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Driveway
{
    internal partial class DrivewayForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Source of the current driveway; the form reads and replaces CurrentDriveway on it and
        /// listens to its PropertyChanged.
        /// </summary>
        private DrivewayDataManager _DrivewayDataManager;
        /// <summary>
        /// Set to null by _ViewManager_Disposed, after which DrivewayLayer yields null.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Per-module flags that decide which rows PopulateDrivewayGrid adds, plus the default
        /// settings handed to the defaults dialog.
        /// </summary>
        private DrivewayModuleSettings _Settings;
        /// <summary>
        /// The defaults dialog while it is open; its FormClosed handler sets this back to null.
        /// </summary>
        private DrivewayDefaultsForm _DrivewayDefaultsFormDockParent = null;
        /// <summary>
        /// Decided once in the constructor from the user's Driveway permissions. While true,
        /// PopulateDrivewayGrid adds no edit links and DrivewayForm_Load disables editing controls.
        /// </summary>
        private Boolean _ReadOnly = false;
        /// <summary>
        /// Set when a custom-field table reports itself dirty, so CheckForChanges can prompt even
        /// if the record's own DataChanged is false; cleared whenever the indication is refreshed
        /// as clean.
        /// </summary>
        private Boolean _CustomFieldsChanged = false;
        /// <summary>
        /// The record last rendered in the grid, or null when nothing is shown or right after a
        /// delete. CheckForChanges prefers it over CurrentDriveway so edits to the old record are
        /// caught after the manager has already moved on.
        /// </summary>
        OM.Driveway _Driveway = null;
        /// <summary>
        /// Edit-link rows for the five lookup-backed fields, by slot: 0 culvert type, 1 drive type,
        /// 2 exit structure, 3 entrance structure, 4 surface type. A slot is filled only when its
        /// link was added, and LookupTriggers_RefreshLookups uses MoveParent on it to reach the
        /// lookup row.
        /// </summary>
        PropertyEnumerator[] _zlkPropEnums = new PropertyEnumerator[5];

        /// <summary>
        /// Kept in a field so the lambda built in _DefaultButton_Click can refer to itself and
        /// detach from FormClosed.
        /// </summary>
        FormClosedEventHandler DwayDel;

        /// <summary>
        /// The subscriptions below dereference viewManager and CurrentDriveway directly, so both
        /// must be non-null when the form is built.
        /// </summary>
        public DrivewayForm(DrivewayDataManager drivewayDataManager, ViewManager viewManager, DrivewayModuleSettings settings)
        {
            // Only the data manager is checked here; everything the form does reads from it.
            if (drivewayDataManager == null)
            {
                throw new ArgumentNullException("drivewayDataManager", "Parameter 'drivewayDataManager' can not be null.");
            }
            // Must run first: it creates the buttons and grid that the following lines configure.
            InitializeComponent();
            _DeleteButton.Image = Shared.Properties.Resources.delete;
            _SaveButton.Image = Shared.Properties.Resources.disk;
            _UndoButton.Image = Shared.Properties.Resources.undo_blue;
            _DefaultButton.Image = Roadsoft.Driveway.Properties.Resources.application_cascade;
            _PrintButton.Image = Shared.Properties.Resources.printer;

            // Grid style and unit tab stops are applied before any rows exist, ahead of the first
            // PopulateDrivewayGrid call at the end of the constructor.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SmartPropertyGrid.SetTabStopOnUnits();

            _DrivewayDataManager = drivewayDataManager;
            _ViewManager = viewManager;
            _Settings = settings;

            // Lets the form drop its reference when the view manager goes away, so DrivewayLayer
            // stops reaching into a disposed object.
            _ViewManager.Disposed += _ViewManager_Disposed;
            // Switching the current driveway on the manager drives grid rebuilds through this
            // handler.
            _DrivewayDataManager.PropertyChanged += _DrivewayDataManager_PropertyChanged;
            // These hooks apply to the record present at construction; later records are hooked in
            // _DrivewayDataManager_PropertyChanged.
            _DrivewayDataManager.CurrentDriveway.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;
            _DrivewayDataManager.CurrentDriveway.CustomFields.CustomFieldsDefinitionChanged += CustomFields_CustomFieldsDefinitionChanged;

            // Any value edited in the grid re-evaluates the unsaved state, which reads DataChanged
            // from the bound record.
            _SmartPropertyGrid.PropertyChanged += _SmartPropertyGrid_PropertyChanged;
            
            //add a handler for lookup changes
            Shared.Lookups.LookupTriggers.RefreshLookups += LookupTriggers_RefreshLookups;
            // The lookup trigger event is static and would otherwise keep this form reachable
            // after disposal; removal errors are ignored.
            this.Disposed += (sender, args) =>
            {
                // remove the lookup change event handler
                try { Shared.Lookups.LookupTriggers.RefreshLookups -= LookupTriggers_RefreshLookups; }
                catch (Exception) { }
            };

            // Anything other than ReadWrite permission, for example read-only or none, makes the
            // form read-only.
            _ReadOnly = false;
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Driveway] != ModulePermissions.ReadWrite)
            {
                _ReadOnly = true;
            }

            // First build; _Driveway is still null here, so CheckForChanges looks at
            // CurrentDriveway.
            PopulateDrivewayGrid();
        }

        /// <summary>
        /// The map layer holding driveway shapes in the current view, used to delete and refresh
        /// shapes after delete and save.
        /// </summary>
        BuiltinMapLayer DrivewayLayer
        {
            get
            {
                // Null once _ViewManager has been cleared; CurrentView itself is not null-checked.
                return (BuiltinMapLayer)_ViewManager?.CurrentView.MapLayers[RoadsoftLayerType.Driveway];
            }
        }
        #region Save Before Changing or Closing
        /// <summary>
        /// Offers to save the record currently shown before the grid is rebuilt, then refreshes the
        /// Save and Undo appearance.
        /// </summary>
        public void CheckForChanges()
        {
            // After the manager switches records, _Driveway still points at the one that was being
            // edited, so that one is checked rather than the new selection.
            OM.Driveway shownDriveway = _Driveway ?? _DrivewayDataManager.CurrentDriveway;
            if (shownDriveway != null)
            {
                // The record is cast to DrivewayLocation to read DataChanged. If the cast
                // fails, the `as` yields null.
                Boolean dataChanged = (shownDriveway as DrivewayLocation).DataChanged;
                // Either the record's own fields or its custom-field data can trigger the prompt.
                if (dataChanged || _CustomFieldsChanged)
                {
                    // Only a Yes answer saves; on No nothing is written here and the method
                    // continues to refresh the indication.
                    if (MessageBox.Show(this, "Save changes?  (If you say no, changes will be discarded.)", "Unsaved Culvert Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        shownDriveway.Save();
                    }
                }
            }
            // Runs whether or not a prompt was shown; when DataChanged is now false this also
            // clears _CustomFieldsChanged.
            UpdateUnsavedChangesIndication();
        }

        #region Print Data
        /// <summary>
        /// Builds a single-row table describing CurrentDriveway for printing; it reads
        /// CurrentDriveway without a null check, so it needs a selected driveway.
        /// </summary>
        DataTable GetDrivewayDataTable()
        {
            using (DataTable table = new DataTable())
            {
                // Column order here must match the positional values in Rows.Add below, 45 columns
                // in all.
                table.Columns.Add("PRNo", typeof(int));
                table.Columns.Add("Address", typeof(int));
                table.Columns.Add("RefDist", typeof(string));
                table.Columns.Add("RefInt", typeof(string));
                table.Columns.Add("MP", typeof(decimal));
                table.Columns.Add("RoadName", typeof(string));
                table.Columns.Add("sLong", typeof(decimal));
                table.Columns.Add("sLat", typeof(decimal));
                table.Columns.Add("ParcelNum", typeof(string));
                table.Columns.Add("sDesc", typeof(string));
                table.Columns.Add("DriveType", typeof(string));
                table.Columns.Add("SurfType", typeof(string));
                table.Columns.Add("SurfWidth", typeof(int));
                table.Columns.Add("SurfaceWidthUnit", typeof(string));
                table.Columns.Add("SurfLength", typeof(int));
                table.Columns.Add("SurfaceLengthUnit", typeof(string));
                table.Columns.Add("Slope", typeof(int));
                table.Columns.Add("LeftSight", typeof(int));
                table.Columns.Add("LeftSightUnit", typeof(string));
                table.Columns.Add("RightSight", typeof(int));
                table.Columns.Add("RightSightUnit", typeof(string));
                table.Columns.Add("RadiusRight", typeof(int));
                table.Columns.Add("RadiusRightUnit", typeof(string));
                table.Columns.Add("RadiusLeft", typeof(int));
                table.Columns.Add("RadiusLeftUnit", typeof(string));
                table.Columns.Add("PermitNum", typeof(string));
                table.Columns.Add("FlareRight", typeof(int));
                table.Columns.Add("FlareRightUnit", typeof(string));
                table.Columns.Add("FlareLeft", typeof(int));
                table.Columns.Add("FlareLeftUnit", typeof(string));
                table.Columns.Add("TrafficSep", typeof(bool));
                table.Columns.Add("MultiUnit", typeof(bool));
                table.Columns.Add("CulvType", typeof(string));
                table.Columns.Add("CulvEntr", typeof(string));
                table.Columns.Add("CulvExit", typeof(string));
                table.Columns.Add("CulvCond", typeof(string));
                table.Columns.Add("CulvSize", typeof(string));
                table.Columns.Add("CulvSizeUnit", typeof(string));
                table.Columns.Add("CulvLength", typeof(string));
                table.Columns.Add("CulvLengthUnit", typeof(string));
                table.Columns.Add("Hazard", typeof(bool));
                table.Columns.Add("Memo", typeof(string));
                table.Columns.Add("CSMP", typeof(decimal));
                table.Columns.Add("CS", typeof(int));
                table.Columns.Add("IS_STATE", typeof(bool));

                // Values are positional and paired with the columns above. RefDist is composed
                // text: ReferenceMiles 0.25 and ReferenceFeet 1320 give "0.25 mi. (1320 ft.)".
                // Lookup-backed fields are turned into text with ToString or GetDescription, and
                // the last value is true only when the current framework's jurisdiction type is
                // State.
                table.Rows.Add(_DrivewayDataManager.CurrentDriveway.PRNo,
                                        _DrivewayDataManager.CurrentDriveway.Address,
                                        _DrivewayDataManager.CurrentDriveway.ReferenceMiles.ToString() + " mi. (" + _DrivewayDataManager.CurrentDriveway.ReferenceFeet.ToString() + " ft.)",
                                        _DrivewayDataManager.CurrentDriveway.IntersectionName,
                                        _DrivewayDataManager.CurrentDriveway.Milepoint,
                                        _DrivewayDataManager.CurrentDriveway.PR.Name,
                                        _DrivewayDataManager.CurrentDriveway.Longitude,
                                        _DrivewayDataManager.CurrentDriveway.Latitude,
                                        _DrivewayDataManager.CurrentDriveway.ParcelNumber,
                                        _DrivewayDataManager.CurrentDriveway.Description,
                                        _DrivewayDataManager.CurrentDriveway.DriveType.ToString(),
                                        _DrivewayDataManager.CurrentDriveway.SurfaceType.ToString(),
                                        _DrivewayDataManager.CurrentDriveway.SurfaceWidth,
                                        _DrivewayDataManager.CurrentDriveway.SurfaceWidthUnit,
                                        _DrivewayDataManager.CurrentDriveway.SurfaceLength,
                                        _DrivewayDataManager.CurrentDriveway.SurfaceLengthUnit,
                                        _DrivewayDataManager.CurrentDriveway.Slope,
                                        _DrivewayDataManager.CurrentDriveway.LeftSight,
                                        _DrivewayDataManager.CurrentDriveway.LeftSightUnit,
                                        _DrivewayDataManager.CurrentDriveway.RightSight,
                                        _DrivewayDataManager.CurrentDriveway.RightSightUnit,
                                        _DrivewayDataManager.CurrentDriveway.RightRadius,
                                        _DrivewayDataManager.CurrentDriveway.RightRadiusUnit,
                                        _DrivewayDataManager.CurrentDriveway.LeftRadius,
                                        _DrivewayDataManager.CurrentDriveway.LeftRadiusUnit,
                                        _DrivewayDataManager.CurrentDriveway.PermitNumber,
                                        _DrivewayDataManager.CurrentDriveway.RightFlare,
                                        _DrivewayDataManager.CurrentDriveway.RightFlareUnit,
                                        _DrivewayDataManager.CurrentDriveway.LeftFlare,
                                        _DrivewayDataManager.CurrentDriveway.LeftFlareUnit,
                                        _DrivewayDataManager.CurrentDriveway.TrafficSeparator,
                                        _DrivewayDataManager.CurrentDriveway.MultiUnit,
                                        _DrivewayDataManager.CurrentDriveway.culvert.Type.ToString(),
                                        _DrivewayDataManager.CurrentDriveway.culvert.EntranceStructure.ToString(),
                                        _DrivewayDataManager.CurrentDriveway.culvert.ExitStructure.ToString(),
                                        _DrivewayDataManager.CurrentDriveway.culvert.Condition.GetDescription().ToString(),
                                        _DrivewayDataManager.CurrentDriveway.culvert.Size.ToString(),
                                        _DrivewayDataManager.CurrentDriveway.culvert.SizeUnit.GetDescription(),
                                        _DrivewayDataManager.CurrentDriveway.culvert.LengthString,
                                        _DrivewayDataManager.CurrentDriveway.culvert.LengthUnit.GetDescription(),
                                        _DrivewayDataManager.CurrentDriveway.culvert.Hazard,
                                        _DrivewayDataManager.CurrentDriveway.Memo,
                                        _DrivewayDataManager.CurrentDriveway.CSMP,
                                        _DrivewayDataManager.CurrentDriveway.ControlSection,
                                        (_DrivewayDataManager.ModuleManager.ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.State)
                                        );

                return table;
            }
        }
        #endregion

        /// <summary>
        /// Negative ids mark link and lookup rows and some categories; ordinary data rows use the
        /// driveway's ID, so the hyperlink handler's switch never matches them.
        /// </summary>
        enum PropertyIDs : int { DeleteDriveway=-1, EditLocation = -2, DrivewayType = -3, CulvertType = -4, EntranceStructure = -5, 
                    ExitStructure = -6, CulvertCategory = -7, DrivewayCategory=-8, DrivewayIdentification=-9, SurfaceType=-10 }

        /// <summary>
        /// Populate driveway grid with the current driveway location data.
        /// </summary>
        public void PopulateDrivewayGrid()
        {
            // Must come before Clear so any pending edits to the previously shown record are
            // offered for saving.
            CheckForChanges();
            // The grid is rebuilt from scratch on each call.
            _SmartPropertyGrid.Clear();

            // With no selection, only a placeholder category is shown and _Driveway is cleared, so
            // later checks fall back to CurrentDriveway.
            if (_DrivewayDataManager.CurrentDriveway == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Driveway Selected");
                _Driveway = null;
            }
            else
            {
                _Driveway = _DrivewayDataManager.CurrentDriveway;
                // Every plain data row reuses this id; only rows that need to be told apart on
                // click get a PropertyIDs value.
                int rootid = _Driveway.ID;
                PropertyEnumerator parentProp;
                
                #region Driveway Location group

                parentProp = (PropertyEnumerator)_SmartPropertyGrid.AppendRootCategory(0, "Driveway Location");
                // Save is enabled here only for writable users; Print is enabled regardless.
                if (!_ReadOnly)
                        _SaveButton.Enabled = true;
                _PrintButton.Enabled = true;

                // Adding GPS Button as link property to Driveway location to throw an edit location event on click
                if (!_ReadOnly)
                {
                    // Clicking this link reaches the EditLocation case of the hyperlink handler,
                    // which asks for confirmation and raises EditPointRequest.
                    PropertyEnumerator P = (PropertyEnumerator)_SmartPropertyGrid.AppendHyperLinkProperty(parentProp, (int)PropertyIDs.EditLocation, "Edit Location...", "Edit the current location of the Driveway.");
                    P.Property.Tag = "Location";
                }               
                // Adding City
                if (_Settings.ShowCityTwp)
                {
                    _SmartPropertyGrid.AppendProperty(parentProp, rootid, "City/Twp", _Driveway, "CityTwp", "The city or township where the driveway is located");
                }
                // Adding Reference Intersection
                if (_Settings.ShowReferenceIntersection)
                {
                    PropertyEnumerator interProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Reference Int.", _Driveway, "IntersectionName", "The intersection from which the point marking is referenced");
                    // The reference intersection and the milepoint are shown but cannot be edited
                    // in the grid.
                    interProp.SetPropertyReadOnly();
                }
                // Adding reference to distance
                if (_Settings.ShowReferenceDistance)
                {
                    _SmartPropertyGrid.AppendProperty(parentProp, rootid, "Reference Dist.", _Driveway, "ReferenceDistance", "The intersection from which the point marking is referenced");
                }
                // Adding milepoint
                if (_Settings.ShowMilepoint)
                {
                    PropertyEnumerator mileProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Milepoint", _Driveway, "Milepoint", "The milepoint where the driveway is along the road");
                    mileProp.SetPropertyReadOnly();
                }

                // The GPS subcategory sits under Driveway Location.
                if (_Settings.ShowGPSInformation)
                {
                    // Adding in new group for GPS coords
                    PropertyEnumerator groupProp = (PropertyEnumerator)_SmartPropertyGrid.AppendSubCategory(parentProp, 0, "GPS Coordinates");
                    PropertyEnumerator prop = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(groupProp, rootid, "GPS Located", _Driveway, "IsGPS", "Indication of driveway collection by GPS point rather than reference distance or milepoint");
                    var lookupOwnerH = prop.Property.Value;
                    // Displays the boolean as Yes or No instead of True or False.
                    lookupOwnerH.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });
                    prop.SetPropertyReadOnly();

                    // Latitude and longitude rows exist only for GPS-located driveways, and both
                    // are read-only.
                    if (_Driveway.IsGPS)
                    {
                        prop = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(groupProp, rootid, "Latitude", _Driveway, "Latitude", "Angular distance of this driveway north or south of the earth's equator");
                        prop.SetPropertyReadOnly();
                        prop = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(groupProp, rootid, "Longitude", _Driveway, "Longitude", "Angular distance of this driveway east or west of the meridian at Greenwich, England");
                        prop.SetPropertyReadOnly();    
                    } 
                }

                #endregion

                #region Driveway Identification group
                // This category carries a PropertyIDs value rather than 0.
                parentProp = (PropertyEnumerator)_SmartPropertyGrid.AppendRootCategory((int)PropertyIDs.DrivewayIdentification, "Driveway Identification");
                // Adding Address
                if (_Settings.ShowAddress)
                {
                    PropertyEnumerator Prop = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Address No.", _Driveway, "AddressString", "Physical address of this location");
                    // Address accepts values from 0 to 9999999.
                    Prop.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(0, 9999999);
                }
                // Adding Name
                if (_Settings.ShowName)
                {
                    PropertyEnumerator Prop = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Name", _Driveway, "Description", "Name of resident at this location");
                    // Name is limited to 50 characters, like the parcel number below.
                    Prop.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(50);
                }
                // Adding Parcel Number
                if (_Settings.ShowParcel)
                {
                    PropertyEnumerator Prop = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Parcel No.", _Driveway, "ParcelNumber", "The number assigned to parcels of real property by the tax assessor of a jurisdiction for record-keeping purposes");
                    Prop.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(50);
                }
                // Adding Permit Number
                if (_Settings.ShowPermit)
                {
                    PropertyEnumerator Prop = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Permit No.", _Driveway, "PermitNumber", "A driveway permit is the authorization required by regulators before construction commences on a new driveway");
                    // Permit numbers are limited to 20 characters.
                    Prop.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(20);
                }
                #endregion

                #region Driveway specifications group
                parentProp = (PropertyEnumerator)_SmartPropertyGrid.AppendRootCategory((int)PropertyIDs.DrivewayCategory, "Driveway Specifications");
                // Adding Driveway type
                PropertyEnumerator DriveTypePropEnum = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, (int)PropertyIDs.DrivewayType, "Drive Type", _Driveway, "DriveType", "Driveway is used as a private drive, commercial, or other types", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.DriveTypeLookup.ToArray()));
                if (!_ReadOnly)
                {
                    // The link is appended as a child of the lookup row;
                    // LookupTriggers_RefreshLookups depends on that parent-child link when it
                    // calls MoveParent.
                    DriveTypePropEnum = (PropertyEnumerator)_SmartPropertyGrid.AppendHyperLinkProperty(DriveTypePropEnum, (int)PropertyIDs.DrivewayType, "Add/Edit Driveway Type...", "Edit existing or create new Driveway Type.");
                    DriveTypePropEnum.Property.Tag = "Drive";
                    _zlkPropEnums[1] = DriveTypePropEnum;
                }
                // Adding Surface Type
                if (_Settings.ShowSurfType)
                {
                    // Reuses DriveTypePropEnum for the surface type row.
                    DriveTypePropEnum = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Surface Type", _Driveway, "SurfaceType", "Driveway surface material", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.DrivewaySurfaceTypeLookup.ToArray()));
                }
                // The surface link is appended under whatever DriveTypePropEnum holds now: the
                // Surface Type row when ShowSurfType is on, otherwise the drive type link from
                // above.
                if (!_ReadOnly)
                {
                    DriveTypePropEnum = (PropertyEnumerator)_SmartPropertyGrid.AppendHyperLinkProperty(DriveTypePropEnum, (int)PropertyIDs.SurfaceType, "Add/Edit Driveway Surface Type...", "Edit existing or create new Driveway Surface Type.");
                    DriveTypePropEnum.Property.Tag = "Surface";
                    _zlkPropEnums[4] = DriveTypePropEnum;
                }
                // Adding surface width
                if (_Settings.ShowSurfWidth)
                {
                    // Measured rows follow one pattern: the main value is the string form of the
                    // number, a second value named "unit" binds the unit property, and the unit
                    // look and "editunit" feel let both be shown and edited in one cell.
                    PropertyEnumerator SurfWidthProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Surface Width", _Driveway, "SurfaceWidthString", "Driveway width at ROW");
                    // Width accepts 0 to 9999; the same range is used for the other measured rows
                    // except slope.
                    SurfWidthProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                    SurfWidthProp.Property.AddValue("unit", _Driveway, "SurfaceWidthUnit");
                    SurfWidthProp.Property.Look = new PropertyUnitLook();
                    SurfWidthProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                }
                // Adding surface length
                if (_Settings.ShowSurfLength)
                {
                    PropertyEnumerator SurfLengthProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Surface Length", _Driveway, "SurfaceLengthString", "Driveway length");
                    SurfLengthProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                    SurfLengthProp.Property.AddValue("unit", _Driveway, "SurfaceLengthUnit");
                    SurfLengthProp.Property.Look = new PropertyUnitLook();
                    SurfLengthProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                }
                // Adding slope
                if (_Settings.ShowSlope)
                {
                    // Slope accepts -90 to 90 and has no unit value.
                    PropertyEnumerator SlopeProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Slope", _Driveway, "SlopeString", "The steepness or grade of the driveway");
                    SlopeProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)-90, (short)90);
                }
                // Adding traffic separator
                if (_Settings.ShowTraffSep)
                {
                    PropertyEnumerator TrafSepProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Traffic Separator", _Driveway, "TrafficSeparator", "Is there a median between the entry and exit?");
                    var lookupOwnerG = TrafSepProp.Property.Value;
                    // Shown as Yes or No.
                    lookupOwnerG.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });
                }
                // Adding left sight distance
                if (_Settings.ShowSightDistL)
                {
                    PropertyEnumerator LSightProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Left Sight Dist.", _Driveway, "LeftSightString", "The driver's line of sight to the left when exiting the driveway");
                    LSightProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                    LSightProp.Property.AddValue("unit", _Driveway, "LeftSightUnit");
                    LSightProp.Property.Look = new PropertyUnitLook();
                    LSightProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                }
                // Adding Right sight distance
                if (_Settings.ShowSightDistR)
                {
                    PropertyEnumerator RSightProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Right Sight Dist.", _Driveway, "RightSightString", "The driver's line of sight to the right when exiting the driveway");
                    RSightProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                    RSightProp.Property.AddValue("unit", _Driveway, "RightSightUnit");
                    RSightProp.Property.Look = new PropertyUnitLook();
                    RSightProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                }
                // Adding left radius
                if (_Settings.ShowRadiusL)
                {
                    PropertyEnumerator LRadiusProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Left Radius", _Driveway, "LeftRadiusString", "The vehicle turn radius when entering the driveway");
                    LRadiusProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                    LRadiusProp.Property.AddValue("unit", _Driveway, "LeftRadiusUnit");
                    LRadiusProp.Property.Look = new PropertyUnitLook();
                    LRadiusProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                }
                // Adding right radius
                if (_Settings.ShowRadiusR)
                {
                    PropertyEnumerator RRadiusProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Right Radius", _Driveway, "RightRadiusString", "The vehicle turn radius when exiting the driveway");
                    RRadiusProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                    RRadiusProp.Property.AddValue("unit", _Driveway, "RightRadiusUnit");
                    RRadiusProp.Property.Look = new PropertyUnitLook();
                    RRadiusProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                }
                // Adding left flare
                if (_Settings.ShowFlareL)
                {
                    PropertyEnumerator LFlareProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Left Flare", _Driveway, "LeftFlareString", "Degree that the end of the driveway is widened to minimize the imact of vehicles on the adjacent left landscaping when maneuvering into and out of the driveway");
                    LFlareProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                    LFlareProp.Property.AddValue("unit", _Driveway, "LeftFlareUnit");
                    LFlareProp.Property.Look = new PropertyUnitLook();
                    LFlareProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                }
                // Adding right flare
                if (_Settings.ShowFlareR)
                {
                    PropertyEnumerator RFlareProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(parentProp, rootid, "Right Flare", _Driveway, "RightFlareString", "Degree that the end of the driveway is widened to minimize the imact of vehicles on the adjacent right landscaping when maneuvering into and out of the driveway");
                    RFlareProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                    RFlareProp.Property.AddValue("unit", _Driveway, "RightFlareUnit");
                    RFlareProp.Property.Look = new PropertyUnitLook();
                    RFlareProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                }

                #endregion
                #region Miscellaneous
                // The Miscellaneous subcategory is created only when at least one of its rows is
                // enabled, and it sits under Driveway Specifications because parentProp still
                // points there.
                if (_Settings.ShowMultiUnit || _Settings.ShowMemo)
                {
                    PropertyEnumerator groupProp = (PropertyEnumerator)_SmartPropertyGrid.AppendSubCategory(parentProp, 0, "Miscellaneous");
                    if (_Settings.ShowMultiUnit)
                    {
                        PropertyEnumerator prop = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(groupProp, rootid, "Multi-unit", _Driveway, "MultiUnit", "A driveway with more than one address");
                        var lookupOwnerB = prop.Property.Value;
                        lookupOwnerB.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });
                    }
                    if (_Settings.ShowMemo)
                    {
                        PropertyEnumerator prop = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(groupProp, rootid, "Memo", _Driveway, "Memo", "Additional information for this driveway");
                        // Memo gets a multiline editor three rows tall.
                        prop.Property.Look = new PropertyMultilineEditLook();
                        prop.Property.HeightMultiplier = 3;
                    }
                }
                #endregion
                #region Culvert Group

                // The Culvert subcategory is created only if any culvert row is enabled; it
                // carries PropertyIDs.CulvertCategory.
                if (_Settings.ShowCulvType || _Settings.ShowEntranceStr || _Settings.ShowExitStr || _Settings.ShowCulvSize || _Settings.ShowCulvLength || _Settings.ShowCulvHazard || _Settings.ShowCulvCond)
                {
                    PropertyEnumerator cparentProp = (PropertyEnumerator)_SmartPropertyGrid.AppendSubCategory(parentProp, (int)PropertyIDs.CulvertCategory, "Culvert");
                    if (_Settings.ShowCulvType)
                    {
                        // Adding Culvert Type
                        PropertyEnumerator CulvTypeProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(cparentProp, (int)PropertyIDs.CulvertType, "Culvert Type", _Driveway.culvert, "Type", "Material this culvert is made of", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.CulvertTypeLookup.ToArray()));
                        if (!_ReadOnly)
                        {
                            CulvTypeProp = (PropertyEnumerator)_SmartPropertyGrid.AppendHyperLinkProperty(CulvTypeProp, (int)PropertyIDs.CulvertType, "Add/Edit Culvert Types...", "Edit existing or create new Culvert Types.");
                            CulvTypeProp.Property.Tag = "Culvert";
                            // Stored in slot 0 for lookup refreshes.
                            _zlkPropEnums[0] = CulvTypeProp;
                        }
                    }
                    if (_Settings.ShowEntranceStr)
                    {
                        // Local aliases for the grid and culvert category; AppendProperty here
                        // returns a PropertyEnumerator without a cast.
                        PropertyGrid pg = _SmartPropertyGrid;
                        PropertyEnumerator pe = cparentProp;
                        // Adding Entrance Structure
                        PropertyEnumerator EntStructProp = pg.AppendProperty(
                                                                            pe,
                                                                            (int)PropertyIDs.EntranceStructure, 
                                                                            "Entrance Structure",
                                                                            _Driveway.culvert,
                                                                            "EntranceStructure", 
                                                                            "Structure that best describes the culvert entrance", 
                                                                            new PropertyValueDisplayedAsAttribute(false, OM.Lookups.EndStructureLookup.ToArray())
                                                                            );
                        if (!_ReadOnly)
                        {
                            EntStructProp = (PropertyEnumerator)pg.AppendHyperLinkProperty(EntStructProp, (int)PropertyIDs.EntranceStructure, "Add/Edit Entrance Structure...", "Edit existing or create new Entrance/Exit Structure.");
                            EntStructProp.Property.Tag = "Exit";
                            // Entrance structure link goes in slot 3.
                            _zlkPropEnums[3] = EntStructProp;
                        }
                    }
                    if (_Settings.ShowExitStr)
                    {
                        PropertyGrid pg = _SmartPropertyGrid;
                        PropertyEnumerator pe = cparentProp;
                        // Adding Exit Structure
                        PropertyEnumerator ExStructProp = pg.AppendProperty(
                                                                            pe,
                                                                            (int)PropertyIDs.ExitStructure,
                                                                            "Exit Structure",
                                                                            _Driveway.culvert,
                                                                            "ExitStructure", 
                                                                            "Structure that best describes the culvert exit", 
                                                                            new PropertyValueDisplayedAsAttribute(false, OM.Lookups.EndStructureLookup.ToArray())
                                                                            );
                        if (!_ReadOnly)
                        {
                            ExStructProp = (PropertyEnumerator)pg.AppendHyperLinkProperty(ExStructProp, (int)PropertyIDs.ExitStructure, "Add/Edit Exit Structure...", "Edit existing or create new Entrance/Exit Structure.");
                            ExStructProp.Property.Tag = "Exit";
                            // Exit structure link goes in slot 2.
                            _zlkPropEnums[2] = ExStructProp;
                        }
                    }
                    if (_Settings.ShowCulvSize)
                    {
                        // Adding size
                        PropertyEnumerator SizeProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(cparentProp, rootid, "Size", _Driveway.culvert, "SizeString", "The height or diameter of the culvert");
                        SizeProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                        SizeProp.Property.AddValue("unit", _Driveway.culvert, "SizeUnit");
                        SizeProp.Property.Look = new PropertyUnitLook();
                        SizeProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                    }
                    if (_Settings.ShowCulvLength)
                    {
                        // Adding length
                        PropertyEnumerator CLength = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(cparentProp, rootid, "Length", _Driveway.culvert, "LengthString", "Horizontal distance of the culvert from inlet to outlet");
                        CLength.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)9999);
                        CLength.Property.AddValue("unit", _Driveway.culvert, "LengthUnit");
                        CLength.Property.Look = new PropertyUnitLook();
                        CLength.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                    }
                    // Adding hazard y/n
                    if (_Settings.ShowCulvHazard)
                    {
                        PropertyEnumerator HazProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(cparentProp, rootid, "Hazard", _Driveway.culvert, "Hazard", "Does this culvert present a hazard?");
                        var lookupOwnerF = HazProp.Property.Value;
                        lookupOwnerF.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });
                    }
                    // Adding condition
                    if (_Settings.ShowCulvCond)
                    {
                        // Condition has no displayed-values attribute and no edit link.
                        PropertyEnumerator CondProp = (PropertyEnumerator)_SmartPropertyGrid.AppendProperty(cparentProp, rootid, "Condition", _Driveway.culvert, "Condition", "The condition this culvert is in");
                    }
                }

                #endregion
                // Set only after rows exist and replaces the TabToNextProperty mode set in
                // InitializeComponent.
                _SmartPropertyGrid.TabKeyNavigationMode = PropertyGrid.TabKeyNavigationModes.TabToNextCharacter | PropertyGrid.TabKeyNavigationModes.TabToNextCategory |
                    PropertyGrid.TabKeyNavigationModes.TabToNextComment | PropertyGrid.TabKeyNavigationModes.TabToNextDescriptor |
                    PropertyGrid.TabKeyNavigationModes.TabToNextValue | PropertyGrid.TabKeyNavigationModes.ValueEditInPlace;
                // Resizes the label column to fit the labels just added, then repaints.
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.Refresh();
            }
            // This also runs for the "No Driveway Selected" case, where _Driveway has been
            // cleared.
            UpdateUnsavedChangesIndication();
        }
        #endregion

        /// <summary>
        /// Drives the Save and Undo look from the given flag or the shown record's DataChanged,
        /// whichever is true.
        /// </summary>
        void UpdateUnsavedChangesIndication(bool unsaved = false)
        {
            // A caller passing true wins even when DataChanged is false, as
            // CustomData_DirtyStateChanged does.
            if (_Driveway != null && _Driveway.DataChanged)
                unsaved = true;
            // A new Font is built from the current one with only the style changed.
            _SaveButton.Font = new Font(_SaveButton.Font, unsaved ? FontStyle.Bold : FontStyle.Regular);
            _SaveButton.ForeColor = unsaved ? Color.Red : SystemColors.ControlText;
            _UndoButton.Font = new Font(_UndoButton.Font, unsaved ? FontStyle.Bold : FontStyle.Regular);
            _UndoButton.ForeColor = unsaved ? Color.Red : SystemColors.ControlText;
            // Undo is enabled only while there are unsaved changes.
            _UndoButton.Enabled = unsaved;
            // Example: after a save, DataChanged is false and the default false is passed, so
            // buttons return to normal and the custom-fields flag is cleared as well.
            if (unsaved == false)
            {
                _CustomFieldsChanged = false;
            }
        }

        /// <summary>
        /// Reacts only when a custom-field table becomes dirty; a change back to clean is ignored
        /// here.
        /// </summary>
        void CustomData_DirtyStateChanged(object sender, EventArgs e)
        {
            if (((ICustomFieldTableInstance)sender).IsDirty)
            {
                _CustomFieldsChanged = true;
                UpdateUnsavedChangesIndication(true);
            }
        }

        /// <summary>
        /// Attaches DirtyStateChanged to the CustomData of the current driveway at the time the
        /// definition changes.
        /// </summary>
        void CustomFields_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
        {
            if (_DrivewayDataManager != null)
            {
                _DrivewayDataManager.CurrentDriveway.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;
            }
        }

        /// <summary>
        /// Read-only mode takes effect on Load, after the constructor has already built the grid.
        /// </summary>
        private void DrivewayForm_Load(object sender, EventArgs e)
        {
            if (_ReadOnly)
            {
                _SaveButton.Enabled = false;
                _DeleteButton.Enabled = false;
                _SmartPropertyGrid.Enabled = false;
                _DefaultButton.Enabled = false;
                // Marks the header so the disabled state is explained.
                _DrivewayLabel.Text += " (Read Only)";
            }
        }

        /// <summary>
        /// Only the CurrentDriveway change matters; other property names are ignored.
        /// </summary>
        private void _DrivewayDataManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentDriveway")
            {
                try
                {
                    // The manager can outlive this form, so a change after the grid is disposed is
                    // skipped.
                    if (!_SmartPropertyGrid.IsDisposed)
                    {
                        if (_DrivewayDataManager.CurrentDriveway != null)
                        {
                            // Hooks the new record's custom fields before the rebuild, so dirty
                            // custom data on it is tracked.
                            _DrivewayDataManager.CurrentDriveway.CustomFields.CustomFieldsDefinitionChanged += CustomFields_CustomFieldsDefinitionChanged;
                            _DrivewayDataManager.CurrentDriveway.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;
                        }
                        // The rebuild starts with CheckForChanges on the record that was shown
                        // before.
                        PopulateDrivewayGrid();
                    }
                }
                catch (Exception ex)
                {
                    // Errors during the rebuild are shown to the user instead of escaping the
                    // event.
                    CommonUtils.DisplayException(ex, this);
                }
            }
        }
        #region Grid and Button Handlers
        /// <summary>
        /// Dispatches on the id of the clicked link row; each lookup case edits its lookup, reloads
        /// it, then rebuilds the grid so the dropdown shows the new entries.
        /// </summary>
        void _DrivewaySmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // Called before any lookup is used; its result is not kept here.
                OM.Lookups.Instance();
                int id = e.PropertyEnum.Property.Id;
                // The user's Driveway permissions are passed to the lookup editor.
                ModulePermissions perms = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Driveway];
                switch (id)
                {
                    case (int)PropertyIDs.EditLocation:
                        // The confirmation box has no owner window, unlike the one in
                        // CheckForChanges.
                        if (MessageBox.Show("Edit the Driveway Location?", "Edit Location", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            OnPointEdit();
                        }
                        // Location editing is handed to subscribers of EditPointRequest through
                        // OnPointEdit.
                        return;
                    case (int)PropertyIDs.CulvertType:
                        EnhancedLookupTableEditForm.EditLookup(OM.Lookups.Instance().ModuleType, (IEnhancedLookup<EnhancedLookupValue>)OM.Lookups.CulvertTypeLookup, perms);
                        // The lookup is reloaded after the editor closes so the rebuilt row lists
                        // current values.
                        OM.Lookups.CulvertTypeLookup.Refresh();
                        PopulateDrivewayGrid();
                        return;
                    case (int)PropertyIDs.DrivewayType:
                        EnhancedLookupTableEditForm.EditLookup(OM.Lookups.Instance().ModuleType, (IEnhancedLookup<EnhancedLookupValue>)OM.Lookups.DriveTypeLookup, perms);
                        OM.Lookups.DriveTypeLookup.Refresh();
                        PopulateDrivewayGrid();
                        return;
                    case (int)PropertyIDs.EntranceStructure:
                        // Entrance and exit structures share one lookup, so both links edit
                        // EndStructureLookup.
                        EnhancedLookupTableEditForm.EditLookup(OM.Lookups.Instance().ModuleType, (IEnhancedLookup<EnhancedLookupValue>)OM.Lookups.EndStructureLookup, perms);
                        OM.Lookups.EndStructureLookup.Refresh();
                        PopulateDrivewayGrid();
                        return;
                    case (int)PropertyIDs.ExitStructure:
                        EnhancedLookupTableEditForm.EditLookup(OM.Lookups.Instance().ModuleType, (IEnhancedLookup<EnhancedLookupValue>)OM.Lookups.EndStructureLookup, perms);
                        OM.Lookups.EndStructureLookup.Refresh();
                        PopulateDrivewayGrid();
                        return;
                    case (int)PropertyIDs.SurfaceType:
                        EnhancedLookupTableEditForm.EditLookup(OM.Lookups.Instance().ModuleType, (IEnhancedLookup<EnhancedLookupValue>)OM.Lookups.DrivewaySurfaceTypeLookup, perms);
                        OM.Lookups.DrivewaySurfaceTypeLookup.Refresh();
                        PopulateDrivewayGrid();
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Re-fits the label column whenever the pointer enters the grid.
        /// </summary>
        private void _DrivewaySmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                _SmartPropertyGrid.AdjustLabelColumn();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _DefaultButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens without a selected driveway.
                if (_DrivewayDataManager.CurrentDriveway == null) return;
                _DrivewayDefaultsFormDockParent = new DrivewayDefaultsForm(_DrivewayDataManager, _Settings.DrivewayDefaultSettings);

                // On close the grid is rebuilt to show applied defaults, the handler detaches
                // itself through DwayDel, and the dialog reference is cleared.
                DwayDel = new FormClosedEventHandler((foo, ee) =>
                {
                    PopulateDrivewayGrid();
                    _DrivewayDefaultsFormDockParent.FormClosed -= DwayDel;
                    _DrivewayDefaultsFormDockParent = null;
                });
                _DrivewayDefaultsFormDockParent.FormClosed += DwayDel;
                // Shown modally, so the FormClosed handler runs before this call returns.
                _DrivewayDefaultsFormDockParent.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Deletes the current driveway from the manager and its shape from the map, after
        /// confirmation.
        /// </summary>
        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            if (_DrivewayDataManager.CurrentDriveway == null) {
                MessageBox.Show("No Driveway Selected", "No Driveway Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show("Delete Driveway?", "Delete Driveway", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;

            // The UID is read before deletion because the map shape is keyed by it and
            // CurrentDriveway can change during the delete.
            int pid = _DrivewayDataManager.CurrentDriveway.UID;
            // Cleared first so the later rebuild's CheckForChanges does not prompt about the
            // record just removed.
            _Driveway = null;
            _DrivewayDataManager.DeleteCurrentDriveway();

            // delete from the map
            using (new HushHelper(MapLayer.UpdateHushSync))
            {
                // The shape removal runs inside a HushHelper scope created with
                // MapLayer.UpdateHushSync.
                DrivewayLayer.DeleteShape(pid);
            }
            // With no parent container, the module manager's map layer is updated and the grid is
            // left as is; otherwise the driveway layer is updated and the grid rebuilt.
            if (Parent == null)
            {
                _Settings.ModuleManager.MapLayer.Update();
            }
            else
            {
                DrivewayLayer.Update();
                PopulateDrivewayGrid();
            }
        }
        #endregion

        /// <summary>
        /// Opens the reminder dialog for the shown driveway; with nothing shown it does nothing.
        /// </summary>
        private void _addReminderButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_Driveway == null) return;
                // The reminder is tied to the driveway's ID, while map shapes use its UID.
                using (ReminderAddForm f = new ReminderAddForm(_ViewManager, _Driveway.ID))
                {
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds the table from CurrentDriveway and hands it to PrintRequested
                // subscribers; any error, including no current driveway, is displayed.
                OnPrintRequested(GetDrivewayDataTable());
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Saves the current driveway, announces it, refreshes its map shape and then resets the
        /// unsaved indication.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            if (_DrivewayDataManager.CurrentDriveway == null)
                return;
            _DrivewayDataManager.CurrentDriveway.Save();
            // Subscribers to DrivewayUpdated receive the saved record.
            this.OnDrivewayUpdated(_DrivewayDataManager.CurrentDriveway);
            // Only this one shape, found by UID, is marked as updated on the layer.
            DrivewayLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.SingleShape, _DrivewayDataManager.CurrentDriveway.UID);
            // Runs after Save so DataChanged is expected to read false and the buttons return to
            // normal.
            UpdateUnsavedChangesIndication();
        }

        /// <summary>
        /// Fires after any grid edit so the buttons reflect the bound record's DataChanged right
        /// away.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                UpdateUnsavedChangesIndication();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        
        /// <summary>
        /// Throws away edits by replacing the current driveway with a new object built from the
        /// same ID, then rebuilding the grid.
        /// </summary>
        private void _UndoButton_Click(object sender, EventArgs e)
        {
            // Detached first so the discarded record's custom data no longer marks the form dirty.
            _DrivewayDataManager.CurrentDriveway.CustomFields.CustomData.DirtyStateChanged -= CustomData_DirtyStateChanged;
            OM.Driveway check = new OM.Driveway(_DrivewayDataManager.CurrentDriveway.ID);
            // _Driveway is pointed at the fresh object before the rebuild, so CheckForChanges
            // examines it and not the edited one.
            _Driveway = check;
            // Replacing CurrentDriveway on the manager keeps the manager and form on the same
            // object.
            _DrivewayDataManager.CurrentDriveway = check;
            PopulateDrivewayGrid();
        }

        /// <summary>
        /// Clearing the reference makes DrivewayLayer evaluate to null from now on.
        /// </summary>
        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            _ViewManager = null;
        }

        /// <summary>
        /// Responds to a global lookup change: reloads the lookups and swaps each tracked lookup
        /// row for a new one built from the fresh values, without rebuilding the whole grid.
        /// </summary>
        private void LookupTriggers_RefreshLookups(object sender, EventArgs e)
        {
            try{
                // recreate the lookups
                OM.Lookups.RefreshLookups();

                // recreate the property grid culvert and driveway lookups
                OM.Driveway temp = _DrivewayDataManager.CurrentDriveway;
                // Each block below runs only when its _zlkPropEnums slot holds a link from the
                // last grid build.
                if (temp != null)
                {
                    // Each block below follows the same steps: reach the lookup row through the
                    // stored link, insert a replacement with current lookup values, hang a new
                    // link under it, delete the old row and remember the new link.
                    PropertyEnumerator parentProp = null;
                    PropertyEnumerator tempProp, newProp;

                    // change culverts
                    if (_zlkPropEnums[0] != null)
                    {
                        // The stored entry is the link, so MoveParent yields the lookup row that
                        // owns it.
                        parentProp = _zlkPropEnums[0].MoveParent();
                        // The replacement row gets an empty comment, unlike the one added in
                        // PopulateDrivewayGrid.
                        tempProp = _SmartPropertyGrid.InsertProperty(parentProp, (int)PropertyIDs.CulvertType, "Culvert Type", temp.culvert, "Type", "",
                                new PropertyValueDisplayedAsAttribute(false, OM.Lookups.CulvertTypeLookup.ToArray()));
                        newProp = _SmartPropertyGrid.AppendHyperLinkProperty(tempProp, (int)PropertyIDs.CulvertType, "Add/Edit Culvert Types...", "Edit existing or create new Culvert Types.");
                        newProp.Property.Tag = "Culvert";
                        // Deleting the old lookup row removes it from the grid after the
                        // replacement exists.
                        _SmartPropertyGrid.DeleteProperty(parentProp);
                        // The slot now tracks the new link so the next refresh finds the right
                        // row.
                        _zlkPropEnums[0] = newProp;
                    }

                    // change entrance 
                    if (_zlkPropEnums[3] != null)
                    {
                        parentProp = _zlkPropEnums[3].MoveParent();
                        tempProp = _SmartPropertyGrid.InsertProperty(parentProp, (int)PropertyIDs.EntranceStructure, "Entrance Structure", temp.culvert, "EntranceStructure", "",
                                new PropertyValueDisplayedAsAttribute(false, OM.Lookups.EndStructureLookup.ToArray()));
                        newProp = _SmartPropertyGrid.AppendHyperLinkProperty(tempProp, (int)PropertyIDs.EntranceStructure, "Add/Edit Entrance Structure...", "Edit existing or create new Entrance/Exit Structure.");
                        // Here the entrance link is tagged "Entrance".
                        newProp.Property.Tag = "Entrance";
                        _SmartPropertyGrid.DeleteProperty(parentProp);
                        _zlkPropEnums[3] = newProp;
                    }

                    // change exit
                    if (_zlkPropEnums[2] != null)
                    {
                        parentProp = _zlkPropEnums[2].MoveParent();
                        tempProp = _SmartPropertyGrid.InsertProperty(parentProp, (int)PropertyIDs.ExitStructure, "Exit Structure", temp.culvert, "ExitStructure", "",
                                new PropertyValueDisplayedAsAttribute(false, OM.Lookups.EndStructureLookup.ToArray()));
                        newProp = _SmartPropertyGrid.AppendHyperLinkProperty(tempProp, (int)PropertyIDs.ExitStructure, "Add/Edit Exit Structure...", "Edit existing or create new Entrance/Exit Structure.");
                        newProp.Property.Tag = "Exit";
                        _SmartPropertyGrid.DeleteProperty(parentProp);
                        _zlkPropEnums[2] = newProp;
                    }

                    // change drive type
                    if (_zlkPropEnums[1] != null)
                    {
                        parentProp = _zlkPropEnums[1].MoveParent();
                        tempProp = _SmartPropertyGrid.InsertProperty(parentProp, (int)PropertyIDs.DrivewayType, "Drive Type", temp, "DriveType", "",
                                new PropertyValueDisplayedAsAttribute(false, OM.Lookups.DriveTypeLookup.ToArray()));
                        newProp = _SmartPropertyGrid.AppendHyperLinkProperty(tempProp, (int)PropertyIDs.DrivewayType, "Add/Edit Driveway Type...", "Edit existing or create new Driveway Type.");
                        newProp.Property.Tag = "Drive";
                        _SmartPropertyGrid.DeleteProperty(parentProp);
                        _zlkPropEnums[1] = newProp;
                    }

                    // change surface type
                    if (_zlkPropEnums[4] != null)
                    {
                        parentProp = _zlkPropEnums[4].MoveParent();
                        tempProp = _SmartPropertyGrid.InsertProperty(parentProp, (int)PropertyIDs.SurfaceType, "Surface Type", temp, "SurfaceType", "",
                                new PropertyValueDisplayedAsAttribute(false, OM.Lookups.DrivewaySurfaceTypeLookup.ToArray()));
                        newProp = _SmartPropertyGrid.AppendHyperLinkProperty(tempProp, (int)PropertyIDs.SurfaceType, "Add/Edit Driveway Surface Type...", "Edit existing or create new Driveway Surface Type.");
                        newProp.Property.Tag = "Surface";
                        _SmartPropertyGrid.DeleteProperty(parentProp);
                        _zlkPropEnums[4] = newProp;
                    }

                }
            }
            catch (Exception ex) { CommonUtils.DisplayException(ex); }
        }

        #region Events
        /// <summary>
        /// Copies the delegate to a local before the null check so an unsubscribe between check and
        /// call cannot leave a null invocation.
        /// </summary>
        private void OnDrivewayUpdated(VELVATEC.Roadsoft.Driveway.OM.Driveway driveway)
        {
            UpdateDrivewayEventHandler drivewayUpdatedEvent = DrivewayUpdated;
            if (drivewayUpdatedEvent != null)
            {
                drivewayUpdatedEvent(new UpdateDrivewayEventArgs(driveway));
            }
        }

        /// <summary>
        /// Raised by the Print button with a one-row table for the current driveway.
        /// </summary>
        public event PrintRequestedEventHandler PrintRequested;

        /// <summary>
        /// Same local-copy pattern as OnDrivewayUpdated.
        /// </summary>
        private void OnPrintRequested(DataTable drivewayTable)
        {
            PrintRequestedEventHandler printRequestedEvent = PrintRequested;
            if (printRequestedEvent != null)
            {
                printRequestedEvent(new PrintRequestedEventArgs(drivewayTable));
            }
        }

        /// <summary>
        /// Raised after the Save button has stored the current driveway.
        /// </summary>
        public event UpdateDrivewayEventHandler DrivewayUpdated;

        /// <summary>
        /// An event that is raised, when the point should be edited
        /// </summary>
        public event EventHandler EditPointRequest;

        /// <summary>
        /// Raised only from the EditLocation link after the user confirms.
        /// </summary>
        private void OnPointEdit()
        {
            EventHandler temp = EditPointRequest;
            if (temp != null)
            {
                temp(this, EventArgs.Empty);
            }
        }
        #endregion
    }

}
