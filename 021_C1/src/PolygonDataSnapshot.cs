/*
 * Serializable copy of PolygonData settings. The base class copies the coordinate part, and this
 * class adds the polygon source and the series index. ApplyTo writes everything back onto a
 * PolygonData.
 */
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using C1.Win.C1Chart;


[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
internal class PolygonDataSnapshot : ChartCoordSettings
{
    private PolygonSourceEnum m_polygonSource;
    /// <summary>
    /// -1 matches PolygonData's own default and means no series is selected.
    /// </summary>
    private int m_seriesIndex = -1;

    public PolygonDataSnapshot() : base() { }

    public PolygonDataSnapshot( PolygonData src ) : base( src )
    {
        m_seriesIndex = src.SeriesIndex2;
        m_polygonSource = src.Source;
    }
    public void ApplyTo( PolygonData dest )
    {
        // Base coordinates are restored first, then the source and series index that GetCoords
        // uses to pick its data.
        base.ApplyTo( dest );
        dest.Source = m_polygonSource;
        dest.SeriesIndex2 = m_seriesIndex;
    }
    [DefaultValue( PolygonSourceEnum.Arrays )]
    [XmlAttribute]
    public PolygonSourceEnum PolygonSource
    {
        get
        {
            return m_polygonSource;
        }
        set
        {
            m_polygonSource = value;
        }
    }
	
    [DefaultValue( -1 )]
    [XmlAttribute]
    public int SeriesIndex
    {
        get
        {
            return m_seriesIndex;
        }
        set
        {
            m_seriesIndex = value;
        }
    }
} // End of PolygonDataSnapshot
