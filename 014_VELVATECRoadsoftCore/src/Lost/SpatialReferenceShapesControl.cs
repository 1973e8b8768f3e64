using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Tatuk;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Lists, in a property grid, the shapes of the searched layers that lie near a shape, with their
    /// fields: one category per layer, one sub category per shape.
    /// </summary>
    public class SpatialReferenceShapesControl : UserControl
    {
        /// <summary>
        /// How far from the shape other shapes are listed when no search area is drawn: 40 m, the widest
        /// of the radii the point editor snaps within.
        /// </summary>
        private const double SEARCH_DISTANCE_METERS = 40;

        private const string INTERSECTS = "T********";

        private readonly PropertyGrid _Grid;

        public SpatialReferenceShapesControl()
        {
            _Grid = new PropertyGrid();
            _Grid.Dock = DockStyle.Fill;
            Controls.Add(_Grid);
        }

        /// <summary>
        /// The selection the grid shows.
        /// </summary>
        public SpatialMapSelection SpatialMapSelection { get; set; }

        /// <summary>
        /// Tells which layers are searched; null searches all of them.
        /// </summary>
        public Func<MapLayer, bool> IsBuiltInSelectableLayerAction { get; set; }

        /// <summary>
        /// Shows the shapes near the selection's shape.
        /// </summary>
        public void PopulateSmartPropertyGrid(SpatialMapSelection selection)
        {
            SpatialMapSelection = selection;
            _Grid.Clear();
            if (selection == null || selection.Shape == null)
                return;

            if (selection.ShapeInfo != null && selection.ShapeInfo.Rows.Count > 0)
            {
                var info = _Grid.AppendRootCategory(0, "Selected Shape");
                DataRow row = selection.ShapeInfo.Rows[0];
                foreach (DataColumn column in selection.ShapeInfo.Columns)
                {
                    _Grid.AppendManagedProperty(info, 0, column.ColumnName, typeof(string), row[column].ToSafeString(), string.Empty);
                }
            }

            if (selection.LayersToSearch == null)
                return;

            DRAROVEL_Shape area = SearchArea(selection);
            if (area == null)
                return;

            int id = 1;
            foreach (MapLayer layer in selection.LayersToSearch)
            {
                if (layer.Type != LayerType.Vector || layer.DRAROVELLayer == null)
                    continue;
                if (IsBuiltInSelectableLayerAction != null && !IsBuiltInSelectableLayerAction(layer))
                    continue;

                var vector = (DRAROVEL_LayerVector)layer;
                List<DRAROVEL_Shape> shapes = new List<DRAROVEL_Shape>();
                foreach (DRAROVEL_Shape shp in vector.Loop(area.Extent, string.Empty, area, INTERSECTS))
                {
                    if (shp == selection.Shape || (selection.ShapeLayer == layer && shp.Uid == selection.Shape.Uid))
                        continue;
                    shapes.Add(shp.MakeEditable());
                }

                if (shapes.Count == 0)
                    continue;

                var fieldInfoList = layer.GetFieldInfoList().ToList();
                var layerCategory = _Grid.AppendRootCategory(id++, string.IsNullOrEmpty(layer.DisplayName) ? layer.Name : layer.DisplayName);
                foreach (DRAROVEL_Shape shp in shapes)
                {
                    var shapeCategory = _Grid.AppendSubCategory(layerCategory, id++, "Shape UID: " + shp.Uid);
                    foreach (DRAROVEL_FieldInfo fieldInfo in fieldInfoList)
                    {
                        _Grid.AppendManagedProperty(shapeCategory, id++, fieldInfo.NewName, typeof(string), ((object)shp.GetField(fieldInfo.NewName)).ToSafeString(), string.Empty);
                    }
                    // collapsed, so that several shapes fit
                    _Grid.ExpandProperty(shapeCategory, false);
                }
            }
        }

        /// <summary>
        /// The search area drawn on the scratch layer (its last polygon), or else a buffer of the search
        /// distance around the shape.
        /// </summary>
        private static DRAROVEL_Shape SearchArea(SpatialMapSelection selection)
        {
            if (selection.ScratchLayer != null)
            {
                DRAROVEL_Shape drawn = null;
                foreach (DRAROVEL_Shape shp in selection.ScratchLayer.Loop())
                {
                    if (shp is DRAROVEL_ShapePolygon)
                        drawn = shp.MakeEditable();
                }
                if (drawn != null)
                    return drawn;
            }

            double distance = SEARCH_DISTANCE_METERS;
            if (selection.Units != null)
                distance = VELVATEC.Tatuk.Convert.Measurement(SEARCH_DISTANCE_METERS, TatukUtils.UnitsMeters, selection.Units);
            return new DRAROVEL_Topology().MakeBuffer(selection.Shape, distance);
        }
    }
}
