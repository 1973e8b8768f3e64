/*
 * Reads the Direct3D 9 render target back into a bitmap tile and pastes it into a larger pixel
 * buffer, and holds small rotation helpers, light-direction setup and field bundles for the
 * renderer. CopyTile1 and CopyTile2 share one path: fetch render target 0, resolve it into a
 * non-multisampled target if needed, copy it to a system-memory surface, lock it, and copy its
 * pixels into a new tile. They then hand the tile to Clipper1 or Clipper2 and free it. Each device
 * step stores its result code in the struct's hr field, and a failure returns false after
 * releasing the surfaces held so far. The nested MetaClass exposes one shared instance that
 * reports and constructs this renderer type.
 */
using System;

using System.ComponentModel ;
using System.Runtime.InteropServices ;
using System.Linq ;

using LorlaRel.RTL;
using LorlaRel.RTL.SharpDX;

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
    {
        /// <summary>
        /// Runtime type descriptor for this renderer, reached through the shared Instance rather
        /// than constructed by callers.
        /// </summary>
        public new class MetaClass : DRAROVEL_Renderer3DDirectXAbstract.MetaClass
        {
            /// <summary>
            /// Assigned once by the static constructor, so every reader sees the same descriptor.
            /// </summary>
            public static readonly new DRAROVEL_Renderer3DDirectX9.MetaClass Instance ;

            // Standard constructor
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// Runs before any static member is first used, so Instance is never read as null.
            /// </summary>
            static MetaClass()
            {

                Instance = new DRAROVEL_Renderer3DDirectX9.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof (DRAROVEL_Renderer3DDirectX9);
            }

            /// <summary>
            /// Returns a new renderer on every call; no instance is cached or reused.
            /// </summary>
            public override object @new()
            {
                return new DRAROVEL_Renderer3DDirectX9();
            }
        }

        #region  private Methods

        /// <summary>
        /// Carries a point and cosine/sine pairs for three angles so the rotations need no
        /// trigonometric calls; DefRotX reads only c2/s2 and DefRotZ only c3/s3. Being a struct, it
        /// is passed by ref to avoid copying ten fields.
        /// </summary>
        internal struct ANA {
			public double X ;
			public double Y ;
			public double Z ;
			public double c1 ;
			public double s1 ;
			public double c2 ;
			public double s2 ;
            public double c3 ;
            public double s3;
			public DRAROVEL_Renderer3DDirectX9 r3d ;
		}

        /// <summary>
        /// Rotates the point in the X-Z plane by the angle whose cosine and sine are c2 and s2,
        /// leaving Y unchanged. With c2=0 and s2=1, (1,0,0) maps to (0,0,-1) and (0,0,1) maps to
        /// (1,0,0). Each result is narrowed from double to float.
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 DefRotX( ref ANA o )
        {
          var res = new global::SharpDX.Mathematics.Interop.RawVector3() ;
          res.X = (float)(o.c2*o.X + 0 + o.s2*o.Z) ;
          res.Y = (float)(0 + o.Y + 0) ;
          res.Z = (float)(-o.s2*o.X + 0 + o.c2*o.Z) ;
          return res ;
        }

        /// <summary>
        /// Rotates the point in the X-Y plane using c3 and s3, leaving Z unchanged; with c3=0 and
        /// s3=1, (1,0,0) maps to (0,1,0).
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 DefRotZ( ref ANA o )
        {
          var res = new global::SharpDX.Mathematics.Interop.RawVector3() ;
          res.X = (float)(o.c3*o.X - o.s3*o.Y  + 0) ;
          res.Y = (float)(o.s3*o.X + o.c3*o.Y + 0) ;
          res.Z = (float)(0 + o.Z + 0) ;
          return res ;
        }

		/// <summary>
		/// Reads sunPosition and the spin angles only when called, so later changes to them reach
		/// L6h.Direction only after it is called again.
		/// </summary>
		internal void ResetLightDirection( )
		{
			// Scaling the horizontal part by cos(X) makes the vector unit length, since
			// cos²X·(sin²Y+cos²Y)+sin²X = 1. X=0, Y=0 gives (0,1,0); X=π/2 gives about (0,0,-1).
			var d0 = Math.Cos(sunPosition.X )  ;
			var l  = new global::SharpDX.Mathematics.Interop.RawVector3(
						   (float)(-d0 * Math.Sin(sunPosition.Y )),
						   (float)( d0 * Math.Cos(sunPosition.Y )),
						   (float)(-Math.Sin(sunPosition.X )) )  ;

			// The spin angles are kept in degrees and converted to radians here before z6O
			// combines them with the base vector.
			L6h.Direction = z6O( l,
				             LorlaRel.RTL.__Global.DegToRad(spinX ),
				             LorlaRel.RTL.__Global.DegToRad(spinY ),
				             LorlaRel.RTL.__Global.DegToRad(spinZ ) ) ;
		}

        /// <summary>
        /// State for CopyTile1 and Clipper1: d3dsdbackbuffer sizes the tile, imagewidth is the
        /// destination row stride in pixels, hr keeps the last device result, and pix receives the
        /// tile's locked pixels.
        /// </summary>
        internal struct lNp {
			public DRAROVEL_Bitmap tile ;
			public DRAROVEL_Bitmap bmp ;
           public global::SharpDX.Direct3D9.SurfaceDescription d3dsdbackbuffer;
           public int imagewidth ;
			public int hr ;
			public DRAROVEL_Renderer3DDirectX9 r3d ;
			public int [] pix ;
		}

        /// <summary>
        /// Pastes the whole tile into bmp with its top-left corner at (left, top), without bounds
        /// checks. bmp must hold index (top+Height-1)*imagewidth+left+Width-1, and the tile at
        /// least Width*Height pixels.
        /// </summary>
        internal static void Clipper1( ref lNp o, int top, int left )
		{

			int   k,j,y,x,yc ;
			int [] bmp = null ;
			int [] tile = null ;

			// Both bitmaps are locked with the same format and line order, so row-major indices
			// line up.
			o.tile.LockPixels( ref tile, false, DRAROVEL_BitmapFormat.Native, DRAROVEL_BitmapLinesOrder.Down ) ;
			o.bmp.LockPixels( ref bmp, true , DRAROVEL_BitmapFormat.Native, DRAROVEL_BitmapLinesOrder.Down );
			yc = top ;
			y = yc;
			j = 0 ;
			// Covers rows top through top+Height-1 inclusive.
			while ( y <= yc+ o.d3dsdbackbuffer.Height-1 ) {
				// Start of the destination row: with imagewidth=100, top=2, left=10, the first
				// pixel goes to index 210.
				k = y*o.imagewidth+left ;
                x = 0;
				while ( x <= o.d3dsdbackbuffer.Width-1 ) {
					// j is never reset between rows, so the tile is read as one packed run of
					// Width pixels per row.
					bmp[ k ] = tile[ j ] ;
					j = j + 1 ;
					k = k + 1 ;
					x = x + 1 ;
				}
				y = y + 1 ;
			}
			o.bmp.UnlockPixels();
			o.tile.UnlockPixels() ;
		}

        /// <summary>
        /// Returns false as soon as a device step fails; o.hr then holds that step's code. Returns
        /// true once the pixels have been read back, even if the later unlock failed, so callers
        /// check o.hr to learn whether Clipper1 ran.
        /// </summary>
        internal static bool CopyTile1( ref lNp o, int top, int left )
        {
            global::SharpDX.Direct3D9.Surface surface;
            global::SharpDX.Direct3D9.Surface surfaceaux = null ;
            global::SharpDX.Direct3D9.Surface surfaceaux2 ;
            global::SharpDX.Direct3D9.SurfaceDescription desc;
			global::SharpDX.DataRectangle dr ;
			global::SharpDX.Rectangle rect ;
			Object obj ;

			bool result = false ;

			// A null surface counts as failure even with a zero result code.
			o.hr = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetRenderTarget( o.r3d.e6J, 0, out surface);

			if ((o.hr != 0) || (surface == null ))
				return result ;

			LorlaRel.RTL.SharpDX.IDirect3DSurface9Extender.GetDesc( surface, out desc );

			// A multisampled target cannot be copied to system memory directly, so it is first
			// resolved into a plain render target.
			if ( desc.MultiSampleType != global::SharpDX.Direct3D9.MultisampleType.None) {
				// Same size and format as the source but with no multisampling, so StretchRect can
				// resolve into it.
				o.hr = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.CreateRenderTarget(
					  o.r3d.e6J,
					  desc.Width,
					  desc.Height,
					  desc.Format,
                      global::SharpDX.Direct3D9.MultisampleType.None,
					  0,
					  false,
					  out surfaceaux,
                      null ) ;

				// Only the original surface is held at this point, so it alone is released.
				if ((o.hr != 0) || (surfaceaux == null )) {
                    // ReleaseInterface takes a ref object, so the surface is passed through obj
                    // and cast back afterwards.
                    obj = surface;
                    __Global.ReleaseInterface(ref obj)                    ;
                    surface = (global::SharpDX.Direct3D9.Surface)obj;
                    return result ;
				}

				rect = new global::SharpDX.Rectangle( 0, 0, desc.Width, desc.Height ) ;

				// Equal source and destination rectangles with no filter give a one-to-one copy
				// that resolves the samples.
				o.hr = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.StretchRect(
					  o.r3d.e6J,
					  surface,
					  rect,
					  surfaceaux,
					  rect,
                      global::SharpDX.Direct3D9.TextureFilter.None ) ;
				if ( o.hr != 0) {
                    obj = surfaceaux;
                    __Global.ReleaseInterface(ref obj)                    ;
                    surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
                    obj = surface;
                    __Global.ReleaseInterface(ref obj)                    ;
                    surface = (global::SharpDX.Direct3D9.Surface)obj;
                    return result ;
				}

				// The original target is released and the resolved one takes its place. surfaceaux
				// is cleared so the later cleanup does not release the same surface twice.
				obj = surface;
				__Global.ReleaseInterface(ref obj)                    ;
				surface = surfaceaux ;
				surfaceaux = null ;
			}

			// A system-memory surface is needed so the CPU can lock and read it; the size and
			// format come from the source target.
			o.hr = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.CreateOffscreenPlainSurface(
				   o.r3d.e6J,
				   desc.Width,
				   desc.Height,
				   desc.Format,
                   global::SharpDX.Direct3D9.Pool.SystemMemory,
				   out surfaceaux2,
                   null) ;
			if ( o.hr != 0 ) {
                obj = surfaceaux2;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux2 = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surfaceaux;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surface;
                __Global.ReleaseInterface(ref obj)                    ;
                surface = (global::SharpDX.Direct3D9.Surface)obj;
                return result ;
            }

			o.hr = 0 ;
			o.r3d.e6J.GetRenderTargetData( surface, surfaceaux2);
			if ( o.hr != 0 ){
                obj = surfaceaux2;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux2 = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surfaceaux;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surface;
                __Global.ReleaseInterface(ref obj)                    ;
                surface = (global::SharpDX.Direct3D9.Surface)obj;
                return result ;
            }

			rect = new global::SharpDX.Rectangle( 0, 0, desc.Width, desc.Height ) ;

			// The lock covers the whole surface, read-only, since the pixels are only copied out.
			o.hr = LorlaRel.RTL.SharpDX.IDirect3DSurface9Extender.LockRect( surfaceaux2, out dr, rect,
					   global::SharpDX.Direct3D9.LockFlags.ReadOnly );
			if ( o.hr != 0){
                obj = surfaceaux2;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux2 = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surfaceaux;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surface;
                __Global.ReleaseInterface(ref obj)                    ;
                surface = (global::SharpDX.Direct3D9.Surface)obj;
                return result ;
            }

			// The tile is sized from o.d3dsdbackbuffer, not from desc, so the caller must set it
			// to match the render target.
			o.tile = new DRAROVEL_Bitmap( o.d3dsdbackbuffer.Width, o.d3dsdbackbuffer.Height) ;
			o.tile.LockPixels( ref o.pix, true, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native ) ;
			// Copies Width*Height 32-bit values from the locked memory into the tile's pixel
			// array.
			Marshal.Copy( dr.DataPointer, o.pix, 0, o.d3dsdbackbuffer.Width * o.d3dsdbackbuffer.Height ) ;
			o.tile.UnlockPixels();

			// This result decides whether the tile is pasted into bmp.
			o.hr = LorlaRel.RTL.SharpDX.IDirect3DSurface9Extender.UnlockRect( surfaceaux2 ) ;

            // Every surface is released before the paste, because the tile already holds its own
            // copy of the pixels.
            obj = surfaceaux2;
            __Global.ReleaseInterface(ref obj)                    ;
            surfaceaux2 = (global::SharpDX.Direct3D9.Surface)obj;
            obj = surfaceaux;
            __Global.ReleaseInterface(ref obj)                    ;
            surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
            obj = surface;
            __Global.ReleaseInterface(ref obj)                    ;
            surface = (global::SharpDX.Direct3D9.Surface)obj;

			if (o.hr == 0)
                Clipper1(ref o, top, left) ;

            // The tile is freed whether or not it was pasted, so it never outlives this call.
            obj = o.tile;
            LorlaRel.RTL.__Global.FreeObject(ref obj)          ;
            o.tile = (DRAROVEL_Bitmap)obj;

            result = true ;
			return result ;
		}

        /// <summary>
        /// State for CopyTile2 and Clipper2. ni2 is the last destination row written (inclusive)
        /// and nj2 the first column not written. nk is added to the row before multiplying by
        /// ei.printBmpOutSize.X, and nl is added to the index when ei.Su5 is set.
        /// </summary>
        internal struct YNd {
			public DRAROVEL_Bitmap tile ;
			public DRAROVEL_Bitmap _bmp ;
            public global::SharpDX.Direct3D9.SurfaceDescription d3dsdbackbuffer;
            public int ni2 ;
			public int nk ;
			public DRAROVEL_Renderer3DDirectX9 ei ;
			public int nj2 ;
			public int nl ;
			public int hr ;
			public int [] pix ;
		}

        /// <summary>
        /// Like Clipper1, but stops at row ni2 and column nj2, and computes the destination from
        /// the print-output row stride.
        /// </summary>
        internal static void Clipper2(ref YNd o, int top, int left)
        {
            int k, j, y, x, xc, yc, ff, ss;
            int[] _bmp = null;
            int[] tile = null;

            o.tile.LockPixels(ref tile, false, DRAROVEL_BitmapFormat.Native, DRAROVEL_BitmapLinesOrder.Down);
            o._bmp.LockPixels(ref _bmp, true, DRAROVEL_BitmapFormat.Native, DRAROVEL_BitmapLinesOrder.Down);

            yc = top;
            y = yc;
            // Limits the last row: with top=950, Height=100 and ni2=1000, rows 950 through 1000
            // are written, 51 rows instead of 100.
            if (y + o.d3dsdbackbuffer.Height - 1 >= o.ni2 )
                ff = o.ni2;
            else
                ff = y + o.d3dsdbackbuffer.Height - 1;

            xc = left;
            // The last source column. The paste uses absolute x, so it is compared directly with
            // nj2.
            ss = xc + o.d3dsdbackbuffer.Width - 1;
            j = 0;
            while (y <= ff)
            {
                x = xc;
                // With nk=10, y=5, printBmpOutSize.X=800 and x=3, the row starts at 15*800+3 =
                // 12003.
                k = (o.nk + y) * o.ei.printBmpOutSize.X + x;
                while (x <= ss)
                {
                    // Su5 is read for every pixel, so it must not change during the paste.
                    if (o.ei.Su5)
                    {
                        // Columns at or past nj2 are skipped. k advances only on a write, which
                        // stays in step because all later columns in the row are skipped too.
                        if (x < o.nj2)
                        {
                            _bmp[k + o.nl] = tile[j];
                            k++;
                        }                            
                    }
                    else
                    {
                        if (x < o.nj2)
                        {
                            _bmp[j] = tile[j];
                            k++;
                        }                            
                    }
                    // j advances for every tile pixel, written or not: with left=900, Width=200
                    // and nj2=1000, 100 pixels are written per row and j still moves by 200.
                    j++;
                    x++;
                }
                y++;
            }
            o._bmp.UnlockPixels();
            o.tile.UnlockPixels();
        }

        /// <summary>
        /// Follows the same readback sequence and failure rules as CopyTile1, using the device from
        /// o.ei and pasting through Clipper2.
        /// </summary>
        internal static bool CopyTile2(ref YNd o, int top, int left)
        {
            global::SharpDX.Direct3D9.Surface surface;
            global::SharpDX.Direct3D9.Surface surfaceaux = null ;
			global::SharpDX.Direct3D9.Surface surfaceaux2;
            global::SharpDX.Direct3D9.SurfaceDescription desc;
			global::SharpDX.DataRectangle dr;
			global::SharpDX.Rectangle rect;
			Object obj;

			bool result = false;

            // Failure codes stay in o.hr; false is returned only for steps before the pixel copy.
            o.hr = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetRenderTarget(o.ei.e6J, 0, out surface);
            
            if ((o.hr != 0) || (surface == null))
                return result;

            LorlaRel.RTL.SharpDX.IDirect3DSurface9Extender.GetDesc( surface, out desc);

            // Multisampled targets are resolved first, as in CopyTile1, because they cannot be
            // read back directly.
            if ( desc.MultiSampleType != global::SharpDX.Direct3D9.MultisampleType.None) {
                o.hr = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.CreateRenderTarget(
                      o.ei.e6J,
                      desc.Width,
                      desc.Height,
                      desc.Format,
                      global::SharpDX.Direct3D9.MultisampleType.None,
                      0,
                      false,
                      out surfaceaux,
                      null);

                if ((o.hr != 0) || (surfaceaux == null)) {
                    obj = surface;
                    __Global.ReleaseInterface(ref obj)                    ;
                    surface = (global::SharpDX.Direct3D9.Surface)obj;
                    return result;
                }

                rect = new global::SharpDX.Rectangle(0, 0, desc.Width, desc.Height);

                o.hr = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.StretchRect(
                      o.ei.e6J,
                      surface,
                      rect,
                      surfaceaux,
                      rect,
                      global::SharpDX.Direct3D9.TextureFilter.None);
                if (o.hr != 0) {
                    obj = surfaceaux;
                    __Global.ReleaseInterface(ref obj)                    ;
                    surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
                    obj = surface;
                    __Global.ReleaseInterface(ref obj)                    ;
                    surface = (global::SharpDX.Direct3D9.Surface)obj;
                    return result;
                }

                // After the swap, surface is the resolved target and surfaceaux is cleared so it
                // is not released twice.
                obj = surface;
                __Global.ReleaseInterface(ref obj)                    ;
                surface = surfaceaux;
                surfaceaux = null;
            }

            // System-memory pool, so the CPU can lock the copy.
            o.hr = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.CreateOffscreenPlainSurface(
                   o.ei.e6J,
                   desc.Width,
                   desc.Height,
                   desc.Format,
                   global::SharpDX.Direct3D9.Pool.SystemMemory,
                   out surfaceaux2,
                   null);
            if (o.hr != 0) {
                obj = surfaceaux2;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux2 = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surfaceaux;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surface;
                __Global.ReleaseInterface(ref obj)                    ;
                surface = (global::SharpDX.Direct3D9.Surface)obj;
                return result;
            }

            o.hr = 0;
            o.ei.e6J.GetRenderTargetData(surface, surfaceaux2);
            if (o.hr != 0) {
                obj = surfaceaux2;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux2 = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surfaceaux;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surface;
                __Global.ReleaseInterface(ref obj)                    ;
                surface = (global::SharpDX.Direct3D9.Surface)obj;
                return result;
            }

            rect = new global::SharpDX.Rectangle(0, 0, desc.Width, desc.Height);

            o.hr = LorlaRel.RTL.SharpDX.IDirect3DSurface9Extender.LockRect(surfaceaux2, out dr, rect,
                       global::SharpDX.Direct3D9.LockFlags.ReadOnly);
            if (o.hr != 0) {
                obj = surfaceaux2;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux2 = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surfaceaux;
                __Global.ReleaseInterface(ref obj)                    ;
                surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
                obj = surface;
                __Global.ReleaseInterface(ref obj)                    ;
                surface = (global::SharpDX.Direct3D9.Surface)obj;
                return result;
            }

            // The tile is sized from o.d3dsdbackbuffer, which must match the render target's size.
            o.tile = new DRAROVEL_Bitmap( o.d3dsdbackbuffer.Width, o.d3dsdbackbuffer.Height) ;
			o.tile.LockPixels( ref o.pix, true, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native ) ;
            Marshal.Copy(dr.DataPointer, o.pix, 0, o.d3dsdbackbuffer.Width * o.d3dsdbackbuffer.Height);
            o.tile.UnlockPixels();

            o.hr = LorlaRel.RTL.SharpDX.IDirect3DSurface9Extender.UnlockRect( surfaceaux2 ) ;

            obj = surfaceaux2;
            __Global.ReleaseInterface(ref obj)                    ;
            surfaceaux2 = (global::SharpDX.Direct3D9.Surface)obj;
            obj = surfaceaux;
            __Global.ReleaseInterface(ref obj)                    ;
            surfaceaux = (global::SharpDX.Direct3D9.Surface)obj;
            obj = surface;
            __Global.ReleaseInterface(ref obj)                    ;
            surface = (global::SharpDX.Direct3D9.Surface)obj;

			// The tile is clipped and pasted only if the unlock succeeded; it is freed either way
			// below.
			if ( o.hr == 0)
                Clipper2(ref o, top, left );

            obj = o.tile;
            LorlaRel.RTL.__Global.FreeObject(ref obj)          ;
            o.tile = (DRAROVEL_Bitmap)obj;

            result = true;
			return result;
        }
        #endregion

		


        /// <summary>
        /// Value bundle of a renderer reference, a ray with origin and direction, and float and int
        /// values; copying it copies every field.
        /// </summary>
        internal struct PNn {
            public DRAROVEL_Renderer3DDirectX9 r3dx ;
            public global::SharpDX.Mathematics.Interop.RawVector3 rayOrig ; // This a screen space coordinates of the ray origin,
						      // which will appear to be on the near plane
            public global::SharpDX.Mathematics.Interop.RawVector3 rayDir   ; // This is the direction from the near clipping
						      // plane (zNearPlane) to the far clipping plane (zFarPlane)

			public float pu ;
			public float pv ;
			public float d ;
			public float d0 ;
			public int j0 ;
			public int i0 ;
			public float pw ;
			public DRAROVEL_Point3D _ptg ;
			public int numvert ;
		}

		/// <summary>
		/// Four doubles, a vertex array and a renderer reference held together as one value.
		/// </summary>
		internal struct qNu {
			public double r ;
			public double x ;
            public double y;
            public double z ;
			public DRAROVEL_Renderer3DVertex[] linelist ;
			public DRAROVEL_Renderer3DDirectX9 dz ;
		}

		internal struct rNN {
			public DRAROVEL_Renderer3DDirectX9 dy ;
			public double radius ;
		}

		internal struct pN9 {
			public DRAROVEL_Renderer3DDirectX9 ee ;
			public DRAROVEL_LayerAbstract _layer ;
			public int vbt ;
			public float delta ;
			public bool isendpoint ;
			public float pu ;
			public float pv ;
			public float d ;
			public float dd0 ;
			public float d0 ;
			public int j0 ;
			public int i0 ;
			public float pw ;
			public DRAROVEL_Point3D _ptg ;
			public float testval ;
            public global::SharpDX.Mathematics.Interop.RawVector3 vPickRayEnd;
            public int numvert ;
			public float testlen ;
			public int bt ;
			public int shpid ;
			public DRAROVEL_Layer layer ;
			public DRAROVEL_ShapeAbstract _shp ;
			public int _part ;
			public DRAROVEL_Point3D lastptg ;
			public int lasti0 ;
			public int lastj0 ;
			public float lastd0 ;
			public int lastbt ;
			public int pi0 ;
			public int pj0 ;
			public float pd0 ;
			public int pbt ;
			public float pd ;
		}

        /// <summary>
        /// Holds one color in 8-, 16- and 32-bit fields, plus a material, an index and a pixel
        /// array.
        /// </summary>
        internal struct jz {
			public DRAROVEL_Material material ;
			public int j ;
			public byte cl8 ;
			public int cl32 ;
			public ushort cl16 ;
			public int [] pix ;
		}

		internal struct ENa {
			public DRAROVEL_Renderer3DDirectX9 ea ;
			public double zoff ;
			public DRAROVEL_Point3D ptt ;
		}

		internal struct tNJ {
			public DRAROVEL_Extent ext ;
			public DRAROVEL_LayerPixel _lp ;
			public DRAROVEL_Renderer3DDirectX9 dx ;
        }

		internal struct uNE {
			public bool _mode ;
			public byte r ;
			public DRAROVEL_Color _color ;
			public byte g ;
			public byte b ;
			public int mark_color ;
			public DRAROVEL_Renderer3DDirectX9 ec ;
			public int bufposi ;
			public int _part ;
			public int _shpid ;
			public int bt ;
			public byte a ;
			public int i0 ;
		}

		internal struct yNL {
			public DRAROVEL_Renderer3DDirectX9 ed ;
			public DRAROVEL_LayerVector lv ;
			public double old_zu ;
			public int j ;
		}

		internal struct eN8 {
			public bool _part ;
			public DRAROVEL_Renderer3DDirectX9 eb ;
		}

		/// <summary>
		/// The same nine numbers as ANA without the renderer reference, so it cannot be passed to
		/// DefRotX or DefRotZ, which take ANA.
		/// </summary>
		internal struct kNZ {
			public double X ;
			public double Y ;
			public double Z ;
			public double c1 ;
			public double s1 ;
			public double c2 ;
			public double s2 ;
			public double c3 ;
			public double s3 ;
		}

		/// <summary>
		/// Large mutable bundle of shape, ground, color, texture and material values. As a struct
		/// it is copied on assignment, so changes made through a copy do not reach the original
		/// unless it is passed by ref, as the methods above do with lNp and YNd.
		/// </summary>
		internal struct Xw {
			public double shp_minz ;
			public DRAROVEL_Shape _shp ;
			public double vedx ;
			public DRAROVEL_Renderer3DDirectX9 dw ;
			public double vedy ;
			public double redx ;
			public double redy ;
			public DRAROVEL_3DGroundType groundType ;
			public DRAROVEL_3DBasementType basementType ;
			public double min_valz ;
			public int num_parts ;
			public int num_points ;
			public DRAROVEL_Point3D ptg ;
			public DRAROVEL_ParamsSectionVector lparams ;
			public double lp_falseZ ;
			public double lp_falseM ;
			public int ar_color ;
			public DRAROVEL_Renderer3DVertex[] pardata ;
			public int ou_color ;
			public int triMode ;
			public bool isgdbtex ;
			public bool isnormal ;
			public int iRingNum ;
			public double area ;
			public int part_no ;
			public bool wasReversed ;
			public DRAROVEL_PartType ptype ;
			public double arXY ;
			public double arXZ ;
			public double arYZ ;
			public uint a ;
			public byte r ;
			public byte g ;
			public byte b ;
			public DRAROVEL_Color cl ;
            /// <summary>
            /// Texture reference kept as a plain field; copying the struct copies only the
            /// reference, not the texture.
            /// </summary>
            public global::SharpDX.Direct3D9.Texture lastTexDX;
			public uint lasta ;
			public bool istexture ;
			public bool ismaterial ;
			public bool isedge ;
			public DRAROVEL_PartDescriptor prtdsc ;
			public Internal.QND[] mtrlinfo ;
			public int td ;
		}
	}
}
