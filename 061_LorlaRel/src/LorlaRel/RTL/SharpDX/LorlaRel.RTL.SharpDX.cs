/*
 * Maps the DirectX 9 style of calls, where a method fills out-parameters and returns a status
 * code, onto SharpDX objects. The int-returning wrappers report 0 for success and -1 for failure;
 * most get -1 by running the SharpDX call in a try block and catching any exception, leaving the
 * out value at its default or null. Struct setters are ref extension methods so they change the
 * caller's Light, Material or PresentParameters. Several parameters of the native signatures, such
 * as lock flags, handles and rectangles, are accepted but not passed on.
 */
using System;
using SharpDX.Direct3D9;
using SharpDX;
using LorlaRel.RTL;
using SharpDX.Mathematics.Interop;
using SharpDX.Direct3D10;
using System.Drawing;

namespace LorlaRel.RTL.SharpDX
{
	// =============================================================================
	// =============================================================================
	public static class TD3DLight9Extender
	{
		// -------------------------------------------------------------------------
		public static void SetDiffuse(
			this ref global::SharpDX.Direct3D9.Light _obj,
			global::SharpDX.Color4 _val
		)
		{
			// The this ref receiver makes the assignment land in the caller's Light struct; with a
			// by-value receiver only a copy would change. The Color4 is converted to the RawColor4
			// the field stores.
			_obj.Diffuse = (RawColor4) _val;
		}

		// -------------------------------------------------------------------------
		public static void SetAmbient(
			this ref global::SharpDX.Direct3D9.Light _obj,
			global::SharpDX.Color4 _val
		)
		{
			_obj.Ambient = (RawColor4) _val;
		}

		// -------------------------------------------------------------------------
		public static void SetSpecular(
			this ref global::SharpDX.Direct3D9.Light _obj,
			global::SharpDX.Color4 _val
		)
		{
			_obj.Specular = (RawColor4) _val;
		}
	}

	// =============================================================================
	// =============================================================================
	public static class TD3DMaterial9Extender
	{
		// -------------------------------------------------------------------------
		public static void SetDiffuse(
			this ref global::SharpDX.Direct3D9.Material _obj,
			global::SharpDX.Color4 _val
		)
		{
			// Same ref pattern as the light setters: the caller's Material is changed in place,
			// not a copy.
			_obj.Diffuse = (RawColor4) _val;
		}

		// -------------------------------------------------------------------------
		public static void SetAmbient(
			this ref global::SharpDX.Direct3D9.Material _obj,
			global::SharpDX.Color4 _val
		)
		{
			_obj.Ambient = (RawColor4) _val;
		}

		// -------------------------------------------------------------------------
		public static void SetSpecular(
			this ref global::SharpDX.Direct3D9.Material _obj,
			global::SharpDX.Color4 _val
		)
		{
			_obj.Specular = (RawColor4) _val;
		}

		// -------------------------------------------------------------------------
		public static void SetEmissive(
			this ref global::SharpDX.Direct3D9.Material _obj,
			global::SharpDX.Color4 _val
		)
		{
			_obj.Emissive = (RawColor4) _val;
		}

		// -------------------------------------------------------------------------
		public static void SetPower(
			this ref global::SharpDX.Direct3D9.Material _obj,
			float _val
		)
		{
			_obj.Power = _val;
		}
	}

	// =============================================================================
	// =============================================================================
	public static class TD3DPresentParametersExtender
	{
		// -------------------------------------------------------------------------
		public static void SetMultiSampleType(
			this ref global::SharpDX.Direct3D9.PresentParameters _obj,
			global::SharpDX.Direct3D9.MultisampleType _mst
		)
		{
			// The ref receiver again writes straight into the caller's PresentParameters.
			_obj.MultiSampleType = _mst;
		}
	}

	// =============================================================================
	// =============================================================================
	public static class ID3DXMeshExtender
	{
		// -------------------------------------------------------------------------
		public static int GetNumFaces(
			this global::SharpDX.Direct3D10.Mesh _obj
		)
		{
			int result = _obj.FaceCount;
			return result;
		}

		// -------------------------------------------------------------------------
		public static int GetNumVertices(
			this global::SharpDX.Direct3D10.Mesh _obj
		)
		{
			int result = _obj.VertexCount;
			return result;
		}

		// -------------------------------------------------------------------------
		public static int LockIndexBuffer(
			this global::SharpDX.Direct3D10.Mesh _obj,
			global::SharpDX.Direct3D9.LockFlags _opt,
			out global::SharpDX.DataStream _strm
		)
		{
			// _opt is not used, since Map() is called without lock flags. On any exception _strm
			// stays default and -1 is returned, so callers must check the result before touching
			// the stream.
			int result = 0;
			_strm = default(global::SharpDX.DataStream);
			try
			{
				_strm = _obj.GetIndexBuffer().Map();
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int LockVertexBuffer(
			this global::SharpDX.Direct3D10.Mesh _obj,
			global::SharpDX.Direct3D9.LockFlags _opt,
			out global::SharpDX.DataStream _strm
		)
		{
			int result = 0;
			_strm = default(global::SharpDX.DataStream);
			try
			{
				// Only the vertex buffer in slot 0 is mapped; other slots are not reachable
				// through this wrapper.
				_strm = _obj.GetVertexBuffer(0).Map();
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int LockAttributeBuffer(
			this global::SharpDX.Direct3D10.Mesh _obj,
			global::SharpDX.Direct3D9.LockFlags _opt,
			out global::SharpDX.DataStream _strm
		)
		{
			int result = 0;
			_strm = default(global::SharpDX.DataStream);
			try
			{
				// Attribute buffer mapping follows the same 0/-1 rule as the index and vertex
				// buffer locks.
				_strm = _obj.GetAttributeBuffer().Map();
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}
	}

	// =============================================================================
	// =============================================================================
	public class IDirect3D9
	{
		// -------------------------------------------------------------------------
		public int GetAdapterDisplayMode(
			int _adp,
			out global::SharpDX.Direct3D9.DisplayMode _mode
		)
		{
			// No try block here: an exception from GetAdapterDisplayMode propagates to the caller
			// instead of becoming -1.
			_mode = LorlaRel.RTL.SharpDX.__Global.Manager().GetAdapterDisplayMode(
				_adp
			);
			// default(int) is 0, so this reports success whenever it returns.
			int result = default( int );
			return result;
		}

		// -------------------------------------------------------------------------
		public int CheckDeviceMultiSampleType(
			int _adp,
			global::SharpDX.Direct3D9.DeviceType _dvt,
			global::SharpDX.Direct3D9.Format _fmt,
			bool _wnd,
			global::SharpDX.Direct3D9.MultisampleType _mst,
			object _pql
		)
		{
			// The quality level written to _qual is discarded and _pql is ignored; only the
			// boolean outcome becomes 0 or -1.
			int _qual = 0;
			int result;
			if ( LorlaRel.RTL.SharpDX.__Global.Manager().CheckDeviceMultisampleType(
				_adp, _dvt, _fmt, _wnd, _mst, out _qual ) )
				result = 0;
			else
				result = -1;
			return result;
		}

		// -------------------------------------------------------------------------
		public int CreateDevice(
			int _adp,
			global::SharpDX.Direct3D9.DeviceType _dvt,
			System.IntPtr _hwnd,
			global::SharpDX.Direct3D9.CreateFlags _bhw,
			global::SharpDX.Direct3D9.PresentParameters _ppar,
			out global::SharpDX.Direct3D9.Device _dev
		)
		{
			int result = 0;
			_dev = default( global::SharpDX.Direct3D9.Device );
			try
			{
				// The object from __Global.Manager() is passed as the parent the SharpDX Device
				// constructor needs. Any creation failure becomes -1 with _dev left null.
				_dev = new global::SharpDX.Direct3D9.Device(
					LorlaRel.RTL.SharpDX.__Global.Manager(),
					_adp,
					_dvt,
					_hwnd,
					_bhw,
					_ppar
				 );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public int GetDeviceCaps(
			int _adp,
			global::SharpDX.Direct3D9.DeviceType _dvt,
			out global::SharpDX.Direct3D9.Capabilities _caps
		)
		{
			// Always throws; capabilities are read through the Device extension GetDeviceCaps
			// further down, which returns the device's Capabilities.
			throw new Exception(
				"Not supported in managed DirectX! Use GetDeviceCaps on Device object instead."
			);
		}
	}

	// =============================================================================
	// =============================================================================
	public static class IDirect3DDevice9Extender
	{
		// -------------------------------------------------------------------------
		public static void SetFVF(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.VertexFormat _fmt
		)
		{
			// Maps the fixed-function vertex format call onto the VertexFormat property.
			_obj.VertexFormat = _fmt;
		}

		// -------------------------------------------------------------------------
		public static int CreateVertexBuffer(
			this global::SharpDX.Direct3D9.Device _obj,
			int _size,
			global::SharpDX.Direct3D9.Usage _use,
			global::SharpDX.Direct3D9.VertexFormat _fmt,
			global::SharpDX.Direct3D9.Pool _pool,
			out global::SharpDX.Direct3D9.VertexBuffer _vbuf,
			object _hndl
		)
		{
			_vbuf = null;
			int result = 0;
			try
			{
				// _hndl is not used. The buffer is _size bytes with the given usage, format and
				// pool; any failure leaves _vbuf null and returns -1.
				_vbuf = new global::SharpDX.Direct3D9.VertexBuffer(
					_obj,
					_size,
					_use,
					_fmt,
					_pool
				);
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int CreateIndexBuffer(
			this global::SharpDX.Direct3D9.Device _obj,
			int _size,
			global::SharpDX.Direct3D9.Usage _use,
			global::SharpDX.Direct3D9.Format _fmt,
			global::SharpDX.Direct3D9.Pool _pool,
			out global::SharpDX.Direct3D9.IndexBuffer _vbuf,
			object _hndl
		)
		{
			_vbuf = null;
			int result = 0;
			try
			{
				// _fmt and _hndl are not passed on; the final false argument is SharpDX's
				// sixteenBit flag, so this buffer is created for 32-bit indices.
				_vbuf = new global::SharpDX.Direct3D9.IndexBuffer(
					_obj,
					_size,
					_use,
					_pool,
					false
				);
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int CreateOffscreenPlainSurface(
			this global::SharpDX.Direct3D9.Device _obj,
			int _w,
			int _h,
			global::SharpDX.Direct3D9.Format _frmt,
			global::SharpDX.Direct3D9.Pool _pool,
			out global::SharpDX.Direct3D9.Surface _srfc,
			object _hndl
		)
		{
			_srfc = null;
			int result = 0;
			try
			{
				{
					// _hndl is ignored; a failure in the static CreateOffscreenPlain factory
					// leaves _srfc null and returns -1.
					_srfc = global::SharpDX.Direct3D9.Surface.CreateOffscreenPlain(
						_obj,				// device
						_w,					// width
						_h,					// height
						_frmt,				// format
						_pool				// pool
					);
				}
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int GetDeviceCaps(
			this global::SharpDX.Direct3D9.Device _obj,
			out global::SharpDX.Direct3D9.Capabilities _caps
		)
		{
			int result = 0;
			// Reads the device's Capabilities property; with no try block, this only ever returns
			// 0.
			_caps = _obj.Capabilities;
			return result;
		}

		// -------------------------------------------------------------------------
		public static int GetBackBuffer(
			this global::SharpDX.Direct3D9.Device _obj,
			int _schn,
			int _bb,
			int _type,
			out global::SharpDX.Direct3D9.Surface _srfc
		)
		{
			int result = 0;
			_srfc = null;
			try
			{
				// _type is not used; only the swap chain index _schn and back buffer index _bb
				// reach SharpDX.
				_srfc = _obj.GetBackBuffer( _schn, _bb );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int Clear(
			this global::SharpDX.Direct3D9.Device _obj,
			int _cnt,
			object _rect,
			global::SharpDX.Direct3D9.ClearFlags _cflg,
			int _clr,
			float _z,
			int _stcl
		)
		{
			// The packed int _clr is wrapped in a ColorBGRA as it is; _cnt and _rect are not
			// passed, so no rectangle list reaches Clear.
			ColorBGRA clr = new ColorBGRA( _clr );
			int result = 0;
			try
			{
				_obj.Clear( _cflg, clr, _z, _stcl );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int Present(
			this global::SharpDX.Direct3D9.Device _obj,
			object _srct,
			object _drct,
			System.IntPtr _hwnd,
			object _rgnd
		)
		{
			int result = 0;
			try
			{
				// All four arguments are ignored: Present() is called with no source, destination,
				// window or region, and any exception becomes -1.
				_obj.Present();
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static void SetRenderState(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.RenderState _rs,
			global::SharpDX.Direct3D9.FillMode _fill
		)
		{
			// Each SetRenderState overload only widens a typed enum to the int SharpDX takes, so
			// callers can pass FillMode, Cull, Blend and the rest without casting.
			_obj.SetRenderState( _rs, (int) _fill );
		}

		// -------------------------------------------------------------------------
		public static void SetRenderState(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.RenderState _rs,
			global::SharpDX.Direct3D9.Cull _cull
		)
		{
			_obj.SetRenderState( _rs, (int) _cull );
		}

		// -------------------------------------------------------------------------
		public static void SetRenderState(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.RenderState _rs,
			global::SharpDX.Direct3D9.Blend _blnd
		)
		{
			_obj.SetRenderState( _rs, (int) _blnd );
		}

		// -------------------------------------------------------------------------
		public static void SetRenderState(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.RenderState _rs,
			global::SharpDX.Direct3D9.BlendOperation _blop
		)
		{
			_obj.SetRenderState( _rs, (int) _blop );
		}

		// -------------------------------------------------------------------------
		public static void SetRenderState(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.RenderState _rs,
			global::SharpDX.Direct3D9.ColorSource _cs
		)
		{
			_obj.SetRenderState( _rs, (int) _cs );
		}

		// -------------------------------------------------------------------------
		public static void SetRenderState(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.RenderState _rs,
			global::SharpDX.Direct3D9.ShadeMode _sm
		)
		{
			_obj.SetRenderState( _rs, (int) _sm );
		}

		// -------------------------------------------------------------------------
		public static void SetRenderState(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.RenderState _rs,
			System.Drawing.Color _clr
		)
		{
			// ToArgb packs the color as 0xAARRGGBB in an int; opaque red, for example, gives
			// 0xFFFF0000, which is -65536 as a signed int.
			_obj.SetRenderState( _rs, _clr.ToArgb() );
		}

		// -------------------------------------------------------------------------
		public static void SetTextureStageState(
			this global::SharpDX.Direct3D9.Device _obj,
			int _stg,
			global::SharpDX.Direct3D9.TextureStage _tss,
			global::SharpDX.Direct3D9.TextureOperation _top
		)
		{
			// Same enum-to-int widening for texture stage operations here and for texture
			// arguments in the next overload.
			_obj.SetTextureStageState( _stg, _tss, (int) _top );
		}

		// -------------------------------------------------------------------------
		public static void SetTextureStageState(
			this global::SharpDX.Direct3D9.Device _obj,
			int _stg,
			global::SharpDX.Direct3D9.TextureStage _tss,
			global::SharpDX.Direct3D9.TextureArgument _targ
		)
		{
			_obj.SetTextureStageState( _stg, _tss, (int) _targ );
		}

		// -------------------------------------------------------------------------
		public static void SetMaterial(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.Material _mtrl
		)
		{
			_obj.Material = _mtrl;
		}

		// -------------------------------------------------------------------------
		public static void GetLight(
			this global::SharpDX.Direct3D9.Device _obj,
			int _idx,
			out global::SharpDX.Direct3D9.Light _lgt
		)
		{
			_lgt = _obj.GetLight( _idx );
		}

		// -------------------------------------------------------------------------
		public static void SetLight(
			this global::SharpDX.Direct3D9.Device _obj,
			int _idx,
			global::SharpDX.Direct3D9.Light _lgt
		)
		{
			// SharpDX takes the light by ref, so the by-value parameter is what gets passed; the
			// caller's own Light is not touched.
			_obj.SetLight( _idx, ref _lgt );
		}

		// -------------------------------------------------------------------------
		public static void LightEnable(
			this global::SharpDX.Direct3D9.Device _obj,
			int _idx,
			bool _enbl
		)
		{
			_obj.EnableLight( _idx, _enbl );
		}

		// -------------------------------------------------------------------------
		public static void GetViewport(
			this global::SharpDX.Direct3D9.Device _obj,
			out global::SharpDX.Viewport _vp
		)
		{
			_vp = _obj.Viewport;
		}

		// -------------------------------------------------------------------------
		public static void GetTransform(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.TransformState _type,
			out global::SharpDX.Matrix _m
		)
		{
			_m = _obj.GetTransform( _type );
		}

		// -------------------------------------------------------------------------
		public static int DrawPrimitive(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.PrimitiveType _type,
			uint _strt,
			uint _cnt
		)
		{
			int result = 0;
			try
			{
				// The uint arguments are cast to int without overflow checks by default, so a
				// value above int.MaxValue wraps: 3000000000 would become -1294967296.
				_obj.DrawPrimitives( _type, (int) _strt, (int) _cnt );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int GetRenderTarget(
			this global::SharpDX.Direct3D9.Device _obj,
			int _idx,
			out global::SharpDX.Direct3D9.Surface _surf
		)
		{
			_surf = default( global::SharpDX.Direct3D9.Surface );
			int result = 0;
			try
			{
				// On failure _surf stays null and -1 is returned.
				_surf = _obj.GetRenderTarget( _idx );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int CreateRenderTarget(
			this global::SharpDX.Direct3D9.Device _obj,
			int _w,
			int _h,
			global::SharpDX.Direct3D9.Format _fmt,
			global::SharpDX.Direct3D9.MultisampleType _mst,
			int _qual,
			bool _lock,
			out global::SharpDX.Direct3D9.Surface _surf,
			object _hndl
		)
		{
			_surf = null;
			int result = 0;
			try
			{
				// _hndl is ignored; _qual goes to SharpDX as the multisample quality and _lock as
				// its lockable flag.
				_surf = global::SharpDX.Direct3D9.Surface.CreateRenderTarget(
					_obj,
					_w,
					_h,
					_fmt,
					_mst,
					_qual,
					_lock
				);
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int StretchRect(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.Surface _ssrf,
			global::SharpDX.Rectangle _srct,
			global::SharpDX.Direct3D9.Surface _dsrf,
			global::SharpDX.Rectangle _drct,
			global::SharpDX.Direct3D9.TextureFilter _fltr
		)
		{
			int result = 0;
			try
			{
				// Copies rectangle _srct of _ssrf to rectangle _drct of _dsrf, scaling with _fltr;
				// any exception becomes -1.
				_obj.StretchRectangle(
					_ssrf, _srct,
					_dsrf, _drct,
					_fltr
				);
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int CreateTexture(
			this global::SharpDX.Direct3D9.Device _obj,
			int _w,
			int _h,
			int _lvl,
			global::SharpDX.Direct3D9.Usage _use,
			global::SharpDX.Direct3D9.Format _fmt,
			global::SharpDX.Direct3D9.Pool _pool,
			out global::SharpDX.Direct3D9.Texture _tex,
			object _hndl
		)
		{
			_tex = null;
			int result = 0;
			try
			{
				// _lvl is the mip level count handed to SharpDX; _hndl is not used.
				_tex = new global::SharpDX.Direct3D9.Texture(
					_obj,
					_w,
					_h,
					_lvl,
					_use,
					_fmt,
					_pool
				);
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int SetIndices(
			this global::SharpDX.Direct3D9.Device _obj,
			global::SharpDX.Direct3D9.IndexBuffer _ibuf
		)
		{
			int result = 0;
			try
			{
				// Setting Indices binds the index buffer on the device; an exception from the
				// setter is reported as -1.
				_obj.Indices = _ibuf;
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}
	}

	// =============================================================================
	// =============================================================================
	public static class IDirect3DTexture9Extender
	{
		// -------------------------------------------------------------------------
		public static int LockRect(
			this global::SharpDX.Direct3D9.Texture _obj,
			int _lvl,
			out global::SharpDX.DataRectangle _data,
			global::SharpDX.Rectangle _rect,
			global::SharpDX.Direct3D9.LockFlags _flg
		)
		{
			global::SharpDX.DataStream _strm;
			int result = 0;
			_data = default( global::SharpDX.DataRectangle );
			try
			{
				// The DataStream SharpDX also returns is dropped; only the DataRectangle, with its
				// pointer and pitch, goes back to the caller. Each successful lock should be
				// paired with UnlockRect on the same level.
				_data = _obj.LockRectangle( _lvl, _rect, _flg, out _strm );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int UnlockRect(
			this global::SharpDX.Direct3D9.Texture _obj,
			int _lvl
		)
		{
			int result = 0;
			try
			{
				// Ends the lock LockRect took on level _lvl; errors become -1.
				_obj.UnlockRectangle( _lvl );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}
	}

	// =============================================================================
	// =============================================================================
	public static class IDirect3DVertexBuffer9Extender
	{
		// -------------------------------------------------------------------------
		public static int Lock(
			this global::SharpDX.Direct3D9.VertexBuffer _obj,
			int _off,
			int _size,
			out global::SharpDX.DataStream _strm,
			global::SharpDX.Direct3D9.LockFlags _flg
		)
		{
			_strm = null;
			int result = 0;
			try
			{
				// _off and _size give the byte offset and length to lock in the vertex buffer;
				// _strm stays null on failure.
				_strm = _obj.Lock( _off, _size, _flg );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}
	}

	// =============================================================================
	// =============================================================================
	public static class IDirect3DIndexBuffer9Extender
	{
		// -------------------------------------------------------------------------
		public static int Lock(
			this global::SharpDX.Direct3D9.IndexBuffer _obj,
			int _off,
			int _size,
			out global::SharpDX.DataStream _strm,
			global::SharpDX.Direct3D9.LockFlags _flg
		)
		{
			_strm = null;
			int result = 0;
			try
			{
				// Same 0/-1 lock wrapper as the vertex buffer version, for index data.
				_strm = _obj.Lock( _off, _size, _flg );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}
	}

	// =============================================================================
	// =============================================================================
	public static class IDirect3DSurface9Extender
	{
		// -------------------------------------------------------------------------
		public static int GetDesc(
			this global::SharpDX.Direct3D9.Surface _obj,
			out global::SharpDX.Direct3D9.SurfaceDescription _desc
		)
		{
			int result = 0;
			_desc = default( global::SharpDX.Direct3D9.SurfaceDescription );
			try
			{
				// Reading Description is wrapped like the other calls, so any exception gives -1
				// and a default description.
				_desc = _obj.Description;
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int LockRect(
			this global::SharpDX.Direct3D9.Surface _obj,
			out global::SharpDX.DataRectangle _data,
			global::SharpDX.Rectangle _rect,
			global::SharpDX.Direct3D9.LockFlags _flg
		)
		{
			global::SharpDX.DataStream _strm;
			int result = 0;
			_data = default( global::SharpDX.DataRectangle );
			try
			{
				// Surface counterpart of the texture LockRect: the stream out-value is dropped and
				// _data stays default on failure.
				_data = _obj.LockRectangle( _rect, _flg, out _strm );
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}

		// -------------------------------------------------------------------------
		public static int UnlockRect(
			this global::SharpDX.Direct3D9.Surface _obj
		)
		{
			int result = 0;
			try
			{
				// Ends the lock taken by LockRect on this surface; errors become -1.
				_obj.UnlockRectangle();
			}
			catch ( Exception )
			{
				result = -1;
			}
			return result;
		}
	}
}
