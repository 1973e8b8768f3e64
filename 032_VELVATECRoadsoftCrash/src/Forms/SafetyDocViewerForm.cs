/*
 * Shows one set of safety documents, HSPTS or NCHRP, as a tree read from a lookup table, and opens
 * a double-clicked entry in a PDF viewer. The constructor fills the ID-indexed GUID and location
 * arrays, then builds the tree. Each tree node's Name holds the document ID, which the
 * double-click handler uses as the index into those arrays. If a document has no parseable
 * file-store GUID, loadDocData downloads it, stores it in the file store and writes the new GUID
 * back to both the table and the array. The file is then written to the temp folder and loaded
 * into the viewer, and Dispose later deletes every temp copy it recorded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.Extensions.PCL;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Crash.Forms
{
    public class SafetyDocViewerForm : RSLDCBaseForm
    {
        /// <summary>
        /// Its FileManager is cast to FileStoreManager to add downloaded documents and to fetch
        /// them back by GUID.
        /// </summary>
        CrashModuleManager _ParentModuleManager;

        public enum SafetyDocType
        {
            [System.ComponentModel.Description("HSPTS")]
            HSPTS,

            [System.ComponentModel.Description("NCHRP")]
            NCHRP
        }

        /// <summary>
        /// These column positions follow the column order of SQL_GET_NCHRP and SQL_GET_HSPTS (ID,
        /// FileStoreGUID, Title, ParentID, URL), so changing either query's SELECT list means
        /// changing these too.
        /// </summary>
        private const int PARENT_ID_INDEX = 3;
        private const int TITLE_INDEX = 2;

        private const int ID_INDEX = 0;
        private const int FILESTORE_GUID_INDEX = 1;
        private const int LOCATION_INDEX = 4;
        private const int NOGUID = -1;

        /// <summary>
        /// Base address; loadDocData appends a row's URL column to it to form the download address.
        /// </summary>
        private const string urlsite = "http://docs.example";

        /// <summary>
        /// Both arrays are indexed by document ID and sized to the larger of the row count and the
        /// largest ID, plus 1, in loadDocInfo.
        /// </summary>
        private string[] IDtoGUIDArray;
        private string[] IDToLocationArray;

        private const string SQL_GET_NCHRP = "SELECT  zlkCRASH_NCHRPDocs.ID, zlkCRASH_NCHRPDocs.FileStoreGUID, zlkCRASH_NCHRPDocs.Title," +
                                   "zlkCRASH_NCHRPDocs.ParentID, zlkCRASH_NCHRPDocs.URL FROM zlkCRASH_NCHRPDocs";

        private const string SQL_GET_HSPTS = "SELECT  zlkCRASH_HSPTSdocs.ID, zlkCRASH_HSPTSdocs.FileStoreGUID, zlkCRASH_HSPTSdocs.Title," +
                                   "zlkCRASH_HSPTSdocs.ParentID, zlkCRASH_HSPTSdocs.URL FROM zlkCRASH_HSPTSdocs";

        /// <summary>
        /// Placeholder {0} takes the new file-store GUID as text and {1} takes the document ID.
        /// </summary>
        private const string SQL_UPDATE_NCHRP_GUID = "UPDATE zlkCRASH_NCHRPDocs SET zlkCRASH_NCHRPDocs.FileStoreGUID = '{0}' " +
                                      "WHERE zlkCRASH_NCHRPDocs.ID = {1}";
        private const string SQL_UPDATE_HSPTS_GUID = "UPDATE zlkCRASH_HSPTSdocs SET zlkCRASH_HSPTSdocs.FileStoreGUID = '{0}' " +
                                      "WHERE zlkCRASH_HSPTSdocs.ID = {1}";

        /// <summary>
        /// Each temp path written for viewing is added here, so the same path can appear more than
        /// once. Dispose checks File.Exists before each delete, so a repeated entry whose file is
        /// already gone is skipped.
        /// </summary>
        List<String> DocsInTempFolder = new List<String>();

        SafetyDocType _DocType;
        /// <summary>
        /// Location of the document now shown. A double-click whose location matches this does
        /// nothing, so nodes that share a URL with the shown document do not reload it.
        /// </summary>
        string _CurrentDocLocation = String.Empty;
        /// <summary>
        /// Cleared once the user ticks the box on the download notice, and it stays cleared for the
        /// life of this form instance.
        /// </summary>
        bool _ShowUserDownloadWarning = true;

        /// <summary>
        /// Both queries run here, one per call. The ID arrays are filled before the tree exists, so
        /// any node that can be double-clicked has its ID already indexed.
        /// </summary>
        public SafetyDocViewerForm(CrashModuleManager moduleManagerParent, SafetyDocType doctype)
        {
            InitializeComponent();
            this._ParentModuleManager = moduleManagerParent;
            _DocType = doctype;

            switch (_DocType)
            {
                case SafetyDocType.HSPTS:
                    this.Text = "HSPTS Documents Viewer";
                    break;
                case SafetyDocType.NCHRP:
                    this.Text = "NCHRP Documents Viewer";
                    break;
                // Reached only for a value outside the two members. loadDocInfo then throws for
                // that value, wrapped in its own exception.
                default:
                    this.Text = "Documents Viewer";
                    break;
            }


            //Load our document ID arrays.
            loadDocInfo(_DocType);

            //Pass off the work to the methods that already do it
            loadTreeView(_DocType);
        }

        /// <summary>
        /// e.Node.Name is the ID string set in loadTreeView. If it does not parse, or it lies
        /// beyond the arrays, the catch below shows the error and closes the form.
        /// </summary>
        void _DocTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Guid GUID;
            
            string sDocFullPath;
            string sDocLocation;
            //Don't update the view if we have what we want already.

            Cursor c = this.Cursor;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The comparison uses the location, not the ID, so a child node grayed for sharing
                // its parent's URL does not reload when that parent is on screen.
                if (!String.Equals(IDToLocationArray[int.Parse(e.Node.Name)], _CurrentDocLocation))
                {

                    sDocLocation = IDToLocationArray[int.Parse(e.Node.Name)];

                    // A GUID column that does not parse as a GUID means no file-store copy exists
                    // yet, so the document is downloaded first.
                    if (!Guid.TryParse(IDtoGUIDArray[int.Parse(e.Node.Name)], out GUID))
                    {
                        if (_ShowUserDownloadWarning)
                        {
                            Microsoft.SqlServer.MessageBox.ExceptionMessageBox exb = new Microsoft.SqlServer.MessageBox.ExceptionMessageBox("No local document copy is availible. Roadsoft will download a copy from the product website, this may take a few minutes...", "Attention", Microsoft.SqlServer.MessageBox.ExceptionMessageBoxButtons.OK, Microsoft.SqlServer.MessageBox.ExceptionMessageBoxSymbol.Information);
                            exb.ShowToolBar = false;
                            exb.ShowCheckBox = true;
                            exb.CheckBoxText = "Do not show me this message again";
                            exb.Show(this);

                            // A ticked check box stops the notice from appearing on later
                            // downloads in this form.
                            if (exb.IsCheckBoxChecked)
                            {
                                _ShowUserDownloadWarning = false;
                            }
                        }
                        this.Cursor = Cursors.WaitCursor;
                        
                        //This document does not have an associated GUID. Get one
                        loadDocData(_DocType, int.Parse(e.Node.Name));

                        //GUID grabbed from loadDocData() is updated in the array, so refreshing it here.
                        GUID = Guid.Parse(IDtoGUIDArray[int.Parse(e.Node.Name)]);
                    }

                    // The temp name uses only the file-name part of the location. For example,
                    // "docs/a.pdf" becomes the temp folder path plus "a.pdf", so two locations
                    // ending in the same file name map to one temp path.
                    sDocFullPath = System.IO.Path.GetTempPath() + System.IO.Path.GetFileName(sDocLocation);

                    FileStoreFile Fs= (FileStoreFile)((FileStoreManager) this._ParentModuleManager.FileManager).GetFile(GUID);

                    // The path is recorded before the write, so Dispose still tries to delete it
                    // if WriteFile or the load fails afterwards.
                    DocsInTempFolder.Add(sDocFullPath);
                    Fs.WriteFile(sDocFullPath);
                    
                    _PDFDocument.LoadFromFile(sDocFullPath);

                    // This is set only after the load succeeds, so after a failure a double-click
                    // on the same node tries again.
                    _CurrentDocLocation = IDToLocationArray[int.Parse(e.Node.Name)];

                }

                this.Cursor = c;
            }
            catch (Exception ex)
            {
                // Any failure in the steps above, including a failed download, ends here: the
                // error is shown and the form closes.
                new Microsoft.SqlServer.MessageBox.ExceptionMessageBox(ex, Microsoft.SqlServer.MessageBox.ExceptionMessageBoxButtons.OK, Microsoft.SqlServer.MessageBox.ExceptionMessageBoxSymbol.Error).Show(this);
                this.Close(); 
            }
        }

        
        /// <summary>
        /// Loading the treeview from the database.
        /// </summary>
        void loadTreeView(SafetyDocType doctype)
        {
            try
            {
                // The tree has at most three levels. Roots are rows with ParentID 0, and each
                // lower level is found with a DataTable.Select filter on ParentID. Rows nested
                // deeper than grandchildren never appear.
                DataTable datatable;

                if (doctype == SafetyDocType.NCHRP)
                {
                    datatable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, SQL_GET_NCHRP);
                }
                else if (doctype == SafetyDocType.HSPTS)
                {

                    datatable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, SQL_GET_HSPTS);

                }
                else
                {
                    throw new InvalidEnumArgumentException("The specified document type is not valid");
                }

                foreach (DataRow row in datatable.Select())
                {
                    if (int.Parse(row.ItemArray[PARENT_ID_INDEX].ToString()) == 0)
                    {
                            string sParentURL = row.ItemArray[LOCATION_INDEX].ToString();

                        // Nodes.Add(key, text) makes the ID string the node's Name, which the
                        // double-click handler parses back into an array index.
                        TreeNode newtreenode = _DocTreeView.Nodes.Add(row.ItemArray[ID_INDEX].ToString(), row.ItemArray[TITLE_INDEX].ToString());

                        foreach (DataRow childrow in datatable.Select("ParentID = " + row.ItemArray[ID_INDEX].ToString()))
                        {
                                string sChildURL = childrow.ItemArray[LOCATION_INDEX].ToString();

                            TreeNode childnode = newtreenode.Nodes.Add(childrow.ItemArray[ID_INDEX].ToString(), childrow.ItemArray[TITLE_INDEX].ToString());

                            // A child whose URL equals its parent's URL is drawn gray, marking it
                            // as part of the same document.
                            if (string.Equals(sParentURL, sChildURL))
                                childnode.ForeColor = System.Drawing.Color.Gray;

                            foreach (DataRow grandchildrow in datatable.Select("ParentID = " + childrow.ItemArray[ID_INDEX].ToString()))
                            {
                                    string sGrandChildURL = grandchildrow.ItemArray[LOCATION_INDEX].ToString();

                                TreeNode grandchildnode = childnode.Nodes.Add(grandchildrow.ItemArray[ID_INDEX].ToString(), grandchildrow.ItemArray[TITLE_INDEX].ToString());

                                if (string.Equals(sChildURL, sGrandChildURL))
                                    grandchildnode.ForeColor = System.Drawing.Color.Gray;

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Wrapped failures propagate out of the constructor.
                throw new Exception("Error loading TreeView control from the database", ex);
            }
        }

        /// <summary>
        /// Downloads the document specified by id
        /// </summary>
        void loadDocData(SafetyDocType doctype, int DocID)
        {
            try
            {
                // The file is downloaded to the temp folder under its location's file name. It is
                // then copied into the crash module's file store, and the temp download is
                // deleted.
                string Tempfolder = System.IO.Path.GetTempPath();

                DownloadFramework Downloader = new DownloadFramework();

                string FullDocURLName = String.Empty;
                string FullDocTempDir;
                FileStoreFile fsf;
                string sSQL = String.Empty;

                FullDocURLName = IDToLocationArray[DocID];

                Downloader.Get(urlsite+ FullDocURLName, Tempfolder + System.IO.Path.GetFileName(FullDocURLName));

                fsf = (FileStoreFile)((FileStoreManager) this._ParentModuleManager.FileManager).AddFile(DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Crash, Tempfolder + System.IO.Path.GetFileName(FullDocURLName));

                //Cleanup: Delete the temp file after we've created our file.
                System.IO.File.Delete(Tempfolder + System.IO.Path.GetFileName(FullDocURLName));

                // Any type other than NCHRP updates the HSPTS table.
                if (doctype == SafetyDocType.NCHRP)
                {
                    sSQL = String.Format(SQL_UPDATE_NCHRP_GUID, fsf.GUID.ToString(),  DocID);
                }
                else
                {
                    sSQL = String.Format(SQL_UPDATE_HSPTS_GUID, fsf.GUID.ToString(), DocID);
                }

                // Saving the GUID to the table lets later sessions find the file-store copy and
                // skip the download.
                DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sSQL, CommandType.Text, null);

                // The caller reads this slot with Guid.Parse right after this method returns, so
                // it must be set before returning.
                IDtoGUIDArray[DocID] = fsf.GUID.ToString();
            }

            catch (Exception ex)
            {
                throw new Exception("Error downloading file", ex);
            }
        }
        
        /// <summary>
        /// Get the file info from the database and store them in our local array.
        /// </summary>
        void loadDocInfo(SafetyDocType doctype)
        {
            // Holds the last ID parsed in the fill loop, for the error message. It stays 0 if the
            // failure happens before that loop.
            int iRowNum = 0;

            try
            {
                DataTable datatable;

                if (doctype == SafetyDocType.NCHRP)
                {
                    datatable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, SQL_GET_NCHRP);
                }
                else if (doctype == SafetyDocType.HSPTS)
                {
                    datatable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, SQL_GET_HSPTS);
                }
                else
                {
                    throw new InvalidEnumArgumentException("The specified document type is not valid");
                }


                // One extra slot lets index equal the largest ID, which may exceed the row count
                // when IDs have gaps; slot 0 stays null when IDs start at 1. For 5 rows, IDs 1 to 5
                // fit in an array of 6.
                int iMaxID = datatable.Rows.Count;
                foreach (DataRow row in datatable.Select())
                {
                    iMaxID = Math.Max(iMaxID, int.Parse(row.ItemArray[ID_INDEX].ToString()));
                }
                IDtoGUIDArray = new string[iMaxID + 1];
                IDToLocationArray = new string[iMaxID + 1];

                // A duplicate ID overwrites the earlier row's entries, so the last such row in the
                // table wins.
                foreach (DataRow row in datatable.Select())
                {
                    iRowNum = int.Parse(row.ItemArray[ID_INDEX].ToString());

                    IDtoGUIDArray[int.Parse(row.ItemArray[ID_INDEX].ToString())] = row.ItemArray[FILESTORE_GUID_INDEX].ToString();

                    IDToLocationArray[int.Parse(row.ItemArray[ID_INDEX].ToString())] = row.ItemArray[LOCATION_INDEX].ToString();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error populating safety document information. ROW: " + iRowNum.ToString(), ex);
            }
        }
        
        /// <summary>
        /// The content is cleared, and after a two-second pause each recorded temp file is deleted.
        /// A failed delete is traced and the loop moves on to the rest of the list. This cleanup
        /// runs whether disposing is true or false, and base.Dispose is called afterwards either
        /// way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                _PDFDocument.ClearContent();

                Thread.Sleep(2000);

                foreach (String sPath in DocsInTempFolder)
                {
                    if (File.Exists(sPath))
                    {
                        try
                        {
                            File.Delete(sPath);
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") deleting temp doc: " + ex.ToHumanReadableString(), "SafetyDocViewerForm");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") clearing temp docs: " + ex.ToString(), typeof(SafetyDocViewerForm).Name);
            }

            base.Dispose(disposing);
        }


        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView _DocTreeView;
        private System.Windows.Forms.SplitContainer _DocViewerSplitContainer;
        private C1.Win.FlexViewer.C1FlexViewer _PDFViewer;
        private C1.Win.BeldaTor.C1PdfDocumentSource _PDFDocument;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.StatusStrip statusStrip1;

        /// <summary>
        /// Designer layout. It wires the tree's NodeMouseDoubleClick to the handler and sets
        /// _PDFDocument as the viewer's DocumentSource, so LoadFromFile shows the file in
        /// _PDFViewer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafetyDocViewerForm));
            this._DocTreeView = new System.Windows.Forms.TreeView();
            this._DocViewerSplitContainer = new System.Windows.Forms.SplitContainer();
            this._PDFViewer = new C1.Win.FlexViewer.C1FlexViewer();
            this._PDFDocument = new C1.Win.BeldaTor.C1PdfDocumentSource(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this._DocViewerSplitContainer)).BeginInit();
            this._DocViewerSplitContainer.Panel1.SuspendLayout();
            this._DocViewerSplitContainer.Panel2.SuspendLayout();
            this._DocViewerSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PDFViewer)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DocTreeView
            // 
            this._DocTreeView.BackColor = System.Drawing.SystemColors.HighlightText;
            this._DocTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DocTreeView.HideSelection = false;
            this._DocTreeView.Location = new System.Drawing.Point(0, 0);
            this._DocTreeView.Name = "_DocTreeView";
            this._DocTreeView.Size = new System.Drawing.Size(334, 827);
            this._DocTreeView.TabIndex = 1;
            this._DocTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this._DocTreeView_NodeMouseDoubleClick);
            // 
            // _DocViewerSplitContainer
            // 
            this._DocViewerSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DocViewerSplitContainer.Location = new System.Drawing.Point(0, 0);
            this._DocViewerSplitContainer.Name = "_DocViewerSplitContainer";
            // 
            // _DocViewerSplitContainer.Panel1
            // 
            this._DocViewerSplitContainer.Panel1.Controls.Add(this._DocTreeView);
            // 
            // _DocViewerSplitContainer.Panel2
            // 
            this._DocViewerSplitContainer.Panel2.Controls.Add(this._PDFViewer);
            this._DocViewerSplitContainer.Size = new System.Drawing.Size(1218, 827);
            this._DocViewerSplitContainer.SplitterDistance = 334;
            this._DocViewerSplitContainer.SplitterWidth = 5;
            this._DocViewerSplitContainer.TabIndex = 3;
            // 
            // _PDFViewer
            // 
            this._PDFViewer.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._PDFViewer.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._PDFViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PDFViewer.DocumentSource = this._PDFDocument;
            this._PDFViewer.Location = new System.Drawing.Point(0, 0);
            this._PDFViewer.Name = "_PDFViewer";
            this._PDFViewer.Size = new System.Drawing.Size(879, 827);
            this._PDFViewer.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 827);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1218, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(234, 17);
            this.toolStripStatusLabel1.Text = "Double click a document section to view it.";
            // 
            // SafetyDocViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1218, 849);
            this.Controls.Add(this._DocViewerSplitContainer);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SafetyDocViewerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Documents Viewer";
            this._DocViewerSplitContainer.Panel1.ResumeLayout(false);
            this._DocViewerSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DocViewerSplitContainer)).EndInit();
            this._DocViewerSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PDFViewer)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
