using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Geographic system entry: a name and a numeric code together with its datum.
  /// </summary>
  internal struct GeographicCsEntry
  {
    internal string Name;

    internal int Code;

    internal oIr Datum;
  } // end of class GeographicCsEntry
} // end of namespace Internal
