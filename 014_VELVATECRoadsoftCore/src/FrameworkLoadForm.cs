/*
 * Shows a modal dialog that puts framework data into the shared local framework folder, by
 * downloading it from the cloud, by browsing to a version file, or by reusing data already there.
 * The static GetData builds the form with a caption and an optional version to match, and the
 * constructor decides which options are shown. Each load path builds a DistributionInfo for some
 * folder and hands it to CopyFWDataToFrameworkDataLocalFolder, which checks it, copies it on a
 * background delegate and closes the dialog with OK. Handlers share state through
 * _DistributionInfo and _FWVersionInfoToMatch, so they must be set before the copy step runs.
 */
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
	public partial class FrameworkLoadForm : RSLDCBaseForm
	{
		/// <summary>
		/// The distribution the next copy or "use current" acts on. The constructor leaves it set
		/// only for valid, matching local data; each load handler replaces it, and the copy step
		/// reads it.
		/// </summary>
		private DistributionInfo _DistributionInfo = null;
		/// <summary>
		/// The version the caller requires, or null to accept any. It also names the version to
		/// download, and the browse handler overwrites it with the version read from a local file.
		/// </summary>
		private FWVersionInfo _FWVersionInfoToMatch = null;
		/// <summary>
		/// Owns the spinner and tooltip components, and is disposed in Dispose.
		/// </summary>
		private IContainer components = null;
		private TableLayoutPanel	_TableLayoutPanel;
		private Panel				_DividerPanel3;
		private TextBox				_InfoTextBox;
		private Button				_CancelButton;
		private ProgressSpinnerControl _ProgressSpinner;
		private ToolTip _Tooltip;
		private Button _DownloadButton;
		private Label _LabelDownload;
		private Button _AdvancedOptionsButton;
		private TableLayoutPanel _TableLayoutPanelAdvanced;
		private Button _UseCurrentDataButton;
		private Button _LoadFromFolderButton;
		private Label _LabelBrowse;
		private Label _CurrentFWDataLabel;
		/// <summary>
		///		Get Framework Data via a form modal.
		/// </summary>
		/// <param name="ownerForm"></param>
		/// <returns>True if OK was pressed, false if canceled or closed.</returns>
		public static bool GetData( IWin32Window ownerForm )
		{
			// AllFWData keeps the default "Framework Data" caption, and the null match hides the
			// download controls and shows the folder options at once.
			return GetData( ownerForm, FrameworkLoadType.AllFWData, null );
		}

		/// <summary>
		/// Maps the load type to a display name used in the title and info text. Types without a
		/// case, AllFWData among them, keep "Framework Data". For Crash the title becomes "Roadsoft
		/// Crash Data Required". Returns true only when the dialog ends with OK, which happens
		/// after "use current" or a successful copy.
		/// </summary>
		public static bool GetData( IWin32Window ownerForm, FrameworkLoadType dataType, FWVersionInfo FWVersionInfoToMatch )
		{
			string whichData = "Framework Data";
			switch ( dataType )
			{
				case FrameworkLoadType.Basemap:
					whichData = "Basemap Data";
					break;
				case FrameworkLoadType.Bridge:
					whichData = "Bridge Data";
					break;
				case FrameworkLoadType.Crash:
					whichData = "Crash Data";
					break;
				case FrameworkLoadType.CrashReload:
					whichData = "Reloaded Crash Data";
					break;
			}
			// The form is disposed when the dialog closes, whatever result it returns.
			using ( FrameworkLoadForm form = new FrameworkLoadForm(whichData, FWVersionInfoToMatch) )
			{
				return form.ShowDialog( ownerForm ) == DialogResult.OK;
			}
		}

		/// <summary>
		/// A fixed folder under the system temp path. It is created on every read if missing, so
		/// callers can use the path without checking it.
		/// </summary>
		private String TempDownloadFolder
		{
			get
			{
				var tempia = Path.Combine( System.IO.Path.GetTempPath(), "RoadsoftFramework" );
				if( Directory.Exists( tempia ) == false )
				{
					Directory.CreateDirectory( tempia );
				}

				return tempia;
			}
		}

		/// <summary>
		/// Both templates take the data name as {0} and are filled in the constructor.
		/// </summary>
		private string _InfoTextCaption = "Roadsoft requires {0} to continue.";
		private string _FormTextCaption = "Roadsoft {0} Required";

		/// <summary>
		/// Sets images and captions, then picks the visible controls. Cloud download needs a
		/// Renteno match request. The existing local folder is offered only if it holds a valid
		/// distribution whose version equals the requested one.
		/// </summary>
		private FrameworkLoadForm( string whichData, FWVersionInfo FWVersionInfoToMatch )
		{
			InitializeComponent();

			this._CancelButton.Image = Shared.Properties.Resources.cancel;
			this._DownloadButton.Image = Properties.Resources.Web_Download;
			this._AdvancedOptionsButton.Image = Properties.Resources.widget_down;
			this._UseCurrentDataButton.Image = Shared.Properties.Resources.accept;
			this._LoadFromFolderButton.Image = Properties.Resources.openfolderHS;

			this.Text = String.Format( this._FormTextCaption, whichData );
			this._InfoTextBox.Text = String.Format( this._InfoTextCaption, whichData );
			this._FWVersionInfoToMatch = FWVersionInfoToMatch;

			//only visible for Renteno projects
			_DownloadButton.Visible = (this._FWVersionInfoToMatch != null && this._FWVersionInfoToMatch.IsRenteno);
			_LabelDownload.Visible = (this._FWVersionInfoToMatch != null && this._FWVersionInfoToMatch.IsRenteno);
			_AdvancedOptionsButton.Visible = (this._FWVersionInfoToMatch != null && this._FWVersionInfoToMatch.IsRenteno);
		    // The folder options show up front when there is no match request or when the
		    // requested data is not Renteno. For Renteno they wait behind Advanced Options.
		    _TableLayoutPanelAdvanced.Visible = ( this._FWVersionInfoToMatch == null || ( FWVersionInfoToMatch != null && !this._FWVersionInfoToMatch.IsRenteno) );

		    // Stays hidden unless the check below finds usable local data.
		    _CurrentFWDataLabel.Visible = false;
		    _UseCurrentDataButton.Visible = false;
			// A missing local folder skips the check and leaves _DistributionInfo null.
			if( Directory.Exists( SharedUtils.FrameworkDataLocalFolder ) )
		    {
		        try
		        {
		            this._DistributionInfo = new DistributionInfo(SharedUtils.FrameworkDataLocalFolder);
		            if (this._DistributionInfo.IsValid == true)
		            {
		                //if we got a match request and we aren't a match, don't allow reload.
		                if (this._FWVersionInfoToMatch != null && this._DistributionInfo.FrameworkVersionInfo != this._FWVersionInfoToMatch)
		                {
		                    this._DistributionInfo = null;
		                }
		            }
		            else
		            {
		                this._DistributionInfo = null;
		            }

		            if (this._DistributionInfo != null)
		            {
		                //all goods, let the user know exactly what is there.
		                this._CurrentFWDataLabel.Text = $"Current Framework data: {this._DistributionInfo.FrameworkVersionInfo.ToPrettyString()} (FW{this._DistributionInfo.FrameworkVersionInfo.MapVersion})";
		                this._CurrentFWDataLabel.Visible = true;
		                this._UseCurrentDataButton.Visible = true;
		            }
		        }
		        catch (Exception e)
		        {
		            // A failure while reading local data is only logged; the dialog still opens,
		            // offering browse and, for Renteno, download.
		            Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") Trying to load Distribution Info: " + e.ToHumanReadableString(), typeof(FrameworkLoadForm).Name);
		            this._DistributionInfo = null;
		        }
		    }
        }

		/// <summary>
		/// The same as passing a null match: no download, folder options shown at once.
		/// </summary>
		private FrameworkLoadForm( string whichData )
			: this(whichData, null )
		{
		}
		/// <summary>
		/// Disables every action button during a download or copy so no second operation can start;
		/// the completion paths call it again with true.
		/// </summary>
		private void ToggleControls(bool enabled)
		{
			this._CancelButton.Enabled = enabled;
			this._DownloadButton.Enabled = enabled;
			this._AdvancedOptionsButton.Enabled = enabled;
			this._LoadFromFolderButton.Enabled = enabled;
			this._UseCurrentDataButton.Enabled = enabled;
		}

		#region Event Handlers

        /// <summary>
        /// Only reveals the folder options; nothing in this form hides them again.
        /// </summary>
        private void _AdvancedOptionsButton_Click(object sender, EventArgs e)
        {
            try
            {
                this._TableLayoutPanelAdvanced.Visible = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Closes with Cancel, so GetData returns false.
        /// </summary>
        private void _CancelButton_Click( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		/// <summary>
		/// Downloads the requested version into the temp folder, checks it, then copies it. Being
		/// async void, it catches every exception itself and shows it, because nothing awaits it.
		/// </summary>
		private async void _DownloadButton_Click( object sender, EventArgs e )
		{
			try
			{
				// Without a version to match there is nothing to download.
				if ( _FWVersionInfoToMatch == null )
				{
					return;
				}

                //Download the specified FW version from the cloud, to temp folder.
                if ( !await DownloadFromCloud() ) { return; }

                // Rebuilt from the temp folder so the checks and the copy act on the downloaded
                // files.
                _DistributionInfo = new DistributionInfo( TempDownloadFolder );
			    // The old-format case is tested first, so it is reported even when files are also
			    // missing.
			    if ( !_DistributionInfo.IsValid || _DistributionInfo.OldDistributionVersion == true )
			    {
			        if ( _DistributionInfo.OldDistributionVersion == true )
			        {
			            MessageBox.Show( this, "The selected Distribution is not in the required format. Contact Roadsoft Tech Support.", "Invalid Framework Data", MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return;
			        }
			        else if( !_DistributionInfo.IsValid )
			        {
						String[] missingFiles = _DistributionInfo.MissingRequiredFiles.ToArray();
                        MessageBox.Show( this, "The distribution that was downloaded does not contain all required Roadsoft Framework files."
                                                                                + Environment.NewLine + "The following file(s) are missing:"
                                        + Environment.NewLine + string.Join(Environment.NewLine, missingFiles), "Invalid Framework Data", MessageBoxButtons.OK, MessageBoxIcon.Warning );
						return;
					}
                }

                //copy distribution to shared Framework Data Folder
                CopyFWDataToFrameworkDataLocalFolder();
            }
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		/// <summary>
		/// StartPosition is Manual in the designer, so Location set here is used. Example: an owner
		/// at (100,100) sized 800×600 with a 577×355 form gives X = 100 + 223/2 = 211 with integer
		/// division. The last step gives Advanced Options the same visibility as Download.
		/// </summary>
		private void Form_Load( object sender, EventArgs e )
		{
			//if we have an owner, center on that.
			Form roadsoftForm = this.Owner;
			if ( roadsoftForm == null )
			{
				this.StartPosition = FormStartPosition.CenterScreen;
			}
			else
			{
				this.Location = new System.Drawing.Point(
					roadsoftForm.Location.X + (roadsoftForm.Width - this.Width) / 2,
					roadsoftForm.Location.Y + (roadsoftForm.Height - this.Height) / 2
				);
			}

			//make sure that the bottons and label are in sync.
			_AdvancedOptionsButton.Visible = _DownloadButton.Visible;
		}
		/// <summary>
		/// Lets the user pick the version file, then loads the folder holding it. A complete folder
		/// is copied as-is. An incomplete folder whose version file is Renteno with a MapVersion
		/// makes the form download that version instead.
		/// </summary>
		private async void _LoadFromFolderButton_Click( object sender, EventArgs e )
		{
			try
			{
				string distributionFolder = String.Empty;
				string rdsrfsdbcFileName = String.Empty;

				//first try to open the FwVersionInfo folder.
				using ( OpenFileDialog dialog = new OpenFileDialog() )
				{
					// Opens in the local framework folder only when the constructor or an earlier
					// step left a distribution set.
					if ( _DistributionInfo != null )
					{
						dialog.InitialDirectory = SharedUtils.FrameworkDataLocalFolder;
					}
					dialog.FileName = FWVersionInfo.FWVER_FILE_NAME;
					// Description and pattern are both the exact file name, so only that file can
					// be picked.
					dialog.Filter = $"{FWVersionInfo.FWVER_FILE_NAME}|{FWVersionInfo.FWVER_FILE_NAME}";
					dialog.Title = string.Format( "Browse to the folder containing Roadsoft Framework Data  and select the file: {0}.", FWVersionInfo.FWVER_FILE_NAME );
					if ( dialog.ShowDialog( this ) == DialogResult.Cancel )
					{
						return;
					}
					// The folder is what gets loaded; the file name is kept only to read the
					// version file again below.
					distributionFolder = Path.GetDirectoryName( dialog.FileName );
					rdsrfsdbcFileName = Path.GetFileName( dialog.FileName );
				}
				// Guards against an empty result even though the dialog was confirmed.
				if ( distributionFolder.IsNullOrEmpty() || rdsrfsdbcFileName.IsNullOrEmpty() )
				{
					return;
				}

				//create our distribution object.
				_DistributionInfo = new DistributionInfo( distributionFolder );
			    if ( !_DistributionInfo.IsValid || _DistributionInfo.OldDistributionVersion == true )
			    {
			        //catch old distributions
			        if ( _DistributionInfo.OldDistributionVersion == true )
			        {
			            MessageBox.Show( this, "The selected Distribution is not in the required format. Contact Roadsoft Tech Support.", "Invalid Framework Data Path", MessageBoxButtons.OK, MessageBoxIcon.Error );
			            return;
			        }
			        // An incomplete folder can still hold a Renteno version file with a
			        // MapVersion. In that case the matching set is fetched from the cloud instead
			        // of reporting missing files.
			        FWVersionInfo localFVI = new FWVersionInfo(Path.Combine(distributionFolder, rdsrfsdbcFileName));
			        // A Renteno version with a MapVersion is enough to fetch the full set, so
			        // missing files are not reported here.
			        if ( localFVI.IsRenteno && localFVI.MapVersion != null )
			        {
			            //force the download
			            if (
			                MessageBox.Show(
			                    this,
			                    $"Roadsoft initialization file found for jurisdiction:{Environment.NewLine}{localFVI.ToString( true )}.{Environment.NewLine}{Environment.NewLine}Roadsoft will now download your framework files.",
			                    "Downloading Framework Data",
			                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information ) == DialogResult.OK )
			            {
			                // The temp folder path is read before the download, which empties and
			                // fills this same folder.
			                String downloadlocation = TempDownloadFolder;

			                //Download the specified FW version from the cloud, to temp folder.
			                _FWVersionInfoToMatch = localFVI;
			                if ( !await DownloadFromCloud() )
			                {
			                    return;
			                }

			                distributionFolder = downloadlocation;
			                _DistributionInfo = new DistributionInfo( distributionFolder );

			                //copy distribution to shared Framework Data Folder
			                CopyFWDataToFrameworkDataLocalFolder();
			            }
			            // Returns whether or not the user accepted the download; on Cancel the
			            // dialog stays open.
			            return;

			        }
			    }

			    // This is reached for folders that are complete, or incomplete without a Renteno
			    // version file. Old-format and missing-file cases are reported here.
			    if ( !_DistributionInfo.IsValid || _DistributionInfo.OldDistributionVersion == true )
			    {
			        //catch old distributions
			        if ( _DistributionInfo.OldDistributionVersion == true )
			        {
			            MessageBox.Show( this, "The selected Distribution is not in the required format. Contact Roadsoft Tech Support.", "Invalid Framework Data Path", MessageBoxButtons.OK, MessageBoxIcon.Error );
			            return;
			        }
			        // Reached only when files are missing; the message lists each missing file on
			        // its own line.
			        if ( !_DistributionInfo.IsValid )
			        {
						String[] missingFiles = _DistributionInfo.MissingRequiredFiles.ToArray();
						MessageBox.Show( this, "The path you have selected does not contain all required Roadsoft Framework files."
												+ Environment.NewLine + "The following file(s) are missing:"
												+ Environment.NewLine + string.Join( Environment.NewLine, missingFiles ), "Invalid Framework Data Path", MessageBoxButtons.OK, MessageBoxIcon.Warning );
						return;
					}
                }
                //copy distribution to shared Framework Data Folder
                CopyFWDataToFrameworkDataLocalFolder();
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

        /// <summary>
        /// Closes with OK without copying; the button is visible only when the constructor found
        /// valid local data matching any request.
        /// </summary>
        private void _UseCurrentDataButton_Click( object sender, EventArgs e )
        {
            try
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch ( Exception ex )
            {
                CommonUtils.DisplayException( ex, this );
            }
        }

        #endregion


		//copies the fw data to the local shared Framework Data folder.
		private void CopyFWDataToFrameworkDataLocalFolder()
		{
			// Set on the background thread and read in the completion callback; it stays false
			// when the copy throws.
			Boolean dataCopied = false;
			// The copy runs through BeginInvoke on this delegate, off the UI thread, so the UI is
			// touched only through DoOnUIThread.
			MethodInvoker copyFWData = new MethodInvoker( () =>
			{
				try
				{

				    //copy over the existing folder
				    var folder1 = _DistributionInfo.Folder;

                    // A trailing separator is added to both paths so that, for example, "C:\FW"
                    // and "C:\FW\" compare equal.
                    if (folder1.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
                    {
                        folder1 = folder1 + Path.DirectorySeparatorChar;
                    }

				    var folder2 = SharedUtils.FrameworkDataLocalFolder;

                    if (folder2.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
                    {
                        folder2 = folder2 + Path.DirectorySeparatorChar;
                    }

                    // When the source already is the local folder nothing is copied, but the
                    // result still counts as success.
                    if ( folder2.Equals( folder1, StringComparison.OrdinalIgnoreCase ) == false )
				    {
				        if (Directory.Exists(SharedUtils.FrameworkDataLocalFolder) == false)
				        {
				            Directory.CreateDirectory(SharedUtils.FrameworkDataLocalFolder);
				        }
                        // Deletes only the files directly in the local folder, not subfolders.
                        // Read-only flags are cleared first because File.Delete throws on
                        // read-only files.
                        foreach ( string file in Directory.GetFiles( SharedUtils.FrameworkDataLocalFolder ) )
				        {
				            if( ( File.GetAttributes( file ) & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
				            {
				                File.SetAttributes( file, FileAttributes.Normal );
				            }

				            File.Delete(file);
				        }

				        // Subscribed only for the copy so each copied file name updates the
				        // spinner; the callback removes it.
				        _DistributionInfo.DistributionFileCopied += _DistributionInfo_DistributionFileCopied;
				        _DistributionInfo.CopyFilesToSharedFWDataFolder();
                        
				    }

				    dataCopied = true;
				}
				catch ( Exception ex )
				{
					// The error is shown on the UI thread and dataCopied stays false, so the
					// dialog remains open.
					this.DoOnUIThread( delegate
					{
						CommonUtils.DisplayException( ex, this );
					} );
				}
			} );
			// Runs once the copy delegate finishes. EndInvoke completes the asynchronous call,
			// then the UI is restored and the dialog closes with OK only after a successful copy.
			AsyncCallback copyFWDataCallback = delegate ( IAsyncResult ar )
			{
				copyFWData.EndInvoke( ar );
				_DistributionInfo.DistributionFileCopied -= _DistributionInfo_DistributionFileCopied;
				this.DoOnUIThread( delegate
				{
					Cursor.Current = Cursors.Default;
					_ProgressSpinner.Visible = false;
					ToggleControls( true );

					if ( !dataCopied )
					{
						return;
					}

					this.DialogResult = DialogResult.OK;
					this.Close();
				} );
			};

			// All checks run on the UI thread before the copy starts; any failure returns early
			// without changing the UI state.
			if ( _DistributionInfo == null )
			{
				return;
			}
			if ( !_DistributionInfo.IsValid )
			{
				MessageBox.Show( this, "Framework Data Files not found in selected path.", "Load Framework Data", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			// A requested version must equal the selected one, compared with FWVersionInfo.Equals
			// and its second argument true; otherwise both versions are shown and nothing is
			// copied.
			if ( _FWVersionInfoToMatch != null && !_FWVersionInfoToMatch.Equals( this._DistributionInfo.FrameworkVersionInfo, true ) )
			{
				string msg = $"The Roadsoft Distribution you have selected:\n\t{_DistributionInfo.FrameworkVersionInfo.ToString(true)}\n\ndoes not match the expected Distribution:\n\t{_FWVersionInfoToMatch.ToString(true)}";
				MessageBox.Show( this, msg, "Load Framework Data", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			// Enters the busy state that the callback undoes.
			Cursor.Current = Cursors.WaitCursor;
			_ProgressSpinner.Text = "Copying FW Data Files...";
			_ProgressSpinner.Visible = true;
			ToggleControls( false );
			copyFWData.BeginInvoke( copyFWDataCallback, null );
		}

		/// <summary>
		/// Raised from the copy thread, so the spinner text is updated through DoOnUIThread.
		/// </summary>
		private void _DistributionInfo_DistributionFileCopied( string fileName )
		{
			this.DoOnUIThread( delegate
			{
				_ProgressSpinner.Text = String.Format( "Copying FW Data Files: {0}...", fileName );
				_ProgressSpinner.Refresh();
			} );
		}

		/// <summary>
		/// Downloads _FWVersionInfoToMatch into the temp folder and returns the download result. It
		/// returns false after showing any exception, so callers stop on false without further
		/// messages.
		/// </summary>
		private async Task<Boolean> DownloadFromCloud()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                _ProgressSpinner.Text = "Downloading Framework Data...";
                _ProgressSpinner.Visible = true;
                ToggleControls(false);

                var tempDownloadFolder = TempDownloadFolder;

                try
                {
                    //delete the temp folder's contents.
                    Array.ForEach(Directory.GetFiles(tempDownloadFolder), File.Delete);
                }
                catch (Exception e)
                {

                    Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") emptying temp Roadsoft Framework Folder: " + e.ToString(), typeof(FrameworkLoadForm).Name);

                }

                // The result is passed through as is; the busy state is cleared whether it is true
                // or false.
                Boolean resultz = await DownloadFramework.DownloadFromAzure(_FWVersionInfoToMatch, tempDownloadFolder);

                Cursor.Current = Cursors.Default;
                _ProgressSpinner.Visible = false;
                ToggleControls(true);

                return resultz;
            }
            catch (Exception e)
			{
			    // The busy state is undone before the error is shown, so the user can retry or
			    // cancel.
			    _ProgressSpinner.Visible = false;
				ToggleControls( true );
				CommonUtils.DisplayException( e, this );
				return false;
			}
		}

		/// <summary>
		/// Shows a downloading file name on the spinner, marshalled to the UI thread like the copy
		/// progress handler.
		/// </summary>
		private void UpdateProgressSpinnerText( String fileName )
		{
			this.DoOnUIThread( delegate
			{
				_ProgressSpinner.Text = String.Format( "Downloading Framework Data: {0}...", fileName );
				_ProgressSpinner.Refresh();
			} );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposes the designer container, and with it the spinner and tooltip, before the base
		/// form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out six rows: info text, download, Advanced Options, the folder options panel, a
		/// divider in the stretching row, and the spinner with Cancel. The folder panel starts
		/// hidden, and the constructor overwrites the placeholder texts and visibility.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._DividerPanel3 = new System.Windows.Forms.Panel();
			this._InfoTextBox = new System.Windows.Forms.TextBox();
			this._CancelButton = new System.Windows.Forms.Button();
			this._ProgressSpinner = new DALRINOR.WinForms.Controls.ProgressSpinnerControl(this.components);
			this._DownloadButton = new System.Windows.Forms.Button();
			this._LabelDownload = new System.Windows.Forms.Label();
			this._AdvancedOptionsButton = new System.Windows.Forms.Button();
			this._TableLayoutPanelAdvanced = new System.Windows.Forms.TableLayoutPanel();
			this._UseCurrentDataButton = new System.Windows.Forms.Button();
			this._LoadFromFolderButton = new System.Windows.Forms.Button();
			this._LabelBrowse = new System.Windows.Forms.Label();
			this._CurrentFWDataLabel = new System.Windows.Forms.Label();
			this._Tooltip = new System.Windows.Forms.ToolTip(this.components);
			this._TableLayoutPanel.SuspendLayout();
			this._TableLayoutPanelAdvanced.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AutoSize = true;
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._DividerPanel3, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._InfoTextBox, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 5);
			this._TableLayoutPanel.Controls.Add(this._ProgressSpinner, 0, 5);
			this._TableLayoutPanel.Controls.Add(this._DownloadButton, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._LabelDownload, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._AdvancedOptionsButton, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelAdvanced, 0, 3);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 6;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(561, 316);
			this._TableLayoutPanel.TabIndex = 1;
			// 
			// _DividerPanel3
			// 
			this._DividerPanel3.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._DividerPanel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel3, 3);
			this._DividerPanel3.Location = new System.Drawing.Point(3, 224);
			this._DividerPanel3.Name = "_DividerPanel3";
			this._DividerPanel3.Size = new System.Drawing.Size(554, 4);
			this._DividerPanel3.TabIndex = 3;
			// 
			// _InfoTextBox
			// 
			this._InfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._InfoTextBox.BackColor = System.Drawing.SystemColors.ButtonFace;
			this._TableLayoutPanel.SetColumnSpan(this._InfoTextBox, 3);
			this._InfoTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._InfoTextBox.Location = new System.Drawing.Point(3, 3);
			this._InfoTextBox.Multiline = true;
			this._InfoTextBox.Name = "_InfoTextBox";
			this._InfoTextBox.ReadOnly = true;
			this._InfoTextBox.Size = new System.Drawing.Size(555, 32);
			this._InfoTextBox.TabIndex = 16;
			this._InfoTextBox.TabStop = false;
			this._InfoTextBox.Text = "Roadsoft requires Framework Data and Shapes to continue.";
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(490, 288);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
			this._CancelButton.Size = new System.Drawing.Size(68, 25);
			this._CancelButton.TabIndex = 1;
			this._CancelButton.Text = "&Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
			// 
			// _ProgressSpinner
			// 
			this._ProgressSpinner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._ProgressSpinner.AnimationSpeed = ((short)(25));
			this._ProgressSpinner.BackColor = System.Drawing.SystemColors.Control;
			this._ProgressSpinner.CirclesColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
			this._TableLayoutPanel.SetColumnSpan(this._ProgressSpinner, 2);
			this._ProgressSpinner.IsTransperant = false;
			this._ProgressSpinner.Location = new System.Drawing.Point(3, 289);
			this._ProgressSpinner.Name = "_ProgressSpinner";
			this._ProgressSpinner.Size = new System.Drawing.Size(481, 23);
			this._ProgressSpinner.TabIndex = 20;
			this._ProgressSpinner.Text = "Status: Ready";
			this._ProgressSpinner.Visible = false;
			// 
			// _DownloadButton
			// 
			this._DownloadButton.AutoSize = true;
			this._DownloadButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._DownloadButton.Location = new System.Drawing.Point(3, 41);
			this._DownloadButton.Name = "_DownloadButton";
			this._DownloadButton.Padding = new System.Windows.Forms.Padding(1);
			this._DownloadButton.Size = new System.Drawing.Size(136, 25);
			this._DownloadButton.TabIndex = 23;
			this._DownloadButton.Text = "Download from Cloud";
			this._DownloadButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._DownloadButton.UseVisualStyleBackColor = true;
			this._DownloadButton.Click += new System.EventHandler(this._DownloadButton_Click);
			// 
			// _LabelDownload
			// 
			this._LabelDownload.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._LabelDownload.AutoSize = true;
			this._LabelDownload.Location = new System.Drawing.Point(145, 47);
			this._LabelDownload.Name = "_LabelDownload";
			this._LabelDownload.Size = new System.Drawing.Size(158, 13);
			this._LabelDownload.TabIndex = 24;
			this._LabelDownload.Text = "Requires an internet connection";
			// 
			// _AdvancedOptionsButton
			// 
			this._AdvancedOptionsButton.AutoSize = true;
			this._AdvancedOptionsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._AdvancedOptionsButton.Location = new System.Drawing.Point(3, 72);
			this._AdvancedOptionsButton.Name = "_AdvancedOptionsButton";
			this._AdvancedOptionsButton.Padding = new System.Windows.Forms.Padding(1);
			this._AdvancedOptionsButton.Size = new System.Drawing.Size(114, 25);
			this._AdvancedOptionsButton.TabIndex = 25;
			this._AdvancedOptionsButton.Text = "Advanced Options";
			this._AdvancedOptionsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._AdvancedOptionsButton.UseVisualStyleBackColor = true;
			this._AdvancedOptionsButton.Click += new System.EventHandler(this._AdvancedOptionsButton_Click);
			// 
			// _TableLayoutPanelAdvanced
			// 
			this._TableLayoutPanelAdvanced.AutoSize = true;
			this._TableLayoutPanelAdvanced.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelAdvanced.ColumnCount = 2;
			this._TableLayoutPanel.SetColumnSpan(this._TableLayoutPanelAdvanced, 3);
			this._TableLayoutPanelAdvanced.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelAdvanced.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelAdvanced.Controls.Add(this._UseCurrentDataButton, 0, 1);
			this._TableLayoutPanelAdvanced.Controls.Add(this._LoadFromFolderButton, 0, 0);
			this._TableLayoutPanelAdvanced.Controls.Add(this._LabelBrowse, 1, 0);
			this._TableLayoutPanelAdvanced.Controls.Add(this._CurrentFWDataLabel, 1, 1);
			this._TableLayoutPanelAdvanced.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelAdvanced.Location = new System.Drawing.Point(3, 103);
			this._TableLayoutPanelAdvanced.Name = "_TableLayoutPanelAdvanced";
			this._TableLayoutPanelAdvanced.RowCount = 2;
			this._TableLayoutPanelAdvanced.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelAdvanced.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelAdvanced.Size = new System.Drawing.Size(555, 62);
			this._TableLayoutPanelAdvanced.TabIndex = 26;
			this._TableLayoutPanelAdvanced.Visible = false;
			// 
			// _UseCurrentDataButton
			// 
			this._UseCurrentDataButton.AutoSize = true;
			this._UseCurrentDataButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._UseCurrentDataButton.Location = new System.Drawing.Point(3, 34);
			this._UseCurrentDataButton.Name = "_UseCurrentDataButton";
			this._UseCurrentDataButton.Padding = new System.Windows.Forms.Padding(1);
			this._UseCurrentDataButton.Size = new System.Drawing.Size(117, 25);
			this._UseCurrentDataButton.TabIndex = 25;
			this._UseCurrentDataButton.Text = "Use Current Data";
			this._UseCurrentDataButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._UseCurrentDataButton.UseVisualStyleBackColor = true;
			this._UseCurrentDataButton.Click += new System.EventHandler(this._UseCurrentDataButton_Click);
			// 
			// _LoadFromFolderButton
			// 
			this._LoadFromFolderButton.AutoSize = true;
			this._LoadFromFolderButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._LoadFromFolderButton.Location = new System.Drawing.Point(3, 3);
			this._LoadFromFolderButton.Name = "_LoadFromFolderButton";
			this._LoadFromFolderButton.Padding = new System.Windows.Forms.Padding(1);
			this._LoadFromFolderButton.Size = new System.Drawing.Size(104, 25);
			this._LoadFromFolderButton.TabIndex = 24;
			this._LoadFromFolderButton.Text = "Load From File";
			this._LoadFromFolderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._Tooltip.SetToolTip(this._LoadFromFolderButton, "Browse to load framework from a FWVersionInfo file.");
			this._LoadFromFolderButton.UseVisualStyleBackColor = true;
			this._LoadFromFolderButton.Click += new System.EventHandler(this._LoadFromFolderButton_Click);
			// 
			// _LabelBrowse
			// 
			this._LabelBrowse.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._LabelBrowse.AutoSize = true;
			this._LabelBrowse.Location = new System.Drawing.Point(126, 9);
			this._LabelBrowse.Name = "_LabelBrowse";
			this._LabelBrowse.Size = new System.Drawing.Size(138, 13);
			this._LabelBrowse.TabIndex = 26;
			this._LabelBrowse.Text = "Browse for Framework Data";
			// 
			// _CurrentFWDataLabel
			// 
			this._CurrentFWDataLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._CurrentFWDataLabel.AutoSize = true;
			this._CurrentFWDataLabel.Location = new System.Drawing.Point(126, 40);
			this._CurrentFWDataLabel.Name = "_CurrentFWDataLabel";
			this._CurrentFWDataLabel.Size = new System.Drawing.Size(77, 13);
			this._CurrentFWDataLabel.TabIndex = 27;
			this._CurrentFWDataLabel.Text = "FWData Info...";
			// 
			// FrameworkLoadForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new System.Drawing.Size(561, 316);
			this.Controls.Add(this._TableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.framework_data_icon;

            this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrameworkLoadForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FrameworkLoadForm";
			this.Load += new System.EventHandler(this.Form_Load);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this._TableLayoutPanelAdvanced.ResumeLayout(false);
			this._TableLayoutPanelAdvanced.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
