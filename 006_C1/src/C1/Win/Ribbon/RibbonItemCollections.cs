using System;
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

        internal RibbonCollection(IRibbonItem owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Gets the part that holds this list.
        /// </summary>
        public IRibbonItem Owner
        {
            get { return _owner; }
        }

        /// <summary>
        /// Adds the items in order.
        /// </summary>
        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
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
            item.SetOwner(_owner);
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
            this[index].SetOwner(null);
            base.SetItem(index, item);
            item.SetOwner(_owner);
            OnListChanged();
        }

        /// <summary>
        /// Removes a part; it leaves the owner.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            item.SetOwner(null);
            OnListChanged();
        }

        /// <summary>
        /// Removes all parts.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                item.SetOwner(null);
            }
            base.ClearItems();
            OnListChanged();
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
    public abstract class RibbonItemCollectionBase : RibbonCollection<RibbonItem>
    {
        internal RibbonItemCollectionBase(IRibbonItem owner)
            : base(owner)
        {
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
    /// The groups of a <see cref="RibbonTab"/>.
    /// </summary>
    public class RibbonGroupCollection : RibbonCollection<RibbonGroup>
    {
        internal RibbonGroupCollection(IRibbonItem owner)
            : base(owner)
        {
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

        /// <summary>
        /// Inserts a tab; the ribbon shows it.
        /// </summary>
        protected override void InsertItem(int index, RibbonTab item)
        {
            base.InsertItem(index, item);
            item.Bar = _bar;
        }

        /// <summary>
        /// Removes a tab from the ribbon.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            this[index].Bar = null;
            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all tabs from the ribbon.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (RibbonTab tab in this)
            {
                tab.Bar = null;
            }
            base.ClearItems();
        }

        internal override void OnListChanged()
        {
            _bar.OnTabsChanged();
        }
    }
}
