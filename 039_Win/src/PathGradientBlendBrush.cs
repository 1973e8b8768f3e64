/*
 * Path-gradient theme brush with a centre colour, one surround colour and an optional Blend; both
 * colours are transparent by default. It writes these as three lines after the base values and
 * reads them back in the same order. CreateBrush builds a System.Drawing PathGradientBrush from
 * the base class's gradient for a given rectangle. Its Center property hides the base point-valued
 * Center and holds the centre colour, so the point is reached by casting to
 * ThemePathGradientBrush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using C1.Win.C1Themes.Shared;

internal class PathGradientBlendBrush : ThemePathGradientBrush
{
    private Blend m_blend;
    protected override void WriteValues(LineBuffer buffer)
    {
        base.WriteValues(buffer);
        buffer.WriteLine(GradientConverter.ColorToString(this.m_color1));
        buffer.WriteLine(GradientConverter.ColorToString(this.m_color2));
        buffer.WriteLine(GradientConverter.BlendToString(this.m_blend));
    }
    /// <summary>
    /// Fails at the first missing or unparsable line; fields already read keep their new values. An
    /// empty blend line is valid and means no blend.
    /// </summary>
    protected override bool ReadValues(LineBuffer buffer)
    {
        if (!base.ReadValues(buffer))
            return false;
        if (!buffer.ReadLine() || !GradientConverter.TryParseColor(buffer.CurrentLine, out m_color1))
            return false;
        if (!buffer.ReadLine() || !GradientConverter.TryParseColor(buffer.CurrentLine, out m_color2))
            return false;
        if (!buffer.ReadLine() || !GradientConverter.TryParseBlend(buffer.CurrentLine, out m_blend))
            return false;
        return true;
    }
    public override void CopyFrom(ThemeBrush another)
    {
        base.CopyFrom(another);
        var a = another as PathGradientBlendBrush;
        if (a != null)
        {
            this.m_color1 = a.m_color1;
            this.m_color2 = a.m_color2;
            this.m_blend = a.m_blend;
        }
    }
    public override System.Drawing.Brush CreateBrush(System.Drawing.Rectangle rectangle)
    {
        // A zero-width or zero-height rectangle yields no brush.
        if (rectangle.Width == 0 || rectangle.Height == 0)
            return null;
        PathGradientBrush brush = this.CreateGradientBrush(rectangle);
        brush.CenterColor = m_color1;
        brush.SurroundColors = new Color[] { m_color2 };
        // With no blend, the brush's own default blend is left in place.
        if (m_blend != null)
            brush.Blend = m_blend;
        return brush;
    }
    public override bool Equals(object obj)
    {
        PathGradientBlendBrush a = obj as PathGradientBlendBrush;
        // Colours compare by ARGB and blends by content through BlendsEqual, so separately parsed
        // but identical brushes are equal.
        return a != null && base.Center == ((ThemePathGradientBrush)a).Center && this.m_color1.ToArgb() == a.m_color1.ToArgb() && this.m_color2.ToArgb() == a.m_color2.ToArgb() && GradientConverter.BlendsEqual(this.m_blend, a.m_blend);
    }
    public override int GetHashCode()
    {
        // Colours are hashed by ARGB to match Equals; the blend is left out because Equals compares its content.
        return base.Center.X ^ base.Center.Y ^ this.m_color1.ToArgb() ^ this.m_color2.ToArgb();
    }
    public new Color Center
    {
        get { return m_color1; }
        set
        {
            m_color1 = value;
        }
    }
    public Color SurroundColor
    {
        get
        {
            return m_color2;
        }
        set
        {
            m_color2 = value;
        }
    }
    public Blend Blend
    {
        get
        {
            return m_blend;
        }
        set
        {
            m_blend = value;
        }
    }
    Color m_color1 = color1;
    Color m_color2 = color2;
    static readonly Color color1 = Color.Transparent;
    static readonly Color color2 = Color.Transparent;
}
