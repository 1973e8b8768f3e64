/*
 * Lets the user narrow an import by four categories (data types, legal systems, function classes
 * and jurisdictions) before it goes ahead. The caller passes in an ExportContents whose lists fill
 * four DataTables on Load. Each table gets an IsSelected column, starts fully ticked and is bound
 * to its grid. One shared context menu ticks or clears every row of whichever grid opened it.
 * Import reads the ticked rows back, requires at least one in each category, writes the selection
 * over the same ExportContents and closes with OK; Cancel closes without changing it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.DB;
using DALRINOR.Roadsoft.Shared.PCL;
using RoadsoftModuleTypeLegacy = DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleTypeLookup.RoadsoftModule;
using ICSharpCode.SharpZipLib.Zip;

namespace VELVATEC.Roadsoft.Core
{
    #region ImportRoadsoftDataForm - Public Class

    public partial class ImportRoadsoftDataForm : RSLDCBaseForm
    {
        #region Variable Declarations and Initilizations - Public and Private

        ViewManager _ViewManager;

        /// <summary>
        /// Backing table for the data type grid, rebuilt by PopulateDataType on Load and read back
        /// by ContinueImport, so ContinueImport needs Load to have run first.
        /// </summary>
        DataTable _DataTypeDT;
        /// <summary>
        /// Like the data type table, these three are filled on Load from the matching
        /// ExportContents dictionary. Each keeps the dictionary key in a Code column beside the
        /// display text, so the selected keys can be handed back unchanged.
        /// </summary>
        DataTable _JurisdictionDT;
        DataTable _FunctionClassDT;
        DataTable _LegalSystemDT;

        /// <summary>
        /// Serves as both input and output. Its lists fill the grids, and a successful Import
        /// replaces its four collections with the user's selection, so the caller reads the result
        /// from the object it passed in.
        /// </summary>
        ExportContents _ExportContents;
        #endregion

        #region Initialization - Constructors
        public ImportRoadsoftDataForm(ViewManager viewManager, ExportContents exportContents)
        {
            InitializeComponent();

            _CancelButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _ImportButton.Image = global::VELVATEC.Roadsoft.Core.Properties.Resources.ImportToDatabase_16x16;

            _ViewManager = viewManager;
            _ExportContents = exportContents;

            // Keeps the form within the screen's working area by cutting a height that does not
            // fit to 95% of the working height. For example, a 700-pixel working area gives 665.
            // The grids are docked to fill, so they shrink with the form.
            int screenHeight = System.Windows.Forms.Screen.GetWorkingArea(this).Height;
            if (this.Height > screenHeight)
            {
                this.Height = Convert.ToInt32(screenHeight * 0.95);
            }
        }
        

        #endregion


        #region Public Properties and Methods
        /// <summary>
        /// Reads and writes the object the grids are filled from and written back to. Replacing it
        /// before the form loads changes what is listed; replacing it afterwards changes only where
        /// Import writes.
        /// </summary>
        public ExportContents ExportContents
        {
            get { return this._ExportContents; }
            set 
            {
                if(this._ExportContents != value)
                {
                    this._ExportContents = value;
                }
            }
        }
        #endregion
        #region Event Handlers

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets a caller that used ShowDialog tell a cancel
            // apart from a completed selection.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void _ImportButton_Click(object sender, EventArgs e)
        {
            ContinueImport();
        }
        private void ExportRoadsoftDataForm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        private void ExportRoadsoftDataForm_Load(object sender, EventArgs e)
        {
            // Each Populate call builds its table anew from _ExportContents and binds it. The
            // tables are filled even when their panels are hidden below, because ContinueImport
            // still reads and checks all four.
            PopulateJurisdiction();
            PopulateLegalSystem();
            PopulateFunctionClass();
            PopulateDataType();

            // Outside Renteno only the data type grid is shown. The other three panels are hidden
            // and the layout shrinks their column and row to fit.
            if(!CoreDBUtils.CurrentFWVersionInfo.IsRenteno)
            {
                _LegalSystemTableLayoutPanel.Visible = false;
                _LegalSystemTableLayoutPanel.Enabled = false;

                _FunctionClassTableLayoutPanel.Visible = false;
                _FunctionClassTableLayoutPanel.Enabled = false;

                _JurisdictionTableLayoutPanel.Visible = false;
                _JurisdictionTableLayoutPanel.Enabled = false;

                this._TableLayoutPanelMain.ColumnStyles[1].SizeType = SizeType.AutoSize;
                this._TableLayoutPanelMain.RowStyles[1].SizeType = SizeType.AutoSize;

                // Spanning both columns lets the button row use the full width once the second
                // column has collapsed.
                this._TableLayoutPanelMain.SetColumnSpan(this._FlowLayoutPanelButtons, 2);
            } 
            // Runs in both layouts, so the button panel fills its cell, and its right-to-left flow
            // keeps the buttons at the right edge.
            _FlowLayoutPanelButtons.Dock = DockStyle.Fill;

        }
        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The single context menu is shared by all four grids, so GetDataGridView works out
            // which grid opened it. A grid whose DataSource is not a DataTable is left alone.
            DataGridView dgv = GetDataGridView(sender);
            if (dgv != null)
            {
                DataTable dt = dgv.DataSource as DataTable;
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Writing to the bound rows updates the check boxes through data binding;
                        // no grid cell is written directly.
                        dr["IsSelected"] = false;
                    }
                }
            }

        }

        /// <summary>
        /// Mirror of the clear-all handler: it ticks every row of the grid the menu was opened on,
        /// using the same lookup and DataTable checks.
        /// </summary>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridView dgv = GetDataGridView(sender);
            if (dgv != null)
            {
                DataTable dt = dgv.DataSource as DataTable;
                if(dt != null)
                {
                    foreach(DataRow dr in dt.Rows)
                    {
                        dr["IsSelected"] = true;
                    }
                }
            }
        }
        #endregion

        #region Public and Private Methods - Calculations and Other Actions
        /// <summary>
        /// Turns the ticked rows into the selection written back to _ExportContents. The checks run
        /// in a fixed order: data types, legal systems, function classes, then jurisdictions. The
        /// first empty category shows a message and returns without closing. Nothing is assigned
        /// until every check has passed, so an early return leaves _ExportContents as it was. Any
        /// exception inside is rethrown wrapped in a CoreException, which also skips the close.
        /// </summary>
        private void ContinueImport()
        {
            try
            {
                Dictionary<int, string> jurisdictions = new Dictionary<int, string>();
                List<ExportDataType> dataTypes = new List<ExportDataType>();
                Dictionary<short, string> legalSystems = new Dictionary<short, string>();
                Dictionary<short, string> functionClasses = new Dictionary<short, string>();



                // get selected Id's
                // data types
                List<string> entityMirrorTypes = new List<string>();
                // Rows for names outside DataTypeEnumDictionary are tagged EntityMirror and have
                // no enum value of their own. They are carried by their Data Type text instead,
                // which PopulateDataType set to the raw name.
                foreach (DataRow dr in _DataTypeDT.Rows)
                {
                    // This cast needs every IsSelected cell to hold a bool. The Populate methods
                    // set each one to true, and the context menu only writes true or false.
                    if ((bool)dr["IsSelected"])
                    {
                        if ((ExportDataType)dr["DataType"] != ExportDataType.EntityMirror)
                        {
                            ExportDataType dataType = (ExportDataType)dr["DataType"];
                            dataTypes.Add(dataType);
                        }
                        else // it's an entity
                        {
                            entityMirrorTypes.Add((String)dr["Data Type"]);
                        }
                    }
                }
                if (dataTypes.Count == 0 && entityMirrorTypes.Count == 0)
                {
                    MessageBox.Show("Please choose at least one Data Type to import.", "Choose Data Type");
                    return;
                }

                // legal systems
                foreach (DataRow dr in _LegalSystemDT.Rows)
                {
                    if ((bool)dr["IsSelected"])
                    {
                        // These casts (to short here and for function classes, to int for
                        // jurisdictions) unbox the values. They must match the column types
                        // declared in the Populate methods exactly, or they throw
                        // InvalidCastException.
                        short jurid = (short)dr["Code"];
                        string name = dr["Legal System"].ToString();

                        // The codes come from dictionary keys when the table is built, so they are
                        // unique and Add cannot collide.
                        legalSystems.Add(jurid, name);
                    }
                }

                if (legalSystems.Count == 0)
                {
                    MessageBox.Show("Please choose at least one Legal System to import.", "Choose Legal System");
                    return;
                }
                
                // function classes
                foreach (DataRow dr in _FunctionClassDT.Rows)
                {
                    if ((bool)dr["IsSelected"])
                    {
                        short leid = (short)dr["Code"];
                        string name = dr["Function Class"].ToString();

                        functionClasses.Add(leid, name);
                    }
                }

                if (functionClasses.Count == 0)
                {
                    MessageBox.Show("Please choose at least one Function Class to import.", "Choose Function Class");
                    return;
                }


                // jurisdictions
                int jurisdictionsSelected = 0;
                foreach (DataRow dr in _JurisdictionDT.Rows)
                {
                    if ((bool)dr["IsSelected"])
                    {
                        int jurid = (int)dr["Code"];
                        string name = dr["City or Township"].ToString();

                        // Export will return all jurisdictions but the ImportExportUtil.GetContentsFromCSV() method then calls SearchSpatially 
                        // if this form returns an empty dictionary. 
                        if (!jurisdictions.ContainsKey(jurid))
                        {
                            jurisdictions.Add(jurid, name);
                        }
                        // Counts ticked rows separately from the duplicate guard above, so the
                        // total can be compared with the row count below.
                        jurisdictionsSelected++;
                    }
                }
                if (jurisdictions.Count == 0)
                {
                    MessageBox.Show("Please choose at least one Jurisdiction to import.", "Choose Jurisdiction");
                    return;
                }
                // create empty dictionary if all jurisdictions were selected
                if (jurisdictionsSelected == _JurisdictionDT.Rows.Count)
                {
                    // For example, with five jurisdiction rows all ticked, the count is 5 of 5 and
                    // the list becomes an empty dictionary; with four ticked, those four are kept.
                    // A table with no rows has already returned above, so an empty dictionary here
                    // always means every row was ticked.
                    jurisdictions = new Dictionary<int, string>();
                }

                // set the values to export
                _ExportContents.DataTypes = dataTypes.Select(d => d.ToString()).Concat(entityMirrorTypes).ToList();
                // DataTypes, set just above, lists the ticked enum names in grid order followed by
                // the ticked entity mirror names in grid order. For example, enum rows A and B
                // plus mirror row M give A, B, M, wherever M sat in the grid.
                _ExportContents.Jurisdictions = jurisdictions;
                _ExportContents.LegalSystems = legalSystems;
                _ExportContents.FunctionClasses = functionClasses;
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception occurred while analyzing export file.", ex);
            }
            // Reached only when every check has passed and all four assignments succeeded.
            DialogResult = DialogResult.OK;
            this.Close();

        }
        /// <summary>
        /// Maps an ExportDataType to its module by reading the ModuleAttribute on the enum member
        /// through reflection. A member without the attribute maps to Unspecified. The module is
        /// then matched to RoadsoftModuleType.Modules by numeric ID, and First throws if no entry
        /// has that ID. A value that is not a single named member yields a null field from
        /// GetField, which GetCustomAttribute rejects with ArgumentNullException.
        /// </summary>
        public static RoadsoftModuleType GetModule(ExportDataType value)
        {
            var memberInfo = value.GetType().GetField(value.ToString());
            ModuleAttribute customAttribute = ((ModuleAttribute)System.Attribute.GetCustomAttribute(memberInfo, typeof(ModuleAttribute)));

            RoadsoftModuleTypeLegacy module = RoadsoftModuleTypeLegacy.Unspecified;
            if (customAttribute != null)
            {
                module = customAttribute.Module;
            }
            return RoadsoftModuleType.Modules.First(mo => mo.ID == (int)module);
        }
        /// <summary>
        /// Builds one row for each entry of ExportContents.DataTypes that the current user may see.
        /// Each name is resolved to a layer type and module, either through DataTypeEnumDictionary
        /// or, failing that, as a layer type name. Rows whose module is Unspecified are always
        /// kept; others are kept only when GlobalUserInfo grants some permission on that module.
        /// Every row starts ticked.
        /// </summary>
        private void PopulateDataType()
        {
            _DataTypeDT = new DataTable();

            _DataTypeDT.Columns.Add("IsSelected", typeof(bool));
            // Adding this column because technically custom pt and custom ln can be imported with the same name, so in this case you will need to see the display name underneath to keep them separate
            if (_ExportContents.DataTypes.Contains(DALRINOR.Roadsoft.Custom.OM.PCL.App.CustomPoint.DBContext.CustomPoint.RoadsoftLayerType.Name) ||
                _ExportContents.DataTypes.Contains(DALRINOR.Roadsoft.Custom.OM.PCL.App.CustomLine.DBContext.CustomLine.RoadsoftLayerType.Name))
            {
                _DataTypeDT.Columns.Add("DisplayName", typeof(string));
            }
            // There are two similarly named columns. DataType holds the enum as an int and is
            // hidden below; Data Type holds the text shown to the user, which is read back for
            // entity mirrors. The header checks tell them apart only by the space.
            _DataTypeDT.Columns.Add("DataType", typeof(int));
            _DataTypeDT.Columns.Add("Data Type", typeof(string));

            foreach (var dataType in _ExportContents.DataTypes)
            {
                // 3/5/19 - [RSLDC-2186] Implementing ModuleType for Export/Import so that where clause doesn't
                //        - have to include Unknown data types. This also checks for whether the user can see
                //        - that module.

                RoadsoftLayerType layerType;
                RoadsoftModuleType module;

                // Check if it is our of the actual data types
                if(ImportExportUtils.DataTypeEnumDictionary.ContainsKey(dataType))
                {
                    layerType = SharedUtils.GetRoadsoftLayerType(ImportExportUtils.DataTypeEnumDictionary[dataType]);
                    module = GetModule(ImportExportUtils.DataTypeEnumDictionary[dataType]);
                    // Another validation that probably isn't needed...
                    if (layerType != RoadsoftLayerType.Unknown && module == RoadsoftModuleType.Unspecified)
                    {
                        // When the enum member has no module attribute but its layer type is
                        // known, the module comes from the layer type instead, so the permission
                        // check still applies.
                        module = SharedUtils.GetModule(layerType);
                    }
                }
                else // it's a metadata type
                {
                    // A name outside the dictionary must exactly match the Name of some
                    // RoadsoftLayerType, or First throws InvalidOperationException.
                    layerType = RoadsoftLayerType.Modules.Where(mod => mod.Name == dataType).First();
                    module = SharedUtils.GetModule(layerType);
                }

                // check if module is unspecified or the user has any permission on the module
                if (module == RoadsoftModuleType.Unspecified || CoreUtils.GlobalUserInfo[module] != ModulePermissions.None)
                {
                    DataRow dr = _DataTypeDT.NewRow();
                    dr["IsSelected"] = true;
                    // Names outside the dictionary are stored as EntityMirror, which
                    // ContinueImport uses to send them back by name rather than by enum.
                    dr["DataType"] = ImportExportUtils.DataTypeEnumDictionary.ContainsKey(dataType) ? (int)ImportExportUtils.DataTypeEnumDictionary[dataType] : (int)ExportDataType.EntityMirror;
                    dr["Data Type"] = ImportExportUtils.DataTypeEnumDictionary.ContainsKey(dataType) ? ImportExportUtils.DataTypeEnumDictionary[dataType].GetDescription() : dataType;
                    //_DataTypeDT.Columns.Contains("DisplayName") Added just in case display name gets changed/removed from the list above for assurance.
                    if (_DataTypeDT.Columns.Contains("DisplayName"))
                    {
                        dr["DisplayName"] = layerType.Description;
                    }
                    _DataTypeDT.Rows.Add(dr);
                }
            }

            // Binding generates a column for each DataTable column. The loop then hides the int
            // column, makes the check box column editable, lets the text column fill the remaining
            // width and turns sorting off.
            _DataTypeDataGridView.DataSource = _DataTypeDT;
            foreach (DataGridViewColumn col in _DataTypeDataGridView.Columns)
            {
                if (col.HeaderText.Equals("DataType", StringComparison.OrdinalIgnoreCase))
                {
                    col.Visible = false;
                }
                if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = false;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                }
                if (col.HeaderText.Equals("Data Type", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = true;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            _DataTypeDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
        }

        /// <summary>
        /// Follows the same pattern as the jurisdiction and legal system tables: one ticked row per
        /// dictionary entry, with the key kept in a hidden Code column whose type (short here)
        /// matches the key so ContinueImport can unbox it.
        /// </summary>
        private void PopulateFunctionClass()
        {
            _FunctionClassDT = new DataTable();
            _FunctionClassDT.Columns.Add("IsSelected", typeof(bool));
            _FunctionClassDT.Columns.Add("Function Class", typeof(string));
            _FunctionClassDT.Columns.Add("Code", typeof(short));

            foreach (KeyValuePair<short, string> entry in _ExportContents.FunctionClasses)
            {
                DataRow dr = _FunctionClassDT.NewRow();
                dr["IsSelected"] = true;
                dr["Function Class"] = entry.Value;
                dr["Code"] = entry.Key;
                _FunctionClassDT.Rows.Add(dr);
            }

            _FunctionClassDataGridView.DataSource = _FunctionClassDT;
            foreach (DataGridViewColumn col in _FunctionClassDataGridView.Columns)
            {
                if (col.HeaderText.Equals("Code", StringComparison.OrdinalIgnoreCase))
                {
                    col.Visible = false;
                }
                if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = false;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                }
                if (col.HeaderText.Equals("Function Class", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = true;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            _FunctionClassDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _FunctionClassDataGridView.ReadOnly = false;
        }

        /// <summary>
        /// Code is an int here, unlike the short codes of the other two tables, to match the int
        /// keys of ExportContents.Jurisdictions.
        /// </summary>
        private void PopulateJurisdiction()
        {
            _JurisdictionDT = new DataTable();
            _JurisdictionDT.Columns.Add("IsSelected", typeof(bool));
            _JurisdictionDT.Columns.Add("City or Township", typeof(string));
            _JurisdictionDT.Columns.Add("Code", typeof(int));

            foreach (KeyValuePair<int, string> entry in _ExportContents.Jurisdictions)
            {
                DataRow dr = _JurisdictionDT.NewRow();
                dr["IsSelected"] = true;
                dr["City or Township"] = entry.Value;
                dr["Code"] = entry.Key;
                _JurisdictionDT.Rows.Add(dr);
            }

            _JurisdictionDataGridView.DataSource = _JurisdictionDT;
            foreach (DataGridViewColumn col in _JurisdictionDataGridView.Columns)
            {
                if (col.HeaderText.Equals("Code", StringComparison.OrdinalIgnoreCase))
                {
                    col.Visible = false;
                }
                if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = false;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                }
                if (col.HeaderText.Equals("City or Township", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = true;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            _JurisdictionDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _JurisdictionDataGridView.ReadOnly = false;
        }

        private void PopulateLegalSystem()
        {
            _LegalSystemDT = new DataTable();
            _LegalSystemDT.Columns.Add("IsSelected", typeof(bool));
            _LegalSystemDT.Columns.Add("Legal System", typeof(string));
            _LegalSystemDT.Columns.Add("Code", typeof(short));

            // An empty LegalSystems dictionary leaves this table empty, and ContinueImport then
            // refuses to import even when the panel is hidden. The same holds for the other two
            // dictionaries.
            foreach (KeyValuePair<short, string> entry in _ExportContents.LegalSystems)
            {
                DataRow dr = _LegalSystemDT.NewRow();
                dr["IsSelected"] = true;
                dr["Legal System"] = entry.Value;
                dr["Code"] = entry.Key;
                _LegalSystemDT.Rows.Add(dr);
            }

            _LegalSystemDataGridView.DataSource = _LegalSystemDT;
            foreach (DataGridViewColumn col in _LegalSystemDataGridView.Columns)
            {
                if (col.HeaderText.Equals("Code", StringComparison.OrdinalIgnoreCase))
                {
                    col.Visible = false;
                }
                if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = false;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                }
                if (col.HeaderText.Equals("Legal System", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = true;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            _LegalSystemDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
        }
        /// <summary>
        /// Finds which grid opened the shared context menu from the Name of the menu's
        /// SourceControl, so these strings must match the designer's Name values. Any other source
        /// gives null, which both menu handlers treat as nothing to do.
        /// </summary>
        private DataGridView GetDataGridView(object sender)
        {
            string name = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl.Name;
            switch (name)
            {
                case "_JurisdictionDataGridView":
                    return _JurisdictionDataGridView;
                case "_LegalSystemDataGridView":
                    return _LegalSystemDataGridView;
                case "_FunctionClassDataGridView":
                    return _FunctionClassDataGridView;
                case "_DataTypeDataGridView":
                    return _DataTypeDataGridView;

            }
            return null;
        }

        #endregion
    }
    #endregion

   
}
