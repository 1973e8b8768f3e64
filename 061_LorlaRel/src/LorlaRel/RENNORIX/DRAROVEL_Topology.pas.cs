/*
 * Tests whether two shapes stand in a spatial relation given as a nine-character pattern, with one
 * method per pairing: arc with arc, any shape with a polygon, any shape with an arc, and point
 * sets with each other. The arc and polygon methods first build TopologyShape helpers in FGraphA
 * and FGraphB, then walk the pattern one character at a time, map each character and its 1-based
 * cell to one test, and stop at the first cell that fails. A helper built for a second shape that
 * is the same object as FCachedShape is marked cached, kept in FCachedGraph and reused by later
 * calls; uncached helpers are freed before each method returns. RelatePoints compares raw points
 * within FSnapDistance and needs no helpers. CloneShape copies a shape part by part, ArcFind looks
 * up an arc with identical geometry in a list, and doDestroy releases whatever helpers remain.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable
	{
		#region protected
		/// <summary>
		/// <see cref="LorlaRel.RTL.DRAROVEL_Object"/>
		/// </summary>
		protected internal override void doDestroy()
		{
			// FGraphA and FGraphB can point at the same object; clearing FGraphB first keeps that object
			// from being freed twice.
			if ((this.FGraphA == ((System.Object)(this.FGraphB))))
				this.FGraphB = null;

			// FreeObject works on a ref to an object variable, so each field is copied into a
			// local, freed, and the local's value after the call is written back to the field.
			object tmp_442;
			tmp_442 = this.FGraphA;
			LorlaRel.RTL.__Global.FreeObject(ref tmp_442);
;
			this.FGraphA = (System.Object)(tmp_442);

			object tmp_443;
			tmp_443 = this.FGraphB;
			LorlaRel.RTL.__Global.FreeObject(ref tmp_443);
;
			this.FGraphB = (System.Object)(tmp_443);

			// The base teardown runs only after both helpers have been released.
			base.doDestroy();
		} // doDestroy

		/// <summary>
		/// Tests two arcs against a nine-character pattern. Character i stands for matrix cell i+1,
		/// read row by row. CATGIS_RENNORIX11_CrossingOverlay_1_Execute fills l and the helper objects first; a false result there skips
		/// the pattern loop. FGraphA and FGraphB are freed afterwards unless IsCached reports them as kept.
		/// </summary>
		internal bool RelateArcArc( 
			LorlaRel.RENNORIX.DRAROVEL_ShapeArc _shpa,
			LorlaRel.RENNORIX.DRAROVEL_ShapeArc _shpb,
			string _de9im
		)
		{
			int i ;
			// Because its fields are set straight after default(...), ArcArcRelationState has to
			// be a value type; it is passed by ref so that the helper tests and
			// CATGIS_RENNORIX11_CrossingOverlay_1_Execute all read and update this one copy.
			DRAROVEL_Topology.ArcArcRelationState l = default( DRAROVEL_Topology.ArcArcRelationState );
			
			l.topology = this;
			l._shpA = _shpa;
			l._shpB = _shpb;
			l.de9im = _de9im;
			// The returned flag both gates the pattern loop and serves as its starting result, so
			// each cell can only turn a true result false.
			Boolean result = CATGIS_RENNORIX11_CrossingOverlay_1_Execute( ref l) ;
			if ( result ){
				// This is a translated for-loop: i starts at -1, is incremented before each pass
				// and the loop exits after the pass where i equals stop; when stop is below 0, as
				// for an empty pattern, the body never runs and the result stays as Execute left
				// it.
				int last = RTL.__Global.StringLast( l.de9im ) ;
				{i = 0;
				int stop = last;
				i--;
				if ( i < stop ){
					do{
						i++ ;
						// Characters with no case here, such as '*', match nothing and leave the
						// result unchanged, so those cells always pass.
						switch ( l.de9im[i] ){
							case 'F':
							case 'f':
								// i+1 turns the zero-based index into the cell number 1 to 9; a
								// cell number above 9 matches no inner case and passes.
								switch ( i+1 - 0 ){
									case 1: {
										// An 'F' in cell 1 passes only when FGraphA reports no
										// shared part and HasInnerCrossing finds nothing; either
										// one found makes it fail.
										if ( !(this.FGraphA as global::Internal.TopologyShape).HasShared() && !HasInnerCrossing( ref l) )
										break ;
										result = false ;
										break ;
									}
									case 2: {
										// The same HasOpenEndCrossing test serves cell 2 with the
										// helpers passed as B,A and cell 4 with them passed as
										// A,B.
										if ( !HasOpenEndCrossing( ref l, this.FGraphB, this.FGraphA) )
										break ;
										result = false ;
										break ;
									}
									case 3: {
										// Example: 5 segments with 5 shared passes this 'F' test,
										// while 5 segments with only 4 shared fails it.
										if ( (this.FGraphA as global::Internal.TopologyShape).GetSegmentCount() <= (this.FGraphA as global::Internal.TopologyShape).GetSharedCount() )
										break ;
										result = false ;
										break ;
									}
									case 4: {
										if ( !HasOpenEndCrossing( ref l, this.FGraphA, this.FGraphB) )
										break ;
										result = false ;
										break ;
									}
									// Cells 6 and 5 are listed out of order; a switch does not
									// depend on the order of its case labels.
									case 6: {
										// b1NoCrossings is set in l during Execute; any positive
										// count fails an 'F' in cell 6.
										if ( l.b1NoCrossings <= 0 )
										break ;
										result = false ;
										break ;
									}
									case 5: {
										if ( !HasOpenEndToOpenEndCrossing( ref l) )
										break ;
										result = false ;
										break ;
									}
									case 7: {
										// This is the cell 3 test applied to FGraphB, with its
										// operands written the other way round.
										if ( (this.FGraphB as global::Internal.TopologyShape).GetSharedCount() >= (this.FGraphB as global::Internal.TopologyShape).GetSegmentCount() )
										break ;
										result = false ;
										break ;
									}
									case 8: {
										if ( l.b2NoCrossings <= 0 )
										break ;
										result = false ;
										break ;
									}
									case 9: {
										// An 'F' in cell 9 fails without any test.
										result = false ;
										break ;
									}
								} //case
							break ;
							case 'T':
							case 't':
								switch ( i+1 - 0 ){
									case 1: {
										// For cells 1 to 8, each 'T' branch passes exactly when
										// the matching 'F' branch above would fail.
										if ( HasInnerCrossing( ref l)  || (this.FGraphA as global::Internal.TopologyShape).HasShared() )
										break ;
										result = false ;
										break ;
									}
									case 2: {
										if ( HasOpenEndCrossing( ref l, this.FGraphB, this.FGraphA) )
										break ;
										result = false ;
										break ;
									}
									case 3: {
										if ( (this.FGraphA as global::Internal.TopologyShape).GetSegmentCount() > (this.FGraphA as global::Internal.TopologyShape).GetSharedCount() )
										break ;
										result = false ;
										break ;
									}
									case 4: {
										if ( HasOpenEndCrossing( ref l, this.FGraphA, this.FGraphB) )
										break ;
										result = false ;
										break ;
									}
									case 6: {
										if ( l.b1NoCrossings > 0 )
										break ;
										result = false ;
										break ;
									}
									case 5: {
										if ( HasOpenEndToOpenEndCrossing( ref l) )
										break ;
										result = false ;
										break ;
									}
									case 7: {
										if ( (this.FGraphB as global::Internal.TopologyShape).GetSharedCount() < (this.FGraphB as global::Internal.TopologyShape).GetSegmentCount() )
										break ;
										result = false ;
										break ;
									}
									case 8: {
										if ( l.b2NoCrossings > 0 )
										break ;
										result = false ;
										break ;
									}
									case 9: {
										// This tests the caller's original string, not l.de9im, so
										// CATGIS_RENNORIX11_CrossingOverlay_1_Execute's ref argument may have altered the copy.
										if ( _de9im[i] != '1' )
										break ;
										result = false ;
										break ;
									}
								} //case
							break ;
							// A '1' passes in cell 1 on a shared part and in cells 3 and 7 when
							// that helper has segments beyond its shared ones; it fails outright
							// in cells 2, 4, 5, 6, 8 and 9.
							case '1':
								switch ( i+1 - 0 ){
									case 1: {
										if ( (this.FGraphA as global::Internal.TopologyShape).HasShared() )
										break ;
										result = false ;
										break ;
									}
									case 2:
									case 4:
									case 5:
									case 6: {
										result = false ;
										break ;
									}
									case 3: {
										if ( (this.FGraphA as global::Internal.TopologyShape).GetSegmentCount() > (this.FGraphA as global::Internal.TopologyShape).GetSharedCount() )
										break ;
										result = false ;
										break ;
									}
									case 7: {
										if ( (this.FGraphB as global::Internal.TopologyShape).GetSegmentCount() > (this.FGraphB as global::Internal.TopologyShape).GetSharedCount() )
										break ;
										result = false ;
										break ;
									}
									case 8:
									case 9: {
										result = false ;
										break ;
									}
								} //case
							break ;
							// A '0' in cell 1 needs an inner crossing with no shared part, fails
							// outright in cells 3, 7 and 9, and otherwise uses the same tests as
							// 'T'.
							case '0':
								switch ( i+1 - 0 ){
									case 1: {
										if ( HasInnerCrossing( ref l) && !(this.FGraphA as global::Internal.TopologyShape).HasShared() )
										break ;
										result = false ;
										break ;
									}
									case 2: {
										if ( HasOpenEndCrossing( ref l, this.FGraphB, this.FGraphA) )
										break ;
										result = false ;
										break ;
									}
									case 3: {
										result = false ;
										break ;
									}
									case 4: {
										if ( HasOpenEndCrossing( ref l, this.FGraphA, this.FGraphB) )
										break ;
										result = false ;
										break ;
									}
									case 6: {
										if ( l.b1NoCrossings > 0 )
										break ;
										result = false ;
										break ;
									}
									case 5: {
										if ( HasOpenEndToOpenEndCrossing( ref l) )
										break ;
										result = false ;
										break ;
									}
									case 7: {
										result = false ;
										break ;
									}
									case 8: {
										if ( l.b2NoCrossings > 0 )
										break ;
										result = false ;
										break ;
									}
									case 9: {
										result = false ;
										break ;
									}
								} //case
							break ;
							case '2':
								// '2' passes only in the exterior-exterior cell, zero-based index
								// 8, which is always two-dimensional.
								if ( i != 8 )
									result = false ;
							break ;
						} //case
						// The loop stops at the first failing cell, so the tests of later cells,
						// some of which call crossing helpers, do not run.
						if ( !result )
							break ;
					}
					while (!( i == stop ));
				}}
			}
			// IsCached marks a helper that is cached for later calls. Only uncached helpers are freed
			// here.
			if ( ( this.FGraphA != null ) && !(this.FGraphA as global::Internal.TopologyShape).IsCached()  ){
				// Cleanup runs whether or not Execute succeeded, and either helper may be null at
				// this point.
				object tmp_446;
				tmp_446 = this.FGraphA;
				LorlaRel.RTL.__Global.FreeObject(ref tmp_446);
;
				this.FGraphA = (System.Object)(tmp_446);
			}
			if ( ( this.FGraphB != null ) && !(this.FGraphB as global::Internal.TopologyShape).IsCached()  ){
				object tmp_447;
				tmp_447 = this.FGraphB;
				LorlaRel.RTL.__Global.FreeObject(ref tmp_447);
;
				this.FGraphB = (System.Object)(tmp_447);
			}
			return result;
		}

		/// <summary>
		/// Tests a shape (its first part) against a polygon. The TopologyShape built from the polygon is
		/// cached in FCachedGraph while _shpb stays equal to FCachedShape, so repeated calls against the same
		/// polygon reuse it.
		/// </summary>
		internal bool RelateShapePolygon( 
			LorlaRel.RENNORIX.DRAROVEL_Shape _shpa,
			LorlaRel.RENNORIX.DRAROVEL_ShapePolygon _shpb,
			string _de9im
		)
		{
			// result starts true so that a path through the try block that never calls
			// ClearFirstRow goes straight on to the pattern loop.
			Boolean result = true;
			// Only this local copy is passed to ClearFirstRow; the caller's _de9im is kept
			// unchanged for the checks in cells 7 to 9.
			string de9im = _de9im ;
			try
			{
				// A cache hit needs _shpb to be the very object held in FCachedShape, compared by
				// reference, plus a cached helper that is still set.
				if ( ( _shpb == this.FCachedShape ) && this.FCachedGraph != null )
				{
					// FGraphB is cleared so that the cleanup at the end only ever has FGraphA to
					// consider.
					this.FGraphA = (System.Object)( this.FCachedGraph );
					this.FGraphB = null;

					// An empty cached helper is not rebuilt; Abort is called inside the try block,
					// so whatever exception it raises falls through to the catch below and the
					// result becomes false.
					if ( ((this.FCachedGraph as global::Internal.TopologyShape).Count == 0) )
						LorlaRel.RTL.__Global.Abort( ) ;
				}
				else
				{
					// FreeGraphs runs before a new helper is built, on the uncached path only.
					this.FreeGraphs( ) ;
					// Reaching this point with _shpb equal to FCachedShape means FCachedGraph was
					// null, so the helper is built with its last argument true, marked cached and
					// stored.
					if( _shpb == this.FCachedShape )
					{
						this.FGraphA = new global::Internal.TopologyShape( false, (DRAROVEL_Shape)( _shpb ), this, true ) ;
						(this.FGraphA as global::Internal.TopologyShape).SetCached( true ) ;
						this.FCachedGraph = (System.Object)( this.FGraphA ) ;
					}
					else
						this.FGraphA = new global::Internal.TopologyShape( false, (DRAROVEL_Shape)( _shpb ), this, false) ;

					// When the polygon yields an empty helper, ClearFirstRow may rewrite de9im. The test
					// then goes on against a polygon built from _shpa by MakeDegeneratePolygon.
					if ( (this.FGraphA as global::Internal.TopologyShape).Count == 0 )
					{
						// doBreak records whether the empty helper was the cached one, because
						// that decides what happens to FCachedGraph on each outcome below.
						Boolean doBreak = (this.FGraphA as global::Internal.TopologyShape).IsCached() ;
						object tmp_448;
						tmp_448 = this.FGraphA;
						LorlaRel.RTL.__Global.FreeObject(ref tmp_448);
;
						this.FGraphA = (System.Object)(tmp_448);
						// A false ClearFirstRow result ends the test early and drops the cache, so the next
						// call rebuilds it.
						result = this.ClearFirstRow( ref de9im ) ;
						if( !result ){
							if( doBreak )
							{
								this.FCachedShape = null ;
								this.FCachedGraph = null ;
							}
							return result ;
						}
						// The replacement helper is built from _shpa rather than from the polygon,
						// so the remaining cells are tested against MakeDegeneratePolygon's
						// result.
						DRAROVEL_ShapePolygon sh = this.MakeDegeneratePolygon( _shpa) ;
						this.FGraphA = new global::Internal.TopologyShape( false, (DRAROVEL_Shape)( sh ), this, false ) ;
						object tmp_450;
						tmp_450 = sh;
						// sh is freed right after TopologyShape is built from it, so TopologyShape must not keep a
						// reference to sh.
						LorlaRel.RTL.__Global.FreeObject(ref tmp_450);
;
						sh = (LorlaRel.RENNORIX.DRAROVEL_ShapePolygon)(tmp_450);
						// If the empty helper had been the cached one, the replacement becomes the
						// new FCachedGraph and is marked cached, so the final cleanup does not
						// free it.
						if( doBreak )
						{
							this.FCachedGraph = (System.Object)( this.FGraphA ) ;
							(this.FGraphA as global::Internal.TopologyShape).SetCached( doBreak ) ;
						}
					}
				}
			}
			catch ( Exception )
			{
				// On an exception, only an uncached helper is freed and the method returns false
				// without touching the pattern.
				if ( ( this.FGraphA != null ) && !(this.FGraphA as global::Internal.TopologyShape).IsCached() ){
					object tmp_451;
					tmp_451 = this.FGraphA;
					LorlaRel.RTL.__Global.FreeObject(ref tmp_451);
;
					this.FGraphA = (System.Object)(tmp_451);
				}
				result = false ;
			}

			if ( !result ) return result;

			// anBCnt is the last point index of part 0 of _shpa; for example a part of 4 points
			// gives 3 and the inner loops visit points 0 to 3, while a part of 0 points gives -1
			// and those loops are skipped.
			int anBCnt = _shpa.GetPartSize( 0 ) - 1;
			int lastde = RTL.__Global.StringLast( de9im ) ;
			int i ;
			{i = 0;
			int stop = lastde;
			i--;
			if ( i < stop ){
				DRAROVEL_Point ptA;
				int j ;
				do{
					i++ ;
					// Only part 0 of _shpa is tested, point by point, against the polygon helper
					// in FGraphA.
					switch ( de9im[i] ){
						case 'F':
						case 'f':
						{
							switch ( i+1 - 0 ){
								// An 'F' in cell 1 fails at the first point that is inside the
								// polygon but not on its boundary.
								case 1 : {
									{j = 0;
									int stop2 = anBCnt;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											ptA = _shpa.GetPoint( 0, j ) ;
											// Judging by the branches, IsOnBoundary and IsInside are two
											// separate point tests on the polygon helper; a point
											// passing IsInside but not IsOnBoundary makes an 'F' cell 1 fail.
											if ( !(this.FGraphA as global::Internal.TopologyShape).IsOnBoundary( ptA) && (this.FGraphA as global::Internal.TopologyShape).IsInside( ptA) )
											{
												result = false ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								// An 'F' in cell 2 fails at the first point lying on the boundary.
								case 2 : {
									{j = 0;
									int stop2 = anBCnt;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											ptA = _shpa.GetPoint( 0, j ) ;
											if ( (this.FGraphA as global::Internal.TopologyShape).IsOnBoundary( ptA) )
											{
												result = false ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								// An 'F' in cell 3 fails at the first point that is neither inside
								// nor on the boundary.
								case 3 : {
									{j = 0;
									int stop2 = anBCnt;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											ptA = _shpa.GetPoint( 0, j ) ;
											if ( !(this.FGraphA as global::Internal.TopologyShape).IsInside( ptA) && !(this.FGraphA as global::Internal.TopologyShape).IsOnBoundary( ptA))	
											{
												result = false ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								// An 'F' fails outright in cells 7 to 9, while cells 4 to 6 have
								// no case and pass.
								case 7:
								case 8:
								case 9: {
									result = false ;
									break ;
								}
							} //case
							break ;
						}
						case '0':
						case 'T':
						case 't':
						{
							switch ( i+1 - 0 ){
								// These cells start false and turn true at the first point that
								// meets the test, so a part with no points leaves them failed.
								case 1 : {
									result = false ;
									{j = 0;
									int stop2 = anBCnt;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											ptA = _shpa.GetPoint( 0, j ) ;
											if ( (this.FGraphA as global::Internal.TopologyShape).IsInside( ptA)  && !(this.FGraphA as global::Internal.TopologyShape).IsOnBoundary( ptA) )	
											{
												result = true ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								case 2 : {
									result = false ;
									{j = 0;
									int stop2 = anBCnt;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											ptA = _shpa.GetPoint( 0, j ) ;
											if ( (this.FGraphA as global::Internal.TopologyShape).IsOnBoundary( ptA) )	
											{
												result = true ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								case 3 : {
									result = false ;
									{j = 0;
									int stop2 = anBCnt;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											ptA = _shpa.GetPoint( 0, j ) ;
											if ( !(this.FGraphA as global::Internal.TopologyShape).IsOnBoundary( ptA) && !(this.FGraphA as global::Internal.TopologyShape).IsInside( ptA))	
											{
												result = true ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								// '0' and 'T' fail outright in cells 4 to 6.
								case 4:
								case 5:
								case 6: {
									result = false ;
									break ;
								}
								case 7:
								case 8:
								case 9: {
									// _de9im is the original string; de9im may have been rewritten
									// by ClearFirstRow.
									if ( _de9im[i] != '0' )
										break ;
									result = false ;
									break ;
								}
							} //case
							break ;
						}
						// A '1' passes only at zero-based index 8 and fails in every other cell.
						case '1':
						{
							if ( i != 8 ){
								result = false ;
								break;
							}
							break ;
						}
						// A '2' passes only at zero-based index 6 or 8, which are cells 7 and 9.
						case '2':
						{
							if ( ( i == 6 ) || ( i == 8 ) ) 
								break;

							result = false ;
							break;
						}
					} //case
					if ( !result )
						break ;
				}
				while (!( i == stop ));
			}}
			// No null check is made here, so FGraphA must be non-null on every path that reaches this
			// line.
			if ( !(this.FGraphA as global::Internal.TopologyShape).IsCached() ){
				// Helpers that are cached survive the call here and are freed only when a later
				// uncached call runs FreeGraphs, or when the object is destroyed.
				object tmp_454;
				tmp_454 = this.FGraphA;
				LorlaRel.RTL.__Global.FreeObject(ref tmp_454);
;
				this.FGraphA = (System.Object)(tmp_454);
			}
			return result;
		}

		/// <summary>
		/// This mirrors RelateShapePolygon for a shape against an arc, with TopologyShape built in its first-argument-true
		/// mode and the fallback shape made by MakeDegenerateArc. Only the first point of each part of _shpa is
		/// tested.
		/// </summary>
		internal bool RelateShapeArc( 
			LorlaRel.RENNORIX.DRAROVEL_Shape _shpa,
			LorlaRel.RENNORIX.DRAROVEL_ShapeArc _shpb,
			string _de9im
		)
		{
			// arg is a value-type state passed by ref; each loop stores the point under test in
			// arg.point before it calls IsPointOnBoundary, IsPointAtAllEnds or
			// CountBoundaryPoints.
			DRAROVEL_Topology.ShapeArcRelationState arg = default( DRAROVEL_Topology.ShapeArcRelationState );
			
			arg.topology = this;

			Boolean result = true;
			string de9im = _de9im ;
			try
			{
				// Unlike RelateShapePolygon, a cache hit here leaves FGraphB as it is.
				if ( ( _shpb == this.FCachedShape )  && this.FCachedGraph != null )
				{
					this.FGraphA = (System.Object)( this.FCachedGraph );

					if ( ((this.FCachedGraph as global::Internal.TopologyShape).Count == 0) )
						LorlaRel.RTL.__Global.Abort( ) ;
				}
				else
				{
					this.FreeGraphs( ) ;
					if( _shpb == this.FCachedShape )
					{
						// The helper is built with its first argument true, where the polygon path
						// passes false; caching follows the same rules as in RelateShapePolygon.
						this.FGraphA = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)( _shpb ), this, true ) ;
						(this.FGraphA as global::Internal.TopologyShape).SetCached( true ) ;
						this.FCachedGraph = (System.Object)( this.FGraphA ) ;
					}
					else
						this.FGraphA = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)( _shpb ), this, false) ;

					if ( (this.FGraphA as global::Internal.TopologyShape).Count == 0 )
					{
						Boolean doBreak = (this.FGraphA as global::Internal.TopologyShape).IsCached() ;
						object tmp_455;
						tmp_455 = this.FGraphA;
						LorlaRel.RTL.__Global.FreeObject(ref tmp_455);
;
						this.FGraphA = (System.Object)(tmp_455);
						result = this.ClearFirstRow( ref de9im ) ;
						if( !result ){
							if( doBreak )
							{
								this.FCachedShape = null ;
								this.FCachedGraph = null ;
							}
							return result ;
						}
						DRAROVEL_ShapeArc sh = this.MakeDegenerateArc( _shpa) ;

						this.FGraphA = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)( sh ), this, false ) ;
						object tmp_457;
						tmp_457 = sh;
						LorlaRel.RTL.__Global.FreeObject(ref tmp_457);
;
						sh = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)(tmp_457);
						if( doBreak )
						{
							this.FCachedGraph = (System.Object)( this.FGraphA ) ;
							(this.FGraphA as global::Internal.TopologyShape).SetCached( doBreak ) ;
						}
					}
				}
			}
			catch ( Exception )
			{
				if ( ( this.FGraphA != null ) && !(this.FGraphA as global::Internal.TopologyShape).IsCached() ){
					object tmp_458;
					tmp_458 = this.FGraphA;
					LorlaRel.RTL.__Global.FreeObject(ref tmp_458);
;
					this.FGraphA = (System.Object)(tmp_458);
				}
				result = false ;
			}
			if ( !result ) return result;

			// CountBoundaryPoints fills the boundary fields of arg lazily, once, the first time cell 8 needs
			// them.
			arg.boundary_checked = false;
			// done lets cell 7 end the walk after its check even when the result stays true, so
			// cells 8 and 9 are not examined after it.
			Boolean done = false ;
			int last = RTL.__Global.StringLast( de9im ) ;
			int i ;
			{i = 0;
			int stop = last;
			i--;
			if ( i < stop ){
				int j ;
				do{
					i++ ;
					switch ( de9im[i] ){
						case 'F':
						case 'f':
						{
							switch ( i+1 - 0 ){
								case 1 : {
									{j = 0;
									// These loops cover every part of _shpa but test only point 0
									// of each part; for example a shape with 3 parts has 3 points
									// tested.
									int stop2 = _shpa.GetNumParts() - 1;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											arg.point = _shpa.GetPoint( j, 0);
											// An 'F' in cell 1 fails at a point that lies on the
											// helper's boundary but for which IsPointOnBoundary
											// reports false.
											if ( (this.FGraphA as global::Internal.TopologyShape).IsOnBoundary(arg.point)  && !IsPointOnBoundary( ref arg) )
											{
												result = false ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								case 2 : {
									{j = 0;
									int stop2 = _shpa.GetNumParts() - 1;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											arg.point = _shpa.GetPoint( j, 0);
											// An 'F' in cell 2 fails at the first point for which
											// IsPointOnBoundary reports true.
											if ( IsPointOnBoundary( ref arg) )
											{
												result = false ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								case 3 : {
									{j = 0;
									int stop2 = _shpa.GetNumParts() - 1;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											arg.point = _shpa.GetPoint( j, 0);
											// An 'F' in cell 3 fails at the first point that is
											// not on the helper's boundary.
											if ( !(this.FGraphA as global::Internal.TopologyShape).IsOnBoundary(arg.point) )
											{
												result = false ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								// An 'F' fails outright in cells 7 and 9; cells 4 to 6 have no
								// case and pass.
								case 7:
								case 9: {
									result = false ;
									break ;
								}
								case 8: {
									// CountBoundaryPoints runs here only when boundary_checked is
									// still false; a positive bNumber then fails the 'F'.
									if ( !arg.boundary_checked )
										CountBoundaryPoints( ref arg );
									if ( arg.bNumber <= 0 )
										break ;
									result = false ;
									break ;
								}
							} //case
							break ;
						}
						case '0':
						case 'T':
						case 't':
						{
							switch ( i+1 - 0 ){
								// These cells start false and succeed at the first point that
								// meets the test, so a shape with no parts leaves them failed.
								case 1 : {
									result = false ;
									{j = 0;
									int stop2 = _shpa.GetNumParts() - 1;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											arg.point = _shpa.GetPoint( j, 0);
											if ( (this.FGraphA as global::Internal.TopologyShape).IsOnBoundary(arg.point)  && !IsPointOnBoundary( ref arg) )
											{
												result = true ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								case 2 : {
									result = false ;
									{j = 0;
									int stop2 = _shpa.GetNumParts() - 1;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											arg.point = _shpa.GetPoint( j, 0);
											if ( IsPointOnBoundary( ref arg) )
											{
												result = true ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								case 3 : {
									result = false ;
									{j = 0;
									int stop2 = _shpa.GetNumParts() - 1;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											arg.point = _shpa.GetPoint( j, 0);
											if ( !(this.FGraphA as global::Internal.TopologyShape).IsOnBoundary(arg.point) )
											{
												result = true ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								case 4:
								case 5:
								case 6: {
									result = false ;
									break ;
								}
								case 7: {
									// In cell 7, a caller's '0' fails and a 'T' passes; either way
									// done is set and the walk ends after this cell.
									if ( _de9im[i] == '0' )
										result = false ;
									done = true ;
									break ;
								}
								case 8: {
									if ( !arg.boundary_checked )
										CountBoundaryPoints( ref arg );
									// A bNumber of 0 fails at once; otherwise the cell passes only
									// if some first point makes IsPointAtAllEnds return false.
									if ( arg.bNumber == 0 ){
										result = false ;
										break ;
									}
									result = false ;
									{j = 0;
									int stop2 = _shpa.GetNumParts() - 1;
									j--;
									if ( j < stop2 ){
										do{
											j++ ;
											arg.point = _shpa.GetPoint( j, 0);
											if ( !IsPointAtAllEnds( ref arg) )
											{
												result = true ;
												break;
											}
										}
										while (!( j == stop2 ));
									}}
									break ;
								}
								case 9: {
									// In cell 9, a '0' from the caller's string fails, while 'T'
									// passes without any test.
									if ( _de9im[i] == '0' )
										result = false ;
									break ;
								}
							} //case
							break ;
						}
						case '1':
						{
							// A '1' passes only at zero-based index 7 and fails in every other
							// cell.
							if ( i != 7 ){
								result = false ;
								break;
							}
							break ;
						}
						case '2':
						{
							// A '2' passes only at zero-based index 8 and fails in every other
							// cell.
							if ( i == 8 )
								break;
							result = false ;
							break;
						}
					} //case
					// Either a failed cell or a cell 7 that set done ends the walk.
					if ( !result || done )
						break ;
				}
				while (!( i == stop ));
			}}
			// As in RelateShapePolygon there is no null check here, so FGraphA must be set on
			// every path that reaches this line.
			if ( !(this.FGraphA as global::Internal.TopologyShape).IsCached() ){
				object tmp_459;
				tmp_459 = this.FGraphA;
				LorlaRel.RTL.__Global.FreeObject(ref tmp_459);
;
				this.FGraphA = (System.Object)(tmp_459);
			}
			return result;
		}

		/// <summary>
		/// Tests two shapes point by point using part 0 of each, with no helper objects. Two points
		/// count as equal when GisPoint2Point gives a value no greater than FSnapDistance. The nested loops
		/// cost sizeA × sizeB distance calls per cell.
		/// </summary>
		internal bool RelatePoints( 
			LorlaRel.RENNORIX.DRAROVEL_Shape _shpa,
			LorlaRel.RENNORIX.DRAROVEL_Shape _shpb,
			string _de9im
		)
		{
			// fResult starts true, so an empty pattern, or one whose cells all match no case,
			// passes.
			Boolean fResult = true ;
			int last = RTL.__Global.StringLast( _de9im ) ;
			int i ;
			{i = 0;
			int stop = last;
			i--;
			if ( i < stop ){
				do{
					i++ ;
					int idx0 ;
					int idx1 ;
					DRAROVEL_Point ptA;
					DRAROVEL_Point ptB;
					switch ( _de9im[i] ){
						case 'F':
						case 'f':
						{
							switch ( i+1 - 0 ){
								// An 'F' in cell 1 fails as soon as any pair lies within the snap
								// distance; for example, with FSnapDistance 0.5 a pair 0.3 apart
								// fails it and a pair 0.6 apart does not.
								case 1 : {
									{idx0 = 0;
									int stop2 = _shpa.GetPartSize( 0) - 1;
									idx0--;
									if ( idx0 < stop2 ){
										do{
											idx0++ ;
											ptA = _shpa.GetPoint( 0, idx0 ) ;
											{idx1 = 0;
											int stop3 = _shpb.GetPartSize( 0) - 1;
											idx1--;
											if ( idx1 < stop3 ){
												do{
													idx1++ ;
													ptB = _shpb.GetPoint( 0, idx1 ) ;
													if (  LorlaRel.RENNORIX.__Global.GisPoint2Point( ptA, ptB) <= this.FSnapDistance )
													{
														fResult = false ;
														break;
													}
												}
												while (!( idx1 == stop3 ));
											}}
											if ( !fResult )
												break;
										}
										while (!( idx0 == stop2 ));
									}}
									break ;
								}
								// An 'F' in cell 3 needs every point of A to have some point of B
								// within snap distance; each outer pass resets fResult to false,
								// and the first A point with no near B point ends the test failed.
								case 3 : {
									{idx0 = 0;
									int stop2 = _shpa.GetPartSize( 0) - 1;
									idx0--;
									if ( idx0 < stop2 ){
										do{
											idx0++ ;
											ptA = _shpa.GetPoint( 0, idx0 ) ;
											fResult = false ;
											{idx1 = 0;
											int stop3 = _shpb.GetPartSize( 0) - 1;
											idx1--;
											if ( idx1 < stop3 ){
												do{
													idx1++ ;
													ptB = _shpb.GetPoint( 0, idx1 ) ;
													if (  LorlaRel.RENNORIX.__Global.GisPoint2Point( ptA, ptB) <= this.FSnapDistance )
													{
														fResult = true ;
														break;
													}
												}
												while (!( idx1 == stop3 ));
											}}
											if ( !fResult )
												break;
										}
										while (!( idx0 == stop2 ));
									}}
									break ;
								}
								// This is cell 3 with the roles swapped: each B point needs some A
								// point within snap distance.
								case 7: {
									{idx0 = 0;
									int stop2 = _shpb.GetPartSize( 0) - 1;
									idx0--;
									if ( idx0 < stop2 ){
										do{
											idx0++ ;
											ptB = _shpb.GetPoint( 0, idx0 ) ;
											fResult = false ;
											{idx1 = 0;
											int stop3 = _shpa.GetPartSize( 0) - 1;
											idx1--;
											if ( idx1 < stop3 ){
												do{
													idx1++ ;
													ptA = _shpa.GetPoint( 0, idx1 ) ;
													if (  LorlaRel.RENNORIX.__Global.GisPoint2Point( ptA, ptB) <= this.FSnapDistance )
													{
														fResult = true ;
														break;
													}
												}
												while (!( idx1 == stop3 ));
											}}
											if ( !fResult )
												break;
										}
										while (!( idx0 == stop2 ));
									}}
									break ;
								}
								// An 'F' in cell 9 fails outright, while cells 2, 4, 5, 6 and 8
								// have no 'F' case and pass.
								case 9: {
									fResult = false ;
									break ;
								}
							} //case
							break ;
						}
						case '0':
						case 'T':
						case 't':
						{
							switch ( i+1 - 0 ){
								// A 'T' or '0' in cell 1 starts false and passes once any pair
								// lies within snap distance; if either part is empty it stays
								// false.
								case 1 : {
									fResult = false ;
									{idx0 = 0;
									int stop2 = _shpa.GetPartSize( 0) - 1;
									idx0--;
									if ( idx0 < stop2 ){
										do{
											idx0++ ;
											ptA = _shpa.GetPoint( 0, idx0 ) ;
											{idx1 = 0;
											int stop3 = _shpb.GetPartSize( 0) - 1;
											idx1--;
											if ( idx1 < stop3 ){
												do{
													idx1++ ;
													ptB = _shpb.GetPoint( 0, idx1 ) ;
													if (  LorlaRel.RENNORIX.__Global.GisPoint2Point( ptA, ptB) <= this.FSnapDistance )
													{
														fResult = true ;
														break;
													}
												}
												while (!( idx1 == stop3 ));
											}}
											if ( fResult )
												break;
										}
										while (!( idx0 == stop2 ));
									}}
									break ;
								}
								// '0' and 'T' fail outright in cells 2, 4, 5, 6 and 8.
								case 2:
								case 4:
								case 5:
								case 6:
								case 8: {
									fResult = false ;
									break ;
								}
								// This cell passes as soon as some A point has no B point within
								// snap distance; each outer pass starts true, and if part 0 of A
								// is empty fResult keeps its value from earlier cells.
								case 3 : {
									{idx0 = 0;
									int stop2 = _shpa.GetPartSize( 0) - 1;
									idx0--;
									if ( idx0 < stop2 ){
										do{
											idx0++ ;
											ptA = _shpa.GetPoint( 0, idx0 ) ;
											fResult = true ;
											{idx1 = 0;
											int stop3 = _shpb.GetPartSize( 0) - 1;
											idx1--;
											if ( idx1 < stop3 ){
												do{
													idx1++ ;
													ptB = _shpb.GetPoint( 0, idx1 ) ;
													if (  LorlaRel.RENNORIX.__Global.GisPoint2Point( ptA, ptB) <= this.FSnapDistance )
													{
														fResult = false ;
														break;
													}
												}
												while (!( idx1 == stop3 ));
											}}
											if ( fResult )
												break;
										}
										while (!( idx0 == stop2 ));
									}}
									break ;
								}
								// This is cell 3 with the roles swapped, passing once some B point
								// has no A point within snap distance.
								case 7: {
									{idx0 = 0;
									int stop2 = _shpb.GetPartSize( 0) - 1;
									idx0--;
									if ( idx0 < stop2 ){
										do{
											idx0++ ;
											ptB = _shpb.GetPoint( 0, idx0 ) ;
											fResult = true ;
											{idx1 = 0;
											int stop3 = _shpa.GetPartSize( 0) - 1;
											idx1--;
											if ( idx1 < stop3 ){
												do{
													idx1++ ;
													ptA = _shpa.GetPoint( 0, idx1 ) ;
													if (  LorlaRel.RENNORIX.__Global.GisPoint2Point( ptA, ptB) <= this.FSnapDistance )
													{
														fResult = false ;
														break;
													}
												}
												while (!( idx1 == stop3 ));
											}}
											if ( fResult )
												break;
										}
										while (!( idx0 == stop2 ));
									}}
									break ;
								}
								case 9: {
									// In cell 9, a '0' in the caller's string fails and a 'T'
									// passes.
									if ( _de9im[i] != '0' )
										break ;
									fResult = false ;
									break ;
								}
							} //case
							break ;
						}
						case '1':
						case '2':
						{
							// '2' is accepted only in the exterior-exterior cell, zero-based
							// index 8; '1' fails everywhere.
							if ( ( i == 8 )  && ( _de9im[i] == '2' ) )
								break ;
							fResult = false ;
							break ;
						}
					} //case
					if ( !fResult )
						break ;
				}
				while (!( i == stop ));
			}}
			return fResult ;
		}

		/// <summary>
		/// Builds a new shape of the same type and dimension as _mp0 and copies every part and
		/// every 3D point into it in order; null input, or a shape type other than arc, polygon,
		/// multipoint or point, returns null.
		/// </summary>
		internal LorlaRel.RENNORIX.DRAROVEL_Shape CloneShape( 
			LorlaRel.RENNORIX.DRAROVEL_Shape _mp0
		)
		{
			LorlaRel.RENNORIX.DRAROVEL_Shape dummy = null ;
			if ( _mp0 == null )
				return dummy ;

			switch ( _mp0.ShapeType ){
				case DRAROVEL_ShapeType.Arc: {
					dummy = new DRAROVEL_ShapeArc( null, null, false, 0, null, _mp0.Dimension) ;
					break ;
				}
				case DRAROVEL_ShapeType.Polygon: {
					dummy = new DRAROVEL_ShapePolygon( null, null, false, 0, null, _mp0.Dimension) ;
					break ;
				}
				case DRAROVEL_ShapeType.MultiPoint: {
					dummy = new DRAROVEL_ShapeMultiPoint( null, null, false, 0, null, _mp0.Dimension) ;
					break ;
				}
				case DRAROVEL_ShapeType.Point: {
					dummy = new DRAROVEL_ShapePoint( null, null, false, 0, null, _mp0.Dimension) ;
					break ;
				}
				default: {
					return dummy;
				}
			} //case
			// Parts and points are added between Lock and the matching Unlock at the end.
			dummy.Lock( DRAROVEL_Lock.Extent ) ;
			int lastPrt = _mp0.GetNumParts() - 1;
			int prt ;
			{prt = 0;
			int stop = lastPrt;
			prt--;
			if ( prt < stop ){
				do{
					prt++ ;
					// The part is opened before its points are added, and parts are copied in
					// their source order, so part indices in the copy match those in _mp0.
					dummy.AddPart() ;
					int last = _mp0.GetPartSize( prt) - 1;
					int pt ;
					{pt = 0;
					int stop2 = last;
					pt--;
					if ( pt < stop2 ){
						do{
							pt++ ;
							// GetPoint3D is used so that the copy keeps the points' third
							// coordinate as well as X and Y.
							dummy.AddPoint3D( _mp0.GetPoint3D( prt, pt) ) ;
						}
						while (!( pt == stop2 ));
					}}
				}
				while (!( prt == stop ));
			}}
			dummy.Unlock( ) ;
			return dummy ;
		}

		#endregion //protected

		#region public

		/// <summary>
		/// Right constructor.
		/// </summary>
		public  DRAROVEL_Topology()
		{
			global::Internal.cc6.VTki();

			// The global setting is read once here, so changing it later does not affect a
			// topology object that already exists.
			this.FForceShapeFixing = LorlaRel.RENNORIX.__Global.forceShapeFixing ;
			this.FProjectionLocked = false ;
			this.FForceFix = false ;
			this.FGraphA = null ;
			this.FGraphB = null ;
		} // DRAROVEL_Topology

		/// <summary>
		/// Determine the given arc is find in a list of shapes. If so, return
		/// the index
		/// </summary>
		/// <param name="_arc">
		/// arc to be searched (DRAROVEL_ShapeArc instance)
		/// </param>
		/// <param name="_shplist">
		/// list of shapes to be searched
		/// </param>
		/// <param name="_idx">
		/// index of matching arc is found in _shplist
		/// </param>
		/// <returns>
		/// TRUE if succeed; otherwise FALSE
		/// </returns>
		public bool ArcFind( DRAROVEL_ShapeArc _arc ,
							 System.Collections.IList _shplist ,
							 ref int _idx
						   )
		{
			DRAROVEL_Point ptLine;
			DRAROVEL_Point ptNew;

			int numParts;
			int numPoints;
			int i;
			int j;
			int idx ;
			int numSamePoints;

			bool res = false;
			// _idx is set to -1 before any search, so a call that finds no candidates at all
			// returns false with _idx at -1.
			_idx = -1;

			DRAROVEL_Extent ex ;
			// The extent used to prefilter the candidates depends on the arc's lock level: Extent
			// at Projection level or above, ProjectedExtent below it.
			if ( LorlaRel.RENNORIX.__Global.GisLockGreaterThanEqual( _arc.LockLevel, DRAROVEL_Lock.Projection))
				ex = _arc.Extent ;
			else
				ex = _arc.ProjectedExtent;

			// The prefilter keeps arcs from _shplist that are not deleted, are not _arc itself
			// (the same Uid on the same layer object), and at least partly overlap that extent.
			var closeShapes = new RTL.TList<DRAROVEL_ShapeArc>() ;

			DRAROVEL_ShapeArc arcShape ;
			int last = _shplist.Count - 1;
			{i = 0;
			int stop = last;
			i--;
			if ( i < stop ){
				do{
					i++ ;
					// Entries that are not arcs give null through the cast and are skipped.
					arcShape = _shplist[i] as DRAROVEL_ShapeArc ;
					if ( arcShape == null )
						continue ;
					if ( (arcShape.IsDeleted) )
						continue ;

					// if (arcShape != _arc) and (arcShape is within _arc._extent) then add to list
					if ( ( ( arcShape.Uid !=  _arc.Uid ) || 
						(!Object.ReferenceEquals(arcShape.Layer, _arc.Layer)) ) && arcShape.IsInsideExtent(ex, DRAROVEL_InsideType.Partial))
						closeShapes.Add( arcShape ) ;
				}
				while (!( i == stop ));
			}}

			// find shape in closeShapes match with _arc

			int numPartsForArc = _arc.GetNumParts();
			int lastj = closeShapes.Count - 1;
			{i = 0;
			int stop = lastj;
			i--;
			if ( i < stop ){
				do{
					i++ ;
					arcShape = closeShapes[i];

					numParts = arcShape.GetNumParts();
					// res is set true and only switched off by a mismatch, and _idx holds the
					// candidate's position in closeShapes, not in _shplist.
					res = true;
					_idx = i;

					// compare number of parts
					if( numParts != numPartsForArc )
						res = false ;
					else{
						// compare parts
						int lastk = numParts - 1;
						{j = 0;
						int stop1 = lastk;
						j--;
						if ( j < stop1 ){
							do{
								j++ ;
								// Part sizes are compared part by part before any coordinate, so a
								// size mismatch ends the comparison without reading points.
								numPoints = arcShape.GetPartSize( j );
								numSamePoints = _arc.GetPartSize( j );

								// compare number of points in arc (per part)
								if ( numPoints != numSamePoints )
								{
									res = false ;
									break;
								}
								int lastl = numPoints - 1;
								{idx = 0;
								int stop2 = lastl;
								idx--;
								if ( idx < stop2 ){
									do{
										idx++ ;
										ptLine = arcShape.GetPoint( j, idx );
										ptNew = _arc.GetPoint( j, idx);
										// Coordinates must match exactly, with no snap tolerance,
										// and in the same point order; only X and Y are compared.
										if (  ( ptLine.X != ptNew.X ) || ( ptLine.Y != ptNew.Y ) ) 
										{
											res = false ;
											break;
										}
									}
									while (!( idx == stop2 ));
								}}
								if ( !res )
									break ;
							}
							while (!( j == stop1 ));
						}}
						// The first candidate that matches fully ends the search, keeping res true
						// and _idx on that candidate.
						if ( res )
							break;
					}
				}
				while (!( i == stop ));
			}}

			// check if the same shape was found in shapeList
			// if yes assign result by found _arc._layer
			// this part is required in that stage, because
			// closeShapes can contains bidirectional shapes
			// (bug 0000070)
			if ( res )
			{
				// The match is found again in _shplist by its layer and Uid, so that _idx ends up
				// as a position in the caller's list.
				DRAROVEL_LayerVector layer = closeShapes[ _idx ].Layer as DRAROVEL_LayerVector;
				last = _shplist.Count - 1;
				{i = 0;
				int stop = last;
				i--;
				if ( i < stop ){
					do{
						i++ ;
						arcShape = _shplist[i] as DRAROVEL_ShapeArc;
						if ( ( arcShape != null ) &&
							 ( arcShape.Layer ==  layer ) && 
							 ( closeShapes[ _idx ].Uid ==  arcShape.Uid))
						{
							_idx = i ;
							break;
						}
					}
					while (!( i == stop ));
				}}
			}

			object tmp_460;
			tmp_460 = closeShapes;
			// The temporary candidate list is freed on both outcomes before the result is
			// returned.
			LorlaRel.RTL.__Global.FreeObject(ref tmp_460);
;
			closeShapes = (RTL.TList<DRAROVEL_ShapeArc>)(tmp_460);

			return res;
		}
		#endregion //public

	}
}
