using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// How zones are coloured: a whole cell in the colour of its mean value, or each part of a cell
	/// in the colour of its own level band.
	/// </summary>
	public enum ZoneMethodEnum
	{
		Contour,
		Cells
	}

	/// <summary>
	/// How the contour of a surface cell is traced.
	/// </summary>
	public enum ContourMethodEnum
	{
		Triangles,
		MarchingSquares,
		SingleLayerQuadMesh
	}

	/// <summary>
	/// One contour level: the value at which a contour line is drawn and where a zone starts.
	/// Levels sort by value.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Chart3DContourLevel : IComparable
	{
		private double _level;
		internal Chart3DContourStyle style;
		internal Chart3DContourLevelsCollection Owner;

		/// <summary>
		/// Occurs when the level value changes.
		/// </summary>
		public event EventHandler Changed;

		public Chart3DContourLevel()
		{
		}

		public Chart3DContourLevel(double level)
		{
			_level = level;
		}

		/// <summary>
		/// Gets or sets the value of the level.
		/// </summary>
		[LocalizedDescription("Gets or sets the value of the level")]
		[XmlAttribute]
		public double Level
		{
			get { return _level; }
			set
			{
				if (_level != value)
				{
					_level = value;
					if (Changed != null)
						Changed(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The level value as the collection editor writes it back.
		/// </summary>
		internal double LevelValue
		{
			get { return Level; }
			set { Level = value; }
		}

		/// <summary>
		/// Gets the style of the level: the contour style at the level's place among the levels,
		/// spread over the whole style list. It is kept until the styles change.
		/// </summary>
		[Browsable(false)]
		public Chart3DContourStyle Style
		{
			get
			{
				if (style == null && Owner != null && Owner.Contour != null)
					style = Owner.Contour.GetStyleForLevel(Owner.IndexOf(this), Owner.Count);
				return style;
			}
		}

		/// <summary>
		/// Gets the level value as text.
		/// </summary>
		[Browsable(false)]
		public string Text
		{
			get { return _level.ToString(System.Globalization.CultureInfo.CurrentCulture); }
		}

		public int CompareTo(object obj)
		{
			Chart3DContourLevel other = obj as Chart3DContourLevel;
			return other == null ? 1 : _level.CompareTo(other._level);
		}

		public override string ToString()
		{
			return Text;
		}
	}

	/// <summary>
	/// Contour lines and zones of a group: the levels, spread evenly over the data range or set by
	/// hand, and how each surface cell and bar is drawn with them.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Chart3DContour
	{
		internal const int DefaultNumLevels = 10;

		internal Chart3DGroup Group;
		internal Chart3DData Data;
		internal bool autoDistribution = true;
		private int _numLevels = DefaultNumLevels;
		private bool _isContoured;
		private bool _isZoned;
		private ZoneMethodEnum _zoneMethod = ZoneMethodEnum.Contour;
		private ContourMethodEnum _contourMethod = ContourMethodEnum.Triangles;
		private Chart3DContourLevelsCollection _levels = new Chart3DContourLevelsCollection();

		internal Chart3DContour(Chart3DGroup group, Chart3DData data)
		{
			Group = group;
			Data = data;
			_levels.Contour = this;
		}

		#region ** object model
		/// <summary>
		/// Gets or sets whether contour lines are drawn.
		/// </summary>
		[LocalizedDescription("Gets or sets whether contour lines are drawn")]
		[DefaultValue(false)]
		[XmlAttribute]
		public bool IsContoured
		{
			get { return _isContoured; }
			set { if (_isContoured != value) { _isContoured = value; NotifyChanges(); } }
		}

		/// <summary>
		/// Gets or sets whether the zones between levels are filled with the level colours.
		/// </summary>
		[LocalizedDescription("Gets or sets whether zones are drawn")]
		[DefaultValue(false)]
		[XmlAttribute]
		public bool IsZoned
		{
			get { return _isZoned; }
			set { if (_isZoned != value) { _isZoned = value; NotifyChanges(); } }
		}

		/// <summary>
		/// Gets or sets the number of levels spread over the data range when the levels are
		/// distributed automatically.
		/// </summary>
		[LocalizedDescription("Gets or sets the number of contour levels")]
		[DefaultValue(DefaultNumLevels)]
		[XmlAttribute]
		public int NumLevels
		{
			get { return autoDistribution ? _numLevels : _levels.Count; }
			set
			{
				if (value < 2)
					value = 2;
				_numLevels = value;
				autoDistribution = true;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets whether the levels are spread evenly over the data range; adding or
		/// removing a level by hand turns it off.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the levels are distributed automatically")]
		[DefaultValue(true)]
		[XmlAttribute]
		public bool AutoDistribution
		{
			get { return autoDistribution; }
			set { if (autoDistribution != value) { autoDistribution = value; NotifyChanges(); } }
		}

		/// <summary>
		/// Gets the contour levels.
		/// </summary>
		[LocalizedDescription("Gets the contour levels")]
		public Chart3DContourLevelsCollection Levels
		{
			get { return _levels; }
		}

		/// <summary>
		/// Gets or sets how the zones of a cell are coloured.
		/// </summary>
		[DefaultValue(ZoneMethodEnum.Contour)]
		[XmlAttribute]
		public ZoneMethodEnum ZoneMethod
		{
			get { return _zoneMethod; }
			set { if (_zoneMethod != value) { _zoneMethod = value; NotifyChanges(); } }
		}

		/// <summary>
		/// Gets or sets how the contour of a cell is traced.
		/// </summary>
		[DefaultValue(ContourMethodEnum.Triangles)]
		[XmlAttribute]
		public ContourMethodEnum ContourMethod
		{
			get { return _contourMethod; }
			set { if (_contourMethod != value) { _contourMethod = value; NotifyChanges(); } }
		}

		/// <summary>
		/// True when lines or zones are drawn.
		/// </summary>
		[Browsable(false)]
		public bool Enabled
		{
			get { return _isContoured || _isZoned; }
		}
		#endregion

		#region ** state
		internal bool IsDefaultContour()
		{
			return !_isContoured && !_isZoned && autoDistribution && _numLevels == DefaultNumLevels
				&& _zoneMethod == ZoneMethodEnum.Contour && _contourMethod == ContourMethodEnum.Triangles;
		}

		private Chart3DContourStylesCollection Styles
		{
			get
			{
				if (Group == null || Group.Owner == null || Group.Owner.ContourStyles == null)
					return null;
				Chart3DContourStylesCollection styles = Group.Owner.ContourStyles.StyleItems;
				styles.Contour = this;
				// The style list is built from the palette when first needed; building it here
				// raises no change notification, since it happens while drawing.
				if (styles.Count == 0)
				{
					bool notify = styles.NotificationsEnabled;
					styles.NotificationsEnabled = false;
					styles.Rebuild();
					styles.NotificationsEnabled = notify;
				}
				return styles;
			}
		}

		/// <summary>
		/// Spreads NumLevels levels evenly from the lowest to the highest data value, when the
		/// levels are distributed automatically and data exist; hand-set levels are kept.
		/// </summary>
		internal void CalcLimits()
		{
			if (!autoDistribution || Data == null || Data.Set == null)
				return;
			double min = Data.Set.MinZ, max = Data.Set.MaxZ;
			if (double.IsNaN(min) || double.IsNaN(max) || double.IsInfinity(min) || double.IsInfinity(max) || max < min)
				return;
			_levels.Clear();
			double step = (max - min) / (_numLevels - 1);
			for (int i = 0; i < _numLevels; i++)
			{
				Chart3DContourLevel level = new Chart3DContourLevel(min + i * step);
				level.Owner = _levels;
				_levels.Add(level);
			}
		}

		/// <summary>
		/// Style of level index among count levels, taken from the style list at the same relative
		/// place; null while there are no styles.
		/// </summary>
		internal Chart3DContourStyle GetStyleForLevel(int index, int count)
		{
			Chart3DContourStylesCollection styles = Styles;
			if (styles == null || styles.Count == 0 || index < 0)
				return null;
			int at = count <= 1 ? 0 : (int)Math.Round((double)index * (styles.Count - 1) / (count - 1));
			return styles[Math.Min(at, styles.Count - 1)];
		}

		/// <summary>
		/// Index of the highest level at or below the value, or -1 below the first level.
		/// </summary>
		private int FindBand(double value)
		{
			_levels.EnsureSorted();
			int band = -1;
			for (int i = 0; i < _levels.Count; i++)
			{
				if (_levels[i].Level <= value)
					band = i;
				else
					break;
			}
			return band;
		}

		/// <summary>
		/// Fill colour of the zone that holds the value, or the given colour when the value lies
		/// below the first level or there are no styles.
		/// </summary>
		internal Color GetZoneColor(double value, Color defaultColor)
		{
			int band = FindBand(value);
			if (band < 0)
				return defaultColor;
			Chart3DContourStyle style = _levels[band].Style;
			return style == null ? defaultColor : style.FillColor;
		}

		/// <summary>
		/// Zone colour of the value with the transparency of the given colour.
		/// </summary>
		internal Color ApplyAlpha(double value, Color color)
		{
			return Color.FromArgb(color.A, GetZoneColor(value, color));
		}

		/// <summary>
		/// Legend text of level index: its value in the given format; a stepped legend shows the
		/// range up to the next level, the two values joined by the separator.
		/// </summary>
		internal string GetLegendText(int index, LegendTypeEnum type, string format, string separator)
		{
			_levels.EnsureSorted();
			if (index < 0 || index >= _levels.Count)
				return string.Empty;
			string text = _levels[index].Level.ToString(format);
			if (type == LegendTypeEnum.Stepped && index + 1 < _levels.Count)
				text += separator + _levels[index + 1].Level.ToString(format);
			return text;
		}

		/// <summary>
		/// Recomputes the levels, drops the styles the levels keep, and tells the group.
		/// </summary>
		internal void NotifyChanges()
		{
			CalcLimits();
			foreach (Chart3DContourLevel level in _levels)
			{
				level.Owner = _levels;
				level.style = null;
			}
			if (Group != null)
				Group.NotifyChanges();
		}

		/// <summary>
		/// Repaints the chart after a style changed.
		/// </summary>
		internal void InvalidateChart()
		{
			foreach (Chart3DContourLevel level in _levels)
				level.style = null;
			if (Group != null)
			{
				Group.InvalidateView();
				Group.NotifyChanges();
			}
		}
		#endregion

		#region ** drawing
		/// <summary>
		/// Draws one projected surface triangle: when zoned, each part of it in the colour of its
		/// own level band (a cell in the colour of its mean is drawn by the surface builder, for
		/// ZoneMethod Cells), otherwise filled with the fill brush if one is given; then, when
		/// contoured, one line for each level that crosses it.
		/// </summary>
		internal void DrawNode(Graphics g, Chart3DView view, Brush fill, Triangle node, double depth,
			bool drawContoured, bool drawZoned, bool drawElevated, SolidBrush backBrush)
		{
			// The points follow the vertices (which may have been sorted by depth since
			// ScreenPoints was filled): on the surface (depth float.MaxValue) their screen points,
			// on the floor or the ceiling (depth is its z) the points ProjectScreen gave them.
			DepthPoint[] v = node.Vertices;
			PointF[] pts = depth == float.MaxValue
				? new PointF[] { new PointF(v[0].ScreenX, v[0].ScreenY), new PointF(v[1].ScreenX, v[1].ScreenY), new PointF(v[2].ScreenX, v[2].ScreenY) }
				: node.ProjectedPoints;
			if (drawZoned && _levels.Count > 0)
			{
				// The triangle is traced as a cell whose last corner is doubled.
				FillZones(g, backBrush != null ? backBrush.Color : view.BackColor, new PointF[] { pts[0], pts[1], pts[2], pts[2] },
					new double[] { v[0].Z, v[1].Z, v[2].Z, v[2].Z });
			}
			else if (fill != null)
			{
				g.FillPolygon(fill, pts);
			}
			if (drawContoured)
				DrawLevelLines(g, node, pts);
		}

		/// <summary>
		/// Marching-squares tracing of a zoned cell; see DrawCell.
		/// </summary>
		internal void Contour2(Graphics g, Chart3DView view, Brush fill, Triangle node, double depth,
			bool drawContoured, bool drawZoned, bool drawElevated, SolidBrush backBrush)
		{
			DrawCell(g, view, fill, node, depth, drawContoured, drawZoned, drawElevated, backBrush);
		}

		/// <summary>
		/// Marching-squares tracing of a cell that is not zoned; see DrawCell.
		/// </summary>
		internal void Contour3(Graphics g, Chart3DView view, Brush fill, Triangle node, double depth,
			bool drawContoured, bool drawZoned, bool drawElevated, SolidBrush backBrush)
		{
			DrawCell(g, view, fill, node, depth, drawContoured, drawZoned, drawElevated, backBrush);
		}

		/// <summary>
		/// Draws a surface cell (its corners are the anchors that the surface builder gives both
		/// of its triangles) whole when its first triangle (IsEnabled) is painted, and nothing for
		/// the second: filled band by band when zoned, otherwise with the fill brush, and crossed
		/// by the level lines that ContourBuilder traces through it. A triangle without a cell is
		/// drawn as DrawNode draws it.
		/// </summary>
		private void DrawCell(Graphics g, Chart3DView view, Brush fill, Triangle node, double depth,
			bool drawContoured, bool drawZoned, bool drawElevated, SolidBrush backBrush)
		{
			DepthPoint[] cell = { node.Anchor1, node.Anchor2, node.Anchor3, node.Anchor4 };
			if (depth != float.MaxValue || Array.IndexOf(cell, null) >= 0)
			{
				DrawNode(g, view, fill, node, depth, drawContoured, drawZoned, drawElevated, backBrush);
				return;
			}
			if (!node.IsEnabled)
				return;
			PointF[] corners = new PointF[4];
			double[] values = new double[4];
			for (int k = 0; k < 4; k++)
			{
				corners[k] = new PointF(cell[k].ScreenX, cell[k].ScreenY);
				values[k] = cell[k].Z;
			}
			if (drawZoned && _levels.Count > 0)
				FillZones(g, backBrush != null ? backBrush.Color : view.BackColor, corners, values);
			else if (fill != null)
				g.FillPolygon(fill, corners);
			if (drawContoured)
			{
				_levels.EnsureSorted();
				for (int i = 0; i < _levels.Count; i++)
				{
					Chart3DContourStyle style = _levels[i].Style;
					System.Collections.Generic.List<PointF> cross = ContourBuilder.TraceIsoline(corners[0], corners[1], corners[2], corners[3],
						values[0], values[1], values[2], values[3], _levels[i].Level).Points;
					for (int k = 0; k + 1 < cross.Count; k += 2)
						g.DrawLine(style != null ? style.LinePen : Pens.Black, cross[k], cross[k + 1]);
				}
			}
		}

		/// <summary>
		/// Fills a cell (corners in order round it, with their values) band by band: the part at
		/// or above each level, traced by ContourBuilder, is painted in the level's zone colour,
		/// upwards over the colour below the first level.
		/// </summary>
		private void FillZones(Graphics g, Color back, PointF[] corners, double[] values)
		{
			_levels.EnsureSorted();
			using (SolidBrush zone = new SolidBrush(back))
			{
				g.FillPolygon(zone, corners);
				for (int i = 0; i < _levels.Count; i++)
				{
					Chart3DContourStyle style = _levels[i].Style;
					if (style == null)
						continue;
					zone.Color = style.FillColor;
					foreach (PointF[] part in ContourBuilder.TraceIsoline(corners[0], corners[1], corners[2], corners[3],
						values[0], values[1], values[2], values[3], _levels[i].Level).PointArrays)
						g.FillPolygon(zone, part);
				}
			}
		}

		/// <summary>
		/// Draws the edges of a projected triangle when row or column mesh lines are shown.
		/// </summary>
		internal void DrawMesh(Graphics g, Triangle node, Pen pen, bool rows, bool columns)
		{
			if (pen != null && (rows || columns))
				g.DrawPolygon(pen, node.ScreenPoints);
		}

		/// <summary>
		/// Colours the face of a bar that spans low..high: the face takes the zone colour of the
		/// top value, and with contourOption set a line is drawn round it in that level's style.
		/// </summary>
		internal void DrawBarContour(Graphics g, Chart3DView view, PointF[] face, double low, double high, bool contourOption)
		{
			int band = FindBand(high);
			if (band < 0 || face == null || face.Length < 3)
				return;
			Chart3DContourStyle style = _levels[band].Style;
			if (style == null)
				return;
			if (_isZoned)
				g.FillPolygon(style.FillBrush, face);
			if (contourOption && _isContoured)
				g.DrawPolygon(style.LinePen, face);
		}

		/// <summary>
		/// For each level strictly between the lowest and highest corner value, joins the two
		/// points where the level crosses the triangle's edges, interpolated between the points
		/// of the vertices.
		/// </summary>
		private void DrawLevelLines(Graphics g, Triangle node, PointF[] pts)
		{
			_levels.EnsureSorted();
			double[] z = { node.Vertices[0].Z, node.Vertices[1].Z, node.Vertices[2].Z };
			for (int i = 0; i < _levels.Count; i++)
			{
				double level = _levels[i].Level;
				PointF[] cross = new PointF[2];
				int n = 0;
				for (int e = 0; e < 3 && n < 2; e++)
				{
					int a = e, b = (e + 1) % 3;
					if ((z[a] - level) * (z[b] - level) < 0)
					{
						float t = (float)((level - z[a]) / (z[b] - z[a]));
						cross[n++] = new PointF(pts[a].X + t * (pts[b].X - pts[a].X), pts[a].Y + t * (pts[b].Y - pts[a].Y));
					}
				}
				if (n == 2)
				{
					Chart3DContourStyle style = _levels[i].Style;
					if (style != null)
						g.DrawLine(style.LinePen, cross[0], cross[1]);
					else
						g.DrawLine(Pens.Black, cross[0], cross[1]);
				}
			}
		}
		#endregion
	}
}
