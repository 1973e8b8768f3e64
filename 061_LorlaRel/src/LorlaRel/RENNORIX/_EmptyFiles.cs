/*
 * Defines a background thread that fetches a WFS query and plain data holders for parsed WMS layer
 * descriptions. T_WFS_thread uses its Parent's fetchUrl and credentials, then writes the result
 * onto a shared DRAROVEL_WFSFeature, which the caller reads. T_wmsLayer forms a tree through
 * parent and subLayers, and it owns its lists and legend, creating them in the constructor and
 * freeing them in doDestroy.
 */
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace LorlaRel.RENNORIX
{
    internal class T_WFS_thread : global::LorlaRel.RTL.TThread {
        internal DRAROVEL_FileWFS Parent;
        internal DRAROVEL_WFSFeature Feature;
        internal string Query;
        /// <summary>
        /// Runs on the background thread; the outcome reaches the caller only through Feature's
        /// Data, LastUrl and state (2 done, 3 failed).
        /// </summary>
        protected internal override void Execute() {
            try
            {
                // Query is passed as the URL to fetch, with the Parent's FUser and FPass as
                // credentials.
                var response = this.Parent.fetchUrl(this.Query, this.Parent.FUser, this.Parent.FPass);
                if (response.Status == 200)
                {
                    this.Feature.Data = response.Stream;
                    // The stream is rewound so that readers of Data start at its first byte.
                    this.Feature.Data.Position = 0;
                    this.Feature.LastUrl = this.Query;
                    this.Feature.state = 2;
                }
                else
                {
                    // A non-200 response still keeps its body and URL, so the failure can be
                    // inspected; only state marks it as failed.
                    this.Feature.Data = response.Stream;
                    this.Feature.LastUrl = this.Query;
                    this.Feature.state = 3;
                }
            }
            catch (System.Exception)
            {
                // On an exception, Data and LastUrl keep whatever values they held before, so only
                // state tells the caller the fetch failed.
                this.Feature.state = 3;
            }
        }
        public T_WFS_thread(bool _boo) : base(_boo) {}
    }

    /// <summary>
    /// Pairs an extent with the spatial reference system it is expressed in.
    /// </summary>
    internal class T_wmsBoundingBox {
        public DRAROVEL_Extent boundingBox;

        public string srs;
    }

    internal class T_wmsLayerLegend {
        public string format;

        public string url;
    }

    /// <summary>
    /// A node in the layer tree; level and parent place it in the hierarchy, and subLayers holds
    /// its children.
    /// </summary>
    internal class T_wmsLayer : DRAROVEL_ObjectDisposable {
        internal int level;
        internal T_wmsLayer parent;
        internal bool isqueryable;
        internal string title;
        internal string info;
        internal string name;
        internal global::LorlaRel.RTL.TStringList srs;
        internal DRAROVEL_Extent latLonBndBox;
        internal global::LorlaRel.RTL.TObjectList<object> subLayers;
        internal global::LorlaRel.RTL.TObjectList<object> boundingBox;
        internal T_wmsLayerLegend legend;
        internal global::LorlaRel.RTL.TStringList styles;
        internal double minScale;
        internal double maxScale;
        protected internal override void doDestroy() {
            {
                // The field is copied to an object local because a ref argument must match the
                // parameter type exactly; whatever FreeObject leaves in the local is then written
                // back to the field.
                object TmpStorage_2 = this.subLayers;
                LorlaRel.RTL.__Global.FreeObject(ref TmpStorage_2);
                this.subLayers = (global::LorlaRel.RTL.TObjectList<object>)TmpStorage_2;
            }
            {
                object TmpStorage_2 = this.boundingBox;
                LorlaRel.RTL.__Global.FreeObject(ref TmpStorage_2);
                this.boundingBox = (global::LorlaRel.RTL.TObjectList<object>)TmpStorage_2;
            }
            {
                object TmpStorage_2 = this.legend;
                LorlaRel.RTL.__Global.FreeObject(ref TmpStorage_2);
                this.legend = (LorlaRel.RENNORIX.T_wmsLayerLegend)TmpStorage_2;
            }
            {
                object TmpStorage_2 = this.srs;
                LorlaRel.RTL.__Global.FreeObject(ref TmpStorage_2);
                this.srs = (LorlaRel.RTL.TStringList)TmpStorage_2;
            }
            {
                object TmpStorage_2 = this.styles;
                LorlaRel.RTL.__Global.FreeObject(ref TmpStorage_2);
                this.styles = (LorlaRel.RTL.TStringList)TmpStorage_2;
            }
            // The base cleanup runs only after this layer's owned members have been released.
            base.doDestroy();
        }
        public T_wmsLayer() {
            // Every object freed in doDestroy is created here, while latLonBndBox is only assigned
            // and is not freed there.
            this.subLayers = new global::LorlaRel.RTL.TObjectList<object>();
            this.boundingBox = new global::LorlaRel.RTL.TObjectList<object>();
            this.legend = new global::LorlaRel.RENNORIX.T_wmsLayerLegend();
            this.srs = new global::LorlaRel.RTL.TStringList();
            this.styles = new global::LorlaRel.RTL.TStringList();
            this.latLonBndBox = __Global.GisNoWorld();
        }
    }
}
