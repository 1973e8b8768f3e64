/*
 * Path-gradient theme brush whose colours come from one ColorBlend, written as a single line after
 * the base values. Its Center property hides the base point-valued Center and holds that blend.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using C1.Win.C1Themes.Shared;

internal class PathGradientInterpolationBrush : ThemePathGradientBrush
{
    private ColorBlend m_colors;
    protected override void WriteValues(LineBuffer buffer)
    {
        base.WriteValues(buffer);
        buffer.WriteLine(GradientConverter.ColorBlendToString(m_colors));
    }
    /// <summary>
    /// An empty line is accepted and leaves no colours, after which CreateBrush returns null.
    /// </summary>
    protected override bool ReadValues(LineBuffer buffer)
    {
        if (!base.ReadValues(buffer))
            return false;
        if (!buffer.ReadLine() || !GradientConverter.TryParseColorBlend(buffer.CurrentLine, out m_colors))
            return false;
        return true;
    }
    public override void CopyFrom(ThemeBrush another)
    {
        base.CopyFrom(another);
        var a = another as PathGradientInterpolationBrush;
        if (a != null)
            this.m_colors = a.m_colors;
    }
    public override System.Drawing.Brush CreateBrush(System.Drawing.Rectangle rectangle)
    {
        // Without colours there is nothing to interpolate, so no brush is made; zero-sized
        // rectangles also give null.
        if (rectangle.Width == 0 || rectangle.Height == 0 || m_colors == null)
            return null;
        PathGradientBrush brush = this.CreateGradientBrush(rectangle);
        brush.InterpolationColors = m_colors;
        return brush;
    }
    public override bool Equals(object obj)
    {
        PathGradientInterpolationBrush a = obj as PathGradientInterpolationBrush;
        // Colour blends compare by ARGB content, so two separately parsed but identical blends are
        // equal.
        return a != null && base.Center == ((ThemePathGradientBrush)a).Center && GradientConverter.ColorBlendsEqual(this.m_colors, a.m_colors);
    }
    public override int GetHashCode()
    {
        // The ColorBlend is left out because Equals compares its content.
        return base.Center.X ^ base.Center.Y;
    }
    public new ColorBlend Center
    {
        get { return m_colors; }
        set
        {
            m_colors = value;
        }
    }
}
