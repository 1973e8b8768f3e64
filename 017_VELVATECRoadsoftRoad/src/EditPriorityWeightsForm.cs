/*
 * Lets the user edit the priority weights stored in four lookup tables (function class, legal
 * system, % commercial and traffic volume), one property grid per tab. On load, each Populate
 * method reads its table inside a transaction, wraps each row in a PriorityWeight bound to the
 * grid's "Weight" property, and adds it to the shared _PriorityWeights list. Save calls Save on
 * every object in that list, and reruns the ROAD_CalculatePriorityScore procedure only if at least
 * one call returned true. The Apply Calculation button runs the same procedure after the user
 * confirms, whether or not any weight was saved.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Form to edit the Priority Weights in the database.
    /// </summary>
    public class EditPriorityWeightsForm : RSLDCBaseForm
    {
        //
        // Class fields and properties.
        //
        #region Class fields and properties

        /// <summary>
        /// holds all the weights.
        /// </summary>
        private List<PriorityWeight> _PriorityWeights = new List<PriorityWeight>();

        #endregion

        #region Private members

        /// <summary>
        /// Designer container released in Dispose; InitializeComponent never assigns it, so it
        /// stays null unless other code sets it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _WeightsTableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _WeightsFlowLayoutPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.TabControl _WeightsTabControl;
        private System.Windows.Forms.TabPage _TabPage_NFC;
        private System.Windows.Forms.TabPage _TabPage_Legal;
        private System.Windows.Forms.TabPage _TabPage_Commercial;
        /// <summary>
        /// Each grid edits the Weight property of the PriorityWeight objects its Populate method
        /// appends; all four are enabled and disabled together by ToggleControls.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid_NFC;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid_Legal;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid_Commercial;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid_TrafficVolume;
        private System.Windows.Forms.TabPage _TabPage_TrafficVolume;
        private System.Windows.Forms.Button _CalculateButton;

        #endregion

        #region Public methods

        /// <summary>
        /// Constructor -- create the members of this class.
        /// </summary>
        public EditPriorityWeightsForm()
        {
            // Must run first, because the image and style calls below dereference controls that
            // InitializeComponent creates.
            InitializeComponent();

            //
            // Set the button images.
            //
            _CancelButton.Image = (Image)Resources.cancel;
            _SaveButton.Image = (Image)Resources.accept;
            _CalculateButton.Image = (Image)Resources.arrow_refresh;

            //
            // Set the style for the property grids.
            //
            _PropertyGrid_NFC.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            // All four grids get the same editable style, so any new grid needs the same call to
            // look and behave like the others.
            _PropertyGrid_Commercial.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            _PropertyGrid_TrafficVolume.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            _PropertyGrid_Legal.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Handles the Form load event.
        /// </summary>
        /// <param name="sender">object that sent this event.</param>
        /// <param name="e">event arguments.</param>
        private void EditPriorityWeightsForm_Load(object sender, EventArgs e)
        {
            // Each Populate method catches and displays its own errors, so this outer catch only
            // sees what escapes them; a failure in one table still leaves the later tabs to load.
            try
            {
                //
                // Populate the data grids.
                //
                PopulateNFC();
                // Every Populate call appends to _PriorityWeights, so after load the list holds
                // the rows of all four tables in this order.
                PopulateLegal();
                PopulateCommercial();
                PopulateTrafficVolume();
            }
            catch (Exception exp)
            {
                // Shows the error to the user instead of letting it escape the Load event.
                exp.DisplayException(this);
            }
        }

        /// <summary>
        /// Handles the cancel button click event.
        /// </summary>
        /// <param name="sender">object that sent this event.</param>
        /// <param name="e">event arguments.</param>
        private void _Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Tells a caller using ShowDialog that the form was dismissed without a save
                // result.
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception exp)
            {
                exp.DisplayException(this);
            }
        }

        /// <summary>
        /// Handles the save button click event.
        /// </summary>
        /// <param name="sender">object that sent this event.</param>
        /// <param name="e">event arguments.</param>
        private void _Save_Click(object sender, EventArgs e)
        {
            try
            {
                bool madeChanges = false;
                // Disables every input so weights can't be edited or saved a second time while the
                // saves and the procedure run on the UI thread.
                ToggleControls(false);
                Cursor = Cursors.WaitCursor;

                // No break: Save is called on every weight even after one returns true, so each
                // object gets its own chance to persist.
                foreach (var weight in _PriorityWeights)
                {
                    if (weight.Save())
                    {
                        madeChanges = true;
                    }
                }

                // When no Save call returned true, the score calculation is skipped entirely.
                if (madeChanges)
                {
                    // Ninety seconds gives the procedure longer to run than a short default
                    // command timeout would.
                    const int commandTimeoutInSeconds = 90;

                    // Recalculates scores with the new weights; it runs only after all the Save
                    // calls have finished.
                    DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_CalculatePriorityScore", commandTimeoutInSeconds);

                }
            }
            catch (Exception exp)
            {
                // Any failure in a Save call or in the procedure stops the remaining work and
                // shows the error; weights already saved stay saved.
                exp.DisplayException(this);
            }
            finally
            {
                // Runs on success and failure alike, so the form never stays disabled or keeps a
                // wait cursor.
                ToggleControls(true);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles the Calculate button click event.
        /// </summary>
        /// <param name="sender">object that sent this event.</param>
        /// <param name="e">event arguments.</param>
        private void _CalculateButton_Click(object sender, EventArgs e)
        {
            // Unlike Save, this path neither disables the controls nor sets a wait cursor while
            // the procedure runs.
            try
            {
                //
                // Prompt the user to see if they want to do this.
                //
                DialogResult ds = MessageBox.Show(this, "Calculate Priority Scores for all segments?\r\n\r\nNOTE: Manually set segments will not be calculated.",
                    "Calculate Priority Scores?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Any answer other than Yes returns before the database is touched.
                if (ds == DialogResult.No)
                {
                    return;
                }
                const int commandTimeoutInSeconds = 90;

                // Same procedure and timeout as Save, but it runs whether or not any weight was
                // changed.
                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_CalculatePriorityScore", commandTimeoutInSeconds);

            }
            catch (Exception exp)
            {
                exp.DisplayException(this);
            }
        }

        /// <summary>
        /// Populates the NFC priority.
        /// </summary>
        private void PopulateNFC()
        {
            try
            {
                //
                // Clear the objects so nothing is added to what already exists.
                //
                _PropertyGrid_NFC.Clear();

                // Every row below is added under this single root category, which is created with
                // id 0.
                PropertyEnumerator rootEnum = _PropertyGrid_NFC.AppendRootCategory(0, "National Function Class (NFC) Weights");

                // The lambda receives the transaction from ExecuteDbTransaction and must do all of
                // its reads through it.
                DALBase.ExecuteDbTransaction(transaction => {
                    // Rows are read by position, not by name, so the table must keep code in
                    // column 0, description in column 1 and weight in column 3; Order by Code
                    // fixes the order in the grid.
                    using (DataTable table = DAL.Inline.GetDataTable(transaction, "SELECT * FROM zlkROAD_FunctionClass Order by Code"))
                    {
                        foreach (DataRow dr in table.Rows)
                        {
                            // short.Parse throws on text that is not a number or lies outside
                            // -32768..32767; that exception reaches this method's catch, and rows
                            // added before it stay in the grid and in the list.
                            short code = short.Parse(dr[0].ToString());
                            string desc = dr[1].ToString();
                            short weight = short.Parse(dr[3].ToString());
                            // The table name passed here tells the object which table its weight
                            // belongs to.
                            PriorityWeight p = new PriorityWeight("zlkROAD_FunctionClass", code, desc, weight);
                            // Binds the grid row to p's Weight property, so edits in the grid go
                            // straight into the object that Save is later called on.
                            PropertyEnumerator e = _PropertyGrid_NFC.AppendProperty(rootEnum, code, desc, p, "Weight", "");
                            // Limits edits to 0..200; for example, 250 is refused by the grid
                            // before it reaches the object.
                            e.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 200);
                            // Registers the row for the Save loop; a weight not added here is
                            // never saved.
                            _PriorityWeights.Add(p);
                        }
                    }
                }, CoreUtils.GlobalUserInfo.ConnectionInfo);

                //
                // Adjust the label column and refresh the control.
                //
                _PropertyGrid_NFC.AdjustLabelColumn();

                // Repaints the grid after all rows have been appended.
                _PropertyGrid_NFC.Refresh();
            }
            catch (Exception exp)
            {
                // An error is shown for this tab only; the other Populate methods still run
                // afterwards.
                exp.DisplayException(this);
            }
        }


        /// <summary>
        /// Populates the Legal priority.
        /// </summary>
        private void PopulateLegal()
        {
            try
            {
                //
                // Clear the objects so nothing is added to what already exists.
                //
                _PropertyGrid_Legal.Clear();

                PropertyEnumerator rootEnum = _PropertyGrid_Legal.AppendRootCategory(0, "Legal System Weights");

                DALBase.ExecuteDbTransaction(transaction => {
                    // Same positional layout as the function class table: code at 0, description
                    // at 1, weight at 3.
                    using (DataTable table = DAL.Inline.GetDataTable(transaction, "SELECT * FROM zlkROAD_Act51 Order by Code"))
                    {
                        foreach (DataRow dr in table.Rows)
                        {
                            short code = short.Parse(dr[0].ToString());
                            string desc = dr[1].ToString();
                            short weight = short.Parse(dr[3].ToString());
                            // The table name is stored with the row, so Save can tell these codes
                            // apart from equal codes in the other tables.
                            PriorityWeight p = new PriorityWeight("zlkROAD_Act51", code, desc, weight);
                            PropertyEnumerator e = _PropertyGrid_Legal.AppendProperty(rootEnum, code, desc, p, "Weight", "");
                            e.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 200);
                            _PriorityWeights.Add(p);
                        }
                    }
                }, CoreUtils.GlobalUserInfo.ConnectionInfo);

                //
                // Adjust the label column and refresh the control.
                //
                _PropertyGrid_Legal.AdjustLabelColumn();

                _PropertyGrid_Legal.Refresh();
            }
            catch (Exception exp)
            {
                exp.DisplayException(this);
            }
        }


        /// <summary>
        /// Populates the commercial priority.
        /// </summary>
        private void PopulateCommercial()
        {
            try
            {
                //
                // Clear the objects so nothing is added to what already exists.
                //
                _PropertyGrid_Commercial.Clear();

                PropertyEnumerator rootEnum = _PropertyGrid_Commercial.AppendRootCategory(0, "% Commercial Weights");

                DALBase.ExecuteDbTransaction(transaction => {
                    // Unlike the other three tables, the weight here is read from column 4, not
                    // column 3.
                    using (DataTable table = DAL.Inline.GetDataTable(transaction, "SELECT * FROM zlkROAD_CommercialWeights Order by Code"))
                    {
                        foreach (DataRow dr in table.Rows)
                        {
                            short code = short.Parse(dr[0].ToString());
                            string desc = dr[1].ToString();
                            // Column index 4 here; copying a sibling method's 3 would load the
                            // wrong column.
                            short weight = short.Parse(dr[4].ToString());
                            PriorityWeight p = new PriorityWeight("zlkROAD_CommercialWeights", code, desc, weight);
                            PropertyEnumerator e = _PropertyGrid_Commercial.AppendProperty(rootEnum, code, desc, p, "Weight", "");
                            // Uses the same 0..200 range as the other tabs, even though this tab's
                            // heading is a percentage.
                            e.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 200);
                            _PriorityWeights.Add(p);
                        }
                    }
                }, CoreUtils.GlobalUserInfo.ConnectionInfo);

                //
                // Adjust the label column and refresh the control.
                //
                _PropertyGrid_Commercial.AdjustLabelColumn();

                _PropertyGrid_Commercial.Refresh();
            }
            catch (Exception exp)
            {
                exp.DisplayException(this);
            }
        }


        /// <summary>
        /// Populates the Traffic Volume priority.
        /// </summary>
        private void PopulateTrafficVolume()
        {
            try
            {
                //
                // Clear the objects so nothing is added to what already exists.
                //
                _PropertyGrid_TrafficVolume.Clear();

                PropertyEnumerator rootEnum = _PropertyGrid_TrafficVolume.AppendRootCategory(0, "Traffic Volume Weights");

                DALBase.ExecuteDbTransaction(transaction => {
                    // Same layout as the function class and legal tables, with the weight at
                    // column 3.
                    using (DataTable table = DAL.Inline.GetDataTable(transaction, "SELECT * FROM zlkROAD_TrafficVolume Order by Code"))
                    {
                        foreach (DataRow dr in table.Rows)
                        {
                            short code = short.Parse(dr[0].ToString());
                            string desc = dr[1].ToString();
                            short weight = short.Parse(dr[3].ToString());
                            PriorityWeight p = new PriorityWeight("zlkROAD_TrafficVolume", code, desc, weight);
                            PropertyEnumerator e = _PropertyGrid_TrafficVolume.AppendProperty(rootEnum, code, desc, p, "Weight", "");
                            // Same 0..200 limit as the other three grids.
                            e.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 200);
                            // These rows come last in _PriorityWeights, so they are saved last.
                            _PriorityWeights.Add(p);
                        }
                    }
                }, CoreUtils.GlobalUserInfo.ConnectionInfo);

                //
                // Adjust the label column and refresh the control.
                //
                _PropertyGrid_TrafficVolume.AdjustLabelColumn();

                _PropertyGrid_TrafficVolume.Refresh();
            }
            catch (Exception exp)
            {
                exp.DisplayException(this);
            }
        }

        /// <summary>
        /// Toggles the state of the controls with true meaning enable and false meaning disable.
        /// </summary>
        /// <param name="enable">enable or disable the controls.</param>
        private void ToggleControls(bool enable)
        {
            // Called with false before Save starts work and with true in its finally block; the
            // tab control is disabled too, so no other page can be edited meanwhile.
            _SaveButton.Enabled = enable;
            _CalculateButton.Enabled = enable;
            _CancelButton.Enabled = enable;
            _WeightsTabControl.Enabled = enable;
            _PropertyGrid_NFC.Enabled = enable;
            _PropertyGrid_Commercial.Enabled = enable;
            _PropertyGrid_Legal.Enabled = enable;
            _PropertyGrid_TrafficVolume.Enabled = enable;
        }

        /// <summary>
        /// Clean up the objects created within this form.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not from a finalizer, and
            // only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form still releases its own controls, including the grids.
            base.Dispose(disposing);
        }

        #endregion

        #region Designer created code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPriorityWeightsForm));
            this._WeightsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._WeightsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._CalculateButton = new System.Windows.Forms.Button();
            this._WeightsTabControl = new System.Windows.Forms.TabControl();
            this._TabPage_NFC = new System.Windows.Forms.TabPage();
            this._PropertyGrid_NFC = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TabPage_Legal = new System.Windows.Forms.TabPage();
            this._PropertyGrid_Legal = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TabPage_Commercial = new System.Windows.Forms.TabPage();
            this._PropertyGrid_Commercial = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TabPage_TrafficVolume = new System.Windows.Forms.TabPage();
            this._PropertyGrid_TrafficVolume = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._WeightsTableLayoutPanel.SuspendLayout();
            this._WeightsFlowLayoutPanel.SuspendLayout();
            this._WeightsTabControl.SuspendLayout();
            this._TabPage_NFC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_NFC)).BeginInit();
            this._TabPage_Legal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_Legal)).BeginInit();
            this._TabPage_Commercial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_Commercial)).BeginInit();
            this._TabPage_TrafficVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_TrafficVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // _WeightsTableLayoutPanel
            // 
            this._WeightsTableLayoutPanel.ColumnCount = 1;
            this._WeightsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._WeightsTableLayoutPanel.Controls.Add(this._WeightsFlowLayoutPanel, 0, 1);
            this._WeightsTableLayoutPanel.Controls.Add(this._WeightsTabControl, 0, 0);
            this._WeightsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._WeightsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._WeightsTableLayoutPanel.Name = "_WeightsTableLayoutPanel";
            this._WeightsTableLayoutPanel.RowCount = 2;
            this._WeightsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._WeightsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._WeightsTableLayoutPanel.Size = new System.Drawing.Size(292, 293);
            this._WeightsTableLayoutPanel.TabIndex = 0;
            // 
            // _WeightsFlowLayoutPanel
            // 
            this._WeightsFlowLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._WeightsFlowLayoutPanel.AutoSize = true;
            this._WeightsFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._WeightsFlowLayoutPanel.Controls.Add(this._CancelButton);
            this._WeightsFlowLayoutPanel.Controls.Add(this._SaveButton);
            this._WeightsFlowLayoutPanel.Controls.Add(this._CalculateButton);
            this._WeightsFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._WeightsFlowLayoutPanel.Location = new System.Drawing.Point(32, 257);
            this._WeightsFlowLayoutPanel.Name = "_WeightsFlowLayoutPanel";
            this._WeightsFlowLayoutPanel.Size = new System.Drawing.Size(257, 33);
            this._WeightsFlowLayoutPanel.TabIndex = 0;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._CancelButton.Location = new System.Drawing.Point(184, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
            this._CancelButton.Size = new System.Drawing.Size(70, 27);
            this._CancelButton.TabIndex = 2;
            this._CancelButton.Text = "Close";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.AutoSize = true;
            this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._SaveButton.Location = new System.Drawing.Point(116, 3);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
            this._SaveButton.Size = new System.Drawing.Size(62, 27);
            this._SaveButton.TabIndex = 1;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._Save_Click);
            // 
            // _CalculateButton
            // 
            this._CalculateButton.AutoSize = true;
            this._CalculateButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CalculateButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._CalculateButton.Location = new System.Drawing.Point(3, 3);
            this._CalculateButton.Name = "_CalculateButton";
            this._CalculateButton.Padding = new System.Windows.Forms.Padding(2);
            this._CalculateButton.Size = new System.Drawing.Size(107, 27);
            this._CalculateButton.TabIndex = 3;
            this._CalculateButton.Text = "Apply Calculation";
            this._CalculateButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CalculateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CalculateButton.UseVisualStyleBackColor = true;
            this._CalculateButton.Click += new System.EventHandler(this._CalculateButton_Click);
            // 
            // _WeightsTabControl
            // 
            this._WeightsTabControl.Controls.Add(this._TabPage_NFC);
            this._WeightsTabControl.Controls.Add(this._TabPage_Legal);
            this._WeightsTabControl.Controls.Add(this._TabPage_Commercial);
            this._WeightsTabControl.Controls.Add(this._TabPage_TrafficVolume);
            this._WeightsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._WeightsTabControl.Location = new System.Drawing.Point(3, 3);
            this._WeightsTabControl.Name = "_WeightsTabControl";
            this._WeightsTabControl.SelectedIndex = 0;
            this._WeightsTabControl.Size = new System.Drawing.Size(286, 248);
            this._WeightsTabControl.TabIndex = 1;
            // 
            // _TabPage_NFC
            // 
            this._TabPage_NFC.Controls.Add(this._PropertyGrid_NFC);
            this._TabPage_NFC.Location = new System.Drawing.Point(4, 22);
            this._TabPage_NFC.Name = "_TabPage_NFC";
            this._TabPage_NFC.Padding = new System.Windows.Forms.Padding(3);
            this._TabPage_NFC.Size = new System.Drawing.Size(278, 222);
            this._TabPage_NFC.TabIndex = 0;
            this._TabPage_NFC.Text = "Function Class";
            this._TabPage_NFC.UseVisualStyleBackColor = true;
            // 
            // _PropertyGrid_NFC
            // 
            this._PropertyGrid_NFC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGrid_NFC.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid_NFC.GridColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._PropertyGrid_NFC.Location = new System.Drawing.Point(3, 3);
            this._PropertyGrid_NFC.Name = "_PropertyGrid_NFC";
            this._PropertyGrid_NFC.SelectedNotFocusedBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._PropertyGrid_NFC.Size = new System.Drawing.Size(272, 216);
            this._PropertyGrid_NFC.TabIndex = 0;
            this._PropertyGrid_NFC.Text = "_PropertyGrid_NFC";
            this._PropertyGrid_NFC.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            // 
            // _TabPage_Legal
            // 
            this._TabPage_Legal.Controls.Add(this._PropertyGrid_Legal);
            this._TabPage_Legal.Location = new System.Drawing.Point(4, 22);
            this._TabPage_Legal.Name = "_TabPage_Legal";
            this._TabPage_Legal.Padding = new System.Windows.Forms.Padding(3);
            this._TabPage_Legal.Size = new System.Drawing.Size(288, 370);
            this._TabPage_Legal.TabIndex = 1;
            this._TabPage_Legal.Text = "Legal System";
            this._TabPage_Legal.UseVisualStyleBackColor = true;
            // 
            // _PropertyGrid_Legal
            // 
            this._PropertyGrid_Legal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGrid_Legal.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid_Legal.GridColor = System.Drawing.Color.PaleTurquoise;
            this._PropertyGrid_Legal.Location = new System.Drawing.Point(3, 3);
            this._PropertyGrid_Legal.Name = "_PropertyGrid_Legal";
            this._PropertyGrid_Legal.SelectedNotFocusedBackColor = System.Drawing.Color.PaleTurquoise;
            this._PropertyGrid_Legal.Size = new System.Drawing.Size(282, 364);
            this._PropertyGrid_Legal.TabIndex = 1;
            this._PropertyGrid_Legal.Text = "_PropertyGrid_Legal";
            // 
            // _TabPage_Commercial
            // 
            this._TabPage_Commercial.Controls.Add(this._PropertyGrid_Commercial);
            this._TabPage_Commercial.Location = new System.Drawing.Point(4, 22);
            this._TabPage_Commercial.Name = "_TabPage_Commercial";
            this._TabPage_Commercial.Padding = new System.Windows.Forms.Padding(3);
            this._TabPage_Commercial.Size = new System.Drawing.Size(288, 370);
            this._TabPage_Commercial.TabIndex = 2;
            this._TabPage_Commercial.Text = "% Commercial";
            this._TabPage_Commercial.UseVisualStyleBackColor = true;
            // 
            // _PropertyGrid_Commercial
            // 
            this._PropertyGrid_Commercial.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGrid_Commercial.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid_Commercial.GridColor = System.Drawing.Color.LightGoldenrodYellow;
            this._PropertyGrid_Commercial.Location = new System.Drawing.Point(3, 3);
            this._PropertyGrid_Commercial.Name = "_PropertyGrid_Commercial";
            this._PropertyGrid_Commercial.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._PropertyGrid_Commercial.SelectedNotFocusedBackColor = System.Drawing.Color.LightGoldenrodYellow;
            this._PropertyGrid_Commercial.Size = new System.Drawing.Size(282, 364);
            this._PropertyGrid_Commercial.TabIndex = 0;
            this._PropertyGrid_Commercial.Text = "_PropertyGrid_Commercial";
            // 
            // _TabPage_TrafficVolume
            // 
            this._TabPage_TrafficVolume.Controls.Add(this._PropertyGrid_TrafficVolume);
            this._TabPage_TrafficVolume.Location = new System.Drawing.Point(4, 22);
            this._TabPage_TrafficVolume.Name = "_TabPage_TrafficVolume";
            this._TabPage_TrafficVolume.Padding = new System.Windows.Forms.Padding(3);
            this._TabPage_TrafficVolume.Size = new System.Drawing.Size(288, 370);
            this._TabPage_TrafficVolume.TabIndex = 2;
            this._TabPage_TrafficVolume.Text = "Traffic Volume";
            this._TabPage_TrafficVolume.UseVisualStyleBackColor = true;
            // 
            // _PropertyGrid_TrafficVolume
            // 
            this._PropertyGrid_TrafficVolume.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGrid_TrafficVolume.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid_TrafficVolume.GridColor = System.Drawing.Color.LightGoldenrodYellow;
            this._PropertyGrid_TrafficVolume.Location = new System.Drawing.Point(3, 3);
            this._PropertyGrid_TrafficVolume.Name = "_PropertyGrid_TrafficVolume";
            this._PropertyGrid_TrafficVolume.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._PropertyGrid_TrafficVolume.SelectedNotFocusedBackColor = System.Drawing.Color.LightGoldenrodYellow;
            this._PropertyGrid_TrafficVolume.Size = new System.Drawing.Size(282, 364);
            this._PropertyGrid_TrafficVolume.TabIndex = 0;
            this._PropertyGrid_TrafficVolume.Text = "_PropertyGrid_TrafficVolume";
            // 
            // EditPriorityWeightsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 423);
            this.Controls.Add(this._WeightsTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditPriorityWeightsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customize Road Priority Weights";
            this.Load += new System.EventHandler(this.EditPriorityWeightsForm_Load);
            this._WeightsTableLayoutPanel.ResumeLayout(false);
            this._WeightsTableLayoutPanel.PerformLayout();
            this._WeightsFlowLayoutPanel.ResumeLayout(false);
            this._WeightsFlowLayoutPanel.PerformLayout();
            this._WeightsTabControl.ResumeLayout(false);
            this._TabPage_NFC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_NFC)).EndInit();
            this._TabPage_Legal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_Legal)).EndInit();
            this._TabPage_Commercial.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_Commercial)).EndInit();
            this._TabPage_TrafficVolume.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_TrafficVolume)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
