/*
 * Carries a C1Chart's 2D settings to and from the chart serializer in two modes. When the bag is
 * built with an owner chart, every getter reads the live value from that chart, so saving reflects
 * the chart at the moment of writing. When it is built without an owner, the bag only holds
 * values, and its setters fill private fields from a loaded document. initChart then applies such
 * a loaded bag to the owner between IncrementUpdateDepth and DecrementUpdateAndInvalidate.
 * LoadImages finishes the load by attaching images the chart keeps in separate arrays.
 */
namespace C1.Win.C1Chart
{
	using C1.Win.C1ChartBase;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Design;
	using System.Drawing.Printing;
	using C1.Util;
	using C1.Win.C1Chart;

	[Browsable(false)]
	internal class Chart2DPropBag : ChartSerializable
	{
		/// <summary>
		/// Null for a bag built by the parameterless constructor; every property getter tests it to
		/// choose between the chart's live value and the stored field.
		/// </summary>
		private C1Chart m_owner = null;

		private bool m_useAntiAliasedText = false;
		private bool m_useAntiAliasedGraphics = false;
		private bool m_useGrayscale = false;
		private bool m_groupReversedDraw = false;
		private Title m_header = null;
		private Title m_footer = null;
		private Legend m_legend = null;
		private ChartAreaSettings m_chartArea = null;
		private AlarmZonesCollection m_alarmZones = null;
		private AxisCollection m_axes = null;
		private ChartGroupSnapshot m_groups = null;
		private LabelsCollection m_labels = null;
		private NamedStyleCollection m_namedStyles = null;
		private AutoLabelArrangement m_arrangement = null;
		
		private string m_version = string.Empty;
		private string m_visualEffectsData = string.Empty;
		private ColorGeneration m_colorGeneration = ColorGeneration.Custom;


		//====================================================================================================	
		// Constructors
		public Chart2DPropBag( C1Chart owner)
		{
			// Only the style collection is created here, bound to the chart's ControlStyle; the
			// other object fields stay null because in this mode the getters read from the chart
			// instead.
			m_owner = owner;
			m_namedStyles = new NamedStyleCollection(owner);
		}

		public Chart2DPropBag()
		{
			// If a setter is never called during loading, the field keeps this empty object, so
			// initChart can still call CopyFrom and read Count on it.
			m_header = new Title();
			m_footer = new Title();
			m_legend = new Legend();
			m_chartArea = new ChartAreaSettings();
			m_alarmZones = new AlarmZonesCollection();
			m_axes = new AxisCollection();
			m_groups = new ChartGroupSnapshot();
			m_labels = new LabelsCollection();
			m_namedStyles = new NamedStyleCollection();
			m_arrangement = new AutoLabelArrangement();
		}

		//====================================================================================================	
		// Persistence Properties

		public override void adjustSerializer( ChartSerializer sz)
		{
			sz.IncludeNonPublic = true;
			sz.ExcludedPrefixes = "C1.Win.C1Chart";
		}

		[XmlAttribute]
		[DefaultValue("")]
		public string Version
		{
			get
			{
				// When saving, the version comes from the chart itself, so a value stored through
				// the setter only matters for an ownerless bag.
				if ( m_owner != null)
					return m_owner.GetFileVersion();
				else
					return m_version;
			}
			set
			{
				m_version = value;
			}
		}
	
	
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
		[SerializedType( typeof(C1.Win.C1Chart.NamedStyle))]
		public NamedStyleCollection StyleCollection
		{
			get
			{
				// Reload rebuilds the list from the current style set on every read, so the
				// returned collection mirrors the styles at that moment rather than any earlier
				// contents.
				m_namedStyles.Reload();
				return m_namedStyles;
			}
		}


		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
		[SerializedType( typeof(C1.Win.C1Chart.ChartGroup))]
		public ChartGroupSnapshot ChartGroupsCollection
		{
			get
			{
				// In owner mode each read returns whatever CreateSnapshot produces from the
				// chart's group collection.
				if ( m_owner != null )
					return m_owner.ChartGroups.ChartGroupsCollection.CreateSnapshot();
				else
					return m_groups;
			}
			set
			{
				m_groups = value;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public Title Header
		{
			get
			{
				if ( m_owner != null)
					return m_owner.Header;
				else
					return m_header;
			}
			set
			{
				m_header = value;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public Title Footer
		{
			get
			{
				if ( m_owner != null)
					return m_owner.Footer;
				else
					return m_footer;
			}
			set
			{
				m_footer = value;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public Legend Legend
		{
			get
			{
				if ( m_owner != null)
					return m_owner.Legend;
				else
					return m_legend;
			}
			set
			{
				m_legend = value;
			}
		}


		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public ChartAreaSettings ChartArea
		{
			get
			{
				if ( m_owner != null)
					return m_owner.ChartArea.Model.AreaSettings;
				else
					return m_chartArea;
			}
			set
			{
				m_chartArea = value;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
		[SerializedType( typeof(C1.Win.C1Chart.Axis))]
		public AxisCollection Axes
		{
			get
			{
				if ( m_owner != null )
					return m_owner.ChartArea.Axes.ToAxisList();
				else
					return m_axes;
			}
			set
			{
				Axis x = m_axes[0]; // in case axis persisted alone.
				Axis y = m_axes[1];
				Axis z = m_axes[2];
				m_axes = value;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
		[SerializedType( typeof(C1.Win.C1Chart.AlarmZone))]
		public AlarmZonesCollection AlarmZones
		{
			get
			{
				if ( m_owner != null )
					return m_owner.ChartArea.Model.PlotAreaSetting.AlarmZones;
				else
					return m_alarmZones;
			}
			set
			{
				m_alarmZones = value;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
		[SerializedType( typeof(C1.Win.C1Chart.Label))]
		public LabelsCollection LabelsCollection
		{
			get 
			{
				if ( m_owner != null )
					return m_owner.ChartLabels.LabelsCollection;
				else
					return this.m_labels; 
			}
			set
			{
				m_labels = value;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public AutoLabelArrangement AutoLabelArrangement
		{
			get
			{
				if ( m_owner != null )
					return m_owner.ChartLabels.AutoArrangement;
				else
					return m_arrangement;
			}
			set
			{
				m_arrangement = value;
			}
		}

		/// <summary>
		/// Written only when an arrangement exists and IsDefault() returns false.
		/// </summary>
		public bool ShouldSerializeAutoLabelArrangement()
		{
			// The ShouldSerialize<Property> method name follows the System.ComponentModel pattern
			// that designers use to decide whether to persist a property.
			AutoLabelArrangement arrangement = this.AutoLabelArrangement;
			if ( arrangement != null && !arrangement.IsDefault())
				return true;
			return false;
		}

		[ DefaultValue( false)]
		[ XmlAttribute()]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public bool UseAntiAliasedGraphics
		{
			get
			{
				if ( m_owner != null)
					return m_owner.UseAntiAliasedGraphics;
				else
					return m_useAntiAliasedGraphics;
			}
			set
			{
				m_useAntiAliasedGraphics = value;
			}
		}

		[ DefaultValue( false)]
		[ XmlAttribute()]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public bool UseAntiAliasedText
		{
			get
			{
				if ( m_owner != null)
					return m_owner.UseAntiAliasedText;
				else
					return m_useAntiAliasedText;
			}
			set
			{
				m_useAntiAliasedText = value;
			}
		}

		[ DefaultValue( false)]
		[ XmlAttribute()]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public bool UseGrayscale
		{
			get
			{
				if ( m_owner != null)
					return m_owner.UseGrayscale;
				else
					return m_useGrayscale;
			}
			set
			{
				m_useGrayscale = value;
			}
		}

		
		[ DefaultValue( false)]
		[ XmlAttribute()]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public bool GroupReversedDraw
		{
			get
			{
				if ( m_owner != null)
					return m_owner.ChartGroups.ReversedDraw;
				else
					return m_groupReversedDraw;
			}
			set
			{
				m_groupReversedDraw = value;
			}
		}


        [DefaultValue(ColorGeneration.Custom)]
        [XmlAttribute()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ColorGeneration ColorGeneration
        {
            get
            {
                if (m_owner != null)
                    return this.m_owner.ColorGeneration;
                else
                    return this.m_colorGeneration;
            }
            set
            {
                this.m_colorGeneration = value;
            }
        }

		[DefaultValue( "")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public string VisualEffectsData
		{
			get
			{
				if ( m_owner != null)
					return m_owner.VisualEffectsData;
				else
					return m_visualEffectsData;
			}
			set
			{
				m_visualEffectsData = value;
			}
		}

		//====================================================================================================	
		// Internal functions

		protected override void initChart( ChartSerializable b)
		{
			// Only another Chart2DPropBag can be applied; any other argument returns before the
			// update depth is raised, so no increment is left unmatched.
			Chart2DPropBag ps = null;
			if ( b is Chart2DPropBag)
				ps = (Chart2DPropBag)b;
			else
				return;

			((baseChart)m_owner).IncrementUpdateDepth();

			// The loaded bag has no owner, so its fields hold the values read from the document;
			// VisualEffectsData, GroupReversedDraw and ColorGeneration are read through
			// properties, which fall back to those same fields.
			m_owner.UseAntiAliasedText = ps.m_useAntiAliasedText;
			m_owner.UseAntiAliasedGraphics = ps.m_useAntiAliasedGraphics;
			m_owner.UseGrayscale = ps.m_useGrayscale;
			m_owner.VisualEffectsData = ps.VisualEffectsData;
			m_owner.ChartGroups.ReversedDraw = ps.GroupReversedDraw;
            m_owner.ColorGeneration = ps.ColorGeneration;
			
			// Titles and the legend go through CopyFrom on their base objects, so the chart keeps
			// its own Title and Legend instances.
			m_owner.Header.baseTitle.CopyFrom(ps.m_header.baseTitle);
			m_owner.Footer.baseTitle.CopyFrom( ps.m_footer.baseTitle);
			
			m_owner.Legend.baseLegend.CopyFrom(ps.m_legend.baseLegend);

			// Unlike the sections around it, area settings are handed to the chart through the
			// property setter instead of CopyFrom.
			m_owner.ChartArea.Model.AreaSettings= ps.ChartArea;

			//
			// Add a collection, not need another copying (assigning pointers).
			//
			m_owner.ChartArea.Model.PlotAreaSetting.AlarmZones.CopyFrom(ps.m_alarmZones);

			// Handling 3D array and axes.
			if( ps.m_axes.Count >= 1 )
				m_owner.ChartArea.Model.PrimaryXAxis.CopyFrom( ps.m_axes[0].Core );
			// Loaded axes map to chart axes by position: 0 to PrimaryXAxis, 1 to PrimaryYAxis, 2
			// to PrimaryY2Axis. A shorter list leaves the remaining axes as they were, and entries
			// past the third are ignored.
			if( ps.m_axes.Count >= 2 )
				m_owner.ChartArea.Model.PrimaryYAxis.CopyFrom( ps.m_axes[1].Core );
			if( ps.m_axes.Count >= 3 )
				m_owner.ChartArea.Model.PrimaryY2Axis.CopyFrom( ps.m_axes[2].Core );

			// The loaded styles are built into the ownerless collection's own style set, and that
			// set replaces the chart's ControlStyle; an empty list keeps the current styles.
			if ( ps.m_namedStyles.Count > 0)
			{
				// Reset the control style here, the styles will be replaced.
				m_owner.ControlStyle = ps.m_namedStyles.BuildStyles();
			}

			// Axis borders are forced to None after any style replacement, which agrees with
			// buildString never writing Border for styles whose names start with Axis.
			m_owner.ChartArea.Model.PrimaryXAxis.m_ChartStyle.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.None;
			m_owner.ChartArea.Model.PrimaryYAxis.m_ChartStyle.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.None;
			m_owner.ChartArea.Model.PrimaryY2Axis.m_ChartStyle.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.None;

            // Only the first two chart groups are copied; further loaded groups are ignored, and a
            // missing one leaves the chart's group unchanged.
            if (ps.m_groups.Count >= 1)
				m_owner.ChartGroups.ChartGroupsCollection[0].CopyFrom( ps.m_groups[0]);
            if (ps.m_groups.Count >= 2)
				m_owner.ChartGroups.ChartGroupsCollection[1].CopyFrom( ps.m_groups[1]);

			m_owner.ChartLabels.LabelsCollection.CopyFrom( ps.m_labels);

			m_owner.ChartLabels.AutoArrangement.CopyFrom(ps.m_arrangement);
			
			//
			// Images in chart labels are not handled by deserialization but by deserializing code.
			//
			
			LoadImages();

			// The control's BackColor, ForeColor and Font are brought in line with the chart
			// style, which may just have been replaced; each one is assigned only when it differs.
			if( m_owner.BackColor != m_owner.Style.BackColor )
			{
				m_owner.BackColor = m_owner.Style.BackColor;
			}
			if( m_owner.ForeColor != m_owner.Style.ForeColor )
			{
				m_owner.ForeColor = m_owner.Style.ForeColor;
			}
			if( m_owner.Font != m_owner.Style.Font )
			{
				m_owner.Font = m_owner.Style.Font;
			}

			((baseChart)m_owner).DecrementUpdateAndInvalidate();
		}

		/// <summary>
		/// Pairs m_owner.images with m_owner.imageNames by position. Header and Footer go to the
		/// titles, and a name such as Label3 sets the image of ChartLabels[3], where the number is
		/// the text after the first five characters.
		/// </summary>
		private void LoadImages()
		{
			System.Drawing.Image[] imgs = m_owner.images;
			string[] names = m_owner.imageNames;
			// If either array is null or their lengths differ, no image is applied, but both
			// arrays are still cleared below.
			if( imgs != null && names != null && imgs.Length == names.Length )
			{
				for( int i=0; i < imgs.Length; i++ )
				{
					switch( names[i] )
					{
						case "Header":
							m_owner.Header.Image = imgs[i];
							break;
						case "Footer":
							m_owner.Footer.Image = imgs[i];
							break;
						default:
							if( names[i].StartsWith( "Label" ) )
							{
								// A suffix that is not an integer, or an index that the label
								// collection rejects, throws; the exception is swallowed, so that
								// image is skipped and the loop goes on.
								try
								{
									int index = int.Parse(names[i].Remove(0,5));
									m_owner.ChartLabels[index].Image = imgs[i];
								}
								catch
								{}
							}
							break;
					}
				}
			}
			// Clearing both arrays means the images are applied once per load.
			m_owner.images = null;
			m_owner.imageNames = null;
		}
	
		/// <summary>
		/// Sets the owner's update depth straight to zero rather than decrementing it, so any
		/// increments still open when loading ends are discarded.
		/// </summary>
		protected override void endLoad()
		{
			if ( this.m_owner != null)
				this.m_owner.UpdateDepth = 0;
		}
	}
}
