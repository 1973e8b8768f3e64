namespace LorlaRel.RENNORIX
{
  public partial class DRAROVEL_Topology
  {
    // The fields of DRAROVEL_Topology that its parts read and write and no file declares,
    // written from their use. The tolerances are the ones fset_Tolerance keeps (FTolerance,
    // FToleranceOffset, FSnapDistance): the parts read them under these names.

    /// <summary>Tolerance of the operation (the Tolerance property reads it).</summary>
    internal double WpPe { get { return FTolerance ; } }

    /// <summary>Tolerance of the operation, as the layer-combining parts read it.</summary>
    internal double LptX { get { return FTolerance ; } }

    /// <summary>Offset by which extents and segment boxes are widened.</summary>
    internal double FptR { get { return FToleranceOffset ; } }

    /// <summary>Distance within which two points count as one.</summary>
    internal double QptP { get { return FSnapDistance ; } }

    /// <summary>Topology builders (Internal.HdZ) of the first and second shape.</summary>
    internal object HpPK ;
    internal object ypPz ;

    /// <summary>Builder of the cached shape zptp, kept for the next call.</summary>
    internal object SptN ;

    /// <summary>Builder of the combined result.</summary>
    internal object UptT ;

    /// <summary>Shape whose builder SptN is cached.</summary>
    internal DRAROVEL_Shape zptp ;

    /// <summary>First and second shape of the current operation.</summary>
    internal DRAROVEL_Shape jptb ;
    internal DRAROVEL_Shape upt5 ;

    /// <summary>Edges of the current operation.</summary>
    internal LorlaRel.RTL.TList<object> bptO ;

    /// <summary>Rings of the result, each a list of vertices, and the ring being built.</summary>
    internal LorlaRel.RTL.TList<object> UptS ;
    internal LorlaRel.RTL.TList<object> ppt1 ;

    /// <summary>Combination being computed.</summary>
    internal DRAROVEL_TopologyCombineType Lptc ;

    /// <summary>Last DE-9IM pattern asked for and its translation.</summary>
    internal string IptV ;
    internal string Wptq ;

    /// <summary>Busy event handlers (BusyEvent), the abort flag they return and the progress.</summary>
    internal DRAROVEL_BusyEvent apPi ;
    internal bool LptL ;
    internal int zptr ;
    internal int Upto ;
    internal int UptH ;

    /// <summary>Whether progress is reported while vertices are processed.</summary>
    internal bool kptA ;

    /// <summary>Number of rings newly made from two free vertices.</summary>
    internal int jptt ;

    /// <summary>Whether small parts are kept (forced fixing).</summary>
    internal bool Wptu ;

    /// <summary>Whether shapes are fixed before the operation, and the value the property keeps.</summary>
    internal bool OptJ ;
    internal bool epPQ ;

    /// <summary>Whether the current operation is running.</summary>
    internal bool Upt6 ;
  }
}
