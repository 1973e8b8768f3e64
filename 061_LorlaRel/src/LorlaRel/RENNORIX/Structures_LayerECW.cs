using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Storage structure for information about a specific band in a NCS file.
    /// </summary>
    public struct DRAROVEL_LayerECW_NCSFileBandInfo
    {
        /// <summary>
        /// The number of bits per pixel in the band.
        /// </summary>
        public ushort nBits;

        /// <summary>
        /// If <c>True</c> pixel values are signed.
        /// </summary>
        public bool bSigned;

        /// <summary>
        /// Description of the band.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr, SizeConst = 64)]
        public String szDesc;
    }

    /// <summary>
    /// Storage for information about a view of a specific ECW file.
    /// </summary>
    public struct DRAROVEL_LayerECW_NCSViewFileInfo
    {
        /// <summary>
        /// The size of the ECW file in the X direction.
        /// </summary>
        public int nSizeX;

        /// <summary>
        /// The size of the ECW file in the Y direction.
        /// </summary>
        public int nSizeY;

        /// <summary>
        /// Number of image data bands.
        /// </summary>
        public ushort nBands;

        /// <summary>
        /// The compression rate, at which image was create, multiplied by 100.
        /// </summary>
        public ushort nCompressionRate;

        /// <summary>
        /// The cell size specified in meters, feet, or none.
        /// </summary>
        public int eCellSizeUnits;

        /// <summary>
        /// Pixel size in the X direction in ground units.
        /// </summary>
        public double fCellIncrementX;

        /// <summary>
        /// Pixel size in the Y direction in ground units.
        /// </summary>
        public double fCellIncrementY;

        /// <summary>
        /// X coordinate of center pixel of upper left pixel in georeferencing projection coordinates.
        /// </summary>
        public double fOriginX;

        /// <summary>
        /// Y coordinate of center pixel of upper left pixel in georeferencing projection coordinates.
        /// </summary>
        public double fOriginY;

        /// <summary>
        /// Datum name in WKT format.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr, SizeConst = 128)]
        public String szDatum;

        /// <summary>
        /// Projection name in WKT format.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr, SizeConst = 128)]
        public String szProjection;
    }

    /// <summary>
    /// Storage for information about a view of a specific ECW file.
    /// </summary>
    public struct DRAROVEL_LayerECW_NCSViewFileInfoEx
    {
        /// <summary>
        /// The size of the ECW file in the X direction.
        /// </summary>
        public int nSizeX;

        /// <summary>
        /// The size of the ECW file in the Y direction.
        /// </summary>
        public int nSizeY;

        /// <summary>
        /// Number of image data bands.
        /// </summary>
        public ushort nBands;

        /// <summary>
        /// The compression rate, at which image was create, multiplied by 100.
        /// </summary>
        public ushort nCompressionRate;

        /// <summary>
        /// The cell size specified in meters, feet, or none.
        /// </summary>
        public int eCellSizeUnits;

        /// <summary>
        /// Pixel size in the X direction in ground units.
        /// </summary>
        public double fCellIncrementX;

        /// <summary>
        /// Pixel size in the Y direction in ground units.
        /// </summary>
        public double fCellIncrementY;

        /// <summary>
        /// X coordinate of center pixel of upper left pixel in georeferencing projection coordinates.
        /// </summary>
        public double fOriginX;

        /// <summary>
        /// Y coordinate of center pixel of upper left pixel in georeferencing projection coordinates.
        /// </summary>
        public double fOriginY;

        /// <summary>
        /// Datum name in WKT format.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr, SizeConst = 128)]
        public String szDatum;

        /// <summary>
        /// Projection name in WKT format.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr, SizeConst = 128)]
        public String szProjection;

        /// <summary>
        /// Rotation of view in degrees, may be zero if not a true orthorectified image.
        /// </summary>
        public double fCWRotationDegrees;

        /// <summary>
        /// Color space of the current ECW image (e.g. RGB, YUV).
        /// </summary>
        public int eColorSpace;

        /// <summary>
        /// File Cell (pixel) type.
        /// </summary>
        public DRAROVEL_LayerECW_NCSCellType eCellType;

        /// <summary>
        /// Pointer to band descriptions.
        /// </summary>
        public IntPtr pBands;
    }
}
