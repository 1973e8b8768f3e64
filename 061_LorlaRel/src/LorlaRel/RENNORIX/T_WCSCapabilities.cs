/*
 * Talks to a Web Coverage Service: it turns a user-given service URL into predefined settings,
 * downloads and parses the capabilities document, optionally merges DescribeCoverage details into
 * a coverage, and builds GetCoverage requests. GetCapabilities strips known parameters from the
 * path into the sPredefined fields and fetches the capabilities XML into the shared xDoc. Parse
 * then reads xDoc, while ParsePredefined works from URL values alone; either one fills oCoverages,
 * oAllCoverages, oAllCRS, oImageFormats and the advertised Get endpoints. GetMap and
 * DescribeCoverage read those endpoints and predefined values, pass every URL through formUrl, and
 * download through fetchHttp. fetchHttp counts bytes and reports busy state to the viewer.
 */
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
#pragma warning disable 1591
namespace LorlaRel.RENNORIX
{
	using ST = System.Type;
	using STR = System.String;
	using IO = System.IO;
	using SIO = System.IO;
	using Encoding = System.Text.Encoding;
	using RTL = LorlaRel.RTL;
	using ME = System.Reflection.MemberInfo;
	internal partial class T_WCSCapabilities : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// XML document shared by GetCapabilities, DescribeCoverage, Parse and
		/// parseDescribeCoverage. Each successful download replaces its content, so a parse step
		/// always reads whatever was loaded last.
		/// </summary>
		internal LorlaRel.XML.IXMLDocument xDoc;
		/// <summary>
		/// Prefix that fetchHttp concatenates in front of every request URL, with no separator
		/// added.
		/// </summary>
		internal string sProxyUrl;
		/// <summary>
		/// The last GetCoverage URL sent by GetMap; an identical next request is not fetched again.
		/// </summary>
		internal string oldGet;
		internal string sTitle;
		internal string sAbstract;
		internal LorlaRel.RTL.TStringList oImageFormats;
		internal string sVersion;
		internal string sPath;
		internal string sError;
		internal LorlaRel.RENNORIX.IGIS_Viewer oViewer;
		internal System.Object oLayer;
		internal string sPredefinedVersion;
		internal string sPredefinedFormat;
		/// <summary>
		/// Query parameters left in the user path once the known ones are removed. It is kept with
		/// a trailing '&amp;' so it can sit directly before further parameters.
		/// </summary>
		internal string sPredefinedParams;
		internal string sPredefinedBBox;
		/// <summary>
		/// Extent parsed from the BBOX parameter. It stays the no-world extent when BBOX is
		/// missing, has fewer than four values or fails to convert.
		/// </summary>
		internal DRAROVEL_Extent ePredefinedBBox;
		internal string sPredefinedStyles;
		internal LorlaRel.RTL.TStringList oPredefinedCoverages;
		internal string sPredefinedCRS;
		internal string sLastUrl;
		/// <summary>
		/// Name of the CRS query parameter that GetMap writes; both the constructor and
		/// ParsePredefined set it to "CRS".
		/// </summary>
		internal string sCRSName;
		internal string sUserName;
		internal string sUserPass;
		internal string sUserAgent;
		internal System.Int32 iTimeOut;
		/// <summary>
		/// Running total of response stream sizes added by fetchHttp, exposed as TransmittedBytes.
		/// </summary>
		internal System.Int64 iBytes;
		internal System.Boolean bInverseXY1;
		internal LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_WCSCoverage> oCoverages;
		internal LorlaRel.RTL.TStringList oAllCoverages;
		/// <summary>
		/// The constructor makes this list sorted and duplicate-ignoring, so each
		/// "EPSG:&lt;code&gt;" string appears once, in text order, however many coverages list it.
		/// </summary>
		internal LorlaRel.RTL.TStringList oAllCRS;
		/// <summary>
		/// Name=value list whose "Get" entry holds the advertised GetCoverage URL; GetMap reads it
		/// unless told to ignore it.
		/// </summary>
		internal LorlaRel.RTL.TStringList oGetCovMethods;
		/// <summary>
		/// Same layout as oGetCovMethods, but for DescribeCoverage.
		/// </summary>
		internal LorlaRel.RTL.TStringList oDescribeCovMethods;
		/// <summary>
		/// Optional handler that passwordCallBack uses to resolve tokens in the USER and PASS
		/// values.
		/// </summary>
		internal LorlaRel.RENNORIX.DRAROVEL_TemplateProducerEvent FOnPassword;
		#region
		/// <summary>
		/// Carries a base URL and a query string through css by reference, so both can be rewritten
		/// together.
		/// </summary>
		internal struct WcsUrlParts
		{
			public System.String query;
			public System.String strpath;
		}
		#endregion
		/// <summary>
		/// Returns null for a null node, "" when no child named _key exists, and otherwise the
		/// child's text. Callers test the result with IsStringEmpty to fall back to the next
		/// element name.
		/// </summary>
		internal System.String getElementValue( LorlaRel.XML.IXMLNode _node, System.String _key )
		{
			if ( _node == null ) {
				return null;
			}
			LorlaRel.XML.IXMLNode oNode ;
			oNode = _node.ChildNodes.FindNode( _key ) ;
			System.String result;
			if ( oNode != null ) {
				result = oNode.Text;
			}
			else {
				result = "";
			}
			return result ;
		}
		/// <summary>
		/// Returns an unassigned variant instead of a string when the node or the attribute is
		/// missing, so callers convert the result with VarToString.
		/// </summary>
		internal System.Object getAttributeValue( LorlaRel.XML.IXMLNode _node, System.String _key )
		{
			if ( _node == null ) {
				return RTL.__Global.Unassigned() ;
			}
			LorlaRel.XML.IXMLNode oNode ;
			oNode = _node.AttributeNodes.FindNode( _key ) ;
			System.Object result;
			if ( oNode != null ) {
				result = oNode.Text;
			}
			else {
				result = RTL.__Global.Unassigned() ;
			}
			return result ;
		}
		internal System.String formUrl( System.String _query, System.String _path )
		{
			T_WCSCapabilities.WcsUrlParts r;
			System.String result;
			result = "";
			if ( RTL.__Global.IsStringEmpty( _path ) ) {
				return result ;
			}
			r.strpath = _path ;
			r.query = _query ;
			T_WCSCapabilities.css( ref r) ;
			System.Int32 len;
			len = RTL.__Global.Length( r.strpath ) ;
			#region  start of "len" while block ...
			// '?' is trimmed before '&', so "x&?" loses both characters and becomes "x?query".
			// "x?&" keeps its '?', which then selects '&' as the joiner and gives "x?&query".
			while (true)
			{
				if (!((r.strpath[len + 0 - 1] == '?')))
				 break;
				{
					len = len - 1 ;
					RTL.__Global.SetLengthStr( ref r.strpath , len ) ;
				}
			}
			#endregion   end of "len" while block ...
			#region  start of "len" while block ...
			while (true)
			{
				if (!((r.strpath[len + 0 - 1] == '&')))
				 break;
				{
					len = len - 1 ;
					RTL.__Global.SetLengthStr( ref r.strpath , len ) ;
				}
			}
			#endregion   end of "len" while block ...
			if ( RTL.__Global.Pos( "?", r.strpath ) > 0 ) {
				result = r.strpath + "&" + r.query ;
			}
			else {
				result = r.strpath + "?" + r.query ;
			}
			return result ;
		}
		/// <summary>
		/// Percent-encodes a coverage name for use as a query value. The name is converted to
		/// UTF-8, and each byte that is an ASCII letter, digit, '-', '.', '_' or '~' is copied.
		/// Every other byte becomes '%' followed by its value as two hex digits. Example: "my cov"
		/// gives "my%20cov". A non-ASCII letter becomes one %xx group per UTF-8 byte.
		/// </summary>
		internal System.String canonicalName( System.String _name )
		{
			System.String result = default(System.String);
			System.Int32 i;
			System.String src;
			System.Byte ch;
			System.Byte[] buf;
			src = _name ;
			if ( !(RTL.__Global.IsStringEmpty( result )) ) result = result + ",";
			buf = System.Text.Encoding.UTF8.GetBytes( src );
			if ( buf != null ) {
				for(i = 0; i <= buf.Length - 1; i++) {
					ch = buf[i];
					switch ( System.Convert.ToChar(ch) )
					{
						case '-':
						case '.':
						case '/':
						case '0':
						case '1':
						case '2':
						case '3':
						case '4':
						case '5':
						case '6':
						case '7':
						case '8':
						case '9':
						case 'A':
						case 'B':
						case 'C':
						case 'D':
						case 'E':
						case 'F':
						case 'G':
						case 'H':
						case 'I':
						case 'J':
						case 'K':
						case 'L':
						case 'M':
						case 'N':
						case 'O':
						case 'P':
						case 'Q':
						case 'R':
						case 'S':
						case 'T':
						case 'U':
						case 'V':
						case 'W':
						case 'X':
						case 'Y':
						case 'Z':
						case '[':
						case '\\':
						case ']':
						case '^':
						case '_':
						case '`':
						case 'a':
						case 'b':
						case 'c':
						case 'd':
						case 'e':
						case 'f':
						case 'g':
						case 'h':
						case 'i':
						case 'j':
						case 'k':
						case 'l':
						case 'm':
						case 'n':
						case 'o':
						case 'p':
						case 'q':
						case 'r':
						case 's':
						case 't':
						case 'u':
						case 'v':
						case 'w':
						case 'x':
						case 'y':
						case 'z':
						case '{':
						case '|':
						case '}':
						case '~':
							{
								// The switch admits punctuation such as '/', '[' and '{', but this
								// test still encodes it, so only the unreserved set passes through
								// unchanged.
								if (
								   (ch != '_') && (ch != '-') && (ch != '.') && (ch != '~') && (ch != 'a') && (ch != 'b') &&
								   (ch != 'c') && (ch != 'd') && (ch != 'e') && (ch != 'f') && (ch != 'g') && (ch != 'h') &&
								   (ch != 'i') && (ch != 'j') && (ch != 'k') && (ch != 'l') && (ch != 'm') && (ch != 'n') &&
								   (ch != 'o') && (ch != 'p') && (ch != 'q') && (ch != 'r') && (ch != 's') && (ch != 't') &&
								   (ch != 'u') && (ch != 'v') && (ch != 'w') && (ch != 'x') && (ch != 'y') && (ch != 'z') &&
								   (ch != 'A') && (ch != 'B') && (ch != 'C') && (ch != 'D') && (ch != 'E') && (ch != 'F') &&
								   (ch != 'G') && (ch != 'H') && (ch != 'I') && (ch != 'J') && (ch != 'K') && (ch != 'L') &&
								   (ch != 'M') && (ch != 'N') && (ch != 'O') && (ch != 'P') && (ch != 'Q') && (ch != 'R') &&
								   (ch != 'S') && (ch != 'T') && (ch != 'U') && (ch != 'V') && (ch != 'W') && (ch != 'X') &&
								   (ch != 'Y') && (ch != 'Z') && (ch != '1') && (ch != '2') && (ch != '3') && (ch != '4') &&
								   (ch != '5') && (ch != '6') && (ch != '7') && (ch != '8') && (ch != '9') && (ch != '0')
								 ) {
									result = result + RTL.__Global.Format( "%%%.2x", new System.Object[] {(System.Object)(ch)});
								}
								else {
									result = result + System.Convert.ToChar(ch);
								}
							}
							break;
						default:
							result = result + RTL.__Global.Format( "%%%.2x", new System.Object[] {(System.Object)(ch)});
							break;
					}
				}
			}
			return result ;
		}
		/// <summary>
		/// Downloads _url through the proxy prefix with the configured timeout, user agent and
		/// credentials. It records the unprefixed URL for LastUrl and adds the response stream size
		/// to iBytes. GetCapabilities and DescribeCoverage free the returned stream in their own
		/// finally blocks.
		/// </summary>
		internal DRAROVEL_HttpResponse fetchHttp( System.String _url, System.String _user, System.String _pass )
		{
			T_WCSCapabilities self;
			self = this ;
			sLastUrl = _url ;
			DRAROVEL_HttpResponse result; result = LorlaRel.RENNORIX.DRAROVEL_WebUtils.HttpFetch( self.ProxyUrl + _url,(System.IO.Stream)(null), new DRAROVEL_BusyEvent( doBusy ), true, self.TimeOut , self.UserAgent , "" , _user , _pass );
			if ( result.Stream != null ) {
				iBytes = iBytes + LorlaRel.RTL.TStreamExtender.Size( result.Stream ) ;
			}
			return result ;
		}
		/// <summary>
		/// Busy callback for HttpFetch. While a viewer is attached, its HourglassShake result
		/// decides whether the download is aborted; without a viewer, the abort flag is left as it
		/// came.
		/// </summary>
		internal void doBusy( System.Object _sender, DRAROVEL_BusyEventArgs _e )
		{
			if ( oViewer != null ) {
				_e.Abort = oViewer.HourglassShake() ;
			}
		}
		/// <summary>
		/// Builds one DRAROVEL_WCSCoverage from a capabilities coverage element and appends it to
		/// oCoverages. Each text field tries several element names in turn, such as name, then
		/// Identifier, then CoverageId, and keeps the first non-empty value. The coverage is added
		/// to the list before its fields are filled, so it is listed even when every lookup comes
		/// back empty.
		/// </summary>
		protected internal void loadCoverages( LorlaRel.XML.IXMLNode _xmlCoverage )
		{
			T_WCSCapabilities self;
			DRAROVEL_WCSCoverage oCoverage;
			self = this ;
			oCoverage = new DRAROVEL_WCSCoverage() ;
			oCoverages.Add( oCoverage) ;
			oCoverage.Title = self.getElementValue( _xmlCoverage, "label" ) ;
			if ( RTL.__Global.IsStringEmpty( oCoverage.Title ) ) {
				oCoverage.Title = self.getElementValue( _xmlCoverage, "Title" ) ;
			}
			oCoverage.Name = self.getElementValue( _xmlCoverage, "name" ) ;
			if ( RTL.__Global.IsStringEmpty( oCoverage.Name ) ) {
				oCoverage.Name = self.getElementValue( _xmlCoverage, "Identifier" ) ;
			}
			if ( RTL.__Global.IsStringEmpty( oCoverage.Name ) ) {
				oCoverage.Name = self.getElementValue( _xmlCoverage, "CoverageId" ) ;
			}
			oCoverage.Info = self.getElementValue( _xmlCoverage, "description" ) ;
			if ( RTL.__Global.IsStringEmpty( oCoverage.Info ) ) {
				oCoverage.Info = self.getElementValue( _xmlCoverage, "Abstract" ) ;
			}
			LorlaRel.XML.IXMLNode oNode;
			// A WGS84BoundingBox is preferred. lonLatEnvelope is the fallback and also supplies
			// the gml:timePosition values. With neither, the coverage gets the no-world extent,
			// which parseDescribeCoverage treats as still unset.
			oNode = _xmlCoverage.ChildNodes.FindNode( "WGS84BoundingBox" ) ;
			if ( oNode != null ) {
				oCoverage.LatLonBBox = self.findExtent( oNode ) ;
			}
			else {
				oNode = _xmlCoverage.ChildNodes.FindNode( "lonLatEnvelope" ) ;
				if ( oNode != null ) {
					oCoverage.LatLonBBox = self.findExtent( oNode ) ;
					self.findTimePosition( oNode, oCoverage.TimePosition ) ;
				}
				else {
					oCoverage.LatLonBBox = __Global.GisNoWorld () ;
				}
			}
			LorlaRel.XML.IXMLNodeList oNodeList;
			oNodeList = _xmlCoverage.ChildNodes ;
			if ( oNodeList != null ) {
				System.Int32 i;
				DRAROVEL_WCSCoverageBoundingBox oBoundingBox;
				DRAROVEL_Tokenizer oTokinizer;
				System.Int32 j;
				System.String oEPSG;
				DRAROVEL_CSCoordinateSystem oCS;
				for(i = 0; i <= oNodeList.Count - 1; i++) {
					oNode = oNodeList[i];
					if ( oNode.NodeName == "SupportedCRS" ) {
						oTokinizer = new DRAROVEL_Tokenizer() ;
						try 
						{
							// A SupportedCRS text may hold several codes separated by commas,
							// spaces or semicolons. Each code is resolved through the CS factory,
							// and only recognised systems are kept. Kept codes are rewritten as
							// "EPSG:<code>", so the coverage list and oAllCRS share one spelling.
							oTokinizer.Execute( oNode.Text, new System.Char[] {',',' ',';'} );
							for(j = 0; j <= oTokinizer.Result.Count - 1; j++) {
								oEPSG = oTokinizer.Result[j];
								oCS = DRAROVEL_CSFactory.ByWKT( oEPSG ) ;
								if ( !((oCS is DRAROVEL_CSUnknownCoordinateSystem)) ) {
									oCoverage.CRS.Add( RTL.__Global.Format( "EPSG:%d", new System.Object[] {(System.Object)(oCS.EPSG)}) ) ;
									oAllCRS.Add( RTL.__Global.Format( "EPSG:%d", new System.Object[] {(System.Object)(oCS.EPSG)}) ) ;
								}
							}
						}
						finally
						{
							System.Object obj = (System.Object)(oTokinizer);
							RTL.__Global.FreeObject( ref obj );
							oTokinizer = (DRAROVEL_Tokenizer)(obj);
						}
					}
					else if ( oNode.NodeName == "ows:BoundingBox" ) {
						oBoundingBox = new DRAROVEL_WCSCoverageBoundingBox() ;
						oBoundingBox.BoundingBox = self.findExtent( oNode ) ;
						// Unlike SupportedCRS values, the crs attribute is stored as written, and
						// GetMaxBndBox compares against this text.
						oBoundingBox.CRS = RTL.__Global.VarToString( self.getAttributeValue( oNode, "crs" ) ) ;
						oCoverage.CRSBBox.Add( oBoundingBox) ;
					}
					else if ( oNode.NodeName == "SupportedFormat" ) {
						oCoverage.Formats.Add( oNode.Text ) ;
					}
				}
			}
			// A coverage with no recognised CRS gets sPredefinedCRS, when set, followed by
			// EPSG:4326, so its list is never empty afterwards.
			if ( oCoverage.CRS.Count == 0 ) {
				if ( !(RTL.__Global.IsStringEmpty( sPredefinedCRS )) ) {
					oCoverage.CRS.Add( sPredefinedCRS ) ;
				}
				oCoverage.CRS.Add( "EPSG:4326" ) ;
			}
			// Unnamed coverages stay in oCoverages but are left out of oAllCoverages, so the two
			// lists can differ in length and in index.
			if ( !(RTL.__Global.IsStringEmpty( oCoverage.Name )) ) {
				oAllCoverages.Add( oCoverage.Name ) ;
			}
		}
		/// <summary>
		/// Reads corner positions from a bounding-box node, starting from the no-world extent.
		/// ows:LowerCorner sets the minimum and ows:UpperCorner the maximum. For gml:pos, the child
		/// at index 0 gives the minimum and any later one the maximum. Each text must split on
		/// spaces into exactly two dot-decimal numbers, or that corner keeps its earlier values.
		/// Example: gml:pos children "-10 40" and "5 50" give XMin -10, YMin 40, XMax 5, YMax 50.
		/// </summary>
		protected internal DRAROVEL_Extent findExtent( LorlaRel.XML.IXMLNode _box )
		{
			DRAROVEL_Extent r;
			DRAROVEL_Tokenizer oTokinizer;
			System.Int32 j;
			r = __Global.GisNoWorld() ;
			oTokinizer = new DRAROVEL_Tokenizer() ;
			try 
			{
				for(j = 0; j <= _box.ChildNodes.Count - 1; j++) {
					if ( _box.ChildNodes[j].NodeName == "ows:LowerCorner" ) {
						oTokinizer.ExecuteEx( _box.ChildNodes[j].Text, ' ' ) ;
						if ( oTokinizer.Result.Count == 2 ) {
							r.XMin = RTL.__Global.DotStrToFloat( oTokinizer.Result[0] ) ;
							r.YMin = RTL.__Global.DotStrToFloat( oTokinizer.Result[1] ) ;
						}
					}
					else if ( _box.ChildNodes[j].NodeName == "ows:UpperCorner" ) {
						oTokinizer.ExecuteEx( _box.ChildNodes[j].Text, ' ' ) ;
						if ( oTokinizer.Result.Count == 2 ) {
							r.XMax = RTL.__Global.DotStrToFloat( oTokinizer.Result[0] ) ;
							r.YMax = RTL.__Global.DotStrToFloat( oTokinizer.Result[1] ) ;
						}
					}
					else if ( _box.ChildNodes[j].NodeName == "gml:pos" ) {
						oTokinizer.ExecuteEx( _box.ChildNodes[j].Text, ' ' ) ;
						if ( oTokinizer.Result.Count == 2 ) {
							// The choice rests on the child index, so a gml:pos that follows any
							// other child is read as the upper corner.
							if ( j == 0 ) {
								r.XMin = RTL.__Global.DotStrToFloat( oTokinizer.Result[0] ) ;
								r.YMin = RTL.__Global.DotStrToFloat( oTokinizer.Result[1] ) ;
							}
							else {
								r.XMax = RTL.__Global.DotStrToFloat( oTokinizer.Result[0] ) ;
								r.YMax = RTL.__Global.DotStrToFloat( oTokinizer.Result[1] ) ;
							}
						}
					}
				}
			}
			finally
			{
				System.Object obj = (System.Object)(oTokinizer);
				RTL.__Global.FreeObject( ref obj );
				oTokinizer = (DRAROVEL_Tokenizer)(obj);
			}
			return r ;
		}
		/// <summary>
		/// Appends the text of each direct gml:timePosition child to _list in document order; the
		/// list is not cleared first.
		/// </summary>
		protected internal void findTimePosition( LorlaRel.XML.IXMLNode _box, LorlaRel.RTL.TStringList _list )
		{
			System.Int32 j;
			for(j = 0; j <= _box.ChildNodes.Count - 1; j++) {
				if ( _box.ChildNodes[j].NodeName == "gml:timePosition" ) {
					_list.Add( _box.ChildNodes[j].Text ) ;
				}
			}
		}
		/// <summary>
		/// Stores the GET endpoint of one operation element under the name "Get" in _list.
		/// _newVersion picks the nesting: DCPType/HTTP/Get/OnlineResource for older documents, or
		/// DCP/HTTP/Get for newer ones. In both layouts the URL is read from the xlink:href
		/// attribute. A null element leaves _list untouched.
		/// </summary>
		protected internal void loadOnlineResource( LorlaRel.XML.IXMLNode _xmlList, LorlaRel.RTL.TStrings _list, System.Boolean _newVersion )
		{
			T_WCSCapabilities self;
			if ( _xmlList == null ) {
				return ;
			}
			LorlaRel.XML.IXMLNode oNode;
			self = this ;
			if ( !(_newVersion) ) {
				oNode = _xmlList.ChildNodes["DCPType"].ChildNodes["HTTP"].ChildNodes["Get"].ChildNodes["OnlineResource"] ;
			}
			else {
				oNode = _xmlList.ChildNodes["DCP"].ChildNodes["HTTP"].ChildNodes["Get"] ;
			}
			if ( oNode != null ) {
				System.String urlGet;
				urlGet = RTL.__Global.VarToString( self.getAttributeValue( oNode, "xlink:href" ) ) ;
				_list.set_Values( "Get",  urlGet ) ;
			}
		}
		/// <summary>
		/// Token resolver handed to TemplateProducer for USER and PASS. When FOnPassword is set,
		/// the handler receives oLayer and the token, and its answer replaces the token; otherwise
		/// the token comes back unchanged.
		/// </summary>
		protected internal System.String passwordCallBack( System.String _token )
		{
			System.String result;
			if ( FOnPassword != null ) {
				result = FOnPassword( oLayer, new DRAROVEL_TemplateProducerEventArgs( _token ) );
			}
			else {
				result = _token ;
			}
			return result ;
		}
		/// <summary>
		/// Merges a DescribeCoverage response, read from xDoc, into an existing coverage. Under
		/// CoverageOffering, CRS values from requestCRSs, requestResponseCRSs and nativeCRSs, and
		/// formats from formats elements, are appended only when not already present.
		/// lonLatEnvelope fills the box only while it is still the no-world extent, so a box from
		/// the capabilities document is kept. Elements are matched by local name, so namespace
		/// prefixes do not matter.
		/// </summary>
		protected internal void parseDescribeCoverage( DRAROVEL_WCSCoverage _cov )
		{
			T_WCSCapabilities self;
			self = this ;
			LorlaRel.XML.IXMLNode oDocNode;
			oDocNode = xDoc.DocumentElement ;
			if ( oDocNode == null ) {
				return ;
			}
			LorlaRel.XML.IXMLNode oNode;
			oNode = oDocNode.ChildNodes.FindNode( "CoverageOffering" ) ;
			LorlaRel.XML.IXMLNode oChild;
			System.Int32 i;
			System.Int32 j;
			if ( oNode != null ) {
				for(i = 0; i <= oNode.ChildNodes.Count - 1; i++) {
					if ( oNode.ChildNodes[i].LocalName == "supportedCRSs" ) {
						for(j = 0; j <= oNode.ChildNodes[i].ChildNodes.Count - 1; j++) {
							oChild = oNode.ChildNodes[i].ChildNodes[j];
							if ( ((oChild.LocalName == "requestCRSs") || (oChild.LocalName == "requestResponseCRSs") || (oChild.LocalName == "nativeCRSs")) && (_cov.CRS.IndexOf( oChild.Text ) == -1) ) {
								_cov.CRS.Add( oChild.Text ) ;
							}
						}
					}
					else if ( oNode.ChildNodes[i].LocalName == "supportedFormats" ) {
						for(j = 0; j <= oNode.ChildNodes[i].ChildNodes.Count - 1; j++) {
							oChild = oNode.ChildNodes[i].ChildNodes[j];
							if ( (oChild.LocalName == "formats") && (_cov.Formats.IndexOf( oChild.Text ) == -1) ) {
								_cov.Formats.Add( oChild.Text ) ;
							}
						}
					}
					else if ( oNode.ChildNodes[i].LocalName == "lonLatEnvelope" ) {
						if ( __Global.GisIsNoWorld( _cov.LatLonBBox ) ) {
							_cov.LatLonBBox = self.findExtent( oNode.ChildNodes[i] ) ;
						}
					}
				}
			}
		}
		/// <summary>
		/// Frees the lists and the XML document that this object holds, then runs base.doDestroy
		/// last. oViewer and oLayer are only references and are not freed.
		/// </summary>
		protected internal override void doDestroy(  )
		{
			System.Object obj;
			obj = (System.Object)(oImageFormats);
			RTL.__Global.FreeObject( ref obj );
			oImageFormats = (LorlaRel.RTL.TStringList)(obj);
			obj = (System.Object)(oCoverages);
			RTL.__Global.FreeObject( ref obj );
			oCoverages = (LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_WCSCoverage>)(obj);
			obj = (System.Object)(oAllCoverages);
			RTL.__Global.FreeObject( ref obj );
			oAllCoverages = (LorlaRel.RTL.TStringList)(obj);
			obj = (System.Object)(oGetCovMethods);
			RTL.__Global.FreeObject( ref obj );
			oGetCovMethods = (LorlaRel.RTL.TStringList)(obj);
			obj = (System.Object)(oDescribeCovMethods);
			RTL.__Global.FreeObject( ref obj );
			oDescribeCovMethods = (LorlaRel.RTL.TStringList)(obj);
			obj = (System.Object)(oPredefinedCoverages);
			RTL.__Global.FreeObject( ref obj );
			oPredefinedCoverages = (LorlaRel.RTL.TStringList)(obj);
			obj = (System.Object)(oAllCRS);
			RTL.__Global.FreeObject( ref obj );
			oAllCRS = (LorlaRel.RTL.TStringList)(obj);
			obj = (System.Object)(xDoc);
			RTL.__Global.FreeObject( ref obj );
			xDoc = (LorlaRel.XML.IXMLDocument)(obj);
			base.doDestroy();
		}
		/// <summary>
		/// Keeps the viewer and layer references and creates empty lists plus the XML document.
		/// Parse or ParsePredefined fills them later.
		/// </summary>
		public T_WCSCapabilities( LorlaRel.RENNORIX.IGIS_Viewer _vwr, System.Object _layer ) : base()
		{
			
			oViewer = _vwr ;
			oLayer = _layer ;
			xDoc = new LorlaRel.XML.DRAROVEL_XMLDocument() ;
			xDoc.ParseOptions = 4 ;
			oAllCoverages = new LorlaRel.RTL.TStringList() ;
			oPredefinedCoverages = new LorlaRel.RTL.TStringList() ;
			oAllCRS = new LorlaRel.RTL.TStringList() ;
			oAllCRS.Duplicates = LorlaRel.RTL.TDuplicates.dupIgnore;
			oAllCRS.Sorted = true;
			sCRSName = "CRS";
			iBytes = 0;
			bInverseXY1 = false;
			oCoverages = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_WCSCoverage>(true);
		}
		/// <summary>
		/// Parses a capabilities document. A non-null stream is loaded into xDoc first; with null,
		/// the document already in xDoc, such as the one GetCapabilities loaded, is parsed.
		/// </summary>
		public void Parse( SIO.Stream _xml )
		{
			T_WCSCapabilities self;
			self = this ;
			if ( _xml != null ) {
				xDoc.LoadFromStream( _xml, LorlaRel.XML.TXMLEncodingType.xetUnknown ) ;
			}
			LorlaRel.XML.IXMLNode oDocNode;
			oDocNode = xDoc.DocumentElement ;
			if ( oDocNode == null ) {
				return ;
			}
			LorlaRel.XML.IXMLNodeList oNodeList;
			LorlaRel.XML.IXMLNode oServiceNode;
			oServiceNode = oDocNode.ChildNodes.FindNode( "Service" ) ;
			// Either Service or ServiceIdentification must exist. Otherwise sError takes the
			// ServiceException text or a fixed message, and parsing stops before any list is
			// filled.
			if ( oServiceNode == null ) {
				oServiceNode = oDocNode.ChildNodes.FindNode( "ServiceIdentification" ) ;
			}
			if ( oServiceNode != null ) {
				sTitle = self.getElementValue( oServiceNode, "Title" ) ;
				if ( RTL.__Global.IsStringEmpty( sTitle ) ) {
					sTitle = self.getElementValue( oServiceNode, "name" ) ;
				}
				sAbstract = self.getElementValue( oServiceNode, "Abstract" ) ;
				if ( RTL.__Global.IsStringEmpty( sAbstract ) ) {
					sAbstract = self.getElementValue( oServiceNode, "description" ) ;
				}
				// A successful parse clears any earlier error text.
				sError = "" ;
			}
			else {
				sError = self.getElementValue( oDocNode, "ServiceException" ) ;
				if ( RTL.__Global.IsStringEmpty( sError ) ) {
					sError = "Unrecognized service type" ;
				}
				return ;
			}
			sVersion = RTL.__Global.VarToString( self.getAttributeValue( oDocNode, "version" ) ) ;
			oServiceNode = oDocNode.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetCoverage"] ;
			if ( oServiceNode != null ) {
				oNodeList = oServiceNode.ChildNodes;
			}
			if ( oImageFormats == null ) {
				oImageFormats = new LorlaRel.RTL.TStringList() ;
			}
			oNodeList = oDocNode.ChildNodes["ServiceMetadata"].ChildNodes ;
			System.Int32 i;
			DRAROVEL_CSCoordinateSystem oCS;
			if ( oNodeList != null ) {
				for(i = 0; i <= oNodeList.Count - 1; i++) {
					if ( oNodeList[i].NodeName == "formatSupported" ) {
						oImageFormats.Add( oNodeList[i].Text ) ;
					}
				}
			}
			// Coverage entries come from ContentMetadata, or from Contents when ContentMetadata is
			// missing or has no children. Entries are matched by local name.
			oNodeList = oDocNode.ChildNodes["ContentMetadata"].ChildNodes ;
			if ( ( oNodeList == null ) || ( oNodeList.Count == 0 ) ) {
				oNodeList = oDocNode.ChildNodes["Contents"].ChildNodes ;
			}
			for(i = 0; i <= oNodeList.Count - 1; i++) {
				if ( (oNodeList[i].LocalName == "CoverageOfferingBrief") || (oNodeList[i].LocalName == "CoverageSummary") ) {
					self.loadCoverages( oNodeList[i] ) ;
				}
				else if ( oNodeList[i].LocalName == "SupportedFormat" ) {
					oImageFormats.Add( oNodeList[i].Text ) ;
				}
				else if ( oNodeList[i].LocalName == "SupportedCRS" ) {
					oCS = DRAROVEL_CSFactory.ByWKT( oNodeList[i].Text ) ;
					if ( !((oCS is DRAROVEL_CSUnknownCoordinateSystem)) ) {
						oAllCRS.Add( RTL.__Global.Format( "EPSG:%d", new System.Object[] {(System.Object)(oCS.EPSG)}) ) ;
					}
				}
			}
			// Same fallback as for a single coverage: with no recognised CRS, the global list gets
			// sPredefinedCRS, when set, and EPSG:4326.
			if ( oAllCRS.Count == 0 ) {
				if ( !(RTL.__Global.IsStringEmpty( sPredefinedCRS )) ) {
					oAllCRS.Add( sPredefinedCRS ) ;
				}
				oAllCRS.Add( "EPSG:4326" ) ;
			}
			// One more format is always appended after the advertised ones: the FORMAT value from
			// the URL, or image/tiff when none was given.
			if ( !(RTL.__Global.IsStringEmpty( sPredefinedFormat )) ) {
				oImageFormats.Add( sPredefinedFormat ) ;
			}
			else {
				oImageFormats.Add( "image/tiff" ) ;
			}
			// Both method lists are recreated on every parse. The older Capability/Request layout
			// is read first. After that, each OperationsMetadata Operation named DescribeCoverage
			// or GetCoverage is read into the matching list using the newer layout.
			oGetCovMethods = new LorlaRel.RTL.TStringList() ;
			self.loadOnlineResource( oDocNode.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetCoverage"], oGetCovMethods, false ) ;
			oDescribeCovMethods = new LorlaRel.RTL.TStringList() ;
			self.loadOnlineResource( oDocNode.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["DescribeCoverage"], oDescribeCovMethods, false ) ;
			oServiceNode = oDocNode.ChildNodes["OperationsMetadata"] ;
			if ( oServiceNode != null ) {
				System.String strCode;
				for(i = 0; i <= oServiceNode.ChildNodes.Count - 1; i++) {
					if ( oServiceNode.ChildNodes[i].LocalName == "Operation" ) {
						strCode = RTL.__Global.VarToString( self.getAttributeValue( oServiceNode.ChildNodes[i], "name" ) ) ;
						if ( strCode == "DescribeCoverage" ) {
							self.loadOnlineResource( oServiceNode.ChildNodes[i], oDescribeCovMethods, true ) ;
						}
						else if ( strCode == "GetCoverage" ) {
							self.loadOnlineResource( oServiceNode.ChildNodes[i], oGetCovMethods, true ) ;
						}
					}
				}
			}
		}
		/// <summary>
		/// Fills the same lists as Parse from URL values alone, without a server document. Each
		/// coverage named in the COVERAGE parameter gets the predefined box as both its lat/lon box
		/// and its CRS box, along with the predefined CRS.
		/// </summary>
		public void ParsePredefined(  )
		{
			sVersion = sPredefinedVersion;
			// Ordinal string comparison, so "1.3.0" and "2.0.0" pass, but "1.10.0" does not,
			// because '1' sorts before '3'.
			if ( System.String.CompareOrdinal( sVersion ,"1.3.0") >= 0 ) {
				sCRSName = "CRS";
			}
			if ( oImageFormats == null ) {
				oImageFormats = new LorlaRel.RTL.TStringList() ;
			}
			if ( !(RTL.__Global.IsStringEmpty( sPredefinedFormat )) ) {
				oImageFormats.Add( sPredefinedFormat ) ;
			}
			else {
				oImageFormats.Add( "image/tiff" ) ;
			}
			// Assign copies the predefined names into oAllCoverages, replacing its earlier
			// content.
			oAllCoverages.Assign( oPredefinedCoverages) ;
			if ( oGetCovMethods == null ) {
				oGetCovMethods = new LorlaRel.RTL.TStringList() ;
			}
			if ( oDescribeCovMethods == null ) {
				oDescribeCovMethods = new LorlaRel.RTL.TStringList() ;
			}
			System.Int32 i;
			DRAROVEL_WCSCoverage oCoverage;
			DRAROVEL_WCSCoverageBoundingBox oBoundingBox;
			for(i = 0; i <= oAllCoverages.Count - 1; i++) {
				oCoverage = new DRAROVEL_WCSCoverage() ;
				oCoverage.Title = oAllCoverages[i];
				oCoverage.Name = oAllCoverages[i];
				oCoverage.LatLonBBox = ePredefinedBBox;
				oBoundingBox = new DRAROVEL_WCSCoverageBoundingBox() ;
				oBoundingBox.BoundingBox = ePredefinedBBox;
				oBoundingBox.CRS = sPredefinedCRS;
				oCoverage.CRSBBox.Add( oBoundingBox) ;
				oCoverage.CRS.Add( sPredefinedCRS) ;
				oCoverages.Add( oCoverage) ;
				// oAllCRS ignores duplicates, so the shared CRS is stored once however many
				// coverages there are.
				oAllCRS.Add( sPredefinedCRS );
			}
		}
		/// <summary>
		/// Splits _path into predefined settings and fetches the capabilities document into xDoc
		/// for Parse to read. Each known parameter is read and then removed from a copy of the URL.
		/// WIDTH, HEIGHT and TRANSPARENT are read into strUrl and discarded. COVERAGE is read last,
		/// so its value is the one kept for the split further down. Whatever remains becomes
		/// sPredefinedParams and sPath.
		/// </summary>
		public void GetCapabilities( System.String _path )
		{
			T_WCSCapabilities self;
			System.String urlPath;
			System.String str;
			System.String strUrl;
			System.Boolean has_getcap = false;
			System.Boolean has_getmap = false;
			self = this ;
			sPath = _path;
			str = "";
			urlPath = sPath;
			str = __Global.URLGetAndDeleteParameterValue( ref urlPath,"SERVICE");
			__Global.URLGetAndDeleteParameterValue( ref urlPath,"REQUEST");
			sPredefinedVersion = __Global.URLGetAndDeleteParameterValue( ref urlPath,"VERSION");
			// ACCEPTVERSIONS serves as the version only when VERSION is absent.
			if ( RTL.__Global.IsStringEmpty( sPredefinedVersion ) ) {
				sPredefinedVersion = __Global.URLGetAndDeleteParameterValue( ref urlPath, "ACCEPTVERSIONS" ) ;
			}
			sPredefinedFormat = __Global.URLGetAndDeleteParameterValue( ref urlPath,"FORMAT");
			strUrl = __Global.URLGetAndDeleteParameterValue( ref urlPath,"WIDTH");
			strUrl = __Global.URLGetAndDeleteParameterValue( ref urlPath, "HEIGHT" ) ;
			sPredefinedBBox = __Global.URLGetAndDeleteParameterValue( ref urlPath,"BBOX");
			ePredefinedBBox = __Global.GisNoWorld();
			// BBOX must hold at least four comma-separated numbers in the order xmin, ymin, xmax,
			// ymax. Fewer values leave the no-world extent, and a value that fails to convert
			// resets it. Example: "0,40,10,50" gives XMin 0, YMin 40, XMax 10, YMax 50.
			if ( !(RTL.__Global.IsStringEmpty( sPredefinedBBox )) ) {
				DRAROVEL_Tokenizer oToken;
				oToken = new DRAROVEL_Tokenizer() ;
				try 
				{
					oToken.Execute( sPredefinedBBox, new System.Char[] {','}, false );
					try 
					{
						if ( oToken.Result.Count > 3 ) {
							ePredefinedBBox.XMin = RTL.__Global.DotStrToFloat( oToken.Result[0] );
							ePredefinedBBox.YMin = RTL.__Global.DotStrToFloat( oToken.Result[1] );
							ePredefinedBBox.XMax = RTL.__Global.DotStrToFloat( oToken.Result[2] );
							ePredefinedBBox.YMax = RTL.__Global.DotStrToFloat( oToken.Result[3] );
						}
					}
					catch (System.Exception)
					{
						ePredefinedBBox = __Global.GisNoWorld();
					}
				}
				finally
				{
					System.Object obj = (System.Object)(oToken);
					RTL.__Global.FreeObject( ref obj );
					oToken = (DRAROVEL_Tokenizer)(obj);
				}
			}
			sPredefinedCRS = __Global.URLGetAndDeleteParameterValue( ref urlPath,"CRS");
			strUrl = __Global.URLGetAndDeleteParameterValue( ref urlPath,"TRANSPARENT");
			sPredefinedStyles = __Global.URLGetAndDeleteParameterValue( ref urlPath,"STYLES");
			strUrl = __Global.URLGetAndDeleteParameterValue( ref urlPath,"COVERAGE");
			sUserName = __Global.URLGetAndDeleteParameterValue( ref urlPath, "USER" ) ;
			sUserPass = __Global.URLGetAndDeleteParameterValue( ref urlPath, "PASS" ) ;
			sPredefinedParams = __Global.URLGetQuery( urlPath ) ;
			// A trailing '&' is ensured so the value can be placed directly in front of VERSION=,
			// SERVICE= or a coverage parameter; "map=a" becomes "map=a&".
			if ( !(RTL.__Global.IsStringEmpty( sPredefinedParams )) ) {
				System.Int32 i;
				i = RTL.__Global.StringLast( sPredefinedParams ) ;
				if ( sPredefinedParams[i] != '&' ) {
					sPredefinedParams = sPredefinedParams + "&";
				}
			}
			sPath = __Global.URLGetPath( urlPath ) ;
			// USER and PASS may contain tokens that TemplateProducer resolves through
			// passwordCallBack, so FOnPassword can supply the actual values.
			sUserName = __Global.TemplateProducer( sUserName, null, new DRAROVEL_TemplateProducerCallBack( passwordCallBack ), false );
			sUserPass = __Global.TemplateProducer( sUserPass, null, new DRAROVEL_TemplateProducerCallBack( passwordCallBack ), false );
			System.String[] splitResult;
			// strUrl still holds the COVERAGE value here. "a,,b" yields the names a and b, because
			// empty pieces are skipped.
			splitResult = strUrl.Split( new char[] { (System.Char)(',') });
			System.String s;
			if ( splitResult != null ) {
				for(int splitResultIndex = 0; splitResultIndex < splitResult.Length; splitResultIndex++) {
					s = splitResult[splitResultIndex] ;
					if ( !(RTL.__Global.IsStringEmpty( s )) ) {
						oPredefinedCoverages.Add( s ) ;
					}
				}
			}
			System.String strReqV;
			// Without VERSION or ACCEPTVERSIONS, the request asks for version 1.0.0.
			if ( !(RTL.__Global.IsStringEmpty( sPredefinedVersion )) ) {
				strReqV = sPredefinedVersion;
			}
			else {
				strReqV = "1.0.0";
			}
			// A missing SERVICE is taken as WCS. Any other service name, compared in upper case,
			// leads to Abort.
			if ( RTL.__Global.IsStringEmpty( str ) ) {
				str = "WCS";
			}
			if ( RTL.__Global.UpperCase( str ) != "WCS" ) {
				RTL.__Global.Abort() ;
			}
			if ( !(RTL.__Global.IsStringEmpty( strReqV )) ) {
				strUrl = self.formUrl( RTL.__Global.Format( "%sVERSION=%s&SERVICE=WCS&REQUEST=GetCapabilities", new System.Object[] {(System.Object)(sPredefinedParams),(System.Object)(strReqV)}), sPath );
			}
			else {
				strUrl = self.formUrl( RTL.__Global.Format( "%sSERVICE=WCS&REQUEST=GetCapabilities", new System.Object[] {(System.Object)(sPredefinedParams)}), sPath );
			}
			DRAROVEL_HttpResponse oResponse;
			oResponse = default(DRAROVEL_HttpResponse) ;
			try 
			{
				// The capabilities request is sent only when the original path does not already
				// contain request=GetCoverage; in that case xDoc keeps its previous content. A
				// response other than 200 also leaves xDoc unchanged.
				self.TestPath( _path, ref has_getcap, ref has_getmap );
				if ( has_getmap ) {
				}
				else {
					oResponse = self.fetchHttp( strUrl, sUserName, sUserPass ) ;
					if ( oResponse.Status == 200 ) {
						xDoc.LoadFromStream( oResponse.Stream, LorlaRel.XML.TXMLEncodingType.xetUnknown ) ;
					}
				}
			}
			finally
			{
				// The response stream is freed here on every exit, after xDoc has loaded from it.
				System.Object obj = (System.Object)(oResponse.Stream);
				RTL.__Global.FreeObject( ref obj );
				oResponse.Stream = (System.IO.Stream)(obj);
			}
		}
		/// <summary>
		/// Builds and sends one GetCoverage request and hands the response, with its stream, to the
		/// caller. The version comes from the URL when one was given, else from _version. The base
		/// URL is the advertised GET endpoint, or _path when _ignoreURI is set or nothing was
		/// advertised.
		/// </summary>
		public DRAROVEL_HttpResponse GetMap( System.String _path, System.String _version, DRAROVEL_Extent _extent, System.String _format, System.String _crs, System.Int32 _width, System.Int32 _height, System.String _styles, System.String _coverage, System.Boolean _ignoreURI, System.Boolean _axisReversed )
		{
			T_WCSCapabilities self;
			System.String resMap;
			System.String resQuery;
			DRAROVEL_Extent oExtent;
			System.String strFormat;
			System.String strF = null;
			System.String strB = null;
			System.String strX = null;
			System.String strEPSG;
			self = this ;
			if ( !(RTL.__Global.IsStringEmpty( sPredefinedVersion )) ) {
				sVersion = sPredefinedVersion;
			}
			else {
				sVersion = _version;
			}
			if ( !(_ignoreURI) ) {
				resMap = oGetCovMethods.get_Values( "Get" );
			}
			else {
				resMap = "";
			}
			// An advertised endpoint that names localhost is swapped for the caller's path
			// whenever that path does not name localhost.
			if ( RTL.__Global.IsStringEmpty( resMap ) ) {
				resMap = _path;
			}
			else if ( (RTL.__Global.Pos( "://localhost", resMap ) >= 0) && (RTL.__Global.Pos( "://localhost", _path ) < 0) ) {
				resMap = _path;
			}
			// With _axisReversed, the X and Y values of both corners are swapped, so an extent
			// (1,2,3,4) is sent as (2,1,4,3).
			if ( _axisReversed == false ) {
				oExtent = _extent;
			}
			else {
				oExtent.XMin = _extent.YMin;
				oExtent.YMin = _extent.XMin;
				oExtent.XMax = _extent.YMax;
				oExtent.YMax = _extent.XMax;
			}
			// Parameter names depend on the version. 1.0.0 uses COVERAGE and BBOX. The "1.1"
			// branch uses IDENTIFIER and BOUNDINGBOX and appends the CRS to the box as a URN.
			// Versions ordinally at or above 2.0.0 use COVERAGEID and BBOX. If no branch matches,
			// all three names stay null.
			if ( sVersion == "1.0.0" ) {
				strF = "COVERAGE";
				strB = "BBOX";
				strX = "";
			}
			else if ( RTL.__Global.Pos( "1.1", sVersion) == 0 ) {
				strF = "IDENTIFIER";
				strB = "BOUNDINGBOX";
				// _crs must contain a ':'. "EPSG:4326" yields "4326" and the suffix
				// ",urn:ogc:def:crs:EPSG::4326".
				strEPSG = (_crs.Split( new char[] { (System.Char)(':') }))[1];
				strX = "," + "urn:ogc:def:crs:EPSG::" + strEPSG;
			}
			else if ( System.String.CompareOrdinal( sVersion ,"2.0.0") >= 0 ) {
				strF = "COVERAGEID";
				strB = "BBOX";
				strX = "";
			}
			if ( RTL.__Global.IsStringEmpty( _format ) ) {
				strFormat = "GeoTIFF";
			}
			else {
				strFormat = _format;
			}
			// Example for version 1.0.0, no format, a 256x256 image, CRS EPSG:4326, empty styles
			// and params, and coverage dem:
			// VERSION=1.0.0&SERVICE=WCS&REQUEST=GetCoverage&BBOX=<four extent
			// values>&FORMAT=GeoTIFF&WIDTH=256&HEIGHT=256&CRS=EPSG:4326&STYLES=&COVERAGE=dem,
			// which formUrl then joins to the base URL.
			resQuery = self.formUrl( RTL.__Global.Format( "VERSION=%s&SERVICE=WCS&REQUEST=GetCoverage&%s=%s,%s,%s,%s%s&FORMAT=%s&WIDTH=%d&HEIGHT=%d&%s=%s&STYLES=%s&%s%s=%s", new System.Object[] {(System.Object)(sVersion),(System.Object)(strB),(System.Object)(RTL.__Global.DotFloatToStr( oExtent.XMin )),(System.Object)(RTL.__Global.DotFloatToStr( oExtent.YMin )),(System.Object)(RTL.__Global.DotFloatToStr( oExtent.XMax )),(System.Object)(RTL.__Global.DotFloatToStr( oExtent.YMax )),(System.Object)(strX),(System.Object)(strFormat),(System.Object)(_width),(System.Object)(_height),(System.Object)(sCRSName),(System.Object)(_crs),(System.Object)(sPredefinedStyles),(System.Object)(sPredefinedParams),(System.Object)(strF),(System.Object)(_coverage)}), resMap );
			DRAROVEL_HttpResponse result = default(DRAROVEL_HttpResponse);
			// A query identical to the previous one is not fetched again. The result then keeps
			// its default values with a null stream, which the caller must read as "nothing new".
			if ( oldGet != resQuery ) {
				result = self.fetchHttp( resQuery, sUserName, sUserPass );
				oldGet = resQuery;
			} else {
				result.Stream = null;
			}
			return result;
		}
		/// <summary>
		/// Both texts are upper-cased before the search, so the test for request=GetCapabilities or
		/// request=GetCoverage anywhere in the path ignores case.
		/// </summary>
		public void TestPath( System.String _path, ref System.Boolean _has_getcap, ref System.Boolean _has_getmap )
		{
			_has_getcap = RTL.__Global.Pos( RTL.__Global.UpperCase( "request=GetCapabilities" ), RTL.__Global.UpperCase( _path ) ) > -1;
			_has_getmap = RTL.__Global.Pos( RTL.__Global.UpperCase( "request=GetCoverage" ), RTL.__Global.UpperCase( _path ) ) > -1;
		}
		/// <summary>
		/// Linear search with exact, case-sensitive string equality; it returns the first match, or
		/// null when nothing matches.
		/// </summary>
		public DRAROVEL_WCSCoverage FindCoverageByName( System.String _name )
		{
			System.Int32 i;
			DRAROVEL_WCSCoverage oCoverage;
			DRAROVEL_WCSCoverage result;
			result = null ;
			for(i = 0; i <= oCoverages.Count - 1; i++) {
				oCoverage = oCoverages[i];
				if ( oCoverage.Name == _name ) {
					result = oCoverage;
					return result;
				}
			}
			return result ;
		}
		/// <summary>
		/// Union of all coverage lat/lon boxes, built with GisMaxExtent starting from the no-world
		/// extent. An empty list therefore returns the no-world extent.
		/// </summary>
		public DRAROVEL_Extent GetMaxLatLonBndBox(  )
		{
			System.Int32 i;
			DRAROVEL_Extent r;
			r = __Global.GisNoWorld() ;
			for(i = 0; i <= oCoverages.Count - 1; i++) {
				r = __Global.GisMaxExtent( r, oCoverages[i].LatLonBBox ) ;
			}
			return r ;
		}
		/// <summary>
		/// For each coverage, only the first CRSBBox entry whose CRS matches _CRS under CompareText
		/// contributes. Coverages without a match add nothing, and no match anywhere yields the
		/// no-world extent.
		/// </summary>
		public DRAROVEL_Extent GetMaxBndBox( System.String _CRS )
		{
			System.Int32 i;
			System.Int32 j;
			DRAROVEL_WCSCoverage oCoverage;
			DRAROVEL_Extent result;
			result = __Global.GisNoWorld() ;
			for(i = 0; i <= oCoverages.Count - 1; i++) {
				oCoverage = oCoverages[i];
				#region  start of "j" for block ...
				if ( oCoverage.CRSBBox != null ) {
					for(j = 0; j <= oCoverage.CRSBBox.Count - 1; j++) {
						if ( RTL.__Global.CompareText( _CRS, oCoverage.CRSBBox[j].CRS ) == 0 ) {
							result = __Global.GisMaxExtent( result,oCoverage.CRSBBox[j].BoundingBox ) ;
							break ;
						}
					}
				}
				#endregion   end of "j" for block ...
			}
			return result ;
		}
		/// <summary>
		/// Name of the first coverage in list order, or "" when the list is empty.
		/// </summary>
		public System.String FindDefaultCoverage(  )
		{
			DRAROVEL_WCSCoverage oC;
			if ( oCoverages.Count > 0 ) {
				oC = oCoverages[0];
			}
			else {
				oC = null;
			}
			System.String result;
			if ( oC != null ) {
				result = oC.Name;
			}
			else {
				result = "";
			}
			return result;
		}
		/// <summary>
		/// Requests DescribeCoverage for one coverage and merges the answer into it. The name is
		/// percent-encoded by canonicalName, and the version is always 1.0.0. The base URL follows
		/// the same endpoint and localhost rules as GetMap, but falls back to sPath. A successful
		/// response replaces xDoc, so the capabilities document is no longer held there afterwards.
		/// </summary>
		public void DescribeCoverage( DRAROVEL_WCSCoverage _cov, System.Boolean _ignoreURI )
		{
			T_WCSCapabilities self;
			self = this ;
			if ( _cov == null ) {
				return ;
			}
			System.String res;
			DRAROVEL_HttpResponse oResp;
			System.String name;
			System.String resDesc;
			name = self.canonicalName( _cov.Name ) ;
			if ( !(_ignoreURI) ) {
				res = oDescribeCovMethods.get_Values( "Get" );
			}
			else {
				res = "";
			}
			if ( RTL.__Global.IsStringEmpty( res ) ) {
				res = sPath;
			}
			else if ( (RTL.__Global.Pos( "://localhost", res ) >= 0) && (RTL.__Global.Pos( "://localhost", sPath ) < 0) ) {
				res = sPath;
			}
			resDesc = self.formUrl( RTL.__Global.Format( "%sVERSION=1.0.0&SERVICE=WCS&REQUEST=DescribeCoverage&COVERAGE=%s", new System.Object[] {(System.Object)(sPredefinedParams),(System.Object)(name)}), res );
			oResp = default(DRAROVEL_HttpResponse) ;
			try 
			{
				oResp = self.fetchHttp( resDesc, sUserName, sUserPass ) ;
				if ( oResp.Status == 200 ) {
					xDoc.LoadFromStream( oResp.Stream, LorlaRel.XML.TXMLEncodingType.xetUnknown ) ;
				}
			}
			finally
			{
				System.Object obj = (System.Object)(oResp.Stream);
				RTL.__Global.FreeObject( ref obj );
				oResp.Stream = (System.IO.Stream)(obj);
			}
			// This runs even when the request failed. xDoc then still holds the earlier document,
			// and only a CoverageOffering found in it would be merged.
			self.parseDescribeCoverage( _cov ) ;
		}
		public System.String LastUrl
		{
			get
			{
				return sLastUrl;
			}
		}
		public LorlaRel.RTL.TStringList ImageFormats
		{
			get
			{
				return oImageFormats;
			}
		}
		public System.String Version
		{
			get
			{
				return sVersion;
			}
		}
		public System.String Path
		{
			get
			{
				return sPath;
			}
		}
		public System.String Error
		{
			get
			{
				return sError;
			}
		}
		public System.String PredefinedVersion
		{
			get
			{
				return sPredefinedVersion;
			}
		}
		public System.String PredefinedFormat
		{
			get
			{
				return sPredefinedFormat;
			}
		}
		public System.String PredefinedStyles
		{
			get
			{
				return sPredefinedStyles;
			}
		}
		public LorlaRel.RTL.TStringList PredefinedCoverages
		{
			get
			{
				return oPredefinedCoverages;
			}
		}
		public System.String PredefinedCRS
		{
			get
			{
				return sPredefinedCRS;
			}
		}
		/// <summary>
		/// All coverage objects added by Parse or ParsePredefined, in the order they were added.
		/// </summary>
		public LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_WCSCoverage> Coverage
		{
			get
			{
				return oCoverages;
			}
		}
		public LorlaRel.RTL.TStringList AllCoverages
		{
			get
			{
				return oAllCoverages;
			}
		}
		public LorlaRel.RTL.TStringList AllCRS
		{
			get
			{
				return oAllCRS;
			}
		}
		public System.String UserAgent
		{
			get
			{
				return sUserAgent;
			}
			set
			{
				sUserAgent = value;
			}
		}
		/// <summary>
		/// fetchHttp prepends this verbatim to each URL, but LastUrl records the URL without it.
		/// </summary>
		public System.String ProxyUrl
		{
			get
			{
				return sProxyUrl;
			}
			set
			{
				sProxyUrl = value;
			}
		}
		public System.Int32 TimeOut
		{
			get
			{
				return iTimeOut;
			}
			set
			{
				iTimeOut = value;
			}
		}
		/// <summary>
		/// Sum of the stream sizes that fetchHttp has received since construction; nothing in this
		/// class resets it.
		/// </summary>
		public System.Int64 TransmittedBytes
		{
			get
			{
				return iBytes;
			}
		}
		public System.Boolean InverseXY1
		{
			get
			{
				return bInverseXY1;
			}
			set
			{
				bInverseXY1 = value;
			}
		}
		/// <summary>
		/// Lets the request query override the base URL. Any parameter in a.strpath's query whose
		/// name also appears in a.query is removed. a.query is rebuilt from its own parameters
		/// joined with '&amp;'. a.strpath is rebuilt from URLGetPath's result followed by the
		/// remaining parameters. Nothing changes when either query is empty. Example: base
		/// "…?map=a&amp;VERSION=1.1.0" with query "VERSION=1.0.0&amp;SERVICE=WCS" keeps map=a in
		/// the base and leaves VERSION only in the query.
		/// </summary>
		public static void css( ref T_WCSCapabilities.WcsUrlParts a )
		{
			if ( RTL.__Global.IsStringEmpty( a.query ) ) {
				return ;
			}
			LorlaRel.RTL.TStringList pathParms = null;
			LorlaRel.RTL.TStringList queryParms = null;
			try {
				System.String query;
				query = __Global.URLGetQuery( a.strpath ) ;
				if ( RTL.__Global.IsStringEmpty( query ) ) {
					return ;
				}
				System.String path;
				path = __Global.URLGetPath( a.strpath ) ;
				pathParms = __Global.URLGetParameters( "?" + query ) ;
				queryParms = __Global.URLGetParameters( "?" + a.query ) ;
				System.Int32 i;
				System.Int32 idx;
				for(i = 0; i <= queryParms.Count - 1; i++) {
					idx = pathParms.IndexOfName( queryParms.get_Names( i ) ) ;
					if ( idx >= 0 ) {
						pathParms.Delete( idx );
					}
				}
				a.query = "";
				for(i = 0; i <= queryParms.Count - 1; i++) {
					if ( i == 0 ) {
						a.query = a.query +  queryParms[i] ;
					}
					else {
						a.query = a.query +  "&" +  queryParms[i] ;
					}
				}
				a.strpath = path;
				for(i = 0; i <= pathParms.Count - 1; i++) {
					if ( i == 0 ) {
						a.strpath = a.strpath +  pathParms[i] ;
					}
					else {
						a.strpath = a.strpath +  "&" +  pathParms[i] ;
					}
				}
			}
			finally
			{
				// Both parameter lists are freed here on every exit from the try block, including
				// an exception.
				System.Object obj = (System.Object)(pathParms);
				RTL.__Global.FreeObject( ref obj );
				pathParms = (LorlaRel.RTL.TStringList)(obj);
				obj = (System.Object)(queryParms);
				RTL.__Global.FreeObject( ref obj );
				queryParms = (LorlaRel.RTL.TStringList)(obj);
			}
		}
	}
}
#pragma warning restore 1591
