/*
 * Lets the user choose which PropertyDefinitionWrapper items take part in copy and paste. The
 * constructor stores the wrappers and fills the grid with a root category and one subcategory per
 * wrapper. Each node's grid Property is mapped back to its wrapper in _PropertyMap, and the node's
 * enabled state starts from IncludeInCopyPaste. Toggling a node raises PropertyEnabled, which
 * writes the new state to the wrapper. Select All and Deselect All walk every grid node and switch
 * only the mapped ones. Changes take effect as they happen, and Save only closes the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;

namespace DALRINOR.Common.WinForms.EntityMirroring
{
    public sealed partial class PropertyIncludeManagerockContent : BindingDockContent
    {
        /// <summary>
        /// Keys are the grid Property objects of the per-wrapper subcategories, so the root
        /// category is never in the map.
        /// </summary>
        private readonly Dictionary<Property, PropertyDefinitionWrapper> _PropertyMap = new Dictionary<Property, PropertyDefinitionWrapper>();
        private readonly IEnumerable<PropertyDefinitionWrapper> _Properties;

        public PropertyIncludeManagerockContent(IEnumerable<PropertyDefinitionWrapper> properties)
        {
            InitializeComponent();

            _SaveButton.Image = Entity.View.WinForms.Properties.Resources.accept;
            // The sequence is enumerated once, by PopulatePropertyGrid at the end of the
            // constructor.
            _Properties = properties;

            StartPosition = FormStartPosition.CenterParent;
            _SmartPropertyGrid.SetStyleEditable();
            _SaveButton.Click += _SaveButton_Click;
            _SmartPropertyGrid.PropertyEnabled += _SmartPropertyGrid_PropertyEnabled;
            PopulatePropertyGrid();
        }

        /// <summary>
        /// Includes the wrapper behind a switched node in copy and paste while the node is enabled,
        /// and excludes it while disabled.
        /// </summary>
        void _SmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
        {
            try
            {
                PropertyDefinitionWrapper propertyDefinition;

                // The lookup goes by the grid node's Property, the same key registered in
                // PopulatePropertyGrid.
                _PropertyMap.TryGetValue(e.PropertyEnum.Property, out propertyDefinition);

                propertyDefinition.IncludeInCopyPaste = e.PropertyEnum.Property.Enabled;
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // No data is written here, because the wrappers were already updated as each node
                // was toggled.
                Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        void PopulatePropertyGrid()
        {
            _SmartPropertyGrid.ContextMenuStrip = new ContextMenuStrip();
            // The context menu handlers act on every mapped node at once.
            _SmartPropertyGrid.ContextMenuStrip.Items.Add("Select All", null, EnableAll);
            _SmartPropertyGrid.ContextMenuStrip.Items.Add("Deselect All", null, DisableAll);
            var root = _SmartPropertyGrid.AppendRootCategory(0, "Select Fields To Copy/Paste");

            foreach (var prop in _Properties)
            {
                var categoryOrProp = _SmartPropertyGrid.AppendSubCategory(root, 0, prop.DisplayName);

                // Registers the node so PropertyEnabled and the select-all handlers can find its
                // wrapper.
                _PropertyMap.Add(categoryOrProp.Property, prop);

                _SmartPropertyGrid.SetManuallyDisabled(categoryOrProp, true);
                // The node starts enabled only if the wrapper is already included, so the grid
                // opens showing the stored selection.
                _SmartPropertyGrid.EnableProperty(categoryOrProp, prop.IncludeInCopyPaste);
            }
        }

        private void DisableAll(object sender, EventArgs e)
        {
            // The iterator walks the grid nodes from the first one until its Property is null.
            // Nodes missing from the map, such as the root category, are skipped.
            var iter = _SmartPropertyGrid.FirstProperty;

            while (iter.Property != null)
            {
                if (_PropertyMap.ContainsKey(iter.Property))
                {
                    _SmartPropertyGrid.EnableProperty(iter, false);
                }

                iter.MoveNext();
            }
        }

        private void EnableAll(object sender, EventArgs e)
        {
            // Same walk as DisableAll, but it enables each mapped node.
            var iter = _SmartPropertyGrid.FirstProperty;

            while (iter.Property != null)
            {
                if (_PropertyMap.ContainsKey(iter.Property))
                {
                    _SmartPropertyGrid.EnableProperty(iter, true);
                }

                iter.MoveNext();
            }
        }
    }
}
