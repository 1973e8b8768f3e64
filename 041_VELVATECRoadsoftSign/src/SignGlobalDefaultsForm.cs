/*
 * Loads one SignDefault record, shows its fields in a categorized property grid, and writes grid
 * edits straight back into that shared record. The record's PropertyChanged event enables the Save
 * button, and the button persists the record. The two product rows carry their own ids and act as
 * buttons. Clicking one opens a product picker, copies the chosen product (and perhaps its type
 * and lot number) into the record, saves at once, and rebuilds that row with read-only children.
 * Handlers are attached in the constructor after loading and populating, and detached in Dispose.
 */
using System;
using System.ComponentModel;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Roadsoft.PCL.OM;
using DALRINOR.Roadsoft.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;
using System.Drawing.Design;
using WeifenLuo.WinFormsUI.Docking;
using DALRINOR.Roadsoft.Shared.Recorder;
using DALRINOR.Roadsoft.Shared.CommandBinding;
using VELVATEC.Roadsoft.Sign.PCL.AssetSubTypes;
using VELVATEC.Roadsoft.Sign.Util.UserControls;
using VELVATEC.Roadsoft.Sign.PCL;
using System.Diagnostics;
using VELVATEC.Roadsoft.Sign.PCL.OM.GPS;
using DALRINOR.Roadsoft.PCL.OM.GPS;
using DALRINOR.GPS;
using VELVATEC.Roadsoft.Shared.Util.Plugins;
using DALRINOR.Common.DB.PCL;
using static VELVATEC.Roadsoft.Sign.SignInventoryForm;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Dockable form holding the global sign defaults editor; it exposes PropertyChanged but only
    /// raises it through OnPropertyChanged, which nothing here calls.
    /// </summary>
    internal class SignGlobalDefaultsForm : RSLDCBaseDockableForm, INotifyPropertyChanged
    {
        /// <summary>
        /// The single record every grid row is bound to; the button handlers and Save act on this
        /// same instance.
        /// </summary>
        internal SignDefault _SignDefault;

        /// <summary>
        /// Every other row is appended with id 0, so these nonzero ids are what let the button
        /// handler and FindProperty single out the two product rows.
        /// </summary>
        enum PropertyIDs : int
        {
            EditRetroBackgroundProduct = -1,
            EditRetroLegendProduct = -2,
        };

        /// <summary>
        /// The order matters: the record is loaded before the grid is built so rows show stored
        /// values, and PropertyChanged is hooked afterwards so changes raised while loading cannot
        /// enable Save.
        /// </summary>
        public SignGlobalDefaultsForm()
        {
            InitializeComponent();
            // The button image comes from shared resources here rather than from the designer
            // code.
            _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

            _SignDefaultSmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SignDefaultSmartPropertyGrid.SetTabStopOnUnits();

            _SignDefault = new VELVATEC.Roadsoft.Sign.PCL.OM.SignDefault();
            _SignDefault.Load();
            PopulateSignGrid();

            _SignDefault.PropertyChanged += new PropertyChangedEventHandler(_SignDefault_PropertyChanged);
            _SignDefaultSmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SignDefaultSmartPropertyGrid_InPlaceCtrlVisible);
            _SignDefaultSmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SignDefaultSmartPropertyGrid_PropertyButtonClicked);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _SignTableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SignDefaultSmartPropertyGrid;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.Button _SaveButton;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Grid handlers are detached whenever Dispose runs, whether or not disposing is true.
            if (this._SignDefaultSmartPropertyGrid != null)
            {
                this._SignDefaultSmartPropertyGrid.InPlaceCtrlVisible -= new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SignDefaultSmartPropertyGrid_InPlaceCtrlVisible);
                this._SignDefaultSmartPropertyGrid.PropertyButtonClicked -= new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SignDefaultSmartPropertyGrid_PropertyButtonClicked);
            }

            // The record's handler is detached only inside this branch, and any exception from
            // doing so is traced and swallowed so that base disposal still runs.
            if( disposing && components != null )
            {
                components.Dispose();
                
                try
                {
                    if ( this._SignDefault != null )
                    {
                        this._SignDefault.PropertyChanged -= new PropertyChangedEventHandler(_SignDefault_PropertyChanged); 
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Unhooking SignDefault.PropertyChanged: {ex.ToString()}", typeof(RetroForm).Name);
                }
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._SignTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SignDefaultSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._SaveButton = new System.Windows.Forms.Button();
            this._SignTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SignDefaultSmartPropertyGrid)).BeginInit();
            this._FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SignTableLayoutPanel
            // 
            this._SignTableLayoutPanel.ColumnCount = 1;
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignTableLayoutPanel.Controls.Add(this._SignDefaultSmartPropertyGrid, 0, 1);
            this._SignTableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 2);
            this._SignTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SignTableLayoutPanel.Name = "_SignTableLayoutPanel";
            this._SignTableLayoutPanel.RowCount = 3;
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.Size = new System.Drawing.Size(292, 490);
            this._SignTableLayoutPanel.TabIndex = 28;
            // 
            // _SignDefaultSmartPropertyGrid
            // 
            this._SignDefaultSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SignDefaultSmartPropertyGrid.CommentsHeight = 70;
            this._SignDefaultSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SignDefaultSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignDefaultSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SignDefaultSmartPropertyGrid.LabelColumnWidthRatio = 0.25;
            this._SignDefaultSmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._SignDefaultSmartPropertyGrid.Name = "_SignDefaultSmartPropertyGrid";
            this._SignDefaultSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.EnterKey;
            this._SignDefaultSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SignDefaultSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SignDefaultSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SignDefaultSmartPropertyGrid.Size = new System.Drawing.Size(286, 449);
            this._SignDefaultSmartPropertyGrid.TabIndex = 22;
            this._SignDefaultSmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.PropertyValue;
            this._SignDefaultSmartPropertyGrid.Text = "propertyGrid1";
            this._SignDefaultSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ApplicationActive;
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.Controls.Add(this._SaveButton);
            this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(1, 456);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(290, 33);
            this._FlowLayoutPanel.TabIndex = 31;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Enabled = false;
            this._SaveButton.Location = new System.Drawing.Point(212, 3);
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
            // SignGlobalDefaultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 490);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._SignTableLayoutPanel);
            this.Icon = VELVATEC.Roadsoft.Shared.Properties.Resources.defaults_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignGlobalDefaultsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TabText = "Global Defaults";
            this.Text = "Global Defaults";
            this._SignTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SignDefaultSmartPropertyGrid)).EndInit();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        // <summary>
        // Populate the grid with the properties
        // </summary>
        void PopulateSignGrid()
        {
            // Remove all properties
            _SignDefaultSmartPropertyGrid.Clear();

            // One root category holds every row; the later AppendSubCategory calls nest groups
            // under it.
            PropertyEnumerator CategoryEnum = _SignDefaultSmartPropertyGrid.AppendRootCategory(0, "Sign Information");

            // The fifth argument names the _SignDefault property the row reads and writes, so
            // renaming that property means changing this string too.
            _SignDefaultSmartPropertyGrid.AppendProperty(CategoryEnum, 0, "Inventory Number", _SignDefault, "InventoryNumber", "");

            _SignDefaultSmartPropertyGrid.AppendProperty(CategoryEnum, 0, "Traffic Control Order Number", _SignDefault, "TCONumber", "");
            // The description row gets a multiline look at twice the normal row height.
            PropertyEnumerator editPoint = _SignDefaultSmartPropertyGrid.AppendProperty(CategoryEnum, 0, "User Description", _SignDefault, "Description", "");
            editPoint.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            editPoint.Property.HeightMultiplier = 2;

            _SignDefaultSmartPropertyGrid.AppendProperty(CategoryEnum, 0, "Pay Item Code", _SignDefault, "PayCode", "");
            var pe = _SignDefaultSmartPropertyGrid.AppendProperty(CategoryEnum, 0, "Sight Distance", _SignDefault, "SightDistance", "");
            // Entries for sight distance are limited to 20 characters by this validator.
            pe.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(20);
            _SignDefaultSmartPropertyGrid.AppendProperty(CategoryEnum, 0, "Direction Faces", _SignDefault, "DirectionFaces", "");
            _SignDefaultSmartPropertyGrid.AppendProperty(CategoryEnum, 0, "Bottom Height", _SignDefault, "BottomHeight", "");

            // Shows the substrate value as one of the entries in the substrate lookup list.
            _SignDefaultSmartPropertyGrid.AppendProperty(CategoryEnum, 0, "Substrate Material", _SignDefault, "SubstrateMaterial", "",
                new Attribute[] { new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.Sign.PCL.OM.Lookups.SubstrateMaterialLookup.ToArray()) });

            PropertyEnumerator SubCategoryEnum = _SignDefaultSmartPropertyGrid.AppendSubCategory(CategoryEnum, 0, "Sheet Dimensions");

            // Height is a number plus a unit. The second value binds the unit to HeightUnit, and
            // the unit look and editunit feel edit both in one row. The validator keeps the number
            // between 0 and 9999.
            PropertyEnumerator Property = _SignDefaultSmartPropertyGrid.AppendProperty(SubCategoryEnum, 0, "Height", _SignDefault, "Height", "");
            Property.Property.AddValue("unit", _SignDefault, "HeightUnit");
            Property.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(0m, 9999m);
            Property.Property.Look = new VisualHint.SmartPropertyGrid.PropertyUnitLook();
            Property.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("editunit");

            // Width is set up the same way as Height, with its unit bound to WidthUnit and the
            // same 0 to 9999 range.
            Property = _SignDefaultSmartPropertyGrid.AppendProperty(SubCategoryEnum, 0, "Width", _SignDefault, "Width", "");
            Property.Property.AddValue("unit", _SignDefault, "WidthUnit");
            Property.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(0m, 9999m);
            Property.Property.Look = new VisualHint.SmartPropertyGrid.PropertyUnitLook();
            Property.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("editunit");

            SubCategoryEnum = _SignDefaultSmartPropertyGrid.AppendSubCategory(CategoryEnum, 0, "Background Material");

            _SignDefaultSmartPropertyGrid.AppendProperty(SubCategoryEnum, 0, "ASTM Type", _SignDefault, "BackgroundRetroType", "",
                new Attribute[] { new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.Sign.PCL.OM.Lookups.RetroTypeLookup.ToArray()) });

            // The negative id, the button feel, the collapsed state and the read-only children
            // together mean the background product can only be changed through the picker dialog
            // in the button handler.
            Property = _SignDefaultSmartPropertyGrid.AppendProperty(SubCategoryEnum, (int)PropertyIDs.EditRetroBackgroundProduct, "Backgrd Product", _SignDefault, "BackgroundRetroProduct", "Manufacturer information on the level of reflectivity used on the sign's background.");
            Property.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("button");
            _SignDefaultSmartPropertyGrid.ExpandProperty(Property, false);
            DisableSmartPropertyGridChildren(Property, _SignDefaultSmartPropertyGrid);

            _SignDefaultSmartPropertyGrid.AppendProperty(SubCategoryEnum, 0, "Lot Number", _SignDefault, "BackgroundLotNumber", "");

            SubCategoryEnum = _SignDefaultSmartPropertyGrid.AppendSubCategory(CategoryEnum, 0, "Legend Material");

            _SignDefaultSmartPropertyGrid.AppendProperty(SubCategoryEnum, 0, "ASTM Type", _SignDefault, "LegendRetroType", "",
                new Attribute[] { new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.Sign.PCL.OM.Lookups.RetroTypeLookup.ToArray()) });

            // The legend product row follows the same pattern as the background row, with its own
            // id so the button handler can tell the two apart.
            Property = _SignDefaultSmartPropertyGrid.AppendProperty(SubCategoryEnum, (int)PropertyIDs.EditRetroLegendProduct, "Legend Product", _SignDefault, "LegendRetroProduct", "");
            Property.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("button");
            _SignDefaultSmartPropertyGrid.ExpandProperty(Property, false);
            DisableSmartPropertyGridChildren(Property, _SignDefaultSmartPropertyGrid);

            _SignDefaultSmartPropertyGrid.AppendProperty(SubCategoryEnum, 0, "Lot Number", _SignDefault, "LegendLotNumber", "");

            SubCategoryEnum = _SignDefaultSmartPropertyGrid.AppendSubCategory(CategoryEnum, 0, "Misc");

            // The memo row uses the shared text box editor and a multiline look three rows tall.
            PropertyEnumerator MemoPropertyEnum = _SignDefaultSmartPropertyGrid.AppendProperty(SubCategoryEnum, 0, "Memo", _SignDefault, "Memo", "",
                new Attribute[] { new EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor),
                typeof(UITypeEditor)) });
            MemoPropertyEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            MemoPropertyEnum.Property.HeightMultiplier = 3;

            // The label column is sized after all rows exist so that it fits the longest label.
            _SignDefaultSmartPropertyGrid.AdjustLabelColumn();
            _SignDefaultSmartPropertyGrid.Refresh();
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Applies NonSerialized to the event's compiler-made backing field, since the attribute
        /// cannot target the event itself.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed != null) changed(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        private void _SignDefaultSmartPropertyGrid_PropertyButtonClicked(object sender, VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs e)
        {
            // Dispatches on the row id; rows with id 0 match no case and the click is ignored.
            switch (e.PropertyEnum.Property.Id)
            {
                case (int)PropertyIDs.EditRetroLegendProduct:
                    // The picker opens on the record's current legend product, and using disposes
                    // it when the case ends.
                    using (RetroProductListForm retroProductListForm = new RetroProductListForm(_SignDefault.LegendRetroProduct))
                    {
                        // The record changes only if the user confirms with OK and a product was
                        // actually chosen.
                        if (retroProductListForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK
                            && retroProductListForm.RetroProduct != null)
                        {
                            _SignDefault.LegendRetroProduct = retroProductListForm.RetroProduct;
                            // The ASTM type is copied only for a positive type ID; a product whose
                            // type ID is 0 leaves the existing legend type in place.
                            if (retroProductListForm.RetroProduct.RetroType.ID > 0)
                                _SignDefault.LegendRetroType = retroProductListForm.RetroProduct.RetroType;

                            // An empty lot number is filled silently. Otherwise the user is asked
                            // only when the product has its own lot number. For example, existing
                            // "A12" with product lot "B7" prompts, while product lot "" keeps
                            // "A12" without asking.
                            if (_SignDefault.LegendLotNumber.Length == 0)
                                _SignDefault.LegendLotNumber = retroProductListForm.RetroProduct.CurrentLotNumber;
                            else if (retroProductListForm.RetroProduct.CurrentLotNumber.Length > 0 &&
                                System.Windows.Forms.MessageBox.Show("Set the Legend Lot Number to " + retroProductListForm.RetroProduct.CurrentLotNumber + "?", "Set Legend Lot Number",
                                System.Windows.Forms.MessageBoxButtons.YesNo) ==
                                System.Windows.Forms.DialogResult.Yes)
                                _SignDefault.LegendLotNumber = retroProductListForm.RetroProduct.CurrentLotNumber;

                            // Save runs right after the picker, so this path does not wait for the
                            // Save button. A failed save is reported, but the in-memory values and
                            // the rebuild below still apply.
                            _SignDefaultSmartPropertyGrid.Refresh();
                            try
                            {
                                _SignDefault.Save();
                            }
                            catch (Exception ex)
                            {
                                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
                            }
                            
                            //Update the property grid
                            var changeablePropEnumer = _SignDefaultSmartPropertyGrid.FindProperty((int)SignGlobalDefaultsForm.PropertyIDs.EditRetroLegendProduct);
                            // Rebuilding the row refreshes its child rows for the new product. The
                            // row is then looked up again, and its new children are made read-only
                            // as PopulateSignGrid does.
                            _SignDefaultSmartPropertyGrid.RecreateProperty(changeablePropEnumer);
                            changeablePropEnumer = _SignDefaultSmartPropertyGrid.FindProperty((int)SignGlobalDefaultsForm.PropertyIDs.EditRetroLegendProduct);
                            DisableSmartPropertyGridChildren(changeablePropEnumer, _SignDefaultSmartPropertyGrid);
                        }
                    }
                    break;
                case (int)PropertyIDs.EditRetroBackgroundProduct:
                    // Mirrors the legend case for the background product, type, lot number and
                    // row.
                    using (RetroProductListForm retroProductListForm = new RetroProductListForm(_SignDefault.BackgroundRetroProduct))
                    {
                        if (retroProductListForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK
                            && retroProductListForm.RetroProduct != null)
                        {
                            _SignDefault.BackgroundRetroProduct = retroProductListForm.RetroProduct;
                            // As with the legend, a type ID of 0 or below keeps the current
                            // background type.
                            if (retroProductListForm.RetroProduct.RetroType.ID > 0)
                                _SignDefault.BackgroundRetroType = retroProductListForm.RetroProduct.RetroType;

                            // Same lot number rule as the legend case: fill when empty, else ask
                            // only if the product supplies a lot number.
                            if (_SignDefault.BackgroundLotNumber.Length == 0)
                                _SignDefault.BackgroundLotNumber = retroProductListForm.RetroProduct.CurrentLotNumber;
                            else if (retroProductListForm.RetroProduct.CurrentLotNumber.Length > 0 &&
                                System.Windows.Forms.MessageBox.Show("Set the Background Lot Number to " + retroProductListForm.RetroProduct.CurrentLotNumber + "?", "Set Background Lot Number",
                                System.Windows.Forms.MessageBoxButtons.YesNo) ==
                                System.Windows.Forms.DialogResult.Yes)
                                _SignDefault.BackgroundLotNumber = retroProductListForm.RetroProduct.CurrentLotNumber;

                            _SignDefaultSmartPropertyGrid.Refresh();
                            try
                            {
                                // Saves immediately; errors are shown to the user and do not stop
                                // the row rebuild that follows.
                                _SignDefault.Save();
                            }
                            catch (Exception ex)
                            {
                                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
                            }
                            //Update the property grid
                            var changeablePropEnumer = _SignDefaultSmartPropertyGrid.FindProperty((int)SignGlobalDefaultsForm.PropertyIDs.EditRetroBackgroundProduct);
                            // The background row is rebuilt, found again, and its children
                            // re-locked, so its product stays editable only via the picker.
                            _SignDefaultSmartPropertyGrid.RecreateProperty(changeablePropEnumer);
                            changeablePropEnumer = _SignDefaultSmartPropertyGrid.FindProperty((int)SignGlobalDefaultsForm.PropertyIDs.EditRetroBackgroundProduct);
                            DisableSmartPropertyGridChildren(changeablePropEnumer, _SignDefaultSmartPropertyGrid);
                        }
                    }
                    break;
            }
        }

        private void _SignDefaultSmartPropertyGrid_InPlaceCtrlVisible(object sender, VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs e)
        {
            // Every in-place button of this type gets the label "Edit", whichever row it belongs
            // to.
            if (e.InPlaceCtrl is VisualHint.SmartPropertyGrid.PropInPlaceButton)
            {
                (e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton).ButtonText = "Edit";
            }
        }
        
        void _SignDefault_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The designer starts the button disabled, so Save becomes available only after the
            // record reports its first change.
            _SaveButton.Enabled = true;
        }

        private void DisableSmartPropertyGridChildren(VisualHint.SmartPropertyGrid.PropertyEnumerator catEnum, VisualHint.SmartPropertyGrid.PropertyGrid grid)
        {
            // Starts at the first child of the given row; the restriction keeps the walk inside
            // that row's subtree rather than running on into later rows.
            var e = catEnum.Children;
            e.RestrictedToThisLevelAndUnder = true;
            // Stops at the subtree's right bound, so a row with no children makes no row
            // read-only.
            while (e != e.RightBound)
            {
                e.SetPropertyReadOnly();
                e.MoveNext();
            }
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Persists the record as edited in the grid; failures are shown to the user, and
                // the form and its values are left as they are.
                _SignDefault.Save();
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }
    }    // class SignGlobalDefaultsForm
}      // namespace VELVATEC.Roadsoft.Sign
