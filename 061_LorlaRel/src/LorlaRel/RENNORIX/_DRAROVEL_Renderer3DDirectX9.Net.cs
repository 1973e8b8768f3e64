/*
 * Direct3D 9 side of a partial 3D renderer class that works through the device e6J. It turns off
 * lighting, and after a window resize it re-reads the control size, rebuilds the device state and
 * restores the DEM cache mode and the light. It maps points between the screen and the scene using
 * the viewport and the three matrices W6F, h62 and x6D. It builds colored and textured TIN mesh
 * tiles and draws them. Each tile is kept in an array that is resized together with its counter
 * and its transparency array, and scaleMeshTilesZ rescales heights in every kind of stored tile
 * and in the labels.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RTL.SharpDX;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
	{

	#region Light

		/// <summary>
		/// Turns off light index 0 and sets the Lighting and SpecularEnable render states to 0;
		/// reset3DEnvironment calls lightOn afterwards only when lightSwitch is true.
		/// </summary>
		protected internal override void lightOff()
		{
			LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.LightEnable( e6J, 0, false ) ;
			e6J.SetRenderState( global::SharpDX.Direct3D9.RenderState.Lighting, 0 ) ;
			e6J.SetRenderState( global::SharpDX.Direct3D9.RenderState.SpecularEnable, 0 ) ;
		}
	#endregion

	#region Reset

		/// <summary>
		/// Reads the current control size and stores it as both the current and the old size, so a
		/// later size comparison finds no change. It then rebuilds the 3D state, or throws after
		/// cleanUp and Lock if the rebuild reports a nonzero code.
		/// </summary>
		protected internal override void reset3DEnvironment()
		{
			var tmp = LorlaRel.RTL.__Global.GetWindowControlSize( U6L ) ;

			if ( ( tmp.X != windowWidth ) || ( tmp.Y != windowHeight ) )
			{
				windowWidth = tmp.X ;
				windowHeight = tmp.Y ;
			}

			oldwindowWidth = windowWidth ;
			oldwindowHeight = windowHeight ;
			windowSizeChanged = false ;
			// A window smaller than 10 pixels in either direction (for example, a minimized one)
			// leaves scrRatio, the device state and the light as they were.
			if ( ( windowWidth < 10 ) || ( windowHeight < 10 ) )
				return ;

			// Height over width, in floating point; an 800 x 600 window gives 0.75.
			scrRatio = 1.0 * windowHeight / windowWidth ;
			// This class's restore3DEnvironment calls reInit3D and returns 0, so with it the error
			// branch below is not taken.
			if ( restore3DEnvironment() != 0 )
			{
				cleanUp( ) ;
				Lock() ;
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_3D_FAIL ),
										   "restore3DEnvironment", 1 ) ;
			}
			// The stored Window cache mode is written back through the DemCachedSize property only
			// when an image or a DEM is present, i.e. when noImg or noDem is false.
			if ( enDemCachedSize == DRAROVEL_Viewer3DDemCacheSize.Window )
			{
				if ( ( noImg != true ) || ( noDem != true ) )
				{
					DemCachedSize = enDemCachedSize ;
				}
			}
			if ( lightSwitch == true )
				lightOn( ) ;
		}

		protected internal override int restore3DEnvironment()
		{
			reInit3D( ) ;
			return  0 ;
		}
	#endregion

		/// <summary>
		/// Uses _v0 as the shared corner: xqr pairs it first with _v1 and then with _v2. KqH
		/// combines those two results in that order, and NqL processes the outcome before it is
		/// converted back to Vector3. Swapping _v1 and _v2 changes the order of the inputs to KqH.
		/// </summary>
		protected internal override global::SharpDX.Vector3 triangleNormal( global::SharpDX.Vector3 _v0,
															global::SharpDX.Vector3 _v1, global::SharpDX.Vector3 _v2 )
		{
			global::SharpDX.Mathematics.Interop.RawVector3 tv0 = ( global::SharpDX.Mathematics.Interop.RawVector3 )_v0 ;
			global::SharpDX.Mathematics.Interop.RawVector3 tv1 = ( global::SharpDX.Mathematics.Interop.RawVector3 )_v1 ;
			global::SharpDX.Mathematics.Interop.RawVector3 tv2 = ( global::SharpDX.Mathematics.Interop.RawVector3 )_v2 ;

			global::SharpDX.Mathematics.Interop.RawVector3 vout ;
			global::SharpDX.Mathematics.Interop.RawVector3 tmp2 ;
			__Global.xqr( out tmp2, tv1, tv0 ) ;
			global::SharpDX.Mathematics.Interop.RawVector3 tmp1 ;
			__Global.xqr( out tmp1, tv2, tv0 ) ;
			__Global.KqH( out vout, tmp2, tmp1 ) ;

			__Global.NqL( out vout, vout ) ;
			global::SharpDX.Vector3 _v = ( global::SharpDX.Vector3 )vout ;
			return _v ;
		}
		/// <summary>
		/// Stores _value in newTransform and stops there when it is true. Otherwise it either hands
		/// off to oLC or recenters the camera on the point that FLY returns.
		/// </summary>
		protected internal override void adjustTransformSetting( bool _value )
		{
			// ctx carries this renderer, and after FLY also the point ptt. It is passed by ref so
			// that oLC and FLY work on the same context.
			ENa ctx = default( ENa ) ;
			ctx.ea = this ;
			newTransform = _value ;
			if ( _value == true )
				return ;

			// Spin exactly 90, or an eye Z on the wrong side of zero for the current spin range (Z
			// <= 0 up to 90, Z >= 0 above 90), goes to oLC without a repaint here.
			if ( ( spinX == 90 ) ||
				 ( ( spinX <= 90 ) && ( z6e.Z <= 0 ) ) ||
				 ( ( spinX > 90 ) && ( z6e.Z >= 0 ) )
			   )
			{
				oLC( ref ctx ) ;
				return ;
			}

			ctx.ptt = FLY( ref ctx ) ;

			// An eye Z lower than the point's Z also goes to oLC.
			if ( z6e.Z < ctx.ptt.Z )
			{
				oLC( ref ctx ) ;
				return ;
			}

			// The camera offsets are the negated point coordinates. dRadius is the eye-to-point
			// distance plus 1; for eye (3,4,12) and point (0,0,0) it is sqrt(9+16+144) + 1 = 14.
			dTurn = -ctx.ptt.X ;
			dFly = -ctx.ptt.Y ;
			dRadius = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( z6e.X + dTurn ) +
							  LorlaRel.RTL.__Global.Sqr( z6e.Y + dFly ) +
							  LorlaRel.RTL.__Global.Sqr( z6e.Z - ctx.ptt.Z ) ) + 1 ;

			// The new eye sits at distance dRadius along Z, with a 0.01 Y offset, and looks at the
			// origin.
			basicEyeAt = __Global.cqn( 0f,
										  0.01f,
										 ( float )dRadius ) ;

			basicEyeTo = __Global.cqn( 0f, 0f, 0f ) ;

			// Camera parameters are refreshed only when dFly lies strictly inside normExt's Y
			// range. The repaint below runs in either case.
			if ( ( dFly > normExt.YMin ) && ( dFly < normExt.YMax ) )
			{
				updateCameraParams( ) ;
				SetCameraPosition( GetCameraPosition( ) ) ;
			}

			Repaint() ;
		}

		/// <summary>
		/// Builds two screen points with the same X and Y, at depth 0 and at depth 1. It unprojects
		/// both with the viewport and the W6F, h62 and x6D matrices, then passes the resulting pair
		/// to bqk together with a plane. Only X and Y of bqk's output are returned.
		/// </summary>
		protected internal override DRAROVEL_Point screenTo3D( System.Drawing.Point _pt )
		{
			global::SharpDX.Mathematics.Interop.RawVector3 ptScrS  ;
			global::SharpDX.Mathematics.Interop.RawVector3 ptScrE  ;
			global::SharpDX.Mathematics.Interop.RawVector3 ptW1  ;
			global::SharpDX.Mathematics.Interop.RawVector3 ptW2  ;
			global::SharpDX.Mathematics.Interop.RawVector3 ptRes  ;
			global::SharpDX.Mathematics.Interop.RawVector3 perPn  ;
			global::SharpDX.Mathematics.Interop.RawVector3 normal  ;
			global::SharpDX.Viewport vp ;
			float tmpZ = 0 ;

			ptScrS.X = _pt.X ;
			ptScrE.X = ptScrS.X ;
			ptScrS.Y = _pt.Y ;
			ptScrE.Y = ptScrS.Y ;
			ptScrS.Z = 0f ;
			ptScrE.Z = 1f ;

			LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetViewport( e6J, out vp ) ;
			__Global.xqx( out ptW1, ptScrS, vp, W6F, h62, x6D ) ;
			__Global.xqx( out ptW2, ptScrE, vp, W6F, h62, x6D ) ;
			// ptW2 first becomes the offset from the near point. Adding it back makes ptRes equal
			// to the far point within float rounding, so ptW1 and ptRes span the whole depth
			// range.
			ptW2.X -= ptW1.X ;
			ptW2.Y -= ptW1.Y ;
			ptW2.Z -= ptW1.Z ;
			ptRes.X = ptW1.X + ptW2.X ;
			ptRes.Y = ptW1.Y + ptW2.Y ;
			ptRes.Z = ptW1.Z + ptW2.Z ;
			// The plane inputs are the point (0, 0, tmpZ) with tmpZ = 0 and the unit normal +Z,
			// i.e. the level z = 0.
			perPn.X = 0f ;
			perPn.Y = 0f ;
			perPn.Z = tmpZ ;
			normal.X = 0f ;
			normal.Y = 0f ;
			normal.Z = 1f ;
			global::SharpDX.Plane pln ;
			__Global.nql( out pln, perPn, normal ) ;
			__Global.bqk( out ptScrE, pln, ptW1, ptRes ) ;
			DRAROVEL_Point res ;
			res.X = ptScrE.X ;
			res.Y = ptScrE.Y ;
			return  res ;
		}

		/// <summary>
		/// Maps a map coordinate at height _z to a whole-pixel screen point. It first converts the
		/// coordinate into the symmetric base-size frame used for the mesh geometry, then projects
		/// it with Kqf.
		/// </summary>
		protected internal override System.Drawing.Point mapToScreen2( DRAROVEL_Point _ptg, double _z )
		{
			global::SharpDX.Mathematics.Interop.RawVector3 pp  ;
			global::SharpDX.Mathematics.Interop.RawVector3 ptScr  ;
			global::SharpDX.Viewport vp ;
			double dL ;
			double dR  ;
			double dT  ;
			double dB  ;
			double dX  ;
			double dY  ;
			System.Drawing.Point res  = new System.Drawing.Point() ;
			dL  = -baseSize ;
			dR =  baseSize ;
			dT =  -baseSize * grdRatio ;
			dB =  baseSize * grdRatio ;
			// dX runs from 0 at gridsExt.XMin to demFrameSize at XMax. dY runs from 0 at YMax and
			// grows downward, so map north ends up at the top (dT).
			dX = demFrameSize * ( _ptg.X - gridsExt.XMin ) / ( gridsExt.XMax - gridsExt.XMin ) ;
			dY = -demFrameSize * ( _ptg.Y - gridsExt.YMax ) / ( gridsExt.YMax - gridsExt.YMin ) ;
			// Rescales to [-baseSize, baseSize] horizontally and to ±baseSize*grdRatio vertically.
			// With baseSize 100, demFrameSize 1000 and an X extent of 0..500, X = 250 gives dX =
			// 500 and pp.X = -100 + 500*200/1000 = 0.
			pp.X = ( float )( dL + dX * ( dR - dL ) / demFrameSize ) ;
			pp.Y = ( float )( dT + dY * ( dB - dT ) / demFrameSize ) ;
			pp.Z = ( float )_z ;
			LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetViewport( e6J, out vp ) ;
			__Global.Kqf( out ptScr, pp, vp, W6F, h62, x6D ) ;
			// Projected coordinates are rounded by RoundS before the cast to int.
			res.X = ( int )LorlaRel.RTL.__Global.RoundS( ptScr.X ) ;
			res.Y = ( int )LorlaRel.RTL.__Global.RoundS( ptScr.Y ) ;
			return  res ;
		}

	#region Clear

		/// <summary>
		/// Clears the whole viewport (0 rectangles, null list): the render target to color A6n and
		/// the depth buffer to 1.0, with stencil value 0.
		/// </summary>
		protected internal override void clearScreen()
		{
			LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.Clear( e6J, 0, null, global::SharpDX.Direct3D9.ClearFlags.Target | global::SharpDX.Direct3D9.ClearFlags.ZBuffer,
								  A6n, 1.0f, 0 ) ;
		}
	#endregion
	#region Blend
		/// <summary>
		/// Blending on delegates to setTextureOperations. blendOff below is empty, so the opaque
		/// branch in drawMeshTinTiles leaves the device state as it is.
		/// </summary>
		protected internal override void blendOn()
		{
			setTextureOperations();
		}

		protected internal override void blendOff()
		{
		}
	#endregion

#region BUFFER
		/// <summary>
		/// Does nothing when the textured TIN buffer is empty. Otherwise it binds stream S6d with a
		/// stride of one DRAROVEL_Renderer3DVertex, selects the position/normal/diffuse/one-texture
		/// layout and the texture h6C if one is set, and then runs the base implementation. The
		/// returned value is 0 on both paths.
		/// </summary>
		protected internal unsafe override int saveTinBufT()
		{
			if ( tinBufT.NumObjects == 0 )
			{
				return 0 ;
			}
			e6J.SetStreamSource( 0, S6d, 0, sizeof( DRAROVEL_Renderer3DVertex ) ) ;
			LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF( e6J, global::SharpDX.Direct3D9.VertexFormat.Position | global::SharpDX.Direct3D9.VertexFormat.Normal
								   | global::SharpDX.Direct3D9.VertexFormat.Diffuse | global::SharpDX.Direct3D9.VertexFormat.Texture1 ) ;
			if ( h6C != null )
			{
				e6J.SetTexture( 0, h6C ) ;
			}
			base.saveTinBufT() ;
			return  0 ;
		}
		/// <summary>
		/// Builds one untextured TIN tile from tinBufC. The mesh holds _tri faces and _tri*3
		/// vertices, and its vertex array uuG receives tinBufC.NumPoints points. A failure from
		/// createVertexBuffers is returned as is; a failure from Yqt first frees the mesh store.
		/// </summary>
		protected internal override int addTinMeshTileC( int _tri )
		{
			int res, tmpID ;
			uint address, offset ;
			Internal.Direct3DMesh mesh ;

			global::SharpDX.Direct3D9.VertexBuffer bvt ;
			global::SharpDX.Direct3D9.IndexBuffer bvi ;
			int iErr = createVertexBuffers( ( uint )tinBufC.NumPoints, out bvt, out bvi ) ;
			if ( iErr != 0 )
			{
				return  iErr ;
			}
			// This colored variant passes bvt in the buffer slot after null, while addTinMeshTileT
			// passes it first with null after it.
			res = __Global.Yqt( ( uint )_tri, ( uint )( _tri * 3 ),
						global::SharpDX.Direct3D9.MeshFlags.SystemMemory, global::SharpDX.Direct3D9.VertexFormat.Position
						  | global::SharpDX.Direct3D9.VertexFormat.Normal | global::SharpDX.Direct3D9.VertexFormat.Diffuse, e6J, out mesh,
						null, bvt, bvi ) ;
			if ( res != 0 )
			{
				freeMeshStore() ;
				return  res ;
			}
			// The counter, T6g and transpInfo.TCT grow together by one, so index tmpID is valid in
			// both arrays and drawMeshTinTiles can walk them with the same counter.
			meshTinTilesCounterC++ ;
			Array.Resize( ref T6g, meshTinTilesCounterC ) ;
			tmpID = meshTinTilesCounterC - 1 ;
			T6g[ tmpID ] = mesh ;
			Array.Resize( ref transpInfo.TCT, meshTinTilesCounterC ) ;
			// Transparency in percent becomes an 8-bit value: 50 gives trunc(127.5) = 127 and 100
			// gives 255. currentML is used when it is set, otherwise currentVL.
			if ( currentML != null )
				transpInfo.TCT[ tmpID ] = ( uint )( LorlaRel.RTL.__Global.TruncS( ( currentML.Transparency / 100.0 ) * 255.0 ) );
			else
				transpInfo.TCT[ tmpID ] = ( uint )( LorlaRel.RTL.__Global.TruncS( ( currentVL.Transparency / 100.0 ) * 255.0 ) );
			address = ( T6g[ tmpID ] as Internal.Direct3DMesh ).PuP() ;
			Array.Copy( tinBufC.TriLst, mesh.uuG, tinBufC.NumPoints ) ;
			offset = 0 ;
			// Each triangle's indices are written as (o, o+2, o+1), so the second and third
			// vertices swap places; the second triangle gets 3, 5, 4.
			for ( int iTri = 0; iTri < _tri; iTri++ )
			{
				mesh.wuW[ ( int )offset ] = ( int )offset ;
				mesh.wuW[ ( int )( offset + 1 ) ] = ( int )offset + 2 ;
				mesh.wuW[ ( int )( offset + 2 ) ] = ( int )offset + 1 ;
				offset += 3 ;
			}
			iErr = ( T6g[ tmpID ] as Internal.Direct3DMesh ).muo( 0 ) ;
			return  iErr ;
		}
		/// <summary>
		/// Textured counterpart of addTinMeshTileC. It fills the vertex array Suy from tinBufT and
		/// tracks its tiles in p6U and transpInfo.TTT.
		/// </summary>
		protected internal override int addTinMeshTileT( int _tri )
		{
			int res, tmpID ;
			uint address, offset ;
			Internal.Direct3DMesh mesh ;

			global::SharpDX.Direct3D9.VertexBuffer bvt ;
			global::SharpDX.Direct3D9.IndexBuffer bvi ;
			int iErr = createVertexBuffers( ( uint )tinBufT.NumPoints, out bvt, out bvi ) ;
			if ( iErr != 0 )
			{
				return  iErr ;
			}
			res = __Global.Yqt( ( uint )_tri, ( uint )( _tri * 3 ),
						global::SharpDX.Direct3D9.MeshFlags.SystemMemory, global::SharpDX.Direct3D9.VertexFormat.Position
						  | global::SharpDX.Direct3D9.VertexFormat.Normal | global::SharpDX.Direct3D9.VertexFormat.Diffuse
						  | global::SharpDX.Direct3D9.VertexFormat.Texture1, e6J, out mesh, bvt, null, bvi ) ;
			if ( res != 0 )
			{
				freeMeshStore() ;
				return  res ;
			}
			meshTinTilesCounterT++;
			Array.Resize( ref p6U, meshTinTilesCounterT ) ;
			tmpID = meshTinTilesCounterT - 1 ;
			p6U[ tmpID ] = mesh ;
			Array.Resize( ref transpInfo.TTT, meshTinTilesCounterT ) ;
			if ( currentML != null )
				transpInfo.TTT[ tmpID ] = ( uint )( LorlaRel.RTL.__Global.TruncS( ( currentML.Transparency / 100.0 ) * 255.0 ) );
			else
				transpInfo.TTT[ tmpID ] = ( uint )( LorlaRel.RTL.__Global.TruncS( ( currentVL.Transparency / 100.0 ) * 255.0 ) );
			// Jup records the texture h6C that is current when the tile is built, and
			// drawMeshTinTiles binds it again for that tile.
			Array.Resize( ref Jup, meshTinTilesCounterT ) ;
			Jup[ tmpID ] = h6C ;
			address = ( p6U[ tmpID ] as Internal.Direct3DMesh ).PuP() ;
			Array.Copy( tinBufT.TriLst, mesh.Suy, tinBufT.NumPoints ) ;
			offset = 0 ;
			for ( int iTri = 0; iTri < _tri; iTri++ )
			{
				mesh.wuW[ ( int )offset ] = ( int )offset ;
				mesh.wuW[ ( int )( offset + 1 ) ] = ( int )offset + 2 ;
				mesh.wuW[ ( int )( offset + 2 ) ] = ( int )offset + 1 ;
				offset += 3 ;
			}
			iErr = ( p6U[ tmpID ] as Internal.Direct3DMesh ).muo( 0 ) ;
			return  iErr ;
		}

		/// <summary>
		/// Draws the colored tiles with texture stage 0 unbound, then the textured tiles with
		/// stream S6d, the textured vertex layout and each tile's own texture. Tiles whose stored
		/// transparency is below 255 get setTextureOperations first. The result of each muo call is
		/// kept in ii but not checked.
		/// </summary>
		protected internal unsafe void drawMeshTinTiles()
		{
			int ii ;
			if ( meshTinTilesCounterC > 0 )
			{
				e6J.SetTexture( 0, null ) ;
				for ( int i = 0; i < meshTinTilesCounterC; i++ )
				{
					if ( transpInfo.TCT[ i ] != 255 )
					{
						setTextureOperations();
					}
					else
					{
						blendOff() ;
					}
					ii = ( T6g[ i ] as Internal.Direct3DMesh ).muo( 0 ) ;
				}
				// After each group, AlphaArg1 of stage 0 is set to Texture.
				e6J.SetTextureStageState( 0, global::SharpDX.Direct3D9.TextureStage.AlphaArg1, global::SharpDX.Direct3D9.TextureArgument.Texture );
			}
			if ( meshTinTilesCounterT > 0 )
			{
				e6J.SetStreamSource( 0, S6d, 0, sizeof( DRAROVEL_Renderer3DVertex ) ) ;
				LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(e6J, global::SharpDX.Direct3D9.VertexFormat.Position | global::SharpDX.Direct3D9.VertexFormat.Normal |
									   global::SharpDX.Direct3D9.VertexFormat.Diffuse | global::SharpDX.Direct3D9.VertexFormat.Texture1 ) ;
				for ( int i = 0; i < meshTinTilesCounterT; i++ )
				{
					if ( transpInfo.TTT[ i ] != 255 )
					{
						setTextureOperations();
					}
					else
					{
						blendOff() ;
					}
					e6J.SetTexture( 0, Jup[ i ] ) ;
					ii = ( p6U[ i ] as Internal.Direct3DMesh ).muo( 0 ) ;
				}
				e6J.SetTextureStageState( 0, global::SharpDX.Direct3D9.TextureStage.AlphaArg1, global::SharpDX.Direct3D9.TextureArgument.Texture );
			}
		}

#endregion
		/// <summary>
		/// Multiplies stored heights by _value in every mesh group and in the labels. The factor
		/// applies to the current values, so calling with 2 twice gives four times the height. Mesh
		/// groups whose vertices form vertical pieces keep the height of those pieces unchanged.
		/// </summary>
		protected internal override void scaleMeshTilesZ( double _value )
		{
			int count, offset, ii ;
			bool bsw ;
			float dl = 0;
			float zl = 0 ;
			float df = 0;
			float zf = 0 ;
			float dz = 0 ;
			Internal.Direct3DMesh pmesh ;
			DRAROVEL_Renderer3DVertex _temp ;

			if ( meshDemTilesCounter > 0 )
			{
				for ( int i = 0; i < meshDemTilesCounter; i++ )
				{
					count = ( int )( ( F6v[i] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( F6v[i] as Internal.Direct3DMesh ) ;
					for ( int k = 0; k < count; k++ )
					{
						pmesh.Suy[ k ].P.Z = ( float )( pmesh.Suy[ k ].P.Z * _value ) ;
					}
				}
			}
			if ( meshWallTilesCounter > 0 )
			{
				for ( int i = 0; i < meshWallTilesCounter; i++ )
				{
					count = ( int )( ( V6s[i] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( V6s[i] as Internal.Direct3DMesh ) ;
					for ( int k = 0; k < count; k++ )
					{
						pmesh.Suy[ k ].P.Z = ( float )( pmesh.Suy[ k ].P.Z * _value ) ;
					}
				}
			}
			// TIN and vector meshes call Jur after their vertices change; the DEM, wall and patch
			// meshes above and below do not.
			if ( meshTinTilesCounterC > 0 )
			{
				for ( int i = 0; i < meshTinTilesCounterC; i++ )
				{
					count = ( int )( ( T6g[ i ] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( T6g[ i ] as Internal.Direct3DMesh ) ;
					for ( int k = 0; k < count; k++ )
						pmesh.uuG[ k ].P.Z = ( float )( pmesh.uuG[ k ].P.Z * _value ) ;
					pmesh.Jur() ;
				}
			}
			if ( meshTinTilesCounterT > 0 )
			{
				for ( int i = 0; i < meshTinTilesCounterT; i++ )
				{
					count = ( int )( ( p6U[ i ] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( p6U[ i ] as Internal.Direct3DMesh ) ;
					for ( int k = 0; k < count; k++ )
						pmesh.Suy[ k ].P.Z = ( float )( pmesh.Suy[ k ].P.Z * _value ) ;
					pmesh.Jur() ;
				}
			}
			if ( meshMPatchTilesCounterC > 0 )
			{
				for ( int i = 0; i < meshMPatchTilesCounterC; i++ )
				{
					count = ( int )( ( u60[ i ] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( u60[ i ] as Internal.Direct3DMesh ) ;
					for ( int k = 0; k < count; k++ )
						pmesh.uuG[ k ].P.Z = ( float )( pmesh.uuG[ k ].P.Z * _value ) ;
				}
			}
			if ( meshMPatchTilesCounterT > 0 )
			{
				for ( int i = 0; i < meshMPatchTilesCounterT; i++ )
				{
					count = ( int )( ( S63[ i ] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( S63[ i ] as Internal.Direct3DMesh ) ;
					for ( int k = 0; k < count; k++ )
						pmesh.Suy[ k ].P.Z = ( float )( pmesh.Suy[ k ].P.Z * _value ) ;
				}
			}
			// Wall vertices come in groups of six. Vertices k and k+4 are scaled, k+1 and k+5 keep
			// their original offset from them, k+3 copies k+1 and k+2 copies k+4. With dl = 10, df
			// = 15 and _value = 2, vertex k becomes 20 and k+1 becomes 25.
			if ( meshVectTilesCounterCW > 0 )
			{
				for ( int i = 0; i < meshVectTilesCounterCW; i++ )
				{
					count = ( int )( ( B68[ i ] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( B68[ i ] as Internal.Direct3DMesh ) ;
					var k = 0 ;
					// The body runs before the k >= count test, so each mesh is handled as at
					// least one full group of six.
					while ( true )
					{
						dl = pmesh.uuG[ k ].P.Z ;
						df = pmesh.uuG[ k + 1 ].P.Z ;
						zl = pmesh.uuG[ k + 4 ].P.Z ;
						zf = pmesh.uuG[ k + 5 ].P.Z ;
						dz = df - dl ;
						_temp            = pmesh.uuG[ k ] ;
						_temp.P.Z = ( float )( dl * _value ) ;

						pmesh.uuG[ k ]     = _temp ;

						pmesh.uuG[ k ].P.Z = ( float )( dl * _value ) ;
						pmesh.uuG[ k + 1 ].P.Z = pmesh.uuG[ k ].P.Z + dz ;
						pmesh.uuG[ k + 3 ].P.Z = pmesh.uuG[ k + 1 ].P.Z ;
						dz = zf - zl ;
						pmesh.uuG[ k + 4 ].P.Z = ( float )( zl * _value ) ;
						pmesh.uuG[ k + 5 ].P.Z = pmesh.uuG[ k + 4 ].P.Z + dz ;
						pmesh.uuG[ k + 2 ].P.Z = pmesh.uuG[ k + 4 ].P.Z ;
						k += 6 ;
						if ( k >= count )
							break ;
					}
					pmesh.Jur() ;
				}
			}// vect mesh only c
			if ( meshVectTilesCounterCR > 0 )
			{
				for ( int i = 0; i < meshVectTilesCounterCR; i++ )
				{
					count = ( int )( ( C6m[ i ] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( C6m[ i ] as Internal.Direct3DMesh ) ;
					for ( int k = 0; k < count; k++ )
					{
						// Roof heights scale about the per-vertex base stored in arVectPolyRoofC.
						// With z = 30, base 10 and _value 2 the result is (30 - 10) * 2 + 10 = 50.
						pmesh.uuG[ k ].P.Z = ( float )( ( pmesh.uuG[ k ].P.Z - arVectPolyRoofC[ i ][ k ] ) * _value + arVectPolyRoofC[ i ][ k ] ) ;
					}

					pmesh.Jur() ;
				}
			}// vect mesh only c roof
			if ( meshVectTilesCounterTW > 0 )
			{
				for ( int i = 0; i < meshVectTilesCounterTW; i++ )
				{
					count = ( int )( ( N6i[ i ] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( N6i[ i ] as Internal.Direct3DMesh ) ;
					var k = 0 ;
					while ( true )
					{
						dl = pmesh.Suy[ k ].P.Z ;
						df = pmesh.Suy[ k + 1 ].P.Z ;
						zl = pmesh.Suy[ k + 4 ].P.Z ;
						zf = pmesh.Suy[ k + 5 ].P.Z ;
						dz = df - dl ;
						pmesh.Suy[ k ].P.Z = ( float )( dl * _value ) ;
						pmesh.Suy[ k + 1 ].P.Z = pmesh.Suy[ k ].P.Z + dz ;
						pmesh.Suy[ k + 3 ].P.Z = pmesh.Suy[ k + 1 ].P.Z ;
						dz = zf - zl ;
						pmesh.Suy[ k + 4 ].P.Z = ( float )( zl * _value ) ;
						pmesh.Suy[ k + 5 ].P.Z = pmesh.Suy[ k + 4 ].P.Z + dz ;
						pmesh.Suy[ k + 2 ].P.Z = pmesh.Suy[ k + 4 ].P.Z ;
						k += 6 ;
						if ( k >= count )
							break ;
					}
					pmesh.Jur() ;
				}
			}// vect mesh only t
			if ( meshVectTilesCounterTR > 0 )
			{
				for ( int i = 0; i < meshVectTilesCounterTR; i++ )
				{
					count = ( int )( ( O6B[ i ] as Internal.Direct3DMesh ).PuP() ) ;
					pmesh = ( O6B[ i ] as Internal.Direct3DMesh ) ;
					for ( int k = 0; k < count; k++ )
					{
						pmesh.Suy[ k ].P.Z = ( float )( ( pmesh.Suy[ k ].P.Z - arVectPolyRoofT[ i ][ k ] ) * _value + arVectPolyRoofT[ i ][ k ] ) ;
					}

					pmesh.Jur() ;
				}
			}// vect mesh only t roof

			// Each line buffer is read as vertex pairs. The inner loop counts, in ii, the vertices
			// in a run of pairs whose two ends share X and Y (vertical pieces), starting at j.
			if ( meshLineTilesCounter > 0 )
			{
				for ( int i = 0; i < meshLineTilesCounter; i++ )
				{
					count = meshLineTiles[ i ].Count ;
					int j = 0 ;
					int jS = 0 ;
					while ( true )
					{
						ii = 0 ;
						while ( true )
						{
							if ( ( meshLineTiles[ i ].Buffer[ j ].P.X == meshLineTiles[ i ].Buffer[ j + 1 ].P.X ) &&
								( meshLineTiles[ i ].Buffer[ j ].P.Y == meshLineTiles[ i ].Buffer[ j + 1 ].P.Y ) )
							{
								ii += 2 ;
								j += 2 ;
								if ( j >= count )
									break ;
							}
							else
							{
								break ;
							}
							
						}
						bsw = true ;
						// No vertical run: every Z in the buffer is scaled and offset = count ends
						// the loop.
						if ( ii == 0 )
						{
							for ( int ff = 0; ff < count; ff++ )
							{
								meshLineTiles[ i ].Buffer[ ff ].P.Z = ( float )( meshLineTiles[ i ].Buffer[ ff ].P.Z * _value ) ;
							}
							offset = count ;
						}
						else if ( ii == count )
						{
							for ( int ff = 0; ff < count; ff += 2 )
							{
								dz = meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z - meshLineTiles[ i ].Buffer[ ff ].P.Z ;
								meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z = ( float )( ( meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z - dz ) * _value + dz ) ;
								meshLineTiles[ i ].Buffer[ ff ].P.Z = ( float )( meshLineTiles[ i ].Buffer[ ff ].P.Z * _value ) ;
							}
							offset = ii ;
						}
						else
						{
							// A run of ii vertices is rescaled as above. Then the top Z is copied
							// into the vertices that follow the run, and the next run starts at jS
							// + 2*ii.
							for ( int ff = jS; ff < jS + ii; ff += 2 )
							{
								dz = meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z - meshLineTiles[ i ].Buffer[ ff ].P.Z ;
								meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z = ( float )( ( meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z - dz ) * _value + dz ) ;
								meshLineTiles[ i ].Buffer[ ff ].P.Z = ( float )( meshLineTiles[ i ].Buffer[ ff ].P.Z * _value ) ;
								if ( bsw == true )
								{
									meshLineTiles[ i ].Buffer[ ff + ii ].P.Z = meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z ;
									meshLineTiles[ i ].Buffer[ ff + ii + ii - 1 ].P.Z = meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z ;
									bsw = false ;
								}
								else
								{
									meshLineTiles[ i ].Buffer[ ff - 1 + ii ].P.Z = meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z ;
									meshLineTiles[ i ].Buffer[ ff + ii ].P.Z = meshLineTiles[ i ].Buffer[ ff + 1 ].P.Z ;
								}

							}
							offset = jS + ( 2 * ii ) ;
						}

						if ( offset >= count )
							break ;
						j = offset ;
						jS = j ;
					}
				}
			}// lines
			// Labels keep their height above LabelB while LabelB is scaled. With LabelB 100,
			// LabelZ 130 and _value 0.5, dz is 30, LabelZ becomes 80 and LabelB becomes 50.
			if ( ( X6k != null ) && ( X6k.Length - 1 >= 0 ) )
			{
				for ( int i = 0; i < X6k.Length ; i++ )
				{
					dz = ( float )( X6k[ i ].LabelZ - X6k[ i ].LabelB ) ;
					X6k[ i ].LabelZ = ( X6k[ i ].LabelZ - dz ) * _value + dz ;
					X6k[ i ].LabelB = X6k[ i ].LabelB * _value ;
				}
			}

		}// scaleMeshTilesZ
	}//eof class
}
