/*
 * Decodes a protobuf-encoded vector tile into one vector sublayer per tile layer, with one shape
 * per feature, and can restyle each shape while it is painted. setUp drives the pipeline in a
 * fixed order. loadTileData fills the shared byte buffer from the Stream property, a URL or a
 * file, through readStream, which also inflates gzip or zlib data. parseTile walks that buffer
 * with parseLayer, parseFeature and parseValues into mvtLayers. buildLayers then turns the
 * commands and tags into shapes, placed by tileToPoint. When a styler is set, doPaintShape
 * evaluates per-shape queries against field values before each shape is drawn.
 */
using System;
using System.IO;
using LorlaRel.RTL;



namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;
    /// <summary>
    /// Compound vector layer whose sublayers are built entirely from a single tile's contents when
    /// the layer is set up.
    /// </summary>
    public class DRAROVEL_LayerMVT : DRAROVEL_LayerCompoundVector
    {
        /// <summary>
        /// Protobuf field numbers of the tile, layer, value and feature messages; each is paired
        /// with a wire type through MakeKey before it is compared with a read key. The geometry
        /// constants are feature type codes, and the CMD constants are the command ids held in the
        /// low three bits of a geometry command integer.
        /// </summary>
        internal const int TILE_LAYERS = 3;
        internal const int LAYER_NAME = 1;
        internal const int LAYER_FEATURES = 2;
        internal const int LAYER_KEYS = 3;
        internal const int LAYER_VALUES = 4;
        internal const int LAYER_EXTENT = 5;
        internal const int LAYER_VERSION = 15;
        internal const int VALUE_STRING = 1;
        internal const int VALUE_FLOAT = 2;
        internal const int VALUE_DOUBLE = 3;
        internal const int VALUE_INT = 4;
        internal const int VALUE_UINT = 5;
        internal const int VALUE_SINT = 6;
        internal const int VALUE_BOOL = 7;
        internal const int FEATURE_ID = 1;
        internal const int FEATURE_TAGS = 2;
        internal const int FEATURE_TYPE = 3;
        internal const int FEATURE_GEOMETRY = 4;
        internal const int GEOM_UNKNOWN = 0;
        internal const int GEOM_POINT = 1;
        internal const int GEOM_LINESTRING = 2;
        internal const int GEOM_POLYGON = 3;
        internal const int CMD_MOVETO = 1;
        internal const int CMD_LINETO = 2;
        internal const int CMD_CLOSEPATH = 7;
        internal const int DEFAULT_EXTENT = 4096;
        /// <summary>
        /// When true, tile coordinates are scaled into the layer extent and EPSG:3857 is assigned;
        /// when false, raw tile units are kept with Y flipped. It is read in setUp, so it must be
        /// set before that.
        /// </summary>
        internal bool georeferenced;
        /// <summary>
        /// An empty value keeps every tile layer; otherwise parseTile keeps only the layer whose
        /// name matches exactly.
        /// </summary>
        internal string layerFilter;
        /// <summary>
        /// Decoded tile layers in tile order, created in the constructor; each entry and the list
        /// itself are freed in doDestroy.
        /// </summary>
        internal TList<T_MVTLayer> mvtLayers;
        /// <summary>
        /// Whole tile bytes, already decompressed, written by readStream; bufferSize mirrors its
        /// length once loadTileData finishes.
        /// </summary>
        internal byte[] buffer;
        internal int bufferSize;
        internal int styleLevel;
        internal TDictionary<string, int> keyIndex;
        /// <summary>
        /// Held as a plain object and cast to DRAROVEL_MVTStyler wherever it is used; null skips
        /// all styling in buildLayers.
        /// </summary>
        internal object styler;
		/// <summary>
		/// Fills buffer from one source, picked in priority order: an attached Stream, then an http
		/// or https Path, then an existing local file. If no source yields data, buffer stays null
		/// and bufferSize ends as 0, so parseTile reads nothing.
		/// </summary>
		internal void loadTileData()
        {
            DRAROVEL_LayerMVT self = this;
            DRAROVEL_LayerMVT.T_LoadContext ctx;
            DRAROVEL_BufferedFileStream fileStream;
            DRAROVEL_HttpResponse response = default(DRAROVEL_HttpResponse);
            DRAROVEL_LayerMVT.T_LoadContext emptyCtx;
            emptyCtx = default(DRAROVEL_LayerMVT.T_LoadContext);
            ctx = emptyCtx;
            ctx.layer = this;
            // Clears the previous tile so a failed load cannot leave stale bytes to be parsed
            // again.
            buffer = null;
            bufferSize = 0;
            if (self.Stream != null)
            {
                // Rewinds, because the stream may already have been read by an earlier load or by
                // format recognition.
                self.Stream.Position = 0;
                readStream(ref ctx, self.Stream);
            }
            else
            {
                object obj;
                // Path is taken as a URL when the Pos test matches either prefix; otherwise it
                // falls through to the local file check.
                if (LorlaRel.RTL.__Global.Pos("http:", self.Path) == 0 || LorlaRel.RTL.__Global.Pos("https:", self.Path) == 0)
                {
                    response.Stream = null;
                    try
                    {
                        // The fetch gets an argument of 40000 plus a user agent built from the
                        // default user agent string.
                        response = DRAROVEL_WebUtils.HttpFetch(self.Path, null, null, true, 40000, __Global.GetDefaultUserAgent("ttkWP"), "", "", "", true);
                        // Any non-200 status leaves buffer null, which makes the layer empty
                        // rather than raising an error here.
                        if (response.Status == 200)
                            readStream(ref ctx, response.Stream);
                    }
                    finally
                    {
                        // The response stream is freed even if the fetch or the decode throws, and
                        // the null reference is written back into the response.
                        obj = response.Stream;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        response.Stream = (Stream)obj;
                    }
                }
                else
                    if (__Global.SafeFileExists(self.Path))
                {
                    // A missing file is not an error: the branch is skipped and the layer loads
                    // with no data.
                    fileStream = new DRAROVEL_BufferedFileStream(self.Path, DRAROVEL_StreamMode.Read);
                    try
                    {
                        readStream(ref ctx, fileStream);
                    }
                    finally
                    {
                        obj = fileStream;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        fileStream = (DRAROVEL_BufferedFileStream)obj;
                    }
                }
            }
            // Derives bufferSize from the actual array, so every path, including no data at all,
            // leaves the size consistent with buffer.
            DRAROVEL_LayerMVT target = this;
            byte[] data = buffer;
            int size;
            if (data != null)
                size = data.Length;
            else
                size = 0;
            target.bufferSize = size;
        }
        /// <summary>
        /// Reads top-level tile fields from buffer. Each layer message is decoded into a new
        /// T_MVTLayer bounded by its length prefix, and every other field is skipped. Requires
        /// loadTileData to have run first.
        /// </summary>
        internal void parseTile()
        {
            DRAROVEL_LayerMVT self = this;
            DRAROVEL_GPBReader reader = new DRAROVEL_GPBReader(buffer, (uint)bufferSize);
            int key, size;
            T_MVTLayer mvtLayer;
            object obj;
            try
            {
                while (reader.Position < bufferSize)
                {
                    key = reader.ReadFieldKey();
                    // MakeKey(3, 2) is field 3 (layers) with wire type 2 (length-delimited); under
                    // the standard protobuf key layout (field << 3 | wire) that is 26.
                    if (key == reader.MakeKey(3, 2))
                    {
                        size = (int)reader.ReadSize();
                        mvtLayer = new T_MVTLayer();
                        // The end offset is absolute: the current position just after the length
                        // prefix plus the message length, so parseLayer stops exactly at the end
                        // of this layer.
                        self.parseLayer(mvtLayer, reader, (int)(reader.Position + size));
                        // Filtered-out layers are still fully parsed so the reader advances past
                        // them, then they are freed instead of kept.
                        if (!LorlaRel.RTL.__Global.IsStringEmpty(layerFilter) && mvtLayer.Name != layerFilter)
                        {
                            obj = mvtLayer;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                            mvtLayer = (T_MVTLayer)obj;
                        }
                        else
                            self.addMvtLayer(mvtLayer);
                    }
                    else
                        reader.SkipUnknownField(key, false);
                }
            }
            finally
            {
                // Frees the reader in finally so a malformed tile that throws mid-parse does not
                // leak it.
                obj = reader;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                reader = (DRAROVEL_GPBReader)obj;
            }
        }
        /// <summary>
        /// Converts each decoded layer into a DRAROVEL_LayerVector sublayer with fields and shapes.
        /// It then, if a styler exists, sorts the sublayers and builds their paint parameters.
        /// Requires parseTile to have filled mvtLayers.
        /// </summary>
        internal void buildLayers()
        {
            DRAROVEL_LayerMVT self = this;
            DRAROVEL_LayerVector lv;
            DRAROVEL_Shape shp;
            int idx, pointNo;
            string key;
            uint cmd, tagKey, tagVal;
            int x, y, dx, dy;
            DRAROVEL_Point ptg;
            int count;
            DRAROVEL_Extent ext;
            DRAROVEL_Point zeroPoint;
            zeroPoint = default(DRAROVEL_Point);
            ptg = zeroPoint;
            ext = self.Extent;
            // A georeferenced layer with no real extent defaults to the full square Web Mercator
            // range of about ±20037508.34 m, so tileToPoint maps the tile onto the whole world.
            if (georeferenced && __Global.GisIsNoWorld(ext))
                ext = __Global.GisExtent(-2.0037508342789244e+007, -2.0037508342789244e+007, 2.0037508342789244e+007, 2.0037508342789244e+007);
            if (mvtLayers != null)
            {
                foreach (T_MVTLayer mvtLayer in mvtLayers)
                {
                    // R-tree indexing is turned off for each sublayer, and EPSG:3857 is set only
                    // when georeferenced.
                    lv = new DRAROVEL_LayerVector();
                    lv.Name = mvtLayer.Name;
                    lv.UseRTree = false;
                    if (georeferenced)
                        lv.SetCSByEPSG(3857);
                    self.Add(lv);
                    // Rewritten after every Add, so the compound extent stays at ext however
                    // adding a sublayer changes it; tileToPoint reads this value.
                    self.Extent = ext;
                    // The sublayer path is the parent name, a backslash and the tile layer name,
                    // e.g. "tile\roads".
                    lv.Path = self.Name + "\\" + lv.Name;
                    // mvt_id and layer are always the first two fields; every key in the layer's
                    // key table becomes a further string field.
                    lv.AddFieldInternal("mvt_id", DRAROVEL_FieldType.Number, 10, 0);
                    lv.AddFieldInternal("layer", DRAROVEL_FieldType.String, 1, 0);
                    for (int k = 0, last = mvtLayer.Keys.Count - 1; k <= last; k++)
                    {
                        key = mvtLayer.Keys[k];
                        // A tag key named "layer" is skipped because that field is reserved for
                        // the sublayer name set on every shape.
                        if (key == "layer")
                            continue;
                        lv.AddFieldInternal(key, DRAROVEL_FieldType.String, 1, 0);
                    }
                    TList<T_MVTFeature> features = mvtLayer.Features;
                    if (features != null)
                    {
                        foreach (T_MVTFeature feature in features)
                        {
                            // Features with no geometry integers produce no shape at all, not even
                            // attributes.
                            if (feature.Geometry.Count == 0)
                                continue;
                            switch ((int)feature.GType)
                            {
                                case GEOM_POINT:
                                    cmd = feature.Geometry[0];
                                    // A point feature whose first command is MoveTo with a count
                                    // above 1 holds several positions, so it becomes a MultiPoint;
                                    // a count of 1 gives a single Point.
                                    if (self.commandId(cmd) == CMD_MOVETO && self.commandCount(cmd) > 1)
                                        shp = lv.CreateShape(DRAROVEL_ShapeType.MultiPoint);
                                    else
                                        shp = lv.CreateShape(DRAROVEL_ShapeType.Point);
                                    break;
                                case GEOM_LINESTRING:
                                    shp = lv.CreateShape(DRAROVEL_ShapeType.Arc);
                                    break;
                                case GEOM_POLYGON:
                                    shp = lv.CreateShape(DRAROVEL_ShapeType.Polygon);
                                    break;
                                // Unknown or missing geometry types still get a Point shape
                                // carrying only attributes, because the geometry branches below
                                // handle only Point, LineString and Polygon.
                                default:
                                    shp = lv.CreateShape(DRAROVEL_ShapeType.Point);
                                    break;
                            }
                            shp.SetField("mvt_id", feature.Uid);
                            shp.SetField("layer", lv.Name);
                            // Tags are flat key/value index pairs; the idx + 1 test drops an
                            // unpaired trailing index.
                            for (idx = 0; idx + 1 < feature.KeyVals.Count; idx += 2)
                            {
                                tagKey = feature.KeyVals[idx];
                                tagVal = feature.KeyVals[idx + 1];
                                // Indices beyond the layer's key or value tables are ignored
                                // rather than raising errors.
                                if (tagKey >= (uint)mvtLayer.Keys.Count || tagVal >= (uint)mvtLayer.Values.Count)
                                    continue;
                                if (mvtLayer.Keys[(int)tagKey] != "layer")
                                    shp.SetField(mvtLayer.Keys[(int)tagKey], mvtLayer.Values[(int)tagVal].VValue);
                            }
                            // Point geometry is one command at index 0 followed by count (dx, dy)
                            // pairs; the cursor starts at (0, 0).
                            if (feature.GType == T_MVTGeomType.Point)
                            {
                                // Projection is locked while points are added, and Unlock runs in
                                // finally even if a point fails.
                                shp.Lock(DRAROVEL_Lock.Projection);
                                shp.AddPart();
                                try
                                {
                                    x = 0;
                                    y = 0;
                                    cmd = feature.Geometry[0];
                                    count = (int)self.commandCount(cmd);
                                    idx = 1;
                                    pointNo = 0;
                                    // Stops at the declared count or when no full pair remains,
                                    // whichever comes first, so a truncated geometry array is
                                    // tolerated.
                                    while (pointNo < count && idx + 1 < feature.Geometry.Count)
                                    {
                                        dx = (int)feature.Geometry[idx];
                                        dy = (int)feature.Geometry[idx + 1];
                                        // Zigzag decoding maps the unsigned value back to a signed
                                        // delta: 3 gives 1 ^ -1 = -2, and 4 gives 2 ^ 0 = 2.
                                        dx = dx >> 1 ^ -(dx & 1);
                                        dy = dy >> 1 ^ -(dy & 1);
                                        x += dx;
                                        y += dy;
                                        self.tileToPoint(mvtLayer, x, y, ref ptg);
                                        shp.AddPoint(ptg);
                                        idx += 2;
                                        pointNo++;
                                    }
                                }
                                finally
                                {
                                    shp.Unlock();
                                }
                            }
                            else
                                if (feature.GType == T_MVTGeomType.LineString || feature.GType == T_MVTGeomType.Polygon)
                            {
                                // Lines and polygons go through the same command loop; the cursor
                                // x, y is never reset between parts, so each part's first MoveTo
                                // is relative to the last point of the previous part.
                                shp.Lock(DRAROVEL_Lock.Projection);
                                try
                                {
                                    idx = 0;
                                    x = 0;
                                    y = 0;
                                    cmd = feature.Geometry[0];
                                    count = (int)self.commandCount(cmd);
                                    while (idx < feature.Geometry.Count)
                                    {
                                        // Every MoveTo starts a new part, so each line segment or
                                        // polygon ring becomes a separate part of the same shape.
                                        if (self.commandId(feature.Geometry[idx]) == CMD_MOVETO)
                                        {
                                            shp.AddPart();
                                            count = (int)self.commandCount(feature.Geometry[idx]);
                                            idx++;
                                        }
                                        else
                                            if (self.commandId(feature.Geometry[idx]) == CMD_LINETO)
                                        {
                                            count = (int)self.commandCount(feature.Geometry[idx]);
                                            idx++;
                                        }
                                        else
                                            if (self.commandId(feature.Geometry[idx]) == CMD_CLOSEPATH)
                                        {
                                            // ClosePath carries no coordinates; the loop only
                                            // steps past it and adds no closing point.
                                            count = 0;
                                            idx++;
                                        }
                                        else
                                        {
                                            // Any other command id is skipped as a single integer
                                            // with no parameters.
                                            count = 0;
                                            idx++;
                                        }
                                        // Reads count coordinate pairs after the command; e.g.
                                        // LineTo 18 gives count 2 and consumes the next four
                                        // integers.
                                        for (int p = 0, lastPoint = count - 1; p <= lastPoint; p++)
                                        {
                                            // Stops early if the array ends mid-pair, so a short
                                            // geometry yields a partial shape instead of an index
                                            // error.
                                            if (idx + 1 >= feature.Geometry.Count)
                                                break;
                                            dx = (int)feature.Geometry[idx];
                                            dy = (int)feature.Geometry[idx + 1];
                                            dx = dx >> 1 ^ -(dx & 1);
                                            dy = dy >> 1 ^ -(dy & 1);
                                            x += dx;
                                            y += dy;
                                            self.tileToPoint(mvtLayer, x, y, ref ptg);
                                            shp.AddPoint(ptg);
                                            idx += 2;
                                        }
                                    }
                                }
                                finally
                                {
                                    shp.Unlock();
                                }
                            }
                        }
                    }
                }
            }
            // Styling runs only after every sublayer exists, because SortLayers reorders the
            // complete SubLayers list.
            if (styler != null)
            {
                (styler as DRAROVEL_MVTStyler).SortLayers(self.SubLayers);
                if (self.SubLayers != null)
                {
                    foreach (DRAROVEL_LayerAbstract subLayer in self.SubLayers)
                    {
                        lv = subLayer as DRAROVEL_LayerVector;
                        // Parameters are reset to defaults before BuildParams, so styling depends
                        // only on the styler and styleLevel.
                        lv.ParamsList.ClearAndSetDefaults();
                        (styler as DRAROVEL_MVTStyler).BuildParams(lv, styleLevel);
                        // Each sublayer paints through doPaintShape, which applies per-shape
                        // overrides and then draws the shape itself.
                        lv.PaintShapeEvent += new DRAROVEL_ShapeEvent(doPaintShape);
                    }
                }
            }
        }
        /// <summary>
        /// Appends without any check for duplicate names, so two tile layers with the same name
        /// both become sublayers.
        /// </summary>
        internal void addMvtLayer(T_MVTLayer a)
        {
            mvtLayers.Add(a);
        }
        /// <summary>
        /// Decodes one layer message until the absolute offset c. Repeated keys and values are
        /// appended in tile order, so their list positions are the indices that feature tags refer
        /// to.
        /// </summary>
        internal void parseLayer(T_MVTLayer a, DRAROVEL_GPBReader b, int c)
        {
            DRAROVEL_LayerMVT self = this;
            while (b.Position < c)
            {
                int d = b.ReadFieldKey();
                if (d == b.MakeKey(LAYER_NAME, 2))
                    a.Name = b.ReadText();
                else
                    if (d == b.MakeKey(LAYER_FEATURES, 2))
                {
                    uint e = b.ReadSize();
                    T_MVTFeature f = new T_MVTFeature();
                    // The feature is attached to the layer before it is parsed, so the layer owns
                    // it even if parsing fails partway.
                    a.AddFeature(f);
                    self.parseFeature(f, b, (int)(b.Position + (long)(ulong)e));
                }
                else
                        if (d == b.MakeKey(LAYER_KEYS, 2))
                {
                    string g = b.ReadText();
                    a.AddKey(g);
                }
                else
                            if (d == b.MakeKey(LAYER_VALUES, 2))
                {
                    uint h = b.ReadSize();
                    // Each values entry is its own length-delimited message containing one typed
                    // value.
                    self.parseValues(a, b, (int)(b.Position + (long)(ulong)h));
                }
                else
                                if (d == b.MakeKey(LAYER_EXTENT, 0))
                {
                    // Extent and version are varints (wire type 0); Extent later sets the divisor
                    // in tileToPoint.
                    uint i = b.readVarUInt32();
                    a.Extent = i;
                }
                else
                                    if (d == b.MakeKey(LAYER_VERSION, 0))
                {
                    uint k = b.readVarUInt32();
                    a.Version = k;
                }
                else
                                        b.SkipUnknownField(d, false);
            }
        }
        /// <summary>
        /// Decodes one feature until the absolute offset c, collecting its id, packed tag pairs,
        /// type and packed geometry integers.
        /// </summary>
        internal void parseFeature(T_MVTFeature a, DRAROVEL_GPBReader b, int c)
        {
            while (b.Position < c)
            {
                int d = b.ReadFieldKey();
                if (d == b.MakeKey(FEATURE_ID, 0))
                {
                    // The id is read as an unsigned 64-bit varint and stored as long, so values
                    // above long.MaxValue come out negative.
                    long e = (long)b.readVarUInt64();
                    a.Uid = e;
                }
                else
                    if (d == b.MakeKey(FEATURE_TAGS, 2))
                {
                    // Tags are a packed run of varints read two at a time, key index then value
                    // index, until the packed block's end offset.
                    uint f = b.ReadSize();
                    uint g = (uint)(b.Position + (long)(ulong)f);
                    while (b.Position < (long)(ulong)g)
                    {
                        uint i = b.readVarUInt32();
                        uint k = b.readVarUInt32();
                        a.AddKeyVal(i, k);
                    }
                }
                else
                        if (d == b.MakeKey(FEATURE_TYPE, 0))
                {
                    // SetGType receives the raw type number; buildLayers later compares the stored
                    // type with the GEOM constants.
                    uint h = b.readVarUInt32();
                    a.SetGType(h);
                }
                else
                            if (d == b.MakeKey(FEATURE_GEOMETRY, 2))
                {
                    // Geometry is kept as raw command and parameter integers; decoding happens
                    // later in buildLayers.
                    uint j = b.ReadSize();
                    uint l = (uint)(b.Position + (long)(ulong)j);
                    while (b.Position < (long)(ulong)l)
                    {
                        uint m = b.readVarUInt32();
                        a.AddGeometry(m);
                    }
                }
                else
                                b.SkipUnknownField(d, false);
            }
        }
        /// <summary>
        /// Reads a value message and appends each typed value it finds to the layer's value table,
        /// in order. A message holding several value fields adds several entries.
        /// </summary>
        internal void parseValues(T_MVTLayer a, DRAROVEL_GPBReader b, int c)
        {
            int d;
            // One scratch array is reused and resized for float and double reads instead of
            // allocating per value.
            byte[] i = null;
            while (b.Position < c)
            {
                d = b.ReadFieldKey();
                if (d == b.MakeKey(VALUE_STRING, 2))
                    a.AddValue(T_MVTValueType.String, b.ReadText());
                else
                    if (d == b.MakeKey(VALUE_FLOAT, 5))
                {
                    // Wire type 5 is a fixed 4-byte field; the bytes are turned into a float by
                    // BitConverter.
                    System.Array.Resize<byte>(ref i, 4);
                    b.readBuffer(i, 0u, 4u);
                    float j = 0;
                    j = BitConverter.ToSingle(i, 0);
                    a.AddValue(T_MVTValueType.Float, j);
                }
                else
                        if (d == b.MakeKey(VALUE_DOUBLE, 1))
                {
                    // Wire type 1 is a fixed 8-byte field, converted to a double.
                    System.Array.Resize<byte>(ref i, 8);
                    b.readBuffer(i, 0u, 8u);
                    double g = 0;
                    g = BitConverter.ToDouble(i, 0);
                    a.AddValue(T_MVTValueType.Double, g);
                }
                else
                            if (d == b.MakeKey(VALUE_INT, 0))
                {
                    // Int, uint and sint are all varints and differ only in decoding; sint uses
                    // zigzag, so it is read through readVarSInt64.
                    long k = b.readVarInt64();
                    a.AddValue(T_MVTValueType.Int64, k);
                }
                else
                                if (d == b.MakeKey(VALUE_UINT, 0))
                {
                    ulong l = b.readVarUInt64();
                    a.AddValue(T_MVTValueType.UInt64, l);
                }
                else
                                    if (d == b.MakeKey(VALUE_SINT, 0))
                {
                    long h = b.readVarSInt64();
                    a.AddValue(T_MVTValueType.Sint64, h);
                }
                else
                                        if (d == b.MakeKey(VALUE_BOOL, 0))
                {
                    // Bool is stored as its raw varint, 0 or non-zero, not converted to a bool.
                    uint m = b.readVarUInt32();
                    a.AddValue(T_MVTValueType.Boolean, m);
                }
                else
                                            b.SkipUnknownField(d, false);
            }
        }
        /// <summary>
        /// Command id is the low three bits: 9 gives 1 (MoveTo), 18 gives 2 (LineTo), 15 gives 7
        /// (ClosePath).
        /// </summary>
        internal uint commandId(uint a)
        {
            uint b = a & 7;
            return b;
        }
        /// <summary>
        /// Repeat count is the remaining high bits: 9 &gt;&gt; 3 = 1 and 18 &gt;&gt; 3 = 2.
        /// </summary>
        internal uint commandCount(uint a)
        {
            uint b = a >> 3;
            return b;
        }
        /// <summary>
        /// Converts accumulated tile coordinates into a layer point, using the tile layer's own
        /// Extent as the number of units across the tile.
        /// </summary>
        internal void tileToPoint(T_MVTLayer a, int b, int c, ref DRAROVEL_Point d)
        {
            DRAROVEL_LayerMVT self = this;
            double e = a.Extent;
            if (georeferenced)
            {
                // Tile Y grows downward, so Y is measured from YMax. With the world extent and
                // Extent 4096, x = 2048 gives XMin + 2048 * 40075016.68 / 4096 = 0.
                d.X = self.Extent.XMin + b * (self.Extent.XMax - self.Extent.XMin) / e;
                d.Y = self.Extent.YMax - c * (self.Extent.YMax - self.Extent.YMin) / e;
            }
            else
            {
                // Ungeoreferenced output keeps tile units and flips Y only: with Extent 4096, tile
                // y = 0 becomes 4096.
                d.X = b;
                d.Y = e - c;
            }
        }
        /// <summary>
        /// Paint handler for each sublayer shape. Any DRAROVEL_MVTCustomSymbol stored as UserObject
        /// on the layer's marker, area, line or label params drives data-dependent overrides on the
        /// shape's own params, and then the shape is drawn.
        /// </summary>
        internal void doPaintShape(object a, DRAROVEL_ShapeEventArgs b)
        {
            T_MVTStyleLayer ctx;
            string symbolName;
            DRAROVEL_SymbolAbstract sprite;
            DRAROVEL_MVTCustomSymbol custom;
            object value;
            float factor, size;
            DRAROVEL_Color color;
            byte alpha;
            DRAROVEL_ParamsMarker marker;
            DRAROVEL_ParamsLine line;
            DRAROVEL_ParamsArea area;
            DRAROVEL_ParamsLabel label;
            DRAROVEL_ParamsMarker layerMarker;
            DRAROVEL_ParamsLine layerLine;
            DRAROVEL_ParamsArea layerArea;
            DRAROVEL_ParamsLabel layerLabel;
            T_MVTStyleLayer emptyCtx;
            emptyCtx = default(T_MVTStyleLayer);
            ctx = emptyCtx;
            value = null;
            ctx.shp = b.Shape;
            // Overrides are written to the shape's params, while the style descriptions are read
            // from the layer's params.
            marker = ctx.shp.Params.Marker;
            line = ctx.shp.Params.Line;
            area = ctx.shp.Params.Area;
            label = ctx.shp.Params.Labels;
            layerMarker = ctx.shp.Layer.Params.Marker;
            layerLine = ctx.shp.Layer.Params.Line;
            layerArea = ctx.shp.Layer.Params.Area;
            layerLabel = ctx.shp.Layer.Params.Labels;
            // Marker styling: the symbol name may contain field placeholders expanded per shape,
            // so each feature can pick a different sprite.
            if (layerMarker.UserObject != null)
            {
                custom = (object)layerMarker.UserObject as DRAROVEL_MVTCustomSymbol;
                symbolName = __Global.GisExpandLabel(custom.SymbolName, ctx.shp);
                sprite = (styler as DRAROVEL_MVTStyler).GetSprite(symbolName);
                if (sprite != null)
                {
                    marker.Symbol = sprite;
                    // Size text has the form "SIZE:<n>dip", where n is the sprite's native size
                    // times SymbolWidth, rounded.
                    marker.SizeAsText = LorlaRel.RTL.__Global.Format("%s:%ddip", new object[] { "SIZE", LorlaRel.RTL.__Global.RoundS(sprite.NativeSize * custom.SymbolWidth) });
                }
                // A size query result multiplies the native size; a result of 0 falls back to the
                // native size unscaled.
                if (evaluateQuery(ref ctx, custom.QSymbolSize, ref value))
                {
                    factor = LorlaRel.RTL.__Global.VarToSingle(value);
                    if (factor != 0f)
                        size = LorlaRel.RTL.__Global.RoundS(marker.Symbol.NativeSize * factor);
                    else
                        size = LorlaRel.RTL.__Global.RoundS(marker.Symbol.NativeSize);
                    marker.SizeAsText = LorlaRel.RTL.__Global.Format("%s:%ddip", new object[] { "SIZE", size });
                }
                // A labelled marker uses the marker symbol as a centered shield, with the outline
                // color taken from the font color.
                if (!LorlaRel.RTL.__Global.IsStringEmpty(label.Value))
                {
                    label.OutlineColor = label.FontColor;
                    label.Alignment = DRAROVEL_LabelAlignment.Center;
                    label.Shield = marker.Symbol;
                    if (label.Color == label.FontColor)
                        label.FontColor = label.OutlineColor;
                }
            }
            // Area styling: the fill color also becomes the outline color with width 0, so only an
            // explicit outline query gives a visible distinct edge.
            if (layerArea.UserObject != null)
            {
                custom = (object)layerArea.UserObject as DRAROVEL_MVTCustomSymbol;
                if (evaluateQuery(ref ctx, custom.QFillColor, ref value))
                {
                    area.Color = DRAROVEL_Color.FromARGB(LorlaRel.RTL.__Global.VarToUInt32(value));
                    area.OutlineColor = area.Color;
                    area.OutlineWidth = 0;
                }
                if (evaluateQuery(ref ctx, custom.QFillOutlineColor, ref value))
                    area.OutlineColor = DRAROVEL_Color.FromARGB(LorlaRel.RTL.__Global.VarToUInt32(value));
                // Opacity comes from the query if there is one, otherwise from the symbol's
                // Transparency.
                if (!evaluateQuery(ref ctx, custom.QFillOpacity, ref value))
                    value = custom.Transparency;
                factor = LorlaRel.RTL.__Global.VarToSingle(value);
                // An opacity of exactly 1 leaves colors untouched; otherwise alpha is
                // round(opacity * 255), e.g. 0.2 gives 51, applied to both fill and outline.
                if (factor != 1f)
                {
                    color = area.Color;
                    alpha = (byte)LorlaRel.RTL.__Global.RoundS(factor * 255.0f);
                    area.Color = DRAROVEL_Color.FromARGB(alpha, color.R, color.G, color.B);
                    color = area.OutlineColor;
                    area.OutlineColor = DRAROVEL_Color.FromARGB(alpha, color.R, color.G, color.B);
                }
                // A fill pattern swaps in a sprite as the area symbol with no gap between repeats.
                if (evaluateQuery(ref ctx, custom.QFillPattern, ref value))
                {
                    sprite = (styler as DRAROVEL_MVTStyler).GetSprite(LorlaRel.RTL.__Global.VarToString(value));
                    area.Symbol = sprite;
                    area.SymbolGap = 0;
                }
            }
            if (layerLine.UserObject != null)
            {
                custom = (object)layerLine.UserObject as DRAROVEL_MVTCustomSymbol;
                // Line styling also writes area.OutlineColor, so polygon outlines follow the line
                // color; Width and OutlineWidth are set to -1 here.
                if (evaluateQuery(ref ctx, custom.QLineColor, ref value))
                {
                    line.Color = DRAROVEL_Color.FromARGB(LorlaRel.RTL.__Global.VarToUInt32(value));
                    line.Width = -1;
                    line.OutlineWidth = -1;
                    area.OutlineColor = line.Color;
                }
                // Negative widths are kept as given, after rounding; non-negative widths are
                // multiplied by 20, e.g. 1.5 gives 30. The result is copied to the area outline
                // width.
                if (evaluateQuery(ref ctx, custom.QLineWidth, ref value))
                {
                    factor = LorlaRel.RTL.__Global.VarToSingle(value);
                    if (factor < 0f)
                    {
                        line.Width = (int)LorlaRel.RTL.__Global.RoundS(factor);
                        area.OutlineWidth = line.Width;
                    }
                    else
                    {
                        line.Width = (int)LorlaRel.RTL.__Global.RoundS(factor * 20f);
                        area.OutlineWidth = line.Width;
                    }
                }
                // Line opacity follows the same query-or-Transparency rule as area opacity and
                // recolors the area outline to match.
                if (!evaluateQuery(ref ctx, custom.QLineOpacity, ref value))
                    value = custom.Transparency;
                factor = LorlaRel.RTL.__Global.VarToSingle(value);
                if (factor != 1f)
                {
                    color = line.Color;
                    alpha = (byte)LorlaRel.RTL.__Global.RoundS(factor * 255.0f);
                    line.Color = DRAROVEL_Color.FromARGB(alpha, color.R, color.G, color.B);
                    area.OutlineColor = line.Color;
                }
            }
            if (layerLabel.UserObject != null)
            {
                custom = (object)layerLabel.UserObject as DRAROVEL_MVTCustomSymbol;
                // Text color sets both Color and FontColor; a halo color query then replaces only
                // Color.
                if (evaluateQuery(ref ctx, custom.QTextColor, ref value))
                {
                    label.Color = DRAROVEL_Color.FromARGB(LorlaRel.RTL.__Global.VarToUInt32(value));
                    label.FontColor = label.Color;
                }
                if (evaluateQuery(ref ctx, custom.QTextHaloColor, ref value))
                    label.Color = DRAROVEL_Color.FromARGB(LorlaRel.RTL.__Global.VarToUInt32(value));
                // Text size is truncated to an integer dip value; a result of 0 leaves the font
                // size unchanged.
                if (evaluateQuery(ref ctx, custom.QTextSize, ref value))
                {
                    factor = LorlaRel.RTL.__Global.VarToSingle(value);
                    if (factor != 0f)
                        label.FontSizeAsText = LorlaRel.RTL.__Global.Format("%s:%ddip", new object[] { "SIZE", LorlaRel.RTL.__Global.TruncS(factor) });
                }
            }
            // The handler draws the shape itself after applying the overrides.
            ctx.shp.Draw();
        }
        /// <summary>
        /// Order matters: the CS is set first, then the tile is loaded, parsed and turned into
        /// sublayers, and only then are config and projected extent computed over the finished
        /// sublayers.
        /// </summary>
        protected internal override void setUp()
        {
            DRAROVEL_LayerMVT self = this;
            base.setUp();
            if (georeferenced)
                SetCSByEPSG(3857);
            self.loadTileData();
            self.parseTile();
            self.buildLayers();
            ReadConfig();
            RecalcProjectedExtent();
        }
        /// <summary>
        /// Frees each decoded tile layer, then the list and keyIndex, writing back the cleared
        /// references before the base destruction runs.
        /// </summary>
        protected internal override void doDestroy()
        {
            if (mvtLayers != null)
            {
                foreach (T_MVTLayer mvtLayer in mvtLayers)
                    LorlaRel.RTL.__Global.FreeObjectNotNil(mvtLayer);
            }
            object obj = mvtLayers;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            mvtLayers = (TList<T_MVTLayer>)obj;
            obj = keyIndex;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            keyIndex = (TDictionary<string, int>)obj;
            base.doDestroy();
        }
		/// <summary>
		/// Defaults: georeferenced output, no layer filter, empty layer list and level-0 styling
		/// with no styler.
		/// </summary>
		public DRAROVEL_LayerMVT()
        {
            georeferenced = true;
            layerFilter = "";
            mvtLayers = new TList<T_MVTLayer>();
            styleLevel = 0;
            keyIndex = new TDictionary<string, int>();
            styler = null;
        }
        /// <summary>
        /// Accepts a path unless its first 1024 bytes contain the ASCII bytes "OSM". A path that is
        /// not an existing file, such as a URL, is not checked, so only the base class decides for
        /// it.
        /// </summary>
        public override bool PreRecognize(string _path, ref string _new_path)
        {
            DRAROVEL_BufferedFileStream fileStream;
            byte[] header = null;
            int pos;
            bool result;
            if (__Global.SafeFileExists(_path))
            {
                result = true;
                fileStream = new DRAROVEL_BufferedFileStream(_path, DRAROVEL_StreamMode.Read);
                try
                {
                    // A file shorter than 1024 bytes leaves the rest of header at zero, which can
                    // never match the search.
                    System.Array.Resize<byte>(ref header, 1024);
                    fileStream.Read(header, 1024);
                    // The scan stops at 1021 so the three-byte comparison at pos + 2 stays within
                    // the 1024-byte header.
                    for (pos = 0; pos < 1022; pos++)
                    {
                        if (header[pos] == 'O' && header[pos + 1] == 'S' && header[pos + 2] == 'M')
                        {
                            result = false;
                            break;
                        }
                    }
                }
                finally
                {
                    object obj = fileStream;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    fileStream = (DRAROVEL_BufferedFileStream)obj;
                }
            }
            else
                result = true;
            // Both checks must pass; the base check runs even when the header scan has already
            // rejected the file.
            result = base.PreRecognize(_path, ref _new_path) && result;
            return result;
        }
        /// <summary>
        /// Only read while parseTile runs, so changing it after setUp has no effect on the
        /// sublayers already built.
        /// </summary>
        public string LayerFilter
        {
            get
            {
                return layerFilter;
            }
            set
            {
                layerFilter = value;
            }
        }
        /// <summary>
        /// Must be set before setUp; setUp, buildLayers and tileToPoint each read it during setup.
        /// </summary>
        public bool Georeferenced
        {
            get
            {
                return georeferenced;
            }
            set
            {
                georeferenced = value;
            }
        }
		/// <summary>
		/// Returns the shared MetaClass singleton, used to create and identify this layer type.
		/// </summary>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
                return DRAROVEL_LayerMVT.MetaClass.Instance;
        }
		/// <summary>
		/// Replaces the layer buffer with the tile bytes. The first two bytes are read to detect a
		/// gzip (0x1F 0x8B) or zlib (0x78 0x9C) header, and the stream is decompressed in those
		/// cases; otherwise it is copied raw.
		/// </summary>
		internal static void readStream(ref DRAROVEL_LayerMVT.T_LoadContext a, Stream b)
        {
            System.Array.Resize<byte>(ref a.layer.buffer, 2);
            TStreamExtender.Read(b, a.layer.buffer, 2);
            int c;
            object d;
            // 31 and 139 are the standard gzip magic bytes; 120 and 156 in the next branch are a
            // common zlib header.
            if (a.layer.buffer[0] == 31 && a.layer.buffer[1] == 139)
            {
                a.oStream = __Global.DecompressGZipStream(b);
                try
                {
                    a.oStream.Position = 0;
                    // The decompressed stream is sized after rewinding, and the buffer is resized
                    // to exactly that size before the read.
                    c = (int)TStreamExtender.Size(a.oStream);
                    System.Array.Resize<byte>(ref a.layer.buffer, c);
                    TStreamExtender.Read(a.oStream, a.layer.buffer, (int)TStreamExtender.Size(a.oStream));
                }
                finally
                {
                    d = a.oStream;
                    LorlaRel.RTL.__Global.FreeObject(ref d);
                    a.oStream = (Stream)d;
                }
            }
            else
                if (a.layer.buffer[0] == 120 && a.layer.buffer[1] == 156)
            {
                // Same as the gzip branch, using the deflate decompressor; the temporary stream is
                // freed in finally.
                a.oStream = __Global.DecompressDeflateStream(b);
                try
                {
                    a.oStream.Position = 0;
                    c = (int)TStreamExtender.Size(a.oStream);
                    System.Array.Resize<byte>(ref a.layer.buffer, c);
                    TStreamExtender.Read(a.oStream, a.layer.buffer, (int)TStreamExtender.Size(a.oStream));
                }
                finally
                {
                    d = a.oStream;
                    LorlaRel.RTL.__Global.FreeObject(ref d);
                    a.oStream = (Stream)d;
                }
            }
            else
            {
                // Uncompressed data is read whole from position 0, so the two probe bytes are
                // included in the buffer.
                c = (int)TStreamExtender.Size(b);
                System.Array.Resize<byte>(ref a.layer.buffer, c);
                b.Position = 0;
                TStreamExtender.Read(b, a.layer.buffer, (int)TStreamExtender.Size(b));
            }
        }
        /// <summary>
        /// Looks up the shape's field value, as a string, in the query's case table and falls back
        /// to the "" case when there is no match. Returns false only when no query is set, and c is
        /// then left unchanged.
        /// </summary>
        internal static bool evaluateQuery(ref T_MVTStyleLayer a, DRAROVEL_MVTQuery b, ref object c)
        {
            string d;
            bool e = false;
            if (b != null)
            {
                d = LorlaRel.RTL.__Global.VarToString(a.shp.GetField(b.Field));
                if (!b.Cases.TryGetValue(d, out c))
                    c = b.Cases[""];
                e = true;
            }
            return e;
        }
        /// <summary>
        /// Type descriptor that lets generic layer code create DRAROVEL_LayerMVT instances and
        /// identify the type.
        /// </summary>
        public class MetaClass : DRAROVEL_LayerCompoundVector.MetaClass
        {
            public static readonly DRAROVEL_LayerMVT.MetaClass Instance;
            protected internal MetaClass()
            {
            }
            static MetaClass()
            {
                Instance = new DRAROVEL_LayerMVT.MetaClass();
            }
            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerMVT);
            }
            public override object @new()
            {
                return new DRAROVEL_LayerMVT();
            }
        }
        /// <summary>
        /// Carries the target layer and the temporary decompression stream into the static
        /// readStream, so the stream can be freed by reference.
        /// </summary>
        internal struct T_LoadContext
        {
            public DRAROVEL_LayerMVT layer;
            public Stream oStream;
        }
        /// <summary>
        /// Per-paint context holding the shape being styled, passed by reference into evaluateQuery
        /// for field lookups.
        /// </summary>
        internal struct T_MVTStyleLayer
        {
            public DRAROVEL_Shape shp;
        }
    }
}
