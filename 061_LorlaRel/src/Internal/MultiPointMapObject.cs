/*
 * Multipoint map object that keeps a point count, an origin, a symbol index and a label position
 * in public fields set by the caller, and writes them to an srX in a fixed order through lmsK.
 * After the header written by DWpR, it writes qWkO and the point count, three zeros through aWpS,
 * three zeros through fWp1, the symbol index and one more zero byte. It then writes the label
 * position and the four EWpF values. The sWpn() flag decides how those last values go out: as
 * short offsets from Origin when true, or as absolute values through aWpS when false.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal
{
    internal partial class MultiPointMapObject : Internal.Irt
    {
        public int PointCount ;
        public System.Drawing.Point Origin  ;
        public byte SymbolIndex ;
        /// <summary>
        /// Label coordinates are absolute; lmsK subtracts Origin from them only in the offset form.
        /// </summary>
        public int LabelX  ;
        public int LabelY  ;

        #region Protected
        public override void lmsK(                                       // export mappings
                Internal.srX _file                                       // file where to write
            )
        {
            MultiPointMapObject this_ = this as MultiPointMapObject ;

            // The call order is the record layout, so inserting, dropping or reordering a call
            // shifts every later value in the output.
            DWpR( _file                                                           ) ;
            _file.aWpS(qWkO                                                       ) ;
            _file.aWpS(PointCount                                                 ) ;
            _file.aWpS(0                                                          ) ;
            _file.aWpS(0                                                          ) ;
            _file.aWpS(0                                                          ) ;
            _file.fWp1(0                                                          ) ;
            _file.fWp1(0                                                          ) ;
            _file.fWp1(0                                                          ) ;
            _file.fWp1(SymbolIndex                                                ) ;
            _file.fWp1(0                                                          ) ;
            if ( this_.sWpn() )
            {
                // Offsets are narrowed to short with C#'s default unchecked cast, so a difference
                // outside -32768..32767 wraps. For LabelX 1000 and Origin.X 900, the value written
                // is 100.
                _file.NWpf((short)( LabelX - Origin.X )                           ) ;
                _file.NWpf((short)( LabelY - Origin.Y )                           ) ;
                // The origin itself is written at full width, between the label offsets and the
                // EWpF offsets.
                _file.aWpS( Origin.X                                              ) ;
                _file.aWpS( Origin.Y                                              ) ;
                // rW7a and vW7F are offset by Origin.X, while QW7D and kW7r are offset by
                // Origin.Y.
                _file.NWpf((short)( EWpF.rW7a - Origin.X )                        ) ;
                _file.NWpf((short)( EWpF.QW7D - Origin.Y )                        ) ;
                _file.NWpf((short)( EWpF.vW7F - Origin.X )                        ) ;
                _file.NWpf((short)( EWpF.kW7r - Origin.Y )                        ) ;
            }
            else
            {
                // Without the flag, the same six values go out unchanged through aWpS, and no
                // origin is written.
                _file.aWpS(LabelX                                                 ) ;
                _file.aWpS(LabelY                                                 ) ;
                _file.aWpS(EWpF.rW7a                                              ) ;
                _file.aWpS(EWpF.QW7D                                              ) ;
                _file.aWpS(EWpF.vW7F                                              ) ;
                _file.aWpS(EWpF.kW7r                                              ) ;
            }
        }

        public override Internal.BEl.MetaClass GetMetaClass()
        {
            return MultiPointMapObject.MetaClass.Instance ;
        }
        #endregion // Protected
    } // eof Class MultiPointMapObject

    partial class MultiPointMapObject
    {
        /// <summary>
        /// Metaobject is a dynamic class representation as an object. It allows access to creatector
        /// methods etc.
        /// </summary>
        public new class MetaClass : Internal.Irt.MetaClass
        {
            // MetaClass instance
            public static readonly MultiPointMapObject.MetaClass Instance;

            protected internal MetaClass() { }
            static MetaClass()
            {
                // Created once by the static constructor; GetMetaClass returns this same instance
                // for every MultiPointMapObject.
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
                return typeof( MultiPointMapObject );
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
                return new MultiPointMapObject();
            }

        } // eof Class MetaClass
    }
}
