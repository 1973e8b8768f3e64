using System;

namespace LorlaRel.RENNORIX 
{
  /*
  * Connected node geometry factory.
  */
  internal class ConnectedNodeGeometryFactory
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
      // The id names the row of the "cnd" table, matched on its "id" column.
      int lid = (int)_values.GetValue("cnd_id").AsInteger;
      string dir = _featureType.FeatureClass.DirectoryName;
      string pdir = dir;
      // Without "cnd" directly under the class folder, the tile_id chooses the tile subfolder
      // holding it.
      if (!LorlaRel.RTL.__Global.FileExists(__Global.GetPathDirSep(pdir) + "cnd"))
      {
        string tileId = (_values.GetValue("tile_id").AsString);
        pdir = __Global.GetPathDirSep(pdir) + LorlaRel.RTL.__Global.Trim(_featureType.FeatureClass.Coverage.VLibrary.get_TileMap(tileId));
      }
      string lname = __Global.GetPathDirSep(pdir) + "cnd";
      VPFFile l = _featureType.FeatureClass.FileStore.GetFile(lname);
      SimpleFeature lRow = l.GetRowFromId("id", lid);

      try
      {
        DRAROVEL_Point3DList parts = lRow.GetValue("coordinate").AsGeometry;
        _values.SetGeometry(parts);
      }
      finally
      {
        // The row is released in finally so a failing geometry read does not keep it.
        object _dummy = lRow; LorlaRel.RTL.__Global.FreeObject(ref _dummy); lRow = (SimpleFeature)_dummy;
      }
      // Connected nodes are stored as single point shapes.
      _values.SetShapeType(DRAROVEL_ShapeType.Point);
    }

  }
}
