/*
 * Sets up Direct3D 9 device resources and draws terrain and vector tiles for a 3D renderer. Fields
 * hold the device, the dynamic vertex and index buffers, textures, lighting and per-layer mesh
 * arrays. The setup methods (setBuffers, createVertexBuffers, initMaterial, initLight,
 * loadTexture) create or replace these resources, and most release any previous instance through
 * ReleaseInterface first. The draw methods bind either the plain vertex buffer (position, normal,
 * diffuse) or the detail buffer (which adds one texture coordinate set), then walk tile counters
 * from the base class. For each tile they pick the blend state from transpInfo, where 255 means
 * opaque. Line and point tiles copy their vertices into a locked buffer through cdataVB_Lock and
 * cdataVB_Unlock before each draw call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SharpDX;
using SharpDX.Direct3D9;
using SharpDX.Mathematics.Interop;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using Internal;

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
	{

            internal IntPtr cpp_ctx;
            internal IntPtr pDxWindowCtx;

        internal LorlaRel.RTL.SharpDX.IDirect3D9 pDirect3D9;
        /// <summary>
        /// The Direct3D 9 device that every method here issues calls to; all of them dereference it
        /// without a null check, so it must be created before any of them runs.
        /// </summary>
        internal Device pDevice;
        /// <summary>
        /// Dynamic write-only vertex buffer with room for videoVertexBufferSize vertices in the
        /// position, normal, diffuse and one-texture-coordinate format; textured tile passes bind
        /// it.
        /// </summary>
        internal VertexBuffer m_pDetailVB;
        /// <summary>
        /// Vertex buffer of the same byte size in the position, normal and diffuse format;
        /// colour-only tiles, lines and points bind it.
        /// </summary>
        internal VertexBuffer m_pPlainVB;
        /// <summary>
        /// 32-bit index buffer that setBuffers creates with room for videoVertexBufferSize indices.
        /// </summary>
        internal IndexBuffer m_pInds;
        /// <summary>
        /// Texture stored when loadTexture is called with _detail true; DEM tiles from
        /// meshDemDetailIndex onward use it when imageTexture is set.
        /// </summary>
        internal Texture m_iDetailTexRV;
        /// <summary>
        /// Texture stored when loadTexture is called with _detail false; DEM tiles below
        /// meshDemDetailIndex use it when imageTexture is set.
        /// </summary>
        internal Texture m_iPlainTexRV;
        /// <summary>
        /// Terrain texture used for all DEM tiles when imageTexture is false, and for wall tiles
        /// whenever it is not null.
        /// </summary>
        internal Texture m_iTerrainTexRV;
        internal Texture m_iWindow;
        internal Texture m_iRender;
        internal Texture m_iDepth;
        internal Texture m_iColor;
        internal Texture m_iLabel;
        /// <summary>
        /// Per-label records; releaseLabelInfo frees each LabelTextureDX and then empties the
        /// array.
        /// </summary>
        internal T_labelInfo [] labelInfo;
        internal Material Material;
        internal Light LghtDir;
        internal int nAnisotropicFilter;
        internal int nDirLightsCount;
        internal int borderColor;
        /// <summary>
        /// Per-patch lists of textures: the outer index selects a textured patch tile, the inner
        /// index a texture, and that inner index is also the geometry subset passed to
        /// RenderMeshGeometry.
        /// </summary>
        internal T_texTileInfo[][] meshPlainMPatchTilesTextsDX;
        /// <summary>
        /// Texture lists for the TR vector tiles, indexed the same way as meshPlainTilesTR.
        /// </summary>
        internal T_texTileInfo[][] texDetailTilesDX;
        /// <summary>
        /// Texture lists for the TW vector tiles, indexed the same way as meshPlainTilesTW.
        /// </summary>
        internal T_texTileInfo[][] texPlainTilesDX;
        internal Texture m_texDEM;
        internal Texture m_texWALL;
        internal Matrix m_ViewMatrix;
        internal Matrix m_mProj;
        internal Matrix m_CameraWorldMatrix;
        /// <summary>
        /// DEM terrain meshes; only the first meshDemTilesCounter entries are drawn.
        /// </summary>
        internal DRAROVEL_Object[] meshDemTiles;
        internal DRAROVEL_Object[] meshWallTiles;
        internal DRAROVEL_Object[] meshMpatchTilesCR;
        internal DRAROVEL_Object[] meshMpatchTilesCW;
        internal DRAROVEL_Object[] meshPlainMPatchTilesC;
        internal DRAROVEL_Object[] meshPlainMPatchTilesT;
        internal DRAROVEL_Object[] meshPlainTilesCR;
        internal DRAROVEL_Object[] meshPlainTilesCW;
        internal DRAROVEL_Object[] meshPlainTilesTR;
        internal DRAROVEL_Object[] meshPlainTilesTW;
        /// <summary>
        /// Unit light direction that initLight computes from the sun's elevation and azimuth.
        /// </summary>
        internal RawVector3 ptSunDirs;
        internal RawVector3 lightViewPos;
        /// <summary>
        /// Used as the stage-0 MaxAnisotropy sampler value each time loadTexture runs.
        /// </summary>
        internal uint maximumAnisotropyAvailable;
        internal double sunHeight;
        internal DRAROVEL_Extent VLExtent;
        internal bool useShaders;
        internal global::SharpDX.Direct3D9.Texture [] m_textures;
        internal DRAROVEL_Extent3D RendererExtent;
        internal double minHeight;
        internal double maxHeight;
        internal DRAROVEL_Point3D globalMin;
        internal int textureCounter;

        /// <inheritdoc/>
        protected internal void releaseLabelInfo()
        {
            // Releases every label texture and leaves labelInfo as an empty array; a null
            // labelInfo is left untouched.
            int _i;

            // release buffer textures
            if (labelInfo != null)
            {
                // Walks the labels from last to first. Each texture goes through an object
                // temporary because ReleaseInterface takes a ref object, and whatever that call
                // leaves in the temporary is cast back into the record.
                for (_i = labelInfo.Length - 1; _i >= 0  ; _i--)
                {
                    object temp1 = labelInfo[_i].LabelTextureDX;
                    LorlaRel.RTL.__Global.ReleaseInterface(ref temp1);
                    labelInfo[_i].LabelTextureDX = (SharpDX.Direct3D9.Texture)temp1;
                }

                // Shrinks the array to length zero rather than setting it to null, so a second
                // call enters this block again and the loop runs zero times.
                Array.Resize<T_labelInfo>(ref labelInfo, 0) ;
            }
        }

        /// <inheritdoc/>
        protected internal unsafe int setBuffers()
        {
            // Releases the three shared buffers if they exist, then recreates them. It returns the
            // first non-zero result from a create call, or 0 when all three succeed.
            int _iRet;

            // release the existing VB & IB
            if (m_pDetailVB != null)
            {
                // The buffer is passed through an object temporary because ReleaseInterface takes
                // a ref object; the result is cast back into the field.
                object temp1 = m_pDetailVB;
                LorlaRel.RTL.__Global.ReleaseInterface(ref temp1);
                m_pDetailVB = (VertexBuffer)temp1;
            }
            if (m_pPlainVB != null)
            {
                object temp1 = m_pPlainVB;
                LorlaRel.RTL.__Global.ReleaseInterface(ref temp1);
                m_pPlainVB = (VertexBuffer)temp1;
            }
            if (m_pInds != null)
            {
                object temp1 = m_pInds;
                LorlaRel.RTL.__Global.ReleaseInterface(ref temp1);
                m_pInds = (IndexBuffer)temp1;
            }

            // create the detail VB
            // D3DPOOL_DYNAMIC seems a bit slower but we would like to use it
            _iRet = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.CreateVertexBuffer(pDevice, (sizeof(DRAROVEL_Renderer3DVertex) * videoVertexBufferSize),
                (Usage.Dynamic | Usage.WriteOnly), (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1),
                Pool.Default, out m_pDetailVB, null);
            // On failure the method returns at once, so the plain vertex buffer and the index
            // buffer are not recreated in this call.
            if (_iRet != 0)
                return _iRet;

            // create the plain VB
            // D3DPOOL_DYNAMIC seems a bit slower but we would like to use it
            _iRet = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.CreateVertexBuffer(pDevice, (sizeof(DRAROVEL_Renderer3DVertex) * videoVertexBufferSize),
                (Usage.Dynamic | Usage.WriteOnly), (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse),
                Pool.Default, out m_pPlainVB, null);
            // A failure here leaves the index buffer not recreated.
            if (_iRet != 0)
                return _iRet;

            // create the IB
            _iRet = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.CreateIndexBuffer(pDevice, 4 * videoVertexBufferSize,
                (Usage.Dynamic | Usage.WriteOnly),
                Format.Index32,
                Pool.Default, out m_pInds, null);
            if (_iRet != 0)
                return _iRet;

            return 0;
        }

        /// <inheritdoc/>
        protected internal unsafe int createVertexBuffers(uint _vertexNum, out VertexBuffer _vbuf, out IndexBuffer _ibuf)
        {
            // Creates a separate vertex and index buffer pair sized for _vertexNum vertices, in
            // the colour-only vertex format. It returns 0 on success or the failing call's result,
            // and does not touch the shared buffers.
            int _iRet;

            // Both outputs start as null, so when vertex buffer creation fails the caller still
            // gets a null index buffer.
            _vbuf = null;
            _ibuf = null;
            // create the new  VB
            // D3DPOOL_DYNAMIC seems a bit slower but we would like to use it
            _iRet = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.CreateVertexBuffer(pDevice, (sizeof(DRAROVEL_Renderer3DVertex) * (int)_vertexNum),
                (Usage.Dynamic | Usage.WriteOnly), (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse),
                Pool.Default, out _vbuf, null);
            if (_iRet != 0)
                return _iRet;

            // create the new IB
            _iRet = LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.CreateIndexBuffer(pDevice, (int)(4 * (_vertexNum)),
                (Usage.Dynamic | Usage.WriteOnly),
                Format.Index32,
                Pool.Default, out _ibuf, null);
            if (_iRet != 0)
                return _iRet;

            return 0;
        }

        /// <inheritdoc/>
        protected internal void initMaterial()
        {
            // Initialize the material
            Material = new Material();
            // White diffuse with black ambient, specular and emissive means the material reflects
            // only the light's diffuse colour, so vertex and light colours set the final shade.
            LorlaRel.RTL.SharpDX.TD3DMaterial9Extender.SetDiffuse(ref Material, LorlaRel.RTL.SharpDX.__Global.GetDirectXColor(1f, 1f, 1f, 1f));
            LorlaRel.RTL.SharpDX.TD3DMaterial9Extender.SetAmbient(ref Material, LorlaRel.RTL.SharpDX.__Global.GetDirectXColor(0f, 0f, 0f, 1f));
            LorlaRel.RTL.SharpDX.TD3DMaterial9Extender.SetSpecular(ref Material, LorlaRel.RTL.SharpDX.__Global.GetDirectXColor(0f, 0f, 0f, 1f));
            LorlaRel.RTL.SharpDX.TD3DMaterial9Extender.SetEmissive(ref Material, LorlaRel.RTL.SharpDX.__Global.GetDirectXColor(0f, 0f, 0f, 1f));
            // A specular power of 1 has no visible effect while the specular colour is black.
            LorlaRel.RTL.SharpDX.TD3DMaterial9Extender.SetPower(ref Material, 1.0f);
        }

		/// <inheritdoc/>
		protected internal void initLight()
		{
            // Hardcoded default sun position to 30º elevation and 225º azimuth
            DRAROVEL_Point ptSp = new DRAROVEL_Point(LorlaRel.RTL.__Global.DegToRad(30), LorlaRel.RTL.__Global.DegToRad(225));
            // Simply copy the position, it will be corrected later
            sunPosition.X = ptSp.X;
            // sunPosition.X holds the elevation and sunPosition.Y the azimuth, both in radians, as
            // the point constructor above was given them.
            sunPosition.Y = ptSp.Y;            
            // Cosine of the elevation is the horizontal share of the sun direction; at 30 degrees
            // it is about 0.866.
            double sunHozProj = LorlaRel.RTL.__Global.Cos(sunPosition.X);

            // Initialize the light
            LghtDir = new Light();
            // A diffuse of 0.6 plus an ambient of 0.4 sums to full intensity on surfaces that face
            // the light.
            LorlaRel.RTL.SharpDX.TD3DLight9Extender.SetDiffuse(ref LghtDir, LorlaRel.RTL.SharpDX.__Global.GetDirectXColor(0.6f, 0.6f, 0.6f, 1f));
            LorlaRel.RTL.SharpDX.TD3DLight9Extender.SetAmbient(ref LghtDir, LorlaRel.RTL.SharpDX.__Global.GetDirectXColor(0.4f, 0.4f, 0.4f, 1f));
            LorlaRel.RTL.SharpDX.TD3DLight9Extender.SetSpecular(ref LghtDir, LorlaRel.RTL.SharpDX.__Global.GetDirectXColor(0.5f, 0.5f, 0.5f, 1f));
            LghtDir.Type = SharpDX.Direct3D9.LightType.Directional;
            ptSunDirs = new RawVector3();
            // Worked through with the defaults: sin(225°) and cos(225°) are both about -0.7071, so
            // X = -0.866 * -0.7071 ≈ 0.612, Y = 0.866 * -0.7071 ≈ -0.612 and Z = -sin(30°) = -0.5.
            ptSunDirs.X = (float)(-sunHozProj * LorlaRel.RTL.__Global.Sin(sunPosition.Y));
            ptSunDirs.Y = (float)(sunHozProj * LorlaRel.RTL.__Global.Cos(sunPosition.Y));
            ptSunDirs.Z = (float)(-LorlaRel.RTL.__Global.Sin(sunPosition.X));
            // The default vector already has length about 1 (0.375 + 0.375 + 0.25 = 1), but
            // normalizing keeps the direction a unit vector for any elevation and azimuth.
            __Global._Vector3Normalize(out ptSunDirs, ptSunDirs);
            LghtDir.Direction = ptSunDirs;
            // Direct3D 9 ignores Range for directional lights.
            LghtDir.Range = 2000f;
        }

		/// <inheritdoc/>
		protected internal void setTextureOperations()
		{
			// setup texture processing (texture operations and filters)
			pDevice.SetTextureStageState(0, TextureStage.AlphaOperation, TextureOperation.SelectArg1);
			// Alpha is taken from the diffuse vertex colour, not the texture, so per-vertex alpha
			// controls translucency. Draw loops later reset AlphaArg1 to Texture to undo this
			// choice.
			pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Diffuse);
			// Standard over-blending: the result is source * alpha plus destination * (1 - alpha).
			pDevice.SetRenderState(RenderState.SourceBlend, (int)Blend.SourceAlpha);
			pDevice.SetRenderState(RenderState.DestinationBlend, (int)Blend.InverseSourceAlpha);
			pDevice.SetRenderState(RenderState.AlphaBlendEnable, true);
		}

		/// <inheritdoc/>
		protected internal void setCVLTransparency()
		{
			// A Transparency of 100 leaves the blend state as it is; any other value turns on
			// additive source-alpha blending. Nothing here turns blending off.
			if(currentVL.Transparency != 100)
			{
				pDevice.SetRenderState(RenderState.SourceBlend, (int)Blend.SourceAlpha);
				pDevice.SetRenderState(RenderState.DestinationBlend, (int)Blend.InverseSourceAlpha);
				pDevice.SetRenderState(RenderState.BlendOperation, (int)BlendOperation.Add);
				pDevice.SetRenderState(RenderState.AlphaBlendEnable, true);
			}
		}

        /// <inheritdoc/>
        protected internal int loadTexture(DRAROVEL_Bitmap _bmp, bool _detail)
        {
            // Create on the GPU
            // Note: In the usual D3D way, image becomes a 32 ARGB image, flipped vertically!
            // Thus we have to "compensate" for this in the texture coordinates!

            if (_detail)
            {
                // _detail chooses which texture slot to replace; the old texture in that slot is
                // released before the new one is loaded from _bmp.
                if (m_iDetailTexRV != null)
                {
                    object temp1 = m_iDetailTexRV;
                    LorlaRel.RTL.__Global.ReleaseInterface(ref temp1);
                    m_iDetailTexRV = (SharpDX.Direct3D9.Texture)temp1;
                }
                m_iDetailTexRV = __Global.LoadTextureFile2(pDevice, _bmp);
            }
            else
            {
                if (m_iPlainTexRV != null)
                {
                    object temp1 = m_iPlainTexRV;
                    LorlaRel.RTL.__Global.ReleaseInterface(ref temp1);
                    m_iPlainTexRV = (SharpDX.Direct3D9.Texture)temp1;
                }
                m_iPlainTexRV = __Global.LoadTextureFile2(pDevice, _bmp);
            }
            // Anisotropic filtering
            pDevice.SetSamplerState(0, SamplerState.MinFilter, (int)TextureFilter.Anisotropic);
            // These sampler settings belong to stage 0 of the device, not to the texture, so they
            // stay in effect for every texture bound to stage 0 later.
            pDevice.SetSamplerState(0, SamplerState.MagFilter, (int)TextureFilter.Linear);
            pDevice.SetSamplerState(0, SamplerState.MipFilter, (int)TextureFilter.Anisotropic);

            // Wrapping
            pDevice.SetSamplerState(0, SamplerState.AddressU, (int)TextureAddress.Wrap);
            // Wrap addressing repeats the texture for coordinates outside 0..1.
            pDevice.SetSamplerState(0, SamplerState.AddressV, (int)TextureAddress.Wrap);
            // The border colour is used only with Border addressing, so it has no effect while
            // both axes use Wrap.
            pDevice.SetSamplerState(0, SamplerState.BorderColor, borderColor);

            pDevice.SetSamplerState(0, SamplerState.MaxAnisotropy, (int)maximumAnisotropyAvailable);
            // Always returns 0; the result of LoadTextureFile2 is stored but never checked here.
            return 0;
        }

        /// <inheritdoc/>
        protected internal void drawMeshTiles()
        {
            // Draws DEM tiles in two ranges split at meshDemDetailIndex, then the wall tiles. For
            // example, with 10 tiles and a detail index of 4, tiles 0 to 3 use the plain texture
            // and tiles 4 to 9 use the detail texture when imageTexture is set; otherwise both
            // ranges use the terrain texture.
            int _i;

            // A zero DEM count returns early, which also skips the wall tiles.
            if (meshDemTilesCounter == 0)
            {
                return;
            }
            // First range: indices below meshDemDetailIndex.
            if (meshDemTilesCounter > 0)
            {
                if (imageTexture)
                {
                    pDevice.SetTexture(0, m_iPlainTexRV);
                }
                else
                {
                    pDevice.SetTexture(0, m_iTerrainTexRV);
                }
                for (_i = 0; _i <= meshDemDetailIndex - 1; _i++)
                {
                    ((DRAROVEL_Renderer3DMesh)meshDemTiles[_i]).SetBuffers();
                    ((DRAROVEL_Renderer3DMesh)meshDemTiles[_i]).RenderMeshGeometry(0);
                }
            }
            // Second range: from meshDemDetailIndex up to the tile count; it is skipped when the
            // detail index is at or past the count.
            if (meshDemDetailIndex < meshDemTilesCounter)
            {
                if (imageTexture)
                {
                    pDevice.SetTexture(0, m_iDetailTexRV);
                }
                else
                {
                    pDevice.SetTexture(0, m_iTerrainTexRV);
                }
                for (_i = meshDemDetailIndex; _i <= meshDemTilesCounter - 1; _i++)
                {
                    ((DRAROVEL_Renderer3DMesh)meshDemTiles[_i]).SetBuffers();
                    ((DRAROVEL_Renderer3DMesh)meshDemTiles[_i]).RenderMeshGeometry(0);
                }
            }
            // Walls use the terrain texture when one exists; otherwise the texture bound by the
            // DEM ranges stays active.
            if (meshWallTilesCounter > 0)
            {
                if (m_iTerrainTexRV != null)
                {
                    pDevice.SetTexture(0, m_iTerrainTexRV);
                }
                for (_i = 0; _i <= meshWallTilesCounter - 1; _i++)
                {
                    ((DRAROVEL_Renderer3DMesh)meshWallTiles[_i]).SetBuffers();
                    ((DRAROVEL_Renderer3DMesh)meshWallTiles[_i]).RenderMeshGeometry(0);
                }
                // After the walls, the texture named by curTEX is bound again: 1 for the plain
                // texture, 2 for the detail texture. Any other value leaves the terrain texture
                // bound.
                switch (curTEX)
                {
                    case 1:
                        pDevice.SetTexture(0, m_iPlainTexRV);
                        break;
                    case 2:
                        pDevice.SetTexture(0, m_iDetailTexRV);
                        break;
                }
            }
        }
    
        /// <inheritdoc/>
        protected internal unsafe void drawVectTiles()
        {
            // me is only an alias for this, used to call the blend helpers.
            DRAROVEL_Renderer3DDirectX9 me;
            int fTransplRenderer;
            int _i;
            int _j;
            int texArrLength;

            me = this;

            // The CR and CW groups draw untextured geometry from the plain vertex buffer with no
            // texture bound; the TR and TW groups further down use the detail buffer and bind
            // textures.
            if (meshVectTilesCounterCR > 0)
            {
                pDevice.SetStreamSource(0, m_pPlainVB, 0, sizeof(DRAROVEL_Renderer3DVertex));
                LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(pDevice, (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse));
                pDevice.SetTexture(0, null);

                for (_i = 0; _i <= meshVectTilesCounterCR - 1; _i++)
                {
                    // fTransplRenderer is passed as the geometry subset: 0 for the opaque draw, 1
                    // for the translucent one.
                    fTransplRenderer = 0;
                    // A transparency value other than 255 turns on blending and draws only subset
                    // 1. A value of 255 turns blending off and draws subset 0, then subset 1 as
                    // well when TriangleList is non-empty. For example, 255 with a three-entry
                    // list gives two draws, while 128 gives one draw of subset 1.
                    if (transpInfo.PCTR[_i] != 255)
                    {
                        me.setTextureOperations();
                        fTransplRenderer = 1;
                    }
                    else
                    {
                        me.blendOff();
                    }
                    ((DRAROVEL_Renderer3DMesh)meshPlainTilesCR[_i]).RenderMeshGeometry((uint)fTransplRenderer);
                    if ((((DRAROVEL_Renderer3DMesh)meshPlainTilesCR[_i]).TriangleList?.Length > 0) && (fTransplRenderer == 0))
                    {
                        ((DRAROVEL_Renderer3DMesh)meshPlainTilesCR[_i]).RenderMeshGeometry(1);
                    }
                }
                // Restores the texture as the alpha source that setTextureOperations replaced with
                // the diffuse colour, so later textured passes take alpha from their textures.
                pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
            }

            // The same pass as above, for the CW tiles, using the PCTW transparency values.
            if (meshVectTilesCounterCW > 0)
            {
                pDevice.SetStreamSource(0, m_pPlainVB, 0, sizeof(DRAROVEL_Renderer3DVertex));
                LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(pDevice, (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse));
                pDevice.SetTexture(0, null);
                for (_i = 0; _i <= meshVectTilesCounterCW - 1; _i++)
                {
                    fTransplRenderer = 0;
                    if (transpInfo.PCTW[_i] != 255)
                    {
                        me.setTextureOperations();
                        fTransplRenderer = 1;
                    }
                    else
                    {
                        me.blendOff();
                    }
                    ((DRAROVEL_Renderer3DMesh)meshPlainTilesCW[_i]).RenderMeshGeometry((uint)fTransplRenderer);
                    if ((((DRAROVEL_Renderer3DMesh)meshPlainTilesCW[_i]).TriangleList?.Length > 0) && (fTransplRenderer == 0))
                    {
                        ((DRAROVEL_Renderer3DMesh)meshPlainTilesCW[_i]).RenderMeshGeometry(1);
                    }
                }
                pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
            }

            // For each textured tile, texture j is bound before geometry subset j is drawn, so a
            // texture list and its mesh subsets must line up index for index.
            if (meshVectTilesCounterTR > 0)
            {
                pDevice.SetStreamSource(0, m_pDetailVB, 0, sizeof(DRAROVEL_Renderer3DVertex));
                LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(pDevice, (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1));
                for (_i = 0; _i <= meshVectTilesCounterTR - 1; _i++)
                {
                    if (transpInfo.PTTR[_i] != 255)
                    {
                        me.setTextureOperations();
                    }
                    else
                    {
                        me.blendOff();
                    }
                    me.setTextureOperations();
                    // A null texture list gives a count of zero, so the tile draws nothing.
                    if (texDetailTilesDX[_i] != null)
                    {
                        texArrLength = texDetailTilesDX[_i].Length;
                    }
                    else
                    {
                        texArrLength = 0;
                    }
                    for (_j = 0; _j <= texArrLength - 1; _j++)
                    {
                        pDevice.SetTexture(0, texDetailTilesDX[_i][_j].TexDX);
                        ((DRAROVEL_Renderer3DMesh)meshPlainTilesTR[_i]).RenderMeshGeometry((uint)_j);
                    }
                }
                pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
                }

            // The same textured pass for the TW tiles, with textures taken from texPlainTilesDX.
            if (meshVectTilesCounterTW > 0)
            {
                pDevice.SetStreamSource(0, m_pDetailVB, 0, sizeof(DRAROVEL_Renderer3DVertex));
                LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(pDevice, (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1));
                for (_i = 0; _i <= meshVectTilesCounterTW - 1; _i++)
                {
                    if (transpInfo.PTTW[_i] != 255)
                    {
                        me.setTextureOperations();
                    }
                    else
                    {
                        me.blendOff();
                    }
                    me.setTextureOperations();
                    if (texPlainTilesDX[_i] != null)
                    {
                        texArrLength = texPlainTilesDX[_i].Length;
                    }
                    else
                    {
                        texArrLength = 0;
                    }
                    for (_j = 0; _j <= texArrLength - 1; _j++)
                    {
                        pDevice.SetTexture(0, texPlainTilesDX[_i][_j].TexDX);
                        ((DRAROVEL_Renderer3DMesh)meshPlainTilesTW[_i]).RenderMeshGeometry((uint)_j);
                    }
                }
                pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
            }
        }

        /// <inheritdoc/>
        protected internal unsafe void drawMeshLinTiles()
        {
            // Draws each line tile by copying its vertices into the locked vertex buffer and
            // issuing one LineList draw. The vertex format and stream are set once before the
            // loop.
            DRAROVEL_Renderer3DDirectX9 me;
            int _i;
            long _v;

            me = this;

            // Render Lines

            // Set FVF and VB           
            pDevice.SetStreamSource(0, m_pPlainVB, 0, sizeof(DRAROVEL_Renderer3DVertex));
            LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(pDevice, (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse));
            DRAROVEL_Renderer3DVertex[] managedBuffer = null;
            DataStream stream = null;

            // Each tile is locked, written and unlocked before its own draw, so one tile's data
            // never has to fit alongside another's.
            if (meshLineTilesCounter > 0)
            {
                for (_i = 0; _i <= meshLineTilesCounter - 1; _i++)
                {
                    // lock the VB & copy the VB data
                    cdataVB_Lock(ref stream);

                    // _v is the vertex count, used below to work out the number of lines.
                    _v = meshLineTiles[_i].Count;
                    stream.WriteRange(meshLineTiles[_i].Buffer);

                    // unlock the VB
                    cdataVB_Unlock(ref stream, ref managedBuffer);

                    // Values other than 255 draw the line with alpha blending; 255 draws it
                    // opaque.
                    if (transpInfo.LT[_i] != 255)
                    {
                        me.setTextureOperations();
                    }
                    else
                    {
                        me.blendOff();
                    }

                    // A LineList uses two vertices per line, so the count is half the vertices,
                    // truncated; 7 vertices give 3.5, truncated to 3 lines, and the last vertex is
                    // not drawn.
                    LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.DrawPrimitive(pDevice, PrimitiveType.LineList, 0, (uint)(LorlaRel.RTL.__Global.TruncS((_v / 2.0))));
                }
                // Puts the alpha source back to the texture after the diffuse-alpha blend set
                // inside the loop.
                pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
            }
        }

        /// <inheritdoc/>
        protected internal unsafe void drawMeshPntTiles()
        {
            DRAROVEL_Renderer3DDirectX9 me;
            int _i;
            int _v;

            me = this;

            // Render Points

            // Set FVF and VB
            pDevice.SetStreamSource(0, m_pPlainVB, 0, sizeof(DRAROVEL_Renderer3DVertex));
            LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(pDevice, (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse));
            DataStream stream = null;
            DRAROVEL_Renderer3DVertex[] managedBuffer = null;
            
            if (meshPointTilesCounter > 0)
            {
                for (_i = 0; _i <= meshPointTilesCounter - 1; _i++)
                {
                    // lock the VB & copy the VB data
                    cdataVB_Lock(ref stream);

                    // For a PointList the primitive count equals the vertex count, so _v is passed
                    // straight to the draw call.
                    _v = meshPointTiles[_i].Count;
                    stream.WriteRange(meshPointTiles[_i].Buffer);

                    // unlock the VB
                    cdataVB_Unlock(ref stream, ref managedBuffer);

                    // Values other than 255 draw the points with blending; 255 draws them opaque.
                    if (transpInfo.PT[_i] != 255)
                    {
                        me.setTextureOperations();
                    }
                    else
                    {
                        me.blendOff();
                    }
                   LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.DrawPrimitive(pDevice, PrimitiveType.PointList, 0, (uint)_v);
                }
                pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
            }
        }

        /// <inheritdoc/>
        protected internal unsafe void drawMPatchTiles()
        {
            DRAROVEL_Renderer3DDirectX9 me;
            int _i;
            int _j;
            int _k;
            int _v;

            me = this;

            // Colour-only patch tiles come from the plain vertex buffer with no texture bound.
            if (meshMPatchTilesCounterC > 0)
            {
                pDevice.SetStreamSource(0, m_pPlainVB, 0, sizeof(DRAROVEL_Renderer3DVertex));
                LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(pDevice, (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse));
                pDevice.SetTexture(0, null);

                for (_i = 0; _i <= meshMPatchTilesCounterC - 1; _i++)
                {
                    if (transpInfo.MPC[_i] != 255)
                    {
                        me.setTextureOperations();
                    }
                    else
                    {
                        me.blendOff();
                    }
                    // A null or empty TriangleList draws subset 0 unconditionally; otherwise
                    // subset 0 is drawn only when the list's first entry is positive.
                    if((((DRAROVEL_Renderer3DMesh)meshPlainMPatchTilesC[_i]).TriangleList == null) || (((DRAROVEL_Renderer3DMesh)meshPlainMPatchTilesC[_i]).TriangleList.Length == 0))
                    {
                        ((DRAROVEL_Renderer3DMesh)meshPlainMPatchTilesC[_i]).RenderMeshGeometry(0);
                    }
                    else
                    {
                        if (((DRAROVEL_Renderer3DMesh)meshPlainMPatchTilesC[_i]).TriangleList[0] > 0)
                        {
                            ((DRAROVEL_Renderer3DMesh)meshPlainMPatchTilesC[_i]).RenderMeshGeometry(0);
                        }
                    }
                    // The translucent subset 1 is drawn with diffuse-alpha blending, and only when
                    // drawTransparent is set; blending is then turned off before the next tile.
                    me.setTextureOperations();
                    if (drawTransparent)
                    {
                        ((DRAROVEL_Renderer3DMesh)meshPlainMPatchTilesC[_i]).RenderMeshGeometry(1);
                    }
                    me.blendOff();
                }
                me.blendOff();
                pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
            }

            // Textured patch tiles come from the detail vertex buffer; each texture k of a tile is
            // drawn with geometry subset k.
            if (meshMPatchTilesCounterT > 0)
            {
                pDevice.SetStreamSource(0, m_pDetailVB, 0, sizeof(DRAROVEL_Renderer3DVertex));
                LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(pDevice, (VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1));

                me.blendOff();

                for (_j = 0; _j <= meshMPatchTilesCounterT - 1; _j++)
                {
                    if (transpInfo.MPT[_j] != 255)
                    {
                        me.setTextureOperations();
                    }
                    else
                    {
                        me.blendOff();
                    }
                    // _v holds the last texture index, or -1 for a null list, so the inner loop
                    // runs zero times for such a tile.
                    if (meshPlainMPatchTilesTextsDX[_j] != null)
                    {
                        _v = meshPlainMPatchTilesTextsDX[_j].Length - 1;
                    }
                    else
                    {
                        _v = -1;
                    }
                    for (_k = 0; _k <= _v; _k++)
                    {
                        // Transp 256 blends using the texture's own alpha, 255 draws opaque, and
                        // any other value blends using the vertex diffuse alpha.
                        if (meshPlainMPatchTilesTextsDX[_j][_k].Transp == 256)
                        {
                            pDevice.SetRenderState(RenderState.AlphaBlendEnable, true);
                            pDevice.SetRenderState(RenderState.SourceBlend, (int)Blend.SourceAlpha);
                            pDevice.SetRenderState(RenderState.DestinationBlend, (int)Blend.InverseSourceAlpha);
                            pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
                        }
                        else if (meshPlainMPatchTilesTextsDX[_j][_k].Transp == 255)
                        {
                            me.blendOff();
                        }
                        else
                        {
                            me.setTextureOperations();
                        }

                        pDevice.SetTexture(0, meshPlainMPatchTilesTextsDX[_j][_k].TexDX);

                        // Opaque entries are always drawn; other entries are drawn only when
                        // drawTransparent is set, although their blend state and texture are set
                        // either way.
                        if((meshPlainMPatchTilesTextsDX[_j][_k].Transp == 255) || drawTransparent)
                        {
                            ((DRAROVEL_Renderer3DMesh)meshPlainMPatchTilesT[_j]).RenderMeshGeometry((uint)_k);
                        }
                    }
                }
                // Leaves the texture as the alpha source for later passes, whichever branch ran
                // last.
                pDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
            }
        }
    }
}
