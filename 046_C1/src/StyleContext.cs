/*
 * Keeps a registry of named grid styles under one root style and uses their attributes to measure
 * and paint cell frames, text and images. Styles are created, looked up, renamed and deleted
 * through the NamedStyles table, and each removal raises StyleModified. Drawing runs from
 * DrawCellContent through DrawCellFrame, which fills the background and border and returns the
 * inner rectangle, to DrawCellBody, which places images and text. Measuring and drawing text both
 * read one static StringFormat, and ApplyStringFormat rewrites it from the style. So
 * ApplyStringFormat must run before each MeasureString or DrawCellString call, and every instance
 * shares what it sets.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Printing;
using C1.Win.GaldaTia.Styles;
using C1.Win.GaldaTia;
using System.Drawing.Drawing2D;
using C1.Win.GaldaTia.Localization;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Linq;

/// <summary>
/// Both the registry and the rendering helpers read attributes through GridStyle.GetAttribute, so a
/// style's values come from its own table or from the parents it names.
/// </summary>
internal class StyleContext 
{

	// The default style
	internal GridStyle RootStyle;


	// The collection of styles
	internal Hashtable NamedStyles;

	// The default string format object
	protected static StringFormat TextFormat = new StringFormat();
	/// <summary>
	/// Backing field for MeasureWithGraphics. It starts false, which makes TextRenderer the main
	/// way text is measured and drawn.
	/// </summary>
	bool bOldMeasureStringUsing;

	/// <summary>
	/// Counter behind GenerateStyleName. It only grows, so numbers handed out once are not reused
	/// after a style is deleted or the table is cleared.
	/// </summary>
	long nextStyleNumber = 1;

	/// <summary>
	/// NamedStyles is built before RootStyle because the root's constructor gets this context.
	/// InitializeDefaults is virtual and runs here, so an override runs before any derived
	/// constructor body.
	/// </summary>
	internal StyleContext()
	{
		bOldMeasureStringUsing = false;

		NamedStyles = new Hashtable();
		RootStyle = new GridStyle(this, "Base", null);
		InitializeDefaults();
	}

	/// <summary>
	/// When true, measuring also calls Graphics.MeasureString and keeps the larger result, and
	/// drawing always uses Graphics.DrawString. When false, TextRenderer is used wherever
	/// ConvertFormatFlags can map the format.
	/// </summary>
	internal bool MeasureWithGraphics
	{
		get
		{
			return bOldMeasureStringUsing;
		}
		set 
		{
			bOldMeasureStringUsing = value;
		}
	}

	#region event StyleChanged
	/// <summary>
	/// Delegate field behind the StyleModified accessors. It is null until the first handler is
	/// added.
	/// </summary>
	private GridEventHandler StyleChanged;
	#endregion

	/// <summary>
	/// Fills the root's value table so any attribute that no other style sets still resolves to a
	/// value. Hashtable.Add throws on a key it already has, so running this twice on the same root
	/// throws.
	/// </summary>
	internal virtual void InitializeDefaults()
	{
		// default values for attributes
		RootStyle.Values.Add(AttributeFlags.BackColor, SystemBrushes.Window);
		RootStyle.Values.Add(AttributeFlags.ForeColor, SystemBrushes.WindowText);
		RootStyle.Values.Add(AttributeFlags.Opaque, true);
		RootStyle.Values.Add(AttributeFlags.Font, System.Windows.Forms.Control.DefaultFont);
		RootStyle.Values.Add(AttributeFlags.Trimming, StringTrimming.Character);
		RootStyle.Values.Add(AttributeFlags.WrapText, TextWrapping.NoWrap);
		RootStyle.Values.Add(AttributeFlags.Margins, new Margins(0, 0, 0, 0));
		RootStyle.Values.Add(AttributeFlags.Padding, new Margins(0, 0, 0, 0));
		RootStyle.Values.Add(AttributeFlags.Border, new BorderBase());
		RootStyle.Values.Add(AttributeFlags.AlignHorz, AlignHorzEnum.General);
		RootStyle.Values.Add(AttributeFlags.AlignVert, AlignVertEnum.Top);
		RootStyle.Values.Add(AttributeFlags.AlignImage, AlignImageEnum.Stretch);
		RootStyle.Values.Add(AttributeFlags.Spacing, 2);
		RootStyle.Values.Add(AttributeFlags.BackgroundImage, null);
		RootStyle.Values.Add(AttributeFlags.ForegroundImage, null);
		RootStyle.Values.Add(AttributeFlags.ForegroundImagePos, ForeGroundPicturePositionEnum.LeftOfText);
		RootStyle.Values.Add(AttributeFlags.Locked, false);
		RootStyle.Values.Add(AttributeFlags.CellCondition, new ArrayList());
		RootStyle.Values.Add(AttributeFlags.RTL, false);
		RootStyle.Values.Add(AttributeFlags.BackColor2, SystemBrushes.Window);
		RootStyle.Values.Add(AttributeFlags.GammaCorrection, false);
		RootStyle.Values.Add(AttributeFlags.GradientMode, GradientModeEnum.None);
		RootStyle.Values.Add(AttributeFlags.Alpha, 255);
		RootStyle.Values.Add(AttributeFlags.MarqueeBorderColor, new SolidBrush(Color.Black));

		// Sets eight tab stops of 48 each on the static StringFormat, so every context built sets
		// them again on the shared object.
		TextFormat.SetTabStops(0, new float[8] {48,48,48,48,48,48,48,48} );
	} 

	/// <summary>
	/// The add and remove accessors change the delegate without a lock. Each loop reads the current
	/// delegate, builds the combined one and swaps it in only if no other thread changed the field
	/// in the meantime; if one did, it tries again.
	/// </summary>
	internal event GridEventHandler StyleModified
	{
		add
		{
			GridEventHandler oldStyleChanged;
			GridEventHandler newStyleChanged;
			do
			{
				oldStyleChanged = StyleChanged;
				newStyleChanged = (GridEventHandler)System.Delegate.Combine(oldStyleChanged, value);
			}
			while (System.Threading.Interlocked.CompareExchange(ref StyleChanged,  newStyleChanged, oldStyleChanged) != oldStyleChanged);
		}
		remove
		{
			GridEventHandler oldStyleChanged;
			GridEventHandler newStyleChanged;
			do
			{
				oldStyleChanged = StyleChanged;
				newStyleChanged = (GridEventHandler)System.Delegate.Remove(oldStyleChanged, value);
			}
			while (System.Threading.Interlocked.CompareExchange(ref StyleChanged,  newStyleChanged, oldStyleChanged) != oldStyleChanged);
		}
	}

	/// <summary>
	/// Sends the change to the handlers using this context as the sender. Nothing happens when no
	/// handler is attached.
	/// </summary>
	internal virtual void OnStyleChanged(StyleEventArgs value)
	{
		if(StyleChanged != null)
		{
			StyleChanged(this, value);
		}
	}


	/// <summary>
	/// st may be null: DeleteStyle and ClearStyles pass null to signal a change to the whole table
	/// rather than to one style.
	/// </summary>
	internal virtual void NotifyStyleChanged(GridStyle st)
	{
		// fire the style event
		StyleEventArgs e = new StyleEventArgs(st);
		OnStyleChanged(e);
	}

	// Create, Add and Delete styles
	internal GridStyle CloneStyle(string name, GridStyle parent_value, GridStyle parent)
	{
		// Registers a new style under name, with parent as its parent, and then gives it
		// parent_value's values and flags. The source of the values and the parent may be
		// different styles.
		GridStyle st = AddStyle(name, parent);

		// Hashtable.Clone is shallow, so mutable values such as the CellCondition list or a
		// BorderBase stay shared with parent_value.
		st.Values = (Hashtable)parent_value.Values.Clone();
		st.Flags = parent_value.Flags;
		return st;
	}

	/// <summary>
	/// A null name gets the next free "StyleN" name. A name already in the table makes
	/// Hashtable.Add throw, so no second style is registered under it.
	/// </summary>
	internal GridStyle AddStyle(string name, GridStyle parent)
	{
		if(name == null)
			name = GenerateStyleName();

		GridStyle st = new GridStyle(this, name, parent);
		NamedStyles.Add(name, st);
		return st;
	}

	/// <summary>
	/// GetStyle throws for an unknown parent name before any style is created.
	/// </summary>
	internal GridStyle AddStyleByParentName(string name, string parent)
	{
		return AddStyle(name, GetStyle(parent));
	}

	/// <summary>
	/// A style with a null parent does not go through the root, so its GetParent returns null.
	/// </summary>
	internal GridStyle AddStyleWithoutParent(string name)
	{
		return AddStyle(name, null);
	}

	/// <summary>
	/// For a style built outside the context: it takes this context and is added under its current
	/// Name, and a duplicate name throws.
	/// </summary>
	internal void RegisterStyle(GridStyle st)
	{
		st.Context = this;
		NamedStyles.Add(st.Name, st);
	}

	/// <summary>
	/// Both arguments are null, so the style gets a generated name and no parent.
	/// </summary>
	internal GridStyle AddAnonymousStyle()
	{
		return AddStyle(null, null);
	}

	/// <summary>
	/// Throws ArgumentException through GetStyle when no style has this name.
	/// </summary>
	internal void RemoveStyle(string name)
	{
		DeleteStyle(GetStyle(name));
	}

	/// <summary>
	/// Moves st's children up to st's parent and then removes st from the parent and from the name
	/// table. A style with no parent keeps its Children untouched and is only removed from the
	/// table.
	/// </summary>
	internal void DeleteStyle(GridStyle st)
	{
		GridStyle par = st.GetParent();
		if(par != null)
		{
			// Children are stored as keys, so each key that is a GridStyle is reparented to par.
			IDictionaryEnumerator en = st.Children.GetEnumerator();
			if(st.Children.Count > 0)
			{
				while(en.MoveNext())
				{
					GridStyle key = en.Key as GridStyle;
					if(key != null)
					{
						key.SetParent(par);
						// After each SetParent the enumerator is fetched again, so the walk goes
						// on over what Children holds at that moment.
						en = st.Children.GetEnumerator();
					}
				}
				st.Children.Clear();
			}
			
			par.Children.Remove(st);
		}

		// The event is raised with a null style even when st had no parent or no name.
		if(st.GetName() != null)
			NamedStyles.Remove(st.GetName());

		NotifyStyleChanged(null);
	}

	// Rename a style. It returns true if the style was renamed
	// successfuly
	internal bool RenameStyle(GridStyle st, string newname)
	{
		// Renaming to the style's own current name passes this check and just removes and re-adds
		// the same entry, returning true. A name held by another style returns false and changes
		// nothing.
		GridStyle exist = (GridStyle)NamedStyles[newname];
		if(exist != null && exist != st)
			return false;

		NamedStyles.Remove(st.GetName());
		st.Name = newname;
		NamedStyles.Add(newname, st);
		return true;
	}

	/// <summary>
	/// Only the name table is emptied; RootStyle and nextStyleNumber stay as they are.
	/// </summary>
	internal void ClearStyles()
	{
		NamedStyles.Clear();
		NotifyStyleChanged(null);
	}

	// Accessing the styles
	internal int CountStyles()
	{
		return NamedStyles.Count;
	}

	internal GridStyle GetRootStyle()
	{
		return RootStyle;
	}

	/// <summary>
	/// The lookup is done twice, once to check for null and once to return. A missing name throws
	/// ArgumentException carrying the localized StyleNotDefined text.
	/// </summary>
	internal GridStyle GetStyle(string name)
	{
		if((GridStyle)NamedStyles[name] == null)
		{
			throw new ArgumentException(string.Format(Strings.StyleNotDefined, name));
		}

		return (GridStyle)NamedStyles[name];
	}

	internal bool ContainsStyle(string name)
	{
		return NamedStyles.Contains(name);
	}

	internal ICollection GetStyles()
	{
		return NamedStyles.Values;
	}

	/// <summary>
	/// Horizontal is the default, so GradientModeEnum.Horizontal and any value not listed here map
	/// to LinearGradientMode.Horizontal.
	/// </summary>
	private System.Drawing.Drawing2D.LinearGradientMode GetLinearGradientMode(GradientModeEnum mode)
	{
		System.Drawing.Drawing2D.LinearGradientMode retVal = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
		switch(mode)
		{
			case GradientModeEnum.BackwardDiagonal:
				retVal = LinearGradientMode.BackwardDiagonal;
				break;
			case GradientModeEnum.ForwardDiagonal:
				retVal = LinearGradientMode.ForwardDiagonal;
				break;
			case GradientModeEnum.Vertical:
				retVal = LinearGradientMode.Vertical;
				break;
		}
		return retVal;
	}

	// Get the simple brush or create a linear gradient brush
	internal System.Drawing.Brush GetBackgroundBrush(GridStyle st, System.Drawing.Rectangle r)
	{
		// Checking the rectangle is too small.
		if(r.Width < 1 || r.Height < 1)
			return System.Drawing.SystemBrushes.Control;

		// BackColor must hold a SolidBrush or the casts below throw. When the style's Alpha
		// differs from the brush's alpha, a new brush is made; for example, Alpha 128 on an opaque
		// Window brush gives a brush with the same RGB and A = 128.
		System.Drawing.Brush b = (System.Drawing.Brush)st.GetAttribute(AttributeFlags.BackColor);
		int alpha = (int)st.GetAttribute(AttributeFlags.Alpha);
		if(((SolidBrush)b).Color.A != alpha)
			b = new SolidBrush(Color.FromArgb(alpha, ((SolidBrush)b).Color));
		GradientModeEnum mode = (GradientModeEnum)st.GetAttribute(AttributeFlags.GradientMode);
		if(mode != GradientModeEnum.None)
		{
			// BackColor2 gets the same alpha. The gradient spans the whole rectangle r, and
			// GammaCorrection comes from the style.
			SolidBrush b2 = (SolidBrush)st.GetAttribute(AttributeFlags.BackColor2);
			if(b2.Color.A != alpha)
				b2 = new SolidBrush(Color.FromArgb(alpha, b2.Color));
			// Gradient Mode is activated ->
			return new LinearGradientBrush(r, ((SolidBrush)b).Color, b2.Color, GetLinearGradientMode(mode)) {GammaCorrection = (bool)st.GetAttribute(AttributeFlags.GammaCorrection)};
		}
		else
			return b;
	}

	// Render background. It returns the rectangle reduced outside the margins and border
	internal Rectangle DrawCellFrame(GridStyle st, Graphics g, Rectangle r, DrawCellFlags flags)
	{
		// Draw the background and border
		if((flags & DrawCellFlags.Background) != 0 && (bool)st.GetAttribute(AttributeFlags.Opaque))
		{
			
			System.Drawing.Brush br = GetBackgroundBrush(st, r);
			g.FillRectangle(br, r);
		}

		// The order is fill the full rectangle, shrink it by the margins, draw the border on the
		// shrunk rectangle, then shrink it again to the border's inner area. Padding is not
		// removed here.
		Margins margins = (Margins)st.GetAttribute(AttributeFlags.Margins);
		r = DeflateRectangle(r, margins);

		BorderBase border = (BorderBase)st.GetAttribute(AttributeFlags.Border);
		if((flags & DrawCellFlags.Border) != 0)
			border.DrawBorder(g, r);

		r = border.GetInnerRectangle(r);

		return r;
	}

	/// <summary>
	/// Draws only the body with no background or border. It passes r through unchanged.
	/// </summary>
	internal virtual void DrawCellText(GridStyle st, System.Drawing.Graphics g, Rectangle r, string str)
	{
		DrawCellBody(st, g, r, str);
	}

	/// <summary>
	/// The frame is drawn first so the text and images are painted over the background and border,
	/// inside the rectangle the frame returns.
	/// </summary>
	internal virtual void DrawCellContent(GridStyle st, Graphics g, Rectangle r, string str, DrawCellFlags flags)
	{
		r = DrawCellFrame(st, g, r, flags);	

		if((flags & DrawCellFlags.Content) != 0)
		{
			DrawCellBody(st, g, r, str);
		}
	}

	/// <summary>
	/// Uses the image overload of DrawCellBody, which draws img with the style's AlignImage and
	/// shrinks the text area around it.
	/// </summary>
	internal virtual void DrawCellContent(GridStyle st, Graphics g, Rectangle r, System.Drawing.Image img, DrawCellFlags flags)
	{
		r = DrawCellFrame(st, g, r, flags);

		if((flags & DrawCellFlags.Content) != 0)
		{
			DrawCellBody(st, g, r, null, img);			
		}

	}

	// Measure the size of the string (in pixel)
	internal virtual SizeF MeasureCellSize(GridStyle st, Graphics g, SizeF maxWidth, string str, Image img)
	{
		// Only the width gets the horizontal overhead of margins, padding and border. The height
		// is the bare text height, and img is not used. For example, margins 2+2, padding 1+1,
		// border 1+1 and text 50 wide give a width of 58.
		SizeF ret = SizeF.Empty;
		int hor = 0;
		Margins margins = (Margins)st.GetAttribute(AttributeFlags.Margins);
		hor += margins.Left + margins.Right;

		margins = st.GetPadding();
		hor += margins.Left + margins.Right;

		margins = ((BorderBase)st.GetAttribute(AttributeFlags.Border)).GetMargins();
		hor += margins.Left + margins.Right;

		if(str != null && str.Length > 0)
		{
			ApplyStringFormat(st, str);
			Font fo = (Font)st.GetAttribute(AttributeFlags.Font);
			// maxWidth is a full SizeF passed on as the layout bound, so its Height also limits
			// the per-line estimate in MeasureString. An empty or null string leaves ret empty, so
			// the result is (overhead, 0).
			ret = MeasureString(str, fo, maxWidth, g, TextFormat);
		}		
		ret.Width += hor;
		return ret;
	}

	/// <summary>
	/// Unbounded measuring. The result is TextRenderer's size, raised to the rounded-up GDI+ size
	/// in each dimension when MeasureWithGraphics is set; for example, GDI+ 40.3 wide against
	/// TextRenderer 39 gives 41.
	/// </summary>
	Size MeasureString(string str, Font font, Graphics g)
	{
		SizeF size = SizeF.Empty;

		if(MeasureWithGraphics)
			size = g.MeasureString(str, font);

		Size size1 = TextRenderer.MeasureText(str, font);

		if (size.Width > size1.Width)
			size1.Width = Convert.ToInt32(Math.Ceiling(size.Width));

		if (size.Height > size1.Height)
			size1.Height = Convert.ToInt32(Math.Ceiling(size.Height));

		return size1;
	}

	/// <summary>
	/// Bounded measuring. It uses TextRenderer when the format can be mapped and
	/// MeasureWithGraphics is false; otherwise it returns the rounded-up GDI+ size.
	/// </summary>
	Size MeasureString(string str, Font font, SizeF maxSize, Graphics g, StringFormat format)
	{
		SizeF size = SizeF.Empty;

		// GDI+ measuring runs only for strings under 32767 characters that either exceed 14558
		// characters or come with MeasureWithGraphics set. Otherwise size stays empty and counts
		// as zero below.
		if (str.Length < 32767 && (str.Length > 14558 || MeasureWithGraphics))
		{
			size = g.MeasureString(str, font, maxSize, format);
		}

		TextFormatFlags tFormat = TextFormatFlags.Default;
		// Carriage returns are dropped so "\r\n" and "\n" count the same. The line count decides
		// whether SingleLine is removed in ConvertFormatFlags.
		string[] lines = str.Replace("\r", "").Split('\n');
		int lcount = lines.Length;
		// If ConvertFormatFlags returns false, or MeasureWithGraphics is set, the code skips ahead
		// to the final line and returns the GDI+ size.
		if (ConvertFormatFlags(format, out tFormat, lcount > 1) && !MeasureWithGraphics)
		{
			// First guess: one font height per line. With three lines at a Height of 15 this is
			// 45.
			var required = lcount * font.Height;

			// MeasureCellHeight passes a one-line height as the bound, so any text with more than
			// one line takes this estimate, while single-line text measures the whole string
			// below.
			if (required > maxSize.Height)
			{
				string maxStr = string.Empty;
				for (int i = 0; i < lines.Length; i++)
				{
					if (maxStr.Length < lines[i].Length)
						maxStr = lines[i];
				}

				// Only the longest line (the first one found) is measured against the bound. Its
				// width becomes the width of the result.
				var maxSize1 = TextRenderer.MeasureText(g, maxStr, font, maxSize.ToSize(), tFormat);
				// A measured height of at least two font heights means the line wrapped.
				var lineHeght = font.Height * 2;
				if (maxSize1.Height >= lineHeght)
				{
					// Every line equal to the longest line is counted at its wrapped height. For
					// example, 45 - 1*15 + 30 = 60 when one longest line wraps to 30.
					var matchLinesCount = lines.Where(x => x == maxStr).Count();
					required -= matchLinesCount * font.Height;
					required += maxSize1.Height * matchLinesCount;

					// The other lines are checked from longest to shortest, each wrapped one
					// adding its extra height. The loop stops at the first line that fits in one
					// line, so shorter lines are assumed to fit as well.
					foreach (string s in lines.Where(x => x != maxStr).OrderByDescending(x => x.Length))
					{
						var lineSize = TextRenderer.MeasureText(g, s, font, maxSize.ToSize(), tFormat);
						if (lineSize.Height < lineHeght)
							break;
						required -= font.Height;
						required += lineSize.Height;
					}
				}
				return new Size(maxSize1.Width, required);
			}

			// The whole string is measured against the bound, and each dimension is then raised to
			// the rounded-up GDI+ value when that is larger.
			var size1 = TextRenderer.MeasureText(g, str, font, maxSize.ToSize(), tFormat);

			if (size.Width > size1.Width)
				size1.Width = Convert.ToInt32(Math.Ceiling(size.Width));

			// With SingleLine set, any non-zero GDI+ height replaces TextRenderer's height, even a
			// smaller one.
			if (size.Height > size1.Height || (IsFlagSet(tFormat, TextFormatFlags.SingleLine) && size.Height>0))
				size1.Height = Convert.ToInt32(Math.Ceiling(size.Height));

			return size1;
		}
		// When the GDI+ call was skipped, this returns a zero size.
		return new Size(Convert.ToInt32(Math.Ceiling(size.Width)), Convert.ToInt32(Math.Ceiling(size.Height)));
	}


	// Measure the width of a string
	internal virtual int MeasureCellWidth(GridStyle st, Graphics g, string str, Image img)
	{
		// Adds margins, padding and border left and right, the unbounded text width plus one
		// pixel, and the image width where the image sits beside the text.
		int hor = 0;
		Margins margins = (Margins)st.GetAttribute(AttributeFlags.Margins);
		hor += margins.Left + margins.Right;

		margins = st.GetPadding();
		hor += margins.Left + margins.Right;

		margins = ((BorderBase)st.GetAttribute(AttributeFlags.Border)).GetMargins();
		hor += margins.Left + margins.Right;

		int strwidth = 0;

		if(str != null && str.Length > 0)
		{
			Font fo = (Font)st.GetAttribute(AttributeFlags.Font);

			// Unbounded, so ApplyStringFormat is not called and wrapping is ignored.
			strwidth = MeasureString(str, fo, g).Width + 1;
			hor += strwidth;
		}

		// With no image passed in, the style's ForegroundImage is used. It adds its width plus
		// one, except for TopOfText and BottomOfText, where it is stacked and adds no width.
		if(img == null)
		{
			img = (Image)st.GetAttribute(AttributeFlags.ForegroundImage);
			if(img==null)
				return hor;

			ForeGroundPicturePositionEnum pos = (ForeGroundPicturePositionEnum)st.GetAttribute(AttributeFlags.ForegroundImagePos);
			
			if(pos == ForeGroundPicturePositionEnum.TopOfText || pos == ForeGroundPicturePositionEnum.BottomOfText)
				return hor;
			
			hor += img.Width + 1;

		}
		else if(img != null)
		{
			// A passed image follows AlignImage. Left and Right add the image width plus Spacing;
			// other values outside the check below add nothing.
			var alignImage = (AlignImageEnum)st.GetAttribute(AttributeFlags.AlignImage);
			
			var spacing = (int)st.GetAttribute(AttributeFlags.Spacing);

			if(alignImage == AlignImageEnum.Left || alignImage == AlignImageEnum.Right)
				hor += img.Width + spacing;

			// Stacked or scaled images add only the amount by which they are wider than the text.
			// For example, text 30 and image 40 add 10.
			if(alignImage == AlignImageEnum.Top || alignImage == AlignImageEnum.Bottom || alignImage == AlignImageEnum.Scale)
				if(img.Width > strwidth)
					hor += img.Width - strwidth;
		}

		return hor;
	}

	// Measure the height of a string
	internal virtual int MeasureCellHeight(GridStyle st, Graphics g, int width, string str, Image img)
	{
		// The same overhead idea as MeasureCellWidth, but vertical: margins, padding and border
		// top and bottom, plus the text height wrapped to width.
		int vert = 0;
		Margins margins = (Margins)st.GetAttribute(AttributeFlags.Margins);
		vert += margins.Top + margins.Bottom;

		margins = st.GetPadding();
		vert += margins.Top + margins.Bottom;

		margins = ((BorderBase)st.GetAttribute(AttributeFlags.Border)).GetMargins();
		vert += margins.Top + margins.Bottom;

		int strHeight = 0;

		if(str != null && str.Length > 0)
		{
			ApplyStringFormat(st, str);
			Font fo = (Font)st.GetAttribute(AttributeFlags.Font);
			// The bound height is one font height, which sends multi-line text to the per-line
			// estimate in MeasureString.
			strHeight = (int)MeasureString(str, fo, new SizeF(width, fo.Height), g,TextFormat).Height;
			vert += strHeight;
		}

		// Images aligned Top or Bottom add their height plus Spacing. Left, Right and Scale add
		// only the amount by which the image is taller than the text.
		if(img != null)
		{
			var alignImage = (AlignImageEnum)st.GetAttribute(AttributeFlags.AlignImage);
			var spacing = (int)st.GetAttribute(AttributeFlags.Spacing);

			if(alignImage == AlignImageEnum.Top || alignImage == AlignImageEnum.Bottom)
				vert += img.Height + spacing;

			if(alignImage == AlignImageEnum.Left || alignImage == AlignImageEnum.Right || alignImage == AlignImageEnum.Scale)
				if(img.Height > strHeight)
					vert += img.Height - strHeight;
		}

		return vert;
	}

	/// <summary>
	/// Shrinks r by the margins, then the padding if asked, then the border's margins. The order
	/// matters only for coordinates, since each step subtracts from the result of the one before.
	/// </summary>
	internal Rectangle GetContentRectangle(GridStyle st, Rectangle r, bool addPadding)
	{
		Margins margins = (Margins)st.GetAttribute(AttributeFlags.Margins);
		r = DeflateRectangle(r, margins);

		if(addPadding)
		{
			margins = st.GetPadding();
			r = DeflateRectangle(r, margins);
		}

		margins = ((BorderBase)st.GetAttribute(AttributeFlags.Border)).GetMargins();
		r = DeflateRectangle(r, margins);

		return r;
	}

	/// <summary>
	/// Always includes the padding. DrawCellBody uses this for the layout bounds of an image and
	/// text pair.
	/// </summary>
	internal virtual Rectangle GetInnerRectangle(GridStyle st, Rectangle r)
	{
		return GetContentRectangle(st, r, true);
	}

	/// <summary>
	/// g is not used; this overload only forwards to GetInnerRectangle(st, r).
	/// </summary>
	internal virtual Rectangle GetInnerRectangle(GridStyle st, Graphics g, Rectangle r)
	{
		return GetInnerRectangle(st, r);
	}

	/// <summary>
	/// When len is as large as or larger than far-near, the interval keeps its near and far ends.
	/// General and Justify, which have no case here, also leave it unchanged.
	/// </summary>
	void AlignPeekInterval(AlignHorzEnum align, ref int near, ref int far, int len)
	{
		// Aligns a low-high interval (somewhere in near-far interval) according to align cociently.
		switch(align)
		{
			case AlignHorzEnum.Near:
				if(near + len < far)
					far = near + len;

				break;
			case AlignHorzEnum.Center:
				// For near 0, far 100, len 20 this gives start 40, so the interval becomes 40..60.
				int start = near + (far - near - len)/2;
				if(start > near)
					near = start;

				if(near + len < far)
					far = near + len;
				break;
			// For near 0, far 100, len 20 this gives near 80, leaving 80..100.
			case AlignHorzEnum.Far:
				if(far - len > near)
					near = far - len;

				break;
		}

	}

	/// <summary>
	/// Narrows r's horizontal extent to len pixels placed by align. The vertical extent is not
	/// touched.
	/// </summary>
	void XMeasureElementW(AlignHorzEnum align, ref Rectangle r, int len)
	{
		int l = r.Left;
		int rgt = r.Right;

		this.AlignPeekInterval(align, ref l, ref rgt, len);
		r.X = l;
		r.Width = rgt - l;
	}

	/// <summary>
	/// Top and any other value not listed map to Near, Center to Center, and Bottom to Far, so
	/// vertical placement can reuse AlignPeekInterval.
	/// </summary>
	AlignHorzEnum ConvertAlign(AlignVertEnum align)
	{
		AlignHorzEnum ret = AlignHorzEnum.Near;

		switch(align)
		{
			case AlignVertEnum.Center:
				ret = AlignHorzEnum.Center;

				break;
			case AlignVertEnum.Bottom:
				ret = AlignHorzEnum.Far;

				break;
		}
		return ret;
	}

	/// <summary>
	/// The vertical version of XMeasureElementW: narrows r's height to len pixels placed by valign.
	/// </summary>
	void YMeasureElementW(AlignVertEnum valign, ref Rectangle r, int len)
	{
		int near = r.Top;
		int far = r.Bottom;

		AlignPeekInterval(ConvertAlign(valign), ref near, ref far, len);
		r.Y = near;
		r.Height = far - near;
	}

	/// <summary>
	/// Calculates the rectangles for the text and the foreground image.
	/// </summary>
	/// <param name="style">The style.</param>
	/// <param name="r">The rectangle of the cell.</param>
	/// <param name="pos">The foreground image position provided by style.</param>
	/// <param name="imgSize">The size of the text.</param>
	/// <param name="fgImgSize">The size of the foreground image.</param>
	/// <param name="foreground">The bounding rectangle of the text.</param>
	/// <param name="background">The bounding rectangle of the foreground image.</param>
	internal void LayoutImageAndText(GridStyle style, Rectangle r, ForeGroundPicturePositionEnum pos, Size imgSize, Size fgImgSize, out Rectangle foreground, out Rectangle background)
	{
		// Both outputs start as the whole cell, and each case then cuts them down. In the
		// side-by-side cases, an image as wide as the cell or wider leaves the text a zero-width
		// strip at the right edge.
		background = r;
		foreground = r;
		int width = r.Width;

		AlignHorzEnum alignH = (AlignHorzEnum)style.GetAttribute(AttributeFlags.AlignHorz);
		
		// For layout, General and Justify place elements like Near. Text alignment inside the
		// rectangle is still left to ApplyStringFormat.
		if(alignH == AlignHorzEnum.General || alignH == AlignHorzEnum.Justify)
			alignH = AlignHorzEnum.Near;

		AlignVertEnum alignV = (AlignVertEnum)style.GetAttribute(AttributeFlags.AlignVert);
		
		switch(pos)
		{
			// The image keeps the left edge. The text starts one pixel past it and is then aligned
			// inside the rest of the cell to its own width.
			case ForeGroundPicturePositionEnum.Near:
			if(fgImgSize.Width<width)
			{
				background.Width = fgImgSize.Width;
				foreground.X = background.Right+1;
				// Only the image width is taken away even though the text starts one pixel later,
				// so the text rectangle may reach one pixel past r.Right.
				foreground.Width -= fgImgSize.Width;
				XMeasureElementW(alignH, ref foreground, imgSize.Width);
			}
			else
			{
				foreground.X = r.Right;
				foreground.Width = 0;
			}
			YMeasureElementW(alignV, ref background, fgImgSize.Height);
			YMeasureElementW(alignV, ref foreground, imgSize.Height);
			break;
			case ForeGroundPicturePositionEnum.Far:
			if(fgImgSize.Width<width)
			{
				background.X = r.Right-fgImgSize.Width;
				background.Width = fgImgSize.Width;
				foreground.Width = background.Left-foreground.Left;
				XMeasureElementW(alignH, ref foreground, imgSize.Width);
			}
			else
			{
				foreground.X = r.Right;
				foreground.Width = 0;
			}
			YMeasureElementW(alignV, ref background, fgImgSize.Height);
			YMeasureElementW(alignV, ref foreground, imgSize.Height);
			break;
			case ForeGroundPicturePositionEnum.LeftOfText:
			// The pair is placed as one block when image + text + 1-pixel gap fits. If only the
			// image fits, the text fills what is left to the image's right, and if the image does
			// not fit, the text gets zero width.
			if(fgImgSize.Width+imgSize.Width+1<width)
			{
				int near=background.Left;
				int far=foreground.Right;
				// For example, width 100 from X 0, image 16, text 50, centered: the block is 67,
				// so the image lies at 16..32 and the text starts at 33 with width 51.
				AlignPeekInterval(alignH ,ref near ,ref far,fgImgSize.Width+imgSize.Width+1);
				background.X = near;
				background.Width=fgImgSize.Width;
				foreground.X=background.Right+1;
				foreground.Width=imgSize.Width+1;
			}
			else if(fgImgSize.Width<width)
			{
				background.Width = fgImgSize.Width;
				foreground.X = background.Right+1;
				foreground.Width = width-fgImgSize.Width-1;
				XMeasureElementW(alignH, ref foreground, imgSize.Width);
			}
			else
			{
				foreground.X = r.Right;
				foreground.Width = 0;
			}
			YMeasureElementW(alignV, ref background, fgImgSize.Height);
			YMeasureElementW(alignV, ref foreground, imgSize.Height);
			break;
			case ForeGroundPicturePositionEnum.RightOfText:
			if(fgImgSize.Width+imgSize.Width+1<width)
			{
				int near=foreground.Left;
				int far=background.Right;
				// Unlike LeftOfText, the block length here has no gap pixel. The text sits at the
				// block's near end and the image is right-aligned to its far end.
				AlignPeekInterval(alignH ,ref near ,ref far,fgImgSize.Width+imgSize.Width);
				foreground.X = near;
				foreground.Width=imgSize.Width;
				background.X=far-fgImgSize.Width;
				background.Width=fgImgSize.Width;
			}
			else if(fgImgSize.Width<width)
			{
				background.X = r.Right-fgImgSize.Width-1;
				background.Width = fgImgSize.Width;
				foreground.Width = background.Left-r.Left-1;
				XMeasureElementW(alignH, ref foreground, imgSize.Width);
			}
			else
			{
				foreground.X = r.Right;
				foreground.Width = 0;
			}
			YMeasureElementW(alignV, ref background, fgImgSize.Height);
			YMeasureElementW(alignV, ref foreground, imgSize.Height);
			break;
			case ForeGroundPicturePositionEnum.TopOfText:
			{
				// Each element is first aligned on its own horizontally. The image-over-text stack
				// is then aligned vertically as one block of both heights.
				XMeasureElementW(alignH, ref foreground, imgSize.Width);
				XMeasureElementW(alignH, ref background, fgImgSize.Width);
				int near = background.Top;
				int far = foreground.Bottom;
				// The text takes the bottom of the aligned block. If the image reaches r.Bottom,
				// the text collapses to zero height at the bottom edge.
				AlignPeekInterval(ConvertAlign(alignV), ref near, ref far, fgImgSize.Height+imgSize.Height);
				background.Y = near;
				if(background.Top+fgImgSize.Height<r.Bottom)
				{
					background.Height = fgImgSize.Height;
					foreground.Y = far-imgSize.Height;
					foreground.Height = imgSize.Height;
				}
				else
				{
					foreground.Y = r.Bottom;
					foreground.Height = 0;
				}
			}
			break;
			case ForeGroundPicturePositionEnum.BottomOfText:
			{
				XMeasureElementW(alignH, ref foreground, imgSize.Width);
				XMeasureElementW(alignH, ref background, fgImgSize.Width);
				int near = foreground.Top;
				int far = background.Bottom;
				AlignPeekInterval(ConvertAlign(alignV), ref near, ref far, fgImgSize.Height+imgSize.Height);
				foreground.Y = near;
				// The text takes the top of the aligned block and the image starts one pixel below
				// it. If the text reaches r.Bottom, the image collapses to zero height instead.
				if(foreground.Top+imgSize.Height<r.Bottom)
				{
					foreground.Height = imgSize.Height;
					background.Y = foreground.Bottom+1;
					background.Height = fgImgSize.Height;
				}
				else
				{
					background.Y = r.Bottom;
					background.Height = 0;
				}
			}
			break;
			// These two cases place one element and set the other to Rectangle.Empty, so callers'
			// width and height checks skip it.
			case ForeGroundPicturePositionEnum.PictureOnly:
			{
				XMeasureElementW(alignH, ref background, fgImgSize.Width);
				YMeasureElementW(alignV, ref background, fgImgSize.Height);
				foreground = Rectangle.Empty;
				break;
			}
			case ForeGroundPicturePositionEnum.TextOnly:
			{
				XMeasureElementW(alignH, ref foreground, imgSize.Width);
				YMeasureElementW(alignV, ref foreground, imgSize.Height);
				background = Rectangle.Empty;
				break;
			}
		}
	}

	// Draw the content of the cell (including image and picture) without bounding rectangle
	internal virtual void DrawCellBody(GridStyle st, Graphics g, Rectangle r, string str)
	{
		// The background image, if any, is drawn first across the whole of r. The foreground image
		// and text go on top.
		if(r.Width <= 0 || r.Height <= 0)
			return;

		Image img = (Image)st.GetAttribute(AttributeFlags.BackgroundImage);
		if(img != null)
			DrawCellImage(st, g, r, img);

		img = (Image)st.GetAttribute(AttributeFlags.ForegroundImage);
		var imgPos = (ForeGroundPicturePositionEnum)st.GetAttribute(AttributeFlags.ForegroundImagePos);

		// fStrEmpty is true when str has at least one character.
		bool fStrEmpty = (str!=null && str.Length > 0);
		Rectangle backRect;
		Rectangle foreRect;

		// With text but no foreground image, layout runs with a zero image size and the whole of r
		// as the text size. The first out parameter receives the text rectangle, here named
		// backRect.
		if((img == null) && (fStrEmpty))
		{
			ApplyStringFormat(st, str);
			// With the default LeftOfText position this gives a text rectangle that starts one
			// pixel right of r and is one pixel narrower. Alignment inside it is left to the
			// string format.
			LayoutImageAndText(st, r, imgPos, r.Size, new Size(0, 0), out backRect, out foreRect);
			DrawCellString(st, g, backRect, str);
		}
		else
		{
			// Find the minimum size
			Size minStr = Size.Empty;
			Size minImg = Size.Empty;
			if(img != null)
				minImg = img.Size;

			// This branch also runs when there is neither an image nor text. In that case both
			// draw checks below fail and nothing more is painted.
			Rectangle consBounds = GetInnerRectangle(st, r);

			Rectangle r2 = consBounds;

			// For positions beside the text, the text is measured in the width left after the
			// image, so wrapping follows the space it really gets.
			if(imgPos != ForeGroundPicturePositionEnum.TopOfText && imgPos != ForeGroundPicturePositionEnum.BottomOfText)
				r2.Width -= minImg.Width;

			if(fStrEmpty)
			{
				ApplyStringFormat(st, str);
				Font font = (Font)st.GetAttribute(AttributeFlags.Font);
				SizeF size = new SizeF(r2.Size);
				minStr = MeasureString(str, font, size, g, TextFormat);
			}

			// Here r2 receives the text rectangle and foreRect the image rectangle, because the
			// text goes to the first out parameter.
			LayoutImageAndText(st, consBounds, imgPos, minStr, minImg, out r2, out foreRect);

			if(img != null && foreRect.Left != foreRect.Right && foreRect.Top != foreRect.Bottom)
			{
				// The image is clipped to the inner bounds so it cannot spill into the padding or
				// border. The previous clip is put back afterwards.
				using(System.Drawing.Region oldRegion = g.Clip)
				{
					g.SetClip(consBounds, CombineMode.Intersect);
					g.DrawImage(img, foreRect);
					g.Clip = oldRegion;
				}
			}

			if(fStrEmpty && r2.Left != r2.Right && r2.Top != r2.Bottom)
			{
				// Layout has already placed the text horizontally, so AlignHorz is set to Near for
				// the draw so the text is not shifted again. The old value is written back
				// afterwards.
				AlignHorzEnum oldAlign = (AlignHorzEnum)st.GetAttribute(AttributeFlags.AlignHorz);
				st.SetAttribute(AttributeFlags.AlignHorz, AlignHorzEnum.Near);
				DrawCellString(st, g, r2, str);
				st.SetAttribute(AttributeFlags.AlignHorz, oldAlign);
			}
		}
	}

	// Draw the content of the cell (including image and picture) without bounding rectangle
	internal virtual void DrawCellBody(GridStyle st, Graphics g, Rectangle r, string str, Image img)
	{
		// Unlike the string-only overload, this one draws the given img with the AlignImage rules
		// and ignores the style's foreground and background images.
		if(r.Width <= 0 || r.Height <= 0)
			return;

		bool fHasPic = (img != null);

		bool fStrEmpty = (str!=null && str.Length > 0);

		if(!fHasPic && !fStrEmpty)
			return;

		if(fHasPic)
			DrawCellImage(st, g, r, img);

		// The text area is reduced only when both are present, so text alone uses the full r.
		if(fHasPic && fStrEmpty)
			r = ShrinkRectangleForImage(st, r, img);

		if(fStrEmpty)
			DrawCellString(st, g, r, str);
	}

	// Draw the image
	internal virtual void DrawCellImage(GridStyle st, Graphics g, Rectangle r, Image img)
	{
		// Stretch, Tile, Fill and Hide return early. Every other value is placed by
		// GetImageRectangle.
		AlignImageEnum alignImg = (AlignImageEnum)st.GetAttribute(AttributeFlags.AlignImage);

		switch(alignImg)
		{
			case AlignImageEnum.Stretch:
				g.DrawImage(img, r);
				return;

			case AlignImageEnum.Tile:
			{
				// The texture starts at the Graphics origin, not at r's corner, so tiles line up
				// across neighbouring cells.
				TextureBrush brush = new TextureBrush(img);
				g.FillRectangle(brush, r);
				return;
			}

			case AlignImageEnum.Fill:
			{
				// Fill keeps the image's aspect ratio and centers it, so strips of r can stay
				// uncovered.
				Rectangle newrect = FitImageRectangle(r, img.Size);
				g.DrawImage(img, newrect);
				return;
			}

			case AlignImageEnum.Hide:
				return;
		}

		// Adjust the size of the image (if needed)
		Rectangle rect = GetImageRectangle(st, r, img);

		if(rect.Width > 0 && rect.Height > 0)
		{
			if(alignImg == AlignImageEnum.Scale)
			{
				g.DrawImage(img, rect);
			}
			else
			{
				// Apart from Scale, the image is drawn at its own size. When it is larger than r,
				// only its top-left part of rect's size is shown.
				Rectangle src = new Rectangle(0, 0, rect.Width, rect.Height);
				g.DrawImage(img, rect, src, GraphicsUnit.Pixel);
			}
		}
	}

	// Draw the string
	internal virtual void DrawCellString(GridStyle st, Graphics g, Rectangle r, string str)
	{
		// str must not be null; Length is read before anything else.
		if(str.Length == 0 || r.Width <= 0 || r.Height <= 0)
			return;

		Font font = (Font)st.GetAttribute(AttributeFlags.Font);
		System.Drawing.Brush b = (System.Drawing.Brush)st.GetAttribute(AttributeFlags.ForeColor);

		ApplyStringFormat(st, str);
		string trueReturn = str;
		// TextRenderer is used only when the format maps to TextFormatFlags and the foreground
		// brush is a SolidBrush, since DrawText takes a color and not a brush. Otherwise GDI+
		// DrawString draws with the brush.
		if (!MeasureWithGraphics)
		{
			TextFormatFlags tFormat = TextFormatFlags.Default;
			// The text counts as multi-line if it contains any '\n'. That removes SingleLine so
			// explicit line breaks still show when NoWrap is set.
			int lcount = trueReturn.Split('\n').Length;

			if (ConvertFormatFlags(TextFormat, out tFormat, lcount > 1) && b is SolidBrush)
			{
				TextRenderer.DrawText(g, trueReturn, font, r, ((SolidBrush)b).Color, tFormat);
				return;
			}
			else
			{
				g.DrawString(trueReturn, font, b, r, TextFormat);
				return;
			}
		}
		else
		{
			g.DrawString(trueReturn, font, b, r, TextFormat);
			return;
		}

	}

	/// <summary>
	/// Both values must be the same enum type or this throws. A value of zero always counts as set,
	/// because x &amp; 0 == 0.
	/// </summary>
	public static bool IsFlagSet(Enum variable, Enum value)
	{
		if (variable.GetType() != value.GetType())
		{
			throw new ArgumentException("The checked flag is not from the same type as the checked variable.");
		}

		ulong num = Convert.ToUInt64(value);
		ulong num2 = Convert.ToUInt64(variable);
		return ((num2 & num) == num);
	}
	/// <summary>
	/// Builds the TextRenderer flags matching the shared StringFormat. It returns false for
	/// vertical text or DisplayFormatControl so callers fall back to GDI+.
	/// </summary>
	bool ConvertFormatFlags(StringFormat format, out TextFormatFlags tFormat, bool multiline = false)
	{
		tFormat = TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.PreserveGraphicsTranslateTransform;

		if (IsFlagSet(format.FormatFlags, StringFormatFlags.DirectionVertical) ||
			IsFlagSet(format.FormatFlags, StringFormatFlags.DisplayFormatControl))
			return false;

		switch (format.Alignment)
		{
			case StringAlignment.Center:
				tFormat |= TextFormatFlags.HorizontalCenter;
				break;
			case StringAlignment.Far:
				tFormat |= TextFormatFlags.Right;
				break;
		}

		// WordBreak is always added. SingleLine, added below for NoWrap, is what stops wrapping.
		tFormat |= TextFormatFlags.WordBreak;

		if (IsFlagSet(format.FormatFlags, StringFormatFlags.DirectionRightToLeft))
			tFormat |= TextFormatFlags.RightToLeft;

		if (IsFlagSet(format.FormatFlags, StringFormatFlags.FitBlackBox))
			tFormat |= TextFormatFlags.NoPadding;

		if (IsFlagSet(format.FormatFlags, StringFormatFlags.LineLimit))
			tFormat |= TextFormatFlags.TextBoxControl;

		if (IsFlagSet(format.FormatFlags, StringFormatFlags.NoWrap))
			tFormat |= TextFormatFlags.SingleLine;

		if (format.HotkeyPrefix == HotkeyPrefix.Hide)
			tFormat |= TextFormatFlags.HidePrefix;

		if (format.HotkeyPrefix == HotkeyPrefix.None)
			tFormat |= TextFormatFlags.NoPrefix;

		if (format.LineAlignment == StringAlignment.Near)
			tFormat |= TextFormatFlags.Default;

		if (format.LineAlignment == StringAlignment.Center)
			tFormat |= TextFormatFlags.VerticalCenter;

		if (format.LineAlignment == StringAlignment.Far)
		   tFormat |= TextFormatFlags.Bottom;

		if (format.Trimming == StringTrimming.EllipsisCharacter)
			tFormat |= TextFormatFlags.EndEllipsis;

		if (format.Trimming == StringTrimming.EllipsisWord)
			tFormat |= TextFormatFlags.WordEllipsis;
		
		if (format.Trimming == StringTrimming.EllipsisPath)
			tFormat |= TextFormatFlags.PathEllipsis;

		// Right-to-left text is also right-aligned here, in addition to whatever alignment flag
		// was added above.
		if (IsFlagSet(format.FormatFlags, StringFormatFlags.DirectionRightToLeft))
		{
			tFormat |= TextFormatFlags.RightToLeft;
			tFormat |= TextFormatFlags.Right;
		}

		// Removing SingleLine for multi-line text lets lines split at '\n' still show when
		// wrapping is off.
		if (multiline)
			tFormat &= ~TextFormatFlags.SingleLine;

		return true;
	}

	/// <summary>
	/// Returns "StyleN" for the first N from the counter that is not a name in the table. For
	/// example, with Style1 and Style2 taken and the counter at 1, it returns "Style3" and leaves
	/// the counter at 4.
	/// </summary>
	internal virtual string GenerateStyleName()
	{
		while(NamedStyles.ContainsKey("Style" + nextStyleNumber))
		    nextStyleNumber++;

		return "Style" + nextStyleNumber++;
	}

	// Returns the largest rectangle with the proportions of size, centered in rct
	static internal Rectangle FitImageRectangle(Rectangle rct, Size size)
	{
		// The smaller of the two scale ratios sets both sides. For rct 100x50 and size 40x40, the
		// ratios are 1.25 and 2.5, giving 50x50 moved right by 25.
		Rectangle r = rct;
		double vartH = (double)r.Height / (double)size.Height;
		double vartw = (double)r.Width / (double)size.Width;
		// we need get the lowest  ratio  
		if (vartH < vartw)
			r.Width = (int)Math.Round(vartH * size.Width);
		else
			r.Height = (int)Math.Round(vartw * size.Height);
		int dy = rct.Height - r.Height;
		int dx = rct.Width - r.Width;
		r.Offset(dx / 2, dy / 2);
		return r;
	}

	// Calculates the location of the foreground image
	internal virtual Rectangle GetImageRectangle(GridStyle st, Rectangle r, Image img)
	{
		// Stretch, Tile, Fill and Hide get the whole r back, since DrawCellImage handles them
		// without placement.
		AlignImageEnum alignImg = (AlignImageEnum)st.GetAttribute(AttributeFlags.AlignImage);

		// Pre-conditions
		if(alignImg == AlignImageEnum.Hide ||
			alignImg == AlignImageEnum.Stretch ||
			alignImg == AlignImageEnum.Tile ||
			alignImg == AlignImageEnum.Fill)
			return r;

		// Image size
		Rectangle imgRet = r;
		// The image rectangle starts at the image's size, cut to r on each side, and is anchored
		// at r's top-left before the offset.
		Size imgSize = img.Size;
		if(imgSize.Width < imgRet.Width)
			imgRet.Width = imgSize.Width;

		if(imgSize.Height < imgRet.Height)
			imgRet.Height = imgSize.Height;

		int dy = r.Height - imgRet.Height;
		int dx = r.Width - imgRet.Width;

		// Adjust position
		switch(alignImg)
		{
			case AlignImageEnum.Left:
				imgRet.Offset(0, dy / 2);
				break;

			case AlignImageEnum.Top:
				imgRet.Offset(dx / 2, 0);
				break;

			case AlignImageEnum.Right:
				imgRet.Offset(dx, dy / 2);
				break;

			case AlignImageEnum.Bottom:
				imgRet.Offset(dx / 2, dy);
				break;

			case AlignImageEnum.Center:
				imgRet.Offset(dx / 2, dy / 2);
				break;

			// Scale fits the cut rectangle to the image's aspect ratio using integer math and then
			// centers it. For r 100x40 and a 50x50 image, the cut 50x40 becomes 40x40 at offset
			// 30. A smaller image is never enlarged.
			case AlignImageEnum.Scale:
				if(imgRet.Width * imgSize.Height > imgRet.Height * imgSize.Width)
					imgRet.Width = imgRet.Height * imgSize.Width / imgSize.Height;
				else
					imgRet.Height = imgRet.Width * imgSize.Height / imgSize.Width;

				dy = r.Height - imgRet.Height;
				dx = r.Width - imgRet.Width;
				imgRet.Offset(dx / 2, dy / 2);
				break;
		}

		return imgRet;
	}

	// Calculates the location of the string
	internal virtual Rectangle ShrinkRectangleForImage(GridStyle st, Rectangle r, Image img)
	{
		// Stretch, Tile and Fill images lie under the text, so the text keeps all of r.
		AlignImageEnum alignImg = (AlignImageEnum)st.GetAttribute(AttributeFlags.AlignImage);

		if(alignImg == AlignImageEnum.Stretch ||
			alignImg == AlignImageEnum.Tile ||
			alignImg == AlignImageEnum.Fill)
			return r;

		// Removes the image size plus Spacing from the image's side. For example, Left with a
		// 16-pixel image and Spacing 2 moves X by 18 and takes 18 off the width. Center, Scale and
		// Hide leave r unchanged.
		int space = (int)st.GetAttribute(AttributeFlags.Spacing);
		Rectangle imgRet = r;
		Size imgSize = img.Size;
		int dw = imgSize.Width + space;
		int dh = imgSize.Height + space;

		switch(alignImg)
		{
			case AlignImageEnum.Left:
				imgRet.X += dw;
				imgRet.Width -= dw;
				break;

			case AlignImageEnum.Top:
				imgRet.Y += dh;
				imgRet.Height -= dh;
				break;

			case AlignImageEnum.Right:
				imgRet.Width -= dw;
				break;

			case AlignImageEnum.Bottom:
				imgRet.Height -= dh;
				break;
		}

		return imgRet;
	}

	// Change the trimming and the string alignment for a given style
	internal virtual void ApplyStringFormat(GridStyle st, string str)
	{
		// This writes to the static StringFormat, and any property a branch does not set keeps the
		// value from the previous call, which may have been made for another style.
		TextFormat.Trimming = (StringTrimming)st.GetAttribute(AttributeFlags.Trimming);

		// Wrap clears NoWrap and sets LineLimit, WrapWithOverflow clears both, and any other value
		// sets NoWrap and clears LineLimit.
		switch((TextWrapping)st.GetAttribute(AttributeFlags.WrapText))
		{
			case TextWrapping.Wrap:
				TextFormat.FormatFlags &= ~StringFormatFlags.NoWrap;
				TextFormat.FormatFlags |= StringFormatFlags.LineLimit;

				break;
			case TextWrapping.WrapWithOverflow:
				TextFormat.FormatFlags &= ~StringFormatFlags.NoWrap;
				TextFormat.FormatFlags &= ~StringFormatFlags.LineLimit;
				break;

			default:
				TextFormat.FormatFlags |= StringFormatFlags.NoWrap;
				TextFormat.FormatFlags &= ~StringFormatFlags.LineLimit;
				break;
		}

		// Right-aligns only when the style has no AlignHorz of its own. The switch below then runs
		// for the inherited value.
		if((bool)st.GetAttribute(AttributeFlags.RTL))
		{
			TextFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

			if(!st.HasLocalAttribute(AttributeFlags.AlignHorz))
			{
				TextFormat.Alignment = StringAlignment.Far;
			}
		}
		else
		{
			TextFormat.FormatFlags &= ~StringFormatFlags.DirectionRightToLeft;
		}

		switch((AlignHorzEnum)st.GetAttribute(AttributeFlags.AlignHorz))
		{
			case AlignHorzEnum.Near:
				TextFormat.Alignment = StringAlignment.Near;

				break;

			case AlignHorzEnum.Far:
				TextFormat.Alignment = StringAlignment.Far;

				break;

			case AlignHorzEnum.Center:
				TextFormat.Alignment = StringAlignment.Center;

				break;

			case AlignHorzEnum.Justify:
				TextFormat.Alignment = StringAlignment.Near;

				break;

			// General takes its alignment from the text itself through GetGeneralAlignment.
			case AlignHorzEnum.General:
				TextFormat.Alignment = GetGeneralAlignment(str);

				break;
		}

		// Values other than these three leave LineAlignment as it was.
		switch((AlignVertEnum)st.GetAttribute(AttributeFlags.AlignVert))
		{
			case AlignVertEnum.Top:
				TextFormat.LineAlignment = StringAlignment.Near;

				break;

			case AlignVertEnum.Center:
				TextFormat.LineAlignment = StringAlignment.Center;
				break;

			case AlignVertEnum.Bottom:
				TextFormat.LineAlignment = StringAlignment.Far;
				break;
		}
	}

	// Get the alignment from string. Return Near or Far.
	protected virtual StringAlignment GetGeneralAlignment(string str)
	{
		// Numeric text, as judged by ValueHelper.IsNumeric, is right-aligned and anything else is
		// left-aligned.
		if(!ValueHelper.IsNumeric(str))
			return StringAlignment.Near;

		return StringAlignment.Far;
	}

	// Reduce the rectangle based on the margins
	internal static Rectangle DeflateRectangle(Rectangle r, Margins m)
	{
		// Width and height can become negative when the margins exceed the rectangle. The drawing
		// methods check for non-positive sizes before painting.
		r.X += m.Left;
		r.Y += m.Top;
		r.Width -= m.Left + m.Right;
		r.Height -= m.Top + m.Bottom;

		return r;
	}

	//tests
	internal void PrintStyles()
	{
		// Writes the root first and then each style in NamedStyles, in the table's own order, to
		// the console.
		Console.WriteLine("=============================================");
		Console.WriteLine("Style Context with {0} styles", NamedStyles.Count);
		Console.WriteLine("=============================================");

		GetRootStyle().WriteDebugInfo();

		Console.WriteLine("=============================================");

		foreach(GridStyle st in GetStyles())
			st.WriteDebugInfo();

		Console.WriteLine("=============================================\n\n");
	}

}
