/*
 * Flattens a ChartDataSeries into plain properties that XML and designer serialization can write,
 * and later copies them back onto a series. The constructor captures the series settings, the data
 * label settings and the five data field bindings. For a series that has data arrays and is not
 * linked to a data source, it also captures the arrays as ';'-joined number text and their element
 * types as ';'-joined type names. SetChartDataSeries reverses the copy onto an existing series and
 * points the restored style, fill and histogram objects back at that series. Each instance keeps
 * its own state, so one serializer stands for exactly one series.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using C1.Win.C1Chart;

namespace C1.Win.C1Chart
{
	[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
	internal class DataSeriesSerializer 
	{
	/// <summary>
	/// The five arrays are kept as ';'-separated text from ChartMath.JoinDoubles; they stay empty
	/// when the captured series was bound to a data source.
	/// </summary>
	private string m_x = string.Empty;
	private string m_y = string.Empty;    
    private string m_y1 = string.Empty;
    private string m_y2 = string.Empty;
    private string m_y3 = string.Empty;

	private FitTypeEnum m_fitType;
	private ChartLineStyle m_lineStyle;
	private ChartSymbolStyle m_symStyle;
    private string m_seriesName;
    private int m_offset;
    private SeriesDisplayEnum m_seriesDisplay;
    private bool m_legendEntry = true;
    /// <summary>
    /// Five element type names joined with ';', each with a leading "System." removed by
    /// typeToString.
    /// </summary>
    private string m_types = string.Empty;
	/// <summary>
	/// The X, Y, Y1, Y2 and Y3 DataField names joined with ';'; five empty names give ";;;;",
	/// matching the DefaultValue on DataFields.
	/// </summary>
	private string m_dataFields = string.Empty;
    private string m_tag = string.Empty;
    private string m_tt = string.Empty;
    private string m_ttl = string.Empty;
    private bool m_enumerated;
    /// <summary>
    /// Stripped from type names on capture and added back on restore, so standard types are stored
    /// in short form.
    /// </summary>
    private const string sysPrefix = "System.";
    private FillStyle m_fstyle;
    private int m_plotFilter = 1;
    private PlotFilterMethodEnum m_filterMethod;
    private ChartHistogram m_histogram;

    /// <summary>
    /// Flat copies of the series' data label settings; the initial values equal the DefaultValue
    /// attributes below, so an untouched label writes nothing.
    /// </summary>
    private bool m_dl_visible;
    private string m_dl_text = "";
    private int m_dl_offset;
    private LabelCompassEnum m_dl_compass = LabelCompassEnum.East;
    private string m_dl_style = "";
    private int m_dl_filter = 1;
    private bool m_dl_connected;

    [DefaultValue(false)]
    public bool DLVisible
    {
      get
      {
        return m_dl_visible;
      }
      set
      {
        m_dl_visible = value;
      }
    }

    [DefaultValue("")]
    public string DLText
    {
      get
      {
        return m_dl_text;
      }
      set
      {
        m_dl_text = value;
      }
    }

    [DefaultValue(0)]
    public int DLOffset
    {
      get
      {
        return m_dl_offset;
      }
      set
      {
        m_dl_offset = value;
      }
    }

    [DefaultValue(LabelCompassEnum.East)]
    public LabelCompassEnum DLCompass
    {
      get
      {
        return m_dl_compass;
      }
      set
      {
        m_dl_compass = value;
      }
    }

    [DefaultValue("")]
    public string DLStyle
    {
      get
      {
        return m_dl_style;
      }
      set
      {
        m_dl_style = value;
      }
    }

    [DefaultValue(1)]
    public int DLFilter
    {
      get
      {
        return m_dl_filter;
      }
      set
      {
        m_dl_filter = value;
      }
    }

    [DefaultValue(false)]
    public bool DLConnected
    {
      get
      {
        return m_dl_connected;
      }
      set
      {
        m_dl_connected = value;
      }
    }

	/// <summary>
	/// XmlSerializer needs a parameterless constructor to create instances while reading; all
	/// fields keep their initial values here.
	/// </summary>
	public DataSeriesSerializer() {}

	/// <summary>
	/// Captures a series; a null series leaves every field at its initial value.
	/// </summary>
	public DataSeriesSerializer(ChartDataSeries cds)
	{
		if (cds == null) { return; }
		m_seriesName = cds.LabelText;  
		m_fitType = cds.FitTypeSetting;         
		m_lineStyle = cds.LineStyleStore;
		m_symStyle = cds.SymbolStyleStore;
		m_offset = cds.OffsetValue;  
		m_legendEntry = cds.LegendEntryValue;  
		m_seriesDisplay = cds.DisplaySetting;     
		m_enumerated = cds.AutoEnumerateValue;
		SeriesData cpd = cds.DataArrays;
		// A bound series gets its values from the data source, so only its field names
		// (getDataFields, called regardless) are kept, not its arrays or types.
		if (cpd != null && !cds.IsLinkedToDataSource)
		{
			XValues =  cpd.XValues;
			YValues =  cpd.YValues;   
			Y1Values =  cpd.Y1Values; 
			Y2Values =  cpd.Y2Values; 
			Y3Values =  cpd.Y3Values; 
			getTypes(cpd);
		}
		getDataFields(cds);
		// Only a string tag survives; a tag of any other type is left out and m_tag stays empty.
		if (cds.TagValue is string) { m_tag = (string)cds.TagValue; }
		m_tt = cds.TooltipTextStore;
		m_ttl = cds.TooltipTextLegendStore;     
		m_fstyle = cds.FillStyleStore;
		m_plotFilter = cds.PlotFilterValue;
		m_filterMethod = cds.PlotFilterMethodValue;
		m_histogram = cds.HistogramStore;

		if (cds.DataLabelStore != null)
		{
		  m_dl_visible = cds.DataLabelStore.Visible;
		  m_dl_text = cds.DataLabelStore.Text;
		  m_dl_offset = cds.DataLabelStore.Offset;
		  m_dl_compass = cds.DataLabelStore.Compass;
		  m_dl_filter = cds.DataLabelStore.Filter;
		  m_dl_connected = cds.DataLabelStore.Connected;
		  // A null style name is stored as "" so the string property always has a value to write.
		  if (!string.IsNullOrEmpty(cds.DataLabelStore.StyleName))
			m_dl_style = cds.DataLabelStore.StyleName;
		  else
			m_dl_style = "";
		}
	}
	
	/// <summary>
	/// Writes the stored values onto an existing series, usually one just created by
	/// DataSeriesSerializerCollection.ApplyTo; a null series is ignored.
	/// </summary>
	public void SetChartDataSeries(ChartDataSeries cds) 
	{
		if (cds == null) { return; }
		cds.LabelText = m_seriesName;      
		cds.FitTypeSetting = m_fitType;             
		cds.LineStyleStore = m_lineStyle;
		// The deserialized style objects are not yet tied to any series, so each is given this
		// series as its notifier.
		if (cds.LineStyleStore != null)
			cds.LineStyleStore.notifier = cds;
		cds.SymbolStyleStore = m_symStyle;
		if (cds.SymbolStyleStore != null)
			cds.SymbolStyleStore.notifier = cds;
		
		cds.OffsetValue = m_offset; 
		cds.DisplaySetting	= m_seriesDisplay; 
		cds.LegendEntryValue = m_legendEntry;
		cds.AutoEnumerateValue = m_enumerated;

		SeriesData cpd = cds.DataArrays;
		// Uses the same test as capture, so arrays are restored only into a series that is still
		// unbound.
		if (cpd != null && !cds.IsLinkedToDataSource)
		{
			cpd.XValues = XValues;  
			cpd.YValues = YValues;  
			cpd.Y1Values = Y1Values;
			cpd.Y2Values = Y2Values;
			cpd.Y3Values = Y3Values;
			// Types are set after the arrays, so ArrayTypes ends up describing the restored data.
			setTypes(cpd);
		}

		setDataFields(cds);
		// An empty stored tag leaves whatever TagValue the series already has.
		if (m_tag.Length > 0) {cds.TagValue = m_tag;}
		cds.TooltipTextStore = m_tt; 
		cds.TooltipTextLegendStore = m_ttl;
		// Without a stored fill style, the series keeps its own; a restored one gets this series
		// as owner.
		if (m_fstyle != null) 
		{
			cds.FillStyleStore = m_fstyle;
			cds.FillStyleStore.owner = cds;
	} 
		cds.PlotFilterValue = m_plotFilter; 
		cds.PlotFilterMethodValue = m_filterMethod;

		if (cds.DataLabelStore != null)
		{
		  // Visibility, offset and compass are written through State, while the other label values
		  // go through the public properties; UpdateDataLabel runs only after all of them are set.
		  cds.DataLabelStore.State.m_visible = m_dl_visible;
		  cds.DataLabelStore.Text = m_dl_text;
		  cds.DataLabelStore.State.Offset = m_dl_offset;
		  cds.DataLabelStore.State.Compass2 = m_dl_compass;
		  cds.DataLabelStore.StyleName = m_dl_style;
		  cds.DataLabelStore.Filter = m_dl_filter;
		  cds.DataLabelStore.Connected = m_dl_connected;

		  cds.UpdateDataLabel();
		}
		// The series never ends up without a histogram: when none was stored, a new default one is
		// created, and either way it is linked back to the series.
		cds.HistogramStore = (m_histogram == null) ? new ChartHistogram() : m_histogram;
		cds.HistogramStore.Series = cds;
  }

  /// <summary>
  /// Example: System.Double becomes "Double"; a name outside the System prefix is kept whole.
  /// </summary>
  private string typeToString(System.Type t) 
  {
   string tstr = t.ToString();
   if (tstr.StartsWith(sysPrefix)) 
   {
    tstr = tstr.Substring(sysPrefix.Length);
   }
   return tstr;
  }

		/// <summary>
		/// Applies the field names only when the text splits into exactly five parts;
		/// "Date;Price;;;" sets X to "Date", Y to "Price" and the other three to empty. Any other
		/// count leaves the bindings as they are.
		/// </summary>
		private void setDataFields(ChartDataSeries cds) 
		{
			if (m_dataFields != null && !m_dataFields.Equals(string.Empty)) 
			{
				string [] strs = m_dataFields.Split(new char[] {';'});
				if (strs.Length == 5) 
				{
                    cds.X.DataField = strs[0];
                    cds.Y.DataField = strs[1];
                    cds.Y1.DataField = strs[2];
                    cds.Y2.DataField = strs[3];
                    cds.Y3.DataField = strs[4];
				}
			}
		}

		/// <summary>
		/// Always produces five parts, so the result splits back into the five fields that
		/// setDataFields expects.
		/// </summary>
		private void getDataFields(ChartDataSeries cds) 
		{
            m_dataFields = cds.X.DataField + ";" + cds.Y.DataField + ";" +
            			  cds.Y1.DataField + ";" + cds.Y2.DataField + ";" + cds.Y3.DataField;
		}

   /// <summary>
   /// A name with no dot gets "System." added back, so "Double" becomes "System.Double". Names that
   /// contain a dot are resolved as written, and Type.GetType(string) returns null when no type
   /// matches.
   /// </summary>
   private System.Type stringToType(string ts) 
   {
    string tstr = ts;
    if (tstr.IndexOf('.') < 0) tstr = sysPrefix + ts;
    return System.Type.GetType(tstr);
   }

   /// <summary>
   /// Entries beyond the length of ArrayTypes are ignored, and slots with no matching entry keep
   /// their current types.
   /// </summary>
   private void setTypes(SeriesData cpd) 
   {
    if (m_types != null && !m_types.Equals(string.Empty)) 
    {
     string[] strarr = m_types.Split(new char[] {';'});
     for (int i = 0; i < strarr.Length; i++) 
     {
      if (i < cpd.ArrayTypes.Length) 
      {
       cpd.ArrayTypes[i] = stringToType(strarr[i]);
      }
     }
    }
   }

   /// <summary>
   /// Reads ArrayTypes[0] to [4], so the series must have at least five array types.
   /// </summary>
   private void getTypes(SeriesData cpd)
   {
		System.Type[] atypes = cpd.ArrayTypes;
		m_types = 
			typeToString(atypes[0]) + ";" + 
			typeToString(atypes[1]) + ";" +
			typeToString(atypes[2]) + ";" + 
			typeToString(atypes[3]) + ";" +
			typeToString(atypes[4]);
   }

   [DefaultValue(FitTypeEnum.Line)]
   [XmlAttribute]
   public FitTypeEnum FitType
   {
    get
	{
     return this.m_fitType;
	}
    set
	{ 
     this.m_fitType = value;
	}
   }

   public ChartLineStyle LineStyle
   {
    get
	{
     return this.m_lineStyle;
	}
    set
	{ 
     this.m_lineStyle = value;
	}
   }
   
   public ChartSymbolStyle SymbolStyle
   {
    get
	{
     return this.m_symStyle;
	}
    set
	{ 
     this.m_symStyle = value;
	}
	}

		public string SeriesLabel 
		{
			get { return this.m_seriesName; }
			set { this.m_seriesName = value; }
		}

		[DefaultValue(0)]
  [XmlAttribute]
  public int Offset 
		{
			get { return this.m_offset; }
			set { this.m_offset = value; }
		}

		[DefaultValue(SeriesDisplayEnum.Show)]
		public SeriesDisplayEnum Display 
		{
			get { return this.m_seriesDisplay; }
			set { this.m_seriesDisplay = value; }
		}

		[DefaultValue(true)]
		public bool LegendEntry 
		{
			get { return this.m_legendEntry; }
			set { this.m_legendEntry = value; }
		}

		[DefaultValue("")]
		public string X 
		{
			get { return this.m_x; }
			set { this.m_x = value; }
		}

  [DefaultValue("")]
  public string Y 
  {
			get { return this.m_y; }
			set { this.m_y = value; }
		}

  [DefaultValue("")]
  public string Y1 
  {
			get { return this.m_y1; }
			set { this.m_y1 = value; }
		}

  [DefaultValue("")]
  public string Y2 
  {
			get { return this.m_y2; }
			set { this.m_y2 = value; }
		}

  [DefaultValue("")]
  public string Y3 
  {
			get { return this.m_y3; }
			set { this.m_y3 = value; }
		}

		public string DataTypes
		{
			get { return this.m_types; }
			set { this.m_types = value; }
		}

		[DefaultValue(";;;;")]
		public string DataFields
		{
			get { return this.m_dataFields; }
			set { this.m_dataFields = value; }
		}

		[DefaultValue("")]
		public string Tag
		{
			get { return this.m_tag; }
			set { this.m_tag = value; }
		}

		[DefaultValue("")]
		public string TooltipText
		{
			get { return this.m_tt; }
			set { this.m_tt = value; }
		}
              
		[DefaultValue("")]
		public string TooltipTextLegend
		{
			get { return this.m_ttl; }
			set { this.m_ttl = value; }
		}

		public FillStyle FillStyle 
		{
			get { return this.m_fstyle; }
			set { this.m_fstyle = value; }
		}

		/// <summary>
		/// Found by name by the serializers: the fill style is written only when it exists and
		/// IsDefaultWithoutColor1 is false.
		/// </summary>
		public bool ShouldSerializeFillStyle()
		{
			return m_fstyle != null && !m_fstyle.IsDefaultWithoutColor1;
		}

    public ChartHistogram Histogram
    {
      get { return this.m_histogram; }
      set { this.m_histogram = value; }
    }

		/// <summary>
		/// Same pattern: the histogram is written only when it exists and is not in its default
		/// state.
		/// </summary>
		public bool ShouldSerializeHistogram()
		{
			return m_histogram != null && !m_histogram.IsDefault;
		}

		[DefaultValue(1)]
		public int PlotFilter 
		{
			get { return this.m_plotFilter; }
			set { this.m_plotFilter = value; }
		}

		[DefaultValue(PlotFilterMethodEnum.None)]
		public PlotFilterMethodEnum PlotFilterMethod 
		{
			get { return this.m_filterMethod; }
			set { this.m_filterMethod = value; }
		}

		[DefaultValue(false)]
		public bool AutoEnumerate 
		{
			get { return this.m_enumerated; }
			set { this.m_enumerated = value; }
		}

  /// <summary>
  /// Example: {1, 2.5} becomes "1;2.5" under ChartMath.JoinDoubles' formatting; stringToDA splits
  /// on the same separator.
  /// </summary>
  private string daToString(double[] da) 
  {
   return ChartMath.JoinDoubles(da, ';');
  }

  private double[] stringToDA(string ds) 
  {
   return ChartMath.SplitDoubles(ds, ';');
  }

		/// <summary>
		/// The getter parses the stored text on every call, so that text changes only through the
		/// setter. The internal arrays are never written by XmlSerializer; only the string X
		/// through Y3 properties are.
		/// </summary>
		internal double[] XValues 
		{
			get { return stringToDA(m_x); }
			set { m_x = daToString(value); } 
  }

		internal double[] YValues 
		{
			get { return stringToDA(m_y); }
			set { m_y = daToString(value); } 
  }

		internal double[] Y1Values 
		{
			get { return stringToDA(m_y1); }
			set { m_y1 = daToString(value); } 
  }

		internal double[] Y2Values 
		{
			get { return stringToDA(m_y2); }
			set { m_y2 = daToString(value); } 
  }

		internal double[] Y3Values 
		{
			get { return stringToDA(m_y3); }
			set { m_y3 = daToString(value); } 
  }

 }

}
