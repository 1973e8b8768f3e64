/*
 * Shared driver for slope map generation. It checks that the DEM and the output are grids of equal
 * pixel size with a non-empty common extent, then locks both over that extent in the output's
 * coordinate system. It works out the ground size of one cell and hands the locked grids to the
 * abstract buildSlopeMap. The min and max it returns become the output layer's height range, and
 * SlopeMapGeneratorCpu supplies buildSlopeMap and updates minValue and maxValue per cell.
 */
namespace Internal
{
  using System.Drawing;

  using LorlaRel.RTL;
  using LorlaRel.RENNORIX;

  internal abstract class SlopeMapGenerator
  {
    /// <summary>
    /// Must return a two-element array holding min and then max; the Y cell size comes before the X
    /// cell size.
    /// </summary>
    internal abstract float[] buildSlopeMap(DRAROVEL_LayerPixelLock _srcLock, DRAROVEL_LayerPixelLock _dstLock, float _srcNoData, float _dstNoData, double _pxSizeY, double _pxSizeX, bool _useDegree);

    protected internal DRAROVEL_LayerPixel demLayer;
    protected internal DRAROVEL_LayerPixel slopeLayer;
    protected internal DRAROVEL_Extent extent;
    protected internal DRAROVEL_SlopeUnit unit;

    protected internal DRAROVEL_BusyEventManager busyManager;

    protected internal float minValue;
    protected internal float maxValue;

    public SlopeMapGenerator()
    {
      // Both bounds start near the float maximum so the first computed slope replaces them, and
      // they keep these values if no cell is computed.
      minValue = +3.4e+38f;
      maxValue = -3.4e+38f;
    } // constructor SlopeMapGenerator

    public void Generate(
       DRAROVEL_LayerPixel _dem,
       DRAROVEL_LayerPixel _slope_map,
       DRAROVEL_Extent _extent,
       DRAROVEL_SlopeUnit _unit,
       DRAROVEL_BusyEventManager _evt
    )
    {
      demLayer = _dem;
      slopeLayer = _slope_map;
      extent = _extent;
      unit = _unit;
      busyManager = _evt;

      // Each failure raises a bad-parameter error naming the argument with a code: 1 for missing,
      // 2 for not a grid, and 3 and 4 for the output checks below.
      if (demLayer == null)
        throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM), "_dem", 1);
      if (!demLayer.IsGrid())
        throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM), "_dem", 2);
      if (slopeLayer == null)
        throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM), "_slope_map", 1);
      if (!slopeLayer.IsGrid())
        throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM), "_slope_map", 2);

      // The DEM extent is projected into the output coordinate system and intersected with the
      // output extent; no overlap gives code 3.
      DRAROVEL_Extent mappedExtent = demLayer.CS.ExtentToCS( slopeLayer.CS, demLayer.Extent );
      mappedExtent = LorlaRel.RENNORIX.__Global.GisCommonExtent(mappedExtent, slopeLayer.Extent);
      if (LorlaRel.RENNORIX.__Global.GisIsEmptyExtent( mappedExtent ))
          throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM), "_slope_map", 3);

      // Both grids must have identical pixel dimensions, otherwise code 4.
      if ((demLayer.BitWidth != slopeLayer.BitWidth) || (demLayer.BitHeight != slopeLayer.BitHeight))
          throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM), "_slope_map", 4);

      // The requested extent is projected from the DEM coordinate system and intersected too; no
      // overlap raises an _extent error.
      mappedExtent = LorlaRel.RENNORIX.__Global.GisCommonExtent(mappedExtent, demLayer.CS.ExtentToCS(slopeLayer.CS, extent));
      if (LorlaRel.RENNORIX.__Global.GisIsEmptyExtent(mappedExtent))
          throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM), "_extent", 1);

      demLayer.Open();
      slopeLayer.Open();

      // Both grids are locked over the same extent in the output coordinate system, and
      // buildSlopeMap indexes both locks with the source bounds, which relies on this alignment.
      DRAROVEL_LayerPixelLock srcLock = demLayer.LockPixels(mappedExtent, slopeLayer.CS, false);
      DRAROVEL_LayerPixelLock dstLock = slopeLayer.LockPixels(mappedExtent, slopeLayer.CS, true);
      try
      {
        Point mapped_ptSrc;
        DRAROVEL_Point mapped_ptDst;
        DRAROVEL_Point pt1;

        double horizontal_step = 0;
        double vertical_step = 0;

        // In geographic coordinates a cell is measured in degrees, so its size is taken as the
        // distance from the cell at the extent centre to its right neighbour and to its lower
        // neighbour.
        if (demLayer.CS is DRAROVEL_CSGeographicCoordinateSystem)
        {
          mapped_ptDst = LorlaRel.RENNORIX.__Global.GisPoint(
            ((mappedExtent.XMin + mappedExtent.XMax) / 2),
            ((mappedExtent.YMin + mappedExtent.YMax) / 2));
          mapped_ptSrc = srcLock.MapToRaster(mapped_ptDst, slopeLayer.CS);
          mapped_ptDst = srcLock.RasterToMap(mapped_ptSrc, slopeLayer.CS);
          pt1 = srcLock.RasterToMap(new Point(mapped_ptSrc.X + 1, mapped_ptSrc.Y), slopeLayer.CS);
          horizontal_step = slopeLayer.CS.Distance(mapped_ptDst, pt1);

          pt1 = srcLock.RasterToMap(new Point(mapped_ptSrc.X, mapped_ptSrc.Y + 1), slopeLayer.CS);
          vertical_step = slopeLayer.CS.Distance(mapped_ptDst, pt1);
        }
        else
        {
          // Projected case: extent span divided by pixel count, e.g. 1000 units across 200 pixels
          // gives 5 per cell.
          horizontal_step = (demLayer.Extent.XMax - demLayer.Extent.XMin) / demLayer.BitWidth;
          vertical_step = (demLayer.Extent.YMax - demLayer.Extent.YMin) / demLayer.BitHeight;
        }

        float[] mm = buildSlopeMap(
            srcLock,
            dstLock,
            demLayer.NoDataValue,
            slopeLayer.NoDataValue,
            vertical_step,
            horizontal_step,
            (unit == DRAROVEL_SlopeUnit.Degree) );

        slopeLayer.MinHeight = mm[0];
        slopeLayer.MaxHeight = mm[1];

      }
      finally
      {
        // The locks are released even if the step computation or buildSlopeMap throws.
        demLayer.UnlockPixels( ref srcLock );
        slopeLayer.UnlockPixels( ref dstLock );
      }
    } // Generate
  }
}
