/*
 * Builds SkiaSharp stroke and fill helpers for the renderer. DRAROVEL_PenCache turns a pen style
 * and width, or a caller's float pattern, into an SKPathEffect dash. DRAROVEL_BrushCache paints
 * small hatch tiles into SKImage objects, one per hatch brush style. Each style keeps its own
 * group of fields, and the brush cache and the pattern method rebuild a group only when the input
 * differs from what they stored. Images returned by the brush cache stay owned by the cache and
 * are released in its doDestroy.
 */
using System;
using System.Drawing;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.SkiaSharp
{
  using global::SkiaSharp;
  /// <summary>
  /// Pen and brush caches.
  /// </summary>
  internal class SkiaSharp
  {
    #region DRAROVEL_PenCache

    /// <summary>
    /// Pen cache class used to avoid reconstruction pen object every time
    /// </summary>
    internal class DRAROVEL_PenCache : DRAROVEL_Object
    {

      /// <summary>
      /// Start value for each last* width field. Any real pen width compares unequal to it, so the
      /// first request for a style always builds that style's effect.
      /// </summary>
      const int NoneDash = int.MaxValue;

      /// <summary>
      /// Each dash style has its own last-width field, interval array and built SKPathEffect. The
      /// four groups are independent, so asking for one style never touches another style's arrays
      /// or effect.
      /// </summary>
      private Int32 lastDash = NoneDash;
      private Single[] dash1Array;
      private SKPathEffect cachedDash1;

      private Int32 lastDot = NoneDash;
      private Single[] dash2Array;
      private SKPathEffect cachedDash2;

      private Int32 lastDashDot = NoneDash;
      private Single[] dash3Array;
      private SKPathEffect cachedDashDot;

      private Int32 lastDashDotDot = NoneDash;
      private Single[] dash4Array;
      private SKPathEffect cachedDashDotDot;

      /// <summary>
      /// Copy of the caller's last custom pattern, compared element by element in GetDashPattern.
      /// It is null, and cachedDashPattern is null, until the first pattern has been built.
      /// </summary>
      private Single[] lastDashPattern = null;
      private SKPathEffect cachedDashPattern = null;


      /// <summary>
      /// Object instance constructor.
      /// </summary>
      public DRAROVEL_PenCache(
      )
      {
      }

      /// <summary>
      /// Stroke dash definition for dash styles.
      /// </summary>
      /// <param name="_style">
      /// Style to be used
      /// </param>
      /// <param name="_width">
      /// Pen width
      /// </param>
      /// <returns>
      /// SKPathEffect for dash style
      /// </returns>
      public SKPathEffect BuildDash(
        DRAROVEL_PenStyle _style,
        int           _width
      )
      {
        // Intervals alternate drawn and skipped lengths and scale with the pen width. For width 2,
        // Dash gives {6, 2}, Dot {2, 2}, DashDot {6, 2, 2, 2} and DashDotDot {6, 2, 2, 2, 2, 2}.
        switch( _style )
        {
        case DRAROVEL_PenStyle.Dash:
          // Array.Resize on a null reference allocates a new array of the given length. The
          // interval array is therefore created once per style and overwritten in place
          // afterwards.
          if( dash1Array == null )
            Array.Resize<Single>( ref dash1Array, 2 );
          // The intervals and effect are rebuilt when the width differs from the stored last width
          // for this style.
          if( _width != lastDash )
          {
            dash1Array[0] = (Single)( 3.0f * _width );
            dash1Array[1] = (Single)( 1.0f * _width );
            cachedDash1 = SKPathEffect.CreateDash( dash1Array, 0.0f );
          }
          return cachedDash1;
        case DRAROVEL_PenStyle.Dot:
          if( dash2Array == null )
            Array.Resize<Single>( ref dash2Array, 2 );
          if( _width != lastDot )
          {
            dash2Array[0] = (Single)( 1.0f * _width );
            dash2Array[1] = (Single)( 1.0f * _width );
            cachedDash2 = SKPathEffect.CreateDash( dash2Array, 0.0f );
          }
          return cachedDash2;
        // The dash-dot pattern needs four intervals: a long dash, a gap, a dot and a gap.
        case DRAROVEL_PenStyle.DashDot:
          if( dash3Array == null )
            Array.Resize<Single>( ref dash3Array, 4 );
          if( _width != lastDashDot )
          {
            dash3Array[0] = (Single)( 3.0f * _width );
            dash3Array[1] = (Single)( 1.0f * _width );
            dash3Array[2] = (Single)( 1.0f * _width );
            dash3Array[3] = (Single)( 1.0f * _width );
            cachedDashDot = SKPathEffect.CreateDash( dash3Array, 0.0f );
          }
          return cachedDashDot;
        // Six intervals give one long dash followed by two dot-and-gap pairs.
        case DRAROVEL_PenStyle.DashDotDot:
          if( dash4Array == null )
            Array.Resize<Single>( ref dash4Array, 6 );
          if( _width != lastDashDotDot )
          {
            dash4Array[0] = (Single)( 3.0f * _width );
            dash4Array[1] = (Single)( 1.0f * _width );
            dash4Array[2] = (Single)( 1.0f * _width );
            dash4Array[3] = (Single)( 1.0f * _width );
            dash4Array[4] = (Single)( 1.0f * _width );
            dash4Array[5] = (Single)( 1.0f * _width );
            cachedDashDotDot = SKPathEffect.CreateDash( dash4Array, 0.0f );
          }
          return cachedDashDotDot;
        }

        // Any style without a case here gets no path effect.
        return null;
      }

      /// <summary>
      /// Stroke dash definition for dash pattern.
      /// </summary>
      /// <param name="_dash">
      /// Pattern to be used
      /// </param>
      /// <param name="_width">
      /// Pen width
      /// </param>
      /// <returns>
      /// SKPathEffect for dash style
      /// </returns>
      public SKPathEffect GetDashPattern(
        float[] _dash,
        int _width
      )
      {
        Single[] dash = null;
        int i, idx;
        bool eq = true;

        // Lengths are compared first, with null counted as length 0, and then the elements. Two
        // null or empty patterns count as equal, so the stored effect is returned unchanged; that
        // effect is null if nothing has been built yet.
        if( ( lastDashPattern != null ? lastDashPattern.Length : 0 ) == ( _dash != null ? _dash.Length : 0 ) )
        {
          if( _dash != null )
          {
            for( i = 0; i < _dash.Length; i++ )
            {
              if( _dash[i] != lastDashPattern[i] )
              {
                eq = false;
                break;
              }
            }
          }
        }
        else
          eq = false;

        if( eq )
          return cachedDashPattern;

        idx = 0;
        // Twice the input length leaves room for the extra leading zero and for padding. The array
        // is trimmed to idx further down.
        Array.Resize<Single>( ref dash, 2 * ( _dash != null ? _dash.Length : 0 ) );
        if( _dash != null )
        {
          for( i = 0; i < _dash.Length; i++ )
          {
            // A negative first entry makes the pattern start with a gap. A zero-length drawn
            // segment is inserted and the absolute value becomes the first skipped interval, so
            // {-2, 3, 4} becomes {0, 2, 3, 4}. Negative entries after the first are only made
            // positive.
            if( i == 0 && _dash[i] < 0 )
            {
              dash[idx] = 0;
              idx++;
              dash[idx] = (Single)Math.Abs( _dash[i] );
              idx++;
            }
            else
            {
              dash[idx] = (Single)Math.Abs( _dash[i] );
              idx++;
            }
          }
        }
        // Intervals come in drawn and skipped pairs, so an odd count is padded with one trailing
        // zero. The resize keeps a slot the larger allocation left at 0, so {5, 2, 1} becomes {5,
        // 2, 1, 0}.
        if( idx % 2 == 1 )
          idx++;

        Array.Resize<Single>( ref dash, idx );

        // The caller's original values are stored, not the converted ones, so the next call
        // compares like with like. For a null input, Resize leaves an empty array rather than
        // null.
        Array.Resize<Single>( ref lastDashPattern, _dash != null ? _dash.Length : 0 );
        if( _dash != null )
        {
          for( i = 0; i < _dash.Length; i++ )
          {
            lastDashPattern[i] = _dash[i];
          }
        }

        // Phase 0 starts every pattern at its first interval.
        cachedDashPattern = SKPathEffect.CreateDash( dash, 0.0f );

        return cachedDashPattern;
      }
    }

    #endregion

    #region DRAROVEL_BrushCache

    /// <summary>
    /// Keeps one hatch tile image per hatch style, together with the color it was painted in.
    /// doDestroy releases all six images.
    /// </summary>
    internal class DRAROVEL_BrushCache : DRAROVEL_ObjectDisposable
    {

      SKImage cachedCross;
      DRAROVEL_Color cachedCrossColor;

      SKImage cachedDiagCross;
      DRAROVEL_Color cachedDiagCrossColor;

      SKImage cachedBDiag;
      DRAROVEL_Color cachedBDiagColor;

      SKImage cachedFDiag;
      DRAROVEL_Color cachedFDiagColor;

      SKImage cachedHorz;
      DRAROVEL_Color cachedHorzColor;

      SKImage cachedVert;
      DRAROVEL_Color cachedVertColor;

      /// <summary>
      /// Each image passes through an Object local because FreeObject takes its argument by ref as
      /// Object. Whatever it leaves is cast back into the typed field. base.doDestroy runs only
      /// after all images are handled.
      /// </summary>
      protected internal override void doDestroy()
      {
        Object obj = cachedCross;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        cachedCross = (SKImage)obj;
        obj = cachedDiagCross;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        cachedDiagCross = (SKImage)obj;
        obj = cachedBDiag;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        cachedBDiag = (SKImage)obj;
        obj = cachedFDiag;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        cachedFDiag = (SKImage)obj;
        obj = cachedHorz;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        cachedHorz = (SKImage)obj;
        obj = cachedVert;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        cachedVert = (SKImage)obj;

        base.doDestroy();
      }

      /// <summary>
      /// Get image based on brush style
      /// </summary>
      /// <param name="_style">
      ///  DRAROVEL_BrushStyle of brush
      /// </param>
      /// <param name="_color">
      /// DRAROVEL_Color of brush
      /// </param>
      /// <returns>
      /// SKImage image pattern
      /// </returns>
      public SKImage GetBrushImage(
        DRAROVEL_BrushStyle _style,
        DRAROVEL_Color _color
      )
      {
        SKBitmap bitmap;
        Int32 w, x, y;
        SKColor c;
        Object obj;

        SKImage result;
        // Cross, Horizontal and Vertical use 6 by 6 tiles with lines at index 3. The three
        // diagonal styles use 8 by 8 tiles. Any other style returns null.
        switch( _style )
        {
          case DRAROVEL_BrushStyle.Cross:
            w = 6;
            // A tile is repainted on first use or when the color differs from the one recorded for
            // this style. Alternating between two colors therefore repaints on every call.
            if( ( cachedCross == null ) || ( _color != cachedCrossColor ) )
            {
              bitmap = CreateBitmap( w );
              cachedCrossColor = _color;
              // Pixels that are not set keep the clear fill from CreateBitmap, so only the hatch
              // lines carry the color.
              c = __Global.SkiaColor( _color );
              for( x = 0; x <= w - 1; x++ )
              {
                for( y = 0; y <= w - 1; y++ )
                {
                  // With w = 6 this sets column 3 and row 3, which makes 11 pixels in a plus
                  // shape.
                  if( x == 3 || y == 3 )
                    bitmap.SetPixel( x, y, c );
                }
              }
              // The previous image is freed before the field is replaced. The bitmap is only a
              // painting surface and is released once the image has been made from it.
              obj = cachedCross;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
              cachedCross = SKImage.FromBitmap( bitmap );
              obj = bitmap;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
            result = cachedCross;
            break;
          case DRAROVEL_BrushStyle.DiagCross:
            w = 8;
            if( ( cachedDiagCross == null ) || ( _color != cachedDiagCrossColor ) )
            {
              bitmap = CreateBitmap( w );
              cachedDiagCrossColor = _color;
              c = __Global.SkiaColor( _color );
              for( x = 0; x <= w - 1; x++ )
              {
                for( y = 0; y <= w - 1; y++ )
                {
                  // On an 8 by 8 tile, x == y draws the main diagonal. x + y == 8 draws the other
                  // line, from (1, 7) to (7, 1). The two lines meet at (4, 4).
                  if( x == y || x + y == w )
                    bitmap.SetPixel( x, y, c );
                }
              }

              obj = cachedDiagCross;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
              cachedDiagCross = SKImage.FromBitmap( bitmap );
              obj = bitmap;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
            result = cachedDiagCross;
            break;
          case DRAROVEL_BrushStyle.BDiagonal:
            w = 8;
            if( ( cachedBDiag == null ) || ( _color != cachedBDiagColor ) )
            {
              bitmap = CreateBitmap( w );
              cachedBDiagColor = _color;
              c = __Global.SkiaColor( _color );
              for( x = 0; x <= w - 1; x++ )
              {
                for( y = 0; y <= w - 1; y++ )
                {
                  // x + y == 7 places one pixel per column, from (0, 7) to (7, 0). With y growing
                  // downward, the line rises to the right.
                  if( x + y == w - 1 )
                    bitmap.SetPixel( x, y, c );
                }
              }
              obj = cachedBDiag;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
              cachedBDiag = SKImage.FromBitmap( bitmap );
              obj = bitmap;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
            result = cachedBDiag;
            break;
          case DRAROVEL_BrushStyle.FDiagonal:
            w = 8;
            if( ( cachedFDiag == null ) || ( _color != cachedFDiagColor ) )
            {
              bitmap = CreateBitmap( w );
              cachedFDiagColor = _color;
              c = __Global.SkiaColor( _color );
              for( x = 0; x <= w - 1; x++ )
              {
                for( y = 0; y <= w - 1; y++ )
                {
                  // x == y runs from (0, 0) to (7, 7), the mirror of the BDiagonal line.
                  if( x == y )
                    bitmap.SetPixel( x, y, c );
                }
              }
              obj = cachedFDiag;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
              cachedFDiag = SKImage.FromBitmap( bitmap );
              obj = bitmap;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
            result = cachedFDiag;
            break;
          case DRAROVEL_BrushStyle.Horizontal:
            w = 6;
            if( ( cachedHorz == null ) || ( _color != cachedHorzColor ) )
            {
              bitmap = CreateBitmap( w );
              cachedHorzColor = _color;
              c = __Global.SkiaColor( _color );
              for( x = 0; x <= w - 1; x++ )
              {
                for( y = 0; y <= w - 1; y++ )
                {
                  // Row 3 across the full 6-pixel width.
                  if( y == 3 )
                    bitmap.SetPixel( x, y, c );
                }
              }
              obj = cachedHorz;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
              cachedHorz = SKImage.FromBitmap( bitmap );
              obj = bitmap;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
            result = cachedHorz;
            break;
          case DRAROVEL_BrushStyle.Vertical:
            w = 6;
            if( ( cachedVert == null ) || ( _color != cachedVertColor ) )
            {
              bitmap = CreateBitmap( w );
              cachedVertColor = _color;
              c = __Global.SkiaColor( _color );
              for( x = 0; x <= w - 1; x++ )
              {
                for( y = 0; y <= w - 1; y++ )
                {
                  // Column 3 down the full 6-pixel height.
                  if( x == 3 )
                    bitmap.SetPixel( x, y, c );
                }
              }
              obj = cachedVert;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
              cachedVert = SKImage.FromBitmap( bitmap );
              obj = bitmap;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
            result = cachedVert;
            break;
          default:
            result = null;
            break;
        }

        return result;
      }

      /// <summary>
      /// Makes a _sz by _sz bitmap with an alpha channel, since isOpaque is false. It is cleared to
      /// SKColors.Empty when its pixels can be peeked, so each tile starts with no color set.
      /// </summary>
      internal static SKBitmap CreateBitmap( Int32 _sz )
      {
        var res = new SKBitmap( _sz, _sz, false );
        SKPixmap pix = res.PeekPixels();
        if( pix != null )
          pix.Erase( SKColors.Empty );
        return res;
      }
    }

    #endregion
  }
}
