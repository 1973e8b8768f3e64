namespace Internal
{
  /// <summary>
  /// Kind of a segment record (PbfSegment in Ty8Bg8j.cs) of the ArcGIS feature-service PBF messages;
  /// written from that caller, which reads it as a number and keeps it. No file names its values
  /// (their one reader, the feature importer FeatureServiceImporter, is lost), so none are named here.
  /// </summary>
  internal enum FeatureServiceSegmentKind
  {
  }
}
