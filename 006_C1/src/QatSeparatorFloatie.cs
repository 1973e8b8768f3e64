/*
 * Supplies the floatie for a separator item. It is placed just inside the separator's lower edge
 * and offers the base menu plus buttons to add the separator to, or remove it from, the Quick
 * Access Toolbar; the handlers and button fields come from RibbonItemDesigner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;
using C1.Util.Design.Floaties;

class QatSeparatorFloatie : RibbonItemDesigner
{
    internal QatSeparatorFloatie(RibbonSeparator owner) : base(owner) { }

    internal override Point GetFloatiePosition()
    {
        Rectangle rect = behavior.DesignView.GetBounds(Item.XRibbonElement);
        // Pulls the anchor 7 pixels up from the bottom edge: bounds at Y 30 with height 10 give Y
        // 33.
        return ((Control)behavior.DesignView).PointToScreen(new Point(rect.X, (rect.Y + rect.Height) - 7));
    }

    internal override void CreateFloatie()
    {
        base.popup = new PopupFloatie(this);
        PopupFloatie floaties = (PopupFloatie)base.popup;
        floaties.HelpVisibleChanged += new EventHandler(base.OnHelpVisibleChanged);
        // The base menu is built before the two toolbar buttons are appended to the popup.
        this.BuildMenu(false);
        AddToQatButton = new ToolStripButton();
        AddToQatButton.Image = ImageUtil.AddToQat;
        AddToQatButton.Click += new EventHandler(this.OnAddToQatClick);
        AddToQatButton.ToolTipText = DesignStrings.MiscStrings.AddToQuickAccessToolbar;
        base.popup.Items.Add(AddToQatButton);
        RemoveFromQatButton = new ToolStripButton();
        RemoveFromQatButton.Image = ImageUtil.RemoveFromQat;
        RemoveFromQatButton.Click += new EventHandler(this.OnRemoveFromQatClick);
        RemoveFromQatButton.ToolTipText = DesignStrings.MiscStrings.RemoveFromQat;
        base.popup.Items.Add(RemoveFromQatButton);
    }
}
