// Stand-in for DirectWrite's text formats and layouts of C1.Util.DX (the vendor's renderer): a
// format names a font and the alignments, a layout lays a string out in a box with it. Text is
// measured and drawn with GDI+ (sizes in DIPs, drawn as pixels at 96 dpi).
using System;
using System.Drawing;

namespace C1.Util.DX.DirectWrite
{
    public enum FontWeight
    {
        Normal = 400,
        Regular = 400,
        SemiBold = 600,
        Bold = 700,
    }

    public enum FontStyle
    {
        Normal = 0,
        Oblique = 1,
        Italic = 2,
    }

    public enum FontStretch
    {
        Normal = 5,
    }

    public enum TextAlignment
    {
        Leading = 0,
        Trailing = 1,
        Center = 2,
    }

    public enum ParagraphAlignment
    {
        Near = 0,
        Far = 1,
        Center = 2,
    }

    public enum ReadingDirection
    {
        LeftToRight = 0,
        RightToLeft = 1,
    }

    /// <summary>A set of fonts; the stand-in takes the system's fonts (null) only.</summary>
    public class FontCollection
    {
    }

    /// <summary>The size of laid-out text.</summary>
    public struct TextMetrics
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;
        public float LayoutWidth;
        public float LayoutHeight;
        public int LineCount;
    }

    /// <summary>A font (family, weight, style, size in DIPs) with the text's alignments and direction.</summary>
    public class TextFormat : IDisposable
    {
        internal TextFormat(string familyName, FontWeight weight, FontStyle style, float fontSize, string locale)
        {
            FamilyName = familyName;
            Weight = weight;
            Style = style;
            FontSize = fontSize;
            Locale = locale;
        }

        public string FamilyName { get; private set; }

        public FontWeight Weight { get; private set; }

        public FontStyle Style { get; private set; }

        public float FontSize { get; private set; }

        public string Locale { get; private set; }

        public TextAlignment TextAlignment { get; private set; }

        public ParagraphAlignment ParagraphAlignment { get; private set; }

        public ReadingDirection ReadingDirection { get; private set; }

        public void SetTextAlignment(TextAlignment alignment)
        {
            TextAlignment = alignment;
        }

        public void SetParagraphAlignment(ParagraphAlignment alignment)
        {
            ParagraphAlignment = alignment;
        }

        public void SetReadingDirection(ReadingDirection direction)
        {
            ReadingDirection = direction;
        }

        internal Font CreateFont()
        {
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            if (Weight >= FontWeight.SemiBold)
                style |= System.Drawing.FontStyle.Bold;
            if (Style != FontStyle.Normal)
                style |= System.Drawing.FontStyle.Italic;
            return new Font(FamilyName, Math.Max(1f, FontSize), style, GraphicsUnit.Pixel);
        }

        /// <summary>The GDI+ layout flags of the alignments and the direction.</summary>
        internal StringFormat CreateStringFormat(bool wrap)
        {
            var format = new StringFormat();
            format.Alignment = TextAlignment == TextAlignment.Center ? StringAlignment.Center
                : TextAlignment == TextAlignment.Trailing ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = ParagraphAlignment == ParagraphAlignment.Center ? StringAlignment.Center
                : ParagraphAlignment == ParagraphAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            if (ReadingDirection == ReadingDirection.RightToLeft)
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            if (!wrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            return format;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A string laid out with a format in a box (an infinite width: one line per paragraph).</summary>
    public class TextLayout : TextFormat
    {
        internal TextLayout(string text, TextFormat format, float maxWidth, float maxHeight)
            : base(format.FamilyName, format.Weight, format.Style, format.FontSize, format.Locale)
        {
            Text = text ?? string.Empty;
            MaxWidth = maxWidth;
            MaxHeight = maxHeight;
            SetTextAlignment(format.TextAlignment);
            SetParagraphAlignment(format.ParagraphAlignment);
            SetReadingDirection(format.ReadingDirection);
        }

        public string Text { get; private set; }

        public float MaxWidth { get; private set; }

        public float MaxHeight { get; private set; }

        public void SetMaxWidth(float maxWidth)
        {
            MaxWidth = maxWidth;
        }

        internal bool Wraps
        {
            get { return !float.IsInfinity(MaxWidth) && MaxWidth < 1e6f; }
        }

        /// <summary>Measures the text: its width and height (wrapped at the maximum width) and lines.</summary>
        public void GetMetrics(ref TextMetrics metrics)
        {
            using (var bitmap = new System.Drawing.Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = CreateFont())
            using (StringFormat format = CreateStringFormat(Wraps))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                int chars, lines;
                SizeF size = g.MeasureString(Text, font, new SizeF(Wraps ? MaxWidth : float.MaxValue, float.MaxValue), format, out chars, out lines);
                metrics.Width = size.Width;
                metrics.Height = size.Height;
                metrics.LineCount = lines;
                metrics.LayoutWidth = MaxWidth;
                metrics.LayoutHeight = MaxHeight;
            }
        }
    }

    public class TextLayout1 : TextLayout
    {
        private TextLayout1(string text, TextFormat format, float maxWidth, float maxHeight)
            : base(text, format, maxWidth, maxHeight)
        {
        }

        public static TextLayout1 Create(Factory factory, string text, TextFormat format, float maxWidth, float maxHeight)
        {
            return new TextLayout1(text, format, maxWidth, maxHeight);
        }
    }

    public static class TextFormatFactory
    {
        /// <summary>Makes a text format of the font family (size in DIPs); the collection is the system's.</summary>
        public static TextFormat CreateTextFormat(this Factory factory, string familyName, FontCollection collection, FontWeight weight, FontStyle style, FontStretch stretch, float fontSize, string locale)
        {
            return new TextFormat(familyName, weight, style, fontSize, locale);
        }
    }
}

namespace C1.Util.DX.Direct2D
{
    public enum DrawTextOptions
    {
        None = 0,
        NoSnap = 1,
        Clip = 2,
    }

    public partial class DeviceContext
    {
        /// <summary>Draws the layout's text in its box from the origin, with the brush's colour.</summary>
        public void DrawTextLayout(Point2F origin, DirectWrite.TextLayout layout, SolidColorBrush brush, DrawTextOptions options)
        {
            if (Drawing == null)
            {
                return;
            }
            float width = layout.Wraps ? layout.MaxWidth : 1e6f;
            float height = float.IsInfinity(layout.MaxHeight) ? 1e6f : layout.MaxHeight;
            using (Font font = layout.CreateFont())
            using (StringFormat format = layout.CreateStringFormat(layout.Wraps))
            using (var fill = new SolidBrush(ToGdi(brush.Color)))
            {
                Drawing.DrawString(layout.Text, font, fill, new RectangleF(origin.X, origin.Y, width, height), format);
            }
        }
    }
}
