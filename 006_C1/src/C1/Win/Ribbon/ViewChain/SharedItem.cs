using System.Collections.Generic;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// What all the elements that show one item share (the item in its group and its copies, as
    /// its link in the quick access toolbar): the item's icons, and the state each copy is given
    /// when it joins.
    /// </summary>
    internal class SharedItem
    {
        private readonly List<XRibbonElement> _elements = new List<XRibbonElement>();
        private readonly IconSet _icons = new IconSet();

        internal SharedItem(XRibbonElement element)
        {
            if (element != null)
            {
                AddElement(element);
            }
        }

        /// <summary>Gets the icons of the item.</summary>
        internal IconSet Icons
        {
            get { return _icons; }
        }

        /// <summary>Gets the elements that show the item.</summary>
        internal List<XRibbonElement> SyncElements
        {
            get { return _elements; }
        }

        /// <summary>Adds a copy of the item and gives it the shared state.</summary>
        internal void AddElement(XRibbonElement element)
        {
            _elements.Add(element);
            ApplyState(element);
        }

        /// <summary>Gives a copy the shared state; the copy is laid out and drawn again.</summary>
        internal virtual void ApplyState(XRibbonElement element)
        {
            element.SetDirty();
        }
    }

    public abstract partial class RibbonItem
    {
        private SharedItem _shared;

        /// <summary>Gets the state shared by the elements that show the item.</summary>
        internal SharedItem SharedItem
        {
            get { return _shared ??= new SharedItem(XRibbonElement as XRibbonElement); }
        }

        /// <summary>Gets the item's icons (a tab's are its element's own).</summary>
        internal virtual IconSet IconSet
        {
            get { return SharedItem.Icons; }
        }
    }
}
