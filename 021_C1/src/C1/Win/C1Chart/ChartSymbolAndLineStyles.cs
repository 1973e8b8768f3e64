using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Represents the symbol used to draw an individual point in the <see cref="ChartLine"/>.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
    public class ChartSymbolStyle : ICloneable
    {
        /// <summary>
        /// The clone gets no notifier, so changes to it do not make any chart redraw until
        /// SetNotifier is called.
        /// </summary>
        object ICloneable.Clone()
        {
            return new ChartSymbolStyle()
            {
                fillColor = fillColor,
                outlineColor = outlineColor,
                fillColorAlt = fillColorAlt,
                outlineColorAlt = outlineColorAlt,
                colorAssigned = colorAssigned,
                symbolShape = symbolShape,
                shapeAssigned = shapeAssigned,
                size = size,
                outlineWidth = outlineWidth
            };
        }

        /// <summary>
        /// Default symbol size in pixels; it must match the DefaultValue(5) attribute on Size, or
        /// the designer will serialize the wrong default.
        /// </summary>
        private int size = 5;
        private int outlineWidth = 1;
        /// <summary>
        /// Color.Empty means no colour has been set; ShouldSerializeOutlineColor relies on this.
        /// </summary>
        internal Color fillColor = Color.Empty;
        internal Color outlineColor = Color.Empty;
        /// <summary>
        /// The Alt colours are always set together with the primary colours by the Color and
        /// OutlineColor setters.
        /// </summary>
        internal Color fillColorAlt = Color.Empty;
        internal Color outlineColorAlt = Color.Empty;
        internal SymbolShapeEnum symbolShape;
        /// <summary>
        /// Set when either colour is assigned; it marks that a colour was chosen explicitly, not
        /// that its value differs from the default.
        /// </summary>
        internal bool colorAssigned;
        internal iNotifyChanges notifier;
        internal bool shapeAssigned;

        /// <summary>
        /// Initializes a new instance of the ChartSymbolStyle class.
        /// </summary>
        public ChartSymbolStyle()
		{
		}

        internal ChartSymbolStyle(iNotifyChanges owner)
        {
            this.notifier = owner;
        }

        /// <summary>
        /// Lets a cloned or deserialized style be attached to an owner after it is built.
        /// </summary>
        internal void SetNotifier(iNotifyChanges owner)
        {
            this.notifier = owner;
        }

        /// <summary>
        /// Does nothing when there is no notifier, so a standalone style can be changed without
        /// failing.
        /// </summary>
        internal virtual void NotifyChanges()
        {
            if (notifier != null)
                notifier.NotifyChanges();
        }

        /// <summary>
        /// Copies appearance values only; colorAssigned, shapeAssigned and the notifier are kept as
        /// they are, and nothing is notified.
        /// </summary>
        internal void CopyFrom(ChartSymbolStyle aCopy)
        {
            fillColor = aCopy.fillColor;
            outlineColor = aCopy.outlineColor;
            fillColorAlt = aCopy.fillColorAlt;
            outlineColorAlt = aCopy.outlineColorAlt;
            symbolShape = aCopy.symbolShape;
            size = aCopy.size;
            outlineWidth = aCopy.outlineWidth;
        }

        /// <summary>
        /// Gets or sets the size of the data point symbol (in pixels).
        /// </summary>
        [LocalizedDescription("Gets or sets the size of the data point symbol")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(5)]
        [XmlAttribute]
        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                // Negative sizes are raised to 0, but values above 1000 are ignored and leave the
                // old size in place.
                if (value < 0)
                {
                    value = 0;
                }
                if (value > 1000)
                {
                    return;
                }
                size = value;
                // Notifies on every accepted assignment, even when the value has not changed.
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the outline width of the data point symbol (in pixels).
        /// </summary>
        [LocalizedDescription("Gets or sets the outline width of the data point symbol")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(1)]
        [XmlAttribute]
        public int OutlineWidth
        {
            get
            {
                return outlineWidth;
            }
            set
            {
                // Negative widths are raised to 0, but values above 1000 are ignored and leave the
                // old width in place.
                if (value < 0)
                {
                    value = 0;
                }
                if (value > 1000)
                {
                    return;
                }
                outlineWidth = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the color of the data point symbol.
        /// </summary>
        [LocalizedDescription("Gets or sets the color of the data point symbol")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XmlAttribute]
        public Color Color
        {
            get
            {
                return fillColor;
            }
            set
            {
                fillColor = value;
                // Setting Color overwrites the alternate fill colour too, so any separate
                // alternate value is lost.
                fillColorAlt = value;
                colorAssigned = true;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the outline color of the data point symbol.
        /// </summary>
        [LocalizedDescription("Gets or sets the outline color of the data point symbol")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XmlAttribute]
        public Color OutlineColor
        {
            get
            {
                return outlineColor;
            }
            set
            {
                outlineColor = value;
                // Setting OutlineColor overwrites the alternate outline colour too.
                outlineColorAlt = value;
                colorAssigned = true;
                NotifyChanges();
            }
        }

        /// <summary>
		/// Indicates whether the OutlineColor property needs to be serialized.
		/// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeOutlineColor()
        {
            // An outline colour is written out only when it is not Color.Empty.
            return !outlineColor.IsEmpty;
        }

        /// <summary>
        /// Gets or sets the shape of the data point symbol.
        /// </summary>
        [LocalizedDescription("Gets or sets the shape of the data point symbol")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XmlAttribute]
        public SymbolShapeEnum Shape
        {
            get
            {
                return symbolShape;
            }
            set
            {
                // shapeAssigned stays true from now on, even if the default shape is assigned
                // back.
                symbolShape = value;
                shapeAssigned = true;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Returns a string representation of the ChartSymbolStyle type object.
        /// </summary>
        /// <returns>String containing shape and color pattern of the symbol and what size it is (pixel).</returns>
        public override string ToString()
        {
            return symbolShape.ToString() + ", " + fillColor.ToString() + ", " + size.ToString() + " pixel";
        }
    }

	/// <summary>
	/// Represents the line style used to draw the <see cref="ChartLine"/> visual element.
	/// </summary>
	[TypeConverter(typeof(C1.Win.C1ChartBase.HiddenPropsTypeConverter))]
    public class ChartLineStyle : ICloneable
    {
        /// <summary>
        /// The clone leaves out the notifier and defaultPattern, so ShouldSerializePattern on it
        /// compares against the enum's zero value.
        /// </summary>
        object ICloneable.Clone()
        {
            return new ChartLineStyle()
            {
                lineColor = lineColor,
                colorValue = colorValue,
                colorSet = colorSet,
                linePattern = linePattern,
                lineWidth = lineWidth,
                miterLimitValue = miterLimitValue,
                joinStyle = joinStyle,
                joinHidden = joinHidden
            };
        }

        internal LinePatternEnum linePattern;
        /// <summary>
        /// Default thickness; it must match the DefaultValue(1) attribute on Thickness.
        /// </summary>
        internal int lineWidth = 1;
        internal Color lineColor = Color.Empty;
        internal Color colorValue = Color.Empty;
        internal iNotifyChanges notifier;
        internal bool colorSet;
        /// <summary>
        /// The pattern treated as the default by ShouldSerializePattern; it is not set anywhere in
        /// this class.
        /// </summary>
        internal LinePatternEnum defaultPattern;
        internal LineJoin joinStyle;
        /// <summary>
        /// Default miter limit; it must match the DefaultValue(10f) attribute on MiterLimit.
        /// </summary>
        internal float miterLimitValue = 10f;
        internal bool joinHidden;

        /// <summary>
        /// Initializes a new instance of the ChartLineStyle class.
        /// </summary>
        public ChartLineStyle()
        {

        }

        internal ChartLineStyle(iNotifyChanges owner)
        {
            this.notifier = owner;
        }

        internal void SetNotifier(iNotifyChanges owner)
        {
            this.notifier = owner;
        }

        internal virtual void NotifyChanges()
        {
            if (notifier != null)
                notifier.NotifyChanges();
        }

        /// <summary>
        /// Copies appearance values but not colorSet, defaultPattern or the notifier, and nothing
        /// is notified.
        /// </summary>
        internal void CopyFrom(ChartLineStyle aCopy)
        {
            lineColor = aCopy.lineColor;
            colorValue = aCopy.colorValue;
            linePattern = aCopy.linePattern;
            lineWidth = aCopy.lineWidth;
            joinStyle = aCopy.joinStyle;
            miterLimitValue = aCopy.miterLimitValue;
            joinHidden = aCopy.joinHidden;
        }

        /// <summary>
        /// Gets or sets the thickness of the <see cref="ChartLine"/> line (in pixels).
        /// </summary>
        [LocalizedDescription("Gets or sets the thickness of the line")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(1)]
        [XmlAttribute]
        public int Thickness
        {
            get
            {
                return lineWidth;
            }
            set
            {
                // Unlike the symbol Size setter, a negative thickness is ignored here instead of
                // being raised to 0, and values above 1000 are ignored as well.
                if (value < 0 || value > 1000)
                {
                    return;
                }
                lineWidth = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the color of the <see cref="ChartLine"/> line.
        /// </summary>
        [LocalizedDescription("Gets or sets the color of the line")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XmlAttribute]
        public virtual Color Color
        {
            get
            {
                return lineColor;
            }
            set
            {
                lineColor = value;
                // colorValue always follows lineColor through this setter; colorSet marks that a
                // colour was assigned explicitly.
                colorValue = value;
                colorSet = true;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the pattern of the <see cref="ChartLine"/> line.
        /// </summary>
        [LocalizedDescription("Gets or sets the pattern of the line")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XmlAttribute]
        public virtual LinePatternEnum Pattern
        {
            get
            {
                return linePattern;
            }
            set
            {
                linePattern = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the joining style of the drawn line segments.
        /// </summary>
        [LocalizedDescription("Gets or sets the joining style of the drawn line segments")]
        [DefaultValue(LineJoin.Miter)]
        [XmlAttribute]
        public virtual LineJoin LineJoin
        {
            get
            {
                return joinStyle;
            }
            set
            {
                joinStyle = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the miter limit of the joints of the drawn line.
        /// </summary>
        [LocalizedDescription("Gets or sets the miter limit of the joints of the drawn line")]
        [DefaultValue(10f)]
        [XmlAttribute]
        public virtual float MiterLimit
        {
            get
            {
                return miterLimitValue;
            }
            set
            {
                // Any float is accepted without clamping, and the value is handed on to the Pen
                // unchanged.
                miterLimitValue = value;
                NotifyChanges();
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializePattern()
        {
            // The pattern is serialized only when it differs from defaultPattern.
            return (linePattern != defaultPattern);
        }

        internal virtual Pen CreatePen(bool returnTransparentStyle)
        {
            Pen p = null;

            // A None pattern gives a null pen unless the caller asks for a transparent one, so
            // callers must handle null.
            if (linePattern.Equals(LinePatternEnum.None))
            {
                if (returnTransparentStyle)
                    p = new Pen(Color.Transparent);
            }
            else
            {
                // Each call builds a new Pen, a disposable GDI+ object that the caller owns.
                p = new Pen(lineColor, lineWidth);
                // The enum is cast directly to DashStyle, so every non-None LinePatternEnum value
                // must equal the DashStyle value it stands for.
                p.DashStyle = (DashStyle)linePattern;
                p.LineJoin = LineJoin;
                p.MiterLimit = MiterLimit;
            }

            return p;
        }

        /// <summary>
        /// With this overload a None pattern always gives null.
        /// </summary>
        internal virtual Pen CreatePen()
        {
            return CreatePen(false);
        }

        /// <summary>
        /// Returns a string representation of the ChartLineStyle type object.
        /// </summary>
        public override string ToString()
        {
            string aResult =
                linePattern.ToString() + ", " + lineColor.ToString() + ", " + lineWidth.ToString() + " pixel";
            // When the join settings are hidden, the summary leaves out LineJoin and MiterLimit.
            if (!joinHidden)
                aResult += ", " + LineJoin.ToString() + ", " + MiterLimit.ToString();
            return aResult;
        }

        /// <summary>
        /// Provides an array of properties not to be exposed at design-time through the C1Chart object.
        /// Needed for code-gen rendering of a C1Chart.
        /// </summary>
        /// <returns>Array of object property names as strings.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string[] GetHiddenProperties()
        {
            string[] p = null;

            // Returns null when nothing is hidden, and only the join properties when joinHidden is
            // set.
            if (joinHidden)
            {
                p = new string[2]
                    { "LineJoin", "MiterLimit" };
            }

            return p;
        }
    }
}
