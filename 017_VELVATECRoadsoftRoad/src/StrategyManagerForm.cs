/*
 * The form lists saved strategies in a grid bound to the data manager's StrategyList and lets the
 * user create, open or delete one, and narrow the rows by a chosen column. The constructor sets
 * the data access layer on OM.DAL and builds the StrategyDataManager that every handler shares.
 * Create, open and delete each finish the same way: FlushSystem unbinds the grid, the grid is
 * rebound to StrategyList, and FilterTheStrategyList applies the current search again. Opening
 * runs the load on a LongProcessRunnerForm thread, and any settings dialog is sent back to the UI
 * thread with DoOnUIThread.
 */
using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.WinForms;
using System.Threading;
using System.Drawing;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using Strategy = VELVATEC.Roadsoft.Road.OM.Strategy.Strategy;

namespace VELVATEC.Roadsoft.Road
{
	/// <summary>
	/// This form lets the user define the specific details of a strategy and perform it.
	/// </summary>
	public partial class StrategyManagerForm : RSLDCBaseForm
	{
		#region Private variables

		private RSMapLayer _MapLayer;
		private StrategyDataManager _DataManager;
		private StrategyModuleSettings _Settings;
		#endregion

		#region Constructor

		internal StrategyManagerForm(RSMapLayer mapLayer, ViewManager viewManager, StrategyModuleSettings settings)
		{
			InitializeComponent();
			_NewStrategyButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
			_OpenStrategyButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.openfolderHS;
			_DeleteStrategyButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.delete;
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_StrategyListDataGridView);

			_MapLayer = mapLayer;
			_Settings = settings;
			// This replaces the layer held on OM.DAL, built with the module's width setting,
			// before the data manager is created.
			OM.DAL.OMDAL = new RoadSQLServerDataAccessLayer(settings.UseWidthSetting);
			_DataManager = new StrategyDataManager(viewManager, _Settings);
		}
		#endregion

		#region Public properties

		public RSMapLayer MapLayer
		{
			get { return _MapLayer; }
			set
			{
				if (_MapLayer != value)
				{
					_MapLayer = value;
				}
			}
		}

		public StrategyDataManager DataManager
		{
			get { return _DataManager; }
			set
			{
				if (_DataManager != value)
				{
					_DataManager = value;
				}
			}
		}

		#endregion

		#region Event handlers

		private void _StrategyManagerForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// With generation off, only the five designer columns show, and each is bound
				// through its DataPropertyName.
				_StrategyListDataGridView.AutoGenerateColumns = false;
				_StrategyListDataGridView.DataSource = _DataManager.StrategyList;

				_SearchCombo.Items.Add("Strategy Name");
				_SearchCombo.Items.Add("Base Year");
				_SearchCombo.Items.Add("Filter Name");
				_SearchCombo.Items.Add("Date Run");
				// Selecting index 0 picks "Strategy Name" and raises SelectedIndexChanged, which
				// clears the search box.
				_SearchCombo.SelectedIndex = 0;

				//set the size of this form based on the dpi scale
				if (this.DeviceDpi > 96)
				{
					// At 192 DPI, for example, scale is 2, so the form's width and height double
					// before it is re-centred.
					decimal scale = (this.DeviceDpi / 96);
					this.Size = new Size((int)((decimal)this.Width * scale), (int)((decimal)this.Height * scale));
					this.CenterToScreen();
				}
			}
			catch (Exception ex)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void _AddStrategyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A null result means nothing was set up, so the list is left as it is.
				StrategyCreateData strategy = StrategyCreateForm.SetNewSettings(_MapLayer, _DataManager, false, false);
				if (strategy != null)
				{
					// The design dialog gets the same data manager, so it works on the state that
					// the settings step left there.
					using (StrategyDesignDockParent addForm = new StrategyDesignDockParent(_DataManager))
					{
						addForm.ShowDialog(this);
					}

					//copy all the treatments from the list into the hidden treatments list
					if (strategy.UseModelTreatments)
					{
						//get rid of the saved treatments
						_DataManager.UserSettings.HiddenTreatments.Clear();

						//add all the treatments to the hidden treatment list
						foreach (int id in _DataManager.UserSettings.HiddenTreatments_Copy)
						{
							_DataManager.UserSettings.HiddenTreatments.Add(id);
						}
					}

					//flush system..
					this.FlushSystem();
					// FlushSystem set DataSource to null, so the grid must be rebound to read
					// StrategyList again.
					_StrategyListDataGridView.DataSource = _DataManager.StrategyList;
					_StrategyListDataGridView.Refresh();

					FilterTheStrategyList();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, ParentForm);
			}
		}

		private void _LoadStrategyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataGridViewSelectedRowCollection rows = _StrategyListDataGridView.SelectedRows;
				// MultiSelect is off, so this requires exactly one selected row; a double-click
				// with nothing selected does nothing.
				if (rows.Count == 1)
				{
					_DataManager.Strategy = (Strategy)rows[0].DataBoundItem;
					int strategyID = _DataManager.Strategy.StrategyID;
					// The delegates below capture this flag and clear it when the settings dialog
					// is cancelled; it is read only after the progress dialog closes.
					bool strategyLoaded = true;

					using (LongProcessRunnerForm loadProgress = new LongProcessRunnerForm(
						new ThreadStart(delegate ()
						{
							// A FilterID of zero or less means no filter is set, so the settings
							// dialog runs on the UI thread and the worker stops before PreLoad.
							if (_DataManager.Strategy.FilterID <= 0)
							{
								this.DoOnUIThread(delegate ()
								{
									if (StrategyCreateForm.SetExistingSettings(_MapLayer, _DataManager, false) == null)
									{
										_DataManager.Strategy = new Strategy();
										_DataManager.Strategy = Strategy.Load(strategyID);
										strategyLoaded = false;
									}
								}, false);
								return;
							}

							Cursor.Current = Cursors.WaitCursor;

							// get the pavement types for the selected strategy
							_DataManager.Strategy.PreLoad();

							// PreLoad found no pavement subtypes, which the message treats as a
							// filter with no paved roads.
							if (_DataManager.Strategy.SubTypes.Count == 0)
							{
								Cursor.Current = Cursors.Default;
								this.DoOnUIThread(delegate ()
								{
									MessageBox.Show(this, "You must choose a filter that contains paved roads.", "Pavement Types Missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
									if (StrategyCreateForm.SetExistingSettings(_MapLayer, _DataManager, false) == null)
									{
										_DataManager.Strategy = new Strategy();
										_DataManager.Strategy = Strategy.Load(strategyID); //keep it from getting reloaded if there is not any paved roads in any of the subtypes
										strategyLoaded = false;
									}
								}, false);
								return;
							}

							//now that we have the subtypes for the strategy, we can load it`s data
							_DataManager.Strategy.Load(Strategy.LoadType.Dynamic);

						}), "Loading strategy..."))
					{
						// The form's cursor is set around the modal progress dialog, which blocks
						// until the worker delegate returns.
						this.Cursor = Cursors.WaitCursor;
						loadProgress.ShowDialog(this);
						this.Cursor = Cursors.Default;
					}

					if (!strategyLoaded) return;

					// At least one subtype must have Use set; if none does, the settings dialog is
					// offered again, and only a null result abandons the open.
					if (_DataManager.Strategy.SubTypes.FirstOrDefault(subtype => subtype.Use) == null)
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(this, "Select at least one subtype for this strategy.", "Pavement Type Missing", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						if (StrategyCreateForm.SetExistingSettings(_MapLayer, _DataManager, false) == null)
						{
							return;
						}
					}
					using (StrategyDesignDockParent addForm = new StrategyDesignDockParent(_DataManager))
					{
						Cursor.Current = Cursors.Default;
						addForm.ShowDialog(this);

						//when it is all over, detonate the events hooked up the DataManager.Strategy object
						_DataManager.DetonateEvents();
						// Clearing Strategy leaves the manager with no strategy between opens; the
						// next open assigns it from the selected row.
						_DataManager.Strategy = null;
					}

					//flush system..
					this.FlushSystem();
					_StrategyListDataGridView.DataSource = _DataManager.StrategyList;
					_StrategyListDataGridView.Refresh();

					this.FilterTheStrategyList();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, ParentForm);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void _DeleteStrategyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataGridViewSelectedRowCollection rows = _StrategyListDataGridView.SelectedRows;
				// Only the first selected row is used; with MultiSelect off, at most one row can
				// be selected.
				if (rows.Count > 0)
				{
					Strategy strategy = (Strategy)rows[0].DataBoundItem;
					// A non-empty result names the project plans using the strategy and blocks the
					// delete.
					string message = Strategy.InUse(strategy.StrategyID);
					if (!message.IsNullOrEmpty())
					{
						string error = "The selected strategy could not be deleted. It is currently in use by a Project Plan: [" + message + "].";
						MessageBox.Show(this, error, "Delete Strategy", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					DialogResult dr = MessageBox.Show("Delete selected strategy?","Delete",MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					// Only No cancels; Yes goes on to delete and refresh.
					if (dr == DialogResult.No) return;
					Strategy.Delete(strategy.StrategyID);

					//flush system..
					this.FlushSystem();
					_StrategyListDataGridView.DataSource = _DataManager.StrategyList;
					_StrategyListDataGridView.Refresh();

					this.FilterTheStrategyList();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, ParentForm);
			}
		}

		private void _SearchCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Clearing the text keeps an old search from being applied to the newly chosen
				// column.
				_SearchTextBox.Text = "";
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _SearchTextBox_Search(object sender, EventArgs e)
		{
			try
			{
				FilterTheStrategyList();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Filters the strategy list based on the search column and search text.
		/// </summary>
		private void FilterTheStrategyList()
		{
			try
			{
				// Removing spaces turns the combo text into the grid column's Name, e.g. "Base
				// Year" becomes "BaseYear".
				string coverType = _SearchCombo.SelectedItem.ToSafeString();
				// The current cell is cleared first because WinForms throws when the row that
				// holds the current cell is hidden.
				_StrategyListDataGridView.CurrentCell = null;

				// remove any spaces that in the cover type name. There are no spaces in the names
				// of the data grid view columns.
				coverType = coverType.Replace(" ", "");

				string searchText = _SearchTextBox.Text.ToSafeString().ToLower();

				foreach (DataGridViewRow row in _StrategyListDataGridView.Rows)
				{
					// Both sides are lowercased, so the match is a case-insensitive substring
					// test; for example, "main" keeps a row whose value is "Main Roads".
					string columnValue = row.Cells[coverType].Value.ToSafeString().ToLower();
					if (columnValue.Contains(searchText))
					{
						row.Visible = true;
					}
					else
					{
						row.Visible = false;
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void FlushSystem()
		{
			SharedLookups.RefreshLookups();
			Lookups.RefreshLookups();
			// Unbinding drops the grid's rows; every caller rebinds to StrategyList right after.
			_StrategyListDataGridView.DataSource = null;
			_StrategyListDataGridView.PerformLayout();
		}

		#endregion
	}
}
