/*
 * Applies theme values to the pane's appearance properties and defines most of those color and
 * font properties. ApplyStyleSettings reads each key from a ThemeReader. It either assigns the
 * value through the public setter or calls the matching Reset method, and all of this runs inside
 * one BeginUpdate/EndUpdate bracket on paneService. Each color setter stores the value only when
 * it differs, raises PropertyChanged, and passes the value to whatever draws it: pageView, a
 * highlight object, the splitters, the outline presenter or a paneService style slot.
 * ShouldSerialize/Reset pairs tie each color property to a named default.
 */
using C1.Framework;
using C1.Util;
using C1.Util.DX;
using C1.Win;
using C1.Win.BeldaTor;
using C1.Win.DxToolkit;
using C1.Win.FlexViewer;
using C1.Win.FlexViewer.Design;
using C1.Win.FlexViewer.Localization;
using C1.Win.Ribbon;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Timers;
using System.Windows.Forms;

namespace C1.Win.FlexViewer
{
	public partial class C1FlexViewerPane : DxControl, ISupportInitialize, INotifyPropertyChanged, IC1HighlightingManager, C1.Win.C1Themes.Shared.IC1ThemeControl
	{
		/// <summary>
		/// Copies one theme onto the pane. Each color key is read with Color.Empty as the fallback,
		/// so a missing key and an empty stored color both look like "not set". In either case the
		/// property is reset to its default rather than left at whatever an earlier theme assigned.
		/// Font keys are checked with HasValue instead, because a Font has no empty value to test.
		/// </summary>
		private void ApplyStyleSettings(ThemeReader theme)
		{
			// Every property write below happens between BeginUpdate and the EndUpdate in the
			// finally block. EndUpdate still runs if a lookup or a setter throws partway through
			// the list, so paneService is never left inside an update.
			this.paneService.BeginUpdate();
			try
			{
				// Key paths are backslash-separated and grouped by area: Common, Preview,
				// Outlines, Parameters and Thumbnails. The doubled backslash is the C# escape for
				// a single backslash.
				Color c = theme.GetColor("C1FlexViewer\\Common\\BackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					// Only BackColor goes through MakeOpaque before assignment; the other colors
					// read here are passed to their setters as read. PageAreaBackColor and
					// PageFillColor strip alpha inside their own setters instead.
					this.BackColor = PrintHelpers.MakeOpaque(c);
				}
				else
				{
					// ResetBackColor is the Control reset method, so an unthemed pane falls back
					// to the back color it would inherit by default.
					this.ResetBackColor();
				}
				// The splitter color applies to both the parameter splitter and the outline
				// splitter; see the SplitterColor setter.
				c = theme.GetColor("C1FlexViewer\\Common\\SplitterColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.SplitterColor = c;
				}
				else
				{
					this.ResetSplitterColor();
				}
				// PageAreaBackColor and PageFillColor both write pageView.BackgroundColor, but
				// each only in one pagination mode. Their order here therefore does not decide
				// which one pageView ends up showing.
				c = theme.GetColor("C1FlexViewer\\Preview\\PageAreaBackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.PageAreaBackColor = c;
				}
				else
				{
					this.ResetPageAreaBackColor();
				}
				c = theme.GetColor("C1FlexViewer\\Preview\\PageFillColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.PageFillColor = c;
				}
				else
				{
					this.ResetPageFillColor();
				}
				// The loading-page color and font are for pages whose content is not available
				// yet.
				c = theme.GetColor("C1FlexViewer\\Preview\\LoadingPageForeColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.LoadingPageForeColor = c;
				}
				else
				{
					this.ResetLoadingPageForeColor();
				}
				// The same local is reused for each font key. A key that is absent sets the font
				// to null, and for LoadingPageFont, ResolveLoadingPageFont then returns TitleFont
				// in its place.
				string fontKey = "C1FlexViewer\\Preview\\LoadingPageFont";
				if (theme.HasValue(fontKey))
				{
					this.LoadingPageFont = theme.GetFont(fontKey);
				}
				else
				{
					this.LoadingPageFont = null;
				}
				// The three highlight colors below are also pushed into their highlight objects by
				// the setters. A theme switch therefore changes find and selection highlights
				// without a new search or selection.
				c = theme.GetColor("C1FlexViewer\\Preview\\FindMatchHighlightColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.FindMatchHighlightColor = c;
				}
				else
				{
					this.ResetFindMatchHighlightColor();
				}
				c = theme.GetColor("C1FlexViewer\\Preview\\ActiveFindMatchHighlightColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ActiveFindMatchHighlightColor = c;
				}
				else
				{
					this.ResetActiveFindMatchHighlightColor();
				}
				c = theme.GetColor("C1FlexViewer\\Preview\\SelectionHighlightColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.SelectionHighlightColor = c;
				}
				else
				{
					this.ResetSelectionHighlightColor();
				}
				// The touch grip setters only store the color and raise PropertyChanged; they
				// request no repaint themselves.
				c = theme.GetColor("C1FlexViewer\\Preview\\TouchGripBackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.TouchGripBackColor = c;
				}
				else
				{
					this.ResetTouchGripBackColor();
				}
				c = theme.GetColor("C1FlexViewer\\Preview\\TouchGripBorderColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.TouchGripBorderColor = c;
				}
				else
				{
					this.ResetTouchGripBorderColor();
				}
				// Outline area, line, item and font keys all sit under Outlines. The item colors
				// come in four states: Normal, Hot, HotSelected and Selected.
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineAreaBackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineAreaBackColor = c;
				}
				else
				{
					this.ResetOutlineAreaBackColor();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineLineColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineLineColor = c;
				}
				else
				{
					this.ResetOutlineLineColor();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineBackColorNormal", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineBackColorNormal = c;
				}
				else
				{
					this.ResetOutlineBackColorNormal();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineBackColorHot", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineBackColorHot = c;
				}
				else
				{
					this.ResetOutlineBackColorHot();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineBackColorHotSelected", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineBackColorHotSelected = c;
				}
				else
				{
					this.ResetOutlineBackColorHotSelected();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineBackColorSelected", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineBackColorSelected = c;
				}
				else
				{
					this.ResetOutlineBackColorSelected();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineForeColorNormal", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineForeColorNormal = c;
				}
				else
				{
					this.ResetOutlineForeColorNormal();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineForeColorHot", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineForeColorHot = c;
				}
				else
				{
					this.ResetOutlineForeColorHot();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineForeColorHotSelected", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineForeColorHotSelected = c;
				}
				else
				{
					this.ResetOutlineForeColorHotSelected();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\OutlineForeColorSelected", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineForeColorSelected = c;
				}
				else
				{
					this.ResetOutlineForeColorSelected();
				}
				// OutlineFont follows the same rule as LoadingPageFont: an absent key assigns
				// null, not a theme or designer default.
				fontKey = "C1FlexViewer\\Outlines\\OutlineFont";
				if (theme.HasValue(fontKey))
				{
					this.OutlineFont = theme.GetFont(fontKey);
				}
				else
				{
					this.OutlineFont = null;
				}
				// Collapse-button theme states map onto property names as Default to Normal, Hot
				// to Hot and HotPressed to Pressed. The setters for these colors write into
				// paneService style slots, which is why they are grouped inside the update
				// bracket.
				c = theme.GetColor("C1FlexViewer\\Outlines\\CollapseButton\\Default\\ForeColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineButtonForeColorNormal = c;
				}
				else
				{
					this.ResetOutlineButtonForeColorNormal();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\CollapseButton\\Default\\BackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineButtonBackColorNormal = c;
				}
				else
				{
					this.ResetOutlineButtonBackColorNormal();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\CollapseButton\\Default\\BorderColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineButtonBorderColorNormal = c;
				}
				else
				{
					this.ResetOutlineButtonBorderColorNormal();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\CollapseButton\\Hot\\ForeColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineButtonForeColorHot = c;
				}
				else
				{
					this.ResetOutlineButtonForeColorHot();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\CollapseButton\\Hot\\BackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineButtonBackColorHot = c;
				}
				else
				{
					this.ResetOutlineButtonBackColorHot();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\CollapseButton\\Hot\\BorderColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineButtonBorderColorHot = c;
				}
				else
				{
					this.ResetOutlineButtonBorderColorHot();
				}
				// The theme has no separate plain Pressed state for the collapse button.
				// HotPressed feeds the Pressed properties.
				c = theme.GetColor("C1FlexViewer\\Outlines\\CollapseButton\\HotPressed\\ForeColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineButtonForeColorPressed = c;
				}
				else
				{
					this.ResetOutlineButtonForeColorPressed();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\CollapseButton\\HotPressed\\BackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineButtonBackColorPressed = c;
				}
				else
				{
					this.ResetOutlineButtonBackColorPressed();
				}
				c = theme.GetColor("C1FlexViewer\\Outlines\\CollapseButton\\HotPressed\\BorderColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.OutlineButtonBorderColorPressed = c;
				}
				else
				{
					this.ResetOutlineButtonBorderColorPressed();
				}
				// Parameter panel header colors and the error text color.
				c = theme.GetColor("C1FlexViewer\\Parameters\\ParamHeaderBackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ParamHeaderBackColor = c;
				}
				else
				{
					this.ResetParamHeaderBackColor();
				}
				c = theme.GetColor("C1FlexViewer\\Parameters\\ParamHeaderForeColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ParamHeaderForeColor = c;
				}
				else
				{
					this.ResetParamHeaderForeColor();
				}
				c = theme.GetColor("C1FlexViewer\\Parameters\\ParamErrorForeColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ParamErrorForeColor = c;
				}
				else
				{
					this.ResetParamErrorForeColor();
				}
				// Thumbnail colors. ThumbPageAreaBackColor is read after the page number font, so
				// the font assignment happens before it.
				c = theme.GetColor("C1FlexViewer\\Thumbnails\\ThumbAreaBackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ThumbAreaBackColor = c;
				}
				else
				{
					this.ResetThumbAreaBackColor();
				}
				c = theme.GetColor("C1FlexViewer\\Thumbnails\\ThumbBackColorHot", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ThumbBackColorHot = c;
				}
				else
				{
					this.ResetThumbBackColorHot();
				}
				c = theme.GetColor("C1FlexViewer\\Thumbnails\\ThumbBackColorSelected", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ThumbBackColorSelected = c;
				}
				else
				{
					this.ResetThumbBackColorSelected();
				}
				c = theme.GetColor("C1FlexViewer\\Thumbnails\\ThumbBackColorPressed", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ThumbBackColorPressed = c;
				}
				else
				{
					this.ResetThumbBackColorPressed();
				}
				c = theme.GetColor("C1FlexViewer\\Thumbnails\\ThumbPageNumBackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ThumbPageNumBackColor = c;
				}
				else
				{
					this.ResetThumbPageNumBackColor();
				}
				c = theme.GetColor("C1FlexViewer\\Thumbnails\\ThumbPageNumForeColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ThumbPageNumForeColor = c;
				}
				else
				{
					this.ResetThumbPageNumForeColor();
				}
				fontKey = "C1FlexViewer\\Thumbnails\\ThumbPageNumFont";
				if (theme.HasValue(fontKey))
				{
					this.ThumbPageNumFont = theme.GetFont(fontKey);
				}
				else
				{
					this.ThumbPageNumFont = null;
				}
				c = theme.GetColor("C1FlexViewer\\Thumbnails\\ThumbPageAreaBackColor", System.Drawing.Color.Empty);
				if (!c.IsEmpty)
				{
					this.ThumbPageAreaBackColor = c;
				}
				else
				{
					this.ResetThumbPageAreaBackColor();
				}
			}
			finally
			{
				// Closes the bracket opened at the top. It runs after the last thumbnail property
				// whether or not an exception occurred.
				this.paneService.EndUpdate();
			}
		}

		/// <summary>
		/// Color of the area surrounding the pages. The setter forces full alpha, so the stored
		/// value is always opaque.
		/// </summary>
		[C1Description("C1FlexViewerPane.PageAreaBackColor", "The color used to fill the area behind the document pages."), C1Category("Colors")]
		public Color PageAreaBackColor
		{
			get
			{
				return this.pageAreaBackColor;
			}
			set
			{
				// A translucent value is made opaque, keeping its RGB. For example, ARGB (128, 10,
				// 20, 30) becomes (255, 10, 20, 30).
				if (value.A < 255)
				{
					value = Color.FromArgb(255, value);
				}
				// The comparison uses the normalized value, so assigning a translucent copy of the
				// current opaque color changes nothing. Color inequality also compares name and
				// known-color state, so a named color and an unnamed color with the same ARGB
				// count as different and take this branch.
				if (this.pageAreaBackColor != value)
				{
					this.pageAreaBackColor = value;
					// In paginated mode pageView's background is the area around the pages.
					// Otherwise pageView's background is driven by PageFillColor, so this value is
					// only stored.
					if (this.Paginated)
					{
						this.pageView.BackgroundColor = new ColorF(value);
					}
					this.OnPropertyChanged("PageAreaBackColor");
				}
			}
		}

		/// <summary>
		/// The designer serializes the value only when it differs from WorkspaceColor, which is
		/// also what ResetPageAreaBackColor assigns.
		/// </summary>
		protected internal bool ShouldSerializePageAreaBackColor()
		{
			return this.pageAreaBackColor != C1FlexViewerPane.WorkspaceColor;
		}

		/// <summary>
		/// Goes through the setter, so the reset also updates pageView and raises PropertyChanged
		/// when the value changes.
		/// </summary>
		public void ResetPageAreaBackColor()
		{
			this.PageAreaBackColor = C1FlexViewerPane.WorkspaceColor;
		}

		/// <summary>
		/// Fill drawn under page content. Like PageAreaBackColor, it is forced opaque before
		/// comparison.
		/// </summary>
		[C1Description("C1FlexViewerPane.PageFillColor", "The color used to fill the document pages before drawing the content."), C1Category("Colors")]
		public Color PageFillColor
		{
			get
			{
				return this.pageFillColor;
			}
			set
			{
				if (value.A < 255)
				{
					value = Color.FromArgb(255, value);
				}
				if (this.pageFillColor != value)
				{
					// Pending render work is cleared before the new fill is stored, and the
					// thumbnail items' page states are reset right after.
					this.ClearRenderQueue();
					this.pageFillColor = value;
					ResetPageStates(this.thumbGrid.Items);
					// This is the mirror of the PageAreaBackColor setter: in non-paginated mode
					// pageView's background is the page fill itself.
					if (!this.Paginated)
					{
						this.pageView.BackgroundColor = new ColorF(value);
					}
					this.OnPropertyChanged("PageFillColor");
					// Only one surface is refreshed. If the thumbnail view is active the grid is
					// redrawn and the method returns early; otherwise the document view is
					// invalidated.
					if (this.ThumbViewActive)
					{
						this.thumbGrid.Redraw();
						return;
					}
					this.documentView.Invalidate();
				}
			}
		}

		/// <summary>
		/// The default is LightColor. ResetPageFillColor assigns the same constant, so a reset
		/// value is not serialized.
		/// </summary>
		protected internal bool ShouldSerializePageFillColor()
		{
			return this.pageFillColor != C1FlexViewerPane.LightColor;
		}

		public void ResetPageFillColor()
		{
			this.PageFillColor = C1FlexViewerPane.LightColor;
		}

		/// <summary>
		/// Text color for the message on pages that are not loaded yet. Unlike the page colors,
		/// alpha is kept as given.
		/// </summary>
		[C1Description("C1FlexViewerPane.LoadingPageForeColor", "The color used to draw the message on a page which is not loaded yet."), C1Category("Colors")]
		public Color LoadingPageForeColor
		{
			get
			{
				return this.loadingPageForeColor;
			}
			set
			{
				if (this.loadingPageForeColor != value)
				{
					this.loadingPageForeColor = value;
					this.OnPropertyChanged("LoadingPageForeColor");
					// The repaint is requested only while IsLoaded is true. Before that, the new
					// color is stored and used on the next paint.
					if (this.IsLoaded)
					{
						this.documentView.Invalidate();
					}
				}
			}
		}

		protected internal bool ShouldSerializeLoadingPageForeColor()
		{
			return this.loadingPageForeColor != C1FlexViewerPane.DarkColor;
		}

		public void ResetLoadingPageForeColor()
		{
			this.LoadingPageForeColor = C1FlexViewerPane.DarkColor;
		}

		/// <summary>
		/// Stored in the regularFont field. Null is the designer default and means "use the
		/// resolved fallback". Setting it raises PropertyChanged but requests no repaint.
		/// </summary>
		[C1Description("C1FlexViewerPane.LoadingPageFont", "Specifies the font used for drawing the message on a page which is not loaded yet."), C1Category("Appearance"), DefaultValue((string)null), Localizable(true)]
		public Font LoadingPageFont
		{
			get
			{
				return this.regularFont;
			}
			set
			{
				// Font does not overload !=, so this is a reference comparison. A new Font with
				// the same family, size and style still counts as a change.
				if (this.regularFont != value)
				{
					this.regularFont = value;
					this.OnPropertyChanged("LoadingPageFont");
				}
			}
		}

		/// <summary>
		/// Returns the font actually used for the loading message: the assigned font, or TitleFont
		/// when none is set.
		/// </summary>
		internal Font ResolveLoadingPageFont()
		{
			return this.regularFont ?? C1FlexViewerPane.TitleFont;
		}

		/// <summary>
		/// Fill for every find match except the active one. The value is kept on the pane and
		/// copied into the searchHighlight object used for drawing.
		/// </summary>
		[C1Description("C1FlexViewerPane.FindMatchHighlightColor", "The color used to highlight each find match except the active one."), C1Category("Colors")]
		public Color FindMatchHighlightColor
		{
			get
			{
				return this.findMatchHighlightColor;
			}
			set
			{
				if (this.findMatchHighlightColor != value)
				{
					this.findMatchHighlightColor = value;
					this.searchHighlight.BackColor = value;
					this.OnPropertyChanged("FindMatchHighlightColor");
					// The null check comes first because textSearchManager may be absent. The view
					// is invalidated only when there are found positions to redraw; otherwise
					// nothing on screen uses this color.
					if (this.textSearchManager != null && this.textSearchManager.HasFoundPositions())
					{
						this.documentView.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Default is AccentOrange; ResetFindMatchHighlightColor assigns the same constant.
		/// </summary>
		protected internal bool ShouldSerializeFindMatchHighlightColor()
		{
			return this.findMatchHighlightColor != C1FlexViewerPane.AccentOrange;
		}

		public void ResetFindMatchHighlightColor()
		{
			this.FindMatchHighlightColor = C1FlexViewerPane.AccentOrange;
		}

		/// <summary>
		/// Fill for the active find match. It goes to currentHighlight, separate from
		/// searchHighlight, so the two colors can differ.
		/// </summary>
		[C1Description("C1FlexViewerPane.ActiveFindMatchHighlightColor", "The color used to highlight the active find match."), C1Category("Colors")]
		public Color ActiveFindMatchHighlightColor
		{
			get
			{
				return this.activeFindMatchHighlightColor;
			}
			set
			{
				if (this.activeFindMatchHighlightColor != value)
				{
					this.activeFindMatchHighlightColor = value;
					// Same repaint rule as FindMatchHighlightColor: invalidate only when a search
					// manager exists and has results.
					this.currentHighlight.BackColor = value;
					this.OnPropertyChanged("ActiveFindMatchHighlightColor");
					if (this.textSearchManager != null && this.textSearchManager.HasFoundPositions())
					{
						this.documentView.Invalidate();
					}
				}
			}
		}

		protected internal bool ShouldSerializeActiveFindMatchHighlightColor()
		{
			// Default is ErrorRed, kept in step with ResetActiveFindMatchHighlightColor.
			return this.activeFindMatchHighlightColor != C1FlexViewerPane.ErrorRed;
		}

		public void ResetActiveFindMatchHighlightColor()
		{
			this.ActiveFindMatchHighlightColor = C1FlexViewerPane.ErrorRed;
		}

		/// <summary>
		/// Text selection fill, copied into selectionHighlight.
		/// </summary>
		[C1Description("C1FlexViewerPane.SelectionHighlightColor", "The color used to highlight text selection."), C1Category("Colors")]
		public Color SelectionHighlightColor
		{
			get
			{
				return this.selectionHighlightColor;
			}
			set
			{
				if (this.selectionHighlightColor != value)
				{
					this.selectionHighlightColor = value;
					this.selectionHighlight.BackColor = value;
					this.OnPropertyChanged("SelectionHighlightColor");
					// A repaint is requested only when selectionRange is not null, meaning there
					// is a selection that shows this color.
					if (this.selectionRange != null)
					{
						this.documentView.Invalidate();
					}
				}
			}
		}

		protected internal bool ShouldSerializeSelectionHighlightColor()
		{
			return this.selectionHighlightColor != C1FlexViewerPane.HighlightBlue;
		}

		public void ResetSelectionHighlightColor()
		{
			this.SelectionHighlightColor = C1FlexViewerPane.HighlightBlue;
		}

		/// <summary>
		/// Fill of the touch selection grip. The setter requests no repaint itself.
		/// </summary>
		[C1Description("C1FlexViewerPane.TouchGripBackColor", "The color used for filling background of a grip handle for text selection with touch."), C1Category("Colors")]
		public Color TouchGripBackColor
		{
			get
			{
				return this.touchGripBackColor;
			}
			set
			{
				if (this.touchGripBackColor != value)
				{
					this.touchGripBackColor = value;
					this.OnPropertyChanged("TouchGripBackColor");
				}
			}
		}

		/// <summary>
		/// Default is ToolbarText; the reset method uses the same constant.
		/// </summary>
		protected internal bool ShouldSerializeTouchGripBackColor()
		{
			return this.touchGripBackColor != C1FlexViewerPane.ToolbarText;
		}

		public void ResetTouchGripBackColor()
		{
			this.TouchGripBackColor = C1FlexViewerPane.ToolbarText;
		}

		/// <summary>
		/// Border of the touch selection grip. Like TouchGripBackColor, it only stores the value
		/// and notifies.
		/// </summary>
		[C1Description("C1FlexViewerPane.TouchGripBorderColor", "The color used for drawing border of a selection grip handle."), C1Category("Colors")]
		public Color TouchGripBorderColor
		{
			get
			{
				return this.touchGripBorderColor;
			}
			set
			{
				if (this.touchGripBorderColor != value)
				{
					this.touchGripBorderColor = value;
					this.OnPropertyChanged("TouchGripBorderColor");
				}
			}
		}

		protected internal bool ShouldSerializeTouchGripBorderColor()
		{
			return this.touchGripBorderColor != C1FlexViewerPane.ButtonPressed;
		}

		public void ResetTouchGripBorderColor()
		{
			this.TouchGripBorderColor = C1FlexViewerPane.ButtonPressed;
		}

		/// <summary>
		/// A single color shared by both panel splitters.
		/// </summary>
		[C1Description("C1FlexViewerPane.SplitterColor", "The color of the splitter for resizing the outline and parameter panels."), C1Category("Colors")]
		public Color SplitterColor
		{
			get
			{
				return this.splitterColor;
			}
			set
			{
				if (this.splitterColor != value)
				{
					this.splitterColor = value;
					this.OnPropertyChanged("SplitterColor");
					// Both the parameter splitter and the outline splitter are told to re-arrange,
					// since each draws with this one color.
					this.paramSplitter.InvalidateArrange();
					this.outlineSplitter.InvalidateArrange();
				}
			}
		}

		protected internal bool ShouldSerializeSplitterColor()
		{
			return this.splitterColor != C1FlexViewerPane.LightBlueHot;
		}

		public void ResetSplitterColor()
		{
			this.SplitterColor = C1FlexViewerPane.LightBlueHot;
		}

		/// <summary>
		/// Background of the outline panel.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineAreaBackColor", "The background color for the outline panel."), C1Category("Colors")]
		public Color OutlineAreaBackColor
		{
			get
			{
				return this.outlineAreaBackColor;
			}
			set
			{
				if (this.outlineAreaBackColor != value)
				{
					this.outlineAreaBackColor = value;
					// The outline area's fill is pushed directly, so this does not depend on
					// InvalidateArrange.
					this.outlineArea.BackgroundColor = new ColorF(value);
					this.OnPropertyChanged("OutlineAreaBackColor");
				}
			}
		}

		protected internal bool ShouldSerializeOutlineAreaBackColor()
		{
			// Default is PageBackground, matching ResetOutlineAreaBackColor.
			return this.outlineAreaBackColor != C1FlexViewerPane.PageBackground;
		}

		public void ResetOutlineAreaBackColor()
		{
			this.OutlineAreaBackColor = C1FlexViewerPane.PageBackground;
		}

		/// <summary>
		/// Color of the vertical line drawn for child outline nodes.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineLineColor", "The color of a vertical line drawn for child outline nodes."), C1Category("Colors")]
		public Color OutlineLineColor
		{
			get
			{
				return this.outlineLineColor;
			}
			set
			{
				if (this.outlineLineColor != value)
				{
					this.outlineLineColor = value;
					this.OnPropertyChanged("OutlineLineColor");
					// The outline item colors below all end with
					// outlinePresenter.InvalidateArrange. The presenter re-arranges and picks up
					// the new field values; no color is copied into it here.
					this.outlinePresenter.InvalidateArrange();
				}
			}
		}

		/// <summary>
		/// Default is ShadowGray; the reset method assigns the same constant.
		/// </summary>
		protected internal bool ShouldSerializeOutlineLineColor()
		{
			return this.outlineLineColor != C1FlexViewerPane.ShadowGray;
		}

		public void ResetOutlineLineColor()
		{
			this.OutlineLineColor = C1FlexViewerPane.ShadowGray;
		}

		/// <summary>
		/// Item fill in the normal state. The four back colors and four fore colors cover the same
		/// four states: Normal, Hot, HotSelected and Selected.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineBackColorNormal", "The background color used for filling outline items in normal state."), C1Category("Colors")]
		public Color OutlineBackColorNormal
		{
			get
			{
				return this.outlineBackColorNormal;
			}
			set
			{
				if (this.outlineBackColorNormal != value)
				{
					this.outlineBackColorNormal = value;
					this.OnPropertyChanged("OutlineBackColorNormal");
					this.outlinePresenter.InvalidateArrange();
				}
			}
		}

		protected internal bool ShouldSerializeOutlineBackColorNormal()
		{
			return this.outlineBackColorNormal != C1FlexViewerPane.TextLight;
		}

		public void ResetOutlineBackColorNormal()
		{
			this.OutlineBackColorNormal = C1FlexViewerPane.TextLight;
		}

		/// <summary>
		/// Fill of an outline item in the hot state.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineBackColorHot", "The background color used for filling outline items in 'hot' state."), C1Category("Colors")]
		public Color OutlineBackColorHot
		{
			get
			{
				return this.outlineBackColorHot;
			}
			set
			{
				if (this.outlineBackColorHot != value)
				{
					this.outlineBackColorHot = value;
					this.OnPropertyChanged("OutlineBackColorHot");
					this.outlinePresenter.InvalidateArrange();
				}
			}
		}

		protected internal bool ShouldSerializeOutlineBackColorHot()
		{
			return this.outlineBackColorHot != C1FlexViewerPane.ControlGray;
		}

		public void ResetOutlineBackColorHot()
		{
			this.OutlineBackColorHot = C1FlexViewerPane.ControlGray;
		}

		/// <summary>
		/// Fill used when an item is selected and hot at the same time. This is separate from
		/// OutlineBackColorSelected.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineBackColorHotSelected", "The background color used for filling the selected outline item in 'hot' state."), C1Category("Colors")]
		public Color OutlineBackColorHotSelected
		{
			get
			{
				return this.outlineBackColorHotSelected;
			}
			set
			{
				if (this.outlineBackColorHotSelected != value)
				{
					this.outlineBackColorHotSelected = value;
					this.OnPropertyChanged("OutlineBackColorHotSelected");
					this.outlinePresenter.InvalidateArrange();
				}
			}
		}

		protected internal bool ShouldSerializeOutlineBackColorHotSelected()
		{
			return this.outlineBackColorHotSelected != C1FlexViewerPane.OrangeHighlight;
		}

		public void ResetOutlineBackColorHotSelected()
		{
			this.OutlineBackColorHotSelected = C1FlexViewerPane.OrangeHighlight;
		}

		/// <summary>
		/// Fill of the selected item when it is not hot.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineBackColorSelected", "The background color used for filling the selected outline item."), C1Category("Colors")]
		public Color OutlineBackColorSelected
		{
			get
			{
				return this.outlineBackColorSelected;
			}
			set
			{
				if (this.outlineBackColorSelected != value)
				{
					this.outlineBackColorSelected = value;
					this.OnPropertyChanged("OutlineBackColorSelected");
					this.outlinePresenter.InvalidateArrange();
				}
			}
		}

		protected internal bool ShouldSerializeOutlineBackColorSelected()
		{
			// Default is RedAccent; ResetOutlineBackColorSelected uses the same constant.
			return this.outlineBackColorSelected != C1FlexViewerPane.RedAccent;
		}

		public void ResetOutlineBackColorSelected()
		{
			this.OutlineBackColorSelected = C1FlexViewerPane.RedAccent;
		}

		/// <summary>
		/// Text color of outline items in the normal state.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineForeColorNormal", "The foreground color used for drawing text on the outline items in normal state."), C1Category("Colors")]
		public Color OutlineForeColorNormal
		{
			get
			{
				return this.outlineForeColorNormal;
			}
			set
			{
				if (this.outlineForeColorNormal != value)
				{
					this.outlineForeColorNormal = value;
					this.OnPropertyChanged("OutlineForeColorNormal");
					this.outlinePresenter.InvalidateArrange();
				}
			}
		}

		protected internal bool ShouldSerializeOutlineForeColorNormal()
		{
			return this.outlineForeColorNormal != C1FlexViewerPane.ButtonText;
		}

		public void ResetOutlineForeColorNormal()
		{
			this.OutlineForeColorNormal = C1FlexViewerPane.ButtonText;
		}

		/// <summary>
		/// Text color of outline items in the hot state.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineForeColorHot", "The foreground color used for drawing text on 'hot' outline items."), C1Category("Colors")]
		public Color OutlineForeColorHot
		{
			get
			{
				return this.outlineForeColorHot;
			}
			set
			{
				if (this.outlineForeColorHot != value)
				{
					this.outlineForeColorHot = value;
					this.OnPropertyChanged("OutlineForeColorHot");
					this.outlinePresenter.InvalidateArrange();
				}
			}
		}

		protected internal bool ShouldSerializeOutlineForeColorHot()
		{
			return this.outlineForeColorHot != C1FlexViewerPane.LabelText;
		}

		public void ResetOutlineForeColorHot()
		{
			this.OutlineForeColorHot = C1FlexViewerPane.LabelText;
		}

		/// <summary>
		/// Text color of an item that is both selected and hot.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineForeColorHotSelected", "The foreground color used for drawing text on a selected outline item when it is also 'hot'."), C1Category("Colors")]
		public Color OutlineForeColorHotSelected
		{
			get
			{
				return this.outlineForeColorHotSelected;
			}
			set
			{
				if (this.outlineForeColorHotSelected != value)
				{
					this.outlineForeColorHotSelected = value;
					this.OnPropertyChanged("OutlineForeColorHotSelected");
					this.outlinePresenter.InvalidateArrange();
				}
			}
		}

		protected internal bool ShouldSerializeOutlineForeColorHotSelected()
		{
			return this.outlineForeColorHotSelected != C1FlexViewerPane.MenuBackground;
		}

		public void ResetOutlineForeColorHotSelected()
		{
			this.OutlineForeColorHotSelected = C1FlexViewerPane.MenuBackground;
		}

		/// <summary>
		/// Text color of the selected item when it is not hot.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineForeColorSelected", "The foreground color used for drawing text on a selected outline item."), C1Category("Colors")]
		public Color OutlineForeColorSelected
		{
			get
			{
				return this.outlineForeColorSelected;
			}
			set
			{
				if (this.outlineForeColorSelected != value)
				{
					this.outlineForeColorSelected = value;
					this.OnPropertyChanged("OutlineForeColorSelected");
					this.outlinePresenter.InvalidateArrange();
				}
			}
		}

		protected internal bool ShouldSerializeOutlineForeColorSelected()
		{
			return this.outlineForeColorSelected != C1FlexViewerPane.MenuText;
		}

		public void ResetOutlineForeColorSelected()
		{
			this.OutlineForeColorSelected = C1FlexViewerPane.MenuText;
		}

		/// <summary>
		/// Collapse-button colors differ from the outline item colors. Besides the backing field,
		/// each is written as a ColorF into a paneService style slot keyed by StyleColor. No
		/// InvalidateArrange is called here.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineButtonForeColorNormal", "The foreground color of the expand/collapse outline button in normal state."), C1Category("Colors")]
		public Color OutlineButtonForeColorNormal
		{
			get
			{
				return this.outlineButtonForeColorNormal;
			}
			set
			{
				if (this.outlineButtonForeColorNormal != value)
				{
					this.outlineButtonForeColorNormal = value;
					// The slot is written before PropertyChanged is raised, so handlers of that
					// event see paneService already holding the new color.
					this.paneService[StyleColor.OutlineButtonForeNormal] = new ColorF(value);
					this.OnPropertyChanged("OutlineButtonForeColorNormal");
				}
			}
		}

		/// <summary>
		/// Default is DarkGray, the same constant ResetOutlineButtonForeColorNormal assigns.
		/// </summary>
		protected internal bool ShouldSerializeOutlineButtonForeColorNormal()
		{
			return this.outlineButtonForeColorNormal != C1FlexViewerPane.DarkGray;
		}

		public void ResetOutlineButtonForeColorNormal()
		{
			this.OutlineButtonForeColorNormal = C1FlexViewerPane.DarkGray;
		}

		/// <summary>
		/// Background of the collapse button in the normal state, stored in the
		/// OutlineButtonBackNormal slot.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineButtonBackColorNormal", "The background color of the expand/collapse outline button in normal state."), C1Category("Colors")]
		public Color OutlineButtonBackColorNormal
		{
			get
			{
				return this.outlineButtonBackColorNormal;
			}
			set
			{
				if (this.outlineButtonBackColorNormal != value)
				{
					this.outlineButtonBackColorNormal = value;
					this.paneService[StyleColor.OutlineButtonBackNormal] = new ColorF(value);
					this.OnPropertyChanged("OutlineButtonBackColorNormal");
				}
			}
		}

		protected internal bool ShouldSerializeOutlineButtonBackColorNormal()
		{
			return this.outlineButtonBackColorNormal != C1FlexViewerPane.SelectionBackground;
		}

		public void ResetOutlineButtonBackColorNormal()
		{
			this.OutlineButtonBackColorNormal = C1FlexViewerPane.SelectionBackground;
		}

		/// <summary>
		/// Border of the collapse button in the normal state, stored in the
		/// OutlineButtonBorderNormal slot.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineButtonBorderColorNormal", "The border color of the expand/collapse outline button in normal state."), C1Category("Colors")]
		public Color OutlineButtonBorderColorNormal
		{
			get
			{
				return this.outlineButtonBorderColorNormal;
			}
			set
			{
				if (this.outlineButtonBorderColorNormal != value)
				{
					this.outlineButtonBorderColorNormal = value;
					this.paneService[StyleColor.OutlineButtonBorderNormal] = new ColorF(value);
					this.OnPropertyChanged("OutlineButtonBorderColorNormal");
				}
			}
		}

		protected internal bool ShouldSerializeOutlineButtonBorderColorNormal()
		{
			return this.outlineButtonBorderColorNormal != C1FlexViewerPane.SelectionText;
		}

		public void ResetOutlineButtonBorderColorNormal()
		{
			this.OutlineButtonBorderColorNormal = C1FlexViewerPane.SelectionText;
		}

		/// <summary>
		/// Foreground of the collapse button in the hot state. Its theme key is
		/// CollapseButton\Hot\ForeColor.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineButtonForeColorHot", "The foreground color of the expand/collapse outline button in 'hot' state."), C1Category("Colors")]
		public Color OutlineButtonForeColorHot
		{
			get
			{
				return this.outlineButtonForeColorHot;
			}
			set
			{
				if (this.outlineButtonForeColorHot != value)
				{
					this.outlineButtonForeColorHot = value;
					this.paneService[StyleColor.OutlineButtonForeHot] = new ColorF(value);
					this.OnPropertyChanged("OutlineButtonForeColorHot");
				}
			}
		}

		protected internal bool ShouldSerializeOutlineButtonForeColorHot()
		{
			return this.outlineButtonForeColorHot != C1FlexViewerPane.DarkGrayEdge;
		}

		public void ResetOutlineButtonForeColorHot()
		{
			this.OutlineButtonForeColorHot = C1FlexViewerPane.DarkGrayEdge;
		}

		/// <summary>
		/// Background of the collapse button in the hot state, stored in the OutlineButtonBackHot
		/// slot.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineButtonBackColorHot", "The background color of the expand/collapse outline button in 'hot' state."), C1Category("Colors")]
		public Color OutlineButtonBackColorHot
		{
			get
			{
				return this.outlineButtonBackColorHot;
			}
			set
			{
				if (this.outlineButtonBackColorHot != value)
				{
					this.outlineButtonBackColorHot = value;
					this.paneService[StyleColor.OutlineButtonBackHot] = new ColorF(value);
					this.OnPropertyChanged("OutlineButtonBackColorHot");
				}
			}
		}

		protected internal bool ShouldSerializeOutlineButtonBackColorHot()
		{
			return this.outlineButtonBackColorHot != C1FlexViewerPane.LightBlueSelect;
		}

		public void ResetOutlineButtonBackColorHot()
		{
			this.OutlineButtonBackColorHot = C1FlexViewerPane.LightBlueSelect;
		}

		/// <summary>
		/// Border of the collapse button in the hot state, stored in the OutlineButtonBorderHot
		/// slot.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineButtonBorderColorHot", "The border color of the expand/collapse outline button in 'hot' state."), C1Category("Colors")]
		public Color OutlineButtonBorderColorHot
		{
			get
			{
				return this.outlineButtonBorderColorHot;
			}
			set
			{
				if (this.outlineButtonBorderColorHot != value)
				{
					this.outlineButtonBorderColorHot = value;
					this.paneService[StyleColor.OutlineButtonBorderHot] = new ColorF(value);
					this.OnPropertyChanged("OutlineButtonBorderColorHot");
				}
			}
		}

		protected internal bool ShouldSerializeOutlineButtonBorderColorHot()
		{
			// Default is HotBackground. Resetting assigns that constant, so the value then stops
			// being serialized.
			return this.outlineButtonBorderColorHot != C1FlexViewerPane.HotBackground;
		}

		public void ResetOutlineButtonBorderColorHot()
		{
			this.OutlineButtonBorderColorHot = C1FlexViewerPane.HotBackground;
		}
	}
}
