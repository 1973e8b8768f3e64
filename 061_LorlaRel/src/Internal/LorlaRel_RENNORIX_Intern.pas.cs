/*
 * Scans the first table of a feature source's feature class for records whose feature-code
 * attribute equals the source's feature code. Each match is joined with the records reached
 * through the class's column relations, and the joined record goes to the class's geometry
 * builder. Fetch drives Step until a match or the end of the table, GetRecord hands out the shared
 * joined record and rearms the search, and Reset rewinds the scan. The builders find a primitive
 * row by an id held in the joined record and copy its coordinates and a shape type into it. The
 * face builder instead walks the edges around a face to assemble one closed ring.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
	/// <summary>
	/// Pulls matching features one at a time from a feature source; the caller alternates Fetch and
	/// GetRecord and may call Reset to start the scan over.
	/// </summary>
	internal class VpfFeatureReader : DRAROVEL_Object
	{
			/// <summary>
			/// Outcome of the most recent Step; Fetch returns it, so it stays false once the table
			/// is exhausted.
			/// </summary>
			internal bool found;
			/// <summary>
			/// While true, the next Fetch scans forward. GetRecord sets it again, so a Fetch after
			/// GetRecord moves to the next match, while repeated Fetch calls without GetRecord
			/// return the same answer.
			/// </summary>
			internal bool searchPending;
			/// <summary>
			/// Owned by the reader and reused for every match. GetRecord returns this same object,
			/// so its contents are replaced when the next match is joined.
			/// </summary>
			internal VpfRecord joinedRecord;
			/// <summary>
			/// Lives only within one Step and is freed at the end of that Step.
			/// </summary>
			internal VpfRecord currentRecord;
			internal VpfFeatureSource featureSource;
			/// <summary>
			/// Rebuilds joinedRecord as the matching record followed by its related records in
			/// relation order, then lets the builder fill in geometry; the related list is freed
			/// even if Build throws.
			/// </summary>
			internal void JoinRecords( VpfTable table, VpfRecord record )
			{
					TObjectList<object> related = FindRelatedRecords( table, record );
					try
					{
							joinedRecord . Clear(  ) ;
							joinedRecord . Append( record ) ;
							int index;
							// Together with last++ and the do-while test, this runs index from 0
							// through Count-1; the outer test skips an empty list.
							int last = related . Count - 1;
							index = 0;
							if ( index <= last )
							{
									last++;
									do
									{
										{
													joinedRecord . Append( related[ index ] as VpfRecord ) ;
										}
										index++;
									}
									while ( index != last );
							}
							// Build must come after the appends because builders read fields such
							// as the primitive id and tile_id from the joined record.
							featureSource . GetFeatureClass(  ) . GetGeometryBuilder(  ) . Build( featureSource, joinedRecord ) ;
					}
					finally
					{
						object obj = related;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
						related = ( TObjectList<object> )obj;
					}
			}

			/// <summary>
			/// For each relation of the feature class, follows the record's from-column value into
			/// the to-column of another table. The caller owns and frees the returned list. A
			/// relation adds nothing when either table is missing, the record lacks the from field,
			/// or no row has that key.
			/// </summary>
			internal TObjectList<object> FindRelatedRecords( VpfTable table, VpfRecord record )
			{
					int index;
					VpfRelation relation;
					VpfTable fromTable, toTable;
					VpfRecord relatedRecord;
					int key;
					VpfField field;
					TObjectList<object> result = new TObjectList<object>() ;
					int last = featureSource . GetFeatureClass(  ) . GetRelations(  ) . Count - 1;
					index = 0;
					if ( index <= last )
					{
							last++;
							do
							{
									relation = featureSource . GetFeatureClass(  ) . GetRelations(  ) [ index ] as VpfRelation;
									fromTable = FindTableWithColumn( relation . FromColumn ) ;
								    toTable = FindTableWithColumn( relation . ToColumn ) ;
									if ( fromTable != null && toTable != null && relation . FromColumn != null && relation . ToColumn != null )
									{
											field = record . FieldByName( relation . FromColumn . Name ) ;
											if ( field != null )
											{
													// For example, if the record's from field holds 12
													// and the to column is "id", the lookup is
													// FindRecord("id", 12) on the to table.
													key = field . AsInteger(  ) ;
													// A relation pointing back into the table being
													// scanned is skipped, so the scanned record is never
													// joined with rows of its own table.
													if ( !object.ReferenceEquals( toTable, table ) )
													{
														relatedRecord = toTable . FindRecord( relation . ToColumn . Name, key ) ;
														if ( relatedRecord != null )
														{
															result . Add( relatedRecord ) ;
														}
													}
											}
									}
									index++;
							}
							while ( index != last );
					}
					return result ;
			}

			/// <summary>
			/// Matches by column name, not by object identity, and returns the first table in the
			/// class's table order that has such a column. Returns null when the column is null or
			/// no table has it.
			/// </summary>
			internal VpfTable FindTableWithColumn( VpfColumn column )
			{
					int index;
					VpfTable table;
					VpfTable result = null ;
					int last = featureSource . GetFeatureClass(  ) . GetTables(  ) . Count - 1;
					index = 0;
					if ( index <= last )
					{
							last++;
							do
							{
									table = featureSource . GetFeatureClass(  ) . GetTables(  ) [ index ] as VpfTable;
									if ( table != null && column != null && table . FindColumn( column . Name ) != null )
									{
											result = table;
											break;
									}
									index++;
							}
							while ( index != last );
					}
					return result ;
			}

		/// <summary>
		/// Releases the reader-owned joined record before the base cleanup runs.
		/// </summary>
		protected internal override void doDestroy(  )
		{
			joinedRecord . Clear(  ) ;
			object obj = joinedRecord;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			joinedRecord = ( VpfRecord )obj;
			base.doDestroy (  );
		}

		/// <summary>
		/// found and searchPending start true so that the first Fetch performs a search.
		/// </summary>
		public VpfFeatureReader( VpfFeatureSource source )
		{
			UnitInitialization.Ensure(  );
			featureSource = source;
			found = true;
			searchPending = true;
			joinedRecord = new VpfRecord (  ) ;
			currentRecord = null ;
		}

		/// <summary>
		/// Scans only when a search is pending. The loop body is empty because Step does the work
		/// and returns false on a match or at the end of the table; found then tells which of the
		/// two stopped it.
		/// </summary>
		public bool Fetch(  )
		{
				if ( searchPending )
				{
						do
						{
						}
						while ( Step(  ) );
						searchPending = false;
				}
				bool result = found;
				return result ;
		}

		/// <summary>
		/// Reads exactly one record from the class's first table, which must exist. Returns true to
		/// keep scanning, or false when a match was joined or no record is left.
		/// </summary>
		public bool Step(  )
		{
				VpfTable table;
				int index;
				VpfField field;
				bool more = true ;
				table = featureSource . GetFeatureClass(  ) . GetTables(  ) [ 0 ] as VpfTable;
				found = false;
				currentRecord = null;
				if ( table . MoveNext(  ) )
				{
						currentRecord = table . ReadRecord(  ) ;
				}
				try
				{
						if ( currentRecord == null )
						{
								found = false;
								more = false;
						}
						else if ( !LorlaRel.RTL.__Global.IsStringEmpty( featureSource . GetFeatureCode(  ) ) )
						{
								// The feature-code field is the first name in
								// ALLOWED_FCODE_ATTRIBUTES that the record has; later names are
								// not tried even when that field's value does not match. With an
								// empty feature code no record matches, so Fetch reads to the end
								// and returns false.
								index = 0;
								field = null;
								while ( field == null && index < ( LorlaRel.RENNORIX.__Global . ALLOWED_FCODE_ATTRIBUTES != null ? LorlaRel.RENNORIX.__Global . ALLOWED_FCODE_ATTRIBUTES.Length : 0 ) )
								{
										field = currentRecord . FieldByName( LorlaRel.RENNORIX.__Global . ALLOWED_FCODE_ATTRIBUTES [ index ] ) ;
										index++;
								}
								// The field value is trimmed before an exact string comparison, so
								// a stored value padded with trailing blanks still matches.
								if ( field != null && featureSource . GetFeatureCode(  ) == LorlaRel.RTL.__Global.Trim( field . AsString(  ) ) )
								{
										JoinRecords( table, currentRecord ) ;
										found = true;
										more = false;
								}
						}
				}
				finally
				{
					// The scanned record is freed on every path, including after a match.
					object obj = currentRecord;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					currentRecord = ( VpfRecord )obj;
				}
				return more ;
		}


		/// <summary>
		/// Rewinds only the first table; found and searchPending keep their values.
		/// </summary>
		public void Reset(  )
		{
				VpfTable table = featureSource . GetFeatureClass (  ) . GetTables (  ) [ 0 ] as VpfTable;
				table . Rewind(  ) ;
		}

		/// <summary>
		/// Returns the shared joined record, not a copy, and rearms the search so that the next
		/// Fetch advances.
		/// </summary>
		public VpfRecord GetRecord(  )
		{
				searchPending = true;
				VpfRecord result = joinedRecord;
				return result ;
		}
	}

	/// <summary>
	/// Default builder: marks the record's shape as Unknown and sets no points; subclasses override
	/// Build for each primitive kind.
	/// </summary>
	internal class VpfGeometryBuilder : Object
	{
		public virtual void Build( VpfFeatureSource source, VpfRecord record )
		{
				record . SetShapeType( DRAROVEL_ShapeType.Unknown ) ;
		}

		public VpfGeometryBuilder(  )
		{
			UnitInitialization.Ensure(  );
		}

	}

	internal class VpfEntityNodeBuilder : VpfGeometryBuilder
	{
			/// <summary>
			/// Looks up the row named by "end_id" in the "end" table and stores its "coordinate"
			/// points as a Point shape.
			/// </summary>
			public override void Build( VpfFeatureSource source, VpfRecord record )
			{
					int id = record . FieldByName( "end_id" ) . AsInteger(  ) ;
					string path;
					string basePath = source . GetFeatureClass(  ) . GetPath(  );
					path = basePath;
					string tileId;
					// When the table file is not in the feature class directory, the path becomes
					// that directory plus the trimmed tile name for the record's tile_id. For
					// example, tile name "N" under path P gives P, separator, N, separator, "end".
					if ( !LorlaRel.RTL.__Global.FileExists( LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "end" ) )
					{
							tileId = record . FieldByName( "tile_id" ) . AsString(  ) ;
							path = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + LorlaRel.RTL.__Global.Trim( source . GetFeatureClass (  ) . Coverage . GetTileReference (  ) . GetTileName( tileId ) );
					}
					string fileName = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "end" ;
					VpfTable table = source . GetFeatureClass(  ) . GetTableCache(  ) . OpenTable ( fileName ) ;
					// The found row is freed once its points have been handed to the record, even
					// if reading them throws.
					VpfRecord row = table . FindRecord( "id", id ) ;
					try
					{
							DRAROVEL_Point3DList points = row . FieldByName( "coordinate" ) . AsPoints(  ) ;
							record . SetPoints ( points ) ;
					}
					finally
					{
						object obj = row;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
						row = ( VpfRecord )obj;
					}

					record . SetShapeType( DRAROVEL_ShapeType.Point ) ;
			}

		public VpfEntityNodeBuilder(  )
		{
			UnitInitialization.Ensure(  );
		}

	}

	internal class VpfConnectedNodeBuilder : VpfGeometryBuilder
	{
			/// <summary>
			/// Same lookup as the entity node builder, but through "cnd_id" in the "cnd" table;
			/// also stored as a Point shape.
			/// </summary>
			public override void Build( VpfFeatureSource source, VpfRecord record )
			{
					int id = record . FieldByName( "cnd_id" ) . AsInteger(  ) ;
					string path;
					string basePath = source . GetFeatureClass(  ) . GetPath(  );
					path = basePath;
					string tileId;
					if ( !LorlaRel.RTL.__Global.FileExists( LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "cnd" ) )
					{
							tileId = record . FieldByName( "tile_id" ) . AsString(  ) ;
							path = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + LorlaRel.RTL.__Global.Trim( source . GetFeatureClass (  ) . Coverage . GetTileReference (  ) . GetTileName( tileId ) );
					}
					string fileName = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "cnd" ;
					VpfTable table = source . GetFeatureClass(  ) . GetTableCache(  ) . OpenTable ( fileName ) ;
					VpfRecord row = table . FindRecord( "id", id ) ;
					try
					{
							DRAROVEL_Point3DList points = row . FieldByName( "coordinate" ) . AsPoints(  ) ;
							record . SetPoints ( points ) ;
					}
					finally
					{
						object obj = row;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
						row = ( VpfRecord )obj;
					}

					record . SetShapeType( DRAROVEL_ShapeType.Point ) ;
			}

		public VpfConnectedNodeBuilder(  )
		{
			UnitInitialization.Ensure(  );
		}

	}

	internal class VpfTextBuilder : VpfGeometryBuilder
	{
			/// <summary>
			/// Uses "txt_id" and the "txt" table and reads the "shape_line" field, yet still marks
			/// the shape as Point.
			/// </summary>
			public override void Build( VpfFeatureSource source, VpfRecord record )
			{
					int id = record . FieldByName( "txt_id" ) . AsInteger(  ) ;
					string path;
					string basePath = source . GetFeatureClass(  ) . GetPath(  );
					path = basePath;
					string tileId;
					if ( !LorlaRel.RTL.__Global.FileExists( LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "txt" ) )
					{
							tileId = record . FieldByName( "tile_id" ) . AsString(  ) ;
							path = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + LorlaRel.RTL.__Global.Trim( source . GetFeatureClass (  ) . Coverage . GetTileReference (  ) . GetTileName( tileId ) );
					}
					string fileName = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "txt" ;
					VpfTable table = source . GetFeatureClass(  ) . GetTableCache(  ) . OpenTable ( fileName ) ;
					VpfRecord row = table . FindRecord( "id", id ) ;
					try
					{
							DRAROVEL_Point3DList points = row . FieldByName( "shape_line" ) . AsPoints(  ) ;
							record . SetPoints ( points ) ;
					}
					finally
					{
						object obj = row;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
						row = ( VpfRecord )obj;
					}

					record . SetShapeType( DRAROVEL_ShapeType.Point ) ;
			}

		public VpfTextBuilder(  )
		{
			UnitInitialization.Ensure(  );
		}

	}

	internal class VpfEdgeBuilder : VpfGeometryBuilder
	{
			/// <summary>
			/// Uses "edg_id" and the "edg" table and stores the "coordinates" points as an Arc
			/// shape.
			/// </summary>
			public override void Build( VpfFeatureSource source, VpfRecord record )
			{
					int id = record . FieldByName( "edg_id" ) . AsInteger(  ) ;
					string path;
					string basePath = source . GetFeatureClass(  ) . GetPath(  );
					path = basePath;
					string tileId;
					if ( !LorlaRel.RTL.__Global.FileExists( LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "edg" ) )
					{
							tileId = record . FieldByName( "tile_id" ) . AsString(  ) ;
							path = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + LorlaRel.RTL.__Global.Trim( source . GetFeatureClass (  ) . Coverage . GetTileReference (  ) . GetTileName( tileId ) );
					}
					string fileName = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "edg" ;
					VpfTable table = source . GetFeatureClass(  ) . GetTableCache(  ) . OpenTable ( fileName ) ;
					VpfRecord row = table . FindRecord( "id", id ) ;
					try
					{
							DRAROVEL_Point3DList points = row . FieldByName( "coordinates" ) . AsPoints(  ) ;
							record . SetPoints ( points ) ;
					}
					finally
					{
						object obj = row;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
						row = ( VpfRecord )obj;
					}

					record . SetShapeType( DRAROVEL_ShapeType.Arc ) ;
			}

		public VpfEdgeBuilder(  )
		{
			UnitInitialization.Ensure(  );
		}

	}

	internal class VpfFaceBuilder : VpfGeometryBuilder
	{
			/// <summary>
			/// Builds a one-ring polygon for the face named by "fac_id". It follows the face's ring
			/// record to a start edge, then moves from edge to edge through the left_edge or
			/// right_edge links, adding coordinates in the direction that keeps the face on the
			/// walked side.
			/// </summary>
			public override void Build( VpfFeatureSource source, VpfRecord record )
			{
					int faceId;
					int nextEdge;
					bool reversed;
					string path;
					string tileId;
					string edgePath;
					VpfTable edges;
					string facePath;
					VpfTable faces;
					string ringPath;
					VpfTable rings;
					VpfRecord face;
					DRAROVEL_Point3DList ring;
					int ringId;
					int startEdge;
					int edgeId;
					int lastNode;
					HashSet<int> visitedEdges;
					HashSet<int> revisitedEdges;
					VpfRecord edge;
					VpfRecord neighbour;
					VpfRecord ringRecord;
					int leftFace;
					int rightFace;
					int startNode;
					int endNode;
					int leftEdge;
					int rightEdge;
					bool separatesFaces;
					int leftStartNode;
					int rightStartNode;
					DRAROVEL_Point3DList coordinates;
					int index;
					int partCount;
					DRAROVEL_Point3D point;
					DRAROVEL_Point3D lastPoint;
					DRAROVEL_Point3DList[] parts;
					object obj;
					point = default( DRAROVEL_Point3D );
					parts = null;
					// lastPoint starts as the point built from zeros; while it still equals that
					// point, the duplicate check lets any point through.
					lastPoint = LorlaRel.RENNORIX.__Global.GisPoint3D( 0, 0, 0, 0 );
					reversed = false;
					faceId = record . FieldByName( "fac_id" ) . AsInteger(  ) ;
					path = source . GetFeatureClass(  ) . GetPath(  );
					if ( !LorlaRel.RTL.__Global.FileExists( LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "fac" ) )
					{
							tileId = record . FieldByName( "tile_id" ) . AsString(  ) ;
							path = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + LorlaRel.RTL.__Global.Trim( source . GetFeatureClass (  ) . Coverage . GetTileReference (  ) . GetTileName( tileId ) );
					}
					edgePath = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "edg" ;
					edges = source . GetFeatureClass(  ) . GetTableCache(  ) . OpenTable ( edgePath ) ;
					facePath = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "fac" ;
					faces = source . GetFeatureClass(  ) . GetTableCache(  ) . OpenTable ( facePath ) ;
					faces . Rewind(  ) ;
					ringPath = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "rng" ;
					rings = source . GetFeatureClass(  ) . GetTableCache(  ) . OpenTable ( ringPath ) ;
					rings . Rewind(  ) ;
					// The row read after Seek is checked against faceId. If it is null or has
					// another id, no ring is built and parts stays null.
					faces . Seek( faceId ) ;
					face = faces . ReadRecord(  ) ;
					if ( face != null )
					{
						if ( face . FieldByName( "id" ) . AsInteger(  ) == faceId )
						{
							ring = new DRAROVEL_Point3DList(  ) ;
							// Only the ring referenced by ring_ptr is walked, so at most one part
							// is produced.
							ringId = face . FieldByName( "ring_ptr" ) . AsInteger(  ) ;
							ringRecord = rings . FindRecord( "id", ringId ) ;
							try
							{
									startEdge = ringRecord . FieldByName( "start_edge" ) . AsInteger(  ) ;
							}
							finally
							{
								obj = ringRecord;
								LorlaRel.RTL.__Global.FreeObject( ref obj );
								ringRecord = ( VpfRecord )obj;
							}
							edgeId = startEdge;
							// -1 means no node has been reached yet, which picks the first-edge
							// branch below.
							lastNode = -1;
							visitedEdges = new HashSet<int>(  ) ;
							revisitedEdges = new HashSet<int>(  ) ;
							// an edge is walked at most once along each of its two sides
							while ( edgeId > 0 && ( visitedEdges . Add( edgeId ) || revisitedEdges . Add( edgeId ) ) )
							{
								// Edge 7 seen the first time enters visitedEdges, the second time
								// revisitedEdges; a third arrival fails both Adds and ends the
								// loop.
								edge = edges . FindRecord( "id", edgeId ) ;
								try
								{
									leftFace = edge . FieldByName( "left_face" ) . AsTriplet(  ) . GetId(  ) ;
									rightFace = edge . FieldByName( "right_face" ) . AsTriplet(  ) . GetId(  ) ;
									startNode = edge . FieldByName( "start_node" ) . AsInteger(  ) ;
									endNode = edge . FieldByName( "end_node" ) . AsInteger(  ) ;
									leftEdge = edge . FieldByName( "left_edge" ) . AsTriplet(  ) . GetId(  ) ;
									rightEdge = edge . FieldByName( "right_edge" ) . AsTriplet(  ) . GetId(  ) ;
									separatesFaces = true;
									// An edge with this face on both sides adds no coordinates. It
									// only sets the walk direction, by continuing from the node
									// the previous edge ended at.
									if ( faceId == leftFace && faceId == rightFace )
									{
										separatesFaces = false;
										if ( lastNode == startNode )
										{
											reversed = false;
											lastNode = endNode;
										}
										else if ( lastNode == endNode )
										{
											reversed = true;
											lastNode = startNode;
										}
										else if ( lastNode == -1 )
										{
											// On the first edge there is no previous node, so
											// direction is taken from the neighbours. If the left
											// neighbour starts at this edge's end node, the walk
											// runs backward; if the right neighbour does, it runs
											// forward.
											neighbour = edges . FindRecord( "id", leftEdge ) ;
											leftStartNode = neighbour . FieldByName( "start_node" ) . AsInteger(  ) ;
											obj = neighbour;
											LorlaRel.RTL.__Global.FreeObject( ref obj );
											neighbour = ( VpfRecord )obj;
											neighbour = edges . FindRecord( "id", rightEdge ) ;
											rightStartNode = neighbour . FieldByName( "start_node" ) . AsInteger(  ) ;
											obj = neighbour;
											LorlaRel.RTL.__Global.FreeObject( ref obj );
											neighbour = ( VpfRecord )obj;
											if ( leftStartNode == endNode )
											{
												reversed = true;
												lastNode = startNode;
											}
											else if ( rightStartNode == endNode )
											{
												reversed = false;
												lastNode = endNode;
											}
										}
									}
									else if ( faceId == rightFace )
									{
										reversed = false;
										lastNode = endNode;
									}
									else if ( faceId == leftFace )
									{
										reversed = true;
										lastNode = startNode;
									}
									coordinates = edge . FieldByName( "coordinates" ) . AsPoints(  ) ;
									if ( separatesFaces )
									{
										if ( reversed )
										{
											for ( index = coordinates . Count - 1; index >= 0; index-- )
											{
												point = coordinates[ index ];
												// A point equal to the last point added is skipped.
												// For example, if the previous edge ended at C and
												// this one begins at C, C is added once.
												if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint3D( lastPoint, LorlaRel.RENNORIX.__Global.GisPoint3D( 0, 0, 0, 0 ) ) || !LorlaRel.RENNORIX.__Global.GisIsSamePoint3D( point, lastPoint ) )
												{
													ring . Add( point ) ;
													lastPoint = point;
												}
											}
										}
										else
										{
											for ( index = 0; index <= coordinates . Count - 1; index++ )
											{
												point = coordinates[ index ];
												if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint3D( lastPoint, LorlaRel.RENNORIX.__Global.GisPoint3D( 0, 0, 0, 0 ) ) || !LorlaRel.RENNORIX.__Global.GisIsSamePoint3D( point, lastPoint ) )
												{
													ring . Add( point ) ;
													lastPoint = point;
												}
											}
										}
									}
									else if ( reversed )
									{
										// For a non-separating edge, point is set to the node
										// where the walk leaves it, so the closing check below
										// compares the right point.
										point = coordinates[ 0 ];
									}
									else
									{
										point = coordinates[ coordinates . Count - 1 ];
									}
									if ( reversed )
									{
										nextEdge = leftEdge;
									}
									else
									{
										nextEdge = rightEdge;
									}
									if ( nextEdge == startEdge )
									{
										// Reaching the start edge again closes the ring, and 0
										// ends the loop.
										edgeId = 0;
									}
									else
									{
										edgeId = nextEdge;
									}
								}
								finally
								{
									obj = edge;
									LorlaRel.RTL.__Global.FreeObject( ref obj );
									edge = ( VpfRecord )obj;
								}
							}
							// Appends the first point when the last examined point differs from
							// it, so the ring ends where it began.
							if ( ring . Count > 0 && !LorlaRel.RENNORIX.__Global.GisIsSamePoint3D( point, ring[ 0 ] ) )
							{
								ring . Add( ring[ 0 ] ) ;
							}
							partCount = parts != null ? parts . Length : 0;
							// Grows parts by one slot; here it always goes from empty to a single
							// ring.
							System.Array.Resize<DRAROVEL_Point3DList>( ref parts, partCount + 1 );
							parts[ partCount ] = ring;
						}
						obj = face;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
						face = ( VpfRecord )obj;
					}
					// SetParts gets null when the face row was not found, but the shape is still
					// marked Polygon.
					record . SetParts( parts ) ;
					record . SetShapeType( DRAROVEL_ShapeType.Polygon ) ;
			}

		public VpfFaceBuilder(  )
		{
			UnitInitialization.Ensure(  );
		}

	}

	/// <summary>
	/// One join step: a column read from the scanned record and the column matched against it in
	/// another table.
	/// </summary>
	internal class VpfRelation : Object
	{
		public VpfColumn FromColumn;
		public VpfColumn ToColumn;
		public VpfRelation( VpfColumn fromColumn, VpfColumn toColumn )
		{
			UnitInitialization.Ensure(  );
			FromColumn = fromColumn;
			ToColumn = toColumn;
		}

	}
}
#pragma warning restore 1591
