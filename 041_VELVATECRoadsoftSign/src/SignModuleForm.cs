/*
 * Builds and drives the dockable panel where a user views and edits one support and the signs
 * mounted on it: a property grid for the support, an image list of its signs, and a property grid
 * for the selected sign. A selection change from the shared SignDataManager leads to
 * PopulateSupportGrid, which rebuilds the support grid and then calls Populate_SignListGrid and
 * PopulateSignGrid, each rebuilding its control from _SupportDetails and _SignDetails. Those two
 * fields are the state every handler reads and replaces, and after a database change the code
 * usually calls UpdateForm and then re-reads the sign with Sign.GetSign into a new SignDetails.
 * Adding, deleting, archiving, restoring and resetting to defaults go through stored procedures or
 * entity methods, after which the sign map layer is told to refresh its data, selection or label.
 * The _STFU flag and the bold red Save/Undo indication keep grid events apart from these rebuilds.
 */
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using DALRINOR.Entity.Storage.TSQL;

using DALRINOR.Roadsoft.Shared.PCL;

using Microsoft.SqlServer.MessageBox;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Common;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALExtensions;
using VELVATEC.Roadsoft.Sign;

using VisualHint.SmartPropertyGrid;
using System.Data;
using System.Diagnostics;
using System.Threading.Tasks;
using DALRINOR.WinForms.Controls.GridCell;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using System.Collections.Generic;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using System;
using VELVATEC.Roadsoft.Sign.Properties;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Utils;
using System.Linq;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils.PCL;

namespace VELVATEC.Roadsoft.Sign
{
	using OM = VELVATEC.Roadsoft.Sign.PCL.OM;
	using Sign = VELVATEC.Roadsoft.Sign.PCL.OM.Sign;
	using View = VELVATEC.Roadsoft.Core.View;
	using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

	/// <summary>
	/// Panel used to edit Sign and Support data.
	/// </summary>
	internal class SignModuleForm : RSLDCBaseDockableForm
	{
		#region Private fields
		#region ViewManagerView-related

		/// <summary>
		/// Backing field for ViewManager; assign through the property so handlers move from the old
		/// manager to the new one. _ViewManager_Disposed and the setter itself are the only places
		/// that write the field directly.
		/// </summary>
		private ViewManager _ViewManager;
        /// <summary>
        /// Dock parent passed to the constructor; its RefreshForms event triggers a full rebuild of
        /// the three controls, and its PopulateCustomFieldData is called to reload custom fields
        /// after an undo.
        /// </summary>
        private Roadsoft.Sign.SignModuleDockParent _parent;

        /// <summary>
        /// Sign map layer of the current view, or null when no view is set. Shape deletion, data
        /// and selection refreshes and the support label text all go through it.
        /// </summary>
        BuiltinMapLayer _SignLayer;
		private BuiltinMapLayer SignLayer
		{
			get { return _SignLayer; }
			set { _SignLayer = value; }
		}

		private View _CurrentView;

		/// <summary>
		/// Changing the view moves the Disposed subscription to the new view and looks up SignLayer
		/// again in its MapLayers under the sign layer type; setting null clears the layer.
		/// Assigning the view that is already current does nothing, so handlers are never attached
		/// twice.
		/// </summary>
		private View CurrentView
		{
			get { return _CurrentView; }
			set
			{
				if (_CurrentView != value)
				{
					if (_CurrentView != null)
					{
						_CurrentView.Disposed -= _CurrentView_Disposed;
						SignLayer = null;
					}

					_CurrentView = value;

					if (_CurrentView != null)
					{
						_CurrentView.Disposed += _CurrentView_Disposed;
						// The cast expects the sign entry to be a BuiltinMapLayer; any other layer
						// type would throw InvalidCastException here.
						this.SignLayer = (BuiltinMapLayer)_CurrentView.MapLayers[RoadsoftLayerType.Sign];
					}
				}
			}
		}

		/// <summary>
		/// Attaching a manager subscribes to its view changes and its disposal and adopts its
		/// current view at once; detaching unsubscribes and clears CurrentView first, so no layer
		/// from the old manager's view is kept.
		/// </summary>
		private ViewManager ViewManager
		{
			get { return _ViewManager; }
			set
			{
				if (_ViewManager != value)
				{
					if (_ViewManager != null)
					{
						_ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
						_ViewManager.Disposed -= _ViewManager_Disposed;
						this.CurrentView = null;
					}

					_ViewManager = value;

					if (_ViewManager != null)
					{
						_ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
						_ViewManager.Disposed += _ViewManager_Disposed;
						this.CurrentView = _ViewManager.CurrentView;
					}

				}
			}
		}

		#endregion

		/// <summary>
		/// The editable support and sign shown in the two property grids. _SupportDetails is taken
		/// from SignDataManager.CurrentSupportDetails in PopulateSupportGrid, while _SignDetails is
		/// rebuilt from a Sign row whenever the sign list or the database changes.
		/// </summary>
		SupportDetails _SupportDetails;
		SignDetails _SignDetails;
		/// <summary>
		/// Raised while the sign list is rebuilt; a move sets it itself and calls
		/// Populate_SignListGrid with subload true so the list method leaves the flag alone.
		/// </summary>
		private bool _SignListLoading;
        /// <summary>
        /// Shared selection source: it supplies CurrentSupport, CurrentSupportDetails and
        /// CurrentSign, raises the selection and maintenance events handled here, and receives
        /// CurrentSign back each time the sign grid is rebuilt.
        /// </summary>
        private SignDataManager _SignDataManager;

        /// <summary>
        /// Defaults dialogs. The support one is kept between clicks until it closes; the sign one
        /// is created again on every click. Both fields are cleared by their FormClosed handlers.
        /// </summary>
        private SupportDefaultsFormDockParent _SupportDefaultsFormDockParent;
        private SignDefaultsFormDockParent _SignDefaultsFormDockParent;
        /// <summary>
        /// _MutcdList holds only the codes of _Mutcds; it feeds the MUTCD drop-down and decides
        /// whether a code typed into that row is accepted.
        /// </summary>
        List<string> _MutcdList;
		List<MUTCD> _Mutcds;
        /// <summary>
        /// While true, _SignSmartPropertyGrid_PropertyChanged ignores MUTCD code changes; it is
        /// raised around grid rebuilds and around code changes made by this form, so those are not
        /// handled as user edits.
        /// </summary>
        private bool _STFU;

        /// <summary>
        /// Display settings: each Show flag decides whether a row is added to a grid, and the
        /// SignSettingsChanged and SupportSettingsChanged flags decide whether UpdateSignGrid and
        /// UpdateSupportGrid rebuild anything.
        /// </summary>
        private SignModuleSettings _Settings;

        private SupportMultiEditForm _SupportMultiEditForm;
        /// <summary>
        /// Closed handlers kept in fields so that each lambda can remove itself from the dialog it
        /// was attached to.
        /// </summary>
        private FormClosedEventHandler SignDel;
        private FormClosedEventHandler Supdel;

		/// <summary>
		/// Background color for rows and whole grids of archived records; _ArchiveLinkColor is the
		/// disabled text color of hyperlinks on those records.
		/// </summary>
		private Color _ArchiveColor = Color.LightGray;
		private Color _ArchiveLinkColor = Color.DarkGray;

        #endregion

		/// <summary>
		/// Mirrors the Undo button's enabled state, which ToggleUnsavedChangesIndication sets to
		/// true exactly when it shows unsaved changes.
		/// </summary>
		public bool NeedsSaveIndicator
		{
			get { return _UndoButton.Enabled; }
		}

        #region Events

        /// <summary>
        /// Raised from UpdateForm and from a cancelled add-sign with the current support details,
        /// so listeners can refresh after the support's sign set changes.
        /// </summary>
        public event UpdateSupportEventHandler SignUpdatedEvent;

        /// <summary>
        /// Wraps the support details in UpdateSupportEventArgs and passes them to the
        /// SignUpdatedEvent subscribers.
        /// </summary>
        private void OnSignUpdated(SupportDetails supportDetails)
        {
            UpdateSupportEventArgs args = new UpdateSupportEventArgs(supportDetails);
            if (args != null)
            {
                SignUpdatedEvent(args);
            }
        }

        /// <summary>
        /// Raised after the user confirms Edit Location in the support grid; the location editing
        /// itself is done by subscribers.
        /// </summary>
        public event EventHandler EditPoint;

        private void OnPointEdit()
        {
            // Copying the delegate to a local before the null test means an unsubscribe between
            // the test and the call cannot leave a null delegate to invoke.
            var handler = EditPoint;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Print requests carry only IDs; the report is produced by whoever subscribes.
        /// </summary>
        public event PrintSignRequestedEventHandler PrintSignRequested;

        private void OnPrintSignRequested(int signID)
        {
            PrintSignRequestedEventHandler handler = PrintSignRequested;
            if (handler != null)
            {
                handler(signID);
            }
        }

        /// <summary>
        /// Sent with both the support ID and the ID of the sign currently shown in the sign grid.
        /// </summary>
        public event PrintSupportRequestedEventHandler PrintSupportRequested;

        private void OnPrintSupportRequested(int supportID, int SignID)
        {
            PrintSupportRequestedEventHandler handler = PrintSupportRequested;
            if (handler != null)
            {
                handler(supportID, SignID);
            }
        }
		#endregion

		#region Controls

		/// <summary>
		/// IDs for the action rows (hyperlinks, Edit buttons and the MUTCD field) in both grids.
		/// Ordinary data rows use the sign or support record ID as their property ID, so these
		/// negative values keep the click and change handlers able to switch on the ID alone.
		/// </summary>
		private enum PropertyIDs
		{
			DeleteSupport = -1,
			DeleteSign = -2,
			AddSign = -3,
			EditLocation = -4,
			EditSupportMaterial = -5,
			EditBaseType = -6,
			EditSupportType = -7,
			EditLocaleType = -8,
			EditSubstrate = -9,
			EditBackground = -10,
			EditLegend = -11,
			OpenSignLibrary = -12,
			MUTCD = -13,
			EditRetroType = -14,
			EditRetroBackgroundProduct = -15,
			EditRetroLegendProduct = -16,
			UnArchiveSign = -17,
			UnArchiveSupport = -18,
		}

		/// <summary>
		/// Adds a sign to the current support after confirmation, rebuilds the form, updates the
		/// map label and layer data, and selects the new sign in the list. On an archived support
		/// nothing is added or asked, though the layer is still told its data changed.
		/// </summary>
		private void _AddSignButton_Click(Object sender, EventArgs e)
		{
			try
			{
				// Stays 0 unless a sign is created, so the selection step at the end is skipped
				// for an archived support.
				int newSignID = 0;

				if (_SupportDetails.ArchiveInd == true)
				{ }
				else
				{
					DialogResult result;
					result = MessageBox.Show("Add new sign to the current Support?", "Add Sign?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if (result != DialogResult.Yes)
						return;

					// AddNewSign returns -1 when the user cancels the sign library and the new
					// sign's database ID otherwise.
					newSignID = AddNewSign();
					if (newSignID == -1)
					{
                        OnSignUpdated(_SupportDetails);
                        return;
					}

					// UpdateForm re-reads the support's signs, so the new sign is in
					// _SupportDetails.Signs before the loop below runs.
					UpdateForm();

					//Used so we can select the active sign in the list.
					if (newSignID > 0)
					{
						// Each pass replaces _SignDetails, so it ends holding the last sign in the
						// order _SupportDetails.Signs returns them.
						foreach (Sign sign in _SupportDetails.Signs)
						{
							_SignDetails = new SignDetails(sign.SupportID, sign.ID, sign.MUTCDCode, sign.MUTCDDescription, sign.Image, sign.Type, sign.FunctionalCategory, sign.BackgroundColor, sign.LegendColor, sign.AuxColor1, sign.AuxColor2, sign.BoldSymbol, sign.SheetShape, sign.ArchiveInd, sign.ArchiveDate);
						}
					}
					// Refreshes the support's map label from the codes of its active signs, which
					// now include the new one.
					UpdateShapeLabelData();
				}

				SignLayer.DataUpdated();

				if (newSignID > 0)
                    SelectSignInGrid(newSignID);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}

		}

		/// <summary>
		/// Attaches the dirty-state handler to the sign's custom data again after its field
		/// definition changes, so edits to custom fields keep lighting the save indication.
		/// </summary>
		private void CurrentSign_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
		{
			_SignDataManager.CurrentSign.CustomFields.CustomData.DirtyStateChanged += CustomFields_DirtyStateChanged;
		}

		/// <summary>
		/// Support counterpart of the handler above, for the current support's custom data.
		/// </summary>
		private void CurrentSupportDetails_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
		{
			_SignDataManager.CurrentSupportDetails.CustomFields.CustomData.DirtyStateChanged += CustomFields_DirtyStateChanged;
		}

		/// <summary>
		/// Dropping a disposed view through the property also unhooks its Disposed event and clears
		/// SignLayer.
		/// </summary>
		private void _CurrentView_Disposed(object sender, EventArgs e)
		{
			try
			{
				this.CurrentView = null;
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Passes custom field edits to the save indication. Only a change to dirty is reported; a
		/// change back to clean does nothing here.
		/// </summary>
		private void CustomFields_DirtyStateChanged(object sender, EventArgs e)
		{
			if (((ICustomFieldTableInstance)sender).IsDirty)
			{
				this.ToggleUnsavedChangesIndication(true);
			}
		}

		/// <summary>
		/// Shows the defaults menu at the mouse pointer rather than anchored to the button.
		/// </summary>
		private void _DefaultsButton_Click(Object sender, EventArgs e)
		{
			_DefaultsContextMenuStrip.Show(Cursor.Position);
		}

		/// <summary>
		/// Deletes the support through the entity and then, on the UI thread, removes its shape
		/// from the sign layer and rebuilds the form. Callers start it with Task.Run, so the Delete
		/// call runs off the UI thread while all layer and control work is marshalled back by
		/// DoOnUIThread.
		/// </summary>
		private void DeleteSupport()
		{
			_SupportDetails.Delete();

			this.DoOnUIThread(delegate
			{
				try
				{
					// Removes the support's shape by its UID while the HushHelper is alive; the
					// explicit Update below then refreshes the layer.
					if (SignLayer != null)
						using (new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
							SignLayer.DeleteShape(_SupportDetails.UID);

					// Without a sign layer the module manager's layer is refreshed instead, and
					// the return leaves the block before UpdateForm, so the grids are not rebuilt
					// on this path.
					if (SignLayer == null)
					{
						_Settings.ModuleManager.MapLayer.Update();
						return;
					}
					else
					{
						SignLayer.Update();
						// The data manager is told the support is gone only after the layer has
						// been refreshed.
						_SignDataManager.OnSupportDeleted();
					}
				}
				catch (Exception ex)
				{
					ex.DisplayException(this);
				}

				// Runs after the map work even when that work threw, since the catch only shows
				// the error.
				UpdateForm();
			}, false);
		}

		/// <summary>
		/// A new sign defaults dialog is made on each click. Its closed handler rebuilds the sign
		/// grid when the sign settings changed, removes itself from the dialog and drops the field.
		/// </summary>
		private void _EditSignDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
			    _SignDefaultsFormDockParent = new SignDefaultsFormDockParent(_Settings);
			    SignDel = (foo, ee) =>
			    {
			        UpdateSignGrid();
			        _SignDefaultsFormDockParent.FormClosed -= SignDel;
			        _SignDefaultsFormDockParent = null;
			    };
			    _SignDefaultsFormDockParent.FormClosed += SignDel;
			    _SignDefaultsFormDockParent.ShowDialog(this);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Unlike the sign dialog, this one is created only when the field is null and reused until
		/// its FormClosed handler clears it; that handler rebuilds the support grid if the support
		/// settings changed.
		/// </summary>
		private void _EditSupportDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
			    if (_SupportDefaultsFormDockParent == null)
			    {
			        _SupportDefaultsFormDockParent = new SupportDefaultsFormDockParent(_Settings);
                    Supdel = (foo, ee) =>
			        {
					    UpdateSupportGrid();
                        _SupportDefaultsFormDockParent.FormClosed -= Supdel;
					    _SupportDefaultsFormDockParent = null;
				    };
				    _SupportDefaultsFormDockParent.FormClosed += Supdel;
			    }
			    _SupportDefaultsFormDockParent.ShowDialog(this);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void Form_Load(object sender, System.EventArgs e)
		{
			try
			{
			    // Asks whether any library entry already has an image and a nonzero SignType. When
			    // none has (result 0) the strip offering to load sign images is shown. Visibility
			    // is set only when the scalar parses, so a null or unparsable result leaves the
			    // strip as the designer set it, hidden. Errors are logged and swallowed, so this
			    // check never stops the form from loading.
			    string supportScalar = @"IF EXISTS (select 1 from dbo.SIGN_MUTCD where SignImage IS NOT NULL AND SignType!=0)
	SELECT 1
ELSE
	SELECT 0";

                int izer = 1;
			    if (int.TryParse(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, supportScalar).ToSafeString(), out izer))
                    _StatusStrip.Visible = izer == 0;
			}
			catch (Exception ex)
			{
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") checking if sign images are loaded: " + ex.ToString(), typeof(SignModuleForm).Name);
			}
		}

		/// <summary>
		/// Runs when the data manager reports a maintenance change: it takes the manager's current
		/// support, re-reads the shown sign from the database by its ID and support ID, refreshes
		/// the map selection, and rebuilds the support grid, which also rebuilds the sign list and
		/// sign grid.
		/// </summary>
		private void _MaintenanceForm_Updated(object sender, EventArgs e)
        {
			_STFU = true;

			_SupportDetails = _SignDataManager.CurrentSupportDetails;
			_SignDetails = new SignDetails(Sign.GetSign(_SignDetails.ID, _SignDetails.SupportID));

			_STFU = false;

			RefreshLayerSelectionInfo();

			PopulateSupportGrid(_SupportDetails.ID);
		}

		/// <summary>
		/// Shared by the up and down buttons; the sender decides the direction.
		/// </summary>
		private void _MoveSignButton_Click(object sender, EventArgs e)
		{
			try
			{
				//No sign selected
				if (this._SupportDetails == null)
					return;

                if (_SupportDetails.Signs == null || _SupportDetails.Signs.Count <= 1)
                    return;

				// Same ordering as the sign list grid, active signs first (false sorts before
				// true) and then higher Ordering first, so a list index is also a grid row.
				var newList = _SupportDetails.Signs
					.OrderBy(_s => _s.ArchiveInd)
					.ThenByDescending(_s => _s.Ordering)
					.ToList();


				// First throws if the shown sign is no longer on the support; the outer catch
				// shows that error.
				Sign currentsign = _SupportDetails.Signs.First(_s => _s.ID == _SignDetails.ID);

				//Archived signs are not moved
				if (currentsign.ArchiveInd)
					return;

				// The lowest active sign in the list; archived signs follow it and never take part
				// in a move.
				var lastsign = newList.FindLast(_s => !_s.ArchiveInd);

				//All the signs are archived so nothing to swap
				if (lastsign == null)
					return;

				int newOrder = 0;
				if (sender.Equals(_MoveSignUpButton))	//Could move most code to move method but we load the grid differently for each button
				{
					if (newList.IndexOf(currentsign) <= 0)
						return;

					// Moving up takes one more than the sign just ahead, so it sorts before that
					// sign under the descending order. Example: Ordering values 5, 3, 1 with the
					// current sign at 1 gives 3 + 1 = 4, which now sorts between 5 and 3.
					newOrder = newList[newList.IndexOf(currentsign) - 1].Ordering + 1;
				}
				else
				{
					// The last row, or the lowest active sign, cannot move down any further.
					if (currentsign == lastsign || newList.IndexOf(currentsign) + 1 >= newList.Count)
						return;

					// Moving down takes one less than the next sign. Example: values 5, 3, 1 with
					// the current sign at 5 gives 3 - 1 = 2, which now sorts between 3 and 1.
					newOrder = newList[newList.IndexOf(currentsign) + 1].Ordering - 1;
				}

				_SignListLoading = true;	// Stops the Signgrid from repopulating w/ images every time this is called

				// Reorder is given the new value, and PopulateSigns then re-reads the support's
				// signs so the rebuilt list shows the new order.
				currentsign.Reorder(newOrder);
				_SupportDetails.PopulateSigns(_SupportDetails.ID);

				// subload true leaves _SignListLoading under this method's control until the
				// rebuild is done.
				Populate_SignListGrid(true);
				_SignListLoading = false;

				// Reselects the moved sign, which now sits on a different row.
				SelectSignInGrid(currentsign.ID);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _MultiEditButton_Click(object sender, EventArgs e)
		{
			_MultiEditContextMenuStrip.Show(Cursor.Position);
		}

		private void _PrintButton_Click(object sender, System.EventArgs e)
		{
			_PrintContextMenuStrip.Show(Cursor.Position);
		}
        
        /// <summary>
        /// Opens the reminder dialog for the current support and disposes it when it closes; it is
        /// shown without an owner form.
        /// </summary>
        private void _AddReminderButton_Click(object sender, EventArgs e)
        {
            try
            {
                int supportID = _SupportDetails.ID;

                using (ReminderAddForm reminderAddForm = new ReminderAddForm(ViewManager, supportID))
                    reminderAddForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }


		private void _PrintSignToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Does nothing when no sign is shown.
				if (_SignDetails == null)
					return;

				OnPrintSignRequested(_SignDetails.ID);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _PrintSupportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Needs a support; the shown sign's ID is sent with it.
				if (_SupportDetails == null)
					return;

				OnPrintSupportRequested(_SupportDetails.ID, _SignDetails.ID);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Saves the support and then the sign, rebuilds the form from the database, hands the sign
		/// to the data manager and refreshes the map selection. Drawing is suspended for the whole
		/// sequence and resumed in finally, so a failing save cannot leave the form unpainted.
		/// </summary>
		private void _SaveButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (_SupportDetails == null)
					return;

				this.SuspendDrawing();

				_SupportDetails.Save();

				if (_SignDetails != null)
					_SignDetails.Save();

				UpdateForm();

				if (_SignDetails != null)
				{
					_SignDataManager.CurrentSign = _SignDetails;
				}

				RefreshLayerSelectionInfo();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
			finally
			{
				this.ResumeDrawing();
			}

		}

		/// <summary>
		/// Sign multi-edit is handed to the module manager; support multi-edit below casts the same
		/// manager to SignModuleManager first.
		/// </summary>
		private void _SignMultiEditToolstripMenuItem_Click(object sender, EventArgs e)
		{
			_SignDataManager.ModuleManager.MultiEdit();
		}

		/// <summary>
		/// Full rebuild requested by the dock parent: sign grid, support grid for the current
		/// support (0 when there is none, which shows No Support Selected), then the sign list.
		/// PopulateSupportGrid itself also rebuilds the list and the sign grid.
		/// </summary>
		private void _SignModuleDockParent_RefreshForms(object sender, EventArgs e)
		{
			int supportID = 0;
			if (_SupportDetails != null)
				supportID = _SupportDetails.ID;

			PopulateSignGrid();
			PopulateSupportGrid(supportID);
			Populate_SignListGrid();
		}

		/// <summary>
		/// Resets the support to stored defaults in the database with SIGN_UpdateSupportToDefaults,
		/// keyed by the support ID, then reloads the manager's support details and rebuilds the
		/// grid from them. Cancelling the question changes nothing.
		/// </summary>
		private void _SetSupportToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_SupportDetails == null)
				return;

			DialogResult result;
			result = MessageBox.Show("Set the current Support to the Default Values?", "Set Support to Default", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			if (result != DialogResult.Yes)
				return;

			try
			{
				// A dedicated ADO.NET connection is opened from the global connection info; the
				// using blocks close and dispose it even when the procedure fails.
				using (SqlConnection sqlConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
				{
					sqlConnection.Open();
					using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
					{
						sqlCommand.CommandType = CommandType.StoredProcedure;
						sqlCommand.CommandText = "SIGN_UpdateSupportToDefaults";

						sqlCommand.Parameters.Add("@ID", SqlDbType.Int).Value = _SupportDetails.ID;

						sqlCommand.ExecuteNonQuery();
					}

					sqlConnection.Close();
				}

				_SignDataManager.CurrentSupportDetails.Reload();
				PopulateSupportGrid(_SupportDetails.ID);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _SetSignToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_SignDetails == null)
				return;

			try
			{
				// UpdateSignToDefaults asks the user and may return without changes; the sign grid
				// is rebuilt either way.
				UpdateSignToDefaults();
				PopulateSignGrid();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Hooks dirty-state and definition-change handlers onto the new current sign's custom
		/// fields so custom edits mark the form unsaved.
		/// </summary>
		private void _SignDataManager_SignSelectionChanged(object sender, EventArgs e)
		{
			if (_SignDataManager.CurrentSign != null)
			{
				_SignDataManager.CurrentSign.CustomFields.CustomData.DirtyStateChanged += CustomFields_DirtyStateChanged;
				_SignDataManager.CurrentSign.CustomFields.CustomFieldsDefinitionChanged += CurrentSign_CustomFieldsDefinitionChanged;
			}
		}

		/// <summary>
		/// A null support shows the empty support grid, since -1 fails the supportID &gt; 0 test;
		/// otherwise the new support's custom field handlers are attached before its grid is built.
		/// </summary>
		private void _SignDataManager_SupportSelectionChanged(object sender, EventArgs e)
		{
			if (_SignDataManager.CurrentSupport == null)
			{
				PopulateSupportGrid( -1);
			}
			else
			{
				_SignDataManager.CurrentSupportDetails.CustomFields.CustomData.DirtyStateChanged += CustomFields_DirtyStateChanged;
				_SignDataManager.CurrentSupportDetails.CustomFields.CustomFieldsDefinitionChanged += CurrentSupportDetails_CustomFieldsDefinitionChanged;
				PopulateSupportGrid(_SignDataManager.CurrentSupport.ID);
			}
		}

		/// <summary>
		/// Any change on the sign entity refreshes the indication; false lets DataChanged decide.
		/// </summary>
		private void _SignDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			try
			{
				ToggleUnsavedChangesIndication(false);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Hides the sign image prompt without loading images.
		/// </summary>
		private void _SignImageLinkCloseButton_Click(object sender, EventArgs e)
		{
			try
			{
				_StatusStrip.Visible = false;
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Switches the shown sign when another row of the image list is clicked. A column index of
		/// -1 means the click hit no cell, and a click on the row that is already selected returns
		/// so the sign grid is not rebuilt.
		/// </summary>
		private void _SignListGrid_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				DataGridView.HitTestInfo hti = _SignListGrid.HitTest(e.X, e.Y);

				//If they clicked on a sign but not on another signs cell edge.
				if (hti.ColumnIndex == -1)
					return;

				if (_SignListGrid.Rows[hti.RowIndex].Cells[0].Selected)
					return;

				// The row's Tag holds the Sign placed there by Populate_SignListGrid; wrapping it
				// in a new SignDetails makes it the editable sign.
				this._SignDetails = new SignDetails((Sign)_SignListGrid.Rows[hti.RowIndex].Cells[0].Tag);
				PopulateSignGrid();

				_PrintSignToolStripMenuItem.Enabled = true;
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}

		}

		/// <summary>
		/// Handles action hyperlinks in the sign grid. Delete, library and lookup actions run only
		/// for an active sign; Restore is checked outside that test because the link is added only
		/// to archived signs.
		/// </summary>
		private void _SignSmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try
			{
				if (!_SignDetails.ArchiveInd)
				{

					switch (e.PropertyEnum.Property.Id)
					{
						case (int)PropertyIDs.DeleteSign:

							// Exactly one active sign: removing it would leave the support with
							// none, so the user chooses between deleting the support, archiving
							// both, replacing the sign, or adding a new sign and archiving this
							// one.
							if (_SupportDetails.Signs.Where(sign => !sign.ArchiveInd).Count() == 1)
							{
								ExceptionMessageBox newDialog = new ExceptionMessageBox("Supports must have at least one sign." + Environment.NewLine + Environment.NewLine +
									"Would you like to:" + Environment.NewLine +
									"· Permanently delete the sign and support?" + Environment.NewLine +
									"· Archive the sign and support?" + Environment.NewLine +
									"· Replace the sign with a new sign?" + Environment.NewLine +
									"· Archive the sign and add a new sign?");

								newDialog.Buttons = ExceptionMessageBoxButtons.Custom;
                                newDialog.SetButtonText("Delete Both", "Archive Both", "Replace Sign", "Archive Sign", "Cancel");
								newDialog.ShowCheckBox = false;
								newDialog.ShowToolBar = false;
								newDialog.Symbol = ExceptionMessageBoxSymbol.Exclamation;
								// Button4, Archive Sign, is the default choice.
								newDialog.DefaultButton = ExceptionMessageBoxDefaultButton.Button4;
								newDialog.Show(this);

								switch (newDialog.CustomDialogResult)
								{
									// Deleting the support runs in the background and
									// DeleteSupport updates the map and form itself, so this path
									// returns before the layer update below.
									case ExceptionMessageBoxDialogResult.Button1:
										Task.Run(()=> { DeleteSupport(); });
										return;
									// Archive both: the sign is archived first, then the support's
									// flag and date are set in memory and the support is archived
									// through the entity.
									case ExceptionMessageBoxDialogResult.Button2:
										ArchiveSign();
										this.SetArchive(true);
										_SupportDetails.Archive();
                                        try
                                        {
                                            RefreshLayerSelectionInfo();
                                        }
                                        catch (Exception ex)
                                        {
                                            ex.DisplayException(this);
                                        }
										UpdateForm();
										break;
									// Replace: a new sign is added first, and the old one is
									// deleted only when the library was not cancelled.
									case ExceptionMessageBoxDialogResult.Button3:
										if (AddNewSign() == -1)
											return;
										_SignDetails.Delete();
										UpdateForm();
                                        UpdateShapeLabelData();
										break;
									// The new sign keeps the support with an active sign while the
									// old one is archived.
									case ExceptionMessageBoxDialogResult.Button4:
										if (AddNewSign() == -1)
											return;
										ArchiveSign();
										break;
									case ExceptionMessageBoxDialogResult.Button5:
										return;
								}
							}
							else if (_SupportDetails.Signs.Where(sign => !sign.ArchiveInd).Count() > 1)
							{
								// Two or more active signs allow a plain delete or archive;
								// Button3, Cancel, is the default.
								ExceptionMessageBox newDialog = new ExceptionMessageBox("Would you like to permanently delete this sign, or archive it?" + Environment.NewLine + Environment.NewLine +
									"Archiving the sign retains the data but makes it inactive.");

								newDialog.Buttons = ExceptionMessageBoxButtons.Custom;
                                newDialog.SetButtonText("Delete", "Archive", "Cancel");
								newDialog.ShowCheckBox = false;
								newDialog.ShowToolBar = false;
								newDialog.Symbol = ExceptionMessageBoxSymbol.Exclamation;
								newDialog.DefaultButton = ExceptionMessageBoxDefaultButton.Button3;
								newDialog.Show(this);

								switch (newDialog.CustomDialogResult)
								{
									case ExceptionMessageBoxDialogResult.Button3:
										return;
									case ExceptionMessageBoxDialogResult.Button1:
										_SignDetails.Delete();
                                        UpdateForm();
                                        UpdateShapeLabelData();
                                        break;
									case ExceptionMessageBoxDialogResult.Button2:
										ArchiveSign();
										break;
								}
							}
							else
							{
								// With no active sign nothing is offered.
								return;
							}

							// Each path that changed the signs ends here: the layer reloads its
							// data and the shown sign is reselected in the list.
							SignLayer.DataUpdated();
							SelectSignInGrid(_SignDetails.ID);

							break;

						case (int)PropertyIDs.OpenSignLibrary:

							// Opens the sign library on the current code and passes the user's
							// sign-module permission; the form is disposed when the block ends.
							using (SignLibraryForm signLibraryForm = new SignLibraryForm(_SignDetails.Mutcd.Code, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]))
							{
								if (signLibraryForm.ShowDialog(this) == DialogResult.OK)
								{
                                    // Reloads the code list after the library closes, so codes
                                    // defined there are accepted by the MUTCD row.
                                    PopulateMUTCDList();

									//If the code changes
									if (_SignDetails.Mutcd.Code != signLibraryForm.MUTCD_Selected)
									{
										// A different code: the sign takes the library entry's
										// type, colors, bold symbol and sheet shape, is saved, and
										// defaults for the new code may then be applied. _STFU is
										// raised while these steps run so MUTCD change events are
										// ignored.
										_STFU = true;


										_SignDetails.Mutcd = MUTCD.GetMUTCD(signLibraryForm.MUTCD_Selected);
										_SignDetails.Type = signLibraryForm.SignType_Selected;
										_SignDetails.BackgroundColor = signLibraryForm.SelectedSign.BackgroundColor;
										_SignDetails.LegendColor = signLibraryForm.SelectedSign.LegendColor;
										_SignDetails.AuxColor1 = signLibraryForm.SelectedSign.AuxColor1;
										_SignDetails.AuxColor2 = signLibraryForm.SelectedSign.AuxColor2;
										_SignDetails.BoldSymbol = signLibraryForm.SelectedSign.BoldSymbol;
										_SignDetails.SheetShape = signLibraryForm.SelectedSign.SheetShape;


										_SignDetails.Save();
										UpdateForm();

										// Asks whether to apply stored defaults for the new code;
										// the grid is rebuilt next either way.
										UpdateSignToDefaults();
										PopulateSignGrid();

										_STFU = false;

										RefreshLayerSelectionInfo();
									}
									//If the code is the same, just don't override the color customizations they might have changed.
									else
									{
										// Same code: only a Sheet sign takes the library entry's
										// colors, bold symbol and shape again and is saved; any
										// other type is left unchanged.
										if (_SignDetails.Type == SignType.Sheet)
										{
											_SignDetails.BackgroundColor = signLibraryForm.SelectedSign.BackgroundColor;
											_SignDetails.LegendColor = signLibraryForm.SelectedSign.LegendColor;
											_SignDetails.AuxColor1 = signLibraryForm.SelectedSign.AuxColor1;
											_SignDetails.AuxColor2 = signLibraryForm.SelectedSign.AuxColor2;
											_SignDetails.BoldSymbol = signLibraryForm.SelectedSign.BoldSymbol;
											_SignDetails.SheetShape = signLibraryForm.SelectedSign.SheetShape;
											_SignDetails.Save();
											_SignDataManager.CurrentSign = _SignDetails;
											PopulateSignGrid();
											RefreshLayerSelectionInfo();
										}
									}
								}
							}

							break;

						// Lookup edits open the lookup editor for substrate materials, refresh the
						// cached lookup, then rebuild the grids only if their settings-changed
						// flags are set. The background and legend cases follow the same steps.
						case (int)PropertyIDs.EditSubstrate:
							EnhancedLookupTableEditForm.ShowDialogSingleModule(OM.Lookups.Instance().ModuleType, OM.Lookups.SubstrateMaterialLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
							OM.Lookups.SubstrateMaterialLookup.Refresh();

							UpdateSignGrid();
							UpdateSupportGrid();

							break;

						case (int)PropertyIDs.EditBackground:
							EnhancedLookupTableEditForm.ShowDialogSingleModule(OM.Lookups.Instance().ModuleType, OM.Lookups.BackgroundMaterialLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
							OM.Lookups.BackgroundMaterialLookup.Refresh();

							UpdateSignGrid();
							UpdateSupportGrid();

							break;

						case (int)PropertyIDs.EditLegend:
							EnhancedLookupTableEditForm.ShowDialogSingleModule(OM.Lookups.Instance().ModuleType, OM.Lookups.LegendMaterialLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
							OM.Lookups.LegendMaterialLookup.Refresh();

							UpdateSignGrid();
							UpdateSupportGrid();

							break;

						default:

							break;
					}
				}

				// Restore runs only while the support is active; a sign on an archived support
				// stays archived until the support is restored.
				if (e.PropertyEnum.Property.Id == (int)PropertyIDs.UnArchiveSign)
				{
					if (!_SupportDetails.ArchiveInd)
					{
						DialogResult result;
						result = MessageBox.Show("Restoring this sign will mark this data as active and allow you to edit it.  Are you sure you want to do this?", "Restore Sign", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

						if (result != DialogResult.OK)
							return;

						// After UnArchive and UpdateForm the sign is re-read from the database so
						// the grid shows its new archive state and date.
						_SignDetails.UnArchive();
						UpdateForm();


						Sign restoredSign = Sign.GetSign(_SignDetails.ID, _SignDetails.SupportID);
						_SignDetails = new SignDetails(restoredSign.SupportID, restoredSign.ID, restoredSign.MUTCDCode, restoredSign.MUTCDDescription, restoredSign.Image, restoredSign.Type, restoredSign.FunctionalCategory, restoredSign.BackgroundColor, restoredSign.LegendColor, restoredSign.AuxColor1, restoredSign.AuxColor2, restoredSign.BoldSymbol, restoredSign.SheetShape, restoredSign.ArchiveInd, restoredSign.ArchiveDate);
						PopulateSignGrid();
                        UpdateShapeLabelData();
                        SelectSignInGrid(restoredSign.ID);
                    }
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Labels every in-place button in the sign grid Edit, such as those on the retro product
		/// rows.
		/// </summary>
		private void _SignSmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
		{
			if (e.InPlaceCtrl is PropInPlaceButton)
			{
				(e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
			}
		}

		/// <summary>
		/// Handles the Edit buttons on the legend and background retro product rows. Each opens the
		/// product list on the current product; on OK with a product chosen, the product is applied
		/// to the sign, saved at once, and its row rebuilt.
		/// </summary>
		private void _SignSmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
		{
			try
			{
				switch (e.PropertyEnum.Property.Id)
				{
					case (int)PropertyIDs.EditRetroLegendProduct:

						using (RetroProductListForm retroProductListForm = new RetroProductListForm(_SignDetails.LegendRetroProduct))
						{
							//They hit OK and they have a product selected (Cancel assigns it null)

							if (retroProductListForm.ShowDialog(this) == DialogResult.OK && retroProductListForm.RetroProduct != null)
							{
								_SignDetails.LegendRetroProduct = retroProductListForm.RetroProduct;

								// The product's retro type is copied only when its ID is above 0;
								// an ID of 0 keeps the sign's current ASTM type.
								if (retroProductListForm.RetroProduct.RetroType.ID > 0)
								{
									_SignDetails.LegendRetroType = retroProductListForm.RetroProduct.RetroType;
								}
								// An empty lot number is filled from the product without asking; a
								// filled one is replaced only when the product has a lot number
								// and the user agrees.
								if (_SignDetails.LegendLotNumber.Length == 0)
								{
									_SignDetails.LegendLotNumber = retroProductListForm.RetroProduct.CurrentLotNumber;
								}
								else
								{
									if (retroProductListForm.RetroProduct.CurrentLotNumber.Length > 0)
									{
										if (MessageBox.Show("Set the Legend Lot Number to " + retroProductListForm.RetroProduct.CurrentLotNumber + "?", "Set Legend Lot Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
										{
											_SignDetails.LegendLotNumber = retroProductListForm.RetroProduct.CurrentLotNumber;
										}
									}
								}

								_SignSmartPropertyGrid.Refresh();
								// Saved immediately rather than waiting for the Save button, and
								// the indication is reset.
								SaveSign();

								//Reset the Property Children to reflect the chosen Items.
								PropertyEnumerator prop = _SignSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroLegendProduct);
								// RecreateProperty rebuilds the row so its child rows show the new
								// product's fields; the row is looked up again afterwards before
								// its children are made read-only.
								_SignSmartPropertyGrid.RecreateProperty(prop);
								prop = _SignSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroLegendProduct);
								DisableSmartPropertyGridChildren(prop, _SignSmartPropertyGrid, _SignDetails.ArchiveInd);

							}
						}

						break;

					// Background counterpart of the legend case above, using the background
					// product, type and lot number.
					case (int)PropertyIDs.EditRetroBackgroundProduct:

						using (RetroProductListForm retroProductListForm2 = new RetroProductListForm(_SignDetails.BackgroundRetroProduct))
						{
							//They hit OK and they have a product selected (Cancel assigns it null)

							if (retroProductListForm2.ShowDialog(this) == DialogResult.OK && retroProductListForm2.RetroProduct != null)
							{
								_SignDetails.BackgroundRetroProduct = retroProductListForm2.RetroProduct;

								if (retroProductListForm2.RetroProduct.RetroType.ID > 0)
								{
									_SignDetails.BackgroundRetroType = retroProductListForm2.RetroProduct.RetroType;
								}
								if (_SignDetails.BackgroundLotNumber.Length == 0)
								{
									_SignDetails.BackgroundLotNumber = retroProductListForm2.RetroProduct.CurrentLotNumber;
								}
								else
								{
									if (retroProductListForm2.RetroProduct.CurrentLotNumber.Length > 0)
									{
										if (MessageBox.Show("Set the Background Lot Number to " + retroProductListForm2.RetroProduct.CurrentLotNumber + "?", "Set Background Lot Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
										{
											_SignDetails.BackgroundLotNumber = retroProductListForm2.RetroProduct.CurrentLotNumber;
										}
									}
								}

								_SignSmartPropertyGrid.Refresh();
								SaveSign();

								//Reset the Property Children to reflect the chosen Items.
								PropertyEnumerator prop = _SignSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroBackgroundProduct);
								_SignSmartPropertyGrid.RecreateProperty(prop);
								prop = _SignSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroBackgroundProduct);
								DisableSmartPropertyGridChildren(prop, _SignSmartPropertyGrid, _SignDetails.ArchiveInd);

							}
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
		/// Only the MUTCD row gets special handling; any other change just refreshes the
		/// indication. A MUTCD change is ignored while _STFU is set, applied after confirmation
		/// when the code is in _MutcdList, and otherwise put back.
		/// </summary>
		private void _SignSmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
		{
		    //The Mutcd code was changed
            if (e.PropertyEnum.Property.Id == (int)PropertyIDs.MUTCD)
            {
                if (_STFU)
                    return;

                // The grid value is read as a string and looked up in _MutcdList; a code not in
                // the list cannot be applied here.
                string newMutcdCode = (string)e.PropertyEnum.Property.Value.GetValue();
                //Check to see if code exists
                if (_MutcdList.Contains(newMutcdCode))
                {
                    //Stop and let them decide
                    if (MessageBox.Show("Change sign to code: " + newMutcdCode, "Change Sign Code", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        // Cancel writes the sign's current code back into the grid.
                        e.PropertyEnum.Property.Value.SetValue(_SignDetails.Mutcd.Code);
                        return;
                    }
                    else
                    {
                        // Accepting saves the new code at once, rebuilds the form, re-reads the
                        // sign, offers defaults for the new code and rebuilds the sign grid; the
                        // return skips the indication update at the end.
                        _SignDetails.Mutcd = MUTCD.GetMUTCD(newMutcdCode);
                        _SignDetails.Save();
                        UpdateForm();
					
						var changedSign = Sign.GetSign(_SignDetails.ID, _SignDetails.SupportID);
						_SignDetails = new SignDetails(changedSign.SupportID, changedSign.ID, changedSign.MUTCDCode, changedSign.MUTCDDescription, changedSign.Image, changedSign.Type, changedSign.FunctionalCategory, changedSign.BackgroundColor, changedSign.LegendColor, changedSign.AuxColor1, changedSign.AuxColor2, changedSign.BoldSymbol, changedSign.SheetShape, changedSign.ArchiveInd, changedSign.ArchiveDate);
                        _SignDataManager.CurrentSign = _SignDetails;
                        UpdateSignToDefaults();
                        PopulateSignGrid();
						return;
                    }
                }
                else
                {
                    // An unknown code is put back with _STFU raised, so the change event raised by
                    // that write is ignored.
                    _STFU = true;
                    e.PropertyEnum.Property.Value.SetValue(_SignDetails.Mutcd.Code);
                    _STFU = false;
                    return;
                }
            }

		    ToggleUnsavedChangesIndication();
		}

		/// <summary>
		/// Opens the image importer; the prompt is hidden in finally whether the import succeeded,
		/// was cancelled or failed.
		/// </summary>
		private void _StatusStripLabel_Click(object sender, EventArgs e)
		{
			try
			{
				using (SignImageImporterForm signImageForm = new SignImageImporterForm(true))
					signImageForm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
			finally
			{
				_StatusStrip.Visible = false;
			}
		}

		/// <summary>
		/// Support entity counterpart of the sign handler; false lets DataChanged decide the
		/// indication.
		/// </summary>
		private void _SupportDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			try
			{
				ToggleUnsavedChangesIndication(false);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _SupportMultiEditToolstripMenuItem_Click(object sender, EventArgs e)
		{
			(_SignDataManager.ModuleManager as SignModuleManager).SupportMultiEdit();
		}

		/// <summary>
		/// Handles action hyperlinks in the support grid. Delete, location and lookup actions run
		/// only for an active support; Restore is checked outside that test since the link is added
		/// only to an archived support.
		/// </summary>
		private void _SupportSmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try
			{
				if (!_SupportDetails.ArchiveInd)
				{

					switch (e.PropertyEnum.Property.Id)
					{
						case (int)PropertyIDs.DeleteSupport:
							// Three choices: delete the support and its signs in the background,
							// archive them, or cancel, which is the default.
							ExceptionMessageBox newDialog = new ExceptionMessageBox("Would you like to:" + Environment.NewLine + Environment.NewLine +
								"Permanently delete this support and all signs on it?" + Environment.NewLine + Environment.NewLine +
								"--or--" + Environment.NewLine + Environment.NewLine +
								"Archive Support and Signs (data retained but not active)?", "Delete or Archive Support and Signs?");

							newDialog.Buttons = ExceptionMessageBoxButtons.Custom;
                            newDialog.SetButtonText("Delete Support", "Archive Support", "Cancel");
							newDialog.ShowCheckBox = false;
							newDialog.ShowToolBar = false;
							newDialog.Symbol = ExceptionMessageBoxSymbol.Exclamation;
							newDialog.DefaultButton = ExceptionMessageBoxDefaultButton.Button3;
							newDialog.Show(this);

							switch (newDialog.CustomDialogResult)
							{
								case ExceptionMessageBoxDialogResult.Button3:
									return;
								case ExceptionMessageBoxDialogResult.Button1:
									Task.Run(()=> {DeleteSupport();});
									break;
								case ExceptionMessageBoxDialogResult.Button2:
									// The entity archives the support, the in-memory flag and date
									// are set, the form is rebuilt, and the shown sign is re-read
									// so its archive state matches the database.
									_SupportDetails.Archive();
                                    SetArchive(true);
                                    UpdateForm();

                                    Sign archSign = Sign.GetSign(_SignDetails.ID, _SignDetails.SupportID);
                                    _SignDetails = new SignDetails(archSign.SupportID, archSign.ID, archSign.MUTCDCode, archSign.MUTCDDescription, archSign.Image, archSign.Type, archSign.FunctionalCategory, archSign.BackgroundColor, archSign.LegendColor, archSign.AuxColor1, archSign.AuxColor2, archSign.BoldSymbol, archSign.SheetShape, archSign.ArchiveInd, archSign.ArchiveDate);
                                    PopulateSignGrid();
                                    try
                                    {
                                        RefreshLayerSelectionInfo();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.DisplayException(this);
                                    }
									break;
							}
							break;

						// Only confirms and raises EditPoint; the point editing itself happens in
						// subscribers.
						case (int)PropertyIDs.EditLocation:
							if (MessageBox.Show("Edit the Support Location?", "Edit Location", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								OnPointEdit();
							}
							break;

						// Lookup edits follow the sign grid's pattern: edit, refresh the cached
						// lookup, then rebuild the grids whose settings flags are set.
						case (int)PropertyIDs.EditSupportType:
							EnhancedLookupTableEditForm.ShowDialogSingleModule(OM.Lookups.Instance().ModuleType, OM.Lookups.SupportTypeLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
							OM.Lookups.SupportTypeLookup.Refresh();
							UpdateSignGrid();
							UpdateSupportGrid();
							break;

						case (int)PropertyIDs.EditLocaleType:
							EnhancedLookupTableEditForm.ShowDialogSingleModule(OM.Lookups.Instance().ModuleType, OM.Lookups.LocaleTypeLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
							OM.Lookups.LocaleTypeLookup.Refresh();
							UpdateSignGrid();
							UpdateSupportGrid();
							break;

						case (int)PropertyIDs.EditSupportMaterial:
							EnhancedLookupTableEditForm.ShowDialogSingleModule(OM.Lookups.Instance().ModuleType, OM.Lookups.SupportMaterialLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
							OM.Lookups.SupportMaterialLookup.Refresh();
							UpdateSignGrid();
							UpdateSupportGrid();
							break;

						case (int)PropertyIDs.EditBaseType:
							EnhancedLookupTableEditForm.ShowDialogSingleModule(OM.Lookups.Instance().ModuleType, OM.Lookups.BaseTypeLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
							OM.Lookups.BaseTypeLookup.Refresh();
							UpdateSignGrid();
							UpdateSupportGrid();
							break;


						default:
							break;
					}
				}

				// Restoring the support also resets its archive date to 1 January 1900 through
				// SetArchive, then rebuilds the form and re-reads the shown sign as above.
				if (e.PropertyEnum.Property.Id == (int)PropertyIDs.UnArchiveSupport)
				{
					DialogResult result;
					result = MessageBox.Show("Restoring this support will mark this data as active and allow you to edit it.  It will restore the support and any signs attached.  Are you sure you want to do this?", "Restore Sign", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

					if (result != DialogResult.OK)
						return;

					_SupportDetails.UnArchive();
					SetArchive(false);
					UpdateForm();

					Sign restoredSign = Sign.GetSign(_SignDetails.ID, _SignDetails.SupportID);
					_SignDetails = new SignDetails(restoredSign.SupportID, restoredSign.ID, restoredSign.MUTCDCode, restoredSign.MUTCDDescription, restoredSign.Image, restoredSign.Type, restoredSign.FunctionalCategory, restoredSign.BackgroundColor, restoredSign.LegendColor, restoredSign.AuxColor1, restoredSign.AuxColor2, restoredSign.BoldSymbol, restoredSign.SheetShape, restoredSign.ArchiveInd, restoredSign.ArchiveDate);
					PopulateSignGrid();
					try
					{
						RefreshLayerSelectionInfo();
					}
					catch (Exception ex)
					{
						ex.DisplayException(this);
					}
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Reverts both entities and cancels their custom field edits after confirmation. The
		/// dirty-state handlers are removed while UpdateForm and PopulateCustomFieldData reload
		/// data, so that reload cannot mark the form unsaved, and are attached again before the
		/// indication is cleared.
		/// </summary>
		private void _UndoButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (_SupportDetails == null)
					return;

				DialogResult result;
				result = MessageBox.Show(this, "Undo changes to the current Support and Sign?", "Undo Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (result != DialogResult.Yes)
					return;

				_SupportDetails.Undo();
				_SupportDetails.CustomFields.CancelEdit();

				if (_SignDetails != null)
				{
					_SignDetails.Undo();
					_SignDetails.CustomFields.CancelEdit();
				}

				_SignDataManager.CurrentSupportDetails.CustomFields.CustomData.DirtyStateChanged -= CustomFields_DirtyStateChanged;

				if (_SignDataManager.CurrentSign != null)
				{
					_SignDataManager.CurrentSign.CustomFields.CustomData.DirtyStateChanged -= CustomFields_DirtyStateChanged;
				}

				UpdateForm();

				this._parent.PopulateCustomFieldData();

				_SignDataManager.CurrentSupportDetails.CustomFields.CustomData.DirtyStateChanged += CustomFields_DirtyStateChanged;

				if (_SignDataManager.CurrentSign != null)
				{
					_SignDataManager.CurrentSign.CustomFields.CustomData.DirtyStateChanged += CustomFields_DirtyStateChanged;
				}

				this.ToggleUnsavedChangesIndication(false);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Follows the manager's view switches; the CurrentView setter swaps the subscriptions and
		/// the sign layer.
		/// </summary>
		private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
		{
			try
			{
				this.CurrentView = _ViewManager.CurrentView;
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Writes the field directly, so the ViewManager setter's unsubscribe step does not run
		/// against the manager being disposed.
		/// </summary>
		private void _ViewManager_Disposed(object sender, EventArgs e)
		{
			try
			{
				this.CurrentView = null;
				_ViewManager = null;
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Lets the user choose a code and type in the sign library, then inserts the sign and
		/// applies defaults for it inside one transaction. Returns the new sign ID, or -1 when the
		/// library is cancelled; a database error rolls back and is rethrown as SignOMException.
		/// </summary>
		private int AddNewSign()
		{
			int newSignID = -1;
			
			string newMutcd = "";
			// True whenever the database step below runs, since cancelling the library returned
			// before it.
			bool setDefaults = false;
			SignType signType = SignType.Undefined;

			using (SignLibraryForm signForm = new SignLibraryForm(CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign], true))
			{
				if (signForm.ShowDialog() == DialogResult.OK)
				{
					newMutcd = signForm.MUTCD_Selected;
					signType = signForm.SignType_Selected;
					setDefaults = true;
				}
				else
				{
					return -1;
				}
			}

			// An empty selection is stored as the code Undefined.
			if (newMutcd == string.Empty)
				newMutcd = "Undefined";

			bool commit = false;

			using (var connection = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
			{
				connection.Open();
				using (var txn = connection.BeginTransaction())
				{
					try
					{
						List<IDbDataParameter> outp = new List<IDbDataParameter>();
						SqlParameter idParm = new SqlParameter("@ID", SqlDbType.Int);
						idParm.Direction = ParameterDirection.Output;

						outp.Add(idParm);

						// The Sign_Defaults trigger is disabled for the insert and enabled again
						// after SIGN_UpdateSignToDefaults has applied defaults for the chosen code
						// and type; all three statements share the transaction.
						if (setDefaults)
						{
							DALUtils.Inline.ExecuteNonQuery(txn, @"ALTER TABLE dbo.SIGN DISABLE TRIGGER Sign_Defaults ");
						}

						// The procedure returns the new ID through the @ID output parameter, which
						// is read right after.
						DALUtils.Procs.ExecuteNonQueryWithOutput(txn, "dbo.SIGN_InsertSign", outp, "@SupportID", _SupportDetails.ID, "@MUTCD", newMutcd);

						newSignID = (int)idParm.Value;

						if (setDefaults)
						{
							DALUtils.Procs.ExecuteNonQuery(txn, "SIGN_UpdateSignToDefaults", "@ID", newSignID, "@SupportID", _SupportDetails.ID, "@MUTCD", newMutcd, "@SignType", signType);

							DALUtils.Inline.ExecuteNonQuery(txn, @"ALTER TABLE dbo.SIGN ENABLE TRIGGER Sign_Defaults ");
						}

						// Set only after every step succeeded; finally commits on this flag, and
						// on failure the catch has already rolled back.
						commit = true;
					}
					catch (Exception ex)
					{
						txn.Rollback();
						throw new SignOMException("Error saving new Sign. Sign not saved.", ex);
					}
					finally
					{
						if (commit )
							txn.Commit();
					}

					connection.Close();
				}
			}

			return newSignID;
		}

		/// <summary>
		/// Archives the shown sign, rebuilds the form, re-reads the sign so it carries its archive
		/// state and date, then rebuilds the sign grid and the map label, which leaves archived
		/// codes out.
		/// </summary>
		private void ArchiveSign()
		{
			_SignDetails.Archive();
			UpdateForm();

			Sign archSign = Sign.GetSign(_SignDetails.ID, _SignDetails.SupportID);
			_SignDetails = new SignDetails(archSign.SupportID, archSign.ID, archSign.MUTCDCode, archSign.MUTCDDescription, archSign.Image, archSign.Type, archSign.FunctionalCategory, archSign.BackgroundColor, archSign.LegendColor, archSign.AuxColor1, archSign.AuxColor2, archSign.BoldSymbol, archSign.SheetShape, archSign.ArchiveInd, archSign.ArchiveDate);
			PopulateSignGrid();
			UpdateShapeLabelData();
		}

		/// <summary>
		/// Asks to save when either entity reports DataChanged. Yes saves both; No saves nothing
		/// and leaves the entities as they are. The indication is reset either way, and
		/// PopulateSupportGrid calls this before it replaces the support.
		/// </summary>
		public void CheckForChanges()
		{
			if ((_SupportDetails != null && _SupportDetails.DataChanged) || (_SignDetails != null && _SignDetails.DataChanged))
			{
				if (MessageBox.Show(this, "Save changes?  (If you say no, changes will be discarded.)", "Unsaved Sign/Support Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					if (_SupportDetails != null)
						_SupportDetails.Save();

					if (_SignDetails != null)
						_SignDetails.Save();
				}
			}

			ToggleUnsavedChangesIndication(false);
		}
		/// <summary>
		/// Makes every row under the given row read-only, and grays them for archived records.
		/// RestrictedToThisLevelAndUnder keeps MoveNext inside that subtree and RightBound marks
		/// its end.
		/// </summary>
		private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, PropertyGrid grid, bool archived)
		{
			PropertyEnumerator prop = catEnum.Children;
			prop.RestrictedToThisLevelAndUnder = true;

			while (prop != prop.RightBound)
			{
				prop.SetPropertyReadOnly();
				if (archived)
				{
					prop.Property.Value.BackColor = _ArchiveColor;
					prop.Property.BackColor = _ArchiveColor;
				}

				prop.MoveNext();
			}
		}
		/// <summary>
		/// Reads the segment name for the support from SIGN_SegmentAlias_VIEW with a parameterized
		/// scalar query; used by the (MP): Seg Name row.
		/// </summary>
		private string GetSegmentName(int supportID)
		{
			string qstr = @"Select FullName from SIGN_SegmentAlias_VIEW Where SupportID=@supportID";

			return (string) DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, qstr, "@supportID", supportID);
		}

		/// <summary>
		/// Only Full permission on the sign module counts as write access; showMessage adds a
		/// warning box on refusal.
		/// </summary>
		private bool GetWritePermissions(bool showMessage)
		{
			if (VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] != ModulePermissions.Full)
			{
				if (showMessage)
				{
					MessageBox.Show("You do not have write permissions for the Sign Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads every MUTCD entry and keeps its code list for the drop-down and for checking typed
		/// codes.
		/// </summary>
		private void PopulateMUTCDList()
		{
			_Mutcds = new List<MUTCD>(MUTCD.GetAllMUTCDs());

            _MutcdList = new List<string>();
			_MutcdList = _Mutcds.Select(num => num.Code).ToList();
		}

		/// <summary>
		/// Rebuilds the sign property grid from _SignDetails. Rows are added in a fixed order,
		/// optional ones only when their Show setting is on; archived signs get gray rows,
		/// read-only values and disabled links, and end with Restore instead of Delete/Archive.
		/// CurrentSign on the data manager is set to the shown sign, or null when there is none.
		/// </summary>
		private void PopulateSignGrid()
		{
			// Raised while the grid is filled, so value events raised by the build are not handled
			// as MUTCD edits.
			_STFU = true;

			_SignSmartPropertyGrid.Clear();

			if (_SignDetails != null)
				_SignDetails.PropertyChanged -= _SignDetails_PropertyChanged;

			// The Defaults button follows write permission and is disabled again below for an
			// archived sign.
			if (GetWritePermissions(false))
				_DefaultsButton.Enabled = true;
			else
				_DefaultsButton.Enabled = false;


			// The entity handler is removed above and added here, so it is attached once per
			// rebuild.
			if (_SignDetails != null)
			{
				//Subscribe and populate
				_SignDetails.PropertyChanged += _SignDetails_PropertyChanged;

				PropertyEnumerator cat = _SignSmartPropertyGrid.AppendRootCategory((int)OMEntityPropertyIDs.None, "Sign Information");

				if (_SignDetails.ArchiveInd)
				{
					_SignSmartPropertyGrid.GridBackColor = _ArchiveColor;
					_DefaultsButton.Enabled = false;
				}
				else
				{
					_SignSmartPropertyGrid.GridBackColor = SystemColors.Window;
				}

				PropertyEnumerator exprop = _SignSmartPropertyGrid.AppendHyperLinkProperty(cat, (int)PropertyIDs.OpenSignLibrary, "Open Sign Library...", "Define signs in library before using.");
				if (_SignDetails.ArchiveInd)
				{
					exprop.Property.BackColor = _ArchiveColor;
					exprop.Property.DisabledForeColor = _ArchiveLinkColor;
					_SignSmartPropertyGrid.EnableProperty(exprop, false);
				}

				// The MUTCD row is held by the grid, not bound to the entity; its choices come
				// from _MutcdList, and a change reaches the entity only through
				// _SignSmartPropertyGrid_PropertyChanged.
				exprop = _SignSmartPropertyGrid.AppendManagedProperty(cat, (int)PropertyIDs.MUTCD, "MUTCD Code", typeof(string), _SignDetails.Mutcd.Code, "Codes from the Manual on Uniform Traffic Control Devices or a user defined code", new PropertyValueDisplayedAsAttribute(_MutcdList));
				if (_SignDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
					exprop.SetPropertyReadOnly();
				}

				// Data rows use the sign ID as property ID and bind to the entity by property
				// name, so grid edits write straight into _SignDetails.
				exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "MUTCD Description", _SignDetails, "MUTCDDescription", "The descriptions associated with the MUTCD code.", new EditorAttribute(typeof(TextBoxEditor), typeof(UITypeEditor)));
				if (_SignDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
				}
				exprop.SetPropertyReadOnly();
				exprop.Property.Look = new PropertyMultilineEditLook();
				exprop.Property.HeightMultiplier = 2;

				exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "Category", _SignDetails, "FunctionalCategory", "Functional Category of the sign", new EditorAttribute(typeof(TextBoxEditor), typeof(UITypeEditor)));
				if (_SignDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
				}
				exprop.SetPropertyReadOnly();

				if (this._Settings.ShowUserDescription)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "User Description", _SignDetails, "Description", "Internal sign description if you want it to differ from MUTCD description.", new EditorAttribute(typeof(TextBoxEditor), typeof(UITypeEditor)));
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						// Length validators cap typed text, here at 50 characters, and are set
						// only on editable rows.
						exprop.Property.Value.Validator = new PropertyValidatorStringLength(50);
					}
					exprop.Property.Look = new PropertyMultilineEditLook();
					exprop.Property.HeightMultiplier = 2;
				}

				if (this._Settings.SheetingInstallDate)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "Sheeting Install Date", _SignDetails, "DateInstalled", "Date sign sheeting was installed.");
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
				}

				if (this._Settings.OriginalInstallDate)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "Original Install Date", _SignDetails, "OriginalDateInstalled", "Original date this sign was installed.");
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
				}

				if (this._Settings.ShowInventoryNumber)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "Inventory Number", _SignDetails, "InventoryNumber", "A number you define internally, if applicable.");
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						exprop.Property.Value.Validator = new PropertyValidatorStringLength(50);
					}
				}

				if (this._Settings.ShowTCONumber)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "Traffic Control Order Number", _SignDetails, "TCONumber", "Traffic Control Order Number");
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						exprop.Property.Value.Validator = new PropertyValidatorStringLength(50);
					}
				}

				if (this._Settings.ShowSightDistance)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "Sight Distance", _SignDetails, "SightDistance", "The driver's line of sight.");
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						exprop.Property.Value.Validator = new PropertyValidatorStringLength(20);
					}
				}

				if (this._Settings.ShowDirectionFaces)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "Direction Faces", _SignDetails, "DirectionFaces", "Direction the front of the sign faces.");
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
				}

				if (this._Settings.ShowBottomHeight)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(cat, _SignDetails.ID, "Bottom Height", _SignDetails, "BottomHeight", "Distance from ground to bottom of sign.");
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						exprop.Property.Value.Validator = new PropertyValidatorStringLength(15);
					}
				}


				if (this._Settings.ShowSubstrateMaterial)
				{
					// Lookup rows carry the matching action ID so the Add/Edit hyperlink appended
					// under them is routed to the lookup editor.
					exprop = _SignSmartPropertyGrid.AppendProperty(cat, (int)PropertyIDs.EditSubstrate, "Substrate Material", _SignDetails, "SubstrateMaterial", "The underlying material on which the visible material is applied.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.SubstrateMaterialLookup.ToArray()));

					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}

					//Edit property
					exprop = _SignSmartPropertyGrid.AppendHyperLinkProperty(exprop, 
						(int)PropertyIDs.EditSubstrate, "Add/Edit Substrate...", "Edit existing or create new Substrate Material.");
					exprop.Property.Tag = "SubstrateMaterial";
					_SupportSmartPropertyGrid.ExpandProperty(exprop, false);
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.BackColor = _ArchiveColor;
						exprop.Property.DisabledForeColor = _ArchiveLinkColor;
						_SignSmartPropertyGrid.EnableProperty(exprop, false);
					}
				}



				if (this._Settings.ShowHeight || this._Settings.ShowWidth)
				{
					// Height and width share a sub-category shown when either setting is on. Each
					// row has a second bound value for its unit, drawn by the unit look and edited
					// through the registered editunit feel.
					PropertyEnumerator sizecat = _SignSmartPropertyGrid.AppendSubCategory(cat, (int)OMEntityPropertyIDs.None, "Sheet Dimensions");

					if (_SignDetails.ArchiveInd)
					{
						sizecat.Property.BackColor = _ArchiveColor;
						_SignSmartPropertyGrid.EnableProperty(sizecat, false);
					}

					if (this._Settings.ShowHeight)
					{
						exprop = _SignSmartPropertyGrid.AppendProperty(sizecat, _SignDetails.ID, "Height", _SignDetails, "HeightString", "Height of sign in units chosen.");
						exprop.Property.AddValue("unit", _SignDetails, "HeightUnit");
						exprop.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 9999m);
						exprop.Property.Look = new PropertyUnitLook();
						exprop.Property.Feel = _SignSmartPropertyGrid.GetRegisteredFeel("editunit");
						if (_SignDetails.ArchiveInd)
						{
							exprop.Property.Value.BackColor = _ArchiveColor;
							exprop.Property.BackColor = _ArchiveColor;
							exprop.SetPropertyReadOnly();
						}
						else
						{
							exprop.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 99);
						}
					}
					if (this._Settings.ShowWidth)
					{
						exprop = _SignSmartPropertyGrid.AppendProperty(sizecat, _SignDetails.ID, "Width", _SignDetails, "WidthString", "Width of sign in units chosen.");
						exprop.Property.AddValue("unit", _SignDetails, "WidthUnit");
						exprop.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 9999m);
						exprop.Property.Look = new PropertyUnitLook();
						exprop.Property.Feel = _SignSmartPropertyGrid.GetRegisteredFeel("editunit");
						if (_SignDetails.ArchiveInd)
						{
							exprop.Property.Value.BackColor = _ArchiveColor;
							exprop.Property.BackColor = _ArchiveColor;
							exprop.SetPropertyReadOnly();
						}
						else
						{
							exprop.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 99);
						}
					}
				}

				if (this._Settings.ShowBackgroundASTMType || this._Settings.ShowBackgrdProduct || this._Settings.ShowBackgroundLotNumber)
				{
					// The heading includes the background color, e.g. Background Material: Color -
					// followed by the color's ToString text.
					PropertyEnumerator backCat = _SignSmartPropertyGrid.AppendSubCategory(cat, (int)OMEntityPropertyIDs.None, "Background Material: Color - " + _SignDetails.BackgroundColor.ToString());

					if (_SignDetails.ArchiveInd)
					{
						backCat.Property.BackColor = _ArchiveColor;
						_SignSmartPropertyGrid.EnableProperty(backCat, false);
					}

					if (this._Settings.ShowBackgroundASTMType)
					{
						exprop = _SignSmartPropertyGrid.AppendProperty(backCat, _SignDetails.ID, "ASTM Type", _SignDetails, "BackgroundRetroType", "Background material.  American Society for Testing and Materials - a globally recognized leader in the development and delivery of international voluntary consensus standards.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.RetroTypeLookup.ToArray()));

						if (_SignDetails.ArchiveInd)
						{
							exprop.Property.Value.BackColor = _ArchiveColor;
							exprop.Property.BackColor = _ArchiveColor;
							exprop.SetPropertyReadOnly();
						}
					}

					if (this._Settings.ShowBackgrdProduct)
					{
						// The product row uses the EditRetroBackgroundProduct ID and the button
						// feel, so its Edit button reaches
						// _SignSmartPropertyGrid_PropertyButtonClicked; its child rows are made
						// read-only so the product changes only through that dialog.
						PropertyEnumerator product = _SignSmartPropertyGrid.AppendProperty(backCat, (int)PropertyIDs.EditRetroBackgroundProduct, "Backgrd Product", _SignDetails, "BackgroundRetroProduct", "Manufacturer information on the level of reflectivity used on the sign's background.");

						if (_SignDetails.ArchiveInd)
						{
							product.Property.Value.BackColor = _ArchiveColor;
							product.Property.BackColor = _ArchiveColor;
							product.SetPropertyReadOnly();
						}

						product.Property.Feel = _SignSmartPropertyGrid.GetRegisteredFeel("button");
						_SignSmartPropertyGrid.ExpandProperty(product, false);
						DisableSmartPropertyGridChildren(product, _SignSmartPropertyGrid, _SignDetails.ArchiveInd);

                        if (_SignDetails.ArchiveInd)
                        {
                            product.Property.Value.BackColor = _ArchiveColor;
                            product.Property.BackColor = _ArchiveColor;
                            product.SetPropertyReadOnly();
						}
					}

					if (this._Settings.ShowBackgroundLotNumber)
					{
						exprop = _SignSmartPropertyGrid.AppendProperty(backCat, _SignDetails.ID, "Lot Number", _SignDetails, "BackgroundLotNumber", "");
						if (_SignDetails.ArchiveInd)
						{
							exprop.Property.Value.BackColor = _ArchiveColor;
							exprop.Property.BackColor = _ArchiveColor;
							exprop.SetPropertyReadOnly();
						}
						else
						{
							exprop.Property.Value.Validator = new PropertyValidatorStringLength(25);
						}
					}
				}

				if (this._Settings.ShowLegendASTMType || this._Settings.ShowLegendProduct || this._Settings.ShowLegendLotNumber)
				{
					PropertyEnumerator legCat = _SignSmartPropertyGrid.AppendSubCategory(cat, (int)OMEntityPropertyIDs.None, "Legend Material: Color - " + _SignDetails.LegendColor.ToString());

					if (_SignDetails.ArchiveInd)
					{
						legCat.Property.BackColor = _ArchiveColor;
						_SignSmartPropertyGrid.EnableProperty(legCat, false);
					}

					if (this._Settings.ShowLegendASTMType)
					{
						exprop = _SignSmartPropertyGrid.AppendProperty(legCat, _SignDetails.ID, "ASTM Type", _SignDetails, "LegendRetroType", "Legend material.  American Society for Testing and Materials - a globally recognized leader in the development and delivery of international voluntary consensus standards.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.RetroTypeLookup.ToArray()));
						if (_SignDetails.ArchiveInd)
						{
							exprop.Property.Value.BackColor = _ArchiveColor;
							exprop.Property.BackColor = _ArchiveColor;
							exprop.SetPropertyReadOnly();
						}
					}

					if (this._Settings.ShowLegendProduct)
					{
						// Legend counterpart of the background product row, with the same
						// read-only children.
						PropertyEnumerator legProd = _SignSmartPropertyGrid.AppendProperty(legCat, (int)PropertyIDs.EditRetroLegendProduct, "Legend Product", _SignDetails, "LegendRetroProduct", "Manufacturer information on the level of reflectivity used on the sign's legend, its letters and symbols");
						legProd.Property.Feel = _SignSmartPropertyGrid.GetRegisteredFeel("button");
						_SignSmartPropertyGrid.ExpandProperty(legProd, false);
						DisableSmartPropertyGridChildren(legProd, _SignSmartPropertyGrid, _SignDetails.ArchiveInd);

						if (_SignDetails.ArchiveInd)
						{
							legProd.Property.Value.BackColor = _ArchiveColor;
							legProd.Property.BackColor = _ArchiveColor;
							legProd.SetPropertyReadOnly();
						}
					}

					if (this._Settings.ShowLegendLotNumber)
					{
						exprop = _SignSmartPropertyGrid.AppendProperty(legCat, _SignDetails.ID, "Lot Number", _SignDetails, "LegendLotNumber", "");
						if (_SignDetails.ArchiveInd)
						{
							exprop.Property.Value.BackColor = _ArchiveColor;
							exprop.Property.BackColor = _ArchiveColor;
							exprop.SetPropertyReadOnly();
						}
						else
						{
							exprop.Property.Value.Validator = new PropertyValidatorStringLength(25);
						}
					}
				}

				PropertyEnumerator miscCat = _SignSmartPropertyGrid.AppendSubCategory(cat, (int)OMEntityPropertyIDs.None, "Misc");

				if (_SignDetails.ArchiveInd)
				{
					miscCat.Property.BackColor = _ArchiveColor;
					_SignSmartPropertyGrid.EnableProperty(miscCat, false);
				}

				// The ID row is read-only for every sign.
				exprop = _SignSmartPropertyGrid.AppendProperty(miscCat, _SignDetails.ID, "Roadsoft Sign ID", _SignDetails, "ID", "Internal Roadsoft ID for the sign.");
				if (_SignDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
					exprop.SetPropertyReadOnly();
				}
				exprop.SetPropertyReadOnly();

				if (this._Settings.ShowSignPayItemCode)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(miscCat, _SignDetails.ID, "Pay Item Code", _SignDetails, "PayCode", "");
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
				}

				if (this._Settings.ShowSignMemo)
				{
					exprop = _SignSmartPropertyGrid.AppendProperty(miscCat, _SignDetails.ID, "Memo", _SignDetails, "Memo", "Additional information that you would like to store for this sign",
									new EditorAttribute(typeof(TextBoxEditor), typeof(UITypeEditor)));
					if (_SignDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						exprop.Property.Look = new PropertyMultilineEditLook();
						exprop.Property.HeightMultiplier = 3;
					}
				}

				exprop = _SignSmartPropertyGrid.AppendProperty(miscCat, _SignDetails.ID, "Archive Indicator", _SignDetails, "ArchiveInd", "If no, this is an active sign which is in service.  If yes, sign is in stock.");
				// Shows the boolean as Yes or No.
				exprop.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
				exprop.SetPropertyReadOnly();
				if (_SignDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
				}

				exprop = _SignSmartPropertyGrid.AppendProperty(miscCat, _SignDetails.ID, "Archive Date", _SignDetails, "ArchiveDate", "If archive indicator is yes, it is the date sign was taken out of service.");
				exprop.SetPropertyReadOnly();
				if (_SignDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
				}

				// The closing link goes under the parent of the last row added, the Misc category.
				// Archived signs get Restore, disabled while the support is archived; active signs
				// get Delete/Archive.
				if (_SignDetails.ArchiveInd)
				{
					exprop = _SignSmartPropertyGrid.AppendHyperLinkProperty(_SignSmartPropertyGrid.LastProperty.Parent, (int)PropertyIDs.UnArchiveSign, "Restore Sign...", "Return archived sign to an active state.");
					if (_SupportDetails.ArchiveInd)
					{
						_SignSmartPropertyGrid.EnableProperty(exprop, false);
						exprop.Property.BackColor = _ArchiveColor;
						exprop.Property.DisabledForeColor = _ArchiveLinkColor;
					}
					else
						_SignSmartPropertyGrid.EnableProperty(exprop, true);

				}
				else
				{
					exprop = _SignSmartPropertyGrid.AppendHyperLinkProperty(_SignSmartPropertyGrid.LastProperty.Parent, (int)PropertyIDs.DeleteSign, "Delete/Archive Sign...", "Delete sign, an action that cannot be undone  OR  Archive sign to retain data in an inactive state.");
				}
				
				// Tab moves through every row here, instead of only child rows as the designer
				// set.
				_SignSmartPropertyGrid.TabKeyNavigationMode = PropertyGrid.TabKeyNavigationModes.All;
				_SignSmartPropertyGrid.AdjustLabelColumn();
				_SignSmartPropertyGrid.Refresh();

				// Publishes the shown sign to the data manager.
				_SignDataManager.CurrentSign = _SignDetails;
			}
			else
			{
				_SignSmartPropertyGrid.AppendRootCategory((int)OMEntityPropertyIDs.None, "No Sign Selected");
				_SignDataManager.CurrentSign = null;
			}

			_STFU = false;
		}

		/// <summary>
		/// Rebuilds the one-column image list of the current support's signs, active first and then
		/// by descending Ordering, with each Sign in its row's Tag. The shown sign stays shown when
		/// it is still on the support; otherwise the first sign in the list becomes shown and the
		/// sign grid is rebuilt. subload true leaves _SignListLoading to the caller.
		/// </summary>
		private void Populate_SignListGrid(bool subload = false)
		{
			int selectedSign = -1;

			if (!subload)
				_SignListLoading = true;	// Stops the Signgrid from repopulating w/ images every time this is called

			Image EmptySignImage = Resources.EmptySignImage;
			Image SignImage = null;

			int currentSignID = 0;

			// Thumbnail box based on 64 pixels adjusted for DPI; its width is the bound each image
			// is scaled to below.
			Size imageSize = new Size(64, 64).GetProportionalSize(SharedUtils.AdjustSizeDimensionForDPI(64, this));

			_SignListGrid.ColumnCount = 0;
			_SignListGrid.Rows.Clear();

			// Without a current support the list stays empty and the data manager's current sign
			// is cleared.
			if (this._SignDataManager.CurrentSupport == null)
			{
				this._SignDataManager.CurrentSign = null;
				return;
			}

			else
			{
				//Used for when they click different signs in the picture grid
				if (_SignDetails != null)
				{
					currentSignID = _SignDetails.ID;
				}

				DataGridViewImageColumn img = new DataGridViewImageColumn();
				img.MinimumWidth = SharedUtils.AdjustSizeDimensionForDPI(69, this);

				_SignListGrid.Columns.Add(img);

				var tmpList = _SupportDetails.Signs
					.OrderBy(_s => _s.ArchiveInd)
					.ThenByDescending(_s => _s.Ordering);

				int rowIndex = 0;

				foreach (Sign sign in tmpList)
				{
					// selectedSign takes the first sign's ID, then the shown sign's ID if that
					// sign turns up in the list.
					if (selectedSign == -1)
					{
						selectedSign = sign.ID;
					}
					if (currentSignID == sign.ID)
					{
						selectedSign = currentSignID;
					}

					// A missing image uses the empty-sign picture, and an archived sign always
					// uses the archived picture, whatever image it has.
					if (sign.Image == null)
					{
						SignImage = EmptySignImage;
					}
					else
					{
						SignImage = (Image)new ImageConverter().ConvertFrom(sign.Image);
					}

					if (sign.ArchiveInd == true)
					{
						SignImage = VELVATEC.Roadsoft.Sign.Properties.Resources.ArchivedSignImage;
					}

                    // GetProportionalSize gives a size for the thumbnail width that keeps the
                    // picture's proportions, and the image is resized to it.
                    var molly = SignImage.Size.GetProportionalSize(imageSize.Width);
					SignImage = SignImage.ResizeImage(molly.Width,molly.Height);

					_SignListGrid.Rows.Add();

					DataGridViewRow r = _SignListGrid.Rows[rowIndex];
					// Row height follows the image column's minimum width, so rows come out
					// roughly square.
					r.MinimumHeight = img.MinimumWidth;
					r.Cells[0].Value = SignImage;
					r.Cells[0].ToolTipText = sign.MUTCDCode + ": " + sign.MUTCDDescription;
					r.Cells[0].Tag = sign;

					rowIndex++;
				}

				if (!subload)
					_SignListLoading = false;

				// When no sign was shown, or the shown one is not on this support, the first row's
				// sign becomes shown; selectedSign equals that first ID in this case.
				if (_SignDetails == null || _SignDetails.ID != selectedSign)
				{
				    var bs = tmpList.First();
                    _SignDetails = new SignDetails(bs.SupportID, bs.ID, bs.MUTCDCode, bs.MUTCDDescription, bs.Image, bs.Type, bs.FunctionalCategory, bs.BackgroundColor, bs.LegendColor, bs.AuxColor1, bs.AuxColor2, bs.BoldSymbol, bs.SheetShape, bs.ArchiveInd, bs.ArchiveDate);
                    PopulateSignGrid();

					_PrintSignToolStripMenuItem.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Rebuilds the support property grid for the given ID, then the sign list and sign grid.
		/// It first offers to save pending edits, since _SupportDetails and the grid are about to
		/// be replaced. An ID above 0 takes the data manager's CurrentSupportDetails; zero or less
		/// shows No Support Selected and clears _SupportDetails.
		/// </summary>
		private void PopulateSupportGrid(int supportID)
		{
			this.CheckForChanges();

			_SupportSmartPropertyGrid.Clear();

			if (_SupportDetails != null)
				_SupportDetails.PropertyChanged -= _SupportDetails_PropertyChanged;

			if (supportID > 0)
			{
				_SupportDetails = _SignDataManager.CurrentSupportDetails;

				// The handler is removed above and added here, so one support never has it twice.
				_SupportDetails.PropertyChanged += _SupportDetails_PropertyChanged;

				PropertyEnumerator cat = _SupportSmartPropertyGrid.AppendRootCategory((int)OMEntityPropertyIDs.None, "Support Location");

				if (this._SupportDetails.ArchiveInd)
				{
					this._SupportSmartPropertyGrid.EnableProperty(cat, false);
					_SupportSmartPropertyGrid.GridBackColor = _ArchiveColor;
				}
				else
				{
					this._SupportSmartPropertyGrid.GridBackColor = SystemColors.Window;
				}

				PropertyEnumerator exprop = _SupportSmartPropertyGrid.AppendHyperLinkProperty(cat, (int)PropertyIDs.EditLocation, "Edit Location...", "Edit the current location of the support.");
				if (this._SupportDetails.ArchiveInd)
				{
					exprop.Property.DisabledForeColor = _ArchiveLinkColor;
					exprop.Property.BackColor = _ArchiveColor;
					this._SupportSmartPropertyGrid.EnableProperty(exprop, false);
				}

				if (this._Settings.ShowCityTwp)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "City/Twp", _SupportDetails, "CityTwp", "The city or township where the support is located.");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
					}
				}
				if (this._Settings.ShowReferenceIntersection)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Reference Int.", _SupportDetails, "IntersectionName", "The intersection that the support is referenced from.");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
					}
				}
				if (this._Settings.ShowReferenceDistance)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Reference Dist.", _SupportDetails, "ReferenceDistance", "Distance from this support to the reference intersection (negative numbers are before the intersection, zero is at the intersection, and positive numbers are after the intersection).");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
					}
					// Reference distance is shown read-only; the sign of the value is explained in
					// the row's comment text.
					exprop.SetPropertyReadOnly();				
				}

				if (this._Settings.ShowBetweenRoads)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Between Roads", _SupportDetails, "BetweenRoads", "The roads this support is between.");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
					}
				}
				// Milepoint and segment name are joined into one unbound read-only string, e.g.
				// (1.25): followed by the segment name for milepoint 1.25.
				exprop = _SupportSmartPropertyGrid.AppendManagedProperty(cat, supportID, "(MP): Seg Name", typeof(string), "(" + this._SupportDetails.Milepoint + "): " + GetSegmentName(this._SupportDetails.ID), "The milepoint and name of segment where support is located.");
				if (this._SupportDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
				}
				exprop.SetPropertyReadOnly();

				if (this._Settings.ShowSideOfStreet)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Side of St.", _SupportDetails, "SideOfStreet", "Location of the support in relation to the road.");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
					}
				}

				if (this._Settings.ShowLateralOffset)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Lateral Offset", _SupportDetails, "LatOffsetString", "The distance from the edge of traveled way, shoulder, or other designated point to the roadside support.");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
					}
					else
					{
						exprop.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 99);
					}
				}

				if (this._Settings.ShowGPSInformation)
				{
					PropertyEnumerator gpsCat = _SupportSmartPropertyGrid.AppendSubCategory(cat, (int)OMEntityPropertyIDs.None, "GPS Coordinates");

					exprop = _SupportSmartPropertyGrid.AppendProperty(gpsCat, supportID, "GPS Located", _SupportDetails, "GPS", "If this support is located via GPS.");
					exprop.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
					}

					// Latitude and longitude rows appear only for a GPS-located support.
					if (this._SupportDetails.GPS)
					{
						exprop = _SupportSmartPropertyGrid.AppendProperty(gpsCat, supportID, "Latitude", _SupportDetails, "Latitude", "Y value used to reference the location of support.");
						if (this._SupportDetails.ArchiveInd)
						{
							exprop.Property.Value.BackColor = _ArchiveColor;
							exprop.Property.BackColor = _ArchiveColor;
						}
						exprop = _SupportSmartPropertyGrid.AppendProperty(gpsCat, supportID, "Longitude", _SupportDetails, "Longitude", "X value used to reference the location of support.");
						if (this._SupportDetails.ArchiveInd)
						{
							exprop.Property.Value.BackColor = _ArchiveColor;
							exprop.Property.BackColor = _ArchiveColor;
						}
					}
				}

				// Second root category; cat is reused for it.
				cat = _SupportSmartPropertyGrid.AppendRootCategory((int)OMEntityPropertyIDs.None, "Support Information");

				if (this._Settings.ShowDescription)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Description", _SupportDetails, "Description", "");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						exprop.Property.Value.Validator = new PropertyValidatorStringLength(50);
					}
					exprop.Property.Look = new PropertyMultilineEditLook();
					exprop.Property.HeightMultiplier = 2;
				}

				exprop = _SupportSmartPropertyGrid.AppendProperty(cat, (int)PropertyIDs.EditSupportType, "Support Type", _SupportDetails, "Type", "Type of support signage is attached to.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.SupportTypeLookup.ToArray()));

				if (this._SupportDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
					exprop.SetPropertyReadOnly();
				}
				exprop = _SupportSmartPropertyGrid.AppendHyperLinkProperty(exprop, 
				(int)PropertyIDs.EditSupportType, "Add/Edit Support Type...", "Edit existing or create new Support Type.");
				exprop.Property.Tag = "SupportType";
				_SupportSmartPropertyGrid.ExpandProperty(exprop, false);
				if (this._SupportDetails.ArchiveInd)
				{
					exprop.Property.BackColor = _ArchiveColor;
					exprop.Property.DisabledForeColor = _ArchiveLinkColor;
					this._SupportSmartPropertyGrid.EnableProperty(exprop, false);
				}

				if (this._Settings.ShowLength)
				{
					// Length carries a unit value, like the sign's height and width.
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Length", _SupportDetails, "LengthString", "Length of support in units chosen.");
					exprop.Property.AddValue("unit", _SupportDetails, "LengthUnit");
					exprop.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 9999);
					exprop.Property.Look = new PropertyUnitLook();
					exprop.Property.Feel = _SupportSmartPropertyGrid.GetRegisteredFeel("editunit");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						exprop.Property.Value.Validator = new PropertyValidatorMinMaxEx((short)0, (short)99);
					}
				}

				if (this._Settings.ShowSize)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Size", _SupportDetails, "Size", "Alphnumeric value for describing support size");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						exprop.Property.Value.Validator = new PropertyValidatorStringLength(20);
					}
				}

				if (this._Settings.ShowNumberOfLegs)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Num. of Legs", _SupportDetails, "NumberOfLegsString", "Number of supports being used.");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						// An active support accepts between 0 and 10 legs.
						exprop.Property.Value.Validator = new PropertyValidatorMinMaxEx((short)0, (short)10);
					}
				}

				if (this._Settings.ShowMaterial)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, (int)PropertyIDs.EditSupportMaterial, "Material", _SupportDetails, "Material", "Material support is made of.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.SupportMaterialLookup.ToArray()));

					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					exprop = _SupportSmartPropertyGrid.AppendHyperLinkProperty(exprop, 
					(int)PropertyIDs.EditSupportMaterial, "Add/Edit Support Material...", "Edit existing or create new Support Material.");
					exprop.Property.Tag = "SupportMaterial";
					_SupportSmartPropertyGrid.ExpandProperty(exprop, false);
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.BackColor = _ArchiveColor;
						exprop.Property.DisabledForeColor = _ArchiveLinkColor;
						this._SupportSmartPropertyGrid.EnableProperty(exprop, false);
					}
				}

				if (this._Settings.ShowBaseType)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, (int)PropertyIDs.EditBaseType, "BaseType", _SupportDetails, "BaseType", "How the support is secured at ground level.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.BaseTypeLookup.ToArray()));
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					exprop = _SupportSmartPropertyGrid.AppendHyperLinkProperty(exprop, 
					(int)PropertyIDs.EditBaseType, "Add/Edit Base Type...", "Edit existing or create new Base Type.");
					exprop.Property.Tag = "BaseType";
					_SupportSmartPropertyGrid.ExpandProperty(exprop, false);
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.BackColor = _ArchiveColor;
						exprop.Property.DisabledForeColor = _ArchiveLinkColor;
						this._SupportSmartPropertyGrid.EnableProperty(exprop, false);
					}
				}

				if (this._Settings.ShowLocaleType)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, (int)PropertyIDs.EditLocaleType, "LocaleType", _SupportDetails, "LocaleType", "Where the support is situated.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.LocaleTypeLookup.ToArray()));
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					exprop = _SupportSmartPropertyGrid.AppendHyperLinkProperty(exprop, 
					(int)PropertyIDs.EditLocaleType, "Add/Edit Locale Type...", "Edit existing or create new Locale Type.");
					exprop.Property.Tag = "LocaleType";
					_SupportSmartPropertyGrid.ExpandProperty(exprop, false);
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.BackColor = _ArchiveColor;
						exprop.Property.DisabledForeColor = _ArchiveLinkColor;
						this._SupportSmartPropertyGrid.EnableProperty(exprop, false);
					}
				}

				if (this._Settings.ShowSupportPayItemCode)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Pay Item Code", _SupportDetails, "PayCode", "");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
				}

				if (this._Settings.ShowLogJobNumber)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Log Job Num.", _SupportDetails, "LogJobNumberString", "Used with log job work order generation.");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						// Only whole numbers are accepted for the log job number.
						exprop.Property.Value.Validator = new PropertyValidatorIntegerOnly();
					}
				}

				if (this._Settings.ShowStatus)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(cat, supportID, "Status", _SupportDetails, "Status", "");
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
				}

				PropertyEnumerator miscCat = _SupportSmartPropertyGrid.AppendSubCategory(cat, (int)OMEntityPropertyIDs.None, "Misc");

				exprop = _SupportSmartPropertyGrid.AppendProperty(miscCat, supportID, "Roadsoft ID", _SupportDetails, "ID", "Internal Roadsoft ID for the support");
				exprop.SetPropertyReadOnly();

				if (this._Settings.ShowSupportMemo)
				{
					exprop = _SupportSmartPropertyGrid.AppendProperty(miscCat, supportID, "Memo", _SupportDetails, "Memo", "Additional information that you would like to store for this support.",
					new EditorAttribute(typeof(TextBoxEditor), typeof(UITypeEditor)));
					if (this._SupportDetails.ArchiveInd)
					{
						exprop.Property.Value.BackColor = _ArchiveColor;
						exprop.Property.BackColor = _ArchiveColor;
						exprop.SetPropertyReadOnly();
					}
					else
					{
						exprop.Property.Look = new PropertyMultilineEditLook();
						exprop.Property.HeightMultiplier = 3;
					}
				}

				exprop = _SupportSmartPropertyGrid.AppendProperty(miscCat, this._SupportDetails.ID, "Archive Indicator", _SupportDetails, "ArchiveInd", "If no, this is an active support which is in service.  If yes support is in stock.");
				exprop.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
				exprop.SetPropertyReadOnly();
				if (this._SupportDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
				}

				exprop = _SupportSmartPropertyGrid.AppendProperty(miscCat, this._SupportDetails.ID, "Archive Date", _SupportDetails, "ArchiveDate", "If archive indicator is yes, it is the date support was taken out of service.");
				exprop.SetPropertyReadOnly();
				if (this._SupportDetails.ArchiveInd)
				{
					exprop.Property.Value.BackColor = _ArchiveColor;
					exprop.Property.BackColor = _ArchiveColor;
				}

				// The closing link goes under Misc: Restore for an archived support,
				// Delete/Archive otherwise.
				if (this._SupportDetails.ArchiveInd)
				{
					exprop = _SupportSmartPropertyGrid.AppendHyperLinkProperty(_SupportSmartPropertyGrid.LastProperty.Parent, (int)PropertyIDs.UnArchiveSupport, "Restore Support...", "Returns archived support and any signs to an active state.");
				}
				else
				{
					exprop = _SupportSmartPropertyGrid.AppendHyperLinkProperty(_SupportSmartPropertyGrid.LastProperty.Parent, (int)PropertyIDs.DeleteSupport, "Delete/Archive Support...", "Delete support, all signs and all related information from the database, an action that cannot be undone  OR  Archive Support and Signs where data is retained, but not active.");
				}

				this._SupportSmartPropertyGrid.TabKeyNavigationMode = PropertyGrid.TabKeyNavigationModes.All;
				this._SupportSmartPropertyGrid.AdjustLabelColumn();
				this._SupportSmartPropertyGrid.Refresh();
			}
			else
			{
				this._SupportSmartPropertyGrid.AppendRootCategory((int)OMEntityPropertyIDs.None, "No Support Selected");
				this._SupportDetails = null;
			}


			// Always followed by the sign list and sign grid, so they follow the new support or
			// become empty.
			this.Populate_SignListGrid();

			this.PopulateSignGrid();
		}

		/// <summary>
		/// Tells the sign layer that the support's UID is selected so the map redraws its
		/// selection; errors are shown, not thrown, so callers carry on.
		/// </summary>
		private void RefreshLayerSelectionInfo()
		{
			try
			{
				SignLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.Selected, _SupportDetails.UID);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Saves the sign and lets DataChanged decide the indication.
		/// </summary>
		private void SaveSign()
		{
			_SignDetails.Save();
			ToggleUnsavedChangesIndication(false);
		}

		/// <summary>
		/// Selects the given sign's row by repeating the list's ordering, since
		/// Populate_SignListGrid adds rows in that order. Example: signs with Ordering 2 and 5 plus
		/// an archived sign give rows for 5, 2 and the archived one, so asking for the sign with
		/// Ordering 2 selects row 1. An unknown ID leaves nothing selected.
		/// </summary>
		private void SelectSignInGrid(int signID)
		{
			var tmpList = _SupportDetails.Signs
				.OrderBy(_s => _s.ArchiveInd)
				.ThenByDescending(_s => _s.Ordering)
				.ToList();

			int count = 0;
			_SignListGrid.ClearSelection();
			foreach (Sign sign in tmpList)
			{
				if (sign.ID == signID)
				{
					_SignListGrid.Rows[count].Cells[0].Selected = true;
					break;
				}
				count++;
			}
		}

		/// <summary>
		/// Sets the support's archive flag and date in memory only: today's date at midnight when
		/// archiving, 1 January 1900 when restoring.
		/// </summary>
		private void SetArchive(bool isArchived)
		{
			_SupportDetails.ArchiveInd = isArchived;

			if (isArchived)
			{
				_SupportDetails.ArchiveDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
			}
			else
			{
				_SupportDetails.ArchiveDate = new DateTime(1900, 1, 1);
			}
		}

		/// <summary>
		/// Bold red Save and Undo buttons show unsaved work. The argument can only add to the
		/// check: any DataChanged on the support or sign forces true, so passing false means the
		/// entities decide. Undo is enabled exactly when the indication is on.
		/// </summary>
		public void ToggleUnsavedChangesIndication(bool unsaved = false)
		{
			if ((_SupportDetails != null && _SupportDetails.DataChanged) || (_SignDetails != null && _SignDetails.DataChanged))
			{
				unsaved = true;
			}

			// Each new Font is built from the button's current one with the chosen style.
			_SaveButton.Font = new Font(_SaveButton.Font, unsaved ? FontStyle.Bold : FontStyle.Regular);
			_SaveButton.ForeColor = unsaved ? Color.Red : SystemColors.ControlText;
			_UndoButton.Font = new Font(_UndoButton.Font, unsaved ? FontStyle.Bold : FontStyle.Regular);
			_UndoButton.ForeColor = unsaved ? Color.Red : SystemColors.ControlText;

			_UndoButton.Enabled = unsaved;
		}

		/// <summary>
		/// Asks, then runs SIGN_UpdateSignToDefaults for the shown sign's ID, support, code and
		/// type, and replaces _SignDetails with the re-read row. The message lists where defaults
		/// come from in order: the code, the sign type, then global defaults. Callers rebuild the
		/// sign grid afterwards, since UpdateForm runs before _SignDetails is replaced.
		/// </summary>
		private void UpdateSignToDefaults()
		{
			string message;

			message = "Set the sign to stored Default values?" + Environment.NewLine + Environment.NewLine +
				"NOTE: Roadsoft will set the values in the following priority (if default exists):" + Environment.NewLine +
				"1 - Code: " + _SignDetails.Mutcd.Code.ToString() + Environment.NewLine +
				"2 - Sign Type: " + _SignDetails.Type.ToString() + Environment.NewLine +
				"3 - Global Defaults";

			if (MessageBox.Show(this, message, "Default Values?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			using (SqlConnection sqlConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				sqlConnection.Open();
				using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
				{
					sqlCommand.CommandType = CommandType.StoredProcedure;
					sqlCommand.CommandText = "SIGN_UpdateSignToDefaults";

					sqlCommand.Parameters.Add("@ID", SqlDbType.Int).Value = _SignDetails.ID;
					sqlCommand.Parameters.Add("@SupportID", SqlDbType.Int).Value = _SignDetails.SupportID;
					// @MUTCD is sent as a VarChar of up to 25 characters and the type as a
					// TinyInt.
					sqlCommand.Parameters.Add("@MUTCD", SqlDbType.VarChar, 25).Value = _SignDetails.Mutcd.Code;
					sqlCommand.Parameters.Add("@SignType", SqlDbType.TinyInt).Value = _SignDetails.Type;

					sqlCommand.ExecuteNonQuery();
				}

				sqlConnection.Close();
			}

			UpdateForm();

			//Update so the _SignDetails properties reflect the defaults
			Sign upSign = Sign.GetSign(_SignDetails.ID, _SignDetails.SupportID);
			_SignDetails = new SignDetails(upSign.SupportID, upSign.ID, upSign.MUTCDCode, upSign.MUTCDDescription, upSign.Image, upSign.Type, upSign.FunctionalCategory, upSign.BackgroundColor, upSign.LegendColor, upSign.AuxColor1, upSign.AuxColor2, upSign.BoldSymbol, upSign.SheetShape, upSign.ArchiveInd, upSign.ArchiveDate);
		}

		/// <summary>
		/// Re-reads the support's signs, raises SignUpdatedEvent, rebuilds the list and sign grid,
		/// and resets the indication; it needs _SupportDetails to be set.
		/// </summary>
		private void UpdateForm()
		{
				//Get all the signs again
				_SupportDetails.PopulateSigns(_SupportDetails.ID);
				OnSignUpdated(_SupportDetails);

				Populate_SignListGrid();

				PopulateSignGrid();

				ToggleUnsavedChangesIndication(false);
		}

		/// <summary>
		/// Sets the support's map label to the codes of its active signs joined by commas, e.g.
		/// active R1-1 and W3-1 with an archived R2-1 give R1-1,W3-1. Errors are logged and
		/// swallowed, so a label failure never stops the caller.
		/// </summary>
		private void UpdateShapeLabelData()
		{
			try
			{
				var mutcds = _SupportDetails.Signs.Where(s => !s.ArchiveInd).Select(s => s.MUTCDCode).ToArray();
				_SignLayer.UpdateShapeLabelData(_SupportDetails.UID, string.Join(",", mutcds));
			}
			catch (Exception e)
			{
				Trace.WriteLine($"Swallowed exception ({e.GetType().Name}) Updating base sign label: {e.ToHumanReadableString()}", nameof(SignModuleForm));
			}
		}

		/// <summary>
		/// Rebuilds only when the sign settings changed; the flag is cleared first so each change
		/// causes one rebuild.
		/// </summary>
		public void UpdateSignGrid()
		{
			if (_Settings.SignSettingsChanged)
			{
				_Settings.SignSettingsChanged = false;

				PopulateSignGrid();
			}
		}

		/// <summary>
		/// Support counterpart; it rebuilds for the current support, so _SupportDetails must be set
		/// when the flag is on.
		/// </summary>
		public void UpdateSupportGrid()
		{
			if (_Settings.SupportSettingsChanged)
			{
				_Settings.SupportSettingsChanged = false;

				PopulateSupportGrid(_SupportDetails.ID);
			}
		}

		#endregion

		#region Methods

		#region Constructors & Dispose

		/// <summary>
		/// Wires the form to its dock parent, data manager, view manager and settings. A null view
		/// manager is rejected before any control is created. The MUTCD list is loaded before any
		/// grid is filled, since the MUTCD row reads it. Without full write permission both grids
		/// and the editing buttons are disabled.
		/// </summary>
		public SignModuleForm(SignModuleDockParent parent, SignDataManager signDataManager, ViewManager viewManager, SignModuleSettings settings)
		{
			if (viewManager == null)
			{
				throw new ArgumentNullException("viewManager");
			}

			InitializeComponent();

			this._SignImageLinkCloseButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			this._SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.disk;
			this._UndoButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.undo_green;
			this._MultiEditButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.table_multiple;
			this._DefaultsButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.menu_defaults;
			this._PrintButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.printer;
			this._AddSignButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;

			_SupportSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
			_SupportSmartPropertyGrid.SetTabStopOnUnits();
			_SignSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
			_SignSmartPropertyGrid.SetTabStopOnUnits();

			this.PopulateMUTCDList();
			this.ViewManager = viewManager;

			_SignDataManager = signDataManager;

			_SignDataManager.SupportSelectionChanged += _SignDataManager_SupportSelectionChanged;
            // The current support details' custom fields are hooked here, before any selection
            // event has arrived.
            _SignDataManager.CurrentSupportDetails.CustomFields.CustomData.DirtyStateChanged += CustomFields_DirtyStateChanged;
            _SignDataManager.CurrentSupportDetails.CustomFields.CustomFieldsDefinitionChanged += CurrentSupportDetails_CustomFieldsDefinitionChanged;
			_SignDataManager.SignSelectionChanged += _SignDataManager_SignSelectionChanged;
			_SignDataManager.MaintenanceChanged += _MaintenanceForm_Updated;

			this._parent = parent;
			_parent.RefreshForms += _SignModuleDockParent_RefreshForms;

			_SignSmartPropertyGrid.InPlaceCtrlVisible += _SignSmartPropertyGrid_InPlaceCtrlVisible;
			this._SignSmartPropertyGrid.PropertyButtonClicked += _SignSmartPropertyGrid_PropertyButtonClicked;

			_Settings = settings;

			//Check Permissions
			if (!this.GetWritePermissions(false))
			{
				this._SupportSmartPropertyGrid.Enabled = false;
				this._SignSmartPropertyGrid.Enabled = false;
				this._SaveButton.Enabled = false;
				this._UndoButton.Enabled = false;
				this._DefaultsButton.Enabled = false;
				this._MultiEditButton.Enabled = false;
				this._AddSignButton.Enabled = false;
				this._MoveSignDownButton.Enabled = false;
				this._MoveSignUpButton.Enabled = false;
			}
		}

		/// <summary>
		/// Links to the parent and the grids are removed in every case, view and data manager links
		/// only when disposing. Each data manager unhook has its own try, so a failure in one does
		/// not skip the other or base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (_parent != null)
            {
                _parent.RefreshForms -= _SignModuleDockParent_RefreshForms;
            }
            if (_SignSmartPropertyGrid != null)
            {
                _SignSmartPropertyGrid.InPlaceCtrlVisible -= _SignSmartPropertyGrid_InPlaceCtrlVisible;
                _SignSmartPropertyGrid.PropertyButtonClicked -= _SignSmartPropertyGrid_PropertyButtonClicked;
            }

			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				try
				{
					this.ViewManager = null;
				}
				catch (Exception e)
				{
					Trace.WriteLine($"Swallowed exception ({e.GetType().Name}) trying to release the ViewManager: {e.ToHumanReadableString()}", typeof(SignModuleForm).Name);
				}

				try
				{
					if (_SignDataManager != null)
						_SignDataManager.SupportSelectionChanged -= _SignDataManager_SupportSelectionChanged;
				}
				catch (Exception e)
				{
					Trace.WriteLine($"Swallowed exception ({e.GetType().Name}) Unhooking SignDataManager.SupportSelectionChanged: {e.ToString()}", typeof(SignModuleForm).Name);
				}

				try
				{
					if (_SignDataManager != null)
						_SignDataManager.MaintenanceChanged -= _MaintenanceForm_Updated;
				}
				catch (Exception e)
				{
					Trace.WriteLine($"Swallowed exception ({e.GetType().Name}) Unhooking SignDataManager.MaintenanceChanged: {e.ToString()}", typeof(SignModuleForm).Name);
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Container that owns the context menus and the tooltip; disposed with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SignSmartPropertyGrid;
		private System.Windows.Forms.TableLayoutPanel _SignTableLayoutPanel;
		private System.Windows.Forms.Label _SignLabel;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SupportSmartPropertyGrid;
		private System.Windows.Forms.Label _SupportLabel;
		private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.Button _UndoButton;
		private System.Windows.Forms.Button _DefaultsButton;
		private System.Windows.Forms.Button _PrintButton;
		private System.Windows.Forms.Button _AddReminderButton;
		private System.Windows.Forms.ContextMenuStrip _DefaultsContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _EditSupportDefaultsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _SetSupportToDefaultsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem _EditSignDefaultsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _SetSignToDefaultsToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip _PrintContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _PrintSupportToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _PrintSignToolStripMenuItem;
		private System.Windows.Forms.StatusStrip _StatusStrip;
		private System.Windows.Forms.ToolStripStatusLabel _StatusStripLabel;
		private System.Windows.Forms.ToolStripButton _SignImageLinkCloseButton;
		private System.Windows.Forms.Button _MultiEditButton;
		private System.Windows.Forms.ContextMenuStrip _MultiEditContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _SignMultiEditToolstripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _SupportMultiEditToolstripMenuItem;
		private System.Windows.Forms.Button _AddSignButton;
		private System.Windows.Forms.DataGridView _SignListGrid;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button _MoveSignUpButton;
		private System.Windows.Forms.Button _MoveSignDownButton;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Lays out a four-column table: support grid, sign image list with Add Sign under it, move
		/// buttons and sign grid across the middle, the hidden image prompt strip across the top
		/// and the button bar across the bottom. It also attaches the click and grid event
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._SignSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._SignTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._StatusStrip = new System.Windows.Forms.StatusStrip();
			this._StatusStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this._SignImageLinkCloseButton = new System.Windows.Forms.ToolStripButton();
			this._SupportSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._SupportLabel = new System.Windows.Forms.Label();
			this._SignLabel = new System.Windows.Forms.Label();
			this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._SaveButton = new System.Windows.Forms.Button();
			this._UndoButton = new System.Windows.Forms.Button();
			this._MultiEditButton = new System.Windows.Forms.Button();
			this._DefaultsButton = new System.Windows.Forms.Button();
			this._PrintButton = new System.Windows.Forms.Button();
			this._AddReminderButton = new System.Windows.Forms.Button();
			this._AddSignButton = new System.Windows.Forms.Button();
			this._SignListGrid = new System.Windows.Forms.DataGridView();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._MoveSignUpButton = new System.Windows.Forms.Button();
			this._MoveSignDownButton = new System.Windows.Forms.Button();
			this._DefaultsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._EditSupportDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SetSupportToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._EditSignDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SetSignToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._PrintContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._PrintSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._PrintSignToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._MultiEditContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._SignMultiEditToolstripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SupportMultiEditToolstripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this._SignSmartPropertyGrid)).BeginInit();
			this._SignTableLayoutPanel.SuspendLayout();
			this._StatusStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SupportSmartPropertyGrid)).BeginInit();
			this._FlowLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SignListGrid)).BeginInit();
			this.flowLayoutPanel1.SuspendLayout();
			this._DefaultsContextMenuStrip.SuspendLayout();
			this._PrintContextMenuStrip.SuspendLayout();
			this._MultiEditContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _SignSmartPropertyGrid
			// 
			this._SignSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SignSmartPropertyGrid.CommentsHeight = 50;
			this._SignSmartPropertyGrid.CommentsVisibility = true;
			this._SignSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SignSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SignSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SignSmartPropertyGrid.Location = new System.Drawing.Point(601, 26);
			this._SignSmartPropertyGrid.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this._SignSmartPropertyGrid.Name = "_SignSmartPropertyGrid";
			this._SignSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
			this._SignSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SignSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SignSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._SignTableLayoutPanel.SetRowSpan(this._SignSmartPropertyGrid, 2);
			this._SignSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SignSmartPropertyGrid.Size = new System.Drawing.Size(399, 827);
			this._SignSmartPropertyGrid.TabIndex = 24;
			this._SignSmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyInChildProperties;
			this._SignSmartPropertyGrid.Text = "propertyGrid1";
			this._SignSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
			this._SignSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SignSmartPropertyGrid_PropertyChanged);
			this._SignSmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SignSmartPropertyGrid_HyperLinkPropertyClicked);
			// 
			// _SignTableLayoutPanel
			// 
			this._SignTableLayoutPanel.ColumnCount = 4;
			this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._SignTableLayoutPanel.Controls.Add(this._StatusStrip, 0, 0);
			this._SignTableLayoutPanel.Controls.Add(this._SupportSmartPropertyGrid, 0, 2);
			this._SignTableLayoutPanel.Controls.Add(this._SupportLabel, 0, 1);
			this._SignTableLayoutPanel.Controls.Add(this._SignLabel, 3, 1);
			this._SignTableLayoutPanel.Controls.Add(this._SignSmartPropertyGrid, 3, 2);
			this._SignTableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 4);
			this._SignTableLayoutPanel.Controls.Add(this._AddSignButton, 1, 3);
			this._SignTableLayoutPanel.Controls.Add(this._SignListGrid, 1, 2);
			this._SignTableLayoutPanel.Controls.Add(this.flowLayoutPanel1, 2, 2);
			this._SignTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SignTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._SignTableLayoutPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this._SignTableLayoutPanel.Name = "_SignTableLayoutPanel";
			this._SignTableLayoutPanel.RowCount = 5;
			this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this._SignTableLayoutPanel.Size = new System.Drawing.Size(1004, 920);
			this._SignTableLayoutPanel.TabIndex = 25;
			// 
			// _StatusStrip
			// 
			this._SignTableLayoutPanel.SetColumnSpan(this._StatusStrip, 4);
			this._StatusStrip.Dock = System.Windows.Forms.DockStyle.Top;
			this._StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._StatusStripLabel,
			this._SignImageLinkCloseButton});
			this._StatusStrip.Location = new System.Drawing.Point(0, 0);
			this._StatusStrip.Name = "_StatusStrip";
			this._StatusStrip.Padding = new System.Windows.Forms.Padding(2, 0, 21, 0);
			this._StatusStrip.Size = new System.Drawing.Size(1004, 39);
			this._StatusStrip.SizingGrip = false;
			this._StatusStrip.TabIndex = 32;
			this._StatusStrip.Visible = false;
			// 
			// _StatusStripLabel
			// 
			this._StatusStripLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._StatusStripLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._StatusStripLabel.IsLink = true;
			this._StatusStripLabel.Name = "_StatusStripLabel";
			this._StatusStripLabel.Size = new System.Drawing.Size(958, 34);
			this._StatusStripLabel.Spring = true;
			this._StatusStripLabel.Text = "Images for signs are available. Click to load.";
			this._StatusStripLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._StatusStripLabel.ToolTipText = "Click to view the update.";
			this._StatusStripLabel.Click += new System.EventHandler(this._StatusStripLabel_Click);
			// 
			// _SignImageLinkCloseButton
			// 
			this._SignImageLinkCloseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._SignImageLinkCloseButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._SignImageLinkCloseButton.Name = "_SignImageLinkCloseButton";
			this._SignImageLinkCloseButton.Size = new System.Drawing.Size(23, 37);
			this._SignImageLinkCloseButton.Click += new System.EventHandler(this._SignImageLinkCloseButton_Click);
			// 
			// _SupportSmartPropertyGrid
			// 
			this._SupportSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SupportSmartPropertyGrid.CommentsHeight = 50;
			this._SupportSmartPropertyGrid.CommentsVisibility = true;
			this._SupportSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SupportSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SupportSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SupportSmartPropertyGrid.LabelColumnWidthRatio = 0.25D;
			this._SupportSmartPropertyGrid.Location = new System.Drawing.Point(4, 26);
			this._SupportSmartPropertyGrid.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this._SupportSmartPropertyGrid.Name = "_SupportSmartPropertyGrid";
			this._SupportSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
			this._SupportSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SupportSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SupportSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._SignTableLayoutPanel.SetRowSpan(this._SupportSmartPropertyGrid, 2);
			this._SupportSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SupportSmartPropertyGrid.Size = new System.Drawing.Size(399, 827);
			this._SupportSmartPropertyGrid.TabIndex = 22;
			this._SupportSmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyInChildProperties;
			this._SupportSmartPropertyGrid.Text = "propertyGrid1";
			this._SupportSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
			this._SupportSmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SupportSmartPropertyGrid_HyperLinkPropertyClicked);
			// 
			// _SupportLabel
			// 
			this._SupportLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._SupportLabel.AutoSize = true;
			this._SupportLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SupportLabel.Location = new System.Drawing.Point(4, 0);
			this._SupportLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._SupportLabel.Name = "_SupportLabel";
			this._SupportLabel.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
			this._SupportLabel.Size = new System.Drawing.Size(139, 21);
			this._SupportLabel.TabIndex = 25;
			this._SupportLabel.Text = "Support Inventory";
			// 
			// _SignLabel
			// 
			this._SignLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._SignLabel.AutoSize = true;
			this._SignLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SignLabel.Location = new System.Drawing.Point(601, 0);
			this._SignLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._SignLabel.Name = "_SignLabel";
			this._SignLabel.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
			this._SignLabel.Size = new System.Drawing.Size(114, 21);
			this._SignLabel.TabIndex = 27;
			this._SignLabel.Text = "Sign Inventory";
			// 
			// _FlowLayoutPanel
			// 
			this._FlowLayoutPanel.AutoSize = true;
			this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SignTableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 4);
			this._FlowLayoutPanel.Controls.Add(this._SaveButton);
			this._FlowLayoutPanel.Controls.Add(this._UndoButton);
			this._FlowLayoutPanel.Controls.Add(this._MultiEditButton);
			this._FlowLayoutPanel.Controls.Add(this._DefaultsButton);
			this._FlowLayoutPanel.Controls.Add(this._PrintButton);
			this._FlowLayoutPanel.Controls.Add(this._AddReminderButton);
			this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._FlowLayoutPanel.Location = new System.Drawing.Point(2, 860);
			this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
			this._FlowLayoutPanel.Size = new System.Drawing.Size(1000, 58);
			this._FlowLayoutPanel.TabIndex = 31;
			this._FlowLayoutPanel.WrapContents = false;
			// 
			// _SaveButton
			// 
			this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._SaveButton.AutoSize = true;
			this._SaveButton.Location = new System.Drawing.Point(892, 5);
			this._SaveButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Size = new System.Drawing.Size(106, 48);
			this._SaveButton.TabIndex = 29;
			this._SaveButton.Text = "&Save";
			this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
			// 
			// _UndoButton
			// 
			this._UndoButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._UndoButton.AutoSize = true;
			this._UndoButton.Location = new System.Drawing.Point(782, 5);
			this._UndoButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
			this._UndoButton.Name = "_UndoButton";
			this._UndoButton.Size = new System.Drawing.Size(106, 48);
			this._UndoButton.TabIndex = 30;
			this._UndoButton.Text = "&Undo";
			this._UndoButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._UndoButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._UndoButton.UseVisualStyleBackColor = true;
			this._UndoButton.Click += new System.EventHandler(this._UndoButton_Click);
			// 
			// _MultiEditButton
			// 
			this._MultiEditButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._MultiEditButton.AutoSize = true;
			this._MultiEditButton.Location = new System.Drawing.Point(652, 5);
			this._MultiEditButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
			this._MultiEditButton.Name = "_MultiEditButton";
			this._MultiEditButton.Size = new System.Drawing.Size(126, 48);
			this._MultiEditButton.TabIndex = 33;
			this._MultiEditButton.Text = "Multi-edit";
			this._MultiEditButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._MultiEditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._MultiEditButton.UseVisualStyleBackColor = true;
			this._MultiEditButton.Click += new System.EventHandler(this._MultiEditButton_Click);
			// 
			// _DefaultsButton
			// 
			this._DefaultsButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._DefaultsButton.AutoSize = true;
			this._DefaultsButton.Location = new System.Drawing.Point(540, 5);
			this._DefaultsButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
			this._DefaultsButton.Name = "_DefaultsButton";
			this._DefaultsButton.Size = new System.Drawing.Size(108, 48);
			this._DefaultsButton.TabIndex = 31;
			this._DefaultsButton.Text = "&Defaults";
			this._DefaultsButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._DefaultsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._DefaultsButton.UseVisualStyleBackColor = true;
			this._DefaultsButton.Click += new System.EventHandler(this._DefaultsButton_Click);
			// 
			// _PrintButton
			// 
			this._PrintButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._PrintButton.AutoSize = true;
			this._PrintButton.Location = new System.Drawing.Point(430, 5);
			this._PrintButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
			this._PrintButton.Name = "_PrintButton";
			this._PrintButton.Size = new System.Drawing.Size(106, 48);
			this._PrintButton.TabIndex = 32;
			this._PrintButton.Text = "&Print";
			this._PrintButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._PrintButton.UseVisualStyleBackColor = true;
			this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
			// 
			// _AddReminderButton
			// 
			this._AddReminderButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._AddReminderButton.AutoSize = true;
			this._AddReminderButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.reminder;
			this._AddReminderButton.Location = new System.Drawing.Point(430, 5);
			this._AddReminderButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
			this._AddReminderButton.Name = "_AddReminderButton";
			this._AddReminderButton.Size = new System.Drawing.Size(106, 48);
			this._AddReminderButton.TabIndex = 32;
			this._AddReminderButton.Text = "&Add Reminder";
			this._AddReminderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._AddReminderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._AddReminderButton.UseVisualStyleBackColor = true;
			this._AddReminderButton.Click += new System.EventHandler(this._AddReminderButton_Click);
			// 
			// _AddSignButton
			// 
			this._AddSignButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._AddSignButton.AutoSize = true;
			this._AddSignButton.Location = new System.Drawing.Point(453, 805);
			this._AddSignButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
			this._AddSignButton.Name = "_AddSignButton";
			this._AddSignButton.Size = new System.Drawing.Size(112, 48);
			this._AddSignButton.TabIndex = 33;
			this._AddSignButton.Text = "&Add Sign";
			this._AddSignButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._AddSignButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._AddSignButton.UseVisualStyleBackColor = true;
			this._AddSignButton.Click += new System.EventHandler(this._AddSignButton_Click);
			// 
			// _SignListGrid
			// 
			this._SignListGrid.AllowUserToAddRows = false;
			this._SignListGrid.AllowUserToDeleteRows = false;
			this._SignListGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this._SignListGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SignListGrid.ColumnHeadersVisible = false;
			this._SignListGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SignListGrid.Location = new System.Drawing.Point(411, 26);
			this._SignListGrid.Margin = new System.Windows.Forms.Padding(4, 5, 0, 0);
			this._SignListGrid.Name = "_SignListGrid";
			this._SignListGrid.ReadOnly = true;
			this._SignListGrid.RowHeadersVisible = false;
			this._SignListGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._SignListGrid.Size = new System.Drawing.Size(156, 774);
			this._SignListGrid.TabIndex = 34;
			this._SignListGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this._SignListGrid_MouseDown);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.Controls.Add(this._MoveSignUpButton);
			this.flowLayoutPanel1.Controls.Add(this._MoveSignDownButton);
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(567, 26);
			this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 5, 4, 5);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(26, 52);
			this.flowLayoutPanel1.TabIndex = 35;
			// 
			// _MoveSignUpButton
			// 
			this._MoveSignUpButton.AutoSize = true;
			this._MoveSignUpButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._MoveSignUpButton.Image = VELVATEC.Roadsoft.Sign.Properties.Resources.bullet_arrow_up;
			this._MoveSignUpButton.Location = new System.Drawing.Point(2, 2);
			this._MoveSignUpButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this._MoveSignUpButton.Name = "_MoveSignUpButton";
			this._MoveSignUpButton.Size = new System.Drawing.Size(22, 22);
			this._MoveSignUpButton.TabIndex = 0;
			this.toolTip1.SetToolTip(this._MoveSignUpButton, "Move current sign up in order");
			this._MoveSignUpButton.UseVisualStyleBackColor = true;
			this._MoveSignUpButton.Click += new System.EventHandler(this._MoveSignButton_Click);
			// 
			// _MoveSignDownButton
			// 
			this._MoveSignDownButton.AutoSize = true;
			this._MoveSignDownButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._MoveSignDownButton.Image = VELVATEC.Roadsoft.Sign.Properties.Resources.bullet_arrow_down;
			this._MoveSignDownButton.Location = new System.Drawing.Point(2, 28);
			this._MoveSignDownButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this._MoveSignDownButton.Name = "_MoveSignDownButton";
			this._MoveSignDownButton.Size = new System.Drawing.Size(22, 22);
			this._MoveSignDownButton.TabIndex = 1;
			this.toolTip1.SetToolTip(this._MoveSignDownButton, "Move current sign down in order");
			this._MoveSignDownButton.UseVisualStyleBackColor = true;
			this._MoveSignDownButton.Click += new System.EventHandler(this._MoveSignButton_Click);
			// 
			// _DefaultsContextMenuStrip
			// 
			this._DefaultsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._EditSupportDefaultsToolStripMenuItem,
			this._SetSupportToDefaultsToolStripMenuItem,
			this.toolStripSeparator1,
			this._EditSignDefaultsToolStripMenuItem,
			this._SetSignToDefaultsToolStripMenuItem});
			this._DefaultsContextMenuStrip.Name = "_DefaultsContextMenuStrip";
			this._DefaultsContextMenuStrip.Size = new System.Drawing.Size(234, 106);
			// 
			// _EditSupportDefaultsToolStripMenuItem
			// 
			this._EditSupportDefaultsToolStripMenuItem.Name = "_EditSupportDefaultsToolStripMenuItem";
			this._EditSupportDefaultsToolStripMenuItem.Size = new System.Drawing.Size(233, 24);
			this._EditSupportDefaultsToolStripMenuItem.Text = "Edit Support Defaults...";
			this._EditSupportDefaultsToolStripMenuItem.Click += new System.EventHandler(this._EditSupportDefaultsToolStripMenuItem_Click);
			// 
			// _SetSupportToDefaultsToolStripMenuItem
			// 
			this._SetSupportToDefaultsToolStripMenuItem.Name = "_SetSupportToDefaultsToolStripMenuItem";
			this._SetSupportToDefaultsToolStripMenuItem.Size = new System.Drawing.Size(233, 24);
			this._SetSupportToDefaultsToolStripMenuItem.Text = "Set S&upport to Defaults";
			this._SetSupportToDefaultsToolStripMenuItem.Click += new System.EventHandler(this._SetSupportToDefaultsToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(230, 6);
			// 
			// _EditSignDefaultsToolStripMenuItem
			// 
			this._EditSignDefaultsToolStripMenuItem.Name = "_EditSignDefaultsToolStripMenuItem";
			this._EditSignDefaultsToolStripMenuItem.Size = new System.Drawing.Size(233, 24);
			this._EditSignDefaultsToolStripMenuItem.Text = "Edit Sign Defaults...";
			this._EditSignDefaultsToolStripMenuItem.Click += new System.EventHandler(this._EditSignDefaultsToolStripMenuItem_Click);
			// 
			// _SetSignToDefaultsToolStripMenuItem
			// 
			this._SetSignToDefaultsToolStripMenuItem.Name = "_SetSignToDefaultsToolStripMenuItem";
			this._SetSignToDefaultsToolStripMenuItem.Size = new System.Drawing.Size(233, 24);
			this._SetSignToDefaultsToolStripMenuItem.Text = "Set &Sign to Defaults";
			this._SetSignToDefaultsToolStripMenuItem.Click += new System.EventHandler(this._SetSignToDefaultsToolStripMenuItem_Click);
			// 
			// _PrintContextMenuStrip
			// 
			this._PrintContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._PrintSupportToolStripMenuItem,
			this._PrintSignToolStripMenuItem});
			this._PrintContextMenuStrip.Name = "_PrintContextMenuStrip";
			this._PrintContextMenuStrip.Size = new System.Drawing.Size(237, 52);
			// 
			// _PrintSupportToolStripMenuItem
			// 
			this._PrintSupportToolStripMenuItem.Name = "_PrintSupportToolStripMenuItem";
			this._PrintSupportToolStripMenuItem.Size = new System.Drawing.Size(236, 24);
			this._PrintSupportToolStripMenuItem.Text = "Print Support and Sign...";
			this._PrintSupportToolStripMenuItem.Click += new System.EventHandler(this._PrintSupportToolStripMenuItem_Click);
			// 
			// _PrintSignToolStripMenuItem
			// 
			this._PrintSignToolStripMenuItem.Name = "_PrintSignToolStripMenuItem";
			this._PrintSignToolStripMenuItem.Size = new System.Drawing.Size(236, 24);
			this._PrintSignToolStripMenuItem.Text = "Print Current Sign...";
			this._PrintSignToolStripMenuItem.Click += new System.EventHandler(this._PrintSignToolStripMenuItem_Click);
			// 
			// _MultiEditContextMenuStrip
			// 
			this._MultiEditContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._SignMultiEditToolstripMenuItem,
			this._SupportMultiEditToolstripMenuItem});
			this._MultiEditContextMenuStrip.Name = "_DefaultsContextMenuStrip";
			this._MultiEditContextMenuStrip.Size = new System.Drawing.Size(217, 52);
			// 
			// _SignMultiEditToolstripMenuItem
			// 
			this._SignMultiEditToolstripMenuItem.Image = VELVATEC.Roadsoft.Sign.Properties.Resources.sign_multiedit;
			this._SignMultiEditToolstripMenuItem.Name = "_SignMultiEditToolstripMenuItem";
			this._SignMultiEditToolstripMenuItem.Size = new System.Drawing.Size(216, 24);
			this._SignMultiEditToolstripMenuItem.Text = "Multi-Edit Signs...";
			this._SignMultiEditToolstripMenuItem.Click += new System.EventHandler(this._SignMultiEditToolstripMenuItem_Click);
			// 
			// _SupportMultiEditToolstripMenuItem
			// 
			this._SupportMultiEditToolstripMenuItem.Image = VELVATEC.Roadsoft.Sign.Properties.Resources.support_multiedit;
			this._SupportMultiEditToolstripMenuItem.Name = "_SupportMultiEditToolstripMenuItem";
			this._SupportMultiEditToolstripMenuItem.Size = new System.Drawing.Size(216, 24);
			this._SupportMultiEditToolstripMenuItem.Text = "Multi-Edit Supports...";
			this._SupportMultiEditToolstripMenuItem.Click += new System.EventHandler(this._SupportMultiEditToolstripMenuItem_Click);
			// 
			// SignModuleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 23F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1004, 920);
			this.Controls.Add(this._SignTableLayoutPanel);
			this.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "SignModuleForm";
			this.TabText = "Sign Module";
			this.Text = "Sign Module";
			this.Load += new System.EventHandler(this.Form_Load);
			((System.ComponentModel.ISupportInitialize)(this._SignSmartPropertyGrid)).EndInit();
			this._SignTableLayoutPanel.ResumeLayout(false);
			this._SignTableLayoutPanel.PerformLayout();
			this._StatusStrip.ResumeLayout(false);
			this._StatusStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SupportSmartPropertyGrid)).EndInit();
			this._FlowLayoutPanel.ResumeLayout(false);
			this._FlowLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SignListGrid)).EndInit();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this._DefaultsContextMenuStrip.ResumeLayout(false);
			this._PrintContextMenuStrip.ResumeLayout(false);
			this._MultiEditContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
