/*
 * Defines three ArcSDE raster layer types that differ only in the database access object they
 * create: ADO, ADO.NET and OCI. Each constructor puts its provider object in the inherited oGisDb
 * field. PreRecognize hands the path to that object with the "SdeRaster" tag and the matching
 * provider index. doDestroy frees the object before the base teardown runs. Each layer has a
 * singleton MetaClass that reports the layer type and builds instances, and the matching Unit
 * class passes that singleton to RegisterLayer.
 */
namespace LorlaRel.RENNORIX {
	using System;
	using System.Windows.Forms;
	using LorlaRel.RTL;

	using ADODB;

	public class Unit_GisLayerSqlSdeRasterAdo
	{

		public static void SelfRegisterLayer( )
		{
			// Registers the ADO layer as a pixel, server-format layer for the .ttkps and .ttklayer
			// extensions; the other two Unit classes pass the same arguments except for the meta
			// class instance.
			__Global.RegisterLayer(
				"DK-TTKPS",
				"LorlaRel ArcSDE Raster",
				LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdeRasterAdo.MetaClass.Instance,
				".ttkps;.ttklayer",
				LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Pixel,
				LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType.Server,
				1,
				true
			) ;
		}

	}

    /// <summary>
	///   ArcSDE server - Raster format Layer object (ADO version).<br />
	///   For full functionality refer to Delphi version.
	/// </summary>	
    public class DRAROVEL_LayerSqlSdeRasterAdo : DRAROVEL_LayerSqlSdeRaster
    {

		/// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_SqlAbstract.SharedConnection"/>
		protected internal void fset_SharedConnection(
		  ADODB._Connection _obj
		  )
		{
			( oGisDb as DRAROVEL_DbAdo ).SharedConnection = _obj ;
		}

		

		/// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_SqlAbstract.SharedConnection"/>
		protected internal ADODB._Connection fget_SharedConnection(
		  )
		{
			// oGisDb is created as DRAROVEL_DbAdo in the constructor. If it were ever replaced by
			// another database type, this cast would give null and the member access would throw.
			ADODB._Connection retObj =
			( oGisDb as DRAROVEL_DbAdo ).SharedConnection ;

			return retObj ;
		}

		protected internal override void doDestroy( )
		{
			// Frees the database object this layer owns and writes the ref-updated reference back
			// into oGisDb before the base class runs its own teardown.
			object obj = oGisDb ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			oGisDb = (LorlaRel.RENNORIX.DRAROVEL_DbAbstract)obj ;
			base.doDestroy( ) ;
		}

		public DRAROVEL_LayerSqlSdeRasterAdo( )
		{
			oGisDb = new DRAROVEL_DbAdo( ) ;
		}

		
        public override bool PreRecognize( string _path, ref string _new_path )
        {
			// Recognition is left entirely to oGisDb; _new_path is never assigned here, whatever
			// the result.
			bool res = oGisDb.PreRecognize(
		        _path,
				"SdeRaster",
				LorlaRel.Database.DRAROVEL_DbProviderIndex.Ado
		        ) ;

			return res ;
        }


		/// <summary>
		/// Only the ADO variant exposes this; both accessors go through oGisDb cast to
		/// DRAROVEL_DbAdo.
		/// </summary>
		public ADODB._Connection SharedConnection
		{
			get{ {DRAROVEL_LayerSqlSdeRasterAdo self=this; return self.fget_SharedConnection();}}
			set{ {DRAROVEL_LayerSqlSdeRasterAdo self=this; self.fset_SharedConnection(value);}}
		}



			/// <summary>
			/// Returns the shared singleton, so type queries reach the same meta object that the
			/// Unit class registered.
			/// </summary>
			public override DRAROVEL_Layer.MetaClass GetMetaClass( )
			{
				return DRAROVEL_LayerSqlSdeRasterAdo.MetaClass.Instance ;
			}

		public new class MetaClass : DRAROVEL_LayerSqlSdeRaster.MetaClass
		{
			/// <summary>
			/// Created once, when the class is first used; it has no state of its own, so every
			/// caller shares it.
			/// </summary>
			public static readonly DRAROVEL_LayerSqlSdeRasterAdo.MetaClass Instance =
				new DRAROVEL_LayerSqlSdeRasterAdo.MetaClass( ) ;

			protected internal MetaClass( )
			{
			}

			public override System.Type ActualType( )
			{
				return typeof( DRAROVEL_LayerSqlSdeRasterAdo ) ;
			}

			/// <summary>
			/// Builds a fresh layer through the parameterless constructor, so each new layer owns
			/// its own DRAROVEL_DbAdo.
			/// </summary>
			public override object @new( )
			{
				return new DRAROVEL_LayerSqlSdeRasterAdo( ) ;
			}
		}

    }




	public  class Unit_GisLayerSqlSdeRasterAdoNet
	{

		public static void SelfRegisterLayer( )
		{

			// Same registration arguments as the ADO unit; only the meta class differs, so layers
			// created through this registration use ADO.NET.
			__Global.RegisterLayer(
				"DK-TTKPS",
				"LorlaRel ArcSDE Raster",
				LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdeRasterAdoNet.MetaClass.Instance,
				".ttkps;.ttklayer",
				LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Pixel,
				LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType.Server,
				1,
				true
			) ;
		}

	}

    /// <summary>
	///   ArcSDE server - Raster format Layer object (ADO .NET).<br />
	///   For full functionality refer to Delphi version.
	/// </summary>	
    public class DRAROVEL_LayerSqlSdeRasterAdoNet : DRAROVEL_LayerSqlSdeRaster
    {
		protected internal override void doDestroy( )
		{
			// Same ownership rule as the ADO layer: the ADO.NET database object is freed here,
			// before base teardown.
			object obj = oGisDb ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			oGisDb = (LorlaRel.RENNORIX.DRAROVEL_DbAbstract)obj ;
			base.doDestroy( ) ;
		}

		public DRAROVEL_LayerSqlSdeRasterAdoNet( )
		{
			// The managed-provider variant uses DRAROVEL_DbAdoNet; the shared base behavior depends on
			// which oGisDb is set here.
			oGisDb = new DRAROVEL_DbAdoNet( ) ;
		}


		public override bool PreRecognize(
			string _path, ref string _new_path
		)
		{
			// Passes the AdoNet provider index, which matches the DRAROVEL_DbAdoNet set in the
			// constructor; _new_path stays untouched.
			bool res = oGisDb.PreRecognize(
				_path, "SdeRaster", LorlaRel.Database.DRAROVEL_DbProviderIndex.AdoNet
			);

			return res ;
		}

		public override DRAROVEL_Layer.MetaClass GetMetaClass( )
		{
			return DRAROVEL_LayerSqlSdeRasterAdoNet.MetaClass.Instance ;
		}

		public new class MetaClass : DRAROVEL_LayerSqlSdeRaster.MetaClass
		{
			public static readonly DRAROVEL_LayerSqlSdeRasterAdoNet.MetaClass Instance =
				new DRAROVEL_LayerSqlSdeRasterAdoNet.MetaClass( ) ;

			protected internal MetaClass( )
			{
			}

			public override System.Type ActualType( )
			{
				return typeof( DRAROVEL_LayerSqlSdeRasterAdoNet ) ;
			}

			public override object @new( )
			{
				// Each layer built here owns a new DRAROVEL_DbAdoNet.
				return new DRAROVEL_LayerSqlSdeRasterAdoNet( ) ;
			}
		}

    }


	public  class Unit_GisLayerSqlSdeRasterOci
	{

		public static void SelfRegisterLayer()
        {
			// Registers the OCI meta class with the same name, extensions, layer type and flags as
			// the other two variants.
			__Global.RegisterLayer(
				"DK-TTKPS",
				"LorlaRel ArcSDE Raster",
				LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdeRasterOci.MetaClass.Instance,
				".ttkps;.ttklayer",
				LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Pixel,
				LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType.Server,
				1,
				true
			);
        }
	}
    /// <summary>
	///   ArcSDE server - Raster format Layer object (OCI version).<br />
	///   For full functionality refer to Delphi version.
	/// </summary>	
    public class DRAROVEL_LayerSqlSdeRasterOci : DRAROVEL_LayerSqlSdeRaster
	{
		protected internal override void doDestroy( )
		{
			// Frees the DRAROVEL_DbOci this layer owns before the base class tears down.
			object obj = oGisDb ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			oGisDb = (LorlaRel.RENNORIX.DRAROVEL_DbAbstract)obj ;
			base.doDestroy( ) ;
		}

		public DRAROVEL_LayerSqlSdeRasterOci( )
		{
			// The Oracle variant uses DRAROVEL_DbOci, which matches the Oci provider index used in
			// PreRecognize.
			oGisDb = new DRAROVEL_DbOci( ) ;
		}

		public override bool PreRecognize(
			string _path, ref string _new_path
		)
		{
			// Only the provider index differs from the other variants; _new_path is not set.
			bool res = oGisDb.PreRecognize(
				_path, "SdeRaster", LorlaRel.Database.DRAROVEL_DbProviderIndex.Oci
			);

			return res ;
		}

		public override DRAROVEL_Layer.MetaClass GetMetaClass( )
		{
			return
			LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdeRasterOci.MetaClass.Instance ;
		}

		public new class MetaClass : DRAROVEL_LayerSqlSdeRaster.MetaClass
		{
			public static readonly DRAROVEL_LayerSqlSdeRasterOci.MetaClass Instance =
				new DRAROVEL_LayerSqlSdeRasterOci.MetaClass( ) ;

			protected internal MetaClass( )
			{
			}

			public override System.Type ActualType( )
			{
				return typeof( DRAROVEL_LayerSqlSdeRasterOci ) ;
			}

			public override object @new( )
			{
				// Each new OCI layer gets its own DRAROVEL_DbOci through the constructor.
				return new DRAROVEL_LayerSqlSdeRasterOci( ) ;
			}
		}

	}

}
