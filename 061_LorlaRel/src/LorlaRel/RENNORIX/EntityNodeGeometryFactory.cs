using System;

namespace LorlaRel.RENNORIX 
{
  /*
  * Entity node geometry factory.
  */
  internal class EntityNodeGeometryFactory
    : VPFGeometryFactory
  {
    /// <summary>
    /// Invoked when shape or geometry is required.
    /// </summary>
    /// <param name="_featureType">
    /// feature type
    /// </param>
    /// <param name="_values">
    /// Feature in which shape must be stored
    /// </param>
    public override void CreateGeometry(VPFFeatureType _featureType, SimpleFeature _values)
    {
      // The id names the row of the "end" table in the chosen folder; the row is looked up by its
      // "id" column.
      int lid = (int)_values.GetValue("end_id").AsInteger;

      string dir = _featureType.FeatureClass.DirectoryName;
      string pdir = dir;
      // When "end" is not directly under the class folder, the table is tiled and the tile_id
      // picks the subfolder from the library's tile map.
      if (!LorlaRel.RTL.__Global.FileExists(__Global.GetPathDirSep(pdir) + "end"))
      {
        string tileId = (_values.GetValue("tile_id").AsString);
        pdir = __Global.GetPathDirSep(pdir) + LorlaRel.RTL.__Global.Trim(_featureType.FeatureClass.Coverage.VLibrary.get_TileMap(tileId));
      }
      string lname = __Global.GetPathDirSep(pdir) + "end";
      VPFFile l = _featureType.FeatureClass.FileStore.GetFile(lname);
      SimpleFeature lRow = l.GetRowFromId("id", lid);

      try
      {
        DRAROVEL_Point3DList parts = lRow.GetValue("coordinate").AsGeometry;
        _values.SetGeometry(parts);
      }
      finally
      {
        // The row read from the table is released even when taking its geometry fails.
        object _dummy = lRow; LorlaRel.RTL.__Global.FreeObject(ref _dummy); lRow = (SimpleFeature)_dummy;
      }
      // The shape type is set only after the geometry has been copied in.
      _values.SetShapeType(DRAROVEL_ShapeType.Point);
    }
  }
}
