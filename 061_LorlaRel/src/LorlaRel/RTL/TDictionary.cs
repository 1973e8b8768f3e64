namespace LorlaRel.RTL
{
  using System ;
  using System.Collections.Generic ;
  using System.Runtime.Serialization;

  /// <summary>
  ///   TDictionary class.
  /// </summary>
  /// <typeparam name="TKey">key object type</typeparam>
  /// <typeparam name="TValue">value type</typeparam>
  public class TDictionary<TKey, TValue> : Dictionary<TKey, TValue>
  {
    #region Public

      /// <summary>
      ///   Adds new Key/Value pair to Dictionary. If Key is already
      ///   assigned with value then Value is replaced by new value.
      /// </summary>
      /// <param name="key">Key</param>
      /// <param name="value">Value</param>
      public void AddOrSetValue ( TKey key, TValue value )
      {
        // Checks first and then writes, so two lookups are made per call. A null key throws, as in
        // Dictionary.
        if ( ContainsKey( key ) )
           this[ key ] = value ;
        else
           Add( key, value ) ;
      } // AddOrSetValue

    #endregion


    #region Constructors

      /// <summary>
      ///   Constructor.
      /// </summary>
      public TDictionary()
          : base()
      {
      }

      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="capacity">initialize capacity</param>
      public TDictionary( Int32 capacity )
          : base(capacity)
      {
      }

      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="comparer">comparer</param>
      public TDictionary(System.Collections.Generic.IEqualityComparer<TKey> comparer )
          : base(comparer)
      {
      }

      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="capacity">initialize capacity</param>
      /// <param name="comparer">comparer</param>
      public TDictionary( Int32 capacity, System.Collections.Generic.IEqualityComparer<TKey> comparer )
          : base(capacity, comparer)
      {
      }

      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="dictionary">object</param>
      public TDictionary(System.Collections.Generic.IDictionary<TKey, TValue> dictionary)
          : base(dictionary)
      {
      }

      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="dictionary">object</param>
      /// <param name="comparer">comparer</param>
      public TDictionary(System.Collections.Generic.IDictionary<TKey, TValue> dictionary, System.Collections.Generic.IEqualityComparer<TKey> comparer)
          : base(dictionary, comparer)
      {
      }
      
      /// <summary>
      ///   Constructor.
      /// </summary>
      /// <param name="info">info</param>
      /// <param name="context">context</param>
      public TDictionary(SerializationInfo info, StreamingContext context)
          : base(info, context)
      {
      }

    #endregion
     
  }
}
