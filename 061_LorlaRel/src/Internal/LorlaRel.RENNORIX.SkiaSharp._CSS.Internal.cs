/*
 * Turns abstract pen and brush settings into SkiaSharp drawing objects. T_PenExtensions turns a
 * pen style and width into a dash path effect. It also turns a caller's dash array into a
 * normalized interval list for SKPathEffect.CreateDash. T_BrushExtensions draws small transparent
 * hatch tiles for the hatched brush styles and keeps one image per style together with the color
 * it was drawn in. T_PenBrushSkia records pen and brush settings through setters that raise a
 * changed flag; Prepare then rebuilds StrokePaint and FillPaint through updatePaints, asking the
 * renderer for path effects and brush patterns, and applies the pattern shift.
 */
using System ;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX;

using SkiaSharp;

namespace LorlaRel.RENNORIX.Internal
{ // namespace LorlaRel.RENNORIX.Internal

  /// <summary>
  /// Holds one interval array and one path effect for each built-in dashed pen style, plus the last
  /// caller-supplied dash array and its effect. createPathEffect serves the four styles and
  /// createDashEffect serves the custom arrays. Each effect is returned as the stored object, so
  /// callers share the same SKPathEffect instance.
  /// </summary>
  internal class T_PenExtensions : LorlaRel.RTL.DRAROVEL_Object {
    /// <summary>
    /// Width that createPathEffect compares the requested width with before refilling dashArray.
    /// The dot, dash-dot and dash-dot-dot groups below repeat the same width, array and effect
    /// layout.
    /// </summary>
    private int                    dashWidth ;
    private float[]                dashArray ;
    private global::SkiaSharp.SKPathEffect dashEffect ;
    private int                    dotWidth ;
    private float[]                dotArray ;
    private global::SkiaSharp.SKPathEffect dotEffect ;
    private int                    dashDotWidth ;
    private float[]                dashDotArray ;
    private global::SkiaSharp.SKPathEffect dashDotEffect ;
    private int                    dashDotDotWidth ;
    private float[]                dashDotDotArray ;
    private global::SkiaSharp.SKPathEffect dashDotDotEffect ;
    /// <summary>
    /// Raw array last given to createDashEffect, kept without normalization so the next call can
    /// compare element by element; customEffect is the effect built from its normalized form.
    /// </summary>
    private float[]                customArray ;
    private global::SkiaSharp.SKPathEffect customEffect ;

    #region Constructor

    public T_PenExtensions(                                                      ) {
        customArray = default( float[] ) ;
        customEffect  = default( global::SkiaSharp.SKPathEffect ) ;
        dashDotDotArray = default( float[] ) ;
        dashDotDotEffect  = default( global::SkiaSharp.SKPathEffect ) ;
        dashDotArray = default( float[] ) ;
        dashDotEffect  = default( global::SkiaSharp.SKPathEffect ) ;
        dotArray = default( float[] ) ;
        dotEffect  = default( global::SkiaSharp.SKPathEffect ) ;
        dashArray = default( float[] ) ;
        dashEffect  = default( global::SkiaSharp.SKPathEffect ) ;
      // Starting every width at Int32.MaxValue makes the first request for each style differ from
      // the stored width, so the interval array is filled and an effect created before anything is
      // returned.
      dashDotDotWidth = Int32.MaxValue ;
      dashDotWidth = Int32.MaxValue ;
      dotWidth = Int32.MaxValue ;
      dashWidth = Int32.MaxValue ;
    }
    #endregion
    /// <summary>
    /// Returns the dash effect for a built-in pen style, with intervals scaled by the pen width so
    /// dashes grow with thicker lines; any other style, Solid included, yields null. Intervals
    /// alternate on and off lengths, and the phase is always 0.
    /// </summary>
    public global::SkiaSharp.SKPathEffect createPathEffect( LorlaRel.RENNORIX.DRAROVEL_PenStyle _style, int _width ) {
      switch ( _style ) {
        case LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dash :
                                  // Array.Resize on a null reference allocates a new zero-filled
                                  // array, so the two-slot interval array is created on first use
                                  // only.
                                  if ( dashArray == null ) {
System.Array.Resize<float>( ref dashArray, 2 ) ;
                                  }
                                  if ( _width != dashWidth ) {
                                    // Dash is a 3w dash followed by a w gap; for width 2 the
                                    // intervals become 6 and 2.
                                    dashArray[ 0 ] = (int)( 3 * _width ) ;
                                    dashArray[ 1 ] = (int)( 1 * _width ) ;
                                    dashEffect        =
                                      global::SkiaSharp.SKPathEffect.CreateDash( dashArray, 0.0f ) ;
                                  }
                                  return dashEffect ;
        case LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dot :
                                  if ( dotArray == null ) {
System.Array.Resize<float>( ref dotArray, 2 ) ;
                                  }
                                  if ( _width != dotWidth ) {
                                    // Dot uses a dash and a gap of w each, so width 3 gives 3, 3.
                                    dotArray[ 0 ] = (int)( 1 * _width ) ;
                                    dotArray[ 1 ] = (int)( 1 * _width ) ;
                                    dotEffect        =
                                      global::SkiaSharp.SKPathEffect.CreateDash( dotArray, 0.0f ) ;
                                  }
                                  return dotEffect ;
        case LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDot :
                                  if ( dashDotArray == null ) {
System.Array.Resize<float>( ref dashDotArray, 4 ) ;
                                  }
                                  if ( _width != dashDotWidth ) {
                                    // DashDot is dash 3w, gap w, dot w, gap w, which is two on-off
                                    // pairs; width 2 gives 6, 2, 2, 2.
                                    dashDotArray[ 0 ] = (int)( 3 * _width ) ;
                                    dashDotArray[ 1 ] = (int)( 1 * _width ) ;
                                    dashDotArray[ 2 ] = (int)( 1 * _width ) ;
                                    dashDotArray[ 3 ] = (int)( 1 * _width ) ;
                                    dashDotEffect        =
                                      global::SkiaSharp.SKPathEffect.CreateDash( dashDotArray, 0.0f ) ;
                                  }
                                  return dashDotEffect ;
        case LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDotDot :
                                  if ( dashDotDotArray == null ) {
System.Array.Resize<float>( ref dashDotDotArray, 6 ) ;
                                  }
                                  if ( _width != dashDotDotWidth ) {
                                    // DashDotDot appends a second dot and gap to DashDot: 3w, w,
                                    // w, w, w, w, so width 1 gives 3, 1, 1, 1, 1, 1.
                                    dashDotDotArray[ 0 ] = (int)( 3 * _width ) ;
                                    dashDotDotArray[ 1 ] = (int)( 1 * _width ) ;
                                    dashDotDotArray[ 2 ] = (int)( 1 * _width ) ;
                                    dashDotDotArray[ 3 ] = (int)( 1 * _width ) ;
                                    dashDotDotArray[ 4 ] = (int)( 1 * _width ) ;
                                    dashDotDotArray[ 5 ] = (int)( 1 * _width ) ;
                                    dashDotDotEffect        =
                                      global::SkiaSharp.SKPathEffect.CreateDash( dashDotDotArray, 0.0f ) ;
                                  }
                                  return dashDotDotEffect ;
        // A null path effect on an SKPaint leaves the stroke continuous.
        default :
                                  return null ;
      }
    }
    /// <summary>
    /// Builds a dash effect from a caller's interval array, reusing the previous effect when the
    /// array holds exactly the same values as the last one. Input is normalized because CreateDash
    /// needs non-negative lengths in on-off pairs. Negatives become absolute values, a negative
    /// first entry gets a leading zero, and an odd count gets a trailing zero gap. The width
    /// argument plays no part in the result.
    /// </summary>
    public global::SkiaSharp.SKPathEffect createDashEffect( float[] _array, int _width ) {
      float[] array                 = default( float[] ) ;
      int     index                 = 0 ;
      bool    is_equal              = true ;
      // Null and empty arrays both count as length 0. On the first call with null or empty input,
      // while customArray is still null, the input is treated as unchanged and the still-null
      // customEffect is returned.
      if ( ( customArray == null ? 0 : customArray.Length ) ==
           ( _array == null ? 0 : _array.Length )
         ) {
        if ( _array != null ) {
          for( int i = 0; i <= _array.Length - 1; i++ ) {
            // Comparison uses exact float equality per element; the lengths already match here, so
            // indexing customArray stays in range.
            if ( _array[ i ] != customArray[ i ] ) {
              is_equal = false;
              break;
            }
          }
        }
      }
      else
        is_equal = false;
      if ( is_equal ) {
        return customEffect ;
      }
      // spaces and dashes lengths cannot be negative
      // there must be even number of elements in array
      // if first dash is negative - then insert 0.0f at the beginning and make it positive
      index = 0;
      // Twice the input length leaves room for the extra leading zero, since at most n + 1 entries
      // are written for n of at least 1. The array is trimmed or padded to the real count
      // afterwards.
      System.Array.Resize<float>(
        ref array, 2 * ( _array == null ? 0 : _array.Length )
      );
      if ( _array != null ) {
        for( int i = 0; i <= _array.Length - 1; i++ ) {
          // Only a negative first entry shifts the pattern: writing 0 and then its absolute value
          // gives a zero-length first dash, so the line opens with a gap. For example, -4, 2, 3
          // becomes 0, 4, 2, 3.
          if ( ( ( i == 0 ) && ( _array[ i ] < 0 ) ) ) {
            array[ index ] = 0;
            index = index + 1;
            array[ index ] = (float)( System.Math.Abs( _array[ i ] ) );
            index = index + 1;
          }
          else {
            // Later negatives just lose their sign, so 5, -2 becomes 5, 2.
            array[ index ] = (float)( System.Math.Abs( _array[ i ] ) );
            index = index + 1;
          }
        }
      }
      // An odd count would leave the last dash without a gap. Bumping index makes the Resize below
      // append a 0 gap, so 5, 2, 1 becomes 5, 2, 1, 0 and a single 3 becomes 3, 0.
      if ( index % 2 == 1 ) {
        index = index + 1;
      }
      System.Array.Resize<float>( ref array, index );
      // The raw input is stored rather than the normalized array, so the next call's comparison
      // sees what the caller passed.
      System.Array.Resize<float>(
        ref customArray, _array == null ? 0 : _array.Length
      );
      if ( _array != null ) {
        for( int i = 0; i <= _array.Length - 1; i++ ) {
          customArray[ i ] = _array[ i ];
        }
      }
      // Phase 0 starts the pattern at the first interval of the normalized array.
      customEffect = global::SkiaSharp.SKPathEffect.CreateDash( array, 0.0f );
      return customEffect ;
    }
  }

  /// <summary>
  /// Keeps one hatch image per hatched brush style, together with the color it was drawn in, and
  /// redraws a style's tile only when no image exists yet or the requested color differs. Images it
  /// returns remain owned here: a later call with another color frees the previous one, and
  /// doDestroy frees all six.
  /// </summary>
  internal class T_BrushExtensions : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
    /// <summary>
    /// Each image field is paired with the color field after it, and createPattern uses the pair to
    /// decide whether the tile must be redrawn.
    /// </summary>
    private global::SkiaSharp.SKImage      horizontalImage ;
    private LorlaRel.RENNORIX.DRAROVEL_Color horizontalColor ;
    private global::SkiaSharp.SKImage      verticalImage ;
    private LorlaRel.RENNORIX.DRAROVEL_Color verticalColor ;
    private global::SkiaSharp.SKImage      fdiagonalImage ;
    private LorlaRel.RENNORIX.DRAROVEL_Color fdiagonalColor ;
    private global::SkiaSharp.SKImage      bdiagonalImage ;
    private LorlaRel.RENNORIX.DRAROVEL_Color bdiagonalColor ;
    private global::SkiaSharp.SKImage      crossImage ;
    private LorlaRel.RENNORIX.DRAROVEL_Color crossColor ;
    private global::SkiaSharp.SKImage      diagCrossImage ;
    private LorlaRel.RENNORIX.DRAROVEL_Color diagCrossColor ;

    /// <summary>
    ///   Destroy an instance.
    /// </summary>
    protected internal override void doDestroy (
    ) {
      {
        // FreeObject takes an object by reference, so each image goes through an object local and
        // the result is cast back into the field.
        object obj = horizontalImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; horizontalImage = ( global::SkiaSharp.SKImage )( obj );
      }
      {
        object obj = verticalImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; verticalImage = ( global::SkiaSharp.SKImage )( obj );
      }
      {
        object obj = fdiagonalImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fdiagonalImage = ( global::SkiaSharp.SKImage )( obj );
      }
      {
        object obj = bdiagonalImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; bdiagonalImage = ( global::SkiaSharp.SKImage )( obj );
      }
      {
        object obj = crossImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; crossImage = ( global::SkiaSharp.SKImage )( obj );
      }
      {
        object obj = diagCrossImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; diagCrossImage = ( global::SkiaSharp.SKImage )( obj );
      }
      // The base teardown runs only after this class's own images are released.
      base.doDestroy();
    }
    /// <summary>
    /// Returns the tile image for a hatched brush style in the given color, or null for a style
    /// without a hatch case. Tiles are 6 by 6 for the straight hatches and 8 by 8 for the diagonal
    /// ones. Pixels outside the pattern stay transparent from createBitmap, so a repeating shader
    /// paints only the lines.
    /// </summary>
    public global::SkiaSharp.SKImage createPattern(
      LorlaRel.RENNORIX.DRAROVEL_BrushStyle _style,
      LorlaRel.RENNORIX.DRAROVEL_Color      _color
    ) {
      global::SkiaSharp.SKBitmap bitmap  = default( global::SkiaSharp.SKBitmap ) ;
      global::SkiaSharp.SKColor  sk_clr  = default( global::SkiaSharp.SKColor ) ;
      int                i_end    = default( int ) ;
      int                j_end    = default( int ) ;
      int                i        = default( int ) ;
      int                j        = default( int ) ;
      int                dim      = default( int ) ;
      switch ( _style ) {
        
      case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Horizontal :
                           dim = 6 ;
                           // The tile is redrawn when no image exists yet or the color differs
                           // from the one it was drawn in; otherwise the stored image is returned
                           // unchanged.
                           if ( ( horizontalImage == null )  || ( _color != horizontalColor ) ) {
                             bitmap = createBitmap( dim );
                             horizontalColor = _color;
                             sk_clr = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor( _color );
                             // This do-while form visits i from 0 to dim - 1: i_end is bumped to
                             // dim, and the loop stops when i reaches it, so dim 6 visits columns
                             // 0 to 5. The guard skips the loop when dim is below 1; the inner j
                             // loop works the same way.
                             i_end = dim - 1; i = 0; if ( i<= i_end ) { i_end++ ;
                             do {
                               j_end = dim - 1; j = 0; if ( j<= j_end ) { j_end++ ;
                               do {
                                 // SetPixel takes x and then y, so fixing j at 3 paints the fourth
                                 // row across the full width, one horizontal line per 6-pixel
                                 // tile.
                                 if ( j == 3 ) {
                                   bitmap.SetPixel(
                                     i,
                                     j,
                                     sk_clr
                                   );

                                 }
                     j++ ; } while (j != j_end );}
                     i++ ; } while (i != i_end );}{
  // The previous image for this style is released before the field takes the new one built from
  // the bitmap.
  object obj = horizontalImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; horizontalImage = ( global::SkiaSharp.SKImage )( obj );}

                             horizontalImage = global::SkiaSharp.SKImage.FromBitmap( bitmap );
                             {
  // The bitmap serves only as a drawing surface and is freed right after SKImage.FromBitmap has
  // been called.
  object obj = bitmap; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; bitmap = ( global::SkiaSharp.SKBitmap )( obj );
  }

                                          }
                             return horizontalImage;
        
      case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Vertical :
                           dim = 6 ;
                           if ( ( verticalImage == null )  || ( _color != verticalColor ) ) {
                             bitmap = createBitmap( dim );
                             verticalColor = _color;
                             sk_clr = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor( _color );
                             i_end = dim - 1; i = 0; if ( i<= i_end ) { i_end++ ;
                             do {
                               j_end = dim - 1; j = 0; if ( j<= j_end ) { j_end++ ;
                               do {
                                 // With x fixed at 3, the fourth column is painted from top to
                                 // bottom, one vertical line per tile.
                                 if ( i == 3 ) {
                                   bitmap.SetPixel(
                                     i,
                                     j,
                                     sk_clr
                                   );

                                 }
                     j++ ; } while (j != j_end );}
                     i++ ; } while (i != i_end );}{
  object obj = verticalImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; verticalImage = ( global::SkiaSharp.SKImage )( obj );}

                             verticalImage = global::SkiaSharp.SKImage.FromBitmap( bitmap );
                             {
  object obj = bitmap; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; bitmap = ( global::SkiaSharp.SKBitmap )( obj );
  }

                                          }
                             return verticalImage;
        
      case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.FDiagonal :
                           dim = 8 ;
                           if ( ( fdiagonalImage == null )  || ( _color != fdiagonalColor ) ) {
                             bitmap = createBitmap( dim );
                             fdiagonalColor = _color;
                             sk_clr = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor( _color );
                             i_end = dim - 1; i = 0; if ( i<= i_end ) { i_end++ ;
                             do {
                               j_end = dim - 1; j = 0; if ( j<= j_end ) { j_end++ ;
                               do {
                                 // Equal x and y paint the diagonal from (0,0) to (7,7), so the
                                 // repeated tiles join into a continuous slanted line.
                                 if ( i == j ) {
                                   bitmap.SetPixel(
                                     i,
                                     j,
                                     sk_clr
                                   );

                                 }
                     j++ ; } while (j != j_end );}
                     i++ ; } while (i != i_end );}{
  object obj = fdiagonalImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; fdiagonalImage = ( global::SkiaSharp.SKImage )( obj );}

                             fdiagonalImage = global::SkiaSharp.SKImage.FromBitmap( bitmap );
                             {
  object obj = bitmap; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; bitmap = ( global::SkiaSharp.SKBitmap )( obj );
  }

                                          }
                             return fdiagonalImage;
        
      case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.BDiagonal :
                           dim = 8 ;
                           if ( ( bdiagonalImage == null )  || ( _color != bdiagonalColor ) ) {
                             bitmap = createBitmap( dim );
                             bdiagonalColor = _color;
                             sk_clr = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor( _color );
                             i_end = dim - 1; i = 0; if ( i<= i_end ) { i_end++ ;
                             do {
                               j_end = dim - 1; j = 0; if ( j<= j_end ) { j_end++ ;
                               do {
                                 // The test x + y = 7 paints the opposite diagonal, from (7,0) to
                                 // (0,7), one pixel per row.
                                 if ( i + j == dim - 1 ) {
                                   bitmap.SetPixel(
                                     i,
                                     j,
                                     sk_clr
                                   );

                                 }
                     j++ ; } while (j != j_end );}
                     i++ ; } while (i != i_end );}{
  object obj = bdiagonalImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; bdiagonalImage = ( global::SkiaSharp.SKImage )( obj );}

                             bdiagonalImage = global::SkiaSharp.SKImage.FromBitmap( bitmap );
                             {
  object obj = bitmap; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; bitmap = ( global::SkiaSharp.SKBitmap )( obj );
  }

                                          }
                             return bdiagonalImage;
        
      case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Cross :
                           dim = 6 ;
                           if ( ( crossImage == null )  || ( _color != crossColor ) ) {
                             bitmap = createBitmap( dim );
                             crossColor = _color;
                             sk_clr = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor( _color );
                             i_end = dim - 1; i = 0; if ( i<= i_end ) { i_end++ ;
                             do {
                               j_end = dim - 1; j = 0; if ( j<= j_end ) { j_end++ ;
                               do {
                                 // Row 3 and column 3 together form a plus sign that tiles into a
                                 // grid.
                                 if ( i == 3 || j == 3 ) {
                                   bitmap.SetPixel(
                                     i,
                                     j,
                                     sk_clr
                                   );

                                 }
                     j++ ; } while (j != j_end );}
                     i++ ; } while (i != i_end );}{
  object obj = crossImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; crossImage = ( global::SkiaSharp.SKImage )( obj );}

                             crossImage = global::SkiaSharp.SKImage.FromBitmap( bitmap );
                             {
  object obj = bitmap; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; bitmap = ( global::SkiaSharp.SKBitmap )( obj );
  }

                                          }
                             return crossImage;
        
      case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.DiagCross :
                           dim = 8 ;
                           if ( ( diagCrossImage == null )  || ( _color != diagCrossColor ) ) {
                             bitmap = createBitmap( dim );
                             diagCrossColor = _color;
                             sk_clr = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor( _color );
                             i_end = dim - 1; i = 0; if ( i<= i_end ) { i_end++ ;
                             do {
                               j_end = dim - 1; j = 0; if ( j<= j_end ) { j_end++ ;
                               do {
                                 // The second line here uses x + y = 8 rather than the 7 in
                                 // BDiagonal, so it runs from (1,7) to (7,1) with 7 pixels, and
                                 // (4,4) lies on both lines.
                                 if ( i == j || i + j == dim ) {
                                   bitmap.SetPixel(
                                     i,
                                     j,
                                     sk_clr
                                   );

                                 }
                     j++ ; } while (j != j_end );}
                     i++ ; } while (i != i_end );}{
  object obj = diagCrossImage; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; diagCrossImage = ( global::SkiaSharp.SKImage )( obj );}

                             diagCrossImage = global::SkiaSharp.SKImage.FromBitmap( bitmap );
                             {
  object obj = bitmap; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; bitmap = ( global::SkiaSharp.SKBitmap )( obj );
  }

                                          }
                             return diagCrossImage;
        
        // Solid, Clear and other styles have no tile, so the caller gets null.
        default :
          return null;
      }
    }
    /// <summary>
    /// All images start null, so the first createPattern call for any hatched style draws its tile
    /// whatever default-constructed color is stored beside it.
    /// </summary>
    public T_BrushExtensions(
    ) {
        horizontalImage = default( global::SkiaSharp.SKImage ) ;
        horizontalColor = new LorlaRel.RENNORIX.DRAROVEL_Color() ;
        verticalImage  = default( global::SkiaSharp.SKImage ) ;
        verticalColor = new LorlaRel.RENNORIX.DRAROVEL_Color() ;
        fdiagonalImage = default( global::SkiaSharp.SKImage ) ;
        fdiagonalColor = new LorlaRel.RENNORIX.DRAROVEL_Color() ;
        bdiagonalImage  = default( global::SkiaSharp.SKImage ) ;
        bdiagonalColor = new LorlaRel.RENNORIX.DRAROVEL_Color() ;
        crossImage  = default( global::SkiaSharp.SKImage ) ;
        crossColor = new LorlaRel.RENNORIX.DRAROVEL_Color() ;
        diagCrossImage = default( global::SkiaSharp.SKImage ) ;
        diagCrossColor = new LorlaRel.RENNORIX.DRAROVEL_Color() ;
    }
    #region static routines

    /// <summary>
    /// Creates a square bitmap of the given side and clears it to SKColors.Empty, which is fully
    /// transparent, so only pixels set later show. The false argument marks the bitmap as not
    /// opaque, which keeps the alpha. The null check skips the erase when PeekPixels yields no
    /// pixmap.
    /// </summary>
    internal static global::SkiaSharp.SKBitmap createBitmap( int _dimension ) {
      global::SkiaSharp.SKPixmap pixels   = default( global::SkiaSharp.SKPixmap ) ;
      global::SkiaSharp.SKBitmap bitmap   = new global::SkiaSharp.SKBitmap( _dimension, _dimension, false ) ;
      pixels = bitmap.PeekPixels() ;
      if ( pixels != null ) pixels.Erase( global::SkiaSharp.SKColors.Empty ) ;

      return bitmap;
    }
    #endregion
  }

  /// <summary>
  /// Holds one pen-and-brush state and the two SKPaint objects drawn with it. Setters compare with
  /// the stored value and set FChanged only on a real change. Prepare runs updatePaints only while
  /// FChanged is set and then applies the pattern shift.
  /// </summary>
  internal class T_PenBrushSkia : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
    public  global::SkiaSharp.SKPaint            StrokePaint ;
    public  global::SkiaSharp.SKPaint            FillPaint ;
    public  global::SkiaSharp.SKImage            PatternImage ;
    private LorlaRel.RENNORIX.DRAROVEL_Color      FColor ;
    private int                          FWidth ;
    private LorlaRel.RENNORIX.DRAROVEL_PenStyle   FStyle ;
    private LorlaRel.RENNORIX.DRAROVEL_LineCap    FCap ;
    private LorlaRel.RENNORIX.DRAROVEL_LineJoin   FJoin ;
    private float[]                      FDashPattern ;
    private LorlaRel.RENNORIX.DRAROVEL_BrushStyle FPatternStyle ;
    private LorlaRel.RENNORIX.DRAROVEL_Bitmap     FBitmap ;
    private System.Drawing.Point         FShift ;
    /// <summary>
    /// Set by every value setter except SetShift and cleared at the end of Prepare; it is the only
    /// condition Prepare checks before calling updatePaints.
    /// </summary>
    private bool                         FChanged ;

    /// <summary>
    /// Each doSet method stores the value and raises FChanged only when the value differs, so
    /// reassigning the same value does not trigger a rebuild at the next Prepare.
    /// </summary>
    protected internal void doSetColor( LorlaRel.RENNORIX.DRAROVEL_Color _value ) {
      if ( FColor != _value ) {
        FColor      = _value;
        FChanged = true;
      }
    }
    protected internal void doSetWidth( int _value ) {
      if ( FWidth != _value ) {
        FWidth      = _value;
        FChanged = true;
      }
    }
    protected internal void doSetStyle( LorlaRel.RENNORIX.DRAROVEL_PenStyle _value ) {
      if ( FStyle != _value ) {
        FStyle      = _value;
        FChanged = true;
      }
    }
    protected internal void doSetCap( LorlaRel.RENNORIX.DRAROVEL_LineCap _value ) {
      if ( FCap != _value ) {
        FCap = _value;
        FChanged = true;
      }
    }
    protected internal void doSetJoin( LorlaRel.RENNORIX.DRAROVEL_LineJoin _value ) {
      if ( FJoin != _value ) {
        FJoin = _value;
        FChanged = true;
      }
    }
    /// <summary>
    /// Both branches compare arrays by reference. Editing the current array in place and passing it
    /// again therefore does not set FChanged; a new array must be passed to have updatePaints
    /// rebuild the dash effect.
    /// </summary>
    protected internal void doSetDashPattern( float[]                 _value ) {
      if ( FDashPattern != null ) {
        if ( _value != FDashPattern ) {
          FDashPattern  =  _value;
          FChanged = true;
        }
      }
      else
        if ( FDashPattern != _value ) {
          FDashPattern      = _value;
          FChanged = true;
        }
    }
    protected internal void doSetPatternStyle( LorlaRel.RENNORIX.DRAROVEL_BrushStyle _value ) {
      if ( FPatternStyle != _value ) {
        FPatternStyle      = _value;
        FChanged = true;
      }
    }
    protected internal void doSetBitmap( LorlaRel.RENNORIX.DRAROVEL_Bitmap _value ) {
      // Operator precedence reads this as a reference change, or a held bitmap that reports itself
      // not Equal to the new value; either one sets FChanged. Passing null while FBitmap is
      // already null does neither.
      if ( !object.ReferenceEquals( FBitmap, _value ) || ( FBitmap != null ) && ( !FBitmap.Equals( _value ) ) ) {
        FBitmap  =  _value;
        FChanged = true;
      }
    }

    /// <summary>
    ///   Destroy an instance.
    /// </summary>
    protected internal override void doDestroy (
    ) {
      {
        // Both paints go through FreeObject via an object local and are cast back, because
        // FreeObject takes an object by reference.
        object obj = FillPaint; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; FillPaint = ( global::SkiaSharp.SKPaint )( obj );
      }
      {
        object obj = StrokePaint; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; StrokePaint = ( global::SkiaSharp.SKPaint )( obj );
      }
      base.doDestroy();
    }
    /// <summary>
    /// The paints are set up to match the initial field values: black, width 1, solid, round caps
    /// and joins, an antialiased stroke and a plain fill. FChanged starts false, so Prepare skips
    /// updatePaints until a setter changes something, and these settings are used as they are.
    /// </summary>
    public T_PenBrushSkia(
    ) {
        StrokePaint     = default( global::SkiaSharp.SKPaint ) ;
        FillPaint     = default( global::SkiaSharp.SKPaint ) ;
        PatternImage = default( global::SkiaSharp.SKImage ) ;
      StrokePaint                           = new global::SkiaSharp.SKPaint() ;
      StrokePaint.IsAntialias      = true ;
      StrokePaint.Style            = global::SkiaSharp.SKPaintStyle.Stroke ;
      StrokePaint.Color            = new global::SkiaSharp.SKColor( 0, 0, 0 ) ;
      StrokePaint.StrokeWidth      = 1 ;
      StrokePaint.StrokeCap        = global::SkiaSharp.SKStrokeCap.Round ;
      StrokePaint.StrokeJoin       = global::SkiaSharp.SKStrokeJoin.Round ;
      FillPaint            = new global::SkiaSharp.SKPaint() ;
      FillPaint.Style      = global::SkiaSharp.SKPaintStyle.Fill ;
      FColor     = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
      FWidth     = 1;
      FStyle    = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
      FCap   = LorlaRel.RENNORIX.DRAROVEL_LineCap.Round;
      FJoin  = LorlaRel.RENNORIX.DRAROVEL_LineJoin.Round;
      FPatternStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
      FDashPattern = default(float[]);
      FBitmap  = default(LorlaRel.RENNORIX.DRAROVEL_Bitmap);
      FShift = new System.Drawing.Point() ;
      FChanged         = false;
    }
    /// <summary>
    /// Brings the paints up to date before drawing on the given canvas. updatePaints runs first
    /// because it resets the canvas flags and the fill image filter; the offset filter is applied
    /// after it so that reset cannot remove it.
    /// </summary>
    public void Prepare(
      LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp         _rnd,
      LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas,
      LorlaRel.RENNORIX.DRAROVEL_Shape               _shape
    ) {
      T_UpdateContext local = new T_UpdateContext(
                                   _canvas: _canvas ,
                                   _rnd: _rnd ,
                                   _owner: this
                                 ) ;
      if( FChanged ) updatePaints( ref local ) ;

      // isBitmapStroke is read from the canvas as it stands, since updatePaints sets it only when
      // it runs. When it is true the fill is offset by the pattern shift; a shift of (2, 3) moves
      // the tiles 2 pixels right and 3 pixels down.
      if ( local._canvas.isBitmapStroke ) {
        FillPaint.ImageFilter = global::SkiaSharp.SKImageFilter.CreateOffset(
          (float)( GetShift().X ), (float)( GetShift().Y ), null, null
        );
      }
      // Cleared last, so any change made between Prepare calls is picked up on the next one.
      FChanged = false;
    }
    /// <summary>
    /// Color, Width and Style route their setters through the doSet methods, so an assignment marks
    /// the paints for rebuild only when the value changes.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_Color Color {
      get {
        return FColor;
      }
      set {
        doSetColor(  value );
      }
    }
    public int Width {
      get {
        return FWidth;
      }
      set {
        doSetWidth(  value );
      }
    }
    public LorlaRel.RENNORIX.DRAROVEL_PenStyle Style {
      get {
        return FStyle;
      }
      set {
        doSetStyle(  value );
      }
    }

    /// <summary>
    ///   Line cap getter.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_LineCap GetCap(
    ) {
      return FCap;
    }

    /// <summary>
    ///   Line cap setter.
    /// </summary>
    /// <param name="_value">
    ///   New line cap.
    /// </param>
    public void SetCap(
      LorlaRel.RENNORIX.DRAROVEL_LineCap _value
    ) {
      // A cap takes effect only for the Solid pen style; updatePaints forces Butt for every other
      // style.
      doSetCap(_value);
    }

    /// <summary>
    ///   Line join getter.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_LineJoin GetJoin(
    ) {
      return FJoin;
    }

    /// <summary>
    ///   Line join setter.
    /// </summary>
    /// <param name="_value">
    ///   New line join.
    /// </param>
    public void SetJoin(
      LorlaRel.RENNORIX.DRAROVEL_LineJoin _value
    ) {
      doSetJoin(_value);
    }

    /// <summary>
    ///   Dash pattern getter.
    /// </summary>
    public float[] GetDashPattern(
    ) {
      return FDashPattern;
    }

    /// <summary>
    ///   Dash pattern setter.
    /// </summary>
    /// <param name="_value">
    ///   New dash pattern.
    /// </param>
    public void SetDashPattern(
      float[] _value
    ) {
      // The array is stored by reference, not copied; doSetDashPattern decides what counts as a
      // change.
      doSetDashPattern(_value);
    }

    /// <summary>
    ///   Pattern style getter.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_BrushStyle GetPatternStyle(
    ) {
      return FPatternStyle;
    }

    /// <summary>
    ///   Pattern style setter.
    /// </summary>
    /// <param name="_value">
    ///   New pattern style.
    /// </param>
    public void SetPatternStyle(
      LorlaRel.RENNORIX.DRAROVEL_BrushStyle _value
    ) {
      // A non-empty Bitmap takes precedence in updatePaints, so this style matters only when the
      // bitmap is nil or empty; Solid and Clear give no pattern.
      doSetPatternStyle(_value);
    }
    public LorlaRel.RENNORIX.DRAROVEL_Bitmap Bitmap {
      get {
        return FBitmap;
      }
      set {
        doSetBitmap(  value );
      }
    }

    /// <summary>
    ///   Pattern shift getter.
    /// </summary>
    /// <returns>
    ///   Current pattern shift.
    /// </returns>
    public System.Drawing.Point GetShift(
    ) {
      return FShift;
    }

    /// <summary>
    ///   Pattern shift setter.
    /// </summary>
    /// <param name="_value">
    ///   New pattern shift.
    /// </param>
    public void SetShift(
      System.Drawing.Point
      _value
    ) {
      // Does not set FChanged, because every Prepare call reads the shift afresh while the canvas
      // is in bitmap-stroke mode, so no paint rebuild is needed.
      FShift = _value;
    }
    #region static routines
    /// <summary>
    /// Rebuilds the paints from the owner's fields in a fixed order: reset the shared state, choose
    /// the fill source, choose the path effect, then set width, cap and join. It also sets the
    /// canvas flags skipStroke and isBitmapStroke, which stay on the canvas after it returns.
    /// </summary>
    internal static void updatePaints( ref T_UpdateContext a ) {
      global::SkiaSharp.SKCanvas canvas = a._canvas.Canvas ;
      // Both flags are reset first, so each rebuild starts from a plain stroke with no pattern.
      a._canvas.skipStroke          = false ;
      a._canvas.isBitmapStroke  = false ;
      a.owner.FillPaint.Shader     = null ;
      a.owner.FillPaint.ImageFilter = null;
      // The image copied from a previous bitmap belongs to this owner and is disposed before any
      // new one is made.
      if ( a.owner.PatternImage != null ) {
        a.owner.PatternImage.Dispose(); a.owner.PatternImage = null ;
      }
      // The stroke color is set from FColor first; the pattern branches below overwrite it with
      // white.
      a.owner.StrokePaint.Color =
      LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor( a.owner.FColor );
      // A non-empty bitmap takes precedence over any hatch style: its SKImage data is copied into
      // PatternImage, which stays owned here until the next rebuild.
      if( !LorlaRel.RENNORIX.DRAROVEL_Bitmap.IsNilOrEmpty( a.owner.FBitmap ) ) {
        a.owner.PatternImage = LorlaRel.RENNORIX.SkiaSharp.__Global.CopySKImage(
          a.owner.FBitmap.GetData( LorlaRel.RENNORIX.SkiaSharp.__Global.BitmapFactorySkia(), null ) as global::SkiaSharp.SKImage
        );
        // Repeat tile mode on both axes fills any shape with copies of the image.
        a.owner.FillPaint.Shader = a.owner.PatternImage.ToShader(
          global::SkiaSharp.SKShaderTileMode.Repeat, global::SkiaSharp.SKShaderTileMode.Repeat
        );
        a.owner.StrokePaint.Color = global::SkiaSharp.SKColors.White ;
        a._canvas.isBitmapStroke = true ;
      }
      else
      if ( a.owner.FPatternStyle != LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid
            && a.owner.FPatternStyle != LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear
         ) {
        // The hatch image comes from the renderer and is not stored in PatternImage, so this
        // method never disposes it.
        global::SkiaSharp.SKImage pattern =
          a._rnd.getBrushPattern ( a.owner.FPatternStyle, a.owner.FColor );
        a.owner.FillPaint.Shader = pattern.ToShader(
          global::SkiaSharp.SKShaderTileMode.Repeat, global::SkiaSharp.SKShaderTileMode.Repeat
        ) ;
        a.owner.StrokePaint.Color = global::SkiaSharp.SKColors.White ;
        a._canvas.isBitmapStroke = true ;
      }
      // A Clear pen draws no outline: the path effect is dropped, and skipStroke marks the canvas
      // to skip stroking.
      if ( a.owner.FStyle == LorlaRel.RENNORIX.DRAROVEL_PenStyle.Clear ) {
        a.owner.StrokePaint.PathEffect =  null ;
        a._canvas.skipStroke = true ;
      }
      else {
        // A non-empty custom dash pattern takes precedence over the pen style; an empty array
        // falls back to the style's effect.
        if ( a.owner.FDashPattern != null && a.owner.FDashPattern.Length > 0 )
          a.owner.StrokePaint.PathEffect =
            a._rnd.getDashPathEffect ( a.owner.FDashPattern, a.owner.FWidth ) ;
        else
          a.owner.StrokePaint.PathEffect =
          a._rnd.getPenPathEffect( a.owner.FStyle, a.owner.FWidth ) ;
      }
      // The width is set for every style, Clear included.
      a.owner.StrokePaint.StrokeWidth = a.owner.FWidth;
      // Only a solid pen honors the requested cap, and an unknown cap maps to Round.
      if ( a.owner.FStyle == LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid ) {
        switch ( a.owner.FCap ) {
          case  LorlaRel.RENNORIX.DRAROVEL_LineCap.Flat :
            a.owner.StrokePaint.StrokeCap = global::SkiaSharp.SKStrokeCap.Butt;
          break;
          case LorlaRel.RENNORIX.DRAROVEL_LineCap.Square :
            a.owner.StrokePaint.StrokeCap = global::SkiaSharp.SKStrokeCap.Square;
          break;
          case LorlaRel.RENNORIX.DRAROVEL_LineCap.Round :
            a.owner.StrokePaint.StrokeCap = global::SkiaSharp.SKStrokeCap.Round;
          break;
          default :
            a.owner.StrokePaint.StrokeCap = global::SkiaSharp.SKStrokeCap.Round;
          break;
        }
      }
      else {
        // Every non-solid style gets Butt, whatever FCap holds.
        a.owner.StrokePaint.StrokeCap = global::SkiaSharp.SKStrokeCap.Butt;
      }
      // Joins map one to one, and any unlisted value falls back to Round.
      switch ( a.owner.FJoin ) {
        case LorlaRel.RENNORIX.DRAROVEL_LineJoin.Miter :
          a.owner.StrokePaint.StrokeJoin = global::SkiaSharp.SKStrokeJoin.Miter;
        break;
        case LorlaRel.RENNORIX.DRAROVEL_LineJoin.Bevel :
          a.owner.StrokePaint.StrokeJoin = global::SkiaSharp.SKStrokeJoin.Bevel;
        break;
        case LorlaRel.RENNORIX.DRAROVEL_LineJoin.Round :
          a.owner.StrokePaint.StrokeJoin = global::SkiaSharp.SKStrokeJoin.Round;
        break;
        default :
          a.owner.StrokePaint.StrokeJoin = global::SkiaSharp.SKStrokeJoin.Round;
        break;
      }
    }

    #endregion
    /// <summary>
    /// Bundles the canvas, the owning pen-brush object and the renderer, so the static updatePaints
    /// can reach all three through one ref parameter.
    /// </summary>
    internal struct T_UpdateContext {
      public LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas;
      public T_PenBrushSkia owner;
      public LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _rnd;

      public T_UpdateContext(
        LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas ,
        LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _rnd ,
        T_PenBrushSkia _owner
      ) {
        this._canvas = _canvas;
        owner = _owner;
        this._rnd = _rnd;
      }
    };

  }
}
