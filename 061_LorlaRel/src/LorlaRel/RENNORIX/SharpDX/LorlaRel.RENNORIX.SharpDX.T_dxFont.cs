/*
 * Bundles what text drawing with Direct2D and DirectWrite needs: a brush built from a colour, plus
 * the family name, size, weight and style. Both constructors go through doCreate. The constructor
 * taking a DRAROVEL_Font fixes a solid brush with no bitmap at 96 PPI. The object owns the
 * T_dxBrush in oBrush, while DXBrush is that brush's native brush, so doDestroy frees the first
 * and clears the second together.
 */
using System.Drawing ;
using System.Windows.Forms ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX.SharpDX {
        class T_dxFont : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

            #region Constructors

            public T_dxFont(
                global::SharpDX.Direct2D1.RenderTarget _tgt ,
                T_dxBrushCache _bhc ,
                DRAROVEL_Font _fnt
            ) {
                doCreate(
                    _tgt , _bhc , _fnt.Color ,
                    DRAROVEL_BrushStyle.Solid , null ,
                    _fnt.Name , _fnt.Size , _fnt.Style , 96
                ) ;
            }

            public T_dxFont(
                global::SharpDX.Direct2D1.RenderTarget _tgt ,
                T_dxBrushCache _bhc ,
                DRAROVEL_Color _clr ,
                DRAROVEL_BrushStyle _bst ,
                DRAROVEL_Bitmap _bmp ,
                string _fnm ,
                float _siz ,
                DRAROVEL_FontStyle _fst ,
                int _ppi
            ) {
                doCreate( _tgt , _bhc , _clr , _bst , _bmp ,
                          _fnm , _siz , _fst , _ppi ) ;
            }

            #endregion

            #region doCreate

            internal void doCreate(
                global::SharpDX.Direct2D1.RenderTarget _tgt ,
                T_dxBrushCache _bhc ,
                DRAROVEL_Color _clr ,
                DRAROVEL_BrushStyle _bst ,
                DRAROVEL_Bitmap _bmp ,
                string _fnm ,
                float _siz ,
                DRAROVEL_FontStyle _fst ,
                int _ppi
            ) {
                oBrush = new T_dxBrush( _tgt , _bhc , _clr , _bst , _bmp , _ppi );
                // DXBrush shares oBrush's native brush, so its lifetime follows oBrush.
                DXBrush = oBrush.DXBrush ;
                Name    = _fnm ;
                // Size is stored as given; _ppi affects only the brush, not the size.
                Size    = _siz ;

                // Weight and style start as Normal, and only the Bold and Italic flags raise them.
                // For example, Bold | Italic gives Bold weight and Italic style, while any other
                // flag leaves both at Normal.
                DXFontWeight = global::SharpDX.DirectWrite.FontWeight.Normal ;
                DXFontStyle  = global::SharpDX.DirectWrite.FontStyle.Normal ;

                if ( ( DRAROVEL_FontStyle.Bold & _fst ) != 0 )
                    DXFontWeight = global::SharpDX.DirectWrite.FontWeight.Bold ;

                if ( ( DRAROVEL_FontStyle.Italic & _fst ) != 0 )
                    DXFontStyle = global::SharpDX.DirectWrite.FontStyle.Italic ;
            }
            #endregion

            #region doDestroy

            /// <summary>
            ///   Class fields destructor.
            /// </summary>
            protected internal override void doDestroy() {
                object obj = oBrush ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                oBrush = ( T_dxBrush )obj ;
                // Cleared because the native brush it referred to was released together with
                // oBrush.
                DXBrush = null ;
            }
            #endregion

            internal T_dxBrush oBrush ; // for destroy

            #region Properties
            public global::SharpDX.Direct2D1.Brush DXBrush ;
            public string Name ;
            public float Size ;
            public global::SharpDX.DirectWrite.FontWeight DXFontWeight ;
            public global::SharpDX.DirectWrite.FontStyle DXFontStyle ;
            #endregion
        }
}
