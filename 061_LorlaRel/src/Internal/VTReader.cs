/*
 * Turns a vector-tile style document into drawing parameters for map layers. ReadStyle loads the
 * style JSON from a URL or file. addLayers then builds one k8S per style layer, and the fetch*
 * parsers copy filters, paint and layout into that layer's uN7O as stop lists or F8p expressions.
 * UpdateSprite cuts a sprite sheet into named PNG streams. For each zoom, SetVTLayer matches map
 * layers to style layers by name. The set*Params methods evaluate the stored stops through
 * queryColorExp and queryFloatExp. Where a value depends on feature attributes, they attach a
 * DRAROVEL_MVTQuery instead of a fixed value.
 */
namespace Internal {
    using System;
    using LorlaRel.RENNORIX;
    /// <summary>
    /// Vector Tile support.
    /// </summary>
    internal class VTReader {
        /// <summary>
        /// Sprite location from the style's "sprite" entry. ReadStyle sets it and callers can read
        /// or replace it; it starts empty.
        /// </summary>
        private string rSpritesURI;
        /// <summary>
        /// Sprite name to PNG stream, one entry per sprite-sheet entry. It is null until
        /// UpdateSprite succeeds, and Clear frees the streams it holds.
        /// </summary>
        private LorlaRel.RTL.TDictionary<string, System.IO.Stream> fldSprites;
        /// <summary>
        /// Colour names that may appear as space-separated tokens in "Road" icon names.
        /// setPointParams uses them for the shield colour and outline.
        /// </summary>
        private LorlaRel.RTL.TDictionary<string, DRAROVEL_Color> fldColorTable;
        /// <summary>
        /// "Road/..." shape keys mapped to shield templates. The %s in a template receives the
        /// first colour token found in the icon name.
        /// </summary>
        private LorlaRel.RTL.TDictionary<string, string> fldMultipasses;
        /// <summary>
        /// Style layers in the order the style lists them. DisplayOrder uses that order as the draw
        /// order.
        /// </summary>
        private LorlaRel.RTL.TList<k8S> rLayers;
        /// <summary>
        /// Scale applied to line widths and font sizes in dip; the constructor sets it to 1.
        /// </summary>
        private double fldPixelSizeFactor;
        /// <summary>
        /// Rewinds the stream to 0, reads exactly Size bytes into a buffer of that length and
        /// decodes them as UTF-8. The caller's current position is ignored and lost.
        /// </summary>
        internal string bytesToString(
           System.IO.Stream _strm
       ) {
            byte[] buf = null;
            _strm.Position = 0;
            int len = (int)LorlaRel.RTL.TStreamExtender.Size(_strm);
            System.Array.Resize<byte>(ref buf, len);
            LorlaRel.RTL.TStreamExtender.Read(_strm, buf, (int)LorlaRel.RTL.TStreamExtender.Size(_strm));
            string result = System.Text.Encoding.UTF8.GetString(buf);
            return result;
        }
        internal string httpGetContent(
                   string _url
                 ) {
            // Stays empty unless the server answers 200, so a failed fetch parses as no JSON in
            // ReadStyle and UpdateSprite.
            string result = "";
            DRAROVEL_HttpResponse httpReply = default(DRAROVEL_HttpResponse);
            httpReply.Stream = null;
            try {
                httpReply = DRAROVEL_WebUtils.HttpFetch(
               _url,
               null,
               null,
               true,
               40000,
               LorlaRel.RENNORIX.__Global.GetDefaultUserAgent("mideFen"),
               "",
               "",
               "",
               true,
               ""
               );
                if (httpReply.Status == 200) {
                    result = bytesToString(httpReply.Stream);
                }
            } finally {
                // The response stream is freed in finally, so it is released even when the fetch
                // or decoding throws. The text has already been copied into result by then.
                object obj = httpReply.Stream;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                httpReply.Stream = (System.IO.Stream)obj;
            }
            return result;
        }
        internal string getTextFile(
           string _url
           ) {
            // Reads the whole local file through a string list. s.Text is evaluated before the
            // finally block frees the list.
            LorlaRel.RTL.TStringList s = new LorlaRel.RTL.TStringList();
            try {
                s.LoadFromFile(_url);
                return s.Text;
            } finally {
                object obj = s;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                s = (LorlaRel.RTL.TStringList)obj;
            }
        }
        internal DRAROVEL_Bitmap getBitmap(
                   string _url
                 ) {
            DRAROVEL_HttpResponse httpReply = default(DRAROVEL_HttpResponse);
            DRAROVEL_Bitmap result = null;
            // A URL starting with http: or https: is fetched. Anything else is loaded as a local
            // file path.
            if ((LorlaRel.RTL.__Global.Pos("http:", _url) == 0) || (LorlaRel.RTL.__Global.Pos("https:", _url) == 0)) {
                httpReply.Stream = null;
                try {
                    httpReply = DRAROVEL_WebUtils.HttpFetch(
                   _url,
                   null,
                   null,
                   true,
                   40000,
                   LorlaRel.RENNORIX.__Global.GetDefaultUserAgent("mideFen"),
                   "",
                   "",
                   "",
                   true,
                   ""
                   );
                    // For any status other than 200 the result stays null. UpdateSprite treats
                    // null as "no sprite sheet" and returns.
                    if (httpReply.Status == 200) {
                        result = new DRAROVEL_Bitmap();
                        result.LoadFromStream(httpReply.Stream);
                    }
                } finally {
                    object obj = httpReply.Stream;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    httpReply.Stream = (System.IO.Stream)obj;
                }
            } else {
                // Local files are loaded without an existence check, so failures surface from
                // LoadFromFile.
                result = new DRAROVEL_Bitmap();
                result.LoadFromFile(_url);
            }
            return result;
        }
        /// <summary>
        /// Each JSON element becomes one k8S, appended before its details are filled. The filter,
        /// paint and layout steps branch on vl.aN72, so they run after vl.dN7Z(jo) has taken in the
        /// element. Repeated calls keep appending to rLayers.
        /// </summary>
        internal void addLayers(
                   DRAROVEL_JSONArray _json
               ) {
            DRAROVEL_JSONObject jo;
            k8S vl;
            for (int i = 0; i < _json.Count; i++) {
                jo = _json[i];
                vl = new k8S();
                vl.dN7Z(jo);
                rLayers.Add(vl);
                // An absent or null "filter" leaves an empty string, which SetVTLayer reads as "no
                // query".
                vl.kN7U = fetchFilter(jo);
                fetchPaint(jo, vl);
                fetchLayout(jo, vl);
            }
        }
        internal string fetchFilter(
           DRAROVEL_JSONObject _jl
           ) {
            DRAROVEL_JSONArray filtr;
            string result = "";
            if (_jl.TryGetValue<DRAROVEL_JSONArray>("filter", out filtr) && filtr != null) {
                // The filter array is converted to a string by a81.aNxB. SetVTLayer uses that
                // string as the layer's query and legend.
                result = a81.aNxB(filtr);
            }
            return result;
        }
        internal void fetchPaint(
           DRAROVEL_JSONObject _jl,
           k8S _vl
           ) {
            // sid and size only receive values that some branches return by reference. The
            // Background branch reads sid when the colour is a plain value.
            DRAROVEL_Color sid = default(DRAROVEL_Color);
            float size = 0f;
            DRAROVEL_JSONObject pnt = _jl.FindObject("paint");
            if (pnt == null)
                return;
            // Only Polygon, Line, Symbol and Background layers read paint properties. Other kinds
            // keep their defaults.
            if (_vl.aN72 == v8n.Polygon) {
                fetchFillPaint(pnt, _vl);
            } else if (_vl.aN72 == v8n.Line) {
                fetchLinePaint(pnt, _vl);
            } else if (_vl.aN72 == v8n.Symbol) {
                fetchSymbolPaint(pnt, _vl);
            } else if (_vl.aN72 == v8n.Background) {
                DRAROVEL_JSONObject jo = pnt.FindObject("background-color");
                if (jo != null) {
                    if (jo.IsArray()) {
                        // For an expression background only the first stop's colour is kept. A
                        // single colour is needed here, not a zoom-dependent one.
                        F8p e0 = fetchInterpolation(jo.AsArray, O8I.Color, _vl, ref sid, ref size);
                        try {
                            if (e0.UN7l.Count > 0) {
                                _vl.uN7O.hN7x = e0.UN7l[0].CN7A;
                            }
                        } finally {
                            object obj = e0;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                            e0 = (F8p)obj;
                        }
                    } else {
                        sid = R8Y.UNxJ(jo.Value());
                        _vl.uN7O.hN7x = sid;
                    }
                } else {
                    // A background layer without "background-color" reports None through
                    // BackgroundColor.
                    _vl.uN7O.hN7x = DRAROVEL_Color.None;
                }
            }
        }
        internal void fetchFillPaint(
           DRAROVEL_JSONObject _jl,
           k8S _vl
           ) {
            DRAROVEL_Color sid = default(DRAROVEL_Color);
            float size = 0;
            // Each paint property may be a stops object, an expression array or a plain value.
            // Objects go to the stop parsers, arrays to fetchInterpolation, and plain values
            // become a stop list.
            DRAROVEL_JSONObject jc = _jl.FindObject("fill-color");
            if (jc != null) {
                if (jc.IsObject()) {
                    _vl.uN7O.aN7H(W8U.FillColor, fetchColorExp(jc, _vl, ref sid));
                } else if (jc.IsArray()) {
                    _vl.uN7O.aN7H(W8U.FillColor, fetchInterpolation(jc.AsArray, O8I.Color, _vl, ref sid, ref size));
                } else {
                    // simple value
                    sid = R8Y.UNxJ(jc.Value());
                    // A plain value is stored twice with zoom -1. The query methods need at least
                    // two entries, because they iterate pairs up to Count-2, and zoom -1 makes
                    // them return the first entry for every zoom.
                    _vl.uN7O.IN7y.Add(new b84<DRAROVEL_Color>(-1, sid));
                    _vl.uN7O.IN7y.Add(new b84<DRAROVEL_Color>(-1, sid));
                }
            }
            jc = _jl.FindObject("fill-outline-color");
            if (jc != null) {
                if (jc.IsObject()) {
                    _vl.uN7O.aN7H(W8U.FillOutlineColor, fetchColorExp(jc, _vl, ref sid));
                } else if (jc.IsArray()) {
                    _vl.uN7O.aN7H(W8U.FillOutlineColor, fetchInterpolation(jc.AsArray, O8I.Color, _vl, ref sid, ref size));
                } else {
                    // simple value
                    sid = R8Y.UNxJ(jc.Value());
                    _vl.uN7O.AN7k.Add(new b84<DRAROVEL_Color>(-1, sid));
                    _vl.uN7O.AN7k.Add(new b84<DRAROVEL_Color>(-1, sid));
                }
            }
            jc = _jl.FindObject("fill-pattern");
            if (jc != null) {
                // The pattern name is later looked up in fldSprites by setPolygonParams to set an
                // area symbol.
                _vl.uN7O.kN7w = jc.Value();
            }
            jc = _jl.FindObject("fill-opacity");
            if (jc != null) {
                if (jc.IsObject()) {
                    _vl.uN7O.aN7H(W8U.FillOpacity, fetchOpacityExp(jc, _vl));
                } else if (jc.IsArray()) {
                    _vl.uN7O.aN7H(W8U.FillOpacity, fetchInterpolation(jc.AsArray, O8I.Opacity, _vl, ref sid, ref size));
                } else {
                    // simple value
                    float fflt_value = (float)LorlaRel.RTL.__Global.DotStrToFloat(jc.Value());
                    _vl.uN7O.KN7q.Add(new b84<float>(-1, fflt_value));
                    _vl.uN7O.KN7q.Add(new b84<float>(-1, fflt_value));
                }
            }
        }
        /// <summary>
        /// Reads the legacy {"base": b, "stops": [[zoom, value], ...]} form into a colour F8p. Each
        /// stop's zoom is rounded to an integer. Its value is either a colour string or a nested
        /// "match" expression.
        /// </summary>
        internal F8p fetchColorExp(
               DRAROVEL_JSONObject _jl,
               k8S _vl,
               ref DRAROVEL_Color _sid
               ) {
            double fval;
            DRAROVEL_JSONArray jarr;
            DRAROVEL_JSONArray jal;
            int zoom;
            F8p eeef;
            float fflt_value = 0f;
            DRAROVEL_Color sid;
            F8p result = new F8p(O8I.Color);
            fval = 1;
            // Base defaults to 1 when absent. Here it is only passed on to nested match
            // expressions.
            _jl.TryGetValue<double>("base", out fval);
            if (!_jl.TryGetValue<DRAROVEL_JSONArray>("stops", out jarr)) {
                return result;
            }
            // A "stops" array whose first item is not an array yields an empty expression.
            if ((jarr.Count > 0) && jarr[0].IsArray()) {
                for (int i = 0; i < jarr.Count; i++) {
                    jal = jarr[i].AsArray;
                    zoom = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(jal[0].Value()));
                    if (jal[1].IsArray() && (jal[1].AsArray[0].Value() == "match")) {
                        // embeded match
                        eeef = fetchExpMatch(jal[1].AsArray, O8I.Color, ref _sid, ref fflt_value, fval);
                        // The nested match result is handed to result.PN70 and then freed here.
                        // That leaves the returned F8p as the only owner of what PN70 kept.
                        result.PN70(zoom, eeef);
                        object obj = eeef;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        eeef = (F8p)obj;
                    } else {
                        // For example, [10, "#ff0000"] adds colour red at zoom 10 via NN7X.
                        sid = R8Y.UNxJ(jal[1].Value());
                        result.NN7X(zoom, sid);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Float counterpart of fetchColorExp. It also handles nested "case" and "step" values and
        /// a stops array that is itself a match expression. _fflt_value receives the default value
        /// of any nested match.
        /// </summary>
        internal F8p fetchFloatExp(
           DRAROVEL_JSONObject _jl,
           k8S _vl,
           ref float _fflt_value
           ) {
            double base_;
            DRAROVEL_JSONArray jarr;
            F8p result;
            DRAROVEL_JSONArray jal;
            int zoom;
            F8p eeef;
            float flt;
            float fflt_value = 0f;
            DRAROVEL_Color sid = default(DRAROVEL_Color);
            base_ = 1;
            _jl.TryGetValue<double>("base", out base_);
            if (!_jl.TryGetValue<DRAROVEL_JSONArray>("stops", out jarr)) {
                result = new F8p(O8I.Float);
                return result;
            }
            if ((jarr.Count > 0) && jarr[0].IsArray()) {
                // Unlike the colour and opacity variants, the base is stored in the F8p here.
                result = new F8p(O8I.Float, base_);
                for (int i = 0; i < jarr.Count; i++) {
                    jal = jarr[i].AsArray;
                    zoom = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(jal[0].Value()));
                    object obj;
                    if (jal[1].IsArray() && (jal[1].AsArray[0].Value() == "match")) {
                        // embeded match
                        eeef = fetchExpMatch(jal[1].AsArray, O8I.Float, ref sid, ref _fflt_value, base_);
                        result.PN70(zoom, eeef);
                        obj = eeef;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        eeef = (F8p)obj;
                    } else if (jal[1].IsArray() && (jal[1].AsArray[0].Value() == "case")) {
                        // embeded case
                        flt = (float)LorlaRel.RTL.__Global.DotStrToFloat(jal[1].AsArray[2].Value());
                        result.XN73(zoom, flt);
                    } else if (jal[1].IsArray() && (jal[1].AsArray[0].Value() == "step")) {
                        // embeded step
                        eeef = fetchExpMatch(jal[1].AsArray, O8I.Float, ref sid, ref _fflt_value, base_);
                        result.PN70(zoom, eeef);
                        obj = eeef;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        eeef = (F8p)obj;
                    } else {
                        // An array value that is none of the named forms uses its element [1]. For
                        // example, ["literal", 3] gives 3.
                        if (jal[1].IsArray()) {
                            flt = (float)LorlaRel.RTL.__Global.DotStrToFloat(jal[1].AsArray[1].Value());
                        } else {
                            flt = (float)LorlaRel.RTL.__Global.DotStrToFloat(jal[1].Value());
                        }
                        result.XN73(zoom, flt);
                    }
                }
            } else if ((jarr.Count > 0) && (jarr[0].Value() == "match")) {
                // embeded match
                result = fetchExpMatch(jarr, O8I.Float, ref sid, ref fflt_value, base_);
            } else {
                result = new F8p(O8I.Float);
            }
            return result;
        }
        /// <summary>
        /// Opacity variant of the stop parser. The opacity of a nested "case" is its element [2].
        /// The default of a nested match lands in dflt_value and stays local.
        /// </summary>
        internal F8p fetchOpacityExp(
               DRAROVEL_JSONObject _jl,
               k8S _vl
               ) {
            double fval;
            DRAROVEL_JSONArray jarr;
            float fflt_value;
            float dflt_value = 0f;
            DRAROVEL_Color sid = default(DRAROVEL_Color);
            DRAROVEL_JSONArray jal;
            int zoom;
            F8p result = new F8p(O8I.Opacity);
            fval = 1;
            _jl.TryGetValue<double>("base", out fval);
            if (!_jl.TryGetValue<DRAROVEL_JSONArray>("stops", out jarr)) {
                return result;
            }
            // Without stops, or with a first stop that is not an array, the empty Opacity
            // expression created above is returned.
            if ((jarr.Count > 0) && jarr[0].IsArray()) {
                for (int i = 0; i < jarr.Count; i++) {
                    jal = jarr[i].AsArray;
                    zoom = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(jal[0].Value()));
                    if (jal[1].IsArray() && (jal[1].AsArray[0].Value() == "match")) {
                        // embeded match
                        F8p eeef = fetchExpMatch(jal[1].AsArray, O8I.Opacity, ref sid, ref dflt_value, fval);
                        result.PN70(zoom, eeef);
                        object obj = eeef;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        eeef = (F8p)obj;
                    } else if (jal[1].IsArray() && (jal[1].AsArray[0].Value() == "case")) {
                        // embeded case
                        fflt_value = (float)LorlaRel.RTL.__Global.DotStrToFloat(jal[1].AsArray[2].Value());
                        result.XN73(zoom, fflt_value);
                    } else {
                        fflt_value = (float)LorlaRel.RTL.__Global.DotStrToFloat(jal[1].Value());
                        result.XN73(zoom, fflt_value);
                    }
                }
            } else if ((jarr.Count > 0) && (jarr[0].Value() == "match")) {
                // embeded match
                result = fetchExpMatch(jarr, O8I.Opacity, ref sid, ref dflt_value, fval);
            }
            return result;
        }
        /// <summary>
        /// Layout expressions are not parsed; an empty Layout F8p is always returned.
        /// </summary>
        internal F8p fetchLayoutExp(
               DRAROVEL_JSONObject _jl,
               k8S _vl
               ) {
            F8p result = new F8p(O8I.Layout);
            return result;
        }
        /// <summary>
        /// Rewrites a zoom "interpolate" expression into the legacy stops object and parses that
        /// with the matching fetch*Exp. For example, ["interpolate", ["exponential", 1.5],
        /// ["zoom"], 5, 1, 10, 4] becomes {"base": 1.5, "stops": [[5, 1], [10, 4]]}.
        /// Non-interpolate input and inputs not driven by "zoom" yield an empty F8p.
        /// </summary>
        internal F8p fetchSlice(
               DRAROVEL_JSONArray _jl,
               O8I _fexp_type,
               k8S _vl,
               ref DRAROVEL_Color _eclr_val,
               ref float _fflt_val
               ) {
            double base_;
            int i;
            string intType;
            DRAROVEL_JSONArray jexps;
            DRAROVEL_JSONObject jobj;
            DRAROVEL_JSONObject jarr;
            DRAROVEL_JSONObject js;
            F8p result;
            if (_jl[0].Value() != "interpolate") {
                result = new F8p(_fexp_type);
                return result;
            }
            base_ = 1.0;
            jexps = _jl[1].AsArray;
            intType = jexps[0].Value();
            // "linear" keeps base 1. Any interpolation type other than linear or exponential also
            // ends up with base 1.
            if (intType == "linear") {
                base_ = 1.0;
            } else if (intType == "exponential") {
                base_ = LorlaRel.RTL.__Global.DotStrToFloat(jexps[1].Value());
            }
            jexps = _jl[2].AsArray;
            if (jexps[0].Value() != "zoom") {
                result = new F8p(_fexp_type);
                return result;
            }
            // Index 3 is the first zoom stop, after the operator, the interpolation type and the
            // ["zoom"] input. Stops are then read in zoom/value pairs.
            i = 3;
            jobj = new DRAROVEL_JSONObject(DRAROVEL_JSONType.Object);
            try {
                jobj.AddPair("base", new DRAROVEL_JSONObject(base_));
                jarr = new DRAROVEL_JSONObject(DRAROVEL_JSONType.Array);
                jexps = jarr.AsArray;
                while (i < _jl.Count) {
                    js = new DRAROVEL_JSONObject(DRAROVEL_JSONType.Array);
                    // Items are cloned so that the temporary object built here holds its own
                    // copies. Freeing jobj in finally then leaves the caller's array untouched.
                    js.AsArray.Add(_jl[i].Clone());
                    js.AsArray.Add(_jl[i + 1].Clone());
                    jexps.Add(js);
                    i += 2;
                }
                jobj.AddPair("stops", jarr);
                switch (_fexp_type) {
                case O8I.Color:
                    result = fetchColorExp(jobj, _vl, ref _eclr_val);
                    break;
                case O8I.Float:
                    result = fetchFloatExp(jobj, _vl, ref _fflt_val);
                    break;
                case O8I.Opacity:
                    result = fetchOpacityExp(jobj, _vl);
                    break;
                case O8I.Layout:
                    result = fetchLayoutExp(jobj, _vl);
                    break;
                default:
                    result = new F8p(_fexp_type);
                    break;
                }
            } finally {
                object obj = jobj;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                jobj = (DRAROVEL_JSONObject)obj;
            }
            return result;
        }
        /// <summary>
        /// Parses ["match", input, label, value, ..., default] into an F8p keyed by the input
        /// expression as rendered by a81.aNxB. Example: ["match", g, "a", v1, ["b", "c"], v2, d]
        /// has Count 7. At i=2, "a" gets v1. At i=4, b and c both get v2. The loop stops at i=6,
        /// and d becomes the default.
        /// </summary>
        internal F8p fetchExpMatch(
               DRAROVEL_JSONArray _jl,
               O8I _fexp_type,
               ref DRAROVEL_Color _eclr_val,
               ref float _fflt_val,
               double _base
               ) {
            string[] props = null;
            string key;
            string val;
            string frs;
            DRAROVEL_JSONArray jarr;
            F8p eexp = new F8p(_fexp_type, _base);
            frs = a81.aNxB(_jl[1].AsArray);
            int i = 2;
            // Stops one element before the end, so the trailing default is never read as a label.
            while (i < _jl.Count - 1) {
                if (_jl[i].IsArray()) {
                    jarr = _jl[i].AsArray;
                    int len = jarr.Count;
                    // props is reused across label arrays and resized to each array's length.
                    System.Array.Resize<string>(ref props, len);
                    for (int p = 0; p < jarr.Count; p++) {
                        props[p] = jarr[p].Value();
                    }
                    // A label array followed by an array value (a nested expression) contributes
                    // no entries.
                    if (!_jl[i + 1].IsArray()) {
                        val = _jl[i + 1].Value();
                        for (int p = 0; p < jarr.Count; p++) {
                            key = props[p];
                            switch (_fexp_type) {
                            case O8I.Color:
                                // Colour values go through R8Y.UNxJ. Float and opacity values are
                                // parsed with a dot decimal separator.
                                eexp.oN7V(frs, key, R8Y.UNxJ(val));
                                break;
                            case O8I.Float:
                                eexp.kN7Q(frs, key, (float)LorlaRel.RTL.__Global.DotStrToFloat(val));
                                break;
                            case O8I.Opacity:
                                eexp.kN7Q(frs, key, (float)LorlaRel.RTL.__Global.DotStrToFloat(val));
                                break;
                            }
                        }
                    }
                    // next prop here
                    i += 2;
                    continue;
                }
                // fill pair
                key = _jl[i].Value();
                val = _jl[i + 1].Value();
                switch (_fexp_type) {
                case O8I.Color:
                    eexp.oN7V(frs, key, R8Y.UNxJ(val));
                    break;
                case O8I.Float:
                    eexp.kN7Q(frs, key, (float)LorlaRel.RTL.__Global.DotStrToFloat(val));
                    break;
                case O8I.Opacity:
                    eexp.kN7Q(frs, key, (float)LorlaRel.RTL.__Global.DotStrToFloat(val));
                    break;
                }
                // next pair here
                i += 2;
            }
            // A trailing default is written to the matching ref output and also stored with an
            // empty key through ON7e. An array default is skipped.
            if (!_jl[_jl.Count - 1].IsArray()) {
                // simple default value
                val = _jl[_jl.Count - 1].Value();
                switch (_fexp_type) {
                case O8I.Color:
                    _eclr_val = R8Y.UNxJ(val);
                    break;
                case O8I.Float:
                    _fflt_val = (float)LorlaRel.RTL.__Global.DotStrToFloat(val);
                    break;
                case O8I.Opacity:
                    _fflt_val = (float)LorlaRel.RTL.__Global.DotStrToFloat(val);
                    break;
                }
                eexp.ON7e(frs, "", val);
            }
            return eexp;
        }
        /// <summary>
        /// Dispatches an expression array by its operator. "interpolate" goes to fetchSlice,
        /// "match" goes to fetchExpMatch with base 1, and anything else gives an empty F8p of the
        /// requested type.
        /// </summary>
        internal F8p fetchInterpolation(
                         DRAROVEL_JSONArray _jl,
                         O8I _fexp_type,
                         k8S _vl,
                         ref DRAROVEL_Color _eclr_val,
                         ref float _fflt_val
                         ) {
            string fname = _jl[0].Value();
            F8p result;
            if (fname == "interpolate") {
                result = fetchSlice(_jl, _fexp_type, _vl, ref _eclr_val, ref _fflt_val);
            } else if (fname == "match") {
                result = fetchExpMatch(_jl, _fexp_type, ref _eclr_val, ref _fflt_val, 1);
            } else {
                result = new F8p(_fexp_type);
            }
            return result;
        }
        internal void fetchLinePaint(
                      DRAROVEL_JSONObject _jl,
                      k8S _vl
               ) {
            DRAROVEL_Color sid = default(DRAROVEL_Color);
            float size = 0;
            DRAROVEL_JSONObject jbw;
            // Line properties follow the fill pattern: a stops object, an expression array or a
            // plain value duplicated into a two-entry list.
            DRAROVEL_JSONObject jc = _jl.FindObject("line-color");
            if (jc != null) {
                if (jc.IsObject()) {
                    _vl.uN7O.aN7H(W8U.LineColor, fetchColorExp(jc, _vl, ref sid));
                } else if (jc.IsArray()) {
                    _vl.uN7O.aN7H(W8U.LineColor, fetchInterpolation(jc.AsArray, O8I.Color, _vl, ref sid, ref size));
                } else {
                    // simple value
                    sid = R8Y.UNxJ(jc.Value());
                    _vl.uN7O.GN7E.Add(new b84<DRAROVEL_Color>(-1, sid));
                    _vl.uN7O.GN7E.Add(new b84<DRAROVEL_Color>(-1, sid));
                }
            }
            jbw = _jl.FindObject("line-width");
            if (jbw != null) {
                if (jbw.IsObject()) {
                    _vl.uN7O.aN7H(W8U.LineWidth, fetchFloatExp(jbw, _vl, ref size));
                } else if (jbw.IsArray()) {
                    _vl.uN7O.aN7H(W8U.LineWidth, fetchInterpolation(jbw.AsArray, O8I.Float, _vl, ref sid, ref size));
                } else {
                    // simple value
                    double fflt_value = R8Y.XNxm(jbw.Value());
                    _vl.uN7O.WN7u.Add(new b84<float>(-1, (float)fflt_value));
                    _vl.uN7O.WN7u.Add(new b84<float>(-1, (float)fflt_value));
                }
            }
            jc = _jl.FindObject("line-opacity");
            if (jc != null) {
                if (jc.IsObject()) {
                    _vl.uN7O.aN7H(W8U.LineOpacity, fetchOpacityExp(jc, _vl));
                } else if (jc.IsArray()) {
                    _vl.uN7O.aN7H(W8U.LineOpacity, fetchInterpolation(jc.AsArray, O8I.Opacity, _vl, ref sid, ref size));
                } else {
                    // simple value
                    float fflt_value = (float)LorlaRel.RTL.__Global.DotStrToFloat(jc.Value());
                    _vl.uN7O.zN7C.Add(new b84<float>(-1, fflt_value));
                    _vl.uN7O.zN7C.Add(new b84<float>(-1, fflt_value));
                }
            }
            jc = _jl.FindObject("line-dasharray");
            if (jc != null) {
                // The dash flag is set even when the value is not an array. setLineParams switches
                // to a dashed pen from the flag alone.
                _vl.uN7O.YN7h = true;
                if (jc.IsArray()) {
                    DRAROVEL_JSONArray jarr = jc.AsArray;
                    int jarrCnt = jarr.Count;
                    // The dash lengths replace any earlier array in kN7G, one float per JSON item.
                    System.Array.Resize<float>(ref _vl.uN7O.kN7G, jarrCnt);
                    for (int i = 0; i < jarr.Count; i++) {
                        _vl.uN7O.kN7G[i] = (float)jarr[i].AsDouble();
                    }
                }
            }
            jc = _jl.FindObject("line-offset");
            if (jc != null) {
                // Only a plain number is taken as the offset. Expression or object offsets are
                // ignored and eN7o keeps its value.
                if (!(jc.IsArray() || jc.IsObject())) {
                    _vl.uN7O.eN7o = (float)LorlaRel.RTL.__Global.DotStrToFloat(jc.Value());
                }
            }
        }
        /// <summary>
        /// Reads text colour, text halo colour and icon halo colour for symbol layers. The two text
        /// colours use the same three forms as the fill and line colours.
        /// </summary>
        internal void fetchSymbolPaint(
               DRAROVEL_JSONObject _jl,
               k8S _vl
               ) {
            DRAROVEL_Color sid = default(DRAROVEL_Color);
            float size = 0f;
            // Text Paint
            DRAROVEL_JSONObject jc = _jl.FindObject("text-color");
            if (jc != null) {
                if (jc.IsObject()) {
                    _vl.uN7O.aN7H(W8U.TextColor, fetchColorExp(jc, _vl, ref sid));
                } else if (jc.IsArray()) {
                    _vl.uN7O.aN7H(W8U.TextColor, fetchInterpolation(jc.AsArray, O8I.Color, _vl, ref sid, ref size));
                } else {
                    // simple value
                    sid = R8Y.UNxJ(jc.Value());
                    _vl.uN7O.aN7c.Add(new b84<DRAROVEL_Color>(-1, sid));
                    _vl.uN7O.aN7c.Add(new b84<DRAROVEL_Color>(-1, sid));
                }
            }
            jc = _jl.FindObject("text-halo-color");
            if (jc != null) {
                if (jc.IsObject()) {
                    _vl.uN7O.aN7H(W8U.TextHaloColor, fetchColorExp(jc, _vl, ref sid));
                } else if (jc.IsArray()) {
                    _vl.uN7O.aN7H(W8U.TextHaloColor, fetchInterpolation(jc.AsArray, O8I.Color, _vl, ref sid, ref size));
                } else {
                    // simple value
                    sid = R8Y.UNxJ(jc.Value());
                    _vl.uN7O.BN7I.Add(new b84<DRAROVEL_Color>(-1, sid));
                    _vl.uN7O.BN7I.Add(new b84<DRAROVEL_Color>(-1, sid));
                }
            }
            // Symbol
            jc = _jl.FindObject("icon-halo-color");
            if (jc != null) {
                // The icon halo colour is parsed as a plain value only. setPointParams uses it as
                // the marker colour when it is not None.
                _vl.uN7O.aN7B = R8Y.UNxJ(jc.Value());
            }
        }
        /// <summary>
        /// Copies symbol layout into the layer's uN7O. The LayerContext passes the layer to the
        /// static helpers convertAnchor, convertFont and fieldString.
        /// </summary>
        internal void fetchSymbolLayout(
                      DRAROVEL_JSONObject _jl,
                      k8S _vl
               ) {
            LayerContext ctx = default(LayerContext);
            ctx._layer = _vl;
            float size = 0f;
            DRAROVEL_Color sid = default(DRAROVEL_Color);
            string txtstr = null;
            DRAROVEL_JSONObject jc;
            DRAROVEL_JSONArray jarr;
            // Text Layout
            jc = _jl.FindObject("text-size");
            if (jc != null) {
                if (jc.IsObject()) {
                    _vl.uN7O.aN7H(W8U.TextSize, fetchFloatExp(jc, _vl, ref size));
                } else if (jc.IsArray()) {
                    // 16 is the fallback size returned by reference if the expression is a match
                    // without a plain default. It does not become a stop.
                    size = 16f;
                    _vl.uN7O.aN7H(W8U.TextSize, fetchInterpolation(jc.AsArray, O8I.Float, _vl, ref sid, ref size));
                } else // simple value
                {
                    size = R8Y.YNxZ(jc.Value());
                    _vl.uN7O.WN7R.Add(new b84<float>(-1, size));
                    _vl.uN7O.WN7R.Add(new b84<float>(-1, size));
                }
            }
            jc = _jl.FindObject("text-max-width");
            if (jc != null) {
                // Only the presence of "text-max-width" is recorded; its value is ignored.
                // setPointParams then centres the label and sets its width to 8 times the font
                // size.
                _vl.uN7O.vN7S = true;
            }
            jc = _jl.FindObject("text-field");
            if (jc != null) {
                if (jc.IsArray()) {
                    jarr = jc.AsArray;
                    // For ["format", part, options, part, ...], every item after "format" is
                    // passed through fieldString and appended to the label. That includes option
                    // objects, whose Value() is used as text.
                    if ((jarr.Count > 2) && (jarr[0].Value() == "format")) {
                        for (int i = 1; i < jarr.Count; i++) {
                            if (jarr[i].IsArray()) {
                                txtstr = a81.aNxB(jarr[i].AsArray);
                            } else {
                                txtstr = jarr[i].Value();
                            }
                            // Each format part is appended to the label.
                            _vl.uN7O.WN7a = _vl.uN7O.WN7a + fieldString(ref ctx, txtstr);
                        }
                    } else {
                        txtstr = a81.aNxB(jarr);
                        _vl.uN7O.WN7a = fieldString(ref ctx, txtstr);
                    }
                } else {
                    txtstr = jc.Value();
                    _vl.uN7O.WN7a = fieldString(ref ctx, txtstr);
                }
            }
            jc = _jl.FindObject("text-transform");
            if (jc != null) {
                if (jc.Value() == "uppercase") {
                    // The label template is wrapped in tags for an upper-case or lower-case
                    // transform. Other transform values leave it unchanged.
                    _vl.uN7O.WN7a = LorlaRel.RTL.__Global.Format("<UCP>%s</UCP>", new object[]{_vl.uN7O.WN7a});
                } else if (jc.Value() == "lowercase") {
                    _vl.uN7O.WN7a = LorlaRel.RTL.__Global.Format("<SCP>%s</SCP>", new object[]{_vl.uN7O.WN7a});
                }
            }
            jc = _jl.FindObject("text-rotate");
            if (jc != null) {
                if (jc.IsArray()) {
                    // An expression rotation is kept as text for a field-driven rotation. A plain
                    // value becomes a fixed angle in degrees.
                    _vl.uN7O.cN7r = a81.aNxB(jc.AsArray);
                } else {
                    _vl.uN7O.PN7F = R8Y.YNxZ(jc.Value());
                }
            }
            jc = _jl.FindObject("symbol-placement");
            if (jc != null) {
                // Any placement other than "line" clears the flag, so labels stop following lines.
                _vl.uN7O.vN7D = jc.Value() == "line";
            }
            jc = _jl.FindObject("text-justify");
            if (jc != null) {
                if (jc.Value() == "left") {
                    _vl.uN7O.cN74 = DRAROVEL_LabelAlignment.LeftJustify;
                } else if (jc.Value() == "center") {
                    _vl.uN7O.cN74 = DRAROVEL_LabelAlignment.Center;
                } else if (jc.Value() == "right") {
                    _vl.uN7O.cN74 = DRAROVEL_LabelAlignment.RightJustify;
                } else if (jc.Value() == "auto") {
                    // "auto" maps to Follow alignment. Unknown values leave cN74 unchanged.
                    _vl.uN7O.cN74 = DRAROVEL_LabelAlignment.Follow;
                }
            }
            jc = _jl.FindObject("text-anchor");
            if (jc != null) {
                // Every anchor in an array is ORed into the position flags, not just the first.
                if (jc.IsArray()) {
                    jarr = jc.AsArray;
                    for (int i = 0; i < jarr.Count; i++) {
                        convertAnchor(ref ctx, jarr[i].Value());
                    }
                } else // simple value
                {
                    convertAnchor(ref ctx, jc.Value());
                }
            }
            jc = _jl.FindObject("text-font");
            if (jc != null) {
                if (jc.IsArray()) {
                    jarr = jc.AsArray;
                    // Only the first font in a font stack is used.
                    if (jarr.Count > 0) {
                        convertFont(ref ctx, jarr[0].Value());
                    }
                } else // simple value
                {
                    convertFont(ref ctx, jc.Value());
                }
            }
            jc = _jl.FindObject("icon-image");
            if (jc != null) {
                // The icon name is used later as a sprite key. Names containing "City", "dot_" or
                // "Road" get special handling in setPointParams.
                _vl.uN7O.sN7Y = jc.Value();
            }
            jc = _jl.FindObject("icon-size");
            if (jc != null) {
                if (jc.IsObject()) {
                    _vl.uN7O.aN7H(W8U.IconSize, fetchFloatExp(jc, _vl, ref size));
                } else if (jc.IsArray()) {
                    size = 16f;
                    _vl.uN7O.aN7H(W8U.IconSize, fetchInterpolation(jc.AsArray, O8I.Float, _vl, ref sid, ref size));
                } else // simple value
                {
                    size = R8Y.YNxZ(jc.Value());
                    _vl.uN7O.IN71.Add(new b84<float>(-1, size));
                    _vl.uN7O.IN71.Add(new b84<float>(-1, size));
                }
            }
            jc = _jl.FindObject("icon-rotate");
            if (jc != null) {
                // A plain icon rotation in degrees. setPointParams converts it to radians for the
                // marker.
                _vl.uN7O.WN7J = R8Y.YNxZ(jc.Value());
            }
        }
        internal void fetchLayout(
                      DRAROVEL_JSONObject _jl,
                      k8S _vl
               ) {
            string visible;
            // A layer with no "layout" object keeps TN7v as set by dN7Z, and its symbol layout is
            // not read.
            DRAROVEL_JSONObject lll = _jl.FindObject("layout");
            if (lll != null) {
                if (lll.TryGetValue<string>("visibility", out visible)) {
                    // Any visibility other than "none" counts as visible.
                    _vl.TN7v = visible != "none";
                } else
                    _vl.TN7v = true;
                if (_vl.aN72 == v8n.Symbol) {
                    fetchSymbolLayout(lll, _vl);
                }
            }
        }
        /// <summary>
        /// Returns the colour for zoom _zzz from a stop list, or None together with a query when
        /// the stops depend on feature attributes. With stops (5,A) and (10,B): zoom 3 gives A,
        /// zoom 7 gives a gradient between A and B, and zoom 12 gives B. Lists with fewer than two
        /// entries skip the loop and return None.
        /// </summary>
        internal DRAROVEL_Color queryColorExp(
               int _zzz,
               LorlaRel.RTL.TList<b84<DRAROVEL_Color>> _vll,
               ref DRAROVEL_MVTQuery _qqry
           ) {
            int zoom_from, zoom_to, limit, i, j;
            DRAROVEL_Color result = DRAROVEL_Color.None;
            _qqry = null;
            limit = _vll.Count - 2;
            for (i = 0; i <= limit; i++) {
                zoom_from = _vll[i].MN7N;
                zoom_to = _vll[i + 1].MN7N;
                // Zoom -1 marks a zoom-independent entry. A zoom below the first stop also counts
                // as the default case.
                if ((zoom_from == -1) || ((i == 0) && (_zzz < zoom_from))) {
                    // default value
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(_vll[i].MN7b)) {
                        _qqry = new DRAROVEL_MVTQuery(_vll[i].MN7b);
                        // Collects every later stop that is zoom-independent or shares this stop's
                        // zoom into the attribute query.
                        for (j = i; j <= (_vll.Count - 1); j++) {
                            if ((_vll[j].MN7N == -1) || (_vll[j].MN7N == zoom_from))
                                _qqry.Add(_vll[j].FN7g, (object)_vll[j].CN7A.ARGB);
                        }
                        break;
                    }
                    result = _vll[i].CN7A;
                    break;
                }
                if ((_zzz >= zoom_from) && (_zzz < zoom_to)) {
                    // within
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(_vll[i].MN7b)) {
                        _qqry = new DRAROVEL_MVTQuery(_vll[i].MN7b);
                        for (j = i; j <= (_vll.Count - 1); j++) {
                            if ((_zzz >= _vll[i].MN7N) && (_zzz < _vll[i + 1].MN7N))
                                _qqry.Add(_vll[j].FN7g, (object)_vll[j].CN7A.ARGB);
                        }
                        break;
                    }
                    // Blends the two stop colours in RGB with factor 1. For example, at zoom 7
                    // with stops 5 and 10 it is 2/5 of the way from the lower colour.
                    result = LorlaRel.RENNORIX.__Global.GradientColor(_vll[i].CN7A, _vll[i + 1].CN7A, zoom_from, zoom_to, _zzz, DRAROVEL_ColorInterpolationMode.RGB, 1d);
                    break;
                }
                // Past this pair's upper zoom the later pairs are tried; past the last pair the
                // last stop's value is used.
                if (_zzz >= zoom_to) {
                    // beyond last
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(_vll[i].MN7b)) {
                        _qqry = new DRAROVEL_MVTQuery(_vll[i].MN7b);
                        for (j = i; j <= (_vll.Count - 1); j++) {
                            if (_zzz >= _vll[j].MN7N)
                                _qqry.Add(_vll[j].FN7g, (object)_vll[j].CN7A.ARGB);
                        }
                        break;
                    }
                    // The last stop's value is only used once the final pair has been checked;
                    // earlier pairs just move on.
                    if (i < limit)
                        continue;
                    result = _vll[i + 1].CN7A;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Float version of queryColorExp with the same default/within/beyond cases. For example,
        /// stops (10, 1) and (14, 3) give 1 at zoom 8 and 3 at zoom 16. A result of 0 means "no
        /// value", which callers cannot tell apart from a real 0.
        /// </summary>
        internal float queryFloatExp(
               int _zzz,
               LorlaRel.RTL.TList<b84<float>> _vll,
               double _base,
               ref DRAROVEL_MVTQuery _qqry
           ) {
            int zoom_from, zoom_to, limit, i, j;
            float result = 0;
            _qqry = null;
            limit = _vll.Count - 2;
            for (i = 0; i <= limit; i++) {
                zoom_from = _vll[i].MN7N;
                zoom_to = _vll[i + 1].MN7N;
                if ((zoom_from == -1) || ((i == 0) && (_zzz < zoom_from))) {
                    // default value
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(_vll[i].MN7b)) {
                        _qqry = new DRAROVEL_MVTQuery(_vll[i].MN7b);
                        for (j = i; j <= (_vll.Count - 1); j++) {
                            if ((_vll[j].MN7N == -1) || (_vll[j].MN7N == zoom_from))
                                _qqry.Add(_vll[j].FN7g, (object)_vll[j].CN7A);
                        }
                        break;
                    }
                    result = _vll[i].CN7A;
                    break;
                }
                if ((_zzz >= zoom_from) && (_zzz < zoom_to)) {
                    // within
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(_vll[i].MN7b)) {
                        _qqry = new DRAROVEL_MVTQuery(_vll[i].MN7b);
                        for (j = i; j <= (_vll.Count - 2); j++) {
                            if ((_zzz >= _vll[i].MN7N) && (_zzz < _vll[i + 1].MN7N))
                                _qqry.Add(_vll[j].FN7g, (object)_vll[j].CN7A);
                        }
                        break;
                    }
                    // Base 1 uses R8Y.dNxj. Any other base is passed to R8Y.HNx2 together with the
                    // two stops and the zoom.
                    if (_base == 1d)
                        result = (float)R8Y.dNxj(_vll[i].CN7A, _vll[i + 1].CN7A, zoom_from, zoom_to, _zzz);
                    else
                        result = (float)R8Y.HNx2(_vll[i].CN7A, _vll[i + 1].CN7A, zoom_from, zoom_to, _zzz, _base);
                    break;
                }
                if (_zzz >= zoom_to) {
                    // beyond last
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(_vll[i].MN7b)) {
                        _qqry = new DRAROVEL_MVTQuery(_vll[i].MN7b);
                        for (j = i; j <= (_vll.Count - 1); j++) {
                            if (_zzz >= _vll[j].MN7N)
                                _qqry.Add(_vll[j].FN7g, (object)_vll[j].CN7A);
                        }
                        break;
                    }
                    if (i < limit)
                        continue;
                    result = _vll[i + 1].CN7A;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Applies fill colour, outline colour, opacity and pattern for one zoom. The result
        /// becomes lv.Params.Visible: true only if some value or attribute query was applied. A
        /// polygon style with no usable paint is therefore hidden.
        /// </summary>
        internal bool setPolygonParams(
                      int _zzz,
                      s8l _vl,
                      DRAROVEL_ParamsArea _rgn
               ) {
            DRAROVEL_Color usecolor;
            float usefloat;
            bool ignore = false;
            DRAROVEL_MVTQuery newq = null;
            _rgn.ShowLegend = true;
            usecolor = queryColorExp(_zzz, _vl.IN7y, ref newq);
            if (usecolor != DRAROVEL_Color.None) {
                // A fill colour also becomes the outline colour. An explicit outline colour,
                // processed next, overrides it.
                _rgn.Color = usecolor;
                _rgn.OutlineColor = usecolor;
                ignore = true;
            } else if (newq != null) {
                // Attribute-dependent values go to a shared DRAROVEL_MVTCustomSymbol in
                // UserObject, created on first need and reused by later properties.
                if (_rgn.UserObject == null) {
                    _rgn.UserObject = new DRAROVEL_MVTCustomSymbol();
                }
                (_rgn.UserObject as DRAROVEL_MVTCustomSymbol).QFillColor = newq;
                ignore = true;
            }
            usecolor = queryColorExp(_zzz, _vl.AN7k, ref newq);
            if (usecolor != DRAROVEL_Color.None) {
                _rgn.OutlineColor = usecolor;
                ignore = true;
            } else if (newq != null) {
                if (_rgn.UserObject == null) {
                    _rgn.UserObject = new DRAROVEL_MVTCustomSymbol();
                }
                (_rgn.UserObject as DRAROVEL_MVTCustomSymbol).QFillOutlineColor = newq;
                ignore = true;
            }
            usefloat = queryFloatExp(_zzz, _vl.KN7q, _vl.VN77, ref newq);
            if (usefloat != 0) {
                usecolor = _rgn.Color;
                // Opacity 0..1 becomes an alpha byte. For example, 0.8 gives RoundS(204.0) = 204,
                // applied to both fill and outline while their RGB is kept.
                byte opa = (byte)LorlaRel.RTL.__Global.RoundS(usefloat * 255);
                // When the fill colour itself comes from a query, the opacity is also stored as
                // Transparency on the custom symbol.
                if ((_rgn.UserObject != null) && ((_rgn.UserObject as DRAROVEL_MVTCustomSymbol).QFillColor != null)) {
                    (_rgn.UserObject as DRAROVEL_MVTCustomSymbol).Transparency = usefloat;
                }
                _rgn.Color = DRAROVEL_Color.FromARGB(opa, usecolor.R, usecolor.G, usecolor.B);
                usecolor = _rgn.OutlineColor;
                _rgn.OutlineColor = DRAROVEL_Color.FromARGB(opa, usecolor.R, usecolor.G, usecolor.B);
                ignore = true;
            } else if (newq != null) {
                if (_rgn.UserObject == null) {
                    _rgn.UserObject = new DRAROVEL_MVTCustomSymbol();
                }
                (_rgn.UserObject as DRAROVEL_MVTCustomSymbol).QFillOpacity = newq;
                ignore = true;
            }
            if (!LorlaRel.RTL.__Global.IsStringEmpty(_vl.kN7w)) {
                if (fldSprites != null) {
                    System.IO.Stream strm = null;
                    if (fldSprites.TryGetValue(_vl.kN7w, out strm)) {
                        // The pattern sprite becomes the area symbol with no gap. A pattern name
                        // counts as applied even when no sprite is loaded.
                        _rgn.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(_vl.kN7w + ".png", strm);
                        _rgn.SymbolGap = 0;
                    }
                }
                ignore = true;
            }
            return ignore;
        }
        /// <summary>
        /// Applies line colour, opacity, width and dash style to both the line and the area
        /// outline. Like setPolygonParams, it returns whether anything was applied. The area
        /// pattern is cleared so the layer draws no fill.
        /// </summary>
        internal bool setLineParams(
                int _zzz,
                s8l _vl,
                DRAROVEL_ParamsLine _ln,
                DRAROVEL_ParamsArea _rgn
               ) {
            DRAROVEL_Color usecolor;
            float usefloat;
            bool ignore = false;
            DRAROVEL_MVTQuery newq = null;
            _ln.ShowLegend = true;
            _rgn.Pattern = DRAROVEL_BrushStyle.Clear;
            usecolor = queryColorExp(_zzz, _vl.GN7E, ref newq);
            if (usecolor != DRAROVEL_Color.None) {
                _ln.Color = usecolor;
                _ln.Width = -1; // 1px
                _rgn.OutlineColor = usecolor;
                ignore = true;
            } else if (newq != null) {
                if (_ln.UserObject == null) {
                    _ln.UserObject = new DRAROVEL_MVTCustomSymbol();
                }
                (_ln.UserObject as DRAROVEL_MVTCustomSymbol).QLineColor = newq;
                ignore = true;
            }
            usefloat = queryFloatExp(_zzz, _vl.zN7C, _vl.VN77, ref newq);
            // Opacity is applied to the colour set above, or to the line's existing colour when
            // this style gave none.
            if (usefloat != 0) {
                usecolor = _ln.Color;
                byte opa = (byte)LorlaRel.RTL.__Global.RoundS(usefloat * 255);
                _ln.Color = DRAROVEL_Color.FromARGB(opa, usecolor.R, usecolor.G, usecolor.B);
                _rgn.OutlineColor = _ln.Color;
                ignore = true;
            } else if (newq != null) {
                if (_ln.UserObject == null) {
                    _ln.UserObject = new DRAROVEL_MVTCustomSymbol();
                }
                (_ln.UserObject as DRAROVEL_MVTCustomSymbol).QLineOpacity = newq;
                ignore = true;
            }
            usefloat = queryFloatExp(_zzz, _vl.WN7u, _vl.VN77, ref newq);
            if (usefloat != 0) {
                // Negative widths are scaled by the pixel size factor alone. Positive ones are
                // also multiplied by 20: width 1.5 with factor 1 gives 30.
                if (usefloat < 0) {
                    _ln.Width = (int)LorlaRel.RTL.__Global.RoundS(usefloat * fldPixelSizeFactor);
                    _rgn.OutlineWidth = _ln.Width;
                } else {
                    _ln.Width = (int)LorlaRel.RTL.__Global.RoundS(usefloat * fldPixelSizeFactor * 20);
                    _rgn.OutlineWidth = _ln.Width;
                }
                ignore = true;
            } else if (newq != null) {
                if (_ln.UserObject == null) {
                    _ln.UserObject = new DRAROVEL_MVTCustomSymbol();
                }
                (_ln.UserObject as DRAROVEL_MVTCustomSymbol).QLineWidth = newq;
                ignore = true;
            }
            // The dash lengths in kN7G are not used here; only the dash flag picks the pen style.
            if (_vl.YN7h) {
                _ln.Style = DRAROVEL_PenStyle.Dash;
                _rgn.OutlineStyle = DRAROVEL_PenStyle.Dash;
            } else {
                _ln.Style = DRAROVEL_PenStyle.Solid;
                _rgn.OutlineStyle = DRAROVEL_PenStyle.Solid;
            }
            return ignore;
        }
        /// <summary>
        /// Fills marker and label parameters for a symbol layer. It sets the label text, font,
        /// position, size, colours and rotation, then the marker from the icon: a plain circle, a
        /// road shield, a sprite, or a named custom symbol resolved later. The return value is what
        /// SetVTLayer stores as Params.Visible.
        /// </summary>
        internal bool setPointParams(
              int _zzz,
              s8l _vl,
              DRAROVEL_ParamsMarker _pnt,
              DRAROVEL_ParamsLabel _lbl
               ) {
            DRAROVEL_Color usecolor;
            float usefloat;
            int si;
            System.IO.Stream strm;
            string shield;
            string shieldName = null;
            DRAROVEL_MVTQuery newq = null;
            bool visible = true;
            _lbl.Duplicates = false;
            _lbl.ShowLegend = true;
            _lbl.Value = _vl.WN7a;
            // fieldString turns an empty text-field into "{}", which is treated here as no label.
            if (_lbl.Value == "{}") {
                _lbl.Value = "";
            }
            if (!LorlaRel.RTL.__Global.IsStringEmpty(_vl.wN7n)) {
                _lbl.FontName = _vl.wN7n;
                _lbl.Font.Style = _vl.zN78;
            }
            _lbl.Alignment = _vl.cN74;
            // Anchors ORed in by convertAnchor win. Without any, the label is centred.
            if (_vl.qN7f != default(DRAROVEL_LabelPosition)) {
                _lbl.Position = _vl.qN7f;
            } else {
                _lbl.Position = DRAROVEL_LabelPosition.MiddleCenter;
            }
            usefloat = queryFloatExp(_zzz, _vl.WN7R, _vl.VN77, ref newq);
            if (usefloat != 0) {
                // The size is scaled and truncated. For example, size 14 with factor 1.5 gives
                // "SIZE:21dip".
                _lbl.FontSizeAsText = LorlaRel.RTL.__Global.Format("%s:%ddip", new object[]{"SIZE", LorlaRel.RTL.__Global.TruncS(fldPixelSizeFactor * usefloat)});
            } else if (newq != null) {
                if (_lbl.UserObject == null) {
                    _lbl.UserObject = new DRAROVEL_MVTCustomSymbol();
                }
                (_lbl.UserObject as DRAROVEL_MVTCustomSymbol).QTextSize = newq;
            }
            // Line placement takes precedence over the max-width centring.
            if (_vl.vN7D) {
                _lbl.Alignment = DRAROVEL_LabelAlignment.Follow;
            } else if (_vl.vN7S) {
                _lbl.Alignment = DRAROVEL_LabelAlignment.Center;
                _lbl.Width = 8 * _lbl.FontSize;
            }
            _lbl.Color = DRAROVEL_Color.White;
            _lbl.FontColor = DRAROVEL_Color.Black;
            usecolor = queryColorExp(_zzz, _vl.aN7c, ref newq);
            if (usecolor != DRAROVEL_Color.None) {
                // The text colour sets both the label background colour and the font colour. The
                // halo colour checked next replaces only the background colour.
                _lbl.Color = usecolor;
                _lbl.FontColor = usecolor;
            } else if (newq != null) {
                if (_lbl.UserObject == null) {
                    _lbl.UserObject = new DRAROVEL_MVTCustomSymbol();
                }
                (_lbl.UserObject as DRAROVEL_MVTCustomSymbol).QTextColor = newq;
            }
            usecolor = queryColorExp(_zzz, _vl.BN7I, ref newq);
            if (usecolor != DRAROVEL_Color.None) {
                _lbl.Color = usecolor;
            } else if (newq != null) {
                if (_lbl.UserObject == null) {
                    _lbl.UserObject = new DRAROVEL_MVTCustomSymbol();
                }
                (_lbl.UserObject as DRAROVEL_MVTCustomSymbol).QTextHaloColor = newq;
            }
            if (_vl.PN7F != 0) {
                _lbl.Rotate = LorlaRel.RTL.__Global.DegToRad(_vl.PN7F);
            } else if (!LorlaRel.RTL.__Global.IsStringEmpty(_vl.cN7r)) {
                _lbl.RotateAsText = LorlaRel.RTL.__Global.Format("FIELD:%s:-1 deg", new object[]{_vl.cN7r});
            } else {
                // When neither a fixed nor a field rotation is given, the label's rotation is left
                // unset.
                _vl.PN7F = 0;
            }
            _lbl.Pattern = DRAROVEL_BrushStyle.Clear;
            _lbl.OutlineStyle = DRAROVEL_PenStyle.Clear;
            // Starts with no visible marker. Only an icon name gives the marker a size or symbol.
            _pnt.Size = 0;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(_vl.sN7Y)) {
                _pnt.ShowLegend = true;
                // Names containing "City" or "dot_" are drawn as a white circle of size 100
                // instead of a sprite.
                if ((LorlaRel.RTL.__Global.Pos("City", _vl.sN7Y) >= 0) || (LorlaRel.RTL.__Global.Pos("dot_", _vl.sN7Y) >= 0)) {
                    _pnt.Style = DRAROVEL_MarkerStyle.Circle;
                    _pnt.Color = DRAROVEL_Color.White;
                    _pnt.OutlineWidth = 1;
                    _pnt.Size = 100;
                } else if (LorlaRel.RTL.__Global.Pos("Road", _vl.sN7Y) >= 0) {
                    _lbl.OutlineColor = _lbl.FontColor;
                    _lbl.Alignment = DRAROVEL_LabelAlignment.Center;
                    // A road icon such as "Road/Hexagon green white" loses "/{_len}" and is split
                    // on spaces. roads[0] selects the shield template, and the remaining tokens
                    // are looked up in the colour table.
                    string icon = LorlaRel.RTL.__Global.StringReplaceAll(_vl.sN7Y, "/{_len}", "");
                    string[] roads = icon.Split(new char[]{' '});
                    int k = 0;
                    for (int i = 1; i < roads.Length; i++) {
                        // The first known colour token sets the label colour and the shield name.
                        // The second sets the outline. Unknown tokens are skipped.
                        if (fldColorTable.TryGetValue(roads[i], out usecolor)) {
                            k++;
                            switch (k) {
                            case 1:
                                _lbl.Color = usecolor;
                                shieldName = roads[i];
                                break;
                            case 2:
                                _lbl.OutlineColor = usecolor;
                                break;
                            }
                        }
                    }
                    if (((roads.Length - 1) > 0) && fldMultipasses.TryGetValue(roads[0], out shield)) {
                        // For example, shape "Road/Hexagon" with first colour "green" formats its
                        // template with "green" in place of %s. The label font is then drawn one
                        // size smaller.
                        _lbl.Shield = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(LorlaRel.RTL.__Global.Format(shield, new object[]{shieldName}));
                        usefloat = queryFloatExp(_zzz, _vl.WN7R, _vl.VN77, ref newq) - 1;
                        if (usefloat > 0) {
                            _lbl.FontSizeAsText = LorlaRel.RTL.__Global.Format("%s:%ddip", new object[]{"SIZE", LorlaRel.RTL.__Global.TruncS(fldPixelSizeFactor * usefloat)});
                        }
                    }
                    // Without a shield, the label gets a solid background box and outline instead.
                    if (_lbl.Shield == null) {
                        _lbl.Pattern = DRAROVEL_BrushStyle.Solid;
                        _lbl.OutlineStyle = DRAROVEL_PenStyle.Solid;
                    }
                    // If background and text would share a colour, the text takes the outline
                    // colour.
                    if (_lbl.Color == _lbl.FontColor) {
                        _lbl.FontColor = _lbl.OutlineColor;
                    }
                } else if (fldSprites != null) {
                    strm = null;
                    string symname = _vl.sN7Y;
                    if (fldSprites.TryGetValue(symname, out strm)) {
                        _pnt.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(_vl.sN7Y + ".png", strm);
                        usefloat = queryFloatExp(_zzz, _vl.IN71, _vl.VN77, ref newq);
                        if (usefloat != 0) {
                            // The marker size is the sprite's native size times icon-size. For
                            // example, 24 × 1.5 gives 36 dip.
                            si = LorlaRel.RTL.__Global.RoundS(_pnt.Symbol.NativeSize * usefloat);
                        } else {
                            if (newq != null) {
                                if (_pnt.UserObject == null) {
                                    _pnt.UserObject = new DRAROVEL_MVTCustomSymbol();
                                }
                                (_pnt.UserObject as DRAROVEL_MVTCustomSymbol).QSymbolSize = newq;
                            }
                            si = LorlaRel.RTL.__Global.RoundS(_pnt.Symbol.NativeSize);
                        }
                        _pnt.SizeAsText = LorlaRel.RTL.__Global.Format("%s:%ddip", new object[]{"SIZE", si});
                        // A sprite with label text also serves as the label's shield, centred,
                        // with the text one size smaller.
                        if (!LorlaRel.RTL.__Global.IsStringEmpty(_lbl.Value)) {
                            _lbl.OutlineColor = _lbl.FontColor;
                            _lbl.Alignment = DRAROVEL_LabelAlignment.Center;
                            _lbl.Shield = _pnt.Symbol;
                            usefloat = queryFloatExp(_zzz, _vl.WN7R, _vl.VN77, ref newq) - 1;
                            if (usefloat > 0) {
                                _lbl.FontSizeAsText = LorlaRel.RTL.__Global.Format("%s:%ddip", new object[]{"SIZE", LorlaRel.RTL.__Global.TruncS(fldPixelSizeFactor * usefloat)});
                            }
                            if (_lbl.Color == _lbl.FontColor) {
                                _lbl.FontColor = _lbl.OutlineColor;
                            }
                        }
                    } else {
                        // The sprite is not loaded, so the icon name and scale factor are stored
                        // on a custom symbol instead. An unresolved size uses factor 1.
                        _pnt.UserObject = new DRAROVEL_MVTCustomSymbol();
                        float sf = queryFloatExp(_zzz, _vl.IN71, _vl.VN77, ref newq);
                        if (sf == 0) {
                            if (newq != null) {
                                if (_pnt.UserObject == null) {
                                    _pnt.UserObject = new DRAROVEL_MVTCustomSymbol();
                                }
                                (_pnt.UserObject as DRAROVEL_MVTCustomSymbol).QSymbolSize = newq;
                            }
                            sf = 1f;
                        }
                        (_pnt.UserObject as DRAROVEL_MVTCustomSymbol).SymbolWidth = sf;
                        (_pnt.UserObject as DRAROVEL_MVTCustomSymbol).SymbolName = _vl.sN7Y;
                    }
                }
                if (_vl.aN7B != DRAROVEL_Color.None) {
                    _pnt.Color = _vl.aN7B;
                }
                _pnt.SymbolRotate = LorlaRel.RTL.__Global.DegToRad(_vl.WN7J);
            }
            return visible;
        }
        /// <summary>
        /// Returns the colour of the first Background layer in rLayers, or None if there is none.
        /// </summary>
        internal DRAROVEL_Color getBackgroundColor2() {
            DRAROVEL_Color result = DRAROVEL_Color.None;
            if (rLayers != null) {
                foreach (k8S vl in rLayers) {
                    if (vl.aN72 == v8n.Background) {
                        result = vl.uN7O.hN7x;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Sets up the lookup tables and an empty layer list. Styles and sprites are loaded later
        /// through ReadStyle and UpdateSprite.
        /// </summary>
        public VTReader() {
            mbd.rbKt();
            rLayers = new LorlaRel.RTL.TList<k8S>();
            // special colors
            fldColorTable = new LorlaRel.RTL.TDictionary<string, DRAROVEL_Color>();
            fldColorTable.Add("green", DRAROVEL_Color.FromRGB(86, 186, 86));
            fldColorTable.Add("white", DRAROVEL_Color.FromRGB(255, 255, 255));
            fldColorTable.Add("blue", DRAROVEL_Color.FromRGB(66, 167, 243));
            fldColorTable.Add("red", DRAROVEL_Color.FromRGB(255, 78, 75));
            fldColorTable.Add("black", DRAROVEL_Color.FromRGB(0, 0, 0));
            fldColorTable.Add("yellow", DRAROVEL_Color.FromRGB(255, 237, 103));
            fldColorTable.Add("brown", DRAROVEL_Color.FromRGB(97, 97, 0));
            fldColorTable.Add("orange", DRAROVEL_Color.FromRGB(206, 197, 0));
            // multipasses
            fldMultipasses = new LorlaRel.RTL.TDictionary<string, string>();
            fldMultipasses.Add("Road/Hexagon", "LIBSVG:shield:GeneralHighway%s02");
            fldMultipasses.Add("Road/Octagon", "LIBSVG:shield:GeneralRoad%s01");
            fldMultipasses.Add("Road/Pentagon", "LIBSVG:shield:GeneralHighway%s03");
            fldMultipasses.Add("Road/Rectangle", "LIBSVG:shield:GeneralHighway%s01");
            fldMultipasses.Add("Road/Rectangle hexagon", "LIBSVG:shield:GeneralHighway%s04");
            fldMultipasses.Add("Road/Shield", "LIBSVG:shield:USInterstate");
            fldMultipasses.Add("Road/U-shaped", "LIBSVG:shield:GeneralRoad%s03");
            fldMultipasses.Add("Road/V-shaped", "LIBSVG:shield:GeneralRoad%s03");
            fldMultipasses.Add("Road/Secondary", "LIBSVG:shield:GeneralHighway%s04");
            // 1 leaves widths and font sizes unscaled until PixelSizeFactor is set.
            fldPixelSizeFactor = 1;
            rSpritesURI = "";
        }
        /// <summary>
        ///   Cleanup cached values.
        /// </summary>
        public virtual void Destroy() {
            // Clear runs first so the layer objects and sprite streams are freed before their
            // containers.
            Clear();
            object obj = rLayers;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            rLayers = (LorlaRel.RTL.TList<k8S>)obj;
            obj = fldColorTable;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fldColorTable = (LorlaRel.RTL.TDictionary<string, DRAROVEL_Color>)obj;
            obj = fldSprites;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fldSprites = (LorlaRel.RTL.TDictionary<string, System.IO.Stream>)obj;
            obj = fldMultipasses;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fldMultipasses = (LorlaRel.RTL.TDictionary<string, string>)obj;
        }
        /// <summary>
        ///   Cleanup cached values.
        /// </summary>
        public void Clear() {
            // Frees each layer object and sprite stream and empties both collections. The colour
            // and shield tables are kept, so ReadStyle and UpdateSprite can be run again.
            if (rLayers != null) {
                foreach (k8S lay in rLayers) {
                    LorlaRel.RTL.__Global.FreeObjectNotNil(lay);
                }
            }
            rLayers.Clear();
            if (fldSprites != null) {
                if (fldSprites != null) {
                    foreach (System.Collections.Generic.KeyValuePair<string, System.IO.Stream> item in fldSprites) {
                        LorlaRel.RTL.__Global.FreeObjectNotNil(item.Value);
                    }
                }
                fldSprites.Clear();
            }
        }
        /// <summary>
        ///   Reads Vector Tile style and prepares layers definition.
        /// </summary>
        public void ReadStyle(string _url) {
            string data0;
            if ((LorlaRel.RTL.__Global.Pos("http:", _url) == 0) || (LorlaRel.RTL.__Global.Pos("https:", _url) == 0)) {
                // An unreachable or non-200 URL yields empty text. The parse result is then
                // checked for null before anything is read.
                data0 = httpGetContent(_url);
            } else {
                data0 = getTextFile(_url);
            }
            string uri;
            DRAROVEL_JSONArray layers;
            DRAROVEL_JSONObject jo = DRAROVEL_JSONObject.ParseJSON(data0);
            try {
                if (jo == null) {
                    return;
                }
                // The sprite location is only recorded here. Loading the sprites takes a separate
                // UpdateSprite call.
                if (jo.TryGetValue<string>("sprite", out uri)) {
                    rSpritesURI = uri;
                }
                layers = jo.GetValue<DRAROVEL_JSONArray>("layers");
                if (layers != null) {
                    // Layers are appended to any already read, so Clear must be called first to
                    // replace a style.
                    addLayers(layers);
                }
            } finally {
                object obj = jo;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                jo = (DRAROVEL_JSONObject)obj;
            }
        }
        /// <summary>
        ///   Updates cached sprite definition.
        /// </summary>
        public void UpdateSprite(
           string _url,
           string _token
          ) {
            string spr20, spr10, srv20;
            DRAROVEL_Bitmap bmp = null;
            DRAROVEL_JSONObject jo;
            int[] allpix = null;
            DRAROVEL_JSONIter iter = default(DRAROVEL_JSONIter);
            if (LorlaRel.RTL.__Global.IsStringEmpty(_url)) {
                return;
            }
            string url = _url;
            // A sprites-scheme URL is rewritten to the HTTPS styles path with "/sprite" appended.
            if (LorlaRel.RTL.__Global.Pos("mapbox://sprites", url) == 0) {
                url = url.Replace("mapbox://sprites", "https://api.mapbox.com/styles/v1") + "/sprite";
            }
            spr20 = url + ".png" + _token;
            spr10 = url + ".json" + _token;
            if ((LorlaRel.RTL.__Global.Pos("http:", spr10) == 0) || (LorlaRel.RTL.__Global.Pos("https:", spr10) == 0)) {
                srv20 = httpGetContent(spr10);
            } else {
                srv20 = getTextFile(spr10);
            }
            jo = DRAROVEL_JSONObject.ParseJSON(srv20);
            if (jo == null) {
                return;
            }
            object obj;
            try {
                bmp = getBitmap(spr20);
                if (bmp == null) {
                    // If the index parses but the sheet cannot be loaded, the existing fldSprites
                    // is kept.
                    return;
                }
                // Prepare dictionary
                fldSprites = new LorlaRel.RTL.TDictionary<string, System.IO.Stream>();
                bmp.LockPixels(ref allpix);
                if (LorlaRel.RENNORIX.__Global.JSONObjectFindFirst(jo, ref iter)) {
                    try {
                        for (; ; ) {
                            DRAROVEL_JSONObject el = iter.val;
                            int xpos = el.GetValue<int>("x");
                            int ypos = el.GetValue<int>("y");
                            int wdth = el.GetValue<int>("width");
                            int hght = el.GetValue<int>("height");
                            DRAROVEL_Bitmap smb = new DRAROVEL_Bitmap(wdth, hght);
                            try {
                                // Copies the entry's source rectangle into a bitmap of the same
                                // size. For example, x=10, y=20, width=16, height=16 reads
                                // (10,20)-(26,36).
                                smb.DrawBitmap(bmp, allpix, LorlaRel.RTL.__Global.Rect(xpos, ypos, xpos + wdth, ypos + hght), LorlaRel.RTL.__Global.Rect(0, 0, wdth, hght));
                                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                // The PNG stream is rewound so readers such as LoadSymbol start
                                // from its first byte.
                                smb.SaveToStream(ms, DRAROVEL_PixelFormat.ARGB, DRAROVEL_PixelSubFormat.PNG, 90);
                                ms.Position = 0;
                                fldSprites.AddOrSetValue(iter.key, ms);
                            } finally {
                                obj = smb;
                                LorlaRel.RTL.__Global.FreeObject(ref obj);
                                smb = (DRAROVEL_Bitmap)obj;
                            }
                            // Iteration ends when JSONObjectFindNext reports no more entries. The
                            // iterator is closed in finally even if a rectangle fails.
                            if (!LorlaRel.RENNORIX.__Global.JSONObjectFindNext(ref iter))
                                break;
                        }
                    } finally {
                        LorlaRel.RENNORIX.__Global.JSONObjectFindClose(ref iter);
                    }
                }
                bmp.UnlockPixels();
            } finally {
                obj = bmp;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                bmp = (DRAROVEL_Bitmap)obj;
                obj = jo;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                jo = (DRAROVEL_JSONObject)obj;
            }
        }
        /// <summary>
        ///   Sets layer as Vector Tile layer.
        /// </summary>
        public void SetVTLayer(
            DRAROVEL_Layer _layer,
            int _zoomlevel
           ) {
            if (_layer == null)
                return;
            DRAROVEL_LayerVector lv = (DRAROVEL_LayerVector)_layer;
            lv.Active = false;
            if (rLayers == null)
                return;
            foreach (k8S vl in rLayers) {
                if (lv.Name != vl.RN7P)
                    continue;
                // zoom range check
                if (((vl.jN7L >= 0) && (_zoomlevel < vl.jN7L)) || ((vl.eN75 >= 0) && (_zoomlevel > vl.eN75))) {
                    // A negative bound means no limit. With jN7L = 5 and eN75 = 14, zoom 4 and
                    // zoom 15 skip this style.
                    continue;
                }
                // Visibility is ORed across matching styles, so one visible style keeps the map
                // layer active.
                lv.Active = lv.Active || vl.TN7v;
                if ((!LorlaRel.RTL.__Global.IsStringEmpty(vl.kN7U)) && (!LorlaRel.RTL.__Global.IsStringEmpty(lv.Params.Query))) {
                    // A further entry is added to ParamsList only when this style has a filter and
                    // an earlier one already set a query.
                    lv.ParamsList.Add();
                }
                if (!LorlaRel.RTL.__Global.IsStringEmpty(vl.kN7U)) {
                    lv.Params.Query = vl.kN7U;
                    lv.Params.Legend = vl.kN7U;
                }
                if (vl.aN72 == v8n.Polygon) {
                    // Polygon and line styles hide the marker. Line styles also switch on
                    // multipass rendering.
                    lv.Params.Marker.Size = 0;
                    lv.Params.Visible = setPolygonParams(_zoomlevel, vl.uN7O, lv.Params.Area);
                } else if (vl.aN72 == v8n.Line) {
                    lv.MultipassRendering = true;
                    lv.Params.Marker.Size = 0;
                    lv.Params.Visible = setLineParams(_zoomlevel, vl.uN7O, lv.Params.Line, lv.Params.Area);
                } else if (vl.aN72 == v8n.Symbol) {
                    lv.Params.Line.Width = 0;
                    lv.Params.Visible = setPointParams(_zoomlevel, vl.uN7O, lv.Params.Marker, lv.Params.Labels);
                }
            }
        }
        /// <summary>
        ///   Determines display order of layers.
        /// </summary>
        public void DisplayOrder(
            LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract> _list
           ) {
            LorlaRel.RTL.TDictionary<string, int> baseMap = new LorlaRel.RTL.TDictionary<string, int>();
            try {
                for (int i = 0; i < Layers.Count; i++) {
                    // If several style layers share an id, the last index wins.
                    baseMap.AddOrSetValue(Layers[i].RN7P, i);
                }
                // set base order
                if (_list != null) {
                    foreach (DRAROVEL_LayerAbstract item in _list) {
                        int obj;
                        // Each item is read as a DRAROVEL_Layer; its Name is the lookup key.
                        if (baseMap.TryGetValue((item as DRAROVEL_Layer).Name, out obj)) {
                            (item as DRAROVEL_Layer).Tag = obj;
                        } else {
                            (item as DRAROVEL_Layer).Tag = 999;
                        }
                    }
                    // sort
                    _list.Sort(LorlaRel.RENNORIX.__Global.CompareLayersByTag);
                }
            } finally {
                object tmp = baseMap;
                LorlaRel.RTL.__Global.FreeObject(ref tmp);
                baseMap = (LorlaRel.RTL.TDictionary<string, int>)tmp;
            }
        }
        /// <summary>
        ///   Loads symbol (icon).
        /// </summary>
        public DRAROVEL_SymbolAbstract LoadSymbol(
           string _sname
 ) {
            // Returns a symbol prepared from the named sprite stream, or null when no sprites are
            // loaded or the name is unknown.
            System.IO.Stream strm;
            DRAROVEL_SymbolAbstract result = null;
            // bitmap directly
            if (fldSprites == null)
                return result;
            if (fldSprites.TryGetValue(_sname, out strm)) {
                result = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(_sname + ".png", strm);
            }
            return result;
        }
        /// <summary>
        /// The live style layer list, owned and freed by this reader.
        /// </summary>
        public LorlaRel.RTL.TList<k8S> Layers {
            get {
                return rLayers;
            }
        }
        public string SpritesURI {
            get {
                return rSpritesURI;
            }
            set {
                rSpritesURI = value;
            }
        }
        /// <summary>
        ///   Pixel size factor.
        /// </summary>
        public double PixelSizeFactor {
            get {
                return fldPixelSizeFactor;
            }
            set {
                fldPixelSizeFactor = value;
            }
        }
        /// <summary>
        ///   Returns background Color.
        /// </summary>
        public DRAROVEL_Color BackgroundColor {
            // Computed on every read from the current layers, so it changes after ReadStyle or
            // Clear.
            get {
                return getBackgroundColor2();
            }
        }
        /// <summary>
        /// Each anchor is ORed into the position flags, with the side reversed. An anchor names the
        /// side of the label that touches the point, so "left" places the label to the right of it,
        /// and "top" places it below.
        /// </summary>
        internal static void convertAnchor(ref LayerContext _ctx, string _anchor) {
            if (_anchor == "center") {
                _ctx._layer.uN7O.qN7f = _ctx._layer.uN7O.qN7f | DRAROVEL_LabelPosition.MiddleCenter;
            } else if (_anchor == "left") {
                _ctx._layer.uN7O.qN7f = _ctx._layer.uN7O.qN7f | DRAROVEL_LabelPosition.MiddleRight;
            } else if (_anchor == "right") {
                _ctx._layer.uN7O.qN7f = _ctx._layer.uN7O.qN7f | DRAROVEL_LabelPosition.MiddleLeft;
            } else if (_anchor == "top") {
                _ctx._layer.uN7O.qN7f = _ctx._layer.uN7O.qN7f | DRAROVEL_LabelPosition.DownCenter;
            } else if (_anchor == "bottom") {
                _ctx._layer.uN7O.qN7f = _ctx._layer.uN7O.qN7f | DRAROVEL_LabelPosition.UpCenter;
            } else if (_anchor == "top-left") {
                _ctx._layer.uN7O.qN7f = _ctx._layer.uN7O.qN7f | DRAROVEL_LabelPosition.UpRight;
            } else if (_anchor == "top-right") {
                _ctx._layer.uN7O.qN7f = _ctx._layer.uN7O.qN7f | DRAROVEL_LabelPosition.UpLeft;
            } else if (_anchor == "bottom-left") {
                _ctx._layer.uN7O.qN7f = _ctx._layer.uN7O.qN7f | DRAROVEL_LabelPosition.DownRight;
            } else if (_anchor == "bottom-right") {
                _ctx._layer.uN7O.qN7f = _ctx._layer.uN7O.qN7f | DRAROVEL_LabelPosition.DownLeft;
            }
        }
        /// <summary>
        /// Splits a font name on spaces. "Bold" and "SemiBold" add Bold and "Italic" adds Italic;
        /// all other words form the face name. For example, "Sans SemiBold Italic" gives name
        /// "Sans" with Bold and Italic.
        /// </summary>
        internal static void convertFont(ref LayerContext _ctx, string _font) {
            string[] parts = _font.Split(new char[]{' '});
            string name = "";
            foreach (string part in parts) {
                if (part == "Bold") {
                    _ctx._layer.uN7O.zN78 = _ctx._layer.uN7O.zN78 | DRAROVEL_FontStyle.Bold;
                } else if (part == "SemiBold") {
                    _ctx._layer.uN7O.zN78 = _ctx._layer.uN7O.zN78 | DRAROVEL_FontStyle.Bold;
                } else if (part == "Italic") {
                    _ctx._layer.uN7O.zN78 = _ctx._layer.uN7O.zN78 | DRAROVEL_FontStyle.Italic;
                } else {
                    name = string.Concat(name, part, " ");
                }
            }
            _ctx._layer.uN7O.wN7n = LorlaRel.RTL.__Global.TrimRight(name);
        }
        /// <summary>
        /// Builds a label template. Newlines become &lt;BR&gt;, braces get brackets when the text
        /// contains a colon, and text not already starting with a brace is wrapped. For example,
        /// "name" becomes "{name}" and "{name:en}" becomes "{[name:en]}".
        /// </summary>
        internal static string fieldString(ref LayerContext _ctx, string _text) {
            string res = _text.Replace("\n", "<BR>");
            if (res.Contains(":")) {
                res = res.Replace("{", "{[");
                res = res.Replace("}", "]}");
            }
            if (!res.StartsWith("{")) {
                return "{" + res + "}";
            }
            return res;
        }
        /// <summary>
        /// Builds a pattern string from dash pairs, scaling each length by 10. For example, [2, 1]
        /// with offset 0 gives "&amp;F(100%)L(20W)M(10W 0)E()". A trailing unpaired length is
        /// ignored.
        /// </summary>
        internal static string dashPattern(float[] _dashes, float _offset) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int i = 0;
            sb.Append('&');
            sb.Append("F(100%)");
            int len = _dashes != null ? _dashes.Length : 0;
            while (i < len - 1) {
                if (_offset != 0f) {
                    sb.Append(LorlaRel.RTL.__Global.Format("M(%dW 0)", new object[]{LorlaRel.RTL.__Global.RoundS(_offset)}));
                }
                sb.Append(LorlaRel.RTL.__Global.Format("L(%dW)M(%dW 0)", new object[]{LorlaRel.RTL.__Global.RoundS(_dashes[i] * 10f), LorlaRel.RTL.__Global.RoundS(_dashes[i + 1] * 10f)}));
                i += 2;
            }
            sb.Append("E()");
            return sb.ToString();
        }
        /// <summary>
        /// Carries the layer being filled so the static helpers can write into its uN7O.
        /// </summary>
        internal struct LayerContext {
            public k8S _layer;
        }
    }
}
