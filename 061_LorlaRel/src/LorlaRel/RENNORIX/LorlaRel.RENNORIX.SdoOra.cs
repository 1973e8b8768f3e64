/*
 * Provides the OCI-based Oracle Spatial SQL layer and the routine that registers it.
 * SelfRegisterLayer hands the layer's shared MetaClass.Instance to __Global.RegisterLayer.
 * DRAROVEL_LayerSqlSdoOci differs from the ADO.NET layer only in its oGisDb (DRAROVEL_DbOci) and
 * the number passed to PreRecognize. Its append and update overrides follow the same steps, and it
 * does not override the geometry conversion methods.
 */
namespace LorlaRel.RENNORIX {
	using System;
	using System.Windows.Forms;
	using Oracle.ManagedDataAccess.Client;
	using LorlaRel.RENNORIX;
	
  using Internal;
  
	public class Unit_GisLayerSqlSdoOci
	{
		public static void SelfRegisterLayer()
		{
        __Global.RegisterLayer("DK-TTKLS", "SQL Layer Connector", DRAROVEL_LayerSqlSdoOci.MetaClass.Instance, ".ttkls;.ttklayer", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Server, 15, true);
		}
	}
  
  
	public class DRAROVEL_LayerSqlSdoOci : DRAROVEL_LayerSqlSdoAbstract
	{
	
		protected internal override void macroTableAppend( Int32 _id ,
		                                      String _table )
		{
			// Returns early, skipping base.macroTableAppend, once oGisDb holds a prepared command
			// for _id.
			if ( oGisDb.sqlTablePrepared (  _id  ) )
				return;

			oGisDb.sqlTableAppend( _id , macroPrepareAppendCmd( _table ) ) ;

			base.macroTableAppend(  _id  ,
								   _table ) ;
		}
		
		
		protected internal override void macroTableUpdate( Int32    _id		 ,
                                             DRAROVEL_Shape _shp      ,	
										     bool     _skipFields ,
										     bool     _skipGeom   , 
										     String   _table    , 
										     String   _uidCol   )
		{

			// Builds and opens a fresh update command on every call, before the base update runs.
			oGisDb.sqlTableOpenWrite( _id , macroPrepareUpdateCmd(_shp , _skipFields , _skipGeom , _table , _uidCol ) ) ;

			base.macroTableUpdate( _id , _shp , _skipFields , _skipGeom , _table , _uidCol ) ;
		}

		public DRAROVEL_LayerSqlSdoOci()
			: base()
		{
		  // Uses the native Oracle client, where the ADO.NET variant uses DRAROVEL_DbAdoNet.
		  oGisDb = new DRAROVEL_DbOci();
		}

		public override bool PreRecognize( String _path, ref String _new_path )
		{
			Boolean lRes;

		   lRes = oGisDb.PreRecognize( _path, "OracleSpatial", 5 ) ;
		   return lRes;
		}

		public override DRAROVEL_Layer.MetaClass  GetMetaClass()
		{
			return MetaClass.Instance ;
	 	}

		public class MetaClass : DRAROVEL_LayerSqlSdoAbstract.MetaClass
		{
			public static readonly  MetaClass Instance = new MetaClass() ;

			protected internal MetaClass(): base()
			{
			}

			public override  System.Type ActualType()
			{
				return typeof( DRAROVEL_LayerSqlSdoOci ) ;
			}

			public override  Object  @new()
			{
				return new DRAROVEL_LayerSqlSdoOci() ;
			}
		}

	}
}
