/*
 * Shows a modal dialog for choosing a saved Curve to load or delete, or naming a Curve to save.
 * The Load handler sets up the mode's controls and fetches the saved Curve list on a background
 * thread. The completion callback fills the visible control and enables OK. The OK handler
 * validates the choice, asks before an overwrite or delete, then closes with DialogResult.OK. The
 * caller then reads CurveID and CurveName, where a CurveID of -1 after a save means no existing
 * Curve had the typed name.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Road.Curve
{
    public partial class SavedCurveForm : Shared.RSLDCBaseForm
    {
        #region Enums

        /// <summary>
        /// Chooses the window title, the OK button text and whether the editable combo box (Save)
        /// or the pick-only list box (Load, Delete) is shown.
        /// </summary>
        public enum SavedCurveFormMode
        {
            Load,
            Save,
            Delete
        }

        #endregion

        #region Member Variables

        /// <summary>The database ID of the Curve</summary>
        private int _CurveID;

        /// <summary>The display Name of the Curve</summary>
        private string _CurveName;

        /// <summary>List of saved Curves</summary>
        private Dictionary<string, int> _CurveList;
        /// <summary>
        /// Kept from BeginInvoke until LoadSavedCurves_Finished, which needs the same delegate
        /// instance to call EndInvoke.
        /// </summary>
        private MethodInvoker _LoadSavedCurvesDelegate;

        private SavedCurveFormMode _Mode;

        /// <summary>
        /// Enforced only by the combo box KeyUp handler, so it applies to Save mode names.
        /// </summary>
        private const int MaxNameLength = 50;

        #endregion

        #region Public Properties

        /// <summary>The database ID of the Curve</summary>
        public int CurveID { get { return _CurveID; } }

        /// <summary>The display Name of the Curve</summary>
        public string CurveName { get { return _CurveName; } }

        /// <summary>The list of saved Curves</summary>
        public Dictionary<string, int> CurveList
        {
            get { return _CurveList; }
            // Only replaces the reference; LoadSavedCurves later assigns a fresh dictionary, so a
            // list set here before the form loads is overwritten.
            set
            {
                if (_CurveList != value)
                {
                    _CurveList = value;
                }
            }
        }

        #endregion


        /// <summary>
        /// Both public constructors chain here so the designer controls exist before any mode is
        /// stored.
        /// </summary>
        private SavedCurveForm()
        {
            InitializeComponent();
            _OKButton.Image = Shared.Properties.Resources.accept;
            _CancelButton.Image = Shared.Properties.Resources.cancel;
        }

        public SavedCurveForm(SavedCurveFormMode mode)
            : this()
        {
            _Mode = mode;
        }

        public SavedCurveForm(SavedCurveFormMode mode, int CurveID, string CurveName)
            : this()
        {
            _Mode = mode;
            _CurveID = CurveID;
        }

        /// <summary>
        /// The designer also sets this button's DialogResult and makes it the form's CancelButton,
        /// so Esc gives the same result.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void _CurveNameComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Truncates after each key release, e.g. a 51st typed character cuts the text back to
            // 50 and the caret is placed at the end so typing continues from there.
            if(_CurveNameComboBox.Text.Length > MaxNameLength)
            {
                _CurveNameComboBox.Text = _CurveNameComboBox.Text.Substring(0, MaxNameLength);
                _CurveNameComboBox.SelectionStart = MaxNameLength;
            }
        }

        private void SaveCurveForm_Load(object sender, EventArgs e)
        {

            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Load and Delete share the list box layout and differ only in button text and
                // title.
                if((_Mode == SavedCurveFormMode.Load) || (_Mode == SavedCurveFormMode.Delete))
                {
                    this.Text = "Save Curve:";
                    if (_Mode == SavedCurveFormMode.Load)
                    {
                        _OKButton.Text = "&Load";
                        this.Text = "Load Curve:";
                    }
                    else if (_Mode == SavedCurveFormMode.Delete)
                    {
                        _OKButton.Text = "&Delete";
                        this.Text = "Delete Saved Curve:";
                    }
                    _CurveNameComboBox.Visible = false;
                    _CurveNameListBox.Visible = true;
                    _ToolTips.SetToolTip(_CurveNameListBox, "Choose a previously-saved Curve from the list.");
                }
                else
                {
                    this.Text = "Save Curve:";
                    _OKButton.Text = "&Save";
                    _ToolTips.SetToolTip(_CurveNameComboBox, "Enter a name for this Curve, or choose a previously saved Curve to overwrite.");
                    // DropDown style lets the user type a new name as well as pick an existing
                    // one.
                    _CurveNameComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    _CurveNameComboBox.Visible = true;
                    _CurveNameListBox.Visible = false;
                }
                _LoadSavedCurvesDelegate = LoadSavedCurves;
                // OK waits for the list, so a typed name is matched against every saved Curve.
                _OKButton.Enabled = false;
                // Runs LoadSavedCurves on a worker thread; LoadSavedCurves_Finished is called on
                // that thread when it ends.
                _LoadSavedCurvesDelegate.BeginInvoke(LoadSavedCurves_Finished, null);
            }
            catch (Exception ex)
            {
                // If setup fails, all inputs are disabled so the dialog can only be cancelled.
                CommonUtils.DisplayException(ex, this);
                _CurveNameComboBox.Enabled = false;
                _CurveNameListBox.Enabled = false;
                _OKButton.Enabled = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            // The empty check uses the raw text, but the reserved-name check trims first, so "
            // Undefined " is rejected in any case.
            if (_Mode == SavedCurveFormMode.Save) //if in save mode
            {
                //if current text is empty or we have a reserved Name "undefined"
                if ((String.IsNullOrEmpty(_CurveNameComboBox.Text)))
                {
                    MessageBox.Show(this, "Curve Name is required.", 
                        "Save Curve", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (String.Equals(_CurveNameComboBox.Text.Trim(), "undefined", 
                    StringComparison.CurrentCultureIgnoreCase))
                {
                    MessageBox.Show(this, _CurveNameComboBox.Text.Trim() + 
                        " is a reserved name.", "Save Curve", MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);
                    return;
                }
                //set the curve ID to the existing Curve with the same name, if one exists,
                //otherwise a new Curve will be added
                if (_CurveList != null && _CurveList.ContainsKey(_CurveNameComboBox.Text))
                    _CurveID = _CurveList[_CurveNameComboBox.Text];
                else
                    _CurveID = -1;
                // The dictionary lookup above uses the untrimmed text with default case-sensitive
                // matching, so "Main" and "main " are different names and the latter saves as new.
                _CurveName = _CurveNameComboBox.Text;
            }
            else //Load or Delete mode
            {
                // With an empty or failed list nothing can be selected, so OK and double-click do
                // nothing.
                if (_CurveNameListBox.SelectedIndex == -1)
                    return; //no Curve selected, do nothing
                // Items are KeyValuePair entries shown by Key, so Text is the Curve name used to
                // look up its ID.
                _CurveName = _CurveNameListBox.Text;
                _CurveID = _CurveList[_CurveName];
                
            }

            if (_Mode == SavedCurveFormMode.Save) //if in save mode
            {
                // -1 was set above when no saved Curve matched the typed name, meaning a new
                // Curve.
                if (_CurveID != -1) //if CurveID == -1, there's no need to warn about overwriting an existing Curve
                {
                    //confirm that the user wants to overwrite an existing Curve
                    if (MessageBox.Show(this, "Overwrite existing Curve?", "Save Curve", 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        return;
                }
            }
            else if (_Mode == SavedCurveFormMode.Delete)
            {
                //confirm that the user wants to delete
                if (MessageBox.Show(this, "Delete saved Curve: [" + _CurveName + "]?", 
                    "Delete Curve", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    return;
            }
            // Reached only after validation and any confirmation; returning earlier keeps the
            // dialog open.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #region Privates

        private void LoadSavedCurves()
        {
            try
            {
                DataTable dt;
                dt =  OM.Curve.GetCurveList();
                // Built fresh on each load; if GetCurveList throws, _CurveList keeps its earlier
                // value, which is null unless the CurveList setter was used.
                _CurveList = new Dictionary<string, int>();

                foreach (DataRow row in dt.Rows)
                {
                    string key = row["Description"].ToSafeString();
                    // Unboxing requires the ID column to hold Int16 values exactly; the short then
                    // widens to the int dictionary value.
                    short value = (short)row["ID"];
                    // A duplicate Description makes Add throw; the catch below reports it and
                    // _CurveList keeps only the entries added before it.
                    _CurveList.Add(key, value);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown from here rather than rethrown, so EndInvoke in the callback
                // does not see them.
                this.DoOnUIThread(() =>
                                       CommonUtils.DisplayException(ex, this), false);
            }
        }

        private void LoadSavedCurves_Finished(IAsyncResult ar)
        {
            // Completes the asynchronous call; every call started with BeginInvoke needs a
            // matching EndInvoke.
            _LoadSavedCurvesDelegate.EndInvoke(ar);
            // This callback runs on the worker thread, so the control updates are passed to
            // DoOnUIThread.
            this.DoOnUIThread(() =>
            {
                try
                {
                    // OK is enabled even when loading failed, so Save still works with a new name.
                    _OKButton.Enabled = true;
                    // A null list leaves both controls empty; in Save mode every typed name then
                    // counts as new.
                    if (_CurveList == null) return;
                    if ((_Mode == SavedCurveFormMode.Load) || (_Mode == SavedCurveFormMode.Delete))
                    {
                        _CurveNameListBox.DisplayMember = "Key";
                            // Adding the whole pair keeps each ID with its name so the OK handler
                            // can look up the ID by the shown Key.
                            foreach(var pair in _CurveList) _CurveNameListBox.Items.Add(pair);
                    }
                    else
                    {
                        _CurveNameComboBox.DisplayMember = "Key";
                            foreach (var pair in _CurveList) _CurveNameComboBox.Items.Add(pair);
                    }
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            }, false);
            // Cleared after EndInvoke, so the delegate is not held once the load is done.
            _LoadSavedCurvesDelegate = null;
        }

#endregion
    }
}
