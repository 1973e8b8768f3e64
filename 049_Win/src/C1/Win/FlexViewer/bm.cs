/*
 * Holds the outline panel of the viewer pane, together with printing and locale helpers and two
 * type converters for property display. OutlineSelection keeps its OutlineItem elements in one
 * flat Links collection in document order, and each item records its level and its own index in
 * that collection. An item with children hosts an OutlineExpandButton, and expanding or collapsing
 * works by walking forward through Links and switching item visibility. OutlineSelection creates
 * the DirectWrite text layouts for all items on its first arrange with items. Each OutlineItem
 * then wraps its layout to the width it is given and draws using colors read from the owning
 * C1FlexViewerPane.
 */
#pragma warning disable 1591
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Security.Permissions;
using C1.Win.FlexViewer;
using C1.Util.Win;
using C1.Util.DX;
using C1.Util.DX.DirectWrite;
using C1.Util.DX.Direct2D;
#endregion
#pragma warning restore 1591

/// <summary>
/// Static helpers for colors, property serialization, byte comparison, print document setup and the
/// page setup dialog, plus a locale query that the dialog helper uses.
/// </summary>
internal static class PrintHelpers
    {
        /// <summary>
        /// Keeps the RGB channels and forces alpha to 255, so ARGB(128, 10, 20, 30) becomes
        /// ARGB(255, 10, 20, 30); colors that are already opaque come back unchanged.
        /// </summary>
        internal static Color MakeOpaque(Color color)
        {
            if (color.A < 255)
            {
                color = Color.FromArgb(0xff, color);
            }
            return color;
        }

        /// <summary>
        /// Returns true as soon as one property is both serializable and reports through
        /// ShouldSerializeValue that it should be written out, for example because it differs from
        /// its default; it returns false when no property qualifies, including when there are no
        /// properties at all.
        /// </summary>
        internal static bool HasSerializableProperties(object component)
        {
            foreach (PropertyDescriptor propertyDescriptor in TypeDescriptor.GetProperties(component))
            {
                if ((propertyDescriptor.SerializationVisibility != DesignerSerializationVisibility.Hidden) && propertyDescriptor.ShouldSerializeValue(component))
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool AreBytesEqual(byte[] first, byte[] second)
        {
            // Arrays of different lengths are unequal at once, so the loop below only runs on
            // arrays of equal length and returns false at the first byte that differs.
            if (first.Length != second.Length)
            {
                return false;
            }
            for (int i = 0; i < first.Length; i += 8)
            {
                if (((((first[i] != second[i]) || (first[i + 1] != second[i + 1])) || ((first[i + 2] != second[i + 2]) || (first[i + 3] != second[i + 3]))) || (((first[i + 4] != second[i + 4]) || (first[i + 5] != second[i + 5])) || ((first[i + 6] != second[i + 6]) || (first[i + 7] != second[i + 7])))))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a new PrintDocument that targets the printer described by printerSettings and
        /// takes its default page settings from pageSettings. Paper source, resolution and paper
        /// size are matched against the lists that the target printer reports, so the document
        /// refers to that printer's own entries where a match exists.
        /// </summary>
        internal static PrintDocument CreatePrintDocument(PageSettings pageSettings, PrinterSettings printerSettings)
        {
            PrintDocument doDocumentToPrint = new PrintDocument();
            // The device names are set before the device mode, so the paper sources, resolutions
            // and sizes read further down come from the copied printer.
            doDocumentToPrint.PrinterSettings.SetHdevnames(printerSettings.GetHdevnames());
            doDocumentToPrint.PrinterSettings.SetHdevmode(printerSettings.GetHdevmode());
            // Color, orientation and the four margins are copied field by field onto the new
            // document's default page settings.
            doDocumentToPrint.DefaultPageSettings.Color = pageSettings.Color;
            doDocumentToPrint.DefaultPageSettings.Landscape = pageSettings.Landscape;
            doDocumentToPrint.DefaultPageSettings.Margins.Left = pageSettings.Margins.Left;
            doDocumentToPrint.DefaultPageSettings.Margins.Right = pageSettings.Margins.Right;
            doDocumentToPrint.DefaultPageSettings.Margins.Top = pageSettings.Margins.Top;
            doDocumentToPrint.DefaultPageSettings.Margins.Bottom = pageSettings.Margins.Bottom;
            PaperSource source = null;
            // A custom source is matched on RawKind, because several custom trays can share Kind
            // Custom; any other source is matched on Kind alone, and the first match wins.
            if (pageSettings.PaperSource.Kind == PaperSourceKind.Custom)
            {
                foreach (PaperSource source2 in doDocumentToPrint.PrinterSettings.PaperSources)
                {
                    if ((source2.Kind == PaperSourceKind.Custom) && (source2.RawKind == pageSettings.PaperSource.RawKind))
                    {
                        source = source2;
                        break;
                    }
                }
            }
            else
            {
                foreach (PaperSource source3 in doDocumentToPrint.PrinterSettings.PaperSources)
                {
                    if (source3.Kind == pageSettings.PaperSource.Kind)
                    {
                        source = source3;
                        break;
                    }
                }
            }
            // When the printer lists no matching tray, a new PaperSource carrying the requested
            // name and raw kind is used instead.
            if (source == null)
            {
                source = new PaperSource();
                source.SourceName = pageSettings.PaperSource.SourceName;
                source.RawKind = pageSettings.PaperSource.RawKind;
            }
            doDocumentToPrint.DefaultPageSettings.PaperSource = source;
            // A custom resolution is copied value by value; any other kind is replaced by the
            // printer's first listed resolution of the same kind, and with no match the document's
            // default resolution stays in place.
            if ((pageSettings.PrinterResolution != null) && (pageSettings.PrinterResolution.Kind == PrinterResolutionKind.Custom))
            {
                PrinterResolution resolution = new PrinterResolution();
                resolution.Kind = pageSettings.PrinterResolution.Kind;
                resolution.X = pageSettings.PrinterResolution.X;
                resolution.Y = pageSettings.PrinterResolution.Y;
                doDocumentToPrint.DefaultPageSettings.PrinterResolution = resolution;
            }
            else
            {
                foreach (PrinterResolution resolution2 in doDocumentToPrint.PrinterSettings.PrinterResolutions)
                {
                    if (resolution2.Kind == pageSettings.PrinterResolution.Kind)
                    {
                        doDocumentToPrint.DefaultPageSettings.PrinterResolution = resolution2;
                        break;
                    }
                }
            }
            // The paper size is assigned only when the printer lists that kind and the document
            // default differs from it. The assigned value is the one from pageSettings, not the
            // printer's listed entry.
            foreach (PaperSize size in doDocumentToPrint.PrinterSettings.PaperSizes)
            {
                if ((size.Kind == pageSettings.PaperSize.Kind) && (doDocumentToPrint.DefaultPageSettings.PaperSize.Kind != pageSettings.PaperSize.Kind))
                {
                    doDocumentToPrint.DefaultPageSettings.PaperSize = pageSettings.PaperSize;
                    break;
                }
            }
            return doDocumentToPrint;
        }

        /// <summary>
        /// Prepares the dialog's page settings and then shows it modally over owner, returning the
        /// dialog's result.
        /// </summary>
        internal static DialogResult ShowPageSetup(PageSetupDialog dialog, Form owner)
        {
            PaperSize paperSize = dialog.PageSettings.PaperSize;
            // A custom paper size whose width and height equal those of a named printer size is
            // swapped for that named size, so the dialog can show it by name. For example, custom
            // 850 x 1100 becomes the printer's listed size of 850 x 1100 if one exists.
            if (paperSize.Kind == PaperKind.Custom)
            {
                foreach (PaperSize size2 in dialog.PrinterSettings.PaperSizes)
                {
                    if (((size2.Kind != PaperKind.Custom) && (paperSize.Width == size2.Width)) && (paperSize.Height == size2.Height))
                    {
                        dialog.PageSettings.PaperSize = size2;
                        break;
                    }
                }
            }
            // On a metric locale each margin is multiplied by 2.54, taking hundredths of an inch
            // to tenths of a millimetre, and rounded: a margin of 100 becomes 254, and 50 becomes
            // 127.
            if (IsMetricLocale())
            {
                Margins margins = dialog.PageSettings.Margins;
                margins.Left = (int)Math.Round((double)((margins.Left / 100f) * 254f));
                margins.Top = (int)Math.Round((double)((margins.Top / 100f) * 254f));
                margins.Right = (int)Math.Round((double)((margins.Right / 100f) * 254f));
                margins.Bottom = (int)Math.Round((double)((margins.Bottom / 100f) * 254f));
            }
            return dialog.ShowDialog(owner);
        }

        /// <summary>
        /// The locale value is read as metric when its first character is '0'.
        /// </summary>
        internal static bool IsMetricLocale()
        {
            return (GetLocaleString(0x400, 13)[0] == '0');
        }

        /// <summary>
        /// Reads one locale string through the two-call pattern: the first call asks for the needed
        /// buffer size, and the second fills a buffer of that size. Any failure yields an empty
        /// string.
        /// </summary>
        internal static unsafe string GetLocaleString(uint locale, uint type)
        {
            // With a null buffer and zero length, the call returns the number of characters
            // needed, terminator included, or zero on failure.
            int num = Win32.GetLocaleInfoUnsafe(locale, type, null, 0);
            if (num > 0)
            {
                unsafe
                {
                    char[] chArray = new char[num];
                    fixed (char* buffer = chArray)
                    {
                        // The buffer is pinned only for the duration of the native call, which
                        // writes the characters in place and returns the count it wrote.
                        num = Win32.GetLocaleInfoUnsafe(locale, type, buffer, num);
                    }
                    if (num > 0)
                    {
                        string str = new string(chArray);
                        // new char[1] holds a single '\0', so this strips the trailing terminator,
                        // and any other trailing NUL characters, that the native call wrote.
                        str = str.TrimEnd(new char[1]);
                        if (str.Length == 0)
                        {
                            return string.Empty;
                        }
                        return str;
                    }
                }
            }
            return string.Empty;
        }
    }

namespace C1.Win.FlexViewer
{
    internal class FlexViewerException : Exception
    {
        public FlexViewerException(string text) : base(text)
        {
        }
    }

    /// <summary>
    /// Expandable converter whose string form is the short type name of the value.
    /// </summary>
    internal class GenericExpandableConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }
            if (destinationType.Equals(typeof(string)) && (value != null))
            {
                // The text after the last dot of the full type name is returned, so a value of
                // type C1.Win.FlexViewer.Foo shows as "Foo"; a name without a dot gives
                // LastIndexOf -1, and Substring(0) returns the whole name.
                string s = value.GetType().ToString();
                return s.Substring(s.LastIndexOf('.') + 1);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Converter that shows a value's properties as an expandable node, in the order TypeDescriptor
    /// returns them rather than sorted by name, and shows the short type name as its string form.
    /// </summary>
    internal class UnsortedExpandableConverter : TypeConverter
    {
        /// <summary>
        /// Get the properties in their defined order breasking the alphabetical order used by default respecting the sorting declarated in the class
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, attributes);
            int len = properties.Count;

            // The names are collected in their current order, so that Sort below keeps exactly
            // that order instead of sorting alphabetically.
            string[] sa = new string[len];
            for (int i = 0; i < len; i++)
            {
                sa[i] = properties[i].Name;
            }

            return properties.Sort(sa);
        }

        /// <summary>
        /// Returning true tells the property display that GetProperties can be called, so the value
        /// shows as an expandable node.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }
            if (destinationType.Equals(typeof(string)) && (value != null))
            {
                // Same short-name rule as GenericExpandableConverter: the text after the last dot,
                // or the whole name when there is no dot.
                string s = value.GetType().ToString();
                return s.Substring(s.LastIndexOf('.') + 1);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

/// <summary>
/// Expand or collapse glyph drawn inside an OutlineItem that has children. A left click toggles
/// only the direct children of the item, and a right click toggles its whole subtree.
/// </summary>
internal class OutlineExpandButton : ViewElement
    {
        /// <summary>
        /// The owning item, whose expanded state and index drive every toggle; the parent of this
        /// item is expected to be an OutlineSelection, since the click handler casts it to one.
        /// </summary>
        private OutlineItem item;

        public OutlineExpandButton(OutlineItem owner)
        {
            this.item = owner;
            this.IsDown = false;
        }

        /// <summary>
        /// The four capability flags all return true, so the button can take focus, be pressed,
        /// show hover and take part in dragging.
        /// </summary>
        internal override bool CanFocus
        {
            get
            {
                return true;
            }
        }

        internal override bool IsPressable
        {
            get
            {
                return true;
            }
        }

        internal override bool CanHover
        {
            get
            {
                return true;
            }
        }

        internal override bool CanDrag
        {
            get
            {
                return true;
            }
        }

        internal override void HandlePointerInput(MouseInputEventArgs args)
        {
            switch (args.Target)
            {
                // A press first moves focus to the owning item rather than to the button. The
                // pressed look is set only when the press comes with a left or right button and a
                // move action.
                case InputAction.Press:
                    this.item.Focus();
                    if ((args.LeftPressed || args.RightPressed) && args.IsMoveAction)
                    {
                        this.IsPressed = true;
                        args.Handled = true;
                    }
                    break;

                case InputAction.Release:
                    if ((args.LeftPressed || args.RightPressed) && args.IsMoveAction)
                    {
                        this.IsPressed = false;
                        args.Handled = true;
                    }
                    break;

                // A hold is always marked handled, after setting MiddleButtonState on the
                // arguments.
                case InputAction.Hold:
                    args.MiddleButtonState = true;
                    args.Handled = true;
                    break;

                // Click and double click behave the same way: each one toggles once. For example,
                // a double click on a collapsed item expands it one time.
                case InputAction.Click:
                case InputAction.DoubleClick:
                    if (args.LeftPressed)
                    {
                        OutlineSelection outline = (OutlineSelection)this.item.Parent;
                        if (this.item.IsExpanded)
                        {
                            // CollapseChildren and ExpandChildren walk the parent's Links starting
                            // just after the owning item's index, so Links must be the collection
                            // that the item's index refers to.
                            this.item.CollapseChildren(outline.Links);
                        }
                        else
                        {
                            this.item.ExpandChildren(outline.Links);
                        }
                        args.Handled = true;
                    }
                    else
                    {
                        // A right click works on the whole subtree: CollapseDescendants marks
                        // every nested parent as collapsed, and ExpandDescendants marks every
                        // nested parent as expanded.
                        if (args.RightPressed)
                        {
                            OutlineSelection outline2 = (OutlineSelection)this.item.Parent;
                            if (this.item.IsExpanded)
                            {
                                this.item.CollapseDescendants(outline2.Links);
                            }
                            else
                            {
                                this.item.ExpandDescendants(outline2.Links);
                            }
                            args.Handled = true;
                        }
                    }
                    break;
            }
            // The base handler runs after every case, whether or not the arguments were marked
            // handled above.
            base.HandlePointerInput(args);
        }

        /// <summary>
        /// Only a dimension passed in as zero is measured: it becomes the glyph image size plus 4
        /// units of padding on each side, times scale. For example, a 16-unit image at scale 1.5
        /// gives (16 + 8) * 1.5 = 36.
        /// </summary>
        internal override void ArrangeContent(ref float width, ref float height, float scale)
        {
            if (!this.SkipArrange(ref width, ref height, scale))
            {
                IImageEffect viewerMetrics = ((C1FlexViewerPane)this.Host).GetPaneService()[C1FlexViewerPane.StyleEffect.OutlineButtonExpandNormal];
                if (width == 0f)
                {
                    width = (viewerMetrics.Width + 8f) * scale;
                }
                if (height == 0f)
                {
                    height = (viewerMetrics.Height + 8f) * scale;
                }
            }
        }

        internal override void DrawContent(float offsetX, float offsetY, RectF clip)
        {
            // The layout rectangle is moved by the caller's offsets and intersected with the clip;
            // nothing is drawn when the overlap is empty.
            RectF clipRect = this.LayoutRect;
            clipRect.Offset(offsetX, offsetY);
            clip.IntersectFast(ref clipRect);
            if (clip.HasSpace)
            {
                IGraphicsContext parent = this.Host;
                DeviceContext renderTarget = parent.DeviceContext;
                SolidColorBrush solidBrush = parent.DefaultBrush;
                C1FlexViewerPane.PaneService viewerMetrics = ((C1FlexViewerPane)parent).GetPaneService();
                // The rectangle is brought back to unscaled units, because
                // OutlineItem.DrawContent has already set the scale transform before it calls
                // this method.
                clipRect.Scale(1f / this.Scale);
                // The image is chosen first by the item's expanded state (collapse glyph when
                // expanded, expand glyph when collapsed), then by pressed, then by hovered, with
                // pressed taking precedence over hovered.
                IImageEffect styleMetrics = this.item.IsExpanded ? (this.IsPressed ? viewerMetrics[C1FlexViewerPane.StyleEffect.OutlineButtonCollapsePressed] : (this.IsHovered ? viewerMetrics[C1FlexViewerPane.StyleEffect.OutlineButtonCollapseHot] : viewerMetrics[C1FlexViewerPane.StyleEffect.OutlineButtonCollapseNormal])) : (this.IsPressed ? viewerMetrics[C1FlexViewerPane.StyleEffect.OutlineButtonExpandPressed] : (this.IsHovered ? viewerMetrics[C1FlexViewerPane.StyleEffect.OutlineButtonExpandHot] : viewerMetrics[C1FlexViewerPane.StyleEffect.OutlineButtonExpandNormal]));

                // The 4-unit offset matches the padding added in ArrangeContent.
                renderTarget.DrawImage(
                            styleMetrics.Image,
                            new Point2F(clipRect.Left + 4f, clipRect.Top + 4f),
                            InterpolationMode.Linear,
                            CompositeMode.SourceOver);
            }
        }
    }

/// <summary>
/// One row of the outline. It holds the link text, the link target, the nesting level and its own
/// position in the parent's flat Links collection. Expanding and collapsing rely on that position,
/// because they walk the following items until the level drops back to this item's level or below.
/// </summary>
internal class OutlineItem : ItemElement
    {
        private string linkText;
        private C1.Win.BeldaTor.C1LinkTargetBase linkTarget;
        /// <summary>
        /// Zero marks a top-level entry. Text weight, indent and whether a connector line is drawn
        /// all depend on this value.
        /// </summary>
        private int level;
        private C1.Util.DX.DirectWrite.TextLayout1 textLayout;
        private float indent;
        /// <summary>
        /// Position of this item in OutlineSelection.Links; it must match that position for
        /// selection and expand/collapse to reach the right items.
        /// </summary>
        private int index;
        private OutlineExpandButton expandButton;
        /// <summary>
        /// Items start expanded, so re-expanding a parent shows nested parents open unless they
        /// were collapsed on their own.
        /// </summary>
        private bool expanded = true;

        /// <summary>
        /// An expand button is created only when hasChildren is true. HasChildren is derived from
        /// that button, so it cannot change after construction.
        /// </summary>
        public OutlineItem(int level, int index, bool hasChildren, string text, C1.Win.BeldaTor.C1LinkTargetBase target)
        {
            this.linkText = text;
            this.linkTarget = target;
            this.level = level;
            this.index = index;
            if (hasChildren)
            {
                this.expandButton = new OutlineExpandButton(this);
                this.AddChild(this.expandButton, DisplayMode.Compact);
            }
        }

        /// <summary>
        /// Both Dispose and ReleaseResources drop the text layout after the base work, so a layout
        /// created later by OutlineSelection is needed before the item can draw text again.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.ReleaseTextLayout();
        }

        internal override void ReleaseResources()
        {
            base.ReleaseResources();
            this.ReleaseTextLayout();
        }

        internal string LinkText
        {
            get
            {
                return this.linkText;
            }
        }

        internal int Level
        {
            get
            {
                return this.level;
            }
        }

        internal bool HasChildren
        {
            get
            {
                return this.expandButton != null;
            }
        }

        internal bool IsExpanded
        {
            get
            {
                return this.expanded;
            }
        }

        /// <summary>
        /// An item that is not visible never reports itself as selected, even when the outline's
        /// SelectedIndex equals its index.
        /// </summary>
        internal bool IsSelected
        {
            get
            {
                if (!this.IsVisible)
                {
                    return false;
                }
                OutlineSelection outline = this.Parent as OutlineSelection;
                return ((outline != null)
                            && (outline.SelectedIndex == this.index));
            }
            // Setting true on a visible item selects it through the outline. Setting false, or
            // setting anything on a hidden item, changes nothing.
            set
            {
                if (this.IsVisible)
                {
                    OutlineSelection outline = this.Parent as OutlineSelection;
                    if (value && (outline != null))
                    {
                        outline.SelectedIndex = this.index;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the direct children and recurses into children that are themselves expanded,
        /// restoring the previous open state below this item. For levels [0, 1, 2, 1, 0], expanding
        /// index 0 shows index 1, also shows index 2 if index 1 is expanded, shows index 3 and
        /// stops at index 4.
        /// </summary>
        internal void ExpandChildren(ElementCollection items)
        {
            this.expanded = true;
            int num = this.level + 1;
            for (int i = this.index + 1; i < items.Count; i++)
            {
                OutlineItem childItem = (OutlineItem)items[i];
                // Items deeper than the next level are passed over here; they become visible only
                // through the recursive call of their own expanded parent.
                if (childItem.Level == num)
                {
                    childItem.IsVisible = true;
                    if (childItem.HasChildren && childItem.IsExpanded)
                    {
                        childItem.ExpandChildren(items);
                    }
                    continue;
                }
                // The first item at this item's level or higher ends the subtree, so the scan
                // stops there.
                if (childItem.Level < num)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Like ExpandChildren, but it recurses into every child that has children whatever its
        /// expanded flag, so the whole subtree ends up visible and each nested parent is marked
        /// expanded.
        /// </summary>
        internal void ExpandDescendants(ElementCollection items)
        {
            this.expanded = true;
            int num = this.level + 1;
            for (int i = this.index + 1; i < items.Count; i++)
            {
                OutlineItem childItem = (OutlineItem)items[i];
                if (childItem.Level == num)
                {
                    childItem.IsVisible = true;
                    if (childItem.HasChildren)
                    {
                        childItem.ExpandDescendants(items);
                    }
                    continue;
                }
                if (childItem.Level < num)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Hides every following item until the level drops back, without changing the children's
        /// own expanded flags, so a later ExpandChildren restores the open state they had.
        /// </summary>
        internal void CollapseChildren(ElementCollection items)
        {
            this.expanded = false;
            int num = this.level + 1;
            for (int i = this.index + 1; i < items.Count; i++)
            {
                OutlineItem childItem = (OutlineItem)items[i];
                if (childItem.Level < num)
                {
                    break;
                }
                childItem.IsVisible = false;
            }
        }

        /// <summary>
        /// Hides the direct children and recurses into each child that has children, which marks
        /// every nested parent as collapsed; a later ExpandChildren then shows only one level.
        /// </summary>
        internal void CollapseDescendants(ElementCollection items)
        {
            this.expanded = false;
            int num = this.level + 1;
            for (int i = this.index + 1; i < items.Count; i++)
            {
                OutlineItem childItem = (OutlineItem)items[i];
                if (childItem.Level == num)
                {
                    childItem.IsVisible = false;
                    if (childItem.HasChildren)
                    {
                        childItem.CollapseDescendants(items);
                    }
                    continue;
                }
                if (childItem.Level < num)
                {
                    break;
                }
            }
        }

        internal void SetIndent(float value)
        {
            this.indent = value;
        }

        internal void SetTextLayout(C1.Util.DX.DirectWrite.TextLayout1 layout)
        {
            this.textLayout = layout;
        }

        /// <summary>
        /// The field is cleared before the layout is disposed, and an arrange pass is requested
        /// only when a layout was actually held.
        /// </summary>
        internal void ReleaseTextLayout()
        {
            TextLayout1 resource = this.textLayout;
            if (resource != null)
            {
                this.textLayout = null;
                resource.Dispose();
                this.InvalidateArrange();
            }
        }

        internal override bool CanFocus
        {
            get
            {
                return true;
            }
        }

        internal override bool IsPressable
        {
            get
            {
                return true;
            }
        }

        internal override bool CanHover
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A press focuses the item and selects it when it comes with a left or right button and a
        /// move action. A left click selects the item and then follows its link. The base handler
        /// always runs afterwards.
        /// </summary>
        internal override void HandlePointerInput(MouseInputEventArgs args)
        {
            InputAction eventType = args.Target;
            if (eventType != InputAction.Press)
            {
                if (eventType == InputAction.Click)
                {
                    if (args.LeftPressed)
                    {
                        this.IsSelected = true;
                        this.Activate();
                        args.Handled = true;
                    }
                }
            }
            else
            {
                this.Focus();
                if ((args.LeftPressed || args.RightPressed) && args.IsMoveAction)
                {
                    this.IsSelected = true;
                    args.Handled = true;
                }
            }
            base.HandlePointerInput(args);
        }

        /// <summary>
        /// Raises the pane's outline-clicked event with this item's target. The link is followed
        /// only when no handler set Cancel, and it is the LinkTarget read from the arguments after
        /// the event that gets followed.
        /// </summary>
        internal void Activate()
        {
            var scrollView = (C1FlexViewerPane)this.Host;
            var args = new OutlineClickedEventArgs(this.linkTarget);
            scrollView.OnOutlineClicked(args);
            if (!args.Cancel)
            {
                scrollView.FollowLinkTarget(args.LinkTarget);
            }
        }

        /// <summary>
        /// After the base arrange, this wraps the text to the available width and grows the height
        /// to fit it, but only on a horizontal measure, when the width is given and the height is
        /// zero.
        /// </summary>
        internal override void ArrangeContent(ref float width, ref float height, float scale)
        {
            bool horzMeasureOnly = height == 0f && width > 0;
            base.ArrangeContent(ref width, ref height, scale);
            C1FlexViewerPane pane = this.Host as C1FlexViewerPane;
            if (this.textLayout != null && pane != null)
            {
                // Reading direction is set on every arrange, so a change of IsRightToLeft takes
                // effect without rebuilding the layout.
                this.textLayout.SetReadingDirection(this.IsRightToLeft ? ReadingDirection.RightToLeft : ReadingDirection.LeftToRight);
                if (horzMeasureOnly)
                {
                    // The width left for the text is the width minus the button, plus back the
                    // button's 4 units of padding, converted to unscaled units and then reduced by
                    // the indent and the right padding. For example, width 200 at scale 1 with a
                    // 24-unit button, indent 10 and padding 6 gives 200 - 24 + 4 - 10 - 6 = 164.
                    float maxWidth = width;
                    if (this.expandButton != null)
                    {
                        maxWidth -= this.expandButton.ActualWidth;
                        maxWidth += scale * 4;
                    }
                    // The text is never wrapped narrower than 16 units, however small the
                    // available width is.
                    this.textLayout.SetMaxWidth(Math.Max(16f, maxWidth / scale - this.indent -
                        pane.OutlineRightPadding));
                    TextMetrics textMetrics = default(TextMetrics);
                    this.textLayout.GetMetrics(ref textMetrics);
                    // Height covers the wrapped text plus the vertical padding above and below it,
                    // scaled: text height 15 with padding 3 at scale 2 gives (6 + 15) * 2 = 42.
                    height = Math.Max(height, (pane.OutlineVerticalPadding * 2 +
                        textMetrics.Height) * scale);
                }
            }
        }

        /// <summary>
        /// Fills the background, draws the text at its indent and the connector line, then draws
        /// the expand button, all inside an axis-aligned clip. The clip is popped and the transform
        /// reset at the end.
        /// </summary>
        internal override void DrawContent(float offsetX, float offsetY, RectF clip)
        {
            RectF clipRect = this.LayoutRect;
            clipRect.Offset(offsetX, offsetY);
            clip.IntersectFast(ref clipRect);
            if (clip.HasSpace)
            {
                IGraphicsContext parent = this.Host;
                C1FlexViewerPane pane = (C1FlexViewerPane)parent;
                bool reversed = this.IsRightToLeft;
                RectF r = clipRect;
                Color foreColor = Color.Empty;
                Color backColor = Color.Empty;
                // Four color pairs come from the pane: hot and selected, hot, selected, or normal.
                // A color with zero alpha skips the matching fill or text step below.
                if (this.IsHot)
                {
                    if (this.IsSelected)
                    {
                        foreColor = pane.OutlineForeColorHotSelected;
                        backColor = pane.OutlineBackColorHotSelected;
                    }
                    else
                    {
                        foreColor = pane.OutlineForeColorHot;
                        backColor = pane.OutlineBackColorHot;
                    }
                }
                else
                {
                    if (this.IsSelected)
                    {
                        foreColor = pane.OutlineForeColorSelected;
                        backColor = pane.OutlineBackColorSelected;
                    }
                    else
                    {
                        foreColor = pane.OutlineForeColorNormal;
                        backColor = pane.OutlineBackColorNormal;
                    }
                }
                DeviceContext renderTarget = parent.DeviceContext;
                SolidColorBrush solidBrush = parent.DefaultBrush;
                // Clear only paints inside the pushed clip, so only this row's visible part
                // receives the background.
                renderTarget.PushAxisAlignedClip(clip, AntialiasMode.Aliased);
                if (backColor.A != 0)
                {
                    renderTarget.Clear(new ColorF(backColor));
                }
                // The text area gives up the button's width on its trailing side: the right edge
                // in left-to-right layout and the left edge in right-to-left layout.
                if (this.expandButton != null)
                {
                    if (!reversed)
                    {
                        clipRect.Right -= this.expandButton.ActualWidth;
                    }
                    else
                    {
                        clipRect.Left += this.expandButton.ActualWidth;
                    }
                }
                float scale = this.Scale;
                // From here on drawing is in unscaled units: the rectangle is divided by the scale
                // and the render target multiplies by it again.
                renderTarget.Transform = Matrix3x2.Scale(scale);
                clipRect.Scale(1f / scale);
                if (foreColor.A != 0)
                {
                    solidBrush.SetColor(new ColorF(foreColor));
                    float offset;
                    // Left-to-right text starts at the level's indent. Right-to-left text starts
                    // at the right padding, moved 4 units back when a button is present, matching
                    // the padding that ArrangeContent adds back for the button.
                    if (!reversed)
                    {
                        offset = this.indent;
                    }
                    else
                    {
                        offset = pane.OutlineRightPadding;
                        if (this.expandButton != null)
                        {
                            offset -= 4;
                        }
                    }
                    renderTarget.DrawTextLayout(
                            new Point2F(clipRect.Left + offset, clipRect.Top + pane.OutlineVerticalPadding),
                            this.textLayout, solidBrush, DrawTextOptions.None);
                    // The connector line color is drawn only for nested levels, and only inside
                    // the text branch, so a transparent text color also suppresses the line.
                    foreColor = pane.OutlineLineColor;
                    if (this.level > 0 && foreColor.A != 0)
                    {
                        if (!reversed)
                        {
                            // The line is a 1-unit wide vertical bar placed OutlineLineGap units
                            // before the text indent, mirrored from the right edge in
                            // right-to-left layout; it spans the full row height.
                            clipRect.Left += this.indent - pane.OutlineLineGap;
                            clipRect.Right = clipRect.Left + 1;
                        }
                        else
                        {
                            clipRect.Right -= this.indent - pane.OutlineLineGap;
                            clipRect.Left = clipRect.Right - 1;
                        }
                        solidBrush.SetColor(new ColorF(foreColor));
                        renderTarget.FillRectangle(clipRect, solidBrush);
                    }
                }
                if (this.expandButton != null)
                {
                    // The button receives the unscaled original rectangle's corner while the scale
                    // transform is still set; its own DrawContent divides its rectangle by the
                    // scale to match.
                    this.expandButton.DrawContent(r.Left, r.Top, clip);
                }
                renderTarget.Transform = Matrix3x2.Identity;
                renderTarget.PopAxisAlignedClip();
            }
        }
    }

/// <summary>
/// Panel that owns the outline items as its Links, tracks the selected index, handles keyboard
/// navigation, and builds the text layouts for all items on its first arrange with items.
/// </summary>
internal class OutlineSelection : ViewerPanelBase
    {
        private C1FlexViewerPane pane;
        /// <summary>
        /// True once the items hold text layouts. ReleaseItems clears it so the next arrange
        /// rebuilds every layout, and ApplyIndents does nothing while it is false.
        /// </summary>
        private bool layoutsReady;
        /// <summary>
        /// -1 means no selection.
        /// </summary>
        private int selectedIndex = -1;
        
        public OutlineSelection(C1FlexViewerPane owner)
        {
            this.pane = owner;
        }

        public override void Dispose()
        {
            this.layoutsReady = false;
            base.Dispose();
        }

        internal int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }
            // A value above the last index is clamped to it, so with an empty list any value
            // becomes -1. When the index changes, the new item is scrolled into view if it is
            // non-negative, any hover is cleared, and the panel is repainted.
            set
            {
                value = Math.Min(value, this.Links.Count - 1);
                if (this.selectedIndex != value)
                {
                    this.selectedIndex = value;
                    if (value >= 0)
                    {
                        this.pane.OutlineArea.ScrollIntoView(
                                this.Links[value],
                                0f, 15f, -1f, -1f);
                    }
                    if (this.pane.HoverTarget != null)
                    {
                        this.pane.HoverTarget.IsHovered = false;
                    }
                    base.Invalidate();
                }
            }
        }

        internal void ReleaseItems()
        {
            if (this.layoutsReady)
            {
                this.layoutsReady = false;
                ElementCollection items = this.Links;
                for (int i = 0; i < items.Count; i++)
                {
                    ((OutlineItem)items[i]).ReleaseTextLayout();
                }
                this.InvalidateArrange();
            }
        }

        /// <summary>
        /// Recomputes indents after the pane's indent settings change. Level 0 uses
        /// OutlineIndent_0, level 1 uses OutlineIndent_1, and deeper levels add one step per extra
        /// level: with OutlineIndent_1 20 and step 12, level 3 gets 2 * 12 + 20 = 44.
        /// </summary>
        internal void ApplyIndents()
        {
            if (this.layoutsReady)
            {
                ElementCollection items = this.Links;
                for (int i = 0; i < items.Count; i++)
                {
                    OutlineItem item = (OutlineItem)items[i];
                    switch (item.Level)
                    {
                        case 0:
                            item.SetIndent(this.pane.OutlineIndent_0);
                            continue;
                        case 1:
                            item.SetIndent(this.pane.OutlineIndent_1);
                            continue;
                    }
                    item.SetIndent((item.Level - 1) * this.pane.OutlineIndentStep + this.pane.OutlineIndent_1);
                }
                this.InvalidateArrange();
            }
        }

        internal override bool IsSelectable
        {
            get
            {
                return true;
            }
        }

        internal override bool CanFocus
        {
            get
            {
                return true;
            }
        }

        internal override bool IsPressable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Claims the navigation keys, Ctrl+E, and Ctrl+T (the last only when thumbnails can be
        /// shown) by marking them suppressed, so ExecuteCommand receives them here. Other keys are
        /// left unclaimed.
        /// </summary>
        internal override void QueryCommand(KeyStrokeEventArgs args)
        {
            switch (args.KeyWithModifiers)
            {
                case CommandId.Escape:
                case CommandId.Enter:
                case CommandId.Tab:
                case CommandId.PageUp:
                case CommandId.PageDown:
                case CommandId.End:
                case CommandId.Home:
                case CommandId.Left:
                case CommandId.Up:
                case CommandId.Right:
                case CommandId.Down:
                case CommandId.Left | CommandId.Shift:
                case CommandId.Right | CommandId.Shift:
                    args.Suppressed = true;
                    return;

                case CommandId.E | CommandId.Control:
                    args.Suppressed = true;
                    return;

                case CommandId.T | CommandId.Control:
                    if (this.pane.CanShowThumbnails)
                    {
                        args.Suppressed = true;
                    }
                    return;
            }
        }

        /// <summary>
        /// Carries out the keys claimed in QueryCommand. Each handled key marks the arguments
        /// suppressed. Tab and Escape hand focus to the active panel or hide the outline, and the
        /// arrow and page keys move the selection over visible items only.
        /// </summary>
        internal override void ExecuteCommand(KeyStrokeEventArgs args)
        {
            CommandId key = args.KeyWithModifiers;
            switch (key)
            {
                case CommandId.Tab:
                    this.pane.FocusActivePanel(false);
                    args.Suppressed = true;
                    return;

                case CommandId.Enter:
                    {
                        if (this.SelectedIndex >= 0)
                        {
                            OutlineItem node = (OutlineItem)this.Links[this.SelectedIndex];
                            if (node.IsVisible)
                            {
                                node.Activate();
                            }
                        }
                        args.Suppressed = true;
                        return;
                    }
                case CommandId.Escape:
                    this.pane.ShowOutlines = false;
                    args.Suppressed = true;
                    return;

                // Input-method codes and Space return without marking the arguments suppressed.
                case CommandId.ConvertCode:
                case CommandId.NonConvertCode:
                case CommandId.AcceptCode:
                case CommandId.ModeChangeRequest:
                case CommandId.Space:
                    return;

                // With no selection, or the first item selected, PageUp selects index 0.
                case CommandId.PageUp:
                    if (this.SelectedIndex <= 0)
                    {
                        this.SelectedIndex = 0;
                    }
                    else
                    {
                        int newId = this.SelectedIndex;
                        // Going back from the selected item, the first visible item whose bottom
                        // lies more than a page step above the selected item's top is chosen. For
                        // example, with top 1000 and step 300, that is the first earlier visible
                        // item with bottom below 700; when none qualifies, index 0 is used.
                        float fromY = this.Links[newId].OffsetY;
                        float step = this.pane.OutlineArea.VerticalPageStep;
                        --newId;
                        for (; newId >= 0; --newId)
                        {
                            ViewElement node2 = this.Links[newId];
                            if (node2.IsVisible
                                && (fromY - node2.Bottom) > step)
                            {
                                break;
                            }
                        }
                        if (newId < 0)
                        {
                            newId = 0;
                        }
                        this.SelectedIndex = newId;
                    }
                    args.Suppressed = true;
                    return;

                // PageDown mirrors PageUp: it picks the first later visible item whose top is more
                // than a page step below the selected item's bottom. With no selection it selects
                // index 0.
                case CommandId.PageDown:
                    if (this.SelectedIndex < 0)
                    {
                        this.SelectedIndex = 0;
                    }
                    else
                    {
                        int newId = this.SelectedIndex;
                        float fromY = this.Links[newId].Bottom;
                        float step = this.pane.OutlineArea.VerticalPageStep;
                        ++newId;
                        for (; newId < this.Links.Count; ++newId)
                        {
                            ViewElement node2 = this.Links[newId];
                            if (node2.IsVisible
                                && (node2.OffsetY - fromY) > step)
                            {
                                break;
                            }
                        }
                        // When no item is far enough down, the last visible item is chosen. The
                        // backward scan stops at index 0 without testing its visibility.
                        if (newId >= this.Links.Count)
                        {
                            newId = this.Links.Count - 1;
                            for (; newId > 0; --newId)
                            {
                                if (this.Links[newId].IsVisible)
                                {
                                    break;
                                }
                            }
                        }
                        if (newId < 0)
                        {
                            newId = 0;
                        }
                        this.SelectedIndex = newId;
                    }
                    args.Suppressed = true;
                    return;

                // End selects the last visible item, falling back to index 0; an empty list gives
                // -1, which the setter keeps as -1.
                case CommandId.End:
                    {
                        int newId = this.Links.Count - 1;
                        for (; newId > 0; --newId)
                        {
                            if (this.Links[newId].IsVisible)
                            {
                                break;
                            }
                        }
                        this.SelectedIndex = newId;
                        args.Suppressed = true;
                        return;
                    }
                case CommandId.Home:
                    this.SelectedIndex = 0;
                    args.Suppressed = true;
                    return;

                // Left and Right both toggle the selected item's direct children, whatever the
                // reading direction; an item without children is left as it is.
                case CommandId.Left:
                case CommandId.Right:
                    {
                        if (this.SelectedIndex >= 0)
                        {
                            OutlineItem node = (OutlineItem)this.Links[this.SelectedIndex];
                            if (node.HasChildren)
                            {
                                if (!node.IsExpanded)
                                {
                                    node.ExpandChildren(this.Links);
                                }
                                else
                                {
                                    node.CollapseChildren(this.Links);
                                }
                            }
                        }
                        args.Suppressed = true;
                        return;
                    }

                // Down moves to the next visible item. When none follows, it stays on the last
                // visible item; with no selection it selects index 0.
                case CommandId.Down:
                    if (this.SelectedIndex < 0)
                    {
                        this.SelectedIndex = 0;
                    }
                    else
                    {
                        int newId = this.SelectedIndex + 1;
                        for (; newId < this.Links.Count; ++newId)
                        {
                            if (this.Links[newId].IsVisible)
                            {
                                break;
                            }
                        }
                        if (newId >= this.Links.Count)
                        {
                            newId = this.Links.Count - 1;
                            for (; newId > 0; --newId)
                            {
                                if (this.Links[newId].IsVisible)
                                {
                                    break;
                                }
                            }
                        }
                        if (newId < 0)
                        {
                            newId = 0;
                        }
                        this.SelectedIndex = newId;
                    }
                    args.Suppressed = true;
                    return;

                // Up moves to the previous visible item. The scan stops at index 0 without testing
                // its visibility.
                case CommandId.Up:
                    {
                        if (this.SelectedIndex <= 0)
                        {
                            this.SelectedIndex = 0;
                        }
                        else
                        {
                            int newId = this.SelectedIndex - 1;
                            for (; newId > 0; --newId)
                            {
                                if (this.Links[newId].IsVisible)
                                {
                                    break;
                                }
                            }
                            this.SelectedIndex = newId;
                        }
                        args.Suppressed = true;
                        return;
                    }
                // Shift with Left or Right toggles the whole subtree of the selected item through
                // the descendant methods.
                case CommandId.Left | CommandId.Shift:
                case CommandId.Right | CommandId.Shift:
                    {
                        if (this.SelectedIndex >= 0)
                        {
                            OutlineItem node = (OutlineItem)this.Links[this.SelectedIndex];
                            if (node.HasChildren)
                            {
                                if (!node.IsExpanded)
                                {
                                    node.ExpandDescendants(this.Links);
                                }
                                else
                                {
                                    node.CollapseDescendants(this.Links);
                                }
                            }
                        }
                        args.Suppressed = true;
                        return;
                    }

                // Ctrl+T toggles thumbnails only for paginated content with pages, but whenever
                // thumbnails can be shown the key is marked handled even if nothing toggles.
                case CommandId.T | CommandId.Control:
                    if (!this.pane.CanShowThumbnails)
                    {
                        return;
                    }
                    if ((this.pane.HasPages) && (this.pane.Paginated))
                    {
                        this.pane.ShowThumbnails = !this.pane.ShowThumbnails;
                    }
                    args.Suppressed = true;
                    return;

                case CommandId.E | CommandId.Control:
                    this.pane.ShowOutlines = false;
                    args.Suppressed = true;
                    return;
            }
        }

        /// <summary>
        /// A press anywhere on the panel moves focus to it before the base handler routes the input
        /// further.
        /// </summary>
        internal override void HandlePointerInput(MouseInputEventArgs args)
        {
            if (args.Target == InputAction.Press)
            {
                this.Focus();
            }
            base.HandlePointerInput(args);
        }

        /// <summary>
        /// Builds every item's text layout on the first arrange with items, and again after
        /// ReleaseItems; later arranges go straight to the base.
        /// </summary>
        internal override void ArrangeContent(ref float width, ref float height, float scale)
        {
            ElementCollection items = this.Links;
            if ((!this.layoutsReady) && items.Count > 0)
            {
                Font font = this.pane.GetOutlineFont();
                string fontFamilyName = font.FontFamily.Name;
                // Points become device-independent pixels at 96 per inch: a 9 pt font gives 9 * 96
                // / 72 = 12.
                float fontSizeInPixels = font.SizeInPoints * 96f / 72f;
                C1.Util.DX.DirectWrite.Factory1 factory = ((IGraphicsContext)this.pane).TextFactory;
                string uiLocale = System.Globalization.CultureInfo.CurrentUICulture.Name;
                // Level 0 uses bold, level 1 semibold and deeper levels normal weight, all in the
                // same family and size, with the current UI culture as locale.
                C1.Util.DX.DirectWrite.TextFormat headTextFormat = factory.CreateTextFormat(
                        fontFamilyName, null, C1.Util.DX.DirectWrite.FontWeight.Bold,
                        C1.Util.DX.DirectWrite.FontStyle.Normal, C1.Util.DX.DirectWrite.FontStretch.Normal,
                        fontSizeInPixels, uiLocale);
                C1.Util.DX.DirectWrite.TextFormat boldTextFormat = factory.CreateTextFormat(
                        fontFamilyName, null, C1.Util.DX.DirectWrite.FontWeight.SemiBold,
                        C1.Util.DX.DirectWrite.FontStyle.Normal, C1.Util.DX.DirectWrite.FontStretch.Normal,
                        fontSizeInPixels, uiLocale);
                C1.Util.DX.DirectWrite.TextFormat textTextFormat = factory.CreateTextFormat(
                        fontFamilyName, null, C1.Util.DX.DirectWrite.FontWeight.Normal,
                        C1.Util.DX.DirectWrite.FontStyle.Normal, C1.Util.DX.DirectWrite.FontStretch.Normal,
                        fontSizeInPixels, uiLocale);
                for (int i = 0; i < items.Count; i++)
                {
                    OutlineItem item = (OutlineItem)items[i];
                    C1.Util.DX.DirectWrite.TextFormat textFormat;
                    switch (item.Level)
                    {
                        case 0:
                            textFormat = headTextFormat;
                            item.SetIndent(this.pane.OutlineIndent_0);
                            break;
                        case 1:
                            textFormat = boldTextFormat;
                            item.SetIndent(this.pane.OutlineIndent_1);
                            break;
                        default:
                            textFormat = textTextFormat;
                            item.SetIndent((item.Level - 1) * this.pane.OutlineIndentStep + this.pane.OutlineIndent_1);
                            break;
                    }
                    // Each layout starts with unlimited width and height;
                    // OutlineItem.ArrangeContent sets the wrapping width later.
                    item.SetTextLayout(C1.Util.DX.DirectWrite.TextLayout1.Create(factory, item.LinkText,
                            textFormat, float.PositiveInfinity, float.PositiveInfinity));
                }
                // The three formats are used only to create the layouts, so they are disposed once
                // every layout exists.
                headTextFormat.Dispose();
                boldTextFormat.Dispose();
                textTextFormat.Dispose();
                // Set only after every item has a layout, so the rebuild runs once until the next
                // ReleaseItems.
                this.layoutsReady = true;
            }
            base.ArrangeContent(ref width, ref height, scale);
        }
    }

/// <summary>
/// Element that lays out the given page and hosts a PageRenderer for it as its only child,
/// stretched horizontally.
/// </summary>
internal class OutlinePaneInitializer : ElementBase
    {
        public OutlinePaneInitializer(PageView page)
        {
            this.HorizontalAlignment = DisplayMode.Wide;
            this.VerticalAlignment = DisplayMode.Normal;
            PageRenderer manager = new PageRenderer(page);
            // The page's layout is applied after the renderer is created and before the renderer
            // is attached as the child.
            page.ApplyLayout();
            this.Child = manager;
        }
    }
