namespace LorlaRel.RENNORIX {
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

#if COMPACT_FRAMEWORK
        using ADODB;
#else
        using ADODB;
#endif
	

	//! <summary>
    ///    Unit specific resources.
    /// </summary>	
	public class Unit_GisLayerSqlAnywhereAdo
	{
		//! <summary>
		///	  Self registration method for the unit.
		/// </summary>		
		public static void SelfRegisterLayer()
		{
			__Global.RegisterLayer( "DK-TTKLS"
								  , "SQL Layer Connector"
								  , DRAROVEL_LayerSqlAnywhereAdo.MetaClass.Instance
								  , ".ttkls;.ttklayer"
								  , DRAROVEL_RegisteredLayerType.Vector
								  , DRAROVEL_RegisteredFormatType.Server
								  , 15
								  , true
								  );
		}		
	}

}
