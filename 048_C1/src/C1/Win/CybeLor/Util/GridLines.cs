/*
 * Holds the style, color and width of grid lines and draws them as vertical or horizontal strokes
 * with GDI+ pens. Setting Style also derives the pixel width. Each assignment to Color or Style
 * raises LineStyleChanged. Both drawing methods read the same Style and Color, and share Get3DPens
 * for the raised and inset looks. Two instances compare equal when their color, style and width
 * match.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

using C1.Win.CybeLor;
using C1.Win.CybeLor.Localization;



namespace C1.Win.CybeLor.Util
{
	#region class GridLines
	[TypeConverter(typeof(C1.Win.CybeLor.GenericTypeConverter))]
	public class GridLines
	{
		internal delegate void LineChangedHandler(Object sender, EventArgs e);
		/// <summary>
		/// Raised after every assignment to Color or Style, even when the new value equals the old
		/// one.
		/// </summary>
		internal event LineChangedHandler LineStyleChanged;		

		private void OnLineChanged()
		{
			if (LineStyleChanged != null)
				LineStyleChanged(this, new EventArgs());
		}

		#region fields

		/// <summary>
		/// The defaults form a matching pair, Single with width 1, since _LineWidth is otherwise
		/// changed only by the Style setter.
		/// </summary>
		private LineStyleEnum _Style = LineStyleEnum.Single;
		private Color _Color = Color.DarkGray;
		private int _LineWidth = 1;

		#endregion

		#region construction

		public GridLines()
		{
		}

		/// <summary>
		/// Copies the three fields directly, so no LineStyleChanged is raised and no event handlers
		/// carry over to the copy.
		/// </summary>
		internal GridLines(GridLines lines)
		{
			_Color = lines._Color;
			_Style = lines._Style;
			_LineWidth = lines._LineWidth;
		}

		#endregion

		#region operators and formatting

		public static bool operator ==(GridLines a, GridLines b)
		{
			if ((object)a == null && (object)b == null)
				return true;
			if ((object)a == null || (object)b == null)
				return false;
			return (a.Color == b.Color && a.Style == b.Style && a.Thickness == b.Thickness);
		}

		public static bool operator !=(GridLines a, GridLines b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return "";
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() + Color.GetHashCode() + Style.GetHashCode() + Thickness.GetHashCode();
		}


		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public override bool Equals(object obj)
		{
			GridLines other = (GridLines)obj;
			if (other == null)
				return false;
			if (!Color.Equals(other.Color))
				return false;
			if (!Style.Equals(other.Style))
				return false;
			return Thickness.Equals(other.Thickness);
		}

		#endregion

		internal int Thickness
		{
			get { return _LineWidth; }
		}

		#region public properties

		[C1Description("GridLines.Color", "Sets or retrieves the color of the line.")]
		[DefaultValue(typeof(System.Drawing.Color), "DarkGray")]
		public Color Color
		{
			get { return _Color; }
			set
			{ 
				_Color = value;
				OnLineChanged();
			}
		}

		[C1Description("GridLines.Style", "Sets or retrieves the style of the line.")]
		[DefaultValue(LineStyleEnum.None)]
		public LineStyleEnum Style
		{
			get { return _Style; }
			set
			{
				_Style = value;
				// Width follows from the style: None 0, Single 1, Raised and Inset 2, and Double
				// 3, because its two strokes sit 2 pixels apart. Any other enum value keeps the
				// previous width.
				switch (_Style)
				{
					case LineStyleEnum.None:
						_LineWidth = 0;
						break;
					case LineStyleEnum.Single:
						_LineWidth = 1;
						break;
					case LineStyleEnum.Double:
						_LineWidth = 3;
						break;
					case LineStyleEnum.Raised:
						_LineWidth = 2;
						break;
					case LineStyleEnum.Inset:
						_LineWidth = 2;
						break;
				}
				OnLineChanged();
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Builds two 1-pixel pens, which the caller must dispose. penLight uses the color as
		/// given. penDark raises every nonzero channel by 128, capped at 255, and zero channels
		/// stay 0. For example, (100, 0, 200) gives (228, 0, 255), and black gives black for both
		/// pens.
		/// </summary>
		private void Get3DPens(Color color, 
			out Pen penLight, 
			out Pen penDark)
		{
			int r = color.R;
			int g = color.G;
			int b = color.B;

			if (r != 0)
				if ((r = r + 128) > 255) r = 255;

			if (g != 0)
				if ((g = g + 128) > 255) g = 255;

			if (b != 0)
				if ((b = b + 128) > 255) b = 255;

			penLight = new Pen(color, 1f);
			penDark = new Pen(Color.FromArgb(r, g, b), 1f);
		}

		#endregion

		#region internal methods
		
		internal void DrawVertical(Graphics gr, Rectangle rc, bool ltr)
		{
			if (_Style == LineStyleEnum.None)
				return;

			// Left to right draws at the left edge and steps right for a second stroke, and right
			// to left starts at the right edge and steps left. With Left 10 and Double, the
			// strokes fall at x 10 and 12.
			int x = ltr ? rc.Left : rc.Right;
			Pen pen1, pen2;

			switch (Style)
			{
				default:
					return;

				case LineStyleEnum.Single:
					Pen penS = new Pen(Color, 1F);
					gr.DrawLine(penS, x, rc.Top, x, rc.Bottom);
					penS.Dispose();

					return;

				case LineStyleEnum.Double:
					Pen penD = new Pen(Color, 1F);

					gr.DrawLine(penD, x, rc.Top, x, rc.Bottom);

					if (ltr) x += 2;
					else x -= 2;

					gr.DrawLine(penD, x, rc.Top, x, rc.Bottom);
					penD.Dispose();
					return;

				case LineStyleEnum.Raised:
					// pen1 gets the brightened form of the nearest device color and pen2 the
					// unchanged one. Raised puts the brightened stroke at the edge and the plain
					// one beside it, and Inset swaps them.
					Get3DPens(gr.GetNearestColor(Color), out pen2, out pen1);
					gr.DrawLine(pen1, x, rc.Top, x, rc.Bottom);

					if (ltr) x++;
					else x--;

					gr.DrawLine(pen2, x, rc.Top, x, rc.Bottom);
					pen2.Dispose();
					pen1.Dispose();
					return;

				case LineStyleEnum.Inset:
					Get3DPens(gr.GetNearestColor(Color), out pen2, out pen1);
					gr.DrawLine(pen2, x, rc.Top, x, rc.Bottom);

					if (ltr) x++;
					else x--;

					gr.DrawLine(pen1, x, rc.Top, x, rc.Bottom);
					pen2.Dispose();
					pen1.Dispose();
					return;
			}
		}


		internal void DrawHorizontal(Graphics gr, Rectangle rc)
		{
			if (_Style == LineStyleEnum.None)
				return;

			Pen pen1, pen2;

			switch (Style)
			{
				default:
					return;

				case LineStyleEnum.Single:
					Pen penS = new Pen(Color, 1F);
					gr.DrawLine(penS, rc.Left, rc.Bottom, rc.Right, rc.Bottom);

					penS.Dispose();
					return;

				case LineStyleEnum.Double:
					Pen penD = new Pen(Color, 1F);

					gr.DrawLine(penD, rc.Left, rc.Bottom, rc.Right, rc.Bottom);

					// rc is a copy, so shrinking its height moves Bottom up without touching the
					// caller's rectangle. With Top 0 and Height 20, the strokes fall at y 20 and
					// 18.
					rc.Height -= 2;
					gr.DrawLine(penD, rc.Left, rc.Bottom, rc.Right, rc.Bottom);

					penD.Dispose();
					return;

				case LineStyleEnum.Raised:
					Get3DPens(gr.GetNearestColor(Color), out pen2, out pen1);
					gr.DrawLine(pen1, rc.Left, rc.Bottom, rc.Right, rc.Bottom);
					rc.Height -= 1;
					gr.DrawLine(pen2, rc.Left, rc.Bottom, rc.Right, rc.Bottom);
					pen2.Dispose();
					pen1.Dispose();
					return;

				case LineStyleEnum.Inset:
					Get3DPens(gr.GetNearestColor(Color), out pen2, out pen1);
					gr.DrawLine(pen2, rc.Left, rc.Bottom, rc.Right, rc.Bottom);
					rc.Height -= 1;
					gr.DrawLine(pen1, rc.Left, rc.Bottom, rc.Right, rc.Bottom);
					pen2.Dispose();
					pen1.Dispose();
					return;
			}
		}

		#endregion
	}
	#endregion
}
