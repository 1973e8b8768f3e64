namespace LorlaRel.RENNORIX
{
  using System ;

  /// <summary>
  ///   Definitions that DRAROVEL_FileFGDB.Build hands to the File Geodatabase library, written
  ///   from that caller: the spatial reference of the feature dataset and the definition of the
  ///   layer (table) to create. The texts that the library takes are lost, so these raise and a
  ///   File Geodatabase layer can't be built here; reading stays as the driver does it.
  /// </summary>
  public partial class DRAROVEL_FileFGDB
  {
    /// <summary>
    ///   Spatial reference definition of the feature dataset _layerName for coordinate system
    ///   _cs and extent _extent.
    /// </summary>
    internal string GenerateSpatialReference(
      string                      _layerName,
      string                      _tablePath,
      DRAROVEL_CSCoordinateSystem _cs,
      DRAROVEL_Extent             _extent
    )
    {
      throw new EGIS_Exception(
        "DRAROVEL_FileFGDB.GenerateSpatialReference is lost: the File Geodatabase definitions are not in this build",
        _tablePath, 0 ) ;
    }

    /// <summary>
    ///   Definition of the layer _tablename of feature dataset _layerName with shapes of type
    ///   _type and dimension _dim.
    /// </summary>
    internal string GenerateLayerDefn(
      string                      _layerName,
      string                      _tablename,
      DRAROVEL_CSCoordinateSystem _cs,
      DRAROVEL_Extent             _extent,
      DRAROVEL_ShapeType          _type,
      DRAROVEL_DimensionType      _dim
    )
    {
      throw new EGIS_Exception(
        "DRAROVEL_FileFGDB.GenerateLayerDefn is lost: the File Geodatabase definitions are not in this build",
        _tablename, 0 ) ;
    }
  }
}
