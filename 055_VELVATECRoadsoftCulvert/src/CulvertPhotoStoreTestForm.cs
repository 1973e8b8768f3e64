/*
 * Provides a WinForms test harness over the culvert module manager's photo store. It adds plain
 * files, photos and culvert photos, searches each of the three stores, and lets the user view,
 * edit, save, promote or delete a chosen result. The constructor subscribes to the manager's added
 * and deleted events so each change reruns PopulateResults for the matching store, and the search
 * buttons call the same method. PopulateResults reads the query boxes, picks the most specific
 * criterion given, and binds the returned files to the results list. Selecting a list item goes
 * through CurrentResultsItem, which sets the thumbnail, the property grid and the enabled state of
 * the Save, Delete and promote buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows.Forms;

using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL.BindingLists;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;

using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;


using Process = System.Diagnostics.Process;

namespace VELVATEC.Roadsoft.Culvert
{
	public partial class CulvertPhotoStoreTestForm : RSLDCBaseForm
	{
		/// <summary>
		/// Source of PhotoStoreManager, which every add, query, promote and delete call in this
		/// form goes through.
		/// </summary>
		private CulvertModuleManager _ModuleManager;
		/// <summary>
		/// Backing field for CurrentResultsItem. Only the property setter assigns it, so the
		/// PropertyChanged subscription always follows the current value.
		/// </summary>
		private FileStoreFile _CurrentResultsItem;

		#region constructors
		public CulvertPhotoStoreTestForm(CulvertModuleManager moduleManager)
		{
			InitializeComponent();
			// The delete icon is set here in code rather than in the designer.
			_DeleteButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;

			_ModuleManager = moduleManager;
			// All six subscriptions route to handlers that rerun the query for the store that
			// changed. The list therefore refreshes after adds and deletes made here or anywhere
			// else through the same manager.
			_ModuleManager.PhotoStoreManager.FileAdded += new FileStoreEventHandler(FileStoreManager_FileAddedOrDeleted);
			_ModuleManager.PhotoStoreManager.FileDeleted += new FileStoreEventHandler(FileStoreManager_FileAddedOrDeleted);
			_ModuleManager.PhotoStoreManager.PhotoAdded += new PhotoStoreFileEventHandler(FilePhotoStoreManager_PhotoAddedOrDeleted);
			_ModuleManager.PhotoStoreManager.PhotoDeleted += new PhotoStoreFileEventHandler(FilePhotoStoreManager_PhotoAddedOrDeleted);
			_ModuleManager.PhotoStoreManager.CulvertPhotoAdded += PhotoStoreManager_CulvertPhotoAddedOrDeleted;
			_ModuleManager.PhotoStoreManager.CulvertPhotoDeleted += PhotoStoreManager_CulvertPhotoAddedOrDeleted;

			// Limits the file browser to the image types the photo store declares, even though the
			// Add To FS button takes any existing file.
			_FileChooser.BrowseFileFilter = PhotoStoreManager.ImageExtensionsCommonDialogFilter;
		}
		#endregion
		#region properties
		/// <summary>
		/// Selected result, as a file-store file. Assigning a different value moves the
		/// PropertyChanged subscription, resets the buttons and refreshes the thumbnail and
		/// property grid. Assigning the same value does nothing.
		/// </summary>
		private FileStoreFile CurrentResultsItem
		{
			get { return _CurrentResultsItem; }
			set
			{
				if (_CurrentResultsItem != value)
				{
					// The old item is unhooked first, so that edits to a previously selected file
					// can no longer enable Save Changes.
					if (_CurrentResultsItem != null)
						_CurrentResultsItem.PropertyChanged -= new PropertyChangedEventHandler(_CurrentResultsItem_PropertyChanged);

					_CurrentResultsItem = value;
					// Promote and Save start disabled for every new selection. Save is re-enabled
					// only by a later property edit, and Promote only by the thumbnail branch
					// below.
					_MakeCPSFileButton.Enabled = false;
					_SaveChangesButton.Enabled = false;
					_DeleteButton.Enabled = _CurrentResultsItem != null;

					if (_CurrentResultsItem != null)
					{
						_CurrentResultsItem.PropertyChanged += new PropertyChangedEventHandler(_CurrentResultsItem_PropertyChanged);

						// The thumbnail box is visible only after a PhotoStore or CulvertStore
						// query (set in PopulateResults), so plain file-store results skip image
						// loading.
						if (_ThumbnailPictureBox.Visible)
						{
							PhotoStoreFile psFile = _CurrentResultsItem as PhotoStoreFile;
							if (psFile != null)
								_ThumbnailPictureBox.Image = psFile.ToThumbnailImage();

							// Promotion is offered unless the item is already a culvert photo.
							// When psFile is null the test is also true, but the click handler
							// returns early for anything that is not a PhotoStoreFile.
							_MakeCPSFileButton.Enabled = !(psFile is CulvertPhotoStoreFile);
						}

						_EditPropertyGrid.SelectedObject = _CurrentResultsItem;
					}

				}
			}
		}	
		#endregion

		#region EventHandlers
		/// <summary>
		/// Shared by the FS, PS and CPS add buttons. The sender is passed on to Add to choose which
		/// store receives the file.
		/// </summary>
		private void _AddButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (sender == _AddCPSButton)
				{
					// The module is set before the feature ID is copied. If this changes the
					// selection, SelectedIndexChanged runs ClearQuery, which empties the query
					// feature ID box; copying afterward keeps the new ID for the refresh that
					// follows a culvert add.
					_ModuleComboBox.SelectedValue = RoadsoftModuleType.Culvert;
					_QueryFeatureIDTextBox.Text = _AddFeatureIDTextBox.Text;
				}

				Add(sender);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _CurrentResultsItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				// Any property edited in the grid enables Save Changes, except one named "file" in
				// any letter case.
				if (!e.PropertyName.EqualsIgnoreCase("file"))
					_SaveChangesButton.Enabled = true;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// Culvert photo adds and deletes refresh the list with a culvert query, using whatever
		/// criteria are currently in the query boxes.
		/// </summary>
		private void PhotoStoreManager_CulvertPhotoAddedOrDeleted(CulvertPhotoStoreManager manager, CulvertPhotoStoreEventArgs args)
		{
			try
			{

				try
				{
					PopulateResults(QueryType.CulvertStore);
				}
				catch (Exception ex)
				{
					CommonUtils.DisplayException(ex, this);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// Checking the single-date box unchecks the range box. The range handler then sees Checked
		/// false and does nothing back, so the two never loop.
		/// </summary>
		private void _DateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Only the record-date pair is kept exclusive here; the photo-date pair has no
				// handler, and PopulateResults resolves overlaps by testing record dates first.
				if (_DateCheckBox.Checked) _DateRangeCheckbox.Checked = false;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _DateRangeCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (_DateRangeCheckbox.Checked) _DateCheckBox.Checked = false;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// Deletes the selected result through the manager call that matches its type, then reruns
		/// the query for that store.
		/// </summary>
		private void _DeleteButton_Click(object sender, EventArgs e)
		{
			try
			{
				// With no bound results or no selection there is nothing to delete.
				if (_ResultsListBox.DataSource == null || _ResultsListBox.SelectedItem == null) return;

				QueryType queryType;
				// The photo test comes first, so a photo goes through DeletePhoto and the refresh
				// uses the photo query; only other file-store items reach DeleteFile.
				if (_ResultsListBox.SelectedItem is PhotoStoreFile)
				{
					queryType = QueryType.PhotoStore;
					var file = (PhotoStoreFile)_ResultsListBox.SelectedItem;
					_ModuleManager.PhotoStoreManager.DeletePhoto(file);
				}
				else if (_ResultsListBox.SelectedItem is FileStoreFile)
				{
					queryType = QueryType.FileStore;
					var file = (FileStoreFile)_ResultsListBox.SelectedItem;
					_ModuleManager.PhotoStoreManager.DeleteFile(file);

				}
				else
				{
					// An item of any other type throws; the catch below shows the message, and
					// nothing is deleted or refreshed.
					throw new NotImplementedException("Unknown type: " + _ResultsListBox.SelectedItem.GetType().Name);
				}

				PopulateResults(queryType);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _QueryFeatureIDTextBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// The feature ID, FSID and GUID boxes exclude each other. Typing in one disables
				// the other two, and they come back only when it is empty again. For example,
				// entering "7" here disables FSID and GUID until the box is cleared.
				_QueryFSIDTextBox.Enabled = _QueryGUIDTextBox.Enabled = _QueryFeatureIDTextBox.Text.IsNullOrEmpty();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// Plain file adds and deletes refresh the list with a file-store query.
		/// </summary>
		private void FileStoreManager_FileAddedOrDeleted(FileStoreManager manager, FileStoreEventArgs args)
		{
			try
			{
				PopulateResults(QueryType.FileStore);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void FileStoreTestForm_Load(object sender, EventArgs e)
		{
			try
			{
				// Builds pairs of each module's description and the module itself. The combo box
				// shows Key and returns the module as SelectedValue, which Add and PopulateResults
				// cast back to RoadsoftModuleType.
				BindingList<KeyValuePair<string, RoadsoftModuleType>> bindingList = BindingListHelper.GenerateBindableList<RoadsoftModuleType, string, RoadsoftModuleType>(
					RoadsoftModuleType.Modules.ToList(),
					"Description",
					"Self");
				_ModuleComboBox.DataSource = bindingList;
				_ModuleComboBox.DisplayMember = "Key";
				_ModuleComboBox.ValueMember = "Value";

				// One-way display of the chosen module. With DataSourceUpdateMode.Never, the
				// read-only text box never writes back to the combo box.
				_AddToModuleTextBox.DataBindings.Add("Text", _ModuleComboBox, "SelectedValue", false, DataSourceUpdateMode.Never);

				// Both location combo boxes share one lookup source. Their SelectedItem is cast to
				// PhotoLocationLookupValue when adding, promoting or querying.
				_AddLocationCombobox.DataSource = Lookups.PhotoLocationLookup;
				_QueryLocationCombobox.DataSource = Lookups.PhotoLocationLookup;

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _QueryGUIDTextBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				_QueryFSIDTextBox.Enabled = _QueryFeatureIDTextBox.Enabled = _QueryGUIDTextBox.Text.IsNullOrEmpty();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _QueryIDTextBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				_QueryFeatureIDTextBox.Enabled = _QueryGUIDTextBox.Enabled = _QueryFSIDTextBox.Text.IsNullOrEmpty();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// Turns the selected photo into a culvert photo, using the feature ID, survey ID and
		/// location from the add panel.
		/// </summary>
		private void _MakeCPSFileButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (_ResultsListBox.SelectedItem == null) return;

				var selectedPhotoStoreFile = _ResultsListBox.SelectedItem as PhotoStoreFile;
				if (selectedPhotoStoreFile == null) return;


				//feature ID
				int featureID = 0;
				// An empty box leaves featureID at 0. Text that does not parse shows a warning and
				// stops before any promotion.
				string featureIDString = _AddFeatureIDTextBox.Text.Trim();
				if (!featureIDString.IsNullOrEmpty() && !featureIDString.IsNumeric<int>(ref featureID))
				{
					MessageBox.Show(this, "You must enter a numeric value.", "Invalid Feature ID#",
					                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				//survey ID
				int surveyID = 0;
				var surveyIDString = _AddSurveyIDTextBox.Text.Trim();
				if (!surveyIDString.IsNullOrEmpty() && !surveyIDString.IsNumeric<int>(ref surveyID))
				{
					MessageBox.Show(this, "You must enter a numeric value.", "Invalid Survey ID#",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// If no location is selected, SelectedItem is null and the cast passes null on to
				// the manager.
				PhotoLocationLookupValue location = (PhotoLocationLookupValue)_AddLocationCombobox.SelectedItem;

				// No explicit refresh here; the list updates only through the manager events
				// subscribed in the constructor.
				_ModuleManager.PhotoStoreManager.PromoteToCulvertPhotoStoreFile(selectedPhotoStoreFile, featureID, location, surveyID);

				
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _ModuleComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Changing the module clears the ID and date criteria and unbinds the results, so
				// a search never mixes criteria typed under a different module.
				ClearQuery();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// Photo adds and deletes refresh the list with a photo-store query.
		/// </summary>
		private void FilePhotoStoreManager_PhotoAddedOrDeleted(PhotoStoreManager manager, PhotoStoreFileEventArgs args)
		{
			try
			{
				PopulateResults(QueryType.PhotoStore);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// The selected file is written to the temp folder and opened with its associated program.
		/// The handler blocks until that program exits, then deletes the temp copy. If an already
		/// running program is reused, the temp copy is left in place. Any failure to
		/// delete is swallowed, so the temp file may remain.
		/// </summary>
		private void _ResultsListBox_DoubleClick(object sender, EventArgs e)
		{
			string tempFile = string.Empty;
			try
			{
				if (_ResultsListBox.SelectedItem == null) return;
				// Every result type is handled as a FileStoreFile, which writes its content to a
				// path and returns that path.
				var file = (FileStoreFile)_ResultsListBox.SelectedItem;

				tempFile = file.WriteFile(Path.GetTempPath());
				using (var prc = Process.Start(tempFile))
				{
					if (prc != null)
						prc.WaitForExit();
					else
						tempFile = string.Empty;
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				// Runs whether the program exited, failed to start or threw, but only when a real
				// file path is still recorded.
				if (!tempFile.IsNullOrEmpty() && tempFile.IsFile())
				{
					try
					{
						File.Delete(tempFile);
					}
					catch
					{ }
				}
			}
		}
		/// <summary>
		/// Passes the selection, or null, to CurrentResultsItem, which does all the UI updates.
		/// </summary>
		private void _ResultsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (_ResultsListBox.SelectedItem == null)
				{
					CurrentResultsItem = null;
				}
				else
				{
					var file = (FileStoreFile)_ResultsListBox.SelectedItem;
					CurrentResultsItem = file;
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _SaveChangesButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (_ResultsListBox.SelectedItem == null) return;

				var file = (FileStoreFile)_ResultsListBox.SelectedItem;
				// Saves edits made in the property grid. The Save button's enabled state is reset
				// only by the next change of selection.
				file.Save();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _SearchCPSButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Forces the module to Culvert before querying. If this changes the selection,
				// ClearQuery runs first and empties the feature ID, FSID and GUID boxes and both
				// record-date checks.
				_ModuleComboBox.SelectedValue = RoadsoftModuleType.Culvert;
				PopulateResults(QueryType.CulvertStore);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _SearchFSButton_Click(object sender, EventArgs e)
		{
			try
			{
				PopulateResults(QueryType.FileStore);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		private void _SearchPSButton_Click(object sender, EventArgs e)
		{
			try
			{
				PopulateResults(QueryType.PhotoStore);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion

		#region methods
		/// <summary>
		/// Validates the add panel and stores the chosen file as a plain file, photo or culvert
		/// photo, depending on which button called. Each invalid input shows a warning and returns
		/// without storing anything.
		/// </summary>
		private void Add(object caller)
		{
			if (_FileChooser.Path.IsNullOrEmpty() || !File.Exists(_FileChooser.Path))
			{
				MessageBox.Show(this, "Invalid file choosen.", "Invalid File:",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			RoadsoftModuleType module = (RoadsoftModuleType)_ModuleComboBox.SelectedValue;
			// Unspecified is replaced by None for storage; queries still use Unspecified to mean
			// no module filter.
			if (module == RoadsoftModuleType.Unspecified)
			{
				module = RoadsoftModuleType.None;
			}

			// An empty feature ID stores 0. Text such as "12a" fails to parse and stops the add
			// with a warning.
			int nonzeroID = 0;
			var idString = _AddFeatureIDTextBox.Text.Trim();
			if (!idString.IsNullOrEmpty() && !idString.IsNumeric<int>(ref nonzeroID))
			{
				MessageBox.Show(this, "You must enter a numeric value.", "Invalid Feature ID#",
				                MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (ReferenceEquals(caller, _AddPSButton) || ReferenceEquals(caller, _AddCPSButton))
			{
				// Album ID defaults to 0 when left empty, unlike the query side, where -1 means
				// not given.
				int albumID = 0;
				var albumIDString = _AddAlbumIDTextBox.Text.Trim();
				if (!albumIDString.IsNullOrEmpty() && !albumIDString.IsNumeric<int>(ref albumID))
				{
					MessageBox.Show(this, "You must enter a numeric value.", "Invalid Album ID#",
					                MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (ReferenceEquals(caller, _AddCPSButton))
				{
					//survey ID
					int surveyID = 0;
					var surveyIDString = _AddSurveyIDTextBox.Text.Trim();
					if (!surveyIDString.IsNullOrEmpty() && !surveyIDString.IsNumeric<int>(ref surveyID))
					{
						MessageBox.Show(this, "You must enter a numeric value.", "Invalid Survey ID#",
										MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					PhotoLocationLookupValue location = (PhotoLocationLookupValue)_AddLocationCombobox.SelectedItem;

					// The culvert add takes no module argument, and the file's name is passed
					// through as its path.
					_ModuleManager.PhotoStoreManager.AddCulvertPhoto(nonzeroID, albumID, location, surveyID, _FileChooser.Path);

				}
				else
				{
					_ModuleManager.PhotoStoreManager.AddPhoto(module, nonzeroID, albumID, _FileChooser.Path, string.Empty);
				}
			}
			else
			{
				_ModuleManager.PhotoStoreManager.AddFile(module, nonzeroID, _FileChooser.Path, string.Empty);
			}

			// The beep marks a call that returned without throwing; exceptions reach the click
			// handler's catch instead.
			SystemSounds.Beep.Play();
		}

		private void ClearThumbnail()
		{
			// The current image is disposed before being detached, so its resources are released
			// and the box never holds a disposed image.
			if (_ThumbnailPictureBox.Image != null) _ThumbnailPictureBox.Image.Dispose();
			_ThumbnailPictureBox.Image = null;
		}
		private void ClearQuery()
		{
			_QueryFeatureIDTextBox.Text = string.Empty;
			_QueryFSIDTextBox.Text = string.Empty;
			_QueryGUIDTextBox.Text = string.Empty;
			_DateCheckBox.Checked = false;
			_DateRangeCheckbox.Checked = false;
			// Unbinding the list clears the selection, which in turn clears CurrentResultsItem
			// through the selection handler.
			_ResultsListBox.DataSource = null;
		}
		/// <summary>
		/// Builds one query from the form for the given store and binds the result to the list. ID
		/// criteria take precedence over feature ID, then module, then dates; within each level,
		/// record dates are tested before photo dates and single dates before ranges. If an
		/// unspecified module has no date criterion, it throws FileStoreException.
		/// </summary>
		private void PopulateResults(QueryType queryType)
		{
			RoadsoftModuleType module = (RoadsoftModuleType)_ModuleComboBox.SelectedValue;

			//feature ID
			int featureID = 0;
			string featureIDString = _QueryFeatureIDTextBox.Text.Trim();
			if (!featureIDString.IsNullOrEmpty() && !featureIDString.IsNumeric<int>(ref featureID))
			{
				// Unlike album and survey IDs, bad feature, FSID and PSID text is silently treated
				// as not given: 0 for feature ID, and -1 for the FSID and PSID below.
				featureID = 0;
			}

			//fs ID
			int fsID = -1;
			var fsIDString = _QueryFSIDTextBox.Text.Trim();
			if (!fsIDString.IsNullOrEmpty() && !fsIDString.IsNumeric<int>(ref fsID))
			{
				fsID = -1;
			}

			//ps ID
			int psID = -1;
			var psIDString = _QueryPSIDTextBox.Text.Trim();
			if (!psIDString.IsNullOrEmpty() && !psIDString.IsNumeric<int>(ref psID))
			{
				psID = -1;
			}

			//GUID
			Guid g = Guid.Empty;
			// The GUID is parsed from the untrimmed text, so surrounding spaces pass the emptiness
			// check but are kept for TryParse. An invalid GUID aborts the whole query with a
			// warning.
			if (!_QueryGUIDTextBox.Text.Trim().IsNullOrEmpty() && !Guid.TryParse(_QueryGUIDTextBox.Text, out g))
			{
				MessageBox.Show(this, "Invalid GUID entered.", "Bad GUID:",
				                MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			//album ID
			int albumID = -1;
			var albumIDString = _QueryAlbumIDTextBox.Text.Trim();
			if (!albumIDString.IsNullOrEmpty() && !albumIDString.IsNumeric<int>(ref albumID))
			{
				MessageBox.Show(this, "Bad Album ID# entered.", "Bad Album ID:",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			//dates
			var queryDate = _DateCheckBox.Checked;
			var queryRange = _DateRangeCheckbox.Checked;
			// Date pickers are cut to midnight with .Date, so the time of day a picker holds never
			// affects matching.
			var singleDateValue = _QueryDate.Value.Date;
			var startDateValue = _StartDatePicker.Value.Date;
			var endDateValue = _EndDatePicker.Value.Date;

			//end dates
			var queryDateTaken = _DateTakenCheckBox.Checked;
			var queryTakenRange = _DateTakenRangeCheckBox.Checked;
			var singleDateTakenValue = _QueryDateTakenPicker.Value.Date;
			var startDateTakenValue = _StartDateTakenPicker.Value.Date;
			var endDateTakenValue = _EndDateTakenPicker.Value.Date;

			//survey ID
			int surveyID = 0;
			var surveyIDString = _QuerySurveyIDTextbox.Text.Trim();
			if (!surveyIDString.IsNullOrEmpty() && !surveyIDString.IsNumeric<int>(ref surveyID))
			{
				MessageBox.Show(this, "Bad Survey ID# entered.", "Bad Survey ID:",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			//location
			PhotoLocationLookupValue location = (PhotoLocationLookupValue)_QueryLocationCombobox.SelectedItem;


			// Visibility must be set before results are bound, because the CurrentResultsItem
			// setter loads thumbnails only while the box is visible.
			_ThumbnailPictureBox.Visible = queryType == QueryType.PhotoStore || queryType == QueryType.CulvertStore;
			ClearThumbnail();

			if (queryType == QueryType.FileStore)
			{
				IEnumerable<IFileStoreFile> files = null;

				// FSID wins over every other criterion. For example, FSID "12" plus feature ID "5"
				// returns only file 12, wrapped in a one-item array.
				if (fsID != -1)
				{
					files = new IFileStoreFile[] { _ModuleManager.PhotoStoreManager.GetFile(fsID) };
				}
				else if (g != Guid.Empty)
				{
					files = new IFileStoreFile[] { _ModuleManager.PhotoStoreManager.GetFile(g) };
				}
				else if (featureID != 0)
				{
					if (queryDate)
					{
						files = _ModuleManager.PhotoStoreManager.GetFiles(
							module,
							featureID,
							singleDateValue);
					}
					else if (queryRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetFiles(
							module,
							featureID,
							startDateValue,
							endDateValue);
					}
					else
					{
						files = _ModuleManager.PhotoStoreManager.GetFiles(
							module,
							featureID);
					}

				}
				else if (module != RoadsoftModuleType.Unspecified)
				{
					if (queryDate)
					{
						files = _ModuleManager.PhotoStoreManager.GetFiles(
							module,
							singleDateValue);
					}
					else if (queryRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetFiles(
							module,
							startDateValue,
							endDateValue);
					}
					else
					{
						files = _ModuleManager.PhotoStoreManager.GetFiles(
							module);
					}
				}
				else
				{
					if (queryDate)
					{
						files = _ModuleManager.PhotoStoreManager.GetFiles(
							singleDateValue);
					}
					else if (queryRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetFiles(
							startDateValue,
							endDateValue);
					}
					else
					{
						throw new FileStoreException("Unknown query criteria encountered (you can't query the 'Unspecified/Unknown' module w/o limiting to date ranges.)");
					}
				}

				_ResultsListBox.DataSource = files;
			}
			else if (queryType == QueryType.PhotoStore)
			{
				IEnumerable<IFileStoreFile> files = null;

				// Photo precedence is FSID, then PSID, then GUID, then album ID, then feature ID,
				// then module, then dates alone. With FSID empty and album "5", GetPhotos(5) runs
				// and any feature ID or date is ignored.
				if (fsID != -1)
				{
					files = new IPhotoStoreFile[] { _ModuleManager.PhotoStoreManager.GetPhoto(PhotoStoreIDQueryType.FileStore, fsID) };
				}
				else if (psID != -1)
				{
					files = new IPhotoStoreFile[] { _ModuleManager.PhotoStoreManager.GetPhoto(PhotoStoreIDQueryType.PhotoStore, psID) };
				}
				else if (g != Guid.Empty)
				{
					files = new IPhotoStoreFile[] { _ModuleManager.PhotoStoreManager.GetPhoto(g) };
				}
				else if (albumID != -1)
				{
					files = _ModuleManager.PhotoStoreManager.GetPhotos(albumID);
				}
				else if (featureID != 0)
				{
					if (queryDate)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							module, featureID, PhotoStoreDateQueryType.RecordDate, singleDateValue);
					}
					else if (queryRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							module, featureID, PhotoStoreDateQueryType.RecordDate, startDateValue, endDateValue);
					}
					else if (queryDateTaken)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							module, featureID, PhotoStoreDateQueryType.PhotoDate, singleDateTakenValue);
					}
					else if (queryTakenRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							module, featureID, PhotoStoreDateQueryType.PhotoDate, startDateTakenValue, endDateTakenValue);
					}
					else
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							module, featureID);
					}

				}
				else if (module != RoadsoftModuleType.Unspecified)
				{
					if (queryDate)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							module, PhotoStoreDateQueryType.RecordDate, singleDateValue);
					}
					else if (queryRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							module, PhotoStoreDateQueryType.RecordDate, startDateValue, endDateValue);
					}
					else if (queryDateTaken)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							module, PhotoStoreDateQueryType.PhotoDate, singleDateTakenValue);
					}
					else if (queryTakenRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							module, PhotoStoreDateQueryType.PhotoDate, startDateTakenValue, endDateTakenValue);
					}
					else
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(module);
					}

				}
				else
				{
					if (queryDate)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							PhotoStoreDateQueryType.RecordDate, singleDateValue);
					}
					else if (queryRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							PhotoStoreDateQueryType.RecordDate, startDateValue, endDateValue);
					}
					else if (queryDateTaken)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							PhotoStoreDateQueryType.PhotoDate, singleDateTakenValue);
					}
					else if (queryTakenRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetPhotos(
							PhotoStoreDateQueryType.PhotoDate, startDateTakenValue, endDateTakenValue);
					}
					else
					{
						throw new FileStoreException("Unknown query criteria encountered (you can't query the 'Unspecified/Unknown' module w/o limiting to date ranges.)");
					}
				}

				_ResultsListBox.DataSource = files;
			}
			else if (queryType == QueryType.CulvertStore)
			{

				// Culvert queries always use the Culvert module, whatever the combo box shows;
				// only this local variable is changed.
				if (module != RoadsoftModuleType.Culvert)
				{
					module = RoadsoftModuleType.Culvert;
				}
				IEnumerable<IFileStoreFile> files = null;

				if (fsID != -1)
				{
					files = new IPhotoStoreFile[] { _ModuleManager.PhotoStoreManager.GetCulvertPhoto(PhotoStoreIDQueryType.FileStore, fsID) };
				}
				else if (psID != -1)
				{
					files = new IPhotoStoreFile[] { _ModuleManager.PhotoStoreManager.GetCulvertPhoto(PhotoStoreIDQueryType.PhotoStore, psID) };
				}
				else if (g != Guid.Empty)
				{
					files = new IPhotoStoreFile[] { _ModuleManager.PhotoStoreManager.GetCulvertPhoto(g) };
				}
				else if (albumID != -1)
				{
					files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(CulvertPhotoStoreIDQueryType.AlbumID, albumID);
				}
				else if (surveyID != 0)
				{
					files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(CulvertPhotoStoreIDQueryType.SurveyID, surveyID);
				}
				else if (featureID != 0)
				{
					if (queryDate)
					{
						files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(
							featureID, PhotoStoreDateQueryType.RecordDate, singleDateValue);
					}
					else if (queryRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(
							featureID, PhotoStoreDateQueryType.RecordDate, startDateValue, endDateValue);
					}
					else if (queryDateTaken)
					{
						files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(
							featureID, PhotoStoreDateQueryType.PhotoDate, singleDateTakenValue);
					}
					else if (queryTakenRange)
					{
						files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(
							featureID, PhotoStoreDateQueryType.PhotoDate, startDateTakenValue, endDateTakenValue);
					}
					else
					{
						// A feature ID without dates is looked up as a culvert ID through the ID
						// query type, not through a date overload.
						files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(CulvertPhotoStoreIDQueryType.CulvertID, featureID);
					}

				}
				else if (queryDate)
				{
					files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(
						PhotoStoreDateQueryType.RecordDate, singleDateValue);
				}
				else if (queryRange)
				{
					files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(
						PhotoStoreDateQueryType.RecordDate, startDateValue, endDateValue);
				}
				else if (queryDateTaken)
				{
					files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(
						PhotoStoreDateQueryType.PhotoDate, singleDateTakenValue);
				}
				else if (queryTakenRange)
				{
					files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos(
						PhotoStoreDateQueryType.PhotoDate, startDateTakenValue, endDateTakenValue);
				}
				else
				{
					// With no criteria at all, culvert queries return every culvert photo instead
					// of throwing like the other two stores.
					files = _ModuleManager.PhotoStoreManager.GetCulvertPhotos();
				}

				_ResultsListBox.DataSource = files;
			}
			else throw new NotImplementedException("Unexpected query type: " + queryType.ToString());

		}
		#endregion


	}
}
