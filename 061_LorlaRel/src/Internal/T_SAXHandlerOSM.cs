/*
 * Streams an OpenStreetMap-style XML file into SQL insert rows. Each start tag fills one of six
 * numbered insert slots on the importer's async query object: 0 node, 1 way, 2 relation, 3 tag, 4
 * way member, 5 relation member. The importer's fields carry the current object id, its type code,
 * member position and way start/end nodes between callbacks. Way and relation rows are opened at
 * their start tag and posted at their end tag, after their child rows. When a way or relation
 * section begins, the rows of the previous section are flushed. The closing osm tag flushes the
 * rest.
 */
using System ;
using LorlaRel.XML ;
using LorlaRel.RENNORIX ;
using istr = LorlaRel.RTL.__Global ;

namespace Internal
{
    // SAX content handler
    internal class T_SAXHandlerOSM : DRAROVEL_SAXContentHandler
    {
        /// <summary>
        /// Importer whose query object, progress display and current-object fields are shared by
        /// every callback.
        /// </summary>
        private T_OSMImporter _r;
        /// <summary>
        /// Counts every end tag and drives the periodic progress updates.
        /// </summary>
        private long _xCntr = 0 ;
        private long _nodeCntr = 0 ;
        private long _wayCntr = 0 ;
        private long _relCntr = 0 ;
        /// <summary>
        /// Mark which section is active, so each flush and section label happens once per switch
        /// between sections.
        /// </summary>
        private bool _bNode = false ;
        private bool _bWay = false ;
        private bool _bRel = false ;

            // sax start callback
        public override void StartElement( String _ns, String _name, String _qName, IVBSAXAttributes _atts )
        {
            Int64  id     ;
            Int64  nodeId ;
            Double lat    ;
            Double lon    ;
            String k      ;
            String v      ;
            base.StartElement( _ns, _name, _qName, _atts );

            if      ( _name == "node" )
            {
                id  = istr.StrToInt64( _atts.GetValueFromQName("id") );
			    lat = istr.DotStrToFloat( _atts.GetValueFromQName("lat") );
			    lon = istr.DotStrToFloat( _atts.GetValueFromQName("lon") );
			    // Type code 0 is also written as object_type for the node's tag rows.
			    _r._objType = 0;
			    _r._dObjectId     = id;
			    _r._oAsyncQuery0.sqlTableAppend( 0, "INSERT INTO node(id, lat, lon) VALUES(:id, :lat, :lon)" );
			    _r._oAsyncQuery0.sqlTableSetField( 0, "id" , id,  -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 0, "lat", lat, -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 0, "lon", lon, -1 );
			    // A node row has no children, so it is posted at once.
			    _r._oAsyncQuery0.sqlTablePost( 0 );

			    _nodeCntr++;

			    if ( !_bNode )
			    {
			        _r.displayPath( " nodes" );
			    }

			    _bNode = true;
            }
            else if ( _name == "way" )
            {
                id = istr.StrToInt64( _atts.GetValueFromQName("id") );
			    _r._dObjectId     = id;
			    // Member positions start at 1 and rise by one per nd child.
			    _r._dMemberRelation = 1;
			    // -1 means no nd has been seen yet, so the first nd is kept as the start node.
			    _r._dStartNodeId = -1;
			    _r._objType = 1;
			    // The way row stays open here, and closed is filled in at the end tag.
			    _r._oAsyncQuery0.sqlTableAppend( 1, "INSERT INTO way (id, closed) VALUES (:id, :closed)" );
			    _r._oAsyncQuery0.sqlTableSetField( 1, "id", id, -1 );

			    // The first way after the node section flushes the node rows, with the node count,
			    // and moves to the next job.
			    if ( _bNode )
			    {
                    _r.sqlFlush( _nodeCntr );
			        _r._iJobNo++;
			        _r.displayProgress() ;
			    }

			    _bNode = false;
			    if ( !_bWay )
			    {
                    _r.displayPath( " ways" );
			    }
			    _bWay = true;
            }
            else if ( _name == "nd" )
            {
                nodeId = istr.StrToInt64( _atts.GetValueFromQName("ref") );
			    if ( _r._dStartNodeId == -1 )
			    {
				    _r._dStartNodeId = nodeId;
			    }
			    _r._dEndNodeId     = nodeId;
			    // Example: the third nd of way 42 is inserted as way_id 42, pos_id 3.
			    _r._oAsyncQuery0.sqlTableAppend( 4, "INSERT INTO way_member ( way_id, pos_id, node_id ) VALUES (:way_id, :pos_id, :node_id )" );
			    _r._oAsyncQuery0.sqlTableSetField( 4, "way_id"  , _r._dObjectId      , -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 4, "pos_id"  , _r._dMemberRelation, -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 4, "node_id" , nodeId             , -1 );
			    _r._oAsyncQuery0.sqlTablePost( 4 );
			    _r._dMemberRelation++;
            }
            else if ( _name == "relation")
            {
                id = istr.StrToInt64( _atts.GetValueFromQName("id") );
			    _r._dObjectId     = id;
			    _r._dMemberRelation = 1;
			    _r._objType = 2;
			    // Reset so that a relation with no type tag stores an empty type.
			    _r._sRelType = "";
			    _r._oAsyncQuery0.sqlTableAppend( 2, "INSERT INTO relation ( id, type ) VALUES (:id, :type)");
			    _r._oAsyncQuery0.sqlTableSetField( 2, "id", id , -1 );

			    // The first relation after the way section flushes the way rows.
			    if ( _bWay )
			    {
                    _r.sqlFlush( _wayCntr );
			        _r._iJobNo++;
			        _r.displayProgress() ;
			    }

			    _bWay = false;
			    if ( !_bRel )
			    {
                    _r.displayPath( " relations" );
			    }
			    _bRel = true;
            }
            else if (_name == "member")
            {
                nodeId = istr.StrToInt64( _atts.GetValueFromQName("ref") );
                String _sType = _atts.GetValueFromQName("type") ;
			    // The member type uses the same codes as _objType (node 0, way 1, relation 2). Any
			    // other type value is stored as -1.
			    var iType = 0 ;
			    if      ( _sType == "way" ) iType = 1 ;
			    else if ( _sType == "node") iType = 0 ;
			    else if ( _sType == "relation") iType = 2 ;
			    else iType = -1 ;

                var sRole = _atts.GetValueFromQName("role");
			    _r._oAsyncQuery0.sqlTableAppend( 5, "INSERT INTO relation_member ( relation_id, pos_id, member_id, member_type, role ) VALUES (:relation_id, :pos_id, :member_id, :member_type, :role )" );
			    _r._oAsyncQuery0.sqlTableSetField( 5, "relation_id" , _r._dObjectId      , -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 5, "pos_id"      , _r._dMemberRelation, -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 5, "member_id"   , nodeId             , -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 5, "member_type" , iType              , -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 5, "role"        , sRole              , -1 );
			    _r._oAsyncQuery0.sqlTablePost( 5 );
			    _r._dMemberRelation++;
            }
            else if ( _name == "tag")
            {
                // The attribute names are the one-letter strings "k" and "v".
                k = _atts.GetValueFromQName(new String('k', 1)) ;
                v = _atts.GetValueFromQName(new String('v', 1)) ;

			    _r._oAsyncQuery0.sqlTableAppend( 3, "INSERT INTO tag ( object_id, object_type, key, val ) VALUES (:object_id, :object_type, :key, :val)" );
			    _r._oAsyncQuery0.sqlTableSetField( 3, "object_id"   , _r._dObjectId , -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 3, "object_type" , _r._objType   , -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 3, "key"         , k             , -1 );
			    _r._oAsyncQuery0.sqlTableSetField( 3, "val"         , v             , -1 );
			    _r._oAsyncQuery0.sqlTablePost( 3 );

			    // A "type" tag on a relation becomes the relation row's type column when the
			    // relation ends.
			    if ( _r._objType == 2  && k == "type")
			    {
                    _r._sRelType = v;
			    }
            }
        }

        // sax end callback
        public override void EndElement(String _ns, String _name, String _qName)
        {
            base.EndElement( _ns, _name, _qName );

            if ( _name == "way" )
            {
			    // A way is stored as closed when its first and last node refs are equal, e.g. refs
			    // 5, 9, 5 give closed 1.
			    if ( _r._dStartNodeId == _r._dEndNodeId )
			    {
			        _r._oAsyncQuery0.sqlTableSetField( 1, "closed", 1,  -1 );
			    }
			    else
			    {
				    _r._oAsyncQuery0.sqlTableSetField( 1, "closed", 0,  -1 );
			    }
			    _r._oAsyncQuery0.sqlTablePost( 1 );
			    // Reset so that the next way's first nd becomes its start node.
			    _r._dStartNodeId = -1;
			    _wayCntr++;
            }
            else if (_name =="relation")
            {
			    // _sRelType is reset when each relation starts, so a relation without a type tag
			    // gets an empty type.
			    _r._oAsyncQuery0.sqlTableSetField( 2, "type", _r._sRelType , -1 );
			    _r._oAsyncQuery0.sqlTablePost( 2 );
			    _relCntr++;
            }
            else if (_name =="osm")
            {
                // The end of the document flushes whatever rows remain, passing the relation
                // count.
                _r.sqlFlush( _relCntr );
			    _r._iJobNo++;
			    _r.displayProgress() ;
            }

			_xCntr++ ;
			// The viewer's hourglass moves every 10,000 end tags. At 1,000,000, both this check
			// and the message below fire.
			if ( _xCntr % 10000 == 0 )
			{
				if (_r._oViewer != null)
				_r._oViewer.HourglassShake( ) ;
            }
			if (_xCntr % 1000000 == 0)
			{
				// Reports the count for whichever section is active, checked in node, way,
				// relation order.
				if (_bNode)
			        _r.displayMsg( istr.Format(" processed %d", new object[]{ _nodeCntr } ) ) ;
			    else if (_bWay)
			        _r.displayMsg( istr.Format(" processed %d", new object[]{ _wayCntr } ) ) ;
			    else if (_bRel)
			        _r.displayMsg( istr.Format(" processed %d", new object[]{ _relCntr } ) ) ;
			}
        }

            // sax characters callback
        public override void Characters( String _ch )
        {
            base.Characters( _ch );
        }

            // sax fatal erro callback
        public override void FatalError( ISAXLocator_ _locator, String _msg, int _col )
        {
            // Only throws when there is a message. The text is prefixed with the resource error
            // text, and the locator's line number is passed with it.
            if ( !istr.IsStringEmpty( _msg ) )
                throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_TXTFILESTRUCT ) +"; " + _msg, sPath, _locator.LineNumber ) ;
        }

        public T_SAXHandlerOSM( T_OSMImporter _a )
        {
            // Binds the importer and starts all counters and section flags at zero or false.
            _r = _a;
            _xCntr = 0;
            _nodeCntr = 0;
            _wayCntr = 0;
            _relCntr = 0;
            _bNode = false;
            _bWay = false;
            _bRel = false;
        }
    }
}
