/*
 * Hosts a window that downloads UD-10 PDF files through a UD10Downloader, shows them in a PDF
 * viewer and lets the user save them. Three modes share the same controls: docked beside the crash
 * module (follows the selected crash), freeform (a fixed list of numbers, shown modally) and
 * search (one typed number). A download starts from Form_Shown, a crash selection, the Retry
 * button or a search, and always goes through DownloadFiles. The downloader's Completed event
 * comes back to _UD10Downloader_Completed, which merges or picks the file and queues viewer and
 * message updates on the UI thread. After a failure, _CurrentStatus becomes Waiting and a
 * 15-second timer keeps Retry disabled until it fires.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Crash.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Crash
{
    internal class UD10Form : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Set only by the docked-mode constructor; its CrashSelectionChanged event drives
        /// downloads, and Dispose unhooks it.
        /// </summary>
        private CrashDataManager _CrashDataManager;
        /// <summary>
        /// Numbers downloaded when the form is first shown; null in search mode and in docked mode
        /// when no crash with a positive UD-10 is selected.
        /// </summary>
        private List<int> _UD10s;
        /// <summary>
        /// Folder under the system temp path where the timeout placeholder PDF and merged PDFs are
        /// written.
        /// </summary>
        private string _TempFolder;
        private List<string> _InvalidUD10List;
        private UD10Downloader _UD10Downloader;
        /// <summary>
        /// File paths from the most recent Completed event; both save handlers do nothing while it
        /// is null or empty.
        /// </summary>
        private List<string> _DownloadedFiles;
        /// <summary>
        /// The handler the constructor attaches to the Save button, chosen by mode.
        /// </summary>
        private EventHandler _SaveButtonOnClick;
        private System.Windows.Forms.Timer _Timer;
        /// <summary>
        /// Gates DownloadFiles: while Waiting or Downloading, a new request is skipped unless the
        /// downloader reports it as already downloaded.
        /// </summary>
        private DownloadStatus _CurrentStatus;
        private UD10FormMode _Mode;
        private CrashModuleSettings _Settings;
        private IContainer components;
        private ContextMenuStrip _SaveContextMenu;
        private ToolStripMenuItem _SaveSeparateMenuItem;
        private ToolStripMenuItem _SaveSingleMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _CloseMenuItem;
        private ToolTip _ToolTip;
        private Button _SearchButton;
        private SearchTextBox _SearchTextBox;
        private Label _UnavailableLabel;
        private TableLayoutPanel _TableLayoutPanel;
        private ToolStrip _ToolStrip;
        private ToolStripButton _ImportButton;
        private ToolStripButton _SaveButton;
        private ProgressSpinnerControl _ProgressSpinner;
        private C1.Win.FlexViewer.C1FlexViewer _UD10Viewer;
        private C1.Win.BeldaTor.C1PdfDocumentSource _UD10PDF;

        /// <summary>
        /// Negative values, as declared. Failure statuses are never stored; SetImportButton turns
        /// them into Waiting.
        /// </summary>
        public enum DownloadStatus
        {
            NewUD10s = -1,
            DownloadSucceeded = -2,
            OnlyDownloadFailed = -3,
            SomeOfDownloadFailed = -4,
            AllMultiDownloadFailed = -5,
            WaitingPeriodExpired = -6,
            Waiting = -7,
            Downloading = -8
        }
        /// <summary>
        /// Fixed at construction; picks the Save behaviour, window size, search controls and how
        /// download results are reported.
        /// </summary>
        public enum UD10FormMode
        {
            DockedModule = -1,
            Freeform = -2,
            Search = -3
        }

        #region Public Static

        /// <summary>
        /// Displays the UD10 form for downloading specified UD10 PDF files.
        /// </summary>
        public static void DownloadUD10s(CrashModuleSettings settings, List<int> ud10Numbers)
        {
            // The using block disposes the form once the modal dialog closes.
            using (UD10Form viewer = new UD10Form(settings, ud10Numbers))
            {
                Form parentForm = null;
                // An active UD10Form is not used as owner, so a new viewer opened from inside
                // another one is not owned by it.
                if (Form.ActiveForm != null && Form.ActiveForm.GetType() != typeof(UD10Form))
                {
                    parentForm = Form.ActiveForm;
                }
                viewer.ShowDialog(parentForm);
            }
        }
        public static void ShowSearch(CrashModuleSettings settings, Form parentForm)
        {
            // An open UD10Form whose parent form is not the dock parent is shown again instead of
            // creating a second search window.
            List<UD10Form> ud10Forms = Application.OpenForms.OfType<UD10Form>()
                .Where(f => f.ParentForm != null && f.ParentForm.GetType() !=
                            typeof(CrashModuleDockParent)).ToList();
            if (ud10Forms.Any())
            {
                UD10Form form = ud10Forms.First();
                form.Show();
                return;
            }
            UD10Form search = new UD10Form(settings);
            search.Show(parentForm);
        }
        #endregion

        #region Private Attributes

        /// <summary>
        /// Swapping the downloader moves both event subscriptions, so only the current instance
        /// calls back into this form; setting it to null unhooks both.
        /// </summary>
        private UD10Downloader UD10Downloader
        {
            get => _UD10Downloader;
            set
            {
                if (_UD10Downloader == value) return;
                if (_UD10Downloader != null)
                {
                    _UD10Downloader.Completed -= _UD10Downloader_Completed;
                    _UD10Downloader.StatusUpdated -= _UD10Downloader_StatusUpdated;
                }
                _UD10Downloader = value;
                if (_UD10Downloader != null)
                {
                    _UD10Downloader.Completed += _UD10Downloader_Completed;
                    _UD10Downloader.StatusUpdated += _UD10Downloader_StatusUpdated;
                }
            }
        }
        /// <summary>
        /// Each timer assigned here gets a 15000 ms interval, so after a failure Retry stays
        /// disabled for 15 seconds before the Tick handler enables it.
        /// </summary>
        private System.Windows.Forms.Timer Timer
        {
            get => _Timer;
            set
            {
                if (_Timer == value) return;
                if (_Timer != null)
                {
                    Timer.Tick -= _Timer_Tick;
                }
                _Timer = value;
                if (_Timer != null)
                {
                    Timer.Interval = 15000; 
                    Timer.Tick += _Timer_Tick;
                }
            }
        }
        /// <summary>
        /// Docked constructor: the current crash is queued for download on Shown only when its
        /// UD-10 number is above zero; later selections are handled by the CrashSelectionChanged
        /// handler.
        /// </summary>
        public UD10Form(CrashDataManager crashDataManager, CrashModuleSettings settings)
            : this(settings, UD10FormMode.DockedModule)
        {
            _CrashDataManager = crashDataManager;
            _CrashDataManager.CrashSelectionChanged += _CrashDataManager_CrashSelectionChanged;
            if (_CrashDataManager.CurrentCrashData != null && _CrashDataManager.CurrentCrashData.UD10 > 0)
            {
                _UD10s = new List<int>() { _CrashDataManager.CurrentCrashData.UD10 };
            }
        }
        private UD10Form(CrashModuleSettings settings,List<int> crashes)
            : this(settings, UD10FormMode.Freeform)
        {
            _UD10s = crashes;
            // Saving to separate files only applies when more than one number was requested.
            _SaveSeparateMenuItem.Visible = _UD10s.Count > 1;
            Text = "UD-10 Viewer";
        }
        private UD10Form(CrashModuleSettings settings) 
            : this(settings, UD10FormMode.Search)
        {
            Text = "UD-10 Search";
        }
        /// <summary>
        /// Shared setup called by every other constructor before its own body runs.
        /// </summary>
        private UD10Form(CrashModuleSettings settings, UD10FormMode mode)
        {
            InitializeComponent();
            _Settings = settings;
            _SaveSeparateMenuItem.Image = Resources.disk_multiple;
            _SaveSingleMenuItem.Image = Shared.Properties.Resources.disk;
            _SearchButton.Image = Shared.Properties.Resources.find;
            _ImportButton.Image = Resources.DownloadToFolder;
            _SaveButton.Image = Shared.Properties.Resources.disk;
            _Mode = mode;
            switch (mode)
            {
                case UD10FormMode.DockedModule:
                    // Docked mode has no menu: Save goes straight to the single-file save dialog.
                    this._SaveButtonOnClick = this._SaveSingleMenuItem_Click;
                    break;
                case UD10FormMode.Freeform:
                    _SaveButtonOnClick = this._SaveButton_Click;
                    // Freeform and search windows take 85% of the working-area height and 60% of
                    // its width; a 1040 by 1920 area gives 884 by 1152.
                    int htForm = Screen.GetWorkingArea(this).Height;
                    int wtForm = Screen.GetWorkingArea(this).Width;
                    this.Height = Convert.ToInt32(htForm * .85);
                    this.Width = Convert.ToInt32(wtForm * .6);
                    this.CenterToParent();
                    break;
                case UD10FormMode.Search:
                    _SaveButtonOnClick = this._SaveButton_Click;
                    _SearchTextBox.Visible = true;
                    _SearchButton.Visible = true;
                    htForm = Screen.GetWorkingArea(this).Height;
                    wtForm = Screen.GetWorkingArea(this).Width;
                    this.Height = Convert.ToInt32(htForm * .85);
                    this.Width = Convert.ToInt32(wtForm * .6);
                    this.CenterToParent();
                    // Search mode starts with the viewer hidden and Retry disabled until a number
                    // has been searched.
                    _UD10Viewer.Visible = false;
                    _ImportButton.Enabled = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            _SaveButton.Click += _SaveButtonOnClick;
            // UD10Downloader here is the class name, not the property, so UD10TEMPFOLDER is the
            // downloader's static folder name.
            _TempFolder = Path.Combine(Path.GetTempPath(), UD10Downloader.UD10TEMPFOLDER);
            this._InvalidUD10List = new List<string>();
            // Assigned through the property so the Completed and StatusUpdated handlers are
            // attached.
            UD10Downloader = new UD10Downloader(_Settings);
            Timer = new System.Windows.Forms.Timer();
            // Releases the PDF source, viewer and cancellation source when the form is disposed.
            Disposed += (sender, args) =>
            {
                _UD10PDF.Dispose();
                _UD10Viewer.Dispose();
                tokenSource.Dispose();
            };
        }
        #endregion

        #region Event Handlers

        private void _CloseMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _CrashDataManager_CrashSelectionChanged(object sender, EventArgs e)
        {
            // Resetting to NewUD10s clears any Waiting state, so the new crash's download is not
            // blocked by an earlier failure; stopping the timer keeps a pending Tick from
            // re-enabling Retry.
            SetImportButton(DownloadStatus.NewUD10s);
            _UnavailableLabel.Visible = false;
            Timer.Stop();
            try
            {
                if (_CrashDataManager.CurrentCrashData != null)
                {
                    DownloadFiles(_CrashDataManager.CurrentCrashData.UD10);
                }
            }
            catch (Exception exc)
            {
                // The error is shown through DoOnUIThread, so the message box is raised on the UI
                // thread.
                this.DoOnUIThread(
                    (MethodInvoker) delegate
                    {
                        CommonUtils.DisplayException(exc, this);
                    });
            }
        }
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // Only freeform mode and docked mode with a crash already selected have numbers to
                // fetch on first display.
                if (_UD10s != null)
                {
                    Timer.Stop();
                    _ProgressSpinner.Text = "Downloading UD-10 files...";
                    _ProgressSpinner.Visible = true;
                    SetImportButton(DownloadStatus.NewUD10s);
                    DownloadFiles(_UD10s);
                }
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }
        private void _ImportButton_Click(object sender, EventArgs e)
        {
            try
            {
                Timer.Stop();
                // Search mode has no case here; its Retry button starts disabled.
                switch (_Mode) {
                    case UD10Form.UD10FormMode.DockedModule:
                        SetImportButton(DownloadStatus.NewUD10s);
                        // Retries the current crash's UD-10; a failure here is caught and shown
                        // below.
                        DownloadFiles(_CrashDataManager.CurrentCrashData.UD10);
                        break;
                    case UD10Form.UD10FormMode.Freeform:
                        _ProgressSpinner.Text = "Downloading UD-10 files...";
                        _ProgressSpinner.Visible = true;
                        SetImportButton(DownloadStatus.NewUD10s);
                        DownloadFiles(_UD10s);
                        break;
                }
            }
            catch (Exception exc)
            {
                this.DoOnUIThread(
                    (MethodInvoker)delegate
                    {
                        CommonUtils.DisplayException(exc, this);
                    });
            }
        }
        private void _SaveSeparateMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_DownloadedFiles == null) return;
                if (_DownloadedFiles.Count == 0) return;
                string selectedPath = string.Empty;
                DialogResult pathBrowse =
                    FolderBrowserDialogHelper.ShowDialog(this, "Select a folder to save the UD-10 PDF files to:",
                        true, ref selectedPath);
                // Cancel or an empty folder choice ends without copying.
                if (pathBrowse == DialogResult.Cancel || string.IsNullOrEmpty(selectedPath)) return;
                foreach (string downloadedFile in _DownloadedFiles)
                {
                    // Each file keeps its own name and overwrites any file of that name in the
                    // chosen folder.
                    File.Copy(downloadedFile, Path.Combine(selectedPath, Path.GetFileName(downloadedFile)),
                        true);
                }
                // Confirmation tooltip at the form's top-left corner for two seconds.
                _ToolTip.Show("UD-10 PDF File(s) copied to folder.", this, 0, 0, 2000);
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        private void _SaveSingleMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_DownloadedFiles == null) return;
                if (_DownloadedFiles.Count == 0) return;
                using (SaveFileDialog fileBrowser = new SaveFileDialog())
                {
                    fileBrowser.DefaultExt = "pdf";
                    fileBrowser.FileName = "CombinedUD-10s.pdf";
                    // The default name is the combined one unless exactly one file was downloaded,
                    // in which case that file's own name is offered.
                    if (_DownloadedFiles.Count == 1)
                    {
                        fileBrowser.FileName = Path.GetFileName(_DownloadedFiles[0]);
                    }
                    fileBrowser.Filter = "PDF Files (*.pdf)|*.pdf";
                    fileBrowser.Title = "Save UD-10 PDF File";
                    DialogResult fileBrowse = fileBrowser.ShowDialog(this);
                    if (fileBrowse == DialogResult.Cancel) return;
                    // Copies whatever PDF the viewer currently has loaded, which is the merged
                    // file when several were downloaded, overwriting the chosen target.
                    File.Copy(_UD10PDF.DocumentLocation, fileBrowser.FileName, true);
                }
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }
        /// <summary>
        /// Runs when the downloader finishes. Results with more than one file are merged into one
        /// new PDF; the viewer and message updates are queued on a task that marshals to the UI
        /// thread, using a token cancelled at FormClosing.
        /// </summary>
        private void _UD10Downloader_Completed(object sender, UD10DownloaderCompletedEventArgs e)
        {
            string fileToView;
            var token = tokenSource.Token;
            // A completion arriving while or after the form is disposed is ignored.
            if (Disposing || IsDisposed) return;
            string errorPDFfile = Path.Combine(_TempFolder, "pdfName.pdf");
            // Writes the timeout placeholder PDF, loaded in place of a document when nothing was
            // downloaded.
            File.WriteAllBytes(errorPDFfile, Resources.UD10_Timeout_Try5);
            _DownloadedFiles = e.DownloadedFileList;
            try
            {
                if (_DownloadedFiles.Count > 1)
                {
                    this.DoOnUIThread(
                     (MethodInvoker)delegate
                     {
                         _ProgressSpinner.Text = "Merging UD-10 Documents...";
                     });
                    // A new GUID in each merged file's name keeps repeated merges from colliding
                    // in the temp folder.
                    fileToView = Path.Combine(_TempFolder,
                        string.Format("CombinedUD10Final_{0}.pdf", Guid.NewGuid()));
                    UD10Downloader.MergePDFFiles(_DownloadedFiles, fileToView);
                }
                else
                {
                    fileToView = e.DownloadedFile;
                }
                Task.Run(() =>
                        this.DoOnUIThread(
                        (MethodInvoker) delegate
                        {
                            if (_Mode == UD10FormMode.DockedModule || _Mode == UD10FormMode.Search)
                            {
                                // Docked and search modes: nothing downloaded means a failure. A
                                // download exception is shown and the Waiting state set directly;
                                // otherwise DownloadMessaging reports it, which in search mode
                                // shows a not-found box and sets the same state.
                                if (_DownloadedFiles.Count == 0)
                                {
                                    if (e.DownloadException != null)
                                    {
                                        CommonUtils.DisplayException(e.DownloadException, this);
                                        SetImportButton(DownloadStatus.OnlyDownloadFailed);
                                    }
                                    else
                                    {
                                        DownloadMessaging(DownloadStatus.OnlyDownloadFailed);
                                    }
                                    // Search mode leaves the viewer as it was instead of showing
                                    // the placeholder.
                                    if (_Mode == UD10FormMode.Search) return;
                                    LoadPDF(errorPDFfile);
                                    _UD10Viewer.Visible = true;
                                }
                                else
                                {
                                    LoadPDF(fileToView);
                                    _UD10Viewer.Visible = true;
                                    DownloadMessaging(DownloadStatus.DownloadSucceeded);
                                }
                            }
                    
                            if (_Mode == UD10FormMode.Freeform)
                            {
                                // Freeform mode: none of the list downloaded shows the placeholder
                                // and starts the retry wait.
                                if (_DownloadedFiles.Count == 0)
                                {
                                    if (e.DownloadException != null)
                                    {
                                        CommonUtils.DisplayException(e.DownloadException, this);
                                        SetImportButton(DownloadStatus.AllMultiDownloadFailed);
                                    }
                                    else
                                    {
                                        DownloadMessaging(DownloadStatus.AllMultiDownloadFailed);
                                    }
                                    LoadPDF(errorPDFfile);
                                    _UD10Viewer.Visible = true;
                                    return;
                                }
                                LoadPDF(fileToView);
                                _UD10Viewer.Visible = true;
                                // Some numbers failed: they go into a one-column table shown in a
                                // read-only list before the wait starts.
                                if (e.InvalidUD10List.Count > 0 && _UD10s != null)
                                {
                                    using (DataTable invalidList = new DataTable())
                                    {
                                        invalidList.Columns.Add("UD-10 Number", typeof(string));
                                        foreach (int ud10 in e.InvalidUD10List)
                                        {
                                            DataRow row = invalidList.NewRow();
                                            row[0] = ud10;
                                            invalidList.Rows.Add(row);
                                        }
                                        DownloadMessaging(DownloadStatus.SomeOfDownloadFailed, invalidList);
                                    }
                                }
                                else
                                {
                                    DownloadMessaging(DownloadStatus.DownloadSucceeded);
                                }              
                            }
                        }), token);
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
            finally
            {
                // The spinner is hidden through the same cancellable UI-thread queue whether the
                // update succeeded or threw.
                Task.Run(() =>
                        this.DoOnUIThread(
                        (MethodInvoker)delegate
                        {
                            _ProgressSpinner.Visible = false;
                        })
                    , token);
            }
        }
        /// <summary>
        /// Each load disposes the previous document source and creates a new one in the form's
        /// component container, so the last one is released with the form.
        /// </summary>
        private void LoadPDF(string pdf)
        {
            _UD10PDF.Dispose();
            _UD10PDF = new C1.Win.BeldaTor.C1PdfDocumentSource(components);
            _UD10PDF.LoadFromFile(pdf);
            _UD10Viewer.DocumentSource = _UD10PDF;
        }

        private void _UD10Downloader_StatusUpdated(object sender, UD10DownloaderStatusEventArgs e)
        {
            // Progress comes in on the downloader's thread; text is set on the UI thread and
            // Update repaints the spinner at once.
            this.DoOnUIThread(
                (MethodInvoker) delegate
                {
                    _ProgressSpinner.Text = $"Downloading UD-10 file: {e.Message} [{e.PctDone}%]";
                    _ProgressSpinner.Update();
                });
        }
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the save menu at the mouse position (freeform and search modes).
                this._SaveContextMenu.Show(Cursor.Position.X, Cursor.Position.Y);
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this.ParentForm);
            }
        }

        private void _SearchButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Only search mode may start a search.
                if (_Mode != UD10FormMode.Search) return;
                SearchForUD10();
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // A key code cast to a character passes when it is a digit: D0 to D9 have codes 48
                // to 57, the same as '0' to '9'. Return and Backspace also pass; every other key
                // is suppressed.
                if (Char.IsNumber((Char)e.KeyCode) || e.KeyCode == Keys.Return || e.KeyCode == Keys.Back)
                    return;
                e.SuppressKeyPress = true;
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        private void _Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // End of the 15-second wait: enables Retry and stops the timer so it fires once.
                SetImportButton(DownloadStatus.WaitingPeriodExpired);
                Timer.Stop();
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this.ParentForm);
            }
        }
        /// <summary>
        /// Shows the user-facing message for a status, then passes the status to SetImportButton;
        /// the table is used only for SomeOfDownloadFailed.
        /// </summary>
        private void DownloadMessaging(DownloadStatus messageType, DataTable table)
        {
            switch (messageType)
            {
                case DownloadStatus.OnlyDownloadFailed:
                    if (_Mode == UD10FormMode.Search)
                    {
                        MessageBox.Show(this, "UD-10 Not Found", "UD-10 Search", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    // The red "unavailable" label is shown for a single-number failure in docked
                    // and search modes.
                    _UnavailableLabel.Visible = true;
                    SetImportButton(messageType);
                    break;
                case DownloadStatus.SomeOfDownloadFailed:
                    using (SelectListForm invalidForm = SelectListForm.GetReadOnlyGrid(table,
                        "UD-10 Files Not Downloaded",
                        "The following list contains UD-10s that were unable to be downloaded at this time."))
                    {
                        invalidForm.ShowDialog(this);
                    }
                    SetImportButton(messageType);
                    break;

                case DownloadStatus.AllMultiDownloadFailed:
                    MessageBox.Show(this, "None of the selected UD-10s were available for download.",
                        "View UD-10s", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetImportButton(messageType);
                    break;
                // Reached only for a value outside the enum, since every named status has a case.
                default:
                    throw new ArgumentOutOfRangeException("messageType", messageType, null);
                case DownloadStatus.Downloading:
                case DownloadStatus.Waiting:
                case DownloadStatus.WaitingPeriodExpired:
                case DownloadStatus.DownloadSucceeded:
                case DownloadStatus.NewUD10s:
                    SetImportButton(messageType);
                    break;
            }
        }
        private void DownloadMessaging(DownloadStatus messageType)
        {
            DownloadMessaging(messageType, null);
        }
        /// <summary>
        /// Maps a status to Retry's enabled state and _CurrentStatus. A failure stores Waiting and
        /// starts the timer; Downloading and Waiting change nothing.
        /// </summary>
        private void SetImportButton(DownloadStatus success)
        {
            switch (success)
            {
                case DownloadStatus.NewUD10s:
                    _ImportButton.Enabled = false;
                    _CurrentStatus = success;
                    break;
                case DownloadStatus.DownloadSucceeded:
                    _ImportButton.Enabled = false;
                    _CurrentStatus = success;
                    break;
                case DownloadStatus.AllMultiDownloadFailed:
                case DownloadStatus.SomeOfDownloadFailed:
                case DownloadStatus.OnlyDownloadFailed:
                    _ImportButton.Enabled = false;
                    // Storing Waiting makes DownloadFiles skip new requests until the timer or a
                    // reset changes it.
                    _CurrentStatus = DownloadStatus.Waiting;
                    Timer.Start();
                    break;
                case DownloadStatus.WaitingPeriodExpired:
                    _ImportButton.Enabled = true;
                    _CurrentStatus = success;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("success", success, null);
                case DownloadStatus.Downloading:
                case DownloadStatus.Waiting:
                    break;
            }
        }
        /// <summary>
        /// Skips the request while Waiting or Downloading, unless the downloader reports every
        /// number as already downloaded. In Waiting, the timeout placeholder PDF is loaded into the
        /// current document source instead.
        /// </summary>
        private void DownloadFiles(List<int> ud10s)
        {
            if ((_CurrentStatus == DownloadStatus.Waiting || _CurrentStatus == DownloadStatus.Downloading) && !UD10Downloader.AllUD10downloaded(ud10s))
            {
                if (_CurrentStatus == DownloadStatus.Waiting)
                {
                    string pdfName = Path.Combine(_TempFolder, "pdfName.pdf");
                    File.WriteAllBytes(pdfName, Resources.UD10_Timeout_Try5);
                    _UD10PDF.LoadFromFile(pdfName);
                }
                return;
            }
            // Marks the form busy before starting, so overlapping requests are held back until
            // Completed sets another status.
            _CurrentStatus = DownloadStatus.Downloading;
            UD10Downloader.Download(ud10s);
        }
        /// <summary>
        /// Single-number version of the list overload, with the same Waiting and Downloading rules.
        /// </summary>
        private void DownloadFiles(int ud10)
        {
            if ((_CurrentStatus == DownloadStatus.Waiting || _CurrentStatus == DownloadStatus.Downloading) && !UD10Downloader.UD10downloaded(ud10))
            {
                if (_CurrentStatus == DownloadStatus.Waiting)
                {
                    string pdfName = Path.Combine(_TempFolder, "pdfName.pdf");
                    File.WriteAllBytes(pdfName, Resources.UD10_Timeout_Try5);
                    _UD10PDF.LoadFromFile(pdfName);
                }
                return;
            }
            _CurrentStatus = DownloadStatus.Downloading;
            UD10Downloader.Download(ud10);
        }

        private void SearchForUD10()
        {
            int ud10Serach = 0;
            // Any text that does not parse as an Int32 is rejected with a message before any state
            // changes.
            if (!Int32.TryParse(_SearchTextBox.Text, out ud10Serach))
            {
                MessageBox.Show(this, "Value must be numeric", "Invalid UD-10 Value", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Same reset as a crash selection change: clears the Waiting state, hides the label
            // and stops the timer, so every search gets a new attempt.
            SetImportButton(DownloadStatus.NewUD10s);
            _UnavailableLabel.Visible = false;
            Timer.Stop();
            DownloadFiles(ud10Serach);
        }

        private void _TableLayoutPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Cancelled at FormClosing so queued UI updates from Completed do not start after the form
        /// closes; disposed in the Disposed handler.
        /// </summary>
        private CancellationTokenSource tokenSource = new CancellationTokenSource();

        private void UD10Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (UD10Downloader != null)
            { 
                // Detached first so a completion arriving during closing no longer reaches this
                // form.
                UD10Downloader.Completed -= _UD10Downloader_Completed;
            }
            tokenSource.Cancel();
        }
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (UD10Downloader != null) {
                    // Setting the property to null detaches both downloader events.
                    UD10Downloader = null;
                }
                if (this.components != null) {
                    // Disposes the container-owned parts: the context menu, tooltip, spinner and
                    // the current PDF source.
                    this.components.Dispose();
                }
                try {
                    if (this._CrashDataManager != null) {
                        // Unhooked so the crash data manager no longer calls into a disposed form;
                        // any exception here is written to trace output.
                        this._CrashDataManager.CrashSelectionChanged -= this._CrashDataManager_CrashSelectionChanged;
                    }
                }
                catch (Exception ex) {
                    global::System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking CrashDataManager.CrashSelectionChanged: " + ex.ToString(), typeof(UD10Form).Name);
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Lays out five rows: toolstrip, search box with button, progress spinner, unavailable
        /// label, and the viewer, which fills the remaining height. The search button is the
        /// AcceptButton, so Enter in the search box runs a search; Shown and FormClosing are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._SaveContextMenu = new ContextMenuStrip(this.components);
            this._SaveSeparateMenuItem = new ToolStripMenuItem();
            this._SaveSingleMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this._CloseMenuItem = new ToolStripMenuItem();
            this._ToolTip = new ToolTip(this.components);
            this._SearchButton = new Button();
            this._SearchTextBox = new SearchTextBox();
            this._UnavailableLabel = new Label();
            this._ProgressSpinner = new ProgressSpinnerControl(this.components);
            this._ToolStrip = new ToolStrip();
            this._ImportButton = new ToolStripButton();
            this._SaveButton = new ToolStripButton();
            this._TableLayoutPanel = new TableLayoutPanel();
            this._UD10Viewer = new C1.Win.FlexViewer.C1FlexViewer();
            this._UD10PDF = new C1.Win.BeldaTor.C1PdfDocumentSource(this.components);
            this._SaveContextMenu.SuspendLayout();
            this._ToolStrip.SuspendLayout();
            this._TableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)this._UD10Viewer).BeginInit();
            this.SuspendLayout();
            // 
            // _SaveContextMenu
            // 
            this._SaveContextMenu.Items.AddRange(new ToolStripItem[] {
                this._SaveSeparateMenuItem,
                this._SaveSingleMenuItem});
            this._SaveContextMenu.Name = "_SaveContextMenu";
            this._SaveContextMenu.Size = new Size(146, 48);
            // 
            // _SaveSeparateMenuItem
            // 
            this._SaveSeparateMenuItem.Name = "_SaveSeparateMenuItem";
            this._SaveSeparateMenuItem.Size = new Size(145, 22);
            this._SaveSeparateMenuItem.Text = "Separate Files";
            this._SaveSeparateMenuItem.ToolTipText = "Save the downloaded UD-10 pdfs as individual files.";
            this._SaveSeparateMenuItem.Click += this._SaveSeparateMenuItem_Click;
            // 
            // _SaveSingleMenuItem
            // 
            this._SaveSingleMenuItem.Name = "_SaveSingleMenuItem";
            this._SaveSingleMenuItem.Size = new Size(145, 22);
            this._SaveSingleMenuItem.Text = "Single File";
            this._SaveSingleMenuItem.ToolTipText = "Save the downloaded UD-10 pdfs as a combined single file.";
            this._SaveSingleMenuItem.Click += this._SaveSingleMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(100, 6);
            // 
            // _CloseMenuItem
            // 
            this._CloseMenuItem.Name = "_CloseMenuItem";
            this._CloseMenuItem.Size = new Size(103, 22);
            this._CloseMenuItem.Text = "&Close";
            this._CloseMenuItem.Click += this._CloseMenuItem_Click;
            // 
            // _SearchButton
            // 
            this._SearchButton.Anchor = AnchorStyles.Left;
            this._SearchButton.AutoSize = true;
            this._SearchButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._SearchButton.Location = new Point(230, 28);
            this._SearchButton.Name = "_SearchButton";
            this._SearchButton.Padding = new Padding(1);
            this._SearchButton.Size = new Size(24, 24);
            this._SearchButton.TabIndex = 5;
            this._SearchButton.UseVisualStyleBackColor = true;
            this._SearchButton.Visible = false;
            this._SearchButton.Click += this._SearchButton_Click;
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Location = new Point(3, 28);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchPrompt = "Search by UD-10";
            this._SearchTextBox.Size = new Size(221, 24);
            this._SearchTextBox.TabIndex = 4;
            this._SearchTextBox.Visible = false;
            this._SearchTextBox.KeyDown += this._SearchTextBox_KeyDown;
            // 
            // _UnavailableLabel
            // 
            this._UnavailableLabel.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._UnavailableLabel, 2);
            this._UnavailableLabel.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._UnavailableLabel.ForeColor = Color.FromArgb(192, 0, 0);
            this._UnavailableLabel.Location = new Point(3, 121);
            this._UnavailableLabel.Name = "_UnavailableLabel";
            this._UnavailableLabel.Size = new Size(381, 31);
            this._UnavailableLabel.TabIndex = 2;
            this._UnavailableLabel.Text = "Selected UD-10 Unavailable";
            this._UnavailableLabel.Visible = false;
            // 
            // _ProgressSpinner
            // 
            this._ProgressSpinner.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._ProgressSpinner.AnimationSpeed = 25;
            this._ProgressSpinner.BackColor = SystemColors.Control;
            this._ProgressSpinner.CirclesColor = Color.FromArgb(100, 149, 237);
            this._TableLayoutPanel.SetColumnSpan(this._ProgressSpinner, 2);
            this._ProgressSpinner.IsTransperant = false;
            this._ProgressSpinner.Location = new Point(3, 58);
            this._ProgressSpinner.Name = "_ProgressSpinner";
            this._ProgressSpinner.Size = new Size(524, 60);
            this._ProgressSpinner.TabIndex = 1;
            this._ProgressSpinner.Text = "Loading UD-10 file...";
            this._ProgressSpinner.Visible = false;
            // 
            // _ToolStrip
            // 
            this._TableLayoutPanel.SetColumnSpan(this._ToolStrip, 4);
            this._ToolStrip.Dock = DockStyle.Left;
            this._ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this._ToolStrip.Items.AddRange(new ToolStripItem[] {
                this._ImportButton,
                this._SaveButton});
            this._ToolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._ToolStrip.Location = new Point(0, 0);
            this._ToolStrip.Name = "_ToolStrip";
            this._ToolStrip.Size = new Size(108, 25);
            this._ToolStrip.TabIndex = 3;
            // 
            // _ImportButton
            // 
            this._ImportButton.ImageAlign = ContentAlignment.MiddleRight;
            this._ImportButton.ImageTransparentColor = Color.White;
            this._ImportButton.Name = "_ImportButton";
            this._ImportButton.Size = new Size(54, 22);
            this._ImportButton.Text = "Retry";
            this._ImportButton.TextAlign = ContentAlignment.MiddleLeft;
            this._ImportButton.ToolTipText = "Retry Download";
            this._ImportButton.Click += this._ImportButton_Click;
            // 
            // _SaveButton
            // 
            this._SaveButton.ImageAlign = ContentAlignment.MiddleRight;
            this._SaveButton.ImageTransparentColor = Color.Magenta;
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Size = new Size(51, 22);
            this._SaveButton.Text = "Save";
            this._SaveButton.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this._ToolStrip, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._ProgressSpinner, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._UnavailableLabel, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._SearchTextBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._SearchButton, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._UD10Viewer, 0, 4);
            this._TableLayoutPanel.Dock = DockStyle.Fill;
            this._TableLayoutPanel.Location = new Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 5;
            this._TableLayoutPanel.RowStyles.Add(new RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 66.66666F));
            this._TableLayoutPanel.Size = new Size(530, 458);
            this._TableLayoutPanel.TabIndex = 1;
            this._TableLayoutPanel.Paint += this._TableLayoutPanel_Paint;
            // 
            // _UD10Viewer
            // 
            this._UD10Viewer.AutoScrollMargin = new Size(0, 0);
            this._UD10Viewer.AutoScrollMinSize = new Size(0, 0);
            this._TableLayoutPanel.SetColumnSpan(this._UD10Viewer, 2);
            this._UD10Viewer.Dock = DockStyle.Fill;
            this._UD10Viewer.DocumentSource = this._UD10PDF;
            this._UD10Viewer.Location = new Point(3, 155);
            this._UD10Viewer.Name = "_UD10Viewer";
            this._UD10Viewer.Size = new Size(524, 300);
            this._UD10Viewer.TabIndex = 6;
            // 
            // UD10Form
            // 
            this.AcceptButton = this._SearchButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(530, 458);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.MinimizeBox = false;
            this.Name = "UD10Form";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "UD-10";
            this.Icon = Resources.ud10_icon;
            this.FormClosing += this.UD10Form_FormClosing;
            this.Shown += this.Form_Shown;
            this._SaveContextMenu.ResumeLayout(false);
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((ISupportInitialize)this._UD10Viewer).EndInit();
            this.ResumeLayout(false);
        }
    }
}
