/*
 * Hosts a strategy selection control in a dialog and opens a comparison window for the strategies
 * the user picks. The constructor shows a wait cursor and disables OK. When the form is shown, the
 * control is loaded from the strategy data manager, and its selection events are wired to switch
 * OK on and off. The list can also be narrowed to the manager's own strategy. OK gathers the
 * control's results, opens a StrategyCompareDockParent with them and the same manager, then closes
 * this form.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using VELVATEC.Roadsoft.Road.Forms;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// A form that allows the user to select multiple strategies. Basically a window for CompareStrategySelectionControl
    /// </summary>
    public class CompareStrategiesSelectionForm : RSLDCBaseForm
    {
        /// <summary>
        /// Kept from the constructor so the control can be loaded later in the Shown handler, and
        /// passed on to the comparison window.
        /// </summary>
        private StrategyDataManager _StrategyDataManager;
        /// <summary>
        /// Read once in the Shown handler, after the control is loaded.
        /// </summary>
        private bool _LimitOnStartup;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _ComparisonTableLayoutPanel;
        private System.Windows.Forms.Button _OkButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.FlowLayoutPanel _ButtonFlowLayoutPanel;
        private CompareStrategySelectionControl _CompareStrategySelectionControl_Form;

        /// <summary>
        /// The final list of strategies the user will have selected to compare.
        /// </summary>
        public List<OM.Strategy.Strategy> ResultingStrategies { get; set; }

        /// <summary>
        /// A form that allows the user to select multiple strategies.
        /// </summary>
        /// <param name="sdm">The strategy data manager that contains the selected strategy.</param>
        /// <param name="limitToSelectedStrategyInSDM">Determines whether the list is limited to the strategy of the strategy data manager.</param>
        public CompareStrategiesSelectionForm(StrategyDataManager sdm, bool limitToSelectedStrategyInSDM)
        {
            InitializeComponent();

            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _OkButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            // The wait cursor stays up until the Shown handler's finally block puts back the
            // default one.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            _StrategyDataManager = sdm;
            // OK stays disabled until the control raises HasSelection, so the button cannot be
            // used before anything is chosen.
            _OkButton.Enabled = false;
            _LimitOnStartup = limitToSelectedStrategyInSDM;
        }

        /// <summary>
        /// The control is loaded here rather than in the constructor. Any exception is shown to the
        /// user, and the cursor is reset even on failure.
        /// </summary>
        private void CompareStrategiesSelectionForm_Shown(object sender, EventArgs e)
        {
            try
            {
                this.CenterToParent();

                _CompareStrategySelectionControl_Form.LoadControl(_StrategyDataManager);
                // Handlers are attached after LoadControl, so selection events raised while
                // loading do not reach these handlers.
                _CompareStrategySelectionControl_Form.HasSelection += new EventHandler(_CompareStrategySelectionControl_Form_HasSelection);
                _CompareStrategySelectionControl_Form.SelectionCleared += new EventHandler(_CompareStrategySelectionControl_Form_SelectionCleared);
                // Limiting runs after loading, so it narrows a list that is already filled.
                if (_LimitOnStartup)
                {
                    _CompareStrategySelectionControl_Form.LimitListExclusivelyTo(_StrategyDataManager.Strategy);
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #region Form Events

        private void _CompareStrategySelectionControl_Form_SelectionCleared(object sender, EventArgs e)
        {
            _OkButton.Enabled = false;
        }

        private void _CompareStrategySelectionControl_Form_HasSelection(object sender, EventArgs e)
        {
            _OkButton.Enabled = true;
        }

        private void _OkButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets a caller that showed this form as a dialog
            // see OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            ResultingStrategies = new List<OM.Strategy.Strategy>();
            ResultingStrategies = _CompareStrategySelectionControl_Form.GetResults();
            // The comparison window is shown before this form closes, and it takes the same data
            // manager that was passed to this form.
            StrategyCompareDockParent f = new StrategyCompareDockParent(ResultingStrategies, _StrategyDataManager);
            f.Show();

            this.Close();
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareStrategiesSelectionForm));
            this._ComparisonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._CompareStrategySelectionControl_Form = new CompareStrategySelectionControl();
            this._ButtonFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OkButton = new System.Windows.Forms.Button();
            this._ComparisonTableLayoutPanel.SuspendLayout();
            this._ButtonFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ComparisonTableLayoutPanel
            // 
            this._ComparisonTableLayoutPanel.AllowDrop = true;
            this._ComparisonTableLayoutPanel.ColumnCount = 1;
            this._ComparisonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ComparisonTableLayoutPanel.Controls.Add(this._CompareStrategySelectionControl_Form, 0, 0);
            this._ComparisonTableLayoutPanel.Controls.Add(this._ButtonFlowLayoutPanel, 0, 1);
            this._ComparisonTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ComparisonTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._ComparisonTableLayoutPanel.Name = "_ComparisonTableLayoutPanel";
            this._ComparisonTableLayoutPanel.Padding = new System.Windows.Forms.Padding(1);
            this._ComparisonTableLayoutPanel.RowCount = 2;
            this._ComparisonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ComparisonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ComparisonTableLayoutPanel.Size = new System.Drawing.Size(776, 489);
            this._ComparisonTableLayoutPanel.TabIndex = 3;
            // 
            // _CompareStrategySelectionControl_Form
            // 
            this._CompareStrategySelectionControl_Form.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CompareStrategySelectionControl_Form.Location = new System.Drawing.Point(4, 4);
            this._CompareStrategySelectionControl_Form.Name = "_CompareStrategySelectionControl_Form";
            this._CompareStrategySelectionControl_Form.Size = new System.Drawing.Size(768, 450);
            this._CompareStrategySelectionControl_Form.TabIndex = 6;
            // 
            // _ButtonFlowLayoutPanel
            // 
            this._ButtonFlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonFlowLayoutPanel.AutoSize = true;
            this._ButtonFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ButtonFlowLayoutPanel.Controls.Add(this._CancelButton);
            this._ButtonFlowLayoutPanel.Controls.Add(this._OkButton);
            this._ButtonFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._ButtonFlowLayoutPanel.Location = new System.Drawing.Point(613, 457);
            this._ButtonFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._ButtonFlowLayoutPanel.Name = "_ButtonFlowLayoutPanel";
            this._ButtonFlowLayoutPanel.Size = new System.Drawing.Size(162, 31);
            this._ButtonFlowLayoutPanel.TabIndex = 5;
            // 
            // _CancelButton
            // 
            this._CancelButton.Location = new System.Drawing.Point(84, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(75, 25);
            this._CancelButton.TabIndex = 3;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _OkButton
            // 
            this._OkButton.Location = new System.Drawing.Point(3, 3);
            this._OkButton.Name = "_OkButton";
            this._OkButton.Size = new System.Drawing.Size(75, 25);
            this._OkButton.TabIndex = 4;
            this._OkButton.Text = "OK";
            this._OkButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OkButton.UseVisualStyleBackColor = true;
            this._OkButton.Click += new System.EventHandler(this._OkButton_Click);
            // 
            // CompareStrategiesSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 489);
            this.Controls.Add(this._ComparisonTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "CompareStrategiesSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Compare Strategies Selection";
            this.Shown += new System.EventHandler(this.CompareStrategiesSelectionForm_Shown);
            this._ComparisonTableLayoutPanel.ResumeLayout(false);
            this._ComparisonTableLayoutPanel.PerformLayout();
            this._ButtonFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
