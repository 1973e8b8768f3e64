/*
 * Shows the selected guardrail record in a property grid for editing, keeps the Save and Undo
 * buttons in step with edits, and raises events for location editing, printing and saved updates.
 * A shared data manager drives the form. Its selection-change event offers to save or reload the
 * previous record and then rebuilds the grid. Its data-change event restyles the Save and Undo
 * buttons. The form also follows a view manager and its current view so it can reach the guardrail
 * map layer and refresh or remove shapes after a save or delete. Read-only mode is set in the
 * constructor from the user's module permission and applied when the grid is filled and when the
 * form loads.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Documentation;

using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Guardrail {
	internal partial class GuardrailModuleForm : RSLDCBaseDockableForm {

		/// <summary>
		/// Source of the selected guardrail record; its two events drive grid rebuilds and the
		/// unsaved-changes styling, and Dispose detaches both handlers.
		/// </summary>
		private GuardrailDataManager _GuardrailDataManager;
		private VELVATEC.Roadsoft.Core.ViewManager _ViewManager;

		/// <summary>
		/// Change this only through the CurrentView property, so that a Disposed handler is
		/// attached to exactly one view and the layer field follows that view.
		/// </summary>
		private VELVATEC.Roadsoft.Core.View _CurrentView;
		private VELVATEC.Roadsoft.Core.BuiltinMapLayer _GuardrailLayer;
		/// <summary>
		/// True when the user's permission for the guardrail module is anything other than
		/// ReadWrite.
		/// </summary>
		private Boolean _ReadOnly;

		/// <summary>
		/// Dock parent; the constructor subscribes to its RefreshForms event, which rebuilds the
		/// grid.
		/// </summary>
		private GuardrailModuleDockParent _Parent;

		/// <summary>
		/// For cheap access to matching fields whose ID is -1 & -2
		/// </summary>
		private enum MatchingFields : int {
			/// <summary>
			/// Every other grid row is added with ID zero, so these negative IDs are unique and
			/// FindProperty returns exactly the paired reflector rows.
			/// </summary>
			HasReflectors = -1,
			ReflectorCount = -2
		};

        /// <summary>
        /// The PropertyChanged handler switches on the changed row's display name, so these strings
        /// must match the labels used when the reflector rows are built.
        /// </summary>
        internal const String HAS_REFLECTORS = "Has Reflectors"; 
        internal const String REFLECTOR_COUNT = "Reflector Count";

		#region EVENTS

		public event UpdateGuardrailEventHandler GuardrailUpdated;

		/// <summary>
		/// Wraps the record in event args and passes them to subscribers; the Save handler calls
		/// this after the record is written.
		/// </summary>
		private void OnGuardrailUpdated( VELVATEC.Roadsoft.Guardrail.OM.Guardrail guardrail )
        {
			var e = new UpdateGuardrailEventArgs( guardrail );

			if (e != null) {
				GuardrailUpdated(e);
			}
		}


		public event EditGuardrailLocationRequestedEventHandler EditGuardrailLocationRequested;

        /// <summary>
        /// Key used for a hush scope while the location-edit event runs; the selection-change
        /// handler checks it with IsKeyHushed and skips its save prompt while it is active.
        /// </summary>
        private const String HUSH_KEY = "STFU";
		/// <summary>
		/// Builds the args from the current record before any subscriber runs, then raises the
		/// event inside the hush scope. A selection change caused by the location edit therefore
		/// does not ask to save or discard; the Location hyperlink already offered a save through
		/// CheckForChanges.
		/// </summary>
		private void OnEditGuardrailLocationRequested() {
            var e = new GuardrailLocationEditEventArgs(_GuardrailDataManager.CurrentGuardrailData);
		    using (HushHelper hush = new HushHelper(HUSH_KEY))
		    {
                // Copying the delegate to a local means a handler removed between the null test
                // and the call cannot leave a null delegate to invoke.
                var routeChanged = EditGuardrailLocationRequested;
                if (routeChanged == null)
                    return;
                routeChanged(this, e);
		    }
        }

		public event PrintGuardrailRequestedEventHandler PrintGuardrailRequested;

		/// <summary>
		/// Passes only the record ID to subscribers; nothing happens when there are none.
		/// </summary>
		private void OnPrintGuardrailRequested( int grailID ) {
			PrintGuardrailRequestedEventHandler printGuardrail = this.PrintGuardrailRequested;

			if (printGuardrail != null)
				printGuardrail(grailID);
		}

		/// <summary>
		/// Rebuilds the grid when the dock parent asks all of its forms to refresh.
		/// </summary>
		private void GuardrailModuleDockParent_RefreshForms(Object owner, EventArgs e) {
			this.PopulateGuardrailGrid();
		}

		/// <summary>
		/// Runs after construction. In read-only mode the whole grid is disabled, so no field can
		/// be edited, and Save is turned off.
		/// </summary>
		private void GuardrailModuleForm_Load(Object sender, EventArgs e) {
			if (_ReadOnly) {
				this._SaveButton.Enabled = false;
			}

			if (_ReadOnly) {
				this._SmartPropertyGrid.Enabled = false;
			}
		}

		#endregion


		#region PROPERTIES

		private BuiltinMapLayer GuardrailLayer {
			get { return _GuardrailLayer; }
			set { _GuardrailLayer = value; }
		}

		/// <summary>
		/// The setter moves the Disposed subscription from the old view to the new one and resolves
		/// the guardrail layer again; assigning null clears the layer, so GuardrailLayer is null
		/// whenever there is no view. Assigning the same view does nothing.
		/// </summary>
		private VELVATEC.Roadsoft.Core.View CurrentView {
			get { return _CurrentView; }
			set {
				if (_CurrentView != value) {
					if (_CurrentView != null) {
						_CurrentView.Disposed -= _CurrentView_Disposed;
						this.GuardrailLayer = null;
					}

					_CurrentView = value;

					if (_CurrentView != null) {
						_CurrentView.Disposed += _CurrentView_Disposed;
						// The map layer entry for the guardrail layer type must be a
						// BuiltinMapLayer, or this cast throws.
						this.GuardrailLayer = (VELVATEC.Roadsoft.Core.BuiltinMapLayer)_CurrentView.MapLayers[ DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Guardrail ];
					}
				}
			}
		}

		/// <summary>
		/// Same swap pattern as CurrentView. Because the setter assigns CurrentView, replacing or
		/// clearing the view manager also moves or clears the view and the layer.
		/// </summary>
		private ViewManager ViewManager {
			get { return _ViewManager; }
			set {
				if (_ViewManager != value) {
					if (_ViewManager != null) {
						_ViewManager.PropertyChanged -= _ViewManager_PropertyChanged;
						_ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
						_ViewManager.Disposed -= _ViewManager_Disposed;
						this.CurrentView = null;
					}

					_ViewManager = value;

					if (_ViewManager != null) {
						_ViewManager.PropertyChanged += _ViewManager_PropertyChanged;
						_ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
						_ViewManager.Disposed += _ViewManager_Disposed;
						this.CurrentView = _ViewManager.CurrentView;
					}
				}
			}
		}

		#endregion

		#region Constructor & Dispose

		/// <summary>
		/// Order matters: controls must exist before images and grid events are set, and the
		/// read-only flag is computed before the first PopulateGuardrailGrid, which reads it to
		/// decide whether to enable Save.
		/// </summary>
		public GuardrailModuleForm(GuardrailModuleDockParent parent, GuardrailDataManager grailDataManager, ViewManager viewManager)
			: base() {

			InitializeComponent();

			_SaveButton.Image        = VELVATEC.Roadsoft.Shared.Properties.Resources.disk;
			_UndoButton.Image        = VELVATEC.Roadsoft.Shared.Properties.Resources.undo_green;
			_PrintButton.Image       = VELVATEC.Roadsoft.Shared.Properties.Resources.printer;

            // Applies the shared grid style and tab settings, then hooks the in-place-control and
            // hyperlink events that the grid rows depend on.
            this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SmartPropertyGrid.SetTabStopOnUnits();
            _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
			_SmartPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;
			
			_GuardrailDataManager = grailDataManager;
			_GuardrailDataManager.GuardrailSelectionChanged += _GuardrailDataManager_GuardrailSelectionChanged;
			_GuardrailDataManager.GuardrailDataChanged += _GuardrailDataManager_GuardrailDataChanged;

			_Parent = parent;
			parent.RefreshForms += GuardrailModuleDockParent_RefreshForms;

			this.ViewManager = viewManager;

			_ReadOnly = false;
            // Any permission value other than ReadWrite puts the form into read-only mode.
            if (VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Guardrail] != DALRINOR.Roadsoft.Shared.PCL.ModulePermissions.ReadWrite)
            {
				_ReadOnly = true;
			}

			PopulateGuardrailGrid();
		}

		#endregion

		#region Event Handlers
		/// <summary>
		/// Clearing the property detaches every view-manager handler and cascades to clear the view
		/// and the layer; exceptions are shown to the user rather than leaving the event.
		/// </summary>
		private void _ViewManager_Disposed( Object sender, EventArgs e ) {
			try {
				this.ViewManager = null;
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// A disposed view is dropped together with its guardrail layer, so later code sees
		/// GuardrailLayer as null.
		/// </summary>
		private void _CurrentView_Disposed(Object sender, EventArgs e) {
			try {
				this.CurrentView = null;
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Follows the active view so GuardrailLayer always belongs to the view the user is working
		/// in.
		/// </summary>
		private void _ViewManager_CurrentViewChanged( Object sender, EventArgs e ) {
			try {
				this.CurrentView = _ViewManager.CurrentView;
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Any property change on the view manager enables Undo and Save; the assignment is skipped
		/// when Undo is already enabled.
		/// </summary>
		private void _ViewManager_PropertyChanged( Object sender, System.ComponentModel.PropertyChangedEventArgs e ) {
			try {
				if (!_UndoButton.Enabled) {
					_UndoButton.Enabled = true;
					_SaveButton.Enabled = true;
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _GuardrailDataManager_GuardrailDataChanged( Object sender, EventArgs e ) {
			try {
				ToggleUnsavedChangesIndication();
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Receives the record that was selected before the change. When not hushed and that record
		/// has unsaved edits, Yes saves it and No reloads it by its ID, discarding the edits. The
		/// grid is then rebuilt for the new selection and the button styling refreshed.
		/// </summary>
		private void _GuardrailDataManager_GuardrailSelectionChanged(VELVATEC.Roadsoft.Guardrail.OM.Guardrail previousGuardrail)
        {
			try
			{
                if (!HushHelper.IsKeyHushed(HUSH_KEY))
                {
                    if (previousGuardrail != null && previousGuardrail.DataChanged)
                    {
                        if (MessageBox.Show(this, "Save changes?  (If you say no, changes will be discarded.)", "Unsaved Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            previousGuardrail.Save();
                        }
                        else
                        {
                            // The ID is read through the GuardrailLocation cast before reloading
                            // the record.
                            previousGuardrail.Load(((VELVATEC.Roadsoft.Guardrail.OM.GuardrailLocation)previousGuardrail).ID);
                        }
                    }
                }
				PopulateGuardrailGrid();
				ToggleUnsavedChangesIndication();
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Gives every in-place button in the grid the caption "Edit".
		/// </summary>
		private void _SmartPropertyGrid_InPlaceCtrlVisible( object sender, InPlaceCtrlVisibleEventArgs e ) {
			if (e.InPlaceCtrl is PropInPlaceButton) {
				((PropInPlaceButton)(e.InPlaceCtrl)).ButtonText = "Edit";
			}
		}

		/// <summary>
		/// Dispatches on the Tag strings set in PopulateGuardrailGrid; both terminal rows carry
		/// "End" and open the same lookup, and a tag with no case does nothing.
		/// </summary>
		private void _SmartPropertyGrid_HyperLinkPropertyClicked( Object sender, PropertyHyperLinkClickedEventArgs e ) {
			try {
				switch (e.PropertyEnum.Property.Tag.ToString()) {
					case "Delete":
						DeleteGuardrail();
						break;
					case "Location":
						if (MessageBox.Show(this, "Edit the Guardrail Location?", "Edit Location", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
							// Offers to save pending edits before the location edit; answering No
							// keeps the edits in memory, unlike the selection handler, which
							// reloads.
							CheckForChanges();
							OnEditGuardrailLocationRequested();
						}
						// Runs whatever the answer, moving the grid selection through the grid's
						// right-bound enumerator.
						_SmartPropertyGrid.SelectProperty(_SmartPropertyGrid.RightBound.GetVisibleDeepEnumerator());
						break;
					case "Type":
						ShowLookUp("zlkGRAIL_Type");
						break;
					case "Purpose":
						ShowLookUp("zlkGRAIL_Purpose");
						break;
					case "End":
						ShowLookUp("zlkGRAIL_End");
						break;
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Refits the label column each time the mouse enters the grid.
		/// </summary>
		private void _SmartPropertyGrid_MouseEnter(Object sender, EventArgs e) {
			_SmartPropertyGrid.AdjustLabelColumn();
		}

		/// <summary>
		/// Keeps the reflector pair consistent, then enables Undo and Save for any edit. A count of
		/// "3" sets Has Reflectors to true and "0" sets it to false. Text that does not parse
		/// leaves the flag unchanged, and so does a negative number, because neither branch
		/// matches.
		/// </summary>
		private void _SmartPropertyGrid_PropertyChanged( Object sender, PropertyChangedEventArgs e ) {
			var propDispName = e.PropertyEnum.Property.DisplayName;
			switch (propDispName) {
				case REFLECTOR_COUNT:
					int reflectorCount;
					if (Int32.TryParse(e.PropertyEnum.Property.Value.DisplayString, out reflectorCount)) {
						var hasReflectorsEnum = _SmartPropertyGrid.FindProperty((Int32)MatchingFields.HasReflectors);
						if (reflectorCount == 0) {
							hasReflectorsEnum.Property.Value.SetValue(false);
						} else if (reflectorCount > 0) {
							hasReflectorsEnum.Property.Value.SetValue(true);
						}
					}
					break;
				case HAS_REFLECTORS:
					// Zero is a short, the same type as the bounds of the count's validator.
					short zero = 0;
					// Trace: "Yes" makes hasReflectors true and nothing is reset; "No" passes
					// through the second clause with hasReflectors false, so the count becomes
					// zero; "False" parses to false and also zeroes the count; "True" changes
					// nothing.
					bool hasReflectors = e.PropertyEnum.Property.Value.DisplayString == "Yes";
					if (hasReflectors || e.PropertyEnum.Property.Value.DisplayString == "No" || Boolean.TryParse(e.PropertyEnum.Property.Value.DisplayString, out hasReflectors)) {
						var reflectorCountEnum = _SmartPropertyGrid.FindProperty((Int32)MatchingFields.ReflectorCount);
						if (!hasReflectors) {
							reflectorCountEnum.Property.Value.SetValue(zero);
						}
					}
					break;
			}
			_UndoButton.Enabled = true;
			_SaveButton.Enabled = true;
		}

		/// <summary>
		/// Writes the record, notifies subscribers, marks the record's shape attributes as changed
		/// on the map layer by UID, then clears the unsaved styling and disables Undo and Save.
		/// </summary>
		private void _SaveButton_Click( Object sender, EventArgs e ) {
			try {
				_GuardrailDataManager.CurrentGuardrailData.Save();
				OnGuardrailUpdated( _GuardrailDataManager.CurrentGuardrailData );
				this.GuardrailLayer.DataUpdated( VELVATEC.Roadsoft.Core.LayerDataUpdatedEventArgs.UpdateType.Attribute, this._GuardrailDataManager.CurrentGuardrailData.UID );
				_GuardrailDataManager.CurrentGuardrailData = _GuardrailDataManager.CurrentGuardrailData;        // Force Data Changed Notification

				ToggleUnsavedChangesIndication();

				_UndoButton.Enabled = false;
				_SaveButton.Enabled = false;
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// With no record there is nothing to undo. After Undo the bound values have changed, so
		/// the grid is rebuilt before the styling is reset.
		/// </summary>
		private void _UndoButton_Click(object sender, EventArgs e) {
			try {
				if (_GuardrailDataManager.CurrentGuardrailData == null)
					return;
				_GuardrailDataManager.CurrentGuardrailData.Undo();
				PopulateGuardrailGrid();
				ToggleUnsavedChangesIndication();

				_UndoButton.Enabled = false;
				_SaveButton.Enabled = false;
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _PrintButton_Click(object sender, EventArgs e) {
			try {
				// Print is enabled only when PopulateGuardrailGrid has a record to show, so a
				// current record is expected here.
				this.OnPrintGuardrailRequested(_GuardrailDataManager.CurrentGuardrailData.ID);
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}



        private void _addReminderButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a modal reminder dialog for the current record's ID and disposes it when
                // it closes; errors are shown without an owner window.
                using (var form = new ReminderAddForm(ViewManager, _GuardrailDataManager.CurrentGuardrailData.ID))
                {
                    form.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

#endregion

		#region Operations

		/// <summary>
		/// Checks that a record is selected and asks for confirmation, then does the rest on the UI
		/// thread: it disables the buttons and shows the placeholder category, deletes through the
		/// data manager, removes the map shape and redraws.
		/// </summary>
		private void DeleteGuardrail() {
			if (_GuardrailDataManager.CurrentGuardrailData == null) {
				MessageBox.Show(this, "No Guardrail Selected", "No Guardrail Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (MessageBox.Show(this, "Delete Guardrail?", "Delete Guardrail", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				return;

            this.DoOnUIThread(() => {
                _UndoButton.Enabled = false;
                _SaveButton.Enabled = false;
                _PrintButton.Enabled = false;

                _SmartPropertyGrid.Clear();
                _SmartPropertyGrid.AppendRootCategory(0, "No Guardrail Selected");

                // The UID is read before the data manager deletes the record, because the map
                // shape is removed afterwards by that UID.
                var grailId = this._GuardrailDataManager.CurrentGuardrailData.UID;
                this._GuardrailDataManager.DeleteGuardrail();
                // The shape is removed inside a hush scope keyed by the map layer's sync key, and
                // a single explicit Update follows outside it.
                using (new DALRINOR.Common.PCL.HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
                {
                    if (this.GuardrailLayer != null)
                        this.GuardrailLayer.DeleteShape(grailId);
                }
                // With no guardrail layer, the active layer of the current view is refreshed
                // instead, if there is a view.
                if (GuardrailLayer == null)
                {
                    if (_ViewManager != null && _ViewManager.CurrentView != null)
                        _ViewManager.CurrentView.ActiveLayer.Update();
                }
                else
                {
                    this.GuardrailLayer.Update();
                }
            }, false);
		}

		/// <summary>
		/// Clears the grid and rebuilds it bound to the current record. With no record it shows a
		/// placeholder and disables Undo, Save and Print. Otherwise it enables Save unless the form
		/// is read-only, enables Print, and leaves Undo unchanged. Rows bind by property name on
		/// the record, and each hyperlink row's Tag feeds the hyperlink handler.
		/// </summary>
		public void PopulateGuardrailGrid() {
			// Short zero used as the ID of every row except the two reflector rows.
			short none = 0;

			_SmartPropertyGrid.Clear();

			if (_GuardrailDataManager.CurrentGuardrailData == null) {
				_SmartPropertyGrid.AppendRootCategory(0, "No Guardrail Selected");
				_UndoButton.Enabled = false;
				_SaveButton.Enabled = false;
				_PrintButton.Enabled = false;
				return;
			}
			if (!_ReadOnly)
				_SaveButton.Enabled = true;
			_PrintButton.Enabled = true;

			// ----------
			PropertyEnumerator categoryEnum = _SmartPropertyGrid.AppendRootCategory(0, "Guardrail Identification");

			PropertyEnumerator propertyEnum = _SmartPropertyGrid.AppendHyperLinkProperty(categoryEnum, 0, "Edit Location...", "Edit the current location of the guardrail.");
			// This tag routes a click to the location-edit prompt.
			propertyEnum.Property.Tag = "Location";

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "City/Twp", _GuardrailDataManager.CurrentGuardrailData, "CityTwp", "The city or township where this guardrail is located.");

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Reference Intersection", _GuardrailDataManager.CurrentGuardrailData, "IntersectionName", "Intersection point of reference for the asset.");

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Milepoint", _GuardrailDataManager.CurrentGuardrailData, "MilepointString", "The milepoint where the beginning of the guardrail is along the road");

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Side of St.", _GuardrailDataManager.CurrentGuardrailData, "SideOfStreet", "Side of street that the guardrail is on");

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "User Guardrail ID", _GuardrailDataManager.CurrentGuardrailData, "UserGrailID", "User assigned ID for the guardrail");
			propertyEnum.Property.Value.Validator = new PropertyValidatorStringLength(50);

			PropertyEnumerator gpsCatEnum = _SmartPropertyGrid.AppendSubCategory( categoryEnum, 0, "GPS Coordinates" );

			propertyEnum = _SmartPropertyGrid.AppendProperty( gpsCatEnum, none, "GPS Located", _GuardrailDataManager.CurrentGuardrailData, "IsGPS", "Indication of asset collection by GPS point rather than reference distance or milepoint" );
			// Shows true and false as "Yes" and "No".
			propertyEnum.Property.Value.ResetDisplayedValues( true, true, "Yes", false, "No" );

            // The coordinate rows are decided only while the grid is built; changing GPS Located
            // does not add or remove them until the next rebuild.
            if (this._GuardrailDataManager.CurrentGuardrailData.IsGPS)
            {
                propertyEnum = _SmartPropertyGrid.AppendProperty( gpsCatEnum, none, "Approach Latitude", _GuardrailDataManager.CurrentGuardrailData, "ApproachLatitude", "Angular distance of this asset's approach north or south of the earth's equator" );
			    propertyEnum = _SmartPropertyGrid.AppendProperty( gpsCatEnum, none, "Approach Longitude", _GuardrailDataManager.CurrentGuardrailData, "ApproachLongitude", "Angular distance of this asset's approach east or west of the meridian at Greenwich, England" );
			    propertyEnum = _SmartPropertyGrid.AppendProperty( gpsCatEnum, none, "Departing Latitude", _GuardrailDataManager.CurrentGuardrailData, "DepartingLatitude", "Angular distance of this asset's departure north or south of the earth's equator" );
			    propertyEnum = _SmartPropertyGrid.AppendProperty( gpsCatEnum, none, "Departing Longitude", _GuardrailDataManager.CurrentGuardrailData, "DepartingLongitude", "Angular distance of this asset's departure east or west of the meridian at Greenwich, England" );
            }


			// ----------
			categoryEnum = _SmartPropertyGrid.AppendRootCategory(0, "Guardrail Specifications");

			// A unit-aware row: the value is validated to 0 through 99999, a second value named
			// "unit" is bound to LengthUnit, and the unit look and the registered "editunit" feel
			// are attached. The other measurement rows repeat this with a limit of 9999.
			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "User Length", _GuardrailDataManager.CurrentGuardrailData, "LengthUserString", "If the calculated length is off due to rounding, you can enter an exact value here.");
			propertyEnum.Property.Value.Validator =  new PropertyValidatorMinMaxEx( (decimal)0, (decimal)99999 );
			propertyEnum.Property.AddValue("unit", _GuardrailDataManager.CurrentGuardrailData, "LengthUnit");
			propertyEnum.Property.Look = new PropertyUnitLook();
			propertyEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			propertyEnum = _SmartPropertyGrid.AppendProperty( categoryEnum, none, "Calc. Length", this._GuardrailDataManager.CurrentGuardrailData, "LengthCalculated", "Calculated length of guardrail" );

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Description", _GuardrailDataManager.CurrentGuardrailData, "Description", "Asset description");
			propertyEnum.Property.Value.Validator =  new PropertyValidatorStringLength(50);

			// Drop-down choices come from the purpose lookup list, and the next row is appended as
			// a child of this one.
			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Purpose", _GuardrailDataManager.CurrentGuardrailData, "Purpose", "Purpose of this guardrail", 
				new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.Guardrail.OM.Lookups.PurposeLookup.ToArray()));
            propertyEnum = _SmartPropertyGrid.AppendHyperLinkProperty(propertyEnum, 0, "Add/Edit Purpose...", "Edit existing or create new guardrail purposes.");
            propertyEnum.Property.Tag = "Purpose";

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Type", _GuardrailDataManager.CurrentGuardrailData, "GuardrailType", "The guardrail type", 
				new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.Guardrail.OM.Lookups.GuardrailTypeLookup.ToArray()));
            propertyEnum = _SmartPropertyGrid.AppendHyperLinkProperty(propertyEnum, 0, "Add/Edit Type...", "Edit existing or create new guardrail types.");
            propertyEnum.Property.Tag = "Type";

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Date Installed", _GuardrailDataManager.CurrentGuardrailData, "DateBuilt", "The date construction of asset was complete");

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Date Inventoried", _GuardrailDataManager.CurrentGuardrailData, "DateInventoried", "Date of last inventory.  Optionally use when date installed is unknown.");

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Approach Terminal", _GuardrailDataManager.CurrentGuardrailData, "ApproachEnd", "Type of terminal for approach", 
				new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.Guardrail.OM.Lookups.EndLookup.ToArray()));
            // Both terminal rows use the "End" tag because they share the same end lookup.
            propertyEnum = _SmartPropertyGrid.AppendHyperLinkProperty(propertyEnum, 0, "Add/Edit Terminal...", "Edit existing or create new guardrail approach terminals.");
            propertyEnum.Property.Tag = "End";

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Approach Flared", _GuardrailDataManager.CurrentGuardrailData, "IsApproachFlared", "Indicates if the approach is flared");
			propertyEnum.Property.Value.ResetDisplayedValues( true, true, "Yes", false, "No" );

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Departing Terminal", _GuardrailDataManager.CurrentGuardrailData, "DepartingEnd", "Type of terminal for departure", 
				new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.Guardrail.OM.Lookups.EndLookup.ToArray()));
            propertyEnum = _SmartPropertyGrid.AppendHyperLinkProperty(propertyEnum, 0, "Add/Edit Terminal...", "Edit existing or create new guardrail departing terminals.");
            propertyEnum.Property.Tag = "End";

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Departing Flared", _GuardrailDataManager.CurrentGuardrailData, "IsDepartingFlared", "Indicates if the departure is flared");
			propertyEnum.Property.Value.ResetDisplayedValues( true, true, "Yes", false, "No" );

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Lateral Offset", _GuardrailDataManager.CurrentGuardrailData, "LateralOffsetString", "Lateral offset (along with unit of measurement) of the guardrail");
			propertyEnum.Property.Value.Validator =  new PropertyValidatorMinMaxEx( (decimal)0, (decimal)9999 );
			propertyEnum.Property.AddValue("unit", _GuardrailDataManager.CurrentGuardrailData, "OffsetUnit");
			propertyEnum.Property.Look = new PropertyUnitLook();
			propertyEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			// Each legacy value is a child of its new measurement row; this call collapses the
			// legacy row itself.
			propertyEnum = _SmartPropertyGrid.AppendProperty(propertyEnum, none, "Old Lateral Offset", _GuardrailDataManager.CurrentGuardrailData, "LatOffset", "The legacy lateral offset data (To be removed in the future)");
			_SmartPropertyGrid.ExpandProperty( propertyEnum, false );

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Ground Clearance", _GuardrailDataManager.CurrentGuardrailData, "Clearance", "Measurement from bottom of rail to ground");
			propertyEnum.Property.Value.Validator =  new PropertyValidatorMinMaxEx( (decimal)0, (decimal)9999 );
			propertyEnum.Property.AddValue("unit", _GuardrailDataManager.CurrentGuardrailData, "ClearanceUnit");
			propertyEnum.Property.Look = new PropertyUnitLook();
			propertyEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			propertyEnum = _SmartPropertyGrid.AppendProperty(propertyEnum, none, "Old Ground Clearance", _GuardrailDataManager.CurrentGuardrailData, "OldClearance", "The legacy ground clearance data (To be removed in the future)");
			// Expands the Ground Clearance row only when the legacy clearance has content, so that
			// value is visible only when it exists.
			_SmartPropertyGrid.ExpandProperty( propertyEnum.Parent, !_GuardrailDataManager.CurrentGuardrailData.OldClearance.IsNullOrEmpty() );

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Rail Height", _GuardrailDataManager.CurrentGuardrailData, "RailHeightString", "Measurement from top of rail to ground");
			propertyEnum.Property.Value.Validator =  new PropertyValidatorMinMaxEx( (decimal)0, (decimal)9999 );
			propertyEnum.Property.AddValue("unit", _GuardrailDataManager.CurrentGuardrailData, "HeightUnit");
			propertyEnum.Property.Look = new PropertyUnitLook();
			propertyEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			propertyEnum = _SmartPropertyGrid.AppendProperty(propertyEnum, none, "Old Rail Height", _GuardrailDataManager.CurrentGuardrailData, "TopRailHeight", "The legacy rail height (To be removed in the future)");
			_SmartPropertyGrid.ExpandProperty( propertyEnum, false );

			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, none, "Post Spacing", _GuardrailDataManager.CurrentGuardrailData, "PostSpacing", "Distance between posts");
			propertyEnum.Property.Value.Validator =  new PropertyValidatorMinMaxEx( (decimal)0, (decimal)9999 );
			propertyEnum.Property.AddValue("unit", _GuardrailDataManager.CurrentGuardrailData, "PostSpacingUnit");
			propertyEnum.Property.Look = new PropertyUnitLook();
			propertyEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			propertyEnum = _SmartPropertyGrid.AppendProperty(propertyEnum, none, "Old Post Spacing", _GuardrailDataManager.CurrentGuardrailData, "OldPostSpacing", "The legacy post spacing data (To be removed in the future)");
			// As with clearance, the parent row is expanded only when the legacy post spacing has
			// content.
			_SmartPropertyGrid.ExpandProperty( propertyEnum.Parent, !_GuardrailDataManager.CurrentGuardrailData.OldPostSpacing.IsNullOrEmpty() );

			// This row needs both its negative ID, which FindProperty uses, and its display name,
			// which the PropertyChanged switch uses; the count is validated to 0 through 1000.
			propertyEnum = _SmartPropertyGrid.AppendProperty(categoryEnum, (Int32)MatchingFields.ReflectorCount, REFLECTOR_COUNT, _GuardrailDataManager.CurrentGuardrailData, "ReflectorCountString", "Count of reflectors");
			propertyEnum.Property.Value.Validator =  new PropertyValidatorMinMaxEx( (short)0, (short)1000 );

			propertyEnum = _SmartPropertyGrid.AppendProperty( categoryEnum, (Int32)MatchingFields.HasReflectors, HAS_REFLECTORS, _GuardrailDataManager.CurrentGuardrailData, "HasReflectors", "Optionally indicate reflectors are present without doing a count" );
			// The PropertyChanged handler compares against these "Yes" and "No" strings.
			propertyEnum.Property.Value.ResetDisplayedValues( true, true, "Yes", false, "No" );

			// ----------
			PropertyEnumerator miscCatEnum = _SmartPropertyGrid.AppendSubCategory(categoryEnum, 0, "Miscellaneous");
			propertyEnum = _SmartPropertyGrid.AppendProperty(miscCatEnum, none, "Memo", _GuardrailDataManager.CurrentGuardrailData, "Memo", "Additional information for the asset", new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            // The Delete link goes in the specifications category rather than Miscellaneous; its
            // tag routes the click to DeleteGuardrail.
            propertyEnum = _SmartPropertyGrid.AppendHyperLinkProperty(categoryEnum, none, "Delete Guardrail...", "Delete the guardrail and all related information from the database. This action cannot be undone.");
			propertyEnum.Property.Tag = "Delete";

			// ----------
			_SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.ItemOrder | VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.DeepEnumerator;
			_SmartPropertyGrid.AdjustLabelColumn();

			_SmartPropertyGrid.Refresh();
		}

		#endregion

		internal void ShowLookUp(String tableName) {
			// The user's module permission is passed to the lookup editor unchanged.
			var access = CoreUtils.GlobalUserInfo[ DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Guardrail ];

            // These table names must match the strings passed by the hyperlink handler; any other
            // name does nothing. After each edit the shared ItemsUpdated flag is set.
            switch (tableName)
            {
                case "zlkGRAIL_Purpose":
                    Shared.Forms.EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.PurposeLookup, access);
                    Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkGRAIL_End":
                    Shared.Forms.EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.EndLookup, access);
                    Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkGRAIL_Type":
                    Shared.Forms.EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.GuardrailTypeLookup, access);
                    Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
            }
		}

		/// <summary>
		/// Asks only when a record exists and has unsaved edits; answering No leaves the edits in
		/// memory.
		/// </summary>
		public void CheckForChanges() {
			if (_GuardrailDataManager.CurrentGuardrailData != null && _GuardrailDataManager.CurrentGuardrailData.DataChanged) {
				if (MessageBox.Show(this, "Save changes?  (If you say no, changes will be discarded.)", "Unsaved Guardrail Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					_GuardrailDataManager.CurrentGuardrailData.Save();
				}
			}
		}

		/// <summary>
		/// Save and Undo turn bold and red while the record has unsaved edits, and regular with the
		/// normal text colour otherwise, including when no record is selected. A new Font is built
		/// from the current one on each call.
		/// </summary>
		private void ToggleUnsavedChangesIndication(){
			Boolean dataChanged = false;

			if (_GuardrailDataManager.CurrentGuardrailData != null && _GuardrailDataManager.CurrentGuardrailData.DataChanged) {
				dataChanged = true;
			}
			_SaveButton.Font = new System.Drawing.Font (_SaveButton.Font, dataChanged ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
			_SaveButton.ForeColor = dataChanged ? System.Drawing.Color.Red : System.Drawing.SystemColors.ControlText;

			_UndoButton.Font = new System.Drawing.Font (_UndoButton.Font, dataChanged ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
			_UndoButton.ForeColor = dataChanged ? System.Drawing.Color.Red : System.Drawing.SystemColors.ControlText;
		}
	}
}
