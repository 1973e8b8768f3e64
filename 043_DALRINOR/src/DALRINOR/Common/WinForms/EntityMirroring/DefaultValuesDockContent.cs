/*
 * Edits the default values stored on an IDefaultableType object in a property grid. Setting
 * Defaultable retitles the window, builds a property model from the object's runtime type, prunes
 * that model in PopulatePropertyGrid, and binds the grid to the object. Each committed grid edit
 * re-runs validation, and Save is enabled only while the properties are valid. Save calls
 * SaveDefaults and then closes the window, and the checkbox writes straight through to
 * UseDefaults. Defaultable must be set before the user edits or saves, because every handler
 * dereferences it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;

namespace DALRINOR.Common.WinForms.EntityMirroring
{
    public sealed partial class DefaultValuesDockContent : BindingDockContent
    {
        /// <summary>
        /// Backing field for Defaultable; it stays null until the setter runs.
        /// </summary>
        private IDefaultableType _Defaultable;

        public DefaultValuesDockContent()
        {
            InitializeComponent();

            _SaveButton.Image = Entity.View.WinForms.Properties.Resources.accept;

            Icon = System.Drawing.Icon.FromHandle(Entity.View.WinForms.Properties.Resources.book_edit.GetHicon());

            StartPosition = FormStartPosition.CenterParent;

            // Hooking the commit event means validation runs after every edit, not only when Save
            // is clicked.
            _SmartPropertyGrid.EndCommitChanges += PropertyGrid_EndCommitChanges;

            _SmartPropertyGrid.SetStyleEditable();

            MaximizeBox = false;
            MinimizeBox = false;

            _SaveButton.Click += _SaveButton_Click;

            Text = "Defaults";
        }

        void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Close is reached only if SaveDefaults returns; if it throws, the window stays
                // open and the exception is shown instead.
                Defaultable.SaveDefaults();
                Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        void PropertyGrid_EndCommitChanges(object sender, CommitChangesEventArgs e)
        {
            try
            {
                string errorMessage;
                // The Save button's enabled state follows the validation result, and the error
                // message text is discarded.
                _SaveButton.Enabled = Defaultable.ValidateProperties(PropertyList, out errorMessage);
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        /// <summary>
        /// Built in the Defaultable setter, then pruned in place by PopulatePropertyGrid before the
        /// grid is built from it.
        /// </summary>
        private DynamicPropertyListBase PropertyList { get; set; }

        public IDefaultableType Defaultable
        {
            get
            {
                return _Defaultable;
            }

            set
            {
                _Defaultable = value;

                // With a null value the null-conditional yields null, so the title reads "Defaults
                // For " and no grid is built.
                Text = "Defaults For " + _Defaultable?.GetType().GetTypeInfo().DisplayName();
                _UseDefaultsCheckbox.Text = "Always apply default values to a new " +
                    _Defaultable?.GetType().GetTypeInfo().DisplayName() + " ";

                if (_Defaultable != null)
                {
                    // The model comes from the runtime type of the assigned object, not from the
                    // declared interface type.
                    PropertyList = value.GetType().BuildModelForView(true, "", value.GetType().TypeInformationLabel());
                    
                    PopulatePropertyGrid();

                    // If this differs from the checkbox's current state, CheckedChanged fires and
                    // writes the same value back to UseDefaults.
                    _UseDefaultsCheckbox.Checked = _Defaultable.UseDefaults;
                }
            }
        }

        void PopulatePropertyGrid()
        {
            // For instance-data entities, GridView and ListView children are stripped from custom
            // fields marked PickerEditable. The custom fields then become the list's instance
            // properties, and customization is switched off on the object itself.
            if (Defaultable is IInstanceDataEntity)
            {
                var instanceDataEntity = (IInstanceDataEntity)Defaultable;

                //remove all non-editable list and grid fields
                foreach (var field in instanceDataEntity.CustomData.CustomFields)
                {
                    if (field.PickerEditable)
                    {
                        // The loop iterates a copy so that Remove can run on ChildNodes during it.
                        foreach (var property in field.ChildNodes.ToList())
                        {
                            if (property.Editor == Extensions.PCL.ViewType.GridView || property.Editor == Extensions.PCL.ViewType.ListView)
                            {
                                field.ChildNodes.Remove(property);
                            }
                        }
                    }
                }

                PropertyList.InstanceProperties = instanceDataEntity.CustomData.CustomFields;
                instanceDataEntity.AllowCustomization = false;
            }

            var entity = Defaultable as IDatabaseEntity;
            if (entity != null)
            {
                entity.ShowNonEditWindowFeatures = false;
            }

            // A property is dropped when its editor is ListView, GridView, Button or File, or
            // Custom with no children, or when it is ReadonlyDefault, or when its matching CLR
            // property is not default-included. A property with no matching CLR property (info
            // null) is kept. The loop runs on a copy so Remove is allowed.
            foreach (var property in PropertyList.ToList())
            {
                if (property.Editor == Extensions.PCL.ViewType.ListView ||
                    property.Editor == Extensions.PCL.ViewType.GridView ||
                    property.Editor == Extensions.PCL.ViewType.Button ||
                    ((property.Editor == Extensions.PCL.ViewType.Custom) && !property.ChildNodes.Any()) || //do not show custom fields if they do not have any child nodes
                    property.Editor == Extensions.PCL.ViewType.File)
                {
                    PropertyList.Remove(property);
                }
                else if (property.ReadonlyDefault)
                {
                    PropertyList.Remove(property);
                }
                else
                {
                    var info = Defaultable.GetType().GetProperty(property.Property);
						
                    if (info != null)
                    {
                        var include = info.IsDefaultIncluded();

                        if (!include)
                        {
                            PropertyList.Remove(property);
                        }
                    }
                }

                // Every property in the snapshot is set to non-picker-editable, including ones
                // already removed from the list.
                property.PickerEditable = false;
            }

            // The grid is built from the pruned list and bound to Defaultable, so edits land on
            // that object.
            _SmartPropertyGrid.BuildFromModel(PropertyList, Defaultable, true);
        }

        private void _UseDefaultsCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // The change is written to the object at once, independent of the Save button.
            _Defaultable.UseDefaults = _UseDefaultsCheckbox.Checked;
        }
    }
}
