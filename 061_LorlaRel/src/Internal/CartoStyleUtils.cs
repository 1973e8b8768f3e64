/*
 * Converts Carto style values into renderer values: colour strings into DRAROVEL_Color, numeric
 * text into floats, and a position within a range into an interpolated number. stringToColor picks
 * a parser from the string's prefix, while extractFloat and extractFloatMin turn text into a float
 * and give 0 when that fails. The two interpolate methods map x within [min, max] onto [value_min,
 * value_max], linearly or exponentially. Every member is static and keeps no state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Compression;
using System.Management;
using System.Drawing.Drawing2D;
using System.Device.Location;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using EPSGTables;




namespace Internal{
    /// <summary>
    /// Extension for Carto converter (MML to DRAROVEL Style).
    /// </summary>


    internal class CartoStyleUtils {

        /// <summary>
        /// Get DRAROVEL Color from Carto hex or RGB color expression.  
        /// </summary>
        /// <param name="_color">Carto color expression</param>
        /// <returns>DRAROVEL color</returns>
        public static DRAROVEL_Color stringToColor( String _color ) {
            DRAROVEL_Color ret ;
            String[] items ;
            String s ;

            int   w ;
            byte  r, g, b, a;
            float l, h, s_l, alpha;

            // A string that matches none of the prefixes below returns this default colour.
            ret = default( DRAROVEL_Color ) ;

            if ( _color.StartsWith( '#'.ToString() ) ) { // hex
                w = _color.Length;
                r = 0;
                g = 0;
                b = 0;

                // The short hex form doubles each digit and passes it to StrToInt behind a $
                // prefix, so #f80 gives the same channels as #ff8800: 255, 136, 0. A hex length
                // other than 4 or 7 leaves every channel at 0.
                if ( w == 4 ) {
                    s = LorlaRel.RTL.__Global.Copy( _color, 1, 1 ) ;
                    r = (byte)LorlaRel.RTL.__Global.StrToInt( "$" + s + s ) ;
                    s = LorlaRel.RTL.__Global.Copy( _color, 2, 1 ) ;
                    g = (byte)LorlaRel.RTL.__Global.StrToInt( "$" + s + s ) ;
                    s = LorlaRel.RTL.__Global.Copy( _color, 3, 1 ) ;
                    b = (byte)LorlaRel.RTL.__Global.StrToInt( "$" + s + s ) ;
                } else if ( w == 7 ) {
                    // The six-digit hex form reads two characters per channel, starting after the
                    // #.
                    s = "$" + LorlaRel.RTL.__Global.Copy( _color, 1, 2 ) ;
                    r = (byte)LorlaRel.RTL.__Global.StrToInt( s ) ;
                    s = "$" + LorlaRel.RTL.__Global.Copy( _color, 3, 2 ) ;
                    g = (byte)LorlaRel.RTL.__Global.StrToInt( s ) ;
                    s = "$" + LorlaRel.RTL.__Global.Copy( _color, 5, 2 ) ;
                    b = (byte)LorlaRel.RTL.__Global.StrToInt( s ) ;
                }

                ret = DRAROVEL_Color.FromRGB( r, g, b);
            } else if ( _color.StartsWith("hsla") ) {
                // The copy drops the hsla( prefix and the closing parenthesis before splitting on
                // commas. For example, hsla(120,50%,25%,0.5) gives hue 120/360, and saturation 0.5
                // and lightness 0.25 once each trailing % is removed; alpha 0.5 is passed
                // unscaled.
                items = LorlaRel.RTL.__Global.Copy( _color, 5, _color.Length - 6 ).Split(new char[]{','}) ;
                h = (float)( LorlaRel.RTL.__Global.DotStrToFloat( items [0] ) / 360.0 ) ;
                s_l = (float)( LorlaRel.RTL.__Global.DotStrToFloat( items [1].Remove( items[1].Length - 1 ) ) / 100.0 ) ;
                l = (float)( LorlaRel.RTL.__Global.DotStrToFloat( items [2].Remove( items[2].Length - 1 ) ) / 100.0 ) ;
                alpha = (float)( LorlaRel.RTL.__Global.DotStrToFloat( items [3] ) ) ;
                ret = DRAROVEL_Color.FromAHSL(alpha, h, s_l, l) ;
            } else if ( _color.StartsWith("hsl") ) {
                // Same layout as hsla without the alpha item, with the shorter hsl( prefix
                // stripped.
                items = LorlaRel.RTL.__Global.Copy( _color, 4, _color.Length - 5 ).Split(new char[]{','}) ;
                h = (float)( LorlaRel.RTL.__Global.DotStrToFloat( items [0] ) / 360.0 ) ;
                s_l = (float)( LorlaRel.RTL.__Global.DotStrToFloat( items [1].Remove( items[1].Length - 1 ) ) / 100.0 ) ;
                l = (float)( LorlaRel.RTL.__Global.DotStrToFloat( items [2].Remove( items[2].Length - 1 ) ) / 100.0 ) ;
                ret = DRAROVEL_Color.FromHSL(h, s_l, l) ;
            } else if ( _color.StartsWith("rgba") ) {
                items = LorlaRel.RTL.__Global.Copy( _color, 5, _color.Length - 6 ).Split(new char[]{','}) ;
                r = (byte)LorlaRel.RTL.__Global.StrToInt( items [0] )  ;
                g = (byte)LorlaRel.RTL.__Global.StrToInt( items [1] ) ;
                b = (byte)LorlaRel.RTL.__Global.StrToInt( items [2] ) ;
                // The rgba alpha is a fraction from 0 to 1 scaled to a byte, e.g. 0.5 * 255 =
                // 127.5, which RoundS then rounds.
                a = (byte)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.DotStrToFloat( items [3] ) * 255 ) ;
                ret = DRAROVEL_Color.FromARGB(a, r, g, b) ;
            } else if ( _color.StartsWith("rgb") ) {
                items = LorlaRel.RTL.__Global.Copy( _color, 4, _color.Length - 5 ).Split(new char[]{','}) ;
                r = (byte)LorlaRel.RTL.__Global.StrToInt( items [0] )  ;
                g = (byte)LorlaRel.RTL.__Global.StrToInt( items [1] ) ;
                b = (byte)LorlaRel.RTL.__Global.StrToInt( items [2] ) ;
                ret = DRAROVEL_Color.FromRGB(r, g, b) ;
            }

            return ret ;
        }

        
        /// <summary>
        /// Extract the float part from complex legacy Carto styles  
        /// </summary>
        /// <param name="base_str">Carto expression</param>
        /// <returns>simple value</returns>
        public static float extractFloat( String base_str ) {
            float ret = 0f ;

            // Empty text and text whose parse throws both give 0, so a caller cannot tell a failed
            // parse from a real zero.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( base_str ) ) {
                return ret ;
            }

            try {
                ret = (float) LorlaRel.RTL.__Global.DotStrToFloat( base_str );
            } catch ( Exception ) {
                ret = 0 ;
            }

            return ret ;

        }

        /// <summary>
        /// Extract the float part from complex legacy Carto styles  
        /// </summary>
        /// <param name="base_str">Carto expression</param>
        /// <returns>simple value</returns>
        public static float extractFloatMin( String base_str ) {
            float ret = 0f ;

            // Follows the same rules as extractFloat: empty or unparsable text gives 0.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( base_str ) ) {
                return ret ;
            }

            try {
                ret = (float) LorlaRel.RTL.__Global.DotStrToFloat( base_str );
            } catch ( Exception ) {
                ret = 0 ;
            }

            return ret ;

        }

        /// <summary>
        /// Gets a weighted inter-linear value. 
        /// 
        /// The result will be value*(1-t) + value_max*t where t = (x - min)/(max - min).
        ///
        /// (Linear)
        /// </summary>
        public static double interpolate( double value_min, double value_max, double min, double max, double x ) {

            double ex ;
            // x is clamped to [min, max], so with a positive span the result stays between
            // value_min and value_max.
            if( x < min )      ex = min ;
            else if( x > max ) ex = max ;
                          else ex = x ;
            
            double range = max - min;
            // A span that is about zero or negative returns value_max instead of dividing. E.g.
            // values 0..10 over 0..20 with x = 5 give t = 0.25 and a result of 2.5, while x = 30
            // clamps to 20 and gives 10.
            if( range > 1e-12 )
            {
                double t  = (ex - min) / range;
                double nt = 1.0 - t;
                return t*value_max + nt*value_min;
            }

            return value_max;
        }

        /// <summary>
        /// Gets a weighted inter-exponential value. 
        /// 
        /// The result will be value*(1-t) + value_max*t where t = (b^(x - min) - 1)/(b^(max - min) - 1) and
        ///  b = the exponential base.
        ///  
        /// (Exponential)
        /// </summary>
        public static double interpolateExponential( double value_min, double value_max, double min, double max, double x, double b ) {

            double ex ;
            if( x < min )      ex = min ;
            else if( x > max ) ex = max ;
                          else ex = x ;
            
            double range = max - min;
            if( range > 1e-12 )
            {
                double t;
                // t1 is b raised to the clamped offset from min.
                double t1 = LorlaRel.RTL.__Global.Power( b, ( ex - min ) );
                // With base 1 both powers equal 1 and the general formula would divide zero by
                // zero, so the plain linear weight is used instead.
                if (b == 1)
                {
                    t = ( ex - min ) / range ;
                    return value_min * ( 1 - t ) + value_max * t;
                }
                else
                {
                    // E.g. b = 2, min 0, max 2 and x 1 give t1 = 2, t2 = 4 and t = 1/3, so values
                    // 0..9 yield 3; a base above 1 keeps t small early and moves most of the
                    // change toward max.
                    double t2 = LorlaRel.RTL.__Global.Power( b, ( range ) );
                    t = ( t1 - 1 ) / ( t2 - 1 );                
                    return value_min * ( 1 - t) + value_max * t;
                }
            }

            return value_max;
        }



    }
}
