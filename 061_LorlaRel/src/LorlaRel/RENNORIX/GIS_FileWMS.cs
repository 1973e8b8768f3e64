/*
 * Wraps a WMS capabilities engine, kept as FService and cast to T_wmsCapabilities on every use.
 * The wrapper exposes the service's layers, coordinate systems and request builders. Load must run
 * first: it copies the connection settings into the engine and then parses the capabilities from a
 * stream, from the service, or from the parameters of a predefined URL. GetMap, GetFeatureInfo and
 * GetExtent then combine the parsed data with overrides held here: selected, forced and predefined
 * SRS, predefined version, format and styles, and the axis-order flags. IsAxisSwapped is called
 * per request to decide whether X and Y are exchanged. GetLayers and FindLayer copy the engine's
 * layer tree into public DRAROVEL_WMSLayer objects.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;


namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Common WMS layer explorer.
    /// </summary>
    public class DRAROVEL_WMSLayer : DRAROVEL_ObjectDisposable
    {

        /// <summary>
        /// Only SubLayers is released here; the other members are strings and extents.
        /// </summary>
        protected internal override void doDestroy()
        {
            object tmpObj;
            tmpObj = SubLayers; LorlaRel.RTL.__Global.FreeObject(ref tmpObj); SubLayers = (TObjectList<object>)tmpObj;
            base.doDestroy();
        }
        /// <summary>
        ///   Name.
        /// </summary>
        public string Name;

        /// <summary>
        ///   Title.
        /// </summary>
        public string Title;

        /// <summary>
        ///   Info (description).
        /// </summary>
        public string Info;

        /// <summary>
        ///   WGS84 coordinate system boundary.
        /// </summary>
        public DRAROVEL_Extent LatLonBBox;

        /// <summary>
        ///   Subordinate layers.
        /// </summary>
        public TObjectList<object> SubLayers;

        /// <summary>
        ///   Coordinate system names.
        /// </summary>
        public string CRS;

        /// <summary>
        ///   Bounding boxes for supported CRSs.
        /// </summary>
        public DRAROVEL_Extent CRSBBox;

        /// <summary>
        ///   Legend URL.
        /// </summary>
        public string Legend;

        /// <summary>
        ///   Suported styles
        /// </summary>
        public string Style;

        /// <summary>
        ///   Minimal scale denominator (related to Scale=1/100,000 (image) size for the same dpi).
        /// </summary>
        public double MinScaleDenominator;

        /// <summary>
        ///   Maximal scale denominator (related to Scale=1/100,000 (image) size for the same dpi).
        /// </summary>
        public double MaxScaleDenominator;

        /// <summary>
        ///   Creates an instance of DRAROVEL_WMSLayer.
        /// </summary>
        public DRAROVEL_WMSLayer() : base()
        {
            // Empty strings and GisNoWorld extents mean "not provided". FindLayer and
            // CopySubLayers leave these defaults in place when the source layer has no matching
            // entry.
            Name = "";
            Title = "";
            LatLonBBox = __Global.GisNoWorld();
            CRS = "";
            CRSBBox = __Global.GisNoWorld();
            SubLayers = new TObjectList<object>(true);
            Legend = "";
            Style = "";
        }
    }

    /// <summary>
    /// Common WMS service wrapper.
    /// </summary>
    public class DRAROVEL_FileWMS : DRAROVEL_ObjectDisposable
    {

        /// <summary>
        /// Typed as object and cast to T_wmsCapabilities at each use. It is created in the
        /// constructor and freed in doDestroy, so every accessor assumes the instance is still
        /// alive.
        /// </summary>
        internal object FService;

        /// <summary>
        /// Copied from the engine at the end of Load. It reflects only the last Load call, not
        /// errors from later requests.
        /// </summary>
        internal string FError;

        internal DRAROVEL_TemplateProducerEvent FPasswordEvent;

        internal IGIS_Viewer FViewer;

        internal object FLayer;

        internal string FUserAgent;

        internal int FTimeOut;

        /// <summary>
        /// Set by Load from the engine's FindDefaultLayer.
        /// </summary>
        internal string FDefaultLayer;

        /// <summary>
        /// Empty means no choice has been made yet. GetMap and GetFeatureInfo then send
        /// "EPSG:4326".
        /// </summary>
        internal string FSelectedSRS;

        /// <summary>
        /// Takes precedence over the service's PredefinedSRS when read through ForcedSRS; setting
        /// it to empty restores that fallback.
        /// </summary>
        internal string FForcedSRS;

        /// <summary>
        /// When true, IsAxisSwapped ignores the coordinate-system rule and starts from false;
        /// AxisOrderReversed can still flip it afterwards.
        /// </summary>
        internal bool FAxisOrderIgnored;

        internal bool FAxisOrderReversed;

        /// <summary>
        /// Passed unchanged into every GetMap and GetFeatureInfo call of the engine.
        /// </summary>
        internal bool FIgnoreInternalURI;

        protected internal string fget_ProxyUrl()
        {
            string result;

            // Reads and writes go straight to the engine, so Load copying ProxyUrl into the engine
            // assigns the engine's own value back to it.
            result = (FService as T_wmsCapabilities).ProxyUrl;
            return result;
        }

        protected internal void fset_ProxyUrl(string _value)
        {
            (FService as T_wmsCapabilities).ProxyUrl = _value;
        }

        protected internal string fget_LastUrl()
        {
            string result;

            result = (FService as T_wmsCapabilities).LastUrl;
            return result;
        }

        protected internal LorlaRel.RTL.TStrings fget_QueryableLayers()
        {
            LorlaRel.RTL.TStrings result;
            result = (FService as T_wmsCapabilities).QueryableLayers;
            return result;
        }

        protected internal LorlaRel.RTL.TStrings fget_ImageFormats()
        {
            LorlaRel.RTL.TStrings result;

            result = (FService as T_wmsCapabilities).ImageFormats;
            return result;
        }

        protected internal LorlaRel.RTL.TStrings fget_AllLayers()
        {
            LorlaRel.RTL.TStrings result;

            result = (FService as T_wmsCapabilities).AllLayers;
            return result;
        }

        protected internal LorlaRel.RTL.TStrings fget_AllLayersCaptions()
        {
            LorlaRel.RTL.TStrings result;

            result = (FService as T_wmsCapabilities).AllLayersCaptions;
            return result;
        }

        protected internal LorlaRel.RTL.TStrings fget_AllSRS()
        {
            T_wmsCapabilities myo;
            LorlaRel.RTL.TStrings result;

            myo = FService  as T_wmsCapabilities;

            // A non-empty PredefinedSRS value replaces the text of oAllSRS before the SRS list is read, so the
            // list holds only that entry.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(myo.PredefinedSRS))
                myo.oAllSRS.Text = myo.PredefinedSRS;

            // Each read may rewrite the engine's SRS list, so the returned list is the engine's
            // live list rather than a snapshot.
            result = myo.AllSRS;
            return result;
        }

        protected internal string fget_ForcedSRS()
        {
            T_wmsCapabilities myo;
            string result;

            myo = FService as T_wmsCapabilities;
            // A user-forced SRS takes precedence; when it is empty the value comes from PredefinedSRS.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(FForcedSRS))
                result = FForcedSRS;
            else
                result = myo.PredefinedSRS;
            // Example: with FForcedSRS "" and PredefinedSRS "EPSG:2180", the result is
            // "EPSG:2180"; with FForcedSRS "EPSG:3857", the result is "EPSG:3857" whatever was
            // predefined.
            return result;
        }

        protected internal void fset_ForcedSRS(string _value)
        {
            FForcedSRS = _value;
        }

        protected internal string fget_PredefinedVersion()
        {
            string result;

            result = (FService as T_wmsCapabilities).PredefinedVersion;
            return result;
        }

        protected internal string fget_PredefinedFormat()
        {
            string result;

            result = (FService as T_wmsCapabilities).PredefinedFormat;
            return result;
        }

        protected internal string fget_PredefinedStyles()
        {
            string result;

            result = (FService as T_wmsCapabilities).PredefinedStyles;
            return result;
        }

        protected internal LorlaRel.RTL.TStrings fget_PredefinedLayers()
        {
            LorlaRel.RTL.TStrings result;

            result = (FService as T_wmsCapabilities).PredefinedLayers;
            return result;
        }

        protected internal string fget_DefaultSRS()
        {
            T_wmsCapabilities myo;
            string result = null;

            myo = FService as T_wmsCapabilities;
            // Three outcomes: a null list gives "", a non-empty list gives its first entry, and an
            // empty list leaves the result null.
            if (myo.AllSRS != null) {
                    if (myo.AllSRS.Count > 0)
                        result = (FService as T_wmsCapabilities).AllSRS[0];
                } else
                    result = "";

            return result;
        }

        protected internal int fget_MaxWidth()
        {
            int result;

            result = (FService as T_wmsCapabilities).MaxWidth;
            return result;
        }

        protected internal int fget_MaxHeight()
        {
            int result;

            result = (FService as T_wmsCapabilities).MaxHeight;
            return result;
        }

        protected internal long fget_TransmittedBytes()
        {
            long result;

            result = (FService as T_wmsCapabilities).iBytes;
            return result;
        }

        protected internal string fget_ServiceVersion()
        {
            string result;

            result = (FService as T_wmsCapabilities).Version;
            return result;
        }

        protected internal string fget_ServiceInfo()
        {
            string result;

            // Title and abstract are joined by a CR LF line break.
            result = (FService as T_wmsCapabilities).sTitle + "\r\n" +
              (FService as T_wmsCapabilities).sAbstract;
            return result;
        }

        internal bool IsAxisSwapped()
        {
            T_wmsCapabilities myo;
            bool result;
            bool wss;

            wss = false;
            result = false;
            // The decision starts from the coordinate system of the engine's layer; without one,
            // the rule part yields false.
            myo = FService as T_wmsCapabilities;
            if ((myo.oLayer as DRAROVEL_Layer).CS != null) {
                    // The version is compared as an ordinal string, so "1.3.0" and later strings
                    // such as "1.3.1" qualify, while "1.1.1" does not.
                    if (string.CompareOrdinal(myo.Version, "1.3.0") >= 0) {
                            wss = (myo.oLayer as DRAROVEL_Layer).CS.EPSG == 4326;
                            // For version 1.3.0 or later, EPSG 4326 always swaps; any other CS
                            // swaps only if it reports ReversedCoordinates.
                            wss = !wss ? (myo.oLayer as DRAROVEL_Layer).CS.ReversedCoordinates : true;
                        }
                  }

            // Trace: version 1.3.0, EPSG 4326, AxisOrderIgnored false, AxisOrderReversed true. wss
            // is true, result becomes true, and the reversal flips it to false. With
            // AxisOrderIgnored true instead, result stays false and the reversal makes it true.
            if (!FAxisOrderIgnored)
                result = wss;

            if (FAxisOrderReversed)
                result = !result;

            return result;
        }


        protected internal override void doDestroy()
        {
            object tmpObj;

            // The engine is the only owned member, so freeing it ends the life of every list
            // returned by the getters.
            tmpObj = FService; LorlaRel.RTL.__Global.FreeObject(ref tmpObj); FService = (object)tmpObj;
            base.doDestroy();
        }

        /// <summary>
        ///   Create an instance of a DRAROVEL_FileWMS.
        /// </summary>
        /// <param name="_vwr">
        ///   parent viewer
        /// </param>
        /// <param name="_layer">
        ///   target layer
        /// </param>
        public DRAROVEL_FileWMS(IGIS_Viewer _vwr, object _layer)
            : base()
        {
            FViewer = _vwr;
            FLayer = _layer;

            FDefaultLayer = "";
            FSelectedSRS = "";
            FForcedSRS = "";
            FAxisOrderReversed = false;
            FAxisOrderIgnored = false;

            // The engine is bound to the same viewer and layer passed to this wrapper.
            FService = new T_wmsCapabilities(FViewer, FLayer);
        }


        /// <summary>
        ///   Verifies WMS service and loads service capabilities in XML format from file.
        /// </summary>
        /// <param name="_path">
        ///   path to WMS service
        /// </param>
        /// <param name="_xml">
        ///   xml capabilities; if null then from WMS service
        /// </param>
        public void Load(string _path, System.IO.Stream _xml)
        {
            bool schemaPass;
            bool urlPass;

            T_wmsCapabilities myo;

            schemaPass = false;
            urlPass = false;
            myo = FService as T_wmsCapabilities;
            // TestPath reports through its two ref flags how the path should be treated. urlPass
            // decides below whether predefined URL parameters are parsed instead of the XML.
            myo.TestPath((_path), ref schemaPass, ref urlPass);

            // Password handler, timeout, user agent and proxy must reach the engine before
            // GetCapabilities, because that call is the first network request.
            myo.FOnPassword = FPasswordEvent;
            myo.TimeOut = this.TimeOut;
            myo.UserAgent = this.UserAgent;
            myo.ProxyUrl = this.ProxyUrl;

            // With no stream supplied, the capabilities are fetched from the path. Parse is still
            // called with the null stream, so the engine must take its data from that fetch.
            if (_xml ==null)
                myo.GetCapabilities(_path);

            if (!urlPass)
            {
                myo.Parse(_xml);
            }
            else
            {
                // When the path carries the parameters itself, they are parsed instead of any XML.
                myo.ParsePredefined();
            }

            // The selected SRS is cleared on every Load, so a value chosen for a previous service
            // never leaks into requests to the new one.
            this.FDefaultLayer = myo.FindDefaultLayer();
            this.FSelectedSRS = "";
            this.FError = myo.Error;
        }

        /// <summary>
        ///   Gets a hierarchy of layers for the currently loaded service.
        /// </summary>
        /// <param name="_hierarchy">
        ///   hierarchy of layers
        /// </param>
        /// <param name="_layers">
        ///   allowable layers
        /// </param>
        /// <param name="_categories">
        ///   allowable categories
        /// </param>
        public void GetHierarchy(LorlaRel.RTL.TStrings _hierarchy, LorlaRel.RTL.TStrings _layers, LorlaRel.RTL.TStrings _categories)
        {
            T_wmsCapabilities myo = FService as T_wmsCapabilities;
            // Walks the engine's layer tree from the root, filling _hierarchy with the allowed
            // layers and categories given.
            myo.Dump(myo.Layer, _layers, _hierarchy, _categories);
        }
        
        /// <summary>
        ///   Get map image from WMS service.
        /// </summary>
        /// <param name="_extent">
        ///   target extent
        /// </param>
        /// <param name="_format">
        ///   target image format
        /// </param>
        /// <param name="_width">
        ///   target image width
        /// </param>
        /// <param name="_height">
        ///   target image height
        /// </param>
        /// <param name="_layers">
        ///   target layers
        /// </param>
        /// <param name="_styles">
        ///   target styles
        /// </param>
        /// <returns>
        ///   response object
        /// </returns>
        public DRAROVEL_HttpResponse GetMap(DRAROVEL_Extent _extent, string _format, int _width, int _height, LorlaRel.RTL.TStrings _layers, LorlaRel.RTL.TStrings _styles)
        {
            T_wmsCapabilities myo;
            string smt;
            string req;
            string stl;
            string sfm;
            string scs;
            DRAROVEL_HttpResponse response = default(DRAROVEL_HttpResponse);

            myo = FService as T_wmsCapabilities;
            // A predefined version overrides the one the service announced.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(myo.PredefinedVersion))
                smt = myo.PredefinedVersion;
            else
                smt = myo.Version;

            // An empty layer list means "request every layer". canonicalNames turns the list into
            // the single string the request uses.
            if (_layers.Count > 0)
                req = myo.canonicalNames(_layers);
            else
                req = myo.canonicalNames(this.AllLayers);

            stl = "";
            // With no styles given, stl stays empty so the server's default styles apply.
            if (_styles.Count > 0)
                stl = myo.canonicalNames(_styles);

            // Same precedence as the version: a predefined format wins over the caller's _format.
            if(!LorlaRel.RTL.__Global.IsStringEmpty(this.PredefinedFormat))
              sfm = this.PredefinedFormat;
            else
              sfm = _format;

            // The fallback SRS is the literal "EPSG:4326". ForcedSRS is not consulted here.
            scs = this.FSelectedSRS;
            if (LorlaRel.RTL.__Global.IsStringEmpty(scs))
                scs = "EPSG:4326";

            try
            {
                // PredefinedStyles, when set, replaces the caller's styles entirely.
                if (!LorlaRel.RTL.__Global.IsStringEmpty(myo.PredefinedStyles))
                    response = myo.GetMap(myo.Path, smt, _extent, sfm, scs, _width, _height, myo.PredefinedStyles, req, FIgnoreInternalURI, (this.IsAxisSwapped()));
                else
                    response = myo.GetMap(myo.Path, smt, _extent, sfm, scs, _width, _height, stl, req, FIgnoreInternalURI, (this.IsAxisSwapped()));

            }
            catch (System.Exception)
            {
                { object tmpObj = response.Stream; LorlaRel.RTL.__Global.FreeObject(ref tmpObj); response.Stream = (System.IO.Stream)tmpObj; }
                // The exception is rethrown after the response stream is released, so callers
                // still see the original failure.
                throw;
            }

            return response;
        }
 
        /// <summary>
        ///   Get feature info from WMS service.
        /// </summary>
        /// <param name="_extent">
        ///   target extent
        /// </param>
        /// <param name="_format">
        ///   target image format
        /// </param>
        /// <param name="_width">
        ///   target image width
        /// </param>
        /// <param name="_height">
        ///   target image height
        /// </param>
        /// <param name="_layers">
        ///   target layers
        /// </param>
        /// <param name="_infoFmt">
        ///   target format
        /// </param>
        /// <param name="_feaCnt">
        ///   target count feature
        /// </param>
        /// <param name="_i">
        ///   i
        /// </param>
        /// <param name="_j">
        ///   j
        /// </param>
        /// <returns>
        /// response object
        /// </returns>
        public DRAROVEL_HttpResponse GetFeatureInfo(DRAROVEL_Extent _extent, string _format, int _width, int _height,
          LorlaRel.RTL.TStrings _layers, string _infoFmt, int _feaCnt, int _i, int _j)
        {
            T_wmsCapabilities myo;
            string smt;
            string sr_srs;
            string req;
            string sinfo;
            int i, cnt;

            myo = FService as T_wmsCapabilities;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(myo.PredefinedVersion))
                smt = myo.PredefinedVersion;
            else
                smt = myo.Version;

            // req is built before the filtering below, so it still names every requested layer,
            // queryable or not.
            if (_layers.Count > 0)
                req = myo.canonicalNames(_layers);
            else
                req = myo.canonicalNames(this.AllLayers);

            // Walks backwards so that Delete(i) does not shift the indexes still to be visited.
            // The caller's _layers list is changed in place and afterwards holds only queryable
            // layers. Example: ["a","b","c"] where only "b" is queryable leaves ["b"].
            cnt = _layers.Count - 1;
            i = cnt;
            if (i >= 0) do {
              if (!myo.IsLayerQueryAble(myo.Layer, _layers[i]))
                _layers.Delete(i);
              i--;
            } while (i >= 0);

            // These are the layers to query. With an empty _layers this string is empty, while req
            // above falls back to all layers.
            sr_srs = myo.canonicalNames(_layers);

            string lay, fmt;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(this.PredefinedFormat))
              fmt = this.PredefinedFormat;
            else
              fmt = _format;

            // Despite its name, lay holds the SRS, falling back to "EPSG:4326" like GetMap.
            lay = FSelectedSRS;
            if (LorlaRel.RTL.__Global.IsStringEmpty(lay))
                lay = "EPSG:4326";

            // Used only when the caller gives no info format and the service lists some. In that
            // case, a predefined info format is chosen only if the service lists it; otherwise the
            // first listed format is used. Example: FeaFormat ["text/xml","text/html"] with
            // predefined "text/html" gives "text/html"; predefined "application/json" falls back
            // to "text/xml".
            if ((LorlaRel.RTL.__Global.IsStringEmpty(_infoFmt)) && (myo.FeaFormat != null) && (myo.FeaFormat.Count > 0))
            {
                if (LorlaRel.RTL.__Global.IsStringEmpty(myo.PredefinedInfoFormat()))
                    sinfo = myo.FeaFormat[0];
                else if (myo.FeaFormat.IndexOf(myo.PredefinedInfoFormat()) >= 0)
                    sinfo = myo.PredefinedInfoFormat();
                else sinfo = myo.FeaFormat[0];
            }
            else
                sinfo = _infoFmt;

            DRAROVEL_HttpResponse response;
            // _i and _j are passed through unchanged together with the image size and extent.
            // Unlike GetMap, there is no catch here, so exceptions reach the caller directly.
            response = myo.GetFeatureInfo(myo.Path, smt, _extent, fmt, lay, _width, _height, req, sr_srs, sinfo, _feaCnt, _i, _j,
              FIgnoreInternalURI, (this.IsAxisSwapped()));
            return response;
        }
        
        /// <summary>
        ///   Get boundary for specific coordinate system.
        /// </summary>
        /// <param name="_srs">
        ///   coordinate system code
        /// </param>
        /// <returns>
        ///   boundary rectangle
        /// </returns>
        public DRAROVEL_Extent GetExtent(string _srs)
        {
            DRAROVEL_Extent result, rect;
            T_wmsCapabilities myo;
            DRAROVEL_Tokenizer part;
            DRAROVEL_CSCoordinateSystem cs, sscs;
            object tmpObj;

            myo = FService as T_wmsCapabilities;
            // The first source is the largest box the layer tree declares for _srs.
            result = myo.GetMaxBndBox(myo.Layer, _srs);

            // The service's box is swapped into X/Y order whenever requests would use swapped
            // axes, so the extent matches what GetMap sends back.
            if (this.IsAxisSwapped())
            {
                rect = result;

                result.XMin = rect.YMin;
                result.YMin = rect.XMin;
                result.XMax = rect.YMax;
                result.YMax = rect.XMax;

            }

            // When no box exists for _srs, the WGS84 lat/lon box is converted into that SRS
            // instead.
            if (__Global.GisIsNoWorld(result))
            {
                result = myo.GetMaxLatLonBndBox(myo.Layer);
                part = new DRAROVEL_Tokenizer();
                try
                {
                    // The SRS code is split at ':'. For example, "EPSG:2180" gives
                    // ["EPSG","2180"], so the second part carries the number.
                    part.Execute(_srs, new char[] { ':' });
                    if (part.Result.Count > 1)
                    {
                        try
                        {
                            // The name "WGS84(DD)" after the colon is mapped to EPSG 4326, since
                            // it is not a number.
                            if (LorlaRel.RTL.__Global.CompareText(part.Result[1], "WGS84(DD)") == 0)
                            {
                                cs = DRAROVEL_CSFactory.ByEPSG(4326);
                            }
                            else
                            {
                                cs = DRAROVEL_CSFactory.ByEPSG(LorlaRel.RTL.__Global.StrToInt(part.Result[1]));
                            }
                        }
                        catch (System.Exception)
                        {
                            // If the lookup or the number conversion throws, the SRS is treated as
                            // unknown and the lat/lon box is returned unconverted.
                            cs = LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem();
                        }
                    }
                    else
                        cs = LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem();

                }
                finally
                {
                    // The tokenizer is freed in finally, so a failure in the lookup does not leak
                    // it.
                    tmpObj = part; LorlaRel.RTL.__Global.FreeObject (ref tmpObj); part = (DRAROVEL_Tokenizer)tmpObj;
                }

                // The source system is always EPSG 4326, because the lat/lon box is stored in that
                // system.
                sscs = DRAROVEL_CSFactory.ByEPSG(4326);

                if ((!(cs is DRAROVEL_CSUnknownCoordinateSystem)) && (!__Global.GisIsNoWorld(result)))
                {
                    result = cs.ExtentFromCS(sscs, result);
                    // An invalid converted extent is turned into the no-world marker rather than
                    // returned as-is.
                    if (!__Global.GisIsValidExtent(result))
                        result = __Global.GisNoWorld();

                }
            }

            // A predefined box always narrows the result. It is intersected with a known extent,
            // or used alone when no extent was found.
            if (!__Global.GisIsNoWorld(myo.ePredefinedBBox))
            {
                if (!__Global.GisIsNoWorld(result))
                    result = __Global.GisCommonExtent(result, myo.ePredefinedBBox);
                else
                    result = myo.ePredefinedBBox;
            }

            return result;
        }

        /// <summary>
        ///   Look if layer is correctly identified after SetSRS.
        /// </summary>
        /// <param name="_srs">
        ///   coordinate system code
        /// </param>
        /// <returns>
        ///   true, if correct
        /// </returns>
        public bool VerifySRS(string _srs)
        {
          T_wmsCapabilities myo;
          DRAROVEL_Extent rect;
          bool result;

          myo = FService as T_wmsCapabilities;
          // Unlike GetExtent, there is no lat/lon fallback, so the check succeeds only if the
          // service declares a box for exactly this SRS.
          rect = myo.GetMaxBndBox(myo.Layer, _srs);
          result = !__Global.GisIsNoWorld(rect);
          return result;
        }

        /// <summary>
        ///   Gets the layer tree of the currently loaded service.
        /// </summary>
        public DRAROVEL_WMSLayer GetLayers()
        {
            DRAROVEL_WMSLayer result = null;
            T_wmsCapabilities myo;

            myo = FService as T_wmsCapabilities;

            // Returns null before anything is loaded, when the engine has no root layer.
            if (myo.Layer == null)
                return result;

            result = new DRAROVEL_WMSLayer();
            result.Name = myo.Layer.name;
            result.Title = myo.Layer.title;
            result.Info = myo.Layer.info;

            // The root takes only its first SRS and first bounding box. Style and scale limits
            // stay at their defaults.
            if (myo.Layer.srs.Count > 0)
                result.CRS = myo.Layer.srs[0];

            result.LatLonBBox = myo.Layer.latLonBndBox;

            if (myo.Layer.boundingBox.Count > 0)
                result.CRSBBox = (myo.Layer.boundingBox[0] as T_wmsBoundingBox).boundingBox;

            result.Legend = myo.Layer.legend.url;

            // Children are copied recursively, with one entry per child style.
            CopySubLayers(myo.Layer, result.SubLayers);

            return result;
        }

        /// <summary>
        ///   Finds a layer by name.
        /// </summary>
        public DRAROVEL_WMSLayer FindLayer(string _name, DRAROVEL_CSCoordinateSystem _cs)
        {
            T_wmsCapabilities myo;
            T_wmsLayer lay;
            int i, ok;
            DRAROVEL_Tokenizer part;
            DRAROVEL_WMSLayer result = null;

            myo = FService as T_wmsCapabilities;
            if (myo.Layer == null)
                return result;

            // The search starts at the root, so nested layers are found too.
            lay = myo.FindLayerByName(myo.Layer, _name);

            if (lay != null)
            {
                result = new DRAROVEL_WMSLayer();
                result.Name = lay.name;
                result.Title = lay.title;

                // With a known EPSG code, the matching SRS entry is chosen; otherwise, the first
                // entry is used.
                if ((_cs != null) && (_cs.EPSG > 0))
                {
                    part = new DRAROVEL_Tokenizer();
                    try
                    {
                        ok = -1;
                        i = 0;
                        // Stops at the first entry whose numeric part equals the EPSG code.
                        // Example: EPSG 2180 against ["EPSG:4326","EPSG:2180"] gives ok = 1. An
                        // entry without a colon is skipped.
                        if (i <= (lay.srs.Count - 1)) do
                        {
                            part.Execute(lay.srs[i], new char[] { ':' });
                            if ((part.Result.Count > 1) && (_cs.EPSG == LorlaRel.RTL.__Global.StrToInt(part.Result[1])))
                            {
                                ok = i;
                                break;
                            }
                            i++;
                        } while (i <= (lay.srs.Count - 1));

                        // With no match, CRS and CRSBBox keep their constructor defaults ("" and
                        // no-world).
                        if ((ok >= 0) && (ok < lay.srs.Count))
                        {
                            result.CRS = lay.srs[ok];
                            // The bounding box is taken at the same index as the matched SRS, so
                            // both lists are treated as parallel. The index check keeps a shorter
                            // box list from being read past its end.
                            if (ok < lay.boundingBox.Count)
                                result.CRSBBox = (lay.boundingBox[ok] as T_wmsBoundingBox).boundingBox;
                        }
                    }
                    finally
                    {
                        object tmpObj; tmpObj = part; LorlaRel.RTL.__Global.FreeObject (ref tmpObj); part = (DRAROVEL_Tokenizer)tmpObj;
                    }
                }
                else
                {
                    if (lay.srs.Count > 0)
                        result.CRS = lay.srs[0];

                    if (lay.boundingBox.Count > 0)
                        result.CRSBBox = (lay.boundingBox[0] as T_wmsBoundingBox).boundingBox;
                }

                // The lat/lon box, legend, first style and scale limits are copied whichever CRS
                // branch ran.
                result.LatLonBBox = lay.latLonBndBox;
                result.Legend = lay.legend.url;
                if (lay.styles.Count > 0)
                    result.Style = lay.styles[0];

                result.MinScaleDenominator = lay.minScale;
                result.MaxScaleDenominator = lay.maxScale;
            }

            return result;
        }

        /// <summary>
        ///   Builds a request URL.
        /// </summary>
        public string MakeUrl(string _query, string _path)
        {
            T_wmsCapabilities myo;
            string result;

            myo = FService as T_wmsCapabilities;
            // The URL is built by the engine from the query and path; nothing is fetched here.
            result = myo.formUrl(_query, _path);

            return result;
        }

        /// <summary>
        ///   Gets the legend image of a layer.
        /// </summary>
        public DRAROVEL_HttpResponse GetLegendImage(string _layer)
        {
            T_wmsCapabilities myo;
            DRAROVEL_WMSLayer lay;
            DRAROVEL_HttpResponse result = default(DRAROVEL_HttpResponse);

            myo = FService as T_wmsCapabilities;

            // FindLayer is called with no coordinate system, because only the legend URL is
            // needed. The temporary layer object is freed in finally.
            lay = this.FindLayer(_layer, null);
            if (lay != null)
            {
                try
                {
                    // The legend is fetched with the engine's stored user name and password.
                    result = myo.fetchHttp(lay.Legend, myo.sUserName, myo.sUserPass);
                }
                catch (System.Exception)
                {
                    { object tmpObj = result.Stream; LorlaRel.RTL.__Global.FreeObject(ref tmpObj); result.Stream = (System.IO.Stream)tmpObj; }
                }
                finally
                {
                    { object tmpObj = lay; LorlaRel.RTL.__Global.FreeObject(ref tmpObj); lay = (DRAROVEL_WMSLayer)tmpObj; }
                }
            }

            // On a failed fetch the stream is released and the exception is swallowed. The caller
            // gets the response back with no usable stream instead of an exception; an unknown
            // layer returns the default response.
            return result;
        }

        /// <summary>
        ///   Last URL request.
        /// </summary>
        public string LastUrl
        {
            get
            {
                return fget_LastUrl();
            }
        }

        /// <summary>
        ///   Service version.
        /// </summary>
        public string ServiceVersion
        {
            get
            {
                return fget_ServiceVersion();
            }
        }

        /// <summary>
        ///   Information regarding of the server.
        /// </summary>
        public string ServiceInfo
        {
            get
            {
                return fget_ServiceInfo();
            }
        }

        /// <summary>
        ///   Supported image formats.
        /// </summary>
        public LorlaRel.RTL.TStrings ImageFormats
        {
            get
            {
                return fget_ImageFormats();
            }
        }

        /// <summary>
        ///   Queryable layers.
        /// </summary>
        public LorlaRel.RTL.TStrings QueryableLayers
        {
            get
            {
                return fget_QueryableLayers();
            }
        }
        /// <summary>
        ///   All available layers.
        /// </summary>
        public LorlaRel.RTL.TStrings AllLayers
        {
            get
            {
                return fget_AllLayers();
            }
        }

        /// <summary>
        ///   All avaliable SRS.
        /// </summary>
        public LorlaRel.RTL.TStrings AllSRS
        {
            get
            {
                return fget_AllSRS();
            }
        }

        /// <summary>
        ///   Captions of all available layers.
        /// </summary>
        public LorlaRel.RTL.TStrings AllLayersCaptions
        {
            get
            {
                return fget_AllLayersCaptions();
            }
        }

        /// <summary>
        ///   URL of the proxy hosted by a third party that accepts the URL query string
        /// </summary>
        public string ProxyUrl
        {
            get
            {
                return fget_ProxyUrl();
            }
            set
            {
                fset_ProxyUrl(value);
            }
        }

        /// <summary>
        ///   Selected SRS.
        /// </summary>
        public string SelectedSRS
        {
            get
            {
                // A value set here is reset to empty by the next Load.
                return FSelectedSRS;
            }
            set
            {
                FSelectedSRS = value;
            }
        }

        /// <summary>
        ///   User forced SRS.
        /// </summary>
        public string ForcedSRS
        {
            get
            {
                // The value read can differ from the value set, because an empty forced SRS falls
                // back to PredefinedSRS.
                return fget_ForcedSRS();
            }
            set
            {
                fset_ForcedSRS(value);
            }
        }

        /// <summary>
        ///   Default SRS for dataset.
        /// </summary>
        public string DefaultSRS
        {
            get
            {
                // Reads the engine's AllSRS directly, so the PredefinedSRS replacement done by the
                // AllSRS property is not applied here.
                return fget_DefaultSRS();
            }
        }

        /// <summary>
        ///   Prefered service version.
        /// </summary>
        public string PredefinedVersion
        {
            get
            {
                return fget_PredefinedVersion();
            }
        }

        /// <summary>
        ///   Prefered image format.
        /// </summary>
        public string PredefinedFormat
        {
            get
            {
                return fget_PredefinedFormat();
            }
        }

        /// <summary>
        ///  styles - a comma-separated list of style names corresponding to the layers
        /// </summary>
        public string PredefinedStyles
        {
            get
            {
                return fget_PredefinedStyles();
            }
        }

        /// <summary>
        ///   Prefered image layers.
        /// </summary>
        public LorlaRel.RTL.TStrings PredefinedLayers
        {
            get
            {
                return fget_PredefinedLayers();
            }
        }

        /// <summary>
        ///   Error message.
        /// </summary>
        public string Error
        {
            get
            {
                return this.FError;
            }
        }

        /// <summary>
        ///   Maximum image width.
        /// </summary>
        public int MaxWidth
        {
            get
            {
                return fget_MaxWidth();
            }
        }

        /// <summary>
        ///   Maximum image height.
        /// </summary>
        public int MaxHeight
        {
            get
            {
                return fget_MaxHeight();
            }
        }

        /// <summary>
        ///   Returns User Agent's client properties.
        /// </summary>
        public string UserAgent
        {
            get
            {
                return this.FUserAgent;
            }
            set
            {
                this.FUserAgent = value;
            }
        }

        /// <summary>
        ///   Timeout limit (sec) for each HTTP request; 0 - infinity.
        /// </summary>
        public int TimeOut
        {
            get
            {
                return this.FTimeOut;
            }
            set
            {
                this.FTimeOut = value;
            }
        }

        /// <summary>
        ///   Default layer.
        /// </summary>
        public string DefaultLayer
        {
            get
            {
                return this.FDefaultLayer;
            }
        }

        /// <summary>
        ///   Total number of bytes transmitted since loading this service.
        /// </summary>
        public long TransmittedBytes
        {
            get
            {
                // The count is kept by the engine; this wrapper only reads it.
                return fget_TransmittedBytes();
            }
        }

        /// <summary>
        ///   If true then order of the axes will be reversed.
        /// </summary>
        public bool AxisOrderReversed
        {
            get
            {
                return this.FAxisOrderReversed;
            }
            set
            {
                this.FAxisOrderReversed = value;
            }
        }

        /// <summary>
        ///   If true then the axis order defined by the coordinate system will be ignored.
        /// </summary>
        public bool AxisOrderIgnored
        {
            get
            {
                return this.FAxisOrderIgnored;
            }
            set
            {
                this.FAxisOrderIgnored = value;
            }
        }

        /// <summary>
        ///   If true then internal URI can be used as Web Service URI.
        /// </summary>
        public bool IgnoreInternalURI
        {
            get
            {
                return this.FIgnoreInternalURI;
            }
            set
            {
                this.FIgnoreInternalURI = value;
            }
        }

        /// <summary>
        ///   User password dialog.
        /// </summary>
        public DRAROVEL_TemplateProducerEvent PasswordEvent
        {
            get
            {
                return this.FPasswordEvent;
            }
            set
            {
                this.FPasswordEvent = value;
            }
        }
    
        /// <summary>
        /// Adds one DRAROVEL_WMSLayer per style of each child, falling back to the parent's lat/lon
        /// box, CRS and bounding box where the child has none.
        /// </summary>
        internal void CopySubLayers(T_wmsLayer _src, LorlaRel.RTL.TObjectList<object> _dst)
        {
            int i, j;
            T_wmsLayer lay;
            DRAROVEL_WMSLayer obj;

            // Each child is expanded into one entry per style, all added to _dst. A child with
            // three styles yields three entries that differ only in Style.
            if (_src.subLayers.Count > 0) {
                    i = 0;
                    if (i <= (_src.subLayers.Count - 1))
                        do {
                            lay = _src.subLayers[i] as T_wmsLayer;
                            obj = null;

                            if (lay.styles.Count > 0) {
                                    j = 0;
                                    if (j <= (lay.styles.Count - 1))
                                        do {
                                            obj = new DRAROVEL_WMSLayer();
                                            obj.Name = lay.name;
                                            obj.Title = lay.title;
                                            obj.Info = lay.info;
                                            obj.LatLonBBox = lay.latLonBndBox;

                                            // A child without its own lat/lon box takes the
                                            // parent's. Only one level of parent is used, because
                                            // _src is the direct parent.
                                            if (__Global.GisIsNoWorld(obj.LatLonBBox))
                                                obj.LatLonBBox = _src.latLonBndBox;

                                            // The same parent fallback applies to CRS and bounding
                                            // box, using the first entry of each list.
                                            if (lay.srs.Count > 0)
                                                obj.CRS = lay.srs[0];
                                            else if (_src.srs.Count > 0)
                                                obj.CRS = _src.srs[0];

                                            if (lay.boundingBox.Count > 0)
                                                obj.CRSBBox = (lay.boundingBox[0] as T_wmsBoundingBox).boundingBox;
                                            else if (_src.boundingBox.Count > 0)
                                                obj.CRSBBox = (_src.boundingBox[0] as T_wmsBoundingBox).boundingBox;

                                            // The entry is added to the list before its remaining
                                            // fields are set; all later assignments go to the same
                                            // object, so the list sees them.
                                            _dst.Add(obj);
                                            obj.Legend = lay.legend.url;
                                            obj.Style = lay.styles[j];
                                            obj.MinScaleDenominator = lay.minScale;
                                            obj.MaxScaleDenominator = lay.maxScale;
                                            j++;
                                        } while (j <= (lay.styles.Count - 1));
                                }

                            // Grandchildren are attached under the entry created for the child's
                            // last style. Entries for the child's other styles get no sublayers.
                            if (lay.subLayers.Count > 0)
                                CopySubLayers(lay, obj.SubLayers);

                            i++;
                        } while (i <= (_src.subLayers.Count - 1));
                }
        }
    }
}
//==================================== END =====================================
