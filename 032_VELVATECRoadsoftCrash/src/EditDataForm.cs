/*
 * Shows a dialog that lists chosen fields of one crash record in a SmartPropertyGrid so the user
 * can edit them. The constructor builds the controls, stores the crash and then calls
 * PopulateData. PopulateData clears the grid and appends root categories whose rows are bound to
 * the crash object by property name. Boolean rows get Yes/No display labels, and the vehicle 2 and
 * 3 categories appear only when the crash reports enough vehicles. Save and Cancel only set
 * DialogResult, and neither copies any data.
 */
using DALRINOR.Common.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// Each instance edits one crash, which is fixed at construction; there is no way to swap the
    /// crash later.
    /// </summary>
    public class EditDataForm : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
    {
        /// <summary>
        /// The crash that every grid row targets. It is set once in the constructor and may be
        /// null, in which case the grid shows a placeholder category instead of fields.
        /// </summary>
        private VELVATEC.Roadsoft.Crash.OM.Crash _Crash = null;

        /// <summary>
        /// Designer component container, disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components = null;
        private TableLayoutPanel _TableLayoutPanel;
        /// <summary>
        /// Grid that shows and edits the crash fields; PopulateData fills all of its content.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private Button _Cancel;
        private Button _Save;

        public EditDataForm(VELVATEC.Roadsoft.Crash.OM.Crash crash)
        {
            // Must run first, because it creates _SmartPropertyGrid and both buttons, which the
            // next lines and PopulateData use.
            InitializeComponent();
            this._Cancel.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            this._Save.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

            // Store the given crash for later modification
            _Crash = crash;

            // Fill the GUI with the crash current crash values
            PopulateData();
        }

        #region Events

        /// <summary>
        /// Sets Cancel and closes the form; the button's designer DialogResult is also Cancel, so
        /// the outcome is the same either way. Any exception is passed with this form to
        /// CommonUtils.DisplayException.
        /// </summary>
        private void _Cancel_Click(Object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ee)
            {
                CommonUtils.DisplayException(ee, this);
            }
        }

        /// <summary>
        /// Only sets DialogResult to OK; when the form is shown with ShowDialog, setting it hides
        /// the form, so no Close call is needed here. No values are copied, because the rows were
        /// bound to _Crash by property name in PopulateData.
        /// </summary>
        private void _Save_Click(Object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ee)
            {
                CommonUtils.DisplayException(ee, this);
            }
        }
        #endregion // Events

        #region Properties

        /// <summary>
        /// Populate the view with the current crash's values
        /// </summary>
        private void PopulateData()
        {
            // Resets the title on each fill, to the same text the designer sets.
            this.Text = "Editable Crash Data";

            // Clearing first keeps a repeated call from appending every category a second time.
            _SmartPropertyGrid.Clear();
            // Passed unchanged as the second argument of every AppendProperty call and never
            // modified.
            int level = 0;

            if (_Crash != null)
            {
                //->> Location/Time Details ------------------------
                PropertyEnumerator e1 = _SmartPropertyGrid.AppendRootCategory(0, "Location/Time Details");

                // Each call gives the label, the target object _Crash and the name of the _Crash
                // property the row shows. The name is a string, so a misspelled one is not caught
                // at compile time.
                _SmartPropertyGrid.AppendProperty(e1, level, "Area Code", _Crash, "AreaCode", "");
                _SmartPropertyGrid.AppendProperty(e1, level, "Area Type", _Crash, "AreaType", "");

                _SmartPropertyGrid.AppendProperty(e1, level, "Route Class", _Crash, "RouteClass", "");
                _SmartPropertyGrid.AppendProperty(e1, level, "Route Number", _Crash, "RouteNo", "");

                PropertyEnumerator pe1_3 = _SmartPropertyGrid.AppendProperty(e1, level, "Trunkline", _Crash, "Trunkline", "");
                // Pairs each bool value with its display text, so the row shows Yes or No instead
                // of True or False; the same pattern repeats for every involvement flag below.
                pe1_3.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });
                //<<- Location/Time Details ------------------------

                //->> Crash Information ------------------------
                PropertyEnumerator e2 = _SmartPropertyGrid.AppendRootCategory(0, "Crash Information");


                _SmartPropertyGrid.AppendProperty(e2, level, "Crash Type", _Crash, "CrashType", "");
                //<<- Crash Information ------------------------                                

                //->> Road Details ------------------------
                PropertyEnumerator e3 = _SmartPropertyGrid.AppendRootCategory(0, "Road Details");

                _SmartPropertyGrid.AppendProperty(e3, level, "Weather", _Crash, "Weather", "");
                _SmartPropertyGrid.AppendProperty(e3, level, "Lighting", _Crash, "Lighting", "");
                _SmartPropertyGrid.AppendProperty(e3, level, "Surface Condition", _Crash, "SurfCond", "");
                _SmartPropertyGrid.AppendProperty(e3, level, "Relationship to Road", _Crash, "WhereOnRoad", "");
                _SmartPropertyGrid.AppendProperty(e3, level, "Traffic Control Device", _Crash, "TrfCtrlDev", "");

                _SmartPropertyGrid.AppendProperty(e3, level, "Speed Limit Posted", _Crash, "SpdLmtPosted", "");
                _SmartPropertyGrid.AppendProperty(e3, level, "Speed Limit", _Crash, "SpeedLimit", "");

                _SmartPropertyGrid.AppendProperty(e3, level, "Work Zone Type", _Crash, "WorkZoneType", "");
                _SmartPropertyGrid.AppendProperty(e3, level, "Work Zone Activity", _Crash, "WorkZoneAct", "");
                //<<- Road Details ------------------------

                //->> Crash Involvements ------------------------
                PropertyEnumerator e4 = _SmartPropertyGrid.AppendRootCategory(0, "Crash Involvements");

                PropertyEnumerator pe4_1_1 = _SmartPropertyGrid.AppendProperty(e4, level, "Animal", _Crash, "Animal", "");
                pe4_1_1.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_2 = _SmartPropertyGrid.AppendProperty(e4, level, "Bicyclist", _Crash, "Bicycle", "");
                pe4_1_2.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_3 = _SmartPropertyGrid.AppendProperty(e4, level, "Emergency Vehicle", _Crash, "EmergVeh", "");
                pe4_1_3.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_4 = _SmartPropertyGrid.AppendProperty(e4, level, "Farm Equipment", _Crash, "FarmEquip", "");
                pe4_1_4.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_5 = _SmartPropertyGrid.AppendProperty(e4, level, "Motorcycle", _Crash, "MotorCycl", "");
                pe4_1_5.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_6 = _SmartPropertyGrid.AppendProperty(e4, level, "Off Road Vehicle", _Crash, "OffRdVeh", "");
                pe4_1_6.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_7 = _SmartPropertyGrid.AppendProperty(e4, level, "Pedestian", _Crash, "Pedstrian", "");
                pe4_1_7.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_8 = _SmartPropertyGrid.AppendProperty(e4, level, "School Bus", _Crash, "SchoolBus", "");
                pe4_1_8.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_9 = _SmartPropertyGrid.AppendProperty(e4, level, "Snowmobile", _Crash, "Snwmobile", "");
                pe4_1_9.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_10 = _SmartPropertyGrid.AppendProperty(e4, level, "Train", _Crash, "Train", "");
                pe4_1_10.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

                PropertyEnumerator pe4_1_11 = _SmartPropertyGrid.AppendProperty(e4, level, "Truck or Bus", _Crash, "TruckBus", "");
                pe4_1_11.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });
                //<<- Crash Involvements ------------------------

                //->> Vehicle 1 Details ------------------------
                PropertyEnumerator e5 = _SmartPropertyGrid.AppendRootCategory(0, "Vehicle 1 Details");

                // Vehicle 1 is shown for every non-null crash, whatever NoOfVeh holds.
                _SmartPropertyGrid.AppendProperty(e5, level, "Direction", _Crash, "V1Directn", "");
                //<<- Vehicle 1 Details ------------------------

                //->> Vehicle 2 Details ------------------------
                if (_Crash.NoOfVeh > 1)
                {
                    // Reached only when NoOfVeh > 1. For example, NoOfVeh = 2 gives the Vehicle 1
                    // and Vehicle 2 categories, while 0 or 1 gives only Vehicle 1.
                    PropertyEnumerator e6 = _SmartPropertyGrid.AppendRootCategory(0, "Vehicle 2 Details");
                    _SmartPropertyGrid.AppendProperty(e6, level, "Direction", _Crash, "V2Directn", "");
                }
                //<<- Vehicle 2 Details ------------------------

                //->> Vehicle 3 Details ------------------------
                if (_Crash.NoOfVeh > 2)
                {
                    // Needs NoOfVeh > 2; a crash with 5 vehicles still shows only three vehicle
                    // categories.
                    PropertyEnumerator e7 = _SmartPropertyGrid.AppendRootCategory(0, "Vehicle 3 Details");
                    _SmartPropertyGrid.AppendProperty(e7, level, "Direction", _Crash, "V3Directn", "");
                }
                //<<- Vehicle 3 Details ------------------------              
            }
            else
            {
                // Placeholder for a null crash. The early return skips the resize and grid layout
                // calls, so the form keeps its designer client size of 327 by 434.
                _SmartPropertyGrid.AppendRootCategory(0, "No Crash Selected");
                return;
            }

            // Enlarges the form from its designer size to make room for the filled grid.
            this.Height = 715;
            this.Width = 400;

            // Expands every category, fits the label column to the labels and redraws. These run
            // after all rows are appended so they cover the full set.
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.Refresh();
        }
        #endregion // Properties

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on an explicit Dispose, not when called with
            // disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-column, two-row table that fills the form. The grid spans both columns of
        /// the top row, and the top row and left column take the spare space. Save and Cancel sit
        /// in the bottom row, both anchored right. Layout is suspended and the grid's
        /// BeginInit/EndInit bracket the settings so they apply as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDataForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._Cancel = new System.Windows.Forms.Button();
            this._Save = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Cancel, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._Save, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(327, 434);
            this._TableLayoutPanel.TabIndex = 11;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(321, 395);
            this._SmartPropertyGrid.TabIndex = 4;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyInChildControls;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
            // 
            // _Cancel
            // 
            this._Cancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Cancel.Location = new System.Drawing.Point(249, 404);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Size = new System.Drawing.Size(75, 27);
            this._Cancel.TabIndex = 7;
            this._Cancel.Text = "Cancel";
            this._Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _Save
            // 
            this._Save.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Save.Location = new System.Drawing.Point(168, 404);
            this._Save.Name = "_Save";
            this._Save.Size = new System.Drawing.Size(75, 27);
            this._Save.TabIndex = 8;
            this._Save.Text = "Save";
            this._Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Save.UseVisualStyleBackColor = true;
            this._Save.Click += new System.EventHandler(this._Save_Click);
            // 
            // EditDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 434);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Editable Crash Data";
            this._TableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
