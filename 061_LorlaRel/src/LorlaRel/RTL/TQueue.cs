namespace LorlaRel.RTL
{
  using System ;
  using System.Collections.Generic ;

  /// <summary>
  ///   TQueue class.
  /// </summary>
  /// <typeparam name="T">object type</typeparam>
  public class TQueue<T> : Queue<T>
  {
    #region Constructors

      /// <summary>
      ///   Constructor.
      /// </summary>
      public TQueue()
          : base()
      {
      }

      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="capacity">queue capacity</param>
      public TQueue(Int32 capacity)
          : base(capacity)
      {
      }

      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="collection">collection object</param>
      public TQueue(System.Collections.Generic.IEnumerable<T> collection)
          : base(collection)
      {
      }

    #endregion
    
  }

}
