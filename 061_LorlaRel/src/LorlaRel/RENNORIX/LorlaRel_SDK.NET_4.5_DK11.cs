/*
 * Turns streamed node, way and relation records into shapes on a layer (T_OsmBuilder) or into
 * database rows (T_PbfBuilder), and declares the property and element holders T_PlyProperty and
 * T_PlyElement. In T_OsmBuilder, doNode stores every node's point in nodeList by id. doWay reads
 * those points back to build a line or polygon, then saves a 9-byte record for it in wayList.
 * doRelation reads wayList to merge member ways into one multi-part shape, so nodes must come
 * before the ways that use them, and ways before their relations. T_PbfBuilder writes numbered
 * tables through provider.Db and logs one progress phase per element kind.
 */
namespace LorlaRel.RENNORIX
{
	#pragma warning disable 1591

	using System ;
	using LorlaRel.RTL ;

	/// <summary>
	/// Uses the layer it is given without owning it, and owns attrHelper, which doDestroy frees.
	/// </summary>
	internal class
		T_OsmBuilder : DRAROVEL_ObjectDisposable
	{
		internal DRAROVEL_LayerOSM layerOSM ;
		internal T_OsmAttributes attrHelper ;

		/// <summary>
		/// Starts a polygon for the relation, then resolves each member id through wayList,
		/// whatever the member's type; ids that are not found are skipped. Closed members (Polygon)
		/// are appended to currShp as they are. Open members (Arc) are collected in outerEdges and
		/// stitched into one polygon. Members of any other shape type only pass on their fields.
		/// </summary>
		internal void buildMultiPolygon( DRAROVEL_OSMRelation _relation )
		{
			int   i ;
			int   j ;

			DRAROVEL_Shape shp  ;
			DRAROVEL_Shape shp2 ;

			byte[]  bytRes = null ;

			layerOSM.addPolygon( _relation.id ) ;

			Int64 xx ;
			TObjectList<Object> outerEdges = new TObjectList<Object>( false ) ;
			TObjectList<Object> innerEdges = new TObjectList<Object>( false ) ;

			try
			{
				for( i = 0; i < _relation.members.Count; i++ )
				{
					shp = null ;
					// The record was written by doWay: bytes 0-7 hold the shape Uid and byte 8
					// holds the way's currType (0 polygon, 1 line), which here selects the
					// sublayer of layerOSM that holds the shape.
					if( layerOSM.wayList.GetFeature( _relation.members[ i ].id, ref bytRes ) )
					{
						xx  = System.BitConverter.ToInt64( bytRes, 0 ) ;
						shp = ( layerOSM[ bytRes[ 8 ] ] as DRAROVEL_LayerVector ).GetShape( xx ) ;
					}
					if ( shp == null )
						continue ;

					// A member merged into the relation stays hidden on its own layer; one of
					// another shape type is made visible again at once.
					shp.IsHidden = true ;

					if ( shp.ShapeType == DRAROVEL_ShapeType.Polygon )
						innerEdges.Add( shp ) ;
					else if ( shp.ShapeType == DRAROVEL_ShapeType.Arc )
						outerEdges.Add( shp ) ;
					else
						shp.IsHidden = false ;

					// Copies each field of the relation's layer from the member, when the member's
					// layer has that field and its value is neither empty nor null. A later member
					// overwrites an earlier one's value, and doRelation applies the relation's own
					// tags after this.
					for( j = 0; j < layerOSM.currShp.Layer.Fields.Count; j++ )
					{
						DRAROVEL_FieldInfo fld = layerOSM.currShp.Layer.Fields[ j ];

						// osm_id is never taken from a member.
						if( fld.Name == "osm_id" )
							continue ;

						if( shp.Layer.FindField( fld.Name ) <= -1 )
							continue ;

						Object v = shp.GetFieldEx( fld.Name ) ;
						if( VarUtils.VarIsEmpty( v ) || VarUtils.VarIsNull( v ) )
							continue ;

						layerOSM.currShp.SetField( fld.Name, v ) ;
					}
				}

				if( innerEdges.Count > 0 )
				{
					for( i = 0; i < innerEdges.Count; i++ )
						layerOSM.currShp.AppendGeometry( innerEdges[ i ] as DRAROVEL_Shape ) ;
				}

				if( outerEdges.Count > 0 )
				{
					// Arcs that share end points are joined into rings. If no polygon results,
					// nothing is appended, and shp2 is freed in either case.
					shp2 = DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(
							   outerEdges,
							   DRAROVEL_ShapeType.Polygon,
							   0,
							   null, null,
							   false, -1, null, false
						   ) ;

					if( shp2 != null )
						layerOSM.currShp.AppendGeometry( shp2 ) ;
					FreeObject( shp2 ) ;
				}
			}
			finally
			{
					// Runs even if a lookup or build throws, so the two temporary lists are always
					// freed.
					FreeObject( outerEdges ) ;
					FreeObject( innerEdges ) ;
			}
		 }

		/// <summary>
		/// Works like buildMultiPolygon, but only Arc members are hidden and chained, into a single
		/// Arc result. Polygon and other members stay visible and only contribute field values.
		/// </summary>
		internal void buildMultiLineString( DRAROVEL_OSMRelation _relation )
		{
			int   i ;
			int   j ;
			DRAROVEL_Shape shp ;
			DRAROVEL_Shape shp2 ;

			byte[]  bytRes = null ;

			layerOSM.addLine( _relation.id ) ;

			Int64 xx ;
			TObjectList<Object> outerEdges = new TObjectList<Object>( false ) ;

			try
			{
				for( i = 0; i < _relation.members.Count; i++ )
				{
					shp = null ;
					if( layerOSM.wayList.GetFeature( _relation.members[ i ].id, ref bytRes ) )
					{
						xx  = System.BitConverter.ToInt64( bytRes, 0 ) ;
						shp = ( layerOSM[ bytRes[ 8 ] ] as DRAROVEL_LayerVector ).GetShape( xx ) ;
					}
					if ( shp == null )
						continue ;

					if( shp.ShapeType == DRAROVEL_ShapeType.Arc )
					{
						outerEdges.Add( shp ) ;
						shp.IsHidden = true ;
					}

					for( j = 0; j < layerOSM.currShp.Layer.Fields.Count; j++ )
					{
						DRAROVEL_FieldInfo fld = layerOSM.currShp.Layer.Fields[ j ];

						if( fld.Name == "osm_id" )
							continue ;

						if( shp.Layer.FindField( fld.Name ) <= -1 )
							continue ;

						Object v = shp.GetFieldEx( fld.Name ) ;
						if( VarUtils.VarIsEmpty( v ) || VarUtils.VarIsNull( v ) )
							continue ;

						layerOSM.currShp.SetField( fld.Name, v ) ;
					}
				}

				if( outerEdges.Count > 0 )
				{
					shp2 = DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(
							   outerEdges,
							   DRAROVEL_ShapeType.Arc,
							   0,
							   null, null,
							   false, -1, null, false
						   ) ;

					if( shp2 != null )
						layerOSM.currShp.AppendGeometry( shp2 ) ;
					FreeObject( shp2 ) ;
				}
			}
			finally
			{
					FreeObject( outerEdges ) ;
			}

		}

		/// <summary>
		/// Frees only attrHelper; layerOSM belongs to the caller.
		/// </summary>
		protected internal override void doDestroy()
		{
			FreeObject( attrHelper ) ;

			base.doDestroy() ;
		}

		/// <summary>
		/// Every node goes into nodeList whether or not it has tags, so that doWay can resolve its
		/// refs. A point shape is added only when AdditionalNodes is set and at least one tag key
		/// is not ignored by attrHelper. In that case every tag is written, including the ignored
		/// ones. A node whose only tag is ignored gets no point.
		/// </summary>
		public void doNode( DRAROVEL_OSMNode _node )
		{
			layerOSM.elementNo++ ;

			// elementNo is shared by nodes, ways and relations, so the hourglass moves once for
			// every 200 elements of any kind.
			if( ( layerOSM.elementNo % 200 ) == 0 )
				layerOSM.HourglassShake() ;

			layerOSM.nodeList.AddFeature( _node.id, _node.ptg ) ;

			if( layerOSM.AdditionalNodes )
			{
				int i ;
				bool addIt = false ;

				for( i = 0; i < _node.attrs.Count; i++ )
				{
					if( !attrHelper.attrNameIgnored( _node.attrs[ i ].Key ) )
					{
						addIt = true ;
						break ;
					}
				}

				if( addIt )
				{
					layerOSM.addPoint( _node.id ) ;

					layerOSM.currShp.AddPoint( _node.ptg ) ;
					for( i = 0; i < _node.attrs.Count; i++ )
						layerOSM.addAtrToShp( _node.attrs[ i ].Key, _node.attrs[ i ].Value, layerOSM.currShp ) ;
					layerOSM.currShp.Unlock() ;
				}
			}
		}

		public void doWay( DRAROVEL_OSMWay _way )
		{
			int i ;
			byte[] bytRes = null ;
			layerOSM.elementNo++ ;

			if( ( layerOSM.elementNo % 200 ) == 0 )
				layerOSM.HourglassShake() ;

			// A way starts as a line (1). It becomes a polygon candidate (0) only when its first
			// and last refs are the same node.
			layerOSM.currType = 1 ;
			if( _way.refs.Count > 0 )
			{
				layerOSM.firstRef = _way.refs[ 0                   ] ;
				layerOSM.lastRef  = _way.refs[ _way.refs.Count - 1 ] ;
			}

			if( layerOSM.firstRef == layerOSM.lastRef )
				layerOSM.currType = 0 ;
			if ( layerOSM.currType == 0 )
			{
				// Tags are checked in order and the last matching one wins. For example,
				// [barrier=fence, area=yes] first sets 1 and then 0, giving a polygon. [area=yes,
				// junction=roundabout] ends as a line.
				for( i = 0; i < _way.attrs.Count; i++ )
				{
					if( ( _way.attrs[ i ].Key == "area" ) && ( _way.attrs[ i ].Value == "yes" ) )
						layerOSM.currType = 0 ;
					else if( ( _way.attrs[ i ].Key == "area" ) && ( _way.attrs[ i ].Value == "no" ) )
						layerOSM.currType = 1 ;
					else if( ( _way.attrs[ i ].Key == "junction" ) && ( _way.attrs[ i ].Value == "roundabout" ) )
						layerOSM.currType = 1 ;
					else if( ( _way.attrs[ i ].Key == "barrier" ) )
						layerOSM.currType = 1 ;
					else if( ( _way.attrs[ i ].Key == "highway" ) && ( _way.attrs[ i ].Value == "services" ) )
						layerOSM.currType = 1 ;
				}

			}

			if( layerOSM.currType > -1 )
			{
				switch( layerOSM.currType )
				{
					case 1 : layerOSM.addLine( _way.id ) ;
						break;
					case 0 : layerOSM.addPolygon( _way.id ) ;
						break;
				}

				// Builds the record that buildMultiPolygon and buildMultiLineString read back. It
				// has 9 bytes: the 8-byte Uid in BitConverter byte order, then the type byte.
				Array.Resize( ref bytRes, 9 ) ;
				Buffer.BlockCopy( BitConverter.GetBytes( layerOSM.currShp.Uid ), 0, bytRes, 0, 8 ) ;
				bytRes[ 8 ] = ( byte ) layerOSM.currType ;
				layerOSM.wayList.AddFeature( _way.id, bytRes ) ;

				// Refs whose node is not in nodeList are skipped, so the shape gets only the
				// points that were found.
				for( i = 0; i < _way.refs.Count; i++ )
				{
					if( layerOSM.nodeList.GetFeature2D( _way.refs[ i ], ref layerOSM.currPtg ) )
						layerOSM.currShp.AddPoint( layerOSM.currPtg ) ;
				}

				for( i = 0; i < _way.attrs.Count; i++ )
					layerOSM.addAtrToShp( _way.attrs[ i ].Key, _way.attrs[ i ].Value, layerOSM.currShp ) ;
				// Unlock comes after all points and attributes are set, as in doNode and
				// doRelation.
				layerOSM.currShp.Unlock() ;
			}
		}

		public void doRelation( DRAROVEL_OSMRelation _relation )
		{
			int i ;
			bool doMultiPolygon  = false ;
			bool doMultiLineStr = false ;

			layerOSM.elementNo++ ;
			if( ( layerOSM.elementNo % 200 ) == 0 )
				layerOSM.HourglassShake() ;

			// Only the type tag decides the outcome. A multipolygon is checked first at the branch
			// below, so it takes priority over multilinestring, route or boundary, whatever the
			// tag order.
			for( i = 0; i < _relation.attrs.Count; i++ )
			{
				if( ( _relation.attrs[ i ].Key == "type" ) && ( _relation.attrs[ i ].Value == "multipolygon" ) )
					doMultiPolygon = true ;
				else
				if( ( _relation.attrs[ i ].Key == "type" ) && ( _relation.attrs[ i ].Value == "multilinestring" ) )
					doMultiLineStr = true ;
				else if( ( _relation.attrs[ i ].Key == "type" ) && ( _relation.attrs[ i ].Value == "route" ) )
					doMultiLineStr = true ;
				else if( ( _relation.attrs[ i ].Key == "type" ) && ( _relation.attrs[ i ].Value == "boundary" ) )
					doMultiLineStr = true ;
			}

			// A relation with any other type, or no type tag, creates no shape and returns here.
			if( doMultiPolygon )
				buildMultiPolygon( _relation ) ;
			else if ( doMultiLineStr )
				buildMultiLineString( _relation ) ;
			else
				return ;

			// The relation's tags go onto the shape that the chosen builder started, after the
			// field values copied from its members.
			for( i = 0; i < _relation.attrs.Count; i++ )
				layerOSM.addAtrToShp( _relation.attrs[ i ].Key, _relation.attrs[ i ].Value, layerOSM.currShp ) ;
			layerOSM.currShp.Unlock() ;
		}

		/// <summary>
		/// The layer's Extent is replaced with the given extent.
		/// </summary>
		public void doExtent( DRAROVEL_Extent _extent )
		{
			layerOSM.Extent = _extent ;
		}

		public T_OsmBuilder( DRAROVEL_LayerOSM _layer )
			: base()
		{
			layerOSM   = _layer ;
			attrHelper = new T_OsmAttributes() ;
		}
	}
	#pragma warning restore 1591
}


namespace LorlaRel.RENNORIX
{
	#pragma warning disable 1591

	using System ;
	using LorlaRel.RTL ;

	/// <summary>
	/// Writes rows through provider.Db table slots: 0 node, 1 way, 2 relation, 3 tag, 4 way_member,
	/// 5 relation_member. doNodes, doWays and doRels mark the phase in progress. The first way ends
	/// the node phase and the first relation ends the way phase, so the input must arrive as nodes,
	/// then ways, then relations.
	/// </summary>
	internal class
		T_PbfBuilder
	{
		internal T_OsmProvider provider;
		internal Int64 elementNo;
		internal Int64 nodes;
		internal Int64 ways;
		internal Int64 relations;
		internal Boolean doNodes;
		internal Boolean doWays;
		internal Boolean doRels;

		/// <summary>
		/// Called once per element. Every 10,000 elements it moves the viewer's hourglass, if there
		/// is a viewer. Every 1,000,000 it logs the count for the current phase, checked in the
		/// order nodes, ways, relations. For example, the 2,000,000th element, reached while ways
		/// are running, logs the ways count.
		/// </summary>
		protected internal void doBusy()
		{
			elementNo = elementNo + 1;
			if( (elementNo % 10000 ) == 0 )
			{
				if( provider.vwr != null )
					provider.vwr.HourglassShake();

			}
			if( (elementNo % 1000000 ) == 0 )
			{
				if( doNodes )
					provider.log( LorlaRel.RTL.__Global.Format( " processed %d", new Object[]{nodes} ) );
				else
					if( doWays )
					provider.log( LorlaRel.RTL.__Global.Format( " processed %d", new Object[]{ways} ) );
				else
					if( doRels )
					provider.log( LorlaRel.RTL.__Global.Format( " processed %d", new Object[]{relations} ) );
			}
		}

		public T_PbfBuilder( T_OsmProvider _provider )
		{
			provider  = _provider;
			elementNo = 0 ;
			nodes     = 0 ;
			ways      = 0 ;
			relations = 0 ;
			doNodes   = false ;
			doWays    = false ;
			doRels    = false ;
		}

		public void doNode( DRAROVEL_OSMNode _node )
		{
			long lid;
			double lat;
			double lon;
			int i;
			String key;
			String val;
			int poi;

			lid = _node.id ;
			lat = _node.ptg.Y ;
			lon = _node.ptg.X ;

			// ObjectType 0 marks node tags. The node row is held open while its tags are posted
			// one by one, and is posted last, once poi is known.
			provider.ObjectType = 0 ;
			provider.ObjectId   = lid ;
			// save DB
			provider.Db.sqlTableAppend(0,
				"INSERT INTO node(id, lat, lon, poi) VALUES(:id, :lat, :lon, :poi)"
			);
			provider.Db.sqlTableSetField(0,"id",lid,-1);
			provider.Db.sqlTableSetField(0,"lat",lat,-1);
			provider.Db.sqlTableSetField(0,"lon", lon,-1);
			poi = 0;
			for(i = 0; i <_node.attrs.Count; i++)
			{
				key = _node.attrs[ i ].Key ;
				val = _node.attrs[ i ].Value ;
				provider.Db.sqlTableAppend(3,
					"INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)"
				);
				provider.Db.sqlTableSetField(3,"object_id",  provider.ObjectId,-1 );
				provider.Db.sqlTableSetField(3,"object_type",provider.ObjectType,-1 );
				provider.Db.sqlTableSetField(3,"key",        key,-1 );
				provider.Db.sqlTableSetField(3,"val",        val,-1 );
				provider.Db.sqlTablePost(3);
				// check if poi
				if(
					( ( ( ( ( ( key != "created_by" ) &&
							 ( key != "converted_by") ) &&
							( key != "ele" ) ) &&
						   ( key != "source")) &&
						  ( key != "time") ) &&
						 ( key != "attribution") ) &&
						( key != "note" ) && ( key != "fixme" )
				  )
					poi = 1 ;
			}
			// poi is 1 once any tag is off the ignore list. A node with no tags gets 0.
			provider.Db.sqlTableSetField(0,"poi",poi,-1);
			provider.Db.sqlTablePost(0);

			nodes = nodes + 1;
			// Only the first node logs the start of the nodes phase.
			if (!doNodes)
			{
				provider.logBegin(" nodes");
			}
			doNodes = true;
			doBusy();
		}

		public void doWay( DRAROVEL_OSMWay _way )
		{
			long wid;
			int i;
			long nid;

			wid = _way.id;
			provider.ObjectId = wid;
			// PosId numbers way_member rows from 1. FirstId -1 means no ref has been seen yet, and
			// is set back to -1 after the way.
			provider.PosId    = 1;
			provider.FirstId  = -1;
			provider.ObjectType = 1;
			provider.Db.sqlTableAppend(1,
				"INSERT INTO way (id, closed) VALUES (:id, :closed)"
			);
			provider.Db.sqlTableSetField(1, "id", wid,-1 );
			// The first way closes the node phase: it logs the node total and advances lastPos.
			if (doNodes)
			{
				provider.logEnd(nodes);
				provider.lastPos = provider.lastPos + 1;
				provider.busyShakeEx();
			}
			doNodes = false;
			if (!doWays)
			{
				provider.logBegin(" ways");
			}
			doWays = true;
			for(i = 0; i <_way.refs.Count; i++)
			{
				nid = _way.refs[ i ];
				if (provider.FirstId == -1)
				{
					provider.FirstId = nid;
				}
				provider.LastId = nid;
				provider.Db.sqlTableAppend(4,
					"INSERT INTO way_member ( way_id, pos_id, node_id ) VALUES (:way_id, :pos_id, :node_id )"
				);
				provider.Db.sqlTableSetField(4,
					"way_id", provider.ObjectId,-1
				);
				provider.Db.sqlTableSetField(4,
					"pos_id", provider.PosId,-1
				);
				provider.Db.sqlTableSetField(4,
					"node_id", nid,-1
				);
				provider.Db.sqlTablePost(4);
				provider.PosId = provider.PosId + 1 ;
			}
			// The way row is posted only after its members, so closed can be set. A way with a
			// single ref also counts as closed.
			if ( provider.FirstId == provider.LastId )
			{
				provider.Db.sqlTableSetField(1, "closed", 1,-1 );
			}
			else
			{
				provider.Db.sqlTableSetField(1, "closed", 0,-1 );
			}
			provider.Db.sqlTablePost(1);
			// prepare for next
			provider.FirstId = -1;
			// watch progress
			ways = ways + 1 ;

			for(i = 0; i < _way.attrs.Count; i++)
			{
				String  key;
				String val;
				key = _way.attrs[ i ].Key ;
				val = _way.attrs[ i ].Value ;
				provider.Db.sqlTableAppend(3,
					"INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)"
				);
				provider.Db.sqlTableSetField(3, "object_id",  provider.ObjectId,-1 );
				provider.Db.sqlTableSetField(3, "object_type",provider.ObjectType,-1 );
				provider.Db.sqlTableSetField(3, "key",        key,-1 );
				provider.Db.sqlTableSetField(3, "val",        val,-1 );
				provider.Db.sqlTablePost(3);
			}

			doBusy();
		}

		public void doRelation( DRAROVEL_OSMRelation _relation )
		{
			long id ;
			int i ;
			long mid ;
			String key ;
			String val ;
			int mType ;
			String role ;

			id = _relation.id;
			provider.ObjectId   = id;
			provider.PosId      = 1;
			// Member types use the same codes as object_type (0 node, 1 way, 2 relation), and -1
			// for any other type.
			provider.ObjectType = 2;

			provider.Db.sqlTableAppend(2,
				"INSERT INTO relation ( id, type ) VALUES (:id, :type)"
			);
			provider.Db.sqlTableSetField(2, "id", id,-1 );
			// The first relation closes the way phase, just as doWay closes the node phase.
			if (doWays)
			{
				provider.logEnd(ways);
				provider.lastPos = provider.lastPos + 1 ;
				provider.busyShakeEx();
			}
			doWays = false;
			if (!doRels)
			{
				provider.logBegin(" relations");
			}
			doRels = true;
			for(i = 0; i < _relation.members.Count; i++)
			{
				mid = _relation.members[i].id;
				switch( _relation.members[i].mtype )
				{
					case DRAROVEL_OSMMemberType.way :
						mType = 1 ;
						break ;
					case DRAROVEL_OSMMemberType.node :
						mType = 0 ;
						break ;
					case DRAROVEL_OSMMemberType.relation :
						mType = 2 ;
						break ;
					default :
						mType = -1 ;
						break ;
				};

				role = _relation.members[i].role;
				provider.Db.sqlTableAppend(5,
					"INSERT INTO relation_member ( relation_id, pos_id, member_id, member_type, role ) VALUES (:relation_id, :pos_id, :member_id, :member_type, :role )"
				);
				provider.Db.sqlTableSetField(5, "relation_id",provider. ObjectId,-1 );
				provider.Db.sqlTableSetField(5, "pos_id",     provider.PosId,-1 );
				provider.Db.sqlTableSetField(5, "member_id",  mid,-1 );
				provider.Db.sqlTableSetField(5, "member_type",mType,-1 );
				provider.Db.sqlTableSetField(5, "role",       role,-1 );
				provider.Db.sqlTablePost(5);
				provider.PosId = provider.PosId + 1 ;
			}

			for(i = 0; i < _relation.attrs.Count; i++)
			{
				key = _relation.attrs[ i ].Key ;
				val = _relation.attrs[ i ].Value ;

				provider.Db.sqlTableAppend(3,
					"INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)"
				);
				provider.Db.sqlTableSetField(3, "object_id",  provider.ObjectId,-1 );
				provider.Db.sqlTableSetField(3, "object_type",provider.ObjectType,-1 );
				provider.Db.sqlTableSetField(3, "key",        key,-1 );
				provider.Db.sqlTableSetField(3, "val",        val, -1 );
				provider.Db.sqlTablePost(3);
				// The relation row is posted only after its tags, so that its type column gets
				// RelType, which is taken from the type tag.
				if ( ( provider.ObjectType == 2 ) && (key == "type") )
				{
					provider.RelType = val ;
				}
			}

			provider.Db.sqlTableSetField(2, "type", provider.RelType,-1 );

			provider.Db.sqlTablePost(2);

			relations = relations + 1 ;

			doBusy();
		}

		/// <summary>
		/// The extent is ignored when writing rows.
		/// </summary>
		public void doExtent( DRAROVEL_Extent _extent )
		{
		}
	}
	#pragma warning restore 1591
}


namespace LorlaRel.RENNORIX
{
	#pragma warning disable 1591

	using System ;
	using LorlaRel.RTL ;

		/// <summary>
		/// Holds a property's name and data type. countDataType stays UNKNOWN unless the
		/// three-argument constructor is used. dataIndex and dataCount are set only through their
		/// setters.
		/// </summary>
		public class T_PlyProperty
		{
			public string name;
			public T_PlyDataType dataType;
			public T_PlyDataType countDataType;
			public int dataIndex;
			public int dataCount;
		  public T_PlyProperty()
		  {
				name           = "" ;
				dataType       = T_PlyDataType.UNKNOWN ;
				countDataType  = T_PlyDataType.UNKNOWN ;
			}
			public T_PlyProperty( String _name, T_PlyDataType _dataType )
			{
				name           = _name ;
				dataType       = _dataType ;
				countDataType  = T_PlyDataType.UNKNOWN ;
			}
			public T_PlyProperty(
				String          _name,
				T_PlyDataType   _dataType,
				T_PlyDataType   _countDataType
			)
			{
				name           = _name ;
				dataType       = _dataType ;
				countDataType  = _countDataType ;
			}
		  public void SetDataIndex( int _idx )
		  {
			dataIndex = _idx ;
		  }
		  public void SetDataCount( int _count )
		  {
			dataCount = _count ;
		  }
		}

		/// <summary>
		/// Owns its properties: doDestroy frees each one, then the list, and drops the data arrays.
		/// </summary>
		public class T_PlyElement : DRAROVEL_ObjectDisposable
		{
			public string name ;
			public int count ;
			public TList<T_PlyProperty> properties;
			// this elements data
			public double[][] data ;

			protected internal override void doDestroy()
			{
				if( properties != null )
				{
					foreach( T_PlyProperty item in  properties )
						FreeObjectNotNil( item ) ;
				}
				FreeObject( properties ) ;
				data = null ;

				 base.doDestroy() ;
			}

			public T_PlyElement()
			{
				name       = "" ;
				count      = 0 ;
				properties = new TList<T_PlyProperty>() ;
			}
			public T_PlyElement( String _name, int _count )
			{
				name       = _name ;
				count      = _count ;
				properties = new TList<T_PlyProperty>() ;
			}

		  public void AddProperty( T_PlyProperty _property )
		  {
			properties.Add( _property ) ;
		  }
		}

	#pragma warning restore 1591
}
