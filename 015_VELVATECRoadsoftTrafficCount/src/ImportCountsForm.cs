using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.TrafficCount
{
	public partial class ImportCountsForm:RSLDCBaseForm
	{
		private List<string> _RecentImportFiles;
		public List<string> RemovedRecentFiles
		{
			get { return _RemovedRecentFiles; }
		}
		private List<string> _RemovedRecentFiles = new List<string>();
		private string _IncomingFile;
		public string IncomingFile
		{
			get {return _IncomingFile;}
		}
		private ViewManager _ViewManager;
		public ViewManager ViewManager
		{
			get { return _ViewManager; }
			set
			{
				// Unhooks the old view manager before taking the new one, so a disposed previous
				// manager can't close this form.
				if (this._ViewManager != value)
				{
					if (this._ViewManager != null)
					{
						this._ViewManager.Disposed -= _ViewManager_Disposed;
						this._ViewManager = null;
					}
					this._ViewManager = value;
					if (this._ViewManager != null)
					{
						this._ViewManager.Disposed += _ViewManager_Disposed;
					}
				}
			}
		}
		/// <summary>
		/// Closes this dialog when the owning view manager goes away, so the form never outlives
		/// the map and database it works on.
		/// </summary>
		private void _ViewManager_Disposed(object sender, EventArgs e)
		{
			try
			{
				this.Close();
				this.Dispose();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private int _FipsCode;
		private FWJurisdictionType _FipsType;
		private string _FWver;
		private BuiltinMapLayer _TrafficCountMapLayer;

		//Summary Format
		private ImportSummaryFmt _SummaryFormat;
		//Renteno Short Format
		private ImportMIFmt _MIformat;
		//Short Count Format
		private ImportShortCountHourlyFmt _ShortCountFormat;

		//Non Format Detail
		private ImportDetailCountNonFmt _NonFormatTDCount;
		//Non Format Short
		private ImportShortCountNonFmt _NonFormatTSCount;

		//Import Station Data
		private TrafficCountModuleSettings _TCSettings = new TrafficCountModuleSettings();
		private ImportStationData _StationData;

		private string _FormatBeingImported;

		private const string SUMMARY = "Summary";
		private const string MISHORTCNT = "Renteno Short Count";
		private const string DETAILFMT = "Detail Format";
		private const string NONFMTD = "Non-formatted Detail";
		private const string NONFMTS = "Non-formatted Short";
		private const string STATIONS = "Stations";
		
		private const string SUMMARY_FORM_HDG = @"Import Summary Formatted Traffic Counts";
		private const string MISHORTCNT_FORM_HDG = @"Import Short Count Formatted Traffic Counts";
		private const string DETAIL_FORM_HDG = @"Import Detail Formatted Traffic Counts";
		private const string NONFMTD_FORM_HDG = @"Import Non Formatted Detail Traffic Counts";
		private const string NONFMTS_FORM_HDG = @"Import Non Formatted Short Traffic Counts";
		
		#region Constructor
			private ImportCountsForm()
			{
				InitializeComponent();

				//set the controls images
				this._BrowseFolderButton.Image = Shared.Properties.Resources.folder_find;
				this._ImportButton.Image = Properties.Resources.ImportToDatabase_16x16;
				this._CancelButton.Image = Shared.Properties.Resources.cancel;

			}
		#endregion

		#region Public Methods
			public ImportCountsForm(string format, ViewManager viewManager, List<string> recentImportFiles, BuiltinMapLayer ModuleMapLayer) : this()
			{
				this._FormatBeingImported = format;

				//hide this check box for non summary format
				this._CheckBoxADT.Visible = false;

				// The backing field is set directly here, so the Disposed handler is never
				// attached to the manager passed in. Only a later assignment through the property
				// attaches it.
				this._ViewManager = viewManager;

				//Gather the Fips code and type for Roadsoft users.
				this._FipsCode = this.ViewManager.CurrentFrameworkVersionInfo.JurisdictionCode;
				this._FipsType = this.ViewManager.CurrentFrameworkVersionInfo.JurisdictionType;

				//Attempt to get the framework named version.
				this._FWver = this.ViewManager.CurrentFrameworkMapVersion;

				this._RecentImportFiles = recentImportFiles;

				// A null layer leaves the field unset. The label and renderer refreshes further
				// down are then skipped, but the summary and station cases still reload the layer
				// through the current view.
				if (ModuleMapLayer != null)
				{
					this._TrafficCountMapLayer = ModuleMapLayer;
				}
			}

			
		#endregion

		#region Events
			//Closes form.
			private void _CancelButton_Click(object sender, System.EventArgs e)
			{
			  this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			  this.Close();
			}

			private void _BrowseFolderButton_Click(object sender, EventArgs e)
			{
				try
				{
					string _SelectedDisplayText = string.Empty;
					using (OpenFileDialog _Dlg = new OpenFileDialog())
					{
						string _CurrentFile = this._PathComboBox.Text.Trim();
						if (!string.IsNullOrEmpty(_CurrentFile))
						{
							// A bare file name yields an empty directory, so the dialog opens in
							// its default folder.
							_Dlg.InitialDirectory = Path.GetDirectoryName(_CurrentFile);
							if (File.Exists(_CurrentFile))
							{
								_Dlg.FileName = Path.GetFileName(_CurrentFile);
							}
						}
						_Dlg.Title = "Browse For Traffic Count File";
						_Dlg.Filter = "Comma Separated File (*.csv)|*.csv"
							+ "| Text Files (*.txt)|*.txt"
							+ "|All Files (*.*)|*.*";
						_Dlg.FilterIndex = 1;

						if (_Dlg.ShowDialog(this) == DialogResult.Cancel)
						{
							return;
						}

						this._IncomingFile = _Dlg.FileName;
						_SelectedDisplayText = _Dlg.FileName;
					}

					// Guards the case where the dialog returns something other than Cancel without
					// a file name. Without it, the combo box would be cleared.
					if (string.IsNullOrEmpty(this._IncomingFile))
					{
						return;
					}

					this._PathComboBox.Text = _SelectedDisplayText;
				}
				catch (Exception ex)
				{
					ex.DisplayException(this);
				}
			}

			//Imports the count data.
			private void _ImportButton_Click(object sender, System.EventArgs e)
			{
				// The typed path is added to the recent list before it is validated, so a missing
				// file is still recorded as recent until the user chooses to remove it.
				this._TCSettings.AddTCImportPathToRecent(this._PathComboBox.Text);
				this._RecentImportFiles = this._TCSettings.RecentTCImportPaths;
				// Rebinding the combo box's data source refreshes its list and can change its
				// Text. Validation below reads that Text again.
				this._PathComboBox.DataSource = this._RecentImportFiles;

				//Validate Selected Path to Incoming File
				if (!ValidateImportCriteria())
				{
					return;
				}

				int _TotalBadRows = 0;
				int _TotalCountsAdded = 0;
				bool _ShowBadFmtMsg = false;

				//Counts for Resulting Import
				int _ResultStationCountAdded;
				int _ResultVolumeAdded;
				int _ResultClVolumeAdded;
				int _ResultADTadded;
				int _ResultFileSegmentSplits;
				
				// A format not listed here does nothing beyond the recent-file update and the
				// label refresh.
				switch (this._FormatBeingImported)
				{
					// The summary import reports several separate totals, so it builds its own
					// message instead of going through ShortCountResults.
					case SUMMARY:
						//Attempt to import the incoming file.
						_ResultStationCountAdded = 0;
						_ResultVolumeAdded = 0;
						_ResultClVolumeAdded = 0;
						_ResultADTadded = 0;
						_ResultFileSegmentSplits = 0;

						//Handler for summary format.
						this._SummaryFormat = new TrafficCount.ImportSummaryFmt();

						this._SummaryFormat.ProcessIncomingFile(this._IncomingFile, 
							this.ViewManager, this._FWver, this._CheckBoxHeader.Checked, 
							out _ShowBadFmtMsg, out _TotalBadRows, 
							out _ResultADTadded, out _ResultVolumeAdded, 
							out _ResultClVolumeAdded, out _ResultStationCountAdded, 
							out _ResultFileSegmentSplits);

						//Check for Summary Format Mismatch
						if (_ShowBadFmtMsg)
						{
							MessageBox.Show(this, 
								"Selected file is not in format expected.", 
								"Selected File Invalid", 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning);

							// A mismatched file ends the case here, so nothing is logged and the
							// layer is not reloaded.
							break;
						}

						//Build the summary of what was imported.
						string _ResultMessage;
						if (_TotalBadRows != 0)
						{
							_ResultMessage = "Traffic Count Import completed.  See result file for what did not import." + Environment.NewLine
								+ Environment.NewLine + "File of rows which did not import is in directory of incoming file." + Environment.NewLine
								+ "Bad Rows:  " + _TotalBadRows.ToString();
						}
						else
						{
							_ResultMessage = "Traffic Count Import completed successfully.";
						}

						_ResultMessage += Environment.NewLine + Environment.NewLine
							+ "Stations Added:  " + _ResultStationCountAdded.ToString() + Environment.NewLine
							+ "AADTs Added:  " + _ResultADTadded.ToString() + Environment.NewLine
							+ "ADTs and corresponding Volume History Added:  " + _ResultVolumeAdded.ToString() + Environment.NewLine
							+ "% Commercial Updated:  " + _ResultClVolumeAdded.ToString() + Environment.NewLine;

						if (_ResultFileSegmentSplits > 0)
						{
							_ResultMessage += "Segment Splits:  " + _ResultFileSegmentSplits.ToString() + Environment.NewLine;
						}

						MessageBox.Show(_ResultMessage, "Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);

						Log();

						//Now need to reload traffic count layer and its renderer.
						Core.View _SummaryView = this.ViewManager.CurrentView;
						// The traffic count layer is loaded again through the current view,
						// separately from the layer passed in at construction. It is then
						// repopulated so new stations and counts are drawn.
						BuiltinMapLayer _SummaryLayer = Core.View.LoadBuiltInLayer(ref _SummaryView, RoadsoftLayerType.TrafficCount);

						_SummaryLayer.Visible = true;
						_SummaryLayer.PopulateUserFeatureTable();
						_SummaryLayer.UpdateConditionalVisibilityData();
						_SummaryLayer.Update();

						break;
					case MISHORTCNT:
						// Triggers on TCOUNT_StationCountDetail are switched off only for the
						// length of this import and switched back on after the results are shown.
						// The ENABLE statement runs in a finally block, so the triggers come back
						// on even if the import or the results dialog throws.
						VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "ALTER TABLE [TCOUNT_StationCountDetail] DISABLE TRIGGER ALL ", null);
						try
						{
						//Attempt to import the incoming file.
						//Handler for Renteno Short Format
						this._MIformat = new TrafficCount.ImportMIFmt();
						
						//Start the import of file in the Renteno Short Format.
						this._MIformat.ProcessIncomingFile(this._IncomingFile, this._FWver, this._CheckBoxHeader.Checked, out _ShowBadFmtMsg, out _TotalBadRows, out _TotalCountsAdded);

						ShortCountResults(_ShowBadFmtMsg, _TotalBadRows, _TotalCountsAdded);
						}
						finally
						{
						VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "ALTER TABLE [TCOUNT_StationCountDetail] ENABLE TRIGGER ALL ", null);
						}
						break;
					case DETAILFMT:
						// Same trigger bracket as the Renteno short case. The form closes only
						// when the import reports success, so a failed detail import leaves the
						// dialog open for another attempt.
						VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "ALTER TABLE [TCOUNT_StationCountDetail] DISABLE TRIGGER ALL ", null);
						bool _ImportSuccess;
						try
						{
						//Attempt to import the incoming file.
						//Handler for detail short count.
						this._ShortCountFormat = new TrafficCount.ImportShortCountHourlyFmt();
						_ImportSuccess = this._ShortCountFormat.ProcessIncomingFile(this._IncomingFile, 
							this.ViewManager, this._FWver, this._CheckBoxHeader.Checked, 
							this._CheckBoxADT.Checked, 
							out _ShowBadFmtMsg, out _TotalBadRows, out _TotalCountsAdded);

						ShortCountResults(_ShowBadFmtMsg, _TotalBadRows, _TotalCountsAdded);
						}
						finally
						{
						VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "ALTER TABLE [TCOUNT_StationCountDetail] ENABLE TRIGGER ALL ", null);
						}
						if (_ImportSuccess)
						{
							this.Close();
						}
						
						break;
					case NONFMTD:
						// The results dialog and the layer refresh run only when
						// ProcessIncomingFile returns true. A false return shows nothing,
						// including no format or framework warning, but the triggers are still
						// re-enabled.
						VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "ALTER TABLE [TCOUNT_StationCountDetail] DISABLE TRIGGER ALL ", null);
						try
						{
						//Attempt to import the non-formatted detail counts file.
						//Handler for non-formatted detail count.
						this._NonFormatTDCount = new TrafficCount.ImportDetailCountNonFmt();

						if (this._NonFormatTDCount.ProcessIncomingFile(this._IncomingFile,
							this.ViewManager, this._FWver, this._CheckBoxHeader.Checked,
							this._CheckBoxADT.Checked,
							out _ShowBadFmtMsg, out _TotalBadRows, out _TotalCountsAdded))
						{
							ShortCountResults(_ShowBadFmtMsg, _TotalBadRows, _TotalCountsAdded);
						}
						}
						finally
						{
						VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "ALTER TABLE [TCOUNT_StationCountDetail] ENABLE TRIGGER ALL ", null);
						}
						break;
					case NONFMTS:
						VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "ALTER TABLE [TCOUNT_StationCountDetail] DISABLE TRIGGER ALL ", null);
						try
						{
						//Attempt to import the non-formatted short counts file.
						//Handler for non-formatted short count.
						this._NonFormatTSCount = new TrafficCount.ImportShortCountNonFmt();

						if (this._NonFormatTSCount.ProcessIncomingFile(this._IncomingFile,
							this.ViewManager, this._FWver, this._CheckBoxHeader.Checked,
							this._CheckBoxADT.Checked,
							out _ShowBadFmtMsg, out _TotalBadRows, out _TotalCountsAdded))
						{
							ShortCountResults(_ShowBadFmtMsg, _TotalBadRows, _TotalCountsAdded);
						}
						}
						finally
						{
						VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "ALTER TABLE [TCOUNT_StationCountDetail] ENABLE TRIGGER ALL ", null);
						}
						break;
					//No Import Data Sending stations as formatted data for other traffic counts.
					case STATIONS:
						//Handler for station import.
						this._StationData = new TrafficCount.ImportStationData();

						this._StationData.ProcessIncomingFile(this._IncomingFile, 
							this.ViewManager, this._FWver, this._CheckBoxHeader.Checked, 
							out _ShowBadFmtMsg, out _TotalBadRows, out _TotalCountsAdded);

						//Check if this is station format
						if (_ShowBadFmtMsg)
						{
							MessageBox.Show(this, 
								"Selected file is not in format expected.", 
								"Selected File Invalid", 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning);
							break;
						}

						//Same message just with handling of added stations.
						if (_TotalBadRows != 0)
						{
							MessageBox.Show("Station Import completed.  See result file for what did not import." + Environment.NewLine
								+ Environment.NewLine + "File of import results is in directory of incoming file." + Environment.NewLine
								+ "Not Processed:  " + _TotalBadRows.ToString() + "   Stations Added: " + _TotalCountsAdded.ToString(), 
								"Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							MessageBox.Show("Station Import completed successfully."  
								+ "   Stations Added: " + _TotalCountsAdded.ToString(), 
								"Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}

						Log();

						//Now need to reload traffic count layer and its renderer.
						Core.View _TCView = this.ViewManager.CurrentView;
						BuiltinMapLayer _TCLayer = Core.View.LoadBuiltInLayer(ref _TCView, RoadsoftLayerType.TrafficCount);

						_TCLayer.Visible = true;
						_TCLayer.PopulateUserFeatureTable();
						_TCLayer.UpdateConditionalVisibilityData();
						_TCLayer.Update();

						break;
				}

				//refresh the label data of the traffic count layer
				if (this._TrafficCountMapLayer != null)
				{
					this._TrafficCountMapLayer.RSLabelManager.UpdateLabelFieldData();
				}
			}
		#endregion

		private void ImportCountsForm_Load(object sender, EventArgs e)
		{
			//default this to checked for all imports
			this._CheckBoxHeader.Checked = true;

			this._PathComboBox.DataSource = this._RecentImportFiles;

			// The station format and any unknown format keep the default designer caption.
			switch (this._FormatBeingImported)
			{
				case SUMMARY:
					this.Text = SUMMARY_FORM_HDG;
					break;
				case MISHORTCNT:
					this.Text = MISHORTCNT_FORM_HDG;
					break;
				case DETAILFMT:
					this.Text = DETAIL_FORM_HDG;
					break;
				case NONFMTD:
					this.Text = NONFMTD_FORM_HDG;
					break;
				case NONFMTS:
					this.Text = NONFMTS_FORM_HDG;
					break;
			}
		}

		//check incoming file path object and validate existence
		private bool ValidateImportCriteria()
		{
			// Empty text fails quietly with no message. Whitespace-only text gets past this check
			// and is then trimmed to an empty path that does not exist.
			if (string.IsNullOrEmpty(this._PathComboBox.Text))
			{
				return false;
			}
			
			//Check to see if the selected file path exists.
			this._IncomingFile = this._PathComboBox.Text.Trim();

			try
			{
				// A path that is present but unreadable, or badly formed, throws from inside this
				// try. It is reported and treated as invalid.
				if (!File.Exists(this._IncomingFile))
				{
					if (MessageBox.Show(this, 
						"Selected File Not Found" + Environment.NewLine + "Remove From Recent Imports", 
						"File Not Found", 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Remove compares the trimmed path exactly, so an entry that differs only
						// in case or surrounding spaces is left in the list.
						this._RecentImportFiles.Remove(this._IncomingFile);
					}
					
					//keep track of the removed recent files for later action on App editor user config xml file
					this._RemovedRecentFiles.Add(this._IncomingFile);
					
					this._IncomingFile = string.Empty; //Clear out the incoming file name
					this._PathComboBox.Text = string.Empty;

					return false;
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
				return false;
			}
			return true;
		}

		//Get results from short count class
		private void ShortCountResults(
			bool _ShowBadFmtMsg, 
			int _TotalBadRows, 
			int _TotalCountsAdded)
		{
			if (_ShowBadFmtMsg == true)
			{
				// A count of -99 is the marker the importers use for a framework version mismatch.
				// It is tested before the zero case so it is never mistaken for an empty import.
				if (_TotalCountsAdded == -99)
				{
					MessageBox.Show(this, 
						"Framework version provided on incoming file does not match Roadsoft framework."
						+ "  File not imported.", 
						"Framework mismatch.  File not imported.", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					// With the bad-format flag set and a count other than 0 or -99, no message is
					// shown and nothing is logged or refreshed.
					if (_TotalCountsAdded == 0)
					{
						MessageBox.Show(this, 
							"Selected file is not in format expected.  Check start hour format." + Environment.NewLine + Environment.NewLine 
							+ "Note:  See support.example/help", "Selected File Invalid", 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			else
			{
				// Success branch: a nonzero bad-row count means rows were written to a result file
				// beside the incoming file.
				if (_TotalBadRows != 0)
				{
					MessageBox.Show("Traffic Count Import completed.  See result file for what did not import." + Environment.NewLine
						+ Environment.NewLine + "File of rows which did not import is in directory of incoming file." + Environment.NewLine
						+ "Bad Rows:  " + _TotalBadRows.ToString() + "   Counts Added: " + _TotalCountsAdded.ToString(), 
						"Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show("Traffic Count Import completed successfully."  
						+ "   Counts Added: " + _TotalCountsAdded.ToString(), 
						"Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				// Logged only on success. Format failures and framework mismatches leave no import
				// history entry.
				Log();
				//re-populate the user count renderer and update the data changes
				if (this._TrafficCountMapLayer != null)
				{
					this._TrafficCountMapLayer.PopulateUserFeatureTable();
					this._TrafficCountMapLayer.UpdateConditionalVisibilityData();
					this._TrafficCountMapLayer.Update();
				}
			}
		}

		//Traffic Count Log the Import file.
		private void Log()
		{
			//Reload the Log.
			DBVersionInfo.Load(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo);

			object[] parms =
							{
								"@ImportName", this._IncomingFile,
								"@DataType", "Traffic Count " + this._FormatBeingImported,
								"@LDCData", false,              //Is LDC data only
								"@RSUserName", Core.CoreUtils.GlobalUserInfo.UserName
							};

			//Log the import of this data set.
			VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.DBImportHistory_Insert", parms);
		}
	}
}
