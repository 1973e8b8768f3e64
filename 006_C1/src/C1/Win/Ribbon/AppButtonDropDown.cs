/*
 * A ribbon application button that drops down a pane and, when its item is a C1BackstageView,
 * opens that view instead of a plain menu. Initialize builds one panel holding an icon, a label
 * and an arrow, all hidden until style or text updates make them visible. ApplyStyle2 sets height,
 * styles, label width and icon colors, then OnLayoutInvalidated resets the icon to 16 logical
 * units. UpdateStyle picks brushes and colors per state, with disabled first, then dropped down,
 * then hot, then normal. Opening runs through OnPostLayout, and ReopenIfRecentlyClicked can repeat
 * it.
 */
using System;
using System.Collections.Generic;
using C1.Framework;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
	internal class AppButtonDropDown : XRibbonDropDownBase
	{
		internal AppButtonDropDown(IRibbonItem ribbonElement)
			: base(ribbonElement)
		{
		}

		/// <summary>
		/// The icon, label and arrow share one panel in that order, and each starts hidden.
		/// UpdateContentVisibility, the Text setter and the icon-style methods show them later.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			_image = new IconElementWithStates(RibbonItem);
			_butLabelPanel.Children.Add(_image);
			_image.Visible = false;
			_label = new LabelElement(null);
			_butLabelPanel.Children.Add(_label);
			_label.Visible = false;
			_arrowImage = new ImageElement();
			_butLabelPanel.Children.Add(_arrowImage);
			_arrowImage.Visible = false;

			Children.Add(_butLabelPanel);
		}

		internal override void Dispose()
		{
			base.Dispose();
		}

		#region Properties
		public override bool IsDraggable
		{
			get
			{
				return false;
			}
		}

		public override bool SupportsImageProperty()
		{
			return true;
		}

		internal override bool IsGalleryElement()
		{
			return true;
		}

		/// <summary>
		/// Centers the drop-down horizontally on the button and drops its top into the lower part
		/// of the button. For example, bounds X=10, Width=100, Height=40, Y=0 and a 60-wide pane
		/// give x = 40/2 + 10 = 30. Classic view gives y = 40*3/4 + 0 + 1 = 31. Simplified view
		/// gives y = 80/3 = 26 minus one logical unit in device pixels.
		/// </summary>
		internal override Point ComputeDropDownLocation(Size size, Rectangle bounds)
		{
			int x;
			int y;
			x = ((bounds.Width - size.Width) / 2) + bounds.X;

			RibbonLayout layout = ActiveContextMenuHost;
			if (layout == null || !layout.IsSimplifiedView)
				y = ((bounds.Height) * 3 / 4) + (bounds.Y) + 1;
			else
				y = ((bounds.Height) * 2 / 3) + (bounds.Y) - ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(1);

			return new Point(x, y);
		}

		/// <summary>
		/// Key tips cover the visible buttons of the pane's Items list first, then its ExtraItems
		/// list. DropDownPane must already exist, because both lists come from it.
		/// </summary>
		internal override void CollectExtraItems(List<IKeyTipItem> items)
		{
			RibbonUtil.CollectVisibleButtons(items, DropDownPane.GetItemList(ItemListType.Items));
			RibbonUtil.CollectVisibleButtons(items, DropDownPane.GetItemList(ItemListType.ExtraItems));
		}

		#endregion

		#region IElementForAccessibility Members

		protected override AccessibleRole AccRole
		{
			get
			{
				return AccessibleRole.ButtonDropDownGrid;
			}
		}

		protected override string AccName
		{
			get
			{
				// An empty caption falls back to a fixed accessible name. Otherwise accelerator
				// markers are stripped from the caption.
				return string.IsNullOrEmpty(Text) ? "Application Button" : UiHelpers.RemoveAccelerators(Text);
			}
		}

		protected override string AccDefaultAction
		{
			get
			{
				return "Press";
			}
		}

		#endregion

		internal AppButtonPane DropDownPane
		{
			get
			{
				return _dropDownPane;
			}
			private set
			{
				_dropDownPane = value;
			}
		}

		/// <summary>
		/// This shows the arrow, but ApplyStyle2 hides it again. The order of these two calls
		/// decides whether the arrow is shown.
		/// </summary>
		internal void UpdateContentVisibility()
		{
			_label.Visible = _label.Text.Length > 0;
			_arrowImage.Visible = true;
			OnLayoutInvalidated();
		}

		internal bool HasCustomIcon
		{
			get
			{
				return !_image.IsDefaultImage;
			}
		}

		protected void UpdateIconVisibility()
		{
			_image.Visible = HasCustomIcon;
		}

		internal string Text
		{
			get
			{
				return _label.Text;
			}
			set
			{
				// Null is stored as an empty string, so the Length checks below and in
				// UpdateContentVisibility always have a value. An unchanged value skips the
				// remeasure.
				if (value == null)
					value = string.Empty;
				if (Text != value)
				{
					_label.Text = value;
					_label.Visible = value.Length > 0;
					UpdateLabelWidth();
				}
			}
		}

		/// <summary>
		/// Reads and writes the pane directly, so CreateDropDownPane must have run first.
		/// </summary>
		internal int ScrollOffset
		{
			get
			{
				return DropDownPane.ScrollOffset;
			}
			set
			{
				DropDownPane.ScrollOffset = value;
			}
		}

		internal void ReopenIfRecentlyClicked()
		{
			// DateTime ticks are 100 ns, so 10000 ticks equal one millisecond, the unit of
			// DoubleClickTime. With a 500 ms setting, the view reopens if fewer than 5,000,000
			// ticks have passed since DropDownTick.
			if (DateTime.UtcNow.Ticks - DropDownTick < 10000L * SystemInformation.DoubleClickTime)
				OnPostLayout();
		}

		internal override Image GetDefaultImage()
		{
			return _image.GetImage();
		}

		internal override string GetFallbackText()
		{
			return Text;
		}

		/// <summary>
		/// The pane is stored here so that DropDownPane, ScrollOffset, RefreshDropDown and
		/// CollectExtraItems reach the same instance.
		/// </summary>
		internal override XRibbonDropDownPane CreateDropDownPane()
		{
			DropDownPane = new AppButtonPane(this);
			return DropDownPane;
		}

		internal override ContainerStateData CreateDropDownHost()
		{
			return new AppButtonAccessible(this);
		}

		internal override void OnPostLayout()
		{
			base.OnPostLayout();
			// After the base post-layout step, the backstage view is opened when the ribbon item
			// is one.
			ShowBackstage();
		}

		/// <summary>
		/// Handles three style names and returns false for any other. The hot state also adds a
		/// border whose only nonzero side is the fourth argument, sized by the TabLineHeight
		/// constant.
		/// </summary>
		protected override bool UpdateStyle(DynamicStyle style, Element element)
		{
			RibbonStyle ribbonStyle = ((XStyleSet)style.Owner).RibbonStyle;
			StyleColorSet clrs = ribbonStyle.ColorSet;

			switch (style.Name)
			{
				case "AppButton":
					if (!IsEnabled)
						style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.AppButtonDisabled);
					else if (IsDroppedDown)
						style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.AppButtonPressed);
					else if (IsHot)
					{
						style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.AppButtonHot);
						style.Border = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(0, 0, 0, ribbonStyle.ConstSet[StyleConst.TabLineHeight]);
						style.BorderBrush = clrs.GetBrush(StyleColor.TabCaptionHotBorder);
					}
					else
						style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.AppButton);
					return true;

				case "AppButtonText":
					if (!IsEnabled)
						style.ForeColor = clrs[StyleColor.AppButtonDisabledText];
					else if (IsDroppedDown)
						style.ForeColor = clrs[StyleColor.AppButtonPressedText];
					else if (IsHot)
						style.ForeColor = clrs[StyleColor.AppButtonHotText];
					else
						style.ForeColor = clrs[StyleColor.AppButtonText];
					return true;

				case "AppButtonImage":
					style.ForeColor = clrs[StyleColor.AppButtonText];
					return true;
			}
			return false;
		}

		/// <summary>
		/// Every layout invalidation puts the icon back to 16 logical units, which undoes an
		/// earlier UseLargeIcon.
		/// </summary>
		internal override void OnLayoutInvalidated()
		{
			int d = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(16);
			_image.SetIconSize(new Size(d, d));
			UpdateIconVisibility();
		}

		internal virtual void ResetIconSize()
		{
		}

		internal virtual void UseLargeIcon()
		{
			int d = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(32);
			_image.SetIconSize(new Size(d, d));
			UpdateIconVisibility();
		}

		/// <summary>
		/// ForeColor starts as Transparent and is replaced only when the palette color has nonzero
		/// alpha, so a fully transparent palette color leaves it Transparent. The icon set and its
		/// visibility change only when GetIconSet returns a set.
		/// </summary>
		protected void ApplyIconStyle(RibbonStyle ribbonStyle,
			StyleImagePalette imageColorPalettePart = StyleImagePalette.RibbonItem)
		{
			Color clr = Color.Transparent;
			_image.Style.ForeColor = clr;

			if (ribbonStyle != null)
				clr = ribbonStyle.GetColor(imageColorPalettePart);

			if (clr.A != 0)
			{
				_image.Style.ForeColor = clr;
			}
			_image.ShowAsMonochrome = C1.Framework.ShowAsMonochrome.Always;
			IconSet icons = GetIconSet();
			if (icons != null)
			{
				_image.SetIconSet(IconVisualState.Normal, icons);
				UpdateIconVisibility();
			}
			_image.AllowImageScaling = IsNotFocusable;
		}

		private void UpdateLabelWidth()
		{
			// Skipped until the item belongs to a ribbon control; that control is assumed to be a
			// MellaRa.
			if (RibbonItem.RibbonControl != null)
			{
				// The label gets the wider of the normal and hot text measurements, inflated by
				// that style's padding, so the width stays the same when the button turns hot.
				XStyleSet styleSet = ((MellaRa)RibbonItem.RibbonControl).LayoutRoot.RibbonStyleSet;
				Style textStyle = styleSet[XAppMenuStyles.AppButtonText];
				Size size = TextRenderer.MeasureText(Text, textStyle.Font);
				Style hotStyle = styleSet[XAppMenuStyles.AppButtonHotText];
				Size hotSize = TextRenderer.MeasureText(Text, hotStyle.Font);
				if (hotSize.Width > size.Width)
				{
					textStyle = hotStyle;
					size = hotSize;
				}
				size = textStyle.Inflate(size);
				_label.Width = size.Width;
			}
		}

		internal override void ApplyStyle2(XStyleSet styleSet)
		{
			RibbonStyle ribbonStyle = styleSet.RibbonStyle;
			ApplyIconStyle(ribbonStyle, StyleImagePalette.RibbonItem);
			MellaRa ribbon = (MellaRa)RibbonItem.RibbonControl;
			// The height constant switches to the compact one when the ribbon hides its tab header
			// row, and is then scaled to device units.
			Height = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(ribbonStyle.ConstSet[ribbon.HideTabHeaderRow ? StyleConst.AppButtonCompactHeight : StyleConst.AppButtonHeight]);
			Style = styleSet[XCommonStyles.SpreadContents];
			_image.Style = styleSet[XAppMenuStyles.AppButtonImage];
			_label.Height = -1;
			_label.Style = styleSet[XAppMenuStyles.AppButtonText];
			UpdateLabelWidth();
			_arrowImage.Visible = false;
			_butLabelPanel.Style = styleSet[XAppMenuStyles.AppButton];
			_butLabelPanel.Height = -1;
			_butLabelPanel.Width = -1;
			// The pane is restyled only while it is open.
			if (IsDroppedDown)
			{
				DropDownPane.BackColor = UiHelpers.EnsureOpaque(ribbonStyle.ColorSet[StyleColor.DropDownBackground]);
				DropDownPane?.ApplyStyleSet(styleSet);
			}
			OnLayoutInvalidated();
		}

		protected override void OnStateChanged(Element.ElementFlags flags)
		{
			base.OnStateChanged(flags);
			// The XOR is true when the element's current Disabled flag differs from whether the
			// incoming flags include Disabled. Only then is the owning ribbon control asked to
			// update.
			if (RibbonItem != null && (GetFlags(Element.ElementFlags.Disabled) ^ ((flags & Element.ElementFlags.Disabled) == Element.ElementFlags.Disabled)))
			{
				IRibbonControl ribbonControl = RibbonItem.RibbonControl;
				if (ribbonControl != null)
					ribbonControl.Update(true, true);
			}
		}

		internal virtual void ShowBackstage()
		{
			C1BackstageView backstageView = RibbonItem as C1BackstageView;
			if (backstageView != null)
				backstageView.Open();
		}

		internal void RefreshDropDown()
		{
			if (IsDroppedDown)
				DropDownPane?.RefreshPane();
		}

		#region Fields

		private IconElementWithStates _image;
		private LabelElement _label;
		private ImageElement _arrowImage;
		private AppButtonPane _dropDownPane;

		#endregion
	}
}
