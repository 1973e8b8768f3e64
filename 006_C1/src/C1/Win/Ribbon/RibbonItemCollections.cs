using System;
using System.Collections;
using System.Collections.ObjectModel;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A list of ribbon parts held by one owner: each part added takes the owner, and the owner's
    /// element tree is rebuilt when the list changes.
    /// </summary>
    public abstract class RibbonCollection<T> : Collection<T> where T : RibbonItem
    {
        private readonly IRibbonItem _owner;
        private readonly bool _links;

        internal RibbonCollection(IRibbonItem owner)
            : this(owner, false)
        {
        }

        /// <summary>
        /// A list of links (links = true) shows parts that stay held by their own owners.
        /// </summary>
        internal RibbonCollection(IRibbonItem owner, bool links)
        {
            _owner = owner;
            _links = links;
        }

        /// <summary>
        /// Gets the part that holds this list.
        /// </summary>
        public IRibbonItem Owner
        {
            get { return _owner; }
        }

        /// <summary>
        /// Inserts a part; it takes this list's owner.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.InsertItem(index, item);
            Own(item, true);
            OnListChanged();
        }

        /// <summary>
        /// Replaces a part; the old one leaves the owner.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            Own(this[index], false);
            base.SetItem(index, item);
            Own(item, true);
            OnListChanged();
        }

        /// <summary>
        /// Removes a part; it leaves the owner.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            if (!_links && !HoldQatItems)
                TakeOffQat(item);
            Own(item, false);
            OnListChanged();
        }

        /// <summary>
        /// Removes all parts.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                Own(item, false);
            }
            base.ClearItems();
            OnListChanged();
        }

        /// <summary>
        /// While set, parts removed from the list stay on the quick access toolbar (the designer sets it while it
        /// moves a part from one place to another).
        /// </summary>
        internal bool HoldQatItems { get; set; }

        /// <summary>Gets the ribbon the list's owner is on, or null.</summary>
        internal MellaRa Ribbon
        {
            get { return _owner != null ? _owner.RibbonControl as MellaRa : null; }
        }

        /// <summary>Gets a copy of the parts, in order.</summary>
        internal ArrayList GetInnerList()
        {
            return new ArrayList(this);
        }

        /// <summary>Gets the index of this very part (not of an equal one), or -1.</summary>
        internal int IndexOfRef(T item)
        {
            for (int i = 0; i < Count; i++)
            {
                if (ReferenceEquals(this[i], item))
                    return i;
            }
            return -1;
        }

        /// <summary>Removes this very part, if the list holds it.</summary>
        internal void RemoveRef(T item)
        {
            int i = IndexOfRef(item);
            if (i >= 0)
                RemoveAt(i);
        }

        /// <summary>Removes all parts and disposes them.</summary>
        internal void ClearAndDispose()
        {
            T[] items = new T[Count];
            CopyTo(items, 0);
            Clear();
            foreach (T item in items)
                item.Dispose();
        }

        /// <summary>Takes a part removed from the list off the ribbon's quick access toolbar.</summary>
        internal virtual void TakeOffQat(T item)
        {
        }

        internal virtual void Own(T item, bool owned)
        {
            if (!_links)
            {
                item.SetOwner(owned ? _owner : null);
            }
        }

        internal virtual void OnListChanged()
        {
            RibbonItem owner = _owner as RibbonItem;
            if (owner != null)
            {
                owner.OnTreeChanged(true);
            }
        }
    }

    /// <summary>
    /// The base of the lists of items (the items of a group and of the toolbars).
    /// </summary>
    public abstract partial class RibbonItemCollectionBase : RibbonCollection<RibbonItem>
    {
        internal RibbonItemCollectionBase(IRibbonItem owner)
            : base(owner)
        {
        }

        internal RibbonItemCollectionBase(IRibbonItem owner, bool links)
            : base(owner, links)
        {
        }

        internal override void TakeOffQat(RibbonItem item)
        {
            RemoveItemFromQat(item);
        }
    }

    /// <summary>
    /// The items of a <see cref="RibbonGroup"/>.
    /// </summary>
    public class RibbonItemCollection : RibbonItemCollectionBase
    {
        internal RibbonItemCollection(IRibbonItem owner)
            : base(owner)
        {
        }
    }

    /// <summary>
    /// The items shown in the ribbon's quick access toolbar: links to items that stay in their
    /// groups.
    /// </summary>
    public class RibbonQatItemCollection : RibbonItemCollectionBase
    {
        internal RibbonQatItemCollection(IRibbonItem owner)
            : base(owner, true)
        {
        }
    }

    /// <summary>
    /// The groups of a <see cref="RibbonTab"/>.
    /// </summary>
    public partial class RibbonGroupCollection : RibbonCollection<RibbonGroup>
    {
        internal RibbonGroupCollection(IRibbonItem owner)
            : base(owner)
        {
        }

        /// <summary>Gets the tab that holds the groups, or null.</summary>
        internal RibbonTab Tab
        {
            get { return Owner as RibbonTab; }
        }

        internal override void TakeOffQat(RibbonGroup group)
        {
            RemoveGroupFromQat(group);
        }
    }

    /// <summary>
    /// The tabs of a ribbon.
    /// </summary>
    public class RibbonTabCollection : RibbonCollection<RibbonTab>
    {
        private readonly RibbonBarElement _bar;

        internal RibbonTabCollection(IRibbonItem owner, RibbonBarElement bar)
            : base(owner)
        {
            _bar = bar;
        }

        private readonly MellaRa _ribbon;

        /// <summary>The tabs of the ribbon, shown in its layout's tab row.</summary>
        internal RibbonTabCollection(MellaRa ribbon)
            : base(ribbon)
        {
            _ribbon = ribbon;
        }

        /// <summary>The tabs of a contextual tab group (not in the ribbon's own row).</summary>
        internal RibbonTabCollection(IRibbonItem owner)
            : base(owner)
        {
        }

        internal override void Own(RibbonTab item, bool owned)
        {
            base.Own(item, owned);
            item.Bar = owned ? _bar : null;
        }

        internal override void OnListChanged()
        {
            if (_bar != null)
            {
                _bar.OnTabsChanged();
            }
            else if (_ribbon != null)
            {
                _ribbon.OnTabsChanged();
            }
            else
            {
                base.OnListChanged();
            }
        }
    }
}
