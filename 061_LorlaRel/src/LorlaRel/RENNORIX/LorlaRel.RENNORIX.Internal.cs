/*
 * Talks to an OGC Web Coverage Service over HTTP. It turns a user-supplied URL into request
 * settings, fetches and parses the GetCapabilities document into coverages, formats, CRS codes and
 * operation URLs, and then builds DescribeCoverage and GetCoverage requests from that state.
 * Execute or ExecuteAsync takes the known parameters out of the path and keeps them in fields such
 * as version, format, bounding box, CRS, coverage names and credentials. What remains is a base
 * path plus an extra query that every later request reuses. BuildServicesList then reads the
 * capabilities from the shared XML document, or BuildServicesFromPath fills the same lists from
 * the path parameters alone. GetCoverage reads FGetCoverageUri, which only those two create,
 * unless _ignoreURI is true.
 */
namespace LorlaRel.RENNORIX
{
    using System ;

    using System.Collections.Generic ;

    using System.Drawing ;

    using System.IO ;



    using System.Runtime.CompilerServices ;

    using System.Text ;

    using System.Threading ;

    using System.Threading.Tasks ;


    using LorlaRel.RTL       ;

    using LorlaRel.XML   ;

    using LorlaRel.RENNORIX       ;

    using G = LorlaRel.RENNORIX ;

#pragma warning disable 0618

#pragma warning disable 1591

    namespace Internal
    {
        using __Global = LorlaRel.RTL.__Global ;

        /// <summary>
        /// Holds one service session. The settings parsed from the path, the parsed capabilities
        /// and the per-request bookkeeping all live in the fields below, and the sync and async
        /// methods share them. The async variants write these fields from a pool thread, so callers
        /// must await them before reading any of the results.
        /// </summary>
        internal class WCSClient : LorlaRel.RTL.DRAROVEL_ObjectDisposable
        {
            /// <summary>
            /// Single XML document reused for every response. Each successful LoadFromStream
            /// replaces what the previous request loaded, and parsing methods read whatever was
            /// loaded last.
            /// </summary>
            internal IXMLDocument    FXmlDoc   ;
            /// <summary>
            /// Prefixed verbatim to every path handed to fetch and fetchAsync; an empty or null
            /// value leaves the path as it is.
            /// </summary>
            internal string    FProxyUrl   ;
            /// <summary>
            /// Full GetCoverage URL of the last request actually sent. An identical new query is
            /// not fetched again.
            /// </summary>
            internal string    FLastCoverageQuery   ;
            internal string    FServiceTitle   ;
            internal string    FServiceAbstract   ;
            /// <summary>
            /// Not created by the constructor. BuildServicesList and BuildServicesFromPath create
            /// it on first use and always append the requested format or "image/tiff" to it.
            /// </summary>
            internal TStringList    FFormats   ;
            /// <summary>
            /// Set from the capabilities root "version" attribute or from the requested version.
            /// GetCoverage overwrites it on every call.
            /// </summary>
            internal string    FVersion   ;
            /// <summary>
            /// Base service path left after Execute has removed the handled parameters and the
            /// query string. Later requests are built against it.
            /// </summary>
            internal string    FPath   ;
            /// <summary>
            /// Set only by BuildServicesList: empty after a recognized service section, otherwise
            /// the ServiceException text or a fixed message.
            /// </summary>
            internal string    FError   ;
            internal G.IGIS_Viewer    FViewer   ;
            /// <summary>
            /// Opaque value handed back unchanged to FTemplateProducer on each template lookup.
            /// </summary>
            internal object    FState   ;
            /// <summary>
            /// VERSION from the path, or ACCEPTVERSIONS when VERSION is absent. When it is set, it
            /// overrides the version passed to GetCoverage.
            /// </summary>
            internal string    FRequestedVersion   ;
            internal string    FRequestedFormat   ;
            /// <summary>
            /// Query parameters the path carried that Execute did not consume. When non-empty it
            /// always ends with '&amp;', so it can be put directly in front of another parameter
            /// list.
            /// </summary>
            internal string    FExtraQuery   ;
            internal string    FBBoxText   ;
            /// <summary>
            /// Filled only when BBOX has at least four comma-separated numbers; otherwise it stays
            /// the no-world extent.
            /// </summary>
            internal DRAROVEL_Extent    FBBoxExtent   ;
            internal string    FStyles   ;
            /// <summary>
            /// Names from the comma-separated COVERAGE parameter, with empty entries skipped.
            /// Nothing clears this list, so each Execute call appends to it.
            /// </summary>
            internal TStringList    FPathCoverages   ;
            internal string    FPathCRS   ;
            internal string    FLastPath   ;
            /// <summary>
            /// Key used for the CRS parameter in GetCoverage URLs; the constructor sets it to
            /// "CRS".
            /// </summary>
            internal string    FCRSParamName   ;
            internal string    FUser   ;
            internal string    FPassword   ;
            internal string    FUserAgent   ;
            internal string    FReferer   ;
            internal string    FHeaders   ;
            internal int    FTimeOut   ;
            /// <summary>
            /// Running total of response stream sizes from the synchronous fetch only; fetchAsync
            /// does not add to it.
            /// </summary>
            internal long    FBytesLoaded   ;
            internal bool    FIgnoreProjection   ;
            /// <summary>
            /// Grid width and height from the last DescribeCoverage parse, computed as high - low +
            /// 1 per axis. Both are set to 0 when that parse throws.
            /// </summary>
            internal Point    FMaxCoverageSize   ;
            /// <summary>
            /// Every parsed or synthesized coverage; it is created in the constructor and freed in
            /// doDestroy.
            /// </summary>
            internal TObjectList<G.DRAROVEL_WCSCoverage>   FCoverages   ;
            internal TStringList    FCoverageNames   ;
            /// <summary>
            /// Sorted, with duplicates ignored, so repeated "EPSG:n" strings from several coverages
            /// collapse into one entry.
            /// </summary>
            internal TStringList    FCRSList   ;
            /// <summary>
            /// Holds the service's GetCoverage endpoint as a name=value entry under the key "Get",
            /// filled by parseOnlineResource.
            /// </summary>
            internal TStringList    FGetCoverageUri   ;
            internal TStringList    FDescribeCoverageUri   ;
            /// <summary>
            /// Optional callback that resolves template keys found in USER and PASS;
            /// doTemplateProducer falls back to the key itself when it is unset.
            /// </summary>
            internal G.DRAROVEL_TemplateProducerEvent    FTemplateProducer   ;
            /// <summary>
            /// Returns the text of the first direct child called _name. A null node gives null and
            /// a missing child gives "", so callers use IsStringEmpty to fall back to another
            /// element name in both cases.
            /// </summary>
            internal string getChildText(IXMLNode  _xnode, string  _name)
            {
                IXMLNode lxChild ;
                string result = default( string ) ;
                if (_xnode == null)
                  return result ;
                lxChild = _xnode.ChildNodes.FindNode(_name);
                if (lxChild != null)
                  result = lxChild.Text ;
                else
                  result = "" ;
                return result ;
            }
            /// <summary>
            /// Returns the attribute's text, or the RTL's Unassigned value when the node is null or
            /// has no such attribute. Callers convert with VarToString before storing.
            /// </summary>
            internal object getAttribute(IXMLNode  _xnode, string  _name)
            {
                IXMLNode lxChild ;
                object result = LorlaRel.RTL.__Global.Unassigned();
                if (_xnode == null)
                  return result ;
                lxChild = _xnode.AttributeNodes.FindNode(_name);
                if (lxChild != null)
                  result = lxChild.Text ;
                return result ;
            }
            /// <summary>
            /// Joins a request query onto a service path. It first lets mergeQuery drop path
            /// parameters that the new query redefines, then trims trailing separators, then
            /// chooses '&amp;' or '?'. For an empty path it returns null without building anything.
            /// </summary>
            internal string buildUrl(string  _query, string  _path)
            {
                UrlParts lpa ;
                int llen ;
                UrlParts lpa_ ;
                lpa_ = new UrlParts();
                lpa = lpa_;
                string result = default( string ) ;
                if (LorlaRel.RTL.__Global.IsStringEmpty(_path))
                  return result ;
                lpa.strpath = _path;
                lpa.query = _query;
                // UrlParts is passed by ref, so the rebuilt path and query that mergeQuery writes
                // are what the trimming below works on.
                mergeQuery(ref lpa);
                string vr22 = lpa.strpath ;
                int vr23 ;
                if (vr22 != null)
                  vr23 = vr22.Length;
                else
                  vr23 = 0;
                llen  = vr23;
                 while (lpa.strpath[llen + 0 - 1]=='?')
                {
                    llen -- ;
                    LorlaRel.RTL.__Global.SetLengthStr(ref lpa.strpath, llen) ;
                }
                string vr24 = lpa.strpath ;
                int vr25 ;
                if (vr24 != null)
                  vr25 = vr24.Length;
                else
                  vr25 = 0;
                llen  = vr25;
                 while (lpa.strpath[llen + 0 - 1]=='&')
                {
                    llen -- ;
                    LorlaRel.RTL.__Global.SetLengthStr(ref lpa.strpath, llen) ;
                }
                // A path that still has a query string gets '&' + query, and a bare path gets '?'
                // + query. Either way the result has exactly one '?'.
                if (LorlaRel.RTL.__Global.Pos(new string( '?',1), lpa.strpath)>0)
                  result = lpa.strpath + "&" + lpa.query ;
                else
                  result = lpa.strpath + "?" + lpa.query ;
                return result ;
            }
            /// <summary>
            /// Percent-encodes a value byte by byte from its UTF-8 form. An empty input leaves the
            /// result at its default, so it returns null rather than "".
            /// </summary>
            internal string urlEncode(string  _val)
            {
                string result = default( string ) ;
                int li ;
                string lv = _val ;
                byte[] lrBytes ;
                byte lrByte = 0;
                lrBytes = Encoding.UTF8.GetBytes(lv);
                if (lrBytes != null)
                {
                    for (li = 0; li < lrBytes.Length ; li ++)
                    {
                        lrByte = lrBytes[li];
                        // Keeps only ASCII letters, digits and the four characters _ - . ~ as they
                        // are. A space or any byte of a multi-byte character takes the other
                        // branch.
                        if ( (lrByte == '_') || (lrByte == '-') || (lrByte == '.') || (lrByte == '~') || (lrByte >= 'a') && (lrByte <= 'z') || (lrByte >= 'A') && (lrByte <= 'Z') || (lrByte >= '1') && (lrByte <= '9') || (lrByte >= '0') && (lrByte <= '9') )
                          result += new string( (char)lrByte,1) ;
                        else
                          result += LorlaRel.RTL.__Global.Format( "%%%.2x" , new object[]{ lrByte } ) ;
                    }
                }
                return result ;
            }
            /// <summary>
            /// Synchronous HTTP GET. FLastPath records the path before ProxyUrl is put in front of
            /// it, and doBusy lets the viewer abort the transfer. Ownership of the returned stream
            /// passes to the caller, which every caller in this class releases in a finally block.
            /// </summary>
            internal DRAROVEL_HttpResponse fetch(string  _path, string  _user, string  _password)
            {
                WCSClient lfuri ;
                lfuri = this;
                FLastPath = _path;
                DRAROVEL_HttpResponse result = DRAROVEL_WebUtils.HttpFetch(ProxyUrl + _path, null, new DRAROVEL_BusyEvent(doBusy), true, TimeOut, UserAgent, FReferer, _user, _password, true, FHeaders);
                if (result.Stream != null)
                  FBytesLoaded += TStreamExtender.Size(result.Stream);
                return result ;
            }
            /// <summary>
            /// Async counterpart of fetch, with the same proxy, timeout, agent, referer and
            /// credentials. FHeaders is not passed and FBytesLoaded is not updated here, and
            /// callers unwrap the response from the task's result object.
            /// </summary>
            internal Task<IGIS_AsyncResult> fetchAsync(string  _path, string  _user, string  _password)
            {
                WCSClient lfuri ;
                lfuri = this;
                FLastPath = _path;
                Task<IGIS_AsyncResult> result = DRAROVEL_WebUtils.HttpFetchAsync(ProxyUrl + _path, null, new DRAROVEL_BusyEvent(doBusy), true, TimeOut,  UserAgent, FReferer, _user, _password, true, null);
                return result ;
            }
            /// <summary>
            /// Busy callback used during transfers. With a viewer, the abort flag takes the value
            /// returned by HourglassShake; without one, the flag is left unchanged.
            /// </summary>
            internal void doBusy(object _sender, DRAROVEL_BusyEventArgs _e)
            {
                if (FViewer != null)
                  _e.Abort = FViewer.HourglassShake();
            }
            /// <summary>
            /// Builds one coverage from a capabilities summary element. It reads the element names
            /// used by the WCS 1.0 (name, label, lonLatEnvelope), 1.1 (Identifier, Title,
            /// WGS84BoundingBox) and 2.0 (CoverageId) layouts. The coverage is added to FCoverages
            /// before it is filled, so it stays in the list even if parsing throws.
            /// </summary>
            protected internal void parseCoverage(IXMLNode  _xnode)
            {
                WCSClient lf ;
                lf = this;
                G.DRAROVEL_WCSCoverage lNowcs = new DRAROVEL_WCSCoverage();
                G.DRAROVEL_Tokenizer ltk ;
                int i ;
                string s ;
                G.DRAROVEL_CSCoordinateSystem cs  ;
                IXMLNodeList nodes ;
                G.DRAROVEL_WCSCoverageBoundingBox cnode ;
                IXMLNode xnode2 ;
                // Added first and filled in place; every assignment below changes the object
                // already held by the list.
                FCoverages.Add(lNowcs);
                lNowcs.Title = lf.getChildText(_xnode, "label");
                if (LorlaRel.RTL.__Global.IsStringEmpty(lNowcs.Title))
                  lNowcs.Title = lf.getChildText(_xnode, "Title") ;
                lNowcs.Name = lf.getChildText(_xnode, "name");
                if (LorlaRel.RTL.__Global.IsStringEmpty(lNowcs.Name))
                  lNowcs.Name = lf.getChildText(_xnode, "Identifier") ;
                if (LorlaRel.RTL.__Global.IsStringEmpty(lNowcs.Name))
                  lNowcs.Name = lf.getChildText(_xnode, "CoverageId") ;
                lNowcs.Info = lf.getChildText(_xnode, "description");
                if (LorlaRel.RTL.__Global.IsStringEmpty(lNowcs.Info))
                  lNowcs.Info = lf.getChildText(_xnode, "Abstract") ;
                // WGS84BoundingBox takes priority. lonLatEnvelope is used only without it and is
                // the only source of time positions, and with neither the box stays no-world,
                // which MaxExtent adds to the union as an ordinary extent.
                xnode2 = _xnode.ChildNodes.FindNode("WGS84BoundingBox");
                if (xnode2 != null)
                {
                    lNowcs.LatLonBBox = lf.parseBoundingBox(xnode2);
                }
                else
                {
                    xnode2 = _xnode.ChildNodes.FindNode("lonLatEnvelope");
                    if (xnode2 != null)
                    {
                        lNowcs.LatLonBBox = lf.parseBoundingBox(xnode2);
                        lf.parseTimePositions(xnode2, lNowcs.TimePosition);
                    }
                    else
                        lNowcs.LatLonBBox = G.__Global.GisNoWorld();
                }
                // Children are matched by full NodeName here, prefix included, so
                // "ows:BoundingBox" must carry exactly that prefix while SupportedCRS and
                // SupportedFormat must have none.
                nodes = _xnode.ChildNodes;
                if (nodes != null)
                {
                    int i_ ;
                    for (i_ = 0; i_ < nodes.Count; i_ ++)
                    {
                        i = i_;
                        xnode2 = nodes[i];
                        if (xnode2.NodeName == "SupportedCRS")
                        {
                            ltk = new G.DRAROVEL_Tokenizer();
                            try
                            {
                                // A SupportedCRS text may hold several codes separated by comma,
                                // space or semicolon, for example "EPSG:4326 EPSG:3857", and each
                                // token is resolved on its own.
                                ltk.Execute(xnode2.Text, new char[] {',',' ',';'});
                                int i2_ ;
                                for (i2_ = 0; i2_ < ltk.Result.Count ; i2_ ++)
                                {
                                    i = i2_;
                                    s = ltk.Result[i];
                                    cs = LorlaRel.RENNORIX.DRAROVEL_CSFactory.ByWKT(s);
                                    // Tokens the factory cannot resolve are dropped. Resolved ones
                                    // are normalized to "EPSG:<code>" in both the coverage list
                                    // and the shared sorted list, so different spellings of one
                                    // code collapse in FCRSList.
                                    if (!(cs is LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem))
                                    {
                                        lNowcs.CRS.Add(LorlaRel.RTL.__Global.Format("EPSG:%d" , new object[]{ cs.EPSG } ));
                                        FCRSList.Add(LorlaRel.RTL.__Global.Format("EPSG:%d" , new object[]{ cs.EPSG } ));
                                    }
                                }
                            }
                            finally
                            {
                                object t180 = ltk;
                                __Global.FreeObject( ref t180 );
                                ltk = (DRAROVEL_Tokenizer)t180;
                            }
                        }
                        else if (xnode2.NodeName == "ows:BoundingBox")
                        {
                            cnode = new DRAROVEL_WCSCoverageBoundingBox();
                            cnode.BoundingBox = lf.parseBoundingBox(xnode2);
                            // Each CRS-specific box keeps the crs attribute as given,
                            // unnormalized. MaxExtentForCRS later compares against this text
                            // without regard to case.
                            cnode.CRS = LorlaRel.RTL.__Global.VarToString(lf.getAttribute(xnode2, "crs"));
                            lNowcs.CRSBBox.Add(cnode);
                        }
                        else if (xnode2.NodeName == "SupportedFormat")
                        {
                            lNowcs.Formats.Add(xnode2.Text);
                        }
                    }
                }
                // Fallback when no CRS was recognized: the CRS from the path, when one was given,
                // and then EPSG:4326, so a coverage always ends up with at least one CRS.
                if (lNowcs.CRS.Count == 0)
                {
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(FPathCRS))
                      lNowcs.CRS.Add(FPathCRS) ;
                    lNowcs.CRS.Add("EPSG:4326");
                }
                // Only coverages with a name are listed by name. An unnamed one is still in
                // FCoverages but cannot be found through FCoverageNames.
                if (!LorlaRel.RTL.__Global.IsStringEmpty(lNowcs.Name))
                  FCoverageNames.Add(lNowcs.Name) ;
            }
            /// <summary>
            /// Reads corner coordinates from either OWS LowerCorner/UpperCorner children or GML pos
            /// children. It starts from the no-world extent, so any corner that is missing or
            /// malformed keeps its no-world values.
            /// </summary>
            protected internal DRAROVEL_Extent parseBoundingBox(IXMLNode  _xnode)
            {
                DRAROVEL_Tokenizer fTk ;
                int i ;
                DRAROVEL_Extent rext = G.__Global.GisNoWorld();
                fTk = new DRAROVEL_Tokenizer();
                try
                {
                    int i_ ;
                    for (i_ = 0; i_ < _xnode.ChildNodes.Count ; i_ ++)
                    {
                        i = i_;
                        if (_xnode.ChildNodes[i].NodeName == "ows:LowerCorner")
                        {
                            fTk.ExecuteEx(_xnode.ChildNodes[i].Text, ' ');
                            // A corner is set only when its text splits on spaces into exactly two
                            // numbers. For example "-180 -90" gives XMin -180 and YMin -90, while
                            // a three-value corner is ignored.
                            if (fTk.Result.Count == 2)
                            {
                                rext.XMin = LorlaRel.RTL.__Global.DotStrToFloat(fTk.Result[0]);
                                rext.YMin = LorlaRel.RTL.__Global.DotStrToFloat(fTk.Result[1]);
                            }
                        }
                        else if (_xnode.ChildNodes[i].NodeName == "ows:UpperCorner")
                        {
                            fTk.ExecuteEx(_xnode.ChildNodes[i].Text, ' ');
                            if (fTk.Result.Count == 2)
                            {
                                rext.XMax = LorlaRel.RTL.__Global.DotStrToFloat(fTk.Result[0]);
                                rext.YMax = LorlaRel.RTL.__Global.DotStrToFloat(fTk.Result[1]);
                            }
                        }
                        else if (_xnode.ChildNodes[i].NodeName == "gml:pos")
                        {
                            fTk.ExecuteEx(_xnode.ChildNodes[i].Text, ' ');
                            if (fTk.Result.Count == 2)
                            {
                                // The choice uses the child index, not a count of pos elements
                                // seen. Only a gml:pos that is the very first child sets the lower
                                // corner, every later one sets the upper corner, and with several
                                // pos children the last one wins.
                                if (i == 0) {
                                    rext.XMin = LorlaRel.RTL.__Global.DotStrToFloat(fTk.Result[0]);
                                    rext.YMin = LorlaRel.RTL.__Global.DotStrToFloat(fTk.Result[1]);
                                } else {
                                    rext.XMax = LorlaRel.RTL.__Global.DotStrToFloat(fTk.Result[0]);
                                    rext.YMax = LorlaRel.RTL.__Global.DotStrToFloat(fTk.Result[1]);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    object t204 = fTk;
                    __Global.FreeObject( ref t204 );
                    fTk = (DRAROVEL_Tokenizer)t204;
                }
                return rext ;
            }
            /// <summary>
            /// Appends the text of each direct gml:timePosition child, in document order, to the
            /// caller's list; nothing is cleared first.
            /// </summary>
            protected internal void parseTimePositions(IXMLNode  _xnode, TStringList  _tp)
            {
                int i ;
                int i_ ;
                for (i_ = 0; i_ < _xnode.ChildNodes.Count ; i_ ++)
                {
                    i = i_;
                    if (_xnode.ChildNodes[i].NodeName == "gml:timePosition")
                      _tp.Add(_xnode.ChildNodes[i].Text);
                }
            }
            /// <summary>
            /// Finds the GET endpoint of one operation element and stores its xlink:href under the
            /// key "Get". The flag chooses the path: false follows the WCS 1.0 layout
            /// DCPType/HTTP/Get/OnlineResource, and true follows the OWS layout DCP/HTTP/Get, where
            /// the href sits on the Get element itself.
            /// </summary>
            protected internal void parseOnlineResource(IXMLNode  _xnode, TStrings  _hsl, bool  _post)
            {
                WCSClient lf ;
                lf = this;
                if (_xnode == null)
                  return ;
                IXMLNode node2 ;
                if (!_post)
                  node2 = _xnode.ChildNodes["DCPType"].ChildNodes["HTTP"].ChildNodes["Get"].ChildNodes["OnlineResource"];
                else
                  node2 = _xnode.ChildNodes["DCP"].ChildNodes["HTTP"].ChildNodes["Get"] ;
                string ss ;
                if (node2 != null)
                {
                    ss = LorlaRel.RTL.__Global.VarToString(lf.getAttribute(node2, "xlink:href"));
                    // Written under the key GetCoverage and LoadCoverageBands read back with
                    // get_Values("Get").
                    _hsl.set_Values("Get", ss);
                }
            }
            /// <summary>
            /// Resolves one template key for TemplateProducer, passing FState along. With no
            /// callback set, the key comes back unchanged.
            /// </summary>
            protected internal string doTemplateProducer(string  _key)
            {
                string result = default( string ) ;
                if (FTemplateProducer != null)
                  result = FTemplateProducer(FState, new DRAROVEL_TemplateProducerEventArgs(_key)) ;
                else
                  result = _key ;
                return result ;
            }
            /// <summary>
            /// Adds details from a DescribeCoverage response in FXmlDoc to an existing coverage.
            /// CRS and format entries are added only when not already present, and the lon/lat box
            /// is taken only when the coverage still has the no-world box. Elements are matched by
            /// LocalName, so namespace prefixes do not matter here.
            /// </summary>
            protected internal void parseCoverageDescription(G.DRAROVEL_WCSCoverage  _cvg)
            {
                WCSClient lf ;
                lf = this;
                IXMLNode xnode = FXmlDoc.DocumentElement;
                if (xnode == null)
                  return ;
                IXMLNode node ;
                node = xnode.ChildNodes.FindNode("CoverageOffering");
                if (node != null)
                {
                    IXMLNode n ;
                    int i_ ;
                    for (i_ = 0; i_ < node.ChildNodes.Count ; i_ ++)
                    {
                        int i = i_;
                        int j_ ;
                        if (node.ChildNodes[i].LocalName == "supportedCRSs")
                        {
                            for (j_ = 0; j_ < node.ChildNodes[i].ChildNodes.Count; j_ ++)
                            {
                                int j = j_;
                                n = node.ChildNodes[i].ChildNodes[j];
                                // All three CRS kinds go into one list. For example, requestCRSs
                                // "EPSG:4326" and nativeCRSs "EPSG:4326" add one entry, because
                                // IndexOf finds the first.
                                if (n.LocalName == "requestCRSs" || n.LocalName == "requestResponseCRSs" || n.LocalName == "nativeCRSs")
                                {
                                    if (_cvg.CRS.IndexOf(n.Text) == -1)
                                    {
                                        _cvg.CRS.Add(n.Text);
                                    }
                                }
                            }
                        }
                        else if (node.ChildNodes[i].LocalName == "supportedFormats")
                        {
                            for (j_ = 0; j_ < node.ChildNodes[i].ChildNodes.Count; j_ ++)
                            {
                                int j = j_;
                                n = node.ChildNodes[i].ChildNodes[j];
                                if (n.LocalName == "formats")
                                {
                                    if (_cvg.Formats.IndexOf(n.Text) == -1)
                                    {
                                        _cvg.Formats.Add(n.Text);
                                    }
                                }
                            }
                        }
                        else if (node.ChildNodes[i].LocalName == "lonLatEnvelope")
                        {
                            // A box already parsed from capabilities wins over the description's
                            // envelope.
                            if (G.__Global.GisIsNoWorld(_cvg.LatLonBBox))
                              _cvg.LatLonBBox = lf.parseBoundingBox(node.ChildNodes[i]) ;
                        }
                    }
                }
            }
            /// <summary>
            /// Releases every list the class creates and the XML document, then hands over to the
            /// base destructor. Each field goes through an object temporary by ref and the result
            /// is written back to the field.
            /// </summary>
            protected internal override void doDestroy()
            {
                {
                    object t165 = FFormats;
                    __Global.FreeObject( ref t165 );
                    FFormats = (TStringList)t165;
                }
                {
                    object t166 = FCoverages;
                    __Global.FreeObject( ref t166 );
                    FCoverages = (TObjectList<G.DRAROVEL_WCSCoverage>)t166;
                }
                {
                    object t167 = FCoverageNames;
                    __Global.FreeObject( ref t167 );
                    FCoverageNames = (TStringList)t167;
                }
                {
                    object t168 = FGetCoverageUri;
                    __Global.FreeObject( ref t168 );
                    FGetCoverageUri = (TStringList)t168;
                }
                {
                    object t169 = FDescribeCoverageUri;
                    __Global.FreeObject( ref t169 );
                    FDescribeCoverageUri = (TStringList)t169;
                }
                {
                    object t170 = FPathCoverages;
                    __Global.FreeObject( ref t170 );
                    FPathCoverages = (TStringList)t170;
                }
                {
                    object t171 = FCRSList;
                    __Global.FreeObject( ref t171 );
                    FCRSList = (TStringList)t171;
                }
                {
                    object t172 = FXmlDoc;
                    __Global.FreeObject( ref t172 );
                    FXmlDoc = (IXMLDocument)t172;
                }
                base.doDestroy();
            }
            /// <summary>
            /// Creates the XML document, the name, path-coverage and CRS lists, and the coverage
            /// list. FFormats and both URI lists are created later by BuildServicesList or
            /// BuildServicesFromPath, so they must run before code that reads those lists.
            /// </summary>
            public  WCSClient(         G.IGIS_Viewer   _viewer, object   _state)
            {
              FViewer = _viewer;
              FState = _state;
              FXmlDoc = new DRAROVEL_XMLDocument();
              FXmlDoc.ParseOptions = 1 << 2;
              FCoverageNames = new TStringList();
              FPathCoverages = new TStringList();
              FCRSList = new TStringList();
              // Duplicates are ignored on a sorted list, so the many "EPSG:4326" fallbacks added
              // per coverage leave one entry.
              FCRSList.Duplicates = TDuplicates.dupIgnore;
              FCRSList.Sorted = true;
              FCRSParamName = "CRS";
              FBytesLoaded = 0;
              FIgnoreProjection = false;
              FCoverages = new TObjectList<G.DRAROVEL_WCSCoverage>(true);
            }
#region /// BuildServicesList
            /// <summary>
            /// Parse services list from provided stream.
            /// </summary>
            /// <param name="_stream">
            /// stream to be parsed.
            /// </param>
            public void BuildServicesList(
               Stream  _stream
            )
            {
              // Parses a capabilities document. It reads the given stream, or whatever FXmlDoc
              // already holds (for example the response Execute loaded) when _stream is null.
              // Nothing is cleared first, so a second call appends coverages, names and formats to
              // those from the first.
              WCSClient lf ;
              lf = this;
                if (_stream != null)
                {
                  FXmlDoc.LoadFromStream(_stream, TXMLEncodingType.xetUnknown);
                }
                //parse the result
                IXMLNode xnode = FXmlDoc.DocumentElement;
                if (xnode == null)
                  return ;
                IXMLNode cnodes ;
                IXMLNodeList clist ;
                // Service is the WCS 1.0 element and ServiceIdentification the 1.1+ one. With
                // neither, the document is treated as an error report and nothing else is parsed.
                cnodes = xnode.ChildNodes.FindNode("Service");
                if (cnodes == null)
                  cnodes = xnode.ChildNodes.FindNode("ServiceIdentification");
                if (cnodes != null)
                {
                  FServiceTitle = lf.getChildText(cnodes, "Title");
                  if (LorlaRel.RTL.__Global.IsStringEmpty(FServiceTitle))
                    FServiceTitle = lf.getChildText(cnodes, "name");
                  FServiceAbstract = lf.getChildText(cnodes, "Abstract");
                  if (LorlaRel.RTL.__Global.IsStringEmpty(FServiceAbstract))
                    FServiceAbstract = lf.getChildText(cnodes, "description");
                  FError = "";
                }
                else
                {
                  FError = lf.getChildText(xnode, "ServiceException");
                  if (LorlaRel.RTL.__Global.IsStringEmpty(FError))
                     FError = "Unrecognized service type" ;
                  return;
                }
                // The root's version attribute becomes FVersion, or the converted empty value when
                // the attribute is absent.
                FVersion = LorlaRel.RTL.__Global.VarToString(lf.getAttribute(xnode, "version"));
                if (FFormats == null)
                    FFormats = new TStringList();
                // formatSupported entries are read from the ServiceMetadata section of the
                // document.
                clist = xnode.ChildNodes["ServiceMetadata"].ChildNodes;
                if (clist != null) {
                    int i_ ;
                    for (i_ = 0; i_ < clist.Count ; i_ ++)
                    {
                        int i = i_;
                        if (clist[i].NodeName == "formatSupported") {
                            FFormats.Add(clist[i].Text);
                        }
                    }
                }
                // ContentMetadata holds 1.0 coverage briefs and Contents holds 1.1/2.0 summaries.
                // The second is tried only when the first gives no children.
                clist = xnode.ChildNodes["ContentMetadata"].ChildNodes;
                if (clist == null || clist.Count == 0)
                    clist = xnode.ChildNodes["Contents"].ChildNodes;
                int i_2 ;
                for (i_2 = 0; i_2 < clist.Count ; i_2 ++)
                {
                  int i = i_2;
                  if (clist[i].LocalName == "CoverageOfferingBrief" || clist[i].LocalName == "CoverageSummary" )
                  {
                    lf.parseCoverage(clist[i]);
                  }
                  else if (clist[i].LocalName == "SupportedFormat")
                  {
                    FFormats.Add(clist[i].Text);
                  }
                  else if (clist[i].LocalName == "SupportedCRS")
                  {
                    LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem cs ;
                    // A service-wide SupportedCRS adds only to FCRSList, not to any coverage's own
                    // CRS list.
                    cs = LorlaRel.RENNORIX.DRAROVEL_CSFactory.ByWKT(clist[i].Text);
                    if (!(cs is LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem))
                    {
                      FCRSList.Add(LorlaRel.RTL.__Global.Format("EPSG:%d" , new object[]{ cs.EPSG } ));
                    }
                  }
                }
                // If no layer has been set
                // Create a default one
                if (FCoverages.Count == 0 && FPathCoverages.Count > 0){
                  // The synthesized coverage takes only the first path name, with EPSG:3857 and a
                  // whole-world lon/lat box of -180,-90 to 180,90.
                  DRAROVEL_WCSCoverage cvg ;
                  cvg = new DRAROVEL_WCSCoverage();
                  cvg.Name = FPathCoverages[0];
                  cvg.CRS.Add("EPSG:3857");
                  cvg.LatLonBBox = G.__Global.GisExtent(-180,-90,180,90);
                  FCoverages.Add(cvg);
                  FCoverageNames.Add(cvg.Name);
                }
                // Same fallback as per coverage: the path CRS when given, then EPSG:4326.
                if (FCRSList.Count == 0) {
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(FPathCRS))
                      FCRSList.Add(FPathCRS) ;
                    FCRSList.Add("EPSG:4326");
                  }
                // One format is always appended: the format from the path, or "image/tiff" when
                // none was given.
                if (!LorlaRel.RTL.__Global.IsStringEmpty(FRequestedFormat)) {
                    FFormats.Add(FRequestedFormat);
                } else {
                    FFormats.Add("image/tiff");
                }
                // Both URI lists are replaced with new lists on every call, before either layout
                // is parsed into them.
                FGetCoverageUri = new TStringList();
                // WCS 1.0 places operation endpoints under Capability/Request. The
                // OperationsMetadata pass below covers 1.1+ documents and writes the same "Get"
                // key.
                lf.parseOnlineResource(xnode.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetCoverage"], FGetCoverageUri, false);
                FDescribeCoverageUri = new TStringList();
                lf.parseOnlineResource(xnode.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["DescribeCoverage"], FDescribeCoverageUri, false);
                cnodes = xnode.ChildNodes["OperationsMetadata"];
                if (cnodes != null) {
                    string stmp ;
                    int i_3 ;
                    for (i_3 = 0; i_3 < cnodes.ChildNodes.Count ; i_3 ++)
                    {
                        int i = i_3;
                        // Operations are identified by their name attribute. Only DescribeCoverage
                        // and GetCoverage are used, and they are read with the OWS layout.
                        if (cnodes.ChildNodes[i].LocalName == "Operation") {
                            stmp = LorlaRel.RTL.__Global.VarToString(lf.getAttribute(cnodes.ChildNodes[i], "name"));
                            if (stmp == "DescribeCoverage") {
                                lf.parseOnlineResource(cnodes.ChildNodes[i], FDescribeCoverageUri, true);
                            } else if (stmp == "GetCoverage") {
                                lf.parseOnlineResource(cnodes.ChildNodes[i], FGetCoverageUri, true);
                            }
                        }
                    }
                }
            }
#endregion
#region /// BuildServicesList
            /// <summary>
            /// Build services list from parameters of the path.
            /// </summary>
            public void BuildServicesFromPath(
            )
            {
                // Builds the coverage list from path parameters alone, without a capabilities
                // request. Each name from COVERAGE becomes a coverage whose lon/lat box and only
                // CRS box are the path's BBOX extent under the path's CRS.
                FVersion = FRequestedVersion;
                // Ordinal string comparison: "1.3.0" and "2.0.0" pass, but "1.10.0" does not,
                // because '1' sorts before '3' at the third character.
                if (string.CompareOrdinal(FVersion,"1.3.0") >= 0)
                {
                    FCRSParamName = "CRS";
                }
                if (FFormats == null)
                    FFormats = new TStringList();
                if (!LorlaRel.RTL.__Global.IsStringEmpty(FRequestedFormat)) {
                    FFormats.Add(FRequestedFormat);
                } else {
                    FFormats.Add("image/tiff");
                }
                // Assign copies the path's coverage names into FCoverageNames, and the loop below
                // walks that copy.
                FCoverageNames.Assign(FPathCoverages);
                if (FGetCoverageUri == null)
                    FGetCoverageUri = new TStringList();
                if (FDescribeCoverageUri == null)
                    FDescribeCoverageUri = new TStringList();
                int i_ ;
                for (i_ = 0; i_ < FCoverageNames.Count; i_ ++)
                {
                    DRAROVEL_WCSCoverage cvg ;
                    DRAROVEL_WCSCoverageBoundingBox cb ;
                    int i = i_;
                    cvg = new DRAROVEL_WCSCoverage();
                    cvg.Title = FCoverageNames[i];
                    cvg.Name = FCoverageNames[i];
                    cvg.LatLonBBox = FBBoxExtent;
                    cb = new DRAROVEL_WCSCoverageBoundingBox();
                    cb.BoundingBox = FBBoxExtent;
                    // An absent CRS parameter leaves FPathCRS empty, and that empty string is then
                    // stored as the box CRS and added to both CRS lists.
                    cb.CRS = FPathCRS;
                    cvg.CRSBBox.Add(cb);
                    cvg.CRS.Add(FPathCRS);
                    FCoverages.Add(cvg);
                    FCRSList.Add(FPathCRS);
                }
            }
#endregion
#region /// ExecuteAsString
            /// <summary>
            /// Set path for GetCapabilities request.
            /// </summary>
            /// <param name="_path">
            /// full GetCapabilities path.
            /// </param>
            public void Execute(
                string  _path
            )
            {
                // Splits a capabilities URL into settings and then fetches GetCapabilities into
                // FXmlDoc. Parameters are taken out of FPath one by one (each call works on FPath
                // by ref), so that what is left becomes FExtraQuery and the base path. The values
                // of REQUEST, WIDTH, HEIGHT and TRANSPARENT are extracted only to remove them.
                WCSClient lfuri ;
                lfuri = this;
                {
                    string args ;
                    string arg ;
                    string stmp, ss ;
                    string query ;
                    DRAROVEL_Tokenizer tkn ;
                    int llen ;
                    string[] sv  ;
                    int i_ ;
                    DRAROVEL_HttpResponse mem = default( DRAROVEL_HttpResponse ) ;
                  FPath = _path;
                  args = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"SERVICE");
                  G.__Global.URLGetAndDeleteParameterValue(ref FPath,"REQUEST");
                  FRequestedVersion = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"VERSION");
                  if (LorlaRel.RTL.__Global.IsStringEmpty(FRequestedVersion))
                    FRequestedVersion = G.__Global.URLGetAndDeleteParameterValue(ref FPath, "ACCEPTVERSIONS") ;
                  FRequestedFormat = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"FORMAT");
                  G.__Global.URLGetAndDeleteParameterValue(ref FPath,"WIDTH");
                  G.__Global.URLGetAndDeleteParameterValue(ref FPath,"HEIGHT");
                  FBBoxText = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"BBOX");
                  FBBoxExtent = G.__Global.GisNoWorld();
                  if (!LorlaRel.RTL.__Global.IsStringEmpty(FBBoxText))
                  {
                    tkn = new DRAROVEL_Tokenizer();
                    try
                    {
                      // BBOX is split on commas. For example "10.5,40,12,42" gives XMin 10.5, YMin
                      // 40, XMax 12 and YMax 42; fewer than four values leave the no-world extent.
                      tkn.Execute(FBBoxText, new char[] {','}, false);
                      try
                      {
                        if (tkn.Result.Count>3)
                        {
                          FBBoxExtent.XMin = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[0]) ;
                          FBBoxExtent.YMin = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[1]) ;
                          FBBoxExtent.XMax = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[2]) ;
                          FBBoxExtent.YMax = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[3]) ;
                        }
                      }
                      catch(Exception)
                      {
                        // A value that fails to parse as a number resets the whole extent to
                        // no-world, discarding corners already set.
                        FBBoxExtent = G.__Global.GisNoWorld();
                      }
                    }
                    finally
                    {
                      object t147 = tkn;
                      __Global.FreeObject( ref t147 );
                      tkn = (DRAROVEL_Tokenizer)t147;
                    }
                  }
                  FPathCRS = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"CRS");
                  G.__Global.URLGetAndDeleteParameterValue(ref FPath,"TRANSPARENT");
                  FStyles = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"STYLES");
                  arg = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"COVERAGE");
                  FUser = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"USER");
                  FPassword = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"PASS");
                  FReferer = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"Referer");
                  FHeaders = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"Headers");
                  FExtraQuery = G.__Global.URLGetQuery(FPath);
                  if (!LorlaRel.RTL.__Global.IsStringEmpty(FExtraQuery))
                  {
                    // StringLast gives the index of the last character. For example "map=x"
                    // becomes "map=x&", ready to sit in front of VERSION=... in every request.
                    llen = LorlaRel.RTL.__Global.StringLast(FExtraQuery);
                    if (FExtraQuery[llen]!='&')
                      FExtraQuery += "&" ;
                  }
                  FPath = G.__Global.URLGetPath(FPath);
                  // Credentials can hold template keys that doTemplateProducer resolves through
                  // FTemplateProducer before any request uses them.
                  FUser = G.__Global.TemplateProducer( FUser, null, new DRAROVEL_TemplateProducerCallBack( doTemplateProducer ), false ) ;
                  FPassword = G.__Global.TemplateProducer( FPassword, null, new DRAROVEL_TemplateProducerCallBack( doTemplateProducer ), false ) ;
                  // For example "a,,b" yields "a" and "b", because empty pieces are skipped.
                  sv = arg.Split(new char[] {','});
                  if (sv!=null)
                  {
                    i_ = 0;
                    while(i_ < sv.Length)
                    {
                      {
                        ss = sv[i_];
                        if (!LorlaRel.RTL.__Global.IsStringEmpty(ss))
                          FPathCoverages.Add(ss) ;
                      }
                      i_++;
                    }
                  }
                  // Without a requested version, GetCapabilities is asked for as 1.0.0.
                  if (!LorlaRel.RTL.__Global.IsStringEmpty(FRequestedVersion))
                    stmp = FRequestedVersion ;
                  else
                    stmp = "1.0.0" ;
                  if (LorlaRel.RTL.__Global.IsStringEmpty(args))
                    args = "WCS" ;
                  // A SERVICE parameter other than WCS (compared case-insensitively, with a
                  // missing one treated as WCS) calls Abort before any request is made.
                  if (LorlaRel.RTL.__Global.UpperCase(args)!="WCS")
                    LorlaRel.RTL.__Global.Abort() ;
                  if (!LorlaRel.RTL.__Global.IsStringEmpty(stmp))
                    query = lfuri.buildUrl(LorlaRel.RTL.__Global.Format("%sVERSION=%s&SERVICE=WCS&REQUEST=GetCapabilities" , new object[]{ FExtraQuery,stmp}), FPath) ;
                  else
                    query = lfuri.buildUrl(LorlaRel.RTL.__Global.Format("%sSERVICE=WCS&REQUEST=GetCapabilities" , new object[]{ FExtraQuery}), FPath) ;
                  mem.Stream = null;
                  try
                  {
                    {
                      bool has_getcap = false ;
                      bool has_getmap = false ;
                      // CheckRequest looks at the original _path. A path that already is a
                      // GetCoverage request keeps all the parsed settings but skips the
                      // capabilities fetch.
                      lfuri.CheckRequest(_path, ref has_getcap, ref has_getmap);
                      if ( has_getmap )
                        return ;
                      mem = lfuri.fetch(query, FUser, FPassword);
                      // Only a 200 response replaces FXmlDoc. On any other status the previous
                      // document stays loaded for the parsing that follows.
                      if ( mem.Status == 200 )
                        FXmlDoc.LoadFromStream(mem.Stream, TXMLEncodingType.xetUnknown);
                  	}
                  }
                  finally
                  {
                    // The response stream is released whether or not the fetch or the load threw.
                    object t160 = mem.Stream;
                    __Global.FreeObject( ref t160 );
                    mem.Stream = (Stream)t160;
                  }
                }
              return ;
             }
#endregion
#region /// ExecuteAsString
            /// <summary>
            /// Set path for GetCapabilities request.
            /// </summary>
            /// <param name="_path">
            /// full GetCapabilities path.
            /// </param>
            /// <returns>
            /// task with the result code.
            /// </returns>
            public Task<int> ExecuteAsync (
                string  _path
            )
            {
              // Runs the same parse-and-fetch sequence as Execute on a pool thread and yields 0 on
              // each return path shown. The fields it writes must not be read until the task
              // completes.
              return Task.Run( async ( ) => {
              WCSClient lfuri ;
              lfuri = this;
              {
                  string args ;
                  string arg ;
                  string stmp, ss ;
                  string query ;
                  DRAROVEL_Tokenizer tkn ;
                  int llen ;
                  string[] sv  ;
                  int i_ ;
                 FPath = _path;
                 args = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"SERVICE");
                 G.__Global.URLGetAndDeleteParameterValue(ref FPath,"REQUEST");
                 FRequestedVersion = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"VERSION");
                 if (LorlaRel.RTL.__Global.IsStringEmpty(FRequestedVersion))
                   FRequestedVersion = G.__Global.URLGetAndDeleteParameterValue(ref FPath, "ACCEPTVERSIONS") ;
                 FRequestedFormat = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"FORMAT");
                 G.__Global.URLGetAndDeleteParameterValue(ref FPath,"WIDTH");
                 G.__Global.URLGetAndDeleteParameterValue(ref FPath,"HEIGHT");
                 FBBoxText = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"BBOX");
                 FBBoxExtent = G.__Global.GisNoWorld();
                 if (!LorlaRel.RTL.__Global.IsStringEmpty(FBBoxText))
                 {
                   tkn = new DRAROVEL_Tokenizer();
                   try
                   {
                     tkn.Execute(FBBoxText, new char[] {','}, false);
                     try
                     {
                       if (tkn.Result.Count>3)
                       {
                         FBBoxExtent.XMin = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[0]) ;
                         FBBoxExtent.YMin = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[1]) ;
                         FBBoxExtent.XMax = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[2]) ;
                         FBBoxExtent.YMax = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[3]) ;
                       }
                     }
                     catch(Exception)
                     {
                       FBBoxExtent = G.__Global.GisNoWorld();
                     }
                   }
                   finally
                   {
                     object t147 = tkn;
                     __Global.FreeObject( ref t147 );
                     tkn = (DRAROVEL_Tokenizer)t147;
                   }
                 }
                 FPathCRS = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"CRS");
                 G.__Global.URLGetAndDeleteParameterValue(ref FPath,"TRANSPARENT");
                 FStyles = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"STYLES");
                 arg = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"COVERAGE");
                 FUser = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"USER");
                 FPassword = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"PASS");
                 FReferer = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"Referer");
                 FHeaders = G.__Global.URLGetAndDeleteParameterValue(ref FPath,"Headers");
                 FExtraQuery = G.__Global.URLGetQuery(FPath);
                 if (!LorlaRel.RTL.__Global.IsStringEmpty(FExtraQuery))
                 {
                   llen = LorlaRel.RTL.__Global.StringLast(FExtraQuery);
                   if (FExtraQuery[llen]!='&')
                     FExtraQuery += "&" ;
                 }
                 FPath = G.__Global.URLGetPath(FPath);
                 FUser = G.__Global.TemplateProducer( FUser, null, new DRAROVEL_TemplateProducerCallBack( doTemplateProducer ), false ) ;
                 FPassword = G.__Global.TemplateProducer( FPassword, null, new DRAROVEL_TemplateProducerCallBack( doTemplateProducer ), false ) ;
                 sv = arg.Split(new char[] {','});
                 if (sv!=null)
                 {
                   i_ = 0;
                   while(i_ < sv.Length)
                   {
                     {
                       ss = sv[i_];
                       if (!LorlaRel.RTL.__Global.IsStringEmpty(ss))
                         FPathCoverages.Add(ss) ;
                     }
                     i_++;
                   }
                 }
                 if (!LorlaRel.RTL.__Global.IsStringEmpty(FRequestedVersion))
                   stmp = FRequestedVersion ;
                 else
                   stmp = "1.0.0" ;
                 if (LorlaRel.RTL.__Global.IsStringEmpty(args))
                   args = "WCS" ;
                 if (LorlaRel.RTL.__Global.UpperCase(args)!="WCS")
                   LorlaRel.RTL.__Global.Abort() ;
                 if (!LorlaRel.RTL.__Global.IsStringEmpty(stmp))
                   query = lfuri.buildUrl(LorlaRel.RTL.__Global.Format("%sVERSION=%s&SERVICE=WCS&REQUEST=GetCapabilities" , new object[]{ FExtraQuery,stmp}), FPath) ;
                 else
                   query = lfuri.buildUrl(LorlaRel.RTL.__Global.Format("%sSERVICE=WCS&REQUEST=GetCapabilities" , new object[]{ FExtraQuery}), FPath) ;
                 bool has_getcap = false ;
                 bool has_getmap = false ;
                 lfuri.CheckRequest(_path, ref has_getcap, ref has_getmap);
                 if ( has_getmap )
                   return 0 ;
                 DRAROVEL_HttpResponseEx res = null;
                 try
                 {
                   // The task result carries the HTTP response in its Data.Obj. Only a 200
                   // response replaces FXmlDoc.
                   IGIS_AsyncResult r = await lfuri.fetchAsync( query, FUser, FPassword) as IGIS_AsyncResult;
                   res = r.Data.Obj as DRAROVEL_HttpResponseEx;
                   if (res.Status == 200)
                     lfuri.FXmlDoc.LoadFromStream(res.Stream, TXMLEncodingType.xetUnknown);
                 }
                 finally
                 {
                   // The stream is released only when a response object was obtained.
                   if (res != null)
                     LorlaRel.RTL.__Global.FreeObjectNotNil(res.Stream);
                 }
                return 0 ;

              } } ) ;
            }
#endregion
#region /// DescribeCoverageAsString
            /// <summary>
            /// Describe the coverage.
            /// </summary>
            /// <param name="_cvg">
            /// coverage name
            /// </param>
            public void DescribeCoverage(
                 string  _cvg
              )
            {
              // Sends DescribeCoverage for _cvg, inserting the name into the query as given
              // (LoadCoverageBands encodes its name with urlEncode). It then reads the grid size
              // and any Envelope boxes of the response into the shared state.
              WCSClient lf ;
              lf = this;
              {
                  string query ;
                  string stmp ;
                  DRAROVEL_HttpResponse mem = default( DRAROVEL_HttpResponse ) ;
                  if (!LorlaRel.RTL.__Global.IsStringEmpty(FRequestedVersion))
                    stmp = FRequestedVersion ;
                  else
                    stmp = "1.0.0" ;
                  if (!LorlaRel.RTL.__Global.IsStringEmpty(stmp))
                    query = lf.buildUrl(LorlaRel.RTL.__Global.Format("%sVERSION=%s&SERVICE=WCS&REQUEST=DescribeCoverage&COVERAGE=%s" , new object[]{ FExtraQuery,stmp,_cvg}), FPath) ;
                  else
                    query = lf.buildUrl(LorlaRel.RTL.__Global.Format("%sSERVICE=WCS&REQUEST=DescribeCoverage&COVERAGE=%s" , new object[]{ FExtraQuery,_cvg}), FPath) ;
                  mem.Stream = null;
                  try
                  {
                    {
                      mem = lf.fetch(query, FUser, FPassword);
                      // On a non-200 status, FXmlDoc keeps its previous content and the parsing
                      // below runs against that document.
                      if ( mem.Status == 200 )
                        FXmlDoc.LoadFromStream(mem.Stream, TXMLEncodingType.xetUnknown);
                  	}
                  }
                  finally
                  {
                    object t154 = mem.Stream;
                    __Global.FreeObject( ref t154 );
                    mem.Stream = (Stream)t154;
                  }
                IXMLNode xnode, node ;
                string[] glow, ghigh ;
                IXMLNode limits ;
                xnode = FXmlDoc.DocumentElement;
                if (xnode == null)
                  return ;
                try
                  {
                    // extract width and height
                    node = xnode.ChildNodes["CoverageOffering"].ChildNodes["domainSet"].ChildNodes["spatialDomain"].ChildNodes["RectifiedGrid"];
                    if (node!=null)
                    {
                      limits = node.ChildNodes["limits"].ChildNodes["GridEnvelope"];
                      if (limits!=null)
                      {
                        glow = limits.ChildNodes.FindNode("low").Text.Split(new char[] {' '});
                        ghigh = limits.ChildNodes.FindNode("high").Text.Split(new char[] {' '});
                        // Size is inclusive of both grid ends. For example low "0 0" and high "511
                        // 255" give 512 by 256. A missing low or high node or a non-integer value
                        // throws and zeroes both sizes.
                        FMaxCoverageSize.X = LorlaRel.RTL.__Global.StrToInt( ghigh[0])-LorlaRel.RTL.__Global.StrToInt( glow[0])+1 ;
                        FMaxCoverageSize.Y = LorlaRel.RTL.__Global.StrToInt( ghigh[1])-LorlaRel.RTL.__Global.StrToInt( glow[1])+1 ;
                      }
                    }

                    // update the coverage
                    IXMLNode enode;
                    DRAROVEL_WCSCoverage cov ;
                    DRAROVEL_WCSCoverageBoundingBox bbox ;
                    int i_2 ;
                    node = xnode.ChildNodes["CoverageOffering"].ChildNodes["domainSet"].ChildNodes["spatialDomain"];
                    // Envelopes are added only to a coverage already in FCoverages under the exact
                    // same name. Each one is added again on a repeat call.
                    cov = lf.GetCoverageByName(_cvg);
                    if (cov!=null)
                    {
                      for (i_2 = 0; i_2 < node.ChildNodes.Count; i_2 ++)
                      {
                        int i = i_2;
                        enode = node.ChildNodes[i];
                        if (enode.LocalName == "Envelope")
                        {
                          bbox = new DRAROVEL_WCSCoverageBoundingBox();
                          bbox.BoundingBox = lf.parseBoundingBox(enode);
                          // The Envelope's srsName becomes the box's CRS key, as read.
                          // parseBoundingBox reads its gml:pos children by position.
                          bbox.CRS = LorlaRel.RTL.__Global.VarToString(lf.getAttribute(enode, "srsName"));
                          cov.CRSBBox.Add(bbox);
                        }
                      }
                    }
                  }
                  catch(Exception)
                  {
                    // The catch covers the whole parse, so boxes added before the exception stay
                    // on the coverage while the size drops to 0 by 0.
                    FMaxCoverageSize.X =0 ;
                    FMaxCoverageSize.Y =0 ;
                  }
                }
              return ;
             }
#endregion
#region /// DescribeCoverageAsString
            /// <summary>
            /// Describe the coverage.
            /// </summary>
            /// <param name="_cvg">
            /// coverage name
            /// </param>
            /// <returns>
            /// task with the result code
            /// </returns>
            public Task<int>  DescribeCoverageAsync (
                    string  _cvg
                   )
            {
              // Task form of DescribeCoverage. It fetches through fetchAsync, parses the same
              // elements into the same fields, and yields 0 on each return path shown.
              return Task.Run( async ( ) => {
              WCSClient lf ;
              lf = this;
              {
                  string query ;
                  string stmp ;
                  if (!LorlaRel.RTL.__Global.IsStringEmpty(FRequestedVersion))
                    stmp = FRequestedVersion ;
                  else
                    stmp = "1.0.0" ;
                  if (!LorlaRel.RTL.__Global.IsStringEmpty(stmp))
                    query = lf.buildUrl(LorlaRel.RTL.__Global.Format("%sVERSION=%s&SERVICE=WCS&REQUEST=DescribeCoverage&COVERAGE=%s" , new object[]{ FExtraQuery,stmp,_cvg}), FPath) ;
                  else
                    query = lf.buildUrl(LorlaRel.RTL.__Global.Format("%sSERVICE=WCS&REQUEST=DescribeCoverage&COVERAGE=%s" , new object[]{ FExtraQuery,_cvg}), FPath) ;
                  int result = 0;
                  DRAROVEL_HttpResponseEx res = null;
                  try
                  {
                    {
                        IGIS_AsyncResult r = await lf.fetchAsync( query, FUser, FPassword) as IGIS_AsyncResult;

                        res = r.Data.Obj as DRAROVEL_HttpResponseEx;
                        if (res.Status == 200)
                          lf.FXmlDoc.LoadFromStream(res.Stream, TXMLEncodingType.xetUnknown);
                  	}
                  }
                  finally
                  {
                    // The finally block reads res.Stream, so it depends on fetchAsync having
                    // produced a response object.
                    LorlaRel.RTL.__Global.FreeObjectNotNil(res.Stream);
                  }
                IXMLNode xnode, node ;
                string[] glow, ghigh ;
                IXMLNode limits ;
                xnode = FXmlDoc.DocumentElement;
                if (xnode == null)
                  return result ;
                try
                  {
                    // extract width and height
                    node = xnode.ChildNodes["CoverageOffering"].ChildNodes["domainSet"].ChildNodes["spatialDomain"].ChildNodes["RectifiedGrid"];
                    if (node!=null)
                    {
                      limits = node.ChildNodes["limits"].ChildNodes["GridEnvelope"];
                      if (limits!=null)
                      {
                        glow = limits.ChildNodes.FindNode("low").Text.Split(new char[] {' '});
                        ghigh = limits.ChildNodes.FindNode("high").Text.Split(new char[] {' '});
                        FMaxCoverageSize.X = LorlaRel.RTL.__Global.StrToInt( ghigh[0])-LorlaRel.RTL.__Global.StrToInt( glow[0])+1 ;
                        FMaxCoverageSize.Y = LorlaRel.RTL.__Global.StrToInt( ghigh[1])-LorlaRel.RTL.__Global.StrToInt( glow[1])+1 ;
                      }
                    }

                    // update the coverage
                    IXMLNode enode;
                    DRAROVEL_WCSCoverage cov ;
                    DRAROVEL_WCSCoverageBoundingBox bbox ;
                    int i_2 ;
                    node = xnode.ChildNodes["CoverageOffering"].ChildNodes["domainSet"].ChildNodes["spatialDomain"];
                    cov = lf.GetCoverageByName(_cvg);
                    if (cov!=null)
                    {
                      for (i_2 = 0; i_2 < node.ChildNodes.Count; i_2 ++)
                      {
                        int i = i_2;
                        enode = node.ChildNodes[i];
                        if (enode.LocalName == "Envelope")
                        {
                          bbox = new DRAROVEL_WCSCoverageBoundingBox();
                          bbox.BoundingBox = lf.parseBoundingBox(enode);
                          bbox.CRS = LorlaRel.RTL.__Global.VarToString(lf.getAttribute(enode, "srsName"));
                          cov.CRSBBox.Add(bbox);
                        }
                      }
                    }
                  }
                  catch(Exception)
                  {
                    FMaxCoverageSize.X =0 ;
                    FMaxCoverageSize.Y =0 ;
                  }
                }
              return 0 ;

              } ) ;
            }
#endregion
#region /// GetMapAsString
            /// <summary>
            /// Retrieve a coverage from the service
            /// </summary>
            /// <returns>
            /// http response; empty if the query did not change
            /// </returns>
            public DRAROVEL_HttpResponse GetCoverage (
              string  _path,
              string  _version,
              DRAROVEL_Extent  _extent,
              string  _format,
              string  _crs,
              int  _width,
              int  _height,
              string  _tmppath,
              string  _coverage,
              bool  _ignoreURI,
              bool  _axisReversed
            )
            {
                  // Builds a GetCoverage URL for one extent and pixel size and fetches it, unless
                  // the URL equals the last one sent. The returned stream belongs to the caller. A
                  // skipped repeat returns a response whose Stream is null.
                  WCSClient lf ;
                  lf = this;
                string surn = null, sepsg, cid = null,  bid = null ;
                DRAROVEL_Extent ext ;
                DRAROVEL_HttpResponse mem = default( DRAROVEL_HttpResponse ) ;
                  string query, spath ;
                  string sformat ;
                // A version given in the original path beats the caller's version, and the choice
                // is stored in FVersion, which the Version property then reports.
                if (!LorlaRel.RTL.__Global.IsStringEmpty(FRequestedVersion))
                  FVersion = FRequestedVersion ;
                else
                  FVersion = _version ;
                if (!_ignoreURI)
                  spath = FGetCoverageUri.get_Values("Get");
                else
                  spath = "";
                // The advertised endpoint is used unless it is empty or points at localhost while
                // the caller's path does not. In those cases the caller's _path is used.
                if (LorlaRel.RTL.__Global.IsStringEmpty(spath))
                  spath = _path ;
                else if ( LorlaRel.RTL.__Global.Pos("://localhost", spath) >= 0 && LorlaRel.RTL.__Global.Pos("://localhost", _path) < 0 )
                  spath = _path ;
                // Swaps the axes of both corners. For example XMin 10, YMin 40, XMax 12, YMax 42
                // is sent as 40,10,42,12.
                if (_axisReversed)
                {
                  ext.XMin = _extent.YMin;
                  ext.YMin = _extent.XMin;
                  ext.XMax = _extent.YMax;
                  ext.YMax = _extent.XMax;
                }
                else
                  ext = _extent ;
                  // FVersion picks the parameter names. Exactly "1.0.0" gives COVERAGE and BBOX. A
                  // version where Pos finds "1.1" at index 0, such as "1.1.2", gives IDENTIFIER
                  // and BOUNDINGBOX plus a URN suffix. Anything ordinally at or above "2.0.0"
                  // gives COVERAGEID and BBOX.
                  if (FVersion == "1.0.0") {
                      cid = "COVERAGE";
                      bid = "BBOX";
                      surn = "";
                  } else if (LorlaRel.RTL.__Global.Pos("1.1", FVersion) == 0) {
                      cid = "IDENTIFIER";
                      bid = "BOUNDINGBOX";
                      // Takes the text after the first colon of _crs, so "EPSG:3857" yields
                      // "3857". A _crs with no colon makes the index-1 lookup throw.
                      sepsg = _crs.Split(new char[]{':'})[1];
                      surn = ",urn:ogc:def:crs:EPSG::" + sepsg;
                  } else if (string.CompareOrdinal(FVersion, "2.0.0") >= 0) {
                      cid = "COVERAGEID";
                      bid = "BBOX";
                      surn = "";
                  }
                // An empty format is sent as GeoTIFF.
                if (LorlaRel.RTL.__Global.IsStringEmpty(_format))
                    sformat = "GeoTIFF";
                else
                    sformat = _format;
                // The VERSION value sent, the key names (cid, bid) and the URN suffix all follow
                // FVersion. The bounding box is written as four dot-decimal numbers with surn
                // appended; for 1.1 with EPSG:4326 that gives
                // "BOUNDINGBOX=xmin,ymin,xmax,ymax,urn:ogc:def:crs:EPSG::4326".
                query = lf.buildUrl(LorlaRel.RTL.__Global.Format("VERSION=%s&SERVICE=WCS&REQUEST=GetCoverage&%s=%s,%s,%s,%s%s&FORMAT=%s&WIDTH=%d&HEIGHT=%d&%s=%s&STYLES=%s&%s%s=%s" , new object[]{ FVersion,
                  bid , LorlaRel.RTL.__Global.DotFloatToStr(ext.XMin) , LorlaRel.RTL.__Global.DotFloatToStr(ext.YMin) , LorlaRel.RTL.__Global.DotFloatToStr(ext.XMax) , LorlaRel.RTL.__Global.DotFloatToStr(ext.YMax), surn,sformat ,( _width ) ,( _height ) ,
                  FCRSParamName , _crs,FStyles ,FExtraQuery , cid, _coverage
                  }), spath) ;
                  mem.Stream = null;
                  // The last query is recorded only after fetch returns. A fetch that throws
                  // leaves the old value, so the same request is retried on the next call.
                  if (FLastCoverageQuery != query) {
                    mem = lf.fetch( query, FUser, FPassword ) ;
                    FLastCoverageQuery = query;
                  }
                return mem ;

            }
#endregion
#region /// GetMapAsString
            /// <summary>
            /// Retrieve a coverage from the service
            /// </summary>
            /// <returns>
            /// task with the request result
            /// </returns>
            public Task<IGIS_AsyncResult> GetCoverageAsync (
              string  _path,
              string  _version,
              DRAROVEL_Extent  _extent,
              string  _format,
              string  _crs,
              int  _width,
              int  _height,
              string  _tmppath,
              string  _coverage,
              bool  _ignoreURI,
              bool  _axisReversed
            )
            {
              // Task form of GetCoverage with the same version, endpoint, axis and deduplication
              // rules. A repeated URL yields a fresh result object with Code 0 instead of a
              // request.
              return Task.Run( async ( ) => {
                  WCSClient lf ;
                  lf = this;
                string surn = null, sepsg, cid = null,  bid = null ;
                DRAROVEL_Extent ext ;
                  string query, spath ;
                  string sformat ;
                if (!LorlaRel.RTL.__Global.IsStringEmpty(FRequestedVersion))
                  FVersion = FRequestedVersion ;
                else
                  FVersion = _version ;
                if (!_ignoreURI)
                  spath = FGetCoverageUri.get_Values("Get");
                else
                  spath = "";
                if (LorlaRel.RTL.__Global.IsStringEmpty(spath))
                  spath = _path ;
                else if ( LorlaRel.RTL.__Global.Pos("://localhost", spath) >= 0 && LorlaRel.RTL.__Global.Pos("://localhost", _path) < 0 )
                  spath = _path ;
                if (_axisReversed)
                {
                  ext.XMin = _extent.YMin;
                  ext.YMin = _extent.XMin;
                  ext.XMax = _extent.YMax;
                  ext.YMax = _extent.XMax;
                }
                else
                  ext = _extent ;
                  if (FVersion == "1.0.0") {
                      cid = "COVERAGE";
                      bid = "BBOX";
                      surn = "";
                  } else if (LorlaRel.RTL.__Global.Pos("1.1", FVersion) == 0) {
                      cid = "IDENTIFIER";
                      bid = "BOUNDINGBOX";
                      sepsg = _crs.Split(new char[]{':'})[1];
                      surn = ",urn:ogc:def:crs:EPSG::" + sepsg;
                  } else if (string.CompareOrdinal(FVersion, "2.0.0") >= 0) {
                      cid = "COVERAGEID";
                      bid = "BBOX";
                      surn = "";
                  }
                if (LorlaRel.RTL.__Global.IsStringEmpty(_format))
                    sformat = "GeoTIFF";
                else
                    sformat = _format;
                // The VERSION value sent, the key names and the URN suffix all follow FVersion.
                query = lf.buildUrl(LorlaRel.RTL.__Global.Format("VERSION=%s&SERVICE=WCS&REQUEST=GetCoverage&%s=%s,%s,%s,%s%s&FORMAT=%s&WIDTH=%d&HEIGHT=%d&%s=%s&STYLES=%s&%s%s=%s" , new object[]{ FVersion,
                  bid , LorlaRel.RTL.__Global.DotFloatToStr(ext.XMin) , LorlaRel.RTL.__Global.DotFloatToStr(ext.YMin) , LorlaRel.RTL.__Global.DotFloatToStr(ext.XMax) , LorlaRel.RTL.__Global.DotFloatToStr(ext.YMax), surn,sformat ,( _width ) ,( _height ) ,
                  FCRSParamName , _crs,FStyles ,FExtraQuery , cid, _coverage
                  }), spath) ;
                  IGIS_AsyncResult result = null;
                  if (FLastCoverageQuery != query) {
                    // The task result is passed through unchanged. The caller finds the HTTP
                    // response in its data and owns its stream.
                    IGIS_AsyncResult r = await lf.fetchAsync(query, FUser, FPassword) as IGIS_AsyncResult;
                    result = r;
                    FLastCoverageQuery = query;
                  } else {
                    result = new DRAROVEL_AsyncResult() as IGIS_AsyncResult;
                    result.Code = 0;
                  }
                return result ;

              } ) ;
            }
#endregion
            /// <summary>
            /// Compares both strings upper-cased, as plain substrings anywhere in the path. For
            /// example "...?service=WCS&amp;request=GetCoverage&amp;coverage=a" sets only _getmap,
            /// and "Request=GETCAPABILITIES" sets only _getcap.
            /// </summary>
            public void CheckRequest(string  _path, ref bool _getcap, ref bool _getmap)
            {
                _getcap = LorlaRel.RTL.__Global.Pos( LorlaRel.RTL.__Global.UpperCase("request=GetCapabilities"), LorlaRel.RTL.__Global.UpperCase(_path)) > -1;
                _getmap = LorlaRel.RTL.__Global.Pos( LorlaRel.RTL.__Global.UpperCase("request=GetCoverage"), LorlaRel.RTL.__Global.UpperCase(_path)) > -1;
            }
#region /// GetCoverageByName
            /// <summary>
            /// Retrieve given coverage from buffered list.
            /// </summary>
            /// <param name="_name">
            /// coverage identifier
            /// </param>
            /// <returns>
            /// GIS_WCSCoverage of null if given layer is missing
            /// </returns>
            public DRAROVEL_WCSCoverage  GetCoverageByName (
              string  _name
            )
            {
              // Linear search returning the first coverage whose name matches exactly, case
              // included, or null when none does.
              int  i ;
              DRAROVEL_WCSCoverage result = null ;
              DRAROVEL_WCSCoverage tmp ;
              int i_ ;
              for (i_ = 0; i_ < FCoverages.Count; i_ ++)
              {
                i = i_;
                tmp = FCoverages[i];
                if (tmp.Name == _name)
                {
                  result = tmp;
                  return result ;
                }
              }
              return result ;
            }
#endregion
#region /// MaxExtent
            /// <summary>
            /// Return max extent of all coveragaes.
            /// </summary>
            /// <returns>
            /// extent
            /// </returns>
            public DRAROVEL_Extent MaxExtent()
            {
              // Combines the lon/lat boxes of all coverages with GisMaxExtent, starting from
              // no-world. An empty list returns the no-world extent.
              int  i ;
              DRAROVEL_Extent result = G.__Global.GisNoWorld() ;
              int i_ ;
              for (i_ = 0; i_ < FCoverages.Count; i_ ++)
              {
                i = i_;
                result = G.__Global.GisMaxExtent(result, FCoverages[i].LatLonBBox) ;
              }
              return result ;
            }
#endregion
#region /// MaxExtentForCRS
            /// <summary>
            /// Return maximal coverage extent for a given projection.
            /// </summary>
            /// <param name="_crs">
            /// CRS name
            /// </param>
            /// <returns>
            /// extent
            /// </returns>
            public DRAROVEL_Extent MaxExtentForCRS( string _crs )
            {
              // Per coverage, only the first CRS box whose CRS matches _crs without regard to case
              // takes part. For example "epsg:4326" matches a box stored as "EPSG:4326". Coverages
              // without a matching box add nothing.
              int  i ;
              int  j ;
              DRAROVEL_Extent result = G.__Global.GisNoWorld() ;
              DRAROVEL_WCSCoverage c ;
              int i_ ;
              for (i_ = 0; i_ < FCoverages.Count; i_ ++)
              {
                i = i_;
                c = FCoverages[i];
                if (c.CRSBBox != null) {
                    for (j = 0; j < c.CRSBBox.Count; j++) {
                        if (LorlaRel.RTL.__Global.CompareText(_crs, c.CRSBBox[j].CRS) == 0) {
                            result = G.__Global.GisMaxExtent(result, c.CRSBBox[j].BoundingBox) ;
                            break;
                        }
                    }
                }
              }
              return result ;
            }
#endregion
#region /// DefaultCoverageName
            /// <summary>
            /// Return default coverage.
            /// </summary>
            /// <returns>
            /// name
            /// </returns>
            public string DefaultCoverageName ()
            {
              DRAROVEL_WCSCoverage lc ;
              // First coverage in list order, which is capabilities order or the path's first
              // name. With no coverages it returns "".
              if (FCoverages.Count > 0)
                lc = FCoverages[0];
              else
                lc = null;
              string result ;
              if (lc != null)
                result = lc.Name;
              else
                result = "";
              return result ;
            }
#endregion
#region /// LoadCoverageBands
            /// <summary>
            /// Load coverage bands.
            /// </summary>
            /// <param name="_cvg">
            /// coverage to be updated with bands
            /// </param>
            /// <param name="_ignoreURI">
            /// if true URI from .ovr file will be used for DescribeCoverage request
            /// </param>
            public void LoadCoverageBands(
                 DRAROVEL_WCSCoverage _cvg,
                 bool _ignoreURI
             )
            {
              // Re-describes one coverage with a DescribeCoverage request fixed at version 1.0.0,
              // whatever version was requested. It then merges the response's CRS, format and
              // envelope data into _cvg through parseCoverageDescription. A null coverage returns
              // before any request.
              WCSClient lf ;
              lf = this;
              {
                  string query ;
                  string spath ;
                  if (_cvg == null) return ;
                  DRAROVEL_HttpResponse mem = default( DRAROVEL_HttpResponse ) ;
                 // The name is percent-encoded, so a name such as "sea temp" is sent as
                 // "sea%20temp".
                 String sn = lf.urlEncode(_cvg.Name);
                  if (!_ignoreURI)
                    spath = FDescribeCoverageUri.get_Values("Get");
                  else
                    spath = "";
                  // Endpoint choice mirrors GetCoverage, but the fallback is FPath, the base path
                  // kept by Execute, instead of a caller-supplied path.
                  if (LorlaRel.RTL.__Global.IsStringEmpty(spath))
                    spath = FPath ;
                  else if ( LorlaRel.RTL.__Global.Pos("://localhost", spath) >= 0 && LorlaRel.RTL.__Global.Pos("://localhost", FPath) < 0 )
                    spath = FPath ;
                  query = lf.buildUrl(LorlaRel.RTL.__Global.Format("%sVERSION=1.0.0&SERVICE=WCS&REQUEST=DescribeCoverage&COVERAGE=%s" , new object[]{ FExtraQuery,sn}), spath) ;
                  mem.Stream = null;
                  try
                  {
                    {
                      mem = lf.fetch(query, FUser, FPassword);
                      // A non-200 status leaves the previous document loaded, and
                      // parseCoverageDescription then reads that one.
                      if ( mem.Status == 200 )
                        FXmlDoc.LoadFromStream(mem.Stream, TXMLEncodingType.xetUnknown);
                  	}
                  }
                  finally
                  {
                    object t180 = mem.Stream;
                    __Global.FreeObject( ref t180 );
                    mem.Stream = (Stream)t180;
                  }
                  lf.parseCoverageDescription(_cvg);
              }
              return ;
             }
#endregion
#region /// Last path
            /// <summary>
            /// Last requested http path.
            /// </summary>
            public string GetLastPath()
            {
                // Path of the last fetch, without the proxy prefix that fetch puts in front of it.
                return FLastPath;
            }
#endregion
#region /// Available formats.
            /// <summary>
            /// List of available formats.
            /// </summary>
            public TStringList GetFormats()
            {
                // Returns the live list, which is null until BuildServicesList or
                // BuildServicesFromPath has created it.
                return FFormats;
            }
#endregion
#region /// Version
            /// <summary>
            /// Version of protocol
            /// </summary>
            public string Version
            {
              get {
                {
                    // Reflects the last writer: the capabilities version attribute, the requested
                    // version, or the version chosen by the last GetCoverage call.
                    return FVersion;
                }
              }
            }
#endregion
#region /// Path
            /// <summary>
            /// path with GetCaps request.
            /// </summary>
            public string Path
            {
              get {
                {
                    // Base path after Execute removed the handled parameters and the query string.
                    return FPath;
                }
              }
            }
#endregion
#region /// Error
            /// <summary>
            /// Service error message.
            /// </summary>
            public string Error
            {
              get {
                {
                    // Set only by BuildServicesList; it is "" when a service section was
                    // recognized.
                    return FError;
                }
              }
            }
#endregion

#region /// Requested version.
            /// <summary>
            /// Version requested in the path.
            /// </summary>
            public string GetRequestedVersion()
            {
                return FRequestedVersion;
            }
#endregion
            /// <summary>
            /// Format requested in the path.
            /// </summary>
            public string GetRequestedFormat()
            {
                return FRequestedFormat;
            }

            public string GetStyles()
            {
                return FStyles;
            }

            public TStringList GetPathCoverages()
            {
                // Live list of names from the COVERAGE parameter, accumulated over every Execute
                // call.
                return FPathCoverages;
            }

#region /// CRS
            /// <summary>
            /// Selected CRS
            /// </summary>
            public string GetCRS()
            {
                return FPathCRS;
            }
#endregion
#region /// Coverages
            /// <summary>
            /// Get list of coverages available.
            /// </summary>
            public TObjectList<DRAROVEL_WCSCoverage> Coverage
            {
              get {
                {
                    // Live, mutable list; adding to it or removing from it changes what
                    // GetCoverageByName and the extent methods see.
                    return FCoverages;
                }
              }
            }
#endregion
#region /// Coverage names
            /// <summary>
            /// Coverage names.
            /// </summary>
            public TStringList GetCoverageNames()
            {
                return FCoverageNames;
            }
#endregion
#region /// CRS list
            /// <summary>
            /// Get list of CRS-es.
            /// </summary>
            public TStringList GetCRSList()
            {
                // Sorted and free of duplicates because of the settings made in the constructor.
                return FCRSList;
            }
#endregion
#region /// UserAgent
            /// <summary>
            /// User agent HTTP header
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
#endregion
#region /// ProxyUrl
            /// <summary>
            /// Additional ProxyUrl.
            /// </summary>
            public string ProxyUrl
            {
                get {
                    return FProxyUrl;
                }
                set {
                    // Put in front of every fetched path by plain string concatenation.
                    FProxyUrl = value;
                }
            }
#endregion
#region /// TimeOut
            /// <summary>
            /// Timeout for http requests.
            /// </summary>
            public int TimeOut
            {
                get {
                    // Passed to both fetch and fetchAsync with every request.
                    return FTimeOut;
                }
                set {
                    FTimeOut = value;
                }
            }
#endregion
#region /// Amount of data loaded from the net.
            /// <summary>
            /// Bytes loaded from server.
            /// </summary>
            public long GetBytesLoaded()
            {
                // Counts only response streams from the synchronous fetch.
                return FBytesLoaded;
            }
#endregion
#region /// Ignore returned projection.
            /// <summary>
            /// Ignore returned projection.
            /// </summary>
            public bool GetIgnoreProjection()
            {
                return FIgnoreProjection;
            }

            /// <summary>
            /// Ignore returned projection.
            /// </summary>
            public void SetIgnoreProjection(bool value)
            {
                FIgnoreProjection = value;
            }
#endregion
#region /// Max coverage size
            /// <summary>
            /// Max coverage size.
            /// </summary>
            public Point GetMaxCoverageSize()
            {
                // 0 by 0 until a DescribeCoverage parse sets it, and again after that parse fails.
                return FMaxCoverageSize;
            }
#endregion
            /// <summary>
            /// Lets a new query override same-named parameters already in the path. Any parameter
            /// of the path's own query whose name appears in _pa.query is dropped, and both parts
            /// are rebuilt joined by '&amp;'. For example path query "map=a&amp;FORMAT=png" with
            /// new query "FORMAT=tiff&amp;SERVICE=WCS" keeps only map=a on the path side.
            /// </summary>
            internal static void mergeQuery(ref UrlParts _pa)
            {
              // With no new query, or a path without its own query, both parts are left exactly as
              // given.
              if ( LorlaRel.RTL.__Global.IsStringEmpty( _pa.query ) )
                return ;
              TStringList query = null ;

              TStringList src = null ;

              try
              {
                string path ;
                string first ;
                int idx ;
                first = G.__Global.URLGetQuery( _pa.strpath);
                if ( LorlaRel.RTL.__Global.IsStringEmpty( first ) )
                  return ;
                path = G.__Global.URLGetPath( _pa.strpath);
                query = G.__Global.URLGetParameters( "?" + first ) ;
                src = G.__Global.URLGetParameters( "?" + _pa.query ) ;
                {
                  int i_ ;
                  for (i_ = 0; i_ < src.Count ; i_ ++)
                  {
                    int i = i_;
                    // IndexOfName gives one position, so for each new name at most one entry of
                    // the path's query is removed.
                    idx = query.IndexOfName(src.get_Names(i));
                    if ( idx >= 0 )
                      query.Delete(idx);
                  }
                }
                _pa.query = "";
                {
                  int i_ ;
                  for (i_ = 0; i_ < src.Count ; i_ ++)
                  {
                    int i = i_;
                    if ( i == 0 )
                      _pa.query += ( src[ i ] );
                    else
                      _pa.query += ( "&" + src[ i ] );
                  }
                }
                // The path is rebuilt from URLGetPath followed by the surviving parameters.
                // buildUrl then trims any trailing '?' or '&' that this leaves.
                _pa.strpath = path;
                {
                  int i_ ;
                  for (i_ = 0; i_ < query.Count ; i_ ++)
                  {
                    int i = i_;
                    if ( i == 0 )
                      _pa.strpath += ( query[ i ] );
                    else
                      _pa.strpath += ( "&" + query[ i ] );
                  }
                }
              }
              finally
              {
                // Both temporary lists are released even when the early return above leaves them
                // unassigned.
                object t149 = query;
                __Global.FreeObject( ref t149 );
                query = (TStringList)t149;
                t149 = src;
                __Global.FreeObject( ref t149 );
                src = (TStringList)t149;
              }
            }
           /// <summary>
           /// Carries a path and a query by ref between buildUrl and mergeQuery, so one call can
           /// rewrite both.
           /// </summary>
           internal struct UrlParts
           {
             public string query;
             public string strpath;
           }
        }
    }
}
