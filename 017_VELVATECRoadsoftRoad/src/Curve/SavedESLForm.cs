/*
 * A modal dialog that either picks a saved ESL analysis to load or delete, or takes a name to save
 * one under, and hands the chosen name and ID back to the caller. The constructor fixes the mode.
 * On load the form shapes its controls for that mode and fetches the saved name-to-ID map on a
 * thread-pool thread. A completion callback then marshals back to the UI thread to enable OK and
 * fill the list. OK resolves the name and ID against that map, asks for confirmation where needed,
 * and closes with DialogResult.OK so the caller can read ID and Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Road.Curve
{
    ///-----------------------------------------------------------------------------
    /// Project	 : Roadsoft
    /// Class	 : Road.Curve.SavedESLForm
    /// 
    /// <summary>
    /// Prompts for a name to save an ESL under. Also allows loading or deleting. 
    /// </summary>
    /// <remarks>
    ///   Set the ESLForm's type using the mode constructor argument before calling ShowDialog().
    ///   If the form is an Open form, then it is up to the caller to retrieve the 
    ///   ESL and display it.
    /// </remarks>
    ///-----------------------------------------------------------------------------
    public class SavedESLForm : RSLDCBaseForm
    {
        public enum SavedFormMode
        {
            Load,
            Save,
            Delete
        }

        /// <summary>
        /// -1 means no existing saved analysis; a Save that keeps -1 is a new entry rather than an
        /// overwrite.
        /// </summary>
        int _ID = -1;
        string _Name = String.Empty;
        /// <summary>
        /// Name-to-ID map, written by the background load and read on the UI thread only after the
        /// completion callback has run.
        /// </summary>
        Dictionary<string, int> _List;
        MethodInvoker _LoadSavedESLDelegate;

        public int ID
        {
            [DebuggerStepThrough]
            get { return _ID; }
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return _Name; }
        }

        public Dictionary<string, int> List
        {
            [DebuggerStepThrough]
            get { return _List; }
            // A list assigned here is replaced by the background load whenever that load reaches
            // its new-dictionary step.
            set
            {
                if (_List != value)
                    _List = value;
            }
        }

        private SavedFormMode _Mode = SavedFormMode.Save;

        #region Constructors
        /// <summary>
        /// Shared by both public constructors; the button images are set after InitializeComponent
        /// because the buttons do not exist before it runs.
        /// </summary>
        private SavedESLForm()
            : base()
        {
            InitializeComponent();
            _OKButton.Image = Resources.accept;
            _CancelButton.Image = Resources.cancel;
        }

        public SavedESLForm(SavedESLForm.SavedFormMode mode)
            : this()
        {
            _Mode = mode;
        }

        /// <summary>
        /// ID only presets the result: Save replaces it from the typed name and Load/Delete replace
        /// it from the selected item.
        /// </summary>
        public SavedESLForm(SavedESLForm.SavedFormMode mode, int ID, string Name)
            : this()
        {
            _Mode = mode;
            _ID = ID;
        }
        #endregion

        #region Event handlers
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void SaveESLForm_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                //Configure UI for provided mode.
                if ((_Mode == SavedFormMode.Load) || (_Mode == SavedFormMode.Delete))
                {
                    Text = "Save ESL Analysis:";                    

                    if (_Mode == SavedFormMode.Load)
                    {
                        this._OKButton.Text = "&Load";
                        Text = "Load Analysis:";
                    }
                    else if (_Mode == SavedFormMode.Delete)
                    {
                        this._OKButton.Text = "&Delete";
                        Text = "Delete Saved Analysis:";
                    }
                    // Load and Delete may only pick existing names, so they use the list box; Save
                    // uses the editable combo so a new name can be typed.
                    _NameComboBox.Visible = false;
                    _NameListBox.Visible = true;                    
                    _ToolTips.SetToolTip(_NameListBox, "Choose a previously-saved Analysis from the list.");
                }
                else
                {
                    Text = "Save Analysis:";
                    _OKButton.Text = "&Save";
                    _ToolTips.SetToolTip(_NameComboBox, "Enter a name for this Analysis, or choose a previously saved name to overwrite.");
                    _NameComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    _NameComboBox.Visible = true;
                    _NameListBox.Visible = false;                    
                }

                _LoadSavedESLDelegate = new MethodInvoker(LoadSavedESL);
                // OK waits for the list, so a typed name is matched against every saved analysis.
                _OKButton.Enabled = false;
                // Runs LoadSavedESL on a thread-pool thread and calls LoadSavedESL_Finished there
                // when it returns.
                _LoadSavedESLDelegate.BeginInvoke(LoadSavedESL_Finished, null);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                // If setup throws before the load starts, no callback will re-enable OK, so only
                // Cancel can close the form.
                _OKButton.Enabled = false;
            }
            finally
            {
                // Restored at once; the cursor does not track the background load.
                Cursor.Current = Cursors.Default;
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            if (_Mode == SavedFormMode.Save)
            {
                if (String.IsNullOrEmpty(_NameComboBox.Text) == true)
                {
                    MessageBox.Show(this, "Analysis Name is required.", "Save Analysis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Trimmed and case-insensitive, so " Undefined " is rejected as well.
                if (string.Equals(_NameComboBox.Text.Trim(), "undefined", StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    MessageBox.Show(this, _NameComboBox.Text.Trim() + " is a reserved name.", "Save Analysis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;

                }
                // The lookup uses the untrimmed text with the dictionary's case-sensitive default
                // comparer. If "Main" is saved, typing "main" or "Main " yields _ID -1 and saves
                // as a new entry.
                if (_List != null && _List.ContainsKey(_NameComboBox.Text) == true)
                {
                    _ID = _List[_NameComboBox.Text];
                }
                else
                {
                    _ID = -1;
                }

                _Name = _NameComboBox.Text;
            }
            else
            {
                //Field level SavedFormMode.Load/.Delete validation.
                if (_NameListBox.SelectedIndex == -1)
                    return;

                // With DisplayMember set to Key, Text is the selected pair's name, which is then
                // mapped back to its ID.
                _Name = _NameListBox.Text;
                _ID = (int)_List[_Name];
            }

            //Mode specfic user prompting.
            if (_Mode == SavedFormMode.Save)
            {
                // An overwrite prompt appears only when the typed name matched a saved entry; Load
                // closes without any prompt.
                if (_ID != -1)
                {
                    if (MessageBox.Show(this, "Overwrite existing Analysis?", "Save Analysis", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
            }
            else if (_Mode == SavedFormMode.Delete)
            {
                if (MessageBox.Show(this, "Delete saved Analysis: [" + _Name + "]?", "Delete Analysis", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion 

        #region BG_Threads
        /// <summary>
        /// Calls proc ROAD_ESL_GetAnalyses which returns a list of analyses. 
        /// </summary>
        private void LoadSavedESL()
        {
            try
            {
                // Each returned row must carry a Name column and an int EslID column; a missing
                // column or DBNull makes the cast throw into the catch below.
                DataTable savedEslList = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_ESL_GetAnalyses");

                // A duplicate name makes Add throw; the catch shows the error and the map keeps
                // the rows added before that one.
                _List = new Dictionary<string, int>();
                foreach (DataRow row in savedEslList.Rows)
                {
                    string name = row["Name"].ToSafeString();
                    int id = (int)row["EslID"];
                    _List.Add(name, id);
                }
            }
            catch (Exception ex)
            {
                //Cannot update a control in the background thread, must use UI Thread.
                this.DoOnUIThread(() => { CommonUtils.DisplayException(ex, this); }, false);
            }
        }

        private void LoadSavedESL_Finished(IAsyncResult ar)
        {
            // Ends the asynchronous call started in the Load handler; LoadSavedESL catches its own
            // exceptions, so nothing is rethrown here.
            _LoadSavedESLDelegate.EndInvoke(ar);

            //Update the UI after the background thread is finished.
            this.DoOnUIThread(() =>
            {
                try
                {
                    // OK is enabled even when the load failed. Then _List is null, Save proceeds
                    // with _ID -1, and Load/Delete see an empty list, so OK returns early.
                    _OKButton.Enabled = true;
                    if (_List == null)
                        return;

                    if ((_Mode == SavedFormMode.Load) || (_Mode == SavedFormMode.Delete))
                    {
                        // Items are the KeyValuePair entries themselves, shown by name, so the OK
                        // handler can read the name back from Text.
                        _NameListBox.DisplayMember = "Key";
                        foreach (KeyValuePair<string, int> item in _List)
                        {
                            _NameListBox.Items.Add(item);
                        }
                    }
                    else //SavedFormMode.Save
                    {
                        // Picking an entry copies its name into the combo text, so the OK handler
                        // finds its ID and asks before overwriting.
                        _NameComboBox.DisplayMember = "Key";
                        foreach (KeyValuePair<string, int> item in _List)
                        {
                            _NameComboBox.Items.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            }, false);
            // Drops the delegate once its asynchronous call has been ended.
            _LoadSavedESLDelegate = null;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Owns the tooltip component, which Dispose releases through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SavedESLForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelESLName = new System.Windows.Forms.Label();
            this._NameComboBox = new System.Windows.Forms.ComboBox();
            this._OKButton = new System.Windows.Forms.Button();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._NameListBox = new System.Windows.Forms.ListBox();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._LabelESLName, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._NameComboBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 1, 4);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._NameListBox, 0, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 5;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40.21352F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(346, 355);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelESLName
            // 
            this._LabelESLName.AutoSize = true;
            this._LabelESLName.Location = new System.Drawing.Point(3, 0);
            this._LabelESLName.Name = "_LabelESLName";
            this._LabelESLName.Size = new System.Drawing.Size(38, 13);
            this._LabelESLName.TabIndex = 0;
            this._LabelESLName.Text = "Name:";
            // 
            // _NameComboBox
            // 
            this._TableLayoutPanel.SetColumnSpan(this._NameComboBox, 2);
            this._NameComboBox.FormattingEnabled = true;
            this._NameComboBox.Location = new System.Drawing.Point(3, 16);
            this._NameComboBox.Name = "_NameComboBox";
            this._NameComboBox.Size = new System.Drawing.Size(340, 21);
            this._NameComboBox.TabIndex = 1;
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._OKButton.AutoSize = true;
            this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OKButton.Location = new System.Drawing.Point(275, 325);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
            this._OKButton.Size = new System.Drawing.Size(68, 27);
            this._OKButton.TabIndex = 4;
            this._OKButton.Text = "&Save";
            this._OKButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
            this._DividerPanel.Location = new System.Drawing.Point(3, 255);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(340, 4);
            this._DividerPanel.TabIndex = 2;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(193, 325);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
            this._CancelButton.Size = new System.Drawing.Size(76, 27);
            this._CancelButton.TabIndex = 3;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _NameListBox
            // 
            this._NameListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._NameListBox, 2);
            this._NameListBox.FormattingEnabled = true;
            this._NameListBox.Location = new System.Drawing.Point(3, 43);
            this._NameListBox.Name = "_NameListBox";
            this._NameListBox.Size = new System.Drawing.Size(340, 147);
            this._NameListBox.TabIndex = 5;
            this._NameListBox.DoubleClick += new System.EventHandler(this._OKButton_Click);
            // 
            // SaveESLForm
            // 
            this.AcceptButton = this._OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(346, 355);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save ESL Analysis to database";
            this.Load += new System.EventHandler(this.SaveESLForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelESLName;
        /// <summary>
        /// Visible only in Save mode; its DropDown style is set in the Load handler.
        /// </summary>
        private System.Windows.Forms.ComboBox _NameComboBox;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ToolTip _ToolTips;
        /// <summary>
        /// Visible only in Load and Delete modes; its DoubleClick event is wired to the OK handler.
        /// </summary>
        private System.Windows.Forms.ListBox _NameListBox;
        #endregion
    }
}
