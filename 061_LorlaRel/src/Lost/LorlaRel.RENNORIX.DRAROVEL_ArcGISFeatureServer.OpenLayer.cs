namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Opening one layer of a feature service, written from its caller
  /// (DRAROVEL_LayerArcGISFS.setUp in DRAROVEL_LayerArcGISFS.cs, which opens the layer at its service address and
  /// frees what it gets): the layer is described from its layer info the way parseService
  /// describes each layer of a service, with its field list kept as well.
  /// </summary>
  public partial class DRAROVEL_ArcGISFeatureServer
  {
    /// <summary>
    /// Describes the layer at _url from its layer info; null when the info can't be had. The
    /// caller owns the result. The one caller passes an empty _name; what a name selects is lost,
    /// so any other raises.
    /// </summary>
    public DRAROVEL_ArcGISFeatureServerLayer OpenLayer( string _url, string _name )
    {
      if( !LorlaRel.RTL.__Global.IsStringEmpty( _name ) )
        throw new EGIS_Exception( "lost: what the name argument of DRAROVEL_ArcGISFeatureServer.OpenLayer selects", _url, 0 ) ;

      global::Internal.DRAROVEL_ArcGISRestJSON rest = new global::Internal.DRAROVEL_ArcGISRestJSON() ;
      try {
        DRAROVEL_JSONObject info = rest.GetLayerInfo( _url ) ;
        if( info == null )
          return null ;
        try {
          DRAROVEL_ArcGISFeatureServerLayer layer = new DRAROVEL_ArcGISFeatureServerLayer() ;
          layer.Id = LorlaRel.RTL.__Global.VarToInt32( __Global.JSONObjectGetValue( info, "id" ) ) ;
          layer.Name = LorlaRel.RTL.__Global.VarToString( __Global.JSONObjectGetValue( info, "name" ) ) ;
          layer.Description = LorlaRel.RTL.__Global.VarToString( __Global.JSONObjectGetValue( info, "description" ) ) ;
          layer.GeometryType = LorlaRel.RTL.__Global.VarToString( __Global.JSONObjectGetValue( info, "geometryType" ) ) ;
          layer.Extent = default( DRAROVEL_Extent ) ;
          DRAROVEL_JSONObject node = __Global.JSONObjectFind( "extent", info ) ;
          if( node != null ) {
            try {
              layer.Extent.XMin = LorlaRel.RTL.__Global.VarToDouble( __Global.JSONObjectGetValue( node, "xmin" ) ) ;
              layer.Extent.YMin = LorlaRel.RTL.__Global.VarToDouble( __Global.JSONObjectGetValue( node, "ymin" ) ) ;
              layer.Extent.XMax = LorlaRel.RTL.__Global.VarToDouble( __Global.JSONObjectGetValue( node, "xmax" ) ) ;
              layer.Extent.YMax = LorlaRel.RTL.__Global.VarToDouble( __Global.JSONObjectGetValue( node, "ymax" ) ) ;
            }
            catch( System.Exception ) {
              layer.Extent = __Global.GisNoWorld() ;
            }
            node = __Global.JSONObjectFind( "spatialReference", node ) ;
            if( node != null )
              layer.Wkid = LorlaRel.RTL.__Global.VarToString( __Global.JSONObjectGetValue( node, "wkid" ) ) ;
          }
          node = __Global.JSONObjectFind( "drawingInfo", info ) ;
          if( node != null )
            layer.DrawingInfo = global::Internal.EsriJsonStyle.ParseDrawingInfo( node ) ;
          LorlaRel.RTL.TStringList fields = new LorlaRel.RTL.TStringList() ;
          try {
            node = __Global.JSONObjectFind( "fields", info ) ;
            if( node != null ) {
              for( int i = 0 ; i < node.AsArray.Count ; i++ )
                fields.Add( LorlaRel.RTL.__Global.VarToString( __Global.JSONObjectGetValue( node.AsArray[i], "name" ) ) ) ;
            }
            fields.Delimiter = ',' ;
            layer.Fields = fields.DelimitedText ;
          }
          finally {
            object fo = fields ;
            LorlaRel.RTL.__Global.FreeObject( ref fo ) ;
          }
          layer.Path = rest.BuildQueryUrl( _url, "", layer.Wkid, true, layer.Fields, false, false, layer.Extent ) ;
          return layer ;
        }
        finally {
          object io = info ;
          LorlaRel.RTL.__Global.FreeObject( ref io ) ;
        }
      }
      finally {
        object o = rest ;
        LorlaRel.RTL.__Global.FreeObject( ref o ) ;
      }
    }
  }
}
