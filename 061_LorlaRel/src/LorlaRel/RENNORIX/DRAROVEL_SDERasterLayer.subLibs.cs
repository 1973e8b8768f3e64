/*
 * Support for the SQL raster layer: dlb splits a band's packed flag and type integers into
 * separate values for prepareRaster, and dlc resets the grid shading state before getBitmapData
 * draws a new row of blocks.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    partial class T_subLayerSqlSdeRaster
    {
        /// <summary>
        /// Decodes band flags and band types.
        /// </summary>
        internal static void dlb(
            Int32 _Flags,
            Int32 _Types,
            ref Int32 _MaxPyramidLevel,
            ref Int32 _Interpolation,
            ref Int32 _HasColormap,
            ref Int32 _HasStatistics,
            ref Int32 _HasProjection,
            ref Int32 _Compression,
            ref Int32 _CellSizeBits,
            ref Int32 _DataOffset
            )
        {
            _MaxPyramidLevel = LorlaRel.RTL.__Global.HiWord((uint)_Flags);
            // Bits 0-1 of the low word give interpolation (0 to 3); bits 8192, 32768 and 4096 set
            // colormap, statistics and projection to 1, else 0. Example: low word 40961 gives 1,
            // 1, 1 and 0.
            _Interpolation = ((UInt16)(_Flags)) & 3;
            if ((((UInt16)(_Flags)) & 8192) == 8192) _HasColormap = 1; else _HasColormap = 0;
            if ((((UInt16)(_Flags)) & 32768) == 32768) _HasStatistics = 1; else _HasStatistics = 0;
            if ((((UInt16)(_Flags)) & 4096) == 4096) _HasProjection = 1; else _HasProjection = 0;

            // Bits 10 and up of the low word give the compression id, so 3072 gives 3. The data
            // offset is always 4.
            _Compression = ((UInt16)(_Types)) >> 10;
            _CellSizeBits = LorlaRel.RTL.__Global.HiWord((uint)_Types);
            _DataOffset = 4;
        }

        /// <summary>
        /// Fill undefined value
        /// </summary>
        public void dlc()
        {
            prevShadowValue = FNoDataValue;
            prevShadowDelta = FNoDataValue;
            var m = baseCellHeight - 1;
            for (var i = 0; i <= m; i++)
            {
                gridCol[i][0] = NoDataValue;
                gridCol[i][1] = NoDataValue;
            }
        }
    }
}
