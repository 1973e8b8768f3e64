/*
 * Builds a routing graph of nodes and links from the arc shapes of a vector layer, and keeps it in
 * memory and in five files that share one base path (.ntw1 to .ntw5). DRAROVEL_Network holds the
 * in-memory lists, a spatial index of new nodes and a read-mode DRAROVEL_NetworkFile. AddShape
 * turns each arc into a link and snaps its two end points to nodes through AddNode and FindNode.
 * GetNode and GetLink return in-memory objects first and otherwise read records from the files.
 * Serialize writes every listed object through a write-mode file set, stamps the headers with
 * Commit, clears memory and reopens read-only. Open reopens existing files and moves the id
 * counters to 1073741824 (bit 30), which marks objects added after opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;


namespace LorlaRel.RENNORIX
{
	using LorlaRel.RTL;

	#region DRAROVEL_Network
	/// <summary>
	/// Owns the in-memory graph: lstNodes and lstLinks hold loaded or newly added objects, arNodes
	/// caches nodes by id, oRtree indexes nodes made by AddNode, and oStorage is the read-mode file
	/// set that GetNode, GetLink and FindNode fall back to. Ids with bit 30 set (1073741824 and up)
	/// belong to objects added at runtime; lower ids address records in the files once they are
	/// saved.
	/// </summary>
	public class DRAROVEL_Network : DRAROVEL_BaseObjectDisposable
	{
		#region Private declarations

		/// <summary>
		/// Multicast delegate behind LinkEvent; AddShape invokes it for each link it creates,
		/// before that link's nodes are resolved.
		/// </summary>
		protected internal DRAROVEL_NetworkLinkEvent FOnLink;

		/// <summary>
		/// Base path without extension; the five storage files are this path plus .ntw1 to .ntw5.
		/// </summary>
		protected internal string FStoragePath;

		protected internal DRAROVEL_LayerVector FLayer;



		/// <summary>
		/// Next id handed out by AddShape; it is 0 after the constructor and 1073741824 after Open,
		/// so links added after opening carry the bit that CleanDynamicLinks tests.
		/// </summary>
		protected internal uint linksId ;

		/// <summary>
		/// Next id handed out by AddNode, with the same starting values as linksId.
		/// </summary>
		protected internal uint nodesId ;

		protected internal DRAROVEL_NetworkObjectList lstNodes;

		/// <summary>
		/// Cache for ids below 1073741824, indexed directly by id and grown by GetNode; slots for
		/// ids never requested stay null.
		/// </summary>
		protected internal DRAROVEL_NetworkNode[] arNodes;

		protected internal DRAROVEL_NetworkObjectList lstLinks;

		/// <summary>
		/// Scratch link that GetLink reads disk records into before copying them; it needs FParent
		/// because ReadLink takes the layer from Parent.
		/// </summary>
		protected internal DRAROVEL_NetworkLink tmpLink;

		protected internal DRAROVEL_NetworkFile oStorage;

		/// <summary>
		/// Holds only nodes created by AddNode; nodes loaded by GetNode are not inserted, so they
		/// are found through oStorage.FindNode instead.
		/// </summary>
		protected internal DRAROVEL_RTree oRtree ;

		#endregion
		#region Dispose

		/// <summary>
		/// FreeObject takes a ref object, so each field goes through a local and is cast back,
		/// leaving the field as FreeObject left the local; the base class is destroyed after all
		/// owned objects.
		/// </summary>
		protected internal override void doDestroy()
				{
				object obj = tmpLink;

				LorlaRel.RTL.__Global.FreeObject(ref obj);

				tmpLink = (DRAROVEL_NetworkLink)obj;

				obj = oRtree;

				LorlaRel.RTL.__Global.FreeObject(ref obj);

				oRtree = (DRAROVEL_RTree)obj;

				obj = lstNodes;

				LorlaRel.RTL.__Global.FreeObject(ref obj);

				lstNodes = (DRAROVEL_NetworkObjectList)obj;

				obj = lstLinks;

				LorlaRel.RTL.__Global.FreeObject(ref obj);

				lstLinks = (DRAROVEL_NetworkObjectList)obj;

				obj = oStorage;

				LorlaRel.RTL.__Global.FreeObject(ref obj);

				oStorage = (DRAROVEL_NetworkFile)obj;

				base.doDestroy();
				}

		#endregion



		#region Constructors

		// Constructors
		//-------------

		// Creates a network object based on vector layers shapes with
		// arc type with predefined NTW extension

		/// <summary>
		///   Creates a network object based on vector layers shapes with
		///   arc type with predefined NTW extension
		/// </summary>
		/// <param name="_layer">
		///   vector layer used to create a new network
		/// </param>
		/// <param name="_forcedpath">if empty then use default</param>
		public DRAROVEL_Network( DRAROVEL_LayerVector _layer,
							 string _forcedpath
						   )
		{

			FLayer = _layer;

			this.tmpLink = new DRAROVEL_NetworkLink();
			this.tmpLink.FParent = this;

			this.oRtree = new DRAROVEL_RTree( "" );

			this.lstNodes = new DRAROVEL_NetworkObjectList();
			this.lstLinks = new DRAROVEL_NetworkObjectList();

			if (LorlaRel.RTL.__Global.IsStringEmpty( _forcedpath ) )
			{
				// Without a forced path the files go beside the layer, and a layer on a server
				// path is rejected with EGIS_Exception.
				if ( __Global.IsServerPath( FLayer.Path ) )
					throw new EGIS_Exception(
							 __Global._rsrc( __Global.GIS_RS_ERR_BAD_CALL ), "", 0
							);

				// create file in the same direcotry as layers is
				FStoragePath = FLayer.Path ;
			}
			else
				FStoragePath = _forcedpath;

			// Opens existing files read-only; if they are missing, have a bad header or an
			// uncommitted R-tree, Ready is false and the storage is dropped, so FindNode skips
			// disk and GetNode or GetLink reopen it when they need it.
			oStorage = new DRAROVEL_NetworkFile(
				FStoragePath,
				false
			);
			if (!Ready)
			{
				object obj = oStorage;

				LorlaRel.RTL.__Global.FreeObject(ref obj);

				oStorage = (DRAROVEL_NetworkFile)obj;
			}

			linksId = 0;
			nodesId = 0;
		}

		#endregion

		#region Events

		/// <summary>
		///   Event called on every newly created link.
		/// </summary>
		public event DRAROVEL_NetworkLinkEvent
					 LinkEvent
		{
			add
			{
				// Delegate.Combine and Delegate.Remove keep FOnLink a multicast list; removing a
				// handler that was never added leaves it unchanged.
				this.FOnLink = (DRAROVEL_NetworkLinkEvent)Delegate.Combine(
                    this.FOnLink,
					value );
			}
			remove
			{
				this.FOnLink = (DRAROVEL_NetworkLinkEvent)Delegate.Remove(
                    this.FOnLink,
					value );
			}
		}

		#endregion

		#region Private

		internal bool getReady()
						{
							// False also when the constructor dropped the storage.
							bool result = ( oStorage != null ) && oStorage.Ready;
							return result;
						}


		#endregion

		#region Public

		// Serialization
		//--------------

		// Serializes all objects from memory to disk. Should
		// be called when manipulating with network on disk is done.
		public void Serialize(
										  )
						{
							#region fields and constructors

							int i;
							DRAROVEL_NetworkLink  link;
							DRAROVEL_NetworkNode  node;

							// Releases the read-mode streams on the same paths before the files
							// are recreated in Create mode below.
							object obj_oStorage = this.oStorage ; LorlaRel.RTL.__Global.FreeObject( ref obj_oStorage ); this.oStorage = (DRAROVEL_NetworkFile)obj_oStorage;

							// Create mode writes fresh headers whose signature is 0, so these
							// files fail checkHeader until Commit stamps them.
							DRAROVEL_NetworkFile  storage = new DRAROVEL_NetworkFile(
															FStoragePath,
															true );
							#endregion
							try
							{

							// Store links
							for ( i = 0; i <= lstLinks.Count - 1; i++ )
							{
								link = lstLinks[i] as DRAROVEL_NetworkLink;
								storage.SaveLink( link );
							}

							// Store nodes
							for  ( i = 0; i <= lstNodes.Count - 1; i++ )
							{
								node = lstNodes[i] as DRAROVEL_NetworkNode;
								storage.SaveNode( node );
							}

							// Commit writes the signatures; freeing the storage in finally then
							// commits the file R-tree through its doDestroy.
							storage.Commit(  );
							}
							finally
							{
								object temp = storage ; LorlaRel.RTL.__Global.FreeObject( ref temp ); storage = (DRAROVEL_NetworkFile)temp;
							}


						// Clean up all network objects. All objects should be read again
						// from disk after this operation

						Array.Resize<DRAROVEL_NetworkNode>( ref arNodes, 0 );
						// Every in-memory object is dropped and the R-tree recreated empty; later
						// access reloads from disk through the reopened read-mode storage.
						lstNodes.Clear();
						lstLinks.Clear();
						object obj_DRAROVEL_Network_oRtree = this.oRtree ; LorlaRel.RTL.__Global.FreeObject( ref obj_DRAROVEL_Network_oRtree ); this.oRtree = (DRAROVEL_RTree)obj_DRAROVEL_Network_oRtree;
						this.oRtree = new DRAROVEL_RTree( "" );

							// Reopened without checking Ready, and linksId and nodesId are left as
							// they were.
							oStorage = new DRAROVEL_NetworkFile(
														FStoragePath,
														false );
						}

		// Open correctly. Should be called when network is closed, but
		// is located on disk
		public void Open(
										  )
						{
							object obj_DRAROVEL_Network_oStorage = this.oStorage ; LorlaRel.RTL.__Global.FreeObject( ref obj_DRAROVEL_Network_oStorage ); this.oStorage = (DRAROVEL_NetworkFile)obj_DRAROVEL_Network_oStorage;

							oStorage = new DRAROVEL_NetworkFile(
														FStoragePath,
														false );
							// Unlike the constructor, a storage that is not Ready raises
							// EGIS_Exception carrying the base path.
							if ( !oStorage.Ready )
							{
								throw new EGIS_Exception(
										 __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ), FStoragePath, 0 ) ;
							}

							// Volatile id starts as soon as first new node added
							nodesId = 1073741824;

							// Volatile id starts as soon as first new link added
							linksId = 1073741824;
						}

		//
		// Delete correctly. Should be called in whenever network is closed and is commited
		// or not
		public void Delete(
										  )
						{
							#region fields and constructors

							DRAROVEL_Network _this = this;
							#endregion

							object obj_DRAROVEL_Network_oStorage = this.oStorage ; LorlaRel.RTL.__Global.FreeObject( ref obj_DRAROVEL_Network_oStorage ); this.oStorage = (DRAROVEL_NetworkFile)obj_DRAROVEL_Network_oStorage;

							// A read-mode storage is opened only so its Delete can close the
							// streams and remove all five files, raising EGIS_Exception if one
							// exists but cannot be deleted.
							oStorage = new DRAROVEL_NetworkFile(
														FStoragePath,
														false );
							if ( oStorage != null )
								oStorage.Delete();

							// Runs after the files are gone; neither list is cleared by it.
							_this.Clean();
						}

		//
		// Clean objects. All nodes and links are deleted, but could be located
		// on disk if they are saved
		public void Clean(
										  )
						{
							// Only nodes are passed on; links in lstLinks are untouched.
							for ( int i = 0 ; i <= lstNodes.Count - 1 ; i++ )
								__Global.Oqa( lstNodes[i] as DRAROVEL_NetworkNode );
						}

		//
		// Reset costs of links added at runtime. Links are checked from
		// the last one until the first stored link is met
		public void CleanDynamicLinks(
										  )
						{
							// Walks backwards and stops at the first link without bit 30, so only
							// a trailing run of runtime links is reset. Example: ids 0, 1,
							// 1073741824, 1073741825 reset the last two and stop at id 1; a
							// runtime link placed before a stored one would be left as it is.
							for ( int i = lstLinks.Count - 1; i >= 0; i-- )
							{
								var link = lstLinks[i] as DRAROVEL_NetworkLink;
								if ( (link.ObjectId & 1073741824) != 0 )
								{
									// -1 is set in both directions.
									link.Cost = -1;
									link.ReverseCost = -1;
								}
								else
									break;
							}
						}

		//
		// Extended finding a node on network
		public DRAROVEL_NetworkNode FindNode(
												   DRAROVEL_Point _ptg,
												   double     _prec,
												   sbyte      _level
												)
						{
							#region fields and constructors

							DRAROVEL_Network _this = this;
							long         find_pos;
							double       len;
							double       sh;
							DRAROVEL_NetworkNode node;
							int          index;
							bool         found;
							#endregion

							// sh starts near the largest double so the first candidate in range
							// always wins; level keeps the absolute level of the current best for
							// tie-breaking.
							sh = 1.7e+308 ;
							int level = Int32.MaxValue;
							index = -1;
							found = false;
							// Searches a square of side 2*_prec around the point; with a precision
							// of 0 the box has no area, so only nodes at the exact coordinates
							// qualify.
							find_pos = oRtree.FindFirst( 0, __Global.GisExtent( _ptg.X - _prec,
																	 _ptg.Y - _prec,
																	 _ptg.X + _prec,
																	 _ptg.Y + _prec
																   )
													   );
							while ( find_pos >= 0 )
							{
								node = _this.GetNode( (uint)find_pos );
								// 127 matches any level; any other value must equal the node level
								// exactly, sign included.
								if ( ( _level == 127 ) ||
								   ( node.Level == _level ) )
								{
									len = __Global.GisPoint2Point( node.Pos,
												  _ptg
												);
									if ( len < sh )
									{
									    level = LorlaRel.RTL.__Global.Abs(node.Level);
										sh = len;
										found = true;
										index = (int)find_pos;
									}
									else if ((len == sh) && (LorlaRel.RTL.__Global.Abs(node.Level) < level))
									{
									    level = LorlaRel.RTL.__Global.Abs(node.Level);
										sh = len;
										found = true;
										index = (int)find_pos;
									}
								}
								find_pos = oRtree.FindNext( 0 );
							}
							// Any in-memory hit is returned even when a stored node is closer;
							// disk is searched only when memory has no match.
							if (found)
							{
								return _this.GetNode((uint)index);
							}

							// check storage if no memory objects match
							if ( oStorage != null)
							{
								index = oStorage.FindNode( _ptg, _prec, _level );
								if ( index >= 0)
								{
									return _this.GetNode( (uint)index );
								}
							}

							// nothing found
							return null;
						}

		// Finding a node on network
		public DRAROVEL_NetworkNode FindNode(
												   DRAROVEL_Point _ptg,
												   double     _prec
												) 
						{
							#region fields and constructors

							DRAROVEL_Network _this = this;
							// 127 is the wildcard level that accepts nodes of any level.
							DRAROVEL_NetworkNode result = _this.FindNode( _ptg, _prec, (sbyte)127 ) ;
							#endregion

							return result;
						}

		//
		// Getting a node object from global network set. If it was not yet required,
		// object is loaded from ntw4 file.
		public DRAROVEL_NetworkNode GetNode(
												   uint _id
												)
						{
							DRAROVEL_NetworkNode tmp ;

							DRAROVEL_NetworkNode result = null ;

							// Fast path for stored ids, which index arNodes directly.
							if ( _id < 1073741824 )
							{
								if ( _id < ( arNodes?.Length ?? 0 ) )
									result = arNodes[ _id ] ;
							}
							// not an else if
							if ( result != null )
								return result;

							// Runtime ids and stored ids missing from arNodes are looked up by id
							// in lstNodes.
							result = lstNodes.Get( _id ) as DRAROVEL_NetworkNode ;
							if ( result != null )
								return result;

							// Not in memory: a new node is filled from the record at index
							// position 256 + 4*_id, added to lstNodes and, for ids below
							// 1073741824, cached in arNodes; the storage is reopened here if it
							// was dropped.
							tmp = new DRAROVEL_NetworkNode();
							tmp.ObjectId = _id;
							tmp.FParent = this;
							// load if off disk
							if ( oStorage == null)
								oStorage = new DRAROVEL_NetworkFile(
															FStoragePath,
															false );

							tmp.ObjectId = _id;
							oStorage.ReadNode( tmp );
							lstNodes.Add( tmp ) ;
							result = tmp;

							if ( _id < 1073741824 )
							{
								// Example: with arNodes of length 3, GetNode(5) grows it to 6 and
								// fills slot 5, while slots 3 and 4 stay null.
								if ( _id >= ( arNodes?.Length ?? 0 ) )
									Array.Resize<DRAROVEL_NetworkNode>( ref arNodes, (int)_id + 1 ) ;

								arNodes[ _id ] = tmp ;
							}

							return result ;
						}

		// Getting a link line object from global network set. If it was
		// not yet required, object is loaded from ntw2 file.
		public DRAROVEL_NetworkLink GetLink(
												   uint _id
												)
						{
							#region fields and constructors

							DRAROVEL_NetworkLink result2;
							DRAROVEL_NetworkLink front2;
							DRAROVEL_NetworkLink tmp;
							#endregion

							// A link read from disk is kept in lstLinks, so it is read only once
							// while it stays listed.
							front2 = lstLinks.Get(_id) as DRAROVEL_NetworkLink;
							if (front2 != null)
								return front2;
							if (oStorage == null)
								oStorage = new DRAROVEL_NetworkFile(
															FStoragePath,
															false );

							// ReadLink fills the shared tmpLink, and its values are copied into a
							// new object because every call reuses tmpLink; Parent is copied too.
							tmpLink.ObjectId = _id;
							oStorage.ReadLink(tmpLink);

							tmp = new DRAROVEL_NetworkLink();
							{
								tmp.ShapeUid = tmpLink.ShapeUid;
								tmp.NodeA = tmpLink.NodeA;
								tmp.NodeB = tmpLink.NodeB;
								tmp.Cost = tmpLink.Cost;
								tmp.ReverseCost = tmpLink.ReverseCost;
								tmp.LinkType = tmpLink.LinkType;
								tmp.Layer = tmpLink.Layer;
								tmp.Parent = tmpLink.Parent;
								tmp.ObjectId = tmpLink.ObjectId;
							}
							lstLinks.Add(tmp);
							result2 = tmp;
							return result2;
						}

		//
		// Getting a link line object from global network set. If it was
		// not yet required, object is loaded from ntw2 file.
		public DRAROVEL_ShapeArc GetShape(
												  uint _id
											   )
						{
							DRAROVEL_Network _this = this;

							DRAROVEL_NetworkLink link = _this.GetLink( _id ) ;
							// Null when the layer's shape is not an arc, since the as-cast then
							// gives null; the link itself is loaded by GetLink if needed.
							DRAROVEL_ShapeArc result = (link.Layer.GetShape( link.ShapeUid )) as DRAROVEL_ShapeArc;

							return result;
						}

		// Add a directed shape to a network.
		public void AddShape(
											 DRAROVEL_ShapeArc _shp,
											 string        _field
										  )
						{
							#region fields and constructors

							DRAROVEL_Network _this = this;
							DRAROVEL_NetworkNode node;
							#endregion

							// Zero-length shapes produce no link and use up no id.
							if ( _shp.Length() == 0 )
								return;

							// The link is numbered and listed before its nodes exist; NodeA and
							// NodeB get their ids only after AddNode.
							DRAROVEL_NetworkLink link = new DRAROVEL_NetworkLink();
							link.ObjectId = linksId;
							linksId++;
							lstLinks.Add( link ) ;
							link.FParent = this ;

							_shp.Lock( DRAROVEL_Lock.Projection );
							// End points are the first vertex of part 0 and the last vertex of the
							// last part, read under a projection lock. Example: parts of sizes 4
							// and 3 give points (0,0) and (1,2).
							DRAROVEL_Point pt_f = _shp.GetPoint( 0, 0 );
							DRAROVEL_Point pt_l = _shp.GetPoint( _shp.GetNumParts() - 1,
														 _shp.GetPartSize( _shp.GetNumParts() - 1 ) -
														 1 );
							_shp.Unlock(  );

							double cost;
							// Cost comes from the named field converted to double, or 0 when no
							// field is given; both directions get the same value.
							if ( !LorlaRel.RTL.__Global.IsStringEmpty(_field))
								cost = LorlaRel.RTL.__Global.VarToDouble( _shp.GetField(_field) );
							else
								cost = 0;

							link.NodeA = 0;
							link.NodeB = 0;
							link.ShapeUid = (int) _shp.Uid;
							link.Layer = _shp.Layer;
							link.Cost = cost;
							link.ReverseCost = link.Cost;
							link.LinkType = 0;

							// The handler sees the link before snapping and may edit it; whatever
							// it leaves in NodeA and NodeB is then passed to AddNode as the level,
							// 0 if untouched.
							if ( FOnLink != null )
								FOnLink( this, new DRAROVEL_NetworkLinkEventArgs( _shp, link ) );

							// Precision 0 joins end points with identical coordinates and level,
							// so adjoining shapes meet at one node; for a closed ring both ends
							// hit the same node and the second LinkAdd is ignored as a duplicate.
							node = _this.AddNode( pt_f, (int)link.NodeA );
							link.NodeA = node.ObjectId;
							node.LinkAdd( link );
							node = _this.AddNode( pt_l, (int)link.NodeB );
							link.NodeB = node.ObjectId;
							node.LinkAdd( link );
						}

		//
		// Add node in a spatial way. If node is found, just return it. Spatially checked
		// abd _level ignored
		public DRAROVEL_NetworkNode AddNode(
												   DRAROVEL_Point _ptg,
												   int _level
												)
						{
							#region fields and constructors

							DRAROVEL_Network _this = this;
							int          find_pos;
							DRAROVEL_NetworkNode tmp ;

							find_pos = 0;
							#endregion

							// The level is cast to sbyte, so 127 again means any level.
							tmp = _this.FindNode( _ptg, 0, ( sbyte )_level );
							if ( tmp != null )
							{
								DRAROVEL_NetworkNode result ;
								// FindNode returns nodes through GetNode, which already keeps them
								// in lstNodes; with Ready storage the listed instance is returned,
								// and a copy is listed only when FindItem misses it.
								if ( _this.Ready )
								{
									if (lstNodes.FindItem(tmp.ObjectId, ref find_pos))
									{
										result = lstNodes[find_pos] as DRAROVEL_NetworkNode;
									}
									else
									{
										result = tmp.CreateCopy();
										this.lstNodes.Add(result);
									}
								}
								else
									result = tmp ;

								return result;
							}

							// A new node takes the next nodesId and enters the in-memory R-tree as
							// a zero-size extent, so later FindNode calls can snap to it.
							tmp = new DRAROVEL_NetworkNode();
							tmp.ObjectId = nodesId;
							nodesId++;
							tmp.FParent = this;
							tmp.FPos = _ptg;
							tmp.FLevel = (sbyte)_level;
							lstNodes.Add(tmp);

							oRtree.Insert( __Global.GisExtent( tmp.Pos.X,
														tmp.Pos.Y,
														tmp.Pos.X,
														tmp.Pos.Y
													  ),
										    tmp.ObjectId  );
							return tmp;
						}

		#endregion

		#region JavaDoc

		/// <summary>
		///   Indicates whether the network object is ready for use (all
		///   files are opened succorfuly).
		/// </summary>
		public bool Ready { get { DRAROVEL_Network _this = this; return _this.getReady(); } }

		/// <summary>
		///   Layer with reference to this network.
		/// </summary>
		public DRAROVEL_LayerVector Layer { get { return FLayer; } }
		#endregion
	}
	#endregion

	#region DRAROVEL_NetworkObject
	/// <summary>
	/// Common base for nodes and links, holding the owning network and the id.
	/// </summary>
	public class DRAROVEL_NetworkObject : DRAROVEL_Object
	{
		#region Private declarations

		/// <summary>
		/// Used by getLink and ReadLink to reach the network and its layer.
		/// </summary>
		internal DRAROVEL_Network FParent ;

		/// <summary>
		/// Bit 30 (1073741824) set marks runtime objects; lower ids are positions in the file
		/// indices.
		/// </summary>
		internal uint FObjectId ;

		#endregion
		#region Constructors

		public DRAROVEL_NetworkObject() : base()
		{
		}

		#endregion

		#region JavaDocTag

		/// <summary>
		///   Parent for this object.
		/// </summary>
		public DRAROVEL_Network Parent
		{
			get
			{
				return FParent;
			}
			set
			{
				FParent = value;
			}
		}

		/// <summary>
		///   Id of this object. Objects with id above STATIC_FLAG
		///   are not saved and have no reference in indices. There are created when runtime network
		///   manipulations occurred (for example when we search for an inexisting node).
		/// </summary>
		public uint ObjectId
		{
			get
			{
				return FObjectId;
			}
			set
			{
				FObjectId = value;
			}
		}
		#endregion
	}
	#endregion

	#region DRAROVEL_NetworkNode
	/// <summary>
	/// Graph node with a position, a level and the ids of its attached links; the cost and state
	/// fields are carried for graph-handling callers and copied by CreateCopy.
	/// </summary>
	public class DRAROVEL_NetworkNode : DRAROVEL_NetworkObject
	{
		#region Private declarations

		/// <summary>
		/// FPos and FLevel are fields so that ReadNode can fill them by ref.
		/// </summary>
		internal DRAROVEL_Point FPos;

		internal sbyte FLevel;

		internal uint FCurrentLink;

		internal double FCurrentCost ;

		internal double FHeuristicCost ;

		internal DRAROVEL_NetworkCandidate FCurrentState;


		/// <summary>
		/// Holds link ids, not objects; getLink resolves them through FParent.GetLink, loading from
		/// disk as needed.
		/// </summary>
		internal uint[] FLinks;
		#endregion
		#region Dispose

		protected internal override void doDestroy()
		{
			if (FLinks != null)
			{
				Array.Resize<uint>(ref FLinks, 0);
			}

			// After destruction LinkCount reports 0 and the indexer throws.
			FLinks = null ;

			base.doDestroy();
		}

		#endregion

		#region Private

		internal int getLinkCount()
					{
						int result = ( FLinks != null ) ? FLinks.Length : 0 ;
						return result;
					}

		internal DRAROVEL_NetworkLink getLink(
										 int  _indx
									  )
					{
						// An index outside 0..LinkCount-1 throws from the array access.
						DRAROVEL_NetworkLink result = FParent.GetLink( FLinks[ _indx ] ) ;
						return result;
					}

		#endregion

		#region  Constructors

		public DRAROVEL_NetworkNode() : base()
		{
			__Global.Oqa(this);
			// Starts with an empty array, so LinkCount and LinkAdd see length 0 rather than null.
			Array.Resize<uint>(ref FLinks, 0);
		}

		#endregion

		#region Public

		public DRAROVEL_NetworkNode CreateCopy()
						{
							// Member-wise copy; FLinks is the same array and stays shared until
							// LinkAdd on either node resizes its own reference to a new array.
							DRAROVEL_NetworkNode result = new DRAROVEL_NetworkNode();
							result.FParent = this.FParent;
							result.FObjectId = this.FObjectId;
							result.FLinks = this.FLinks;
							result.FPos = this.FPos;
							result.FLevel = this.FLevel;
							result.FCurrentLink = this.FCurrentLink;
							result.FCurrentCost = this.FCurrentCost;
							result.FHeuristicCost = this.FHeuristicCost;
							result.FCurrentState = this.FCurrentState;
							return result;
						}

		public void LinkAdd(
										DRAROVEL_NetworkLink _link
									)
						{
							#region fields and constructors

							DRAROVEL_NetworkNode _this = this;
							int i;
							int end_ ;
							#endregion

							// Linear duplicate check. Example: with links [3,7], adding 7 returns
							// unchanged, while adding 9 grows the array to 3 and stores 9 at index
							// 2.
							for ( i = 0 ; i <= ( ( _this.FLinks != null ) ? _this.FLinks.Length : 0 ) - 1 ; i++ )
								if ( _this.FLinks[ i ] == _link.FObjectId )
									return ;

							end_ = ( ( _this.FLinks != null ) ? _this.FLinks.Length : 0 ) + 1 ;
							Array.Resize<uint>( ref _this.FLinks, end_ );
							_this.FLinks[ ( ( _this.FLinks != null ) ? _this.FLinks.Length : 0 ) -
									 1 ] =
								_link.FObjectId;
						}

		#endregion

		#region JavaDoc

		/// <summary>
		///   Position of the node.
		/// </summary>
		public DRAROVEL_Point Pos
		{
			get
			{
				return FPos;
			}
		}

		/// <summary>
		///   Level of a node.
		/// </summary>
		/// <remarks>
		///   <para>
		///      Nodes with negative level may be used for special topological operations
		///   </para>
		///   <para>
		///       Nodes with value below -15 or above 15 are undefined.
		///   </para>
		/// </remarks>
		/// <remarks>
		///   Read-only.
		/// </remarks>
		public sbyte Level
		{
			get
			{
				return FLevel;
			}
		}

		/// <summary>
		///   Variable used in graph handling functions.
		/// </summary>
		public uint CurrentLink
		{
			get
			{
				return FCurrentLink;
			}
			set
			{
				FCurrentLink = value;
			}
		}

		/// <summary>
		///   Variable used in graphs handling functions.
		/// </summary>
		public double CurrentCost
		{
			get
			{
				return FCurrentCost;
			}
			set
			{
				FCurrentCost = value;
			}
		}

		/// <summary>
		///   Variable used in graph handling functions.
		/// </summary>
		public double HeuristicCost
		{
			get
			{
				return FHeuristicCost;
			}
			set
			{
				FHeuristicCost = value;
			}
		}

		/// <summary>
		///   Getter/Setter for CurrentState.
		/// </summary>
		public DRAROVEL_NetworkCandidate CurrentState
		{
			get
			{
				return FCurrentState;
			}
			set
			{
				FCurrentState = value;
			}
		}

		/// <summary>
		///   Number of links handled by node.
		/// </summary>
		/// <remarks>
		///   Read-only.
		/// </remarks>
		public int LinkCount
		{
			get
			{
				DRAROVEL_NetworkNode _this = this;
				return _this.getLinkCount();
			}
		}

		/// <summary>
		///   Access properties.
		/// </summary>
		/// <param name="_index">
		///   index of a link
		/// </param>
		/// <returns>
		///   DRAROVEL_NetworkLink.
		/// </returns>
		/// <remarks>
		///   Read-only.
		/// </remarks>
		 	[System.Runtime.CompilerServices.IndexerName("Link")]
		 	public DRAROVEL_NetworkLink this[int _index]
				{
					get
                    {
						DRAROVEL_NetworkNode _this = this;
						return _this.getLink(_index);
                    }
                }
			#endregion
		}
	#endregion

	#region DRAROVEL_NetworkLink
	/// <summary>
	/// Link between two nodes; its members are public fields so that ReadLink can fill them by ref.
	/// </summary>
	public class DRAROVEL_NetworkLink : DRAROVEL_NetworkObject
	{
		#region Private declarations

		/// <summary>
		/// Uid of the source shape in Layer, used by GetShape.
		/// </summary>
		public int ShapeUid ;

		/// <summary>
		/// Id of the node at the shape's first point; NodeB is the one at its last point.
		/// </summary>
		public uint NodeA ;

		public uint NodeB ;

		/// <summary>
		/// Cost in the shape's direction; ReverseCost is the opposite one, and both are -1 after
		/// CleanDynamicLinks.
		/// </summary>
		public double Cost ;

		public double ReverseCost ;

		/// <summary>
		/// Set to 0 by AddShape and stored as one byte.
		/// </summary>
		public byte LinkType ;

		/// <summary>
		/// Not saved to disk; ReadLink takes it from the parent network's layer.
		/// </summary>
		public DRAROVEL_LayerVector Layer ;


		#endregion
		#region  Constructors

		public DRAROVEL_NetworkLink() : base()
		{
		}
		#endregion
	}
	#endregion

	#region DRAROVEL_NetworkLinkEventArgs
	/// <summary>
	/// Carries the source arc and its new link to LinkEvent handlers.
	/// </summary>
	public class DRAROVEL_NetworkLinkEventArgs :  EventArgs
	{
		#region Private declarations

		internal DRAROVEL_ShapeArc FShape;

		internal DRAROVEL_NetworkLink FLink;


		#endregion
		#region Constructors

		public DRAROVEL_NetworkLinkEventArgs(
											   DRAROVEL_ShapeArc _shape,
											   DRAROVEL_NetworkLink _link
											)
		{
			FShape = _shape;
			FLink = _link;
		}

		#endregion

		#region JavaDoc

		/// <summary>
		///   Line shape connected with link
		/// </summary>
		public DRAROVEL_ShapeArc Shape
		{
			get
			{
				return FShape;
			}
		}

		/// <summary>
		///   Link created for the shape.
		/// </summary>
		public DRAROVEL_NetworkLink Link
		{
			get
			{
				return FLink;
			}
		}
		#endregion
	}
	#endregion

	#region DRAROVEL_NetworkStorageAbstract
	/// <summary>
	/// Storage interface used by the network; subclasses set FReady when their files are usable.
	/// </summary>
	public abstract class DRAROVEL_NetworkStorageAbstract : DRAROVEL_ObjectDisposable
	{
		#region Private declarations

		protected internal bool FReady ;

		#endregion

		#region Constructors

		protected internal DRAROVEL_NetworkStorageAbstract() : base()
		{
		}
		#endregion

		#region Abstract
		//
		// Commit all changes. This will finalize all files
		public abstract void Commit();

		//
		// Delete all files related with this object
		public abstract void Delete();

		//
		// Read easy-part of the node (pt,level,flag,offset to links) from
		// ntw3 file
		public abstract void ReadNode(
										  DRAROVEL_NetworkNode _node
									  );

		//
		// Store node to ntw3 file
		public abstract void SaveNode(
										 DRAROVEL_NetworkNode _node
									 );

		//
		// Finding a node on network file
		public abstract int FindNode(
									   DRAROVEL_Point _ptg,
									   double     _prec,
									   sbyte      _level
									);

		//
		// Read line link object reference (pt to shape in backedn,nodes
		public abstract void ReadLink(
										  DRAROVEL_NetworkLink _link
									  );

		//
		// Store line link object reference (pt to shape in backedn,nodes
		public abstract void SaveLink(
										  DRAROVEL_NetworkLink _link
									  );

		#endregion

		#region JavaDocTag

		/// <summary>
		///   Indicatte is this object set correctly on disk, devices etc.
		/// </summary>
		/// <remarks>
		///   Read-only
		/// </remarks>
		public bool Ready
		{
			get
			{
				return FReady;
			}
		}
		#endregion
	}
	#endregion

	#region DRAROVEL_NetworkFile
	/// <summary>
	/// File storage: the node and link data files hold records, the two index files hold 4-byte
	/// offsets at 256 + 4*id, and .ntw5 is an R-tree of node positions; the four streams each begin
	/// with a 256-byte header.
	/// </summary>
	public class DRAROVEL_NetworkFile : DRAROVEL_NetworkStorageAbstract
	{
		#region Private declarations

		internal string FPath;

		internal DRAROVEL_BufferedStream oNodeIdx;

		internal DRAROVEL_BufferedStream oNodeData;

		internal DRAROVEL_BufferedStream oLinkIdx;

		internal DRAROVEL_BufferedStream oLinkData;

		/// <summary>
		/// Spatial index of saved nodes keyed by id, used by FindNode.
		/// </summary>
		internal DRAROVEL_RTree oRtree;

		/// <summary>
		/// Set from the header version by checkHeader; decides whether node records contain a level
		/// byte.
		/// </summary>
		internal bool bHasLevel;

		#endregion

		#region Dispose

		protected internal override void doDestroy()
										 {
											object obj_oNodeIdx = this.oNodeIdx ; LorlaRel.RTL.__Global.FreeObject( ref obj_oNodeIdx ); this.oNodeIdx = (DRAROVEL_BufferedStream)obj_oNodeIdx;
											object obj_oNodeData = this.oNodeData ; LorlaRel.RTL.__Global.FreeObject( ref obj_oNodeData ); this.oNodeData = (DRAROVEL_BufferedStream)obj_oNodeData;
											object obj_oLinkIdx = this.oLinkIdx ; LorlaRel.RTL.__Global.FreeObject( ref obj_oLinkIdx ); this.oLinkIdx = (DRAROVEL_BufferedStream)obj_oLinkIdx;
											object obj_oLinkData = this.oLinkData ; LorlaRel.RTL.__Global.FreeObject( ref obj_oLinkData ); this.oLinkData = (DRAROVEL_BufferedStream)obj_oLinkData;
											// The R-tree is committed before it is freed, which is
											// how the storage freed in Serialize gets its R-tree
											// finalized.
											if ( oRtree != null )
												oRtree.Commit(true);
											object obj_oRtree = this.oRtree ; LorlaRel.RTL.__Global.FreeObject( ref obj_oRtree ); this.oRtree = (DRAROVEL_RTree)obj_oRtree;
											base.doDestroy();
										 }

		#endregion

		#region Public
		// Commit all changes. This will finalize all files
		public override void Commit()
										 {
											// Stamps the signature at position 0 of each of the
											// four streams; the R-tree is committed separately in
											// doDestroy.
											writeSign( oNodeIdx );
											writeSign( oNodeIdx );
											writeSign( oNodeData );
											writeSign( oLinkIdx );
											writeSign( oLinkData );
										 }

		//
		// Delete all files related with this object
		public override void Delete()
										 {
											// Ready is cleared and every stream freed before the
											// files are deleted; files that do not exist are
											// skipped.
											FReady = false;
											object obj_oNodeIdx = this.oNodeIdx ; LorlaRel.RTL.__Global.FreeObject( ref obj_oNodeIdx ); this.oNodeIdx = (DRAROVEL_BufferedStream)obj_oNodeIdx;
											object obj_oNodeData = this.oNodeData ; LorlaRel.RTL.__Global.FreeObject( ref obj_oNodeData ); this.oNodeData = (DRAROVEL_BufferedStream)obj_oNodeData;
											object obj_oLinkIdx = this.oLinkIdx ; LorlaRel.RTL.__Global.FreeObject( ref obj_oLinkIdx ); this.oLinkIdx = (DRAROVEL_BufferedStream)obj_oLinkIdx;
											object obj_oLinkData = this.oLinkData ; LorlaRel.RTL.__Global.FreeObject( ref obj_oLinkData ); this.oLinkData = (DRAROVEL_BufferedStream)obj_oLinkData;
											object obj_oRtree = this.oRtree ; LorlaRel.RTL.__Global.FreeObject( ref obj_oRtree ); this.oRtree = (DRAROVEL_RTree)obj_oRtree;
											deleteStorageFile( FPath + ".ntw3" );
											deleteStorageFile( FPath + ".ntw4" );
											deleteStorageFile( FPath + ".ntw1" );
											deleteStorageFile( FPath + ".ntw2" );
											deleteStorageFile( FPath + ".ntw5" );
										 }

		//
		// Read easy-part of the node (pt,level,flag,offset to links) from
		// ntw3 file
		public override void ReadNode(
											   DRAROVEL_NetworkNode _node
											)
										 {
											#region fields and constructors

											int          i;
											uint         ssz = 0;
											ushort       cnt = (ushort)0;
											#endregion

											// Index entry at 256 + 4*id, e.g. id 3 at byte 268,
											// holding the record's offset in the data file.
											oNodeIdx.Position = (long)( (ulong)( 256 + 4 * _node.ObjectId ) );
											oNodeIdx.ReadCardinal( ref ssz );
											oNodeData.Position = (long)ssz;
											// Record layout: X and Y as doubles, a level byte only
											// in version 2 files, a 16-bit link count, then that
											// many 32-bit link ids.
											oNodeData.ReadDouble(ref _node.FPos.X);
											oNodeData.ReadDouble(ref _node.FPos.Y);

											if ( bHasLevel )
												oNodeData.ReadShortInt( ref _node.FLevel );
											else
												_node.FLevel = 0;

											oNodeData.ReadWord( ref cnt );
											// Replaces any links the node held before.
											Array.Resize<uint>( ref _node.FLinks, cnt );
											for ( i = 0; i <= cnt - 1; i++ )
												oNodeData.ReadCardinal( ref _node.FLinks[ i ] );
										 }

		//
		// Store node to ntw3 file
		public override void SaveNode(
										  DRAROVEL_NetworkNode _node
									  )
										 {
											#region fields and constructors

											int          i;

											// The offset is the data position before writing, and
											// the index entry goes wherever the index stream
											// stands, so the order of calls decides which id each
											// entry serves; a record is 8+8+1+2+4n bytes, e.g. 31
											// for three links.
											uint  ssz = (uint)oNodeData.Position;
											#endregion

											oNodeIdx.WriteCardinal( ssz );
											oNodeData.WriteDouble(_node.Pos.X);
											oNodeData.WriteDouble(_node.Pos.Y);
											// A level byte is always written, matching the version
											// 2 that initHeader puts in the header.
											oNodeData.WriteByte((byte)_node.Level, 1);

											ushort cnt = (ushort)_node.LinkCount;
											oNodeData.WriteWord( cnt );
											for ( i = 0; i <= _node.LinkCount - 1; i++ )
												oNodeData.WriteCardinal(_node.FLinks[i]);

											// The node is also added to the file R-tree under its
											// id for later FindNode calls.
											oRtree.Insert( __Global.GisExtent( (_node.Pos.X),
																			_node.Pos.Y,
																			_node.Pos.X,
																			_node.Pos.Y
																		  ),
														( _node.ObjectId ) );
										 }

		//
		// Finding a node on network file 
		public override int FindNode(
												   DRAROVEL_Point _ptg,
												   double     _prec,
												   sbyte      _level
												)
										 {
											#region fields and constructors

											long         find_pos;
											double       len;
											double       sh;
											int          result;
											// One scratch node is reused for every candidate and
											// freed in finally.
											DRAROVEL_NetworkNode node = new DRAROVEL_NetworkNode();
											#endregion
											try
											{
											sh = 1.7e+308 ;
											int level = Int32.MaxValue;
											result = -1;

											find_pos = oRtree.FindFirst( 0, __Global.GisExtent( ( _ptg.X - _prec ),
																	 _ptg.Y - _prec,
																	 _ptg.X + _prec,
																	 _ptg.Y + _prec
																   )
													   );
											while ( find_pos >= 0 )
											{
												// Each R-tree hit is read from disk to test its
												// level and distance, with the same nearest and
												// tie-break rules as the network's FindNode.
												node.ObjectId = (uint)find_pos;
												ReadNode( node );
												if ( ( _level == 127 ) ||
												   ( node.Level == _level ) )
												{
													len = __Global.GisPoint2Point( node.Pos,
																  _ptg
																);
													if ( len < sh )
													{
														level = LorlaRel.RTL.__Global.Abs(node.Level);
														sh = len;
														result = (int)find_pos;
													}
													else if ((len == sh) && (LorlaRel.RTL.__Global.Abs(node.Level) < level))
													{
														level = LorlaRel.RTL.__Global.Abs(node.Level);
														sh = len;
														result = (int)find_pos;
													}
												}
												find_pos = oRtree.FindNext(0);
											}
											}
											finally
											{
												object temp = node ; LorlaRel.RTL.__Global.FreeObject( ref temp ); node = (DRAROVEL_NetworkNode)temp;
											}
											// -1 when no node matches.
											return result;
										 }

		//
		// Read line link object reference (pt to shape in backedn,nodes
		public override void ReadLink(
											   DRAROVEL_NetworkLink _link
											)
										 {
											#region fields and constructors

											uint         ssz = 0;
											#endregion

											// Needs Parent to be set, since the layer comes from
											// the owning network.
											_link.Layer = _link.Parent.FLayer;

											// Index entry at 256 + 4*id; the record holds
											// ShapeUid, NodeA and NodeB at 4 bytes each, Cost and
											// ReverseCost at 8 each and LinkType at 1, 29 bytes in
											// all.
											oLinkIdx.Position = (long)( (ulong)( 256 +
																			4 * _link.ObjectId ) );
											oLinkIdx.ReadCardinal( ref ssz );
											oLinkData.Position = (long)ssz;
											oLinkData.ReadInteger( ref _link.ShapeUid );
											oLinkData.ReadCardinal( ref _link.NodeA );
											oLinkData.ReadCardinal( ref _link.NodeB );
											oLinkData.ReadDouble(ref _link.Cost);
											oLinkData.ReadDouble(ref _link.ReverseCost);
											oLinkData.ReadByte( ref _link.LinkType );
										 }

		//
		// Store line link object reference (pt to shape in backedn,nodes
		public override void SaveLink(
											   DRAROVEL_NetworkLink _link
											)
										 {
											#region fields and constructors

											// Fields are written in the same order ReadLink reads
											// them, so both must change together.
											uint  ssz = (uint)oLinkData.Position;
											#endregion

											oLinkIdx.WriteCardinal( ssz );
											oLinkData.WriteInteger(_link.ShapeUid);
											oLinkData.WriteCardinal(_link.NodeA);
											oLinkData.WriteCardinal(_link.NodeB);
											oLinkData.WriteDouble(_link.Cost);
											oLinkData.WriteDouble(_link.ReverseCost);
											oLinkData.WriteByte(_link.LinkType);
										 }


		#endregion

			#region Constructors
		public DRAROVEL_NetworkFile(
									  string _path,
									  bool   _write
								   ) : base()
		{
			FPath = _path;
			DRAROVEL_StreamMode mode ;
			if ( _write )
				mode = DRAROVEL_StreamMode.Create;
			else
				mode = DRAROVEL_StreamMode.Read;

			try
			{
				// Read mode needs all five files; a missing one calls Abort before any stream
				// opens, and the catch below leaves FReady false.
				if ( !_write )
				{
					if ( !LorlaRel.RTL.__Global.FileExists( _path + ".ntw3" ) )
						LorlaRel.RTL.__Global.Abort() ;

					if ( !LorlaRel.RTL.__Global.FileExists( _path + ".ntw4" ) )
						LorlaRel.RTL.__Global.Abort() ;

					if ( !LorlaRel.RTL.__Global.FileExists( _path + ".ntw1" ) )
						LorlaRel.RTL.__Global.Abort() ;

					if ( !LorlaRel.RTL.__Global.FileExists( _path + ".ntw2" ) )
						LorlaRel.RTL.__Global.Abort() ;

					if ( !LorlaRel.RTL.__Global.FileExists( _path + ".ntw5" ) )
						LorlaRel.RTL.__Global.Abort() ;
				}

				oNodeData = new DRAROVEL_BufferedFileStream( _path + ".ntw3", mode ) ;
				oNodeIdx = new DRAROVEL_BufferedFileStream( _path + ".ntw4", mode ) ;
				oLinkData = new DRAROVEL_BufferedFileStream( _path + ".ntw1", mode ) ;
				oLinkIdx = new DRAROVEL_BufferedFileStream( _path + ".ntw2", mode ) ;
				oRtree = new DRAROVEL_RTree( _path + ".ntw5" );

				// Ready follows only the R-tree; header checks below can still fail and reset it
				// in the catch.
				FReady = !oRtree.IsEmpty && oRtree.IsCommited;

				if ( _write )
				{
					// Write mode gives each stream a header with a zero signature, which Commit
					// later replaces.
					initHeader( oNodeData, ".ntw3" );
					initHeader( oNodeIdx, ".ntw4" );
					initHeader( oLinkData, ".ntw1" );
					initHeader( oLinkIdx, ".ntw2" );
				}
				else
				{
					// Each call overwrites bHasLevel, so the version of the last stream checked is
					// the one ReadNode uses.
					checkHeader( oNodeData );
					checkHeader( oNodeIdx );
					checkHeader( oLinkData );
					checkHeader( oLinkIdx );
				}
			}
			catch ( System.Exception )
			{
				// Any exception frees what was already opened and leaves FReady false; it is not
				// rethrown, so callers must check Ready.
				object obj_oNodeIdx = this.oNodeIdx ; LorlaRel.RTL.__Global.FreeObject( ref obj_oNodeIdx ); this.oNodeIdx = (DRAROVEL_BufferedStream)obj_oNodeIdx;
				object obj_oNodeData = this.oNodeData ; LorlaRel.RTL.__Global.FreeObject( ref obj_oNodeData ); this.oNodeData = (DRAROVEL_BufferedStream)obj_oNodeData;
				object obj_oLinkIdx = this.oLinkIdx ; LorlaRel.RTL.__Global.FreeObject( ref obj_oLinkIdx ); this.oLinkIdx = (DRAROVEL_BufferedStream)obj_oLinkIdx;
				object obj_oLinkData = this.oLinkData ; LorlaRel.RTL.__Global.FreeObject( ref obj_oLinkData ); this.oLinkData = (DRAROVEL_BufferedStream)obj_oLinkData;
				object obj_oRtree = this.oRtree ; LorlaRel.RTL.__Global.FreeObject( ref obj_oRtree ); this.oRtree = (DRAROVEL_RTree)obj_oRtree;

				FReady = false;
			}
		}
		#endregion

		#region Protected

		internal static void writeSign(
						  DRAROVEL_BufferedStream _strm
					   )
		{
			_strm.Position = 0;
			// The value checkHeader requires; until it is written, headers hold 0.
			uint sign = 75399463;
			_strm.WriteCardinal( sign );
		}

		#endregion

		#region Private
		 		/// <summary>
		 		/// Pairs a stream with its owner so that writeText and writePadding can be passed
		 		/// one argument by ref.
		 		/// </summary>
		 		internal struct THeaderFrame
					{
 						public DRAROVEL_BufferedStream
							_strm ;

 						public DRAROVEL_NetworkFile
							fo ;

					}

 		internal static void deleteStorageFile(
						  string _path
					   )
		{
			if ( LorlaRel.RTL.__Global.FileExists( _path ) )
			{
				// A file that exists but cannot be deleted raises EGIS_Exception with its path.
				if ( !LorlaRel.RTL.__Global.DeleteFile( _path ) )
				{
					throw new EGIS_Exception(
							 __Global._rsrc( __Global.GIS_RS_ERR_FILEDELETE ), _path, 0 ) ;
				}
			}
		}

		internal void initHeader(
						 DRAROVEL_BufferedStream _strm,
						 string       _type
					  )
		{
			#region fields and constructors

				THeaderFrame stack = new THeaderFrame();

				stack._strm = _strm;
				stack.fo = this;

			uint         sign ;
			byte         ver;
			byte         res;
			#endregion

			// Layout: signature 0 at byte 0 (4 bytes), version 2 at 4, reserved 0 at 5, zeros to
			// 32, a title text from 32, zeros to 96, the extension text from 96, then zeros to
			// 256, where data begins.
			sign = 0;
			ver = (byte)2;
			res = (byte)0;
			_strm.WriteCardinal( sign );
			_strm.WriteByte( ver );
			_strm.WriteByte( res );

			writePadding( ref stack,32 );
			writeText( ref stack,"LorlaRel Network" );
			writePadding( ref stack,96 );
			writeText( ref stack,_type );
			writePadding( ref stack,160 );
			writePadding( ref stack,256 );
		}

		internal static void writeText(
						 ref THeaderFrame _frame,
						 string _text
					  )
		{
			// Text is encoded with code page 1252; null text writes nothing.
			byte[] temp = System.Text.Encoding.GetEncoding( 1252 ).GetBytes( _text ?? "" ) ;
			_frame._strm.Write(temp, ( temp != null ) ? temp.Length : 0 ) ;
			temp = null ;
		}


		internal static void writePadding(
						 ref THeaderFrame _frame,      int _size
					  )
		{
			int          i;
			byte         t = (byte)0;
			// Writes zeros from the current position up to _size - 1, and nothing if the stream is
			// already past _size. Example: after the 6 leading bytes, padding to 32 writes 26
			// zeros.
			for ( i = (int)(_frame._strm.Position); i <= _size - 1; i++ )
				_frame._strm.WriteByte( t );
		}

		internal void checkHeader(
						 DRAROVEL_BufferedStream _strm
					  )
		{
			#region fields and constructors

			uint         sign = 0;
			byte         ver = (byte)0;
			#endregion

			// A stream shorter than the 256-byte header is rejected.
			if ( _strm.Size < 256 )
				LorlaRel.RTL.__Global.Abort() ;

			_strm.Position = 0;
			_strm.ReadCardinal( ref sign );
			// Only files stamped by Commit pass this check; a header still holding 0 fails.
			if ( sign != 75399463 )
				LorlaRel.RTL.__Global.Abort() ;

			_strm.ReadByte( ref ver );
			// Versions above 2 are rejected; versions 0 and 1 have no level byte in node records.
			if ( ver > 2 )
				LorlaRel.RTL.__Global.Abort() ;

			if ( ver < 2 )
				bHasLevel = false;
			else
				bHasLevel = true;
		}
		#endregion
	}
	#endregion

	// Namespace implementation end
} // namespace LorlaRel.RENNORIX
