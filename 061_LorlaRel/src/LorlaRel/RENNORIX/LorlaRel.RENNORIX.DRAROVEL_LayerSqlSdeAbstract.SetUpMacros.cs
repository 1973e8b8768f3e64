/*
 * Reads a layer's stored metadata through oGisDb and writes it back when the layer is saved.
 * macroInitSetUp connects, then runs up to three catalog queries on cursor 0. From these it fills
 * the false origins, scales, coordinate system, shape type, dimensions, storage kind, index grid
 * sizes, extent and Z/M ranges, and it sets oGisDb.GeometryType. macroMasterUpdate runs later and
 * writes those same fields back through a series of commands, each wrapped in a catch that ignores
 * failures. macroUpdateStart and macroUpdateEnd open and commit the global update transaction that
 * surrounds the writes.
 */
namespace LorlaRel.RENNORIX
{
	using System ;
	using LorlaRel.RTL ;

	public abstract partial class DRAROVEL_LayerSqlSdeAbstract : DRAROVEL_LayerVectorSqlAbstract
	{
		#region protected

		/// <summary>
		/// Create internal table structure.
		/// </summary>
		protected internal virtual void macroInitSetUp()
		{
			DRAROVEL_LayerSqlSdeAbstract obj      ;
			// Filled one field at a time from the query row, and assigned to Extent only if all
			// four reads succeed.
			DRAROVEL_Extent extent                ;

			// The cast is of this to its own type, so obj never ends up null, and members reached
			// through obj or directly belong to the same instance.
			obj = this as DRAROVEL_LayerSqlSdeAbstract   ;

			try
			{
				// A connection failure is rethrown as a layer SQL error whose detail is the Table
				// name followed by the inner message.
				macroConnect()                       ;
			}
			catch (Exception e)
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ),
										  Table + "; " + e.Message, 0
										) ;
			}

			// Command 25 takes catalog, schema and name. An empty catalog is passed as it is; a
			// non-empty one is first wrapped by formatting it into command 198.
			if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
				oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( obj.getCmd( 25 ), new object[] {
										 strCatalog, strSchema, strName
									 } ),
									 0 ) ;
			else
				oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( obj.getCmd( 25 ), new object[] {
										 LorlaRel.RTL.__Global.Format( obj.getCmd( 198 ), new object[]
										 {
											strCatalog
										 } ),
										 strSchema, strName
									 } ),
									 0 ) ;

			// With no row the layer does not exist. Cursor 0 is closed before throwing so that no
			// query is left open.
			if ( oGisDb.sqlQueryEof( 0 ) )
			{
				oGisDb.sqlQueryClose( 0 ) ;
				throw new EGIS_Exception( __Global._rsrc(
									 __Global.GIS_RS_ERR_LAYERNOEXIST ),
									 obj.Table, 0
								 ) ;
			}

			// These false origins and scales come from the first row of command 25.
			// macroMasterUpdate later writes them back with commands 102 and 103.
			falseX  = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 230 ),
								0 ) ) ;
			falseY  = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 231 ),
								0 ) ) ;
			falseZ  = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 232 ),
								0 ) ) ;
			falseM  = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 233 ),
								0 ) ) ;
			scaleXY = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 234 ),
								0 ) ) ;
			scaleZ  = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 235 ),
								0 ) ) ;
			scaleM  = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 236 ),
								0 ) ) ;

			var specRef = oGisDb.sqlQueryGetField( obj.getCmd( 240 ),0 ) ;
			// A null or empty reference value falls back to SetCSByEPSG(0); otherwise the text is
			// applied as WKT.
			if( !(LorlaRel.RTL.__Global.VarIsNull( specRef ) || LorlaRel.RTL.__Global.VarIsEmpty( specRef )) ) {
				SetCSByWKT(LorlaRel.RTL.__Global.VarToString(specRef));
			}
			else {
				SetCSByEPSG(0);
			}


			// Command 26 reuses cursor 0. Here a non-empty catalog is wrapped with command 196,
			// not 198.
			if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
				oGisDb.sqlQueryOpen(
							LorlaRel.RTL.__Global.Format( obj.getCmd( 26 ), new object[] {
											strCatalog, strSchema, strName
							} ),
							0 ) ;
			else
				oGisDb.sqlQueryOpen(
							LorlaRel.RTL.__Global.Format( obj.getCmd( 26 ), new object[] {
											LorlaRel.RTL.__Global.Format( obj.getCmd( 196 ),
											new object[] { strCatalog } ),
											strSchema, strName
							} ),
							0 ) ;
			// The outer finally closes cursor 0 once all reads from command 26 are done, whichever
			// inner catch ran.
			try
			{
				try
				{
					// Bits are tested in a fixed order, so the first match wins. For example,
					// eflags 18 (2|16) gives Point, not Polygon, because bit 2 is checked before
					// bit 16.
					eflags = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetField( obj.getCmd( 226 ),
								0 ) ) ;
					// MultiPoint needs both bits. Example: eflags 262146 = 2 + 262144 passes the
					// first test, while eflags 2 alone falls to Point.
					if ( ( ( eflags & 2 ) == 2 ) && ( ( eflags & 262144 ) == 262144 ) )
					{
						SupportedShapes = DRAROVEL_ShapeType.MultiPoint ;
						obj.DefaultShapeType = DRAROVEL_ShapeType.MultiPoint ;
					}

					else
					if ( ( eflags & 2 ) == 2 )
					{
						SupportedShapes = DRAROVEL_ShapeType.Point ;
						obj.DefaultShapeType = DRAROVEL_ShapeType.Point ;
					}

					else
					if ( ( eflags & 4 ) == 4 )
					{
						SupportedShapes = DRAROVEL_ShapeType.Arc ;
						obj.DefaultShapeType = DRAROVEL_ShapeType.Arc ;
					}

					else
					if ( ( eflags & 16 ) == 16 )
					{
						SupportedShapes = DRAROVEL_ShapeType.Polygon ;
						obj.DefaultShapeType = DRAROVEL_ShapeType.Polygon ;
					}

					else
					{
						// When none of the tested bits is set, the layer defaults to Point.
						SupportedShapes = DRAROVEL_ShapeType.Point ;
						obj.DefaultShapeType = DRAROVEL_ShapeType.Point ;
					}

					// Elevation and measure come from separate bits. Example: eflags 65552 = 16 +
					// 65536 gives a Polygon layer with default XYZ and FDimension 3.
					hasElevation  = ( ( eflags & 65536 ) == 65536 ) ;
					hasMeasure    = ( ( eflags & 524288 ) == 524288 ) ;
					if ( hasElevation && hasMeasure )
					{
						// The set is cleared first, then built up by OR-ing into the same
						// instance's SupportedDimensions, so earlier values do not carry over.
						SupportedDimensions = 0 ;
						SupportedDimensions = obj.SupportedDimensions |
											  DRAROVEL_DimensionType.XY    ;
						SupportedDimensions = obj.SupportedDimensions |
											  DRAROVEL_DimensionType.XYZ   ;
						SupportedDimensions = obj.SupportedDimensions |
											  DRAROVEL_DimensionType.XYZM  ;
						obj.DefaultDimension = DRAROVEL_DimensionType.XYZM ;
					}

					else
					if ( hasElevation )
					{
						SupportedDimensions = 0 ;
						SupportedDimensions = obj.SupportedDimensions |
											  DRAROVEL_DimensionType.XY    ;
						SupportedDimensions = obj.SupportedDimensions |
											  DRAROVEL_DimensionType.XYZ   ;
						obj.DefaultDimension = DRAROVEL_DimensionType.XYZ  ;
					}

					else
					if ( hasMeasure )
					{
						SupportedDimensions = 0 ;
						SupportedDimensions = obj.SupportedDimensions |
											  DRAROVEL_DimensionType.XY    ;
						SupportedDimensions = obj.SupportedDimensions |
											  DRAROVEL_DimensionType.XYM   ;
						obj.DefaultDimension = DRAROVEL_DimensionType.XYM  ;
					}

					else
					{
						SupportedDimensions  = DRAROVEL_DimensionType.XY ;
						obj.DefaultDimension = DRAROVEL_DimensionType.XY ;
					}

					// Every branch above sets DefaultDimension to one of these four values, so
					// FDimension is always assigned. XYM counts 3 ordinates, the same as XYZ.
					switch ( obj.DefaultDimension )
					{
						case DRAROVEL_DimensionType.XY :
							FDimension = 2 ;
							break ;
						case DRAROVEL_DimensionType.XYZ :
							FDimension = 3 ;
							break ;
						case DRAROVEL_DimensionType.XYM :
							FDimension = 3 ;
							break ;
						case DRAROVEL_DimensionType.XYZM :
							FDimension = 4 ;
							break ;
					}


					// Storage bits are tested in this order. A value carrying both 268435456 and
					// 67108864 becomes SdeLob, because that bit is checked first.
					if ( ( eflags & 16777216 ) == 16777216 )
					{
						storageType = 16777216 ;
						storageName = LorlaRel.RTL.__Global.UpperCase( "SdeBinary" ) ;
					}
					else
					if ( ( eflags & 33554432 ) == 33554432 )
					{
						storageType = 33554432 ;
						storageName = LorlaRel.RTL.__Global.UpperCase( "SdeOgcWkb" ) ;
					}
					else
					if ( ( eflags & 268435456 ) == 268435456 )
					{
						storageType = 268435456 ;
						storageName = LorlaRel.RTL.__Global.UpperCase( "SdeLob" ) ;
					}
					else
					if ( ( eflags & 67108864 ) == 67108864 )
					{
						storageType = 67108864 ;
						storageName = LorlaRel.RTL.__Global.UpperCase( "SdeStGeometry" ) ;
					}
					else
					if ( ( eflags & 134217728 ) == 134217728 )
					{
                        // On IsMsSql, field 188 is lowercased and chooses between geometry and
                        // geography storage. Both cases keep storageType 134217728.
                        if (oGisDb.IsMsSql)
                        {
                            storageType = 134217728;
                            layerConfig = LorlaRel.RTL.__Global.LowerCase(
                                            LorlaRel.RTL.__Global.VarToString(
                                              oGisDb.sqlQueryGetField(
                                                obj.getCmd(188),
                                                0
                                              )));
                            // "defaults" is treated as "geometry". Any other text matches neither
                            // test below, so storageName keeps whatever value it held before.
                            if (layerConfig == "defaults")
                            {
                                storageName = LorlaRel.RTL.__Global.UpperCase("SdeGeometry");
                                layerConfig = LorlaRel.RTL.__Global.LowerCase("geometry");
                            }
                            if (layerConfig == "geometry")
                                storageName = LorlaRel.RTL.__Global.UpperCase("SdeGeometry");
                            if (layerConfig == "geography")
                                storageName = LorlaRel.RTL.__Global.UpperCase("SdeGeography");
                        }
                        else
                        {
						// On every other database, bit 134217728 means SdeSdoGeometry.
						storageType = 134217728;
						storageName = LorlaRel.RTL.__Global.UpperCase( "SdeSdoGeometry" ) ;
                        }
					}
					else
					{
						// The catch just below also catches this exception. An unknown storage
						// value therefore ends in the binary fallback instead of failing the open.
						// The cursor is closed here and again in the outer finally.
						oGisDb.sqlQueryClose( 0 ) ;
						throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNTESTED ),
													"", 0
												) ;
					}
				}
				catch (Exception e)
				{
					// Any failure while reading or decoding eflags leaves a Point layer stored as
					// SdeBinary. SupportedShapes and the dimension fields keep whatever was set
					// before the failure.
					obj.DefaultShapeType = DRAROVEL_ShapeType.Point ;
					storageType = 16777216 ;
					storageName = LorlaRel.RTL.__Global.UpperCase( "SdeBinary" ) ;
				}

				try
				{
					// If any grid size cannot be read, all three are reset together to 1000, 0 and
					// 0.
					idxGridSize1 = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 227 ),
												 0 ) ) ;
					idxGridSize2 = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 228 ),
												 0 ) ) ;
					idxGridSize3 = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 229 ),
												 0 ) ) ;
				}
				catch (Exception e)
				{
					idxGridSize1 = 1000.0 ;
					idxGridSize2 = 0 ;
					idxGridSize3 = 0 ;
				}


				try
				{
					// If any extent field is missing or cannot be converted, the layer extent
					// becomes the whole world.
					extent.XMin = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 179 ),
												 0 ) ) ;
					extent.XMax = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 180 ),
												 0 ) ) ;
					extent.YMin = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 181 ),
												 0 ) ) ;
					extent.YMax = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 182 ),
												 0 ) ) ;
					obj.Extent = extent ;
				}
				catch (Exception e)
				{
					obj.Extent = __Global.GisWholeWorld() ;
				}

				try
				{
					// Z and M ranges each fall back to 0..0 as a pair when either bound cannot be
					// read.
					ZMin = ( double )LorlaRel.RTL.__Global.
							VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 183 ),
										 0 ) ) ;
					ZMax = ( double )LorlaRel.RTL.__Global.
							VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 184 ),
										 0 ) ) ;
				}
				catch (Exception e)
				{
					ZMin = 0 ;
					ZMax = 0 ;
				}

				try
				{
					MMin = ( double )LorlaRel.RTL.__Global.
							VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 185 ),
										 0 ) ) ;
					MMax = ( double )LorlaRel.RTL.__Global.
							VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 186 ),
										 0 ) ) ;
				}
				catch (Exception e)
				{
					MMin = 0 ;
					MMax = 0 ;
				}

			}
			finally
			{
				oGisDb.sqlQueryClose( 0 ) ;
			}

			try
			{
				// Command 30 looks up a second spatial reference for the same layer. Any failure
				// here, including in opening the query, only clears isSecondarySrid.
				if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
					oGisDb.sqlQueryOpen(
								LorlaRel.RTL.__Global.Format( obj.getCmd( 30 ), new object[] {
												strCatalog, strSchema, strName
								} ),
								0 ) ;
				else
					oGisDb.sqlQueryOpen(
								LorlaRel.RTL.__Global.Format( obj.getCmd( 30 ), new object[] {
												LorlaRel.RTL.__Global.Format( obj.getCmd( 196 ),
												new object[] { strCatalog } ),
												strSchema, strName
								} ),
								0 ) ;

				try
				{
					// A row means a secondary reference exists. Its origins and scales go into the
					// *2 fields and leave the primary values alone.
					if ( !oGisDb.sqlQueryEof( 0 ) )
					{
						isSecondarySrid = true ;
						falseX2  = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 230 ),
												 0 ) ) ;
						falseY2  = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 231 ),
												 0 ) ) ;
						falseZ2  = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 232 ),
												 0 ) ) ;
						falseM2  = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 233 ),
												 0 ) ) ;
						scaleXY2 = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 234 ),
												 0 ) ) ;
						scaleZ2  = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 235 ),
												 0 ) ) ;
						scaleM2  = ( double )LorlaRel.RTL.__Global.
									VarToDouble( oGisDb.sqlQueryGetField( obj.getCmd( 236 ),
												 0 ) ) ;

						// The coordinate system set from this row replaces the one set from
						// command 25.
						specRef = oGisDb.sqlQueryGetField( obj.getCmd( 240 ),0 ) ;
						if( !(LorlaRel.RTL.__Global.VarIsNull( specRef ) || LorlaRel.RTL.__Global.VarIsEmpty( specRef )) ) {
							SetCSByWKT(LorlaRel.RTL.__Global.VarToString(specRef));
						}
						else {
							SetCSByEPSG(0);
						}
					}
					else
						isSecondarySrid = false ;
				}
				finally
				{
					oGisDb.sqlQueryClose( 0 ) ;
				}

			}
			catch (Exception e)
			{
				isSecondarySrid = false ;
			}

			// For SdeGeometry and SdeGeography storage, a csId that is not positive is replaced by
			// authSrId.
			if ( ( ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeometry" ) )
				 || ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeography" ) )
			   ) && ( csId <= 0 )
			   )
				csId = authSrId ;

            // GeometryType follows storageName. Every storage kind other than these three,
            // including SdeBinary, SdeOgcWkb, SdeLob and SdeStGeometry, maps to Native.
            if (storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeometry"))
                oGisDb.GeometryType = DRAROVEL_SubDataType.SqlGeometry;
            else
            if (storageName == LorlaRel.RTL.__Global.UpperCase("SdeGeography"))
                oGisDb.GeometryType = DRAROVEL_SubDataType.SqlGeography;
            else
            if (storageName == LorlaRel.RTL.__Global.UpperCase("SdeSdoGeometry"))
                oGisDb.GeometryType = DRAROVEL_SubDataType.SdoGeometry;
            else
                oGisDb.GeometryType = DRAROVEL_SubDataType.Native;
		}

		/// <summary>
		/// Handle partial saving (start).
		/// </summary>
		protected internal override void macroUpdateStart()
		{
			// lastUid is reset to -1 before the global update transaction starts, so each save
			// begins with no remembered uid.
			lastUid = -1 ;
			oGisDb.sqlTransactGlobalUpdateStart() ;
		}

		/// <summary>
		/// Handle partial saving (end).
		/// </summary>
		protected internal override void macroUpdateEnd()
		{
			// Tables 0 to 2 are closed before the commit, matching the transaction opened in
			// macroUpdateStart.
			oGisDb.sqlTableClose( 0 ) ;
			oGisDb.sqlTableClose( 1 ) ;
			oGisDb.sqlTableClose( 2 ) ;

			oGisDb.sqlTransactGlobalUpdateCommit() ;
		}

		/// <summary>
		/// Initialize the master object.
		/// </summary>
		protected internal virtual void macroMasterCreate()
		{
			if ( IsReadOnly ) return ;
		}

		/// <summary>
		/// Update the master object with new information.
		/// </summary>
		/// <param name="_extent">
		/// minimum bounding rectangle of all shapes
		/// </param>
		/// <param name="_type">
		/// shapefile type
		/// </param>
		/// <param name="_name">
		/// layer name or null (if default should be used)
		/// </param>
		/// <param name="_dim">
		/// dimension of geometry
		/// </param>
		protected internal override void macroMasterUpdate( DRAROVEL_Extent _extent,
															DRAROVEL_ShapeType _type,
															string   _name,
															DRAROVEL_DimensionType _dim
														  )
		{
			DRAROVEL_LayerSqlSdeAbstract obj      ;
			int  i1, i2                       ;
			string sZMin, sZMax, sMMin, sMMax ;

			obj = this as DRAROVEL_LayerSqlSdeAbstract   ;

			// Read-only layers return at once, so none of the commands below run for them.
			if ( obj.IsReadOnly ) return ;

			// The new shape type is OR-ed into the supported set and also becomes the default.
			SupportedShapes = obj.SupportedShapes | _type ;

			obj.DefaultShapeType = _type ;

			// Cursor 0 and tables 0 to 2 are closed before the metadata commands run.
			oGisDb.sqlQueryClose( 0 ) ;
			oGisDb.sqlTableClose( 0 ) ;
			oGisDb.sqlTableClose( 1 ) ;
			oGisDb.sqlTableClose( 2 ) ;
			// Numeric shape codes passed to command 99: Point 1, MultiPoint 7, Arc 9, Polygon 11,
			// and 0 for any other type.
			switch ( _type )
			{
				case DRAROVEL_ShapeType.Point           :
					i1 = 1 ;
					break ;
				case DRAROVEL_ShapeType.MultiPoint      :
					i1 = 7 ;
					break ;
				case DRAROVEL_ShapeType.Arc             :
					i1 = 9 ;
					break ;
				case DRAROVEL_ShapeType.Polygon         :
					i1 = 11 ;
					break ;
				default                             :
					i1 = 0 ;
					break ;
			}

			// Ordinate count for command 99: 2 for Unknown or XY, 3 for every other dimension,
			// including XYZM.
			if ( obj.DefaultDimension == DRAROVEL_DimensionType.Unknown ||
				 obj.DefaultDimension == DRAROVEL_DimensionType.XY
			   )
			{
				i2 = 2 ;
			}
			else
			{
				i2 = 3 ;
			}

			// eflags is rebuilt from the new type and dimension, and command 100 writes it below.
			eflags = obj.prepareEflags( _type, obj.DefaultDimension ) ;

			// Errors from this and each later command are ignored, so one failed step does not
			// stop the remaining ones.
			try
			{
				oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( obj.getCmd( 99 ), new object[] {
													 i1, i2,
													 strCatalog, strSchema, strName
												} ) ) ;
			}
			catch (Exception e)
			{
			}

			// These stay as the literal text NULL unless the default dimension includes Z or M;
			// only then are the stored ZMin/ZMax or MMin/MMax formatted in.
			sZMin = "NULL" ;
			sZMax = "NULL" ;
			sMMin = "NULL" ;
			sMMax = "NULL" ;
			if ( obj.DefaultDimension == DRAROVEL_DimensionType.XYZM ||
				 obj.DefaultDimension == DRAROVEL_DimensionType.XYZ
			   )
			{
				sZMin = LorlaRel.RTL.__Global.DotFloatToStr( ZMin ) ;
				sZMax = LorlaRel.RTL.__Global.DotFloatToStr( ZMax ) ;
			}
			if ( obj.DefaultDimension == DRAROVEL_DimensionType.XYZM ||
				 obj.DefaultDimension == DRAROVEL_DimensionType.XYM
			   )
			{
				sMMin = LorlaRel.RTL.__Global.DotFloatToStr( MMin ) ;
				sMMax = LorlaRel.RTL.__Global.DotFloatToStr( MMax ) ;
			}

			// Both branches send the same command 100. They differ only in the catalog argument,
			// which is wrapped with command 196 when non-empty.
			if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
			{
				try
				{
					oGisDb.sqlExec(
									LorlaRel.RTL.__Global.Format( obj.getCmd( 100 ),
										new object[] {
											eflags,
											LorlaRel.RTL.__Global.DotFloatToStr( idxGridSize1 ),
											LorlaRel.RTL.__Global.DotFloatToStr( idxGridSize2 ),
											LorlaRel.RTL.__Global.DotFloatToStr( idxGridSize3 ),
											LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
											LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
											LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
											LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
											sZMin, sZMax, sMMin, sMMax,
											strCatalog, strSchema, strName
									} )
					) ;
				}
				catch (Exception e)
				{
				}
			}
			else
			{
				try
				{
					oGisDb.sqlExec(
									LorlaRel.RTL.__Global.Format( obj.getCmd( 100 ),
										new object[] {
											eflags,
											LorlaRel.RTL.__Global.DotFloatToStr( idxGridSize1 ),
											LorlaRel.RTL.__Global.DotFloatToStr( idxGridSize2 ),
											LorlaRel.RTL.__Global.DotFloatToStr( idxGridSize3 ),
											LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
											LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
											LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
											LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
											sZMin, sZMax, sMMin, sMMax,
											LorlaRel.RTL.__Global.Format( obj.getCmd( 196 ),
													new object[] {
														strCatalog
													 } ),
											strSchema, strName
									} )
					) ;
				}
				catch (Exception e)
				{
				}
			}

			// Three extra commands run only for SdeStGeometry storage, using authSrId rather than
			// srId.
			if ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeStGeometry" ) )
			{
				try
				{
					oGisDb.sqlExec( 
							LorlaRel.RTL.__Global.Format( obj.getCmd( 103 ),
										   new object[] {
												LorlaRel.RTL.__Global.DotFloatToStr( falseX ),
												LorlaRel.RTL.__Global.DotFloatToStr( falseY  ),
												LorlaRel.RTL.__Global.DotFloatToStr( scaleXY ),
												LorlaRel.RTL.__Global.DotFloatToStr( falseZ  ),
												LorlaRel.RTL.__Global.DotFloatToStr( scaleZ  ),
												LorlaRel.RTL.__Global.DotFloatToStr( falseM  ),
												LorlaRel.RTL.__Global.DotFloatToStr( scaleM  ),
												authSrId
						} )
					) ;
				}
				catch (Exception e)
				{
				}

				try
				{
					// Index name built from schema and layerId. Example: schema GIS and layerId 12
					// give GIS.A12_IX1, which command 250 then uses together with the grid sizes.
					oGisDb.sqlExec( 
							LorlaRel.RTL.__Global.Format( obj.getCmd( 20 ),
											new object[] {
												strSchema + ".A" + LorlaRel.RTL.__Global.IntToStr( layerId )
												+ "_IX1"
						} )
					) ;
				}
				catch (Exception e)
				{
				}

				try
				{
					oGisDb.sqlExec( 
							LorlaRel.RTL.__Global.Format( obj.getCmd( 250 ),
										   new object[] {
												strSchema + ".A" + LorlaRel.RTL.__Global.IntToStr( layerId )
												+ "_IX1",
												obj.TableFeatures,
												idxGridSize1,
												idxGridSize2,
												idxGridSize3,
												authSrId
						} )
					) ;
				}
				catch (Exception e)
				{
				}

			}

			try
			{
				// Command 102 runs for every storage kind and writes the primary false origins and
				// scales with srId.
				oGisDb.sqlExec( 
					LorlaRel.RTL.__Global.Format( obj.getCmd( 102 ),
								   new object[] {
										LorlaRel.RTL.__Global.DotFloatToStr( falseX ),
										LorlaRel.RTL.__Global.DotFloatToStr( falseY  ),
										LorlaRel.RTL.__Global.DotFloatToStr( scaleXY ),
										LorlaRel.RTL.__Global.DotFloatToStr( falseZ  ),
										LorlaRel.RTL.__Global.DotFloatToStr( scaleZ  ),
										LorlaRel.RTL.__Global.DotFloatToStr( falseM  ),
										LorlaRel.RTL.__Global.DotFloatToStr( scaleM  ),
										srId
					} )
				) ;
			}
			catch (Exception e)
			{
			}

			// For SdeGeometry and SdeGeography, command 38 checks for an existing entry by schema
			// and name.
			if ( ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeometry" ) )
				 || ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeography" ) )
			   )
			{
				try
				{
					oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( obj.getCmd( 38 ), new object[] {
							strSchema, strName
					} ), 0 ) ;

					// Only when no row exists is cursor 0 closed and a new entry added: command
					// 253 with the current extent for geometry, or command 254 without an extent
					// for geography.
					if ( oGisDb.sqlQueryEof( 0 ) )
					{
						oGisDb.sqlQueryClose( 0 ) ;
						if ( storageName == LorlaRel.RTL.__Global.UpperCase( "SdeGeometry" ) )
							oGisDb.sqlExec( 
								LorlaRel.RTL.__Global.Format( obj.getCmd( 253 ),
											   new object[] {
													layerId,
													obj.TableFeatures,
													nameColumnGeometry,
													LorlaRel.RTL.__Global.DotFloatToStr( obj.Extent.XMin ),
													LorlaRel.RTL.__Global.DotFloatToStr( obj.Extent.YMin ),
													LorlaRel.RTL.__Global.DotFloatToStr( obj.Extent.XMax ),
													LorlaRel.RTL.__Global.DotFloatToStr( obj.Extent.YMax )
								} )
							) ;
						else
							oGisDb.sqlExec( 
								LorlaRel.RTL.__Global.Format( obj.getCmd( 254 ),
											   new object[] {
													layerId,
													obj.TableFeatures,
													nameColumnGeometry
								} )
							) ;
					}

				}
				catch (Exception e)
				{
				}
			}

			// The geometry, features and index tables each get command 138 on IsMsSql or command
			// 139 on IsOracle. Other databases get neither.
			if ( oGisDb.IsMsSql )
			{
				try
				{
					oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( obj.getCmd( 138 ), new object[] { obj.TableGeometry } ) ) ;
					oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( obj.getCmd( 138 ), new object[] { obj.TableFeatures } ) ) ;
					oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( obj.getCmd( 138 ), new object[] { obj.TableIndex    } ) ) ;
				}
				catch (Exception e)
				{
				}
			}
			else
			if ( oGisDb.IsOracle )
			{
				try
				{
					oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( obj.getCmd( 139 ), new object[] { obj.TableGeometry } ) ) ;
					oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( obj.getCmd( 139 ), new object[] { obj.TableFeatures } ) ) ;
					oGisDb.sqlExec( LorlaRel.RTL.__Global.Format( obj.getCmd( 139 ), new object[] { obj.TableIndex    } ) ) ;
				}
				catch (Exception e)
				{
				}
			}

		}
		#endregion
	}
}
