/*
 * Hosts the scrollable input panel of a BrataRel: it draws the panel background, border and back
 * image, the two scroll bars with their arrow glyphs, and passes the chosen style set on to each
 * item in the parent's Items. Two styling paths exist: a simple path through InputPanelStyles
 * (used for the Custom style, or the System style on Windows 11) and a themed path through
 * StyleHost.StyleSet. ApplyCurrentStyle chooses one of these paths. In the simple path,
 * UpdateStyle fills dynamic styles on demand. In the themed path, the hot-change handlers and
 * Layout put theme images on the scroll-bar parts. Property setters store a value, call the
 * parent's RefreshLayout and raise the matching change event, so the parent restyles and relays
 * out afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using C1.Framework;
using C1.Util.Win;

namespace C1.Win.BrataRel
{
	/// <summary>
	/// Hidden from editor member lists; the panel is created only by its BrataRel parent through
	/// the internal constructor.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class XInputPanel : ScrollBarPanel, IToolTipElement, IBrushProvider
	{
		/// <summary>
		/// Starts with the System visual style, tiled back-image layout and the separator gray
		/// border color, and creates the border brush at once. The arrow ImageElements are placed
		/// inside the line-up and line-down buttons of each scroll bar so that a glyph appears in
		/// each button. The content layout is created last, once the scroll bars are wired.
		/// </summary>
		internal XInputPanel(BrataRel parent)
		{
			this.parent = parent;
			this._visualStyle = VisualStyle.System;
			this.cBorderColor = StyleHost.SeparatorGray;
			this.imageLayout = ImageLayout.Tile;
			this.brushBorderColor = new SolidBrush(this.cBorderColor);
			base.HitTestable = true;
			base.ScrollBars = (ScrollBars.Horizontal | ScrollBars.Vertical);
			this.eVThumbLL = new ImageElement();
			this.eVThumbTI = new ImageElement();
			ScrollBarElement scrollBarVertical = base.ScrollBarVertical;
			scrollBarVertical.LineUpButton.Children.Add(this.eVThumbLL);
			scrollBarVertical.LineDownButton.Children.Add(this.eVThumbTI);
			scrollBarVertical.HotChanged += new EventHandler(this.EVHotChanged);
			this.eHThumbLL = new ImageElement();
			this.eHThumbTI = new ImageElement();
			ScrollBarElement scrollBarHorizontal = base.ScrollBarHorizontal;
			scrollBarHorizontal.LineUpButton.Children.Add(this.eHThumbLL);
			scrollBarHorizontal.LineDownButton.Children.Add(this.eHThumbTI);
			scrollBarHorizontal.HotChanged += new EventHandler(this.EHHotChanged);
			this.display = new InputPanelLayout(this);
			base.ContentElement = this.display;
		}

		/// <summary>
		/// False because the panel owns brushBackColor and disposes it itself, in the
		/// PanelBackColor setter or in DisposeBrushes.
		/// </summary>
		bool IBrushProvider.DisposeBrushAfterUse
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the same cached solid brush whatever the rectangle. UpdateStyle sets the panel
		/// as its own back-brush provider only while this brush exists.
		/// </summary>
		Brush IBrushProvider.GetBrush(Rectangle sceneRect)
		{
			return this.brushBackColor;
		}

		Color IBrushProvider.GetBrushColor()
		{
			return this.cBackColor;
		}

		string IToolTipElement.ToolTipText
		{
			get
			{
				return this.ip_toolTip;
			}
		}

		internal string ToolTip
		{
			get
			{
				return this.ip_toolTip;
			}
			// Null is stored as an empty string, so ToolTipText never returns null.
			set
			{
				this.ip_toolTip = (value ?? string.Empty);
			}
		}

		internal Image BackImage
		{
			get
			{
				return this.image;
			}
			// Only a real change triggers a relayout and the parent's BackgroundImageChanged
			// event. Setting the same image again does nothing.
			set
			{
				if (this.image != value)
				{
					this.image = value;
					this.parent.RefreshLayout();
					this.parent.RaiseBackgroundImageChanged();
				}
			}
		}

		internal ImageLayout BackImageLayout
		{
			get
			{
				return this.imageLayout;
			}
			set
			{
				if (this.imageLayout != value)
				{
					this.imageLayout = value;
					this.parent.RefreshLayout();
					this.parent.RaiseBackgroundImageLayoutChanged();
				}
			}
		}

		internal Color PanelBackColor
		{
			get
			{
				return this.cBackColor;
			}
			// The old brush is disposed before the color is replaced. An empty color leaves
			// brushBackColor null, so UpdateStyle falls back to the theme's panel brush and
			// ApplyPanelStyle leaves the style's BackColor untouched.
			set
			{
				if (this.cBackColor != value)
				{
					if (this.brushBackColor != null)
					{
						this.brushBackColor.Dispose();
						this.brushBackColor = null;
					}
					this.cBackColor = value;
					if (!value.IsEmpty)
					{
						this.brushBackColor = new SolidBrush(value);
					}
					this.parent.RefreshLayout();
					this.parent.RaiseBackColorChanged();
				}
			}
		}

		internal Color OuterBorderColor
		{
			get
			{
				return this.cForeColor;
			}
			set
			{
				// The value is kept in cForeColor, and a change raises the parent's fore-color
				// event rather than a border event.
				if (this.cForeColor != value)
				{
					this.cForeColor = value;
					this.parent.RefreshLayout();
					this.parent.RaiseForeColorChanged();
				}
			}
		}

		internal int BorderWidth
		{
			get
			{
				return this.borderThickness;
			}
			// Zero or less turns the border off in both styling paths, because each one tests
			// borderThickness > 0. This setter raises no change event.
			set
			{
				if (this.borderThickness != value)
				{
					this.borderThickness = value;
					this.parent.RefreshLayout();
				}
			}
		}

		internal Color PanelBorderColor
		{
			get
			{
				return this.cBorderColor;
			}
			// Works like PanelBackColor: an empty color leaves brushBorderColor null, and the
			// simple path then draws no border even when BorderWidth is positive.
			set
			{
				if (this.cBorderColor != value)
				{
					if (this.brushBorderColor != null)
					{
						this.brushBorderColor.Dispose();
						this.brushBorderColor = null;
					}
					this.cBorderColor = value;
					if (!value.IsEmpty)
					{
						this.brushBorderColor = new SolidBrush(value);
					}
					this.parent.RefreshLayout();
				}
			}
		}

		/// <summary>
		/// Created lazily on first read. This getter and PanelStyles share the parent's ThemeDirty
		/// flag and both clear it, so after the flag is set only the first of the two to be read
		/// rebuilds its styles.
		/// </summary>
		internal InputPanelStyles ItemStyles
		{
			get
			{
				if (this.xinputStyle == null)
				{
					this.xinputStyle = new InputPanelStyles(this.parent);
				}
				if (this.parent.ThemeDirty)
				{
					this.xinputStyle.InitializeStyles();
					this.parent.ThemeDirty = false;
				}
				return this.xinputStyle;
			}
		}

		/// <summary>
		/// Created lazily for the current theme. The Theme setter discards it so that the next read
		/// builds it for the new VisualStyle.
		/// </summary>
		internal StyleHost.StyleSet PanelStyles
		{
			get
			{
				if (this.xuiStyleSheet == null)
				{
					this.xuiStyleSheet = new StyleHost.StyleSet(this.parent, StyleHost.GetTheme(this._visualStyle));
				}
				if (this.parent.ThemeDirty)
				{
					this.xuiStyleSheet.BuildStyles();
					this.parent.ThemeDirty = false;
				}
				return this.xuiStyleSheet;
			}
		}

		internal VisualStyle Theme
		{
			get
			{
				return this._visualStyle;
			}
			// IsWin11SystemStyle is captured before the change. The parent's InputStyle is
			// refreshed only when that flag flips. For example, on Windows 11 a switch from System
			// to any other style turns the flag from true to false and triggers the refresh, while
			// a switch between two non-System styles does not.
			set
			{
				if (this._visualStyle != value)
				{
					bool compatLock = this.IsWin11SystemStyle;
					this._visualStyle = value;
					if (this.xuiStyleSheet != null)
					{
						this.xuiStyleSheet.Reset();
						this.xuiStyleSheet = null;
					}
					this.parent.ThemeDirty = true;
					this.parent.RefreshLayout();
					if (this.IsWin11SystemStyle != compatLock)
					{
						this.parent.InputStyle.Refresh(InputStyle.CurrentThemeColor, InputStyle.CurrentThemeLightness, false);
					}
				}
			}
		}

		/// <summary>
		/// True selects the InputPanelStyles path in ApplyCurrentStyle, and it also makes the hot
		/// handlers and the gripper logic in Layout skip their work.
		/// </summary>
		internal bool UsesSimpleStyle
		{
			get
			{
				return this._visualStyle == VisualStyle.Custom || this.IsWin11SystemStyle;
			}
		}

		internal bool IsWin11SystemStyle
		{
			get
			{
				return Win32.IsWin11() && this._visualStyle == VisualStyle.System;
			}
		}

		internal BrataRel OwningPanel
		{
			get
			{
				return this.parent;
			}
		}

		internal InputPanelLayout ContentPanel
		{
			get
			{
				return this.display;
			}
		}

		/// <summary>
		/// Releases the cached brushes, the resized gripper bitmaps and the themed style set. Each
		/// field is set to null afterwards, so a second call does nothing.
		/// </summary>
		internal void DisposeBrushes()
		{
			if (this.brushBackColor != null)
			{
				this.brushBackColor.Dispose();
				this.brushBackColor = null;
			}
			if (this.brushBorderColor != null)
			{
				this.brushBorderColor.Dispose();
				this.brushBorderColor = null;
			}
			if (this.imageThumbVSized != null)
			{
				this.imageThumbVSized.Dispose();
				this.imageThumbVSized = null;
			}
			if (this.imageThumbHSized != null)
			{
				this.imageThumbHSized.Dispose();
				this.imageThumbHSized = null;
			}
			if (this.xuiStyleSheet != null)
			{
				this.xuiStyleSheet.Reset();
				this.xuiStyleSheet = null;
			}
		}

		internal void ApplyCurrentStyle()
		{
			if (this.UsesSimpleStyle)
			{
				this.ApplyItemStyle(this.ItemStyles);
				return;
			}
			this.ApplyPanelStyle(this.PanelStyles);
		}

		/// <summary>
		/// Called for dynamic styles in the simple path. ds.Owner is cast to InputPanelStyles, so
		/// this method expects only styles owned by that class. It returns true when it handled
		/// ds.Name, and false for names it does not know or for a null name.
		/// </summary>
		protected override bool UpdateStyle(DynamicStyle ds, Element te)
		{
			InputPanelStyles xstyle = (InputPanelStyles)ds.Owner;
			InputStyle inputStyle = xstyle.InputStyle;
			StyleColorSet colorSet = inputStyle.ColorSet;

			string text = ds.Name;

			if (text != null)
			{
				StyleGlyph styleGlyph;

				switch (text)
				{
					case "InputPanel":
						// The user's back color takes priority. Without it, the theme's panel
						// brush is used.
						if (this.brushBackColor != null)
						{
							ds.BackBrushProvider = this;
						}
						else
						{
							ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.Panel);
						}
						// Both a positive width and a non-empty border color are needed for a
						// border to be drawn.
						if (this.borderThickness > 0 && this.brushBorderColor != null)
						{
							ds.Border = xstyle.UniformThickness(this.borderThickness);
							ds.BorderBrush = this.brushBorderColor;
						}
						ds.BackImage = this.image;
						return true;
					case "VScrollArrow":
						// eVThumbLL sits in the line-up button, so it gets the up arrow. Any other
						// element, such as eVThumbTI, gets the down arrow.
						styleGlyph = ((te == this.eVThumbLL) ? StyleGlyph.ArrowUp : StyleGlyph.ArrowDown);
						if (te.IsEnabled)
						{
							ds.BackImage = inputStyle.GlyphSet.GetColored(styleGlyph, inputStyle.ColorSet[StyleColor.ScrollBarArrow], ds.RightToLeft);
						}
						else
						{
							ds.BackImage = inputStyle.GlyphSet.GetColored(styleGlyph, inputStyle.ColorSet[StyleColor.ScrollBarArrowDisabled], ds.RightToLeft);
						}
						return true;
					case "HScrollArrow":
						styleGlyph = ((te == this.eHThumbLL) ? StyleGlyph.ArrowLeft : StyleGlyph.ArrowRight);
						if (te.IsEnabled)
						{
							ds.BackImage = inputStyle.GlyphSet.GetColored(styleGlyph, inputStyle.ColorSet[StyleColor.ScrollBarArrow], ds.RightToLeft);
						}
						else
						{
							ds.BackImage = inputStyle.GlyphSet.GetColored(styleGlyph, inputStyle.ColorSet[StyleColor.ScrollBarArrowDisabled], ds.RightToLeft);
						}
						return true;
					case "VScrollBarButton":
					case "HScrollBarButton":
						{
							ds.Border = new Thickness(1);
							StyleColor c;
							// States are checked in priority order: disabled, then pressed, then
							// hot, then normal. A pressed button that is also hot therefore uses
							// the pressed colors.
							if (!te.IsEnabled)
							{
								c = StyleColor.ScrollBarButtonDisabledBorder;
								ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarButtonDisabled);
							}
							else if (te.IsPressed)
							{
								c = StyleColor.ScrollBarButtonPressedBorder;
								ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarButtonPressed);
							}
							else if (te.IsHot)
							{
								c = StyleColor.ScrollBarButtonHotBorder;
								ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarButtonHot);
							}
							else
							{
								c = StyleColor.ScrollBarButtonBorder;
								ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarButton);
							}
							ds.BorderBrush = colorSet.GetBrush(c);
							return true;
						}
					case "VScrollBarThumb":
					case "HScrollBarThumb":
						// A disabled thumb gets no border or brush here, but the case still
						// returns true as handled.
						if (te.IsEnabled)
						{
							ds.Border = new Thickness(1);
							StyleColor c2;
							if (te.IsPressed)
							{
								c2 = StyleColor.ScrollBarThumbPressedBorder;
								ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarThumbPressed);
							}
							else if (te.IsHot)
							{
								c2 = StyleColor.ScrollBarThumbHotBorder;
								ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarThumbHot);
							}
							else
							{
								c2 = StyleColor.ScrollBarThumbBorder;
								ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarThumb);
							}
							ds.BorderBrush = colorSet.GetBrush(c2);
						}
						return true;
					case "VScrollBarPage":
						ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarTrack);
						return true;
					case "HScrollBarPage":
						ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ScrollBarTrack);
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Styles the panel for the simple path. The padding is enlarged by the zoomed border width
		/// to leave room for the border that UpdateStyle draws. Arrow sizes come from the glyph
		/// sizes scaled by the style set. At the end, the same style set is passed on to each item.
		/// </summary>
		internal void ApplyItemStyle(InputPanelStyles styles)
		{
			InputStyle inputStyle = styles.InputStyle;
			this.display.Style = styles[XElementStyles.InnerPanel].Clone();
			this.display.Style.ChildSpacing = styles.ScaleSize(this.parent.ChildSpacing);

			Style xstyle = styles[XElementStyles.InputPanel].Clone();
			xstyle.Padding = styles.PaddingToThickness(this.parent.Padding);
			if (this.borderThickness > 0)
			{
				xstyle.Padding = xstyle.Padding.Inflate(styles.ApplyZoom(this.borderThickness));
			}
			// Maps the WinForms ImageLayout to image scaling. None and Center differ only in
			// alignment: top-left for None and centered for Center.
			switch (this.imageLayout)
			{
				case ImageLayout.None:
					xstyle.BackImageScaling = ImageScaling.Original;
					xstyle.BackImageAlignment = ImageAlignment.LeftTop;
					break;
				case ImageLayout.Tile:
					xstyle.BackImageScaling = ImageScaling.Tile;
					break;
				case ImageLayout.Center:
					xstyle.BackImageScaling = ImageScaling.Original;
					xstyle.BackImageAlignment = ImageAlignment.CenterCenter;
					break;
				case ImageLayout.Stretch:
					xstyle.BackImageScaling = ImageScaling.Stretch;
					break;
				case ImageLayout.Zoom:
					xstyle.BackImageScaling = ImageScaling.Zoom;
					break;
			}
			xstyle.Font = this.parent.Font;
			base.Style = xstyle;
			ScrollBarElement scrollBarVertical = base.ScrollBarVertical;
			scrollBarVertical.ProportionalThumb = true;
			scrollBarVertical.ZoomFactor = styles.ScaleFactor;
			scrollBarVertical.Style = styles[XDropDownStyles.VScrollBar];
			this.eVThumbLL.Style = styles[XDropDownStyles.VScrollArrow];
			this.eVThumbLL.Size = styles.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.ArrowUp));
			this.eVThumbTI.Style = styles[XDropDownStyles.VScrollArrow];
			this.eVThumbTI.Size = styles.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.ArrowDown));
			scrollBarVertical.LineUpButton.Style = styles[XDropDownStyles.VScrollBarButton];
			scrollBarVertical.LineDownButton.Style = styles[XDropDownStyles.VScrollBarButton];
			scrollBarVertical.PageUpButton.Style = styles[XDropDownStyles.VScrollBarPage];
			scrollBarVertical.PageDownButton.Style = styles[XDropDownStyles.VScrollBarPage];
			scrollBarVertical.Thumb.Style = styles[XDropDownStyles.VScrollBarThumb];

			// Removes any gripper image that Layout set on the thumb while the themed path was
			// active.
			scrollBarVertical.Thumb.Image = null;

			ScrollBarElement scrollBarHorizontal = base.ScrollBarHorizontal;
			scrollBarHorizontal.ProportionalThumb = true;
			scrollBarHorizontal.ZoomFactor = styles.ScaleFactor;
			scrollBarHorizontal.Style = styles[XDropDownStyles.HScrollBar];
			this.eHThumbLL.Style = styles[XDropDownStyles.HScrollArrow];
			this.eHThumbLL.Size = styles.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.ArrowLeft));
			this.eHThumbTI.Style = styles[XDropDownStyles.HScrollArrow];
			this.eHThumbTI.Size = styles.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.ArrowRight));
			scrollBarHorizontal.LineUpButton.Style = styles[XDropDownStyles.HScrollBarButton];
			scrollBarHorizontal.LineDownButton.Style = styles[XDropDownStyles.HScrollBarButton];
			scrollBarHorizontal.PageUpButton.Style = styles[XDropDownStyles.HScrollBarPage];
			scrollBarHorizontal.PageDownButton.Style = styles[XDropDownStyles.HScrollBarPage];
			scrollBarHorizontal.Thumb.Style = styles[XDropDownStyles.HScrollBarThumb];

			scrollBarHorizontal.Thumb.Image = null;

			// Each entry in Items is cast to InputComponent, so an entry of any other type throws
			// InvalidCastException.
			foreach (object obj in this.parent.Items)
			{
				((InputComponent)obj).XInputElement.ApplyStyles(styles);
			}
		}

		/// <summary>
		/// Styles the panel for the themed path. The back image, back color and border are applied
		/// only when they are set (non-null image, non-empty color, positive width). Otherwise the
		/// theme's InputPanel style is kept.
		/// </summary>
		internal void ApplyPanelStyle(StyleHost.StyleSet styles)
		{
			this.display.Style = styles[CoreStyles.InnerPanel].Clone();
			this.display.Style.ChildSpacing = styles.ScaleSize(this.parent.ChildSpacing);

			Style style = styles[CoreStyles.InputPanel].Clone();
			style.Padding = styles.ThicknessOf(this.parent.Padding);
			if (this.image != null)
			{
				style.BackImage = this.image;
				switch (this.imageLayout)
				{
					case ImageLayout.None:
						style.BackImageScaling = ImageScaling.Original;
						style.BackImageAlignment = ImageAlignment.LeftTop;
						break;
					case ImageLayout.Tile:
						style.BackImageScaling = ImageScaling.Tile;
						break;
					case ImageLayout.Center:
						style.BackImageScaling = ImageScaling.Original;
						style.BackImageAlignment = ImageAlignment.CenterCenter;
						break;
					case ImageLayout.Stretch:
						style.BackImageScaling = ImageScaling.Stretch;
						break;
					case ImageLayout.Zoom:
						style.BackImageScaling = ImageScaling.Zoom;
						break;
				}
			}
			if (!this.cBackColor.IsEmpty)
			{
				style.BackColor = this.cBackColor;
			}
			if (this.borderThickness > 0)
			{
				style.Border = styles.UniformThickness(this.borderThickness);
				style.BorderColor = this.cBorderColor;
			}
			style.Font = this.parent.Font;
			base.Style = style;
			ScrollBarElement scrollBarVertical = base.ScrollBarVertical;
			scrollBarVertical.ProportionalThumb = true;
			scrollBarVertical.ZoomFactor = styles.ScaleFactor;
			this.eVThumbLL.Style = styles[ScrollBarStyles.ArrowUp];
			this.eVThumbLL.Size = styles.ScaleSize(this.eVThumbLL.Style.BackImage.Size);
			this.eVThumbTI.Style = styles[ScrollBarStyles.ArrowDown];
			// Unlike the up arrow, the down arrow's size is also inflated by its own style. The
			// right arrow below is handled the same way as the down arrow.
			this.eVThumbTI.Size = this.eVThumbTI.Style.Inflate(styles.ScaleSize(this.eVThumbTI.Style.BackImage.Size));
			Style styleSheet = styles[ScrollBarStyles.VScrollButton];
			// The line buttons and the thumb get clones because the hot handlers write BackImage
			// into these style objects. The page buttons share a single instance that is never
			// changed.
			scrollBarVertical.LineUpButton.Style = styleSheet.Clone();
			scrollBarVertical.LineDownButton.Style = styleSheet.Clone();
			styleSheet = styles[ScrollBarStyles.VScrollPage];
			scrollBarVertical.PageUpButton.Style = styleSheet;
			scrollBarVertical.PageDownButton.Style = styleSheet;
			scrollBarVertical.Thumb.Style = styles[ScrollBarStyles.VScrollThumb].Clone();
			ScrollBarElement scrollBarHorizontal = base.ScrollBarHorizontal;
			scrollBarHorizontal.ProportionalThumb = true;
			scrollBarHorizontal.ZoomFactor = styles.ScaleFactor;
			this.eHThumbLL.Style = styles[ScrollBarStyles.ArrowLeft];
			this.eHThumbLL.Size = styles.ScaleSize(this.eHThumbLL.Style.BackImage.Size);
			this.eHThumbTI.Style = styles[ScrollBarStyles.ArrowRight];
			this.eHThumbTI.Size = this.eHThumbTI.Style.Inflate(styles.ScaleSize(this.eHThumbTI.Style.BackImage.Size));
			styleSheet = styles[ScrollBarStyles.HScrollButton];
			scrollBarHorizontal.LineUpButton.Style = styleSheet.Clone();
			scrollBarHorizontal.LineDownButton.Style = styleSheet.Clone();
			styleSheet = styles[ScrollBarStyles.HScrollPage];
			scrollBarHorizontal.PageUpButton.Style = styleSheet;
			scrollBarHorizontal.PageDownButton.Style = styleSheet;
			scrollBarHorizontal.Thumb.Style = styles[ScrollBarStyles.HScrollThumb].Clone();

			foreach (object obj in this.parent.Items)
			{
				((InputComponent)obj).XInputElement.ApplyStyles(styles);
			}
		}

		/// <summary>
		/// Themed path only. When the pointer enters or leaves the vertical bar, the hot or normal
		/// track images are applied to both line buttons and the thumb. The null check covers the
		/// time before any ApplyPanelStyle or ApplyItemStyle has assigned these styles.
		/// </summary>
		private void EVHotChanged(object sender, EventArgs e)
		{
			if (!this.UsesSimpleStyle)
			{
				ScrollBarElement scrollBarVertical = base.ScrollBarVertical;

				Style style = scrollBarVertical.LineUpButton.Style;
				Style style2 = scrollBarVertical.LineDownButton.Style;
				Style style3 = scrollBarVertical.Thumb.Style;
				StyleHost glyphConverter = this.PanelStyles.Theme;
				if (style != null && style2 != null && style3 != null)
				{
					if (scrollBarVertical.IsHot)
					{
						style.BackImage = glyphConverter.ScrollTrackButtonHotImage;
						style2.BackImage = glyphConverter.ScrollTrackButtonHotImage;
						style3.BackImage = glyphConverter.ScrollTrackThumbHotImage;
					}
					else
					{
						style.BackImage = glyphConverter.ScrollTrackButtonNormalImage;
						style2.BackImage = glyphConverter.ScrollTrackButtonNormalImage;
						style3.BackImage = glyphConverter.ScrollTrackThumbNormalImage;
					}
					scrollBarVertical.Invalidate();
				}
			}
		}

		/// <summary>
		/// The horizontal version of EVHotChanged. It uses the ScrollButton and ScrollThumb images
		/// instead of the ScrollTrack ones.
		/// </summary>
		private void EHHotChanged(object sender, EventArgs e)
		{
			if (!this.UsesSimpleStyle)
			{
				ScrollBarElement scrollBarHorizontal = base.ScrollBarHorizontal;
				Style style = scrollBarHorizontal.LineUpButton.Style;
				Style style2 = scrollBarHorizontal.LineDownButton.Style;
				Style style3 = scrollBarHorizontal.Thumb.Style;
				StyleHost glyphConverter = this.PanelStyles.Theme;
				if (style != null && style2 != null && style3 != null)
				{
					if (scrollBarHorizontal.IsHot)
					{
						style.BackImage = glyphConverter.ScrollButtonHotImage;
						style2.BackImage = glyphConverter.ScrollButtonHotImage;
						style3.BackImage = glyphConverter.ScrollThumbHotImage;
					}
					else
					{
						style.BackImage = glyphConverter.ScrollButtonNormalImage;
						style2.BackImage = glyphConverter.ScrollButtonNormalImage;
						style3.BackImage = glyphConverter.ScrollThumbNormalImage;
					}
					scrollBarHorizontal.Invalidate();
				}
			}
		}

		/// <summary>
		/// Handlers of LayoutCompleted may change the panel, so a second layout pass runs if the
		/// panel is dirty again.
		/// </summary>
		public override void Layout(Graphics g)
		{
			base.Layout(g);
			this.parent.RaiseLayoutCompleted();

			if (base.IsDirty)
			{
				base.Layout(g);
			}

			// In the themed path a gripper is drawn on the thumb only when the scroll bar is
			// enabled and the thumb is at least Zoom(14) long along its axis. Otherwise the
			// gripper image is removed.
			if (!this.UsesSimpleStyle)
			{
				BrataRel brataRel = this.parent;
				ImageElement imageElement = base.ScrollBarVertical.Thumb;
				if (base.ScrollBarVertical.IsEnabled && imageElement.Height >= brataRel.Zoom(14))
				{
					// The previous scaled bitmap is disposed before a new one is made, so only one
					// cached copy is kept per axis.
					if (this.imageThumbVSized != null)
					{
						this.imageThumbVSized.Dispose();
						this.imageThumbVSized = null;
					}
					Image image = this.PanelStyles.Theme.ScrollTrackGripperImage;
					Size size = brataRel.ZoomSizeValue(image.Size);
					// When zooming leaves the size unchanged, the theme image is used as is.
					// Otherwise a resized copy is made: for example, if ZoomSizeValue turns an 8x8
					// gripper into 12x12, a new 12x12 bitmap is created and cached.
					if (size == image.Size)
					{
						imageElement.Image = image;
					}
					else
					{
						this.imageThumbVSized = new Bitmap(image, size);
						imageElement.Image = this.imageThumbVSized;
					}
				}
				else
				{
					imageElement.Image = null;
				}
				imageElement = base.ScrollBarHorizontal.Thumb;
				if (base.ScrollBarHorizontal.IsEnabled && imageElement.Width >= brataRel.Zoom(14))
				{
					if (this.imageThumbHSized != null)
					{
						this.imageThumbHSized.Dispose();
						this.imageThumbHSized = null;
					}
					Image image2 = this.PanelStyles.Theme.ScrollGripperImage;
					Size size2 = brataRel.ZoomSizeValue(image2.Size);
					if (size2 == image2.Size)
					{
						imageElement.Image = image2;
					}
					else
					{
						this.imageThumbHSized = new Bitmap(image2, size2);
						imageElement.Image = this.imageThumbHSized;
					}
				}
				else
				{
					imageElement.Image = null;
				}
			}
		}

		private BrataRel parent;

		private VisualStyle _visualStyle;

		/// <summary>
		/// Themed style set; null until PanelStyles is first read, and reset to null when Theme
		/// changes or the brushes are disposed.
		/// </summary>
		private StyleHost.StyleSet xuiStyleSheet;

		private InputPanelStyles xinputStyle;

		private InputPanelLayout display;

		/// <summary>
		/// Arrow glyph inside the vertical line-up button. The other three fields below hold the
		/// line-down, horizontal line-up and horizontal line-down glyphs.
		/// </summary>
		private ImageElement eVThumbLL;

		private ImageElement eVThumbTI;

		private ImageElement eHThumbLL;

		private ImageElement eHThumbTI;

		private Brush brushBackColor;

		private Image image;

		private ImageLayout imageLayout;

		private int borderThickness;

		/// <summary>
		/// Resized gripper bitmaps that the panel owns; Layout and DisposeBrushes dispose them.
		/// </summary>
		private Image imageThumbVSized;

		private Image imageThumbHSized;

		private Brush brushBorderColor;

		private string ip_toolTip = string.Empty;

		private Color cBackColor = Color.Empty;

		private Color cForeColor = Color.Empty;

		private Color cBorderColor = Color.Empty;
	}
}
