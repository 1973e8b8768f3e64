/*
 * Lets the user apply one set of sign field values to many signs at once. On load it fetches the
 * signs for the current session into a data table with an added IsSelected column, all ticked,
 * reads the MUTCD code list and a default MUTCD code, and builds a property grid whose rows start
 * disabled and are mostly bound to a shared SignCodeDefault object. The user enables the grid rows
 * to change and ticks the signs to touch. Update writes the ticked sign IDs into a session temp
 * table, then calls one stored procedure on that same connection with a parameter per field,
 * valued only for enabled rows. Afterwards the sign list is re-queried and merged back so it shows
 * the saved values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using System.Data.SqlClient;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Sign
{
    public partial class SignMultiEditForm : RSLDCBaseForm
    {
        /// <summary>
        /// Holds the values shown in the sign fields grid. Most grid rows are bound to its
        /// properties by name, so it must be created and loaded before PopulateSignGrid runs, and
        /// Save reads the edited values back from it.
        /// </summary>
        internal SignCodeDefault _SignCodeDefault;
        /// <summary>
        /// Filled from _Mutcds; used as the dropdown choices for the MUTCD Code row and to accept a
        /// typed code in the PropertyChanged handler.
        /// </summary>
        private List<string> _MutcdList; // store the list of MUTCD codes
        /// <summary>
        /// Full MUTCD objects loaded by PopulateMUTCDList; only their Code values are used
        /// afterwards.
        /// </summary>
        private List<MUTCD> _Mutcds; // list of MUTCD classes 
        /// <summary>
        /// Signs returned for the current session plus the added IsSelected column. The designer's
        /// checkbox column binds to IsSelected through its DataPropertyName, and SignID is the
        /// primary key used by Save and by the merge in UpdateDataTable.
        /// </summary>
        private DataTable _SelectionSignDataTable;

        /// <summary>
        /// The constructor only builds and styles controls; all database work waits for the Load
        /// event, so nothing is queried until the form is shown.
        /// </summary>
        public SignMultiEditForm()
        {
            // Creates the controls and wires the designer's event handlers, so it must run before
            // the images and styles below touch those controls.
            InitializeComponent();

            this._CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            this._UpdateButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

            this._SignFieldsSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            this._SignFieldsSmartPropertyGrid.SetTabStopOnUnits();
            this._SelectedSignsDataGridView.SetDataGridViewDefaults();


            // Order inside this handler matters: the MUTCD list and _SignCodeDefault must exist
            // before PopulateSignGrid binds rows to them, and the data table must be filled before
            // it becomes the grid's DataSource. Any exception is shown to the user and the form
            // stays open with whatever was built up to that point.
            this.Load += (sender, e) =>
            {
                try
                {
                    // Populate MUTCD code list
                    this.PopulateMUTCDList();
                    // Also adds and ticks IsSelected, which the checkbox column needs before the
                    // table is bound.
                    this.PopulateSelectionDataTable();

                    // These two handlers are attached here rather than in InitializeComponent, and
                    // Dispose removes them again.
                    this._SignFieldsSmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SignFieldsSmartPropertyGrid_InPlaceCtrlVisible);
                    this._SignFieldsSmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SignFieldsSmartPropertyGrid_PropertyButtonClicked);
                    this._SignCodeDefault = new SignCodeDefault();

                    // Returns the literal "Undefined" when the default procedure yields no row; a
                    // placeholder MUTCD is then used, so GetMUTCD is only asked for a code that
                    // came from the database.
                    string MUTCDcode = this.GetNewSignDefaultMUTCDcode();
                    var mutcd2 = new MUTCD("Undefined", "Undefined");
                    if (MUTCDcode != "Undefined")
                    {
                        mutcd2 = MUTCD.GetMUTCD(MUTCDcode);
                    }
                    this._SignCodeDefault.Load(mutcd2);

                    // Populate Sign information grid
                    this.PopulateSignGrid();
                    // Assigning the DataSource raises DataSourceChanged, which hides the ID
                    // columns and makes every column except the checkbox read-only.
                    _SelectedSignsDataGridView.DataSource = _SelectionSignDataTable;
                }
                catch (Exception ex)
                {
                    ex.DisplayException(this);
                }
            };
        }

        // Close the form
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // Closing does not save; any grid edits not sent with Update are discarded.
            this.Close();
        }

        // Set all checkbox values to TRUE
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes straight to the data table rows, so every sign is ticked, not only the
            // visible or highlighted ones.
            try
            {
                foreach (DataRow r in _SelectionSignDataTable.Rows)
                {
                    r["IsSelected"] = true;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        // Set selected checkboxes value to TRUE
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With FullRowSelect, highlighted rows are whole rows; the value goes through the
                // bound checkbox column into IsSelected, which is what Save reads.
                foreach (DataGridViewRow r in _SelectedSignsDataGridView.SelectedRows)
                {
                    r.Cells["selectedColumn"].Value = true;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        // When the in place control is visible, overwrite the default value set for the Button
        private void _SignFieldsSmartPropertyGrid_InPlaceCtrlVisible(Object sender, InPlaceCtrlVisibleEventArgs e)
        {
            // The two product rows get the "button" feel in PopulateSignGrid; this relabels their
            // in-place button each time it is shown.
            try
            {
                // Handle visual elements of controls
                if (e.InPlaceCtrl is PropInPlaceButton)
                {
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        // When a property button is clicked set the retro product
        private void _SignFieldsSmartPropertyGrid_PropertyButtonClicked(object sender, VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs e)
        {
            try
            {
                // Row IDs are the negative PropertyIDs values given when rows were appended, so
                // casting back identifies the row; rows appended with ID 0 match no case and are
                // ignored.
                switch ((PropertyIDs)(int)e.PropertyEnum.Property.Id)
                {
                    case PropertyIDs.LegendProduct:
                        // The picker opens on the current legend product; cancelling it, or
                        // pressing OK without a product, leaves every field unchanged.
                        using (RetroProductListForm retroproductlistform = new RetroProductListForm(_SignCodeDefault.LegendRetroProduct))
                        {
                            if (retroproductlistform.ShowDialog(this) == DialogResult.OK)
                            {
                                if (retroproductlistform.RetroProduct != null)
                                {
                                    // Set Default products
                                    _SignCodeDefault.LegendRetroProduct = retroproductlistform.RetroProduct;
                                    // The legend ASTM type follows the product only when the
                                    // product carries a positive type ID; otherwise the earlier
                                    // type stays.
                                    if (retroproductlistform.RetroProduct.RetroType.ID > 0)
                                        _SignCodeDefault.LegendRetroType = retroproductlistform.RetroProduct.RetroType;

                                    // Set lot number
                                    if (_SignCodeDefault.LegendLotNumber.Length == 0)
                                    {
                                        // An empty legend lot number is filled from the product
                                        // without asking, even if the product's lot is also empty.
                                        _SignCodeDefault.LegendLotNumber = retroproductlistform.RetroProduct.CurrentLotNumber;
                                    }
                                    else if (retroproductlistform.RetroProduct.CurrentLotNumber.Length > 0)
                                    {
                                        // A non-empty lot number is only replaced after a Yes, and
                                        // never by an empty product lot; for example current "A1"
                                        // with product lot "B2" prompts, while product lot ""
                                        // keeps "A1".
                                        if (MessageBox.Show("Set the Legend Lot Number to " + retroproductlistform.RetroProduct.CurrentLotNumber + "?", "Set Legend Lot Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                            _SignCodeDefault.LegendLotNumber = retroproductlistform.RetroProduct.CurrentLotNumber;
                                    }

                                    // Redraws the rows bound to _SignCodeDefault so the new type
                                    // and lot number appear.
                                    _SignFieldsSmartPropertyGrid.Refresh();

                                    // Disable child properties
                                    PropertyEnumerator catEnum = _SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.LegendProduct);
                                    // Rebuilds the product row and its child rows from the newly
                                    // assigned product; the row is looked up again afterwards so
                                    // the following calls act on the rebuilt row.
                                    _SignFieldsSmartPropertyGrid.RecreateProperty(catEnum);
                                    catEnum = _SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.LegendProduct);

                                    // Choosing a product enables its row, so Save includes the
                                    // legend product without the user switching it on by hand.
                                    _SignFieldsSmartPropertyGrid.SetManuallyDisabled(catEnum, true);
                                    _SignFieldsSmartPropertyGrid.EnableProperty(catEnum, true);
                                    // The rebuilt child rows are made read-only again, leaving the
                                    // picker as the only way to change the product.
                                    DisableSmartPropertyGridChildren(catEnum, _SignFieldsSmartPropertyGrid);
                                }
                            }
                        }
                        break;
                    case PropertyIDs.BackgroundProduct:
                        // Same steps as the legend case, applied to the background product, ASTM
                        // type and lot number.
                        using (RetroProductListForm retroproductlistform = new RetroProductListForm(_SignCodeDefault.BackgroundRetroProduct))
                        {
                            if (retroproductlistform.ShowDialog(this) == DialogResult.OK)
                            {
                                if (retroproductlistform.RetroProduct != null)
                                {
                                    // Set Default products
                                    _SignCodeDefault.BackgroundRetroProduct = retroproductlistform.RetroProduct;
                                    if (retroproductlistform.RetroProduct.RetroType.ID > 0)
                                        _SignCodeDefault.BackgroundRetroType = retroproductlistform.RetroProduct.RetroType;

                                    // Set lot number
                                    if (_SignCodeDefault.BackgroundLotNumber.Length == 0)
                                    {
                                        _SignCodeDefault.BackgroundLotNumber = retroproductlistform.RetroProduct.CurrentLotNumber;
                                    }
                                    else if (retroproductlistform.RetroProduct.CurrentLotNumber.Length > 0)
                                    {
                                        if (MessageBox.Show("Set the Background Lot Number to " + retroproductlistform.RetroProduct.CurrentLotNumber + "?", "Set Background Lot Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                            _SignCodeDefault.BackgroundLotNumber = retroproductlistform.RetroProduct.CurrentLotNumber;
                                    }

                                    _SignFieldsSmartPropertyGrid.Refresh();

                                    // Disable child properties
                                    PropertyEnumerator catEnum = _SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BackgroundProduct);
                                    _SignFieldsSmartPropertyGrid.RecreateProperty(catEnum);
                                    catEnum = _SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BackgroundProduct);

                                    _SignFieldsSmartPropertyGrid.SetManuallyDisabled(catEnum, true);
                                    _SignFieldsSmartPropertyGrid.EnableProperty(catEnum, true);
                                    DisableSmartPropertyGridChildren(catEnum, _SignFieldsSmartPropertyGrid);
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        // Update the MUTCD code when the MUTCD property changes
        private void _SignFieldsSmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                switch ((PropertyIDs)(int)e.PropertyEnum.Property.Id)
                {
                    case PropertyIDs.MUTCD:
                        // The value typed or picked for the MUTCD row is accepted only if it
                        // appears in _MutcdList.
                        string mutcdCode = (string)e.PropertyEnum.Property.Value.GetValue();
                        if (_MutcdList.Contains(mutcdCode))
                        {
                            var newMUTCD = MUTCD.GetMUTCD(mutcdCode);
                            // The row is reset to the code of the looked-up object and
                            // _SignCodeDefault takes that object; a value not in the list leaves
                            // _SignCodeDefault unchanged, so Save still sends the last accepted
                            // code.
                            e.PropertyEnum.Property.Value.SetValue(newMUTCD.Code);
                            _SignCodeDefault.MUTCDCode = newMUTCD;
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        // Disable Proprety Children when Parent is disabled
        private void _SignFieldsSmartPropertyGrid_PropertyEnabled(Object sender, VisualHint.SmartPropertyGrid.PropertyEnabledEventArgs e)
        {
            try
            {
                // Runs whenever a product row's enabled state changes, so its child rows are made
                // read-only again after the row is switched on or off.
                switch ((PropertyIDs)(int)e.PropertyEnum.Property.Id)
                {
                    case PropertyIDs.BackgroundProduct:
                    case PropertyIDs.LegendProduct:
                        DisableSmartPropertyGridChildren(e.PropertyEnum, _SignFieldsSmartPropertyGrid);
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        // Setup the sign table
        private void _SelectedSignsDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            // The event can fire while no columns exist yet; there is nothing to configure then.
            if (_SelectedSignsDataGridView.Columns.Count <= 0)
                return;
            try
            {
                // Make the ID columns red and hide them
                foreach (DataGridViewColumn item in _SelectedSignsDataGridView.Columns)
                {
                    // Key columns from the query are hidden by header text, compared
                    // case-insensitively; the red colour only shows if they are made visible
                    // again.
                    if (item.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase) || item.HeaderText.Equals("UID", StringComparison.OrdinalIgnoreCase) || item.HeaderText.Equals("SignID", StringComparison.OrdinalIgnoreCase))
                    {
                        item.DefaultCellStyle.ForeColor = Color.Red;
                        item.Visible = false;
                    }
                    // Only the checkbox column can be edited, so signs can be ticked here but
                    // their displayed data cannot be changed.
                    if (item.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                        item.ReadOnly = false;
                    else
                        item.ReadOnly = true;
                }

                // The grid-level ReadOnly must be false, otherwise the checkbox column could not
                // be edited despite its own setting.
                _SelectedSignsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                _SelectedSignsDataGridView.ReadOnly = false;

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SelectedSignsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Left clicks keep normal selection and checkbox behaviour; only a right click
                // opens the check menu.
                if (e.Button != MouseButtons.Right)
                    return;
                // Cursor.Position is in screen coordinates, which this Show overload takes, so the
                // menu opens at the pointer.
                this._CheckContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        // Set all checkbox values to FALSE
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears every row, including ones not highlighted; Save then reports that no sign
                // is selected unless some are ticked again.
                foreach (DataRow r in _SelectionSignDataTable.Rows)
                {
                    r["IsSelected"] = false;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        // Set selected checkboxes value to FALSE
        private void _UnCheckHighlightedSignsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Mirrors the highlighted check item, writing false through the bound checkbox
                // column.
                foreach (DataGridViewRow r in _SelectedSignsDataGridView.SelectedRows)
                {
                    r.Cells["selectedColumn"].Value = false;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        // update and save entries to the database
        private void _UpdateButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Save shows its own messages for no selected sign, no enabled field or a declined
                // confirmation; only exceptions such as database errors reach this handler.
                this.Save();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Choices offered in the Memo Update Action row; Save sends the chosen member's name as
        /// text, for example "Replace".
        /// </summary>
        public enum MemoActionType
        {
            Append,
            Insert,
            Replace
        }
        /// <summary>
        /// Bound by name to the Memo Update Action row. It starts at Append, the enum's zero value,
        /// and is sent only when the Memo row is enabled.
        /// </summary>
        public MemoActionType MemoAction { get; set; }

        // This function sets the sub-properties of a property read-only
        private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, VisualHint.SmartPropertyGrid.PropertyGrid grid)
        {
            // Walks every row below catEnum and marks each one read-only.
            PropertyEnumerator propEnum2 = catEnum.Children;
            // Keeps MoveNext inside this subtree, so the loop ends at the subtree's right bound
            // instead of running into sibling rows.
            propEnum2.RestrictedToThisLevelAndUnder = true;
            while (propEnum2 != propEnum2.RightBound)
            {
                propEnum2.SetPropertyReadOnly();
                propEnum2.MoveNext();
            }
        }

        // get the new sign default MUTCD code
        private string GetNewSignDefaultMUTCDcode()
        {
            var MUTCDcode = "Undefined";
            // Opens its own connection for one stored procedure call and closes it before
            // returning.
            using (SqlConnection cn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                cn.Open();
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "SIGN_GetCurrentNewSignDefault";

                    // SingleRow limits the read to the first row; only its MUTCD column is used.
                    using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        // With no row the code stays "Undefined", which the Load handler treats as
                        // having no default.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            MUTCDcode = reader["MUTCD"].ToString();
                        }
                        reader.Close();
                    }
                }
                cn.Close();
            }
            return MUTCDcode;
        }

        // Populate the data table for the selected signs
        private void PopulateSelectionDataTable()
        {
            // Rows come from the procedure for the current session ID, so the list is scoped to
            // this session.
            _SelectionSignDataTable = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SelectionMultiEdit_Sign", "@sessionID", CoreUtils.GlobalUserInfo.SessionID);
            // The added column starts empty in every row, so the loop below must run before Save
            // casts it to bool.
            _SelectionSignDataTable.Columns.Add("IsSelected", typeof(bool));

            // Set each row as checked as the default
            foreach (DataRow r in _SelectionSignDataTable.Rows)
            {
                r["IsSelected"] = true;
            }
            // SignID becomes the key that the Merge in UpdateDataTable uses to match refreshed
            // rows to existing ones.
            _SelectionSignDataTable.PrimaryKey = new DataColumn[] { _SelectionSignDataTable.Columns["SignID"] };

        }

        // Populate the MUTCD list from the database
        private void PopulateMUTCDList()
        {
            // Copies all MUTCD objects into a list; the code list below is projected from it and
            // replaces the empty list created first.
            _Mutcds = new List<MUTCD>(MUTCD.GetAllMUTCDs());
            _MutcdList = new List<String>();
            _MutcdList = _Mutcds.Select(num => num.Code).ToList();
        }

        // Populate the sign fields property grid
        private void PopulateSignGrid()
        {
            // Rebuilds the grid from scratch. Most rows follow one pattern: append, then
            // SetManuallyDisabled(true) and EnableProperty(false), so the row starts disabled
            // until the user enables it; Save reads that choice back with
            // GetManuallyDisabledVariable.
            _SignFieldsSmartPropertyGrid.Clear();

            // Sign Code
            var propertyEnum2 = _SignFieldsSmartPropertyGrid.AppendRootCategory((int)0, "Sign Code");
            // A managed property keeps its value inside the grid, not in _SignCodeDefault; its
            // dropdown lists _MutcdList, and PropertyChanged copies accepted codes into
            // _SignCodeDefault.
            var propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendManagedProperty(propertyEnum2, (int)PropertyIDs.MUTCD, "MUTCD Code", typeof(string), _SignCodeDefault.MUTCDCode.Code, string.Empty
                                                                                        , new PropertyValueDisplayedAsAttribute(_MutcdList));

            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            // The description row has ID 0 and no enable switch, so Save never sends it; it only
            // shows text from _SignCodeDefault.
            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnum2, (int)0, "MUTCD Description", _SignCodeDefault, "MUTCDDescription", string.Empty);

            // Sign Information
            propertyEnum2 = _SignFieldsSmartPropertyGrid.AppendRootCategory((int)0, "Sign Information");
            // Both date rows are managed properties starting at today's date; Save reads them from
            // the grid value rather than from _SignCodeDefault.
            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendManagedProperty(propertyEnum2, (int)PropertyIDs.SheetingInstallDate, "Sheeting Install Date", typeof(DateTime), DateTime.Today, string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendManagedProperty(propertyEnum2, (int)PropertyIDs.OriginalInstallDate, "Original Install Date", typeof(DateTime), DateTime.Today, string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            // From here rows are bound to _SignCodeDefault by property name, so edits land
            // directly on that object.
            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnum2, (int)PropertyIDs.InventoryNumber, "Inventory Number", _SignCodeDefault, "InventoryNumber", string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnum2, (int)PropertyIDs.TCONumber, "Traffic Control Order Number", _SignCodeDefault, "TCONumber", string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnum2, (int)PropertyIDs.Description, "User Description", _SignCodeDefault, "Description", string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnum2, (int)PropertyIDs.PayCode, "Pay Item Code", _SignCodeDefault, "PayCode", string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnum2, (int)PropertyIDs.SightDistance, "Sight Distance", _SignCodeDefault, "SightDistance", string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnum2, (int)PropertyIDs.DirectionFaces, "Direction Faces", _SignCodeDefault, "DirectionFaces", string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnum2, (int)PropertyIDs.BottomHeight, "Bottom Height", _SignCodeDefault, "BottomHeight", string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            // The dropdown comes from the shared substrate lookup list; Save sends the chosen
            // item's ID.
            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnum2, (int)PropertyIDs.SubstrateMaterial, "Substrate Material", _SignCodeDefault
                                                                                , "SubstrateMaterial", string.Empty, new PropertyValueDisplayedAsAttribute(false, Lookups.SubstrateMaterialLookup.ToArray()));
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            // Sheet Dimensions
            var propertyEnumerator2 = _SignFieldsSmartPropertyGrid.AppendSubCategory((PropertyEnumerator)propertyEnum2, (int)0, "Sheet Dimensions");
            // Height and its unit share one row: the unit is attached as a second value bound to
            // HeightUnit, and enabling the row sends both.
            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty((PropertyEnumerator)propertyEnumerator2, (int)PropertyIDs.Height, "Height", (object)_SignCodeDefault, "Height", string.Empty);
            propertyEnumerator1.Property.AddValue("unit", (object)_SignCodeDefault, "HeightUnit", (Attribute[])null);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty((PropertyEnumerator)propertyEnumerator2, (int)PropertyIDs.Width, "Width", (object)_SignCodeDefault, "Width", string.Empty);
            propertyEnumerator1.Property.AddValue("unit", (object)_SignCodeDefault, "WidthUnit", (Attribute[])null);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            // Background Material
            propertyEnumerator2 = _SignFieldsSmartPropertyGrid.AppendSubCategory((PropertyEnumerator)propertyEnum2, (int)0, "Background Material");
            // ASTM types come from the shared retro type lookup; Save sends the chosen type's ID.
            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty((PropertyEnumerator)propertyEnumerator2, (int)PropertyIDs.BackgroundRetroType, "ASTM Type", (object)_SignCodeDefault, "BackgroundRetroType", string.Empty, new PropertyValueDisplayedAsAttribute(false, Lookups.RetroTypeLookup.ToArray()));
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            // Retroproduct Button
            var propEnum3 = _SignFieldsSmartPropertyGrid.AppendProperty((PropertyEnumerator)propertyEnumerator2, (int)PropertyIDs.BackgroundProduct, "Backgrd Product", _SignCodeDefault, "BackgroundRetroProduct", string.Empty);
            // The product row shows a button instead of an editor; clicks go to
            // PropertyButtonClicked, which opens the product picker.
            propEnum3.Property.Feel = _SignFieldsSmartPropertyGrid.GetRegisteredFeel("button");
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propEnum3, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propEnum3, false);
            // The row is read-only and collapsed and its children are made read-only too, so the
            // product can only change through the picker.
            propEnum3.SetPropertyReadOnly();
            _SignFieldsSmartPropertyGrid.ExpandProperty(propEnum3, false);
            DisableSmartPropertyGridChildren(propEnum3, _SignFieldsSmartPropertyGrid);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnumerator2, (int)PropertyIDs.BackgroundLotNumber, "Lot Number", _SignCodeDefault, "BackgroundLotNumber", string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            // Legend Material
            propertyEnumerator2 = _SignFieldsSmartPropertyGrid.AppendSubCategory(propertyEnum2, 0, "Legend Material");
            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnumerator2, (int)PropertyIDs.LegendRetroType, "ASTM Type", _SignCodeDefault, "LegendRetroType", string.Empty, new PropertyValueDisplayedAsAttribute(false, Lookups.RetroTypeLookup.ToArray()));
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);


            // Retroproduct Button
            propEnum3 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnumerator2, (int)PropertyIDs.LegendProduct, "Legend Product", _SignCodeDefault, "LegendRetroProduct", string.Empty);
            propEnum3.Property.Feel = _SignFieldsSmartPropertyGrid.GetRegisteredFeel("button");
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propEnum3, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propEnum3, false);
            propEnum3.SetPropertyReadOnly();
            _SignFieldsSmartPropertyGrid.ExpandProperty(propEnum3, false);
            DisableSmartPropertyGridChildren(propEnum3, _SignFieldsSmartPropertyGrid);

            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnumerator2, (int)PropertyIDs.LegendLotNumber, "Lot Number", _SignCodeDefault, "LegendLotNumber", string.Empty);
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);

            // Memo
            propertyEnumerator2 = _SignFieldsSmartPropertyGrid.AppendSubCategory(propertyEnum2, 0, "Misc");

            // The memo row uses a multiline editor three lines tall.
            propertyEnumerator1 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnumerator2, (int)PropertyIDs.Memo, "Memo", _SignCodeDefault, "Memo", string.Empty);
            propertyEnumerator1.Property.Feel = _SignFieldsSmartPropertyGrid.GetRegisteredFeel("multilineedit");
            propertyEnumerator1.Property.Look = new PropertyMultilineEditLook();
            propertyEnumerator1.Property.HeightMultiplier = 3;
            _SignFieldsSmartPropertyGrid.SetManuallyDisabled(propertyEnumerator1, true);
            _SignFieldsSmartPropertyGrid.EnableProperty(propertyEnumerator1, false);
            // The memo action row sits under the Memo row and binds to this form's MemoAction
            // property; the string is its comment text. It has ID 0 and no enable switch of its
            // own.
            var propEnum4 = _SignFieldsSmartPropertyGrid.AppendProperty(propertyEnumerator1, 0, "Memo Update Action", this,
                                                                                "MemoAction", "Append: Memo will be added to the end of the existing memo.\r\n" +
                                                                                                "Insert: Memo will be added to the beginning of the existing memo.\r\n" +
                                                                                                "Replace: Memo will replace the existing memo.");
            // Expanded so the memo action row is visible under the memo.
            _SignFieldsSmartPropertyGrid.ExpandProperty(propertyEnumerator1, true);

            // Sizes the label column to the labels just added, then redraws.
            _SignFieldsSmartPropertyGrid.AdjustLabelColumn();
            _SignFieldsSmartPropertyGrid.Refresh();
        }

        // save entries
        private void Save()
        {
            SqlParameter qParameter;
            // Collects one line per enabled field for the confirmation message; if it stays empty,
            // no field was enabled.
            string updates = string.Empty;

            // One connection spans the whole save: a # temp table in SQL Server lives only in its
            // session, so it exists only while this connection is open and is visible to the
            // procedure called on it.
            using (SqlConnection cn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                cn.Open();

                // Create temp table
                string createTempTable = "Create Table #SelectedSigns (ID [int]) ";
                // Set when at least one row is ticked; if it stays false nothing was inserted and
                // the save stops.
                bool SelectionFound = false;

                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = createTempTable;
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();

                    // Add sign IDs of selected to the temp table
                    foreach (DataRow r in _SelectionSignDataTable.Rows)
                    {
                        // Each row holds a bool here because PopulateSelectionDataTable ticks
                        // every row when it adds the column.
                        if (((bool)r["IsSelected"]))
                        {
                            SelectionFound = true;
                            Int32 SignID = ((Int32)r["SignID"]);
                            cmd.CommandText = "INSERT INTO #SelectedSigns (ID) VALUES (@ID) ";
                            cmd.CommandType = CommandType.Text;
                            cmd.Parameters.Clear();
                            // One parameterised INSERT per ticked sign on the same command,
                            // clearing parameters each time so only @ID is present; three ticked
                            // signs mean three inserts.
                            cmd.Parameters.AddWithValue("@ID", SignID);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Removes @ID before the same command is reused for the stored procedure.
                    cmd.Parameters.Clear();

                    // Display a message if no sign is selected
                    if (!SelectionFound)
                    {
                        
                        // The connection is closed before the message and no procedure is called.
                        cn.Close();
                        MessageBox.Show(this, "Please select Sign(s) to Update.", "Select Sign",
                                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The command is reused for the procedure; each field parameter below is added
                    // whether or not its row is enabled, and a disabled one simply gets no value
                    // assigned.
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "dbo.SIGN_MultiEditSigns"; // call stored procedure

                    // The flag from GetManuallyDisabledVariable is taken as the row's enabled
                    // state; each block below reads it, creates the parameter, and fills the value
                    // and a summary line only when it is true.
                    bool mutcdchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.MUTCD).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@MUTCD", SqlDbType.VarChar, 25);
                    if (mutcdchecked)
                    {
                        updates += Environment.NewLine + "MUTCD = " + _SignCodeDefault.MUTCDCode.Code;
                        qParameter.Value = _SignCodeDefault.MUTCDCode.Code;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool invnumchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.InventoryNumber).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@UserInvNo", SqlDbType.VarChar, 50) ;
                    if (invnumchecked)
                    {
                        updates += Environment.NewLine + "Inventory Number = " + _SignCodeDefault.InventoryNumber;
                        qParameter.Value = _SignCodeDefault.InventoryNumber;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool tcenumchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.TCONumber).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@TCONumber", SqlDbType.VarChar, 50);
                    if (tcenumchecked)
                    {
                        updates += Environment.NewLine + "Traffic Control Order Number = " + _SignCodeDefault.TCONumber;
                        qParameter.Value = _SignCodeDefault.TCONumber;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool desightchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Description).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@sDesc", SqlDbType.VarChar, 50);
                    if (desightchecked)
                    {
                        updates += Environment.NewLine + "User Description = " + _SignCodeDefault.Description;
                        qParameter.Value = _SignCodeDefault.Description;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool paycodechecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.PayCode).Property.GetManuallyDisabledVariable();
                    // Pay code goes as an int; sight distance and bottom height below go as
                    // strings of length 20 and 15.
                    qParameter = new SqlParameter("@PayCode", SqlDbType.Int);
                    if (paycodechecked)
                    {
                        updates += Environment.NewLine + "Pay Code = " + _SignCodeDefault.PayCode;
                        qParameter.Value = _SignCodeDefault.PayCode;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool sightdistchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SightDistance).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@SightDist", SqlDbType.VarChar, 20);
                    if (sightdistchecked)
                    {
                        updates += Environment.NewLine + "Sight Distance = " + _SignCodeDefault.SightDistance;
                        qParameter.Value = _SignCodeDefault.SightDistance;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool dirfacechecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.DirectionFaces).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@DirFaces", SqlDbType.SmallInt);
                    if (dirfacechecked)
                    {
                        updates += Environment.NewLine + "Direction Faces = " + _SignCodeDefault.DirectionFaces;
                        qParameter.Value = _SignCodeDefault.DirectionFaces;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool bottomhtchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BottomHeight).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@BottomHt", SqlDbType.VarChar, 15);
                    if (bottomhtchecked)
                    {
                        updates += Environment.NewLine + "Bottom Height = " + _SignCodeDefault.BottomHeight;
                        qParameter.Value = _SignCodeDefault.BottomHeight;
                    }    
                    cmd.Parameters.Add(qParameter);

                    bool substratematchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SubstrateMaterial).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@SubstrMat", SqlDbType.SmallInt);
                    if (substratematchecked)
                    {
                        updates += Environment.NewLine + "Substrate Material = " + _SignCodeDefault.SubstrateMaterial.Description;
                        // Lookup fields send their ID while the summary shows their Description.
                        qParameter.Value = _SignCodeDefault.SubstrateMaterial.ID;
                    }
                    cmd.Parameters.Add(qParameter);

                    // One @SizeUnit parameter serves both height and width; it is added once,
                    // after both.
                    SqlParameter qUnitParameter = new SqlParameter("@SizeUnit", SqlDbType.SmallInt);

                    bool heightchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Height).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@Height", SqlDbType.SmallInt);
                    if (heightchecked)
                    {
                        updates += Environment.NewLine + "Sheet Height = " + _SignCodeDefault.Height;
                        updates += Environment.NewLine + "Height Unit = " + _SignCodeDefault.HeightUnit;
                        qParameter.Value = _SignCodeDefault.Height;
                        qUnitParameter.Value = _SignCodeDefault.HeightUnit;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool widthchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Width).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@Width", SqlDbType.SmallInt);
                    if (widthchecked)
                    {
                        updates += Environment.NewLine + "Sheet Width = " + _SignCodeDefault.Width;
                        updates += Environment.NewLine + "Width Unit = " + _SignCodeDefault.WidthUnit;
                        qParameter.Value = _SignCodeDefault.Width;
                        // Width is filled after height, so with both rows enabled @SizeUnit
                        // carries WidthUnit; with only height enabled it carries HeightUnit, and
                        // with neither it has no value.
                        qUnitParameter.Value = _SignCodeDefault.WidthUnit;
                    }
                    cmd.Parameters.Add(qParameter);

                    cmd.Parameters.Add(qUnitParameter);

                    bool backgrdretrochecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BackgroundRetroType).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@BackgrdRetroType", SqlDbType.SmallInt);
                    if (backgrdretrochecked)
                    {
                        updates += Environment.NewLine + "Background ASTM Type = " + _SignCodeDefault.BackgroundRetroType.Description;
                        qParameter.Value = _SignCodeDefault.BackgroundRetroType.ID;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool backgrdproductchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BackgroundProduct).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@BackgrdProduct", SqlDbType.SmallInt);
                    if (backgrdproductchecked)
                    {
                        updates += Environment.NewLine + "Background Product = " + _SignCodeDefault.BackgroundRetroProduct;
                        // The summary shows the product object as text, while the parameter
                        // carries its ID.
                        qParameter.Value = _SignCodeDefault.BackgroundRetroProduct.ID; 
                    }
                    cmd.Parameters.Add(qParameter);

                    bool backgrdlotnumchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BackgroundLotNumber).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@BackgrdLotNo", SqlDbType.VarChar, 25);
                    if (backgrdlotnumchecked)
                    {
                        updates += Environment.NewLine + "Background Lot Number = " + _SignCodeDefault.BackgroundLotNumber;
                        qParameter.Value = _SignCodeDefault.BackgroundLotNumber;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool legendretrochecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.LegendRetroType).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@LegendRetroType", SqlDbType.SmallInt);
                    if (legendretrochecked)
                    {
                        updates += Environment.NewLine + "Legend ASTM Type = " + _SignCodeDefault.LegendRetroType.Description;
                        qParameter.Value = _SignCodeDefault.LegendRetroType.ID;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool legendproductchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.LegendProduct).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@LegendProduct", SqlDbType.SmallInt);
                    if (legendproductchecked)
                    {
                        updates += Environment.NewLine + "Legend Product = " + _SignCodeDefault.LegendRetroProduct;
                        qParameter.Value = _SignCodeDefault.LegendRetroProduct.ID;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool legendlotnumchecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.LegendLotNumber).Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@LegendLotNo", SqlDbType.VarChar, 25);
                    if (legendlotnumchecked)
                    {
                        updates += Environment.NewLine + "Legend Lot Number = " + _SignCodeDefault.LegendLotNumber;
                        qParameter.Value = _SignCodeDefault.LegendLotNumber;
                    }
                    cmd.Parameters.Add(qParameter);

                    bool memochecked = (bool)_SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Memo).Property.GetManuallyDisabledVariable();
                    // The memo goes as Text and is summarised only by the word "Memo", not its
                    // content.
                    qParameter = new SqlParameter("@Memo", SqlDbType.Text);
                    if (memochecked)
                    {
                        updates += Environment.NewLine + "Memo";
                        qParameter.Value = _SignCodeDefault.Memo;
                    }
                    cmd.Parameters.Add(qParameter);
                    // @MemoAction is added only when the memo row is enabled, so otherwise the
                    // procedure receives no such parameter.
                    if (memochecked)
                    {
                        qParameter = new SqlParameter("@MemoAction", SqlDbType.Text);
                        qParameter.Value = MemoAction.ToString();
                        cmd.Parameters.Add(qParameter);
                    }

                    var prop = _SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SheetingInstallDate);
                    // The grid value is cast to DateTime even when the row is disabled; only
                    // enabled dates are sent and listed in short date format.
                    var sidt = (DateTime)prop.Property.Value.GetValue();
                    bool sheetingonchecked = (bool)prop.Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@SheetingInstallDate", SqlDbType.SmallDateTime);
                    if (sheetingonchecked)
                    {
                        updates += Environment.NewLine + "Sheeting Install Date = " + sidt.ToShortDateString();
                        qParameter.Value = sidt;
                    }
                    cmd.Parameters.Add(qParameter);

                    prop = _SignFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.OriginalInstallDate);
                    var oidt = (DateTime)prop.Property.Value.GetValue();
                    bool orignalonchecked = (bool)prop.Property.GetManuallyDisabledVariable();
                    qParameter = new SqlParameter("@OriginalInstallDate", SqlDbType.SmallDateTime);
                    if (orignalonchecked)
                    {
                        updates += Environment.NewLine + "Original Install Date = " + oidt.ToShortDateString();
                        qParameter.Value = oidt;
                    }
                    cmd.Parameters.Add(qParameter);

                    // Example: enabling only Pay Item Code with 5 makes updates a newline plus
                    // "Pay Code = 5", so the confirmation lists that single line before asking.
                    if (updates.Length > 0)
                    {
                        // Answering No closes the connection and returns before the procedure
                        // runs.
                        if (MessageBox.Show("Updates:" + updates + Environment.NewLine + Environment.NewLine + @"Apply changes to all selected items?", "Apply Updates",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                        {
                            cn.Close();
                            return; // the No button gets triggered
                        }
                    }
                    else //no sign fields chosen
                    {
                        // No field was enabled, so the procedure is not called even though signs
                        // were inserted into the temp table.
                        cn.Close();
                        MessageBox.Show(this, "Please choose at least one Sign Field to Update.", "Choose Sign Field",
                                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The procedure runs once with every field parameter; the sign IDs are not
                    // parameters and exist only in the #SelectedSigns table filled on this
                    // connection.
                    cmd.ExecuteNonQuery();
                }
                cn.Close();
                // Runs after the connection is closed and re-queries the selection so the grid
                // shows the saved values.
                UpdateDataTable();
                // Let the user know the sign was updated
                this._Tooltip.Show("Selected signs successfully edited.", this._UpdateButton, 2000);
            }
        }

        // update the data table for the selected signs
        private void UpdateDataTable()
        {
            // Same query as PopulateSelectionDataTable; the result has no IsSelected column.
            DataTable dt = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SelectionMultiEdit_Sign", "@sessionID", CoreUtils.GlobalUserInfo.SessionID);
            // Both tables need SignID as primary key so Merge matches rows by ID and updates them
            // in place rather than appending duplicates.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["SignID"] };
            // Merges into the table the grid is already bound to, so the DataSource is not
            // reassigned and DataSourceChanged does not fire again.
            _SelectionSignDataTable.Merge(dt);
        }

        // Code for Enums linked to Custom values in the Property Grid
        private enum PropertyIDs
        {
            /// <summary>
            /// Distinct negative IDs for rows that Save and the event handlers look up with
            /// FindProperty; categories and helper rows use 0 and match none of them. For example
            /// FindProperty(-10) returns the Height row.
            /// </summary>
            MUTCD = -1,
            InventoryNumber = -2,
            TCONumber = -3,
            Description = -4,
            PayCode = -5,
            SightDistance = -6,
            DirectionFaces = -7,
            BottomHeight = -8,
            SubstrateMaterial = -9,
            Height = -10,
            Width = -11,
            BackgroundRetroType = -12,
            BackgroundProduct = -13,
            BackgroundLotNumber = -14,
            LegendRetroType = -15,
            LegendProduct = -16,
            LegendLotNumber = -17,
            Memo = -18,
            SheetingInstallDate = -19,
            OriginalInstallDate = -20
        }

        // Remove events
        protected override void Dispose(bool disposing)
        {
            // Removes the two handlers attached in the Load event; removing with a new delegate
            // works because delegates compare equal by target and method.
            if (this._SignFieldsSmartPropertyGrid != null)
            {
                this._SignFieldsSmartPropertyGrid.InPlaceCtrlVisible -= new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SignFieldsSmartPropertyGrid_InPlaceCtrlVisible);
                this._SignFieldsSmartPropertyGrid.PropertyButtonClicked -= new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SignFieldsSmartPropertyGrid_PropertyButtonClicked);

            }

            // components owns the context menu strip and the tooltip, which InitializeComponent
            // created with it as their container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
