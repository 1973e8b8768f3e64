namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   ERDAS IMAGINE pixel layer (registered as DK-IMG). Its reader is lost: only the members that callers use stand here, and opening
  ///   the layer raises.
  /// </summary>
  public class DRAROVEL_LayerIMG : DRAROVEL_LayerPixel
  {
    /// <summary>
    ///   Create the layer.
    /// </summary>
    public DRAROVEL_LayerIMG() : base()
    {
    }

    /// <inheritdoc/>
    protected internal override void setUp()
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_LayerIMG.setUp (the reader of this format is not in the tree)", Path, 0 ) ;
    }

    /// <inheritdoc/>
    override public DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return DRAROVEL_LayerIMG.MetaClass.Instance;
    }

    /// <summary>
    ///   Metaclass for the class.
    /// </summary>
    new public class MetaClass : DRAROVEL_LayerPixel.MetaClass
    {
      /// <summary>
      ///   Singleton variable.
      /// </summary>
      new public static readonly MetaClass Instance = new MetaClass() ;

      /// <summary>
      ///   Constructor for singleton variable.
      /// </summary>
      protected internal MetaClass() : base()
      {
      }

      /// <inheritdoc/>
      override public System.Type ActualType()
      {
        return typeof( DRAROVEL_LayerIMG ) ;
      }

      /// <inheritdoc/>
      override public object @new()
      {
        return new DRAROVEL_LayerIMG() ;
      }
    }
  }
}
