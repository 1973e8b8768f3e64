/*
 * Edits four user-defined lookup fields across all road segments selected for the current session.
 * Segment rows come from a stored procedure keyed by session ID and are shown in a grid whose
 * column headers use the field labels stored in ROAD_GenericRef. A property grid gets one dropdown
 * per field, each with hyperlinks to edit that field's lookup items or rename its label. Picking a
 * value on the shared GenericFields object raises PropertyChanged, which sets that field's changed
 * flag, and Save sends only flagged fields to the update procedure. LoadBindingSource must run
 * before PreloadMultiEditValues or Save, because both cast the binding source's data back to a
 * DataView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Shared.Forms;
using VisualHint.SmartPropertyGrid;
using Action = System.Action;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    /// <summary>
    /// Supplies the four-field specifics on top of MultiEditBase, which handles grid binding, the
    /// session ID and the DataChanged flag.
    /// </summary>
    internal class Generic : MultiEditBase
    {
        /// <summary>
        /// Items ids are 0–3 and Label ids are 4–7, in declaration order.
        /// BindPropertyGridForEditing passes literal 0–3 for the item hyperlinks, so those literals
        /// must stay in step with this order.
        /// </summary>
        enum PropertyIds
        {
            Generic1Items,
            Generic2Items,
            Generic3Items,
            Generic4Items,
            Generic1Label,
            Generic2Label,
            Generic3Label,
            Generic4Label
        }

        /// <summary>
        /// Compared ignoring case with a field's label. While a field still carries this text,
        /// opening its item editor forces a rename first.
        /// </summary>
        private const string DEFAULT_LABEL = "For User to Define";
        private DataGridView _DataGridView;
        /// <summary>
        /// Set by _Fields_PropertyChanged when the user picks a value for field 1. While set,
        /// PreloadMultiEditValues keeps the user's choice and Save includes the field. Save clears
        /// it.
        /// </summary>
        private bool _Gen1Changed;
        private bool _Gen2Changed;
        private bool _Gen3Changed;
        private bool _Gen4Changed;
        /// <summary>
        /// Filled by PopulateUserDefinedLabels, or by ChangeGenericLabel after a rename. Used as
        /// property names and grid headers, and stays null until SetupSegmentsView has run with a
        /// grid.
        /// </summary>
        private string _Generic1Label;
        private string _Generic2Label;
        private string _Generic3Label;
        private string _Generic4Label;
        /// <summary>
        /// A single instance is reused. LoadBindingSource swaps its DataSource for a fresh DataView
        /// on each load.
        /// </summary>
        private readonly BindingSource _BindingSource = new BindingSource();
        /// <summary>
        /// Starts with all IDs at 0 and no PropertyChanged handler attached, so edits are only
        /// tracked once PreloadMultiEditValues has replaced it.
        /// </summary>
        private GenericFields _Fields = new GenericFields(0, 0, 0, 0);

        public Generic()
        {
        }

        public GenericFields Fields
        {
            get { return _Fields; }
        }

        public string Generic1Label
        {
            get { return _Generic1Label; }
        }

        public string Generic2Label
        {
            get { return _Generic2Label; }
        }

        public string Generic3Label
        {
            get { return _Generic3Label; }
        }

        public string Generic4Label
        {
            get { return _Generic4Label; }
        }

        /// <summary>
        /// BindForEditing calls this after building the grid. UnBindPropertyGridEvents removes the
        /// same handler, so rebinding does not stack handlers.
        /// </summary>
        protected override void BindPropertyGridEvents()
        {
            base.BindPropertyGridEvents();
            PropertyGrid.HyperLinkPropertyClicked +=
                _PropertyGrid_HyperLinkPropertyClicked;
        }

        /// <summary>
        /// Clears and rebuilds the whole grid, which is why it is called again after any label,
        /// lookup or Fields change. It exits early until BindForEditing has supplied a grid.
        /// </summary>
        protected override void BindPropertyGridForEditing()
        {
            if (PropertyGrid == null)
            {
                return;
            }

            PropertyGrid.Clear();

            // For example, a label "Culvert Notes" gives "Add/Edit Culvert Notes Type...".
            Func<string, string> addEditText = s => "Add/Edit " + s + " Type...";

            PropertyEnumerator categoryPen =
                PropertyGrid.AppendRootCategory(0, "User Defined Fields");

            // The value is bound by property name to Fields.Generic1, the dropdown choices come
            // from the field's lookup list, and the display name is the current label. Two child
            // hyperlinks follow: one edits the items, the other renames the label.
            PropertyEnumerator pen = PropertyGrid.AppendProperty(
                categoryPen, 0, _Generic1Label, Fields, "Generic1", "",
                new PropertyValueDisplayedAsAttribute(false,
                    Lookups.Generic1Lookup.ToArray()));

            PropertyEnumerator itemPen = PropertyGrid.AppendHyperLinkProperty(
                pen, 0, addEditText(_Generic1Label), "");
            PropertyGrid.AppendHyperLinkProperty(
                pen, (int) PropertyIds.Generic1Label, "Change Label...", "");
            PropertyGrid.ExpandProperty(itemPen, false);

            pen = PropertyGrid.AppendProperty(
                categoryPen, 0, _Generic2Label, Fields, "Generic2", "",
                new PropertyValueDisplayedAsAttribute(false,
                    Lookups.Generic2Lookup.ToArray()));

            itemPen = PropertyGrid.AppendHyperLinkProperty(
                pen, 1, addEditText(_Generic2Label), "");
            PropertyGrid.AppendHyperLinkProperty(
                pen, (int) PropertyIds.Generic2Label, "Change Label...", "");
            PropertyGrid.ExpandProperty(itemPen, false);

            pen = PropertyGrid.AppendProperty(
                categoryPen, 0, _Generic3Label, Fields, "Generic3", "",
                new PropertyValueDisplayedAsAttribute(false,
                    Lookups.Generic3Lookup.ToArray()));

            itemPen = PropertyGrid.AppendHyperLinkProperty(
                pen, 2, addEditText(_Generic3Label), "");
            PropertyGrid.AppendHyperLinkProperty(
                pen, (int) PropertyIds.Generic3Label, "Change Label...", "");
            PropertyGrid.ExpandProperty(itemPen, false);

            pen = PropertyGrid.AppendProperty(
                categoryPen, 0, _Generic4Label, Fields, "Generic4", "",
                new PropertyValueDisplayedAsAttribute(false,
                    Lookups.Generic4Lookup.ToArray()));

            itemPen = PropertyGrid.AppendHyperLinkProperty(
                pen, 3, addEditText(_Generic4Label), "");
            PropertyGrid.AppendHyperLinkProperty(
                pen, (int) PropertyIds.Generic4Label, "Change Label...", "");
            PropertyGrid.ExpandProperty(itemPen, false);
        }

        /// <summary>
        /// Prompts for a new label and returns false on Cancel, on an unknown id, or when the entry
        /// equals the current label ignoring case. Otherwise it stores the label, writes it to the
        /// database, refreshes the grid headers and rebuilds the property grid, then returns true.
        /// </summary>
        private bool ChangeGenericLabel(PropertyIds id)
        {
            string newLabel;
            // The trimmed text must be 1 to 25 characters. For example, "   " gets "Must specify a
            // label." and a 26-character entry gets the length message. Any error sets Cancel with
            // the message.
            var validator = new InputBoxValidatingHandler(e =>
            {
                string error = "";
                if (string.IsNullOrEmpty(e.Text.Trim()))
                    error = "Must specify a label.";
                else if (e.Text.Trim().Length > 25)
                    error = "Label cannot be longer than 25 characters.";
                if (error.Trim().Length > 0)
                {
                    e.Message = error;
                    e.Cancel = true;
                }
            });
            // The field number 1–4 sent as @ID to the label-update procedure.
            int id2 = 0;
            switch (id)
            {
                case PropertyIds.Generic1Label:
                    if (InputBoxForm.Show("Specify Label",
                                "Please specify a label for this User-Defined field.",
                                _Generic1Label, validator, out newLabel) ==
                        DialogResult.Cancel ||
                        newLabel.EqualsIgnoreCase(_Generic1Label))
                    {
                        return false;
                    }

                    _Generic1Label = newLabel;
                    id2 = 1;
                    break;
                case PropertyIds.Generic2Label:
                    if (InputBoxForm.Show("Specify Label",
                                "Please specify a label for this User-Defined field.",
                                _Generic2Label, validator, out newLabel) ==
                        DialogResult.Cancel ||
                        newLabel.EqualsIgnoreCase(_Generic2Label))
                    {
                        return false;
                    }

                    _Generic2Label = newLabel;
                    id2 = 2;
                    break;
                case PropertyIds.Generic3Label:
                    if (InputBoxForm.Show("Specify Label",
                                "Please specify a label for this User-Defined field.",
                                _Generic3Label, validator, out newLabel) ==
                        DialogResult.Cancel ||
                        newLabel.EqualsIgnoreCase(_Generic3Label))
                    {
                        return false;
                    }

                    _Generic3Label = newLabel;
                    id2 = 3;
                    break;
                case PropertyIds.Generic4Label:
                    if (InputBoxForm.Show("Specify Label",
                                "Please specify a label for this User-Defined field.",
                                _Generic4Label, validator, out newLabel) ==
                        DialogResult.Cancel ||
                        newLabel.EqualsIgnoreCase(_Generic4Label))
                    {
                        return false;
                    }

                    _Generic4Label = newLabel;
                    id2 = 4;
                    break;
                default:
                    return false;
            }

            // The database write comes first because SetupSegmentsView re-reads all four labels
            // from ROAD_GenericRef. That re-read happens only when a segment grid has been stored.
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "dbo.ROAD_GenericUpdateLabel", "@ID", id2, "@NewLabel", newLabel);
            SetupSegmentsView();
            BindPropertyGridForEditing();
            return true;
        }

        /// <summary>
        /// Called by the base PopulateSegmentsView. It selects the segments tied to this session's
        /// ID.
        /// </summary>
        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource =
                ExecuteMultiEditSelectStoredProcedure(
                    "dbo.ROAD_MultiEditSelect_Generic");
            return _BindingSource;
        }

        /// <summary>
        /// The base method binds the rows and hides the ID column. The grid is kept so that later
        /// label changes can update its headers.
        /// </summary>
        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);
            _DataGridView = dataGridView;
            SetupSegmentsView();
        }

        /// <summary>
        /// ROAD_GenericRef must hold exactly one row. With zero or several rows this throws, for
        /// example "0 rows returned when 1 was expected."
        /// </summary>
        private void PopulateUserDefinedLabels()
        {
            using (DataTable dt =
                DALUtils.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    @"SELECT InvLblGen1, InvLblGen2, InvLblGen3, InvLblGen4 FROM ROAD_GenericRef "))
            {
                if (dt.Rows.Count != 1)
                {
                    throw new RoadOMException(dt.Rows.Count +
                                              " rows returned when 1 was expected.");
                }

                DataRow r = dt.Rows[0];
                _Generic1Label = r["InvLblGen1"].ToString();
                _Generic2Label = r["InvLblGen2"].ToString();
                _Generic3Label = r["InvLblGen3"].ToString();
                _Generic4Label = r["InvLblGen4"].ToString();
            }
        }

        /// <summary>
        /// For each field the user has not changed, the field starts at the shared code when every
        /// selected row has the same one. For example, codes 3,3,3 give 3, while 3,5 keep the
        /// current ID, which is 0 on first load. Fields the user has already changed keep their
        /// chosen ID.
        /// </summary>
        public override void PreloadMultiEditValues()
        {
            var dv = (DataView) _BindingSource.DataSource;

            // If they haven't changed them, then we want to start with 
            // the defaults.

            int generic1ID = _Fields.Generic1.ID;
            int generic2ID = _Fields.Generic2.ID;
            int generic3ID = _Fields.Generic3.ID;
            int generic4ID = _Fields.Generic4.ID;

            if (!_Gen1Changed)
            {
                // short.Parse throws on an empty, non-numeric or out-of-range code. An empty
                // selection yields Count 0, so the current ID is kept.
                List<short> g1 =
                    (from r in dv.ToTable().AsEnumerable()
                        select short.Parse(r["Generic1Code"].ToString())).Distinct()
                    .ToList();
                if (g1.Count == 1)
                {
                    generic1ID = g1[0];
                }
            }

            if (!_Gen2Changed)
            {
                List<short> g2 =
                    (from r in dv.ToTable().AsEnumerable()
                        select short.Parse(r["Generic2Code"].ToString())).Distinct()
                    .ToList();
                if (g2.Count == 1)
                {
                    generic2ID = g2[0];
                }
            }

            if (!_Gen3Changed)
            {
                List<short> g3 =
                    (from r in dv.ToTable().AsEnumerable()
                        select short.Parse(r["Generic3Code"].ToString())).Distinct()
                    .ToList();
                if (g3.Count == 1)
                {
                    generic3ID = g3[0];
                }
            }

            if (!_Gen4Changed)
            {
                List<short> g4 =
                    (from r in dv.ToTable().AsEnumerable()
                        select short.Parse(r["Generic4Code"].ToString())).Distinct()
                    .ToList();
                if (g4.Count == 1)
                {
                    generic4ID = g4[0];
                }
            }

            // The handler is detached from the old object before it is replaced. The new object is
            // built before the handler is attached, so preloaded values cannot set changed flags.
            if (_Fields != null)
                _Fields.PropertyChanged -= _Fields_PropertyChanged;
            _Fields = new GenericFields((short) generic1ID,
                (short) generic2ID,
                (short) generic3ID,
                (short) generic4ID);
            _Fields.PropertyChanged += _Fields_PropertyChanged;
            // The grid binds to Fields by reference, so it has to be rebuilt to point at the new
            // object.
            BindPropertyGridForEditing();
        }

        /// <summary>
        /// Returns false without any database call when nothing has been marked changed through
        /// OnPropertyChanged.
        /// </summary>
        public override bool Save()
        {
            if (!DataChanged)
            {
                return false;
            }

            var parms = new List<object>();

            DataView dv = (DataView) _BindingSource.DataSource;
            DataTable dt = dv.ToTable();

            // The unboxing cast requires the ID column to hold Int32 values; any other type throws
            // InvalidCastException.
            List<int> ids =
                (from r in dt.AsEnumerable() select (int) r["ID"]).ToList();

            // All displayed segment IDs are packed into one XML string and passed as @IDs.
            string s = SharedUtils.CreateXmlIDString(ids, "Segments", "SegmentID");
            parms.Add("@IDs");
            parms.Add(s);

            // Parameters are alternating name/value pairs. A field's parameter is added only when
            // its flag is set, so the procedure receives only the fields the user actually edited.
            if (_Gen1Changed)
            {
                parms.Add("@Generic1");
                parms.Add(_Fields.Generic1.ID);
            }

            if (_Gen2Changed)
            {
                parms.Add("@Generic2");
                parms.Add(_Fields.Generic2.ID);
            }

            if (_Gen3Changed)
            {
                parms.Add("@Generic3");
                parms.Add(_Fields.Generic3.ID);
            }

            if (_Gen4Changed)
            {
                parms.Add("@Generic4");
                parms.Add(_Fields.Generic4.ID);
            }

            Save("dbo.ROAD_MultiEditUpdate_Generic", parms.ToArray());
            // Clearing the flags means the next preload re-derives values from the data and a
            // repeat Save does not resend them.
            _Gen1Changed = _Gen2Changed = _Gen3Changed = _Gen4Changed = false;
            return true;
        }

        /// <summary>
        /// Does nothing until PopulateSegmentsView stores a grid. Otherwise it reloads the labels,
        /// hides the raw code columns and puts each label on its display column's header.
        /// </summary>
        private void SetupSegmentsView()
        {
            if (_DataGridView == null)
            {
                return;
            }

            PopulateUserDefinedLabels();

            _DataGridView.Columns["Generic1Code"].Visible = false;
            _DataGridView.Columns["Generic2Code"].Visible = false;
            _DataGridView.Columns["Generic3Code"].Visible = false;
            _DataGridView.Columns["Generic4Code"].Visible = false;
            _DataGridView.Columns["Generic1"].HeaderText = _Generic1Label;
            _DataGridView.Columns["Generic2"].HeaderText = _Generic2Label;
            _DataGridView.Columns["Generic3"].HeaderText = _Generic3Label;
            _DataGridView.Columns["Generic4"].HeaderText = _Generic4Label;
        }

        /// <summary>
        /// Opens the lookup editor for the matching table and sets
        /// EnhancedLookupListBoxEditor.ItemsUpdated after each edit. An unknown name skips the
        /// editor, but the property grid is still rebuilt so the dropdowns re-read the lookup
        /// lists.
        /// </summary>
        private void ShowLookUp(string tableName)
        {
            ModulePermissions permissions =
                CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

            switch (tableName)
            {
                case "zlkROAD_InvGeneric1":
                    EnhancedLookupTableEditForm.EditLookup(
                        Lookups.Instance.ModuleType,
                        Lookups.Generic1Lookup, permissions);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkROAD_InvGeneric2":
                    EnhancedLookupTableEditForm.EditLookup(
                        Lookups.Instance.ModuleType,
                        Lookups.Generic2Lookup, permissions);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkROAD_InvGeneric3":
                    EnhancedLookupTableEditForm.EditLookup(
                        Lookups.Instance.ModuleType,
                        Lookups.Generic3Lookup, permissions);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkROAD_InvGeneric4":
                    EnhancedLookupTableEditForm.EditLookup(
                        Lookups.Instance.ModuleType, Lookups.Generic4Lookup,
                        permissions);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
            }

            BindPropertyGridForEditing();
        }

        public override void UnBindPropertyGridEvents()
        {
            base.UnBindPropertyGridEvents();
            // Removes the handler added in BindPropertyGridEvents.
            PropertyGrid.HyperLinkPropertyClicked -=
                _PropertyGrid_HyperLinkPropertyClicked;
        }

        /// <summary>
        /// The base OnPropertyChanged re-raises the event and sets DataChanged. Property names
        /// other than Generic1–4 are forwarded but set no field flag.
        /// </summary>
        private void _Fields_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            switch (e.PropertyName)
            {
                case "Generic1":
                    _Gen1Changed = true;
                    break;
                case "Generic2":
                    _Gen2Changed = true;
                    break;
                case "Generic3":
                    _Gen3Changed = true;
                    break;
                case "Generic4":
                    _Gen4Changed = true;
                    break;
            }
        }

        /// <summary>
        /// Item links run the rename prompt first while the label is still the default, and stop if
        /// the user declines the notice or the rename returns false. Label links rename directly,
        /// and their result is ignored because ChangeGenericLabel has already refreshed everything
        /// on success.
        /// </summary>
        private void _PropertyGrid_HyperLinkPropertyClicked(object sender,
            PropertyHyperLinkClickedEventArgs e)
        {
            switch (e.PropertyEnum.Property.Id)
            {
                case (int) PropertyIds.Generic1Items:
                    if (_Generic1Label.EqualsIgnoreCase(DEFAULT_LABEL))
                    {
                        if (
                            MessageBox.Show("You must first define the user-defined " +
                                            "field label.", "Edit User-Defined Lookup",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Information) !=
                            DialogResult.OK)
                        {
                            return;
                        }

                        if (!ChangeGenericLabel(PropertyIds.Generic1Label))
                        {
                            return;
                        }
                    }

                    ShowLookUp("zlkROAD_InvGeneric1");
                    break;
                case (int) PropertyIds.Generic2Items:
                    if (_Generic2Label.EqualsIgnoreCase(DEFAULT_LABEL))
                    {
                        if (
                            MessageBox.Show("You must first define the user-defined " +
                                            "field label.", "Edit User-Defined Lookup",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Information) !=
                            DialogResult.OK)
                        {
                            return;
                        }

                        if (!ChangeGenericLabel(PropertyIds.Generic2Label))
                        {
                            return;
                        }
                    }

                    ShowLookUp("zlkROAD_InvGeneric2");
                    break;
                case (int) PropertyIds.Generic3Items:
                    if (_Generic3Label.EqualsIgnoreCase(DEFAULT_LABEL))
                    {
                        if (
                            MessageBox.Show("You must first define the user-defined " +
                                            "field label.", "Edit User-Defined Lookup",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Information) !=
                            DialogResult.OK)
                        {
                            return;
                        }

                        if (!ChangeGenericLabel(PropertyIds.Generic3Label))
                        {
                            return;
                        }
                    }

                    ShowLookUp("zlkROAD_InvGeneric3");
                    break;
                case (int) PropertyIds.Generic4Items:
                    if (_Generic4Label.EqualsIgnoreCase(DEFAULT_LABEL))
                    {
                        if (
                            MessageBox.Show("You must first define the user-defined " +
                                            "field label.", "Edit User-Defined Lookup",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Information) !=
                            DialogResult.OK)
                        {
                            return;
                        }

                        if (!ChangeGenericLabel(PropertyIds.Generic4Label))
                        {
                            return;
                        }
                    }

                    ShowLookUp("zlkROAD_InvGeneric4");
                    break;
                case (int) PropertyIds.Generic1Label:
                    ChangeGenericLabel(PropertyIds.Generic1Label);
                    break;
                case (int) PropertyIds.Generic2Label:
                    ChangeGenericLabel(PropertyIds.Generic2Label);
                    break;
                case (int) PropertyIds.Generic3Label:
                    ChangeGenericLabel(PropertyIds.Generic3Label);
                    break;
                case (int) PropertyIds.Generic4Label:
                    ChangeGenericLabel(PropertyIds.Generic4Label);
                    break;
            }
        }
    }
}
