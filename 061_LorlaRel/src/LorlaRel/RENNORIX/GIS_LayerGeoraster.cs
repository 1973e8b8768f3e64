/*
 * Presents an Oracle Georaster table as one pixel layer made of one sub-layer per raster id. setUp
 * on the parent reads the "Layer" SQL parameter, split on ';', into a table name and an optional
 * where filter. It opens the reader fully to list the raster ids, then builds a
 * DRAROVEL_LayerGeorasterSub for each id, restricted by a RASTERID filter, and merges their
 * extents and CS into the parent. Drawing, grid, bitmap and locate calls on the parent go to the
 * sub-layers that overlap the viewer's visible extent. Each sub-layer opens its own reader and
 * walks the raster block by block with SetScope, MoveFirst, Eof and MoveNext. For each block it
 * swaps FExtent or FProjectedExtent to that block's CellExtent, calls the inherited pixel routine,
 * and then restores the saved extents. DRAROVEL_LayerGeorasterOci adds an OCI connection object
 * that the layer creates and frees, and Unit_GisLayerGeorasterOci registers that class.
 */
using System;
using System.Drawing;
using System.IO;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Oracle Georaster Layer.
    /// </summary>
    public class DRAROVEL_LayerGeoraster : DRAROVEL_LayerPixelSqlAbstract
    {
        /// <summary>
        /// Backing field for the SQLPath property.
        /// </summary>
        internal string sqlPath;
        /// <summary>
        /// Backing field for the WhereFilter property; the reader's own WhereFilter is a separate
        /// value set by macroParseConfig and by the parent for each sub-layer.
        /// </summary>
        internal string whereFilter;
        /// <summary>
        /// Reader for this layer's georaster table, created in the constructor for every instance,
        /// sub-layers included, and freed in doDestroy. The parent uses it to list raster ids; each
        /// sub-layer uses its own instance to read blocks.
        /// </summary>
        internal DRAROVEL_FileGeoraster oGeoraster;
      protected internal override void setUp()
         {
            DRAROVEL_LayerGeoraster layer = this;

            __Global.EnableEnterprise(this);
            try
            {
               // Must come before OpenFull, because it gives the reader its Db, SQLParameters,
               // TableName and WhereFilter.
               layer.macroParseConfig(); // extract table name
               oGeoraster.OpenFull();
               // The list is created only when it does not exist yet.
               if (layer.SubLayers == null)
                  layer.SubLayers = new TObjectList<DRAROVEL_LayerAbstract>(false);

                   // The extent starts inverted (minimum at +1.7e308, maximum at -1.7e308), so the
                   // first real extent merged in replaces every side.
                   FExtent.XMin = 1.7e+308;
                   FExtent.YMin = 1.7e+308;
                   FExtent.XMax = -1.7e+308;
                   FExtent.YMax = -1.7e+308;

                    // One sub-layer per raster id; an empty id list leaves the layer with no
                    // sub-layers.
                    for (int i=0; i<=oGeoraster.RasterIdList.Count-1; i++) {
                      global::Internal.DRAROVEL_LayerGeorasterSub raster_layer;
                      raster_layer = new global::Internal.DRAROVEL_LayerGeorasterSub();
                      try
                      {
                        raster_layer.oParentLayer= this;
                        raster_layer.Path= "";
                        // Gives each sub-layer a distinct name, e.g. parent "dem" and raster id
                        // "12" give "dem;RASTERID=12".
                        raster_layer.Name= layer.Name + ";RASTERID=" + oGeoraster.RasterIdList[i];
                        raster_layer.Caption= oGeoraster.RasterIdList[i];
                        // Limits the sub-layer's reader to one raster, e.g. column IMG and id 12
                        // give "T.IMG.RASTERID=12"; the sub-layer's setUp does not overwrite this
                        // filter.
                        raster_layer.oGeoraster.WhereFilter= LorlaRel.RTL.__Global.Format(
                                                  "T.%s.RASTERID=%s", 
                                                  new Object[]{ oGeoraster.ColumnName , oGeoraster.RasterIdList[i] } );
                        // The sub-layer reuses the parent's connection object instead of opening
                        // its own.
                        raster_layer.oGisDb= oGisDb;

                        // Parameters are copied before setUp so the sub-layer is prepared with the
                        // parent's rendering settings.
                        raster_layer.Params.Assign(layer.Params);

                        // The sub-layer's setUp reads oParentLayer.FSQLParameters and
                        // oParentLayer.oGeoraster.TableName, so oParentLayer must be assigned
                        // first, as it is above.
                        raster_layer.setUp(); // subLayers construct entire image

                        layer.SubLayers.Add( raster_layer );
                        // Each successful sub-layer overwrites the CS, so after the loop the
                        // parent carries the CS of the last one set up.
                        layer.CS = raster_layer.CS; // the same cs as subLayer  
                        // Grows the parent's 3D extent to cover every sub-layer set up so far,
                        // including the z range of grid rasters.
                        layer.Extent3D = __Global.GisMaxExtent3D
                                       ( raster_layer.Extent3D , layer.Extent3D );
                     }
                     catch (Exception)
                     {
                      // A sub-layer that fails is freed and not added, and the exception is
                      // swallowed, so one bad raster id does not stop the other sub-layers from
                      // loading.
                      Object vem;
                       vem = raster_layer;
                       LorlaRel.RTL.__Global.FreeObject( ref vem );
                       raster_layer = (global::Internal.DRAROVEL_LayerGeorasterSub)vem;
                     }
                   }  

                   
                   // Runs the pixel-layer setup only after all sub-layers exist and the parameters
                   // hold their final values.
                   base.setUp(); // calculate extent; layer params now has proper values
                   FFileInfo = "Oracle Georaster Dataset";
                  }
                  catch (Exception e)
                  {
                   // Any failure is rethrown as an EGIS_Exception whose detail is "<table or safe
                   // path>; <original message>". The table name is used when Path is empty,
                   // otherwise the path is passed through GetSafeSQLPath.
                   if (layer.Path == "")
                      throw new EGIS_Exception(
                           __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR), 
                           LorlaRel.RTL.__Global.Format ( "%s; %s" , new Object [] {oGeoraster.TableName, e.Message  } ), 0 );
                   else
                      throw new EGIS_Exception(
                           __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR), 
                           LorlaRel.RTL.__Global.Format ( "%s; %s", new Object [] {__Global.GetSafeSQLPath( layer.Path  ) , e.Message  } ), 0 ) ;
               }
         }

       /// <summary>
       /// Here base is DRAROVEL_LayerPixelSqlAbstract, so a sub-layer calling this reaches the
       /// plain pixel-layer setup without running DRAROVEL_LayerGeoraster.setUp, which would build
       /// sub-layers again.
       /// </summary>
       protected internal void setUpInternal2()
         {
         base.setUp(); // calculate extent; layer params now has proper values
        }

       /// <summary>
       /// Opens the connection, hands the reader the database and SQL parameters, then tokenizes
       /// the "Layer" parameter on ';'. Token 0 becomes TableName and token 1 becomes WhereFilter;
       /// extra tokens are ignored. For example "RASTERS;T.IMG.RASTERID&gt;0" gives table RASTERS
       /// with filter "T.IMG.RASTERID&gt;0". With no tokens both values keep their previous
       /// contents.
       /// </summary>
       protected internal void macroParseConfig ()
        {

          initializeConnect(false);

          DRAROVEL_LayerGeoraster layer= this;
          oGeoraster.Db = oGisDb;

          oGeoraster.SQLParameters = FSQLParameters;
          String config = __Global.ParamString( FSQLParameters.get_Values( "Layer" ), Name );

          DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer ( );
           try
            {
             tkn.ExecuteEx( config , ';' );

              if ( tkn.Result.Count>0 ) oGeoraster.TableName= tkn.Result[0];
              if ( tkn.Result.Count>1 ) oGeoraster.WhereFilter= tkn.Result[1];
               

           }
           finally
           {
            // The tokenizer is freed in finally, so it is released even when tokenizing throws.
            Object vtkn = tkn;
            LorlaRel.RTL.__Global.FreeObject( ref vtkn );
            tkn = (DRAROVEL_Tokenizer)vtkn;
           }

           
        }
        

        /// <inheritdoc/>
       protected internal override void doDestroy()
         {
         // The reader is freed and the field receives the value FreeObject hands back, before the
         // base teardown runs.
         Object vgeoraster = oGeoraster;
         LorlaRel.RTL.__Global.FreeObject( ref vgeoraster );
         oGeoraster = (DRAROVEL_FileGeoraster)vgeoraster;
         base.doDestroy();
           }


       /// <summary>
       /// Calls the pixel-layer GetBitmap directly, skipping the sub-layer fan-out in this class's
       /// override; DRAROVEL_LayerGeorasterSub.GetBitmap uses it once per block.
       /// </summary>
       protected internal bool getBitmapInternal2(
         DRAROVEL_Extent _extent,
         int[]    _bitmap,
         int      _width,
         int      _height 
         )
         {

         return base.GetBitmap(  _extent,
                                _bitmap,
                                _width,
                                _height  
                                );
        }


       /// <summary>
       /// Gives direct access to the pixel-layer GetGrid, bypassing the fan-out override in this
       /// class.
       /// </summary>
       protected internal bool getGrid2(
         DRAROVEL_Extent _extent,
         float[][]    _grid 
         )
         {
         return base.GetGrid( _extent, _grid);
         }

       /// <summary>
       /// Reaches the pixel-layer getGridData from a sub-layer, whose own getGridData override
       /// calls this once per block.
       /// </summary>
       protected internal bool getGridDataEx(
         DRAROVEL_Extent _extent,
         float[][]    _grid 
         )
         {
         return base.getGridData ( _extent, _grid);
         }

         /// <inheritdoc/>
        public DRAROVEL_LayerGeoraster() 
            :base()
        {
            // Sets bit 1 of the subtype to mark the layer as a pixel layer; other bits are kept.
            FSubType |= 1; // this is an image; mark as Pixel

            // The reader is bound to its owning layer; sub-layers inherit this constructor, so
            // each one gets its own reader.
            oGeoraster = new DRAROVEL_FileGeoraster( this );
        }

        // Draw the layer
        #region DrawEx
        /// <inheritdoc/>
        public override bool DrawEx(
            DRAROVEL_Extent _extent
        )
        {
            DRAROVEL_LayerGeoraster layer = this;

            global::Internal.DRAROVEL_LayerGeorasterSub raster_layer ;
            // An invisible layer returns false at once; a visible layer with no sub-layer list
            // returns true without drawing anything.
            bool result = layer.IsVisible(_extent);

            if (!result)
                return result;

            if (layer.SubLayers == null)
                return result;

             for ( int i=0; i<=layer.SubLayers.Count-1; i++) {
                // The sub-layer gets the parent's viewer before anything that uses the viewer is
                // called on it.
                raster_layer = (Object)layer.SubLayers[i] as global::Internal.DRAROVEL_LayerGeorasterSub;
                raster_layer.FViewer = layer.Viewer;
                if (!raster_layer.Active)
                continue;

                // The projected extent is recalculated before the overlap test, so a change in the
                // viewer CS is taken into account.
                raster_layer.RecalcProjectedExtent();
                // Only the intersection of the visible extent and the sub-layer's projected extent
                // is passed down, so each sub-layer draws just its part of the view.
                if (__Global.GisIsCommonExtent(layer.Viewer.Ref.VisibleExtent, raster_layer.ProjectedExtent)) 
                raster_layer.DrawEx(__Global.GisCommonExtent(layer.Viewer.Ref.VisibleExtent, raster_layer.ProjectedExtent));
          }

          // Once the layer is visible the result is true, whatever the sub-layers returned.
          result = true;
          return result;
        }

        /// <summary>
        /// Plain pixel-layer draw without the fan-out; the sub-layer's DrawEx calls this.
        /// </summary>
        public bool DrawEx2(
                                 DRAROVEL_Extent _extent /* Viewport extent */
                                )
        {
           return base.DrawEx( _extent );
        }

        #endregion // DrawEx

        /// <inheritdoc/>
        public override bool GetGrid
         (
             DRAROVEL_Extent _extent,
             float[][] _grid
         )
        {
            DRAROVEL_LayerGeoraster layer = this;

             global::Internal.DRAROVEL_LayerGeorasterSub    raster_layer ;
             bool    visible_idx ;
                bool result = false;

                  if (layer.SubLayers == null)
                  return result  ;

                  for ( int i=0; i<=layer.SubLayers.Count-1; i++) {
                    raster_layer = (Object)layer.SubLayers[i] as global::Internal.DRAROVEL_LayerGeorasterSub ;
                    raster_layer.FViewer= layer.Viewer;
                    // Sub-layers outside the viewer's visible extent are skipped; a null Viewer is
                    // not checked here, unlike in LocateEx.
                    if (!__Global.GisIsCommonExtent(layer.Viewer.Ref.VisibleExtent, raster_layer.ProjectedExtent))
                      continue ;

                    // Only sub-layers whose data is a real grid fill the float grid; image
                    // sub-layers are left out.
                    if (raster_layer.IsGridImage) { // only true grid should be draw as a grid
                       visible_idx = raster_layer.GetGrid( _extent, _grid );
                       // Acts as a running OR over the sub-layers: once any call returns true the
                       // result stays true. For example false, true, false gives true.
                       result = !result ? visible_idx : true;
                      }

                  }

          return result;

        }

        
        /// <inheritdoc/>
         public override bool LocateEx(
             DRAROVEL_Point _ptg,
             ref DRAROVEL_Color _rgbMapped,
             ref Double[] _nativesVals,
             ref Boolean _transparency,
             Double _pixelsize
         )
        {
            DRAROVEL_LayerGeoraster layer = this;

            global::Internal.DRAROVEL_LayerGeorasterSub    raster_layer ;
            DRAROVEL_Point ptg ;
                bool result = false;

            // The point is unprojected into the layer's CS and tested against the layer extent; a
            // point outside the extent returns false without asking any sub-layer.
            ptg= Unproject( _ptg );
           if (
            (ptg.X < layer.Extent.XMin)
            || (ptg.X > layer.Extent.XMax)
            || (ptg.Y < layer.Extent.YMin)
            || (ptg.Y > layer.Extent.YMax))
                  return  result  ;

                  if (layer.SubLayers == null)
                  return result  ;

                 for ( int i=0; i<=layer.SubLayers.Count-1; i++) {
                    raster_layer = (Object)layer.SubLayers[i] as global::Internal.DRAROVEL_LayerGeorasterSub ;

                    raster_layer.FViewer= layer.Viewer;
                    // The visibility filter applies only when a viewer is attached; without one
                    // every sub-layer is tried.
                    if ((layer.Viewer != null)&&
                    (!__Global.GisIsCommonExtent(layer.Viewer.Ref.VisibleExtent, raster_layer.ProjectedExtent)))
                      continue ;
                      // The first visible sub-layer that hits gives the answer; later sub-layers
                      // are not tested.
                      result= raster_layer.LocateEx( _ptg , ref _rgbMapped , ref _nativesVals , ref _transparency , _pixelsize );
                      if (result) break;
                  }

          return result;
        }
    
    
    /// <inheritdoc/>
        public override bool GetBitmap(
             DRAROVEL_Extent _extent,
             int[]         _bitmap,
             int           _width,
             int           _height
         )
        {
            DRAROVEL_LayerGeoraster layer = this;

            global::Internal.DRAROVEL_LayerGeorasterSub    raster_layer ;
            bool    visible_idx ;
                bool result = false;

          // With no sub-layer list the result is false and the bitmap is left untouched.
          if (layer.SubLayers == null)
                  return  result;

                   for ( int i=0; i<=layer.SubLayers.Count-1; i++) {
                    raster_layer = (Object)layer.SubLayers[i] as global::Internal.DRAROVEL_LayerGeorasterSub ;
                    raster_layer.FViewer= layer.Viewer;
                    // Sub-layers that do not overlap the viewer's visible extent are skipped, so
                    // they never write into the bitmap.
                    if (!__Global.GisIsCommonExtent(layer.Viewer.Ref.VisibleExtent, raster_layer.ProjectedExtent))
                      continue ;

                       visible_idx =  raster_layer.GetBitmap(  _extent,
                                 _bitmap,
                                 _width,
                                 _height  ) ;
                       // Running OR as in GetGrid: true if at least one sub-layer reported
                       // drawing.
                       result = !result ? visible_idx : true;
                  }


          return result  ;
        }

    /// <summary>
    /// Recognizes a path as this layer type when its "Storage" SQL parameter compares equal, via
    /// CompareText, to "OracleGeoraster"; _new_path is not changed.
    /// </summary>
    public override bool PreRecognize( String _path, ref String _new_path )
         {
         String stype = null;
         __Global.GetSQLParamFromPath( _path, "Storage", ref stype);
         bool result = LorlaRel.RTL.__Global.CompareText( stype, "OracleGeoraster") == 0;
         return result;
         }

        /// <inheritdoc/>
       public override LorlaRel.RTL.TList<DRAROVEL_LayerInfo> GetAvailableLayers()
         {
         // The configuration is parsed first so that the reader has a connection and table before
         // it lists layers.
         this.macroParseConfig();
         LorlaRel.RTL.TList<DRAROVEL_LayerInfo> result = oGeoraster.GetAvailableLayers();
         return result;
         }

        public String SQLPath
         {
          get { return sqlPath ; }
            set { sqlPath = value; }
         }

        public String WhereFilter
         {
          get { return whereFilter ; }
            set { whereFilter = value; }
         }



        
        new public class MetaClass : DRAROVEL_LayerPixelSqlAbstract.MetaClass
        {
            #region Initialization
            
            public static readonly DRAROVEL_LayerGeoraster.MetaClass Instance = new DRAROVEL_LayerGeoraster.MetaClass();
            
            static MetaClass()
            {
            }
            
            protected internal MetaClass()
            {
            }
            #endregion
            
            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster);
            }
            
            public override object @new()
            {
                return new LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster();
            }
        }
        
        /// <summary>
        /// Every DRAROVEL_LayerGeoraster returns the same shared MetaClass instance.
        /// </summary>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster.MetaClass.Instance;
        }
        
        
    } 
} // namespace LorlaRel.RENNORIX
namespace Internal
{
    /// <inheritdoc/>
    internal class DRAROVEL_LayerGeorasterSub : LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster
    {

    /// <summary>
    /// Set by the parent before setUp runs; setUp takes the SQL parameters and table name from this
    /// layer rather than from its own fields.
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster oParentLayer;


        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // Only chains to the parent class, whose doDestroy frees this sub-layer's own reader.
            base.doDestroy();
        }
    
    
    
        #region setUp
        /// <inheritdoc/>
        protected internal override void setUp()
        {
            DRAROVEL_LayerGeorasterSub grid_layer= this;


            try
            {

                // Uses the connection object the parent assigned to oGisDb before calling setUp.
                oGeoraster.Db = oGisDb;

                oGeoraster.SQLParameters = oParentLayer.FSQLParameters;

                oGeoraster.TableName = oParentLayer.oGeoraster.TableName;
                // Open, not OpenFull, is used here; the reader keeps the RASTERID filter the
                // parent set, so only this sub-layer's raster is read.
                oGeoraster.Open();

                // The bitmap size in pixels is the raster's column and row count.
                FBitWidth = oGeoraster.RasterColumns;
                FBitHeight = oGeoraster.RasterRows;

                // Multi-band or grid rasters are rendered as 24-bit RGB, so (w*24+7)/8 = 3w bytes
                // per line; for example 1000 columns give 3000 bytes.
                if ( oGeoraster.RasterBands > 1 || oGeoraster.IsGrid ) {
                        realBitCount = 24;
                       realLineWidth = (FBitWidth *realBitCount + 7) / 8;
                       intLineWidth = realLineWidth;
                       }
                else
                   {
                    // A single-band image becomes an 8-bit palette image with (w*8+7)/8 = w bytes
                    // per line and 256 palette entries.
                    realBitCount = 8;  // palette image
                   realLineWidth = (FBitWidth *realBitCount + 7) / 8;
                   colorsNo = (uint)(1 << realBitCount);
                   }
                
                

                grid_layer.IsGridImage = oGeoraster.IsGrid;
                FIsNativeGridImage = oGeoraster.IsGrid;
                FAntialias = grid_layer.IsGridImage;

                // Palette data is expanded to three bytes per output pixel, so intLineWidth is 3w
                // while realLineWidth stays w.
                if  ( (realBitCount==1) || ( realBitCount==4 ) || (realBitCount==8 )) {                                       // if palette ...
                  intLineWidth= FBitWidth *3 ;

                  grid_layer.setBitmapPalette() ;

                  if  ( realBitCount==8 )
                     isGrayScaleImage= true;

                  // colorsNo stays 256 only when the reader fills bitPalette from the raster's
                  // color map; otherwise it becomes 0.
                  if  (oGeoraster.FillColorMap( ref bitPalette ))
                     colorsNo = (uint) (1 << realBitCount);
                     else
                     colorsNo = 0;



                } 
                else
                   intLineWidth= realLineWidth;


                // The description is only generated when FFileInfo is still empty, and it begins
                // with "Grid" or "Image" depending on the raster kind.
                if ( LorlaRel.RTL.__Global.IsStringEmpty( FFileInfo ))
                   {
                   if ( oGeoraster.IsGrid)
                      FFileInfo = LorlaRel.RTL.__Global.Format( "Oracle Georaster Grid Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataType: %s; Compression: %s",
                                    new Object[]{
                                       oGeoraster.RasterColumns, oGeoraster.RasterRows,
                                       oGeoraster.ColumnBlockSize, oGeoraster.RowBlockSize,
                                       oGeoraster.RasterBands,
                                       oGeoraster.CellDepth,
                                       oGeoraster.CompressionType                                       });
                      else
                      FFileInfo = LorlaRel.RTL.__Global.Format( "Oracle Georaster Image Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataType: %s; Compression: %s",
                                    new Object[]{
                                       oGeoraster.RasterColumns, oGeoraster.RasterRows,
                                       oGeoraster.ColumnBlockSize, oGeoraster.RowBlockSize,
                                       oGeoraster.RasterBands,
                                       oGeoraster.CellDepth,
                                       oGeoraster.CompressionType                                       });

                        
                  }



                // The base pixel setup runs before the scale, extent and CS below, so the reader's
                // values overwrite whatever that setup chose.
                grid_layer.setUpInternal2();

                this.scaleX = oGeoraster.PixelSizeX;
                this.scaleY = oGeoraster.PixelSizeY;
                // The Y pixel size is forced negative, e.g. 2.5 becomes -2.5; a value that is
                // already negative is kept.
                if ( this.scaleY>0 )    this.scaleY= - this.scaleY; // neg sign for this.scaleY;



                grid_layer.Extent =oGeoraster.Extent;   // extent calculated from x_pixel_size etc.

                SetCSByWKT( oGeoraster.GetProjectionWKT() );

                // A grid is treated as one band with a fixed nodata value of -32767, written both
                // to the pixel parameters and to FNoDataValue.
                if ( oGeoraster.IsGrid  ) {

                    FBandsCount=1;     // grid면 band는 1개.
                    grid_layer.Params.Pixel.GridNoValue  = -32767 ;
                     FNoDataValue= (Single) ( grid_layer.Params.Pixel.GridNoValue) ;

                    Single original_nodata_value  = FNoDataValue;

                    // The z range is loaded only while FMinZ >= FMaxZ, meaning it is not set yet.
                    // Statistics stored with the raster are tried first; if GetStatistic returns
                    // false, prepareMinMaxZ scans the blocks.
                    if ( (FMinZ >= FMaxZ) && (!(oGeoraster.GetStatistic( ref FMinZ, ref FMaxZ, ref original_nodata_value ) ) ) )
                        prepareMinMaxZ();

                    // The 3D extent combines the 2D extent with the z range found above, and the
                    // parent merges it into its own extent.
                    grid_layer.Extent3D =
                          LorlaRel.RENNORIX.__Global.GisExtent3D(grid_layer.Extent.XMin, grid_layer.Extent.YMin, FMinZ,
                                   grid_layer.Extent.XMax, grid_layer.Extent.YMax, FMaxZ);

                    // transparency
                    redTransp[0] = 1;
                   // Sets the first entry of each of the three transparency arrays to 1, alongside
                   // the red entry on the line above.
                   greenTransp[0] = 1;
                   blueTransp[0] = 1;


             }


             // The layer is marked opened only after every setup step has succeeded.
             FIsOpened= true;

            }
            catch (Exception e)
            {
                // Failures are wrapped as in the parent's setUp, naming the table when Path is
                // empty and the safe path otherwise.
                if (grid_layer.Path == "")
                    throw new EGIS_Exception(
                     LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERSQLERROR),
                     LorlaRel.RTL.__Global.Format("%s; %s", new Object[] { oGeoraster.TableName, e.Message }), 0);
                else
                    throw new EGIS_Exception(
                     LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERSQLERROR),
                     LorlaRel.RTL.__Global.Format("%s; %s", new Object[] { LorlaRel.RENNORIX.__Global.GetSafeSQLPath(grid_layer.Path), e.Message }), 0);
            }
        }
    #endregion
    
    
    #region getLine
        /// <inheritdoc/>
        protected internal override int getLine(
            Byte[] _buffer,
            int   _offset,
            int   _ySrc,
            int   _xDst,
            int   _countDst
            )
        {
            // Fills one output scanline in the 24-bit layout, B then G then R for each pixel.
            // _xDst and _countDst are byte offsets and byte counts, and the return value is the
            // number of bytes reported as written.
            DRAROVEL_LayerGeorasterSub grid_layer = this;
            int w, x, yy, xx, j, k, l;
            DRAROVEL_Color  color ;
            int result = 0;

            // A raster with no bands produces no bytes.
            if ( oGeoraster.RasterBands == 0)  return result;

            if (oGeoraster.IsGrid)
            {

                try
                {
                    // Rows past the current block's grid height return 0 bytes.
                    if (_ySrc >= ( oGeoraster.BandR.CellGrid == null ? 0 : oGeoraster.BandR.CellGrid.Length )) {
                     result = 0;
                    return result;
                     }

                    // Byte values are turned into pixels by dividing by 3, e.g. _xDst 30 and
                    // _countDst 60 give start column x = 10 and l = 20 pixels.
                    l = (_countDst) / 3;

                    yy = _ySrc;
                    result = _countDst;
                    x = _xDst / 3 ;
                    k = 0;

                    int line_length = oGeoraster.BandR.CellGrid[0] == null ? 0 : oGeoraster.BandR.CellGrid[0].Length;
                    // The count is clipped to the row length, e.g. a 100-cell row with x = 90 and
                    // l = 20 gives l = 10.
                    if ( x+l > line_length )
                       l = line_length - x;

                    // The loop writes every pixel except the last; nodata cells get colorNoData
                    // and set makeTransparent, while other cells are colored through GetColorRamp.
                    for (xx = x; xx <= (x + l - 2); xx++)
                    {
                        if (oGeoraster.BandR.CellGrid[yy][xx] == FNoDataValue)
                        {
                            color = colorNoData;
                            _buffer[_offset + k] = color.B;
                            _buffer[_offset + k + 1] = color.G;
                            _buffer[_offset + k + 2] = color.R;
                            makeTransparent= true;
                        }
                        else
                        {
                            color = GetColorRamp( oGeoraster.BandR.CellGrid[yy][xx] );
                            _buffer[_offset + k] = color.B;
                            _buffer[_offset + k + 1] = color.G;
                            _buffer[_offset + k + 2] = color.R;
                        }
                        k += 3;
                    }

                    // The last pixel is colored outside the loop, so the row's shadow state can be
                    // stored between computing its color and writing it.
                    if (oGeoraster.BandR.CellGrid[yy][x + l - 1] == FNoDataValue)
                    {
                      makeTransparent= true;
                        color = colorNoData;
                    }
                    else
                    {
                        color = GetColorRamp( oGeoraster.BandR.CellGrid[yy][x + l - 1] );
                    }

                    // gridCol row yy receives prevShadowValue and prevShadowDelta as they stand
                    // after the row's last GetColorRamp call; PrepareShadowMap resets these values
                    // between block rows.
                    gridCol[yy][0] = (float) prevShadowValue;
                    gridCol[yy][1] = (float) prevShadowDelta;

                    _buffer[_offset + k] = color.B;
                    _buffer[_offset + k + 1] = color.G;
                    _buffer[_offset + k + 2] = color.R;

                }
                catch (Exception)
                {
                    // Any failure while reading the row becomes a file-read EGIS_Exception that
                    // names the safe path; the original error is dropped.
                    throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD ),
                        LorlaRel.RENNORIX.__Global.GetSafeSQLPath( grid_layer.Path ), 0);
                }

            }
            else
            {
                try
                {
                    yy = 0;
                    k = 0;
                    // The buffer holds one block, so the row index is checked against the block
                    // height, not the raster height.
                    if (_ySrc >= oGeoraster.RowBlockSize)
                    {
                        result = 0;
                    return result;
                     }
                    if (realBitCount == 24)
                    {
                        // The band buffers are row-major with a stride of ColumnBlockSize, e.g. a
                        // stride of 256, row 3 and x = 10 give a start index of 778; the count is
                        // then clipped to the block width.
                        l = _countDst / 3;
                        x = _xDst / 3;
                        w = _ySrc * oGeoraster.ColumnBlockSize + x;
                        if (x + l > oGeoraster.ColumnBlockSize)
                            l = oGeoraster.ColumnBlockSize - x;

                        // Output is B, G, R per pixel to match the 24-bit line layout; writing
                        // starts at _buffer[_offset] on this path.
                        while (yy < l)
                        {
                            _buffer[_offset + k] = (oGeoraster.BandB.CellBuffer[yy + w]);
                            _buffer[_offset + k + 1] = (oGeoraster.BandG.CellBuffer[yy + w]);
                            _buffer[_offset + k + 2] = (oGeoraster.BandR.CellBuffer[yy + w]);
                            yy++;
                            k += 3;
                        }
                    }
                    else
                    {
                        // An 8-bit palette line is copied byte for byte from the red band at
                        // offset _ySrc*ColumnBlockSize + _xDst.
                        Byte[] src = ((Byte[])oGeoraster.BandR.CellBuffer);
                        j = _ySrc * oGeoraster.ColumnBlockSize + _xDst;
                        Buffer.BlockCopy(src, j, _buffer, _offset, _countDst);
                    }
                    // The reported count is always _countDst, even when fewer pixels were copied
                    // because of clipping.
                    result = _countDst;

                }
                catch (Exception)
                {
                    throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD ),
                        LorlaRel.RENNORIX.__Global.GetSafeSQLPath( grid_layer.Path ), 0);
                }
            }
            return result;
        }
    #endregion

        #region getNativeLine

        /// <inheritdoc/>
        protected internal override int getNativeLine(
            Single[] _buffer,
            int   _ySrc,
            int   _xSrc,
            int   _xDst
            )
        {
            // For grids, copies _xDst raw float cells of row _ySrc, starting at column _xSrc; here
            // _xDst is a count, not an offset. Images use the base implementation.
            DRAROVEL_LayerGeorasterSub grid_layer = this;
            int i;

            int result = 0;

            if ( oGeoraster.RasterBands == 0)  return result;

            if (oGeoraster.IsGrid)
            {

                    result = 0;
                    try
                    {
                        // Negative rows and rows past FBitHeight return 0 values.
                        if ( (_ySrc<0)||(_ySrc>FBitHeight)) {
                        result = 0;
                   return result;
                   }

                        result = _xDst;

                        for (i=0; i <= _xDst-1; i++)
                        {
                            _buffer[i] = oGeoraster.BandR.CellGrid[_ySrc][i+_xSrc];
                        }

                    }
                    catch (Exception)
                    {
                        throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD ),
                            LorlaRel.RENNORIX.__Global.GetSafeSQLPath( grid_layer.Path ), 0);

                    }
            }
            else
                 result= base.getNativeLine(_buffer , _ySrc , _xSrc , _xDst ) ;
            return  result;
        }
    #endregion

    #region getNativeValue

        /// <inheritdoc/>
        protected internal override  bool getNativeValue( Point _a, Double[] _b)
        {
        // Returns the raw value of the current block's grid cell, indexed by row _a.Y and then
        // column _a.X, in _b[0].
        bool result = false ;
         if ( oGeoraster.RasterBands == 0)  return result;

               result= true ;
               _b[0] = oGeoraster.BandR.CellGrid[_a.Y][_a.X] ;
        
          return result ;
        }


        #endregion


        /// <inheritdoc/>
        protected internal override void prepareMinMaxZ(Double _zFactor = -1
         )
        {
         DRAROVEL_LayerGeorasterSub grid_layer = this;
            Single z;

          if ( oGeoraster.RasterBands == 0)  return;

             // The range starts inverted so that the first valid cell sets both ends; if every
             // cell is nodata the range stays inverted.
             FMaxZ = -3.4e+38f;
             FMinZ = 3.4e+38f;

         // Scopes the reader to about 500 output pixels across the layer extent, e.g. a 10000-unit
         // wide extent gives 0.05 pixels per unit, so the scan reads coarse blocks.
         double zf = 500.0/(grid_layer.Extent.XMax-grid_layer.Extent.XMin) ;

         oGeoraster.SetScope( grid_layer.Extent, zf);
         oGeoraster.MoveFirst() ;
            // Each block is prepared with CalculateInitVars and then scanned in full, with nodata
            // cells skipped.
            while ( ! oGeoraster.Eof() ) {
                CalculateInitVars();
                // i runs over RowBlockSize on the first dimension of CellGrid (rows), while j
                // runs over ColumnBlockSize on the second (columns).
                for ( int i=0; i<=oGeoraster.RowBlockSize-1; i++) {
                    for ( int j=0; j<=oGeoraster.ColumnBlockSize-1; j++) {
                        z = oGeoraster.BandR.CellGrid[ i][j];
                        if (z != grid_layer.NoDataValue) {
                            if (z < FMinZ) FMinZ = z;
                            if (z > FMaxZ) FMaxZ = z;
                         }
                      }
                   }
                 oGeoraster.MoveNext() ;
               }

                   
      }

        #region CalculateInitVars
        /// <inheritdoc/>
        protected internal void CalculateInitVars()
        {
            DRAROVEL_LayerGeorasterSub grid_layer = this;

            // gridCol is allocated only once, for grid images, with one two-float entry per cell
            // row, holding the stored shadow value and delta.
            if (grid_layer.IsGridImage && (gridCol == null))
            {
                int oldlength = 0;
                if ( gridCol!= null )
                   oldlength = gridCol.Length;

                if ((oldlength > 0) && (gridCol[0].Length != 2))
                   oldlength = 0;

                Array.Resize<float[]>(ref gridCol, FCellHeight);

                for ( int i=oldlength; i <= FCellHeight-1; i++)
                  {
                  Array.Resize<float>(ref gridCol[i], 2);
                }
            }


            // Cell sizes follow the reader's current block size, which can change with the scope
            // passed to SetScope.
            FCellWidth = oGeoraster.ColumnBlockSize;
            FCellHeight = oGeoraster.RowBlockSize;

            baseCellWidth = oGeoraster.ColumnBlockSize;
            baseCellHeight = oGeoraster.RowBlockSize;
            realLineWidth = (oGeoraster.ColumnBlockSize * realBitCount + 7) / 8;

            // Anything that is not 24-bit is handled as an 8-bit palette image, with a line width
            // based on the full raster width FBitWidth.
            if ( realBitCount != 24 )
            {
               realBitCount = 8; // palette image
               realLineWidth = (FBitWidth *realBitCount + 7) / 8;
            }
            else
               intLineWidth = realLineWidth;


            // Runs after all the cell and line-width fields are set, because setUpInternal works
            // from them.
            setUpInternal();

        }
        #endregion CalculateInitVars

        #region getBitmapData
        
        /// <inheritdoc/>
        protected internal override bool getBitmapData(
            DRAROVEL_Extent _extent,
            Int32[]   _bitmap,
            int      _width,
            int      _height
        )
        {
            DRAROVEL_LayerGeorasterSub grid_layer = this;
            double zf;

            DRAROVEL_Extent extent;
            double extentTop, extentTopNext;

             int cbw, cbh, cw, ch;

             bool result = true;


            if ( oGeoraster.RasterBands == 0)  return result;

         // Zoom factor in pixels per layer unit, e.g. zoom 0.5 with a projected width of 2000 over
         // an extent width of 1000 gives 1.0.
         zf = grid_layer.Viewer.Ref.Zoom*(baseProjectedExtent.XMax-baseProjectedExtent.XMin)/(FExtent.XMax-FExtent.XMin);


                extent = _extent;

                // Cell sizes and extents are saved here because the block loop changes them, and
                // they are restored after the loop.
                cbw = baseCellWidth ;
                cbh = baseCellHeight ;
                cw = FCellWidth ;
                ch = FCellHeight ;

                DRAROVEL_Extent oldFExtent = FExtent;
                DRAROVEL_Extent oldFProjectedExtent = FProjectedExtent;

                // The request is clipped to the layer extent; an empty overlap returns true with
                // nothing drawn.
                extent = LorlaRel.RENNORIX.__Global.GisCommonExtent(extent, FExtent);
                if ((extent.XMax <= extent.XMin) || (extent.YMax <= extent.YMin))
                    return result;


                oGeoraster.SetScope(extent, zf);
                oGeoraster.MoveFirst();
                extentTop = 0;

                // For grids the shadow map is reset before the first block, and the top of the
                // first block row is remembered.
                if (grid_layer.IsGridImage)
                {
                   // for grid layer create shadow map     
                   DRAROVEL_Extent ex;
                   PrepareShadowMap();
                   ex = oGeoraster.BandR.CellExtent;
                   extentTop = ex.YMin;
                }


                while (!oGeoraster.Eof())
                {
                    // When HourglassShake returns true the loop stops, and whatever was already
                    // drawn is kept.
                    if (grid_layer.HourglassShake()) break;
                        
                    
                    grid_layer.CalculateInitVars();

                    // The base renderer sees the block as the whole layer by taking its CellExtent
                    // as both extents; the real extents are put back right after. The result holds
                    // only the last block's return value.
                    DRAROVEL_Extent ex2 = oGeoraster.BandR.CellExtent;
                    this.FExtent = ex2 ;
                    this.FProjectedExtent = ex2 ;
                    result = base.getBitmapData(_extent, _bitmap, _width, _height);
                    this.FExtent = oldFExtent;
                    this.FProjectedExtent = oldFProjectedExtent;
 
                    oGeoraster.MoveNext();

                    // The shadow map is reset when the next block starts a new block row, found by
                    // a changed YMin; e.g. blocks with YMin 0, 0 and 256 cause one reset, before
                    // the third block.
                    if (grid_layer.IsGridImage)
                    {
                        // for grid layer create shadow map     
                        ex2 = oGeoraster.BandR.CellExtent;
                        extentTopNext = ex2.YMin ;
                        if (extentTop != extentTopNext)
                        {
                            PrepareShadowMap();
                        }
                            
                        extentTop = extentTopNext;
                    }
                }


             baseCellWidth  = cbw;
             baseCellHeight = cbh;
             FCellWidth     = cw;
             FCellHeight    = ch;
             FExtent = oldFExtent;
             FProjectedExtent = oldFProjectedExtent;

             
                return result;

        }

        #endregion getBitmapData
    #region getGridData
        /// <inheritdoc/>
        protected internal override bool getGridData(
            DRAROVEL_Extent _extent, 
            float[][] _grid)
        {
            DRAROVEL_LayerGeorasterSub grid_layer = this;
            
            bool rvis;
            double scale;
             DRAROVEL_Extent extent;

            bool result = false;

          if ( oGeoraster.RasterBands == 0)  return result;

                DRAROVEL_Extent oldFExtent = FExtent;

                extent = _extent;


                // Scope in grid columns per unit, e.g. 500 columns over 1000 units gives 0.5; a
                // null first row gives 0.
                scale = ( _grid[0] == null ? 0 : _grid[0].Length ) / (extent.XMax - extent.XMin);

                oGeoraster.SetScope(extent, scale);
                oGeoraster.MoveFirst();
                while (!oGeoraster.Eof())
                {
                    grid_layer.CalculateInitVars();

                    this.FExtent = oGeoraster.BandR.CellExtent;

                    rvis = getGridDataEx(extent, _grid);
                    // Running OR over the blocks, so the method returns true if any block reported
                    // filling grid cells.
                    result = !result ? rvis : true;

                    this.FExtent = oldFExtent;
                   oGeoraster.MoveNext();
                   }





          // The extent is restored again after the loop, which also covers the case where there
          // were no blocks.
          this.FExtent = oldFExtent;
            return result;

        }
    #endregion



    /// <inheritdoc/>
    public DRAROVEL_LayerGeorasterSub()
            :base()
        {
        // Marks the sub-layer as a pixel layer, like the parent's constructor.
        FSubType |= 1 ; // this is an image; mark as Pixel
        
        }

        #region DrawEx
        /// <inheritdoc/>
        public override bool DrawEx(
            DRAROVEL_Extent _extent
        )
        {
        // A sub-layer has no sub-layers of its own, so it draws through the plain pixel path
        // instead of the parent's fan-out.
        bool result = DrawEx2( _extent );
        return result;
        }

        #endregion // DrawEx
    
    
    
    #region GetGrid
        /// <inheritdoc/>
        public override bool GetGrid(
             DRAROVEL_Extent    _extent,
             float[][]      _grid
         )
        {
         // Returns true whatever getGridData reports.
         bool result= true ;

          this.getGridData( _extent, _grid);


        return result;

        }


        
    #endregion GetGrid

    #region GetBitmap
            /// <inheritdoc/>
        public override bool GetBitmap(   
             DRAROVEL_Extent _extent,
             Int32[]   _bitmap,
             int      _width,
             int      _height
         )
        {
            DRAROVEL_LayerGeorasterSub grid_layer = this;

        bool visible_idx ;
             bool result = false;

         double zf ;
         DRAROVEL_Extent extent , s;
         DRAROVEL_Extent old_extent;

            if ( oGeoraster.RasterBands == 0)  return result;

            // The projected extent is saved and set to the layer extent while the bitmap is built,
            // and restored at the end.
            old_extent = ProjectedExtent;
            FProjectedExtent = Extent;

           if ( _bitmap == null) return result;


         // The view extent is converted into the layer's CS only when both EPSG codes are positive
         // and differ; otherwise it is used as given.
         if ((grid_layer.CS.EPSG > 0) && (grid_layer.Viewer.Ref.CS.EPSG > 0) && (grid_layer.CS.EPSG != grid_layer.Viewer.Ref.CS.EPSG))
             s = LorlaRel.RENNORIX.__Global.GisCommonExtent(grid_layer.CS.ExtentFromCS(grid_layer.Viewer.Ref.CS, _extent), grid_layer.Extent);
         else
             s = _extent;
                
         extent = LorlaRel.RENNORIX.__Global.GisCommonExtent(s, grid_layer.Extent);
         // zf is output pixels per map unit, as in the other SetScope calls; for example 1000
         // pixels over 2000 units with a 1-unit cell gives 0.5, so half-resolution blocks are
         // requested.
         zf = _width/( extent.XMax - extent.XMin );

         oGeoraster.SetScope(extent, zf);
         oGeoraster.MoveFirst();
         
         while (! oGeoraster.Eof())
         {

            CalculateInitVars();
            // Each block is rendered as if its CellExtent were the whole projected extent of the
            // layer.
            this.FProjectedExtent = oGeoraster.BandR.CellExtent;

            // The base bitmap routine is given the full converted view extent s, so each block
            // writes its pixels in place within the whole bitmap.
            visible_idx=  getBitmapInternal2(  s,
                              _bitmap,
                                _width,
                              _height  
                              );

                      // Running OR over the blocks, as in the parent's GetBitmap.
                      result = !result ? visible_idx : true;

            oGeoraster.MoveNext();
         }



         this.FProjectedExtent = old_extent;

            return result;
        }

        #endregion GetBitmap
    /// <summary>
    /// Returns the sub-layer's own shared MetaClass instance.
    /// </summary>
    public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return global::Internal.DRAROVEL_LayerGeorasterSub.MetaClass.Instance;
        }

#region shadow

/// <summary>
/// Resets the row shadow state to nodata: the previous value, the previous delta and both entries
/// of each of the first baseCellHeight rows of gridCol. gridCol must already hold at least that
/// many rows.
/// </summary>
internal void PrepareShadowMap()
        {
            DRAROVEL_LayerGeorasterSub layer = this;
            prevShadowValue= FNoDataValue;
            prevShadowDelta= FNoDataValue;

                 int i ;
            for ( i = 0; i <= baseCellHeight - 1; i++)
            {
             gridCol[i][0] = layer.NoDataValue;
             gridCol[i][1] = layer.NoDataValue;
            }


        }

#endregion shadow
        
    /// <summary>
    /// Registry factory for sub-layers, built the same way as the parent's MetaClass.
    /// </summary>
    public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster.MetaClass
        {
            public static readonly global::Internal.DRAROVEL_LayerGeorasterSub.MetaClass Instance = new global::Internal.DRAROVEL_LayerGeorasterSub.MetaClass();
            
            static MetaClass()
            {
            }
            
            protected internal MetaClass()
            {
            }
            
            
            public override System.Type ActualType()
            {
                return typeof(global::Internal.DRAROVEL_LayerGeorasterSub);
            }
            
            public override object @new()
            {
                return new global::Internal.DRAROVEL_LayerGeorasterSub();
            }
        }
    }

} // namespace Internal

namespace LorlaRel.RENNORIX
{
    /// <exclude/>
    public class Unit_GisLayerGeorasterOci {
        /// <summary>
        /// Registers DRAROVEL_LayerGeorasterOci under "DK-TTKPS" as a server-side pixel layer for
        /// the ".ttkps" and ".ttklayer" extensions.
        /// </summary>
        public static void SelfRegisterLayer()
        {
         __Global.RegisterLayer
         ("DK-TTKPS", "Oracle Georaster Layer", DRAROVEL_LayerGeorasterOci.MetaClass.Instance, ".ttkps;.ttklayer",
          DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Server, 1, true);
        }
    }
    
    
    /// <summary>
    /// Oracle Georaster layer that owns an OCI database object; sub-layers created by setUp receive
    /// the same object through the parent.
    /// </summary>
    public class DRAROVEL_LayerGeorasterOci : DRAROVEL_LayerGeoraster
    {
        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
        // The connection object is freed before the base teardown, and the field receives the
        // value FreeObject hands back.
        Object vdb = oGisDb;
        LorlaRel.RTL.__Global.FreeObject( ref vdb );
        oGisDb = (DRAROVEL_DbAbstract)vdb;
         base.doDestroy();
        }


        /// <summary>
        /// Create an Oracle Georaster layer.
        /// </summary>
        public DRAROVEL_LayerGeorasterOci()
            : base()
        {
            // Created for each instance in the constructor, so every registered layer of this type
            // has its own connection object.
            oGisDb = new DRAROVEL_DbOci();
        }

        #region MetaClass

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.DRAROVEL_LayerGeorasterOci.MetaClass.Instance;
        }


        #region class MetaClass

        /// <summary>
        /// Registry factory that creates DRAROVEL_LayerGeorasterOci instances and reports that
        /// type.
        /// </summary>
        public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster.MetaClass
        {
            public static readonly LorlaRel.RENNORIX.DRAROVEL_LayerGeorasterOci.MetaClass Instance = new LorlaRel.RENNORIX.DRAROVEL_LayerGeorasterOci.MetaClass();
            static MetaClass()
            {
            }

            protected internal MetaClass()
            {
            }

            public override System.Type ActualType()
            {
                return typeof(LorlaRel.RENNORIX.DRAROVEL_LayerGeorasterOci);
            }

            public override object @new()
            {
                return new LorlaRel.RENNORIX.DRAROVEL_LayerGeorasterOci();
            }
        }

        #endregion class MetaClass
        #endregion MetaClass
    }
} // namespace LorlaRel.RENNORIX
