/*
 * Binds the abstract SDO_TIN layer to a DRAROVEL_DbOci database object and supplies a singleton
 * metaclass that describes this layer type. The constructor assigns oGisDb after the base
 * constructor has run. GetMetaClass returns the shared MetaClass.Instance, and that instance's
 * @new creates further layers of this type.
 */
namespace LorlaRel.RENNORIX
{
    using System ;
    #region ./Lib/Layers/Sql/GisLayerSqlSdoTinOci.pas
    

    /// <summary>
    /// DataObject class capable of reading/writing Oracle Spatial SDO_TIN
    ///   data type stored in the Oracle Database.
    /// </summary>
    public class DRAROVEL_LayerSqlSdoTinOci : LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdoTinAbstract
    {
        public  DRAROVEL_LayerSqlSdoTinOci() : base()
        {
            #region ModuleCode

            // Because this runs after the base constructor, any value the base constructor gave
            // oGisDb is overwritten here.
            oGisDb = new DRAROVEL_DbOci() ;

            #endregion ModuleCode
        }

        #region LorlaRel.RENNORIX.DRAROVEL_LayerAbstract
        public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return DRAROVEL_LayerSqlSdoTinOci.MetaClass.Instance;
        }

        #region LorlaRel.RENNORIX.DRAROVEL_LayerAbstract.MetaClass
        /// <summary>
        /// This hides the base MetaClass, so DRAROVEL_LayerSqlSdoTinOci.MetaClass resolves to this
        /// class.
        /// </summary>
        new public  class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdoTinAbstract.MetaClass
        {
            /// <summary>
            /// Shared instance; the protected internal constructor restricts any other creation to
            /// this assembly and to subclasses.
            /// </summary>
            public static readonly LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdoTinOci.MetaClass Instance = new LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdoTinOci.MetaClass() ;

            protected internal MetaClass()
                : base()
            {
            }

            public override Type ActualType( )
            {
                return typeof( DRAROVEL_LayerSqlSdoTinOci );
            }

            /// <summary>
            /// Lets code that holds only the metaclass create a layer; each call yields a separate
            /// instance with its own DRAROVEL_DbOci.
            /// </summary>
            public override object @new( )
            {
                return new DRAROVEL_LayerSqlSdoTinOci( ) ;
            }
        }
        #endregion LorlaRel.RENNORIX.DRAROVEL_LayerAbstract.MetaClass
        #endregion LorlaRel.RENNORIX.DRAROVEL_LayerAbstract
    }

    #endregion ./Lib/Layers/Sql/GisLayerSqlSdoTinOci.pas
}
