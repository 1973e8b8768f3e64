// Stand-in (C1.Framework element engine): the last element of a list as a property.
namespace C1.Framework
{
    public partial class ElementList
    {
        /// <summary>The last element of the list (null when it is empty).</summary>
        public Element Last
        {
            get { return Count > 0 ? this[Count - 1] : null; }
        }
    }
}
