namespace C1.Win.BeldaTor
{
    /// <summary>
    /// An item of a <see cref="C1KeyedList{TKey, TItem}"/>: it gives the key the list is sorted by.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    public interface IC1KeyedItem<TKey>
    {
        /// <summary>
        /// Gets the item's key.
        /// </summary>
        TKey GetKey();
    }
}
