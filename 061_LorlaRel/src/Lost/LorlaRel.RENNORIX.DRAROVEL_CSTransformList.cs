namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Chunks of the table of predefined datum transformations, called by Init.
  /// </summary>
  /// <remarks>
  /// The table's data (the transformations and their parameters) is not in the tree; each chunk
  /// therefore registers nothing, and the list holds only the transformations that Add puts in.
  /// </remarks>
  public partial class DRAROVEL_CSTransformList
  {
    /// <summary>
    /// State handed from chunk to chunk while the table is loaded.
    /// </summary>
    internal struct TransformListInit
    {
      public DRAROVEL_CSTransformList _cs ;
    }

    internal static void addTransformationSet01( ref TransformListInit _init ) { }
    internal static void addTransformationSet02( ref TransformListInit _init ) { }
    internal static void addTransformationSet03( ref TransformListInit _init ) { }
    internal static void addTransformationSet04( ref TransformListInit _init ) { }
    internal static void addTransformationSet05( ref TransformListInit _init ) { }
    internal static void addTransformationSet06( ref TransformListInit _init ) { }
    internal static void addTransformationSet07( ref TransformListInit _init ) { }
    internal static void addTransformationSet08( ref TransformListInit _init ) { }
    internal static void addTransformationSet09( ref TransformListInit _init ) { }
    internal static void addTransformationSet10( ref TransformListInit _init ) { }
    internal static void addTransformationSet11( ref TransformListInit _init ) { }
    internal static void addTransformationSet12( ref TransformListInit _init ) { }
    internal static void addTransformationSet13( ref TransformListInit _init ) { }
    internal static void mine_TransformList3_2( DRAROVEL_CSTransformList _list ) { }
  }
}
