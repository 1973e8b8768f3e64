using System;
using System.Collections.Generic;
using System.Linq;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        /// <summary>
        /// The extent of the layer's shapes; set, the extent the kernel layer reports (as a preview layer
        /// with one shape is framed).
        /// </summary>
        public virtual Extent Extent
        {
            get { return new Extent(RequireLayer().Extent); }
            set { RequireLayer().Extent = (DRAROVEL_Extent)value; }
        }

        /// <summary>
        /// The shapes within the extent.
        /// </summary>
        public List<DRAROVEL_Shape> GetShapes(Extent extent)
        {
            List<DRAROVEL_Shape> shapes = new List<DRAROVEL_Shape>();
            foreach (DRAROVEL_Shape shape in RequireOpen().Loop((DRAROVEL_Extent)extent))
            {
                shapes.Add(shape.MakeEditable());
            }
            return shapes;
        }

        /// <summary>
        /// The units of the layer's coordinate system; null when it has none.
        /// </summary>
        public DRAROVEL_CSUnits GetUnits()
        {
            DRAROVEL_CSCoordinateSystem cs = RequireLayer().CS;
            DRAROVEL_CSProjectedCoordinateSystem projected = cs as DRAROVEL_CSProjectedCoordinateSystem;
            if (projected != null) return projected.Units;
            DRAROVEL_CSGeographicCoordinateSystem geographic = cs as DRAROVEL_CSGeographicCoordinateSystem;
            if (geographic != null) return geographic.Units;
            return null;
        }

        /// <summary>
        /// The extent of the selected shapes.
        /// </summary>
        public Extent GetSelectionExtent()
        {
            return GetSelectionExtent(0d, null);
        }

        /// <summary>
        /// The extent of the selected shapes, grown on each side by <paramref name="bufferSize"/> in the layer's units.
        /// </summary>
        public Extent GetSelectionExtent(double bufferSize)
        {
            return GetSelectionExtent(bufferSize, null);
        }

        /// <summary>
        /// The extent of the selected shapes, grown on each side by <paramref name="bufferSize"/> given in
        /// <paramref name="bufferUnits"/> (the layer's units when null).
        /// </summary>
        public virtual Extent GetSelectionExtent(double bufferSize, DRAROVEL_CSUnits bufferUnits)
        {
            return GetExtentOf(SelectedUIDs, bufferSize, bufferUnits);
        }

        /// <summary>
        /// The extent of the shapes with the UIDs, grown on each side by the buffer.
        /// </summary>
        protected Extent GetExtentOf(IEnumerable<int> uids, double bufferSize, DRAROVEL_CSUnits bufferUnits)
        {
            DRAROVEL_LayerVector layer = RequireOpen();
            bool any = false;
            double xMin = 0, xMax = 0, yMin = 0, yMax = 0;
            foreach (int uid in uids)
            {
                DRAROVEL_Shape shape = layer.GetShape(uid);
                if (shape == null) continue;
                DRAROVEL_Extent e = shape.Extent;
                if (!any)
                {
                    xMin = e.XMin; xMax = e.XMax; yMin = e.YMin; yMax = e.YMax;
                    any = true;
                }
                else
                {
                    xMin = Math.Min(xMin, e.XMin); xMax = Math.Max(xMax, e.XMax);
                    yMin = Math.Min(yMin, e.YMin); yMax = Math.Max(yMax, e.YMax);
                }
            }
            if (!any) return Extent.Empty;
            double buffer = bufferSize;
            if (bufferUnits != null && buffer != 0)
            {
                DRAROVEL_CSUnits layerUnits = GetUnits();
                if (layerUnits != null) buffer = layerUnits.FromBase(bufferUnits.ToBase(buffer));
            }
            return new Extent(xMin - buffer, xMax + buffer, yMin - buffer, yMax + buffer);
        }

        /// <summary>
        /// Joins the shapes within the extent to the selection as the mode says; true when the selection changed.
        /// </summary>
        public virtual bool SelectShapes(Extent extent, MapSelectionMode selectionMode)
        {
            DRAROVEL_LayerVector layer = RequireOpen();
            List<DRAROVEL_Shape> found = new List<DRAROVEL_Shape>();
            foreach (DRAROVEL_Shape shape in layer.Loop((DRAROVEL_Extent)extent))
            {
                found.Add(shape.MakeEditable());
            }
            return ApplySelection(found, selectionMode);
        }

        /// <summary>
        /// Selects the shapes within the extent; with <paramref name="clearFirst"/> they become the selection.
        /// With <paramref name="clearSelectionOnMiss"/> the selection is cleared when none is found.
        /// </summary>
        public virtual bool SelectShapes(Extent extent, bool clearFirst, bool clearSelectionOnMiss)
        {
            DRAROVEL_LayerVector layer = RequireOpen();
            bool anyFound = false;
            foreach (DRAROVEL_Shape shape in layer.Loop((DRAROVEL_Extent)extent))
            {
                anyFound = true;
                break;
            }
            if (!anyFound)
            {
                if (clearSelectionOnMiss && !IsSelectionEmpty)
                {
                    ClearSelections(true);
                    return true;
                }
                return false;
            }
            return SelectShapes(extent, clearFirst ? MapSelectionMode.Default : MapSelectionMode.Union);
        }

        /// <summary>
        /// Shows the shape on the viewer.
        /// </summary>
        public virtual void ZoomTo(int uid)
        {
            ZoomTo(new[] { uid }, 0);
        }

        /// <summary>
        /// Shows the shape on the viewer with a margin of <paramref name="bufferPercent"/> percent of its size.
        /// </summary>
        public void ZoomTo(int uid, int bufferPercent)
        {
            ZoomTo(new[] { uid }, bufferPercent);
        }

        /// <summary>
        /// Shows the shapes on the viewer with a margin of <paramref name="bufferPercent"/> percent of their size.
        /// </summary>
        public void ZoomTo(IEnumerable<int> uids, int bufferPercent)
        {
            if (Viewer == null) throw new MapLayerException("Layer is not open / on a viewer.");
            Extent extent = GetExtentOf(uids, 0d, null);
            if (extent == Extent.Empty) return;
            double margin = Math.Max(extent.XMax - extent.XMin, extent.YMax - extent.YMin) * bufferPercent / 100.0;
            Viewer.VisibleExtent = (DRAROVEL_Extent)new Extent(extent.XMin - margin, extent.XMax + margin, extent.YMin - margin, extent.YMax + margin);
        }

        public void ZoomToSelection()
        {
            ZoomToSelection(0);
        }

        public void ZoomToSelection(int bufferPercent)
        {
            ZoomTo(SelectedUIDs, bufferPercent);
        }
    }
}
