/*
 * Loads the layer list of an ArcGIS feature service into DRAROVEL_ArcGISFeatureServerLayer
 * objects. Open stores the URL and runs parseService, which fetches the service JSON and collects
 * the layer ids. It then fetches each layer's JSON to fill in its name, extent, spatial reference,
 * drawing info and a ready-made query URL. The server owns its layers: the constructor creates
 * layersList, and doDestroy frees each layer and then the list.
 */
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace LorlaRel.RENNORIX {
    public partial class DRAROVEL_ArcGISFeatureServerLayer : DRAROVEL_ObjectDisposable {
        public int Id;
        public string Name;
        public string Description;
        /// <summary>
        /// Falls back to GisNoWorld when a corner value fails to convert, and BuildQueryUrl then
        /// omits the spatial filter.
        /// </summary>
        public DRAROVEL_Extent Extent;
        /// <summary>
        /// Read from the extent's spatialReference; stays null when the layer JSON has no extent or
        /// no spatialReference inside it.
        /// </summary>
        public string Wkid;
        public string GeometryType;
        /// <summary>
        /// Holds the feature query URL that parseService builds, not a file path.
        /// </summary>
        public string Path;
        /// <summary>
        /// Owned by the layer and freed in its doDestroy.
        /// </summary>
        public DRAROVEL_ParamsList DrawingInfo;
        protected internal override void doDestroy() {
            object drawingObj = DrawingInfo;
            LorlaRel.RTL.__Global.FreeObject(ref drawingObj);
            DrawingInfo = (DRAROVEL_ParamsList)drawingObj;
            base.doDestroy();
        }
        public DRAROVEL_ArcGISFeatureServerLayer() {
            Protection.RuntimeLoader.Initialize();
            global::Internal.SdkInitializer.EnsureInitialized();
        }
    }
}
namespace LorlaRel.RENNORIX {
    public partial class DRAROVEL_ArcGISFeatureServer : DRAROVEL_ObjectDisposable {
        internal string url;
        internal string name;
        internal LorlaRel.RTL.TList<DRAROVEL_ArcGISFeatureServerLayer> layersList;
        /// <summary>
        /// Adds to layersList without clearing it, so calling Open twice appends the second
        /// service's layers after the first.
        /// </summary>
        internal void parseService(string _url) {
            global::Internal.DRAROVEL_ArcGISRestJSON rest = new global::Internal.DRAROVEL_ArcGISRestJSON();
            try {
                LorlaRel.RTL.TStringList ids = new LorlaRel.RTL.TStringList();
                try {
                    DRAROVEL_JSONObject root = rest.GetServiceInfo(_url);
                    try {
                        // A null reply ends parsing with no layers added; the finally blocks still
                        // free root, ids and rest.
                        if (root == null) {
                            return;
                        }
                        DRAROVEL_JSONObject layersArray = __Global.JSONObjectFind("layers", root);
                        // Only entries of a "layers" array that carry an "id" are collected, kept
                        // as strings to build per-layer URLs.
                        if (layersArray != null && __Global.JSONObjectGetType(layersArray) == DRAROVEL_JSONType.Array) {
                            for (int layerIdx = 0; layerIdx < layersArray.AsArray.Count; layerIdx++) {
                                DRAROVEL_JSONObject layerEntry = layersArray.AsArray[layerIdx];
                                if (layerEntry != null) {
                                    DRAROVEL_JSONObject idNode = __Global.JSONObjectFind("id", layerEntry);
                                    if (idNode != null) {
                                        ids.Add(idNode.AsString());
                                    }
                                }
                            }
                        }
                    } finally {
                        // The service JSON is freed before the layer loop, since only the copied
                        // ids are needed after this point.
                        object rootObj = root;
                        LorlaRel.RTL.__Global.FreeObject(ref rootObj);
                    }
                    for (int idx = 0; idx < ids.Count; idx++) {
                        // A layer URL is the service URL plus "/" and the id, for example
                        // .../FeatureServer/3; a layer whose info comes back null is skipped.
                        DRAROVEL_JSONObject info = rest.GetLayerInfo(_url + "/" + ids[idx]);
                        if (info == null) {
                            continue;
                        }
                        try {
                            DRAROVEL_ArcGISFeatureServerLayer layer = new DRAROVEL_ArcGISFeatureServerLayer();
                            layer.Id = LorlaRel.RTL.__Global.VarToInt32(__Global.JSONObjectGetValue(info, "id"));
                            layer.Name = LorlaRel.RTL.__Global.VarToString(__Global.JSONObjectGetValue(info, "name"));
                            layer.Description = LorlaRel.RTL.__Global.VarToString(__Global.JSONObjectGetValue(info, "description"));
                            layer.GeometryType = LorlaRel.RTL.__Global.VarToString(__Global.JSONObjectGetValue(info, "geometryType"));
                            // The extent starts as the default value and stays so when the JSON
                            // has no "extent" object.
                            layer.Extent = default(DRAROVEL_Extent);
                            DRAROVEL_JSONObject node = __Global.JSONObjectFind("extent", info);
                            if (node != null) {
                                try {
                                    layer.Extent.XMin = LorlaRel.RTL.__Global.VarToDouble(__Global.JSONObjectGetValue(node, "xmin"));
                                    layer.Extent.YMin = LorlaRel.RTL.__Global.VarToDouble(__Global.JSONObjectGetValue(node, "ymin"));
                                    layer.Extent.XMax = LorlaRel.RTL.__Global.VarToDouble(__Global.JSONObjectGetValue(node, "xmax"));
                                    layer.Extent.YMax = LorlaRel.RTL.__Global.VarToDouble(__Global.JSONObjectGetValue(node, "ymax"));
                                } catch (System.Exception) {
                                    layer.Extent = __Global.GisNoWorld();
                                }
                                // spatialReference is looked up inside the extent object, so wkid
                                // is read only when an extent is present.
                                node = __Global.JSONObjectFind("spatialReference", node);
                                if (node != null) {
                                    layer.Wkid = LorlaRel.RTL.__Global.VarToString(__Global.JSONObjectGetValue(node, "wkid"));
                                }
                            }
                            node = __Global.JSONObjectFind("drawingInfo", info);
                            if (node != null) {
                                layer.DrawingInfo = global::Internal.EsriJsonStyle.ParseDrawingInfo(node);
                            }
                            string fieldNames = "";
                            LorlaRel.RTL.TStringList fields = new LorlaRel.RTL.TStringList();
                            try {
                                node = __Global.JSONObjectFind("fields", info);
                                if (node != null) {
                                    for (int fieldIdx = 0; fieldIdx < node.AsArray.Count; fieldIdx++) {
                                        DRAROVEL_JSONObject field = node.AsArray[fieldIdx];
                                        fields.Add(LorlaRel.RTL.__Global.VarToString(__Global.JSONObjectGetValue(field, "name")));
                                    }
                                }
                            } finally {
                                // Field names are joined with commas for the outFields parameter;
                                // for example, OBJECTID and NAME become "OBJECTID,NAME".
                                fields.Delimiter = ',';
                                fieldNames = fields.DelimitedText;
                                object fieldsObj = fields;
                                LorlaRel.RTL.__Global.FreeObject(ref fieldsObj);
                            }
                            // The stored query asks for all listed fields with geometry, no Z or M
                            // values and an empty objectIds. It uses the layer's wkid for both
                            // spatial references and the layer extent as its filter.
                            layer.Path = rest.BuildQueryUrl(_url + "/" + ids[idx], "", layer.Wkid, true, fieldNames, false, false, layer.Extent);
                            layersList.Add(layer);
                        } finally {
                            object infoObj = info;
                            LorlaRel.RTL.__Global.FreeObject(ref infoObj);
                        }
                    }
                } finally {
                    object idsObj = ids;
                    LorlaRel.RTL.__Global.FreeObject(ref idsObj);
                }
            } finally {
                object restObj = rest;
                LorlaRel.RTL.__Global.FreeObject(ref restObj);
            }
        }
        /// <summary>
        /// Frees every layer in layersList, then the list itself, then runs the base teardown.
        /// </summary>
        protected internal override void doDestroy() {
            System.Collections.Generic.List<DRAROVEL_ArcGISFeatureServerLayer>.Enumerator enumerator;
            DRAROVEL_ArcGISFeatureServerLayer layer;
            if (layersList != null) {
                enumerator = layersList.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        layer = enumerator.Current;
                        LorlaRel.RTL.__Global.FreeObjectNotNil(layer);
                    }
                } finally {
                    enumerator.Dispose();
                }
            }
            object listObj = layersList;
            LorlaRel.RTL.__Global.FreeObject(ref listObj);
            layersList = (LorlaRel.RTL.TList<DRAROVEL_ArcGISFeatureServerLayer>)listObj;
            base.doDestroy();
        }
        public DRAROVEL_ArcGISFeatureServer() {
            Protection.RuntimeLoader.Initialize();
            global::Internal.SdkInitializer.EnsureInitialized();
            layersList = new LorlaRel.RTL.TList<DRAROVEL_ArcGISFeatureServerLayer>();
        }
        /// <summary>A server of a folder (DRAROVEL_ArcGISServerFolder): its name and URL.</summary>
        public DRAROVEL_ArcGISFeatureServer(string _name, string _url) : this() { name = _name; url = _url; }
        /// <summary>
        /// Replaces url and parses the service at that address into layersList.
        /// </summary>
        public void Open(string _url) {
            url = _url;
            parseService(url);
        }
        /// <summary>
        /// Returns the owned list itself; the server still frees these layers in doDestroy.
        /// </summary>
        public LorlaRel.RTL.TList<DRAROVEL_ArcGISFeatureServerLayer> Layers {
            get {
                return layersList;
            }
        }
    }
}
