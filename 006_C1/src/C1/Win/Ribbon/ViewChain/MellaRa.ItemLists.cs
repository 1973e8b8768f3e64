using System.ComponentModel;

namespace C1.Win.Ribbon
{
    public partial class MellaRa
    {
        private RibbonItemCollection _qatItemsHolder;
        private RibbonItemCollection _contextMenuItems;

        /// <summary>
        /// Gets the items that stand only on the quick access toolbar (in no tab): the list owns them, the
        /// toolbar links them.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection QatItemsHolder
        {
            get { return _qatItemsHolder ?? (_qatItemsHolder = new RibbonItemCollection(this)); }
        }

        /// <summary>Gets the items shown at the end of the ribbon's context menu, under its own commands.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection ContextMenuItems
        {
            get { return _contextMenuItems ?? (_contextMenuItems = new RibbonItemCollection(this)); }
        }
    }
}
