/*
 * Shows a horizontal flow of buttons for an icon set: one per existing entry, then an add preset
 * for each standard size (16, 20 or 32 pixels) that no entry has, then one more preset with no
 * size given. Clicking an entry or a preset opens IconChooserDialog modally; on OK the chosen icon
 * is added to owner.Icons, replacing the entry that was clicked. Remove clicks delete the entry
 * from owner.Icons directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;
using System.Drawing;
using System.Collections.Generic;
using C1.Win.Ribbon;

internal class IconItemsPanel : FlowPanel
{
    private readonly IconSetView owner;

    internal IconItemsPanel(IconSetView iconSetView)
    {
        owner = iconSetView;
        Orientation = Orientation.Horizontal;
    }

    /// <summary>
    /// The sequence is enumerated up to four times: once in the loop and once per size check.
    /// Example: entries of 16x16 and 32x32 give two entry buttons, a 20x20 preset and the final
    /// preset.
    /// </summary>
    internal void LoadIcons(IEnumerable<IconEntry> icons)
    {
        Children.Clear();

        foreach (var icon in icons)
        {
            var button = new RemoveButton(icon);
            button.Click += Button_Click;
            button.RemoveClicked += RemoveButton_Click;
            Children.Add(button);
        }

        var smallSize = new Size(16, 16);
        if (!icons.Any(x => x.Icon.Size == smallSize))
        {
            var newButton = new SizePresetItem(smallSize);
            newButton.Click += NewButton_Click;
            Children.Add(newButton);
        }

        var mediumSize = new Size(20, 20);
        if (!icons.Any(x => x.Icon.Size == mediumSize))
        {
            var newButton = new SizePresetItem(mediumSize);
            newButton.Click += NewButton_Click;
            Children.Add(newButton);
        }

        var largeSize = new Size(32, 32);
        if (!icons.Any(x => x.Icon.Size == largeSize))
        {
            var newButton = new SizePresetItem(largeSize);
            newButton.Click += NewButton_Click;
            Children.Add(newButton);
        }

        // Added on every load, whatever sizes the set already has.
        var final = new SizePresetItem();
        final.Click += NewButton_Click;
        Children.Add(final);
    }

    private void RemoveButton_Click(object sender, EventArgs e)
    {
        var button = sender as RemoveButton;
        owner.Icons.Remove(button.Source);
    }

    private void Button_Click(object sender, EventArgs e)
    {
        var icon = (sender as RemoveButton).Source;
        AddIcon(icon.Icon.Size, icon);
    }

    private void NewButton_Click(object sender, EventArgs e)
    {
        var button = sender as SizePresetItem;
        AddIcon(button.PresetSize);
    }

    /// <summary>
    /// Replacement is remove-then-add: the edited entry is removed only when the dialog returns OK
    /// with a non-null icon, and the new IconEntry is appended to the end of owner.Icons.
    /// </summary>
    private void AddIcon(Size size, IconEntry selected = null)
    {
        var iconToEdit = selected?.Icon;
        var parentForm = HostControl.FindForm();
        var parentFloatie = parentForm as ComponentImageFloatie;
        // For a preset click, selected is null, so the dialog receives whatever GetMappedIcon
        // returns for a null icon, along with the preset size.
        var editorForm = new IconChooserDialog(parentForm, owner.Icons, size, IconHelper.GetMappedIcon(iconToEdit), owner.ServiceProvider);
        parentFloatie?.HideTopMost();
        if (editorForm.ShowDialog() == DialogResult.OK)
        {
            var newIcon = editorForm.Icon;
            if (newIcon != null)
            {
                if (selected != null)
                {
                    owner.Icons.Remove(selected);
                }
                owner.Icons.Add(new IconEntry(newIcon));
            }
        }
        parentFloatie?.SetTopMost();
        editorForm.Dispose();
    }
}
