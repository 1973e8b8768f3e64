/*
 * Reads OpenStreetMap XML through SAX callbacks and turns nodes, ways and relations into point,
 * line and polygon shapes on a layer object. Start-element events copy ids, coordinates, node
 * references, tags and member references into fields on that shared layer, and end-element events
 * build shapes from that state and then clear it. Node coordinates go into nodeStream by id so
 * later nd references can resolve them, and each way writes its shape uid and part index to
 * wayStream so later relations can copy its geometry and fields. References resolve only to
 * elements already processed. A helper class holds the tag names that do not make a node worth its
 * own point shape.
 */
using System;
using System.Linq;
using System.Text;

using LorlaRel.RTL;
using LorlaRel.XML;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;


namespace LorlaRel.RENNORIX
{
	internal struct DRAROVEL_AttributeOSM {

		public string Name ;
		public string Value ;

	}

	internal class T_OsmAttributes : DRAROVEL_ObjectDisposable {
		/// <summary>
		/// Used only as a set of tag names; the stored values are all 0 and never read.
		/// </summary>
		internal TDictionary<string, int> dictIgnoredName;

		/// <summary>
		/// Frees the dictionary before the base class runs its own cleanup.
		/// </summary>
		protected internal override void doDestroy() {
			object o = dictIgnoredName;
			FreeObject(ref o);
			dictIgnoredName = (TDictionary<string, int>)o;

			base.doDestroy();
		}

		public T_OsmAttributes(
		) : base() {

			dictIgnoredName = new TDictionary<string, int>();
			dictIgnoredName.Add("created_by", 0);
			dictIgnoredName.Add("converted_by", 0);
			dictIgnoredName.Add("ele", 0);
			dictIgnoredName.Add("source", 0);
			dictIgnoredName.Add("time", 0);
			dictIgnoredName.Add("note", 0);
			dictIgnoredName.Add("fixme", 0);
			dictIgnoredName.Add("FIXME", 0);
			dictIgnoredName.Add("email", 0);
			dictIgnoredName.Add("source:addr", 0);
			dictIgnoredName.Add("wikipedia", 0);
			dictIgnoredName.Add("wikidata", 0);
			dictIgnoredName.Add("website", 0);
			dictIgnoredName.Add("TODO", 0);
			dictIgnoredName.Add("url", 0);

	  }

		/// <summary>
		/// True only when the name is one of the keys added in the constructor.
		/// </summary>
		public bool attrNameIgnored(
			string _name
		) {
			var f = dictIgnoredName.ContainsKey(_name);
			return f;
		}


		/// <summary>
		/// Builds a string of the same length in which every character above code 127, or not in
		/// the prepared set of letters, digits and underscore, becomes '_'; for example "café" ends
		/// in '_' because 'é' is above 127.
		/// </summary>
		public string attrNameNormalized(
			string _name
		) {
			int k;
			char c;
			string p;
			bool[] charSet;

			var strBld = new System.Text.StringBuilder();
			try {

				p = _name;
				charSet = __Global.PrepareCharSet( new string[]{"AZ", "az", "_", "09"} );
				k = 0;

				for ( int i=0; i<=StringLast( p ); i++ ) {
					c = p[i];
					if (c > 127) {
						strBld.Append('_');
						k++;
					}
					else if ( !__Global.InCharSet( c, charSet ) ) {
						strBld.Append('_');
						k++;
					}
					else {
						strBld.Append(c);
					}
				}

				return strBld.ToString();
			}
			finally {
				// Runs after ToString has produced the result, so releasing the builder cannot
				// affect the returned value.
				object o = strBld;
				FreeObject(ref o);
				strBld = (System.Text.StringBuilder)o;
			}
		}


	}

	/// <summary>
	/// Holds no parse state of its own; every value collected between start and end events lives on
	/// layerOSM.
	/// </summary>
	internal class T_OsmSaxMemHdl : DRAROVEL_SAXContentHandler {
		internal DRAROVEL_LayerOSM layerOSM;
		internal T_OsmAttributes attrHelper;

	  public T_OsmSaxMemHdl(
		  DRAROVEL_LayerOSM         _layer
	  ) : base() {
		layerOSM = _layer;
		attrHelper = new T_OsmAttributes();
	  }
		
		public override  void StartElement( 
			 string             _uri       ,
			 string             _lname     ,
			 string             _qname      ,
			 IVBSAXAttributes   _attribs
		) {  
			base.StartElement( _uri, _lname, _qname, _attribs );

			// Only node and way starts set addingObject, and only a node's end clears it, so the
			// branch below can still run for later elements while the flag remains set.
			if (( _lname == "node" ) || ( _lname == "way") ) {
				layerOSM.addingObject = true;
				layerOSM.tagList.Clear();
			}

			if ( layerOSM.addingObject ) {
				if ( _attribs.Length > 0 ) {

					if ( _lname == "node" ) {
						for ( int i=0; i<=_attribs.Length-1; i++ ) {
							if (_attribs.GetLocalName(i) == "lat")
								layerOSM.currentPoint.Y = DotStrToFloat(_attribs.GetValue(i)) ;
							else if (_attribs.GetLocalName(i) == "lon")
								layerOSM.currentPoint.X = DotStrToFloat(_attribs.GetValue(i)) ;
							else if (_attribs.GetLocalName(i) == "id")
								layerOSM.currentId = StrToInt64(_attribs.GetValue(i)) ;
						}

						// Uses currentId and currentPoint even if the element lacked one of those
						// attributes, in which case the previous node's value is stored.
						layerOSM.nodeStream.AddFeature( layerOSM.currentId , layerOSM.currentPoint );
					}
					else if ( _lname == "way") {
						for ( int i=0; i<=_attribs.Length-1; i++ ) {
							if (_attribs.GetLocalName(i) == "id") {
								layerOSM.currentId = StrToInt64(_attribs.GetValue(i)) ;
								break;
							}
						}

						// Part index 1 means line; wayId and lastId are reset so nd elements can
						// record the first and last node reference.
						layerOSM.partIndex = 1;
						layerOSM.wayId = -1;
						layerOSM.lastId = -1;
					}
					else if ( _lname == "nd" ) {
						layerOSM.relationId = -1;
						for ( int i=0; i<=_attribs.Length-1; i++ ) {
							if (_attribs.GetLocalName(i) == "ref") {
								layerOSM.relationId = StrToInt64(_attribs.GetValue(i));
								break;
							}
						}
						// The first nd fixes wayId and every nd overwrites lastId, so a way whose
						// first and last references match is closed.
						if ( layerOSM.wayId == -1 )
							layerOSM.wayId = layerOSM.relationId;

						layerOSM.lastId = layerOSM.relationId;

						// GetFeature2D fills currentPoint by reference; references not found in
						// nodeStream add no point.
						if (( layerOSM.relationId != -1 )  && ( layerOSM.nodeStream.GetFeature2D( layerOSM.relationId, ref layerOSM.currentPoint ) ))
							(layerOSM.pointList).Add( layerOSM.currentPoint );
					}
					else if ( _lname == "tag" ) {
						for ( int i=0; i<=_attribs.Length-1; i++ ) {
							if (_attribs.GetLocalName(i) == "k")
								layerOSM.currentKey = _attribs.GetValue(i);
							else if (_attribs.GetLocalName(i) == "v")
								layerOSM.currentValue = _attribs.GetValue(i) ;
						}

						// A tag missing k or v reuses the key or value from the previous tag.
						layerOSM.AddTag( layerOSM.currentKey, layerOSM.currentValue );
					}
					else if ( _lname == "relation" ) {
						for ( int i=0; i<= _attribs.Length-1; i++ ) {
							if (_attribs.GetLocalName(i) == "id") {
								layerOSM.currentId = StrToInt64(_attribs.GetValue(i));
								break ;
							}

						}
					}
					else if ( _lname == "member" ) {
						layerOSM.relationId = -1;
						for ( int i=0; i<=_attribs.Length-1; i++ ) {
							if (_attribs.GetLocalName(i) == "ref") {
								layerOSM.relationId = StrToInt64(_attribs.GetValue(i));
								break;
							}
						}

						// Member ids are kept as decimal strings and only positive ids are
						// recorded; member type is not checked.
						if (layerOSM.relationId > 0)
							(layerOSM.memberList).Add( IntToStr(layerOSM.relationId) );
					}
				}
			}
		}

		public override void EndElement(
		    string _uri,
			string _lname,
			string _qname
		) {
			long k;
			DRAROVEL_Shape shpLayer;
			DRAROVEL_FieldInfo fi;
			object o;
			byte[] data = null;

			base.EndElement( _uri, _lname, _qname );
			// Counts every closing element, not only nodes; every 200th one triggers
			// HourglassShake.
			layerOSM.nodeCount++;

			if ((layerOSM.nodeCount % 200) == 0)
			{
				layerOSM.HourglassShake();
			}

			if ( _lname == "node" ) {
				// A node with, for example, only created_by and source tags stays just in
				// nodeStream; one non-ignored tag makes it a point shape.
				if ( layerOSM.AdditionalNodes ) {
					bool nodeCandidate = false;
					for ( int i=0; i<= layerOSM.tagList.Count-1; i++ )
					{
						if(!attrHelper.attrNameIgnored(layerOSM.tagList[i].jVMx))
						{
							nodeCandidate = true;
							break;
						} 
					}
					if(nodeCandidate)
					{
						layerOSM.StartPoint(layerOSM.currentId);
						layerOSM.currentShape.AddPoint(layerOSM.currentPoint);
						for ( int i=0; i<= layerOSM.tagList.Count-1; i++ )
							layerOSM.AddShapeTag(layerOSM.tagList[i].jVMx,layerOSM.tagList[i].jVMl,layerOSM.currentShape
							);

						layerOSM.currentShape.Unlock();
					}
				}

				layerOSM.addingObject = false;
				layerOSM.tagList.Clear();

				return;
			}

			if ( _lname == "way") {

				// A closed way starts as a polygon candidate; area=no, junction=roundabout, any
				// barrier tag or highway=services turn it back into a line, while area=yes keeps
				// it a polygon.
				if ( layerOSM.wayId == layerOSM.lastId )
					layerOSM.partIndex = 0;

				if (layerOSM.partIndex == 0 ) {
					if ( layerOSM.FindTagValue( "area", "yes" ) > -1 )
						layerOSM.partIndex = 0;
					else if (layerOSM.FindTagValue( "area", "no") > -1 )
						layerOSM.partIndex = 1;
					else if (layerOSM.FindTagValue( "junction", "roundabout") > -1 )
						layerOSM.partIndex = 1;
					else if (layerOSM.FindTag("barrier") > -1 )
						layerOSM.partIndex = 1;
					else if (layerOSM.FindTagValue( "highway", "services") > -1 )
						layerOSM.partIndex = 1;
				}

				if ( layerOSM.partIndex > -1 ) {

					switch ( layerOSM.partIndex )
					{
						case 1:
							layerOSM.StartLine(layerOSM.currentId);
							break;
						case 0:
							layerOSM.StartPolygon(layerOSM.currentId);
							break;
					}

					// Nine-byte record: bytes 0 to 7 hold the shape uid and byte 8 the part index,
					// both read back when a relation lists this way.
					Array.Resize<byte>( ref data,  9 );
					Buffer.BlockCopy(BitConverter.GetBytes( layerOSM.currentShape.Uid ), 0, data, 0, 8 );
					data[8] = (byte)layerOSM.partIndex ;
					layerOSM.wayStream.AddFeature(layerOSM.currentId, data );


					for ( int i = 0; i<=layerOSM.pointList.Count-1; i++ )
						layerOSM.currentShape.AddPoint( layerOSM.pointList[ i ] );

					for (int i = 0; i<= layerOSM.tagList.Count-1; i++)
						layerOSM.AddShapeTag(layerOSM.tagList[ i ].jVMx, layerOSM.tagList[ i ].jVMl, layerOSM.currentShape );

					// Clears way state so the next way starts empty; partIndex -1 marks that no
					// shape is pending.
					layerOSM.tagList.Clear();
					layerOSM.partIndex = -1;
					layerOSM.pointList.Clear();
					layerOSM.currentShape.Unlock();

					return;
				}

				return;
			}

			if ( _lname == "relation" ) {
				// A relation tagged type=multipolygon becomes a polygon; every other relation
				// becomes a line.
				layerOSM.partIndex = 1;
				if (layerOSM.FindTagValue( "type", "multipolygon") >-1 )
					layerOSM.partIndex = 0;

				switch ( layerOSM.partIndex )
				{
					case 1:
						layerOSM.StartLine(layerOSM.currentId);
						break;
					case 0:
						layerOSM.StartPolygon(layerOSM.currentId);
						break;
				}

				if (layerOSM.partIndex >= 0)
				{
					layerOSM.currentShape.Reset();

					for ( int m = 0; m<=layerOSM.memberList.Count-1; m++ ) {
						shpLayer = null;
						// Only ids written to wayStream at a way's end are found, so members
						// without a stored way contribute nothing.
						if (layerOSM.wayStream.GetFeature( StrToInt64(layerOSM.memberList[m]), ref data )) {
							k = BitConverter.ToInt64(data, 0);
							// Byte 8 picks the sub-layer by index, 0 for polygons and 1 for lines,
							// and the uid locates the shape in it.
							shpLayer = ((layerOSM[data[8]]) as DRAROVEL_LayerVector).GetShape(k);
						}

						if (shpLayer != null)
						{
							shpLayer.Lock( DRAROVEL_Lock.Projection );
							// Each part of the member shape becomes a new part of the relation
							// shape, with its 3D points copied in order.
							for ( int i=0; i<= shpLayer.GetNumParts() -1; i++ ) {
								
								layerOSM.currentShape.AddPart();
								for ( int j=0; j<= shpLayer.GetPartSize( i ) -1; j++ )
									layerOSM.currentShape.AddPoint3D(shpLayer.GetPoint3D( i, j ));
	
							}
							  
							shpLayer.Unlock();
							// Hides the member shape so its geometry shows only through the
							// relation.
							shpLayer.IsHidden = true;

							// Copies every field except osm_id that the member also has and holds
							// a non-empty, non-null value; a later member overwrites an earlier
							// one, and the relation's own tags are applied afterwards.
							for (int i = 0; i<=layerOSM.currentShape.Layer.Fields.Count -1; i++) {
								fi = layerOSM.currentShape.Layer.Fields[ i ];
								if ( fi.Name == 
									"osm_id"
								)
									continue;

								if (shpLayer.Layer.FindField( fi.Name ) > -1 ) {
									o = shpLayer.GetFieldEx( fi.Name );
									if ( !VarIsEmpty(o) && !VarIsNull(o) )
										layerOSM.currentShape.SetField( fi.Name, o );
								}
							}
						}
					}

					for ( int i = 0; i<= layerOSM.tagList.Count-1; i++)
						layerOSM.AddShapeTag(layerOSM.tagList[ i ].jVMx, layerOSM.tagList[ i ].jVMl, layerOSM.currentShape );

					layerOSM.currentShape.Unlock();
				}

				// Clears relation state in every case so the next relation starts with no tags or
				// members.
				layerOSM.tagList.Clear();
				layerOSM.partIndex = -1;
				layerOSM.memberList.Clear();

				return;
			}
		}

		public override void Characters(
			string _chars
		) {
			base.Characters(_chars);
		}

		public override void FatalError(
			ISAXLocator_ _locator,
			string _message,
			int _code
		) {
			// Errors with an empty message are ignored; others throw with the file path and the
			// locator's line number.
			if ( !IsStringEmpty(_message) )
				throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) + "; " + _message , this.sPath, _locator.LineNumber);
		}


	}

}
