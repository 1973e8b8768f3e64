/*
 * Lists file-store records in a grid and, for the selected row, shows an editable property panel
 * above a preview chosen from the file's extension. A selection change runs PopulateData, which
 * rebuilds the property panel and then calls LoadDocAssetInfo followed by
 * LoadDocAssetInfoComplete. LoadDocAssetInfo prepares the preview (a temp copy for documents and
 * web files, a decode check for images, an icon otherwise) and keeps the bytes in _MS;
 * LoadDocAssetInfoComplete then shows the preview, so the two must run in that order. Property
 * edits are saved after a delay, and renaming to a new extension asks first. The context menu
 * selects linked features on the map, removes rows from the list or reloads every file of the
 * module, and a link in the panel deletes the selected files from the module.
 */
using C1.Win.C1SuperTooltip;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL.UtilityTypes;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity;
using DALRINOR.Entity.Views;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core
{
    public class DocAssetInfoForm : RSLDCBaseForm
    {
        #region Enumerators
        /// <summary>
        /// Preview categories returned by Decider; Doc and Web are both shown in the web browser
        /// control.
        /// </summary>
        internal enum FileType
        {
            Photo,
            Doc,
            Web,
            Other,
            PDF
        }
        #endregion
        #region Variables
        /// <summary>
        /// Form size when the preview was last rebuilt on ResizeEnd, used to skip ResizeEnd events
        /// that leave the size unchanged.
        /// </summary>
        private Size _CheckResize;
        /// <summary>
        /// File of the selected grid row, set by PopulateData and read by every preview, save and
        /// delete path.
        /// </summary>
        protected FileStoreFile _Current;
        protected RoadsoftLayerType _CurrentLayer;
        protected RoadsoftModuleType _CurrentModule;
        protected FileStoreManager _FileManager;
        /// <summary>
        /// List bound to the grid; fetchDocsForModuleToolStripMenuItem_Click replaces it with a
        /// fresh list.
        /// </summary>
        internal SortableBindingList<IFileStoreFile> _Files;
        /// <summary>
        /// Read-only stream over the current file's bytes, created by LoadDocAssetInfo and read by
        /// PopulatePhoto.
        /// </summary>
        private MemoryStream _MS;
        protected ViewManager _ViewManager;
        #endregion
        #region Constructors
        /// <summary>
        /// Without ReadWrite permission on the module, the property panel and "Remove From List"
        /// are disabled for the life of the form.
        /// </summary>
        public DocAssetInfoForm(List<IFileStoreFile> files, FileStoreManager fileManager, ViewManager viewManager, RoadsoftModuleType module, RoadsoftLayerType layer)
        {
            InitializeComponent();
            contextMenuStrip.Opening += _CellRightClickSelect;//событие, вызывающее выпадение меню
            this._InfoGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            Utilities.SetDataGridViewDefaults(_ValuesGrid);
            _FileManager = fileManager;
            _Files = new SortableBindingList<IFileStoreFile>(files);
            _ViewManager = viewManager;
            _CurrentLayer = layer;
            _CurrentModule = module;
            if (CoreUtils.GlobalUserInfo[module] != ModulePermissions.ReadWrite)
            {
                _InfoGrid.Enabled = false;
                removeFromListToolStripMenuItem.Enabled = false;
            }
            // Binding errors in the grid are shown to the user instead of being raised as
            // unhandled grid exceptions.
            _ValuesGrid.DataError += (sender, args) =>
            {
                CommonUtils.DisplayException(args.Exception);
            };
            foreach (DataGridViewColumn column in _ValuesGrid.Columns)
                column.SortMode = DataGridViewColumnSortMode.Automatic;
        }
        #endregion
        #region Properties
        public FileStoreFile CurrentFile { get { return _Current; } }
        /// <summary>
        /// Returns a new List built from the bound list, so callers get a snapshot of the grid's
        /// current rows.
        /// </summary>
        public List<IFileStoreFile> Files { get { return _Files.ToList(); } }
        public FileStoreManager FileStoreManager { get { return _FileManager; } }
        #endregion
        #region Public methods
        /// <summary>
        /// Matches the extension case-insensitively against the photo, document and web lists in
        /// that order, and returns Other when none match. For example ".JPG" gives Photo, ".html"
        /// gives Web and ".pdf", which is in no list, gives Other.
        /// </summary>
        private FileType Decider(FileInfo file)
        {
            FileType type = FileType.Other;
            List<string> photoStrings = new List<string> { ".jpg", ".jpe", ".jpeg", ".jfi", ".jfif", ".png", ".bmp", ".exif" };
            List<string> docStrings = new List<string> { ".doc", ".txt", ".odt" };
            List<string> webStrings = new List<string> { ".htm", ".html", ".json", ".xml" };

            if (photoStrings.Contains(file.Extension, new CaselessStringComparer()))
            {
                type = FileType.Photo;
            }
            else if (docStrings.Contains(file.Extension, new CaselessStringComparer()))
            {
                type = FileType.Doc;
            }
            else if (docStrings.Contains(file.Extension, new CaselessStringComparer()))
            {
                type = FileType.PDF;
            }
            else if (webStrings.Contains(file.Extension, new CaselessStringComparer()))
            {
                type = FileType.Web;
            }

            return type;
        }

        /// <summary>
        /// Clears and rebuilds the property panel for the selected row, then refreshes the preview.
        /// With no rows it returns after the clear, leaving the panel empty. With rows but none
        /// selected, it selects the first row so that _Current always comes from a selected row.
        /// </summary>
        protected void PopulateData()
        {
            _InfoGrid.Clear();
            using (ProgressHelper helper = new ProgressHelper("Loading File..."))
            {
                if (_ValuesGrid.Rows.Count == 0)
                    return;
                if (_ValuesGrid.SelectedRows.Count == 0)
                    _ValuesGrid.Rows[0].Selected = true;
                _Current = _ValuesGrid.SelectedRows[0].DataBoundItem as FileStoreFile;
                PropertyEnumerator root = null;
                root = _InfoGrid.AppendRootCategory(0, "Info");
                // Filename is bound to _Current.OriginalFilename, so editing it changes the object
                // and raises _InfoGrid_PropertyChanged, which saves it.
                PropertyEnumerator iter = _InfoGrid.AppendProperty(root, _Current.FSID, "Filename", _Current, "OriginalFilename", "");
                iter = _InfoGrid.AppendManagedProperty(root, _Current.FSID, "Current Module", typeof(string), _CurrentModule.Description, "");
                iter.SetPropertyReadOnly();
                StringBuilder builder = new StringBuilder();
                IEnumerable<RoadsoftModuleType> modules = _Current.GetAllReferencedModules();
                foreach (RoadsoftModuleType type in modules)
                {
                    builder.Append(type.Description).Append("\n");
                }
                // Each module description ends with a newline, and the row height multiplier
                // equals the module count, so a file used by three modules gets a three-line
                // read-only box.
                iter = _InfoGrid.AppendManagedProperty(root, _Current.FSID, "All Modules", typeof(string), builder.ToString(), "");
                iter.Property.Look = new PropertyMultilineEditLook();
                iter.Property.HeightMultiplier = modules.Count();
                iter.SetPropertyReadOnly();

                int num = _Current.FileStoreReferenceCount();
                iter = _InfoGrid.AppendManagedProperty(root, _Current.FSID, "Reference Count", typeof(int), num, "");
                iter.SetPropertyReadOnly();
                iter = _InfoGrid.AppendManagedProperty(root, _Current.FSID, "Audit Date", typeof(string), _Current.AuditData.ToSafeString(), "");
                iter.SetPropertyReadOnly();
                // Comment is also bound to _Current and uses a five-line multiline editor. Edits
                // go through the same delayed save as Filename.
                iter = _InfoGrid.AppendProperty(root, _Current.FSID, "Comment", _Current, "Comment", "", new Attribute[] { new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)) });

                iter.Property.Look = new PropertyMultilineEditLook();
                iter.Property.HeightMultiplier = 5;
                String moduleString = new StringBuilder("Delete from all assigned assets").ToSafeString();
                // The hyperlink's id is the file's FSID, which _InfoGrid_HyperLinkPropertyClicked
                // uses for its stream crossing lookup.
                iter = _InfoGrid.AppendHyperLinkProperty(root, _Current.FSID, moduleString, "ModuleDelete");

                if (CoreUtils.GlobalUserInfo[_CurrentModule] != ModulePermissions.ReadWrite)
                {
                    _InfoGrid.EnableProperty(iter, false);
                    iter.Property.DisabledForeColor = Color.Gray;
                }
                // Preparation must come first: PopulatePhoto reads _MS and PopulateDoc navigates
                // to the temp file, and both are set up by LoadDocAssetInfo.
                LoadDocAssetInfo();
                LoadDocAssetInfoComplete();
            }
        }
        /// <summary>
        /// Shows the browser over the picture box. Any pending navigation is stopped before
        /// navigating to the temp copy. The path is rebuilt with the same folder PrepPopulateDoc
        /// wrote to, so the two must stay in step.
        /// </summary>
        private void PopulateDoc()
        {
            _DocViewer.Visible = true;
            _pictureBox.SendToBack();
            _pictureBox.Visible = false;
            if (_DocViewer.IsBusy)
            {
                _DocViewer.Stop();
            }
            _DocViewer.Navigate(GetPathInFolder(Path.GetTempPath() + @"Roadsoft\Docs\"));
        }
        /// <summary>
        /// Resolves the current file's name inside a folder and rejects names that resolve outside
        /// it. With base "C:\Temp\Roadsoft\Docs\" and name "..\x.txt", the full path is
        /// "C:\Temp\Roadsoft\x.txt", which lacks the prefix, so an IOException is thrown. Adding
        /// the trailing separator first stops a sibling such as "C:\Temp\Roadsoft\Docs2\" from
        /// passing the prefix test.
        /// </summary>
        private string GetPathInFolder(string folder)
        {
            string baseFolder = Path.GetFullPath(folder);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFolder += Path.DirectorySeparatorChar;
            string path = Path.GetFullPath(Path.Combine(baseFolder, _Current.OriginalFilename));
            if (!path.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Stored file (" + _Current.OriginalFilename + ") does not have a valid file name.");
            return path;
        }
        /// <summary>
        /// The picture box already holds the file icon set by PrepPopulateOther; this only swaps
        /// which control is visible.
        /// </summary>
        private void PopulateOther()
        {
            _DocViewer.Visible = false;
            _DocViewer.SendToBack();
            _pictureBox.Visible = true;
        }
        /// <summary>
        /// Scales the image from _MS to fit the picture box while keeping its aspect ratio. The
        /// scale is the smaller of the two box/image ratios. For a 388x481 box and a 1000x500
        /// image, the ratios are 0.388 and 0.962, so the image is drawn at 388x194. A 100x100 image
        /// gets a ratio of 3.88 and is enlarged to 388x388.
        /// </summary>
        private void PopulatePhoto()
        {
            _DocViewer.Visible = false;
            _DocViewer.SendToBack();
            _pictureBox.Visible = true;
            _pictureBox.Visible = true;
            using (Image image = Image.FromStream(_MS))
            {

                int maxw = Math.Min(image.Width, _pictureBox.Width);
                int maxh = Math.Min(image.Height, _pictureBox.Height);
                double ratio = Math.Min(((double)_pictureBox.Width / (double)image.Width), ((double)_pictureBox.Height / (double)image.Height));
                int w = (int)(ratio * image.Width);
                int h = (int)(ratio * image.Height);

                Image finalImage = new Bitmap(w, h);

                using (Graphics graphic = Graphics.FromImage(finalImage))
                {
                    graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphic.SmoothingMode = SmoothingMode.HighQuality;
                    graphic.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    graphic.CompositingQuality = CompositingQuality.HighQuality;
                    graphic.DrawImage(image, 0, 0, w, h);
                    _pictureBox.Image = finalImage;
                }
            }
            _pictureBox.Refresh();
        }
        /// <summary>
        /// Writes the stored bytes to the temp Docs folder, under the validated original name, so
        /// the browser can open them from disk.
        /// </summary>
        private void PrepPopulateDoc()
        {
            string path = GetPathInFolder(Path.GetTempPath() + @"Roadsoft\Docs\");
            _Current.WriteFile(path);
        }
        /// <summary>
        /// Shows the icon supplied by the file object, for types that have no inline preview.
        /// </summary>
        private void PrepPopulateOther()
        {
            Icon icon = SystemIcons.WinLogo;
            icon = _Current.FileIcon;
            _pictureBox.Image = icon.ToBitmap();
        }
        /// <summary>
        /// Decodes the stored bytes only to check that they form an image. A failure becomes a
        /// CoreException naming the file, which the selection handler then displays.
        /// </summary>
        private void PrepPopulatePhoto()
        {
            try
            {
                _pictureBox.Image = null;
                Image image = Image.FromStream(new MemoryStream(_Current.File));
            }
            catch (Exception e)
            {
                throw new CoreException("Stored file (" + _Current.OriginalFilename + ") does not appear to be a valid image format.", e);
            }
        }
        #endregion
        #region Event methods
        /// <summary>
        /// Asks for a folder, checks that the file name stays inside it, writes the file there and
        /// opens the written path with the shell's default program. Cancelling the dialog does
        /// nothing.
        /// </summary>
        protected void _display_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                string path = string.Empty;
                using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
                {
                    if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                        return;
                    path = dlg.SelectedPath;
                }
                string target = GetPathInFolder(path);
                _Current.WriteFile(path, true);
                Process.Start(target);
            }
            catch (Exception exc)
            {
                exc.DisplayException(this);
            }
        }
        /// <summary>
        /// Runs as the context menu opens and finds the row whose filename cell is under the cursor
        /// by mapping that cell's rectangle to screen coordinates. If that row is not already
        /// selected, it becomes the only selection, so the menu acts on the row that was
        /// right-clicked. A right-click on part of an existing multi-row selection leaves that
        /// selection intact.
        /// </summary>
        private void _CellRightClickSelect(object sender, EventArgs e)
        {
            Point p = Cursor.Position;
            int cname = this.originalFilenameDataGridViewTextBoxColumn.Index;
            foreach (DataGridViewRow row in this._ValuesGrid.Rows)
            {
                Rectangle rn = this._ValuesGrid.GetCellDisplayRectangle(cname, row.Index, true);
                //between grid and control
                rn.X += this._ValuesGrid.Location.X;
                rn.Y += this._ValuesGrid.Location.Y;
                //between form and screen
                rn = this.RectangleToScreen(rn);
                if (p.X > rn.X && p.X < rn.X + rn.Width && p.Y > rn.Y && p.Y < rn.Y + rn.Height)
                {
                    //нашли строку с ячейкой, нажатой правой кнопкой мыши.
                    if (row.HasSelectedCells() == false)
                    {
                        this._ValuesGrid.ClearSelection();
                        row.Selected = true;
                        // Index 9 is the filename column, the last in the column order set in
                        // InitializeComponent.
                        this._ValuesGrid.CurrentCell = row.Cells[9];
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Only the link whose comment reads "ModuleDelete" triggers deletion; PopulateData appends
        /// its delete link with that text.
        /// </summary>
        protected virtual void _InfoGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                if (e.PropertyEnum.Property.Comment.CompareTo("ModuleDelete") == 0)
                {
                    bool stream_crossing = false;

                    string stream_crossing_query = @"SELECT * 
                                        FROM  dbo.CULV_PhotoStore 
                                        WHERE FSID = @pid ";

                    // The stream crossing lookup uses the clicked link's id, which is the FSID of
                    // the file shown in the panel. The deletion below covers every selected row.
                    DataTable dt = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, stream_crossing_query, "@pid", e.PropertyEnum.Property.Id);
                    if (dt.Rows.Count > 0)
                    {
                        stream_crossing = true;
                    }

                    if (stream_crossing)
                    {
                        StringBuilder stream_crossing_message = new StringBuilder();

                        stream_crossing_message.Append("The item: ").
                            Append(CurrentFile.OriginalFilename).
                            Append(" is a part of a stream crossing survey and cannot be deleted here.");

                        MessageBox.Show(stream_crossing_message.ToString(), "Unable to remove selected items", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {

                        DialogResult confirm = MessageBox.Show("Are you sure you want to delete this file for all applied assets?", "Delete file for module?", MessageBoxButtons.YesNo);
                        if (confirm == DialogResult.No)
                        {
                            return;
                        }
                        this.Cursor = Cursors.WaitCursor;
                        // The two handlers are detached while files are deleted, so selection
                        // changes and property events raised during the loop do not rebuild the
                        // panel or save.
                        _InfoGrid.PropertyChanged -= _InfoGrid_PropertyChanged;
                        _ValuesGrid.SelectionChanged -= _ValuesGrid_SelectionChanged;

                        _pictureBox.Visible = false;
                        ProgressBar progressBar = new ProgressBar();
                        this.Controls.Add(progressBar);
                        progressBar.Width = _pictureBox.Width;
                        progressBar.Value = 0;
                        // The bar advances by one per selected row, so its maximum is the number
                        // of selected rows.
                        progressBar.Maximum = _ValuesGrid.SelectedRows.Count;
                        progressBar.Location = new Point(_ValuesGrid.Width + _ValuesGrid.Location.X + 1, (_pictureBox.Height / 2) - (progressBar.Height / 2));
                        progressBar.BringToFront();
                        progressBar.Visible = true;
                        progressBar.Show();
                        this.Refresh();
                        Label label = new Label();
                        this.Controls.Add(label);
                        label.Text = "Deleting Documents...";
                        label.TextAlign = ContentAlignment.MiddleRight;
                        label.Location = new Point(progressBar.Location.X, progressBar.Location.Y + progressBar.Height);
                        label.Width = progressBar.Width;
                        label.BringToFront();
                        label.Visible = true;
                        label.Show();
                        this.Refresh();
                        // Binding is suspended so the grid does not react to each deletion in
                        // turn.
                        BindingContext[_ValuesGrid.DataSource].SuspendBinding();
                        foreach (DataGridViewRow row in _ValuesGrid.SelectedRows)
                        {
                            IFileStoreFile file = (IFileStoreFile)row.DataBoundItem;
                            _FileManager.DeleteFromModule(file, _CurrentModule);
                            progressBar.Value += 1;
                        }
                        BindingContext[_ValuesGrid.DataSource].ResumeBinding();

                        _InfoGrid.Clear();
                        _DocViewer.Visible = false;
                        _pictureBox.Visible = false;

                        _InfoGrid.PropertyChanged += _InfoGrid_PropertyChanged;
                        _ValuesGrid.SelectionChanged += _ValuesGrid_SelectionChanged;
                        // Handlers are reattached before the module's file list is reloaded, so
                        // the reload's PopulateData runs with normal event wiring. The temporary
                        // bar and label are disposed afterwards.
                        fetchDocsForModuleToolStripMenuItem_Click(sender, new EventArgs());

                        progressBar.Dispose();
                        label.Dispose();
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }
        /// <summary>
        /// Saves property edits after a delay. The key lets DelayedEventHandler collapse rapid
        /// edits, and a delayed action of 500 is scheduled only when the first call returns false.
        /// The action runs on the synchronization context captured here, which is the UI thread, so
        /// it can show dialogs and touch controls.
        /// </summary>
        protected void _InfoGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                string key = "DocAssetInfoForm_SavePropertyChange";
                if (!DelayedEventHandler.DelayedEvent(this, key, true))
                {
                    DelayedEventHandler.DelayedEvent(this, key, SynchronizationContext.Current, 500, () =>
                    {
                        try
                        {
                            if (e.PropertyEnum.Property.Name == "OriginalFilename")
                            {
                                string pathMeta = e.PropertyEnum.Property.Value.MetaValue.Text;
                                string pathPrev = e.PropertyEnum.Property.Value.PreviousValue as string;
                                // The extension is the text after the last dot, or the whole name
                                // when there is no dot. For example "photo.jpg" renamed to
                                // "photo.JPG" gives "jpg" and "JPG". CompareTo is case-sensitive
                                // here, so that rename still asks for confirmation.
                                string extMeta = pathMeta.Substring(pathMeta.LastIndexOf('.') + 1);
                                string extPrev = pathPrev.Substring(pathPrev.LastIndexOf('.') + 1);

                                if (extMeta.CompareTo(extPrev) == 0)
                                    _Current.Save();
                                else
                                {
                                    DialogResult confirm = MessageBox.Show("This might change the file type, are you sure you wish to proceed?", "Change file type?", MessageBoxButtons.YesNo);
                                    if (confirm == DialogResult.No)
                                    {
                                        // Declining restores the previous name on the object
                                        // without saving it.
                                        _Current.OriginalFilename = pathPrev;
                                    }
                                    else
                                    {
                                        // After a confirmed rename, the preview is prepared and
                                        // shown again for the new type, in the same order as
                                        // LoadDocAssetInfo and LoadDocAssetInfoComplete.
                                        _Current.Save();
                                        FileInfo thing = new FileInfo(_Current.OriginalFilename);
                                        switch (Decider(thing))
                                        {
                                            case FileType.Doc:
                                                PrepPopulateDoc();
                                                break;
                                            case FileType.Web:
                                                PrepPopulateDoc();
                                                break;
                                            case FileType.Photo:
                                                PrepPopulatePhoto();
                                                break;
                                            case FileType.Other:
                                                PrepPopulateOther();
                                                break;
                                        }
                                        switch (Decider(thing))
                                        {
                                            case FileType.Doc:
                                                PopulateDoc();
                                                break;
                                            case FileType.Web:
                                                PopulateDoc();
                                                break;
                                            case FileType.Photo:
                                                PopulatePhoto();
                                                break;
                                            case FileType.Other:
                                                PopulateOther();
                                                break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                _Current.Save();
                            }
                        }
                        catch (Exception es)
                        {
                            es.DisplayException();
                        }
                    });
                }

            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }

        protected virtual void _ReplaceMapSelection_Click(object sender, EventArgs e)
        {
            try
            {
                Helper_Appender(true);
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }

        /// <summary>
        /// Hides every row, then shows each row whose filename contains the search text or is
        /// contained in it, ignoring case. An empty search matches every filename, so all rows come
        /// back. A search of "abc" also shows a file named "a". Visibility changes are made while
        /// binding is suspended, because the grid will not hide the row at the currency manager's
        /// current position.
        /// </summary>
        protected void _SearchTextBox_Search(object sender, EventArgs e)
        {
            BindingContext[_ValuesGrid.DataSource].SuspendBinding();
            _ValuesGrid.Rows.Cast<DataGridViewRow>().ToList().ForEach(row => row.Visible = false);
            string prefix = _SearchTextBox.Text.ToSafeString().ToLower();
            foreach (DataGridViewRow row in _ValuesGrid.Rows)
            {
                bool second = row.Cells[9].Value.ToSafeString().ToLower().Contains(prefix);//prefix can be found in the string
                bool first = prefix.Contains(row.Cells[9].Value.ToSafeString().ToLower());//string can be found in the prefix
                if (first || second)
                {
                    row.Visible = true;
                    continue;
                }
            }
            BindingContext[_ValuesGrid.DataSource].ResumeBinding();
        }

        /// <summary>
        /// Each selection change rebuilds the panel and preview; errors, such as an invalid image,
        /// are shown to the user.
        /// </summary>
        protected void _ValuesGrid_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                PopulateData();
            }
            catch (Exception exc)
            {
                exc.DisplayException(this);
            }
        }
        protected virtual void appendToMapSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Helper_Appender(false);
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }
        /// <summary>
        /// Shows the preview prepared by LoadDocAssetInfo, using the same Decider result.
        /// </summary>
        private void LoadDocAssetInfoComplete()
        {
            FileInfo thing = new FileInfo(_Current.OriginalFilename);
            switch (Decider(thing))
            {
                case FileType.Doc:
                    PopulateDoc();
                    break;
                case FileType.Web:
                    PopulateDoc();
                    break;
                case FileType.Photo:
                    PopulatePhoto();
                    break;
                case FileType.Other:
                    PopulateOther();
                    break;
            }
        }
        /// <summary>
        /// The file bytes are read once. They feed the type-specific preparation, then _MS wraps
        /// them read-only for PopulatePhoto.
        /// </summary>
        private void LoadDocAssetInfo()
        {
            var file = _Current.File;
            FileInfo thing = new FileInfo(_Current.OriginalFilename);
            switch (Decider(thing))
            {
                case FileType.Doc:
                    PrepPopulateDoc();
                    break;
                case FileType.Web:
                    PrepPopulateDoc();
                    break;
                case FileType.Photo:
                    PrepPopulatePhoto();
                    break;
                case FileType.Other:
                    PrepPopulateOther();
                    break;
            }
            _MS = new MemoryStream(file, false);
        }

        protected void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {

        }
        protected void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        protected void DocAssetInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        /// <summary>
        /// Binds the grid to _Files, replacing the designer's binding source, and sorts it by
        /// filename. It also creates %TEMP%\Roadsoft\Docs, which PrepPopulateDoc writes into.
        /// </summary>
        protected void DocAssetInfoForm_Shown(object sender, EventArgs e)
        {
            try
            {
                _ValuesGrid.DataSource = _Files;
                _ValuesGrid.Sort(originalFilenameDataGridViewTextBoxColumn, ListSortDirection.Ascending);

                fetchDocsForModuleToolStripMenuItem.Text = "Get all " + _CurrentModule.Description + " Docs";
                string folder = Path.GetTempPath() + @"Roadsoft";
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                folder = folder + @"\Docs";
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }
        /// <summary>
        /// ResizeEnd also fires when a move ends, so an unchanged size is skipped. When the size
        /// changes and a row is selected, the panel and preview are rebuilt so the photo is
        /// rescaled to the new picture box size.
        /// </summary>
        private void DocAssetInfoForm_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                if (_CheckResize == this.Size)
                    return;
                if (_ValuesGrid.Rows.Count <= 0)
                    return;
                if (_ValuesGrid.SelectedRows.Count > 0)
                {
                    PopulateData();
                }
                _CheckResize = Size;
            }
            catch (Exception exc)
            {
                exc.DisplayException(this);
            }
        }
        /// <summary>
        /// Loads every file of the module and keeps the first record per FSID, so records with
        /// FSIDs 5, 5 and 7 give two rows. The new list replaces _Files and is bound to the grid
        /// before the panel is rebuilt.
        /// </summary>
        private void fetchDocsForModuleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var finalfile = from q in _FileManager.GetFiles(_CurrentModule)
                                group q by q.FSID into ret
                                select ret.First();
                _Files = new SortableBindingList<IFileStoreFile>(finalfile.ToList());
                _ValuesGrid.DataSource = _Files;

                PopulateData();
            }
            catch (Exception exc)
            {
                exc.DisplayException(this);
            }
        }
        #endregion
        /// <summary>
        /// Selects on the map the features linked to each selected file, but only when the layer
        /// for _CurrentLayer is the active layer; otherwise it shows a warning. The first file uses
        /// the given replace flag, and every later file appends, so "Replace" clears the old
        /// selection once and then accumulates.
        /// </summary>
        private void Helper_Appender(bool replace)
        {
            // The TTK_Bridge layer reaches its features through the Bridge table's STRU column,
            // with the module ID fixed at 1. In this branch the map zooms to the selection even
            // when no rows are selected.
            if (_ViewManager.CurrentView.MapLayers[_CurrentLayer] == _ViewManager.CurrentView.ActiveLayer && _ViewManager.CurrentView.ActiveLayer.Name.Equals("TTK_Bridge"))
            {

                if (_ValuesGrid.SelectedRows.Count > 0)
                {
                    for (var i = 0; i < _ValuesGrid.SelectedRows.Count; i++)
                    {
                        var file = _ValuesGrid.SelectedRows[i].DataBoundItem as IFileStoreFile;
                        string sql = @"SELECT s.UID FROM dbo.Bridge t
                                INNER JOIN RSUser.TTK_Bridge_FEA s ON t.ID = s.ID
                                INNER JOIN FS_Features f ON t.STRU = f.FeatureID
                                WHERE f.ModuleID = 1 AND f.FSID = @FSID";
                        using (DataTable dt = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql,
                        "@FSID", file.FSID))
                        {
                            var parameters = from aRow in dt.AsEnumerable()
                                             select aRow.Field<int>(0);

                            _ViewManager.CurrentView.ActiveLayer.SelectShapes(parameters.ToList(), replace);
                        }
                        if (i == 0)
                            replace = false;
                    }
                }
                _ViewManager.CurrentView.ZoomToSelection();
            }
            else if (_ViewManager.CurrentView.MapLayers[_CurrentLayer] == _ViewManager.CurrentView.ActiveLayer)
            {
                if (_ValuesGrid.SelectedRows.Count > 0)
                {
                    for (var i = 0; i < _ValuesGrid.SelectedRows.Count; i++)
                    {
                        var file = _ValuesGrid.SelectedRows[i].DataBoundItem as IFileStoreFile;
                        // The table name is built from the layer name in SQL Server bracket
                        // quoting, with any "]" doubled. Layer "Sign" gives RSUser.[Sign_FEA], and
                        // a name "a]b" gives RSUser.[a]]b_FEA].
                        var layer = @"RSUser.[" + (_ViewManager.CurrentView.ActiveLayer.Name + "_FEA").Replace("]", "]]") + "]";
                        string sql = @"SELECT t.UID FROM FS_Features f
                            INNER JOIN " + layer + @" t ON t.ID = f.FeatureID
                            WHERE f.ModuleID = @ModuleID AND f.FSID = @FSID";
                        using (DataTable dt = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql,
                        "@ModuleID", _CurrentModule.ID, "@FSID", file.FSID))
                        {
                            var parameters = from aRow in dt.AsEnumerable()
                                             select aRow.Field<int>(0);

                            _ViewManager.CurrentView.ActiveLayer.SelectShapes(parameters.ToList(), replace);
                        }
                        if (i == 0)
                            replace = false;
                    }
                    _ViewManager.CurrentView.ZoomToSelection();
                }
            }
            else
            {

                MessageBox.Show(this, "You must have the " + _CurrentLayer.Description + " layer selected", "Wrong Active layer", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Removes the selected files from the in-memory list only. Handlers and binding are paused
        /// during removal, as in the delete path, and the panel is then rebuilt for the new
        /// selection, or cleared if no rows remain.
        /// </summary>
        private void RemoveFromListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_ValuesGrid.SelectedRows.Count == 0)
                    return;

                _InfoGrid.PropertyChanged -= _InfoGrid_PropertyChanged;
                _ValuesGrid.SelectionChanged -= _ValuesGrid_SelectionChanged;
                BindingContext[_ValuesGrid.DataSource].SuspendBinding();
                foreach (DataGridViewRow row in _ValuesGrid.SelectedRows)
                {
                    _Files.Remove((FileStoreFile)row.DataBoundItem);
                }
                BindingContext[_ValuesGrid.DataSource].ResumeBinding();
                _InfoGrid.PropertyChanged += _InfoGrid_PropertyChanged;
                _ValuesGrid.SelectionChanged += _ValuesGrid_SelectionChanged;

                PopulateData();
            }
            catch (Exception exc)
            {
                exc.DisplayException(this);
            }
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource fileStoreFileBindingSource;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem removeFromListToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem fetchDocsForModuleToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DALRINOR.WinForms.Controls.SearchTextBox _SearchTextBox;
        /// <summary>
        /// The column order in InitializeComponent puts the filename column at index 9, which
        /// _CellRightClickSelect and _SearchTextBox_Search use.
        /// </summary>
        protected System.Windows.Forms.DataGridView _ValuesGrid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _InfoGrid;
        private System.Windows.Forms.Panel _ViewerPanel;
        private System.Windows.Forms.PictureBox _pictureBox;
        private System.Windows.Forms.WebBrowser _DocViewer;
        private System.Windows.Forms.DataGridViewTextBoxColumn auditDataDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewImageColumn fileDataGridViewImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn featureIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fSIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn hashDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isDeletedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gUIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn managerDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn moduleDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn originalFilenameDataGridViewTextBoxColumn;
        private System.Windows.Forms.ToolStripMenuItem selectOnMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ReplaceMapSelection;
        private System.Windows.Forms.ToolStripMenuItem appendToMapSelectionToolStripMenuItem;

        /// <summary>
        /// Disposes components created through the designer container, such as the context menu and
        /// binding source.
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
        /// Builds the layout: the file grid and search box on the left, and the preview panel above
        /// the property grid on the right. All grid columns except the filename are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocAssetInfoForm));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectOnMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ReplaceMapSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.appendToMapSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeFromListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.fetchDocsForModuleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
            this._ValuesGrid = new System.Windows.Forms.DataGridView();
            this.auditDataDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileDataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.featureIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fSIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hashDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isDeletedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.gUIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.managerDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.moduleDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.originalFilenameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileStoreFileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._InfoGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._ViewerPanel = new System.Windows.Forms.Panel();
            this._DocViewer = new System.Windows.Forms.WebBrowser();
            this._pictureBox = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ValuesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileStoreFileBindingSource)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._InfoGrid)).BeginInit();
            this._ViewerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectOnMapToolStripMenuItem,
            this.toolStripSeparator1,
            this.removeFromListToolStripMenuItem,
            this.toolStripSeparator2,
            this.fetchDocsForModuleToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(195, 82);
            // 
            // selectOnMapToolStripMenuItem
            // 
            this.selectOnMapToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ReplaceMapSelection,
            this.appendToMapSelectionToolStripMenuItem});
            this.selectOnMapToolStripMenuItem.Name = "selectOnMapToolStripMenuItem";
            this.selectOnMapToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.selectOnMapToolStripMenuItem.Text = "Select on Map";
            // 
            // _ReplaceMapSelection
            // 
            this._ReplaceMapSelection.Name = "_ReplaceMapSelection";
            this._ReplaceMapSelection.Size = new System.Drawing.Size(194, 22);
            this._ReplaceMapSelection.Text = "Replace Map Selection";
            this._ReplaceMapSelection.Click += new System.EventHandler(this._ReplaceMapSelection_Click);
            // 
            // appendToMapSelectionToolStripMenuItem
            // 
            this.appendToMapSelectionToolStripMenuItem.Name = "appendToMapSelectionToolStripMenuItem";
            this.appendToMapSelectionToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.appendToMapSelectionToolStripMenuItem.Text = "Append Map Selection";
            this.appendToMapSelectionToolStripMenuItem.Click += new System.EventHandler(this.appendToMapSelectionToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(191, 6);
            // 
            // removeFromListToolStripMenuItem
            // 
            this.removeFromListToolStripMenuItem.Name = "removeFromListToolStripMenuItem";
            this.removeFromListToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.removeFromListToolStripMenuItem.Text = "Remove From List";
            this.removeFromListToolStripMenuItem.Click += new System.EventHandler(this.RemoveFromListToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(191, 6);
            // 
            // fetchDocsForModuleToolStripMenuItem
            // 
            this.fetchDocsForModuleToolStripMenuItem.Name = "fetchDocsForModuleToolStripMenuItem";
            this.fetchDocsForModuleToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.fetchDocsForModuleToolStripMenuItem.Text = "Fetch Docs for Module";
            this.fetchDocsForModuleToolStripMenuItem.Click += new System.EventHandler(this.fetchDocsForModuleToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.61823F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.38177F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(584, 712);
            this.tableLayoutPanel1.TabIndex = 26;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this._SearchTextBox, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._ValuesGrid, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(196, 712);
            this.tableLayoutPanel2.TabIndex = 27;
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.AutoSize = true;
            this._SearchTextBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SearchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SearchTextBox.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._SearchTextBox.Location = new System.Drawing.Point(3, 689);
            this._SearchTextBox.MaximumSize = new System.Drawing.Size(0, 20);
            this._SearchTextBox.MinimumSize = new System.Drawing.Size(50, 20);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchPrompt = "Find field...";
            this._SearchTextBox.Size = new System.Drawing.Size(190, 20);
            this._SearchTextBox.TabIndex = 24;
            this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
            // 
            // _ValuesGrid
            // 
            this._ValuesGrid.AllowUserToAddRows = false;
            this._ValuesGrid.AllowUserToDeleteRows = false;
            this._ValuesGrid.AllowUserToResizeColumns = false;
            this._ValuesGrid.AllowUserToResizeRows = false;
            this._ValuesGrid.AutoGenerateColumns = false;
            this._ValuesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._ValuesGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._ValuesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ValuesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.auditDataDataGridViewTextBoxColumn,
            this.fileDataGridViewImageColumn,
            this.featureIDDataGridViewTextBoxColumn,
            this.fSIDDataGridViewTextBoxColumn,
            this.hashDataGridViewTextBoxColumn,
            this.isDeletedDataGridViewCheckBoxColumn,
            this.gUIDDataGridViewTextBoxColumn,
            this.managerDataGridViewTextBoxColumn,
            this.moduleDataGridViewTextBoxColumn,
            this.originalFilenameDataGridViewTextBoxColumn});
            this._ValuesGrid.ContextMenuStrip = this.contextMenuStrip;
            this._ValuesGrid.DataSource = this.fileStoreFileBindingSource;
            this._ValuesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ValuesGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._ValuesGrid.Location = new System.Drawing.Point(3, 3);
            this._ValuesGrid.Name = "_ValuesGrid";
            this._ValuesGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this._ValuesGrid.RowHeadersVisible = false;
            this._ValuesGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this._ValuesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._ValuesGrid.Size = new System.Drawing.Size(190, 680);
            this._ValuesGrid.TabIndex = 0;
            this._ValuesGrid.SelectionChanged += new System.EventHandler(this._ValuesGrid_SelectionChanged);
            // 
            // auditDataDataGridViewTextBoxColumn
            // 
            this.auditDataDataGridViewTextBoxColumn.DataPropertyName = "AuditData";
            this.auditDataDataGridViewTextBoxColumn.HeaderText = "AuditData";
            this.auditDataDataGridViewTextBoxColumn.Name = "auditDataDataGridViewTextBoxColumn";
            this.auditDataDataGridViewTextBoxColumn.ReadOnly = true;
            this.auditDataDataGridViewTextBoxColumn.Visible = false;
            this.auditDataDataGridViewTextBoxColumn.Width = 60;
            // 
            // fileDataGridViewImageColumn
            // 
            this.fileDataGridViewImageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.fileDataGridViewImageColumn.DataPropertyName = "File";
            this.fileDataGridViewImageColumn.HeaderText = "File";
            this.fileDataGridViewImageColumn.Name = "fileDataGridViewImageColumn";
            this.fileDataGridViewImageColumn.ReadOnly = true;
            this.fileDataGridViewImageColumn.Visible = false;
            // 
            // featureIDDataGridViewTextBoxColumn
            // 
            this.featureIDDataGridViewTextBoxColumn.DataPropertyName = "FeatureID";
            this.featureIDDataGridViewTextBoxColumn.HeaderText = "FeatureID";
            this.featureIDDataGridViewTextBoxColumn.Name = "featureIDDataGridViewTextBoxColumn";
            this.featureIDDataGridViewTextBoxColumn.Visible = false;
            this.featureIDDataGridViewTextBoxColumn.Width = 60;
            // 
            // fSIDDataGridViewTextBoxColumn
            // 
            this.fSIDDataGridViewTextBoxColumn.DataPropertyName = "FSID";
            this.fSIDDataGridViewTextBoxColumn.HeaderText = "FSID";
            this.fSIDDataGridViewTextBoxColumn.Name = "fSIDDataGridViewTextBoxColumn";
            this.fSIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.fSIDDataGridViewTextBoxColumn.Visible = false;
            this.fSIDDataGridViewTextBoxColumn.Width = 37;
            // 
            // hashDataGridViewTextBoxColumn
            // 
            this.hashDataGridViewTextBoxColumn.DataPropertyName = "Hash";
            this.hashDataGridViewTextBoxColumn.HeaderText = "Hash";
            this.hashDataGridViewTextBoxColumn.Name = "hashDataGridViewTextBoxColumn";
            this.hashDataGridViewTextBoxColumn.ReadOnly = true;
            this.hashDataGridViewTextBoxColumn.Visible = false;
            this.hashDataGridViewTextBoxColumn.Width = 38;
            // 
            // isDeletedDataGridViewCheckBoxColumn
            // 
            this.isDeletedDataGridViewCheckBoxColumn.DataPropertyName = "IsDeleted";
            this.isDeletedDataGridViewCheckBoxColumn.HeaderText = "IsDeleted";
            this.isDeletedDataGridViewCheckBoxColumn.Name = "isDeletedDataGridViewCheckBoxColumn";
            this.isDeletedDataGridViewCheckBoxColumn.ReadOnly = true;
            this.isDeletedDataGridViewCheckBoxColumn.Visible = false;
            this.isDeletedDataGridViewCheckBoxColumn.Width = 58;
            // 
            // gUIDDataGridViewTextBoxColumn
            // 
            this.gUIDDataGridViewTextBoxColumn.DataPropertyName = "GUID";
            this.gUIDDataGridViewTextBoxColumn.HeaderText = "GUID";
            this.gUIDDataGridViewTextBoxColumn.Name = "gUIDDataGridViewTextBoxColumn";
            this.gUIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.gUIDDataGridViewTextBoxColumn.Visible = false;
            this.gUIDDataGridViewTextBoxColumn.Width = 40;
            // 
            // managerDataGridViewTextBoxColumn
            // 
            this.managerDataGridViewTextBoxColumn.DataPropertyName = "Manager";
            this.managerDataGridViewTextBoxColumn.HeaderText = "Manager";
            this.managerDataGridViewTextBoxColumn.Name = "managerDataGridViewTextBoxColumn";
            this.managerDataGridViewTextBoxColumn.ReadOnly = true;
            this.managerDataGridViewTextBoxColumn.Visible = false;
            this.managerDataGridViewTextBoxColumn.Width = 55;
            // 
            // moduleDataGridViewTextBoxColumn
            // 
            this.moduleDataGridViewTextBoxColumn.DataPropertyName = "Module";
            this.moduleDataGridViewTextBoxColumn.HeaderText = "Module";
            this.moduleDataGridViewTextBoxColumn.Name = "moduleDataGridViewTextBoxColumn";
            this.moduleDataGridViewTextBoxColumn.Visible = false;
            this.moduleDataGridViewTextBoxColumn.Width = 48;
            // 
            // originalFilenameDataGridViewTextBoxColumn
            // 
            this.originalFilenameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.originalFilenameDataGridViewTextBoxColumn.DataPropertyName = "OriginalFilename";
            this.originalFilenameDataGridViewTextBoxColumn.HeaderText = "Filename";
            this.originalFilenameDataGridViewTextBoxColumn.Name = "originalFilenameDataGridViewTextBoxColumn";
            // 
            // fileStoreFileBindingSource
            // 
            this.fileStoreFileBindingSource.DataSource = typeof(VELVATEC.Roadsoft.Shared.FileStore.FileStoreFile);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this._InfoGrid, 0, 1);
            this.tableLayoutPanel.Controls.Add(this._ViewerPanel, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(196, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(388, 712);
            this.tableLayoutPanel.TabIndex = 25;
            // 
            // _InfoGrid
            // 
            this._InfoGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._InfoGrid.ColumnsLock = true;
            this._InfoGrid.CommentsHeight = 35;
            this._InfoGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._InfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._InfoGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._InfoGrid.LabelColumnWidthRatio = 0.42D;
            this._InfoGrid.Location = new System.Drawing.Point(3, 484);
            this._InfoGrid.Name = "_InfoGrid";
            this._InfoGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            this._InfoGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._InfoGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._InfoGrid.Size = new System.Drawing.Size(382, 225);
            this._InfoGrid.TabIndex = 23;
            this._InfoGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._InfoGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._InfoGrid_PropertyChanged);
            this._InfoGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._InfoGrid_HyperLinkPropertyClicked);
            // 
            // _ViewerPanel
            // 
            this._ViewerPanel.AutoSize = true;
            this._ViewerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ViewerPanel.Controls.Add(this._DocViewer);
            this._ViewerPanel.Controls.Add(this._pictureBox);
            this._ViewerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ViewerPanel.Location = new System.Drawing.Point(0, 0);
            this._ViewerPanel.Margin = new System.Windows.Forms.Padding(0);
            this._ViewerPanel.Name = "_ViewerPanel";
            this._ViewerPanel.Size = new System.Drawing.Size(388, 481);
            this._ViewerPanel.TabIndex = 24;
            // 
            // _DocViewer
            // 
            this._DocViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DocViewer.IsWebBrowserContextMenuEnabled = false;
            this._DocViewer.Location = new System.Drawing.Point(0, 0);
            this._DocViewer.MinimumSize = new System.Drawing.Size(20, 20);
            this._DocViewer.Name = "_DocViewer";
            this._DocViewer.Size = new System.Drawing.Size(388, 481);
            this._DocViewer.TabIndex = 26;
            this._DocViewer.TabStop = false;
            this._DocViewer.Visible = false;
            this._DocViewer.WebBrowserShortcutsEnabled = false;
            // 
            // _pictureBox
            // 
            this._pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pictureBox.Location = new System.Drawing.Point(0, 0);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.Size = new System.Drawing.Size(388, 481);
            this._pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._pictureBox.TabIndex = 24;
            this._pictureBox.TabStop = false;
            this._pictureBox.Visible = false;
            // 
            // DocAssetInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 712);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 750);
            this.Name = "DocAssetInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Document Asset Information";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DocAssetInfoForm_FormClosing);
            this.Shown += new System.EventHandler(this.DocAssetInfoForm_Shown);
            this.ResizeEnd += new System.EventHandler(this.DocAssetInfoForm_ResizeEnd);
            this.contextMenuStrip.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ValuesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileStoreFileBindingSource)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._InfoGrid)).EndInit();
            this._ViewerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
