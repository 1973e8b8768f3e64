/*
 * Opens an SDTS transfer as a pixel layer that draws its raster values as a 24-bit colored grid.
 * setUp opens the transfer and calls readLayer for each raster layer in it. readLayer keeps the
 * raster reader in poRL, copies size, scale, value range, fill value and extent from it, picks a
 * coordinate system from the transfer's XREF record and runs the base pixel setup. getLine then
 * reads rows through poRL and turns each sample into B, G, R bytes, using the color ramp or the
 * no-data color. PreRecognize opens a path only to look for a raster layer, and doDestroy frees
 * oTransfer and poRL.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    using LorlaRel.RENNORIX;


    /// <summary>
    /// Class for SDTS Layers.
    /// </summary>
    public class DRAROVEL_LayerSDTS_RPE : DRAROVEL_LayerPixel
    {
        #region protected

        /// <summary>
        /// SDTS Transfer.
        /// </summary>
        /// <remarks>
        /// Internal use only.
        /// </remarks>
        protected internal DRAROVEL_SDTSTransfer oTransfer ;

        /// <summary>
        /// SDTS Layer readers.
        /// </summary>
        /// <remarks>
        /// Internal use only.
        /// </remarks>
        protected internal DRAROVEL_SDTSRasterReader poRL ;

        /// <summary>
        /// Size in bytes of the pixel type
        /// </summary>
        /// <remarks>
        /// Internal use only.
        /// </remarks>
        protected internal int dataSize;

        #endregion

        #region private

        /// <summary>
        /// Detect projection.
        /// </summary>
        private void detectProjectionInCS(
        )
        {
            // Maps the XREF datum code to a geographic system, falling back to EPSG 4326 for
            // unknown codes, then sets the layer CS from the system name: UTM gives a projected
            // system, GEO the geographic one, and any other name the unknown system.
            DRAROVEL_LayerSDTS_RPE layer = this;
              DRAROVEL_SDTS_XREF xref = oTransfer.XREF;
              DRAROVEL_CSAbstract gcs;

              // set the spatial ref info based on the xref
              //
              if (xref.sDatum == "NAS" ) // NAD27 assumed spheroid
                  gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4267);
              else if (xref.sDatum == "NAX") // NAD83 assumed spheroid
                    gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4269);
              else if (xref.sDatum == "WGC")  // WGS72 Datum -- no assumption.
                    gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4322);
              else if (xref.sDatum == "WGE")  // WGS84 Datum -- no assumption
                    gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4326);
              else
                   // Unknown Datum Type set WGS84
                   gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4326);
              // For UTM the XREF zone is set on the default parameters and also names the system,
              // so zone 15 gives "UTM15"; units are EPSG 9001.
              if ( xref.sSystemName == "UTM" ) 
              {
                        DRAROVEL_CSAbstract prj, unit;
                        prj = __Global.CSProjList().ByEPSG(810063);
                        unit = __Global.CSUnitsList().ByEPSG(9001);

                        DRAROVEL_CSProjParameters parameter = __Global.CSProjectedCoordinateSystemList().DefaultParams( 810063 );
                        parameter.Zone = xref.nZone;

                        layer.CS = __Global.CSProjectedCoordinateSystemList().Prepare( -1, LorlaRel.RTL.__Global.Format("UTM%d", new object[] { xref.nZone }), gcs.EPSG, unit.EPSG, prj.EPSG, parameter );
              }
              else if (xref.sSystemName == "GEO" ) 
                  layer.CS = __Global.CSGeographicCoordinateSystemList().ByEPSG(gcs.EPSG);
              else
                   layer.CS = __Global.CSUnknownCoordinateSystem();
        }

        /// <summary>
        /// Read layer.
        /// </summary>
        /// <param name="_nLayer">Index of the raster layer in the transfer.</param>
        private void readLayer(
           int _nLayer
        )
        {
            // Fills the grid fields from one raster layer of the open transfer; oTransfer must
            // already be open.
            DRAROVEL_LayerSDTS_RPE layer = this;
              DRAROVEL_Extent extent = new DRAROVEL_Extent() ;

              try
              {
                  poRL = oTransfer.GetLayerRasterReader(_nLayer);

                  // A missing reader returns quietly, before any field is set, and raises no
                  // error.
                  if (poRL == null)
                      return;

                  FBitHeight = poRL.YSize;
                  FBitWidth = poRL.XSize;

                   // The scale is written straight into scaleX and scaleY through ref parameters.
                   poRL.GetScale(ref scaleX, ref scaleY);

                  FMinZ = (float)poRL.Min;
                  FMaxZ = (float)poRL.Max;
                  // The fill value becomes the no-data value; getLine compares every sample
                  // against it, and it is also stored as GridNoValue.
                  FNoDataValue = (float)poRL.Fill;
                  // getLine treats 2 as 16-bit integers and any other value as 32-bit floats, and
                  // steps through a row by this many bytes per sample.
                  dataSize = poRL.GetRasterType();

                  Params.Pixel.GridNoValue = FNoDataValue;

                  // The four bounds are filled by ref on a local extent, which is then assigned to
                  // the layer as a whole.
                  poRL.GetExtent(ref extent.XMin, ref extent.YMin, ref extent.XMax, ref extent.YMax);
                  layer.Extent = extent;

                  IsGridImage = true; // do RenderAsGrid
                  FAntialias = true;   // do smooth

                  // Output lines hold 3 bytes per pixel, so a raster 1000 pixels wide gives
                  // 3000-byte lines; getLine relies on this when it divides byte counts by 3.
                  realBitCount = 24;
                  realLineWidth = FBitWidth * 3;
                  intLineWidth = realLineWidth;

                  redTransp[0] = 1 ;
                  greenTransp[0] = 1;
                  blueTransp[0] = 1;

                  detectProjectionInCS();

                  // The base setup is called again here, after the raster fields and CS are set,
                  // though setUp already called it once.
                  base.setUp();

                  if (__Global.SafeFileExists(this.Path))
                      FAge = __Global.GisFileAge(this.Path);
                  // For a 1000 by 800 grid the second line reads "1000 x 800".
                  FFileInfo = LorlaRel.RTL.__Global.Format("SDTS (The Spatial Data Transfer Standard ) DEM Layer\r\n%d x %d", new object[]{FBitWidth, FBitHeight});
              }
              catch (System.Exception)
              {               
                // Any failure while reading, including in the CS lookup or base setup, becomes a
                // file-read EGIS_Exception with the path; the original exception is not kept.
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), this.Path, 0);
              }
        }

        #endregion

        protected internal override void  setUp(
        )
        {
            DRAROVEL_LayerSDTS_RPE layer = this;
              base.setUp();
              oTransfer = new DRAROVEL_SDTSTransfer(); 
       
              // If Open fails nothing is read and no exception is raised; the layer keeps only
              // what base.setUp gave it.
              if (oTransfer.Open(this.Path)) 
              {

                  // Loop over all the layers in the file adding a new pixel
                  // layer for each.
                  for (int iLayer = 0; iLayer <= oTransfer.LayerCount - 1; iLayer ++) 
                  {
                      // Each raster layer read overwrites poRL and the same grid fields, so with
                      // several raster layers the last one read is the one kept.
                      if (oTransfer.GetLayerType(iLayer) != DRAROVEL_SDTSLayerType.Raster ) // ignore other layers
                          continue;
                      layer.readLayer( iLayer );
                  }
              }

               if (__Global.SafeFileExists(this.Path))
                   FAge = __Global.GisFileAge(this.Path);
        }

        /// <summary>
        /// Writes _bytes bytes of BGR pixels for row _linenr into _buffer from _offset; _start and
        /// _bytes count output bytes and are divided by 3 to get a pixel column and a pixel count,
        /// and _bytes is what is always returned.
        /// </summary>
        protected internal override int getLine(
           byte[] _buffer,
           int  _offset,
           int  _linenr,
           int  _start,
           int  _bytes
        )
        {
                DRAROVEL_LayerSDTS_RPE layer = this;
              int i, j, xEnd, bytesReaded, iActualWidth;
              byte[] buffer = null;
              short iTemp;
              int index;
              float rTemp ;
              DRAROVEL_Color cl;

              try
              {
                  bytesReaded = _bytes;
                  // For example, _start 30 and _bytes 60 give pixel column 10 and 20 pixels.
                  iActualWidth = _bytes / 3;
                  xEnd = _start / 3;
                  iTemp = 0;
                  rTemp = 0;
                  // Rows at or beyond FBitHeight leave _buffer untouched but still report _bytes
                  // as read.
                  if (_linenr >= FBitHeight)
                      return bytesReaded ;					// actual row does not exist

                  int pixBufferPos = 0;

                  // The source byte index of column xEnd in the returned row is xEnd * dataSize.
                  poRL.GetBlock(xEnd, _linenr, ref buffer) ;

                  if (dataSize == 2)
                  { // Short
                      index = xEnd * dataSize;

                      // The loop writes iActualWidth - 1 pixels: with 20 pixels from column 10,
                      // columns 10 to 28 are written here and the 20th slot after the branches.
                      for (i = xEnd; i <= xEnd + iActualWidth - 2; i ++)
                      {                  
                          iTemp = System.BitConverter.ToInt16(buffer, index);

                          // A sample equal to the no-data value gets colorNoData and sets
                          // makeTransparent; any other sample is colored through GetColorRamp.
                          if (iTemp == FNoDataValue) 
                          {
                              _buffer[_offset + pixBufferPos + 0] = layer.colorNoData.B;
                              _buffer[_offset + pixBufferPos + 1] = layer.colorNoData.G;        
                              _buffer[_offset + pixBufferPos + 2] = layer.colorNoData.R;   
                              makeTransparent = true;
                          }
                          else
                          {
                              cl = layer.GetColorRamp(iTemp);

                              _buffer[_offset + pixBufferPos + 0] = cl.B;
                              _buffer[_offset + pixBufferPos + 1] = cl.G;        
                              _buffer[_offset + pixBufferPos + 2] = cl.R;  
                          }

                          index += dataSize;
                          pixBufferPos += 3;
                      }
                      // cl is taken again from the last sample read, and that color fills the
                      // final slot; if iActualWidth is 1 the loop never runs and the initial 0 is
                      // used.
                      if (iTemp == FNoDataValue)
                      {
                          makeTransparent = true;
                          cl = layer.colorNoData;    
                      }
                      else
                      {
                          cl = layer.GetColorRamp(iTemp);
                      }
                  }
                  else
                  { // Float
                      // Same steps as the integer branch, reading 4-byte floats for any dataSize
                      // other than 2.
                      index = xEnd * dataSize;
                      for (i = xEnd; i <= xEnd + iActualWidth - 2; i ++)
                      {                  
                          rTemp = System.BitConverter.ToSingle(buffer, index);
                      if (rTemp == FNoDataValue) 
                      {
                              _buffer[_offset + pixBufferPos + 0] = layer.colorNoData.B;
                              _buffer[_offset + pixBufferPos + 1] = layer.colorNoData.G;        
                              _buffer[_offset + pixBufferPos + 2] = layer.colorNoData.R;   
                              makeTransparent = true;
                      }
                      else
                      {
                          cl = layer.GetColorRamp(rTemp);

                              _buffer[_offset + pixBufferPos + 0] = cl.B;
                              _buffer[_offset + pixBufferPos + 1] = cl.G;        
                              _buffer[_offset + pixBufferPos + 2] = cl.R;                  
                      }

                          index += dataSize;
                          pixBufferPos += 3;
                      }
                      if (rTemp == FNoDataValue)
                      {
                          makeTransparent = true;
                          cl = layer.colorNoData;     
                      }
                      else
                      {
                          cl = layer.GetColorRamp(rTemp);
                      }
                  }

                  // The last pixel is written in B, G, R order, as in the loop.
                  _buffer[_offset + pixBufferPos + 0] = cl.B;
                  _buffer[_offset + pixBufferPos + 1] = cl.G;        
                  _buffer[_offset + pixBufferPos + 2] = cl.R;  
          }
              catch (System.Exception)
              {               
                // Any failure while reading or writing the row becomes a file-read EGIS_Exception
                // with the path.
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), this.Path, 0);
          }
              return bytesReaded ;
        }

        /// <summary>
        /// Destroy internal objects.
        /// </summary>
        protected internal override void  doDestroy(
        )
        {
            // Frees the transfer and the raster reader when they are set, then calls Dormant and
            // base.doDestroy, in that order.
            object _transfer;
            if (this.oTransfer != null)
            {
                _transfer = oTransfer;
                LorlaRel.RTL.__Global.FreeObject( ref _transfer);
                oTransfer = (DRAROVEL_SDTSTransfer)_transfer;
            }
            object _rasterReader;
            if (this.poRL != null)
            {
                _rasterReader = poRL;
                LorlaRel.RTL.__Global.FreeObject( ref _rasterReader);
                poRL = (DRAROVEL_SDTSRasterReader)_rasterReader;
            }
   
            Dormant();

            base.doDestroy();

        }

        //--------------------------------------------------------------------------
        // Constructors and destructors
        //--------------------------------------------------------------------------

        /// <summary>
        /// Class constructor.
        /// </summary>
        public DRAROVEL_LayerSDTS_RPE(
        )
        {
            // Adds File to the inherited sub-type flags.
            FSubType |= DRAROVEL_SubTypes.File;
              FIsNativeGridImage = true ;  // no need to recalculate statistics
        }

        /// <inheritdoc />
        public override bool PreRecognize(
           string _path,
           ref string _new_path
        )
        {

            int i;
            bool result = false;

            // oTransfer serves here as a scratch reference and is freed in finally, so a transfer
            // opened by setUp must not be held in that field when PreRecognize runs on the same
            // object.
            oTransfer = new DRAROVEL_SDTSTransfer();
                try
                {
                    if (oTransfer.Open(_path))
                    {
                        // result becomes true if any layer is raster; the loop doesn't stop at the
                        // first match.
                        for (i = 0; i <= oTransfer.LayerCount - 1; i++)
                        {
                            // Only recognize file for raster layers
                            if (oTransfer.GetLayerType( i ) == DRAROVEL_SDTSLayerType.Raster)
                                result = true ;
                        }
                    }
                }
                finally
                {
                    object _transfer = oTransfer ;
                    LorlaRel.RTL.__Global.FreeObject( ref _transfer );
                    oTransfer = (DRAROVEL_SDTSTransfer)_transfer;
                }

            // Both the base check and a raster layer are needed; the base check is still called
            // when no raster layer was found.
            return base.PreRecognize( _path, ref _new_path ) && result ; 
        }

        /// <summary>
        /// Overriden version to return metaclass.
        /// </summary>
        /// <returns>
        /// DRAROVEL_Layer.MetaClass
        /// </returns>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            // Returns the shared singleton used to create layers of this type.
            return MetaClass.Instance;
        }

        #region metaclass

        /// <summary>
        /// Internal class responsible for handling all fields related to class type.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
        {
            /// <summary>Instance</summary>
            public readonly static MetaClass Instance = new MetaClass();

            /// <summary>
            /// Protected constructor.
            /// </summary>
            protected internal MetaClass() : base() 
            {
            }

            /// <summary>
            /// Internal mechanism to create a object with automatic type recognition.
            /// </summary>
            /// <returns>
            /// Object of type ensured by DRAROVEL_Object.GetMetaClass
            /// </returns>
            public override Type ActualType()
            {
                // Lets the layer factory learn the concrete class behind this metaclass.
                return typeof(DRAROVEL_LayerSDTS_RPE);
            }

            /// <summary>
            /// Allocate a new object of type ensured by DRAROVEL_Object.GetMetaClass method.
            /// </summary>
            /// <returns>
            /// Object of type ensured by DRAROVEL_Object.GetMetaClass
            /// </returns>
            public override object @new()
            {
                // Each call creates a new, not yet opened layer.
                return new DRAROVEL_LayerSDTS_RPE();
            }
        }

        #endregion

    }
}
