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
            else
            {
                base.OnListChanged();
            }
        }
    }
}
