/*
 * Gives code written against the native Direct3D 9 and D3DX names a SharpDX-backed equivalent, all
 * as static members of one class. The constants alias SharpDX enum values under the native
 * identifiers, and the helper methods forward to SharpDX math, Surface and Texture calls. Each
 * math helper writes its result to an out parameter and also returns a copy, so callers can use
 * either form. The resource helpers catch any exception and report an int status, D3D_OK or
 * D3DERR_INVALIDCALL, instead of throwing. One shared Direct3D object is created lazily by Manager
 * and released by FreeDirectXManager, after which the next Manager call builds a new one.
 */
using System;
using System.IO;
using System.Drawing;

using SharpDX;
using SharpDX.Direct3D9;

namespace LorlaRel.RTL.SharpDX
{
    /// <summary>
    /// Static holder of native-named aliases and wrappers; it keeps one piece of state, the shared
    /// Direct3D object in oManager.
    /// </summary>
    public static class __Global
    {
        #region Tools

        /// <summary>
        /// Each constant below is a compile-time alias of a SharpDX enum member or a plain int, so
        /// code using the native identifier gets exactly that SharpDX value.
        /// </summary>
        public const int D3D_SDK_VERSION                        = 9;
        public const VertexFormat D3DFVF_XYZ                    = VertexFormat.Position;
        public const VertexFormat D3DFVF_NORMAL                 = VertexFormat.Normal;
        public const VertexFormat D3DFVF_DIFFUSE                = VertexFormat.Diffuse ;
        public const VertexFormat D3DFVF_TEX1                   = VertexFormat.Texture1 ;
        public const SwapEffect   D3DSWAPEFFECT_DISCARD         = SwapEffect.Discard;
        public const Format       D3DFMT_D16                    = Format.D16;
        public const Format       D3DFMT_D24S8                  = Format.D24S8;
        public const Format       D3DFMT_INDEX16                = Format.Index16;
        public const Format       D3DFMT_INDEX32                = Format.Index32;
        public const Format       D3DFMT_X8R8G8B8               = Format.X8R8G8B8;
        public const Format       D3DFMT_UNKNOWN                = Format.Unknown;
        public const Format       D3DFMT_A8R8G8B8               = Format.A8R8G8B8;
        public const PresentInterval D3DPRESENT_INTERVAL_DEFAULT= PresentInterval.Default;
        public const DeviceType   D3DDEVTYPE_HAL                = DeviceType.Hardware;
        public const CreateFlags  D3DCREATE_SOFTWARE_VERTEXPROCESSING= CreateFlags.SoftwareVertexProcessing;
        public const CreateFlags  D3DCREATE_HARDWARE_VERTEXPROCESSING= CreateFlags.HardwareVertexProcessing;
        public const CreateFlags  D3DCREATE_FPU_PRESERVE        = CreateFlags.FpuPreserve;
        public const Usage        D3DUSAGE_DYNAMIC              = Usage.Dynamic;
        public const Usage        D3DUSAGE_WRITEONLY            = Usage.WriteOnly;
        public const Usage        D3DUSAGE_AUTOGENMIPMAP        = Usage.AutoGenerateMipMap;
        public const LockFlags    D3DLOCK_NOSYSLOCK             = LockFlags.NoSystemLock;
        public const LockFlags    D3DLOCK_DISCARD               = LockFlags.Discard;
        public const LockFlags    D3DLOCK_READONLY              = LockFlags.ReadOnly;
        public const MeshFlags    D3DXMESH_SYSTEMMEM            = MeshFlags.SystemMemory;
        public const TransformState D3DTS_PROJECTION            = TransformState.Projection;
        public const TransformState D3DTS_VIEW                  = TransformState.View;
        public const TransformState D3DTS_WORLD                 = TransformState.World;
        public const MultisampleType D3DMULTISAMPLE_NONE         = MultisampleType.None;
        public const MultisampleType D3DMULTISAMPLE_2_SAMPLES    = MultisampleType.TwoSamples;
        public const MultisampleType D3DMULTISAMPLE_4_SAMPLES    = MultisampleType.FourSamples;
        public const Filter       D3DX_FILTER_NONE              = Filter.None;
        public const Filter       D3DX_FILTER_LINEAR            = Filter.Linear;
        public const TextureFilter D3DTEXF_LINEAR               = TextureFilter.Linear;
        public const TextureFilter D3DTEXF_NONE                 = TextureFilter.None;
        public const TextureStage D3DTSS_ALPHAOP                = TextureStage.AlphaOperation;
        public const TextureStage D3DTSS_ALPHAARG1              = TextureStage.AlphaArg1;
        public const TextureOperation D3DTOP_SELECTARG1         = TextureOperation.SelectArg1;
        public const TextureArgument D3DTA_DIFFUSE              = TextureArgument.Diffuse;
        public const TextureArgument D3DTA_TEXTURE              = TextureArgument.Texture;
        public const SamplerState D3DSAMP_MINFILTER             = SamplerState.MinFilter;
        public const SamplerState D3DSAMP_MAGFILTER             = SamplerState.MagFilter;
        public const SamplerState D3DSAMP_MIPFILTER             = SamplerState.MipFilter;
        public const SamplerState D3DSAMP_ADDRESSU              = SamplerState.AddressU;
        public const SamplerState D3DSAMP_ADDRESSV              = SamplerState.AddressV;
        public const SamplerState D3DSAMP_BORDERCOLOR           = SamplerState.BorderColor;
        public const SamplerState D3DSAMP_MAXANISOTROPY         = SamplerState.MaxAnisotropy;
        public const TextureAddress D3DTADDRESS_BORDER          = TextureAddress.Border;
        public const TextureAddress D3DTADDRESS_WRAP            = TextureAddress.Wrap;
        public const Pool         D3DPOOL_DEFAULT               = Pool.Default;
        public const Pool         D3DPOOL_MANAGED               = Pool.Managed;
        public const Pool         D3DPOOL_SCRATCH               = Pool.Scratch;
        public const Pool         D3DPOOL_SYSTEMMEM             = Pool.SystemMemory;
        public const PrimitiveType D3DPT_POINTLIST              = PrimitiveType.PointList;
        public const PrimitiveType D3DPT_LINELIST               = PrimitiveType.LineList;
        public const PrimitiveType D3DPT_LINESTRIP              = PrimitiveType.LineStrip;
        public const PrimitiveType D3DPT_TRIANGLELIST           = PrimitiveType.TriangleList;
        public const PrimitiveType D3DPT_TRIANGLESTRIP          = PrimitiveType.TriangleStrip;
        /// <summary>
        /// Plain int rather than a SharpDX enum, so it can only be passed where an int is accepted.
        /// </summary>
        public const int          D3DBACKBUFFER_TYPE_MONO       = 0;
        public const ClearFlags   D3DCLEAR_STENCIL              = ClearFlags.Stencil;
        public const ClearFlags   D3DCLEAR_TARGET               = ClearFlags.Target;
        public const ClearFlags   D3DCLEAR_ZBUFFER              = ClearFlags.ZBuffer;
        public const RenderState  D3DRS_FILLMODE                = RenderState.FillMode;
        public const RenderState  D3DRS_CULLMODE                = RenderState.CullMode;
        public const RenderState  D3DRS_ALPHABLENDENABLE        = RenderState.AlphaBlendEnable;
        public const RenderState  D3DRS_SRCBLEND                = RenderState.SourceBlend;
        public const RenderState  D3DRS_DESTBLEND               = RenderState.DestinationBlend;
        public const RenderState  D3DRS_BLENDOP                 = RenderState.BlendOperation;
        public const RenderState  D3DRS_LIGHTING                = RenderState.Lighting;
        public const RenderState  D3DRS_SPECULARENABLE          = RenderState.SpecularEnable;
        public const RenderState  D3DRS_COLORVERTEX             = RenderState.ColorVertex;
        public const RenderState  D3DRS_AMBIENTMATERIALSOURCE   = RenderState.AmbientMaterialSource;
        public const RenderState  D3DRS_DIFFUSEMATERIALSOURCE   = RenderState.DiffuseMaterialSource;
        public const RenderState  D3DRS_SPECULARMATERIALSOURCE  = RenderState.SpecularMaterialSource;
        public const RenderState  D3DRS_SHADEMODE               = RenderState.ShadeMode;
        public const RenderState  D3DRS_AMBIENT                 = RenderState.Ambient;
        public const FillMode     D3DFILL_POINT                 = FillMode.Point;
        public const FillMode     D3DFILL_SOLID                 = FillMode.Solid;
        public const FillMode     D3DFILL_WIREFRAME             = FillMode.Wireframe;
        public const Cull         D3DCULL_NONE                  = Cull.None;
        public const Blend        D3DBLEND_SRCALPHA             = Blend.SourceAlpha;
        public const Blend        D3DBLEND_INVSRCALPHA          = Blend.InverseSourceAlpha;
        public const BlendOperation D3DBLENDOP_ADD              = BlendOperation.Add;
        public const LightType    D3DLIGHT_DIRECTIONAL          = LightType.Directional;
        public const LightType    D3DLIGHT_POINT                = LightType.Point;
        public const LightType    D3DLIGHT_SPOT                 = LightType.Spot;
        public const RenderState  D3DRS_ZENABLE                 = RenderState.ZEnable;
        public const ColorSource  D3DMCS_MATERIAL               = ColorSource.Material;
        public const ColorSource  D3DMCS_COLOR1                 = ColorSource.Color1;
        public const ColorSource  D3DMCS_COLOR2                 = ColorSource.Color2;
        public const ShadeMode    D3DSHADE_FLAT                 = ShadeMode.Flat;
        public const ShadeMode    D3DSHADE_GOURAUD              = ShadeMode.Gouraud;
        public const ShadeMode    D3DSHADE_PHONG                = ShadeMode.Gouraud;

        /// <summary>
        /// Image file formats used by the D3DXSaveSurfaceToFile and D3DXSaveSurfaceToFileInMemory
        /// wrappers below.
        /// </summary>
        public const ImageFileFormat D3DXIFF_BMP                = ImageFileFormat.Bmp;
        public const ImageFileFormat D3DXIFF_JPG                = ImageFileFormat.Jpg;
        public const TextureFilter   D3DTEXF_ANISOTROPIC        = TextureFilter.Anisotropic;

        /// <summary>
        /// Kept as double so the degree and radian conversions below multiply and divide in double
        /// precision before casting back to float.
        /// </summary>
        public const double   D3DX_PI                           = System.Math.PI;
        /// <summary>
        /// A method rather than a constant, so callers must write D3DX_DEFAULT(); every call
        /// returns -1.
        /// </summary>
        public static int     D3DX_DEFAULT()
        {
            int oResult = -1;               
            return oResult;
        }
        /// <summary>
        /// Method form as well; every call returns 0.
        /// </summary>
        public static int     D3DADAPTER_DEFAULT()
        {
            int oResult = 0;
            return oResult;
        }

        /// <summary>
        /// Status codes returned by the surface and texture wrappers: 0 on success, and -1 whenever
        /// the wrapped SharpDX call throws any exception.
        /// </summary>
        public const int      D3D_OK                            = 0;
        public const int      D3DERR_INVALIDCALL                = -1;

        /// <summary>
        /// Shared Direct3D object, null until Manager first runs and again after
        /// FreeDirectXManager.
        /// </summary>
        internal static Direct3D oManager = null;

        /// <summary>
        /// Releases the shared Direct3D object if one exists; calling it again, or when nothing was
        /// created, does nothing.
        /// </summary>
        public static void FreeDirectXManager()
        {
            if (oManager != null)
            {
                {
                    // Disposal goes through the IDisposable interface, and only when the cast
                    // succeeds.
                    var disp = oManager as IDisposable;
                    if (disp != null) disp.Dispose();
                }
                // Clearing the field is what makes the next Manager call create a new Direct3D
                // instead of returning the disposed one.
                oManager = null;
            }
        }
        
        /// <summary>
        /// Uses the two-argument SharpDX constructor, whose arguments are the back-buffer width and
        /// height, here both 0; the caller sets every other field afterwards.
        /// </summary>
        public static PresentParameters TD3DPresentParameters_Create()
        {
            PresentParameters oResult = new PresentParameters(0, 0);
            return oResult;
        }

        /// <summary>
        /// Passes the four floats to the Color4 constructor in the order they are received.
        /// </summary>
        public static Color4 GetDirectXColor(float _a, float _r, float _g, float _b)
        {
            Color4 oResult = new Color4(_a, _r, _g, _b);
            return oResult;
        }

        /// <summary>
        /// Builds a new IDirect3D9 on every call; nothing is cached, unlike the shared Direct3D
        /// that Manager returns.
        /// </summary>
        public static IDirect3D9 Direct3DCreate9(uint _ver)
        {
            IDirect3D9 oResult = new IDirect3D9();
            return oResult;
        }

        public static Vector3 D3DXVector3(float _x, float _y, float _z)
        {
            Vector3 oResult = new Vector3(_x, _y, _z);
            return oResult;
        }

        /// <summary>
        /// Converts degrees to radians by multiplying by pi over 180; for example, 180 gives 180 *
        /// 3.14159... / 180 = 3.14159 after the cast to float.
        /// </summary>
        public static float D3DXToRadian(float _dgr)
        {
            float oResult = (float)(_dgr * D3DX_PI / 180);
            return oResult;
        }

        /// <summary>
        /// Inverse of D3DXToRadian; for example, 1.5708 gives 1.5708 * 180 / 3.14159... which is
        /// about 90.
        /// </summary>
        public static float D3DXToDegree(float _rad)
        {
            float oResult = (float)(_rad * 180 / D3DX_PI);
            return oResult;
        }

        /// <summary>
        /// This and the following vector and matrix wrappers share one pattern: they assign the
        /// SharpDX result to the out parameter first, then return that same value, so it can be
        /// used inside an expression.
        /// </summary>
        public static Vector3 D3DXVec3Add(out Vector3 _vr, Vector3 _v1, Vector3 _v2)
        {
            _vr = Vector3.Add(_v1, _v2);
            Vector3 oResult = _vr;
            return oResult;
        }

        public static Vector3 D3DXVec3Subtract(out Vector3 _vr, Vector3 _v1, Vector3 _v2)
        {
            _vr = Vector3.Subtract(_v1, _v2);
            Vector3 oResult = _vr;
            return oResult;
        }

        public static Vector3 D3DXVec3Cross(out Vector3 _vr, Vector3 _v1, Vector3 _v2)
        {
            _vr = Vector3.Cross(_v1, _v2);
            Vector3 oResult = _vr;
            return oResult;
        }

        public static Vector3 D3DXVec3Normalize(out Vector3 _vr, Vector3 _v)
        {
            _vr = Vector3.Normalize(_v);
            Vector3 oResult = _vr;
            return oResult;
        }

        /// <summary>
        /// Maps a world-space point to viewport coordinates, using the viewport's X, Y, Width,
        /// Height, MinDepth and MaxDepth.
        /// </summary>
        public static Vector3 D3DXVec3Project(out Vector3 _vr, Vector3 _v, global::SharpDX.Viewport _vp,
                                                  Matrix _mprj, Matrix _mv, Matrix _mwrd)
        {
            // View times projection is formed first, and world is multiplied in front of it next,
            // giving world * view * projection, the order SharpDX's row-vector matrices need for a
            // point to go through world, then view, then projection.
            Matrix m = Matrix.Multiply(_mv, _mprj);
            m = Matrix.Multiply(_mwrd, m);
            _vr = Vector3.Project(_v, _vp.X, _vp.Y, _vp.Width, _vp.Height, _vp.MinDepth, _vp.MaxDepth, m);
            Vector3 oResult = _vr;
            return oResult;
        }

        /// <summary>
        /// Reverse of D3DXVec3Project: it builds the same world * view * projection matrix and maps
        /// a viewport point, with depth, back into world space.
        /// </summary>
        public static Vector3 D3DXVec3Unproject(out Vector3 _vr, Vector3 _v, global::SharpDX.Viewport _vp,
                                                  Matrix _mprj, Matrix _mv, Matrix _mwrd)
        {
            Matrix m = Matrix.Multiply(_mv, _mprj);
            m = Matrix.Multiply(_mwrd, m);
            _vr = Vector3.Unproject(_v, _vp.X, _vp.Y, _vp.Width, _vp.Height, _vp.MinDepth, _vp.MaxDepth, m);
            Vector3 oResult = _vr;
            return oResult;
        }

        /// <summary>
        /// TransformCoordinate treats the vector as a point with w = 1, applies translation and
        /// divides by the resulting w.
        /// </summary>
        public static Vector3 D3DXVec3TransformCoord(out Vector3 _vr, Vector3 _v, Matrix _m)
        {
            _vr = Vector3.TransformCoordinate(_v, _m);
            Vector3 oResult = _vr;
            return oResult;
        }

        /// <summary>
        /// TransformNormal uses only the rotation and scale part of the matrix and ignores
        /// translation, which suits direction vectors.
        /// </summary>
        public static Vector3 D3DXVec3TransformNormal(out Vector3 _vr, Vector3 _v, Matrix _m)
        {
            _vr = Vector3.TransformNormal(_v, _m);
            Vector3 oResult = _vr;
            return oResult;
        }

        /// <summary>
        /// The angle is in radians; D3DXToRadian converts from degrees.
        /// </summary>
        public static Matrix D3DXMatrixRotationX(out Matrix _mr, float _angl)
        {
            _mr = Matrix.RotationX(_angl);
            Matrix oResult = _mr;
            return oResult;
        }

        public static Matrix D3DXMatrixRotationY(out Matrix _mr, float _angl)
        {
            _mr = Matrix.RotationY(_angl);
            Matrix oResult = _mr;
            return oResult;
        }

        public static Matrix D3DXMatrixRotationZ(out Matrix _mr, float _angl)
        {
            _mr = Matrix.RotationZ(_angl);
            Matrix oResult = _mr;
            return oResult;
        }

        public static Matrix D3DXMatrixRotationYawPitchRoll(out Matrix _mr, float _yaw, float _ptch, float _roll)
        {
            _mr = Matrix.RotationYawPitchRoll(_yaw, _ptch, _roll);
            Matrix oResult = _mr;
            return oResult;
        }

        /// <summary>
        /// With SharpDX's row-vector convention, the product applies _m1 first and _m2 second to a
        /// transformed point.
        /// </summary>
        public static Matrix D3DXMatrixMultiply(out Matrix _mr, Matrix _m1, Matrix _m2)
        {
            _mr = Matrix.Multiply(_m1, _m2);
            Matrix oResult = _mr;
            return oResult;
        }

        public static Matrix D3DXMatrixTranslation(out Matrix _mr, float _x, float _y, float _z)
        {
            _mr = Matrix.Translation(_x, _y, _z);
            Matrix oResult = _mr;
            return oResult;
        }

        public static Matrix D3DXMatrixScaling(out Matrix _mr, float _x, float _y, float _z)
        {
            _mr = Matrix.Scaling(_x, _y, _z);
            Matrix oResult = _mr;
            return oResult;
        }

        /// <summary>
        /// Left-handed view matrix; D3DXMatrixLookAtRH below is the right-handed form, and it must
        /// match the handedness of the projection matrix.
        /// </summary>
        public static Matrix D3DXMatrixLookAtLH(out Matrix _mr, Vector3 _eye, Vector3 _at, Vector3 _up)
        {
            _mr = Matrix.LookAtLH(_eye, _at, _up);
            Matrix oResult = _mr;
            return oResult;
        }

        public static Matrix D3DXMatrixLookAtRH(out Matrix _mr, Vector3 _eye, Vector3 _at, Vector3 _up)
        {
            _mr = Matrix.LookAtRH(_eye, _at, _up);
            Matrix oResult = _mr;
            return oResult;
        }

        /// <summary>
        /// _fovy is the vertical field of view in radians, _aspc is width over height, and _zn and
        /// _zf are the near and far clip distances.
        /// </summary>
        public static Matrix D3DXMatrixPerspectiveFovLH(out Matrix _mr, float _fovy, float _aspc, float _zn, float _zf)
        {
            _mr = Matrix.PerspectiveFovLH(_fovy, _aspc, _zn, _zf);
            Matrix oResult = _mr;
            return oResult;
        }

        public static Matrix D3DXMatrixPerspectiveFovRH(out Matrix _mr, float _fovy, float _aspc, float _zn, float _zf)
        {
            _mr = Matrix.PerspectiveFovRH(_fovy, _aspc, _zn, _zf);
            Matrix oResult = _mr;
            return oResult;
        }

        /// <summary>
        /// Both _mr and the return value receive the inverse of _m computed by Matrix.Invert.
        /// </summary>
        public static Matrix D3DXMatrixInverse(out Matrix _mr, object _det, Matrix _m)
        {
            _mr = Matrix.Invert(_m);
            Matrix oResult = _mr;
            return oResult;
        }

        /// <summary>
        /// The SharpDX point-and-normal constructor sets D to minus the dot product of normal and
        /// point; for example, point (0,2,0) with normal (0,1,0) gives D = -2, the plane y = 2.
        /// </summary>
        public static Plane D3DXPlaneFromPointNormal(out Plane _pr, Vector3 _pnt, Vector3 _norm)
        {
            _pr = new Plane(_pnt, _norm);
            Plane oResult = _pr;
            return oResult;
        }

        /// <summary>
        /// Intersects the plane with the infinite line through _v1 and _v2, not only the segment
        /// between them, so the result can lie outside the two points.
        /// </summary>
        public static Vector3 D3DXPlaneIntersectLine(out Vector3 _vr, Plane _p, Vector3 _v1, Vector3 _v2)
        {
            // v is the direction from _v1 to _v2, computed component by component.
            Vector3 v = new Vector3();
            v.X = _v2.X - _v1.X;
            v.Y = _v2.Y - _v1.Y;
            v.Z = _v2.Z - _v1.Z;

            // dP is the dot product of the plane normal and the line direction; it is zero when
            // the line runs parallel to the plane.
            float dP = Vector3.Dot(_p.Normal, v);
            float tmp, t;
            if (dP != 0)
            {
                tmp = Vector3.Dot(_p.Normal, _v1);
                // Solves normal·(_v1 + v*t) + D = 0 for t; for example, with plane y = 2 (normal
                // (0,1,0), D = -2), _v1 = (0,0,0) and _v2 = (0,4,0): dP = 4, tmp = 0, t = 0.5, so
                // the result is (0,2,0).
                t = -(_p.D + tmp) / dP;
                _vr = _v1 + v * t;
            }
            else
                _vr = Vector3.Zero;

            Vector3 oResult = _vr;
            return oResult;
        }

        /// <summary>
        /// Casts a ray from _vp along _vd against the triangle _v1, _v2, _v3 and returns whether it
        /// hits.
        /// </summary>
        public static bool D3DXIntersectTri(Vector3 _v1, Vector3 _v2, Vector3 _v3,
                                            Vector3 _vp, Vector3 _vd, out float _x, out float _y, out float _z)
        {
            Ray ry = new Ray(_vp, _vd);

            Vector3 v;
            // Ray.Intersects takes the vertices by ref and returns the world-space hit point in v.
            bool bResult = ry.Intersects(ref _v1, ref _v2, ref _v3, out v);
            if (bResult)
            {
                // The out values are the X, Y and Z of that hit point.
                _x = v.X;
                _y = v.Y;
                _z = v.Z;
            }
            else
            {
                // On a miss all three out values are set to 0, since C# requires out parameters to
                // be assigned on every path.
                _x = 0;
                _y = 0;
                _z = 0;
            }
            return bResult;
        }

        /// <summary>
        /// Copies the whole source surface into the given destination rectangle, using the filter
        /// and the colour key from _clr, and returns D3D_OK or D3DERR_INVALIDCALL.
        /// </summary>
        public static int D3DXLoadSurfaceFromSurface(Surface _dsfc, System.Drawing.Rectangle _drct, 
                                                     Surface _ssfc, Filter _fltr, int _clr)
        {
            int iResult = D3D_OK;

            // The source rectangle starts at the origin and takes the source surface's width and
            // height from its description, so the whole surface is copied.
            int ssl = 0;
            int sst = 0;
            int ssr = _ssfc.Description.Width;
            int ssb = _ssfc.Description.Height;
            global::SharpDX.Rectangle ss = new global::SharpDX.Rectangle(ssl, sst, ssr, ssb);
            // The destination System.Drawing rectangle becomes a SharpDX rectangle from its left,
            // top, width and height.
            global::SharpDX.Rectangle ds = new global::SharpDX.Rectangle(_drct.Left, _drct.Top, _drct.Width, _drct.Height);

            // Any exception from the copy, such as one from incompatible surfaces, becomes
            // D3DERR_INVALIDCALL and does not propagate to the caller.
            try
            {
                Surface.FromSurface(_dsfc, _ssfc, _fltr, _clr, ss, ds);
            }
            catch (Exception)
            {
                iResult = D3DERR_INVALIDCALL;
            }
            return iResult;
        }

        /// <summary>
        /// Writes the surface to the path in the requested image format; a failure of any kind is
        /// returned as D3DERR_INVALIDCALL.
        /// </summary>
        public static int D3DXSaveSurfaceToFile(string _path, ImageFileFormat _frmt, Surface _sfc)
        {
            int iResult = D3D_OK;
            try
            {
                Surface.ToFile(_sfc, _path, _frmt);
            }
            catch (Exception)
            {
                iResult = D3DERR_INVALIDCALL;
            }
            return iResult;
        }

        /// <summary>
        /// Encodes the surface into an in-memory DataStream, which the caller owns and must
        /// dispose.
        /// </summary>
        public static int D3DXSaveSurfaceToFileInMemory(out DataStream _buf, ImageFileFormat _frmt, Surface _sfc)
        {
            int iResult = D3D_OK;
            // Set to null before the attempt, so on failure the caller receives null together with
            // D3DERR_INVALIDCALL.
            _buf = null;
            try
            {
                _buf = Surface.ToStream(_sfc, _frmt);
            }
            catch (Exception)
            {
                iResult = D3DERR_INVALIDCALL;
            }
            return iResult;
        }

        /// <summary>
        /// Loads a texture on _dev from the stream's encoded image data, with default loading
        /// options.
        /// </summary>
        public static int D3DXCreateTextureFromFileInMemory(Device _dev, Stream _strm, int _size, out Texture _res)
        {
            int iResult = D3D_OK;
            // The out texture stays null when loading throws, and the status is
            // D3DERR_INVALIDCALL.
            _res = null;
            try
            {
                _res = Texture.FromStream(_dev, _strm);
            }
            catch (Exception)
            {
                iResult = D3DERR_INVALIDCALL;
            }
            return iResult;
        }

        /// <summary>
        /// Extended form that passes size, dimensions, mip levels, usage, format, pool, the two
        /// filters and colour key to Texture.FromStream in that order; the same null-on-failure and
        /// status rules apply.
        /// </summary>
        public static int D3DXCreateTextureFromFileInMemoryEx(Device _dev, Stream _strm,
                           int _size, int _w, int _h, int _mip, Usage _use, Format _fmt,
                           Pool _pool, Filter _flt, Filter _mflt, int _clr, out Texture _res)
        {
            int iResult = D3D_OK;
            _res = null;
            try
            {
                _res = Texture.FromStream(_dev, _strm, _size, _w, _h, _mip, _use, _fmt ,_pool ,_flt ,_mflt ,_clr);
            }
            catch (Exception)
            {
                iResult = D3DERR_INVALIDCALL;
            }
            return iResult;
        }

        /// <summary>
        /// Lazily creates the shared Direct3D on first use and returns that same instance on every
        /// later call, until FreeDirectXManager releases it.
        /// </summary>
        internal static Direct3D Manager()
        {
            if ( oManager == null )
                oManager = new Direct3D();
            Direct3D oResult = oManager;
            return oResult;
        }

        #endregion
    }
}
