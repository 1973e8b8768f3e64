using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Tatuk;
using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// The map layers of the URCI segment selection window (lost; written as the project segment
    /// selection window sets up its layers): the projection of the current framework, a copy of the
    /// road layer and of the URCI sample layer, and the scratch layers that show the selected
    /// segments and the current sample.
    /// </summary>
    internal partial class URCISegmentSelectionMapForm
    {
        private void InitializeLayers()
        {
            try
            {
                // The selection list starts empty each time the layers are set up.
                _SelectedSegs = new List<int>();

                int epsgCode;
                // A projection that parses as an int is taken as an EPSG code; any other text is
                // passed as WKT.
                if (int.TryParse(_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection, out epsgCode))
                    _NetworkViewerWnd.SetCSByEPSG(epsgCode);
                else
                    _NetworkViewerWnd.SetCSByWKT(_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection);

                _NetworkViewerWnd.SelectionColor = Color.Yellow;
                _NetworkViewerWnd.SelectionTransparency = 70;
                _NetworkViewerWnd.Cursor = Cursors.Default;
                _NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.Select;
                _RectangleRubberband.Enabled = true;

                // A built-in layer that is not loaded throws. The catch reports it, and the layers
                // after it stay unset.
                var roadLayer = BuiltinMapLayer.Load(RoadsoftLayerType.Road);
                if (roadLayer == null)
                    throw new InvalidOperationException("The road layer must be loaded into the current view.");
                // A clone is added to this viewer rather than the loaded layer object itself.
                _RoadLayer = (RSMapLayer)roadLayer.Clone();
                _RoadLayer.AddLayerToViewer(_NetworkViewerWnd);

                var urciLayer = BuiltinMapLayer.Load(RoadsoftLayerType.URCISample);
                if (urciLayer == null)
                    throw new InvalidOperationException("The URCI sample layer must be loaded into the current view.");
                _URCILayer = (RSMapLayer)urciLayer.Clone();
                _URCILayer.AddLayerToViewer(_NetworkViewerWnd);

                // Scratch layer that shows the selected segments in yellow with a black outline.
                _SegmentSelectionLayer = new DRAROVEL_LayerVector();
                _SegmentSelectionLayer.Params.Line.Color = Color.Yellow;
                _SegmentSelectionLayer.Params.Line.OutlineColor = Color.Black;
                _SegmentSelectionLayer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Solid;
                _SegmentSelectionLayer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                _SegmentSelectionLayer.Params.Line.OutlineWidth = -1;
                _SegmentSelectionLayer.Params.Line.Width = -4;
                _NetworkViewerWnd.Add(_SegmentSelectionLayer);

                // Left with default parameters; it shows the current sample.
                _URCISampleLayer = new DRAROVEL_LayerVector();
                _NetworkViewerWnd.Add(_URCISampleLayer);
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }
    }
}
