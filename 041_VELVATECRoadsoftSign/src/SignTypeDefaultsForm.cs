/*
 * Lets the user view, edit, save and delete the stored default values for one sign type at a time,
 * shown in a property grid bound to the single `_SignTypeDefault` object. The constructor builds
 * the grid and fills the combo box with the `SignType` values, then selects CHEVRON, which goes
 * through `_SignDefaultComboBox_SelectedIndexChanged` to `Load` that type and rebuild the grid
 * with `PopulateSignGrid`. Any `PropertyChanged` from the default object enables Save. The two
 * retro product rows have Edit buttons that open a picker dialog, copy the chosen product, type
 * and lot number into the default, save at once and rebuild that row with read-only children.
 * Delete removes the stored default and reloads the current type; the handlers attached here are
 * detached in `Dispose`.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DALRINOR.Common.DB.HelperUtilities;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL.BindingLists;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Sign
{
    internal partial class SignTypeDefaultsForm : RSLDCBaseDockableForm, INotifyPropertyChanged
    {
        /// <summary>
        /// Ids given to the two button-style grid properties so that click events and
        /// `FindProperty` can find them; every other property is appended with id 0, which matches
        /// neither value.
        /// </summary>
        private enum PropertyIDs
        {
            EditRetroBackgroundProduct = -1,
            EditRetroLegendProduct = -2
        }

        /// <summary>
        /// The one object every grid row binds to by property name; `Load` is called on this same
        /// instance when the type changes, so the `PropertyChanged` subscription made in the
        /// constructor stays attached.
        /// </summary>
        internal SignTypeDefault _SignTypeDefault;

        public SignTypeDefaultsForm() : base()
        {
            // Designer controls must exist before the images, grid style and data source below are
            // applied to them.
            this.InitializeComponent();
            _DeleteButton.Image = Roadsoft.Shared.Properties.Resources.cancel;
            _SaveButton.Image = Roadsoft.Shared.Properties.Resources.accept;
            _SignDefaultSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SignDefaultSmartPropertyGrid.SetTabStopOnUnits();
            // A fresh default is created so the first `PopulateSignGrid` call has an object to
            // bind to before any type is loaded.
            _SignTypeDefault = new SignTypeDefault();
            // Each list item is a description/value pair, so `DisplayMember` "Key" shows the
            // description and `ValueMember` "Value" holds the enum member.
            BindingList<KeyValuePair<string, SignType>> enumDataSource = BindingListHelper.GenerateEnumerationDescriptionBindingList<SignType>();
            _SignDefaultComboBox.DisplayMember = "Key";
            _SignDefaultComboBox.ValueMember = "Value";
            _SignDefaultComboBox.DataSource = enumDataSource;
            _SignDefaultComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            _SignDefaultComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            // Grid is built once here from the empty default so it is never blank; it is rebuilt
            // after each type load.
            this.PopulateSignGrid();
            // Subscribed after the first build, so property sets made during that build do not
            // reach the handler and do not enable Save.
            _SignTypeDefault.PropertyChanged += new PropertyChangedEventHandler(_SignTypeDefault_PropertyChanged);
            _SignDefaultSmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SignDefaultSmartPropertyGrid_InPlaceCtrlVisible);
            _SignDefaultSmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SignDefaultSmartPropertyGrid_PropertyButtonClicked);
            // Selecting CHEVRON through `SelectedValue` raises `SelectedIndexChanged` when the
            // selection moves, which loads that type's stored defaults into the grid.
            _SignDefaultComboBox.SelectedValue = SignType.CHEVRON;
        }

        /// <summary>
        /// Reloads `_SignTypeDefault` for the selected type and rebuilds the grid; `Reload` also
        /// calls this directly.
        /// </summary>
        private void _SignDefaultComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Returns early while the combo box has no data source or no selection, such as during
            // data binding, so `Load` is never called with a meaningless index.
            if (_SignDefaultComboBox.DataSource == null || _SignDefaultComboBox.SelectedItem == null)
            {
                return;
            }
            // The grid is emptied before `Load` changes the bound object's values, then rebuilt
            // from them by `PopulateSignGrid`.
            _SignDefaultSmartPropertyGrid.Clear();
            // The enum value is taken from the item's position in the list, not from
            // `SelectedValue`, so position 0 becomes the `SignType` value 0.
            SignType selType = (SignType)_SignDefaultComboBox.SelectedIndex;
            _SignTypeDefault.Load(selType);
            this.PopulateSignGrid();
        }

        private void _SaveButton_Click(object sender, System.EventArgs e)
        {
            // Persists the current contents of the default object; the button only becomes enabled
            // after the object first raises `PropertyChanged`.
            _SignTypeDefault.Save();
        }

        private void _DeleteButton_Click(object sender, System.EventArgs e)
        {
            _SignTypeDefault.Delete();
            // After deletion the selected type is loaded again so the grid shows whatever `Load`
            // now returns for it.
            this.Reload();
            // The notice is shown under the Delete button for 3000 milliseconds.
            this._ToolTip.Show("Default has been deleted and reset to Global Default.", _DeleteButton, 3000);
        }

        private void _SignTypeDefault_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The designer starts Save disabled; this is the only place in the form that changes
            // it, so it stays enabled once any change is made.
            _SaveButton.Enabled = true;
        }

        private void _SignDefaultSmartPropertyGrid_PropertyButtonClicked(object sender,
            VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs e)
        {
            // Properties added with id 0 cast to a value with no case below, so only the two retro
            // product buttons do anything here.
            PropertyIDs id = (PropertyIDs)e.PropertyEnum.Property.Id;
            switch (id)
            {
                case PropertyIDs.EditRetroLegendProduct:
                    // The picker opens on the current legend product and is disposed when this
                    // block ends.
                    using (RetroProductListForm retroForm = new RetroProductListForm(_SignTypeDefault.LegendRetroProduct))
                    {
                        // Nothing changes if the dialog is cancelled or returns no product.
                        if (retroForm.ShowDialog(this) == DialogResult.OK && retroForm.RetroProduct != null)
                        {
                            _SignTypeDefault.LegendRetroProduct = retroForm.RetroProduct;
                            // The retro type is copied only when the product's type has a positive
                            // ID; otherwise the existing legend type is kept.
                            if (retroForm.RetroProduct.RetroType.ID > 0) _SignTypeDefault.LegendRetroType = retroForm.RetroProduct.RetroType;
                            // An empty lot number is filled silently; a non-empty one is replaced
                            // only if the product has a lot number and the user answers Yes. For
                            // example, current "A12" and product "B7" prompts, while a product lot
                            // of "" leaves "A12" unchanged.
                            if (_SignTypeDefault.LegendLotNumber.Length == 0)
                            {
                                _SignTypeDefault.LegendLotNumber = retroForm.RetroProduct.CurrentLotNumber;
                            }
                            else if (retroForm.RetroProduct.CurrentLotNumber.Length > 0 &&
                                     MessageBox.Show(
                                         "Set the Legend Lot Number to " + retroForm.RetroProduct.CurrentLotNumber + "?",
                                         "Set Legend Lot Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                _SignTypeDefault.LegendLotNumber = retroForm.RetroProduct.CurrentLotNumber;
                            }
                            // Redraws the grid so the newly assigned values appear before the
                            // save.
                            _SignDefaultSmartPropertyGrid.Refresh();
                            // Saves immediately after the dialog. A failure is only shown to the
                            // user, and the row is still rebuilt below.
                            try
                            {
                                _SignTypeDefault.Save();
                            }
                            catch (System.Exception ex)
                            {
                                CommonUtils.DisplayException(ex, this);
                            }
                            // `RecreateProperty` rebuilds the product row's child rows from the
                            // new value; the enumerator is fetched again afterwards so it refers
                            // to the rebuilt row.
                            var backgroundPropCatPE = _SignDefaultSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroLegendProduct);
                            _SignDefaultSmartPropertyGrid.RecreateProperty(backgroundPropCatPE);
                            backgroundPropCatPE = _SignDefaultSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroLegendProduct);
                            // Rebuilt children come back editable, so they are set read-only
                            // again, matching `PopulateSignGrid`.
                            DisableSmartPropertyGridChildren(backgroundPropCatPE, _SignDefaultSmartPropertyGrid);
                        }
                    }
                    break;
                // Same steps as the legend case, applied to the background product, type and lot
                // number fields.
                case PropertyIDs.EditRetroBackgroundProduct:
                    using (RetroProductListForm retroForm = new RetroProductListForm(_SignTypeDefault.BackgroundRetroProduct))
                    {
                        if (retroForm.ShowDialog(this) == DialogResult.OK && retroForm.RetroProduct != null)
                        {
                            _SignTypeDefault.BackgroundRetroProduct = retroForm.RetroProduct;
                            if (retroForm.RetroProduct.RetroType.ID > 0) _SignTypeDefault.BackgroundRetroType = retroForm.RetroProduct.RetroType;
                            if (_SignTypeDefault.BackgroundLotNumber.Length == 0)
                            {
                                _SignTypeDefault.BackgroundLotNumber = retroForm.RetroProduct.CurrentLotNumber;
                            }
                            else if (retroForm.RetroProduct.CurrentLotNumber.Length > 0 &&
                                     MessageBox.Show(
                                         "Set the Background Lot Number to " + retroForm.RetroProduct.CurrentLotNumber +
                                         "?", "Set Background Lot Number",
                                         MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                _SignTypeDefault.BackgroundLotNumber = retroForm.RetroProduct.CurrentLotNumber;
                            }
                            _SignDefaultSmartPropertyGrid.Refresh();
                            try
                            {
                                _SignTypeDefault.Save();
                            }
                            catch (System.Exception ex)
                            {
                                CommonUtils.DisplayException(ex, this);
                            }
                            var backgroundPropCatPE = _SignDefaultSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroBackgroundProduct);
                            _SignDefaultSmartPropertyGrid.RecreateProperty(backgroundPropCatPE);
                            backgroundPropCatPE = _SignDefaultSmartPropertyGrid.FindProperty((int)PropertyIDs.EditRetroBackgroundProduct);
                            DisableSmartPropertyGridChildren(backgroundPropCatPE, _SignDefaultSmartPropertyGrid);
                        }
                    }
                    break;
            }
        }

        private void _SignDefaultSmartPropertyGrid_InPlaceCtrlVisible(object sender,
                                                                       VisualHint.SmartPropertyGrid.
                                                                           InPlaceCtrlVisibleEventArgs e)
        {
            // In-place buttons come only from the two retro product rows that use the "button"
            // feel, so each one is labelled "Edit".
            if (e.InPlaceCtrl is VisualHint.SmartPropertyGrid.PropInPlaceButton)
            {
                ((e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton) as PropInPlaceButton).ButtonText =
                    "Edit";
            }
        }

        /// <summary>
        /// Marks every row below `catEnum` read-only, so a product's details can only change
        /// through the picker dialog.
        /// </summary>
        private void DisableSmartPropertyGridChildren(VisualHint.SmartPropertyGrid.PropertyEnumerator catEnum,
                                                       VisualHint.SmartPropertyGrid.PropertyGrid grid)
        {
            // The walk starts at the first child rather than at the category itself.
            VisualHint.SmartPropertyGrid.PropertyEnumerator subPe = catEnum.Children;
            // Keeps `MoveNext` inside this subtree, so the loop ends at the subtree's `RightBound`
            // instead of running on into sibling rows.
            subPe.RestrictedToThisLevelAndUnder = true;
            while (subPe != subPe.RightBound)
            {
                subPe.SetPropertyReadOnly();
                subPe.MoveNext();
            }
        }

        /// <summary>
        /// Builds every category and row, binding each row by property name to `_SignTypeDefault`;
        /// the row order here is the display order.
        /// </summary>
        private void PopulateSignGrid()
        {
            // Clears first, because this method runs on every type change and would otherwise
            // append duplicate rows.
            _SignDefaultSmartPropertyGrid.Clear();
            VisualHint.SmartPropertyGrid.PropertyEnumerator rootPE = _SignDefaultSmartPropertyGrid.AppendRootCategory(0,
                "Sign Type");
            _SignDefaultSmartPropertyGrid.AppendProperty(rootPE, 0, "Sign Type", _SignTypeDefault, "SignType", "").
                SetPropertyReadOnly();
            rootPE = _SignDefaultSmartPropertyGrid.AppendRootCategory(0, "Sign Information");
            _SignDefaultSmartPropertyGrid.AppendProperty(rootPE, 0, "Inventory Number", _SignTypeDefault,
                                                          "InventoryNumber", "");
            _SignDefaultSmartPropertyGrid.AppendProperty(rootPE, 0, "Traffic Control Order Number",
                                                          _SignTypeDefault, "TCONumber", "");
            VisualHint.SmartPropertyGrid.PropertyEnumerator SignDescriptionPE =
                _SignDefaultSmartPropertyGrid.AppendProperty(rootPE, 0, "User Description",
                                                              _SignTypeDefault, "Description", "");
            SignDescriptionPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            SignDescriptionPE.Property.HeightMultiplier = 2;
            // A stored pay code that is not a defined `SignPayCode` member is replaced with
            // UNDEFINED before binding, so the enum row has a listed value to show.
            if (!System.Enum.IsDefined(typeof(SignPayCode), _SignTypeDefault.PayCode))
            {
                _SignTypeDefault.PayCode = SignPayCode.UNDEFINED;
            }
            _SignDefaultSmartPropertyGrid.AppendProperty(rootPE, 0, "Pay Item Code", _SignTypeDefault, "PayCode", "");
            // Sight Distance input is limited to 20 characters.
            _SignDefaultSmartPropertyGrid.AppendProperty(rootPE, 0, "Sight Distance", _SignTypeDefault,
                                                          "SightDistance", "").Property.Value.Validator =
                new PropertyValidatorStringLength(20);
            _SignDefaultSmartPropertyGrid.AppendProperty(rootPE, 0, "Direction Faces", _SignTypeDefault,
                                                          "DirectionFaces", "");
            _SignDefaultSmartPropertyGrid.AppendProperty(rootPE, 0, "Bottom Height", _SignTypeDefault, "BottomHeight", "");
            _SignDefaultSmartPropertyGrid.AppendProperty(rootPE, 0, "Substrate Material", _SignTypeDefault,
                                                          "SubstrateMaterial", "",
                                                          new PropertyValueDisplayedAsAttribute(false,
                                                                                                 Lookups.SubstrateMaterialLookup
                                                                                                     .ToArray()));
            VisualHint.SmartPropertyGrid.PropertyEnumerator subPE = _SignDefaultSmartPropertyGrid.AppendSubCategory(
                rootPE, 0, "Sheet Dimensions");
            VisualHint.SmartPropertyGrid.PropertyEnumerator heightPE =
                _SignDefaultSmartPropertyGrid.AppendProperty(subPE, 0, "Height", _SignTypeDefault, "Height", "");
            // A second value bound to `HeightUnit` lets the "editunit" feel edit the number and
            // its unit together in one row.
            heightPE.Property.AddValue("unit", _SignTypeDefault, "HeightUnit");
            // Height is limited to the range 0 through 9999; Width below uses the same limits.
            heightPE.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 9999m);
            heightPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyUnitLook();
            heightPE.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("editunit");
            VisualHint.SmartPropertyGrid.PropertyEnumerator widthPE = _SignDefaultSmartPropertyGrid.AppendProperty(subPE,
                                                                                                                    0,
                                                                                                                    "Width",
                                                                                                                    _SignTypeDefault,
                                                                                                                    "Width",
                                                                                                                    "");
            widthPE.Property.AddValue("unit", _SignTypeDefault, "WidthUnit");
            widthPE.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 9999m);
            widthPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyUnitLook();
            widthPE.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("editunit");
            subPE = _SignDefaultSmartPropertyGrid.AppendSubCategory(rootPE, 0, "Background Material");
            // The ASTM Type row offers only the entries of the retro type lookup as choices.
            _SignDefaultSmartPropertyGrid.AppendProperty(subPE, 0, "ASTM Type", _SignTypeDefault, "BackgroundRetroType",
                                                          "",
                                                          new PropertyValueDisplayedAsAttribute(false,
                                                                                                 Lookups.RetroTypeLookup
                                                                                                     .ToArray()));
            // The negative id is what `PropertyButtonClicked` and `FindProperty` use to identify
            // this row.
            VisualHint.SmartPropertyGrid.PropertyEnumerator backgroundPropCatPE =
                _SignDefaultSmartPropertyGrid.AppendProperty(subPE, (int)PropertyIDs.EditRetroBackgroundProduct,
                                                              "Backgrd Product", _SignTypeDefault,
                                                              "BackgroundRetroProduct", "");
            backgroundPropCatPE.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("button");
            // Collapsed at first; its child rows are made read-only on the next line.
            _SignDefaultSmartPropertyGrid.ExpandProperty(backgroundPropCatPE, false);
            DisableSmartPropertyGridChildren(backgroundPropCatPE, _SignDefaultSmartPropertyGrid);
            // The lot number stays editable by hand, and the picker dialog may also overwrite it.
            _SignDefaultSmartPropertyGrid.AppendProperty(subPE, 0, "Lot Number", _SignTypeDefault,
                                                          "BackgroundLotNumber", "");
            subPE = _SignDefaultSmartPropertyGrid.AppendSubCategory(rootPE, 0, "Legend Material");
            _SignDefaultSmartPropertyGrid.AppendProperty(subPE, 0, "ASTM Type", _SignTypeDefault, "LegendRetroType", "",
                                                          new PropertyValueDisplayedAsAttribute(false,
                                                                                                 Lookups.RetroTypeLookup
                                                                                                     .ToArray()));
            // Mirrors the background product row, using the legend id and the legend fields.
            VisualHint.SmartPropertyGrid.PropertyEnumerator legendPropCatPE =
                _SignDefaultSmartPropertyGrid.AppendProperty(subPE, (int)PropertyIDs.EditRetroLegendProduct,
                                                              "Legend Product", _SignTypeDefault, "LegendRetroProduct",
                                                              "");
            legendPropCatPE.Property.Feel = _SignDefaultSmartPropertyGrid.GetRegisteredFeel("button");
            _SignDefaultSmartPropertyGrid.ExpandProperty(legendPropCatPE, false);
            DisableSmartPropertyGridChildren(legendPropCatPE, _SignDefaultSmartPropertyGrid);
            _SignDefaultSmartPropertyGrid.AppendProperty(subPE, 0, "Lot Number", _SignTypeDefault, "LegendLotNumber",
                                                          "");
            subPE = _SignDefaultSmartPropertyGrid.AppendSubCategory(rootPE, 0, "Misc");
            // Memo uses a text box editor and a three-line multiline look; the User Description
            // row above uses two lines.
            VisualHint.SmartPropertyGrid.PropertyEnumerator memoPropPE =
                _SignDefaultSmartPropertyGrid.AppendProperty(subPE, 0, "Memo", _SignTypeDefault, "Memo", "",
                                                              new EditorAttribute(typeof (TextBoxEditor),
                                                                                  typeof (System.Drawing.Design.
                                                                                              UITypeEditor)));
            memoPropPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            memoPropPE.Property.HeightMultiplier = 3;
            // The label column is sized only after all rows exist, so it fits the longest label.
            _SignDefaultSmartPropertyGrid.AdjustLabelColumn();
            _SignDefaultSmartPropertyGrid.Refresh();
        }

        /// <summary>
        /// Reloads from the current combo selection; nothing happens when there is no selection.
        /// </summary>
        public void Reload()
        {
            _SignDefaultComboBox_SelectedIndexChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// `field:` applies `NonSerialized` to the event's backing delegate, so subscribers are
        /// left out of any serialization.
        /// </summary>
        [field: System.NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot cause a null reference.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
