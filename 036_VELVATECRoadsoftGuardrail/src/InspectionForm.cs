/*
 * Shows the inspections of the guardrail selected in the shared GuardrailDataManager as a docked
 * property grid. Each inspection gets one root category, with replacement and accident
 * subcategories. PopulateData rebuilds the whole grid from Inspection.GetInspections. It runs from
 * the constructor, on guardrail selection changes, and after an add, an edit or a confirmed
 * delete. Every bound value gets an in-place button captioned "Edit" that opens ActivityForm for
 * its inspection, and a hyperlink row per inspection deletes it through a stored procedure. The
 * read-only flag disables the grid on load and keeps the add button disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Guardrail
{
    // ReSharper disable once InconsistentNaming
    internal class InspectionForm : RSLDCBaseDockableForm
    {
        #region BaseProeprty and field help strings and member vars
        /// <summary>
        /// These help strings are passed as the last argument of AppendProperty or
        /// AppendHyperLinkProperty in PopulateData and are shown as the row's comment text in the
        /// grid's comments pane, which InitializeComponent makes visible.
        /// </summary>
        private const string INSP_PEOPLE_HELP =
            "Person or people doing the inspection";

        /// <summary>
        /// Text for the Condition row; the \r\n\n separators leave a blank line between the
        /// condition choices.
        /// </summary>
        private const string GFP_HELP = //Condition
            "Replace Critical - Guardrail or end treatment damage is so severe that it no longer functions as designed or has become a hazard to the traveling public" +
            "\r\n\n" +
            "Replace Moderate - Guardrail or end treatment is obviously damaged but will still perform as designed for most traffic conditions" +
            "\r\n\n" +
            "Satisfactory - Guardrail or end treatment damage is non-existent or minor and though in some cases not aesthetically pleasing, it will still perform its intended function" +
            "\r\n\n" +
            "System Change - Guardrail not meeting a current standard to be replaced" +
            "\r\n" +
            "Maintain - Any type of guardrail maintenance";

        private const string INSP_MEMO_HELP = //Memo
            "Any additional detail pertaining to the inspection";

        private const string BEAMLENGTH_HELP = //BeamLength
            "Length of straight beam needed to replace existing beam";

        private const string CURVEDLENGTH_HELP = //CurvedBeamLength
            "Length of curved beam needed to replace existing beam";

        private const string RADIUS_HELP = //EstimRadius
            "Filled when curved beam needs to be replaced.  It is an estimate of the amount of curve needed.";

        private const string POST_HELP = //Posts
            "A count of posts which need to be replaced";

        private const string TERMINAL_HELP = //Terminals
            "A count of end terminals which need to be replaced";

        private const string REFLECTOR_HELP = //Reflectors
            "A count of reflectors which need to be replaced";

        private const string ATTENUATOR_HELP = //ReplaceAttenuator
            "Yes if attenuator needs to be replaced";

        private const string ANCHOR_HELP = //Anchor
            "A place to note anchorage detail for cases where guardrail connects to bridge barrier railing or fillerwalls";

        private const string TRAFFICCTL_HELP = //TrafficCtl
            "A place to note any specifics regarding traffic control to ensure safety of motorists and workers during time of guardrail repair";

        private const string ACCIDENTDATE_HELP = //AccidentDate
            "Date accident took place";

        private const string POLICE_HELP = //PoliceRptNum
            "Police report number pertaining to accident which damaged guardrail";

        /// <summary>
        /// Used by the per-inspection hyperlink row, which is not bound to any Inspection property.
        /// </summary>
        private const string DELETE_HELP = //Delete
            "Delete this inspection from the database. This action cannot be undone.";

        /// <summary>
        /// Source of the selected guardrail; the form subscribes to its GuardrailSelectionChanged
        /// in the constructor and detaches in Dispose.
        /// </summary>
        private readonly GuardrailDataManager _GuardrailDataManager;
        private readonly ViewManager _ViewManager;
        /// <summary>
        /// Read by PopulateData to decide whether the add button may be enabled, and by the Load
        /// handler to disable the grid.
        /// </summary>
        private readonly bool _ReadOnly;
        /// <summary>
        /// Inspections loaded for the current guardrail by the latest PopulateData; replaced on
        /// each rebuild.
        /// </summary>
        private IEnumerable<Inspection> _Inspection;
        #endregion

        #region GUI stuff

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Button _AddInspectionButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        public InspectionForm(GuardrailDataManager GuardrailDataManager, ViewManager viewmanager, bool readOnly)
        {
            // The controls exist only after InitializeComponent, so the button image, grid style
            // and event hookups must come after it.
            InitializeComponent();

            _AddInspectionButton.Image = Shared.Properties.Resources.add;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SmartPropertyGrid.SetTabStopOnUnits();

            _GuardrailDataManager = GuardrailDataManager;
            _ViewManager = viewmanager;
            _ReadOnly = readOnly;

            // HyperLinkPropertyClicked is wired in InitializeComponent instead of here.
            _GuardrailDataManager.GuardrailSelectionChanged += _GuardrailDataManager_GuardrailSelectionChanged;
            _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
            _SmartPropertyGrid.PropertyButtonClicked += _SmartPropertyGrid_PropertyButtonClicked;

            // Runs after _ReadOnly is set, since PopulateData reads it; CurrentGuardrailData.ID is
            // read directly here, so a guardrail is expected to be selected when the form is
            // created.
            PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);
        }

        private void _AddInspectionButton_Click(object sender, EventArgs e)
        {
            try
            {
                // With no guardrail selected the click does nothing.
                if (_GuardrailDataManager.CurrentGuardrailData == null)
                    return;

                // The dialog is modal, so the reload below runs only after it closes and picks up
                // any inspection saved in it.
                using (var f = new ActivityForm(ActivityFormLoad.InspectionAdd, _GuardrailDataManager.CurrentGuardrailData))
                    f.ShowDialog();

                PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void InspectionForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Disabling the grid blocks the Edit buttons and the delete hyperlink;
                // DisabledForeColor set in InitializeComponent draws the values in RoyalBlue.
                if (_ReadOnly)
                {
                    _SmartPropertyGrid.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        #endregion

        #region Event Handlers and populate the boxes
        private void _GuardrailDataManager_GuardrailSelectionChanged(OM.Guardrail previousGuardrail)
        {
            try
            {
                // The placeholder shows at once; when a guardrail is selected, PopulateData clears
                // it again and draws that guardrail's inspections or its own empty message.
                _SmartPropertyGrid.Clear();
                _SmartPropertyGrid.AppendRootCategory(0, "No Inspections Found");

                if (_GuardrailDataManager.CurrentGuardrailData == null)
                {
                    // With no guardrail the add button is disabled and this placeholder remains.
                    _AddInspectionButton.Enabled = false;
                    return;
                }
                PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// The hyperlink row was appended with the inspection's ID, so e.PropertyEnum.Property.Id
        /// is the ID handed to the delete procedure.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // Any answer but Yes leaves the inspection in place.
                if (MessageBox.Show(@"Delete Inspection?", @"Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) return;

                // The using block disposes the connection even when the delete throws and the
                // Close below is skipped.
                using (var cbConnection = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    cbConnection.Open();
                    try
                    {
                        Common.DB.DALUtils.Procs.ExecuteNonQuery(cbConnection, "GRAILInspection_Delete", "@ID", e.PropertyEnum.Property.Id);
                    }
                    catch (Exception ex)
                    {
                        // The outer catch shows this wrapped error, and the grid is not reloaded
                        // in that case.
                        throw new GuardrailOMException("Failed deleting Guardrail inspection from the database.", ex);
                    }
                    cbConnection.Close();
                }
                // Rebuilds the grid so the deleted inspection's category disappears.
                PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // PopulateData gives every bound row the registered "button" feel; when such a
                // row's in-place button appears it is captioned "Edit".
                if (e.InPlaceCtrl is PropInPlaceButton)
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                // Every row of an inspection, subcategories included, was appended with that
                // inspection's ID, so the clicked row's Id picks the inspection to edit whichever
                // field was clicked.
                using (var f = new ActivityForm(ActivityFormLoad.InspectionEdit, _GuardrailDataManager.CurrentGuardrailData, e.PropertyEnum.Property.Id))
                    f.ShowDialog(this);

                PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Clears and rebuilds the grid for CurrentGuardrailData, so previous categories never
        /// linger.
        /// </summary>
        private void PopulateData(int grailID)
        {
            // The add button starts disabled and is enabled only once a guardrail is known and the
            // form is writable.
            _AddInspectionButton.Enabled = false;
            _SmartPropertyGrid.Clear();

            if (_GuardrailDataManager.CurrentGuardrailData == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Guardrail Selected");
                return;
            }

            if (!_ReadOnly)
                _AddInspectionButton.Enabled = true;

            var currentGRId = _GuardrailDataManager.CurrentGuardrailData.ID;

            _Inspection = Inspection.GetInspections(currentGRId);

            // With no inspections a single placeholder category is shown and the label column is
            // not adjusted.
            if (_Inspection.Count() <= 0)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No inspections entered");
                return;
            }
            else
            {
                foreach (var i in _Inspection)
                {
                    // Each inspection becomes a root category keyed by its ID and labelled with
                    // its inspect date; the fourth and fifth arguments of AppendProperty bind a
                    // row to the named property of the Inspection object i.
                    var rc = _SmartPropertyGrid.AppendRootCategory(i.ID, i.InspectDate.ToShortDateString());
                    var p = _SmartPropertyGrid.AppendProperty(rc, i.ID, "Inspector(s)", i, "Inspectors", INSP_PEOPLE_HELP);
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(rc, i.ID, "Guardrail Condition", i, "Condition", GFP_HELP);
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(rc, i.ID, "Memo", i, "Memo", INSP_MEMO_HELP);
                    // Memo is drawn as a multiline editor three rows tall.
                    p.Property.Look = new PropertyMultilineEditLook();
                    p.Property.HeightMultiplier = 3;
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                    PropertyEnumerator sc = _SmartPropertyGrid.AppendSubCategory(rc, i.ID, "Replacement Detail");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Length of Beam Needed", i, "BeamLength", BEAMLENGTH_HELP);
                    // AddValue attaches FlatUnit as a second "unit" value so PropertyUnitLook
                    // shows the length with its unit; the curved beam and radius rows do the same
                    // with CurvedUnit and RadiusUnit.
                    p.Property.AddValue("unit", i, "FlatUnit", null);
                    p.Property.Look = new PropertyUnitLook();
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Length of Curved Beam Needed", i, "CurvedBeamLength", CURVEDLENGTH_HELP);
                    p.Property.AddValue("unit", i, "CurvedUnit", null);
                    p.Property.Look = new PropertyUnitLook();
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Estimated Radius", i, "EstimRadius", RADIUS_HELP);
                    p.Property.AddValue("unit", i, "RadiusUnit", null);
                    p.Property.Look = new PropertyUnitLook();
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Number of Posts", i, "Posts", POST_HELP);
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Number of Terminals", i, "Terminals", TERMINAL_HELP);
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Reflectors Needed", i, "Reflectors", REFLECTOR_HELP);
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Replace Attenuator", i, "ReplaceAttenuator", ATTENUATOR_HELP);
                    // The boolean is shown as Yes for true and No for false.
                    p.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Type of end anchor needed", i, "Anchor", ANCHOR_HELP);
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Type of traffic control needed during repair", i, "TrafficCtl", TRAFFICCTL_HELP);
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    // sc is reused for the second subcategory, so the rows below go under Accident
                    // Information.
                    sc = _SmartPropertyGrid.AppendSubCategory(rc, i.ID, "Accident Information");
                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Accident Date", i, "AccidentDate", ACCIDENTDATE_HELP);
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    p = _SmartPropertyGrid.AppendProperty(sc, i.ID, "Police Report Number", i, "PoliceRptNum", POLICE_HELP);
                    p.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    // The delete row is a hyperlink, not bound to a value; clicking it raises
                    // HyperLinkPropertyClicked.
                    p = _SmartPropertyGrid.AppendHyperLinkProperty(sc, i.ID, "Delete Inspection...", DELETE_HELP);
                }
            }
            // AdjustLabelColumn fits the labels, then a ratio above half is cut to 0.4: a fitted
            // 0.6 becomes 0.4, while 0.45 is kept, so long labels such as the traffic control one
            // do not crowd out the values.
            _SmartPropertyGrid.AdjustLabelColumn();
            if (_SmartPropertyGrid.LabelColumnWidthRatio > 0.5)
            {
                _SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
            }

        }
        #endregion

        #region Events from Form
        /// <summary>
        /// Detaching from the data manager's event stops it from calling into this disposed form
        /// and from keeping it reachable through the handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_GuardrailDataManager != null)
                {
                    _GuardrailDataManager.GuardrailSelectionChanged -= _GuardrailDataManager_GuardrailSelectionChanged;
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds a one-column, two-row layout: an auto-sized Add Inspection button on top and the
        /// property grid filling the rest. It wires the click, hyperlink and Load handlers and sets
        /// HideOnClose with no close button for the dock tab.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InspectionForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._AddInspectionButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._AddInspectionButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(339, 436);
            this._TableLayoutPanel.TabIndex = 1;
            // 
            // _AddInspectionButton
            // 
            this._AddInspectionButton.AutoSize = true;
            this._AddInspectionButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddInspectionButton.Location = new System.Drawing.Point(0, 0);
            this._AddInspectionButton.Margin = new System.Windows.Forms.Padding(0);
            this._AddInspectionButton.Name = "_AddInspectionButton";
            this._AddInspectionButton.Size = new System.Drawing.Size(104, 23);
            this._AddInspectionButton.TabIndex = 0;
            this._AddInspectionButton.Text = "Add Inspection";
            this._AddInspectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddInspectionButton.UseVisualStyleBackColor = true;
            this._AddInspectionButton.Click += new System.EventHandler(this._AddInspectionButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 26);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(333, 407);
            this._SmartPropertyGrid.TabIndex = 1;
            this._SmartPropertyGrid.Text = "propertyGrid";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            // 
            // InspectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 436);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InspectionForm";
            this.TabText = "Inspections";
            this.Load += new System.EventHandler(this.InspectionForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
