/*
 * Registers the eight built-in binning, clustering and shape-reduction aggregator classes with the
 * dynamic aggregator factory, each under a fixed string key. All registrations run while a thread
 * lock is held through a temporary DRAROVEL_ThreadClass. Nested try/finally blocks release the
 * lock even if a Register call throws, and then free the lock object.
 */
namespace LorlaRel.RENNORIX
{
  using LorlaRel.RTL;
  using LorlaRel.RENNORIX;


  public class Unit_GisAggregator
  {
    /// <summary>
    /// Registers the built-in aggregators.
    /// </summary>
    public static void SelfRegisterLayer()
    {
      DRAROVEL_ThreadClass lck = new DRAROVEL_ThreadClass() ;
      try
      {
        // LockThread is called inside the outer try, so the lock object is freed even if locking
        // fails.
        lck.LockThread() ;
        try
        {
          // The first argument is the key the factory stores for the metaclass instance passed as
          // the second.
          DRAROVEL_DynamicAggregatorFactory.Register("BinningHexagonFlat", DRAROVEL_AggregatorBinningHexagonFlat.MetaClass.Instance);
          DRAROVEL_DynamicAggregatorFactory.Register("BinningHexagonPointy", DRAROVEL_AggregatorBinningHexagonPointy.MetaClass.Instance);
          DRAROVEL_DynamicAggregatorFactory.Register("BinningSquare", DRAROVEL_AggregatorBinningSquare.MetaClass.Instance);
          DRAROVEL_DynamicAggregatorFactory.Register("ClusteringHexagonalGridFlat", DRAROVEL_AggregatorClusteringHexagonalGridFlat.MetaClass.Instance);
          DRAROVEL_DynamicAggregatorFactory.Register("ClusteringHexagonalGridPointy", DRAROVEL_AggregatorClusteringHexagonalGridPointy.MetaClass.Instance);
          DRAROVEL_DynamicAggregatorFactory.Register("ClusteringMovingAverage", DRAROVEL_AggregatorClusteringMovingAverage.MetaClass.Instance);
          DRAROVEL_DynamicAggregatorFactory.Register("ClusteringSquareGrid", DRAROVEL_AggregatorClusteringSquareGrid.MetaClass.Instance);
          DRAROVEL_DynamicAggregatorFactory.Register("ShapeReduction", DRAROVEL_AggregatorShapeReduction.MetaClass.Instance);
        }
        finally
        {
          lck.UnlockThread() ;
        }
      }
      finally
      {
        // FreeObject takes its argument by ref, so the lock goes through a local and the result is
        // assigned back.
        object obj = lck ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        lck = ( DRAROVEL_ThreadClass )obj ;
      }
    }
  }
}
