using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using System.Linq;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using System;
using System.Data;
using System.Data.SqlClient;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;



namespace VELVATEC.Roadsoft.Sign
{
    internal class SignCodeDefaultsForm : RSLDCBaseDockableForm, INotifyPropertyChanged
    {
        internal SignCodeDefault _SignCodeDefault;
        private string _CurrentNewSignDefault;
        private string _StartDefaultText = "Current New Sign Default: ";

        // Constructor
        public SignCodeDefaultsForm()
        {
            InitializeComponent();

            //set up buttons
            _DeleteButton.Image = Shared.Properties.Resources.cancel;
            _SaveButton.Image = Shared.Properties.Resources.accept;

            //set up the smart property grid 
            _SignDefaultSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            _SignDefaultSmartPropertyGrid.SetTabStopOnUnits();

            _SignCodeDefault = new SignCodeDefault();

            //bind MUTCD codes to combo box
            BindingList<MUTCD> allSigns = new BindingList<MUTCD>(MUTCD.GetAllMUTCDs().ToList());

            _SignDefaultComboBox.DisplayMember = "FullDescription";

            _SignDefaultComboBox.ValueMember = "Code";

            _SignDefaultComboBox.DataSource = allSigns;

            _SignDefaultComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

            _SignDefaultComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;

            PopulateSignGrid();

            _SignCodeDefault.PropertyChanged += new PropertyChangedEventHandler(_SignCodeDefault_PropertyChanged);
            _SignDefaultSmartPropertyGrid.InPlaceCtrlVisible += new PropertyGrid.InPlaceCtrlVisibleEventHandler(_SignDefaultSmartPropertyGrid_InPlaceCtrlVisible);
            _SignDefaultSmartPropertyGrid.PropertyButtonClicked += new PropertyGrid.PropertyButtonClickedEventHandler(_SignDefaultSmartPropertyGrid_PropertyButtonClicked);

            //get the current new sign default type
            _CurrentNewSignDefault = GetNewSignDefaultMUTCDcode();
            _NewSignDefaultLabel.Text = _StartDefaultText + _CurrentNewSignDefault;

            if (_CurrentNewSignDefault.ToUpper() != "UNDEFINED")
            {
                _SignDefaultComboBox.SelectedItem = MUTCD.GetMUTCD(_CurrentNewSignDefault);
            }
            else
            {
                _SignDefaultComboBox.SelectedItem = MUTCD.GetMUTCD("R1-1");
            }
        }

        private void _SignDefaultComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When we are completely done, then selectindexchanged can start firing
            if (_SignDefaultComboBox.DataSource == null || _SignDefaultComboBox.SelectedItem == null)
            {
                return;
            }

            //clear the property grid
            _SignDefaultSmartPropertyGrid.Clear();


            MUTCD selectedmutcd = _SignDefaultComboBox.SelectedItem as MUTCD;


            _SignCodeDefault.Load(selectedmutcd);

            PopulateSignGrid();
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            _SignCodeDefault.Save();
            _SaveButton.Enabled = false;

            _CurrentNewSignDefault = GetNewSignDefaultMUTCDcode();
            _NewSignDefaultLabel.Text = _StartDefaultText + _CurrentNewSignDefault;
        }

        private void _SignCodeDefaultsForm_Click(object sender, EventArgs e)
        {
            // keep unsaved edits when the form is activated again
            if (_SaveButton.Enabled)
            {
                return;
            }

            Reload();
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            _SignCodeDefault.Delete();

            _CurrentNewSignDefault = GetNewSignDefaultMUTCDcode();
            _NewSignDefaultLabel.Text = _StartDefaultText + _CurrentNewSignDefault;

            Reload();

            _ToolTip.Show("Default has been deleted and reset to Sign Type Default (if Sign Type Default not set, then Global Default).", _DeleteButton, 3000);

        }


        private void _SignCodeDefault_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _SaveButton.Enabled = true;
        }

        private void _SignDefaultSmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            switch ((PropertyIDs)e.PropertyEnum.Property.Id)
            {
                case PropertyIDs.EditRetroBackgroundProduct:
                    {
                        using (RetroProductListForm f = new RetroProductListForm(_SignCodeDefault.BackgroundRetroProduct))
                        {
                            if (f.ShowDialog(this) == DialogResult.OK && f.RetroProduct != null)
                            {
                                _SignCodeDefault.BackgroundRetroProduct = f.RetroProduct;

                                //Update type to match product type
                                if (f.RetroProduct.RetroType.ID > 0)
                                    _SignCodeDefault.BackgroundRetroType = f.RetroProduct.RetroType;

                                //Update lot number
                                if (_SignCodeDefault.BackgroundLotNumber.Length == 0)
                                    _SignCodeDefault.BackgroundLotNumber = f.RetroProduct.CurrentLotNumber;
                                else if (f.RetroProduct.CurrentLotNumber.Length > 0 &&
                                        MessageBox.Show("Set the Background Lot Number to " + f.RetroProduct.CurrentLotNumber + "?", "Set Background Lot Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    _SignCodeDefault.BackgroundLotNumber = f.RetroProduct.CurrentLotNumber;

                                _SignDefaultSmartPropertyGrid.Refresh();

                                try
                                {
                                    _SignCodeDefault.Save();
                                }
                                catch (Exception ex)
                                {
                                    CommonUtils.DisplayException(ex, this);
                                }

                                PropertyEnumerator retroProdPropEnum = _SignDefaultSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroBackgroundProduct);
                                _SignDefaultSmartPropertyGrid.RecreateProperty(retroProdPropEnum);
                                retroProdPropEnum = _SignDefaultSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroBackgroundProduct);
                                DisableSmartPropertyGridChildren(retroProdPropEnum, _SignDefaultSmartPropertyGrid);
                            }
                        }
                        break;
                    }
                case PropertyIDs.EditRetroLegendProduct:
                    {
                        using (RetroProductListForm f = new RetroProductListForm(_SignCodeDefault.LegendRetroProduct))
                        {
                            if (f.ShowDialog(this) == DialogResult.OK && f.RetroProduct != null)
                            {
                                _SignCodeDefault.LegendRetroProduct = f.RetroProduct;

                                //Update type to match product type
                                if (f.RetroProduct.RetroType.ID > 0)
                                    _SignCodeDefault.LegendRetroType = f.RetroProduct.RetroType;

                                //Update lot number
                                if (_SignCodeDefault.LegendLotNumber.Length == 0)
                                    _SignCodeDefault.LegendLotNumber = f.RetroProduct.CurrentLotNumber;
                                else if (f.RetroProduct.CurrentLotNumber.Length > 0 &&
                                        MessageBox.Show("Set the Legend Lot Number to " + f.RetroProduct.CurrentLotNumber + "?", "Set Legend Lot Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    _SignCodeDefault.LegendLotNumber = f.RetroProduct.CurrentLotNumber;

                                _SignDefaultSmartPropertyGrid.Refresh();

                                try
                                {
                                    _SignCodeDefault.Save();
                                }
                                catch (Exception ex)
                                {
                                    CommonUtils.DisplayException(ex, this);
                                }

                                PropertyEnumerator retroProdPropEnum = _SignDefaultSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroLegendProduct);
                                _SignDefaultSmartPropertyGrid.RecreateProperty(retroProdPropEnum);
                                retroProdPropEnum = _SignDefaultSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroLegendProduct);
                                DisableSmartPropertyGridChildren(retroProdPropEnum, _SignDefaultSmartPropertyGrid);
                            }
                        }
                        break;
                    }
            }
        }


        private void _SignDefaultSmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            if (e.InPlaceCtrl is PropInPlaceButton)
            {
                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }
        }


        //reload
        private void Reload()
        {
            _SignDefaultComboBox_SelectedIndexChanged(this, EventArgs.Empty);
        }

        //get the current new sign default mutcd
        private string GetNewSignDefaultMUTCDcode()
        {
            string currmutcd = "Undefined";

            using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();

                using (SqlCommand comm = conn.CreateCommand())
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.CommandText = "SIGN_GetCurrentNewSignDefault";
                    using (SqlDataReader dr = comm.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (dr.HasRows == true)
                        {
                            dr.Read();
                            currmutcd = dr["MUTCD"].ToString();
                        }
                        dr.Close();
                    }
                }
                conn.Close();
            }

            return currmutcd;
        }


        /// <summary>
        /// Disable's the property grid's children properties
        /// </summary>
        /// <param name="catEnum"></param>
        /// <param name="grid"></param>
        private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, PropertyGrid grid)
        {
            PropertyEnumerator it = catEnum.Children;
            it.RestrictedToThisLevelAndUnder = true;

            while (it != it.RightBound)
            {
                it.SetPropertyReadOnly();
                it.MoveNext();
            }
        }

        private void PopulateSignGrid()
        {
            _SignDefaultSmartPropertyGrid.Clear();

            PropertyEnumerator cat = _SignDefaultSmartPropertyGrid.AppendRootCategory(0, "Sign Code");
            _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "MUTCD Code", _SignCodeDefault, "MUTCDCode", "").SetPropertyReadOnly();

            PropertyEnumerator useDefaultEnum = _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "Default as New Sign?", _SignCodeDefault, "UseDefaults", "");
            useDefaultEnum.Property.Value.Look = new PropertyCheckboxLook();
            useDefaultEnum.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });

            //Sign information section
            cat = _SignDefaultSmartPropertyGrid.AppendRootCategory(0, "Sign Information");
            _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "Inventory Number", _SignCodeDefault, "InventoryNumber", "");
            _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "Traffic Control Order Number", _SignCodeDefault, "TCONumber", "");
            PropertyEnumerator userDescripEnum = _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "User Description", _SignCodeDefault, "Description", "");
            userDescripEnum.Property.Look = new PropertyMultilineEditLook();
            userDescripEnum.Property.HeightMultiplier = 2;

            _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "Pay Item Code", _SignCodeDefault, "PayCode", "");

            PropertyEnumerator sightDistEnum = _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "Sight Distance", _SignCodeDefault, "SightDistance", "");
            sightDistEnum.Property.Value.Validator = new PropertyValidatorStringLength(20);

            _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "Direction Faces", _SignCodeDefault, "DirectionFaces", "");

            _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "Bottom Height", _SignCodeDefault, "BottomHeight", "");

            _SignDefaultSmartPropertyGrid.AppendProperty(cat, 0, "Substrate Material", _SignCodeDefault, "SubstrateMaterial", "",
                    new System.Attribute[] { new PropertyValueDisplayedAsAttribute(false, (Lookups.SubstrateMaterialLookup).ToArray()) });


            //Size Section
            PropertyEnumerator subCat = _SignDefaultSmartPropertyGrid.AppendSubCategory(cat, 0, "Sheet Dimensions");
            PropertyEnumerator heightProp = _SignDefaultSmartPropertyGrid.AppendProperty(subCat, 0, "Height", _SignCodeDefault, "Height", "");
            heightProp.Property.AddValue("unit", _SignCodeDefault, "HeightUnit", null);
            heightProp.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 9999m);
            heightProp.Property.Look = new PropertyUnitLook();
            heightProp.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("editunit");

            PropertyEnumerator widthProp = _SignDefaultSmartPropertyGrid.AppendProperty(subCat, 0, "Width", _SignCodeDefault, "Width", "");
            widthProp.Property.AddValue("unit", _SignCodeDefault, "WidthUnit", null);
            widthProp.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 9999m);
            widthProp.Property.Look = new PropertyUnitLook();
            widthProp.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("editunit");

            //Backgroud Material
            subCat = _SignDefaultSmartPropertyGrid.AppendSubCategory(cat, 0, "Background Material");

            _SignDefaultSmartPropertyGrid.AppendProperty(subCat, 0, "ASTM Type", _SignCodeDefault, "BackgroundRetroType", "",
                new System.Attribute[] { new PropertyValueDisplayedAsAttribute(false, (Lookups.RetroTypeLookup).ToArray()) });

            PropertyEnumerator bgProdPropEnum = _SignDefaultSmartPropertyGrid.AppendProperty(subCat, (int)PropertyIDs.EditRetroBackgroundProduct, "Backgrd Product", _SignCodeDefault, "BackgroundRetroProduct", "");
            bgProdPropEnum.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("button");
            _SignDefaultSmartPropertyGrid.ExpandProperty(bgProdPropEnum, false);
            DisableSmartPropertyGridChildren(bgProdPropEnum, _SignDefaultSmartPropertyGrid);

            _SignDefaultSmartPropertyGrid.AppendProperty(subCat, 0, "Lot Number", _SignCodeDefault, "BackgroundLotNumber", "");


            //Legend Material
            subCat = _SignDefaultSmartPropertyGrid.AppendSubCategory(cat, 0, "Legend Material");

            _SignDefaultSmartPropertyGrid.AppendProperty(subCat, 0, "ASTM Type", _SignCodeDefault, "LegendRetroType", "",
                new System.Attribute[] { new PropertyValueDisplayedAsAttribute(false, (Lookups.RetroTypeLookup).ToArray()) });

            PropertyEnumerator legProdPropEnum = _SignDefaultSmartPropertyGrid.AppendProperty(subCat, (int)PropertyIDs.EditRetroLegendProduct, "Legend Product", _SignCodeDefault, "LegendRetroProduct", "");
            legProdPropEnum.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("button");
            _SignDefaultSmartPropertyGrid.ExpandProperty(legProdPropEnum, false);
            DisableSmartPropertyGridChildren(legProdPropEnum, _SignDefaultSmartPropertyGrid);

            _SignDefaultSmartPropertyGrid.AppendProperty(subCat, 0, "Lot Number", _SignCodeDefault, "LegendLotNumber", "");

            //Miscellaneous
            subCat = _SignDefaultSmartPropertyGrid.AppendSubCategory(cat, 0, "Misc");

            PropertyEnumerator signCodeMemoEnum = _SignDefaultSmartPropertyGrid.AppendProperty(subCat, 0, "Memo", _SignCodeDefault, "Memo",
                "", new System.Attribute[] { new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)) });
            signCodeMemoEnum.Property.Look = new PropertyMultilineEditLook(); // switch to miltline editor              
            signCodeMemoEnum.Property.HeightMultiplier = 3;

            _SignDefaultSmartPropertyGrid.AdjustLabelColumn();
            _SignDefaultSmartPropertyGrid.Refresh();
        }


        // implementation of INotifyPropertyChanged interface
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                PropertyChanged += value;
            }
            remove
            {
                PropertyChanged -= value;
            }
        }


        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_SignDefaultSmartPropertyGrid != null)
            {
                _SignDefaultSmartPropertyGrid.InPlaceCtrlVisible -= new PropertyGrid.InPlaceCtrlVisibleEventHandler(_SignDefaultSmartPropertyGrid_InPlaceCtrlVisible);
                _SignDefaultSmartPropertyGrid.PropertyButtonClicked -= new PropertyGrid.PropertyButtonClickedEventHandler(_SignDefaultSmartPropertyGrid_PropertyButtonClicked);
            }

            if (disposing && (components != null))
            {
                components.Dispose();

                try
                {
                    if (_SignCodeDefault != null)
                    {
                        _SignCodeDefault.PropertyChanged -= new PropertyChangedEventHandler(_SignCodeDefault_PropertyChanged);
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking SignCodeDefault.PropertyChanged: " + ex.ToString(), typeof(RetroForm).Name);
                }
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
            this.components = new System.ComponentModel.Container();
            this._SignTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SignDefaultSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._SignDefaultComboBox = new System.Windows.Forms.ComboBox();
            this._NewSignDefaultLabel = new System.Windows.Forms.Label();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._SignTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SignDefaultSmartPropertyGrid)).BeginInit();
            this._FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SignTableLayoutPanel
            // 
            this._SignTableLayoutPanel.ColumnCount = 2;
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 216F));
            this._SignTableLayoutPanel.Controls.Add(this._SignDefaultSmartPropertyGrid, 0, 1);
            this._SignTableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 2);
            this._SignTableLayoutPanel.Controls.Add(this._SignDefaultComboBox, 0, 0);
            this._SignTableLayoutPanel.Controls.Add(this._NewSignDefaultLabel, 1, 0);
            this._SignTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SignTableLayoutPanel.Name = "_SignTableLayoutPanel";
            this._SignTableLayoutPanel.RowCount = 3;
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.Size = new System.Drawing.Size(445, 493);
            this._SignTableLayoutPanel.TabIndex = 27;
            // 
            // _SignDefaultSmartPropertyGrid
            // 
            this._SignDefaultSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SignTableLayoutPanel.SetColumnSpan(this._SignDefaultSmartPropertyGrid, 2);
            this._SignDefaultSmartPropertyGrid.CommentsHeight = 70;
            this._SignDefaultSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SignDefaultSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignDefaultSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SignDefaultSmartPropertyGrid.LabelColumnWidthRatio = 0.25D;
            this._SignDefaultSmartPropertyGrid.Location = new System.Drawing.Point(3, 30);
            this._SignDefaultSmartPropertyGrid.Name = "_SignDefaultSmartPropertyGrid";
            this._SignDefaultSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Enter;
            this._SignDefaultSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SignDefaultSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SignDefaultSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SignDefaultSmartPropertyGrid.Size = new System.Drawing.Size(439, 425);
            this._SignDefaultSmartPropertyGrid.TabIndex = 22;
            this._SignDefaultSmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Grid;
            this._SignDefaultSmartPropertyGrid.Text = "propertyGrid1";
            this._SignDefaultSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Name;
            // 
            // _FlowLayoutPanel
            // 
            this._SignTableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 2);
            this._FlowLayoutPanel.Controls.Add(this._DeleteButton);
            this._FlowLayoutPanel.Controls.Add(this._SaveButton);
            this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(1, 459);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(443, 33);
            this._FlowLayoutPanel.TabIndex = 31;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _DeleteButton
            // 
            this._DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._DeleteButton.AutoSize = true;
            this._DeleteButton.Location = new System.Drawing.Point(365, 3);
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.Padding = new System.Windows.Forms.Padding(2);
            this._DeleteButton.Size = new System.Drawing.Size(75, 27);
            this._DeleteButton.TabIndex = 32;
            this._DeleteButton.Text = "&Delete";
            this._DeleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Enabled = false;
            this._SaveButton.Location = new System.Drawing.Point(284, 3);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
            this._SaveButton.Size = new System.Drawing.Size(75, 27);
            this._SaveButton.TabIndex = 30;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _SignDefaultComboBox
            // 
            this._SignDefaultComboBox.FormattingEnabled = true;
            this._SignDefaultComboBox.Location = new System.Drawing.Point(3, 3);
            this._SignDefaultComboBox.Name = "_SignDefaultComboBox";
            this._SignDefaultComboBox.Size = new System.Drawing.Size(190, 21);
            this._SignDefaultComboBox.TabIndex = 32;
            this._SignDefaultComboBox.SelectedIndexChanged += new System.EventHandler(this._SignDefaultComboBox_SelectedIndexChanged);
            // 
            // _NewSignDefaultLabel
            // 
            this._NewSignDefaultLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._NewSignDefaultLabel.AutoSize = true;
            this._NewSignDefaultLabel.Location = new System.Drawing.Point(312, 14);
            this._NewSignDefaultLabel.Name = "_NewSignDefaultLabel";
            this._NewSignDefaultLabel.Size = new System.Drawing.Size(130, 13);
            this._NewSignDefaultLabel.TabIndex = 33;
            this._NewSignDefaultLabel.Text = "Current New Sign Default:";
            this._NewSignDefaultLabel.UseWaitCursor = true;
            // 
            // SignCodeDefaultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 493);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._SignTableLayoutPanel);
            this.Icon = Shared.Properties.Resources.defaults_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignCodeDefaultsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TabText = "Code Defaults";
            this.Text = "Code Defaults";
            this.Activated += new System.EventHandler(this._SignCodeDefaultsForm_Click);
            this._SignTableLayoutPanel.ResumeLayout(false);
            this._SignTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SignDefaultSmartPropertyGrid)).EndInit();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion

        private IContainer components;
        private TableLayoutPanel _SignTableLayoutPanel;
        private PropertyGrid _SignDefaultSmartPropertyGrid;
        private FlowLayoutPanel _FlowLayoutPanel;
        private Button _SaveButton;
        private ComboBox _SignDefaultComboBox;
        private Button _DeleteButton;
        private Label _NewSignDefaultLabel;
        private ToolTip _ToolTip;

        private enum PropertyIDs { EditRetroBackgroundProduct = -1, EditRetroLegendProduct = -2 };
    }
}
