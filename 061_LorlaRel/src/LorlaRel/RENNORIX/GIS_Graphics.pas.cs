namespace LorlaRel.RENNORIX
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.IO.Compression;
    using System.Windows.Forms;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Xml.Serialization;
    using Prj = LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX;
    using BitmapImage = System.Windows.Media.Imaging.BitmapImage;
    using SkiaBitmapImage = System.Windows.Media.Imaging.BitmapImage;
    using PlatformBitmap = System.Drawing.Bitmap;
    using DColor = System.Drawing.Color;
    using LorlaRel.RTL;
    using Font = System.Drawing.Font;
    using System.Diagnostics.CodeAnalysis;
    using LorlaRel.RENNORIX.WPF;
    using System.Windows.Resources;
    using System.Windows.Shapes;
    using System.Drawing.Imaging;
    /// <summary>
    ///   Abstract factory class producing graphic primitives: bitmaps.
    /// </summary>
    public abstract class DRAROVEL_BitmapFactory
    {
        /// <inheritdoc cref="DRAROVEL_BitmapFactory"/>
        protected internal DRAROVEL_BitmapFactory()
            : base()
        {
        }

        /// <inheritdoc cref="DRAROVEL_BitmapFactory"/>
        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        /// <param name="_parent">
        ///   parent factory
        /// </param>
        /// <param name="_width">
        ///   bitmap width
        /// </param>
        /// <param name="_height">
        ///   bitmap height
        /// </param>
        /// <returns>
        ///   created bitmap
        /// </returns>
        public abstract DRAROVEL_BitmapAbstract DoCreate(
            DRAROVEL_Bitmap _parent,
            int _width,
            int _height
        );

        /// <summary>
        ///   For internal use only.
        /// </summary>
        /// <param name="_parent">
        ///   parent factory
        /// </param>
        /// <param name="_bmp">
        ///   source
        /// </param>
        /// <returns>
        ///   created bitmap
        /// </returns>
        public abstract DRAROVEL_BitmapAbstract DoCreateFromBitmap(
            DRAROVEL_Bitmap _parent,
            object _bmp
        );

        /// <summary>
        ///   For internal use only.
        /// </summary>
        /// <param name="_parent">
        ///   parent factory
        /// </param>
        /// <param name="_path">
        ///   source file path
        /// </param>
        /// <returns>
        ///   created bitmap
        /// </returns>
        public abstract DRAROVEL_BitmapAbstract DoCreateFromFile(
            DRAROVEL_Bitmap _parent,
            String   _path
        );

        /// <summary>
        ///   For internal use only.
        /// </summary>
        /// <param name="_parent">
        ///   parent factory
        /// </param>
        /// <param name="_stream">
        ///   source stream
        /// </param>
        /// <returns>
        ///   created bitmap
        /// </returns>
        public abstract DRAROVEL_BitmapAbstract DoCreateFromStream(
            DRAROVEL_Bitmap _parent,
            object _stream
        );

        /// <summary>
        ///   For internal use only.
        /// </summary>
        /// <param name="_parent">
        ///   parent factory
        /// </param>
        /// <param name="_ref">
        ///   source resource handle
        /// </param>
        /// <param name="_name">
        ///   source resource name
        /// </param>
        /// <returns>
        ///   created bitmap
        /// </returns>
        public abstract DRAROVEL_BitmapAbstract DoCreateFromResource(
            DRAROVEL_Bitmap _parent,
            IntPtr _ref,
            String _name
            );

        /// <summary>
        ///   For internal use only.
        /// </summary>
        /// <returns>
        ///   created format
        /// </returns>
        public abstract DRAROVEL_BitmapFormat NativeFormat();

        /// <summary>
        ///   For internal use only.
        /// </summary>
        /// <returns>
        ///   created order
        /// </returns>
        public abstract DRAROVEL_BitmapLinesOrder NativeLineOrder();

        /// <summary>
        ///   For internal use only.
        /// </summary>
        /// <returns>
        ///   created type
        /// </returns>
        public abstract DRAROVEL_BitmapType BitmapType();

        /// <summary>
        ///   Common class methods.
        /// </summary>
        public  class MetaClass
        {
            /// <summary>
            /// Singleton accessor.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();
            #pragma warning disable 1591

            protected internal MetaClass()
            {
            }

            public virtual Type ActualType()
            {
                return typeof( global::LorlaRel.RENNORIX.DRAROVEL_BitmapFactory );
            }

            public static implicit operator Type( MetaClass aInst )
            {
                return aInst.ActualType();
            }

            protected internal object @new(
            )
            {
                throw new Exception("abstract method");
            }
            #pragma warning restore 1591
        }
    }


    /// <summary>
    ///   Color map gradient.
    /// </summary>
    /// <remarks>
    ///   WARNING! This Object supports extended methods available only
    ///   in the DK and VCL editions.
    /// </remarks>
    public class DRAROVEL_GradientMap
    {
        internal int useCount;
        internal String name;
        internal DRAROVEL_ColorMap[] map;
        internal DRAROVEL_ColorMapEx[] subMap;
        internal DRAROVEL_ColorSchema mapType;

        internal bool isOver(
            DRAROVEL_ColorMap[] a
        )
        {
            // check if colors are distributed evenly
            int i;
            double d1;
            double d2;
            bool result;
            result = true;
            if ( a == null || a.Length <= 2 )
                return result;
            d1 = a[1].Index - a[0].Index;
            // Each gap is compared with the first one; a single gap that differs by more than the
            // tolerance of 1 ends the check.
            for (i = 1; i <= a.Length - 1 - 1; i++)
            {
                d2 = a[i + 1].Index - a[i].Index;
                if (!__Global.GisIsSameValue(d1, d2, 1))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Picks the palette for a requested class count. A nonzero _subClass that differs from the
        /// length of Map is looked up among the SubMap entries, and Map is used when no entry is
        /// picked.
        /// </summary>
        internal virtual DRAROVEL_ColorMap[] realizeColorMap(
            int _subClass
       )
        {
            int i;
            int j;
            int z;
            DRAROVEL_ColorMap[] result;

            result = null;
            z = -1;

            if ((_subClass != 0) && ((Map?.Length ?? 0) != _subClass))
            {
                // find the nearest high domain
                int maxlen;
                maxlen = -1;
                for (i = 0; i <= (SubMap?.Length ?? 0) - 1; i++)
                {
                    j = SubMap[i].Colors?.Length ?? 0;
                    // A negative _subClass never selects an entry, so it always falls back to Map.
                    if (_subClass > 0)
                    {
                        // found exact color scheme for requested class number
                        if (j == _subClass)
                        {
                            z = i;
                            break;
                        }
                        // choice the nearest high color scheme for class number
                        else if (j >= maxlen)
                        {
                            maxlen = j;
                            z = i;
                            // nothing to do even if colors are more but not too much
                            if (maxlen > _subClass)
                                break;
                        }
                    }
                }

                if (z >= 0)
                {
                    j = SubMap[z].Colors?.Length ?? 0;
                    System.Array.Resize(ref result, j);
                    for (i = 0; i <= j - 1; i++)
                    {
                        // Indices are spread evenly over 0..100. With 5 colours they are 0, 25,
                        // 50, 75 and 100. A palette of one colour gives 0/0, which is NaN.
                        result[i].Index = i / ((double)j - 1) * 100;
                        result[i].RGB = SubMap[z].Colors[i];
                    }
                }
            }

            // in case of no subMap use map
            if ( result == null )
            {
                // The result is copied from Map because RealizeColorMap swaps entries in place
                // when reversing, and that must not alter the shared Map.
                result = new DRAROVEL_ColorMap[Map?.Length ?? 0] ;
                System.Array.Copy( Map, 0, result, 0, Map?.Length ?? 0 ) ;
            }

            return result;
        }

        /// <summary>
        ///   Create an instance.
        /// </summary>
        public DRAROVEL_GradientMap(
        )
        : base()
        {
            name = String.Empty;
            map = null;
            subMap = null;
            mapType = DRAROVEL_ColorSchema.Sequential;
            useCount = 0;
        }

        /// <summary>
        ///   Create an instance with a specified name.
        /// </summary>
        /// <param name="_map">
        ///   color map
        /// </param>
        /// <param name="_name">
        ///   name
        /// </param>
        /// <param name="_submap">
        ///   subMap of colors
        /// </param>
        /// <param name="_mapType">
        ///   color theme type
        /// </param>
        public DRAROVEL_GradientMap(
            String _name,
            DRAROVEL_ColorMap[] _map,
            DRAROVEL_ColorMapEx[] _submap,
            DRAROVEL_ColorSchema _mapType
        )
        : this()
        {
            name = _name;
            map = _map;
            subMap = _submap;
            mapType = _mapType;
        }

        /// <summary>
        ///   Provide next color from the map.
        /// </summary>
        /// <returns>
        ///   Next color.
        /// </returns>
        /// <remarks>
        ///   When reaching the end a  "DRAROVEL_Color.None" is returned.
        ///   Use Reset to reinitialize process.
        /// </remarks>
        public virtual DRAROVEL_Color NextColor()
        {
            // Once every colour in map has been handed out, this keeps returning None until Reset
            // is called.
            if (useCount >= (map?.Length ?? 0))
                return DRAROVEL_Color.None;

            {
                var tempU = useCount;
                useCount = useCount + 1;
                return map[tempU].RGB;
            }
        }

        /// <summary>
        /// Reset color map counter.
        /// </summary>
        public void Reset()
        {
            useCount = 0;
        }

        /// <summary>
        ///  Create color map.
        /// </summary>
        /// <param name="_mode">
        /// continuous or discrete
        /// </param>
        /// <param name="_subClass">
        /// number of classes
        /// </param>
        /// <param name="_reverse">
        /// oder of colors
        /// </param>
        /// <returns>
        /// new Map.
        /// </returns>
        public DRAROVEL_ColorMap[] RealizeColorMap(
            DRAROVEL_ColorMapMode _mode = DRAROVEL_ColorMapMode.Continuous,
          int _subClass = 0,
          bool _reverse = false
        )
        {
            DRAROVEL_ColorMap[] res;
            int i;
            int l;
            DRAROVEL_Color c;
            DRAROVEL_ColorMap[] tmp_map;

            res = null;

            tmp_map = realizeColorMap(_subClass);
            // set order
            if (_reverse)
            {
                // Only the colours are swapped, so the indices stay in ascending order. For a
                // length of 4, l is 1 and pairs (0,3) and (1,2) are swapped. For a length of 5, l
                // is 2 and the middle entry is swapped with itself.
                l = (tmp_map.Length - 1) / 2;
                for (i = 0; i <= l; i++)
                {
                    c = tmp_map[i].RGB;
                    tmp_map[i].RGB = tmp_map[tmp_map.Length - 1 - i].RGB;
                    tmp_map[tmp_map.Length - 1 - i].RGB = c;
                }
            }

            // Discrete mode turns each colour into a flat band of two stops with the same colour,
            // so the output is twice as long as the input.
            if (_mode == DRAROVEL_ColorMapMode.Discrete)
            {
                double d1;
                double d2;
                double d3;
                double i1;
                double i2;
                int c1;
                c1 = tmp_map?.Length ?? 0;

                l = 2 * c1;
                System.Array.Resize(ref res, l);

                // With even spacing, every index is scaled by (n-1)/n so that n equal bands fit
                // the range. For n = 5 at 0, 25, 50, 75 and 100, the first band is 0..20 and the
                // next is 20..40. The last band ends at the unscaled top index, 100.
                i1 = (c1 - 1.0) / c1;
                for (i = 0; i <= c1 - 1; i++)
                {
                    if (isOver(tmp_map))
                    {
                        d1 = (i1 * tmp_map[i].Index);
                        if (i == c1 - 1)
                            d3 = tmp_map[i].Index;
                        else
                            d3 = i1 * tmp_map[i + 1].Index;
                    }
                    else
                    {
                        // calculate x values
                        d2 = tmp_map[i].Index;
                        if (i == c1 - 1)
                            d3 = d2;
                        else
                            d3 = tmp_map[i + 1].Index;
                        if (i == 0)
                            i2 = d2;
                        else
                            i2 = tmp_map[i - 1].Index;
                        d1 = ((i2 + d2) / 2.0);
                        d3 = ((d2 + d3) / 2.0);
                    }
                    res[2*i].Index = d1;
                    res[2*i].RGB = tmp_map[i].RGB;
                    // change x only
                    res[2*i+1].Index = d3;
                    res[2*i+1].RGB = tmp_map[i].RGB;
                }

                // The bands are copied back over the original entries of the resized tmp_map, so
                // the caller receives the band list.
                l = 2 * c1;
                System.Array.Resize(ref tmp_map, l);
                if (res != null)
                {
                    for (i = 0; i <= res.Length - 1; i++)
                    {
                        tmp_map[i].Index = res[i].Index;
                        tmp_map[i].RGB = res[i].RGB;
                    }
                }
            }

            return tmp_map;

        }

        /// <summary>
        ///   Map name.
        /// </summary>
        public String Name
        {
          get
          {
            return name;
          }
        }

        /// <summary>
        ///   Map color map settings.
        /// </summary>
        public DRAROVEL_ColorMap[] Map
        {
          get
          {
            return map;
          }
        }

        /// <summary>
        ///   Map subcolor map settings.
        /// </summary>
        public DRAROVEL_ColorMapEx[] SubMap
        {
          get
          {
            return subMap;
          }
        }

        /// <summary>
        ///   Map color theme type associated with the gradient map.
        /// </summary>
        public DRAROVEL_ColorSchema MapType
        {
          get
          {
            return mapType;
          }
        }
    }

    /// <summary>
    /// Dynamic color map settings getting color scheme from colorsapace angle
    /// genrating color in colorspace specified and converting it to RGB
    /// can be done internally or by API
    /// </summary>
    public class DRAROVEL_GradientMapUnique : DRAROVEL_GradientMap
    {
        /// <summary>
        /// This is the number of colours produced when no class count, or -1, is requested.
        /// </summary>
        private const int NUMBER_OF_COLORS = 13;
        /// <summary>
        /// Stepping the hue by this angle keeps consecutive colours far apart on the hue wheel
        /// without ever repeating exactly.
        /// </summary>
        private const double GOLDEN_ANGLE = 137.50776405003785;

        private double hMin ;
        private double hMax ;
        private double sMin ;
        private double sMax ;
        private double lMin ;
        private double lMax ;
        private DRAROVEL_ColorInterpolationMode colorSpace;
        private double originHue;

        /// <summary>
        /// Each range getter returns the stored bound only when it applies to the current colour
        /// space, and 0 otherwise. The S fields double as chroma in HCL, and the H, S and L fields
        /// double as R, G and B in RGB mode.
        /// </summary>
        private double getHMin(
        )
        {
            double result;
            result = 0.0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.HSL ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HSL360 ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HCL)
            {
                result = hMin;
            }
            return result;
        }

        private double getHMax(
        )
        {
            double result;
            result = 0.0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.HSL ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HSL360 ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HCL
               )
            {
                result = hMax;
            }
            return result;
        }

        private double getSMin(
        )
        {
            double result;
            result = 0.0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.HSL ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HSL360
               )
            {
                result = sMin;
            }
            return result;
        }

        private double getSMax(
        )
        {
            double result;
            result = 0.0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.HSL ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HSL360
               )
            {
                result = sMax;
            }
            return result;
        }

        private double getLMin(
        )
        {
            double result;
            result = 0.0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.HSL ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HSL360 ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HCL
               )
            {
                result = lMin;
            }
            return result;
        }

        private double getLMax(
        )
        {
            double result;
            result = 0.0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.HSL ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HSL360 ||
                colorSpace == DRAROVEL_ColorInterpolationMode.HCL
               )
            {
                result = lMax;
            }
            return result;
        }

        private double getCMin(
        )
        {
            double result;
            result = 0.0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.HCL)
            {
                result = sMin;
            }
            return result;
        }

        private double getCMax(
        )
        {
            double result;
            result = 0.0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.HCL)
            {
                result = sMax;
            }
            return result;
        }

        private byte getRMin(
        )
        {
            byte result;
            result = 0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.RGB)
            {
                result = (byte)LorlaRel.RTL.__Global.RoundS(hMin);
            }

            return result;
        }

        private byte getRMax(
        )
        {
            byte result;
            result = 0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.RGB)
            {
                result = (byte)LorlaRel.RTL.__Global.RoundS(hMax);
            }
            return result;
        }

        private byte getGMin(
        )
        {
            byte result;
            result = 0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.RGB)
            {
                result = (byte)LorlaRel.RTL.__Global.RoundS(sMin);
            }
            return result;
        }

        private byte getGMax(
        )
        {
            byte result;
            result = 0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.RGB)
            {
                result = (byte)LorlaRel.RTL.__Global.RoundS(sMax);
            }
            return result;
        }

        private byte getBMin(
        )
        {
            byte result;
            result = 0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.RGB)
            {
                result = (byte)LorlaRel.RTL.__Global.RoundS(lMin);
            }
            return result;
        }

        private byte getBMax(
        )
        {
            byte result;
            result = 0;
            if (colorSpace == DRAROVEL_ColorInterpolationMode.RGB)
            {
                result = (byte)LorlaRel.RTL.__Global.RoundS(lMax);
            }
            return result;
        }

        /// <summary>
        /// Colours come from NextColor, which advances useCount. Each call therefore continues the
        /// hue sequence instead of restarting it, unless Reset is called first.
        /// </summary>
        internal override DRAROVEL_ColorMap[] realizeColorMap(
           int _subClass
       )
        {
            int i;
            int l;
            double step;
            DRAROVEL_ColorMap[] tmpMap;

            tmpMap = null;

            // Any _subClass below -1 produces null.
            if ((_subClass == 0) || (_subClass == -1))
                l = NUMBER_OF_COLORS;
            else if (_subClass < (-1))
                return tmpMap;
            else
                l = _subClass;

            System.Array.Resize(ref tmpMap, l);

            // A single class gets index 0. Without this check, the step would divide by zero.
            if (l == 1)
                step = 0.0;
            else
                step = 100.0 / (l - 1);

            for (i = 0; i <= l - 1; i++)
            {
                tmpMap[i].Index = i * step;
                tmpMap[i].RGB = NextColor();
            }

            return tmpMap;
        }

        /// <summary>
        ///   Create an instance wit default value and no color space.
        /// </summary>
        public DRAROVEL_GradientMapUnique(
        )
        : base()
        {
            originHue = 0;
            colorSpace = DRAROVEL_ColorInterpolationMode.None;
            hMin = 0 ;
            hMax = 1 ;
            sMin = 0 ;
            sMax = 1 ;
            lMin = 0 ;
            lMax = 1 ;
        }

        /// <summary>
        ///   Create an instance with a specified name.
        /// </summary>
        /// <param name="_name">
        ///   name
        /// </param>
        /// <param name="_mapType">
        ///   color theme type
        /// </param>
        /// <param name="_hMin">
        ///   min. hue for gradient
        /// </param>
        /// <param name="_hMax">
        ///   max. hue for gradient
        /// </param>
        /// <param name="_sMin">
        ///   min. saturation for gradient
        /// </param>
        /// <param name="_sMax">
        ///   max. saturation for gradient
        /// </param>
        /// <param name="_lMin">
        ///   min. luminosity for gradient
        /// </param>
        /// <param name="_lMax">
        ///   max. luminosity for gradient
        /// </param>
        public DRAROVEL_GradientMapUnique(
             String _name,
             DRAROVEL_ColorSchema _mapType,
             double _hMin = 0.0,
             double _hMax = 1.0,
             double _sMin = 0.0,
             double _sMax = 1.0,
             double _lMin = 0.0,
             double _lMax = 1.0
     )
            : this(_name, _mapType, _hMin, _hMax, _sMin, _sMax, _lMin, _lMax, DRAROVEL_ColorInterpolationMode.HSL)
        {
        }

        /// <summary>
        ///   Create an instance with a specified name and color space.
        /// </summary>
        /// <param name="_name">
        ///   name
        /// </param>
        /// <param name="_mapType">
        ///   color theme type
        /// </param>
        /// <param name="_aMin">
        ///   min. hue, red, saturation for gradient
        /// </param>
        /// <param name="_aMax">
        ///   max. hue, red, saturation for gradient
        /// </param>
        /// <param name="_bMin">
        ///   min. saturation, green, luminosity for gradient
        /// </param>
        /// <param name="_bMax">
        ///   max. saturation, green, luminosity for gradient
        /// </param>
        /// <param name="_cMin">
        ///   min. luminosity, blue, saturation for gradient
        /// </param>
        /// <param name="_cMax">
        ///   max. luminosity, blue, saturation for gradient
        /// </param>
        /// <param name="_colorSpace">
        ///   space in which gradient is calucuated
        /// </param>
        public DRAROVEL_GradientMapUnique(
            String _name,
            DRAROVEL_ColorSchema _mapType,
            double _aMin,
            double _aMax,
            double _bMin,
            double _bMax,
            double _cMin,
            double _cMax,
            DRAROVEL_ColorInterpolationMode _colorSpace
        )
        : base( _name, null, null, _mapType )
        {
            colorSpace = _colorSpace;
            // The random starting hue gives each instance a different palette, because NextColor
            // walks the hue from this origin.
            originHue = LorlaRel.RTL.__Global.GetRandom() * 360;
            hMin = _aMin;
            hMax= _aMax;
            sMin = _bMin;
            sMax = _bMax;
            lMin = _cMin;
            lMax = _cMax;
            // The base map is built with one colour at index 0, which consumes the first hue step.
            map = RealizeColorMap(DRAROVEL_ColorMapMode.Continuous, 1, false);
        }

        /// <inheritdoc cref="DRAROVEL_GradientMap.NextColor"/>
        override public DRAROVEL_Color NextColor(
        )
        {

            // Unlike the base class, this method never runs out of colours and never returns None.
            // For example, with an origin of 0 the third call uses 275.0 degrees.
            double x = originHue + useCount * GOLDEN_ANGLE;
            DRAROVEL_Color result = CreateColorFromHue(x / 360);
            useCount++;
            return result;
        }

        /// <summary>
        ///   Create color by its HUE in given settings
        /// </summary>
        /// <param name="_hue">
        ///   Hue from 0.0 to 1.0
        /// </param>
        /// <returns>
        ///   Color from gradient
        /// </returns>
        public DRAROVEL_Color CreateColorFromHue(
            double _hue
       )
        {
            double h;
            double s;
            double l;
            double c;
            DRAROVEL_Color result = default;

            h = _hue * 360;
            // This wraps the hue into the range 0..360, so values above 1 or below 0 from the
            // golden-angle walk still map onto the configured range.
            h = h - 360 * LorlaRel.RTL.__Global.FloorS((h / 360));
            double colorHMin = HMin;
            double colorHMax = HMax;
            // Only HSL bounds are given as fractions of 0..1, so they are scaled to degrees here.
            // HSL360 and HCL bounds are taken as degrees already.
            if (colorSpace == DRAROVEL_ColorInterpolationMode.HSL)
            {
                colorHMin *= 360;
                colorHMax *= 360;
            }
            h = colorHMin + ((colorHMax - colorHMin) * h / 360);
            // Lightness, and saturation or chroma below, are drawn at random within their bounds.
            // The same hue can therefore yield different colours.
            l = LorlaRel.RTL.__Global.GetRandom() * (LMax - LMin) + LMin;
            switch (colorSpace)
            {
                // RGB mode produces no colour here, and the result stays at its default value.
                case DRAROVEL_ColorInterpolationMode.RGB:
                    break;
                case DRAROVEL_ColorInterpolationMode.HSL:
                case DRAROVEL_ColorInterpolationMode.HSL360:
                    s = LorlaRel.RTL.__Global.GetRandom() * (SMax - SMin) + SMin;
                    result = DRAROVEL_Color.FromHSL((float)(h / 360), (float)s, (float)l);
                    break;
                case DRAROVEL_ColorInterpolationMode.HCL:
                    c = LorlaRel.RTL.__Global.GetRandom() * (CMax - CMin) + CMin;
                    result = DRAROVEL_Color.FromHCL(h, c, l);
                    break;
            }

            return result;
        }

        /// <summary>
        ///   Min. hue for gradient.
        /// </summary>
        /// <returns>Min. hue</returns>
        public double HMin
        {
            get { return getHMin(); }
        }

        /// <summary>
        ///   Max. hue for gradient.
        /// </summary>
        /// <returns>Max. hue</returns>
        public double HMax
        {
            get { return getHMax(); }
        }

        /// <summary>
        ///   Min. saturation for gradient.
        /// </summary>
        /// <returns>Min. saturation</returns>
        public  double SMin
        {
          get { return getSMin(); }
        }

        /// <summary>
        ///   Max. saturation for gradient.
        /// </summary>
        /// <returns>Max. saturation</returns>
        public double SMax
        {
            get { return getSMax(); }
        }

        /// <summary>
        ///   Min. luminosity for gradient.
        /// </summary>
        /// <returns>Min. luminosity</returns>
        public double LMin
        {
            get { return getLMin(); }
        }

        /// <summary>
        ///   Max. luminosity for gradient.
        /// </summary>
        /// <returns>Max. luminosity</returns>
        public double LMax
        {
            get { return getLMax(); }
        }

        /// <summary>
        ///   Min. chroma for gradient.
        /// </summary>
        /// <returns>Min. chroma</returns>
        public double CMin
        {
            get { return getCMin(); }
        }

        /// <summary>
        ///   Max. chroma for gradient.
        /// </summary>
        /// <returns>Max. chroma</returns>
        public double CMax
        {
            get { return getCMax(); }
        }

        /// <summary>
        ///   Min. red for gradient.
        /// </summary>
        /// <returns>Min. red</returns>
        public  byte RMin
        {
            get { return getRMin(); }
        }

        /// <summary>
        ///   Max. red for gradient.
        /// </summary>
        /// <returns>Max. red</returns>
        public byte RMax
        {
            get { return getRMax(); }
        }

        /// <summary>
        ///   Min. green for gradient.
        /// </summary>
        /// <returns>Min. green</returns>
        public byte GMin
        {
            get { return getGMin(); }
        }

        /// <summary>
        ///   Max. green for gradient.
        /// </summary>
        /// <returns>Max. green</returns>
        public byte GMax
        {
            get { return getGMax(); }
        }


        /// <summary>
        ///   Min. blue for gradient.
        /// </summary>
        /// <returns>Min. blue</returns>
        public byte BMin
        {
            get { return getBMin(); }
        }

        /// <summary>
        ///   Max. blue for gradient.
        /// </summary>
        /// <returns>Max. blue</returns>
        public byte BMax
        {
            get { return getBMax(); }
        }


    }
}
