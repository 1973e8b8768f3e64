using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Xml.Serialization;
using C1.Win.C1Chart;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The AlarmZone class is used to represent alarm zone regions in the plot area.
	/// </summary>
	[TypeConverter( typeof( C1.Win.C1ChartBase.HiddenPropsTypeConverter ) )]
	public class AlarmZone : iNotifyChanges
	{
		private ChartPanel m_parent;
		private string m_Name;
		private AlarmZoneShapeEnum m_shape;
		private int m_groupIndex;
		private int m_minWidth;
		private int m_minHeight;
		private PolygonData m_PolygonData;
		private bool m_pattern;
		private bool m_visible;
		internal PolygonDataSnapshot polygonSnapshot;
		private object m_renderObject;
		private Color background = Color.Empty;
		private Color foreground = Color.Empty;
		private HatchStyle hatchStyle = HatchStyle.BackwardDiagonal;
		private AxisRangePair m_fexts = AxisRangePair.Empty;

		//----------------- constructors
        /// <summary>
        /// Default constructor for AlarmZone class..
        /// </summary>
		public AlarmZone()
		{
            // PolygonData is created at construction so the PolygonData property never returns
            // null.
            m_PolygonData = new PolygonData( this );
		} // End of AlarmZone

		internal AlarmZone( ChartPanel parent )
		{
			m_parent = parent;
            m_PolygonData = new PolygonData( this );
		}

        [System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		internal PolygonDataSnapshot PolygonSnapshot
		{
			// Each read builds a fresh snapshot of the current polygon data for the designer
			// serializer; any earlier snapshot is dropped.
			get
			{
				if( polygonSnapshot != null )
				{
					polygonSnapshot = null;
				}
                
                if( m_PolygonData != null )
                {
                    polygonSnapshot = new PolygonDataSnapshot( m_PolygonData );
                }
				return polygonSnapshot;
			}
			set
			{
				polygonSnapshot = value;
			}
        }

        /// <summary>
        /// Copies settings field by field; the parent is left alone so that the copy stays in its
        /// own collection.
        /// </summary>
        internal void CopyFrom( AlarmZone src )
        {
            if( src == null )
            {
                return;
            }
            m_Name = src.m_Name;
            background = src.background;
            foreground = src.foreground;
            hatchStyle = src.hatchStyle;
            m_fexts = src.m_fexts;
            m_pattern = src.m_pattern;
            m_visible = src.m_visible;
            m_shape = src.m_shape;
            m_groupIndex = src.m_groupIndex;
            m_minWidth = src.m_minWidth;
            m_minHeight = src.m_minHeight;

            // deep copy of m_PolygonData custom value members.
            if( m_PolygonData == null )
            {
                m_PolygonData = new PolygonData( this );
            }
            // The source's pending snapshot holds its serialized polygon data; it is applied once
            // and then cleared.
            if( src.polygonSnapshot != null )
            {
                src.polygonSnapshot.ApplyTo( m_PolygonData );
                src.polygonSnapshot = null;
            }
        } // End of CopyFrom
    
		/// <summary>
		/// Keeps the zone's own name when it is set and unique in the new parent; otherwise the
		/// supplied name is used.
		/// </summary>
		internal void Attach( ChartPanel parent, string name )
		{
			m_parent = parent;

			// Update the name based upon the collection position if different
			if( m_Name == null || 
				!IsUniqueName( m_Name ) )
			{
				m_Name = name;
			}
		} // End of Attach

		//----------------- internal properties
		internal ChartPanel ParentChart
		{
			get
			{
				return m_parent;
			}
		} // End of ParentChart

		/// <summary>
		/// Only group indices 0 and 1 map to a chart group; any other value gives no group.
		/// </summary>
		internal ChartGroup Group
		{
			get
			{
				if( m_parent != null && m_groupIndex >= 0 && m_groupIndex <= 1 )
				{
					return m_parent.ChartControl.ChartGroups[m_groupIndex];
				}
				return null;
			}
		} // End of Group


		/// <summary>
		/// Notify of changes in the AlarmZone
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void NotifyChanges()
		{
			if( m_parent != null )
			{
				m_parent.NotifyChanges();
			}
		} // End of NotifyChanges



		/// <summary>
		/// Gets the AlarmZone's background/foreground brush based upon the 
		/// specified PatternStyle and the AlarmZone's BackColor and ForeColor
		/// </summary>
		/// <returns></returns>
		internal Brush CreateFillBrush()
		{
			// Hidden zones get no brush, so callers must handle null; the caller owns and disposes
			// any brush returned.
			Brush brush = null;
			if( m_visible )
			{
				if( m_pattern )
				{
					brush = new HatchBrush( hatchStyle, ForeColor, BackColor );
				}
				else
				{
					brush = new SolidBrush( BackColor );
				}
			}
			return brush;
		} // End of CreateFillBrush

		/// <summary>
		/// Gets the Pen to be used for stroking the AlarmZone boundary.
		/// </summary>
		/// <returns></returns>
		internal Pen CreateBorderPen()
		{
			// Returns null for a hidden zone; the caller disposes any pen returned.
			Pen pen = null;
			if( m_visible )
			{
				pen = new Pen( ForeColor );
			}
			return pen;
		} // End of CreateBorderPen

        internal AxisRangePair Extents
        {
            get
            {
                return m_fexts;                
            }
        }
		#region AlarmZone Public Interface
        /// <summary>
		/// gets or sets the name of the AlarmZone.  The name can be used for indexing or simple identification.
		/// </summary>
        [LocalizedDescription( "Gets or sets the name of the AlarmZone.  The name can be used for indexing or simple identification" ),
		RefreshProperties( RefreshProperties.Repaint )]
		public string Name
		{
			get
			{
				return m_Name;
			}
			// Setting the same name again is a no-op, so a zone does not clash with itself in the
			// uniqueness check.
			set
			{
				// empty or unique
				if( !String.Equals( m_Name, value ) )
				{
					if( !IsUniqueName( value ) )
						throw new ArgumentException( Localizer.GetString( "Alarm zones must have unique names." ) );

					m_Name = value;
				}
			}
		}

		/// <summary>
		/// True when no parent collection exists. A null name matches another zone that has a null
		/// name.
		/// </summary>
		bool IsUniqueName( string name )
		{
			if( ParentChart != null && 
				ParentChart.AlarmZones != null )
			{
				foreach( object obj in ParentChart.AlarmZones )
				{
					AlarmZone azone = obj as AlarmZone;
					if( string.Equals( azone.Name, name ) )
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// An empty color inherits the parent panel's back color; the fallback applies only when
		/// the zone has no parent.
		/// </summary>
		Color ResolveColor( Color color, Color fallback )
		{
			if( color.IsEmpty )
			{
				if( m_parent == null )
				{
					color = fallback;
				}
				else
				{
					color = m_parent.StyleReference.BackColor;
				}
			}
			return color;
		}

		Color ResolveForeColor( Color color, Color fallback )
		{
			if( color.IsEmpty )
			{
				if( ParentChart == null )
				{
					color = fallback;
				}
				else
				{
					color = ParentChart.StyleReference.ForeColor;
				}
			}
			return color;
		}

        /// <summary>
        /// Returns null when there are fewer than three vertices or too few usable ones; vertices
        /// whose X or Y is a hole are dropped.
        /// </summary>
        internal DataPoint[] GetValidVertices( ChartData data )
        {
            DataPoint[] pts = null;
            int skippedPoints = 0;

            DataPoint[] pd = this.m_PolygonData.GetCoords();
            if( pd == null )
            {
                return null;
            }

            int cnt = pd == null ? 0 : pd.Length;
			if (cnt < 3)
				return null;

            for (int i = 0; i < pd.Length; i++)
            {
                if (data.IsHole(pd[i].X) || data.IsHole(pd[i].Y))
                    skippedPoints++;
            }
            // At least three valid vertices must remain; e.g. 5 points with 3 holes leaves 2, so
            // there is no polygon.
            if (skippedPoints >= pd.Length - 2)
                return null;

            if (skippedPoints > 0)
            {
                int pi = 0;
                pts = new DataPoint[pd.Length - skippedPoints];

                for (int i = 0; i < pd.Length; i++)
                {
                    if (!data.IsHole(pd[i].X) && !data.IsHole(pd[i].Y))
                    {
                        pts[pi++] = pd[i];
                    }
                }
                pd = pts;
                pts = null;
            }
            return pd;
        }
		/// <summary>
		/// gets or sets the background color of the AlarmZone.
		/// </summary>
        [LocalizedDescription( "Gets or sets the background color of the AlarmZone.  Inherits from PlotArea" ),
		RefreshProperties( RefreshProperties.Repaint ),
		XmlAttribute]
		public Color BackColor
		{
			get
			{
				return ResolveColor( background, Color.LightGray );
			}
			set 
			{
				background = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// gets or sets the foreground color of the AlarmZone.
		/// </summary>
        [LocalizedDescription( "Gets or sets the foreground color of the AlarmZone.  Inherits from PlotArea" ),
		RefreshProperties( RefreshProperties.Repaint ),
		XmlAttribute]
		public Color ForeColor
		{
			get
			{
				return ResolveForeColor( foreground, Color.Black );
			}
			set 
			{
				foreground = value;
				NotifyChanges();
			}
		} 

		/// <summary>
		/// gets or sets whether the specified PatternStyle should be used to 
		/// brush the background of the AlarmZone.
		/// </summary>
        [LocalizedDescription( "Gets or sets whether the specified PatternStyle should be used to brush the background of the AlarmZone" ),
		RefreshProperties( RefreshProperties.Repaint ),
		System.ComponentModel.DefaultValue( false ),
		XmlAttribute]
		public bool PatternVisible
		{
			get
			{
				return m_pattern;
			}
			set 
			{
				m_pattern = value;
				NotifyChanges();
			}
		}
		
		/// <summary>
		/// gets or sets the pattern or hatch style to be used if PatternVisible is true.  The 
		/// PatternStyle is penned in the AlarmZone ForeColor.
		/// </summary>
        [LocalizedDescription( "Gets or sets the pattern style to be used if PatternVisible is true.  The PatternStyle is penned in the AlarmZone ForeColor" ),
		RefreshProperties( RefreshProperties.Repaint ),
		System.ComponentModel.DefaultValue( HatchStyle.BackwardDiagonal ),
		XmlAttribute,
		Editor( typeof( HatchStyleEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public HatchStyle PatternStyle
		{
			get
			{
				return hatchStyle;
			}
			set
			{
				hatchStyle = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// gets or sets the visibility of the AlarmZone.
		/// </summary>
        [LocalizedDescription( "Gets or sets the visibility of the AlarmZone" ),
		RefreshProperties( RefreshProperties.Repaint ),
		System.ComponentModel.DefaultValue( false ),
		XmlAttribute]
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set 
			{
				m_visible = value;
				NotifyChanges();
			}
		}
        
		/// <summary>
		/// Gets or sets the near extent of the AlarmZone in X axis
		/// data coordinates.
		/// </summary>
        [LocalizedDescription( "Gets or sets the near extent of the AlarmZone in X axis data coordinates." ),
		RefreshProperties( RefreshProperties.Repaint ),
		XmlAttribute]
		public double NearExtent
		{
			get
			{
				return m_fexts.Left;
			}
			set 
			{
				m_fexts.Left = value;
				NotifyChanges();
			}
		}
        
		/// <summary>
		/// Gets or sets the far extent of the AlarmZone in X axis
		/// data coordinates.
		/// </summary>
        [LocalizedDescription( "Gets or sets the far extent of the AlarmZone in X axis data coordinates." ),
		RefreshProperties( RefreshProperties.Repaint ),
		XmlAttribute]
		public double FarExtent
		{
			get
			{
				return m_fexts.Right;
			}
			set 
			{
				m_fexts.Right = value;
				NotifyChanges();
			}
		}
        
		/// <summary>
		/// Gets or sets the lower extent of the AlarmZone in Y axis
		/// data coordinates.
		/// </summary>
        [LocalizedDescription( "Gets or sets the lower extent of the AlarmZone in Y axis data coordinates." ),
		RefreshProperties( RefreshProperties.Repaint ),
		XmlAttribute]
		public double LowerExtent
		{
			get
			{
				return m_fexts.Top;
			}
			set 
			{
				m_fexts.Top = value;
				NotifyChanges();
			}
		}
        
		/// <summary>
		/// Gets or sets the upper extent of the AlarmZone in Y axis
		/// data coordinates.
		/// </summary>
        [LocalizedDescription( "Gets or sets the upper extent of the AlarmZone in Y axis data coordinates." ),
		RefreshProperties( RefreshProperties.Repaint ),
		XmlAttribute]
		public double UpperExtent
		{
			get
			{
				return m_fexts.Bottom;
			}
			set 
			{
				m_fexts.Bottom = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the shape of the AlarmZone.
		/// </summary>
        [LocalizedDescription( "Gets or sets the shape of the AlarmZone." ),
		RefreshProperties( RefreshProperties.All ),
		System.ComponentModel.DefaultValue( AlarmZoneShapeEnum.Rectangle ),
		XmlAttribute]
		public AlarmZoneShapeEnum Shape
		{
			get
			{
				return m_shape;
			}
			set 
			{
				m_shape = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the index of the data group of the AlarmZone.
		/// </summary>
        [LocalizedDescription( "Gets or sets the index of the data group of the AlarmZone." ),
		RefreshProperties( RefreshProperties.All ),
		System.ComponentModel.DefaultValue( 0 ),
		XmlAttribute]
		public int GroupIndex
		{
			get
			{
				return m_groupIndex;
			}
			set
			{
				m_groupIndex = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the AlarmZone minimum pixel width.
		/// </summary>
        [LocalizedDescription( "Gets or sets the AlarmZone minimum pixel width." ),
		RefreshProperties( RefreshProperties.Repaint ),
		System.ComponentModel.DefaultValue( 0 ),
		XmlAttribute]
		public int MinWidth
		{
			get
			{
				return m_minWidth;
			}
			set
			{
				if( value != MinWidth ) 
				{
					// Values outside 0..1000 are ignored, but a change notification is still
					// raised.
					if( value >= 0 & value <= 1000 )
					{
						m_minWidth = value;
					}
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the AlarmZone minimum pixel height.
		/// </summary>
        [LocalizedDescription( "Gets or sets the AlarmZone minimum pixel height." ),
		RefreshProperties( RefreshProperties.Repaint ),
		System.ComponentModel.DefaultValue( 0 ),
		XmlAttribute]
		public int MinHeight
		{
			get
			{
				return m_minHeight;
			}
			set
			{
				if( value != m_minHeight ) 
				{
					// Same range rule as MinWidth: out-of-range values are ignored but still
					// notify.
					if( value >= 0 & value <= 1000 )
					{
						m_minHeight = value;
					}
					NotifyChanges();
				}
			}
		}
		
		/// <summary>
		/// Gets the current polygon coordinate data of the AlarmZone.
		/// </summary>
        [LocalizedDescription( "Gets PolygonData object." ),
		RefreshProperties( RefreshProperties.Repaint ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public PolygonData PolygonData
		{
			get
			{
                return m_PolygonData;
			}
		}

		#endregion AlarmZone Public Interface 

		/// <summary>
		/// Holds the geometry from the last layout: PointF[] for polygons, and AxisRangePair or
		/// RectangleF for other shapes.
		/// </summary>
		internal void SetGeometry( object obj )
		{
            m_renderObject = obj;
		}

		/// <summary>
		/// Hit test in the pixel coordinates of the last rendered geometry; the result is false
		/// before any geometry is set.
		/// </summary>
		public bool IsInsideZone( int XCoord, int YCoord )
		{
			// Not visible.
			if( !m_visible )
			{
				return false;
			}
			// No associated ChartGroup.
			if( m_groupIndex < 0 || m_groupIndex > 1 )
			{
				return false;
			}
			if( m_shape == AlarmZoneShapeEnum.Polygon )
			{
				PointF[] points = m_renderObject as PointF[];
                // Fewer than three points cannot enclose an area, so there is no hit.
                if (points != null && points.Length > 2)
                {
                    return ChartMath.IsPointInPolygon(points.Length, points, (float)XCoord, (float)YCoord);
                }
			}
			else
			{				
				RectangleF bounds = RectangleF.Empty;
				
				if( m_renderObject is AxisRangePair )
				{
					bounds = ((AxisRangePair)m_renderObject).ToRectangleF();
				}
				else if( m_renderObject is RectangleF )
				{
					bounds = (RectangleF)m_renderObject;
				}

				// The bounding box is checked first; the ellipse test then refines the hit inside
				// it.
				if( !bounds.IsEmpty &&
					bounds.Contains( XCoord, YCoord ) )
				{
					if( m_shape == AlarmZoneShapeEnum.Rectangle )
					{
						return true;
					}
					else if( m_shape == AlarmZoneShapeEnum.Ellipse )
					{
						double x = XCoord;
						double y = YCoord;
                		
						double a = bounds.Width * 0.5;
						double b = bounds.Height * 0.5;
						double xc = bounds.X + a;
						double yc = bounds.Y + b;
                		
						// Normalised ellipse equation; e.g. in a 100x50 box a point 40 px right of
						// centre gives 0.8, squared 0.64, which is inside.
						double xx = (x - xc) / a;
						y =(y - yc) / b;
                		
						return (xx * xx + y * y <= 1.0);
					}
				}
			}
			return false;
		}
        /// <summary>
        /// The designer hides PolygonData unless the shape is a polygon.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string[] GetHiddenProperties()
        {
            string[] arr = null;
            if (m_shape != AlarmZoneShapeEnum.Polygon)
            {
                arr = new string[] { "PolygonData" };
            }
            return arr;
        }
    } // End of AlarmZone
    /// <summary>
    /// The PolygonData class is used to manage extents coordinate values.
    /// Not intended for general use.
    /// </summary>
    [TypeConverter(typeof(C1.Win.C1ChartBase.HiddenPropsTypeConverter))]
    public class PolygonData : ChartCoordHolder
    {
        private AlarmZone m_parentObj;
        internal PolygonSourceEnum Source;
        internal int SeriesIndex2 = -1;

        /// <summary>
        /// Parameterless construction is kept private so every instance outside this class is tied
        /// to an owning zone.
        /// </summary>
        private PolygonData()
        { }

        internal PolygonData( AlarmZone parentObj )
        {
            m_parentObj = parentObj;
        }

        /// <summary>
		/// Gets the current polygon data.
		/// </summary>
		[
			LocalizedDescription("Gets the current polygon data."),
			TypeConverter( typeof( TypeConverter ) ),
            System.ComponentModel.Browsable( true ),
            EditorBrowsable(EditorBrowsableState.Never),
			Editor(typeof(C1.Win.C1Chart.DataEditor.ChartCoordTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public PolygonData PolygonCoords
		{
			get
			{
                return this;
			}
		}

        /// <summary>
        /// Gets or sets the source of the polygon coordinates.
        /// </summary>
        [
            LocalizedDescription("Gets or sets the source of the polygon coordinates."),
		    System.ComponentModel.DefaultValue( PolygonSourceEnum.Arrays ),
            System.ComponentModel.RefreshProperties( RefreshProperties.All )
        ]
        public PolygonSourceEnum PolygonSource
        {
            get
            {
                return Source;
            }
            set
            {
                Source = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the series index of the data series polygon source.
        /// </summary>
        [
            LocalizedDescription("Gets or sets the series index of the data series polygon source."),
		    RefreshProperties( RefreshProperties.Repaint ),
		    System.ComponentModel.DefaultValue( -1 )
        ]
        public int SeriesIndex
        {
            get
            {
                return SeriesIndex2;
            }
            set
            {
                SeriesIndex2 = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// The label shown for the coordinates is the owning zone's name when there is one.
        /// </summary>
        public override string Label
        {
            get
            {
                if( m_parentObj != null )
                {
                    return m_parentObj.Name;
                }
                return base.Label;
            }
        }

        public override ChartGroup ChartGroup
        {
            get
            {
                if( m_parentObj != null )
                {
                    return m_parentObj.Group;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Notify of changes in the PolygonData.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void NotifyChanges()
        {
            if( m_parentObj != null )
            {
                m_parentObj.NotifyChanges();
            }
        } // End of NotifyChanges

        /// <summary>
        /// Returns null when the source is a series that is out of range or has no group, or when
        /// the source is unknown.
        /// </summary>
        internal DataPoint[] GetCoords()
        {
            if( Source == PolygonSourceEnum.Arrays )
            {
                return PointData.GetCoords();
            }
            else if( Source == PolygonSourceEnum.DataSeries )
            {
                if( SeriesIndex2 >= 0 )
                {
                    ChartGroup group = this.ChartGroup;
                    if( group != null )
                    {
                        ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
                        // A series index past the end of the group's series list yields no
                        // coordinates instead of throwing.
                        if( seriesList != null && SeriesIndex2 < seriesList.Count )
                        {
                            return seriesList[SeriesIndex2].PointData.GetPoints();
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Hides the editors that belong to the polygon source not in use.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string[] GetHiddenProperties()
        {
            string[] arr = null;
            if( Source == PolygonSourceEnum.Arrays )
            {
                arr = new string[] { "SeriesIndex" };
            }
            else if( Source == PolygonSourceEnum.DataSeries )
            {
                arr = new string[] { "X", "Y", "PointData", "PolygonCoords", "Length" };
            }
            return arr;
        }
    } // End of PolygonData
}
