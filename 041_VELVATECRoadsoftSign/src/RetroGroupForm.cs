/*
 * Runs a modal dialog that adds or edits either a blanket group or a control group, picked by the
 * RetroGroupFormLoad value given at construction. In the add modes the grid rows hold their own
 * values with defaults. In the edit modes the rows are bound by property name to the group object
 * passed in. Save reads the rows back by their GroupFields ids, validates them and asks a stored
 * procedure about duplicates. It then either calls EndEdit on the existing object or inserts a new
 * row and wraps the returned ID in a new group object, which the caller reads through BlanketGroup
 * or ControlGroup.
 */
using System;
using System.Data.SqlClient;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Sign
{
    public class RetroGroupForm : RSLDCBaseForm
    {
        #region Private Fields

        /// <summary>
        /// Fixed at construction; the Save handler branches on this, not on which group field is
        /// null, so it decides whether the blanket or the control path runs.
        /// </summary>
        private RetroGroupFormLoad _FormType;
        /// <summary>
        /// Null in add mode until an insert returns a positive ID. Set by the edit constructor in
        /// BlanketEdit mode; after a save it holds the group the caller reads back.
        /// </summary>
        private RetroBlanketGroup _BlanketGroup = null;
        private RetroControlGroup _ControlGroup = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _SaveButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        #endregion //Private Field

        #region Public Methods

        /// <summary>
        /// Add modes build their grid here; edit modes hit the default branch and leave the grid
        /// empty, because the two-argument constructor fills it after this one returns. The button
        /// images are set after InitializeComponent because the buttons don't exist before it runs.
        /// </summary>
        public RetroGroupForm(RetroGroupFormLoad eFormType)
        {
            InitializeComponent();

            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            _FormType = eFormType;
            switch (eFormType)
            {
                case RetroGroupFormLoad.BlanketAdd:
                    PopulateBlanketGroupNew();
                    break;

                case RetroGroupFormLoad.ControlAdd:
                    PopulateControlGroupNew();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The chained constructor runs first, so the form and grid are set up before the group is
        /// stored. A group object of the wrong type for the mode throws InvalidCastException at the
        /// cast. With an add mode, the group argument is ignored and the grid already holds the
        /// new-record rows.
        /// </summary>
        public RetroGroupForm(RetroGroupFormLoad eFormType, object group)
            : this(eFormType)
        {
            switch (eFormType)
            {
                case RetroGroupFormLoad.BlanketEdit:
                    _BlanketGroup = (RetroBlanketGroup)group;
                    PopulateBlanketGroupExisting();
                    break;

                case RetroGroupFormLoad.ControlEdit:
                    _ControlGroup = (RetroControlGroup)group;
                    PopulateControlGroupExisting();
                    break;

                default:
                    break;
            }
        }

        #endregion //Public Methods

        #region Internal Properties

        /// <summary>
        /// The setter only assigns when the reference differs, but either way the field ends equal
        /// to value. After a successful save the caller reads the edited or newly inserted group
        /// here.
        /// </summary>
        internal RetroBlanketGroup BlanketGroup
        {
            set
            {
                if (_BlanketGroup != value)
                {
                    _BlanketGroup = value;
                }
            }
            get
            {
                return _BlanketGroup;
            }
        }

        internal RetroControlGroup ControlGroup
        {
            set
            {
                if (_ControlGroup != value)
                {
                    _ControlGroup = value;
                }
            }
            get
            {
                return _ControlGroup;
            }
        }

        #endregion //Internal Properties

        #region Private Methods

        /// <summary>
        /// In edit mode the grid rows are bound to the group's properties, so CancelEdit is called
        /// on whichever group is held before closing. In add mode both fields are null and the form
        /// just closes; the designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            if (_BlanketGroup != null)
            {
                _BlanketGroup.CancelEdit();
            }

            if (_ControlGroup != null)
            {
                _ControlGroup.CancelEdit();
            }

            Close();
        }

        /// <summary>
        /// The Blanket and Control modes share one save path each, and the id is the only thing
        /// that tells adding from editing inside it.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            switch (_FormType)
            {
                case RetroGroupFormLoad.BlanketAdd:
                case RetroGroupFormLoad.BlanketEdit:
                    SaveBlanketData();
                    break;

                case RetroGroupFormLoad.ControlAdd:
                case RetroGroupFormLoad.ControlEdit:
                    SaveControlData();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true only when the procedure's scalar is a positive integer; a null scalar, such
        /// as no row returned, or zero gives false. The id is 0 when adding, otherwise the edited
        /// group's ID. The description parameter is sized VarChar(50), so ADO.NET truncates longer
        /// input before sending it.
        /// </summary>
        private bool DuplicateBlanketData(string description, int id)
        {
            using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();

                using (SqlCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "SIGN_GetRetroBlanketGroupDuplicate";
                    comm.CommandType = System.Data.CommandType.StoredProcedure;

                    comm.Parameters.Add("@Description", System.Data.SqlDbType.VarChar, 50).Value = description;
                    comm.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = id;

                    int? result = (int?)comm.ExecuteScalar();
                    if (result.HasValue && result.Value > 0)
                    {
                        // Returning from inside the using blocks still disposes the command and
                        // connection, though Close below is skipped.
                        return true;
                    }
                }

                conn.Close();
            }

            return false;
        }

        /// <summary>
        /// Same steps as DuplicateBlanketData, against the control-group duplicate procedure.
        /// </summary>
        private bool DuplicateControlData(string description, int id)
        {
            using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();

                using (SqlCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "SIGN_GetRetroControlGroupDuplicate";
                    comm.CommandType = System.Data.CommandType.StoredProcedure;

                    comm.Parameters.Add("@Description", System.Data.SqlDbType.VarChar, 50).Value = description;
                    comm.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = id;

                    int? result = (int?)comm.ExecuteScalar();
                    if (result.HasValue && result.Value > 0)
                    {
                        return true;
                    }
                }

                conn.Close();
            }

            return false;
        }

        /// <summary>
        /// Rows are bound to _BlanketGroup by property name, so edits land on the object itself
        /// rather than in the grid. Each row gets a GroupFields id so the Save code can find it
        /// with FindProperty. Unlike the New variants, this does not expand the category or adjust
        /// the label column.
        /// </summary>
        private void PopulateBlanketGroupExisting()
        {
            this.Text = "Edit Blanket Group";

            PropertyEnumerator category = _SmartPropertyGrid.AppendRootCategory((int)GroupFields.Category, "Blanket Group Information");
            _SmartPropertyGrid.AppendProperty(category, (int)GroupFields.Description, "Description", _BlanketGroup, "Description", "");
            _SmartPropertyGrid.AppendProperty(category, (int)GroupFields.Year, "Replacement Year", _BlanketGroup, "ReplacementYear", "");

            // The memo row uses a multiline look three rows tall.
            PropertyEnumerator multi = _SmartPropertyGrid.AppendProperty(category, (int)GroupFields.Memo, "Memo", _BlanketGroup, "Memo", "");
            multi.Property.Look = new PropertyMultilineEditLook();
            multi.Property.HeightMultiplier = 3;
        }

        private void PopulateControlGroupExisting()
        {
            this.Text = "Edit Control Group";

            PropertyEnumerator category = _SmartPropertyGrid.AppendRootCategory((int)GroupFields.Category, "Control Group Information");
            _SmartPropertyGrid.AppendProperty(category,(int)GroupFields.Description, "Description", _ControlGroup, "Description", "");
            _SmartPropertyGrid.AppendProperty(category, (int)GroupFields.Condition, "Current Condition", _ControlGroup, "Condition", "");

            PropertyEnumerator multi = _SmartPropertyGrid.AppendProperty(category, (int)GroupFields.Memo, "Memo", _ControlGroup, "Memo", "");
            multi.Property.Look = new PropertyMultilineEditLook();
            multi.Property.HeightMultiplier = 3;
        }

        /// <summary>
        /// Managed properties keep their values inside the grid with defaults of an empty
        /// description, the current year and an empty memo. The memo row is given a TextBoxEditor
        /// through an EditorAttribute.
        /// </summary>
        private void PopulateBlanketGroupNew()
        {
            this.Text = "Add Blanket Group";

            PropertyEnumerator category = _SmartPropertyGrid.AppendRootCategory((int)GroupFields.Category, "Blanket Group Information");
            _SmartPropertyGrid.AppendManagedProperty(category,
                (int)GroupFields.Description, "Description", typeof(string), "", "");

            // The year is stored as Int16 because SaveBlanketData unboxes it with an Int16 cast,
            // which would throw if the row held an int; for example, 2024 is boxed as a short.
            _SmartPropertyGrid.AppendManagedProperty(category,
                (int)GroupFields.Year, "Replacement Year", typeof(Int16), (Int16)DateTime.Now.Year, "");

            PropertyEnumerator multi = _SmartPropertyGrid.AppendManagedProperty(category, 
                (int)GroupFields.Memo, "Memo", typeof(string), "", "", new Attribute[] {new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor))});
            multi.Property.Look = new PropertyMultilineEditLook();
            multi.Property.HeightMultiplier = 3;

            _SmartPropertyGrid.ExpandProperty(category, true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void PopulateControlGroupNew()
        {
            this.Text = "Add Control Group";

            PropertyEnumerator category = _SmartPropertyGrid.AppendRootCategory((int)GroupFields.Category, "Control Group Information");
            _SmartPropertyGrid.AppendManagedProperty(category,
                (int)GroupFields.Description, "Description", typeof(string), "", "");

            // Defaulting to Unknown makes the user choose, since SaveControlData refuses to save
            // an Unknown condition.
            _SmartPropertyGrid.AppendManagedProperty(category,
                (int)GroupFields.Condition, "Current Condition", typeof(RetroCondition), RetroCondition.Unknown, "");

            PropertyEnumerator multi = _SmartPropertyGrid.AppendManagedProperty(category,
                (int)GroupFields.Memo, "Memo", typeof(string), "", "", new Attribute[] {new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor))});
            multi.Property.Look = new PropertyMultilineEditLook();
            multi.Property.HeightMultiplier = 3;

            _SmartPropertyGrid.ExpandProperty(category, true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// The checks run in order: empty description, year out of range, then the database
        /// duplicate check. Each failure shows a warning and returns, leaving the form open with
        /// the user's input intact.
        /// </summary>
        private void SaveBlanketData()
        {
            string description = (string)(_SmartPropertyGrid.FindProperty((int)GroupFields.Description).Property.Value.GetValue());
            if (description.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please enter a Description.", "Enter Description", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            Int16 replaceYear = (Int16)(_SmartPropertyGrid.FindProperty((int)GroupFields.Year).Property.Value.GetValue());
            // Inclusive range: 1899 is rejected, 1900 and 2099 are accepted.
            if (replaceYear < 1900 || replaceYear > 2099)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please enter a valid replacement year", "Enter Replacement Year", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            // An id of 0 marks a new record for the duplicate procedure; editing passes the
            // existing ID.
            int id = 0;
            if (_BlanketGroup != null)
            {
                id = _BlanketGroup.ID;
            }

            if (DuplicateBlanketData(description, id) == true)
            {
                System.Windows.Forms.MessageBox.Show(this, "Record already exists.", "Duplicate Record", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            string memo = (string)(_SmartPropertyGrid.FindProperty((int)GroupFields.Memo).Property.Value.GetValue());

            // The edit path runs no insert; it calls EndEdit on the bound object that the grid
            // rows have been writing to. The memo read above is used only on the insert path.
            if (_BlanketGroup != null)
            {
                _BlanketGroup.EndEdit();
            }
            else
            {
                //Insert Blanket
                int retID = 0;

                using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        comm.CommandType = System.Data.CommandType.StoredProcedure;
                        comm.CommandText = "SIGN_InsertRetroBlanketGroup";

                        comm.Parameters.Add("@Description", System.Data.SqlDbType.VarChar, 50).Value = description;
                        comm.Parameters.Add("@ReplacementYear", System.Data.SqlDbType.SmallInt).Value = replaceYear;
                        comm.Parameters.Add("@Memo", System.Data.SqlDbType.Text).Value = memo;
                        
                        // The new record's ID comes back in this output parameter and is parsed
                        // through ToString after the command runs.
                        SqlParameter param = new SqlParameter("@ID", System.Data.SqlDbType.Int);
                        param.Direction = System.Data.ParameterDirection.Output;
                        comm.Parameters.Add(param);

                        comm.ExecuteNonQuery();
                        retID = int.Parse(comm.Parameters["@ID"].Value.ToString());
                    }

                    conn.Close();

                    // Only a positive ID builds the new group object. Otherwise _BlanketGroup
                    // stays null, yet the dialog still closes with OK.
                    if (retID > 0)
                    {
                        _BlanketGroup = new RetroBlanketGroup(retID, description, replaceYear, memo);
                    }
                }
            }

            // DialogResult is set before Close so that ShowDialog returns OK to the caller; the
            // Save button has no DialogResult of its own.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Mirrors SaveBlanketData, with a condition check in place of the year range.
        /// </summary>
        private void SaveControlData()
        {
            string description = (string)(_SmartPropertyGrid.FindProperty((int)GroupFields.Description).Property.Value.GetValue());
            if (description.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please enter a Description.", "Enter Description", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            // The value is unboxed straight to RetroCondition, which matches the type the managed
            // row was created with.
            RetroCondition condition = (RetroCondition)(_SmartPropertyGrid.FindProperty((int)GroupFields.Condition).Property.Value.GetValue());
            if (condition == RetroCondition.Unknown)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please choose an overall Condition for the Group.", "Choose Condition", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            int id = 0;
            if (_ControlGroup != null)
            {
                id = _ControlGroup.ID;
            }

            if (DuplicateControlData(description, id) == true)
            {
                System.Windows.Forms.MessageBox.Show(this, "Record already exists.", "Duplicate Record", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            string memo = (string)(_SmartPropertyGrid.FindProperty((int)GroupFields.Memo).Property.Value.GetValue());

            if (_ControlGroup != null)
            {
                _ControlGroup.EndEdit();
            }
            else
            {
                //Insert Control
                int retID = 0;

                using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        comm.CommandType = System.Data.CommandType.StoredProcedure;
                        comm.CommandText = "SIGN_InsertRetroControlGroup";

                        comm.Parameters.Add("@Description", System.Data.SqlDbType.VarChar, 50).Value = description;
                        // The enum value is sent as a TinyInt parameter.
                        comm.Parameters.Add("@Condition", System.Data.SqlDbType.TinyInt).Value = condition;
                        comm.Parameters.Add("@Memo", System.Data.SqlDbType.Text).Value = memo;

                        SqlParameter param = new SqlParameter("@ID", System.Data.SqlDbType.Int);
                        param.Direction = System.Data.ParameterDirection.Output;
                        comm.Parameters.Add(param);

                        comm.ExecuteNonQuery();
                        retID = int.Parse(comm.Parameters["@ID"].Value.ToString());
                    }

                    conn.Close();

                    // As in the blanket path, a non-positive returned ID leaves _ControlGroup null
                    // while the form still closes with OK.
                    if (retID > 0)
                    {
                        _ControlGroup = new RetroControlGroup(retID, description, condition, memo);
                    }
                }
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #endregion //Private Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's component container when it exists, then defers to the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the grid above the Save and Cancel buttons. All three controls are anchored, so
        /// the grid grows with the form and the buttons stay bottom-right.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RetroGroupForm));
            this._CancelButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(220, 223);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
            this._CancelButton.Size = new System.Drawing.Size(70, 27);
            this._CancelButton.TabIndex = 10;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Location = new System.Drawing.Point(139, 223);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
            this._SaveButton.Size = new System.Drawing.Size(75, 27);
            this._SaveButton.TabIndex = 9;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(0, 1);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = (VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes)1;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(301, 216);
            this._SmartPropertyGrid.TabIndex = 8;
            this._SmartPropertyGrid.TabKeyNavigationMode = (VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes)2;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = (VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)3;
            // 
            // RetroGroupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(302, 253);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._SaveButton);
            this.Controls.Add(this._SmartPropertyGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RetroGroupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RetroGroupForm";
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region GroupFields Enum

        /// <summary>
        /// The negative values serve as grid property ids used to add rows and later find them;
        /// they must stay distinct from each other. Category, Description and Memo are used by both
        /// group kinds, Year only by blanket groups and Condition only by control groups.
        /// </summary>
        private enum GroupFields
        {
            Category = -1,
            Description = -2,
            Year = -3,
            Memo = -4,
            Condition = -5
        }

        #endregion
    }
}
