using System.ComponentModel;
using System.Drawing;
using C1.Util.VisualEffects;
using System.Xml.Serialization;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// Defines options for rendering effects such as shadows, lights, etc.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class VisualEffectsStyle
    {
        /// <summary>
        /// Every property of this style and of its nested option classes is read from and written
        /// to this painter under the pair (style name, element name); no value is cached here.
        /// </summary>
        private SmartPainter _painter;
        private string _styleName;
        private ShadowStyle _shadow;
        private LightStyle _light;
        private EdgeStyle _edge;
        private ColorOptions _colors;

        /// <summary>
        /// The nested option objects are created once here and shared by reference, so Shadow,
        /// Light, Edge and Colors return the same instances for the life of the style.
        /// </summary>
        internal VisualEffectsStyle(SmartPainter painter, string styleName)
        {
            _painter = painter;
            _styleName = styleName;
            _shadow = new ShadowStyle(this);
            _light = new LightStyle(this);
            _edge = new EdgeStyle(this);
            _colors = new ColorOptions(this);
        }

        /// <summary>
        /// Gets style name.
        /// </summary>
        [LocalizedDescription("Gets style name.")]
        public string Name
        {
            get { return _styleName; }
        }

        /// <summary>
        /// Enables effects.
        /// </summary>
        [LocalizedDescription("Enables effects.")]
        [LocalizedCategory("Appearance")]
        public bool Enabled
        {
            // The painter holds numbers, so booleans are stored as 1 or 0; any nonzero stored
            // value reads back as true.
            get { return _painter.GetElementValue(_styleName, "Enabled") == 0 ? false : true; }
            set { _painter.SetElementValue(_styleName, "Enabled", value ? 1 : 0); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the size of elements depends on control size.
        /// </summary>
        [LocalizedDescription("Gets or sets a value indicating whether the size of elements depends on control size.")]
        public bool Scalable
        {
            get { return _painter.GetElementValue(_styleName, "Scalable") == 0 ? false : true; }
            set { _painter.SetElementValue(_styleName, "Scalable", value ? 1 : 0); }
        }

        /// <summary>
        /// Gets or sets a scale factor which is used to scale elements when Scalable property is true.
        /// </summary>
        [LocalizedDescription("Gets or sets a scale factor which is used to scale elements when Scalable property is true.")]
        public float ScaleEffect
        {
            // The stored value is narrowed to float on read; values written through the setter are
            // already clamped to 0..1.
            get { return (float)_painter.GetElementValue(_styleName, "ScaleEffect"); }
            set
            {
                // Out-of-range input is clamped, not rejected, so 1.5 is stored as 1 and -0.2 as
                // 0.
                if (value < 0)
                    value = 0;
                else if (value > 1)
                    value = 1;
                _painter.SetElementValue(_styleName, "ScaleEffect", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the graphic elements can be grouped when rendering.
        /// </summary>
        [LocalizedDescription("Gets or sets a value indicating whether the graphic elements can be grouped when rendering.")]
        public bool GroupElements
        {
            get { return _painter.GetElementValue(_styleName, "GroupElements") == 0 ? false : true; }
            set { _painter.SetElementValue(_styleName, "GroupElements", value ? 1 : 0); }
        }

        /// <summary>
        /// Gets or sets the angle which is used during rendering.
        /// </summary>
        [LocalizedDescription("Gets or sets the angle which is used during rendering.")]
        [LocalizedCategory("Appearance")]
        public float Angle
        {
            // The stored value is narrowed to float on read; the setter keeps it within -180..180.
            get { return (float)_painter.GetElementValue(_styleName, "Angle"); }
            set
            {
                // Clamps to -180..180 rather than wrapping, so 270 becomes 180, not -90.
                if (value < -180)
                    value = -180;
                else if (value > 180)
                    value = 180;
                _painter.SetElementValue(_styleName, "Angle", value);
            }
        }

        /// <summary>
        /// Gets the shadow settings for the style.
        /// </summary>
        [LocalizedDescription("Gets the shadow settings for the style.")]
        [LocalizedCategory("Styles")]
        public ShadowStyle Shadow { get { return _shadow; } }

        /// <summary>
        /// Gets the light settings for the style.
        /// </summary>
        [LocalizedDescription("Gets the light settings for the style.")]
        [LocalizedCategory("Styles")]
        public LightStyle Light { get { return _light; } }

        /// <summary>
        /// Gets the edge settings for the style.
        /// </summary>
        [LocalizedDescription("Gets the edge settings for the style.")]
        [LocalizedCategory("Styles")]
        public EdgeStyle Edge { get { return _edge; } }

        /// <summary>
        /// Gets color options for the style.
        /// </summary>
        [LocalizedDescription("Gets color options for the style.")]
        [LocalizedCategory("Styles")]
        public ColorOptions Colors { get { return _colors; } }

        /// <summary>
        /// Defines shadow settings.
        /// </summary>
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public class ShadowStyle
        {
            /// <summary>
            /// Holds the owning style so reads and writes go through its painter and style name.
            /// </summary>
            private VisualEffectsStyle _owner;

            internal ShadowStyle(VisualEffectsStyle owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Gets or sets the shadow offset.
            /// </summary>
            [LocalizedDescription("Gets or sets the shadow offset.")]
            public float Offset
            {
                // Element names such as "Offset" are shared with the other option classes under
                // the same style name, so each name must stay distinct across Shadow, Light, Edge
                // and Colors.
                get { return (float)_owner._painter.GetElementValue(_owner._styleName, "Offset"); }
                set
                {
                    // Clamped to 0..5; a value of 7 is stored as 5.
                    if (value < 0)
                        value = 0;
                    else if (value > 5)
                        value = 5;
                    _owner._painter.SetElementValue(_owner._styleName, "Offset", value);
                }
            }

            /// <summary>
            /// Gets or sets the shadow transparency.
            /// </summary>
            [LocalizedDescription("Gets or sets the shadow transparency.")]
            public int Transparency
            {
                // The stored value is truncated toward zero when cast to int.
                get { return (int)_owner._painter.GetElementValue(_owner._styleName, "Transparency"); }
                set
                {
                    // Clamped to the 0..255 byte range, so 300 is stored as 255.
                    if (value < 0)
                        value = 0;
                    else if (value > 255)
                        value = 255;
                    _owner._painter.SetElementValue(_owner._styleName, "Transparency", value);
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether the shadow has soft shape.
            /// </summary>
            [LocalizedDescription("Gets or sets a value indicating whether the shadow has soft shape.")]
            public bool Soft
            {
                get { return _owner._painter.GetElementValue(_owner._styleName, "Soft") == 0 ? false : true; }
                set { _owner._painter.SetElementValue(_owner._styleName, "Soft", value ? 1 : 0); }
            }
        }

        /// <summary>
        /// Defines light settings.
        /// </summary>
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public class LightStyle
        {
            /// <summary>
            /// Holds the owning style so reads and writes go through its painter and style name.
            /// </summary>
            private VisualEffectsStyle _owner;

            internal LightStyle(VisualEffectsStyle owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Gets or sets the light intensity.
            /// </summary>
            [LocalizedDescription("Gets or sets the light intensity.")]
            public float Intensity
            {
                get { return (float)_owner._painter.GetElementValue(_owner._styleName, "Intensity"); }
                set
                {
                    if (value < 0)
                        value = 0;
                    else if (value > 1)
                        value = 1;
                    _owner._painter.SetElementValue(_owner._styleName, "Intensity", value);
                }
            }

            /// <summary>
            /// Gets or sets the light shape.
            /// </summary>
            [LocalizedDescription("Gets or sets the light shape.")]
            public LightShapeEnum Shape
            {
                // The enum is stored as its integer value; an integer that matches no member still
                // casts without error.
                get { return (LightShapeEnum)(int)_owner._painter.GetElementValue(_owner._styleName, "Shape"); }
                set { _owner._painter.SetElementValue(_owner._styleName, "Shape", (int)value); }
            }

            /// <summary>
            /// Gets or sets the light scale. When scale is less than one the light pattern is repeated through the element.
            /// </summary>
            [LocalizedDescription("Gets or sets the light scale. When scale is less than one the light pattern is repeated through the element.")]
            public float Scale
            {
                get { return (float)_owner._painter.GetElementValue(_owner._styleName, "Scale"); }
                set
                {
                    // The lower bound is 0.1, not 0, so a scale of 0 or less is stored as 0.1.
                    if (value < 0.1f)
                        value = 0.1f;
                    else if (value > 1)
                        value = 1;
                    _owner._painter.SetElementValue(_owner._styleName, "Scale", value);
                }
            }

            /// <summary>
            /// Gets or sets the position of light focus.
            /// </summary>
            [LocalizedDescription("Gets or sets the position of light focus.")]
            public float Focus
            {
                get { return (float)_owner._painter.GetElementValue(_owner._styleName, "Focus"); }
                set
                {
                    // Clamped to 0..1; values outside it are pinned to the nearest bound.
                    if (value < 0)
                        value = 0;
                    else if (value > 1)
                        value = 1;
                    _owner._painter.SetElementValue(_owner._styleName, "Focus", value);
                }
            }

            /// <summary>
            /// Gets or sets the light shift.
            /// </summary>
            [LocalizedDescription("Gets or sets the light shift.")]
            public float Shift
            {
                get { return (float)_owner._painter.GetElementValue(_owner._styleName, "Shift"); }
                set
                {
                    // Clamped to 0..1; values outside it are pinned to the nearest bound.
                    if (value < 0)
                        value = 0;
                    else if (value > 1)
                        value = 1;
                    _owner._painter.SetElementValue(_owner._styleName, "Shift", value);
                }
            }

            /// <summary>
            /// Gets or sets the size of light spot.
            /// </summary>
            [LocalizedDescription("Gets or sets the size of light spot.")]
            public float Size
            {
                get { return (float)_owner._painter.GetElementValue(_owner._styleName, "Size"); }
                set
                {
                    // Clamped to 0..1; values outside it are pinned to the nearest bound.
                    if (value < 0)
                        value = 0;
                    else if (value > 1)
                        value = 1;
                    _owner._painter.SetElementValue(_owner._styleName, "Size", value);
                }
            }

            /// <summary>
            /// Gets or sets the type of light gradient.
            /// </summary>
            [LocalizedDescription("Gets or sets the type of light gradient.")]
            public LightGradient Gradient
            {
                // Stored as the enum's integer value and cast back on read.
                get { return (LightGradient)(int)_owner._painter.GetElementValue(_owner._styleName, "Gradient"); }
                set { _owner._painter.SetElementValue(_owner._styleName, "Gradient", (int)value); }
            }
        }

        /// <summary>
        /// Defines edge settings.
        /// </summary>
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public class EdgeStyle
        {
            /// <summary>
            /// Holds the owning style so reads and writes go through its painter and style name.
            /// </summary>
            private VisualEffectsStyle _owner;

            internal EdgeStyle(VisualEffectsStyle owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Gets or sets the width of element edge. When Scalable property is true it is measured in relative units, otherwise - in pixels.
            /// </summary>
            [LocalizedDescription("Gets or sets the width of element edge. When Scalable property is true it is measured in relative units, otherwise - in pixels.")]
            public float Width
            {
                get { return (float)_owner._painter.GetElementValue(_owner._styleName, "Width"); }
                set
                {
                    // Clamped to 0..2 whether Scalable is on or off, so the same cap applies to
                    // relative units and to pixels.
                    if (value < 0)
                        value = 0;
                    else if (value > 2)
                        value = 2;
                    _owner._painter.SetElementValue(_owner._styleName, "Width", value);
                }
            }

            /// <summary>
            /// Gets or sets the radius rounding for rectangular elements. When Scalable property is true it is measured in relative units, otherwise - in pixels.
            /// </summary>
            [LocalizedDescription("Gets or sets the radius rounding for rectangular elements. When Scalable property is true it is measured in relative units, otherwise - in pixels.")]
            public float Rounding
            {
                get { return (float)_owner._painter.GetElementValue(_owner._styleName, "Rounding"); }
                set
                {
                    // Clamped to 0..5; a rounding of 8 is stored as 5.
                    if (value < 0)
                        value = 0;
                    else if (value > 5)
                        value = 5;
                    _owner._painter.SetElementValue(_owner._styleName, "Rounding", value);
                }
            }
        }

        /// <summary>
        /// Defines color options.
        /// </summary>
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public class ColorOptions
        {
            /// <summary>
            /// Holds the owning style so reads and writes go through its painter and style name.
            /// </summary>
            private VisualEffectsStyle _owner;
            internal ColorOptions(VisualEffectsStyle owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Gets or sets the brightness adjustment from -100 to 100.
            /// </summary>
            [LocalizedDescription("Gets or sets the brightness adjustment from -100 to 100.")]
            public int Brightness
            {
                get { return (int)_owner._painter.GetElementValue(_owner._styleName, "Brightness"); }
                set 
                {
                    // Clamped to -100..100; 150 is stored as 100.
                    if (value < -100)
                        value = -100;
                    else if (value > 100)
                        value = 100;
                    _owner._painter.SetElementValue(_owner._styleName, "Brightness", value);
                }
            }

            /// <summary>
            /// Gets or sets the saturation adjustment from -100 to 100.
            /// </summary>
            [LocalizedDescription("Gets or sets the saturation adjustment from -100 to 100.")]
            public int Saturation
            {
                get { return (int)_owner._painter.GetElementValue(_owner._styleName, "Saturation"); }
                set
                {
                    // Clamped to -100..100; -120 is stored as -100.
                    if (value < -100)
                        value = -100;
                    else if (value > 100)
                        value = 100;
                    _owner._painter.SetElementValue(_owner._styleName, "Saturation", value);
                }
            }

            /// <summary>
            /// Gets or sets the color hue shift from 0 to 359.
            /// </summary>
            [LocalizedDescription("Gets or sets the color hue shift from 0 to 359.")]
            public int HueShift
            {
                get { return (int)_owner._painter.GetElementValue(_owner._styleName, "HueShift"); }
                set
                {
                    // Clamped to 0..359 instead of wrapping, so 360 is stored as 359 and -10 as 0.
                    if (value < 0)
                        value = 0;
                    else if (value > 359)
                        value = 359;
                    _owner._painter.SetElementValue(_owner._styleName, "HueShift", value);
                }
            }
        }
    }
}
