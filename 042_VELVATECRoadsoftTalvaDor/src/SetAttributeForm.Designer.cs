using System;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using Microsoft.SqlServer.MessageBox;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public class SetAttributeForm : RSLDCBaseForm
    {
        #region Member Variables
        private SetAttributeFormLoad _FormType;
        private int _ReturnValue_int;
        private double _ReturnValue_dbl;
        private string _ReturnValue_str;
        private int _Lanes;
        private int _LifeExpectancy;
        private decimal _Cost;
        private string _ProjectID;
        private bool _Reactionary;
        private bool _Warranty;
        #endregion
        #region Constructors
        public SetAttributeForm(SetAttributeFormLoad eFormType)
        {
            InitializeComponent();

            _Cancel.Image = Shared.Properties.Resources.cancel;
            _Save.Image = Shared.Properties.Resources.accept;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            _FormType = eFormType;
            _SmartPropertyGrid.Clear();
            this.Text = "Updates Highlighted Rows";
            switch (_FormType)
            {
                case SetAttributeFormLoad.SetLanes:
                    PopulateLanes();
                    break;
                case SetAttributeFormLoad.SetLifeExpectancy:
                    PopulateLifeExpectancy();
                    break;
                case SetAttributeFormLoad.SetProjectID:
                    PopulateProjectID();
                    break;
                case SetAttributeFormLoad.SetCost:
                    PopulateCost();
                    break;
                case SetAttributeFormLoad.SetReationary:
                    PopulateReactionary();
                    break;
                case SetAttributeFormLoad.SetWarranty:
                    PopulateWarranty();
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Properties

        public int Lanes
        {
            get { return _Lanes; }
            set { _Lanes = value; }
        }

        public String LanesString
        { 
            [DebuggerStepThrough]
            get { return Lanes.ToString(); }
            set 
            {
                int iresult;
                if (!int.TryParse(value, out iresult))
                    return;
                Lanes = iresult;
            }
        }

        public int LifeExpectancy
        {
            get { return _LifeExpectancy; }
            set { _LifeExpectancy = value; }
        }
        public String LifeExpectancyString
        {
            [DebuggerStepThrough]
            get { return LifeExpectancy.ToString(); }
            set
            {
                int iresult;
                if (!int.TryParse(value, out iresult))
                    return;
                LifeExpectancy = iresult;
            }
        }

        public string ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }

        public decimal Cost
        {
            get { return _Cost; }
            set { _Cost = value; }
        }
        public string CostString
        {
            [DebuggerStepThrough]
            get { return Cost.ToString(); }
            set
            {
                decimal iresult = 0;
                if (!decimal.TryParse(value, out iresult))
                    return;
                Cost = iresult;
            }
        }

        public bool Reactionary
        {
            get { return _Reactionary; }
            set { _Reactionary = value; }
        }

        public bool Warranty
        {
            get { return _Warranty; }
            set { _Warranty = value; }
        }

        #endregion Properties
        #region Event Handlers

        #region Button Events
        private void _Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close(); 
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _Save_Click(object sender, EventArgs e)
        {
            try
            {
                PropertyEnumerator oEnumerator = _SmartPropertyGrid.FindProperty(1);
                switch (_FormType)
                {
                    case SetAttributeFormLoad.SetLanes:
                    case SetAttributeFormLoad.SetLifeExpectancy:
                        _ReturnValue_int = int.Parse(oEnumerator.Property.Value.DisplayString.ToString());
                        break;
                    case SetAttributeFormLoad.SetProjectID:
                        _ReturnValue_str = oEnumerator.Property.Value.DisplayString.ToString();
                        break;
                    case SetAttributeFormLoad.SetCost:
                        _ReturnValue_dbl = double.Parse(oEnumerator.Property.Value.DisplayString.ToString());
                        break;
                    case SetAttributeFormLoad.SetReationary:
                        _ReturnValue_str = oEnumerator.Property.Value.DisplayString.ToString();
                        if (_ReturnValue_str == "Yes")
                        {
                            _ReturnValue_int = 1;
                        }
                        else
                        {
                            _ReturnValue_int = 0;
                        }
                        break;
                    case SetAttributeFormLoad.SetWarranty:
                        _ReturnValue_str = oEnumerator.Property.Value.DisplayString.ToString();
                        if (_ReturnValue_str == "Yes")
                        {
                            _ReturnValue_int = 1;
                        }
                        else
                        {
                            _ReturnValue_int = 0;
                        }
                        break;
                    default:
                        break;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
      
        public int GetResult_int()
        {
            return _ReturnValue_int;
        }
        public double GetResult_dbl()
        {
            return _ReturnValue_dbl;
        }

        public string GetResult_str()
        {
            return _ReturnValue_str;
        }


        private void PopulateLanes()
        {
            PropertyEnumerator oEntry;

            oEntry = _SmartPropertyGrid.AppendRootCategory(0, "Edit Number of Lanes");
            _SmartPropertyGrid.AppendProperty(oEntry, 1, "Number of Lanes", this, "LanesString", string.Empty).Property.Value.Validator = new  PropertyValidatorMinMaxEx((short)1, (short)30);
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void PopulateLifeExpectancy()
        {
            PropertyEnumerator oEntry;

            oEntry = _SmartPropertyGrid.AppendRootCategory(0, "Edit Life Expectancy");
            _SmartPropertyGrid.AppendProperty(oEntry, 1, "Life Expectancy", this, "LifeExpectancyString", string.Empty).Property.Value.Validator = new PropertyValidatorMinMaxEx((short)1, (short)99);
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void PopulateProjectID()
        {
            PropertyEnumerator oEntry;

            oEntry = _SmartPropertyGrid.AppendRootCategory(0, "Edit Project ID");
            _SmartPropertyGrid.AppendProperty(oEntry, 1, "Project ID", this, "ProjectID", string.Empty).Property.Value.Validator = new PropertyValidatorStringLength(50);
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void PopulateCost()
        {
            PropertyEnumerator oEntry;

            oEntry = _SmartPropertyGrid.AppendRootCategory(0, "Edit Cost");
            _SmartPropertyGrid.AppendProperty(oEntry, 1, "Cost", this, "CostString", "").Property.Value.Validator = new  PropertyValidatorMinMaxEx(0.0d, 9999999999.0d);
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void PopulateReactionary()
        {
            PropertyEnumerator oEntry;

            oEntry = _SmartPropertyGrid.AppendRootCategory(0, "Edit Reactionary");
            _SmartPropertyGrid.AppendProperty(oEntry, 1, "Reactionary", this, "Reactionary", "").Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void PopulateWarranty()
        {
            PropertyEnumerator oEntry;

            oEntry = _SmartPropertyGrid.AppendRootCategory(0, "Edit Warranty");
            _SmartPropertyGrid.AppendProperty(oEntry, 1, "Warranty", this, "Warranty", "").Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        #endregion

        #endregion Event Handlers

        #region Initialization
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetAttributeForm));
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
            this._TableLayoutPanel.Size = new System.Drawing.Size(335, 148);
            this._TableLayoutPanel.TabIndex = 11;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.CommentsHeight = 38;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Arrow;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(329, 109);
            this._SmartPropertyGrid.TabIndex = 4;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.NextComponent;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ExtendedTooltips;
            // 
            // _Cancel
            // 
            this._Cancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Cancel.Location = new System.Drawing.Point(257, 118);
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
            this._Save.Location = new System.Drawing.Point(176, 118);
            this._Save.Name = "_Save";
            this._Save.Size = new System.Drawing.Size(75, 27);
            this._Save.TabIndex = 8;
            this._Save.Text = "Save";
            this._Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Save.UseVisualStyleBackColor = true;
            this._Save.Click += new System.EventHandler(this._Save_Click);
            // 
            // SetAttributeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 148);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetAttributeForm";
            this.Text = "SetAttributeForm";
            this._TableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion Initialization
        #region UI Components
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _Cancel;
        private System.Windows.Forms.Button _Save;
        #endregion // UI Components
    }
}
