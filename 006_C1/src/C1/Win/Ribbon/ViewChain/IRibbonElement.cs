namespace C1.Win.Ribbon
{
    /// <summary>
    /// An element of the ribbon's view that shows one ribbon item; hit tests walk up the element
    /// tree to the first such element to find the item under the mouse.
    /// </summary>
    public interface IRibbonElement
    {
        /// <summary>
        /// Gets the item the element shows.
        /// </summary>
        IRibbonItem RibbonItem { get; }
    }
}
