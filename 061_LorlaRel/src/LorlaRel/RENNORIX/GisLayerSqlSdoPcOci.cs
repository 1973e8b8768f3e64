namespace LorlaRel.RENNORIX
{

    using System;

    using inherited = LorlaRel.RENNORIX;

    /// <summary>
    ///   Class which self-register a layer
    /// </summary>
    public class Unit_GisLayerSqlSdoPcOci
    {
        /// <summary>
        ///   Register a layer
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // The registration passes the shared metaclass instance rather than a layer object, so
            // each layer opened from a ".ttkls" or ".ttklayer" file is created later through that
            // metaclass's @new.
            LorlaRel.RENNORIX.__Global.RegisterLayer("DK-TTKLS", "SQL Layer Connector", LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdoPcOci.MetaClass.Instance, ".ttkls;.ttklayer", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Server, 1, true);
        }

        /// <summary>
        ///   Class constructor.
        /// </summary>
        public Unit_GisLayerSqlSdoPcOci()
        {
        }
    }
}
//==================================== END =====================================
namespace LorlaRel.RENNORIX
{

    using System;

    using inherited = LorlaRel.RENNORIX;

    /// <summary>
    ///   <para>Layer for a SQL point cloud layer with a native Oracle Spatial support.</para>
    /// </summary>
    public class DRAROVEL_LayerSqlSdoPcOci : inherited.DRAROVEL_LayerSqlSdoPcAbstract
    {

        /// <summary>
        ///   Create an instance
        /// </summary>
        public DRAROVEL_LayerSqlSdoPcOci()
        {
            // The base class works through oGisDb, so choosing DRAROVEL_DbOci here is what ties this
            // layer to the native Oracle client; it must be set in the constructor before the base
            // code uses it.
            oGisDb = new DRAROVEL_DbOci();
        }

        #region MetaClass
        /// <inheritdoc/>
        public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return DRAROVEL_LayerSqlSdoPcOci.MetaClass.Instance;
        }

        /// <summary>
        ///   Metaclass for DRAROVEL_LayerSqlSdoPcOci.
        /// </summary>
        public new class MetaClass : inherited.DRAROVEL_LayerSqlSdoPcAbstract.MetaClass
        {
            /// <summary>
            ///   Single instance of the MetaClass
            /// </summary>
            public static readonly DRAROVEL_LayerSqlSdoPcOci.MetaClass Instance;

            /// <summary>
            ///   Protected constructor to prevent creating new instances.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            ///   Static constructor.
            /// </summary>
            static MetaClass()
            {
                // The static constructor creates the single shared instance once, so the protected
                // constructor stops any second metaclass from being made.
                Instance = new DRAROVEL_LayerSqlSdoPcOci.MetaClass();
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerSqlSdoPcOci);
            }

            /// <inheritdoc/>
            public override object @new()
            {
                // Each call returns a new, separate layer, so callers never share layer state
                // through the metaclass.
                return new DRAROVEL_LayerSqlSdoPcOci();
            }
        }
        #endregion
    }
}
//==================================== END =====================================
