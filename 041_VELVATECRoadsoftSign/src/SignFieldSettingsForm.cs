/*
 * Shows a dockable form whose property grid lets the user mark each sign record field as visible
 * or hidden. The constructor stores the settings object, builds the grid and sets its style. When
 * the form loads, the handler builds a tree with a root "Support Location" category holding nine
 * rows and four subcategories holding ten more. Each row is bound by property name to the stored
 * settings object, and all nineteen rows share the same checkbox setup.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Sign
{
    internal class SignFieldSettingsForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Every grid row built in the Load handler is bound to one of this object's properties by
        /// name, so the rows read and write this instance.
        /// </summary>
        private SignModuleSettings _Settings;
        private System.ComponentModel.IContainer components;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SignFieldSettingsSmartPropertyGrid;

        public SignFieldSettingsForm(SignModuleSettings settings)
        {
            _Settings = settings;
            InitializeComponent();
            // This call must come after InitializeComponent, because the grid field is only
            // created there and is null before it.
            _SignFieldSettingsSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
        }

        /// <summary>
        /// Rows are built here, at load time, not in the constructor. Binding is by property name
        /// string, so each string must exactly match a property on SignModuleSettings, and a
        /// renamed property there is not caught by the compiler.
        /// </summary>
        private void SignFieldSettingsForm_Load(object sender, EventArgs e)
        {
            PropertyEnumerator treeRoot = _SignFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Support Location");

            PropertyEnumerator pe;
            // Every row follows the same four-step pattern. AppendProperty binds the row to the
            // named settings property. The registered "checkbox" feel sets how the value is
            // edited. PropertyCheckboxLook sets how it is drawn. ResetDisplayedValues sets
            // "Visible" and "Hidden" as the text for the value's two states.
            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(treeRoot, 0, "User Description", _Settings, "ShowUserDescription", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            // This name and the next one have no "Show" prefix, unlike the other bound names, and
            // are passed as they stand.
            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(treeRoot, 0, "Sheeting Install Date", _Settings, "SheetingInstallDate", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(treeRoot, 0, "Original Install Date", _Settings, "OriginalInstallDate", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(treeRoot, 0, "Inventory Number", _Settings, "ShowInventoryNumber", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(treeRoot, 0, "TCO Number", _Settings, "ShowTCONumber", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(treeRoot, 0, "Sight Distance", _Settings, "ShowSightDistance", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(treeRoot, 0, "Direction Faces", _Settings, "ShowDirectionFaces", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(treeRoot, 0, "Bottom Height", _Settings, "ShowBottomHeight", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });
            
            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(treeRoot, 0, "Substrate Material", _Settings, "ShowSubstrateMaterial", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            // AppendSubCategory returns the enumerator of the new subcategory, and rows appended
            // with pc go under it instead of the root. Because pc is reassigned for each later
            // subcategory, every group's rows must be appended before the next subcategory is
            // started.
            PropertyEnumerator pc = _SignFieldSettingsSmartPropertyGrid.AppendSubCategory(treeRoot, 0, "Sheet Dimensions");
            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "Height", _Settings, "ShowHeight", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "Width", _Settings, "ShowWidth", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pc = _SignFieldSettingsSmartPropertyGrid.AppendSubCategory(treeRoot, 0, "Background Material");
            // This label matches the row in the Legend Material group, but the two rows are bound
            // to different properties. Only the enclosing subcategory tells them apart in the
            // grid.
            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "ASTM Type", _Settings, "ShowBackgroundASTMType", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "Backgrd Product", _Settings, "ShowBackgrdProduct", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "Background Lot Number", _Settings, "ShowBackgroundLotNumber", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pc = _SignFieldSettingsSmartPropertyGrid.AppendSubCategory(treeRoot, 0, "Legend Material");
            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "ASTM Type", _Settings, "ShowLegendASTMType", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "Legend Product", _Settings, "ShowLegendProduct", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "Legend Lot Number", _Settings, "ShowLegendLotNumber", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            // The last group, holding the pay item code and memo toggles, closes the tree. A new
            // row added after it without a new pc call would land in Misc.
            pc = _SignFieldSettingsSmartPropertyGrid.AppendSubCategory(treeRoot, 0, "Misc");
            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "Pay Item Code", _Settings, "ShowSignPayItemCode", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            pe = _SignFieldSettingsSmartPropertyGrid.AppendProperty(pc, 0, "Memo", _Settings, "ShowSignMemo", "");
            pe.Property.Feel = _SignFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });
        }

        /// <summary>
        /// Standard designer cleanup. The container is disposed only on an explicit dispose, not
        /// during finalization, and only when it is non-null. The base class then releases the form
        /// itself.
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
        /// Designer-generated layout. BeginInit and EndInit bracket the grid's property setup. The
        /// grid is anchored to all four edges and given the same size as the client area, so it
        /// fills the form and grows with it. The close button and control box are turned off, so
        /// the form offers no way to close itself from its own frame. The Load handler is attached
        /// here, so the rows are built only once the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this._SignFieldSettingsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this._SignFieldSettingsSmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _SignFieldSettingsSmartPropertyGrid
            // 
            this._SignFieldSettingsSmartPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._SignFieldSettingsSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SignFieldSettingsSmartPropertyGrid.CommentsHeight = 70;
            this._SignFieldSettingsSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SignFieldSettingsSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SignFieldSettingsSmartPropertyGrid.LabelColumnWidthRatio = 0.3D;
            this._SignFieldSettingsSmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this._SignFieldSettingsSmartPropertyGrid.Name = "_SignFieldSettingsSmartPropertyGrid";
            this._SignFieldSettingsSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SignFieldSettingsSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SignFieldSettingsSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SignFieldSettingsSmartPropertyGrid.Size = new System.Drawing.Size(484, 506);
            this._SignFieldSettingsSmartPropertyGrid.TabIndex = 33;
            this._SignFieldSettingsSmartPropertyGrid.Text = "Field Visibility";
            this._SignFieldSettingsSmartPropertyGrid.ToolTipMode = ((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues)));
            // 
            // SignFieldSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 506);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._SignFieldSettingsSmartPropertyGrid);
            this.Name = "SignFieldSettingsForm";
            this.Text = "Field Visibility";
            this.Load += new System.EventHandler(this.SignFieldSettingsForm_Load);
            this.Icon = VELVATEC.Roadsoft.Shared.Properties.Resources.field_visibility_icon;
            ((System.ComponentModel.ISupportInitialize)(this._SignFieldSettingsSmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
