using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// An item that shows a text (a caption beside other items, or a heading in a drop-down list).
    /// </summary>
    public class RibbonLabel : RibbonItem
    {
        internal override Element CreateElement()
        {
            return new RibbonTextElement(this);
        }

        internal override void UpdateElement()
        {
            base.UpdateElement();
            ((RibbonTextElement)XRibbonElement).UpdateText();
        }
    }

    /// <summary>
    /// The element of a <see cref="RibbonLabel"/>: its text. A drop-down list scrolls such a heading in
    /// together with the item under it.
    /// </summary>
    internal class RibbonTextElement : XRibbonElement
    {
        private readonly LabelElement _label;

        internal RibbonTextElement(IRibbonItem item)
            : base(item)
        {
            _label = new LabelElement(this);
            Children.Add(_label);
            UpdateText();
        }

        /// <summary>Shows the item's text.</summary>
        internal void UpdateText()
        {
            _label.Text = RibbonItem != null ? RibbonItem.TextLabel : null;
            Invalidate();
        }
    }
}
