/*
 * Implements the Oracle Spatial SQL layer over ADO.NET by putting a DRAROVEL_DbAdoNet in oGisDb.
 * It converts geometries between the driver's TSdoGeometry and the layer's DRAROVEL_SdoGeometry.
 * sqlQueryGetGeometryObj copies a fetched TSdoGeometry into the cursor's own DRAROVEL_SdoGeometry.
 * sqlTableSetGeometry builds a fresh TSdoGeometry and hands it to oGisDb for writing. The append
 * and update overrides register their SQL command with oGisDb before the base class runs, and
 * MetaClass lets the layer be created by type.
 */
namespace LorlaRel.RENNORIX {
	using System;
	using System.Windows.Forms;
	using Oracle.ManagedDataAccess.Client;
	using LorlaRel.RENNORIX;
	using System.Collections.Generic;
	
	using global::Internal;

	public class DRAROVEL_LayerSqlSdoAdoNet : DRAROVEL_LayerSqlSdoAbstract
	{

		/// <summary>
		/// Prepares the append command once per _id: if oGisDb already holds one, it also returns
		/// before base.macroTableAppend, so the base step runs only on the first call.
		/// </summary>
		protected internal override void macroTableAppend( int _id ,
												  string _table)
		{

			if ( oGisDb.sqlTablePrepared (  _id  ) )
				return;

			oGisDb.sqlTableAppend( _id , macroPrepareAppendCmd( _table ) ) ;

			base.macroTableAppend(  _id  ,
								   _table ) ;
		}

		
		protected internal override void macroTableUpdate( int     _id        ,
												   DRAROVEL_Shape _shp       ,
												   bool    _skipFields,
												   bool    _skipGeom  ,
												   string  _table     ,
												   string  _uidCol    )
		{

			// Unlike append, the update command is rebuilt and opened on every call, because it is
			// built from the shape and the skip flags.
			oGisDb.sqlTableOpenWrite( _id , macroPrepareUpdateCmd(_shp , _skipFields , _skipGeom , _table , _uidCol ) ) ;

			base.macroTableUpdate( _id , _shp , _skipFields , _skipGeom , _table , _uidCol ) ;
		}


        protected internal override Object sqlQueryGetGeometryObj( int _cursor )
		{
			object      rv       = null     ;
			DRAROVEL_SdoGeometry lSdoGeom;
			int         i;
			
			TSdoGeometry luSdoGeometry;
			
			
			luSdoGeometry = (TSdoGeometry)(oGisDb.sqlQueryGetGeomObj( JqMJ , _cursor));
			
			// A missing or null-flagged geometry yields null and leaves the cursor's geometry
			// untouched.
			if (luSdoGeometry == null)
			  return rv;			
			
			if (luSdoGeometry.IsNull)
			  return rv;
			  
			// The result is the cursor's own object refilled in place, so a later call on the same
			// cursor overwrites what an earlier call returned.
			lSdoGeom = cursorSql[ _cursor ].sdoGeometry;
			

			// A missing GType becomes 0 and a missing SRID becomes -1; sqlTableSetGeometry writes
			// -1 back as a null SRID, since it only sends values above 0.
			lSdoGeom.GType = (luSdoGeometry.GType == null) ? 0: (int)luSdoGeometry.GType;         //  SDO_GTYPE
			lSdoGeom.Srid = (luSdoGeometry.Srid == null) ? -1: (int)luSdoGeometry.Srid;         // SDO_SRID

			lSdoGeom.HasPoint = luSdoGeometry.HasPoint();

			if (luSdoGeometry.HasPoint())
			{
			  // Null point ordinates become 0.
			  lSdoGeom.Point = 
			    __Global .GisPoint3D( (double) luSdoGeometry.Point.X.GetValueOrDefault() ,
			                  (double) luSdoGeometry.Point.Y.GetValueOrDefault() ,
			                  (double) luSdoGeometry.Point.Z.GetValueOrDefault() ,
			                  (double) 0  ) ;
			}
			// When the count is 0 the old ElemInfo array is neither resized nor cleared, so
			// readers must use ElemInfoLen rather than ElemInfo.Length. For example, {1,2,1} gives
			// ElemInfoLen 3 and the ints 1, 2, 1.
			lSdoGeom.ElemInfoLen = luSdoGeometry . ElemInfoLen();
			if (luSdoGeometry . ElemInfoLen() > 0)
			{
			  System.Array .Resize (ref lSdoGeom .ElemInfo ,  luSdoGeometry.ElemInfoLen() );
			   
			  for (i = 0; i < luSdoGeometry.ElemInfoLen(); ++i)
			      lSdoGeom.ElemInfo [ i ] = (int ) luSdoGeometry . ElemInfo [ i ];
			}

			lSdoGeom.CoordsLen = luSdoGeometry.CoordsLen();
			if (luSdoGeometry.CoordsLen() > 0)
			{
			  System.Array .Resize (ref lSdoGeom .Coords , luSdoGeometry. CoordsLen ());
			  System.Array.Copy(luSdoGeometry.Coords, 0, lSdoGeom .Coords , 0 , luSdoGeometry .CoordsLen() );			  
			}
			
			rv = lSdoGeom;
			return rv;
		}

    	protected internal override void sqlTableSetGeometry( int      _id    ,
		    											 String _name  ,
		    											 Object _data  )
		{
		  DRAROVEL_SdoGeometry lSdoGeom;
		  TSdoGeometry luSdoGeometry ;
			long[] lSdoGeom_ElemInfo = null ;
			
			// A null _data writes nothing, and oGisDb.sqlTableSetGeometry is not called.
			lSdoGeom = (DRAROVEL_SdoGeometry)_data;
			if (lSdoGeom == null)
			  return;

			luSdoGeometry = new TSdoGeometry();

			{  
				luSdoGeometry.GType = (long)lSdoGeom.GType ;  //  SDO_GTYPE
				
				if (lSdoGeom.Srid > 0)   // 0 is reserved by Oracle
				  luSdoGeometry.Srid = (long)lSdoGeom.Srid;   // SDO_SRID
				  

				// A point geometry sends only SDO_POINT, and ElemInfo and Coords stay null even if
				// lSdoGeom has them; otherwise Point stays null.
				if (lSdoGeom.HasPoint)
				{
				  luSdoGeometry.Point = new TSdoPoint() ;
				  { 
				    luSdoGeometry.Point.X  = lSdoGeom.Point.X;
				    luSdoGeometry.Point.Y  = lSdoGeom.Point.Y;
				    luSdoGeometry.Point.Z  = lSdoGeom.Point.Z;
				  }
				}
				else
				{
				  if (lSdoGeom.ElemInfoLen > 0)
				  { 
				    // Copies only the first ElemInfoLen entries into a new long[], so a longer
				    // reused source array is trimmed.
				    System.Array .Resize (ref lSdoGeom_ElemInfo , lSdoGeom.ElemInfoLen);
				    for (var i = 0; i < lSdoGeom.ElemInfoLen; ++i)
					  {
						 lSdoGeom_ElemInfo [i] =  lSdoGeom.ElemInfo [ i ];
					  }
				    luSdoGeometry.ElemInfo = lSdoGeom_ElemInfo ;
				  }
				  
				
				  if (lSdoGeom.CoordsLen > 0)
				    luSdoGeometry.Coords = lSdoGeom.Coords;
				  
				}
			
			}
			
			oGisDb.sqlTableSetGeometry (_id, _name, luSdoGeometry );		  
		}


		public DRAROVEL_LayerSqlSdoAdoNet()
			: base()
		{
		  oGisDb = new DRAROVEL_DbAdoNet();
		}

		public override bool PreRecognize( string _path, ref string _new_path )
		{
		   bool lRes;

		   // Delegates recognition to oGisDb with the OracleSpatial tag; the OCI layer passes 5
		   // here instead of 4.
		   lRes = oGisDb.PreRecognize( _path, "OracleSpatial", 4 ) ;
		   return lRes;
		}

		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
	 	}

		public class MetaClass : DRAROVEL_LayerSqlSdoAbstract.MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass() ;

			protected internal MetaClass(): base()
			{
			}

			public override  System.Type ActualType()
			{
				return typeof( DRAROVEL_LayerSqlSdoAdoNet ) ;
			}

			public override  Object @new()
			{
				return new DRAROVEL_LayerSqlSdoAdoNet() ;
			}
		}

	}
}
