namespace VELVATEC.Roadsoft.Core.Reports
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using DALRINOR.Common.Extensions.PCL;
	using DALRINOR.Common.Utils;
	using System.Data;
	using System.Diagnostics;
	using System.Text;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DALRINOR.Common.WinForms;
    using DALRINOR.Common.PCL;
    using DALRINOR.Common.Extensions;
    using VELVATEC.Roadsoft.Shared;
    using VELVATEC.Roadsoft.Shared.Properties;

    public partial class ReportEngineExportCSVForm : RSLDCBaseForm
    {
        /// <summary>
        /// A list of column names that are currently checked - visible.
        /// </summary>
        private List<string> VisibleFieldList
        {
            get { return _FieldsCheckedListBox.CheckedItems.Cast<string>().ToList(); }
        }

        /// <summary>
        /// List of saved layouts for this report(name, visible fields)
        /// </summary>
        private Dictionary<string, List<string>> _LayoutList;

        /// <summary>
        /// Is this to export RALLANEX Sign data (no layouts)
        /// </summary>
        private bool _IsRALLANEX;

        /// <summary>
        /// Converts to use the basic report's DataTable and the ReportID to save the custom export name under.
        /// </summary>
        /// <param name="reportEngine"></param>
        /// <param name="reportID"></param>
        public ReportEngineExportCSVForm(ReportEngine reportEngine, string reportID)
            : this()
        {
            _IsRALLANEX = false;

            _Data = reportEngine.ReportDataTable;

            _ReportEngine = reportEngine;
            _ReportID = reportID;

            _SavedLayouts = new BindingList<string>
                {
                    "Default - ALL fields"
                };

            _LayoutsComboBox.DataSource = _SavedLayouts;

        }//ReportEngineExportCSVForm

        /// <summary>
        /// RALLANEX version that doesn't save layouts, just perform basic export
        /// </summary>
        /// <param name="data"></param>
        public ReportEngineExportCSVForm(DataTable data)
            : this()
        {
            _IsRALLANEX = true;
            _SaveLayoutButton.Enabled = false;
            Text = "Export to CSV";

            _Data = data;
            _ReportID = "";
        }//ReportEngineExportCSVForm

        /// <summary>
        /// Shared Common UI Init call.
        /// </summary>
        private ReportEngineExportCSVForm()
        {
            InitializeComponent();

            //Images
            _SaveButton.Image = Resources.disk;
            _SaveLayoutButton.Image = Core.Properties.Resources.database_save;
            _DeleteLayoutButton.Image = Resources.delete;

            _FormStateSettingsFile = Path.Combine(CoreUtils.LocalAppDataPath, "Core.Reports.ReportEngineExportCSVFormState.xml");
            _FormStateSettingsFileLegacy = Path.Combine(CoreUtils.LocalAppDataPath, "Core.Reports.ReportEngineExportCSVFormState.dat");

        }//ReportEngineExportCSVForm

        /// <summary>
        /// A DataGridView column was moved around.  Adjust the Included Columns list accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _DataGrid_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                if (HushHelper.IsKeyHushed(_DataGrid)) return; //ignore changes more or less initiated by the user.

                string col = e.Column.Name;
                int newIndex = e.Column.DisplayIndex;

                //find the column on the included columns list.
                int currIndex = -1;
                bool isVisible = e.Column.Visible;
                for(int i = 0; i < _FieldsCheckedListBox.Items.Count; i++)
                {
                    if(_FieldsCheckedListBox.Items[i].ToString() == col)
                    {
                        currIndex = i;
                        break;
                    }
                }

                if(currIndex == -1) return; //should always be there since add/removing the column to this list adds/removes the DataGridView column.

                using(new HushHelper(_FieldsCheckedListBox))
                {
                    _FieldsCheckedListBox.Items.RemoveAt(currIndex);
                    _FieldsCheckedListBox.Items.Insert(newIndex, col);
                    _FieldsCheckedListBox.SetItemChecked(newIndex, isVisible);
                }
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }//end _DataGrid_ColumnDisplayIndexChanged

        /// <summary>
        /// Delete the selected saved layout.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _DeleteLayoutButton_Click(object sender, EventArgs e)
        {
            try
            {
                string layout = _LayoutsComboBox.SelectedItem.ToSafeString();
                if(!_LayoutsComboBox.Visible || _LayoutsComboBox.SelectedIndex < 1 || layout.IsNullOrEmpty()) return;

                if(MessageBox.Show(this, "Delete the selected Export Layout?", "Delete Saved Layout",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.No)
                {
                    return;
                }

                _ReportEngine.UserExportLayoutDelete(_ReportID, layout);

                _LayoutsComboBox.SelectedIndex = 0;
                _LayoutList.Remove(layout);
                _SavedLayouts.Remove(layout);

                if(_LayoutsComboBox.Items.Count == 1)
                {
                    _LabelSavedLayouts.Visible = false;
                    _LayoutsComboBox.Visible = false;
                    _DeleteLayoutButton.Visible = false;
                }

            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }//_DeleteLayoutButton_Click

        /// <summary>
        /// Select / Deselect all fields.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _FieldCheckListBox_ContextMenu_Click(object sender, EventArgs e)
        {
            try
            {
                if(_FieldsCheckedListBox.Items.Count == 0) return;

                bool checkThem = (sender == _SelectAllMenuItem);

                for(int i = 0; i < _FieldsCheckedListBox.Items.Count; i++)
                {
                    _FieldsCheckedListBox.SetItemChecked(i, checkThem);
                }
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Turn on/off (visible/hidden) the individual DataGridViewColumn.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _FieldsCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if(HushHelper.IsKeyHushed(_FieldsCheckedListBox)) return;

            try
            {
                _DataGrid.Columns[_FieldsCheckedListBox.Items[e.Index].ToString()].Visible
                    = (e.NewValue == CheckState.Checked);
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Form window close, save form state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if(_FormState == null)
                {
                    // Recapture original layout when saving
                    _FormState = new DALRINOR.DockPanelSuite.FormState(this);
                }

                PortableUtils.SaveSettingsToXmlFile(_FormState, _FormStateSettingsFile);
            }
            catch(Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") (Saving Settings to File?): " + ex.ToString(),
                    nameof(ReportEngineExportCSVForm));
            }
        }//Form_FormClosing

        /// <summary>
        /// Form load - general UI setup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                //build the display type options
                _DelimiterComboBox.Items.Add("Comma-Delimited");
                _DelimiterComboBox.Items.Add("Tab-Delimited");
                _DelimiterComboBox.SelectedIndex = 0;

                // Load the saved settings file, migrating legacy files as needed.
                object formState = null;
                try
                {
                    // If the legacy file exists, migrate it to the new file and delete it.
                    if(File.Exists(_FormStateSettingsFileLegacy))
                    {
                        try
                        {
                            formState = PortableUtils.LoadSavedSettings(_FormStateSettingsFileLegacy);
                        }
                        catch(Exception) { }
                        if(formState != null)
                        {
                            PortableUtils.SaveSettingsToXmlFile(formState, _FormStateSettingsFile);
                        }

                        try
                        {
                            File.Delete(_FormStateSettingsFileLegacy);
                        }
                        catch(Exception ex)
                        {
                            Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") deleting legacy settings file: " + ex.ToString(), nameof(ReportEngineExportCSVForm));
                        }
                    }
                    else
                    {
                        // Load the settings file (if it exists) - must be here since this gets called multiple times
                        try
                        {
                            formState = PortableUtils.LoadSavedXmlSettings(_FormStateSettingsFile, typeof(DALRINOR.DockPanelSuite.FormState));
                        }
                        catch(Exception) { }
                    }
                }
                catch(Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading Saved Settings: " + ex.ToString(), nameof(ReportEngineExportCSVForm));
                }

                // Apply it when valid...
                if(formState != null)
                {
                    _FormState = formState as DALRINOR.DockPanelSuite.FormState;
                }
                if(_FormState == null)
                {
                    // Capture original layout when saving
                    _FormState = new DALRINOR.DockPanelSuite.FormState(this);
                }
                else
                {
                    // Apply original layout
                    _FormState.BindTo(this);
                    _FormState.Apply(null);
                }

                _ExportLabel.Text = string.Format("{0} rows to export", _Data.Rows.Count);
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
                _SaveButton.Enabled = false;
                _DelimiterComboBox.Enabled = false;
                _SaveLayoutButton.Visible = false;
                _DeleteLayoutButton.Visible = false;
                _LabelSavedLayouts.Visible = false;
                _LayoutsComboBox.Visible = false;
            }
        }//Form_Load

        /// <summary>
        /// Form is shown so hide everything and wait on data to load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                using(var load = new LongProcessRunnerForm(() =>
                    this.DoOnUIThread(() =>
                    {
                        using(new HushHelper(_DataGrid))
                        {
                            _DataGrid.DataSource = _Data;
                            LoadFieldsList();

                            if(!_IsRALLANEX)
                            {
                                LoadSavedLayouts();
                            }
                        }
                    }, false), "Loading report data..."))
                {
                    Cursor = Cursors.WaitCursor;
                    load.ShowDialog(this);
                    Cursor = Cursors.Default;
                }
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
                _SaveButton.Enabled = false;
                _DelimiterComboBox.Enabled = false;
                _SaveLayoutButton.Visible = false;
                _DeleteLayoutButton.Visible = false;
                _LabelSavedLayouts.Visible = false;
                _LayoutsComboBox.Visible = false;
            }
        }//Form_Shown

        /// <summary>
        /// Selection of an included column layout changes so change the column visibility and display order.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _LayoutsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _DeleteLayoutButton.Enabled = _LayoutsComboBox.SelectedIndex > 0;

                //ignore the selection changes made by code
                if(HushHelper.IsKeyHushed(_LayoutsComboBox)) return;

                if(_LayoutList == null) return;

                string layout = _LayoutsComboBox.SelectedItem.ToSafeString();
                if(!_LayoutList.ContainsKey(layout)) return;

                //a layout was selected, attempt to find the included column listing.
                List<string> includedColumns = _LayoutList[layout];

                //column order / misc
                using(new HushHelper(_DataGrid))
                {
                    LoadFieldsList(); //rebuilds the field list

                    for(int i = 0; i < _FieldsCheckedListBox.Items.Count; i++)
                    {
                        _DataGrid.Columns[_FieldsCheckedListBox.Items[i].ToString()].Visible = true;
                        _DataGrid.Columns[_FieldsCheckedListBox.Items[i].ToString()].DisplayIndex = i;
                        Trace.WriteLine($"{i}:{_FieldsCheckedListBox.Items[i].ToString()}", typeof(ReportEngineExportCSVForm).Name);
                    }
                }

                _CurrentLayoutName = string.Empty;

                if(_LayoutsComboBox.SelectedIndex > 0)
                {
                    for(int i = 0; i < _FieldsCheckedListBox.Items.Count; i++)
                    {
                        _FieldsCheckedListBox.SetItemChecked(i, includedColumns.Contains(_FieldsCheckedListBox.Items[i].ToString()));
                    }

                    int displayIndex = 0;
                    foreach(string colName in includedColumns)
                    {
                        try
                        {
                            _DataGrid.Columns[colName].DisplayIndex = displayIndex;
                            displayIndex++;
                        }
                        catch(Exception) { }
                    }
                    _CurrentLayoutName = layout;
                }

            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }//end _LayoutsComboBox_SelectedIndexChanged

        /// <summary>
        /// Export to CSV, prompt for a filename, validation of the Included columns list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                if(_FieldsCheckedListBox.CheckedItems.Count == 0)
                {
                    MessageBox.Show(this, "You must check at least one field to export.", "Export to File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string exportFile = _ReportID;
                using(var exportDialog = new SaveFileDialog())
                {
                    exportDialog.Filter = "CSV File|*.csv";
                    exportDialog.FileName = exportFile + ".csv";
                    exportDialog.Title = "Save file to CSV File:";
                    if(_DelimiterComboBox.SelectedIndex == 1)
                    {
                        exportDialog.Filter = "Text File|*.txt";
                        exportDialog.FileName = exportFile + ".txt";
                        exportDialog.Title = "Save file to Tab-Delimited Text File:";
                    }

                    if(exportDialog.ShowDialog(this) == DialogResult.Cancel) return;

                    exportFile = exportDialog.FileName;
                }

                SaveToFile(exportFile);

            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }//_SaveButton_Click

        /// <summary>
        /// Save the included columns/display indexes for the given report-id on the local device database.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SaveLayoutButton_Click(object sender, EventArgs e)
        {
            try
            {
                if(_FieldsCheckedListBox.CheckedItems.Count == 0)
                {
                    MessageBox.Show(this, "You must check at least one field to export.", "Save Column Layout",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string layout = _CurrentLayoutName;
                InputBoxValidatingHandler validateFunc = args =>
                {
                    if(string.IsNullOrEmpty(args.Text.Trim()))
                    {
                        args.Cancel = true;
                        args.Message = "Must specify a layout name.";
                        return;
                    }
                    if(args.Text.Trim().Length > 50)
                    {
                        args.Cancel = true;
                        args.Message = "Layout Name cannot be longer than 50 characters.";
                    }
                };
                if(InputBoxForm.Show("Specify Layout Name", "Please specify a name for the Layout.",
                        layout, validateFunc, out layout) == DialogResult.Cancel)
                {
                    return;
                }

                if(layout.Trim().IsNullOrEmpty())
                {
                    MessageBox.Show(this, "Layout Name cannot be empty.", "Save Export Layout",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bool overwrite = false;
                if(_LayoutList.ContainsKey(layout)) //overwrite?
                {
                    if(MessageBox.Show(this, "There is already a layout with that name for this report. Overwrite?",
                            "Overwrite Saved Layout?",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == DialogResult.No)
                    {
                        return;
                    }

                    overwrite = true;
                }

                //save it
                _ReportEngine.UserExportLayoutSave(_ReportID, layout, VisibleFieldList, overwrite);

                //add/select it in the lists
                //dupe retention of the 'default' ALL layout just in case.
                if(!_LayoutList.ContainsKey(layout.Trim()))
                {
                    _SavedLayouts.Add(layout.Trim());
                    _LayoutList.Add(layout.Trim(), VisibleFieldList);

                    using(new HushHelper(_LayoutsComboBox))
                    {
                        _LayoutsComboBox.SelectedIndex = _LayoutsComboBox.Items.Count - 1;
                    }
                }
                else
                {
                    _LayoutList[layout.Trim()] = VisibleFieldList;
                }

                _LabelSavedLayouts.Visible = true;
                _LayoutsComboBox.Visible = true;
                _DeleteLayoutButton.Visible = true;
                _CurrentLayoutName = layout.Trim();
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }//end _SaveLayoutButton_Click

        #region Helper Functions

        /// <summary>
        /// Clean up for the CSV format
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private string FixStringForCSVExport(string val)
        {
            //typographic EOLs and \ns and \rs mess up the Excel import.
            var typoEOL = Convert.ToChar(8232).ToString();
            var typoEOL2 = Convert.ToChar(8233).ToString();

            string retVal = val.Replace("\"", string.Empty)
                    .Replace(Environment.NewLine, " ")
                    .Replace("\n", string.Empty).Replace("\r", string.Empty)
                    .Replace(typoEOL, string.Empty).Replace(typoEOL2, string.Empty);

            //add ""'s around it if there is a , in the value since we are doing a .csv
            if(retVal.Contains(",")) retVal = "\"" + retVal + "\"";

            return retVal;
        }//FixStringForCSVExport

        /// <summary>
        /// Clean up for a tab-delimited file
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private string FixStringForTabExport(string val)
        {
            //typographic EOLs and \ns and \rs mess up the Excel import.
            var typoEOL = Convert.ToChar(8232).ToString();
            var typoEOL2 = Convert.ToChar(8233).ToString();

            return val
                .Replace("\t", string.Empty)
                .Replace(Environment.NewLine, " ")
                .Replace("\n", string.Empty).Replace("\r", string.Empty)
                .Replace(typoEOL, string.Empty).Replace(typoEOL2, string.Empty)
                .Trim();
        }//FixStringForTabExport

        /// <summary>
        /// Initializes the CheckedListBox with column names
        /// </summary>
        private void LoadFieldsList()
        {
            try
            {
                using(new HushHelper(_FieldsCheckedListBox))
                {
                    _FieldsCheckedListBox.Items.Clear();
                    foreach(DataColumn column in _Data.Columns)
                    {
                        _FieldsCheckedListBox.Items.Add(column.ColumnName, true);
                    }
                }
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }//LoadFieldsList

        /// <summary>
        /// Get the Saved (locally on device database) All included column listings for this reports' ID.
        /// </summary>
        private void LoadSavedLayouts()
        {
            _LayoutList = _ReportEngine.UserExportLayoutGetList(_ReportID);

            foreach(string layout in _LayoutList.Keys)
            {
                _SavedLayouts.Add(layout);
            }

            if(_LayoutList.Count > 0)
            {
                _LabelSavedLayouts.Visible = true;
                _LayoutsComboBox.Visible = true;
                _DeleteLayoutButton.Visible = true;
            }

            //ALL layout is not saved to the DB in case a new field is added.
            if(!_LayoutList.ContainsKey(_SavedLayouts[0]))
            {
                _LayoutList.Add(_SavedLayouts[0], VisibleFieldList);
            }
        }//LoadSavedLayouts

        /// <summary>
        /// Save the data to the file.
        /// </summary>
        /// <param name="exportFile"></param>
        private void SaveToFile(string exportFile)
        {
            var dunDidIt = false;

            string delimiter = ",";
            if(_DelimiterComboBox.SelectedIndex == 1) delimiter = "\t";

            var selectedItemCount = _FieldsCheckedListBox.CheckedItems.Count;
            var fieldNames = VisibleFieldList;//no cross-thread issues since this file body is on a thread
            using(var f = new LongProcessRunnerForm(() =>
            {
                var export = new StringBuilder();

                //write out the "column name" header line
                var toWrite = string.Empty;
                for(var i = 0; i < selectedItemCount; i++)
                {
                    if(!toWrite.IsNullOrEmpty()) toWrite += delimiter;

                    toWrite += delimiter == "\t"
                        ? FixStringForTabExport(fieldNames[i])
                        : fieldNames[i];
                }

                export.AppendLine(toWrite);

                foreach(DataRow dRow in _Data.Rows)
                {
                    toWrite = string.Empty;

                    for(var col = 0; col < selectedItemCount; col++)
                    {
                        var val = string.Empty;
                        if (_Data.Columns[fieldNames[col]].DataType == typeof(DateTime))
                        {
                            // Date fields are differently formatted in different places.
                            if(DateTime.TryParse(dRow[fieldNames[col]].ToSafeString(), out var dt))
                            {
                                val = dt.Date.ToString("yyyy-MM-dd");
                            }
                        }
                        else
                        {
                            val = dRow[fieldNames[col]].ToSafeString();
                        }

                        if(delimiter == ",")
                        {
                            val = FixStringForCSVExport(val);
                        }

                        if (delimiter == "\t")
                        {
                            val = FixStringForTabExport(val);
                        }

                        toWrite += val;
                        if(col < selectedItemCount - 1) toWrite += delimiter;
                    }

                    export.AppendLine(toWrite);
                }

                //write out the file
                File.WriteAllText(exportFile, export.ToString());
                dunDidIt = true;
            }, "Saving Data..."))
            {
                Cursor = Cursors.WaitCursor;
                f.ShowDialog(this);
                Cursor = Cursors.Default;

                if(dunDidIt) MessageBox.Show(this, "Data exported to: " + Environment.NewLine + exportFile, "Data Exported", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }//SaveToFile

        #endregion
    }//end class ReportEngineExportCSVForm
}//end namespace VELVATEC.Roadsoft.Core.Reports
