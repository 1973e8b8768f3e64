/*
 * Holds the busy-event manager and processing state shared by hydrology steps, and checks that a
 * pair of raster layers can be processed together. ValidateLayers throws EGIS_Exception at the
 * first failed check: both layers must exist, be grid images, share an EPSG code and have the same
 * horizontal pixel size.
 */
namespace Internal
{
    using System;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;


    /// <summary>
    ///   Common base for hydrology processing.
    /// </summary>
    internal class HydrologyBase
    {
        /// <summary>
        ///   Busy event manager.
        /// </summary>
        internal DRAROVEL_BusyEventManager busyManager;

        /// <summary>
        ///   Processing state.
        /// </summary>
        internal int state;

        /// <summary>
        ///   Check if layers contains the required structure.
        /// </summary>
        /// <param name="_layer">
        ///   layer to validate.
        /// </param>
        /// <param name="_attachedLayer">
        ///   attached layer to validate.
        /// </param>
        internal void ValidateLayers(
          DRAROVEL_LayerPixel _layer,
          DRAROVEL_LayerPixel _attachedLayer
         )
        {

            // The null checks come first because every later check reads properties of both
            // layers.
            if ( _layer == null )
                throw new EGIS_Exception(
                      LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERNOEXIST ), String.Empty, 0
                      );

            if ( _attachedLayer == null )
                throw new EGIS_Exception(
                      LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERNOEXIST ), String.Empty, 0
                      );

            // The layer name passed with the exception tells the caller which of the two layers
            // failed.
            if ( !_layer.IsGridImage )
                throw new EGIS_Exception(
                      LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM ), _layer.Name, 0
                      );

            if ( !_attachedLayer.IsGridImage )
                throw new EGIS_Exception(
                      LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM ), _attachedLayer.Name, 0
                      );

            // The trailing number tells the failures apart: 0 means not a grid, 1 a coordinate
            // system mismatch, 2 a pixel width mismatch.
            if ( _attachedLayer.CS.EPSG != _layer.CS.EPSG )
                throw new EGIS_Exception(
                      LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM ), _attachedLayer.Name, 1
                      );

            // PixelSize divides the extent span by the bitmap size, so 1000 map units across 500
            // pixels gives 2.
            var pixelSizeFlow = HydrologyUtils.PixelSize( _attachedLayer );

            // Only X is compared, with exact equality, so layers whose pixel heights differ still
            // pass.
            if ( pixelSizeFlow.X != HydrologyUtils.PixelSize( _layer ).X )
                throw new EGIS_Exception(
                      LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_BADPARAM ), _attachedLayer.Name, 2
                      );

        }

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public HydrologyBase()
            : base()
        {
            state = 0;
        }
    }
}
