using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

#if WPF
 using System.Drawing.Imaging ;
 using System.Windows ;
 using LorlaRel.RENNORIX.WPF ;
#elif JAVA
 using java.awt ;
#else
 using System.Windows.Forms ;
#endif





#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    internal class T_undoItem
    {
        public bool Undo ;
        public DRAROVEL_EditorAction Action ;
        public int PointPos ;
        public DRAROVEL_Point3D Delta ;
    }

    internal class T_SymbolSvgPrimitive
    {
        public int       Kind;
        public uint      BrushColor;
        public DRAROVEL_BrushStyle BrushStyle;
        public uint      PenColor;
        public int       PenWidth;
        public DRAROVEL_PenStyle PenStyle;
        public DRAROVEL_LineCap LineCap;
        public DRAROVEL_LineJoin LineJoin;
        public int       Points;
        public byte      Visible;

        public int Read( DRAROVEL_BaseStream _stream )
        {
            int t = 0 ;
            int status;

            status = _stream.ReadInteger ( ref Kind );
            status += _stream.ReadCardinal( ref BrushColor );
            status += _stream.ReadInteger ( ref t );
            switch ( t )
            {
                case 0  : BrushStyle = DRAROVEL_BrushStyle.Solid     ; break ;
                case 1  : BrushStyle = DRAROVEL_BrushStyle.Clear     ; break ;
                case 2  : BrushStyle = DRAROVEL_BrushStyle.Horizontal; break ;
                case 3  : BrushStyle = DRAROVEL_BrushStyle.Vertical  ; break ;
                case 4  : BrushStyle = DRAROVEL_BrushStyle.FDiagonal ; break ;
                case 5  : BrushStyle = DRAROVEL_BrushStyle.BDiagonal ; break ;
                case 6  : BrushStyle = DRAROVEL_BrushStyle.Cross     ; break ;
                case 7  : BrushStyle = DRAROVEL_BrushStyle.DiagCross ; break ;
                default : BrushStyle = DRAROVEL_BrushStyle.Solid     ; break ;
            }
            status += _stream.ReadCardinal( ref PenColor   );
            status += _stream.ReadInteger ( ref PenWidth   );
            status += _stream.ReadInteger ( ref t );
            switch ( t )
            {
                case 0  : PenStyle = DRAROVEL_PenStyle.Solid     ; break ;
                case 1  : PenStyle = DRAROVEL_PenStyle.Dash      ; break ;
                case 2  : PenStyle = DRAROVEL_PenStyle.Dot       ; break ;
                case 3  : PenStyle = DRAROVEL_PenStyle.DashDot   ; break ;
                case 4  : PenStyle = DRAROVEL_PenStyle.DashDotDot; break ;
                case 5  : PenStyle = DRAROVEL_PenStyle.Clear     ; break ;
                default : PenStyle = DRAROVEL_PenStyle.Solid     ; break ;
            }
            status += _stream.ReadInteger ( ref t );
            switch ( t )
            {
                case 0  : LineCap = DRAROVEL_LineCap.Flat  ; break ;
                case 1  : LineCap = DRAROVEL_LineCap.Square; break ;
                case 2  : LineCap = DRAROVEL_LineCap.Round ; break ;
                default : LineCap = DRAROVEL_LineCap.Round ; break ;
            }
            status += _stream.ReadInteger ( ref t );
            switch ( t )
            {
                case 0  : LineJoin = DRAROVEL_LineJoin.Bevel; break ;
                case 1  : LineJoin = DRAROVEL_LineJoin.Miter; break ;
                case 2  : LineJoin = DRAROVEL_LineJoin.Round; break ;
                default : LineJoin = DRAROVEL_LineJoin.Round; break ;
            }
            status += _stream.ReadInteger ( ref Points );
            status += _stream.ReadByte    ( ref Visible );
            return status;
        }

        public int Write( DRAROVEL_BaseStream _stream )
        {
            int t     ;
            int status;

            status = _stream.WriteInteger ( Kind );
            status += _stream.WriteCardinal( BrushColor );
            switch ( BrushStyle )
            {
                case DRAROVEL_BrushStyle.Solid     : t = 0; break ;
                case DRAROVEL_BrushStyle.Clear     : t = 1; break ;
                case DRAROVEL_BrushStyle.Horizontal: t = 2; break ;
                case DRAROVEL_BrushStyle.Vertical  : t = 3; break ;
                case DRAROVEL_BrushStyle.FDiagonal : t = 4; break ;
                case DRAROVEL_BrushStyle.BDiagonal : t = 5; break ;
                case DRAROVEL_BrushStyle.Cross     : t = 6; break ;
                case DRAROVEL_BrushStyle.DiagCross : t = 7; break ;
                default: t = 0 ; break ;
            }
            status += _stream.WriteInteger ( t );
            status += _stream.WriteCardinal( PenColor   );
            status += _stream.WriteInteger ( PenWidth   );
            switch ( PenStyle )
            {
                case DRAROVEL_PenStyle.Solid     : t = 0; break ;
                case DRAROVEL_PenStyle.Dash      : t = 1; break ;
                case DRAROVEL_PenStyle.Dot       : t = 2; break ;
                case DRAROVEL_PenStyle.DashDot   : t = 3; break ;
                case DRAROVEL_PenStyle.DashDotDot: t = 4; break ;
                case DRAROVEL_PenStyle.Clear     : t = 5; break ;
                default: t = 0 ; break ;
            }
            status += _stream.WriteInteger ( t );
            switch ( LineCap )
            {
                case DRAROVEL_LineCap.Flat  : t = 0; break ;
                case DRAROVEL_LineCap.Square: t = 1; break ;
                case DRAROVEL_LineCap.Round : t = 2; break ;
                default                 : t = 2; break ;
            }
            status += _stream.WriteInteger ( t );
            switch ( LineJoin )
            {
                case DRAROVEL_LineJoin.Bevel: t = 0; break ;
                case DRAROVEL_LineJoin.Miter: t = 1; break ;
                case DRAROVEL_LineJoin.Round: t = 2; break ;
                default                 : t = 2; break ;
            }
            status += _stream.WriteInteger ( t );
            status += _stream.WriteInteger ( Points );
            status += _stream.WriteByte    ( Visible, 1 );
            return status;
        }

    }

    internal class T_SVGAttrib
    {
        public double[]       matrix        = new double[6] ;
        public DRAROVEL_Color     fillColor;
        public double         fillOpacity;
        public DRAROVEL_Color     strokeColor;
        public double         strokeOpacity;
        public double         strokeWidth;
        public DRAROVEL_LineCap   strokeLineCap;
        public DRAROVEL_LineJoin  strokeLineJoin;
        public double         opacity;
        public byte           hasFill;
        public byte           hasStroke;
        public byte           visible;
        public double         fontSize      = 12;
        public String         fontFamily    = DRAROVEL_RendererSvgUtils.SYSTEM_NAME_SANS ;
        public String         textAnchor    = DRAROVEL_RendererSvgUtils.SYSTEM_ANCHOR_START ;

        public T_SVGAttrib( T_SVGAttrib _source )
        {
            if ( _source != null )
            {
                matrix        = _source.matrix        ;
                fillColor     = _source.fillColor     ;
                fillOpacity   = _source.fillOpacity   ;
                strokeColor   = _source.strokeColor   ;
                strokeOpacity = _source.strokeOpacity ;
                strokeWidth   = _source.strokeWidth   ;
                strokeLineCap = _source.strokeLineCap ;
                strokeLineJoin= _source.strokeLineJoin;
                opacity       = _source.opacity       ;
                hasFill       = _source.hasFill       ;
                hasStroke     = _source.hasStroke     ;
                visible       = _source.visible       ;
            }
            else
            {
                Array.Resize<double>(ref matrix, 6 ) ;
                matrix[0]     = 1                    ;
                matrix[1]     = 0                    ;
                matrix[2]     = 0                    ;
                matrix[3]     = 1                    ;
                matrix[4]     = 0                    ;
                matrix[5]     = 0                    ;
                fillColor     = DRAROVEL_Color.Black     ;
                fillOpacity   = 1                    ;
                opacity       = 1                    ;
                strokeColor   = DRAROVEL_Color.None      ;
                strokeOpacity = 1                    ;
                strokeWidth   = 1                    ;
                strokeLineCap = DRAROVEL_LineCap.Flat    ;
                strokeLineJoin= DRAROVEL_LineJoin.Miter  ;
                hasFill       = 1                    ;
                hasStroke     = 0                    ;
                visible       = 1                    ;

            }
        }

    }

}
#pragma warning restore 1591
