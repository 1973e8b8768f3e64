/*
 * Turns each grid cell, or each node of a regular lattice laid over the grid, into a point shape
 * in a vector layer and writes the cell value into a numeric field. Generate runs the base checks
 * first, which also fill noData, cellSize and the tile counts. It then takes either a dense path,
 * which reads locked pixel blocks tile by tile, or a sparse path, which samples map positions
 * pointSpacing apart through Locate. Both paths share the nodata skip, the optional quantization
 * and the choice between 2D and XYZ points, and the layer is saved once at the end.
 */
using System.Drawing;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// GRID to point Generator - a class for converting raster GRID Layer to a Vector.
    /// </summary>
    public class DRAROVEL_GridToPoint : DRAROVEL_GridToVectorAbstract
    {
        /// <summary>
        /// Default value.
        /// </summary>
        internal const double VALUE_DEFAULT = 0;

        /// <summary>
        /// Zero or anything below 1e-12 selects the dense per-cell path in Generate. A spacing
        /// equal to the cell size on both axes also selects it, because sampling at cell spacing
        /// lands on every cell centre anyway.
        /// </summary>
        internal double pointSpacing;
        /// <summary>
        ///   Distance between neighbouring points.
        /// </summary>
        /// <value>
        ///   distance in map units
        /// </value>
        public double PointSpacing
        {
            get
            {
                return pointSpacing;
            }
            set
            {
                pointSpacing = value;
            }
        }

        /// <summary>
        ///   Create an instance.
        /// </summary>
        public DRAROVEL_GridToPoint()
            : base()
        {
            // A zero tolerance turns quantization off in Generate, so by default each point
            // carries the raw cell value.
            tolerance = 0;
        }

        /// <summary>
        ///   Create point shape.
        /// </summary>
        /// <param name="_vectorLayer">
        ///   layer where shape is to be placed
        /// </param>
        /// <param name="_pt">
        ///   coordinates for point
        /// </param>
        /// <returns>
        ///   created point
        /// </returns>
        internal DRAROVEL_Shape CreatePoint(DRAROVEL_LayerVector _vectorLayer, DRAROVEL_Point _pt)
        {
            // The shape is created by the target layer itself rather than constructed standalone.
            // Lock and Unlock bracket the single part and vertex being added.
            DRAROVEL_Shape result = _vectorLayer.CreateShape(DRAROVEL_ShapeType.Point);
            result.Lock(DRAROVEL_Lock.Extent);
            result.AddPart();
            result.AddPoint(_pt);
            result.Unlock();
            return result;
        }

        /// <summary>
        /// Create point 3D shape.
        /// </summary>
        /// <param name="_vectorLayer">
        /// layer where shape is to be placed
        /// </param>
        /// <param name="_pt">
        /// coordinates for point
        /// </param>
        /// <returns>
        /// created point 3D
        /// </returns>
        internal DRAROVEL_Shape CreatePoint3D(DRAROVEL_LayerVector _vectorLayer, DRAROVEL_Point3D _pt)
        {
            // Same sequence as CreatePoint but with an XYZ shape, so the vertex can carry the grid
            // value as Z.
            DRAROVEL_Shape result = _vectorLayer.CreateShape(DRAROVEL_ShapeType.Point,
                                                         DRAROVEL_DimensionType.XYZ);
            result.Lock(DRAROVEL_Lock.Extent);
            result.AddPart();
            result.AddPoint3D(_pt);
            result.Unlock();
            return result;
        }

        /// <inheritdoc/>
        public override void Generate(DRAROVEL_LayerPixel _grid, DRAROVEL_LayerVector _vector, string _field)
        {
            bool isVectorization;
            int i, j, jOffset, iOffset;
            int intValueVectorized;
            double x, y;
            DRAROVEL_Point pt;
            DRAROVEL_Point3D pt3d;
            long busyProgressTotal;
            float value;
            bool vectorizeAsZ;
            DRAROVEL_Shape shape;
            int tileIndex;
            System.Drawing.Point tileCoords;
            System.Drawing.Rectangle tileBounds;
            DRAROVEL_LayerPixelLock dataPixel;
            DRAROVEL_Color color;
            double[] outValue;
            bool isExtent;
            bool isNodata;

            color = new DRAROVEL_Color();
            outValue = null;
            isExtent = false;

            // Throws on a missing or non-grid source, a missing target or an unsuitable field. It
            // also sets noData, cellSize, tilesCount and tilesMaxCount, which are used below.
            base.Generate(_grid, _vector, _field);
            // Any nonzero Tolerance quantizes values. For example, with tolerance 0.5 a cell value
            // of 3.3 becomes 3.3 / 0.5 = 6.6, which rounds to 7 and is written back as 7 * 0.5 =
            // 3.5.
            isVectorization = !__Global.GisIsSameValue(Tolerance, 0);
            // Points get the value as Z only when the target layer's default dimension is XYZ;
            // otherwise plain XY points are made.
            vectorizeAsZ = _vector.DefaultDimension == DRAROVEL_DimensionType.XYZ;

            if (pointSpacing < 1e-12 ||
                (__Global.GisIsSameValue(pointSpacing, cellSize.X, 1e-12) &&
                 __Global.GisIsSameValue(pointSpacing, cellSize.Y, 1e-12)))
            { // faster for dense grid
                // The outer progress event counts tiles, and a nested event per tile counts its
                // cells.
                busyEventManager.StartEvent(__Global._rsrc(__Global.GIS_RS_BUSY_TILING), tilesMaxCount);
                try
                {
                    for (tileIndex = 0; tileIndex < tilesMaxCount; tileIndex++)
                    {
                        tileCoords = TileIndexToTileCoordinates(tileIndex, tilesCount);
                        tileBounds = TileCoordinatesToTileBounds(tileCoords, tilesCount, _grid.BitWidth, _grid.BitHeight);
                        // Only one tile's pixels are locked at a time, and the finally below
                        // unlocks them even when the user aborts.
                        dataPixel = _grid.LockPixels(tileBounds, false);
                        Rectangle rectangle1;
                        rectangle1 = dataPixel.Bounds;
                        // The loops below run Top..Bottom and Left..Right inclusive, so the cell
                        // count uses Width + 1 and Height + 1.
                        busyProgressTotal = (rectangle1.Width + 1) * ((rectangle1.Height + 1));
                        busyEventManager.StartEvent(LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_TILING_TILEIOFN), new object[] { tileIndex + 1, tilesMaxCount }), busyProgressTotal);
                        try
                        {
                            for (j = rectangle1.Top; j <= rectangle1.Bottom; j++)
                            {
                                jOffset = j - rectangle1.Top;
                                // Points sit at cell centres, with rows counting downward from
                                // YMax. With YMax 1000, cellSize.Y 2 and absolute row 10
                                // (tileBounds.Top + jOffset), y = 1000 - 10.5 * 2 = 979.
                                y = _grid.Extent.YMax - (tileBounds.Top + jOffset + 0.5) * cellSize.Y;
                                for (i = rectangle1.Left; i <= rectangle1.Right; i++)
                                {
                                    // A true result means the user asked to stop. Returning here
                                    // skips SaveData, while the finally blocks still unlock the
                                    // pixels and close both progress events.
                                    if (busyEventManager.PushEvent())
                                        return;
                                    iOffset = i - rectangle1.Left;
                                    x = _grid.Extent.XMin + (tileBounds.Left + iOffset + 0.5) * cellSize.X;
                                    // Grid is indexed row first, using the row and column indices
                                    // of the lock bounds.
                                    value = dataPixel.Grid[j][i];
                                    // Values within 1e-7 of the layer's nodata count as nodata.
                                    // They are skipped only when ignoreNoData is set; otherwise
                                    // they are written like any other value, and under
                                    // quantization ValueToInt and ValueInDouble turn them back
                                    // into noData.
                                    isNodata = __Global.GisIsSameValue(value, noData, 1e-7f);
                                    if (!((ignoreNoData) && (isNodata)))
                                    {
                                        if (isVectorization)
                                        {
                                            intValueVectorized = ValueToInt(value, isNodata);
                                            value = ValueInDouble(intValueVectorized);
                                        }
                                        if (vectorizeAsZ)
                                        {
                                            pt3d = __Global.GisPoint3D(x, y, value);
                                            shape = CreatePoint3D(_vector, pt3d);
                                        }
                                        else
                                        {
                                            pt = __Global.GisPoint(x, y);
                                            shape = CreatePoint(_vector, pt);
                                        }
                                        // The field gets the same possibly quantized value that
                                        // served as Z.
                                        shape.SetField(_field, value);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            _grid.UnlockPixels(ref dataPixel);
                            busyEventManager.EndEvent();
                        }
                    }
                }
                finally
                {
                    busyEventManager.EndEvent();
                }
            }
            else // for sparse grid
            {
                // The sparse path overwrites the shared tilesCount with the number of sample steps
                // across the extent. For example, an extent 100 wide with spacing 30 gives
                // ceil(3.33) = 4.
                this.tilesCount = LorlaRel.RTL.__Global.Point(LorlaRel.RTL.__Global.CeilS((_grid.Extent.XMax - _grid.Extent.XMin) / pointSpacing), LorlaRel.RTL.__Global.CeilS((_grid.Extent.YMax - _grid.Extent.YMin) / pointSpacing));
                busyProgressTotal = tilesCount.X * tilesCount.Y;
                busyEventManager.StartEvent(__Global._rsrc(__Global.GIS_RS_BUSY_READ), busyProgressTotal);
                try
                {
                    // Both loops run 0..count inclusive. With count 4, XMin 0 and spacing 30, the
                    // x positions are 15, 45, 75, 105 and 135; only positions for which Locate
                    // returns true produce a shape.
                    for (j = 0; j <= tilesCount.Y; j++)
                    {
                        y = _grid.Extent.YMax - (j + 0.5) * pointSpacing;
                        for (i = 0; i <= tilesCount.X; i++)
                        {
                            if (busyEventManager.PushEvent())
                                return;
                            x = _grid.Extent.XMin + (i + 0.5) * pointSpacing;
                            pt = __Global.GisPoint(x, y);
                            // Locate reads the grid at a map position, and only the first entry of
                            // outValue is used as the cell value.
                            if (_grid.Locate(pt, ref color, ref outValue, ref isExtent))
                            {
                                value = (float)outValue[0];
                                isNodata = __Global.GisIsSameValue(value, noData, 1e-7f);
                                if (!((ignoreNoData) && (isNodata)))
                                {
                                    if (isVectorization)
                                    {
                                        intValueVectorized = ValueToInt(value, isNodata);
                                        value = ValueInDouble(intValueVectorized);
                                    }
                                    if (vectorizeAsZ)
                                    {
                                        pt3d = __Global.GisPoint3D(x, y, value);
                                        shape = CreatePoint3D(_vector, pt3d);
                                    }
                                    else
                                        shape = CreatePoint(_vector, pt);
                                    shape.SetField(_field, value);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    busyEventManager.EndEvent();
                }
            }
            // Reached only when no abort happened; the shapes from either path are written once
            // here.
            _vector.SaveData();
        }
    }
}
