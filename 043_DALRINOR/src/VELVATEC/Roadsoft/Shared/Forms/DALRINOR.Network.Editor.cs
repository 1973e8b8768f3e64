/*
 * Shows one database entity in an editable property grid, with Save, Undo, Multi-edit, Defaults
 * and Print buttons in a panel below it. The entity comes in through the binding context. Each
 * change of context first offers to save or undo pending edits on the entity already held, then
 * moves event subscriptions to the new entity and rebuilds the grid. Grids are only built after
 * the Shown event sets the _Shown flag, and FormClosing clears that flag again. Property-change
 * notices from the entity drive the dirty flag and the bold red styling of Save and Undo. Button
 * clicks and grid hyperlink clicks become events that a hosting module handles.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Shared.Forms
{
    /// <summary>
    /// A docking content for working with a Roadsoft asset in a generic way. The content displays the asset in a
    /// data-bound property grid, and inculcates the standard Roadsoft data saving/reverting lifecycle.
    /// </summary>
    public class EntityContent : BindingDockContent
    {
        #region EVENTS

        /// <summary>
        /// Used by the underlying asset's lifecycle to cue the hosting module to replace the instance provider for a newly
        /// saved asset.
        /// </summary>
        public event EventHandler AssetSaved;

        /// <summary>
        /// Allows a hosting module to perform code editing/replacement of linked code elements, by proxying this event
        /// up from the underlying smart property grid.
        /// </summary>
        public event EventHandler<LookupEditEventArgs> LookupEditRequested;

        /// <summary>
        /// Exposes the custom field lookup edit requested event from the underlying smart property grid.  This is used
        /// for editing custom field lookups for the individual type instance's custom lookup tables, and is event-driven
        /// to help allow separation of the editing and data concerns.
        /// </summary>
        public event EventHandler<DALRINOR.Common.DB.PCL.CustomFields.CustomFieldForeignEntityEditEventArgs> CustomFieldLookupEditRequested;


        /// <summary>
        /// Raised when the multi-edit button is clicked, so that a hosting module can start a multi-edit session.
        /// </summary>
        public event EventHandler MultiEditRequested;

        /// <summary>
        /// Exposes the edit location button click event (only) from the underlying smart property grid.
        /// </summary>
        public event EventHandler EditLocationRequested;

        /// <summary>
        /// Exposes the button click event (only) for removal of asset location.
        /// </summary>
        public event EventHandler DeleteLocationRequested;

        /// <summary>
        /// Exposes the button click event for printing a screen shot of the smart property grid.
        /// </summary>
        public event EventHandler PrintScreenReportRequested;



        /// <summary>
        /// Raised when an Undo operation executes successfully on this entity.
        /// </summary>
        public event EventHandler UndoActivated;

        /// <summary>
        /// Raised when the underlying SmartPropertyGrid rebuilds the display from the bound dynamic property list, and
        /// the data is populated.  This event can be used to determine selection, etc. when the data is finally available.
        /// </summary>
        public event EventHandler<PropertyGridPopulatedEventArgs> PropertyGridPopulated;

        /// <summary>
        /// Invokes the PropertyGridPopulated event with the provided arguments, if the event is not null.
        /// </summary>
        private void OnPropertyGridPopulated(PropertyGridPopulatedEventArgs e)
        {
            // Build raises this right after BuildFromModel fills the grid. At that point the label
            // column has not yet been readjusted, and editability has not yet been applied by
            // EnableAllProperties.
            this.PropertyGridPopulated?.Invoke(this, e);
        }
        #endregion

        #region PROPERTIES
        public bool IsEditable
        {
            get { return this._IsEditable; }
            // Storing the flag is enough before a property model exists, because Build passes
            // IsEditable to EnableAllProperties on every full rebuild. Once a model exists, the
            // change is also applied to the current grid at once, but without the expansion-state
            // dictionary that Build supplies.
            set
            {
                this._IsEditable = value;
                this.MultiEditButton.Enabled = this.IsEditable;
                if (this.Properties != null) EnableAllProperties(this._SmartPropertyGrid, this.Properties, this.IsEditable);
            }
        }
        #endregion

        #region FIELDS
        /// <summary>
        /// Keyed by property display name and updated on every expand or collapse in the grid.
        /// Build passes the whole map to EnableAllProperties. Properties that share a display name
        /// share one entry.
        /// </summary>
        private readonly Dictionary<string, bool> _PropertyNameExpansionState = new Dictionary<string, bool>();

        private bool _IsEditable = true;
        /// <summary>
        /// One flag controls the visibility of four buttons: Multi-edit, Save, Undo and Defaults.
        /// Print has its own flag.
        /// </summary>
        private bool _ShowMultiEditButton = true;
        private bool _ShowPrintScreenButton = true;

        /// <summary>
        /// Sets the title property of the underlying smart property grid.  Only honored when set prior to the asset
        /// being bound, as that event clears and resets the grid.
        /// </summary>
        public string GridTitle { get; set; } = "";

        /// <summary>
        /// Indicates whether the defaults button should be visible.
        /// </summary>
        public bool ShowDefaultEditButton { get; set; } = true;
        public bool ShowMultiEditButton
        {
            get => this._ShowMultiEditButton;
            // Writes to the button backing fields directly. This works because Initialize, called
            // from the constructor, builds ButtonsPanel, which creates every button through its
            // lazy getter.
            set
            {
                this._ShowMultiEditButton = value;
                this._Multiedit.Visible = value;
                this._Save.Visible = value;
                this._Undo.Visible = value;
                this._DefaultsButton.Visible = value;
            }
        }


        public bool ShowPrintScreenButton
        {
            get => this._ShowPrintScreenButton;
            // Like ShowMultiEditButton, this relies on the Print button already existing from
            // construction.
            set
            {
                this._ShowPrintScreenButton = value;
                this._Print.Visible = value;
            }
        }
        #endregion

        private ToolStripMenuItem _ApplyDefaultsMenuItem;

        private ToolStripMenuItem ApplyDefaultsMenuItem
        {
            // Created on first use as the Apply item of the Defaults menu. On click the user must
            // confirm a Yes/No prompt that names the asset's display type. The asset is then cast
            // with 'as' to IDefaultableType, its defaults are written into the model, and the grid
            // is refreshed. A null asset, or one without that interface, leads to an exception
            // that the catch block displays.
            get
            {
                if (this._ApplyDefaultsMenuItem == null)
                {
                    this._ApplyDefaultsMenuItem = new ToolStripMenuItem("Apply");
                    this._ApplyDefaultsMenuItem.Click += (sender, args) =>
                    {
                        try
                        {
                            if (MessageBox.Show($"Apply Default Values to the current {this.Asset.GetType().DisplayName()}?", $"Set {this.Asset.GetType().DisplayName()} to Default:", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                            ((this.Asset as IDefaultableType)).ApplyDefaultsToModel();
                            // The grid does not watch the model directly, so it is refreshed to
                            // show the values the defaults just wrote.
                            this._SmartPropertyGrid.Refresh();
                        }
                        catch (Exception e)
                        {
                            e.DisplayException();
                        }
                    };
                }
                return this._ApplyDefaultsMenuItem;
            }
        }

        private IDatabaseEntity _Asset;
        /// <summary>
        /// The underlying data entity that has been bound into the property grid for this view.
        /// </summary>
        private IDatabaseEntity Asset
        {
            get
            {
                return this._Asset;
            }
            // On assignment, every handler this class attached to the previous entity is detached,
            // including the custom-field handlers and the lookup delegate. Dirty is then cleared,
            // and only PropertyChanged and Saved are attached to the new entity. The custom-field
            // hooks are attached afterwards by AssetContent_BindingContextChanged. Assigning the
            // same instance again detaches before it reattaches, so no handler is added twice.
            set
            {
                if (this._Asset != null)
                {
                    this._Asset.PropertyChanged -= this.AssetContent_PropertyChanged;
                    this._Asset.Saved -= this._Asset_Saved;
                    if (this._Asset is IInstanceDataEntity instanceEntity)
                    {
                        instanceEntity.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                        instanceEntity.EditCustomFieldLookup = null;
                        instanceEntity.CustomFieldDataChanged -= this.InstanceData_CustomFieldDataChanged;
                    }
                }
                this._Asset = value;
                // Dirty starts false whatever the new entity's own IsDirty says. It only becomes
                // true after the entity raises PropertyChanged.
                this.Dirty = false;

                this._Type = null;

                if (this._Asset != null)
                {
                    this._SmartPropertyGrid.Visible = true;

                    this._Asset.PropertyChanged += this.AssetContent_PropertyChanged;
                    this._Asset.Saved += this._Asset_Saved;
                    this._Type = this.Asset.GetType();

                    // A new property model is built from the runtime type on every non-null
                    // assignment, even when the type has not changed. GridTitle is read here, so a
                    // title set later does not show until the next binding. A null assignment
                    // keeps the previous model.
                    this.Properties =
                        this.Asset.GetType().BuildModelForView(
                            false,
                            GridTitle: this.GridTitle);
                }
                else
                    this._SmartPropertyGrid.Visible = false;
                return;
            }
        }

        private void _Asset_Saved(object sender, EventArgs e)
        {
            // Forwards the entity's Saved notice as this panel's AssetSaved event so the host can
            // react to a newly saved asset.
            this.OnAssetSaved();
        }

        private FlowLayoutPanel _ButtonsPanel;
        protected FlowLayoutPanel ButtonsPanel
        {
            // Because the panel flows right to left, the first button added (Save) sits at the
            // right edge. Undo, Multi-edit, Defaults and Print follow toward the left.
            get
            {
                if (this._ButtonsPanel == null)
                {
                    this._ButtonsPanel = new FlowLayoutPanel
                    {
                        Dock = DockStyle.Bottom,
                        FlowDirection = FlowDirection.RightToLeft,
                        AutoSize = true,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink
                    };
                    this._ButtonsPanel.Controls.Add(this.SaveButton);
                    this._ButtonsPanel.Controls.Add(this.UndoButton);
                    this._ButtonsPanel.Controls.Add(this.MultiEditButton);
                    this._ButtonsPanel.Controls.Add(this.DefaultsButton);
                    this._ButtonsPanel.Controls.Add(this.PrintButton);
                }
                return this._ButtonsPanel;
            }
        }

        private MenuItem _CopyPropertiesMenuItem;

        private MenuItem CopyPropertiesMenuItem
        {
            get
            {
                // Created once with the null-coalescing assignment and used in the grid's legacy
                // ContextMenu. The asset is cast directly to ICopyable, so a non-copyable or null
                // asset throws, and the catch block displays the error. Unlike Paste, the grid is
                // not refreshed afterwards.
                return this._CopyPropertiesMenuItem ?? (this._CopyPropertiesMenuItem = new MenuItem("Copy Data...", (sender, args) =>
                {
                    try
                    {
                        ((DALRINOR.Entity.View.CopyPaste.ICopyable) this.Asset).CopyData();
                    }
                    catch (Exception e)
                    {
                        e.DisplayException();
                    }
                }));
            }
        }

        private ContextMenuStrip _DefaultContextMenuStrip;
        /// <summary>
        /// A contex menu that is displayed when the defaults button is clicked.
        /// </summary>
        private ContextMenuStrip DefaultContextMenuStrip
        {
            get
            {
                // Holds Edit then Apply, in that order. It is shown at the mouse position by the
                // Defaults button's click handler.
                if (this._DefaultContextMenuStrip == null)
                {
                    this._DefaultContextMenuStrip = new ContextMenuStrip();
                    this._DefaultContextMenuStrip.Items.Add(this.EditDefaultsMenuItem);
                    this._DefaultContextMenuStrip.Items.Add(this.ApplyDefaultsMenuItem);
                }
                return this._DefaultContextMenuStrip;
            }
        }

        private Button _DefaultsButton;
        private Button DefaultsButton
        {
            get
            {
                // Visibility is taken from _ShowMultiEditButton when the button is created and
                // later follows ShowMultiEditButton.
                if (this._DefaultsButton == null)
                {
                    this._DefaultsButton = new Button
                    {
                        Name = "Defaults",
                        Text = "Defaults",
                        Image = DALRINOR.Entity.View.WinForms.Properties.Resources.book_edit,
                        ImageAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink,
                        AutoSize = true,
                        Margin = new Padding(3),
                        Padding = new Padding(2),
                        Visible = this._ShowMultiEditButton
                    };
                    this._DefaultsButton.Click += this._DefaultsButton_MouseClick;
                }
                return this._DefaultsButton;
            }
        }

        /// <summary>
        /// The entity has unsaved changes if this value is true.
        /// </summary>
        private bool _Dirty;
        /// <summary>
        /// The entity has unsaved changes if this value is True.
        /// </summary>
        private bool Dirty
        {
            get
            {
                return this._Dirty;
            }
            // Set from Asset.IsDirty in AssetContent_PropertyChanged. Save, Undo and every asset
            // assignment clear it. AssetContent_BindingContextChanged reads it to decide whether
            // to ask about unsaved changes.
            set
            {
                this._Dirty = value;
            }
        }
        private ToolStripMenuItem _EditDefaultsMenuItem;
        private ToolStripMenuItem EditDefaultsMenuItem
        {
            get
            {
                if (this._EditDefaultsMenuItem == null)
                {
                    this._EditDefaultsMenuItem = new ToolStripMenuItem("Edit");
                    // Opens a modal defaults editor over the asset's Defaults object. The grid is
                    // not refreshed on return, so edited defaults only reach the asset through
                    // Apply.
                    this._EditDefaultsMenuItem.Click += (sender, args) =>
                    {
                        try
                        {
                            var defaults = new DALRINOR.Common.WinForms.EntityMirroring.DefaultValuesDockContent { Defaultable = (this.Asset as IDefaultableType).Defaults };
                            defaults.SetFontForAllControls();
                            defaults.ShowDialog(this);
                        }
                        catch (Exception e)
                        {
                            e.DisplayException();
                        }
                    };
                }
                return this._EditDefaultsMenuItem;
            }
        }

        private Button _Multiedit;
        private Button MultiEditButton
        {
            get
            {
                // The enabled state is set from IsEditable in several places: the IsEditable
                // setter, a new binding, and ConfigureViewForNoSelection, which disables it.
                if (this._Multiedit == null)
                {
                    this._Multiedit = new Button()
                    {
                        Name = "Multiedit",
                        Text = "Multi-edit",
                        Image = DALRINOR.Entity.View.WinForms.Properties.Resources.table_multiple,
                        ImageAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink,
                        AutoSize = true,
                        Margin = new Padding(3),
                        Padding = new Padding(2),
                        Visible =this. _ShowMultiEditButton
                    };
                    this._Multiedit.Click += this.Multiedit_MouseClick;
                }
                return this._Multiedit;
            }
        }

        public EntityContent(DALRINOR.Common.PCL.ICTTSettings settings) : base(settings)
        {
            this.Name = "Entity";
            // Initialize must run first. It adds the grid and button panel, and building
            // ButtonsPanel creates all five buttons that the Show* setters later touch.
            this.Initialize();

            this.SetFontForAllControls();

            // This subscription is the only route by which an entity reaches this panel.
            this.BindingContextChanged += AssetContent_BindingContextChanged;
            // _Shown is set here, and before this point Build does nothing beyond freezing and
            // unfreezing the grid. If no model exists yet but an asset does, GridTitle falls back
            // to the asset type's display name before the model is built. Otherwise the existing
            // model is simply rendered.
            this.Shown += (o,e) =>
            {
                try
                {
                    // The column lock is lifted around the label-width change and restored
                    // afterwards, the same unlock-adjust-relock pattern that Build uses.
                    this.SmartPropertyGrid.ColumnsLock = false;
                    this.SmartPropertyGrid.LabelColumnWidthRatio = 0.1;
                    this.SmartPropertyGrid.AdjustLabelColumn();
                    this.SmartPropertyGrid.ColumnsLock = true;

                    this._Shown = true;
                    if (this.Properties == null)
                    {
                        if (this.Asset != null)
                        {
                            var type = this.Asset.GetType().DisplayName();

                            if (this.GridTitle.IsNullOrEmpty())
                                GridTitle = type;

                            this.Properties =
                                this.Asset.GetType().BuildModelForView(
                                    false,
                                    GridTitle: this.GridTitle);
                            this.Build();
                        }
                    }
                    else
                    {
                        if (this.Asset != null)
                            this.Build();
                    }
                }
                catch (Exception ex)
                {
                    ex.DisplayException();
                }
            };

            // Clearing _Shown makes any later Build skip the grid rebuild. Nulling the grid field
            // means a later read of SmartPropertyGrid lazily creates a new grid instance, and that
            // instance is not added to Controls.
            this.FormClosing += (o, e) =>
            {
                try
                {
                    this._Shown = false;
                    if (this.Asset != null)
                        this.Asset.PropertyChanged -= this.AssetContent_PropertyChanged;
                    this._SmartPropertyGrid = null;
                    this.BindingContextChanged -= this.AssetContent_BindingContextChanged;
                }
                catch (Exception ex)
                {
                    ex.DisplayException();
                }
            };

            base.MinimizeBox = false;
            base.MaximizeBox = false;
            base.ControlBox = false;
            base.ShowIcon = false;

            this.TabText = this.Name;

            this.Dock = DockStyle.Fill;
            this._SmartPropertyGrid.Dock = DockStyle.Fill;

            // This is a static event shared by every grid. The handler filters on e.Grid, and
            // Dispose removes the subscription so the static event stops referencing this panel.
            DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.HyperLinkClicked += this.SmartPropertyGridExtensions_HyperLinkClicked;
        }

        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        public VisualHint.SmartPropertyGrid.PropertyGrid SmartPropertyGrid
        {
            get
            {
                // Created lazily on first access, which happens in Initialize. The style, the
                // expansion tracking and the Copy/Paste context menu are all wired once here.
                if (this._SmartPropertyGrid == null)
                {
                    this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid()
                    {
                        Dock = DockStyle.Fill,
                        AutoScroll = true
                    };

                    this._SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
                    this._SmartPropertyGrid.PropertyExpanded += this._SmartPropertyGrid_PropertyExpanded;

                    this._SmartPropertyGrid.ContextMenu = new ContextMenu(new[] { this.CopyPropertiesMenuItem, this.PastePropertiesMenuItem });

                    this._SmartPropertyGrid.Disposed += this._SmartPropertyGrid_Disposed;
                }
                return this._SmartPropertyGrid;
            }
        }

        private void _SmartPropertyGrid_Disposed(object sender, EventArgs e)
        {
            // Only writes a trace line; no state is changed when the grid is disposed.
            Trace.WriteLine("Disposed");
        }

        private void _SmartPropertyGrid_PropertyExpanded(object sender, VisualHint.SmartPropertyGrid.PropertyExpandedEventArgs e)
        {
            try
            {
                // Inserts or overwrites the entry, so the map always holds the most recent
                // expanded or collapsed state for each display name.
                if (this._PropertyNameExpansionState.ContainsKey(e.PropertyEnum.Property.DisplayName))
                {
                    this._PropertyNameExpansionState[e.PropertyEnum.Property.DisplayName] = e.Expanded;
                }
                else
                {
                    this._PropertyNameExpansionState.Add(e.PropertyEnum.Property.DisplayName, e.Expanded);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        /// <summary>
        /// The display type of the underlying asset.  This is updated whenever a new asset is set.
        /// </summary>
        private Type _Type;

        private MenuItem _PastePropertiesMenuItem;

        private MenuItem PastePropertiesMenuItem
        {
            get
            {
                // On click the asset is cast to ICopyable and the copied data is pasted into it.
                // The grid is then refreshed to show the pasted values. Failures, including a null
                // or non-copyable asset, are displayed rather than thrown.
                if (this._PastePropertiesMenuItem == null)
                {
                    this._PastePropertiesMenuItem = new MenuItem("Paste Data...", (sender, args) =>
                    {
                        try
                        {
                            ((DALRINOR.Entity.View.CopyPaste.ICopyable) this.Asset).PasteCopiedData();
                            this._SmartPropertyGrid.Refresh();
                        }
                        catch (Exception e)
                        {
                            e.DisplayException();
                        }
                    });
                }
                return this._PastePropertiesMenuItem;
            }
        }

        private Button _Print;
        private Button PrintButton
        {
            get
            {
                if (this._Print == null)
                {
                    this._Print = new Button()
                    {
                        Name = "Print",
                        Text = "Print",
                        Image = DALRINOR.Entity.View.WinForms.Properties.Resources.printer,
                        ImageAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink,
                        AutoSize = true,
                        Margin = new Padding(3),
                        Padding = new Padding(2)
                    };
                    this._Print.Click += this.Print_MouseClick;
                    // Visibility is set after construction from ShowPrintScreenButton rather than
                    // in the initializer. The result is the same: the button follows its own flag,
                    // not the multi-edit flag.
                    this._Print.Visible = this.ShowPrintScreenButton;
                }
                return this._Print;
            }
        }

        private DALRINOR.Common.PCL.DynamicPropertyListBase _Properties;
        /// <summary>
        /// The view model the grid is built from. The Asset setter replaces it, the custom-field
        /// handlers set its InstanceProperties, and Build applies the saved field-view settings to
        /// it before rendering.
        /// </summary>
        private DALRINOR.Common.PCL.DynamicPropertyListBase Properties
        {
            get
            {
                return this._Properties;
            }
            set
            {
                this._Properties = value;
            }
        }

        private Button _Save;
        private Button SaveButton
        {
            get
            {
                // Enabled only while an asset is bound. ConfigureViewForNoSelection disables it.
                if (this._Save == null)
                {
                    this._Save = new Button()
                    {
                        Name = "Save",
                        Text = "Save",
                        Image = DALRINOR.Entity.View.WinForms.Properties.Resources.page_save,
                        ImageAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink,
                        AutoSize = true,
                        Margin = new Padding(3),
                        Padding = new Padding(2),
                        Visible = this._ShowMultiEditButton
                    };
                    this._Save.Click += this.Save_MouseClick;
                }
                return this._Save;
            }
        }

        private Button _Undo;
        private Button UndoButton
        {
            get
            {
                // Enabled only while an asset is bound, like Save. Its click path also raises
                // UndoActivated.
                if (this._Undo == null)
                {
                    this._Undo = new Button()
                    {
                        Name = "Undo",
                        Text = "Undo",
                        Image = DALRINOR.Entity.View.WinForms.Properties.Resources.Edit_UndoHS,
                        ImageAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink,
                        AutoSize = true,
                        Margin = new Padding(3),
                        Padding = new Padding(2),
                        Visible = this._ShowMultiEditButton
                    };
                    this._Undo.Click += this.Undo_MouseClick;
                }
                return this._Undo;
            }
        }

        /// <summary>
        /// True after this content is completely shown.  This can be used to determine whether or not initialization of some
        /// aspects of the view has completed or if that process is awaiting next step.
        /// </summary>
        private bool _Shown;

        /// <summary>
        /// Smart Property Grid turns off all buttons when the selection is changed. Revised this code so 
        /// that the smart property grid is hidden during the build process, and after values are accepted, things can be
        /// reselected slightly easier.
        /// 
        /// This is called by the BindingContextChanged and PropertyChanged events  of this panel, when it is also visible.
        /// </summary>
        public void Build()
        {
            // BeginVerticalFreeze is called before any early return, so the finally block always
            // pairs it with EndVerticalFreeze. When _Shown is true the grid is hidden, cleared and
            // rebuilt, as follows. The model is created if it is missing, and the saved view
            // settings are applied to it. The grid is then populated and PropertyGridPopulated is
            // raised. Finally the label column is re-fitted, editability and expansion state are
            // applied, and the grid is shown again.
            try
            {
                this.SmartPropertyGrid.BeginVerticalFreeze();

                // This check comes after the freeze call, so a disposing panel still runs the
                // matching EndVerticalFreeze in finally.
                if (this.Disposing || this.IsDisposed) return;

                if (this.Asset == null)
                {
                    this.ConfigureViewForNoSelection();
                    return;
                }

                // Before Shown, or after FormClosing, a Build call with an asset does nothing
                // visible. The Shown handler performs the first real build.
                if (this._Shown)
                {
                    this._SmartPropertyGrid.Visible = false;

                    this._SmartPropertyGrid.Clear();

                    if (this.Properties == null)
                        this.Properties =
                            this.Asset.GetType().BuildModelForView(
                                false,
                                GridTitle: GridTitle);

                    // Apply the saved grid view settings
                    ApplySettingsToPropertyList((string) this.Settings.GetCustomSetting<string>("ModulePropertyGridAssetFieldViewSettings", ""), this.Properties);
                    // The saved settings string comes from the custom setting
                    // ModulePropertyGridAssetFieldViewSettings, which defaults to empty. That
                    // string shapes Properties before the grid is built from it.
                    this._SmartPropertyGrid?.BuildFromModel(this.Properties, this.Asset);

                    this.OnPropertyGridPopulated(new PropertyGridPopulatedEventArgs(this._SmartPropertyGrid));

                    this._SmartPropertyGrid.ColumnsLock = false;
                    this._SmartPropertyGrid.AdjustLabelColumn();
                    this._SmartPropertyGrid.ColumnsLock = true;

                    // Enable/disable read only fields after the build is complete.
                    EnableAllProperties(this._SmartPropertyGrid, this.Properties, this.IsEditable, this._PropertyNameExpansionState);

                    this._SmartPropertyGrid.Visible = true;
                }
            }
            finally
            {
                this.SmartPropertyGrid.EndVerticalFreeze();
            }
        }

        /// <summary>
        /// Called when a new asset has been bound, but it has a null value for the asset.
        /// </summary>
        private void ConfigureViewForNoSelection()
        {
            // The grid shows a single root category saying no asset is selected, and all five
            // buttons are disabled. AssetContent_BindingContextChanged re-enables them when a
            // non-null entity arrives, with Multi-edit following IsEditable.
            this.SmartPropertyGrid.Clear();
            this.SmartPropertyGrid.Visible = true;
            this.SmartPropertyGrid.AppendRootCategory(0, "No Asset Selected");
            this.SaveButton.Enabled = false;
            this.UndoButton.Enabled = false;
            this.PrintButton.Enabled = false;
            this.MultiEditButton.Enabled = false;
            this.DefaultsButton.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            // After the base disposal, the custom-field hooks and lookup delegate are detached
            // from the current instance entity, along with this panel's two event subscriptions.
            base.Dispose(disposing);
            if (this.Asset is IInstanceDataEntity instanceEntity)
            {
                instanceEntity.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                instanceEntity.EditCustomFieldLookup = null;
                instanceEntity.CustomFieldDataChanged -= this.InstanceData_CustomFieldDataChanged;
            }
            this.BindingContextChanged -= this.AssetContent_BindingContextChanged;
            DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.HyperLinkClicked -= this.SmartPropertyGridExtensions_HyperLinkClicked;
        }

        public void HideButtons()
        {
            // Hides the whole panel, so all five buttons disappear at once whatever their own
            // visibility flags say.
            this.ButtonsPanel.Visible = false;
        }

        private void Initialize()
        {
            // WinForms docks controls in reverse order of addition. The panel added second docks
            // to the bottom first, and the grid then fills the remaining space.
            this.Controls.Add(this.SmartPropertyGrid);
            this.Controls.Add(this.ButtonsPanel);

            this.Dock = DockStyle.Fill;
            this.AutoSize = true;
            this.HideOnClose = false;
        }

        private void Save()
        {
            // There is no null check here; callers reach this only through the Save button, which
            // is disabled without an asset, or through the unsaved-changes prompt. The entity's
            // Saved event then raises AssetSaved.
            this.Asset.Save();
            this.Dirty = false;
        }

        private void Undo()
        {
            // Reverts the entity and clears the local flag. Any PropertyChanged the entity raises
            // while reverting is handled by AssetContent_PropertyChanged.
            this.Asset.Undo();
            this.Dirty = false;
        }

        private void _DefaultsButton_MouseClick(object sender, EventArgs e)
        {
            try
            {
                // Shows the Edit/Apply menu at the screen position of the mouse rather than
                // anchored to the button.
                this.DefaultContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        /// <summary>
        /// Called whenever the binding context is changed.
        /// The Data in the current asset is updated when the binding context changes.
        /// </summary>
        private void AssetContent_BindingContextChanged(object sender, EventArgs e)
        {
            // The binding context itself is cast to the entity, so a context that is not an
            // IDatabaseEntity throws here and the error is displayed. When a new entity arrives,
            // the unsaved-changes question is asked about the entity still held, then the new one
            // is assigned and the buttons are enabled. An instance entity also gets its custom
            // fields pushed into the model and its hooks attached. The grid is then rebuilt.
            try
            {
                if (this._Shown && this.Dirty)
                {
                    // The prompt runs before Asset is reassigned, so Save or Undo acts on the
                    // entity being left, not on the new one.
                    switch (MessageBox.Show(
                        @"The current selection has unsaved changes.  Would you like to save changes?",
                        @"Revert current selection changes?",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question))
                    {
                        case DialogResult.Yes:
                            this.Save();
                            break;
                        case DialogResult.No:
                            this.Undo();
                            break;
                    }
                }

                this.Asset = (IDatabaseEntity)this.BindingContext;

                if (this.Asset != null)
                {
                    this.SaveButton.DataBindings.Clear();
                    this.UndoButton.DataBindings.Clear();
                    this.PrintButton.Enabled = true;
                    this.SaveButton.Enabled = true;
                    this.UndoButton.Enabled = true;
                    this.DefaultsButton.Enabled = true;
                    // Multi-edit is the only button gated by IsEditable. The others are enabled
                    // whenever an entity is bound.
                    this.MultiEditButton.Enabled = IsEditable;
                }
                else
                    this.ConfigureViewForNoSelection();

                if (this.BindingContext is IInstanceDataEntity instanceEntity)
                {
                    // Properties is non-null here because the Asset assignment above just built it
                    // for this non-null entity.
                    this.Properties.InstanceProperties = instanceEntity.CustomData.CustomFields;
                    // Each handler is removed before it is added, so the entity holds at most one
                    // subscription per handler even when the same instance is bound again.
                    instanceEntity.CustomFieldsDefinitionChanged -= InstanceData_CustomFieldsDefinitionChanged;
                    instanceEntity.CustomFieldsDefinitionChanged += InstanceData_CustomFieldsDefinitionChanged;
                    instanceEntity.EditCustomFieldLookup = InstanceData_CustomFieldsLookupEditRequested;
                    instanceEntity.CustomFieldDataChanged -= this.InstanceData_CustomFieldDataChanged;
                    instanceEntity.CustomFieldDataChanged += this.InstanceData_CustomFieldDataChanged;
                }

                this.Build();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }


        /// <summary>
        /// Called by the time after a property is changed in the bound asset.  This is used to set the dirty
        /// indicator in the tab control for this content.
        /// </summary>
        private void AssetContent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each notice copies the entity's IsDirty into Dirty. While the entity is dirty, Save
            // and Undo only turn bold and red, with no rebuild. When a notice arrives with IsDirty
            // false, the grid is fully rebuilt and both buttons return to regular font and default
            // color. Both new fonts are derived from UndoButton.Font, so the two buttons always
            // match.
            try
            {
                if (this.Asset == null) return;
                this.Dirty = this.Asset.IsDirty;
                if (!this.Dirty)
                {
                    this.Build();
                    this.UndoButton.Font = new System.Drawing.Font(this.UndoButton.Font, System.Drawing.FontStyle.Regular);
                    this.UndoButton.ForeColor = Control.DefaultForeColor;
                    this.SaveButton.Font = new System.Drawing.Font(this.UndoButton.Font, System.Drawing.FontStyle.Regular);
                    this.SaveButton.ForeColor = Control.DefaultForeColor; ;
                }
                else
                {
                    this.UndoButton.Font = new System.Drawing.Font(this.UndoButton.Font, System.Drawing.FontStyle.Bold);
                    this.UndoButton.ForeColor = System.Drawing.Color.Red;
                    this.SaveButton.Font = new System.Drawing.Font(this.UndoButton.Font, System.Drawing.FontStyle.Bold);
                    this.SaveButton.ForeColor = System.Drawing.Color.Red;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void InstanceData_CustomFieldDataChanged(object sender, EventArgs e)
        {
            // The custom field values are re-read from the current binding context before
            // rebuilding, so the grid shows the entity's latest custom data.
            if (this.BindingContext is IInstanceDataEntity instanceEntity)
            {
                this.Properties.InstanceProperties = instanceEntity.CustomData.CustomFields;
            }
            this.Build();
        }

        private void InstanceData_CustomFieldsDefinitionChanged(object sender, DALRINOR.Common.DB.PCL.CustomFields.CustomFieldsDefinitionChangedEventArgs e)
        {
            // When columns are added, the field instance for the first new column is looked up
            // before Build. After the rebuild that row is selected. With no new columns the grid
            // is only rebuilt.
            if (this.BindingContext is IInstanceDataEntity instanceEntity)
            {
                this.Properties.InstanceProperties = instanceEntity.CustomData.CustomFields;
                PropertyInstanceBase propInstance = null;
                if (e.NewColumns.Any())
                {
                    propInstance = instanceEntity.CustomData.FieldInstanceForColumn(e.NewColumns.First());
                }
                this.Build();
                if (e.NewColumns.Any())
                {
                    this.SelectRow(propInstance);
                }
            }
        }

        private void SelectRow(PropertyInstanceBase propInstance)
        {
            // Walks forward from the first displayed property until a row's target instance
            // matches propInstance or the last property is reached. If nothing matches, the walk
            // stops on the last property and that row is the one selected.
            var propEnumerator = this._SmartPropertyGrid.FirstDisplayedProperty;
            while (propEnumerator.Property != this._SmartPropertyGrid.LastProperty.Property)
            {
                if (propEnumerator.Property?.Value?.TargetInstance == propInstance)
                    break;
                propEnumerator.MoveNext();
            }

            if (propEnumerator != null)
            {
                this._SmartPropertyGrid.SelectAndFocusProperty(propEnumerator, false);
            }
        }

        private void InstanceData_CustomFieldsLookupEditRequested(object sender, DALRINOR.Common.DB.PCL.CustomFields.CustomFieldForeignEntityEditEventArgs e)
        {
            // Reached through the EditCustomFieldLookup delegate that
            // AssetContent_BindingContextChanged assigns on the instance entity. The entity's
            // arguments are passed up unchanged.
            this.OnCustomFieldLookupEditRequested(e);
        }

        private void Multiedit_MouseClick(object sender, EventArgs e)
        {
            try
            {
                // Only raises MultiEditRequested; the host runs the multi-edit session. Exceptions
                // from its handlers are displayed here.
                this.OnMultiEditRequested();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void Print_MouseClick(object sender, EventArgs e)
        {
            try
            {
                // Only raises PrintScreenReportRequested; producing the report is left to the
                // host's handlers.
                this.OnPrintScreenReportRequested();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void Save_MouseClick(object sender, EventArgs e)
        {
            try
            {
                // The grid is refreshed only if Save succeeds; a failed save leaves the grid
                // untouched and displays the error.
                this.Save();
                this.SmartPropertyGrid.Refresh();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void SmartPropertyGridExtensions_HyperLinkClicked(object sender, DALRINOR.SmartPropertyGrid.SPGExtensionsHyperlinkEventArgs e)
        {
            // Every grid raises the shared static event, so clicks from other panels' grids are
            // ignored.
            if (e.Grid == this.SmartPropertyGrid)
            {
                switch (e.LinkClicked)
                {
                    case DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.PropertyTypeIDs.LookupEdit:
                        var dbEntity = (IDatabaseEntity)e.BindingContext;
                        // The link carries the property name, which is resolved on the entity's
                        // runtime type. If no public property has that name, the lookup yields
                        // null and null is passed on.
                        var propertyInfo = dbEntity.GetType().GetProperty(e.LinkPropertyData.Property);
                        this.OnLookupEditRequested(propertyInfo, dbEntity);
                        break;
                    case DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.PropertyTypeIDs.EditLocation:
                        this.OnEditLocationRequested();
                        break;
                    case DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.PropertyTypeIDs.DeleteLocation:
                        this.OnDeleteLocationRequested();
                        break;
                    // A manual location edit raises the same EditLocationRequested event as a
                    // normal location edit, so handlers cannot tell the two apart.
                    case DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.PropertyTypeIDs.EditManualLocation:
                        this.OnEditLocationRequested();
                        break;
                    default:
                        // Any other link type throws here. This handler has no catch, so the
                        // exception propagates to whatever raised the static event.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private void Undo_MouseClick(object sender, EventArgs e)
        {
            try
            {
                // UndoActivated is raised only after both Undo and the grid refresh complete
                // without throwing.
                this.Undo();
                this.SmartPropertyGrid.Refresh();
                this.OnUndoActivated();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }


        /// <summary>
        /// Raises the AssetSaved event.  This is not an EventHandler.
        /// </summary>
        private void OnAssetSaved()
        {
            this.AssetSaved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the CustomFieldLookupEditRequested event.  This is not an EventHandler.
        /// </summary>
        /// <param Name="e">The information needed to describe the event that has occurred.</param>
        private void OnCustomFieldLookupEditRequested(DALRINOR.Common.DB.PCL.CustomFields.CustomFieldForeignEntityEditEventArgs e)
        {
            this.CustomFieldLookupEditRequested?.Invoke(this, e);
        }

        /// <summary>
        /// Raises the DeleteLocationRequested event.  This is not an EventHandler.
        /// </summary>
        private void OnDeleteLocationRequested()
        {
            this.DeleteLocationRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the EditLocationRequested event.  This is not an EventHandler.
        /// </summary>
        private void OnEditLocationRequested()
        {
            this.EditLocationRequested?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Raises the PropertyLookupEdit event.  This is not an EventHandler.
        /// </summary>
        /// <param Name="propertyInfo">The PropertyInfo that the user clicked on to request the lookup edit.</param>
        /// <param Name="targetInstance">The instance that is being edited.</param>
        private void OnLookupEditRequested(System.Reflection.PropertyInfo propertyInfo, object targetInstance)
        {
            this.LookupEditRequested?.Invoke(this, new LookupEditEventArgs(propertyInfo, targetInstance));
        }

        private void OnMultiEditRequested()
        {
            // Raised only from the Multi-edit button click. Whether that button can be clicked
            // depends on IsEditable and the current binding.
            this.MultiEditRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnPrintScreenReportRequested()
        {
            // Raised only from the Print button click. The event carries no reference to the grid;
            // handlers can read the public SmartPropertyGrid property.
            this.PrintScreenReportRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnUndoActivated()
        {
            // Raised only from Undo_MouseClick after a successful undo and refresh. Undos
            // triggered by the unsaved-changes prompt do not raise it.
            this.UndoActivated?.Invoke(this, EventArgs.Empty);
        }
    }
}
