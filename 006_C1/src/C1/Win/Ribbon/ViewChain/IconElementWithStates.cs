using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The visual state an icon set of an <see cref="IconElementWithStates"/> is shown in.
    /// </summary>
    internal enum IconVisualState
    {
        Normal,
    }

    /// <summary>
    /// The image of a ribbon element (a tab, the application button, a gallery item): the icon
    /// of the set given for its state that best fits the element's icon size, drawn in the
    /// element's text colour where the icon is shown as monochrome.
    /// </summary>
    public class IconElementWithStates : Element
    {
        private readonly Dictionary<IconVisualState, IconSet> _sets = new Dictionary<IconVisualState, IconSet>();
        private Size _iconSize;

        /// <summary>Makes the image of an item; its icons are picked for a small image until a size is set.</summary>
        internal IconElementWithStates(IRibbonItem item)
        {
            int small = item.LogicalToDeviceUnits(16);
            _iconSize = new Size(small, small);
        }

        /// <summary>Gets or sets whether the icon is stretched to the element (else drawn at its own size).</summary>
        internal bool AllowImageScaling { get; set; }

        /// <summary>Gets or sets when the icon is drawn in the text colour only.</summary>
        internal ShowAsMonochrome ShowAsMonochrome { get; set; }

        /// <summary>Gets whether no icon is given, so nothing is drawn.</summary>
        internal bool IsDefaultImage
        {
            get { return CurrentIcon == null; }
        }

        private C1Icon CurrentIcon
        {
            get
            {
                IconSet icons;
                return _sets.TryGetValue(IconVisualState.Normal, out icons) && icons != null && icons.Count > 0
                    ? icons.GetNextAvailableIcon(_iconSize) : null;
            }
        }

        /// <summary>Gives the icons shown in a state.</summary>
        internal void SetIconSet(IconVisualState state, IconSet icons)
        {
            _sets[state] = icons;
            SetDirty();
        }

        /// <summary>Sets the size the icon is picked for and the element's size.</summary>
        internal void SetIconSize(Size size)
        {
            _iconSize = size;
            Size = size;
        }

        /// <summary>
        /// The size of the icon of a state's set that fits the given size, but no larger than it
        /// (the given size where the state has no icons).
        /// </summary>
        internal Size GetSmallerSize(IconVisualState state, Size size)
        {
            IconSet icons;
            if (!_sets.TryGetValue(state, out icons) || icons == null || icons.Count == 0)
            {
                return size;
            }
            Size s = icons.GetNextAvailableIcon(size).Size;
            return new Size(Math.Min(s.Width, size.Width), Math.Min(s.Height, size.Height));
        }

        /// <summary>The icon drawn into a new bitmap (null where there is none).</summary>
        internal Image GetImage()
        {
            C1Icon icon = Prepared(CurrentIcon);
            return icon != null ? icon.GetImage(RenderStyle.ForeColor) : null;
        }

        private C1Icon Prepared(C1Icon icon)
        {
            if (icon == null || icon.ShowAsMonochrome == ShowAsMonochrome)
            {
                return icon;
            }
            C1Icon copy = (C1Icon)icon.Clone();
            copy.ShowAsMonochrome = ShowAsMonochrome;
            return copy;
        }

        public override void RenderContent(Graphics g, Rectangle bounds)
        {
            C1Icon icon = Prepared(CurrentIcon);
            if (icon == null)
            {
                return;
            }
            Rectangle r = bounds;
            if (!AllowImageScaling)
            {
                Size s = icon.Size;
                r = new Rectangle(bounds.X + (bounds.Width - s.Width) / 2, bounds.Y + (bounds.Height - s.Height) / 2, s.Width, s.Height);
            }
            icon.Render(g, r, RenderStyle.ForeColor);
        }
    }
}
