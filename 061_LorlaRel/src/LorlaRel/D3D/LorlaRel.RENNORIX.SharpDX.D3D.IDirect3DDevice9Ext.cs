/*
 * Adds Direct3D 9 style calls to the SharpDX Device by translating them onto SharpDX properties,
 * methods and constructors. Most methods that return Int32 follow one pattern: any out parameter
 * is set to null first, the SharpDX call runs inside try, and any exception changes the result
 * from 0 to -1. Callers therefore test the return value instead of catching. The void setters and
 * getters have no try, so their exceptions reach the caller. Render and texture stage state values
 * are cast to Int32 because SharpDX takes the state value as an integer.
 */
using System;
using SharpDX.Direct3D9;
using SharpDX.Mathematics.Interop;

namespace LorlaRel.D3D
{
    public static class IDirect3DDevice9Extender
    {
        public static void SetFVF( this Device _obj,
                                   VertexFormat _fmt)
        {
            // Assigns the flexible vertex format that later draws use.
            _obj.VertexFormat = _fmt;
        }


        public static Int32 CreateVertexBuffer( this Device _obj,
                                                Int32 _size,
                                                Usage _use,
                                                VertexFormat _fmt,
                                                Pool _pool,
                                                out VertexBuffer _vbuf,
                                                object _hndl)
        {
            _vbuf = null ;
            Int32 result = 0;
            try
            {
                // _size is a byte length, not a vertex count. For example, 100 vertices of 32
                // bytes each need a _size of 3200.
                _vbuf = new VertexBuffer(_obj, _size ,_use, _fmt, _pool);
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        /// <summary>
        /// _size counts bytes. For example, 600 indices need 1200 bytes as 16-bit indices or 2400
        /// bytes as 32-bit indices.
        /// </summary>
        public static Int32 CreateIndexBuffer( this Device _obj,
                                               Int32 _size,
                                               Usage _use,
                                               Format _fmt,
                                               Pool _pool,
                                               out IndexBuffer _vbuf,
                                               object _hndl)
        {
            _vbuf = null ;
            Int32 result = 0;
            try
            {
                // The index buffer is created with _size, _use and _pool. It uses 16-bit indices
                // unless _fmt is Index32.
                _vbuf = new IndexBuffer(_obj, _size, _use, _pool, _fmt != Format.Index32);
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 CreateOffscreenPlainSurface( this Device _obj,
                                                         Int32 _w,
                                                         Int32 _h,
                                                         Format _frmt,
                                                         Pool _pool,
                                                         out Surface _srfc,
                                                         object _hndl)
        {
            _srfc = null ;
            Int32 result = 0;
            try
            {
                // The surface is created through SharpDX's static factory, using the given width,
                // height, format and pool.
                _srfc = SharpDX.Direct3D9.Surface.CreateOffscreenPlain(_obj, _w, _h, _frmt, _pool);
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 GetDeviceCaps( this Device _obj,
                                                out Capabilities _caps)
        {
            Int32 result = 0;
            // Reads the Capabilities property directly, so this device-level variant always
            // returns 0, unlike the adapter-level GetDeviceCaps, which throws.
            _caps = _obj.Capabilities ;
            return result;
        }

        public static Int32 GetBackBuffer( this Device _obj,
                                           Int32 _schn,
                                           Int32 _bb,
                                           Int32 _type,
                                           out Surface _srfc)
        {
            Int32 result = 0 ;
            _srfc = null ;
            try
            {
                // Fetches back buffer _bb of swap chain _schn; an invalid index is caught and
                // turned into -1.
                _srfc = _obj.GetBackBuffer(_schn, _bb);
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 Clear( this Device _obj,
                                   Int32 _cnt,
                                   object _rect,
                                   ClearFlags _cflg,
                                   Int32 _clr,
                                   float _z,
                                   Int32 _stcl)
        {
            // _clr arrives as one packed 32-bit colour and is converted through the ColorBGRA
            // constructor before the SharpDX Clear call.
            SharpDX.ColorBGRA clr = new SharpDX.ColorBGRA(_clr);
            Int32 result = 0;
            try
            {
                // _cflg chooses which buffers are cleared. _z is the depth value and _stcl the
                // stencil value written into those buffers.
                _obj.Clear(_cflg , clr , _z , _stcl);
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 Present( this Device _obj,
                                     object _srct ,
                                     object _drct ,
                                     IntPtr _hwnd ,
                                     object _rgnd)
        {
            Int32 result = 0 ;
            try
            {
                // Calls the parameterless Present, which presents the whole back buffer to the
                // device window.
                _obj.Present();
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static void SetRenderState( this Device _obj,
                                           RenderState _rs,
                                           FillMode _fill)
        {
            // Each overload casts its enum to the integer the render state takes. The caller must
            // pair _rs with a matching value type, for example RenderState.FillMode with a
            // FillMode value.
            _obj.SetRenderState(_rs, (Int32)_fill);
        }

        public static void SetRenderState( this Device _obj,
                                           RenderState _rs,
                                           Cull _cull)
        {
            _obj.SetRenderState(_rs, (Int32)_cull);
        }

        public static void SetRenderState( this Device _obj,
                                           RenderState _rs,
                                           Blend _blnd)
        {
             _obj.SetRenderState(_rs, (Int32)_blnd);
        }

        public static void SetRenderState( this Device _obj,
                                           RenderState _rs,
                                           BlendOperation _blop)
        {
            _obj.SetRenderState(_rs, (Int32)_blop) ;
        }

        public static void SetRenderState( this Device _obj,
                                           RenderState _rs,
                                           ColorSource _cs )
        {
            _obj.SetRenderState(_rs, ( Int32 )_cs) ;
        }

        public static void SetRenderState( this Device _obj,
                                           RenderState _rs,
                                           ShadeMode _sm)
        {
            _obj.SetRenderState(_rs, (Int32)_sm) ;
        }

        public static void SetRenderState( this Device _obj,
                                           RenderState _rs,
                                           System.Drawing.Color _clr)
        {
            // Colour states take the packed ARGB integer from System.Drawing.Color. For example,
            // Color.Red gives 0xFFFF0000.
            _obj.SetRenderState(_rs, _clr.ToArgb()) ;
        }



        public static void SetTextureStageState( this Device _obj,
                                                 Int32 _stg,
                                                 TextureStage _tss,
                                                 TextureOperation _top)
        {
            // _stg is the texture stage index. _tss must name a state that takes an operation,
            // such as ColorOperation, because the enum is passed on only as its integer.
            _obj.SetTextureStageState ( _stg,_tss,(Int32)_top) ;
        }

        public static void SetTextureStageState( this Device _obj,
                                                 Int32 _stg,
                                                 TextureStage _tss,
                                                 TextureArgument _targ)
        {
            // _tss must name a state that takes an argument, such as ColorArg1, for the same
            // reason.
            _obj.SetTextureStageState ( _stg,_tss,(Int32)_targ) ;
        }

        public static void SetMaterial( this Device _obj,
                                                Material _mtrl)
        {
            _obj.Material = _mtrl ;
        }

        public static void GetLight( this Device _obj,
                                           Int32 _idx,
                                           out Light _lgt)
        {
            // There is no status code here, so an exception from GetLight reaches the caller.
            _lgt = _obj.GetLight(_idx) ;
        }

        public static void SetLight( this Device _obj,
                                           Int32 _idx,
                                           Light _lgt)
        {
            // _lgt is already a by-value copy. Passing it by ref lets SharpDX read it without
            // touching the caller's variable.
            _obj.SetLight(_idx, ref _lgt) ;
        }

        public static void LightEnable( this Device _obj,
                                              Int32 _idx,
                                              bool _enbl)
        {
            _obj.EnableLight(_idx, _enbl);
        }

        public static void GetViewport( this Device _obj,
                                              out SharpDX.Viewport _vp)
        {
            _vp = _obj.Viewport ;
        }


        public static void GetTransform( this Device _obj,
                                               TransformState _type,
                                               out SharpDX.Matrix _m)
        {
            _m = _obj.GetTransform(_type) ;
        }

        public static Int32 DrawPrimitive( this Device _obj,
                                           PrimitiveType _type,
                                           uint _strt,
                                           uint _cnt)
        {
            Int32 result = 0 ;
            try
            {
                // The uint counts are cast to Int32. In the default unchecked context a value
                // above Int32.MaxValue wraps, so 3000000000 becomes -1294967296.
                _obj.DrawPrimitives(_type, (Int32)_strt, (Int32)_cnt );
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 GetRenderTarget( this Device _obj,
                                        Int32 _idx,
                                        out Surface _surf)
        {
            _surf = null ;
            Int32 result = 0;
            try
            {
                // _idx selects the render target slot; an index the device rejects is caught and
                // turned into -1.
                _surf = _obj.GetRenderTarget(_idx);
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 CreateRenderTarget( this Device _obj,
                                        Int32 _w,
                                        Int32 _h,
                                        Format _fmt,
                                        MultisampleType _mst,
                                        Int32 _qual,
                                        bool _lock,
                                        out Surface _surf,
                                        object _hndl)
        {
            _surf = null ;
            Int32 result = 0;
            try
            {
                // _qual is the multisample quality level, and _lock asks for a lockable surface.
                _surf = Surface.CreateRenderTarget(_obj, _w, _h, _fmt, _mst, _qual, _lock);
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 StretchRect( this Device _obj,
                                         Surface _ssrf,
                                         SharpDX.Rectangle _srct,
                                         Surface _dsrf,
                                         SharpDX.Rectangle _drct,
                                         TextureFilter _fltr)
        {
            Int32 result = 0;
            try
            {
                // The SharpDX Rectangle values are converted explicitly to RawRectangle, the type
                // StretchRectangle takes. _fltr sets how scaling is filtered when the source and
                // destination sizes differ.
                _obj.StretchRectangle(
                            _ssrf,
                            (RawRectangle)_srct,
                            _dsrf,
                            (RawRectangle)_drct,
                            _fltr);
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 CreateTexture( this Device _obj,
                                        Int32 _w,
                                        Int32 _h,
                                        Int32 _lvl,
                                        Usage _use,
                                        Format _fmt,
                                        Pool _pool,
                                        out Texture _tex,
                                        object _hndl)
        {
            _tex = null;
            Int32 result = 0;
            try
            {
                // In Direct3D 9, a _lvl of 0 asks for the full mip chain. For example, a 256×256
                // texture then gets 9 levels.
                _tex = new Texture(_obj, _w, _h, _lvl, _use, _fmt, _pool);
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result ;
        }

        public static Int32 SetIndices( this Device _obj,
                                        IndexBuffer _ibuf)
        {
            Int32 result = 0;
            try
            {
                // Assigning the Indices property binds the buffer for later indexed draws. It sits
                // inside try so that a failure is reported as -1.
                _obj.Indices = _ibuf;
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }
    }
}
