using LorlaRel.RENNORIX.Internal;
using System;
using LorlaRel.RTL;

namespace Internal
{
	/*
	* Builds contour lines from grid rows.
	*/
	internal class INT : LorlaRel.RTL.DRAROVEL_Object
	{
		/************************************************
		* 
		* Private / Protected fields
		*
		* **********************************************/

		/* Grid width (number of columns).
		*/
		private int FGridWidth ;


		/* Grid height (number of rows).
		*/
		private int FGridHeight ;


		/* Index of the currently processed row.
		*/
		private int FLineIdx ;


		/* Values of the previous row.
		*/
		private System.Single[] FPrev ;


		/* Values of the current row.
		*/
		private System.Single[] FCurr ;


		/* Maximum level of all windows.
		*/
		private double FGridHeightReal ;


		/* NoData value assigned to the grid.
		*/
		private double FGridNoData ;


		/* If true than FGridNoData is recognized. By default it is false.
		*/
		private bool FHasGridNoData ;


		/* Offset of the levels.
		*/
		private double FGridOffsetB ;


		/* Windows holding scanlines, sorted by level.
		*/
		private LorlaRel.RTL.TList<Internal.ContourWindow> FWindows ;


		/* Number of all windows.
		*/
		private int FCount ;


		/* Interval between levels.
		*/
		private double FGridSizeA ;


		/* If true levels were set by SetGridValuesA.
		*/
		private bool FGridDeviation ;


		/* Outline callback.
		*/
		private oNx FOutlineCallback ;

		/* Extra parameter passed to the callback.
		*/
		private vNf FOutlineData ;


		/************************************************
		* 
		* Protected / Internal methods
		*
		* **********************************************/

		/* Add a line segment to scanlines.
		*  Internal method called by INT methods.
		* 
		*  <param name="_rb">    level of the window
		*  <param name="_ra1">   A-axis coordinate of the first point       
		*  <param name="_rb1">   B-axis coordinate of the first point       
		*  <param name="_ra2">   A-axis coordinate of the second point       
		*  <param name="_rb2">   B-axis coordinate of the second point  
		*  <param name="_istep"> segment direction
		*  <returns>             <c>false</c> always
		* 
		*/
		protected internal bool AddScanLine( double _rb      ,
						     double _ra1     ,
						     double _rb1     ,
						     double _ra2     ,
						     double _rb2     ,
						     bool   _istep
						   )
		{
			int idx ;
			Internal.ContourWindow w ;
			Internal.HNI h ;

			// The window for this level is created on first use, so windows stay sorted by level
			// and are never duplicated.
			w = addWindow( _rb ) ;

			// The scanline is looked up by the endpoint with the lower B coordinate, so a segment
			// is matched whichever way its points were passed.
			if ( _rb1 < _rb2 )
				idx = w.YWQ( _ra1, _rb1 ) ;
			else
				idx = w.YWQ( _ra2, _rb2 ) ;

			// An existing scanline is extended in place, then XWi is called on its index;
			// otherwise a new one is started for this level.
			if ( idx != -1 ) {
				h = w[idx] ;
				h.hWD( _ra1, _rb1, _ra2, _rb2, _istep ) ;
				w.XWi( idx ) ; 
			}
			else {
				h = new Internal.HNI( _rb )  ;
				h.hWD( _ra1, _rb1, _ra2, _rb2, _istep ) ;
				w.rWK( h ) ;
			}

			// Always false, so adding a segment never stops the scan on its own.
			return false ;
		}


		/* Process a single grid cell of the current row.
		*  Internal method called by INT methods.
		* 
		*  <param name="_l">   column position.
		* 
		*  <returns>           <c>true</c> if processing
		*                      should be stopped,
		*                      <c>false</c> otherwise</returns>
		*/
		protected internal bool ScanLine( int _l )
		{
			// Each cell spans columns _l-1 and _l; for _l = 0 and _l = FGridWidth the index is
			// clamped, so the edge column is sampled twice and the cell has half width.
			INT ashape = this ;
			double gA1, gA2, gA3, gA4 ;
			double gM, gB1, gB2, gB3, gB4 ;
			bool bResult ;
			int ive ;
			bool BDev ;

			// previous row, left column
			gA1 = FPrev[LorlaRel.RTL.__Global.Max( 0, _l - 1 )] ;
			// previous row, right column
			gA2 = FPrev[LorlaRel.RTL.__Global.Min( FGridWidth - 1, _l )] ;
			// current row, left column
			gA3 = FCurr[LorlaRel.RTL.__Global.Max( 0, _l - 1 )] ;
			// current row, right column
			gA4 = FCurr[LorlaRel.RTL.__Global.Min( FGridWidth - 1, _l )] ;

			BDev = false ;

			// NoData only counts when SetGridNoData was called; otherwise the whole cell path
			// below is taken even for values equal to the default -9999.
			if ( FHasGridNoData && (
					 (gA1 == FGridNoData ) ||
					 (gA3 == FGridNoData ) ||
					 (gA4 == FGridNoData ) ||
					 (gA2 == FGridNoData )
				       )
			   )
				BDev = true ;

			// whole cell inside the grid and without NoData
			if ( ( _l > 0 ) && ( _l < FGridWidth  ) &&
			     ( FLineIdx > 0 ) && ( FLineIdx < FGridHeight ) &&
			     !BDev
			   )
				return ashape.NextLine( gA1, _l - 0.5, FLineIdx - 0.5,
							gA3, _l - 0.5, FLineIdx + 0.5,
							gA4, _l + 0.5, FLineIdx + 0.5,
							gA2, _l + 0.5, FLineIdx - 0.5
						      ) ;
				

			// Search for NoData value.

			ive = 0 ;
			// From here the cell is split into four quarter cells around the centre, so a corner
			// with NoData drops only its own quarter.
			gM = 0;
			// These tests compare with FGridNoData even when FHasGridNoData is false; this branch
			// is reached then only on the grid border.
			if ( gA1 != FGridNoData ){ gM += gA1 ; ive++ ; }
			if ( gA3 != FGridNoData ){ gM += gA3 ; ive++ ; }
			if ( gA4 != FGridNoData ){ gM += gA4 ; ive++ ; }
			if ( gA2 != FGridNoData ){ gM += gA2 ; ive++ ; }

			// All four corners are NoData, so nothing is traced in this cell.
			if ( ive == 0 )
				return false ;

			// Example: corners 10, 20, NoData, 30 give gM = 60 / 3 = 20.
			gM = gM / ive ; // Mean of all sample points.

			// gB1 is the midpoint value on the top edge and gB2 on the left edge; a missing corner
			// is replaced by its neighbour instead of being averaged.
			if ( gA1 != FGridNoData ) {
				if ( gA2 != FGridNoData )
					gB1 = ( gA1 + gA2 ) / 2 ;
				else
					gB1 = gA1 ;

				if ( gA3 != FGridNoData )
					gB2 = ( gA1 + gA3 ) / 2 ;
				else
					gB2 = gA1 ;
			}
			else {
				gB1 = gA2 ;
				gB2 = gA3 ;
			}

			// gB3 is the midpoint value on the right edge and gB4 on the bottom edge, built the
			// same way from gA4.
			if ( gA4 != FGridNoData ) {
				if ( gA2 != FGridNoData )
					gB3 = ( gA4 + gA2 ) / 2 ;
				else
					gB3 = gA4 ;

				if ( gA3 != FGridNoData )
					gB4 = ( gA4 + gA3 ) / 2 ;
				else
					gB4 = gA4 ;
			}
			else {
				gB4 = gA3 ;
				gB3 = gA2 ;
			}

			bResult = false ;

			// Top-left quarter, skipped on the first column and the first row where it would lie
			// outside the grid.
			if ( gA1 != FGridNoData && (_l > 0) && (FLineIdx > 0) ) {
				bResult = ashape.NextLine( gA1, _l - 0.5, FLineIdx - 0.5,
							   gB2, _l - 0.5, FLineIdx,
							   gM,  _l,       FLineIdx,
							   gB1, _l,       FLineIdx - 0.5
							 ) ;
				
			}

			// Bottom-left quarter; it runs only while no earlier quarter asked to stop.
			if ( gA3 != FGridNoData && !bResult && (_l > 0) &&
			     (FLineIdx < FGridHeight)
			   )
				bResult = ashape.NextLine( gB2, _l - 0.5, FLineIdx,
							   gA3, _l - 0.5, FLineIdx + 0.5,
							   gB4, _l,       FLineIdx + 0.5,
							   gM,  _l,       FLineIdx
							 );

			// The last two quarters do not check bResult first and overwrite it, so a stop request
			// from an earlier quarter can be lost.
			if ( gA4 != FGridNoData && (_l < FGridWidth) &&
			     (FLineIdx < FGridHeight)
			   )
				bResult = ashape.NextLine( gM,  _l,       FLineIdx,
							   gB4, _l,       FLineIdx + 0.5,
							   gA4, _l + 0.5, FLineIdx + 0.5,
							   gB3, _l + 0.5, FLineIdx
							 ) ;

			if ( gA2 != FGridNoData && (_l < FGridWidth) &&
			     (FLineIdx > 0)
			   )
				bResult = ashape.NextLine( gB1, _l,         FLineIdx - 0.5,
							   gM,  _l,         FLineIdx,
							   gB3, _l + 0.5,   FLineIdx,
							   gA2, _l + 0.5,   FLineIdx - 0.5
							 ) ;

			return bResult ;
		}


		/* Add scanlines of all levels crossing a quadrangle.
		*  Internal method called by INT methods.
		* 
		*  <param name="_v0">     value of the first corner
		*  <param name="_ra0">    A-axis coordinate of the first corner
		*  <param name="_rb0">    B-axis coordinate of the first corner
		*  <param name="_v1">     value of the second corner
		*  <param name="_ra1">    A-axis coordinate of the second corner
		*  <param name="_rb1">    B-axis coordinate of the second corner
		*  <param name="_v2">     value of the third corner
		*  <param name="_ra2">    A-axis coordinate of the third corner
		*  <param name="_rb2">    B-axis coordinate of the third corner
		*  <param name="_v3">     value of the fourth corner
		*  <param name="_ra3">    A-axis coordinate of the fourth corner
		*  <param name="_rb3">    B-axis coordinate of the fourth corner
		* 
		*  <returns>              <c>true</c> if processing
		*                         should be stopped,
		*                         <c>false</c> otherwise
		*/
		protected internal bool NextLine(
						  double _v0 , double _ra0 , double _rb0 ,
						  double _v1 , double _ra1 , double _rb1 ,
						  double _v2 , double _ra2 , double _rb2 ,
						  double _v3 , double _ra3 , double _rb3
						)
		{
			INT ashape = this ;

			double lEmin, lEmax, lRb, lE ;
			int idx1, idx2, idx3, idx4, ir ;
			int i, cnt, cnt1, cnt2, cnt3 ;
			bool bResult ;
			System.Single[] xx = null ;
			System.Single[] yy = null ;

			// set up boundaries
			lEmin = LorlaRel.RTL.__Global.Min( LorlaRel.RTL.__Global.Min( _v0, _v3 ), LorlaRel.RTL.__Global.Min( _v1, _v2 ) ) ;
			// Only levels between the lowest and highest corner value can cross this quadrangle.
			lEmax = LorlaRel.RTL.__Global.Max( LorlaRel.RTL.__Global.Max( _v0, _v3 ), LorlaRel.RTL.__Global.Max( _v1, _v2 ) ) ;

			// Four slots are enough because each of the four edges adds at most one intersection.
			System.Array.Resize<float>( ref xx, 4 ) ;
			System.Array.Resize<float>( ref yy, 4 ) ;

			// With explicit levels the range is found in the sorted windows; otherwise it is
			// computed from offset and interval.
			if ( FGridDeviation ) {
				// find the first window not below the minimum
				idx1 = 0 ;
				idx2 = FCount - 1 ;
				idx3 = -1 ;
				while ( idx1 <= idx2 ) {
					ir  = ( idx2 + idx1 ) / 2 ;
					lRb = FWindows[ir].mWz() ;
					if ( lRb < lEmin )
						idx1 = ir + 1 ;
					else if ( lRb > lEmin )
						idx2 = ir - 1 ;
					else {
						idx3 = ir ;
						break ;
					}
				}
				// If no exact match, idx2 + 1 is the first window with a level above lEmin.
				if ( idx3 == -1 )
					idx3 = idx2 + 1 ;

				// find the last window below the maximum
				idx4 = idx3 ;
				while ( ( idx4 < FCount - 1 ) && ( FWindows[idx4 + 1].mWz() < lEmax ) )
					idx4++ ;

				// Every explicit level is below the cell minimum, so no level crosses it.
				if ( idx3 >= FCount )
					return false ;

				// FGridSizeA tracks the gap between the last two levels in range, as later used by
				// ScanGrid's on-level shift.
				if ( idx4 > 0 )
					FGridSizeA = FWindows[idx4].mWz() - FWindows[idx4 - 1].mWz() ;
			}
			else {
				// Example: offset 0, interval 100, corners 150..420 give levels 2..4, i.e. 200,
				// 300 and 400.
				idx3 = LorlaRel.RTL.__Global.CeilS( ( lEmin - FGridOffsetB ) / FGridSizeA ) ;
				idx4 = LorlaRel.RTL.__Global.FloorS( ( lEmax - FGridOffsetB ) / FGridSizeA ) ;
			}

			if ( idx3 > idx4 )
				return false ;

			for ( i = idx3; i <= idx4; ++i ) {
				if ( FGridDeviation )
					lE = FWindows[i].mWz() ;
				else
					lE = i * FGridSizeA + FGridOffsetB ;

				cnt = 0 ;
				// cnt1, cnt2 and cnt3 record how many intersections existed after each edge, which
				// tells which edges the level crossed.
				ashape.AddIntersection( _v0, _ra0, _rb0, _v1, _ra1, _rb1, _v2, lE, ref cnt, xx, yy ) ;
				cnt1 = cnt ;
				ashape.AddIntersection( _v1, _ra1, _rb1, _v2, _ra2, _rb2, _v3, lE, ref cnt, xx, yy ) ;
				cnt2 = cnt ;
				ashape.AddIntersection( _v2, _ra2, _rb2, _v3, _ra3, _rb3, _v0, lE, ref cnt, xx, yy ) ;
				cnt3 = cnt ;
				ashape.AddIntersection( _v3, _ra3, _rb3, _v0, _ra0, _rb0, _v1, lE, ref cnt, xx, yy ) ;

				bResult = false ;
				// Each case pairs the first two intersections into one segment; the last argument
				// gives its direction from the opposite corners.
				if ( cnt >= 2 ) {
					if ( ( cnt1 == 1 ) && ( cnt2 == 2 ) ) {
						bResult = ashape.AddScanLine( lE, xx[0], yy[0], xx[1], yy[1], _v3 > _v1 ) ;
					}
					else if ( ( cnt1 == 1 ) && ( cnt3 == 2 ) ) {
						bResult = ashape.AddScanLine( lE, xx[0], yy[0], xx[1], yy[1], _v0 > _v2 ) ;
					}
					else if ( ( cnt1 == 1 ) && ( cnt == 2 ) ) {
						// A level running exactly along edge v0-v1 is skipped so the shared edge
						// is not traced twice.
						if ( !( ( _v0 == lE ) && ( _v1 == lE ) ) )
							bResult = ashape.AddScanLine( lE, xx[0], yy[0], xx[1], yy[1], _v0 > _v2 ) ;
					}
					else if ( ( cnt2 == 1 ) && ( cnt3 == 2 ) ) {
						bResult = ashape.AddScanLine( lE, xx[0], yy[0], xx[1], yy[1], _v0 > _v2 ) ;
					}
					else if ( ( cnt2 == 1 ) && ( cnt == 2 ) ) {
						bResult = ashape.AddScanLine( lE, xx[0], yy[0], xx[1], yy[1], _v1 > _v3 ) ;
					}
					else if ( ( cnt3 == 1 ) && ( cnt == 2 ) ) {
						if ( !( ( _v3 == lE ) && ( _v0 == lE ) ) )
							bResult = ashape.AddScanLine( lE, xx[0], yy[0], xx[1], yy[1], _v1 > _v3 ) ;
					}

					if ( bResult )
						return true ;
				}

				// Four intersections mean a saddle cell; the second pair forms a separate segment.
				if ( cnt == 4 ) {
					if ( !( ( _v3 == lE ) && ( _v0 == lE ) ) ) {
						bResult = ashape.AddScanLine( lE, xx[2], yy[2], xx[3], yy[3], _v2 > _v3 ) ;
						if ( bResult )
							return true ;
					}
				}
			}

			return false ;
		}


		/* Add an intersection of an edge with a level.
		*  Internal method called by INT methods.
		* 
		*  <param name="_v0">     value of the edge start
		*  <param name="_ra0">    A-axis coordinate of the edge start
		*  <param name="_rb0">    B-axis coordinate of the edge start
		*  <param name="_v1">     value of the edge end
		*  <param name="_ra1">    A-axis coordinate of the edge end
		*  <param name="_rb1">    B-axis coordinate of the edge end
		*  <param name="_v2">     value of the next corner
		*  <param name="_level">  level value
		*  <param name="_cnt">    number of intersections found so far
		*  <param name="_xx">     A-axis coordinates of intersections
		*  <param name="_yy">     B-axis coordinates of intersections
		*/
		protected internal void AddIntersection(
						  double _v0 , double _ra0 , double _rb0 ,
						  double _v1 , double _ra1 , double _rb1 ,
						  double _v2 , double _level ,
						  ref int _cnt ,
						  System.Single[] _xx ,
						  System.Single[] _yy
						)
		{
			double lT ;

			// Lower end is strictly below and upper end at or above, so a corner equal to the
			// level is counted by one edge only.
			if ( ( _v0 < _level ) && ( _v1 >= _level ) ) {
				// Example: _v0 = 10, _v1 = 30, level 20 give lT = 0.5, the edge midpoint.
				lT = ( _level - _v0 ) / ( _v1 - _v0 ) ;
				_xx[_cnt] = (float)( _ra0 * ( 1 - lT ) + _ra1 * lT ) ;
				_yy[_cnt] = (float)( _rb0 * ( 1 - lT ) + _rb1 * lT ) ;
				_cnt++ ;
			}
			else if ( ( _v0 > _level ) && ( _v1 <= _level ) ) {
				lT = ( _level - _v1 ) / ( _v0 - _v1 ) ;
				_xx[_cnt] = (float)( _ra1 * ( 1 - lT ) + _ra0 * lT ) ;
				_yy[_cnt] = (float)( _rb1 * ( 1 - lT ) + _rb0 * lT ) ;
				_cnt++ ;
			}
			else if ( ( _v0 == _level ) && ( _v1 == _level ) && ( _v2 != _level ) ) {
				_xx[_cnt] = (float)_ra1 ;
				_yy[_cnt] = (float)_rb1 ;
				_cnt++ ;
			}
		}


		/* Add a window which contains horizontaly
		*  sorted scanlines
		*  Internal method called by INT methods.
		* 
		*  <param name="_rb">      level of the window
		*
		*  <result>                a 'ra' line window
		*/
		protected internal ContourWindow addWindow( double _rb )
		{
			int idx1;
			int idx2, idx3;
			double rb;
			Internal.ContourWindow rbb;

			// binary search for an existing window
			idx1 = 0 ;
			// Binary search over FWindows, which stays sorted by level.
			idx2 = FCount -1 ;
			while( idx1 <= idx2 ) {
				idx3 = (idx2 + idx1) / 2 ;
				rb   = FWindows[idx3].mWz() ;
				if ( rb < _rb )
					idx1 = idx3 + 1 ;
				else if ( rb > _rb )
					idx2 = idx3 - 1 ;
				else {
					rbb = (ContourWindow) FWindows[idx3] ;
					return rbb ;
				}
			}

			rbb = new Internal.ContourWindow( _rb ) ;

			// idx2 + 1 is the insertion point that keeps the list sorted.
			FWindows.Insert( idx2 + 1, rbb ) ;
			FCount ++ ;

			// remember the maximum level
			if ( rbb.mWz() > FGridHeightReal )
				FGridHeightReal = rbb.mWz() ;

			return rbb ;
		}


		/* Close scanlines which were not continued.
		*  Internal method called by INT methods.
		* 
		*  <param name="_pAdd">    if true scanlines pending
		*                          in the current row are kept
		*                          
		*  <returns>               <c>true</c> if the callback
		*                          requested to stop,
		*                          <c>false</c> otherwise
		*/
		protected internal bool Additional( bool _pAdd)
		{
			// Each scanline not marked pending is removed, then joined with another scanline of
			// the same window if zW2 allows; if none joins, it is reported.
			int i, j, m ;
			Internal.ContourWindow h ;
			Internal.HNI h1, h2;
			object tmp ;
			bool bResult ;

			bResult = false ;
			i = 0 ;

			while( ( i < FCount ) && !bResult ) {
				// process lines by window
				h = FWindows[i];

				j = 0 ;
				while ( ( j < h.QE5() ) && !bResult ) {
					h1 = h[j] ;
					// With _pAdd a line touched by the current row is still open and is kept for
					// the next row.
					if ( _pAdd && h1.oWv ) {
						j++ ;
						continue ;
					}

					// j is not advanced because VWe removes item j, so the next item moves into
					// slot j.
					h.VWe( j ) ;

					m = 0 ;
					while (m < h.QE5()) {
						h2 = h[m] ;
						if ( h2.zW2(h1) )
							break ;
						m++ ;
					}
					// not joined with any other scanline
					if ( (m == h.QE5()) &&
					     (FOutlineCallback != null)
					   ) {
						// AWF runs just before the line is passed out.
						h1.AWF() ;
						bResult = FOutlineCallback.Invoke( h1.EWs, h1.nWg, h1.HWm, h1.XW8, FOutlineData ) ;
					}
					// The line is freed after the join test, whether it was joined or reported.
					tmp = h1 ;
					LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
					h1 = (Internal.HNI)tmp;
				}
				++i ;
			}
			return bResult ;
		}


		/* Fast clear windows - destroy all created windows.
		*  Internal method called by INT methods.
		*/
		protected internal override void doDestroy()
		{
			int i ;

			// Windows are freed before the list that holds them.
			for ( i = 0 ; i <= FCount - 1; ++i) {
				LorlaRel.RTL.__Global.FreeObjectNotNil( FWindows[ i ] ) ;
			}

			object tmp = FWindows ;
			LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			FWindows = (LorlaRel.RTL.TList<Internal.ContourWindow>)tmp;

			FPrev = null ;
			FCurr = null ;

			base.doDestroy();
		}


		/************************************************
		* 
		* Public methods and functions
		*
		* **********************************************/

		/* Returns max level value.
		* 
		*  <returns>value</returns>
		* 
		*/
		public double getMaxY(  )
		{
			// Highest window level seen so far; -1.7e+308 if no window exists.
			return FGridHeightReal ;
		}

		/* Constructor
		* 
		*  <param name="_grid_width">      grid width
		*  <param name="_grid_height">     grid height
		*  <param name="_outline">         outline callback
		*  <param name="_outline_ex">      extra parameter for outline callback
		*/
		public INT(
			    int _grid_width,
			    int _grid_height,
			    oNx _outline,
			    vNf _outline_ex
			  )
			: base()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
			Internal.cc6.VTki();
			FGridWidth = _grid_width ;
			FGridHeight = _grid_height ;
			// Two row buffers of FGridWidth values each; ScanGrid swaps them rather than copying.
			System.Array.Resize<float>(ref FPrev, FGridWidth);
			System.Array.Resize<float>(ref FCurr, FGridWidth);
			FOutlineCallback = _outline ;
			FOutlineData = _outline_ex ;

			// -1 marks that no row has been read yet.
			FLineIdx = -1 ;

			FHasGridNoData = false ;
			// -9999 is only a default; it takes effect after SetGridNoData.
			FGridNoData = -9999 ;
			FGridSizeA = 100 ;
			FGridOffsetB =  0 ;

			// Lowest start value, so any level raises it.
			FGridHeightReal = -1.7e+308 ;
			FCount = 0 ;
			FWindows = new LorlaRel.RTL.TList<Internal.ContourWindow>();
			FGridDeviation = false ;
		}


		/*  Sets NoData value.
		* 
		*  <param name="_value">     value to be asigned as NoData value.
		*/
		public void SetGridNoData( double _value )
		{
			FHasGridNoData = true ;
			FGridNoData = _value ;
		}


		/*  Set interval and offset of levels.
		* 
		*  <param name="_gridA">                     interval between levels
		*  <param name="_gridOffsetB">               offset of levels
		*/
		public void SetGridSizes(
					  double _gridA,
					  double _gridOffsetB
					)
		{
			// A non-positive interval is ignored, which keeps the level division in NextLine and
			// ScanGrid finite.
			if ( _gridA > 0 )
				FGridSizeA = _gridA ;

			FGridOffsetB = _gridOffsetB ;

		}


		/*  Set up levels explicitly.
		* 
		*  <param name="_rah">          number of levels
		*  <param name="_raha">         level values
		*/
		public void SetGridValuesA (
					     int _rah,
					     System.Double[]  _raha
				     	   )
		{
			INT oShape = this ;

			// From now on levels come from the windows, not from interval and offset.
			FGridDeviation = true ;
			int i;
			int step = _rah - 1;
			// _rah values of _raha are read; duplicates map to one window.
			for ( i = 0; i <= step; ++i) {
				oShape.addWindow( _raha[i] ) ;
			}
			double val = 1.7e+308 ;
			// FGridSizeA becomes the smallest gap between neighbouring levels; with fewer than two
			// levels it stays 1.7e+308.
			int step1 = FCount - 1 - 1;
			for (  i = 0; i <= step1; ++i) {
				val = LorlaRel.RTL.__Global.Min( val, LorlaRel.RTL.__Global.Abs( (FWindows[i+1].mWz() - FWindows[i].mWz()) ) );
			}
			FGridSizeA = val ;
		}


		/*  Process the next grid row.
		* 
		*  <param name="_gran">             values of the row; null to
		*                                   close all remaining lines
		* 
		*  <returns>                        <c>true</c> if the callback
		*                                   requested to stop,
		*                                   <c>false</c> otherwise
		*/
		public bool ScanGrid( System.Single[] _gran )
		{
			INT oShape = this ;

			System.Single[] tmp ;
			// The former current row becomes the previous row.
			tmp = FPrev ;
			FPrev = FCurr ;
			FCurr = tmp ;

			// A null row repeats the previous values, which adds one row past the end so lines on
			// the last edge get closed.
			if (_gran == null) {
				System.Array.Copy( FPrev, 0, FCurr, 0, FGridWidth ) ;
			}
			else {
				// _gran must hold at least FGridWidth values.
				System.Array.Copy( _gran, 0, FCurr, 0, FGridWidth )  ;
			}

			double gA_V ;
			int i, j ;
			bool bResult ;
			Internal.ContourWindow hh;

			// shift values lying exactly on a level
			int stepi = FGridWidth - 1;
			for ( i=0; i <= stepi; ++i) {
				if (  ( FHasGridNoData ) && 
				      ( FCurr[i] == FGridNoData )
				   )
					continue ;

				gA_V = ( FCurr[i] - FGridOffsetB ) / FGridSizeA ;
				// A value lying exactly on a level is raised by a thousandth of the interval, so
				// no corner equals a level. Example: interval 100, value 300 becomes 300.1.
				if ( gA_V - LorlaRel.RTL.__Global.TruncS(gA_V) == 0 )
					FCurr[i] = (float)(FCurr[i] + FGridSizeA * 0.001 );
			}

			// first row
			if ( FLineIdx == -1 ) {
				// On the first row both buffers hold the same values, so the first pass traces
				// only the top half-cells.
				System.Array.Copy( FCurr, 0, FPrev, 0, FGridWidth ) ;
				FLineIdx = 0 ;
			}

			// clear all pending flags
			for ( i = 0; i <= FCount - 1; ++i) {
				hh = FWindows[i] ;
				int step = hh.QE5() - 1;
				for (  j = 0; j <= step; ++j) {
					hh[j].oWv = false ;
				}
			}

			// process the row cell by cell
			for ( i = 0; i <= FGridWidth; ++i) {
				bResult = oShape.ScanLine( i ) ;
				if ( bResult )
					return bResult ;
			}

			// A null row closes every open line, pending or not.
			bResult = oShape.Additional( _gran != null ) ;
			FLineIdx ++ ;

			// after the last row close all remaining lines
			if ( ( FLineIdx == FGridHeight ) && !bResult )
				return oShape.ScanGrid( null ) ;

			return bResult ;
		}
	}
}
