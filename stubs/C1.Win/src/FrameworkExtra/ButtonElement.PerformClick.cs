// Stand-in (C1.Framework element engine): a button's click made from code (tab headers, split buttons' accessible
// invoke and the date picker's drop-down button use it).
namespace C1.Framework
{
    public partial class ButtonElement
    {
        /// <summary>Acts as a click with the mouse.</summary>
        public void PerformClick()
        {
            OnClick();
        }
    }
}
