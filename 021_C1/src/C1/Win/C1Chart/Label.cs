using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using C1.Win.C1ChartBase;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Class that contains all the features of a label.
	/// </summary>
	[TypeConverter(typeof(C1ChartBase.HiddenPropsTypeConverter))]
	public class Label
	{
		#region Member Variables
		/// <summary>
		/// The native label object.
		/// </summary>
		private ChartLabel2 m_label;
		/// <summary>
		/// toplevel chart style object.
		/// </summary>
		private Style m_style;
		/// <summary>
		/// Intended size and actual size might differ.
		/// When user sets the size property, sizeAssigned flag becomes true.
		/// </summary>
		internal bool sizeAssigned = false;
		#endregion

		#region Construction
		/// <summary>
		/// Default constructor
		/// </summary>
		public Label()
		{
			m_label = new ChartLabel2();
		}
		internal Label(ChartLabel2 labelImpl)
		{
			m_label = labelImpl;
		}
		#endregion

		#region Properties, Methods
		/// <summary>
		/// Gets the native label object.
		/// </summary>
		internal ChartLabel2 State
		{
			get { return m_label; }
		}
		public void Dispose()
		{
			if (m_label != null)
				m_label.Dispose();
		}
		internal void NotifyChanges()
		{
			if (m_label != null)
				m_label.NotifyChanges();
		}
		#endregion

		#region Public Features
		/// <summary>
		/// Determines the attachment point on the specified object.
		/// Typically used in conjunction with any related attachment coodinates properties as well.
		/// </summary>
		[LocalizedDescription("Gets or sets the attachment data for the label")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public AttachMethodData AttachMethodData
		{
			get { return m_label.Attachment; }
			set { m_label.Attachment = value; }
		}
		/// <summary>
		/// Determines the method of attachment for the specified object.
		/// Based on the selected enumerated value, a designated set of additional properties are available to provide the coordinates of the specified point in space based on the current data values.
		/// </summary>
		[LocalizedDescription("Gets or sets the label attachment method")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public AttachMethodEnum AttachMethod
		{
			get { return m_label.AttachMethod; }
			set { m_label.AttachMethod = value; }
		}
		/// <summary>
		/// Determines whether a line is drawn between the label and the specified data point.
		/// </summary>
		[LocalizedDescription("Gets or sets whether a connecting line is drawn to an associated data point")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public bool Connected
		{
			get { return m_label.ShowConnector; }
			set { m_label.ShowConnector = value; }
		}
		/// <summary>
		/// Determines the distance between the specified data point and the label, with 0 being the actual data point.
		/// </summary>
		[LocalizedDescription("Gets or sets the offset distance from an associated data point")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public int Offset
		{
			get { return m_label.Offset; }
			set { m_label.Offset = value; }
		}
		/// <summary>
		/// Gets or sets the rotation angle in degrees of the label, overriding the Rotation value set in the style.
		/// </summary>
		[LocalizedDescription("Gets or sets the rotation angle in degrees of the label, overriding the Rotation value set in the style.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		[DefaultValue(0)]
		public int RotationOverride
		{
			get { return m_label.FixedAngle; }
			set { m_label.FixedAngle = value; }
		}
		/// <summary>
		/// Determines the position of the label in cardinal direction relative to the specified data point.
		/// </summary>
		[LocalizedDescription("Gets or sets the position of the label relative it's specified location")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public LabelCompassEnum Compass
		{
			get { return m_label.Compass2; }
			set { m_label.Compass2 = value; }
		}
		internal baseChartStyle ChartStyle
		{
			get { return m_label.Style; }
		}
		/// <summary>
		/// Gets the Style object of the label.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets the Style object of the label.  Inherits from the ChartLabels.DefaultLabelStyle property")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Style Style
		{
			get
			{
				// The wrapper is created once and cached, so later reads return the same Style
				// instance.
				if (m_style == null)
					m_style = Style.FromBaseStyle(m_label.Style);
				return m_style;
			}
		}
		public bool ShouldSerializeStyle()
		{
			// The style is serialized only when it has a parent, that is, when it is linked to a
			// style and not left at the default.
			return Style.BaseStyle.HasDependents();
		}
		public void ResetStyle()
		{
			Style.BaseStyle.ReleaseStyle();
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		internal string StyleName
		{
			// The native label's ResolvedText field holds the style name. InitializeState writes
			// the name of the default style into it.
			get { return m_label.ResolvedText; }
			set { m_label.ResolvedText = value; }
		}

		/// <summary>
		/// Gets the location of the label in chart control client coordinates.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets the location of the label in chart control client coordinates.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public System.Drawing.Point Location
		{
			get { return m_label.Location; }
			set
			{
				if (m_label != null)
					m_label.SetLocation(value);
			}
		}

		/// <summary>
		/// Gets or sets the specified chart object's size.
		/// Modifying the Size property will also modify the specified Default Size properties.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets or sets the size of the label in chart control client coordinates.  Modifying this value will change SizeDefault.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public System.Drawing.Size Size
		{
			get { return m_label.Size; }
			set
			{
				m_label.Size = value;
				// Marks the label so that PositionLabels repositions it before the next draw.
				sizeAssigned = true;
			}
		}
		/// <summary>
		/// Gets or sets the default size of the object.  Negative values will allow autopositioning.
		/// </summary>
		[LocalizedDescription("Gets or sets the default size of the object.  Negative values will allow autopositioning.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public System.Drawing.Size SizeDefault
		{
			get { return m_label.SizeDefault; }
			set { m_label.SizeDefault = value; }
		}
		public bool ShouldSerializeSizeDefault()
		{
			// -1 by -1 is the default for automatic sizing. Any other value is serialized.
			return (m_label.SizeDefault.Width != -1 || m_label.SizeDefault.Height != -1);
		}
		public void ResetSizeDefault()
		{
			m_label.SizeDefault = new System.Drawing.Size(-1, -1);
		}
		/// <summary>
		/// Get or sets the text of the label.
		/// </summary>
		[LocalizedDescription("Get or sets the text of the label.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Text
		{
			get { return m_label.Text; }
			set { m_label.Text = value; }
		}
		/// <summary>
		/// Gets or sets the unique name of the label.
		/// </summary>
		[LocalizedDescription("Gets or sets the label name")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public string Name
		{
			get
			{
				if (m_label == null)
					return null;
				return m_label.LabelName;
			}
			set { m_label.LabelName = value; }
		}
		/// <summary>
		/// Gets or sets whether the specified object should be visible within the control at design/run time.
		/// </summary>
		[LocalizedDescription("Gets or sets the label visibility")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public bool Visible
		{
			get { return m_label.Visible; }
			set { m_label.Visible = value; }
		}

		/// <summary>
		/// ToolTip which is drawn on chart.
		/// </summary>
		[LocalizedDescription("Gets or sets the tooltip text.")]
		public string TooltipText
		{
			get { return m_label.TooltipText; }
			set { m_label.TooltipText = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		[Editor(typeof(PassThroughImageEditor), typeof(UITypeEditor))]
		public Image Image
		{
			get { return m_label.m_ChartStyle.Image; }
			set { m_label.m_ChartStyle.Image = value; }
		}

		/// <summary>
		/// List of properties that should be hidden in the web designers
		/// </summary>
		/// <returns>List of properties to hide in webdesigner</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string[] GetHiddenProperties()
		{
			// A null result means no property is hidden. Only when the owner has a web chart is
			// TooltipText hidden.
			if (m_label.Owner.m_webChart == null)
				return null;

			return new string[] { "TooltipText" };
		}


		#endregion
	}

	/// <summary>
	/// Defines the collection of Label objects.
	/// </summary>
	[Editor(typeof(LabelsCollectionEditor), typeof(UITypeEditor))]
	public class LabelsCollection : CollectionBase
	{
		private ChartLabels m_labels = null;
		internal bool keepLabelsOnClear = false;

		/// <summary>
		/// Empty constructor
		/// </summary>
		public LabelsCollection()
		{
		}

		internal void CopyFrom(C1.Win.C1Chart.LabelsCollection original)
		{
			// Clear goes through OnClear, so existing labels are disposed unless keepLabelsOnClear
			// is set.
			this.Clear();
			foreach (Label l in original)
			{
				// The copy is bound to this collection's chart and default style, not to the
				// original's. m_labels must be set before this runs.
				ChartLabel2 impl = l.State.CreateCopy(m_labels.Chart, m_labels.StyleInternal);
				impl.CopyFrom(l.State);
				Label newLabel = new Label(impl);
				this.AddLabel(newLabel);
			}
		}

		public LabelsCollection(ChartLabels labels)
		{
			m_labels = labels;
		}
		/// <summary>
		/// Assign new owner
		/// </summary>
		internal void SetOwner(ChartLabels labels)
		{
			m_labels = labels;
		}
		internal void NotifyChanges()
		{
			if (m_labels != null)
				m_labels.NotifyChanges();
		}
		/// <summary>
		/// Gets the specified label from the collection by numeric index.
		/// </summary>
		[LocalizedDescription("Gets the specified label from the collection by numeric index")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Label this[int index]
		{
			get { return (Label)this.InnerList[index]; }
		}

		/// <summary>
		/// Gets the specified label from the collection by name
		/// </summary>
		[LocalizedDescription("Gets the specified label from the collection by name")]
		public Label this[string name]
		{
			get
			{
				int count = Count;
				for (int i = 0; i < count; i++)
				{
					Label l = this[i];
					if (l.Name == name)
						return l;
				}
				return null;
			}
		}
		internal C1Chart OwnerChart
		{
			get
			{
				if (m_labels == null)
					return null;
				return m_labels.Chart;
			}
		}
		internal void InitializeState(ChartLabel2 s)
		{
			// Without an owning chart nothing is initialized, so labels added to a detached
			// collection keep an empty name and no style.
			if (this.OwnerChart != null)
			{
				// Owner and style are filled in only when the label has none, so a label that
				// already carries its own owner and style keeps them.
				if (s.Owner == null)
					s.Owner = this.OwnerChart;
				if (s.Style == null)
				{
					// New labels take the collection's default label style as reference, and the
					// style name is stored too so it can be serialized.
					baseChartStyle cs = m_labels.StyleInternal.CreateChildStyle(null);
					s.ResolvedText = cs.GetStyleName();
					s.SetChartStyle(cs);
				}
				// Only a missing or empty name is generated. An explicit name is kept even if
				// another label already uses it, so lookup by name returns the first match.
				if (s.LabelName == null || s.LabelName.Length == 0)
				{
					// find the first "LabelN" name not used yet
					int index = 0;
					// Tries Label0, Label1, and so on until a name is free. With labels named
					// Label0 and Label2 present, index 1 is chosen and the new label becomes
					// Label1.
					while (true)
					{
						string name = "Label" + index.ToString();
						// Names are compared by hash code only, so a name whose hash collides with
						// an existing label's name is also skipped. This is harmless because the
						// loop just moves on to the next index.
						long hash = name.GetHashCode();
						bool unique = true;
						foreach (Label existing in this)
						{
							// Reads existing.Name with no null check, so every label already in
							// the collection must have a non-null name here.
							if (hash == existing.Name.GetHashCode())
							{
								unique = false;
								break;
							}
						}
						if (unique)
						{
							s.LabelName = name;
							return;
						}
						index++;
					}
				}
			}
		}

		internal int AddLabel(Label l)
		{
			return this.List.Add(l);
		}

		internal void InsertLabel(int index, Label l)
		{
			List.Insert(index, l);
		}

		/// <summary>
		/// Appends a Label to the collection and returns the Label object.
		/// </summary>
		/// <returns>A reference to the label object</returns>
		public Label AddNewLabel()
		{
			Label l = new Label(new ChartLabel2());
			this.InitializeState(l.State);
			// Adds through InnerList, which bypasses OnInsert and OnInsertComplete. State was
			// initialized just above, but no change notification or repaint is raised here.
			this.InnerList.Add(l);
			return l;
		}

		/// <summary>
		/// Inserts a Label to the collection at the specified location and returns the Label object.
		/// </summary>
		/// <returns>A reference to the label object</returns>
		/// <param name="index">Zero-based index of the label to return</param>
		public Label InsertNewLabel(int index)
		{
			Label l = new Label(new ChartLabel2());
			this.InitializeState(l.State);
			// Same as AddNewLabel: InnerList.Insert skips the insert hooks, so initialization is
			// done explicitly and no repaint is requested.
			this.InnerList.Insert(index, l);
			return l;
		}

		/// <summary>
		/// Removes the referenced label object from the collection.
		/// </summary>
		/// <param name="label">The reference to the label object.</param>
		public void Remove(Label label)
		{
			this.List.Remove(label);
		}

		/// <summary>
		/// Clears the collection of label objects.
		/// </summary>
		public void RemoveAll()
		{
			for(int i = Count - 1; i >= 0; i--)
			{
				this[i].Dispose();
			}
			// The labels were already disposed above. OnClear then disposes them again unless
			// keepLabelsOnClear is set, so Dispose on the native label is called twice.
			Clear();
			this.NotifyChanges();
		}

		/// <summary>
		/// Returns the index value in the collection for the specified label object.
		/// </summary>
		/// <param name="lbl">The reference to the label object.</param>
		public int IndexOf(Label lbl)
		{
			return List.IndexOf(lbl);
		}

		protected override void OnInsert(int index, Object value)
		{
			InitializeState(((Label)value).State);
			base.OnInsert(index, value);
		}

		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete(index, value);
			NotifyChanges();
		}

		protected override void OnRemove(int index, Object value)
		{
			((Label)value).Dispose();
			NotifyChanges();
		}

		/// <summary>
		/// While keepLabelsOnClear is set, the cleared labels are not disposed.
		/// </summary>
		protected override void OnClear()
		{
			// keepLabelsOnClear lets callers empty the list without destroying the native labels,
			// for example to move them elsewhere.
			if (!keepLabelsOnClear)
			{
				for (int i = Count - 1; i >= 0; i--)
				{
					this[i].Dispose();
				}
			}
			base.OnClear();
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			NotifyChanges();
		}
	}

	/// <summary>
	/// Class to manage and contain a collection of label objects.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class ChartLabels
	{
		#region Private Member Variables
		/// <summary>
		/// The chart that owns this collection
		/// </summary>
		private C1Chart m_chart;
		/// <summary>
		/// The default label style
		/// </summary>
		private baseChartStyle m_style;
		private LabelsCollection m_labelsCollection;
		/// <summary>
		/// Track labels count
		/// </summary>
		private int m_labelCount;
		//----------------
		// engine data
		//----------------
		/// <summary>
		/// Regulation for AutoArrange
		/// </summary>
		internal AutoLabelArrangement autoArrangement = new AutoLabelArrangement();
		/// <summary>
		/// Label visible image cache.
		/// </summary>
		private LabelCandidate[] m_visibleLabelList = null;
		private double m_xScale = 0, m_xOffset = 0;
		private double m_yScale = 0, m_yOffset = 0;
		private double m_y2Scale = 0, m_y2Offset = 0;
		private bool m_invertedAxes = false;

		/// <summary>
		/// optimizer for auto arrangement.
		/// </summary>
		private Rectangle m_RectPlot = Rectangle.Empty;
		/// <summary>
		/// framed rectangle list to provide for auto arrangement algorithm.
		/// </summary>
		internal System.Collections.ArrayList fixedItems = new ArrayList();
		/// <summary>
		/// framed rectangle list to provide for auto arrangement algorithm.
		/// </summary>
		internal System.Collections.ArrayList fixedRects = new ArrayList();
		#endregion Private Member Variables


		#region	Construction
		public ChartLabels()
		{
			m_labelsCollection = new LabelsCollection(this);
			autoArrangement.owner = this;
		}

		public ChartLabels(C1Chart chart)
		{
			m_chart = chart;

			// The default style derives from the chart's base style. Its background is transparent
			// so labels don't hide the plot.
			m_style = new baseChartStyle(m_chart.CreateStyleFrom("LabelStyleDefault", m_chart.Style.BaseStyle));
			m_style.BackColor = Color.Transparent;
			m_style.setAsDefaultStyle();
			m_style.StyleChanged += new StyleChangedHandler2(this.m_styleChanged);

			m_labelsCollection = new LabelsCollection(this);

			autoArrangement.owner = this;
		}
		#endregion Construction

		#region Private Members

		/// <summary>
		/// Generates a unique label ID for this collection
		/// </summary>
		internal int NextId()
		{
			// IDs are handed out in order starting at 0 and never reused after removals.
			int v = m_labelCount;
			m_labelCount++;
			return v;
		}

		#endregion

		#region Internal Features
		/// <summary>
		///	Assign new owner.
		/// </summary>
		internal void SetChart(C1Chart c)
		{
			m_chart = c;
		}
		internal void ApplyStyleData(Style2 cs)
		{
			// The handler is detached during the style update so that applying the data raises no
			// change notifications.
			m_style.StyleChanged -= new StyleChangedHandler2(this.m_styleChanged);
			m_style.SetStyleNodeKeepName(cs);
			m_style.StyleChanged += new StyleChangedHandler2(this.m_styleChanged);
		}
		internal void CopyStyle(baseChartStyle cs)
		{
			m_style.SetStyleNodeKeepName(cs.GetStyleNode());
		}
		/// <summary>
		/// Gets chart owner
		/// </summary>
		internal C1Chart Chart
		{
			get { return m_chart; }
		}
		/// <summary>
		/// Gets the number of labels within the collection
		/// </summary>
		internal int Count
		{
			get { return m_labelsCollection.Count; }
		}
		/// <summary>
		/// Gets the index of the label from the coordinates supplied.
		/// </summary>
		public bool LabelFromCoord(int XCoord, int YCoord, ref int LabelIndex)
		{
			int dummy;
			LabelIndex = HitTest(XCoord, YCoord, out dummy);
			return (LabelIndex >= 0);
		}
		internal int HitTest(int x, int y, out int hitResult)
		{
			int count = Count;
			if (count > 0)
			{
				// Searches from the last label back to the first, so when labels overlap the one
				// drawn last, which is on top, wins.
				for (int i = count - 1; i >= 0; i--)
				{
					ChartLabel2 l = this[i].State;
					if (l != null && l.Visible)
					{
						int res = l.HitTest(x, y);
						// A nonzero result from the native hit test means a hit. That code is
						// passed out through hitResult and is 0 when nothing is hit.
						if (res != 0)
						{
							hitResult = res;
							return i;
						}
					}
				}
			}
			hitResult = 0;
			return -1;
		}
		/// <summary>
		/// Returns the hit code, not the label index, despite the name.
		/// </summary>
		internal int HitTestIndex(int x, int y)
		{
			int v;
			HitTest(x, y, out v);
			return v;
		}
		internal void SetLabels(LabelsCollection list)
		{
			m_labelsCollection = list;
		}
		/// <summary>
		/// Draws labels forcely.
		/// </summary>
		internal void DrawLabels(System.Drawing.Graphics g, Rectangle plotrect)
		{
			int n = m_labelsCollection.Count;
			// fixedItems may hold external candidates even when there are no labels, so
			// arrangement still has to run in that case.
			if (n > 0 || fixedItems.Count > 0)
			{
				// first, process AutoLabel to get final
				ArrangeLabels(g, plotrect, true);

				// then, process non auto labels.
				AutoPositionAll(g, plotrect);
				
				// draw label in sequence.
				for (int i = 0; i < n; i++)
				{
					ChartLabel2 l = this[i].State;
					if (l.Visible)
						l.Draw(g, plotrect);
				}
			}
		}

		internal void AutoPositionAll(System.Drawing.Graphics g, Rectangle plotrect)
		{
			int n = m_labelsCollection.Count;
			for (int i = 0; i < n; i++)
			{
				Label l = this[i];
				ChartLabel2 cslbl = l.State;

				if (cslbl.Visible)
				{
					if (cslbl.Compass2 != LabelCompassEnum.Auto)
					{
						// regulate label position first.
						cslbl.AutoPosition(g, plotrect);
						// Once repositioned here, a Size set by the user no longer forces another
						// AutoPosition in PositionLabels.
						l.sizeAssigned = false;
					}
				}
			}
		}

		/// <summary>
		/// Arranges the labels and draws the visible ones with their connectors.
		/// </summary>
		internal void PositionLabels(System.Drawing.Graphics g, Rectangle plotrect)
		{
			int n = m_labelsCollection.Count;
			if (n > 0)
			{
				ArrangeLabels(g, plotrect, false);
				for (int i = 0; i < n; i++)
				{
					Label l = this[i];
					ChartLabel2 cslbl = l.State;
					if (cslbl.Visible)
					{
						// A label whose Size was set explicitly is repositioned before drawing so
						// the new size is taken into account.
						if (l.sizeAssigned)
							cslbl.AutoPosition(g, plotrect);
						cslbl.DrawWithConnector(g, plotrect);
					}
				}
			}
		}

		internal void NotifyChanges()
		{
			InvalidateCache();
			// m_chart is set only by the constructor taking a chart or by SetChart. A collection
			// built with the parameterless constructor must get a chart before any change is
			// notified.
			m_chart.Invalidate();
		}
		#endregion Internal Features

		// event handler to detect changes in the source's m_style.
		private void m_styleChanged(object sender, ChartStyleEventArgs e)
		{
			NotifyChanges();
		}

		#region Properties
		internal baseChartStyle StyleInternal
		{
			get { return m_style; }
			set
			{
				m_style = value;
				NotifyChanges();
			}
		}
		/// <summary>
		/// Gets the style object that contains the default styles for all label objects in the collection.
		/// </summary>
		[LocalizedDescription("Gets the DefaultLabelStyle.  All labels inherit from this Style.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Style DefaultLabelStyle
		{
			get
			{
				// Each read returns a new wrapper around the shared default style, so changes
				// through it affect all labels that inherit it.
				return new Style(m_style);
			}
		}
		/// <summary>
		/// Gets the collection of label objects within the chart object.
		/// </summary>
		[LocalizedDescription("Gets the LabelsCollection")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public LabelsCollection LabelsCollection
		{
			get { return m_labelsCollection; }
		}
		/// <summary>
		/// Gets the specified label from the collection by numerical index.
		/// </summary>
		[LocalizedDescription("Gets the specified label from the collection by numerical index")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Label this[int index]
		{
			get { return m_labelsCollection[index]; }
		}

		/// <summary>
		/// Gets the specified label from the collection by name.
		/// </summary>
		[LocalizedDescription("Gets the specified label from the collection by name")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Label this[string name]
		{
			get { return m_labelsCollection[name]; }
		}

		#endregion Properties

		#region Auto-instrument process.

		/// <summary>
		/// Invalidates the arrangement cache when the axis scaling has changed.
		/// </summary>
		internal void CheckPlotChanged()
		{
			// Data area value setting.
			AxesChartArea plotarea = this.Chart.ChartAreaCore;

			ChartAxis plotX = plotarea.PrimaryXAxis;
			ChartAxis plotY = plotarea.PrimaryYAxis;
			ChartAxis plotY2 = plotarea.PrimaryY2Axis;

			// Exact double comparison is used on purpose. Any change in scale, offset or axis
			// inversion means cached label positions in pixels are stale.
			if (m_xScale != plotX.PixelsPerUnit ||
				m_xOffset != plotX.PixelOffset ||
				m_yScale != plotY.PixelsPerUnit ||
				m_yOffset != plotY.PixelOffset ||
				m_y2Scale != plotY2.PixelsPerUnit ||
				m_y2Offset != plotY2.PixelOffset ||
				m_invertedAxes != plotarea.InvertedAxes)
			{
				m_xScale = plotX.PixelsPerUnit;
				m_xOffset = plotX.PixelOffset;
				m_yScale = plotY.PixelsPerUnit;
				m_yOffset = plotY.PixelOffset;
				m_y2Scale = plotY2.PixelsPerUnit;
				m_y2Offset = plotY2.PixelOffset;
				m_invertedAxes = plotarea.InvertedAxes;
				this.InvalidateCache();
			}
		}

		internal void InvalidateCache()
		{
			m_visibleLabelList = null;
		}

		/// <summary>
		/// Gets the AutoLabelArrangement object which controls label arrangement.
		/// </summary>
		[LocalizedDescription("Gets the AutoLabelArrangement object which controls label arrangement.")]
		public AutoLabelArrangement AutoArrangement
		{
			get { return autoArrangement; }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public void Arrange()
		{
			// InvalidateCache runs again inside NotifyChanges. Both force a full rearrangement on
			// the next paint.
			this.InvalidateCache();
			NotifyChanges();
		}
		internal void ArrangeLabels(Graphics g, Rectangle plotrect, bool bUsePosition)
		{
			// viewrect value setting.
			Rectangle newViewRect = m_chart.ChartArea.PlotArea.Model.Bounds;
			// A resized plot area already invalidates the cache, so the axis check is needed only
			// when the rectangle is unchanged.
			if (newViewRect != this.m_RectPlot)
			{
				m_RectPlot = newViewRect;
				InvalidateCache();
			}
			else
			{
				this.CheckPlotChanged();
			}

			// check auto list
			if (m_visibleLabelList == null)
			{
				// for framed rect as moving obstacle
				ArrayList framedRectList = new ArrayList();
				// for unframed rect as stable obstacle
				ArrayList unframedRectList = new ArrayList();

				int n = m_labelsCollection.Count;
				for (int i = 0; i < n; i++)
				{
					Label l = this[i];
					ChartLabel2 cslbl = l.State;

					if (cslbl.Visible)
					{
						// Non-auto labels are positioned here only when bUsePosition is set.
						// Otherwise their previous position is used as an obstacle.
						if (bUsePosition || cslbl.Compass2 == LabelCompassEnum.Auto)
						{
							// position at current location.
							cslbl.AutoPosition(g, plotrect);
						}

						// prepare framed object
						LabelCandidate rc = new LabelCandidate(
							cslbl.anchorPoints[1],
							cslbl.Size,
							autoArrangement.m_ClippingMethod);
						rc.Tag = cslbl;
						// Only placeable labels take part. Auto-compass labels can be moved by the
						// arranger, while the others are fixed obstacles given by their bounds.
						if (cslbl.isPlaceable)
						{
							if (cslbl.Compass2 == LabelCompassEnum.Auto)
								framedRectList.Add(rc);
							else
								unframedRectList.Add(((baseChartRect)cslbl).Bounds);
						}
					}
				}

				int totalCount = framedRectList.Count + this.fixedItems.Count;
				// An empty array rather than null marks the cache as valid, so the empty
				// arrangement is not recomputed on every paint.
				if (totalCount == 0)
				{
					m_visibleLabelList = new LabelCandidate[0];
					return;
				}

				LabelCandidate[] data = new LabelCandidate[totalCount];
				framedRectList.CopyTo(data);

				foreach (LabelCandidate lafo in this.fixedItems)
				{
					// External candidates adopt the current clipping method each time, so they
					// always match the auto labels they are arranged with.
					lafo.m_ClippingMethod = autoArrangement.m_ClippingMethod;
				}
				// Auto labels come first and fixed items follow. The arranger therefore sees
				// data[0..framed count-1] as this collection's labels.
				fixedItems.CopyTo(data, framedRectList.Count);

				// create arranger object and set parameters.
				LabelArranger alingne = new LabelArranger(data);
				int totalUnframedCount = unframedRectList.Count + this.fixedRects.Count;
				if (totalUnframedCount > 0)
				{
					Rectangle[] unframedData = new Rectangle[totalUnframedCount];
					unframedRectList.CopyTo(unframedData);
					this.fixedRects.CopyTo(unframedData, unframedRectList.Count);
					alingne.Obstacles = unframedData;
				}

				alingne.Bounds = newViewRect;
				alingne.LoadSettings(this.autoArrangement);

				// do additional settting for decimator extension.
				if (((autoArrangement.Options & AutoLabelArrangementOptions.ExpandDecimator) > 0) &&
					(autoArrangement.Method == AutoLabelArrangementMethodEnum.Decimation))
				{
					alingne.AnchorPoints = this.GetDecimatorEntryPoints();
				}

				// main process
				alingne.Arrange();

				// return value
				m_visibleLabelList = alingne.Labels;
			}

			if (m_visibleLabelList != null)
			{
				foreach (LabelCandidate vlbl in m_visibleLabelList)
				{
					// Entries that came from fixedItems may not be ChartLabel2 instances and are
					// skipped here.
					ChartLabel2 cslbl = vlbl.Tag as ChartLabel2;
					if (cslbl != null)
					{
						// specify new location and label's relative position at the time.
						if (vlbl.IsHidden)
						{
							// A hidden candidate gets an empty size, so the label still counts as
							// visible but takes no space.
							cslbl.m_size = System.Drawing.Size.Empty;
							continue;
						}
						cslbl.m_location = vlbl.Bounds.Location;
						cslbl.anchorPoints[0] = vlbl.Anchor;

						// A candidate carrying extra text is turned into a placeable label with
						// that text and arrow direction, and is drawn straight away because the
						// normal drawing pass would not place it.
						if (vlbl.m_addtionalPointer != null)
						{
							cslbl.m_size = vlbl.Bounds.Size;
							cslbl.m_text = vlbl.m_addtionalPointer;
							cslbl.anchorPoints[1] = vlbl.Anchor;
							cslbl.isPlaceable = true;

							// draw immediately 
							cslbl.Draw(g, plotrect);
						}
					}
				}
			}
		}

		Point[] GetDecimatorEntryPoints()
		{
			System.Collections.ArrayList pointList = new System.Collections.ArrayList();
			ChartGroups chartgrps = this.m_chart.ChartGroups;
			int chartgrpCount = chartgrps.ChartGroupsCollection.Count;
			for (int chartgrpIndex = 0; chartgrpIndex < chartgrpCount; chartgrpIndex++)
			{
				ChartGroup chartgrp = chartgrps.ChartGroupsCollection[chartgrpIndex];
				// Only XY chart groups have data in X and Y coordinates that can be mapped to
				// pixels here.
				if (chartgrp.ChartType != Chart2DTypeEnum.XYPlot)
					continue;

				ChartPointMapper b = chartgrp.Plot as ChartPointMapper;
				if (b == null)
					continue;

				// coord value of region
				double minX = b.XAxis.Minimum;
				double maxX = b.XAxis.Maximum;
				double minY = b.YAxis.Minimum;
				double maxY = b.YAxis.Maximum;

				int seriesCount = chartgrp.ChartData.SeriesList.Count;
				for (int seriesIndex = 0; seriesIndex < seriesCount; seriesIndex++)
				{
					ChartDataSeries series = chartgrp.ChartData.SeriesList[seriesIndex];
					// Only series displayed as Normal or ExcludeHoles contribute points.
					if (series.Display != SeriesDisplayEnum.Show && series.Display != SeriesDisplayEnum.ExcludeHoles)
						continue;

					// get X and Y data from chart data.
					double[] dataListX = series.DataArrays.XData;
					double[] dataListY = series.DataArrays.YData;
					if (dataListX == null || dataListY == null)
						continue;

					// When the arrays differ in length, the extra values of the longer one are
					// ignored.
					int dataCount = System.Math.Min(dataListX.Length, dataListY.Length);

					if (b.SwapAxes)
					{
						// With swapped axes, Y data maps to horizontal pixels and X data to
						// vertical. For example, y=2 with ScaleX=10 and OffsetX=5 gives locX=25.
						for (int dataIndex = 0; dataIndex < dataCount; dataIndex++)
						{
							// Points outside the axis range are dropped, so only visible data
							// points act as anchors.
							if (dataListX[dataIndex] >= minX &&
								dataListX[dataIndex] <= maxX &&
								dataListY[dataIndex] >= minY &&
								dataListY[dataIndex] <= maxY)
							{
								int locX = (int)Math.Round(((dataListY[dataIndex] * b.ScaleX) + b.OffsetX));
								int locY = (int)Math.Round(((dataListX[dataIndex] * b.ScaleY) + b.OffsetY));
								pointList.Add(new Point(locX, locY));
							}
						}
					}
					else
					{
						for (int dataIndex = 0; dataIndex < dataCount; dataIndex++)
						{
							if (dataListX[dataIndex] >= minX &&
								dataListX[dataIndex] <= maxX &&
								dataListY[dataIndex] >= minY &&
								dataListY[dataIndex] <= maxY)
							{
								int locX = (int)Math.Round(((dataListX[dataIndex] * b.ScaleX) + b.OffsetX));
								int locY = (int)Math.Round(((dataListY[dataIndex] * b.ScaleY) + b.OffsetY));
								pointList.Add(new Point(locX, locY));
							}
						}
					}
				}
			}

			// return value
			if (pointList.Count > 0)
			{
				Point[] data = (Point[])pointList.ToArray(typeof(Point));
				return data;
			}
			// Returns null rather than an empty array when no point qualifies.
			return null;
		}
		#endregion Auto-instrument process.
	}

	/// <summary>
	/// Options for Auto Label Arrangement
	/// </summary>
	[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class AutoLabelArrangement : C1ChartBase.AutoLabelArrangement
	{
		internal ChartLabels owner;

		/// <summary>
		/// Notifies the owning labels of a change.
		/// </summary>
		protected override void NotifyChanges()
		{
			if (owner != null)
				owner.NotifyChanges();
		}

		/// <summary>
		/// Gets or sets the options of label arrangement.
		/// </summary>
		[LocalizedDescription("Gets or sets the options of label arrangement.")]
		[DefaultValue(AutoLabelArrangementOptions.Default)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(FlagEditor), typeof(UITypeEditor))]
		public AutoLabelArrangementOptions Options
		{
			get { return (AutoLabelArrangementOptions)m_flags; }
			set
			{
				// The public options enum and the base class flags share the same numeric values,
				// so the cast keeps the bits unchanged.
				m_flags = (ArrangementOptions)value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the method of label arrangement.
		/// </summary>
		[LocalizedDescription("Gets or sets the method of label arrangement.")]
		[DefaultValue(AutoLabelArrangementMethodEnum.Decimation)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		public AutoLabelArrangementMethodEnum Method
		{
			get { return (AutoLabelArrangementMethodEnum)m_method; }
			set
			{
				m_method = (ArrangeMode)value;
				NotifyChanges();
			}
		}

		internal void CopyFrom(AutoLabelArrangement a)
		{
			if (a != null)
			{
				// Only the flags, figure restriction, clipping method and method are copied, not
				// the owner.
				this.m_flags = a.m_flags;
				this.m_figureRestrictionX = a.m_figureRestrictionX;
				this.m_ClippingMethod = a.m_ClippingMethod;
				this.m_method = a.m_method;
			}
		}

	}

	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class DataLabel
	{
		private ChartLabel2 m_label;
		private Style m_style;

		int m_filter = 1;

		internal string textValue = string.Empty;

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public DataLabel()
		{
			m_label = new ChartLabel2();
		}
		internal ChartLabel2 State
		{
			get { return m_label; }
		}

		public void Dispose()
		{
			if (m_label != null)
				m_label.Dispose();
		}
		internal void NotifyChanges()
		{
			if (m_label != null)
				m_label.NotifyChanges();
		}
		/// <summary>
		/// Determines whether a line is drawn between the label and the specified data point.
		/// </summary>
		[LocalizedDescription("Gets or sets whether a connecting line is drawn to an associated data point")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		[DefaultValue(false)]
		public bool Connected
		{
			get { return m_label.ShowConnector; }
			set { m_label.ShowConnector = value; }
		}
		/// <summary>
		/// Determines the distance between the specified data point and the label, with 0 being the actual data point.
		/// </summary>
		[LocalizedDescription("Gets or sets the offset distance from an associated data point")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		[DefaultValue(0)]
		public int Offset
		{
			get { return m_label.Offset; }
			set { m_label.Offset = value; }
		}
		/// <summary>
		/// Determines the position of the label in cardinal direction relative to the specified data point.
		/// </summary>
		[LocalizedDescription("Gets or sets the position of the label relative it's specified location")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		[DefaultValue(LabelCompassEnum.East)]
		public LabelCompassEnum Compass
		{
			get { return m_label.Compass2; }
			set { m_label.Compass2 = value; }
		}
		internal baseChartStyle ChartStyle
		{
			get { return m_label.Style; }
		}
		/// <summary>
		/// Gets the Style object of the label.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets the Style object of the label.  Inherits from the ChartLabels.DefaultLabelStyle property")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Style Style
		{
			get
			{
				if (m_style == null)
					m_style = Style.FromBaseStyle(m_label.Style);
				return m_style;
			}
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeStyle()
		{
			return Style.BaseStyle.HasDependents();
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetStyle()
		{
			Style.BaseStyle.ReleaseStyle();
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		internal string StyleName
		{
			get { return m_label.ResolvedText; }
			set { m_label.ResolvedText = value; }
		}
		/// <summary>
		/// Get or sets the text of the label.
		/// </summary>
		[LocalizedDescription("Get or sets the text of the label.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue("")]
		public string Text
		{
			get
			{
				return textValue;
			}
			set
			{
				// Notification is skipped when the text is unchanged, which avoids needless
				// repaints.
				if (textValue != value)
				{
					textValue = value;
					// A null text is stored as an empty string, so Text never returns null. The
					// comparison above still sees null as a change when the text is already empty.
					if (textValue == null) textValue = string.Empty;
					m_label.NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets whether the specified object should be visible within the control at design/run time.
		/// </summary>
		[LocalizedDescription("Gets or sets the label visibility")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		[DefaultValue(false)]
		public bool Visible
		{
			get { return m_label.Visible; }
			set { m_label.Visible = value; }
		}

		/// <summary>
		/// Gets or sets the filter used with the DataLabels collection.
		/// </summary>
		[LocalizedDescription("Gets or sets the filter value of the data label.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[System.Xml.Serialization.XmlAttributeAttribute]
		[DefaultValue(1)]
		public int Filter
		{
			get { return m_filter; }
			set
			{
				// Zero and negative values are ignored, so Filter stays at least 1.
				if (m_filter != value && value > 0)
				{
					m_filter = value;
					this.NotifyChanges();
				}
			}
		}
	}

}
