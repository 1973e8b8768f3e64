/*
 * Reads DXF drawings, in text or binary form, into shapes grouped into one sublayer per drawing
 * layer, and writes vector layers back out as text DXF. setUp drives reading. readPair loads one
 * group-code/value pair into groupCode and groupValue. A header loop dispatches pairs to the
 * version, code page, table, block and extent readers. An entity loop then hands each "0 NAME"
 * pair to a read method that builds currShape and normally leaves the next group-0 pair current.
 * Block inserts seek back to block offsets stored earlier and fold blockMatrix into the per-entity
 * ocsMatrix that transformPoint applies. ImportLayerEx writes a fresh file through writeShape and
 * swaps it in for the old one.
 */
using System;
using System.Collections.Generic;
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Renderer for DXF textual vector files.
	/// </summary>
	public class DRAROVEL_LayerDXF : DRAROVEL_LayerVector
	{
		#region private

		/// <summary>
		/// Backs ForceExtent and is set true by the constructor. When it is true and the header
		/// supplied $EXTMIN/$EXTMAX, setUp clips the layer extent to the header rectangle and
		/// deletes shapes that fall outside it.
		/// </summary>
		internal bool forceExtentValue;
		/// <summary>
		/// Maps a layer name to an Internal.DxfLayerInfo record. It is filled from the TABLES
		/// section and on demand by checkLayer and getSubLayer, and each record also keeps the
		/// sublayer made for it (NVIo). Values are typed as object and cast at every use.
		/// </summary>
		internal LorlaRel.RTL.TDictionary<string, Object> layerInfos;
		/// <summary>
		/// Handlers attached through ExtendedDataEvent. When this is non-null, readExtendedData
		/// passes each 1001 XDATA block to them instead of parsing ADE attributes into fields.
		/// </summary>
		internal DRAROVEL_LayerDXFExtendedDataEvent extendedDataEvent ;
		/// <summary>
		/// Input stream, open only while setUp runs. Every reader goes through it via readPair, and
		/// readInsertEx repositions it to replay block bodies.
		/// </summary>
		internal DRAROVEL_BufferedStream stream;
		/// <summary>
		/// True when the file starts with the binary sentinel line; it selects the binary branch of
		/// readPair.
		/// </summary>
		internal bool isBinary;
		/// <summary>
		/// Set after each low-level read once Position reaches Size. Every read loop tests it, so a
		/// truncated file ends the loops.
		/// </summary>
		internal bool isEof;
		internal bool layerFound;
		/// <summary>
		/// Count of code and value lines read so far; setUp reports it in the EGIS_Exception it
		/// raises when reading fails.
		/// </summary>
		internal int  lineNo;
		/// <summary>
		/// Highest lineNo reached. readInsertEx rewinds the stream, so lineNo can repeat, and
		/// progress is driven by this maximum instead.
		/// </summary>
		internal int  maxLineNo;
		/// <summary>
		/// Highest stream position reached, passed to RaiseBusyShake as progress so that rewinds
		/// for block replays never move the progress bar backwards.
		/// </summary>
		internal int  maxPosition;
		/// <summary>
		/// Code of the current pair. Only readPair sets it and isPair tests it; every reader relies
		/// on it still holding the pair that stopped its loop when it returns.
		/// </summary>
		internal int  groupCode;
		/// <summary>
		/// Value of the current pair as text. Binary numbers are converted to text too, so both
		/// file forms are parsed the same way.
		/// </summary>
		internal String groupValue;
		/// <summary>
		/// Shape being built by the current entity reader. setColor, setLineStyle, setLineWeight,
		/// addBulge and the arc helpers all write to it, so they may only run after a reader has
		/// created it.
		/// </summary>
		internal DRAROVEL_Shape currShape = null;
		/// <summary>
		/// Maps a block name to the stream position just after its "0 BLOCK" pair. readBlock
		/// records these and readInsertEx seeks to them to replay the block's entities.
		/// </summary>
		internal LorlaRel.RTL.TDictionary<string, long> blockPositions ;
		/// <summary>
		/// 4x4 matrix applied by transformPoint. prepareOcs rebuilds it for each entity from the
		/// entity's extrusion and, inside a block replay, composes it with blockMatrix.
		/// </summary>
		internal double [,] ocsMatrix;
		/// <summary>
		/// Accumulated insert transform for the block being replayed. readInsertEx saves it,
		/// composes the new insert onto it, and restores it in a finally block.
		/// </summary>
		internal double [,] blockMatrix;
		/// <summary>
		/// Nesting depth of INSERT replay; while it is above zero, prepareOcs folds blockMatrix
		/// into ocsMatrix.
		/// </summary>
		internal int  blockDepth;
		/// <summary>
		/// Extent from the header's $EXTMIN/$EXTMAX. It starts as GisNoWorld3D so setUp can tell
		/// whether the header supplied one.
		/// </summary>
		internal DRAROVEL_Extent3D headerExtent;
		/// <summary>
		/// Scratch vertex array shared by readMLine and by readPolyline/readVertex; readPolyline
		/// empties it before each entity.
		/// </summary>
		internal DRAROVEL_Point3D [] vertexes;
		/// <summary>
		/// Polyface face records, each four vertex numbers filled from groups 71–74 of VERTEX
		/// entries.
		/// </summary>
		internal int [][] faces;
		/// <summary>
		/// Release name chosen from $ACADVER; setUp embeds it in FFileInfo.
		/// </summary>
		internal String versionName;
		/// <summary>
		/// Once true, later $ACADVER or $DWGCODEPAGE pairs no longer change the code page. A forced
		/// code page or readAcadVersion sets it.
		/// </summary>
		internal bool codePageFixed;
		/// <summary>
		/// Insertion point filled from groups 10/20/30 of the INSERT being read and passed to
		/// prepareBlockMatrix.
		/// </summary>
		internal DRAROVEL_Point3D insertPoint;
		/// <summary>
		/// Scale from groups 41–43, reset to (1,1,1) at the start of every INSERT.
		/// </summary>
		internal DRAROVEL_Point3D insertScale;
		/// <summary>
		/// Layer of the enclosing INSERT. Entities inside a block that sit on layer "0" take this
		/// layer instead; it is reset to "0" when the insert finishes.
		/// </summary>
		internal String insertLayer;
		/// <summary>
		/// Last colour index passed to setColor. readInsertEx resets it for each replayed entity
		/// and applies the insert's colour only when it is still 0 afterwards.
		/// </summary>
		internal int lastColor ;
		/// <summary>
		/// Maps a line type name to pattern text built from the LTYPE table, such as
		/// "&amp;F(100%)LINE(3S)MOVE(1S 0)E()". penStyleFromLineType and readTables use it as a
		/// symbol style.
		/// </summary>
		internal LorlaRel.RTL.TDictionary<string,string> lineTypes ;

		/// <summary>
		/// Returns the stored gVIS flag of a known layer and false for an unknown one. layerFound
		/// records which of the two cases happened, so an absent layer can be told apart from a
		/// hidden one.
		/// </summary>
		internal bool getLayerVisible( String _name )
		{
			object info;
			bool res = false;
			layerFound = false;
			if ( layerInfos.TryGetValue( _name, out info ) ) {
				layerFound = true;
				res = (info as Internal.DxfLayerInfo).gVIS ;
			}
			return res;
		}

		/// <summary>
		/// Unknown names are ignored; nothing is added to layerInfos.
		/// </summary>
		internal void setLayerVisible( String _name, bool _value )
		{
			object info;
			if ( layerInfos.TryGetValue( _name, out info ) )
				(info as Internal.DxfLayerInfo).gVIS = _value;
		}

		/// <summary>
		/// Decides whether an entity on this layer should be read. A known layer returns its stored
		/// gVIS flag. An unknown layer is registered with a fresh record from DVIc and treated as
		/// visible, so layers missing from TABLES are still read.
		/// </summary>
		internal bool checkLayer( String _name )
		{
			object info;
			bool res;
			if ( layerInfos.TryGetValue( _name, out info ) )
				res = (info as Internal.DxfLayerInfo).gVIS ;
			else {
				res = true;
				info = Internal.DxfLayerInfo.DVIc( _name );
				layerInfos.AddOrSetValue( _name , info ) ;
			}
			return res;
		}

		/// <summary>
		/// Starts an empty block index; setUp calls this before scanning so readBlock has somewhere
		/// to record positions.
		/// </summary>
		internal void prepareBlocks(  )
		{
			blockPositions = new LorlaRel.RTL.TDictionary<string, long>( ) ;
		}

		/// <summary>
		/// Builds ocsMatrix for one entity. The default extrusion (0,0,1) keeps the starting H4
		/// matrix. Any other extrusion derives an X axis with V9 and pj from a reference axis and
		/// the extrusion, then a Y axis from the extrusion and that X axis, and passes the three
		/// axes to EF. Call it after the entity's extrusion groups are read and before
		/// transformPoint.
		/// </summary>
		internal void prepareOcs( DRAROVEL_Point3D _extrusion )
		{
			ocsMatrix = __Global.H4(  ) ;
			if ( ! __Global.GisIsSamePoint3D ( _extrusion, __Global.GisPoint3D ( 0, 0, 1 ) ) ) {
				DRAROVEL_Point3D axisX ;
				// The reference axis is (0,1,0) when both |X| and |Y| of the extrusion are below
				// 0.015625, and (0,0,1) otherwise. For example, an extrusion of (0,0,-1) picks
				// (0,1,0), while (1,0,0) picks (0,0,1).
				if ( ( LorlaRel.RTL.__Global.Abs ( _extrusion.X ) < 0.015625 ) && ( LorlaRel.RTL.__Global.Abs ( _extrusion.Y ) < 0.015625 ) )
					axisX = __Global.V9(__Global.pj ( __Global.GisPoint3D ( 0, 1, 0 ), _extrusion )) ;
				else
					axisX = __Global.V9(__Global.pj ( __Global.GisPoint3D ( 0, 0, 1 ), _extrusion )) ;

				DRAROVEL_Point3D axisY = __Global.V9(__Global.pj ( _extrusion, axisX )) ;
				ocsMatrix = __Global.EF ( axisX, axisY, _extrusion ) ;
			}
			// Inside a block replay the entity's own matrix is composed with the accumulated
			// insert transform, so block contents take on the insert's placement.
			if ( blockDepth > 0 ) {
				ocsMatrix = __Global.La ( ocsMatrix, blockMatrix ) ;
			}
		}

		/// <summary>
		/// Builds blockMatrix for one INSERT. Starting from H4, it composes with La, in the order
		/// written, a matrix from f7 of the scale, one from vM of the cosine and sine of the
		/// negated angle, one from mD of the insertion point, and one from EF of axes derived from
		/// the extrusion as in prepareOcs. readInsertEx then composes the saved parent matrix onto
		/// the result.
		/// </summary>
		internal void prepareBlockMatrix( DRAROVEL_Point3D _extrusion, DRAROVEL_Point3D _scale, double _angle, DRAROVEL_Point3D _insert )
		{
			blockMatrix = __Global.H4(  ) ;
			DRAROVEL_Point3D axisX ;
			if ( ( LorlaRel.RTL.__Global.Abs ( _extrusion.X ) < 0.015625 ) && ( LorlaRel.RTL.__Global.Abs ( _extrusion.Y ) < 0.015625 ) )
				axisX = __Global.V9(__Global.pj ( __Global.GisPoint3D ( 0, 1, 0 ), _extrusion )) ;
			else
				axisX = __Global.V9(__Global.pj ( __Global.GisPoint3D ( 0, 0, 1 ), _extrusion )) ;

			DRAROVEL_Point3D axisY = __Global.V9(__Global.pj ( _extrusion, axisX )) ;
			blockMatrix = __Global.La ( blockMatrix, __Global.f7 ( _scale ) ) ;
			blockMatrix = __Global.La ( blockMatrix, __Global.vM ( LorlaRel.RTL.__Global.Cos ( -( _angle ) ), LorlaRel.RTL.__Global.Sin ( -( _angle ) ) ) ) ;
			blockMatrix = __Global.La ( blockMatrix, __Global.mD ( _insert ) ) ;
			blockMatrix = __Global.La ( blockMatrix, __Global.EF ( axisX, axisY, _extrusion ) ) ;
		}

		/// <summary>
		/// Multiplies the point as the row vector (X,Y,Z,1) by ocsMatrix, using row 3 as the
		/// translation, and copies M unchanged. With a matrix that is identity apart from row 3 =
		/// (5,6,7), the point (1,2,3) becomes (6,8,10).
		/// </summary>
		internal DRAROVEL_Point3D transformPoint( DRAROVEL_Point3D _ptg )
		{
			DRAROVEL_Point3D res = default(DRAROVEL_Point3D);
			res.X = ( ( ( _ptg.X * ocsMatrix [ 0, 0 ] ) + ( _ptg.Y * ocsMatrix [ 1, 0 ] ) ) + ( _ptg.Z * ocsMatrix [ 2, 0 ] ) ) + ocsMatrix [ 3, 0 ] ;
			res.Y = ( ( ( _ptg.X * ocsMatrix [ 0, 1 ] ) + ( _ptg.Y * ocsMatrix [ 1, 1 ] ) ) + ( _ptg.Z * ocsMatrix [ 2, 1 ] ) ) + ocsMatrix [ 3, 1 ] ;
			res.Z = ( ( ( _ptg.X * ocsMatrix [ 0, 2 ] ) + ( _ptg.Y * ocsMatrix [ 1, 2 ] ) ) + ( _ptg.Z * ocsMatrix [ 2, 2 ] ) ) + ocsMatrix [ 3, 2 ] ;
			res.M = _ptg.M ;
			return res;
		}

		/// <summary>
		/// Called on the "9 $EXTMIN" pair and fills headerExtent's minimum corner from groups 10,
		/// 20 and 30. It stops on the Z value or on the next group-0 pair and leaves that pair
		/// current, so setUp's loop steps past it.
		/// </summary>
		internal void readExtMin(  )
		{
			readPair(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 10, "" ) ) {
					headerExtent.XMin = LorlaRel.RTL.__Global.DotStrToFloat(groupValue);
				}
				else if ( isPair ( 20, "" ) ) {
					headerExtent.YMin = LorlaRel.RTL.__Global.DotStrToFloat(groupValue);
				}
				else if ( isPair ( 30, "" ) ) {
					headerExtent.ZMin = LorlaRel.RTL.__Global.DotStrToFloat(groupValue);
					break ;
				}
				readPair(  ) ;
			}
		}

		/// <summary>
		/// Same walk as readExtMin, but it fills the maximum corner of headerExtent.
		/// </summary>
		internal void readExtMax(  )
		{
			readPair(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 10, "" ) ) {
					headerExtent.XMax = LorlaRel.RTL.__Global.DotStrToFloat(groupValue);
				}
				else if ( isPair ( 20, "" ) ) {
					headerExtent.YMax = LorlaRel.RTL.__Global.DotStrToFloat(groupValue);
				}
				else if ( isPair ( 30, "" ) ) {
					headerExtent.ZMax = LorlaRel.RTL.__Global.DotStrToFloat(groupValue);
					break ;
				}
				readPair(  ) ;
			}
		}

		/// <summary>
		/// Called on a "0 BLOCK" pair. It remembers the stream position just past that pair, walks
		/// to ENDBLK (in group 0 or 1), and stores the position under the first group-2 name seen.
		/// This lets readInsertEx seek back and replay the body later; the block's entities are
		/// only skipped here, not turned into shapes.
		/// </summary>
		internal void readBlock(  )
		{
			int startPos = (int)stream.Position ;
			bool first = true;
			while ( ! isEof && ! isPair ( 0, "ENDBLK" ) && ! isPair ( 1, "ENDBLK" ) ) {
				if ( first && isPair ( 2, "" ) ) {
					blockPositions.AddOrSetValue ( groupValue, startPos ) ;
					first = false;
				}
				readPair(  ) ;
			}
		}

		/// <summary>
		/// Top-level INSERT; the empty parent name means no block is excluded from replay.
		/// </summary>
		internal void readInsert(  )
		{
			readInsertEx ("") ;
		}

		/// <summary>
		/// Reads an INSERT's groups and builds its transform. It then replays the referenced
		/// block's entities in place by seeking to the position readBlock stored, and finally seeks
		/// back to just before the pair that ended the INSERT so the caller sees that pair. _parent
		/// names the block the caller is replaying, and an insert naming that same block is not
		/// replayed. blockMatrix and insertLayer are restored in finally, so neither an early
		/// return nor an exception in a nested block leaves them changed.
		/// </summary>
		internal void readInsertEx( String _parent )
		{
			long blockPos = 0;
			int returnPos ;
			double angle ;
			DRAROVEL_Point3D extrusion ;
			double [,] savedMatrix = new double [ 4, 4 ] ;
			int lastPos ;
			double [,] baseMatrix = new double [ 4, 4 ] ;
			DRAROVEL_Point3D basePoint ;
			bool baseRead ;
			String blockName = null;
			// Keeps the parent transform: it is composed onto this insert's matrix and restored on
			// exit.
			savedMatrix = blockMatrix ;
			try {
				extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
				insertScale = __Global.GisPoint3D ( 1, 1, 1 ) ;
				angle = 0 ;
				basePoint = __Global.GisPoint3D ( 0, 0, 0 ) ;
				baseRead = false;
				// Layer "0" is the default until a group 8 arrives.
				insertLayer = new String ( '0' , 1)  ;
				readPair(  ) ;
				// Only the first pair is tested against layer visibility. An insert on a hidden
				// layer is dropped whole, and the caller's catch-all branch skips its remaining
				// pairs.
				if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
					return ;
				// lastPos always holds the position from before the most recent readPair. After
				// the loop it therefore marks the start of the pair that ended the INSERT,
				// normally the next entity's group 0.
				lastPos = (int)stream.Position ;
				int color = 0 ;
				String lineType = "BYLAYER" ;
				while ( ! isEof && ! isPair ( 0, "" ) ) {
					if ( isPair ( 2, "" ) ) {
						blockName = groupValue;
					}
					else if ( isPair ( 8, "" ) ) {
						insertLayer = groupValue;
					}
					else if ( isPair ( 10, "" ) ) {
						insertPoint.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					else if ( isPair ( 20, "" ) ) {
						insertPoint.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					else if ( isPair ( 30, "" ) ) {
						insertPoint.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					else if ( isPair ( 41, "" ) ) {
						insertScale.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					else if ( isPair ( 42, "" ) ) {
						insertScale.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					else if ( isPair ( 43, "" ) ) {
						insertScale.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					else if ( isPair ( 50, "" ) ) {
						angle = LorlaRel.RTL.__Global.DegToRad ( LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ) ;
					}
					else if ( isPair ( 62, "" ) ) {
						color = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
					}
					else if ( isPair ( 6, "" ) ) {
						lineType = groupValue;
					}
					else if ( isPair ( 210, "" ) ) {
						extrusion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					else if ( isPair ( 220, "" ) ) {
						extrusion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					else if ( isPair ( 230, "" ) ) {
						extrusion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					lastPos = (int)stream.Position ;
					readPair(  ) ;
				}

				// The insert's own matrix is built first, and the saved parent matrix is then
				// composed onto it with La. This is how nested inserts accumulate.
				prepareBlockMatrix ( extrusion, insertScale, angle, insertPoint ) ;
				blockMatrix = __Global.La ( blockMatrix, savedMatrix ) ;
				// Position to return to once the block body has been replayed.
				returnPos = lastPos ;
				// An insert naming the block currently being replayed is not followed, which stops
				// direct self-reference. A name not found in blockPositions also skips the replay,
				// and only the transform work above remains.
				if ( blockName != _parent )
					if ( ( blockName != _parent ) && ( blockPositions.TryGetValue ( blockName, out blockPos ) ) ) {
						// Jumps to the block header; readPair then yields the first pair after "0
						// BLOCK".
						stream.Position = blockPos ;
						readPair(  ) ;
						// Raising blockDepth makes every prepareOcs call during the replay fold in
						// blockMatrix.
						blockDepth++ ;
						while ( ! isEof && ! isPair ( 0, "ENDBLK" ) ) {
							// The base point comes from the block header's groups 10/20/30. It is
							// complete once Z arrives, or once the first entity's group 0 appears
							// without a Z, in which case Z is 0. A matrix built by q2 from the
							// base point is then composed in front of blockMatrix, once per
							// replay.
							if ( ! baseRead ) {
								if ( isPair ( 10, "" ) ) {
									basePoint.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
								}
								else if ( isPair ( 20, "" ) ) {
									basePoint.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
								}
								else if ( isPair ( 30, "" ) ) {
									basePoint.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
									baseRead = true;
								}
								else if ( isPair ( 0, "" ) ) {
									basePoint.Z = 0 ;
									baseRead = true;
								}

								if ( baseRead ) {
									baseMatrix = __Global.H4(  ) ;
									baseMatrix = __Global.q2 ( basePoint ) ;
									blockMatrix = __Global.La ( baseMatrix, blockMatrix ) ;
								}
							}

							// Each replayed entity starts with no shape and lastColor 0, so the
							// insert-colour check below sees only what this entity set itself.
							currShape = null;
							lastColor = 0 ;
							if ( isPair ( 0, "POINT" ) ) {
								readPoint(  ) ;
							}
							else if ( isPair ( 0, "INSERT" ) ) {
								// Nested inserts recurse, with this block's name passed as the
								// parent.
								readInsertEx ( blockName ) ;
							}
							else if ( isPair ( 0, "TEXT" ) ) {
								readText(  ) ;
							}
							else if ( isPair ( 0, "MTEXT" ) ) {
								readText(  ) ;
							}
							else if ( isPair ( 0, "SOLID" ) ) {
								readSolid(  ) ;
							}
							else if ( isPair ( 0, "LINE" ) ) {
								readLine(  ) ;
							}
							else if ( isPair ( 0, "MLINE" ) ) {
								readMLine(  ) ;
							}
							else if ( isPair ( 0, "ARC" ) ) {
								readArc(  ) ;
							}
							else if ( isPair ( 0, "CIRCLE" ) ) {
								readCircle(  ) ;
							}
							else if ( isPair ( 0, "POLYLINE" ) ) {
								readPolyline(  ) ;
							}
							else if ( isPair ( 0, "LWPOLYLINE" ) ) {
								readLwPolyline(  ) ;
							}
							else if ( isPair ( 0, "HATCH" ) ) {
								readHatch(  ) ;
							}
							else if ( isPair ( 0, "3DFACE" ) ) {
								read3DFace(  ) ;
							}
							else if ( isPair ( 0, "SPLINE" ) ) {
								readSpline(  ) ;
							}
							else if ( isPair ( 0, "ELLIPSE" ) ) {
								readEllipse(  ) ;
							}
							else if ( isPair ( 0, "MPOLYGON" ) ) {
								readMPolygon(  ) ;
							}
							else {
								readPair(  ) ;
							}

							// An entity that set no colour of its own (lastColor still 0) takes
							// the insert's group-62 colour when that colour is a palette index
							// from 1 to 255. For example, insert colour 1 is applied to a LINE
							// that had no group 62.
							if ( currShape != null ) {
								if ( ( lastColor == 0 ) && ( color > 0 ) && ( color < 256 ) ) {
									setColor ( color ) ;
								}
							}
						}

						// Unwinds the depth and returns to the pair that ended the INSERT.
						// Re-reading that pair puts it back into groupCode/groupValue for the
						// caller's dispatch.
						blockDepth-- ;
						stream.Position = (long)returnPos ;
						readPair(  ) ;
					}
			} finally {
				// Runs on every exit path, including the early return for a hidden layer and any
				// exception.
				blockMatrix = savedMatrix;
				insertLayer = new String ( '0' , 1)  ;
			}
		}

		/// <summary>
		/// Called on a 1001 pair whose value is the application name. With handlers attached, it
		/// collects every following pair with code 1000 or more, as alternating code and value
		/// strings in one list, and raises ExtendedDataEvent with the application name and
		/// currShape. It leaves the first pair below 1000 current. Without handlers, ADE blocks go
		/// to readAdeData; any other application's block is stepped over by one readPair, and the
		/// calling entity loop then skips the rest as unknown pairs.
		/// </summary>
		internal void readExtendedData(  )
		{
			if ( extendedDataEvent != null ) {
				string code ;
				string appName = groupValue;
				LorlaRel.RTL.TStringList list = new LorlaRel.RTL.TStringList ( ) ;
				DRAROVEL_LayerDXFExtendedDataEventArgs args ;
				object obj ;
				try {
					readPair(  ) ;
					while ( ! isEof && ( groupCode >= 1000 ) ) {
						// Left-padding with spaces and then keeping the last four characters gives
						// a four-character code, so 1000 becomes "1000". The padding keeps the
						// start index of Copy non-negative.
						code = "     " + LorlaRel.RTL.__Global.IntToStr ( groupCode );
						list.Add ( LorlaRel.RTL.__Global.Copy ( code, ( ( code != null ) ? code.Length : 0 ) - 4, 4 ) ) ;
						list.Add ( groupValue ) ;
						readPair(  ) ;
					}

					args = new DRAROVEL_LayerDXFExtendedDataEventArgs ( appName, currShape, list ) ;
					// args and the list are handed to FreeObject once the handlers return, so
					// handlers must copy anything they want to keep.
					try {
						extendedDataEvent ( this , args ) ;
					} finally {
						obj = args;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
						args = (DRAROVEL_LayerDXFExtendedDataEventArgs)obj;
					}
				} finally {
					obj = list;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					list = (LorlaRel.RTL.TStringList)obj;
				}
			}
			else if ( groupValue == "ADE" ) {
				readAdeData(  ) ;
			}
			else {
				readPair(  ) ;
			}
		}

		/// <summary>
		/// Skips from a group-101 pair to the next group-0 pair. Because that pair ends the entity,
		/// the caller reads none of the entity's groups that follow a 101 marker.
		/// </summary>
		internal void skipSubclass(  )
		{
			readPair(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) )
				readPair(  ) ;
		}

		/// <summary>
		/// Reads the ADE attribute block that writeAttributes produces. Each 1000 value
		/// "name=value" becomes a string field, added to this layer and to every sublayer when
		/// missing, and the value is set on currShape. Reading stops on a closing "}" in group 1002
		/// or 1000 and steps past it. The opening 1002 "{" and the zero point groups are passed
		/// over because only group 1000 is handled.
		/// </summary>
		internal void readAdeData(  )
		{
			readPair(  ) ;
			while ( ! isEof && ! isPair ( 1002, new string ('}',1) ) && ! isPair ( 1000, new string ('}',1) ) ) {
				if ( isPair ( 1000, "" ) ) {
					DRAROVEL_LayerVector sub ;
					// Text before the first '=' is the field name and only the piece between the
					// first and second '=' is stored. A value without '=' only makes sure the
					// field exists.
					string[] tokens = groupValue.Split ( new char [] { '=' } ) ;
					if ( ( ( tokens != null ) ? tokens.Length : 0 ) > 0 ) {
						// Any failure while adding fields or setting the value is swallowed,
						// including the case where no shape is current, so one bad attribute does
						// not abort reading.
						try {
							if ( FindField ( tokens [ 0 ] ) < 0 ) {
								AddFieldInternal ( tokens [ 0 ], DRAROVEL_FieldType.String, 1, 0 ) ;
							}

							int count = SubLayers.Count ;
							for ( int i = 0 ; i < count ; i++ ) {
								sub = SubLayers [ i ] as DRAROVEL_LayerVector ;
								if ( sub.FindField ( tokens [ 0 ] ) < 0 ) {
									sub.AddFieldInternal ( tokens [ 0 ], DRAROVEL_FieldType.String, 1, 0 ) ;
								}
							}

							if ( ( ( tokens != null ) ? tokens.Length : 0 ) > 1 ) {
								currShape.SetField ( tokens [ 0 ], tokens [ 1 ] ) ;
							}
						} catch ( System.Exception ) {}
					}
				}

				readPair(  ) ;
			}

			if ( isPair ( 1002, new string ('}',1) ) || isPair ( 1000, new string ('}',1) ) )
				readPair(  ) ;
		}

		/// <summary>
		/// Reads a SOLID as a closed polygon. Like the other entity readers, it is called with the
		/// "0 SOLID" pair current, reads the pair after it, and returns at once, leaving that pair
		/// current, when that pair is a group 8 naming a hidden layer. Otherwise it creates
		/// currShape locked for projection and consumes pairs up to, but not including, the next
		/// group 0. That pair stays current so the caller's dispatch sees it without another
		/// readPair.
		/// </summary>
		internal void readSolid(  )
		{
			int count ;
			DRAROVEL_Point3D p1 = default(DRAROVEL_Point3D) ;
			DRAROVEL_Point3D p2 = default(DRAROVEL_Point3D) ;
			DRAROVEL_Point3D p3 = default(DRAROVEL_Point3D) ;
			DRAROVEL_Point3D p4 = default(DRAROVEL_Point3D) ;
			DRAROVEL_Point3D extrusion ;
			string layerName ;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			// count tracks how many corners got an X value, which decides how many corners the
			// ring receives.
			count = 0 ;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			currShape = CreateShape ( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				// Entity handles are read and ignored.
				if ( isPair ( 5, "" ) ) {
				}
				else if ( isPair ( 8, "" ) ) {
					layerName = groupValue;
					// Entities on layer "0" take the enclosing INSERT's layer; outside a block
					// that layer is "0" again.
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					// Moves the shape into the sublayer for its DXF layer, creating that sublayer
					// on first use.
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					p1.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					count++ ;
				}
				else if ( isPair ( 20, "" ) ) {
					p1.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					p1.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					currShape.SetField ( "DXF_ELEVATION", p1.Z ) ;
				}
				else if ( isPair ( 11, "" ) ) {
					p2.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					count++ ;
				}
				else if ( isPair ( 21, "" ) ) {
					p2.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 31, "" ) ) {
					p2.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 12, "" ) ) {
					p3.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					count++ ;
				}
				else if ( isPair ( 22, "" ) ) {
					p3.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 32, "" ) ) {
					p3.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 13, "" ) ) {
					p4.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					count++ ;
				}
				else if ( isPair ( 23, "" ) ) {
					p4.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 33, "" ) ) {
					p4.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 210, "" ) ) {
					extrusion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 220, "" ) ) {
					extrusion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 230, "" ) ) {
					extrusion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					readExtendedData(  ) ;
					// The helper has already left the next unhandled pair current, so the readPair
					// at the bottom of the loop must be skipped.
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			// The OCS matrix is built only now, after every extrusion group has been read.
			prepareOcs ( extrusion ) ;
			// Corners are added in the order 1, 2, 4, 3 and closed with corner 1 again. A
			// three-corner solid gives 1, 2, 3, 1, and a four-corner solid gives 1, 2, 4, 3, 1.
			if ( count >= 1 ) {
				currShape.AddPoint3D ( transformPoint ( p1 ) ) ;
			}
			if ( count >= 2 ) {
				currShape.AddPoint3D ( transformPoint ( p2 ) ) ;
			}
			if ( count >= 4 ) {
				currShape.AddPoint3D ( transformPoint ( p4 ) ) ;
			}
			if ( count >= 3 ) {
				currShape.AddPoint3D ( transformPoint ( p3 ) ) ;
			}
			if ( count >= 1 ) {
				currShape.AddPoint3D ( transformPoint ( p1 ) ) ;
			}

			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads a 3DFACE into a MultiPatch part of three or four corners. The fourth corner is
		/// dropped when it equals the third, which is the same form writeShape uses to store a
		/// triangle. The extrusion stays (0,0,1), so only an enclosing block transform moves the
		/// points. Group 70 is read into flags but does not affect the output.
		/// </summary>
		internal void read3DFace(  )
		{
			int count = 0;
			readPair(  ) ;
			DRAROVEL_Point3D p1 = default ( DRAROVEL_Point3D ), p2 = default ( DRAROVEL_Point3D ), p3 = default ( DRAROVEL_Point3D ), p4 = default ( DRAROVEL_Point3D );
			int flags = 0 ;
			DRAROVEL_Point3D extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			currShape = CreateShape ( DRAROVEL_ShapeType.MultiPatch, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
				}
				else if ( isPair ( 8, "" ) ) {
					string layerName = groupValue;
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					p1.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					count++ ;
				}
				else if ( isPair ( 20, "" ) ) {
					p1.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					p1.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					currShape.SetField ( "DXF_ELEVATION", p1.Z ) ;
				}
				else if ( isPair ( 11, "" ) ) {
					p2.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					count++ ;
				}
				else if ( isPair ( 21, "" ) ) {
					p2.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 31, "" ) ) {
					p2.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 12, "" ) ) {
					p3.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					count++ ;
				}
				else if ( isPair ( 22, "" ) ) {
					p3.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 32, "" ) ) {
					p3.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 13, "" ) ) {
					p4.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					count++ ;
				}
				else if ( isPair ( 23, "" ) ) {
					p4.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 33, "" ) ) {
					p4.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 70, "" ) ) {
					flags = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}

				readPair(  ) ;
			}

			prepareOcs ( extrusion ) ;
			// M values are zeroed before the corners are output.
			p1.M = 0 ;
			p2.M = 0 ;
			p3.M = 0 ;
			p4.M = 0 ;
			currShape.AddPoint3D ( transformPoint ( p1 ) ) ;
			currShape.AddPoint3D ( transformPoint ( p2 ) ) ;
			currShape.AddPoint3D ( transformPoint ( p3 ) ) ;
			if ( ! ( __Global.GisIsSamePoint3D ( p3, p4 ) ) ) {
				currShape.AddPoint3D ( transformPoint ( p4 ) ) ;
			}

			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads a LINE as a two-point arc shape, from the start point 10/20/30 and the end point
		/// 11/21/31. Groups 6 and 370 set line style and weight on the shape. setLineStyle receives
		/// whichever layer name group 8 gave most recently.
		/// </summary>
		internal void readLine(  )
		{
			DRAROVEL_Point3D p1 = default(DRAROVEL_Point3D) ;
			DRAROVEL_Point3D p2 = default(DRAROVEL_Point3D) ;
			DRAROVEL_Point3D extrusion ;
			String layerName = null ;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			currShape = CreateShape ( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
				}
				else if ( isPair ( 8, "" ) ) {
					layerName = groupValue;
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 6, "" ) ) {
					setLineStyle ( layerName, groupValue ) ;
				}
				else if ( isPair ( 370, "" ) ) {
					setLineWeight ( groupValue ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					p1.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 20, "" ) ) {
					p1.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					p1.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					currShape.SetField ( "DXF_ELEVATION", p1.Z ) ;
				}
				else if ( isPair ( 11, "" ) ) {
					p2.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 21, "" ) ) {
					p2.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 31, "" ) ) {
					p2.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			// LINE never reads extrusion groups, so this builds the default matrix plus any block
			// transform.
			prepareOcs ( extrusion ) ;
			currShape.AddPoint3D ( transformPoint ( p1 ) ) ;
			currShape.AddPoint3D ( transformPoint ( p2 ) ) ;
			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads an MLINE as one polyline: the start point from 10/20/30, followed by vertices from
		/// repeated 11/21/31 groups. Group 72 gives the vertex count and resizes the shared
		/// vertexes array. Each group 11 advances to the next slot, and coordinates beyond the
		/// count are dropped, so vertices that arrive before group 72 are not stored.
		/// </summary>
		internal void readMLine(  )
		{
			DRAROVEL_Point3D start = default(DRAROVEL_Point3D) ;
			DRAROVEL_Point3D extrusion ;
			int count ,idx ;
			String layerName = null ;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			idx = -1;
			count = 0 ;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			currShape = CreateShape ( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
				}
				else if ( isPair ( 8, "" ) ) {
					layerName = groupValue;
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 6, "" ) ) {
					setLineStyle ( layerName, groupValue ) ;
				}
				else if ( isPair ( 370, "" ) ) {
					setLineWeight ( groupValue ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					start.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 20, "" ) ) {
					start.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					start.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					currShape.SetField ( "DXF_ELEVATION", start.Z ) ;
				}
				else if ( isPair ( 11, "" ) ) {
					// idx starts at -1 so the first group 11 fills slot 0.
					idx ++ ;
					if ( idx < count ) {
						vertexes [ idx ].X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
				}
				else if ( isPair ( 21, "" ) ) {
					if ( idx < count ) {
						vertexes [ idx ].Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
				}
				else if ( isPair ( 31, "" ) ) {
					if ( idx < count ) {
						vertexes [ idx ].Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
				}
				else if ( isPair ( 72, "" ) ) {
					count = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
					System.Array.Resize<DRAROVEL_Point3D>(ref vertexes, count);
				}

				readPair(  ) ;
			}

			prepareOcs ( extrusion ) ;
			currShape.AddPoint3D ( transformPoint ( start ) ) ;
			for ( idx = 0 ; idx < count ; idx++ ) {
				currShape.AddPoint3D ( transformPoint ( vertexes [ idx ] ) ) ;
			}

			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads an ARC (centre, radius, and start and end angles in degrees) and draws it with
		/// addEllipticArc using equal radii. The sweep always runs forward from start to end: start
		/// 350 and end 10 give 10 - 350 + 360 = 20 degrees.
		/// </summary>
		internal void readArc(  )
		{
			DRAROVEL_Point3D center ;
			double startAngle ,stopAngle ,sweep ,radius ;
			DRAROVEL_Point3D extrusion ;
			String layerName = null;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			startAngle = 0 ;
			stopAngle = 0 ;
			radius = 0 ;
			center = __Global.GisPoint3D ( 0, 0, 0, 0 ) ;
			currShape = CreateShape ( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
				}
				else if ( isPair ( 8, "" ) ) {
					layerName = groupValue;
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 6, "" ) ) {
					setLineStyle ( layerName, groupValue ) ;
				}
				else if ( isPair ( 370, "" ) ) {
					setLineWeight ( groupValue ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					center.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 20, "" ) ) {
					center.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					center.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					currShape.SetField ( "DXF_ELEVATION", center.Z ) ;
				}
				else if ( isPair ( 40, "" ) ) {
					radius = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 50, "" ) ) {
					startAngle = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 51, "" ) ) {
					stopAngle = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 210, "" ) ) {
					extrusion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 220, "" ) ) {
					extrusion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 230, "" ) ) {
					extrusion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			prepareOcs ( extrusion ) ;
			if ( startAngle > stopAngle ) {
				sweep = stopAngle - startAngle + 360 ;
			}
			else
				sweep = stopAngle - startAngle ;

			addEllipticArc ( center, radius, radius, LorlaRel.RTL.__Global.DegToRad ( startAngle ), LorlaRel.RTL.__Global.DegToRad ( sweep ) ) ;
			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads an ELLIPSE: its centre, the major-axis end given relative to the centre (groups
		/// 11/21/31), the minor-to-major ratio (40), and start and end parameters in radians
		/// (41/42). One point is generated for each whole degree of parameter between the rounded
		/// bounds, plus the exact start and end. Each point is rotated to the major-axis direction
		/// around the centre and then passed through transformPoint.
		/// </summary>
		internal void readEllipse(  )
		{
			DRAROVEL_Point3D center ;
			DRAROVEL_Point3D majorEnd = default(DRAROVEL_Point3D) ;
			DRAROVEL_Point3D extrusion ;
			double ratio ,startParam ,endParam ;
			String layerName = null ;
			double start ,stop ,param ,majorLen ,minorLen ,rotation ;
			int step ;
			DRAROVEL_Point3D ptg ;
			int startDeg ,stopDeg ;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			startParam = 0 ;
			endParam = 0 ;
			ratio = 0 ;
			center = __Global.GisPoint3D ( 0, 0, 0, 0 ) ;
			currShape = CreateShape ( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
				}
				else if ( isPair ( 8, "" ) ) {
					layerName = groupValue;
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 6, "" ) ) {
					setLineStyle ( layerName, groupValue ) ;
				}
				else if ( isPair ( 370, "" ) ) {
					setLineWeight ( groupValue ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					center.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 11, "" ) ) {
					// Adding the centre turns the relative axis vector into an absolute end point,
					// using the centre coordinate read so far.
					majorEnd.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) + center.X ;
				}
				else if ( isPair ( 20, "" ) ) {
					center.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) + center.Y ;
				}
				else if ( isPair ( 21, "" ) ) {
					majorEnd.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) + center.Y ;
				}
				else if ( isPair ( 30, "" ) ) {
					center.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					currShape.SetField ( "DXF_ELEVATION", center.Z ) ;
				}
				else if ( isPair ( 31, "" ) ) {
					majorEnd.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) + center.Z ;
				}
				else if ( isPair ( 40, "" ) ) {
					ratio = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 41, "" ) ) {
					startParam = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 42, "" ) ) {
					endParam = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 210, "" ) ) {
					extrusion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 220, "" ) ) {
					extrusion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 230, "" ) ) {
					extrusion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			prepareOcs ( extrusion ) ;
			// A range that wraps past 2π is lifted so the arc still runs forward: start 5.5 and
			// end 0.5 become start 5.5 and end 0.5 + 2π.
			if ( startParam > endParam ) {
				endParam += 6.283185307179586 ;
			}

			start = startParam ;
			stop = endParam ;
			// Whole-degree bounds for the loops below. Parameters 0 and π/2 give 0 and 90, so
			// points are made at 0, at 1 through 90 degrees, and finally at the exact end.
			startDeg = (int)( LorlaRel.RTL.__Global.RoundS ( ( ( start * 180 ) / 3.141592653589793 ) ) ) ;
			stopDeg = (int)( LorlaRel.RTL.__Global.RoundS ( ( ( stop * 180 ) / 3.141592653589793 ) ) ) ;
			if ( ! ( __Global.GisIsSamePoint3D ( extrusion, __Global.GisPoint3D ( 0, 0, 1 ) ) ) ) {
				center = transformPoint ( center ) ;
				majorEnd = transformPoint ( majorEnd ) ;
			}

			// Axis lengths come from the centre-to-end distance and the ratio: an axis end 10
			// units away with ratio 0.5 gives 10 and 5.
			majorLen = __Global.GisPoint2Point3D ( center, majorEnd ) ;
			minorLen = majorLen * ratio ;
			// rotation is the direction of the major axis; rotatePoint uses it to turn each point
			// out of ellipse-local coordinates.
			rotation = LorlaRel.RTL.__Global.ArcTan2 ( majorEnd.Y - center.Y, majorEnd.X - center.X ) ;
			if ( start <= stop ) {
				param = start ;
				ptg = __Global.GisPoint3D ( majorLen * LorlaRel.RTL.__Global.Cos ( param ), minorLen * LorlaRel.RTL.__Global.Sin ( param ), 0 ) ;
				rotatePoint ( ref ptg ,center ,rotation ) ;
				currShape.AddPoint3D(transformPoint ( ptg )) ;
				for ( step = 1 ; step <= stopDeg - startDeg ; step++ ) {
					param = ( ( startDeg + step ) * 3.141592653589793 ) / 180 ;
					ptg = __Global.GisPoint3D ( majorLen * LorlaRel.RTL.__Global.Cos ( param ), minorLen * LorlaRel.RTL.__Global.Sin ( param ), 0 ) ;
					rotatePoint ( ref ptg ,center ,rotation ) ;
					currShape.AddPoint3D(transformPoint ( ptg )) ;
				}

				param = stop ;
				ptg = __Global.GisPoint3D ( majorLen * LorlaRel.RTL.__Global.Cos ( param ), minorLen * LorlaRel.RTL.__Global.Sin ( param ), 0 ) ;
				rotatePoint ( ref ptg ,center ,rotation ) ;
				currShape.AddPoint3D(transformPoint ( ptg )) ;
			}
			else {
				// Wrap-around walk: degrees from startDeg + 1 up to 359, then 1 through stopDeg
				// counted from zero, bracketed by the exact start and stop points.
				param = start ;
				ptg = __Global.GisPoint3D ( majorLen * LorlaRel.RTL.__Global.Cos ( param ), minorLen * LorlaRel.RTL.__Global.Sin ( param ), 0 ) ;
				rotatePoint ( ref ptg ,center ,rotation ) ;
				currShape.AddPoint3D(transformPoint ( ptg )) ;
				for ( step = 1 ; step <= ( 360 - startDeg ) - 1 ; step++ ) {
					param = ( ( startDeg + step ) * 3.141592653589793 ) / 180 ;
					ptg = __Global.GisPoint3D ( majorLen * LorlaRel.RTL.__Global.Cos ( param ), minorLen * LorlaRel.RTL.__Global.Sin ( param ), 0 ) ;
					rotatePoint ( ref ptg ,center ,rotation ) ;
					currShape.AddPoint3D(transformPoint ( ptg )) ;
				}

				for ( step = 360 - startDeg + 1 ; step <= ( 360 - startDeg ) + stopDeg ; step++ ) {
					param = ( ( step - ( 360 - startDeg ) ) * 3.141592653589793 ) / 180 ;
					ptg = __Global.GisPoint3D ( majorLen * LorlaRel.RTL.__Global.Cos ( param ), minorLen * LorlaRel.RTL.__Global.Sin ( param ), 0 ) ;
					rotatePoint ( ref ptg ,center ,rotation ) ;
					currShape.AddPoint3D(transformPoint ( ptg )) ;
				}

				param = stop ;
				ptg = __Global.GisPoint3D ( majorLen * LorlaRel.RTL.__Global.Cos ( param ), minorLen * LorlaRel.RTL.__Global.Sin ( param ), 0 ) ;
				rotatePoint ( ref ptg ,center ,rotation ) ;
				currShape.AddPoint3D(transformPoint ( ptg )) ;
			}

			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads a CIRCLE and draws it as a ring of 90 points. After transformation, the centre and
		/// radius are recomputed from the transformed corners (centre ± radius on each axis): the
		/// new centre is their midpoint and the new radius is half their X span, so an X scale from
		/// an insert sets the radius. Points then run from angle π/2 in 89 equal steps of 2π/89.
		/// The first point is (cx + r, cy), and the last lands on it again, closing the ring.
		/// </summary>
		internal void readCircle(  )
		{
			int idx ;
			DRAROVEL_Point3D center ;
			DRAROVEL_Point3D pmin ;
			DRAROVEL_Point3D pmax ;
			double angle ,step ;
			int segments ;
			double radius ,fullAngle ,dx ,dy ;
			DRAROVEL_Point3D extrusion ;
			String layerName = null;
			double sinVal = 0 ;
			double cosVal = 0 ;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			angle = 0 ;
			radius = 0 ;
			center = __Global.GisPoint3D ( 0, 0, 0, 0 ) ;
			currShape = CreateShape ( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
				}
				else if ( isPair ( 8, "" ) ) {
					layerName = groupValue;
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 6, "" ) ) {
					setLineStyle ( layerName, groupValue ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					center.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 20, "" ) ) {
					center.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					center.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					currShape.SetField ( "DXF_ELEVATION", center.Z ) ;
				}
				else if ( isPair ( 40, "" ) ) {
					radius = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 210, "" ) ) {
					extrusion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 220, "" ) ) {
					extrusion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 230, "" ) ) {
					extrusion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			prepareOcs ( extrusion ) ;
			pmin = transformPoint ( __Global.GisPoint3D ( center.X - radius, center.Y - radius, center.Z - radius ) ) ;
			pmax = transformPoint ( __Global.GisPoint3D ( center.X + radius, center.Y + radius, center.Z + radius ) ) ;
			center = transformPoint ( center ) ;
			center = __Global.GisPoint3D ( pmin.X + ( ( pmax.X - pmin.X ) / 2 ), pmin.Y + ( ( pmax.Y - pmin.Y ) / 2 ), pmin.Z + ( ( pmax.Z - pmin.Z ) / 2 ) ) ;
			radius = LorlaRel.RTL.__Global.Abs ( pmax.X - pmin.X ) / 2 ;
			fullAngle = 6.283185307179586 ;
			segments = 89;
			step = LorlaRel.RTL.__Global.Abs ( fullAngle ) / segments ;
			angle += 1.5707963267948966 ;
			for ( idx = 0 ; idx <= segments ; idx++ ) {
				LorlaRel.RTL.__Global.SinCos ( angle, ref sinVal, ref cosVal ) ;
				dy = radius * cosVal ;
				dx = radius * sinVal ;
				// These points are already in transformed coordinates, so transformPoint is not
				// applied again.
				currShape.AddPoint3D(__Global.GisPoint3D ( center.X + dx, center.Y - dy, center.Z )) ;
				angle += step ;
			}

			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads a POINT into a single-point shape, applying its extrusion and any block transform.
		/// </summary>
		internal void readPoint(  )
		{
			DRAROVEL_Point3D ptg ;
			DRAROVEL_Point3D extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			ptg = __Global.GisPoint3D ( 0, 0, 0, 0 ) ;
			currShape = CreateShape ( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
				}
				else if ( isPair ( 8, "" ) ) {
					string layerName = groupValue;
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					ptg.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 20, "" ) ) {
					ptg.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					ptg.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					currShape.SetField ( "DXF_ELEVATION", ptg.Z ) ;
				}
				else if ( isPair ( 210, "" ) ) {
					extrusion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 220, "" ) ) {
					extrusion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 230, "" ) ) {
					extrusion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			prepareOcs ( extrusion ) ;
			currShape.AddPoint3D ( transformPoint ( ptg ) ) ;
			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads TEXT, MTEXT and ATTRIB into a point shape labelled from the DXF_LABEL field. Group
		/// 1 is parsed by parseMText into tagged label text. Group 40 sets DXF_LABEL_HEIGHT and a
		/// font size, group 50 the rotation, and groups 72/73/74 the alignment codes that
		/// labelPosition turns into a label position.
		/// </summary>
		internal void readText(  )
		{
			T_TextState state = new T_TextState();
			state.owner = this;
			DRAROVEL_Point3D insertion = default(DRAROVEL_Point3D) ;
			DRAROVEL_Point3D alignPoint = __Global.GisPoint3D ( 0, 0, 1 ) ;
			DRAROVEL_Point3D extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			state.vpos = 0 ;
			state.hpos = 0 ;
			string entityName ;
			double angle ;
			string handle ;
			// The entity name is captured before readPair replaces groupValue; it decides the
			// MTEXT branch below.
			entityName = groupValue;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			currShape = CreateShape ( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
					handle = groupValue;
				}
				else if ( isPair ( 8, "" ) ) {
					string layerName = groupValue;
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					insertion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 20, "" ) ) {
					insertion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					insertion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					currShape.SetField ( "DXF_ELEVATION", insertion.Z ) ;
				}
				else if ( isPair ( 11, "" ) ) {
					alignPoint.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 21, "" ) ) {
					alignPoint.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 31, "" ) ) {
					alignPoint.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 1, "" ) ) {
					currShape.SetField ( "DXF_LABEL", parseMText(ref state) ) ;
					currShape.Params.Labels.Field = "DXF_LABEL";
				}
				else if ( isPair ( 50, "" ) ) {
					// Label rotation is the negated angle in radians, while DXF_LABEL_ANGLE keeps
					// the degrees as read.
					currShape.Params.Labels.Rotate = -( LorlaRel.RTL.__Global.DegToRad ( LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ) ) ;
					currShape.SetField ( "DXF_LABEL_ANGLE", LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ) ;
				}
				else if ( isPair ( 40, "" ) ) {
					currShape.SetField ( "DXF_LABEL_HEIGHT", LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ) ;
					// The font size is 70% of the text height in map units: height 2.5 gives
					// "SIZE:1.75mu".
					currShape.Params.Labels.FontSizeAsText = "SIZE:" + LorlaRel.RTL.__Global.DotFloatToStr ( ( LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) * 7 ) / 10 ) + "mu";
					currShape.Params.Labels.Width = -999999;
				}
				else if ( isPair ( 72, "" ) ) {
					state.hpos = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 73, "" ) ) {
					state.vpos = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 74, "" ) ) {
					// Group 74 is stored as the vertical alignment too, so when both 73 and 74
					// appear the later one wins.
					state.vpos = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			// The position is fixed from the alignment codes read above before any geometry is
			// added.
			currShape.Params.Labels.Position = labelPosition(ref state) ;
			prepareOcs ( extrusion ) ;
			// An MTEXT without a group-50 rotation takes its angle from the direction vector in
			// 11/21. A vector with |X| under 1e-6 gives π/2 when Y is positive and 3π/2 otherwise.
			// Any other vector gives arctan(Y/X); for example, (1,1) gives π/4.
			if ( entityName == "MTEXT" ) {
				if ( ( currShape.Params.Labels.Rotate == 0 ) && ( ( alignPoint.X != 0 ) || ( alignPoint.Y != 0 ) ) ) {
					if ( LorlaRel.RTL.__Global.Abs ( alignPoint.X ) < 1e-6 ) {
						if ( alignPoint.Y > 0 ) {
							angle = 1.5707963267948966 ;
						}
						else
							angle = 4.71238898038469 ;
					}
					else
						angle = LorlaRel.RTL.__Global.ArcTan ( alignPoint.Y / alignPoint.X ) ;

					currShape.Params.Labels.Rotate = -( angle ) ;
					currShape.SetField ( "DXF_LABEL_ANGLE", LorlaRel.RTL.__Global.RadToDeg ( angle ) ) ;
				}

				currShape.AddPoint3D ( transformPoint ( insertion ) ) ;
			}
			else if ( ( ( state.hpos != 0 ) || ( state.vpos != 0 ) ) && ( ( alignPoint.X != 0 ) && ( alignPoint.Y != 0 ) ) ) {
				currShape.AddPoint3D ( transformPoint ( alignPoint ) ) ;
			}
			else
				currShape.AddPoint3D ( transformPoint ( insertion ) ) ;

			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads a SPLINE. Control points (10/20/30), fit points (11/21/31), knots (40) and weights
		/// (41) are collected as they arrive, each array growing by one when the index passes its
		/// length; groups 72–74 presize the knot, control and fit arrays. Points are transformed as
		/// they are read, which is why prepareOcs runs before the loop. With fit points, the line
		/// through them is smoothed by Smooth(25, false). Otherwise TDWG_BSplineInterpolator
		/// samples the curve, and the raw control polygon is used when Prepare fails.
		/// </summary>
		internal void readSpline(  )
		{
			DRAROVEL_Point3D startTangent = default(DRAROVEL_Point3D) ,endTangent = default(DRAROVEL_Point3D) ,ctrl = default(DRAROVEL_Point3D) ,fit = default(DRAROVEL_Point3D) ,extrusion ,ptg ;
			int fitCount ;
			DRAROVEL_Point3D [] fitPoints = null;
			int fitIdx ,ctrlCount ,ctrlIdx ;
			DRAROVEL_Point3D [] ctrlPoints = null;
			int knotCount ,knotIdx ;
			double [] knots = null ;
			int weightIdx ;
			double [] weights = null ;
			ctrlIdx = 0 ;
			fitIdx = 0 ;
			knotIdx = 0 ;
			weightIdx = 0 ;
			fitCount = 0 ;
			ctrlCount = 0 ;
			knotCount = 0 ;
			double value ,param ;
			string layerName ;
			int i ;
			int flags ;
			int degree = -1 ;
			flags = 0 ;
			readPair(  ) ;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			currShape = CreateShape ( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
			currShape.Lock( DRAROVEL_Lock.Projection ) ;
			currShape.AddPart(  ) ;
			prepareOcs ( extrusion ) ;
			TDWG_BSplineInterpolator spline ;
			int newLen ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
				}
				else if ( isPair ( 8, "" ) ) {
					layerName = groupValue;
					if ( layerName == new string ('0',1) ) {
						layerName = insertLayer;
					}
					currShape.SetField ( "DXF_LAYER", layerName ) ;
					currShape.Layer = getSubLayer ( layerName ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					setColor ( LorlaRel.RTL.__Global.StrToInt ( groupValue ) ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					ctrl.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 20, "" ) ) {
					ctrl.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					ctrl.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					// A control point is stored only when its Z group arrives, so a point lacking
					// group 30 is not added.
					if ( ctrlIdx >= ( ( ctrlPoints != null ) ? ctrlPoints.Length : 0 ) ) {
						newLen = ctrlIdx + 1;
						System.Array.Resize<DRAROVEL_Point3D>(ref ctrlPoints, newLen);
					}

					ctrlPoints [ ctrlIdx ] = transformPoint ( ctrl ) ;
					ctrlIdx ++ ;
				}
				else if ( isPair ( 11, "" ) ) {
					fit.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 21, "" ) ) {
					fit.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 31, "" ) ) {
					fit.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					if ( fitIdx >= ( ( fitPoints != null ) ? fitPoints.Length : 0 ) ) {
						newLen = fitIdx + 1;
						System.Array.Resize<DRAROVEL_Point3D>(ref fitPoints, newLen);
					}

					fitPoints [ fitIdx ] = transformPoint ( fit ) ;
					fitIdx ++ ;
				}
				else if ( isPair ( 12, "" ) ) {
					startTangent.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 22, "" ) ) {
					startTangent.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 32, "" ) ) {
					startTangent.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 13, "" ) ) {
					endTangent.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 23, "" ) ) {
					endTangent.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 33, "" ) ) {
					endTangent.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 40, "" ) ) {
					value = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					if ( knotIdx >= ( ( knots != null ) ? knots.Length : 0 ) ) {
						newLen = knotIdx + 1;
						System.Array.Resize<double>(ref knots, newLen);
					}

					knots [ knotIdx ] = value ;
					knotIdx ++ ;
				}
				else if ( isPair ( 41, "" ) ) {
					value = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					if ( weightIdx >= ( ( weights != null ) ? weights.Length : 0 ) ) {
						newLen = weightIdx + 1;
						System.Array.Resize<double>(ref weights, newLen);
					}

					weights [ weightIdx ] = value ;
					weightIdx ++ ;
				}
				else if ( isPair ( 70, "" ) ) {
					flags = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 71, "" ) ) {
					degree = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 72, "" ) ) {
					knotCount = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
					System.Array.Resize<double>(ref knots, knotCount);
				}
				else if ( isPair ( 73, "" ) ) {
					ctrlCount = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
					System.Array.Resize<DRAROVEL_Point3D>(ref ctrlPoints, ctrlCount);
				}
				else if ( isPair ( 74, "" ) ) {
					fitCount = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
					System.Array.Resize<DRAROVEL_Point3D>(ref fitPoints, fitCount);
				}
				else if ( isPair ( 1001, "" ) ) {
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			// fitCount comes only from group 74, so fit points are used only when the file
			// declares how many there are.
			if ( fitCount > 0 ) {
				for ( i = 0 ; i < fitCount ; i++ ) {
					currShape.AddPoint3D ( fitPoints [ i ] ) ;
				}

				currShape.Smooth ( 25, false ) ;
			}
			else {
				spline = new TDWG_BSplineInterpolator(  ) ;
				try {
					// Missing knots or weights are passed as null.
					if ( spline.Prepare ( degree,
										  ctrlPoints == null ? new LorlaRel.RTL.TList<DRAROVEL_Point3D>() : new LorlaRel.RTL.TList<DRAROVEL_Point3D>( ctrlPoints ),
										  knots == null ? null : new LorlaRel.RTL.TList<double>( knots ),
										  weights == null ? null : new LorlaRel.RTL.TList<double>( weights ) ) ) {
						// The curve is bracketed by its first and last control points, with
						// samples in between at parameters 0, 0.04, 0.08 and so on while below 1.
						currShape.AddPoint3D ( ctrlPoints [ 0 ] ) ;
						for ( param = 0 ; param < 1 ; param += 0.04 ) {
							ptg = spline.InterpolatePoint ( param ) ;
							currShape.AddPoint3D ( ptg ) ;
						}

						currShape.AddPoint3D ( ctrlPoints [ ctrlCount - 1 ] ) ;
					}
					else {
						for ( i = 0 ; i < ctrlCount ; i++ ) {
							currShape.AddPoint3D ( ctrlPoints [ i ] ) ;
						}
					}
				} finally {
					object obj = spline;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					spline = (TDWG_BSplineInterpolator)obj;
				}
			}

			currShape.Unlock(  ) ;
		}

		/// <summary>
		/// Reads a POLYLINE and its VERTEX/SEQEND sequence. Header groups go into a
		/// T_PolylineState, and preparePolylineShape creates the shape lazily, early if XDATA needs
		/// a shape to attach to. After the header, readVertex reads every VERTEX into the shared
		/// vertexes and faces arrays, and the SEQEND and its groups are skipped. The vertices are
		/// then emitted as a polygon mesh (flag 16), a polyface (flag 64), or a plain polyline
		/// whose vertex M values carry bulges.
		/// </summary>
		internal void readPolyline(  )
		{
			T_PolylineState state = new T_PolylineState();
			state.owner = this;
			state.extr = __Global.GisPoint3D ( 0, 0, 1 ) ;
			currShape = null;
			state.attr = 0 ;
			string handle = "" ;
			state.layername = "";
			state.color = 0 ;
			state.elev = 0 ;
			int meshM ,meshN ,smoothM ,smoothN ,idx ,count ;
			meshM = 0 ;
			meshN = 0 ;
			smoothM = 0 ;
			smoothN = 0 ;
			// The shared vertex and face arrays are emptied so data from the previous polyline
			// cannot carry over.
			System.Array.Resize<DRAROVEL_Point3D>(ref vertexes, 0);
			System.Array.Resize<int[]>(ref faces, 0);
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			readPair(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
					handle = groupValue;
				}
				else if ( isPair ( 8, "" ) ) {
					state.layername = groupValue;
					if ( state.layername == new string ('0',1) ) {
						state.layername = insertLayer;
					}
				}
				else if ( isPair ( 62, "" ) ) {
					state.color = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 6, "" ) ) {
					state.lstyle = groupValue;
				}
				else if ( isPair ( 370, "" ) ) {
					state.lweight = groupValue;
				}
				else if ( isPair ( 30, "" ) ) {
					state.elev = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 210, "" ) ) {
					state.extr.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 220, "" ) ) {
					state.extr.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 230, "" ) ) {
					state.extr.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 70, "" ) ) {
					state.attr = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 71, "" ) ) {
					meshM = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 72, "" ) ) {
					meshN = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 73, "" ) ) {
					smoothM = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 74, "" ) ) {
					smoothN = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					// XDATA may set fields on the shape, so the shape is created now from the
					// header groups seen so far.
					preparePolylineShape(ref state) ;
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			// The header's extrusion applies to every vertex that follows.
			prepareOcs ( state.extr ) ;
			// Each readVertex call stops on the next group-0 pair, which is the next VERTEX or the
			// SEQEND.
			while ( ! isEof && ! isPair ( 0, "SEQEND" ) ) {
				if ( isPair ( 0, "VERTEX" ) ) {
					readVertex ( state.elev ) ;
				}
			}

			// Skips the SEQEND's own groups up to the next entity.
			readPair(  ) ;
			while ( ! isEof && ! isPair ( 0, "" ) )
				readPair(  ) ;

			if ( ( ( vertexes != null ) ? vertexes.Length : 0 ) > 0 ) {
				// Polygon mesh: meshM rows of meshN vertices stored row by row, with vertex (m, n)
				// at index m*meshN + n; for meshN 3, (1,2) is index 5. Each vertex emits an edge
				// to the vertex below it and one to its right, as point pairs. The last row links
				// back to row 0 when flag 1 is set, and the last column links to column 0 when
				// flag 32 is set. Sizes from 73/74 replace those from 71/72 when non-zero.
				if ( ( state.attr & 16 ) != 0 ) {
					preparePolylineShape(ref state) ;
					if ( smoothM != 0 ) {
						meshM = smoothM;
					}
					if ( smoothN != 0 ) {
						meshN = smoothN;
					}

					currShape.AddPart(  ) ;
					for ( int m = 0 ; m < meshM ; m++ ) {
						for ( int n = 0 ; n < meshN ; n++ ) {
							if ( m < ( meshM - 1 ) ) {
								currShape.AddPoint3D ( transformPoint ( vertexes [ ( m * meshN ) + n ] ) ) ;
								currShape.AddPoint3D ( transformPoint ( vertexes [ ( ( m + 1 ) * meshN ) + n ] ) ) ;
							}
							else if ( ( state.attr & 1 ) == 1 ) {
								currShape.AddPoint3D ( transformPoint ( vertexes [ ( m * meshN ) + n ] ) ) ;
								currShape.AddPoint3D ( transformPoint ( vertexes [ n ] ) ) ;
							}

							if ( n < ( meshN - 1 ) ) {
								currShape.AddPoint3D ( transformPoint ( vertexes [ ( m * meshN ) + n ] ) ) ;
								currShape.AddPoint3D ( transformPoint ( vertexes [ ( ( m * meshN ) + n ) + 1 ] ) ) ;
							}
							else if ( ( state.attr & 32 ) == 32 ) {
								currShape.AddPoint3D ( transformPoint ( vertexes [ ( m * meshN ) + n ] ) ) ;
								currShape.AddPoint3D ( transformPoint ( vertexes [ m * meshN ] ) ) ;
							}
						}
					}
				}
				else if ( ( state.attr & 64 ) == 64 ) {
					// Polyface: each face holds up to four 1-based vertex numbers, used as
					// absolute values. A face whose first or second number is 0 is skipped, and
					// every other face becomes its own part.
					preparePolylineShape(ref state) ;
					count = ( faces != null ) ? faces.Length : 0 ;
					for ( idx = 0 ; idx < count ; idx++ ) {
						if ( ( faces [ idx ] [ 0 ] == 0 ) || ( faces [ idx ] [ 1 ] == 0 ) ) {
						}
						else {
							currShape.AddPart(  ) ;
							if ( faces [ idx ] [ 0 ] != 0 ) {
								currShape.AddPoint3D ( transformPoint ( vertexes [ LorlaRel.RTL.__Global.Abs ( faces [ idx ] [ 0 ] ) - 1 ] ) ) ;
							}
							if ( faces [ idx ] [ 1 ] != 0 ) {
								currShape.AddPoint3D ( transformPoint ( vertexes [ LorlaRel.RTL.__Global.Abs ( faces [ idx ] [ 1 ] ) - 1 ] ) ) ;
							}
							if ( faces [ idx ] [ 2 ] != 0 ) {
								currShape.AddPoint3D ( transformPoint ( vertexes [ LorlaRel.RTL.__Global.Abs ( faces [ idx ] [ 2 ] ) - 1 ] ) ) ;
							}
							if ( faces [ idx ] [ 3 ] != 0 ) {
								currShape.AddPoint3D ( transformPoint ( vertexes [ LorlaRel.RTL.__Global.Abs ( faces [ idx ] [ 3 ] ) - 1 ] ) ) ;
							}
						}
					}
				}
				else {
					// Plain polyline: a vertex with a non-zero M (bulge) is expanded by addBulge
					// into the arc to the next vertex, while zero-bulge vertices and the last
					// vertex are added as points.
					preparePolylineShape(ref state) ;
					currShape.AddPart(  ) ;
					idx = 0 ;
					count = ( vertexes != null ) ? vertexes.Length : 0 ;
					while ( idx < count ) {
						if ( vertexes [ idx ].M == 0 ) {
							currShape.AddPoint3D ( transformPoint ( vertexes [ idx ] ) ) ;
							idx++ ;
						}
						else if ( idx >= ( count - 1 ) ) {
							currShape.AddPoint3D ( transformPoint ( vertexes [ idx ] ) ) ;
							idx++ ;
						}
						else {
							addBulge ( vertexes [ idx ], vertexes [ idx + 1 ] ) ;
							idx++ ;
						}
					}
				}
			}

			// currShape may still be null when no vertices were read, so Unlock is guarded.
			if ( currShape != null ) {
				currShape.Unlock(  ) ;
			}
		}

		/// <summary>
		/// Reads one VERTEX after its "0 VERTEX" pair. Coordinates go into ptg, the bulge (42) into
		/// its M value, and a non-zero polyline elevation replaces Z. The vertex is appended unless
		/// its flags equal exactly 16. A group 70 value without bit 64 appends a new four-slot face
		/// record, and groups 71–74 write into the last face record.
		/// </summary>
		internal void readVertex( double _elevation )
		{
			readPair(  ) ;
			DRAROVEL_Point3D ptg = __Global.GisPoint3D ( 0, 0, 0, 0 ) ;
			int flags = 0 ;
			int newLen ;
			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 10, "" ) ) {
					ptg.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 20, "" ) ) {
					ptg.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 30, "" ) ) {
					ptg.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 42, "" ) ) {
					// A bulge that fails to parse leaves M at 0, so that vertex is drawn straight.
					try {
						ptg.M = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					} catch ( System.Exception ) {}
				}
				else if ( isPair ( 70, "" ) ) {
					flags = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
					if ( ( flags & 64 ) == 0 ) {
						newLen = ( ( faces != null ) ? faces.Length : 0 ) + 1 ;
						int i ;
						int oldLen = 0 ;
						if ( faces != null ) {
							oldLen = faces.Length ;
						}

						// When the earlier face records do not have four slots, every record is
						// resized to four, not only the new one.
						if ( oldLen > 0 ) {
							if ( faces [ 0 ].Length != 4 ) {
								oldLen = 0 ;
							}
						}

						System.Array.Resize<int[]>(ref faces, newLen);
						for ( i = oldLen ; i <= newLen - 1 ; i++ )
							System.Array.Resize<int>(ref faces[i], 4);
					}
				}
				else if ( isPair ( 71, "" ) ) {
					// Face number groups always write into the most recently added face record.
					faces [ ( ( faces != null ) ? faces.Length : 0 ) - 1 ] [ 0 ] = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 72, "" ) ) {
					faces [ ( ( faces != null ) ? faces.Length : 0 ) - 1 ] [ 1 ] = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 73, "" ) ) {
					faces [ ( ( faces != null ) ? faces.Length : 0 ) - 1 ] [ 2 ] = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 74, "" ) ) {
					faces [ ( ( faces != null ) ? faces.Length : 0 ) - 1 ] [ 3 ] = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}

				readPair(  ) ;
			}

			// A vertex whose flags are exactly 16 is not stored.
			if ( flags != 16 ) {
				newLen = ( ( vertexes != null ) ? vertexes.Length : 0 ) + 1 ;
				System.Array.Resize<DRAROVEL_Point3D>(ref vertexes, newLen);
				vertexes [ vertexes.Length - 1 ] = ptg ;
				vertexes [ vertexes.Length - 1 ].M = ptg.M ;
				if ( _elevation != 0 )
					vertexes [ vertexes.Length - 1 ].Z = _elevation;
			}
		}

		/// <summary>
		/// Reads an LWPOLYLINE, whose vertices are inline. Each group 10 starts a new point, groups
		/// 20 and 42 fill its Y and bulge, and the elevation from group 38 is copied into points
		/// started after it. A closed flag (attr exactly 1) appends a copy of the first point.
		/// prepareLwPolylineShape creates the shape, early if XDATA appears, and bulged points are
		/// expanded with addBulge as in readPolyline.
		/// </summary>
		internal void readLwPolyline(  )
		{
			T_LwPolylineState state = new T_LwPolylineState();
			state.owner = this;
			String handle ;
			DRAROVEL_Point3D extrusion ;
			int count ;
			DRAROVEL_Point3D [] points ;
			int idx ;
			points = null;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			currShape = null;
			state.attr = 0 ;
			handle = "" ;
			state.layername = "";
			state.color = 0 ;
			state.elev = 0 ;
			count = 0 ;
			state.cwidth = "";
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
					handle = groupValue;
				}
				else if ( isPair ( 8, "" ) ) {
					state.layername = groupValue;
					if ( state.layername == new string ('0',1) ) {
						state.layername = insertLayer;
					}
				}
				else if ( isPair ( 62, "" ) ) {
					state.color = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 6, "" ) ) {
					state.lstyle = groupValue;
				}
				else if ( isPair ( 370, "" ) ) {
					state.lweight = groupValue;
				}
				else if ( isPair ( 43, "" ) ) {
					state.cwidth = groupValue;
				}
				else if ( isPair ( 70, "" ) ) {
					state.attr = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 10, "" ) ) {
					count ++ ;
					System.Array.Resize<DRAROVEL_Point3D>(ref points, count);
					points [ count - 1 ].X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					points [ count - 1 ].Z = state.elev;
				}
				else if ( isPair ( 20, "" ) ) {
					points [ count - 1 ].Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 38, "" ) ) {
					state.elev = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 42, "" ) ) {
					points [ count - 1 ].M = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 210, "" ) ) {
					extrusion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 220, "" ) ) {
					extrusion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 230, "" ) ) {
					extrusion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					prepareLwPolylineShape(ref state) ;
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			// Only attr == 1 appends the closing point; a value with other bits set alongside bit
			// 1 does not.
			if ( state.attr == 1 ) {
				idx = ( ( points != null ) ? points.Length : 0 ) + 1 ;
				System.Array.Resize<DRAROVEL_Point3D>(ref points, idx);
				points [ ( ( points != null ) ? points.Length : 0 ) - 1 ] = points [ 0 ] ;
			}

			prepareLwPolylineShape(ref state) ;
			if ( currShape != null ) {
				// The OCS is built after all groups have been read, so the extrusion applies to
				// every point.
				prepareOcs ( extrusion ) ;
				idx = 0 ;
				while ( idx < ( ( points != null ) ? points.Length : 0 ) ) {
					if ( points [ idx ] .M != 0 ) {
						if ( idx >= ( ( ( points != null ) ? points.Length : 0 ) - 1 ) ) {
							currShape.AddPoint3D ( transformPoint ( points [ idx ] ) ) ;
							 ++idx ;
						}
						else {
							addBulge ( points [ idx ] ,points [ idx + 1 ] ) ;
							 ++idx ;
						}
					}
					else {
						currShape.AddPoint3D ( transformPoint ( points [ idx ] ) ) ;
						 ++idx ;
					}
				}

				currShape.Unlock(  ) ;
			}

			if ( points != null ) {
				points = null;
			}
		}

		/// <summary>
		/// Reads an MPOLYGON as a single polygon ring from its inline 10/20 vertex groups, ignoring
		/// group 70. Output starts from the second vertex read (index 1).
		/// </summary>
		internal void readMPolygon(  )
		{
			T_MPolygonState state = new T_MPolygonState();
			state.owner = this;
			String handle ;
			DRAROVEL_Point3D extrusion ;
			int count ;
			DRAROVEL_Point3D [] points ;
			int idx ;
			points = null;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			currShape = null;
			handle = "" ;
			state.layername = "";
			state.color = 0 ;
			state.elev = 0 ;
			count = 0 ;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
					handle = groupValue;
				}
				else if ( isPair ( 8, "" ) ) {
					state.layername = groupValue;
					if ( state.layername == new string ('0',1) ) {
						state.layername = insertLayer;
					}
				}
				else if ( isPair ( 62, "" ) ) {
					state.color = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 6, "" ) ) {
					state.lstyle = groupValue;
				}
				else if ( isPair ( 370, "" ) ) {
					state.lweight = groupValue;
				}
				else if ( isPair ( 70, "" ) ) {
				}
				else if ( isPair ( 10, "" ) ) {
					count ++ ;
					System.Array.Resize<DRAROVEL_Point3D>(ref points, count);
					points [ count - 1 ] .X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 20, "" ) ) {
					points [ count - 1 ] .Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 210, "" ) ) {
					extrusion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 220, "" ) ) {
					extrusion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 230, "" ) ) {
					extrusion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}

				readPair(  ) ;
			}

			// No shape is created when no vertices were read.
			if ( ( ( points != null ) ? points.Length : 0 ) > 0 ) {
				prepareMPolygonShape(ref state) ;
				prepareOcs ( extrusion ) ;
				idx = 1 ;
				while ( idx < ( ( points != null ) ? points.Length : 0 ) ) {
					currShape.AddPoint3D ( transformPoint ( points [ idx ] ) ) ;
					 ++idx ;
				}

				currShape.Unlock(  ) ;
			}

			if ( points != null ) {
				points = null;
			}
		}

		/// <summary>
		/// Reads a HATCH boundary as one shape, with one part per boundary path: a polygon when bit
		/// 1 of hatch group 70 is set, and an arc shape otherwise. Group 92 starts a path; the
		/// shape and OCS are made at the first one, and each later 92 first flushes the previous
		/// path through addHatchPath. Coordinates are routed by state.pathType: vertices and line
		/// starts into ar, line ends into al, the circle centre into ptg, the ellipse centre and
		/// axis end into ptgCenter and ptgEnd, and spline control points into cp. Group 75 or 98
		/// ends path reading, so later 10/20 pairs are ignored.
		/// </summary>
		internal void readHatch(  )
		{
			T_HatchState state = new T_HatchState();
			state.owner = this;
			String handle ;
			DRAROVEL_Point3D extrusion ;
			int arIdx ,alIdx ,cpIdx ,pathFlags ;
			bool first ;
			int edgesCount ,pathsCount ;
			bool pathsDone ;
			int hatchFlags ;
			extrusion = __Global.GisPoint3D ( 0, 0, 1 ) ;
			currShape = null;
			handle = "" ;
			state.layername = "";
			state.color = 0 ;
			state.elev = 0 ;
			arIdx = 0 ;
			alIdx = 0 ;
			cpIdx = 0 ;
			hatchFlags = 0 ;
			// -1 means no path has started, so coordinates before the first group 92 are not
			// stored.
			pathFlags = -1;
			state.isPolyline = false;
			edgesCount = 0 ;
			state.pathType = -1;
			first = true;
			pathsCount = 0 ;
			pathsDone = false;
			readPair(  ) ;
			if ( isPair ( 8, "" ) && ! ( checkLayer ( groupValue ) ) )
				return ;

			while ( ! isEof && ! isPair ( 0, "" ) ) {
				if ( isPair ( 5, "" ) ) {
					handle = groupValue;
				}
				else if ( isPair ( 8, "" ) ) {
					state.layername = groupValue;
					if ( state.layername == new string ('0',1) ) {
						state.layername = insertLayer;
					}
				}
				else if ( isPair ( 70, "" ) ) {
					hatchFlags = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 62, "" ) ) {
					state.color = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
				}
				else if ( isPair ( 6, "" ) ) {
					state.lstyle = groupValue;
				}
				else if ( isPair ( 370, "" ) ) {
					state.lweight = groupValue;
				}
				else if ( isPair ( 92, "" ) ) {
					if ( first ) {
						if ( ( hatchFlags & 1 ) == 1 ) {
							prepareHatchShape(ref state ,DRAROVEL_ShapeType.Polygon) ;
						}
						else
							prepareHatchShape(ref state ,DRAROVEL_ShapeType.Arc) ;

						prepareOcs ( extrusion ) ;
						first = false;
					}

					pathsCount ++ ;
					if ( pathFlags > -1 ) {
						addHatchPath(ref state ,true) ;
					}

					pathFlags = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
					// Bit 2 of the path flags marks a polyline path, whose vertices and bulges
					// arrive as 10/20/42 groups.
					state.isPolyline = ( pathFlags & 2 ) == 2;
					arIdx = 0 ;
					alIdx = 0 ;
					cpIdx = 0 ;
				}
				else if ( isPair ( 93, "" ) ) {
					// edgesCount is one above the declared count and limits how many ar/al entries
					// are taken.
					edgesCount = LorlaRel.RTL.__Global.StrToInt ( groupValue ) + 1;
				}
				else if ( isPair ( 72, "" ) ) {
					// Edge types are read only for non-polyline paths.
					if ( ! state.isPolyline ) {
						state.pathType = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
					}
				}
				else if ( isPair ( 75, "" ) ) {
					pathsDone = true;
				}
				else if ( isPair ( 98, "" ) ) {
					pathsDone = true;
				}
				else if ( isPair ( 10, "" ) ) {
					if ( ! pathsDone ) {
						// Edge starts and polyline vertices are appended to ar while the count
						// allows and the type is below 2. That includes -1, the value before any
						// edge type has been read.
						if ( pathFlags > -1 && !( arIdx > edgesCount ) && state.pathType < 2 ) {
							arIdx ++ ;
							System.Array.Resize<DRAROVEL_Point3D>(ref state.ar, arIdx);
							state.ar [ arIdx - 1 ] .X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
						}
						if ( state.pathType == 2 ) {
							state.ptg.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
						}
						if ( state.pathType == 3 ) {
							state.ptgCenter.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
						}
						if ( state.pathType == 4 ) {
							cpIdx ++ ;
							System.Array.Resize<DRAROVEL_Point3D>(ref state.cp, cpIdx);
							state.cp [ cpIdx - 1 ] .X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
						}
					}
				}
				else if ( isPair ( 20, "" ) ) {
					if ( ! pathsDone ) {
						if ( pathFlags > -1 && !( arIdx > ( edgesCount + 1 ) ) && state.pathType < 2 ) {
							state.ar [ arIdx - 1 ] .Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
						}
						if ( state.pathType == 2 ) {
							state.ptg.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
						}
						if ( state.pathType == 3 ) {
							state.ptgCenter.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
						}
						if ( state.pathType == 4 ) {
							state.cp [ cpIdx - 1 ] .Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
						}
					}
				}
				else if ( isPair ( 11, "" ) ) {
					if ( pathFlags > -1 && !( alIdx > edgesCount ) && state.pathType < 2 ) {
						alIdx ++ ;
						System.Array.Resize<DRAROVEL_Point3D>(ref state.al, alIdx);
						state.al [ alIdx - 1 ] .X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					if ( state.pathType == 3 ) {
						state.ptgEnd.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
				}
				else if ( isPair ( 21, "" ) ) {
					if ( pathFlags > -1 && !( alIdx > ( edgesCount + 1 ) ) && state.pathType < 2 ) {
						state.al [ alIdx - 1 ] .Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
					if ( state.pathType == 3 ) {
						state.ptgEnd.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
				}
				else if ( isPair ( 40, "" ) ) {
					state.radius = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 50, "" ) ) {
					state.start = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 51, "" ) ) {
					state.stop = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 42, "" ) ) {
					// A bulge belongs to the vertex most recently appended to ar.
					if ( pathFlags > -1 && !( arIdx > ( edgesCount + 1 ) ) && arIdx > 0 ) {
						state.ar [ arIdx - 1 ] .M = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
					}
				}
				else if ( isPair ( 210, "" ) ) {
					extrusion.X = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 220, "" ) ) {
					extrusion.Y = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 230, "" ) ) {
					extrusion.Z = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
				}
				else if ( isPair ( 1001, "" ) ) {
					readExtendedData(  ) ;
					continue ;
				}
				else if ( isPair ( 101, "" ) ) {
					skipSubclass(  ) ;
					continue ;
				}

				readPair(  ) ;
			}

			// The last path is flushed only when the end of the path list was seen (group 75 or
			// 98).
			if ( ( pathsCount > 0 ) && pathsDone ) {
				addHatchPath(ref state ,true) ;
			}

			if ( currShape != null ) {
				currShape.Unlock(  ) ;
			}
		}

		/// <summary>
		/// Called on "9 $ACADVER". The four characters after the first two are the version number,
		/// so "AC1015" gives 1015, which is then mapped to a release name. A value that does not
		/// parse gives 0 and "Unknown". Version 1021 or later switches the stream to code page
		/// 65001 unless the code page was already fixed, and then fixes it so a later $DWGCODEPAGE
		/// cannot change it.
		/// </summary>
		internal void readAcadVersion(  )
		{
			int codePage = 0 ;
			readPair(  ) ;
			int version ;
			try {
				version = LorlaRel.RTL.__Global.StrToInt ( LorlaRel.RTL.__Global.Copy ( groupValue, 2, 4 ) ) ;
			} catch ( System.Exception ) {
				version = 0 ;
			}

			switch ( version ) {
				case 1006:
					versionName = "Release 10" ;
				break;
				case 1009:
					versionName = "Release 11/12 (LT R1/R2)" ;
				break;
				case 1012:
					versionName = "Release 13 (LT95)" ;
				break;
				case 1014:
					versionName = "Release 14, 14.01 (LT97/LT98)" ;
				break;
				case 1015:
					versionName = "AutoCAD 2000/2000i/2002 " ;
				break;
				case 1018:
					versionName = "AutoCAD 2004/2005/2006" ;
				break;
				case 1021:
					versionName = "AutoCAD 2007/2008/2009" ;
				break;
				case 1024:
					versionName = "AutoCAD 2010/2011/2012 " ;
				break;
				case 1027:
					versionName = "AutoCAD 2013/2014/2015/2016/2017" ;
				break;
				case 1032:
					versionName = "AutoCAD 2018/2019/2020" ;
				break;
				default:
					versionName = "Unknown" ;
				break;
			}

			if ( version >= 1021 ) {
				codePage = 65001 ;
			}

			// The binary marker is appended to the release name shown in FFileInfo.
			if ( isBinary ) {
				versionName += " binary" ;
			}

			if ( ( ! codePageFixed ) && ( codePage != 0 ) ) {
				CodePage = 65001;
				codePageFixed = true;
				stream.CodePage = CodePage ;
				stream.FixCodePage = false;
			}
		}

		/// <summary>
		/// Maps the $DWGCODEPAGE name, compared in lower case, to a Windows code page number; for
		/// example "ansi_1251" gives 1251 and "ansi_1252" gives 28591. Any name not listed falls
		/// back to 65001. The result is applied to the layer and the stream only when no earlier
		/// step fixed the code page.
		/// </summary>
		internal void readCodePage(  )
		{
			readPair(  ) ;
			string name = LorlaRel.RTL.__Global.LowerCase ( groupValue ) ;
			int codePage ;
			if ( ( name == "latin1" ) || ( name == "ansi_1252" ) || ( name == "iso-8859-1" ) || ( name == "cp819" ) || ( name == "csiso" ) || ( name == "ibm819" ) || ( name == "iso_8859-1" ) || ( name == "iso8859-1" ) || ( name == "iso-ir-100" ) || ( name == "l1" ) )
				codePage = 28591;
			else if ( ( name == "big5" ) || ( name == "ansi_950" ) || ( name == "cn-big5" ) || ( name == "csbig5" ) || ( name == "x-x-big5" ) || ( name == "big5-hkscs" ) )
				codePage = 950;
			else if ( ( name == "eucjp" ) || ( name == "euc-jp" ) || ( name == "cseucpkdfmtjapanese" ) || ( name == "x-euc" ) || ( name == "x-euc-jp" ) )
				codePage = 20932;
			else if ( name == "euckr" )
				codePage = 51949;
			else if ( ( name == "gb2312" ) || ( name == "chinese" ) || ( name == "cn-gb" ) || ( name == "csgb2312" ) || ( name == "csgb231280" ) || ( name == "csiso58gb231280" ) || ( name == "gb_2312-80" ) || ( name == "gb231280" ) || ( name == "gb2312-80" ) || ( name == "gbk" ) || ( name == "iso-ir-58" ) || ( name == "ansi_936" ) )
				codePage = 936;
			else if ( name == "ansi_949" )
				codePage = 949;
			else if ( name == "gb18030" )
				codePage = 54936;
			else if ( ( name == "shift-jis" ) || ( name == "ansi_932" ) || ( name == "shift_jis" ) || ( name == "csshiftjis" ) || ( name == "cswindows31j" ) || ( name == "ms_kanji" ) || ( name == "x-ms-cp932" ) || ( name == "x-sjis" ) )
				codePage = 932;
			else if ( ( name == "utf88-bit" ) || ( name == "utf16" ) || ( name == "utf8" ) || ( name == "utf-8" ) )
				codePage = 65001;
			else if ( name == "koi8-r" )
				codePage = 20866;
			else if ( name == "koi8-u" )
				codePage = 21866;
			else if ( name == "iso8859-1" )
				codePage = 28591;
			else if ( name == "iso8859-2" )
				codePage = 28592;
			else if ( name == "iso8859-3" )
				codePage = 28593;
			else if ( ( name == "iso8859-4" ) || ( name == "ansi_1257" ) )
				codePage = 28594;
			else if ( name == "iso8859-5" )
				codePage = 28595;
			else if ( ( name == "iso8859-6" ) || ( name == "ansi_1256" ) )
				codePage = 28596;
			else if ( ( name == "iso8859-7" ) || ( name == "ansi_1253" ) )
				codePage = 28597;
			else if ( name == "iso8859-8" )
				codePage = 28598;
			else if ( ( name == "iso8859-8-i" ) || ( name == "ansi_1255" ) )
				codePage = 862;
			else if ( ( name == "iso8859-9" ) || ( name == "ansi_1254" ) )
				codePage = 28599;
			else if ( name == "iso8859-10" )
				codePage = 28600;
			else if ( name == "iso8859-13" )
				codePage = 28603;
			else if ( name == "iso8859-14" )
				codePage = 28604;
			else if ( name == "iso8859-15" )
				codePage = 28605;
			else if ( name == "ibm 850" )
				codePage = 850;
			else if ( name == "ibm 866" )
				codePage = 866;
			else if ( ( name == "cp874" ) || ( name == "ansi_874" ) )
				codePage = 874;
			else if ( ( name == "cp1250" ) || ( name == "ansi_1250" ) )
				codePage = 1250;
			else if ( ( name == "cp1251" ) || ( name == "ansi_1251" ) )
				codePage = 1251;
			else if ( name == "cp1252" )
				codePage = 1252;
			else if ( name == "cp1253" )
				codePage = 1253;
			else if ( name == "cp1254" )
				codePage = 1254;
			else if ( name == "cp1255" )
				codePage = 1255;
			else if ( name == "cp1256" )
				codePage = 1256;
			else if ( name == "cp1257" )
				codePage = 1257;
			else if ( name == "cp1258" )
				codePage = 1258;
			else
				codePage = 65001;

			if ( ! codePageFixed ) {
				CodePage = codePage;
				stream.CodePage = CodePage ;
				stream.FixCodePage = false;
			}
		}

		/// <summary>
		/// Walks the TABLES section until the next "0 SECTION" pair. Each LAYER entry becomes a
		/// DxfLayerInfo record holding name, colour, visibility, line type, pen style and width,
		/// stored under its name. Each LTYPE entry with dashes becomes a pattern string in
		/// lineTypes. Afterwards, every layer whose line type has a pattern gets that pattern as
		/// its symbol text.
		/// </summary>
		internal void readTables(  )
		{
			String layerName ;
			String symbol = null;
			int color ,weight ;
			String lineType ;
			bool visible ,hidden ;
			object info ;
			int flags ,len ;
			String typeName ,description ,pattern ;
			double scale ;
			int dashCount ,dashIdx ;
			double [] dashes ;
			while ( ! isEof && ! isPair ( 0, "SECTION" ) ) {
				if ( isPair ( 0, "LAYER" ) ) {
					layerName = new string ('0',1) ;
					color = 0 ;
					weight = 1;
					info = Internal.DxfLayerInfo.DVIc ( layerName ) ;
					readPair(  ) ;
					// A LAYER record ends at the next LAYER pair or at ENDTAB. The record starts
					// named "0" until its group 2 arrives.
					while ( ! isPair ( 0, "ENDTAB" ) && ! isPair ( 0, "LAYER" ) ) {
						hidden = false;
						if ( isPair ( 2, "" ) ) {
							(info as Internal.DxfLayerInfo).cVI1 = groupValue;
							layerName = groupValue;
						}

						if ( isPair ( 62, "" ) ) {
							if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( LorlaRel.RTL.__Global.Trim ( groupValue ) ) ) ) {
								color = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
							}

							(info as Internal.DxfLayerInfo).nVIO = color ;
							// A negative colour sets the record's gVIS to false.
							if ( color < 0 ) {
								(info as Internal.DxfLayerInfo).gVIS = false;
								hidden = true;
							}
						}

						if ( isPair ( 70, "" ) ) {
							visible = true;
							if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( LorlaRel.RTL.__Global.Trim ( groupValue ) ) ) ) {
								flags = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
								// Flags of 65, or any value with bit 1 set, make the layer not
								// visible; an empty value leaves it visible.
								if ( ( flags == 65 ) || ( ( flags & 1 ) == 1 ) || hidden ) {
									visible = false;
								}
								else
									visible = true;
							}

							(info as Internal.DxfLayerInfo).gVIS = visible;
						}

						if ( isPair ( 6, "" ) && ! ( LorlaRel.RTL.__Global.IsStringEmpty ( LorlaRel.RTL.__Global.Trim ( groupValue ) ) ) ) {
							lineType = groupValue;
							(info as Internal.DxfLayerInfo).aVIP = lineType ;
							(info as Internal.DxfLayerInfo).WVIR = penStyleFromLineType(layerName,lineType,ref symbol);
						}

						if ( isPair ( 370, "" ) ) {
							if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( LorlaRel.RTL.__Global.Trim ( groupValue ) ) ) ) {
								// Group 370 becomes a width through lineWeightToWidth; zero or
								// negative results are not stored on the record.
								weight = lineWeightToWidth ( groupValue ) ;
							}

							if ( weight > 0 ) {
								(info as Internal.DxfLayerInfo).sVIX = weight ;
							}
						}

						readPair(  ) ;
					}

					layerInfos.AddOrSetValue ( layerName , info ) ;
				}

				if ( isPair ( 0, "LTYPE" ) ) {
					typeName = "";
					description = "";
					scale = 0 ;
					dashCount = 0 ;
					dashIdx = 0 ;
					dashes = null ;
					readPair(  ) ;
					// An LTYPE record ends at the next LTYPE or at ENDTAB. Group 73 sizes the dash
					// array and each group 49 fills the next dash; 49 values beyond the count are
					// dropped.
					while ( ! isPair ( 0, "ENDTAB" ) && ! isPair ( 0, "LTYPE" ) ) {
						if ( isPair ( 2, "" ) ) {
							typeName = groupValue;
						}
						else if ( isPair ( 3, "" ) ) {
							description = groupValue;
						}
						else if ( isPair ( 73, "" ) ) {
							dashCount = LorlaRel.RTL.__Global.StrToInt ( groupValue ) ;
							System.Array.Resize<double>(ref dashes, dashCount);
						}
						else if ( isPair ( 40, "" ) ) {
							scale = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
						}
						else if ( isPair ( 49, "" ) ) {
							if ( dashIdx < dashCount ) {
								dashes [ dashIdx ] = LorlaRel.RTL.__Global.DotStrToFloat ( groupValue ) ;
							}

							dashIdx ++ ;
						}

						readPair(  ) ;
					}

					// Each dash is scaled (a scale of 0 counts as 1) and converted by len =
					// round(d*scale*1440/96/2.54). A dash of 0.5 gives 3 and "LINE(3S)", -0.25
					// gives -1 and "MOVE(1S 0)", and a dash that rounds to 0 gives "LINE(10S)".
					// The pieces are wrapped in "&F(100%)" … "E()".
					if ( dashCount > 0 ) {
						if ( scale == 0 ) {
							scale = 1 ;
						}

						pattern = "&F(100%)";
						for ( dashIdx = 0 ; dashIdx < dashCount ; dashIdx++ ) {
							len = (int)( LorlaRel.RTL.__Global.RoundS ( ( ( dashes [ dashIdx ] * scale ) * 1440 ) / 96 / 2.54 ) ) ;
							if ( len > 0 ) {
								pattern += LorlaRel.RTL.__Global.Format ( "LINE(%dS)", new object[] { len } );
							}
							else if ( len == 0 ) {
								pattern += "LINE(10S)";
							}
							else
								pattern += LorlaRel.RTL.__Global.Format ( "MOVE(%dS 0)", new object[] { LorlaRel.RTL.__Global.Abs ( len ) } );
						}

						pattern += "E()";
						lineTypes.AddOrSetValue ( typeName, pattern ) ;
					}
				}

				// A LAYER or LTYPE pair that ended the previous record stays current, so the next
				// iteration starts that record without skipping its pair.
				if ( ! ( isPair ( 0, "LAYER" ) ) && ! ( isPair ( 0, "LTYPE" ) ) )
					readPair(  ) ;
			}

			// Runs after the whole section, so a layer read before the LTYPE it names still gets
			// the pattern.
			foreach ( object layerInfo in layerInfos.Values ) {
				String text = "";
				if ( lineTypes.TryGetValue ( (layerInfo as Internal.DxfLayerInfo).aVIP, out text ) ) {
					(layerInfo as Internal.DxfLayerInfo).hVIt = text ;
				}
			}
		}

		/// <summary>
		/// Draws the segment from _ptg1 to _ptg2, with _ptg1.M holding the bulge. UKW.WVIT fills
		/// the centre, radii, angles and rotation. When it returns false, or when the sweep is
		/// under 0.2π / radius (0.628 radians for radius 1, 0.0628 for radius 10), the segment is
		/// added as two straight points. Otherwise addArcSegments draws it with 90 segments per
		/// full turn.
		/// </summary>
		internal void addBulge( DRAROVEL_Point3D _ptg1, DRAROVEL_Point3D _ptg2 )
		{
			DRAROVEL_Point3D center = default(DRAROVEL_Point3D) ;
			double radius ,radius2 ,startAngle ,endAngle ,rotation ,sweep ,r ;
			radius = 0 ;
			radius2 = 0 ;
			startAngle = 0 ;
			endAngle = 0 ;
			rotation = 0 ;
			if ( Internal.UKW.WVIT(currShape,_ptg1,_ptg2,ref center,ref radius,ref radius2,ref startAngle,ref endAngle,ref rotation) ) {
				sweep = LorlaRel.RTL.__Global.Abs ( endAngle - startAngle ) ;
				r = radius;
				if ( ( sweep + 1e-15 ) < 0.6283185307179586 / r ) {
					currShape.AddPoint3D ( transformPoint ( _ptg1 ) ) ;
					currShape.AddPoint3D ( transformPoint ( _ptg2 ) ) ;
				}
				else
					addArcSegments ( center, radius, radius2, startAngle, endAngle, rotation, 90 ) ;
			}
			else {
				currShape.AddPoint3D ( transformPoint ( _ptg1 ) ) ;
				currShape.AddPoint3D ( transformPoint ( _ptg2 ) ) ;
			}
		}

		/// <summary>
		/// Adds points along an axis-aligned ellipse arc from _start over _sweep radians. Points
		/// per quarter turn are round(_radiusX/2) clamped to 6–256, so radius 10 gives 6 and a step
		/// of 15 degrees. After the exact start point, the intermediate points sit half a step in,
		/// at 7.5, 22.5, … 67.5 degrees for a 90-degree sweep, and the exact end point closes the
		/// arc. A sweep equal to one step gives only the start and end.
		/// </summary>
		internal void addEllipticArc( DRAROVEL_Point3D _center, double _radiusX, double _radiusY, double _start, double _sweep )
		{
			int idx ;
			DRAROVEL_Point3D ptg ;
			int quarterSteps ;
			double stepAngle ;
			int steps ;
			double step, angle ;
			double sinVal = 0;
			double cosVal = 0;
			quarterSteps = (int)LorlaRel.RTL.__Global.Min ( LorlaRel.RTL.__Global.Max ( LorlaRel.RTL.__Global.RoundS ( _radiusX/2 ), 6L ), 256L ) ;
			stepAngle = 1.5707963267948966 / quarterSteps ;
			steps = (int)LorlaRel.RTL.__Global.TruncS ( _sweep/1.5707963267948966*quarterSteps ) ;
			step = LorlaRel.RTL.__Global.Sign ( _sweep ) * stepAngle ;
			ptg = __Global.GisPoint3D ( ( _radiusX * LorlaRel.RTL.__Global.Cos ( _start ) ) + _center.X, ( _radiusY * LorlaRel.RTL.__Global.Sin ( _start ) ) + _center.Y, _center.Z ) ;
			currShape.AddPoint3D ( transformPoint ( ptg ) ) ;
			if ( LorlaRel.RTL.__Global.Abs ( LorlaRel.RTL.__Global.Abs ( _sweep ) - stepAngle ) < 1e-10 ) {
				ptg = __Global.GisPoint3D ( ( _radiusX * LorlaRel.RTL.__Global.Cos ( _start + _sweep ) ) + _center.X, ( _radiusY * LorlaRel.RTL.__Global.Sin ( _start + _sweep ) ) + _center.Y, _center.Z ) ;
				currShape.AddPoint3D ( transformPoint ( ptg ) ) ;
			}
			else {
				angle = _start + step / 2;
				for ( idx = 1 ; idx < steps ; idx++ ) {
					LorlaRel.RTL.__Global.SinCos ( angle, ref sinVal, ref cosVal ) ;
					ptg = __Global.GisPoint3D ( ( _radiusX * cosVal ) + _center.X, ( _radiusY * sinVal ) + _center.Y, _center.Z ) ;
					currShape.AddPoint3D ( transformPoint ( ptg ) ) ;
					angle += step ;
				}

				ptg = __Global.GisPoint3D ( ( _radiusX * LorlaRel.RTL.__Global.Cos ( _start + _sweep ) ) + _center.X, ( _radiusY * LorlaRel.RTL.__Global.Sin ( _start + _sweep ) ) + _center.Y, _center.Z ) ;
				currShape.AddPoint3D ( transformPoint ( ptg ) ) ;
			}
		}

		/// <summary>
		/// Applies DXF colour index _color to currShape and records it in lastColor and in the
		/// DXF_COLOR field; negative indexes only update lastColor. The palette colour is flipped
		/// by XOR against the background when every channel is within 16 of it, so on a white
		/// background (250,250,250) becomes (5,5,5). Line, area, or marker and label colours are
		/// set only when they differ from the sublayer's, and any change sets the ground type to
		/// AboveZero.
		/// </summary>
		internal void setColor( int _color )
		{
			lastColor = _color;
			if ( _color < 0 ) {
				return ;
			}

			DRAROVEL_Color color = colorFromIndex( _color ) ;
			DRAROVEL_Color background;
			if ( Viewer != null ) {
				background = Viewer.Ref.Color ;
			}
			else
				background = DRAROVEL_Color.White ;

			byte r = color.R ;
			byte g = color.G ;
			byte b = color.B ;
			int bgR = background.R ;
			int bgG = background.G ;
			int bgB = background.B ;
			if ( ( LorlaRel.RTL.__Global.Abs ( bgR - r ) < 16 ) && ( LorlaRel.RTL.__Global.Abs ( bgG - g ) < 16 ) && ( LorlaRel.RTL.__Global.Abs ( bgB - b ) < 16 ) ) {
				color = DRAROVEL_Color.FromRGB ( (byte)( r ^ bgR ), (byte)( g ^ bgG ), (byte)( b ^ bgB ) ) ;
			}

			bool changed = false;
			if ( currShape is DRAROVEL_ShapeArc ) {
				if ( color.ARGB != currShape.Layer.Params.Line.Color.ARGB ) {
					currShape.Params.Line.Color = color;
					currShape.Params.Line.Style = DRAROVEL_PenStyle.Solid;
					changed = true;
				}
			}
			else if ( currShape is DRAROVEL_ShapePolygon ) {
				if ( color.ARGB != currShape.Layer.Params.Area.Color.ARGB ) {
					changed = true;
					// A white colour keeps a white outline, while the fill takes the viewer's
					// background colour when a viewer is attached.
					if ( color.ARGB != DRAROVEL_Color.White.ARGB ) {
						currShape.Params.Area.OutlineColor = color;
						currShape.Params.Area.Color = color;
					}
					else {
						currShape.Params.Area.OutlineColor = color;
						if ( Viewer != null ) {
							currShape.Params.Area.Color = Viewer.Ref.Color ;
						}
					}
				}
			}
			else if ( color.ARGB != currShape.Layer.Params.Marker.Color.ARGB ) {
				changed = true;
				currShape.Params.Marker.Size = 1;
				currShape.Params.Marker.Color = color;
				currShape.Params.Labels.Color = color;
				currShape.Params.Labels.FontColor = color;
			}

			currShape.SetField ( "DXF_COLOR", _color ) ;
			if ( changed ) {
				currShape.Params.Ground = DRAROVEL_3DGroundType.AboveZero;
			}
		}

		/// <summary>
		/// Looks up an index from 0 to 255 in the tRv table; any other index returns black.
		/// </summary>
		internal DRAROVEL_Color colorFromIndex( int _index )
		{
			DRAROVEL_Color res = DRAROVEL_Color.Black ;
			byte r ,g ,b ;
			if ( ( _index >= 0 ) && ( _index <= 255 ) ) {
				r = (byte)( __Global.tRv [ _index ] [ 0 ] );
				g = (byte)( __Global.tRv [ _index ] [ 1 ] );
				b = (byte)( __Global.tRv [ _index ] [ 2 ] );
				res = DRAROVEL_Color.FromRGB ( r, g, b ) ;
			}

			return res;
		}

		/// <summary>
		/// Applies a DXF line type to currShape. A named pattern from lineTypes becomes a "SYMBOL:"
		/// text style, and anything else becomes a pen style. Arc shapes get the line style and
		/// polygons the outline style; values equal to the sublayer's are not copied, and other
		/// shape kinds are left alone.
		/// </summary>
		internal void setLineStyle( String _layer, String _lineType )
		{
			DRAROVEL_PenStyle style ;
			String symbol = null;
			style = penStyleFromLineType(_layer,_lineType,ref symbol);
			if ( currShape is DRAROVEL_ShapeArc ) {
				if ( LorlaRel.RTL.__Global.IsStringEmpty ( symbol ) ) {
					if ( style != currShape.Layer.Params.Line.Style ) {
						currShape.Params.Line.Style = style;
					}
				}
				else {
					symbol = "SYMBOL:" + symbol;
					if ( symbol != currShape.Layer.Params.Line.StyleAsText ) {
						currShape.Params.Line.StyleAsText = symbol;
					}
				}
			}
			else if ( currShape is DRAROVEL_ShapePolygon ) {
				if ( LorlaRel.RTL.__Global.IsStringEmpty ( symbol ) ) {
					if ( style != currShape.Layer.Params.Area.OutlineStyle ) {
						currShape.Params.Area.OutlineStyle = style;
					}
				}
				else {
					symbol = "SYMBOL:" + symbol;
					if ( symbol != currShape.Layer.Params.Area.OutlineStyleAsText ) {
						currShape.Params.Area.OutlineStyleAsText = symbol;
					}
				}
			}
		}

		/// <summary>
		/// Maps a line type name, compared in upper case, to a pen style, and resets _symbol to
		/// empty first. An empty name or BYLAYER takes the layer record's stored style and symbol.
		/// The listed names map to dot, dash, dash-dot or dash-dot-dot. A name found in lineTypes,
		/// looked up with its original case, returns Solid with that pattern in _symbol, and
		/// anything else is Solid.
		/// </summary>
		internal DRAROVEL_PenStyle penStyleFromLineType( String _layer, String _lineType, ref String _symbol )
		{
			String name = LorlaRel.RTL.__Global.UpperCase ( _lineType ) ;
			DRAROVEL_PenStyle style = DRAROVEL_PenStyle.Solid;
			_symbol = "";
			object info ;
			if ( LorlaRel.RTL.__Global.IsStringEmpty ( name ) || ( name == "BYLAYER" ) ) {
				if ( layerInfos.TryGetValue ( _layer, out info ) ) {
					style = (info as Internal.DxfLayerInfo).WVIR ;
					_symbol = (info as Internal.DxfLayerInfo).hVIt ;
				}
			}
			else if ( ( name == "CONTINUOUS" ) || ( name == "ACAD_ISO01W100" ) )
				style = DRAROVEL_PenStyle.Solid;
			else if ( ( name == "ACAD_ISO07W100" ) || ( name == "DOT" ) )
				style = DRAROVEL_PenStyle.Dot;
			else if ( ( name == "DOTTINY" ) || ( name == "ISO DOT" ) )
				style = DRAROVEL_PenStyle.Dot;
			else if ( name == "DOT2" )
				style = DRAROVEL_PenStyle.Dot;
			else if ( name == "DOTX2" )
				style = DRAROVEL_PenStyle.Dot;
			else if ( ( name == "ACAD_ISO02W100" ) || ( name == "ACAD_ISO03W100" ) || ( name == "DASHED" ) || ( name == "HIDDEN" ) || ( name == "ISO DASH" ) )
				style = DRAROVEL_PenStyle.Dash;
			else if ( ( name == "DASHEDTINY" ) || ( name == "HIDDEN2" ) )
				style = DRAROVEL_PenStyle.Dash;
			else if ( ( name == "DASHED2" ) || ( name == "HIDDEN2" ) )
				style = DRAROVEL_PenStyle.Dash;
			else if ( ( name == "DASHEDX2" ) || ( name == "HIDDENX2" ) )
				style = DRAROVEL_PenStyle.Dash;
			else if ( ( name == "ACAD_ISO10W100" ) || ( name == "DASHDOT" ) )
				style = DRAROVEL_PenStyle.DashDot;
			else if ( ( name == "DASHDOTTINY" ) || ( name == "ISO DASH DOT" ) )
				style = DRAROVEL_PenStyle.DashDot;
			else if ( name == "DASHDOT2" )
				style = DRAROVEL_PenStyle.DashDot;
			else if ( ( name == "ACAD_ISO04W100" ) || ( name == "DASHDOTX2" ) )
				style = DRAROVEL_PenStyle.DashDot;
			else if ( ( name == "ACAD_ISO12W100" ) || ( name == "DIVIDE" ) )
				style = DRAROVEL_PenStyle.DashDotDot;
			else if ( ( name == "DIVIDETINY" ) || ( name == "ISO DASH DOUBLE-DOT" ) )
				style = DRAROVEL_PenStyle.DashDotDot;
			else if ( ( name == "DIVIDE2" ) || ( name == "ISO DASH TRIPLE-DOT" ) )
				style = DRAROVEL_PenStyle.DashDotDot;
			else if ( ( name == "ACAD_ISO05W100" ) || ( name == "DIVIDEX2" ) )
				style = DRAROVEL_PenStyle.DashDotDot;
			else if ( ( name == "CENTER" ) || ( name == "ISO DASH LONG GAPS" ) )
				style = DRAROVEL_PenStyle.Dash;
			else if ( name == "CENTERTINY" )
				style = DRAROVEL_PenStyle.Dash;
			else if ( name == "CENTER2" )
				style = DRAROVEL_PenStyle.Dash;
			else if ( name == "CENTERX2" )
				style = DRAROVEL_PenStyle.Dash;
			else if ( name == "BORDER" )
				style = DRAROVEL_PenStyle.DashDot;
			else if ( name == "BORDERTINY" )
				style = DRAROVEL_PenStyle.DashDot;
			else if ( name == "BORDER2" )
				style = DRAROVEL_PenStyle.DashDot;
			else if ( name == "BORDERX2" )
				style = DRAROVEL_PenStyle.DashDot;
			else if ( lineTypes.TryGetValue ( _lineType, out name ) )
				_symbol = name ;
			else
				style = DRAROVEL_PenStyle.Solid;

			return style;
		}

		/// <summary>
		/// Converts a group-370 line weight to a width. Positive values are multiplied by 24/56.693
		/// and rounded, so 50 gives 21 and 100 gives 42. Zero and negative values pass through
		/// unchanged, and a non-numeric value gives 1.
		/// </summary>
		internal int lineWeightToWidth( String _value )
		{
			int weight ,res ;
			if ( LorlaRel.RTL.__Global.TryStrToInt ( _value, out weight ) ) {
				if ( weight > 0 ) {
					res = (int)LorlaRel.RTL.__Global.RoundS ( ( ( 24 * weight ) / 56.693 ) ) ;
				}
				else
					res = weight;
			}
			else
				res = 1 ;

			return res;
		}

		/// <summary>
		/// Applies a line weight to currShape. A zero width becomes 1, and negative widths change
		/// no style but are still stored in DXF_WEIGHT. Arc shapes get the line width and polygons
		/// the outline width, each only when it differs from the sublayer's.
		/// </summary>
		internal void setLineWeight( String _value )
		{
			int width = lineWeightToWidth( _value ) ;
			if ( width == 0 ) {
				width = 1;
			}

			if ( width > 0 ) {
				if ( currShape is DRAROVEL_ShapeArc ) {
					if ( width != currShape.Layer.Params.Line.Width ) {
						currShape.Params.Line.Width = width;
					}
				}
				else if ( currShape is DRAROVEL_ShapePolygon ) {
					if ( width != currShape.Layer.Params.Area.OutlineWidth ) {
						currShape.Params.Area.OutlineWidth = width;
					}
				}
			}

			currShape.SetField ( "DXF_WEIGHT", width ) ;
		}

		/// <summary>
		/// Reads the next pair into groupCode and groupValue and reports progress. In binary files
		/// the value's encoding follows the code: 10–59, 79 and 210–230 are 8-byte doubles; 60–74,
		/// 90 and 231–369 are read as byte strings and converted by bytesToFloat; everything else
		/// is an ANSI string. Numbers end up as text from DotFloatToStr, so callers parse both
		/// forms the same way.
		/// </summary>
		internal void readPair(  )
		{
			T_ReadState state = new T_ReadState();
			state.owner = this;
			if ( isBinary ) {
				groupCode = LorlaRel.RTL.__Global.VarToInt32 ( readBinaryCode(ref state) ) ;
				int code = groupCode ;
				bool isDouble = ( ( code >= 10 ) && ( code <= 59 ) ) || ( code == 79 ) || ( ( code >= 210 ) && ( code <= 230 ) ) ;
				if ( isDouble ) {
					groupValue = LorlaRel.RTL.__Global.DotFloatToStr ( bytesToFloat(ref state,readBinaryDouble(ref state)) );
				}
				else {
					bool isInteger = ( ( code >= 60 ) && ( code <= 74 ) ) || ( code == 90 ) ;
					if ( isInteger || ( ( code > 230 ) && ( code < 370 ) ) )
						groupValue = LorlaRel.RTL.__Global.DotFloatToStr ( bytesToFloat(ref state,readBinaryString(ref state)) );
					else
						groupValue = LorlaRel.RTL.__Global.ConvertAnsiString ( readBinaryString(ref state) ,state._len );
				}
			}
			else {
				// Text files store the code and the value on consecutive lines. At end of file the
				// previous pair is left in place.
				if ( ! isEof ) {
					groupCode = readTextCode(ref state) ;
				}
				if ( ! isEof ) {
					groupValue = readTextLine(ref state);
				}
			}

			maxLineNo = LorlaRel.RTL.__Global.Max ( maxLineNo, lineNo ) ;
			maxPosition = (int)LorlaRel.RTL.__Global.Max ( (long)maxPosition, stream.Position ) ;
			// Progress fires whenever the highest line number reached is a multiple of 5000.
			if ( ( maxLineNo % 5000 ) == 0 ) {
				RaiseBusyShake ( this, maxPosition ,stream.Size ) ;
			}
		}

		internal bool isCode( int _code )
		{
			bool res = isPair( _code ,"" ) ;
			return res;
		}

		/// <summary>
		/// True when the current code equals _code and, if _value is non-empty, the current value
		/// equals it exactly, case included. An empty _value matches any value, which is how the
		/// readers test for a code alone.
		/// </summary>
		internal bool isPair( int _code, String _value )
		{
			bool res = groupCode == _code;
			if ( res && !( LorlaRel.RTL.__Global.IsStringEmpty ( _value ) ) ) {
				res = res && ( groupValue == _value );
			}

			return res;
		}

		/// <summary>
		/// Writes one shape as DXF entities to _stream. Points become TEXT when they carry a label
		/// and POINT otherwise; multipoints become one POINT each; arcs become one POLYLINE per
		/// part. Polygons and multipatches become a polyface mesh, a single 3DFACE, or closed
		/// POLYLINEs, followed by an optional label TEXT. The layer name comes from DXF_LAYER,
		/// otherwise from the source layer's file name, falling back to "0" when that name is not a
		/// known layer.
		/// </summary>
		internal void writeShape( DRAROVEL_BufferedStream _stream, DRAROVEL_Shape _shape )
		{
			T_WriteState state = new T_WriteState();
			state._strm = _stream;
			state._shp = _shape;
			state.owner = this;
			int part ,partSize ,pnt ;
			DRAROVEL_Point3D ptg ;
			bool zVaries ,is3D ;
			double firstZ ;
			bool asMesh ;
			DRAROVEL_MultiPatchBuilder builder ;
			DRAROVEL_SingleVector vec = default(DRAROVEL_SingleVector);
			int idx1 = 0 ,idx2 = 0 ,idx3 = 0 ;
			int i ;
			if ( state._shp.Params.Labels.Field == null )
				state._shp.Params.Labels.Field = "";

			DRAROVEL_DimensionType dim = state._shp.Dimension;
			is3D = ( dim >= DRAROVEL_DimensionType.XYZ ) && ( dim <= DRAROVEL_DimensionType.XYZM ) ;
			zVaries = false;
			firstZ = 0 ;
			// zVaries becomes true when any point of a part differs in Z from that part's first
			// point. It selects the 3D polyline flags and allows mesh export.
			if ( ( state._shp is DRAROVEL_ShapeArc ) || ( state._shp is DRAROVEL_ShapePolygon ) ) {
				for ( part = 0 ; part < state._shp.GetNumParts(  ) ; part++ ) {
					for ( pnt = 0 ; pnt < state._shp.GetPartSize ( part ) ; pnt++ ) {
						if ( pnt == 0 ) {
							ptg = state._shp.GetPoint3D ( part, pnt ) ;
							firstZ = ptg.Z;
						}

						if ( firstZ != state._shp.GetPoint3D(part ,pnt).Z ) {
							zVaries = true;
						}
					}
				}
			}

			// Mesh export needs both the ExportPolygon3DAsMesh metadata switch and varying Z.
			asMesh = ( __Global.GisMetadataAsBoolean ( "DRAROVEL_LayerDXF.ExportPolygon3DAsMesh", false ) ) && zVaries ;
			state._shp.Lock( DRAROVEL_Lock.Projection ) ;
			try {
				state.lname = LorlaRel.RTL.__Global.Trim ( LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( "DXF_LAYER" ) ) ) ;
				if ( LorlaRel.RTL.__Global.IsStringEmpty ( state.lname ) ) {
					state.lname = LorlaRel.RTL.__Global.Trim ( __Global.GetFileNameNoExt(__Global.GetFileName ( state._shp.Layer.Name )) );
					if ( ( layerInfos.Count > 0 ) && ! layerInfos.ContainsKey( state.lname ) ) {
						state.lname = new string ('0',1) ;
					}
				}

				if ( state._shp is DRAROVEL_ShapePoint ) {
					if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( "DXF_LABEL" ) ) ) ) ) {
						writeText(ref state ,false) ;
						writeLayerName(ref state) ;
					}
					else if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( state._shp.Params.Labels.Field ) ) ) {
						writeText(ref state ,true) ;
						writeLayerName(ref state) ;
					}
					else {
						state._strm.WriteLine ( "  0" ) ;
						state._strm.WriteLine ( "POINT" ) ;
						writeLayerName(ref state) ;
						ptg = state._shp.GetPoint3D ( 0, 0 ) ;
						state._strm.WriteLine ( " 10" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.X) );
						state._strm.WriteLine ( " 20" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Y) );
						state._strm.WriteLine ( " 30" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Z) );
					}

					writeColor(ref state ,state._shp.Params.Marker.Color ,LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( "DXF_COLOR" ) )) ;
					writeAttributes(ref state) ;
				}
				else if ( state._shp is DRAROVEL_ShapeMultiPoint ) {
					for ( pnt = 0 ; pnt < state._shp.GetPartSize ( 0 ) ; pnt++ ) {
						state._strm.WriteLine ( "  0" ) ;
						state._strm.WriteLine ( "POINT" ) ;
						writeLayerName(ref state) ;
						writeColor(ref state ,state._shp.Params.Marker.Color ,LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( "DXF_COLOR" ) )) ;
						ptg = state._shp.GetPoint3D ( 0, pnt ) ;
						state._strm.WriteLine ( " 10" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.X) );
						state._strm.WriteLine ( " 20" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Y) );
						state._strm.WriteLine ( " 30" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Z) );
						writeAttributes(ref state) ;
					}
				}
				else if ( state._shp is DRAROVEL_ShapeArc ) {
					for ( part = 0 ; part < state._shp.GetNumParts(  ) ; part++ ) {
						state._strm.WriteLine ( "  0" ) ;
						state._strm.WriteLine ( "POLYLINE" ) ;
						writeLayerName(ref state) ;
						writeColor(ref state ,state._shp.Params.Line.Color ,LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( "DXF_COLOR" ) )) ;
						state._strm.WriteLine ( " 66" ) ;
						state._strm.WriteLine ( " 1" ) ;
						state._strm.WriteLine ( " 10" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
						state._strm.WriteLine ( " 20" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
						state._strm.WriteLine ( " 30" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
						state._strm.WriteLine ( " 70" ) ;
						// Polyline flag 8 when Z varies, otherwise 0; the matching vertex flags
						// are 32 and 0.
						if ( zVaries ) {
							state._strm.WriteLine ( " 8" ) ;
						}
						else
							state._strm.WriteLine ( " 0" ) ;

						writeAttributes(ref state) ;
						for ( pnt = 0 ; pnt < state._shp.GetPartSize ( part ) ; pnt++ ) {
							state._strm.WriteLine ( "  0" ) ;
							state._strm.WriteLine ( "VERTEX" ) ;
							writeLayerName(ref state) ;
							state._strm.WriteLine ( " 70" ) ;
							if ( zVaries ) {
								state._strm.WriteLine ( " 32" ) ;
							}
							else
								state._strm.WriteLine ( " 0" ) ;

							ptg = state._shp.GetPoint3D ( part, pnt ) ;
							state._strm.WriteLine ( " 10" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.X) );
							state._strm.WriteLine ( " 20" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Y) );
							state._strm.WriteLine ( " 30" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Z) );
						}

						state._strm.WriteLine ( "  0" ) ;
						state._strm.WriteLine ( "SEQEND" ) ;
					}
				}
				else if ( ( state._shp is DRAROVEL_ShapePolygon ) || ( state._shp is DRAROVEL_ShapeMultiPatch ) ) {
					// Polyface output: header flag 64, then the builder's vertices with flag 192,
					// then its triangles as coordinate-less vertices with flag 128 whose groups
					// 71–73 give the corner numbers. This is the form readPolyline reads back
					// through its flag-64 branch.
					if ( asMesh ) {
						state._strm.WriteLine ( "  0" ) ;
						state._strm.WriteLine ( "POLYLINE" ) ;
						writeLayerName(ref state) ;
						writeColor(ref state ,state._shp.Params.Area.OutlineColor ,LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( "DXF_COLOR" ) )) ;
						state._strm.WriteLine ( " 66" ) ;
						state._strm.WriteLine ( " 1" ) ;
						state._strm.WriteLine ( " 10" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
						state._strm.WriteLine ( " 20" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
						state._strm.WriteLine ( " 30" ) ;
						state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
						state._strm.WriteLine ( " 70" ) ;
						state._strm.WriteLine ( " 64" ) ;
						writeAttributes(ref state) ;
						builder = new DRAROVEL_MultiPatchBuilder(  ) ;
						try {
							builder.BuildMesh ( state._shp ) ;
							for ( i = 0 ; i < builder.VertexesCount ; i++ ) {
								builder.GetVertex ( i, ref vec ) ;
								state._strm.WriteLine ( "  0" ) ;
								state._strm.WriteLine ( "VERTEX" ) ;
								writeLayerName(ref state) ;
								state._strm.WriteLine ( " 10" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(vec.X) );
								state._strm.WriteLine ( " 20" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(vec.Y) );
								state._strm.WriteLine ( " 30" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(vec.Z) );
								state._strm.WriteLine ( " 70" ) ;
								state._strm.WriteLine ( " 192" ) ;
							}

							for ( i = 0 ; i < builder.FacesCount ; i++ ) {
								builder.GetFace ( i, ref idx1, ref idx2, ref idx3 ) ;
								state._strm.WriteLine ( "  0" ) ;
								state._strm.WriteLine ( "VERTEX" ) ;
								writeLayerName(ref state) ;
								state._strm.WriteLine ( " 10" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
								state._strm.WriteLine ( " 20" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
								state._strm.WriteLine ( " 30" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
								state._strm.WriteLine ( " 70" ) ;
								state._strm.WriteLine ( " 128" ) ;
								state._strm.WriteLine ( " 71" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.IntToStr ( idx1 ) );
								state._strm.WriteLine ( " 72" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.IntToStr ( idx2 ) );
								state._strm.WriteLine ( " 73" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.IntToStr ( idx3 ) );
							}

							state._strm.WriteLine ( "  0" ) ;
							state._strm.WriteLine ( "SEQEND" ) ;
						} finally {
							object obj = builder;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
							builder = (DRAROVEL_MultiPatchBuilder)obj;
						}

						if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( state._shp.Params.Labels.Field ) ) ) ) ) {
							writeText(ref state ,true) ;
						}

						writeLayerName(ref state) ;
					}
					else {
						// A single 3D part of 3 to 5 points is written as one 3DFACE.
						if ( is3D && ( state._shp.GetNumParts(  ) == 1 ) && ( state._shp.GetPartSize ( 0 ) >= 3 ) && !( state._shp.GetPartSize ( 0 ) > 5 ) ) {
							partSize = state._shp.GetPartSize ( 0 ) ;
							state._strm.WriteLine ( "  0" ) ;
							state._strm.WriteLine ( "3DFACE" ) ;
							writeLayerName(ref state) ;
							writeColor(ref state ,state._shp.Params.Area.OutlineColor ,LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( "DXF_COLOR" ) )) ;
							ptg = state._shp.GetPoint3D ( 0, 0 ) ;
							state._strm.WriteLine ( " 10" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.X) );
							state._strm.WriteLine ( " 20" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Y) );
							state._strm.WriteLine ( " 30" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Z) );
							ptg = state._shp.GetPoint3D ( 0, 1 ) ;
							state._strm.WriteLine ( " 11" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.X) );
							state._strm.WriteLine ( " 21" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Y) );
							state._strm.WriteLine ( " 31" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Z) );
							ptg = state._shp.GetPoint3D ( 0, 2 ) ;
							state._strm.WriteLine ( " 12" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.X) );
							state._strm.WriteLine ( " 22" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Y) );
							state._strm.WriteLine ( " 32" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Z) );
							// The fourth corner is point 3 unless that point repeats point 0 or
							// the part has only 3 points. In both of those cases the third corner
							// is repeated, which read3DFace turns back into a triangle.
							if ( partSize > 3 ) {
								ptg = state._shp.GetPoint3D ( 0, 3 ) ;
								if ( __Global.GisIsSamePoint3D ( ptg, state._shp.GetPoint3D ( 0, 0 ) ) ) {
									ptg = state._shp.GetPoint3D ( 0, 2 ) ;
								}
							}

							state._strm.WriteLine ( " 13" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.X) );
							state._strm.WriteLine ( " 23" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Y) );
							state._strm.WriteLine ( " 33" ) ;
							state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Z) );
							state._strm.WriteLine ( " 70" ) ;
							state._strm.WriteLine ( " 0" ) ;
							writeAttributes(ref state) ;
						}
						else {
							for ( part = 0 ; part < state._shp.GetNumParts(  ) ; part++ ) {
								state._strm.WriteLine ( "  0" ) ;
								state._strm.WriteLine ( "POLYLINE" ) ;
								writeLayerName(ref state) ;
								writeColor(ref state ,state._shp.Params.Area.OutlineColor ,LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( "DXF_COLOR" ) )) ;
								state._strm.WriteLine ( " 66" ) ;
								state._strm.WriteLine ( " 1" ) ;
								state._strm.WriteLine ( " 10" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
								state._strm.WriteLine ( " 20" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
								state._strm.WriteLine ( " 30" ) ;
								state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) );
								state._strm.WriteLine ( " 70" ) ;
								// Closed polylines: flag 1 is the bit readPolyline tests to make a
								// polygon, and 9 adds 8 to it when Z varies.
								if ( zVaries ) {
									state._strm.WriteLine ( " 9" ) ;
								}
								else
									state._strm.WriteLine ( " 1" ) ;

								writeAttributes(ref state) ;
								for ( pnt = 0 ; pnt < state._shp.GetPartSize ( part ) ; pnt++ ) {
									state._strm.WriteLine ( "  0" ) ;
									state._strm.WriteLine ( "VERTEX" ) ;
									writeLayerName(ref state) ;
									state._strm.WriteLine ( " 70" ) ;
									if ( zVaries ) {
										state._strm.WriteLine ( " 32" ) ;
									}
									else
										state._strm.WriteLine ( " 1" ) ;

									ptg = state._shp.GetPoint3D ( part, pnt ) ;
									state._strm.WriteLine ( " 10" ) ;
									state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.X) );
									state._strm.WriteLine ( " 20" ) ;
									state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Y) );
									state._strm.WriteLine ( " 30" ) ;
									state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr(ptg.Z) );
								}

								state._strm.WriteLine ( "  0" ) ;
								state._strm.WriteLine ( "SEQEND" ) ;
							}
						}

						if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( LorlaRel.RTL.__Global.VarToString ( state._shp.GetField ( state._shp.Params.Labels.Field ) ) ) ) ) {
							writeText(ref state ,true) ;
						}

						writeLayerName(ref state) ;
					}
				}
			} finally {
				state._shp.Unlock(  ) ;
			}
		}

		/// <summary>
		/// Recreates the sublayer list: existing sublayers are freed and removed, then one sublayer
		/// is created for each layerInfos entry.
		/// </summary>
		internal void buildSubLayers(  )
		{
			if ( SubLayers == null ) {
				SubLayers = new LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract>(false) ;
			}

			int i ;
			int last = FSubLayers.Count - 1;
			for ( i = 0 ; i <= last ; i++ )
				LorlaRel.RTL.__Global.FreeObjectNotNil ( FSubLayers [ i ] as DRAROVEL_Layer ) ;

			SubLayers.Clear(  ) ;
			if ( layerInfos != null ) {
				foreach ( KeyValuePair<string, object> pair in layerInfos ) {
					createSubLayer ( pair.Value ) ;
				}
			}
		}

		/// <summary>
		/// Orders sublayers by name with CompareLayerNames; setUp calls it after all entities are
		/// read.
		/// </summary>
		internal void sortSubLayers(  )
		{
			SubLayers.Sort ( new System.Comparison<DRAROVEL_LayerAbstract>( __Global.CompareLayerNames ) ) ;
		}

		/// <summary>
		/// Returns the sublayer for a DXF layer name, creating the layer record, the sublayer, or
		/// both on first use. Entities on layers absent from TABLES therefore still get their own
		/// sublayer.
		/// </summary>
		internal DRAROVEL_LayerVector getSubLayer( String _name )
		{
			object info;
			DRAROVEL_LayerVector res = this;
			if ( layerInfos.TryGetValue ( _name, out info ) ) {
				res = (DRAROVEL_LayerVector)(info as Internal.DxfLayerInfo).NVIo ;
				if ( res == null ) {
					res = createSubLayer(info) ;
				}
			}
			else {
				info = Internal.DxfLayerInfo.DVIc ( _name ) ;
				layerInfos.Add ( _name,info ) ;
				res = createSubLayer(info) ;
			}

			return res;
		}

		/// <summary>
		/// Adds the seven DXF_* fields the readers set, skipping any that already exist, so it can
		/// be called repeatedly on this layer and on every sublayer.
		/// </summary>
		internal void addDxfFields( DRAROVEL_LayerVector _layer )
		{
			if ( _layer.FindField ( "DXF_LAYER" ) < 0 ) {
				_layer.AddFieldInternal ( "DXF_LAYER", DRAROVEL_FieldType.String, 1, 0 ) ;
			}

			if ( _layer.FindField ( "DXF_ELEVATION" ) < 0 ) {
				_layer.AddFieldInternal ( "DXF_ELEVATION", DRAROVEL_FieldType.Number, 18, 6 ) ;
			}

			if ( _layer.FindField ( "DXF_LABEL" ) < 0 ) {
				_layer.AddFieldInternal ( "DXF_LABEL", DRAROVEL_FieldType.String, 1, 0 ) ;
			}

			if ( _layer.FindField ( "DXF_LABEL_ANGLE" ) < 0 ) {
				_layer.AddFieldInternal ( "DXF_LABEL_ANGLE", DRAROVEL_FieldType.Number, 5, 6 ) ;
			}

			if ( _layer.FindField ( "DXF_COLOR" ) < 0 ) {
				_layer.AddFieldInternal ( "DXF_COLOR", DRAROVEL_FieldType.Number, 5, 0 ) ;
			}

			if ( _layer.FindField ( "DXF_WEIGHT" ) < 0 ) {
				_layer.AddFieldInternal ( "DXF_WEIGHT", DRAROVEL_FieldType.Number, 5, 0 ) ;
			}

			if ( _layer.FindField ( "DXF_LABEL_HEIGHT" ) < 0 ) {
				_layer.AddFieldInternal ( "DXF_LABEL_HEIGHT", DRAROVEL_FieldType.Number, 5, 0 ) ;
			}
		}

		/// <summary>
		/// Builds a sublayer for one layer record. Name and caption come from the record's cVI1 and
		/// activity from its gVIS. Styling is copied from this layer and then overridden with the
		/// record's colour, pen style, symbol and width. The colour gets the same
		/// background-contrast XOR as setColor. The sublayer is stored back in the record's NVIo so
		/// getSubLayer finds it, and it receives the DXF fields.
		/// </summary>
		internal DRAROVEL_LayerVector createSubLayer( object _info )
		{
			DRAROVEL_LayerSublayerVector sub ;
			Internal.DxfLayerInfo info = _info as Internal.DxfLayerInfo;
			sub = new DRAROVEL_LayerSublayerVector(  ) ;
			sub.Name = info.cVI1;
			sub.Caption = info.cVI1;
			sub.Active = info.gVIS ;
			sub.Viewer = Viewer;
			sub.Renderer = Renderer;
			sub.SupportedShapes = DRAROVEL_ShapeType.Point | DRAROVEL_ShapeType.MultiPoint | DRAROVEL_ShapeType.Arc | DRAROVEL_ShapeType.Polygon | DRAROVEL_ShapeType.MultiPatch ;
			sub.Params.Assign ( Params ) ;
			sub.IgnoreShapeParams = IgnoreShapeParams;
			sub.UseParentParams = false;
			sub.ParentLayer = this;
			sub.Params.Marker.SmartSize = 0;
			sub.Params.Labels.SmartSize = 0;
			sub.Params.Ground = DRAROVEL_3DGroundType.AboveZero;
			sub.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify;
			SubLayers.Add ( sub ) ;
			DRAROVEL_Color background ;
			if ( Viewer != null ) {
				background = Viewer.Ref.Color ;
			}
			else
				background = DRAROVEL_Color.White ;

			DRAROVEL_Color color = colorFromIndex( info.nVIO ) ;
			byte r = color.R ;
			byte g = color.G ;
			byte b = color.B ;
			byte bgR = background.R ;
			byte bgG = background.G ;
			byte bgB = background.B ;
			if ( ( LorlaRel.RTL.__Global.Abs ( bgR - r ) < 16 ) && ( LorlaRel.RTL.__Global.Abs ( bgG - g ) < 16 ) && ( LorlaRel.RTL.__Global.Abs ( bgB - b ) < 16 ) ) {
				color = DRAROVEL_Color.FromRGB ( (byte)( r ^ bgR ), (byte)( g ^ bgG ), (byte)( b ^ bgB ) ) ;
			}

			sub.Params.Marker.SmartSize = 0;
			sub.Params.Marker.Color = color;
			sub.Params.Marker.Size = 1;
			sub.Params.Line.Color = color;
			sub.Params.Line.Style = info.WVIR ;
			if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( info.hVIt ) ) ) {
				sub.Params.Line.StyleAsText = "SYMBOL:" + info.hVIt ;
			}

			// The stored width is truncated to an integer.
			sub.Params.Line.Width = (int)( LorlaRel.RTL.__Global.TruncS ( info.sVIX ) ) ;
			sub.Params.Area.Color = color;
			sub.Params.Area.OutlineColor = color;
			sub.Params.Area.OutlineStyle = info.WVIR ;
			if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( info.hVIt ) ) ) {
				sub.Params.Area.OutlineStyleAsText = "SYMBOL:" + info.hVIt ;
			}

			sub.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid;
			sub.Params.Ground = DRAROVEL_3DGroundType.AboveZero;
			sub.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify;
			sub.Params.Labels.Allocator = false;
			sub.Params.Labels.Duplicates = true;
			sub.Params.Labels.Color = sub.Params.Marker.Color;
			sub.Params.Labels.FontColor = sub.Params.Marker.Color;
			sub.Params.Labels.Position = DRAROVEL_LabelPosition.UpRight;
			sub.Params.Labels.SmartSize = 0;
			sub.Params.Labels.Field = "DXF_LABEL";
			info.NVIo = sub ;
			addDxfFields ( sub ) ;
			DRAROVEL_LayerVector res = sub;
			return res;
		}

		/// <summary>
		/// Opens and reads the whole file. It detects the binary form from the first line, applies
		/// any forced code page, and scans the header, tables and blocks up to ENTITIES. It then
		/// builds sublayers from the layer records and reads every entity. Afterwards sublayers are
		/// sorted, their extents and field structures are merged into this layer, and with
		/// ForceExtent the extent is clipped to the header extent. Any exception during the scan is
		/// rethrown as EGIS_Exception carrying the current line number, and the stream and block
		/// index are freed on every path.
		/// </summary>
		protected internal override void setUp()
		{
			base.setUp(  ) ;
			bool entitiesFound;
			int i ;
			String layerName ;
			FSupportedShapes = DRAROVEL_ShapeType.Unknown | DRAROVEL_ShapeType.Point | DRAROVEL_ShapeType.Arc | DRAROVEL_ShapeType.Polygon | DRAROVEL_ShapeType.MultiPatch ;
			Params.Ground = DRAROVEL_3DGroundType.AboveZero;
			// The block index must exist before readBlock records positions into it.
			prepareBlocks(  ) ;
			if ( !( LorlaRel.RTL.__Global.IsStringEmpty ( Path ) ) ) {
				addDxfFields ( this ) ;
				stream = new DRAROVEL_BufferedFileStream( Path, DRAROVEL_StreamMode.Read ) ;
				stream.CodePage = CodePage ;
				RaiseBusyPrepare ( this, LorlaRel.RTL.__Global.Format ( __Global._rsrc (__Global.GIS_RS_BUSY_READ), new object[] { Name } ) ) ;
				Lock() ;
				try {
					lineNo = 0 ;
					maxLineNo = 0 ;
					maxPosition = 0 ;
					isEof = stream.Position >= stream.Size ;
					groupValue = "";
					isBinary = false;
					insertLayer = new string ('0',1) ;
					lastColor = 0 ;
					ocsMatrix = __Global.H4(  ) ;
					blockMatrix = __Global.H4(  ) ;
					headerExtent = __Global.GisNoWorld3D(  ) ;
					// Binary files begin with this sentinel line, and reading then continues at
					// byte 32; text files are read from the start.
					if ( stream.ReadLine() == "AutoCAD Binary DXF" ) {
						isBinary = true;
						stream.Position = 32;
					} else {
						stream.Position = 0;
					}

					// A non-zero FCodePageForced is applied at once and marked fixed, so later
					// $ACADVER or $DWGCODEPAGE values are ignored.
					stream.CodePage = FCodePageForced ;
					if ( FCodePageForced == 0 ) {
						stream.FixCodePage = true;
					} else {
						stream.FixCodePage = false;
						codePageFixed = true;
					}

					try {
						entitiesFound = false;
						// The first pair is loaded by the readPair at the bottom of this loop.
						// Each helper returns with a pair current, and that same readPair then
						// steps past it.
						while ( ! isEof && ! isPair ( 0, "EOF" ) ) {
							if ( isPair ( 9, "$ACADVER" ) ) {
								readAcadVersion(  ) ;
							}
							else if ( isPair ( 9, "$DWGCODEPAGE" ) ) {
								readCodePage(  ) ;
							}
							else if ( isPair ( 2, "TABLES" ) ) {
								readTables(  ) ;
							}
							else if ( isPair ( 0, "BLOCK" ) ) {
								readBlock(  ) ;
							}
							else if ( isPair ( 9, "$EXTMIN" ) ) {
								readExtMin(  ) ;
							}
							else if ( isPair ( 9, "$EXTMAX" ) ) {
								readExtMax(  ) ;
							}
							else if ( isPair ( 2, "ENTITIES" ) ) {
								// Tables and block positions must be known before entities are
								// read, so the scan stops at the ENTITIES marker.
								entitiesFound = true;
								break ;
							}

							readPair(  ) ;
						}

						// A file without a LAYER table still gets a record for layer "0".
						if ( layerInfos.Count == 0 ) {
							layerInfos.AddOrSetValue ( new string ('0',1), Internal.DxfLayerInfo.DVIc ( new string ('0',1) ) ) ;
						}

						buildSubLayers(  ) ;
						if ( entitiesFound ) {
							// Steps past the "2 ENTITIES" pair. Each entity reader normally leaves
							// the next group-0 pair current, so only unrecognised pairs are
							// advanced here.
							readPair(  ) ;
							while ( ! isEof && ! isPair ( 0, "EOF" ) ) {
								if ( isPair ( 0, "POINT" ) ) {
									readPoint(  ) ;
								}
								else if ( isPair ( 0, "TEXT" ) ) {
									readText(  ) ;
								}
								else if ( isPair ( 0, "MTEXT" ) ) {
									readText(  ) ;
								}
								else if ( isPair ( 0, "ATTRIB" ) ) {
									readText(  ) ;
								}
								else if ( isPair ( 0, "INSERT" ) ) {
									readInsert(  ) ;
								}
								else if ( isPair ( 0, "SOLID" ) ) {
									readSolid(  ) ;
								}
								else if ( isPair ( 0, "3DFACE" ) ) {
									read3DFace(  ) ;
								}
								else if ( isPair ( 0, "SPLINE" ) ) {
									readSpline(  ) ;
								}
								else if ( isPair ( 0, "LINE" ) ) {
									readLine(  ) ;
								}
								else if ( isPair ( 0, "MLINE" ) ) {
									readMLine(  ) ;
								}
								else if ( isPair ( 0, "ARC" ) ) {
									readArc(  ) ;
								}
								else if ( isPair ( 0, "ELLIPSE" ) ) {
									readEllipse(  ) ;
								}
								else if ( isPair ( 0, "CIRCLE" ) ) {
									readCircle(  ) ;
								}
								else if ( isPair ( 0, "POLYLINE" ) ) {
									readPolyline(  ) ;
								}
								else if ( isPair ( 0, "LWPOLYLINE" ) ) {
									readLwPolyline(  ) ;
								}
								else if ( isPair ( 0, "MPOLYGON" ) ) {
									readMPolygon(  ) ;
								}
								else if ( isPair ( 0, "HATCH" ) ) {
									readHatch(  ) ;
								}
								else {
									readPair(  ) ;
								}
							}
						}

						sortSubLayers(  ) ;
						if ( SubLayers != null ) {
							int count = SubLayers.Count ;
							for ( i = 0 ; i < count ; i++ ) {
								Extent = __Global.GisMaxExtent ( ( SubLayers [ i ] as DRAROVEL_LayerVector ).Extent, Extent ) ;
								MergeStructure ( ( SubLayers [ i ] as DRAROVEL_LayerVector ) ,false ) ;
							}
						}

						if ( forceExtentValue && ! ( __Global.GisIsNoWorld3D ( headerExtent ) ) ) {
							// The extent is narrowed to the header rectangle only if the two
							// overlap. Shapes whose extent does not meet the result are then
							// deleted, iterating from the end so deletions do not shift unvisited
							// indexes.
							if ( __Global.GisIsCommonExtent( Extent ,__Global.GisExtent ( headerExtent.XMin, headerExtent.YMin, headerExtent.XMax, headerExtent.YMax ) ) ) {
								Extent = __Global.GisCommonExtent ( Extent, __Global.GisExtent ( headerExtent.XMin, headerExtent.YMin, headerExtent.XMax, headerExtent.YMax ) ) ;
							}

							for ( i = Items.Count - 1 ; i >= 0 ; i-- ) {
								if ( ! ( __Global.GisIsCommonExtent ( Items [ i ].Extent ,Extent ) ) ) {
									Items.Delete ( i ) ;
								}
							}
						}

						// When no layer record exists, layer names are taken from the shapes'
						// DXF_LAYER field.
						if ( layerInfos.Count == 0 ) {
							int count = Items.Count ;
							for ( i = 0 ; i < count ; i++ ) {
								layerName = LorlaRel.RTL.__Global.VarToString ( Items [ i ].GetField ( "DXF_LAYER" ) ) ;
								layerInfos.AddOrSetValue ( layerName,Internal.DxfLayerInfo.DVIc ( layerName ) ) ;
							}
						}
					} catch ( System.Exception ) {
						throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_TXTFILESTRUCT), Path, lineNo) ;
					}
				} finally {
					Unlock() ;
					ClearModified(  ) ;
					RaiseBusyRelease ( this ) ;
					// The code page the stream finally settled on is copied back before the stream
					// is freed.
					CodePage = stream.CodePage ;
					object obj = stream ;
					LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
					stream = (DRAROVEL_BufferedStream)obj ;
					obj = blockPositions ;
					LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
					blockPositions = (LorlaRel.RTL.TDictionary<string, long>)obj ;
				}
			}
			SetCSByEPSG(0);
			if ( __Global.SafeFileExists(Path) )
				FAge = __Global.GisFileAge(Path);
			FFileInfo = "AutoCAD Export (" + versionName + " DXF)" ;
		}

		/// <summary>
		/// Builds a new list of layer names on each call, in the dictionary's enumeration order.
		/// </summary>
		protected internal LorlaRel.RTL.TStringList fget_Layers(  )
		{
			LorlaRel.RTL.TStringList list = new LorlaRel.RTL.TStringList(  ) ;
			if ( layerInfos != null ) {
				foreach ( KeyValuePair<string, object> pair in layerInfos ) {
					list.Add ( pair.Key ) ;
				}
			}

			return list;
		}

		/// <summary>
		/// Frees each layer record, then the two dictionaries, any open stream and the block index,
		/// before the base class is destroyed.
		/// </summary>
		protected internal override void doDestroy(  )
		{
			if ( layerInfos != null ) {
				foreach ( KeyValuePair<string, object> pair in layerInfos ) {
					LorlaRel.RTL.__Global.FreeObjectNotNil ( pair.Value ) ;
				}
			}

			object obj = layerInfos ;
			LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
			layerInfos = (LorlaRel.RTL.TDictionary<string, object>)obj ;
			obj = lineTypes ;
			LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
			lineTypes = (LorlaRel.RTL.TDictionary<string, string>)obj ;
			obj = stream ;
			LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
			stream = (DRAROVEL_BufferedStream)obj ;
			obj = blockPositions ;
			LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
			blockPositions = (LorlaRel.RTL.TDictionary<string,long>)obj ;
			base.doDestroy(  ) ;
		}

		/// <summary>
		/// Rotates (X,Y) about the coordinate origin by _angle, then offsets the result by _origin;
		/// Z becomes _origin.Z. Point (2,0) turned by π/2 with origin (10,10) ends at (10,12).
		/// </summary>
		internal static void rotatePoint( ref DRAROVEL_Point3D _ptg, DRAROVEL_Point3D _origin, double _angle )
		{
			double dx ,dy ;
			double sinVal = 0 ;
			double cosVal = 0 ;
			LorlaRel.RTL.__Global.SinCos ( _angle, ref sinVal, ref cosVal ) ;
			dx = _ptg.X * cosVal - _ptg.Y * sinVal ;
			dy = _ptg.X * sinVal + _ptg.Y * cosVal ;
			_ptg.X = _origin.X + dx ;
			_ptg.Y = _origin.Y + dy ;
			_ptg.Z = _origin.Z ;
		}

		/// <summary>
		/// Advances one character in groupValue. Past the end, c becomes '\0', which parseMText and
		/// readCodeValue use as their stop signal.
		/// </summary>
		internal static void nextChar( ref T_TextState _state )
		{
			_state.iPos = _state.iPos + 1 ;
			if ( _state.iPos < _state.len ) {
				_state.c = _state.owner.groupValue [ _state.iPos ] ;
			}
			else
				_state.c = '\0' ;
		}

		/// <summary>
		/// Collects the characters after the current one up to, but not including, the next ';' or
		/// the end of the text, and leaves c on the ';' so the caller's final nextChar steps past
		/// it. For "\fArial|b1;" with c on 'f', the value is "Arial|b1".
		/// </summary>
		internal static void readCodeValue( ref T_TextState _state )
		{
			_state.codevalue.Clear() ;
			while ( ( _state.c != ';' ) && ( _state.c != '\0' ) ) {
				nextChar ( ref _state ) ;
				if ( _state.c != ';' ) {
					_state.codevalue.Append ( _state.c ) ;
				}
			}
		}

		/// <summary>
		/// Turns the current group-1 value into label markup with a small state machine. State 1
		/// reads plain text, braces and % escapes; state 3 handles one backslash code; state 4
		/// copies one ordinary character. Closing tags for fonts and colours wait in revert and are
		/// emitted at the next '}' or font change. For example, "\fArial|b1;Hi}" becomes "&lt;FNT
		/// NAME="Arial"&gt;&lt;B&gt;Hi&lt;/FNT&gt;".
		/// </summary>
		internal static string parseMText( ref T_TextState _state )
		{
			int i ;
			string res = "" ;
			_state.iPos = 0 ;
			string value = _state.owner.groupValue ;
			_state.len = ( value != null ) ? value.Length : 0 ;
			if ( _state.len == 0 ) {
				return res ;
			}

			_state.c = _state.owner.groupValue [ _state.iPos ] ;
			_state.state = 0 ;
			_state.text = new System.Text.StringBuilder() ;
			_state.codevalue = new System.Text.StringBuilder() ;
			_state.tkn = new DRAROVEL_Tokenizer() ;
			_state.revert = new LorlaRel.RTL.TStringList() ;
			try {
				while ( _state.iPos < _state.len ) {
					switch ( _state.state ) {
						case 0 :
							_state.state = 1 ;
							break ;
						case 1 :
							// '{' only opens a group; its closing tags are collected in revert as
							// codes inside it are read.
							if ( _state.c == '{' ) {
								nextChar ( ref _state ) ;
							}
							else if ( _state.c == '}' ) {
								for ( i = 0 ; i < _state.revert.Count ; i++ ) {
									_state.text.Append ( _state.revert [ i ] ) ;
								}
								_state.revert.Clear() ;
								nextChar ( ref _state ) ;
							}
							else if ( _state.c == '\\' ) {
								_state.state = 3 ;
								nextChar ( ref _state ) ;
							}
							else if ( _state.c == '%' ) {
								// %%C, %%D and %%P become the diameter, degree and plus-minus
								// signs, %%U an underline end tag, and %%O nothing. Any other '%'
								// is dropped and scanning continues at the next character.
								_state.special = LorlaRel.RTL.__Global.UpperCase ( LorlaRel.RTL.__Global.Copy ( _state.owner.groupValue, _state.iPos, 3 ) ) ;
								if ( _state.special == "%%C" ) {
									_state.text.Append ( '⌀' ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
								}
								else if ( _state.special == "%%D" ) {
									_state.text.Append ( '°' ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
								}
								else if ( _state.special == "%%P" ) {
									_state.text.Append ( '±' ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
								}
								else if ( _state.special == "%%U" ) {
									_state.text.Append ( "</U>" ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
								}
								else if ( _state.special == "%%O" ) {
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
								}
								else {
									nextChar ( ref _state ) ;
								}
								_state.state = 1 ;
							}
							else {
								_state.state = 4 ;
							}
							break ;
						case 3 :
							_state.code = _state.c ;
							if ( ( _state.code == 'f' ) || ( _state.code == 'F' ) ) {
								readCodeValue ( ref _state ) ;
								for ( i = 0 ; i < _state.revert.Count ; i++ ) {
									_state.text.Append ( _state.revert [ i ] ) ;
								}
								_state.revert.Clear() ;
								// The font value is split on '|': the first piece is the font
								// name, and b1/b0 and i1/i0 open and close bold and italic.
								_state.tkn.Execute ( _state.codevalue.ToString(), new char[] { '|' } ) ;
								for ( i = 0 ; i < _state.tkn.Result.Count ; i++ ) {
									if ( i == 0 ) {
										_state.text.Append ( LorlaRel.RTL.__Global.Format ( "<FNT NAME=\"%s\">", new object[] { _state.tkn.Result [ 0 ] } ) ) ;
										_state.revert.Add ( "</FNT>" ) ;
									}
									else if ( _state.tkn.Result [ i ] == "b1" ) {
										_state.text.Append ( "<B>" ) ;
									}
									else if ( _state.tkn.Result [ i ] == "b0" ) {
										_state.text.Append ( "</B>" ) ;
									}
									else if ( _state.tkn.Result [ i ] == "i1" ) {
										_state.text.Append ( "<I>" ) ;
									}
									else if ( _state.tkn.Result [ i ] == "i0" ) {
										_state.text.Append ( "</I>" ) ;
									}
								}
							}
							else if ( ( _state.code == 's' ) || ( _state.code == 'S' ) ) {
								// \S stacked text is copied through as written, without its
								// terminating ';'.
								readCodeValue ( ref _state ) ;
								_state.text.Append ( _state.codevalue.ToString() ) ;
							}
							else if ( ( _state.code == 'a' ) || ( _state.code == 'A' ) ) {
								readCodeValue ( ref _state ) ;
							}
							else if ( ( _state.code == 'c' ) || ( _state.code == 'C' ) ) {
								// \C sets a colour from a palette index from 0 to 255; other
								// values are consumed but ignored.
								readCodeValue ( ref _state ) ;
								if ( LorlaRel.RTL.__Global.TryStrToInt ( _state.codevalue.ToString(), out _state.cval ) ) {
									if ( ( _state.cval >= 0 ) && ( _state.cval < 256 ) ) {
										_state.color = _state.owner.colorFromIndex ( _state.cval ) ;
										_state.text.Append ( LorlaRel.RTL.__Global.Format ( "<CLR red=\"%d\" green=\"%d\" blue=\"%d\">", new object[] { _state.color.R, _state.color.G, _state.color.B } ) ) ;
										_state.revert.Add ( "</CLR>" ) ;
									}
								}
							}
							else if ( _state.code == 'L' ) {
								_state.text.Append ( "<U>" ) ;
							}
							else if ( _state.code == 'l' ) {
								_state.text.Append ( "</U>" ) ;
							}
							else if ( ( _state.code == 'O' ) || ( _state.code == 'o' ) || ( _state.code == 'K' ) || ( _state.code == 'k' ) ) {
							}
							else if ( _state.code == 'P' ) {
								_state.text.Append ( "<BR>" ) ;
							}
							else if ( _state.code == 'p' ) {
								readCodeValue ( ref _state ) ;
							}
							else if ( _state.code == 'X' ) {
							}
							else if ( ( _state.code == 'Q' ) || ( _state.code == 'H' ) || ( _state.code == 'W' ) || ( _state.code == 'T' ) ) {
								readCodeValue ( ref _state ) ;
							}
							else if ( _state.code == '~' ) {
								_state.text.Append ( ' ' ) ;
							}
							else if ( _state.code == '\\' ) {
								_state.text.Append ( '\\' ) ;
							}
							else if ( _state.code == 'U' ) {
								nextChar ( ref _state ) ;
								if ( _state.c == '+' ) {
									nextChar ( ref _state ) ;
									_state.hex = LorlaRel.RTL.__Global.StrToIntDef ( "$" + LorlaRel.RTL.__Global.Copy ( _state.owner.groupValue, _state.iPos, 4 ), 0 ) ;
									_state.text.Append ( (char)_state.hex ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
									nextChar ( ref _state ) ;
								}
								else {
									_state.text.Append ( '\\' ) ;
									_state.text.Append ( 'U' ) ;
									_state.text.Append ( _state.c ) ;
								}
							}
							else {
								_state.text.Append ( '\\' ) ;
								_state.text.Append ( _state.c ) ;
							}
							// Every backslash code ends by moving past its last character or its
							// ';'.
							nextChar ( ref _state ) ;
							_state.state = 1 ;
							break ;
						case 4 :
							_state.text.Append ( _state.c ) ;
							nextChar ( ref _state ) ;
							_state.state = 1 ;
							break ;
					}
				}
			} finally {
				res = _state.text.ToString() ;
				object obj = _state.codevalue ;
				LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
				_state.codevalue = (System.Text.StringBuilder)obj ;
				obj = _state.text ;
				LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
				_state.text = (System.Text.StringBuilder)obj ;
				obj = _state.tkn ;
				LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
				_state.tkn = (DRAROVEL_Tokenizer)obj ;
				obj = _state.revert ;
				LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
				_state.revert = (LorlaRel.RTL.TStringList)obj ;
			}

			return res ;
		}

		/// <summary>
		/// Maps DXF alignment codes to a label position. hpos 0, 3 or 5 gives the Right column, 1
		/// or 4 Center, and 2 Left; vpos 0 or 2 gives Middle, 1 Up, and 3 Down, so hpos 1 with vpos
		/// 3 gives DownCenter. Other values return the enum default. hAlignCode and vAlignCode map
		/// back the other way when writing.
		/// </summary>
		internal static DRAROVEL_LabelPosition labelPosition( ref T_TextState _state )
		{
			DRAROVEL_LabelPosition res = default(DRAROVEL_LabelPosition) ;
			switch ( _state.hpos ) {
				case 0 :
				case 3 :
				case 5 :
					switch ( _state.vpos ) {
						case 0 :
						case 2 :
							res = DRAROVEL_LabelPosition.MiddleRight ;
							break ;
						case 1 :
							res = DRAROVEL_LabelPosition.UpRight ;
							break ;
						case 3 :
							res = DRAROVEL_LabelPosition.DownRight ;
							break ;
					}
					break ;
				case 1 :
				case 4 :
					switch ( _state.vpos ) {
						case 0 :
						case 2 :
							res = DRAROVEL_LabelPosition.MiddleCenter ;
							break ;
						case 1 :
							res = DRAROVEL_LabelPosition.UpCenter ;
							break ;
						case 3 :
							res = DRAROVEL_LabelPosition.DownCenter ;
							break ;
					}
					break ;
				case 2 :
					switch ( _state.vpos ) {
						case 0 :
						case 2 :
							res = DRAROVEL_LabelPosition.MiddleLeft ;
							break ;
						case 1 :
							res = DRAROVEL_LabelPosition.UpLeft ;
							break ;
						case 3 :
							res = DRAROVEL_LabelPosition.DownLeft ;
							break ;
					}
					break ;
			}

			return res ;
		}

		/// <summary>
		/// Samples a cubic B-spline into currShape. The first and last control points bracket
		/// samples taken for knot spans 3 to _count - 1, each span split into steps of one
		/// twenty-fifth of its length and evaluated by bsplinePoint. Zero-length spans are skipped
		/// because their step is 0.
		/// </summary>
		internal void addBSpline( DRAROVEL_Point3D[] _points, int _count, double[] _knots, int _knotCount )
		{
			T_SplineState state = new T_SplineState() ;
			int span ;
			double step ,param ;
			state._knot = _knots ;
			state._knotCount = _knotCount ;
			state._cp = _points ;
			state.owner = this ;
			state.owner.currShape.AddPoint3D ( state._cp [ 0 ] ) ;
			for ( span = 3 ; span <= _count - 1 ; span++ ) {
				step = ( state._knot [ span + 1 ] - state._knot [ span ] ) / 25 ;
				param = state._knot [ span ] ;
				while ( ( step > 0 ) && ( param < state._knot [ span + 1 ] ) ) {
					state.owner.currShape.AddPoint3D ( bsplinePoint ( ref state, span, param ) ) ;
					param += step ;
				}
			}

			state.owner.currShape.AddPoint3D ( state._cp [ _count - 1 ] ) ;
		}

		/// <summary>
		/// Cox–de Boor recursion for the B-spline basis value of _degree at knot _index. Degree 0
		/// is 1 on the half-open span [knot[i], knot[i+1]) and 0 elsewhere. Higher degrees blend
		/// the two lower-degree terms, treating any term with a zero denominator, or with a knot
		/// index at or past _knotCount, as 0.
		/// </summary>
		internal static double basisFunction( ref T_SplineState _state, int _degree, int _index, double _param )
		{
			double left = 0 ;
			double leftDenom ;
			double right = 0 ;
			double rightDenom ;
			double res ;
			if ( _degree == 0 ) {
				if ( ( _state._knot [ _index ] <= _param ) && ( _param < _state._knot [ _index + 1 ] ) ) {
					res = 1 ;
				}
				else
					res = 0 ;
				return res ;
			}

			if ( _index + _degree < _state._knotCount ) {
				leftDenom = _state._knot [ _index + _degree ] - _state._knot [ _index ] ;
				left = ( _param - _state._knot [ _index ] ) * basisFunction ( ref _state, _degree - 1, _index, _param ) ;
			}
			else
				leftDenom = 0 ;

			if ( leftDenom == 0 ) {
				left = 0 ;
			}
			else
				left /= leftDenom ;

			if ( _index + _degree + 1 < _state._knotCount ) {
				rightDenom = _state._knot [ _index + _degree + 1 ] - _state._knot [ _index + 1 ] ;
				right = ( _state._knot [ _index + _degree + 1 ] - _param ) * basisFunction ( ref _state, _degree - 1, _index + 1, _param ) ;
			}
			else
				rightDenom = 0 ;

			if ( rightDenom == 0 ) {
				right = 0 ;
			}
			else
				right /= rightDenom ;

			res = left + right ;
			return res ;
		}

		/// <summary>
		/// Weighted sum of the four control points _span - 3 through _span using their cubic basis
		/// values; no rational weights are applied.
		/// </summary>
		internal static DRAROVEL_Point3D bsplinePoint( ref T_SplineState _state, int _span, double _param )
		{
			double weight ;
			int i ;
			DRAROVEL_Point3D res = default(DRAROVEL_Point3D) ;
			res.X = 0 ;
			res.Y = 0 ;
			res.Z = 0 ;
			for ( i = _span - 3 ; i <= _span ; i++ ) {
				weight = basisFunction ( ref _state, 3, i, _param ) ;
				res.X = res.X + _state._cp [ i ].X * weight ;
				res.Y = res.Y + _state._cp [ i ].Y * weight ;
				res.Z = res.Z + _state._cp [ i ].Z * weight ;
			}

			return res ;
		}

		/// <summary>
		/// Creates currShape for readPolyline once, from the header state: a polygon when flag bit
		/// 1 is set, a multipatch for bit 64, and an arc otherwise. It also builds the OCS from the
		/// extrusion, sets layer, sublayer and elevation, clears the fill pattern of polygons, and
		/// applies non-zero colour, line type and weight. Later calls do nothing because currShape
		/// is no longer null.
		/// </summary>
		internal static void preparePolylineShape( ref T_PolylineState _state )
		{
			if ( _state.owner.currShape == null ) {
				_state.owner.prepareOcs ( _state.extr ) ;
				if ( ( _state.attr & 1 ) == 1 ) {
					_state.owner.currShape = _state.owner.CreateShape ( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ ) ;
				}
				else if ( ( _state.attr & 64 ) == 64 ) {
					_state.owner.currShape = _state.owner.CreateShape ( DRAROVEL_ShapeType.MultiPatch, DRAROVEL_DimensionType.XYZ ) ;
				}
				else
					_state.owner.currShape = _state.owner.CreateShape ( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;

				_state.owner.currShape.Lock ( DRAROVEL_Lock.Projection ) ;
				_state.owner.currShape.SetField ( "DXF_LAYER", _state.layername ) ;
				_state.owner.currShape.Layer = _state.owner.getSubLayer ( _state.layername ) ;
				if ( ( _state.attr & 1 ) == 1 ) {
					_state.owner.currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				}
				_state.owner.currShape.SetField ( "DXF_ELEVATION", _state.elev ) ;
				if ( _state.color != 0 ) {
					_state.owner.setColor ( _state.color ) ;
				}
				if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _state.lstyle ) ) {
					_state.owner.setLineStyle ( _state.layername, _state.lstyle ) ;
				}
				if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _state.lweight ) ) {
					_state.owner.setLineWeight ( _state.lweight ) ;
				}
			}
		}

		/// <summary>
		/// Creates currShape once for readLwPolyline: a polygon when bit 1 of attr is set and an
		/// arc otherwise. It adds the first part and clears the fill pattern for either kind. The
		/// line weight falls back to the constant width from group 43 when no group 370 was read.
		/// </summary>
		internal static void prepareLwPolylineShape( ref T_LwPolylineState _state )
		{
			if ( _state.owner.currShape == null ) {
				if ( ( _state.attr & 1 ) != 0 ) {
					_state.owner.currShape = _state.owner.CreateShape ( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ ) ;
				}
				else
					_state.owner.currShape = _state.owner.CreateShape ( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;

				_state.owner.currShape.Lock ( DRAROVEL_Lock.Projection ) ;
				_state.owner.currShape.AddPart() ;
				_state.owner.currShape.SetField ( "DXF_LAYER", _state.layername ) ;
				_state.owner.currShape.Layer = _state.owner.getSubLayer ( _state.layername ) ;
				_state.owner.currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				_state.owner.currShape.SetField ( "DXF_ELEVATION", _state.elev ) ;
				if ( _state.color != 0 ) {
					_state.owner.setColor ( _state.color ) ;
				}
				if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _state.lstyle ) ) {
					_state.owner.setLineStyle ( _state.layername, _state.lstyle ) ;
				}
				if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _state.lweight ) ) {
					_state.owner.setLineWeight ( _state.lweight ) ;
				}
				else if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _state.cwidth ) ) {
					_state.owner.setLineWeight ( _state.cwidth ) ;
				}
			}
		}

		/// <summary>
		/// Creates a polygon with one part for readMPolygon and applies layer, sublayer, elevation,
		/// non-zero colour, line type and weight.
		/// </summary>
		internal static void prepareMPolygonShape( ref T_MPolygonState _state )
		{
			_state.owner.currShape = _state.owner.CreateShape ( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ ) ;
			_state.owner.currShape.Lock ( DRAROVEL_Lock.Projection ) ;
			_state.owner.currShape.AddPart() ;
			_state.owner.currShape.SetField ( "DXF_LAYER", _state.layername ) ;
			_state.owner.currShape.Layer = _state.owner.getSubLayer ( _state.layername ) ;
			_state.owner.currShape.SetField ( "DXF_ELEVATION", _state.elev ) ;
			if ( _state.color != 0 ) {
				_state.owner.setColor ( _state.color ) ;
			}
			if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _state.lstyle ) ) {
				_state.owner.setLineStyle ( _state.layername, _state.lstyle ) ;
			}
			if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _state.lweight ) ) {
				_state.owner.setLineWeight ( _state.lweight ) ;
			}
		}

		/// <summary>
		/// Creates the hatch shape of the requested type without a part, since addHatchPath adds
		/// one per path. The colour is applied even when it is 0, unlike in the polyline helpers.
		/// </summary>
		internal static void prepareHatchShape( ref T_HatchState _state, DRAROVEL_ShapeType _type )
		{
			_state.owner.currShape = _state.owner.CreateShape ( _type, DRAROVEL_DimensionType.XYZ ) ;
			_state.owner.currShape.Lock ( DRAROVEL_Lock.Projection ) ;
			_state.owner.currShape.SetField ( "DXF_LAYER", _state.layername ) ;
			_state.owner.currShape.Layer = _state.owner.getSubLayer ( _state.layername ) ;
			_state.owner.currShape.SetField ( "DXF_ELEVATION", _state.elev ) ;
			_state.owner.setColor ( _state.color ) ;
			if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _state.lstyle ) ) {
				_state.owner.setLineStyle ( _state.layername, _state.lstyle ) ;
			}
			if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _state.lweight ) ) {
				_state.owner.setLineWeight ( _state.lweight ) ;
			}
		}

		/// <summary>
		/// Emits one collected boundary path, starting a new part when _newPart is set. Polyline
		/// paths add ar with bulges expanded; line edges (type 1) add each start and end pair
		/// ar[i], al[i]. Circular arcs (2) and elliptical arcs (3) go through addEllipticArc, with
		/// degree angles and a forward sweep. Spline edges (4) add their control points as they
		/// are.
		/// </summary>
		internal static void addHatchPath( ref T_HatchState _state, bool _newPart )
		{
			if ( _newPart ) {
				_state.owner.currShape.AddPart() ;
			}

			int i ,count ;
			if ( _state.isPolyline ) {
				if ( ( ( _state.ar != null ) ? _state.ar.Length : 0 ) > 0 ) {
					i = 0 ;
					count = ( _state.ar != null ) ? _state.ar.Length : 0 ;
					while ( i < count ) {
						if ( _state.ar [ i ].M == 0 ) {
							_state.owner.currShape.AddPoint3D ( _state.owner.transformPoint ( _state.ar [ i ] ) ) ;
							i++ ;
						}
						else if ( i >= count - 1 ) {
							_state.owner.currShape.AddPoint3D ( _state.owner.transformPoint ( _state.ar [ i ] ) ) ;
							i++ ;
						}
						else {
							_state.owner.addBulge ( _state.ar [ i ], _state.ar [ i + 1 ] ) ;
							i++ ;
						}
					}
				}
			}
			else if ( _state.pathType == 1 ) {
				if ( ( ( _state.ar != null ) ? _state.ar.Length : 0 ) > 0 ) {
					count = ( _state.ar != null ) ? _state.ar.Length : 0 ;
					for ( i = 0 ; i < count ; i++ ) {
						_state.owner.currShape.AddPoint3D ( _state.owner.transformPoint ( _state.ar [ i ] ) ) ;
						_state.owner.currShape.AddPoint3D ( _state.owner.transformPoint ( _state.al [ i ] ) ) ;
					}
				}
			}
			else {
				double sweep ;
				if ( _state.pathType == 2 ) {
					if ( _state.start > _state.stop ) {
						sweep = _state.stop - _state.start + 360 ;
					}
					else
						sweep = _state.stop - _state.start ;

					_state.owner.addEllipticArc ( _state.ptg, _state.radius, _state.radius, LorlaRel.RTL.__Global.DegToRad ( _state.start ), LorlaRel.RTL.__Global.DegToRad ( sweep ) ) ;
				}
				else if ( _state.pathType == 3 ) {
					// The ellipse axis end is stored relative to the centre, so adding the centre
					// gives the end point. Its distance is the major radius, and the group-40
					// value kept in radius scales it to the minor radius.
					_state.ptgEnd.X = _state.ptgEnd.X + _state.ptgCenter.X ;
					_state.ptgEnd.Y = _state.ptgEnd.Y + _state.ptgCenter.Y ;
					double majorLen = __Global.GisPoint2Point ( __Global.GisPoint ( _state.ptgCenter.X, _state.ptgCenter.Y ), __Global.GisPoint ( _state.ptgEnd.X, _state.ptgEnd.Y ) ) ;
					double minorLen = majorLen * _state.radius ;
					if ( _state.start > _state.stop ) {
						sweep = _state.stop - _state.start + 360 ;
					}
					else
						sweep = _state.stop - _state.start ;

					_state.owner.addEllipticArc ( _state.ptgCenter, majorLen, minorLen, LorlaRel.RTL.__Global.DegToRad ( _state.start ), LorlaRel.RTL.__Global.DegToRad ( sweep ) ) ;
				}
				else if ( _state.pathType == 4 ) {
					if ( ( ( _state.cp != null ) ? _state.cp.Length : 0 ) > 0 ) {
						count = ( _state.cp != null ) ? _state.cp.Length : 0 ;
						for ( i = 0 ; i < count ; i++ ) {
							_state.owner.currShape.AddPoint3D ( _state.owner.transformPoint ( _state.cp [ i ] ) ) ;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds points along an ellipse arc rotated by _rotation. The sweep is normalised into the
		/// range from -2π to 2π, keeping its direction: start 0 with end π/2 gives π/2, end -π/2
		/// gives -π/2, and a non-zero whole turn becomes 2π. Sweeps under π/4 use _segments/4
		/// steps; larger ones use round(|sweep|/2π·_segments), which is 22.5 rounded for a quarter
		/// turn at 90 segments. The step size divides by at least 4, and steps + 1 points are
		/// added.
		/// </summary>
		internal void addArcSegments( DRAROVEL_Point3D _center, double _radiusX, double _radiusY, double _start, double _end, double _rotation, int _segments )
		{
			int i ;
			double angle ,sweep ,diff ,step ;
			int steps ;
			double sinRot = 0 ;
			double cosRot = 0 ;
			double sinVal = 0 ;
			double cosVal = 0 ;
			LorlaRel.RTL.__Global.SinCos ( -_rotation, ref sinRot, ref cosRot ) ;
			diff = _end - _start ;
			if ( diff > 0 ) {
				sweep = floatMod ( _end - _start + 12.566370614359172, 6.283185307179586 ) ;
			}
			else
				sweep = floatMod ( _end - _start - 12.566370614359172, 6.283185307179586 ) ;

			if ( ( sweep == 0 ) && ( _end != _start ) ) {
				sweep = 6.283185307179586 ;
			}

			if ( LorlaRel.RTL.__Global.Abs ( sweep ) < 0.7853981633974483 ) {
				steps = _segments / 4 ;
			}
			else
				steps = (int)LorlaRel.RTL.__Global.RoundS ( LorlaRel.RTL.__Global.Abs ( sweep ) / 6.283185307179586 * _segments ) ;

			step = sweep / LorlaRel.RTL.__Global.Max ( 4, steps ) ;
			angle = _start ;
			DRAROVEL_Point3D ptg = default(DRAROVEL_Point3D) ;
			for ( i = 0 ; i <= steps ; i++ ) {
				LorlaRel.RTL.__Global.SinCos ( angle, ref sinVal, ref cosVal ) ;
				ptg.Y = -_radiusY * sinVal * cosRot + _radiusX * cosVal * sinRot + _center.Y ;
				ptg.X = _radiusX * cosVal * cosRot + _radiusY * sinVal * sinRot + _center.X ;
				ptg.Z = _center.Z ;
				currShape.AddPoint3D ( transformPoint ( ptg ) ) ;
				angle += step ;
			}
		}

		/// <summary>
		/// Remainder after truncating the quotient toward zero, so the sign follows _value: 7 mod
		/// 2π is about 0.717, and -7 mod 2π is about -0.717.
		/// </summary>
		internal double floatMod( double _value, double _divisor )
		{
			int quotient = (int)LorlaRel.RTL.__Global.TruncS ( _value / _divisor ) ;
			double res = _value - _divisor * quotient ;
			return res ;
		}

		/// <summary>
		/// Reads one text line with trailing blanks removed, counts it in lineNo, and sets isEof
		/// once the position reaches the stream size.
		/// </summary>
		internal static string readTextLine( ref T_ReadState _state )
		{
			string res = LorlaRel.RTL.__Global.TrimRight ( _state.owner.stream.ReadLine() ) ;
			_state.owner.lineNo = _state.owner.lineNo + 1 ;
			_state.owner.isEof = _state.owner.stream.Position >= _state.owner.stream.Size ;
			return res ;
		}

		/// <summary>
		/// Parses a group-code line. A line that is not an integer gives code 0, which ends the
		/// current entity's loop like any group-0 pair.
		/// </summary>
		internal static int readTextCode( ref T_ReadState _state )
		{
			try {
				return LorlaRel.RTL.__Global.StrToInt ( readTextLine ( ref _state ) ) ;
			} catch ( System.Exception ) {
				return 0 ;
			}
		}

		/// <summary>
		/// Interprets the first _state._len bytes, zero-padded to 8: up to 4 bytes as an Int32, and
		/// 5 to 8 bytes as a double, both through BitConverter. An empty buffer or a length over 8
		/// gives 0.
		/// </summary>
		internal static double bytesToFloat( ref T_ReadState _state, byte[] _bytes )
		{
			byte[] buf ;
			double res = 0 ;
			if ( ( ( ( _bytes != null ) ? _bytes.Length : 0 ) == 0 ) || ( _state._len > 8 ) ) {
				return res ;
			}

			buf = new byte [ 8 ] ;
			System.Buffer.BlockCopy ( _bytes, 0, buf, 0, _state._len ) ;
			if ( _state._len < 5 ) {
				res = System.BitConverter.ToInt32 ( buf, 0 ) ;
			}
			else
				res = System.BitConverter.ToDouble ( buf, 0 ) ;

			return res ;
		}

		/// <summary>
		/// Reads bytes up to a terminating zero into a buffer that starts at 256 bytes and doubles
		/// when full; a zero as the very first byte does not end the string. The result holds the
		/// non-zero bytes, or a single zero byte when there were none. _state._len is set to the
		/// count of non-zero bytes for bytesToFloat and ConvertAnsiString.
		/// </summary>
		internal static byte[] readBinaryString( ref T_ReadState _state )
		{
			int total ,count ;
			byte[] buf = null ;
			byte value = 0 ;
			System.Array.Resize<byte>( ref buf, 256 ) ;
			total = 0 ;
			count = 0 ;
			buf [ 0 ] = 0 ;
			bool done ;
			do {
				_state.owner.stream.ReadByte ( ref value ) ;
				total++ ;
				if ( value != 0 ) {
					if ( count >= buf.Length ) {
						System.Array.Resize<byte>( ref buf, buf.Length * 2 ) ;
					}
					buf [ count ] = value ;
					count++ ;
				}
				done = ( value == 0 ) && ( ( total > 1 ) || ( count > 1 ) ) ;
				if ( ! done && ( _state.owner.stream.Position >= _state.owner.stream.Size ) ) {
					done = true ;
				}
			} while ( ! done ) ;

			byte[] res ;
			if ( count > 0 ) {
				res = LorlaRel.RTL.__Global.Copy ( buf, 0, count ) ;
			}
			else
				res = LorlaRel.RTL.__Global.Copy ( buf, 0, 1 ) ;

			bool again ;
			if ( _state.owner.groupCode == 1 ) {
				again = ( ( res != null ) ? res.Length : 0 ) == 0 ;
			}
			else
				again = false ;

			if ( again ) {
				res = readBinaryString ( ref _state ) ;
			}

			_state._len = count ;
			_state.owner.lineNo = _state.owner.lineNo + 1 ;
			_state.owner.isEof = _state.owner.stream.Position >= _state.owner.stream.Size ;
			return res ;
		}

		/// <summary>
		/// Reads a fixed 8-byte value and sets _len to 8.
		/// </summary>
		internal static byte[] readBinaryDouble( ref T_ReadState _state )
		{
			byte[] buf = null ;
			System.Array.Resize<byte>( ref buf, 8 ) ;
			_state.owner.stream.Read ( buf, 0, 8 ) ;
			_state._len = 8 ;
			_state.owner.lineNo = _state.owner.lineNo + 1 ;
			_state.owner.isEof = _state.owner.stream.Position >= _state.owner.stream.Size ;
			return buf ;
		}

		/// <summary>
		/// Reads a two-byte group code, low byte first, and returns it as a decimal string for
		/// VarToInt32. When the previous code was 90, two more bytes are read and only those form
		/// the code.
		/// </summary>
		internal static object readBinaryCode( ref T_ReadState _state )
		{
			byte[] buf = new byte [ 2 ] ;
			_state.owner.stream.Read ( buf, 2 ) ;
			if ( _state.owner.groupCode == 90 ) {
				_state.owner.stream.Read ( buf, 2 ) ;
			}

			object res = LorlaRel.RTL.__Global.IntToStr ( ( buf [ 1 ] << 8 ) + buf [ 0 ] ) ;
			_state.owner.lineNo = _state.owner.lineNo + 1 ;
			_state.owner.isEof = _state.owner.stream.Position >= _state.owner.stream.Size ;
			return res ;
		}

		/// <summary>
		/// Gives the DXF horizontal alignment code for a label position by testing the position
		/// flags in order and taking the first match: Center positions give "1", Right "0", Left
		/// "2", and no match "2".
		/// </summary>
		internal static string hAlignCode( ref T_WriteState _state, DRAROVEL_LabelPosition _position )
		{
			string res ;
			if ( ( DRAROVEL_LabelPosition.UpCenter & _position ) != 0 )
				res = new string ( '1', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.UpRight & _position ) != 0 )
				res = new string ( '0', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.UpLeft & _position ) != 0 )
				res = new string ( '2', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.MiddleLeft & _position ) != 0 )
				res = new string ( '2', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.MiddleCenter & _position ) != 0 )
				res = new string ( '1', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.MiddleRight & _position ) != 0 )
				res = new string ( '0', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.DownLeft & _position ) != 0 )
				res = new string ( '2', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.DownRight & _position ) != 0 )
				res = new string ( '0', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.DownCenter & _position ) != 0 )
				res = new string ( '1', 1 ) ;
			else
				res = new string ( '2', 1 ) ;

			return res ;
		}

		/// <summary>
		/// Vertical counterpart: Up positions give "1", Middle "0", Down "3", and no match "0".
		/// </summary>
		internal static string vAlignCode( ref T_WriteState _state, DRAROVEL_LabelPosition _position )
		{
			string res ;
			if ( ( DRAROVEL_LabelPosition.UpCenter & _position ) != 0 )
				res = new string ( '1', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.UpRight & _position ) != 0 )
				res = new string ( '1', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.UpLeft & _position ) != 0 )
				res = new string ( '1', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.MiddleLeft & _position ) != 0 )
				res = new string ( '0', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.MiddleCenter & _position ) != 0 )
				res = new string ( '0', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.MiddleRight & _position ) != 0 )
				res = new string ( '0', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.DownLeft & _position ) != 0 )
				res = new string ( '3', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.DownRight & _position ) != 0 )
				res = new string ( '3', 1 ) ;
			else if ( ( DRAROVEL_LabelPosition.DownCenter & _position ) != 0 )
				res = new string ( '3', 1 ) ;
			else
				res = new string ( '0', 1 ) ;

			return res ;
		}

		/// <summary>
		/// Writes the group-8 layer line with the name chosen in writeShape.
		/// </summary>
		internal static void writeLayerName( ref T_WriteState _state )
		{
			_state._strm.WriteLine ( "  8" ) ;
			_state._strm.WriteLine ( _state.lname ) ;
		}

		/// <summary>
		/// Writes group 62: the shape's DXF_COLOR value when present and not "0". Otherwise it
		/// writes the first palette index whose three channels are all within 10 of _color, or "0"
		/// when none is.
		/// </summary>
		internal static void writeColor( ref T_WriteState _state, DRAROVEL_Color _color, string _dxfColor )
		{
			string res = new string ( '0', 1 ) ;
			_state._strm.WriteLine ( " 62" ) ;
			if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( _dxfColor ) && ( _dxfColor != new string ( '0', 1 ) ) ) {
				res = _dxfColor ;
			}
			else {
				byte r ,g ,b ;
				for ( int i = 0 ; i <= 255 ; i++ ) {
					r = _color.R ;
					b = _color.B ;
					g = _color.G ;
					if ( ( LorlaRel.RTL.__Global.Abs ( __Global.tRv [ i ] [ 0 ] - r ) < 10 ) && ( LorlaRel.RTL.__Global.Abs ( __Global.tRv [ i ] [ 1 ] - g ) < 10 ) && ( LorlaRel.RTL.__Global.Abs ( __Global.tRv [ i ] [ 2 ] - b ) < 10 ) ) {
						res = LorlaRel.RTL.__Global.IntToStr ( i ) ;
						break ;
					}
				}
			}

			_state._strm.WriteLine ( res ) ;
		}

		/// <summary>
		/// Replaces the degree, plus-minus and diameter signs with %%D, %%P and %%C, the reverse of
		/// parseMText's % handling.
		/// </summary>
		internal static string encodeSpecialChars( ref T_WriteState _state, string _text )
		{
			string res = _text ;
			res = LorlaRel.RTL.__Global.StringReplaceAll ( res, new string ( '°', 1 ), "%%D" ) ;
			res = LorlaRel.RTL.__Global.StringReplaceAll ( res, new string ( '±', 1 ), "%%P" ) ;
			res = LorlaRel.RTL.__Global.StringReplaceAll ( res, new string ( '⌀', 1 ), "%%C" ) ;
			return res ;
		}

		/// <summary>
		/// Writes a TEXT entity; the caller writes its layer line afterwards. The string comes from
		/// the label field when _useLabelField is set and from DXF_LABEL otherwise. Height defaults
		/// to 0.5 when empty or "0", and angle to 0. With the label field the text sits at the
		/// shape's centroid, otherwise at its first point, and that point is repeated as the
		/// alignment point whenever either alignment code is non-zero.
		/// </summary>
		internal static void writeText( ref T_WriteState _state, bool _useLabelField = false )
		{
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.IntToStr ( 0 ) ) ;
			_state._strm.WriteLine ( "TEXT" ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.IntToStr ( 1 ) ) ;
			string height ,angle ;
			DRAROVEL_Point3D ptg ;
			DRAROVEL_Point center ;
			string vAlign ,hAlign ,text ;
			if ( _useLabelField ) {
				text = LorlaRel.RTL.__Global.VarToString ( _state._shp.GetField ( _state._shp.Params.Labels.Field ) ) ;
			}
			else
				text = LorlaRel.RTL.__Global.VarToString ( _state._shp.GetField ( "DXF_LABEL" ) ) ;

			_state._strm.WriteLine ( encodeSpecialChars ( ref _state, text ) ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.IntToStr ( 40 ) ) ;
			height = LorlaRel.RTL.__Global.VarToString ( _state._shp.GetField ( "DXF_LABEL_HEIGHT" ) ) ;
			if ( ( height == new string ( '0', 1 ) ) || LorlaRel.RTL.__Global.IsStringEmpty ( height ) ) {
				height = "0.5" ;
			}
			_state._strm.WriteLine ( height ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.IntToStr ( 50 ) ) ;
			angle = LorlaRel.RTL.__Global.VarToString ( _state._shp.GetField ( "DXF_LABEL_ANGLE" ) ) ;
			if ( ! LorlaRel.RTL.__Global.IsStringEmpty ( angle ) ) {
				_state._strm.WriteLine ( angle ) ;
			}
			else
				_state._strm.WriteLine ( new string ( '0', 1 ) ) ;

			hAlign = hAlignCode ( ref _state, _state._shp.Params.Labels.Position ) ;
			vAlign = vAlignCode ( ref _state, _state._shp.Params.Labels.Position ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.IntToStr ( 72 ) ) ;
			_state._strm.WriteLine ( hAlign ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.IntToStr ( 73 ) ) ;
			_state._strm.WriteLine ( vAlign ) ;
			if ( _useLabelField ) {
				center = _state._shp.Centroid() ;
				ptg = __Global.GisPoint3DFrom2D ( center ) ;
			}
			else
				ptg = _state._shp.GetPoint3D ( 0, 0 ) ;

			_state._strm.WriteLine ( "  7" ) ;
			_state._strm.WriteLine ( "STANDARD" ) ;
			_state._strm.WriteLine ( " 10" ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( ptg.X ) ) ;
			_state._strm.WriteLine ( " 20" ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( ptg.Y ) ) ;
			_state._strm.WriteLine ( " 30" ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( ptg.Z ) ) ;
			if ( ( hAlign != new string ( '0', 1 ) ) || ( vAlign != new string ( '0', 1 ) ) ) {
				_state._strm.WriteLine ( " 11" ) ;
				_state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( ptg.X ) ) ;
				_state._strm.WriteLine ( " 21" ) ;
				_state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( ptg.Y ) ) ;
				_state._strm.WriteLine ( " 31" ) ;
				_state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( ptg.Z ) ) ;
			}
		}

		/// <summary>
		/// Writes the shape's attributes as an ADE XDATA block: 1001 ADE, an opening 1002 "{", a
		/// zero 1011/1021/1031 point, one 1000 "name=value" per field of this layer except the
		/// seven DXF_* fields, and a closing 1002 "}". readAdeData reads this form back. Nothing is
		/// written when the shape's layer has no fields.
		/// </summary>
		internal static void writeAttributes( ref T_WriteState _state )
		{
			if ( _state._shp.Layer.Fields.Count == 0 ) {
				return ;
			}

			_state._strm.WriteLine ( "1001" ) ;
			_state._strm.WriteLine ( "ADE" ) ;
			_state._strm.WriteLine ( "1002" ) ;
			_state._strm.WriteLine ( new string ( '{', 1 ) ) ;
			_state._strm.WriteLine ( "1011" ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) ) ;
			_state._strm.WriteLine ( "1021" ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) ) ;
			_state._strm.WriteLine ( "1031" ) ;
			_state._strm.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( 0.0 ) ) ;
			string fieldName ,exportName ,value ;
			int count = _state.owner.Fields.Count ;
			for ( int i = 0 ; i < count ; i++ ) {
				// Values are looked up on the shape by the same FieldInfo name that is written
				// out.
				fieldName = _state.owner.FieldInfo ( i ).NewName ;
				exportName = _state.owner.FieldInfo ( i ).NewName ;
				if ( ( exportName == "DXF_LAYER" ) || ( exportName == "DXF_ELEVATION" ) || ( exportName == "DXF_LABEL" ) || ( exportName == "DXF_LABEL_ANGLE" ) || ( exportName == "DXF_LABEL_HEIGHT" ) || ( exportName == "DXF_COLOR" ) || ( exportName == "DXF_WEIGHT" ) ) {
				}
				else {
					_state._strm.WriteLine ( "1000" ) ;
					value = encodeSpecialChars ( ref _state, LorlaRel.RTL.__Global.VarToString ( _state._shp.GetField ( fieldName ) ) ) ;
					_state._strm.WriteLine ( LorlaRel.RTL.__Global.Format ( "%s=%s", new object[] { exportName, value } ) ) ;
				}
			}

			_state._strm.WriteLine ( "1002" ) ;
			_state._strm.WriteLine ( new string ( '}', 1 ) ) ;
		}

		#endregion private


		#region define
		/// <summary>
		///   Create an instance of DXF layer.
		/// </summary>
		public DRAROVEL_LayerDXF(  )
		{
			global::Internal.cc6.VTki(  ) ;
			// Matrix storage is allocated up front; setUp replaces both matrices with H4 before
			// reading.
			ocsMatrix = new double [ 4, 4 ] ;
			blockMatrix = new double [ 4, 4 ] ;
			FSubType |= 7;
			layerInfos = new LorlaRel.RTL.TDictionary<string, object> ( ) ;
			lineTypes = new LorlaRel.RTL.TDictionary<string,string> ( ) ;
			blockDepth = 0 ;
			// Header extent clipping is on by default.
			forceExtentValue = true;
			// The code page starts as the system one; readAcadVersion or readCodePage can change
			// it while reading.
			FCodePage = __Global.GisSystemCodePage();
			SupportsAutoStyle = false;
		}

		/// <summary>
		/// Creates a new DXF file at _path. The base class is set up first, an existing file raises
		/// an error, and exporting this layer through ImportLayer writes the file.
		/// </summary>
		public override void Build(
							String _path,
							DRAROVEL_Extent _extent,
							DRAROVEL_ShapeType _type,
							DRAROVEL_DimensionType _dim
						 )
		{
			base.Build(_path ,_extent ,_type ,_dim);
			if ( __Global.SafeFileExists(_path) ) {
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST), _path,0);
			}

			ImportLayer ( this,__Global.GisWholeWorld(),DRAROVEL_ShapeType.Unknown,"",false ) ;
		}

		/// <summary>
		/// Exports _layer's shapes within _extent, optionally filtered by _type, scope and spatial
		/// relation, to this layer's path. The file is written under a temporary name with a HEADER
		/// (code page name and extents), a TABLES section (the ADE application id and a STANDARD
		/// text style) and the ENTITIES. It is then swapped in: the old file becomes the backup,
		/// and if renaming the temporary file fails the backup is renamed back. An abort from the
		/// progress callback deletes the temporary file instead.
		/// </summary>
		public override void ImportLayerEx( DRAROVEL_LayerVector _layer,
											DRAROVEL_Extent       _extent  ,
											DRAROVEL_ShapeType    _type    ,
											String            _scope   ,
											DRAROVEL_Shape        _shape   ,
											String            _de9im   ,
											bool              _truncated
										  )
		{
			String oldScope = null ;
			if ( _layer == null ) {
				return ;
			}

			if ( ! ( __Global.CheckFileWriteAccessEx(Path,true ,true,true) ) ) {
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERSAVERROR), Path,0);
			}

			DRAROVEL_BufferedStream outStream ;
			String codePageName ;
			DRAROVEL_Shape shpExport ;
			uint shapeNo = 0;
			bool sameFile ;
			DRAROVEL_Extent extent ;
			long lastUid ;
			bool aborted ;
			lastUid = _layer.GetLastUid(  ) ;
			aborted = false;
			RaiseBusyPrepare ( _layer, LorlaRel.RTL.__Global.Format ( __Global._rsrc (__Global.GIS_RS_BUSY_SAVE), new object[] { Name } ) ) ;
			try {
				ImportStructure ( _layer ) ;
				PrepareExportFieldNames(32);
				ExportStructureToFLD() ;
				// When exporting into its own file, the source layer's scope is cleared for the
				// loop and restored in finally.
				sameFile = ( LorlaRel.RTL.__Global.CompareText ( __Global.GetPathAbsolute("",Path), __Global.GetPathAbsolute("",_layer.Path) ) == 0 );
				extent = __Global.GisCommonExtent ( _layer.Extent, _extent ) ;
				try {
					outStream = new DRAROVEL_BufferedFileStream( __Global.GetTemporaryName(Path), DRAROVEL_StreamMode.Create ) ;
					outStream.CodePage = CodePage ;
				} catch ( System.Exception ) {
					throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE), __Global.GetTemporaryName(Path),LorlaRel.RTL.__Global.GetLastError() );
				}

				// Code page 65001 is not written; the system code page replaces it for output.
				if ( CodePage == 65001 ) {
					CodePage = __Global.GisSystemCodePage();
					outStream.CodePage = CodePage ;
				}

				// Only these ANSI code pages get a $DWGCODEPAGE entry; for any other, the header
				// omits it.
				switch ( CodePage ) {
					case 874:
						codePageName = "ANSI_874";
					break;
					case 932:
						codePageName = "ANSI_932";
					break;
					case 936:
						codePageName = "ANSI_936";
					break;
					case 949:
						codePageName = "ANSI_949";
					break;
					case 950:
						codePageName = "ANSI_950";
					break;
					case 1250:
						codePageName = "ANSI_1250";
					break;
					case 1251:
						codePageName = "ANSI_1251";
					break;
					case 1252:
						codePageName = "ANSI_1252";
					break;
					case 1253:
						codePageName = "ANSI_1253";
					break;
					case 1254:
						codePageName = "ANSI_1254";
					break;
					case 1255:
						codePageName = "ANSI_1255";
					break;
					case 1256:
						codePageName = "ANSI_1256";
					break;
					case 1257:
						codePageName = "ANSI_1257";
					break;
					case 1258:
						codePageName = "ANSI_1258";
					break;
					default:
						codePageName = "";
					break;
				}

				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "SECTION" ) ;
				outStream.WriteLine ( "  2" ) ;
				outStream.WriteLine ( "HEADER" ) ;
				if ( codePageName != "" ) {
					outStream.WriteLine ( "  9" ) ;
					outStream.WriteLine ( "$DWGCODEPAGE" ) ;
					outStream.WriteLine ( "  3" ) ;
					outStream.WriteLine ( codePageName ) ;
				}

				outStream.WriteLine ( "  9" ) ;
				outStream.WriteLine ( "$EXTMIN" ) ;
				outStream.WriteLine ( " 10" ) ;
				outStream.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( extent.XMin ) ) ;
				outStream.WriteLine ( " 20" ) ;
				outStream.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( extent.YMin ) ) ;
				outStream.WriteLine ( "  9" ) ;
				outStream.WriteLine ( "$EXTMAX" ) ;
				outStream.WriteLine ( " 10" ) ;
				outStream.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( extent.XMax ) ) ;
				outStream.WriteLine ( " 20" ) ;
				outStream.WriteLine ( LorlaRel.RTL.__Global.DotFloatToStr ( extent.YMax ) ) ;
				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "ENDSEC" ) ;
				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "SECTION" ) ;
				outStream.WriteLine ( "   2" ) ;
				outStream.WriteLine ( "TABLES" ) ;
				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "TABLE" ) ;
				outStream.WriteLine ( "   2" ) ;
				outStream.WriteLine ( "APPID" ) ;
				outStream.WriteLine ( " 70" ) ;
				outStream.WriteLine ( "     1" ) ;
				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "APPID" ) ;
				outStream.WriteLine ( "  2" ) ;
				outStream.WriteLine ( "ADE" ) ;
				outStream.WriteLine ( " 70" ) ;
				outStream.WriteLine ( "    64" ) ;
				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "ENDTAB" ) ;
				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "TABLE" ) ;
				outStream.WriteLine ( "  2" ) ;
				outStream.WriteLine ( "STYLE" ) ;
				outStream.WriteLine ( "  5" ) ;
				outStream.WriteLine ( "22" ) ;
				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "STYLE" ) ;
				outStream.WriteLine ( "  5" ) ;
				outStream.WriteLine ( new string ('2',1) ) ;
				outStream.WriteLine ( "  2" ) ;
				outStream.WriteLine ( "STANDARD" ) ;
				outStream.WriteLine ( " 70" ) ;
				outStream.WriteLine ( new string ('0',1) ) ;
				outStream.WriteLine ( " 40" ) ;
				outStream.WriteLine ( new string ('0',1) ) ;
				outStream.WriteLine ( " 41" ) ;
				outStream.WriteLine ( new string ('1',1) ) ;
				outStream.WriteLine ( " 50" ) ;
				outStream.WriteLine ( new string ('0',1) ) ;
				outStream.WriteLine ( " 71" ) ;
				outStream.WriteLine ( new string ('0',1) ) ;
				outStream.WriteLine ( " 42" ) ;
				outStream.WriteLine ( "2.5" ) ;
				outStream.WriteLine ( "  3" ) ;
				if ( ! ( LorlaRel.RTL.__Global.IsStringEmpty ( Params.Labels.FontName ) ) ) {
					outStream.WriteLine ( Params.Labels.FontName + ".ttf" ) ;
				}
				else
					outStream.WriteLine ( "arial.ttf" ) ;

				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "ENDTAB" ) ;
				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "ENDSEC" ) ;
				outStream.WriteLine ( "  0" ) ;
				outStream.WriteLine ( "SECTION" ) ;
				outStream.WriteLine ( "  2" ) ;
				outStream.WriteLine ( "ENTITIES" ) ;
				DRAROVEL_LayerVectorEnumeratorFactory factory;
				DRAROVEL_LayerVectorEnumerator enumerator;
				DRAROVEL_Shape shp ;
				object obj ;
				try {
					oldScope = _layer.Scope;
					if ( sameFile ) {
						_layer.Scope = "";
					}

					factory = _layer.Loop ( extent, _scope, _shape, _de9im ) ;
					if ( factory != null ) {
						enumerator = factory.GetEnumerator(  ) ;
						if ( enumerator != null ) {
							try {
								while ( enumerator.MoveNext(  ) ) {
									shp = (DRAROVEL_Shape)(enumerator.Current) ;
									// PrepareExportShape may return the same shape or a new one,
									// and only a new one is freed after writing.
									shpExport = shp.PrepareExportShape ( CS, _extent, _truncated, true ) ;
									try {
										if ( ( shpExport != null ) && ! ( shpExport.IsDeleted ) && ( ( _type == shpExport.ShapeType ) || ( _type == DRAROVEL_ShapeType.Unknown ) ) ) {
											writeShape ( outStream, shpExport ) ;
										}
									} finally {
										if ( shp != shpExport ) {
											obj = shpExport;
											LorlaRel.RTL.__Global.FreeObject(ref obj);
											shpExport = (DRAROVEL_Shape)obj;
										}
									}

									// Progress and abort are checked when the running count is 1,
									// 5001, 10001 and so on.
									if ( ( shapeNo % 5000 ) == 1 ) {
										aborted = RaiseBusyShake ( _layer, shp.Uid, lastUid ) ;
										if ( aborted ) {
											break ;
										}
									}

									 ++shapeNo ;
								}
							} finally {
								enumerator.Dispose(  ) ;
							}
						}
					}
				} finally {
					_layer.Scope = oldScope;
					if ( aborted ) {
						obj = outStream;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
						outStream = (DRAROVEL_BufferedStream)obj;
						LorlaRel.RTL.__Global.DeleteFile( __Global.GetTemporaryName( Path ) ) ;
					}
					else {
						outStream.WriteLine ( "  0" ) ;
						outStream.WriteLine ( "ENDSEC" ) ;
						outStream.WriteLine ( "  0" ) ;
						outStream.WriteLine ( "EOF" ) ;
						obj = outStream;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
						outStream = (DRAROVEL_BufferedStream)obj;
						// The old backup is removed, the current file becomes the backup, and then
						// the temporary file takes its place.
						LorlaRel.RTL.__Global.DeleteFile( __Global.GetBackupName( Path ) ) ;
						LorlaRel.RTL.__Global.RenameFile( Path, __Global.GetBackupName ( Path ) ) ;
						try {
							if ( !( LorlaRel.RTL.__Global.RenameFile( __Global.GetTemporaryName( Path ), Path ) ) ) {
								throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE), Path, LorlaRel.RTL.__Global.GetLastError()) ;
							}
						} catch ( System.Exception ) {
							LorlaRel.RTL.__Global.RenameFile( __Global.GetBackupName( Path ), Path ) ;
							throw;
						}
					}

					// A layer that was not open is reloaded from the file just written.
					if ( ! ( IsOpened ) ) {
						Items.Clear(  ) ;
						Fields.Clear(  ) ;
						Open(  ) ;
					}
				}
			} finally {
				RaiseBusyRelease ( _layer ) ;
			}
		}

		/// <summary>
		/// Saves field rules and then, when there are unsaved changes, rewrites the file by
		/// exporting this layer into itself through ImportLayer.
		/// </summary>
		public override void SaveData(  )
		{
			SaveFieldRules();
			if ( MustSave(  ) ) {
				ImportLayer ( this, __Global.GisWholeWorld(), DRAROVEL_ShapeType.Unknown, "", false ) ;
			}

			base.SaveData(  ) ;
		}
		#endregion define

		#region Properties
		/// <summary>
		///   Set or query visibility of the embedded sub layers.
		///   <para>
		///   Example:<br />
		///   LayerDXF1["0"] := False; LayerDXF1["water"] := True;
		///   </para>
		/// </summary>
		/// <param name="_name">sublayer name</param>
		/// <returns>
		///   True if sublayer is visible.
		/// </returns>
		[System.Runtime.CompilerServices.IndexerName("LayerVisibility")]
		public bool this[String _name]
		{
			get {
				// Unknown names read as false.
				return getLayerVisible( _name );
			}
			set {
				// Setting an unknown name changes nothing.
				setLayerVisible( _name, value );
			}
		}

		/// <summary>
		///   List of layers in this DXF file.
		/// </summary>
		public LorlaRel.RTL.TStringList Layers
		{
			get {
				// A new list is built on each access.
				return fget_Layers(  );
			}
		}

		/// <summary>
		///   See LorlaRel.RENNORIX.DRAROVEL_LayerDXF.ForceExtent for details.
		/// </summary>
		public bool ForceExtent
		{
			get {
				return forceExtentValue;
			}
			set {
				forceExtentValue = value;
			}
		}

		#endregion Properties

		#region Events
		/// <summary>
		///   Event fired when the library encounters GROUP (XDATA) entities in a DXF file.
		/// </summary>
		public event DRAROVEL_LayerDXFExtendedDataEvent ExtendedDataEvent
		{
			// Handlers are combined into the single delegate that readExtendedData tests. While
			// any handler is attached, ADE attributes are not parsed into fields.
			add {
				extendedDataEvent = (DRAROVEL_LayerDXFExtendedDataEvent)System.Delegate.Combine ( extendedDataEvent, value ) ;
			}
			remove {
				extendedDataEvent = (DRAROVEL_LayerDXFExtendedDataEvent)System.Delegate.Remove ( extendedDataEvent, value ) ;
			}
		}

		#endregion Events

		#region MetaClass
		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerDXF.MetaClass.Instance;
		}

		/// <summary>
		///   MetaClass for DRAROVEL_LayerDXF.
		/// </summary>
		new public class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
			/// <summary>
			///   Create a new instance of the class (reserved for internal use).
			/// </summary>
			public static readonly DRAROVEL_LayerDXF.MetaClass Instance = new DRAROVEL_LayerDXF.MetaClass();

			/// <summary>
			///   Reserved for internal use.
			/// </summary>
			protected internal MetaClass() { global::Internal.cc6.VTki(  ) ; }

			#region ActualType
			/// <inheritdoc/>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_LayerDXF);
			}
			#endregion ActualType

			#region new
			/// <inheritdoc/>
			public override object @new()
			{
				return new DRAROVEL_LayerDXF();
			}
			#endregion new
		}
		#endregion MetaClass

		/// <summary>
		/// Header values of an MPOLYGON, collected before prepareMPolygonShape creates its shape.
		/// </summary>
		internal struct T_MPolygonState
		{
			public DRAROVEL_LayerDXF owner;
			public String layername;
			public double elev;
			public int color;
			public String lstyle;
			public String lweight;
		}

		/// <summary>
		/// Inputs for the B-spline helpers: the knot vector and its length, the control points, and
		/// the layer whose currShape receives the points.
		/// </summary>
		internal struct T_SplineState
		{
			public double [] _knot;
			public int _knotCount;
			public DRAROVEL_Point3D [] _cp;
			public DRAROVEL_LayerDXF owner;
		}

		/// <summary>
		/// Holds a HATCH's header and the geometry of the current boundary path for addHatchPath.
		/// </summary>
		internal struct T_HatchState
		{
			public DRAROVEL_LayerDXF owner;
			public String layername;
			public double elev;
			public int color;
			public String lstyle;
			public String lweight;
			public bool isPolyline;
			/// <summary>
			/// Polyline vertices or line-edge starts, with the bulge in M.
			/// </summary>
			public DRAROVEL_Point3D [] ar;
			/// <summary>
			/// Edge type from group 72; -1 until one is read.
			/// </summary>
			public int pathType;
			/// <summary>
			/// Line-edge end points, paired with ar by index.
			/// </summary>
			public DRAROVEL_Point3D [] al;
			/// <summary>
			/// Arc start and end angles in degrees, from groups 50 and 51.
			/// </summary>
			public double start;
			public double stop;
			/// <summary>
			/// Circular-arc centre.
			/// </summary>
			public DRAROVEL_Point3D ptg;
			/// <summary>
			/// Group 40 value: the circle radius, or the axis ratio for elliptical edges.
			/// </summary>
			public double radius;
			/// <summary>
			/// Ellipse major-axis end, relative to ptgCenter until addHatchPath adds the centre.
			/// </summary>
			public DRAROVEL_Point3D ptgEnd;
			public DRAROVEL_Point3D ptgCenter;
			/// <summary>
			/// Spline-edge control points.
			/// </summary>
			public DRAROVEL_Point3D [] cp;
		}

		/// <summary>
		/// Carries the owning layer and the byte length of the last binary value between readPair's
		/// helpers.
		/// </summary>
		internal struct T_ReadState
		{
			public DRAROVEL_LayerDXF owner;
			/// <summary>
			/// Bytes in the last binary value; bytesToFloat uses it to choose between integer and
			/// double.
			/// </summary>
			public int _len;
		}

		/// <summary>
		/// Header values of an LWPOLYLINE for prepareLwPolylineShape; cwidth is the constant width
		/// used when no line weight was given.
		/// </summary>
		internal struct T_LwPolylineState
		{
			public DRAROVEL_LayerDXF owner;
			public int attr;
			public String layername;
			public double elev;
			public int color;
			public String lstyle;
			public String lweight;
			public String cwidth;
		}

		/// <summary>
		/// Header values of a POLYLINE for preparePolylineShape; attr holds the group-70 flags.
		/// </summary>
		internal struct T_PolylineState
		{
			public DRAROVEL_LayerDXF owner;
			public DRAROVEL_Point3D extr;
			public int attr;
			public String layername;
			public double elev;
			public int color;
			public String lstyle;
			public String lweight;
		}

		/// <summary>
		/// Output stream, shape being written, chosen DXF layer name and owning layer, shared by
		/// the write helpers.
		/// </summary>
		internal struct T_WriteState
		{
			public DRAROVEL_BufferedStream _strm;
			public String lname;
			public DRAROVEL_Shape _shp;
			public DRAROVEL_LayerDXF owner;
		}

		/// <summary>
		/// Scanner state for parseMText, plus the alignment codes readText collects.
		/// </summary>
		internal struct T_TextState
		{
			/// <summary>
			/// Current index into groupValue; c holds the character at that index, or '\0' past the
			/// end.
			/// </summary>
			public int iPos ;
			public int len ;
			public char c ;
			public DRAROVEL_LayerDXF owner ;
			public System.Text.StringBuilder codevalue ;
			/// <summary>
			/// 1 reads text, 3 handles a backslash code, 4 copies one character; 0 occurs only at
			/// the start.
			/// </summary>
			public int state ;
			public System.Text.StringBuilder text ;
			public DRAROVEL_Tokenizer tkn ;
			/// <summary>
			/// Closing tags pending until the next '}' or font change.
			/// </summary>
			public LorlaRel.RTL.TStringList revert ;
			public String special ;
			public char code ;
			public int cval ;
			public DRAROVEL_Color color ;
			public int hex ;
			/// <summary>
			/// Groups 72 and 73/74, turned into a label position by labelPosition.
			/// </summary>
			public int hpos ;
			public int vpos ;
		}
	}
}
