// Stands in for the lost LandXML reader/writer jVs behind DRAROVEL_LayerLandXML. Nothing of the
// engine stands in the tree, so reading and writing raise
// EGIS_Exception("LandXML reading/writing is not available").
namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// LandXML reader/writer. Plain stand-in.
  /// </summary>
  internal class jVs : IDisposable
  {
    private static Exception lost()
    {
      return new EGIS_Exception( "LandXML reading/writing is not available", "", 0 ) ;
    }

    /// <summary>Reads file _path into _layer. Raises.</summary>
    internal void kV9u( String _path, DRAROVEL_LayerVector _layer ) { throw lost() ; }

    /// <summary>Sets the kind of objects to export. Raises.</summary>
    internal void YV9k( String _exportType ) { throw lost() ; }

    /// <summary>Writes the shapes of _layer into file _path. Raises.</summary>
    internal void rV9J( String _path, DRAROVEL_LayerVector _owner, DRAROVEL_LayerVector _layer,
                        DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, String _scope,
                        DRAROVEL_Shape _shape, String _de9im, bool _truncated ) { throw lost() ; }

    public void Dispose()
    {
    }
  }
}
