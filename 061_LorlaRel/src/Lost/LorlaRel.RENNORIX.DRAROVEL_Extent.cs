namespace LorlaRel.RENNORIX
{
    public partial struct DRAROVEL_Extent
    {
        /// <summary>
        ///   Adds to the layer a polygon shape covering this extent.
        /// </summary>
        /// <param name="_layer">
        ///   layer that gets the shape
        /// </param>
        /// <returns>
        ///   the new shape
        /// </returns>
        public DRAROVEL_Shape ToPolygon( DRAROVEL_LayerVector _layer )
        {
            DRAROVEL_Shape shape = _layer.CreateShape( DRAROVEL_ShapeType.Polygon ) ;
            shape.Lock( DRAROVEL_Lock.Extent ) ;
            shape.AddPart() ;
            shape.AddPoint( DRAROVEL_Utils.GisPoint( XMin, YMin ) );
            shape.AddPoint( DRAROVEL_Utils.GisPoint( XMin, YMax ) );
            shape.AddPoint( DRAROVEL_Utils.GisPoint( XMax, YMax ) );
            shape.AddPoint( DRAROVEL_Utils.GisPoint( XMax, YMin ) );
            shape.AddPoint( DRAROVEL_Utils.GisPoint( XMin, YMin ) );
            shape.Unlock() ;
            return shape ;
        }
    }
}
