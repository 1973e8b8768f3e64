/*
 * Turns a colour, a brush style, an optional source bitmap and a pixel density into one Direct2D
 * brush, held in DXBrush. A non-empty source bitmap takes precedence over the style and becomes a
 * tiled BitmapBrush, rescaled first when ppi differs from 96. Otherwise Solid and Clear give
 * solid-colour brushes, and every other style takes its tile from T_dxBrushCache.GetBitmap, again
 * rescaled for ppi. Every constructor except the one wrapping a ready Direct2D bitmap goes through
 * doCreate, and doDestroy disposes the brush.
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

  internal class T_dxBrush : DRAROVEL_ObjectDisposable
  {
    /// <summary>
    /// Holds either a SolidColorBrush or a tiled BitmapBrush, depending on the branch doCreate
    /// takes.
    /// </summary>
    public global::SharpDX.Direct2D1.Brush DXBrush;

    internal void doCreate( RenderTarget _tgt, T_dxBrushCache _bhc, DRAROVEL_Color _clr, DRAROVEL_BrushStyle _bst, DRAROVEL_Bitmap _bmp, int _ppi )
    {
      {
        DRAROVEL_Bitmap bmp = _bmp;
        int ppi = _ppi;
        var tgt = _tgt;
        // drm is this object, so every assignment to drm.DXBrush below sets this brush.
        var drm = this;
        var bst = _bst;
        var clr = _clr;
        var bhc = _bhc;
        T_dxColor clr_ = default(T_dxColor);
        global::SharpDX.Direct2D1.Bitmap bmp_ = null;
        DRAROVEL_Bitmap sbmp_ = null;
        Graphics grp_ = null;
        // Whichever bitmap branch runs, the resulting BitmapBrush is then set to wrap in both
        // directions, so the image tiles over the filled area.
        if (!DRAROVEL_Bitmap.IsNilOrEmpty(bmp))
        {
          // At any density other than 96 the source is redrawn at ppi/96 of its size, e.g. 16×16
          // pixels at 144 ppi become 24×24. Width*ppi is an integer product, and it is divided as
          // a double.
          if (ppi != 96)
          {
            sbmp_ = new DRAROVEL_Bitmap();
            sbmp_.NativeBitmap = new sd.Bitmap(
              (int)LorlaRel.RTL.__Global.RoundS((double)((bmp.NativeBitmap as sd.Bitmap).Width * ppi) / 96),
              (int)LorlaRel.RTL.__Global.RoundS((double)((bmp.NativeBitmap as sd.Bitmap).Height * ppi) / 96)
            );
            grp_ = Graphics.FromImage((System.Drawing.Image)(sbmp_.NativeBitmap as sd.Bitmap));
            // Half pixel offset together with nearest-neighbour interpolation keeps each source
            // pixel a hard block in the scaled copy instead of smoothing it.
            grp_.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            grp_.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            grp_.DrawImage((System.Drawing.Image)(bmp.NativeBitmap as sd.Bitmap), 0, 0, (sbmp_.NativeBitmap as sd.Bitmap).Width, (sbmp_.NativeBitmap as sd.Bitmap).Height);
            grp_.Dispose();
            // The Direct2D copy is disposed in the finally block once the brush has been built,
            // even if building it throws; the GDI+ copy is released after that.
            try
            {
              bmp_ = T_dxUtilities.BitmapToBitmap(tgt, sbmp_.NativeBitmap as sd.Bitmap);
              drm.DXBrush = new BitmapBrush(tgt, bmp_);
            }
            finally
            {
              (bmp_ as IDisposable)?.Dispose();
            }
            (sbmp_.NativeBitmap as sd.Bitmap).Dispose();
          }
          else
          {
            try
            {
              bmp_ = T_dxUtilities.BitmapToBitmap(_tgt, bmp.NativeBitmap as sd.Bitmap);
              drm.DXBrush = new BitmapBrush(tgt, bmp_);
            }
            finally
            {
              (bmp_ as IDisposable)?.Dispose();
            }
          }
          ((drm.DXBrush) as BitmapBrush).ExtendModeX = global::SharpDX.Direct2D1.ExtendMode.Wrap;
          ((drm.DXBrush) as BitmapBrush).ExtendModeY = global::SharpDX.Direct2D1.ExtendMode.Wrap;
        }
        else
        {
          switch (bst)
          {
            case DRAROVEL_BrushStyle.Solid:
              {
                clr_ = new T_dxColor(clr);
                drm.DXBrush = new SolidColorBrush(tgt, clr_.DXColor4);
              }
              break;
            // Clear is fully transparent black, so filling with it draws nothing visible.
            case DRAROVEL_BrushStyle.Clear:
              {
                drm.DXBrush = new SolidColorBrush(tgt, new global::SharpDX.Color4(0, 0, 0, 0));
              }
              break;
            default:
              {
                clr_ = new T_dxColor(clr);
                // Hatch tiles come from the cache, which keeps ownership of them, so only the
                // scaled copy made below is disposed here. For example, an 8×8 tile at 192 ppi
                // becomes 16×16.
                bmp_ = bhc.GetBitmap(tgt, clr_, bst);
                if (ppi != 96)
                {
                  bmp_ = T_dxUtilities.CreateScaledBitmap(tgt, bmp_, LorlaRel.RTL.__Global.Point(
                    (int)LorlaRel.RTL.__Global.RoundS((bmp_.Size.Width * ppi) / 96),
                    (int)LorlaRel.RTL.__Global.RoundS((bmp_.Size.Height * ppi) / 96)
                  ));
                  try
                  {
                    drm.DXBrush = new BitmapBrush(_tgt, bmp_);
                  }
                  finally
                  {
                    (bmp_ as IDisposable)?.Dispose();
                  }
                }
                else
                {
                  drm.DXBrush = new BitmapBrush(_tgt, bmp_);
                }
                ((drm.DXBrush) as BitmapBrush).ExtendModeX = global::SharpDX.Direct2D1.ExtendMode.Wrap;
                ((drm.DXBrush) as BitmapBrush).ExtendModeY = global::SharpDX.Direct2D1.ExtendMode.Wrap;
              }
              break;
          }
        }
      }
    }

    protected internal override void doDestroy()
    {
      DXBrush.Dispose();
    }

    public T_dxBrush( RenderTarget _tgt, T_dxBrushCache _bhc, DRAROVEL_Brush _bsh )
    {
      // A DRAROVEL_Brush carries no bitmap and is built at 96 ppi, so it yields a solid, clear or
      // hatch brush without any scaling.
      doCreate(_tgt, _bhc, _bsh.Color, _bsh.Style, null, 96);
    }

    public T_dxBrush( RenderTarget _tgt, T_dxBrushCache _bhc, DRAROVEL_Color _clr, DRAROVEL_BrushStyle _bst, DRAROVEL_Bitmap _bmp, int _ppi )
    {
      doCreate(_tgt, _bhc, _clr, _bst, _bmp, _ppi);
    }

    public T_dxBrush( RenderTarget _tgt, global::SharpDX.Direct2D1.Bitmap _bmp )
    {
      // _bmp is not disposed here; the caller keeps it, and the brush tiles it in both directions.
      DXBrush = new BitmapBrush( _tgt, _bmp ) ;
      (DXBrush as BitmapBrush).ExtendModeX = ExtendMode.Wrap;
      (DXBrush as BitmapBrush).ExtendModeY = ExtendMode.Wrap;
    }
  }
}
