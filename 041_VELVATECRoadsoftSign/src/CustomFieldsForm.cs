/*
 * Shows the custom fields of the selected sign or support in an editable property grid, and keeps
 * the filter and legend field tables in step when custom field definitions change. The constructor
 * fixes the mode, hooks the data manager's selection events and builds a grid model from the
 * add-on type. PopulateData then binds that model to the current object's custom field values. It
 * runs again when the form is shown, when a selection of the form's own kind changes, or after a
 * definition change. The property setters unhook handlers from the old object before hooking the
 * new one, and disposal unhooks everything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign.PCL;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Sign
{
	// This contains a lot of messy code typical of its era (before changes) and would have been different if written today or thought out from the beginning.
	//   Refactoring all or part it to maintain, or extend, or simplify would be reasonable.
	// Support and Sign Custom fields are two different classes, and the user cannot make custom fields common to both.
	public class CustomFieldsForm : RSLDCBaseDockableForm
	{
		/// <summary>
		/// Assign through the DataManager property rather than directly, so the selection handlers
		/// move with the manager.
		/// </summary>
		private SignDataManager _SignDataManager;

		/// <summary>
		/// PopulateData sets only this one in support mode and only SignInstanceData in sign mode.
		/// </summary>
		private VELVATEC.Roadsoft.Sign.PCL.OM.SupportCustomFieldsAddOn _SupportInstanceData;
		private VELVATEC.Roadsoft.Sign.PCL.OM.SignCustomFieldsAddOn _SignInstanceData;

		/// <summary>
		/// Built from the add-on type by BuildModel. PopulateData sets its InstanceProperties to
		/// the selected object's values before the grid is built from it.
		/// </summary>
		private DALRINOR.Common.PCL.DynamicPropertyListBase _LocalModel;

		// _IsSupport has indentifies whether the Custom Fields are Support specific, or sign specific,
		//  and is passed into the constructor only.
		private bool _IsSupport;

		/// <summary>
		/// Construct a Custom Fields form for display or editing.
		/// </summary>
		/// <param name="signDataManager">The sign data manager for communicating with SOM and DOM. Can be null.</param>
		/// <param name="isSupport">Specify whether displaying/editing for Support or Sign</param>
		public CustomFieldsForm(SignDataManager signDataManager, bool isSupport)
		{
			// Creates _SmartPropertyGrid, so it must run before any use of the grid below.
			InitializeComponent();

			_IsSupport = isSupport;

			// This should be done before nulling out the _DataManager. Otherwise the first thing might call
			//  an event handler with a null manager.
			DataManager = signDataManager;

			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
			// The grid is enabled only with Write permission on the Sign module; any other
			// permission leaves the values visible but not editable.
			_SmartPropertyGrid.Enabled = (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] == ModulePermissions.Write);

			// Text must be set before BuildModel, which passes Text into the model it builds.
			if (_IsSupport)
			{
				Text = "Support Custom Fields";
			}
			else
			{
				Text = "Sign Custom Fields";
			}

			// PopulateData dereferences _LocalModel, so the model must exist before the Shown
			// event or a selection change can call it.
			BuildModel();

			// Need to remove up event handlers.
			// DynamicPropertyListBase has a true Disposed() that removes event handlers. If it ever comes about that
			//  this java-like finalizer pattern is no longer necessary but the PropertyGrid needs disposing and it might
			//  not (or could fail to) dispose _LocalModel too, this matters.
			Disposed += delegate
			{
				// Removing a handler that is not attached does nothing in C#, so this runs whether
				// or not PopulateData ever hooked an object.
				try
				{
					if (SupportInstanceData != null)
					{
						SupportInstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
						_SupportInstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
						_SupportInstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
					}

					if (_SignInstanceData != null)
					{
						_SignInstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
						_SignInstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
						_SignInstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
					}
				}
				catch (Exception)
				{
					// We are assuming these events are unhooked already
				}
			};
		}

		#region Properties

		/// <summary>
		/// Setting the same manager again is a no-op, which prevents subscribing the handlers
		/// twice.
		/// </summary>
		private SignDataManager DataManager
		{
			get
			{
				return _SignDataManager;
			}

			set
			{
				if (_SignDataManager != value)
				{
					if (_SignDataManager != null)
					{
						// Unhook from the outgoing manager first, so its selection changes no
						// longer repopulate this form.
						_SignDataManager.SupportSelectionChanged -= _SignDataManager_SupportSelectionChanged;
						_SignDataManager.SignSelectionChanged -= _SignDataManager_SignSelectionChanged;
					}

					_SignDataManager = value;

					if (_SignDataManager != null)
					{
						_SignDataManager.SupportSelectionChanged += _SignDataManager_SupportSelectionChanged;
						_SignDataManager.SignSelectionChanged += _SignDataManager_SignSelectionChanged;
					}
				}
			}
		}

		/// <summary>
		/// Each assignment moves the three handlers to the new object, so only the currently
		/// displayed support raises lookup and definition events here.
		/// </summary>
		private VELVATEC.Roadsoft.Sign.PCL.OM.SupportCustomFieldsAddOn SupportInstanceData
		{
			get
			{
				return _SupportInstanceData;
			}

			set
			{
				if (_SupportInstanceData != value)
				{
					if (_SupportInstanceData != null)
					{
						_SupportInstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
						_SupportInstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
						_SupportInstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
					}

					_SupportInstanceData = value;

					if (_SupportInstanceData != null)
					{
						_SupportInstanceData.EditCustomFieldLookup += InstanceData_CustomFieldLookupEditRequested;
						_SupportInstanceData.CustomFieldsDefinitionChanged += InstanceData_CustomFieldsDefinitionChanged;
						_SupportInstanceData.CustomFieldsDefinitionChanging += _InstanceData_CustomFieldsDefinitionChanging;
					}
				}
			}
		}

		/// <summary>
		/// Same swap pattern as SupportInstanceData, for the sign add-on.
		/// </summary>
		private VELVATEC.Roadsoft.Sign.PCL.OM.SignCustomFieldsAddOn SignInstanceData
		{
			get
			{
				return _SignInstanceData;
			}

			set
			{
				if (_SignInstanceData != value)
				{
					if (_SignInstanceData != null)
					{
						_SignInstanceData.EditCustomFieldLookup -= InstanceData_CustomFieldLookupEditRequested;
						_SignInstanceData.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
						_SignInstanceData.CustomFieldsDefinitionChanging -= _InstanceData_CustomFieldsDefinitionChanging;
					}

					_SignInstanceData = value;

					if (_SignInstanceData != null)
					{
						_SignInstanceData.EditCustomFieldLookup += InstanceData_CustomFieldLookupEditRequested;
						_SignInstanceData.CustomFieldsDefinitionChanged += InstanceData_CustomFieldsDefinitionChanged;
						_SignInstanceData.CustomFieldsDefinitionChanging += _InstanceData_CustomFieldsDefinitionChanging;
					}
				}
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Runs before a definition change is applied. It mirrors added and removed columns into
		/// filter fields and legend fields, using the transaction supplied with the event. Every
		/// column gets a filter field, but only columns whose ImitationType is not string get a
		/// legend field. For example, adding one numeric and one text column creates two filter
		/// fields and one legend field.
		/// </summary>
		private void _InstanceData_CustomFieldsDefinitionChanging(object sender, DALRINOR.Common.DB.PCL.CustomFields.CustomFieldsDefinitionChangingEventArgs e)
		{
			List<RSLegendFieldFlatModel> newLegendFields = new List<RSLegendFieldFlatModel>();
			List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> newFilterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
			// process new columns
			foreach (DALRINOR.Entity.Storage.CustomColumn newColumn in e.NewColumns)
			{
				RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField newFilterField =
					CustomFieldUtils.ParseFilterField(newColumn, (DALRINOR.Entity.Storage.CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet, _IsSupport);
				newFilterFields.Add(newFilterField);

				if (newColumn.CustomType.ImitationType != typeof(string)) // filterfields are created for all types
				{
					RSLegendFieldFlatModel legendField2 = CustomFieldUtils.ParseLegendFields(newColumn, (DALRINOR.Entity.Storage.CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet);
					newLegendFields.Add(legendField2);
				}
			}
			// Passing e.DBTransaction places these writes in the same transaction as the
			// definition change.
			CustomFieldUtils.CreateFilterFields(newFilterFields, e.DBTransaction);

			// Legend fields are created under the Sign layer type in both support and sign mode.
			RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(CoreUtils.GlobalUserInfo.ConnectionInfo, newLegendFields, RoadsoftLayerType.Sign, e.DBTransaction);

			// process removed columns
			List<RSLegendFieldFlatModel> removedFields = new List<RSLegendFieldFlatModel>();
			List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> removedFilterFields = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
			// Removed columns are parsed the same way as new ones, so the delete calls can match
			// the rows created when those columns were added.
			foreach (DALRINOR.Entity.Storage.CustomColumn removedColumn in e.RemovedColumns)
			{
				RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField removedFilterField =
					CustomFieldUtils.ParseFilterField(removedColumn, (DALRINOR.Entity.Storage.CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet, _IsSupport);
				removedFilterFields.Add(removedFilterField);

				if (removedColumn.CustomType.ImitationType != typeof(string)) // filterfields are removed for all types
				{
					RSLegendFieldFlatModel legendField = CustomFieldUtils.ParseLegendFields(removedColumn, (DALRINOR.Entity.Storage.CustomFieldsDBSet)e.CustomFieldHelper.CustomFieldsDBSet);
					removedFields.Add(legendField);
				}
			}

			CustomFieldUtils.DeleteFilterFields(removedFilterFields, e.DBTransaction);

			// Deletion is keyed by the Sign layer ID plus the parsed legend field properties.
			RoadsoftDBSetFilterLegendLabelExtensions.DeleteLegendFieldsByProperties(RoadsoftLayerType.Sign.ID, removedFields, e.DBTransaction);
		}

		/// <summary>
		/// The column set has changed, so the model is rebuilt before the grid is repopulated;
		/// repopulating alone would reuse the old model.
		/// </summary>
		private void InstanceData_CustomFieldsDefinitionChanged(object sender, DALRINOR.Common.DB.PCL.CustomFields.CustomFieldsDefinitionChangedEventArgs e)
		{
			BuildModel();
			PopulateData();
		}

		private void InstanceData_CustomFieldLookupEditRequested(object sender, DALRINOR.Common.DB.PCL.CustomFields.CustomFieldForeignEntityEditEventArgs e)
		{
			// Errors from the lookup editor are shown to the user instead of propagating back into
			// the object that raised the event.
			try
			{
				VELVATEC.Roadsoft.Shared.Forms.EnhancedLookupTableEditForm.EditLookup(e.Lookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}
		#endregion

		#region Support/Sign Selection (Datamanager) Handlers

		/// <summary>
		/// A support form reacts only to support selection changes; the sign handler below mirrors
		/// this for sign forms.
		/// </summary>
		private void _SignDataManager_SupportSelectionChanged(object sender, EventArgs e)
		{
			if (_IsSupport)
			{
				PopulateData();
			}
		}

		private void _SignDataManager_SignSelectionChanged(object sender, EventArgs e)
		{
			if (!_IsSupport)
			{
				PopulateData();
			}
		}
		#endregion

		/// <summary>
		/// The constructor only builds the model; values are first loaded when the form is shown.
		/// </summary>
		private void Form_Shown(object sender, EventArgs e)
		{
			PopulateData();
		}

		#region Data manipulation

		/// <summary>
		/// Populates the form according to the current sign or support and the <see cref="_IsSupport"/> attribute of the form.
		/// </summary>
		public void PopulateData()
		{
			// The check requires a current support in both modes, so a sign form also stays
			// unpopulated when no support is selected.
			if (DataManager == null || DataManager.CurrentSupport == null)
			{
				return;
			}

			try
			{

				// sign and support are linked to different models and require different parameters
				_SmartPropertyGrid.Clear();
				// Each branch sets InstanceProperties first, then rehooks the instance events, and
				// only then builds the grid from the model.
				if (_IsSupport)
				{
					_LocalModel.InstanceProperties = _SignDataManager.CurrentSupportDetails.CustomFields.CustomData.CustomFields;

					SupportInstanceData = _SignDataManager.CurrentSupportDetails.CustomFields;
					_SmartPropertyGrid.BuildFromModel(_LocalModel, _SignDataManager.CurrentSupportDetails.CustomFields, true);
				}
				else
				{
					// With a support but no sign selected, the grid stays empty after Clear.
					if (_SignDataManager.CurrentSign != null)
					{
						_LocalModel.InstanceProperties = _SignDataManager.CurrentSign.CustomFields.CustomData.CustomFields;

						SignInstanceData = _SignDataManager.CurrentSign.CustomFields;
						_SmartPropertyGrid.BuildFromModel(_LocalModel, _SignDataManager.CurrentSign.CustomFields, true);
					}
				}

				// The columns lock is released only around AdjustLabelColumn and then restored to
				// locked.
				_SmartPropertyGrid.ColumnsLock = false;
				_SmartPropertyGrid.AdjustLabelColumn();
				_SmartPropertyGrid.ColumnsLock = true;
			}
			catch (Exception ex)
			{
				// Failures while populating are displayed with this form passed along, rather than
				// thrown to the event source.
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion

		#region Model Manipulation
		/// <summary>
		/// The model is built from the type, not an instance, so it can be built before anything is
		/// selected.
		/// </summary>
		private void BuildModel()
		{
			if (_IsSupport)
			{
				_LocalModel = typeof(VELVATEC.Roadsoft.Sign.PCL.OM.SupportCustomFieldsAddOn).BuildModelForView(true, "", Text);
			}
			else
			{
				_LocalModel = typeof(VELVATEC.Roadsoft.Sign.PCL.OM.SignCustomFieldsAddOn).BuildModelForView(true, "", Text);
			}
		}

		#endregion

		/// <summary>
		/// Assigning null through DataManager reuses the setter's unhooking. Exceptions are traced
		/// and swallowed so that base.Dispose still runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (_SignDataManager != null)
				{
					try
					{
						if (_SignDataManager != null)
						{
							DataManager = null;
						}
					}
					catch (Exception ex)
					{
						System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking _SignDataManager.SelectionChanged: " + ex, this.GetType().Name);
					}
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Controls created in InitializeComponent. The grid is the form's only data view.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

		/// <summary>
		/// The dock panel and the grid both fill the form. Shown is wired to Form_Shown here, which
		/// triggers the first PopulateData.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFieldsForm));
			this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// _DockPanel
			// 
			this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this._DockPanel.Location = new System.Drawing.Point(0, 0);
			this._DockPanel.Name = "_DockPanel";
			this._DockPanel.Size = new System.Drawing.Size(468, 609);
			this._DockPanel.TabIndex = 5;
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.CommentsHeight = 70;
			this._SmartPropertyGrid.CommentsVisibility = true;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.LabelColumnWidthRatio = 0.2D;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(468, 609);
			this._SmartPropertyGrid.TabIndex = 6;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
			// 
			// CustomFieldsForm
			// 
			this.AutoHidePortion = 0.4D;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(468, 609);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.ControlBox = false;
			this.Controls.Add(this._SmartPropertyGrid);
			this.Controls.Add(this._DockPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "CustomFieldsForm";
			this.Text = "Custom Fields";
			this.Shown += new System.EventHandler(this.Form_Shown);
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
