/*
 * Builds and caches named vector sub-layers of an S-57 compound layer. PrepareSubLayer either
 * reuses the sub-layer Get finds under a name or creates, adds and styles a new one. In both cases
 * it leaves that layer in currentLayer for later calls to work on, and RegisterSubLayer guards
 * against adding it twice.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RENNORIX;

    public partial class DRAROVEL_LayerS57 : DRAROVEL_LayerCompoundVector
    {
        #region Private
            internal object helperObject;

            internal DRAROVEL_Shape currentShape;

            /// <summary>
            /// Holds the sub-layer chosen by the latest PrepareSubLayer call; it is null until the
            /// first such call.
            /// </summary>
            internal DRAROVEL_LayerVector currentLayer = null;

            internal bool stateFlag;
            internal string stateText;

            /// <summary>
            /// When true, newly built sub-layers get gray area outlines and black labels;
            /// sub-layers that already exist are returned early and are not restyled.
            /// </summary>
            public bool UseS57Draw { get; set; }

            internal void PrepareSubLayer(string name, string caption, int shapeKind)
            {
                DRAROVEL_LayerS57 owner = this;

                // The as cast gives null both when no layer has this name and when the layer found
                // is not a DRAROVEL_LayerVector; either way a new vector layer is built.
                owner.currentLayer = owner.Get(name) as DRAROVEL_LayerVector;
                if (owner.currentLayer != null)
                    return;

                DRAROVEL_LayerVector layer = new DRAROVEL_LayerVector();
                layer.Name = name;
                layer.Caption = caption;
                layer.CS = owner.CS;

                // Kinds 1, 2 and 3 map to point, arc and polygon; any other value keeps the
                // layer's own default shape type.
                switch (shapeKind)
                {
                    case 1: layer.DefaultShapeType = DRAROVEL_ShapeType.Point; break;
                    case 2: layer.DefaultShapeType = DRAROVEL_ShapeType.Arc; break;
                    case 3: layer.DefaultShapeType = DRAROVEL_ShapeType.Polygon; break;
                }

                owner.Add(layer);

                layer.SupportedDimensions = DRAROVEL_DimensionType.XY;

                if (owner.UseS57Draw)
                {
                    layer.Params.Area.OutlineColor = DRAROVEL_Color.Gray;
                    layer.Params.Labels.Color = DRAROVEL_Color.Black;
                }

                // This runs after the UseS57Draw block, so SOUNDG keeps gray labels even when that
                // block set them black, and it shows the SOUNDING value at font size 140.
                if (name == "SOUNDG")
                {
                    layer.Params.Labels.Field = "SOUNDING";

                    layer.Params.Labels.Color = DRAROVEL_Color.Gray;
                    layer.Params.Labels.FontSize = 140;
                    layer.Params.Labels.FontColor = DRAROVEL_Color.Gray;
                } 
                else
                    layer.Params.Labels.Field = "OBJNAM";

                // hide the information records
                if (name == "M_COVR" || name == "M_NPUB" || name == "M_NSYS"
                    || name == "M_QUAL" || name == "M_ACCY" || name == "LOCMAG"
                    || name == "M_PROD" || name == "M_SDAT" || name == "M_SREL"
                    || name == "M_UNIT" || name == "M_VDAT" || name == "MAGVAR"
                    || name == "M_CSCL" || name == "M_HDAT" || name == "M_HOPA"
                    || name == "TESARE" || name == "FSHZNE" || name == "ADMARE"
                    || name == "CONZNE")
                    layer.Active = false;

                layer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;

                owner.currentLayer = layer;
                owner.RegisterSubLayer(name, owner.currentLayer);
            }

            /// <summary>
            /// Makes the sub-layer reachable by Get under _name; Get searches the sub-layers by
            /// name, so a layer that Add has already taken in needs nothing more.
            /// </summary>
            internal void RegisterSubLayer(string _name, DRAROVEL_LayerVector _layer)
            {
                if (_layer != null && Get(_name) == null)
                    Add(_layer);
            }
        #endregion Private
    }
}
