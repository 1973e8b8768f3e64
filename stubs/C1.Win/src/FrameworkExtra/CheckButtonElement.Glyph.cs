// Stand-in (C1.Framework element engine): a check button's hooks for its check glyph and its checked change
// (the ribbon's toggle buttons and tab headers override them).
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace C1.Framework
{
    public partial class CheckButtonElement
    {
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
