/*
 * Places and draws a text label tied to a chart position: either a pixel coordinate, or a data
 * point or value looked up through the chart group named in its attachment data. AutoPosition runs
 * first. It resolves the attachment pixel, sizes the label and applies a compass direction and
 * offset. It then stores the location, the connector end points, an optional rotation and whether
 * the label can be placed at all. Draw and DrawWithConnector read that state. Setters route into
 * NotifyChanges, which acts only while the owning chart is not in a batched update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

#region ** cs
/// <summary>
///		Chart label.
/// </summary>
/// <seealso cref="AttachMethodEnum"/>
/// <seealso cref="LabelCompassEnum"/>
[TypeConverterAttribute(typeof(c1ChartTypeConverter))]
internal class ChartLabel2 : baseChartRect, IDisposable, iNotifyChanges
{
	#region ** fields
	internal AttachMethodEnum attachMethod; 
	private bool showConnector;
	internal int connectorOffset;

	internal string name = null;

	private AttachMethodData attachData = new AttachMethodData();

	/// <summary>
	/// Index 0 holds the attachment pixel and index 1 the connector end beside the label.
	/// AutoPosition resets both, then moves only index 1 by the offset.
	/// </summary>
	internal Point[] anchorPoints = new Point[] { DataPoint.EmptyPoint, DataPoint.EmptyPoint };
	/// <summary>
	/// Cleared whenever the attachment cannot be resolved to a pixel. Draw and DrawWithConnector
	/// then draw nothing.
	/// </summary>
	internal bool isPlaceable = true;

	internal LabelCompassEnum compass = LabelCompassEnum.East;

	private string explicitText = string.Empty;
	/// <summary>
	/// The label location minus the connector end. It is saved so DrawWithConnector can move the
	/// connector end along with a label whose location changed later.
	/// </summary>
	private Point anchorOffset = Point.Empty;
	/// <summary>
	/// NaN means draw unrotated. AutoPosition resets it on every call and sets it only for
	/// RadialText or a nonzero fixed angle.
	/// </summary>
	private double rotationAngle = double.NaN;

	/// <summary>
	/// Zero means no fixed rotation. A nonzero value is ignored for radial compass settings.
	/// </summary>
	private int fixedAngle = 0;


	#endregion end of ** fields

	private void Initialize()
	{
		this.hitIndex = 10;
	}
	#region ** constructor
	/// <summary>
	///		Creates label.
	/// </summary>
	public ChartLabel2() : base(null)
	{
	    // This constructor passes no owner and never links attachData back to the label.
	    // Attachment edits therefore trigger no refresh until Owner is set.
	    Initialize();
	}

	#endregion end of ** constructor

	#region ** private initialize
	internal ChartLabel2(baseChartStyle style, C1Chart chart) : base(style, chart)
	{
	    Initialize();
		this.attachData.SetOwner(this);
	}
	#endregion end of ** private initialize 

	#region ** internal methods

	internal ChartLabel2 CreateCopy(C1Chart chart, baseChartStyle style)
	{
		// Only the style and chart carry over: the new style is a child of the given one, built
		// from explicitText. All attachment and placement settings start at their defaults.
		return new ChartLabel2(style.CreateChildStyle(explicitText), chart);
	}

	internal void CopyFrom(ChartLabel2 other)
	{
		base.CopyFrom(other);

		this.attachMethod = other.attachMethod;
		this.attachData.CopyFrom(other.attachData);

		this.showConnector = other.showConnector;
		this.connectorOffset = other.connectorOffset;

		// The points are copied into a new array, so later AutoPosition calls on either label
		// leave the other label's points alone.
		this.anchorPoints = (Point[])other.anchorPoints.Clone();
		this.isPlaceable = other.isPlaceable;

		this.compass = other.compass;
		this.name = other.name;

		this.explicitText = other.explicitText;

		this.fixedAngle = other.fixedAngle;
	}

	internal string ResolvedText
	{
		get
		{
			// Non-empty explicit text wins. Otherwise the style name is used, but only when both
			// an owner and a style exist; failing that, the empty string is returned.
			string text = string.Empty;
			if ((explicitText != null) && (explicitText != string.Empty))
			{
				text = explicitText;
			}
			else if ((m_owner != null) && (m_ChartStyle != null))
			{
				text = m_ChartStyle.GetStyleName();
			}
			return text;
		}
		set { explicitText = value;}
	}

	internal C1Chart Owner
	{
		get { return (C1Chart)m_owner; }
		set 
		{
			m_owner = value;
			this.attachData.SetOwner(this);
		}
	}

	internal ChartSeriesRenderer Group
	{
		get
		{
			// The default index of -1, or any index at or past the group count, yields null.
			// AutoPosition treats that as unplaceable unless the attachment is Coordinate.
			int groupIndex= this.attachData.GroupIndex;
			if (groupIndex >= 0 && groupIndex < Owner.ChartGroups.Count)
			{
				return Owner.ChartGroups[groupIndex].Plot;
			}
			return null;
		}
	}

	internal Point ZeroPoint
	{ 
		get { return DataPoint.EmptyPoint; } 
	}
	internal System.Drawing.PointF ZeroPointF 
	{ 
		get { return DataPoint.EmptyPointF; } 
	}

	internal bool ContainsPoint(Point touchesPoint)
	{
		return DataPoint.IsValidPoint(touchesPoint);
	}

	internal bool ContainsPointF(PointF touchesPoint)
	{
		return DataPoint.IsValidPointF(touchesPoint);
	}

	public void Dispose()
	{
		if (m_ChartStyle != null)
		{
			m_ChartStyle.Detach();
			m_ChartStyle = null;
		}
	}

	#endregion end of ** internal methods

	/// <summary>
	/// Gets or sets the label name, which may or may not match the label text.
	/// </summary>
	[LocalizedDescription("Gets or sets the label name"),
	RefreshPropertiesAttribute(RefreshProperties.Repaint)]
	public string LabelName
	{
		get	
		{
			// An explicit name wins, even an empty one. Only a null name falls back to the text,
			// and then to ToString when the text is empty.
			if (name == null)
			{
				if (m_text == null || m_text.Equals(string.Empty))
				{
					return ToString();
				}
				else
				{
					return m_text;
				}
			}
			else
			{
				return name;
			}
		}
		set
		{
			this.name = value;
		}
	}
	
	/// <summary>
	/// The specification for the label's attachment.  When the label uses DataIndex, Coordinate, or DataCoordinate 
	/// attachment, the label is positioned absolutely.  When the label uses DataX, DataXY, or DataY attachment, 
	/// the label is positioned proportionally.
	/// </summary>
	[LocalizedDescription("Gets or sets the attachment data for the label"),
	RefreshPropertiesAttribute(RefreshProperties.Repaint)]
	public AttachMethodData Attachment
	{
		get { return attachData; }
		set 
		{
			// The comparison is by value, so assigning an equal object keeps the current instance
			// and its owner link and triggers no refresh.
			if (!attachData.IsEqualTo(value))
			{
			    attachData = value;
				attachData.SetOwner(this);
				NotifyChanges(); 
			}
		}
	}

	/// <summary>
	/// Determines how the label specifies its attachment point as defined in the <see cref="C1.Win.C1Chart.AttachMethodEnum"/> enumeration.
	/// </summary>
	[LocalizedDescription("Gets or sets the label attachment method"),
	RefreshPropertiesAttribute(RefreshProperties.Repaint)]
	public AttachMethodEnum AttachMethod
	{
		get { return attachMethod; }
		set 
		{ 
			// Reassigning the same method is ignored, whereas the setters below notify on every
			// assignment.
			if (value != attachMethod) 
			{
				attachMethod = value;  
				NotifyChanges();
			}
		}
	}
	

	/// <summary>
	/// A value that indicates whether a connecting line is drawn to an associated data point as defined in the <see cref="C1.Win.C1Chart.LabelCompassEnum"/> enumeration.
	/// </summary>
	[LocalizedDescription("Gets or sets whether a connecting line is drawn to an associated data point"),
	RefreshPropertiesAttribute(RefreshProperties.Repaint)]
	public bool ShowConnector
	{
		get { return showConnector; }
		set 
		{ 
			showConnector = value; 
			NotifyChanges();
		}
	}

	/// <summary>
	/// An offset value specifying the distance from an associated data point where the edge of the label will be placed.
	/// </summary>
	[LocalizedDescription("Gets or sets the offset distance from an associated data point"),
	RefreshPropertiesAttribute(RefreshProperties.Repaint)]
	public int Offset
	{
		get { return connectorOffset; }
		set 
		{ 
			connectorOffset = value;
			NotifyChanges();
		}
	}

	/// <summary>
	/// A value from the LabelCompassEnum enumeration that specifies the label's location relative 
	/// to the associated data point.
	/// </summary>
	[LocalizedDescription("Gets or sets the position of the label relative it's specified location"),
	RefreshPropertiesAttribute(RefreshProperties.Repaint)]
	public LabelCompassEnum Compass2
	{
		get { return compass; }
		set 
		{
			compass = value; 
			NotifyChanges();
		}
	}
	/// <summary>
	/// An angle value of label orientation. The angle is in degrees with positive being counter-clockwise.
	/// </summary>
	public int FixedAngle
	{
		get { return fixedAngle; }
		set 
		{
			fixedAngle = value; 
			NotifyChanges();
		}
	}

	/// <summary>
	/// The font, color, alignment and other style properties to be used for the label.
	/// </summary>
	public baseChartStyle Style
	{ 
		get {return m_ChartStyle;}
	}

	#region ** public methods

	/// <summary>
	/// Calculates the default chart label position and size.
	/// </summary>
	/// <param name="graph">Destination <see cref="Graphics"/>.</param>
	/// <param name="view">Location within its container.</param>
	public override void AutoPosition(Graphics graph, Rectangle view)
	{
		// The anchors and rotation are reset first so that an early return below leaves no stale
		// values from a previous layout.
		anchorPoints[0] = ZeroPoint;
		anchorPoints[1] = ZeroPoint;

		rotationAngle = double.NaN;

		// Only Coordinate attachment works without a chart group; every other method needs Group
		// for its pixel lookup.
		if (Group == null && attachMethod != AttachMethodEnum.Coordinate)
		{
			isPlaceable = false;
			return;
		}
		isPlaceable = true;

		PointF relative;

		switch (attachMethod)
		{
			case AttachMethodEnum.Coordinate:
				// Coordinates are pixels relative to the view origin. For example, X=10, Y=20 in a
				// view at (50,30) gives (60,50).
				m_location = new DataPoint(attachData.X + view.X, attachData.Y + view.Y).ToPoint();
				anchorPoints[0] = m_location;
				anchorPoints[1] = m_location;
				break;
			case AttachMethodEnum.DataCoordinate:
			{ 
				if (!Group.IsInRange(attachData.X, attachData.Y))
				{
					m_location = Point.Empty;
					isPlaceable = false;
					return; 
				}
				
				Point dataPoint = Group.GetPixelAt(attachData.X, attachData.Y);

				if (!ContainsPoint(dataPoint))
				{
					m_location = Point.Empty;
					isPlaceable = false;
					return; 
				}

				m_location = dataPoint;

				anchorPoints[0] = m_location;
				anchorPoints[1] = m_location;
				break;
			}

			case AttachMethodEnum.DataIndex:
			{
				Point dataPoint = ZeroPoint;

				// A lookup that throws leaves the point at ZeroPoint, and the validity check below
				// then decides whether the label is placed.
				try	               
				{	                
					dataPoint = Group.GetPixelPosition(attachData.SeriesIndex, attachData.PointIndex);	                
				}
                catch (Exception)
                {
                	// may be data is not provided ...
                }

				if (!ContainsPoint(dataPoint))
				{
					m_location = Point.Empty;
					isPlaceable = false;
					return;
				}

				m_location = dataPoint;
				anchorPoints[0] = m_location;
				anchorPoints[1] = m_location;
				break;
			}
			case AttachMethodEnum.DataIndexY:
			{
				Point dataPoint = ZeroPoint;

				try	               
				{	                
					dataPoint = Group.GetPixelPosition(attachData.SeriesIndex, attachData.PointIndex);	                
				}
                catch (Exception)
                {
                	// may be data is not provided ...
                }

				if (!ContainsPoint(dataPoint))
				{
					m_location = Point.Empty;
					isPlaceable = false;
					return;
				}

				// The label takes one axis position from the data point and the other from
				// attachData.Y. On a Cartesian X axis it takes the pixel for (point X, attachment
				// Y), then replaces one coordinate with the data point's pixel: the Y coordinate
				// when the axes are inverted, X otherwise. On other axes the pixel for (0,
				// attachment Y) is used unchanged.
				PointF relativePoint = ZeroPointF;
				if (Owner.ChartAreaCore.PrimaryXAxis.IsCartesian)
				{
					DataPoint pointValue = Group.GetPointValue(attachData.SeriesIndex, attachData.PointIndex);
					if (!DataPoint.IsValid(pointValue))
					{
						m_location = Point.Empty;
						isPlaceable = false;
						return; 
					}
					relativePoint = ToPointF(Group.GetPixelAt(pointValue.X, attachData.Y));
				}
				else
				{
					Point axisPoint = Group.GetPixelAt(0, attachData.Y);

					if (!ContainsPoint(axisPoint))
					{
						m_location = Point.Empty;
						isPlaceable = false;
						return;
					}
					relativePoint = ToPointF(axisPoint);
				}

				if (!ContainsPointF(relativePoint))
				{
					m_location = Point.Empty;
					isPlaceable = false;			
					return;
				}

				if (Owner.ChartAreaCore.PrimaryXAxis.IsCartesian)
				{
					if (Owner.ChartAreaCore.InvertedAxes)
					{
						relativePoint.Y = dataPoint.Y;
					}
					else
					{
						relativePoint.X = dataPoint.X;
					}
				}
				m_location = Point.Round(relativePoint);

				anchorPoints[0] = m_location;
				anchorPoints[1] = m_location;
				break;
			}

			default:
				// Methods not handled above keep the default location as their starting point.
				m_location = m_locationDefault;
				break;
		}

		// A non-positive default width or height is replaced by the measured content size, one
		// dimension at a time. A fixed width can thus combine with a measured height.
		m_size = m_sizeDefault;
		if (m_size.Height <= 0 || m_size.Width <= 0)
		{
			Size asized = GetContentSize(graph, m_size);
			if(m_size.Width <= 0)
			{
				m_size.Width = asized.Width;
			}
			if(m_size.Height <= 0)
			{
				m_size.Height = asized.Height;
			}
		}

		{
			relative = PointF.Empty; 
			DataPoint direction = DataPoint.Origin;


			LabelCompassEnum labelCompass = compass;
			bool isRadial = ((labelCompass == LabelCompassEnum.Radial) || (labelCompass == LabelCompassEnum.RadialText));
			// Coordinate labels fall back from these direction-based settings to Auto. Auto
			// matches no case below, so relative stays (0,0) and the label is centred on its
			// location.
			if (isRadial || (labelCompass == LabelCompassEnum.Orthogonal))
			{
				if (attachMethod == AttachMethodEnum.Coordinate)
				{
					labelCompass = LabelCompassEnum.Auto;
				}
			}

			bool useFixedAngle = ((fixedAngle != 0) && !isRadial);

			switch (labelCompass)
			{
				case LabelCompassEnum.Orthogonal:
				{	
					if (Group != null)
					{
						direction = Group.GetOffsetCoord(attachData.SeriesIndex, attachData.PointIndex);
					}
					else
					{
						ChartPanel panel = Owner.ChartArea.PlotArea.Model;
						direction = ChartSeriesRenderer.GetNormalizedDirection(attachData.X, attachData.Y, (panel.LeftEdge + panel.RightEdge) /2, (panel.TopEdge + panel.BottomEdge)/2);
					}

					if (!double.IsNaN(direction.X) && !double.IsNaN(direction.Y))
					{
						relative = direction.ToPointF();
					}
					break;
				}

				case LabelCompassEnum.Radial:
				case LabelCompassEnum.RadialText:
				{
					if (Group != null)
					{
						direction = Group.GetCoordinate(attachData.SeriesIndex, attachData.PointIndex);
					}
					else
					{
						ChartPanel panel = Owner.ChartArea.PlotArea.Model;
						direction = ChartSeriesRenderer.GetNormalizedDirection(attachData.X, attachData.Y, (panel.LeftEdge + panel.RightEdge) /2, (panel.TopEdge + panel.BottomEdge)/2);
					}
					
					if (!double.IsNaN(direction.X) && !double.IsNaN(direction.Y))
					{
						relative = direction.ToPointF();

						if (compass == LabelCompassEnum.RadialText)
						{
							// Atan2 gives the direction in degrees, from -180 to 180. A negative
							// offset puts the label on the far side, so the text turns half a
							// turn: 30 becomes 210, and -150 becomes 30.
							double angle = System.Math.Atan2(direction.Y, direction.X) * 180 / System.Math.PI;
							if (connectorOffset < 0)
							{
								angle = (angle + 180) % (360);
							}
						    rotationAngle = angle;
						}
					}
					break;
				}

				case LabelCompassEnum.North:
					relative.X = 0;
					relative.Y = -1;
					break;
				
				case LabelCompassEnum.NorthEast:
					// Diagonal compass points use both components of a unit vector at 45 degrees.
					relative.X = (float) 0.707106769084930;
					relative.Y = (float) -0.707106769084931;
					break;

				case LabelCompassEnum.East:
					relative.X = 1;
					relative.Y = 0;
					break;
				
				case LabelCompassEnum.SouthEast:
					relative.X = (float) 0.707106769084930;
					relative.Y = (float) 0.707106769084930;
					break;

				case LabelCompassEnum.South:
					relative.X = 0;
					relative.Y = 1;
					break;
				
				case LabelCompassEnum.SouthWest:
					relative.X = (float) -0.707106769084930;
					relative.Y = (float) 0.707106769084930;
					break;

				case LabelCompassEnum.West:
					relative.X = -1;
					relative.Y = 0;
					break;

				case LabelCompassEnum.NorthWest:
					relative.X = (float) -0.707106769084930;
					relative.Y = (float) -0.707106769084931;
					break;

			}

			if (useFixedAngle)
			{
				rotationAngle = fixedAngle;
			}

			// Rounding each component to -1, 0 or 1 chooses how the label sits on its location. At
			// -1 the far edge sits on it, at 0 the label is centred on that axis, and at 1 the
			// near edge stays on it. Other values match no case and leave that axis unchanged. A
			// negative offset flips both steps.
			int stepX = (int) System.Math.Round(relative.X);
			int stepY = (int) System.Math.Round(relative.Y);

			if (connectorOffset < 0)
			{
				stepX = -stepX;
				stepY = -stepY;
			}
			
			switch (stepX)
			{
				case -1:
					m_location.X -= m_size.Width;
					break;

				case 0:
					m_location.X -= (int) (m_size.Width / 2);
					break;

				case 1:
					break;
			}

			switch (stepY)
			{
				case -1:
					m_location.Y -= m_size.Height;
					break;
				case 0:
					m_location.Y -= (int) (m_size.Height / 2);
					break;
				case 1:
					break;
			}

			// The offset moves both the label and the connector end along the unrounded direction.
			// Example: East, offset 5, a 40x20 label at point (100,50). The steps give (100,40),
			// the shift gives location (105,40) and connector end (105,50), and anchorOffset
			// becomes (0,-10).
			int shift = RoundFloat(relative.X * connectorOffset);
			m_location.X += shift;
			anchorPoints[1].X += shift;

			shift = RoundFloat(relative.Y * connectorOffset);
			m_location.Y += shift;
			anchorPoints[1].Y += shift;

			anchorOffset.X = m_location.X - anchorPoints[1].X;
			anchorOffset.Y = m_location.Y - anchorPoints[1].Y;
		}
	}

	/// <summary>
	/// Draws chart label.
	/// </summary>
	/// <param name="graph"><see cref="Graphics"/> on which to draw.</param>
	/// <param name="view">Location within its container.</param>
	public override void Draw(Graphics graph, Rectangle view)
	{
		if (!isPlaceable)
		{
			return;
		}

		// Unrotated labels use the base drawing. Rotated ones are drawn here, and only when
		// visible and styled.
		if (double.IsNaN(rotationAngle))
		{
			base.Draw(graph, view);
		}
		else
		{
			if (m_visible && m_ChartStyle != null)
			{
				if (compass == LabelCompassEnum.Radial || compass == LabelCompassEnum.RadialText)
				{
					//-- label, not box, is rotated about it's centre ...
					//-- adjust rectangle so only x is set by location, and
					//-- label area is vertically centered about location.
					Rectangle rect = new Rectangle(anchorPoints[1], m_size);
					rect.Y -= rect.Height /2;
					
					if (rect.IntersectsWith(view))
					{
						m_ChartStyle.Draw(graph, rect, m_text, m_ChartStyle.Image, rotationAngle);
					}
				}
				else
				{
					// Other rotated labels use their full bounds and also hand the connector end
					// to the style's draw call.
					Rectangle rect = Bounds; 
					if (rect.IntersectsWith(view))
					{
						m_ChartStyle.Draw(graph, rect, m_text, m_ChartStyle.Image, rotationAngle, anchorPoints[1]);
					}
				}
			}
		}

		if (showConnector)
		{
			// The connector is drawn only when the two anchors differ, which requires a nonzero
			// offset shift, and when both lie inside the view.
			if (anchorPoints[0] != anchorPoints[1] && 
			   !anchorPoints.Equals(Point.Empty) && 
			   view.Contains(anchorPoints[0]) && 
			   view.Contains(anchorPoints[1]))
			{
				Pen pen = new Pen(Style.ForeColor);
				graph.DrawLine(pen, anchorPoints[0], anchorPoints[1]);
				pen.Dispose();
			}
		}
	}

	internal void DrawWithConnector(Graphics graph, Rectangle view)
	{
		// A negative size means no layout has run yet, so positions are computed on demand.
		if(m_size.Width < 0 || m_size.Height < 0)
		{
			AutoPosition(graph, view);
		}

		if (!isPlaceable)
		{
			return;
		}

		base.Draw(graph, view);

		if ((showConnector) && (connectorOffset != 0) && !anchorPoints.Equals(Point.Empty))
		{
			// For every compass but Auto, the connector end is rebuilt from the current location
			// and the saved anchorOffset. A label moved 20 pixels right by SetLocation therefore
			// moves its connector end 20 pixels right as well.
			if(Compass2 != LabelCompassEnum.Auto)
			{
				anchorPoints[1].X = m_location.X - anchorOffset.X;
				anchorPoints[1].Y = m_location.Y - anchorOffset.Y;
			}

			if (view.Contains(anchorPoints[0]) && view.Contains(anchorPoints[1]))
			{
				Pen pen = new Pen(Style.ForeColor);
				graph.DrawLine(pen, anchorPoints[0], anchorPoints[1]);
				pen.Dispose();
			}
		}
	}

	internal void SetLocation(Point location)
	{
		m_location = location;
	}

	/// <summary>
	/// Executes actions associated with chart element after chart has triggered an EndLoading event or dynamic property setting.
	/// </summary>
	public override void NotifyChanges()
	{
		C1Chart chart = Owner;
		// Changes are held back for labels without an owner and while the chart's UpdateDepth is
		// nonzero. Otherwise the label refreshes itself and then the chart's label collection.
		if (chart != null && chart.UpdateDepth == 0)
		{
			base.NotifyChanges();

			if (chart.ChartLabels != null)
			{
				chart.ChartLabels.NotifyChanges();
			}
		}
	}

	#endregion end of ** public methods


}
#endregion end of ** cs
