using System ;
#if !JAVA
  using System.Drawing;
#endif
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.InteropServices ;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
	 abstract public partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable
	{

		protected internal   void addToTinBufT         (
			DRAROVEL_Renderer3DVertex _ptg1   ,
			DRAROVEL_Renderer3DVertex _ptg2   ,
			DRAROVEL_Renderer3DVertex _ptg3    
		)
		{
			
			if ( ( tinBufT.TriLst != null ? ((System.Array)tinBufT.TriLst).Length : 0 ) == 0 ) {
				System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufT.TriLst, initVideoVBSize ) ;	// alloc 
			}
			if ( tinBufT.NumPoints + 3 < (tinBufT.TriLst != null ? ((System.Array)tinBufT.TriLst).Length : 0)) {
				tinBufT.TriLst[tinBufT.NumPoints] = _ptg1 ;
				tinBufT.NumPoints = tinBufT.NumPoints + 1 ;
				tinBufT.TriLst[tinBufT.NumPoints] = _ptg2 ;
				tinBufT.NumPoints = tinBufT.NumPoints + 1 ;
				tinBufT.TriLst[tinBufT.NumPoints] = _ptg3 ;
				tinBufT.NumPoints = tinBufT.NumPoints + 1 ;
				tinBufT.NumObjects = tinBufT.NumObjects + 1 ;
				return ;
			}
			else {	// split the buffer
				DRAROVEL_Renderer3DVertex lptg1 = _ptg1 ;

				DRAROVEL_Renderer3DVertex lptg2 = _ptg2 ;

				DRAROVEL_Renderer3DVertex lptg3 = _ptg3 ;

				if ( safeRendering ) {
					saveTinBufT() ;
					System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufT.TriLst, initVideoVBSize ) ;	// alloc 
				}
				else {
					System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufT.TriLst, (tinBufT.TriLst != null ? ((System.Array)tinBufT.TriLst).Length : 0) + videoVBIncrement ) ;	// realloc
				}
				tinBufT.TriLst[tinBufT.NumPoints] = lptg1 ;
				tinBufT.NumPoints = tinBufT.NumPoints + 1 ;
				tinBufT.TriLst[tinBufT.NumPoints] = lptg2 ;
				tinBufT.NumPoints = tinBufT.NumPoints + 1 ;
				tinBufT.TriLst[tinBufT.NumPoints] = lptg3 ;
				tinBufT.NumPoints = tinBufT.NumPoints + 1 ;
				tinBufT.NumObjects = tinBufT.NumObjects + 1 ;
				return ;

            }


        }

		protected internal   void addToTinBufC         (
			DRAROVEL_Renderer3DVertex _ptg1   ,
			DRAROVEL_Renderer3DVertex _ptg2   ,
			DRAROVEL_Renderer3DVertex _ptg3    
		)
		{
			
			if ( ( tinBufC.TriLst != null ? ((System.Array)tinBufC.TriLst).Length : 0 ) == 0 ) {
				System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufC.TriLst, initVideoVBSize ) ;	// alloc 
			}
			if ( tinBufC.NumPoints + 3 < (tinBufC.TriLst != null ? ((System.Array)tinBufC.TriLst).Length : 0)) {
				tinBufC.TriLst[tinBufC.NumPoints] = _ptg1 ;
				tinBufC.NumPoints = tinBufC.NumPoints + 1 ;
				tinBufC.TriLst[tinBufC.NumPoints] = _ptg2 ;
				tinBufC.NumPoints = tinBufC.NumPoints + 1 ;
				tinBufC.TriLst[tinBufC.NumPoints] = _ptg3 ;
				tinBufC.NumPoints = tinBufC.NumPoints + 1 ;
				tinBufC.NumObjects = tinBufC.NumObjects + 1 ;
				return ;
			}
			else {	// split the buffer
				DRAROVEL_Renderer3DVertex lptg1 = _ptg1 ;

				DRAROVEL_Renderer3DVertex lptg2 = _ptg2 ;

				DRAROVEL_Renderer3DVertex lptg3 = _ptg3 ;

				if ( safeRendering ) {
					saveTinBufC() ;
					System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufC.TriLst, initVideoVBSize ) ;	// alloc 
				}
				else {
					System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufC.TriLst, (tinBufC.TriLst != null ? ((System.Array)tinBufC.TriLst).Length : 0) + videoVBIncrement ) ;	// realloc
				}
				tinBufC.TriLst[tinBufC.NumPoints] = lptg1 ;
				tinBufC.NumPoints = tinBufC.NumPoints + 1 ;
				tinBufC.TriLst[tinBufC.NumPoints] = lptg2 ;
				tinBufC.NumPoints = tinBufC.NumPoints + 1 ;
				tinBufC.TriLst[tinBufC.NumPoints] = lptg3 ;
				tinBufC.NumPoints = tinBufC.NumPoints + 1 ;
				tinBufC.NumObjects = tinBufC.NumObjects + 1 ;
				return ;

            }


        }

		protected internal   void addToMPatchBufC         (
			DRAROVEL_Renderer3DVertex _ptg1   ,
			DRAROVEL_Renderer3DVertex _ptg2   ,
			DRAROVEL_Renderer3DVertex _ptg3    
		)
		{
			
			if ( ( mpatchBufC.TriLst != null ? ((System.Array)mpatchBufC.TriLst).Length : 0 ) == 0 ) {
				System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref mpatchBufC.TriLst, initVideoVBSize ) ;	// alloc 
			}
			if ( mpatchBufC.NumPoints + 3 < (mpatchBufC.TriLst != null ? ((System.Array)mpatchBufC.TriLst).Length : 0)) {
				mpatchBufC.TriLst[mpatchBufC.NumPoints] = _ptg1 ;
				mpatchBufC.NumPoints = mpatchBufC.NumPoints + 1 ;
				mpatchBufC.TriLst[mpatchBufC.NumPoints] = _ptg2 ;
				mpatchBufC.NumPoints = mpatchBufC.NumPoints + 1 ;
				mpatchBufC.TriLst[mpatchBufC.NumPoints] = _ptg3 ;
				mpatchBufC.NumPoints = mpatchBufC.NumPoints + 1 ;
				mpatchBufC.NumObjects = mpatchBufC.NumObjects + 1 ;
				return ;
			}
			else {	// split the buffer
				DRAROVEL_Renderer3DVertex lptg1 = _ptg1 ;

				DRAROVEL_Renderer3DVertex lptg2 = _ptg2 ;

				DRAROVEL_Renderer3DVertex lptg3 = _ptg3 ;

				if ( safeRendering || (mpatchBufC.TriLst != null ? ((System.Array)mpatchBufC.TriLst).Length : 0) >= maxVertexBufferSize  ) {
					saveMPatchBufC() ;
					System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref mpatchBufC.TriLst, initVideoVBSize ) ;	// alloc 
				}
				else {
					System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref mpatchBufC.TriLst, (mpatchBufC.TriLst != null ? ((System.Array)mpatchBufC.TriLst).Length : 0) + videoVBIncrement ) ;	// realloc
				}
				mpatchBufC.TriLst[mpatchBufC.NumPoints] = lptg1 ;
				mpatchBufC.NumPoints = mpatchBufC.NumPoints + 1 ;
				mpatchBufC.TriLst[mpatchBufC.NumPoints] = lptg2 ;
				mpatchBufC.NumPoints = mpatchBufC.NumPoints + 1 ;
				mpatchBufC.TriLst[mpatchBufC.NumPoints] = lptg3 ;
				mpatchBufC.NumPoints = mpatchBufC.NumPoints + 1 ;
				mpatchBufC.NumObjects = mpatchBufC.NumObjects + 1 ;
				return ;

            }


        }

		protected internal   virtual int saveTinBufT         (
		 )
		{
  
			DRAROVEL_Renderer3DAbstract lcore__ = this;


			int result;

			if ( tinBufT.NumObjects == 0 ) {
			result = 0; 
				return result ;
			}
			result = addTinMeshTileT( tinBufT.NumObjects ) ;
			if ( result != 0 ) {
				safeRendering = true ;
				tinBufT.NumPoints = 0 ;
				tinBufT.NumObjects = 0 ;
				System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufT.TriLst, 0 ) ;	// free
				if ( result == unchecked( (int)0x8007000E ) || result == 1285 ) {
					throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_3D_FAIL), "Out of memory", 6);
				}
				else {
					throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_3D_FAIL), "saveTinBufT", 6);
				}
			}
			
			lcore__.fillBufferInfoEntry(8, 0, 0, lcore__.extractColorFromShape(8)) ;

			tinBufT.NumPoints = 0 ;
			tinBufT.NumObjects = 0 ;
			System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufT.TriLst, 0 ) ;	// free
			lcore__.addVectorTilesInfo(
				8,
				meshTinTilesCounterT - 1
			);
		result = 0; 
			return result ;
		}

		protected internal   int saveTinBufC         (
		 )
		{
  
			DRAROVEL_Renderer3DAbstract lcore__ = this;


			int result;

			if ( tinBufC.NumObjects == 0 ) {
			result = 0; 
				return result ;
			}
			result = addTinMeshTileC( tinBufC.NumObjects ) ;
			if ( result != 0 ) {
				safeRendering = true ;
				tinBufC.NumPoints = 0 ;
				tinBufC.NumObjects = 0 ;
				System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufC.TriLst, 0 ) ;	// free
				if ( result == unchecked( (int)0x8007000E ) || result == 1285 ) {
					throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_3D_FAIL), "Out of memory", 7);
				}
				else {
					throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_3D_FAIL), "saveTinBufC", 7);
				}
			}
			
			lcore__.fillBufferInfoEntry(7, 0, 0, lcore__.extractColorFromShape(7)) ;

			tinBufC.NumPoints = 0 ;
			tinBufC.NumObjects = 0 ;
			System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref tinBufC.TriLst, 0 ) ;	// free
			lcore__.addVectorTilesInfo(
				7,
				meshTinTilesCounterC - 1
			);
		result = 0; 
			return result ;
		}
		protected internal   void makeVerticalWall         (
			ref DRAROVEL_Renderer3DVertex _ptg1   ,
			ref DRAROVEL_Renderer3DVertex _ptg2   ,
			int _side    
		)
		{
			DRAROVEL_Renderer3DVertex ptg3 ;

			DRAROVEL_Renderer3DAbstract lcore__ = this;


			if ( demWall == DRAROVEL_Viewer3DDemWall.Invisible ) {
				return ;
			}
			ptg3 = _ptg2 ;
			ptg3.P.Z = defaultZ ;
			ptg3.Tu = 0.5f ;
			ptg3.Tv = 0 ;
			_ptg1.Tu = 0.5f ;
			_ptg1.Tv = lcore__.getTvValue(_ptg1.P.Z);
			_ptg2.Tu = 0.5f ;
			_ptg2.Tv = lcore__.getTvValue(_ptg2.P.Z);
			if ( demWall == DRAROVEL_Viewer3DDemWall.Solid ) {
				lcore__.changeWallTexture( ref _ptg1 , ref _ptg2 , ref ptg3 ) ;
			}
			switch (_side)
			{
				case 0:
					lcore__.setDemWallNormals(
						ref ptg3,
						ref _ptg2,
						ref _ptg1
					);
					addToWTLBufT(
						ptg3,
						_ptg2,
						_ptg1
					) ;
					break ;
				case 1:
					lcore__.setDemWallNormals(
						ref _ptg1,
						ref _ptg2,
						ref ptg3
					);
					addToWTLBufT(
						_ptg1,
						_ptg2,
						ptg3
					) ;
					break ;
				case 2:
					lcore__.setDemWallNormals(
						ref ptg3,
						ref _ptg2,
						ref _ptg1
					);
					addToWTLBufT(
						ptg3,
						_ptg2,
						_ptg1
					) ;
					break ;
				case 3:
					lcore__.setDemWallNormals(
						ref _ptg1,
						ref _ptg2,
						ref ptg3
					);
					addToWTLBufT(
						_ptg1,
						_ptg2,
						ptg3
					) ;
					break ;
			}

			_ptg2 = _ptg1 ;
			_ptg2.P.Z = defaultZ ;
			_ptg2.Tv = 0 ;
			switch (_side)
			{
				case 0:
					lcore__.setDemWallNormals(
						ref ptg3,
						ref _ptg1,
						ref _ptg2
					);
					addToWTLBufT(
						ptg3,
						_ptg1,
						_ptg2
					) ;
					break ;
				case 1:
					lcore__.setDemWallNormals(
						ref _ptg2,
						ref _ptg1,
						ref ptg3
					);
					addToWTLBufT(
						_ptg2,
						_ptg1,
						ptg3
					) ;
					break ;
				case 2:
					lcore__.setDemWallNormals(
						ref ptg3,
						ref _ptg1,
						ref _ptg2
					);
					addToWTLBufT(
						ptg3,
						_ptg1,
						_ptg2
					) ;
					break ;
				case 3:
					lcore__.setDemWallNormals(
						ref _ptg2,
						ref _ptg1,
						ref ptg3
					);
					addToWTLBufT(
						_ptg2,
						_ptg1,
						ptg3
					) ;
					break ;
			}
		}
		protected internal   float getTvValue         (
			 double _z    
		)
		{
			double ll = 0.0 ; 

			float result;

			if ( MHK == 0 ) {
			result = 0.5f ; 
				return result ;
			}
			ll = _z * zUnit + zLevel ;
			result = ( float )( ( ll - zLevelMin ) / MHK ) ;
			if ( zScaleFactor != 0 ) {
				result = ( float )( result / zScaleFactor ) ;
			}
			else {
				result = ( float )( result / 0.001 ) ;
			}
			return result ;
		}

		protected internal   void changeWallTexture         (
			ref DRAROVEL_Renderer3DVertex _p1   ,
			ref DRAROVEL_Renderer3DVertex _p2   ,
			ref DRAROVEL_Renderer3DVertex _p3    
		)
		{
			_p1.Tu = (float)(0.1) ;
			_p2.Tu = (float)(0.1) ;
			_p3.Tu = (float)(0.1) ;
		}

		protected internal   void setDemWallNormals         (
			ref DRAROVEL_Renderer3DVertex _ptg1   ,
			ref DRAROVEL_Renderer3DVertex _ptg2   ,
			ref DRAROVEL_Renderer3DVertex _ptg3    
		)
		{
			global::SharpDX.Vector3 lp1 ;
			global::SharpDX.Vector3 lp2 ;
			global::SharpDX.Vector3 lp3 ;

			lp1.X = _ptg1.P.X ;
			lp1.Y = _ptg1.P.Y ;
			lp1.Z = _ptg1.P.Z ;
			lp2.X = _ptg2.P.X ;
			lp2.Y = _ptg2.P.Y ;
			lp2.Z = _ptg2.P.Z ;
			lp3.X = _ptg3.P.X ;
			lp3.Y = _ptg3.P.Y ;
			lp3.Z = _ptg3.P.Z ;
			_ptg1.N = triangleNormal( lp3 , lp1 , lp2 ) ;
			_ptg2.N = triangleNormal( lp1 , lp2 , lp3 ) ;
			_ptg3.N = triangleNormal( lp2 , lp3 , lp1 ) ;
		}

		protected internal   void fillBufferInfoEntry         (
			sbyte _buftype   ,
			long _shpid   ,
			int _part   ,
			DRAROVEL_Color _cl    
		)
		{
			int nt = 0 ;

			BufferInfoFrame lo ;
			lo = new BufferInfoFrame() ;lo.dn = this;
			lo._buftype = _buftype ;
			lo._shpid = _shpid ;
			lo._part = _part ;

			nt = AHW( ref lo ) ;
			switch ( lo._buftype ) {
				case 1 :
					uHE( ref lo, nt, meshVectTilesCounterCW, vTLBufCW.NumPoints, _cl ) ;
					break ;
				case 2 :
					uHE( ref lo, nt, meshVectTilesCounterCR, vTLBufCR.NumPoints, _cl ) ;
					break ;
				case 3 :
					uHE( ref lo, nt, meshVectTilesCounterTW, vTLBufTW.NumPoints, _cl ) ;
					break ;
				case 4 :
					uHE( ref lo, nt, meshVectTilesCounterTR, vTLBufTR.NumPoints, _cl ) ;
					break ;
				case 5 :
					uHE( ref lo, nt, meshDemTilesCounter - 1, getDemBufSize( meshDemTilesCounter - 1 ), _cl ) ;
					break ;
				case 6 :
					uHE( ref lo, nt, meshWallTilesCounter - 1, getWallBufSize( meshWallTilesCounter - 1 ), _cl ) ;
					break ;
				case 7 :
					uHE( ref lo, nt, meshTinTilesCounterC, tinBufC.NumPoints, _cl ) ;
					break ;
				case 8 :
					uHE( ref lo, nt, meshTinTilesCounterT, tinBufT.NumPoints, _cl ) ;
					break ;
				case 9 :
					uHE( ref lo, nt, meshMPatchTilesCounterC, mpatchBufC.NumPoints, _cl ) ;
					break ;
				case 10 :
					uHE( ref lo, nt, meshMPatchTilesCounterT, mpatchBufT.NumPoints, _cl ) ;
					break ;
				case 11 :
					uHE( ref lo, nt, meshLineTilesCounter, wPLBuf.NumPoints, _cl ) ;
					break ;
				case 12 :
					uHE( ref lo, nt, meshPointTilesCounter, wPBuf.NumObjects, _cl ) ;
					break ;
			}
		}

		protected internal   DRAROVEL_Color extractColorFromShape         (
			 sbyte _buftype    
		)
		{
			DRAROVEL_Color result = default(DRAROVEL_Color);


			DRAROVEL_Color cl0 ;

			DRAROVEL_Shape shp = null ;

			DRAROVEL_ParamsSectionVector ls ;

			shp = currentSHP ;
			if ( shp == null ) {
				return result ;
			}
			cl0 = DRAROVEL_Color.FromARGB( ( byte )(255 ), ( byte )(255 ), ( byte )(255 ), ( byte )(255 ) ) ;
			ls = currentSHP.Params ;
			switch (_buftype)
			{
				case 1 :
				case 3 :
					switch (shp.ShapeType)
					{
						case DRAROVEL_ShapeType.Point :
							result = ls.Marker.OutlineColor ;
							break ;
						case DRAROVEL_ShapeType.MultiPoint :
							result = ls.Marker.OutlineColor ;
							break ;
						case DRAROVEL_ShapeType.Arc :
							result = ls.Line.OutlineColor ;
							break ;
						case DRAROVEL_ShapeType.Polygon :
							result = ls.Area.OutlineColor ;
							break ;
					}
					break ;
				case 2 :
				case 4 :
				case 7 :
				case 8 :
				case 11 :
					switch (shp.ShapeType)
					{
						case DRAROVEL_ShapeType.Point :
							result = ls.Marker.Color ;
							break ;
						case DRAROVEL_ShapeType.MultiPoint :
							result = ls.Marker.Color ;
							break ;
						case DRAROVEL_ShapeType.Arc :
							result = ls.Line.Color ;
							break ;
						case DRAROVEL_ShapeType.Polygon :
							result = ls.Area.Color ;
							break ;
					}
					break ;
				case 9 :
				case 10 :
					switch (shp.ShapeType)
					{
						case DRAROVEL_ShapeType.Arc :
							result = ls.Line.Color ;
							break ;
						case DRAROVEL_ShapeType.Point :
							result = ls.Marker.Color ;
							break ;
						case DRAROVEL_ShapeType.MultiPoint :
							result = ls.Marker.Color ;
							break ;
						default :
							result = ls.Area.Color ;
							break ;
					}
					break ;
				case 12 :
					result = DRAROVEL_Color.FromARGB( ( byte )(255 ), ( byte )(255 ), ( byte )(255 ), ( byte )(255 ) ) ;
					break ;
				default :
					result = cl0 ;
					break ;
			}

			return result ;
		}

		protected internal   bool checkReRender          (
		 )
		{
			double ld = 0.0 ;

			bool result = false ;
			ld = 0.25 ;
			result = true ;
			if ( !bMustReRender ) {
				if ( bFastMode ) {
					result = false;
					return result ;
				}
				if ( LorlaRel.RTL.__Global.Abs( lastRadius - dRadius ) <= ( ld * dRadius ) &&
					LorlaRel.RTL.__Global.Abs( lastTurn - dTurn ) <= ( ld * wndXSize ) &&
					LorlaRel.RTL.__Global.Abs( lastFly - dFly ) <= ( ld * wndXSize ) ) {
					if ( lastScaleZ == zFactor ) {
						result = false;
						return result ;
					}
				}
				lastRadius = dRadius ;
				lastTurn = dTurn ;
				lastFly = dFly ;
				lastScaleZ = zFactor ;
			}
			return result ;
		}

		protected internal   void doCallBackTin         (
			DRAROVEL_Shape _shp   ,
			ref  bool _abort    
		)
		{
			DRAROVEL_Renderer3DAbstract vi = this ;

			DRAROVEL_Point3D cp = default(DRAROVEL_Point3D) ;

			TinCallbackFrame bv ;
			DRAROVEL_ShapeType lp0 = default(DRAROVEL_ShapeType);
			uint lu1 ;
			DRAROVEL_Renderer3DVertex lv2 = default(DRAROVEL_Renderer3DVertex);
			DRAROVEL_Color lc3 ;
			byte lb4 ;
			byte lb5 ;
			byte lb7 ;
			DRAROVEL_Extent le0 ;
			int li1 ;
			int li2 ;
			int li3 ;
			int li8 ;
			DRAROVEL_Extent le1 ;
			uint i9 ;
			double ld0 ;
			double ld1 ;
			double ld2 ;
			double ld3 ;
			double ld4 ;
			double ld5 ;
			double ld6 ;
			double ld7 ;
			double ld8 ;
			bv = new TinCallbackFrame() ;bv.dp = this;

			currentSHP = _shp ;
			System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref bv.cbuffer, 3 ) ;	// alloc 
			System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref bv.tbuffer, 3 ) ;	// alloc 
			lp0 = _shp.ShapeType ;
			if ( lp0 == DRAROVEL_ShapeType.Polygon ) {
				System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref bv.cbuffer, 3 ) ;	// alloc 
				System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref bv.tbuffer, 3 ) ;	// alloc 
				if ( _shp.IsSelected ) {
					lc3 = oGIS.SelectionGisColor ;
				}
				else {
					lc3 = _shp.Params.Area.Color ;
				}
				if ( currentML != null ) {
					i9 = ( uint )(LorlaRel.RTL.__Global.TruncS(currentML.Transparency / 100.0 * 255.0));
					if ( !_abort ) {
						cp = _shp.GetPoint3D( 0, 2 ) ;
						ld0 = cp.X ;
						cp = _shp.GetPoint3D( 0, 0 ) ;
						ld1 = ld0 - cp.X ;
						cp = _shp.GetPoint3D( 0, 1 ) ;
						ld2 = cp.Y ;
						cp = _shp.GetPoint3D( 0, 0 ) ;
						ld3 = ld2 - cp.Y ;
						cp = _shp.GetPoint3D( 0, 0 ) ;
						ld4 = cp.X ;
						cp = _shp.GetPoint3D( 0, 0 ) ;
						ld5 = cp.Y ;
					}
					else {
						le0 = currentML.ProjectedExtent ;
						ld0 = le0.XMax ;
						le1 = currentML.ProjectedExtent ;
						ld1 = ld0 - le1.XMin ;
						le0 = currentML.ProjectedExtent ;
						ld2 = le0.YMax ;
						le1 = currentML.ProjectedExtent ;
						ld3 = ld2 - le1.YMin ;
						le0 = currentML.ProjectedExtent ;
						ld4 = le0.XMin ;
						le0 = currentML.ProjectedExtent ;
						ld5 = le0.YMin ;
					}
				}
				else {
					i9 = ( uint )(LorlaRel.RTL.__Global.TruncS(currentVL.Transparency / 100.0 * 255.0));
					le0 = currentVL.ProjectedExtent ;
					ld0 = le0.XMax ;
					le1 = currentVL.ProjectedExtent ;
					ld1 = ld0 - le1.XMin ;
					le0 = currentVL.ProjectedExtent ;
					ld2 = le0.YMax ;
					le1 = currentVL.ProjectedExtent ;
					ld3 = ld2 - le1.YMin ;
					le0 = currentVL.ProjectedExtent ;
					ld4 = le0.XMin ;
					le0 = currentVL.ProjectedExtent ;
					ld5 = le0.YMin ;
				}
				lb4 = lc3.R ;
				lb5 = lc3.G ;
				lb7 = lc3.B ;
				if ( renderer3D == 2 ) {
					lu1 = vi.color2ARGB( i9, lb7, lb5, lb4 );
				}
				else {
					lu1 = vi.color2ARGB( i9, lb4, lb5, lb7 );
				}
				li8 = _shp.GetNumParts() - 1 ;
				_shp.Lock( DRAROVEL_Lock.Projection ) ;
				for ( li1 = 0 ; li1 <= li8 ; li1 ++ ) {
					li3 = _shp.GetPartSize( li1 ) - 1 ;
					for ( li2 = 0 ; li2 <= li3 ; li2 ++ ) {
						if ( li2 > 2 ) {
							break ;	// must be triangle
						}
						cp = _shp.GetPoint3D( li1, li2 ) ;
						if ( ( cp.M < -1e30 ) || ( cp.M > 1e30 ) ) {
							cp.M = 0 ;
						}
						if ( ( cp.Z < -1e30 ) || ( cp.Z > 1e30 ) ) {
							cp.Z = 0 ;
						}
						ld6 = cp.Z ;
						if ( bIgnoreEllipsoidHeight ) {
							cp.Z = ld6 ;
						}
						cp.Z = cp.Z * _shp.Params.ScaleZ + _shp.Params.FalseZ ;
						ld7 = ( vectExtent.XMax - cp.X ) / ( vectExtent.XMax - vectExtent.XMin ) ;
						ld8 = ( vectExtent.YMax - cp.Y ) / ( vectExtent.YMax - vectExtent.YMin ) ;
						lv2.P.X = ( float )(roughExtent.XMax - ld7 * ( roughExtent.XMax - roughExtent.XMin ));
						lv2.P.Y = ( float )(roughExtent.YMin + ld8 * ( roughExtent.YMax - roughExtent.YMin ));
						if ( renderer3D != 1 ) {
							lv2.P.Y = - lv2.P.Y ;
						}
						lv2.P.Z = ( float )(projFactor * ( cp.Z - zLevel ) / zUnit);
						lv2.P.Z = ( float )(lv2.P.Z * zFactor);
						lv2.N = __Global.xvBuilder(( float )(0.0F ), ( float )(1.0F ), ( float )(0.0F )) ;
						lv2.Color = lu1 ;
						if ( tinBmp ) {
							bv.tbuffer[li2].P = lv2.P ;
							bv.tbuffer[li2].N = lv2.N ;
							bv.tbuffer[li2].Color = lv2.Color ;
							bv.tbuffer[li2].Tu = ( float )((cp.X - ld4) / ld1);
							if ( renderer3D == 1 ) {
								bv.tbuffer[li2].Tv = ( float )((1 - (cp.Y - ld5) / ld3));
							}
							else {
								bv.tbuffer[li2].Tv = ( float )((1 - (cp.Y - ld5) / ld3));
							}
						}
						else {
							bv.cbuffer[li2] = lv2 ;
						}
					}
					VHY(ref bv);
				}
				_shp.Unlock() ;
			}
		}

		protected internal   bool isTinLayer         (
			 )
		{
			int li0 ;
			int li2 ;
			int li3 ;
			DRAROVEL_Shape ls4 = null ;
			DRAROVEL_Point3D cp0 ;
			DRAROVEL_Point3D cp1 ;
			bool lb5 = false ;
			bool lb6 = false ;
			
			bool result = true;

			lb5 = true ;
			lb6 = true ;
			if ( ( currentVL.DefaultShapeType != DRAROVEL_ShapeType.Polygon ) && ( ( 32 & ( int )(currentVL.SupportedShapes) ) == 0 ) ) {
				result = false ;
				return result ;
			}
			ls4 = currentVL.FindFirst() ;
			if ( ls4 == null ) {
				result = false ;
				return result ;
			}
			if ( ls4.ShapeType != DRAROVEL_ShapeType.Polygon ) {
				result = false ;
				return result ;
			}
			while (ls4 != null) {
				li3 = ls4.GetNumParts() - 1 ;
				for ( li0 = 0 ; li0 <= li3 ; li0 ++ ) {
					li2 = ls4.GetPartSize( li0 ) ;
					cp0 = ls4.GetPoint3D( li0, 0 ) ;
					switch (li2)
					{
						case 3 :
							cp1 = ls4.GetPoint3D( li0, 2 );
							break ;
						case 4 :
							cp1 = ls4.GetPoint3D( li0, 3 );
							if ( cp0.X != cp1.X || cp0.Y != cp1.Y || cp0.Z != cp1.Z ) {
								result = false;
								return result ;
							}
							break ;
						default :
							result = false;
							return result ;
					}
					if ( ( cp0.M != 0 ) || ( ls4.Params.FalseM != 0 ) ) {
						result = false;
						return result ;
					}
					if ( cp0.Z != cp1.Z ) {
						lb6 = false ;
					}
				}
				if ( !result ) {
					break ;
				}

				ls4 = currentVL.FindNext() ;
			}
			if ( !result ) {
				if ( lb5 && !lb6 ) {
					result = true ;
				}
			}
			return result ;
		}

		protected internal   void addNewPolyRoofRow      (
			 )
		{
			int li0 ;
			int li1 ;

			if ( arVectPolyRoofCounterC > 0 ) {
				li0 = (arVectPolyRoofC != null ? ((System.Array)arVectPolyRoofC).Length : 0) - 1 ;
				li1 = li0 + 1 ;
				System.Array.Resize<float[]>(ref arVectPolyRoofC, li1 + 1);
				System.Array.Resize<float>( ref arVectPolyRoofC[li1], videoVertexBufferSize ) ;	// alloc 
			}
			if ( arVectPolyRoofCounterT > 0 ) {
				li0 = (arVectPolyRoofT != null ? ((System.Array)arVectPolyRoofT).Length : 0) - 1 ;
				li1 = li0 + 1 ;
				System.Array.Resize<float[]>(ref arVectPolyRoofT, li1 + 1);
				System.Array.Resize<float>( ref arVectPolyRoofT[li1], videoVertexBufferSize ) ;	// alloc 
			}
		}

		protected internal   bool isShpVisible           (
             DRAROVEL_Extent3D _ext, ref int _size
        )
        {
            double ld0 ;

            DRAROVEL_Point lp1 = default(DRAROVEL_Point);
            bool result = default(bool);
            ld0 = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _ext.XMax - _ext.XMin ) + LorlaRel.RTL.__Global.Sqr( _ext.YMax - _ext.YMin ) + LorlaRel.RTL.__Global.Sqr( _ext.ZMax - _ext.ZMin ) ) ;
            if ( oGIS.CS.EPSG == currentVL.CS.EPSG ) {
                lp1 = GetPixelSize() ;
                _size = ( int )(LorlaRel.RTL.__Global.TruncS(ld0 / lp1.X));
            }
            else {
                _size = ( int )(LorlaRel.RTL.__Global.TruncS(windowWidth * ld0 / ( cutVectExtentL.XMax - cutVectExtentL.XMin )));
            }
            if ( _size >= iVectorSmartSize ) {
                result = true;
            }
            else {
                result = false;
            }
            return result ;
        }

		protected internal   DRAROVEL_Shape doSimplify       (
			DRAROVEL_Shape _shp
		)
		{
			DRAROVEL_Renderer3DAbstract vi = this;

			DRAROVEL_Shape ls0;
			int li2;
			DRAROVEL_Topology lt1;
			DRAROVEL_Shape result = default(DRAROVEL_Shape);

			if (!bVectorSimplification) {
				result = _shp;
				if (!vi.checkGeometrySize(result)) {
					result = null;
				}
				return result;
			}
			ls0 = vi.doSimplify1(_shp);
			li2 = 0;
			if (ls0 != null) {
				while (!vi.checkGeometrySize(ls0)) {
					iVectorSmartSize = iVectorSmartSize + 1;
					ls0 = vi.doSimplify2(_shp);
					if (ls0 == null) {
						result = null;
						return result;
					}
					li2 = li2 + 1;
					if (li2 > 5) {
						result = null;
						return result;
					}
				}
			}

			if ( ls0 != null ) {
				lt1 = new DRAROVEL_Topology() ;
				try
				{
					lt1.FixShape( ls0 ) ;
				}
				finally
				{
					object __temp_object__ = lt1 ;
					LorlaRel.RTL.__Global.FreeObject(ref __temp_object__) ;
					lt1 = (DRAROVEL_Topology)__temp_object__ ;
				}
			}
			result = ls0 ;
			return result;
		}

		protected internal   DRAROVEL_Shape doSimplify1      (
			DRAROVEL_Shape _shp
		)
		{
			DRAROVEL_Shape ls0 = null ,
						ls1 = null ;


			DRAROVEL_Extent le0 ;

			double ld1 = 0.0 ,
						ld2 = 0.0 ;


			DRAROVEL_Shape result = default(DRAROVEL_Shape);

			if ( _shp == null ) {
				result = null ;
				return result ;
			}
			if ( ( _shp.ShapeType != DRAROVEL_ShapeType.Arc ) && ( _shp.ShapeType != DRAROVEL_ShapeType.Polygon ) ) {
				result = _shp ;
				return result ;
			}
			le0 = _shp.ProjectedExtent ;
			ld1 = LorlaRel.RTL.__Global.Sqrt( ( le0.XMax - le0.XMin ) * ( le0.XMax - le0.XMin ) + ( le0.YMax - le0.YMin ) * ( le0.YMax - le0.YMin ) );
			ld2 = ld1 * 0.001 ;
			ls1 = _shp.Simplify( ld2, true ) ;
			if ( ls1 != null ) {
				ls0 = _shp.CreateCopy() ;
				ls0.Reset() ;
				ls0.CopyGeometry( ls1 ) ;
				object __temp_object__ = ls1 ;
				LorlaRel.RTL.__Global.FreeObject(ref __temp_object__) ;
				ls1 = (DRAROVEL_Shape)__temp_object__ ;
				result = ls0 ;
			}
			else {
				result = null ;
			}
			return result ;
		}
	}
}
#pragma warning restore 1591
