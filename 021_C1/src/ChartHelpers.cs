/*
 * Static helpers around a chart. They find bindable field names and data sources on a control;
 * draw grayscale images, legend swatches and rounded rectangles; and classify chart types. They
 * also supply per-type axis labels, keep pop-up forms on screen, and move image sets between
 * embedded resources, image lists and a chart's labels. Most methods stand alone: DrawLegendSymbol
 * relies on HasFilledArea, CreateLegendBitmap on DrawLegendSymbol, and the two grayscale methods
 * share one lazily built ImageAttributes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Win.C1Chart;

internal class ChartHelpers
{
	/// <summary>
	/// Reads the control's DataSource through TypeDescriptor and lists item properties of simple
	/// types (numbers, DateTime, String, Decimal). Any other property is treated as a child list
	/// and expanded into "Parent.Child" names. For example, a child list "Orders" with an Int32
	/// "Qty" yields "Orders.Qty". Returns null rather than an empty array.
	/// </summary>
	internal static string[] GetBoundFieldNames(Control cp)
	{
		ArrayList al = new ArrayList();
		if(cp==null)	return null;
		PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(cp);
		PropertyDescriptor pd = pdc["DataSource"];
		if(pd==null)	return null;
		object ob = pd.GetValue(cp);
		if(ob==null)	return null;
		// The empty data member gives the top-level list of the source.
		CurrencyManager cm = cp.BindingContext[ob, ""] as CurrencyManager;
		if(cm==null)	return null;
		try
		{
			foreach(PropertyDescriptor pds in cm.GetItemProperties())
			{
				// The inner try works per property, so a failure while expanding one property does
				// not stop the rest from being listed.
				try
				{
					if(pds.PropertyType==typeof(System.Single)
					|| pds.PropertyType == typeof(System.Double)
					|| pds.PropertyType == typeof(System.DateTime)
					|| pds.PropertyType == typeof(System.Int16)
					|| pds.PropertyType == typeof(System.Int32)
					|| pds.PropertyType == typeof(System.Int64)
					|| pds.PropertyType == typeof(System.String)
					|| pds.PropertyType == typeof(System.Decimal))
					{
						al.Add(pds.DisplayName);
						continue;
					}

					foreach(PropertyDescriptor pd1 in ((CurrencyManager)cp.BindingContext[ob, pds.DisplayName]).GetItemProperties())
					{
						if(pd1.PropertyType==typeof(System.Single)
							|| pd1.PropertyType == typeof(System.Double)
							|| pd1.PropertyType == typeof(System.DateTime)
							|| pd1.PropertyType == typeof(System.Int16)
							|| pd1.PropertyType == typeof(System.Int32)
							|| pd1.PropertyType == typeof(System.Int64)
							|| pd1.PropertyType == typeof(System.String)
							|| pd1.PropertyType == typeof(System.Decimal))
						{
							al.Add(pds.DisplayName + "." + pd1.DisplayName);
						}
					}
				}
				catch
				{
					if(pds.PropertyType==typeof(System.Single)
						|| pds.PropertyType == typeof(System.Double)
						|| pds.PropertyType == typeof(System.DateTime)
						|| pds.PropertyType == typeof(System.Int16)
						|| pds.PropertyType == typeof(System.Int32)
						|| pds.PropertyType == typeof(System.Int64)
						|| pds.PropertyType == typeof(System.String)
						|| pds.PropertyType == typeof(System.Decimal))
					{
						al.Add(pds.DisplayName);
					}
				}
			}
		}

		catch
		{
			// A failure while enumerating the top-level properties discards everything found so
			// far, so the method then returns null.
			al.Clear();
		}
		if(al.Count>0)
			return al.ToArray(typeof(string)) as string[];
		return null;
	}

	/// <summary>
	/// Returns the standard values offered by the type converter of the control's DataSource
	/// property, using the given context. Returns null when there are none.
	/// </summary>
	internal static object[] GetDataSourceValues(Control cp, ITypeDescriptorContext context)
	{
		ArrayList al = new ArrayList();
		if(cp==null)	return null;
		PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(cp);
		PropertyDescriptor pd = pdc["DataSource"];
		if(pd==null)	return null;
		ICollection ic = pd.Converter.GetStandardValues(context);
		if(ic!=null)
			al.AddRange(ic);

		if(al.Count>0)
			return al.ToArray(typeof(object)) as object[];
		return null;
	}

	/// <summary>
	/// Built on first use by either grayscale method and reused for every later call, so both
	/// methods draw with the same matrix and color key.
	/// </summary>
	static ImageAttributes s_imgAttrib = null;
	internal static void DrawGrayscaleImage(Graphics g, Image img, int x, int y)
	{
		if(s_imgAttrib==null)
		{
			s_imgAttrib = new ImageAttributes();

			// Each output channel becomes 0.3·R + 0.59·G + 0.11·B of the input, which gives gray.
			// For example (200,100,50) becomes 60 + 59 + 5.5 = 124.5 in all three channels.
			ColorMatrix colorMatrix = new ColorMatrix(new float[][] {new float[]{(float)0.3, (float)0.3, (float)0.3, (float)0.0, (float)0.0},
																		new float[]{(float)0.59, (float)0.59, (float)0.59, (float)0.0, (float)0.0},
																		new float[]{(float)0.11,(float)0.11, (float)0.11, (float)0.0, (float)0.0},
																		new float[]{(float)0.0, (float)0.0, (float)0.0, (float)1, (float)0, (float)0.0},
																		new float[]{(float)0.0, (float)0.0, (float)0.0, (float)0, (float)(1.0), (float)0.0},
																		new float[]{ (float)0.0, (float)0.0, (float)0.0, (float)0, (float)0, (float)1}});
			
			
			s_imgAttrib.SetColorMatrix(colorMatrix); 

			// Pure white pixels are drawn transparent.
			s_imgAttrib.SetColorKey(Color.White, Color.White);


		}

		// Draws at the image's own pixel size. DrawGrayscaleImageSized below scales the whole
		// source into w by h instead.
		g.DrawImage(img, new Rectangle(x,y,img.Width,img.Height),0,0, img.Width, img.Height, GraphicsUnit.Pixel, s_imgAttrib);
	}

	internal static void DrawGrayscaleImageSized(Graphics g, Image img, int x, int y, int w, int h)
	{
		if(s_imgAttrib==null)
		{
			s_imgAttrib = new ImageAttributes();

			ColorMatrix colorMatrix = new ColorMatrix(new float[][] {new float[]{(float)0.3, (float)0.3, (float)0.3, (float)0.0, (float)0.0},
																		new float[]{(float)0.59, (float)0.59, (float)0.59, (float)0.0, (float)0.0},
																		new float[]{(float)0.11,(float)0.11, (float)0.11, (float)0.0, (float)0.0},
																		new float[]{(float)0.0, (float)0.0, (float)0.0, (float)1, (float)0, (float)0.0},
																		new float[]{(float)0.0, (float)0.0, (float)0.0, (float)0, (float)(1.0), (float)0.0},
																		new float[]{ (float)0.0, (float)0.0, (float)0.0, (float)0, (float)0, (float)1}});
			
			
			s_imgAttrib.SetColorMatrix(colorMatrix); 

			s_imgAttrib.SetColorKey(Color.White, Color.White);


		}

		g.DrawImage(img, new Rectangle(x, y, w, h), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, s_imgAttrib);
	}

	/// <summary>
	/// Reports whether the group's series are drawn as filled shapes, which decides how
	/// DrawLegendSymbol renders a series. Radar counts only when filled, and XYPlot only when 3D is
	/// on with visible depth.
	/// </summary>
	internal static bool HasFilledArea(ChartGroup cg)
	{
		bool ret = false;
		switch (cg.ChartType)
		{
			case Chart2DTypeEnum.Pie:
			case Chart2DTypeEnum.Bar:
			case Chart2DTypeEnum.Area:
			case Chart2DTypeEnum.HiLo:
			case Chart2DTypeEnum.HiLoOpenClose:
			case Chart2DTypeEnum.Candle:
			case Chart2DTypeEnum.Gantt:
			case Chart2DTypeEnum.Histogram:
				ret = true;
				break;
			case Chart2DTypeEnum.Radar:
				if(cg.Radar.Filled)
					ret = true;
				break;
			case Chart2DTypeEnum.XYPlot:
				if(cg.Use3D && cg.Chart.ChartAreaCore.PlotAreaSetting.view3D.IsDepthVisible)
					ret = true;
				break;
		}
		return ret;
	}

	internal static void DrawLegendSymbol(Graphics g, Rectangle rc, ChartDataSeries cds, ChartGroup cg, Color clrSymbol, Color clrLine)
	{
		if(ChartHelpers.HasFilledArea(cg))
		{
			// The brush is made for the full rectangle before it shrinks by a fifth on each side.
			// For example, 20×10 becomes 12×6 and is then outlined in clrSymbol.
			Brush b = cds.FillStyle.GetBrush(rc);
			rc.Inflate(-rc.Width/5,-rc.Height/5);
			g.FillRectangle(b,rc);
			Pen penBorder = new Pen(clrSymbol);
			g.DrawRectangle(penBorder, rc);
			penBorder.Dispose();
		}
		else
		{
			if(cds.LineStyle.Pattern != LinePatternEnum.None)
			{
				// Thickness is capped so the line fits the rectangle. With a height of 10, a
				// thickness of 12 becomes 8.
				int nThickness = cds.LineStyle.Thickness>rc.Height-2?rc.Height-2:cds.LineStyle.Thickness;
				Pen pen = new Pen(cds.LineStyle.Color,nThickness);
				// The cast maps the chart's pattern to a GDI+ dash style by numeric value.
				pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)cds.LineStyle.Pattern;
				g.DrawLine(pen, rc.X,rc.Y+rc.Height/2, rc.X+rc.Width,rc.Y+rc.Height/2);
				pen.Dispose();        
			}
			if(cds.SymbolStyle.Shape != SymbolShapeEnum.None)
			{
				Marker symbol = new Marker((SymbolShape)cds.SymbolStyle.Shape, cds.SymbolStyle.Color, cds.SymbolStyle.Size);
				if(!cds.SymbolStyle.OutlineColor.IsEmpty)
				{
					symbol.OutlineColor = cds.SymbolStyle.OutlineColor;
					symbol.OutlineWidth = cds.SymbolStyle.OutlineWidth;
				}
				// Size and outline width are capped so large chart markers still fit a
				// legend-sized swatch. Two markers are drawn, at one third and two thirds of the
				// width.
				if(symbol.Size > 12)
					symbol.Size = 12;
				if(symbol.OutlineWidth > 2)
					symbol.OutlineWidth = 2;
				symbol.Draw(g, new PointF(rc.X + rc.Width/3,rc.Y+rc.Height/2));
				symbol.Draw(g, new PointF(rc.X + 2*rc.Width/3,rc.Y+rc.Height/2));
				symbol.ReleaseResources();
			}
		}
	}

	/// <summary>
	/// The background is cleared to clrLine before the symbol is drawn. The caller owns the
	/// returned bitmap and must dispose it.
	/// </summary>
	internal static Bitmap CreateLegendBitmap(Size size, ChartDataSeries sr, ChartGroup cg, Color clrSymbol, Color clrLine)
	{
		Bitmap mapBack = new Bitmap(size.Width, size.Height);
		Graphics g = Graphics.FromImage(mapBack);
		g.Clear(clrLine);
		ChartHelpers.DrawLegendSymbol(g, new Rectangle(Point.Empty, size), sr, cg, clrSymbol, clrLine);
		g.Dispose();
		return mapBack;
	}

	/// <summary>
	/// False only for the five listed types; every other type, including ones added later to the
	/// enum, counts as an axis type.
	/// </summary>
	internal static bool IsAxisChartType(Chart2DTypeEnum v)
	{
		switch (v)
		{
			case Chart2DTypeEnum.Bubble:
			case Chart2DTypeEnum.HiLo:
			case Chart2DTypeEnum.HiLoOpenClose:
			case Chart2DTypeEnum.Candle:
			case Chart2DTypeEnum.Gantt:
				return false;


			default:
				return true;

		}
	}

	internal static bool SupportsThreeD(Chart2DTypeEnum v)
	{
		switch (v)
		{
			case Chart2DTypeEnum.XYPlot:
			case Chart2DTypeEnum.Pie:
			case Chart2DTypeEnum.Bar:
			case Chart2DTypeEnum.Area:
			case Chart2DTypeEnum.Gantt:
			case Chart2DTypeEnum.Step:
				return true;
			default:
				return false;
		}
	}
    internal static bool Is3DChart(ChartGroup cg)
    {
        // Both conditions are needed: Use3D alone does not make a 3D chart for a type outside
        // SupportsThreeD.
        return cg.Use3D && ChartHelpers.SupportsThreeD(cg.ChartType);
    }

    /// <summary>
    /// Set after the first GetAxisLabels call, so the localized strings are looked up only once per
    /// process.
    /// </summary>
    static bool labelsLocalized;
	static string[] bubbleLabels = new string[]{"X", "Y", "Y1 (Size)"};
	static string[] hiLoLabels = new string[]{"X", "Y (High)", "Y1 (Low)"};
	static string[] stockLabels = new string[]{"X", "Y (High)", "Y1 (Low)", "Y2 (Open)", "Y3 (Close)"};
	static string[] radarLabels = new string[]{"X (Item)", "Y (Radius)"};
	static string[] polarLabels = new string[]{"X (Angle)", "Y (Radius)"};
	static string[] defaultLabels = new string[]{"X", "Y" };
	static string[] ganttLabels = new string[]{"X", "Y (Start)", "Y1 (Finish)"};
	/// <summary>
	/// Returns one of the shared static arrays rather than a copy, so a caller that changes an
	/// element changes the labels every later caller gets. Stock types reuse the localized High and
	/// Low texts of hiLoLabels.
	/// </summary>
	internal static string[] GetAxisLabels(Chart2DTypeEnum v)
	{
		if(!labelsLocalized)
		{
			bubbleLabels[2] = string.Format("Y1 ({0})",Localizer.GetString("Size"));
			hiLoLabels[1] = string.Format("Y ({0})",Localizer.GetString("High"));
			hiLoLabels[2] = string.Format("Y1 ({0})",Localizer.GetString("Low"));

			stockLabels[1] = hiLoLabels[1];
			stockLabels[2] = hiLoLabels[2];
			stockLabels[3] = string.Format("Y2 ({0})",Localizer.GetString("Open"));
			stockLabels[4] = string.Format("Y3 ({0})",Localizer.GetString("Close"));

			radarLabels[0] = string.Format("X ({0})",Localizer.GetString("Item"));
			radarLabels[1] =  string.Format("Y ({0})",Localizer.GetString("Radius"));

			polarLabels[0] =  string.Format("X ({0})",Localizer.GetString("Angle"));
			polarLabels[1] =  string.Format("Y ({0})",Localizer.GetString("Radius"));
			labelsLocalized = true;
		}
		switch (v)
		{
			case Chart2DTypeEnum.Bubble:
				return bubbleLabels;
			case Chart2DTypeEnum.HiLo:
				return hiLoLabels;
			case Chart2DTypeEnum.Candle:
			case Chart2DTypeEnum.HiLoOpenClose:
				return stockLabels;
			case Chart2DTypeEnum.Radar:
				return radarLabels;
			case Chart2DTypeEnum.Polar:
				return polarLabels;
			case Chart2DTypeEnum.Gantt:
				return ganttLabels;

			default:
				return defaultLabels;
		}

	}

	/// <summary>
	/// Places the form just below the owner's bottom-left corner in screen coordinates, then shifts
	/// it horizontally into the working area. If it would pass the bottom, it flips above the
	/// owner. For example, an owner at y 700 with height 20 and a 200-high form against a bottom of
	/// 800 ends at 500. A null owner leaves the form where it is.
	/// </summary>
	internal static void PositionFormBelow(Control owner, Form form)
	{
		if(owner != null)
		{
			form.Location = owner.PointToScreen(new Point(0 , owner.Height));

			Rectangle rcScreen = Screen.GetWorkingArea(owner);
			if(form.Location.X < rcScreen.Left)
				form.Location = new Point(rcScreen.Left, form.Location.Y);
			if(form.Location.X + form.Size.Width > rcScreen.Right)
				form.Location = new Point(rcScreen.Right - form.Size.Width, form.Location.Y);
			if(form.Location.Y + form.Size.Height > rcScreen.Bottom)
			{
				Point pt = owner.PointToScreen(new Point(0,0));
				form.Location = new Point(form.Location.X, pt.Y - form.Size.Height);
			}
		}
	}

	/// <summary>
	/// Each edge is checked in order left, right, top, bottom. A form larger than the working area
	/// therefore ends aligned to the right and bottom edges.
	/// </summary>
	internal static void KeepFormInScreen(Control owner, Form form)
	{
		Rectangle rcScreen = Screen.GetWorkingArea(owner);
		if(form.Location.X < rcScreen.Left)
			form.Location = new Point(rcScreen.Left, form.Location.Y);
		if(form.Location.X + form.Size.Width > rcScreen.Right)
			form.Location = new Point(rcScreen.Right - form.Size.Width, form.Location.Y);
		if(form.Location.Y < rcScreen.Top)
			form.Location = new Point(form.Location.X,rcScreen.Top);
		if(form.Location.Y + form.Size.Height > rcScreen.Bottom)
		{
			form.Location = new Point(form.Location.X, 
				rcScreen.Bottom - form.Size.Height);
		}
	}

	/// <summary>
	/// Returns min when v is below min, max when above max, else v.
	/// </summary>
	internal static int Clamp(int v, int min, int max)
	{
		if(v < min)
			return min;
		else if(v > max)
			return max;
		return v;
	}

	/// <summary>
	/// Writes each image as a PNG named from the prefix and index; for example "icons" gives
	/// "icons-0.png", "icons-1.png" and so on.
	/// </summary>
	static internal void SaveImagesToFiles(ImageList imgList, string str)
	{
		for(int i=0; i<imgList.Images.Count; ++i)
		{
			string path = string.Format("{0}-{1}.png", str, i);
			imgList.Images[i].Save(path, ImageFormat.Png);
		}
	}

	/// <summary>
	/// Loads count PNG resources named "&lt;prefix&gt;&lt;resPath&gt;-&lt;i&gt;.png" for i from 0.
	/// It is all or nothing: a null assembly, any missing resource or any exception returns null.
	/// For example resPath "Bar" with i 2 reads "C1.Win.C1Chart.Designer2.Images.Bar-2.png".
	/// </summary>
	static internal Image[] LoadEmbeddedImages(System.Reflection.Assembly asm, string resPath, int count)
	{
		if(asm == null)
			return null;

		try
		{
            Image[] images = new Image[count];
            string resStart = "C1.Win" + ".C1Chart.Designer2.Images." + resPath + "-";

			for(int i=0; i<count; ++i)
			{
				System.IO.Stream str = asm.GetManifestResourceStream(resStart + i.ToString() + ".png");
				if(str == null)
					return null;
				images[i] = new Bitmap(str);
				str.Close();
			}
			return images;
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// Replaces the list's contents with the given images at 24-bit depth. A null array leaves the
	/// list untouched.
	/// </summary>
	static internal void FillImageList(ImageList imgList, Image[] images)
	{
		if(images == null)
			return;
		imgList.Images.Clear();
		imgList.ColorDepth = ColorDepth.Depth24Bit;

		for(int i=0; i<images.Length; ++i)
		{
			imgList.Images.Add(images[i]);
		}
	}

	/// <summary>
	/// Builds a closed outline of four quarter arcs, each with diameter 2·nRadius, joined by
	/// straight edges. It fills and/or strokes the outline with anti-aliasing, then restores the
	/// caller's smoothing mode. A null brush or pen skips that part.
	/// </summary>
	internal static void DrawRoundedRectangle(Graphics g, Brush brush, Pen pen, RectangleF rc, int nRadius)
	{
		System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
		int d = nRadius*2;
		gp.AddArc(rc.Left, rc.Top, d, d, 180, 90);
		gp.AddLine(rc.Left+nRadius, rc.Top, rc.Right-nRadius, rc.Top);
		gp.AddArc(rc.Right-d, rc.Top, d,d, 270, 90);
		gp.AddLine(rc.Right, rc.Top+nRadius, rc.Right, rc.Bottom-nRadius);
		gp.AddArc(rc.Right-d, rc.Bottom-d, d,d, 0, 90);
		gp.AddLine(rc.Right-nRadius, rc.Bottom, rc.Left+nRadius, rc.Bottom);
		gp.AddArc(rc.Left, rc.Bottom-d, d, d, 90, 90);
		gp.AddLine(rc.Left, rc.Bottom-nRadius, rc.Left, rc.Top+nRadius);

		System.Drawing.Drawing2D.SmoothingMode mode = g.SmoothingMode;
		g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
		if(brush != null)
			g.FillPath(brush, gp);
		if(pen != null)
			g.DrawPath(pen, gp);

		g.SmoothingMode = mode;
		gp.Dispose();
	}

	/// <summary>
	/// The array has num+2 slots: one image per chart label in order, then the header image, then
	/// the footer image. This is the layout SetChartImages expects.
	/// </summary>
	static internal Image[] GetChartImages(C1Chart ch)
	{
		ChartLabels cl = ch.ChartLabels;
		int num = cl.Count;
		Image[] images = new Image[num+2];
		for(int i=0; i<num; ++i)
		{
			images[i] = cl[i].Image;
		}
		images[num] = ch.Header.Image;
		images[num+1] = ch.Footer.Image;
		return images;
	}
	static internal void SetChartImages(C1Chart ch, Image[] images)
	{
		if(images == null)
			return;
		ChartLabels cl = ch.ChartLabels;
		int num = cl.Count;
		// An array whose length does not match the current label count is ignored entirely, for
		// example one taken before a label was added.
		if(images.Length != num+2)
			return;
		for(int i=0; i<num; ++i)
		{
			// Only changed references are assigned, so unchanged images are not set again.
			if(cl[i].Image != images[i])
				cl[i].Image = images[i];
		}
		if(ch.Header.Image != images[num])
			ch.Header.Image = images[num];
		if(ch.Footer.Image != images[num+1])
			ch.Footer.Image = images[num+1];
		
	}
}
