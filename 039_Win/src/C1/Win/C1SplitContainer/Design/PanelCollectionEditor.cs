/*
 * Restricts the shared collection editor to C1SplitterPanel items for a C1SplitContainer's panel
 * collection. New panels get a numbered caption, and list entries show each panel's Name and Text.
 * Committing the edited items is wrapped in BeginUpdate and EndUpdate when the edited collection
 * is a PanelCollection.
 */
using System;
using System.ComponentModel.Design;

namespace C1.Win.C1SplitContainer.Design
{
    // Customized CollectionEditor for the C1SplitContainer.Panels. 
    internal class PanelCollectionEditor : BaseCollectionEditor
    {
        public PanelCollectionEditor(Type type) : base(type)
        {
        }

        // Add new SplitPanel objects when desired. 
        protected override Type[] CreateNewItemTypes()
        {
            // The only type the Add button offers.
            return new Type[] {
                typeof(C1SplitterPanel)
            };
        }

        protected override object CreateInstance(Type itemType)
        {
            C1SplitterPanel panel = (C1SplitterPanel)base.CreateInstance(itemType);
            // Without a context, or when the edited instance is not a C1SplitContainer, the panel
            // keeps its default text.
            if (panel != null && this.Context != null)
            {
                C1SplitContainer ls = this.Context.Instance as C1SplitContainer;
                if (ls != null)
                {
                    // Numbering follows the container's current panel count: with two panels the
                    // new one is formatted from PanelName with 3, e.g. "Panel 3".
                    panel.Text = string.Format(Localization.DesignStrings.PanelName, ls.Panels.Count + 1);
                }
            }
            return panel;
        }

        // Better caption for the collection items: show Name and Text properties
        protected override string GetDisplayText(object value)
        {
            if (value != null)
            {
                // The cast assumes each non-null item is a C1SplitterPanel; a panel named
                // c1SplitterPanel1 with text "Panel 1" shows as "c1SplitterPanel1 [Panel 1]".
                C1SplitterPanel panel = (C1SplitterPanel)value;
                return string.Format("{0} [{1}]", panel.Name, panel.Text);
            }
            return base.GetDisplayText(value);
        }

        // Disable events during edit.
        protected override object SetItems(object editValue, object[] value)
        {
            object newValue = null;

            // Collection temporary owned by the EditForm (during editing process)
            PanelCollection editCollection = editValue as PanelCollection;
            if (editCollection == null)
            {
                // Processing removing from original collection
                newValue = base.SetItems(editValue, value);
            }
            else
            {
                // The finally block keeps BeginUpdate and EndUpdate paired even when base.SetItems
                // throws.
                editCollection.BeginUpdate();
                try
                {
                    newValue = base.SetItems(editValue, value);
                }
                finally
                {
                    editCollection.EndUpdate();
                }
            }
            
            return newValue;
        }
    }
}
