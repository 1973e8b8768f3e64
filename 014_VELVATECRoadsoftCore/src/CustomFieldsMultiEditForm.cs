/*
 * Lets the user set custom field values on many map-selected assets at once. On load it fetches
 * the IDs selected on the current map layer and builds a filter-style property grid from the local
 * model. Once the form is shown, it queries the custom fields table, joined to a per-asset view,
 * into a data grid, then builds a queue table from the rows whose IsSelected is 1. Double-clicks
 * and the context menu move IDs in and out of that queue and keep the grid table's IsSelected
 * column in step, so row colouring follows. Update collects the enabled grid properties, writes
 * each value to every queued ID through a temporary stored procedure, then requeries the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using VELVATEC.Common.DB;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.WinForms.RDEControls.Forms;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common;
using VELVATEC.Common.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core
{
	public partial class CustomFieldsMultiEditForm : RSLDCBaseForm
	{
		#region fields
		/// <summary>
		/// Supplies the map layer and module settings in the constructor.
		/// </summary>
		private ModuleManagerBase _ModuleManager;
		/// <summary>
		/// Captured from the grid's default cell style in the constructor; SetDefaultRowColour
		/// restores these for rows that are not queued.
		/// </summary>
		private Color _DefaultBackColor;
		private Color _DefaultSelectionBackColor;
		/// <summary>
		/// Colours that SetQueueRowColour gives to rows whose IsSelected is 1.
		/// </summary>
		private Color _QueueBackColor = Color.LightBlue;
		private Color _QueueSelectionBackColor = Color.CadetBlue;
		/// <summary>
		/// IDs returned by GetDataTableOfSelectedIDs for the map selection; PopulateGridDataTable
		/// bulk copies them into #Assets to limit the grid query.
		/// </summary>
		private DataTable _OriginalDataTable;
		/// <summary>
		/// Result of the grid query and the grid's data source; its IsSelected column (0 or 1) is
		/// what row painting reads, and AddIDToQueue and RemoveIDFromQueue write to it.
		/// </summary>
		private DataTable _GridDataTable;
		/// <summary>
		/// One ID column with a primary key, so Rows.Contains and Rows.Find work by asset ID; this
		/// is the set of assets the Update button writes to.
		/// </summary>
		private DataTable _QueueDataTable;
		/// <summary>
		/// Form state is bound and applied in Form_Shown and saved on closing.
		/// </summary>
		private IModuleSettings _UserSettings;
		private MapLayer _MapLayer;
		private string _DisplayName;
		/// <summary>
		/// Property metadata the property grid is built from; PopulatePropertyGrid removes entries
		/// from this object, and GetEnabledProperties reflects over its runtime type.
		/// </summary>
		private DynamicPropertyListBase _LocalModel;
		/// <summary>
		/// Object whose values the property grid edits; Update reads each enabled property's value
		/// from it, and its database set yields the custom field table name.
		/// </summary>
		private IInstanceDataEntity _InstanceDataObject;
		#endregion fields

		#region constructor
		/// <summary>
		/// Only stores collaborators and hooks Load and Shown; the grid and queue tables stay null
		/// until those events run.
		/// </summary>
		public CustomFieldsMultiEditForm(ModuleManagerBase moduleManager, DynamicPropertyListBase localModel, IInstanceDataEntity instanceDataEntity, string displayName)
			: base()
		{
			this.InitializeComponent();
			_CancelButton.Image = Roadsoft.Shared.Properties.Resources.cancel;
			_UpdateButton.Image = Roadsoft.Shared.Properties.Resources.accept;

			this.Load += Form_Load;
			this.Shown += Form_Shown;

			_MapLayer = moduleManager.MapLayer;
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewResizableDefaults(_SelectedAssetsDataGridView);
			_UserSettings = moduleManager.Settings;
			// Captured before any row is painted, so unqueued rows go back to the grid's own
			// colours.
			_DefaultBackColor = _SelectedAssetsDataGridView.DefaultCellStyle.BackColor;
			_DefaultSelectionBackColor = _SelectedAssetsDataGridView.DefaultCellStyle.SelectionBackColor;

			_ModuleManager = moduleManager;
			_LocalModel = localModel;
			_DisplayName = displayName;
			_InstanceDataObject = instanceDataEntity;
			// For example, display name "Culvert" gives the title "Culvert Custom Fields
			// Multi-edit".
			this.Text = _DisplayName + " Custom Fields Multi-edit";
			DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.SetStyle(_SmartPropertyGrid, DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
		}

		#endregion constructor

		#region event handlers
		/// <summary>
		/// Loads the map selection first, because PopulateGridDataTable later reads
		/// _OriginalDataTable to fill #Assets; with no selection the user is told and the form is
		/// asked to close.
		/// </summary>
		private void Form_Load(object sender, EventArgs e)
		{
			try
			{
				_OriginalDataTable = GetDataTableOfSelectedIDs();
				if (_OriginalDataTable == null || _OriginalDataTable.Rows.Count == 0)
				{
					MessageBox.Show(this, "Please select the assets on the map that are to be edited.", "No Selections Made",
						MessageBoxButtons.OK, MessageBoxIcon.Error
						);
					this.Close();
				}

				PopulatePropertyGrid();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Order matters: PopulateGridDataTable runs while _QueueDataTable is still null, so every
		/// row comes back with IsSelected 1, and CreateQueueDataTable then queues all of them from
		/// the bound rows.
		/// </summary>
		private void Form_Shown(object sender, EventArgs e)
		{
			try
			{
				_UserSettings.ModuleFormState.BindTo(this);
				_UserSettings.ModuleFormState.Apply();

				PopulateGridDataTable();
				CreateQueueDataTable();
				UpdateSelectedLabel();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _CancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Hides the ID and IsSelected columns each time a new table is bound; they stay in the
		/// data because the double-click, painting and queue handlers read them by name.
		/// </summary>
		private void _SelectedAssetsDataGridView_DataSourceChanged(object sender, EventArgs e)
		{
			if (_SelectedAssetsDataGridView.Columns.Count <= 0)
			{
				return;
			}

			try
			{
				foreach (DataGridViewColumn col in _SelectedAssetsDataGridView.Columns)
				{
					if (col.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase) || col.HeaderText.Equals("IsSelected", StringComparison.OrdinalIgnoreCase))
					{
						col.DefaultCellStyle.ForeColor = Color.Red;
						col.Visible = false;
					}
				}

				_SelectedAssetsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// A right-click stores the clicked row index in the context menu's Tag, which the Add and
		/// Remove handlers use when fewer than two rows are highlighted.
		/// </summary>
		private void _SelectedAssetsDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				if (e.Button != MouseButtons.Right)
				{
					return;
				}

				_QueueContextMenuStrip.Tag = e.RowIndex;
				_QueueContextMenuStrip.Show(Cursor.Position);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Double-click toggles one asset: its hidden ID is checked against the queue's primary
		/// key, then added or removed, which also flips IsSelected in the grid table. Header clicks
		/// (row index below 0) are ignored.
		/// </summary>
		private void _SelectedAssetsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (e.RowIndex < 0)
				{
					return;
				}

				int ID = (int)_SelectedAssetsDataGridView.Rows[e.RowIndex].Cells["ID"].Value;
				if (!_QueueDataTable.Rows.Contains(ID))
				{
					AddIDToQueue(ID);
				}
				else
				{
					RemoveIDFromQueue(ID);
				}

				UpdateSelectedLabel();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Colours each row from IsSelected just before it paints, so changes made through the data
		/// table show up without explicitly recolouring rows; 1 gives queue colours, any other
		/// value the defaults.
		/// </summary>
		private void _SelectedAssetsDataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			try
			{
				if (e.RowIndex < 0)
				{
					return;
				}

				var r = _SelectedAssetsDataGridView.Rows[e.RowIndex];
				if ((int)r.Cells["IsSelected"].Value == 1)
				{
					SetQueueRowColour(r);
				}
				else
				{
					SetDefaultRowColour(r);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// CreateQueueDataTable(true) leaves an empty queue and resets every IsSelected cell that
		/// was 1 to 0, so all rows repaint in default colours.
		/// </summary>
		private void _ClearQueueToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				CreateQueueDataTable(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Rebuilds the queue from scratch instead of adding to it, so IDs already queued are not
		/// added a second time; every grid row gets IsSelected 1 and its ID queued.
		/// </summary>
		private void _SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				_QueueDataTable = new DataTable();
				_QueueDataTable.Columns.Add("ID", typeof(int));
				_QueueDataTable.PrimaryKey = new DataColumn[] { _QueueDataTable.Columns["ID"] };

				foreach (DataGridViewRow row in _SelectedAssetsDataGridView.Rows)
				{
					row.Cells["IsSelected"].Value = 1;
					int ID = (int)row.Cells["ID"].Value;
					_QueueDataTable.Rows.Add(new object[] { ID });
				}
				
				UpdateSelectedLabel();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// With two or more rows highlighted, each one not yet queued is added; otherwise the row
		/// from the last right-click, held in the menu's Tag, is added.
		/// </summary>
		private void _AddQueueToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (_SelectedAssetsDataGridView.SelectedRows.Count > 1)
				{
					List<DataGridViewRow> selectedRows = new List<DataGridViewRow>();
					foreach (DataGridViewRow row in _SelectedAssetsDataGridView.SelectedRows)
					{
						// Inserting each at index 0 reverses the order SelectedRows lists them in,
						// so IDs are queued in the opposite of that order.
						selectedRows.Insert(0, row);
					}
					foreach(DataGridViewRow row in selectedRows)
					{ 
						int ID = (int)row.Cells["ID"].Value;
						if (!_QueueDataTable.Rows.Contains(ID))
						{
							AddIDToQueue(ID);
						}
					}
				}
				else
				{
					int ID = (int)_SelectedAssetsDataGridView.Rows[(int)_QueueContextMenuStrip.Tag].Cells["ID"].Value;
					AddIDToQueue(ID);
				}
				UpdateSelectedLabel();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Same two cases as Add; the multi-row branch removes inline, with the same effect as
		/// RemoveIDFromQueue: the queue row is deleted and IsSelected in the grid table set to 0.
		/// </summary>
		private void _RemoveQueueToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (_SelectedAssetsDataGridView.SelectedRows.Count > 1)
				{
					foreach (DataGridViewRow row in _SelectedAssetsDataGridView.SelectedRows)
					{
						int ID = (int)row.Cells["ID"].Value;
						if (_QueueDataTable.Rows.Contains(ID))
						{
							// A filter such as "ID=42" matches at most one row, since ID is the
							// queue's primary key.
							DataRow[] toDelete = _QueueDataTable.Select("ID=" + ID.ToString());
							foreach (DataRow r in toDelete)
							{
								_QueueDataTable.Rows.Remove(r);
							}

							_GridDataTable.Select("ID=" + ID.ToString())[0]["IsSelected"] = 0;
						}
					}
				}
				else
				{
					int ID = (int)_SelectedAssetsDataGridView.Rows[(int)_QueueContextMenuStrip.Tag].Cells["ID"].Value;
					RemoveIDFromQueue(ID);
				}

				UpdateSelectedLabel();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// While a HushHelper with this key is in scope, as during PopulatePropertyGrid's initial
		/// disabling, the PropertyEnabled handler returns at once and leaves the column fonts
		/// alone.
		/// </summary>
		private const string ENABLED_SILENCER = "ENABLED_SILENCER";
		/// <summary>
		/// Links the property grid to the data grid by name: a property's DisplayName is looked up
		/// as a column name, which matches custom fields because their SQL aliases are their
		/// display names. Enabling bolds the column and its header; disabling returns both to
		/// regular. Properties with no matching column are ignored.
		/// </summary>
		private void _SmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
		{
			if (HushHelper.IsKeyHushed(ENABLED_SILENCER))
			{
				return;
			}

			try
			{
				PropertyEnumerator propEnum = e.PropertyEnum;
				var dTableKey = propEnum.Property.DisplayName;
				if (!_SelectedAssetsDataGridView.Columns.Contains(dTableKey))
				{
					return;
				}

				if (propEnum.Property.Enabled)
				{
					// highlight columns
					_SelectedAssetsDataGridView.Columns[dTableKey].DefaultCellStyle.Font = new Font(_SelectedAssetsDataGridView.Font, FontStyle.Bold);
					_SelectedAssetsDataGridView.Columns[dTableKey].HeaderCell.Style.Font = new Font(_SelectedAssetsDataGridView.Font, FontStyle.Bold);
				}
				else
				{
					// reset columns
					_SelectedAssetsDataGridView.Columns[dTableKey].DefaultCellStyle.Font = new Font(_SelectedAssetsDataGridView.Font, FontStyle.Regular);
					_SelectedAssetsDataGridView.Columns[dTableKey].HeaderCell.Style.Font = new Font(_SelectedAssetsDataGridView.Font, FontStyle.Regular);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Lookup editing through hyperlink properties is blocked here; only a message is shown.
		/// </summary>
		private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			MessageBox.Show("Editing lookup values from the multi-edit form is restricted.", "Edits Unavailable", MessageBoxButtons.OK);
		}

		/// <summary>
		/// Checks run in order: at least one enabled property, then at least one queued asset. The
		/// confirmation lists each property with the value read from _InstanceDataObject, e.g.
		/// "Update 3 Assets:" then "Width =&gt; 12". Each property gets its own UpdateBatch, and
		/// each commits separately, so a failure on a later property leaves earlier ones written.
		/// </summary>
		private void _UpdateButton_Click(object sender, EventArgs e)
		{
			try
			{
				var updateProps = GetEnabledProperties();
				if (updateProps.Any() == false)
				{
					MessageBox.Show("Please enable and edit a property to update all grid selections to that value.", "No Updates Found", MessageBoxButtons.OK);
					return;
				}

				if (_QueueDataTable.Rows.Count < 1)
				{
					MessageBox.Show("Please select at least one asset to update.", "No Selections Found", MessageBoxButtons.OK);
					return;
				}

				string updateList = "Update " + _QueueDataTable.Rows.Count.ToString() + " Assets:" + Environment.NewLine + Environment.NewLine;
				foreach (var prop in updateProps)
				{
					updateList += string.Format("{0} => {1}", prop.DisplayName, prop.GetValue(_InstanceDataObject)) + Environment.NewLine;
				}
				updateList += Environment.NewLine + "Apply changes to all selected assets?";
				var result = MessageBox.Show(updateList, "Apply Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
				if (result == DialogResult.Yes)
				{
					using (LongProcessRunnerForm runner = new LongProcessRunnerForm(delegate()
					{
						// UpdateBatch uses this T-SQL service to turn a column's attribute into a
						// parameter declaration.
						ISQLLanguageService tsql = SQLLanguageService.GetImplementation(SqlImplementation.TSQL);
						foreach (var prop in updateProps)
						{
							UpdateBatch(prop, _QueueDataTable, tsql);
						}
					}, "Applying multi-edit updates..."))
					{
						this.Cursor = Cursors.WaitCursor;
						runner.ShowDialog(this);
						// The requery shows the written values; the queue is non-empty here, so
						// IsSelected comes from #Selected and the same rows stay queued.
						PopulateGridDataTable();
						this.Cursor = Cursors.Default;
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}

		#endregion event handlers

		#region methods
		/// <summary>
		/// No-op when the ID is already queued. The ID must exist in the grid table, since the
		/// first Select match is indexed directly.
		/// </summary>
		private void AddIDToQueue(int assetID)
		{
			if (!_QueueDataTable.Rows.Contains(assetID))
			{
				// update queue and grid tables
				_QueueDataTable.Rows.Add(new object[] { assetID });
				_GridDataTable.Select("ID=" + assetID.ToString())[0]["IsSelected"] = 1;
			}
		}

		/// <summary>
		/// Drops read-only-by-default properties and file name, image file name and unforced
		/// hyperlink dropdown editors from the model, then builds the grid in filter mode so each
		/// property can be switched on or off.
		/// </summary>
		private void PopulatePropertyGrid()
		{
			_SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
			_SmartPropertyGrid.PropertyEnabled += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._SmartPropertyGrid_PropertyEnabled);
			// Materialised with ToList so the model is not changed while the query is still
			// enumerating it.
			List<PropertyMetaData> toRemove = _LocalModel
				.Where(pmd => pmd.ReadonlyDefault 
				|| pmd.Editor == ViewType.FileName 
				|| pmd.Editor == ViewType.ImageFileName
				|| pmd.Editor == ViewType.UnforcedHyperlinkDropDownList
				).ToList();
			foreach (PropertyMetaData prop in toRemove)
			{
				_LocalModel.Remove(prop);
			}

			_SmartPropertyGrid.BuildFromModel(_LocalModel, _InstanceDataObject, isFilter: true);
			// Each displayed property that already holds a non-null value starts disabled and
			// marked as manually disabled; the walk ends when the enumerator's Property becomes
			// null.
			using (new HushHelper(ENABLED_SILENCER))
			{
				PropertyEnumerator propEnum = _SmartPropertyGrid.FirstDisplayedProperty;
				propEnum.MoveNext();
				while (propEnum.Property != null)
				{
					var prop = propEnum.Property;
					if (prop.Value != null)
					{
						_SmartPropertyGrid.EnableProperty(propEnum, false);
						_SmartPropertyGrid.SetManuallyDisabled(propEnum, true);
					}
					propEnum.MoveNext();
				}
			}

			// The column lock is lifted only around AdjustLabelColumn so the label width can be
			// recalculated, then restored.
			_SmartPropertyGrid.ColumnsLock = false;
			_SmartPropertyGrid.AdjustLabelColumn();
			_SmartPropertyGrid.ColumnsLock = true;
		}

		/// <summary>
		/// Mirror of AddIDToQueue: no-op when the ID is not queued; otherwise the queue row is
		/// removed and IsSelected set to 0 in the grid table, which must contain the ID.
		/// </summary>
		private void RemoveIDFromQueue(int assetID)
		{
			if (_QueueDataTable.Rows.Contains(assetID))
			{
				// update queue and grid tables
				_QueueDataTable.Rows.Remove(_QueueDataTable.Rows.Find(assetID));
				_GridDataTable.Select("ID=" + assetID.ToString())[0]["IsSelected"] = 0;
			}
		}

		private void SetQueueRowColour(DataGridViewRow r)
		{
			r.DefaultCellStyle.BackColor = _QueueBackColor;
			r.DefaultCellStyle.SelectionBackColor = _QueueSelectionBackColor;
		}

		private void SetDefaultRowColour(DataGridViewRow r)
		{
			r.DefaultCellStyle.BackColor = _DefaultBackColor;
			r.DefaultCellStyle.SelectionBackColor = _DefaultSelectionBackColor;
		}

		/// <summary>
		/// Builds the asset-specific parts of the grid query from _DisplayName. The returned select
		/// list starts with a comma so it can follow "cf.ID"; join ties the custom field table cf
		/// to #Assets and to the asset's view; orderBy sorts by PRNo then milepoint. An unknown
		/// display name adds no join, so the query is not limited by #Assets and has no ordering.
		/// </summary>
		private string CreateFieldnamesAndJoins(out string customJoins, out string join, out string orderBy)
		{
			customJoins = string.Empty;
			orderBy = string.Empty;
			join = string.Empty;
			string fields = string.Empty;
			switch (_DisplayName)
			{
				case "Driveway":
					fields += ", v.PRNo, v.PRName as 'Road Name', v.Milepoint, v.Address, v.Name";
					join += " INNER JOIN #Assets a ON a.AssetID=cf.ID ";
					join += " INNER JOIN SHAPEFILE_Driveway_VIEW v ON cf.ID=v.RoadsoftID ";
					orderBy += " ORDER BY v.PRNo, v.Milepoint ";
					break;
				case "Road":
					fields += ", v.PRNo, v.SegName as 'Road Name', v.BMP, v.EMP, v.FromDesc as 'From', v.ToDesc as 'To'";
					join += " INNER JOIN #Assets a ON a.AssetID=cf.ID ";
					join += " INNER JOIN SHAPEFILE_Road_VIEW v ON cf.ID=v.RoadsoftID ";
					orderBy += " ORDER BY v.PRNo, v.BMP ";
					break;
				case "Culvert":
					fields += ", v.PRNo, v.PRName as 'Road Name', v.Milepoint, v.UserCvrtNo as 'Inventory ID'";
					join += " INNER JOIN #Assets a ON a.AssetID=cf.ID ";
					join += " INNER JOIN SHAPEFILE_Culvert_VIEW v ON cf.ID=v.RoadsoftID ";
					orderBy += " ORDER BY v.PRNo, v.Milepoint ";
					break;
				case "Guardrail":
					fields += ", v.PRNo, v.PRName as 'Road Name', v.RefEndMP as 'Ref Milepoint', v.SideOfSt as 'Side of Street', v.UserGrailN as 'Inventory ID'";
					join += " INNER JOIN #Assets a ON a.AssetID=cf.ID ";
					join += " INNER JOIN SHAPEFILE_Guardrail_VIEW v ON cf.ID=v.RoadsoftID ";
					orderBy += " ORDER BY v.PRNo, v.RefEndMP ";
					break;
				// Support joins the support table, a road join view and a feature table instead of
				// a single view.
				case "Support":
					fields += ", v.PRNo, sRoad.SegmentName as 'Road Name', v.MP as 'Milepoint', fea.Label as 'Label' ";
					join += " INNER JOIN #Assets a ON a.AssetID=cf.ID ";
					join += " INNER JOIN dbo.SIGN_Support v ON cf.ID=v.ID "
						+ " INNER JOIN dbo.SIGN_ROAD_Join_VIEW sRoad ON v.ID=sRoad.SupportID "
						+ " INNER JOIN RSUser.TTK_Sign_FEA fea ON v.ID=fea.ID ";
					orderBy += " ORDER BY v.PRNo, v.MP ";
					break;
				// For Sign, the custom field ID matches the view's RSSignID, and #Assets is
				// matched on the view's RoadsoftID rather than on cf.ID.
				case "Sign":
					fields += ", v.PRNo, v.RoadName as 'Road Name', v.MP AS Milepoint, v.SignInvNo as 'Inventory ID', v.MUTCDCode as 'MUTCD', v.MUTCDDesc as 'MUTCD Desc'";
					join += " INNER JOIN SHAPEFILE_Sign_VIEW v ON cf.ID=v.RSSignID ";
					join += " INNER JOIN #Assets a ON a.AssetID=v.RoadsoftID ";
					orderBy += " ORDER BY v.PRNo, v.MP ";
					break;
				case "Point Marking":
					fields += ", v.PRNo, v.PRName as 'Road Name', v.Milepoint, v.MarkType, v.ProjectID";
					join += " INNER JOIN #Assets a ON a.AssetID=cf.ID ";
					join += " INNER JOIN SHAPEFILE_PointPavementMarking_VIEW v ON cf.ID=v.RoadsoftID ";
					orderBy += " ORDER BY v.PRNo, v.Milepoint ";
					break;
				default:
					break;
			}

			// Custom fields
			var colCust = _InstanceDataObject.CustomData.CustomColumns;
			var props = _LocalModel.GetType().GetRuntimeProperties();
			foreach (var cust in colCust)
			{
				CustomColumn newCust = (CustomColumn)cust;
				string alias = (newCust.DisplayName ?? string.Empty).Replace("'", "''");
				// A lookup shows its Description via LEFT JOIN, so assets with no lookup value
				// still appear, with a null description.
				if (newCust.CustomType.Type == CustomFieldTypes.CustomLookup)
				{
					// A lookup field shows its Description through a LEFT JOIN on the lookup
					// table, keyed by the custom column name against the lookup ID.
					fields += ", " + newCust.LookupTableName + ".Description as '" + alias + "' ";
					customJoins += " LEFT JOIN " + newCust.LookupTableName + " ON cf." + newCust.Name + "=" + newCust.LookupTableName + ".ID";
				}
				else
				{
					fields += ", [" + newCust.Name + "] AS '" + alias + "' ";
				}
			}

			return fields;
		}

		/// <summary>
		/// Always starts a fresh table keyed on ID. Without clear it queues the ID of each grid row
		/// whose IsSelected is 1; with clear it queues nothing and resets those cells to 0. It
		/// reads grid rows, so the data source must already be bound.
		/// </summary>
		private void CreateQueueDataTable(bool clear = false)
		{
			_QueueDataTable = new DataTable();
			_QueueDataTable.Columns.Add("ID", typeof(int));
			_QueueDataTable.PrimaryKey = new DataColumn[] { _QueueDataTable.Columns["ID"] };

			foreach (DataGridViewRow row in _SelectedAssetsDataGridView.Rows)
			{
				if ((int)row.Cells["IsSelected"].Value == 1)
				{
					if (clear)
					{
						row.Cells["IsSelected"].Value = 0;
					}
					else
					{
						int ID = (int)row.Cells["ID"].Value;
						_QueueDataTable.Rows.Add(new object[] { ID });
					}
				}
			}

			UpdateSelectedLabel();
		}

		/// <summary>
		/// Everything runs on one connection and transaction because the #Assets and #Selected
		/// temporary tables exist only in that session.
		/// </summary>
		private void PopulateGridDataTable()
		{
			string selectedFields = CreateFieldnamesAndJoins(out string customJoins, out string join, out string orderBy);
			string sql = "";
			using (new ProgressHelper("Populating Data Grid...", this))
			{
				using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
				{
					conn.Open();
					using (SqlTransaction transaction = conn.BeginTransaction())
					{
						// Used while no queue exists yet, as on first load, so every asset starts
						// selected.
						string isSelectedField = " 1 as IsSelected, ";
						if (_OriginalDataTable != null && _OriginalDataTable.Rows.Count > 0)
						{
							// Any leftover #Assets is dropped first; SqlBulkCopy without column
							// mappings copies by position, so the first column of the selected-ID
							// table lands in AssetID.
							sql = "IF (SELECT OBJECT_ID('tempdb..#Assets')) is not null DROP TABLE #Assets; Create TABLE #Assets (AssetID int NOT NULL PRIMARY KEY)";
							DAL.Inline.ExecuteNonQuery(transaction, sql, null);
							SqlBulkCopy bulkData = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, transaction);
							bulkData.DestinationTableName = "#Assets";
							bulkData.WriteToServer(_OriginalDataTable);
						}
						// With a queue, IsSelected comes from a LEFT JOIN to #Selected: assets 5,
						// 7 and 9 with queue {7} give 0, 1 and 0.
						if (_QueueDataTable != null && _QueueDataTable.Rows.Count > 0)
						{
							sql = "IF (SELECT OBJECT_ID('tempdb..#Selected')) is not null DROP TABLE #Selected; Create TABLE #Selected (ID int NOT NULL PRIMARY KEY)";
							DAL.Inline.ExecuteNonQuery(transaction, sql, null);
							SqlBulkCopy bulkData = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, transaction);
							bulkData.DestinationTableName = "#Selected";
							bulkData.WriteToServer(_QueueDataTable);
							isSelectedField = " CASE WHEN (s.ID IS NULL) THEN 0 ELSE 1 END AS IsSelected, ";
							join += " LEFT JOIN #Selected s ON s.ID=cf.ID ";
						}

						// Shape: SELECT IsSelected, cf.ID, view fields and custom fields FROM the
						// custom table cf, then the asset joins, the lookup joins and the
						// ordering.
						sql = "SELECT " + isSelectedField + " cf.ID" + selectedFields
							+ " FROM " + ((IDatabaseEntity)_InstanceDataObject).DBSet.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer.Table.Name + " cf "
							+ join + customJoins + orderBy;
						_GridDataTable = DAL.Inline.GetDataTable(transaction, sql);
						transaction.Commit();
						// Cleared so the queue handlers can write 0 or 1 into IsSelected.
						_GridDataTable.Columns["IsSelected"].ReadOnly = false;
						// One row gives "1 Asset"; any other count, including 0, gives "N Assets".
						_RecordCountLabel.Text = _GridDataTable.Rows.Count.ToSafeString() + " Assets";
						if (_GridDataTable.Rows.Count == 1)
						{
							_RecordCountLabel.Text = _GridDataTable.Rows.Count.ToSafeString() + " Asset";
						}
					}
				}
			}

			// Binding the new table raises DataSourceChanged, which hides the ID and IsSelected
			// columns.
			_SelectedAssetsDataGridView.DataSource = _GridDataTable;
		}

		/// <summary>
		/// Asks the selected-ID procedure for the layer type name and session ID. Entity-mirror
		/// layer types other than Sidewalk return null, which Form_Load handles like an empty
		/// selection. _MapLayer must be an RSMapLayer.
		/// </summary>
		private DataTable GetDataTableOfSelectedIDs()
		{
			var lt = ((RSMapLayer)_MapLayer).RSLayerType;
			string layerName = lt.ToString();
			var args = new List<object>()
			{
				"@layerName", layerName,
				"@sessionID", CoreUtils.GlobalUserInfo.SessionID,
			};

			if (!lt.IsEntityMirrorModule || lt == RoadsoftLayerType.Sidewalk)
				return DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.DataInterface_GetSelectedIDs", 900, args.ToArray());
			return null;
		}

		/// <summary>
		/// First pass collects the enabled grid properties. Second pass maps each one by Name to a
		/// runtime property of the model's type, or failing that by DisplayName to a custom column,
		/// and throws when neither matches.
		/// </summary>
		private IEnumerable<PropertyDefinitionWrapper> GetEnabledProperties()
		{
			// get enabled properties
			List<Property> props = new List<Property>();
			var propEnum = _SmartPropertyGrid.FirstDisplayedProperty;

			propEnum.MoveNext();
			while (propEnum.Property != null)
			{
				var p = propEnum.Property;
				if (p.Enabled)
				{
					if (p.Value != null || !p.Name.IsNullOrEmpty())
					{
						props.Add(p);
					}
				}
				propEnum.MoveNext();
			}

			// Convert to PropertyDefinitionWrapper
			var colCust = _InstanceDataObject.CustomData.CustomColumns;
			var props2 = _LocalModel.GetType().GetRuntimeProperties();
			List<PropertyDefinitionWrapper> enabled = new List<PropertyDefinitionWrapper>();
			foreach (var prop in props)
			{
				var propertyInfo = props2.FirstOrDefault(pi => pi.Name == prop.Name);
				if (propertyInfo != null)
				{
					enabled.Add(new PropertyDefinitionWrapper(propertyInfo));
				}
				else
				{
					var colC = (CustomColumn)colCust.Where(cust => cust.DisplayName == prop.DisplayName).FirstOrDefault();
					if (colC != null)
					{
						enabled.Add(new PropertyDefinitionWrapper(colC));
					}
					else
					{
						throw new NotImplementedException("Failed to find the property that an enabled field is associated with.");
					}
				}
			}

			return enabled;
		}

		/// <summary>
		/// Writes one property's value to every queued ID. The value is converted with
		/// ImitationTypeToDBColumnValue and passed as "@" plus the column name. A first transaction
		/// ensures the dbo.IDList table type exists and drops any leftover
		/// dbo.CustomFieldsBatchUpdate; a second creates that procedure for this column, runs it
		/// with the IDs as a table-valued parameter, and drops it, rolling back all three on
		/// failure.
		/// </summary>
		private void UpdateBatch(PropertyDefinitionWrapper prop, DataTable selectedIDs, ISQLLanguageService tsql)
		{
			var val = prop.GetValue(_InstanceDataObject);
			var args = new List<object>()
			{
				"@" + prop.CustomColumn.Name, prop.CustomColumn.CustomType.ImitationTypeToDBColumnValue(prop.GetValue(_InstanceDataObject)),
			};

			var cTable = ((IDatabaseEntity)_InstanceDataObject).DBSet.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer.Table;
			string columnName = prop.CustomColumn.Name;
			var a = prop.CustomColumn.Attribute;
			string param = tsql.CreateParameterDefinition(a);
			string dropProc = @"
         IF EXISTS (SELECT * FROM sys.objects WHERE object_id=OBJECT_ID(N'dbo.CustomFieldsBatchUpdate') AND TYPE IN(N'P', N'PC') )
                     BEGIN
                        DROP PROCEDURE [dbo].[CustomFieldsBatchUpdate];
                     END" + Environment.NewLine;
			string createType = @"IF TYPE_ID(N'dbo.IDList') IS NULL
                           BEGIN
                              CREATE TYPE dbo.IDList AS TABLE(ID INT);
                           END" + Environment.NewLine;
			// For a column named Width, the body becomes SET [Width]=@Width on the custom table,
			// joined to @ids by ID; args.First() is that parameter name.
			var sqlCmd = string.Format(@"CREATE PROCEDURE [dbo].[CustomFieldsBatchUpdate]
                        @ids dbo.IDList READONLY,
                        {0}
                     AS
                     BEGIN
                        UPDATE [{1}].[{2}] SET [{3}]={4} 
                              FROM [{5}].[{6}]
                              INNER JOIN @ids idList ON idList.ID=[{7}].[{8}].ID;
                     END",
							param, cTable.Schema, cTable.Name, columnName, args.First(),
							cTable.Schema, cTable.Name, cTable.Schema, cTable.Name);
			string dropSQL = @"DROP PROCEDURE [dbo].[CustomFieldsBatchUpdate];";
			using (var conn = SharedDAL.OM.ConnectionProvider.CreateConnection())
			{
				conn.Open();
				using (var transaction = conn.BeginTransaction())
				{
					try
					{
						// Both statements are conditional, so this step can run again whether or
						// not the type or procedure already exists.
						DAL.Inline.ExecuteNonQuery(transaction, createType);
						DAL.Inline.ExecuteNonQuery(transaction, dropProc);
						transaction.Commit();
					}
					catch (Exception ex)
					{
						transaction.Rollback();
						throw ex;
					}
				}
			}
			using (var conn = SharedDAL.OM.ConnectionProvider.CreateConnection())
			{
				conn.Open();
				using (var transaction = conn.BeginTransaction())
				{
					try
					{
						// CREATE PROCEDURE is sent as its own batch before the call; the queue
						// table's single int column matches dbo.IDList(ID INT).
						DAL.Inline.ExecuteNonQuery(transaction, sqlCmd);
						using (SqlCommand proc = (SqlCommand)transaction.CreateCommand())
						{
							proc.CommandType = CommandType.StoredProcedure;
							SqlParameter param1 = proc.CreateParameter();
							param1.ParameterName = "@ids";
							param1.Value = selectedIDs;
							param1.SqlDbType = SqlDbType.Structured;

							proc.Parameters.Add(param1);
							DAL.Procs.ExecuteNonQuery(proc, "dbo.CustomFieldsBatchUpdate", args.ToArray());
						}

						// Dropped inside the same transaction, so a rollback also undoes the
						// creation.
						DAL.Inline.ExecuteNonQuery(transaction, dropSQL);
						transaction.Commit();
					}
					catch (Exception ex)
					{
						transaction.Rollback();
						throw new Exception("Rolled back transaction.", ex);
					}
				}
			}
		}

		/// <summary>
		/// One queued row gives "1 Selected Asset"; any other count gives "N Selected Assets". The
		/// queue table must already exist.
		/// </summary>
		private void UpdateSelectedLabel()
		{
			_RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Selected Assets";
			if (_QueueDataTable.Rows.Count == 1)
			{
				_RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Selected Asset";
			}
		}

		/// <summary>
		/// Saves the module settings, including the form state bound in Form_Shown.
		/// </summary>
		private void CustomFieldsMultiEditForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			_UserSettings.Save();
		}
		#endregion methods
	}
}
