using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Shared.Forms.EntityMirroring
{
    /// <summary>
    /// A dock window that lists the sub-assets or activities of the bound asset (the records its relationship
    /// finds) and adds, edits and deletes them. With UseCustomEditor set, adding and editing are handed to the
    /// host through CustomEditorRequested; otherwise the record is edited in the model editor and saved itself,
    /// a new one also through the asset, which stores the link. Only users with read/write access to the module
    /// get the buttons enabled. The lookup-edit events are offered to the host; the model editor edits lookups
    /// itself, so the list raises none of them yet.
    /// </summary>
    public partial class ModelListContentBase : BindingDockContent
    {
        /// <summary>
        /// Carries the record that was created, saved or deleted.
        /// </summary>
        public class ModelEventArgs : EventArgs
        {
            public ModelEventArgs(object model)
            {
                Model = model;
            }

            public object Model { get; }
        }

        private readonly IRelationshipResolver _Resolver;
        private readonly DataGridView _Grid;
        private readonly Button _AddButton;
        private readonly Button _EditButton;
        private readonly Button _DeleteButton;
        private List<object> _Models = new List<object>();

        public event EventHandler<ModelEventArgs> ModelCreating;
        public event EventHandler<ModelEventArgs> ModelCreated;
        public event EventHandler<ModelEventArgs> ModelSaved;
        public event EventHandler<ModelEventArgs> ModelDeleted;
        public event EventHandler<CustomEditorEventArgs> CustomEditorRequested;
        public event EventHandler<LookupEditEventArgs> LookupEditRequested;
        public event EventHandler<CustomFieldForeignEntityEditEventArgs> CustomFieldLookupEditRequested;

        protected ModelListContentBase(IRelationshipResolver resolver, ModulePermissions permissions, ICTTSettings settings, string title)
            : base(settings)
        {
            _Resolver = resolver;
            Text = TabText = title;

            _Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
            _Grid.ConfigureColumnsByAttributes(resolver.ForeignInitializer.Type);
            _Grid.CellDoubleClick += (sender, args) => Run(EditSelected);

            _AddButton = new Button { Text = "Add", AutoSize = true };
            _AddButton.Click += (sender, args) => Run(AddNew);
            _EditButton = new Button { Text = "Edit", AutoSize = true };
            _EditButton.Click += (sender, args) => Run(EditSelected);
            _DeleteButton = new Button { Text = "Delete", AutoSize = true };
            _DeleteButton.Click += (sender, args) => Run(DeleteSelected);

            bool editable = permissions == ModulePermissions.ReadWrite;
            _AddButton.Enabled = _EditButton.Enabled = _DeleteButton.Enabled = editable;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            buttons.Controls.AddRange(new Control[] { _AddButton, _EditButton, _DeleteButton });
            Controls.Add(_Grid);
            Controls.Add(buttons);

            BindingContextChanged += (sender, args) => Run(Reload);
        }

        /// <summary>The list window of the sub-assets the relationship names.</summary>
        public static ModelListContentBase CreateSubAssetDockContent(IRelationshipResolver resolver, ModulePermissions permissions, ICTTSettings settings)
        {
            return new ModelListContentBase(resolver, permissions, settings, resolver.PropertyDisplayName);
        }

        /// <summary>The list window of the activities the relationship names.</summary>
        public static ModelListContentBase CreateActivityDockContent(IRelationshipResolver resolver, ModulePermissions permissions, ICTTSettings settings)
        {
            return new ModelListContentBase(resolver, permissions, settings, resolver.PropertyDisplayName);
        }

        /// <summary>
        /// The settings key of the grid view of a list of <paramref name="modelType"/> records shown in a window
        /// of type <paramref name="contentType"/>.
        /// </summary>
        public static string BuildGridSettingsKey(Type modelType, Type contentType)
        {
            return contentType.FullName + "." + modelType.FullName + ".GridSettings";
        }

        /// <summary>Whether adding and editing go to the host through CustomEditorRequested.</summary>
        public bool UseCustomEditor { get; set; }

        /// <summary>The records listed for the bound asset.</summary>
        public IEnumerable<object> Models => _Models;

        /// <summary>One window per related record type, so the dock layout keeps each apart.</summary>
        protected override string GetPersistString()
        {
            return GetType().FullName + "," + _Resolver.ForeignInitializer.Type.FullName;
        }

        private IEntityModel Host => BindingContext as IEntityModel;

        private object Selected => _Grid.CurrentRow?.DataBoundItem;

        private void Reload()
        {
            object value = Host == null ? null : _Resolver.GetRelationshipValue(Host);
            _Models = value is IEnumerable list && !(value is string)
                          ? list.Cast<object>().ToList()
                          : value == null ? new List<object>() : new List<object> { value };
            _Grid.DataSource = null;
            _Grid.DataSource = _Models;
        }

        private void AddNew()
        {
            if (Host == null) return;
            var model = Activator.CreateInstance(_Resolver.ForeignInitializer.Type);
            if (model is IDatabaseEntity entity && Host is IDatabaseEntity hostEntity)
            {
                entity.InitializeStorageContext(hostEntity.StorageContext);
            }
            ModelCreating?.Invoke(this, new ModelEventArgs(model));
            if (UseCustomEditor)
            {
                CustomEditorRequested?.Invoke(this, new CustomEditorEventArgs((IDatabaseEntity)model, CustomEditorEventArgs.EditAction.Add));
                return;
            }
            if (!Edit(ModelAddEditWindow.AddEditMode.Add, model)) return;

            ((IDatabaseEntity)model).Save();
            object value = _Resolver.GetRelationshipValue(Host);
            if (value is IList related)
            {
                related.Add(model);
            }
            else
            {
                _Resolver.SetRelationshipValue(Host, model);
            }
            (Host as IDatabaseEntity)?.Save();
            ModelCreated?.Invoke(this, new ModelEventArgs(model));
            Reload();
        }

        private void EditSelected()
        {
            var model = Selected;
            if (model == null) return;
            if (UseCustomEditor)
            {
                CustomEditorRequested?.Invoke(this, new CustomEditorEventArgs((IDatabaseEntity)model, CustomEditorEventArgs.EditAction.Edit));
                return;
            }
            if (!Edit(ModelAddEditWindow.AddEditMode.Edit, model))
            {
                (model as IDatabaseEntity)?.Undo();
                return;
            }
            ((IDatabaseEntity)model).Save();
            ModelSaved?.Invoke(this, new ModelEventArgs(model));
            Reload();
        }

        private void DeleteSelected()
        {
            var model = Selected;
            if (model == null) return;
            if (MessageBox.Show(this, "Delete the selected record?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            ((IDatabaseEntity)model).Delete();
            ModelDeleted?.Invoke(this, new ModelEventArgs(model));
            Reload();
        }

        /// <summary>Shows the record in the model editor; true when the user saved it.</summary>
        private bool Edit(ModelAddEditWindow.AddEditMode mode, object model)
        {
            using (var form = new ModelAddEditWindow(mode, Settings))
            {
                form.BindingContext = model;
                return form.ShowDialog(this) == DialogResult.Yes;
            }
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }
    }
}
