/*
 * Plain data holders for a parsed WMS capabilities document. WMSBoundingBox pairs an extent with a
 * CRS name, and WMSLegend pairs a format with a URL. WMSLayerInfo holds one layer's description.
 * Its Parent field and its SubLayers and BoundingBoxes lists let several instances form a layer
 * tree with per-CRS boxes. Each WMSLayerInfo creates its own lists and legend in the constructor
 * and frees them again in doDestroy.
 */
namespace Internal
{
    /// <summary>
    /// Bounding box of a WMS layer for a coordinate system.
    /// </summary>
    internal class WMSBoundingBox
    {
        internal LorlaRel.RENNORIX.DRAROVEL_Extent Extent;
        internal string CRS;
    }

    /// <summary>
    /// Legend reference of a WMS layer.
    /// </summary>
    internal class WMSLegend
    {
        internal string Format;

        internal string Url;
    }

    /// <summary>
    /// Layer description read from WMS capabilities.
    /// </summary>
    internal class WMSLayerInfo : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {

        /// <summary>
        /// Each owned member goes through an object local because FreeObject takes a ref object
        /// parameter, and C# cannot pass a typed field by ref as object. The value left in the
        /// local is cast back into the field, so the field does not keep pointing at a freed
        /// instance.
        /// </summary>
        protected internal override void doDestroy()
        {
            object obj;
            obj = SubLayers; LorlaRel.RTL.__Global.FreeObject(ref obj); SubLayers = (LorlaRel.RTL.TObjectList<object>)obj;
            obj = BoundingBoxes; LorlaRel.RTL.__Global.FreeObject(ref obj); BoundingBoxes = (LorlaRel.RTL.TObjectList<object>)obj;
            obj = LegendInfo; LorlaRel.RTL.__Global.FreeObject(ref obj); LegendInfo = (WMSLegend)obj;
            obj = CRSList; LorlaRel.RTL.__Global.FreeObject(ref obj); CRSList = (LorlaRel.RTL.TStringList)obj;
            obj = Styles; LorlaRel.RTL.__Global.FreeObject(ref obj); Styles = (LorlaRel.RTL.TStringList)obj;

            // The base class is torn down only after the owned lists and the legend have been
            // released.
            base.doDestroy();
        }

        public WMSLayerInfo()
        {
            SubLayers = new LorlaRel.RTL.TObjectList<object>();
            BoundingBoxes = new LorlaRel.RTL.TObjectList<object>();
            LegendInfo = new WMSLegend();

            CRSList = new LorlaRel.RTL.TStringList();
            Styles = new LorlaRel.RTL.TStringList();

            // GisNoWorld marks the box as not yet known; consumers test for that marker with
            // GisIsNoWorld rather than checking for zero coordinates.
            LatLonBBox = LorlaRel.RENNORIX.__Global.GisNoWorld();
        }

        internal int Depth;

        internal WMSLayerInfo Parent;

        internal bool Queryable;

        internal string Title;

        internal string Abstract;

        internal string Name;

        internal LorlaRel.RTL.TStringList CRSList;

        internal LorlaRel.RENNORIX.DRAROVEL_Extent LatLonBBox;

        internal LorlaRel.RTL.TObjectList<object> SubLayers;

        internal LorlaRel.RTL.TObjectList<object> BoundingBoxes;

        internal WMSLegend LegendInfo;

        internal LorlaRel.RTL.TStringList Styles;

        internal double MinScaleDenominator;

        internal double MaxScaleDenominator;

    }
}
