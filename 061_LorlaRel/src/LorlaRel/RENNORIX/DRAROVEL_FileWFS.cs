/*
 * Talks to a WFS server over HTTP and keeps the list of feature types it offers. Load moves the
 * recognised parameters out of the given URL into fields. It then either fetches and parses a
 * GetCapabilities document into DRAROVEL_WFSFeature entries or, when the URL is itself a
 * GetFeature request, builds entries from its TYPENAME list. Later calls look features up by name
 * in that shared list. They build a GetFeature URL, start a WFSRequestThread that uses it, fetch a
 * DescribeFeatureType stream, or convert stored WGS 84 boxes to a requested EPSG system. Load must
 * run first, since all of these read the feature list and the parameters it sets.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.Runtime.CompilerServices;
	using LorlaRel.RTL;
	using LorlaRel.XML;

	/// <summary>
    ///   WFS Data access. For internal use only.
    /// </summary>
	public class DRAROVEL_FileWFS : DRAROVEL_ObjectDisposable
	{
		#region RoughSerializableStruct

		/// <summary>
		/// Carries a URL split into a path part and a query part; it is passed by reference to
		/// mergeUrlQuery, which rewrites both fields in place.
		/// </summary>
		internal struct TUrlSegment
		{
			public string query;
			public string spath;
		}

		#endregion RoughSerializableStruct

		#region Private

			/// <summary>
			/// Service URL as given to Load, with each recognised query parameter removed by
			/// parseParameters; it is the base for every URL prepareUrl builds.
			/// </summary>
			internal string       FPath            ;
			internal string       FUserAgent       ;
			internal string       FProxyUrl        ;
			internal string       FVersion         ;
			internal TStringList  FServiceInfo     ;
			internal TStringList  FDataFormats     ;
			internal string       FError           ;
			internal TStringList  FPredefinedLayers;
			internal string       FPredefinedSRS   ;
			internal int          FTimeOut         ;
			internal bool         FPagingEnabled   ;
			internal int          FMaxFeatures     ;
			internal int          FPageSize        ;
			internal bool         FQueryStructure  ;
			/// <summary>
			/// Holds FMaxFeatures while QueryStructure forces it to 1, so that clearing
			/// QueryStructure can restore it.
			/// </summary>
			internal int          FSavedMaxFeatures;
            internal IXMLDocument FXmlDoc          ;
			internal object       FLayer           ;
			internal IGIS_Viewer  FViewer          ;
			/// <summary>
			/// Owns the DRAROVEL_WFSFeature entries; Load clears it and doDestroy frees it, and
			/// every reader casts its items to DRAROVEL_WFSFeature.
			/// </summary>
			internal TObjectList<object> FFeatures ;
			/// <summary>
			/// Working error text filled during readCapabilities and parseCapabilities; it reaches
			/// FError, and so the Error property, only at the end of readCapabilities.
			/// </summary>
			internal string       FLastError       ;
			/// <summary>
			/// These fields hold the raw values parseParameters took from the Load URL; an empty
			/// value means the parameter was absent, and buildGetFeatureUrl writes them back in its
			/// own order.
			/// </summary>
			internal string       FVersionParam    ;
			internal string       FBBoxParam       ;
			internal string       FFilterParam     ;
			internal string       FCqlFilterParam  ;
			internal string       FStartIndexParam ;
			internal string       FMaxFeaturesParam;
			internal string       FOutputFormatParam;
			internal bool         FAxisOrderIgnored;
			internal bool         FBBoxIgnored     ;
			internal bool         FAxisOrderReversed;
			internal string       FExtentOrder     ;
			internal DRAROVEL_TemplateProducerEvent FPasswordEvent;
			/// <summary>
			/// When it has entries, the axis and extent options are read from this list instead of
			/// from the URL.
			/// </summary>
			internal TStringList  FMetadata        ;
			internal string       FUser            ;
			internal string       FPass            ;

			/// <summary>
			/// Wraps the RTL FreeObject for a typed reference: the value is passed as object,
			/// freed, and cast back, so the caller's variable receives whatever FreeObject leaves
			/// in it.
			/// </summary>
			private static void freeObject<T>(
				ref T _obj
			) where T : class
			{
				object obj = _obj;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				_obj = (T)obj;
			}

			internal int fget_FeaturesCount(
				)
			{
				int ret = FFeatures.Count;
				return ret;
			}

			/// <summary>
			/// Looks a feature up by position or by name. An ordinal argument is range-checked and
			/// yields null outside 0..Count-1. Any other value is turned into a string and compared
			/// with each Name in order, giving the first match or null.
			/// </summary>
			internal DRAROVEL_WFSFeature fget_Feature (
				object _indexOrName
			) {
				int p;
				DRAROVEL_WFSFeature ret = null;

				if ( LorlaRel.RTL.__Global.VarIsOrdinal( _indexOrName ) ) {
					p = LorlaRel.RTL.__Global.VarToInt32( _indexOrName );
					if ((p >= 0) && (p < FFeatures.Count)) {
						ret = (DRAROVEL_WFSFeature)(FFeatures[p]);
					}
				}
				else {
					// The bound is precomputed as Count and the do-while runs only when Count is
					// at least one, so an empty list skips the body.
					var control_4 = (int)(FFeatures.Count - 1);
					p = 0;
					if ( p <= control_4) {
						control_4++;
						do {
							if ((((DRAROVEL_WFSFeature)(FFeatures[p])).Name == LorlaRel.RTL.__Global.VarToString( _indexOrName ))) {
								ret = (DRAROVEL_WFSFeature)(FFeatures[p]);
								break;
							}
							p += 1;
						} while (p != control_4);
					}
				}
				return ret;
			}

			/// <summary>
			/// Parses the BBOX parameter as four comma-separated dot-decimal numbers in XMin, YMin,
			/// XMax, YMax order: "10,20,30,40" gives the extent from 10,20 to 30,40. With a fifth
			/// element such as a CRS name the count is 5, so the no-world extent is returned. Parse
			/// failures are swallowed and also give no-world.
			/// </summary>
			internal DRAROVEL_Extent fget_PredefinedBox(
				)
			{
				DRAROVEL_Tokenizer p = default;

				var ret = __Global.GisNoWorld(
									);
				try {
					if ( !LorlaRel.RTL.__Global.IsStringEmpty( FBBoxParam ) ) {
						p = new DRAROVEL_Tokenizer(
							);
						try {
							p.Execute( FBBoxParam, new char[]{ ',' }, false );
							if ((p.Result.Count == 4)) {
								ret = __Global.GisExtent(
								LorlaRel.RTL.__Global.DotStrToFloat( p.Result[0] ),
								LorlaRel.RTL.__Global.DotStrToFloat( p.Result[1] ),
								LorlaRel.RTL.__Global.DotStrToFloat( p.Result[2] ),
								LorlaRel.RTL.__Global.DotStrToFloat( p.Result[3] ));
							}
						}
						finally {
							freeObject( ref p );
						}
					}
				}
				catch ( Exception ) {
				}
				return ret;
			}

			/// <summary>
			/// Turning the flag on stores the current FMaxFeatures and limits it to 1; turning it
			/// off puts the stored value back.
			/// </summary>
			internal void fset_QueryStructure (
				bool _structure
			) {
				FQueryStructure = _structure;
				if ( _structure ) {
					FSavedMaxFeatures = FMaxFeatures;
					FMaxFeatures = 1;
				}
				else {
					FMaxFeatures = FSavedMaxFeatures;
				}
			}

			/// <summary>
			/// Returns the text of the first direct child of _node with this name. A null node
			/// gives null and a missing child an empty string, so callers that append the result
			/// keep their list positions.
			/// </summary>
			internal string getNodeValue (
				IXMLNode _node,
				string _attrib_name
			) {
				IXMLNode att = default;
				string ret = default;

				if ( _node == null ) {
					return ret;
				}
				att = _node.ChildNodes.FindNode( _attrib_name );
				if ( att != null )
				{
					ret = att.Text;
				}
				else {
					ret = "";
				}
				return ret;
			}

			/// <summary>
			/// Like getNodeValue, but reads attribute _attrib_param of the found child instead of
			/// its text; a null node gives null and a missing child an empty string.
			/// </summary>
			internal string getNodeAttribute (
				IXMLNode _node,
				string _attrib_name,
				string _attrib_param
			) {
				IXMLNode att = default;
				string ret = default;

				if ( _node == null ) {
					return ret;
				}
				att = _node.ChildNodes.FindNode( _attrib_name );
				if ( att != null )
				{
					ret = LorlaRel.RTL.__Global.VarToString( getAttribute(
						att, _attrib_param
					) );
				}
				else {
					ret = "";
				}
				return ret;
			}

			/// <summary>
			/// Returns the attribute text, or the RTL unassigned value when the node is null or
			/// lacks the attribute; callers convert it with VarToString.
			/// </summary>
			internal object getAttribute (
				IXMLNode _node,
				string _attrib
			) {
				IXMLNode att = default;
				object ret = LorlaRel.RTL.__Global.Unassigned();

				if ( _node == null ) {
					return ret;
				}
				att = _node.AttributeNodes.FindNode( _attrib );
				if ( att != null )
				{
					ret = att.Text;
				}
				return ret;
			}

			internal DRAROVEL_HttpResponse fetchUrl(
				string _url,
				string _user,
				string _pass
			) {
				DRAROVEL_HttpResponse ret = default;

				// The proxy URL is joined by plain concatenation, so ProxyUrl followed by the
				// target URL must form the request. The busy callback lets the viewer abort a long
				// download through doBusy.
				ret = DRAROVEL_WebUtils.HttpFetch( FProxyUrl + _url, null, new DRAROVEL_BusyEvent( this.doBusy ), true, FTimeOut, FUserAgent, "",_user,_pass, true);
				return ret;
			}

			/// <summary>
			/// Puts _new_query onto _path. mergeUrlQuery first drops from the path's own query any
			/// parameter the new query also sets. Trailing '?' and then trailing '&amp;' characters
			/// are stripped, and the query is joined with '&amp;' if a '?' remains, otherwise with
			/// '?'. An empty path returns null.
			/// </summary>
			internal string prepareUrl (
				string _new_query,
				string _path
			) {
				TUrlSegment url = default;
				string ret = default;

				if ( LorlaRel.RTL.__Global.IsStringEmpty( _path ) ) {
					return ret;
				}

				url.spath = _path;
				url.query = _new_query;
				mergeUrlQuery( ref url );

				var p = url.spath.Length;

				while ( url.spath[(p + 0) - 1] == '?' ) {
					p -= 1;
					LorlaRel.RTL.__Global.SetLengthStr(ref url.spath, p);
				}

				p = url.spath.Length;
				while ( url.spath[(p + 0) - 1] == '&' ) {
					p -= 1;
					LorlaRel.RTL.__Global.SetLengthStr(ref url.spath, p);
				}

				if (LorlaRel.RTL.__Global.Pos(new string('?', 1), url.spath) > 0)
				{
					ret = url.spath + "&" + url.query;
				}
				else {
					ret = url.spath + "?" + url.query;
				}

				return ret;
			} // prepareUrl

			/// <summary>
			/// Fetches and parses the capabilities document. A URL that already contains
			/// request=GetCapabilities is fetched as given. Otherwise a GetCapabilities query, with
			/// VERSION only when the Load URL had one, is put onto the stripped FPath. A 200
			/// response is loaded into FXmlDoc; any other status turns the response body into
			/// FLastError.
			/// </summary>
			internal void readCapabilities(
				string _path
			) {
				string caps_url = default;
				string version_str = default;

				bool is_query_capabilities = default;
				bool is_query_features = default;
				DRAROVEL_HttpResponse http_response = default ;
				TStringList def_response = default ;

				if (!LorlaRel.RTL.__Global.IsStringEmpty(FVersionParam))
				{
					version_str = FVersionParam;
				}
				else {
					version_str = "";
				}
				if (!LorlaRel.RTL.__Global.IsStringEmpty(version_str))
				{
					caps_url = prepareUrl(LorlaRel.RTL.__Global.Format("VERSION=%s&SERVICE=WFS&REQUEST=GetCapabilities", version_str), FPath);
				}
				else {
					caps_url = prepareUrl("SERVICE=WFS&REQUEST=GetCapabilities", FPath);
				}

				FLastError = "";
				// The stream is cleared before the try so that the finally block frees a null
				// stream rather than an unset one if fetchUrl throws.
				http_response.Stream = null;
				try
				{
					checkRequestType( _path, ref is_query_capabilities, ref is_query_features );

					if ( !is_query_capabilities ) {
						http_response = fetchUrl(
							caps_url ,
							FUser ,
							FPass
						);
					}
					else {
						http_response = fetchUrl(
							_path ,
							FUser ,
							FPass
						);
					}

					if ( http_response.Status == 200) {
						FXmlDoc.LoadFromStream(http_response.Stream, LorlaRel.XML.TXMLEncodingType.xetUnknown);
					}
					else {
						def_response = new TStringList(
							);
						try {
							def_response.LoadFromStream(http_response.Stream );
							FLastError = LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_ERR_SERVER_ERROR ) , def_response.Text );
						}
						finally {
							freeObject( ref def_response );
						}
					}
				}
				finally {
					// The response stream is freed here on both the success and the error path,
					// after it has been read.
					var stream = http_response.Stream;
					freeObject( ref stream );
					http_response.Stream = stream;
				}

				// Parsing runs only when FXmlDoc reports an active document.
				if ( FXmlDoc.Active ) {
					parseCapabilities();
				}

				FError = FLastError;
			} // readCapabilities

			/// <summary>
			/// Moves recognised parameters out of FPath into fields so later URLs can be rebuilt
			/// without repeating them. _path is not read; the work is done on FPath, which Load has
			/// set to the same string.
			/// </summary>
			internal void parseParameters(
				string _path
			) {
				string service_str = default;
				string type_str = default;

				service_str         = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "SERVICE" );
				__Global.URLGetAndDeleteParameterValue( ref this.FPath, "REQUEST" );
				this.FVersionParam  = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "VERSION" );
				this.FBBoxParam     = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "BBOX" );
				this.FCqlFilterParam = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "CQL_FILTER" );
				this.FFilterParam   = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "FILTER" );
				type_str            = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "TYPENAME" );
				FUser               = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "USER" );

				FPass          = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "PASS" );
				FStartIndexParam = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "STARTINDEX" );
				FPredefinedSRS = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "SRSNAME" );
				FMaxFeaturesParam = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "MAXFEATURES" );
				// COUNT is read only when MAXFEATURES is absent. A non-numeric value gives
				// FMaxFeatures 0, which queryFeatureFilter treats as no limit.
				if ( LorlaRel.RTL.__Global.IsStringEmpty( FMaxFeaturesParam ) )
				{
					FMaxFeaturesParam = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "COUNT" );
				}
				FOutputFormatParam = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "OUTPUTFORMAT" );

				if ( !LorlaRel.RTL.__Global.IsStringEmpty( FMaxFeaturesParam ) ) {
					FMaxFeatures = LorlaRel.RTL.__Global.StrToIntDef( FMaxFeaturesParam, 0 );
				}
				else {
					FMaxFeatures = 0;
				}

				// Axis and extent options come from FMetadata when it has entries, otherwise from
				// the URL; paging options are read only in the URL branch. An AxisOrder of "NE"
				// presets the reversed flag, which an explicit AxisOrderReversed value can still
				// override.
				if ( FMetadata.Count > 0 ) {
					var tmp = __Global.LstReadString( FMetadata, "AxisOrder", "" );

					if ( tmp == "NE" ) {
						this.FAxisOrderReversed = true;
					}
					this.FAxisOrderReversed = __Global.LstReadBoolean( FMetadata, "AxisOrderReversed", FAxisOrderReversed );
					this.FAxisOrderIgnored = __Global.LstReadBoolean( FMetadata, "AxisOrderIgnored", FAxisOrderIgnored );
					this.FBBoxIgnored = __Global.LstReadBoolean( FMetadata, "BBoxIgnored", FBBoxIgnored );
					this.FExtentOrder = __Global.LstReadString( FMetadata, "ExtentOrder", "" );
				}
				else {
					var tmp = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "AxisOrder" );

					if ( tmp == "NE" ) {
						this.FAxisOrderReversed = true;
					}
					this.FAxisOrderReversed = __Global.StrToBoolean( __Global.URLGetAndDeleteParameterValue( ref this.FPath, "AxisOrderReversed" ), FAxisOrderReversed );
					this.FAxisOrderIgnored = __Global.StrToBoolean( __Global.URLGetAndDeleteParameterValue( ref this.FPath, "AxisOrderIgnored" ), FAxisOrderIgnored );
					this.FBBoxIgnored = __Global.StrToBoolean( __Global.URLGetAndDeleteParameterValue( ref this.FPath, "BBoxIgnored" ), FBBoxIgnored );
					this.FExtentOrder = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "EXTENTORDER" );

					FPagingEnabled    = __Global.StrToBoolean( __Global.URLGetAndDeleteParameterValue( ref this.FPath, "PAGINGENABLED" ), FPagingEnabled );

					tmp     = __Global.URLGetAndDeleteParameterValue( ref this.FPath, "PAGESIZE" );

					if ( !LorlaRel.RTL.__Global.IsStringEmpty( tmp ) ) {
						FPageSize = LorlaRel.RTL.__Global.StrToIntDef( tmp, FPageSize );
					}
				}

				// Global metadata values and then URL values are applied last, each using the
				// current flag as its default, so a value set later in this sequence wins over an
				// earlier one.
				this.FAxisOrderReversed = __Global.GisMetadataAsBoolean( "DRAROVEL_LayerWFS.AxisOrderReversed", FAxisOrderReversed );
				this.FAxisOrderReversed = __Global.StrToBoolean( __Global.URLGetAndDeleteParameterValue( ref this.FPath, "AxisOrderReversed" ), FAxisOrderReversed );
				this.FAxisOrderIgnored = __Global.GisMetadataAsBoolean( "DRAROVEL_LayerWFS.AxisOrderIgnored", FAxisOrderIgnored );
				this.FBBoxIgnored = __Global.GisMetadataAsBoolean( "DRAROVEL_LayerWFS.BBoxIgnored", FBBoxIgnored );
				this.FAxisOrderIgnored = __Global.StrToBoolean( __Global.URLGetAndDeleteParameterValue( ref this.FPath, "AxisOrderIgnored" ), FAxisOrderIgnored );
				this.FBBoxIgnored = __Global.StrToBoolean( __Global.URLGetAndDeleteParameterValue( ref this.FPath, "BBoxIgnored" ), FBBoxIgnored );

				// User and password may hold template tokens; each token is resolved through
				// passwordCallBack, which asks PasswordEvent when one is set.
				FUser = __Global.TemplateProducer( FUser, null, new DRAROVEL_TemplateProducerCallBack( this.passwordCallBack ), false );
				FPass = __Global.TemplateProducer( FPass, null, new DRAROVEL_TemplateProducerCallBack( this.passwordCallBack ), false );

				// TYPENAME may list several names separated by ';'. They replace the predefined
				// layer list, which is used when Load is given a GetFeature URL.
				DRAROVEL_Tokenizer tok = new DRAROVEL_Tokenizer();
				try
				{
					tok.Execute( type_str, new char[]{ ';' }, false );
					FPredefinedLayers.Assign( tok.Result );
				}
				finally {
					freeObject( ref tok );
				}

				if ( LorlaRel.RTL.__Global.IsStringEmpty( service_str ) )
				{
					service_str = "WFS";
				}
			} // parseParameters

			/// <summary>
			/// Builds one feature per predefined layer name without contacting the server. Each
			/// name serves as Name, Title and Description, SRSNAME as its SRS, and the BBOX
			/// parameter converted to WGS 84 as its box. The version falls back to "1.1.0" when
			/// none was given; _path is not read.
			/// </summary>
			internal void preparePredefinedFeatures(
				string _path
			) {
				this.FVersion = FVersionParam;
				if ( LorlaRel.RTL.__Global.IsStringEmpty( FVersion ) ) {
					FVersion = "1.1.0";
				}

				for (
					var i = 0 ;
					i < FPredefinedLayers.Count ;
					i += 1
				) {
					var feat = new DRAROVEL_WFSFeature(
					);
					feat.Name           = FPredefinedLayers[i];
					feat.Title          = FPredefinedLayers[i];
					feat.Description    = FPredefinedLayers[i];
					feat.DefaultSRS     = FPredefinedSRS;
					feat.ExtentOrder    = this.FExtentOrder;
					// extentToWgs84 reads FPredefinedSRS as WKT; if it cannot be parsed, or no
					// four-value BBOX was given, the box is no-world.
					feat.WGS84BBox      = extentToWgs84( PredefinedBox, FPredefinedSRS );
					FFeatures.Add( feat );
				}
			} // preparePredefinedFeatures

			/// <summary>
			/// Fills FVersion, FServiceInfo, FDataFormats and FFeatures from the loaded
			/// capabilities document; most child elements are matched by local name, so their
			/// namespace prefix does not matter.
			/// </summary>
			internal void parseCapabilities(
				) {
				IXMLNode root           = default;
				IXMLNodeList path       = default;
				IXMLNode path2          = default;
				IXMLNodeList list       = default;

				DRAROVEL_WFSFeature item    = default;

				int i, j, k             = default;
				int m                   = default;
				string att              = default;

				root =  FXmlDoc.DocumentElement;
				if ( root == null) {
					return;
				}

				FVersion = LorlaRel.RTL.__Global.VarToString( getAttribute(
					root,
					"version"
				) );

				var control_10          = (int)(root.ChildNodes.Count - 1);
				i = 0;
				if ( i <= control_10) {
					control_10++;
					do {
						if (root.ChildNodes[i].LocalName == "ServiceIdentification") {
							// Four entries are added in fixed order: Title, Abstract, ServiceType,
							// ServiceTypeVersion. Missing ones become empty strings, so their
							// positions in ServiceInfo stay fixed.
							FServiceInfo.Add( getNodeValue(
								root.ChildNodes[i] ,
								"Title"
							) );
							FServiceInfo.Add( getNodeValue(
								root.ChildNodes[i] ,
								"Abstract"
							) );
							FServiceInfo.Add( getNodeValue(
								root.ChildNodes[i] ,
								"ServiceType"
							) );
							FServiceInfo.Add( getNodeValue(
								root.ChildNodes[i] ,
								"ServiceTypeVersion"
							) );
						}
						else if ( root.ChildNodes[i].LocalName == "OperationsMetadata" ) {
							list = null;
							// The for statement runs once because of the unconditional break at
							// its end and only scopes path. Inside, each GetFeature operation is
							// searched for its outputFormat parameter, and the children of its
							// AllowedValues element become the formats list.
							for ( path = root.ChildNodes[i].ChildNodes ;; ) 
							{
								var control_1          = (int)(path.Count - 1);
								k = 0;
								if ( k <= control_1) {
									control_1++;
									do {
										if ( ( ( path[k].LocalName == "Operation" )
										&& ((LorlaRel.RTL.__Global.VarToString( path[k]["name"] ) == "GetFeature" )))) {

											var control_2         = (int)(path[k].ChildNodes.Count - 1);
											j = 0;
											if ( j <= control_2) {
												control_2++;
												do {
													if ( ( ( path[k].ChildNodes[j].LocalName == "Parameter" )
													&& ((LorlaRel.RTL.__Global.VarToString( path[k].ChildNodes[j]["name"] ) == "outputFormat" )))) {
														list = path[k].ChildNodes[j].ChildNodes["AllowedValues"].ChildNodes;
														break;
													}
													j += 1;
												} while (j != control_2);
											}
										}
										k += 1;
									} while (k != control_1);
								}
								break;
							}

							if ( list != null) {

								var control_3           = (int)(list.Count - 1);
								k = 0;
								if ( k <= control_3) {
									control_3++;
									do {
										FDataFormats.Add( list[k].Text );
										k += 1;
									} while (k != control_3);
								}
							}
						}
						i += 1;
					} while (i != control_10);
				}

				// Without a FeatureTypeList the response is treated as an error and no features
				// are added. FLastError gets the ExceptionText of an Exception child, or the whole
				// root XML when there is no Exception child.
				path2 = root.ChildNodes.FindNode( "FeatureTypeList" );
				if ( path2 != null ) {
					list = path2.ChildNodes;
				}
				else {
					path2 = root.ChildNodes.FindNode( "Exception" );
					if ( path2 != null ) {
						FLastError = getNodeValue(
							path2 ,
							"ExceptionText"
						);
					}
					else {
						FLastError = root.XML;
					}
					return;
				}

				var control_8           = (int)(list.Count - 1);
				i = 0;
				if ( i <= control_8) {
					control_8++;
					do {
						if ( list[i].LocalName == "FeatureType" ) {
							item = new DRAROVEL_WFSFeature(
							);
							item.Name = getNodeValue(
								list[i] ,
								"Name"
							);
							// For a qualified name such as "ns:roads", the text before the first
							// colon is the prefix, and the namespace URL is read from the Name
							// element's "xmlns:ns" attribute.
							m         = LorlaRel.RTL.__Global.Pos( new string (':', 1), item.Name );
							if ( m > 0 ) {
								att              = LorlaRel.RTL.__Global.Copy( item.Name, 0, m - 1 );
								item.NamespaceUrl = getNodeAttribute(
									list[i] ,
									"Name" ,
									"xmlns:" + att
								);
							}
							item.Title = getNodeValue(
								list[i] ,
								"Title"
							);
							item.Description = getNodeValue(
								list[i] ,
								"Abstract"
							);
							// The SRS is taken from DefaultSRS, then SRS, then DefaultCRS; the
							// first non-empty one wins.
							item.DefaultSRS = getNodeValue(
								list[i] ,
								"DefaultSRS"
							);
							if ( LorlaRel.RTL.__Global.IsStringEmpty( item.DefaultSRS ) ) {
								item.DefaultSRS = getNodeValue(
									list[i] ,
									"SRS"
								);
							}
							if ( LorlaRel.RTL.__Global.IsStringEmpty( item.DefaultSRS ) ) {
								item.DefaultSRS = getNodeValue(
									list[i] ,
									"DefaultCRS"
								);
							}
							item.MetadataUrl = getNodeAttribute(
								list[i] ,
								"MetadataURL" ,
								"xlink:href"
							);
							item.ExtentOrder = this.FExtentOrder;
							readBoundingBox(
								list[i] ,
								ref item.WGS84BBox ,
								this.FExtentOrder ,
								item.DefaultSRS
							);
							readOtherSRS(
								list[i] ,
								item.OtherSRS
							);
							FFeatures.Add( item );
						}
						i += 1;
					} while (i != control_8);
				}
			} // parseCapabilities

			/// <summary>
			/// Forces a request with no extra filter text; the result is queryFeatureFilter's.
			/// </summary>
			internal bool queryFeature(
				DRAROVEL_WFSFeature _lyr,
				DRAROVEL_Extent _extent
			) {
				var ret = queryFeatureFilter( _lyr, _extent , "",true);
				return ret;
			}

			/// <summary>
			/// Starts or prepares a GetFeature request for one feature. When _force is set, the
			/// feature is marked as in progress, a URL is built, and a self-freeing
			/// WFSRequestThread is started with it. Otherwise only the URL is built and stored in
			/// LastUrl.
			/// </summary>
			internal bool queryFeatureFilter(
				DRAROVEL_WFSFeature _lyr,
				DRAROVEL_Extent _extent,
				string _filter,
				bool _force
			) {
				global::Internal.WFSRequestThread query_thread = default;
				string url          = default;
				int i               = default;

				// state values 1 and 2 both return at once, so a feature with a request already
				// started or finished is never queried a second time. The first forced call sets
				// the value to 1 below.
				if ( _lyr.state == 2) {
					return true;
				}
				else if ( _lyr.state == 1) {
					return true;
				}

				if ( _force ) {
					_lyr.state = 1;

					// With paging, the page size is capped by what remains of FMaxFeatures. For
					// ReadCount 900, PageSize 500 and MaxFeatures 1000, 1400 is not below 1000, so
					// 100 are asked for. At ReadCount 1000 the count is 0 and false is returned
					// without a request. With no maximum and PageSize 0 the count is -1, which
					// leaves the limit out.
					if ( FPagingEnabled ) {
						if ( FMaxFeatures > 0) {
							if ((_lyr.ReadCount + FPageSize) < FMaxFeatures)
							{
								i = FPageSize;
							}
							else {
								i = FMaxFeatures - (_lyr.ReadCount);
							}
						}
						else {
							i = FPageSize > 0 ? FPageSize : -1;
						}

						if ( i == 0) {
							return false;
						}

						url = buildGetFeatureUrl(
							_lyr.Name ,
							_lyr.NamespaceUrl ,
							_extent ,
							_filter,
							_lyr.StartIndex ,
							i
						);
					}
					else if (FQueryStructure) {
						// QueryStructure asks for a single feature from index 0.
						url = buildGetFeatureUrl(
							_lyr.Name ,
							_lyr.NamespaceUrl ,
							_extent ,
							_filter,
							0 ,
							1
						);
					}
					else {
						url = buildGetFeatureUrl(
							_lyr.Name ,
							_lyr.NamespaceUrl ,
							_extent ,
							_filter,
							-1,
							-1
                        );
					}

					// The thread gets this object, the feature and the URL before Start; with
					// FreeOnTerminate set, this object keeps no reference to it.
					query_thread = new global::Internal.WFSRequestThread( true );
					query_thread.Owner = this;
					query_thread.Feature = _lyr;
					query_thread.Url = url;
					query_thread.FreeOnTerminate = true;
					query_thread.Start(
					);
				}
				else {
					_lyr.LastUrl = buildGetFeatureUrl(
						_lyr.Name ,
						_lyr.NamespaceUrl ,
						_extent ,
						_filter, -1, -1);
				}

				return true;
			} // queryFeatureFilter

			/// <summary>
			/// Builds the GetFeature URL from the stripped FPath. Parameters follow in a fixed
			/// order: type name, one filter, count, start index, SRS name, output format and
			/// namespace. VERSION comes from the Load URL or else from the Version property.
			/// </summary>
			internal string buildGetFeatureUrl(
				string _name,
				string _namespace_url,
				DRAROVEL_Extent _extent,
				string _filter,
				int _start_index,
				int _count
			) {
				string url          = default;
				string version_str  = default;
				Int32 p             = default;
				string prefix       = default;
				string epsg         = default;

				if (!LorlaRel.RTL.__Global.IsStringEmpty(FVersionParam))
				{
					version_str = FVersionParam;
				}
				else {
					version_str = Version;
				}
				if (LorlaRel.RTL.__Global.Pos("HTTP://WWW.OPENGIS.NET/GML/SRS/EPSG.XML#", LorlaRel.RTL.__Global.UpperCase(this.FPredefinedSRS)) == 1 )
				{
					epsg = this.FPredefinedSRS.Substring( 40, (this.FPredefinedSRS.Length ) -( 40 ));
				}
				else if (LorlaRel.RTL.__Global.Pos("HTTP://WWW.OPENGIS.NET/DEF/CRS/EPSG/0/", LorlaRel.RTL.__Global.UpperCase(this.FPredefinedSRS)) == 1 )
				{
					epsg = this.FPredefinedSRS.Substring( 38, (this.FPredefinedSRS.Length ) -( 38 ));
				}
				else {
					epsg = this.FPredefinedSRS;
				}

				url = prepareUrl(LorlaRel.RTL.__Global.Format("SERVICE=WFS&VERSION=%s&REQUEST=GetFeature", version_str), FPath);

				if (version_str == "2.0.0")
				// WFS 2.0: the TYPENAME parameter has been renamed to TYPENAMES.
				{
					url = url + LorlaRel.RTL.__Global.Format("&TYPENAMES=%s", _name);
				}
				else {
					url = url + LorlaRel.RTL.__Global.Format("&TYPENAME=%s", _name);
				}
				// Only one filter is added, in this priority: BBOX from the URL, FILTER,
				// CQL_FILTER, a box built from _extent unless it is no-world or BBoxIgnored is
				// set, and lastly _filter. _filter is appended as is, so it must carry its own
				// leading '&' and parameter name.
				if ( !LorlaRel.RTL.__Global.IsStringEmpty( this.FBBoxParam ) ) {
					url = url + LorlaRel.RTL.__Global.Format("&BBOX=%s", this.FBBoxParam);
				}
				else if (!LorlaRel.RTL.__Global.IsStringEmpty(this.FFilterParam))
				{
					url = url + LorlaRel.RTL.__Global.Format("&FILTER=%s", this.FFilterParam);
				}
				else if (!LorlaRel.RTL.__Global.IsStringEmpty(this.FCqlFilterParam))
				{
					url = url + LorlaRel.RTL.__Global.Format("&CQL_FILTER=%s", __Global.URLEncode( this.FCqlFilterParam ));
				}
				else if (!__Global.GisIsNoWorld(_extent) && !this.FBBoxIgnored)
				{
					url = url + this.buildBBoxParam(_extent);
					if (!version_str.StartsWith("1.0") && !LorlaRel.RTL.__Global.IsStringEmpty(FPredefinedSRS))
					// BBOX in WFS Version 1.0.0 does not have 5th element - EPSG
					{
						url = url + LorlaRel.RTL.__Global.Format(",%s", epsg);
					}
				}
				else if (!LorlaRel.RTL.__Global.IsStringEmpty(_filter))
				{
					url = url + _filter;
				}

				// The MAXFEATURES or COUNT value from the Load URL is used only when _count is 0.
				// A positive _count writes its own value, and a negative one adds no limit. The
				// name is COUNT for "2.0.0" and MAXFEATURES otherwise.
				if ( !LorlaRel.RTL.__Global.IsStringEmpty( FMaxFeaturesParam ) && _count == 0) {
					if (version_str == "2.0.0")
					{
						url = url + LorlaRel.RTL.__Global.Format("&COUNT=%s", FMaxFeaturesParam);
					}
					else {
						url = url + LorlaRel.RTL.__Global.Format("&MAXFEATURES=%s", FMaxFeaturesParam);
					}
				}
				else if (_count > 0)
				{
					if (version_str == "2.0.0")
					{
						url = url + LorlaRel.RTL.__Global.Format("&COUNT=%d", _count);
					}
					else {
						url = url + LorlaRel.RTL.__Global.Format("&MAXFEATURES=%d", _count);
					}
				}

				// Same rule for STARTINDEX: the URL's own value when _count is 0, otherwise
				// _start_index when it is not negative.
				if ( !LorlaRel.RTL.__Global.IsStringEmpty( FStartIndexParam ) && _count == 0) {
					url = url + LorlaRel.RTL.__Global.Format("&STARTINDEX=%s", FStartIndexParam);
				}
				else if (_start_index >= 0)
				{
					url = url + LorlaRel.RTL.__Global.Format("&STARTINDEX=%d", _start_index);
				}

				if ( !LorlaRel.RTL.__Global.IsStringEmpty( FPredefinedSRS ) )
				{
					url = url + LorlaRel.RTL.__Global.Format("&SRSNAME=%s", FPredefinedSRS);
				}

				if ( !LorlaRel.RTL.__Global.IsStringEmpty( FOutputFormatParam ) )
				{
					url = url + LorlaRel.RTL.__Global.Format("&OUTPUTFORMAT=%s", LorlaRel.RENNORIX.__Global.URLEncode( FOutputFormatParam ));
				}

				// A namespace is added only for a prefixed name: NAMESPACES=xmlns(prefix,url) for
				// "2.0.0", NAMESPACE=xmlns(prefix=url) otherwise.
				if ( !LorlaRel.RTL.__Global.IsStringEmpty( _namespace_url ) )
				{
					p = LorlaRel.RTL.__Global.Pos( new string (':', 1), _name );
					if ( p > 0 ) {
						prefix = LorlaRel.RTL.__Global.Copy( _name, 0, p - 1 );
						if (version_str == "2.0.0")
						{
							url = url + LorlaRel.RTL.__Global.Format("&NAMESPACES=xmlns(%s,%s)", prefix, _namespace_url);
						}
						else {
							url = url + LorlaRel.RTL.__Global.Format("&NAMESPACE=xmlns(%s=%s)", prefix, _namespace_url);
						}
					}
				}

				var retValue = url;

				return retValue;
			} // buildGetFeatureUrl

			/// <summary>
			/// Formats the extent with dot decimals, swapping X and Y when IsAxisReversed is true:
			/// XMin 1, YMin 2, XMax 3, YMax 4 gives "&amp;BBOX=1,2,3,4", or "&amp;BBOX=2,1,4,3"
			/// when reversed.
			/// </summary>
			internal string buildBBoxParam(
				DRAROVEL_Extent _extent
			) {
				string bbox         = default;

				if ( !IsAxisReversed() ) {
					bbox = LorlaRel.RTL.__Global.Format("&BBOX=%s,%s,%s,%s", LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ), LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ), LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ), LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ) );
				}
				else {
					bbox = LorlaRel.RTL.__Global.Format("&BBOX=%s,%s,%s,%s", LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ), LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ), LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ), LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ) );
				}

				return bbox;
			}

			internal void checkRequestType(
				string _path,
				ref bool _is_capabilities,
				ref bool _is_feature
			) {
				// Both flags come from a case-insensitive substring search anywhere in the path,
				// not from a parsed REQUEST parameter.
				_is_capabilities = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase("request=GetCapabilities"), LorlaRel.RTL.__Global.UpperCase(_path)) > 0;
				_is_feature = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase("request=GetFeature"), LorlaRel.RTL.__Global.UpperCase(_path)) > 0;
			}

			/// <summary>
			/// Converts a WGS 84 extent into the system with the given EPSG code. An unknown code,
			/// a no-world input or an invalid result each give no-world.
			/// </summary>
			internal DRAROVEL_Extent extentToEpsg(
				DRAROVEL_Extent _extent,
				int _epsg
			) {
				DRAROVEL_CSCoordinateSystem cs1  = default;
				DRAROVEL_CSCoordinateSystem cs2  = default;
				DRAROVEL_Extent ret = __Global.GisNoWorld();

				try {
					cs1 = DRAROVEL_CSFactory.ByEPSG( _epsg );
				}
				catch ( Exception ) {
					cs1 = __Global.CSUnknownCoordinateSystem();
				}
				cs2 = DRAROVEL_CSFactory.ByEPSG( 4326 );

				// WGS 84 WORLD

				if ( ( cs1 is DRAROVEL_CSUnknownCoordinateSystem )
				|| __Global.GisIsNoWorld( _extent ) ) {

				}
				else {
					ret = cs1.ExtentFromCS( cs2, _extent );
					if ( !__Global.GisIsValidExtent( ret ) )
					{
						ret = __Global.GisNoWorld();
					}
				}
				return ret;
			}

			/// <summary>
			/// Converts an extent in the WKT system _prjstr into WGS 84, with the same no-world
			/// fallbacks as extentToEpsg.
			/// </summary>
			internal DRAROVEL_Extent extentToWgs84(
				DRAROVEL_Extent _extent,
				string _prjstr
			) {
				DRAROVEL_Extent ret = __Global.GisNoWorld();
				DRAROVEL_CSCoordinateSystem cs1  = default;
				DRAROVEL_CSCoordinateSystem cs2  = default;

				try {
					cs1 = DRAROVEL_CSFactory.ByWKT( _prjstr );
				}
				catch ( Exception ) {
					cs1 = __Global.CSUnknownCoordinateSystem();
				}
				cs2 = DRAROVEL_CSFactory.ByEPSG( 4326 );

				// WGS 84 WORLD

				if ( ( cs1 is DRAROVEL_CSUnknownCoordinateSystem )
				|| __Global.GisIsNoWorld( _extent ) ) {

				}
				else {
					ret = cs2.ExtentFromCS( cs1, _extent );
					if ( !__Global.GisIsValidExtent( ret ) ) {
						ret = __Global.GisNoWorld();
					}
				}

				return ret;
			}

			/// <summary>
			/// Reads a feature type's WGS 84 box into _extent. An ows:WGS84BoundingBox child is
			/// matched by its prefixed node name, and each corner is split on spaces and needs at
			/// least two values. Otherwise the LatLongBoundingBox attributes minx, miny, maxx and
			/// maxy are used. Any part not found keeps its incoming value.
			/// </summary>
			internal void readBoundingBox(
				IXMLNode _list,
				ref DRAROVEL_Extent _extent,
				string _order,
				string _prjstr
			) {
				IXMLNode child  = null;
				DRAROVEL_Tokenizer p    = default;
				Int32 i             = default;

				var control_9 = (int)(_list.ChildNodes.Count - 1);
				i = 0;
				if ( i <= control_9) {
					control_9++;
					do {
						if (_list.ChildNodes[i].NodeName == "ows:WGS84BoundingBox") {
							child = _list.ChildNodes[i];
							break;
						}
						i += 1;
					} while (i != control_9);
				}

				if ( child != null ) {
					p = new DRAROVEL_Tokenizer(
						);
					try {
						var control_12         = (int)(child.ChildNodes.Count - 1);
						i = 0;
						if ( i <= control_12) {
							control_12++;
							do {
								if (child.ChildNodes[i].NodeName == "ows:LowerCorner") {
									p.ExecuteEx( child.ChildNodes[i].Text,' ');
									if ( p.Result.Count > 1) {
										// With ExtentOrder "XX" the lower corner supplies XMin and
										// XMax and the upper corner YMin and YMax; with any other
										// order each corner is an x,y pair.
										if ( _order == "XX" )
										{
											_extent.XMin = LorlaRel.RTL.__Global.DotStrToFloat( p.Result[0] );
											_extent.XMax = LorlaRel.RTL.__Global.DotStrToFloat( p.Result[1] );
										}
										else {
											_extent.XMin = LorlaRel.RTL.__Global.DotStrToFloat( p.Result[0] );
											_extent.YMin = LorlaRel.RTL.__Global.DotStrToFloat( p.Result[1] );
										}
									}
								}
								else if (child.ChildNodes[i].NodeName == "ows:UpperCorner") {
									p.ExecuteEx( child.ChildNodes[i].Text,' ');
									if ( p.Result.Count > 1) {
										if ( _order == "XX" )
										{
											_extent.YMin = LorlaRel.RTL.__Global.DotStrToFloat( p.Result[0] );
											_extent.YMax = LorlaRel.RTL.__Global.DotStrToFloat( p.Result[1] );
										}
										else {
											_extent.XMax = LorlaRel.RTL.__Global.DotStrToFloat( p.Result[0] );
											_extent.YMax = LorlaRel.RTL.__Global.DotStrToFloat( p.Result[1] );
										}
									}
								}
								i += 1;
							} while (i != control_12);
						}
					}
					finally {
						freeObject( ref p );
					}
				}
				else {
					child = _list.ChildNodes.FindNode( "LatLongBoundingBox" );
					if ( child != null ) {
						_extent.XMin = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( readAttribute(
											child ,
											"minx"
						                                                                                    ) ) );
						_extent.YMin = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( readAttribute(
											child ,
											"miny"
						                                                                                    ) ) );
						_extent.XMax = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( readAttribute(
											child ,
											"maxx"
						                                                                                    ) ) );
						_extent.YMax = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( readAttribute(
											child ,
											"maxy"
						                                                                                    ) ) );
					}

					// Only in this fallback branch, a box not contained in the WGS 84 validity
					// extent is taken to be in the feature's own SRS and converted; if that SRS
					// does not parse as WKT, the box becomes no-world.
					if ( !__Global.GisIsContainExtent( _extent,
					                                   DRAROVEL_CSFactory.ByEPSG( 4326 ).ValidityExtent ) ) {
						// WGS 84 WORLD
						_extent = extentToWgs84( _extent, _prjstr );
					}
				}
			} // readBoundingBox

/// <summary>
/// Appends the text of every OtherSRS or OtherCRS child to the given list, in document order.
/// </summary>
internal void readOtherSRS(
	IXMLNode _list,
	TStrings _lstStrSrs
	)
	// other supported projections
{
	var control_13          = (int)(_list.ChildNodes.Count - 1);
	int i = 0;
	if ( i <= control_13) {
		control_13++;
		do {
			if (_list.ChildNodes[i].LocalName == "OtherSRS") {
				_lstStrSrs.Add( _list.ChildNodes[i].Text );
			}
			else if (_list.ChildNodes[i].LocalName == "OtherCRS") {
				_lstStrSrs.Add( _list.ChildNodes[i].Text );
			}
			i += 1;
		} while (i != control_13);
	}
}

/// <summary>
/// Requests the DescribeFeatureType schema for one feature, using version "1.1.0" when the Load URL
/// gave none. A 200 response stream is returned and not freed here, so the caller takes it over;
/// any other status returns null.
/// </summary>
internal System.IO.Stream describeFeature(
	DRAROVEL_WFSFeature _layer
	) {
	string url          = default;
	string version_str  = default;
	DRAROVEL_HttpResponse http_response = default;
	System.IO.Stream ret;
	ret = null;

	if (!LorlaRel.RTL.__Global.IsStringEmpty(FVersionParam))
	{
		version_str = FVersionParam;
	}
	else {
		version_str = "1.1.0";
	}
	url = prepareUrl(LorlaRel.RTL.__Global.Format("SERVICE=WFS&REQUEST=DescribeFeatureType&VERSION=%s&TYPENAME=%s", version_str, _layer.Name), FPath);

	http_response = fetchUrl(
		url ,
		FUser ,
		FPass
	);

	if ( http_response.Status == 200) {
		ret = http_response.Stream;
	}

	return ret;
}

protected internal override void doDestroy(
	)
{
	// Frees the lists and the XML document the constructor created, before the base class
	// teardown.
	freeObject( ref FFeatures );
	freeObject( ref FPredefinedLayers );
	freeObject( ref FMetadata );
	freeObject( ref FDataFormats );
	freeObject( ref FServiceInfo );
	freeObject( ref FXmlDoc );

	base.doDestroy( ) ;
}
#endregion Private

/// <summary>
/// Resolves a template token through PasswordEvent, passing the owning layer as sender; with no
/// handler the token is returned unchanged.
/// </summary>
protected internal string passwordCallBack(string _token)
{
	if (FPasswordEvent != null)
	{
		return FPasswordEvent(FLayer, new  DRAROVEL_TemplateProducerEventArgs(_token));
	}
	else {
		return _token;
	}
}

/// <summary>
/// Called during downloads: the viewer's hourglass call decides whether to abort, and with no
/// viewer Abort is left as the caller set it.
/// </summary>
protected internal void doBusy(
	object _sender,
	DRAROVEL_BusyEventArgs _e
)
{
	if ( FViewer != null ) {
		_e.Abort = FViewer.HourglassShake(
		);
	}
}

/// <summary>
///   Create a WFS instance.
/// </summary>
public DRAROVEL_FileWFS(
	IGIS_Viewer _vwr,
	object _layer
)
{
	// Creates the owned lists and XML document; TimeOut, PageSize and FMaxFeatures start at 0 and
	// paging is off until set.
	FXmlDoc = new DRAROVEL_XMLDocument();
	FXmlDoc.ParseOptions = 4;
	FFeatures = new TObjectList<object>();
	FMetadata = new TStringList();
	FDataFormats = new TStringList();
	FServiceInfo = new TStringList();
	FLayer = _layer;
	FViewer = _vwr;
	FAxisOrderReversed = false;
	FAxisOrderIgnored = false;
	FBBoxIgnored = false;
	FQueryStructure = false;
	FPredefinedLayers = new TStringList();
}

/// <summary>
///   Create a WFS instance.
/// </summary>
public DRAROVEL_FileWFS(
) : this( null, null )
{
}

/// <summary>
///   Load a data from WFS service.
/// </summary>
/// <param name="_path">
///   path to the service
/// </param>
public void Load( 
	string _path 
) {
	bool is_query_capabilities = default;
	bool is_query_features = default;

	// Load state is reset before parsing; FPredefinedLayers is not cleared here but replaced by
	// Assign in parseParameters.
	FPath = _path;
	FFeatures.Clear(
	);
	FServiceInfo.Clear(
	);
	FDataFormats.Clear(
	);

	parseParameters( FPath );
	// The request type is read from the original _path, since parseParameters removes REQUEST from
	// FPath.
	checkRequestType( _path, ref is_query_capabilities, ref is_query_features );
	// A GetFeature URL skips the server's capabilities, so the features come only from TYPENAME,
	// SRSNAME and BBOX.
	if ( !is_query_features ) {
		readCapabilities( _path );
	}
	else {
		preparePredefinedFeatures( _path );
	}
}

/// <summary>
///   Retrieve the data for a given layer, area and EPSG server number.
/// </summary>
/// <param name="_name">
///   name of the layer
/// </param>
/// <param name="_extent">
///   a query area with the clipping extent
/// </param>
/// <param name="_epsg">
///   EPSG Cs used
/// </param>
/// <returns>
///   stream containing data layer.
/// </returns>
public System.IO.Stream GetLayerData( 
	string _name, 
	DRAROVEL_Extent _extent, 
	int _epsg 
) {
	// Finds the first feature with this name and forces a query for it, then returns its Data as
	// it stands when queryFeatureFilter returns. The fetch runs on the request thread, and a
	// feature whose state is already 1 or 2 is not queried again. With no match the result is
	// null.
	int i;
	System.IO.Stream ret = null;

	var control_27          = (int)(FFeatures . Count - 1);
	i = 0;
	if ( i <= control_27) {
		control_27++;
		do {
			if (((DRAROVEL_WFSFeature)(FFeatures[i])).Name == _name) {
				queryFeatureFilter(
					(DRAROVEL_WFSFeature)(FFeatures[i]) ,
					_extent ,
					"" ,
					true
				);
				ret = ((DRAROVEL_WFSFeature)(FFeatures[i])).Data;
				break;
			}
			i += 1;
		} while (i != control_27);
	}

	return ret;
}

/// <summary>
///   Retrieve the url for a given layer, area and EPSG server number.
/// </summary>
/// <param name="_name">
///   name of the layer
/// </param>
/// <param name="_extent">
///   a query area with the clipping extent
/// </param>
/// <param name="_epsg">
///   EPSG Cs used
/// </param>
/// <returns>
///   url data layer.
/// </returns>
public string GetLayerDataUrl( 
	string _name, 
	DRAROVEL_Extent _extent, 
	int _epsg 
) {
	// Same lookup without forcing: only the GetFeature URL is built, stored in LastUrl and
	// returned. A feature whose state is 1 or 2 returns the LastUrl it already had. With no match
	// the result is an empty string.
	int i;
	string ret = "";

	var control_28          = (int)(FFeatures . Count - 1);
	i = 0;
	if ( i <= control_28) {
		control_28++;
		do {
			if (((DRAROVEL_WFSFeature)(FFeatures[i])).Name == _name) {
				queryFeatureFilter(
					(DRAROVEL_WFSFeature)(FFeatures[i]) ,
					_extent ,
					"" ,
					false
				);
				ret = ((DRAROVEL_WFSFeature)(FFeatures[i])).LastUrl;
				break;
			}
			i += 1;
		} while (i != control_28);
	}
	return ret;
}

/// <summary>
///   Check if there is a layer with a specified SRS.
/// </summary>
/// <param name="_srs">
///   SRS to be checked
/// </param>
/// <returns>
///   true if there is a such layer
/// </returns>
public bool VerifySRS( 
	string _srs 
) {
	// True when _srs occurs as a substring of any feature's DefaultSRS or OtherSRS entry, so
	// "4326" matches "EPSG:4326"; every feature is scanned even after a match.
	int i, j;
	bool ret = false;

	var control_29          = (int)(FFeatures . Count - 1);
	i = 0;
	if ( i <= control_29) {
		control_29++;
		do {
			if (LorlaRel.RTL.__Global.Pos( _srs, ((DRAROVEL_WFSFeature)(FFeatures[i])).DefaultSRS ) > 0) {
				ret = true;
			}
			else {
				var control_30         = (int)(((DRAROVEL_WFSFeature)(FFeatures[i])).OtherSRS.Count - 1);
				j = 0;
				if ( j <= control_30) {
					control_30++;
					do {
						if (LorlaRel.RTL.__Global.Pos( _srs, ((DRAROVEL_WFSFeature)(FFeatures[i])).OtherSRS[j] )
							> 0) {
							ret = true;
						}
						j += 1;
					} while (j != control_30);
				}
			}
			i += 1;
		} while (i != control_29);
	}

	return ret;
}

/// <summary>
///   Check if there is an extent for a common layers with a specified EPSG code.
/// </summary>
/// <param name="_epsg">
///   EPSG Cs used
/// </param>
/// <returns>
///   Common DRAROVEL_Extent for all WFS layers
/// </returns>
public DRAROVEL_Extent GetCommonExtent( 
	int _epsg
) {
	// Unites each feature's WGS 84 box with GisMaxExtent, starting from no-world, then converts
	// the union to _epsg; with no features the result is no-world.
	int i;
	DRAROVEL_Extent e1, e2  = default;
	DRAROVEL_Extent ret     = __Global.GisNoWorld( );

	var control_31          = (int)(FFeatures . Count - 1);
	i = 0;
	if ( i <= control_31) {
		control_31++;
		do {
			e2 = ((DRAROVEL_WFSFeature)(FFeatures[i])).WGS84BBox;
			e1 = __Global.GisMaxExtent( e2, ret );
			ret = e1;
			i += 1;
		} while (i != control_31);
	}

	e2 = extentToEpsg( ret, _epsg );

	ret = e2;
	return ret;
}

/// <summary>
///   Check if there is a common default srs.
/// </summary>
/// <returns>
///   First non-empty default srs of WFS layers
/// </returns>
public string GetCommonSRS(
)
{
	// Returns the first non-empty DefaultSRS. If all are empty, the last, empty, value read is
	// returned, and "" when there are no features.
	int i;
	string ret = "";

	var control_32          = (int)(FFeatures . Count - 1);
	i = 0;
	if ( i <= control_32) {
		control_32++;
		do {
			ret = ((DRAROVEL_WFSFeature)(FFeatures[i])).DefaultSRS;
			if ( !LorlaRel.RTL.__Global.IsStringEmpty( ret ) ) {
				break;
			}
			i += 1;
		} while (i != control_32);
	}

	return ret;
}

/// <summary>
///   Retrieve the extent information for a given layer.
/// </summary>
/// <param name="_name">
///   name of the layer
/// </param>
/// <param name="_epsg">
///   EPSG Cs used
/// </param>
/// <returns>
///   extent for a given layer.
/// </returns>
public DRAROVEL_Extent GetLayerExtent( 
	string _name,
	int _epsg 
) {
	// Returns the stored WGS 84 box of the first feature with this name, converted to _epsg, or
	// no-world when no name matches.
	int i;
	DRAROVEL_Extent e1, e2      = default;
	DRAROVEL_Extent ret         = __Global.GisNoWorld( );

	var control_33          = (int)(FFeatures . Count - 1);
	i = 0;
	if ( i <= control_33) {
		control_33++;
		do {
			if (((DRAROVEL_WFSFeature)(FFeatures[i])).Name == _name) {
				e1 = ((DRAROVEL_WFSFeature)(FFeatures[i])).WGS84BBox;
				e2 = extentToEpsg( e1, _epsg );
				ret = e2;
				break;
			}
			i += 1;
		} while (i != control_33);
	}

	return ret;
}

/// <summary>
///   Retrieve the data for a given feature.
/// </summary>
/// <param name="_feature">
///   feature to be read
/// </param>
/// <param name="_extent">
///   a query area with the clipping extent
/// </param>
/// <returns>
///   true if information was set properly
/// </returns>
public bool GetFeatureData( 
	DRAROVEL_WFSFeature _feature,
	DRAROVEL_Extent _extent
) {
	bool ret;

	// A null feature returns false without any request.
	if ( _feature != null ) {
		ret = queryFeature( _feature, _extent );
	}
	else {
		ret = false;
	}


	return ret;
}

/// <summary>
///   Making a working URL.
/// </summary>
/// <param name="_query">
///   part of URL to override
/// </param>
/// <param name="_path">
///   URL to be overridden
/// </param>
public string MakeUrl(
	string _query,
	string _path
	) {
	var ret = prepareUrl(_query, _path);
	return ret;
}

public bool IsAxisReversed(
)
{
	// The layer's coordinate system gives the default order, AxisOrderIgnored discards it, and
	// AxisOrderReversed inverts what remains. A layer CS with reversed coordinates and no flags
	// gives true, and adding AxisOrderReversed gives false. AxisOrderIgnored with
	// AxisOrderReversed gives true. A FLayer that is not a DRAROVEL_Layer, or has no CS, gives a
	// default of false.
	bool official, def   = default;
	var ret  = false;

	def = false;

	if ( this.FLayer is DRAROVEL_Layer  ) {
		def = ((DRAROVEL_Layer)FLayer ).CS != null ? ((DRAROVEL_Layer)FLayer ).CS.ReversedCoordinates : false;
	}

	if ( !FAxisOrderIgnored ) {
		official = def;
	}
	else {
		official = false;
	}

	if ( FAxisOrderReversed ) {
		ret = !official;
	}
	else {
		ret = official;
	}
	return ret;
}

/// <summary>
///   Retrieves WFS schema for given layer.
/// </summary>
/// <param name="_name">
///   name of the layer/feature
/// </param>
public System.IO.Stream DescribeFeatureType(
	string _name
	) {
	// Returns the schema stream for the first feature with this name, or null when none matches or
	// the server does not answer 200.
	var control_34          = (int)(FFeatures . Count - 1);
	int i = 0;
	if ( i <= control_34) {
		control_34++;
		do {
			DRAROVEL_WFSFeature item = (DRAROVEL_WFSFeature)(FFeatures[i]);
			if ( item.Name == _name ) {
				return describeFeature( item );
			}
			i += 1;
		} while (i != control_34);
	}
	return null;
}

#region Properties

/// <summary>
///   User agent string
/// </summary>
public string UserAgent
{
	get {
		return FUserAgent;
	}

	set {
		FUserAgent = value;
	}
}

public string ProxyUrl
{
	get {
		return FProxyUrl;
	}

	set {
		FProxyUrl = value;
	}
}

/// <summary>
///   Internet connection Time Out.
/// </summary>
public int TimeOut
{
	get {
		return FTimeOut;
	}

	set {
		FTimeOut = value;
	}
}


/// <summary>
///   Number of Feature.
/// </summary>
public int FeaturesCount
{
	get {
		return fget_FeaturesCount();
	}
}

/// <summary>
///   Get a feature at a given index.
/// </summary>
/// <param name="_indexOrName">
///   index or name of the feature (starting from 0)
/// </param>
[IndexerName("Feature")]
public DRAROVEL_WFSFeature this[object _indexOrName]
{
	get {
		return fget_Feature(_indexOrName);
	}
}

/// <summary>
///   Returns service info
/// </summary>
public TStringList ServiceInfo
{
	get {
		return FServiceInfo;
	}
}

/// <summary>
///   Returns supported output formats data
/// </summary>
public TStringList DataFormats
{
	get {
		return FDataFormats;
	}
}

/// <summary>
///   Service URL
/// </summary>
public string Path
{
	// After Load this no longer contains the parameters parseParameters removed.
	get {
		return FPath;
	}
}

/// <summary>
///   Error message from WFS server
/// </summary>
public string Error
{
	get {
		return FError;
	}
}

/// <summary>
///   Predefined layers list
/// </summary>
public TStringList PredefinedLayers
{
	get {
		return FPredefinedLayers;
	}
}

/// <summary>
///   Predefined box of layers list
/// </summary>
public DRAROVEL_Extent PredefinedBox
{
	get {
		return fget_PredefinedBox();
	}
}

/// <summary>
///   Predefined srs at layers list level
/// </summary>
public string PredefinedSRS
{
	get {
		return FPredefinedSRS;
	}
}

/// <summary>
///   WFS Version
/// </summary>
public string Version
{
	// Set from the capabilities version attribute, or from VERSION or "1.1.0" for predefined
	// features; buildGetFeatureUrl falls back to it when the Load URL has no VERSION.
	get {
		return FVersion;
	}
}

/// <summary>
///   Metadata for WFS service
/// </summary>
public TStringList Metadata
{
	get {
		return FMetadata;
	}
}

/// <summary>
///   Determine if paging is enabled
/// </summary>
public bool PagingEnabled {
	// Read by queryFeatureFilter on each forced request; Load can also set it from a PAGINGENABLED
	// parameter.
	get  {
		return FPagingEnabled;
	}

	set  {
		FPagingEnabled = value;
	}

}

/// <summary>
///   Determine a size of a single page, zero value means no page size limit
/// </summary>
public int PageSize {
	get  {
		return FPageSize;
	}

	set  {
		FPageSize = value;
	}

}

/// <summary>
///   Use query structure response, to obtain schema of layers
/// </summary>
public bool QueryStructure {
	get  {
		return FQueryStructure;
	}

	set  {
		// Goes through fset_QueryStructure, which also changes the feature limit.
		fset_QueryStructure( value );
	}

}

/// <summary>
///   Event fired when a password request take place.
/// </summary>
public DRAROVEL_TemplateProducerEvent PasswordEvent
{
	get {
		return FPasswordEvent;
	}

	set {
		FPasswordEvent = value;
	}
}
#endregion Properties

/// <summary>
/// Combines a path's existing query with a new one, the new one winning for repeated names; if
/// either query is empty the segment is left unchanged. Otherwise old parameters whose names appear
/// in the new query are deleted, and query becomes the new parameters joined with '&amp;'. spath
/// becomes the URLGetPath result followed by the remaining old parameters, joined with '&amp;'.
/// </summary>
internal static void mergeUrlQuery(
	ref DRAROVEL_FileWFS.TUrlSegment _segment
	) {
	LorlaRel.RTL.TStringList      old_query2 = null;
	LorlaRel.RTL.TStringList      new_query2 = null;
	int                         i          = default;
	int                         j          = default;
	string                      old_query  = default;
	string                      path       = default;

	try {
		if ( LorlaRel.RTL.__Global.IsStringEmpty( _segment.query ) ) {
			return;
		}

		old_query = LorlaRel.RENNORIX.__Global.URLGetQuery( _segment.spath );
		if ( LorlaRel.RTL.__Global.IsStringEmpty( old_query ) ) {
			return;
		}

		path = LorlaRel.RENNORIX.__Global.URLGetPath( _segment.spath );

		old_query2 = LorlaRel.RENNORIX.__Global.URLGetParameters( "?" + old_query );
		new_query2 = LorlaRel.RENNORIX.__Global.URLGetParameters( "?" + _segment.query );

		var control_35          = (int)(new_query2 . Count - 1);
		i = 0;
		if ( i <= control_35) {
			control_35++;
			do {
				// Old "SERVICE=WMS&map=a" with new "SERVICE=WFS&REQUEST=GetCapabilities" loses
				// SERVICE from the old list, leaving "map=a" to follow the path, while the query
				// becomes "SERVICE=WFS&REQUEST=GetCapabilities".
				j = old_query2.IndexOfName( new_query2.get_Names( i ) );
				if ( j >= 0 ) {
					old_query2.Delete( j );
				}
				i += 1;
			} while (i != control_35);
		}

		_segment.query = "";
		var control_36          = (int)(new_query2 . Count - 1);
		i = 0;
		if ( i <= control_36) {
			control_36++;
			do {
				if ( i == 0 ) {
					_segment.query += new_query2[i];
				}
				else {
					_segment.query += "&" + new_query2[i];
				}
				i += 1;
			} while (i != control_36);
		}

		_segment.spath = path;
		var control_37 = (int)(old_query2.Count - 1);
		i = 0;
		if ( i <= control_37) {
			control_37++;
			do {
				if ( i == 0 ) {
					_segment.spath += old_query2[i];
				}
				else {
					_segment.spath += "&" + old_query2[i];
				}
				i += 1;
			} while (i != control_37);
		}
	}
	finally {
		// Both lists are freed here, including after the early returns, where they are still null.
		freeObject( ref old_query2 );
		freeObject( ref new_query2 );
	}
} // mergeUrlQuery

/// <summary>
/// Static counterpart of getAttribute, with the same unassigned result for a null node or a missing
/// attribute; readBoundingBox uses it for the LatLongBoundingBox corners.
/// </summary>
internal static object readAttribute(
	IXMLNode _node,
	string _attrib
	)
{
	IXMLNode att        = default;
	object ret          = LorlaRel.RTL.__Global.Unassigned();

	if ( _node == null) {
		return ret;
	}

	att = _node.AttributeNodes.FindNode( _attrib );
	if ( att != null )
	{
		ret = att.Text;
	}
	return ret;
}

} // DRAROVEL_FileWFS

}
