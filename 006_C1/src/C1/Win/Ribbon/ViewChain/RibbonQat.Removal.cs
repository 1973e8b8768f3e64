using System.Collections.Generic;

namespace C1.Win.Ribbon
{
    public abstract partial class RibbonItemCollectionBase
    {
        /// <summary>Takes the item (one of this list's items) and its own items off the ribbon's quick access toolbar.</summary>
        internal void RemoveItemFromQat(RibbonItem item)
        {
            MellaRa ribbon = Owner.RibbonControl as MellaRa;
            if (ribbon != null)
                RibbonUtil.DetachItemFromQat(ribbon.Qat, item);
        }
    }

    public partial class RibbonGroupCollection
    {
        /// <summary>Takes the group (one of this tab's groups) and its items off the ribbon's quick access toolbar.</summary>
        internal void RemoveGroupFromQat(RibbonGroup group)
        {
            MellaRa ribbon = Owner.RibbonControl as MellaRa;
            if (ribbon != null)
                RibbonUtil.DetachGroupFromQat(ribbon.Qat, group);
        }
    }

    public abstract partial class RibbonItem
    {
        /// <summary>
        /// Takes the item's toolbar copies (the elements other than its own that show it) out of the toolbars and
        /// releases them; the item keeps its own element.
        /// </summary>
        internal void Detach()
        {
            if (!HasElement)
                return;
            XRibbonElement own = XRibbonElement as XRibbonElement;
            List<XRibbonElement> copies = SharedItem.SyncElements;
            for (int i = copies.Count - 1; i >= 0; i--)
            {
                XRibbonElement copy = copies[i];
                if (copy == own)
                    continue;
                copies.RemoveAt(i);
                if (copy.Parent != null)
                    copy.Parent.Children.Remove(copy);
                copy.Dispose();
            }
        }
    }
}
