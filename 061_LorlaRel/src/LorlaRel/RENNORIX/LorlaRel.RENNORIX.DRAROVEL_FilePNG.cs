/*
 * A PNG pixel-file driver that builds a new image in memory and writes the encoded PNG to disk
 * only when the object is destroyed. The creating constructor marks the file as new and savable,
 * writes a ".pgw" world file and allocates a bitmap. Write locks the bitmap's pixels into FPixels
 * on its first call and copies blocks of pixels into that buffer, clipped to the image size.
 * doDestroy encodes and saves the bitmap if the file is new and still savable, then frees the
 * streams and the bitmap. The nested MetaClass singleton creates instances through either
 * constructor.
 */
namespace LorlaRel.RENNORIX
{
    #region Generating code interface for DRAROVEL_FilePNG (version 6)

    using System;
    using System.Windows.Media;
    using System.Windows;
    using System.IO;
    using ADODB;
    using ADOX;
    using System.Data.SqlClient;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;


    /// <summary>
    /// PNG file driver.
    /// </summary>
    public class DRAROVEL_FilePNG : DRAROVEL_FilePixel
    {
        #region Protected fields
            /// <summary>
            /// In-memory image for a new file; it is freed in doDestroy whether or not it was
            /// saved.
            /// </summary>
            internal DRAROVEL_Bitmap FBitmap;
            /// <summary>
            /// Locked pixel buffer, one int per pixel in rows of Width; it stays null until the
            /// first Write locks it.
            /// </summary>
            internal int[] FPixels;
            internal bool FIsNew;
            /// <summary>
            /// Cleared when locking the pixels fails, so doDestroy skips the save.
            /// </summary>
            internal bool FCanSave;
            protected internal DRAROVEL_FileStream fileStream;
        #endregion Protected fields

        /// <summary>
        /// Mode passed to DRAROVEL_FileStream when the output file is created in doDestroy.
        /// </summary>
        private const uint FILE_MODE_CREATE = 0xFF00;

        #region Protected
            /// <summary>
            /// Prepare list of capabilities (subformats) supported by data type.
            /// </summary>
            protected internal override void prepareCapabilities()
            {
                // Inherited capabilities come first; the three added below all use PNG subformat
                // and compression and differ only in pixel format.
                base.prepareCapabilities();

                Capabilities.Add(new DRAROVEL_LayerPixelSubFormat(
                            DRAROVEL_PixelFormat.RGB,
                            false,
                            DRAROVEL_PixelSubFormat.PNG,
                            DRAROVEL_CompressionType.PNG,
                            0
                       ));
                Capabilities.Add(new DRAROVEL_LayerPixelSubFormat(
                            DRAROVEL_PixelFormat.Bit8,
                            false,
                            DRAROVEL_PixelSubFormat.PNG,
                            DRAROVEL_CompressionType.PNG,
                            0
                       ));
                Capabilities.Add(new DRAROVEL_LayerPixelSubFormat(
                            DRAROVEL_PixelFormat.ARGB,
                            false,
                            DRAROVEL_PixelSubFormat.PNG,
                            DRAROVEL_CompressionType.PNG,
                            0
                       ));
            }

            /// <inheritdoc/>
            protected internal override void doDestroy( )
            {
                // Starts as null because the finally block refers to it even when saving never
                // gets as far as creating it.
                DRAROVEL_MemoryStream ms = null;
                try
                {
                    if (FIsNew && FCanSave)
                    {
                        try
                        {
                            fileStream = new DRAROVEL_FileStream(
                                Path,
                                FILE_MODE_CREATE
                            );
                            ms = new DRAROVEL_MemoryStream();

                            // Unlocking matches the LockPixels call in Write before the bitmap is
                            // encoded into the memory stream.
                            FBitmap.UnlockPixels();
                            FBitmap.SaveToStream(ms, FSubFormat.PixelFormat, FSubFormat.Subformat, CompressionLevel);
                            // Only the first Size() bytes of the stream's buffer are written to
                            // the file.
                            ms.Position = 0;
                            long size = ms.Size();
                            byte[] buf = ms.Memory;
                            fileStream.Write(buf, (int)size);
                        }
                        catch (Exception ) // too big image
                        {
                            // Any failure while creating, encoding or writing the file is reported
                            // as an image-too-big error.
                            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_IMAGETOBIG), "", 0);
                        }
                    }
                }
                finally
                {
                    object obj;
                    // The streams are released only on the path that created them; the bitmap is
                    // released in every case. base.doDestroy runs last.
                    if (FIsNew && FCanSave)
                    {
                        obj = ms;
                        // FreeObject takes a ref object, so each field goes through obj and is
                        // cast back to receive whatever FreeObject leaves there.
                        LorlaRel.RTL.__Global.FreeObject( ref obj);
                        ms = (DRAROVEL_MemoryStream)obj;
                        obj = fileStream;
                        LorlaRel.RTL.__Global.FreeObject( ref obj);
                        fileStream = (DRAROVEL_FileStream)obj;
                    }
                    obj = FBitmap;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    FBitmap = (DRAROVEL_Bitmap)obj;
                    base.doDestroy();
                }

            }
         #endregion

        #region Constructors

            /// <summary>
            /// Default constructor for this class.
            /// </summary>
            public DRAROVEL_FilePNG():base(){}

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="_path">
            /// path of the new file
            /// </param>
            /// <param name="_ext">
            /// extent of new layer
            /// </param>
            /// <param name="_width">
            /// width of new layer
            /// </param>
            /// <param name="_height">
            /// height of new layer
            /// </param>
            /// <param name="_subformat">
            /// image subformat
            /// </param>
            /// <param name="_ppi">
            /// ppi (dots per inch) parameter
            /// </param>
            /// <param name="_cs">
            /// coordinate system of the layer extent
            /// </param>
            public DRAROVEL_FilePNG( string _path, DRAROVEL_Extent _ext,
                                 int _width, int _height,
                                 DRAROVEL_LayerPixelSubFormat _subformat,
                                 int _ppi,
                                 DRAROVEL_CSCoordinateSystem _cs ) :
                base( _path, _ext, _width, _height, _subformat, _ppi, _cs )
            {
                FIsNew = true;
                FCanSave = true;

                // The pixel format comes from the requested subformat, and doDestroy later encodes
                // with FSubFormat.
                FPixelFormat = _subformat.PixelFormat;
                // A georeferencing world file with the ".pgw" extension is written for the extent
                // and coordinate system at construction time, before any pixels exist.
                writeWorldFile(
                    _ext,
                    ".pgw",
                    _cs
                );
                FBitmap = new DRAROVEL_Bitmap(_width, _height);
                // A null buffer makes the first Write lock the bitmap's pixels.
                FPixels = null;
            }
        #endregion Constructors

        #region Abstract implementation

            /// <inheritdoc/>
            /// <exception cref="EGIS_Exception">
            /// image is too big
            /// </exception>
            public override void Write( int _x, int _y, int[] _pixels, DRAROVEL_PixelFormat _pformat, int _width, int _height )
            {
                // lock bits of bitmap
                if ( FPixels == null )
                {
                    try
                    {
                        // Locking fills FPixels with the bitmap's pixel buffer, and later calls
                        // reuse that buffer.
                        FBitmap.LockPixels( ref FPixels, true );
                    }
                    catch (System.Exception) // too big image
                    {
                        // With saving disabled, doDestroy only frees the bitmap and writes no
                        // file.
                        FCanSave = false;
                        // free bitmap in destroy
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_IMAGETOBIG), "", 0);
                    }
                }

                #region width and height calculation
                    int widthToCopy;

                    // Clips the block to the right edge: with Width 100, _x 90 and _width 20, only
                    // 10 pixels per row are copied.
                    if (( _x + _width ) > Width)
                      widthToCopy = Width - _x;
                    else
                      widthToCopy = _width;

                    int heightToCopy;

                    // Clips the block to the bottom edge in the same way, using Height and _y.
                    if ((_y + _height) > Height)
                      heightToCopy = Height - _y;
                    else
                      heightToCopy = _height;
                #endregion

                #region image fullscreen

                    // If the source rows span the whole image width, source and target rows line
                    // up, so the block is copied in one contiguous run.
                    if ( widthToCopy == Width && widthToCopy == _width )
                    {
                        // With Width 100, _y 5 and heightToCopy 3, the copy starts at element 500
                        // of FPixels and moves 300 elements, one per pixel.
                        int fromOffset = _y * widthToCopy;
                        int bytesToCopy = widthToCopy * heightToCopy;

                        Array.Copy( _pixels, 0, FPixels, fromOffset, bytesToCopy );
                    }

                #endregion
                #region line-by-line copy
                    else
                    {
                        int lastRow ;
                        int row;
                        int fromOff;
                        int toOff;

                        // If heightToCopy is zero or negative, lastRow is below zero and no rows
                        // are copied.
                        lastRow = heightToCopy - 1;
                        row = 0;
                        if ( row <= lastRow )
                          do
                          {
                              // The source row stride is _width and the target stride is Width;
                              // with Width 100, _x 10 and _y 2, row 1 is read from offset _width
                              // and written at offset 310.
                              fromOff = row * _width;
                              toOff   = ( _y + row ) * Width + _x;
                              Array.Copy( _pixels, fromOff, FPixels, toOff, widthToCopy );
                              row++;
                          }
                          while ( row != lastRow + 1 );
                    }
                #endregion
            }
        #endregion

        #region MetaClass Overrides

        /// <inheritdoc/>
        public override DRAROVEL_FilePixel.MetaClass GetMetaClass()
        {
            // Returns the shared singleton rather than creating a new metaclass.
            return DRAROVEL_FilePNG.MetaClass.Instance;
        }

        /// <summary>
        /// MetaClass.
        /// </summary>
        public new class MetaClass : DRAROVEL_FilePixel.MetaClass
        {

            /// <summary>
            /// Singleton access.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Construction interlock, prevent external instances.
            /// </summary>
            protected internal MetaClass()
            {

            }

            /// <summary>
            /// Always return type of current class.
            /// </summary>
            /// <returns>
            /// Actual type.
            /// </returns>
            public override System.Type ActualType()
            {
                // Reports the PNG driver type even when reached through a base-class reference.
                return typeof(DRAROVEL_FilePNG);
            }

            /// <inheritdoc/>
            public override object @new()
            {
                // Creates an instance with the default constructor, which skips the new-file
                // setup, so FIsNew stays false and doDestroy saves nothing.
                return new DRAROVEL_FilePNG();
            }

            /// <inheritdoc/>
            public override object @new(
                string _path    ,
                DRAROVEL_Extent _ext,
                int _width     ,
                int _height    ,
                DRAROVEL_LayerPixelSubFormat _subformat,
                int _ppi,
                DRAROVEL_CSCoordinateSystem _cs
            )
            {
                // Passes every argument to the creating constructor, so the new instance is marked
                // new and savable and writes its world file at once.
                return new DRAROVEL_FilePNG (
                    _path,
                    _ext,
                    _width,
                    _height,
                    _subformat,
                    _ppi,
                    _cs
                );
            }

        }
    #endregion


    }
    #endregion
}
