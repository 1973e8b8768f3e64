/*
 * Builds and draws Direct3D 9 scene content through SharpDX for one renderer class, all on the
 * device e6J. doRender binds one of three textures, records the choice in curTEX, and fills the
 * terrain row by row or from prepared mesh tiles. northArrow draws the arrow, axes and flood plane
 * from a temporary vertex buffer. saveWTLBufT and saveVTLBufC flush accumulated triangle buffers
 * into mesh tiles; saveWTLBufT reads curTEX to rebind the texture afterward. setD3D_Data rebuilds
 * scene data, starting with freeMeshStore, which empties every tile store and its counter.
 */
using System ;
using SharpDX ;
using SharpDX .Direct3D9 ;

using LorlaRel .RTL ;

namespace LorlaRel
{
	namespace RENNORIX
	{
		public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
		{
			/// <summary>
			/// Packs 18 vertices into one temporary dynamic buffer. With _value true it draws the
			/// arrow and axes; with _value false it draws the flood plane, so one call never draws
			/// both. Returns 0 on success or the failure code when the buffer cannot be created,
			/// locked or unlocked.
			/// </summary>
			protected internal unsafe override int  northArrow(bool _value){
				DRAROVEL_Renderer3DVertex[] arGrid = null;int pointSize = 0 ;uint lineSize = 0 ;
				DataStream pDataStream ;
				double arAf = 0.0 ;double arZ = 0.0 ;double arIx = 0.0 ;double arIy = 0.0 ;double Nfz = 0.0 ;double Pfz = 0.0 ;uint flColor =0;
				VertexBuffer pVertexBuffer ;int rv = 0 ;
				// Skips the whole pass, including BeginScene, while reRenderCall is set.
				if (reRenderCall ){
					return  rv ;
				}
				// EndScene sits in the finally block, so every return after this point, the
				// failure returns included, still closes the scene.
				e6J .BeginScene ();
				try {
					// Layout: 0..7 are the arrow, 8..13 the three axes, and 14..17 the flood quad.
					System .Array .Resize <DRAROVEL_Renderer3DVertex>(ref arGrid,18 );
					// Arrow and axis size follow the window width, widened by scrRatio only when
					// it exceeds 1. Example: wndXSize 800 and scrRatio 1.5 give arAf 1200, so the
					// tip lies 120 units from the base (arAf/10), and each barb sits 10 units to
					// the side (arAf/120) and 96 units out (arAf/12.5).
					arAf = wndXSize ;
					if (scrRatio >1 ){
						arAf = arAf *scrRatio ;
					}

					pointSize = 18 ;
					lineSize = 7 ;
					// The arrow sits one unit above the plane the axes use, which is set further
					// down.
					arZ = zEyeTo +zOffset +1 ;
					// newTransform anchors the arrow at (eyeX, -eyeY); otherwise it is anchored at
					// (-dTurn, -dFly).
					if (newTransform ){
						Nfz = eyeX ;
						Pfz = -eyeY ;
					}
					else{
						Nfz = -dTurn ;
						Pfz = -dFly ;
					}
					//Arrow
					arGrid [0].P =__Global .cqn(Convert .ToSingle (Nfz),Convert .ToSingle (Pfz -arAf /10),Convert .ToSingle (arZ ));
					// The LineList pairs vertices 0-1 (left barb), 2-3 (shaft from tip to base),
					// 4-5 (drop from the base down to defaultZ) and 6-7 (right barb).
					arGrid [0].N =__Global .cqn(0,1,0);
					arGrid [0].Color = 0xFF000000 ;
					arGrid [1].P =__Global .cqn(Convert .ToSingle (Nfz -arAf /120),Convert .ToSingle (Pfz -arAf /12.5),Convert .ToSingle (arZ ));
					arGrid [1].N =__Global .cqn(0,1,0);
					arGrid [1].Color = 0xFF000000 ;
					arGrid [2].P =__Global .cqn(Convert .ToSingle (Nfz),Convert .ToSingle (Pfz -arAf /10),Convert .ToSingle (arZ ));
					arGrid [2].N =__Global .cqn(0,1,0);
					arGrid [2].Color = 0xFF000000 ;

					arGrid [3].P =__Global .cqn(Convert .ToSingle (Nfz),Convert .ToSingle (Pfz ),Convert .ToSingle (arZ ));
					arGrid [3].N =__Global .cqn(0,1,0);
					arGrid [3].Color = 0xFF000000 ;
					arGrid [4].P =__Global .cqn(Convert .ToSingle (Nfz),Convert .ToSingle (Pfz ),Convert .ToSingle (arZ ));
					arGrid [4].N =__Global .cqn(0,1,0);
					arGrid [4].Color = 0xFF000000 ;
					//vertical line
					arGrid [5].P =__Global .cqn(Convert .ToSingle (Nfz),Convert .ToSingle (Pfz ),Convert .ToSingle (defaultZ ));
					arGrid [5].N =__Global .cqn(0,1,0);
					arGrid [5].Color = 0xFF000000 ;
					arGrid [6].P =__Global .cqn(Convert .ToSingle (Nfz),Convert .ToSingle (Pfz -arAf /10),Convert .ToSingle (arZ ));
					arGrid [6].N =__Global .cqn(0,1,0);
					arGrid [6].Color = 0xFF000000 ;
					arGrid [7].P =__Global .cqn(Convert .ToSingle (Nfz +arAf /120),Convert .ToSingle (Pfz -arAf /12.5),Convert .ToSingle (arZ ));
					arGrid [7].N =__Global .cqn(0,1,0);
					arGrid [7].Color = 0xFF000000 ;

					//Axes
					arZ = zEyeTo +zOffset ;
					// With newTransform the axis origin is (eyeX, -eyeY) with zero offsets;
					// otherwise it is eyeTo shifted by (-dTurn, -dFly).
					if (newTransform ){
						arIx = eyeX ;
						arIy = -eyeY ;
						Nfz = 0;
						Pfz = 0;
					}
					else{
						arIx = eyeTo .X ;
						arIy = eyeTo .Y ;
						Nfz = -dTurn ;
						Pfz = -dFly ;
					}
					//X axis
					arGrid [8].P =__Global .cqn(Convert .ToSingle (Nfz +arIx ),Convert .ToSingle (Pfz +arIy ),Convert .ToSingle (arZ ));
					arGrid [8].N =__Global .cqn(0,1,0);
					arGrid [8].Color = 0xFFFF0000 ;
					arGrid [9].P =__Global .cqn(Convert .ToSingle (Nfz +arIx +arAf ),Convert .ToSingle (Pfz +arIy ),Convert .ToSingle (arZ ));
					arGrid [9].N =__Global .cqn(0,1,0);
					arGrid [9].Color = 0xFFFF0000 ;
					//Y axis
					arGrid [10].P =__Global .cqn(Convert .ToSingle (Nfz +arIx ),Convert .ToSingle (Pfz +arIy ),Convert .ToSingle (arZ ));
					arGrid [10].N =__Global .cqn(0,1,0);
					arGrid [10].Color = 0xFF00FF00 ;
					arGrid [11].P =__Global .cqn(Convert .ToSingle (Nfz +arIx ),Convert .ToSingle (Pfz +arIy +arAf ),Convert .ToSingle (arZ ));
					arGrid [11].N =__Global .cqn(0,1,0);
					arGrid [11].Color = 0xFF00FF00 ;
					//Z axis
					arGrid [12].P =__Global .cqn(Convert .ToSingle (Nfz +arIx ),Convert .ToSingle (Pfz +arIy ),Convert .ToSingle (arZ ));
					arGrid [12].N =__Global .cqn(0,1,0);
					arGrid [12].Color = 0xFF0000FF ;
					arGrid [13].P =__Global .cqn(Convert .ToSingle (Nfz +arIx ),Convert .ToSingle (Pfz +arIy ),Convert .ToSingle (arZ +arAf ));
					arGrid [13].N =__Global .cqn(0,1,0);
					arGrid [13].Color = 0xFF0000FF ;

					//Flood surface
					Nfz = zScaleFactor *(flood .Level -zLevel )/zUnit ;
					// Converts transparency from percent to an alpha byte. Example: 40 gives
					// TruncS(102.0) = 102.
					flColor = (uint )LorlaRel .RTL .__Global .TruncS (flood .Transparency /100.0 *255.0 );
					// Colour components go to D3DCOLOR_ARGB in B, G, R order.
					flColor = (uint )LorlaRel.RTL.SharpDX.__Global.D3DCOLOR_ARGB((int)flColor,flood .Color .B ,flood .Color .G ,flood .Color .R );

					// Extends the quad past normExt by 1/50 of its size on each side. Example: an
					// X range of 0..100 gives a margin of 2, so the quad runs from -2 to 102.
					arIx = (normExt .XMax -normExt .XMin )/50;
					arIy = (normExt .YMax -normExt .YMin )/50;
					arGrid [14].P .X =Convert .ToSingle (normExt .XMin -arIx );
					arGrid [14].P .Y =Convert .ToSingle (normExt .YMin -arIy );
					arGrid [14].P .Z =Convert .ToSingle (Nfz );
					arGrid [14].Color =flColor ;
					arGrid [15].P .X =Convert .ToSingle (normExt .XMax +arIx );
					arGrid [15].P .Y =Convert .ToSingle (normExt .YMin -arIy );
					arGrid [15].P .Z =Convert .ToSingle (Nfz );
					arGrid [15].Color =flColor ;
					arGrid [16].P .X =Convert .ToSingle (normExt .XMin -arIx );
					arGrid [16].P .Y =Convert .ToSingle (normExt .YMax +arIy );
					arGrid [16].P .Z =Convert .ToSingle (Nfz );
					arGrid [16].Color =flColor ;
					arGrid [17].P .X =Convert .ToSingle (normExt .XMax +arIx );
					arGrid [17].P .Y =Convert .ToSingle (normExt .YMax +arIy );
					arGrid [17].P .Z =Convert .ToSingle (Nfz );
					arGrid [17].Color =flColor ;

					// Each corner's normal comes from a triangle of the corner and two of its
					// neighbours. The normals must be computed after all four positions are set.
					arGrid [14].N =triangleNormal (arGrid [16].P ,arGrid [14].P ,arGrid [15].P );
					arGrid [15].N =triangleNormal (arGrid [14].P ,arGrid [15].P ,arGrid [16].P );
					arGrid [16].N =triangleNormal (arGrid [17].P ,arGrid [16].P ,arGrid [15].P );
					arGrid [17].N =triangleNormal (arGrid [15].P ,arGrid [17].P ,arGrid [16].P );

					// The buffer is sized for all 18 vertices, whichever part is drawn.
					if (LorlaRel .RTL .SharpDX .IDirect3DDevice9Extender 
						.CreateVertexBuffer (e6J ,pointSize *sizeof (DRAROVEL_Renderer3DVertex ),
						Usage .Dynamic |Usage .WriteOnly ,
						VertexFormat .Position |VertexFormat .Normal |VertexFormat .Diffuse ,
						Pool .Default ,out pVertexBuffer ,null ) !=0 ){
						rv = unchecked((int )0x80004005) ;
						return  rv ;
					}
					if (LorlaRel .RTL .SharpDX .IDirect3DVertexBuffer9Extender 
						.Lock (pVertexBuffer ,0,0,out pDataStream ,LockFlags .None ) !=0 ){
						rv = unchecked((int )0x80004005) ;
						return  rv ;
					}
					// Writes the whole 18-element array, flood vertices included, in a single
					// pass.
					pDataStream .WriteRange <DRAROVEL_Renderer3DVertex >(arGrid );
					try {
						pVertexBuffer .Unlock ();
					}
					catch (Exception ){
						rv = unchecked((int )0x80004005) ;
						return  rv ;
					}
					e6J .SetStreamSource (0,pVertexBuffer ,0,sizeof (DRAROVEL_Renderer3DVertex ));
					LorlaRel .RTL .SharpDX .IDirect3DDevice9Extender .SetFVF (e6J ,VertexFormat .Position |
						VertexFormat .Normal|VertexFormat .Diffuse );
					e6J .SetTexture (0,null );

					// LineList with lineSize 7 draws seven segments from 14 vertices, indices
					// 0..13, so the arrow and all three axes go out in one call.
					if (_value && bArrow ){
						LorlaRel .RTL .SharpDX .IDirect3DDevice9Extender .DrawPrimitive (e6J ,PrimitiveType .LineList ,
							0,lineSize );
					}

					// TriangleStrip starting at vertex 14 with two primitives draws triangles
					// (14,15,16) and (15,16,17), which cover the quad. Alpha blending is enabled
					// only for this draw.
					if ((!_value )&& flood .Active ){
						e6J .SetRenderState (RenderState .AlphaBlendEnable ,true );
						e6J .SetRenderState <Blend >(RenderState .SourceBlend ,Blend .SourceAlpha );
						e6J .SetRenderState <Blend >(RenderState .DestinationBlend ,Blend .InverseSourceAlpha );
						e6J .SetRenderState <BlendOperation >(RenderState .BlendOperation ,BlendOperation .Add );
						LorlaRel .RTL .SharpDX .IDirect3DDevice9Extender .DrawPrimitive (e6J ,PrimitiveType .TriangleStrip ,
							14,2);
						blendOff ();
					}

					// The buffer is created and released on every call; nothing is kept between
					// frames.
					if (pVertexBuffer !=null ){
						object bufferTemp = pVertexBuffer;
						LorlaRel .RTL .__Global .ReleaseInterface (ref bufferTemp);
						pVertexBuffer= (VertexBuffer)bufferTemp;
					}
				} finally {
					e6J .EndScene ();
				}

				rv = 0;
				return  rv ;
			}

			/// <summary>
			/// Draws one frame of terrain. Returns 0 on success and 1 when BeginScene, SetTexture,
			/// SetFVF or EndScene throws.
			/// </summary>
			protected internal unsafe override int  doRender(uint _rows, bool _detail){int row =0, _from_row =0, to_row =0 ;
				bool do_detail = false ;
				int rv = 0 ;
				// A failure to begin the scene returns before any state is touched.
				try {
					e6J .BeginScene ();
					rv = 0;
				}
				catch (Exception ){
					rv = 1;
				}
				if (rv !=0 ){
					return  rv ;
				}
				// Picks the texture and records the choice in curTEX: 0 for L6Y when imageTexture
				// is off, 2 for C6W on a detail pass, and 1 for R6E otherwise. saveWTLBufT reads
				// curTEX to rebind the texture after drawing walls.
				if ((!imageTexture )){
					try {
						e6J .SetTexture (0,L6Y );
						rv = 0;
					}
					catch (Exception ){
						rv = 1;
					}
					curTEX = 0 ;
				}
				else {
					if (_detail ){
						try {
							e6J .SetTexture (0,C6W );
							rv = 0;
						}
						catch (Exception ){
							rv = 1;
						}
						curTEX = 2 ;
					}
					else {
						try {
							e6J .SetTexture (0,R6E );
							rv = 0;
						}
						catch (Exception ){
							rv = 1;
						}
						curTEX = 1 ;
					}
				}
				if (rv !=0 ){
					return  rv ;
				}
				// The vertex format here adds Texture1 to the position, normal and colour format
				// that northArrow uses.
				e6J .SetStreamSource (0,S6d ,0,sizeof (DRAROVEL_Renderer3DVertex ));
				try {
					LorlaRel .RTL .SharpDX .IDirect3DDevice9Extender .SetFVF (e6J ,VertexFormat .Position |
						VertexFormat .Normal |VertexFormat .Diffuse |VertexFormat .Texture1 );
					rv = 0;
				}
				catch (Exception ){
					rv = 1;
				}
				if (rv !=0 ){
					return  rv ;
				}
				_from_row = 0;
				// The row loop below is inclusive. Example: _rows 3 fills rows 0, 1, 2 and 3. A
				// detail pass instead runs from detWnd.Top+1 to detWnd.Bottom.
				to_row =(int )_rows ;
				if (_detail ){
					_from_row =detWnd .Top +1;
					to_row =detWnd .Bottom ;
					do_detail = true;
				}
				else {
					// A full pass takes its bounds from roughExtent and resets detWnd.
					xMin =roughExtent .XMin ;
					yMin =roughExtent .YMin ;
					xMax =roughExtent .XMax ;
					yMax =roughExtent .YMax ;
					detWnd =LorlaRel .RTL .__Global .Rect (vertexBufferSize ,vertexBufferSize ,0,0 );
					do_detail = false;
				}
				if (lightSwitch ){
					lightOn ();
				}
				else {
					lightOff ();
				}
				// Clears the per-frame markers before any row or tile is filled.
				firstRowFound = false;
				currentVL = null ;

				// Nothing is filled when both noDem and noImg are set. A prepared DEM mesh takes
				// the place of the per-row fill.
				if ((!(noDem ))|| (!(noImg ))){
					if (demMeshExists ){
						drawMeshTiles ();
					}
					else {
						for (row =_from_row ;row <=to_row ;row ++){
							fillVertexBuffer (row ,do_detail 
								);
						}
					}
				}

				try {
					e6J .EndScene ();
					rv = 0;
				}
				catch (Exception ){
					rv = 1;
				}
				return  rv ;
			}

			/// <summary>
			/// Flushes the wall triangle buffer wTLBufT into a wall mesh tile and empties its
			/// counts. Throws EGIS_Exception with code 5 when the tile cannot be added.
			/// </summary>
			protected internal override int  saveWTLBufT(){
				int rv = 0 ;
				// Invisible walls discard whatever was buffered.
				if (demWall ==DRAROVEL_Viewer3DDemWall .Invisible ){
					wTLBufT .NumObjects =0;
					wTLBufT .NumPoints =0;
					rv = 0;
					return  rv ;
				}
				if (wTLBufT .NumObjects ==0 ){
					rv = 0;
					return  rv ;
				}
				// Walls are added with L6Y bound; the texture recorded in curTEX is bound again
				// after the flush.
				if (L6Y !=null ){
					e6J .SetTexture (0,L6Y );
				}
				rv =addWallMeshTile (wTLBufT .NumObjects );
				if (rv !=0 ){
					// On failure it sets safeRendering and drops the buffer contents before
					// throwing. The code 0x8007000E is reported as "Out of memory".
					safeRendering = true;
					wTLBufT .NumPoints =0;
					wTLBufT .NumObjects =0;
					System .Array .Resize <DRAROVEL_Renderer3DVertex >(ref wTLBufT .TriLst,0);
					if (rv ==unchecked((int )0x8007000E) ){
						throw new EGIS_Exception (__Global ._rsrc (__Global .GIS_RS_ERR_3D_FAIL ),"Out of memory",
							5);
					}
					else {
						throw new EGIS_Exception (__Global ._rsrc (__Global .GIS_RS_ERR_3D_FAIL ),"saveWTLBufT",
							5);
					}
				}
				wTLBufT .NumPoints =0;
				wTLBufT .NumObjects =0;
				// With curTEX 0, L6Y stays bound, which already matches the choice made in
				// doRender.
				switch (curTEX ){
					case 1 :{
						e6J .SetTexture (0,R6E );
					break ;}
					case 2 :{
						e6J .SetTexture (0,C6W );
					break ;}
				}
				rv = 0;
				return  rv ;
			}

			/// <summary>
			/// Returns at once when _buf is empty. Otherwise it flushes vTLBufCR (when _part is
			/// true) or vTLBufCW (when false) into a vector mesh tile, records that tile's
			/// transparency, and then empties _buf.
			/// </summary>
			protected internal override int  saveVTLBufC(bool _part, ref DRAROVEL_Renderer3DColorTriangleListBuffer _buf){
				int rv = 0 ;
				if (_buf .NumObjects ==0 ){
					rv = 0;
					return  rv ;
				}
				// The _part branch uses C6m, the CR counter, transpInfo.PCTR and info kind 2, and
				// throws with code 3. The other branch uses B68, the CW counter, PCTW and kind 1,
				// and throws with code 4.
				if (_part ){
					rv =addVectMeshTileC (ref meshVectTilesCounterCR ,ref C6m ,ref vTLBufCR ,
						(uint )vTLBufCR .NumObjects );
					if (rv  !=0 ){
						safeRendering = true;
						vTLBufCR .NumPoints =0;
						vTLBufCR .NumObjects =0;
						System .Array .Resize <DRAROVEL_Renderer3DVertex >(ref vTLBufCR .TriLst ,0);
						if (rv  ==unchecked((int )0x8007000E) ){
							throw new EGIS_Exception (__Global ._rsrc (__Global .GIS_RS_ERR_3D_FAIL ),"Out of memory",
								3);
						}
						else {
							throw new EGIS_Exception 
								(__Global ._rsrc (__Global .GIS_RS_ERR_3D_FAIL ),"saveVTLBufC",3);
						}
					}
					// The transparency array is resized to the counter as addVectMeshTileC leaves
					// it, and its last slot gets the alpha of currentVL. Example: Transparency 50
					// gives TruncS(127.5) = 127.
					System .Array .Resize <uint >(ref transpInfo .PCTR ,meshVectTilesCounterCR );
					transpInfo .PCTR [meshVectTilesCounterCR -1 ]= (uint )LorlaRel .RTL .__Global 
						.TruncS (currentVL .Transparency /100.0 *255.0 );
					addVectorTilesInfo (2,meshVectTilesCounterCR -1 );
				}
				else {
					rv =addVectMeshTileC (ref meshVectTilesCounterCW ,ref B68 ,ref vTLBufCW ,
						(uint )vTLBufCW .NumObjects );
					if (rv  !=0 ){
						safeRendering = true;
						vTLBufCW .NumPoints =0;
						vTLBufCW .NumObjects =0;
						System .Array .Resize <DRAROVEL_Renderer3DVertex>(ref vTLBufCW .TriLst,0);
						if (rv ==unchecked((int )0x8007000E) ){
							throw new EGIS_Exception (__Global ._rsrc (__Global .GIS_RS_ERR_3D_FAIL ),"Out of memory",
								4);
						}
						else {
							throw new EGIS_Exception 
								(__Global ._rsrc (__Global .GIS_RS_ERR_3D_FAIL ),"saveVTLBufC",4);
						}
					}
					System .Array .Resize <uint >(ref transpInfo .PCTW ,meshVectTilesCounterCW );
					transpInfo .PCTW [meshVectTilesCounterCW -1 ]= (uint )LorlaRel .RTL .__Global 
						.TruncS (currentVL .Transparency /100.0 *255.0 );
					addVectorTilesInfo (1,meshVectTilesCounterCW -1 );
				}
				// _buf is emptied only after a successful flush; the failure paths throw before
				// reaching this point.
				_buf .NumPoints =0;
				_buf .NumObjects =0;
				System .Array .Resize <DRAROVEL_Renderer3DVertex >(ref _buf .TriLst ,0);
				rv = 0;
				return  rv ;
			}

			/// <summary>
			/// Rebuilds everything the scene draws. First a rough pass: extents, the overview
			/// texture and a grid for each DEM. Then, when preciseSwitch is on and checkExtent
			/// passes, a detail texture. Returns 0 or the error from loadTexture.
			/// </summary>
			protected internal override int  setD3D_Data(){
				int rv = 0 ;int curSize = 0 ;int texPPI =0;DRAROVEL_Bitmap imgBitmap =null ;
				int _stop_4 =0;int demIdx =0;DRAROVEL_Extent3D extent3D =new DRAROVEL_Extent3D ();
				double extent3dWidth = 0 ;double extent3dHeight = 0 ;double ppiVal = 0 ;int puiStop =0;
				// Returns 0 without doing any work while lockReadingData is 1.
				if (lockReadingData ==1 ){
					puiStop = 0;
					return  puiStop ;
				}
				rv = 0;//set default the return value
				// All previous tiles and buffers are released before any extent is recomputed.
				freeMeshStore ();

				//Set wall texture
				if (curDemSize >0 ){
					makeWallTexture ();
				}
				cutVectExtentV =getVectorExtent ();
				setNormExtent (false );
				mapExtent =retGisExtent ();
				traceExtent =mapExtent ;
				vectExtent =mapExtent ;
				if (mustAdjust ){
					cutVectExtentV =oLu (cutVectExtentV );
				}
				// Clamps each side of cutVectExtentV to exExtent before the result is copied into
				// Mub.
				if (cutVectExtentV .XMin <exExtent .XMin ){
					cutVectExtentV .XMin =exExtent .XMin ;
				}
				if (cutVectExtentV .XMax >exExtent .XMax ){
					cutVectExtentV .XMax =exExtent .XMax ;
				}
				if (cutVectExtentV .YMin <exExtent .YMin ){
					cutVectExtentV .YMin =exExtent .YMin ;
				}
				if (cutVectExtentV .YMax >exExtent .YMax ){
					cutVectExtentV .YMax =exExtent .YMax ;
				}
				Mub =cutVectExtentV ;
				roughExtent =scrExtent ;
				updateFrameSizes ();
				aLd (false );
				// The texture bitmap is square: printBmpImgSize when printing, otherwise the
				// larger of the two window dimensions.
				if (printBmpImgSize !=0 ){
					imgFrameSize =printBmpImgSize ;
				}
				else {
					imgFrameSize =LorlaRel .RTL .__Global .Max (windowWidth ,windowHeight );
				}

				if (imageTexture ){
					extent3D =GetVisibleExtent3D();
					extent3dWidth =extent3D .XMax -extent3D .XMin ;
					extent3dHeight =extent3D .YMax -extent3D .YMin ;
					// ppiVal is the larger side of the visible 3D extent divided by the larger
					// side of the map extent. Example for print: printBmpPPI 300 and ppiVal 0.5
					// give 150; with imgFrameSize 1000 and a largest printBmpOutSize side of 2000
					// this becomes 75.
					ppiVal = LorlaRel.RTL.__Global.Max(extent3dWidth, extent3dHeight) / LorlaRel.RTL.__Global.Max(mapExtent.XMax - mapExtent.XMin, mapExtent.YMax - mapExtent.YMin);
					if (printBmpImgSize !=0 ){
						texPPI = (int )LorlaRel .RTL .__Global .RoundS (printBmpPPI *ppiVal );
						texPPI = (int )LorlaRel.RTL.__Global.RoundS((texPPI *(double)((double)imgFrameSize/(double)LorlaRel.RTL.__Global.Max(printBmpOutSize.X, printBmpOutSize.Y))));
					}
					else {
						texPPI = (int )LorlaRel .RTL .__Global .RoundS (oGIS .PPI *ppiVal );
					}
					// Resolution never goes below 10.
					if (texPPI <10 ){
						texPPI = 10;
					}
					imgBitmap =new DRAROVEL_Bitmap (imgFrameSize ,imgFrameSize );
					// generalLock is 1 while the parent control draws into the bitmap. The finally
					// block frees the bitmap on every path, the early return included.
					try {
						generalLock = 1;
						oGIS .ViewerParent .ControlDrawTexture (imgBitmap ,mapExtent ,texPPI );
						generalLock = 0;
						rv =loadTexture (imgBitmap ,false);
						if (rv !=0 ){
							puiStop =rv ;
							return  puiStop ;
						}
					} finally {
						object bitmapTemp = imgBitmap;
						LorlaRel .RTL .__Global .FreeObject (ref bitmapTemp);
						imgBitmap = (DRAROVEL_Bitmap)bitmapTemp;
					}
				}
				init_arGrid (ref arGrid_r );
				if (curDemSize >0 ){
					_stop_4 = curDemSize -1;
					demIdx =0;
					// Visits demIdx 0..curDemSize-1; the increment of _stop_4 turns it into an
					// exclusive bound. arGrid_w is re-initialised before each grid read.
					if (demIdx <=_stop_4 ){
						_stop_4++;
						do {
							init_arGrid (ref arGrid_w );
							curDem [demIdx ].Lx .GetGrid (mapExtent ,arGrid_w );
							JLJ (curDem [demIdx ].Lx ,demIdx );
							demIdx++;
						}
						while (demIdx != _stop_4 );
					}
				}
				if (firstScene ){
					rangeExtent =GetVisibleExtent3D();
					setRangeExtent ();
					// Only on the first scene the offset becomes half the Z range, negated.
					// Example: Z from 100 to 300 gives -100.
					referencePointOffset =-(rangeExtent .ZMax -rangeExtent .ZMin )/2;
				}
				// Without preciseSwitch the method stops after the rough pass. Each return from
				// here on, including the final one, calls aLd(true) to pair with aLd(false) above.
				if (!preciseSwitch ){
					aLd (true );
					puiStop =rv ;
					return  puiStop ;
				}
				// Recomputes the extents for the detail pass; checkExtent can end the method here.
				setNormExtent (true );
				mapExtent =retGisExtent ();
				detailExtent =scrExtent ;
				if (!checkExtent ()){
					aLd (true );
					puiStop =rv ;
					return  puiStop ;
				}
				if (imageTexture ){
					curSize =imgFrameSize ;
					if (printBmpImgSize ==0 ){
						// The detail texture uses the same bitmap size, with resolution divided by
						// detailCoeff, and is loaded with the second argument true instead of
						// false.
						texPPI = (int )LorlaRel .RTL .__Global .RoundS (oGIS .PPI /detailCoeff );
					}
					else {
						texPPI = (int )LorlaRel .RTL .__Global .RoundS (printBmpPPI /detailCoeff );
						texPPI = (int )LorlaRel.RTL.__Global.RoundS((texPPI *(double)((double)imgFrameSize/(double)LorlaRel.RTL.__Global.Max(printBmpOutSize.X, printBmpOutSize.Y))));
					}
					imgBitmap =new DRAROVEL_Bitmap (curSize ,curSize );
					try {
						generalLock = 1;
						oGIS .ViewerParent .ControlDrawTexture (imgBitmap ,mapExtent ,texPPI );
						generalLock = 0;
						rv =loadTexture (imgBitmap ,true);
						if (rv !=0 ){
							puiStop =rv ;
							return  puiStop ;
						}
					} finally {
						object bitmapTemp = imgBitmap;
						LorlaRel .RTL .__Global .FreeObject (ref bitmapTemp);
						imgBitmap = (DRAROVEL_Bitmap)bitmapTemp;
					}
				}
				aLd (true );
				puiStop =rv ;
				return  puiStop ;
			}

			/// <summary>
			/// Frees the objects in every tile array up to its counter, shrinks the array to zero
			/// and zeroes the counter. It then resets the transparency arrays, the texture-tile
			/// tables, the roof buffers and the mesh flags, so the next setD3D_Data starts empty.
			/// </summary>
			protected internal override void  freeMeshStore(){
				int _stop_0 =0;int _stop_1 =0;
				int _stop_2 =0;int _stop_3 =0;int _stop_4 =0;
				int _stop_5 =0;int _stop_6 =0;int _stop_7 =0;int _stop_8 =0;
				int _stop_9 =0;int _stop_10 =0;int _stop_11 =0;_stop_0 =0;
				object vtlTemp;

				if (meshDemTilesCounter >0 ){
					// Each loop runs indices 0..counter-1: the stop value is counter-1, then
					// incremented, and the do-while exits when the index equals it. The counter>0
					// guard keeps the do-while from running once on an empty store. Example:
					// counter 3 frees slots 0, 1 and 2.
					_stop_9 = meshDemTilesCounter -1;_stop_0 =0;
					if (_stop_0 <=_stop_9 ){
						_stop_9++;
						do {
							vtlTemp = F6v [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							F6v[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_9 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref F6v,0);
					meshDemTilesCounter = 0;
				}
				if (meshWallTilesCounter >0 ){
					_stop_10 = meshWallTilesCounter -1;_stop_0 =0;
					if (_stop_0 <=_stop_10 ){
						_stop_10++;
						do {
							vtlTemp = V6s [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							V6s[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_10 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref V6s,0);
					meshWallTilesCounter = 0;
				}
				if (meshTinTilesCounterC >0 ){
					_stop_8 = meshTinTilesCounterC -1;_stop_0 =0;
					if (_stop_0 <=_stop_8 ){
						_stop_8++;
						do {
							vtlTemp = T6g [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							T6g[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_8 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref T6g,0);
					meshTinTilesCounterC = 0;
				}
				if (meshTinTilesCounterT >0 ){
					_stop_7 = meshTinTilesCounterT -1;_stop_0 =0;
					if (_stop_0 <=_stop_7 ){
						_stop_7++;
						do {
							vtlTemp = p6U [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							p6U[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_7 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref p6U,0);
					meshTinTilesCounterT = 0;
				}
				if (meshMPatchTilesCounterC >0 ){
					_stop_6 = meshMPatchTilesCounterC -1;_stop_0 =0;
					if (_stop_0 <=_stop_6 ){
						_stop_6++;
						do {
							vtlTemp = u60 [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							u60[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_6 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref u60,0);
					meshMPatchTilesCounterC = 0;
				}
				if (meshMPatchTilesCounterT >0 ){
					_stop_5 = meshMPatchTilesCounterT -1;_stop_0 =0;
					if (_stop_0 <=_stop_5 ){
						_stop_5++;
						do {
							vtlTemp = S63 [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							S63[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_5 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref S63,0);
					meshMPatchTilesCounterT = 0;
				}
				if (meshVectTilesCounterCR >0 ){
					_stop_4 = meshVectTilesCounterCR -1;_stop_0 =0;
					if (_stop_0 <=_stop_4 ){
						_stop_4++;
						do {
							vtlTemp = C6m [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							C6m[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_4 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref C6m,0);
					meshVectTilesCounterCR = 0;
				}
				if (meshVectTilesCounterCW >0 ){
					_stop_3 = meshVectTilesCounterCW -1;_stop_0 =0;
					if (_stop_0 <=_stop_3 ){
						_stop_3++;
						do {
							vtlTemp = B68 [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							B68[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_3 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref B68,0);
					meshVectTilesCounterCW = 0;
				}
				if (meshVectTilesCounterTR >0 ){
					_stop_2 = meshVectTilesCounterTR -1;_stop_0 = 0 ;
					if (_stop_0 <=_stop_2 ){
						_stop_2++;
						do {
							vtlTemp = O6B [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							O6B[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_2 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref O6B,0);
					meshVectTilesCounterTR = 0;
				}
				if (meshVectTilesCounterTW >0 ){
					_stop_1 = meshVectTilesCounterTW -1;_stop_0 =0;
					if (_stop_0 <=_stop_1 ){
						_stop_1++;
						do {
							vtlTemp = N6i [_stop_0];
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							N6i[_stop_0] = (DRAROVEL_Object)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_1 );
					}
					System .Array .Resize <DRAROVEL_Object>(ref N6i,0);
					meshVectTilesCounterTW = 0;
				}
				if (meshLineTilesCounter >0 ){
					_stop_11 = meshLineTilesCounter -1;_stop_0 =0;
					if (_stop_0 <=_stop_11 ){
						_stop_11++;
						do {
							// Line and point tiles hold plain vertex arrays, so each buffer is
							// only resized to zero.
							System .Array .Resize <DRAROVEL_Renderer3DVertex>(ref meshLineTiles [_stop_0 ].Buffer ,0);
							_stop_0++;
						}
						while (_stop_0 != _stop_11 );
					}
					System .Array .Resize <DRAROVEL_Renderer3DVectorTileInfo>(ref meshLineTiles ,0);
					meshLineTilesCounter = 0;
				}
				if (meshPointTilesCounter >0 ){
					_stop_11 = meshPointTilesCounter -1;_stop_0 =0;
					if (_stop_0 <=_stop_11 ){
						_stop_11++;
						do {
							System .Array .Resize <DRAROVEL_Renderer3DVertex>(ref meshPointTiles [_stop_0 ].Buffer ,0);
							_stop_0++;
						}
						while (_stop_0 != _stop_11 );
					}
					System .Array .Resize <DRAROVEL_Renderer3DVectorTileInfo>(ref meshPointTiles ,0);
					meshPointTilesCounter = 0;
				}
				if (bufSelInfoCounter >0 ){
					_stop_11 = bufSelInfoCounter -1;_stop_0 =0;
					if (_stop_0 <=_stop_11 ){
						_stop_11++;
						do {
							// Both lists in each selection entry are cleared before being passed
							// to FreeObject.
							arBufSelInfo [_stop_0 ].ShpInfo .Clear ();
							vtlTemp = arBufSelInfo [_stop_0 ].ShpInfo;
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							arBufSelInfo[_stop_0 ].ShpInfo = (LorlaRel.RTL.TList<DRAROVEL_Renderer3DShapeSelectionInfo>)vtlTemp;
							arBufSelInfo [_stop_0 ].SelIdx .Clear ();
							vtlTemp = arBufSelInfo [_stop_0 ].SelIdx;
							LorlaRel .RTL .__Global .FreeObject (ref vtlTemp);
							arBufSelInfo[_stop_0 ].SelIdx = (LorlaRel.RTL.TList<int>)vtlTemp;
							_stop_0++;
						}
						while (_stop_0 != _stop_11 );
					}
					System .Array .Resize <DRAROVEL_Renderer3DSelectionInfo>(ref arBufSelInfo,0);
					bufSelInfoCounter = 0;
				}
				if (vectorTilesInfoCounter >0 ){
					System .Array .Resize <DRAROVEL_Renderer3DTrackingLayerInfo>(ref arVectorTilesInfo ,0);
					vectorTilesInfoCounter = 0;
				}
				// The per-tile transparency arrays are emptied; saveVTLBufC grows PCTR and PCTW
				// again one slot per tile.
				System .Array .Resize <uint >(ref transpInfo .TCT ,0);
				System .Array .Resize <uint >(ref transpInfo .TTT ,0);
				System .Array .Resize <uint >(ref transpInfo .MPC ,0);
				System .Array .Resize <uint >(ref transpInfo .MPT ,0);
				System .Array .Resize <uint >(ref transpInfo .PCTR ,0);
				System .Array .Resize <uint >(ref transpInfo .PCTW ,0);
				System .Array .Resize <uint >(ref transpInfo .PTTR ,0);
				System .Array .Resize <uint >(ref transpInfo .PTTW ,0);
				System .Array .Resize <uint >(ref transpInfo .LT ,0);
				System .Array .Resize <uint >(ref transpInfo .PT ,0);
				System .Array .Resize <global ::SharpDX .Direct3D9 .Texture >(ref Jup ,0);
				// curVLlist is resized to curVLSize rather than emptied, and curVLListSize is set
				// to match.
				System .Array .Resize <int >(ref curVLlist ,curVLSize );
				curVLListSize = curVLSize ;
				T6a = null;
				K67 = null;
				// A subset index of -1 means no subset is current yet.
				curMeshSubset = -1;
				lastMeshSubsetR = -1;
				lastMeshSubsetW = -1;
				// Sizes K6j to the TR counter plus one, and the counter is 0 here, so the new
				// length is 1. The clearing loop starts at 0 when K6j is null or empty or its
				// first slot is non-empty, and at the old length otherwise. Example: an old length
				// of 3 with an empty first slot gives a start of 3, which is above 0, so nothing
				// is cleared.
				_stop_4 = meshVectTilesCounterTR +1;_stop_5 = 0 ;
				_stop_6 =0;_stop_7 =0;_stop_6 =0;
				if (K6j !=null ){
					_stop_7 =K6j .Length ;
				}
				if ((_stop_7 >0 ) && (!(K6j [ 0 ].Length ==0))){
					_stop_7 = 0;
				}
				System .Array .Resize <T_texTileInfo []>(ref K6j ,_stop_4 );
				_stop_10 =_stop_4 -1;
				_stop_5 =_stop_7 ;
				if (_stop_5 <=_stop_10 ){
					_stop_10++;
					do {
						System .Array .Resize <T_texTileInfo>(ref K6j [_stop_5 ],0);
						_stop_5++;
					}
					while (_stop_5 != _stop_10 );
				}
				// Same resize and clear for a6M, driven by the TW counter.
				_stop_4 =meshVectTilesCounterTW +1;_stop_5 =0;
				_stop_6 =0;_stop_7 =0;_stop_6 =0;
				if (a6M !=null ){
					_stop_7 =a6M .Length ;
				}
				if ((_stop_7 >0 ) && (!(a6M [0 ].Length ==0))){
					_stop_7 =0;
				}
				System .Array .Resize <T_texTileInfo []>(ref a6M ,_stop_4 );
				_stop_10 =_stop_4 -1;
				_stop_5 =_stop_7 ;
				if (_stop_5 <=_stop_10 ){
					_stop_10++;
					do {
						System .Array .Resize <T_texTileInfo>(ref a6M [_stop_5 ],0);
						_stop_5++;
					}
					while (_stop_5 != _stop_10 );
				}
				// Same again for q69, driven by the MPatch T counter.
				_stop_4 =meshMPatchTilesCounterT +1;_stop_5 =0;
				_stop_6 =0;_stop_7 =0;_stop_6 =0;
				if (q69 !=null ){
					_stop_7 =q69 .Length ;
				}
				if ((_stop_7 >0 ) && (!(q69 [0 ].Length ==0))){
					_stop_7 =0;
				}
				System .Array .Resize <T_texTileInfo []>(ref q69 ,_stop_4 );
				_stop_10 =_stop_4 -1;
				_stop_5 =_stop_7 ;
				if (_stop_5 <=_stop_10 ){
					_stop_10++;
					do {
						System .Array .Resize <T_texTileInfo>(ref q69 [_stop_5 ],0);
						_stop_5++;
					}
					while (_stop_5 != _stop_10 );
				}
				// The roof buffers restart as a single sub-array of initVideoVBSize floats, with
				// both counters at zero.
				mpatchSubsetCounter = -1;
				arVectPolyRoofCounterC = 0;
				System .Array .Resize <float []>(ref arVectPolyRoofC,1);
				System .Array .Resize <float >(ref arVectPolyRoofC [0 ],initVideoVBSize );
				arVectPolyRoofCounterT = 0;
				System .Array .Resize <float []>(ref arVectPolyRoofT ,1);
				System .Array .Resize <float >(ref arVectPolyRoofT [0 ],initVideoVBSize );
				releaseLabelInfo ();
				if (oTextureHelper !=null ){
					(oTextureHelper as Internal .qNb ).Muw();
				}
				// doRender uses the per-row fill until a DEM mesh is built again.
				demMeshExists = false;
				shpNo = 0;
			}
		}
	}
}
