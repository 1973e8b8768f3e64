/*
 * Shows a modal window for applying one set of field values to many items at once. The left grid
 * is built from the model of T and bound to a template Entity, and every editable field starts
 * disabled. The right grid lists the collection's Selections with only the IsSelected checkbox
 * editable, and all rows are checked once binding completes. When the user enables and edits
 * fields and presses Update, GetEnabledProperties maps each enabled field to a property of T or a
 * custom column, the user confirms, and UpdateSelections runs in a progress form. Edit creates the
 * form, wires the caller's lookup handlers, shows it modally and returns whether an update was
 * confirmed.
 */
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared.Forms;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Controls are created lazily by their property getters, and the TableLayoutPanel getter
    /// touches every one of them, so Initialize builds the whole UI in one call.
    /// </summary>
    public sealed class MultiEditForm<T> : RoadsoftBindingDockContent
        where T : ISelectable
    {
        /// <summary>
        /// Raised from inside the progress-form action, and only when UpdateSelections returns
        /// true.
        /// </summary>
        public event EventHandler UpdateApplied;

        /// <summary>
        /// Raised when a lookup-edit hyperlink is clicked in this form's property grid; Edit
        /// attaches the caller's handler for the life of the dialog.
        /// </summary>
        public event EventHandler<LookupEditEventArgs> LookupEditRequested;

        /// <summary>
        /// HushHelper key that is held while the grid disables its fields in bulk, so
        /// _SmartPropertyGrid_PropertyEnabled ignores those changes and does not expand or collapse
        /// anything.
        /// </summary>
        private const string
            ENABLED_SILENCER = "ENABLED_SILENCER";

        /// <summary>
        /// Supplies both the rows of the right grid (Selections) and the template Entity whose
        /// edited values are copied onto the checked rows.
        /// </summary>
        private readonly IMultiEditableCollection<T> _MultiEditableCollection;
        private FlowLayoutPanel _ButtonPanel;
        private Label _CautionLabel;
        private ToolStripMenuItem _CheckAllToolStripMenuItem;
        private ContextMenuStrip _CheckContextMenuStrip;
        private ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        /// <summary>
        /// Set once the user answers Yes to the update prompt; Edit returns it after the dialog
        /// closes.
        /// </summary>
        private bool _DataUpdated;
        private DataGridView _EntityGridView;
        private Label _EntryGridLabel;
        private Button _ExitButton;
        private Label _PropertyGridLabel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private TableLayoutPanel _TableLayoutPanel;
        private ToolStripSeparator _ToolStripSeparator1;
        private ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private ToolStripMenuItem _UnCheckHighlightedEntitiesToolStripMenuItem;
        private Button _UpdateButton;

        /// <summary>
        /// Private, so Edit is the only way to build the form. Initialize must run after
        /// _MultiEditableCollection and Settings are assigned, because the lazy grid getters read
        /// both.
        /// </summary>
        private MultiEditForm(IMultiEditableCollection<T> multiEditableCollection, IRoadsoftModuleSettings settings)
            : base(settings)
        {
            _MultiEditableCollection = multiEditableCollection;
            HasSettings = false;
            Settings = (ICTTSettings)settings;
            Icon = Properties.Resources.multiEdit;
            Text = @"{0} Multi-edit".F(typeof(T).DisplayName());
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            Initialize();
            // Sizes the form to 80% of the height and 90% of the width of the screen's working
            // area, e.g. a 1000×1900 area gives an 800×1710 form.
            Height = Convert.ToInt32(Screen.GetWorkingArea(this).Height * 0.8);
            Width = Convert.ToInt32(Screen.GetWorkingArea(this).Width * 0.9);

            // The per-item IsSelectedChanged handlers are attached only once the form is shown.
            // The label is set first so it is correct before any change arrives.
            Shown += (sender, e) =>
            {
                UpdateSelectedShapesLabel();
                foreach (T item in _MultiEditableCollection.Selections)
                {
                    item.IsSelectedChanged += Item_IsSelectedChanged;
                }
            };

            // Detaches the same per-item handlers. A failure here is only traced, so it cannot
            // stop the form from closing.
            FormClosing += (sender, e) =>
            {
                try
                {
                    foreach (T item in _MultiEditableCollection.Selections)
                    {
                        item.IsSelectedChanged -= Item_IsSelectedChanged;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(($"Swallowed exception ({ex.GetType().Name}) unhooking IsSelectedChanged: " +
                        $"{ex.ToHumanReadableString()}"), nameof(MultiEditForm<T>));
                }
            };

            // HyperLinkClicked is a static event, so it would keep this form alive after closing;
            // it is removed on FormClosed. The handler also filters on its own grid, since other
            // grids raise the same event.
            SmartPropertyGridExtensions.HyperLinkClicked += SmartPropertyGridExtensions_HyperLinkClicked;
            FormClosed += (sender, e) => SmartPropertyGridExtensions.HyperLinkClicked -= SmartPropertyGridExtensions_HyperLinkClicked;
        }

        /// <summary>
        /// RightToLeft flow places ExitButton at the far right, with UpdateButton to its left.
        /// </summary>
        private FlowLayoutPanel ButtonPanel
        {
            get
            {
                if (_ButtonPanel == null)
                {
                    _ButtonPanel = new FlowLayoutPanel
                    {
                        Dock = DockStyle.Fill,
                        FlowDirection = FlowDirection.RightToLeft,
                        Controls = { ExitButton, UpdateButton },
                        AutoSize = true
                    };
                }
                return _ButtonPanel;
            }
        }

        private Label CautionLabel
        {
            get
            {
                if (_CautionLabel == null)
                {
                    _CautionLabel = new Label
                    {
                        Text = "",
                        Anchor = AnchorStyles.None,
                        TextAlign = ContentAlignment.MiddleLeft,
                        AutoSize = true
                    };
                }
                return _CautionLabel;
            }
        }

        private ToolStripMenuItem CheckAllToolStripMenuItem
        {
            get
            {
                if (_CheckAllToolStripMenuItem == null)
                {
                    _CheckAllToolStripMenuItem = new ToolStripMenuItem();
                    _CheckAllToolStripMenuItem.Name = ("_CheckAllToolStripMenuItem");
                    _CheckAllToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
                    _CheckAllToolStripMenuItem.Text = "Check All";
                    _CheckAllToolStripMenuItem.Click += (_CheckAllToolStripMenuItem_Click);
                }
                return _CheckAllToolStripMenuItem;
            }
        }

        private ContextMenuStrip CheckContextMenuStrip
        {
            get
            {
                if (_CheckContextMenuStrip == null)
                {
                    _CheckContextMenuStrip = new ContextMenuStrip();
                    // Menu order: Check All, UnCheck All, a separator, then the two actions that
                    // act on highlighted rows.
                    _CheckContextMenuStrip.Items.AddRange(new ToolStripItem[]{
                        CheckAllToolStripMenuItem,
                        UnCheckAllToolStripMenuItem,
                        ToolStripSeparator1,
                        CheckHighlightedToolStripMenuItem,
                        UnCheckHighlightedEntitiesToolStripMenuItem});
                    _CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
                    _CheckContextMenuStrip.Size = new System.Drawing.Size(239, 98);
                }
                return _CheckContextMenuStrip;
            }
        }

        private ToolStripMenuItem CheckHighlightedToolStripMenuItem
        {
            get
            {
                if (_CheckHighlightedToolStripMenuItem == null)
                {
                    _CheckHighlightedToolStripMenuItem = new ToolStripMenuItem();
                    _CheckHighlightedToolStripMenuItem.Name = ("_CheckHighlightedToolStripMenuItem");
                    _CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
                    _CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Items";
                    _CheckHighlightedToolStripMenuItem.Click += (_CheckHighlightedToolStripMenuItem_Click);
                }
                return _CheckHighlightedToolStripMenuItem;
            }
        }

        private Font DefaultFormFont
        {
            get
            {
                return new Font("Segoe UI", 10f);
            }
        }

        /// <summary>
        /// Lists Selections in a sortable list. Row highlighting (SelectedRows) is separate from
        /// the IsSelected checkbox, which decides which items get updated.
        /// </summary>
        private DataGridView EntityGridView
        {
            get
            {
                if (_EntityGridView == null)
                {
                    _EntityGridView = new DataGridView
                    {
                        ShowEditingIcon = false,
                        AllowUserToAddRows = false,
                        AllowUserToDeleteRows = false,
                        AllowUserToOrderColumns = false,
                        RowHeadersVisible = false,
                        Dock = DockStyle.Fill,
                        AutoGenerateColumns = false,
                        MultiSelect = true,
                        SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
                        AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells,
                        ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize
                    };

                    _EntityGridView.MouseClick += _SelectedEntitiesDataGridView_MouseClick;
                    // Commits a checkbox toggle as soon as it happens, so IsSelected changes at
                    // once instead of when the cell loses focus.
                    _EntityGridView.CurrentCellDirtyStateChanged += _EntityGridView_CurrentCellDirtyStateChanged;
                    //Than can only edit isSelected property
                    _EntityGridView.ConfigureColumnsByAttributes(typeof(T), nameof(ISelectable.IsSelected));
                    _EntityGridView.SetDataGridViewDefaults();

                    // Row view settings are applied only when Settings is set, which the
                    // constructor does before Initialize.
                    if (Settings != null)
                    {
                        _EntityGridView.ApplyRowViewSettings(RoadsoftSettings.ModulePropertyGridAssetFieldViewSettings);
                    }

                    //Have to wait until Bindings are completed before being able to change any column information.
                    _EntityGridView.DataBindingComplete += _CheckAllToolStripMenuItem_Click;

                    //apply Selections.
                    _EntityGridView.DataSource = new SortableBindingList<T>(_MultiEditableCollection.Selections.ToList());

                    // AutoGenerateColumns is off, so these are the columns made by
                    // ConfigureColumnsByAttributes. Every column except the IsSelected one is
                    // read-only, leaving the checkbox as the only editable cell.
                    foreach (DataGridViewColumn c in _EntityGridView.Columns)
                    {
                        if (c.DataPropertyName != nameof(ISelectable.IsSelected))
                        {
                            c.ReadOnly = true;
                        }
                        else
                        {
                            c.ReadOnly = false;
                        }
                    }
                }
                return _EntityGridView;
            }
        }

        /// <summary>
        /// Wired to CurrentCellDirtyStateChanged, which fires as soon as a cell is edited. Any
        /// commit failure is shown to the user rather than propagated.
        /// </summary>
        private void _EntityGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (_EntityGridView.IsCurrentCellDirty)
                {
                    _EntityGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private Label EntryGridLabel
        {
            get
            {
                if (_EntryGridLabel == null)
                {
                    _EntryGridLabel = new Label
                    {
                        Text = "Selected Shapes",
                        AutoSize = true,
                        Padding = new Padding(0, 2, 0, 0)
                    };
                }
                return _EntryGridLabel;
            }
        }

        private Button ExitButton
        {
            get
            {
                if (_ExitButton == null)
                {
                    _ExitButton = new Button
                    {
                        Text = "Exit",
                        Image = Shared.Properties.Resources.cancel,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        Padding = new Padding(2),
                        AutoSize = true
                    };
                    _ExitButton.Click += (object sender, EventArgs args) =>
                    {
                        Close();
                    };
                }
                return _ExitButton;
            }
        }

        private Label PropertyGridLabel
        {
            get
            {
                if (_PropertyGridLabel == null)
                {
                    _PropertyGridLabel = new Label
                    {
                        Text = "{0} Fields".F(typeof(T).DisplayName()),
                        AutoSize = true
                    };
                }
                return _PropertyGridLabel;
            }
        }

        /// <summary>
        /// Builds the editable field grid from T's view model and binds it to the template Entity,
        /// so edits made here are written into that Entity.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid SmartPropertyGrid
        {
            get
            {
                if (_SmartPropertyGrid == null)
                {
                    _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
                    _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
                    _SmartPropertyGrid.PropertyEnabled += _SmartPropertyGrid_PropertyEnabled;

                    //Have to confirm possible list items that would go into the property based on prop.Editor value
                    var model = typeof(T).BuildModelForView(true, "", typeof(T).TypeInformationLabel());

                    //Remove uneditable properties from the view part
                    foreach (var pmd in model.Where(pmd => pmd.ReadonlyDefault || pmd.Editor == ViewType.ReadOnly ||
                            pmd.Editor == ViewType.Hidden || pmd.Editor == ViewType.Immutable).ToList())
                    {
                        model.Remove(pmd);
                    }

                    // Entities with instance data also show their custom fields as extra
                    // properties.
                    if (_MultiEditableCollection.Entity is IInstanceDataEntity)
                    {
                        model.InstanceProperties = ((IInstanceDataEntity)_MultiEditableCollection.Entity).CustomData.CustomFields;
                    }

                    BindingDockContent.ApplySettingsToPropertyList(RoadsoftSettings.ModulePropertyGridAssetFieldViewSettings, model);

                    // this prevents the user from click-dragging the properties around and dropping them in the 'column 0'
                    // which causes a container to display around some properties.
                    foreach (var prop in model)
                    {
                        // Clearing the append rule on every property stops drag-and-drop from
                        // wrapping properties in a container.
                        prop.XAppendRule = PropertyGridAppendRule.None;
                    }

                    _SmartPropertyGrid.BuildFromModel(model, _MultiEditableCollection.Entity, true);

                    //We want to disable every property. The user may choose to enable the fields of their choosing.
                    //When reverting back, we can't use original model so we disable and set ManuallyDisabled flag.
                    using (var hushHelper = new HushHelper(ENABLED_SILENCER))
                    {
                        // The enumerator starts before the first property, so MoveNext is needed
                        // to reach it. The loop ends when Property comes back null.
                        PropertyEnumerator i = _SmartPropertyGrid.FirstDisplayedProperty;
                        i.MoveNext();
                        while (i.Property != null)
                        {
                            // Only writable top-level properties with a value are disabled and
                            // flagged as manually disabled; a read-only one keeps its state.
                            if (i.Property.Value != null && !i.Property.Value.ReadOnly)
                            {
                                _SmartPropertyGrid.EnableProperty(i, false);
                                _SmartPropertyGrid.SetManuallyDisabled(i, true);
                            }
                            // Child properties are then handled, whether or not the parent was
                            // disabled.
                            EnableChildProperties(i);
                            i.MoveNext();
                        }
                    }
                }
                return _SmartPropertyGrid;
            }
        }

        /// <summary>
        /// Three rows hold the labels, the two grids filling the remaining height, and the caution
        /// label beside the buttons. The field grid takes 30% of the width on the left and the
        /// entity grid 70% on the right.
        /// </summary>
        private TableLayoutPanel TableLayoutPanel
        {
            get
            {
                if (_TableLayoutPanel == null)
                {
                    _TableLayoutPanel = new TableLayoutPanel
                    {
                        RowStyles = {
                            new RowStyle(SizeType.AutoSize),
                            new RowStyle(SizeType.Percent, 100f),
                            new RowStyle(SizeType.AutoSize)
                        },
                        ColumnStyles = {
                            new ColumnStyle(SizeType.Percent, 30f),
                            new ColumnStyle(SizeType.Percent, 70f)
                        },
                        Controls = {
                            { PropertyGridLabel, 0, 0 },
                            { SmartPropertyGrid, 0, 1 },
                            { EntryGridLabel, 1, 0 },
                            { EntityGridView, 1, 1 },
                            { CautionLabel, 0, 2 },
                            { ButtonPanel, 1, 2 }
                        },
                        Dock = DockStyle.Fill
                    };
                }
                return _TableLayoutPanel;
            }
        }

        private ToolStripSeparator ToolStripSeparator1
        {
            get
            {
                if (_ToolStripSeparator1 == null)
                {
                    _ToolStripSeparator1 = new ToolStripSeparator();
                    _ToolStripSeparator1.Name = ("toolStripSeparator1");
                    _ToolStripSeparator1.Size = new System.Drawing.Size(235, 6);
                }
                return _ToolStripSeparator1;
            }
        }

        private ToolStripMenuItem UnCheckAllToolStripMenuItem
        {
            get
            {
                if (_UnCheckAllToolStripMenuItem == null)
                {
                    _UnCheckAllToolStripMenuItem = new ToolStripMenuItem();
                    _UnCheckAllToolStripMenuItem.Name = ("_UnCheckAllToolStripMenuItem");
                    _UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
                    _UnCheckAllToolStripMenuItem.Text = "UnCheck All";
                    _UnCheckAllToolStripMenuItem.Click += (_UnCheckAllToolStripMenuItem_Click);
                }
                return _UnCheckAllToolStripMenuItem;
            }
        }

        private ToolStripMenuItem UnCheckHighlightedEntitiesToolStripMenuItem
        {
            get
            {
                if (_UnCheckHighlightedEntitiesToolStripMenuItem == null)
                {
                    _UnCheckHighlightedEntitiesToolStripMenuItem = new ToolStripMenuItem();
                    _UnCheckHighlightedEntitiesToolStripMenuItem.Name = ("_UnCheckHighlightedEntitiesToolStripMenuItem");
                    _UnCheckHighlightedEntitiesToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
                    _UnCheckHighlightedEntitiesToolStripMenuItem.Text = "UnCheck Highlighted Items";
                    _UnCheckHighlightedEntitiesToolStripMenuItem.Click += (_UnCheckHighlightedEntitiesToolStripMenuItem_Click);
                }
                return _UnCheckHighlightedEntitiesToolStripMenuItem;
            }
        }

        private Button UpdateButton
        {
            get
            {
                if (_UpdateButton == null)
                {
                    _UpdateButton = new Button
                    {
                        Text = "Update",
                        Image = Shared.Properties.Resources.accept,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSize = true,
                        Padding = new Padding(2)
                    };
                    _UpdateButton.Click += UpdateButton_OnClick;
                }
                return _UpdateButton;
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for a null collection. The custom-field lookup delegate is
        /// set on the template Entity only while the dialog is open and is set back to null after
        /// it closes.
        /// </summary>
        public static bool Edit(IMultiEditableCollection<T> multiEditableCollection, IRoadsoftModuleSettings settings,
            EventHandler<LookupEditEventArgs> assetContentLookupEditRequested,
            EventHandler<CustomFieldForeignEntityEditEventArgs> contentCustomFieldLookupEditRequested)
        {
            if (multiEditableCollection == null) { throw new ArgumentNullException(nameof(multiEditableCollection)); }
            bool result = false;
            using (var multiEditFrm = new MultiEditForm<T>(multiEditableCollection, settings))
            {
                multiEditFrm.LookupEditRequested += assetContentLookupEditRequested;
                if (multiEditableCollection.Entity is IInstanceDataEntity)
                {
                    (multiEditableCollection.Entity as IInstanceDataEntity).EditCustomFieldLookup
                        = contentCustomFieldLookupEditRequested.Invoke;
                }
                // Blocks until the form closes; the currently active form, if any, becomes the
                // owner.
                multiEditFrm.ShowDialog(Form.ActiveForm);

                // Read after ShowDialog returns but before the using block disposes the form.
                result = multiEditFrm._DataUpdated;

                if (multiEditableCollection.Entity is IInstanceDataEntity)
                {
                    (multiEditableCollection.Entity as IInstanceDataEntity).EditCustomFieldLookup =
                        null;
                }
            }
            return result;
        }

        /// <summary>
        /// Despite its name, disables every child that has a non-null Value and marks it manually
        /// disabled, recursing depth-first through grandchildren. Unlike the top-level loop, it
        /// does not check ReadOnly.
        /// </summary>
        private void EnableChildProperties(PropertyEnumerator prop)
        {
            if (prop.Property == null) { return; }
            PropertyEnumerator child = prop.Children;
            while (child.Property != null)
            {
                if (child.Property.Value != null)
                {
                    _SmartPropertyGrid.EnableProperty(child, false);
                    _SmartPropertyGrid.SetManuallyDisabled(child, true);
                }
                EnableChildProperties(child);
                child.MoveNext();
            }
        }

        /// <summary>
        /// Walks the displayed properties, keeping those that are enabled, have a value and are not
        /// read-only. Each is matched first to a runtime property of T by Name, then to a custom
        /// column by DisplayName. Throws NotImplementedException when an enabled field matches
        /// neither, so an unmatched field stops the whole update.
        /// </summary>
        private IEnumerable<PropertyDefinitionWrapper> GetEnabledProperties()
        {
            List<Property> properties = new List<Property>();
            List<PropertyDefinitionWrapper> updateProps = new List<PropertyDefinitionWrapper>();

            PropertyEnumerator i = _SmartPropertyGrid.FirstDisplayedProperty;
            i.MoveNext();
            while (i.Property != null)
            {
                if (i.Property.Enabled && i.Property.Value != null && !i.Property.Value.ReadOnly)
                {
                    properties.Add(i.Property);
                }
                i.MoveNext();
            }

            // Stays empty for entities without instance data, so only properties of T can match.
            IEnumerable<ICustomColumn>
                customColumns = new List<CustomColumn>();

            if (_MultiEditableCollection.Entity is IInstanceDataEntity)
            {
                customColumns = ((IInstanceDataEntity)_MultiEditableCollection.Entity).CustomData.CustomColumns;
            }

            var runtimeProps = typeof(T).GetRuntimeProperties();

            foreach (var prop in properties)
            {
                // With several runtime properties of the same name, the first one returned is
                // used.
                var nativeProp = runtimeProps.FirstOrDefault(pi => pi.Name == prop.Name);
                if (nativeProp != null)
                {
                    updateProps.Add(new PropertyDefinitionWrapper(nativeProp));
                }
                else
                {
                    // Custom columns are matched by display name rather than Name, and the first
                    // match wins.
                    CustomColumn customColumn = (CustomColumn)customColumns.FirstOrDefault(cust => cust.DisplayName == prop.DisplayName);

                    if (customColumn != null)
                    {
                        updateProps.Add(new PropertyDefinitionWrapper(customColumn));
                    }
                    else
                    {
                        throw new NotImplementedException("Failed to find the property that an enabled field is associated with.");
                    }
                }
            }

            return updateProps;
        }

        private void Initialize()
        {
            Controls.Add(TableLayoutPanel);
        }

        /// <summary>
        /// Reads the _EntryGridLabel field directly, so it must run after the UI is built. Example:
        /// 3 of 10 items checked gives "3 of 10 Selected Shapes".
        /// </summary>
        private void UpdateSelectedShapesLabel()
        {
            _EntryGridLabel.Text = $"{_MultiEditableCollection.Selections.Count(sel => sel.IsSelected)} " +
                $"of {_MultiEditableCollection.Selections.Count()} Selected Shapes";
        }

        /// <summary>
        /// Serves both the Check All menu item and the one-time DataBindingComplete hook that
        /// checks every row after the first binding. Removing an already removed handler does
        /// nothing, so later menu clicks are unaffected.
        /// </summary>
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in EntityGridView.Rows)
            {
                var item = (T)row.DataBoundItem;
                item.IsSelected = true;
            }
            _EntityGridView.DataBindingComplete -= _CheckAllToolStripMenuItem_Click;
        }

        /// <summary>
        /// Acts on the highlighted rows, not on the rows already checked.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in EntityGridView.SelectedRows)
            {
                var item = (T)row.DataBoundItem;
                item.IsSelected = true;
            }
        }

        /// <summary>
        /// Only a right click opens the check menu, which appears at the cursor's screen position.
        /// </summary>
        private void _SelectedEntitiesDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }
                CheckContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// When the user turns a field on, it is expanded to show its sub-fields, and turning it
        /// off collapses it. Ignored while ENABLED_SILENCER is held during grid construction.
        /// </summary>
        private void _SmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
        {
            if (HushHelper.IsKeyHushed(ENABLED_SILENCER))
            {
                return;
            }
            try
            {
                var prop = e.PropertyEnum;
                bool propEnabled = prop.Property.Enabled;
                // ExpandProperty receives the new enabled state, so expand and collapse always
                // follow the checkbox.
                _SmartPropertyGrid.ExpandProperty(prop, propEnabled);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in EntityGridView.Rows)
            {
                var item = (T)row.DataBoundItem;
                item.IsSelected = false;
            }
        }

        private void _UnCheckHighlightedEntitiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in EntityGridView.SelectedRows)
            {
                var item = (T)row.DataBoundItem;
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Raised for every item whose IsSelected changes, so Check All over many rows would fire
        /// it many times. The first DelayedEvent call returns early when it reports true. Otherwise
        /// a label refresh is scheduled 100 ms later on the current synchronization context, so a
        /// burst of changes needs few refreshes.
        /// </summary>
        private void Item_IsSelectedChanged(object sender, EventArgs e)
        {
            const string delayHandlerSignal = nameof(Item_IsSelectedChanged);
            //Not important for this event to be too responsive
            if (DelayedEventHandler.DelayedEvent(this, delayHandlerSignal, true)) { return; }
            DelayedEventHandler.DelayedEvent(this, delayHandlerSignal, SynchronizationContext.Current, 100, () =>
            {
                UpdateSelectedShapesLabel();
            }, true);
        }

        /// <summary>
        /// Acts only on clicks from this form's own grid. Any link type other than LookupEdit
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private void SmartPropertyGridExtensions_HyperLinkClicked(object sender, SPGExtensionsHyperlinkEventArgs e)
        {
            if (e.Grid == SmartPropertyGrid)
            {
                if (e.LinkClicked == SmartPropertyGridExtensions.PropertyTypeIDs.LookupEdit)
                {
                    PropertyEnumerator xparent = (e.Args as PropertyEventArgs).PropertyEnum.Parent;
                    var entityBeingEdited = (IDatabaseEntity)e.BindingContext;
                    // The property is found by the name carried in the link data on the bound
                    // entity's runtime type, and is null if no property has that name.
                    PropertyInfo lookupProperty = entityBeingEdited.GetType().GetProperty(e.LinkPropertyData.Property);
                    OnLookupEditRequested(lookupProperty, entityBeingEdited);
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Reads the new values from the template Entity, lists them in a confirmation prompt, and
        /// applies them to the checked selections only after Yes. Any exception is shown to the
        /// user and the form stays open.
        /// </summary>
        private void UpdateButton_OnClick(object sender, EventArgs args)
        {
            try
            {
                var updateProps = GetEnabledProperties();

                // With no enabled field, the user is told what to do and nothing is applied.
                if (!updateProps.Any())
                {
                    MessageBox.Show("Please enable and edit a property to update all grid selections to that value.", "No Updates Found",
                        MessageBoxButtons.OK);
                    return;
                }

                T placeHolder = _MultiEditableCollection.Entity;

                string prompt = "Updates:" + Environment.NewLine;

                foreach (PropertyDefinitionWrapper prop in updateProps)
                {
                    // Each line shows the field's display name and the value taken from the
                    // template Entity, e.g. "Speed Limit => 45".
                    prompt += $"{prop.DisplayName} => {prop.GetValue(placeHolder)}" + Environment.NewLine;
                }

                prompt += Environment.NewLine + "Apply changes to all selected items?";

                if (MessageBox.Show(prompt, "Apply Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    using (var frm = new DALRINOR.Common.WinForms.LongProcessRunnerForm(() =>
                    {
                        // UpdateApplied is raised only when UpdateSelections returns true.
                        if (_MultiEditableCollection.UpdateSelections(updateProps))
                        {
                            OnUpdateApplied();
                        }
                    }, "Applying multi-edit updates..."))
                    {
                        // The wait cursor covers the modal progress dialog. Afterwards the grid is
                        // refreshed so the rows show the values just written.
                        Cursor = Cursors.WaitCursor;
                        frm.ShowDialog(this);
                        EntityGridView.Refresh();
                        Cursor = Cursors.Default;
                    }
                    // Set after any confirmed update, whatever UpdateSelections returned.
                    _DataUpdated = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Passes the property named by the clicked link, together with the entity that owns it, to
        /// the caller's handler attached in Edit.
        /// </summary>
        private void OnLookupEditRequested(PropertyInfo propertyInfo, object targetInstance)
        {
            LookupEditRequested?.Invoke(this, new LookupEditEventArgs(propertyInfo, targetInstance));
        }

        private void OnUpdateApplied()
        {
            UpdateApplied?.Invoke(this, EventArgs.Empty);
        }
    }
}
