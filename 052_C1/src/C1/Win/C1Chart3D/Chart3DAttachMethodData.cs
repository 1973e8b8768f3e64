/*
 * Stores where a chart label is anchored and manages the labels of a 3D chart.
 * Chart3DAttachMethodData holds the coordinates or indices for one label; each of its setters
 * notifies the owning Chart3DLabel, which marks the chart dirty. Chart3DLabel.Draw takes one of
 * two paths. A label attached to data with a View3D plane is drawn as a plane in 3D space.
 * Otherwise AutoPosition resolves an anchor point for the AttachMethod, sizes the label and shifts
 * it by compass and offset before the base class draws it. Chart3DLabelsCollection gives each
 * added label its chart, a style and a unique name, and disposes labels it removes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using Design = System.Drawing.Design;
using System.Collections;

using C1.Win.C1Chart3DBase;
using C1.Util.Styles;


namespace C1.Win.C1Chart3D
{	
#region Chart3DAttachMethodData
/// <summary>
/// The Chart3DAttachMethodData class holds the data necessary for a Chart3DLabel to determine how it is positioned
/// when it is attached to a chart surface though data coordinates or to a 3D view.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
public class Chart3DAttachMethodData
{
    /// <summary>
    /// The label to notify when a value changes. It is set by the constructor or by Attach, and
    /// only a Chart3DLabel owner is actually notified.
    /// </summary>
    private iChartRect _owner;
    /// <summary>
    /// All five fields start at -1, matching the DefaultValue attributes on their properties, so
    /// unchanged values are left out of serialization.
    /// </summary>
    private float x = -1;
    private float y = -1;
    private float z = -1;
    private int seriesIndex = -1;
    private int pointIndex = -1;

    /// <summary>
    /// The owner stays null, so changes go nowhere until Attach is called; the label's Chart and
    /// AttachMethodData setters both do this.
    /// </summary>
    internal Chart3DAttachMethodData()
    {

    }

    internal Chart3DAttachMethodData(iChartRect owner)
    {
        _owner = owner;
    }

    /// <summary>
    /// Does nothing when there is no owner or the owner is not a Chart3DLabel.
    /// </summary>
    internal void NotifyOwnerChanged()
    {
        if (_owner != null)
        {
            Chart3DLabel lbl = _owner as Chart3DLabel;
            if (lbl != null)
                lbl.NotifyChanges();
        }
    }

    /// <summary>
    /// Replaces the owner without raising a change notification.
    /// </summary>
    internal void Attach(iChartRect owner)
    {
        _owner = owner;
    }

    /// <summary>
    /// Gets or sets the X coordinate (data or client) when the label AttachMethod property specifies Coordinate or DataCoordinate attachment.
    /// </summary>
    [LocalizedDescription("Gets or sets the X coordinate (data or client) when the label AttachMethod property specifies Coordinate or DataCoordinate attachment."),
    RefreshProperties(RefreshProperties.Repaint),
    XmlAttribute, DefaultValue(-1.0f)]
    public float X
    {
        get { return x; }
        // No range check and no equality check: every assignment notifies the owner, even when the
        // value is unchanged.
        set
        {
            x = value;
            NotifyOwnerChanged();
        }
    }

    /// <summary>
    /// Gets or sets the Y coordinate (data or client) when the label AttachMethod property specifies Coordinate or DataCoordinate attachment.
    /// </summary>
    [LocalizedDescription("Gets or sets the Y coordinate (data or client) when the label AttachMethod property specifies Coordinate or DataCoordinate attachment."),
    RefreshProperties(RefreshProperties.Repaint),
    XmlAttribute, DefaultValue(-1.0f)]
    public float Y
    {
        get { return y; }
        set
        {
            y = value;
            NotifyOwnerChanged();
        }
    }

    /// <summary>
    /// Gets or sets the Z data coordinate when the label AttachMethod property specifies DataCoordinate attachment.
    /// </summary>
    [LocalizedDescription("Gets or sets the Z data coordinate when the label AttachMethod property specifies DataCoordinate attachment."),
    RefreshProperties(RefreshProperties.Repaint),
    XmlAttribute, DefaultValue(-1.0f)]
    public float Z
    {
        get { return z; }
        set
        {
            z = value;
            NotifyOwnerChanged();
        }
    }

    /// <summary>
    /// Gets or sets the series index of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout specified is point layout.
    /// </summary>
    [LocalizedDescription("Gets or sets the series index of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout specified is point layout."),
    RefreshProperties(RefreshProperties.Repaint),
    XmlAttribute, DefaultValue(-1)]
    public int SeriesIndex
    {
        get { return seriesIndex; }
        set
        {
            seriesIndex = value;
            NotifyOwnerChanged();
        }
    }

    /// <summary>
    /// Gets or sets the point index of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout specified is point layout.
    /// </summary>
    [LocalizedDescription("Gets or sets the point index of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout specified is point layout."),
    RefreshProperties(RefreshProperties.Repaint),
    XmlAttribute, DefaultValue(-1)]
    public int PointIndex
    {
        get { return pointIndex; }
        set
        {
            pointIndex = value;
            NotifyOwnerChanged();
        }
    }


    /// <summary>
    /// Column shares the seriesIndex field with SeriesIndex. Setting Column to 3 makes SeriesIndex
    /// read 3. Because Column is hidden from designer serialization, only SeriesIndex is persisted.
    /// </summary>
    [LocalizedDescription("Gets or sets the Column of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout is regular or irregular grid."),
    RefreshProperties(RefreshProperties.Repaint),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public int Column
    {
        get { return seriesIndex; }
        set
        {
            seriesIndex = value;
            NotifyOwnerChanged();
        }
    }

    /// <summary>
    /// Row is an alias of PointIndex over the same pointIndex field, and is not serialized
    /// separately for the same reason.
    /// </summary>
    [LocalizedDescription("Gets or sets the Row of the data point to attach a label when the label AttachMethod property specifies DataIndex attachment and data layout is regular or irregular grid."),
    RefreshProperties(RefreshProperties.Repaint),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public int Row
    {
        get { return pointIndex; }
        set
        {
            pointIndex = value;
            NotifyOwnerChanged();
        }
    }
   
}
#endregion Chart3DAttachMethodData

#region Chart3DLabel
    /// <summary>
    /// The Chart3DLabel class represents a C1Chart3D label.
    /// </summary>
    /// <remarks>
    /// The Chart3DLabel class is used to represent a C1Chart3D label. The
    /// <see cref="Chart3DLabelsCollection"/> class is used to maintain a collection of
    /// chart 3D labels. 
    /// </remarks>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Chart3DLabel : baseChartRect, IDisposable
    {
        /// <summary>
        /// Besides storing the chart, the setter re-attaches the attach data to this label, so
        /// later coordinate edits reach NotifyChanges.
        /// </summary>
        internal C1Chart3D Chart { get { return (C1Chart3D)m_owner; } set { m_owner = value; _attachMD.Attach(this); } }

        /// <summary>
        /// Created without an owner; it becomes linked to this label when Chart or AttachMethodData
        /// is set.
        /// </summary>
        private Chart3DAttachMethodData _attachMD = new Chart3DAttachMethodData();
        private AttachMethodEnum _attachMethod;
        private bool _connected;
        private int _offset;
        /// <summary>
        /// [0] is the anchor point and [1] is the end point that auto_set_location moves by the
        /// offset. Both are reset on every AutoPosition call.
        /// </summary>
        private Point[] connectionLine = new Point[]{Point.Empty,Point.Empty};
        /// <summary>
        /// AutoPosition clears this when no anchor can be resolved, and Draw then skips the label.
        /// </summary>
        private bool _drawable = true;
        private LabelCompassEnum _compass = LabelCompassEnum.East;
        private LabelView3DEnum _view3D;
        /// <summary>
        /// Null means no explicit name, so Name falls back to the text or to ToString.
        /// </summary>
        internal string customName;
        /// <summary>
        /// Write-once: the StyleName setter accepts a value only while this is empty and no chart
        /// style is attached.
        /// </summary>
        private string _styleName = string.Empty;
        private Style _style = null;
        /// <summary>
        /// Device-space outline of the last 3D background drawn by DrawLabel3D; GetPolygon reads
        /// it.
        /// </summary>
        private PointF[] _polygon = null;

        /// <summary>
        /// Constructs a new <see cref="Chart3DLabel"/> object.
        /// </summary>
        public Chart3DLabel()
        {
            HitIndex = 6;
            
        }

        /// <summary>
        /// AttachMethod is set through its property and so calls NotifyChanges; the remaining
        /// fields are written directly without notification. attachData must not be null, because
        /// the Chart setter calls Attach on it.
        /// </summary>
        internal Chart3DLabel(string text, bool visible, bool connected, int offset, LabelCompassEnum compass, LabelView3DEnum view3d, AttachMethodEnum  attachMethod, Chart3DAttachMethodData attachData)
        {
            this.AttachMethod = attachMethod;
            this._attachMD = attachData;
            this.m_text = text;
            this.m_visible = visible;
            this._connected = connected;
            this._offset = offset;
            this._compass = compass;
            this._view3D = view3d;
            HitIndex = 6;
            
        }

        #region public
        /// <summary>
        /// Frees all resources.
        /// </summary>
        public void Dispose()
        {
            // Nulling the style after detaching makes a second Dispose call a no-op.
            if (m_ChartStyle != null)
            {
                m_ChartStyle.Detach();
                m_ChartStyle = null;
            }
        }

        /// <summary>
        /// Gets or sets the attachment data for the label
        /// </summary>
        [LocalizedDescription("Gets or sets the attachment data for the label"),
        RefreshProperties(RefreshProperties.Repaint)
        ]
        public Chart3DAttachMethodData AttachMethodData
        {
            get { return _attachMD; }
            set
            {
                // The value must not be null, since Attach is called on it right away.
                _attachMD = value;
                _attachMD.Attach(this);
                NotifyChanges();
            }
        }


        /// <summary>
        /// Gets or sets the label attachment method
        /// </summary>
        [LocalizedDescription("Gets or sets the label attachment method")]
        [RefreshProperties(RefreshProperties.All)]
        [XmlAttribute]
        [DefaultValue(AttachMethodEnum.Coordinate)]
        public AttachMethodEnum AttachMethod
        {
            get { return _attachMethod; }
            set
            {
                // Selects which branch AutoPosition and DrawLabel3D take.
                _attachMethod = value;

                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the label name
        /// </summary>
        [LocalizedDescription("Gets or sets the label name")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XmlAttribute]
        public string Name
        {
            get
            {
                // An explicit name wins, then the text, then ToString. For example, with no custom
                // name and text "Peak", Name is "Peak"; with empty text it is "Chart3DLabel". A
                // custom name of "" is not null, so Name returns "" even though ToString ignores
                // it.
                if (customName == null)
                {
                    if (m_text == null || m_text.Equals(string.Empty))
                        return this.ToString();
                    else
                        return m_text;
                }
                else
                    return customName;
            }
            set
            {
                // Unlike most setters here, this does not call NotifyChanges.
                customName = value;
            }
        }

        /// <exclude/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeName()
        {
            // Only an explicit non-empty name is persisted; names derived from text are not.
            return customName != null && customName != string.Empty;
        }

        /// <summary>
        /// Gets or sets whether a connecting line is drawn to an associated data point
        /// </summary>
        [LocalizedDescription("Gets or sets whether a connecting line is drawn to an associated data point")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XmlAttribute]
        [DefaultValue(false)]
        public bool Connected
        {
            get { return _connected; }
            set
            {
                _connected = value;

                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the offset distance from an associated data point
        /// </summary>
        [LocalizedDescription("Gets or sets the offset distance from an associated data point"),
        RefreshProperties(RefreshProperties.Repaint),
        XmlAttribute,
        DefaultValue(0)]
        public int Offset
        {
            get { return _offset; }
            set
            {
                _offset = value;

                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the position of the label relative it's specified location
        /// </summary>
        [LocalizedDescription("Gets or sets the position of the label relative it's specified location"),
        RefreshProperties(RefreshProperties.Repaint),
        XmlAttribute,
        DefaultValue(LabelCompassEnum.East)]
        public LabelCompassEnum LabelCompass
        {
            get { return _compass; }
            set
            {
                _compass = value;

                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the 3D-view plane of the label
        /// </summary>
        [LocalizedDescription("Gets or sets the 3D-view plane of the label"),
        RefreshProperties(RefreshProperties.Repaint),
        XmlAttribute,
        DefaultValue(LabelView3DEnum.None)]
        public LabelView3DEnum View3D
        {
            get { return _view3D; }
            set
            {
                _view3D = value;
                
                NotifyChanges();
            }
        }

        /// <summary>
        /// the label style name because it is easy for serialization
        /// </summary>        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute]
        public string StyleName
        {
            get { return _styleName; }
            set
            {
                // Later assignments are silently ignored once a name is stored or a chart style is
                // attached.
                if (m_ChartStyle == null && _styleName.Equals(string.Empty))
                {
                    _styleName = value;
                }
            }
        }        
        
        /// <exclude/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void NotifyChanges()
        {
            // Marks the owning chart dirty before the base notification runs; a label not yet on a
            // chart skips this.
            if (Chart != null)
                Chart.IsDirty = true;
            base.NotifyChanges();
        }
        #endregion

        #region internal

        /// <summary>
        /// Turns the anchor in m_location into the label's top-left corner so that the label sits
        /// on the LabelCompass side of the anchor, then pushes it _offset pixels along that
        /// direction. For example, East with size 40x20, anchor (100,50) and offset 10 first gives
        /// (100,40) and then (110,40); connectionLine[1] moves by (10,0).
        /// </summary>
        private void auto_set_location()
        {
            PointF pf = PointF.Empty;

            switch (_compass)
            {
                case LabelCompassEnum.North:
                    pf.X = 0f;
                    pf.Y = -1f;
                    m_location.X -= m_size.Width / 2;
                    m_location.Y -= m_size.Height;
                    break;
                case LabelCompassEnum.NorthEast:
                    // 0.7071068 is about 1/√2, so a diagonal shift covers roughly the offset
                    // distance.
                    pf.X = 0.7071068f;
                    pf.Y = -0.7071068f;
                    m_location.Y -= m_size.Height;
                    break;
                case LabelCompassEnum.East:
                    pf.X = 1f;
                    pf.Y = 0f;
                    m_location.Y -= m_size.Height / 2;
                    break;
                case LabelCompassEnum.SouthEast:
                    pf.X = 0.7071068f;
                    pf.Y = 0.7071068f;
                    break;
                case LabelCompassEnum.South:
                    pf.X = 0f;
                    pf.Y = 1f;
                    m_location.X -= m_size.Width / 2;
                    break;
                case LabelCompassEnum.SouthWest:
                    pf.X = -0.7071068f;
                    pf.Y = 0.7071068f;
                    m_location.X -= m_size.Width;
                    break;
                case LabelCompassEnum.West:
                    // West shifts X by -0.7071068 × offset, so offset 10 moves 7 pixels left,
                    // where East moves 10 pixels right.
                    pf.X = -0.7071068f;
                    pf.Y = 0f;
                    m_location.Y -= m_size.Height / 2;
                    m_location.X -= m_size.Width;
                    break;
                case LabelCompassEnum.NorthWest:
                    pf.X = -0.7071068f;
                    pf.Y = -0.7071068f;
                    m_location.X -= m_size.Width;
                    m_location.Y -= m_size.Height;
                    break;
                // Any other compass value is placed like North.
                default:
                    pf.X = 0f;
                    pf.Y = -1f;
                    m_location.X -= m_size.Width / 2;
                    m_location.Y -= m_size.Height;
                    break;
            }

            // The cast truncates toward zero: 10 × 0.7071068 = 7.07 gives 7, and -7.07 gives -7.
            // The same shift is applied to the line end, so the line runs from the anchor to the
            // shifted point, not to the label corner.
            int x = (int)(pf.X * this._offset);
            m_location.X += x;
            connectionLine[1].X += x;
            x = (int)(pf.Y * this._offset);
            m_location.Y += x;
            connectionLine[1].Y += x;
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override void AutoPosition(Graphics g, Rectangle r)
        {

            // Resetting here keeps a line from an earlier layout from being reused when this pass
            // sets none.
            this.connectionLine[0] = Point.Empty;
            this.connectionLine[1] = Point.Empty;

            this._drawable = true;
            int x = 0;
            int y = 0;
            switch (this._attachMethod)
            {
                case AttachMethodEnum.Coordinate:
                    // X and Y are offsets within the rectangle r, rounded to whole pixels. With X
                    // 10.6 and r.X 5 the result is 16.
                    m_location = System.Drawing.Point.Round(new PointF(this.AttachMethodData.X + r.X, AttachMethodData.Y + r.Y));
                    // The line endpoints are seeded only when there is an offset; otherwise both
                    // stay Empty.
                    if (_offset != 0)
                    {
                        this.connectionLine[0] = this.m_location;
                        this.connectionLine[1] = this.m_location;
                    }
                    break;
                case AttachMethodEnum.DataCoordinate:
                    Point pt = Point.Empty;
                    // A point outside the chart area is not drawable, yet sizing and the compass
                    // shift below still run on the previous m_location.
                    if (!Chart.ChartArea.IsCoordinateInside(AttachMethodData.X, AttachMethodData.Y, AttachMethodData.Z))
                    {
                        _drawable = false;
                    }
                    else
                    {
                        // Only the first chart group converts the data point; if the conversion
                        // fails, pt stays Empty.
                        if (Chart.ChartGroups[0].ChartData.DataCoordToCoord(AttachMethodData.X, AttachMethodData.Y, AttachMethodData.Z, ref x, ref y))
                            pt = new Point(x, y);

                        // (0,0) doubles as the failure marker, so a point that maps exactly to the
                        // origin is also treated as unplaceable.
                        if (pt.Equals(Point.Empty))
                        {
                            m_location = Point.Empty;
                            _drawable = false;
                        }
                        else
                        {
                            m_location = pt;
                        }

                        if (_offset != 0)
                        {
                            this.connectionLine[0] = this.m_location;
                            this.connectionLine[1] = this.m_location;
                        }
                    }
                    break;
                case AttachMethodEnum.DataIndex:
                    Point point = Point.Empty;
                    // Any exception from the index lookup is swallowed and treated like a failed
                    // lookup.
                    try
                    {
                        if (Chart.ChartGroups[0].ChartData.DataIndexToCoord(this.AttachMethodData.SeriesIndex, this.AttachMethodData.PointIndex, ref x, ref y))
                            point = new Point(x, y);
                    }
                    catch (Exception)
                    {
                    }

                    if (point.Equals(Point.Empty))
                    {
                        m_location = Point.Empty;
                        _drawable = false;
                        // Unlike the DataCoordinate failure, this returns before sizing and the
                        // compass shift, so m_size keeps its earlier value.
                        return;
                    }
                    else
                        m_location = point;


                    if (_offset != 0)
                    {
                        this.connectionLine[0] = this.m_location;
                        this.connectionLine[1] = this.m_location;
                    }
                    break;
                default:
                    // Any other attach method uses the stored default location unchanged.
                    m_location = m_locationDefault;
                    break;

            }

            // A width or height of -1 in SizeDefault requests a size measured from the content.
            m_size = m_sizeDefault;
            if (m_size.Height == -1 || m_size.Width == -1)
                m_size = GetContentSize(g, m_size);

            // Must come after sizing, because the compass shift uses m_size.
            this.auto_set_location();


        }


        /// <summary>
        /// Picks a data point: the raw coordinates for DataCoordinate, the first group's data set
        /// point for DataIndex, or (0,0,0) otherwise. It places the label at that X and Y at the
        /// top of the Z axis, orients it by View3D, and draws the background with the screen matrix
        /// applied. It then optionally draws a vertical connector down to the point.
        /// </summary>
        private void DrawLabel3D(Graphics g)
        {
            float x, y, z;
            x = y = z = 0f;
            switch (this.AttachMethod)
            {
                case AttachMethodEnum.DataCoordinate :
                    x = AttachMethodData.X;
                    y = AttachMethodData.Y;
                    z = AttachMethodData.Z;
                    break;
                case AttachMethodEnum.DataIndex :
                    DepthPoint dataPoint = Chart.ChartGroups[0].ChartData.Set.GetPoint(AttachMethodData.SeriesIndex, AttachMethodData.PointIndex);
                    // A missing point draws nothing and leaves _polygon from the previous draw.
                    if (dataPoint == null)
                        return;

                    x = (float)dataPoint.X;
                    y = (float)dataPoint.Y;
                    z = (float)dataPoint.Z;
                    break;
            }
        
                
            // Z is set to AxisZ.Max, not to the point's z, so the label floats at the top of the Z
            // range; z is used only by the connector.
            Vector4 point = new Vector4((double)x,(double)y,Chart.ChartArea.AxisZ.Max);
            point.Transform(Chart.ChartArea.View.cubeTransform);

            Matrix4 m = new Matrix4();
            m.Multiply(Chart.ChartArea.View.viewTransform);
            
            m.Translate(point.X,point.Y,1d);
            // XZ rotates the plane -90° about X, and YZ adds +90° about Y; any other value leaves
            // it unrotated.
            switch(View3D)
            {
                case LabelView3DEnum.XZ:m.RotateAxis(AxisTypeEnum.AxisX,(float)(-System.Math.PI/2));break;
                case LabelView3DEnum.YZ:m.RotateAxis(AxisTypeEnum.AxisX,(float)(-System.Math.PI/2));m.RotateAxis(AxisTypeEnum.AxisY,(float)(+System.Math.PI/2));break;
            }
            
            
            g.MultiplyTransform(Chart.ChartArea.View.screenMatrix);
            _polygon = Chart.ChartArea.View.DrawLabelBackground(g,this.Text,this.Style.ChartStyle,m,0f,0f,this.LabelCompass);
            // The background polygon comes back in world coordinates and is converted to device
            // pixels through the transform now on g, so GetPolygon returns screen positions.
            if (_polygon != null)
                g.TransformPoints(CoordinateSpace.Device , CoordinateSpace.World , _polygon );


            if (Connected)
            {
                // Both ends share X and Y, so the connector is a vertical segment from the data
                // point's z up to AxisZ.Max. A pen width of 0 draws a one-pixel line whatever the
                // transform.
                Vector4 point1 = new Vector4(x,y,z);
                Vector4 point2 = new Vector4((double)x,(double)y,Chart.ChartArea.AxisZ.Max);
                point1.Transform(Chart.ChartArea.View.projectionTransform);
                point2.Transform(Chart.ChartArea.View.projectionTransform);
                
                Pen connectionLinePen = new Pen(this.Style.ForeColor,0);
                g.DrawLine(connectionLinePen, (float)point1.X, (float)point1.Y, (float)point2.X, (float)point2.Y);
                connectionLinePen.Dispose();
            }
            
            // Clears every transform on g, including any the caller had set, not only the screen
            // matrix added above.
            g.ResetTransform();
            
        }
        
        
        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override void Draw(Graphics g, Rectangle r)
        {
            
            // The 3D path bypasses AutoPosition, so Location and Size are not updated for such
            // labels.
            if(this.AttachMethod != AttachMethodEnum.Coordinate && this.View3D != LabelView3DEnum.None )
            {
                DrawLabel3D(g);
                return;
            }
            
            // calc the size and location 
            this.AutoPosition(g, r);
            if (!this._drawable)
                return;
            base.Draw(g, r);


            // The connecting line is drawn only when Connected is set and the offset is nonzero,
            // the same case in which AutoPosition seeds the endpoints.
            if (this._connected && this._offset != 0
                && !this.connectionLine.Equals(Point.Empty))
            {

                Pen connectionLinePen = new Pen(this.Style.ForeColor);
                g.DrawLine(connectionLinePen, this.connectionLine[0], this.connectionLine[1]);
                connectionLinePen.Dispose();
            }
        }
        internal baseChartStyle BaseStyle { get { return Style2; } }
        #endregion

        #region visible ui interface
        /// <summary>
        /// Gets the Style object of the label.
        /// </summary>
        [
        LocalizedDescription("Gets the Style object of the label.")
        ]
        public Style Style
        {
            get
            {
                // Returns null until a chart style is attached. Once created, the same wrapper is
                // returned on every later call.
                if (_style == null && m_ChartStyle != null)
                    _style = new Style(m_ChartStyle);
                return _style;
            }
        }	

        /// <exclude/>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
        public Point[] GetPolygon()
        {
            // Returns null if the label was never drawn in 3D. Math.Round rounds halves to even,
            // so (10.5, 3.4) becomes (10, 3).
            if (_polygon != null)
            {
                Point[] points = new Point[_polygon.Length] as Point[];
                for (int i = 0; i < _polygon.Length; i++)
                    points[i] = new Point((int)Math.Round(_polygon[i].X), (int)Math.Round(_polygon[i].Y));
                return points;
            }
            else
                return null;
        }	

		/// <exclude/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Point LocationDefault
		{
			get{return m_locationDefault; }
		}
		/// <summary>
        /// Gets the location of the label.
        /// </summary>
		[
		LocalizedDescription("Gets the location of the label.")
		]
		public Point Location
		{
			// The value reflects the last AutoPosition pass, after the compass and offset shift.
			get{return m_location;}
		}

		/// <exclude/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute]
        public Size SizeDefault
		{
			get{return m_sizeDefault ;}
			set
			{
				m_sizeDefault = value;
                NotifyChanges();
			}
		}

         /// <summary>
        /// Gets the size of the label.
        /// </summary>
		[
        LocalizedDescription("Gets the size of the label."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Size Size
		{
			get{return m_size;}
			// The setter writes SizeDefault, not m_size, so reading Size right after setting it
			// returns the old size until the next layout.
			set
			{
				m_sizeDefault = value;
                NotifyChanges();
			}
		}

		#endregion

        /// <exclude/>
        public override string ToString()
		{
			// A null or empty custom name falls back to the fixed type name.
			if (customName != null && customName.Length >0)
				return customName;
			else
				return "Chart3DLabel";
        }
    }
#endregion

#region Chart3DLabelsCollection
    /// <summary>
    /// This class holds a collection of chart 3D labels.
    /// </summary>
    [Editor(typeof(Chart3DLabelsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class Chart3DLabelsCollection : System.Collections.CollectionBase
  {
        /// <summary>
        /// Supplies the chart and the label style base. With no owner, InitializeLabel returns at
        /// once and NotifyChanges does nothing.
        /// </summary>
        internal Chart3DLabels owner;
        /// <summary>
        /// When true, Clear removes labels without disposing them.
        /// </summary>
        internal bool skipDispose = false;
        internal Chart3DLabelsCollection()
        {
        }

        internal Chart3DLabelsCollection(Chart3DLabels owner)
        {
            this.owner = owner;
        }

    #region private
    /// <exclude/>
       [EditorBrowsable(EditorBrowsableState.Never)]
       public void NotifyChanges()
       {
           if (owner != null)
               owner.NotifyChanges();
       }

        /// <summary>
        /// The Chart3DLabel at the given zero-based index.
        /// </summary>
        public Chart3DLabel this[int index]
        {
            get 
            { 
                return(Chart3DLabel)(this.InnerList[index]); 
            }
            set
            {
                // Writes InnerList directly, so the new label is not initialized and no change
                // notification is raised.
                this.InnerList[index] = value;
            }
        }   

        /// <summary>
        /// The Chart3DLabel with the given name.
        /// </summary>
        public Chart3DLabel this[string name]
        {
            get
            {
                // Linear scan that returns the first label whose Name matches, including names
                // derived from text; returns null when none match.
                int n = this.Count;
                for (int i =0;i< n;i++)
                {
                    Chart3DLabel L = this[i];
                    if (L.Name == name)
                        return L;
                }
                return null;
            }
        }
        internal C1Chart3D ParentChart
        {
            get 
            { 
                if(owner!=null)
                    return owner.Chart ;
                return null;
            }
        }

        /// <summary>
        /// Steps run in order: attach the chart, resolve a style from the theme by StyleName,
        /// create a fallback style if none resolved, then assign a unique name if none is set.
        /// </summary>
        internal void InitializeLabel(Chart3DLabel label)
        {
            if (this.ParentChart == null)
                return;
            if (label.Chart == null)
                label.Chart = this.ParentChart;
            // If the theme lookup or the border copy throws, the exception is dropped and
            // BaseStyle stays null, so the fallback below runs.
            if (!label.StyleName.Equals(string.Empty) && label.BaseStyle == null)
            {
                //try set label's style
                try
                {
                    Style2 chartStyle = this.ParentChart.CurrentTheme.GetStyle(label.StyleName);
                    // Border settings are copied from the theme style only when it defines a
                    // border; otherwise the border is reset.
                    bool bHasBorder = chartStyle.HasAttribute(StyleAttributesEnum.Border);
                    Border2 mb = (Border2)chartStyle.GetAttribute(StyleAttributesEnum.Border);


                    baseChartStyle cs = new baseChartStyle(chartStyle);
                    if (bHasBorder)
                    {
                        cs.Border.BorderStyle = (C1.Win.C1Chart3DBase.BorderStyleEnum)mb.Style;
                        cs.Border.Color = mb.Color;
                        cs.Border.Thickness = mb.Width;
                        cs.Border.RadiusTopLeft = mb.TopLeftRadiusValue;
                        cs.Border.RadiusTopRight = mb.TopRightRadiusValue;
                        cs.Border.RadiusBottomRight = mb.BottomRightRadiusValue;
                        cs.Border.RadiusBottomLeft = mb.BottomLeftRadiusValue;
                    }
                    else
                        cs.Border.ResetBorder();
                    
                    label.AttachStyle(cs);
                    label.Style.ChartStyle = label.BaseStyle;
                }
                catch
                {
                }
                
            }

            if (label.BaseStyle == null)
            {
                // Derives a new style entry from the owner's LabelStyleBase. The StyleName
                // assignment takes effect only if StyleName is still empty, per its write-once
                // setter.
                Style2 cs = this.ParentChart.CreateStyleEntry(null, owner.LabelStyleBase);
                label.StyleName = cs.GetName();
                baseChartStyle bcs = new baseChartStyle(cs);
                bcs.Border.ResetBorder();
                label.AttachStyle(bcs);                
                label.Style.ChartStyle = label.BaseStyle;
            }

            // Tries Label0, Label1 and so on, taking the first candidate whose hash code matches
            // no existing label's Name hash. With Label0 and Label1 present, the label gets
            // Label2. Because names are compared by hash, an unrelated name with an equal hash
            // also blocks a candidate.
            if (label.customName == null || label.customName.Length == 0)
            {
                int i = 0;
                while (true)
                {
                    string str = "Label" + i.ToString();
                    Int64 lv = str.GetHashCode();
                    bool bok = true;
                    foreach(Chart3DLabel l in this)
                    {
                        if (lv == l.Name.GetHashCode())
                        {
                            bok = false;
                            break;
                        }
                    }
                    if (bok)
                    {
                        label.Name = str;
                        break;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Labels are added before they are initialized, so each one is already in the list during
        /// its own naming scan. Going through InnerList skips OnInsert and raises no change
        /// notification.
        /// </summary>
        internal void AddRange(Chart3DLabel[] label)
        {
            InnerList.AddRange(label);
            foreach (Chart3DLabel l in label)
                InitializeLabel(l);
        }

        #endregion

        #region public

        /// <summary>
        /// Adds a <see cref="Chart3DLabel"/> to the collection.
        /// </summary>
        /// <param name="label">The <see cref="Chart3DLabel"/> to add.</param>
        /// <returns>The index of the added <see cref="Chart3DLabel"/>.</returns>
        public int Add(Chart3DLabel label)
        {
            // InnerList.Add bypasses OnInsert and OnInsertComplete, so InitializeLabel is called
            // here explicitly and NotifyChanges is not raised.
            InitializeLabel(label);
            return InnerList.Add(label);
        }
        /// <summary>
        /// Inserts a <see cref="Chart3DLabel"/> in the collection at the specified index.
        /// </summary>
        /// <param name="index">The index where the <see cref="Chart3DLabel"/> object will be inserted.</param>
        /// <param name="label">The <see cref="Chart3DLabel"/> to be added.</param>
        public void Insert(int index, Chart3DLabel label)
        {
            InitializeLabel(label);
            InnerList.Insert(index, label);
        }

        /// <summary>
        /// Adds a new <see cref="Chart3DLabel"/> to the collection with the specified text.
        /// </summary>
        /// <param name="text">The text to be used for the new <see cref="Chart3DLabel"/> object.</param>
        /// <returns>The index of the added <see cref="Chart3DLabel"/> object.</returns>
        public int Add(string text)
        {
            Chart3DLabel cl = new Chart3DLabel();
            cl.Text = text;
            return Add(cl);
        }
        /// <summary>
        /// Adds a new <see cref="Chart3DLabel"/> to the collection.
        /// </summary>
        /// <returns>The added <see cref="Chart3DLabel"/> object.</returns>
        public Chart3DLabel AddNewLabel()
        {
            Chart3DLabel cl = new Chart3DLabel();
            Add(cl);
            return cl;
        }

        /// <summary>
        /// Inserts a new <see cref="Chart3DLabel"/> at the specified index.
        /// </summary>
        /// <param name="index">The index where the new object will be inserted.</param>
        /// <returns>The inserted <see cref="Chart3DLabel"/> object.</returns>
        public Chart3DLabel InsertNewLabel(int index)
        {
            Chart3DLabel cl = new Chart3DLabel();
            Insert(index, cl);
            return cl;
        }

        /// <summary>
        /// Removes the given label from the collection.
        /// </summary>
        public void Remove(Chart3DLabel label)
        {
            // Going through List runs OnRemove, which disposes the label and notifies the owner
            // before it leaves the list.
            List.Remove(label);
        }
        /// <exclude/>
      protected override void OnInsert(int index, object value)
      {
            // Reached only through IList operations on List, not through Add or Insert above,
            // which use InnerList.
            InitializeLabel((Chart3DLabel)value);
            base.OnInsert(index, value);
      }
       /// <exclude/>
       protected override void OnInsertComplete(int index, object value)
       {
           base.OnInsertComplete(index, value);
           NotifyChanges();
       }

		/// <exclude/>
       protected override void OnRemove(int index, object value)
       {
           ((Chart3DLabel)value).Dispose();
           NotifyChanges();
       }
       /// <exclude/>
       protected override void OnClear()
      {
		  // Labels are disposed from last to first unless skipDispose is set.
		  if (!this.skipDispose)
			 for (int i= this.Count-1; i>=0;i--)
				this[i].Dispose();
          base.OnClear();
      }
       /// <exclude/>
       protected override void OnClearComplete()
       {
           base.OnClearComplete();
           NotifyChanges();
       }

        /// <summary>
        /// Returns true when the <see cref="Chart3DLabelsCollection"/> contains the
        /// given label.
        /// </summary>
        /// <param name="lbl">The label to evaluate.</param>
        public bool Contains(Chart3DLabel lbl)
        {
            return (List.Contains(lbl));
        }

        /// <summary>
        /// Copies the contents of the <see cref="Chart3DLabelsCollection"/> to an array.
        /// </summary>
        /// <param name="array">The array that receives the labels.</param>
        /// <param name="index">The starting index.</param>
        public void CopyTo(Chart3DLabel[] array, int index)
        {
            this.List.CopyTo(array, index);
        }

        /// <summary>
        /// Gets the index within the <see cref="Chart3DLabelsCollection"/> of the given label.
        /// </summary>
        /// <param name="lbl">The label to search for.</param>
        public int IndexOf(Chart3DLabel lbl)
        {	
            return this.List.IndexOf(lbl);
        }
        #endregion
    }
#endregion
}
