using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml;
using C1.Win.C1ChartBase;
using System.Drawing;
using C1.Win.C1Chart;
using C1.Util;
using C1.Util.Licensing;
using ns = System.Collections.Specialized;
using System.Drawing.Design;
using System.Drawing.Printing;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The chart plot area.
	/// </summary>
	[TypeConverter(typeof(AreaPropertyConverter))]
	public class PlotArea
	{
		internal ChartPanel model;

		/// <summary>
		/// The parameterless form builds a detached panel with no owner, so the wrapper is usable
		/// without a chart.
		/// </summary>
		internal PlotArea()
		{
			model = new ChartPanel(null, null, null);
		}
		internal PlotArea(ChartPanel pobj)
		{
			// The wrapper holds no state of its own; every property reads and writes through this
			// panel.
			model = pobj;
		}

		internal ChartPanel Model
		{
			get
			{
				return model;
			}
		}

		internal static PlotArea FromModel(ChartPanel pobj)
		{
			// A null panel yields null rather than an empty wrapper, so callers can test for
			// absence.
			if (pobj == null) return null;
			return new PlotArea(pobj);
		}

		/// <summary>
		/// Gets the location of the PlotArea in chart control client coordinates.
		/// </summary>
		[LocalizedDescription("Gets the location of the PlotArea in chart control client coordinates.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Point Location => model.Location;

        /// <summary>
        /// Gets the size of the PlotArea in chart control client coordinates.
        /// </summary>
        [LocalizedDescription("Gets the size of the PlotArea in chart control client coordinates.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Size Size => model.Size;

        /// <summary>
        /// Gets or sets the default location of the PlotArea.  Negative values will allow autopositioning.
        /// </summary>
        [LocalizedDescription("Gets or sets the default location of the PlotArea.  Negative values will allow autopositioning.")]
		[DefaultValue(typeof(Point), "-1,-1")]
		[RefreshProperties(RefreshProperties.Repaint)]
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

        /// <summary>
        /// Gets or sets the default size of the PlotArea.  Negative values will allow autopositioning.
        /// </summary>
        [LocalizedDescription("Gets or sets the default size of the PlotArea.  Negative values will allow autopositioning.")]
		[DefaultValue(typeof(Size), "-1,-1")]
		[RefreshProperties(RefreshProperties.Repaint)]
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
        /// <summary>
        /// Gets or sets the backcolor of the PlotArea.  Inherits from the ChartArea.
        /// </summary>
        [LocalizedDescription("Gets or sets the backcolor of the PlotArea.  Inherits from the ChartArea.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color BackColor
        {
            // Colour and fill settings live on the panel's style reference, so changes here are
            // seen by anything sharing that style.
            get { return model.StyleReference.BackColor; }
            set { model.StyleReference.BackColor = value; }
        }
        /// <include file='docs/C1Chart.xml' path='doc/SerializationBaseProperty/*'/>
        public bool ShouldSerializeBackColor()
        {
            return model.StyleReference.HasBackColor();
        }
        /// <include file='docs/C1Chart.xml' path='doc/BaseReset/*'/>
        public void ResetBackColor()
        {
            model.StyleReference.ResetBackColor();
        }
        /// <summary>
        /// Gets or sets the forecolor of the PlotArea.  Inherits from the ChartArea.
        /// </summary>
        [LocalizedDescription("Gets or sets the forecolor of the PlotArea.  Inherits from the ChartArea.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ForeColor
        {
            get { return model.StyleReference.ForeColor; }
            set
            {
                // The border colour follows the fore colour; setting only the style's fore colour
                // would leave a boxed border in the old colour.
                model.StyleReference.ForeColor = value;
                model.StyleReference.Border.Color = value;
            }
        }
        /// <include file='docs/C1Chart.xml' path='doc/SerializationBaseProperty/*'/>
        public bool ShouldSerializeForeColor()
        {
            return model.StyleReference.HasForeColor();
        }
        /// <include file='docs/C1Chart.xml' path='doc/BaseReset/*'/>
        public void ResetForeColor()
        {
            model.StyleReference.ResetForeColor();
            // After the reset, the border is resynchronised to whatever fore colour the reset
            // produced, keeping the same pairing as the setter.
            model.StyleReference.Border.Color = model.StyleReference.ForeColor;
        }
        /// <summary>
        /// Gets or sets the whether the PlotArea background is opaque.  Inherits from the ChartArea.
        /// </summary>
        [LocalizedDescription("Gets or sets the whether the PlotArea background is opaque.  Inherits from the ChartArea.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool Opaque
        {
            get { return model.StyleReference.Opaque; }
            set { model.StyleReference.Opaque = value; }
        }
        /// <include file='docs/C1Chart.xml' path='doc/SerializationBaseProperty/*'/>
        public bool ShouldSerializeOpaque()
        {
            return model.StyleReference.HasOpaque();
        }
        /// <include file='docs/C1Chart.xml' path='doc/BaseReset/*'/>
        public void ResetOpaque()
        {
            model.StyleReference.ResetOpaque();
        }
        /// <summary>
        /// Gets or sets the whether the PlotArea is enclosed in a box (solid border)
        /// </summary>
        [LocalizedDescription("Gets or sets the whether the PlotArea is enclosed in a box (solid border)")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool Boxed
        {
            get
            {
                // Boxed is derived, not stored: any border style other than None counts as boxed.
                return model.StyleReference.Border.BorderStyle != C1.Win.C1ChartBase.BorderStyleEnum.None;
            }
            set
            {
                baseChartBorder bdr = model.StyleReference.Border;
                bool old = bdr.BorderStyle != C1.Win.C1ChartBase.BorderStyleEnum.None;
                // Nothing changes when the value matches the current state, so an existing custom
                // border thickness or colour survives a repeated true.
                if (value != old)
                {
                    if (value)
                    {
                        // Turning the box on always forces a 1-pixel solid border in the fore
                        // colour, replacing any earlier thickness or style.
                        bdr.Thickness = 1;
                        bdr.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.Solid;
                        bdr.Color = model.StyleReference.ForeColor;
                    }
                    else
                    {
                        // Turning it off only clears the style; thickness and colour stay, but are
                        // replaced again if Boxed is set back to true.
                        model.StyleReference.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.None;
                    }
                }
            }
        }

        /// <summary>
		/// Gets or sets the PlotArea visibility
		/// </summary>
		[LocalizedDescription("Gets or sets the PlotArea visibility")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(true)]
		[XmlAttribute]
		public bool Visible
		{
			get { return model.Visible; }
			set { model.Visible = value; }
		}

		/// <summary>
		/// Gets the AlarmZonesCollection
		/// </summary>
		[LocalizedDescription("Gets the AlarmZonesCollection")]
        [RefreshProperties(RefreshProperties.Repaint)]
		public AlarmZonesCollection AlarmZones {
			get { return model.AlarmZones;}
		}

		/// <summary>
		/// Gets or sets the second backcolor.
		/// </summary>
		[LocalizedDescription("Gets or sets the second backcolor.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color BackColor2
		{
			get { return model.StyleReference.BackColor2; }
			set { model.StyleReference.BackColor2 = value; }
		}
		/// <include file='docs/C1Chart.xml' path='doc/BackColor2/*'/>
		public bool ShouldSerializeBackColor2()
		{
			// The second back colour is written only when set; Color.Empty marks it as unused.
			return !BackColor2.IsEmpty;
		}
		
		/// <summary>
		/// Gets or sets the type of gradient background filling.
		/// </summary>
		[LocalizedDescription("Gets or sets the type of gradient background filling.")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(GradientStyleEditor), typeof(UITypeEditor))]
		public GradientStyleEnum GradientStyle
		{
			// The public enum and the style enum are cast by numeric value, so their members must
			// stay in the same order.
			get{ return (GradientStyleEnum)model.StyleReference.GradientStyle; }
			set{ model.StyleReference.GradientStyle = (C1.Win.C1Themes.Shared.C1MapGradientStyle)value;}
		}
		/// <include file='docs/C1Chart.xml' path='doc/SerializationBaseProperty/*'/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShouldSerializeGradientStyle()
		{
			// None is the default, so only a real gradient is serialized.
			return model.StyleReference.GradientStyle != C1.Win.C1Themes.Shared.C1MapGradientStyle.None;
		}
		/// <include file='docs/C1Chart.xml' path='doc/BaseReset/*'/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public void ResetGradientStyle()
		{
			model.StyleReference.GradientStyle = C1.Win.C1Themes.Shared.C1MapGradientStyle.None;
		}

		/// <summary>
		/// Gets the View3D object.
		/// </summary>
		[LocalizedDescription("Gets the View3D object.")]
		public View3D View3D
		{
			get { return this.Model.view3D; }
		}

		/// <summary>
		/// Gets or sets the type of hatch background filling.
		/// </summary>
		[LocalizedDescription("Gets or sets the type of hatch background filling.")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(HatchStyleEditor2), typeof(UITypeEditor))]
		public HatchStyleEnum HatchStyle
		{
			// Cast by numeric value as with GradientStyle; both enums must keep matching members.
			get{ return (HatchStyleEnum)model.StyleReference.HatchStyle; }
			set{ model.StyleReference.HatchStyle = (C1.Util.Styles.HatchStyleEnum)value;}
		}
		/// <include file='docs/C1Chart.xml' path='doc/SerializationBaseProperty/*'/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShouldSerializeHatchStyle()
		{
			return model.StyleReference.HatchStyle != C1.Util.Styles.HatchStyleEnum.None;
		}
		/// <include file='docs/C1Chart.xml' path='doc/BaseReset/*'/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public void ResetHatchStyle()
		{
			model.StyleReference.HatchStyle = C1.Util.Styles.HatchStyleEnum.None;
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use anti-aliasing while rendering chart data.
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether to use anti-aliasing while rendering chart data.")]
		[DefaultValue(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool UseAntiAlias
		{
			get { return model.antiAlias; }
			set 
			{ 
				// The change notification is raised only on a real change, avoiding needless
				// redraws when the same value is assigned.
				if (model.antiAlias != value)
				{
					model.antiAlias = value;
					model.NotifyChanges();
				}
			}
		}
	}
}
