/*
 * Applies a theme object to the grid, or removes it when the theme is null. ThemeChanged stores
 * the theme. A null theme resets every style, row picture and color to fixed defaults. Otherwise a
 * ThemeReader is kept in _themeReader and its VisualStyle entry is read: a stock value resets the
 * styles and assigns that VisualStyle, while Custom hands the reader to ApplyBaseProperties, which
 * reads colors, font, pictures and each named style from backslash-separated keys. Both paths end
 * by refreshing cells, row height, views, caption height and layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using C1.Win.C1Themes.Shared;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	public partial class GaldaTia : BaseGrid.Frame, IC1ThemeControl
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ThemeChanged(object theme)
		{
			_theme = theme;
			// The null branch restores the defaults and returns early, so none of the reader-based
			// code below runs for it.
			if (theme == null)
			{
				_themeReader = null;
				ResetThemeFont();

				// style
				Style.Reset();
				// editor style
				EditorStyle.Reset();
				// EvenRowStyle
				EvenRowStyle.Reset();
				// FilterBarStyle
				FilterBarStyle.Reset();
				// FilterWatermarkStyle
				FilterWatermarkStyle.Reset();
				// FooterStyle
				FooterStyle.Reset();
				// GroupStyle
				GroupStyle.Reset();
				// After its reset, the group area is drawn without borders.
				GroupStyle.Borders.BorderType = BorderTypeEnum.None;
				// HeadingStyle
				HeadingStyle.Reset();
				// The heading gets only a one-pixel right and bottom edge in ControlDark, so
				// adjacent headings share a single dividing line.
				HeadingStyle.BackColor = SystemColors.Control;
				HeadingStyle.Borders.Left = 0;
				HeadingStyle.Borders.Top = 0;
				HeadingStyle.Borders.Bottom = 1;
				HeadingStyle.Borders.Right = 1;
				HeadingStyle.Borders.Color = SystemColors.ControlDark;
				HeadingStyle.Borders.BorderType = BorderTypeEnum.Flat;
				HeadingStyle.ConditionsEnabled = true;
				// HighLightRowStyle
				HighLightRowStyle.Reset();
				HighLightRowStyle.BackColor = SystemColors.Highlight;
				// InactiveStyle
				InactiveStyle.Reset();
				// OddRowStyle
				OddRowStyle.Reset();
				// RecordSelectorStyle
				RecordSelectorStyle.Reset();
				// SelectedStyle
				SelectedStyle.Reset();
				// Selected cells use the system highlight color pair, so selection follows the
				// user's Windows colors.
				SelectedStyle.BackColor = SystemColors.Highlight;
				SelectedStyle.ForeColor = SystemColors.HighlightText;
				// RowSelectorStyle
				RowSelectorStyle.Reset();
				// Row and column selectors keep a flat border with no left or top edge; the other
				// sides stay as Reset left them.
				RowSelectorStyle.Borders.BorderType = BorderTypeEnum.Flat;
				RowSelectorStyle.Borders.Left = 0;
				RowSelectorStyle.Borders.Top = 0;
				// ColumnSelectorStyle
				ColumnSelectorStyle.Reset();
				ColumnSelectorStyle.Borders.BorderType = BorderTypeEnum.Flat;
				ColumnSelectorStyle.Borders.Left = 0;
				ColumnSelectorStyle.Borders.Top = 0;
				ColumnSelectorStyle.ConditionsEnabled = true;
				// HeadingHotStyle
				HeadingHotStyle.Reset();
				// HeadingHotStyle copies HeadingStyle's defaults, so a heading under the mouse
				// looks the same as an idle one.
				HeadingHotStyle.BackColor = SystemColors.Control;
				HeadingHotStyle.Borders.Left = 0;
				HeadingHotStyle.Borders.Top = 0;
				HeadingHotStyle.Borders.Bottom = 1;
				HeadingHotStyle.Borders.Right = 1;
				HeadingHotStyle.Borders.Color = SystemColors.ControlDark;
				HeadingHotStyle.Borders.BorderType = BorderTypeEnum.Flat;
				HeadingHotStyle.ConditionsEnabled = true;
				RefreshCellDisplays();
				ResetVisualStyle();
				// Clearing the pictures stops indicator images from an earlier theme from carrying
				// over.
				PictureAddnewRow = null;
				PictureCurrentRow = null;
				PictureFilterBar = null;
				PictureFooterRow = null;
				PictureHeaderRow = null;
				PictureModifiedRow = null;
				PictureStandardRow = null;
				ResetViewGridStyles();

				// colors
				ForeColor = SystemColors.ControlText;
				// Only this null path resets BorderColor; the stock VisualStyle path further down
				// leaves the current border color in place.
				BorderColor = SystemColors.WindowFrame;
				CollapseColor = Color.Black;
				ExpandColor = Color.Black;
				RowDivider.Style = LineStyleEnum.Single;
				RowDivider.Color = Color.DarkGray;
				RowSubDividerColor = Color.DarkGray;

				// This is the same closing sequence the themed path runs after OnSpecialTheme.
				ResetRowHeight();
				BeginViewsUpdate();
				EndViewsUpdate();
				ApplyCaptionStyleHeight();

				UpdateLayout();
				return;
			}

			ThemeReader reader = new ThemeReader(theme);
			_themeReader = reader;
			// A missing key also yields Custom, so a theme with no VisualStyle entry is read in
			// full by ApplyBaseProperties.
			VisualStyle vs = reader.GetEnum<VisualStyle>("GaldaTia\\VisualStyle", VisualStyle.Custom);
			if (vs != VisualStyle.Custom)
			{
				// reset styles & images
				Style.Reset();
				EditorStyle.Reset();
				EvenRowStyle.Reset();
				FilterBarStyle.Reset();
				FilterWatermarkStyle.Reset();
				FooterStyle.Reset();
				GroupStyle.Reset();
				HeadingStyle.Reset();
				HighLightRowStyle.Reset();
				InactiveStyle.Reset();
				OddRowStyle.Reset();
				RecordSelectorStyle.Reset();
				SelectedStyle.Reset();
				RowSelectorStyle.Reset();
				ColumnSelectorStyle.Reset();
				HeadingHotStyle.Reset();
				RefreshCellDisplays();
				PictureAddnewRow = null;
				PictureCurrentRow = null;
				PictureFilterBar = null;
				PictureFooterRow = null;
				PictureHeaderRow = null;
				PictureModifiedRow = null;
				PictureStandardRow = null;
				ResetViewGridStyles();

				// colors
				ForeColor = SystemColors.ControlText;
				CollapseColor = Color.Black;
				ExpandColor = Color.Black;
				RowDivider.Style = LineStyleEnum.Single;
				RowDivider.Color = Color.DarkGray;
				RowSubDividerColor = Color.DarkGray;

				// set stock VisualStyle
				VisualStyle = vs;
			}
			else
			{
				// set stock VisualStyle
				VisualStyle = VisualStyle.Office2010Blue;
				// set custom VisualStyle
				VisualStyle = VisualStyle.Custom;
				// read everything
				ApplyBaseProperties(reader);
			}

			// OnSpecialTheme runs for both the stock and the custom path, after their own settings
			// and before the shared refresh.
			OnSpecialTheme(theme);

			RefreshCellDisplays();
			ResetRowHeight();
			BeginViewsUpdate();
			EndViewsUpdate();
			ApplyCaptionStyleHeight();

			UpdateLayout();
		}

		private void ApplyBaseProperties(ThemeReader reader)
		{
			// control
			Color value = reader.GetColor("GaldaTia\\BaseControlProperties\\BackColor", SystemColors.Control);
			// Control.BackColor throws ArgumentException for a partly transparent color on a
			// control that does not support one. The retry forces the alpha to 255: for example,
			// ARGB (128, 10, 20, 30) becomes (255, 10, 20, 30).
			try
			{
				BackColor = value;
			}
			catch (ArgumentException)
			{
				BackColor = Color.FromArgb(255, value);
			}
			// The current BorderColor is the fallback, so a theme without this key keeps whatever
			// border color is already set.
			BorderColor = reader.GetColor("GaldaTia\\BaseControlProperties\\BorderColor", BorderColor);
			ForeColor = reader.GetColor("GaldaTia\\BaseControlProperties\\ForeColor", SystemColors.ControlText);
			// The font is taken only when the Normal style defines one, and it is also stored in
			// headingFont; otherwise the theme font is reset.
			if (reader.HasValue("GaldaTia\\Styles\\Normal\\Font"))
			{
				// Font
				Font = headingFont = reader.GetFont("GaldaTia\\Styles\\Normal\\Font");
			}
			else
			{
				ResetThemeFont();
			}

			CollapseColor = reader.GetColor("GaldaTia\\BaseControlProperties\\CollapseColor", Color.Black);
			ExpandColor = reader.GetColor("GaldaTia\\BaseControlProperties\\ExpandColor", Color.Black);

			RowDivider.Style = reader.GetEnum<LineStyleEnum>("GaldaTia\\BaseControlProperties\\RowDividerProperties\\Style", LineStyleEnum.Single);
			RowDivider.Color = reader.GetColor("GaldaTia\\BaseControlProperties\\RowDividerProperties\\Color", Color.DarkGray);
			RowSubDividerColor = reader.GetColor("GaldaTia\\BaseControlProperties\\RowDividerProperties\\SubDividerColor", Color.DarkGray);

			// images
			PictureAddnewRow = reader.GetImage("GaldaTia\\Pictures\\AddnewRow", (Image)null);
			// Each missing picture key yields null, which clears any picture set earlier instead
			// of keeping it.
			PictureCurrentRow = reader.GetImage("GaldaTia\\Pictures\\CurrentRow", (Image)null);
			PictureFilterBar = reader.GetImage("GaldaTia\\Pictures\\FilterBar", (Image)null);
			PictureFooterRow = reader.GetImage("GaldaTia\\Pictures\\FooterRow", (Image)null);
			PictureHeaderRow = reader.GetImage("GaldaTia\\Pictures\\HeaderRow", (Image)null);
			PictureModifiedRow = reader.GetImage("GaldaTia\\Pictures\\ModifiedRow", (Image)null);
			PictureStandardRow = reader.GetImage("GaldaTia\\Pictures\\StandardRow", (Image)null);

			// styles
			LoadStyle(reader, Style, "GaldaTia\\Styles\\Normal\\");
			// Each call gets one style object and a prefix that ends in a backslash and names that
			// style under Styles.
			LoadStyle(reader, EditorStyle, "GaldaTia\\Styles\\Editor\\");
			LoadStyle(reader, EvenRowStyle, "GaldaTia\\Styles\\EvenRow\\");
			LoadStyle(reader, FilterBarStyle, "GaldaTia\\Styles\\FilterBar\\");
			LoadStyle(reader, FilterWatermarkStyle, "GaldaTia\\Styles\\FilterWatermark\\");
			LoadStyle(reader, FooterStyle, "GaldaTia\\Styles\\Footer\\");
			LoadStyle(reader, GroupStyle, "GaldaTia\\Styles\\Group\\");
			LoadStyle(reader, HeadingStyle, "GaldaTia\\Styles\\Heading\\");
			LoadStyle(reader, HighLightRowStyle, "GaldaTia\\Styles\\HighLightRow\\");
			LoadStyle(reader, InactiveStyle, "GaldaTia\\Styles\\Inactive\\");
			LoadStyle(reader, OddRowStyle, "GaldaTia\\Styles\\OddRow\\");
			LoadStyle(reader, RecordSelectorStyle, "GaldaTia\\Styles\\RecordSelector\\");
			LoadStyle(reader, SelectedStyle, "GaldaTia\\Styles\\Selected\\");
			LoadStyle(reader, RowSelectorStyle, "GaldaTia\\Styles\\RowSelector\\");
			LoadStyle(reader, ColumnSelectorStyle, "GaldaTia\\Styles\\ColumnSelector\\");
			LoadStyle(reader, HeadingHotStyle, "GaldaTia\\Styles\\HeadingHot\\");
		}
		/// <summary>
		/// Event raised when the BorderColor property has changed.
		/// </summary>
		[C1Description("Common.BorderColorChanged", "Occurs when the BorderColor property has changed.")]
		[C1Category("Property Changed")]
		public event EventHandler BorderColorChanged;

		/// <summary>
		/// Raises the <see cref="BorderColorChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnBorderColorChanged(EventArgs e)
		{
			// The event is raised only when there are subscribers.
			if (BorderColorChanged != null)
				BorderColorChanged(this, e);
		}
	}
}
