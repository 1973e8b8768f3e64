/*
 * Displays a master module's slave modules in a checkbox list beside a property grid, with toolbar
 * buttons that ask the master module manager to create, delete or rename entries. Initialize must
 * run first, because it stores the manager that the toolbar handlers call and fills the list box.
 * Changing the selection shows the chosen item in the grid. Changing the selection or a check box
 * rebuilds the checked set and raises CheckedModulesChanged through the CheckedModules setter.
 * Rename swaps the old item for the returned one under a HushHelper keyed on the list box, and
 * both list handlers test it so they skip their work during the swap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VELVATEC.Roadsoft;
using VELVATEC.Roadsoft.Shared.Properties;
using DALRINOR.Common.PCL;
using System.Collections;
using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.Core.Controls {
    /// <summary>
    /// <para>
    /// The SlaveModuleInfoControl class is a WinForms UserControl whose primary purpose is to display the various constituant slave modules that make up a MasterModule Plugin.
    /// </para>
    /// </summary>
    public sealed partial class SlaveModuleInfoControl : UserControl 
    {

        #region Member Variables


        /// <summary>
        /// Assigned at the end of Initialize, after the list box is filled; until then it is null.
        /// </summary>
        private IMasterModuleManager _MasterModule;
        /// <summary>
        /// Replaced with a new, empty list on each Initialize; the rename handler silences its
        /// change events during the swap and then resets bindings once.
        /// </summary>
        private BindingList<ISlaveModuleInfo> _SlaveModulesList;
        /// <summary>
        /// Holds whatever list was last assigned through CheckedModules; it stays null until the
        /// first selection or check change, or an outside assignment.
        /// </summary>
        private List<ISlaveModuleInfo> _CheckedModules;
        
        #endregion

        #region Constructor

        public SlaveModuleInfoControl() {
            InitializeComponent();
            this._AddToolStripButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            this._DeleteToolStripButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
            this._RenameToolStripButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.edit;
            // ItemCheck fires before the box's own check state changes, which is why its handler
            // reads the new state for the affected index from the event arguments.
            this._SlaveModulesListBox.ItemCheck += this._SlaveModulesListBox_ItemCheck;
        }

        #endregion

        #region Events Handling

        private void _AddToolStripButton_Click(object sender, EventArgs e) {
            try {
                this._MasterModule.CreateNewSlaveModule();

            }
            catch (Exception ex) {
                // Any failure, including a click before Initialize has stored a manager, is shown
                // against the parent form rather than propagated.
                ex.DisplayException(this.ParentForm);
            }
        }

        private void _DeleteToolStripButton_Click(object sender, EventArgs e) {
            try {
                if (this.CurrentSlaveModule == null) return;
                // The selection is captured first because removing the item from the list box
                // changes SelectedItem.
                ISlaveModuleInfo oldSlaveModule = this.CurrentSlaveModule;
                // The manager is asked first; if it throws, the control's lists are left untouched
                // and the error is displayed.
                this._MasterModule.DeleteSlaveModule(oldSlaveModule);
                this._SlaveModulesList.Remove(oldSlaveModule);
                this._CheckedModules.Remove(oldSlaveModule);
                this._SlaveModulesListBox.Items.Remove(oldSlaveModule);
            }
            catch (Exception ex) {
                ex.DisplayException(this.ParentForm);
            }
        }

        private void _RenameToolStripButton_Click(object sender, EventArgs e) {
            try {
                if (this.CurrentSlaveModule == null) return;
                ISlaveModuleInfo oldSlaveModule = this.CurrentSlaveModule;
                // Check state is read before the manager is called so the replacement item can be
                // re-added with the same tick.
                bool wasChecked = this._SlaveModulesListBox.CheckedItems.Contains(oldSlaveModule);
                ISlaveModuleInfo moduleInfo = this._MasterModule.RenameSlaveModule(oldSlaveModule);
                if (moduleInfo != null) {
                    // While hushed, the SelectedIndexChanged and ItemCheck handlers return early,
                    // so the add, select and remove below neither rebuild CheckedModules nor raise
                    // its event midway.
                    using (new HushHelper(this._SlaveModulesListBox)) {
                        try {
                            this._SlaveModulesList.RaiseListChangedEvents = false;
                            this._SlaveModulesList.Remove(oldSlaveModule);
                            this._SlaveModulesList.Add(moduleInfo);
                            this._CheckedModules.Remove(oldSlaveModule);
                            this._CheckedModules.Add(moduleInfo);
                            // The new item is added and selected before the old one is removed, so
                            // the selection moves straight to the replacement instead of falling
                            // to a neighbouring entry; the replacement goes to the end of the
                            // list.
                            this._SlaveModulesListBox.Items.Add(moduleInfo, wasChecked);
                            this._SlaveModulesListBox.SelectedItem = moduleInfo;
                            this._SlaveModulesListBox.Items.Remove(oldSlaveModule);
                        }
                        finally {
                            // Runs even if a step above throws, so the binding list never stays
                            // silenced.
                            this._SlaveModulesList.RaiseListChangedEvents = true;
                            this._SlaveModulesList.ResetBindings();
                        }
                    }
                    // Setting SelectedItem inside the hush already moved the selection without
                    // refreshing anything, so a manual call fills the grid and the checked
                    // snapshot; if the item is not selected, assigning it now raises the event
                    // normally.
                    if (this._SlaveModulesListBox.SelectedItem == moduleInfo) {
                        this._SlaveModulesListBox_SelectedIndexChanged(this._SlaveModulesListBox, EventArgs.Empty);
                    }
                    else {
                        this._SlaveModulesListBox.SelectedItem = moduleInfo;
                    }
                }
            }
            catch (Exception ex) {
                ex.DisplayException(this.ParentForm);
            }
        }

        /// <summary>
        /// The grid is cleared before the hush check, so a hushed change leaves it empty until the
        /// next unhushed call. The checked snapshot is taken from the list box's current check
        /// state when the selection changes; ticking a box is handled by the ItemCheck handler.
        /// </summary>
        private void _SlaveModulesListBox_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                this._DetailsPropertyGrid.SelectedObject = null;
                if (HushHelper.IsKeyHushed(this._SlaveModulesListBox)) return;
                this._DetailsPropertyGrid.SelectedObject = this._SlaveModulesListBox.SelectedItem;
                // A new list is built on each change, so a caller still holding the previous
                // CheckedModules keeps its old snapshot.
                List<ISlaveModuleInfo> checkedList = new List<ISlaveModuleInfo>();
                foreach (ISlaveModuleInfo moduleInfo in this._SlaveModulesListBox.CheckedItems) {
                    checkedList.Add(moduleInfo);
                }
                this.CheckedModules = checkedList;
            }
            catch (Exception ex) {
                ex.DisplayException(this.ParentForm);
            }
        }

        private void _SlaveModulesListBox_ItemCheck(object sender, ItemCheckEventArgs e) {
            try {
                if (HushHelper.IsKeyHushed(this._SlaveModulesListBox)) return;
                List<ISlaveModuleInfo> checkedList = new List<ISlaveModuleInfo>();
                for (int i = 0; i < this._SlaveModulesListBox.Items.Count; i++) {
                    // For the item being toggled, the list box still reports the old state, so its
                    // value comes from e.NewValue, and Indeterminate counts as checked; for
                    // example, unticking item 2 of three ticked items yields items 0 and 1.
                    bool isChecked = (i == e.Index) ? e.NewValue != CheckState.Unchecked : this._SlaveModulesListBox.GetItemChecked(i);
                    if (isChecked) checkedList.Add((ISlaveModuleInfo)this._SlaveModulesListBox.Items[i]);
                }
                this.CheckedModules = checkedList;
            }
            catch (Exception ex) {
                ex.DisplayException(this.ParentForm);
            }
        }
        #endregion

        #region Public Members

        /// <summary>
        /// The setter raises CheckedModulesChanged on every assignment, even when the same list is
        /// assigned again; the getter returns the internal list itself.
        /// </summary>
        public List<ISlaveModuleInfo> CheckedModules {
            get { return this._CheckedModules; }
            set {
                this._CheckedModules = value;
                this.OnCheckedModulesChanged();
            }
        }

        public event EventHandler CheckedModulesChanged;

        /// <summary>
        /// Raised synchronously on the calling thread with empty event arguments; handlers read
        /// CheckedModules to get the new set.
        /// </summary>
        private void OnCheckedModulesChanged() {
            if (this.CheckedModulesChanged != null) {
                this.CheckedModulesChanged(this, new EventArgs());
            }
        }

        [Browsable(true)]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISlaveModuleInfo CurrentSlaveModule {
            get {
                // Null when nothing is selected; the cast throws if an item of another type was
                // placed in the list box.
                return (ISlaveModuleInfo)this._SlaveModulesListBox.SelectedItem;
            }
        }

        [Category("Appearance")]
        [Description("Toggles whether the Add/Delete/Rename control strip is visible.")]
        [DefaultValue(true)]
        public bool CRUDControlsVisible {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this._CRUDToolstrip.Visible; }
            set {
                if (this._CRUDToolstrip.Visible != value) {
                    this._CRUDToolstrip.Visible = value;
                }
            }
        }

        [Category("Appearance")]
        [Description("Toggles whether the details PropertyGrid is visible.")]
        [DefaultValue(true)]
        public bool PropertyGridVisible {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this._DetailsPropertyGrid.Visible; }
            set {
                if (this._DetailsPropertyGrid.Visible != value) {
                    this._DetailsPropertyGrid.Visible = value;
                }
            }
        }

        [Category("Appearance")]
        [Description("Toggles whether the details PropertyGrid header is visible.")]
        [DefaultValue(true)]
        public bool PropertyGridHeaderVisible {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this._DetailsPropertyGrid.ToolbarVisibility; }
            set {
                if (this._DetailsPropertyGrid.ToolbarVisibility != value) {
                    this._DetailsPropertyGrid.ToolbarVisibility = value;
                }
            }
        }

        /// <summary>
        /// <para>
        /// The Initialize(IMasterModuleManager masterModule) method fills the list with the slave modules of the given MasterModule.
        /// </para>
        /// </summary>
        /// <param name="masterModule">
        /// <para>
        /// masterModule is the MasterModule manager to which the slave modules belong.
        /// </para>
        /// </param>
        public void Initialize(IMasterModuleManager masterModule) {
            // The DataSource is detached before validation, so a null argument still leaves the
            // box unbound. Items added earlier are cleared here, so calling this again reloads
            // the entries.
            this._SlaveModulesListBox.DataSource = null;
            this._SlaveModulesListBox.Items.Clear();
            if (masterModule == null) throw new ArgumentNullException("masterModule", "Parameter 'masterModule' can not be null.");
            this._SlaveModulesList = new BindingList<ISlaveModuleInfo>();
            IEnumerable<ISlaveModuleInfo> slaveModuleInfos = masterModule.GetSlaveModuleInfos();
            this._SlaveModulesListBox.DisplayMember = "TTKLayerName";
            // The manager's enumeration is walked once, and every entry starts unticked.
            foreach (ISlaveModuleInfo moduleInfo in slaveModuleInfos) {
                this._SlaveModulesListBox.Items.Add(moduleInfo, false);
            }
            // Stored last, so if reading the infos throws, the previous manager stays in place
            // while the list box has already been emptied.
            this._MasterModule = masterModule;
        }
        #endregion
    }
}
