//
// Summary:
//     Represents the SVG (Scalable Vector Graphic) renderer.
internal abstract class SvgRenderEngine : C1.Chart.IRenderEngine2, C1.Chart.IRenderEngine
{
    protected int strokeColorIndex;
    protected int fillColorIndex;
    protected int clipIndex;
    protected bool italic;
    protected bool bold;
    protected double strokeThickness;
    protected System.Xml.Linq.XDocument document;
    protected System.Xml.Linq.XElement root;
    protected string clipPathId;
    protected string fontFamily;
    internal System.Xml.Linq.XElement lastElement;
    protected System.Xml.Linq.XElement pendingElement;
    protected double fontSize = 16;
    protected double textOffsetY = 16;
    protected string fontUnit = "px";
    protected string strokeDashPattern = string.Empty;
    /// <summary>
    /// Every element is created in this namespace. Only the wrapped text paragraph uses the XHTML
    /// namespace.
    /// </summary>
    protected System.Xml.Linq.XNamespace svgNamespace = (System.Xml.Linq.XNamespace)"http://www.w3.org/2000/svg";
    public abstract C1.Chart._Size MeasureString(string s);
    public abstract C1.Chart._Size MeasureString(string s,C1.Chart._Size size);
    /// <summary>
    /// Width and height are rounded to 2 decimals, and the viewBox matches them so that one user
    /// unit equals one output unit.
    /// </summary>
    public SvgRenderEngine(double width,double height)
    {
        this.document = new System.Xml.Linq.XDocument();
        this.root = new System.Xml.Linq.XElement(this.svgNamespace + "svg");
        width = this.RoundCoordinate(width);
        height = this.RoundCoordinate(height);
        this.root.SetAttributeValue((System.Xml.Linq.XName)"width",width);
        this.root.SetAttributeValue((System.Xml.Linq.XName)"height",height);
        this.root.SetAttributeValue((System.Xml.Linq.XName)"viewBox",string.Format(System.Globalization.CultureInfo.InvariantCulture,"0 0 {0} {1}",width,height));
        this.document.Add(this.root);
    }
    public void SetStrokeColorIndex(int index)
    {
        this.strokeColorIndex = index;
    }
    public void SetStrokeThickness(double thickness)
    {
        this.strokeThickness = thickness;
    }
    //
    // Summary:
    //     Sets the line dash pattern used for stroking outlines. This is expressed as the
    //     list of lengths alternating dashes and gaps.
    //
    // Parameters:
    //   pattern:
    //     New stroke pattern. Pass null for solid lines.
    public void SetStrokePattern(double[] pattern)
    {
        // Every call resets the pattern, so null or an empty array both restore a solid line.
        this.strokeDashPattern = string.Empty;
        if (pattern != null)
        {
             int count = pattern.Length;
             for(int index = 0;index < count;index++) {
                string separator = index == count - 1 ? string.Empty : ",";
                // Invariant culture keeps the decimal point as '.', so a pattern of {4, 2.5}
                // becomes "4,2.5".
                this.strokeDashPattern = this.strokeDashPattern + pattern[index].ToString(System.Globalization.CultureInfo.InvariantCulture) + separator;
            }
            
        }
    }
    public void SetFillColorIndex(int index)
    {
        this.fillColorIndex = index;
    }
    public object SetOpacity(object color,double opacity)
    {
        return C1.Chart.RenderUtils.SetOpacity(color,opacity);
    }
    public abstract void SetStroke(object stroke);
    public abstract void SetFill(object fill);
    public abstract void SetFont(object font);
    //
    // Summary:
    //     Draws a straight line. The current stroke is used to stroke the line.
    //
    // Parameters:
    //   x1:
    //     The x-coordinate of the start point.
    //
    //   y1:
    //     The y-coordinate of the start point.
    //
    //   x2:
    //     The x-coordinate of the end point.
    //
    //   y2:
    //     The y-coordinate of the end point.
    public void DrawLine(double x1,double y1,double x2,double y2)
    {
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "line");
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke",this.GetColor(this.strokeColorIndex));
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke-width",this.strokeThickness);
        if (!string.IsNullOrEmpty(this.strokeDashPattern))
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"stroke-dasharray",this.strokeDashPattern);
        }
        element.SetAttributeValue((System.Xml.Linq.XName)"x1",this.FormatNumber(x1));
        element.SetAttributeValue((System.Xml.Linq.XName)"x2",this.FormatNumber(x2));
        element.SetAttributeValue((System.Xml.Linq.XName)"y1",this.FormatNumber(y1));
        element.SetAttributeValue((System.Xml.Linq.XName)"y2",this.FormatNumber(y2));
        this.root.Add(element);
    }
    protected abstract string GetColor(int index);
    protected abstract double GetColorOpacity(int index);
    /// <summary>
    /// All coordinates are rounded to 2 decimals to keep the markup short.
    /// </summary>
    protected double RoundCoordinate(double value)
    {
        return System.Math.Round(value,2);
    }
    protected string FormatNumber(double value)
    {
        return this.RoundCoordinate(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
    //
    // Summary:
    //     Draws a polyline of the current stroke color.
    //
    // Parameters:
    //   xPoints:
    //     Array of doubles that contains points in x-coordinate. Should have greater or
    //     equal length than yPoints.
    //
    //   yPoints:
    //     Array of doubles that contains points in y-coordinate. Should have greater or
    //     equal length than xPoints.
    public void DrawLines(double[] xPoints,double[] yPoints)
    {
        if (xPoints != null && yPoints != null)
        {
            int count = System.Math.Min(xPoints.Length,yPoints.Length);
            if (count > 0)
            {
                System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "polyline");
                element.SetAttributeValue((System.Xml.Linq.XName)"stroke",this.GetColor(this.strokeColorIndex));
                element.SetAttributeValue((System.Xml.Linq.XName)"stroke-width",this.strokeThickness);
                if (!string.IsNullOrEmpty(this.strokeDashPattern))
                {
                    element.SetAttributeValue((System.Xml.Linq.XName)"stroke-dasharray",this.strokeDashPattern);
                }
                element.SetAttributeValue((System.Xml.Linq.XName)"fill","none");
                System.Text.StringBuilder points = new System.Text.StringBuilder();
                 for(int index = 0;index < count;index++) {
                    points.Append(this.FormatNumber(xPoints[index]) + "," + this.FormatNumber(yPoints[index]) + " ");
                }
                
                // The attribute takes the builder's text. Each point ends with a space, so the
                // list has a trailing space.
                element.SetAttributeValue((System.Xml.Linq.XName)"points",points);
                if (this.clipPathId != null)
                {
                    element.SetAttributeValue((System.Xml.Linq.XName)"clip-path","url(#" + this.clipPathId + ")");
                }
                this.root.Add(element);
            }
            
        }
    }
    //
    // Summary:
    //     Draws a rectangle. Uses the current fill to fill the interior, and the current
    //     stroke to stroke the outline.
    //
    // Parameters:
    //   x:
    //     Left side of the rectangle.
    //
    //   y:
    //     Top side of the rectangle.
    //
    //   w:
    //     Width of the rectangle.
    //
    //   h:
    //     Height of the rectangle.
    public void DrawRect(double x,double y,double w,double h)
    {
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "rect");
        element.SetAttributeValue((System.Xml.Linq.XName)"fill",this.GetColor(this.fillColorIndex));
        this.ApplyFillOpacity(element);
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke",this.GetColor(this.strokeColorIndex));
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke-width",this.strokeThickness);
        if (!string.IsNullOrEmpty(this.strokeDashPattern))
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"stroke-dasharray",this.strokeDashPattern);
        }
        element.SetAttributeValue((System.Xml.Linq.XName)"x",this.FormatNumber(x));
        element.SetAttributeValue((System.Xml.Linq.XName)"y",this.FormatNumber(y));
        // A positive width below 0.05 would round to 0 and vanish, so it is widened to 0.1 to stay
        // visible. Zero and negative values pass through unchanged.
        if (w > 0 && w < 0.05)
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"width",0.1);
        }
        else 
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"width",this.FormatNumber(w));
        }
        if (h > 0 && h < 0.05)
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"height",0.1);
        }
        else 
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"height",this.FormatNumber(h));
        }
        if (this.clipPathId != null)
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"clip-path","url(#" + this.clipPathId + ")");
        }
        this.root.Add(element);
        this.lastElement = element;
    }
    //
    // Summary:
    //     Draws an ellipse. The current fill is used to fill the interior, and the current
    //     stroke is used to stroke the outline.
    //
    // Parameters:
    //   x:
    //     Left side of the ellipse.
    //
    //   y:
    //     Top side of the ellipse.
    //
    //   w:
    //     Width of the ellipse.
    //
    //   h:
    //     Height of the ellipse.
    public void DrawEllipse(double x,double y,double w,double h)
    {
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "ellipse");
        element.SetAttributeValue((System.Xml.Linq.XName)"fill",this.GetColor(this.fillColorIndex));
        this.ApplyFillOpacity(element);
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke",this.GetColor(this.strokeColorIndex));
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke-width",this.strokeThickness);
        if (!string.IsNullOrEmpty(this.strokeDashPattern))
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"stroke-dasharray",this.strokeDashPattern);
        }
        // The parameters are written straight to cx/cy/rx/ry, so callers must pass the center and
        // radii, not the left/top corner and size that the summary names.
        element.SetAttributeValue((System.Xml.Linq.XName)"cx",this.FormatNumber(x));
        element.SetAttributeValue((System.Xml.Linq.XName)"cy",this.FormatNumber(y));
        element.SetAttributeValue((System.Xml.Linq.XName)"rx",this.FormatNumber(w));
        element.SetAttributeValue((System.Xml.Linq.XName)"ry",this.FormatNumber(h));
        this.root.Add(element);
        this.lastElement = element;
    }
    //
    // Summary:
    //     Draws a polygon. Fills the interior using the current fill color or pattern,
    //     and strokes the outline using the current stroke color.
    //
    // Parameters:
    //   xPoints:
    //     Array of doubles that contains points in x-coordinate. Should have greater or
    //     equal length than yPoints.
    //
    //   yPoints:
    //     Array of doubles that contains points in y-coordinate. Should have greater or
    //     equal length than xPoints.
    public void DrawPolygon(double[] xPoints,double[] yPoints)
    {
        if (xPoints != null && yPoints != null)
        {
            int count = System.Math.Min(xPoints.Length,yPoints.Length);
            if (count > 0)
            {
                System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "polygon");
                element.SetAttributeValue((System.Xml.Linq.XName)"stroke",this.GetColor(this.strokeColorIndex));
                element.SetAttributeValue((System.Xml.Linq.XName)"stroke-width",this.strokeThickness);
                if (!string.IsNullOrEmpty(this.strokeDashPattern))
                {
                    element.SetAttributeValue((System.Xml.Linq.XName)"stroke-dasharray",this.strokeDashPattern);
                }
                element.SetAttributeValue((System.Xml.Linq.XName)"fill",this.GetColor(this.fillColorIndex));
                this.ApplyFillOpacity(element);
                System.Text.StringBuilder points = new System.Text.StringBuilder();
                 for(int index = 0;index < count;index++) {
                    points.Append(this.FormatNumber(xPoints[index]) + "," + this.FormatNumber(yPoints[index]) + " ");
                }
                
                element.SetAttributeValue((System.Xml.Linq.XName)"points",points.ToString());
                if (this.clipPathId != null)
                {
                    element.SetAttributeValue((System.Xml.Linq.XName)"clip-path","url(#" + this.clipPathId + ")");
                }
                this.root.Add(element);
            }
            
        }
    }
    //
    // Summary:
    //     Renders the specified image.
    //
    // Parameters:
    //   image:
    //     Image that will be rendered.
    //
    //   x:
    //     Left side on which image will be rendered
    //
    //   y:
    //     Top side on which image will be rendered
    //
    //   w:
    //     Width of the rendering rectangle.
    //
    //   h:
    //     Height of the rendering rectangle.
    public void DrawImage(object image,double x,double y,double w,double h)
    {
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "image");
        element.SetAttributeValue((System.Xml.Linq.XName)"x",this.RoundCoordinate(x));
        element.SetAttributeValue((System.Xml.Linq.XName)"y",this.RoundCoordinate(y));
        element.SetAttributeValue((System.Xml.Linq.XName)"width",this.RoundCoordinate(w));
        element.SetAttributeValue((System.Xml.Linq.XName)"height",this.RoundCoordinate(h));
        element.SetAttributeValue((System.Xml.Linq.XName)"preserveAspectRatio","none");
        // With no bytes the element is dropped entirely. The base class returns null, so only
        // subclasses can emit images.
        byte[] bytes = this.GetImageBytes(image);
        if (bytes != null)
        {
            string base64 = System.Convert.ToBase64String(bytes);
            // The data URI always declares PNG, so GetImageBytes must return PNG-encoded data.
            element.SetAttributeValue((System.Xml.Linq.XName)"href",string.Format("data:image/png;base64,{0}",base64));
            this.root.Add(element);
        }
    }
    protected virtual byte[] GetImageBytes(object image)
    {
        return null;
    }
    //
    // Summary:
    //     Draws string at the specified location. The current font and fill are used for
    //     this purpose.
    //
    // Parameters:
    //   s:
    //     String to draw.
    //
    //   p:
    //     Location of the string.
    public virtual void DrawString(string s,C1.Chart._Point p)
    {
        if (string.IsNullOrEmpty(s))
        {
            return ;
        }
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "text");
        // The measured size is not used here. Subclasses may rely on the call to update their
        // state.
        this.MeasureString(s);
        element.SetValue(s);
        element.SetAttributeValue((System.Xml.Linq.XName)"fill",this.GetColor(this.GetTextColorIndex()));
        element.SetAttributeValue((System.Xml.Linq.XName)"x",p.X);
        // SVG text y is the baseline, so textOffsetY moves the given top coordinate down by about
        // one line.
        element.SetAttributeValue((System.Xml.Linq.XName)"y",p.Y + this.textOffsetY);
        element.SetAttributeValue((System.Xml.Linq.XName)"font-size",this.GetFontSizeAttribute());
        element.SetAttributeValue((System.Xml.Linq.XName)"font-family",this.fontFamily);
        if (this.italic)
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"font-style","italic");
        }
        if (this.bold)
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"font-weight","bold");
        }
        this.root.Add(element);
    }
    //
    // Summary:
    //     Draws string with or without breaking into multiple lines in a specified rectangle.
    //     The current font and fill are used for this purpose.
    //
    // Parameters:
    //   s:
    //     Source text.
    //
    //   r:
    //     Rectangle in which text needs to be drawn.
    //
    //   wrap:
    //     Text wrapping mode.
    public void DrawString(string s,C1.Chart._Rect r,C1.Chart.TextWrapping wrap = C1.Chart.TextWrapping.None)
    {
        if (string.IsNullOrEmpty(s))
        {
            return ;
        }
        // The wrapped text sits in a foreignObject with an XHTML paragraph, because SVG text
        // cannot wrap on its own.
        System.Xml.Linq.XElement switchElement = new System.Xml.Linq.XElement(this.svgNamespace + "switch");
        System.Xml.Linq.XElement foreignObject = new System.Xml.Linq.XElement(this.svgNamespace + "foreignObject");
        foreignObject.SetAttributeValue((System.Xml.Linq.XName)"x",r.Left);
        foreignObject.SetAttributeValue((System.Xml.Linq.XName)"y",r.Top);
        foreignObject.SetAttributeValue((System.Xml.Linq.XName)"width",r.Width);
        // The box is four times the rect height so that wrapped lines are not clipped.
        foreignObject.SetAttributeValue((System.Xml.Linq.XName)"height",r.Height * 4);
        System.Xml.Linq.XElement paragraph = new System.Xml.Linq.XElement((System.Xml.Linq.XNamespace)"http://www.w3.org/1999/xhtml" + "p");
        paragraph.SetValue(s);
        var styles = new System.Collections.Generic.Dictionary<string,string>();
        styles.Add("color",this.GetColor(this.GetTextColorIndex()));
        styles.Add("font-size",this.GetFontSizeAttribute());
        styles.Add("font-family",this.fontFamily);
        styles.Add("margin","0px");
        styles.Add("padding","0px");
        // These vendor margins are zeroed along with margin and padding, so the paragraph's first
        // line starts at the rect top.
        styles.Add("-webkit-margin-before","0px");
        styles.Add("-webkit-margin-after","0px");
        if (this.italic)
        {
            styles.Add("font-style","italic");
        }
        if (this.bold)
        {
            styles.Add("font-weight","bold");
        }
        if (wrap == C1.Chart.TextWrapping.Wrap)
        {
            styles.Add("word-wrap","break-word");
        }
        else 
        {
            styles.Add("white-space","nowrap");
        }
        System.Text.StringBuilder style = new System.Text.StringBuilder();
        foreach (System.Collections.Generic.KeyValuePair<string,string> entry in styles)
        {
            if (style.Length != 0)
            {
                style.Append(";");
            }
            style.Append(entry.Key + ":" + entry.Value);
        }
        paragraph.SetAttributeValue((System.Xml.Linq.XName)"style",style.ToString());
        switchElement.Add(foreignObject);
        foreignObject.Add(paragraph);
        this.root.Add(switchElement);
    }
    //
    // Summary:
    //     Draws string rotated at a certain angle.
    //
    // Parameters:
    //   s:
    //     The string to draw.
    //
    //   p:
    //     The destination (left/bottom corner of the string).
    //
    //   rotationPoint:
    //     The point to rotate the string around.
    //
    //   angleDegree:
    //     Specifies the string rotation angle.
    public virtual void DrawStringRotated(string s,C1.Chart._Point p,C1.Chart._Point rotationPoint,double angleDegree)
    {
        if (string.IsNullOrEmpty(s))
        {
            return ;
        }
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "text");
        this.MeasureString(s);
        element.SetValue(s);
        element.SetAttributeValue((System.Xml.Linq.XName)"fill",this.GetColor(this.GetTextColorIndex()));
        element.SetAttributeValue((System.Xml.Linq.XName)"x",this.FormatNumber(p.X));
        element.SetAttributeValue((System.Xml.Linq.XName)"y",this.FormatNumber(p.Y));
        element.SetAttributeValue((System.Xml.Linq.XName)"font-size",this.GetFontSizeAttribute());
        element.SetAttributeValue((System.Xml.Linq.XName)"font-family",this.fontFamily);
        // SVG rotates clockwise for positive angles, so the angle is negated to turn
        // counterclockwise for a positive angleDegree.
        element.SetAttributeValue((System.Xml.Linq.XName)"transform",string.Format(System.Globalization.CultureInfo.InvariantCulture,"rotate({0},{1},{2})",-angleDegree,rotationPoint.X,rotationPoint.Y));
        if (this.italic)
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"font-style","italic");
        }
        if (this.bold)
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"font-weight","bold");
        }
        this.root.Add(element);
    }
    //
    // Summary:
    //     Returns a string with a description of the current state of the renderer. Should
    //     return not empty string only when used for debugging purposes.
    public override string ToString()
    {
        return this.document.ToString();
    }
    //
    // Summary:
    //     Clips the area for further rendering to the specified rectangle.
    public void SetClipRect(System.Nullable<C1.Chart._Rect> clipRect)
    {
        if (clipRect.HasValue)
        {
            // Each call adds a new clipPath with a fresh id and never reuses an old one. Only
            // DrawLines, DrawRect and DrawPolygon reference it.
            System.Xml.Linq.XElement clipPath = new System.Xml.Linq.XElement(this.svgNamespace + "clipPath");
            System.Xml.Linq.XElement rect = new System.Xml.Linq.XElement(this.svgNamespace + "rect");
            // The clip box is grown by 1 on each side and rounded to whole units, so strokes on
            // the edge are not cut off.
            rect.SetAttributeValue((System.Xml.Linq.XName)"x",System.Math.Round(clipRect.Value.Left - 1));
            rect.SetAttributeValue((System.Xml.Linq.XName)"y",System.Math.Round(clipRect.Value.Top - 1));
            rect.SetAttributeValue((System.Xml.Linq.XName)"width",System.Math.Round(clipRect.Value.Width + 2));
            rect.SetAttributeValue((System.Xml.Linq.XName)"height",System.Math.Round(clipRect.Value.Height + 2));
            clipPath.Add(rect);
            this.clipPathId = "clip" + this.clipIndex++.ToString();
            clipPath.SetAttributeValue((System.Xml.Linq.XName)"id",this.clipPathId);
            this.root.Add(clipPath);
        }
        else 
        {
            this.clipPathId = null;
        }
    }
    //
    // Summary:
    //     Draws a pie segment in a specified point of Doubles with a given radius, start
    //     and sweep angle.
    //
    // Parameters:
    //   x:
    //     Horizontal coordinate of a center of the pie.
    //
    //   y:
    //     Vertical coordinate of a center of the pie.
    //
    //   r:
    //     Radius of a pie.
    //
    //   startAngle:
    //     Start angle of an arc.
    //
    //   sweepAngle:
    //     Length of an arc.
    public void DrawPieSegment(double x,double y,double r,double startAngle,double sweepAngle)
    {
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "path");
        C1.Chart._Point center = new C1.Chart._Point(this.RoundCoordinate(x),this.RoundCoordinate(y));
        C1.Chart._Point start = new C1.Chart._Point(this.RoundCoordinate(x + System.Math.Cos(startAngle) * r),this.RoundCoordinate(y + System.Math.Sin(startAngle) * r));
        C1.Chart._Point end = new C1.Chart._Point(this.RoundCoordinate(x + System.Math.Cos(startAngle + sweepAngle) * r),this.RoundCoordinate(y + System.Math.Sin(startAngle + sweepAngle) * r));
        r = this.RoundCoordinate(r);
        // The large-arc flag is set for sweeps over 180 degrees. Without it the arc would take the
        // short way round.
        int largeArc = sweepAngle > 3.141592653589793 ? 1 : 0;
        string path = string.Empty;
        // An arc whose end equals its start draws nothing. A full circle therefore ends 0.1 below
        // the start point instead.
        if (sweepAngle >= 6.283185307179586)
        {
            path = string.Format(System.Globalization.CultureInfo.InvariantCulture,"M{0} {1} A{2} {3} 0 {4} 1 {5} {6} Z",start.X,start.Y,r,r,largeArc,start.X,start.Y + 0.1);
        }
        else 
        {
            // Moves to the center, draws a line to the arc start, arcs clockwise to the end, then
            // closes back to the center.
            path = string.Format(System.Globalization.CultureInfo.InvariantCulture,"M{0} {1} L{2} {3} A{4} {5} 0 {6} 1 {7} {8} Z",center.X,center.Y,start.X,start.Y,r,r,largeArc,end.X,end.Y);
        }
        element.SetAttributeValue((System.Xml.Linq.XName)"d",path);
        element.SetAttributeValue((System.Xml.Linq.XName)"fill",this.GetColor(this.fillColorIndex));
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke",this.GetColor(this.strokeColorIndex));
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke-width",this.strokeThickness);
        if (!string.IsNullOrEmpty(this.strokeDashPattern))
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"stroke-dasharray",this.strokeDashPattern);
        }
        this.ApplyFillOpacity(element);
        this.root.Add(element);
        this.lastElement = element;
    }
    //
    // Summary:
    //     Draws a donut segment in a specified point of Doubles with a given outer and
    //     inner radii, start and sweep angle.
    //
    // Parameters:
    //   x:
    //     Horizontal coordinate of a center of the donut.
    //
    //   y:
    //     Vertical coordinate of a center of the donut.
    //
    //   rOuter:
    //     Outer radius of a donut.
    //
    //   rInner:
    //     Inner radius of a donut.
    //
    //   startAngle:
    //     Start angle of an arc.
    //
    //   sweepAngle:
    //     Length of an arc.
    public void DrawDonutSegment(double x,double y,double rOuter,double rInner,double startAngle,double sweepAngle)
    {
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(this.svgNamespace + "path");
        C1.Chart._Point outerStart = new C1.Chart._Point(this.RoundCoordinate(x + System.Math.Cos(startAngle) * rOuter),this.RoundCoordinate(y + System.Math.Sin(startAngle) * rOuter));
        C1.Chart._Point outerEnd = new C1.Chart._Point(this.RoundCoordinate(x + System.Math.Cos(startAngle + sweepAngle) * rOuter),this.RoundCoordinate(y + System.Math.Sin(startAngle + sweepAngle) * rOuter));
        C1.Chart._Point innerStart = new C1.Chart._Point(this.RoundCoordinate(x + System.Math.Cos(startAngle) * rInner),this.RoundCoordinate(y + System.Math.Sin(startAngle) * rInner));
        C1.Chart._Point innerEnd = new C1.Chart._Point(this.RoundCoordinate(x + System.Math.Cos(startAngle + sweepAngle) * rInner),this.RoundCoordinate(y + System.Math.Sin(startAngle + sweepAngle) * rInner));
        rOuter = this.RoundCoordinate(rOuter);
        rInner = this.RoundCoordinate(rInner);
        int largeArc = sweepAngle > 3.141592653589793 ? 1 : 0;
        string path = string.Empty;
        if (sweepAngle >= 6.283185307179586)
        {
            // In the full-ring case the inner circle starts at angle 0, independent of startAngle.
            innerEnd = new C1.Chart._Point(x + rInner,y);
            // Two closed subpaths make the ring: the outer one runs clockwise and the inner one
            // counterclockwise (sweep flag 0), so the default nonzero fill leaves the hole empty.
            path = string.Format(System.Globalization.CultureInfo.InvariantCulture,"M{0} {1}  A{2} {3} 0 {4} 1 {5} {6}z M{7} {8}  A{9} {10} 0 {11} 0 {12} {13} Z",outerStart.X,outerStart.Y,rOuter,rOuter,largeArc,outerStart.X,outerStart.Y + 0.1,innerEnd.X,innerEnd.Y,rInner,rInner,largeArc,innerEnd.X,innerEnd.Y + 0.1);
        }
        else 
        {
            // Arcs out along the outer edge, lines in to the inner end, then arcs back along the
            // inner edge in reverse.
            path = string.Format(System.Globalization.CultureInfo.InvariantCulture,"M{0} {1}  A{2} {3} 0 {4} 1 {5} {6} L {7} {8}  A{9} {10} 0 {11} 0 {12} {13} Z",outerStart.X,outerStart.Y,rOuter,rOuter,largeArc,outerEnd.X,outerEnd.Y,innerEnd.X,innerEnd.Y,rInner,rInner,largeArc,innerStart.X,innerStart.Y);
        }
        element.SetAttributeValue((System.Xml.Linq.XName)"d",path);
        element.SetAttributeValue((System.Xml.Linq.XName)"fill",this.GetColor(this.fillColorIndex));
        this.ApplyFillOpacity(element);
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke",this.GetColor(this.strokeColorIndex));
        element.SetAttributeValue((System.Xml.Linq.XName)"stroke-width",this.strokeThickness);
        if (!string.IsNullOrEmpty(this.strokeDashPattern))
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"stroke-dasharray",this.strokeDashPattern);
        }
        this.root.Add(element);
        this.lastElement = element;
    }
    protected void ApplyFillOpacity(System.Xml.Linq.XElement element)
    {
        double opacity = this.GetColorOpacity(this.fillColorIndex);
        // The attribute is written only when the opacity is below 1, so opaque fills keep the
        // markup short.
        if (opacity < 1)
        {
            element.SetAttributeValue((System.Xml.Linq.XName)"fill-opacity",opacity);
        }
    }
    protected int GetTextColorIndex()
    {
        // Index 0 is treated as "no fill", and text then takes the stroke color.
        if (this.fillColorIndex == 0)
        {
            return this.strokeColorIndex;
        }
        return this.fillColorIndex;
    }
    protected virtual string GetFontSizeAttribute()
    {
        // An empty unit falls back to px. For example, a size of 12.345 gives "12.35px".
        return this.FormatNumber(this.fontSize) + (string.IsNullOrEmpty(this.fontUnit) ? "px" : this.fontUnit);
    }
}
