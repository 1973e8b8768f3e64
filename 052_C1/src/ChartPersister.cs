/*
 * Root object for saving and loading a C1Chart3D as XML. When built on a chart, each property
 * getter returns the live chart object or a fresh snapshot of it, so serialization captures the
 * current state. When built with no chart, the properties just hold what deserialization assigns.
 * OnDeserialized dereferences the chart without a null check, so it runs on a chart-bound
 * instance; it takes the loaded instance as its source and copies every part into the chart inside
 * one update block. The Has methods report which axes and contour styles differ from their
 * defaults.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;
using C1.Win.C1Chart3D;

[Browsable(false)]
internal class ChartPersister : XmlSettingsBase
{
	/// <summary>
	/// Null in the unbound instance. Every getter tests it to choose between live chart data and
	/// the local field.
	/// </summary>
	C1Chart3D _c3D;

	// Chart
	Chart3DAxis _axisX;
	Chart3DAxis _axisY;
	Chart3DAxis _axisZ;
	Chart3DView _view;
	Chart3DContourStyles _contourStyle;

	// collections
	Chart3DGroupsCollectionSerializer _chartGroupsCollection;
	Chart3DLabelsCollection _labelsCollection;
	Chart3DStylesCollection _chartStyle;
	Chart3DDataLabelsCollection _rowLabels;
	Chart3DDataLabelsCollection _columnLabels;

	Chart3DStyleCollection _styleCollection;

	bool _useTextAntiAlias;
	bool _useAntiAlias;
	bool _useGrayscale;

	string dataString = string.Empty;
	Chart3DLegendV4 _legendData = new Chart3DLegendV4();
	Chart3DPartData _headerData = new Chart3DPartData();
	Chart3DPartData _footerData = new Chart3DPartData();
	Chart3DAreaData _areaData = new Chart3DAreaData();

	public ChartPersister(C1Chart3D c3D)
	{
		this._c3D = c3D;
		// Only the style collection is created here. The axis, view and collection fields stay
		// null because the getters return chart objects instead, and the group serializer is
		// created lazily.
		this._styleCollection = new Chart3DStyleCollection(c3D);
	}

	/// <summary>
	/// Creates empty holders for deserialization to fill. OnDeserialized later reads these fields
	/// directly from the source instance.
	/// </summary>
	public ChartPersister()
	{
		this._axisX = new Chart3DAxis();
		this._axisY = new Chart3DAxis();
		this._axisZ = new Chart3DAxis();
		this._view = new Chart3DView();
		this._contourStyle = new Chart3DContourStyles();
		// collections
		this._chartGroupsCollection = new Chart3DGroupsCollectionSerializer();
		this._labelsCollection = new Chart3DLabelsCollection();
		this._chartStyle = new Chart3DStylesCollection();
		this._rowLabels = new Chart3DDataLabelsCollection();
		this._columnLabels = new Chart3DDataLabelsCollection();

		// Groupstyle
		this._styleCollection = new Chart3DStyleCollection();
	}

	public override void Serialize(ObjectXmlSerializer serializer)
	{
		serializer.ExcludedTypePrefixes = "C1.Win.C1Chart";
	}

	[XmlAttribute]
	[DefaultValue("")]
	public string Version
	{
		// When bound, the chart's file version is written. When unbound, the loaded value is kept.
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.GetFileVersion();
			}
			return this.dataString;
		}
		set
		{
			this.dataString = value;
		}
	}

	// ChartAxisX-class
	public Chart3DAxis AxisX
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.ChartArea.AxisX;
			}
			return this._axisX;
		}
		set
		{
			this._axisX = value;
		}
	}
	public bool HasAxisX()
	{
		return !this.AxisX.HasDefaultSettings();
	}

	// ChartAxisY-class
	public Chart3DAxis AxisY
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.ChartArea.AxisY;
			}
			return this._axisY;
		}
		set
		{
			this._axisY = value;
		}
	}
	public bool HasAxisY()
	{
		return !this.AxisY.HasDefaultSettings();
	}

	// ChartAxisZ-class
	public Chart3DAxis AxisZ
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.ChartArea.AxisZ;
			}
			return this._axisZ;
		}
		set
		{
			this._axisZ = value;
		}
	}

	public bool HasAxisZ()
	{
		return !this.AxisZ.HasDefaultSettings();
	}

	// 3d-View
	public Chart3DView View
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.ChartArea.View;
			}
			return this._view;
		}
		set
		{
			this._view = value;
		}
	}

	[DefaultValue("")]
	public string ViewRect
	{
		// Written only for a custom view, as four invariant-culture numbers separated by spaces.
		// Otherwise it is empty, which matches the DefaultValue.
		get
		{
			if (this.View.HasCustomView())
			{
				RectangleF rect = this.View.renderRect;
				string[] strDim = new string[] {
						rect.X.ToString(CultureInfo.InvariantCulture),
						rect.Y.ToString(CultureInfo.InvariantCulture),
						rect.Width.ToString(CultureInfo.InvariantCulture),
						rect.Height.ToString(CultureInfo.InvariantCulture)};
				return string.Join(" ", strDim);
			}
			return string.Empty;
		}
		set
		{
			// Input that is empty or does not have exactly four parts is ignored. '10 20 300 200'
			// sets renderRect to x 10, y 20, width 300 and height 200. A part that is not a number
			// makes float.Parse throw.
			if ((value != null) && (value.Length > 0))
			{
				string[] strDim = value.Split(' ');
				if (strDim.Length == 4)
				{
					float x = float.Parse(strDim[0], CultureInfo.InvariantCulture);
					float y = float.Parse(strDim[1], CultureInfo.InvariantCulture);
					float w = float.Parse(strDim[2], CultureInfo.InvariantCulture);
					float h = float.Parse(strDim[3], CultureInfo.InvariantCulture);
					this.View.renderRect = new RectangleF(x, y, w, h);
				}
			}
		}
	}

	// ContourStyles
	public Chart3DContourStyles ContourStyles
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.ChartGroups.ContourStyles;
			}
			return this._contourStyle;
		}
		set
		{
			this._contourStyle = value;
		}
	}
	public bool HasContourStyles()
	{
		return !this.ContourStyles.IsDefault();
	}

	// ChartGroupsCollection
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[TypeReference(typeof(Chart3DGroup))]
	public Chart3DGroupsCollectionSerializer ChartGroupsCollection
	{
		get
		{
			if (this._c3D != null)
			{
				// Keeps a serializer copy of the live groups. It is created on first use, given
				// the live owner, emptied when its first group no longer equals the live first
				// group, and refilled when empty.
				Chart3DGroupsCollection test = this._c3D.ChartGroups.ChartGroupsCollection;
				if (this._chartGroupsCollection == null)
				{
					this._chartGroupsCollection = new Chart3DGroupsCollectionSerializer();
				}
				// adjust pointer if necessary
				if (this._chartGroupsCollection.Owner != test.Owner)
				{
					this._chartGroupsCollection.Owner = test.Owner;
				}
				// Copy over changes
				if (this._chartGroupsCollection.Count > 0 && test.Count > 0 && !this._chartGroupsCollection[0].Equals(test[0]))
				{
					// Only the first items are compared, so a change elsewhere in the list keeps
					// the existing copy.
					this._chartGroupsCollection.ClearGroups();
				}
				// init collection
				if (this._chartGroupsCollection.Count == 0)
				{
					foreach (Chart3DGroup group in test)
					{
						this._chartGroupsCollection.AddGroup(group);
					}
				}
			}
			return this._chartGroupsCollection;
		}
		set
		{
			this._chartGroupsCollection = value;
		}
	}

	// ChartStyle
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[TypeReference(typeof(Chart3DStyle))]
	public Chart3DStylesCollection ChartStyles
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.ChartGroups.ChartStyles;
			}
			return this._chartStyle;
		}
		set
		{
			this._chartStyle = value;
		}
	}

	// LabelsCollection
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[TypeReference(typeof(Chart3DLabel))]
	public Chart3DLabelsCollection LabelsCollection
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.ChartLabels.LabelsCollection;
			}
			return this._labelsCollection;
		}
		set
		{
			this._labelsCollection = value;
		}
	}

	// RowsLabels
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[TypeReference(typeof(Chart3DDataLabel))]
	public Chart3DDataLabelsCollection RowLabels
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.ChartGroups.RowLabels;
			}
			return this._rowLabels;
		}
		set
		{
			this._rowLabels = value;
		}
	}

	// ColumnLabels
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[TypeReference(typeof(Chart3DDataLabel))]
	public Chart3DDataLabelsCollection ColumnLabels
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.ChartGroups.ColumnLabels;
			}
			return this._columnLabels;
		}
		set
		{
			this._columnLabels = value;
		}
	}

	// Groupstyle
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[TypeReference(typeof(Chart3DStyleV4))]
	public Chart3DStyleCollection StyleCollection
	{
		get
		{
			// Rebuilt from the style context on every read, which discards the previous entries.
			this._styleCollection.LoadFromStyles();
			return this._styleCollection;
		}
	}

	public Chart3DLegendV4 LegendData
	{
		get
		{
			if (this._c3D != null)
			{
				// Each read copies the live legend into the snapshot first, so when bound it
				// reflects the chart at the time of the read.
				this._legendData.ReadFrom(this._c3D.Legend);
			}
			return this._legendData;
		}
		set
		{
			this._legendData = value;
		}
	}

	public Chart3DPartData FooterData
	{
		get
		{
			if (this._c3D != null)
			{
				this._footerData.ReadFrom(this._c3D.Footer.ChartTitle);
			}
			return this._footerData;
		}
		set
		{
			this._footerData = value;
		}
	}

	public Chart3DPartData HeaderData
	{
		get
		{
			if (this._c3D != null)
			{
				this._headerData.ReadFrom(this._c3D.Header.ChartTitle);
			}
			return this._headerData;
		}
		set
		{
			this._headerData = value;
		}
	}

	public Chart3DAreaData AreaData
	{
		get
		{
			if (this._c3D != null)
			{
				this._areaData.ReadFrom(this._c3D.ChartArea);
			}
			return this._areaData;
		}
		set
		{
			this._areaData = value;
		}
	}
	public new bool ToXml()
	{
		// Hides the base member. Returns true only when the area snapshot differs from its fresh
		// state.
		return !AreaData.IsDefault();
	}

	[DefaultValue(false)]
	[XmlAttribute]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	public bool UseAntiAliasedGraphics
	{
		get
		{
			if (_c3D != null)
			{
				// A bound instance reports the chart's setting. The setter only stores the field
				// that OnDeserialized copies from the source.
				return _c3D.UseAntiAliasedGraphics;
			}
			return _useAntiAlias;
		}
		set
		{
			_useAntiAlias = value;
		}
	}

	[XmlAttribute]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	[DefaultValue(false)]
	public bool UseAntiAliasedText
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.UseAntiAliasedText;
			}
			return this._useTextAntiAlias;
		}
		set
		{
			_useTextAntiAlias = value;
		}
	}

	[XmlAttribute]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	[DefaultValue(false)]
	public bool UseGrayscale
	{
		get
		{
			if (this._c3D != null)
			{
				return this._c3D.UseGrayscale;
			}
			return this._useGrayscale;
		}
		set
		{
			_useGrayscale = value;
		}
	}

	protected override void OnDeserialized(XmlSettingsBase srcObj)
	{
		ChartPersister src = null;
		if (srcObj is ChartPersister)
		{
			src = (ChartPersister)srcObj;
		}
		// Any other source type leaves the chart unchanged.
		if (src == null)
		{
			return;
		}
		// Paired with EndUpdateInvalidate at the end of this method, so every assignment below
		// happens between the two calls.
		this._c3D.IncrementUpdateDepth();
		this._c3D.UseAntiAliasedText = src._useTextAntiAlias;
		this._c3D.UseAntiAliasedGraphics = src._useAntiAlias;
		this._c3D.UseGrayscale = src._useGrayscale;
		// The loaded collection replaces the chart's own, and Owner2 then points it back at the
		// chart's groups.
		this._c3D.ChartGroups.chartStyles = src._chartStyle;
		this._c3D.ChartGroups.ChartStyles.Owner2 = this._c3D.ChartGroups;
		this._c3D.ChartGroups.contourStyles = src._contourStyle;
		// Guarantees at least one contour style after loading.
		if (this._c3D.ChartGroups.ContourStyles.Styles.Count == 0)
			this._c3D.ChartGroups.ContourStyles.Styles.Add(new Chart3DContourStyle());
		// Existing groups are removed before the loaded ones are added. EnsureDefaultGroup covers
		// an empty file, so ChartGroups[0] below always has an item.
		this._c3D.ChartGroups.ChartGroupsCollection.ClearGroups();
		this._c3D.ChartGroups.ChartGroupsCollection.Owner = this._c3D.ChartGroups;
		foreach (Chart3DGroup cgroup in src._chartGroupsCollection)
		{
			this._c3D.ChartGroups.ChartGroupsCollection.Add(cgroup);
		}
		if (this._c3D.ChartGroups.ChartGroupsCollection.Count == 0)
			this._c3D.ChartGroups.ChartGroupsCollection.EnsureDefaultGroup();
		this._c3D.ChartGroups[0].RefreshChart();
		// The interaction data is saved before SetView and restored after it, so loading the view
		// does not replace it.
		string viewPoint = this._c3D.InteractionData;
		this._c3D.ChartArea.SetView(src._view);
		this._c3D.InteractionData = viewPoint;
		// Loaded axes do not know which axis they are; this is set before SetAxes.
		src._axisX.AxisType = AxisTypeEnum.AxisX;
		src._axisY.AxisType = AxisTypeEnum.AxisY;
		src._axisZ.AxisType = AxisTypeEnum.AxisZ;
		this._c3D.ChartArea.Axes.SetAxes(src._axisX, src._axisY, src._axisZ);
		// Each label collection is assigned through its field and then given the chart's groups as
		// its owner.
		this._c3D.ChartGroups.columnLabels = src._columnLabels;
		this._c3D.ChartGroups.ColumnLabels.Owner = this._c3D.ChartGroups;
		this._c3D.ChartGroups.rowLabels = src._rowLabels;
		this._c3D.ChartGroups.RowLabels.Owner = this._c3D.ChartGroups;
		this._c3D.ChartLabels.labelItems = src._labelsCollection;
		// The source was made with the parameterless constructor, so BuildStyles fills and returns
		// its private style context, which becomes the chart's theme.
		this._c3D.CurrentTheme = src._styleCollection.BuildStyles();
		this._c3D.ChartLabels.AttachChart(this._c3D);
		this._c3D.ChartGroups[0].Contour.NotifyChanges();
		// The text parts are written after the theme and labels are in place.
		src._footerData.WriteTo(this._c3D.Footer.ChartTitle);
		src._headerData.WriteTo(this._c3D.Header.ChartTitle);
		src._legendData.WriteTo(this._c3D.Legend);
		src._areaData.WriteTo(this._c3D.ChartArea);
		if (src._legendData.Visible)
			this._c3D.Legend.Visible = true;
		else
			this._c3D.Legend.Visible = false;
		if (!string.IsNullOrEmpty(src._legendData.FormatString))
			this._c3D.Legend.FormatString = src._legendData.FormatString;
		// The control's BackColor, ForeColor and Font are brought in line with the loaded base
		// style, and each is assigned only where it differs.
		if (this._c3D.BackColor != this._c3D.Style.BackColor)
			this._c3D.BackColor = this._c3D.Style.BackColor;
		if (this._c3D.ForeColor != this._c3D.Style.ForeColor)
			this._c3D.ForeColor = this._c3D.Style.ForeColor;
		if (this._c3D.Font != this._c3D.Style.Font)
			this._c3D.Font = this._c3D.Style.Font;
		this._c3D.EndUpdateInvalidate();
	}

	protected override void OnLoadFinished()
	{
		if (this._c3D != null)
		{
			// Forces the update depth back to zero when loading ends, whatever nesting was left
			// open.
			this._c3D.updateDepth = 0;
		}
	}

}
