/*
 * Shows four user-defined fields for the selected guardrail in a property grid and lets the user
 * rename each field's label or edit its lookup list. PopulateUserDefinedLabels reads the four
 * labels from a one-row reference table and copies them into the shared Lookups objects.
 * PopulateData then rebuilds the grid from those labels and the current guardrail's GenericFields.
 * A selection change rebuilds only the grid, while the parent's RefreshForms event re-reads the
 * labels first so rebuilt rows carry current names. Hyperlink rows either open a lookup editor or
 * prompt for a new label, which is written to the database before the grid is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Guardrail
{
    public class UserDefinedForm : RSLDCBaseDockableForm
    {
        #region Constants

        /// <summary>
        /// The click handler switches on these values to tell the hyperlink rows apart. The field
        /// value rows use the guardrail ID as their property ID instead.
        /// </summary>
        enum PropertyIDs
        {
            Generic1Items = -1, Generic2Items = -2, Generic3Items = -3, Generic4Items = -4,
            Generic1Label = -5, Generic2Label = -6, Generic3Label = -7, Generic4Label = -8
        }

        /// <summary>
        /// Label text that counts as "not yet named". It is compared case-insensitively, and while
        /// a field still has it, the user must rename the field before its lookup list can be
        /// edited.
        /// </summary>
        const string DEFAULT_LABEL = "For User to Define";

        #endregion

        #region Private variables

        private GuardrailDataManager _GuardrailDataManager;
        private ViewManager _ViewManager;
        private GuardrailModuleDockParent _Parent;
        /// <summary>
        /// Set at the end of the constructor but applied only when the form loads.
        /// </summary>
        private bool _ReadOnly;

        // user defined fields:
        private string _Generic1Label;
        /// <summary>
        /// The four label fields hold the current caption text of each value row.
        /// PopulateUserDefinedLabels fills them from the database and ChangeLabel updates them one
        /// at a time.
        /// </summary>
        private string _Generic2Label;
        private string _Generic3Label;
        private string _Generic4Label;

        #endregion

        /// <summary>
        /// Initializes a new instance of the UserDefinedForm class.
        /// </summary>
        /// <param name="parent">The module's parent dock form.</param>
        /// <param name="grailDataManager">Handles Guardrail data and selection.</param>
        /// <param name="viewManager">ViewManager identifies the active tool in treeview and Theme control.</param>
        public UserDefinedForm(GuardrailModuleDockParent parent, GuardrailDataManager grailDataManager, ViewManager viewManager)
        {
            InitializeComponent();

            // The style can only be applied after InitializeComponent, because that call creates
            // the grid.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            _GuardrailDataManager = grailDataManager;
            _ViewManager = viewManager;
            _Parent = parent;
            // Labels must be re-read before PopulateData, because PopulateData takes its row
            // captions from the label fields. With no selection the ID passed is 0, and
            // PopulateData shows the empty-selection category anyway.
            _Parent.RefreshForms += delegate(object s, EventArgs e)
            {
                PopulateUserDefinedLabels();
                PopulateData(_GuardrailDataManager.CurrentGuardrailData != null ? _GuardrailDataManager.CurrentGuardrailData.ID : 0);
            };       

            // A new selection only rebuilds the grid and keeps the labels already loaded.
            _GuardrailDataManager.GuardrailSelectionChanged += new GuardrailDataManager.CurrentGuardrailChangedEventHandler(_GuardrailDataManager_GuardrailSelectionChanged);

            _SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);

            // Initial fill. PopulateUserDefinedLabels throws unless exactly one reference row
            // exists, and nothing here catches that, so construction fails.
            PopulateUserDefinedLabels();
            PopulateData(_GuardrailDataManager.CurrentGuardrailData != null ? _GuardrailDataManager.CurrentGuardrailData.ID : 0);

            _ReadOnly = false;
            // Any permission other than Edit, such as read-only access, makes the form read-only.
            if (CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Guardrail] != ModulePermissions.Edit)
                _ReadOnly = true;
            
        }
        
        private void UserDefinedForm_Load(object sender, EventArgs e)
        {
            // Disabling the whole grid blocks both value edits and all hyperlink rows, including
            // label renames.
            if (_ReadOnly)
                _SmartPropertyGrid.Enabled = false;
        }

        #region Event handlers

        /// <summary>
        /// Rebuilds the grid for the new selection, passing ID 0 when nothing is selected. Errors
        /// are shown to the user instead of being passed back to the data manager.
        /// </summary>
        private void _GuardrailDataManager_GuardrailSelectionChanged(OM.Guardrail previousGuardrail)
        {
            try
            {
                int labelID = 0;
                if (_GuardrailDataManager.CurrentGuardrailData != null)
                    labelID = _GuardrailDataManager.CurrentGuardrailData.ID;

                PopulateData(labelID);
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // A row whose ID matches no case, such as a value row, does nothing here.
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)PropertyIDs.Generic1Items:
                        // A field still carrying the default label must be named first. Example:
                        // the label is "For User to Define", the user clicks OK and enters "Post
                        // Type", ChangeLabel returns true, and the lookup editor opens. Cancel in
                        // the message box, cancelling the input box, or re-entering the same text
                        // returns without opening the editor.
                        if (_Generic1Label.EqualsIgnoreCase(DEFAULT_LABEL))
                        {
                            if (MessageBox.Show(this, "You must first define the user defined field label.", "Edit User Defined Lookup",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Cancel)
                                return;
                            else
                                if (!ChangeLabel(PropertyIDs.Generic1Label)) return;
                        }

                        // The table name only selects the matching case in ShowLookUp.
                        ShowLookUp("zlkGRAIL_Generic1");
                        break;

                    case (int)PropertyIDs.Generic2Items:
                        if (_Generic2Label.EqualsIgnoreCase(DEFAULT_LABEL))
                        {
                            if (MessageBox.Show(this, "You must first define the user defined field label.", "Edit User Defined Lookup",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Cancel)
                                return;
                            else
                                if (!ChangeLabel(PropertyIDs.Generic2Label)) return;
                        }

                        ShowLookUp("zlkGRAIL_Generic2");
                        break;
                    case (int)PropertyIDs.Generic3Items:
                        if (_Generic3Label.EqualsIgnoreCase(DEFAULT_LABEL))
                        {
                            if (MessageBox.Show(this, "You must first define the user defined field label.", "Edit User Defined Lookup",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Cancel)
                                return;
                            else
                                if (!ChangeLabel(PropertyIDs.Generic3Label)) return;
                        }

                        ShowLookUp("zlkGRAIL_Generic3");
                        break;
                    case (int)PropertyIDs.Generic4Items:
                        if (_Generic4Label.EqualsIgnoreCase(DEFAULT_LABEL))
                        {
                            if (MessageBox.Show(this, "You must first define the user defined field label.", "Edit User Defined Lookup",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Cancel)
                                return;
                            else
                                if (!ChangeLabel(PropertyIDs.Generic4Label)) return;
                        }

                        ShowLookUp("zlkGRAIL_Generic4");
                        break;
                    // Label rows just rename the field. The result is ignored because nothing
                    // follows the rename.
                    case (int)PropertyIDs.Generic1Label:
                        ChangeLabel(PropertyIDs.Generic1Label);
                        break;
                    case (int)PropertyIDs.Generic2Label:
                        ChangeLabel(PropertyIDs.Generic2Label);
                        break;
                    case (int)PropertyIDs.Generic3Label:
                        ChangeLabel(PropertyIDs.Generic3Label);
                        break;
                    case (int)PropertyIDs.Generic4Label:
                        ChangeLabel(PropertyIDs.Generic4Label);
                        break;
                }
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Only button-style in-place controls get the "Edit" caption. Any other control
                // type is left as it is.
                PropInPlaceButton button = e.InPlaceCtrl as PropInPlaceButton;
                if (button != null)
                {
                    button.ButtonText = "Edit";
                }
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            // Recomputes the label column width each time the pointer enters the grid.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Prompts for a new label, checks it, stores it in the label field and the lookup, writes
        /// it to the database and rebuilds the grid. It returns true only when a different label
        /// was saved. The click handler relies on that result before it opens a lookup editor.
        /// </summary>
        private bool ChangeLabel(PropertyIDs id)
        {
            string newLabel;
            // The input box runs this check before accepting. After trimming, the text must be
            // non-empty and at most 25 characters, and no apostrophe may appear anywhere. Example:
            // "  Post Type  " trims to 9 characters and passes; "Driver's side" is rejected.
            DALRINOR.Common.WinForms.InputBoxValidatingHandler handler = delegate(DALRINOR.Common.WinForms.InputBoxValidatingArgs e)
            {
                if( string.IsNullOrEmpty(e.Text.Trim()) )
                {
                    e.Cancel = true;
                    e.Message = "Must specify a label.";
                }
                else if( e.Text.Trim().Length > 25 )
                {
                    e.Cancel = true;
                    e.Message = "Label cannot be longer than 25 characters.";
                }
                else if (e.Text.Contains("'"))
                {
                    e.Cancel = true;
                    e.Message = "Label cannot contain quote symbol.";
                }
            };

            try
            {
                int index = 0;
                switch (id)
                {
                    case PropertyIDs.Generic1Label:
                        // Cancel, or a label equal to the current one ignoring case (for example
                        // "post type" against "Post Type"), returns false before anything is
                        // changed or written.
                        if (DALRINOR.Common.WinForms.InputBoxForm.Show("Change Field Label", "Please specify a label for this user defined field.",
                            _Generic1Label, handler, out newLabel) == DialogResult.Cancel || newLabel.EqualsIgnoreCase(_Generic1Label))
                            return false;

                        _Generic1Label = newLabel;
                        Lookups.Generic1Lookup.LookupName = newLabel;
                        // The number 1 to 4 is sent as @ID to the stored procedure to say which of
                        // the four labels to update.
                        index = 1;
                        break;
                    case PropertyIDs.Generic2Label:
                        if (DALRINOR.Common.WinForms.InputBoxForm.Show("Change Field Label", "Please specify a label for this user defined field.",
                            _Generic2Label, handler, out newLabel) == DialogResult.Cancel || newLabel.EqualsIgnoreCase(_Generic2Label))
                            return false;

                        _Generic2Label = newLabel;
                        Lookups.Generic2Lookup.LookupName = newLabel;
                        index = 2;
                        break;
                    case PropertyIDs.Generic3Label:
                        if (DALRINOR.Common.WinForms.InputBoxForm.Show("Change Field Label", "Please specify a label for this user defined field.",
                            _Generic3Label, handler, out newLabel) == DialogResult.Cancel || newLabel.EqualsIgnoreCase(_Generic3Label))
                            return false;

                        _Generic3Label = newLabel;
                        Lookups.Generic3Lookup.LookupName = newLabel;
                        index = 3;
                        break;
                    case PropertyIDs.Generic4Label:
                        if (DALRINOR.Common.WinForms.InputBoxForm.Show("Change Field Label", "Please specify a label for this user defined field.",
                            _Generic4Label, handler, out newLabel) == DialogResult.Cancel || newLabel.EqualsIgnoreCase(_Generic4Label))
                            return false;

                        _Generic4Label = newLabel;
                        Lookups.Generic4Lookup.LookupName = newLabel;
                        index = 4;
                        break;
                    // Any non-label ID is refused without prompting.
                    default:
                        return false;
                }
                
                // update label in database (lookup is already updated above)
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.GRAILGeneric_UpdateLabel", "@ID", index, "@NewLabel", newLabel);

                // Rebuilds the grid so the renamed field's row shows its new caption.
                PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);

                return true;
            }
            catch (Exception ex)
            {
                // On failure the error is shown and false is returned, so the click handler does
                // not go on to open the lookup editor.
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
                return false;
            }
        }

        #region Data Methods

        /// <summary>
        /// Rebuilds every row from scratch. The empty case depends only on CurrentGuardrailData,
        /// not on the guardrailID argument. Each of the four fields gets a value row plus two
        /// hyperlink children: one to edit its lookup items and one to rename it.
        /// </summary>
        private void PopulateData(int guardrailID)
        {
            // Clearing first stops rows from piling up, because this runs on every selection
            // change, refresh and rename.
            _SmartPropertyGrid.Clear();

            if (_GuardrailDataManager.CurrentGuardrailData == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Guardrail Selected");
                return;
            }

            PropertyEnumerator rootEnum = _SmartPropertyGrid.AppendRootCategory(0, "User Defined Fields");
            // All four value rows share guardrailID as their property ID. Each one binds to a
            // named property of the GenericFields object ("Generic1" to "Generic4"), and its
            // choices come from the matching lookup's entries.
            PropertyEnumerator p1 = _SmartPropertyGrid.AppendProperty(rootEnum, guardrailID, _Generic1Label,
                _GuardrailDataManager.CurrentGuardrailData.GenericFields, "Generic1", "",
                new PropertyValueDisplayedAsAttribute(false, Lookups.Generic1Lookup.ToArray()));
            PropertyEnumerator p1Sub = _SmartPropertyGrid.AppendHyperLinkProperty(p1, (int)PropertyIDs.Generic1Items, string.Format("Add/Edit/Delete Field Types..."), "");
            // Both link rows are children of the value row. p1 is then reused for the label link,
            // since nothing more is appended under the value row.
            p1 = _SmartPropertyGrid.AppendHyperLinkProperty(p1, (int)PropertyIDs.Generic1Label, "Change Field Label...", "");
            _SmartPropertyGrid.ExpandProperty(p1Sub, false);

            PropertyEnumerator p2 = _SmartPropertyGrid.AppendProperty(rootEnum, guardrailID, _Generic2Label,
                _GuardrailDataManager.CurrentGuardrailData.GenericFields, "Generic2", "",
                new PropertyValueDisplayedAsAttribute(false, Lookups.Generic2Lookup.ToArray()));
            PropertyEnumerator p2Sub = _SmartPropertyGrid.AppendHyperLinkProperty(p2, (int)PropertyIDs.Generic2Items, string.Format("Add/Edit/Delete Field Types..."), "");
            p2 = _SmartPropertyGrid.AppendHyperLinkProperty(p2, (int)PropertyIDs.Generic2Label, "Change Field Label...", "");
            _SmartPropertyGrid.ExpandProperty(p2Sub, false);

            PropertyEnumerator p3 = _SmartPropertyGrid.AppendProperty(rootEnum, guardrailID, _Generic3Label,
                _GuardrailDataManager.CurrentGuardrailData.GenericFields, "Generic3", "",
                new PropertyValueDisplayedAsAttribute(false, Lookups.Generic3Lookup.ToArray()));
            // The format string has no placeholders, so this link text matches the other three
            // fields.
            PropertyEnumerator p3Sub = _SmartPropertyGrid.AppendHyperLinkProperty(p3, (int)PropertyIDs.Generic3Items, string.Format("Add/Edit/Delete Field Types...", _Generic3Label), "");
            p3 = _SmartPropertyGrid.AppendHyperLinkProperty(p3, (int)PropertyIDs.Generic3Label, "Change Field Label...", "");
            _SmartPropertyGrid.ExpandProperty(p3Sub, false);

            PropertyEnumerator p4 = _SmartPropertyGrid.AppendProperty(rootEnum, guardrailID, _Generic4Label,
                _GuardrailDataManager.CurrentGuardrailData.GenericFields, "Generic4", "",
                new PropertyValueDisplayedAsAttribute(false, Lookups.Generic4Lookup.ToArray()));
            PropertyEnumerator p4Sub = _SmartPropertyGrid.AppendHyperLinkProperty(p4, (int)PropertyIDs.Generic4Items, string.Format("Add/Edit/Delete Field Types..."), "");
            p4 = _SmartPropertyGrid.AppendHyperLinkProperty(p4, (int)PropertyIDs.Generic4Label, "Change Field Label...", "");
            _SmartPropertyGrid.ExpandProperty(p4Sub, false);

            // After auto-sizing, a label column wider than half the grid is cut back to 0.4. For
            // example, 0.6 becomes 0.4, while exactly 0.5 is left alone.
            _SmartPropertyGrid.AdjustLabelColumn();
            if (_SmartPropertyGrid.LabelColumnWidthRatio > 0.5)
                _SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
        }

        /// <summary>
        /// Loads all four labels in a single query and copies each one into its lookup's
        /// LookupName, keeping the grid captions and the lookups in step.
        /// </summary>
        private void PopulateUserDefinedLabels()
        {
            using( DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                    "SELECT LblGen1, LblGen2, LblGen3, LblGen4 from GRAIL_GenericRef ", null) )
            {
                // Zero or several rows are both rejected. For example, an empty table raises "0
                // rows returned from user defined data categories when 1 was expected."
                if (dt.Rows.Count != 1)
                    throw new GuardrailOMException(dt.Rows.Count + " rows returned from user defined data categories when 1 was expected.");

                DataRow dr = dt.Rows[0];
                // A database null in a label column becomes an empty label through ToString.
                _Generic1Label = dr["LblGen1"].ToString();
                Lookups.Generic1Lookup.LookupName = _Generic1Label;
                _Generic2Label = dr["LblGen2"].ToString();
                Lookups.Generic2Lookup.LookupName = _Generic2Label;
                _Generic3Label = dr["LblGen3"].ToString();
                Lookups.Generic3Lookup.LookupName = _Generic3Label;
                _Generic4Label = dr["LblGen4"].ToString();
                Lookups.Generic4Lookup.LookupName = _Generic4Label;
            }
        }

        /// <summary>
        /// Opens the lookup editor for the field named by the table name, passing the user's
        /// Guardrail permission. After EditLookup returns, it sets a static ItemsUpdated flag on
        /// the list box editor type. An unrecognised name does nothing.
        /// </summary>
        private void ShowLookUp(string tableName)
        {
            // The permission is read when the editor is opened, not taken from the _ReadOnly flag.
            ModulePermissions modulePermission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail];
            switch (tableName)
            {
                case "zlkGRAIL_Generic1":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType,
                        Lookups.Generic1Lookup, modulePermission);
                    // The flag is set on the type, so it applies to every
                    // Generic1LookupListBoxEditor, not to one instance.
                    Generic1LookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkGRAIL_Generic2":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType,
                        Lookups.Generic2Lookup, modulePermission);
                    Generic2LookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkGRAIL_Generic3":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType,
                        Lookups.Generic3Lookup, modulePermission);
                    // Fields 3 and 4 set the flag on the base EnhancedLookupListBoxEditor type,
                    // not on a field-specific subclass.
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkGRAIL_Generic4":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType,
                        Lookups.Generic4Lookup, modulePermission);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                default:
                    break;
            }
        }

        #endregion

        #endregion

        #region Dipose and Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // Unsubscribing removes the data manager's reference to this form's handler, so a
                // disposed form no longer rebuilds its grid on selection changes.
                if (_GuardrailDataManager != null)
                    _GuardrailDataManager.GuardrailSelectionChanged -= new GuardrailDataManager.CurrentGuardrailChangedEventHandler(_GuardrailDataManager_GuardrailSelectionChanged);
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDefinedForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 1;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(304, 527);
            this._TableLayoutPanel.TabIndex = 2;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(298, 521);
            this._SmartPropertyGrid.TabIndex = 11;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.All;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // UserDefinedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 527);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDefinedForm";
            this.Text = "User Defined";
            this.Load += new System.EventHandler(this.UserDefinedForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
    }

    #region EnhancedLookupListBoxEditors

    /// <summary>
    /// ListBoxEditor to edit the values of the first user defined field.
    /// </summary>
    public class Generic1LookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        /// <summary>
        /// The list box shows each entry's Description and stores its ID. Its count, values and
        /// refresh all read the shared Generic1Lookup, so label and item changes made elsewhere
        /// show up here.
        /// </summary>
        protected override string DisplayMember { get { return "Description"; } }
        protected override string ValueMember { get { return "ID"; } }
        protected override int Count { get { return Lookups.Generic1Lookup.Count; } }
        protected override IEnumerable<DALRINOR.Common.DB.PCL.EnhancedLookupValue> LookupValues { get { return Lookups.Generic1Lookup; } }
        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // The "as" cast turns any value that is not a Generic1LookupValue into null instead of
            // throwing.
            set { _SelectedItem = value as Generic1LookupValue; }
        }

        protected override void Refresh()
        {
            // Refreshing reloads the shared lookup object, not a private copy.
            Lookups.Generic1Lookup.Refresh();
        }
    }

    /// <summary>
    /// ListBoxEditor to edit the values of the second user defined field.
    /// </summary>
    public class Generic2LookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        /// <summary>
        /// Same binding as the first editor, but against Generic2Lookup. A non-Generic2LookupValue
        /// selection becomes null.
        /// </summary>
        protected override string DisplayMember { get { return "Description"; } }
        protected override string ValueMember { get { return "ID"; } }
        protected override int Count { get { return Lookups.Generic2Lookup.Count; } }
        protected override IEnumerable<DALRINOR.Common.DB.PCL.EnhancedLookupValue> LookupValues { get { return Lookups.Generic2Lookup; } }
        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            set { _SelectedItem = value as Generic2LookupValue; }
        }

        protected override void Refresh()
        {
            Lookups.Generic2Lookup.Refresh();
        }
    }

    #endregion
}
