using System;
using System.Text;

using LorlaRel.RTL;
using System.IO;
using System.ComponentModel;
#pragma warning disable 1591

namespace LorlaRel.XML {
  using System.Windows.Forms;

  using System.Text              ;
  using System.Drawing           ;
  using System.Drawing.Drawing2D ;
  using System.Drawing.Imaging   ;
  using System.Drawing.Text      ;
  using System.Drawing.Printing  ;
  using System.IO                ;
  using System.Net.Sockets       ;
  using System.Data.Common       ;
  using System.Resources         ;
  using System.Security.Cryptography ;
  using System.Management        ;
  using System.ComponentModel    ;
  using System.Windows           ;

  public static partial class __Global {
	    /// <summary>
        /// Message for error tag <c>saxlib.err_generic</c>.
        /// </summary>
        public const String SAX_MSG_ERROR =
          "Error parsing XML (line %d, column %d) with the message: " ;
        /// <summary>
        /// Generic message displayed together with the message <c>Error parsing XML...</c>. 
        /// </summary>
        public const String SAX_ERR_GENERIC                            = "Unexpected character." ;
        /// <summary>
        /// Code for error tag <c>saxlib.err_generic</c>.
        /// </summary>
        public const int    SAX_ERR_CODE_GENERIC                       = 0xF100 ;
        /// <summary>
        /// Message for error tag <c>saxlib.err_xmldecl</c>.
        /// </summary>
        public const String SAX_ERR_XML                                = "XML declaration must appear before the root element." ;
        /// <summary>
        /// Code for error tag <c>saxlib.err_xmldecl</c>.
        /// </summary>
        public const int    SAX_ERR_CODE_XML                           = 0xF101 ;
        /// <summary>
        /// Message for error tag <c>saxlib.err_doctype</c>.
        /// </summary>
        public const String SAX_ERR_DOCTYPE                            = "Document type declaration must appear before the root element." ;
        /// <summary>
        /// Code for error tag <c>saxlib.err_doctype</c>.
        /// </summary>
        public const int    SAX_ERR_CODE_DOCTYPE                       = 0xF102 ;
        /// <summary>
        /// Message for error tag <c>saxlib.err_elementend</c>.
        /// </summary>
        public const String SAX_ERR_ELEMENTEND                         = "End tag </%s> does not match the last start tag <%s>.";
        /// <summary>
        /// Code for error tag <c>saxlib.err_elementend</c>.
        /// </summary>
        public const int    SAX_ERR_CODE_ELEMENTEND                    = 0xF103 ;
        /// <summary>
        /// Message for error tag <c>saxlib.err_attributevalue</c>.
        /// </summary>
        public const String SAX_ERR_ATTIRBUTEVALUE                     = "Attribute value is not placed between quotes.";
        /// <summary>
        /// Code for error tag <c>saxlib.err_attributevalue</c>.
        /// </summary>
        public const int    SAX_ERR_CODE_ATTIRBUTEVALUE                = 0xF104 ;
        /// <summary>
        /// Message for error tag <c>saxlib.err_cer</c>.
        /// </summary>
        public const String SAX_ERR_CER                                = "Wrong character entity reference." ;
        /// <summary>
        /// Code for error tag <c>saxlib.err_cer</c>.
        /// </summary>
        public const int    SAX_ERR_CODE_CER                           = 0xF105 ;
        internal static void saxSBClear(
        	 StringBuilder _sb
        ) {
          // Setting Length to 0 empties the builder but keeps its capacity, so one builder can be
          // reused across tokens without reallocating. _sb must not be null.
          _sb.Length = 0;
        }

        internal static int saxLength(
         String _str
        ) {
          // A null string counts as length 0, so callers need no separate null check.
          return (_str != null)
                 ? _str.Length
                 : 0
                 ;
        }
        /// <summary>
        /// Splits a qualified name at its first colon into prefix and local part and returns true.
        /// Without a colon it returns false, with an empty prefix and the whole input as the local
        /// part.
        /// </summary>
        internal static bool xml_colon_separate(
         String _str, out String _left, out String _right
        )
        {
          int   len   ;
          int   lp    ;
          int   i     ;
          bool  result;
          
          // Both outs are set up front because the compiler cannot prove that the loop assigns
          // them.
          _left   = null ;
          _right  = null ;
          // len is used as the last valid index, since the loop goes on to read _str[len].
          len     = LorlaRel.RTL.__Global.StringLast( _str ) ;
          lp      = 0 ;
          result  = false ;
          // The scan stops at the first colon, so any later colon stays inside _right.
          for( i  = lp ; i <= len ; i++ ) {
            if( _str[i] == ':'  ) {
              /* COLON */
              _left   = LorlaRel.RTL.__Global.Copy( _str, 0, i-0 ) ;
              // Example: "xs:element" has its colon at index 2 and last index 9. That gives
              // Copy(_str, 0, 2) for _left and Copy(_str, 3, 7) for _right, the 7 characters after
              // the colon.
              _right  = LorlaRel.RTL.__Global.Copy( _str, i+1, len-i ) ;
              result  = true ;

              break ;
            }
          } // for
          // With no colon the name is taken as unprefixed, so "element" gives "" and "element".
          // _right is the input reference itself.
          if( !result ) {
            _left   = "" ;
            _right  = _str ;
          }

          return result ;
        }
        internal static void xmlSBClear(
        	 StringBuilder _sb
        ) {
          // Same reuse rule as saxSBClear: contents dropped, capacity kept, and a null builder
          // throws.
          _sb.Length = 0 ;
        }
  }
}
namespace LorlaRel.D3D {
	using LorlaRel.RENNORIX ;
  using System.Text              ;
  using System.Drawing           ;
  using System.IO                ;
  using System.Resources         ;
  using System.ComponentModel    ;
  using System.Windows           ;
  using SharpDX                  ;
  using SharpDX.Direct3D9        ;

  public static partial class __Global {
	    /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const int
          D3D_SDK_VERSION                      = 9    ;
        /// <summary>
        /// DirectX vertex Format.
        /// </summary>
        public const SharpDX.Direct3D9.VertexFormat D3DFVF_XYZ = SharpDX.Direct3D9.VertexFormat.Position;
        /// <summary>
        /// DirectX vertex Format.
        /// </summary>
        public const SharpDX.Direct3D9.VertexFormat D3DFVF_NORMAL = SharpDX.Direct3D9.VertexFormat.Normal;
        /// <summary>
        /// DirectX vertex Format.
        /// </summary>
        public const SharpDX.Direct3D9.VertexFormat D3DFVF_DIFFUSE = SharpDX.Direct3D9.VertexFormat.Diffuse;
        /// <summary>
        /// DirectX vertex Format.
        /// </summary>
        public const SharpDX.Direct3D9.VertexFormat D3DFVF_TEX1 = SharpDX.Direct3D9.VertexFormat.Texture1;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.SwapEffect
          D3DSWAPEFFECT_DISCARD                = SharpDX.Direct3D9.SwapEffect.Discard ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Format
          D3DFMT_D16                           = SharpDX.Direct3D9.Format.D16          ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Format
          D3DFMT_D24S8                         = SharpDX.Direct3D9.Format.D24S8        ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Format
          D3DFMT_INDEX16                       = SharpDX.Direct3D9.Format.Index16      ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Format
          D3DFMT_X8R8G8B8                      = SharpDX.Direct3D9.Format.X8R8G8B8     ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Format
          D3DFMT_UNKNOWN                       = SharpDX.Direct3D9.Format.Unknown      ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Format
          D3DFMT_A8R8G8B8                      = SharpDX.Direct3D9.Format.A8R8G8B8     ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.PresentInterval
          D3DPRESENT_INTERVAL_DEFAULT          = SharpDX.Direct3D9.PresentInterval.Default ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.DeviceType
          D3DDEVTYPE_HAL                       = SharpDX.Direct3D9.DeviceType.Hardware ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.CreateFlags
          D3DCREATE_SOFTWARE_VERTEXPROCESSING  = SharpDX.Direct3D9.CreateFlags.SoftwareVertexProcessing ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.CreateFlags
          D3DCREATE_HARDWARE_VERTEXPROCESSING  = SharpDX.Direct3D9.CreateFlags.HardwareVertexProcessing ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.CreateFlags
          D3DCREATE_FPU_PRESERVE               = SharpDX.Direct3D9.CreateFlags.FpuPreserve ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Usage
          D3DUSAGE_DYNAMIC                     = SharpDX.Direct3D9.Usage.Dynamic ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Usage
          D3DUSAGE_WRITEONLY                   = SharpDX.Direct3D9.Usage.WriteOnly ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Usage
          D3DUSAGE_AUTOGENMIPMAP               = SharpDX.Direct3D9.Usage.AutoGenerateMipMap ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.LockFlags
          D3DLOCK_NOSYSLOCK                    = SharpDX.Direct3D9.LockFlags.NoSystemLock;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.LockFlags
          D3DLOCK_DISCARD                      = SharpDX.Direct3D9.LockFlags.Discard ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.LockFlags
          D3DLOCK_READONLY                     = SharpDX.Direct3D9.LockFlags.ReadOnly ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.MeshFlags
          D3DXMESH_SYSTEMMEM                   = SharpDX.Direct3D9.MeshFlags.SystemMemory;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TransformState
          D3DTS_PROJECTION                     = SharpDX.Direct3D9.TransformState.Projection ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TransformState
          D3DTS_VIEW                           = SharpDX.Direct3D9.TransformState.View ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TransformState
          D3DTS_WORLD                          = SharpDX.Direct3D9.TransformState.World ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.MultisampleType
          D3DMULTISAMPLE_NONE                  = SharpDX.Direct3D9.MultisampleType.None ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.MultisampleType
          D3DMULTISAMPLE_2_SAMPLES             = SharpDX.Direct3D9.MultisampleType.TwoSamples ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.MultisampleType
          D3DMULTISAMPLE_4_SAMPLES             = SharpDX.Direct3D9.MultisampleType.FourSamples ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Filter
          D3DX_FILTER_NONE                     = SharpDX.Direct3D9.Filter.None ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Filter
          D3DX_FILTER_LINEAR                   = SharpDX.Direct3D9.Filter.Linear ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureFilter
          D3DTEXF_LINEAR                       = SharpDX.Direct3D9.TextureFilter.Linear ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureFilter
          D3DTEXF_NONE                         = SharpDX.Direct3D9.TextureFilter.None ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureStage
          D3DTSS_ALPHAOP                       = SharpDX.Direct3D9.TextureStage.AlphaOperation ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureStage
          D3DTSS_ALPHAARG1                     = SharpDX.Direct3D9.TextureStage.AlphaArg1 ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureOperation
          D3DTOP_SELECTARG1                    = SharpDX.Direct3D9.TextureOperation.SelectArg1 ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureArgument
          D3DTA_DIFFUSE                        = SharpDX.Direct3D9.TextureArgument.Diffuse ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureArgument
          D3DTA_TEXTURE                        = SharpDX.Direct3D9.TextureArgument.Texture ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.SamplerState
          D3DSAMP_MINFILTER                    = SharpDX.Direct3D9.SamplerState.MinFilter ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.SamplerState
          D3DSAMP_MAGFILTER                    = SharpDX.Direct3D9.SamplerState.MagFilter ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.SamplerState
          D3DSAMP_MIPFILTER                    = SharpDX.Direct3D9.SamplerState.MipFilter ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.SamplerState
          D3DSAMP_ADDRESSU                     = SharpDX.Direct3D9.SamplerState.AddressU ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.SamplerState
          D3DSAMP_ADDRESSV                     = SharpDX.Direct3D9.SamplerState.AddressV ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.SamplerState
          D3DSAMP_BORDERCOLOR                  = SharpDX.Direct3D9.SamplerState.BorderColor ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.SamplerState
          D3DSAMP_MAXANISOTROPY                = SharpDX.Direct3D9.SamplerState.MaxAnisotropy ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureAddress
          D3DTADDRESS_BORDER                   = SharpDX.Direct3D9.TextureAddress.Border ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureAddress
          D3DTADDRESS_WRAP                     = SharpDX.Direct3D9.TextureAddress.Wrap ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Pool
          D3DPOOL_DEFAULT                      = SharpDX.Direct3D9.Pool.Default ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Pool
          D3DPOOL_MANAGED                      = SharpDX.Direct3D9.Pool.Managed ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Pool
          D3DPOOL_SCRATCH                      = SharpDX.Direct3D9.Pool.Scratch ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Pool
          D3DPOOL_SYSTEMMEM                    = SharpDX.Direct3D9.Pool.SystemMemory ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.PrimitiveType
          D3DPT_POINTLIST                      = SharpDX.Direct3D9.PrimitiveType.PointList ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.PrimitiveType
          D3DPT_LINELIST                       = SharpDX.Direct3D9.PrimitiveType.LineList ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.PrimitiveType
          D3DPT_LINESTRIP                      = SharpDX.Direct3D9.PrimitiveType.LineStrip ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.PrimitiveType
          D3DPT_TRIANGLELIST                   = SharpDX.Direct3D9.PrimitiveType.TriangleList ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.PrimitiveType
          D3DPT_TRIANGLESTRIP                  = SharpDX.Direct3D9.PrimitiveType.TriangleStrip ;
        /// <summary>
        /// DirectX 9 constant.
        /// </summary>
        public const int D3DBACKBUFFER_TYPE_MONO            = 0 ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ClearFlags
          D3DCLEAR_STENCIL                     = SharpDX.Direct3D9.ClearFlags.Stencil ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ClearFlags
          D3DCLEAR_TARGET                      = SharpDX.Direct3D9.ClearFlags.Target ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ClearFlags
          D3DCLEAR_ZBUFFER                     = SharpDX.Direct3D9.ClearFlags.ZBuffer ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_FILLMODE                       = SharpDX.Direct3D9.RenderState.FillMode ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_CULLMODE                       = SharpDX.Direct3D9.RenderState.CullMode ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_ALPHABLENDENABLE               = SharpDX.Direct3D9.RenderState.AlphaBlendEnable ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_SRCBLEND                       = SharpDX.Direct3D9.RenderState.SourceBlend ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_DESTBLEND                      = SharpDX.Direct3D9.RenderState.DestinationBlend ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_BLENDOP                        = SharpDX.Direct3D9.RenderState.BlendOperation ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_LIGHTING                       = SharpDX.Direct3D9.RenderState.Lighting ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_SPECULARENABLE                 = SharpDX.Direct3D9.RenderState.SpecularEnable ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_COLORVERTEX                    = SharpDX.Direct3D9.RenderState.ColorVertex ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_AMBIENTMATERIALSOURCE          = SharpDX.Direct3D9.RenderState.AmbientMaterialSource ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_DIFFUSEMATERIALSOURCE          = SharpDX.Direct3D9.RenderState.DiffuseMaterialSource ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_SPECULARMATERIALSOURCE         = SharpDX.Direct3D9.RenderState.SpecularMaterialSource ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_SHADEMODE                      = SharpDX.Direct3D9.RenderState.ShadeMode ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_AMBIENT                        = SharpDX.Direct3D9.RenderState.Ambient ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.FillMode
          D3DFILL_POINT                        = SharpDX.Direct3D9.FillMode.Point ;
		/// <summary>
        /// DirecX 9 object.
		/// </summary>
        public const SharpDX.Direct3D9.FillMode
          D3DFILL_SOLID                        = SharpDX.Direct3D9.FillMode.Solid ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.FillMode
          D3DFILL_WIREFRAME                    = SharpDX.Direct3D9.FillMode.Wireframe ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Cull
          D3DCULL_NONE                         = SharpDX.Direct3D9.Cull.None ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Blend
          D3DBLEND_SRCALPHA                    = SharpDX.Direct3D9.Blend.SourceAlpha ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.Blend
          D3DBLEND_INVSRCALPHA                 = SharpDX.Direct3D9.Blend.InverseSourceAlpha ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.BlendOperation
          D3DBLENDOP_ADD                       =  SharpDX.Direct3D9.BlendOperation.Add;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.LightType
          D3DLIGHT_DIRECTIONAL                 = SharpDX.Direct3D9.LightType.Directional ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.LightType
          D3DLIGHT_POINT                       = SharpDX.Direct3D9.LightType.Point ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.LightType
          D3DLIGHT_SPOT                        = SharpDX.Direct3D9.LightType.Spot ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.RenderState
          D3DRS_ZENABLE                        = SharpDX.Direct3D9.RenderState.ZEnable ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ColorSource
          D3DMCS_MATERIAL                      = SharpDX.Direct3D9.ColorSource.Material ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ColorSource
          D3DMCS_COLOR1                        = SharpDX.Direct3D9.ColorSource.Color1 ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ColorSource
          D3DMCS_COLOR2                        = SharpDX.Direct3D9.ColorSource.Color2 ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ShadeMode
          D3DSHADE_FLAT                        = SharpDX.Direct3D9.ShadeMode.Flat ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ShadeMode
          D3DSHADE_GOURAUD                     = SharpDX.Direct3D9.ShadeMode.Gouraud ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ShadeMode
          D3DSHADE_PHONG                       = SharpDX.Direct3D9.ShadeMode.Gouraud ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ImageFileFormat
          D3DXIFF_BMP                          = SharpDX.Direct3D9.ImageFileFormat.Bmp ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.ImageFileFormat
          D3DXIFF_JPG                          = SharpDX.Direct3D9.ImageFileFormat.Jpg ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const SharpDX.Direct3D9.TextureFilter
          D3DTEXF_ANISOTROPIC                  = SharpDX.Direct3D9.TextureFilter.Anisotropic ;
        /// <summary>
        /// DirecX 9 object.
        /// </summary>
        public const double
          D3DX_PI                              = System.Math.PI ;
        /// <summary>
        /// DirecX 9 callback status.
        /// </summary>
        public const int D3D_OK                             = 0 ;
        /// <summary>
        /// DirecX 9 callback status.
        /// </summary>
        public const int D3DERR_INVALIDCALL                 = -1 ;
        /// <summary>
        /// Shared Direct3D instance behind Manager(). It is null until first requested, and null
        /// again after FreeDirectXManager.
        /// </summary>
        internal static SharpDX.Direct3D9.Direct3D oManager ;

        /// <summary>
        /// Release DirectX manager.
        /// </summary>
        public static void FreeDirectXManager(
        ) {
          // The null check makes repeated calls harmless. Clearing the field lets Manager() create
          // a new instance later.
          if ( oManager != null ) {
            oManager.Dispose() ;
            oManager = null ;
          }
        }

        // D3D9PresentParameters
        public static SharpDX.Direct3D9.PresentParameters TD3DPresentParameters_Create() {
          // A 0 x 0 back buffer tells Direct3D 9, in windowed mode, to take its size from the
          // target window's client area.
          var result = new SharpDX.Direct3D9.PresentParameters(0, 0);

          return result;
        }
        /// <summary>
        /// Get color in DirectX notation.
        /// </summary>
        /// <param name="_a">
        /// value from 0 to 1
        /// </param>
        /// <param name="_r">
        /// value from 0 to 1
        /// </param>
        /// <param name="_g">
        /// value from 0 to 1
        /// </param>
        /// <param name="_b">
        /// value from 0 to 1
        /// </param>
       	public static SharpDX.Color4 GetDirectXColor(float _a, float _r, float _g, float _b) {
           var result = new SharpDX.Color4(_r,
                   _g, _b, _a);

          return result;
        }
        /// <summary>
        /// Get default value.
        /// </summary>
        /// <returns>value</returns>
        public static int D3DX_DEFAULT()
        {
          // -1 is the D3DX default marker. Passed as a size or mip count, it lets D3DX take the
          // value from the source image.
          var result = -1;

          return result;
        }
        /// <summary>
        /// Get default adapter.
        /// </summary>
        /// <returns>adapter</returns>
        public static int D3DADAPTER_DEFAULT()
        {
          // Adapter 0 is the primary display adapter.
          var result = 0;

          return result;
        }
        /// <summary>
        /// Create Direct3D.
        /// </summary>
        /// <param name="_ver">SDK version</param>
        /// <returns>
        /// new Direct3D object
        /// </returns>
        public static IDirect3D9 Direct3DCreate9(uint _ver)
        {
          var result = new IDirect3D9();

          return result;
        }
        /// <summary>
        /// Create vector
        /// </summary>
        /// <param name="_x">
        /// x coord
        /// </param>
        /// <param name="_y">
        /// y coord
        /// </param>
        /// <param name="_z">
        /// z coord
        /// </param>
        /// <returns>D3DXVECTOR3</returns>
       	public static SharpDX.Vector3 D3DXVector3(float _x, float _y, float _z) {
          var result = new SharpDX.Vector3(_x,
                  _y, _z);

          return result;
        }
        /// <summary>
        /// Convert angle
        /// </summary>
        /// <param name="_dgr">
        /// degrees
        /// </param>
        /// <returns>radians value</returns>
       	public static float D3DXToRadian(float _dgr) {
          // The product is formed in double because D3DX_PI is double, then narrowed to float.
          // Example: 90 gives 1.5707964.
          var result = (float)(_dgr * D3DX_PI / 180);

          return result;
        }
        /// <summary>
        /// Convert angle
        /// </summary>
        /// <param name="_rad">
        /// radians
        /// </param>
        /// <returns>degrees value</returns>
       	public static float D3DXToDegree(float _rad) {
          // Example: 1 radian gives 57.29578.
          var result = (float)(_rad * 180 / D3DX_PI);

          return result;
        }
        /// <summary>
        /// Perform vector add.
        /// </summary>
        /// <param name="_vr">result</param>
        /// <param name="_v1">
        /// first vector
        /// </param>
        /// <param name="_v2">
        /// second vector
        /// </param>
        /// <returns>result</returns>
       	public static SharpDX.Vector3 D3DXVec3Add(
        	out SharpDX.Vector3 _vr, SharpDX.Vector3 _v1, SharpDX.Vector3 _v2
        ) {
          // Each vector and matrix helper both writes its out parameter and returns the same
          // value, so it works in D3DX call style and in expressions.
          _vr = SharpDX.Vector3.Add( _v1, _v2 );

          return _vr;
        }
        /// <summary>
        /// Perform vector subtract.
        /// </summary>
        /// <param name="_vr">
        /// result
        /// </param>
        /// <param name="_v1">
        /// first vector
        /// </param>
        /// <param name="_v2">
        /// second vector
        /// </param>
        /// <returns>result</returns>
       	public static SharpDX.Vector3 D3DXVec3Subtract(
        	out SharpDX.Vector3 _vr, SharpDX.Vector3 _v1, SharpDX.Vector3 _v2
        ) {
          _vr = SharpDX.Vector3.Subtract( _v1, _v2 );

          return _vr;
        }
        /// <summary>
        /// Perform vector cross.
        /// </summary>
        /// <param name="_vr">
        /// result
        /// </param>
        /// <param name="_v1">
        /// first vector
        /// </param>
        /// <param name="_v2">
        /// second vector
        /// </param>
        /// <returns>
        /// result
        /// </returns>
       	public static SharpDX.Vector3 D3DXVec3Cross(
        	out SharpDX.Vector3 _vr, SharpDX.Vector3 _v1, SharpDX.Vector3 _v2
        ) {
          _vr = SharpDX.Vector3.Cross( _v1, _v2 );

          return _vr;
        }
        /// <summary>
        /// Perform vector normalize.
        /// </summary>
        /// <param name="_vr">result</param>
        /// <param name="_v">
        /// argument vector
        /// </param>
        /// <returns>
        /// result
        /// </returns>
       	public static SharpDX.Vector3 D3DXVec3Normalize (
        	out SharpDX.Vector3 _vr, SharpDX.Vector3 _v
        ) {
          // A zero-length vector comes back as zero rather than as NaN.
          _vr = SharpDX.Vector3.Normalize(_v);

          return _vr;
        }
        /// <summary>
        /// Perform vector project.
        /// </summary>
        /// <param name="_vr">result</param>
        /// <param name="_v">
        /// argument vector
        /// </param>
        /// <param name="_vp">
        /// view port
        /// </param>
        /// <param name="_mprj">
        /// projection matrix
        /// </param>
         /// <param name="_mv">
        /// view matrix
        /// </param>
        /// <param name="_mwrd">
        /// world matrix
        /// </param>
        /// <returns>result</returns>
       	public static SharpDX.Vector3 D3DXVec3Project(
        	out SharpDX.Vector3 _vr, SharpDX.Vector3 _v, SharpDX.Viewport _vp,
        SharpDX.Matrix _mprj, SharpDX.Matrix _mv, SharpDX.Matrix _mwrd
        ) {
          // The matrices are combined as world * view * projection. SharpDX uses row vectors, so
          // the leftmost matrix acts first, and swapping the operands gives a different transform.
          var m = SharpDX.Matrix.Multiply(_mv, _mprj);
          m = SharpDX.Matrix.Multiply(_mwrd, m);

          // Output x and y are pixels offset by the viewport origin. z is mapped into
          // MinDepth..MaxDepth, which is 0..1 for a default viewport.
          _vr = SharpDX.Vector3.Project(_v, _vp.X, _vp.Y, _vp.Width, _vp.Height,
                  _vp.MinDepth, _vp.MaxDepth, m);

          return _vr;
        }
        /// <summary>
        /// Perform vector unproject.
        /// </summary>
        /// <param name="_vr">
        /// result
        /// </param>
        /// <param name="_v">argument vector</param>
        /// <param name="_vp">view port</param>
        /// <param name="_mprj">projection matrix</param>
        /// <param name="_mv">view matrix</param>
        /// <param name="_mwrd">world matrix</param>
        /// <returns>result</returns>
       	public static SharpDX.Vector3 D3DXVec3Unproject(
        	out SharpDX.Vector3 _vr, SharpDX.Vector3 _v, SharpDX.Viewport _vp,
        SharpDX.Matrix _mprj, SharpDX.Matrix _mv, SharpDX.Matrix _mwrd
        ) {
          // Same world * view * projection order as D3DXVec3Project, so this undoes exactly what
          // Project applies.
          var m = SharpDX.Matrix.Multiply(_mv, _mprj);
          m = SharpDX.Matrix.Multiply(_mwrd, m);

          // Feeding z = MinDepth and then z = MaxDepth for the same pixel gives points on the near
          // and far planes, which together form a picking ray.
          _vr = SharpDX.Vector3.Unproject(_v, _vp.X, _vp.Y, _vp.Width, _vp.Height,
                  _vp.MinDepth, _vp.MaxDepth, m);

          return _vr;
        }
        /// <summary>
        /// Transform vector coordinate.
        /// </summary>
        /// <param name="_vr">result</param>
        /// <param name="_v">argument vector</param>
        /// <param name="_m">matrix</param>
        /// <returns>result</returns>
       	public static SharpDX.Vector3 D3DXVec3TransformCoord(
        	out SharpDX.Vector3 _vr, SharpDX.Vector3 _v, SharpDX.Matrix _m
        ) {
          // TransformCoordinate treats _v as a point: translation applies and the result is
          // divided by w, so projection matrices work too.
          _vr = SharpDX.Vector3.TransformCoordinate(_v, _m);

          return _vr;
        }
       	public static SharpDX.Vector3 D3DXVec3TransformNormal(
        	out SharpDX.Vector3 _vr, SharpDX.Vector3 _v, SharpDX.Matrix _m
        ) {
          // TransformNormal treats _v as a direction, so translation is ignored and there is no
          // division by w. The result is not renormalised, so a scaling matrix changes its length.
          _vr = SharpDX.Vector3.TransformNormal(_v, _m);

          return _vr;
        }
       	public static SharpDX.Matrix D3DXMatrixRotationX(
        	out SharpDX.Matrix _mr, float _angl
        ) {
          // Angles are in radians. Use D3DXToRadian for degrees.
          _mr = SharpDX.Matrix.RotationX(_angl);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixRotationY (
        	out SharpDX.Matrix _mr, float _angl
        ) {
          _mr = SharpDX.Matrix.RotationY(_angl);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixRotationZ(
        	out SharpDX.Matrix _mr, float _angl
        ) {
          _mr = SharpDX.Matrix.RotationZ(_angl);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixRotationYawPitchRoll (
        	out SharpDX.Matrix _mr, float _yaw, float _ptch, float _roll
        ) {
          // Yaw turns about Y, pitch about X and roll about Z. Roll is applied first, then pitch,
          // then yaw.
          _mr = SharpDX.Matrix.RotationYawPitchRoll(_yaw,_ptch,_roll);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixMultiply (
        	out SharpDX.Matrix _mr, SharpDX.Matrix _m1, SharpDX.Matrix _m2
        ) {
          // The result is _m1 * _m2, and with row vectors _m1 acts first. Scale-then-translate is
          // therefore Multiply(scale, translation).
          _mr = SharpDX.Matrix.Multiply(_m1, _m2);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixTranslation (
        	out SharpDX.Matrix _mr, float _x, float _y, float _z
        ) {
          // The offset sits in the fourth row, matching the row-vector convention of the other
          // helpers.
          _mr = SharpDX.Matrix.Translation(_x, _y, _z);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixScaling(
        	out SharpDX.Matrix _mr, float _x, float _y, float _z
        ) {
          _mr = SharpDX.Matrix.Scaling(_x, _y, _z);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixLookAtLH(
        	out SharpDX.Matrix _mr, SharpDX.Vector3 _eye, SharpDX.Vector3 _at,
        SharpDX.Vector3 _up
        ) {
          // View handedness must match the projection: pair LookAtLH with PerspectiveFovLH and
          // LookAtRH with PerspectiveFovRH, or depth runs the wrong way.
          _mr = SharpDX.Matrix.LookAtLH(_eye, _at, _up);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixLookAtRH(
        	out SharpDX.Matrix _mr, SharpDX.Vector3 _eye, SharpDX.Vector3 _at,
        SharpDX.Vector3 _up
        ) {
          _mr = SharpDX.Matrix.LookAtRH(_eye, _at, _up);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixPerspectiveFovLH (
        	out SharpDX.Matrix _mr, float _fovy, float _aspc, float _zn, float _zf
        ) {
          // _fovy is the vertical field of view in radians and _aspc is width / height, so 800 x
          // 600 gives 1.333. _zn must be above 0 and below _zf, and the larger _zf / _zn is, the
          // coarser the depth precision.
          _mr = SharpDX.Matrix.PerspectiveFovLH(_fovy, _aspc, _zn, _zf);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixPerspectiveFovRH(
        	out SharpDX.Matrix _mr, float _fovy, float _aspc, float _zn, float _zf
        ) {
          _mr = SharpDX.Matrix.PerspectiveFovRH(_fovy, _aspc, _zn, _zf);

          return _mr;
        }
       	public static SharpDX.Matrix D3DXMatrixInverse(
        	out SharpDX.Matrix _mr, object _det, SharpDX.Matrix _m
        ) {
          _mr = SharpDX.Matrix.Invert(_m);

          return _mr;
        }
       	public static SharpDX.Plane D3DXPlaneFromPointNormal(
        	out SharpDX.Plane _pr, SharpDX.Vector3 _pnt, SharpDX.Vector3 _norm
        ) {
          // D is set to -Dot(_norm, _pnt), so every point p on the plane gives Dot(Normal, p) + D
          // = 0. D3DXPlaneIntersectLine relies on that form.
          _pr = new SharpDX.Plane(_pnt, _norm);

          return _pr;
        }
       	public static SharpDX.Vector3 D3DXPlaneIntersectLine (
        	out SharpDX.Vector3 _vr, SharpDX.Plane _p,
        SharpDX.Vector3 _v1, SharpDX.Vector3 _v2
        ) {
          // u runs from _v1 to _v2, so t = 0 lands on _v1 and t = 1 lands on _v2.
          var u  = SharpDX.Vector3.Zero ;
          u.X    = _v2.X - _v1.X;
          u.Y    = _v2.Y - _v1.Y;
          u.Z    = _v2.Z - _v1.Z;
          float b;
          var dt = SharpDX.Vector3.Dot(_p.Normal, u);

          // A zero dot product means the line runs parallel to the plane or lies in it, so there
          // is no single hit. The zero vector is returned, and the result alone does not tell this
          // apart from a real hit at the origin.
          if ( dt != 0 ) {
            b  =  SharpDX.Vector3.Dot(_p.Normal, _v1);
            // Plane points satisfy Dot(Normal, p) + D = 0. Putting p = _v1 + u*t into that gives t
            // = -(D + Dot(Normal, _v1)) / dt. Example: Normal (0,0,1), D = -5, _v1 (0,0,0), _v2
            // (0,0,10) give u = (0,0,10), dt = 10, b = 0, t = 0.5, hit (0,0,5).
            var t =  -(_p.D + b)/dt;
            // t is not limited to 0..1, so the point may lie beyond either end of the segment. The
            // two points define an infinite line.
            _vr = _v1 + u * t;
          }
          else
            _vr = SharpDX.Vector3.Zero ;

          return _vr;
        }
       	public static bool D3DXIntersectTri(
        	SharpDX.Vector3 _v1, SharpDX.Vector3 _v2, SharpDX.Vector3 _v3,
        SharpDX.Vector3 _vp, SharpDX.Vector3 _vd,
        out float _x, out float _y, out float _z
        ) {
          // _vd is the ray direction from _vp, and only hits at or in front of _vp count.
          var r = new SharpDX.Ray(_vp, _vd);

          SharpDX.Vector3 v;
          // Intersects yields the hit point itself. _x, _y, _z receive that point's coordinates,
          // not barycentric weights or a distance.
          var result = r.Intersects(ref _v1, ref _v2, ref _v3, out v);

          if( result ) {
            _x  = v.X;
            _y  = v.Y;
            _z  = v.Z;
          }
          else {
            // On a miss all three outs are zeroed, so they carry meaning only when the method
            // returns true.
            _x  = 0;
            _y  = 0;
            _z  = 0;
          }

          return result;
        }

        /// <summary>
        /// Copy src surface to dst surface
        /// </summary>
        /// <param name="_dsfc">dst surface</param>
        /// <param name="_drct">dst rect</param>
        /// <param name="_ssfc">src surface</param>
        /// <param name="_fltr">filter</param>
        /// <param name="_clr">alpha color</param>
        /// <returns>0 on success</returns>
       	public static int D3DXLoadSurfaceFromSurface(
        	Surface _dsfc, System.Drawing.Rectangle _drct, Surface _ssfc,
        SharpDX.Direct3D9.Filter _fltr, int _clr
        ) {
          var result = 0 ;

          // The source rectangle always covers the whole source surface. Only the destination area
          // is chosen by the caller, and any size difference is resolved by _fltr. Description is
          // read before the try, so a null source surface throws instead of returning -1.
          SharpDX.Rectangle srct = new SharpDX.Rectangle(0, 0, _ssfc.Description.Width, _ssfc.Description.Height);
          SharpDX.Rectangle drct = new SharpDX.Rectangle(_drct.X, _drct.Y, _drct.Width, _drct.Height);

          try {
            // _clr is a colour key: matching source pixels become transparent black, and 0 turns
            // keying off.
            Surface.FromSurface(_dsfc, _ssfc, _fltr, _clr, srct, drct);
          } catch (Exception)
          {
            // Any exception collapses to -1, the value of D3DERR_INVALIDCALL above. The exception
            // detail is dropped, so callers see only success (0, D3D_OK) or failure.
            result = -1;
          }

          return result;
        }
        /// <summary>
        /// Save surface to file.
        /// </summary>
        /// <param name="_path">path</param>
        /// <param name="_frmt">format</param>
        /// <param name="_sfc">surface</param>
        /// <returns>
        /// 0 on success
        /// </returns>
       	public static int D3DXSaveSurfaceToFile(
        	String _path, SharpDX.Direct3D9.ImageFileFormat _frmt, Surface _sfc
        ) {
          var result = 0 ;

          try {
            // Any failure, including one from the file system, comes back as -1 rather than as an
            // exception.
            Surface.ToFile(_sfc, _path, _frmt);
          }
          catch(Exception) {
            result = -1 ;
          }

          return result ;
        }
        /// <summary>
        /// Save surface to stream
        /// </summary>
        /// <param name="_buf">data stream</param>
        /// <param name="_frmt">format</param>
        /// <param name="_sfc">surface</param>
        /// <returns>0 on success</returns>
       	public static int D3DXSaveSurfaceToFileInMemory(
        	out SharpDX.DataStream _buf, SharpDX.Direct3D9.ImageFileFormat _frmt,
        Surface _sfc
        ) {
          var result = 0 ;

          // _buf must be assigned on every path, so it starts as null and stays null when saving
          // fails.
          _buf = null ;
          try {
            // On success the caller owns the returned DataStream and must dispose it.
            _buf = Surface.ToStream(_sfc, _frmt);
          }
          catch(Exception) {
            result = -1 ;
          }

          return result ;
        }
        /// <summary>
        /// Create texture from memory.
        /// </summary>
        /// <param name="_dev">3d device</param>
        /// <param name="_strm">data stream</param>
        /// <param name="_size">data stream size</param>
        /// <param name="_res">texture</param>
        /// <returns>0 on success</returns>
       	public static int D3DXCreateTextureFromFileInMemory(
        	Device _dev, Stream _strm, int _size, out Texture _res
        ) {
          var result = 0 ;

          // Null on failure. On success the caller owns the texture and must dispose it.
          _res = null ;
          try {
            _res = Texture.FromStream(_dev, _strm);
          }
          catch(Exception) {
            result = -1;
          }

          return result ;
        }
        /// <summary>
        /// Create texture from memory.
        /// </summary>
        /// <param name="_dev">
        /// argument device
        /// </param>
        /// <param name="_strm">data stream</param>
        /// <param name="_size">data size</param>
        /// <param name="_w">width</param>
        /// <param name="_h">height</param>
        /// <param name="_mip">mip level</param>
        /// <param name="_use">usage</param>
        /// <param name="_fmt">format</param>
        /// <param name="_pool">pool</param>
        /// <param name="_flt">filter</param>
        /// <param name="_mflt">mip filter</param>
        /// <param name="_clr">alpha color</param>
        /// <param name="_res">texture</param>
        /// <returns>0 on success</returns>
       	public static int D3DXCreateTextureFromFileInMemoryEx(
        	SharpDX.Direct3D9.Device _dev, Stream _strm, int _size,
        int _w, int _h, int _mip,
        Usage _use, SharpDX.Direct3D9.Format _fmt,
        SharpDX.Direct3D9.Pool _pool, SharpDX.Direct3D9.Filter _flt,
        SharpDX.Direct3D9.Filter _mflt, int _clr,
        out SharpDX.Direct3D9.Texture _res
        ) {
          var result = 0 ;

          // Null on failure. On success the caller owns the texture and must dispose it.
          _res = null ;
          try {
             // With Pool.Default the texture must be disposed before the device is reset and
             // recreated afterwards. Pool.Managed textures survive a reset.
             _res = SharpDX.Direct3D9.Texture.FromStream(_dev, _strm, _size,
                     _w, _h, _mip, _use, _fmt, _pool, _flt, _mflt, _clr);
          }
          catch(Exception) {
            result = -1 ;
          }

          return result ;
        }

        internal static SharpDX.Direct3D9.Direct3D Manager(
        ) {
          // The instance is created on first use and reused until FreeDirectXManager disposes it,
          // and the next call builds a fresh one. A reference taken earlier then points at a
          // disposed object.
          if( oManager == null ) {
            oManager = new SharpDX.Direct3D9.Direct3D();
          }

          return oManager ;
        }
  }
}


namespace LorlaRel.RENNORIX {
	using LorlaRel.RTL;
	using LorlaRel.D3D ;
  using System.Text              ;
  using System.Drawing           ;
  using System.Drawing.Drawing2D ;
  using System.Drawing.Imaging   ;
  using System.Drawing.Text      ;
  using System.Drawing.Printing  ;
  using System.Windows.Forms     ;
  using System.IO                ;
  using System.Net.Sockets       ;
  using System.Data.Common       ;
  using System.Resources         ;
  using System.Linq              ;
  using System.Security.Cryptography ;
  using System.Management        ;
  using System.ComponentModel    ;
  using System.Windows           ;
  using Microsoft.Win32          ;
  using global::SharpDX.Direct3D9        ;

	/// <summary>
	/// Holds one static field for the whole assembly. It stays null until something assigns it.
	/// </summary>
	internal static class P_colorVertex {
		public static DRAROVEL_Renderer3DColorVertex ebh ;
	} // P_colorVertex 
}
