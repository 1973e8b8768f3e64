using System;
using System.Drawing;

namespace C1.Chart
{
    /// <summary>
    /// Helpers shared by the chart renderers for paint objects and text.
    /// </summary>
    internal static class RenderUtils
    {
        /// <summary>
        /// Returns the paint with its alpha set from opacity (0..1, 1 is opaque). An ARGB int gives an int and a
        /// SolidBrush a new SolidBrush; any other object is returned unchanged.
        /// </summary>
        public static object SetOpacity(object fill, double opacity)
        {
            if (fill is int)
            {
                return WithOpacity(Color.FromArgb((int)fill), opacity).ToArgb();
            }
            var sb = fill as SolidBrush;
            if (sb != null)
            {
                return new SolidBrush(WithOpacity(sb.Color, opacity));
            }
            return fill;
        }

        static Color WithOpacity(Color c, double opacity)
        {
            int a = (int)Math.Round(255 * Math.Max(0, Math.Min(1, opacity)));
            return Color.FromArgb(a, c);
        }

        /// <summary>
        /// Measures text as it will be drawn: vertical text takes the measured width as its height.
        /// </summary>
        public static _Size MeasureString(IRenderEngine engine, string text, bool vertical)
        {
            var sz = engine.MeasureString(text);
            return vertical ? new _Size(sz.Height, sz.Width) : sz;
        }

        /// <summary>
        /// Draws text aligned on a point (hAlign/vAlign 0 left/top, 1 center, 2 right/bottom) and returns its
        /// rectangle. A test that rejects the rectangle leaves the text undrawn and gives an empty rectangle.
        /// A border style draws a box behind the text; vertical text runs upwards.
        /// </summary>
        public static _Rect RenderText(IRenderEngine engine, string text, _Point pos, int hAlign, int vAlign,
            _Style style = null, _Style borderStyle = null, Func<_Rect, bool> test = null, bool vertical = false)
        {
            if (string.IsNullOrEmpty(text))
            {
                return _Rect.Empty;
            }
            var sz = MeasureString(engine, text, vertical);
            var rect = new _Rect(pos.X - 0.5 * hAlign * sz.Width, pos.Y - 0.5 * vAlign * sz.Height, sz.Width, sz.Height);
            if (test != null && !test(rect))
            {
                return _Rect.Empty;
            }
            DrawBorder(engine, rect, style, borderStyle);
            if (vertical)
            {
                var pt = new _Point(rect.Left, rect.Bottom);
                engine.DrawStringRotated(text, new _Point(pt.X, pt.Y + sz.Width), pt, 90);
            }
            else
            {
                engine.DrawString(text, new _Point(rect.Left, rect.Top));
            }
            return rect;
        }

        public static _Rect RenderText(IRenderEngine engine, string text, _Point pos, int hAlign, int vAlign, bool vertical)
        {
            return RenderText(engine, text, pos, hAlign, vAlign, null, null, null, vertical);
        }

        /// <summary>
        /// Draws text inside a rectangle, aligned within it and wrapped as asked.
        /// </summary>
        public static _Rect RenderText(IRenderEngine engine, string text, _Rect rect, int hAlign, int vAlign,
            _Style style, _Style borderStyle, Func<_Rect, bool> test, TextWrapping wrapping)
        {
            if (string.IsNullOrEmpty(text))
            {
                return _Rect.Empty;
            }
            var e2 = engine as IRenderEngine2;
            if (e2 == null || wrapping == TextWrapping.None)
            {
                var pos = new _Point(rect.Left + 0.5 * hAlign * rect.Width, rect.Top + 0.5 * vAlign * rect.Height);
                return RenderText(engine, wrapping == TextWrapping.Truncate ? Compact(engine, text, rect.Width, EllipsisFormat.End) : text,
                    pos, hAlign, vAlign, style, borderStyle, test);
            }
            if (test != null && !test(rect))
            {
                return _Rect.Empty;
            }
            DrawBorder(engine, rect, style, borderStyle);
            e2.DrawString(text, rect, wrapping);
            return rect;
        }

        /// <summary>
        /// Draws text turned by angle degrees (counterclockwise) around center; the text is aligned on pos
        /// as in RenderText before it is turned.
        /// </summary>
        public static void RenderRotatedText(IRenderEngine engine, string text, _Point pos, int hAlign, int vAlign,
            _Point center, double angle, _Style style = null, _Style borderStyle = null)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            if (angle == 0 || double.IsNaN(angle))
            {
                RenderText(engine, text, pos, hAlign, vAlign, style, borderStyle);
                return;
            }
            var sz = engine.MeasureString(text);
            double left = pos.X - 0.5 * hAlign * sz.Width, top = pos.Y - 0.5 * vAlign * sz.Height;
            if (borderStyle != null)
            {
                // the box is drawn unturned around the turned text's bounds
                double a = angle * Math.PI / 180, c = Math.Abs(Math.Cos(a)), sn = Math.Abs(Math.Sin(a));
                double w = sz.Width * c + sz.Height * sn, h = sz.Width * sn + sz.Height * c;
                DrawBorder(engine, new _Rect(center.X - 0.5 * w, center.Y - 0.5 * h, w, h), style, borderStyle);
            }
            engine.DrawStringRotated(text, new _Point(left, top + sz.Height), center, angle);
        }

        static void DrawBorder(IRenderEngine engine, _Rect rect, _Style style, _Style borderStyle)
        {
            if (borderStyle == null)
            {
                return;
            }
            engine.SetFill(borderStyle.Fill);
            engine.SetStroke(borderStyle.Stroke);
            engine.SetStrokeThickness(borderStyle.StrokeThickness);
            engine.DrawRect(rect.Left - 2, rect.Top - 1, rect.Width + 4, rect.Height + 2);
            // the text is painted with the text color again
            var textColor = style != null && style.Stroke != null ? style.Stroke : borderStyle.Stroke;
            engine.SetFill(textColor);
            engine.SetStroke(textColor);
        }

        /// <summary>
        /// Shortens text with an ellipsis so that it fits the width.
        /// </summary>
        public static string Compact(IRenderEngine engine, string text, double width, EllipsisFormat format)
        {
            if (string.IsNullOrEmpty(text) || format == EllipsisFormat.None || engine.MeasureString(text).Width <= width)
            {
                return text;
            }
            const string ellipsis = "...";
            for (int n = text.Length - 1; n > 0; n--)
            {
                string s;
                switch (format)
                {
                    case EllipsisFormat.Start:
                        s = ellipsis + text.Substring(text.Length - n);
                        break;
                    case EllipsisFormat.Middle:
                        s = text.Substring(0, (n + 1) / 2) + ellipsis + text.Substring(text.Length - n / 2);
                        break;
                    default:
                        s = text.Substring(0, n) + ellipsis;
                        break;
                }
                if (engine.MeasureString(s).Width <= width)
                {
                    return s;
                }
            }
            return ellipsis;
        }

        /// <summary>
        /// Breaks text into lines (at spaces) no wider than width; maxLines above zero keeps only that many
        /// lines, the last one shortened with an ellipsis.
        /// </summary>
        public static string Wrap(IRenderEngine engine, string text, double width, int maxLines = 0)
        {
            if (string.IsNullOrEmpty(text) || engine.MeasureString(text).Width <= width)
            {
                return text;
            }
            var lines = new System.Collections.Generic.List<string>();
            string line = null;
            foreach (var word in text.Split(' '))
            {
                var next = line == null ? word : line + " " + word;
                if (line != null && engine.MeasureString(next).Width > width)
                {
                    lines.Add(line);
                    line = word;
                }
                else
                {
                    line = next;
                }
            }
            if (line != null)
            {
                lines.Add(line);
            }
            if (maxLines > 0 && lines.Count > maxLines)
            {
                lines.RemoveRange(maxLines, lines.Count - maxLines);
                lines[maxLines - 1] = Compact(engine, lines[maxLines - 1] + "...", width, EllipsisFormat.End);
            }
            return string.Join("\n", lines);
        }

        /// <summary>
        /// The chart as a chart of several pies, or null.
        /// </summary>
        public static IMultiPieChart AsMultiPie(object chart)
        {
            return chart as IMultiPieChart;
        }

        /// <summary>
        /// Draws text along a circle of the given radius around center, each character turned to follow
        /// the arc; the text is centered on the angle (degrees) of pos around the center.
        /// </summary>
        public static void RenderCircularText(IRenderEngine engine, string text, _Point pos, _Point center, double angle,
            double radius, _Style style, _Style borderStyle)
        {
            if (string.IsNullOrEmpty(text) || radius <= 0)
            {
                return;
            }
            double total = engine.MeasureString(text).Width;
            double a = Math.Atan2(pos.Y - center.Y, pos.X - center.X) - 0.5 * total / radius;
            foreach (var ch in text)
            {
                var s = ch.ToString();
                var sz = engine.MeasureString(s);
                double mid = a + 0.5 * sz.Width / radius;
                var p = new _Point(center.X + radius * Math.Cos(mid), center.Y + radius * Math.Sin(mid));
                // the character stands on the circle, its top toward the outside
                RenderRotatedText(engine, s, p, 1, 1, p, -(mid * 180 / Math.PI + 90), style, null);
                a += sz.Width / radius;
            }
        }

        public static bool IsHistogram(ChartType? chartType)
        {
            return chartType == ChartType.Histogram;
        }

        public static bool IsRangedHistogram(ChartType? chartType)
        {
            return chartType == ChartType.RangedHistogram;
        }

        /// <summary>
        /// Draws a symbol of the given size centered on (x, y).
        /// </summary>
        public static void DrawSymbol(IRenderEngine engine, double x, double y, double size, SymbolMarker marker)
        {
            double r = 0.5 * size;
            if (marker == SymbolMarker.Box || marker == SymbolMarker.Square)
            {
                engine.DrawRect(x - r, y - r, size, size);
            }
            else
            {
                engine.DrawEllipse(x, y, r, r);
            }
        }
    }

    /// <summary>
    /// Where an ellipsis shortens text.
    /// </summary>
    public enum EllipsisFormat
    {
        None,
        Start,
        Middle,
        End,
    }
}
