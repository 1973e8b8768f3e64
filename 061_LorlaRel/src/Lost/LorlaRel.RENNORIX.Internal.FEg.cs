// Stands in for the lost OSM routing engine FEg behind DRAROVEL_ShortestPath (used when the path
// runs in OSM routing mode). Nothing of the engine stands in the tree: it is created with the
// shortest path object, and each of its members raises EGIS_Exception("OSM routing is not available").
namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// OSM routing engine of the shortest path. Plain stand-in.
  /// </summary>
  internal class FEg
  {
    internal FEg( IGIS_Viewer _viewer )
    {
    }

    private static Exception lost()
    {
      return new EGIS_Exception( "OSM routing is not available", "", 0 ) ;
    }

    /// <summary>Number of route links. Raises.</summary>
    internal int hKf() { throw lost() ; }

    /// <summary>Route link _idx. Raises.</summary>
    internal DRAROVEL_ShortestPathLink this[ int _idx ] { get { throw lost() ; } }

    /// <summary>Road name field. Raises.</summary>
    internal string wKW() { throw lost() ; }

    /// <summary>Road length field. Raises.</summary>
    internal string LKY() { throw lost() ; }

    /// <summary>Network layer. Raises.</summary>
    internal DRAROVEL_LayerVector Layer { get { throw lost() ; } }

    /// <summary>Network extent. Raises.</summary>
    internal DRAROVEL_Extent Extent { get { throw lost() ; } }

    /// <summary>Compass blocks. Raises.</summary>
    internal int CKZ() { throw lost() ; }

    /// <summary>Sets the compass blocks. Raises.</summary>
    internal void xKh( int _val ) { throw lost() ; }

    /// <summary>Total cost of the route. Raises.</summary>
    internal double TKn() { throw lost() ; }

    /// <summary>Start position. Raises.</summary>
    internal void JKd( DRAROVEL_Point _ptg, double _prec ) { throw lost() ; }

    /// <summary>Stop position. Raises.</summary>
    internal void yKy( DRAROVEL_Point _ptg, double _prec ) { throw lost() ; }

    /// <summary>Finds the route. Raises.</summary>
    internal bool gKG( DRAROVEL_Point _from, DRAROVEL_Point _to ) { throw lost() ; }
  }
}
