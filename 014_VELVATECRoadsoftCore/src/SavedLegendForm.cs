using System;
using System.Collections.Generic;
using System.Windows.Forms;

using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core.Properties;
using DALRINOR.Common.Extensions;
using System.Diagnostics;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// This is a form for saving, loading and deleting Legends.
    /// </summary>
    public partial class SavedLegendForm : RSLDCBaseForm
    {
        #region Private Fields

        /// <summary>
        /// The type of layer the legend is for.
        /// </summary>
        private RoadsoftLayerType _LayerType;

        /// <summary>
        /// The ID of the legend in the database.
        /// </summary>
        private int _LegendID;

        /// <summary>
        /// The name of the legend.
        /// </summary>
        private string _LegendName;

        /// <summary>
        /// The delegate used for background loading of the list of legends.
        /// </summary>
        private MethodInvoker _LoadSavedLegendsDelegate;

        /// <summary>
        /// List of legends, keyed by legend name with a value for the ID of the legend.
        /// </summary>
        private Dictionary<string, int> _LegendList;

        /// <summary>
        /// The mode this form is operating in.
        /// </summary>
        private SavedLegendFormMode _Mode;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// The ID of the legend in the database.
        /// </summary>
        public int LegendID
        {
            [DebuggerStepThrough]
            get { return this._LegendID; }
        }

        /// <summary>
        /// The name of the legend.
        /// </summary>
        public string LegendName
        {
            [DebuggerStepThrough]
            get { return this._LegendName; }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Private constructor for Visual Studio designer.
        /// </summary>
        private SavedLegendForm()
            : base()
        {
            // Images are set after InitializeComponent because the buttons do not exist before it
            // runs.
            this.InitializeComponent();
            this._OKButton.Image = Shared.Properties.Resources.accept;
            this._CancelButton.Image = Shared.Properties.Resources.cancel;
        } // constructor

        /// <summary>
        /// Initializes the data to default values.
        /// </summary>
        /// <param name="layerType">The type of layer this legend is for.</param>
        /// <param name="mode">The mode of the form</param>
        public SavedLegendForm(RoadsoftLayerType layerType, SavedLegendFormMode mode)
            : this(layerType, mode, 0, string.Empty)
        { } // constructor

        /// <summary>
        /// Initializes the data to the specified values.
        /// </summary>
        /// <param name="layerType">The type of layer this legend is for.</param>
        /// <param name="mode">The mode of the form</param>
        /// <param name="legendID">The ID of the legend in the database.</param>
        /// <param name="legendName">The name of the legend.</param>
        public SavedLegendForm(RoadsoftLayerType layerType, SavedLegendFormMode mode, int legendID, string legendName)
            : this()
        {
            // A legendID of 0 is what the two-argument constructor passes for no existing legend.
            this._LegendID = legendID;
            this._LegendName = legendName;
            this._LayerType = layerType;
            this._Mode = mode;
        } // constructor
        #endregion

        #region Event Handlers

        #region Form

        /// <summary>
        /// Handles the user clicking the Cancel button.
        /// </summary>
        /// <param name="sender">Control that raised the event.</param>
        /// <param name="e">Additional event data.</param>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // The Cancel button also has DialogResult.Cancel set in the designer; it is set again
            // here before closing.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        } // method

        /// <summary>
        /// Handles the user load the form.
        /// </summary>
        /// <param name="sender">Control that raised the event.</param>
        /// <param name="e">Additional event data.</param>
        private void SaveLegendForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor covers only this synchronous setup, not the background list
                // load.
                Cursor.Current = Cursors.WaitCursor;

                switch (this._Mode)
                {
                    // Load and Delete share the list box layout. Only the button caption and title
                    // differ, and the inner switch sets them.
                    case SavedLegendFormMode.Load:
                    case SavedLegendFormMode.Delete:
                        this.Text = "Save Legend:";

                        switch (_Mode)
                        {
                            case SavedLegendFormMode.Load:
                                _OKButton.Text = "&Load";
                                this.Text = "Load Legend:";
                                break;

                            case SavedLegendFormMode.Delete:
                                _OKButton.Text = "&Delete";
                                this.Text = "Delete Saved Legend:";
                                break;
                        } // switch

                        // Only one of the two name controls is visible. _OKButton_Click reads the
                        // combo box in Save mode and the list box otherwise.
                        _LegendNameComboBox.Visible = false;
                        _LegendNameListBox.Visible = true;

                        _ToolTips.SetToolTip(_LegendNameListBox, "Choose a previously-saved legend from the list.");

                        break;
                    default:
                    // Any mode value that is not Load or Delete is shown as Save. _OKButton_Click,
                    // however, treats only Save as the typed-name path.
                    case SavedLegendFormMode.Save:
                        this.Text = "Save Legend:";

                        _OKButton.Text = "&Save";

                        _ToolTips.SetToolTip(_LegendNameComboBox, "Enter a name for this legend, or choose a previously saved legend to overwrite.");

                        // DropDown style lets the user type a new name as well as pick an existing
                        // one.
                        this._LegendNameComboBox.DropDownStyle = ComboBoxStyle.DropDown;

                        _LegendNameComboBox.Visible = true;
                        _LegendNameListBox.Visible = false;
                        break;
                } // switch
                // load list for user on a background thread
                this._LoadSavedLegendsDelegate = this.LoadSavedLegends;
                // The delegate is kept in a field because LoadSavedLegends_Finished needs the same
                // instance to call EndInvoke. The dialog is shown before the list arrives, so the
                // name controls start empty.
                this._LoadSavedLegendsDelegate.BeginInvoke(LoadSavedLegends_Finished, null);
            }
            catch (Exception ex)
            {
                // The OK button is disabled so that a form whose setup failed cannot return a
                // result.
                CommonUtils.DisplayException(ex, this);
                this._OKButton.Enabled = false;
            } // catch
            finally
            {
                Cursor.Current = Cursors.Default;
            } // finally
        } // method

        #endregion Form

        #region Control

        /// <summary>
        /// Handles the user clicking the OK button.
        /// </summary>
        /// <param name="sender">Control that raised the event.</param>
        /// <param name="e">Additional event data.</param>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            // Saving needs a typed name; Load and Delete need a selected list entry.
            if (this._Mode == SavedLegendFormMode.Save)
            {
                if (String.IsNullOrEmpty(this._LegendNameComboBox.Text))
                {
                    MessageBox.Show(this, "Legend Name is required.", "Save Legend", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                } // if

                // The load runs in the background, so the list can still be null when OK is
                // pressed. In that case a name that matches a saved legend is treated as new (ID
                // 0), and no overwrite prompt is shown.
                if (this._LegendList != null && this._LegendList.ContainsKey(this._LegendNameComboBox.Text) == true)
                {
                    this._LegendID = this._LegendList[this._LegendNameComboBox.Text];
                } // if
                else
                {
                    this._LegendID = 0;
                } // else

                this._LegendName = this._LegendNameComboBox.Text;
            } // if
            else
            {
                // A double-click on an empty area of the list, or OK with nothing selected, does
                // nothing and leaves the form open.
                if (this._LegendNameListBox.SelectedIndex == -1)
                {
                    return;
                } // if

                this._LegendName = this._LegendNameListBox.Text;
                // A selected item means the list was filled from a non-null _LegendList, so this
                // lookup finds the key; the list box is only filled in LoadSavedLegends_Finished.
                this._LegendID = this._LegendList[this._LegendName];
            } // else

            // check to see if the user is overwriting an existing legend
            if (this._Mode == SavedLegendFormMode.Save && this._LegendID != 0)
            {
                if (MessageBox.Show(this, "Overwrite existing legend?", "Save Legend", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                } // if
            } // if
            else if (this._Mode == SavedLegendFormMode.Delete)
            {
                if (MessageBox.Show(this, "Delete saved legend: [" + this._LegendName + "]?", "Delete Legend", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                } // if
            } // else if

            // Callers read LegendID and LegendName only after an OK result. In Save mode the ID is
            // 0 for a new legend.
            this.DialogResult = DialogResult.OK;
            this.Close();
        } // method

        #endregion Control

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Loads the list of saved legends.
        /// </summary>
        private void LoadSavedLegends()
        {
            try
            {
                this._LegendList = RSLegendManager.ListSavedLegends(this._LayerType);
            } // try
            catch (Exception ex)
            {
                // This runs on the worker thread, so the error dialog has to be marshalled to the
                // UI thread. When it fails, _LegendList stays null, and LoadSavedLegends_Finished
                // then adds nothing.
                this.DoOnUIThread(() =>
                {
                    CommonUtils.DisplayException(ex, this);
                }, false); // this.DoOnUIThread
            } // catch
        } // method

        /// <summary>
        /// Called when LoadSavedLegends finishes its execution.
        /// </summary>
        /// <param name="ar">Results from LoadSavedLegends.</param>
        private void LoadSavedLegends_Finished(IAsyncResult ar)
        {
            // close the method call
            _LoadSavedLegendsDelegate.EndInvoke(ar);

            this.DoOnUIThread(() =>
            {
                try
                {
                    if (this._LegendList == null)
                    {
                        return;
                    } // if

                    switch (this._Mode)
                    {
                        case SavedLegendFormMode.Load:
                        case SavedLegendFormMode.Delete:
                            // The items are KeyValuePair entries, so "Key" shows the legend name.
                            // The list box Text is then that name, and OK uses it to look up the
                            // ID.
                            this._LegendNameListBox.DisplayMember = "Key";
                            foreach (KeyValuePair<string, int> kvp in this._LegendList)
                            {
                                this._LegendNameListBox.Items.Add(kvp);
                            } // foreach
                            break;
                        default:
                        case SavedLegendFormMode.Save:
                            // In Save mode the combo box holds the same pairs. Picking one sets
                            // its Text to the name, and OK matches that name against _LegendList
                            // to get the ID to overwrite.
                            this._LegendNameComboBox.DisplayMember = "Key";
                            foreach (KeyValuePair<string, int> kvp in this._LegendList)
                            {
                                this._LegendNameComboBox.Items.Add(kvp);
                            } // foreach

                            break;
                    } // switch
                } // try
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                } // catch
            }, true); // this.DoOnUIThread

            // This runs after the UI-thread callback above has been queued or run, so the field is
            // cleared only once EndInvoke has been called.
            this._LoadSavedLegendsDelegate = null;
        } // method

        #endregion Private Methods

        #region Nested Types

        /// <summary>
        /// The modes this form can operate in.
        /// </summary>
        public enum SavedLegendFormMode : int
        {
            /// <summary>
            /// Choose a saved legend to load.
            /// </summary>
            Load = 0,

            /// <summary>
            /// Enter a name to save the legend under.
            /// </summary>
            Save = 1,

            /// <summary>
            /// Choose a saved legend to delete.
            /// </summary>
            Delete = 2,
        } // enum

        #endregion Nested Types
    } // class
} // namespace
