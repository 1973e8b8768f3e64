/*
 * Design-time floating toolbar for a control-host ribbon item. CreateFloatie builds the popup with
 * the shared menu from BuildMenu, then adds a text-settings button and a misc-settings button.
 * Each button opens its form through the ribbon host, anchored to the clicked button.
 */
using C1.Util.Design.Floaties;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal class ControlHostDesigner : RibbonItemDesigner
{
    private RibbonControlHost _c;

    internal ControlHostDesigner(RibbonControlHost c)
        : base(c)
    {
        _c = c;
    }

    /// <summary>
    /// Both return false, so a control host can be neither copied nor pasted here.
    /// </summary>
    protected override bool CanCopy() { return false; }
    protected override bool CanPaste() { return false; }

    internal override void CreateFloatie()
    {
        popup = new PopupFloatie(this);
        popup.HelpVisibleChanged += new EventHandler(this.OnHelpVisibleChanged);

        BuildMenu(true);

        ToolStripButton textButton = new ToolStripButton();
        textButton.Image = ImageUtil.FloatieText;
        textButton.Click += onShowText;
        textButton.ToolTipText = DesignStrings.MiscStrings.TextSettings;
        popup.Items.Add(textButton);

        ToolStripButton miscButton = new ToolStripButton();
        miscButton.Image = ImageUtil.FloatieMisc;
        miscButton.Click += onShowMisc;
        miscButton.ToolTipText = DesignStrings.MiscStrings.MiscSettings;
        popup.Items.Add(miscButton);
    }

    private void onShowText(object sender, EventArgs e)
    {
        // The form edits Item, the item this designer was built for; sender is null if the click
        // did not come from a ToolStripItem.
        behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new TextFloatieForm(Item));
    }

    private void onShowMisc(object sender, EventArgs e)
    {
        behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ComponentFloatie((Component)Item));
    }
}
