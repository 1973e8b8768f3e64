/*
 * Drop-down content holding a single calendar panel: GetElements returns an empty list, so the
 * base class's per-element release and styling loops do nothing, and both ApplyStyles overloads
 * pass styling to the calendar instead.
 */
using C1.Framework;
using C1.Win.BrataRel;

internal class DropDownContentPanel : DropDownElementBase
{
    private CalendarPanel calendar;

    internal DropDownContentPanel(CalendarOwner owner)
        : base(owner)
    {
        this.calendar = new CalendarPanel(owner);
        this.Children.Add(this.calendar);
    }

    internal CalendarPanel Content
    {
        get
        {
            return this.calendar;
        }
    }

    internal override ElementList GetElements()
    {
        return InputUtil.EmptyElementList;
    }

    internal override void ApplyStyles(InputPanelStyles styles)
    {
        // The calendar is styled first, then the popup's rounded corners are taken from the input
        // style's DropDownCorners constant.
        this.calendar.ApplyStyle(styles);
        this.OwnerControl.Popup.RoundedCorners = (Corners)styles.InputStyle.ConstSet[StyleConst.DropDownCorners];
    }

    internal override void ApplyStyles(StyleHost.StyleSet styleSet)
    {
        this.calendar.ApplyCoreStyle(styleSet);
    }
}
