// Stand-in (C1.Framework element engine): a check button's hooks for its check glyph and its checked change, and which child shows the glyph
// (the ribbon's toggle buttons and tab headers override them); a glyph child where the button has none.
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace C1.Framework
{
    public partial class CheckButtonElement
    {
        /// <summary>The check state the button shows (checked or unchecked).</summary>
        public System.Windows.Forms.CheckState CheckState
        {
            get { return Checked ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked; }
        }

        private int _checkBoxIndex;

        /// <summary>The index, among the button's children, of the child that shows the check glyph. A button that
        /// has no child there yet gets one that draws <see cref="GetCheckboxImage(CheckBoxState)"/> of its state.</summary>
        public int CheckBoxIndex
        {
            get { return _checkBoxIndex; }
            set
            {
                _checkBoxIndex = value;
                if (value == (HasChildren ? Children.Count : 0))
                    Children.Add(new CheckGlyphElement());
            }
        }

        /// <summary>The check glyph child: the image of its button's check state (checked or not, hot, pressed).</summary>
        private sealed class CheckGlyphElement : ImageElement
        {
            public override Image Image
            {
                get
                {
                    CheckButtonElement b = Parent as CheckButtonElement;
                    if (b == null) return null;
                    CheckBoxState state = b.Checked
                        ? (b.IsPressed ? CheckBoxState.CheckedPressed : b.IsHot ? CheckBoxState.CheckedHot : CheckBoxState.CheckedNormal)
                        : (b.IsPressed ? CheckBoxState.UncheckedPressed : b.IsHot ? CheckBoxState.UncheckedHot : CheckBoxState.UncheckedNormal);
                    return b.GetCheckboxImage(state);
                }
            }

            protected override Size MeasureContent(Graphics g) => Image?.Size ?? Size.Empty;
        }

        /// <summary>The check glyph for a state; this element draws none.</summary>
        public virtual Image GetCheckboxImage(CheckBoxState state)
        {
            return null;
        }

        /// <summary>The check glyph for the current state; this element draws none.</summary>
        protected virtual Image GetCheckboxImage()
        {
            return null;
        }

        /// <summary>Called when <see cref="Checked"/> changes, before <see cref="CheckedChanged"/> is raised.</summary>
        protected virtual void OnCheckedChanged()
        {
        }
    }
}
