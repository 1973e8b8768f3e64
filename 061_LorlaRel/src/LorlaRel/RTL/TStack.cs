namespace LorlaRel.RTL
{
  using System ;
  using System.Collections.Generic ;

  /// <summary>
  ///   TStack class.
  /// </summary>
  /// <typeparam name="T">object type</typeparam>
  public class TStack <T> : Stack<T>
  {
    #region Constructors

      /// <summary>
      ///   Constructor.
      /// </summary>
      public TStack()
          : base()
      {
      }

      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="capacity">stack capacity</param>
      public TStack(Int32 capacity)
          : base(capacity)
      {
      }

      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="collection">collection</param>
      public TStack(System.Collections.Generic.IEnumerable<T> collection)
          : base(collection)
      {
      }
      #endregion
  }
}
