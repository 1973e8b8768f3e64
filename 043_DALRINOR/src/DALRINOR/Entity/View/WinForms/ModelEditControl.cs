/*
 * Hosts an editable property grid for one model, with Save and Cancel buttons below it. It keeps
 * an IsValid flag in step with the model and raises events for save, cancel and lookup-edit
 * requests. Initialize builds the grid from metadata derived from the model's type or from a
 * preset PropertyList, replaces any earlier child controls, and wires the grid and model events.
 * Value validation, property changes, commits and model PropertyChanged events each recompute or
 * lower IsValid, whose setter toggles the Save button and raises PropertyChanged. Models with
 * custom field data rebuild the whole control when those fields change. Save or Cancel restores
 * the flags that Initialize turned off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VisualHint.SmartPropertyGrid;
using CommitChangesEventArgs = VisualHint.SmartPropertyGrid.CommitChangesEventArgs;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace DALRINOR.Entity.View.WinForms
{
    /// <summary>
    ///     Control for basic edit of a model.
    /// </summary>
    public class ModelEditControl : Control, INotifyPropertyChanged
    {
        private Button _Cancel;
        /// <summary>
        /// Null until the first validity check runs; IsValid reads it as false until then, and the
        /// setter's change test treats that first false as a change from null.
        /// </summary>
        private bool? _IsValid;
        private object _Model;
        /// <summary>
        /// Metadata passed to every validity check, set by Initialize from either the type-derived
        /// model or PropertyList.
        /// </summary>
        private IEnumerable<PropertyMetaData> _PMD;
        private PropertyGrid _PropertyGrid;
        private Button _Save;
        private Label _RequiredText;

        /// <summary>
        ///     Default constructor.
        /// </summary>
        public ModelEditControl()
        {
            // HyperLinkClicked is static, so this subscription holds a reference to the control
            // until Dispose removes it.
            SmartPropertyGridExtensions.HyperLinkClicked += SmartPropertyGridExtensions_HyperLinkClicked;
        }

        public bool IsValid
        {
            get => _IsValid ?? false;
            private set
            {
                // Raising only on a change means a repeated result never reaches
                // OnPropertyChanged, which is why Initialize also sets the Save button's Enabled
                // state directly.
                if (_IsValid != value)
                {
                    _IsValid = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// When set before Initialize, these instances fill the grid and act as the validation
        /// metadata instead of metadata built from the model's type.
        /// </summary>
        public IEnumerable<PropertyInstanceBase> PropertyList { get; set; }

        /// <summary>
        /// Created lazily on first access; Initialize nulls the backing field so each rebuild gets
        /// a new button with only the click handler attached there.
        /// </summary>
        private Button Cancel => _Cancel ?? (_Cancel = new Button
        {
            Text = "Cancel",
            ImageAlign = ContentAlignment.MiddleCenter,
            TextAlign = ContentAlignment.MiddleLeft,
            TextImageRelation = TextImageRelation.ImageBeforeText,
            Image = Properties.Resources.cancel,
            Padding = new Padding(2),
            AutoSize = true
        });

        private Button Save => _Save ?? (_Save = new Button
        {
            Text = "Save",
            ImageAlign = ContentAlignment.MiddleCenter,
            TextAlign = ContentAlignment.MiddleLeft,
            TextImageRelation = TextImageRelation.ImageBeforeText,
            Image = Properties.Resources.disk,
            Padding = new Padding(2),
            AutoSize = true
        });

        /// <summary>
        ///     Gets the correct spacing for the floating group boxes.
        /// </summary>
        /// <param name="pg">The property grid.</param>
        /// <param name="root">The current property node.</param>
        /// <returns>A integer for the spacing.</returns>
        private static int CalculatePropertyMultiplier(PropertyGrid pg, PropertyEnumerator root)
        {
            var propertyCountMultiplier = 0;

            Action<PropertyEnumerator> calcTotalPropertyHeightMultiplier = null;
            calcTotalPropertyHeightMultiplier = current =>
            {
                if (current == null || current.Property == null)
                {
                    return;
                }

                propertyCountMultiplier += current.Property.HeightMultiplier;

                // examine property children
                if (current.Children != null)
                {
                    calcTotalPropertyHeightMultiplier(current.GetVisibleDeepEnumerator().Children);
                }

                // examine siblings
                PropertyEnumerator last;
                if (current.HasParent)
                {
                    last = current.Parent.Children.RightBound;
                }
                else
                {
                    last = pg.FirstDisplayedProperty.RightBound;
                }

                if (last != current)
                {
                    calcTotalPropertyHeightMultiplier(current.GetVisibleSiblingEnumerator().MoveNext());
                }
            };

            return 15;
        }

        /// <summary>
        ///     Checks if the data is valid.
        /// </summary>
        /// <param name="properties">Properties.</param>
        /// <param name="model">Model to validate.</param>
        /// <returns>True if the data is valid.</returns>
        private bool CheckForValidity(IEnumerable<PropertyMetaData> properties, object model)
        {
            // Returns only the boolean from ValidateProperties; the error message it produces is
            // dropped.
            return model.ValidateProperties(properties, out var errorMessage);
        }

        protected internal void AdjustLabels()
        {
            // Needs Initialize to have run, since _PropertyGrid is assigned there.
            _PropertyGrid.AdjustLabelColumn();
        }

        public void Initialize(object model)
        {
            // A model that does not implement INotifyPropertyChanged reaches the private overload
            // as null, and that overload dereferences it, so the argument must implement the
            // interface.
            Initialize(model as INotifyPropertyChanged);
        }

        /// <summary>
        /// Runs on the first call and again whenever custom field data changes, building a fresh
        /// grid and layout each time.
        /// </summary>
        private void Initialize(INotifyPropertyChanged model)
        {
            // Clearing the cached buttons makes the Save and Cancel properties create new ones, so
            // click handlers from an earlier build do not stack on the buttons shown now.
            _Save = null;
            _Cancel = null;
            _Model = model;
            Dock = DockStyle.Fill;

            var pg = new PropertyGrid
            {
                AutoValidate = AutoValidate.EnablePreventFocusChange,
                ValueNotValidBehaviorMode = PropertyGrid.ValueNotValidBehaviorModes.KeepFocus
            };

            pg.SetStyleEditable();
            pg.PropertyChanged += PropertyGrid_PropertyChanged;
            pg.ValueValidation += PropertyGrid_ValueValidation;
            pg.EndCommitChanges += PropertyGrid_EndCommitChanges;
            pg.PropertySelected += PropertyGrid_PropertySelected;
            if (PropertyList == null)
            {
                var pml = model.GetType().BuildModelForView(true, "", model.GetType().TypeInformationLabel());
                _PMD = pml;

                if (model is IInstanceDataEntity entity)
                {
                    pml.InstanceProperties = entity.CustomData.CustomFields;
                    // Removing before adding keeps a single subscription when Initialize runs
                    // again for the same model.
                    entity.CustomFieldDataChanged -= InstanceData_CustomFieldDataChanged;
                    entity.CustomFieldDataChanged += InstanceData_CustomFieldDataChanged;
                    // Customization and the non-edit window features stay off while editing; the
                    // Save and Cancel handlers below turn them back on.
                    entity.AllowCustomization = false;
                }

                if (model is IDatabaseEntity databaseEntity)
                {
                    databaseEntity.ShowNonEditWindowFeatures = false;
                }

                pg.BuildFromModel(pml, model, true);
            }
            else
            {
                // The preset list is appended as-is and doubles as the metadata for validity
                // checks.
                pg.AppendPropertyInstances(PropertyList);
                _PMD = PropertyList;
            }

            var tableLayout = new TableLayoutPanel
            {
                Dock = DockStyle.Fill
            };
            var actionList = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.RightToLeft,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                AutoSize = true
            };
            // Save and Cancel both unhook the custom field listener and restore the flags before
            // raising their event, so later custom field changes no longer rebuild this control.
            Save.Click += (sender, args) =>
            {
                if (model is IInstanceDataEntity saveEntity)
                {
                    saveEntity.CustomFieldDataChanged -= InstanceData_CustomFieldDataChanged;
                    saveEntity.AllowCustomization = true;
                }

                if (model is IDatabaseEntity databaseEntity)
                {
                    databaseEntity.ShowNonEditWindowFeatures = true;
                }

                OnSaved();
            };
            Cancel.Click += (sender, args) =>
            {
                if (model is IInstanceDataEntity saveEntity)
                {
                    saveEntity.CustomFieldDataChanged -= InstanceData_CustomFieldDataChanged;
                    saveEntity.AllowCustomization = true;
                }

                if (model is IDatabaseEntity databaseEntity)
                {
                    databaseEntity.ShowNonEditWindowFeatures = true;
                }

                OnCanceled();
            };
            // In a RightToLeft flow the first control added sits at the right, so Cancel ends up
            // to the right of Save.
            actionList.Controls.Add(Cancel);
            actionList.Controls.Add(Save);
            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent) { Width = 100 });
            tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent) { Height = 100 });

            _RequiredText = new Label
            {
                Text = "Required Field",
                ForeColor = Color.DarkRed,
                Visible = false,
                Anchor = AnchorStyles.Right,
				Dock = DockStyle.Right
            };

            // Row 0 takes all remaining height for the grid; these two auto-sized rows hold the
            // required-field label and the buttons.
            tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayout.Controls.Add(pg, 0, 0);
            tableLayout.Controls.Add(_RequiredText, 0, 1);
            tableLayout.Controls.Add(actionList, 0, 2);

            // The list is copied first because disposing a child removes it from Controls during
            // the loop. Disposing the old layout also disposes the old grid, whose Disposed
            // handler unhooks Model_PropertyChanged before the new subscription below.
            foreach (var oldControl in Controls.Cast<Control>().ToList())
            {
                oldControl.Dispose();
            }

            Controls.Add(tableLayout);

            pg.AdjustLabelColumn();

            _PropertyGrid = pg;
            // With Dock set to Fill, a parent's layout replaces these sizes.
            Height = 600;
            Width = 480;

            model.PropertyChanged += Model_PropertyChanged;
            // Tying the unsubscribe to grid disposal covers both a rebuild and disposal of the
            // whole control, leaving the model with one handler per live grid.
            pg.Disposed += (sender, args) =>
            {
                try
                {
                    model.PropertyChanged -= Model_PropertyChanged;
                }
                catch (Exception ex)
                {
                    ex.DisplayException();
                }
            };

            // The explicit Enabled assignment covers a rebuild where the result equals the
            // previous one, because then the setter raises nothing and the new button would keep
            // its default state.
            IsValid = CheckForValidity(_PMD, model);
            _Save.Enabled = IsValid;
        }

        private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            IsValid = CheckForValidity(_PMD, _Model);
        }

        private void InstanceData_CustomFieldDataChanged(object sender, EventArgs e)
        {
            // Rebuilds everything from the stored model so the grid shows the new set of custom
            // fields.
            Initialize(_Model as INotifyPropertyChanged);
        }

        private void PropertyGrid_EndCommitChanges(object sender, CommitChangesEventArgs e)
        {
            // Re-validates the whole model after the grid commits an edit; exceptions are
            // displayed rather than passed back into the grid.
            try
            {
                IsValid = CheckForValidity(_PMD, _Model);
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void PropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                var pe = e.PropertyEnum;
                // Values on PropertyValueManaged targets are read through the grid value itself;
                // other targets are read by reflection using the property's name.
                var o = pe.Property.Value.TargetInstance;
                var valid = true;
                if (o is PropertyValueManaged)
                {
                    if (pe.Property?.Value?.Validator != null)
                    {
                        valid = pe.Property.Value.ValidateValue(
                            pe.Property.Value.GetValue(), out var peResult);
                    }
                }
                else if (pe.Property?.Value?.Validator != null)
                {
                    valid = pe.Property.Value.ValidateValue(
                        o.GetType().GetProperty(e.PropertyEnum.Property.Name)
                            .GetValue(o, null), out var peResult);
                }
                else
                {
                    // With no validator, the whole model is checked here and valid stays true, so
                    // when this result is false the block below runs the same check once more.
                    IsValid = CheckForValidity(_PMD, _Model);
                }

                // A passing value can raise IsValid only through the full check. For example,
                // IsValid is false from an earlier error, the user corrects the field, the
                // validator passes, and the full check returns true, which enables Save. A failing
                // value lowers IsValid directly.
                if (valid)
                {
                    if (!IsValid)
                    {
                        IsValid = CheckForValidity(_PMD, _Model);
                    }
                }
                else
                {
                    IsValid = false;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void PropertyGrid_PropertySelected(object sender, PropertySelectedEventArgs e)
        {
            // Selections without a property leave the required-field label as it was.
            if (e.PropertyEnum.Property == null)
            {
                return;
            }

            try
            {
                if (_RequiredText != null)
                {
                    // A property counts as required only when its back color equals
                    // RequiredBackColor.
                    if (e.PropertyEnum.Property.BackColor == SmartPropertyGridExtensions.RequiredBackColor)
                    {
                        _RequiredText.Visible = true;
                    }
                    else
                    {
                        _RequiredText.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void PropertyGrid_ValueValidation(object s, ValueValidationEventArgs args)
        {
            try
            {
                // Only the ErrorCode bits are tested. This handler can lower IsValid but never
                // raise it, which is left to the commit and property-change handlers.
                if ((args.ValueValidationResult & PropertyValue.ValueValidationResult.ErrorCode) != 0)
                {
                    IsValid = false;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void SmartPropertyGridExtensions_HyperLinkClicked(object sender, SPGExtensionsHyperlinkEventArgs e)
        {
            // The event is static and shared by every grid, so links clicked in other controls'
            // grids are ignored.
            if (e.Grid == _PropertyGrid)
            {
                switch (e.LinkClicked)
                {
                    case SmartPropertyGridExtensions.PropertyTypeIDs.LookupEdit:
                        var pe = e.Args.PropertyEnum.Parent;                        
                        // The binding context must be an IDatabaseEntity, or the cast throws.
                        // GetProperty returns null when no public property matches the link's
                        // name, and that null is passed on.
                        var pgEntity = (IDatabaseEntity)e.BindingContext;
                        var propertyInfo = pgEntity.GetType().GetProperty(e.LinkPropertyData.Property);
                        OnLookupEditRequested(propertyInfo, pgEntity);
                        break;
                    default:
                        // Any link type other than LookupEdit throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        ///     Event for the save event.
        /// </summary>
        public event EventHandler Saved;

        /// <summary>
        ///     Event for the cancel event.
        /// </summary>
        public event EventHandler Canceled;

        /// <summary>
        ///     Event for the lookup edit request.
        /// </summary>
        public event EventHandler<LookupEditEventArgs> LookupEditRequested;

        /// <summary>
        ///     Event for whenever a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Calls cancel on the model.
        /// </summary>
        protected virtual void OnCanceled()
        {
            Canceled?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Call the lookup edit.
        /// </summary>
        /// <param name="propertyInfo">Property information.</param>
        /// <param name="targetInstance">Bound instance of the property.</param>
        protected void OnLookupEditRequested(PropertyInfo propertyInfo, object targetInstance)
        {
            LookupEditRequested?.Invoke(this, new LookupEditEventArgs(propertyInfo, targetInstance));
        }

        /// <summary>
        ///     Fired when a property changes.
        /// </summary>
        /// <param name="propertyName">Name of the changed property.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The IsValid setter supplies its own name through CallerMemberName, which is how this
            // branch recognizes validity changes. _Save must exist by then, and Initialize creates
            // it before its first check.
            if (propertyName == "IsValid")
            {
                _Save.Enabled = IsValid;
            }

            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        ///     Calls save on the model.
        /// </summary>
        protected virtual void OnSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Removing the static handler releases the reference the constructor created.
            SmartPropertyGridExtensions.HyperLinkClicked -= SmartPropertyGridExtensions_HyperLinkClicked;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Passes the new font on to the contained controls.
            this.SetFontForAllControls(Font);
        }
    }
}
