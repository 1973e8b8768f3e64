/*
 * Presents the font settings of a parent label as a separate object. Name, Style and Color read
 * and write the parent's FontName, FontStyle and FontColor directly. Size converts between points
 * and the parent's stored FontSize units using PtToFontSize and FontSizeToPt. FParent is the only
 * state kept here, so every read shows the parent's current values.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Label font parameters definition.
    /// </summary>
    public class DRAROVEL_ParamsLabelFont
    {
        #region internals
            /// <summary>
            /// Every property forwards to this parent label. It must be a DRAROVEL_ParamsLabel,
            /// otherwise the cast gives null and each access throws.
            /// </summary>
            internal Object FParent ;

        #endregion

        #region privates

        internal String fget_Name ()
        {
            return ( FParent as DRAROVEL_ParamsLabel ).FontName ;
        }

        internal void fset_Name (string a)
        {
            ( FParent as DRAROVEL_ParamsLabel ).FontName = a ;
        }
        internal int fget_Size ()
        {
            // The stored value is converted to points; for example, a stored FontSize of 240 gives
            // 240 / 20 = 12 points.
            return FontSizeToPt ( ( FParent as DRAROVEL_ParamsLabel ).FontSize ) ;
        }

        /// <summary>
        /// Stores PtToFontSize(a), so setting 12 points writes 240 into the parent.
        /// </summary>
        internal void fset_Size (int a)
        {
            ( FParent as DRAROVEL_ParamsLabel ).FontSize = PtToFontSize ( a ) ;
        }
        internal DRAROVEL_FontStyle fget_Style ()
        {
            return ( FParent as DRAROVEL_ParamsLabel ).FontStyle ;
        }

        internal void fset_Style (DRAROVEL_FontStyle a)
        {
            ( FParent as DRAROVEL_ParamsLabel ).FontStyle = a ;
        }
        internal DRAROVEL_Color fget_Color ()
        {
            return ( FParent as DRAROVEL_ParamsLabel ).FontColor ;
        }

        internal void fset_Color (DRAROVEL_Color a)
        {
            ( FParent as DRAROVEL_ParamsLabel ).FontColor = a ;
        }
        #endregion

        #region Public
        /// <summary>
        /// Multiplies by 20 and takes the absolute value, so 12 and -12 both become 240. The
        /// sentinel -268435455 is returned unchanged and is not scaled.
        /// </summary>
        public static int PtToFontSize( int _value )
        {
            int result;
            if ( _value == -268435455 )
                return -268435455 ;
            else
            {
                result = LorlaRel.RTL.__Global.Abs ( _value*20 ) ;
            }
        return result;
        }

        /// <summary>
        /// Turns a stored size back into points and caps the result at 250. A negative value is
        /// first scaled by 96/1440 and then by 20; for -240 that is -23040 / 1440 = -16, times 20 =
        /// -320, and -320 / 20 = -16. A magnitude above 1000000000 is replaced by 150 when negative
        /// or 200 when positive, and both cases end as 10 points.
        /// </summary>
        public static int FontSizeToPt( int _value )
        {
            int res = 0;

            int result;
            if ( _value == -268435455 )
                return -268435455 ;
            else
            if ( _value < 0 )
            {
                if (LorlaRel.RTL.__Global.Abs(_value) > 1000000000)
                    res = 150;
                else
                    res= _value ;

                res = (int)LorlaRel.RTL.__Global.RoundS( ( (double) ( res *96 ) / (double) ( 1440 ) )*20 ) ;
            }
            else 
            {
                if (LorlaRel.RTL.__Global.Abs(_value) > 1000000000)
                    res = 200;
                else
                    res= _value ;
            }

            // Integer division truncates, so 250 gives 12. A large value such as 6000 gives 300,
            // which the cap turns into 250.
            result = LorlaRel.RTL.__Global.Min( res/20  , 250 ) ;
            return result;
        }


            /// <summary>
            ///   Assign all properties from _source.
            /// </summary>
            /// <param name="_source">
            ///   source from which properties are taken
            /// </param>
            public void Assign ( DRAROVEL_Font _source )
            {
                ( FParent as DRAROVEL_ParamsLabel ).FontName     = _source.Name ;
                ( FParent as DRAROVEL_ParamsLabel ).FontSize     = _source.Size * 20 ;
                ( FParent as DRAROVEL_ParamsLabel ).FontStyle    = _source.Style ;
                ( FParent as DRAROVEL_ParamsLabel ).FontColor    = _source.Color ;
            }

            #region Properties
            /// <summary>
            ///   Font name.
            /// </summary>
            public String Name
            {
                get
                {
                    // Each accessor goes through a local alias to its fget_/fset_ method and
                    // caches nothing.
                    DRAROVEL_ParamsLabelFont obj = this;
                    return obj.fget_Name();
                }
                set
                {
                    DRAROVEL_ParamsLabelFont obj = this;
                    obj.fset_Name ( value ) ;
                }
            }
            /// <summary>
            ///   Font size in points (-1 to large the parent font size;
            ///   -268435455 to do not use a field size ).
            /// </summary>
            public int Size
            {
                get 
                {
                    DRAROVEL_ParamsLabelFont obj = this;
                    return obj.fget_Size() ;
                }
                // Setting -12 stores the same 240 as setting 12, because PtToFontSize drops the
                // sign.
                set 
                {
                    DRAROVEL_ParamsLabelFont obj = this;
                    obj.fset_Size ( value ) ;
                }
            }
            /// <summary>
            ///   Font style.
            /// </summary>
            public DRAROVEL_FontStyle Style
            {
                get 
                {
                    DRAROVEL_ParamsLabelFont obj = this;
                    return obj.fget_Style() ;
                }
                set 
                {
                    DRAROVEL_ParamsLabelFont obj = this;
                    obj.fset_Style ( value ) ;
                }
            }
#endregion
        /// <summary>
            ///   Font color (DRAROVEL_Color.None can be used
            ///   to don't use expression).
            /// </summary>
            public  DRAROVEL_Color Color
            {
                get 
                {
                    DRAROVEL_ParamsLabelFont obj = this;
                    return obj.fget_Color();
                }
                set 
                {
                    DRAROVEL_ParamsLabelFont obj = this;
                    obj.fset_Color ( value ) ;
                }
            }
        #endregion
    }
}
