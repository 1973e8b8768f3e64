using System;

namespace LorlaRel.RENNORIX
{
  /*
  * Text geometry reader.
  */
  internal class TextGeometryFactory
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
      // The id names the row of the "txt" table, matched on its "id" column.
      int id = (int)_values.GetValue("txt_id").AsInteger;
      string dir = _featureType.FeatureClass.DirectoryName;
      string pdir = dir;
      // Without "txt" directly under the class folder, the tile_id chooses the tile subfolder
      // holding it.
      if (!LorlaRel.RTL.__Global.FileExists(__Global.GetPathDirSep(pdir) + "txt"))
      {
        string tileId = (_values.GetValue("tile_id").AsString);
        pdir = __Global.GetPathDirSep(pdir) + LorlaRel.RTL.__Global.Trim(_featureType.FeatureClass.Coverage.VLibrary.get_TileMap(tileId));
      }
      string lname = __Global.GetPathDirSep(pdir) + "txt";
      VPFFile l = _featureType.FeatureClass.FileStore.GetFile(lname);
      SimpleFeature lRow = l.GetRowFromId("id", id);

      try
      {
        // Text uses the "shape_line" column, yet the shape is still typed as a point.
        DRAROVEL_Point3DList parts = lRow.GetValue("shape_line").AsGeometry;
        _values.SetGeometry(parts);
      }
      finally
      {
        // The row is released in finally so a failing geometry read does not keep it.
        object _dummy = lRow; LorlaRel.RTL.__Global.FreeObject(ref _dummy); lRow = (SimpleFeature)_dummy;
      }
      _values.SetShapeType(DRAROVEL_ShapeType.Point);
    }
  }
}
