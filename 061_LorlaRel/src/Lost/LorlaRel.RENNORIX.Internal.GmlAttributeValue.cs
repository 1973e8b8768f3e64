namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Attribute value that the GML reader collects for the current feature (written from
  /// DRAROVEL_LayerGML): field name (EVx2, the element path when XML is flattened) and its text
  /// (xVxF), set on the shape when the feature ends.
  /// </summary>
  internal struct GmlAttributeValue
  {
    internal string EVx2 ;
    internal string xVxF ;
  }
}
