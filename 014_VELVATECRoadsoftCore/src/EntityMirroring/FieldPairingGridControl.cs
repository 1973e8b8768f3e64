/*
 * Builds a drag-and-drop editor for pairing external fields with properties of a configuration
 * type, and keeps a grid of the chosen pairs in step with a FieldPairingData model. The top row
 * lists one button per external field on the left and one per property on the right. Dropping one
 * kind of button on the other adds a row to a DataTable bound to the grid. The grid's RowsAdded
 * handler then records the map in Data, and Data's MapRemoved event removes the row again.
 * Selecting a row shows that pair's value mapping in a ValueMappingControl beside the grid, and
 * invalid mappings are tinted in the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.WinForms.Controls;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Child controls are created lazily by the private properties below, so the whole tree exists
    /// once InitializeComponent first reads MainPanel. Property buttons are hidden while their
    /// property is paired, and external field buttons turn grey when paired.
    /// </summary>
    internal sealed class FieldPairingGridControl : Control
    {
        //Members
        private const string TABLE_FIELD_PAIRS = "Pairs";
        /// <summary>
        /// These two names serve as DataTable column names, grid column names and the captions of
        /// the two button lists, so renaming one changes all three.
        /// </summary>
        private const string TABLE_FIELD_PROPERTY_NAME = "Roadsoft Fields";
        private const string TABLE_FIELD_EXTERNAL_FIELD = "External Fields";

        /// <summary>
        /// Kept so AutoMap can ask a property wrapper whether it has a companion units property on
        /// this type.
        /// </summary>
        private readonly Type _ConfigurationType;

        private object _AssetObject;
        private Label _BorderLabel;
        private ContextMenuStrip _CheckContextMenuStrip;
        /// <summary>
        /// Holds the options, external fields and current map results. The grid rows and button
        /// visibility mirror its MapResults.
        /// </summary>
        private FieldPairingData _Data;
        private FlowLayoutPanel _ExternalFieldPanel;
        private TableLayoutPanel _ExternalFieldPanelContainer;
        private TableLayoutPanel _InternalFieldPanelContainer;
        private FlowLayoutPanel _InternalPropertyPanel;
        private TableLayoutPanel _MainPanel;
        private ToolStripButton _MapExternalFieldToCustomButton;
        private DataGridView _MappedPropertiesGridview;
        private ValueMappingControl _MapValueControl;
        /// <summary>
        /// Backing table for the grid: one row per pair, with two display strings and the boxed
        /// KeyValuePair that the handlers read back.
        /// </summary>
        private DataTable _PairedData;
        private ToolTip _ToolTip;

        /// <summary>
        /// Raised from the context menu's "Map To Custom Field" item with the right-clicked
        /// external field button and the field's Name.
        /// </summary>
        public event EventHandler<CustomFieldRequestedEventArgs> CustomFieldRequested;

        //Public Constructors
        public FieldPairingGridControl(Type configurationType)
        {
            // Activator.CreateInstance needs a public parameterless constructor on
            // configurationType, or the constructor throws.
            _ConfigurationType = configurationType;
            _AssetObject = Activator.CreateInstance(configurationType);
            Dock = DockStyle.Fill;

            // Must run before Data is set, because property buttons need _ToolTip and the panels'
            // parents, both of which InitializeComponent sets up.
            InitializeComponent();
        }

        /// <summary>
        /// Setting this rebuilds both button lists and clears every grid row.
        /// </summary>
        public FieldPairingData Data
        {
            get { return _Data; }
            set
            {
                // The old model is unhooked first so that its later removals no longer delete rows
                // from this control's table.
                if (_Data != null)
                {
                    _Data.MapRemoved -= Data_OnMapRemoved;
                }

                _Data = value;
                // InitializeData reads data.MapOptions and data.ExternalFields, so it needs a
                // non-null value to build the lists.
                InitializeData(_Data);

                if (_Data != null)
                {
                    _Data.MapRemoved += Data_OnMapRemoved;
                }
            }
        }

        private Label BorderLabel
        {
            get
            {
                if (_BorderLabel == null)
                {
                    _BorderLabel = new Label
                    {
                        Dock = DockStyle.Fill,
                        Text = "Select a pair row in order to edit the external to internal value mapping."
                    };
                }

                return _BorderLabel;
            }
        }

        /// <summary>
        /// Shared by every external field button. The button that was right-clicked is stored in
        /// Tag just before the menu opens, and the menu item reads it from there.
        /// </summary>
        private ContextMenuStrip CheckContextMenuStrip
        {
            get
            {
                if (_CheckContextMenuStrip == null)
                {
                    _CheckContextMenuStrip = new ContextMenuStrip
                    {
                        Items = { MapExternalFieldToCustomButton },
                        Name = "_CheckContextMenuStrip",
                        Size = new Size(150, 98)
                    };
                }

                return _CheckContextMenuStrip;
            }
        }

        private FlowLayoutPanel ExternalFieldPanel
        {
            get
            {
                if (_ExternalFieldPanel == null)
                {
                    _ExternalFieldPanel = new FlowLayoutPanel
                    {
                        FlowDirection = FlowDirection.TopDown,
                        Dock = DockStyle.Fill,
                        AllowDrop = true,
                        AutoScroll = true,
                        WrapContents = false
                    };

                    // During lazy creation the property returns the field that was just assigned,
                    // so this subscribes on the new panel.
                    ExternalFieldPanel.SizeChanged += (sender, e) =>
                    {
                        const string eventId = "_ExternalFieldPanel_SizeChanged";
                        // Resize events are coalesced through DelayedEventHandler under a fixed
                        // id. If the first call returns true, no new delayed call is scheduled.
                        if (DelayedEventHandler.DelayedEvent(this, eventId, true))
                        {
                            return;
                        }

                        // Schedules SizeFlowLayoutPanelButtons with the value 500 on the current
                        // SynchronizationContext, so every button is resized to the new panel
                        // width once rather than on every SizeChanged.
                        DelayedEventHandler.DelayedEvent(this, eventId, SynchronizationContext.Current, 500, () => SizeFlowLayoutPanelButtons(_ExternalFieldPanel), true);
                    };
                }

                return _ExternalFieldPanel;
            }
        }

        /// <summary>
        /// This container is the ExternalFieldPanel's Parent, and button widths are computed from
        /// its width.
        /// </summary>
        private TableLayoutPanel ExternalFieldPanelContainer
        {
            get
            {
                if (_ExternalFieldPanelContainer == null)
                {
                    _ExternalFieldPanelContainer = new TableLayoutPanel
                    {
                        RowStyles =
                        {
                            new RowStyle(SizeType.AutoSize),
                            new RowStyle(SizeType.Percent, 100)
                        },
                        ColumnStyles =
                        {
                            new ColumnStyle
                            {
                                SizeType = SizeType.Percent
                            }
                        },
                        Controls =
                        {
                            {new Label {Text = TABLE_FIELD_EXTERNAL_FIELD, AutoSize = true}, 0, 0},
                            {ExternalFieldPanel, 0, 1}
                        },
                        Dock = DockStyle.Fill
                    };
                }

                return _ExternalFieldPanelContainer;
            }
        }

        private TableLayoutPanel InternalFieldPanelContainer
        {
            get
            {
                if (_InternalFieldPanelContainer == null)
                {
                    _InternalFieldPanelContainer = new TableLayoutPanel
                    {
                        RowStyles =
                        {
                            new RowStyle(SizeType.AutoSize),
                            new RowStyle(SizeType.Percent, 100)
                        },
                        Controls =
                        {
                            {new Label {Text = TABLE_FIELD_PROPERTY_NAME, AutoSize = true}, 0, 0},
                            {InternalPropertyPanel, 0, 1}
                        },
                        Dock = DockStyle.Fill
                    };
                }

                return _InternalFieldPanelContainer;
            }
        }

        /// <summary>
        /// Same layout and resize handling as ExternalFieldPanel, but it holds property buttons,
        /// which take external field buttons as drop targets.
        /// </summary>
        private FlowLayoutPanel InternalPropertyPanel
        {
            get
            {
                if (_InternalPropertyPanel == null)
                {
                    _InternalPropertyPanel = new FlowLayoutPanel
                    {
                        FlowDirection = FlowDirection.TopDown,
                        Dock = DockStyle.Fill,
                        AllowDrop = true,
                        AutoScroll = true,
                        WrapContents = false,
                    };
                    _InternalPropertyPanel.SizeChanged += (sender, e) =>
                    {
                        const string eventId = "_InternalPropertyPanel_SizeChanged";
                        if (DelayedEventHandler.DelayedEvent(this, eventId, true))
                        {
                            return;
                        }

                        DelayedEventHandler.DelayedEvent(this, eventId, SynchronizationContext.Current, 500, () => SizeFlowLayoutPanelButtons(_InternalPropertyPanel), true);
                    };
                }
                return _InternalPropertyPanel;
            }
        }

        /// <summary>
        /// A 2×3 grid. Row 0 holds the external list and the property list side by side, row 1
        /// holds the hint label, and row 2 holds the pair grid and the value editor. The 50% rows
        /// split the free height evenly, and the auto-sized middle row fits the label.
        /// </summary>
        private TableLayoutPanel MainPanel
        {
            get
            {
                if (_MainPanel == null)
                {
                    _MainPanel = new TableLayoutPanel
                    {
                        Dock = DockStyle.Fill,
                        ColumnStyles =
                        {
                            new ColumnStyle(SizeType.Percent, 50),
                            new ColumnStyle(SizeType.Percent, 50)
                        },
                        RowStyles =
                        {
                            new RowStyle(SizeType.Percent, 50),
                            new RowStyle(SizeType.AutoSize),
                            new RowStyle(SizeType.Percent, 50),
                        },
                        Controls =
                        {
                            {ExternalFieldPanelContainer, 0, 0},
                            {InternalFieldPanelContainer, 1, 0},
                            {BorderLabel, 0, 1},
                            {MappedPropertiesGridview, 0, 2},
                            {MapValueEditorControl, 1, 2}
                        },
                        AllowDrop = true,
                        CellBorderStyle = TableLayoutPanelCellBorderStyle.OutsetDouble
                    };
                    // Without the span, the hint label would fill only the left column.
                    _MainPanel.SetColumnSpan(BorderLabel, 2);
                }

                return _MainPanel;
            }
        }
        
        private ToolStripButton MapExternalFieldToCustomButton
        {
            get
            {
                if (_MapExternalFieldToCustomButton == null)
                {
                    _MapExternalFieldToCustomButton = new ToolStripButton("Map To Custom Field") {Size = new Size(150, 98)};
                    // Reads the right-clicked button from the menu's Tag, so the menu must have
                    // been opened by an external field button's right click. Its Tag must hold a
                    // DRAROVEL_FieldInfo or the cast throws and the error is displayed.
                    _MapExternalFieldToCustomButton.Click += (sender, args) =>
                    {
                        try
                        {
                            var sourceButton = (Button) CheckContextMenuStrip.Tag;
                            var fieldName = ((DRAROVEL_FieldInfo)sourceButton.Tag).Name;
                            OnCustomFieldRequested(new CustomFieldRequestedEventArgs(sourceButton, fieldName));
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    };
                }

                return _MapExternalFieldToCustomButton;
            }
        }

        /// <summary>
        /// The grid is read-only and single-select. All changes go through PairedData and Data, and
        /// the handlers below keep the two in step.
        /// </summary>
        private DataGridView MappedPropertiesGridview
        {
            get
            {
                if (_MappedPropertiesGridview == null)
                {
                    _MappedPropertiesGridview = new DataGridView
                    {
                        Dock = DockStyle.Fill,
                        DataSource = PairedData,
                        SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                        ReadOnly = true,
                        MultiSelect = false,
                        ShowEditingIcon = false,
                        AllowUserToDeleteRows = false,
                        AllowUserToAddRows = false,
                        AllowUserToOrderColumns = false,
                        AllowUserToResizeColumns = false,
                        AllowUserToResizeRows = false,
                        RowHeadersVisible = false,
                        AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells,
                        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                        Text = "Mappings",
                        Font = Utilities.DefaultFormFont
                    };
                    _MappedPropertiesGridview.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

                    // Called after the initializer, so any defaults it applies can override the
                    // settings made there.
                    Utilities.SetDataGridViewDefaults(_MappedPropertiesGridview);

                    // Hides the boxed pair column and turns off sorting on the two name columns,
                    // so rows stay in the order they were added to PairedData.
                    _MappedPropertiesGridview.DataBindingComplete += (sender, args) =>
                    {
                        try
                        {
                            _MappedPropertiesGridview.Columns[TABLE_FIELD_PAIRS].Visible = false;
                            _MappedPropertiesGridview.Columns[TABLE_FIELD_EXTERNAL_FIELD].SortMode = DataGridViewColumnSortMode.NotSortable;
                            _MappedPropertiesGridview.Columns[TABLE_FIELD_PROPERTY_NAME].SortMode = DataGridViewColumnSortMode.NotSortable;

                            _MappedPropertiesGridview.Columns[TABLE_FIELD_EXTERNAL_FIELD].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            _MappedPropertiesGridview.Columns[TABLE_FIELD_PROPERTY_NAME].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    };

                    // Runs once for each pair row added through PairPropAndField. It records the
                    // map in Data, wires validity styling and selects the new row.
                    _MappedPropertiesGridview.RowsAdded += (sender, args) =>
                    {
                        try
                        {
                            MapValueEditorControl.Visible = true;
                            var row = _MappedPropertiesGridview.Rows[args.RowIndex];
                            // The pair is read back from the bound DataRow's hidden column rather
                            // than from the cell texts, so the same wrapper and field instances
                            // are used.
                            var keyValuePair =
                                (KeyValuePair<PropertyDefinitionWrapper, DRAROVEL_FieldInfo>) ((DataRowView) row.DataBoundItem).Row[TABLE_FIELD_PAIRS];

                            MappedPropertyToField match;
                            // A property may hold only one map; an existing one is dropped first.
                            // Data.Remove raises MapRemoved, and Data_OnMapRemoved removes the
                            // earlier grid row paired with this property.
                            if (Data.MapResults.TryGetValue(keyValuePair.Key, out match))
                            {
                                Data.Remove(keyValuePair.Key);
                            }

                            // After the removal above, the property has exactly one map in Data:
                            // this new one.
                            var map = Data.AddMap(keyValuePair.Key, keyValuePair.Value);

                            // Validity can change later while the value editor is used, so the
                            // row's colours are refreshed whenever the mapping raises IsValid.
                            map.Mapping.PropertyChanged += (o, eventArgs) =>
                            {
                                try
                                {
                                    if (eventArgs.PropertyName == "IsValid")
                                    {
                                        UpdateRowValidStyle(map, row);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    CommonUtils.DisplayException(ex);
                                }
                            };

                            UpdateRowValidStyle(map, row);

                            // Selecting the new row fires SelectionChanged, which loads its
                            // mapping into the value editor.
                            _MappedPropertiesGridview.ClearSelection();
                            row.Selected = true;
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    };

                    // Fires for every selection change. An empty selection, as after
                    // ClearSelection, leaves the editor showing its previous mapping.
                    _MappedPropertiesGridview.SelectionChanged += (sender, args) =>
                    {
                        try
                        {
                            Trace.WriteLine("Row Selected: Show the editing form.");
                            if (_MappedPropertiesGridview.SelectedRows.Count <= 0)
                            {
                                return;
                            }

                            // Only the first selected row matters, because MultiSelect is off.
                            var keyValuePair = (KeyValuePair<PropertyDefinitionWrapper, DRAROVEL_FieldInfo>) ((DataRowView) _MappedPropertiesGridview.SelectedRows[0].DataBoundItem).Row[TABLE_FIELD_PAIRS];

                            DisplayValueMapEditor(keyValuePair.Key);

                            Trace.WriteLine("Row selection changed");
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    };
                }

                return _MappedPropertiesGridview;
            }
        }

        /// <summary>
        /// Starts hidden through InitializeData and becomes visible when the first pair row is
        /// added.
        /// </summary>
        private ValueMappingControl MapValueEditorControl
        {
            get { return _MapValueControl ?? (_MapValueControl = new ValueMappingControl()); }
        }

        private DataTable PairedData
        {
            get
            {
                if (_PairedData == null)
                {
                    _PairedData = new DataTable();
                    _PairedData.Columns.Add(TABLE_FIELD_EXTERNAL_FIELD, typeof (string));
                    _PairedData.Columns.Add(TABLE_FIELD_PROPERTY_NAME, typeof (string));
                    // The column type is the KeyValuePair itself, so each row carries references
                    // to the paired property wrapper and field.
                    _PairedData.Columns.Add(TABLE_FIELD_PAIRS,
                                            typeof (KeyValuePair<PropertyDefinitionWrapper, DRAROVEL_FieldInfo>));
                }
                return _PairedData;
            }
        }

        //Private Methods
        private Button CreateExternalFieldButton(DRAROVEL_FieldInfo fieldInfo)
        {

            // The Tag holds the field info and marks this as an external field button for the drag
            // handlers and the context menu. The width is the container's width minus 45, so a
            // 300-pixel container gives a 255×40 button.
            var externalField = new Button
            {
                Text = fieldInfo.Name,
                AllowDrop = true,
                Tag = fieldInfo,
                BackColor = Color.White,
                Anchor = AnchorStyles.Left,
                Size = new Size(_ExternalFieldPanel.Parent.Width - 45, 40),
            };

            externalField.Padding = new Padding(3, 3, 3, 3);


            // A left press starts a drag that carries the button itself. A right press opens the
            // shared context menu for this field instead.
            externalField.MouseDown += (sender, args) =>
                {
                    try
                    {
                        if (args.Button == MouseButtons.Left)
                        {
                            Trace.WriteLine("Delivery drag start");
                            var button = (Button) sender;
                            // DoDragDrop does not return until the drop completes or is cancelled.
                            button.DoDragDrop(button, DragDropEffects.Move);
                        }
                        else if (args.Button == MouseButtons.Right)
                        {
                            // The menu item reads this Tag to learn which field was chosen.
                            CheckContextMenuStrip.Tag = externalField;
                            CheckContextMenuStrip.Show(Cursor.Position);
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex);
                    }
                };
            // Accepts a drop only when the dragged data is a Button whose Tag is a
            // PropertyDefinitionWrapper, that is, a property button. Field-on-field drops show no
            // effect.
            externalField.DragEnter += (sender, args) =>
                {
                    try
                    {
                        args.Data.GetFormats();
                        args.Data.GetData(typeof (Button));

                        // This reads the dropped button from args.Data.
                        if (args.Data.GetDataPresent(typeof (Button)) &&
                            ((Button) args.Data.GetData(typeof (Button))).Tag is PropertyDefinitionWrapper)
                        {
                            Trace.WriteLine("Receiver drag enter");
                            args.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            Trace.WriteLine("Receiver property info not found");
                            args.Effect = DragDropEffects.None;
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex);
                    }
                };
            // Pairs the dropped property with this field, then hides the property button and greys
            // this field button to show that both are in use.
            externalField.DragDrop += (sender, args) =>
                {
                    try
                    {
                        Trace.WriteLine("Receiver drag drop");

                        var receivingButton = (Button) sender;
                        var field = (DRAROVEL_FieldInfo) receivingButton.Tag;
                        var propertyButton = ((Button) args.Data.GetData(typeof (Button)));
                        var prop = (PropertyDefinitionWrapper) propertyButton.Tag;

                        //No mapping exists yet.
                        PairPropAndField(prop, field);
                        // The row is added before hiding, so RowsAdded has already handled any
                        // earlier map of this property by the time the button disappears.
                        TogglePropButton(prop, false);

                        receivingButton.BackColor = Color.FromArgb(230, 230, 230);
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex);
                    }
                };
            return externalField;
        }
        /// <summary>
        /// The Tag holds the wrapper, which marks this as a property button and is the key
        /// TogglePropButton and FocusRoadsoftField search by. Buttons get the same width formula as
        /// field buttons.
        /// </summary>
        private Button CreateInternalPropertyButton(PropertyDefinitionWrapper propDef)
        {
            var internalPropertyButton =
                new Button
                    {
                        Text = propDef.DisplayName,
                        AllowDrop = true,
                        Tag = propDef,
                        Anchor = AnchorStyles.Left,
                        Size = new Size(_InternalPropertyPanel.Parent.Width - 45, 40)
                    };

            // Uses the tooltip created in InitializeComponent. Called before that, it would meet a
            // null _ToolTip.
            _ToolTip.SetToolTip(internalPropertyButton, propDef.Description);

            internalPropertyButton.Padding = new Padding(1);

            // Unlike field buttons, any mouse button starts a drag, and there is no context menu.
            internalPropertyButton.MouseDown += (sender, args) =>
                {
                    try
                    {
                        Trace.WriteLine("Delivery drag start");
                        var button = (Button) sender;
                        button.DoDragDrop(button, DragDropEffects.Move);
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex);
                    }
                };
            internalPropertyButton.DragEnter += (sender, args) =>
                {
                    try
                    {
                        args.Data.GetFormats();
                        args.Data.GetData(typeof (Button));

                        // The reverse direction: only an external field button (Tag is
                        // DRAROVEL_FieldInfo) may be dropped on a property.
                        if (args.Data.GetDataPresent(typeof (Button)) &&
                            ((Button) args.Data.GetData(typeof (Button))).Tag is DRAROVEL_FieldInfo)
                        {
                            Trace.WriteLine("Receiver drag enter");
                            args.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            Trace.WriteLine("Receiver property info not found");
                            args.Effect = DragDropEffects.None;
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex);
                    }
                };
            // Here the field button is the dragged one, so the dragged button is greyed rather
            // than the receiver.
            internalPropertyButton.DragDrop += (sender, args) =>
                {
                    try
                    {
                        Trace.WriteLine("Receiver drag drop");

                        var receivingButton = (Button) sender;
                        // The dragged data is read back as a Button and its Tag is cast to
                        // DRAROVEL_FieldInfo, which DragEnter checked.
                        var button = (Button)args.Data.GetData(typeof(Button));
                        var field = (DRAROVEL_FieldInfo) button.Tag;


                        //No mapping exists yet.
                        PairPropAndField(propDef, field);
                        TogglePropButton(propDef, false);

                        button.BackColor = Color.FromArgb(230, 230, 230);
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex);
                    }
                };
            return internalPropertyButton;
        }

        /// <summary>
        /// Called on row selection to point the editor at the selected property's mapping object in
        /// Data.MapResults.
        /// </summary>
        private void DisplayValueMapEditor(PropertyDefinitionWrapper propInfo)
        {
            MappedPropertyToField value;
            Data.MapResults.TryGetValue(propInfo, out value);
            MapValueEditorControl.Data = value.Mapping;
        }

        private void InitializeComponent()
        {
            Controls.Add(MainPanel);

            _ToolTip = new ToolTip { IsBalloon = false };
        }

        /// <summary>
        /// Rebuilds the lists from scratch: it clears the old rows and buttons and hides the editor
        /// until a new pair row appears. Both lists are sorted by their display text.
        /// </summary>
        private void InitializeData(FieldPairingData data)
        {
            // Clearing the table does not call Data.Remove, so it drops the rows without touching
            // Data's map results.
            PairedData.Rows.Clear();
            InternalPropertyPanel.Controls.Clear();
            ExternalFieldPanel.Controls.Clear();

            MapValueEditorControl.Visible = false;

            // Layout is suspended while buttons are added so each panel lays out once instead of
            // once per button.
            InternalPropertyPanel.SuspendLayout();
            ExternalFieldPanel.SuspendLayout();

            foreach (var property in data.MapOptions.OrderBy(pro => pro.DisplayName))
            {
                var button = CreateInternalPropertyButton(property);
                InternalPropertyPanel.Controls.Add(button);
            }

            foreach (var field in data.ExternalFields.OrderBy(f => f.Name))
            {
                var button = CreateExternalFieldButton(field);
                ExternalFieldPanel.Controls.Add(button);
            }

            InternalPropertyPanel.ResumeLayout();
            ExternalFieldPanel.ResumeLayout();
        }

        /// <summary>
        /// Adds a button for a newly created custom property, then pairs it at once with the field
        /// on the given external field button and hides the new button. Unlike a drag, this leaves
        /// the field button's colour unchanged.
        /// </summary>
        public void PairNewCustomField(PropertyDefinitionWrapper custCol, Button argsExternalFieldButton)
        {
            var newButton = CreateInternalPropertyButton(custCol);
            InternalPropertyPanel.Controls.Add(newButton);

            var field = (DRAROVEL_FieldInfo) argsExternalFieldButton.Tag;

            //No mapping exists yet.
            PairPropAndField(custCol, field);
            TogglePropButton(custCol, false);
        }

        /// <summary>
        /// Only adds a table row. The bound grid's RowsAdded handler is what records the map in
        /// Data and replaces any earlier map of the same property.
        /// </summary>
        private void PairPropAndField(PropertyDefinitionWrapper prop, DRAROVEL_FieldInfo field)
        {
            var row = PairedData.NewRow();
            row[TABLE_FIELD_PROPERTY_NAME] = prop.DisplayName;
            row[TABLE_FIELD_EXTERNAL_FIELD] = field.Name;
            // Stores the pair itself so the handlers can recover both objects without looking them
            // up by name.
            row[TABLE_FIELD_PAIRS] = new KeyValuePair<PropertyDefinitionWrapper, DRAROVEL_FieldInfo>(prop, field);
            PairedData.Rows.Add(row);
        }

        /// <summary>
        /// Removes the pair in the grid's first selected row. SelectedRows[0] throws when nothing
        /// is selected, so callers need a selected row.
        /// </summary>
        public void RemoveCurrentMapping()
        {
            var keyValuePair =
                    (KeyValuePair<PropertyDefinitionWrapper, DRAROVEL_FieldInfo>) ((DataRowView)(MappedPropertiesGridview.SelectedRows[0].DataBoundItem)).Row[TABLE_FIELD_PAIRS];

            RemoveMapping(keyValuePair);
        }

        /// <summary>
        /// Scrolls the property list so the given property's button is at the top, then focuses it.
        /// First throws if no button's Tag is that wrapper.
        /// </summary>
        public void FocusRoadsoftField(PropertyDefinitionWrapper prop)
        {
            var propControl = (Button) InternalPropertyPanel.Controls.Cast<Control>().First(c => (PropertyDefinitionWrapper)c.Tag == prop);

            // AutoScrollPosition reads as negative offsets, so subtracting it turns the on-screen
            // location into a content position. For example, at offset (0,-100) a button shown at
            // Y 20 lies at content Y 120.
            var pos = propControl.Location - new Size(InternalPropertyPanel.AutoScrollPosition);
            // Backing off by the margin leaves the button's top margin visible. With a top margin
            // of 3, the target Y becomes 117.
            pos -= new Size(propControl.Margin.Left, propControl.Margin.Top);
            // The setter takes positive content offsets, so this scrolls the button's margin edge
            // to the top of the panel.
            InternalPropertyPanel.AutoScrollPosition = pos;

            propControl.Focus();
        }

        /// <summary>
        /// Data.Remove raises MapRemoved, and Data_OnMapRemoved deletes the row, shows the property
        /// button again and reselects. This method then restores the paired field button's white
        /// colour.
        /// </summary>
        private void RemoveMapping(KeyValuePair<PropertyDefinitionWrapper, DRAROVEL_FieldInfo> kvp)
        {
            Data.Remove(kvp.Key);

            // The matching external button is found by reference to the same DRAROVEL_FieldInfo
            // instance stored in the pair.
            var fieldControl = (Button)ExternalFieldPanel.Controls.Cast<Control>().First(c => (DRAROVEL_FieldInfo)c.Tag == kvp.Value);
            fieldControl.BackColor = Color.White;
        }

        /// <summary>
        /// Gives every button the width of the panel's parent minus 45 and a height of 40, the same
        /// sizing used when the buttons are created. Every control in the panel is cast to Button.
        /// </summary>
        private void SizeFlowLayoutPanelButtons(FlowLayoutPanel panel)
        {
            panel.SuspendLayout();
            foreach (var control in panel.Controls)
            {
                ((Button) control).Size = new Size(panel.Parent.Width - 45, 40);
            }
            panel.ResumeLayout();
        }

        /// <summary>
        /// Hides or shows the first button whose Tag is the given wrapper. First throws
        /// InvalidOperationException if none matches.
        /// </summary>
        private void TogglePropButton(PropertyDefinitionWrapper prop, bool visible)
        {
            var toggleMappedControl = InternalPropertyPanel.Controls.Cast<Control>().First(c => (PropertyDefinitionWrapper)c.Tag == prop);
            toggleMappedControl.Visible = visible;
        }

        /// <summary>
        /// A valid mapping keeps the row's default back and selection colours. An invalid one turns
        /// both name cells salmon, or red while selected. The hidden pair column is not restyled.
        /// </summary>
        private void UpdateRowValidStyle(MappedPropertyToField mapping, DataGridViewRow dataGridViewRow)
        {
            var oldColor = dataGridViewRow.DefaultCellStyle.BackColor;
            var newColor = Color.Salmon;
            // The style is set on the cells, not the row, so it overrides the row default for just
            // these two columns.
            var newBackColor = mapping.Mapping.IsValid ? oldColor : newColor;

            var oldSelectedRowColor = dataGridViewRow.DefaultCellStyle.SelectionBackColor;
            var newSelectedRowError = Color.Red;
            var newSelectedRowBackColor = mapping.Mapping.IsValid ? oldSelectedRowColor : newSelectedRowError;

            dataGridViewRow.Cells[TABLE_FIELD_PROPERTY_NAME].Style.BackColor = newBackColor;
            dataGridViewRow.Cells[TABLE_FIELD_EXTERNAL_FIELD].Style.BackColor = newBackColor;

            dataGridViewRow.Cells[TABLE_FIELD_PROPERTY_NAME].Style.SelectionBackColor = newSelectedRowBackColor;
            dataGridViewRow.Cells[TABLE_FIELD_EXTERNAL_FIELD].Style.SelectionBackColor = newSelectedRowBackColor;
        }

        /// <summary>
        /// Handles Data.MapRemoved, whether the removal came from RemoveMapping or from RowsAdded
        /// replacing an earlier map. It keeps the table and property buttons in step with Data.
        /// </summary>
        void Data_OnMapRemoved(object sender, MapRemovedEventArgs eventArgs)
        {
            // The removed row is the first row whose pair holds eventArgs.Property; a row just
            // added for the same property comes after it.
            var row = PairedData.Rows.Cast<DataRow>().First(r => ((KeyValuePair<PropertyDefinitionWrapper, DRAROVEL_FieldInfo>) r[TABLE_FIELD_PAIRS]).Key.Equals(eventArgs.Property));

            // Removing the DataRow removes the bound grid row as well.
            PairedData.Rows.Remove(row);

            // Shows the property button again so the property can be paired once more.
            TogglePropButton(eventArgs.Property, true);

            //Selects the first row in the list or hides the value editor
            if (MappedPropertiesGridview.Rows.Count > 0)
            {
                // When the first row is already selected, it is left alone so selection does not
                // fire again.
                if (!MappedPropertiesGridview.Rows[0].Selected)
                {
                    MappedPropertiesGridview.ClearSelection();
                    MappedPropertiesGridview.Rows[0].Selected = true;
                }
            }
            else
            {
                // With no pairs left, the editor is hidden because nothing can be selected to
                // supply its mapping.
                MapValueEditorControl.Visible = false;
            }
        }

        void OnCustomFieldRequested(CustomFieldRequestedEventArgs e)
        {
            CustomFieldRequested?.Invoke(this, e);
        }

        #region Auto mapping related

        public event EventHandler<CustomFieldRequestedEventArgs> AutoCustomFieldRequested;

        /// <summary>
        /// Pairs an external field with a property by name without user input. The field is found
        /// by NewName, ignoring case, and the property by exact Name. If the property has a units
        /// companion, that companion is paired with the same field first.
        /// </summary>
        public void AutoMap(ExternalInternalFieldMap nativeField)
        {
            var internalField = _Data.ExternalFields.FirstOrDefault(tg => tg.NewName.ToLower() == nativeField.ExternalFieldName.ToLower());
            // An unmatched name throws with the full list of NewName values, so the caller can see
            // which external names were available.
            if (internalField == null)
            {
                var nameList = string.Join(", ", _Data.ExternalFields.Select(tf => tf.NewName));
                
                throw new Exception("Failed to find the specified external field in the external fields list: " +
                                    nativeField.ExternalFieldName + Environment.NewLine +
                                    "Field Options: " + nameList);
            }

            // First throws if no option has exactly this Name, since the comparison is
            // case-sensitive, unlike the field lookup above.
            var externalProp = _Data.MapOptions.First(pdw => pdw.Name == nativeField.InternalPropertyName);

            PropertyInfo unitsPropertyInfo;
            // HasUnitsProperty is asked about the configuration type given to the constructor.
            // When it returns true, unitsPropertyInfo names the companion property.
            if (externalProp.HasUnitsProperty(_ConfigurationType, out unitsPropertyInfo))
            {
                //Found Unit Property.
                var unitsWrapper = Data.MapOptions.First(wr => wr.PropertyInfo == unitsPropertyInfo);

                // The units pair is added only when the units property has no map yet, so an
                // existing units pairing is kept. The same external field may therefore back both
                // the units property and the main property.
                if (!Data.MapResults.ContainsKey(unitsWrapper))
                {
                    PairPropAndField(unitsWrapper, internalField);
                    TogglePropButton(unitsWrapper, false);
                }
            }

            // The main property is paired last. Any earlier map it had is replaced by the
            // RowsAdded handler.
            PairPropAndField(externalProp, internalField);
            TogglePropButton(externalProp, false);
        }

        /// <summary>
        /// Does not pair anything itself. It finds the external field button for the named field
        /// and raises AutoCustomFieldRequested so that a handler can create the custom property,
        /// for example through PairNewCustomField.
        /// </summary>
        internal void AutoMap(CustomExternalInternalFieldMap customField)
        {
            var internalField = _Data.ExternalFields.FirstOrDefault(tg => tg.NewName.ToLower() == customField.ExternalFieldName.ToLower());
            if (internalField == null)
            {
                var nameList = string.Join(", ", _Data.ExternalFields.Select(tf => tf.NewName));

                throw new Exception("Failed to find the specified external field in the external fields list: " +
                                    customField.ExternalFieldName + Environment.NewLine +
                                    "Field Options: " + nameList);
            }

            Button automapButton = null;
            // The loop runs to the end, so if several buttons share the NewName, the last one
            // wins.
            foreach (var control in ExternalFieldPanel.Controls)
            {
                // Buttons are matched by the field's NewName, while the event below carries the
                // field's Name.
                if ((control is Button) && ((DRAROVEL_FieldInfo) ((Control) control).Tag).NewName == internalField.NewName)
                {
                    automapButton = (Button) control;
                }
            }
            // Reached only when no button has the field, for instance when Data changed after the
            // lists were built.
            if (automapButton == null) throw new Exception();

            var newCustomName = ((DRAROVEL_FieldInfo) automapButton.Tag).Name;

            OnAutoCustomFieldRequested(new CustomFieldRequestedEventArgs(automapButton, newCustomName));
        }

        /// <summary>
        /// Raised only by the custom AutoMap overload and does nothing when no handler is attached.
        /// </summary>
        void OnAutoCustomFieldRequested(CustomFieldRequestedEventArgs e)
        {
            AutoCustomFieldRequested?.Invoke(this, e);
        }

        #endregion
    }
}
