// Stand-in for C1.Win.Localization.Design of the vendor's C1.Win assembly: the designers' "Localize" action, here a
// modal dialog that edits the control's localizable properties (the designer stores them for its current language).
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace C1.Win.Localization.Design
{
    public static class DesignLocalizationStrings
    {
        public static class Localizer
        {
            /// <summary>The caption of the localize action.</summary>
            public static string DesignActionCaption
            {
                get { return "Localize..."; }
            }
        }
    }

    /// <summary>The smart-tag list with the localize action of a control's designer.</summary>
    public class LocalizeActionList : DesignerActionList
    {
        private readonly ComponentDesigner _designer;

        public LocalizeActionList(IComponent component, ComponentDesigner designer)
            : base(component)
        {
            _designer = designer;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            items.Add(new DesignerActionMethodItem(this, "Localize", DesignLocalizationStrings.Localizer.DesignActionCaption));
            return items;
        }

        /// <summary>Opens the localize dialog of the list's designer.</summary>
        public void Localize()
        {
            Localize(_designer);
        }

        /// <summary>Opens a modal dialog over the designed component's localizable properties.</summary>
        public static void Localize(ComponentDesigner designer)
        {
            using (Form form = new Form())
            using (PropertyGrid grid = new PropertyGrid())
            {
                form.Text = DesignLocalizationStrings.Localizer.DesignActionCaption;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowInTaskbar = false;
                grid.Dock = DockStyle.Fill;
                grid.BrowsableAttributes = new AttributeCollection(LocalizableAttribute.Yes);
                grid.SelectedObject = designer.Component;
                form.Controls.Add(grid);
                form.ShowDialog();
            }
        }
    }
}
