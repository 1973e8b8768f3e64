using System;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Sign
{
    class SupportFieldSettingsForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Create a new support field settings form
        /// </summary>
        /// <param name="settings">Roadsoft sign module settings</param>
        public SupportFieldSettingsForm(SignModuleSettings settings)
        {
            InitializeComponent();
            _SupportFieldSettingsSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            _Settings = settings;
        }

        private SignModuleSettings _Settings;


        #region Load
        private void SupportFieldSettingsForm_Load(object sender, EventArgs e)
        {
            PropertyEnumerator catSupportLocation = _SupportFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Support Location");
            PropertyEnumerator pTempCityTwp = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "City/Twp", _Settings, "ShowCityTwp", "");
            pTempCityTwp.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempCityTwp.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempCityTwp.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempReferenceIntersection = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Reference Intersection", _Settings, "ShowReferenceIntersection", "");
            pTempReferenceIntersection.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempReferenceIntersection.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempReferenceIntersection.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempReferenceDistance = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Reference Distance", _Settings, "ShowReferenceDistance", "");
            pTempReferenceDistance.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempReferenceDistance.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempReferenceDistance.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempBetweenRoads = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Between Roads", _Settings, "ShowBetweenRoads", "");
            pTempBetweenRoads.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempBetweenRoads.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempBetweenRoads.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempSideOfStreet = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Side of St.", _Settings, "ShowSideOfStreet", "");
            pTempSideOfStreet.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempSideOfStreet.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempSideOfStreet.Property.Value.ResetDisplayedValues("Visible", "Hidden");
            
            PropertyEnumerator pTempLateralOffset = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Lateral Offset", _Settings, "ShowLateralOffset", "");
            pTempLateralOffset.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempLateralOffset.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempLateralOffset.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator subCatGPS = _SupportFieldSettingsSmartPropertyGrid.AppendSubCategory(catSupportLocation, 0, "GPS");
            PropertyEnumerator pTempGpsInformation = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(subCatGPS, 0, "GPS Information", _Settings, "ShowGPSInformation", "");
            pTempGpsInformation.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempGpsInformation.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempGpsInformation.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            catSupportLocation = _SupportFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Support Information");
            PropertyEnumerator pTempDescription = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Description", _Settings, "ShowDescription", "");
            pTempDescription.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempDescription.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempDescription.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempSize = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Size", _Settings, "ShowSize", "");
            pTempSize.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempSize.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempSize.Property.Value.ResetDisplayedValues("Visible", "Hidden");
            
            PropertyEnumerator pTempLength = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Length", _Settings, "ShowLength", "");
            pTempLength.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempLength.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempLength.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempNumberOfLegs = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Number of Legs", _Settings, "ShowNumberOfLegs", "");
            pTempNumberOfLegs.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempNumberOfLegs.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempNumberOfLegs.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempMaterial = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Material", _Settings, "ShowMaterial", "");
            pTempMaterial.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempMaterial.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempMaterial.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempBaseType = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Base Type", _Settings, "ShowBaseType", "");
            pTempBaseType.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempBaseType.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempBaseType.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempLocaleType = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Locale Type", _Settings, "ShowLocaleType", "");
            pTempLocaleType.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempLocaleType.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempLocaleType.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempPayItemCode = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Pay Item Code", _Settings, "ShowSupportPayItemCode", "");
            pTempPayItemCode.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempPayItemCode.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempPayItemCode.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempLogJobNumber = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Log Job Number", _Settings, "ShowLogJobNumber", "");
            pTempLogJobNumber.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempLogJobNumber.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempLogJobNumber.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            PropertyEnumerator pTempStatus = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(catSupportLocation, 0, "Status", _Settings, "ShowStatus", "");
            pTempStatus.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempStatus.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempStatus.Property.Value.ResetDisplayedValues("Visible", "Hidden");

            subCatGPS = _SupportFieldSettingsSmartPropertyGrid.AppendSubCategory(catSupportLocation, 0, "Misc");
            PropertyEnumerator pTempMemo = _SupportFieldSettingsSmartPropertyGrid.AppendProperty(subCatGPS, 0, "Memo", _Settings, "ShowSupportMemo", "");
            pTempMemo.Property.Feel = _SupportFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pTempMemo.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            pTempMemo.Property.Value.ResetDisplayedValues("Visible", "Hidden");
        }
        #endregion

        #region Dispose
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
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _SupportFieldSettingsSmartPropertyGrid = new PropertyGrid();
            _RooTTableLayoutPanel = new TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize) (_SupportFieldSettingsSmartPropertyGrid)).BeginInit();
            _RooTTableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _SupportFieldSettingsSmartPropertyGrid
            // 
            _SupportFieldSettingsSmartPropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _SupportFieldSettingsSmartPropertyGrid.BorderStyle = BorderStyle.None;
            _SupportFieldSettingsSmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            _SupportFieldSettingsSmartPropertyGrid.GridColor = Color.LightSteelBlue;
            _SupportFieldSettingsSmartPropertyGrid.Location = new Point(3, 3);
            _SupportFieldSettingsSmartPropertyGrid.Name = "_SupportFieldSettingsSmartPropertyGrid";
            _SupportFieldSettingsSmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            _SupportFieldSettingsSmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            _SupportFieldSettingsSmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            _SupportFieldSettingsSmartPropertyGrid.Size = new Size(286, 484);
            _SupportFieldSettingsSmartPropertyGrid.TabIndex = 33;
            _SupportFieldSettingsSmartPropertyGrid.Text = "Field Visibility";
            _SupportFieldSettingsSmartPropertyGrid.ToolTipMode = PropertyGrid.ToolTipModes.ToolTipsOnLabels | PropertyGrid.ToolTipModes.ToolTipsOnValues;
            // 
            // _RooTTableLayoutPanel
            // 
            _RooTTableLayoutPanel.ColumnCount = 1;
            _RooTTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _RooTTableLayoutPanel.Controls.Add(_SupportFieldSettingsSmartPropertyGrid, 0, 0);
            _RooTTableLayoutPanel.Dock = DockStyle.Fill;
            _RooTTableLayoutPanel.Location = new Point(0, 0);
            _RooTTableLayoutPanel.Name = "_RooTTableLayoutPanel";
            _RooTTableLayoutPanel.RowCount = 2;
            _RooTTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _RooTTableLayoutPanel.RowStyles.Add(new RowStyle());
            _RooTTableLayoutPanel.Size = new Size(292, 490);
            _RooTTableLayoutPanel.TabIndex = 29;
            // 
            // SupportFieldSettingsForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(292, 490);
            CloseButton = false;
            CloseButtonVisible = false;
            ControlBox = false;
            Controls.Add(_RooTTableLayoutPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SupportFieldSettingsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            TabText = "Field Visibility";
            Text = "Field Visibility";
            Icon = global::VELVATEC.Roadsoft.Shared.Properties.Resources.field_visibility_icon;
            Load += new EventHandler(SupportFieldSettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize) (_SupportFieldSettingsSmartPropertyGrid)).EndInit();
            _RooTTableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private PropertyGrid _SupportFieldSettingsSmartPropertyGrid;
        private TableLayoutPanel _RooTTableLayoutPanel;
    }
}
