using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>The quick access toolbar's row of item copies, above or below the ribbon.</summary>
    public class XRibbonQat : XRibbonElement
    {
        internal XRibbonQat(RibbonQat qat)
            : base(qat)
        {
            Orientation = Orientation.Horizontal;
        }

        /// <summary>
        /// Shows a copy of each of the toolbar's items (an element of its own, joined to the
        /// item's other elements through its <see cref="SharedItem"/>).
        /// </summary>
        internal void RefreshItems()
        {
            Children.Clear();
            foreach (RibbonItem item in ((RibbonQat)RibbonItem).Items)
            {
                XRibbonElement copy = item.CreateElement() as XRibbonElement;
                if (copy == null)
                    continue;
                item.SharedItem.AddElement(copy);
                Children.Add(copy);
            }
            Visible = Children.Count > 0;
        }

        /// <summary>Whether the toolbar is shown below the ribbon.</summary>
        internal bool IsBelow
        {
            get { return ((RibbonQat)RibbonItem).BelowRibbon; }
        }
    }

    /// <summary>
    /// A group put on the quick access toolbar: a button that drops down the group's copy
    /// (<see cref="InnerGroup"/>, owned by the button).
    /// </summary>
    public class RibbonQatGroupButton : RibbonItem
    {
        internal RibbonQatGroupButton(RibbonGroup innerGroup)
        {
            InnerGroup = innerGroup;
            innerGroup.SetOwner(this);
        }

        /// <summary>Gets the group the button drops down.</summary>
        public RibbonGroup InnerGroup { get; private set; }

        internal XRibbonQatGroupButton XRibbonQatGroupButton
        {
            get { return (XRibbonQatGroupButton)XRibbonElement; }
        }

        internal override Element CreateElement()
        {
            return new XRibbonQatGroupButton(this);
        }
    }

    /// <summary>The element of a <see cref="RibbonQatGroupButton"/>: the group's label, dropping the group down.</summary>
    public class XRibbonQatGroupButton : XRibbonDropDownBase
    {
        private readonly LabelElement _label;

        internal XRibbonQatGroupButton(RibbonQatGroupButton item)
            : base(item)
        {
            _label = new LabelElement(this);
            Children.Add(_label);
            UpdateLabel();
        }

        /// <summary>The group's element, shown in the popup.</summary>
        internal XRibbonGroup XGroup
        {
            get { return ((RibbonQatGroupButton)RibbonItem).InnerGroup.XRibbonGroup; }
        }

        /// <summary>Shows the group's current label on the button (the group calls it when its label changes).</summary>
        internal void UpdateLabel()
        {
            _label.Text = ((RibbonQatGroupButton)RibbonItem).InnerGroup.Text;
            Invalidate();
        }

        internal override XRibbonDropDownPane CreateDropDownPane()
        {
            return new GroupPopupPane(this);
        }

        internal override ContainerStateData CreateDropDownHost()
        {
            if (DropDownPane.Children.Count == 0)
                DropDownPane.Children.Add(XGroup);
            return new GroupPopupController(this);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                IsDroppedDown = !IsDroppedDown;
        }
    }
}
