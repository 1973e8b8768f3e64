namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   GeoJSON vector layer (registered as DK-JSON for .json/.geojson; the geocoder reads its answers through it). Its reader is lost: only the members that callers use stand here, and opening
  ///   the layer raises.
  /// </summary>
  public class DRAROVEL_LayerJSON : DRAROVEL_LayerVector
  {
    /// <summary>
    ///   Create the layer.
    /// </summary>
    public DRAROVEL_LayerJSON() : base()
    {
    }

    /// <inheritdoc/>
    protected internal override void setUp()
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_LayerJSON.setUp (the reader of this format is not in the tree)", Path, 0 ) ;
    }

    /// <summary>
    ///   Adds the features read from Stream (the ArcGIS feature-service layer hands its JSON pages
    ///   to the layer this way). The reader is lost: raises.
    /// </summary>
    public void AddFromStream()
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_LayerJSON.AddFromStream (the reader of this format is not in the tree)", Path, 0 ) ;
    }

    /// <inheritdoc/>
    override public DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return DRAROVEL_LayerJSON.MetaClass.Instance;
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
        return typeof( DRAROVEL_LayerJSON ) ;
      }

      /// <inheritdoc/>
      override public object @new()
      {
        return new DRAROVEL_LayerJSON() ;
      }
    }
  }
}
