using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The button a tab shows in place of a group that doesn't fit: it shows the group's label and
    /// drops the group down in a popup (<see cref="GroupPopupPane"/> holds the group as its first child).
    /// </summary>
    public class XRibbonGroupButton : XRibbonDropDownBase
    {
        private readonly LabelElement _label;
        private XRibbonGroup _group;

        internal XRibbonGroupButton(IRibbonItem tab)
            : base(tab)
        {
            _label = new LabelElement(this);
            Children.Add(_label);
        }

        /// <summary>The group the button drops down; setting it moves the group into the button's pane.</summary>
        public XRibbonGroup Group
        {
            get { return _group; }
            set
            {
                _group = value;
                ElementList items = DropDownPane.Children;
                items.Clear();
                if (value != null)
                    items.Add(value);
                UpdateLabel();
            }
        }

        /// <summary>Shows the group's current label on the button (the group calls it when its label changes).</summary>
        internal void UpdateLabel()
        {
            _label.Text = _group != null ? _group.RibbonItem.TextLabel : null;
            Invalidate();
        }

        internal override XRibbonDropDownPane CreateDropDownPane()
        {
            return new GroupPopupPane(this);
        }

        internal override ContainerStateData CreateDropDownHost()
        {
            return new GroupPopupController(this);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                IsDroppedDown = !IsDroppedDown;
        }
    }

    /// <summary>The small button at a group's caption that opens the group's dialog.</summary>
    public class XRibbonGroupLauncher : XRibbonElement, IKeyTipItem
    {
        internal XRibbonGroupLauncher(IRibbonItem group)
            : base(group)
        {
        }

        string IKeyTipItem.GetKeyTipText()
        {
            return IsVisible ? KeyTip ?? string.Empty : string.Empty;
        }

        /// <summary>The key tip sits centred under the launcher.</summary>
        System.Drawing.Point IKeyTipItem.ComputeKeyTipLocation(System.Drawing.Size tipSize, System.Drawing.Rectangle bounds)
        {
            return new System.Drawing.Point(bounds.X + (bounds.Width - tipSize.Width) / 2, bounds.Bottom);
        }

        /// <summary>Pressing the key clicks the launcher; it holds no further key tips.</summary>
        IKeyTipContainer IKeyTipItem.GetKeyTipContainer()
        {
            RaiseClick();
            return null;
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && Enabled)
                RaiseClick();
        }
    }
}
