/*
 * A chart label placed against a point on the chart and drawn with an optional connecting line.
 * AutoPosition first finds an anchor from the attach method and attach data, using the plot cache
 * of the group chosen by GroupIndex. It then sizes the label, takes a direction from the compass
 * setting, sets the box on that side of the anchor and shifts it by Offset. It stores the anchor
 * and the shifted line end in m_NestedLinePoints, which Draw and DrawLabel use for the connecting
 * line and the rotation pivot. Setters report changes to the owning chart unless a batch update is
 * running.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.C1ChartBase;
using System.Windows.Forms.VisualStyles;

namespace C1.Win.C1Chart
{
	#region ChartLabel
	[TypeConverter(typeof(c1ChartTypeConverter))]
	internal class ChartLabel : baseChartRect, IDisposable,
		iNotifyChanges
	{
		internal AttachMethodEnum _attachmethod;
		private bool _Connected;
		internal int _Offset;
		internal string m_Name;
		private int _RotationOverride;
		private AttachMethodData _attachmethoddata = new AttachMethodData();
		/// <summary>
		/// Anchor point and offset end of the connecting line. Both start as the no-point marker
		/// and are reset at the start of every AutoPosition.
		/// </summary>
		internal Point[] m_NestedLinePoints = new Point[] { pPt.GetNoPoint(), pPt.GetNoPoint() };
		internal bool m_Visible = true;
		internal LabelCompassEnum _Compass = LabelCompassEnum.East;
		private string m_strName = string.Empty;
		/// <summary>
		/// Box location minus line end, saved by AutoPosition so that DrawLabel can put the line
		/// end back after the label has moved.
		/// </summary>
		private Point m_Offset = Point.Empty;
		/// <summary>
		/// Rotation in degrees for drawing. NaN means the label is drawn unrotated through the base
		/// class.
		/// </summary>
		private double m_labelRotate = double.NaN;

		// Constructor
		public ChartLabel() : base(null)
		{
			Init();
		}
		internal ChartLabel(baseChartStyle s, C1Chart c) : base(s, c)
		{
			Init();
			// Ties the attach data to this label. The _chart and AttachMethodData setters do the
			// same whenever the owner or the data object changes.
			_attachmethoddata.SetUpdate(this);
		}

		void Init()
		{
			m_Priority = 10;
		}

		/// <summary>
		/// Builds a new label on chart c whose style is looked up in s by this label's stored style
		/// name.
		/// </summary>
		internal ChartLabel CreateIdle(C1Chart c, baseChartStyle s)
		{
			return new ChartLabel(s.GetStyle(m_strName), c);
		}

		/// <summary>
		/// The nested point array is assigned by reference. After the call both labels share it, so
		/// positioning one rewrites the line points of the other.
		/// </summary>
		internal void UpdateFrom(ChartLabel cl)
		{
			base.UpdateFrom(cl);
			_attachmethod = cl._attachmethod;
			_attachmethoddata.UpdateFrom(cl._attachmethoddata);
			_Connected = cl._Connected;
			_Offset = cl._Offset;
			m_NestedLinePoints = cl.m_NestedLinePoints;
			m_Visible = cl.m_Visible;
			_Compass = cl._Compass;
			m_Name = cl.m_Name;
			m_strName = cl.m_strName;
			_RotationOverride = cl._RotationOverride;
		}

		/// <summary>
		/// Provides Style Name for the chart label when the style is from the style list.
		/// </summary>
		internal string StyleName
		{
			get
			{
				// An explicit name wins. Without one, the current style's own name is used, but
				// only when the label has both an owner and a style; otherwise the result is
				// empty.
				string name = string.Empty;
				if(m_strName != null && m_strName != string.Empty)
				{
					name = m_strName;
				}
				else if(m_owner != null && m_ChartStyle != null)
				{
					name = m_ChartStyle.GetName();
				}
				return name; 
			}
			set
			{
				m_strName = value;	//may be null
			}
		}
		internal C1Chart _chart
		{
			get { return (C1Chart)m_owner; }
			set { m_owner = value; _attachmethoddata.SetUpdate(this); }
		}

		internal PlotCache mCache
		{
			get
			{
				// The cache comes from the group chosen by GroupIndex. It is null when that index
				// falls outside the chart's groups, and AutoPosition then hides every attach
				// method except Coordinate.
				int grpId = _attachmethoddata.GroupIndex;
				if (grpId >= 0 && grpId < _chart.ChartGroups.Count)
					return _chart.ChartGroups[grpId]._plotCache;
				else
					return null;
			}
		}

		#region implementation
		internal Point nopoint
		{
			get
			{
				return pPt.GetNoPoint();
			}
		}

		internal PointF nopointf
		{
			get
			{
				return pPt.GetNoPointF();
			}
		}

		internal bool isPoint(Point p1)
		{
			return pPt.isPoint(p1);
		}

		internal bool isPoint(PointF p1)
		{
			return pPt.isPoint(p1);
		}
		#endregion

		#region IDispose
		// Dispose everything
		public void Dispose()
		{
			// Releases this label's reference to its style and clears it, so a second Dispose does
			// nothing.
			if (m_ChartStyle != null)
			{
				m_ChartStyle.RemoveRefer();
				m_ChartStyle = null;
			}
		}
		#endregion

		#region Properties
		/// <include file='Doc/Chart2DDoc.xml' path='Chart2DDoc/ChartLabel/ChartLabelName/*'/>
		[LocalizedDescription("Gets or sets the label name")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Name
		{
			get
			{
				// Without an explicit name the label text is used, and with empty text the
				// ToString result.
				if (m_Name == null)
				{
					if (m_text == null || m_text.Equals(string.Empty))
						return this.ToString();
					return m_text;
				}

				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		/// <include file='Doc/Chart2DDoc.xml' path='Chart2DDoc/ChartLabel/AttatchMethodData/*'/>
		[LocalizedDescription("Gets or sets the attachment data for the label"), RefreshProperties(RefreshProperties.Repaint)]
		public AttachMethodData AttachMethodData
		{
			get { return _attachmethoddata; }
			set 
			{ 
				// Nothing happens when the new data equals the current data. Otherwise the new
				// data is bound to this label before the change notice goes out.
				if (!_attachmethoddata.Equals(value))
				{
					_attachmethoddata = value;
					_attachmethoddata.SetUpdate(this);
					NotifyChanges();
				}
			}
		}

		/// <include file='Doc/Chart2DDoc.xml' path='Chart2DDoc/ChartLabel/AttatchMethod/*'/>
		[LocalizedDescription("Gets or sets the label attachment method"), RefreshProperties(RefreshProperties.Repaint)]
		public AttachMethodEnum AttachMethod
		{
			get { return _attachmethod; }
			set 
			{
				if (value != _attachmethod)
				{
					_attachmethod = value; NotifyChanges();
				}
			}
		}

		/// <include file='Doc/Chart2DDoc.xml' path='Chart2DDoc/ChartLabel/Connected/*'/>
		[LocalizedDescription("Gets or sets whether a connecting line is drawn to an associated data point"), RefreshProperties(RefreshProperties.Repaint)]
		public bool Connected
		{
			get { return _Connected; }
			set { _Connected = value; NotifyChanges(); }
		}

		/// <include file='Doc/Chart2DDoc.xml' path='Chart2DDoc/ChartLabel/Offset/*'/>
		[LocalizedDescription("Gets or sets the offset distance from an associated data point"), RefreshProperties(RefreshProperties.Repaint)]
		public int Offset
		{
			get { return _Offset; }
			set { _Offset = value; NotifyChanges(); }
		}

		/// <include file='Doc/Chart2DDoc.xml' path='Chart2DDoc/ChartLabel/Compass/*'/>
		[LocalizedDescription("Gets or sets the position of the label relative it's specified location"), RefreshProperties(RefreshProperties.Repaint)]
		public LabelCompassEnum Compass
		{
			get { return _Compass; }
			set { _Compass = value; NotifyChanges(); }
		}

		public int RotationOverride
		{
			get { return _RotationOverride; }
			set { _RotationOverride = value; NotifyChanges(); }
		}

		public baseChartStyle Style
		{
			get { return m_ChartStyle; }
		}

		#endregion

		#region Arrangement routine
		// Calculate size and position
		public override void AutoPosition(System.Drawing.Graphics g, Rectangle r)
		{
			// Line points and rotation are worked out from scratch on every call.
			m_NestedLinePoints[0] = nopoint;
			m_NestedLinePoints[1] = nopoint;
			m_labelRotate = System.Double.NaN;

			// Only Coordinate placement works without a plot cache. The other methods hide the
			// label.
			if (mCache == null && _attachmethod != AttachMethodEnum.Coordinate)
			{
				m_Visible = false;
				return;
			}
			m_Visible = true;

			switch (_attachmethod)
			{
				case AttachMethodEnum.Coordinate:
					// Coordinate values are pixels relative to the rectangle, shifted by its
					// origin.
					m_location = new pPt(_attachmethoddata.X + r.X, 
						_attachmethoddata.Y + r.Y).ToPoint();
					m_NestedLinePoints[0] = m_location;
					m_NestedLinePoints[1] = m_location;
					break;
				case AttachMethodEnum.DataCoordinate:
					// Data values outside the chart hide the label instead of placing it off the
					// plot.
					if (!mCache.IsPointInChart(_attachmethoddata.X, _attachmethoddata.Y))
					{
						m_location = Point.Empty;
						m_Visible = false;
						return;
					}

					Point pt =
						mCache.GetUnRotatedPlotPoint(_attachmethoddata.X, _attachmethoddata.Y);
					if (!isPoint(pt))
					{
						m_location = Point.Empty;
						m_Visible = false;
						return;
					}
					m_location = pt;
					m_NestedLinePoints[0] = m_location;
					m_NestedLinePoints[1] = m_location;
					break;
				case AttachMethodEnum.DataIndex:
					Point p1 = nopoint;
					// out of bound if not found the point
					try
					{
						p1 = mCache.getpoint(_attachmethoddata.SeriesIndex, _attachmethoddata.PointIndex);
					}
					catch(Exception)
					{ 
					}
					if (!isPoint(p1))
					{
						m_location = Point.Empty;
						m_Visible = false;
						return;
					}

					m_location = p1;
					m_NestedLinePoints[0] = m_location;
					m_NestedLinePoints[1] = m_location;
					break;

				case AttachMethodEnum.DataIndexY:
					Point p0 = nopoint;
					// out of bound if not found the point
					try
					{
						p0 = mCache.getpoint(_attachmethoddata.SeriesIndex, _attachmethoddata.PointIndex);
					}
					catch (Exception)
					{
					}
					if (!isPoint(p0))
					{
						m_location = Point.Empty;
						m_Visible = false;
						return;
					}

					// The Y value comes from the attach data, not from the series. A transposed
					// plot pairs it with the point's own X value, otherwise X is zero, and the
					// resulting point goes through getScaleXY.
					PointF p = nopointf;
					if (_chart._chartarea.GetPlotArea().GetIsTransposed())
					{
						pPt pntvalue = mCache.GetPlotPointValue(_attachmethoddata.SeriesIndex, _attachmethoddata.PointIndex);
						if (!pPt.isValid(pntvalue))
						{									
							m_location = Point.Empty;
							m_Visible = false;
							return;		
						}
						
						p = getScaleXY(mCache.GetUnRotatedPlotPoint(pntvalue.getX(), _attachmethoddata.Y));
					}
					else
					{
						Point pPStart = mCache.GetUnRotatedPlotPoint(0d, _attachmethoddata.Y);
						if (!isPoint(pPStart))
						{
							m_location = Point.Empty;
							m_Visible = false;
							return;
						}

						p = getScaleXY(pPStart);
					}
					if (!isPoint(p))
					{
						m_location = Point.Empty;
						m_Visible = false;
						return;
					}

					// When the plot area does not support rotation, one coordinate is copied from
					// the data point p0: the Y on a vertical plot, the X otherwise.
					if (_chart._chartarea.GetPlotArea().plotarea_notsupportrotation())
					{
						if (_chart._chartarea.isPlotVertical())
							p.Y = p0.Y;
						else
							p.X = p0.X;
					}

					m_location = Point.Round(p);
					m_NestedLinePoints[0] = m_location;
					m_NestedLinePoints[1] = m_location;
					break;
				default:
					// Absolute position
					m_location = m_locationDefault;
					break;
			}

			//compute the location and size of the label
			m_size = m_sizeDefault;
			// A width or height of zero or less in the default size is replaced by the measured
			// content size, one dimension at a time.
			if (m_size.Height <= 0 || m_size.Width <= 0)
			{
				Size translate = GetContentSize(g, m_size);
				if (m_size.Width <= 0)
					m_size.Width = translate.Width;
				if (m_size.Height <= 0)
					m_size.Height = translate.Height;
			}

			PointF offsetPos = PointF.Empty;
			pPt pt3d = pPt.nan();
			LabelCompassEnum compass = _Compass;

			// Radial and orthogonal compasses need a data direction, so with Coordinate placement
			// they fall back to Auto. A rotation override is ignored for radial compasses.
			bool radar = (compass == LabelCompassEnum.Radial || compass == LabelCompassEnum.RadialText);
			if (radar
				|| (compass == LabelCompassEnum.Orthogonal))
			{
				if (_attachmethod == AttachMethodEnum.Coordinate)
					compass = LabelCompassEnum.Auto;
			}
			bool rotate = (_RotationOverride != 0 && !radar);

			switch (compass)
			{
				case LabelCompassEnum.Orthogonal:
					// The direction comes from the cache for the attached point. Without a cache
					// it comes from the attach X and Y relative to the centre of the plot area. A
					// NaN component leaves the direction empty.
					if (mCache != null)
						pt3d = mCache.get3dpoint(
							_attachmethoddata.SeriesIndex,
							_attachmethoddata.PointIndex);
					else
					{
						var plotArea = _chart.ChartArea.PlotArea._plotarea;
						pt3d = ChartGeometry.OffsetFromCenter(_attachmethoddata.X, _attachmethoddata.Y,
							(plotArea._left + plotArea._right) / 2, (plotArea._top + plotArea._bottom) / 2);
					}
					if (!double.IsNaN(pt3d.getX()) && !double.IsNaN(pt3d.getY()))
						offsetPos = pt3d.ToPointF();
					break;
				case LabelCompassEnum.Radial:
				case LabelCompassEnum.RadialText:
					if (mCache != null)
						pt3d = mCache.get2dpoint(
							_attachmethoddata.SeriesIndex,
							_attachmethoddata.PointIndex);
					else
					{
						var plotArea = _chart.ChartArea.PlotArea._plotarea;
						pt3d = ChartGeometry.OffsetFromCenter(_attachmethoddata.X, _attachmethoddata.Y,
							(plotArea._left + plotArea._right) / 2, (plotArea._top + plotArea._bottom) / 2);
					}
					if (!double.IsNaN(pt3d.getX()) && !double.IsNaN(pt3d.getY()))
					{
						offsetPos = pt3d.ToPointF();
						if (_Compass == LabelCompassEnum.RadialText)
						{
							// Example: a direction of (0, 1) gives 90 degrees. With a negative
							// Offset the text turns to 270, so it reads away from the point.
							double angle = Math.Atan2(pt3d.getY(), pt3d.getX()) * 180 / Math.PI;
							//adjust if text offset backwards from point 
							if (_Offset < 0) angle = (angle + 180) % 360;

							m_labelRotate = angle;
						}
					}
					break;
			}

			// Fixed compass points use unit vectors, with the diagonals scaled by about 0.7071 on
			// each axis. Auto keeps the empty direction set above.
			switch (compass)
			{
				case LabelCompassEnum.North:
					offsetPos.X = 0;
					offsetPos.Y = -1.0f;
					break;
				case LabelCompassEnum.NorthEast:
					offsetPos.X = 0.70710677f;
					offsetPos.Y = -0.70710677f;
					break;
				case LabelCompassEnum.East:
					offsetPos.X = 1.0f;
					offsetPos.Y = 0;
					break;
				case LabelCompassEnum.SouthEast:
					offsetPos.X = 0.70710677f;
					offsetPos.Y = 0.70710677f;
					break;
				case LabelCompassEnum.South:
					offsetPos.X = 0;
					offsetPos.Y = 1.0f;
					break;
				case LabelCompassEnum.SouthWest:
					offsetPos.X = -0.70710677f;
					offsetPos.Y = 0.70710677f;
					break;
				case LabelCompassEnum.West:
					offsetPos.X = -1.0f;
					offsetPos.Y = 0;
					break;
				case LabelCompassEnum.NorthWest:
					offsetPos.X = -0.70710677f;
					offsetPos.Y = -0.70710677f;
					break;
			}

			if (rotate)
				m_labelRotate = _RotationOverride;

			// Rounding the direction chooses the side of the anchor the box sits on. Example:
			// NorthEast rounds to (1, -1), so X is unchanged and Y moves up by the height, putting
			// the box above and to the right of the anchor. Auto rounds to (0, 0) and centres the
			// box on the anchor. A negative Offset flips both sides.
			int baseX = (int)Math.Round((double)offsetPos.X);
			int baseY = (int)Math.Round((double)offsetPos.Y);
			if (_Offset < 0)
			{
				baseX = -baseX;
				baseY = -baseY;
			}
			switch (baseX)
			{
				case -1:
					m_location.X -= m_size.Width;
					break;
				case 0:
					m_location.X -= m_size.Width / 2;
					break;
				case 1:
					// insert nothing
					break;
			}
			switch (baseY)
			{
				case -1:
					m_location.Y -= m_size.Height;
					break;
				case 0:
					m_location.Y -= m_size.Height / 2;
					break;
				case 1:
					break;
			}

			//offset pos
			int xOfs = ScaleSize(offsetPos.X * _Offset);
			m_location.X += xOfs;
			m_NestedLinePoints[1].X += xOfs;
			int yOfs = ScaleSize(offsetPos.Y * _Offset);
			m_location.Y += yOfs;
			m_NestedLinePoints[1].Y += yOfs;

			// Both moved by the same amount, so this keeps only the side shift. Example: a North
			// label of 40 by 20 anchored on a point gives (-20, -20).
			m_Offset.X = m_location.X - m_NestedLinePoints[1].X;
			m_Offset.Y = m_location.Y - m_NestedLinePoints[1].Y;
		}
		#endregion

		#region Routines
		public override void Draw(System.Drawing.Graphics g, Rectangle r)
		{
			if (m_Visible)
			{
				// Unrotated labels use the base drawing. Rotated labels are drawn through the
				// style with the angle.
				if (double.IsNaN(m_labelRotate))
				{
					base.Draw(g, r);
				}
				else
				{
					if (m_visible && m_ChartStyle != null)
					{
						if (_Compass == LabelCompassEnum.Radial || _Compass == LabelCompassEnum.RadialText)
						{
							// Radial text starts at the line end and is centred vertically on it,
							// so it runs outward along the angle.
							Rectangle innerRect = new Rectangle(m_NestedLinePoints[1], m_size);
							innerRect.Y -= innerRect.Height / 2;
							if (innerRect.IntersectsWith(r))
							{
								m_ChartStyle.Draw(g, innerRect, m_text, m_ChartStyle.Image, m_labelRotate);
							}
						}
						else
						{
							// Other rotated labels are drawn in the label rectangle and turned
							// around the line end.
							Rectangle outerRect = _rect;
							if (outerRect.IntersectsWith(r))
							{
								m_ChartStyle.Draw(g, outerRect,
									m_text, m_ChartStyle.Image, m_labelRotate, (PointF)m_NestedLinePoints[1]);
							}
						}
					}
				}

				if (_Connected)
				{
					// The line is drawn only when the label moved off its anchor and both ends lie
					// inside the drawing rectangle.
					if (m_NestedLinePoints[0] != m_NestedLinePoints[1])
					{
						if (!m_NestedLinePoints.Equals(Point.Empty)
							&& r.Contains(m_NestedLinePoints[0])
							&& r.Contains(m_NestedLinePoints[1]))
						{
							Pen innerPen = new Pen(this.Style.ForeColor);
							g.DrawLine(innerPen, m_NestedLinePoints[0], m_NestedLinePoints[1]);
							innerPen.Dispose();
						}
					}
				}
			}
		}

		internal void DrawLabel(Graphics g, Rectangle r)
		{
			// A negative size means the label was never positioned, so it is positioned on this
			// rectangle first.
			if (m_size.Width < 0
				|| m_size.Height < 0)
				// can't auto position without the container or another comp
				AutoPosition(g, r);

			if (m_Visible)
			{
				base.Draw(g, r);

				if (_Connected
					&& _Offset != 0
					&& !m_NestedLinePoints.Equals(Point.Empty))
				{
					// Except for Auto, the line end is rebuilt from the saved m_Offset so it
					// follows the label's current location, for example after SetLocFromOutside
					// has moved it.
					if (Compass != LabelCompassEnum.Auto)
					{
						//guaranteed that line prevails tickmark
						m_NestedLinePoints[1].X = m_location.X - m_Offset.X;
						m_NestedLinePoints[1].Y = m_location.Y - m_Offset.Y;
					}

					if (r.Contains(m_NestedLinePoints[0])
						&& r.Contains(m_NestedLinePoints[1]))
					{
						Pen innerPen = new Pen(this.Style.ForeColor);
						g.DrawLine(innerPen, m_NestedLinePoints[0], m_NestedLinePoints[1]);
						innerPen.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Moves the label without running AutoPosition. DrawLabel later works out the line end
		/// again from this location.
		/// </summary>
		internal void SetLocFromOutside(Point p)
		{
			m_location = p;
		}
		#endregion

		#region INotifyChanges
		public override void NotifyChanges()
		{
			C1Chart ch = this._chart;
			// While m_BatchUpdateState is not zero no change is raised at all, neither for this
			// label nor for the label collection.
			if (ch != null && ch.m_BatchUpdateState == 0)
			{
				base.NotifyChanges();

				//label style and all properties
				if (ch.ChartLabels != null)
					ch.ChartLabels.NotifyChanges();
			}
		}
		#endregion
	}
	#endregion
}
