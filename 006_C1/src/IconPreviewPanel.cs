/*
 * Shows the icon being picked in IconChooserDialog: a bordered preview with the icon's key, a
 * button that creates a new icon of the kind set by ShowNewIcon, and a property grid for editing
 * the current icon. ApplyIcon is the one place that sets Icon and refreshes both the preview and
 * the grid. For bitmap icons the button runs the image UITypeEditor, with the owning form passed
 * as both ITypeDescriptorContext and IServiceProvider. Path and font icons are created blank at
 * the host's imageSize and applied at once.
 */
using System.ComponentModel;
using System.Drawing.Design;
using C1.Framework;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

internal class IconPreviewPanel : ColumnPanel, IDisposable
{
    private class IconPropertyGridHost : ControlHostElement
    {
        private readonly PropertyGrid propertyGrid;

        internal IconPropertyGridHost(IServiceProvider serviceProvider)
        {
            propertyGrid = new PropertyGrid();
            propertyGrid.HelpVisible = false;
            propertyGrid.Site = new DesignSite(serviceProvider, propertyGrid);
            Control = propertyGrid;
        }

        internal void ShowIcon(C1Icon icon)
        {
            propertyGrid.SelectedObject = icon;
        }

        internal void ClearIcon()
        {
            propertyGrid.SelectedObject = null;
        }
    }

    private readonly IconPropertyGridHost iconEditor;
    private readonly ColumnPanel imagePanel;
    private readonly TextElement textElement;
    private readonly ButtonElement button;
    private IconElement imageElement;
    private readonly int editorHeight;
    private readonly int editorWidth;
    private string iconType;

    internal IconPreviewPanel(IServiceProvider serviceProvider)
    {
        // Logical sizes of the property grid, scaled through ScaleToDeviceDPI when the grid is
        // created below.
        editorHeight = 550;
        editorWidth = 200;

        this.Style = new Style
        {
            HorizontalAlignment = Alignment.Stretch,
            Padding = new Thickness
            {
                Top = 0,
                Left = -1,
                Bottom = 0,
                Right = 5
            }
        };

        imagePanel = new ColumnPanel
        {
            Style = new Style
            {
                Border = new Thickness(1),
                BorderColor = Color.FromArgb(133, 145, 162),
                HorizontalAlignment = Alignment.Near,
                VerticalAlignment = Alignment.Near,
                Padding = new Thickness(20),
                ChildSpacing = new Size(0, 4)
            }
        };

        textElement = new TextElement();

        var imagePark = new RowPanel()
        {
            Style = new Style
            {
                Margins = new Thickness(5, 2),
                HorizontalAlignment = Alignment.Near
            }
        };

        imagePark.Children.Add(imagePanel);
        Children.Add(imagePark);

        var buttonPark = new RowPanel
        {
            Style = new Style
            {
                HorizontalAlignment = Alignment.Near
            }
        };

        button = new ButtonElement
        {
            Style = new Style
            {
                Padding = new Thickness(10, 4),
                Margins = new Thickness(10, 4),
                BackColor = Color.LightGray,
                Hot = new Style
                {
                    Padding = new Thickness(10, 4),
                    Margins = new Thickness(10, 4),
                    BackColor = Color.DarkGray
                },
                Pressed = new Style
                {
                    Padding = new Thickness(10, 4),
                    Margins = new Thickness(10, 4),
                    BackColor = Color.Gray
                }
            }
        };
        button.Click += Button_Click;

        buttonPark.Children.Add(button);
        Children.Add(buttonPark);

        iconEditor = new IconPropertyGridHost(serviceProvider)
        {
            Height = ScaleToDeviceDPI(editorHeight),
            Width = ScaleToDeviceDPI(editorWidth)
        };
        Children.Add(iconEditor);
    }

    /// <summary>
    /// Disposes the styles of this panel, the preview and two levels of children, drops the preview
    /// elements, then disposes the hosted PropertyGrid control.
    /// </summary>
    public void Dispose()
    {
        this.Style?.Dispose();
        imagePanel.Style?.Dispose();
        imagePanel.Children.Clear();
        textElement.Style?.Dispose();
        if (HasChildren)
        {
            foreach (Element child in Children)
            {
                if (child.HasChildren)
                {
                    foreach (Element subChild in child.Children)
                    {
                        subChild.Style?.Dispose();
                    }
                }
                child.Style?.Dispose();
            }
        }
        iconEditor.Control.Dispose();
    }

    /// <summary>
    /// Requires the host control to be an IconHostControl inside an IconChooserDialog: the direct
    /// cast throws InvalidCastException, and a different form makes the OwnerForm access throw
    /// NullReferenceException.
    /// </summary>
    private void Button_Click(object sender, EventArgs e)
    {
        var ownerControl = (IconHostControl)HostControl;
        var parentForm = (ownerControl.FindForm() as IconChooserDialog).OwnerForm;
        C1Icon target;
        // Any iconType other than the two type names, including null before ShowNewIcon has run,
        // gives a C1BitmapIcon.
        switch (iconType)
        {
            case nameof(C1PathIcon):
                target = new C1PathIcon();
                break;
            case nameof(C1FontIcon):
                target = new C1FontIcon();
                break;
            default:
                target = new C1BitmapIcon();
                break;
        }

        target.Size = ownerControl.imageSize;
        if (target is C1BitmapIcon targetBitmapIcon)
        {
            var sourceBitmapIcon = Icon as C1BitmapIcon;
            var oldImage = sourceBitmapIcon?.Source;
            // TopMost is switched off while the modal image editor runs and set to true in
            // finally, even if the editor throws.
            parentForm.TopMost = false;
            try
            {
                // pd describes the new icon's Source property; it is stored on the form when the
                // form is one of the two known types, before the form is handed to EditValue.
                var pd = TypeDescriptor.GetProperties(target).Find(nameof(targetBitmapIcon.Source), false);
                if (TypeDescriptor.GetEditor(typeof(Image), typeof(UITypeEditor)) is UITypeEditor uiEditor)
                {
                    if (parentForm is ComponentImageFloatie imageFloatie)
                    {
                        imageFloatie.PropertyDescriptor = pd;
                    }
                    if (parentForm is IconSetEditorForm iconSetForm)
                    {
                        iconSetForm.PropertyDescriptor = pd;
                    }

                    // Both casts are hard, so the owning form must implement
                    // ITypeDescriptorContext and IServiceProvider, or this throws
                    // InvalidCastException.
                    var image = uiEditor.EditValue((ITypeDescriptorContext)parentForm, (IServiceProvider)parentForm, oldImage) as Image;
                    // A reference comparison: if the editor returns the old image, nothing is
                    // applied. A null result when an old image existed still counts as a change
                    // and applies an icon with no source, keeping imageSize.
                    if (image != oldImage)
                    {
                        targetBitmapIcon.Source = image;
                        if (image != null)
                        {
                            targetBitmapIcon.Size = image.Size;
                        }
                        targetBitmapIcon.Key = null;
                        targetBitmapIcon.ImageList = null;
                        ApplyIcon(targetBitmapIcon);
                    }
                }
            }
            finally
            {
                parentForm.TopMost = true;
            }
        }
        else
        {
            ApplyIcon(target);
        }
    }

    /// <summary>
    /// Only labels the button and records the type; no icon is created until the button is clicked.
    /// </summary>
    internal void ShowNewIcon(string sampleDescription, string iconType)
    {
        button.Text = string.Format(DesignStrings.MiscStrings.NewIcon, sampleDescription);
        this.iconType = iconType;
    }

    /// <summary>
    /// A null icon shows the NoneIcon placeholder with the "None" text and empties the grid. The
    /// preview is rebuilt on each call, image first and then text.
    /// </summary>
    internal void ApplyIcon(C1Icon icon)
    {
        Icon = icon;
        if (icon != null)
        {
            imageElement = IconElement.CreateElement(icon);

            textElement.Text = icon.Key;

            iconEditor.ShowIcon(icon);
        }
        else
        {
            imageElement = IconElement.CreateElement(IconSetView.NoneIcon);

            textElement.Text = DesignStrings.MiscStrings.None;

            iconEditor.ClearIcon();
        }
        imagePanel.Children.Clear();
        imagePanel.Children.Add(imageElement);
        imagePanel.Children.Add(textElement);
    }

    internal C1Icon Icon { get; private set; }
}
