/*
 * Shows each sited, accelerator-capable item of a panel in a grid with its text and the access key
 * read from that text, and flags rows whose key is already taken. The constructor takes a snapshot
 * of the form accelerators for the panel into _accelerators, builds the DataTable, then calls
 * ReValidateData, which recomputes keys, row errors and button states. Each edit and each button
 * action ends with another ReValidateData call. Fix Duplicates and Add Missing first reserve the
 * snapshot plus every error-free row's key through GetOffices, then let FormatRow pick new keys.
 * Only OK writes the edited texts back to the components.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using C1.Win.BrataRel;
using C1.Win.BrataRel.Localization;
using AcceleratorTable = C1.Win.BrataRel.InputUtil.AcceleratorTable;

	/// <summary>
	/// Dialog for checking the keyboard accelerators of the panel's components.
	/// </summary>
	internal class AcceleratorForm2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Panel whose Items supply the grid rows.
		/// </summary>
		C1.Win.BrataRel.BrataRel _panel;
		System.Data.DataTable _table;
		/// <summary>
		/// Snapshot taken once in the constructor and only read afterwards; ReValidateData and
		/// GetOffices copy it before adding row keys, so it never holds keys chosen in this dialog.
		/// </summary>
		AcceleratorTable _accelerators;

		/// <summary>
		/// Column names also serve as the keys for SetColumnError; the Fix handler reads the error
		/// with the literal "Accelerator", so renaming ColNameAccelerator means changing that
		/// literal too.
		/// </summary>
		const string ColNameOrder = "Order";
		const string ColNameComponent = "Component";
		const string ColNameType = "Type";
		const string ColNameText = "Text";
		const string ColNameAccelerator = "Accelerator";

		private System.Windows.Forms.Button _btnClear;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnFix;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button _btnAddMissing;
		private System.Windows.Forms.Label _lblUsed;
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;
        public AcceleratorForm2(C1.Win.BrataRel.BrataRel panel)
        {
            this.Font = System.Drawing.SystemFonts.MessageBoxFont;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //
            // Localization
            _btnClear.Text = DesignStrings.AcceleratorForm.ClearAll;
            _btnFix.Text = DesignStrings.AcceleratorForm.FixDuplicates;
            _btnOK.Text = DesignStrings.AcceleratorForm.OK;
            _btnCancel.Text = DesignStrings.AcceleratorForm.Cancel;
            label1.Text = DesignStrings.AcceleratorForm.ComponentsAndAccelerators;
            _btnAddMissing.Text = DesignStrings.AcceleratorForm.AddMissing;
            _lblUsed.Text = DesignStrings.AcceleratorForm.AcceleratorsInUse;
            Text = DesignStrings.AcceleratorForm.CheckAccelerators;
            _panel = panel;
            // The order matters: DisplayStats and ReValidateData read _accelerators, and
            // ReValidateData also needs _table and the buttons created by InitializeComponent.
            _accelerators = InputUtil.GetFormAccelerators(panel, true);
            DisplayStats();
            _table = LoadTable();
            ReValidateData();
            dataGridView1.DataSource = _table;
            dataGridView1.CellEndEdit += dataGridView1_CellEndEdit;

            // Binding auto-generates one grid column per DataTable column, named after it, so the
            // loop matches them by the column-name constants.
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                if (column.Name == ColNameOrder)
                {
                    column.ReadOnly = true;
                    column.HeaderText = DesignStrings.Misc.Order;
                    column.DefaultCellStyle.Alignment =
                        DataGridViewContentAlignment.MiddleCenter;
                    column.Width = 50;
                }
                else if (column.Name == ColNameComponent)
                {
                    column.ReadOnly = true;
                    column.HeaderText = DesignStrings.Misc.Component;
                    column.Width = 107;
                }
                else if (column.Name == ColNameType)
                {
                    column.ReadOnly = true;
                    column.HeaderText = DesignStrings.Misc.Type;
                    column.Width = 107;
                }
                else if (column.Name == ColNameText)
                {
                    // Text is the only column left editable; committing an edit raises
                    // CellEndEdit, which revalidates every row.
                    column.HeaderText = DesignStrings.Misc.Text;
                    column.Width = 199;
                }
                else if (column.Name == ColNameAccelerator)
                {
                    column.ReadOnly = true;
                    column.HeaderText = DesignStrings.Misc.Accelerator;
                    column.DefaultCellStyle.Alignment =
                        DataGridViewContentAlignment.MiddleCenter;
                    column.Width = 75;
                }
            }
        }

        /// <summary>
        /// Builds one row per panel item that is an AcceleratableComponent and has a Site, numbered
        /// from 1 in panel order, so with three items where only the second and third qualify,
        /// those get Order 1 and 2. The Accelerator column stays empty until ReValidateData fills
        /// it.
        /// </summary>
        DataTable LoadTable()
        {
            DataTable table = new DataTable();
            DataColumnCollection columns = table.Columns;
            columns.Add(ColNameOrder, typeof(int));
            // Holds the component object itself, which later serves as the owner recorded in
            // accelerator tables and as the target of the OK write-back.
            columns.Add(ColNameComponent, typeof(Component));
            columns.Add(ColNameType, typeof(string));
            columns.Add(ColNameText, typeof(string));
            columns.Add(ColNameAccelerator, typeof(string));

            int order = 0;
            for (int i = 0; i < _panel.Items.Count; i++)
            {
                InputComponent component = _panel.Items[i];
                // Only components that support accelerators are listed.
                if (!(component is AcceleratableComponent))
                    continue;
                if (component.Site == null)
                    // Skip components that are not sited.
                    continue;

                order++;
                object[] colElements = new object[] { order, component,
                                                      component.GetType().Name,
                                                      component.Text, string.Empty };
                table.Rows.Add(colElements);
            }
            return table;
        }

        /// <summary>
        /// Starts from a copy of the snapshot and walks rows in table order, so the first row
        /// yielding a key owns it and any later row with the same key gets an error naming the
        /// owner. For example, if rows 2 and 4 both yield X and the snapshot lacks X, row 2 owns X
        /// and row 4 is flagged with row 2's component.
        /// </summary>
        void ReValidateData()
        {
            AcceleratorTable accelerators = new AcceleratorTable();
            foreach (char key in _accelerators.Keys)
            {
                accelerators[key] = _accelerators[key];
            }
            int orphans = 0;
            int duplicates = 0;
            for (int i = 0; i < _table.Rows.Count; i++)
            {
                DataRow row = _table.Rows[i];
                // Read accelerator from text
                string text = row[ColNameText] as string;
                char accelerator = InputUtil.GetAccelerator(text);
                string name = null;
                // A zero char means the text has no accelerator; the row counts as an orphan and
                // gets no error.
                if (accelerator == 0)
                {
                    orphans++;
                }
                else if (accelerators.TryGetValue(accelerator, out Component duplicate))
                {
                    // Owned by:
                    duplicates++;
                    // The error text identifies the owner: a Control by Name and Text, an
                    // InputComponent by site name, or by type name when unsited, plus Text, and
                    // anything else through its formatted value.
                    if (duplicate is Control)
                    {
                        Control c = (Control)duplicate;
                        name = string.Format(DesignStrings.Misc.InUseByXY, c.Name, c.Text);
                    }
                    else if (duplicate is InputComponent)
                    {
                        InputComponent ic = (InputComponent)duplicate;
                        name = string.Format(DesignStrings.Misc.InUseByXY,
                                             ic.Site == null ? ic.GetType().Name : ic.Site.Name,
                                             ic.Text);
                    }
                    else
                    {
                        name = string.Format(DesignStrings.Misc.InUseByX, duplicate);
                    }
                }
                else
                {
                    // Recording this row's component lets later colliding rows report it as the
                    // owner.
                    accelerators[accelerator] = row[ColNameComponent] as Component;
                }
                row[ColNameAccelerator] = accelerator == 0 ? string.Empty :
                    accelerator.ToString();
                // A null name clears any earlier error, so a resolved collision stops being
                // flagged.
                row.SetColumnError(ColNameAccelerator, name);
            }
            // With 5 rows of which 2 are orphans, Add Missing is enabled, and Clear All is enabled
            // because 5 - 2 = 3 rows still carry a key.
            _btnAddMissing.Enabled = orphans > 0;
            _btnFix.Enabled = duplicates > 0;
            _btnClear.Enabled = _table.Rows.Count - orphans > 0;
        }

        /// <summary>
        /// Strips the key from the text and blanks the row's key and error; callers must run
        /// ReValidateData afterwards to refresh counts and buttons.
        /// </summary>
        void ClearRow(DataRow row)
        {
            row[ColNameText] = InputUtil.RemoveAccelerator(row[ColNameText] as string);
            row[ColNameAccelerator] = string.Empty;
            row.SetColumnError(ColNameAccelerator, null);
        }

        /// <summary>
        /// Has AddAccelerator choose a key given the taken set; on success the key is added to that
        /// set so later rows in the same pass avoid it. When no key results, the row gets the
        /// NoMoreKeysAvailable error instead.
        /// </summary>
        void FormatRow(DataRow row, AcceleratorTable accelerators)
        {
            string text = row[ColNameText] as string;
            // InputHtmlLabel rows pass true as AddAccelerator's preserve flag; all other rows pass
            // false.
            bool preserveAccelerators = row[ColNameComponent] is InputHtmlLabel;
            text = InputUtil.AddAccelerator(text, preserveAccelerators, accelerators);
            row[ColNameText] = text;
            char accelerator = InputUtil.GetAccelerator(text);
            if (accelerator == 0)
            {
                row.SetColumnError(ColNameAccelerator, DesignStrings.Misc.NoMoreKeysAvailable);
            }
            else
            {
                row[ColNameAccelerator] = accelerator.ToString();
                accelerators[accelerator] = row[ColNameComponent] as Component;
            }
        }

        /// <summary>
        /// Adds the row's key to the taken set only when the last ReValidateData left no error on
        /// it, so flagged duplicates do not reserve their key.
        /// </summary>
        void ValidateRow(DataRow row, AcceleratorTable accelerators)
        {
            // Get previously spotted errors...
            string error = row.GetColumnError(ColNameAccelerator);
            if (string.IsNullOrEmpty(error))
            {
                string accelerator = row[ColNameAccelerator] as string;
                if (!string.IsNullOrEmpty(accelerator))
                    accelerators[accelerator[0]] = row[ColNameComponent] as Component;
            }
        }

        /// <summary>
        /// Builds the taken set for Fix and Add Missing: the snapshot plus the keys of all
        /// error-free rows, which therefore keep their keys.
        /// </summary>
        AcceleratorTable GetOffices()
        {
            AcceleratorTable accelerators = new AcceleratorTable();
            foreach (char key in _accelerators.Keys)
            {
                accelerators[key] = _accelerators[key];
            }
            foreach (DataRow row in _table.Rows)
            {
                ValidateRow(row, accelerators);
            }
            return accelerators;
        }

        #region UI related methods

        /// <summary>
        /// Lists the snapshot keys separated by ", ", for example keys A and B give the prefix
        /// followed by "A, B"; an empty snapshot shows the NoneItem text instead.
        /// </summary>
        void DisplayStats()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(DesignStrings.Misc.AcceleratorsInUse);
            int count = 0;
            foreach (char accelerator in _accelerators.Keys)
            {
                if (count > 0) sb.AppendFormat(", ");
                sb.AppendFormat("{0}", accelerator);
                count++;
            }
            if (count == 0)
            {
                sb.Append(DesignStrings.Misc.NoneItem);
            }
            _lblUsed.Text = sb.ToString();
        }

        #endregion
        #region event handlers

        /// <summary>
        /// One changed text can create or resolve collisions in other rows, so all rows are
        /// recomputed.
        /// </summary>
        void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ReValidateData();
        }

        void _btnClear_Click(object sender, EventArgs e)
        {
            foreach (DataRow row in _table.Rows)
            {
                ClearRow(row);
            }
            ReValidateData();
        }

        void _btnFix_Click(object sender, EventArgs e)
        {
            // Valid rows are reserved before any row is rewritten, so only rows flagged as
            // duplicates lose their key and receive a fresh one, in table order.
            AcceleratorTable accelerators = GetOffices();
            foreach (DataRow row in _table.Rows)
            {
                if (!string.IsNullOrEmpty(row.GetColumnError("Accelerator")))
                {
                    ClearRow(row);
                    FormatRow(row, accelerators);
                }
            }
            ReValidateData();
        }

        void _btnAddMissing_Click(object sender, EventArgs e)
        {
            AcceleratorTable accelerators = GetOffices();
            foreach (DataRow row in _table.Rows)
            {
                // An empty Accelerator cell marks an orphan row from the last ReValidateData; rows
                // that are only flagged as duplicates still show a key and are skipped here.
                if (string.IsNullOrEmpty(row[ColNameAccelerator] as string))
                {
                    FormatRow(row, accelerators);
                }
            }
            ReValidateData();
        }

        void _btnOK_Click(object sender, EventArgs e)
        {
            foreach (DataRow row in _table.Rows)
            {
                InputComponent component = row[ColNameComponent] as InputComponent;
                // The Text property is set through its PropertyDescriptor rather than by direct
                // assignment; a null text is stored as an empty string.
                PropertyDescriptor pd = TypeDescriptor.GetProperties(component).Find("Text", false);
                if (pd != null)
                {
                    pd.SetValue(component, row[ColNameText] as string ?? string.Empty);
                }
            }
            // Setting DialogResult closes the modal dialog and reports the result to the caller.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        #endregion
        //
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal.
            if (disposing && components != null)
            {
                components.Dispose();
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
            this._btnClear = new System.Windows.Forms.Button();
            this._btnFix = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this._btnAddMissing = new System.Windows.Forms.Button();
            this._lblUsed = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnClear
            // 
            this._btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnClear.Location = new System.Drawing.Point(12, 320);
            this._btnClear.Name = "_btnClear";
            this._btnClear.Size = new System.Drawing.Size(102, 26);
            this._btnClear.TabIndex = 3;
            this._btnClear.Text = "&Clear All";
            this._btnClear.UseVisualStyleBackColor = true;
            this._btnClear.Click += new System.EventHandler(this._btnClear_Click);
            // 
            // _btnFix
            // 
            this._btnFix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnFix.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnFix.Location = new System.Drawing.Point(227, 320);
            this._btnFix.Name = "_btnFix";
            this._btnFix.Size = new System.Drawing.Size(101, 26);
            this._btnFix.TabIndex = 5;
            this._btnFix.Text = "&Fix Duplicates";
            this._btnFix.UseVisualStyleBackColor = true;
            this._btnFix.Click += new System.EventHandler(this._btnFix_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(437, 320);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(84, 26);
            this._btnOK.TabIndex = 6;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(527, 320);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(84, 26);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dataGridView1.Location = new System.Drawing.Point(12, 28);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(599, 245);
            this.dataGridView1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(179, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Input Components and Accelerators:";
            // 
            // _btnAddMissing
            // 
            this._btnAddMissing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnAddMissing.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnAddMissing.Location = new System.Drawing.Point(120, 320);
            this._btnAddMissing.Name = "_btnAddMissing";
            this._btnAddMissing.Size = new System.Drawing.Size(101, 26);
            this._btnAddMissing.TabIndex = 4;
            this._btnAddMissing.Text = "&Add Missing";
            this._btnAddMissing.UseVisualStyleBackColor = true;
            this._btnAddMissing.Click += new System.EventHandler(this._btnAddMissing_Click);
            // 
            // _lblUsed
            // 
            this._lblUsed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblUsed.Location = new System.Drawing.Point(12, 278);
            this._lblUsed.Name = "_lblUsed";
            this._lblUsed.Size = new System.Drawing.Size(599, 40);
            this._lblUsed.TabIndex = 2;
            this._lblUsed.Text = "Accelerators in use elsewhere on the form: ";
            // 
            // AcceleratorForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(623, 358);
            this.Controls.Add(this._lblUsed);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnAddMissing);
            this.Controls.Add(this._btnFix);
            this.Controls.Add(this._btnClear);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(530, 240);
            this.Name = "AcceleratorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Check Keyboard Accelerators";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
