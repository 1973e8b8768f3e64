/*
 * Reads a WMS capabilities document into a tree of T_wmsLayer objects and flat lists of layer
 * names, SRS codes and formats, and builds and fetches GetCapabilities, GetMap and GetFeatureInfo
 * requests over HTTP. GetCapabilities splits the caller's URL into a base path, remembered WMS
 * parameters and leftover query text, then loads the answer into xDoc. Parse, or ParsePredefined
 * when the URL parameters alone describe the layers, then fills the fields that GetMap and
 * GetFeatureInfo read, such as sSRSName and the advertised Get endpoints. Every request goes
 * through formUrl, which merges query parameters, and fetchHttp, which adds the proxy prefix and
 * counts received bytes. The query helpers at the end walk the layer tree recursively from
 * whatever node they are given.
 */
using System;
using System.IO;
using LorlaRel.XML;
using LorlaRel.RTL;

using LorlaRel.RENNORIX; 

namespace LorlaRel.RENNORIX
{
	internal partial class T_wmsCapabilities :
		DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Holds the parsed capabilities; GetCapabilities loads it, and Parse reads it again when
		/// called with a null stream.
		/// </summary>
		internal IXMLDocument xDoc;

		internal String sProxyUrl;
		/// <summary>
		/// URL of the previous GetMap request; a repeated identical URL is not fetched again.
		/// </summary>
		internal String oldGet;
		internal String sTitle;
		internal String sAbstract;
		internal String sFees;
		internal String sAccess;
		/// <summary>
		/// Both limits default to 1999 when the service gives none, and are capped at 4096.
		/// </summary>
		internal int iMaxWidth;
		internal int iMaxHeight;
		internal TStringList oImageFormats;
		internal TStringList oFeaFormat;
		internal String sVersion;
		internal String sPath;
		internal String sError;
		internal IGIS_Viewer oViewer;
		internal Object oLayer;
		/// <summary>
		/// The sPredefined* fields are filled by GetCapabilities from parameters it strips off the
		/// caller's URL, and are read by ParsePredefined, GetMap and GetFeatureInfo.
		/// </summary>
		internal String sPredefinedVersion;
		internal String sPredefinedFormat;
		/// <summary>
		/// Leftover query text of the caller's URL, kept with a trailing '&amp;' so it can be put
		/// directly before further parameters.
		/// </summary>
		internal String sPredefinedParams;
		internal String sPredefinedBBox;
		internal DRAROVEL_Extent ePredefinedBBox;
		internal String sPredefinedStyles;
		internal TStringList oPredefinedLayers;
		internal String sPredefinedSRS;

		internal String sLastUrl;    // last url used, for debugging purposes only !
		/// <summary>
		/// Name of the coordinate system parameter in map requests: "SRS" by default, "CRS" once
		/// the version is 1.3.0 or higher.
		/// </summary>
		internal String sSRSName;

		internal String sUserName;
		internal String sUserPass ;
		internal String sUserAgent;
		internal int iTimeOut;
		/// <summary>
		/// Running total of response stream sizes added by fetchHttp, exposed as TransmittedBytes.
		/// </summary>
		internal Int64 iBytes;
		internal bool bInverseXY1;

		/// <summary>
		/// Synthetic root of the layer tree; it is never a real service layer and holds level -1.
		/// </summary>
		internal T_wmsLayer oLayersHierarchy;
		internal TStringList oQueryableLayers;
		internal TStringList oAllLayers;
		/// <summary>
		/// Sorted with duplicates ignored, so each SRS code seen in any layer appears once.
		/// </summary>
		internal TStringList oAllSRS;
		internal TStringList oAllLayersCaptions;
		/// <summary>
		/// Name-value lists with "Get" and "Post" entries filled by loadOnlineResource.
		/// </summary>
		internal TStringList oGetMapMethods;
		internal TStringList oGetFeatureMethods;

		 /// <summary>
		 /// Called by passwordCallBack to resolve template tokens in the user name and password.
		 /// </summary>
		 internal DRAROVEL_TemplateProducerEvent FOnPassword;

		/// <summary>
		/// A null node gives null, while a node without the child gives an empty string, so callers
		/// can tell the two cases apart.
		/// </summary>
		internal String getElementValue(IXMLNode _node, String _key)
		{
			IXMLNode tmp_node;
			String res = default( String );
			if ( _node == null )
				return res;

			tmp_node = _node.ChildNodes.FindNode(_key) ;
			if ( tmp_node != null )
				res = tmp_node.Text;
			else
				res = "" ;
			return res;
		}

		/// <summary>
		/// Returns an Unassigned variant, not null, when the node or attribute is missing; callers
		/// convert it with VarToString or VarToBoolean.
		/// </summary>
		internal Object getAttributeValue(IXMLNode _node, String _key)
		{
			IXMLNode tmp_node;
			Object res = LorlaRel.RTL.__Global.Unassigned();
			if ( _node == null )
				return res;

			tmp_node = _node.AttributeNodes.FindNode(_key);
			if ( tmp_node != null )
				res = tmp_node.Text ;
			return res;
		}

		internal String formUrl(String _query, String _path)
		{
			WmsUrlParts prm = new WmsUrlParts();
			int pos  ;

			String res = default( String );
			if ( LorlaRel.RTL.__Global.IsStringEmpty( _path ) )
				return res ;

			prm.strpath = _path;
			prm.query = _query;
			csw( ref prm ) ;

			// Removes every trailing '?' and then every trailing '&', so the join below never
			// produces "??" or "&&".
			pos = ( prm.strpath != null ) ? prm.strpath.Length : 0 ;
			while ( prm.strpath[ pos + 0 - 1] == '?' )
			{
				--pos;
				LorlaRel.RTL.__Global.SetLengthStr(ref prm.strpath, pos) ;
			}
			pos = ( prm.strpath != null ) ? prm.strpath.Length : 0 ;
			while ( prm.strpath[ pos + 0 - 1] == '&' )
			{
				--pos;
				LorlaRel.RTL.__Global.SetLengthStr(ref prm.strpath, pos) ;
			}

			// A '?' still present means the path already carries a query, so the new parameters
			// are appended with '&'.
			if ( LorlaRel.RTL.__Global.Pos( "?", prm.strpath) > 0 )
				res = prm.strpath + "&" + prm.query ;
			else
				res = prm.strpath + "?" + prm.query ;

			return res;
		}

		/// <summary>
		/// Joins the list items with commas, percent-encoding each item byte by byte as UTF-8.
		/// Digits, ASCII letters, '_', '~', '-' and '.' are copied; every other byte, including
		/// non-ASCII ones, becomes '%' plus two hex digits. Example: items "a b" and "c" give
		/// "a%20b,c". The separating commas themselves are not encoded.
		/// </summary>
		internal String canonicalNames(TStrings _lst)
		{
			String res = default( String );
			int i, j;
			String s;
			byte c;
			byte[] bytes;
			int hi_i = _lst.Count - 1;
			for ( i = 0 ; i <= hi_i ; ++i ) {
				s = _lst[i];
				if ( !LorlaRel.RTL.__Global.IsStringEmpty( res ) )
					res += "," ;

				// Working on UTF-8 bytes means a character outside ASCII becomes several %xx
				// groups, one per byte.
				bytes = System.Text.Encoding.UTF8.GetBytes( s) ;
				if ( bytes != null ) {
					for ( j = 0; j < bytes.Length; ++j ) {
						c = bytes[ j ] ;
						switch ( (char)c )
						{
							case '0': case'1': case'2': case'3': case'4': case'5': case'6': case'7': case'8': case'9':
							case 'A': case 'B': case 'C': case 'D': case 'E': case 'F': case 'G': case 'H': case 'I': case 'J': case 'K': case 'L': case 'M': case 'N': case 'O': case 'P':
							case 'Q': case 'R': case 'S': case 'T': case 'U': case 'V': case 'W': case 'X': case 'Y': case 'Z':
							case '_':
							case 'a': case 'b': case 'c': case 'd': case 'e': case 'f': case 'g': case 'h': case 'i': case 'j': case 'k': case 'l': case 'm': case 'n': case 'o': case 'p':
							case 'q': case 'r': case 's': case 't': case 'u': case 'v': case 'w': case 'x': case 'y': case 'z':
							case '~':
							case '-' : case '.' :

								res += new System.String( (char)c, 1 );
								break;
							default:
								res += LorlaRel.RTL.__Global.Format( @"%%%.2x", c );
								break;
						}
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Records the URL in sLastUrl, prefixes ProxyUrl, and passes doBusy so the viewer can
		/// cancel the transfer. The size of any returned stream is added to iBytes.
		/// </summary>
		internal DRAROVEL_HttpResponse fetchHttp(String _url, String _user, String _pass)
		{
			DRAROVEL_HttpResponse res;

			sLastUrl = _url;
			res = DRAROVEL_WebUtils.HttpFetch(
				ProxyUrl + _url, null,
				new DRAROVEL_BusyEvent( doBusy ), true, TimeOut, UserAgent, "",
				_user, _pass
			) ;

			if ( res.Stream != null )
				iBytes = iBytes + res.Stream.Size() ;
			return res;
		}

		/// <summary>
		/// Lets the viewer's HourglassShake result set Abort, so a user action in the viewer can
		/// stop a running download; without a viewer the transfer is never aborted here.
		/// </summary>
		internal void doBusy(Object _sender, DRAROVEL_BusyEventArgs _e)
		{
			if ( oViewer != null )
			  _e.Abort = oViewer.HourglassShake() ;
		}

		/// <summary>
		/// Builds one T_wmsLayer from a Layer element, attaches it to _parent or, when _parent is
		/// null, to the root, and then recurses into its child Layer elements. Because the layer's
		/// own names are recorded before recursing, oAllLayers and oAllLayersCaptions come out in
		/// depth-first, parent-before-child order with matching indexes.
		/// </summary>
		protected internal void loadLayers(IXMLNode _xml_layer, T_wmsLayer _parent )
		{
			T_wmsLayer newLayer = new T_wmsLayer();

			if ( _parent == null )
				oLayersHierarchy.subLayers.Add( newLayer );
			else
				_parent.subLayers.Add( newLayer );

			newLayer.parent =  _parent;
			if ( _parent == null ) {
				newLayer.level = 0;
			}
			else {
				newLayer.level = _parent.level + 1 ;
			}
			// If converting the queryable attribute throws, the layer is treated as not queryable.
			try {
				newLayer.isqueryable = LorlaRel.RTL.__Global.VarToBoolean( getAttributeValue(_xml_layer, "queryable") ) ;
			}
			catch ( Exception ) {
				newLayer.isqueryable = false ;
			}
			newLayer.title = getElementValue( _xml_layer, "Title" );
			newLayer.name = getElementValue( _xml_layer, "Name" );
			newLayer.info = getElementValue( _xml_layer, "Abstract" );

			// The geographic box is read from LatLonBoundingBox attributes when present, otherwise
			// from the four EX_GeographicBoundingBox child elements, and otherwise left as
			// GisNoWorld.
			var xNode = _xml_layer.ChildNodes.FindNode("LatLonBoundingBox") ;
			if ( xNode != null ) {
				newLayer.latLonBndBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(getAttributeValue( xNode, "minx" )) ) ;
				newLayer.latLonBndBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(getAttributeValue( xNode, "maxx" )) ) ;
				newLayer.latLonBndBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(getAttributeValue( xNode, "miny" )) ) ;
				newLayer.latLonBndBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(getAttributeValue( xNode, "maxy" )) ) ;
			}
			else {
				newLayer.latLonBndBox = __Global.GisNoWorld() ;
				xNode = _xml_layer.ChildNodes.FindNode("EX_GeographicBoundingBox") ;
				if ( xNode != null ) {
					newLayer.latLonBndBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( getElementValue( xNode, "westBoundLongitude" ) ) ;
					newLayer.latLonBndBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( getElementValue( xNode, "eastBoundLongitude" ) ) ;
					newLayer.latLonBndBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( getElementValue( xNode, "southBoundLatitude" ) ) ;
					newLayer.latLonBndBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( getElementValue( xNode, "northBoundLatitude" ) ) ;
				}
				else
				  newLayer.latLonBndBox = __Global.GisNoWorld() ;
			}


			IXMLNodeList xmlChild;
			int i, j ;
			T_wmsBoundingBox newBoundingBox;
			DRAROVEL_Tokenizer stk ;
			String s ;
			String minAc = "";
			String maxAc = "";
			xmlChild = _xml_layer.ChildNodes ;
			if ( xmlChild != null ) {
				int hi_i= xmlChild.Count - 1;
				for ( i = 0 ; i <= hi_i ; ++i ) {

					// Each BoundingBox child becomes one entry; its code comes from the SRS
					// attribute, or from CRS when SRS is empty.
					if ( xmlChild[i].NodeName == "BoundingBox" ) {
						newBoundingBox = new T_wmsBoundingBox()  ;
						newBoundingBox.boundingBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(getAttributeValue( xmlChild[i], "minx" )) );
						newBoundingBox.boundingBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(getAttributeValue( xmlChild[i], "maxx" )) );
						newBoundingBox.boundingBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(getAttributeValue( xmlChild[i], "miny" )) );
						newBoundingBox.boundingBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(getAttributeValue( xmlChild[i], "maxy" )) );
						newBoundingBox.srs = LorlaRel.RTL.__Global.VarToString(getAttributeValue( xmlChild[i], "SRS" ));
						if ( LorlaRel.RTL.__Global.IsStringEmpty( newBoundingBox.srs ) )
							newBoundingBox.srs = LorlaRel.RTL.__Global.VarToString(getAttributeValue( xmlChild[i], "CRS" ));
						// "EPSG:WGS84(DD)" is compared ignoring case and stored as "EPSG:4326", so
						// later SRS lookups match one spelling.
						if ( LorlaRel.RTL.__Global.CompareText( newBoundingBox.srs, "EPSG:WGS84(DD)" ) == 0 )
							newBoundingBox.srs = "EPSG:4326" ;

						// A box that still equals GisNoWorld after parsing is freed and not added
						// to the layer.
						if ( __Global.GisIsNoWorld( newBoundingBox.boundingBox ) ) {
							Object tmp_o2 = newBoundingBox;
							LorlaRel.RTL.__Global.FreeObject( ref tmp_o2 );
							newBoundingBox = (T_wmsBoundingBox) tmp_o2;
						}
						else
							newLayer.boundingBox.Add( newBoundingBox ) ;
					}
					else if ( ( xmlChild[i].NodeName == "SRS" ) || ( xmlChild[i].NodeName == "CRS" ) ) {
						// The element text may list several codes separated by commas, spaces or
						// semicolons; each one is added to the layer and to the shared oAllSRS
						// list.
						stk = new DRAROVEL_Tokenizer() ;
						try {
							stk.Execute( xmlChild[i].Text, new char[]{',' , ' ', ';'});
							int hi_j = stk.Result.Count - 1;
							for ( j = 0 ; j <= hi_j ; ++j ) {
								s = stk.Result[ j ] ;
								if ( LorlaRel.RTL.__Global.CompareText( s, "EPSG:WGS84(DD)" ) == 0 )
									s = "EPSG:4326" ;
								newLayer.srs.Add( s ) ;
								oAllSRS.Add( s ) ;
							}
						}
						finally {
							Object tmp_o3 = stk;
							LorlaRel.RTL.__Global.FreeObject( ref tmp_o3 );
							stk = (DRAROVEL_Tokenizer) tmp_o3;
						}
					}
					else if ( xmlChild[i].NodeName == "Style" )
					  newLayer.styles.Add( getElementValue( xmlChild[i], "Name" ) ) ;
					else if ( xmlChild[i].NodeName == "MaxScaleDenominator" )
					  maxAc = xmlChild[i].Text ;
					else if ( xmlChild[i].NodeName == "MinScaleDenominator" )
					  minAc = xmlChild[i].Text ;
					else if ( xmlChild[i].NodeName == "ScaleHint" ) {
						minAc = LorlaRel.RTL.__Global.VarToString( getAttributeValue( xmlChild[i], "min" ) ) ;
						maxAc = LorlaRel.RTL.__Global.VarToString( getAttributeValue( xmlChild[i], "max" ) ) ;
					}
				}
			}

			// The legend comes from the LegendURL of the first Style child found by the indexer.
			newLayer.legend.format = getElementValue( _xml_layer.ChildNodes["Style"].ChildNodes["LegendURL"], "Format" );
			xNode = _xml_layer.ChildNodes["Style"].ChildNodes["LegendURL"].ChildNodes["OnlineResource"] ;
			if ( xNode != null )
				newLayer.legend.url = LorlaRel.RTL.__Global.VarToString( getAttributeValue( xNode, "xlink:href" ) );

			if ( newLayer.styles.Count == 0 ) // for 1.1
			  newLayer.styles.Add( "" ) ;

			// An empty or unparsable scale text gives 0 for that limit.
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( minAc ) ) {
				try {
					newLayer.minScale = LorlaRel.RTL.__Global.DotStrToFloat( minAc ) ;
				}
				catch ( Exception )  {
				  newLayer.minScale = 0 ;
				}
			}
			else
			  newLayer.minScale = 0 ;

			if ( !LorlaRel.RTL.__Global.IsStringEmpty( maxAc ) ) {
				try {
					newLayer.maxScale = LorlaRel.RTL.__Global.DotStrToFloat( maxAc );
				}
				catch ( Exception ) {
					newLayer.maxScale = 0 ;
				}
			}
			else
			  newLayer.maxScale = 0 ;

			// Only layers with a Name are requestable, so unnamed grouping layers stay in the tree
			// but are left out of the flat lists; the caption falls back to the name when Title is
			// empty.
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( newLayer.name ) ) {
				oAllLayers.Add( newLayer.name ) ;
				if ( !LorlaRel.RTL.__Global.IsStringEmpty( newLayer.title ) )
				  oAllLayersCaptions.Add( newLayer.title ) ;
				else
				  oAllLayersCaptions.Add( newLayer.name ) ;
			}

			xmlChild = _xml_layer.ChildNodes ;
			int hi_k = xmlChild.Count - 1;
			for ( i = 0 ; i <= hi_k ; ++i ) {
				if ( xmlChild[i].NodeName == "Layer" )
					loadLayers( xmlChild[i], newLayer );
			}
		}

		/// <summary>
		/// Stores the Get and Post OnlineResource links of one request element as "Get" and "Post"
		/// name-value entries in _list; a missing link leaves its entry unset. GetMap and
		/// GetFeatureInfo read the "Get" entry.
		/// </summary>
		protected internal void loadOnlineResource(IXMLNode _xmlList, TStrings _list)
		{
			IXMLNode xNode ;
			String s;
			if ( _xmlList == null )
				return;

			xNode = _xmlList.ChildNodes["DCPType"].ChildNodes["HTTP"].ChildNodes["Get"].ChildNodes["OnlineResource"] ;
			if ( xNode != null ) {
				s = LorlaRel.RTL.__Global.VarToString( getAttributeValue( xNode, "xlink:href" ) );
				_list.set_Values( "Get", s );
			}

			xNode = _xmlList.ChildNodes["DCPType"].ChildNodes["HTTP"].ChildNodes["Post"].ChildNodes["OnlineResource"] ;
			if ( xNode != null ) {
				s = LorlaRel.RTL.__Global.VarToString( getAttributeValue( xNode, "xlink:href" ) );
				_list.set_Values( "Post", s );
			}
		}

		/// <summary>
		/// Used by TemplateProducer in GetCapabilities: each token is handed to FOnPassword with
		/// oLayer as sender; without a handler the token is returned unchanged.
		/// </summary>
		protected internal String passwordCallBack(String _token)
		{
			String res ;
			if ( FOnPassword != null )
				res = this.FOnPassword( oLayer, new DRAROVEL_TemplateProducerEventArgs( _token ) );
			else
				res = _token;
			return res;
		}

		/// <summary>
		/// Frees every list, the layer tree and the XML document this object created. oViewer and
		/// oLayer are not freed here. Each field goes through an Object temporary because
		/// FreeObject takes a ref Object argument, and the result is written back to the field.
		/// </summary>
		protected internal override void  doDestroy()
		{
			Object tmp_o = oImageFormats;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oImageFormats = (TStringList) tmp_o;
			tmp_o = oFeaFormat;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oFeaFormat = (TStringList) tmp_o;
			tmp_o = oLayersHierarchy;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oLayersHierarchy = (T_wmsLayer) tmp_o;
			tmp_o = oQueryableLayers;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oQueryableLayers = (TStringList) tmp_o;
			tmp_o = oAllLayers;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oAllLayers = (TStringList) tmp_o;
			tmp_o = oAllLayersCaptions;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oAllLayersCaptions = (TStringList) tmp_o;
			tmp_o = oGetMapMethods;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oGetMapMethods = (TStringList) tmp_o;
			tmp_o = oGetFeatureMethods;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oGetFeatureMethods = (TStringList) tmp_o;
			tmp_o = oPredefinedLayers;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oPredefinedLayers = (TStringList) tmp_o;
			tmp_o = oAllSRS;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			oAllSRS = (TStringList) tmp_o;
			tmp_o = xDoc;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_o );
			xDoc = (IXMLDocument) tmp_o;

			base.doDestroy();
		}

		/// <summary>
		/// Creates the lists that loadLayers and GetCapabilities add to, so they exist before
		/// either runs.
		/// </summary>
		public T_wmsCapabilities(IGIS_Viewer _vwr, Object _layer)
			: base()
		{
			oViewer = _vwr;
			oLayer = _layer;

			xDoc = new DRAROVEL_XMLDocument() ;
			xDoc.ParseOptions = 4;
			oAllLayers = new TStringList() ;
			oAllLayersCaptions = new TStringList() ;
			oQueryableLayers = new TStringList() ;
			oPredefinedLayers = new TStringList() ;
			oAllSRS = new TStringList() ;
			oAllSRS.Duplicates = TDuplicates.dupIgnore ;
			oAllSRS.Sorted = true ;
			oImageFormats = new TStringList() ;
			sSRSName = "SRS" ;
			iBytes = 0 ;
			bInverseXY1 = false;

			oLayersHierarchy = new T_wmsLayer( ) ;
			oLayersHierarchy.level = -1;
			oLayersHierarchy.parent = null;
			// Placeholder name; Parse replaces it with the service Name.
			oLayersHierarchy.name = "WMS Layers";
		}

		/// <summary>
		/// With a non-null stream the document is loaded from it; with null the document already in
		/// xDoc, usually from GetCapabilities, is parsed. On a missing Service element, sError is
		/// set and the method returns before any layer, format or endpoint is read. On success
		/// sError is "".
		/// </summary>
		public void Parse( Stream _xml )
		{
			if ( _xml != null )
				xDoc.LoadFromStream( _xml, TXMLEncodingType.xetUnknown );
			IXMLNode xmlCapabilities = xDoc.DocumentElement;
			if ( xmlCapabilities == null )
				return ;
			IXMLNodeList xmlOperationsList;
			IXMLNode xmlServNode;

			xmlServNode = xmlCapabilities.ChildNodes.FindNode("Service");
			String s ;
			if ( xmlServNode != null ) {
				sTitle = getElementValue( xmlServNode, "Title");
				sAbstract = getElementValue( xmlServNode, "Abstract");
				sFees = getElementValue( xmlServNode, "Fees");
				sAccess = getElementValue( xmlServNode, "AccessConstraints");
				s = getElementValue( xmlServNode, "MaxWidth" );
				// Example: MaxWidth "8000" gives 4096, "1024" gives 1024, and an absent value
				// gives 1999.
				if ( LorlaRel.RTL.__Global.IsStringEmpty( s ) )
					iMaxWidth = 1999 ;
				else
					iMaxWidth = LorlaRel.RTL.__Global.Min( LorlaRel.RTL.__Global.StrToInt( s ), 4096 );
				s = getElementValue( xmlServNode, "MaxHeight" );
				if ( LorlaRel.RTL.__Global.IsStringEmpty( s ) )
					iMaxHeight = 1999;
				else
					iMaxHeight = LorlaRel.RTL.__Global.Min( LorlaRel.RTL.__Global.StrToInt( s ), 4096 );
				oLayersHierarchy.name = getElementValue( xmlServNode, "Name" );
				oLayersHierarchy.title = this.sTitle ;
				oLayersHierarchy.info = this.sAbstract ;
				sError = "";
			}
			else {
				sError = getElementValue( xmlCapabilities, "ServiceException" );
				if ( LorlaRel.RTL.__Global.IsStringEmpty( sError  ) )
					sError = "Unrecognized service type";
				return ;
			}

			sVersion = LorlaRel.RTL.__Global.VarToString( getAttributeValue(xmlCapabilities, "version") );
			// Ordinal string comparison: "1.3.0" and higher switch the parameter name to CRS,
			// while "1.1.1" stays SRS because '1' sorts before '3' at the third character.
			if ( String.CompareOrdinal( sVersion, "1.3.0" ) >= 0  )
				sSRSName = "CRS";

			xmlOperationsList = null ;

			xmlServNode = xmlCapabilities.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetMap"];
			if ( xmlServNode != null )
			  xmlOperationsList = xmlServNode.ChildNodes;

			if ( oImageFormats == null )
				oImageFormats = new TStringList() ;

			int i;
			int hi_i;
			if ( xmlOperationsList != null ) {
				hi_i = xmlOperationsList.Count - 1;
				for ( i = 0 ; i <= hi_i ; ++i ) {
					if ( xmlOperationsList[i].NodeName ==  "Format" )
						oImageFormats.Add( xmlOperationsList[i].Text ) ;
				}
			}

			xmlOperationsList = null ;
			xmlServNode = xmlCapabilities.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetFeatureInfo"];
			if ( xmlServNode != null )
			  xmlOperationsList = xmlServNode.ChildNodes;

			// oFeaFormat is created anew on each Parse, unlike oImageFormats, which is only
			// created when null.
			oFeaFormat = new TStringList() ;
			if ( xmlOperationsList != null ) {
				hi_i = xmlOperationsList.Count - 1;
				for ( i = 0 ; i <= hi_i ; ++i ) {
					if ( xmlOperationsList[i].NodeName ==  "Format" )
						oFeaFormat.Add( xmlOperationsList[i].Text ) ;
				}
			}

			// Each top-level Layer element under Capability starts its own subtree below the root.
			xmlOperationsList = xmlCapabilities.ChildNodes["Capability"].ChildNodes ;
			hi_i = xmlOperationsList.Count - 1;
			for ( i = 0 ; i <= hi_i ; ++i ) {
				if ( xmlOperationsList[i].NodeName == "Layer" )
					loadLayers( xmlOperationsList[i], null );
			}

			oGetMapMethods = new TStringList() ;
			loadOnlineResource( xmlCapabilities.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetMap"],
				oGetMapMethods ) ;
			oGetFeatureMethods = new TStringList() ;
			loadOnlineResource( xmlCapabilities.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetFeatureInfo"],
				oGetFeatureMethods ) ;
		}

		/// <summary>
		/// Builds the layer list from the parameters GetCapabilities stripped off the URL instead
		/// of from a document, so GetCapabilities must run first. Each name in LAYERS becomes a
		/// queryable, level-0 child of the root, titled with its own name and given ePredefinedBBox
		/// in sPredefinedSRS. The format defaults to "image/png" and size limits to 1999.
		/// </summary>
		public void ParsePredefined()
		{
			sVersion = sPredefinedVersion;
			if ( String.CompareOrdinal( sVersion, "1.3.0" ) >= 0 )
				sSRSName = "CRS";

			if ( oImageFormats == null )
				oImageFormats = new TStringList() ;
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( sPredefinedFormat ) )
				oImageFormats.Add( sPredefinedFormat );
			else
			  oImageFormats.Add( "image/png" ) ;

			// Names double as captions because no titles are known without a capabilities
			// document.
			oAllLayers.Assign( oPredefinedLayers ) ;
			oAllLayersCaptions.Assign( oPredefinedLayers ) ;

			if ( oGetMapMethods == null )
				oGetMapMethods = new TStringList() ;
			if ( oGetFeatureMethods == null )
				oGetFeatureMethods = new TStringList() ;

			iMaxWidth = 1999;
			iMaxHeight = 1999;

			int i ;
			T_wmsLayer layer ;
			T_wmsBoundingBox layerBndBox ;
			int hi_i = oAllLayers.Count - 1;
			for ( i = 0 ; i <= hi_i ; ++i ) {
				layer = new T_wmsLayer() ;
				layer.level = 0 ;
				layer.isqueryable = true ;
				layer.title = oAllLayers[ i ] ;
				layer.name = oAllLayers[ i ] ;
				layer.latLonBndBox = ePredefinedBBox ;

				layerBndBox = new T_wmsBoundingBox() ;
				layerBndBox.boundingBox = ePredefinedBBox ;
				layerBndBox.srs = sPredefinedSRS ;
				layer.boundingBox.Add( layerBndBox ) ;

				layer.srs.Add( sPredefinedSRS );

				oLayersHierarchy.subLayers.Add( layer ) ;
			}
		}

		/// <summary>
		/// Strips the standard WMS parameters from _path, keeping the ones later requests need in
		/// the sPredefined* fields and credentials in sUserName and sUserPass; whatever query
		/// remains becomes sPredefinedParams. It then fetches the capabilities document into xDoc
		/// when the response status is 200. Parse or ParsePredefined must be called afterwards to
		/// read the result.
		/// </summary>
		public void GetCapabilities( String _path  )
		{
			String service ;
			String version ;
			String url;
			bool pure_get ;
			bool pure_map ;

			pure_get = false ;
			pure_map = false ;
			sPath = _path ;

			service = __Global.URLGetAndDeleteParameterValue( ref sPath, "SERVICE" ) ;
			// These parameters are removed so that they are not repeated when the request URLs are
			// rebuilt; their values are not kept.
			__Global.URLGetAndDeleteParameterValue( ref sPath, "REQUEST" ) ;

			sPredefinedVersion = __Global.URLGetAndDeleteParameterValue( ref sPath, "VERSION" ) ;
			sPredefinedFormat = __Global.URLGetAndDeleteParameterValue( ref sPath, "FORMAT" ) ;
			__Global.URLGetAndDeleteParameterValue( ref sPath, "MODE" ) ;
			__Global.URLGetAndDeleteParameterValue( ref sPath, "BGCOLOR" ) ;
			__Global.URLGetAndDeleteParameterValue( ref sPath, "WIDTH" ) ;
			__Global.URLGetAndDeleteParameterValue( ref sPath, "HEIGHT" ) ;
			sPredefinedBBox = __Global.URLGetAndDeleteParameterValue( ref sPath, "BBOX" ) ;

			ePredefinedBBox = __Global.GisNoWorld() ;

			DRAROVEL_Tokenizer stk ;
			// BBOX is read as minx,miny,maxx,maxy. Fewer than four values, or a value that fails
			// to parse, leaves GisNoWorld. Example: "10,50,20,60" gives XMin 10, YMin 50, XMax 20,
			// YMax 60.
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( sPredefinedBBox ) ) {
				stk = new DRAROVEL_Tokenizer() ;
				try {
					stk.Execute( sPredefinedBBox, new char[]{','}, false );
					try {
						if ( stk.Result.Count > 3 ) {
							ePredefinedBBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( stk.Result[0] ) ;
							ePredefinedBBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( stk.Result[1] ) ;
							ePredefinedBBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( stk.Result[2] ) ;
							ePredefinedBBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( stk.Result[3] ) ;
						}
					}
					catch ( Exception ) {
						ePredefinedBBox = __Global.GisNoWorld() ;
					}
				}
				finally {
					Object tmp_o4 = stk;
					LorlaRel.RTL.__Global.FreeObject( ref tmp_o4 );
					stk = (DRAROVEL_Tokenizer) tmp_o4;
				}
			}

			sPredefinedSRS = __Global.URLGetAndDeleteParameterValue( ref sPath, "SRS" ) ;
			if ( LorlaRel.RTL.__Global.IsStringEmpty( sPredefinedSRS ) )
				sPredefinedSRS = __Global.URLGetAndDeleteParameterValue( ref sPath, "CRS" ) ;
			__Global.URLGetAndDeleteParameterValue( ref sPath, "TRANSPARENT" ) ;
			sPredefinedStyles = __Global.URLGetAndDeleteParameterValue( ref sPath, "STYLES" ) ;
			String[] layers;
			String sel;
			// Empty entries are skipped, so "a,,b" gives the two layers a and b.
			layers = __Global.URLGetAndDeleteParameterValue( ref sPath, "LAYERS" ).Split(new [] {','}) ;
			if ( layers != null ) {
				for ( int tmp_i1 = 0; tmp_i1 < layers.Length; ++tmp_i1) {
					sel = layers[ tmp_i1 ] ;
					if ( !LorlaRel.RTL.__Global.IsStringEmpty( sel ) )
						oPredefinedLayers.Add(sel) ;
				}
			}

			sUserName = __Global.URLGetAndDeleteParameterValue( ref sPath, "USER" ) ;
			sUserPass = __Global.URLGetAndDeleteParameterValue( ref sPath, "PASS" ) ;
			if ( LorlaRel.RTL.__Global.IsStringEmpty( sUserPass ) )
				sUserPass = __Global.URLGetAndDeleteParameterValue( ref sPath, "PASSWORD" ) ;

			sPredefinedParams = __Global.URLGetQuery(sPath) ;
			// Example: leftover query "MAP=x" becomes "MAP=x&", ready to be put before VERSION= or
			// LAYERS=.
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( sPredefinedParams ) ) {
				if ( sPredefinedParams[LorlaRel.RTL.__Global.StringLast( sPredefinedParams)] != '&' )
					sPredefinedParams = sPredefinedParams + "&" ;
			}

			sPath = __Global.URLGetPath(sPath);

			// Both credentials may contain template tokens that passwordCallBack resolves through
			// FOnPassword.
			sUserName = __Global.TemplateProducer( sUserName, null, this.passwordCallBack, false );
			sUserPass = __Global.TemplateProducer( sUserPass, null, this.passwordCallBack, false );

			if ( !LorlaRel.RTL.__Global.IsStringEmpty( sPredefinedVersion ) )
				version = sPredefinedVersion;
			else
				version = "1.1.0" ;

			if ( LorlaRel.RTL.__Global.IsStringEmpty( service ) )
				service = "WMS" ;
			// A SERVICE other than WMS, ignoring case, makes the method call Abort before any URL
			// is built.
			if ( LorlaRel.RTL.__Global.UpperCase(service) != "WMS" )
				LorlaRel.RTL.__Global.Abort();



			if ( !LorlaRel.RTL.__Global.IsStringEmpty( version ) )
				url = formUrl(
					LorlaRel.RTL.__Global.Format("%sVERSION=%s&SERVICE=WMS&REQUEST=GetCapabilities",
									sPredefinedParams, version),
					this.sPath );
			else
				url = formUrl(
					LorlaRel.RTL.__Global.Format("%sSERVICE=WMS&REQUEST=GetCapabilities",
									sPredefinedParams),
					this.sPath );

			DRAROVEL_HttpResponse resp = new DRAROVEL_HttpResponse();

			resp.Stream = null ;

			try {
				// TestPath looks at the original _path, not the stripped sPath. A path that
				// already asks for GetMap is not fetched at all; one that already asks for
				// GetCapabilities is fetched exactly as given; anything else uses the rebuilt URL.
				TestPath( _path, ref pure_get, ref pure_map );
				if ( pure_map )
					return ;

				if ( !pure_get ) // ie. with query
					resp = fetchHttp( url, sUserName, sUserPass );
				else
					resp = fetchHttp( _path, sUserName, sUserPass );

				if ( resp.Status == 200 )
					xDoc.LoadFromStream( resp.Stream, TXMLEncodingType.xetUnknown );
			}
			finally {
				// The response stream is freed whether or not loading succeeded, because the
				// document keeps its own parsed copy.
				Object tmp_o5 = resp.Stream;
				LorlaRel.RTL.__Global.FreeObject( ref tmp_o5 );
				resp.Stream = (Stream) tmp_o5;
			}
		}

		/// <summary>
		/// Builds and fetches one GetMap request. The base URL is the advertised "Get" endpoint
		/// unless _ignoreURI is set; _path is used instead when that endpoint is empty, or when it
		/// points to localhost but _path does not. If the URL equals the previous one, nothing is
		/// fetched and the response has a null Stream, so callers must check it.
		/// </summary>
		public DRAROVEL_HttpResponse GetMap( String _path, String _version, DRAROVEL_Extent _extent,
										 String _format, String _srs, int _width, int _height,
										 String _styles, String _layers,
										 bool _ignoreURI,
										 bool _axisReversed)
		{
			String url;
			DRAROVEL_Extent tmp_bbox;
			DRAROVEL_HttpResponse resp ;

			// sVersion records the remembered version when one was given, else _version; the URL
			// below is built with _version.
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( sPredefinedVersion ) )
				sVersion = sPredefinedVersion;
			else
				sVersion = _version;

			String base_url;
			if ( !_ignoreURI )
				base_url = oGetMapMethods.get_Values ("Get");
			else
				base_url = "";

			if ( LorlaRel.RTL.__Global.IsStringEmpty( base_url ) )
				base_url = _path;
			else if (    ( LorlaRel.RTL.__Global.Pos( @"://localhost", base_url ) >= 0 )
					  && ( LorlaRel.RTL.__Global.Pos( @"://localhost", _path ) < 0 ) )
				base_url = _path ;

			// Swaps the axes for servers that expect Y first. Example: XMin 10, YMin 50, XMax 20,
			// YMax 60 is sent as BBOX=50,10,60,20.
			if ( _axisReversed ) {
				tmp_bbox.XMin = _extent.YMin ;
				tmp_bbox.YMin = _extent.XMin ;
				tmp_bbox.XMax = _extent.YMax ;
				tmp_bbox.YMax = _extent.XMax ;
			}
			else {
				tmp_bbox = _extent ;
			}

			// sSRSName fills the parameter name, so the code is sent as SRS= or CRS= depending on
			// the parsed version; the leftover query text is placed just before LAYERS.
			url = formUrl( LorlaRel.RTL.__Global.Format(
				"VERSION=%s&SERVICE=WMS&REQUEST=GetMap&BBOX=%s,%s,%s,%s&FORMAT=%s&WIDTH=%d&HEIGHT=%d&%s=%s&TRANSPARENT=TRUE&STYLES=%s&%sLAYERS=%s",
				_version,
				LorlaRel.RTL.__Global.DotFloatToStr(tmp_bbox.XMin ),
				LorlaRel.RTL.__Global.DotFloatToStr(tmp_bbox.YMin ),
				LorlaRel.RTL.__Global.DotFloatToStr(tmp_bbox.XMax ),
				LorlaRel.RTL.__Global.DotFloatToStr(tmp_bbox.YMax ),
				_format,_width,_height,sSRSName,_srs,_styles,sPredefinedParams, _layers ),
			base_url ) ;

			resp = new DRAROVEL_HttpResponse();
			if ( oldGet != url ) {
				resp = fetchHttp( url, sUserName, sUserPass );
				oldGet = url;
			}
			else {
				resp.Stream = null ;
			}

			return resp;
		}

		/// <summary>
		/// Builds and fetches one GetFeatureInfo request, choosing the base URL and swapping axes
		/// the same way as GetMap. _i and _j are sent as X and Y. Unlike GetMap, this always
		/// fetches, even when the URL repeats.
		/// </summary>
		public DRAROVEL_HttpResponse GetFeatureInfo( String _path, String _version, DRAROVEL_Extent _extent,
												 String _format, String _srs, int _width, int _height,
												 	String _layers, String _qlayers, String _info_fmt,
												 	int _fea_cnt, int _i, int _j,
												 bool _ignoreURI,
												 bool _axisReversed)
		{
			String url;
			DRAROVEL_HttpResponse resp;
			DRAROVEL_Extent tmp_bbox;

			if ( !LorlaRel.RTL.__Global.IsStringEmpty( sPredefinedVersion ) )
				sVersion = sPredefinedVersion ;
			else
				sVersion = _version ;

			String base_url;
			if ( !_ignoreURI )
				base_url = oGetFeatureMethods.get_Values( "Get" ) ;
			else
				base_url = "";

			if ( LorlaRel.RTL.__Global.IsStringEmpty( base_url ) )
				base_url = _path;
			else if (    ( LorlaRel.RTL.__Global.Pos( @"://localhost", base_url ) >= 0 )
					  && ( LorlaRel.RTL.__Global.Pos( @"://localhost", _path ) < 0 ) )
				base_url = _path;

			if ( _axisReversed ) {
				tmp_bbox.XMin = _extent.YMin ;
				tmp_bbox.YMin = _extent.XMin ;
				tmp_bbox.XMax = _extent.YMax ;
				tmp_bbox.YMax = _extent.XMax ;
			}
			else {
				tmp_bbox = _extent ;
			}

			url = formUrl( LorlaRel.RTL.__Global.Format(
				"%sVERSION=%s&SERVICE=WMS&REQUEST=GetFeatureInfo&BBOX=%s,%s,%s,%s&FORMAT=%s&WIDTH=%d&HEIGHT=%d&%s=%s&INFO_FORMAT=%s&FEATURE_COUNT=%d&X=%d&Y=%d&LAYERS=%s&QUERY_LAYERS=%s",
				sPredefinedParams, _version,
				LorlaRel.RTL.__Global.DotFloatToStr(tmp_bbox.XMin ),
				LorlaRel.RTL.__Global.DotFloatToStr(tmp_bbox.YMin ),
				LorlaRel.RTL.__Global.DotFloatToStr(tmp_bbox.XMax ),
				LorlaRel.RTL.__Global.DotFloatToStr(tmp_bbox.YMax ),
				_format,_width,_height,sSRSName,_srs,_info_fmt,_fea_cnt,_i,_j,
				_qlayers,_qlayers),
			base_url );
			resp = fetchHttp( url, sUserName, sUserPass );
			return resp;
		}
		/// <summary>
		/// Sets each flag when that request text occurs anywhere in the upper-cased path, so the
		/// match ignores case and position.
		/// </summary>
		public void TestPath(String _path, ref bool _has_getcap, ref bool _has_getmap)
		{
			_has_getcap = LorlaRel.RTL.__Global.Pos( LorlaRel.RTL.__Global.UpperCase( "request=GetCapabilities"), LorlaRel.RTL.__Global.UpperCase (_path) ) > -1 ;
			_has_getmap = LorlaRel.RTL.__Global.Pos( LorlaRel.RTL.__Global.UpperCase( "request=GetMap"), LorlaRel.RTL.__Global.UpperCase (_path) ) > -1 ;
		}

		/// <summary>
		/// Fills three lists from the leaf layers under _layer, recursing through every sublayer.
		/// _hier maps each leaf's layer path to the names found there, newest first; two leaves
		/// under the same path "A" give "b;a;". Named leaves also go into _list as name=title and
		/// into _cat. Groups with sublayers are only walked, never listed.
		/// </summary>
		public void Dump(
			T_wmsLayer _layer,
			TStrings _list,
			TStrings _hier,
			TStrings _cat
		)
		{
			int i;
			String tmp;
			if ( _layer.subLayers.Count == 0 ) {
				tmp = GetLayerPath( _layer, _layer.name, _layer.title ) ;
				_hier.set_Values( tmp, _layer.name + ";" + _hier.get_Values( tmp ) ) ;
				if ( !LorlaRel.RTL.__Global.IsStringEmpty( _layer.name ) ) {
				_list.set_Values( _layer.name, _layer.title ) ;
				_cat.Add( _layer.name ) ;
				}
			}

			int hi_i = _layer.subLayers.Count - 1;
			for ( i = 0 ; i <= hi_i ; ++i ) {
				Dump( _layer.subLayers[i] as T_wmsLayer, _list, _hier, _cat ); // Hierarchy dump
			}

		}

		/// <summary>
		/// True when the named layer or any of its ancestors is marked queryable; the walk stops at
		/// the first marked layer. Returns false when the name is not found.
		/// </summary>
		public bool IsLayerQueryAble( T_wmsLayer _layer, String _name )
		{
			T_wmsLayer layer ;
			bool res ;
			layer = FindLayerByName( _layer, _name ) ;
			res = false ;
			if ( layer == null )
				return res ;
			if ( ( layer.parent == null ) && ( layer.isqueryable ) ) {
				res = true ;
				return res;
			}
			while ( layer != null ) {
				if ( layer.isqueryable ) {
					res = layer.isqueryable ;
					break ;
				}
				layer = layer.parent ;
			}

			return res;
		}

		/// <summary>
		/// Joins the titles of the layer's ancestors from the root down with backslashes. Example:
		/// layer "roads" under "Transport" under a root titled "Service" gives
		/// "Service\Transport\", and the final SetLengthStr removes the trailing backslash to give
		/// "Service\Transport". The layer's own title is not included.
		/// </summary>
		public String GetLayerPath(T_wmsLayer _layer,String _name,String _title )
		{
			T_wmsLayer layer;
			String res = default( String );
			layer = FindLayerByName( _layer, _name );
			while ( layer != null ) {
				layer = layer.parent ;
				if ( layer != null )
					res = layer.title + @"\" + res;
			}
			String tmp_s1 = res;
			int tmp_i2 = (tmp_s1 != null) ? tmp_s1.Length : 0 ;
			LorlaRel.RTL.__Global.SetLengthStr(ref res, tmp_i2 - 1) ;
			return res;
		}

		/// <summary>
		/// Depth-first search that returns the first layer whose name equals _name exactly,
		/// checking a node before its sublayers; null when none matches.
		/// </summary>
		public T_wmsLayer FindLayerByName(T_wmsLayer _layer, String _name)
		{
			int i;
			T_wmsLayer res= null ;
			if ( _layer == null )
				return res ;
			if ( _layer.name == _name ) {
				res = _layer;
				return res ;
			}
			int hi_i =_layer.subLayers.Count - 1;
			for ( i = 0 ; i <= hi_i ; ++i ) {
				res = FindLayerByName( _layer.subLayers[i] as T_wmsLayer, _name ) ;
				if ( res != null ){
					break;
				}
			}
			return res ;
		}

		/// <summary>
		/// Union of the geographic boxes of _layer and all its descendants, starting from
		/// GisNoWorld so that an empty tree yields GisNoWorld.
		/// </summary>
		public DRAROVEL_Extent GetMaxLatLonBndBox(T_wmsLayer _layer)
		{
			int i;
			DRAROVEL_Extent res = __Global.GisNoWorld() ;
			if ( _layer == null )
				return res ;
			res = __Global.GisMaxExtent( res, _layer.latLonBndBox );
			int hi_i =_layer.subLayers.Count - 1;
			for ( i = 0 ; i <= hi_i ; ++i ) {
				res = __Global.GisMaxExtent( res, GetMaxLatLonBndBox( _layer.subLayers[i] as T_wmsLayer ) ) ;
			}
			return res;
		}

		/// <summary>
		/// Uses the first box of _layer whose SRS matches _srs, ignoring case. Only when the layer
		/// has no such box are the children searched, and their results are merged with
		/// GisMaxExtent; a subtree without a match contributes GisNoWorld.
		/// </summary>
		public DRAROVEL_Extent GetMaxBndBox(T_wmsLayer _layer, String _srs)
		{
			int i;
			DRAROVEL_Extent res = __Global.GisNoWorld() ;
			bool found ;
			found = false;
			if ( _layer == null )
				return res ;
			int hi_i = _layer.boundingBox.Count - 1;
			for ( i = 0 ; i <= hi_i ; ++i ) {
				if ( LorlaRel.RTL.__Global.CompareText( _srs, ( _layer.boundingBox[i] as T_wmsBoundingBox ).srs ) == 0 ){
					res = ( _layer.boundingBox[i] as T_wmsBoundingBox ).boundingBox  ;
					found = true;
					break;
				}
			}
			if ( !found ) {
				int tmp_hi_i =_layer.subLayers.Count - 1;
				for ( i = 0 ; i <= tmp_hi_i ; ++i ) {
					res = __Global.GisMaxExtent( res, GetMaxBndBox( _layer.subLayers[i] as T_wmsLayer, _srs ) ) ;
				}
			}
			return res ;
		}

		/// <summary>
		/// Follows the first sublayer at each level down to a layer with no sublayers and returns
		/// its name, which may be empty for an unnamed layer. With no layers at all, the root's
		/// name is returned.
		/// </summary>
		public String FindDefaultLayer()
		{
			T_wmsLayer res ;
			res = oLayersHierarchy;
			while ( res != null ) {
				if ( ( res.subLayers != null ) && ( res.subLayers.Count > 0 ) )
					res = res.subLayers[ 0 ] as T_wmsLayer ;
				else
					break;
			}
			if ( res != null )
				return res.name ;
			else
				return "" ;
		}

		// ---------------- Properties -------------

		public String LastUrl
		{
			get {
				return sLastUrl ;
			}
		}

		public TStringList ImageFormats
		{
			get {
				return oImageFormats;
			}
		}

		public TStringList FeaFormat
		{
			get {
				return oFeaFormat;
			}
		}

		public String Version
		{
			get {
				return sVersion;
			}
		}

		public int MaxWidth
		{
			get {
				return iMaxWidth;
			}
		}

		public int MaxHeight
		{
			get {
				return iMaxHeight;
			}
		}

		public String Path
		{
			get {
				return sPath;
			}
		}

		public String Error
		{
			get {
				return sError;
			}
		}
		public String PredefinedVersion
		{
			get {
				return sPredefinedVersion;
			}
		}

		public String PredefinedFormat
		{
			get {
				return sPredefinedFormat;
			}
		}
		public String PredefinedStyles
		{
			get {
				return sPredefinedStyles ;
			}
		}

		public TStringList PredefinedLayers
		{
			get {
				return oPredefinedLayers;
			}
		}

		public String PredefinedSRS
		{
			get {
				return sPredefinedSRS ;
			}
		}

		public T_wmsLayer Layer
		{
			get {
				return oLayersHierarchy;
			}
		}

		public TStringList QueryableLayers
		{
			get {
				return oQueryableLayers;
			}
		}

		public TStringList AllLayers
		{
			get {
				return oAllLayers;
			}
		}

		public TStringList AllLayersCaptions
		{
			get {
				return oAllLayersCaptions ;
			}
		}

		public TStringList AllSRS
		{
			get {
				return oAllSRS ;
			}
		}

		public String UserAgent
		{
			get {
				return sUserAgent;
			}
			set {
				sUserAgent = value;
			}
		}

		public String ProxyUrl
		{
			get {
				return sProxyUrl ;
			}
			set {
				sProxyUrl = value ;
			}
		}

		public int TimeOut
		{
			get {
				return iTimeOut;
			}
			set {
				iTimeOut = value;
			}
		}

		/// <summary>
		/// Total bytes received by all requests of this object so far; it is never reset here.
		/// </summary>
		public Int64 TransmittedBytes
		{
			get {
				return iBytes;
			}
		}

		/// <summary>
		/// Stored and returned only; no method in this file reads it.
		/// </summary>
		public bool InverseXY1
		{
			get {
				return bInverseXY1 ;
			}
			set {
				bInverseXY1 = value;
			}
		}

		/// <summary>
		/// Passed by ref to csw, which may rewrite both fields in place.
		/// </summary>
		internal struct WmsUrlParts {
			public String query;
			public String strpath ;
		}

		/// <summary>
		/// Parameters named in query override those in strpath. Example: strpath "a?X=1&amp;Y=2"
		/// with query "Y=3" leaves strpath "a?X=1" and query "Y=3". The path is rebuilt from
		/// URLGetPath plus the remaining pairs, and nothing changes when either query is empty.
		/// </summary>
		public static void csw( ref WmsUrlParts prm) {if (LorlaRel.RTL.__Global.IsStringEmpty(prm.query)) return;
TStringList p1 = null ;
TStringList q1 = null ;
try {
	String q = __Global.URLGetQuery(prm.strpath);
	// A path with no query has nothing to override, so both parts stay unchanged.
	if (LorlaRel.RTL.__Global.IsStringEmpty(q)) return;
	String path0 = __Global.URLGetPath(prm.strpath);
	p1 = __Global.URLGetParameters("?"+q);
	q1 = __Global.URLGetParameters("?"+prm.query);
	int i;
	int tmp_hi_i = q1.Count-1;
	// Removes each path parameter whose name also appears in the new query, so the query's value
	// wins and a name is not sent twice.
	for (i=0;i<=tmp_hi_i;i++) {
		int j = p1.IndexOfName(q1.get_Names(i));
		if (j>=0) p1.Delete(j);
	}
	// The query is rebuilt from its parsed pairs joined with '&'.
	prm.query = "";
	int tmp_hi_i2 = q1.Count-1;
	for (i=0;i<=tmp_hi_i2;i++) {
		if (i==0) prm.query = prm.query + q1[i]; else prm.query+="&"+q1[i]; 
	}
	// The path is rebuilt from URLGetPath followed by the remaining path pairs joined with '&'.
	prm.strpath = path0;
	int tmp_hi_i3 = p1.Count-1;
	for (i=0;i<=tmp_hi_i3;i++) {
		if (i==0) prm.strpath = prm.strpath + p1[i]; else prm.strpath+="&"+p1[i]; 
	}
} finally {
	// The finally block also runs on the early return above, when neither list has been created
	// yet.
	Object tmp_o1 = p1;
	LorlaRel.RTL.__Global.FreeObject(ref tmp_o1);
	p1 = (TStringList)tmp_o1;
	Object tmp_o2 = q1;
	LorlaRel.RTL.__Global.FreeObject(ref tmp_o2);
	q1 = (TStringList)tmp_o2;
}
} } }
