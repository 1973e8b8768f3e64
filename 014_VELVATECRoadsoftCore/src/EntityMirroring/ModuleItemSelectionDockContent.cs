/*
 * Shows one module's current selection in a dockable window. An inner DockPanel holds a grid of
 * the selected entities on the current PR, a grid of PR choices, and the module's content forms
 * (asset content, document attachments, activity and sub-asset tabs). The Shown handler subscribes
 * to the module's selection manager, fills the grids through SetCurrentSelection, and then calls
 * ShowForms. ShowForms builds the module forms once and lays them out from the saved XML or from a
 * default layout. SetCurrentSelection detaches the grid handlers while it changes data sources and
 * reattaches them at the end. Only clicks in a focused grid send a selection back to the manager,
 * so its own updates do not loop back. SaveSettings stores the layout XML in the manager's
 * settings, and the Disposed handler unhooks events and disposes the module forms.
 */
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// The debugger shows the class name followed by the manager's Name, so several instances can
    /// be told apart.
    /// </summary>
    [DebuggerDisplay("{nameof(ModuleItemSelectionDockContent)} => {" + nameof(Manager) + "." + nameof(Manager.Name) + "}")]
    public class ModuleItemSelectionDockContent : RSLDCBaseDockableForm
    {
        /// <summary>
        /// The constructor reads the manager's MapLayer, ModuleType and DBSet right away, so these
        /// must already be set. The Shown handler does the work that needs the window to be
        /// visible.
        /// </summary>
        public ModuleItemSelectionDockContent(EntityMirrorRoadsoftModuleManager manager)
        {
            this._Manager = manager;
            this.TabText = manager.MapLayer.DisplayName;
            Name = manager.ModuleType.Name;
            ShowIcon = true;
            // The tab icon is taken from the shape layer's image provider, using the tags given by
            // TagPriority.
            this.Icon = manager.DBSet.ShapeLayer.ImageProvider.GetImage(TagPriority).AsIcon();
            // A change to the custom field definitions only sets a flag. The item grid's columns
            // are rebuilt the next time SetCurrentSelection runs with entities.
            manager.DBSet.DBSetCustomFieldsDefinitionChanging += this.DBSet_DBSetCustomFieldsDefinitionChanging;

            // InitializeComponent reaches CurrentItemDockPanel, which creates the inner dock panel
            // lazily and adds it to this form.
            this.InitializeComponent();
            this.Disposed += ModuleItemSelectionDockContent_Disposed;
            // Selection subscription and form layout wait for Shown, so they run after the window
            // exists.
            this.Shown += ModuleItemSelectionDockContent_Shown;
            Closed += ModuleItemSelectionDockContent_Closed;
            
            // The tab's context menu offers a layout reset, handled by ResetWindowLayout.
            var resetWindowLayout = new ToolStripMenuItem("Reset Window Layout", Resources.arrow_refresh, ResetWindowLayout);
            TabPageContextMenuStrip = new ContextMenuStrip();
            TabPageContextMenuStrip.Items.Add(resetWindowLayout);
        }

        /// <summary>
        /// Sets the rebuild flag only; nothing is redrawn until the next selection update.
        /// </summary>
        private void DBSet_DBSetCustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e)
        {
            _RebuildItemDataGridView = true;
        }

        /// <summary>
        /// Returns a new tag stack on each access, asking for the module image at 32x32.
        /// </summary>
        private static ImageTagStack TagPriority => new ImageTagStack(ImageTag.Tags.Module, ImageTag.Tags.Size32x32);

        /// <summary>
        /// Clears the stored layout XML so the default layout is also used the next time this
        /// module's forms are set up. Then it rearranges the current forms. It relies on
        /// ModuleForms having been set by ShowForms, and any exception is shown to the user.
        /// </summary>
        public void ResetWindowLayout(object sender, EventArgs args)
        {
            try
            {
                this.Manager.Settings.DockPanelStateXML = String.Empty;
                this.ApplyDefaultDockPanelState();
            }
            catch (Exception e)
            {
                e.DisplayException();
            }
        }

        #region Construction
        private readonly EntityMirrorRoadsoftModuleManager _Manager;
        private DockPanel _CurrentItemDockPanel;
        /// <summary>
        /// Starts true so the first selection with entities configures the item grid's columns.
        /// </summary>
        private bool _RebuildItemDataGridView = true;
        private System.Windows.Forms.DataGridView _DataGridView;
        private DockableControlForm _DataGridViewForm;
        private System.Windows.Forms.DataGridView _PRDataGridView;
        private DockableControlForm _PRDataGridViewForm;
        /// <summary>
        /// Keeps the exact EntitiesOnPR collection that is subscribed, so the handler can be
        /// removed from that same instance when the selection changes or on dispose.
        /// </summary>
        private INotifyCollectionChanged _SubscribedEntitiesOnPR;

        public EntityMirrorRoadsoftModuleManager Manager => this._Manager;

        public String PersistString => GetPersistString();

        /// <summary>
        /// The inner dock panel is created on first access. Its top, bottom and left dock areas
        /// each take 35% of the panel, and tabs are drawn at the top.
        /// </summary>
        private DockPanel CurrentItemDockPanel
        {
            get
            {
                if (this._CurrentItemDockPanel == null)
                {
                    this._CurrentItemDockPanel = new DockPanel();
                    this._CurrentItemDockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    this._CurrentItemDockPanel.DockBackColor = System.Drawing.SystemColors.Control;
                    this._CurrentItemDockPanel.DockTopPortion = .35D;
                    this._CurrentItemDockPanel.DockBottomPortion = .35D;
                    this._CurrentItemDockPanel.DockLeftPortion = .35D;
                    this._CurrentItemDockPanel.DocumentStyle = DocumentStyle.DockingWindow;
                    this._CurrentItemDockPanel.Location = new System.Drawing.Point(0, 0);
                    this._CurrentItemDockPanel.Name = "_DockPanel";
                    this._CurrentItemDockPanel.Size = new System.Drawing.Size(840, 285);
                    this._CurrentItemDockPanel.DocumentTabStripLocation = DocumentTabStripLocation.Top;
                    DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this._CurrentItemDockPanel);
                }
                return this._CurrentItemDockPanel;
            }
        }

        private DockableControlForm PRDataGridViewForm
        {
            get
            {
                if (this._PRDataGridViewForm == null)
                {
                    // The PR grid's host form hides its close button, so the user cannot remove
                    // the grid from the layout.
                    this._PRDataGridViewForm = new DockableControlForm("710B9E2B-A6A3-4622-A92B-9887F88A05B2");
                    this._PRDataGridViewForm.Controls.Add(this.PRDataGridView);
                    this._PRDataGridViewForm.CloseButtonVisible = false;
                    this._PRDataGridViewForm.TabText = "PR/Road Selection";
                }
                return this._PRDataGridViewForm;
            }
        }

        private DockableControlForm DataGridViewForm
        {
            get
            {
                if (this._DataGridViewForm == null)
                {
                    // Hosts the item grid; like the PR grid's host, it cannot be closed by the
                    // user.
                    this._DataGridViewForm = new DockableControlForm("2C3D4597-08F6-4EAF-8A79-4829117736C9");
                    this._DataGridViewForm.Controls.Add(this.DataGridView);
                    this._DataGridViewForm.CloseButtonVisible = false;
                    this._DataGridViewForm.TabText = "Selection(s)";
                }
                return this._DataGridViewForm;
            }
        }

        /// <summary>
        /// The item grid is read-only and single-select with full-row selection, so SelectedRows[0]
        /// is always the one chosen entity. AutoGenerateColumns is false, so columns come only from
        /// ConfigureColumnsByAttributes in SetCurrentSelection.
        /// </summary>
        private System.Windows.Forms.DataGridView DataGridView
        {
            get
            {
                if (this._DataGridView == null)
                {
                    this._DataGridView = new System.Windows.Forms.DataGridView();
                    this._DataGridView.AllowUserToAddRows = false;
                    this._DataGridView.AllowUserToDeleteRows = false;
                    this._DataGridView.AllowUserToResizeRows = false;
                    this._DataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
                    this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                    this._DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
                    this._DataGridView.Location = new System.Drawing.Point(0, 0);
                    this._DataGridView.MultiSelect = false;
                    this._DataGridView.Name = "_DataGridView";
                    this._DataGridView.ReadOnly = true;
                    this._DataGridView.RowHeadersVisible = false;
                    this._DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
                    this._DataGridView.Size = new System.Drawing.Size(580, 244);
                    this._DataGridView.TabIndex = 0;
                    this._DataGridView.AutoGenerateColumns = false;
                    this._DataGridView.SetDataGridViewDefaults();
                    this._DataGridView.DataSourceChanged += this.OnDataGridViewOnDataSourceChanged;
                    this._DataGridView.SelectionChanged += this.OnShapeGridViewOnSelectionChanged;
                }
                return this._DataGridView;
            }
        }

        /// <summary>
        /// Stays null until InitializeForms runs. ShowForms uses null to mean the forms are not set
        /// up yet, and the Disposed handler sets it back to null.
        /// </summary>
        private EntityMirrorModuleDockParentForm.ModuleForms ModuleForms { get; set; }

        /// <summary>
        /// Default layout: asset content as the document, attachments auto-hidden on the left, each
        /// activity or sub-asset tab in its own default state, and the item grid docked at the top.
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            // Fix Asset Content Tab Title
            ModuleForms.AssetContent.TabText = this.Manager.MapLayer.DisplayName + " Content";

            //Add Asset Attributes to current dockpanel
            this.ModuleForms.AssetContent.Show(this.CurrentItemDockPanel, DockState.Document);

            //Add Document Attachments to current dockpanel
            this.ModuleForms.DocumentAttachments.Show(this.CurrentItemDockPanel, DockState.DockLeftAutoHide);

            //Add Activities and SubAsset Tabs to current dockpanel
            foreach (var content in this.ModuleForms.ActivitiesAndSubAssets)
            {
                // Each tab carries its own DefaultDockState, so tabs may land in different areas.
                content.Content.Show(this.CurrentItemDockPanel, content.DefaultDockState);
            }

            this.DataGridViewForm.Show(this.CurrentItemDockPanel, DockState.DockTop);
            // The PR grid splits the item grid's pane, taking the left half. This needs
            // DataGridViewForm to be shown first so its Pane exists.
            this.PRDataGridViewForm.Show(this.DataGridViewForm.Pane, DockAlignment.Left, 0.5D);
        }

        /// <summary>
        /// Restores a saved layout. The callback maps each persist string in the XML to a live form
        /// and records which module forms it placed. If any module form is missing afterwards, the
        /// stored XML is cleared and the default layout is applied. For example, XML that lists
        /// asset content and attachments but not one of the current activity tabs' persist strings
        /// falls back to the default.
        /// </summary>
        private void ApplySavedDockPanelState(string savedDockPanelState)
        {
            List<string> loadedPersistStrings = new List<string>();

            DeserializeDockContent contentLookup = persistString =>
            {
                // The asset content form is cast to BindingDockContent to read its PersistString.
                if (persistString == ((BindingDockContent)ModuleForms.AssetContent).PersistString)
                {
                    loadedPersistStrings.Add(((BindingDockContent)ModuleForms.AssetContent).PersistString);
                    return ModuleForms.AssetContent;
                }

                if (persistString == ModuleForms.DocumentAttachments.PersistString)
                {
                    loadedPersistStrings.Add(ModuleForms.DocumentAttachments.PersistString);
                    return ModuleForms.DocumentAttachments;
                }

                // Any followed by First looks up the same matching tab twice; if several tabs
                // share a persist string, the first one wins.
                if (ModuleForms.ActivitiesAndSubAssets.Any(dc => dc.Content.PersistString == persistString))
                {
                    var tab = ModuleForms.ActivitiesAndSubAssets.First(dc => dc.Content.PersistString == persistString);

                    loadedPersistStrings.Add(tab.Content.PersistString);
                    return tab.Content;
                }

                // The two grid forms are returned but not recorded, because the completeness check
                // below only looks at module forms.
                if (persistString == DataGridViewForm.PersistString)
                {
                    return DataGridViewForm;
                }

                if (persistString == PRDataGridViewForm.PersistString)
                {
                    return PRDataGridViewForm;
                }

                // An unknown persist string makes LoadFromXml fail, and the catch below treats
                // that as a failed restore.
                throw new NotImplementedException("Loading module item settings, persist string not found: " + persistString);
            };
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The string is written as Unicode into memory and the stream is rewound, so
                // LoadFromXml reads the XML from the start.
                using (StreamWriter streamWriter = new StreamWriter(memoryStream, System.Text.Encoding.Unicode))
                {
                    streamWriter.Write(savedDockPanelState);
                    streamWriter.Flush();
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    try
                    {
                       this.CurrentItemDockPanel.LoadFromXml(memoryStream, contentLookup);
                    }

                    catch (Exception e)
                    {
                        // Clearing the list makes every expected form count as missing, which
                        // forces the default layout below.
                        loadedPersistStrings.Clear();
                        Trace.WriteLine(e.Message);
                    }
                }
            }

            // The expected forms are the asset content, the attachments and every activity or
            // sub-asset tab; the grid forms are not required.
            var expectedPersistStrings = new List<string> { ((BindingDockContent)ModuleForms.AssetContent).PersistString, ModuleForms.DocumentAttachments.PersistString };
            expectedPersistStrings.AddRange(ModuleForms.ActivitiesAndSubAssets.Select(dc => dc.Content.PersistString));

            foreach (string expectedPersistString in expectedPersistStrings)
            {
                if (!loadedPersistStrings.Contains(expectedPersistString))
                {
                    // It stops at the first missing form. The default layout is applied once and
                    // the stored XML is cleared so the next load does not repeat the failure.
                    Trace.WriteLine("Reverting DockPanelState to default", typeof(EntityMirrorModuleDockParentForm).Name);
                    this.Manager.Settings.DockPanelStateXML = String.Empty;
                    this.ApplyDefaultDockPanelState();
                    return;
                }
            }
        }

            /// <summary>
            /// Saves the dock layout to a file in the local app data folder, named after a temp
            /// file's name, and returns the file's text. Only the name from Path.GetTempFileName is
            /// used; that call also creates an empty file in the temp folder.
            /// </summary>
            public string GetLayoutSettings()
        {
            var path = CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
            this.CurrentItemDockPanel.SaveAsXml(path);
            return File.ReadAllText(path);
        }

        protected override String GetPersistString()
        {
            // Adding the manager's name gives each module's window its own persist string.
            return base.GetPersistString() + "." + Manager.Name;
        }

        private void InitializeComponent()
        {
            this.Controls.Add(this.CurrentItemDockPanel);
        }

        /// <summary>
        /// The manager must build its forms before they are read from ModuleDockParent.Forms, so
        /// the order of these two calls matters.
        /// </summary>
        private void InitializeForms()
        {
            Manager.InitializeModuleForms();
            this.ModuleForms = Manager.ModuleDockParent.Forms;
        }

        /// <summary>
        /// Stores the current layout XML in the manager's settings and saves them. The next
        /// ShowForms with no module forms set will restore this layout.
        /// </summary>
        public void SaveSettings()
        {
            string layout = this.GetLayoutSettings();
            Manager.Settings.DockPanelStateXML = layout;
            Manager.Settings.Save();
        }

        #endregion Construction

        #region Methods

        /// <summary>
        /// Runs its body only while ModuleForms is null, so later calls from Shown or
        /// SetCurrentSelection do nothing. An empty stored layout selects the default arrangement.
        /// </summary>
        private void ShowForms()
        {
            if (this.ModuleForms == null)
            {
                this.InitializeForms();

                if (this.Manager.Settings.DockPanelStateXML.IsNullOrEmpty())
                {
                    ApplyDefaultDockPanelState();
                }
                else
                {
                    this.ApplySavedDockPanelState(this.Manager.Settings.DockPanelStateXML);
                }
            }
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// A click on the first column of a row asks whether to remove that entity from the
        /// selection. It does nothing when no row is selected, or when the click hits another
        /// column or no row (RowIndex -1). The clicked row is selected first, so the prompt refers
        /// to it.
        /// </summary>
        private void _SelectedItemDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.DataGridView.SelectedRows.Count < 1)
                    return;

                var hitTestInfo = this.DataGridView.HitTest(e.X, e.Y);
                if (hitTestInfo.ColumnIndex != 0 || hitTestInfo.RowIndex == -1)
                    return;

                if (!this.DataGridView.Rows[hitTestInfo.RowIndex].Selected)
                {
                    this.DataGridView.ClearSelection();
                    this.DataGridView.Rows[hitTestInfo.RowIndex].Selected = true;
                }

                if (hitTestInfo.ColumnIndex == 0 && hitTestInfo.RowIndex > -1)
                {
                    // The prompt names the layer type, not the specific entity.
                    string messageText = "Remove " + this._Manager.DBSet.RoadsoftLayerType.Name + " from selection?";
                    string caption = "Remove Selection";
                    if (MessageBox.Show(this, messageText, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        this.OnCurrentSelectionRemoveClicked();
                }
            }
            catch (Exception error)
            {
                error.DisplayException(this);
            }

        }

        /// <summary>
        /// Only the row count is compared. Adding or removing items rebinds the grid with a fresh
        /// copy and moves the current cell to the first row, but replacing an item without a count
        /// change leaves the grid as it is.
        /// </summary>
        private void EntitiesOnPR_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Check first to see if we need to update the grid view.
            if (this.DataGridView.Rows.Count != Manager.ModuleSelectionManager.Selection.EntitiesOnPR.Count)
            {
                this.DataGridView.DataSource
                    = new ObservableCollection<object>(Manager.ModuleSelectionManager.Selection.EntitiesOnPR);
                if (this.DataGridView.Rows.Count != 0)
                    this.DataGridView.CurrentCell = this.DataGridView.Rows.Cast<DataGridViewRow>().First().Cells[0];
            }
        }

        private void ModuleItemSelectionDockContent_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reverses the subscriptions made in the constructor, in the Shown handler and by
        /// SetCurrentSelection. It disposes each module form that is not already disposed, then has
        /// the manager clear its forms and drops the external subscribers of both events. Any
        /// exception is shown to the user.
        /// </summary>
        private void ModuleItemSelectionDockContent_Disposed(object sender, EventArgs e)
        {
            try
            {
                DataGridView.MouseDown -= _SelectedItemDataGridView_MouseDown;
                this.DataGridView.SelectionChanged -= this.OnShapeGridViewOnSelectionChanged;
                this.DataGridView.DataSourceChanged -= this.OnDataGridViewOnDataSourceChanged;
                this._Manager.ModuleSelectionManager.SelectionChanged -= this.ModuleSelectionManager_SelectionChanged;
                if (this._SubscribedEntitiesOnPR != null)
                {
                    this._SubscribedEntitiesOnPR.CollectionChanged -= this.EntitiesOnPR_CollectionChanged;
                    this._SubscribedEntitiesOnPR = null;
                }
                // ModuleForms is still null if the window was disposed before ShowForms ran.
                if (ModuleForms != null)
                {
                    if (!ModuleForms.AssetContent.IsDisposed)
                    {
                        ModuleForms.AssetContent.Dispose();
                    }

                    if (!ModuleForms.DocumentAttachments.IsDisposed)
                    {
                        ModuleForms.DocumentAttachments.Dispose();
                    }

                    foreach (var dockContent in ModuleForms.ActivitiesAndSubAssets)
                    {
                        if (!dockContent.Content.IsDisposed)
                        {
                            dockContent.Content.Dispose();
                        }
                    }
                }

                this.ModuleForms = null;
                this.DataGridView.DataSource = null;

                // After this call, a new window for the same manager has to initialize its forms
                // again.
                Manager.ClearForms();

                this.Disposed -= this.ModuleItemSelectionDockContent_Disposed;

                this.EntitySelectedInGridView = null;
                this.CurrentSelectionRemoveClicked = null;
            }
            catch (Exception error)
            {
                error.DisplayException();
            }
        }

        /// <summary>
        /// Subscribes to selection changes and then syncs the grids with the current selection.
        /// SetCurrentSelection may already call ShowForms when an entity is selected; the second
        /// call then does nothing.
        /// </summary>
        private void ModuleItemSelectionDockContent_Shown(object sender, EventArgs e)
        {
            try
            {
                DataGridView.MouseDown += _SelectedItemDataGridView_MouseDown;
                this._Manager.ModuleSelectionManager.SelectionChanged += this.ModuleSelectionManager_SelectionChanged;

                SetCurrentSelection();

                ShowForms();
            }
            catch (Exception error)
            {
                error.DisplayException();
            }
        }

        #region PRDataGridView
        /// <summary>
        /// The PR grid gets its columns on the first assignment to PRSelections, since
        /// AutoGenerateColumns is off.
        /// </summary>
        private System.Windows.Forms.DataGridView PRDataGridView
        {
            get
            {
                if (this._PRDataGridView == null)
                {
                    this._PRDataGridView = new System.Windows.Forms.DataGridView();
                    this._PRDataGridView.AllowUserToAddRows = false;
                    this._PRDataGridView.AllowUserToDeleteRows = false;
                    this._PRDataGridView.AllowUserToResizeRows = false;
                    this._PRDataGridView.AutoGenerateColumns = false;
                    this._PRDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
                    this._PRDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                    this._PRDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
                    this._PRDataGridView.Location = new System.Drawing.Point(0, 0);
                    this._PRDataGridView.MultiSelect = false;
                    this._PRDataGridView.Name = "_PRDataGridView";
                    this._PRDataGridView.ReadOnly = true;
                    this._PRDataGridView.RowHeadersVisible = false;
                    this._PRDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
                    this._PRDataGridView.Size = new System.Drawing.Size(256, 244);
                    this._PRDataGridView.TabIndex = 0;
                    this._PRDataGridView.SetDataGridViewDefaults();
                    this._PRDataGridView.DataSourceChanged += this._PRDataGridView_DataSourceChanged;
                    this._PRDataGridView.SelectionChanged += this._PRDataGridView_SelectionChanged;
                }
                return this._PRDataGridView;
            }
        }

        /// <summary>
        /// Only selection changes made in the focused grid are sent to the selection manager.
        /// Changes made by code while the grid is unfocused do not feed back. The bound row item
        /// must be an IShapeGroup.
        /// </summary>
        private void _PRDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.PRDataGridView.Focused && this.PRDataGridView.SelectedRows.Count > 0)
                {
                    Manager.ModuleSelectionManager.SetSelection((IShapeGroup)this.PRDataGridView.SelectedRows[0].DataBoundItem);
                }
            }
            catch (Exception error)
            {
                error.DisplayException();
            }
        }

        /// <summary>
        /// After a new data source is bound, the first PR row is selected.
        /// </summary>
        private void _PRDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.PRDataGridView.Rows.Count > 0)
                {
                    var curRow = this.PRDataGridView.Rows.Cast<DataGridViewRow>().First();
                    this.PRDataGridView.SelectItemRowInGrid((IShapeGroup)curRow.DataBoundItem, true);
                }
            }
            catch (Exception error)
            {
                error.DisplayException();
            }
        }

        /// <summary>
        /// The getter returns null until a collection has been assigned. The assigned collection
        /// must hold at least one item, because its first item's type defines the columns.
        /// </summary>
        public ObservableCollection<IShapeGroup> PRSelections
        {
            get
            {
                return (ObservableCollection<IShapeGroup>)this.PRDataGridView.DataSource;
            }
            set
            {
                var t = value.First().GetType();
                if (this.PRDataGridView.DataSource == null)
                {
                    // Columns are configured only on the first assignment, so later collections
                    // must bind to the same properties.
                    this.PRDataGridView.ConfigureColumnsByAttributes(t, "IsSelectedOnMap");
                    this.PRDataGridView.Columns.Cast<DataGridViewColumn>().Last().AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                // Handlers are detached during the swap, so binding the new source does not jump
                // to the first row or push a selection to the manager.
                this.PRDataGridView.DataSourceChanged -= this._PRDataGridView_DataSourceChanged;
                this.PRDataGridView.SelectionChanged -= this._PRDataGridView_SelectionChanged;

                var oldDataSource = this.PRDataGridView.DataSource;
                IShapeGroup oldSelection = null;

                if (oldDataSource != null && this.PRDataGridView.SelectedRows.Count > 0)
                    oldSelection = (IShapeGroup)this.PRDataGridView.SelectedRows[0].DataBoundItem;

                this.PRDataGridView.DataSource = value;
                // The old selection is restored only if the new binding left a row selected;
                // otherwise the grid keeps no selection.
                if (oldDataSource != null && this.PRDataGridView.SelectedRows.Count > 0)
                    this.PRDataGridView.SelectItemRowInGrid(oldSelection, true);

                this.PRDataGridView.DataSourceChanged += this._PRDataGridView_DataSourceChanged;
                this.PRDataGridView.SelectionChanged += this._PRDataGridView_SelectionChanged;
            }
        }

        #endregion PRDataGridView

        /// <summary>
        /// Every selection change in the module resyncs the grids and forms.
        /// </summary>
        private void ModuleSelectionManager_SelectionChanged(object sender, ModuleSelectionEventArgs e)
        {
            SetCurrentSelection();
        }

        /// <summary>
        /// Syncs the item grid, the PR grid and the module forms with the manager's current
        /// selection. All three grid handlers are detached at the start and reattached at the end,
        /// so the data source and current cell changes made here do not call SetSelection again. A
        /// null or empty selection clears the grid and the forms. Otherwise it rebinds the
        /// entities, shows or clears the forms depending on whether an entity is selected, moves
        /// the grid to that entity and its PR, and raises EntitySelectedInGridView.
        /// </summary>
        private void SetCurrentSelection()
        {
            this.DataGridView.SelectionChanged -= this.OnShapeGridViewOnSelectionChanged;
            this.PRDataGridView.DataSourceChanged -= this._PRDataGridView_DataSourceChanged;
            this.PRDataGridView.SelectionChanged -= this._PRDataGridView_SelectionChanged;
            // EmptySelection is compared by reference, so only that shared instance counts as
            // empty. A null selection fails the second test and takes the else branch.
            if (!ReferenceEquals(this.Manager.ModuleSelectionManager.Selection, ModuleSelection.EmptySelection)
                && this.Manager.ModuleSelectionManager.Selection != null)
            {
                if (this.Manager.ModuleSelectionManager.Selection.EntitiesOnPR.Any())
                {
                    if (this._RebuildItemDataGridView || this.DataGridView.Columns.Count == 0)
                    {
                        this.DataGridView.DataSource = null;
                        this.DataGridView.Columns.Clear();
                        // Column layout follows the runtime type of the first entity on the PR.
                        this.DataGridView.ConfigureColumnsByAttributes(
                            this.Manager.ModuleSelectionManager.Selection.EntitiesOnPR.First().GetType(),
                            "IsSelectedOnMap");
                        this._RebuildItemDataGridView = false;
                    }
                }

                if (this._SubscribedEntitiesOnPR != null)
                    this._SubscribedEntitiesOnPR.CollectionChanged -= this.EntitiesOnPR_CollectionChanged;
                // The new collection is subscribed so that later additions or removals rebind the
                // grid through EntitiesOnPR_CollectionChanged.
                this._SubscribedEntitiesOnPR = this.Manager.ModuleSelectionManager.Selection.EntitiesOnPR;
                this._SubscribedEntitiesOnPR.CollectionChanged += this.EntitiesOnPR_CollectionChanged;

                // This results in the entity being selected automatically by the datagridview.
                this.DataGridView.DataSource
                    = new ObservableCollection<object>(this.Manager.ModuleSelectionManager.Selection.EntitiesOnPR);

                // An empty entity list leaves no data source, and the forms are unbound.
                if (this.Manager.ModuleSelectionManager.Selection.EntitiesOnPR.Count == 0)
                {
                    this.DataGridView.DataSource = null;
                    this.SetEmptySelection();
                }

                var entity = (IMirrorableShapeEntity)this.Manager.ModuleSelectionManager.Selection.Entity;

                // With no selected entity the grid keeps its rows but shows no selected row, and
                // the forms are unbound.
                if (entity == null)
                {
                    if (this.DataGridView.SelectedRows.Count > 0)
                    {
                        this.DataGridView.ClearSelection();
                    }
                    SetEmptySelection();
                }
                else
                {
                    ShowForms();
                }

                // If the selection has a selectable item, we need to get the grid view to reflect it
                // and to update the prsgridview.
                if (this.DataGridView.SelectedRows.Count > 0 && entity != null)
                {
                    // Rows are matched by ID. If the selected row is another entity, the current
                    // cell moves to the entity's row. First throws if no row has that ID, so the
                    // entity must be in EntitiesOnPR.
                    if (((IMirrorableShapeEntity)this.DataGridView.SelectedRows[0].DataBoundItem).ID != entity.ID)
                    {
                        this.DataGridView.CurrentCell = this.DataGridView.Rows.Cast<DataGridViewRow>()
                                                                .First(
                                                                    dgv => ((IMirrorableShapeEntity)dgv.DataBoundItem).ID ==
                                            entity.ID)
                                                                .Cells[0];
                    }
                    // The entity's CorridorID is cast to PR and that PR is selected in the PR
                    // grid.
                    PR selectionPR = (PR)entity.LinearReference.CorridorID;
                    this.SelectPR(selectionPR);
                    this.OnEntitySelectedInGridView(new EntityEventArgs(entity));
                }
            }
            else
            {
                this.DataGridView.DataSource = null;
                this.SetEmptySelection();
            }
            this.DataGridView.SelectionChanged += this.OnShapeGridViewOnSelectionChanged;
            this.PRDataGridView.DataSourceChanged += this._PRDataGridView_DataSourceChanged;
            this.PRDataGridView.SelectionChanged += this._PRDataGridView_SelectionChanged;
        }

        /// <summary>
        /// Removes the binding contexts of the asset content and the activity and sub-asset forms,
        /// and clears the attachments form, so nothing shows a stale entity. It does nothing before
        /// the forms are set up.
        /// </summary>
        private void SetEmptySelection()
        {
            if (ModuleForms != null)
            {
                ((BindingDockContent)ModuleForms.AssetContent).BindingContext = null;
                ModuleForms.DocumentAttachments.SetEmptySelection();
                foreach (var forms in ModuleForms.ActivitiesAndSubAssets)
                {
                    forms.Content.BindingContext = null;
                }
            }
        }

        /// <summary>
        /// Expand the desired column in the grid to fill the rest of the view
        /// </summary>
        private void OnDataGridViewOnDataSourceChanged(object sender, EventArgs args)
        {
            // It skips the work while the form is disposing or after the source is cleared. The
            // last visible column is made to fill the remaining width, and any error here is only
            // traced.
            if (!this.IsDisposed && !this.Disposing && this.DataGridView.DataSource != null)
            {
                try
                {
                    var dgvc = this.DataGridView.Columns
                        .GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                    if (dgvc != null)
                    {
                        dgvc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine($"Swallowed exception ({e.GetType().Name}) setting ItemDataGridView's last column to Autosize Fill: {e.ToHumanReadableString()}", nameof(EntityMirrorModuleDockParentForm));
                }
            }
        }

        public event EventHandler<EntityEventArgs> EntitySelectedInGridView;

        /// <summary>
        /// Acts only when the item grid is focused, so programmatic row changes do not push a
        /// selection. After setting the selection, it reads the entity back from the manager and
        /// passes that value to the event.
        /// </summary>
        private void OnShapeGridViewOnSelectionChanged(object o, EventArgs e)
        {
            try
            {
                if (this.DataGridView.Focused
                    && this.DataGridView.SelectedRows.Cast<DataGridViewRow>().Any())
                {
                    Manager.ModuleSelectionManager.SetSelection((IMirrorableShapeEntity)this.DataGridView.SelectedRows[0].DataBoundItem);
                    var entity = (IMirrorableShapeEntity)this.Manager.ModuleSelectionManager.Selection.Entity;
                    this.OnEntitySelectedInGridView(new EntityEventArgs(entity));
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }


        }

        /// <summary>
        /// Finds the selected entity in EntitiesOnPR by ID, deselects its shape on the map by UID,
        /// refreshes the layer, and raises CurrentSelectionRemoveClicked. First throws if the
        /// selected entity is not in that list.
        /// </summary>
        protected virtual void OnCurrentSelectionRemoveClicked()
        {
            var shapeToDeselect = (IMirrorableShapeEntity)this.Manager.ModuleSelectionManager.Selection.EntitiesOnPR.First(
                    it => ((IMirrorableShapeEntity)it).ID == this.Manager.ModuleSelectionManager.Selection.Entity.ID);
            var moduleItem = (IMirrorableShapeEntity)this.Manager.ModuleSelectionManager.Selection.EntitiesOnPR.FirstOrDefault(
                it => ((IMirrorableShapeEntity)it).ID != this.Manager.ModuleSelectionManager.Selection.Entity.ID);
            
            _Manager.MapLayer.DeselectShape(shapeToDeselect.UID);
            _Manager.MapLayer.Update();
            this.CurrentSelectionRemoveClicked?.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler CurrentSelectionRemoveClicked;
        #endregion Events

        /// <summary>
        /// Acts only while the PR grid's form is visible. It reselects a row only when no PR row is
        /// selected or the selected one has a different ID, which avoids redundant selection work.
        /// </summary>
        public void SelectPR(IShapeGroup shapeGroup)
        {
                if (this.PRDataGridViewForm.Visible)
                {
                    IShapeGroup selected = this.PRDataGridView.SelectedRows.Count > 0
                        ? this.PRDataGridView.SelectedRows[0].DataBoundItem as IShapeGroup
                        : null;
                    if (selected == null || selected.ID != shapeGroup.ID)
                        this.PRDataGridView.SelectItemRowInGrid(shapeGroup, true);
                }
        }

        /// <summary>
        /// Raises EntitySelectedInGridView; subclasses can override it to react before or instead
        /// of subscribers.
        /// </summary>
        protected virtual void OnEntitySelectedInGridView(EntityEventArgs e)
        {
            this.EntitySelectedInGridView?.Invoke(this, e);
        }
    }
}
