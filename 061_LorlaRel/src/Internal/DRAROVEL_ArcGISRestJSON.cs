/*
 * Builds ArcGIS REST request URLs and fetches them, turning the body of each HTTP 200 response
 * into a parsed JSON object. The public Get and Query methods compose a URL by chaining
 * appendQuery, which calls mergeQuery to drop existing parameters that share a name with the new
 * ones, and then pass the URL to fetchJson. fetchJson downloads the body, decodes it as UTF-8 and
 * parses it with one tokenizer that the constructor creates and doDestroy frees.
 */
namespace Internal {
    internal class DRAROVEL_ArcGISRestJSON : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
        /// <summary>
        /// Created in the constructor, reused by every fetchJson call and freed in doDestroy.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_JSONTokenizer tokenizer;
        internal LorlaRel.RENNORIX.DRAROVEL_JSONObject fetchJson(string _url) {
            LorlaRel.RENNORIX.DRAROVEL_HttpResponse response = default;
            string text = null;
            // Clearing Stream first means the finally block sees null, not a leftover value, if
            // HttpFetch throws before response is assigned.
            response.Stream = null;
            try {
                response = LorlaRel.RENNORIX.DRAROVEL_WebUtils.HttpFetch(_url, null, null, true, 40000, LorlaRel.RENNORIX.__Global.GetDefaultUserAgent("ttkWP"), "", "", "", true);
                // On any other status text stays null, and that null is what gets passed to Parse.
                if (response.Status == 200) {
                    // The stream is rewound and read in full, with its size as the buffer length,
                    // so the whole body is decoded at once as UTF-8.
                    response.Stream.Position = 0L;
                    int size = (int)LorlaRel.RTL.TStreamExtender.Size(response.Stream);
                    byte[] buffer = new byte[size];
                    LorlaRel.RTL.TStreamExtender.Read(response.Stream, buffer, size);
                    text = System.Text.Encoding.UTF8.GetString(buffer, 0, size);
                }
            } finally {
                // The response stream is freed whether the fetch succeeded, failed or threw, and
                // the field takes whatever FreeObject leaves in the reference.
                object streamObj = response.Stream;
                LorlaRel.RTL.__Global.FreeObject(ref streamObj);
                response.Stream = (System.IO.Stream)streamObj;
            }
            // Reset comes before every Parse because the same tokenizer instance serves all
            // fetches on this object.
            tokenizer.Reset();
            return tokenizer.Parse(text);
        }
        internal string appendQuery(string _path, string _query) {
            UrlParts parts = default(UrlParts);
            string result = default;
            if (LorlaRel.RTL.__Global.IsStringEmpty(_path)) {
                return result;
            }
            parts.spath = _path;
            parts.query = _query;
            // mergeQuery may rewrite both spath and query, so the appended text comes from the
            // struct, not from the arguments.
            mergeQuery(ref parts);
            int len = parts.spath != null ? parts.spath.Length : 0;
            // Trailing '?' and then trailing '&' characters are stripped so the separator chosen
            // below is not doubled.
            while (parts.spath[len - 1] == '?') {
                len--;
                LorlaRel.RTL.__Global.SetLengthStr(ref parts.spath, len);
            }
            len = parts.spath != null ? parts.spath.Length : 0;
            while (parts.spath[len - 1] == '&') {
                len--;
                LorlaRel.RTL.__Global.SetLengthStr(ref parts.spath, len);
            }
            // A positive Pos result means the path already holds a query string, so the new
            // parameters are joined with '&' instead of '?'.
            if (LorlaRel.RTL.__Global.Pos("?", parts.spath) > 0) {
                result = parts.spath + "&" + parts.query;
            } else {
                result = parts.spath + "?" + parts.query;
            }
            return result;
        }
        /// <summary>
        /// Frees the tokenizer, then runs the base teardown.
        /// </summary>
        protected internal override void doDestroy() {
            object tokenizerObj = tokenizer;
            LorlaRel.RTL.__Global.FreeObject(ref tokenizerObj);
            tokenizer = (LorlaRel.RENNORIX.DRAROVEL_JSONTokenizer)tokenizerObj;
            base.doDestroy();
        }
        public DRAROVEL_ArcGISRestJSON() {
            Protection.RuntimeLoader.Initialize();
            SdkInitializer.EnsureInitialized();
            tokenizer = new LorlaRel.RENNORIX.DRAROVEL_JSONTokenizer();
        }
        /// <summary>
        /// GetServiceInfo and GetLayerInfo both only add f=json to the given URL; the URL alone
        /// decides whether a service or a layer is described.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_JSONObject GetServiceInfo(string _url) {
            string request = appendQuery(_url, "f=json");
            return fetchJson(request);
        }
        public LorlaRel.RENNORIX.DRAROVEL_JSONObject GetLayerInfo(string _url) {
            string request = appendQuery(_url, "f=json");
            return fetchJson(request);
        }
        public LorlaRel.RENNORIX.DRAROVEL_JSONObject GetObjectIds(string _url) {
            // The where clause objectid=objectid, URL-encoded with %3D, is true for every row, so
            // together with returnIdsOnly the reply lists all object IDs.
            string request = appendQuery(_url + "/query", "f=json");
            request = appendQuery(request, "where=objectid%3Dobjectid");
            request = appendQuery(request, "returnIdsOnly=true");
            return fetchJson(request);
        }
        /// <summary>
        /// Builds a query URL without fetching it; _wkid is sent as both inSR and outSR, and
        /// objectIds and outFields are added even when empty.
        /// </summary>
        public string BuildQueryUrl(string _url, string _objectIds, string _wkid, bool _returnGeometry, string _outFields, bool _returnZ, bool _returnM, LorlaRel.RENNORIX.DRAROVEL_Extent _extent) {
            string request = appendQuery(_url + "/query", "f=json");
            request = appendQuery(request, "objectIds=" + _objectIds);
            request = appendQuery(request, "inSR=" + _wkid);
            request = appendQuery(request, "outSR=" + _wkid);
            request = appendQuery(request, "outFields=" + _outFields);
            if (_returnGeometry) {
                request = appendQuery(request, "returnGeometry=true");
            } else {
                request = appendQuery(request, "returnGeometry=false");
            }
            if (_returnZ) {
                request = appendQuery(request, "returnZ=true");
            } else {
                request = appendQuery(request, "returnZ=false");
            }
            if (_returnM) {
                request = appendQuery(request, "returnM=true");
            } else {
                request = appendQuery(request, "returnM=false");
            }
            // A spatial filter is added only when the extent is neither the no-world nor the
            // whole-world value.
            if (!LorlaRel.RENNORIX.__Global.GisIsNoWorld(_extent) && !LorlaRel.RENNORIX.__Global.GisIsWholeWorld(_extent)) {
                // Each margin is a tenth of the largest power of ten not above the extent's size
                // on that axis: a width of 2500 gives log10 3.40, floor 3, exponent 2 and a margin
                // of 100, while a width of 0.5 gives exponent -2 and a margin of 0.01.
                int xExp = LorlaRel.RTL.__Global.FloorS(LorlaRel.RTL.__Global.Log10(LorlaRel.RTL.__Global.Abs(_extent.XMax - _extent.XMin))) - 1;
                int yExp = LorlaRel.RTL.__Global.FloorS(LorlaRel.RTL.__Global.Log10(LorlaRel.RTL.__Global.Abs(_extent.YMax - _extent.YMin))) - 1;
                double xMargin = LorlaRel.RTL.__Global.Power(10d, (double)xExp);
                double yMargin = LorlaRel.RTL.__Global.Power(10d, (double)yExp);
                // The envelope sent is the extent grown by its margin on both sides of each axis.
                LorlaRel.RENNORIX.DRAROVEL_Extent box = LorlaRel.RENNORIX.__Global.GisExtent(_extent.XMin - xMargin, _extent.YMin - yMargin, _extent.XMax + xMargin, _extent.YMax + yMargin);
                request = appendQuery(request, LorlaRel.RTL.__Global.Format("geometry=%s,%s,%s,%s", new object[]{LorlaRel.RTL.__Global.DotFloatToStr(box.XMin), LorlaRel.RTL.__Global.DotFloatToStr(box.YMin), LorlaRel.RTL.__Global.DotFloatToStr(box.XMax), LorlaRel.RTL.__Global.DotFloatToStr(box.YMax)}));
                request = appendQuery(request, "geometryType=esriGeometryEnvelope");
                request = appendQuery(request, "spatialRel=esriSpatialRelEnvelopeIntersects");
            }
            return request;
        }
        /// <summary>
        /// Fetches the URL that BuildQueryUrl produces from the same arguments.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_JSONObject QueryFeatures(string _url, string _objectIds, string _wkid, bool _returnGeometry, string _outFields, bool _returnZ, bool _returnM, LorlaRel.RENNORIX.DRAROVEL_Extent _extent) {
            string request = BuildQueryUrl(_url, _objectIds, _wkid, _returnGeometry, _outFields, _returnZ, _returnM, _extent);
            return fetchJson(request);
        }
        /// <summary>
        /// Returns unchanged when the new query is empty or the URL has no query yet. Otherwise it
        /// removes each URL parameter whose name appears in the new query, rebuilds spath from the
        /// path plus the remaining parameters, and rebuilds query from the new parameters joined by
        /// '&amp;'. With an existing f=json&amp;x=1 and a new f=pjson, the old f entry is dropped
        /// so only the new value is later appended.
        /// </summary>
        internal static void mergeQuery(ref UrlParts _parts) {
            LorlaRel.RTL.TStringList existing = null;
            LorlaRel.RTL.TStringList added = null;
            try {
                if (LorlaRel.RTL.__Global.IsStringEmpty(_parts.query)) {
                    return;
                }
                string existingQuery = LorlaRel.RENNORIX.__Global.URLGetQuery(_parts.spath);
                if (LorlaRel.RTL.__Global.IsStringEmpty(existingQuery)) {
                    return;
                }
                string path = LorlaRel.RENNORIX.__Global.URLGetPath(_parts.spath);
                existing = LorlaRel.RENNORIX.__Global.URLGetParameters(string.Concat("?", existingQuery));
                added = LorlaRel.RENNORIX.__Global.URLGetParameters(string.Concat("?", _parts.query));
                for (int idx = 0; idx < added.Count; idx++) {
                    int found = existing.IndexOfName(added.get_Names(idx));
                    if (found >= 0) {
                        existing.Delete(found);
                    }
                }
                _parts.query = "";
                for (int idx = 0; idx < added.Count; idx++) {
                    if (idx == 0) {
                        _parts.query = string.Concat(_parts.query, added[idx]);
                    } else {
                        _parts.query = string.Concat(_parts.query, "&", added[idx]);
                    }
                }
                _parts.spath = path;
                for (int idx = 0; idx < existing.Count; idx++) {
                    if (idx == 0) {
                        _parts.spath = string.Concat(_parts.spath, existing[idx]);
                    } else {
                        _parts.spath = string.Concat(_parts.spath, "&", existing[idx]);
                    }
                }
            } finally {
                // Both lists are released here, including on the early returns, where they were
                // never created.
                object listObj = existing;
                LorlaRel.RTL.__Global.FreeObject(ref listObj);
                existing = (LorlaRel.RTL.TStringList)listObj;
                listObj = added;
                LorlaRel.RTL.__Global.FreeObject(ref listObj);
                added = (LorlaRel.RTL.TStringList)listObj;
            }
        }
        /// <summary>
        /// Carries the URL (spath) and the parameters to add (query) into mergeQuery, which
        /// rewrites both in place through the ref.
        /// </summary>
        internal struct UrlParts {
            public string query;
            public string spath;
        }
    }
}
