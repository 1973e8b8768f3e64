/*
 * Keeps one small Direct2D hatch tile per hatch style, six slots in all, each painted in the last
 * colour requested for that style. GetBitmap maps the style to a slot and rebuilds that slot's
 * tile only when the slot is empty or the ARGB value of its colour differs. It then returns the
 * cached bitmap, which stays owned by the cache. Tiles are built as BGRA byte arrays that are
 * transparent except for the pattern's pixels, and doDestroy disposes whichever slots hold a
 * bitmap.
 */
namespace LorlaRel.RENNORIX.SharpDX
{
  using System;
  using System.Xml.Serialization;
  using System.Drawing;

  using LorlaRel.RENNORIX;
  using LorlaRel.RTL;

  using global::SharpDX.Direct2D1;
  using sd = System.Drawing;

  internal class T_dxBrushCache : DRAROVEL_ObjectDisposable
  {
    /// <summary>
    /// Slot order: 0 BDiagonal, 1 Cross, 2 DiagCross, 3 FDiagonal, 4 Horizontal, 5 Vertical. Each
    /// entry pairs a bitmap with the colour it was drawn in.
    /// </summary>
    internal T_dxBrushCacheBitmap[] aBitmap;

    protected internal override void doDestroy()
    {
      int i;
      // The bound is inclusive, so the loop covers all six slots, 0 through 5.
      int iMax = 5 ;
      for ( i = 0 ;i <= iMax ; i++ )
        if ( aBitmap[i].DXBitmap != null )
           aBitmap[i].DXBitmap.Dispose () ;
    }

    public T_dxBrushCache()
    {
      // Resizing the null field creates the six-slot array; GetBitmap and doDestroy index it
      // without further checks.
      System.Array.Resize <T_dxBrushCacheBitmap>(ref aBitmap, 6);
    }

    public global::SharpDX.Direct2D1.Bitmap GetBitmap( RenderTarget _tgt, T_dxColor _clr, DRAROVEL_BrushStyle _bst )
    {
      int iPos ;
      byte[] aByte = null ;
      int iDim = 0 ;
      int i ;
      int k ;
      T_dxColor oColor ;

      iPos = 0 ;

      // Any style not listed here, Solid and Clear included, stays at slot 0 and so receives the
      // BDiagonal tile.
      switch ( _bst ) {
        case DRAROVEL_BrushStyle.Horizontal   : iPos = 4 ;
                                            break ;
        case DRAROVEL_BrushStyle.Vertical     : iPos = 5 ;
                                            break ;
        case DRAROVEL_BrushStyle.FDiagonal    : iPos = 3 ;
                                            break ;
        case DRAROVEL_BrushStyle.BDiagonal    : iPos = 0 ;
                                            break ;
        case DRAROVEL_BrushStyle.Cross        : iPos = 1 ;
                                            break ;
        case DRAROVEL_BrushStyle.DiagCross    : iPos = 2 ;
                                            break ;
      }

      oColor = _clr ;
      // A colour change replaces the slot's bitmap; the previous one is disposed first.
      if ( aBitmap[iPos].DXBitmap == null || aBitmap[iPos].GISColor.ARGB != oColor.GISColor.ARGB ) {
        // Only one colour per style is cached, so alternating two colours on the same style
        // rebuilds the tile on every call.
        aBitmap[iPos].GISColor = oColor.GISColor ;

        switch ( iPos ) {
          // Pixels are written row-major, with i as row and k as column, four bytes each in B, G,
          // R, A order at offset 4*(i*iDim+k). Here the coloured pixels lie where i+k == 7, the
          // line from the top-right corner (0,7) to the bottom-left (7,0). All other pixels are
          // zero, which is fully transparent.
          case  0 : { // BDiagonal
                   iDim = 8;
                   System.Array.Resize <byte>(ref aByte,iDim * iDim * 4);
                   for (  i = 0 ; i <= iDim - 1; i++ )
                     for (  k = 0 ; k <= iDim - 1; k++ )
                       if ( i + k != iDim - 1 ) {
                         aByte[4 * (i * iDim + k)] = 0;
                         aByte[4 * (i * iDim + k) + 1] = 0;
                         aByte[4 * (i * iDim + k) + 2] = 0;
                         aByte[4 * (i * iDim + k) + 3] = 0;
                       }
                       else {
                         aByte[4 * (i * iDim + k)] = oColor.B;
                         aByte[4 * (i * iDim + k) + 1] = oColor.G;
                         aByte[4 * (i * iDim + k) + 2] = oColor.R;
                         aByte[4 * (i * iDim + k) + 3] = oColor.A;
                       }
                   break;
                 }
          // A 6×6 tile coloured along row 3 and column 3 (iDim/2), a plus shape whose arms join
          // those of neighbouring tiles when tiled.
          case  1 : { // cross
                   iDim = 6;
                   System.Array.Resize <byte>(ref aByte,iDim * iDim * 4);
                   for (  i = 0 ; i <= iDim - 1; i++ )
                     for (  k = 0 ; k <= iDim - 1; k++ )
                       if ( i != iDim / 2 && k != iDim / 2 ) {
                         aByte[4 * (i * iDim + k)] = 0;
                         aByte[4 * (i * iDim + k) + 1] = 0;
                         aByte[4 * (i * iDim + k) + 2] = 0;
                         aByte[4 * (i * iDim + k) + 3] = 0;
                       }
                       else {
                         aByte[4 * (i * iDim + k)] = oColor.B;
                         aByte[4 * (i * iDim + k) + 1] = oColor.G;
                         aByte[4 * (i * iDim + k) + 2] = oColor.R;
                         aByte[4 * (i * iDim + k) + 3] = oColor.A;
                       }
                   break;
                 }
          // Coloured where i == k or i + k == 8. Together with (0,0) from the main diagonal, this
          // marks every pixel whose i + k is a multiple of 8, e.g. (1,7) and (7,1). When the
          // 8-pixel tile wraps, both diagonals therefore run on unbroken and cross at (0,0) and
          // (4,4).
          case  2 : { // diag cross
                   iDim = 8;
                   System.Array.Resize <byte>(ref aByte,iDim * iDim * 4);
                   for (  i = 0 ; i <= iDim - 1; i++ )
                     for (  k = 0 ; k <= iDim - 1; k++ )
                       if ( i != k && i + k != iDim ) {
                         aByte[4 * (i * iDim + k)] = 0;
                         aByte[4 * (i * iDim + k) + 1] = 0;
                         aByte[4 * (i * iDim + k) + 2] = 0;
                         aByte[4 * (i * iDim + k) + 3] = 0;
                       }
                       else {
                         aByte[4 * (i * iDim + k)] = oColor.B;
                         aByte[4 * (i * iDim + k) + 1] = oColor.G;
                         aByte[4 * (i * iDim + k) + 2] = oColor.R;
                         aByte[4 * (i * iDim + k) + 3] = oColor.A;
                       }
                   break;
                 }
          // Only the main diagonal i == k is coloured, running from (0,0) to (7,7).
          case  3 : { // forward
                   iDim = 8;
                   System.Array.Resize <byte>(ref aByte, iDim * iDim * 4);
                   for (  i = 0 ; i <= iDim - 1; i++ )
                     for (  k = 0 ; k <= iDim - 1; k++ )
                       if ( i != k ) {
                         aByte[4 * (i * iDim + k)] = 0;
                         aByte[4 * (i * iDim + k) + 1] = 0;
                         aByte[4 * (i * iDim + k) + 2] = 0;
                         aByte[4 * (i * iDim + k) + 3] = 0;
                       }
                       else {
                         aByte[4 * (i * iDim + k)] = oColor.B;
                         aByte[4 * (i * iDim + k) + 1] = oColor.G;
                         aByte[4 * (i * iDim + k) + 2] = oColor.R;
                         aByte[4 * (i * iDim + k) + 3] = oColor.A;
                       }
                   break;
                 }
          // Only row 3 is coloured, which gives one horizontal line every 6 pixels once tiled.
          case  4 : { // horizontal
                   iDim = 6;
                   System.Array.Resize <byte>(ref aByte, iDim * iDim * 4);
                   for (  i = 0 ; i <= iDim - 1; i++ )
                     for (  k = 0 ; k <= iDim - 1; k++ )
                       if ( i == iDim / 2 ) {
                         aByte[4 * (i * iDim + k)] = oColor.B;
                         aByte[4 * (i * iDim + k) + 1] = oColor.G;
                         aByte[4 * (i * iDim + k) + 2] = oColor.R;
                         aByte[4 * (i * iDim + k) + 3] = oColor.A;
                       }
                       else {
                         aByte[4 * (i * iDim + k)] = 0;
                         aByte[4 * (i * iDim + k) + 1] = 0;
                         aByte[4 * (i * iDim + k) + 2] = 0;
                         aByte[4 * (i * iDim + k) + 3] = 0;
                       }
                   break ;
                 }
          // Only column 3 is coloured, which gives one vertical line every 6 pixels once tiled.
          case  5 : { // vertical
                   iDim = 6;
                   System.Array.Resize <byte>(ref aByte, iDim * iDim * 4);
                   for (  i = 0 ; i <= iDim - 1; i++ )
                     for (  k = 0 ; k <= iDim - 1; k++ )
                       if ( k != iDim / 2 ) {
                         aByte[4 * (i * iDim + k)] = 0;
                         aByte[4 * (i * iDim + k) + 1] = 0;
                         aByte[4 * (i * iDim + k) + 2] = 0;
                         aByte[4 * (i * iDim + k) + 3] = 0;
                       }
                       else {
                         aByte[4 * (i * iDim + k)] = oColor.B;
                         aByte[4 * (i * iDim + k) + 1] = oColor.G;
                         aByte[4 * (i * iDim + k) + 2] = oColor.R;
                         aByte[4 * (i * iDim + k) + 3] = oColor.A;
                       }
                   break;
                 }
        }

        aBitmap[iPos].DXBitmap?.Dispose() ;
        // The tile is square, iDim pixels on a side: 8 for the diagonal patterns, giving a
        // 256-byte array, and 6 for cross, horizontal and vertical, giving 144 bytes.
        aBitmap[iPos].DXBitmap = T_dxUtilities.CreateBitmap(
          _tgt, LorlaRel.RTL.__Global.Point( iDim, iDim ), aByte, 0, false
        );
      }

      // Callers must not dispose the returned bitmap; it stays valid until this slot's colour
      // changes or the cache is destroyed.
      return aBitmap[iPos].DXBitmap ;
    }
  }
}
