/*
 * A dialog that finds treatments whose stored project classification differs from a fuzzy text
 * match and lets the user adopt that match. The constructor builds _DataTable from a passed table
 * or a query, adds match columns and calls CheckTreatmentMappings, which fills the current and
 * matched codes and then deletes rows that need no change. Form_Shown binds what is left to the
 * grid, or closes the form if nothing is left. The apply button saves the selected rows, re-runs
 * the check and sets UpdatedToMatch. The close button can store a don't-show flag in the settings.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.TalvaDor.Forms 
{
    public class RALLANEXValidateTreatmentType : RSLDCBaseForm
    {
        /// <summary>
        /// Holds the candidate rows. It is built in the constructor, pruned by
        /// CheckTreatmentMappings and bound to _Grid in Form_Shown, so cell edits in the grid write
        /// back into it.
        /// </summary>
        private DataTable _DataTable;
        private bool _UpdatedToMatch;
        /// <summary>
        /// May be null. The checkbox is then hidden and stays unchecked, so _CancelButton_Click
        /// never reaches _Settings.
        /// </summary>
        private TalvaDorModuleSettings _Settings;
        public bool UpdatedToMatch => _UpdatedToMatch;

        /// <summary>
        /// Passes nulls, so the rows come from the query and the don't-show checkbox is hidden.
        /// </summary>
        public RALLANEXValidateTreatmentType() : this(null, null) { }        

        public RALLANEXValidateTreatmentType(DataTable table, TalvaDorModuleSettings settings)
        {
            InitializeComponent();

            if (settings == null)
            {
                _DoNotShowCheckBox.Visible = false;
            }

            _Settings = settings;
            _UpdatedToMatch = false;

            if (table != null)
            {
                // ToTable(true, ...) returns a new table with distinct rows over these five
                // columns. Duplicates collapse, and the columns added below do not touch the
                // caller's table.
                _DataTable = table.DefaultView.ToTable(true, new string[] { "Surface", "ActivityID", "RSTreatment", "RALLANEXClass", "TreatmentType" });
            }
            else
            {
                // The aliases must match the five column names used in the other branch, because
                // later code reads the columns by these names. The inner joins drop any treatment
                // that lacks a surface, class or treat-type row.
                var sql = @"SELECT
	            SurfaceT.Description as Surface, 
	            Treatment.ActivityID, 
	            Treatment.Description as RSTreatment,
	            RALLANEXClass.Description as RALLANEXClass,
	            RALLANEXClass.Abbreviation as TreatmentType
            FROM ROAD_zlk_Treatment AS Treatment 
	            INNER JOIN zlkROAD_SurfaceType SurfaceT on SurfaceT.Code=Treatment.SurfTypeID
	            INNER JOIN zlkROAD_RALLANEXProjClass as RALLANEXClass ON RALLANEXClass.Code = Treatment.RALLANEXProjClassCode
	            Inner Join zlkROAD_RALLANEXTreatType as RALLANEXTreatType on RALLANEXTreatType.Code = Treatment.RALLANEXTreatTypeCode
            WHERE SurfaceT.Code>33 AND ActivityType>0 And Treatment.Description <> 'New Construction' ";                                

                _DataTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
            }
            
            // These are typed byte because CheckTreatmentMappings unboxes CurrentCode with a
            // (byte) cast.
            _DataTable.Columns.Add("CurrentCode", typeof(byte));
            _DataTable.Columns.Add("MatchCode", typeof(byte));
            _DataTable.Columns.Add("MatchClass", typeof(string));
            _DataTable.Columns.Add("MatchConfidence", typeof(int));
            _DataTable.Columns.Add("MatchTreatment", typeof(string));
                       
            // The new columns start as DBNull. Without these defaults, a row whose class finds no
            // code would throw at the (byte) unbox in CheckTreatmentMappings.
            foreach (DataRow myRow in _DataTable.Rows)
            {
                myRow["CurrentCode"] = 0;
                myRow["MatchCode"]= 0;
                myRow["MatchClass"]= string.Empty;
                myRow["MatchConfidence"]= 0;
                myRow["MatchTreatment"]= string.Empty;
            }                  

            _Grid.AutoGenerateColumns = false;
            Utilities.SetDataGridViewDefaults(_Grid);
            
            // This runs before Shown, so Form_Shown sees only the rows that are left after
            // pruning.
            CheckTreatmentMappings();

            Shown += Form_Shown;            
        }

        /// <summary>
        /// Sets CurrentCode by matching class descriptions. It then picks each row's best treatment
        /// by fuzzy score and deletes rows that already agree with their match or have no match. It
        /// is called again after each apply.
        /// </summary>
        private void CheckTreatmentMappings()
        {
            //Get active RALLANEX classifications and treatments:
            var sql = @"SELECT c.Code, t.[Improvement Type] as Treatment, c.[Description] as Class
                       FROM [dbo].[zlkROAD_TAMCIRTTreatments] t
	                     INNER JOIN zlkROAD_RALLANEXProjClass c ON t.RS_TreatmentCategory=c.Abbreviation
                       where c.ActiveInd=1
	                     AND t.[Improvement Type] NOT Like '%Culvert%' 
	                     AND t.[Improvement Type] NOT Like '%gravel%'
	                     AND t.[Project Classification] <> 'SI' ";

            // The (byte) casts below need the Code column to come back as byte. Any other type
            // throws InvalidCastException.
            var LdcMatchTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
            // Distinct Code/Class pairs, used only for the description-to-code lookup.
            var LdcMatchTableClass = LdcMatchTable.DefaultView.ToTable(true, new string[] { "Code", "Class"  } );
            
            //Set the current classification
            foreach (DataRow myRow in _DataTable.Rows)
            {
                string RALLANEXClass = myRow["RALLANEXClass"].ToString();

                // If several codes share one description, the last one wins. If none match,
                // CurrentCode keeps its earlier value (0 on the first run).
                foreach (DataRow rsRow in LdcMatchTableClass.AsEnumerable().Where(classRow => classRow.Field<string>("Class") == RALLANEXClass))
                {
                    byte code = (byte)rsRow["Code"];
                    myRow["CurrentCode"] = code;
                }
            }
           
            // Marks every row Unchanged, so Delete in the next loop only flags a row instead of
            // removing it from Rows while the foreach is still enumerating.
            _DataTable.AcceptChanges();

            foreach(DataRow myRow in _DataTable.Rows)
            {                
                string rsTreatment = myRow["RSTreatment"].ToString();
                byte currentCode = (byte)myRow["CurrentCode"];
              
                //Find match
                byte newCode = 0;
                int newConfidence = 0;
                string newClass = "No Good Match";
                string newTreatment = "";


                foreach (DataRow ldcRow in LdcMatchTable.Rows)
                {
                    //get LDC treatment to match
                    string ldcTreatment = ldcRow["Treatment"].ToString();
                    string wzClass = ldcRow["Class"].ToString();  
                    byte code = (byte)ldcRow["Code"];

                    //get best match and corresponding LDC treatment
                    var fuzzyConfidence = FuzzySharp.Fuzz.PartialRatio(rsTreatment, ldcTreatment);

                    // PartialRatio gives a score from 0 to 100. A match needs a score over 48 and
                    // strictly above the best so far, so ties keep the earlier row. Example:
                    // scores 40, 75, 75 pick the second treatment. Scores that are all 48 or below
                    // leave newCode at 0 and "No Good Match".
                    if (fuzzyConfidence > 48 && fuzzyConfidence > newConfidence)
                    {
                        newConfidence = fuzzyConfidence;
                        newClass = wzClass;
                        newTreatment = ldcTreatment;
                        newCode = code;
                    }
                }

                myRow["MatchCode"] = newCode;
                myRow["MatchClass"] = newClass;
                myRow["MatchConfidence"] = newConfidence;
                myRow["MatchTreatment"] = newTreatment;

                // Rows that need no change or have no usable match are removed, so the grid lists
                // only proposed changes.
                if(currentCode == newCode || newCode == 0)
                {
                    myRow.Delete();  
                }              
            }
            // Commits the deletions and removes the flagged rows from the table.
            _DataTable.AcceptChanges();
        }
        

        /// <summary>
        /// Saves the matched class code for each selected row, then refreshes the list. Any
        /// exception is shown to the user rather than thrown.
        /// </summary>
        private void _ApplySelectionButton_Click(object sender, EventArgs e)
        {
            try
            {              
                if (MessageBox.Show(this, "Set the selected treatment(s) to the matched classification?", "Set to Match?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                                
                if(_Grid.RowCount == 0)
                {                    
                    return;
                }

                // FullRowSelect makes SelectedRows the user's picks. If a TryParse below fails,
                // its value stays 0.
                foreach (DataGridViewRow grow in _Grid.SelectedRows)
                {
                    //Get current code        
                    byte.TryParse(grow.Cells["_gcolCurrentCode"].Value.ToString(), out byte currentCode);

                    //Get new code
                    byte.TryParse(grow.Cells["_gcolMatchCode"].Value.ToString(), out byte newCode);

                    if (newCode > 0 || currentCode != newCode)
                    {
                        //Update treatment
                        short.TryParse(grow.Cells["_gcolActivityID"].Value.ToString(), out short ActivityID);

                        // Only RALLANEXClassCode is set on the Treatment built for the row's
                        // ActivityID before Save.
                        var myTreatment = new Treatment(ActivityID)
                        {
                            RALLANEXClassCode = newCode
                        };

                        myTreatment.Save();

                        //Update Grid to display change
                        grow.Cells["_gcolCurrentCode"].Value = newCode;
                        // Copying MatchClass into the class cell updates the bound row. The
                        // re-check below then looks up the new code, finds it equal to the match
                        // and drops the row.
                        grow.Cells["_gcolRALLANEXClass"].Value = grow.Cells["_gcolMatchClass"].Value;
                    }
                }

                _Grid.ClearSelection();
                // Re-pruning removes the rows just saved. _UpdatedToMatch lets the caller know
                // that stored data changed.
                CheckTreatmentMappings();
                _UpdatedToMatch = true;

                MessageBox.Show(this, "Selected treatment(s) updated to the matched classification.", "Treatment(s) Updated", MessageBoxButtons.OK);
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }           
        }

        /// <summary>
        /// Binding happens here, not in the constructor. An empty result closes the form right
        /// after it appears.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                //If there are no rows to display, close this form
                if (_DataTable.Rows.Count == 0)
                {
                    Close();
                    return;
                }

                _Grid.DataSource = _DataTable;
            }
            catch (Exception myEx)
            {
                CommonUtils.DisplayException(myEx, this);
            }
        }

        /// <summary>
        /// If the box is checked, it saves the don't-show flag and copies ExportBeginDate into
        /// DoNotShowMappingDate before closing.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            if(_DoNotShowCheckBox.Checked==true)
            {
                _Settings.DoNotShowRALLANEXTreatmentClassMappingForm = true;
                _Settings.DoNotShowMappingDate = _Settings.ExportBeginDate;
                _Settings.Save();                
            }

            Close();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each grid column binds to a _DataTable column through DataPropertyName. CurrentCode,
        /// ActivityID and MatchCode are hidden but are still read by column Name in the apply
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RALLANEXValidateTreatmentType));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._Grid = new System.Windows.Forms.DataGridView();
            this._gcolTreatment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolSurface = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolCurrentCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolRALLANEXClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolActivityID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolMatchCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolMatchConfidence = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolMatchClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcoMatchTreatment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ApplySelectionButton = new System.Windows.Forms.Button();
            this._DoNotShowCheckBox = new System.Windows.Forms.CheckBox();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 5;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 4, 4);
            this._TableLayoutPanel.Controls.Add(this.textBox1, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Grid, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._ApplySelectionButton, 3, 4);
            this._TableLayoutPanel.Controls.Add(this._DoNotShowCheckBox, 0, 4);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 5;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(1008, 588);
            this._TableLayoutPanel.TabIndex = 1;
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.Image = ((System.Drawing.Image)(resources.GetObject("_CancelButton.Image")));
            this._CancelButton.Location = new System.Drawing.Point(933, 550);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CancelButton.Size = new System.Drawing.Size(74, 37);
            this._CancelButton.TabIndex = 7;
            this._CancelButton.Text = "Close";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // textBox1
            // 
            this._TableLayoutPanel.SetColumnSpan(this.textBox1, 5);
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(3, 5);
            this.textBox1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(1002, 75);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // _Grid
            // 
            this._Grid.AllowUserToAddRows = false;
            this._Grid.AllowUserToDeleteRows = false;
            this._Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._gcolTreatment,
            this._gcolSurface,
            this._gcolCurrentCode,
            this._gcolRALLANEXClass,
            this._gcolActivityID,
            this._gcolMatchCode,
            this._gcolMatchConfidence,
            this._gcolMatchClass,
            this._gcoMatchTreatment});
            this._TableLayoutPanel.SetColumnSpan(this._Grid, 5);
            this._Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._Grid.Location = new System.Drawing.Point(3, 90);
            this._Grid.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._Grid.Name = "_Grid";
            this._Grid.ReadOnly = true;
            this._Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._Grid.Size = new System.Drawing.Size(1002, 454);
            this._Grid.TabIndex = 1;
            // 
            // _gcolTreatment
            // 
            this._gcolTreatment.DataPropertyName = "RSTreatment";
            this._gcolTreatment.Frozen = true;
            this._gcolTreatment.HeaderText = "Roadsoft Treatment";
            this._gcolTreatment.Name = "_gcolTreatment";
            this._gcolTreatment.ReadOnly = true;
            // 
            // _gcolSurface
            // 
            this._gcolSurface.DataPropertyName = "Surface";
            this._gcolSurface.HeaderText = "Surface Type";
            this._gcolSurface.Name = "_gcolSurface";
            this._gcolSurface.ReadOnly = true;
            // 
            // _gcolCurrentCode
            // 
            this._gcolCurrentCode.DataPropertyName = "CurrentCode";
            this._gcolCurrentCode.HeaderText = "CurrentCode";
            this._gcolCurrentCode.Name = "_gcolCurrentCode";
            this._gcolCurrentCode.ReadOnly = true;
            this._gcolCurrentCode.Visible = false;
            // 
            // _gcolRALLANEXClass
            // 
            this._gcolRALLANEXClass.DataPropertyName = "RALLANEXClass";
            dataGridViewCellStyle1.NullValue = null;
            this._gcolRALLANEXClass.DefaultCellStyle = dataGridViewCellStyle1;
            this._gcolRALLANEXClass.DividerWidth = 2;
            this._gcolRALLANEXClass.HeaderText = "Current RALLANEX Classification";
            this._gcolRALLANEXClass.Name = "_gcolRALLANEXClass";
            this._gcolRALLANEXClass.ReadOnly = true;
            // 
            // _gcolActivityID
            // 
            this._gcolActivityID.DataPropertyName = "ActivityID";
            this._gcolActivityID.HeaderText = "ActivityID";
            this._gcolActivityID.Name = "_gcolActivityID";
            this._gcolActivityID.ReadOnly = true;
            this._gcolActivityID.Visible = false;
            // 
            // _gcolMatchCode
            // 
            this._gcolMatchCode.DataPropertyName = "MatchCode";
            this._gcolMatchCode.HeaderText = "MatchCode";
            this._gcolMatchCode.Name = "_gcolMatchCode";
            this._gcolMatchCode.ReadOnly = true;
            this._gcolMatchCode.Visible = false;
            // 
            // _gcolMatchConfidence
            // 
            this._gcolMatchConfidence.DataPropertyName = "MatchConfidence";
            this._gcolMatchConfidence.DividerWidth = 2;
            this._gcolMatchConfidence.HeaderText = "Match Confidence";
            this._gcolMatchConfidence.Name = "_gcolMatchConfidence";
            this._gcolMatchConfidence.ReadOnly = true;
            // 
            // _gcolMatchClass
            // 
            this._gcolMatchClass.DataPropertyName = "MatchClass";
            this._gcolMatchClass.HeaderText = "RALLANEX Classification Match";
            this._gcolMatchClass.Name = "_gcolMatchClass";
            this._gcolMatchClass.ReadOnly = true;
            // 
            // _gcoMatchTreatment
            // 
            this._gcoMatchTreatment.DataPropertyName = "MatchTreatment";
            this._gcoMatchTreatment.HeaderText = "Matched RALLANEX Treatment";
            this._gcoMatchTreatment.Name = "_gcoMatchTreatment";
            this._gcoMatchTreatment.ReadOnly = true;
            // 
            // _ApplySelectionButton
            // 
            this._ApplySelectionButton.AutoSize = true;
            this._ApplySelectionButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ApplySelectionButton.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.check;
            this._ApplySelectionButton.Location = new System.Drawing.Point(726, 550);
            this._ApplySelectionButton.Margin = new System.Windows.Forms.Padding(1);
            this._ApplySelectionButton.Name = "_ApplySelectionButton";
            this._ApplySelectionButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ApplySelectionButton.Size = new System.Drawing.Size(205, 37);
            this._ApplySelectionButton.TabIndex = 6;
            this._ApplySelectionButton.Text = "Update Selection To Match";
            this._ApplySelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplySelectionButton.UseVisualStyleBackColor = true;
            this._ApplySelectionButton.Click += new System.EventHandler(this._ApplySelectionButton_Click);
            // 
            // _DoNotShowCheckBox
            // 
            this._DoNotShowCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._DoNotShowCheckBox.AutoSize = true;
            this._DoNotShowCheckBox.Location = new System.Drawing.Point(3, 557);
            this._DoNotShowCheckBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._DoNotShowCheckBox.Name = "_DoNotShowCheckBox";
            this._DoNotShowCheckBox.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this._DoNotShowCheckBox.Size = new System.Drawing.Size(163, 23);
            this._DoNotShowCheckBox.TabIndex = 10;
            this._DoNotShowCheckBox.Text = "Don't show this form";
            this._DoNotShowCheckBox.UseVisualStyleBackColor = true;
            // 
            // RALLANEXValidateTreatmentType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 588);
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "RALLANEXValidateTreatmentType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Roadsoft Treatment RALLANEX Project Classification Definitions";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DataGridView _Grid;
        private System.Windows.Forms.Button _ApplySelectionButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolTreatment;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolSurface;
        /// <summary>
        /// This is read and written by Name in _ApplySelectionButton_Click, so renaming it breaks
        /// that handler.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolCurrentCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolRALLANEXClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolActivityID;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolMatchCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolMatchConfidence;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolMatchClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcoMatchTreatment;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.CheckBox _DoNotShowCheckBox;
    }
}
