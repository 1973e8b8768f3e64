/*
 * Builds SQL text for an SDE-style layer: insert, update and select commands, uid filters, the
 * column list used by selects, an entity flag word, and the layer's internal coordinate system of
 * false origins, scales and index grid sizes. Command text comes from getCmd templates filled
 * through Format. Several builders first open a query on the target table so that
 * sqlQueryStructure, through macroAddField, rebuilds Fields and PrepareExportFieldNames assigns
 * export names; after that only fields flagged Saved are written. State shared across calls
 * includes Fields, the cached columnsNames, storageName, isNewVersion, and the coordinate fields
 * that prepareInternalCS sets and indexRecordsCount reads.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;


namespace LorlaRel.RENNORIX
{
	/*DRAROVEL_LayerSqlSdeAbstract*/
	public abstract partial class DRAROVEL_LayerSqlSdeAbstract 
		: DRAROVEL_LayerVectorSqlAbstract
	{

		#region methods

			/// <summary>
			/// Returns a parameterised INSERT for _table, formatted from getCmd(136) with four
			/// values: table, column list cl, value list vl and a trailing clause st. Fixed tables
			/// get fixed lists; the geometry table may get an empty_blob() value plus a returning
			/// clause; any other table is treated as a feature table built from the current Fields.
			/// Unlike prepareAppendCmd it does not reload Fields, so Fields must already hold the
			/// layer's structure.
			/// </summary>
			protected internal string prepareAppendCommand( string _table )
			{
				int i = 0 ;
				String cl = null ;
				String vl = null ;
				String st = null ;

		  		// Tables are matched by string equality against names from getCmd, so a name that
		  		// differs only in case falls through to the feature branch.
		  		if (_table == getCmd(159/*DRAROVEL_LayerSqlSdeAbstract.CMD_TABLE_F0*/))
		  		{

					// isNewVersion picks between two template pairs for the same table; this flag
					// also feeds prepareEflags and the Z/M handling in prepareInternalCS.
					if (isNewVersion)
					{
			  			cl = getCmd(128/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_COLUMNLIST_F0_UID*/);
				  		vl = getCmd(129/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_VALUELIST_F0_UID*/);
					}
					else
					{
			  			cl = getCmd(130/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_COLUMNLIST_F0_UID_OLD*/);
				  		vl = getCmd(131/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_VALUELIST_F0_UID_OLD*/);
					}

					st = ""; 
				} 

		  		else if (_table == getCmd(156/*DRAROVEL_LayerSqlSdeAbstract.CMD_TABLE_E4*/))
		  		{
					cl = getCmd(132/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_COLUMNLIST_E4*/);
					vl = getCmd(133/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_VALUELIST_E4*/);
					st = "" ; 
				}

  			    else if (_table == TableGeometry ) 
  			    {
					cl = getCmd(123/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_COLUMNLIST_G*/);
					vl = getCmd(124/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_VALUELIST_G*/);

                    // On Oracle with SdeLob or SdeOgcWkb storage the geometry is not bound in the
                    // value list: Oracle's empty_blob() is inserted and st holds the getCmd(137)
                    // clause naming the geometry column and its parameter. Every other case binds
                    // the geometry as a ":"-prefixed parameter and leaves st empty.
                    if ((oGisDb.IsOracle) && 
                        ((storageName == UpperCase("SdeLob")) ||
                        (storageName == UpperCase("SdeOgcWkb"))))
                    {
						vl += ",empty_blob()";
                        st = Format(getCmd(137/*DRAROVEL_LayerSqlSdeAbstract.CMD_RETURNING_GEOM*/),
                        new String[]{nameColumnGeometry, safeParam(nameColumnGeometry)});
                    }
                    else
                    {
						vl += ",:" + getCmd(220/*DRAROVEL_LayerSqlSdeAbstract.G_SHAPE*/) ;
                        st = "";
                    }
  			    }

  			    else if (_table == TableIndex )
  			    {
					cl = getCmd(126/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_COLUMNLIST_X*/);
					vl = getCmd(127/*DRAROVEL_LayerSqlSdeAbstract.CMD_INTO_VALUELIST_X*/);
					st = "" ; 
  			    }

  			    else 
  			    {
				    // The feature uid column defaults to one of two fixed names picked by
				    // isNewVersion when nameColumnFeaUid is empty; the shape column always follows
				    // it.
				    if (IsStringEmpty(nameColumnFeaUid)) 
				    {
				   	    if (isNewVersion) 
				   	    {
			  			    cl = getCmd(211/*DRAROVEL_LayerSqlSdeAbstract.F_FEATURE_ID*/) + "," + getCmd(213/*DRAROVEL_LayerSqlSdeAbstract.F_SHAPE*/); 
				  			vl = ":" + getCmd(211/*DRAROVEL_LayerSqlSdeAbstract.F_FEATURE_ID*/) + ",:" + getCmd(213/*DRAROVEL_LayerSqlSdeAbstract.F_SHAPE*/); 
				   	    } 
				   	    else 
				   	    {
			  			    cl = getCmd(217/*DRAROVEL_LayerSqlSdeAbstract.F_SHAPE_ID*/) + "," + getCmd(213/*DRAROVEL_LayerSqlSdeAbstract.F_SHAPE*/); 
				  			vl = ":" + getCmd(217/*DRAROVEL_LayerSqlSdeAbstract.F_SHAPE_ID*/) + ",:" + getCmd(213/*DRAROVEL_LayerSqlSdeAbstract.F_SHAPE*/); 
				   	    }
				    } 
				    else 
				    { 
			  			cl = nameColumnFeaUid + "," + getCmd(213/*DRAROVEL_LayerSqlSdeAbstract.F_SHAPE*/);
				  		vl = ":" + nameColumnFeaUid + ",:" + getCmd(213/*DRAROVEL_LayerSqlSdeAbstract.F_SHAPE*/);
				    }

                    // Appends one column and one ":Name" parameter for each field flagged Saved,
                    // using ExportName for both, so bound parameter names must match the export
                    // names. Example: Saved fields A and B with uid column UID give cl
                    // "UID,<shape>,A,B" and vl ":UID,:<shape>,:A,:B".
                    for (i = 0; i <= Fields.Count - 1; i++) 
                    { 
					    if ((DRAROVEL_FieldInfoFlags.Saved & FieldInfo(i).Flags) == 0) 
						    continue;

					    if (!IsStringEmpty(cl)) cl += ","; 
					    cl += FieldInfo(i).ExportName ; 
					    if (!IsStringEmpty(vl)) vl += ","; 
					    vl += ":" + FieldInfo(i).ExportName ; 
                    }

					st = "" ; 
                }

				// st is empty except on the Oracle blob path, so the template receives a blank
				// fourth value in every other case.
				String sInsertCmd = Format( getCmd( 136/*DRAROVEL_LayerSqlSdeAbstract.CMD_INSERT_WITH_PARAM*/ ), 
					new String[]{ _table, cl, vl, st} );

				return sInsertCmd;
			}

            /// <summary>
            /// Returns an INSERT with literal values taken from _params, whose entries are read as
            /// name=value pairs. Example: entries "A=1" and "B='x'" give cl "A,B" and vl "1,'x'",
            /// formatted through getCmd(135) with the table name. Values are copied as written, so
            /// any quoting must already be present in _params; an empty list yields empty column
            /// and value lists.
            /// </summary>
            protected internal string prepareAppendCommandEx( String _table, TStrings _params )
            {
                int i ;
                String cl = "" ;
                String vl = "" ;

                for( i = 0; i <= _params.Count - 1; i++ )
                {
                    if( !IsStringEmpty(cl) ) cl += ",";
                    cl += _params.get_Names( i );
                    if( !IsStringEmpty(vl) )vl += ",";
                    vl += _params.get_Values(_params.get_Names(i));
                }

                String sInsert = Format(getCmd( 135/*DRAROVEL_LayerSqlSdeAbstract.CMD_INSERT*/ ),
                    new String[]{ _table, cl, vl } );
                return sInsert;
            }

			/// <summary>
			/// Reloads the table structure into Fields, then builds a parameterised INSERT whose
			/// names pass through safeName and safeParam. The uid column comes first, Saved fields
			/// follow, and the geometry column is appended last for the geometry table, or for the
			/// feature table under SdeGeometry, SdeGeography or SdeSdoGeometry storage.
			/// </summary>
			protected internal string prepareAppendCmd( string _table )
			{
				int i;

				String st;
				String uid;

				int F0_param;

				StringBuilder sb_column = new StringBuilder();
		        StringBuilder sb_value = new StringBuilder();

				try 
				{
					// Fields must be empty before sqlQueryStructure refills it through
					// macroAddField, otherwise columns would be added twice.
					Fields.Clear();

					// The query with the always-true condition "1=1" is opened only so that its
					// structure can be read; it is closed right after the export names are
					// prepared and again in the finally block.
					oGisDb.sqlQueryOpen(Format(getCmd( 51/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECT_WHERE*/), 
						new object[]{'*', _table, "1=1"}), 0);

					// The uid column depends on the table. A table other than the three known ones
					// leaves uid null, and that null is passed on to sqlQueryStructure and
					// safeName.
					uid = null;

					if ( _table == TableFeatures )
					{
						uid = nameColumnFeaUid;
					}
					else if ( _table == TableGeometry )
					{
						uid = nameColumnGeoUid;
					}
					else if ( _table == TableIndex )
					{
						uid = getCmd(218/*DRAROVEL_LayerSqlSdeAbstract.X_SHAPE_ID*/);
					}

					oGisDb.sqlQueryStructure(_table, uid, new DRAROVEL_LayerAddFieldEvent( macroAddField ));
					 
		 			try 
		 			{
		   			 	// getCmd(155) must parse as an integer; if it throws, 16 is used, and that
		   			 	// value is the one PrepareExportFieldNames receives.
		   			 	F0_param = StrToInt(getCmd(155/*DRAROVEL_LayerSqlSdeAbstract.CMD_F0PARAM*/));
					}
		 			catch( Exception )
		 			{
						F0_param = 16;
					}
					
					PrepareExportFieldNames(F0_param);

					oGisDb.sqlQueryClose(0);

					//*columns*
					sb_column.Append(safeName(uid));

					//*values*
					sb_value.Append(safeParam(uid));
				
					for( i=0; i<= Fields.Count - 1 ; i++ )
					{ 
						if ((FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 ) 
							continue;

						sb_column.Append(',');
						sb_column.Append(safeName(FieldInfo(i).ExportName));

						sb_value.Append(',');
						sb_value.Append(safeParam(FieldInfo(i).ExportName));

					} 

					st = "";  

					// Three ways of writing geometry: with the OCI provider and a storage other
					// than SdeStGeometry or SdeSdoGeometry, the value is Oracle's empty_blob() and
					// st receives the getCmd(137) clause; with the OCI provider and SdeStGeometry,
					// the parameter is wrapped by the getCmd(242) template together with authSrId;
					// in any other case the parameter is bound directly.
					if ((_table == TableGeometry) || 
					    (_table == TableFeatures &&
					    (storageName == UpperCase("SdeGeometry") ||
					    storageName == UpperCase("SdeGeography") ||
					    storageName == UpperCase("SdeSdoGeometry"))))
					{
						if (enabledOciProvider() && 
							!(storageName == UpperCase("SdeStGeometry") ||
							storageName == UpperCase("SdeSdoGeometry")))
						{
							//*columns*
							sb_column.Append(',');
							sb_column.Append(safeName(nameColumnGeometry));

							//*values*
							sb_value.Append(',');
							sb_value.Append("empty_blob()");

							st = Format(getCmd(137/*DRAROVEL_LayerSqlSdeAbstract.CMD_RETURNING_GEOM*/),
								new String[]{ nameColumnGeometry, safeParam(nameColumnGeometry) });
						}
						else if (enabledOciProvider() && 
							     storageName == UpperCase("SdeStGeometry"))
						{
							//*columns*
							sb_column.Append(',');
							sb_column.Append(safeName(nameColumnGeometry));

							//*values*
							sb_value.Append(',');
							sb_value.Append(Format(getCmd(242/*DRAROVEL_LayerSqlSdeAbstract.ST_ST_GEOMFROMWKB_2*/),
								new object[]{ safeParam(nameColumnGeometry), authSrId }));
						}
						else
						{
							//*columns*
							sb_column.Append(',');
							sb_column.Append(safeName(nameColumnGeometry));

							//*values*
							sb_value.Append(',');
							sb_value.Append(safeParam(nameColumnGeometry));
						}
					}

					//*insert command*
					return Format(getCmd( 136/*DRAROVEL_LayerSqlSdeAbstract.CMD_INSERT_WITH_PARAM*/ ), 
						new String[]{ _table, sb_column.ToString(), sb_value.ToString(), st } );
					
				}
				finally
				{
					// The finally block closes the structure query even when building fails, so no
					// query stays open on the connection.
					sb_column = null;
					sb_value = null;
					
					oGisDb.sqlQueryClose(0);
				}
			}

			/// <summary>
			/// Builds an UPDATE from getCmd(107). For the layer's own table (strName) the SET list
			/// is the fixed getCmd(104); for any other table it is "Name=:Name" for each Saved
			/// field. _column goes into the template twice and the last value, uid, is empty in
			/// both branches.
			/// </summary>
			protected internal string prepareUpdateCommand( String _table, String _column )
			{
				int i ;
				String cl = "" ;
				String uid;

				if ( _table == strName )
				{
					cl = getCmd( 104/*DRAROVEL_LayerSqlSdeAbstract.CMD_UPDATE_VALUES_P*/ );
					uid = "" ;
				}
				else
				{
					for(i = 0; i <= Fields.Count - 1; i++ )
					{
						if ((FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 ) 
							continue;

						if (!IsStringEmpty(cl)) cl += ","; 
						cl = cl + FieldInfo(i).ExportName + "=:" + FieldInfo(i).ExportName ; 
					}

					uid = "" ; 
				}

				String sUpdate = Format(getCmd( 107/*DRAROVEL_LayerSqlSdeAbstract.CMD_UPDATE_WHERE*/ ), 
					new String[]{ _table, cl, _column, _column, uid });

				return sUpdate;
			}

			/// <summary>
			/// Returns the SELECT used to read _table, optionally filtered. Reading the feature
			/// table under St or Sdo geometry storage uses the explicit list in columnsNames and
			/// orders by getCmdGEOUID(1); every other case uses a whole-row template. columnsNames
			/// is expected to be filled beforehand by prepareColumnsNames or prepareColumnsNamesEx.
			/// </summary>
			protected internal string prepareSelectCommand( String _table, string _filter )
			{
				string sCmd; 

				if ((_table == TableFeatures) && 
				    ( storTypeIsStGeometry() || storTypeIsSdoGeometry() ))
				{
				    // An empty _filter selects the unfiltered template, so passing "" rather than
				    // a condition reads the whole table.
				    if (!IsStringEmpty(_filter))
				    {
						sCmd = Format(getCmd( 71/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECTLIST_WHERE_ORDER*/ ), 
				    		new String[]{ columnsNames, _table, _filter, "ORDER BY " + getCmdGEOUID(1) });
                    }
				    else 
				    {
					    sCmd = Format(getCmd( 68/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECTLIST*/ ), 
							new String[]{ columnsNames, _table });
				    }
                }
				else  
				{
                    if (!IsStringEmpty(_filter))
                    {
						sCmd = Format(getCmd( 52/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECT_WHERE_P*/ ), 
							new String[]{ _table,_filter });
                    }
					else
					{
						sCmd = Format(getCmd( 50/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECT_P*/ ), 
							new String[]{ _table });
					}
				} 

				return sCmd ;
			}

			/// <summary>
			/// Returns a SELECT for one record identified by _uid. _part 0 reads it whole; a
			/// positive _part reads one chunk of getBufferSize() units starting at the 1-based
			/// offset bufferSize*(_part-1)+1. Example: buffer size 4000 and _part 3 give a start
			/// offset of 8001. The template pair is chosen by whether the storage is St or Sdo
			/// geometry.
			/// </summary>
			protected internal string prepareSelectCommandEx( String _table, long _uid, int _part )
			{
				string sCmd;
				if ( storTypeIsStGeometry() || storTypeIsSdoGeometry() ) 
				{
					if ( _part ==0 )
					{
						sCmd = Format(getCmd( 81/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECTLIST_4*/ ), 
							new object[]{ _table, _uid } );
					}
					else
					{
						sCmd = Format(getCmd( 82/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECTLIST_5*/ ), 
							new object[]{ getBufferSize(),
										  getBufferSize() * (_part - 1) + 1, _table, _uid } );
					}
				}
				else
				{
					if ( _part == 0 )
					{
						sCmd = Format(getCmd( 83/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECTLIST_6*/ ), 
							new object[]{ _table, _uid } );
					}
					else
					{
						sCmd = Format(getCmd( 84/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECTLIST_7*/ ), 
							new object[]{ getBufferSize(),
											getBufferSize() * (_part - 1) + 1, _table, _uid } );
					}
				}

				return sCmd;
			}

			/// <summary>
			/// Returns an equality condition on the uid column of _table, formatted from
			/// getCmd(150) with the column name and _uid. Geometry and feature tables use the
			/// configured uid column or a fixed fallback name when that column is empty; the E4, F0
			/// and F4 tables use fixed names. An unknown table yields an empty string, which
			/// prepareSelectCommand treats as no filter.
			/// </summary>
			protected internal string prepareFilterUid( string _table, long _uid )
			{
				string sCmd;
				if ( _table == TableGeometry )
				{
					if (IsStringEmpty(nameColumnGeoUid))
					{
						sCmd = Format(getCmd( 150/*DRAROVEL_LayerSqlSdeAbstract.CMD_WHERE_EQUAL_LONG*/ ), 
							new object[]{ getCmd(219),_uid } );
					}
					else
					{
						sCmd = Format(getCmd( 150/*DRAROVEL_LayerSqlSdeAbstract.CMD_WHERE_EQUAL_LONG*/ ), 
							new object[]{ nameColumnGeoUid,_uid } );
					}
				}
				else if ( _table == TableFeatures )
				{
					if (IsStringEmpty(nameColumnFeaUid))
					{
						sCmd = Format(getCmd( 150/*DRAROVEL_LayerSqlSdeAbstract.CMD_WHERE_EQUAL_LONG*/ ), 
							new object[]{ getCmd(211/*DRAROVEL_LayerSqlSdeAbstract.F_FEATURE_ID*/),_uid } );
					}
					else
					{
						sCmd = Format(getCmd( 150/*DRAROVEL_LayerSqlSdeAbstract.CMD_WHERE_EQUAL_LONG*/ ), 
							new object[]{ nameColumnFeaUid,_uid } );
					}
				}
				else if ( _table == getCmd(156/*DRAROVEL_LayerSqlSdeAbstract.CMD_TABLE_E4*/))
				{
					sCmd = Format(getCmd( 150/*DRAROVEL_LayerSqlSdeAbstract.CMD_WHERE_EQUAL_LONG*/ ), 
						new object[]{ getCmd(172/*DRAROVEL_LayerSqlSdeAbstract.E4_FEATURE_ID*/),_uid } );
				}
				else if ( _table == getCmd(159/*DRAROVEL_LayerSqlSdeAbstract.CMD_TABLE_F0*/))
				{
					sCmd = Format(getCmd( 150/*DRAROVEL_LayerSqlSdeAbstract.CMD_WHERE_EQUAL_LONG*/ ), 
				    	new object[]{ getCmd(210/*DRAROVEL_LayerSqlSdeAbstract.F0_UID*/),_uid } );
				}
				else if ( _table == getCmd(158/*DRAROVEL_LayerSqlSdeAbstract.CMD_TABLE_F4*/))
				{
					sCmd = Format(getCmd( 150/*DRAROVEL_LayerSqlSdeAbstract.CMD_WHERE_EQUAL_LONG*/ ), 
				    	new object[]{ getCmd(216/*DRAROVEL_LayerSqlSdeAbstract.F4_UID*/),_uid } );
				}
				else
				{
					sCmd = "" ; 
				}

				return sCmd;
			}

			/// <summary>
			/// Reloads the structure of _table, then builds an UPDATE from getCmd(106) that sets
			/// the uid column, every Saved field the shape reports as modified, and the geometry
			/// unless _skipGeom is true. The WHERE value is _shp.Uid matched on _uidCol. The local
			/// sc first names the uid column and is then reused for the trailing returning clause.
			/// </summary>
			protected internal string prepareUpdateCmd( DRAROVEL_Shape _shp, bool _skipFields, bool _skipGeom, string _table, string _uidCol )
			{
				int i ;
				string sCmd ;
				string sc = null ;
				StringBuilder sb_upd = new StringBuilder();

				try 
				{
					Fields.Clear();
					oGisDb.sqlQueryOpen(Format(getCmd( 51/*DRAROVEL_LayerSqlSdeAbstract.CMD_SELECT_WHERE*/ ), 
						new object[]{ '*',_table,"1=1" }), 0);

					if ( _table == TableGeometry)
					{
						sc = nameColumnGeoUid;
					}
					else if ( _table == TableFeatures )
					{
						sc = nameColumnFeaUid;
					}
					else if ( _table == TableIndex )
					{
						sc = getCmd(218/*DRAROVEL_LayerSqlSdeAbstract.X_SHAPE_ID*/);
					}

					oGisDb.sqlQueryStructure(_table, sc, new DRAROVEL_LayerAddFieldEvent( macroAddField ));

					int F0_param;
		  			try 
		  			{
		   			 	F0_param = StrToInt(getCmd(155/*DRAROVEL_LayerSqlSdeAbstract.CMD_F0PARAM*/));
					}
		  			catch( Exception )
		  			{
		  				F0_param = 16;
					}
			
					PrepareExportFieldNames(F0_param);

					// With _skipFields the SET list starts empty, which is why the geometry steps
					// below add a comma only when sb_upd already has text.
					if (!_skipFields) 
					{ 
						sb_upd.Append(safeName(sc));
						sb_upd.Append('=');
						sb_upd.Append(safeParam(sc));

						for (i = 0; i <= Fields.Count - 1; i++)
						{ 
							if ((FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 ) 
								continue;

							// Fields not modified on the shape are left out, so an update touches
							// only changed attributes. IsFieldModifiedEx is asked with the same
							// index i as FieldInfo, so indexes in Fields must match the shape's
							// field indexes.
							if (!_shp.IsFieldModifiedEx(i)) continue;

							sb_upd.Append(',');
							sb_upd.Append(safeName(FieldInfo(i).ExportName));
							sb_upd.Append('=');
							sb_upd.Append(safeParam(FieldInfo(i).ExportName));
						}
					}

					// Ordinary tables bind the geometry directly here. The geometry table, and the
					// feature table under SdeGeometry, SdeGeography or SdeSdoGeometry, are handled
					// in the next block instead, so the geometry column appears at most once.
					if (!_skipGeom &&
						!((_table == TableGeometry) || 
						(_table == TableFeatures && 
						(storageName == UpperCase("SdeGeometry") ||
						storageName == UpperCase("SdeGeography") ||
						storageName == UpperCase("SdeSdoGeometry")))))
					{
					    if (sb_upd.Length > 0)
							sb_upd.Append(',');

						sb_upd.Append(safeName(nameColumnGeometry));
						sb_upd.Append('=');
						sb_upd.Append(safeParam(nameColumnGeometry));
					}

					// From here sc holds the trailing clause; it stays empty unless the
					// empty_blob() path is taken.
					sc = "" ; 

					if (!_skipGeom)
					{
						if ((_table == TableGeometry) || 
							(_table == TableFeatures && 
							(storageName == UpperCase("SdeGeometry") ||
							storageName == UpperCase("SdeGeography") ||
							storageName == UpperCase("SdeSdoGeometry"))))
						{
							if (sb_upd.Length > 0)
								sb_upd.Append(',');

							// With the OCI provider and any storage but SdeSdoGeometry, the
							// geometry is set to Oracle's empty_blob() and the getCmd(137) clause
							// is added; otherwise the parameter is bound directly.
							if (enabledOciProvider() && 
							  (storageName != UpperCase("SdeSdoGeometry")))
							{
								sb_upd.Append(safeName(nameColumnGeometry));
								sb_upd.Append('=');
								sb_upd.Append("empty_blob()");

								sc = Format(getCmd(137/*DRAROVEL_LayerSqlSdeAbstract.CMD_RETURNING_GEOM*/),
									new String[]{ nameColumnGeometry, safeParam(nameColumnGeometry)});
							}
							else
							{
								sb_upd.Append(safeName(nameColumnGeometry));
								sb_upd.Append('=');
								sb_upd.Append(safeParam(nameColumnGeometry));
							}
						}
					}

					sCmd = Format(getCmd( 106/*DRAROVEL_LayerSqlSdeAbstract.CMD_UPDATE_WHERE_P*/ ), 
						new object[]{ _table, sb_upd.ToString(), _uidCol, _shp.Uid, sc });

				}
				finally
				{
					sb_upd = null;
					oGisDb.sqlQueryClose(0);
				}

				return sCmd ;
			}

			/// <summary>
			/// Builds an UPDATE with literal values from the name=value pairs in _params, skipping
			/// any entry whose field has FileFormat set. The WHERE column is getCmdGEOUID(0) and
			/// its value is looked up in _params, so _params must contain that entry; the entry
			/// also appears in the SET list unless its field is skipped.
			/// </summary>
			protected internal string prepareUpdateCommandEx( String _table, TStrings _params)
			{
				int i ;
				string sCmd ;
				DRAROVEL_FieldInfo FInfo;
				String cl = "" ;

				for( i = 0; i <= _params.Count - 1; i++ )
				{

					// Names that do not resolve to a field give a null FInfo and are kept, so
					// extra entries in _params still reach the SET list.
					FInfo = FieldInfo( FindField( _params.get_Names( i ) ) );
				    if ((FInfo!=null) && (FInfo.FileFormat)) 
				        continue;

					if (!IsStringEmpty(cl)) cl += ",";
					cl = cl + _params.get_Names(i) + "=" + _params.get_Values(_params.get_Names(i)) ;
				}

				sCmd = Format(getCmd(107/*DRAROVEL_LayerSqlSdeAbstract.CMD_UPDATE_WHERE*/ ), 
					new String[]{ _table, cl,getCmdGEOUID(0), _params.get_Values(getCmdGEOUID(0)) });
				return sCmd ;
			}

			/// <summary>
			/// Resets _params to the fixed lines of getCmd(134), then appends an empty
			/// "ExportName=" entry for each Saved field. Callers fill in the values afterwards, for
			/// example before prepareAppendCommandEx or prepareUpdateCommandEx.
			/// </summary>
			protected internal void prepareParamsCommand(string _table, TStrings _params)
			{
				int i;

				_params.Clear();

  		 		_params.Text = getCmd( 134/*DRAROVEL_LayerSqlSdeAbstract.CMD_PARAMS*/); 
				
				for(i = 0; i <= Fields.Count - 1; i++ ) 
				{ 
				    if ((FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 ) 
					    continue;

					_params.Add (FieldInfo(i).ExportName + "=" );
				}
			}

			/// <summary>
			/// Returns the cached select list, building it once while columnsNames is empty. With
			/// no fields it stores "" and returns null. Fields whose NewName matches an entry in
			/// nameColumnFeaUid are left out, and every name is followed by a comma. Example:
			/// fields A, UID, B with nameColumnFeaUid "UID" give "A,B,"; under SdeStGeometry or
			/// SdeSdoGeometry storage without a LongRaw cast, the trailing comma is then removed,
			/// giving "A,B".
			/// </summary>
			protected internal string prepareColumnsNames()
			{
				if (IsStringEmpty(columnsNames))
				{
					if ( Fields.Count == 0 )
					{
						columnsNames = "";
						return null;
					}
					int i;
					int j = 0;
					var T = new TStringList();
					DRAROVEL_FieldInfo FInfo;
					try
					{
						T.Text = nameColumnFeaUid;
						// The list is sorted so that Find can search it for each field name.
						T.Sorted = true;
						
						for(i = 0; i <= Fields.Count - 1; i++)
						{
							FInfo = FieldInfo(i);
							if (!T.Find(FInfo.NewName, ref j))
							{
								columnsNames += FInfo.NewName;
								// The comma is added only when the text does not already end with
								// one, so a field with an empty NewName does not produce ",,".
								if (!IsStringEmpty(columnsNames) && 
									 Copy(columnsNames, StringLast(columnsNames), 1) != new String(',', 1))  
								{
									columnsNames += ",";
								}
							}
						}

						if (Copy(columnsNames, StringLast(columnsNames), 1) != new String(',', 1))
							columnsNames += ",";
					}
					finally
					{
						// This step sits in the finally block, so the trailing character is
						// trimmed even if building the list threw. In every other storage case the
						// trailing comma is kept.
						if ((storageName == UpperCase("SdeStGeometry")    ||
							storageName == UpperCase("SdeSdoGeometry"))   && 
							geometryFieldCast != UpperCase("LongRaw"))
						{
							LorlaRel.RTL.__Global.Delete(ref columnsNames, StringLast(columnsNames), 1);
						}

						// If nothing was collected, the list falls back to the uid column alone:
						// nameColumnFeaUid, or the fixed feature-id name when that is empty.
						if (IsStringEmpty(columnsNames))
						{
							if (IsStringEmpty(nameColumnFeaUid))
								columnsNames = getCmd(211/*DRAROVEL_LayerSqlSdeAbstract.F_FEATURE_ID*/);
							else
								columnsNames = nameColumnFeaUid;
						}

						T = null;
					}
				}
				return columnsNames;
			}

            /// <summary>
            /// Builds the cached select list from the database catalog (getCmd(28) with strSchema
            /// and strName) rather than from Fields. Every column except the feature-id name F is
            /// collected, and F is then put first. Example: catalog columns OBJ, NAME, F give
            /// "OBJ,NAME," during the loop, then "F,OBJ,NAME," and finally "F,OBJ,NAME" after the
            /// trailing comma is cut.
            /// </summary>
            protected internal string prepareColumnsNamesEx()
            {
                if (IsStringEmpty(columnsNames))
                {
					oGisDb.sqlQueryOpen(Format(getCmd(28/*DRAROVEL_LayerSqlSdeAbstract.CMD_COLUMN_LIST*/),
						new String[]{ strSchema, strName }), 0);
                    try
                    {
                        columnsNames = "";
						
                        try
                        {
                            while(!oGisDb.sqlQueryEof(0))
                            {
                                String _columnName = VarToString(oGisDb.sqlQueryGetField(getCmd(201/*DRAROVEL_LayerSqlSdeAbstract.COL_NAME*/), 0));
                                // The column name is upper-cased before comparing, so a lower-case
                                // feature-id column is still skipped; the cursor advances in both
                                // branches so the loop moves on.
                                if (UpperCase(_columnName) != getCmd(211/*DRAROVEL_LayerSqlSdeAbstract.F_FEATURE_ID*/))
                                {
                                    columnsNames += _columnName;
									oGisDb.sqlQueryMoveNext(0);

									// A comma is written only when another row follows. A skipped
									// last row can therefore leave a trailing comma, which the
									// finally block removes.
									if (!oGisDb.sqlQueryEof(0) && 
                                    (!IsStringEmpty(columnsNames)))
										columnsNames += ",";
                                }
								else
                                    oGisDb.sqlQueryMoveNext(0);
                            }
                        }
                        catch (Exception)
                        {   
						    // If reading the catalog throws, the list is reset to the feature-id
						    // name alone.
						    columnsNames = getCmd(211/*DRAROVEL_LayerSqlSdeAbstract.F_FEATURE_ID*/);
                        }
                    }
                    finally
                    {
						if (IsStringEmpty(columnsNames))
						{
							if (IsStringEmpty(nameColumnFeaUid))
								columnsNames = getCmd(211/*DRAROVEL_LayerSqlSdeAbstract.F_FEATURE_ID*/);
							else
								columnsNames = nameColumnFeaUid;
						}
						else
						{
							columnsNames = getCmd(211/*DRAROVEL_LayerSqlSdeAbstract.F_FEATURE_ID*/) + "," + columnsNames;
							if (Copy(columnsNames, StringLast(columnsNames), 1) == new String(',', 1))
								LorlaRel.RTL.__Global.Delete(ref columnsNames, StringLast(columnsNames), 1);
						}
                        // The catalog query is closed in the finally block whether reading
                        // succeeded or failed.
                        oGisDb.sqlQueryClose(0);
                    }
                }
                     
			    return columnsNames;
            }

			/// <summary>
			/// Combines a base value with one storage bit chosen by storageName, shape-type bits,
			/// dimension bits, and an extra bit when isNewVersion is false. SdeSdoGeometry,
			/// SdeGeometry and SdeGeography add the same bit; an unrecognised storage, shape type
			/// or dimension adds nothing. Example: SdeBinary, Point, XY and the new version give
			/// 0x00400081 | 0x01000000 | 0x00000002 = 0x01400083.
			/// </summary>
			protected internal int prepareEflags(DRAROVEL_ShapeType _shapeType, DRAROVEL_DimensionType _dim)
			{
				int flags = 0x00400081 ;

				if (storageName == UpperCase("SdeBinary"))
				{
					flags |= 0x01000000;
				}
				else if (storageName == UpperCase("SdeOgcWkb"))
				{
					flags |= 0x02000000;
				}
				else if (storageName == UpperCase("SdeLob"))
				{
					flags |= 0x10000000;
				}
				else if (storageName == UpperCase("SdeStGeometry"))
				{
					flags |= 0x04000000;
				}
				else if (storageName == UpperCase("SdeSdoGeometry"))
				{
					flags |= 0x08000000;
				}
                else if (storageName == UpperCase("SdeGeometry"))
                {
					flags |= 0x08000000;
                }
				else if (storageName == UpperCase("SdeGeography"))
				{
					flags |= 0x08000000;
				}

				if (_shapeType == DRAROVEL_ShapeType.Point)
				{
					flags |= 0x00000002;
				}
				else if (_shapeType == DRAROVEL_ShapeType.MultiPoint)
				{
					flags |= 0x00040002;
				}
				else if (_shapeType == DRAROVEL_ShapeType.Arc)
				{
					flags |= 0x00040008 | 0x00000004;
				}
				else if (_shapeType == DRAROVEL_ShapeType.Polygon)
				{
					flags |= 0x00040010;
				}

				if (_dim == DRAROVEL_DimensionType.XYZM)
				{
					flags |= 0x00010000 | 0x00080000;
				}
				else if (_dim == DRAROVEL_DimensionType.XYZ)
				{
					flags |= 0x00010000 ;
				}
				else if (_dim == DRAROVEL_DimensionType.XYM)
				{
					flags |= 0x00080000 ;
				}

				if (!isNewVersion)
				{
					flags |= 0x40000000;
				}

				return flags;
			}

			/// <summary>
			/// Loads the coordinate fields from FSQLParameters. When reading or parsing a value
			/// throws, the matching _init flag is set to true and a default is stored: 0 for false
			/// origins and 1.0 for scales. A true flag tells prepareInternalCS to derive that value
			/// from the data instead.
			/// </summary>
			protected internal void readInternalCS(ref bool _initFalseX, ref bool _initFalseY, ref bool _initScaleXY,
                ref bool _initFalseZ, ref bool _initScaleZ, ref bool _initFalseM, ref bool _initScaleM)
			{
                try
                {
                    falseX = DotStrToFloat(FSQLParameters.get_Values("XFalse"));
                    _initFalseX = false;
                }
                catch (Exception)
                {
                    _initFalseX = true;
                    falseX = 0;
                }

                try
                {
                    falseY = DotStrToFloat(FSQLParameters.get_Values("YFalse"));
                    _initFalseY = false;
                }
                catch (Exception)
                {
                    _initFalseY = true;
                    falseY = 0;
                }

                try
                {
                    scaleXY = DotStrToFloat(FSQLParameters.get_Values("ScaleXY"));
                    _initScaleXY = false;
                }
                catch (Exception)
                {
                    _initScaleXY = true;
                    scaleXY = 1.0;
                }

                try
                {
                    falseZ = DotStrToFloat(FSQLParameters.get_Values("ZFalse"));
                    _initFalseZ = false;
                }
                catch (Exception)
                {
                    _initFalseZ = true;
                    falseZ = 0;
                }

                try
                {
                    scaleZ = DotStrToFloat(FSQLParameters.get_Values("ScaleZ"));
                    _initScaleZ = false;
                }
                catch (Exception)
                {
                    _initScaleZ = true;
                    scaleZ = 1.0;
                }

                try
                {
                    falseM = DotStrToFloat(FSQLParameters.get_Values("MFalse"));
                    _initFalseM = false;
                }
                catch (Exception)
                {
                    _initFalseM = true;
                    falseM = 0;
                }

                try
                {
                    scaleM = DotStrToFloat(FSQLParameters.get_Values("ScaleM"));
                    _initScaleM = false;
                }
                catch (Exception)
                {
                    _initScaleM = true;
                    scaleM = 1.0;
                }

                // Grid sizes are checked in order. GridSize1 that is not positive or cannot be
                // read becomes 1000. A nonzero GridSize2 below three times GridSize1 is raised to
                // exactly three times it, and GridSize3 is treated the same way relative to
                // GridSize2. Example: 1000, 2000 and 5000 become 1000, 3000 and 9000.
                try
                {
                    idxGridSize1 = DotStrToFloat(FSQLParameters.get_Values("GridSize1"));
                    if (idxGridSize1 <= 0)
                        idxGridSize1 = 1000;
                }
                catch (Exception)
                {
                    idxGridSize1 = 1000;
                }

                try
                {
                    idxGridSize2 = DotStrToFloat(FSQLParameters.get_Values("GridSize2"));
                    if (idxGridSize2 < 0)
                        idxGridSize2 = 0;
                    if (idxGridSize2 > 0 && (idxGridSize2/idxGridSize1)<3)
                        idxGridSize2 = idxGridSize1 * 3;
                }
                catch (Exception)
                {
                    idxGridSize2 = 0;
                }
                
                try
                {
                    idxGridSize3 = DotStrToFloat(FSQLParameters.get_Values("GridSize3"));
                    if (idxGridSize3 < 0)
                        idxGridSize3 = 0;
                    if (idxGridSize3 > 0 && (idxGridSize3/idxGridSize2)<3)
                        idxGridSize3 = idxGridSize2 * 3;
                }
                catch (Exception)
                {
                    idxGridSize3 = 0;
                }
			}

			/// <summary>
			/// Sets the coordinate system fields for _layer before its shapes are written.
			/// SdeGeometry and SdeGeography storage get fixed constants and return early, skipping
			/// the Z/M scan. Other storages read FSQLParameters first and derive any missing XY
			/// origin and scale from the layer extent; in the new version, Z and M origins and
			/// scales are then derived from the shapes' value ranges. A null layer leaves every
			/// field unchanged.
			/// </summary>
			protected internal void prepareInternalCS( DRAROVEL_LayerVector _layer, DRAROVEL_ShapeType _type )
			{
				if ( _layer == null )
				{
					return ;
				}

                bool _initFalseX = false;
                bool _initFalseY = false;
                bool _initScaleXY = false;
                bool _initFalseZ = false;
                bool _initScaleZ = false;
                bool _initFalseM = false;
                bool _initScaleM = false;

                if ((storageName == UpperCase("SdeGeometry")) ||
                    (storageName == UpperCase("SdeGeography")))
				{
                    falseX = 877300;
                    falseY = -10001300;
                    scaleXY = 10000;
					falseZ = 0;
					scaleZ = 1;
					falseM = 0;
					scaleM = 1;
                    idxGridSize1 = -2 * 3;
                    idxGridSize2 = 0;
                    idxGridSize3 = 0;
                    return;
				}
				else
				{
					readInternalCS(ref _initFalseX, ref _initFalseY, ref _initScaleXY, 
						           ref _initFalseZ, ref _initScaleZ, ref _initFalseM, ref _initScaleM);

					// For SdeSdoGeometry the grid sizes are overridden after reading, so the
					// GridSize parameters have no effect for that storage. The changed
					// idxGridSize1 is also the grid used in the origin formulas below.
					if (storageName == UpperCase("SdeSdoGeometry"))
					{
						idxGridSize1 = -1 * 2;
						idxGridSize2 = 0;
						idxGridSize3 = 0;
					}

					// A missing origin centres the extent inside whole grid cells: falseX = XMin -
					// (CeilS(width/idxGridSize1)*idxGridSize1 - width)/2, with width = XMax -
					// XMin.
					if (_initFalseX)
					{
						falseX = _layer.Extent.XMin - 
							((CeilS((_layer.Extent.XMax - _layer.Extent.XMin)/idxGridSize1)*idxGridSize1)
							- (_layer.Extent.XMax - _layer.Extent.XMin))/2;
					}

					if (_initFalseY)
					{
						falseY = _layer.Extent.YMin - 
							((CeilS((_layer.Extent.YMax - _layer.Extent.YMin)/idxGridSize1)*idxGridSize1)
							- (_layer.Extent.YMax - _layer.Extent.YMin))/2;
					}

					if (_initScaleXY)
					{
						scaleXY = iqYc(_layer.Extent.XMax, _layer.Extent.YMax);
					}
				}

				// Z and M handling depends on the dimension of the last shape. If that shape
				// cannot be fetched, the method returns and leaves the Z and M values as
				// readInternalCS set them.
				if (isNewVersion)
				{
					DRAROVEL_Shape shp = _layer.GetShape(_layer.GetLastUid());
					if (shp == null) return;

					if (shp.Dimension != DRAROVEL_DimensionType.Unknown && shp.Dimension != DRAROVEL_DimensionType.XY)
					{
						try
						{
							bool fnd = true;
							shp = _layer.FindFirst(__Global.GisWholeWorld(), "", null, "", true);
							// Walks every shape in the layer and skips deleted ones. The first
							// shape processed resets the Z and/or M bounds to ±1.7e+308, so the
							// running Min and Max start from that shape's own ranges. FindNext
							// sits in a finally block so that the cursor moves on after each
							// shape.
							while (shp != null)
                            {
                                try
                                {
                                    if (shp != null && !shp.IsDeleted)
                                    {
                                        if (fnd)
                                        {
                                            if ((shp.Dimension == DRAROVEL_DimensionType.XYZM) || (shp.Dimension == DRAROVEL_DimensionType.XYZ))
                                            {
                                                ZMin = 1.7e+308;
                                                ZMax = -1.7e+308;
                                            }

                                            if ((shp.Dimension == DRAROVEL_DimensionType.XYZM) || (shp.Dimension == DRAROVEL_DimensionType.XYM))
                                            {
                                                MMin = 1.7e+308;
                                                MMax = -1.7e+308;
                                            }

                                            fnd = false;
                                        }

                                        if ((shp.Dimension == DRAROVEL_DimensionType.XYZM) || (shp.Dimension == DRAROVEL_DimensionType.XYZ))
                                        {
                                            ZMin = Min(ZMin, shp.PointsZMin);
                                            ZMax = Max(ZMax, shp.PointsZMax);
                                        }

                                        if ((shp.Dimension == DRAROVEL_DimensionType.XYZM) || (shp.Dimension == DRAROVEL_DimensionType.XYM))
                                        {
                                            MMin = Min(MMin, shp.PointsMMin);
                                            MMax = Max(MMax, shp.PointsMMax);
                                        }
                                    }
                                }
                                finally
                                {
								    shp = _layer.FindNext();
                                }
                            }
						}
						finally
						{
						}

                        shp = _layer.GetShape(_layer.GetLastUid());
						if (shp.Dimension == DRAROVEL_DimensionType.XYZM || shp.Dimension == DRAROVEL_DimensionType.XYZ)
						{
							if (_initFalseZ)
							{
								// A missing Z origin is placed 10% of the range below the minimum.
								// Example: ZMin 100 and ZMax 200 give falseZ = 100 - 100*0.1 = 90;
								// scaleZ then comes from QqY1(ZMax, falseZ). M values follow the
								// same rule.
								falseZ = ZMin - (ZMax - ZMin) * 0.1;
							}

							if (_initScaleZ)
							{
								scaleZ = QqY1(ZMax, falseZ);
							}
						}
						else
						{
							falseZ = 0;
							scaleZ = 1;
						}

						if (shp.Dimension == DRAROVEL_DimensionType.XYZM || shp.Dimension == DRAROVEL_DimensionType.XYM)
						{
							if (_initFalseM)
							{
								falseM = MMin - (MMax - MMin) * 0.1;
							}

							if (_initScaleM)
							{
								scaleM = QqY1(MMax, falseM);
							}
						}
						else
						{
							falseM = 0;
							scaleM = 1;
						}
					}
					else
					{
						falseZ = 0;
						scaleZ = 1;
						falseM = 0;
						scaleM = 1;
					}
				}
			}

            /// <summary>
            /// Returns how many index cells of size _gridSize the shape's extent covers. The count
            /// is the span of column indices times the span of row indices, each found with TruncS
            /// after subtracting falseX or falseY. Each span is the difference of two indices plus
            /// one, so an extent lying inside a single cell counts as 1. It relies on falseX and
            /// falseY already being set by prepareInternalCS.
            /// </summary>
            protected internal int indexRecordsCount( DRAROVEL_Shape _shp, double _gridSize )
            {
                int i ;
                DRAROVEL_Extent ex = _shp.Extent;
                
                i = (int)((TruncS((ex.XMax - falseX)/_gridSize) - TruncS((_shp.Extent.XMin - falseX)/_gridSize) + 1) *
                    (TruncS((_shp.Extent.YMax - falseY)/_gridSize) - TruncS((_shp.Extent.YMin - falseY)/_gridSize) + 1));
                return i;
            }
		#endregion //methods
	}//DRAROVEL_LayerSqlSdeAbstract
}//LorlaRel.RENNORIX
