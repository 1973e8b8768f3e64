/*
 * Static and instance helpers for the DirectX 9 renderer work on map extents, camera geometry, sky
 * and sun drawing, view centring, mesh subsets and shape selection. Each static method takes a ref
 * record _me and reads or updates state through its members, so many results land there rather
 * than in a return value. GetCameraDistance runs RotateAroundZ, then RotateAroundY, then
 * RotateAroundX, and MakeVertex builds positions through MakeVector. CenterViewOnPoint depends on
 * GetCenterRayVerticalHit storing its near point in ea.z6e, and FindSelectedShape ends by calling
 * ApplySelectionColor when selecting. DrawSun draws from vertex 18, where PrepareSkyboxVertices
 * puts its last four vertices.
 */
using System;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  using global::SharpDX;
  using global::SharpDX.Direct3D9;
  using global::SharpDX.Mathematics.Interop;

  public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
  {
    /// <summary>
    /// Splits a packed 32-bit value into alpha, red, green and blue bytes, highest byte first; for
    /// example 0x80FF2010 gives a = 0x80, r = 0xFF, g = 0x20, b = 0x10.
    /// </summary>
    internal static DRAROVEL_Color ArgbToColor(
      ref Xw _me,
      uint aArgb
    )
    {
      // Shifting brings each channel to the low byte, and the 0xFF mask drops the higher channels
      // before the narrowing cast.
      byte a = (byte)( ( aArgb >> 24 ) & 0xFF );
      byte r = (byte)( ( aArgb >> 16 ) & 0xFF );
      byte g = (byte)( ( aArgb >>  8 ) & 0xFF );
      byte b = (byte)( ( aArgb >>  0 ) & 0xFF );

      var result = DRAROVEL_Color.FromARGB( a, r, g, b );
      return result;
    }

    /// <summary>
    /// Fills an integer pixel table for _me.ext through _me._lp.GetBitmap, at a size whose longer
    /// side is 2048 and whose shape follows the extent's width-to-height ratio. It copies the table
    /// into a DRAROVEL_Bitmap, passes that bitmap with _me.dx.e6J to Dq9, stores the result in
    /// _me.dx.h6C, and frees the bitmap.
    /// </summary>
    internal static void CreateBackgroundTexture(
      ref tNJ _me
    )
    {
      int[] bitmapTable = null ;
      int[] bitmapTableDest = null ;
      int newWidth;
      int newHeight;

      /// <summary>
      ///             Create a new bitmap in a greater resolution
      /// </summary>
      var ratio = (float)( ( _me.ext.XMax - _me.ext.XMin ) / ( _me.ext.YMax - _me.ext.YMin ) );
      // The ratio is extent width over height. At or below 1 the height is fixed at 2048 and the
      // width shrinks: an extent 1000 wide and 2000 high gives 0.5 and a 1024 x 2048 image. Above
      // 1 the width is fixed, so 2000 by 1000 gives 2048 x 1024.
      if( ratio <= 1.0f ) {
        newHeight = 2048;
        newWidth = (int)LorlaRel.RTL.__Global.TruncS( newHeight * ratio );
      }
      else {
        newWidth = 2048;
        newHeight = (int)LorlaRel.RTL.__Global.TruncS( (double)newWidth / ratio );
      }

      // Array.Resize on the null table allocates it with one int per pixel, matching the newWidth
      // and newHeight given to GetBitmap.
      int table_size = newWidth * newHeight;
      Array.Resize<int>( ref bitmapTable, table_size );
      _me._lp.GetBitmap( _me.ext, bitmapTable, newWidth, newHeight );

      var imgDest = new DRAROVEL_Bitmap( newWidth, newHeight );
      // The finally block releases the source table, stores the Dq9 result and frees the bitmap
      // whether or not locking or copying throws.
      try {
       /// <summary>
       ///             Bind bitmaps pixels for drawing
       /// </summary>
       imgDest.LockPixels( ref bitmapTableDest, true ) ;
       /// <summary>
       ///             Put pixels in bitmap
       /// </summary>
       table_size = newWidth * newHeight;
       // Copies the whole width-times-height pixel run; LockPixels must have handed back a
       // destination array at least that long.
       Array.Copy( bitmapTable, 0, bitmapTableDest, 0, table_size );
       // Unlocking inside the try ends the pixel binding before the finally block passes imgDest
       // to Dq9.
       imgDest.UnlockPixels();
      }
      finally {
       // Resizing to zero drops the large source table's contents now, rather than keeping them
       // until the method returns.
       Array.Resize<int>( ref bitmapTable, 0 );

       // imgDest was constructed before the try, so this test holds whenever the finally block
       // runs.
       if( imgDest != null )
         _me.dx.h6C = __Global.Dq9( _me.dx.e6J, imgDest ) ;
       // FreeObject takes its argument by ref as object, so the bitmap is first placed in an
       // object local.
       object bmp = imgDest ;
       LorlaRel.RTL.__Global.FreeObject( ref bmp );
      }
    }

    /// <summary>
    /// Grows the map extent by detailCoeff times its width on the left and right, and by
    /// detailCoeff times its height below and above. It then passes the result through
    /// GisCommonExtent with exExtent and with the layer extent. For example, XMin 0, XMax 100 and
    /// detailCoeff 0.5 give -50 to 150 before those two steps.
    /// </summary>
    internal static DRAROVEL_Extent GetBackgroundExtent(
      ref tNJ _me
    )
    {
      double exWidth  = _me.dx.mapExtent.XMax - _me.dx.mapExtent.XMin ;
      double exHeight = _me.dx.mapExtent.YMax - _me.dx.mapExtent.YMin ;
      var res = __Global.GisExtent(
                  (_me.dx.mapExtent.XMin - (_me.dx.detailCoeff * exWidth )),
                  (_me.dx.mapExtent.YMin - (_me.dx.detailCoeff * exHeight)),
                  (_me.dx.mapExtent.XMax + (_me.dx.detailCoeff * exWidth )),
                  (_me.dx.mapExtent.YMax + (_me.dx.detailCoeff * exHeight))
                );

      // The two GisCommonExtent steps run in sequence, each on the previous result, so both limits
      // bear on the returned extent.
      res = __Global.GisCommonExtent( res , _me.dx.exExtent     ) ;
      res = __Global.GisCommonExtent( res , _me._lp.Extent ) ;

      var result = res;
      return result;
    }

    /// <summary>
    /// Moves the point by dTurn, dFly and -zEyeTo, then turns it about Z, then Y, then X, using the
    /// sines and cosines of spinZ, spinY and spinX. It returns radius minus the final Z. With all
    /// spins zero the turns change nothing, so radius 100, aZ 10 and zEyeTo 0 give 90.
    /// </summary>
    internal static float GetCameraDistance(
      ref rNN _me,
      float aX,
      float aY,
      float aZ
    )
    {
      global::SharpDX.Mathematics.Interop.RawVector3 vec;

      /// <summary>
      ///             calculates real camera parameters
      /// </summary>
      kNZ ccam = new kNZ() ;
      // s1/c1 come from spinX, s2/c2 from spinY and s3/c3 from spinZ; each RotateAround method
      // reads only its own pair.
      LorlaRel.RTL.__Global.SinCos(
        LorlaRel.RTL.__Global.DegToRad( _me.dy.spinX ), ref ccam.s1, ref ccam.c1
      );
      LorlaRel.RTL.__Global.SinCos(
        LorlaRel.RTL.__Global.DegToRad( _me.dy.spinY ), ref ccam.s2, ref ccam.c2
      );
      LorlaRel.RTL.__Global.SinCos(
        LorlaRel.RTL.__Global.DegToRad( _me.dy.spinZ ), ref ccam.s3, ref ccam.c3
      );

      /// <summary>
      ///             1) translation
      /// </summary>
      ccam.X = aX + _me.dy.dTurn ;
      ccam.Y = aY + _me.dy.dFly  ;
      ccam.Z = aZ - _me.dy.zEyeTo ;

      /// <summary>
      ///             2) rotation around Z axis
      /// </summary>
      vec = RotateAroundZ( ref _me, ref ccam ) ;
      // Writing the turned coordinates back lets the next rotation start from them; rotations do
      // not commute, so reordering the Z, Y and X steps changes the result.
      ccam.X = vec.X ;
      ccam.Y = vec.Y ;
      ccam.Z = vec.Z ;

      /// <summary>
      ///             3) rotation around Y axis
      /// </summary>
      vec = RotateAroundY( ref _me, ref ccam ) ;
      ccam.X = vec.X ;
      ccam.Y = vec.Y ;
      ccam.Z = vec.Z ;

      // 4) rotation around X axis
      vec = RotateAroundX( ref _me, ref ccam ) ;

      // Only Z of the last rotation is needed, so vec is not copied back into ccam.
      var res = (float)( _me.radius - vec.Z ) ;

      var result = res;
      return result;
    }

    /// <summary>
    /// Keeps X and turns Y and Z by the spinX angle; with s1 = 1 and c1 = 0 (90 degrees) the point
    /// (x, y, z) becomes (x, -z, y).
    /// </summary>
    internal static global::SharpDX.Mathematics.Interop.RawVector3 RotateAroundX(
      ref rNN _me,
      ref kNZ aCam
    )
    {
      /// <summary>
      ///             4) rotation around X axis
      /// </summary>
      var vec = new global::SharpDX.Mathematics.Interop.RawVector3 {
                   X = (float)( aCam.X + ( 0 * aCam.s2 ) +   ( 0 * aCam.c2 ) ),
                   Y = (float)( 0 + ( aCam.c1 * aCam.Y ) - ( aCam.s1 * aCam.Z ) ),
                   Z = (float)( 0 + ( aCam.s1 * aCam.Y ) + ( aCam.c1 * aCam.Z ) )                 } ;

      var result = vec;
      return result;
    }

    /// <summary>
    /// Keeps Y and turns X and Z by the spinY angle; at 90 degrees (s2 = 1, c2 = 0) the point (x,
    /// y, z) becomes (z, y, -x).
    /// </summary>
    internal static global::SharpDX.Mathematics.Interop.RawVector3 RotateAroundY(
      ref rNN _me,
      ref kNZ aCam
    )
    {
      /// <summary>
      ///             3) rotation around Y axis
      /// </summary>
      var vec = new global::SharpDX.Mathematics.Interop.RawVector3 {
                   X = (float)( ( aCam.c2 * aCam.X ) + ( 0 * aCam.Y ) + ( aCam.s2 * aCam.Z ) ),
                   Y = (float)( 0 + ( 1 * aCam.Y ) + ( 0 * aCam.Z ) ),
                   Z = (float)( ( -aCam.s2 * aCam.X ) + ( 0 * aCam.Y ) + ( aCam.c2 * aCam.Z ) )                 } ;

      var result = vec;
      return result;
    }

    /// <summary>
    /// Keeps Z and turns X and Y by the spinZ angle; at 90 degrees (s3 = 1, c3 = 0) the point (x,
    /// y, z) becomes (-y, x, z).
    /// </summary>
    internal static global::SharpDX.Mathematics.Interop.RawVector3 RotateAroundZ(
      ref rNN _me,
      ref kNZ aCam
    )
    {
      /// <summary>
      ///             2) rotation around Z axis
      /// </summary>
      var vec = new global::SharpDX.Mathematics.Interop.RawVector3 {
                   X = (float)( ( aCam.c3 * aCam.X ) - ( aCam.s3 * aCam.Y ) + ( 0 * aCam.Z ) ),
                   Y = (float)( ( aCam.s3 * aCam.X ) + ( aCam.c3 * aCam.Y ) + ( 0 * aCam.Z ) ),
                   Z = (float)( 0 + ( 0 * aCam.X ) + ( 0 * aCam.Y ) + ( 1 * aCam.Z ) )                 } ;

      var result = vec;
      return result;
    }

    /// <summary>
    /// Returns aExt unchanged when scrExtent contains normExt. Otherwise it shrinks one axis about
    /// its centre: at adjustRatio up to 1 the half-height is multiplied by it, and above 1 the
    /// half-width is divided by it. Y from 0 to 100 with ratio 0.5 gives 25 to 75, and X from 0 to
    /// 100 with ratio 2 also gives 25 to 75. A ratio of exactly 1 leaves the extent as it was.
    /// </summary>
    internal DRAROVEL_Extent AdjustExtentRatio(
      DRAROVEL_Extent aExt
    )
    {
      if( __Global.GisIsContainExtent( scrExtent, normExt ) ) {
        var result = aExt;
        return result;
      }

      DRAROVEL_Extent res = aExt;

      if( adjustRatio <= 1.0 ) {
        var centerY = ( aExt.YMin + aExt.YMax ) / 2;
        var halfHeight = ( aExt.YMax - aExt.YMin ) / 2;

        res.YMin = centerY - ( halfHeight * adjustRatio );
        res.YMax = centerY + ( halfHeight * adjustRatio );
      }
      else {
        var centerX = ( aExt.XMin + aExt.XMax ) / 2;
        var halfWidth = ( aExt.XMax - aExt.XMin ) / 2;

        res.XMin = centerX - ( halfWidth  / adjustRatio );
        res.XMax = centerX + ( halfWidth  / adjustRatio );
      }

      var result = res;

      return result;
    }

    /// <summary>
    /// Converts each valid cell of the demFrameSize by demFrameSize grid arGrid_w into a height in
    /// arGrid_r. The cell value becomes the Z of a point at the layer extent's centre and goes
    /// through aLay.Project3D_Ref. The projected Z is then multiplied by ScaleZ and shifted by
    /// FalseZ.
    /// </summary>
    internal void ProjectGridHeights(
      DRAROVEL_LayerPixel aLay,
      int aIndDEM
    )
    {
      DRAROVEL_Point3D pt, ptCenterDEM;

      // The centre is the midpoint of the layer extent in X and Y; only Z varies between cells,
      // and only the projected Z is kept.
      ptCenterDEM = __Global.GisPoint3D( ( 1.0 / 2.0 ) * ( aLay.Extent.XMin + aLay.Extent.XMax ), ( 1.0 / 2.0 ) * ( aLay.Extent.YMin + aLay.Extent.YMax ), 0 );

      for( var gv = 0; gv <= demFrameSize - 1; gv++ ) {
        for( var gu = 0; gu <= demFrameSize - 1; gu++ ) {
          // Cells holding -99999 are skipped and keep whatever arGrid_r already had at that
          // position.
          if( arGrid_w[gv][gu] != -99999f ) {
            double z = arGrid_w[gv][gu];
            pt = ptCenterDEM ;
            pt.Z = z ;
            aLay.Project3D_Ref( ref pt );
            z = pt.Z ;
            // For example, a projected Z of 100 with ScaleZ 2 and FalseZ 10 stores 210.
            z = ( z * aLay.Params.ScaleZ ) + aLay.Params.FalseZ ;
            arGrid_r[gv][gu] = (float)z;
          }
        }
      }
    }

    /// <summary>
    /// Does nothing when noDem is set. Otherwise it visits each of the curDemSize entries of
    /// curDem. Turning shadows on copies each entry's own Shd flag into its pixel parameters.
    /// Turning them off clears GridShadow only when lightSwitch is set; with both false the flags
    /// stay as they were.
    /// </summary>
    internal void SetGridShadows(
      bool aHaveShadows
    )
    {
      if( noDem )
        return;

      for( var gv = 0; gv <= ( curDemSize - 1 ); gv++ ) {
        if( aHaveShadows == true )
          curDem[gv].Lx.Params.Pixel.GridShadow = curDem[gv].Shd;
        else if( lightSwitch == true )
          curDem[gv].Lx.Params.Pixel.GridShadow = false;
      }
    }

    internal static global::SharpDX.Vector3 MakeVector(
      ref qNu _me,
      float aX,
      float aY,
      float aZ
    )
    {
      var vec = new global::SharpDX.Vector3() ;
      vec.X = aX    ;
      vec.Y = aY    ;
      vec.Z = aZ    ;

      var result = vec;
      return result;
    }

    /// <summary>
    /// Fills entries 0 to 21 of _me.linelist in place through ref locals. Entries 0 to 17 are
    /// corners of a cube of half-size 1, which MakeVertex scales by _me.r and moves to (_me.x,
    /// _me.y, _me.z). Entries 18 to 21 form a flat quad whose positions are replaced at the end.
    /// </summary>
    internal static void PrepareSkyboxVertices(
      ref qNu _me
    )
    {
      {
        // Entries 0 to 9 run round the four faces parallel to the Z axis, in the v band 0.334 to
        // 0.665, with u stepping by about a quarter. Entries 8 and 9 repeat the corners of 0 and 1
        // at u 0.999, so the ring closes on the texture's right edge; coordinates stay 0.001
        // inside 0 and 1.
        ref var cull = ref _me.linelist[0] ;
        cull = MakeVertex(ref _me, -1.0, 1.0, -1.0, 0.001, 0.665 ) ;
      }

      {
        ref var cull = ref _me.linelist[1] ;
        cull = MakeVertex(ref _me, -1.0, 1.0, 1.0, 0.001, 0.334 ) ;
      }

      {
        ref var cull = ref _me.linelist[2] ;
        cull = MakeVertex(ref _me, -1.0, -1.0, -1.0, 0.251, 0.665 ) ;
      }

      {
        ref var cull = ref _me.linelist[3] ;
        cull = MakeVertex(ref _me, -1.0, -1.0, 1.0, 0.251, 0.334 ) ;
      }

      {
        ref var cull = ref _me.linelist[4] ;
        cull = MakeVertex(ref _me, 1.0, -1.0, -1.0, 0.499, 0.665 ) ;
      }

      {
        ref var cull = ref _me.linelist[5] ;
        cull = MakeVertex(ref _me, 1.0, -1.0, 1.0, 0.499, 0.334 ) ;
      }

      {
        ref var cull = ref _me.linelist[6] ;
        cull = MakeVertex(ref _me, 1.0, 1.0, -1.0, 0.749, 0.665 ) ;
      }

      {
        ref var cull = ref _me.linelist[7] ;
        cull = MakeVertex(ref _me, 1.0, 1.0, 1.0, 0.749, 0.334 ) ;
      }

      {
        ref var cull = ref _me.linelist[8] ;
        cull = MakeVertex(ref _me, -1.0, 1.0, -1.0, 0.999, 0.665 ) ;
      }

      {
        ref var cull = ref _me.linelist[9] ;
        cull = MakeVertex(ref _me, -1.0, 1.0, 1.0, 0.999, 0.334 ) ;
      }

      {
        // Entries 10 to 13 are the four corners at z = 1, mapped to u 0.251 to 0.499 and v 0.001
        // to 0.334.
        ref var cull = ref _me.linelist[10] ;
        cull = MakeVertex(ref _me, -1.0, 1.0, 1.0, 0.251, 0.001 ) ;
      }

      {
        ref var cull = ref _me.linelist[11] ;
        cull = MakeVertex(ref _me, -1.0, -1.0, 1.0, 0.251, 0.334 ) ;
      }

      {
        ref var cull = ref _me.linelist[12] ;
        cull = MakeVertex(ref _me, 1.0, 1.0, 1.0, 0.499, 0.001 ) ;
      }

      {
        ref var cull = ref _me.linelist[13] ;
        cull = MakeVertex(ref _me, 1.0, -1.0, 1.0, 0.499, 0.334 ) ;
      }

      {
        // Entries 14 to 17 are the four corners at z = -1, in the same u band and v 0.665 to
        // 0.999.
        ref var cull = ref _me.linelist[14] ;
        cull = MakeVertex(ref _me, -1.0, 1.0, -1.0, 0.251, 0.999 ) ;
      }

      {
        ref var cull = ref _me.linelist[15] ;
        cull = MakeVertex(ref _me, -1.0, -1.0, -1.0, 0.251, 0.665 ) ;
      }

      {
        ref var cull = ref _me.linelist[16] ;
        cull = MakeVertex(ref _me, 1.0, 1.0, -1.0, 0.499, 0.999 ) ;
      }

      {
        ref var cull = ref _me.linelist[17] ;
        cull = MakeVertex(ref _me, 1.0, -1.0, -1.0, 0.499, 0.665 ) ;
      }

      {
        // Entries 18 to 21 take the full texture range 0.001 to 0.999, plus the white colour and
        // upward normal from MakeVertex; only their positions are overwritten below.
        ref var cull = ref _me.linelist[18] ;
        cull = MakeVertex(ref _me, -0.1, -1.0, 0.1, 0.001, 0.999 ) ;
      }

      {
        ref var cull = ref _me.linelist[19] ;
        cull = MakeVertex(ref _me, -0.1, -1.0, 0.3, 0.001, 0.001 ) ;
      }

      {
        ref var cull = ref _me.linelist[20] ;
        cull = MakeVertex(ref _me, 0.1, -1.0, 0.1, 0.999, 0.999 ) ;
      }

      {
        ref var cull = ref _me.linelist[21] ;
        cull = MakeVertex(ref _me, 0.1, -1.0, 0.3, 0.999, 0.001 ) ;
      }

      // These positions bypass the _me.r scale and centre offset, giving a 200 by 200 square at z
      // = 0 around the origin. DrawSun places it with its own world transform as the two-triangle
      // strip starting at vertex 18.
      _me.linelist[18].P = MakeVector(ref _me, -100, 100, 0 ) ;
      _me.linelist[19].P = MakeVector(ref _me, -100, -100, 0 ) ;
      _me.linelist[20].P = MakeVector(ref _me, 100, 100, 0 ) ;
      _me.linelist[21].P = MakeVector(ref _me, 100, -100, 0 ) ;
    }

    /// <summary>
    /// Position is _me.r times the given unit coordinates plus the centre (_me.x, _me.y, _me.z);
    /// with r = 10 and centre x 5, aX = -1 gives P.X = -5. Colour is opaque white 0xFFFFFFFF, the
    /// normal is (0, 1, 0), and the texture coordinates are narrowed to float.
    /// </summary>
    internal static DRAROVEL_Renderer3DVertex MakeVertex(
      ref qNu _me,
      double aX,
      double aY,
      double aZ,
      double aTU,
      double aTV
    )
    {
      DRAROVEL_Renderer3DVertex res;

      res.P = MakeVector(ref _me, (float)( _me.r * aX + _me.x ), (float)( _me.r * aY + _me.y ), (float)( _me.r * aZ + _me.z ) ) ;
      res.Color = 0xFFFFFFFF;
      res.N = MakeVector(ref _me, 0, 1, 0 );
      res.Tu = (float)( aTU );
      res.Tv = (float)( aTV );

      var result = res;

      return result;
    }

    /// <summary>
    /// Skips drawing when _me.dz.H6l is null. Otherwise it turns on source-alpha blending and binds
    /// H6l to stage 0 with no magnification filter. It sets a world transform built from the
    /// negated spinX and spinZ, a point on a sphere of radius _me.r around (_me.x, _me.y, _me.z),
    /// and oldWorld. It draws two strip triangles from vertex 18, then restores oldWorld and calls
    /// blendOff.
    /// </summary>
    internal static void DrawSun(
      ref qNu _me
    )
    {
      if( _me.dz.H6l == null )
        return;

      // draw the sun texture in the main 3D graphic
      _me.dz.e6J.SetRenderState(RenderState.AlphaBlendEnable, 1     ) ; // TRUE
      _me.dz.e6J.SetRenderState<global::SharpDX.Direct3D9.Blend>(RenderState.SourceBlend, Blend.SourceAlpha);
      _me.dz.e6J.SetRenderState<global::SharpDX.Direct3D9.Blend>(RenderState.DestinationBlend, Blend.InverseSourceAlpha);
      _me.dz.e6J.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
      _me.dz.e6J.SetSamplerState(0, global::SharpDX.Direct3D9.SamplerState.MagFilter, TextureFilter.None);
      _me.dz.e6J.SetTexture(0, _me.dz.H6l);

      global::SharpDX.Viewport viewport;
      global::SharpDX.Matrix oldWorld, rotX, rotZ, rot, sunShd, sunRot, model, res;

      LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetViewport( _me.dz.e6J, out viewport );
      LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetTransform( _me.dz.e6J, TransformState.World, out oldWorld );
      __Global.Cq6( out rotX, (float)LorlaRel.RTL.__Global.DegToRad(-_me.dz.spinX) ) ;
      __Global.wqu( out rotZ, (float)LorlaRel.RTL.__Global.DegToRad(-_me.dz.spinZ) ) ;
      // sunPosition X and Y go to Cos and Sin without DegToRad. With both zero the cosines are 1
      // and the sines 0, so sunPos is (_me.x, _me.y - _me.r, _me.z).
      var sunCos1 = LorlaRel.RTL.__Global.Cos(_me.dz.sunPosition.X);
      var sunCos2 = LorlaRel.RTL.__Global.Cos(_me.dz.sunPosition.Y);
      var sunSin1 = LorlaRel.RTL.__Global.Sin(_me.dz.sunPosition.X);
      var sunSin2 = LorlaRel.RTL.__Global.Sin(_me.dz.sunPosition.Y);
      var sunPos = MakeVector(ref _me, (float)( _me.x + ( _me.r * sunCos1 * sunSin2 ) ), (float)( _me.y - ( _me.r * sunCos2 ) ), (float)( _me.z + ( _me.r * sunSin1 ) ) ) ;
      __Global.DqJ( out sunShd, sunPos.X, sunPos.Y, sunPos.Z );
      __Global.nqd( out model, 1f, 1f, 1f ) ;

      // The products are formed in this order: rotX with rotZ, that with sunShd, model with that,
      // and the result with oldWorld.
      __Global.oqy( out rot, rotX, rotZ ) ;
      __Global.oqy( out sunRot, rot, sunShd ) ;
      __Global.oqy( out res, model, sunRot ) ;
      __Global.oqy( out res, res, oldWorld ) ;
      _me.dz.e6J.SetTransform( TransformState.World, res );

      LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.DrawPrimitive( _me.dz.e6J, PrimitiveType.TriangleStrip, 18u, 2u);

      // Restoring oldWorld keeps the sun transform out of whatever the device draws next.
      _me.dz.e6J.SetTransform(TransformState.World, oldWorld);
      _me.dz.blendOff();
    }

    /// <summary>
    /// Takes the viewport centre at screen depths 0 and 10 and passes each, with the viewport and
    /// W6F, h62 and x6D, to xqx; the first result is kept in ea.z6e. bqk then gets the plane that
    /// nql builds from point (0, 0, zEyeTo) and vector (0, 0, 1), plus the two xqx results. Its
    /// output is returned as a GIS point.
    /// </summary>
    internal static DRAROVEL_Point3D GetCenterRayHorizontalHit(
      ref ENa _me
    )
    {
      RawVector3 rayVec, rayPt, rayPt2, rayVec2, ptVec, ptVec2, resVec;
      global::SharpDX.Viewport viewport;
      global::SharpDX.Plane xPlane;

      LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetViewport( _me.ea.e6J, out viewport );

      rayVec.X = viewport.Width  / 2f;
      rayPt2.X = rayVec.X;
      rayVec.Y = viewport.Height / 2f;
      rayPt2.Y = rayVec.Y;
      rayVec.Z = 0  ;
      rayPt2.Z = 10  ;

      __Global.xqx( out ptVec2, rayVec , viewport , _me.ea.W6F , _me.ea.h62 , _me.ea.x6D );
      _me.ea.z6e = ptVec2;

      __Global.xqx( out ptVec, rayPt2 , viewport , _me.ea.W6F , _me.ea.h62 , _me.ea.x6D );

      // Subtracting and then adding back the near point leaves rayPt equal to the far result. Near
      // (1, 2, 3) and far (4, 6, 8) give a difference of (3, 4, 5) and a rayPt of (4, 6, 8).
      ptVec.X -= ptVec2.X ;
      ptVec.Y -= ptVec2.Y ;
      ptVec.Z -= ptVec2.Z ;

      rayPt.X = ptVec2.X + ptVec.X ;
      rayPt.Y = ptVec2.Y + ptVec.Y ;
      rayPt.Z = ptVec2.Z + ptVec.Z ;

      rayPt2.X = 0 ;
      rayPt2.Y = 0 ;
      rayPt2.Z = (float)_me.ea.zEyeTo ;

      rayVec2.X = 0 ;
      rayVec2.Y = 0 ;
      rayVec2.Z = 1 ;

      __Global.nql( out xPlane, rayPt2, rayVec2 );
      __Global.bqk( out resVec, xPlane, ptVec2, rayPt );

      var res = __Global.GisPoint3D( resVec.X,resVec.Y,resVec.Z );

      var result = res;
      return result;
    }

    /// <summary>
    /// Follows the same steps as GetCenterRayHorizontalHit, but the second depth is 1. The plane
    /// comes from the origin and the vector (sin spinZ, cos spinZ, 0), which is (0, 1, 0) at spinZ
    /// 0 and (1, 0, 0) at spinZ 90.
    /// </summary>
    internal static DRAROVEL_Point3D GetCenterRayVerticalHit(
      ref ENa _me
    )
    {
      RawVector3 rayVec, rayPt, rayPt2, rayVec2, ptVec, ptVec2, resVec;
      global::SharpDX.Viewport viewport;
      global::SharpDX.Plane xPlane;

      LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetViewport( _me.ea.e6J, out viewport );

      rayVec.X = viewport.Width  / 2f;
      rayPt2.X = rayVec.X;
      rayVec.Y = viewport.Height / 2f;
      rayPt2.Y = rayVec.Y;
      rayVec.Z = 0  ;
      rayPt2.Z = 1  ;

      __Global.xqx( out ptVec2, rayVec , viewport , _me.ea.W6F , _me.ea.h62 , _me.ea.x6D );
      // CenterViewOnPoint reads this stored point right after the call.
      _me.ea.z6e = ptVec2;

      __Global.xqx( out ptVec, rayPt2 , viewport , _me.ea.W6F , _me.ea.h62 , _me.ea.x6D );

      ptVec.X -= ptVec2.X ;
      ptVec.Y -= ptVec2.Y ;
      ptVec.Z -= ptVec2.Z ;

      rayPt.X = ptVec2.X + ptVec.X ;
      rayPt.Y = ptVec2.Y + ptVec.Y ;
      rayPt.Z = ptVec2.Z + ptVec.Z ;

      rayPt2.X = 0 ;
      rayPt2.Y = 0 ;
      rayPt2.Z = 0 ;

      rayVec2.X = (float)LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(_me.ea.spinZ)) ;
      rayVec2.Y = (float)LorlaRel.RTL.__Global.Cos(LorlaRel.RTL.__Global.DegToRad(_me.ea.spinZ)) ;
      rayVec2.Z = 0 ;

      __Global.nql( out xPlane, rayPt2 , rayVec2 );
      __Global.bqk( out resVec, xPlane , ptVec2 , rayPt ) ;

      var res = __Global.GisPoint3D( resVec.X,resVec.Y,resVec.Z ) ;

      var result = res;
      return result;
    }

    /// <summary>
    /// Takes the hit from GetCenterRayVerticalHit and shifts the view so that point sits at the
    /// origin. It sets the eye distance and the reference-point height from that hit, resets the
    /// eye vectors and repaints.
    /// </summary>
    internal static void CenterViewOnPoint(
      ref ENa _me
    )
    {
      _me.zoff = _me.ea.zScaleFactor * _me.ea.zLevel / _me.ea.zUnit;

      // Must run before dRadius is computed, because the call stores the near point in ea.z6e.
      _me.ptt        = GetCenterRayVerticalHit(ref _me) ;

      // Negating the hit brings it to the origin in the translation step, where GetCameraDistance
      // adds dTurn to X and dFly to Y.
      _me.ea.dTurn   = -_me.ptt.X;
      _me.ea.dFly    = -_me.ptt.Y;
      // dRadius is the distance from z6e to the hit point plus 1; z6e (3, 4, 0) and a hit at (0,
      // 0, 0) give 6.
      _me.ea.dRadius = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr(_me.ea.z6e.X + _me.ea.dTurn) + LorlaRel.RTL.__Global.Sqr(_me.ea.z6e.Y + _me.ea.dFly) + LorlaRel.RTL.__Global.Sqr(_me.ea.z6e.Z - _me.ptt.Z)) + 1;

      _me.ea.referencePointMode = DRAROVEL_Viewer3DReferenceMode.Zero ;
      // Since zoff is zScaleFactor * zLevel / zUnit, the offset works out to ptt.Z * zUnit /
      // zScaleFactor + zLevel.
      _me.ea.SetReferencePointOffset( ( _me.ptt.Z + _me.zoff ) * _me.ea.zUnit / _me.ea.zScaleFactor ) ;
      _me.ea.setReferencePoint( _me.ea.referencePointMode , _me.ea.referencePointOffset ) ;

      _me.ea.basicEyeAt = __Global.cqn( 0, 0.01f, (float)_me.ea.dRadius );
      _me.ea.basicEyeTo = __Global.cqn( 0, 0, 0 );

      _me.ea.Repaint() ;
    }

    /// <summary>
    /// Gives the object at NumObjects of the current buffer a subset index, starting a new subset
    /// only when the texture C6I differs from the last one that buffer used. When _part is true it
    /// uses K6j, T6a, vTLBufTR and lastMeshSubsetR; otherwise it uses a6M, K67, vTLBufTW and
    /// lastMeshSubsetW. curMeshSubset is one counter shared by both.
    /// </summary>
    internal static void UpdateMeshSubset(
      ref eN8 _me
    )
    {
      int ni;

      if( _me._part ) {
        if( _me.eb.T6a != _me.eb.C6I ) {
          // Starts a new subset: with curMeshSubset at 2 it becomes 3, and the tile's row is
          // resized to 4 so index 3 exists. The outer array is sized to meshVectTilesCounterTR + 1
          // so the current tile's row exists; Array.Resize keeps earlier rows.
          _me.eb.curMeshSubset = _me.eb.curMeshSubset + 1;
          ni = _me.eb.meshVectTilesCounterTR + 1 ;
          Array.Resize(ref _me.eb.K6j, ni );

          ni = _me.eb.curMeshSubset + 1 ;
          Array.Resize(ref _me.eb.K6j[_me.eb.meshVectTilesCounterTR], ni );

          _me.eb.K6j[_me.eb.meshVectTilesCounterTR][_me.eb.curMeshSubset].Subset = _me.eb.curMeshSubset;
          _me.eb.K6j[_me.eb.meshVectTilesCounterTR][_me.eb.curMeshSubset].TexDX = _me.eb.C6I;
          // Remembering the texture makes later objects with the same C6I take the else branch and
          // reuse lastMeshSubsetR.
          _me.eb.T6a = _me.eb.C6I ;

          _me.eb.vTLBufTR.Subset[ _me.eb.vTLBufTR.NumObjects ] = _me.eb.curMeshSubset;
          _me.eb.lastMeshSubsetR = _me.eb.curMeshSubset ;
        }
        else {
          // The texture matches the previous object's, so this object joins the last subset made
          // for this buffer.
          _me.eb.vTLBufTR.Subset[_me.eb.vTLBufTR.NumObjects] = _me.eb.lastMeshSubsetR;
        }
      } else {
        // Mirrors the branch above for the a6M table and the TW buffer, comparing against K67.
        if( _me.eb.K67 != _me.eb.C6I ) {
          _me.eb.curMeshSubset = _me.eb.curMeshSubset + 1 ;
          ni = _me.eb.meshVectTilesCounterTW + 1 ;
          Array.Resize(ref _me.eb.a6M, ni );

          ni = _me.eb.curMeshSubset + 1 ;
          Array.Resize(ref _me.eb.a6M[_me.eb.meshVectTilesCounterTW], ni );

          _me.eb.a6M[_me.eb.meshVectTilesCounterTW][_me.eb.curMeshSubset].Subset = _me.eb.curMeshSubset;
          _me.eb.a6M[_me.eb.meshVectTilesCounterTW][_me.eb.curMeshSubset].TexDX = _me.eb.C6I;
          _me.eb.K67 = _me.eb.C6I;

          _me.eb.vTLBufTW.Subset[ _me.eb.vTLBufTW.NumObjects ] = _me.eb.curMeshSubset;
          _me.eb.lastMeshSubsetW = _me.eb.curMeshSubset;
        }
        else {
          _me.eb.vTLBufTW.Subset[_me.eb.vTLBufTW.NumObjects] = _me.eb.lastMeshSubsetW;
        }
      }
    }

    /// <summary>
    /// Acts only in selection mode: copies _color into r, g and b, and builds mark_color with alpha
    /// from SelectionTransparency read as a percentage. A value of 50 gives 50 / 100 * 255 = 127.5,
    /// truncated to 127.
    /// </summary>
    internal static void ApplySelectionColor(
      ref uNE _me
    )
    {
      if( _me._mode == true ) {
        _me.r = _me._color.R;
        _me.g = _me._color.G;
        _me.b = _me._color.B;
        int alpha = (int)LorlaRel.RTL.__Global.TruncS(_me.ec.oGIS.SelectionTransparency / 100.0 * 255);
        _me.mark_color = LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB( (byte)alpha, (byte)_me.b, (byte)_me.g, (byte)_me.r);
      }
    }

    /// <summary>
    /// Finds the run of entries in arBufSelInfo[bufposi].ShpInfo for shape _shpid, and for part
    /// _part unless it is -1. When none matches it returns false with cOffset -1 and cCount
    /// untouched. Otherwise cOffset is the first match's offset and cCount the offset where the run
    /// ends. The first match's Selected flag follows _mode, and its colour goes into r, g, b and
    /// mark_color.
    /// </summary>
    internal static bool FindSelectedShape(
      ref uNE _me,
      ref int cOffset,
      ref int cCount,
      DRAROVEL_Object [] cShapes
    )
    {
      int i;
      DRAROVEL_Color linecolor;

      bool result = false;
      // -1 marks the not-found case that the check after the scan relies on.
      cOffset = -1;

      // Only the first matching entry is updated here; the break leaves i on it, so the walk below
      // starts there.
      for( i = 0; i <= _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo.Count - 1; i++ )
      {
        if( _me._part != -1 ) {
          DRAROVEL_Renderer3DShapeSelectionInfo info = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i];
          if( ( info.Uid == _me._shpid ) && ( _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i].Part == _me._part ) ) {
            cOffset = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i].Offset;
            info = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i];
            linecolor = info.Color;
            // Alpha is taken from the stored colour only for bt 9 and 10; otherwise mark_color
            // uses whatever _me.a already holds.
            if( ( _me.bt == 9 ) || ( _me.bt == 10 ) ) {
              _me.a = linecolor.A;
            }
            _me.r = linecolor.R;
            _me.g = linecolor.G;
            _me.b = linecolor.B;
            _me.mark_color = LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB( _me.a, _me.b, _me.g, _me.r );
            DRAROVEL_Renderer3DShapeSelectionInfo sel = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i];
            if( _me._mode == true ) {
              sel.Selected = true;
            }
            else {
              sel.Selected = false;
            };
            // Writes the changed copy back into the list.
            _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i] = sel;

            break;
          };
        } else {
          DRAROVEL_Renderer3DShapeSelectionInfo info = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i];
          if( info.Uid == _me._shpid ) {
            cOffset = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i].Offset;
            info = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i];
            linecolor = info.Color;
            if( ( _me.bt == 9 ) || ( _me.bt == 10 ) ) {
              _me.a = linecolor.A;
            }
            _me.r = linecolor.R;
            _me.g = linecolor.G;
            _me.b = linecolor.B;
            _me.mark_color = LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB( _me.a, _me.b, _me.g, _me.r );
            DRAROVEL_Renderer3DShapeSelectionInfo sel = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i];
            if( _me._mode == true ) {
              sel.Selected = true;
            }
            else {
              sel.Selected = false;
            };
            _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i] = sel;

            break;
          };
        };
      }; //i = 0 to n

      if( cOffset == -1 ) {
        return result;
      };

      // Walks forward from the first match while entries still match, stopping on the first
      // non-matching entry or on the last entry.
      for( ;; )
      {
        // When bt is 9 and the shape is being deselected, entry i of uuG on the mesh
        // cShapes[_me.i0] gets its stored colour back in A, R, G, B order.
        if( ( ( _me.bt == 9 ) && ( ( ! _me._mode ) == true ) ) )
        {
          DRAROVEL_Renderer3DShapeSelectionInfo info = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i];
          linecolor = info.Color;
          ( cShapes[_me.i0] as Internal.Direct3DMesh ).uuG[i].Color = (uint)LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB( linecolor.A, linecolor.R, linecolor.G, linecolor.B ) ;
        };

        if( _me._part != -1 ) {
          DRAROVEL_Renderer3DShapeSelectionInfo info = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i];
          if( ( info.Uid != _me._shpid ) || ( _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i].Part != _me._part ) )
          {
            break;
          }
        } else {
          DRAROVEL_Renderer3DShapeSelectionInfo info = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i];
          if( info.Uid != _me._shpid )
          {
            break;
          }
        };

        if( i < ( _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo.Count - 1 ) ) {
          i++;
        } else {
          break;
        };
      };

      // cCount gets the offset of the entry that stopped the walk, an end position rather than a
      // length. Offsets 0 and 30 for shape 5 followed by 60 for shape 7 give cOffset 0 and cCount
      // 60.
      cCount = _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i].Offset;

      // When the walk ended on a matching last entry, no later offset exists, so the end comes
      // from PuP on the shape instead.
      if( ( cShapes != null ) && ( _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo.Count - 1 ) == i
          && ( _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i].Uid == _me._shpid )
          && ( ( _me._part == -1 ) || ( _me.ec.arBufSelInfo[ _me.bufposi ].ShpInfo[i].Part == _me._part ) ) ) {
        cCount = (int)( cShapes[_me.i0] as Internal.Direct3DMesh ).PuP();
      };

      // In selection mode, r, g, b and mark_color are then overridden with the selection colour
      // and transparency.
      if( _me._mode == true )
      {
        ApplySelectionColor ( ref _me ) ;
      };

      result = true;
      return result;
    }
  }
}
