/*
 * Caches one native pen for a canvas and rebuilds it only when the pen description changes. Each
 * setter compares the new value with the stored one and raises FChanged when they differ.
 * SelectPen builds a new T_dxPen when FChanged is set or no pen exists, releases the old pen, and
 * clears the flag. A Clear style or a zero width produces no pen at all, so SelectPen can return
 * null and callers must handle that. BitmapOrigin and PPI are stored without raising the flag, and
 * doDestroy releases the cached pen.
 */
using System;
using System.Drawing ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX.SharpDX {
        /// <summary>
        ///   DirectX caching object.
        /// </summary>
        class T_PenEx : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

            #region protected property access routine

            protected internal void fset_Color(
                DRAROVEL_Color _value
            ) {
                // Colours are compared by ARGB value, so assigning an equal colour keeps the
                // cached pen.
                if ( FColor.ARGB != _value.ARGB ) {
                    FColor   = _value ;
                    FChanged = true ;
                }
            }

            protected internal void fset_Width(
                int _value
            ) {
                // A width of 0 is accepted here and later makes SelectPen return null.
                if ( FWidth != _value ) {
                    FWidth = _value ;
                    FChanged = true ;
                }
            }

            protected internal void fset_Style(
                DRAROVEL_PenStyle _value
            ) {
                if ( FStyle != _value ) {
                    FStyle = _value ;
                    FChanged = true ;
                }
            }

            protected internal void fset_LineCap(
                DRAROVEL_LineCap _value
            ) {
                if ( FLineCap != _value ) {
                    FLineCap = _value ;
                    FChanged = true ;
                }
            }

            protected internal void fset_LineJoin(
                DRAROVEL_LineJoin _value
            ) {
                if ( FLineJoin != _value ) {
                    FLineJoin = _value ;
                    FChanged = true ;
                }
            }

            protected internal void fset_Bitmap(
                DRAROVEL_Bitmap _value
            ) {
                // Counts as a change when the values differ under != or, for a non-null current
                // bitmap, when Equals reports a difference.
                if ( ( FBitmap != _value ) ||
                     ( ( FBitmap != null ) && ( !FBitmap.Equals( _value ) ) ) ) {
                    FBitmap  = _value ;
                    FChanged = true ;
                }
            }

            protected internal void fset_Pattern(
                DRAROVEL_BrushStyle _value
            ) {
                // Pattern is a brush style passed to T_dxPen together with the colour and bitmap.
                // Pattern, not Style, decides in SelectPen whether the brush transform is applied.
                if ( FPattern != _value ) {
                    FPattern = _value ;
                    FChanged = true ;
                }
            }
            #endregion

            /// <summary>
            ///   Class fields destructor.
            /// </summary>
            protected internal override void doDestroy() {
                // FreeObject takes a ref object, so the field goes through a local and the result
                // is written back.
                object obj = FPen ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                FPen = ( T_dxPen )obj ;
                base.doDestroy();
            }
            #region Constructors

            public T_PenEx() {
                 FPen       = null ;
                 FColor     = DRAROVEL_Color.Black ;
                 FWidth     = 1 ;
                 FStyle     = DRAROVEL_PenStyle.Solid ;
                 FPattern   = DRAROVEL_BrushStyle.Solid;
                 FLineCap   = DRAROVEL_LineCap.Round;
                 FLineJoin  = DRAROVEL_LineJoin.Round ;
                 FBitmap    = null ;
                 FBitmapOrigin = new Point(0,0);
                 FPPI       = 96 ;
                 FChanged = false ;
            }
            #endregion

            public T_dxPen SelectPen(
                T_CanvasEncapsulation _canvas,
                T_dxBrushCache _cache
            ) {
                T_dxPen tmp ;
                // A Clear style or zero width leaves FPen null, so each later call enters this
                // branch again until a visible pen can be built.
                if ( ( FPen == null ) || FChanged ) {
                    tmp = FPen ; 

                    // Either condition means nothing would be drawn, so no native pen is created.
                    // For example, Width 0 with a Solid style still gives null.
                    if ( ( FStyle == DRAROVEL_PenStyle.Clear ) || ( FWidth == 0 ) ) {
                        FPen = null ;
                    }
                    else {
                        // The new pen is built before the old one is released, so an exception
                        // here leaves FPen holding the old pen.
                        FPen = new T_dxPen(
                            _canvas.Target,
                            _cache,
                            FColor,
                            FPattern,
                            FBitmap,
                            FLineCap,
                            FLineJoin,
                            FWidth,
                            FStyle,
                            FPPI
                        );
                    }

                    object obj = tmp ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                    tmp = ( T_dxPen )obj ;
                }

                // Skipped when no pen was made. Otherwise, a bitmap or a pattern that is neither
                // Solid nor Clear is shifted to FBitmapOrigin on every call.
                if ( ( FPen != null ) &&
                     ( ( FBitmap != null ) ||
                       ( ( FPattern != DRAROVEL_BrushStyle.Solid )&&
                         ( FPattern != DRAROVEL_BrushStyle.Clear ) ) ) ) {
                    FPen.DXBrush.Transform =
                            global::SharpDX.Matrix3x2.Translation(
                                ( float )FBitmapOrigin.X ,
                                ( float )FBitmapOrigin.Y
                            );
                }

                var brush = FPen ;
                // The flag is cleared even when FPen is null or no rebuild happened.
                FChanged = false ;
                return brush ;
            }
            // Properties

            #region Properties

            public DRAROVEL_Color Color {
                set { fset_Color( value ) ; }
                get { return FColor ; }
            }

            public int Width {
                set { fset_Width( value ) ; }
                get { return FWidth ; }
            }

            public DRAROVEL_PenStyle Style {
                set { fset_Style( value ) ; }
                get { return FStyle ; }
            }

            public DRAROVEL_LineCap LineCap {
                set { fset_LineCap( value ) ; }
                get { return FLineCap ; }
            }

            public DRAROVEL_LineJoin LineJoin {
                set { fset_LineJoin( value ) ; }
                get { return FLineJoin ; }
            }

            public DRAROVEL_BrushStyle Pattern {
                set { fset_Pattern( value ) ; }
                get { return FPattern ; }
            }

            public DRAROVEL_Bitmap Bitmap {
                set { fset_Bitmap( value ) ; }
                get { return FBitmap ; }
            }

            public Point BitmapOrigin {
                set { FBitmapOrigin =value ; }
                get { return FBitmapOrigin ; }
            }

            public int PPI {
                // PPI is used only when a pen is built. A new value alone does not set FChanged,
                // so it reaches the native pen at the next rebuild.
                set { FPPI = value ; }
                get { return FPPI ; }
            }
            #endregion

            #region internal variables

            /// <summary>
            /// Owned by this object; it may be null after SelectPen and is released in doDestroy.
            /// </summary>
            internal T_dxPen FPen ;
            internal DRAROVEL_Color FColor ;
            internal int FWidth ;
            internal DRAROVEL_PenStyle FStyle;
            internal DRAROVEL_LineCap FLineCap ;
            internal DRAROVEL_LineJoin FLineJoin ;
            internal DRAROVEL_Bitmap FBitmap ;
            internal DRAROVEL_BrushStyle FPattern ;
            internal Point FBitmapOrigin ;
            internal int FPPI ;
            internal bool FChanged;
            #endregion

        }
}
