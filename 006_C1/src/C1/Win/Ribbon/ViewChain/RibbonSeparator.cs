using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>A line between items of a group, a toolbar or a menu.</summary>
    public class RibbonSeparator : RibbonItem
    {
        internal override Element CreateElement()
        {
            return new RibbonSeparator2(this);
        }
    }

    /// <summary>The element of a <see cref="RibbonSeparator"/>: a line one logical pixel thick.</summary>
    internal class RibbonSeparator2 : XRibbonElement
    {
        internal RibbonSeparator2(IRibbonItem item)
            : base(item)
        {
            HitTestable = false;
        }

        internal override void ApplyStyle2(XStyleSet styleSet)
        {
            Style = styleSet[XGroupStyles.GroupSeparator];
            Width = RibbonItem.LogicalToDeviceUnits(1);
            base.ApplyStyle2(styleSet);
        }
    }
}
