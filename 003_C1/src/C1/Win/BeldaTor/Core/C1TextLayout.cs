using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.BeldaTor.Util
{
	/// <summary>
	/// Runs of styled text, broken into lines and measured with GDI+ (one unit: 1/96 inch).
	/// </summary>
	public class C1TextLayout
	{
		internal static readonly StringFormat Format = CreateFormat();

		readonly List<KeyValuePair<string, Style>> _runs = new List<KeyValuePair<string, Style>>();

		static StringFormat CreateFormat()
		{
			var sf = (StringFormat)StringFormat.GenericTypographic.Clone();
			sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			return sf;
		}

		/// <summary>
		/// What lies at a point of the layout.
		/// </summary>
		public class HitTestInfo
		{
			public int TextPosition { get; set; }
		}

		/// <summary>
		/// A line: its first character, its length and its height.
		/// </summary>
		public struct Line
		{
			public int Start;
			public int Length;
			public double Height;
		}

		public void AddText(string text, Style style)
		{
			_runs.Add(new KeyValuePair<string, Style>(text, style));
		}

		internal IList<KeyValuePair<string, Style>> Runs { get { return _runs; } }

		/// <summary>
		/// Breaks the text into lines no wider than the width, at spaces where it can, and after a
		/// line feed.
		/// </summary>
		internal List<Line> BreakLines(Graphics g, double width)
		{
			var lines = new List<Line>();
			int pos = 0, lineStart = 0, breakPos = -1;
			double x = 0, lineHeight = 0, heightAtBreak = 0;
			foreach (var run in _runs)
			{
				Font font = run.Value.Font;
				double fontHeight = font.GetHeight(g);
				for (int i = 0; i < run.Key.Length; i++, pos++)
				{
					char c = run.Key[i];
					if (c == '\n')
					{
						lines.Add(new Line { Start = lineStart, Length = pos + 1 - lineStart, Height = Math.Max(lineHeight, fontHeight) });
						lineStart = pos + 1; x = 0; lineHeight = 0; breakPos = -1;
						continue;
					}
					double w = g.MeasureString(c.ToString(), font, PointF.Empty, Format).Width;
					if (x + w > width && pos > lineStart)
					{
						int end = breakPos >= 0 ? breakPos : pos;
						lines.Add(new Line { Start = lineStart, Length = end - lineStart, Height = breakPos >= 0 ? heightAtBreak : lineHeight });
						x = end < pos ? MeasureRange(g, end, pos) : 0;
						lineStart = end; breakPos = -1;
						lineHeight = 0;
					}
					x += w;
					lineHeight = Math.Max(lineHeight, fontHeight);
					if (c == ' ')
					{
						breakPos = pos + 1;
						heightAtBreak = lineHeight;
					}
				}
			}
			if (pos > lineStart || lines.Count == 0)
				lines.Add(new Line { Start = lineStart, Length = pos - lineStart, Height = lineHeight > 0 ? lineHeight : (_runs.Count > 0 ? _runs[0].Value.Font.GetHeight(g) : 0) });
			return lines;
		}

		double MeasureRange(Graphics g, int from, int to)
		{
			double x = 0;
			int pos = 0;
			foreach (var run in _runs)
				for (int i = 0; i < run.Key.Length; i++, pos++)
					if (pos >= from && pos < to)
						x += g.MeasureString(run.Key[i].ToString(), run.Value.Font, PointF.Empty, Format).Width;
			return x;
		}

		/// <summary>
		/// The distance of the character from the line's start and its width.
		/// </summary>
		internal void MeasureChar(Graphics g, int index, out double left, out double width)
		{
			left = MeasureRange(g, 0, index);
			width = MeasureRange(g, index, index + 1);
		}

		/// <summary>
		/// The index of the character at a distance from the line's start, or -1 past its end.
		/// </summary>
		internal int HitTest(Graphics g, double x)
		{
			double left = 0;
			int pos = 0;
			foreach (var run in _runs)
				for (int i = 0; i < run.Key.Length; i++, pos++)
				{
					left += g.MeasureString(run.Key[i].ToString(), run.Value.Font, PointF.Empty, Format).Width;
					if (x < left)
						return pos;
				}
			return -1;
		}
	}
}
