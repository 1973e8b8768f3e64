using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Shared.Forms
{
    /// <summary>
    /// Lists the values of a lookup table in a grid (for a whole module, a list of the module's
    /// lookups picks the table). With read/write permission on the module and an
    /// editable lookup, values can be added, changed and removed: each change goes through the
    /// lookup's own Create, Update and Delete. A value that a record uses (one of the current values
    /// handed in, or one the database shows in use) is not removed.
    /// </summary>
    public class EnhancedLookupTableEditForm : RSLDCBaseForm
    {
        private IEnhancedLookup<EnhancedLookupValue> _Lookup;
        private readonly Dictionary<string, EnhancedLookupValue> _CurrentValues;
        private readonly ModulePermissions _Permissions;
        private bool _CanEdit;
        private BindingList<EnhancedLookupValue> _Values;
        private ListBox _LookupList;
        private DataGridView _Grid;
        private Button _AddButton;
        private Button _DeleteButton;
        private Button _CloseButton;

        /// <summary>
        /// The lookup managers of the loaded modules, by module.
        /// </summary>
        public static Dictionary<RoadsoftModuleType, ILookupManager> LookupManagerDictionary { get; set; } = new Dictionary<RoadsoftModuleType, ILookupManager>();

        public EnhancedLookupTableEditForm(RoadsoftModuleType moduleType, IEnhancedLookup<EnhancedLookupValue> lookup, ModulePermissions permissions, Dictionary<string, EnhancedLookupValue> currentValues)
        {
            if (lookup == null) throw new ArgumentNullException("lookup");
            // A null dictionary becomes an empty one, so the in-use check in DeleteButton_Click
            // needs no null test.
            _CurrentValues = currentValues ?? new Dictionary<string, EnhancedLookupValue>();
            _Permissions = permissions;
            InitializeComponent();
            // The list of lookups only applies to a whole module, so this form shows just the one
            // lookup it was given.
            _LookupList.Visible = false;
            ShowLookup(lookup);
            Text = LookupName(lookup) + (moduleType == null ? "" : " (" + moduleType.Name + ")");
        }

        /// <summary>
        /// Edits the lookups of a module: those its lookup manager (in <see cref="LookupManagerDictionary"/>)
        /// holds as properties, singly or as a list.
        /// </summary>
        public EnhancedLookupTableEditForm(RoadsoftModuleType moduleType, ModulePermissions permissions)
        {
            _CurrentValues = new Dictionary<string, EnhancedLookupValue>();
            _Permissions = permissions;
            InitializeComponent();
            Text = "Lookups (" + moduleType.Name + ")";
            ILookupManager manager;
            // With no manager registered for the module, the form opens empty and _Lookup stays
            // null, which AddButton_Click checks for.
            if (!LookupManagerDictionary.TryGetValue(moduleType, out manager)) return;
            var lookups = LookupsOf(manager);
            _LookupList.DisplayMember = "Key";
            _LookupList.ValueMember = "Value";
            // Distinct drops a lookup that two properties return. Items are sorted by display
            // name.
            _LookupList.DataSource = lookups.Distinct().Select(l => new KeyValuePair<string, IEnhancedLookup<EnhancedLookupValue>>(LookupName(l), l))
                .OrderBy(kv => kv.Key).ToList();
            // The handler is attached after DataSource is set, so the selection made by binding
            // does not fire it. The call below shows the first item instead.
            _LookupList.SelectedIndexChanged += (sender, e) =>
            {
                var lookup = _LookupList.SelectedValue as IEnhancedLookup<EnhancedLookupValue>;
                if (lookup != null) ShowLookup(lookup);
            };
            if (_LookupList.Items.Count > 0)
                ShowLookup((IEnhancedLookup<EnhancedLookupValue>)_LookupList.SelectedValue);
        }

        /// <summary>
        /// The lookups a module's lookup manager holds as properties, singly or as a list.
        /// </summary>
        private static List<IEnhancedLookup<EnhancedLookupValue>> LookupsOf(ILookupManager manager)
        {
            var lookups = new List<IEnhancedLookup<EnhancedLookupValue>>();
            foreach (var property in manager.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue without index arguments would throw.
                if (property.GetIndexParameters().Length > 0) continue;
                // A static property is read with a null target.
                object value = property.GetValue(property.GetGetMethod().IsStatic ? null : manager);
                if (value is IEnhancedLookup<EnhancedLookupValue> single)
                    lookups.Add(single);
                else if (value is IEnumerable<IEnhancedLookup> list)
                    lookups.AddRange(list.OfType<IEnhancedLookup<EnhancedLookupValue>>());
            }
            return lookups;
        }

        /// <summary>
        /// The lookup of the loaded modules (those in <see cref="LookupManagerDictionary"/>) that is read from the
        /// table named (SQL Server's names are not case-sensitive), with its module; null where none is.
        /// </summary>
        public static IEnhancedLookup<EnhancedLookupValue> FindLookup(string table, out RoadsoftModuleType moduleType)
        {
            foreach (var entry in LookupManagerDictionary)
            {
                // If two modules read the same table, the first in dictionary order wins.
                var lookup = LookupsOf(entry.Value).FirstOrDefault(l => string.Equals(l.Table, table, StringComparison.OrdinalIgnoreCase));
                if (lookup != null)
                {
                    moduleType = entry.Key;
                    return lookup;
                }
            }
            moduleType = null;
            return null;
        }

        private static string LookupName(IEnhancedLookup lookup) => string.IsNullOrEmpty(lookup.LookupName) ? lookup.Table : lookup.LookupName;

        private void ShowLookup(IEnhancedLookup<EnhancedLookupValue> lookup)
        {
            _Lookup = lookup;
            // Recomputed for each lookup shown. Editing needs both read/write permission and an
            // editable lookup.
            _CanEdit = _Permissions == ModulePermissions.ReadWrite && lookup.IsEditable;
            // A copy of the lookup's values. Adding to or removing from it only changes the grid,
            // so the database changes through CallLookup.
            _Values = new BindingList<EnhancedLookupValue>(lookup.ToList());
            _Grid.DataSource = _Values;
            _Grid.ReadOnly = !_CanEdit;
            _AddButton.Enabled = _CanEdit;
            _DeleteButton.Enabled = _CanEdit;
        }

        /// <summary>
        /// Shows the lookup's values for editing; the lookup is reloaded afterwards.
        /// </summary>
        public static void EditLookup(RoadsoftModuleType moduleType, IEnhancedLookup<EnhancedLookupValue> lookup, ModulePermissions permissions, Dictionary<string, EnhancedLookupValue> currentValues = null)
        {
            using (var form = new EnhancedLookupTableEditForm(moduleType, lookup, permissions, currentValues))
                form.ShowDialog();
            // Runs after the dialog closes, whatever was done in it, so the lookup's values are
            // reread.
            lookup.Refresh();
        }

        public static void EditLookup(IEnhancedLookup<EnhancedLookupValue> lookup, ModulePermissions permissions)
        {
            EditLookup(null, lookup, permissions);
        }

        /// <summary>
        /// Edits a lookup that belongs to the one module named.
        /// </summary>
        public static void ShowDialogSingleModule(RoadsoftModuleType moduleType, IEnhancedLookup<EnhancedLookupValue> lookup, ModulePermissions permissions)
        {
            EditLookup(moduleType, lookup, permissions);
        }

        private void CallLookup(string method, EnhancedLookupValue value)
        {
            var args = new object[] { value };
            // The method is found by name at run time. An exception it throws arrives wrapped in
            // TargetInvocationException, which is why the handlers show InnerException.
            _Lookup.GetType().GetMethod(method).Invoke(_Lookup, args);
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            if (_Lookup == null) return;
            // The return type of Default gives the concrete value class, so the new value has the
            // type the lookup's Create expects.
            var valueType = _Lookup.GetType().GetMethod("Default").ReturnType;
            var value = (EnhancedLookupValue)Activator.CreateInstance(valueType);
            value.UserDefined = true;
            value.Description = "New value";
            try
            {
                CallLookup("Create", value);
                // The row is added to the grid only after Create succeeds.
                _Values.Add(value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, (ex.InnerException ?? ex).Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            var value = _Grid.CurrentRow?.DataBoundItem as EnhancedLookupValue;
            if (value == null) return;
            // The in-use check comes before the confirmation, so a value in use is never offered
            // for removal.
            if (_CurrentValues.Values.Contains(value) || value.IsInUse())
            {
                MessageBox.Show(this, "\"" + value.Description + "\" is in use and cannot be removed.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (MessageBox.Show(this, "Remove \"" + value.Description + "\"?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            try
            {
                CallLookup("Delete", value);
                _Values.Remove(value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, (ex.InnerException ?? ex).Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Grid_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!_CanEdit || !_Grid.IsCurrentRowDirty) return;
            var value = _Grid.Rows[e.RowIndex].DataBoundItem as EnhancedLookupValue;
            if (value == null) return;
            if (value.IsBlank() || value.IsTooLong())
            {
                MessageBox.Show(this, value.IsBlank() ? "A description is required." : "A name, abbreviation or description is too long.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            // Commits the cell being edited to the bound value, so Update sees the text just
            // typed.
            _Grid.EndEdit();
            try
            {
                CallLookup("Update", value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, (ex.InnerException ?? ex).Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling keeps the user on the invalid row until it is corrected.
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            _LookupList = new ListBox();
            _Grid = new DataGridView();
            _AddButton = new Button();
            _DeleteButton = new Button();
            _CloseButton = new Button();
            var buttons = new FlowLayoutPanel();
            SuspendLayout();
            _Grid.Dock = DockStyle.Fill;
            _Grid.AllowUserToAddRows = false;
            _Grid.AllowUserToDeleteRows = false;
            _Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _Grid.RowValidating += Grid_RowValidating;
            _AddButton.Text = "&Add";
            _AddButton.Click += AddButton_Click;
            _DeleteButton.Text = "&Delete";
            _DeleteButton.Click += DeleteButton_Click;
            _CloseButton.Text = "&Close";
            _CloseButton.DialogResult = DialogResult.Cancel;
            _LookupList.Dock = DockStyle.Left;
            _LookupList.Width = 180;
            _LookupList.IntegralHeight = false;
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            buttons.Controls.AddRange(new Control[] { _CloseButton, _DeleteButton, _AddButton });
            CancelButton = _CloseButton;
            ClientSize = new System.Drawing.Size(560, 400);
            Controls.Add(_Grid);
            Controls.Add(_LookupList);
            Controls.Add(buttons);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
