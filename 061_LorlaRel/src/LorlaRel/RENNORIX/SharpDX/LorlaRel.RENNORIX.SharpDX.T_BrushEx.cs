/*
 * Caches one native Direct2D brush for a canvas and rebuilds it only when the brush description
 * changes. The Color, Style and Bitmap setters compare the new value with the old one and raise
 * FChanged only when they differ. SelectBrush builds a fresh T_dxBrush when FChanged is set or no
 * brush exists yet, frees the previous brush, and clears the flag. BitmapOrigin and PPI are stored
 * without raising the flag. doDestroy releases the cached brush.
 */
using System;
using System.Drawing ;


using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX.SharpDX {
        /// <summary>
        ///   DirectX caching object.
        /// </summary>
        class T_BrushEx : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

            #region protected property access routine

            protected internal void fset_Color(
                DRAROVEL_Color _color
            ) {
                // Colours are compared by their ARGB value, so assigning an equal colour keeps the
                // cached brush.
                if ( FColor.ARGB != _color.ARGB ) {
                    FColor = _color ;
                    FChanged = true ;
                }
            }

            protected internal void fset_Style(
                DRAROVEL_BrushStyle _style
            ) {
                if ( FStyle != _style ) {
                    FStyle = _style ;
                    FChanged = true ;
                }
            }

            protected internal void fset_Bitmap(
                DRAROVEL_Bitmap _bitmap
            ) {
                // Counts as a change when the two values differ under != or, for a non-null
                // current bitmap, when Equals reports a difference. Assigning null over null
                // changes nothing.
                if ( ( FBitmap != _bitmap ) ||
                     ( ( FBitmap != null ) && ( !FBitmap.Equals( _bitmap ) ) ) ) {
                    FBitmap = _bitmap ;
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
                object obj = FBrush ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                FBrush = ( T_dxBrush )obj ;
                base.doDestroy();
            }
            #region Constructors

            public T_BrushEx() {
                 FBrush = null ;
                 FColor = DRAROVEL_Color.White ;
                 FStyle = DRAROVEL_BrushStyle.Solid ;
                 FBitmap = null ;
                 FBitmapOrigin = new Point(0,0);
                 FPPI = 96 ;
                 FChanged = false ;
            }
            #endregion

            public T_dxBrush SelectBrush(
                T_CanvasEncapsulation _canvas,
                T_dxBrushCache _cache
            ) {
                T_dxBrush tmp ;
                // tmp keeps the old brush so it is freed only after the new one is built. If the
                // T_dxBrush constructor throws, FBrush still holds the old brush.
                if ( ( FBrush == null ) || FChanged ) {
                    tmp = FBrush ;
                    FBrush = new T_dxBrush(
                            _canvas.Target,
                            _cache,
                            FColor,
                            FStyle,
                            FBitmap,
                            FPPI
                );
                    object obj = tmp ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                    tmp = ( T_dxBrush )obj ;
                }

                // Bitmap and patterned brushes get a translation to FBitmapOrigin on every call,
                // so moving the origin needs no rebuild. For example, an origin of (10, 5) shifts
                // the pattern 10 units right and 5 units down.
                if ( ( FBitmap != null ) ||
                     ( ( FStyle != DRAROVEL_BrushStyle.Solid )&&
                       ( FStyle != DRAROVEL_BrushStyle.Clear ) ) ) {
                    FBrush.DXBrush.Transform =
                            global::SharpDX.Matrix3x2.Translation(
                                ( float )FBitmapOrigin.X ,
                                ( float )FBitmapOrigin.Y
                            );
                }

                var brush = FBrush ;
                // The flag is cleared whether or not a rebuild happened.
                FChanged = false ;
                return brush ;
            }
            // Properties

            #region Properties

            public DRAROVEL_Color Color {
                set { fset_Color( value ) ; }
                get { return FColor ; }
            }

            public DRAROVEL_BrushStyle Style {
                set { fset_Style( value ) ; }
                get { return FStyle ; }
            }

            public DRAROVEL_Bitmap Bitmap {
                set { fset_Bitmap( value ) ; }
                get { return FBitmap ; }
            }

            public Point BitmapOrigin {
                // The origin is read on every SelectBrush call, so setting it does not mark the
                // brush as changed.
                set { FBitmapOrigin =value ; }
                get { return FBitmapOrigin ; }
            }

            public int PPI {
                // PPI is used only when a brush is built. A new value alone does not set FChanged,
                // so it reaches the native brush at the next rebuild.
                set { FPPI =value ; }
                get { return FPPI ; }
            }
            #endregion

            #region internal variables

              /// <summary>
              /// Owned by this object: replaced in SelectBrush and released in doDestroy.
              /// </summary>
              internal T_dxBrush FBrush ;
              internal DRAROVEL_Color FColor ;
              internal DRAROVEL_BrushStyle FStyle ;
              internal DRAROVEL_Bitmap FBitmap ;
              internal Point FBitmapOrigin ;
              internal  int FPPI ;
              internal bool FChanged;
          #endregion

        }
}
