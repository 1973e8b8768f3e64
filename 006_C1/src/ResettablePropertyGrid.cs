/*
 * A PropertyGrid whose context menu offers Reset for the selected property and a toggle for the
 * description pane. The menu state is recomputed on every opening through UpdateMenu. Reset uses
 * the same rules to pick the target component, wraps the reset in IComponentChangeService
 * notifications when the Site provides that service, then raises PropertyValueChanged and
 * refreshes the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using C1.Win.Ribbon.Localization;

internal class ResettablePropertyGrid : PropertyGrid
{
    private ToolStripMenuItem resetMenuItem;
    private ToolStripMenuItem descriptionMenuItem;

    public ResettablePropertyGrid()
    {
        ContextMenuStrip = InitializeContextMenu();
    }

    private ContextMenuStrip InitializeContextMenu()
    {
        var contextMenu = new ContextMenuStrip();
        var seps = new ToolStripSeparator();
        resetMenuItem = new ToolStripMenuItem();
        descriptionMenuItem = new ToolStripMenuItem();

        contextMenu.Items.AddRange(new ToolStripItem[] { resetMenuItem, seps, descriptionMenuItem });

        resetMenuItem.Text = DesignStrings.MiscStrings.AmpReset;
        descriptionMenuItem.Text = DesignStrings.MiscStrings.AmpDescription;

        contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip_Opening);
        resetMenuItem.Click += new System.EventHandler(this.resetMenuItem_Click);
        descriptionMenuItem.Click += new System.EventHandler((s, e) => HelpVisible = !HelpVisible);

        return contextMenu;
    }

    /// <summary>
    /// Picks the component the way reset does: a top-level property uses the single selected object
    /// or the whole array; a property nested under another property uses the parent's value. Any
    /// other parent type leaves Reset disabled.
    /// </summary>
    private void UpdateMenu()
    {
        var canReset = false;
        var gi = SelectedGridItem;
        if (gi != null && gi.GridItemType == GridItemType.Property)
        {
            var pgi = gi.Parent;
            var pd = gi.PropertyDescriptor;
            if (pgi.GridItemType == GridItemType.Root || pgi.GridItemType == GridItemType.Category)
            {
                var objs = SelectedObjects;
                if (objs.Length == 1)
                {
                    canReset = pd.CanResetValue(objs[0]);
                }
                else
                {
                    // With several objects selected, the array itself is passed as the component,
                    // matching what resetMenuItem_Click resets.
                    canReset = pd.CanResetValue(objs);
                }
            }
            else if (pgi.GridItemType == GridItemType.Property)
            {
                canReset = pd.CanResetValue(pgi.Value);
            }
        }
        resetMenuItem.Enabled = canReset;
        descriptionMenuItem.Checked = HelpVisible;
    }

    private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        UpdateMenu();
    }

    /// <summary>
    /// Does nothing, not even Refresh, unless the selected grid item is a property.
    /// </summary>
    private void resetMenuItem_Click(object sender, EventArgs e)
    {
        var gi = SelectedGridItem;
        if (gi != null && gi.GridItemType == GridItemType.Property)
        {
            var pgi = gi.Parent;
            var pd = gi.PropertyDescriptor;
            object component = null;
            if (pgi.GridItemType == GridItemType.Root || pgi.GridItemType == GridItemType.Category)
            {
                var objs = SelectedObjects;
                if (objs.Length == 1)
                {
                    component = objs[0];
                }
                else
                {
                    component = objs;
                }
            }
            else if (pgi.GridItemType == GridItemType.Property)
            {
                component = pgi.Value;
            }

            if (component != null)
            {
                IComponentChangeService changeService = null;

                if (this.Site != null)
                {
                    changeService = (IComponentChangeService)this.Site.GetService(typeof(IComponentChangeService));
                }

                // The changing and changed calls bracket the reset, so listeners receive both the
                // old and the new value.
                if (changeService != null)
                {
                    changeService.OnComponentChanging(component, pd);
                }

                // The old value is read before the reset and passed to both the change service and
                // PropertyValueChanged.
                var oldValue = pd.GetValue(component);
                pd.ResetValue(component);

                if (changeService != null)
                {
                    changeService.OnComponentChanged(component, pd, oldValue, pd.GetValue(component));
                }

                OnPropertyValueChanged(new PropertyValueChangedEventArgs(gi, oldValue));
            }
            // Runs even when no component was found, so the grid is still redrawn.
            Refresh();
        }
    }
}
