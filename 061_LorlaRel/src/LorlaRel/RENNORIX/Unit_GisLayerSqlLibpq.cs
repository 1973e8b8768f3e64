/*
 * Registers DRAROVEL_LayerSqlLibpq with the layer factory using the same name, description,
 * extensions, layer and format type and flags as the Informix ADO registration. Only the MetaClass
 * singleton differs, so the factory receives a different layer type under identical registration
 * details.
 */
namespace LorlaRel.RENNORIX {
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

	
	/// <summary>
	///	Code for self-registering layer module.
	/// </summary>
	public class Unit_GisLayerSqlLibpq
	{
         /// <summary>
         /// Register itself to the Layer Factory.
         /// </summary>
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer( "DK-TTKLS",
                                    "SQL Layer Connector",
                                     DRAROVEL_LayerSqlLibpq.MetaClass.Instance,
                                     ".ttkls;.ttklayer",
                                     DRAROVEL_RegisteredLayerType.Vector,
                                     DRAROVEL_RegisteredFormatType.Server,
                                     15,
                                     true
                                   ) ;
        }
	}
}
