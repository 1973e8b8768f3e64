namespace LorlaRel.RENNORIX
{
  using System ;

  /// <summary>
  ///   Abstract SQL layer of the Oracle Spatial SDO_PC (point cloud) data type, written from its
  ///   caller DRAROVEL_LayerSqlSdoPcOci (GisLayerSqlSdoPcOci.cs), which only picks the database
  ///   driver (oGisDb) and the metaclass. The layer's SQL commands and the reading of the data type
  ///   are lost: preparing the command list, which the layer does when it connects, raises.
  /// </summary>
  public abstract class DRAROVEL_LayerSqlSdoPcAbstract : DRAROVEL_LayerVectorSqlAbstract
  {
    /// <inheritdoc/>
    protected internal override void prepareCommandList()
    {
      throw new EGIS_Exception(
        "DRAROVEL_LayerSqlSdoPcAbstract.prepareCommandList is lost: the Oracle Spatial SDO_PC (point cloud) layer is not in this build",
        Path, 0 ) ;
    }

    /// <summary>
    ///   Metaclass of DRAROVEL_LayerSqlSdoPcAbstract.
    /// </summary>
    public new class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
    {
      /// <summary>
      ///   Shared instance.
      /// </summary>
      public new static readonly MetaClass Instance = new MetaClass() ;

      protected internal MetaClass()
      {
      }

      /// <inheritdoc/>
      public override Type ActualType()
      {
        return typeof( DRAROVEL_LayerSqlSdoPcAbstract ) ;
      }

      /// <inheritdoc/>
      public override object @new()
      {
        // The class is abstract; derived metaclasses create the instances.
        throw new Exception( "abstract method" ) ;
      }
    }
  }
}
