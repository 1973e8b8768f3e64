/*
 * Text map object whose public fields hold the justification, angle, font style, foreground and
 * background RGB, line end point, text height, and font and pen indexes. lmsK writes them to an
 * srX in a fixed order after the DWpR header. A single sWpn() flag is passed to yWk3 and bWkK. The
 * same flag chooses whether TextHeight is written through NWpf as a short or through aWpS at full
 * width, so all three writes follow one setting.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;


#pragma warning disable 1591

namespace Internal
{
    internal partial class TextMapObject : Internal.Irt
    {
        public short Justification ;
        public int Angle  ;
        public short FontStyle ;
        public byte ForeRed ;
        public byte ForeGreen ;
        public byte ForeBlue ;
        public byte BackRed ;
        public byte BackGreen ;
        public byte BackBlue ;
        public int LineEndX  ;
        public int LineEndY  ;
        public int TextHeight  ;
        public byte FontIndex ;
        public byte PenIndex ;

        #region Protected
        public override void lmsK(                                       // export mappings
                Internal.srX _file                                       // file where to write
            )
        {
            TextMapObject this_ = this as TextMapObject ;

            DWpR( _file                                                         ) ;
            _file.aWpS(qWkO                                                     ) ;
            // pWkz and Angle are narrowed to short with an unchecked cast, so values outside
            // -32768..32767 wrap rather than fail.
            _file.NWpf((short)(pWkz)                                            ) ;
            _file.NWpf(Justification                                            ) ;
            _file.NWpf((short)(Angle)                                           ) ;
            _file.NWpf(FontStyle                                                ) ;
            // Colors go out as six separate bytes: foreground red, green, blue, then background
            // red, green, blue.
            _file.fWp1(ForeRed                                                  ) ;
            _file.fWp1(ForeGreen                                                ) ;
            _file.fWp1(ForeBlue                                                 ) ;
            _file.fWp1(BackRed                                                  ) ;
            _file.fWp1(BackGreen                                                ) ;
            _file.fWp1(BackBlue                                                 ) ;
            // LineEndX and LineEndY are combined into one point and written through yWk3 with the
            // same flag as the rest of the record.
            _file.yWk3(LorlaRel.RTL.__Global.Point( LineEndX , LineEndY ), this_.sWpn()) ;
            // TextHeight is truncated to short in the flagged form, so heights above 32767 wrap
            // there but not in the full-width form.
            if ( this_.sWpn() )
            {
                _file.NWpf(  (short)( TextHeight ) ) ;
            }
            else
            {
                _file.aWpS(TextHeight                                           ) ;
            }
            _file.fWp1(FontIndex                                                ) ;
            // EWpF is written after the font index and before the pen index, again with the sWpn()
            // flag.
            _file.bWkK(EWpF, this_.sWpn()                                                 ) ;
            _file.fWp1(PenIndex                                                 ) ;
        }

        public override Internal.BEl.MetaClass GetMetaClass()
        {
            return TextMapObject.MetaClass.Instance ;
        }
        #endregion // Protected
    } // eof Class TextMapObject

    partial class TextMapObject
    {
        /// <summary>
        /// Metaobject is a dynamic class representation as an object. It allows access to creatector
        /// methods etc.
        /// </summary>
        public new class MetaClass : Internal.Irt.MetaClass
        {
            // MetaClass instance
            public static readonly TextMapObject.MetaClass Instance;

            protected internal MetaClass() { }
            /// <summary>
            /// The static constructor creates the single MetaClass instance that GetMetaClass
            /// returns.
            /// </summary>
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            /// <summary>
            /// Return real type of the object.
            /// </summary>
            /// <returns>
            /// Real type of the shape.
            /// </returns>
            public override Type ActualType()
            {
                return typeof( TextMapObject );
            }
            /// <summary>
            /// Creates new instance of a class without calling the constructor.
            /// </summary>
            /// <returns>
            /// Dynamically created instance of a class.
            /// </returns>
            public override System.Object @new(
            )
            {
                return new TextMapObject();
            }

        } // eof Class MetaClass
    }
}
