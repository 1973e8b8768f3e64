/*
 * Gridline style on top of ChartLineStyle, with defaults of a dashed, light gray, one-pixel line,
 * a visibility flag and a spacing in data units with an automatic-spacing switch. Setting a new
 * Spacing turns automatic spacing off once a notifier is attached. IsDefaultStyle reports whether
 * all settings still match the defaults, and CreatePen gives a pen only for a visible grid.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// Describes gridline line style
    /// </summary>
    [TypeConverter(typeof(C1.Win.C1ChartBase.HiddenPropsTypeConverter))]
    public class ChartGridStyle : ChartLineStyle
    {
        internal bool gridVisible;
        internal double gridSpacing;
        /// <summary>
        /// Sets both the current and the default pattern to Dash. IsDefaultStyle and
        /// ShouldSerializeColor test for these same values.
        /// </summary>
        private void InitSettings()
        {
            LinePatternEnum patt = LinePatternEnum.Dash;
            defaultPattern = patt;
            linePattern = patt;
            lineColor = System.Drawing.Color.LightGray;
            lineWidth = 1;
            joinHidden = true;
        }
        internal bool autoSpaceEnabled = true;

        /// <summary>
        /// Constructor
        /// </summary>
        internal ChartGridStyle()
        {
            InitSettings();
        }

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        /// <param name="owner"></param>
        internal ChartGridStyle(iNotifyChanges owner) : base(owner)
        {
            InitSettings();
        }

        /// <summary>
        /// Do we have default style?
        /// </summary>
        internal bool IsDefaultStyle
        {
            get
            {
                // Default means hidden, automatic spacing, zero spacing, Dash for both patterns,
                // LightGray color and width 1; changing any one of these makes it false.
                return( !gridVisible &&
                    autoSpaceEnabled &&
                    gridSpacing == 0 &&
                    linePattern == LinePatternEnum.Dash &&
                    defaultPattern == LinePatternEnum.Dash &&
                    !ShouldSerializeColor() &&
                    lineWidth == 1);
            }
        }

        /// <summary>
        /// Gets or sets the gridline visibility.
        /// </summary>
        [LocalizedDescription("Gets or sets the gridline visibility.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(false)]
        [XmlAttribute]
        public bool Visible
        {
            get { return gridVisible; }
            set 
            { 
                gridVisible = value; NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets gridline spacing in data coordinate units.
        /// </summary>
        [LocalizedDescription("Gets or sets gridline spacing in data coordinate units.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(0d)]
        [XmlAttribute]
        public double Spacing
        {
            get { return gridSpacing; }
            set
            {
                // Setting the same value does nothing. Without a notifier, for example when built
                // with the parameterless constructor, AutoSpace stays on. Example: Spacing = 5 on
                // an owned style turns AutoSpace off.
                if (value != gridSpacing)
                {
                    gridSpacing = value;
                    if (this.notifier != null) autoSpaceEnabled = false;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets automatic gridline spacing calculation.
        /// </summary>
        [LocalizedDescription("Gets or sets automatic gridline spacing calculation.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XmlAttribute]
        [DefaultValue(true)]
        public bool AutoSpace
        {
            get { return autoSpaceEnabled; }
            set
            { 
                autoSpaceEnabled = value; NotifyChanges();
            }
        }

        public override System.Drawing.Color Color
        {
            get
            {
                return base.Color;
            }
            set
            {
                base.Color = value;
            }
        }

       
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeColor()
        {
            // Designer serialization calls this; the color is written only when it differs from
            // LightGray.
            return lineColor != System.Drawing.Color.LightGray;
        }

        public override LinePatternEnum Pattern
        {
            get
            {
                return base.Pattern;
            }
            set
            {
                base.Pattern=value;
            }
        }

        internal override System.Drawing.Pen CreatePen()
        {
            // A hidden grid gives null, so callers must handle a missing pen. For a visible grid
            // the base pen's caps are set to NoAnchor.
            if (gridVisible)
            {
                System.Drawing.Pen pen = base.CreatePen();
                if (pen != null)
                {//overrides values
                    pen.StartCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                    pen.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                }
                return pen;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// string representation
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
             // Example: automatic spacing, hidden grid and spacing 0 give "AutoSpace,<base
             // text>,Spacing=0, Not Visible".
             string tostr = string.Empty;
            if (autoSpaceEnabled)
                tostr = "AutoSpace";
            else
                tostr = "ManualSpacing";

            tostr = tostr + ","+ base.ToString()+",Spacing=" + gridSpacing.ToString() + ",";

            if (!gridVisible)
                tostr += " Not ";

            tostr += "Visible";

            return tostr;
        }

        /// <returns>a list of hidden properties</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string[] GetHiddenProperties()
        {
            // joinHidden is set again before the base builds the list of hidden properties.
            joinHidden = true;
            return base.GetHiddenProperties();
        }
    }
}
