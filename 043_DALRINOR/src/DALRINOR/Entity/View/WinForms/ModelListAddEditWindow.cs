/*
 * Shows every item of a model list in one property grid, with one category per item, plus Add,
 * Save, Undo and Cancel buttons. The controls are created lazily by their property getters, and
 * the constructor binds the list before Initialize adds the layout, fills the grid and subscribes
 * to collection changes. Any add or remove in the list rebuilds the grid and retakes the value
 * snapshot used by Undo. Editing a grid value marks unsaved changes, which highlights Save. Undo
 * writes the snapshot back, and Cancel asks whether to keep pending edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.View.WinForms.Properties;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace DALRINOR.Entity.View.WinForms
{
    public sealed partial class ModelListAddEditWindow<T> : BindingDockContent where T : IDisplayModel
    {
        /// <summary>
        /// The list being edited; it is also set as the BindingContext, which drives
        /// SizeSettingKey.
        /// </summary>
        private readonly IModelList<T> _List;
        private Button _AddButton;
        private FlowLayoutPanel _ButtonsPanel;
        private Button _CancelButton;
        private TableLayoutPanel _MainPanel;
        private Button _SaveButton;
        private Button _UndoButton;
        private PropertyGrid _SmartPropertyGrid;
        /// <summary>
        /// Expanded state keyed by category title, so that a rebuild can restore which items were
        /// open.
        /// </summary>
        private Dictionary<string, bool> _ExpandedCategories;
        /// <summary>
        /// Value of each grid property as of the last rebuild; Undo restores from it.
        /// </summary>
        private Dictionary<Property, object> _SavedProperties;
        private bool _UnsavedChanges;

        /// <summary>
        /// HasSettings is switched off only after the chained constructor has fully run, including
        /// Initialize.
        /// </summary>
        public ModelListAddEditWindow(IModelList<T> list) : this(list, null)
        {
            HasSettings = false;
        }

        public ModelListAddEditWindow(IModelList<T> list, ICTTSettings settings) : base(settings)
        {
            _List = list;

            ShowIcon = true;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;

            BindingContext = _List;
            DialogResult = DialogResult.Cancel;
            Width = 400;
            // Going through the setter creates the Save button early and gives it the regular,
            // unhighlighted style.
            UnsavedChanges = false;
            // Both dictionaries must exist before Initialize, because InitializeItems clears and
            // fills them; creating them later would throw a NullReferenceException.
            _ExpandedCategories = new Dictionary<string, bool>();
            _SavedProperties = new Dictionary<Property, object>();
            Initialize();
            Utilities.SetFontForAllControls(this);
        }

        /// <summary>
        /// Keys the remembered size by the list's concrete type; the type-name fallback applies
        /// only when nothing is bound.
        /// </summary>
        protected override string SizeSettingKey
        {
            get
            {
                if (this.BindingContext != null)
                {
                    return "ModelListAddEditWindowSizeConfig" + this.BindingContext.GetType().FullName;
                }
                return GetType().Name;
            }
        }

        /// <summary>
        /// Each button is created once on first access, and its click handler is attached only at
        /// that point, so it is never attached twice.
        /// </summary>
        private Button AddButton
        {
            get
            {
                if (_AddButton == null)
                {
                    _AddButton = new Button
                    {
                        Text = @"Add",
                        ImageAlign = ContentAlignment.MiddleCenter,
                        TextAlign = ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        Image = Resources.add,
                        AutoSize = true
                    };
                    _AddButton.Click += Add_Click;
                }
                return _AddButton;
            }
        }

        private FlowLayoutPanel ButtonsPanel
        {
            get
            {
                if (_ButtonsPanel == null)
                {
                    // With right-to-left flow the first control added sits rightmost, so the
                    // buttons read Add, Save, Undo, Cancel from left to right.
                    _ButtonsPanel = new FlowLayoutPanel
                    {
                        Dock = DockStyle.Fill,
                        AutoSizeMode = AutoSizeMode.GrowAndShrink,
                        AutoSize = true,
                        FlowDirection = FlowDirection.RightToLeft,
                        Controls =
                        {
                            CancelButton,
                            UndoButton,
                            SaveButton,
                            AddButton
                        }
                    };
                }
                return _ButtonsPanel;
            }
        }

        private Button CancelButton
        {
            get
            {
                if (_CancelButton == null)
                {
                    _CancelButton = new Button
                    {
                        Text = @"Cancel",
                        ImageAlign = ContentAlignment.MiddleCenter,
                        TextAlign = ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        Image = Resources.cancel,
                        AutoSize = true
                    };
                    _CancelButton.Click += Cancel_Click;
                }
                return _CancelButton;
            }
        }

        private TableLayoutPanel MainPanel
        {
            get
            {
                if (_MainPanel == null)
                {
                    // The grid's percent row takes all spare height, while the auto-size row fits
                    // the buttons.
                    _MainPanel = new TableLayoutPanel
                    {
                        Dock = DockStyle.Fill,
                        ColumnStyles =
                        {
                            new ColumnStyle(SizeType.Percent, 100f)
                        },
                        RowStyles =
                        {
                            new RowStyle(SizeType.Percent, 100f),
                            new RowStyle(SizeType.AutoSize)
                        },
                        Controls =
                        {
                            {SmartPropertyGrid, 0, 0},
                            {ButtonsPanel, 0, 1}
                        }
                    };
                }
                return _MainPanel;
            }
        }

        /// <summary>
        /// View metadata for T, rebuilt on every InitializeItems call.
        /// </summary>
        private DynamicPropertyListBase PropertyList { get; set; }

        private Button SaveButton
        {
            get
            {
                if (_SaveButton == null)
                {
                    _SaveButton = new Button
                    {
                        Text = @"Save",
                        ImageAlign = ContentAlignment.MiddleCenter,
                        TextAlign = ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        Image = Resources.disk,
                        AutoSize = true
                    };
                    _SaveButton.Click += Save_Click;
                }
                return _SaveButton;
            }
        }

        private PropertyGrid SmartPropertyGrid
        {
            get
            {
                if (_SmartPropertyGrid == null)
                {
                    _SmartPropertyGrid = new PropertyGrid();
                    _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
                    _SmartPropertyGrid.PropertyExpanded += SmartPropertyGrid_PropertyExpanded;
                    // Any value change through the grid flags pending edits; only Undo clears the
                    // flag again.
                    _SmartPropertyGrid.PropertyChanged += (sender, args) => UnsavedChanges = true;
                }
                return _SmartPropertyGrid;
            }
        }

        private Button UndoButton
        {
            get
            {
                if (_UndoButton == null)
                {
                    _UndoButton = new Button
                    {
                        Text = @"Undo",
                        ImageAlign = ContentAlignment.MiddleCenter,
                        TextAlign = ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        Image = Resources.Edit_UndoHS,
                        AutoSize = true
                    };
                    _UndoButton.Click += Undo_Click;
                }
                return _UndoButton;
            }
        }

        private bool UnsavedChanges
        {
            get => _UnsavedChanges;
            set
            {
                _UnsavedChanges = value;
                // A new Font is derived from the current one, so only the style changes between
                // bold and regular.
                SaveButton.Font = new Font(SaveButton.Font, _UnsavedChanges ? FontStyle.Bold : FontStyle.Regular);
                SaveButton.ForeColor = _UnsavedChanges ? Color.Red : SystemColors.ControlText;
            }
        }

        /// <summary>
        /// The subscription comes after the first fill, so only later additions or removals trigger
        /// rebuilds.
        /// </summary>
        public void Initialize()
        {
            Controls.Add(MainPanel);
            InitializeItems();
            _List.Items.CollectionChanged += OnItemsOnCollectionChanged;
        }

        /// <summary>
        /// Rebuilds the grid: one category per item, titled with its DisplayValue and holding the
        /// item's view properties bound to the item, so edits land on it. A category keeps the
        /// expanded state it had; the values shown are kept for Undo.
        /// </summary>
        private void InitializeItems()
        {
            PropertyList = typeof(T).BuildModelForView(true);
            // EndUpdate sits in the finally block, so the grid resumes drawing even if building a
            // row throws.
            SmartPropertyGrid.BeginUpdate();
            try
            {
                SmartPropertyGrid.Clear();
                _SavedProperties.Clear();
                // One counter numbers categories and rows alike, keeping every id unique. For two
                // items with two properties each, the ids run category 1, rows 2 and 3, category
                // 4, rows 5 and 6.
                var id = 1;
                foreach (var item in _List.Items)
                {
                    var category = SmartPropertyGrid.AppendRootCategory(id++, item.DisplayValue);
                    foreach (var meta in PropertyList)
                    {
                        // Metadata comes from T, but an item's runtime type may lack a property,
                        // so such entries are skipped instead of bound.
                        if (item.GetType().GetProperty(meta.Property) == null)
                        {
                            continue;
                        }

                        var row = SmartPropertyGrid.AppendProperty(category, id++, meta.Name, item, meta.Property, string.Empty);
                        // The snapshot holds the values at rebuild time, so after Add, any edits
                        // made before it become the new Undo baseline.
                        _SavedProperties[row.Property] = row.Property.Value.GetValue();
                    }

                    bool expanded;
                    // The null check is needed because a null key would make TryGetValue throw;
                    // items without a title keep the grid's default state.
                    if (item.DisplayValue != null && _ExpandedCategories.TryGetValue(item.DisplayValue, out expanded))
                    {
                        SmartPropertyGrid.ExpandProperty(category, expanded);
                    }
                }
            }
            finally
            {
                SmartPropertyGrid.EndUpdate();
            }
        }

        private void Undo()
        {
            // With no snapshot there is nothing to restore, and UnsavedChanges is left as it was.
            if (_SavedProperties.Count == 0) return;
            var enumerator = SmartPropertyGrid.FirstProperty;
            // The loop stops before LastProperty, so the last row is restored separately after it.
            while (enumerator != SmartPropertyGrid.LastProperty)
            {
                if (_SavedProperties.ContainsKey(enumerator.Property))
                {
                    // Writing through the grid value pushes the old value back onto the bound
                    // item.
                    enumerator.Property.Value.SetValue(_SavedProperties[enumerator.Property]);
                }
                enumerator = enumerator.MoveNext();
            }
            if (_SavedProperties.ContainsKey(enumerator.Property))
            {
                enumerator.Property.Value.SetValue(_SavedProperties[enumerator.Property]);
            }

            UnsavedChanges = false;
        }

        private void Add_Click(object sender, EventArgs e)
        {
            try
            {
                // The command adds to the list, and the resulting CollectionChanged event rebuilds
                // the grid.
                _List.CreateItem.Execute(null);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // This detaches rebuilds while the window is closing. They are reattached if the
                // user picks Cancel in the prompt, because the window then stays open.
                _List.Items.CollectionChanged -= OnItemsOnCollectionChanged;
                if (UnsavedChanges)
                {
                    var result = MessageBox.Show(this, @"There are unsaved changes to the current custom fields. Would you like to save before exiting?", @"Unsaved Changes", MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Cancel)
                    {
                        _List.Items.CollectionChanged += OnItemsOnCollectionChanged;
                        return;
                    }
                    // Yes keeps the edits already written to the items; No reverts them with Undo
                    // before cancelling.
                    if (result == DialogResult.Yes)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        Undo();
                        DialogResult = DialogResult.Cancel;
                    }
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void OnItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            InitializeItems();
        }

        private void Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is copied here, because the grid already wrote edits straight to the
                // bound items; OK tells the caller to keep them.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void SmartPropertyGrid_PropertyExpanded(object sender, PropertyExpandedEventArgs e)
        {
            // The key is the category's display name, which matches the DisplayValue that
            // InitializeItems uses as its title and looks up.
            _ExpandedCategories[e.PropertyEnum.Property.DisplayName] = e.Expanded;
        }

        private void Undo_Click(object sender, EventArgs e)
        {
            Undo();
        }
    }
}
