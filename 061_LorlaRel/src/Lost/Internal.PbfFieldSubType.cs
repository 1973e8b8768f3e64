namespace Internal
{
  /// <summary>
  /// Sub-type of a field descriptor (PbfField in DRAROVEL_LayerArcGISFS.cs) of the ArcGIS feature-service PBF
  /// messages; written from that caller, which reads it as a number and keeps it. No file names its
  /// values (their one reader, the feature importer FeatureServiceImporter, is lost), so none are named here.
  /// </summary>
  internal enum PbfFieldSubType
  {
  }
}
