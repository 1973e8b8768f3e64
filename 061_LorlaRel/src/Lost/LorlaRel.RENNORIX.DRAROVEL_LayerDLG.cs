namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Digital Line Graph vector layer (registered by Unit_GisLayerDLG for .opt and .dlg files; DlgAttributeCodes holds its attribute code table). Its reader is lost: only the members that callers use stand here, and opening
  ///   the layer raises.
  /// </summary>
  public class DRAROVEL_LayerDLG : DRAROVEL_LayerVector
  {
    /// <summary>
    ///   Create the layer.
    /// </summary>
    public DRAROVEL_LayerDLG() : base()
    {
    }

    /// <inheritdoc/>
    protected internal override void setUp()
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_LayerDLG.setUp (the reader of this format is not in the tree)", Path, 0 ) ;
    }

    /// <inheritdoc/>
    override public DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return DRAROVEL_LayerDLG.MetaClass.Instance;
    }

    /// <summary>
    ///   Metaclass for the class.
    /// </summary>
    new public class MetaClass : DRAROVEL_LayerVector.MetaClass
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
        return typeof( DRAROVEL_LayerDLG ) ;
      }

      /// <inheritdoc/>
      override public object @new()
      {
        return new DRAROVEL_LayerDLG() ;
      }
    }
  }
}
