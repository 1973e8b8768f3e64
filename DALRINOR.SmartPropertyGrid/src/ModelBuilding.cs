using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using VisualHint.SmartPropertyGrid;

namespace DALRINOR.SmartPropertyGrid
{
    /// <summary>Which of the grid's own links was clicked.</summary>
    public class SPGExtensionsHyperlinkEventArgs : EventArgs
    {
        public SPGExtensionsHyperlinkEventArgs(PropertyGrid grid, SmartPropertyGridExtensions.PropertyTypeIDs linkClicked,
            PropertyHyperLinkClickedEventArgs args, object bindingContext, PropertyMetaData linkPropertyData)
        {
            Grid = grid;
            LinkClicked = linkClicked;
            Args = args;
            BindingContext = bindingContext;
            LinkPropertyData = linkPropertyData;
        }

        public PropertyGrid Grid { get; }
        public SmartPropertyGridExtensions.PropertyTypeIDs LinkClicked { get; }
        public PropertyHyperLinkClickedEventArgs Args { get; }
        /// <summary>The object the grid was built on.</summary>
        public object BindingContext { get; }
        /// <summary>The property the link belongs to.</summary>
        public PropertyMetaData LinkPropertyData { get; }
    }

    public static partial class SmartPropertyGridExtensions
    {
        /// <summary>The ids of the link rows the grid adds itself.</summary>
        public enum PropertyTypeIDs
        {
            LookupEdit = -1000,
            EditLocation,
            DeleteLocation,
            EditManualLocation
        }

        /// <summary>Raised for a click on a link row that BuildFromModel added (any grid).</summary>
        public static event EventHandler<SPGExtensionsHyperlinkEventArgs> HyperLinkClicked;

        private sealed class GridModel
        {
            public object Target;
        }

        private static readonly ConditionalWeakTable<PropertyGrid, GridModel> Models = new ConditionalWeakTable<PropertyGrid, GridModel>();

        /// <summary>
        /// Fills the grid with the model's properties bound to the target object (edits land on it), then the
        /// model's run-time properties, under one category named after the model. A required property is shown
        /// in RequiredBackColor (not in a filter grid, where nothing is required); a lookup gets an edit link
        /// when ApplicationSettings.DisplayLookupEditHyperlinks is set. Each row's Tag is its PropertyMetaData.
        /// </summary>
        public static void BuildFromModel(this PropertyGrid grid, PropertyListBase model, object target, bool isFilter = false)
        {
            grid.BeginUpdate();
            try
            {
                grid.Clear();
                var model2 = Models.GetValue(grid, g =>
                {
                    g.HyperLinkPropertyClicked += Grid_HyperLinkPropertyClicked;
                    return new GridModel();
                });
                model2.Target = target;

                var root = grid.AppendRootCategory(0, model.DisplayName);
                int id = 1;
                foreach (var meta in model.Properties.Where(m => m.Visible))
                {
                    AppendMetaData(grid, root, meta, target, isFilter, ref id);
                }

                AppendInstances(grid, root, model.InstanceProperties, ref id);
            }
            finally
            {
                grid.EndUpdate();
            }
        }

        /// <summary>Appends run-time properties (bound to the property objects' own values) under one new category.</summary>
        public static void AppendPropertyInstances(this PropertyGrid grid, IEnumerable<PropertyInstanceBase> properties)
        {
            var root = grid.AppendRootCategory(0, string.Empty);
            grid.AppendPropertyInstances(root, properties);
        }

        public static void AppendPropertyInstances(this PropertyGrid grid, PropertyEnumerator parent, IEnumerable<PropertyInstanceBase> properties)
        {
            int id = grid.AllProperties().Select(p => p.Id).DefaultIfEmpty(0).Max() + 1;
            AppendInstances(grid, parent, properties, ref id);
        }

        /// <summary>
        /// Appends one property of the target (with its child rows) under the parent, as BuildFromModel does
        /// for each of a model's properties, and gives back its row (null where the target has no such property).
        /// </summary>
        public static PropertyEnumerator AppendChildToGrid(this PropertyGrid grid, PropertyEnumerator parent, PropertyMetaData meta, object target)
        {
            int id = grid.AllProperties().Select(p => p.Id).DefaultIfEmpty(0).Max() + 1;
            int first = id;
            AppendMetaData(grid, parent, meta, target, true, ref id);
            return id == first ? null : grid.FindProperty(first);
        }

        private static void AppendInstances(PropertyGrid grid, PropertyEnumerator parent, IEnumerable<PropertyInstanceBase> properties, ref int id)
        {
            foreach (var instance in properties ?? Enumerable.Empty<PropertyInstanceBase>())
            {
                // The typed Value of the kinds of run-time property, else the untyped one.
                var member = instance.GetType().GetProperty("Value", BindingFlags.Public | BindingFlags.Instance) != null ? "Value" : nameof(PropertyInstanceBase.ValueAsObject);
                PropertyEnumerator row;
                if ((instance as ObjectPropertyInstance)?.CustomViewBuilder is IViewBuilder<PropertyGrid, PropertyEnumerator> builder)
                {
                    builder.CreateView(instance, grid, parent, member, instance, out row);
                    id++;
                }
                else
                {
                    row = grid.AppendProperty(parent, id++, instance.Label, instance, member, instance.Description ?? string.Empty);
                    Dress(grid, row, instance, false);
                }
                foreach (var child in instance.ChildNodes.OfType<PropertyInstanceBase>())
                {
                    AppendInstances(grid, row, new[] { child }, ref id);
                }
            }
        }

        private static void AppendMetaData(PropertyGrid grid, PropertyEnumerator parent, PropertyMetaData meta, object target, bool isFilter, ref int id)
        {
            var info = target?.GetType().GetProperty(meta.Property, BindingFlags.Public | BindingFlags.Instance);
            if (info == null)
            {
                return;
            }

            var row = grid.AppendProperty(parent, id++, meta.Name, target, meta.Property, info.GetCustomAttribute<DescriptionAttribute>()?.Description ?? string.Empty);
            if (info.IsReadOnly())
            {
                row.SetPropertyReadOnly();
            }

            Dress(grid, row, meta, isFilter);

            if (meta.Editor == ViewType.Lookup && ApplicationSettings.DisplayLookupEditHyperlinks)
            {
                var link = grid.AppendHyperLinkProperty(row, (int)PropertyTypeIDs.LookupEdit, "Edit " + meta.Name + "...", "Add or change the values of this list.");
                link.Property.Tag = meta;
            }

            foreach (var child in meta.ChildNodes)
            {
                AppendMetaData(grid, row, child, target, isFilter, ref id);
            }
        }

        /// <summary>The look and feel of a row by its kind of editor.</summary>
        private static void Dress(PropertyGrid grid, PropertyEnumerator row, PropertyMetaData meta, bool isFilter)
        {
            row.Property.Tag = meta;
            switch (meta.Editor)
            {
                case ViewType.CheckBox:
                    row.Property.Look = new PropertyCheckboxLook();
                    row.Property.Feel = grid.GetRegisteredFeel(PropertyFeel.FeelCheckbox);
                    break;
                case ViewType.LongNote:
                    row.Property.Look = new PropertyMultilineEditLook();
                    row.Property.Feel = grid.GetRegisteredFeel("multilineedit");
                    row.Property.HeightMultiplier = 3;
                    break;
                case ViewType.Date:
                    row.Property.Look = new PropertyDateTimeLook("MM/dd/yyyy");
                    row.Property.Feel = grid.GetRegisteredFeel("date");
                    break;
                case ViewType.DateTime:
                    row.Property.Look = new PropertyDateTimeLook("MM/dd/yyyy hh:mm tt");
                    row.Property.Feel = grid.GetRegisteredFeel("datetime");
                    break;
                case ViewType.Lookup:
                    row.Property.Feel = grid.GetRegisteredFeel(PropertyFeel.FeelList);
                    break;
                default:
                    row.Property.Feel = grid.GetRegisteredFeel(PropertyFeel.FeelEdit);
                    break;
            }

            if (meta.IsRequired && !isFilter)
            {
                row.Property.BackColor = RequiredBackColor;
            }
        }

        private static void Grid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            var grid = (PropertyGrid)sender;
            if (e.PropertyEnum.Property?.Id == (int)PropertyTypeIDs.LookupEdit && Models.TryGetValue(grid, out var model))
            {
                HyperLinkClicked?.Invoke(grid, new SPGExtensionsHyperlinkEventArgs(grid, PropertyTypeIDs.LookupEdit, e, model.Target, e.PropertyEnum.Property.Tag as PropertyMetaData));
            }
        }
    }
}
