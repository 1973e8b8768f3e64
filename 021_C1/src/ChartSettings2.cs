/*
 * Holds a serializable snapshot of a ChartData: LoadFrom copies its scalar settings and
 * collections in, and SaveTo writes them back. Series are turned into DataSeriesSerializer
 * entries, and on save the target series list is cleared and rebuilt in the same order. Trend
 * lines, functions, point styles and the highlight are held as the same objects, not converted.
 * Field initial values match the DefaultValue attributes, so unchanged settings are not written.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using C1.Win.C1Chart;

 internal class ChartSettings2 {
  private Chart2DLayoutEnum layout;
  /// <summary>
  /// This value matches the DefaultValue on Hole, so an unchanged hole is left out of the output.
  /// </summary>
  private double hole = 3.4028234663852886E+38;
  private bool defaultSet;

  private DataSeriesSerializerCollection dataSeries;

  internal TrendLinesCollection TrendLines;
  internal FunctionsCollection Functions;
  internal PointStylesCollection PointStyles;
  internal DataHighlight HighlightData;
  private int seriesWidth = 100;

  /// <summary>
  /// Creates empty collections so deserialization has objects to add into; the collection
  /// properties below have no setters.
  /// </summary>
  public ChartSettings2() {
   dataSeries = new DataSeriesSerializerCollection();
   TrendLines = new C1.Win.C1Chart.TrendLinesCollection();
   Functions = new C1.Win.C1Chart.FunctionsCollection();
   PointStyles = new C1.Win.C1Chart.PointStylesCollection();
   HighlightData = new C1.Win.C1Chart.DataHighlight();
  }

  /// <summary>
  /// A null source leaves every field at its initial value. Only the series are converted; the
  /// other collections are shared by reference with data.
  /// </summary>
  private void LoadFrom(ChartData data) {
   if (data == null) { return; }
   hole = data.Hole;
   layout = data.Layout;
   defaultSet = data.SampleDataLoaded;
   this.seriesWidth = data.SeriesWidth;
   dataSeries = new DataSeriesSerializerCollection(data.SeriesList);
   TrendLines = data.TrendsList;
   Functions = data.FunctionsList;
   PointStyles = data.PointStylesList;
   HighlightData = data.HighLight;
  }

  public ChartSettings2(ChartData data) {
		LoadFrom(data);
	}

	internal void SaveTo(ChartData data) {
   if (data == null) { return; }
   data.Hole = hole;
   data.Layout = layout;
   data.SampleDataLoaded = defaultSet;
   data.SeriesWidth = this.seriesWidth;
   // Replaces all of data's series with new ones built from the stored serializers; the other
   // collections go through ChartData's setter methods.
   dataSeries.ApplyTo(data.SeriesList);
   data.SetTrendLines(TrendLines);
   data.SetFunctions(Functions);
   data.SetPointStyles(PointStyles);
   data.SetHighlight(HighlightData);
  }

  [DefaultValue(C1.Win.C1Chart.Chart2DLayoutEnum.ArrayLayout)]
		[XmlAttribute]
		public Chart2DLayoutEnum Layout {
   get { return layout; }
   set { layout = value; }
  }

		[DefaultValue(3.4028234663852886E+38)]
		[XmlAttribute]
		public double Hole {
			get { return hole; }
			set { hole = value; }
		}

		[DefaultValue(false)]
		[XmlAttribute]
		public bool DefaultSet {
			get { return defaultSet; }
			set { defaultSet = value; }
		}

  [DefaultValue(100)]
  [XmlAttribute]
  public int SeriesWidth {
   get { return this.seriesWidth; }
   set { this.seriesWidth = value; }
  }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[SerializedType(typeof(DataSeriesSerializer))]
		public DataSeriesSerializerCollection DataSeriesCollection {
			get {
				return dataSeries;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [SerializedType(typeof(TrendLine))]
  public TrendLinesCollection TrendsList {
   get { return TrendLines; }
  }

  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public FunctionsCollection FunctionsList {
   get { return Functions; }
  }

  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [SerializedType(typeof(PointStyle))]
  public PointStylesCollection PointStylesList {
   get { return PointStyles; }
  }

		public DataHighlight Highlight {
			get { return HighlightData; }
			set { HighlightData = value; }
		}

		/// <summary>
		/// Highlight is written only when DataHighlight.ShouldSerialize reports that it has
		/// something to save.
		/// </summary>
		public bool ShouldSerializeHighlight()
		{
			return HighlightData.ShouldSerialize();
		}

  
 }

 /// <summary>
 /// Typed list of DataSeriesSerializer, one per series in chart order, that converts to and from a
 /// ChartDataSeriesCollection.
 /// </summary>
 internal class DataSeriesSerializerCollection : System.Collections.CollectionBase
 {

	public DataSeriesSerializerCollection()
	{
	}

	/// <summary>
	/// Adds one serializer per series in collection order; every item must be a ChartDataSeries or
	/// the cast throws.
	/// </summary>
	public DataSeriesSerializerCollection(ChartDataSeriesCollection seriesCollection) {
		foreach (Object item in seriesCollection) {
			DataSeriesSerializer serializer = new DataSeriesSerializer((ChartDataSeries)item);
			InnerList.Add(serializer);
		}
	}
	
	/// <summary>
	/// Clears the target first, then adds a new series for each serializer in order; an empty
	/// collection leaves the target with no series.
	/// </summary>
	public void ApplyTo(ChartDataSeriesCollection seriesCollection) {
		seriesCollection.Clear();
		foreach (DataSeriesSerializer serializer in this) {
			ChartDataSeries series = seriesCollection.AddNewSeries();
			serializer.SetChartDataSeries(series);
		}
	}

	/// <summary>
	/// The typed indexer gives serializers the element type DataSeriesSerializer to use when
	/// reading and writing items.
	/// </summary>
	public DataSeriesSerializer this[int index] 
	{       
	    get 
	    { 
		return (DataSeriesSerializer) InnerList[index] ;
	    }
	    set 
	    { 
		InnerList[index] = value ;
	    }
	}
 }
