namespace Internal
{
  /// <summary>
  /// Geometry type of the ArcGIS feature-service PBF messages (PbfGeometry, PbfSegmentedGeometry, PbfFeatureResult in Ty8Bg8j.cs);
  /// written from those callers, which read it as a number and keep it. No file names its values
  /// (their one reader, the feature importer FeatureServiceImporter, is lost), so none are named here.
  /// </summary>
  internal enum FeatureServiceGeometryType
  {
  }
}
