namespace LorlaRel.RTL
{
  using System ;
  using System.Collections.Generic;

  /// <summary>
  ///   General List class.
  /// </summary>
  /// <typeparam name="T">object type</typeparam>
  public class TList<T> : List<T>
  {
    #region Constructors

      /// <summary>
      ///   Constructor
      /// </summary>
      public TList()
          : base()
      {
      }

      /// <summary>
      ///   Constructor
      /// </summary>
      /// <param name="capacity">list capacity</param>
      public TList(Int32 capacity)
          : base(capacity)
      {
      }

      /// <summary>
      ///   Constructor
      /// </summary>
      /// <param name="collection">collection</param>
      public TList(System.Collections.Generic.IEnumerable<T> collection)
          : base(collection)
      {
      }

    #endregion
  }
}
