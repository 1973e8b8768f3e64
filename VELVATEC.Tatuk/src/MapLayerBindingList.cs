using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A bindable list of map layers that can also be looked up by layer name.
    /// </summary>
    public class MapLayerBindingList<T> : BindingList<T> where T : MapLayer
    {
        public MapLayerBindingList() : base() { }

        public MapLayerBindingList(IList<T> list) : base(list) { }

        public MapLayerBindingList(IEnumerable<T> list) : base(list.ToList()) { }

        /// <summary>
        /// Moves the layer to the index, raising one ItemMoved change (new and old index).
        /// </summary>
        public void Move(T item, int newIndex)
        {
            int oldIndex = IndexOf(item);
            if (oldIndex < 0 || oldIndex == newIndex)
                return;

            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                RemoveItem(oldIndex);
                InsertItem(newIndex, item);
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }

            if (raise)
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, newIndex, oldIndex));
        }

        /// <summary>
        /// Returns the first layer with the name (case-insensitive), or null when none is in the list.
        /// </summary>
        public virtual T this[String layerName]
        {
            get
            {
                if (layerName == null) return null;
                return this.Items.FirstOrDefault(ml => ml != null && String.Equals(ml.Name, layerName, StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}
