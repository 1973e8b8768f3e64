/*
 * Runs a modal dialog that builds a SQLite data-collection database from the SQL Server data. The
 * database is then either zipped into a chosen folder, written straight into the LDC data folder,
 * or zipped and uploaded to cloud storage. The grid events, radio buttons and check boxes all
 * write into one DataCollectConfiguration, and the export reads that same object. The Export click
 * first validates, then names the database from the jurisdiction and current time. It then calls
 * CreateDatabase, which adds common, shared and per-module tables through LDCUtils, each module
 * over its own SqlConnection. While an export runs, the controls are disabled and _isBizzy stops
 * the dialog from closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib.Zip;

using DALRINOR.AzureStorage;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.SQLite;
using DALRINOR.Entity.Storage.TSQL;

using LorlaRel.RENNORIX;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;

using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core.Filter;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Core.EntityMirroring;

using VELVATEC.Common.DB.DALUtils;
using static VELVATEC.Roadsoft.Shared.SharedUtils;

namespace VELVATEC.Roadsoft.Core.LDC
{
	/// <summary>
	/// Both constructors that build the dialog's controls and grid are private, so callers go
	/// through the static ExportToLDC methods, which create the form, show it modally and dispose
	/// it.
	/// </summary>
	public class ExportToLDCForm : RSLDCBaseForm
	{
		#region Fields

		private readonly ViewManager _ViewManager;
		private readonly UserSettings _UserSettings;
		/// <summary>
		/// Filled as the out value of LDCUtils.CreateLDCDatabase in CreateDatabase. Every populate
		/// step, the lat/long UPDATE with liteConnection and the statistics view model use it
		/// afterwards, so none of them may run before that call.
		/// </summary>
		private SQLiteConnectionInfo _LiteConnectionInfo;
		/// <summary>
		/// Set true while LoadSmartPropertyGrid appends its rows and back to false when it
		/// finishes.
		/// </summary>
		private bool _STFU;
		/// <summary>
		/// True while ToggleFormControlsEnabled has disabled the controls.
		/// ExportToLDCForm_FormClosing cancels every close while it is set, so the success path
		/// must clear it before calling Close.
		/// </summary>
		private bool _isBizzy;

		/// <summary>
		/// The single settings object shared by the grid events, the control handlers, validation
		/// and the export steps. The constructor replaces this initial instance with a fresh one
		/// before anything reads it.
		/// </summary>
		private readonly DataCollectConfiguration _Config = new DataCollectConfiguration();

		private IContainer components;
		private TableLayoutPanel _TableLayoutPanelMain;
		private Button _ExportButton;
		private ToolTip _ToolTip;
		private TableLayoutPanel _TableLayoutPanelExportPath;
		private ComboBox _PathComboBox;
		private Label _LabelPath;
		private Button _BrowseFolderButton;
		private Button _CancelButton;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private RadioButton _RadioButtonExportToLDCPath;
		private TableLayoutPanel _TableLayoutPanelDataFolderPath;
		private Label _LabelExportedTo;
		private Label _LabelDataPathFolder;
		private RadioButton _RadioButtonExportNormal;
		private TableLayoutPanel _CountyTableLayoutPanel;
		private ComboBox _CountyComboBox;
		private CheckBox _EntireRegionCheckBox;
		private CheckBox _IncludeFilesCheckBox;
		private CheckBox _ExportFWChangeHistory;
		private RadioButton _RadioButtonExportCloud;
		private Panel _DividerPanel;

		#endregion Fields 

		#region Enums (1) 

		/// <summary>
		/// Of these values, only LinearPavementMarkNetwork is read in this class, as the row ID
		/// given to the read-only "Full Export" grid row.
		/// </summary>
		private enum DataTypes
		{
			Road = -1,
			RoadNetwork = -2,
			RoadEdit = -3,
			Sign = -4,
			SignNetwork = -5,
			SignEdit = -6,
			Culvert = -7,
			CulvertNetwork = -8,
			CulvertEdit = -9,
			Guardrail = -10,
			GuardrailNetwork = -11,
			GuardrailEdit = 12,
			Driveway = -13,
			DrivewayNetwork = -14,
			DrivewayEdit = -15,
			LinearPavementMark = -16,
			LinearPavementMarkNetwork = -17,
			LinearPavementMarkEdit = -18,
			URCI = -19,
			URCINetwork = -20,
			URCIEdit = -21,
			PointPavementMark = -25,
			PointPavementMarkNetwork = -26,
			PointPavementMarkEdit = -27,
			Sidewalk = -28,
			SidewalkNetwork = -29,
			SidewalkEdit = -30,
		}

		#endregion Enums 

		#region Constructors

		/// <summary>
		/// Opens the dialog for the ordinary, non-mobile export by passing MobileCollectionMode.Off
		/// to the main constructor.
		/// </summary>
		private ExportToLDCForm(ViewManager viewManager)
			: this(viewManager, VELVATEC.Roadsoft.Shared.LDCUtils.MobileCollectionMode.Off)
		{
		}
		/// <summary>
		/// Order matters here. InitializeComponent must create the controls before they are styled.
		/// CollectionMode must be stored in _Config before LoadSmartPropertyGrid, because the grid
		/// picks its modules and root caption from that mode.
		/// </summary>
		private ExportToLDCForm(ViewManager viewManager, VELVATEC.Roadsoft.Shared.LDCUtils.MobileCollectionMode collectionMode)
		{
			InitializeComponent();

			_BrowseFolderButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.folder_find;
			_ExportButton.Image = Properties.Resources.ExportFromDatabase_16x16;
			_CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			// Makes the browse button a square as tall as the path combo box, so it lines up with
			// the text field in the same row.
			_BrowseFolderButton.Size = new Size(_PathComboBox.Height, _PathComboBox.Height);

			DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.SetStyle(_SmartPropertyGrid, DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

			_Config = new DataCollectConfiguration();
			_UserSettings = UserSettings.Load();
			_ViewManager = viewManager;
			_Config.CollectionMode = collectionMode;
			// Every dialog starts with the zip-to-folder or cloud path. Checking the LDC-folder
			// radio button later sets this to true.
			_Config.ExportToLDCDirectly = false;

			LoadSmartPropertyGrid();

			// A local flag captured by the handler below. While it is true, a FilterName enable
			// event is skipped and resets the flag, instead of treating the change as the user
			// turning filtering on and opening the filter list.
			var ignoreFirstEnabledEvent = false;
			_SmartPropertyGrid.PropertyEnabled += (sender, args) =>
			{
				try
				{
					// Only rows whose value targets a module configuration are handled. Other
					// rows, such as the read-only "Supported Platforms" row, are ignored.
					if (args.PropertyEnum.Property.Value?.TargetInstance is DataCollectModuleConfiguration)
					{
						// The module's root row is bound to IsIncludedString, so its enabled state
						// is the module's inclusion flag. Including a module expands its row and
						// excluding it collapses it.
						if (args.PropertyEnum.Property.Name == "IsIncludedString")
						{
							var modConfig = (DataCollectModuleConfiguration)args.PropertyEnum.Property.Value.TargetInstance;
							modConfig.IsIncluded = args.PropertyEnum.Property.Enabled;
							_SmartPropertyGrid.ExpandProperty(args.PropertyEnum, modConfig.IsIncluded);
							// A module that must have a filter has its child rows enabled or
							// disabled along with it. The flag is raised around that bulk change
							// so the FilterName child's event does not pop up the filter list by
							// itself.
							if (modConfig.MustSelectFilter)
							{
								ignoreFirstEnabledEvent = true;
								_SmartPropertyGrid.EnableProperty(args.PropertyEnum.Children, modConfig.IsIncluded);
								ignoreFirstEnabledEvent = false;
							}
						}
						else if (args.PropertyEnum.Property.Name == "FilterName")
						{
							// The FilterName row's enabled state becomes IsFiltered. When
							// filtering is switched on and no filter has been chosen yet (FilterID
							// of zero or less), the filter list opens at once. If the user cancels
							// it, FilterID and FilterName stay as they were.
							if (!ignoreFirstEnabledEvent)
							{
								var modConfig = (DataCollectModuleConfiguration)args.PropertyEnum.Property.Value.TargetInstance;
								modConfig.IsFiltered = args.PropertyEnum.Property.Enabled;
								short filterID;
								string filterName;
								if (modConfig.IsFiltered && modConfig.FilterID <= 0 &&
									FilterListForm.GetFilterIDAndName(_ViewManager.CurrentView.MapLayers[modConfig.LayerType].FilterBuilder, out filterID, out filterName))
								{
									modConfig.FilterID = filterID;
									modConfig.FilterName = filterName;
								}
							}
							else
							{
								ignoreFirstEnabledEvent = false;
							}
						}
					}
				}
				catch (Exception exception)
				{
					// Grid event exceptions are shown to the user here rather than escaping into
					// the grid control.
					CommonUtils.DisplayException(exception);
				}
			};
			_SmartPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;
			_SmartPropertyGrid.PropertyButtonClicked += _SmartPropertyGrid_PropertyButtonClicked;

			// The change-history check box is only offered when CurrentFrameworkIsRenteno is true.
			// ToggleFormControlsVisible also hides and unchecks it in mobile mode.
			_ExportFWChangeHistory.Visible = _ViewManager.CurrentFrameworkIsRenteno;
		}
		public ExportToLDCForm(bool NetBuilder, ViewManager viewManager)
		{
			_ViewManager = viewManager;
		}

		#endregion Constructors

		#region Methods

		// Public Methods

		public static void ExportToLDC(ViewManager viewManager)
		{
			ExportToLDC(viewManager, VELVATEC.Roadsoft.Shared.LDCUtils.MobileCollectionMode.Off);
		}
		/// <summary>
		/// The form is shown modally, owned by the host window, and disposed as soon as the dialog
		/// closes.
		/// </summary>
		public static void ExportToLDC(ViewManager viewManager, VELVATEC.Roadsoft.Shared.LDCUtils.MobileCollectionMode collectionMode)
		{
			using (var exportForm = new ExportToLDCForm(viewManager, collectionMode))
			{
				exportForm.ShowDialog(viewManager.HostingForm);
			}
		}

		// Private Methods

		private void _BrowseFolderButton_Click(object sender, EventArgs e)
		{
			try
			{
				var selectedPath = String.Empty;
				using (var fbd = new FolderBrowserDialog())
				{
					fbd.Description = "Select a folder to save the LDC Export to:";
					var initialFolder = _PathComboBox.Text;
					// An empty path box makes the folder dialog start in the user's Personal
					// folder.
					if (String.IsNullOrEmpty(initialFolder))
						initialFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					fbd.SelectedPath = initialFolder;
					fbd.ShowNewFolderButton = true;

					// Cancelling the folder dialog leaves the path box and the recent-path list
					// unchanged.
					if (fbd.ShowDialog(this) == DialogResult.Cancel)
						return;

					selectedPath = fbd.SelectedPath;
				}
				if (String.IsNullOrEmpty(selectedPath))
					return;
				// The folder is added to the in-memory recent list straight away.
				// UserSettings.Save is only called after a successful export.
				this._UserSettings.AddRecentExportPath(selectedPath);

				_PathComboBox.Text = selectedPath;
			}
			catch (Exception exception)
			{
				CommonUtils.DisplayException(exception, this);
			}
		}
		private void _CancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		private void _CountyComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The "as" cast leaves County null when nothing valid is selected.
			// ValidateExportCriteria_ExportCounty rejects a null county when a region export is
			// limited to one county.
			_Config.County = _CountyComboBox.SelectedItem as CountyLookupValue;
		}
		private void _EntireRegionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The county list can only be used while "Entire Region" is unchecked. The same flag
			// tells CreateDatabase whether to pass a county ID and name.
			_CountyComboBox.Enabled = !_EntireRegionCheckBox.Checked;

			_Config.EntireRegion = _EntireRegionCheckBox.Checked;
		}
		/// <summary>
		/// Checks the mobile cloud setup and the export criteria, disables the controls, and then
		/// runs the export lambda. The lambda builds the database, compresses it, and either
		/// uploads it or leaves it in the chosen folder.
		/// </summary>
		private async void _ExportButton_Click(object sender, EventArgs e)
		{
			// Mobile exports always go to the cloud. When CloudServices.SetupVerification is
			// false, the click ends here with the controls still enabled.
			if (CollectionModeExtensions.IsMobile(_Config.CollectionMode) && !CloudServices.SetupVerification)
				return;

			// Validation also fills DBFinalPath for folder exports and may create that folder, so
			// it must run before the lambda reads the path.
			if (!ValidateExportCriteria())
				return;

			var helper = new ProgressHelper("Creating Data Collection Export...", Bottom);
			var exportSuccess = false;
			Func<Task<bool>> export = async () =>
			{
				try
				{
					// The base name joins the jurisdiction name (without spaces), the year, and
					// the zero-padded month, day, 24-hour hour and minute. A month of 7 becomes 07
					// through the 0# format, giving names like RStoLDC_Name_YYYY_07_DD_HH_MM.
					var now = DateTime.Now;
					_Config.DBNameMinusExtension = String.Format("RStoLDC_{0}_{1}_{2:0#}_{3:0#}_{4:0#}_{5:0#}",
						_ViewManager.CurrentFrameworkVersionInfo.JurisdictionNameNoSpaces,
						now.Year,
						now.Month,
						now.Day,
						now.Hour,
						now.Minute);

					var includedConfigs = _Config.Modules.Where(m => m.IsIncluded).ToList();
					// With exactly one module, that layer's display name is appended with its
					// spaces removed. A RALLANEX road export also gets "RALLANEX" added.
					if (includedConfigs.Count == 1)
					{
						_Config.DBNameMinusExtension += $"_{((MapLayer)_ViewManager.CurrentView.MapLayers[includedConfigs[0].LayerType]).DisplayName.Replace(" ", String.Empty)}";
						if ((includedConfigs[0].LayerType == RoadsoftLayerType.Road) && CollectionModeExtensions.IsRALLANEX(_Config.CollectionMode))
							_Config.DBNameMinusExtension += "RALLANEX";
					}
					// filePath must use the same base name and extension that ZipExport builds.
					// For mobile and cloud exports, ZipExport writes into this same tempPath, and
					// the upload reads the file back from filePath.
					var tempPath = CreateTempDirectoryForLDCImportsAndExports(LDCImportExportStep.ExportUpload);
					var filePath = Path.Combine(tempPath, _Config.DBNameMinusExtension);
					if (_Config.ExportToCloud)
						filePath += ".ldcCloud";
					else if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
						filePath += ".RSMobile";
					else
						filePath += ".ldcz";
					// The display name defaults to the base name without extension. For mobile and
					// cloud exports it is replaced by the input box result.
					var displayName = Path.GetFileNameWithoutExtension(filePath);

					if (CollectionModeExtensions.IsMobile(_Config.CollectionMode) || _Config.ExportToCloud)
					{
						// Stops the input box from accepting an empty display name and shows the
						// message instead.
						InputBoxValidatingHandler inputValidation = (args) =>
						{
							try
							{
								if (args.Text.IsNullOrEmpty())
								{
									args.Cancel = true;
									args.Message = "Display name must not be empty.";
								}
							}
							catch (Exception exception)
							{
								CommonUtils.DisplayException(exception);
							}
						};

						helper.SetMainStatus("Getting display name...");
						// The input box starts with the file name including its extension.
						// Cancelling disposes the progress helper, re-enables the controls (which
						// also clears _isBizzy) and ends the export with false.
						if (InputBoxForm.Show("Set Display Name",
							"Please set the display name for the file as it will appear in the cloud file storage.",
							Path.GetFileName(filePath),
							inputValidation,
							this,
							Point.Empty,
							out displayName,
							false)
							!= System.Windows.Forms.DialogResult.OK)
						{
							helper.Dispose();
							ToggleFormControlsEnabled(true);
							return false;
						}
					}

					// The async lambda runs synchronously on the calling thread until its first
					// await. So ExportData, with the annotation question and any other message
					// boxes it shows, runs on the UI thread before the upload starts.
					exportSuccess = ExportData();
					// CreateDatabase returns false without a message of its own, so a failure here
					// only gives the controls back to the user.
					if (!exportSuccess)
					{
						ToggleFormControlsEnabled(true);
					}
					else if (!_Config.ExportToLDCDirectly)
					{
						if (CollectionModeExtensions.IsMobile(_Config.CollectionMode) || _Config.ExportToCloud)
						{
							helper.SetMainStatus("Compressing export file...");
							// The zip is written into tempPath under the same name as filePath,
							// which is the file the upload below sends.
							ZipExport(tempPath);

							// Database statistics are read from the finished SQLite file and
							// serialized to an XML string with DataContractSerializer. The string
							// is attached as the "DatabaseStatistics" metadata entry of the
							// upload.
							var dbStatsVM = new VELVATEC.Roadsoft.Shared.DBStatisticsViewModel(_LiteConnectionInfo);
							dbStatsVM.Stats.DateString = now.ToString("MM/dd/yyyy hh:mm tt");
							dbStatsVM.Stats.DisplayName = displayName;
							string dbStatsString = null;
							using (var statsModelStream = new MemoryStream())
							{
								new System.Runtime.Serialization.DataContractSerializer(typeof(DALRINOR.Roadsoft.Shared.PCL.DBStatisticsModel)).WriteObject(statsModelStream, dbStatsVM.Stats);
								// The memory stream is rewound so the reader starts at the first
								// serialized byte, not at the end.
								statsModelStream.Seek(0, SeekOrigin.Begin);
								using (var streamReader = new StreamReader(statsModelStream, System.Text.Encoding.UTF8))
								{
									dbStatsString = streamReader.ReadToEnd();
								}
							}

							helper.SetMainStatus("Uploading to cloud...");
							var metadata = new Dictionary<string, string>();
							metadata.Add("DatabaseStatistics", dbStatsString);
							await UploadToContainer(filePath, metadata);
						}
						else
						{
							helper.SetMainStatus("Compressing export file...");
							// For a folder export, the zip is created directly in the chosen
							// folder, which is also remembered as a recent path.
							ZipExport(_Config.DBFinalPath);
							_UserSettings.AddRecentExportPath(_Config.DBFinalPath);
						}
					}

					// All closing work is marshalled to the UI thread. On success it reports the
					// destination, saves the user settings, and clears _isBizzy before Close so
					// FormClosing does not cancel it.
					this.DoOnUIThread(delegate()
						{
							helper.Dispose();
							if (exportSuccess)
							{
								if (_Config.ExportToLDCDirectly)
									MessageBox.Show(this, "Database created in: " + _Config.DBStagingPath, "DB Created", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								else if (_Config.ExportToCloud || CollectionModeExtensions.IsMobile(_Config.CollectionMode))
									MessageBox.Show(this, "Database successfully uploaded.", "DB Uploaded", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								else
									MessageBox.Show(this, "Export created in: " + _Config.DBFinalPath, "Export Created", MessageBoxButtons.OK, MessageBoxIcon.Warning);

								_UserSettings.Save();

								_isBizzy = false;
								Close();
							}
						}, false);
				}
				catch (Exception ex)
				{
					// Any exception from naming, database creation, zipping or upload ends here.
					// The progress helper is disposed and the controls are re-enabled before the
					// error is shown.
					this.DoOnUIThread(delegate()
						{
							helper.Dispose();
							ToggleFormControlsEnabled(true);
							CommonUtils.DisplayException(ex, this);
						}, false);
				}
				return exportSuccess;
			};
			// Disabling the controls also sets _isBizzy, so the window cannot be closed while the
			// export lambda runs.
			ToggleFormControlsEnabled(false);
			exportSuccess = await export();
		}
		private void ExportToLDCForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// This blocks every way of closing, including the title-bar close button, until
			// ToggleFormControlsEnabled(true) or the success path clears the flag.
			if (_isBizzy)
				e.Cancel = true;
		}
		private void ExportToLDCForm_Load(Object sender, EventArgs e)
		{
			// The path combo box is bound to the saved recent export folders. The user can also
			// type a new path into it.
			_PathComboBox.DataSource = _UserSettings.RecentExportPaths;

			_ToolTip.SetToolTip(_RadioButtonExportCloud, "Checking this option will export" + Environment.NewLine +
				"the data to the cloud." + Environment.NewLine + Environment.NewLine +
				"NOTE:  Must have a cloud key to use this option.");

			_ToolTip.SetToolTip(_RadioButtonExportToLDCPath, "Checking this option will export" + Environment.NewLine +
				"the data to the LDC Data folder." + Environment.NewLine + Environment.NewLine +
				"NOTE:  LDC must be installed" + Environment.NewLine +
				"to use this option.");

			_ToolTip.SetToolTip(_RadioButtonExportNormal, "Checking this option will export" + Environment.NewLine +
				"the data to a zip file in a specified" + Environment.NewLine +
				"folder.");

			// The LDC-folder option is usable only when the local LDC data folder exists on this
			// machine.
			_RadioButtonExportToLDCPath.Enabled = Directory.Exists(LDCDataLocalFolder);

			_LabelDataPathFolder.Text = RSToLDCFolder;

			// Only region frameworks show the county choice. Its list is filled with counties
			// whose ID is greater than zero.
			if (_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRegion)
			{
				_CountyTableLayoutPanel.Visible = true;
				PopulateCountyList();
			}

			// RALLANEX exports cannot go directly to the LDC folder and never include attached
			// documents.
			if (CollectionModeExtensions.IsRALLANEX(_Config.CollectionMode))
			{
				_RadioButtonExportToLDCPath.Enabled = false;
				_IncludeFilesCheckBox.Checked = false;
				_IncludeFilesCheckBox.Enabled = false;
			}

			// Mobile mode turns the Export button into an Upload button with matching icons.
			// ToggleFormControlsVisible then hides the destination controls.
			if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
			{
				_ExportButton.Text = "Upload";
				this.Icon = Properties.Resources.UploadForMobile_32x32;
				_ExportButton.Image = Properties.Resources.UploadForMobile_16x16;
			}

			ToggleFormControlsVisible();
		}
		private void _RadioButtonExportCloud_CheckedChanged(object sender, EventArgs e)
		{
			// The three destination radio buttons share the main layout panel, so they are
			// mutually exclusive. Choosing another one unchecks this button and sets ExportToCloud
			// back to false.
			_Config.ExportToCloud = _RadioButtonExportCloud.Checked;
		}
		private void _RadioButtonExportNormal_CheckedChanged(object sender, EventArgs e)
		{
			_TableLayoutPanelExportPath.Visible = _RadioButtonExportNormal.Checked;
		}
		private void _RadioButtonExportToLDCPath_CheckedChanged(object sender, EventArgs e)
		{
			_TableLayoutPanelDataFolderPath.Visible = _RadioButtonExportToLDCPath.Checked;
			// Showing the target-folder label and setting ExportToLDCDirectly together keeps the
			// display in step with where CreateDatabase will write.
			_Config.ExportToLDCDirectly = _RadioButtonExportToLDCPath.Checked;
		}
		/// <summary>
		/// Handles the "Open … Filter Builder..." link row, whose Tag holds its module
		/// configuration. A filter saved in the builder becomes the module's FilterID and
		/// FilterName, and IsFiltered is left as it is.
		/// </summary>
		private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs args)
		{
			try
			{
				if (args.PropertyEnum.Property?.Tag is DataCollectModuleConfiguration)
				{
					short filterID = 0;
					var filterName = String.Empty;
					var modConfig = (DataCollectModuleConfiguration)args.PropertyEnum.Property.Tag;
					if (!FilterBuilderForm.GetFilterIDAndName(_ViewManager.CurrentView.MapLayers[modConfig.LayerType], out filterID, out filterName))
						return;
					modConfig.FilterID = filterID;
					modConfig.FilterName = filterName;
				}
			}
			catch (Exception exception)
			{
				CommonUtils.DisplayException(exception);
			}
		}
		/// <summary>
		/// Clicking the button on a module's Export Network row opens the saved-filter list.
		/// Choosing a filter replaces the module's FilterID and FilterName; cancelling leaves them
		/// unchanged.
		/// </summary>
		private void _SmartPropertyGrid_PropertyButtonClicked(object sender, VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs args)
		{
			try
			{
				if (args.PropertyEnum.Property.Value?.TargetInstance is DataCollectModuleConfiguration && args.PropertyEnum.Property.Name == "FilterName")
				{
					short filterID;
					string filterName;
					var modConfig = (DataCollectModuleConfiguration)args.PropertyEnum.Property.Value.TargetInstance;
					if (FilterListForm.GetFilterIDAndName(_ViewManager.CurrentView.MapLayers[modConfig.LayerType].FilterBuilder, out filterID, out filterName))
					{
						modConfig.FilterID = filterID;
						modConfig.FilterName = filterName;
					}
				}
			}
			catch (Exception exception)
			{
				CommonUtils.DisplayException(exception);
			}
		}
		/// <summary>
		/// Builds the SQLite database in a fixed order: the file, then common tables, shared
		/// lookups, optional history and annotations, each included module, entity-mirror modules
		/// with network tables, layer defaults and documents, the specs table, and finally the
		/// common views. Any step returning false stops with false, and any exception is rethrown
		/// as CoreLDCException.
		/// </summary>
		private bool CreateDatabase()
		{
			try
			{
				var countyName = String.Empty;
				var countyID = 0;
				// The county ID and name are only filled when the export is not for the whole
				// region. Otherwise 0 and an empty name are passed.
				if (_Config.EntireRegion == false)
				{
					countyName = _Config.County.Description;
					countyID = _Config.County.ID;
				}

				if (!LDCUtils.CreateLDCDatabase(
					_Config.DBNameMinusExtension,
					CoreUtils.GlobalUserInfo.ConnectionInfo,
					_ViewManager.CurrentFrameworkVersionInfo,
					_Config.ExportToLDCDirectly,
					_Config.CollectionMode,
					_Config.EntireRegion,
					countyID,
					countyName,
					CollectionModeExtensions.IsMobile(_Config.CollectionMode),
					overwriteExisting: false,
					connectionInfo: out _LiteConnectionInfo))
					return false;
				// The database file is the base name plus ".ldcdb". A direct LDC-folder export
				// adds ".new" to give "base.ldcdb.new".
				_Config.DBName = _Config.DBNameMinusExtension + ".ldcdb";
				if (_Config.ExportToLDCDirectly)
				{
					_Config.DBStagingPath = RSToLDCFolder;
					_Config.DBName += ".new";
				}
				else
				{
					// Non-direct exports are staged in a temporary folder. Later, ZipExport
					// compresses the whole folder, including any document subfolder.
					_Config.DBStagingPath = CreateTempDirectoryForLDCImportsAndExports(LDCImportExportStep.Export);
					if (CollectionModeExtensions.IsRALLANEX(_Config.CollectionMode))
						_Config.RALLANEXStagingPath = CreateTempDirectoryForLDCImportsAndExports(LDCImportExportStep.ExportRALLANEX);
				}

				LDCUtils.CreateCommonTables(_LiteConnectionInfo);

				if (!IncludeSharedTables())
					return false;

				// Change history is only copied when the check box is ticked, and mobile mode
				// always clears that check box.
				if (_ExportFWChangeHistory.Checked)
					LDCUtils.PopulateFWChangeTable(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo);

				//Only add map annotations if it is not for RALLANEX since PMIS does not support map annotations.
				if (!CollectionModeExtensions.IsRALLANEX(_Config.CollectionMode))
				{
					// This question appears in the middle of database creation for every export
					// that is not RALLANEX.
					var includeAnnotationsResult = MessageBox.Show("Do you want to include existing map annotations in your LDC export?",
						"Export to LDC",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);

					if (includeAnnotationsResult == DialogResult.Yes)
					{
						if (!LDCUtils.PopulateMapAnnotationData(
							_LiteConnectionInfo,
							CoreUtils.GlobalUserInfo.ConnectionInfo,
							CollectionModeExtensions.IsMobile(_Config.CollectionMode)))
							return false;
					}
				}

				//Add modules
				var addedModules = new List<RoadsoftModuleType>();

				//Road Module
				if (_Config.Road.IsIncluded)
				{
					// Each module follows the same pattern: create its tables, create its views,
					// copy its data, then record it in addedModules, which PopulateLayerDefaults
					// reads later.
					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.Road);

					LDCUtils.CreateModuleDBViews(_LiteConnectionInfo, RoadsoftModuleType.Road);

					var success = PopulateRoad(CollectionModeExtensions.IsMobile(_Config.CollectionMode));
					if (!success)
						return false;

					addedModules.Add(RoadsoftModuleType.Road);
				}

				//Sign Module
				if (_Config.Sign.IsIncluded)
				{
					// For mobile exports, coordinates are written into the SQL Server point table
					// before the sign data is copied, so the copied rows carry them.
					if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
						PopulateLatLongForNonGPSPoints("Sign", "SIGN_Support", "user_Y", "user_X");

					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.Sign);

					LDCUtils.CreateModuleDBViews(_LiteConnectionInfo, RoadsoftModuleType.Sign);

					var success = PopulateSign();
					if (!success)
						return false;

					// Sign indexes are created only after the rows are inserted.
					LDCUtils.CreateModuleDBIndexes(_LiteConnectionInfo, RoadsoftModuleType.Sign);

					addedModules.Add(RoadsoftModuleType.Sign);
				}

				//Culvert Module
				if (_Config.Culvert.IsIncluded)
				{
					// Culvert points get the same coordinate step as signs before their tables are
					// created.
					if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
						PopulateLatLongForNonGPSPoints("Culvert", "Culvert", "Longitude", "Latitude");

					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.Culvert);

					LDCUtils.CreateModuleDBViews(_LiteConnectionInfo, RoadsoftModuleType.Culvert);

					var success = PopulateCulvert(CollectionModeExtensions.IsMobile(_Config.CollectionMode));
					if (!success)
						return false;

					addedModules.Add(RoadsoftModuleType.Culvert);
				}

				//Guardrail Module
				if (_Config.Guardrail.IsIncluded)
				{
					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.Guardrail);

					LDCUtils.CreateModuleDBViews(_LiteConnectionInfo, RoadsoftModuleType.Guardrail);

					var success = PopulateGrail();
					if (!success)
						return false;

					addedModules.Add(RoadsoftModuleType.Guardrail);
				}

				//Driveway Module
				if (_Config.Driveway.IsIncluded)
				{
					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.Driveway);

					LDCUtils.CreateModuleDBViews(_LiteConnectionInfo, RoadsoftModuleType.Driveway);

					var success = PopulateDriveway();
					if (!success)
						return false;

					addedModules.Add(RoadsoftModuleType.Driveway);
				}

				//Linear Pavement Mark Module
				if (_Config.LinearPavementMark.IsIncluded)
				{
					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.LinearPavementMarking);

					LDCUtils.CreateModuleDBViews(_LiteConnectionInfo, RoadsoftModuleType.LinearPavementMarking);

					var success = PopulateLinearMark();
					if (!success)
						return false;

					addedModules.Add(RoadsoftModuleType.LinearPavementMarking);
				}

				// Point Pavement Mark Module
				if (_Config.PointPavementMark.IsIncluded)
				{
					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.PointPavementMarking);

					LDCUtils.CreateModuleDBViews(_LiteConnectionInfo, RoadsoftModuleType.PointPavementMarking);

					var success = PopulatePointMark();
					if (!success)
						return false;

					addedModules.Add(RoadsoftModuleType.PointPavementMarking);
				}

				//URCI Module
				if (_Config.URCI.IsIncluded)
				{
					// URCI samples get tables only, with no views, and URCI is not added to
					// addedModules.
					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.URCISample);

					var success = PopulateURCI();
					if (!success)
						return false;
				}

				//sidewalk module
				if (_Config.Sidewalk.IsIncluded)
				{
					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.Sidewalk);

					LDCUtils.CreateModuleDBViews(_LiteConnectionInfo, RoadsoftModuleType.Sidewalk);

					var success = PopulateSidewalk();
					if (!success)
						return false;

					addedModules.Add(RoadsoftModuleType.Sidewalk);
				}

				//Traffic Count Module
				if (_Config.TrafficCount.IsIncluded)
				{
					LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, RoadsoftModuleType.TrafficCount);

					LDCUtils.CreateModuleDBViews(_LiteConnectionInfo, RoadsoftModuleType.TrafficCount);

					var success = PopulateTrafficCount();
					if (!success)
						return false;

					addedModules.Add(RoadsoftModuleType.TrafficCount);
				}

				//Any Entity Mirrored Modules
				var networkTablesNeeded = false;
				// Entity-mirror modules are found through their layer type, not through a
				// dedicated config property. Each one that is included is added through the
				// reflective IncludeEntityMirrorModule.
				foreach (var config in _Config.Modules.Where(mod => mod.LayerType.IsEntityMirrorModule && mod.IsIncluded))
				{
					var modType = config.LayerType.GetModule();
					if (!IncludeEntityMirrorModule(modType, config))
						return false;

					addedModules.Add(modType);
					networkTablesNeeded = true;
				}

				//if any entity mirrored modules are needed, we need the network tables as well
				if (networkTablesNeeded)
					if (!IncludeNetworkTables())
						return false;

				//Populate layer defaults
				if (_Config.Modules.Any(con => con.IsIncluded))
				{
					// Attached documents are included only for non-mobile, non-RALLANEX exports. They
					// are placed in a folder named after the database inside the staging path, so
					// they end up in the zip.
					if ((_Config.CollectionMode == VELVATEC.Roadsoft.Shared.LDCUtils.MobileCollectionMode.Off) && _IncludeFilesCheckBox.Checked)
					{
						// The documents folder is named after the database and sits inside the
						// staging path, so the zip picks it up.
						if (!System.IO.Directory.Exists($@"{_Config.DBStagingPath}\{_Config.DBNameMinusExtension}"))
							System.IO.Directory.CreateDirectory($@"{_Config.DBStagingPath}\{_Config.DBNameMinusExtension}");
						LDCUtils.PopulateDocAssetStoreTable(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, $@"{_Config.DBStagingPath}\{_Config.DBNameMinusExtension}", "DefaultEndpointsProtocol=https;AccountName=<storage-account-name>;AccountKey=<storage-account-key>", AzureStorageDocsHelper.DocCloudKey);
					}

					// Layer defaults are written only for the module types collected in
					// addedModules.
					LDCUtils.PopulateLayerDefaults(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, addedModules);
				}

				//Populate RoadsoftSpecs Table
				var hasNetworkOptions = _Config.Road.IsIncluded || _Config.Modules.Any(mod => mod.IsFiltered);

				// hasNetworkOptions is true when the road module is included or any module is
				// filtered. The SQL Server connection info is cast to SqlServerConnectionInfo, so
				// this step needs a SQL Server connection.
				LDCUtils.PopulateRoadsoftSpecsTable(
					_LiteConnectionInfo,
					CoreUtils.GlobalUserInfo.ConnectionInfo,
					hasNetworkOptions,
					((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Server,
					((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Database,
					((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Password,
					CoreUtils.GlobalUserInfo.UserName,
					CoreUtils.GlobalUserInfo.Password);

				// Common views are created last, once all module tables they may refer to exist.
				LDCUtils.CreateCommonViews(_LiteConnectionInfo);
			}
			catch (Exception ex)
			{
				// The wrapped exception reaches the export lambda's catch, which shows it and
				// re-enables the form.
				throw new CoreLDCException("An exception occurred while creating the LDC Database file.", ex);
			}
			return true;
		}
		/// <summary>
		/// Keeps a progress window open for the whole database build, and passes on
		/// CreateDatabase's result.
		/// </summary>
		private bool ExportData()
		{
			using (new ProgressHelper("Creating database for Data Collection...", this))
			{
				if (!CreateDatabase())
					return false;
			}
			return true;
		}
		/// <summary>
		/// The generic overload is matched only by name and by having three parameters. It must
		/// therefore stay the only three-parameter IncludeEntityMirrorModule, or First may pick the
		/// wrong method.
		/// </summary>
		private bool IncludeEntityMirrorModule(RoadsoftModuleType modType, DataCollectModuleConfiguration config)
		{
			// I'm having to use reflection just to get a hold of the dynamic Entity type, so that
			//	I can do dynamic things with it. The fact that I am pulling it out of an abstract class
			// doesn't make this any easier
			var mapLayer = (EntityMirrorMapLayer)_ViewManager.CurrentView.MapLayers[config.LayerType];
			// The method is closed over the layer's RoadsoftShapeDBSetType. An exception from
			// inside it arrives wrapped by Invoke and is then wrapped again by CreateDatabase.
			return (bool)(this.GetType().GetRuntimeMethods().First(me => (me.Name == "IncludeEntityMirrorModule") && (me.GetParameters().Length == 3))
				.MakeGenericMethod(mapLayer.RoadsoftShapeDBSetType).Invoke(this, new object[] { modType, config, mapLayer }));
		}
		private bool IncludeEntityMirrorModule<T>(RoadsoftModuleType modType, DataCollectModuleConfiguration config, EntityMirrorMapLayer<T> mapLayer) where T : class, IMirrorableShapeEntity, new()
		{
			// The table scripts come from the layer's own LDC export definition, so each mirrored
			// module brings its own schema.
			var exportTables = mapLayer.RoadsoftShapeDBSet.LDCExport.CreateTableScripts;
			LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, exportTables);
			var success = PopulateEntityMirrorModule(modType, config, mapLayer);
			if (!success)
				return false;
			return true;
		}
		private bool IncludeNetworkTables()
		{
			// Point reference and network tables are created and filled once, after every
			// entity-mirror module has been added.
			var networkTables = LDCExportTables.CreateExportTables(true, SharedDAL.OM.Network.PointReference, SharedDAL.OM.Network.RoadsoftNetwork);
			var exportTables = networkTables.CreateTableScripts;
			LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, exportTables);
			var success = PopulateNetworkTables(networkTables);
			if (!success)
				return false;
			return true;
		}
		private bool IncludeSharedTables()
		{
			// Three lookup tables (work order priority, work order status and length unit) go into
			// every export, whichever modules are chosen.
			var networkTables = LDCExportTables.CreateExportTables(true, new IDBSet[] {
				new DBSet<WorkOrderPriorityLookupValue>(SharedDAL.OM.Network.ConnectionProvider, SharedDAL.OM.Network.ConnectionProvider.LanguageService)
				, new DBSet<WorkOrderStatusLookupValue>(SharedDAL.OM.Network.ConnectionProvider, SharedDAL.OM.Network.ConnectionProvider.LanguageService)
				, new DBSet<LengthUnitLookupValue>(SharedDAL.OM.Network.ConnectionProvider, SharedDAL.OM.Network.ConnectionProvider.LanguageService) });
			var exportTables = networkTables.CreateTableScripts;
			LDCUtils.CreateModuleDBTables(_LiteConnectionInfo, exportTables);
			var success = PopulateNetworkTables(networkTables);
			if (!success)
				return false;
			return true;
		}
		private void LoadSmartPropertyGrid()
		{
			// The module list and root caption depend on CollectionMode. Off lists every module on
			// the current map that the LDC supports. RALLANEX lists only the road network. Mobile
			// lists modules that are both on the map and available for mobile.
			_STFU = true;
			VisualHint.SmartPropertyGrid.PropertyEnumerator exportRootEnum = null;
			System.Collections.Generic.IEnumerable<DataCollectModuleConfiguration> moduleConfigs = null;
			if (_Config.CollectionMode == VELVATEC.Roadsoft.Shared.LDCUtils.MobileCollectionMode.Off)
			{
				exportRootEnum = _SmartPropertyGrid.AppendRootCategory(0, "Choose Data Type(s) for LDC Data Collection");
				// Entity-mirror layers appear only if their shape layer reports IsLDCSupported.
				// Other layers only need to be present in the current view's map layers.
				moduleConfigs = _Config.Modules.Where(mod => { return _ViewManager.CurrentView.MapLayers.Contains(mod.LayerType) && (!mod.LayerType.IsEntityMirrorModule || ((EntityMirrorMapLayer)_ViewManager.CurrentView.MapLayers[mod.LayerType]).DBSet.ShapeLayer.IsLDCSupported); });
			}
			if (CollectionModeExtensions.IsRALLANEX(_Config.CollectionMode))
			{
				if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
				{
					exportRootEnum = _SmartPropertyGrid.AppendRootCategory(0, "Choose Road Network for RALLANEX Mobile Data Collection");
					moduleConfigs = _Config.Modules.Where(mod => { return mod.LayerType == RoadsoftLayerType.Road; });
				}
				else
				{
					exportRootEnum = _SmartPropertyGrid.AppendRootCategory(0, "Choose Road Network for RALLANEX LDC Data Collection");
					moduleConfigs = _Config.Modules.Where(mod => { return mod.LayerType == RoadsoftLayerType.Road; });
				}
			}
			else if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
			{
				// Mobile mode adds a disabled "Supported Platforms" row under the root, for
				// information only.
				exportRootEnum = _SmartPropertyGrid.AppendRootCategory(0, "Mobile Data Collection");

				// added property for supported platforms
				var supportedPlatformsPropEnum = _SmartPropertyGrid.AppendManagedProperty(exportRootEnum, 0,
					"Supported Platforms", typeof(string), "Android & iOS", "");
				_SmartPropertyGrid.EnableProperty(supportedPlatformsPropEnum, false);

				moduleConfigs = _Config.Modules.Where(mod =>
				{
					var mobileAvailable = mod.IsMobileAvailable;
					if (_ViewManager.CurrentView.MapLayers.Contains(mod.LayerType) &&
						(mobileAvailable))
						return true;
					return false;
				});
			}

			foreach (var config in moduleConfigs)
			{
				AppendExportConfiguration(exportRootEnum, config);
			}
			
			_STFU = false;
		}
		/// <summary>
		/// Adds one module's rows. The root row is bound to IsIncludedString, can be switched on
		/// and off by the user, and starts disabled, which the PropertyEnabled handler reads as
		/// "not included". Filterable modules get an Export Network row and a filter-builder link;
		/// the others get a read-only "Full Export" note.
		/// </summary>
		private void AppendExportConfiguration(VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum, DataCollectModuleConfiguration modConfig)
		{
			var configRootEnum = _SmartPropertyGrid.AppendProperty(rootEnum, modConfig.LayerType.ID, ((MapLayer)_ViewManager.CurrentView.MapLayers[modConfig.LayerType]).DisplayName, modConfig, "IsIncludedString");
			_SmartPropertyGrid.SetManuallyDisabled(configRootEnum, true);
			_SmartPropertyGrid.EnableProperty(configRootEnum, false);

			if (modConfig.AllowsFilter)
			{
				var exportFilterPropEnum = _SmartPropertyGrid.AppendProperty(configRootEnum, modConfig.LayerType.ID, "Export Network", modConfig, "FilterName");
				// The button feel makes the Export Network row raise PropertyButtonClicked, which
				// opens the saved-filter list.
				exportFilterPropEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
				_SmartPropertyGrid.SetManuallyDisabled(exportFilterPropEnum, true);
				_SmartPropertyGrid.EnableProperty(exportFilterPropEnum, false);
				var changeFilterPropEnum = exportFilterPropEnum;
				// Keeps the Export Network row's enabled state in step whenever IsFiltered changes
				// on the configuration, including changes made by the grid handler.
				modConfig.PropertyChanged += (object obj, System.ComponentModel.PropertyChangedEventArgs args) =>
					{
						if (args.PropertyName == "IsFiltered")
							_SmartPropertyGrid.EnableProperty(changeFilterPropEnum, modConfig.IsFiltered);
					};
				_SmartPropertyGrid.ExpandProperty(exportFilterPropEnum, false);

				var filterBuilderLinkPropEnum = _SmartPropertyGrid.AppendHyperLinkProperty(configRootEnum, modConfig.LayerType.ID, "Open " + modConfig.LayerType.Description + " Filter Builder...", "");
				// The link row carries its module configuration in Tag, which is how the hyperlink
				// handler finds which module to filter.
				filterBuilderLinkPropEnum.Property.Tag = modConfig;
				_SmartPropertyGrid.ExpandProperty(filterBuilderLinkPropEnum, false);
			}
			else
			{
				var fullExportPropEnum = _SmartPropertyGrid.AppendManagedProperty(configRootEnum, (int)DataTypes.LinearPavementMarkNetwork, "Full Export", typeof(String), "Only Full Export Is Available", "");
				fullExportPropEnum.Property.Value.ReadOnly = true;
				_SmartPropertyGrid.EnableProperty(fullExportPropEnum, false);
			}
		}
		private void PopulateCountyList()
		{
			_CountyComboBox.Items.Clear();
			_CountyComboBox.DisplayMember = "Description";
			_CountyComboBox.ValueMember = "ID";
			foreach (var countyTypeValue in CountyLookupValue.GetCounties())
			{
				// Entries with an ID of zero or less are left out of the county list.
				if (countyTypeValue.ID > 0)
					_CountyComboBox.Items.Add(countyTypeValue);
			}
		}
		/// <summary>
		/// The populate methods share a pattern: open a dedicated SqlConnection; when the module is
		/// filtered, create the filter temp table on that same connection; then let LDCUtils copy
		/// rows and shapes into the SQLite database. A false result is passed back, and exceptions
		/// become CoreLDCException with the module's name.
		/// </summary>
		private bool PopulateCulvert(bool isForMobile)
		{
			try
			{
				using (new ProgressHelper("Populating Culvert Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						// The temp table has to be created on the connection that is passed to
						// LDCUtils, so the filtered copy can read it.
						if (_Config.Culvert.IsFiltered)
							_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Culvert].FilterBuilder.CreateFilterTempTable(conn, _Config.Culvert.FilterID);

						if (!LDCUtils.PopulateCulvertTablesAndShapes(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, conn, _Config.Culvert.IsFiltered, isForMobile))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Culvert Data.", ex);
			}
			return true;
		}
		private bool PopulateDriveway()
		{
			try
			{
				using (new ProgressHelper("Populating Driveway Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();

						if (_Config.Driveway.IsFiltered)
							_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Driveway].FilterBuilder.CreateFilterTempTable(conn, _Config.Driveway.FilterID);

						if (!LDCUtils.PopulateDrivewayTablesAndShapes(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, conn, _Config.Driveway.IsFiltered))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Driveway Data.", ex);
			}
			return true;
		}
		/// <summary>
		/// Same pattern as the module-specific methods, but the filter ID, layer type and shape DB
		/// set all come from the configuration and map layer passed in.
		/// </summary>
		private bool PopulateEntityMirrorModule<T>(RoadsoftModuleType modType, DataCollectModuleConfiguration config, EntityMirrorMapLayer<T> mapLayer) where T : class, IMirrorableShapeEntity, new()
		{
			try
			{
				using (new ProgressHelper("Populating " + modType.Name + " Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();

						if (config.IsFiltered)
							_ViewManager.CurrentView.MapLayers[config.LayerType].FilterBuilder.CreateFilterTempTable(conn, config.FilterID);

						var connInfo = CoreUtils.GlobalUserInfo.ConnectionInfo;
						var isForMobile = CollectionModeExtensions.IsMobile(_Config.CollectionMode);
						if (!LDCUtils.PopulateEntityMirrorTablesAndShapes<T>(mapLayer.RoadsoftShapeDBSet, _LiteConnectionInfo, connInfo, conn, config.IsFiltered, isForMobile, config.LayerType))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating " + modType.Name + " Data.", ex);
			}
			return true;
		}
		/// <summary>
		/// Copies the given export tables using the mobile flag, with no filter step.
		/// </summary>
		private bool PopulateNetworkTables(LDCExportTables exportTables)
		{
			try
			{
				using (new ProgressHelper("Populating Network Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						var connInfo = CoreUtils.GlobalUserInfo.ConnectionInfo;
						var isForMobile = CollectionModeExtensions.IsMobile(_Config.CollectionMode);
						if (!LDCUtils.PopulateNetworkTables(_LiteConnectionInfo, exportTables, connInfo, conn, isForMobile))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Network Data.", ex);
			}
			return true;
		}
		private bool PopulateGrail()
		{
			try
			{
				using (new ProgressHelper("Populating Guardrail Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();

						if (_Config.Guardrail.IsFiltered)
							_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Guardrail].FilterBuilder.CreateFilterTempTable(conn, _Config.Guardrail.FilterID);

						if (!LDCUtils.PopulateGrailTablesAndShapes(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, conn, _Config.Guardrail.IsFiltered, CollectionModeExtensions.IsMobile(_Config.CollectionMode)))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Guardrail Data.", ex);
			}
			return true;
		}
		/// <summary>
		/// Generates coordinates for point features without GPS. A stored procedure builds a
		/// temporary shape table from the layer, and then each shape's first point is projected and
		/// written back as latitude and longitude into the named table.
		/// </summary>
		private bool PopulateLatLongForNonGPSPoints(string mapLayerName, string tableName, string xcolLong, string ycolLat, bool liteConnection = false)
		{
			// The temporary table name is "TTK_", the upper-cased layer name, "_" and the UTC file
			// time. For "Culvert" that is 12 characters plus about 18 digits, well under the
			// 44-character limit that the truncation enforces.
			var tatukMapName = "TTK_" + mapLayerName.ToUpper() + "_" + DateTime.Now.ToFileTimeUtc().ToString();
			tatukMapName = tatukMapName.Replace('-', '_');
			if (tatukMapName.Length > 44)
				tatukMapName = tatukMapName.Substring(0, 44);

			try
			{
				using (new DALRINOR.Common.WinForms.ProgressHelper("Generating X and Y data from shapes for layer: " + mapLayerName))
				{
					// Any leftover table with this name is dropped first. The finally block drops
					// it again whether generation succeeds or fails.
					VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables",
					new object[] { "@ShapeTableName", tatukMapName });

					// The procedure name is built from the layer name without spaces, so "Culvert"
					// calls UTIL_GenerateNonGPSLayer_Culvert.
					var procName = "UTIL_GenerateNonGPSLayer_" + mapLayerName.Replace(" ", "");
					VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, procName,
						new object[] { "@tatukName", tatukMapName });

					SqlMapLayer tatukLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, tatukMapName);
					using (var scratchMap = new ScratchMap())
					{
						var projNum = 0;
						// The framework projection is applied as an EPSG code only when it parses
						// as an integer. Otherwise the scratch viewer keeps its own coordinate
						// system.
						if (int.TryParse(_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection, out projNum))
							scratchMap.Viewer.SetCSByEPSG(projNum);
						tatukLayer.AddLayerToViewer(scratchMap.Viewer);

						var tatukVector = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)tatukLayer;
						var destCS = _ViewManager.Viewer.CS;
						var shp = tatukVector.FindFirst(LorlaRel.RENNORIX.DRAROVEL_Utils.GisWholeWorld());
						while (shp != null)
						{
							var shapeID = System.Convert.ToInt32(shp.GetField("ID"));
							// The code treats ToWGS output as radians and converts with 180/π. For
							// example, 0.7854 rad becomes about 45.0 degrees.
							var ptWGS84 = destCS.ToWGS(shp.GetPoint(0, 0));
							var rad2Dec = 180.0 / Math.PI;
							var lon = ptWGS84.X * rad2Dec;
							var lat = ptWGS84.Y * rad2Dec;

							IDBConnectionProvider connInfo = CoreUtils.GlobalUserInfo.ConnectionInfo;
							// Without liteConnection, the UPDATE goes to the SQL Server table.
							// Both calls in CreateDatabase use that default.
							if (liteConnection)
								connInfo = _LiteConnectionInfo;
                            // Table and column names are joined into the SQL text, while the ID
                            // and the coordinate values are passed as parameters.
                            Inline.ExecuteNonQuery(connInfo, @"UPDATE " + tableName + @"
                          SET " + ycolLat + @"=@Latitude,
                              " + xcolLong + @"=@Longitude
                          WHERE ID=@ID",
							new object[] { "@ID", shapeID, "@Longitude", lon, "@Latitude", lat });

							shp = tatukVector.FindNext();
						}
					}
				}
			}
			catch (Exception e)
			{
				throw new VELVATEC.Roadsoft.Shared.RSSharedException("An exception occurred while generating X and Y data.", e);
			}
			finally
			{
				VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables",
					new object[] { "@ShapeTableName", tatukMapName });
			}
			return true;
		}
		/// <summary>
		/// Creates FWSeg_GPS in the SQLite database. For every vertex of every framework segment it
		/// stores latitude, longitude and a milepoint interpolated between the segment's begin and
		/// end mileposts. Errors are shown to the user, not thrown.
		/// </summary>
		private void PopulateLatLongFWSegForAddingPointFeatures()
		{
			BuiltinMapLayer tatukLayer = null;
			using (new DALRINOR.Common.WinForms.ProgressHelper("Generating X and Y data from shapes for layer: Framework Segments"))
			{
				try
				{
					//add table to SQLite
					string createTableScript = @"CREATE TABLE FWSeg_GPS (FWSegID INTEGER, Latitude FLOAT, Longitude FLOAT, Milepoint NUMERIC(6,3))";
					Inline.ExecuteNonQuery(_LiteConnectionInfo, createTableScript);

					//create holder table and populate
					var tableList = new System.Data.DataTable();
					tableList.Columns.Add(new System.Data.DataColumn("FWSegID", typeof(Int32)));
					tableList.Columns.Add(new System.Data.DataColumn("Latitude", typeof(Double)));
					tableList.Columns.Add(new System.Data.DataColumn("Longitude", typeof(Double)));

					tatukLayer = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);

					//Load all segs into a temp table
					tatukLayer.AddLayerToViewer(_ViewManager.Viewer);
					var destCS = _ViewManager.Viewer.CS;

					LorlaRel.RENNORIX.DRAROVEL_LayerVector fwSegLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)tatukLayer.DRAROVELLayer;
					LorlaRel.RENNORIX.DRAROVEL_ShapeArc shp = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)fwSegLayer.FindFirst(LorlaRel.RENNORIX.DRAROVEL_Utils.GisWholeWorld());
					var fwSegForStartAndEndMP = FrameworkSegment.Retrieve();

					decimal bmp;
					decimal emp;
					var dec = 0M;
					var lat = 0D;
					var lon = 0D;
					var fwID = 0;
					// The sample record only fixes the anonymous type so a typed list can be made.
					// The list is cleared at once, so it starts empty.
					var fwRecord = new { FWSegID = fwID, Milepoint = dec, Latitude = lat, Longitude = lon };
					var records = new[] { fwRecord }.ToList();
					records.Clear();

					while (shp != null)
					{
						fwID = System.Convert.ToInt32(shp.GetField("ID"));
						int partIndex = -1;
						int maxIndex = shp.GetNumPoints() - 1;
						// First throws when a shape's ID has no matching FrameworkSegment row. The
						// catch below then shows the error and nothing is inserted.
						var seg = fwSegForStartAndEndMP.First(fw => fw.FWSegID == fwID);
						bmp = seg.BMP;
						emp = seg.EMP;
						while (partIndex <= maxIndex)
						{
							var ptBeforeProj = shp.GetPoint(0, partIndex);
							LorlaRel.RENNORIX.DRAROVEL_Point ptWGS84 = destCS.ToWGS(shp.GetPoint(0, partIndex));
							var rad2Dec = 180.0 / Math.PI;
							lon = ptWGS84.X * rad2Dec;
							lat = ptWGS84.Y * rad2Dec;
							int inParts, part;
							inParts = part = 0;
							double pt_x = 0;
							var distFromBegin = shp.GetDistanceOnLine(ptBeforeProj, ref inParts, ref part, ref pt_x);
							// The milepoint is interpolated linearly along the arc. With BMP
							// 1.000, EMP 2.000, length 500 and distance 125, the result is 1 + 125
							// × 1 / 500 = 1.25.
							dec = bmp + ((decimal)distFromBegin) * (emp - bmp) / (decimal)shp.Length();

							records.Add(new { FWSegID = fwID, Milepoint = dec, Latitude = lat, Longitude = lon });
							partIndex++;
						}
						shp = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)fwSegLayer.FindNext();
					}
					// On success the layer is removed from the map and disposed here. The finally
					// block only handles the error path, because the field is set to null.
					tatukLayer.RemoveLayerFromMap();
					tatukLayer.Dispose();
					tatukLayer = null;

					// All rows are inserted over one open SQLite connection instead of opening one
					// for each record.
					using (var liteConn = _LiteConnectionInfo.CreateConnection())
					{
						liteConn.Open();
						var insertScript = @"INSERT INTO FWSeg_GPS (FWSegID, Latitude, Longitude, Milepoint) VALUES(@FWSegID, @Lat, @Long, @Milepoint)";
						foreach (var rec in records)
						{
							Inline.ExecuteNonQuery(liteConn, insertScript,
								"@FWSegID", rec.FWSegID,
								"@Lat", rec.Latitude,
								"@Long", rec.Longitude,
								"@Milepoint", rec.Milepoint);
						}
						liteConn.Close();
					}
				}
				catch (Exception ex)
				{
					CommonUtils.DisplayException(ex);
				}
				finally
				{
					if (tatukLayer != null)
					{
						tatukLayer.RemoveLayerFromMap();
						tatukLayer.Dispose();
						tatukLayer = null;
					}
				}
			}
		}
		private bool PopulateRoad(bool isForMobile)
		{
			try
			{
				using (new ProgressHelper("Populating Road Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();

						// Unlike the other modules, the road filter temp table is created every
						// time, using Road.FilterID without checking IsFiltered.
						_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road].FilterBuilder.CreateFilterTempTable(conn, _Config.Road.FilterID);

						if (!LDCUtils.PopulateRoadTablesAndShapes(
							_LiteConnectionInfo,
							CoreUtils.GlobalUserInfo.ConnectionInfo,
							_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection,
							isForMobile,
							conn))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Road Data.", ex);
			}
			return true;
		}
		private bool PopulateSign()
		{
			try
			{
				using (new ProgressHelper("Populating Sign Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						if (_Config.Sign.IsFiltered)
							_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Sign].FilterBuilder.CreateFilterTempTable(conn, _Config.Sign.FilterID);

						if (!LDCUtils.PopulateSignTablesAndShapes(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, conn, _Config.Sign.IsFiltered, CollectionModeExtensions.IsMobile(_Config.CollectionMode)))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Sign Data.", ex);
			}
			return true;
		}
		private bool PopulateSidewalk()
		{
			try
			{
				using (new ProgressHelper("Populating Sidewalk Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						if (_Config.Sidewalk.IsFiltered)
							_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Sidewalk].FilterBuilder.CreateFilterTempTable(conn, _Config.Sidewalk.FilterID);

						if (!LDCUtils.PopulateSidewalkTablesAndShapes(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, conn, _Config.Sidewalk.IsFiltered, CollectionModeExtensions.IsMobile(_Config.CollectionMode)))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Sidewalk Data.", ex);
			}
			return true;
		}
		private bool PopulateLinearMark()
		{
			try
			{
				using (new ProgressHelper("Populating Linear Pavement Mark Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();

						// Linear pavement marks are always copied unfiltered, with false for the
						// filter flag.
						if (!LDCUtils.PopulateLinearPavementMarkTablesAndShapes(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, conn, false))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Linear Mark Data.", ex);
			}
			return true;
		}
		private bool PopulatePointMark()
		{
			try
			{
				using (new ProgressHelper("Populating Point Pavement Mark Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						if (_Config.PointPavementMark.IsFiltered)
							_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.PointPavementMarking].FilterBuilder.CreateFilterTempTable(conn, _Config.PointPavementMark.FilterID);

						if (!LDCUtils.PopulatePointPavementMarkTablesAndShapes(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, conn, _Config.PointPavementMark.IsFiltered, CollectionModeExtensions.IsMobile(_Config.CollectionMode)))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Point Mark Data.", ex);
			}
			return true;
		}
		private bool PopulateTrafficCount()
		{
			try
			{
				using (new ProgressHelper("Populating Traffic Count Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();

						// Traffic counts are always copied unfiltered, with only the mobile flag
						// taken from the configuration.
						if (!LDCUtils.PopulateTrafficCountTablesAndShapes(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, conn, false, CollectionModeExtensions.IsMobile(_Config.CollectionMode)))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating Linear Mark Data.", ex);
			}
			return true;
		}
		private bool PopulateURCI()
		{
			try
			{
				using (new ProgressHelper("Populating URCI Data for LDC..."))
				{
					using (var conn = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						if (_Config.URCI.IsFiltered)
							_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.URCISample].FilterBuilder.CreateFilterTempTable(conn, _Config.URCI.FilterID);

						if (!LDCUtils.PopulateURCITablesAndShapes(_LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, conn, _Config.URCI.IsFiltered))
							return false;

						conn.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new CoreLDCException("An exception occurred while populating URCI Sample Data.", ex);
			}
			return true;
		}
		/// <summary>
		/// Enables or disables every input and sets _isBizzy to the opposite, on the UI thread. It
		/// does nothing once the form is being disposed. The LDC-folder option is re-enabled only
		/// when the local LDC data folder exists.
		/// </summary>
		private void ToggleFormControlsEnabled(bool enabled)
		{
			if (this.IsDisposed || this.Disposing)
				return;

			this.DoOnUIThread(delegate()
				{
					Cursor = enabled ? Cursors.Default : Cursors.WaitCursor;
					_SmartPropertyGrid.Enabled = enabled;
					_PathComboBox.Enabled = enabled;
					_BrowseFolderButton.Enabled = enabled;
					_RadioButtonExportCloud.Enabled = enabled;
					_RadioButtonExportToLDCPath.Enabled = (Directory.Exists(LDCDataLocalFolder) & enabled);
					_RadioButtonExportNormal.Enabled = enabled;
					_ExportButton.Enabled = enabled;
					_CancelButton.Enabled = enabled;
					_isBizzy = !enabled;
				}, false);
		}
		private void ToggleFormControlsVisible()
		{
			// RALLANEX exports never carry attached documents, so the check box is cleared and
			// hidden.
			if (CollectionModeExtensions.IsRALLANEX(_Config.CollectionMode))
			{
				_IncludeFilesCheckBox.Checked = false;
				_IncludeFilesCheckBox.Visible = false;
			}
			// A mobile export always goes to the cloud, so every destination, path, document and
			// change-history control is hidden, with the check boxes cleared first.
			if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
			{
				_RadioButtonExportCloud.Visible = false;
				_RadioButtonExportNormal.Visible = false;
				_LabelExportedTo.Visible = false;
				_RadioButtonExportToLDCPath.Visible = false;
				_LabelPath.Visible = false;
				_PathComboBox.Visible = false;
				_BrowseFolderButton.Visible = false;
				_IncludeFilesCheckBox.Checked = false;
				_IncludeFilesCheckBox.Visible = false;
				_LabelDataPathFolder.Visible = false;
				_ExportFWChangeHistory.Checked = false;
				_ExportFWChangeHistory.Visible = false;

				this.Text = "Upload for Mobile";
			}
		}
		/// <summary>
		/// Uploads the finished file with its metadata while a progress window stays open for the
		/// whole await.
		/// </summary>
		private async Task UploadToContainer(string zipFileName, Dictionary<string, string> blobProperties)
		{
			using (new ProgressHelper("Uploading file to the cloud...", this))
			{
				await CloudServices.UploadExportToLDCFromRoadsoftToCloud(zipFileName, blobProperties);
			}
		}
		/// <summary>
		/// Runs the checks in order and stops at the first failure. The path check stores
		/// DBFinalPath and may create the folder, so later steps depend on it having run.
		/// </summary>
		private bool ValidateExportCriteria()
		{
			if (!ValidateExportCriteria_EnsureDataSelected())
			{
				MessageBox.Show(this, "You must select at least one data type to export.", "Export to LDC", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			if (!ValidateExportCriteria_NetworkOptions())
				return false;

			if (!ValidateExportCriteria_ExportCounty())
				return false;

			if (!ValidateExportCriteria_ExportToPath())
				return false;

			if (!ValidateExportCriteria_ExportToCloud())
				return false;

			if (!ValidateExportCriteria_RoadDataGood())
				return false;

			return true;
		}
		/// <summary>
		/// Road exports also require segment lengths and segment shapes to pass ValidateDataUtils.
		/// Each failure shows an error and blocks the export.
		/// </summary>
		private bool ValidateExportCriteria_RoadDataGood()
		{
			if (!_Config.Road.IsIncluded)
				return true;

			if (!ValidateDataUtils.IsValidSegmentLengths())
			{
				var message = "Cannot export data." + Environment.NewLine +
					"There is a total length mismatch in one or more road segments." + Environment.NewLine +
					Environment.NewLine + Environment.NewLine +
					"Contact Roadsoft technical support for assistance.";

				MessageBox.Show(this, message, "Export to LDC", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			if (!ValidateDataUtils.IsValidRoadSegmentShapes())
			{
				var message = "Cannot export data." + Environment.NewLine +
					"The road layer's shape(map) data appears to not match the data in the database." + Environment.NewLine +
					Environment.NewLine + Environment.NewLine +
					"Contact Roadsoft technical support for assistance.";

				MessageBox.Show(this, message, "Export to LDC", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}
		/// <summary>
		/// At least one module must be included. Otherwise ValidateExportCriteria shows its "select
		/// at least one data type" message.
		/// </summary>
		private bool ValidateExportCriteria_EnsureDataSelected()
		{
			return _Config.Modules.Any(m => m.IsIncluded);
		}
		/// <summary>
		/// Mobile mode returns true here because the Export click already checked the cloud setup.
		/// For a cloud export, a failed setup check returns false without a message from this
		/// method.
		/// </summary>
		private bool ValidateExportCriteria_ExportToCloud()
		{
			if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
				return true;

			if (!CollectionModeExtensions.IsMobile(_Config.CollectionMode) && _RadioButtonExportCloud.Checked && !CloudServices.SetupVerification)
				return false;

			return true;
		}
		/// <summary>
		/// For region frameworks, a single-county export needs a county. With "Entire Region"
		/// checked, no county is required.
		/// </summary>
		private bool ValidateExportCriteria_ExportCounty()
		{
			//check if they choose an entire county for the mbtile basemap
			if (_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRegion && _Config.EntireRegion == false && _Config.County == null)
			{
				MessageBox.Show(this, "You have to choose a County for the Basemap creation.", "Choose County", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Only the folder option needs a path. The trimmed text becomes DBFinalPath. A missing
		/// folder is created after the user confirms, and any error creating it is shown and blocks
		/// the export.
		/// </summary>
		private bool ValidateExportCriteria_ExportToPath()
		{
			if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
				return true;

			if (_RadioButtonExportNormal.Checked)
			{
				_Config.DBFinalPath = _PathComboBox.Text.Trim();
				if (String.IsNullOrEmpty(_Config.DBFinalPath))
				{
					MessageBox.Show(this, "You must enter/select a valid path to export to.", "Export to LDC", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				try
				{
					if (!Directory.Exists(_Config.DBFinalPath))
					{
						if (MessageBox.Show(this, "Selected path does not exist.  Create it?", "Export to LDC", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
							return false;
						Directory.CreateDirectory(_Config.DBFinalPath);
					}
				}
				catch (Exception ex)
				{
					CommonUtils.DisplayException(ex, this);
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Modules that must have a filter need a nonzero FilterID whose filter returns at least
		/// one record. Loading the filter here also changes the layer's FilterBuilder state.
		/// Optionally filtered modules with Export Network checked need a nonzero FilterID.
		/// </summary>
		private bool ValidateExportCriteria_NetworkOptions()
		{
			foreach (var mod in _Config.Modules.Where(mod => mod.IsIncluded && mod.MustSelectFilter))
			{
				if (mod.FilterID == 0)
				{
					MessageBox.Show(this, "You must select a " + mod.LayerType.Description + " Network to export.", "Export to LDC", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				_ViewManager.CurrentView.MapLayers[mod.LayerType].FilterBuilder.Load(mod.FilterID);
				using (var filteredTable = _ViewManager.CurrentView.MapLayers[mod.LayerType].FilterBuilder.RetrieveRecords())
				{
					if (filteredTable == null || filteredTable.Rows.Count == 0)
					{
						MessageBox.Show(this, "Selected " + mod.LayerType.Description + " Filter returned no records to export.", "Export to LDC", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
			}
			foreach (var mod in _Config.Modules.Where(mod => mod.IsIncluded && !mod.MustSelectFilter && mod.IsFiltered))
			{
				if (mod.FilterID == 0)
				{
					MessageBox.Show(this, "You must select a " + mod.LayerType.Description + " Network when 'Export Network' is checked.", "Export to LDC", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Compresses the whole staging folder, including subfolders, into finalPath. The base name
		/// and extension rule is the same one used when the export lambda builds filePath. Errors
		/// are shown to the user rather than thrown.
		/// </summary>
		private void ZipExport(string finalPath)
		{
			try
			{
				var fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
				var fileName = Path.Combine(finalPath, _Config.DBNameMinusExtension);
				if (_Config.ExportToCloud)
				{
					fileName += ".ldcCloud";
				}
				else if (CollectionModeExtensions.IsMobile(_Config.CollectionMode))
				{
					fileName += ".RSMobile";
				}
				else
				{
					fileName += ".ldcz";
				}
				// The null file filter lets FastZip include every file in the staging folder.
				fz.CreateZip(fileName, _Config.DBStagingPath, true, null);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}
		#endregion Methods 

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposes the designer container, which owns the tooltip component, along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a ten-row table with the grid in its only percentage row and the buttons in the
		/// last row. It also wires the event handlers. The default Checked states of "Entire
		/// Region" and "Export to Folder" are set before their handlers are attached, so those
		/// handlers do not run for the starting values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this._ExportFWChangeHistory = new System.Windows.Forms.CheckBox();
			this._CountyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._CountyComboBox = new System.Windows.Forms.ComboBox();
			this._EntireRegionCheckBox = new System.Windows.Forms.CheckBox();
			this._RadioButtonExportToLDCPath = new System.Windows.Forms.RadioButton();
			this._TableLayoutPanelDataFolderPath = new System.Windows.Forms.TableLayoutPanel();
			this._LabelExportedTo = new System.Windows.Forms.Label();
			this._LabelDataPathFolder = new System.Windows.Forms.Label();
			this._TableLayoutPanelExportPath = new System.Windows.Forms.TableLayoutPanel();
			this._PathComboBox = new System.Windows.Forms.ComboBox();
			this._LabelPath = new System.Windows.Forms.Label();
			this._BrowseFolderButton = new System.Windows.Forms.Button();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._RadioButtonExportNormal = new System.Windows.Forms.RadioButton();
			this._ExportButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._IncludeFilesCheckBox = new System.Windows.Forms.CheckBox();
			this._RadioButtonExportCloud = new System.Windows.Forms.RadioButton();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._TableLayoutPanelMain.SuspendLayout();
			this._CountyTableLayoutPanel.SuspendLayout();
			this._TableLayoutPanelDataFolderPath.SuspendLayout();
			this._TableLayoutPanelExportPath.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// _TableLayoutPanelMain
			// 
			this._TableLayoutPanelMain.AutoSize = true;
			this._TableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelMain.ColumnCount = 3;
			this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelMain.Controls.Add(this._ExportFWChangeHistory, 0, 9);
			this._TableLayoutPanelMain.Controls.Add(this._CountyTableLayoutPanel, 0, 1);
			this._TableLayoutPanelMain.Controls.Add(this._RadioButtonExportToLDCPath, 0, 3);
			this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelDataFolderPath, 0, 4);
			this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelExportPath, 0, 6);
			this._TableLayoutPanelMain.Controls.Add(this._SmartPropertyGrid, 0, 0);
			this._TableLayoutPanelMain.Controls.Add(this._RadioButtonExportNormal, 0, 5);
			this._TableLayoutPanelMain.Controls.Add(this._ExportButton, 1, 9);
			this._TableLayoutPanelMain.Controls.Add(this._CancelButton, 2, 9);
			this._TableLayoutPanelMain.Controls.Add(this._IncludeFilesCheckBox, 0, 8);
			this._TableLayoutPanelMain.Controls.Add(this._RadioButtonExportCloud, 0, 2);
			this._TableLayoutPanelMain.Controls.Add(this._DividerPanel, 0, 7);
			this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
			this._TableLayoutPanelMain.RowCount = 10;
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelMain.Size = new System.Drawing.Size(400, 487);
			this._TableLayoutPanelMain.TabIndex = 0;
			// 
			// _ExportFWChangeHistory
			// 
			this._ExportFWChangeHistory.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._ExportFWChangeHistory.AutoSize = true;
			this._ExportFWChangeHistory.Location = new System.Drawing.Point(3, 461);
			this._ExportFWChangeHistory.Name = "_ExportFWChangeHistory";
			this._ExportFWChangeHistory.Padding = new System.Windows.Forms.Padding(17, 0, 0, 0);
			this._ExportFWChangeHistory.Size = new System.Drawing.Size(222, 17);
			this._ExportFWChangeHistory.TabIndex = 21;
			this._ExportFWChangeHistory.Text = "Export FW Correction Request History";
			this._ExportFWChangeHistory.UseVisualStyleBackColor = true;
			// 
			// _CountyTableLayoutPanel
			// 
			this._CountyTableLayoutPanel.AutoSize = true;
			this._CountyTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CountyTableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanelMain.SetColumnSpan(this._CountyTableLayoutPanel, 3);
			this._CountyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._CountyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._CountyTableLayoutPanel.Controls.Add(this._CountyComboBox, 0, 1);
			this._CountyTableLayoutPanel.Controls.Add(this._EntireRegionCheckBox, 0, 0);
			this._CountyTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._CountyTableLayoutPanel.Location = new System.Drawing.Point(3, 206);
			this._CountyTableLayoutPanel.Name = "_CountyTableLayoutPanel";
			this._CountyTableLayoutPanel.RowCount = 2;
			this._CountyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._CountyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._CountyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._CountyTableLayoutPanel.Size = new System.Drawing.Size(394, 50);
			this._CountyTableLayoutPanel.TabIndex = 17;
			this._CountyTableLayoutPanel.Visible = false;
			// 
			// _CountyComboBox
			// 
			this._CountyComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._CountyTableLayoutPanel.SetColumnSpan(this._CountyComboBox, 2);
			this._CountyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._CountyComboBox.Enabled = false;
			this._CountyComboBox.FormattingEnabled = true;
			this._CountyComboBox.Location = new System.Drawing.Point(3, 26);
			this._CountyComboBox.Name = "_CountyComboBox";
			this._CountyComboBox.Size = new System.Drawing.Size(388, 21);
			this._CountyComboBox.TabIndex = 6;
			this._CountyComboBox.SelectedIndexChanged += new System.EventHandler(this._CountyComboBox_SelectedIndexChanged);
			// 
			// _EntireRegionCheckBox
			// 
			this._EntireRegionCheckBox.AutoSize = true;
			this._EntireRegionCheckBox.Checked = true;
			this._EntireRegionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this._EntireRegionCheckBox.Location = new System.Drawing.Point(3, 3);
			this._EntireRegionCheckBox.Name = "_EntireRegionCheckBox";
			this._EntireRegionCheckBox.Size = new System.Drawing.Size(170, 17);
			this._EntireRegionCheckBox.TabIndex = 19;
			this._EntireRegionCheckBox.Text = "Export Entire Region Basemap";
			this._EntireRegionCheckBox.UseVisualStyleBackColor = true;
			this._EntireRegionCheckBox.CheckedChanged += new System.EventHandler(this._EntireRegionCheckBox_CheckedChanged);
			// 
			// _RadioButtonExportToLDCPath
			// 
			this._RadioButtonExportToLDCPath.AutoSize = true;
			this._RadioButtonExportToLDCPath.Location = new System.Drawing.Point(3, 283);
			this._RadioButtonExportToLDCPath.Name = "_RadioButtonExportToLDCPath";
			this._RadioButtonExportToLDCPath.Size = new System.Drawing.Size(187, 17);
			this._RadioButtonExportToLDCPath.TabIndex = 15;
			this._RadioButtonExportToLDCPath.Text = "Export Directly to LDC Data Folder";
			this._RadioButtonExportToLDCPath.UseVisualStyleBackColor = true;
			this._RadioButtonExportToLDCPath.CheckedChanged += new System.EventHandler(this._RadioButtonExportToLDCPath_CheckedChanged);
			// 
			// _TableLayoutPanelDataFolderPath
			// 
			this._TableLayoutPanelDataFolderPath.AutoSize = true;
			this._TableLayoutPanelDataFolderPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelDataFolderPath.ColumnCount = 2;
			this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelDataFolderPath, 3);
			this._TableLayoutPanelDataFolderPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelDataFolderPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelDataFolderPath.Controls.Add(this._LabelExportedTo, 0, 0);
			this._TableLayoutPanelDataFolderPath.Controls.Add(this._LabelDataPathFolder, 0, 1);
			this._TableLayoutPanelDataFolderPath.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelDataFolderPath.Location = new System.Drawing.Point(3, 306);
			this._TableLayoutPanelDataFolderPath.Name = "_TableLayoutPanelDataFolderPath";
			this._TableLayoutPanelDataFolderPath.RowCount = 2;
			this._TableLayoutPanelDataFolderPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelDataFolderPath.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelDataFolderPath.Size = new System.Drawing.Size(394, 43);
			this._TableLayoutPanelDataFolderPath.TabIndex = 12;
			this._TableLayoutPanelDataFolderPath.Visible = false;
			// 
			// _LabelExportedTo
			// 
			this._LabelExportedTo.AutoSize = true;
			this._LabelExportedTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._LabelExportedTo.Location = new System.Drawing.Point(3, 0);
			this._LabelExportedTo.Name = "_LabelExportedTo";
			this._LabelExportedTo.Size = new System.Drawing.Size(173, 13);
			this._LabelExportedTo.TabIndex = 5;
			this._LabelExportedTo.Text = "Database will be exported to:";
			// 
			// _LabelDataPathFolder
			// 
			this._LabelDataPathFolder.Dock = System.Windows.Forms.DockStyle.Fill;
			this._LabelDataPathFolder.Location = new System.Drawing.Point(6, 19);
			this._LabelDataPathFolder.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this._LabelDataPathFolder.Name = "_LabelDataPathFolder";
			this._LabelDataPathFolder.Size = new System.Drawing.Size(382, 18);
			this._LabelDataPathFolder.TabIndex = 6;
			this._LabelDataPathFolder.Text = "label2";
			// 
			// _TableLayoutPanelExportPath
			// 
			this._TableLayoutPanelExportPath.AutoSize = true;
			this._TableLayoutPanelExportPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelExportPath.ColumnCount = 2;
			this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelExportPath, 3);
			this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelExportPath.Controls.Add(this._PathComboBox, 0, 1);
			this._TableLayoutPanelExportPath.Controls.Add(this._LabelPath, 0, 0);
			this._TableLayoutPanelExportPath.Controls.Add(this._BrowseFolderButton, 1, 1);
			this._TableLayoutPanelExportPath.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelExportPath.Location = new System.Drawing.Point(3, 378);
			this._TableLayoutPanelExportPath.Name = "_TableLayoutPanelExportPath";
			this._TableLayoutPanelExportPath.RowCount = 2;
			this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelExportPath.Size = new System.Drawing.Size(394, 40);
			this._TableLayoutPanelExportPath.TabIndex = 7;
			// 
			// _PathComboBox
			// 
			this._PathComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PathComboBox.FormattingEnabled = true;
			this._PathComboBox.Location = new System.Drawing.Point(3, 16);
			this._PathComboBox.Name = "_PathComboBox";
			this._PathComboBox.Size = new System.Drawing.Size(356, 21);
			this._PathComboBox.TabIndex = 6;
			// 
			// _LabelPath
			// 
			this._LabelPath.AutoSize = true;
			this._LabelPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._LabelPath.Location = new System.Drawing.Point(3, 0);
			this._LabelPath.Name = "_LabelPath";
			this._LabelPath.Size = new System.Drawing.Size(77, 13);
			this._LabelPath.TabIndex = 5;
			this._LabelPath.Text = "Export Path:";
			// 
			// _BrowseFolderButton
			// 
			this._BrowseFolderButton.AutoSize = true;
			this._BrowseFolderButton.Location = new System.Drawing.Point(365, 16);
			this._BrowseFolderButton.Name = "_BrowseFolderButton";
			this._BrowseFolderButton.Size = new System.Drawing.Size(26, 17);
			this._BrowseFolderButton.TabIndex = 7;
			this._ToolTip.SetToolTip(this._BrowseFolderButton, "Browse for a folder to export to.");
			this._BrowseFolderButton.UseVisualStyleBackColor = true;
			this._BrowseFolderButton.Click += new System.EventHandler(this._BrowseFolderButton_Click);
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._TableLayoutPanelMain.SetColumnSpan(this._SmartPropertyGrid, 3);
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.LabelColumnWidthRatio = 0.35D;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(394, 197);
			this._SmartPropertyGrid.TabIndex = 10;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
			// 
			// _RadioButtonExportNormal
			// 
			this._RadioButtonExportNormal.AutoSize = true;
			this._RadioButtonExportNormal.Checked = true;
			this._RadioButtonExportNormal.Location = new System.Drawing.Point(3, 355);
			this._RadioButtonExportNormal.Name = "_RadioButtonExportNormal";
			this._RadioButtonExportNormal.Size = new System.Drawing.Size(99, 17);
			this._RadioButtonExportNormal.TabIndex = 16;
			this._RadioButtonExportNormal.TabStop = true;
			this._RadioButtonExportNormal.Text = "Export to Folder";
			this._RadioButtonExportNormal.UseVisualStyleBackColor = true;
			this._RadioButtonExportNormal.CheckedChanged += new System.EventHandler(this._RadioButtonExportNormal_CheckedChanged);
			// 
			// _ExportButton
			// 
			this._ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._ExportButton.AutoSize = true;
			this._ExportButton.Location = new System.Drawing.Point(262, 455);
			this._ExportButton.MinimumSize = new System.Drawing.Size(63, 29);
			this._ExportButton.Name = "_ExportButton";
			this._ExportButton.Size = new System.Drawing.Size(63, 29);
			this._ExportButton.TabIndex = 1;
			this._ExportButton.Text = "&Export";
			this._ExportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ExportButton.UseVisualStyleBackColor = true;
			this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._CancelButton.AutoSize = true;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(331, 456);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = new System.Drawing.Size(66, 28);
			this._CancelButton.TabIndex = 11;
			this._CancelButton.Text = "&Cancel";
			this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
			// 
			// _IncludeFilesCheckBox
			// 
			this._IncludeFilesCheckBox.AutoSize = true;
			this._IncludeFilesCheckBox.Location = new System.Drawing.Point(3, 432);
			this._IncludeFilesCheckBox.Name = "_IncludeFilesCheckBox";
			this._IncludeFilesCheckBox.Padding = new System.Windows.Forms.Padding(17, 0, 0, 0);
			this._IncludeFilesCheckBox.Size = new System.Drawing.Size(181, 17);
			this._IncludeFilesCheckBox.TabIndex = 18;
			this._IncludeFilesCheckBox.Text = "Include Attached Documents";
			this._IncludeFilesCheckBox.UseVisualStyleBackColor = true;
			// 
			// _RadioButtonExportCloud
			// 
			this._RadioButtonExportCloud.AutoSize = true;
			this._TableLayoutPanelMain.SetColumnSpan(this._RadioButtonExportCloud, 3);
			this._RadioButtonExportCloud.Location = new System.Drawing.Point(3, 261);
			this._RadioButtonExportCloud.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._RadioButtonExportCloud.Name = "_RadioButtonExportCloud";
			this._RadioButtonExportCloud.Size = new System.Drawing.Size(97, 17);
			this._RadioButtonExportCloud.TabIndex = 22;
			this._RadioButtonExportCloud.TabStop = true;
			this._RadioButtonExportCloud.Text = "Export to Cloud";
			this._RadioButtonExportCloud.UseVisualStyleBackColor = true;
			this._RadioButtonExportCloud.CheckedChanged += new System.EventHandler(this._RadioButtonExportCloud_CheckedChanged);
			// 
			// _DividerPanel
			// 
			this._DividerPanel.AutoSize = true;
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanelMain.SetColumnSpan(this._DividerPanel, 3);
			this._DividerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._DividerPanel.Location = new System.Drawing.Point(3, 423);
			this._DividerPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(394, 4);
			this._DividerPanel.TabIndex = 23;
			// 
			// ExportToLDCForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new System.Drawing.Size(400, 487);
			this.Controls.Add(this._TableLayoutPanelMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = Properties.Resources.ExportFromDatabase_32x32;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportToLDCForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export to LDC";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportToLDCForm_FormClosing);
			this.Load += new System.EventHandler(this.ExportToLDCForm_Load);
			this._TableLayoutPanelMain.ResumeLayout(false);
			this._TableLayoutPanelMain.PerformLayout();
			this._CountyTableLayoutPanel.ResumeLayout(false);
			this._CountyTableLayoutPanel.PerformLayout();
			this._TableLayoutPanelDataFolderPath.ResumeLayout(false);
			this._TableLayoutPanelDataFolderPath.PerformLayout();
			this._TableLayoutPanelExportPath.ResumeLayout(false);
			this._TableLayoutPanelExportPath.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
