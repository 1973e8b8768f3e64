/*
 * Computes a hillshade raster from an elevation grid. For each cell it estimates the surface
 * gradient from its 3×3 neighbourhood, turns that into slope and aspect, and lights it from a sun
 * direction given by azimuth and altitude, writing values from 0 to 255 into an output grid of the
 * same pixel size. Callers set the layer, extent and angle properties, or pass them to the
 * parameterised Generate, and then call Generate, which picks the OpenCL path when that engine is
 * available and enabled and the CPU path otherwise. Both paths validate inputs the same way, lock
 * pixel blocks for the clipped extent, and record the output's min and max shade. Progress and
 * cancellation go through the busy event manager, which the CPU path polls after each non-corner
 * cell.
 */
using System;

namespace LorlaRel.RENNORIX
{
  public  class DRAROVEL_Hillshade
    :  DRAROVEL_BaseObjectDisposable
  {
    internal DRAROVEL_LayerPixel FSourceLayer;
    internal DRAROVEL_Extent FExtent;
    internal DRAROVEL_LayerPixel FOutputLayer;
    /// <summary>
    /// These defaults give a 1:1 vertical scale and light from azimuth 315 at 45° above the
    /// horizon, and they stay in use until the matching properties or the parameterised Generate
    /// replace them.
    /// </summary>
    internal double FZFactor = 1;
    internal double FAzimuth = 315;
    internal double FAltitude = 45;
    /// <summary>
    /// Created in the constructor and freed in doDestroy. The BusyEvent event attaches its handlers
    /// here, and generateCPU reports progress and checks for cancellation through it.
    /// </summary>
    internal DRAROVEL_BusyEventManager FBusyEventManager;
    internal void addBusyEvent(
      DRAROVEL_BusyEvent _value
   )
    {
      FBusyEventManager.BusyEvent += _value;
    }

    internal void removeBusyEvent(
      DRAROVEL_BusyEvent _value
   )
    {
      FBusyEventManager .BusyEvent -= _value;
    }

    /// <summary>
    /// Fills the output cell by cell with computeCell, which reads neighbours from pl_src and
    /// writes to pl_dst. Interior cells use a full 3×3 window. After them come the top and bottom
    /// rows, the left and right columns and the four corners, each with window offsets trimmed so
    /// that no read falls outside the locked bounds.
    /// </summary>
    internal void generateCPU(
    )
    {
      T_HillshadeData data;
      DRAROVEL_LayerPixel output;
      DRAROVEL_Extent ext;
      System.Drawing.Point pt;
      DRAROVEL_Point ptg;
      DRAROVEL_Point ptn;
      int col;
      int row;
      long cnt;

      data = new T_HillshadeData(); 

      data.dem = this.FSourceLayer;
      output = this.FOutputLayer;

      // The checks run in this order: the source is present and a grid, the output is present and
      // a grid, the source extent (converted to the output coordinate system) overlaps the output
      // extent, both have equal pixel dimensions, and finally the result overlaps the requested
      // Extent. The last argument of each exception tells which check failed.
      if ( data.dem == null) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"SourceLayer" , 1) ;
      if ( !data.dem.IsGrid()) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"SourceLayer" , 2) ;
      if ( output == null) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"OutputLayer" , 1) ;
      if ( !output.IsGrid()) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"OutputLayer" , 2) ;

      ext = data.dem.CS.ExtentToCS(output.CS, data.dem.Extent);
      ext = __Global.GisCommonExtent( ext, output.Extent ) ;
      if ( __Global.GisIsEmptyExtent( ext ) ) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"OutputLayer" , 3) ;

      if ( ( data.dem.BitWidth != output.BitWidth ) ||
           ( data.dem.BitHeight != output.BitHeight ) )
      throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"OutputLayer" , 4) ;

      // FExtent is converted from the source layer's coordinate system into the output's, so it is
      // read as being in the DEM's system, and it narrows the working extent further.
      ext = __Global.GisCommonExtent(ext, data.dem.CS.ExtentToCS(output.CS, FExtent));
      if ( __Global.GisIsEmptyExtent( ext ) ) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"Extent" , 1) ;

      data.dem.Open();
      output.Open();

      // vmin starts near the largest float so that the first shade written replaces it. Shades are
      // never negative, so a vmax starting at 0 ends at the real maximum. If no cell is written,
      // the two stay at 3.4e38 and 0.
      data.vmin = 3.4e+38f;
      data.vmax = 0;
      data.zfctr = this.FZFactor;
      // Converts a compass azimuth (clockwise from north) into a maths angle (counter-clockwise
      // from east). For example, 315 gives 360−315+90 = 135°, and 0 gives 450, which wraps to 90°,
      // before the value is turned into radians.
      data.azmth = 360 - this.FAzimuth + 90;
      if ( data.azmth > 360 )
        data.azmth -= 360;
      data.azmth = LorlaRel.RTL.__Global.DegToRad( data .azmth ) ;
      // alt holds the sun's zenith angle, not its altitude: 45° above the horizon gives 90−45 =
      // 45°, and 60° gives 30°. The shading formula relies on this when it uses cos(alt) for the
      // flat-ground term.
      data.alt = LorlaRel.RTL.__Global.DegToRad( 90 - this.FAltitude ) ;

      // The nine slots hold the 3×3 window in row-major order: slots 0–2 are the row above, 3–5
      // the cell's own row with the cell at 4, and 6–8 the row below.
      System.Array.Resize( ref data.wndw, 9 ) ;

      // computeCell indexes both grids with the same row and column, so both are locked on the
      // same extent and in the output coordinate system. Only the output lock is opened for
      // writing.
      data.pl_src = data.dem.LockPixels(ext, output.CS, false);
      data.pl_dst = output.LockPixels(ext, output.CS, true);
      try
      {
        // When the output has an EPSG code, pixel spacing is measured as the map distance from the
        // pixel at the extent centre to its neighbour one row down and to its neighbour one column
        // right.
        if ( output.CS.EPSG != 0 )
        {
          ptg = __Global.GisPoint( ( ext.XMin + ext.XMax ) / 2, ( ext.YMin + ext.YMax ) / 2 ) ;
          pt = data.pl_src.MapToRaster( ptg, output.CS ) ;
          ptg = data.pl_src.RasterToMap( pt, output.CS ) ;

          ptn = data.pl_src.RasterToMap( LorlaRel.RTL.__Global.Point(pt .X,(pt .Y + 1) ), output.CS ) ;
          data.dist_v = output.CS.Distance( ptg, ptn ) ;
          ptn = data.pl_src.RasterToMap( LorlaRel.RTL.__Global.Point(pt .X + 1,pt .Y), output.CS ) ;
          data.dist_h = output.CS.Distance( ptg, ptn ) ;
        }
        else
        {
          // Without an EPSG code, spacing is the DEM extent size over its pixel count. For
          // example, a 1000-unit-wide extent over 500 pixels gives dist_h = 2.
          data.dist_v = ( data.dem.Extent.YMax - data.dem.Extent.YMin ) / data.dem.BitHeight;
          data.dist_h = ( data.dem.Extent.XMax - data.dem.Extent.XMin ) / data.dem.BitWidth;
        }
        // Bounds are inclusive, since the loops run up to Bottom and Right, so the cell count is
        // (Height+1)×(Width+1). For example, Height 2 and Width 3 give 3×4 = 12 cells.
        cnt = ( data.pl_src.Bounds.Height + 1 ) * ( data.pl_src.Bounds.Width + 1 );
        FBusyEventManager.StartEvent( __Global.GIS_RS_BUSY_HILLSHADE_GENERATE, cnt, null);
        try
        {
          // hs and he are the row offsets the window spans, and ws and we the column offsets. A
          // range of −1 to 1 is the full window, and a 0 drops the row or column that would fall
          // outside the bounds.
          data.hs = -1;
          data.he = 1;
          data.ws = -1;
          data.we = 1;
          for( row = ( data.pl_src.Bounds.Top + 1 ); row <= ( data.pl_src.Bounds.Bottom - 1 ); row++)
          {
            for( col = ( data.pl_src.Bounds.Left + 1 ); col <= ( data.pl_src.Bounds.Right - 1 ); col++)
            {
              computeCell(ref  data, col, row);
              // When PushEvent returns true the method returns at once. The finally blocks still
              // end the busy event, store min and max, and unlock both layers, while the cells not
              // yet visited stay unwritten.
              if (FBusyEventManager.PushEvent()) return;
            }
          }
          data.hs = 0;
          data.he = 1;
          data.ws = -1;
          data.we = 1;
          // The top row has no row above it, so hs = 0. Its first and last cells are left to the
          // corner calls below.
          row = data.pl_src.Bounds.Top;
          for( col = ( data.pl_src.Bounds.Left + 1 ); col <= ( data.pl_src.Bounds.Right - 1 ); col++)
          {
            computeCell(ref  data, col, row);
            if (FBusyEventManager.PushEvent()) return;
          }
          data.hs = -1;
          data.he = 0;
          data.ws = -1;
          data.we = 1;
          row = data.pl_src.Bounds.Bottom;
          for( col = ( data.pl_src.Bounds.Left + 1 ); col <= ( data.pl_src.Bounds.Right - 1 ); col++)
          {
            computeCell(ref  data, col, row);
            if (FBusyEventManager.PushEvent()) return;
          }
          data.hs = -1;
          data.he = 1;
          data.ws = 0;
          data.we = 1;
          col = data.pl_src.Bounds.Left;
          for( row = ( data.pl_src.Bounds.Top + 1 ); row <= ( data.pl_src.Bounds.Bottom - 1 ); row++)
          {
            computeCell(ref  data, col, row);
            if (FBusyEventManager.PushEvent()) return;
          }
          data.hs = -1;
          data.he = 1;
          data.ws = -1;
          data.we = 0;
          col = data.pl_src.Bounds.Right;
          for( row = ( data.pl_src.Bounds.Top + 1 ); row <= ( data.pl_src.Bounds.Bottom - 1 ); row++)
          {
            computeCell(ref  data, col, row);
            if (FBusyEventManager.PushEvent()) return;
          }
          // Each corner trims one row and one column. For example, the top-left corner spans row
          // offsets 0..1 and column offsets 0..1. These four calls push no progress events.
          data.hs = 0;
          data.he = 1;
          data.ws = 0;
          data.we = 1;
          computeCell(ref  data, data.pl_src.Bounds.Left, data.pl_src.Bounds.Top);
          data.hs = 0;
          data.he = 1;
          data.ws = -1;
          data.we = 0;
          computeCell(ref  data, data.pl_src.Bounds.Right, data.pl_src.Bounds.Top);
          data.hs = -1;
          data.he = 0;
          data.ws = 0;
          data.we = 1;
          computeCell(ref  data, data.pl_src.Bounds.Left, data.pl_src.Bounds.Bottom);
          data.hs = -1;
          data.he = 0;
          data.ws = -1;
          data.we = 0;
          computeCell(ref  data, data.pl_src.Bounds.Right, data.pl_src.Bounds.Bottom);
        }
        finally {
          FBusyEventManager.EndEvent();}
      }
      finally {
        // These are set inside finally, so the layer gets its min and max even after cancellation
        // or an exception.
        output.MinHeight = data.vmin;
        output.MaxHeight = data.vmax;
        data.dem.UnlockPixels(ref data.pl_src);
        output.UnlockPixels(ref data.pl_dst);}
    }

    /// <summary>
    /// The GPU path uses the same validation and setup as generateCPU. It copies the whole locked
    /// source block into a flat float array, runs the hillshade kernel once per cell, and copies
    /// the results back, skipping negative values.
    /// </summary>
    internal void generateOpenCL(
    )
    {
      DRAROVEL_LayerPixel src;
      DRAROVEL_LayerPixel dst;
      DRAROVEL_Extent ext;
      DRAROVEL_LayerPixelLock srcLock;
      DRAROVEL_LayerPixelLock dstLock;
      System.Drawing.Point pt;
      DRAROVEL_Point ptg;
      DRAROVEL_Point ptn;
      double distV;
      double distH;
      float[]  inBuf = null ;
      float[]  outBuf = null ;

      float vmin;
      float vmax;
      int col;
      int row;
      double val;
      double zfctr;
      double azmth;
      double alt;
      int idx;
      int height;
      int width;
      int bufSize;
      LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram program = null;

      src = this.FSourceLayer;
      dst = this.FOutputLayer;

      // These are the same checks, in the same order, as in generateCPU; only the reported
      // parameter names differ.
      if ( src == null) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"_dem" , 1) ;
      if ( !src.IsGrid()) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"_dem" , 2) ;
      if ( dst == null) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"_hillshade" , 1) ;
      if ( !dst.IsGrid()) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"_hillshade" , 2) ;

      ext = src.CS.ExtentToCS(dst.CS, src.Extent);
      ext = __Global.GisCommonExtent( ext, dst.Extent ) ;
      if ( __Global.GisIsEmptyExtent( ext ) ) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"_hillshade" , 3) ;
    
      if ( ( src.BitWidth != dst.BitWidth ) ||
           ( src.BitHeight != dst.BitHeight ) )
      throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"_hillshade" , 4) ;

      ext = __Global.GisCommonExtent(ext, src.CS.ExtentToCS(dst.CS, FExtent));
      if ( __Global.GisIsEmptyExtent( ext ) ) throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),"_extent" , 1) ;

      src.Open();
      dst.Open();
      
      vmin = 3.4e+38f ;
      vmax = 0 ;
      zfctr = this.FZFactor ;
      azmth  = 360 - this.FAzimuth + 90 ;
      if ( azmth > 360 )
        azmth -= 360 ;
      azmth =  LorlaRel.RTL.__Global.DegToRad( azmth ) ;
      alt = LorlaRel.RTL.__Global.DegToRad( 90 - this.FAltitude ) ;


      srcLock = src.LockPixels(ext, dst.CS, false);
      dstLock = dst.LockPixels(ext, dst.CS, true);
      try
      {
        if ( dst.CS.EPSG != 0 )
        {
          ptg = __Global.GisPoint( ( ext.XMin + ext.XMax ) / 2, ( ext.YMin + ext.YMax ) / 2 ) ;
          pt = srcLock.MapToRaster( ptg, dst.CS ) ;
          ptg = srcLock.RasterToMap( pt, dst.CS ) ;

          ptn = srcLock.RasterToMap( LorlaRel.RTL.__Global.Point(pt .X,(pt .Y + 1) ), dst.CS ) ;
          distV = dst.CS.Distance( ptg, ptn ) ;
          ptn = srcLock.RasterToMap( LorlaRel.RTL.__Global.Point(pt .X + 1,pt .Y), dst.CS ) ;
          distH = dst.CS.Distance( ptg, ptn ) ;
        }
        else
        {
          distV = ( src.Extent.YMax - src.Extent.YMin ) / src.BitHeight;
          distH = ( src.Extent.XMax - src.Extent.XMin ) / src.BitWidth;
        }

        // Bounds are inclusive, so width and height each add 1. bufSize is counted in bytes at 4
        // bytes per float, so a 3×4 block needs 12 floats, which is 48 bytes.
        width = ( srcLock.Bounds.Width + 1 ) ;
        height = ( srcLock.Bounds.Height + 1 ) ;
        bufSize = ( width * height ) * 4 ;

        System.Array.Resize( ref inBuf, width * height ) ;
        idx = 0 ;
        // The loop packs rows from top to bottom and columns from left to right. Cell (col,row)
        // lands at (row−Top)×width + (col−Left), which is the same index i = iy*w + ix that the
        // kernel uses with a global size of width × height.
        for( row = srcLock.Bounds.Top; row <= srcLock.Bounds.Bottom; row++)
        {
          for( col = srcLock.Bounds.Left; col <= srcLock.Bounds.Right; col++)
          {
            inBuf[ idx] = srcLock.Grid[row][ col ] ;
            idx++ ;
          }
        }

        program = new LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram(  ) ;
        try {
          if( !program.LoadFromString(@"#pragma OPENCL EXTENSION cl_khr_fp64 : enable

/* KERNEL */
__kernel void hillshade(
  __global float * input,
  __global float * output,
  float noval_i,
  float noval_o,
  double dist_v,
  double dist_h,
  double zfctr,
  double azmth,
  double alt
)
{
  size_t w = get_global_size(0);
  size_t h = get_global_size(1);

  int ix = get_global_id(0);
  int iy = get_global_id(1);

  int i = iy*w+ix;
  float val = input[i];
  
  if (val==noval_i)
  {
    output[i] = noval_o;
    return ;
  }
 
  float dzdx, dzdy, slope, aspct, hlshd ;
#define NB(k) ((input[k]==noval_i)?val:input[k])
  
  if((ix>0)&&(ix<w-1)&&(iy>0)&&(iy<h-1))
  {
    dzdx = ( ( NB(i-w+1) + 2*NB(i+1) + NB(i+w+1) ) -
             ( NB(i-w-1) + 2*NB(i-1) + NB(i+w-1) ) ) / ( 8.0*dist_h ) ;
    dzdy = ( ( NB(i+w-1) + 2*NB(i+w) + NB(i+w+1) ) -
             ( NB(i-w-1) + 2*NB(i-w) + NB(i-w+1) ) ) / ( 8.0*dist_v ) ;
  }
  else
  {
    if(ix==0)
    {
      if(iy==0)
      {
        dzdx = ( ( val + 2*NB(i+1) + NB(i+w+1) ) - ( 4*val ) ) / ( 8.0*dist_h ) ;
        dzdy = ( ( val + 2*NB(i+w) + NB(i+w+1) ) - ( 4*val ) ) / ( 8.0*dist_v ) ;
      }
      else
      if(iy==h-1)
      {
        dzdx = ( ( NB(i-w+1) + 2*NB(i+1) + val ) - ( 4*val ) ) / ( 8.0*dist_h ) ;
        dzdy = ( ( 4*val ) - ( val + 2*NB(i-w) + NB(i-w+1) ) ) / ( 8.0*dist_v ) ;
      }
      else
      {
        dzdx = ( ( NB(i-w+1) + 2*NB(i+1) + NB(i+w+1) ) - ( 4*val ) ) / ( 8.0*dist_h ) ;
        dzdy = ( ( val + 2*NB(i+w) + NB(i+w+1) ) -
                 ( val + 2*NB(i-w) + NB(i-w+1) ) ) / ( 8.0*dist_v ) ;
      }
    }
    else 
    if(ix==w-1)
    {
      if(iy==0)
      {
        dzdx = ( ( 4*val ) - ( val + 2*NB(i-1) + NB(i+w-1) ) ) / ( 8.0*dist_h ) ;
        dzdy = ( ( NB(i+w-1) + 2*NB(i+w) + val ) - ( 4*val ) ) / ( 8.0*dist_v ) ;
      }
      else
      if(iy==h-1)
      {
        dzdx = ( ( 4*val ) - ( NB(i-w-1) + 2*NB(i-1) + val ) ) / ( 8.0*dist_h ) ;
        dzdy = ( ( 4*val ) - ( NB(i-w-1) + 2*NB(i-w) + val ) ) / ( 8.0*dist_v ) ;
      }
      else
      {
        dzdx = ( ( 4*val ) - ( NB(i-w-1) + 2*NB(i-1) + NB(i+w-1) ) ) / ( 8.0*dist_h ) ;
        dzdy = ( ( NB(i+w-1) + 2*NB(i+w) + val ) -
                 ( NB(i-w-1) + 2*NB(i-w) + val ) ) / ( 8.0*dist_v ) ;
      }
    }
    else
    {
      if(iy==0)
      {
        dzdx = ( ( val + 2*NB(i+1) + NB(i+w+1) ) -
                 ( val + 2*NB(i-1) + NB(i+w-1) ) ) / ( 8.0*dist_h ) ;
        dzdy = ( ( NB(i+w-1) + 2*NB(i+w) + NB(i+w+1) ) - ( 4*val ) ) / ( 8.0*dist_v ) ;
      }
      else if(iy==h-1)
      {
        dzdx = ( ( NB(i-w+1) + 2*NB(i+1) + val ) -
                 ( NB(i-w-1) + 2*NB(i-1) + val ) ) / ( 8.0*dist_h ) ;
        dzdy = ( ( 4*val ) - ( NB(i-w-1) + 2*NB(i-w) + NB(i-w+1) ) ) / ( 8.0*dist_v ) ;
      }    
    }
  }
  
  slope = atan( zfctr*sqrt( dzdx*dzdx + dzdy*dzdy ) ) ;
  aspct = atan2( dzdy, -dzdx ) ;
  
  hlshd = 255.0 * ( ( cos( alt ) * cos( slope ) ) + 
          ( sin( alt ) * sin( slope ) * cos( azmth - aspct ) ) ) ;
  if(hlshd<0.0)
  {
    hlshd = 0.0 ;
  }

  output[i] = hlshd ;
}", "hillshade" ) )
            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_OPENCL_LOAD ),
                "" , program.ErrorCode   );
          // The work is two-dimensional, width by height, so each work item handles one cell,
          // found through get_global_id(0) and get_global_id(1).
          program.WorkDimension = 2 ;
          program[0] = (uint)width ;
          program[1] = (uint)height ;

          // The argument order and sizes must match the kernel signature: two float buffers of
          // bufSize bytes, then two 4-byte float no-data values, then five 8-byte doubles.
          program.SetArgument( 0, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag.ReadOnly, bufSize ,  inBuf );
          program.SetArgument( 1, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag.WriteOnly, bufSize , null );
          program.SetArgument( 2, 4, src.NoDataValue  );
          program.SetArgument( 3, 4, dst.NoDataValue  );
          program.SetArgument( 4, 8, distV  );
          program.SetArgument( 5, 8, distH  );
          program.SetArgument( 6, 8, zfctr  );
          program.SetArgument( 7, 8, azmth );
          program.SetArgument( 8, 8, alt );
        
          if( !program.Execute() )
            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_OPENCL_EXECUTION ),
                "" , program.ErrorCode   );

          // outBuf is allocated only after a successful run, and it is filled before the program
          // is freed in the finally block.
          System.Array.Resize( ref outBuf, width * height ) ;

          program.ReadBuffer( 1, bufSize, outBuf ) ;              
        }
        finally {
          object obj = program ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          program = (LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram)obj ;}
        
        // idx starts at −1 and is increased before each use, so the first cell reads outBuf[0].
        // The walk follows the same row-major order as the packing loop.
        idx = -1 ;
        for( row = dstLock.Bounds.Top; row <= dstLock.Bounds.Bottom; row++)
        {
          for( col = dstLock.Bounds.Left; col <= dstLock.Bounds.Right; col++)
          {
            idx++ ;
            val = outBuf[idx] ;
            // Negative results are not written and do not count toward min and max. Since kernel
            // shades are at least 0, this case only catches an output no-data value below zero.
            if (val < 0)
            {
              continue;
            }

            dstLock.Grid[row][ col ] =  (float)val;

            vmin = (float)(LorlaRel.RTL.__Global.Min(val, vmin));
            vmax = (float)(LorlaRel.RTL.__Global.Max(val, vmax));
          }
        }
      }
      finally {
        src.UnlockPixels(ref srcLock);
        dst.UnlockPixels(ref dstLock);}
      
      // Unlike in generateCPU, min and max are set here only after a successful run, outside the
      // finally block.
      dst.MinHeight  = vmin;
      dst.MaxHeight  = vmax;
    }

    /// <summary>
    /// Frees the busy event manager that the constructor created, before the base class teardown
    /// runs.
    /// </summary>
    protected internal override void doDestroy(
    )
    {
      object obj = FBusyEventManager ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      FBusyEventManager = (DRAROVEL_BusyEventManager)obj ;
      base.doDestroy() ;
    }

    /// <summary>
    /// Create an object instance.
    /// </summary>
    public DRAROVEL_Hillshade(
    )
    {
      global::Internal.cc6.VTki();
      
        
      FBusyEventManager = new DRAROVEL_BusyEventManager ( this  ) ;
    }

    /// <summary>
    /// Generates Hillshade for the given DEM and specified parameters as shortcut to set properties.
    /// </summary>
    /// <param name="_dem">
    ///  DEM layer as a layer object
    /// </param>
    /// <param name="_extent">
    ///  extent as a rectangle in DEM's coordinate system
    /// </param>
    /// <param name="_hillshade">
    ///  output (new) layer, which will be modified with Hillshade data
    /// </param>
    /// <param name="_zfactor">
    ///  hillshade zFactor parameter
    /// </param>
    /// <param name="_azimuth">
    ///  hillshade azimuth parameter
    /// </param>
    /// <param name="_altitude">
    ///  hillshade altitude parameter
    /// </param>
    public void Generate(
       DRAROVEL_LayerPixel _dem    ,
      DRAROVEL_Extent _extent    ,
       DRAROVEL_LayerPixel _hillshade    ,
      double _zfactor    ,
      double _azimuth    ,
      double _altitude
    )
    {
      // Copies every argument into its backing field, overwriting any earlier property values,
      // then runs the same path as the parameterless Generate. _extent is read in the DEM's
      // coordinate system.
      DRAROVEL_Hillshade ths = this ;
      ths.FSourceLayer = _dem;
      ths.FExtent = _extent;
      ths.FOutputLayer = _hillshade;
      ths.FZFactor = _zfactor;
      ths.FAzimuth = _azimuth;
      ths.FAltitude = _altitude;

      ths.Generate();
    }

    /// <summary>
    /// Generates Hillshade for the object properties.
    /// </summary>
    public void Generate(
    )
    {
      DRAROVEL_Hillshade ths = this ;
        
      // The OpenCL engine must be both available and enabled; if either is false, the CPU path
      // runs instead.
      if (( LorlaRel.RENNORIX.OpenCL.__Global.GisOpenCLEngine().Available ) && 
          ( LorlaRel.RENNORIX.OpenCL.__Global.GisOpenCLEngine().Enabled ))
        ths.generateOpenCL();
      else ths.generateCPU();
    }

    /// <summary>
    /// DEM layer.
    /// </summary>
    public DRAROVEL_LayerPixel SourceLayer
    {
      get {
        {
          return FSourceLayer;
        }
      }
      set {
        {
          FSourceLayer = value;
        }
      }
    }

    /// <summary>
    /// Extent, which should be computed.
    /// </summary>
    public DRAROVEL_Extent Extent
    {
      get {
        {
          return FExtent;
        }
      }
      set {
        {
          FExtent = value;
        }
      }
    }

    /// <summary>
    /// Output (new) layer, which will be modified with Hillshade data.
    /// </summary>
    public DRAROVEL_LayerPixel OutputLayer
    {
      get {
        {
          return FOutputLayer;
        }
      }
      set {
        {
          FOutputLayer = value;
        }
      }
    }

    /// <summary>
    /// Hillshade zFactor parameter.
    /// </summary>
    public double ZFactor
    {
      get {
        {
          return FZFactor;
        }
      }
      set {
        {
          FZFactor = value;
        }
      }
    }

    /// <summary>
    /// Hillshade azimuth parameter.
    /// </summary>
    public double Azimuth
    {
      get {
        {
          return FAzimuth;
        }
      }
      set {
        {
          FAzimuth = value;
        }
      }
    }

    /// <summary>
    /// Hillshade altitude parameter.
    /// </summary>
    public double Altitude
    {
      get {
        {
          return FAltitude;
        }
      }
      set {
        {
          FAltitude = value;
        }
      }
    }

    /// <summary>
    /// Handlers are stored by the busy event manager, not by this object, through addBusyEvent and
    /// removeBusyEvent.
    /// </summary>
    public event DRAROVEL_BusyEvent BusyEvent
          { add{addBusyEvent(value);} remove{removeBusyEvent (value);}}

    /// <summary>
    /// Reads the cell at (col,row) from pl_src and, unless it is no-data, writes its shade into
    /// pl_dst and widens vmin and vmax. data is passed by ref because T_HillshadeData is a struct;
    /// without ref, the min and max updates would be lost when the call returns.
    /// </summary>
    internal static void computeCell(
       ref T_HillshadeData data ,

      int col ,
      int row 
   )
    {
      data.val = data.pl_src.Grid[row][ col ] ;
      // A no-data centre leaves its output cell unwritten and keeps it out of min and max.
      if (data.val == data.dem.NoDataValue)
      {
        return;
      }
      int x;
      int y;
      int idx;

      // All nine slots are first filled with the centre value, so any neighbour that is no-data or
      // lies outside the trimmed window counts as level with the cell.
      for( idx = 0; idx <= 8; idx++ )
      {
        data.wndw[idx] = data.val ;
      }
      
      // idx tracks the window slot while x and y cover only the allowed offsets. hs = 0 starts at
      // slot 3 to skip the row above, ws = 0 skips a row's left slot before its loop, and we = 0
      // skips its right slot after it. Top-left corner: starting at 3, it skips to 4, the centre
      // moves it to 5, the right neighbour fills 5, then the next row skips 6 and fills 7 and 8.
      idx = 0 ;
      if ( data.hs == 0  )
        idx = 3 ;
      for( y = ( row + data.hs ); y <= ( row + data.he ); y++ )
      {
        if ( data.ws == 0  )
          idx++ ;
        for( x = ( col + data.ws ); x <= ( col + data.we ); x++ )
        {
          if ( ( y == row ) && ( x == col ) )
            idx++ ;
          else
          {
            data.val = data.pl_src.Grid[y][ x ] ;
            if (data.val != data.dem.NoDataValue)
            {
              data.wndw[idx] = data.val ;
            }
            idx++ ;
          }
        }
        if ( data.we == 0  )
          idx++ ;
      }

      // These are Horn-style weighted differences. dzdx is the right column minus the left column,
      // with weights 1, 2, 1, divided by 8 horizontal spacings; dzdy is the bottom row minus the
      // top row, divided by 8 vertical spacings. For example, a left column of 0, a right column
      // of 2 and a spacing of 1 give (2+4+2−0)/8 = 1.
      data.dzdx = ( ( data.wndw[2] + ( 2.0 ) * data.wndw[5] + data.wndw[8] ) -
                       ( data.wndw[0] + ( 2.0 ) * data.wndw[3] + data.wndw[6] ) ) /
                       ( 8.0 * data.dist_h ) ;
      data.dzdy = ( ( data.wndw[6] + ( 2.0 ) * data.wndw[7] + data.wndw[8] ) -
                       ( data.wndw[0] + ( 2.0 ) * data.wndw[1] + data.wndw[2] ) ) /
                       ( 8.0 * data.dist_v ) ;
      
      // Slope is the angle of steepest ascent after the gradient is scaled by zfctr. Aspect comes
      // from atan2(dzdy, −dzdx) and is then compared against the converted azimuth.
      data.slope = LorlaRel.RTL.__Global.ArcTan( data.zfctr * LorlaRel.RTL.__Global.Sqrt( data.dzdx * data.dzdx + data.dzdy * data.dzdy ) ) ;
      data.aspct = LorlaRel.RTL.__Global.ArcTan2( data.dzdy, -( data.dzdx ) ) ;
      
      // The shade is 255×(cos zenith·cos slope + sin zenith·sin slope·cos(azimuth − aspect)). Flat
      // ground with a zenith of 45° gives 255×cos 45° ≈ 180.3. Faces turned away from the light
      // come out negative and are clamped to 0.
      data.hlshd = 255.0 * ( ( LorlaRel.RTL.__Global.Cos( data.alt ) * LorlaRel.RTL.__Global.Cos( data.slope ) ) +
                            ( LorlaRel.RTL.__Global.Sin( data.alt ) * LorlaRel.RTL.__Global.Sin( data.slope ) *
                            LorlaRel.RTL.__Global.Cos( data.azmth - data.aspct ) ) );
      if ( data.hlshd < 0.0 )
        data.hlshd = 0.0 ;
      
      data.pl_dst.Grid[row][ col ] = (float)data.hlshd ;
      data.vmin = (float)( LorlaRel.RTL.__Global.Min( data.hlshd, data.vmin ) ) ;
      data.vmax = (float)( LorlaRel.RTL.__Global.Max( data.hlshd, data.vmax ) );      
    }

    /// <summary>
    /// Per-run state that generateCPU and computeCell share: the locks and the DEM, the window
    /// buffer and its current offsets, the spacings, the converted angles and the running min and
    /// max. It also holds scratch fields for the last cell's gradient, slope, aspect and shade.
    /// </summary>
    internal  struct T_HillshadeData
    {
      public float val;
      public DRAROVEL_LayerPixelLock pl_src;
      public DRAROVEL_LayerPixel dem;
      public double[] wndw;
      public int hs;
      public int he;
      public int ws;
      public int we;
      public double dzdx;
      public double dist_h;
      public double dzdy;
      public double dist_v;
      public double slope;
      public double zfctr;
      public double aspct;
      public double hlshd;
      public double alt;
      public double azmth;
      public DRAROVEL_LayerPixelLock pl_dst;
      public float vmin;
      public float vmax;
    }
  }
}
