/*
 * Keeps a table of named style entries and draws and measures cell text and images from those
 * styles' attributes. BaseStyle holds the default value for every attribute, and styles fetched by
 * name without a parent get "Normal" as their parent. A cell is drawn in this order: DrawCell,
 * then ProcessDrawCellFlags, then DrawString, which in turn uses the background image helpers,
 * GetClientRectangle, GetRectangles and DrawPlainString. Every text measure or draw first calls
 * SetDrawStringFormat, because all of them share the one static StringFormat. Remove and Clear
 * raise Changed through UpdateStyleTable.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using C1.Win.CybeLor;
using AttributeFlags = C1.Win.GaldaTia.Styles.AttributeFlags;
using AlignImageEnum = C1.Win.GaldaTia.Styles.AlignImageEnum;
using C1.Win.CybeLor.Localization;

#endregion

internal class StyleContext
{
	/// <summary>
	/// Default style returned by GetNormal; InitializeBaseStyle gives it a value for each attribute
	/// the drawing and measuring code reads.
	/// </summary>
	internal StyleEntry BaseStyle;
	/// <summary>
	/// Maps a style name to its StyleEntry; Add, Rename and Remove keep the key in step with the
	/// entry's name.
	/// </summary>
	internal Hashtable StyleTable;
	/// <summary>
	/// Shared by every instance and every call; SetDrawStringFormat rewrites its trimming, wrap,
	/// direction and alignment before each measure or draw, so it must be called right before
	/// DefaultFormat is used.
	/// </summary>
	protected static StringFormat DefaultFormat = new StringFormat();

	#region Constructor & initialization

	internal StyleContext()
	{
		StyleTable = new Hashtable();
		// BaseStyle must exist before InitializeBaseStyle fills it; as a virtual call from the
		// constructor, an override runs before any derived constructor body.
		BaseStyle = new StyleEntry(this, "Base", (StyleEntry)null);
		InitializeBaseStyle();
	}

	/// <summary>
	/// Value types matter because readers unbox them: Alpha and Spacing are read back with (int)
	/// casts, Opaque, Wrap and RTL with (bool), and BackColor and BackColor2 are cast to SolidBrush
	/// by GetBackgroundBrush.
	/// </summary>
	internal virtual void InitializeBaseStyle()
	{
		BaseStyle.Attributes.Add(AttributeFlags.BackColor, SystemBrushes.Window);
		BaseStyle.Attributes.Add(AttributeFlags.ForeColor, SystemBrushes.WindowText);
		BaseStyle.Attributes.Add(AttributeFlags.Opaque, true);
		BaseStyle.Attributes.Add(AttributeFlags.Font, Control.DefaultFont);
		BaseStyle.Attributes.Add(AttributeFlags.Trimming, StringTrimming.Character);
		BaseStyle.Attributes.Add(AttributeFlags.Wrap, false);
		BaseStyle.Attributes.Add(AttributeFlags.Margins, new Margins(0,0,0,0));
		BaseStyle.Attributes.Add(AttributeFlags.Padding, new Margins(0, 0, 0, 0));
		BaseStyle.Attributes.Add(AttributeFlags.Border, new BorderBase());
		BaseStyle.Attributes.Add(AttributeFlags.AlignHorz, AlignHorzEnum.General);
		BaseStyle.Attributes.Add(AttributeFlags.AlignVert, AlignVertEnum.Top);
		BaseStyle.Attributes.Add(AttributeFlags.AlignImage, AlignImageEnum.Stretch);
		BaseStyle.Attributes.Add(AttributeFlags.Spacing, 2);
		BaseStyle.Attributes.Add(AttributeFlags.BackgroundImage, null);
		BaseStyle.Attributes.Add(AttributeFlags.ForegroundImage, null);
		BaseStyle.Attributes.Add(AttributeFlags.ForegroundImagePos, ForeGroundPicturePositionEnum.LeftOfText);
		BaseStyle.Attributes.Add(AttributeFlags.Locked, false);
		BaseStyle.Attributes.Add(AttributeFlags.CellCondition, new System.Collections.ArrayList());
		BaseStyle.Attributes.Add(AttributeFlags.BackColor2, SystemBrushes.Window);
		BaseStyle.Attributes.Add(AttributeFlags.GammaCorrection, false);
		BaseStyle.Attributes.Add(AttributeFlags.GradientMode, GradientModeEnum.None);
		BaseStyle.Attributes.Add(AttributeFlags.Alpha, 255);
		BaseStyle.Attributes.Add(AttributeFlags.RTL, false);
	}

	#endregion

	#region Events and Event Handlers

	internal event StyleChangedHandler2 Changed;

	internal virtual void OnStyleChanged(StyleEventArgs a)
	{
		// Raised only when there are subscribers; with none the change goes unreported.
		if (Changed != null)
			Changed(this, a);
	}

	/// <summary>
	/// Remove and Clear pass null here rather than a specific entry.
	/// </summary>
	internal virtual void UpdateStyleTable(StyleEntry a)
	{
		StyleEventArgs e = new StyleEventArgs(a);
		OnStyleChanged(e);
		return;
	}

	#endregion

	#region Style List-related methods

	/// <summary>
	/// A null, empty or whitespace name gets the first free "StyleN" name, so the duplicate check
	/// is only needed for names given by the caller; for example, Add("  ", p) with Style1 taken
	/// yields Style2.
	/// </summary>
	internal StyleEntry Add(string name, StyleEntry parent)
	{
		// if name was not specified, generate it

		if (name == null || name.Trim().Length == 0)
			name = GetUnusedStyleName();

		// if style name already exists, throw

		else if (Contains(name))
			throw new Exception(Strings.DuplicateNameDetected);

		StyleEntry s = new StyleEntry( this, name, parent);

		StyleTable.Add(name, s);
		return s;
	}

	internal StyleEntry Add(string name, StyleEntry basestyle, StyleEntry parent)
	{
		// Hashtable.Clone is shallow, so reference values such as the Margins, BorderBase and
		// CellCondition list objects are shared between basestyle and the new style.
		StyleEntry newstyle = Add(name, parent);
		newstyle.Attributes = (Hashtable)basestyle.Attributes.Clone();
		newstyle.Flags = basestyle.Flags;
		return newstyle;
	}

	internal StyleEntry Add(string name, string parent)
	{
		// GetStyle creates the parent if it is missing, so this overload never fails for an
		// unknown parent name, only for a null or empty one.
		return Add(name, GetStyle(parent));
	}

	internal StyleEntry Add(string name)
	{
		return Add(name, (StyleEntry)null);
	}

	/// <summary>
	/// The entry is re-homed into this context; Hashtable.Add throws if its name is already a key.
	/// </summary>
	internal void Add(StyleEntry s)
	{
		s.Context = this;
		StyleTable.Add(s.Name, s);
	}

	internal StyleEntry Add()
	{
		return Add(null, (StyleEntry)null);
	}

	internal void Remove(string s)
	{
		Remove((StyleEntry)GetStyle(s));
	}

	internal void Remove(StyleEntry style)
	{
		// Children of the removed style are moved up to its parent before removal, so each child
		// keeps an inheritance chain.
		StyleEntry parent = style.GetParent();

		foreach (StyleEntry s in this.GetSubStyleCollection())
			if (s.GetParent() == style)
				s.SetParent(parent);

		StyleTable.Remove(style.Name2);
		UpdateStyleTable(null);
	}

	internal void Clear()
	{
		// BaseStyle is a separate field, so it survives Clear; only named styles are dropped.
		StyleTable.Clear();
		UpdateStyleTable(null);
	}

	/// <summary>
	/// Returns false only when a different style already owns new_name; renaming a style to its
	/// current name succeeds.
	/// </summary>
	internal bool Rename(StyleEntry s, string new_name)
	{
		StyleEntry n = (StyleEntry)StyleTable[new_name];

		if (n != null && n != s)
			return false;

		StyleTable.Remove(s.Name2);
		s.Name = new_name;
		StyleTable.Add(new_name, s);
		return true;
	}

	internal int Count()
	{
		return StyleTable.Count;
	}

	internal StyleEntry GetNormal()
	{
		return BaseStyle;
	}

	internal StyleEntry GetStyle(string name)
	{
		// Null and empty names throw, although whitespace-only names are accepted here.
		if (name == null || name.Length <= 0) throw new ArgumentNullException();
		if ((StyleEntry)StyleTable[name] == null)
		{
			// Missing names are created on demand: "Normal" gets no parent, any other name gets
			// "Normal" as parent, creating it first if needed; e.g. GetStyle("Header") on an empty
			// table adds two entries.
			if (name == "Normal")
			{
				StyleEntry s = new StyleEntry(this, "Normal", (StyleEntry)null);
				StyleTable.Add("Normal", s);
				return s;
			}

			StyleEntry p = GetStyle("Normal");
			StyleEntry t = new StyleEntry(this, name, p);
			StyleTable.Add(name, t);
			return t;
		}
		else
			return (StyleEntry)StyleTable[name];
	}

	internal bool Contains(string name)
	{
		return StyleTable.Contains(name);
	}

	/// <summary>
	/// This is the table's live Values collection, not a copy.
	/// </summary>
	internal ICollection GetSubStyleCollection()
	{
		return StyleTable.Values;
	}

	#endregion

	#region Rendering methods
	/// <summary>
	/// None and Horizontal both fall through to the Horizontal default; callers only ask when the
	/// mode is not None.
	/// </summary>
	LinearGradientMode GetLinearGradientMode(GradientModeEnum mode)
	{
		LinearGradientMode linearMode = LinearGradientMode.Horizontal;
		switch (mode)
		{
			case GradientModeEnum.BackwardDiagonal:
				linearMode = LinearGradientMode.BackwardDiagonal;
				break;
			case GradientModeEnum.ForwardDiagonal:
				linearMode = LinearGradientMode.ForwardDiagonal;
				break;
			case GradientModeEnum.Vertical:
				linearMode = LinearGradientMode.Vertical;
				break;
		}
		return linearMode;
	}
	internal Brush GetBackgroundBrush(StyleEntry cs, Rectangle bounds)
	{
		// LinearGradientBrush rejects an empty rectangle, so empty bounds get a plain system brush
		// instead.
		if (bounds.Width < 1 || bounds.Height < 1) return SystemBrushes.Control;

		Brush backbrush = (Brush)cs.GetAttribute(AttributeFlags.BackColor);
		int alpha = (int)cs.GetAttribute(AttributeFlags.Alpha);
		// The style's Alpha overrides the brush colour's alpha; e.g. Alpha 128 on an opaque Window
		// brush yields a new brush with A = 128, while the default 255 keeps the original brush.
		if (((SolidBrush)backbrush).Color.A != alpha)
		{
			backbrush = new SolidBrush(Color.FromArgb(alpha, ((SolidBrush)backbrush).Color));
		}

		GradientModeEnum mode = (GradientModeEnum)cs.GetAttribute(AttributeFlags.GradientMode);
		if (mode != GradientModeEnum.None)
		{
			SolidBrush back2brush = (SolidBrush)cs.GetAttribute(AttributeFlags.BackColor2);
			// Both gradient end colours get the same alpha, so a translucent style stays uniformly
			// translucent.
			if (back2brush.Color.A != alpha)
			{
				back2brush = new SolidBrush(Color.FromArgb(alpha, back2brush.Color));
			}

			LinearGradientBrush gbrush = new LinearGradientBrush(bounds, ((SolidBrush)backbrush).Color, back2brush.Color, GetLinearGradientMode(mode));
			gbrush.GammaCorrection = (bool)cs.GetAttribute(AttributeFlags.GammaCorrection);
			return gbrush;
		}

		return backbrush;
	}
	internal Rectangle ProcessDrawCellFlags(StyleEntry cs, Graphics g, Rectangle bounds, DrawCellFlags flags)
	{
		// Background is filled over the full bounds, before margins are removed, and only for
		// opaque styles.
		if ((flags & DrawCellFlags.Background) != 0 && (bool)cs.GetAttribute(AttributeFlags.Opaque))
		{
			Brush backbrush = GetBackgroundBrush(cs, bounds);
			g.FillRectangle(backbrush, bounds);
		}

		// Margins here are read from cs, as GetClientRectangle and the measure methods do, so the
		// border drawn here agrees with the measured size and the client rectangle.
		Margins margin = (Margins)cs.GetAttribute(AttributeFlags.Margins);
		bounds = Adjust(bounds, margin);

		BorderBase border = (BorderBase)cs.GetAttribute(AttributeFlags.Border);
		if ((flags & DrawCellFlags.Border) != 0)
			border.Draw(g, bounds); // draws border

		// The rectangle returned lies inside margins and border but still includes padding.
		bounds = border.InsetRectangle(bounds); // shrink the client rectangle
		return bounds;
	}

	
	/// <summary>
	/// Without flags only the content is drawn, with no background fill or border.
	/// </summary>
	internal virtual void DrawCell(StyleEntry cs, Graphics g, Rectangle bounds, String s)
	{
		DrawString(cs, g, bounds, s);
	}

	internal virtual void DrawCell(StyleEntry cs, Graphics g, Rectangle bounds, String s, DrawCellFlags flags)
	{
		bounds = ProcessDrawCellFlags(cs, g, bounds, flags);

		if ((flags & DrawCellFlags.Content) != 0)
			DrawString(cs, g, bounds, s);
	}

	internal virtual void DrawCell(StyleEntry cs, Graphics g, Rectangle bounds, Image img, DrawCellFlags flags)
	{
		bounds = ProcessDrawCellFlags(cs, g, bounds, flags);

		if ((flags & DrawCellFlags.Content) != 0)
			DrawString(cs, g, bounds, (string)null, img);
	}

	internal virtual void DrawBackgroundImage(StyleEntry cs, Graphics g, Rectangle bounds, Image pic)
	{
		// Stretch, Tile and Hide are handled directly; the rest use GetBackgroundImageBounds to
		// get a placed rectangle.
		AlignImageEnum AlignPic = (AlignImageEnum)cs.GetAttribute(AttributeFlags.AlignImage);
		switch (AlignPic)
		{
			case AlignImageEnum.Stretch:
				g.DrawImage(pic, bounds);
				return;

			case AlignImageEnum.Tile:
				// A TextureBrush tiles from the Graphics origin, not from the corner of bounds.
				TextureBrush texturebrush = new TextureBrush(pic);
				g.FillRectangle(texturebrush, bounds);
				texturebrush.Dispose();
				return;

			case AlignImageEnum.Hide:
				return;
		}
		Rectangle rbound = GetBackgroundImageBounds(cs, bounds, pic); // calculates, how many space picture occupies
		if (rbound.Width > 0 && rbound.Height > 0)
			if (AlignPic == AlignImageEnum.Scale)
				g.DrawImage(pic, rbound);
			else
			{
				// Non-scaled modes draw the image's top-left rbound-sized pixels unscaled, so an
				// image larger than the cell is cropped, not shrunk.
				Rectangle srcrect = new Rectangle(0, 0, rbound.Width, rbound.Height);
				g.DrawImage(pic, rbound, srcrect, GraphicsUnit.Pixel);
			}
	}
	
	internal virtual void DrawPlainString(StyleEntry cs, Graphics g, Rectangle bounds, String s)
	{
		// Empty text or an empty rectangle draws nothing.
		if (s.Length == 0 || bounds.Width <= 0 || bounds.Height <= 0) return;
		// get all needed parameters

		Font f = (Font)cs.GetAttribute(AttributeFlags.Font);
		Brush brush = (Brush)cs.GetAttribute(AttributeFlags.ForeColor);
		SetDrawStringFormat(cs, s);

		// draw the string using the foreground color

		g.DrawString(s, f, brush, bounds, (StringFormat)DefaultFormat);
		return;

	}

	internal virtual void DrawString(StyleEntry cs, Graphics g, Rectangle bounds, String s)
	{
		// don't draw anything and exit if the size is impossibly low

		if (bounds.Width <= 0 || bounds.Height <= 0)
			return;

		// or the background image and get needed parameters

		Image bgpic;
	
		if ((bgpic = (Image)cs.GetAttribute(AttributeFlags.BackgroundImage)) != null)
			DrawBackgroundImage(cs, g, bounds, bgpic);

		Image pic1 = (Image)cs.GetAttribute(AttributeFlags.ForegroundImage);
		ForeGroundPicturePositionEnum where = (ForeGroundPicturePositionEnum)cs.GetAttribute(AttributeFlags.ForegroundImagePos);

		bool StrValid = (s != null && s.Length > 0);

		// With text and no foreground image, or with TextOnly, the string fills the whole bounds
		// and the layout below is skipped.
		if (StrValid)
			if (pic1 == null || where == ForeGroundPicturePositionEnum.TextOnly)
			{
				DrawPlainString(cs, g, bounds, s);
				return;
			}

		Size size = Size.Empty, picSize = Size.Empty;

		if (pic1 != null)
			picSize = pic1.Size;

		// Padding, border and margins are removed here, so the image layout works inside the
		// client area.
		Rectangle client = GetClientRectangle(cs, bounds), picrect, strrect;
	
		strrect = client;
	
		// For side positions the text is measured in the width left after the picture; e.g. a
		// client width of 100 with a 16-pixel picture gives an 84-pixel layout width.
		if (((where != ForeGroundPicturePositionEnum.TopOfText) && (where != ForeGroundPicturePositionEnum.BottomOfText)))
			strrect.Width -= picSize.Width;

		if (StrValid)
		{
			SetDrawStringFormat(cs, s);
			Font fnt = (Font)cs.GetAttribute(AttributeFlags.Font);
			System.Drawing.SizeF bouds = strrect.Size;
			size = Size.Ceiling(g.MeasureString(s, fnt, bouds, DefaultFormat));
		}

		// calc string and image rectangles

		GetRectangles(cs, client, where, size, picSize, out strrect, out picrect);

		// if exists, draw the image in foreground

		if (pic1 != null && picrect.Left != picrect.Right && picrect.Top != picrect.Bottom)
			g.DrawImage(pic1, picrect);

		if (StrValid && strrect.Left != strrect.Right && strrect.Top != strrect.Bottom)
			DrawPlainString(cs, g, strrect, s);
	}


	internal virtual void DrawString(StyleEntry cs, Graphics g, Rectangle bounds, String s, Image pic)
	{
		if (bounds.Width <= 0 || bounds.Height <= 0) return;

		bool hasPic = pic != null;
		bool hasStr = s != null && s.Length > 0;

		// if there wasn't neither picture, nor a text, goodbye! (otherwise background image
		// if exists is unhandled)
		if (!hasPic && !hasStr) return;

		// with bgpicture, we need to handle the background image
		if (hasPic) DrawBackgroundImage(cs, g, bounds, pic);

		// When both are present the text area shrinks away from the side the picture occupies;
		// with only text it keeps the full bounds.
		if (hasPic && hasStr)
			bounds = GetForegroundBounds(cs, bounds, pic);

		// if there was a string, draw it
		if (hasStr) DrawPlainString(cs, g, bounds, s);
	}

	#endregion
	
	#region Measurement methods
	/// <summary>
	/// Horizontal margins, padding and border widths are added to the width only; the height is the
	/// bare text height, and empty text gives a height of 0; e.g. padding 2+2 and border 1+1 add 6
	/// to the width.
	/// </summary>
	internal virtual SizeF MeasureString(StyleEntry cs, Graphics g, SizeF layoutArea, String s, Image pic)
	{
		SizeF texsize = SizeF.Empty;

		int margin = 0;
		Margins marg;
		// count margins and paddings

		marg = (Margins)cs.GetAttribute(AttributeFlags.Margins);
		margin += marg.Left + marg.Right;
		marg = (Margins)cs.GetAttribute(AttributeFlags.Padding);
		margin += marg.Left + marg.Right;
		marg = ((BorderBase)cs.GetAttribute(AttributeFlags.Border)).GetMargins();
		margin += marg.Left + marg.Right;

		if (s != null && s.Length > 0)
		{
			// count the string width

			SetDrawStringFormat(cs, s);
			Font f1 = (Font)cs.GetAttribute(AttributeFlags.Font);
			texsize = g.MeasureString(s, f1, layoutArea, DefaultFormat);
		}
		texsize.Width += margin;
		return texsize;
	}

	internal virtual int MeasureStringWidth(StyleEntry cs, Graphics g, String s, Image pic)
	{
		int margin = 0;
		Margins marg;

		// count margins and paddings
		marg = (Margins)cs.GetAttribute(AttributeFlags.Margins);
		margin += marg.Left + marg.Right;
		marg = (Margins)cs.GetAttribute(AttributeFlags.Padding);
		margin += marg.Left + marg.Right;
		marg = ((BorderBase)cs.GetAttribute(AttributeFlags.Border)).GetMargins();
		margin += marg.Left + marg.Right;


		// count the string width
		int s_width = 0;
		if (s != null && s.Length > 0)
		{
			Font f1 = (Font)cs.GetAttribute(AttributeFlags.Font);
			// The unformatted measure is truncated and then given one extra pixel, so fractional
			// widths round up.
			s_width = (int)g.MeasureString(s, f1).Width + 1;
			margin += s_width;
		}

		// count the image width

		if (pic == null)
		{

			pic = (Image)cs.GetAttribute(AttributeFlags.ForegroundImage);

			if (pic == null)
				return margin;

			ForeGroundPicturePositionEnum pos = (ForeGroundPicturePositionEnum)cs.GetAttribute(AttributeFlags.ForegroundImagePos);

			if (pos == ForeGroundPicturePositionEnum.TopOfText || pos == ForeGroundPicturePositionEnum.BottomOfText)
				return margin;
			margin += pic.Width + 1;
		}
		else
		{
			AlignImageEnum align = (AlignImageEnum)cs.GetAttribute(AttributeFlags.AlignImage);
			int spacing = (int)cs.GetAttribute(AttributeFlags.Spacing);

			if (align == AlignImageEnum.Left || align == AlignImageEnum.Right)
				margin += pic.Width + spacing;

			// For stacked or scaled images only the part wider than the text counts; e.g. text 40
			// and image 60 add 20 more.
			if (align == AlignImageEnum.Top || align == AlignImageEnum.Bottom || align == AlignImageEnum.Scale)
				if (pic.Width > s_width)
					margin += pic.Width - s_width;
		}
		return margin;
	}
	
	/// <summary>
	/// layoutwidth bounds the wrapped text height; an image adds its height plus spacing when
	/// stacked, or only its excess over the text when beside or scaled.
	/// </summary>
	internal virtual int MeasureStringHeight(StyleEntry cs, Graphics g, int layoutwidth, String s, Image pic)
	{
		int margin = 0;
		Margins marg;
		int s_height = 0;
		// count margins and paddings
		marg = (Margins)cs.GetAttribute(AttributeFlags.Margins);
		margin += marg.Top + marg.Bottom;
		marg = (Margins)cs.GetAttribute(AttributeFlags.Padding);
		margin += marg.Top + marg.Bottom;
		marg = ((BorderBase)cs.GetAttribute(AttributeFlags.Border)).GetMargins();
		margin += marg.Top + marg.Bottom;

		if (s != null && s.Length > 0)
		{
			// count string height with respect to its wrapping
			SetDrawStringFormat(cs, s);
			Font f1 = (Font)cs.GetAttribute(AttributeFlags.Font);
			s_height = (int)g.MeasureString(s, f1, layoutwidth, DefaultFormat).Height;
			margin += s_height;
		}

		// count optional image height

		if (pic != null)
		{
			AlignImageEnum align = (AlignImageEnum)cs.GetAttribute(AttributeFlags.AlignImage);
			int spacing = (int)cs.GetAttribute(AttributeFlags.Spacing);
			
			if (align == AlignImageEnum.Top || align == AlignImageEnum.Bottom)
				margin += pic.Height + spacing;

			if (align == AlignImageEnum.Left || align == AlignImageEnum.Right || align == AlignImageEnum.Scale)
				if (pic.Height > s_height)
					margin += pic.Height - s_height;
		}

		return margin;
	}

	#endregion
	
	#region Adjust rectangle methods

	/// <summary>
	/// Margins come off first, then optional padding, then the border's own margins; with
	/// adjustpadding false the padding stays inside the result.
	/// </summary>
	internal Rectangle Adjust(StyleEntry cs, Rectangle rect, bool adjustpadding)
	{
		Margins mar = (Margins)cs.GetAttribute(AttributeFlags.Margins);

		rect = Adjust(rect, mar);
		if (adjustpadding)
		{
			mar = (Margins)cs.GetAttribute(AttributeFlags.Padding);
			rect = Adjust(rect, mar);
		}
		mar = ((BorderBase)cs.GetAttribute(AttributeFlags.Border)).GetMargins();
		rect = Adjust(rect, mar);
		return rect;
	}

	internal virtual Rectangle GetClientRectangle(StyleEntry cs, Rectangle rect)
	{
		return Adjust(cs, rect, true);// from the cell bounds, substract margins, border and padding
	}

	internal virtual Rectangle GetClientRectangle(StyleEntry cs, Graphics g, Rectangle rect)
	{
		return GetClientRectangle(cs, rect);// from the cell bounds, substract margins, border and padding
	}

	/// <summary>
	/// Narrows the span [low, high] to a width-sized span at the near, centre or far end, never
	/// outside the original span; other alignments leave it unchanged. E.g. 0..100 with width 30
	/// centred gives 35..65, while width 120 keeps 0..100.
	/// </summary>
	internal void AlignHorz(AlignHorzEnum align, ref int low, ref int high, int width)
	{
		int oldlow = low, oldhigh = high, newvalue = 0;
		switch (align)
		{
			case AlignHorzEnum.Near:
				newvalue = oldlow + width;
				if (newvalue < oldhigh) oldhigh = newvalue;
				break;

			case AlignHorzEnum.Center:
				newvalue = oldlow + (oldhigh - oldlow - width) / 2;
				if (newvalue > oldlow) oldlow = newvalue;
				newvalue = oldlow + width;
				if (newvalue < oldhigh) oldhigh = newvalue;
				break;

			case AlignHorzEnum.Far:
				newvalue = oldhigh - width;
				if (newvalue > oldlow) oldlow = newvalue;
				break;
		}
		low = oldlow; high = oldhigh;
	}

	internal void AlignHorz(AlignHorzEnum align, ref System.Drawing.Rectangle rect, int width)
	{
		int low = rect.Left, high = rect.Right;

		AlignHorz(align, ref low, ref high, width);

		rect.X = low;
		rect.Width = high - low;
	}

	/// <summary>
	/// Top and any value other than Center or Bottom map to Near.
	/// </summary>
	internal AlignHorzEnum AlignVertToHorz(AlignVertEnum align)
	{
		AlignHorzEnum horzalign = AlignHorzEnum.Near;

		switch (align)
		{
			case AlignVertEnum.Center:
				horzalign = AlignHorzEnum.Center;
				break;
			case AlignVertEnum.Bottom:
				horzalign = AlignHorzEnum.Far;
				break;
		}
		return horzalign;
	}

	/// <summary>
	/// Reuses the one-dimensional horizontal logic on the Y axis.
	/// </summary>
	internal void AlignVert(AlignVertEnum align, ref Rectangle rect, int height)
	{
		int low = rect.Top, high = rect.Bottom;

		AlignHorz(AlignVertToHorz(align), ref low, ref high, height);

		rect.Y = low;
		rect.Height = high - low;
	}

	internal void GetRectangles(StyleEntry cs, Rectangle rect, ForeGroundPicturePositionEnum where, Size strsize, Size picsize, 
		out Rectangle strrect, out Rectangle picrect)
	{

		strrect = rect;
		picrect = rect;

		int width = rect.Width, height = rect.Height;

		AlignHorzEnum halign = (AlignHorzEnum)cs.GetAttribute(AttributeFlags.AlignHorz);
		// The zero value and Justify are laid out as Near.
		if (halign == 0 || halign == AlignHorzEnum.Justify) halign = AlignHorzEnum.Near;
		AlignVertEnum valign = (AlignVertEnum)cs.GetAttribute(AttributeFlags.AlignVert);

		switch (where)
		{
			case ForeGroundPicturePositionEnum.Near:
				
				// The picture sits at the left edge; if it is not narrower than the area the text
				// gets zero width at the right edge and is not drawn.
				if (picsize.Width < width)
				{
					picrect.Width = picsize.Width;
					strrect.X = picrect.Right + 1;
					strrect.Width -= picsize.Width;
					AlignHorz(halign, ref strrect, strsize.Width);

				}
				else
				{
					strrect.X = rect.Right;
					strrect.Width = 0;
				}

				AlignVert(valign, ref picrect, picsize.Height);
				AlignVert(valign, ref strrect, strsize.Height);
				return;


			case ForeGroundPicturePositionEnum.Far:

				
				// Mirror of Near: the picture is placed at the right edge and the text fills what
				// lies to its left.
				if (picsize.Width < width)
				{
					picrect.X = rect.Right - picsize.Width;
					picrect.Width = picsize.Width;
					strrect.Width = picrect.Left - strrect.Left;
					AlignHorz(halign, ref strrect, strsize.Width);
				}
				else
				{
					strrect.X = rect.Right;
					strrect.Width = 0;
				}

				AlignVert(valign, ref picrect, picsize.Height);
				AlignVert(valign, ref strrect, strsize.Height);
				return;

			case ForeGroundPicturePositionEnum.LeftOfText:

				// If text, picture and a 1-pixel gap fit, they are aligned as one block; e.g.
				// width 100, text 40 and picture 16 centred put the picture at 21 and the text at
				// 38 with width 41.
				if (strsize.Width + picsize.Width + 1 < width)
				{
					int x = picrect.Left, x1 = strrect.Right;
					AlignHorz(halign, ref x, ref x1, strsize.Width + picsize.Width + 1);
					picrect.X = x;
					picrect.Width = picsize.Width;
					strrect.X = picrect.Right + 1;
					strrect.Width = strsize.Width + 1;
				}
				else
					if (picsize.Width < width)
				{
					picrect.Width = picsize.Width;
					strrect.X = picrect.Right + 1;
					strrect.Width = width - picsize.Width - 1;
					AlignHorz(halign, ref strrect, strsize.Width);
				}
				else
				{
					strrect.X = rect.Right;
					strrect.Width = 0;
				}

				AlignVert(valign, ref picrect, picsize.Height);
				AlignVert(valign, ref strrect, strsize.Height);
				return;


			case ForeGroundPicturePositionEnum.RightOfText:

				// Here the block aligned is text plus picture without the gap; the text takes the
				// start of the block and the picture its end.
				if (strsize.Width + picsize.Width + 1 < width)
				{
					int x1 = strrect.Left, x2 = picrect.Right;
					AlignHorz(halign, ref x1, ref x2, strsize.Width + picsize.Width);
					strrect.X = x1;
					strrect.Width = strsize.Width;
					picrect.X = x2 - picsize.Width;
					picrect.Width = picsize.Width;
				}
				else
					if (picsize.Width < width)
				{
					picrect.X = rect.Right - picsize.Width - 1;
					picrect.Width = picsize.Width;
					strrect.Width = picrect.Left - rect.Left - 1;
					AlignHorz(halign, ref strrect, strsize.Width);
				}
				else
				{
					strrect.X = rect.Right;
					strrect.Width = 0;
				}

				AlignVert(valign, ref picrect, picsize.Height);
				AlignVert(valign, ref strrect, strsize.Height);
				return;

			case ForeGroundPicturePositionEnum.TopOfText:
				{

					// Each part is aligned across separately, then their combined height is
					// aligned down the area; the text is dropped if the picture reaches the
					// bottom.
					AlignHorz(halign, ref strrect, strsize.Width);
					AlignHorz(halign, ref picrect, picsize.Width);

					int y = picrect.Top, y1 = strrect.Bottom;

					AlignHorz(AlignVertToHorz(valign), ref y, ref y1, strsize.Height + picsize.Height);

					picrect.Y = y;
					if (picrect.Top + picsize.Height < rect.Bottom)
					{
						picrect.Height = picsize.Height;
						strrect.Y = y1 - strsize.Height;
						strrect.Height = strsize.Height;
					}
					else
					{
						strrect.Y = rect.Bottom;
						strrect.Height = 0;
					}
				
					return;
				}


			case ForeGroundPicturePositionEnum.BottomOfText:
				{

					// Like TopOfText with the order swapped and a 1-pixel gap above the picture;
					// the picture is dropped if the text reaches the bottom.
					AlignHorz(halign, ref strrect, strsize.Width);
					AlignHorz(halign, ref picrect, picsize.Width);

					int x = strrect.Top, x2 = picrect.Bottom;
					AlignHorz(AlignVertToHorz(valign), ref x, ref x2, strsize.Height + picsize.Height);

					strrect.Y = x;
					if (strrect.Top + strsize.Height < rect.Bottom)
					{
						strrect.Height = strsize.Height;
						picrect.Y = strrect.Bottom + 1;
						picrect.Height = picsize.Height;
					}
					else
					{
						picrect.Y = rect.Bottom;
						picrect.Height = 0;
					}
				
					return;
				}

			case ForeGroundPicturePositionEnum.PictureOnly:
				AlignHorz(halign, ref picrect, picsize.Width);
				AlignVert(valign, ref picrect, picsize.Height);
				strrect = Rectangle.Empty;
				return;

			case ForeGroundPicturePositionEnum.TextOnly:
				AlignHorz(halign, ref strrect, strsize.Width); 
				AlignVert(valign, ref strrect, strsize.Height);
				picrect = Rectangle.Empty;
				return;
		}
	}

	
	
	/// <summary>
	/// Hide, Stretch and Tile use the whole area; the other modes first clip the image size to the
	/// area and then offset it.
	/// </summary>
	internal virtual Rectangle GetBackgroundImageBounds(StyleEntry cs, Rectangle bounds, Image pic)
	{
		AlignImageEnum AlignPic = (AlignImageEnum)cs.GetAttribute(AttributeFlags.AlignImage);
		switch (AlignPic)
		{
			case AlignImageEnum.Hide:
			case AlignImageEnum.Stretch:
			case AlignImageEnum.Tile:
				return bounds;
		}
		
		// remaining modes - 

		Rectangle rbound = bounds;
		Size s = pic.Size;

		if (s.Width < rbound.Width)
			rbound.Width = s.Width;
		if (s.Height < rbound.Height)
			rbound.Height = s.Height;

		int hdiff = bounds.Height - rbound.Height;
		int wdiff = bounds.Width - rbound.Width;

		switch (AlignPic)
		{
			case AlignImageEnum.Left:
				rbound.Offset(0, hdiff / 2);
				break;
			case AlignImageEnum.Top:
				rbound.Offset(wdiff / 2, 0);
				break;
			case AlignImageEnum.Right:
				rbound.Offset(wdiff, hdiff / 2);
				break;
			case AlignImageEnum.Bottom:
				rbound.Offset(wdiff / 2, hdiff);
				break;
			case AlignImageEnum.Center:
				rbound.Offset(wdiff / 2, hdiff / 2);
				break;
			case AlignImageEnum.Scale:
				// Scale keeps the aspect ratio within the already clipped size, so it never
				// enlarges; e.g. a 200x50 image in 100x100 becomes 100x25, offset by (0, 37).
				if (rbound.Width * s.Height > rbound.Height * s.Width)
					rbound.Width = rbound.Height * s.Width / s.Height;
				else
					rbound.Height = rbound.Width * s.Height / s.Width;
				hdiff = bounds.Height - rbound.Height;
				wdiff = bounds.Width - rbound.Width;
				rbound.Offset(wdiff / 2, hdiff / 2);
				break;
		}
		return rbound;
	}

	/// <summary>
	/// Removes the image plus spacing from the side the image occupies; e.g. Left with a 16-pixel
	/// image and spacing 2 moves X by 18 and narrows by 18. Center, Scale and Hide keep the full
	/// bounds.
	/// </summary>
	internal virtual Rectangle GetForegroundBounds(StyleEntry cs, Rectangle bounds, Image pic)
	{
		AlignImageEnum AlignPic = (AlignImageEnum)cs.GetAttribute(AttributeFlags.AlignImage);

		if (AlignPic == AlignImageEnum.Stretch || AlignPic == AlignImageEnum.Tile)
			return bounds;//just return bounds, because image fills the whole bouding rectangle

		int spacing = (int)cs.GetAttribute(AttributeFlags.Spacing);
		int o1 = pic.Width + spacing, o2 = pic.Height + spacing;

		Rectangle b = bounds;

		switch (AlignPic)
		{
			case AlignImageEnum.Left:
				b.X += o1;
				b.Width -= o1;
				break;
			case AlignImageEnum.Top:
				b.Y += o2;
				b.Height -= o2;
				break;
			case AlignImageEnum.Right:
				b.Width -= o1;
				break;
			case AlignImageEnum.Bottom:
				b.Height -= o2;
				break;
		}
		return b;
	}

	
	#endregion

	#region Utility methods

	/// <summary>
	/// Tries Style1, Style2 and so on and returns the first absent name; the invariant culture
	/// keeps the digits plain.
	/// </summary>
	internal virtual string GetUnusedStyleName()
	{
		int count = 1;

		while (true)
		{
			string str = "Style" + count.ToString(CultureInfo.InvariantCulture);

			if (!Contains(str))
				return str;

			count += 1;
		}
	}

	internal virtual void SetDrawStringFormat(StyleEntry cs, string s)
	{// Common options for all sizing and rendering calls

		// Trimming and wrap come from the style; NoWrap is set exactly when Wrap is false.
		DefaultFormat.Trimming = (StringTrimming)cs.GetAttribute(AttributeFlags.Trimming);

		if ((bool)cs.GetAttribute(AttributeFlags.Wrap))
			DefaultFormat.FormatFlags &= ~StringFormatFlags.NoWrap;
		else
			DefaultFormat.FormatFlags |= StringFormatFlags.NoWrap;

		// Opting for RTL

		if ((bool)cs.GetAttribute(AttributeFlags.RTL))
		{
			DefaultFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
			if (!cs.HasAttribute(AttributeFlags.AlignHorz))
				DefaultFormat.Alignment = StringAlignment.Near;
		}
		else
			DefaultFormat.FormatFlags &= ~StringFormatFlags.DirectionRightToLeft;

		// besides setting the flags, the TextAlign must be specified
		// stringformat has own alignment separated to Alignment and LineAlignment
		// cell style has one attribute - TextAlign
		// this next section is for mapping betwwen these
		switch ((AlignHorzEnum)cs.GetAttribute(AttributeFlags.AlignHorz))
		{
			case AlignHorzEnum.Near:
				DefaultFormat.Alignment = StringAlignment.Near;
				break;
			case AlignHorzEnum.Far:
				DefaultFormat.Alignment = StringAlignment.Far;
				break;
			case AlignHorzEnum.Center:
				DefaultFormat.Alignment = StringAlignment.Center;
				break;
			case AlignHorzEnum.Justify:
				DefaultFormat.Alignment = StringAlignment.Near;
				break;
			case AlignHorzEnum.General:
				DefaultFormat.Alignment = GetHorizontalScrollingDefaultAlign(s);
				break;
		}
		// AlignVert values other than the three listed leave LineAlignment as the previous call
		// set it.
		switch ((AlignVertEnum)cs.GetAttribute(AttributeFlags.AlignVert))
		{
			case AlignVertEnum.Top:
				DefaultFormat.LineAlignment = StringAlignment.Near;
				break;
			case AlignVertEnum.Center:
				DefaultFormat.LineAlignment = StringAlignment.Center;
				break;
			case AlignVertEnum.Bottom:
				DefaultFormat.LineAlignment = StringAlignment.Far;
				break;
		}
	}

	/// <summary>
	/// For General alignment, text that parses as a number, with one trailing percent sign allowed,
	/// is right-aligned; e.g. " 12.5% " gives Far and "abc" gives Near. TryParse uses the current
	/// culture.
	/// </summary>
	protected virtual StringAlignment GetHorizontalScrollingDefaultAlign(string s)
	{
		try
		{
			if ((s != null) && (s.Length > 0))
			{
				double d;
				string str = s.Trim();
				if (str.EndsWith("%")) str = str.Substring(0, str.Length - 1);
				if (Double.TryParse(str, out d))
					return StringAlignment.Far;
			}
		}
		catch { }
		return StringAlignment.Near;
	}


	/// <summary>
	/// Shrinks rect by the given margins; margins larger than rect give a negative width or height,
	/// which the draw methods treat as nothing to draw.
	/// </summary>
	internal static Rectangle Adjust(Rectangle rect, Margins margin)
	{
		rect.X += margin.Left;
		rect.Y += margin.Top;
		rect.Width -= (margin.Left+margin.Right);
		rect.Height -= (margin.Top+margin.Bottom);
		return rect;
	}

	#endregion

	#region Debug

	/// <summary>
	/// Prints the table count, then BaseStyle, then every table entry to the console.
	/// </summary>
	internal void DebugInfo()
	{
		Console.WriteLine("=============================================");
		Console.WriteLine("Style Context with {0} styles", StyleTable.Count);

		Console.WriteLine("=============================================");

		GetNormal().DumpToConsole();

		Console.WriteLine("=============================================");

		foreach (StyleEntry s in this.GetSubStyleCollection())
			s.DumpToConsole();

		Console.WriteLine("=============================================\n\n");
	}

	#endregion

}
