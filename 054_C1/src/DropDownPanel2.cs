/*
 * Builds a drop-down panel from an AutoScrollStackPanel that scrolls a column of content, plus a
 * ResizeGripPanel2 row holding a resize handle. Content is added through ContentChildren and
 * reaches the stack through the column panel. Either ApplyStyles overload picks styles for every
 * part from one of two style sources, and UpdateStyle fills dynamic styles by name. IsGripOnTop
 * swaps the order of the stack and grip, then restyles so the grip gets the matching top or bottom
 * style.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

/// <summary>
/// Drop-down panel that shows its content in a scrolling stack, with an optional resize grip.
/// </summary>
internal class DropDownPanel2 : DropDownElementBase
{
	/// <summary>
	/// Scroll stack whose ContentElement is cl, so every content element lives in cl rather than
	/// directly in this panel.
	/// </summary>
	AutoScrollStackPanel slider;
	/// <summary>
	/// Sole child of the previous button; its style carries the up-arrow image.
	/// </summary>
	RowPanel new_but_visible;
	RowPanel new_but_visible_next;
	ColumnPanel cl;
	ResizeGripPanel2 new_header;
	RowPanel new_grip;
	/// <summary>
	/// Lower bound that ResizeGripPanel2 clamps the host view height to while dragging.
	/// </summary>
	int minHeight;
	int maxHeight;
	/// <summary>
	/// Backing field for IsGripOnTop; false means the grip sits below the stack.
	/// </summary>
	bool broken;

	internal DropDownPanel2(MenuItemElement owner)
		: base(owner)
	{
		slider = new AutoScrollStackPanel(owner);
		slider.ForceScrollButtons = false;
		slider.ScrollStep = 5;
		slider.ScrollDelay = 200;
		slider.ScrollInterval = 50;
		slider.ScrollDelayHover = 200;
		cl = new C1.Framework.ColumnPanel();
		new_header = new ResizeGripPanel2(this);
		new_grip = new RowPanel();
		new_but_visible = new RowPanel();
		new_but_visible_next = new RowPanel();

		// Arrow glyph rows for the scroll buttons.
		slider.ButtonPrevious.Children.Clear();
		// Each button's default children are cleared first so this glyph row is the only thing
		// drawn inside it.
		slider.ButtonPrevious.Children.Add(new_but_visible);
		slider.ButtonNext.Children.Clear();
		slider.ButtonNext.Children.Add(new_but_visible_next);

		// Init the stack properly.
		this.Children.Add(slider);
		slider.ContentElement = cl;
		// Adding the stack before the header matches broken starting as false, the grip-below
		// order IsGripOnTop rebuilds.
		this.Children.Add(new_header);
		new_header.Children.Add(new_grip);
	}

	internal MenuItemElement Host
	{
		get
		{
			// Cast throws if the owner control is not a MenuItemElement.
			return (MenuItemElement)base.OwnerControl;
		}
	}

	// Children of the content panel.
	internal ElementList ContentChildren
	{
		get
		{
			return this.cl.Children;
		}
	}

	internal int MinHeight
	{
		get
		{
			return minHeight;
		}
		set
		{
			minHeight = value;
		}
	}

	internal int MaxHeight
	{
		get
		{
			return maxHeight;
		}
		set
		{
			maxHeight = value;
		}
	}

	internal AutoScrollStackPanel ScrollStack
	{
		get
		{
			return slider;
		}
	}

	internal ScrollablePanel ScrollPanel
	{
		get
		{
			return slider.ScrollablePanel;
		}
	}

	internal ColumnPanel ContentPanel
	{
		get
		{
			return cl;
		}
	}

	internal ResizeGripPanel2 GripPanel
	{
		get
		{
			return new_header;
		}
	}

	// Places the grip panel above the scroll stack when set.
	internal bool IsGripOnTop { get {return broken;} set {
		// Unchanged values skip the rebuild; otherwise both children are removed and re-added in
		// the new order.
		if(broken != value) {
			this.Children.Clear();
			broken = value;
			if(value) {
				this.Children.Add(new_header);
				this.Children.Add(slider);
			} else {
				this.Children.Add(slider);
				this.Children.Add(new_header);
			}
			
			// Restyle is needed because the grip's panel style depends on IsGripOnTop.
			ApplyCurrentStyle();
		}
	} }

	internal override ElementList GetElements()
	{
		// Only content elements are exposed, not the stack, buttons or grip.
		return ContentChildren;
	}

	// Style (and therefore possibly recreate) everything.
	protected override bool UpdateStyle(DynamicStyle style, Element elem)
	{
		// Assumes the style's owner is an InputPanelStyles; any other owner makes the cast throw.
		InputStyle s = ((InputPanelStyles)style.Owner).InputStyle;
		StyleColorSet cs = s.ColorSet;
		// Names not listed return false, leaving that style untouched here.
		switch(style.Name) {
			case "StackScrollButton":
				style.Border = new Thickness(1,1,1,1);
				// Hot buttons get a hot border and background provider; non-hot buttons only
				// change the border.
				if(elem.IsHot) {
					style.BorderBrush		= cs.GetBrush(StyleColor.ButtonBoxHotBorder);
					style.BackBrushProvider	= s.BrushSet.GetBrushProvider(StyleBrush.ButtonHot);
				} else {
					style.BorderBrush		= cs.GetBrush(StyleColor.ButtonBoxBorder);
				}
				return true;
			case "StackScrollArrowVPrev":
				// The arrow colour follows the hot state of its own button: ButtonText when hot,
				// MenuText otherwise.
				style.BackImage =		s.GlyphSet.GetColored(StyleGlyph.SmallArrowUp,			(slider.ButtonPrevious.IsHot)?cs[StyleColor.ButtonText]:cs[StyleColor.MenuText],	false);
				return true;
			case "StackScrollArrowVNext":
				style.BackImage =		s.GlyphSet.GetColored(StyleGlyph.SmallArrowDown,		(slider.ButtonNext.IsHot)?cs[StyleColor.ButtonText]:cs[StyleColor.MenuText],		false);
				return true;
			case "ComboGripHandle":
				// Gripper glyph is mirrored when the style is right-to-left.
				style.BackImage =		s.GlyphSet.GetColored(StyleGlyph.PopupResizeGripper,	s.ColorSet[StyleColor.MenuResizeGripper],								style.RightToLeft);
				return true;
			case "MainPanel":
				style.Border =			1;
				style.BorderBrush =		cs.GetBrush(StyleColor.DropDownBorder);
				return true;
		}
		return false;
	}

	// Style (and therefore possibly recreate) everything.
	internal override void ApplyStyles(InputPanelStyles style)
	{
		InputStyle ss = style.InputStyle;
				
		// Outside drop-down mode the plain panel style is used and rounded corners are turned off.
		if(!IsDropDownMode) {
			this.Style = style[XDropDownStyles.Panel];
			OwnerControl.Popup.RoundedCorners = (Corners)0;
		} else {
			this.Style = style[XDropDownStyles.MainPanel];
			OwnerControl.Popup.RoundedCorners = (Corners)style.InputStyle.ConstSet[StyleConst.DropDownCorners];
		}

		slider.Style = style[XMenuStyles.ScrollableStack];
		cl.Style = style[XDropDownStyles.Panel];

		// Style all of our children
		foreach(Element e in ContentChildren) {
			XInputElement xse = e as XInputElement;
			if(xse != null) {
				xse.ApplyStyles(style);
			}
		}

		// Adjust other elements
		Style ScrollButtonStyle = style[XMenuStyles.StackScrollButton];
		slider.ButtonPrevious.Style =		ScrollButtonStyle;
		slider.ButtonNext.Style =			ScrollButtonStyle;
		// Button size comes from a style constant scaled by the current zoom.
		slider.ButtonSize =					style.ApplyZoom(ss.ConstSet[StyleConst.StackScrollButtonHeight]);
		new_but_visible.Style =				style[XMenuStyles.StackScrollArrowVPrev];
		// Row size is the glyph size scaled, then inflated by the row style's own spacing.
		new_but_visible.Size  =				new_but_visible.Style.Inflate(style.ScaleSize(ss.GlyphSet.GetSize(StyleGlyph.SmallArrowUp)));
		new_but_visible_next.Style =		style[XMenuStyles.StackScrollArrowVNext];
		new_but_visible_next.Size  =		new_but_visible_next.Style.Inflate(style.ScaleSize(ss.GlyphSet.GetSize(StyleGlyph.SmallArrowDown)));

		// Resize the thing stuff
		if(!OwnerControl.IsReadOnly) {
			new_header.Visible = false;
		} else {
			// Manage repositioning of grip header stuffs
			new_header.Style = this.IsGripOnTop ? style[XDropDownStyles.ComboGripTopPanel] : style[XDropDownStyles.ComboGripPanel];
			new_header.Height = style.ApplyZoom(ss.ConstSet[StyleConst.GripPanelHeight]);
			new_grip.Style = style[XDropDownStyles.ComboGripHandle];
			new_grip.Size = style.ScaleSize(ss.GlyphSet.GetSize(StyleGlyph.PopupResizeGripper));

			new_header.Visible = true;
		}
	}

	internal override void ApplyStyles(StyleHost.StyleSet s)
	{
		// Select panel style and take the font from the parent control.
		Style = s[MenuStyles.Pane].Clone();
		C1.Win.BrataRel.BrataRel _parent = s.Panel;
		if(_parent != null) {
			Style.Font = _parent.Font;
		}
		
		slider.Style = s[MenuStyles.ScrollableStackV];
		cl.Style = s[MenuStyles.Pane];

		// Style all of our children
		foreach(Element e in ContentChildren) {
			XInputElement xse = e as XInputElement;
			if(xse != null) {
				xse.ApplyStyles(s);
			}
		}

		// Adjust other elements
		Style ScrollButtonStyle = s[MenuStyles.StackScrollButton];
		slider.ButtonPrevious.Style =		ScrollButtonStyle;
		slider.ButtonNext.Style =			ScrollButtonStyle;
		// This overload uses a fixed 12, scaled, instead of a style constant.
		slider.ButtonSize =					s.ScaleValue(12);
		Style CorrectStyle =				s[MenuStyles.StackScrollArrowVPrev];
		new_but_visible.Style =				CorrectStyle;
		// Size is taken from the style's back image, so that style must carry one.
		new_but_visible.Size  =				CorrectStyle.Inflate(s.ScaleSize(CorrectStyle.BackImage.Size));
		CorrectStyle =						s[MenuStyles.StackScrollArrowVNext];
		new_but_visible_next.Style =		CorrectStyle;
		new_but_visible_next.Size =			CorrectStyle.Inflate(s.ScaleSize(CorrectStyle.BackImage.Size));

		// Resize the thing stuff
		if(!OwnerControl.IsReadOnly) {
			new_header.Visible = false;
		} else {
			// Manage repositioning of grip header stuffs
			new_header.Style = this.IsGripOnTop ? s[MenuStyles.MenuGripTopPanel] : s[MenuStyles.MenuGripPanel];
			// Grip height follows the scaled height of the grip panel's back image.
			new_header.Height = s.ScaleValue(new_header.Style.BackImage.Height);
			new_grip.Style = s[MenuStyles.MenuGripHandle];
			new_grip.Size = s.ScaleSize(new_grip.Style.BackImage.Size);
	
			new_header.Visible = true;
		}
	}
}
