/*
 * Shows a project's attached documents in a list and records the user's additions, removals and
 * renames in the Project's own collections. Files already stored are fetched from the file store
 * by Guid; newly picked files are read from their local path. Each list item's Tag holds that Guid
 * or path string, and its image key is the display name. The handlers use the Tag's type to tell
 * the two kinds apart and match entries in IncludedFiles, AddingFilePaths and RemovingFiles by
 * name. The list is filled when the form is first shown, and a rename depends on the Rename menu
 * setting _PreviousLabel before the edit ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using System.IO;
using System.Linq;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL.UtilityTypes;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Road 
{
    public class ProjectDocumentForm : RSLDCBaseForm
    {
        /// <summary>
        /// Reads stored photos and files by Guid; it is built in the constructor and set to null
        /// when the form closes.
        /// </summary>
        private PhotoStoreManager _FileStore;
        /// <summary>
        /// The form changes this project's collections in place, so the caller sees every staged
        /// change once the dialog returns.
        /// </summary>
        private Project _Project;
        /// <summary>
        /// Name of the item being renamed. It is captured before the edit starts because
        /// AfterLabelEdit only supplies the new text, and it is used to keep the extension and find
        /// the collection entry.
        /// </summary>
        private string _PreviousLabel;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Button _AddButton;
        private Button _RemoveButton;
        private ImageList _ImageList;
        private ListView _ListView;
        private Button _OKButton;
        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripMenuItem _ToolStripOpen;
        private ToolStripMenuItem _ToolStripRename;
        private ToolStripMenuItem _ToolStripRemove;
        private ColumnHeader documents;

        /// <summary>
        /// The size is applied after InitializeComponent, so it replaces the designer's ClientSize.
        /// </summary>
        public ProjectDocumentForm(Project project, System.Drawing.Size size) : base()
        {
            InitializeComponent();
            this._AddButton.Image = Resources.add;
            _OKButton.Image = Resources.accept;
            this._RemoveButton.Image = Resources.delete;
            this.Size = size;
            
            _FileStore = new PhotoStoreManager(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo);
            _Project = project;
        }
        
        /// <summary>
        /// Rebuilds the list from scratch: stored files not marked for removal come first, then
        /// files waiting to be added. Image keys are display names, so each item finds its picture
        /// by name.
        /// </summary>
        private void PopulateImageList()
        {
            _ListView.Clear();
            _ImageList.Images.Clear();
            foreach(var pair in _Project.IncludedFiles)
            {
                // Hides a stored file whose Guid and name pair is queued for removal.
                if(!_Project.RemovingFiles.Contains(pair))
                {
                    // The extension test ignores case, so ".JPG" and ".jpg" both get thumbnails;
                    // any other file gets its associated icon.
                    if (PhotoStoreManager.ImageExtensions.Contains(Path.GetExtension(pair.Value), new CaselessStringComparer()))
                    {
                        // The ImageList keeps its own copy of the image, so the thumbnail can be
                        // disposed right after it is added.
                        using(var img = _FileStore.GetPhoto(pair.Key).ToThumbnailImage())
                            _ImageList.Images.Add(pair.Value, img);
                    }
                    else
                    {
                        using(var icon = _FileStore.GetFile(pair.Key).FileIcon.ToBitmap())
                            _ImageList.Images.Add(pair.Value, icon);
                    }
                    // A Guid tag marks this item as a file that is already stored.
                    _ListView.Items.Add(pair.Value, pair.Value).Tag = pair.Key;
                }
            }
            // Pending additions map a full local path to the display name.
            foreach(var pair in _Project.AddingFilePaths)
            {
                if (PhotoStoreManager.ImageExtensions.Contains(Path.GetExtension(pair.Value), new CaselessStringComparer()))
                {
                    // The thumbnail is scaled to the list's small image size, which is 50 by 50 as
                    // set in the designer.
                    using (var img = Image.FromFile(pair.Key).GetThumbnailImage(_ListView.SmallImageList.ImageSize.Width, _ListView.SmallImageList.ImageSize.Height, null, System.IntPtr.Zero))
                        _ImageList.Images.Add(pair.Value, img);
                }
                else
                {
                    using (var icon = Icon.ExtractAssociatedIcon(pair.Key).ToBitmap())
                        _ImageList.Images.Add(pair.Value, Icon.ExtractAssociatedIcon(pair.Key).ToBitmap());
                }
                // A string tag marks an unsaved local file.
                _ListView.Items.Add(pair.Value, pair.Value).Tag = pair.Key;
            }
        }

        /// <summary>
        /// Stored files are queued in RemovingFiles under their current name, which keeps
        /// PopulateImageList from showing them again. Unsaved additions are simply dropped from
        /// AddingFilePaths.
        /// </summary>
        private void RemoveSelectedFiles()
        {
            foreach (ListViewItem item in _ListView.SelectedItems)
            {
                if (item.Tag.GetType() == typeof(Guid))
                {
                    _Project.RemovingFiles.Add((Guid)item.Tag, item.Text);
                }
                else
                {
                    _Project.AddingFilePaths.Remove(((string)item.Tag));
                }
                _ListView.Items.Remove(item);
            }
        }

        /// <summary>
        /// Opens each selected document with the shell. A stored file is first written under its
        /// image key into the temp documents folder. The first failure shows the error and skips
        /// the remaining items.
        /// </summary>
        private void ViewSelectedFiles()
        {
            try
            {
                foreach (ListViewItem item in _ListView.SelectedItems)
                {
                    if (item.Tag.GetType() == typeof(Guid))
                    {
                        var temp = CoreUtils.TempDocsPath;
                        if (!Directory.Exists(temp))
                            Directory.CreateDirectory(temp);
                        temp = Path.Combine(temp, item.ImageKey);

                        var file = _FileStore.GetFile((Guid)item.Tag);
                        
                        // The true argument is passed so an earlier copy in the temp folder is
                        // replaced.
                        file.WriteFile(temp, true);

                        System.Diagnostics.Process.Start(temp);
                    }
                    else
                        System.Diagnostics.Process.Start(item.Tag.ToSafeString());
                }
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e);
            }
        }

    #region Events

        /// <summary>
        /// For each picked file, a name that matches a file queued for removal restores that stored
        /// file instead of adding the local copy. For example, after deleting "plan.pdf" and then
        /// adding a local "plan.pdf", the stored Guid leaves RemovingFiles, the item is tagged with
        /// that Guid, and nothing is queued for upload.
        /// </summary>
        private void _AddButton_Click(object sender, EventArgs e)
        {
            using (var diag = new OpenFileDialog())
            {
                diag.Title = "Select File(s) to Add to Project";
                diag.Multiselect = true;
                if(diag.ShowDialog() == DialogResult.Cancel)
                    return;
                foreach(var file in diag.FileNames)
                {
                    //Check to see if the file being added is in the RemovingFiles list, and using it if it is
                    bool removing = false;
                    foreach (var file_data in _Project.RemovingFiles)
                    {
                        if (file_data.Value.Equals(Path.GetFileName(file)))
                        {
                            // The dictionary is changed while it is being enumerated, so the loop
                            // breaks right after this, before the enumerator moves on.
                            _Project.RemovingFiles.Remove(file_data.Key);
                            removing = true;
                            var fileStore_File = _FileStore.GetFile(file_data.Key);
                            // The stored bytes are written to the system temp folder only when no
                            // file with that name is there yet, and that copy is used to build the
                            // thumbnail.
                            string filePath = Path.Combine(Path.GetTempPath(), fileStore_File.OriginalFilename);
                            if(!File.Exists(filePath))
                                File.WriteAllBytes(filePath, fileStore_File.File);
                            if (PhotoStoreManager.ImageExtensions.Contains(Path.GetExtension(fileStore_File.OriginalFilename), new CaselessStringComparer()))
                                _ImageList.Images.Add(fileStore_File.OriginalFilename, Image.FromFile(filePath).GetThumbnailImage(_ListView.SmallImageList.ImageSize.Width, _ListView.SmallImageList.ImageSize.Height, null, IntPtr.Zero));
                            else
                                _ImageList.Images.Add(fileStore_File.OriginalFilename, fileStore_File.FileIcon.ToBitmap());
                            
                            var listItem = _ListView.Items.Add(fileStore_File.OriginalFilename);
                            listItem.ImageKey = fileStore_File.OriginalFilename;
                            listItem.Tag = file_data.Key;
                            break;
                        }
                    }
                    //Otherwise
                    if (!removing)
                    {
                        // Names are compared with Equals, so matching is case sensitive. A name
                        // already included or already pending is rejected.
                        bool alreadyExists = false;
                        foreach(var file_data in _Project.IncludedFiles)
                        {
                            if(file_data.Value.Equals(Path.GetFileName(file)))
                                alreadyExists = true;
                        }
                        foreach (var file_data in _Project.AddingFilePaths)
                        {
                            if (file_data.Value.Equals(Path.GetFileName(file)))
                                alreadyExists = true;
                        }
                        if(alreadyExists)
                        {
                            MessageBox.Show(this, "The file " + Path.GetFileName(file) + " is already associated with this project.", "Duplicate File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            // Queued by full path, with the bare file name as the display value.
                            _Project.AddingFilePaths.Add(file, Path.GetFileName(file));
                            if (PhotoStoreManager.ImageExtensions.Contains(Path.GetExtension(file), new CaselessStringComparer()))
                                _ImageList.Images.Add(Path.GetFileName(file), Image.FromFile(file).GetThumbnailImage(_ListView.SmallImageList.ImageSize.Width, _ListView.SmallImageList.ImageSize.Height, null, IntPtr.Zero));
                            else
                                _ImageList.Images.Add(Path.GetFileName(file), Icon.ExtractAssociatedIcon(file));
                            var listItem = _ListView.Items.Add(Path.GetFileName(file));
                            listItem.ImageKey = Path.GetFileName(file);
                            listItem.Tag = file;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears and disposes the list and its images, drops the file store, and disposes the form
        /// while it is closing.
        /// </summary>
        private void FormIsClosing(object sender, FormClosingEventArgs e)
        {
            _ListView.Items.Clear();
            _ListView.Dispose();
            _ImageList.Images.Clear();
            _ImageList.Dispose();
            _FileStore = null;
            this.Dispose(true);
        }

        private void FormShown(object sender, EventArgs e)
        {
            PopulateImageList();
        }

        private void LabelEditComplete(object sender, LabelEditEventArgs e)
        {
            // Label editing is turned off again, so edits can start only from the Rename menu.
            _ListView.LabelEdit = false;
            // A null label means the user cancelled or left the text unchanged.
            if(e.Label.IsNullOrEmpty())
            {
                e.CancelEdit = true;
                return;
            }

            var label = e.Label;

            bool invalidExtension = false;
            // The original extension is always kept. Renaming "notes.docx" to "report" gives
            // "report.docx", and to "report.txt" also gives "report.docx".
            if (!Path.HasExtension(e.Label))
            {
                label += Path.GetExtension(_PreviousLabel);
                invalidExtension = true;
            }
            else if (!Path.GetExtension(e.Label).Equals(Path.GetExtension(_PreviousLabel)))
            {
                label = Path.GetFileNameWithoutExtension(label) + Path.GetExtension(_PreviousLabel);
                invalidExtension = true;
            }

            //Check for duplicate items in the ListView, and cancel the edit if the new name is already taken
            foreach (ListViewItem item in _ListView.Items)
            {
                // The item being renamed is skipped because its image key still equals the old
                // name.
                if (!item.ImageKey.Equals(_PreviousLabel) && item.Text.Equals(label))
                {
                    e.CancelEdit = true;
                    MessageBox.Show(this, "The new file name already exists within the project.", "Invalid File Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            // The new name is written to whichever collection matches the item's tag kind, found
            // by its old display name.
            if (_ListView.Items[e.Item].Tag.GetType() == typeof(Guid))
            {
                foreach (var item in _Project.IncludedFiles)
                {
                    if (item.Value.Equals(_PreviousLabel))
                    {
                        // Writing through the indexer during enumeration is followed at once by
                        // break, so the enumerator is not advanced after the change.
                        _Project.IncludedFiles[item.Key] = label;
                        break;
                    }
                }
            }
            else
            {
                foreach (var item in _Project.AddingFilePaths)
                {
                    if (item.Value.Equals(_PreviousLabel))
                    {
                        _Project.AddingFilePaths[item.Key] = label;
                        break;
                    }
                }
            }

            //Cancel the edit if editing the filename caused changes after the edit was complete
            if (invalidExtension)
            {
                // When the name was adjusted, the edit is cancelled so the typed text is not
                // shown, and the list is rebuilt from the collections to show the corrected name.
                e.CancelEdit = true;
                PopulateImageList();
            }
        }

        private void ListViewItem_DoubleClick(object sender, EventArgs e)
        {
            ViewSelectedFiles();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Rename is removed while more than one item is selected, and comes back only when the
        /// selection is empty. Going from two items back to one leaves it hidden. When re-added, it
        /// goes to the end of the menu.
        /// </summary>
        private void MultiSelectRenamePrevention(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (_ListView.SelectedItems.Count > 1 && _ContextMenuStrip.Items.Contains(_ToolStripRename))
                _ContextMenuStrip.Items.Remove(_ToolStripRename);
            else if (_ListView.SelectedItems.Count < 1 && !_ContextMenuStrip.Items.Contains(_ToolStripRename))
                _ContextMenuStrip.Items.Add(_ToolStripRename);
        }

        private void _RemoveButton_Click(object sender, EventArgs e)
        {
            RemoveSelectedFiles();
        }

        private void ToolStripOpen_Click(object sender, EventArgs e)
        {
            ViewSelectedFiles();
        }

        private void ToolStripRemove_Click(object sender, EventArgs e)
        {
            RemoveSelectedFiles();
        }

        private void ToolStripRename_Click(object sender, EventArgs e)
        {
            // With an empty selection the Rename command does nothing.
            if (_ListView.SelectedItems.Count == 0)
                return;
            // Captured before BeginEdit because LabelEditComplete needs the old name to keep the
            // extension and find the entry.
            _PreviousLabel = _ListView.SelectedItems[0].Text;
            _ListView.LabelEdit = true;
            _ListView.SelectedItems[0].BeginEdit();
        }
    #endregion

        /// <summary>
        /// Disposes the designer's component container, which owns the image list and the context
        /// menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a list in List view that uses the 50 by 50 image list as its small
        /// images, with the context menu attached, and a bottom row for Add, Delete and Exit. It
        /// also wires the FormClosing and Shown handlers that run cleanup and the first fill.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectDocumentForm));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._AddButton = new Button();
            this._OKButton = new Button();
            this._RemoveButton = new Button();
            this._ImageList = new ImageList(this.components);
            this._ListView = new ListView();
            this.documents = new ColumnHeader();
            this._ContextMenuStrip = new ContextMenuStrip(this.components);
            this._ToolStripOpen = new ToolStripMenuItem();
            this._ToolStripRemove = new ToolStripMenuItem();
            this._ToolStripRename = new ToolStripMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            this._ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._AddButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._OKButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._RemoveButton, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new Point(0, 407);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(319, 29);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _AddButton
            // 
            this._AddButton.AccessibleDescription = "Add";
            this._AddButton.AccessibleName = "Add";
            this._AddButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._AddButton.Location = new Point(3, 3);
            this._AddButton.Name = "_AddButton";
            this._AddButton.Size = new Size(75, 23);
            this._AddButton.TabIndex = 0;
            this._AddButton.Text = "Add";
            this._AddButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new EventHandler(this._AddButton_Click);
            // 
            // _OKButton
            // 
            this._OKButton.AccessibleDescription = "Ok";
            this._OKButton.AccessibleName = "Ok";
            this._OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._OKButton.Location = new Point(251, 3);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Size = new Size(65, 23);
            this._OKButton.TabIndex = 2;
            this._OKButton.Text = "Exit";
            this._OKButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // _RemoveButton
            // 
            this._RemoveButton.AccessibleDescription = "Remove";
            this._RemoveButton.AccessibleName = "Remove";
            this._RemoveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._RemoveButton.Location = new Point(84, 3);
            this._RemoveButton.Name = "_RemoveButton";
            this._RemoveButton.Size = new Size(75, 23);
            this._RemoveButton.TabIndex = 1;
            this._RemoveButton.Text = "Delete";
            this._RemoveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._RemoveButton.UseVisualStyleBackColor = true;
            this._RemoveButton.Click += new EventHandler(this._RemoveButton_Click);
            // 
            // _ImageList
            // 
            this._ImageList.ColorDepth = ColorDepth.Depth32Bit;
            this._ImageList.ImageSize = new Size(50, 50);
            this._ImageList.TransparentColor = Color.Transparent;
            // 
            // _ListView
            // 
            this._ListView.Columns.AddRange(new ColumnHeader[] { this.documents });
            this._ListView.ContextMenuStrip = this._ContextMenuStrip;
            this._ListView.Dock = DockStyle.Fill;
            this._ListView.GridLines = true;
            this._ListView.HideSelection = false;
            this._ListView.Location = new Point(0, 0);
            this._ListView.Name = "_ListView";
            this._ListView.Size = new Size(319, 407);
            this._ListView.SmallImageList = this._ImageList;
            this._ListView.TabIndex = 1;
            this._ListView.TileSize = new Size(168, 30);
            this._ListView.UseCompatibleStateImageBehavior = false;
            this._ListView.View = System.Windows.Forms.View.List;
            this._ListView.AfterLabelEdit += new LabelEditEventHandler(this.LabelEditComplete);
            this._ListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.MultiSelectRenamePrevention);
            this._ListView.DoubleClick += new EventHandler(this.ListViewItem_DoubleClick);
            // 
            // documents
            // 
            this.documents.Text = "Documents";
            this.documents.Width = 0;
            // 
            // _ContextMenuStrip
            // 
            this._ContextMenuStrip.Items.AddRange(new ToolStripItem[] { this._ToolStripOpen, this._ToolStripRemove, this._ToolStripRename });
            this._ContextMenuStrip.Name = "_ContextMenuStrip";
            this._ContextMenuStrip.Size = new Size(118, 70);
            // 
            // _ToolStripOpen
            // 
            this._ToolStripOpen.Name = "_ToolStripOpen";
            this._ToolStripOpen.Size = new Size(117, 22);
            this._ToolStripOpen.Text = "Open";
            this._ToolStripOpen.Click += new EventHandler(this.ToolStripOpen_Click);
            // 
            // _ToolStripRemove
            // 
            this._ToolStripRemove.Name = "_ToolStripRemove";
            this._ToolStripRemove.Size = new Size(117, 22);
            this._ToolStripRemove.Text = "Delete";
            this._ToolStripRemove.Click += new EventHandler(this.ToolStripRemove_Click);
            // 
            // _ToolStripRename
            // 
            this._ToolStripRename.Name = "_ToolStripRename";
            this._ToolStripRename.Size = new Size(117, 22);
            this._ToolStripRename.Text = "Rename";
            this._ToolStripRename.Click += new EventHandler(this.ToolStripRename_Click);
            // 
            // ProjectDocumentForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(319, 436);
            this.Controls.Add(this._ListView);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectDocumentForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Attached Documents";
            this.FormClosing += new FormClosingEventHandler(this.FormIsClosing);
            this.Shown += new EventHandler(this.FormShown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this._ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
