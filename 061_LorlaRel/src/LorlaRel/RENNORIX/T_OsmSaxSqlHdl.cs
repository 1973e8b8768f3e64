/*
 * Streams an OSM XML document into six SQL tables as SAX events arrive, using slots 0 to 5 of
 * provider.Db for node, way, relation, tag, way_member and relation_member rows. StartElement
 * appends a row for each recognised element. The provider fields ObjectId, ObjectType, PosId,
 * FirstId, LastId and RelType carry the enclosing way or relation to its nd, member and tag
 * children. Way and relation rows are posted only in EndElement, once their closed flag or type is
 * known. The doNodes, doWays and doRels flags track which section is being read, and they bracket
 * the progress logging.
 */
using System;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Import OSM files.
	/// </summary>
	internal class T_OsmSaxSqlHdl
		: LorlaRel.XML.DRAROVEL_SAXContentHandler
	{
		#region fields

		/// <summary>
		/// Shared import context; the handler reads and writes its Db, its logging calls and its
		/// per-object fields.
		/// </summary>
		internal T_OsmProvider provider;
		/// <summary>
		/// Counts the closing tag of every element, including nested nd, tag and member, and drives
		/// the progress checks in EndElement.
		/// </summary>
		internal Int64 elementNo;
		/// <summary>
		/// nodes is counted when a node starts, while ways and relations are counted when they end.
		/// </summary>
		internal Int64 nodes;
		internal Int64 ways;
		internal Int64 relations;
		/// <summary>
		/// doNodes is cleared by the first way and doWays by the first relation. doRels stays set
		/// once any relation has been seen.
		/// </summary>
		internal bool doNodes;
		internal bool doWays;
		internal bool doRels;

		#endregion //fields

		#region override standard methods

		/// <inheritdoc/>
		public override void StartElement (
			String _uri,
			String _lname,
			String _qname,
			LorlaRel.XML.IVBSAXAttributes _attribs
		)

		{
			base.StartElement( _uri, _lname, _qname, _attribs ) ;
			Int64 id ;
			Int64 ref_;
			int tp;
			if ( _lname == "node" ) {
				// A node is complete in its start tag, so its row is appended, filled and posted
				// at once. ObjectType 0 and ObjectId make the tag rows that follow point at this
				// node.
				id = LorlaRel.RTL.__Global.StrToInt64( _attribs.GetValueFromQName("id") ) ;
				double lat = LorlaRel.RTL.__Global.DotStrToFloat( _attribs.GetValueFromQName("lat") ) ;
				double lon = LorlaRel.RTL.__Global.DotStrToFloat( _attribs.GetValueFromQName("lon") ) ;

				provider.ObjectType = 0; //NODE
				provider.ObjectId = id ;
				provider.Db.sqlTableAppend( 0, "INSERT INTO node(id, lat, lon) VALUES(:id, :lat, :lon)" ) ;
				provider.Db.sqlTableSetField(0, "id", id , -1) ;
				provider.Db.sqlTableSetField(0, "lat", lat , -1) ;
				provider.Db.sqlTableSetField(0, "lon", lon , -1) ;
				provider.Db.sqlTablePost( 0 ) ;
				nodes++;

				// logBegin runs only for the first node, because doNodes stays true for the rest
				// of the node section.
				if (!doNodes) {
					provider.logBegin(" nodes") ;
				}
				doNodes = true;
			} else if ( _lname=="way" ) {
				id = LorlaRel.RTL.__Global.StrToInt64( _attribs.GetValueFromQName("id") ) ;
				// PosId restarts at 1 and FirstId at -1, so the nd children are numbered from 1
				// and the first nd sets FirstId.
				provider.ObjectId = id ;
				provider.PosId = 1;
				provider.FirstId = -1;

				provider.ObjectType = 1; //WAY
				// The way row is appended here but posted in EndElement, after closed is known.
				// The nd children post to slot 4 in between.
				provider.Db.sqlTableAppend( 1, "INSERT INTO way (id, closed) VALUES (:id, :closed)" ) ;
				provider.Db.sqlTableSetField( 1, "id", id , -1);

				// The first way ends the node section: the node count is logged, lastPos advances
				// and busyShakeEx is called.
				if (doNodes) {
					provider.logEnd(nodes);
					provider.lastPos ++;
					provider.busyShakeEx();
				}
				doNodes = false;
				if (!doWays) {
					provider.logBegin(" ways");
				}
				doWays = true;
			} else if ( _lname=="nd" ) {
				ref_ = LorlaRel.RTL.__Global.StrToInt64( _attribs.GetValueFromQName("ref") ) ;
				// FirstId keeps the first ref of the way and LastId the latest one; EndElement
				// compares the two.
				if ( provider.FirstId == -1 ) {
					provider.FirstId = ref_ ;
				}
				provider.LastId = ref_ ;

				provider.Db.sqlTableAppend( 4, "INSERT INTO way_member ( way_id, pos_id, node_id ) VALUES (:way_id, :pos_id, :node_id )" ) ;
				provider.Db.sqlTableSetField( 4, "way_id", provider.ObjectId , -1) ;
				provider.Db.sqlTableSetField( 4, "pos_id", provider.PosId , -1) ;
				provider.Db.sqlTableSetField( 4, "node_id", ref_ , -1) ;
				provider.Db.sqlTablePost(4) ;
				// For example, a way with refs 7, 8, 7 gets pos_id 1, 2 and 3.
				provider.PosId ++;
			} else if ( _lname == "relation" ) {
				id = LorlaRel.RTL.__Global.StrToInt64( _attribs.GetValueFromQName("id") ) ;
				provider.ObjectId = id;
				provider.PosId = 1 ;
				provider.ObjectType = 2; //RELATION
				// RelType is reset, so a relation without a type tag is written with an empty
				// type.
				provider.RelType = "" ;

				// This row is posted in EndElement, after any type tag inside the relation has set
				// RelType.
				provider.Db.sqlTableAppend(2, "INSERT INTO relation ( id, type ) VALUES (:id, :type)" ) ;
				provider.Db.sqlTableSetField( 2, "id", id , -1) ;

				if (doWays) {
					provider.logEnd(ways);
					provider.lastPos ++;
					provider.busyShakeEx();
				}
				doWays = false;
				if (!doRels) {
					provider.logBegin(" relations");
				}
				doRels = true;
			} else if ( _lname=="member" ) {
				ref_ = LorlaRel.RTL.__Global.StrToInt64( _attribs.GetValueFromQName("ref") ) ;
				String ts = _attribs.GetValueFromQName("type");
				// Member kinds map to the same codes as ObjectType: node 0, way 1, relation 2. Any
				// other value gives -1.
				if (ts == "way") tp = 1;
				else if (ts == "node") tp = 0;
				else if (ts == "relation") tp = 2;
				else tp = -1;

				ts = _attribs.GetValueFromQName("role");

				provider.Db.sqlTableAppend(5, "INSERT INTO relation_member ( relation_id, pos_id, member_id, member_type, role ) VALUES (:relation_id, :pos_id, :member_id, :member_type, :role )" ) ;
				provider.Db.sqlTableSetField( 5, "relation_id", provider.ObjectId , -1) ;
				provider.Db.sqlTableSetField( 5, "pos_id", provider.PosId , -1) ;
				provider.Db.sqlTableSetField( 5, "member_id", ref_ , -1) ;
				provider.Db.sqlTableSetField( 5, "member_type", tp , -1) ;
				provider.Db.sqlTableSetField( 5, "role", ts , -1) ;
				provider.Db.sqlTablePost(5) ;
				provider.PosId ++;
			} else if ( _lname == "tag" ) {
				String k = _attribs.GetValueFromQName("k") ;
				String v = _attribs.GetValueFromQName("v") ;

				// Tag rows take ObjectId and ObjectType from the most recent node, way or relation
				// start.
				provider.Db.sqlTableAppend(3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)" ) ;
				provider.Db.sqlTableSetField(3, "object_id", provider.ObjectId , -1) ;
				provider.Db.sqlTableSetField(3, "object_type", provider.ObjectType , -1) ;
				provider.Db.sqlTableSetField(3, "key", k , -1) ;
				provider.Db.sqlTableSetField(3, "val", v , -1) ;
				provider.Db.sqlTablePost(3) ;

				// Only a tag with key type inside a relation sets RelType.
				if (provider.ObjectType == 2 && k == "type" ) provider.RelType = v ;
			}
		}

		/// <inheritdoc/>
		public override void EndElement(
			String _uri,
			String _lname,
			String _qname
		)
		{
			base.EndElement( _uri, _lname, _qname ) ;
			if (_lname=="way") {
				// A way is closed when its first and last refs match. Refs 7, 8, 7 give closed 1,
				// and refs 7, 8, 9 give 0.
				if ( provider.FirstId == provider.LastId ) {
					provider.Db.sqlTableSetField( 1, "closed", 1 , -1) ;
				} else {
					provider.Db.sqlTableSetField( 1, "closed", 0 , -1) ;
				}
				provider.Db.sqlTablePost(1) ;
				provider.FirstId = -1 ;

				ways ++ ;
			} else if ( _lname == "relation" ) {
				provider.Db.sqlTableSetField(2, "type", provider.RelType , -1) ;
				provider.Db.sqlTablePost(2) ;
				relations ++ ;
			} else if ( _lname == "osm" ) {
				// The end of the osm root element closes the log for the relation section.
				provider.logEnd(relations);
				provider.lastPos ++;
				provider.busyShakeEx();
			}

			// Closing nd, member and tag elements count here too, so the thresholds below are
			// reached after fewer OSM objects.
			elementNo ++ ;
			// Every 10000 closed elements the viewer hourglass is shaken, but only if a viewer is
			// attached.
			if ( ( elementNo % 10000 ) == 0 ) {
				if ( provider.vwr != null) {
					provider.vwr.HourglassShake();
				}
			}
			// Every 1000000 closed elements the count for the current section is logged. doNodes
			// is tested first, then doWays, then doRels.
			if ( ( elementNo % 1000000 ) == 0 ) {
				if (doNodes) {
					provider.log(LorlaRel.RTL.__Global.Format(" processed %d", new object[] { nodes }));
				} else if (doWays) {
					provider.log(LorlaRel.RTL.__Global.Format(" processed %d", new object[] { ways }));
				} else if (doRels) {
					provider.log(LorlaRel.RTL.__Global.Format(" processed %d", new object[] { relations }));
				}
			}
		}

		/// <inheritdoc/>
		public override void Characters(
			String _chars
		)
		{
			base.Characters( _chars ) ;
		}

		/// <inheritdoc/>
		public override void FatalError(
			LorlaRel.XML.ISAXLocator_ _locator,
			String _message,
			int _code
		)
		{
			// An empty message returns without throwing. Otherwise the resource error text, the
			// message and the locator's line number go into the exception.
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( _message ) )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) + "; " + _message,
										  sPath,
										  _locator.LineNumber
										) ;
		}
		#endregion //override standard methods

		#region Constructor, Destructor,...

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="_provider">
		/// provider
		/// </param>
		public T_OsmSaxSqlHdl(
			T_OsmProvider _provider
		)
		{
			provider = _provider;

			// All counters and section flags start at zero or false, and nothing else in the
			// handler resets them.
			elementNo = 0;
			nodes = 0;
			ways = 0;
			relations = 0;

			doNodes = false;
			doWays = false;
			doRels = false;
		}
		#endregion //Constructor, Destructor,...
	}
}
