/*
 * A modal dialog that lets the user pick the default alias for a PR from a grid and add new
 * aliases to that grid. Show builds the form from clones of the given aliases, runs it modally,
 * and returns the alias under the grid's current row, or null when the dialog ends with Cancel.
 * Clicking a row updates both the selection and the read-only text above the grid. The add button
 * swaps the grid for an edit panel whose fields are data-bound to a fresh PRAlias. Saving that
 * panel checks the alias before putting it in the bound list, then brings the grid back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road {
    public partial class PRAliasForm : RSLDCBaseForm {
        /// <summary>
        /// Decides what _SaveEditsButton_Click does: AddNew appends _EditAlias to the list, while
        /// Edit copies its prefix, suffix, name and type onto _CurrentlySelectedAlias.
        /// </summary>
        private enum EditMode {
            AddNew,
            Edit
        }

        /// <summary>
        /// Grid data source holding clones, so adding here leaves the caller's list untouched; a
        /// BindingList lets the grid show added items.
        /// </summary>
        private BindingList<PRAlias> _AliasList;
        /// <summary>
        /// Set from the grid's current row by UpdateCurrentlySelectedAlias; this is what Show
        /// returns on OK.
        /// </summary>
        private PRAlias _CurrentlySelectedAlias;
        /// <summary>
        /// The object the four edit controls are bound to while the edit panel is visible.
        /// </summary>
        private PRAlias _EditAlias;
        private EditMode _EditMode;

        /// <summary>
        /// Returns null for DialogResult.Cancel, which the Cancel button, the Escape key (through
        /// CancelButton) or closing the window produce; the using block disposes the form after the
        /// result is read.
        /// </summary>
        public static PRAlias Show(PRAlias currentPRAlias, List<PRAlias> aliasList, IWin32Window hostingWindow) {
            using (var prAliasForm = new PRAliasForm(currentPRAlias, aliasList)) {
                if (prAliasForm.ShowDialog(hostingWindow) == DialogResult.Cancel) {
                    return null;
                }
                return prAliasForm._CurrentlySelectedAlias;
            }
        }

        /// <summary>
        /// Private, so callers must go through Show.
        /// </summary>
        private PRAliasForm(PRAlias currentPRAlias, List<PRAlias> aliasList) {
            this.InitializeComponent();

            this._SaveEditsButton.Image = Properties.Resources.apply;
            this._CancelEditsButton.Image = Shared.Properties.Resources.cancel;
            this._CancelButton.Image = Shared.Properties.Resources.cancel;
            this._SaveButton.Image = Properties.Resources.apply;
            this._AddButton.Image = Shared.Properties.Resources.add;

            Utilities.SetDataGridViewDefaults(this._AliasGrid);

            this._CurrentlySelectedAlias = currentPRAlias;
            this._AliasList = new BindingList<PRAlias>();
            foreach (var alias in aliasList) {
                this._AliasList.Add(alias.Clone());
            }
            // Keeps the grid to the designer's single AliasColumn (bound to FullName); it must be
            // set before Form_Load assigns the DataSource.
            this._AliasGrid.AutoGenerateColumns = false;
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void _AddButton_Click(object sender, EventArgs e) {
            try {
                this._EditMode = EditMode.AddNew;

                // Bindings must be cleared before new ones are added, because WinForms refuses a
                // second binding on the same control property.
                this.UnhookAliasEditBinding();
                this._EditAlias = new PRAlias();
                this.HookAliasEditBinding();

                this.ToggleEditModeControls(true);
                
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void _AliasGrid_Click(object sender, EventArgs e) {
            try {
                this.UpdateCurrentlySelectedAlias();

            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void _CancelEditsButton_Click(object sender, EventArgs e) {
            try {
                this.ToggleEditModeControls(false);

            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void Form_Load(object sender, EventArgs e) {
            // The leading empty string lets an alias have no direction.
            string[] prefixes = { "", "N", "S", "E", "W", "NE", "NW", "SE", "SW" };
            string[] suffixes = { "", "N", "S", "E", "W", "NE", "NW", "SE", "SW" };
            this._EditPrefixComboBox.DataSource = prefixes;
            this._EditSuffixComboBox.DataSource = suffixes;

            this._AliasGrid.DataSource = this._AliasList;
            // Row 0 is used when no current alias was passed in.
            var currentRow = 0;
            if (this._CurrentlySelectedAlias != null) {
                currentRow = this._AliasList.IndexOf(this._CurrentlySelectedAlias);
            }
            this._AliasGrid.CurrentCell = this._AliasGrid.Rows[currentRow].Cells[0];

            // Syncs the field and text box with whichever row became current.
            this.UpdateCurrentlySelectedAlias();
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void _SaveButton_Click(object sender, EventArgs e) {
            try {
                // Setting DialogResult makes Show return _CurrentlySelectedAlias.
                this.DialogResult = DialogResult.OK;
                this.Close();

            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void _SaveEditsButton_Click(object sender, EventArgs e) {
            try {
                if (this._EditAlias == null) { return; }
                // Name is already up to date because the bindings push each keystroke into
                // _EditAlias.
                if (this._EditAlias.Name.IsNullOrEmpty()) {
                    MessageBox.Show(this, "Alias requires at least a Name.", "Save PR Alias", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Compares against every listed alias ignoring case, so a FullName that differs
                // from an existing one only by letter case is rejected.
                var existingAlias = this._AliasList.Where(a => a.FullName.EqualsIgnoreCase(this._EditAlias.FullName)).FirstOrDefault();
                if (existingAlias != null) {
                    MessageBox.Show(this, "Alias already exists", "Save PR Alias", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (this._EditMode == EditMode.Edit) {
                    this._CurrentlySelectedAlias.DirectionPrefix = this._EditAlias.DirectionPrefix;
                    this._CurrentlySelectedAlias.DirectionSuffix = this._EditAlias.DirectionSuffix;
                    this._CurrentlySelectedAlias.Name = this._EditAlias.Name;
                    this._CurrentlySelectedAlias.Type = this._EditAlias.Type;

                } else {
                    this._AliasList.Add(this._EditAlias);
                }

                // The bindings stay attached until the next add unhooks them.
                this.ToggleEditModeControls(false);

            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void HookAliasEditBinding() {
            // OnPropertyChanged writes each change straight to _EditAlias instead of waiting for
            // the control to lose focus.
            this._EditNameTextBox.DataBindings.Add("Text", this._EditAlias, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
            this._EditPrefixComboBox.DataBindings.Add("SelectedItem", this._EditAlias, "DirectionPrefix", false, DataSourceUpdateMode.OnPropertyChanged);
            this._EditSuffixComboBox.DataBindings.Add("SelectedItem", this._EditAlias, "DirectionSuffix", false, DataSourceUpdateMode.OnPropertyChanged);
            this._EditTypeTextBox.DataBindings.Add("Text", this._EditAlias, "Type", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Shows either the edit panel or the grid with its buttons, never both, so a save or
        /// selection can't happen mid-edit.
        /// </summary>
        private void ToggleEditModeControls(bool editing) {
            this._TableLayoutPanelOutline.Visible = editing;
            if (editing) {
                this._EditPrefixComboBox.Focus();
            }
            this._AddButton.Visible = !editing;
            this._AliasGrid.Visible = !editing;
            this._SaveButton.Visible = !editing;
            this._CancelButton.Visible = !editing;
        }

        private void UnhookAliasEditBinding() {
            this._EditNameTextBox.DataBindings.Clear();
            this._EditPrefixComboBox.DataBindings.Clear();
            this._EditSuffixComboBox.DataBindings.Clear();
            this._EditTypeTextBox.DataBindings.Clear();
        }
        
        private void UpdateCurrentlySelectedAlias() {
            // If the current row has no PRAlias behind it, the field becomes null but the text box
            // keeps its previous text.
            var alias = this._AliasGrid.CurrentRow.DataBoundItem as PRAlias;
            this._CurrentlySelectedAlias = alias;
            if (alias != null) {
                this._SelectedAliasTextBox.Text = alias.FullName;
            }
        }
    }
}
