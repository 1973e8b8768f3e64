using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Window that is used to display information about current interchange, and it's edges.
	/// </summary>
	public partial class ElementsDetailsForm : Shared.RSLDCBaseDockableForm
	{
        #region Variables
        private InterchangeDataManager _InterchangeDataManager = default(InterchangeDataManager);
        private Core.ViewManager _ViewManager = null;
        private Core.View _SubscribedView = null;
        
		/// <summary>
		/// This is the element shown in the property grid. It is set from the grid's selected row
		/// and changes only through the CurrentElement setter.
		/// </summary>
		private ElementBase _CurrentElement;
        #endregion
        #region Constructor
        /// <summary>
		/// Standard constructor that takes in the interchange data manager
		/// </summary>
		/// <param name="interchangeDataManager">Interchange data manger to work with </param>
        public ElementsDetailsForm(InterchangeDataManager interchangeDataManager)
			: base()
		{
            
			this.InitializeComponent();

			// Setup Images for our revert/save buttons...
			_RevertButton.Image = Properties.Resources.bullet_delete;
			_SaveButton.Image = Properties.Resources.bullet_disk;

			// Set this up so we can map our ElementBase fields easily.
			_ElementsDataGridView.AutoGenerateColumns = false;

			// Set-up our datagridview for read-only binding
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_ElementsDataGridView);

			// Managers...
			this.InterchangeDataManager = interchangeDataManager;
			// The view manager is taken from the data manager. Its setter subscribes to the Road
			// layer selection of the view that is current at construction time.
			this.ViewManager = _InterchangeDataManager.ViewManager;
			Core.View view = _InterchangeDataManager.ViewManager.CurrentView;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Element details data grid cell double clicked...
		/// </summary>
		private void _ElementsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				Trace.WriteLine("ElementsDGV.CellDoubleClick", typeof(ElementsDetailsForm).Name);
				this.FlashSelectedElement();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Element details data grid cell content clicked...
		/// </summary>
		private void _ElementsDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				Trace.WriteLine("ElementDGV.CellContentClick row: " + e.RowIndex.ToString() +
					" col: " + e.ColumnIndex.ToString(), typeof(ElementsDetailsForm).Name);

				// If the User clicked the Link PR number column, then flash the selected element
				if (e.ColumnIndex == _PRNoColumn.Index && e.RowIndex >= 0)
					this.FlashSelectedElement();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Element details data grid validating row...
		/// </summary>
		private void _ElementsDataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			try
			{
				Trace.WriteLine("ElementsDGV.RowValidating (row: " + e.RowIndex.ToString()
					+ " col: " + e.ColumnIndex.ToString() + ")", typeof(ElementsDetailsForm).Name);

				// Validation...
				this.DoRowValidation(e);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Element details data grid selection changed...
		/// </summary>
		private void _ElementsDataGridView_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				Trace.WriteLine("ElementDGV.SelectionChanged (setting this.CurrentElement)", typeof(ElementsDetailsForm).Name);
				this.CurrentElement = this.GetSelectedRowElement();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// Interchange data mananger property changed evemt handler...
		/// </summary>
		private void _InterchangeDataManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				// Only a change to CurrentInterchange rebinds the grid. The name match ignores
				// case.
				if (e.PropertyName.Equals("CurrentInterchange", StringComparison.OrdinalIgnoreCase))
				{
					Trace.Write("InterchangeDataManager.PropertyChanged(" + e.PropertyName + ") : ", typeof(ElementsDetailsForm).Name);
					Trace.WriteLine(this._InterchangeDataManager.CurrentInterchange == null ?
						"null" : _InterchangeDataManager.CurrentInterchange.ToString());
					this.BindInterchange(_InterchangeDataManager.CurrentInterchange);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// Interchange data manager query cancel changed current interchange event handler...
		/// </summary>
		private void _InterchangeDataManager_QueryCancelChangeCurrentInterchange(object sender, CancelEventArgs e)
		{
			// This handler is passed a CancelEventArgs, so the same unsaved-changes prompt can
			// veto switching to another interchange.
			try
			{
				// Validation...
				this.DoRowValidation(e);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Revert button click event handler.
		/// </summary>
		private void _RevertButton_Click(object sender, EventArgs e)
		{
			try
			{
				Trace.Write("RevertButton Click : ", typeof(ElementsDetailsForm).Name);
				// Prompt the user with a verification dialog
				if (MessageBox.Show(this, "Are you sure you want to undo all of your unsaved changes?",
					"Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Trace.Write("Reverting.", typeof(ElementsDetailsForm).Name);
					// Cancels out any changes and begin editing on the selected element
					// (subsequent changes to CurrentElement that don't involve re-selecting
					// the element row in ElementsDGV will not call BeginEdit automatically).
					this.CurrentElement.CancelEdit();
					// CancelEdit ends the edit session. BeginEdit is called again so that edits
					// made after the revert can still be tracked and undone.
					this.CurrentElement.BeginEdit();

					// Flush out any property changes the user may have been making at the
					// time the revert occured (i.e. - a number not yet committed or w/e).
					this._ElementsPropertyGrid.Refresh();
				}
				else
				{
					Trace.Write("User decided against reverting.", typeof(ElementsDetailsForm).Name);
				}
				// New line.
				Trace.Write(Environment.NewLine);

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		#endregion

		void ElementsDetailsForm_SelectionChanged(object sender, EventArgs e)
		{
			// All three checks stop early unless the Road layer has a selection and is on the
			// viewer and open. Only then are the row highlights reset to white.
			if (this._InterchangeDataManager.ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road].SelectedUIDs == null)
			{
				return;
			}

			if (this._InterchangeDataManager.ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road].IsOnViewer == false)
			{
				return;
			}

			if (this._InterchangeDataManager.ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road].IsOpen == false)
			{
				return;
			}

			if (this._InterchangeDataManager == null)
			{
				return;
			}

			if (this._InterchangeDataManager.CurrentInterchange == null)
			{
				return;
			}

			if (this._InterchangeDataManager.CurrentInterchange.Elements == null)
			{
				return;
			}

			if (this._ElementsDataGridView == null)
			{
				return;
			}

			// This resets every row's back colour to white, which clears any per-row highlight.
			foreach (DataGridViewRow dr in _ElementsDataGridView.Rows)
			{
				dr.DefaultCellStyle.BackColor = Color.White;
			}
		}


		/// <summary>
		/// Save button was clicked.
		/// </summary>
		private void _SaveButton_Click(object sender, EventArgs e)
		{
			Trace.Write("SaveButton Click : ", typeof(ElementsDetailsForm).Name);
			try
			{
				// If for whatever reason the save fails (i.e. nasty exception being thrown)
				// then re-enable begin-edit so they don't lose their changes as if they don't
				// have any (the native behavior is to call EndEdit() before the data is even
				// saved...
				this.CurrentElement.EndEdit();
				// EndEdit commits the pending changes and BeginEdit reopens editing straight away.
				// If the reload below throws, the element is still in edit mode, so later edits
				// can still be reverted or saved.
				this.CurrentElement.BeginEdit();

				// Flush out any property changes the user may have been making at the
				// time the revert occured (i.e. - a number not yet committed or w/e).
				this._ElementsPropertyGrid.Refresh();

				// Instead of messing around with getting the selected element after the
				// data manager has to perform its magic on the async data completed thread
				// callback, simply reload elements so we can re-sync the interface.
				string icn = this._InterchangeDataManager.CurrentInterchange.ICN;
				// Switching to UNDEFINED_ICN and then back to the saved ICN raises
				// CurrentInterchange changes. BindInterchange then rebinds the grid from reloaded
				// data instead of keeping the old selection. The ICN is read into a local first
				// because CurrentInterchange changes on the first call.
				this._InterchangeDataManager.SetCurrentInterchangeByICN(InterchangeDataManager.UNDEFINED_ICN);
				this._InterchangeDataManager.SetCurrentInterchangeByICN(icn);
				Trace.Write("Saved" + Environment.NewLine, typeof(ElementsDetailsForm).Name);
			}
			catch (UnexpectedElementDataSavedException elEx)
			{
				this.HandlePossibleDataMerge(elEx);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		
        #region Methods
        private void BindInterchange(Interchange interchange)
		{
			// Clearing CurrentElement first detaches the property grid and the save binding from
			// the old element before its rows are unbound. It also leaves the form empty when the
			// interchange is null.
			this.CurrentElement = null;
			this._ElementsDataGridView.DataSource = null;

			if (interchange == null)
				return;

			this._ElementsDataGridView.DataSource = _InterchangeDataManager.CurrentInterchange.Elements;
		}

		private ElementBase CurrentElement
		{
			[DebuggerStepThrough]
			get { return this._CurrentElement; }
			set
			{
				// Reference comparison: assigning the element already shown does nothing, so the
				// property grid is not reset and the save-panel binding is not added a second
				// time.
				if (this._CurrentElement != value)
				{
					if (this._CurrentElement != null)
					{
						// The old binding must be cleared before a new one is added, because a
						// control can hold only one binding per property. Adding "Enabled" again
						// without clearing would throw.
						_ElementsPropertyGrid.SelectedObject = null;
						_SaveTableLayoutPanel.DataBindings.Clear();
					}
					this._CurrentElement = value;
					if (this._CurrentElement != null)
					{
						// Cant selectm IIArea Junctions. if so, it will crash.
						this._ElementsPropertyGrid.Enabled=!(this._CurrentElement is IIAreaElement);
						
						this._ElementsPropertyGrid.SelectedObject = this._CurrentElement.Details;
						// The save/revert panel follows the element's IsChanged flag one way.
						// DataSourceUpdateMode.Never keeps the panel's Enabled state from ever
						// being written back to the element.
						_SaveTableLayoutPanel.DataBindings.Add("Enabled",
							_CurrentElement, "IsChanged", false, DataSourceUpdateMode.Never);

						// Flush out our changes...
						this._ElementsPropertyGrid.Refresh();
					}
				}
			}
		}

		/// <summary>
		/// Manage the InterchangeDataManager attached to this user control
		/// </summary>
		private InterchangeDataManager InterchangeDataManager
		{
			get { return this._InterchangeDataManager; }
			set
			{
				if (!ReferenceEquals(this._InterchangeDataManager, value))
				{
					if (this._InterchangeDataManager != null)
					{
						this._InterchangeDataManager.PropertyChanged -= new PropertyChangedEventHandler(_InterchangeDataManager_PropertyChanged);
						this._InterchangeDataManager.QueryCancelChangeCurrentInterchange -= new CancelEventHandler(_InterchangeDataManager_QueryCancelChangeCurrentInterchange);
					}
					this._InterchangeDataManager = value;
					if (this._InterchangeDataManager != null)
					{
						this._InterchangeDataManager.PropertyChanged += new PropertyChangedEventHandler(_InterchangeDataManager_PropertyChanged);
						this._InterchangeDataManager.QueryCancelChangeCurrentInterchange += new CancelEventHandler(_InterchangeDataManager_QueryCancelChangeCurrentInterchange);
					}
				}
			}
		}

		private Core.ViewManager ViewManager
		{
			get { return this._ViewManager; }
			set
			{
				if (!ReferenceEquals(this._ViewManager, value))
				{
					if (this._ViewManager != null)
					{
						// A handler is only attached or detached when the view has a Road
						// layer. With no Road layer, the form never gets map selection events.
						if (this._SubscribedView != null && this._SubscribedView.MapLayers.Contains(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road))
						{
							this._SubscribedView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road]
								.SelectionChanged -= new EventHandler(ElementsDetailsForm_SelectionChanged);
						}
						this._SubscribedView = null;
					}
					this._ViewManager = value;
					if (this._ViewManager != null)
					{
						if (_ViewManager.CurrentView.MapLayers.Contains(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road))
						{
							this._ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road]
								.SelectionChanged += new EventHandler(ElementsDetailsForm_SelectionChanged);
							this._SubscribedView = this._ViewManager.CurrentView;
						}
					}
					
				}
			}
		}
		/// <summary>
		/// Data Grid validation
		/// </summary>
		private void DoRowValidation(CancelEventArgs e)
		{
			// Only an element with uncommitted changes triggers the prompt. With no selection, or
			// with nothing changed, the pending row or interchange change goes ahead.
			if (this.CurrentElement != null && this.CurrentElement.IsChanged)
			{
				Microsoft.SqlServer.MessageBox.ExceptionMessageBox eBox =
					new Microsoft.SqlServer.MessageBox.ExceptionMessageBox(
						string.Format("There are unsaved changes to element \"{0}\".{1}{1}Would you like to save them now?",
						this.CurrentElement.ToString(true), Environment.NewLine),
						"Save Unsaved Changes?", Microsoft.SqlServer.MessageBox.ExceptionMessageBoxButtons.Custom);
				eBox.ShowCheckBox = false;
				eBox.ShowToolBar = false;
				eBox.SetButtonText("Revert Changes", "Save Changes", "Cancel");
				eBox.DefaultButton =
					Microsoft.SqlServer.MessageBox.ExceptionMessageBoxDefaultButton.Button2;
				eBox.Show(this);
				// Button2 ("Save Changes") does nothing here. The grid's own row commit calls
				// EndEdit. Button1 reverts. Any other result, including Cancel or closing the
				// dialog, sets e.Cancel so the selection or interchange stays where it is.
				if (eBox.CustomDialogResult ==
					Microsoft.SqlServer.MessageBox.ExceptionMessageBoxDialogResult.Button2)
				{
					Trace.WriteLine("ElementsDGV.RowValidating : Letting DGV call .EndEdit() for us.", typeof(ElementsDetailsForm).Name);
				}
				else if (eBox.CustomDialogResult ==
					Microsoft.SqlServer.MessageBox.ExceptionMessageBoxDialogResult.Button1)
				{
					Trace.WriteLine("ElementsDGV.RowValidating : Manually calling .CancelEdit().", typeof(ElementsDetailsForm).Name);
					this.CurrentElement.CancelEdit();
				}
				else
				{
					Trace.WriteLine("ElementsDGV.RowValidating : Canceling.", typeof(ElementsDetailsForm).Name);
					e.Cancel = true;
				}
			}
		}
		/// <summary>
		/// Flashes the element in question on the map.
		/// </summary>
		private void FlashSelectedElement()
		{
			if (this.CurrentElement == null)
				return;
			// This is a no-op when nothing is selected. Callers can invoke it from any click
			// without checking first.
			_InterchangeDataManager.FlashElementOnMap(this, CurrentElement);
		}
		/// <summary>
		/// Returns the element that's currently selected...
		/// If there are no rows in the ElementsDGV or the CurrentInterchange or null
		/// or if no rows are selected, null is returned.
		/// </summary>
		private ElementBase GetSelectedRowElement()
		{
			if (this._ElementsDataGridView.DataSource == null)
				return null;
			// MultiSelect is off and selection is by full row, so at most one row is selected, and
			// index 0 is that row.
			if (this._ElementsDataGridView.SelectedRows.Count <= 0)
				return null;
			// This will be null for placeholder rows...
			return (ElementBase)this._ElementsDataGridView.SelectedRows[0].DataBoundItem;
		}

		private void HandlePossibleDataMerge(UnexpectedElementDataSavedException elEx)
		{
			// Create a MessageBox, alerting the user that there might have been a data-merge that occured.
			Microsoft.SqlServer.MessageBox.ExceptionMessageBox eBox =
				new Microsoft.SqlServer.MessageBox.ExceptionMessageBox(
					string.Format(
						"Possible element data merge has occured. Below you will find details of the data-merge:{0}{0}" +
						"-------------------------------------------{0}{1}{0}-------------------------------------------{0}{0}" +
						"This can occur when an element is comprised of a framework segment split that " +
						"spans a jurisdictional boundary. If you believe this not to be the situation, please click the 'Details' button below and report to technical support.{0}{0}" +
						"If you believe this is simply a data-merge, click 'Reload Elements'.",
						Environment.NewLine, elEx.Message),
					"Possible Element Data Merged:", Microsoft.SqlServer.MessageBox.ExceptionMessageBoxButtons.Custom);
			eBox.Symbol = Microsoft.SqlServer.MessageBox.ExceptionMessageBoxSymbol.Warning;
			eBox.ShowCheckBox = false;
			eBox.ShowToolBar = false;
			eBox.SetButtonText("Details...", "Reload Elements");
			eBox.DefaultButton = Microsoft.SqlServer.MessageBox.ExceptionMessageBoxDefaultButton.Button2;
			eBox.Show(this);

			// Button2 ("Reload Elements") reloads the interchange by switching to UNDEFINED_ICN
			// and back, the same way a normal save does. Button1 ("Details...") shows the full
			// exception.
			if (eBox.CustomDialogResult == Microsoft.SqlServer.MessageBox.ExceptionMessageBoxDialogResult.Button2)
			{
				string icn = this._InterchangeDataManager.CurrentInterchange.ICN;
				this._InterchangeDataManager.SetCurrentInterchangeByICN(InterchangeDataManager.UNDEFINED_ICN);
				this._InterchangeDataManager.SetCurrentInterchangeByICN(icn);
			}
			else if (eBox.CustomDialogResult ==
				Microsoft.SqlServer.MessageBox.ExceptionMessageBoxDialogResult.Button1)
			{
				CommonUtils.DisplayException(elEx, this);
			}
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Cleanup any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				if (this._InterchangeDataManager != null)
				{
					// Setting these properties to null runs their setters, which unhook the event
					// handlers. Each call is guarded on its own so a failure in the first does not
					// stop the second.
					try { this.ViewManager = null; }
					catch (Exception ex)
					{
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
							") trying to unhook selection changed even handler: " +
							ex.ToHumanReadableString(), this.GetType().Name);
					}
					try { this.InterchangeDataManager = null; }
					catch (Exception ex)
					{
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
							") trying to unhook selection changed even handler: " +
							ex.ToHumanReadableString(), this.GetType().Name);
					}
				}
				this._InterchangeDataManager = null;
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
