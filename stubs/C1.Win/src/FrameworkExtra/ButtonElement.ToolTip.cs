// Stand-in (C1.Framework element engine): a button's tool tip text, and a button made with its
// content (the ribbon's caption buttons are made so).
namespace C1.Framework
{
    public partial class ButtonElement : IToolTipElement
    {
        /// <summary>Makes a button of the given style showing the given content (elements, or texts).</summary>
        public ButtonElement(Style style, object[] content)
            : this(style)
        {
            if (content == null) return;
            foreach (object o in content)
            {
                Element e = o as Element;
                if (e == null && o != null) e = new TextElement { Text = o.ToString() };
                if (e != null) Children.Add(e);
            }
        }

        /// <summary>The text of the button's tool tip.</summary>
        public string ToolTipText { get; set; }
    }
}
