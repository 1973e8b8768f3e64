using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The edit box of a ribbon combo box, date picker or time picker: a hosted text box as wide as the item's edit width.
    /// </summary>
    internal class TextBoxElement2 : TextBoxElement
    {
        private readonly XRibbonElement _owner;
        private int _editWidth;

        internal TextBoxElement2(XRibbonElement owner)
        {
            _owner = owner;
        }

        /// <summary>The width of the box in logical pixels (0: as wide as its text needs).</summary>
        internal int EditWidth
        {
            get { return _editWidth; }
            set
            {
                _editWidth = value;
                Width = value > 0 ? _owner.RibbonItem.LogicalToDeviceUnits(value) : -1;
            }
        }

        /// <summary>The text shown greyed while the box is empty.</summary>
        internal string CueText
        {
            get { return ((TextBoxWithTabHandling)TextBox).CueBanner; }
            set { ((TextBoxWithTabHandling)TextBox).CueBanner = value; }
        }

        /// <summary>Whether the text can only be read.</summary>
        internal bool ReadOnly
        {
            get { return TextBox.ReadOnly; }
            set { TextBox.ReadOnly = value; }
        }

        /// <summary>The longest text the box takes.</summary>
        internal int MaxLength
        {
            get { return TextBox.MaxLength; }
            set { TextBox.MaxLength = value; }
        }

        /// <summary>The format the box's text is kept in, as its owner names it.</summary>
        internal string Mask { get; set; }

        internal void FocusTextBox()
        {
            if (TextBox.CanFocus)
                TextBox.Focus();
        }

        internal void SelectAllText()
        {
            TextBox.SelectAll();
        }

        /// <summary>The pointer left the item: the box shows its text from the start, nothing selected.</summary>
        internal void ResetControl()
        {
            TextBox.Select(0, 0);
        }
    }

    /// <summary>The part of an edit item holding its edit box (or, when the box can't be edited, its text).</summary>
    internal class ComboTextPanel2 : RowPanel
    {
        internal ComboTextPanel2(XRibbonElement owner)
        {
            Owner = owner;
        }

        internal XRibbonElement Owner { get; private set; }
    }

    /// <summary>The framed box of an edit item: its text part and its drop-down button; it lights under the pointer.</summary>
    internal class ComboPanelElement : RowPanel
    {
        internal ComboPanelElement(XRibbonElement owner)
        {
            Owner = owner;
            HitTestable = true;
        }

        internal XRibbonElement Owner { get; private set; }

        public override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            IsHot = true;
        }
    }

    /// <summary>The panel of an edit item's spin buttons (up on top, down below); it lights under the pointer.</summary>
    internal class SpinPanelElement : DockPanel
    {
        internal SpinPanelElement(XRibbonElement owner)
        {
            Owner = owner;
            HitTestable = true;
        }

        internal XRibbonElement Owner { get; private set; }

        public override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            IsHot = true;
        }
    }
}
