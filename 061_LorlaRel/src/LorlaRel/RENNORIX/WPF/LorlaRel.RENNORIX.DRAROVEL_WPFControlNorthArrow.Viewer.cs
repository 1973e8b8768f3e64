using System.Windows;

namespace LorlaRel.RENNORIX.WPF
{
    public partial class DRAROVEL_ControlNorthArrow : IGIS_PrintableControl
    {
        private DRAROVEL_ViewerWnd fViewer;
        /// <summary>
        /// Starts as "" so InternalName returns a string until null is explicitly set.
        /// </summary>
        private string fInternalName = "";

        /// <summary>
        /// Viewer whose rotation the arrow follows.
        /// </summary>
        public DRAROVEL_ViewerWnd GIS_Viewer { get { return fViewer; } set { fViewer = value; InvalidateVisual(); } }

        /// <summary>
        /// Easy access to internal control name.
        /// </summary>
        public string InternalName { get { return fget_InternalName(); } set { fset_InternalName( value ); } }

        /// <summary>
        /// Symbol file of a built-in style, as the WinForms north arrow keeps them (in the order
        /// of DRAROVEL_ControlNorthArrowStyle).
        /// </summary>
        private static byte[] styleSymbol( DRAROVEL_ControlNorthArrowStyle _style )
        {
            // Any value not listed here, including values outside the enum, falls back to the
            // arrow1 symbol.
            switch ( _style )
            {
                case DRAROVEL_ControlNorthArrowStyle.Arrow2    : return LorlaRel.RENNORIX.Properties.Resources.northarrow_arrow2 ;
                case DRAROVEL_ControlNorthArrowStyle.Needle1   : return LorlaRel.RENNORIX.Properties.Resources.northarrow_needle1 ;
                case DRAROVEL_ControlNorthArrowStyle.Needle2   : return LorlaRel.RENNORIX.Properties.Resources.northarrow_needle2 ;
                case DRAROVEL_ControlNorthArrowStyle.Needle3   : return LorlaRel.RENNORIX.Properties.Resources.northarrow_needle3 ;
                case DRAROVEL_ControlNorthArrowStyle.Rose1     : return LorlaRel.RENNORIX.Properties.Resources.northarrow_rose1 ;
                case DRAROVEL_ControlNorthArrowStyle.Rose2     : return LorlaRel.RENNORIX.Properties.Resources.northarrow_rose2 ;
                case DRAROVEL_ControlNorthArrowStyle.Rose3     : return LorlaRel.RENNORIX.Properties.Resources.northarrow_rose3 ;
                case DRAROVEL_ControlNorthArrowStyle.Disk1     : return LorlaRel.RENNORIX.Properties.Resources.northarrow_disk1 ;
                case DRAROVEL_ControlNorthArrowStyle.Disk2     : return LorlaRel.RENNORIX.Properties.Resources.northarrow_disk2 ;
                case DRAROVEL_ControlNorthArrowStyle.Disk3     : return LorlaRel.RENNORIX.Properties.Resources.northarrow_disk3 ;
                case DRAROVEL_ControlNorthArrowStyle.Triangle1 : return LorlaRel.RENNORIX.Properties.Resources.northarrow_triangle1 ;
                default                                        : return LorlaRel.RENNORIX.Properties.Resources.northarrow_arrow1 ;
            }
        }

        /// <summary>
        /// Prints the arrow onto the bitmap, as the WinForms north arrow draws it: the symbol
        /// (the style's or the one in Path, else a Wingdings arrow) as one marker over the whole
        /// bitmap, turned to the north of the viewer's map, on a transparent ground.
        /// </summary>
        /// <param name="_bitmap">bitmap to print on</param>
        public void PrintBmp( DRAROVEL_Bitmap _bitmap )
        {
            System.Drawing.Bitmap target = _bitmap.NativeBitmap as System.Drawing.Bitmap ;
            // Only System.Drawing bitmaps are supported; with any other native bitmap the target
            // is left untouched.
            if ( target == null ) return ;

            LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp bmp =
                new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp( target.Width, target.Height ) ;
            try
            {
                // Without a viewer the bitmap keeps its own PPI and renderer, and the arrow is
                // drawn unrotated below.
                if ( GIS_Viewer != null )
                {
                    bmp.CustomPPI = GIS_Viewer.PPI ;
                    bmp.Renderer = GIS_Viewer.Renderer.CreateInstance() ;
                }

                DRAROVEL_LayerVector lV = new DRAROVEL_LayerVector() ;
                bmp.Add( lV ) ;
                // A square extent centred on the origin, so after FullExtent the single point at
                // (0, 0) lands in the middle of the bitmap.
                lV.Extent = LorlaRel.RENNORIX.__Global.GisExtent( -90, -90, 90, 90 ) ;
                bmp.FullExtent() ;
                DRAROVEL_Shape shp = lV.CreateShape( DRAROVEL_ShapeType.Point ) ;
                shp.AddPart() ;
                shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) ) ;

                if ( LorlaRel.RTL.__Global.IsStringEmpty( Path ) )
                    shp.Params.Marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(
                        LorlaRel.RTL.__Global.Format( "priv://northarrowres_%d.svg", new object[] { (int)SymbolStyle } ),
                        new System.IO.MemoryStream( styleSymbol( SymbolStyle ) ) ) ;
                else
                    shp.Params.Marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( Path ) ;
                if ( shp.Params.Marker.Symbol == null )
                    shp.Params.Marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( "Wingdings:225:NORMAL" ) ;
                // If even the fallback symbol cannot be prepared, nothing is drawn; the finally
                // block still frees bmp.
                if ( shp.Params.Marker.Symbol == null ) return ;

                // The size is 8/9 of the shorter canvas side, passed negated; e.g. a 180 x 90
                // canvas gives -90 * 8 / 9 = -80.
                shp.Params.Marker.Size         = -LorlaRel.RTL.__Global.Min( bmp.ControlCanvasWidth(), bmp.ControlCanvasHeight() ) * 8 / 9 ;
                // No background colour, so only the marker covers the target and the rest stays
                // transparent.
                bmp.Color                      = DRAROVEL_Color.None ;
                shp.Params.Marker.Color        = LorlaRel.RTL.__Global.GISColor( Color1.Color ) ;
                shp.Params.Marker.OutlineColor = LorlaRel.RTL.__Global.GISColor( Color2.Color ) ;

                if ( ( GIS_Viewer == null ) || GIS_Viewer.IsEmpty )
                    shp.Params.Marker.SymbolRotate = 0 ;
                else
                {
                    // Sample the centre and a point 10 pixels below it, convert both to WGS, and
                    // take the bearing from the lower point to the centre.
                    System.Drawing.Point point = LorlaRel.RTL.__Global.Point( GIS_Viewer.ControlCanvasWidth() / 2,
                                                                              GIS_Viewer.ControlCanvasHeight() / 2 ) ;
                    DRAROVEL_Point mapCenter    = GIS_Viewer.ScreenToMap( point ) ;
                    DRAROVEL_Point pointOnNorth = GIS_Viewer.ScreenToMap( LorlaRel.RTL.__Global.Point( point.X, point.Y + 10 ) ) ;
                    mapCenter    = GIS_Viewer.CS.ToWGS( mapCenter ) ;
                    pointOnNorth = GIS_Viewer.CS.ToWGS( pointOnNorth ) ;
                    // Subtracting pi/2 turns a bearing of due north (atan2 = pi/2) into rotation 0
                    // before the viewer's own rotation is added.
                    shp.Params.Marker.SymbolRotate = ( System.Math.Atan2( mapCenter.Y - pointOnNorth.Y, mapCenter.X - pointOnNorth.X ) +
                                                       GIS_Viewer.RotationAngle ) - System.Math.PI / 2.0 ;
                }

                bmp.Draw() ;

                System.Drawing.Graphics gx = System.Drawing.Graphics.FromImage( target ) ;
                try
                {
                    gx.DrawImage( bmp.Bitmap as System.Drawing.Bitmap, 0, 0, target.Width, target.Height ) ;
                }
                finally
                {
                    gx.Dispose() ;
                }
            }
            finally
            {
                object obj = bmp ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
        }

        /// <inheritdoc/>
        public IGIS_PrintableControl CreateCopy()
        {
            DRAROVEL_ControlNorthArrow res = new DRAROVEL_ControlNorthArrow() ;
            // The copy is hidden and shares the viewer, style, colours and path.
            res.InternalName = Name ;
            res.Visibility   = Visibility.Hidden ;
            res.GIS_Viewer   = GIS_Viewer ;
            res.SymbolStyle  = SymbolStyle ;
            res.Color1       = Color1 ;
            res.Color2       = Color2 ;
            res.Path         = Path ;
            return res ;
        }

        /// <inheritdoc/>
        public void FreeCopy( IGIS_PrintableControl _control )
        {
        }

        /// <summary>
        /// Getter for property InternalName.
        /// </summary>
        public string fget_InternalName()
        {
            return fInternalName ;
        }

        /// <summary>
        /// Setter for property InternalName.
        /// </summary>
        public void fset_InternalName( string _value )
        {
            fInternalName = _value ;
        }
    }
}
