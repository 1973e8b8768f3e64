using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml;
using C1.Win.C1ChartBase;
using C1.Win.C1Chart;
using C1.Util;
using C1.Util.Licensing;
using ns = System.Collections.Specialized;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The chart area.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class Area
	{
		internal AxesChartArea model;

		internal Area(AxesChartArea bm)
		{
			model = bm;
		}
		internal AxesChartArea Model
		{
			get
			{
				return model;
			}
		}
		internal static Area FromModel(AxesChartArea bm)
		{
			if (bm == null) return null;
			return new Area(bm);
		}

		/// <summary>
		/// Wrappers are created lazily and cached, so repeated reads return the same PlotArea, Axis
		/// and Margin instances.
		/// </summary>
		private PlotArea _pa;
		/// <summary>
		/// Gets the PlotArea object
		/// </summary>
		[LocalizedDescription("Gets the PlotArea object")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[ChartProperty(false)]
		public PlotArea PlotArea
		{
			get
			{
				if (_pa == null)
				{
					_pa = PlotArea.FromModel(model.PlotAreaSetting);
				}
				return _pa;
			}
		}

		private Axis _x;
		/// <summary>
		/// Gets the X axis
		/// </summary>
		[LocalizedDescription("Gets the X axis")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[ChartProperty(false)]
		public Axis AxisX
		{
			get
			{
				if (_x == null)
				{
					_x = Axis.FromData(model.PrimaryXAxis);
				}
				return _x;
			}
		}
		private Axis _y;
		/// <summary>
		/// Gets the Y axis
		/// </summary>
		[LocalizedDescription("Gets the Y axis")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[ChartProperty(false)]
		public Axis AxisY
		{
			get
			{
				if (_y == null)
				{
					_y = Axis.FromData(model.PrimaryYAxis);
				}
				return _y;
			}
		}
		private Axis _y2;
		/// <summary>
		/// Gets the Y2 axis
		/// </summary>
		[LocalizedDescription("Gets the Y2 axis")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[ChartProperty(false)]
		public Axis AxisY2
		{
			get
			{
				if (_y2 == null)
				{
					_y2 = Axis.FromData(model.PrimaryY2Axis);
				}
				return _y2;
			}
		}
		/// <summary>
		/// Gets the axes collection. This collection contains the X, Y and Y2 axes
		/// </summary>
		[LocalizedDescription("Gets the axes collection. This collection contains the X, Y and Y2 axes")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public AxesCollection Axes
		{
			get
			{
				return model.Axes;
			}
		}

        /// <summary>
        /// Gets or sets the location of the ChartArea in chart control client coordinates.  Modifying this value will change LocationDefault.
        /// </summary>
        [LocalizedDescription("Gets or sets the location of the ChartArea in chart control client coordinates.  Modifying this value will change LocationDefault.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Point Location
        {
            get
            {
                Point pt = model.LocationDefault;
                int x = pt.X;
                int y = pt.Y;
                // A default of -1 on one coordinate means automatic; only that coordinate falls
                // back to the computed location. For example, default (50, -1) with computed (10,
                // 20) gives (50, 20).
                if (x != -1 || y != -1)
                {
                    if (x == -1) x = model.Location.X;
                    if (y == -1) y = model.Location.Y;
                    return new Point(x, y);
                }
                else
                    return model.Location;
            }
            set
            {
                model.Location = value;
            }
        }
        /// <summary>
        /// Gets or sets the size of the ChartArea in chart control client coordinates.  Modifying this value will change SizeDefault.
        /// </summary>
        [LocalizedDescription("Gets or sets the size of the ChartArea in chart control client coordinates.  Modifying this value will change SizeDefault.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Size Size
        {
            get{
                Size sz = model.SizeDefault;
                int w = sz.Width;
                int h = sz.Height;
                // Same rule as Location: each -1 dimension of SizeDefault is replaced by the
                // computed size.
                if (w != -1 || h != -1)
                {
                    if (w == -1)
                        w = model.Size.Width;
                    if (h == -1)
                        h = model.Size.Height;
                    return new Size(w, h);
                }
                else
                    return model.Size;
            }
            set
            {
                model.Size = value;
            }
        }
        private Margin _m;
        /// <summary>
        /// Gets or sets the margins of the ChartArea
        /// </summary>
        [LocalizedDescription("Gets or sets the margins of the ChartArea")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Margin Margins
        {
            get
            {
                if (_m == null)
                {
                    _m = Margin.FromModel(this.model.MarginSettings);
                }
                return _m;
            }
            set
            {
                // The value's model is copied into the existing margin settings, so the cached
                // wrapper stays valid; a null value throws here.
                this.model.MarginSettings.CopyFrom(value.model);
            }
        }
        /// <include file='docs/C1Chart.xml' path='doc/SerializationBaseProperty/*'/>
        public bool ShouldSerializeMargins()
        {
            return !model.MarginSettings.IsUnset;
        }

		/// <summary>
		/// Gets or sets the default location of the ChartArea.  Negative values will allow autopositioning.
		/// </summary>
		[LocalizedDescription("Gets or sets the default location of the ChartArea.  Negative values will allow autopositioning.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[ChartProperty(false)]
		public Point LocationDefault
        {
            get
            {
                return model.LocationDefault;
            }
            set
            {
                model.LocationDefault = value;
            }
        }

        /// <include file='docs/C1Chart.xml' path='doc/SerializationBaseProperty/*'/>
        public bool ShouldSerializeLocationDefault()
        {
            // (-1, -1) is the automatic default, so only a position with at least one set
            // coordinate is serialized.
            return model.LocationDefault.X != -1 || model.LocationDefault.Y != -1;
        }
        /// <include file='docs/C1Chart.xml' path='doc/BaseReset/*'/>
        public void ResetLocationDefault()
        {
            model.LocationDefault = new Point(-1, -1);
        }

		/// <summary>
		/// Gets or sets the default size of the ChartArea.  Negative values will allow autopositioning.
		/// </summary>
		[LocalizedDescription("Gets or sets the default size of the ChartArea.  Negative values will allow autopositioning.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[ChartProperty(false)]
		public Size SizeDefault
		{
			get
			{
				return model.SizeDefault;
			}
			set
			{
				model.SizeDefault = value;
			}
		}
		/// <include file='docs/C1Chart.xml' path='doc/SerializationBaseProperty/*'/>
		public bool ShouldSerializeSizeDefault()
		{
			return model.SizeDefault.Width != -1 || model.SizeDefault.Height != -1;
		}
		/// <include file='docs/C1Chart.xml' path='doc/BaseReset/*'/>
		public void ResetSizeDefault()
		{
			model.SizeDefault = new Size(-1, -1);
		}


		private Style _s;
		/// <summary>
		/// Gets the ChartArea style.  Inherits from the C1Chart style
		/// </summary>
		[LocalizedDescription("Gets the ChartArea style. Inherits from the C1Chart style")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Style Style
		{
			get
			{
				if (_s == null)
				{
					_s = Style.FromBaseStyle(model.StyleReference);
				}
				return _s;
			}
		}
		/// <include file='docs/C1Chart.xml' path='doc/SerializationBaseProperty/*'/>
		public bool ShouldSerializeStyle()
		{
			return model.StyleReference.HasDependents();
		}
		/// <include file='docs/C1Chart.xml' path='doc/BaseReset/*'/>
		public void ResetStyle()
		{
			model.StyleReference.ReleaseStyle();
		}

        /// <summary>
		/// Gets or sets the ChartArea visibility
		/// </summary>
		[LocalizedDescription("Gets or sets the ChartArea visibility")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(true)]
		[XmlAttribute]
		public bool Visible
		{
			get { return model.Visible; }
			// The labels are notified before the flag changes, so they observe the old visibility,
			// and only when visibility actually changes.
			set { if (model.Visible != value) { 
					// Areas not attached to a chart, or charts without labels, skip the
					// notification.
					if (model.OwnerChart != null && model.OwnerChart.ChartLabels != null) {
						model.OwnerChart.ChartLabels.InvalidateCache();
					}
                    model.Visible = value; 
				} 
			}
		}

		/// <summary>
		/// Gets or sets whether the X and Y axes are inverted (swapped)
		/// </summary>
		[LocalizedDescription("Gets or sets whether the X and Y axes are inverted (swapped)")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(false)]
		[XmlAttribute]
		public bool Inverted
		{
			get { return model.InvertedAxes; }
			set { model.InvertedAxes = value; }
		}
	}
}
