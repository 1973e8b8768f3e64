// Stand-in (C1.Framework element engine): a button's text, shown by a text element among its children.
namespace C1.Framework
{
    public partial class ButtonElement
    {
        /// <summary>Gets or sets the text the button shows (its first text element's).</summary>
        public string Text
        {
            get { TextElement t = GetTextElement(false); return t != null ? t.Text : string.Empty; }
            set { GetTextElement(true).Text = value; }
        }

        /// <summary>The button's first text element; with <paramref name="create"/>, one is added when it has none.</summary>
        protected TextElement GetTextElement(bool create)
        {
            foreach (Element child in Children)
            {
                TextElement text = child as TextElement;
                if (text != null)
                    return text;
            }
            if (!create)
                return null;
            TextElement added = new TextElement();
            Children.Add(added);
            return added;
        }
    }
}
