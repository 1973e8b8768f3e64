/*
 * Combines two pixel layers cell by cell with Add, Subtract, Multiply, Divide or Power and writes
 * the result into a destination layer. The work is limited to where the configured Extent, the
 * destination extent and both source extents, converted into the destination's coordinate system,
 * overlap. Execute validates the inputs, picks one of three modes, locks pixels per band and walks
 * the cells, while the static helpers read and write through an OverlayState passed by reference.
 * Grid mode uses cell values directly and widens the destination height range, RGB mode works one
 * band at a time, and HSL mode operates on each colour's lightness. Progress and abort requests go
 * through BusyEvent and are polled once per row.
 */
using System;
using LorlaRel.RENNORIX;
using RTL = LorlaRel.RTL;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;

namespace Internal
{
  /// <summary>
  ///   Internal class supporting functionality of Raster Algebra Overlay
  ///   operation.
  /// </summary>
  internal class RasterAlgebraOverlay : DRAROVEL_Object
  {
    private DRAROVEL_LayerPixel FSourceLayer1;
    private DRAROVEL_LayerPixel FSourceLayer2;
    private DRAROVEL_LayerPixel FDestinationLayer;
    /// <summary>
    /// 0 means every band of SourceLayer1. The default is 1, and on a grid source only band 1
    /// selects grid mode.
    /// </summary>
    private int FBand;
    private DRAROVEL_PixelFilterColorSpace FColorSpace;
    private DRAROVEL_Extent FExtent;
    private T_pixelOperationType FOperation;
    /// <summary>
    /// Multicast list kept by the BusyEvent accessors; null while nothing is subscribed.
    /// </summary>
    internal DRAROVEL_BusyEvent FBusyEvent;

    internal int getBand()
    {
      return FBand;
    }

    internal void setBand( int a )
    {
      // Negative values are ignored and leave the previous band in place; the upper bound is only
      // checked in Execute.
      if ( a < 0 ) {
        return;
      }

      FBand = a;
    }

    protected internal bool raiseBusy(
      object _sender,
      long   _pos,
      long   _end
    )
    {
      // Returns false when no handler is attached. Otherwise it returns the Abort flag left on the
      // shared args after every handler has run.
      bool abort = false;
      if ( FBusyEvent != null ) {
        bool abort_request = false;
        DRAROVEL_BusyEventArgs args_request = new DRAROVEL_BusyEventArgs( _pos, _end, abort_request );
        FBusyEvent.Invoke( _sender, args_request );
        abort = args_request.Abort;
      }
      return abort;
    }

    /// <summary>
    ///   Constructor
    /// </summary>
    public RasterAlgebraOverlay()
    {
      FSourceLayer1 = null;
      FSourceLayer2 = null;
      FDestinationLayer = null;
      FBand = 1;
      FColorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
      // The default extent is the whole world, so by default only the layer extents limit the
      // work.
      FExtent = __Global.GisWholeWorld();
      FOperation = T_pixelOperationType.Add;
    }

    protected internal override void doDestroy()
    {
      base.doDestroy();
    }

    public void Execute()
    {
      OverlayState t = default( OverlayState );
      t.fi = this;

      DRAROVEL_LayerPixel src1 = FSourceLayer1;
      DRAROVEL_LayerPixel src2 = FSourceLayer2;
      t.dst = FDestinationLayer;

      // Error codes for a named input: 1 means it is missing, 2 means its grid or non-grid kind
      // differs from the destination's, and 3 means it has no overlap.
      if ( src1 == null ) {
        throw new EGIS_Exception(
          __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
          "SourceLayer1", 1
        );
      }
      if ( src2 == null ) {
        throw new EGIS_Exception(
          __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
          "SourceLayer2", 1
        );
      }
      if ( t.dst == null ) {
        throw new EGIS_Exception(
          __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
          "DestinationLayer", 1
        );
      }
      if ( src1.IsGrid() != t.dst.IsGrid() ) {
        throw new EGIS_Exception(
          __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
          "SourceLayer1", 2
        );
      }
      if ( src2.IsGrid() != t.dst.IsGrid() ) {
        throw new EGIS_Exception(
          __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
          "SourceLayer2", 2
        );
      }
      // Band is checked only against the destination; 0 passes here and later expands to
      // SourceLayer1's band count.
      if ( FBand > t.dst.BandsCount ) {
        throw new EGIS_Exception(
          __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
          "Band", 1
        );
      }

      DRAROVEL_Extent dst_ext = t.dst.Extent;
      // Source extents are converted into the destination CS so that the intersections below
      // compare like with like.
      DRAROVEL_Extent src1_ext = t.dst.CS.ExtentFromCS( src1.CS, src1.Extent );
      DRAROVEL_Extent src2_ext = t.dst.CS.ExtentFromCS( src2.CS, src2.Extent );

      DRAROVEL_Extent ext = FExtent;
      // The extent is narrowed one input at a time, so the error names the first input that leaves
      // nothing to process.
      ext = __Global.GisCommonExtent( ext, dst_ext );

      if ( __Global.GisIsEmptyExtent( ext ) ) {
        throw new EGIS_Exception(
          __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
          "Extent", 1
        );
      }

      ext = __Global.GisCommonExtent( ext, src1_ext );

      if ( __Global.GisIsEmptyExtent( ext ) ) {
        throw new EGIS_Exception(
          __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
          "SourceLayer1", 3
        );
      }

      ext = __Global.GisCommonExtent( ext, src2_ext );

      if ( __Global.GisIsEmptyExtent( ext ) ) {
        throw new EGIS_Exception(
          __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
          "SourceLayer2", 3
        );
      }

      // Grid mode needs a grid SourceLayer1 and Band exactly 1; any other band on a grid source
      // takes the RGB or HSL path.
      t.bgrd = src1.IsGrid() && ( FBand == 1 );

      // prepare destination image
      src1.Open();
      src2.Open();
      t.dst.Open();

      // The HSL component buffers exist only in HSL mode. In grid and RGB mode they stay null, and
      // the helpers never index them there.
      if ( !t.bgrd && ( ColorSpace == DRAROVEL_PixelFilterColorSpace.HSL ) ) {
        Array.Resize( ref t.hsl1, 4 );
        Array.Resize( ref t.hsl2, 4 );
      }

      // These start near the float range limits, so the first counted cell replaces both.
      t.vmin =  3.4e+38f;
      t.vmax = -3.4e+38f;

      int start, stop;

      // Example: Band 0 with a three-band SourceLayer1 runs bands 1 to 3, Band 2 runs only band 2,
      // and grid mode runs a single pass labelled 0.
      if ( t.bgrd ) {
        start = 0;
        stop  = 0;
      }
      else
        if ( FBand == 0 ) {
          start = 1;
          stop  = src1.BandsCount;
        }
        else {
          start = FBand;
          stop  = FBand;
      }

      for ( int band = start; band <= stop; band++ ) {

        // On the grid path and the HSL path, the locks are taken without a band argument. Only the
        // RGB path passes the band.
        if ( t.bgrd || ( FColorSpace == DRAROVEL_PixelFilterColorSpace.HSL ) ) {
          t.dst_lck  = t.dst.LockPixels( ext, t.dst.CS, true );
          // Sources are locked over the same extent in the destination CS and given the
          // destination lock's pixel width. The loop then walks all three locks with the same h
          // and w offsets from each lock's own corner.
          t.src1_lck = src1.LockPixels( ext, t.dst.CS, t.dst_lck.PixelSize.X, false );
          t.src2_lck = src2.LockPixels( ext, t.dst.CS, t.dst_lck.PixelSize.X, false );
        }
        else {
          t.dst_lck  = t.dst.LockPixels( ext, t.dst.CS, band, true );
          t.src1_lck = src1.LockPixels( ext, t.dst.CS, t.dst_lck.PixelSize.X, band, false );
          t.src2_lck = src2.LockPixels( ext, t.dst.CS, t.dst_lck.PixelSize.X, band, false );
        }

        try {
          t.left1 = t.src1_lck.Bounds.Left;
          t.top1  = t.src1_lck.Bounds.Top;
          t.left2 = t.src2_lck.Bounds.Left;
          t.top2  = t.src2_lck.Bounds.Top;
          t.leftd = t.dst_lck.Bounds.Left;
          t.topd  = t.dst_lck.Bounds.Top;
          // Only the smallest of the three lock sizes is walked, and the loops below run from 0 to
          // width and to height inclusive.
          int width  = RTL.__Global.Min( RTL.__Global.Min( t.src1_lck.Bounds.Width, t.src2_lck.Bounds.Width ), t.dst_lck.Bounds.Width );
          int height = RTL.__Global.Min( RTL.__Global.Min( t.src1_lck.Bounds.Height, t.src2_lck.Bounds.Height ), t.dst_lck.Bounds.Height );
          // Example: Band 0 over 3 bands with width 99 and height 49 gives a total of 3*50*100 =
          // 15000. For band 2, row 0, column 0, prgs is 1*5000 + 0 + 0 + 1 = 5001.
          t.total = ( stop - start + 1 ) * ( height + 1 ) * ( width + 1 );

          busyStart( ref t );
          // Resetting prgs makes the first row report 0; each later row reports the last cell of
          // the row before it.
          t.prgs = 0;

          for ( t.h = 0; t.h <= height; t.h++ ) {

            busyStep( ref t );
            // On abort, the heights gathered so far are still merged, and the finally block still
            // releases all three locks.
            if ( t.abrt ) {
              updateHeights( ref t );
              return;
            }

            for ( t.w = 0; t.w <= width; t.w++ ) {

              t.prgs = ( band - start ) * ( height + 1 ) * ( width + 1 ) +
                       t.h * ( width + 1 ) + t.w + 1;

              float val1 = readSource1( ref t );
              float val2 = readSource2( ref t );

              // If either source cell holds its layer's NoData value, the destination value is
              // read back and rewritten unchanged.
              if ( ( val1 != src1.NoDataValue ) && ( val2 != src2.NoDataValue ) )
                switch ( FOperation ) {
                  case T_pixelOperationType.Add      :
                    t.val = val1 + val2;
                    break;
                  case T_pixelOperationType.Subtract :
                    t.val = val1 - val2;
                    break;
                  case T_pixelOperationType.Multiply :
                    t.val = val1 * val2;
                    break;
                  case T_pixelOperationType.Divide   :
                    // This is float division, so a zero divisor yields infinity or NaN rather than
                    // an exception.
                    t.val = val1 / val2;
                    break;
                  case T_pixelOperationType.Power    :
                    t.val = (float)RTL.__Global.Power( val1, val2 );
                    break;
                }
              else
                t.val = readDestination( ref t );

              writeDestination( ref t );
              // The height range is tracked only in grid mode and skips cells equal to the
              // destination's NoData value.
              if ( t.bgrd && ( t.val != t.dst.NoDataValue ) ) {
                t.vmin = RTL.__Global.Min( t.val, t.vmin );
                t.vmax = RTL.__Global.Max( t.val, t.vmax );
              }
            }
          }

          // Completion is reported as -1 for both position and end.
          busyEnd( ref t );

          updateHeights( ref t );
        }
        finally {
          // Locks are released for every band, including after an abort or an exception.
          src1.UnlockPixels( ref t.src1_lck );
          src2.UnlockPixels( ref t.src2_lck );
          t.dst.UnlockPixels( ref t.dst_lck );
        }
      }
    }

    public DRAROVEL_LayerPixel SourceLayer1
    {
      get { return FSourceLayer1; }
      set { FSourceLayer1 = value; }
    }

    public DRAROVEL_LayerPixel SourceLayer2
    {
      get { return FSourceLayer2; }
      set { FSourceLayer2 = value; }
    }

    public DRAROVEL_LayerPixel DestinationLayer
    {
      get { return FDestinationLayer; }
      set { FDestinationLayer = value; }
    }

    public DRAROVEL_Extent Extent
    {
      get { return FExtent; }
      set { FExtent = value; }
    }

    public int Band
    {
      get { return getBand(); }
      set { setBand( value ); }
    }

    public DRAROVEL_PixelFilterColorSpace ColorSpace
    {
      get { return FColorSpace; }
      set { FColorSpace = value; }
    }

    public T_pixelOperationType Operation
    {
      get { return FOperation; }
      set { FOperation = value; }
    }

    /// <summary>
    /// The accessors combine handlers straight into FBusyEvent, so raiseBusy invokes the whole list
    /// at once.
    /// </summary>
    public event DRAROVEL_BusyEvent BusyEvent
    {
      add {
        FBusyEvent = Delegate.Combine( FBusyEvent, value ) as DRAROVEL_BusyEvent;
      }
      remove {
        FBusyEvent = Delegate.Remove( FBusyEvent, value ) as DRAROVEL_BusyEvent;
      }
    }

    internal static void busyStart( ref OverlayState t )
    {
      t.abrt = t.fi.raiseBusy( t.fi, 0L, t.total );
    }

    internal static void busyStep( ref OverlayState t )
    {
      t.abrt = t.fi.raiseBusy( t.fi, t.prgs, t.total );
    }

    internal static void busyEnd( ref OverlayState t )
    {
      t.abrt = t.fi.raiseBusy( t.fi, -1L, -1L );
    }

    internal static float readSource1( ref OverlayState t )
    {
      float result;

      if ( t.bgrd ) {
        // Grid and band arrays are indexed row first, offset by this lock's own top-left corner.
        result = t.src1_lck.Grid[t.top1 + t.h][t.left1 + t.w];
      } else if ( t.fi.FColorSpace == DRAROVEL_PixelFilterColorSpace.RGB ) {
        result = t.src1_lck.Band[t.top1 + t.h][t.left1 + t.w];
      } else {
        // In HSL mode the packed ARGB pixel is split into alpha, hue, saturation and lightness in
        // hsl1, and only the lightness is returned. writeDestination later reuses hsl1's alpha,
        // hue and saturation.
        t.clr = DRAROVEL_Color.FromARGB( (uint)t.src1_lck.Bitmap[t.src1_lck.BitmapPos( t.left1 + t.w, t.top1 + t.h )] );
        t.clr.ToAHSL( ref t.hsl1[0], ref t.hsl1[1], ref t.hsl1[2], ref t.hsl1[3] );
        result = (float)t.hsl1[3];
      }

      return result;
    }

    internal static float readSource2( ref OverlayState t )
    {
      float result;

      if ( t.bgrd ) {
        result = t.src2_lck.Grid[t.top2 + t.h][t.left2 + t.w];
      } else if ( t.fi.FColorSpace == DRAROVEL_PixelFilterColorSpace.RGB ) {
        result = t.src2_lck.Band[t.top2 + t.h][t.left2 + t.w];
      } else {
        // Decomposes into hsl2, so SourceLayer1's components in hsl1 stay intact for the write.
        t.clr = DRAROVEL_Color.FromARGB( (uint)t.src2_lck.Bitmap[t.src2_lck.BitmapPos( t.left2 + t.w, t.top2 + t.h )] );
        t.clr.ToAHSL( ref t.hsl2[0], ref t.hsl2[1], ref t.hsl2[2], ref t.hsl2[3] );
        result = (float)t.hsl2[3];
      }

      return result;
    }

    internal static float readDestination( ref OverlayState t )
    {
      float result;

      if ( t.bgrd ) {
        // The destination cell is addressed with the destination's own top and left offsets.
        result = t.dst_lck.Grid[t.topd + t.h][t.leftd + t.w];
      } else if ( t.fi.FColorSpace == DRAROVEL_PixelFilterColorSpace.RGB ) {
        result = t.dst_lck.Band[t.topd + t.h][t.leftd + t.w];
      } else {
        t.clr = DRAROVEL_Color.FromARGB( (uint)t.dst_lck.Bitmap[t.dst_lck.BitmapPos( t.leftd + t.w, t.topd + t.h )] );
        // Uses hsl2 as scratch, so a rebuilt pixel still takes alpha, hue and saturation from
        // SourceLayer1.
        t.clr.ToAHSL( ref t.hsl2[0], ref t.hsl2[1], ref t.hsl2[2], ref t.hsl2[3] );
        result = (float)t.hsl2[3];
      }

      return result;
    }

    internal static void writeDestination( ref OverlayState t )
    {
      if ( t.bgrd ) {
        t.dst_lck.Grid[t.topd + t.h][t.leftd + t.w] = t.val;
      } else if ( t.fi.FColorSpace == DRAROVEL_PixelFilterColorSpace.RGB ) {
        t.dst_lck.Band[t.topd + t.h][t.leftd + t.w] = t.val;
      } else {
        // Lightness is clamped to 0..1 before the colour is rebuilt, and t.val itself changes. For
        // example, Add with 0.7 and 0.6 gives 1.3, which is stored as 1.
        if ( t.val < 0 ) {
          t.val = 0f;
        }
        else
          if ( t.val > 1 ) {
          t.val = 1f;
        }

        t.clr = DRAROVEL_Color.FromAHSL( (float)t.hsl1[0], (float)t.hsl1[1], (float)t.hsl1[2], t.val );
        // The rebuilt colour is packed back to ARGB and cast to int for the bitmap array.
        t.dst_lck.Bitmap[t.dst_lck.BitmapPos( t.leftd + t.w, t.topd + t.h )] = (int)t.clr.ToARGB();
      }
    }

    internal static void updateHeights( ref OverlayState t )
    {
      // Only grid destinations carry a height range.
      if ( !t.bgrd ) {
        return;
      }

      // The new range is merged with the existing one, so it can only widen and never narrows.
      t.dst.MinHeight = RTL.__Global.Min( t.vmin, t.dst.MinHeight );
      t.dst.MaxHeight = RTL.__Global.Max( t.vmax, t.dst.MaxHeight );
    }

    // Internal variables
    internal struct OverlayState
    {
      /// <summary>
      /// Each busy call sets this flag, and Execute checks it once per row.
      /// </summary>
      public bool abrt;
      /// <summary>
      /// Back-reference that gives the static helpers access to the colour space and raiseBusy.
      /// </summary>
      public RasterAlgebraOverlay fi;
      public int total;
      public int prgs;
      public bool bgrd;
      public DRAROVEL_LayerPixelLock src1_lck;
      public int top1;
      /// <summary>
      /// h and w are the row and column offsets shared by every read and write helper.
      /// </summary>
      public int h;
      public int left1;
      public int w;
      public DRAROVEL_Color clr;
      public double[] hsl1;
      public DRAROVEL_LayerPixelLock src2_lck;
      public int top2;
      public int left2;
      public double[] hsl2;
      public DRAROVEL_LayerPixelLock dst_lck;
      public int topd;
      public int leftd;
      public float val;
      public DRAROVEL_LayerPixel dst;
      public float vmin;
      public float vmax;
    }
  }
}
