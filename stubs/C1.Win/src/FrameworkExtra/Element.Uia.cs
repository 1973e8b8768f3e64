// Stand-in (C1.Framework element engine): what an element tells UI automation about itself.
namespace C1.Framework
{
    public partial class Element
    {
        /// <summary>The name UI automation reports for the element (none by default).</summary>
        public virtual string UiaName
        {
            get { return null; }
        }

        /// <summary>Whether the element is out of sight: hidden, or not hosted in a control.</summary>
        public virtual bool IsOffscreen
        {
            get { return !Visible || HostControl == null; }
        }
    }
}
