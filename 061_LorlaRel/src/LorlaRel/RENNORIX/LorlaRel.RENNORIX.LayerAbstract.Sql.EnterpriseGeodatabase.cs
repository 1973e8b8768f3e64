using System;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

using LorlaRel.RTL;

using LorlaRel.RENNORIX;

using System.Security;

using ADODB = global::ADODB;
using System.Windows.Forms;
#if !GIS_NOSKIA
using SkiaSharp;
using SkiaSharp.HarfBuzz;
#endif

namespace LorlaRel.RENNORIX
{
	using TGP____gItemType_____ = System.Int32;
	using TGP____coordtype_____ = System.Int32;
	using TGP____GisOperator_____ = System.Int32;
	using TGP____gInternalThreadPriority_____ = System.Int32;

	/// <summary>
	///  Abstract class for EnterpriseGeodatabse layers.
	/// </summary>
	public abstract partial class DRAROVEL_LayerSqlSdeAbstract : DRAROVEL_LayerVectorSqlAbstract
	{
		/// <summary>
		/// Internal table alter code.
		/// </summary>
		protected internal override void macroTableAlter(
			DRAROVEL_LayerVector _layer
		)
		{
			DRAROVEL_LayerSqlSdeAbstract  me ;

			DRAROVEL_LayerSqlSdeAbstract.PUM pum ;
			pum   = new DRAROVEL_LayerSqlSdeAbstract.PUM(  ) ;
			pum.os = this ;

			string lastname, fldname ;
			int cnt, set_no, width, fldsize ;
			me = this;

			if ( me.IsReadOnly ) return;

			me.oGisDb.sqlQueryClose( 0 );
			me.oGisDb.sqlTableClose( 0 );

			try
			{
				fldsize = LorlaRel.RTL.__Global.StrToInt( me.getCmd( GIS_CMD_DBF_FLDSIZE ) ) ;
			}
			catch(Exception)
			{
				fldsize = 16 ;
			}
			_layer.PrepareExportFieldNames(
						  fldsize,
						  !Object.ReferenceEquals( this, _layer )
						 );
			lastname = nameTableFeatures;

			me.oGisDb.sqlTransactRestructStart();
			try
			{
				for ( cnt = 0 ; cnt <= _layer.Fields.Count - 1 ; cnt++ )
				{
					pum.fld = _layer.FieldInfo( cnt ) ;
					fldname = pum.fld.ExportName ;

					width = Math.Min( ( fldname != null ? fldname.Length : 0 ) + 2, fldsize );
					if ( pum.fld.Temporary )
					{
						// do nothing
					}
					else if ( pum.fld.Deleted )
					{ // delete column
						try
						{
							me.oGisDb.sqlExec(
								  LorlaRel.RTL.__Global.Format( me.getCmd( GIS_CMD_ALT_COL_DROP ),
										new object[] {
										  lastname,
										  fldname
										}
									   ) );
						}
						catch( Exception )
						{
						}

						alterObjectIdColumn( ref pum, fldname ) ;
					}
					else
					{ // add new or update
						if (
							 ( pum.fld.Saved == false )
							   ||
							 ( Object.ReferenceEquals( _layer, this ) == false )
						   )
						{
							for ( set_no = 0 ; set_no <= 255 ; set_no++ )
							{
								try
								{
									switch ( pum.fld.FieldType )
									{
										case DRAROVEL_FieldType.String:
											me.oGisDb.sqlExec(
												  LorlaRel.RTL.__Global.Format(
													 me.getCmd( GIS_CMD_ALT_COL_ADD_CHAR ),
													 new object[] {
													   lastname,
													   fldname,
													   pum.fld.NewWidth
													 }
												   )
												 ) ;

											pum.sde_type = 5;
											insertColumnRecord(
												ref pum, fldname, pum.fld.FieldType
											) ;
											break;
										case DRAROVEL_FieldType.Date:
											me.oGisDb.sqlExec(
												  LorlaRel.RTL.__Global.Format(
													 me.getCmd( GIS_CMD_ALT_COL_ADD_DATE ),
													 new object[] {
													   lastname,
													   fldname
													 }
												   )
												 ) ;

											pum.sde_type = 7;
											insertColumnRecord(
												ref pum, fldname, pum.fld.FieldType
											) ;
											break;
										case DRAROVEL_FieldType.Boolean:
											me.oGisDb.sqlExec(
												  LorlaRel.RTL.__Global.Format(
													 me.getCmd( GIS_CMD_ALT_COL_ADD_BOOLEAN ),
													 new object[] {
													   lastname,
													   fldname
													 }
												   )
												 ) ;

											pum.sde_type = 1;
											insertColumnRecord(
												ref pum, fldname, pum.fld.FieldType
											) ;
											break;
										case DRAROVEL_FieldType.Number:
											if ( pum.fld.NewDecimal == 0 )
											{
												me.oGisDb.sqlExec(
													  LorlaRel.RTL.__Global.Format(
														 me.getCmd( GIS_CMD_ALT_COL_ADD_INTEGER ),
														 new object[] {
														   lastname,
														   fldname
														 }
													   )
													 ) ;

												pum.sde_type = 2;
												insertColumnRecord(ref pum, fldname, DRAROVEL_FieldType.Number) ;
											}
											else
											{
												pum.col_size   = "38";
												pum.dec_digits = new String( '8', 1 );
												me.oGisDb.sqlExec(
													  LorlaRel.RTL.__Global.Format(
														 me.getCmd( GIS_CMD_ALT_COL_ADD_FLOAT ),
														 new object[] {
														   lastname,
														   fldname,
														   pum.col_size,
														   pum.dec_digits
														 }
													   )
													 ) ;

												pum.sde_type = 4;
												insertColumnRecord(ref pum, fldname, DRAROVEL_FieldType.Float) ;
											};
											break;
										case DRAROVEL_FieldType.Float:
											pum.col_size   = "38";
											pum.dec_digits = new String( '8', 1 );
											me.oGisDb.sqlExec(
												  LorlaRel.RTL.__Global.Format(
													 me.getCmd( GIS_CMD_ALT_COL_ADD_FLOAT ),
													 new object[] {
													   lastname,
													   fldname,
													   pum.col_size,
													   pum.dec_digits
													 }
												   )
												 ) ;

											pum.sde_type = 4;
											insertColumnRecord(ref pum, fldname, pum.fld.FieldType) ;
											break;
										default:
											throw new EGIS_Exception(
												__Global._rsrc( __Global.GIS_RS_ERR_WRONGFIELD ), "", 0
											);
									}
									break;
								}
								catch ( Exception )
								{ // invalid name
									fldname = LorlaRel.RTL.__Global.Format(
													 "%s%.2x",
													 new object[] {
													   LorlaRel.RTL.__Global.Copy( fldname, 0, width - 2 ),
													   set_no
													 }
												   ) ;

									if ( set_no == 255 )
										throw;
								}
							}

							// normal declaration
							pum.fld.Saved     = true;
							pum.fld.ExportName = fldname;
							pum.fld.Name       = pum.fld.ExportName ;
							pum.fld.Width      = pum.fld.NewWidth;
							pum.fld.Decimal    = pum.fld.NewDecimal;
						}
						else
						{ // layer update
							if ( pum.fld.NewName != pum.fld.Name )
							{
								pum.fld.NewName    = pum.fld.Name ;
								pum.fld.ExportName = pum.fld.Name ;
							}

							if (
								 ( pum.fld.FieldType == DRAROVEL_FieldType.String )
								   &&
								 ( pum.fld.NewWidth != pum.fld.Width )
							   )
							{ // can be modified - make update
								try
								{
									me.oGisDb.sqlExec(
										  LorlaRel.RTL.__Global.Format(
											 me.getCmd( GIS_CMD_ALT_COL_MOD ),
											 new object[] {
											   lastname,
											   fldname,
											   pum.fld.NewWidth
											 }
										   )
										 ) ;

									pum.sde_type = 5;
									alterGeometryColumnWidth( ref pum, fldname ) ;
								}
								catch ( Exception )
								{
									pum.fld.NewWidth = pum.fld.Width ;
								}
							}
						}
					}
				}
			}
			finally
			{
				me.oGisDb.sqlTransactRestructCommit();
			}
		}

		/// <summary>
		/// Internal drop code.
		/// </summary>
		protected internal override void macroTableDrop(
		)
		{
			DRAROVEL_LayerSqlSdeAbstract me ;
			me = this ;

			if ( IsReadOnly ) return ;

			oGisDb.sqlTransactRestructStart();
			try
			{
				try
				{
					if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_COLUMNS     ),
												   new object[] { strCatalog, strSchema, strName }
										  )
									  ) ;
					else
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_COLUMNS     ),
												   new object[] {
													 LorlaRel.RTL.__Global.Format( getCmd( GIS_CMDP_DBI_CATALOG ), new object[] { strCatalog } ),
													 strSchema, strName
												   }
										  )
									  ) ;
				}
				catch( Exception )
				{
				}

				try
				{
					if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_KEYS        ),
												   new object[] { strCatalog, strSchema, strName }
										  )
									  ) ;
					else
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_KEYS        ),
												   new object[] {
													 LorlaRel.RTL.__Global.Format( getCmd( GIS_CMDP_DBI_CATALOG ), new object[] { strCatalog } ),
													 strSchema, strName
												   }
										  )
									  ) ;
				}
				catch( Exception )
				{
				}

				try
				{
					if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_CONSTRAINTS ),
												   new object[] { strCatalog, strSchema, strName }
										  )
									  ) ;
					else
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_CONSTRAINTS ),
												   new object[] {
													 LorlaRel.RTL.__Global.Format( getCmd( GIS_CMDP_DBI_CATALOG ), new object[] { strCatalog } ),
													 strSchema, strName
												   }
										  )
									  ) ;
				}
				catch( Exception )
				{
				}

				try
				{
					if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_ROWID       ),
												   new object[] { strCatalog, strSchema, strName }
										  )
									  ) ;
					else
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_ROWID       ),
												   new object[] {
													 LorlaRel.RTL.__Global.Format( getCmd( GIS_CMDP_DBI_CATALOG ), new object[] { strCatalog } ),
													 strSchema, strName
												   }
										  )
									  ) ;
				}
				catch( Exception )
				{
				}

				try
				{
					if ( layerId > 0 )
						oGisDb.sqlExec(
						  LorlaRel.RTL.__Global.Format(
							getCmd( GIS_CMD_DROP_TABLE ),
							new object[] { strSchema + ".i" + LorlaRel.RTL.__Global.IntToStr( layerId ) }
						  )
						);
				}
				catch( Exception )
				{
				}

				try
				{
					if ( layerId > 0 )
						oGisDb.sqlExec(
						  LorlaRel.RTL.__Global.Format(
							getCmd( GIS_CMD_DROP_TABLE ),
							new object[] { strSchema + ".SDE_GEOMETRY" + LorlaRel.RTL.__Global.IntToStr( layerId ) }
						  )
						);
				}
				catch( Exception )
				{
				}

				try
				{
					if ( LorlaRel.RTL.__Global.IsStringEmpty( nameTableFeatures ) == false )
						oGisDb.sqlExec(
						  LorlaRel.RTL.__Global.Format(
							getCmd( GIS_CMD_DROP_TABLE ), new object[] { TableFeatures }
						  )
						);
				}
				catch( Exception )
				{
				}

				try
				{
					if ( LorlaRel.RTL.__Global.IsStringEmpty( nameTableIndex ) == false )
						oGisDb.sqlExec(
							LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_TABLE ), new object[] { TableIndex } )
						  );
				}
				catch( Exception )
				{
				}

				if ( LorlaRel.RTL.__Global.IsStringEmpty( nameTableGeometry ) == false )
				{
					if ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeStGeometry" ) )
					{
						try
						{
							if ( layerId > 0 )
								oGisDb.sqlExec(
								  LorlaRel.RTL.__Global.Format(
									getCmd( GIS_CMD_DROP_INDEX ),
									new object[] { strSchema + ".A" + LorlaRel.RTL.__Global.IntToStr( layerId ) + "_IX1" }
								  )
								);
						}
						catch( Exception )
						{
						}

						try
						{
							oGisDb.sqlExec(
							  LorlaRel.RTL.__Global.Format(
								getCmd( GIS_CMD_DROP_ST_GEOMETRY_INDEX ),
								new object[] { strSchema, strName }
							  )
							);
						}
						catch( Exception )
						{
						}
					}

					try
					{
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format(
										  getCmd( GIS_CMD_ALT_TABCON_DROP ),
										  new object[] {
											TableGeometry,
											nameTableGeometry + "_PK"
										  }
										) );
					}
					catch( Exception )
					{
					}

					try
					{
						oGisDb.sqlExec(
						  LorlaRel.RTL.__Global.Format(
							getCmd( GIS_CMD_DROP_TABLE ), new object[] { TableGeometry }
						  )
						);
					}
					catch( Exception )
					{
					}
				}

				try
				{
					if ( oGisDb.IsOracle )
						try
						{
							oGisDb.sqlExec(
							  LorlaRel.RTL.__Global.Format(
								getCmd( GIS_CMD_DROP_SYNONYM ),
								new object[] { nameTableFeatures }
							  )
							);
						}
						catch( Exception )
						{
							oGisDb.sqlExec(
							  LorlaRel.RTL.__Global.Format(
								getCmd( GIS_CMD_DROP_SYNONYM_V10_2 ),
								new object[] { strSchema, nameTableFeatures }
							  )
							);
						}
				}
				catch( Exception )
				{
				}

				try
				{
					if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_TABLE   ),
												   new object[] { strCatalog, strSchema, strName }
										  )
									  ) ;
					else
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_TABLE   ),
												   new object[] {
													 LorlaRel.RTL.__Global.Format( getCmd( 198 ), new object[] { strCatalog } ),
													 strSchema, strName
												   }
										  )
									  ) ;
				}
				catch( Exception )
				{
				}

				try
				{
					if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_LAYER   ),
												   new object[] { strCatalog, strSchema, strName }
										  )
									  ) ;
					else
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_LAYER   ),
												   new object[] {
													 LorlaRel.RTL.__Global.Format( getCmd( 196 ), new object[] { strCatalog } ),
													 strSchema, strName
												   }
										  )
									  ) ;
				}
				catch( Exception )
				{
				}

				try
				{
					if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_LAYER_ID   ),
												   new object[] { strCatalog, strSchema, strName }
										  )
									  ) ;
					else
						oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_LAYER_ID   ),
												   new object[] {
													 LorlaRel.RTL.__Global.Format( getCmd( 196 ), new object[] { strCatalog } ),
													 strSchema, strName
												   }
										  )
									  ) ;
				}
				catch( Exception )
				{
				}

				try
				{
					if ( isNewVersion )
					{
						if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
							oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_TABLE_UPDATES ),
													   new object[] { "", strCatalog, strSchema, strName }
											  )
										  ) ;
						else
							oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( getCmd( GIS_CMD_DROP_SDE_TABLE_UPDATES ),
													   new object[] {
														 "", LorlaRel.RTL.__Global.Format( getCmd( 196 ), new object[] { strCatalog } ),
														 strSchema, strName
													   }
											  )
										  ) ;
					}
				}
				catch( Exception )
				{
				}

			}
			finally
			{
				oGisDb.sqlTransactRestructCommit();
			}
		}

		/// <summary>
		/// Internal table append code.
		/// </summary>
		/// <param name="_id">
		///   id of table (0..myConsts.GIS_DB_MAXOPENED-1)
		/// </param>
		/// <param name="_table">
		///   table to open
		/// </param>
		protected internal void macroTableAppend(
			int    _id,
			string _table
		)
		{
			DRAROVEL_LayerSqlSdeAbstract me ;
			int    cnt      ;
			string dbname   ;
			int    dbsize   ;
			DRAROVEL_DataType dbtype ;
			DRAROVEL_SubDataType dbsubtype ;
			string uidCol;

			me = this ;

			if ( oGisDb.sqlTablePrepared( _id ) ) return ;

			if ( oGisDb.IsJDBC )
				oGisDb.FullSafeParam = false;

			oGisDb.sqlTableAppend(
				_id,
				me.prepareAppendCmd( _table )
			) ;

			if ( oGisDb.IsJDBC )
				oGisDb.FullSafeParam = true;

			if ( _table == TableFeatures )
				uidCol = nameColumnFeaUid;
			else if ( _table == TableGeometry )
				uidCol = nameColumnGeoUid;
			else if ( _table == TableIndex )
				uidCol = me.getCmd( GIS_CMD_GEO_UID );
			else
				uidCol = null;

			oGisDb.sqlTableCreateParam(
				_id, safeParam( uidCol ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8 );

			for ( cnt = 0 ; cnt <= me.Fields.Count - 1 ; cnt++ )
			{
				if ( ( FieldInfo ( cnt ).Flags & DRAROVEL_FieldInfoFlags.Saved ) == 0 )
					continue ;

				dbname = safeParam( FieldInfo( cnt ).ExportName ) ;
				dbsize = FieldInfo( cnt ).Width ;
				switch ( FieldInfo( cnt ).FieldType )
				{
					case DRAROVEL_FieldType.String: dbtype = DRAROVEL_DataType.String          ; break;
					case DRAROVEL_FieldType.Number:
						if ( FieldInfo( cnt ).NewDecimal == 0 )
						{
							if ( FieldInfo( cnt ).Width <= 9 )
								dbtype = DRAROVEL_DataType.Integer;
							else
								dbtype = DRAROVEL_DataType.LargeInt;
						}
						else
						{
							dbtype = DRAROVEL_DataType.Float;
						}
						break;
					case DRAROVEL_FieldType.Float  : dbtype = DRAROVEL_DataType.Float;
						break;
					case DRAROVEL_FieldType.Boolean: dbtype = DRAROVEL_DataType.Boolean       ; break;
					case DRAROVEL_FieldType.Date   : dbtype = DRAROVEL_DataType.DateTime      ; break;
					default                    : dbtype = DRAROVEL_DataType.String        ; break;
				}
				oGisDb.sqlTableCreateParam(
					_id, dbname, dbtype, DRAROVEL_SubDataType.Unknown, dbsize
				) ;
			}

			if(
				 ( _table == TableGeometry )
				   ||
				 ( ( _table == TableFeatures )
				   &&
				   (
					 ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeometry"    ) )
					   ||
					 ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeography"   ) )
					   ||
					 ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeSdoGeometry" ) )
				   )
				 )
			  )
			{
				dbsize = 0 ;
				if (
						(     ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeometry"    ) )
						  ||
						  ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeography"   ) )
						  ||
						  ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeSdoGeometry" ) )
						)
				   )
				{
					dbtype = DRAROVEL_DataType.Blob;
					dbsize = -1; // create blob field

				} else if ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeStGeometry" ) ) {
					dbtype =  DRAROVEL_DataType.String  ;
					dbsize = 4000 ;
				} else {
					dbtype = DRAROVEL_DataType.Blob;
				}

				dbsubtype = DRAROVEL_SubDataType.Native;

				oGisDb.sqlTableCreateParam(
					_id, safeParam( nameColumnGeometry ), dbtype, dbsubtype, dbsize
				) ;
			}
		}

		/// <summary>
		/// Internal table update code.
		/// Update will replace lastValue for all fields modifed in shp.
		/// </summary>
		/// <param name="_id">
		///   id of the table (0..myConsts.GIS_BD_MAXOPENED-1)
		/// </param>
		/// <param name="_shp">
		///   shape to be added
		/// </param>
		/// <param name="_skipFields">
		///   True - skip the fields
		/// </param>
		/// <param name="_skipGeom">
		///   True - skip the geometry
		/// </param>
		/// <param name="_table">
		///   table to open
		/// </param>
		/// <param name="_uidCol">
		///   table column name for UID
		/// </param>
		protected internal void macroTableUpdate(
			int       _id,
			DRAROVEL_Shape   _shp,
			bool      _skipFields,
			bool      _skipGeom,
			string    _table,
			string    _uidCol
		)
		{
			int cnt;
			DRAROVEL_LayerSqlSdeAbstract me ;
			string dbname   ;
			int    dbsize   ;
			DRAROVEL_DataType dbtype ;
			DRAROVEL_SubDataType dbsubtype ;

			string uidCol;

			me = this ;

			oGisDb.sqlTableOpenWrite(
				_id,
				me.prepareUpdateCmd( _shp, _skipFields, _skipGeom, _table, _uidCol )
			) ;

			if ( _table == TableGeometry )
				uidCol = nameColumnGeoUid;
			else if ( _table == TableFeatures )
				uidCol = nameColumnFeaUid;
			else if ( _table == TableIndex )
				uidCol = me.getCmd( GIS_CMD_GEO_UID );
			else
				uidCol = null;

			oGisDb.sqlTableCreateParam(
				_id, safeParam( uidCol ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8 );

			if ( !_skipFields )
			{
				for ( cnt = 0 ; cnt <= Fields.Count - 1 ; cnt++ )
				{
					if ( ( FieldInfo ( cnt ).Flags & DRAROVEL_FieldInfoFlags.Saved ) == 0 )
						continue ;

					if ( _shp.IsFieldModifiedEx( cnt ) == false )
						continue;

					dbname = safeParam( FieldInfo( cnt ).ExportName ) ;
					dbsize = FieldInfo( cnt ).Width ;
					switch ( FieldInfo( cnt ).FieldType )
					{
						case DRAROVEL_FieldType.String: dbtype = DRAROVEL_DataType.String          ; break;
						case DRAROVEL_FieldType.Number:
							if ( FieldInfo( cnt ).NewDecimal == 0 )
							{
								if ( FieldInfo( cnt ).Width <= 9 )
									dbtype = DRAROVEL_DataType.Integer;
								else
									dbtype = DRAROVEL_DataType.LargeInt;
							}
							else
							{
								dbtype = DRAROVEL_DataType.Float;
							}
							break;
						case DRAROVEL_FieldType.Float  : dbtype = DRAROVEL_DataType.Float; break;
						case DRAROVEL_FieldType.Boolean: dbtype = DRAROVEL_DataType.Boolean       ; break;
						case DRAROVEL_FieldType.Date   : dbtype = DRAROVEL_DataType.DateTime      ; break;
						default                    : dbtype = DRAROVEL_DataType.String        ; break;
					}
					oGisDb.sqlTableCreateParam(
						_id, dbname, dbtype, DRAROVEL_SubDataType.Unknown, dbsize
					) ;
				}
			}

			if ( !_skipGeom )
			{
				if(
					 ( _table == TableGeometry )
					   ||
					 ( ( _table == TableFeatures )
					   &&
					   (
						 ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeometry"    ) )
						   ||
						 ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeography"   ) )
						   ||
						 ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeSdoGeometry" ) )
					   )
					 )
				  )
				{
					if (
							(     ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeometry"    ) )
							  ||
							  ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeography"   ) )
							  ||
							  ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeSdoGeometry" ) )
							)
					   )
					{
						dbtype = DRAROVEL_DataType.Blob;
						dbsize = -1; // create blob field

					} else {
						dbtype = DRAROVEL_DataType.Blob;
					}

					dbsubtype = DRAROVEL_SubDataType.Native;

					oGisDb.sqlTableCreateParam(
						_id, safeParam( nameColumnGeometry ), dbtype, dbsubtype, 0
					) ;
				}
			}
		}

		/// <summary>
		/// Internal code for setting a field value of the current table row.
		/// </summary>
		/// <param name="_id">
		///   id of the table (0..myConst.GIS_DB_MAXOPENED-1)
		/// </param>
		/// <param name="_name">
		///   field name
		/// </param>
		/// <param name="_val">
		///   field value
		/// </param>
		protected internal virtual void macroTableSetField(
			int    _id,
			string _name,
			object _val
		)
		{
			DRAROVEL_LayerSqlSdeAbstract me ;
			me = this ;
			if ( IsReadOnly ) return ;

			int fld = FindField( _name );
			try {
				if ( ( fld >= 0 ) && ( FieldInfo( fld ).FileFormat ==false ) )
					oGisDb.sqlTableSetField( _id, FieldInfo( fld ).ExportName, _val, FieldInfo( fld ).NewWidth );
				else
					oGisDb.sqlTableSetField( _id, _name, _val, 1 );
			}
			catch( Exception )
			{
				throw;
			}
		}

		/// <summary>
		/// Internal code for deleting shape.
		/// </summary>
		/// <param name="_uid">
		///   shape uid
		/// </param>
		protected internal virtual void macroShapeDelete(
			long _uid
		)
		{
			DRAROVEL_LayerSqlSdeAbstract me ;
			me = this;
			if ( IsReadOnly ) return ;

			try
			{
				oGisDb.sqlExec(
						LorlaRel.RTL.__Global.Format(
							me.getCmd( GIS_CMD_DELETE ),
							new object[] {
							  me.TableIndex,
							  me.getCmd( GIS_CMD_GEO_UID ), _uid
							}
						)
				);
			}
			catch(Exception)
			{
			}

			try
			{
				oGisDb.sqlExec(
					LorlaRel.RTL.__Global.Format(
						me.getCmd( GIS_CMD_DELETE ),
						new object[] {
						  me.TableGeometry,
						  nameColumnGeoUid, _uid
						}
					)
				);
			}
			catch(Exception)
			{
			}

			try
			{
				oGisDb.sqlExec(
					LorlaRel.RTL.__Global.Format(
						me.getCmd( GIS_CMD_DELETE ),
						new object[] {
						  me.TableFeatures,
						  nameColumnFeaUid, _uid
						}
					)
				);
			}
			catch(Exception)
			{
			}
		}

	}
}
