/*
 * Implements an interactive map-editor tool that builds a circular arc from three mouse inputs,
 * whose meaning (start, end, second or center point, or a point that fixes an angle, chord or
 * radius) depends on the selected arc mode. Mouse handlers convert screen positions to map
 * coordinates and store them in the shared FPoints buffer. FPointsCount counts the fixed inputs,
 * and the slot just after them holds the live cursor. Painting previews a helper line, a distance
 * label and, once two points are fixed, the candidate arc. The third mouse release turns the arc
 * into editor vertices inside an editor update and chains the next arc from its end, with
 * notifyStage prompting for each next input.
 */
using System;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Points are fixed on mouse release. After the third release the arc is committed and the tool
	/// restarts with one fixed point, so consecutive arcs join end to end.
	/// </summary>
	public class DRAROVEL_EditorToolArc : DRAROVEL_EditorToolAbstract
	  {
		#region Global

		/// <summary>
		///   Start point of the arc.
		/// </summary>
		internal DRAROVEL_Point StartPoint ;
		/// <summary>
		///   Second point of the arc.
		/// </summary>
		internal DRAROVEL_Point SecondPoint ;
		/// <summary>
		///   End point of the arc.
		/// </summary>
		internal DRAROVEL_Point EndPoint ;
		/// <summary>
		///   Center point of the arc.
		/// </summary>
		internal DRAROVEL_Point CenterPoint ;
		/// <summary>
		///   Arc editing mode.
		/// </summary>
		internal DRAROVEL_EditorToolArcMode FMode ;

		/// <summary>
		/// Labels the segment from the last fixed point to the cursor slot with FDistance, which is
		/// not computed here. The label is centred on that segment's screen midpoint. It needs
		/// FPointsCount of at least 1, which DoCanvasPaint guarantees.
		/// </summary>
		private void drawDistance()
		{
			string txt = LorlaRel.RTL.__Global.Format( "%f", new object[]{ FDistance } ) ;
			System.Drawing.Point caption = FRenderer.CanvasTextExtent( txt ) ;
			DRAROVEL_Point pt = global::Internal.EditorGeometry.MiddlePoint( FPoints[FPointsCount - 1], FPoints[FPointsCount] ) ;
			System.Drawing.Point sciPt = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(pt) ;
			System.Drawing.Point textLeftTop = sciPt;
			System.Drawing.Rectangle textRect = global::Internal.EditorGeometry.CenterRect( textLeftTop, caption ) ;
			drawCanvasText( txt, textRect ) ;
		}

		/// <summary>
		/// Draws a helper-pen line between the first two slots. While only one point is fixed,
		/// FPoints[1] is the cursor position written by DoMouseMove, so the line follows the mouse.
		/// </summary>
		private void drawHelpers()
		{
			prepareHelperPen();
			System.Drawing.Point pt1 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[0] );
			System.Drawing.Point pt2 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[1] );


			FRenderer.CanvasDrawLine( pt1.X, pt1.Y, pt2.X, pt2.Y );
		}

		/// <summary>
		/// Previews the arc while two points are fixed and FPoints[2] holds the cursor. The
		/// start-end-second mode draws a canvas arc from the circumscribed circle. Every other mode
		/// fits vvArc, draws a helper line and, if the fit succeeds, draws the arc as a screen
		/// polyline.
		/// </summary>
		private void drawModifiedArc()
		{
			DRAROVEL_Point focus ;
			double svX, svY, param;
			double angleStart, angleStop;
			bool ok ;
			global::Internal.CircularArc vvArc ;
			global::Internal.ArcLinearizationParams arcParams ;
			System.Drawing.Point pt0, pt1, pt2;
			DRAROVEL_Point []useArray;
			focus = new DRAROVEL_Point();
			angleStart = 0 ;
			angleStop = 0 ;
			vvArc = new global::Internal.CircularArc();
			arcParams = new global::Internal.ArcLinearizationParams();
			// These are the same linearization values that addArc sets, so the preview arc and the
			// committed arc are fitted with identical settings.
			arcParams.ofB = 45;
			arcParams.nf8 = 0.1;
			vvArc.SetParams( arcParams );
			// ok stays false in the start-end-second mode, which draws directly, so the polyline
			// step after the switch is skipped for that mode.
			ok = false ;
		  {
				pt0 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[0] );
				pt1 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[1] );
				pt2 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[2] );
				switch ( FMode )
				{
						case DRAROVEL_EditorToolArcMode.AmStartEndSecond:
						{
							// When CircleCenter returns false, nothing is drawn for this mode.
							if (global::Internal.EditorGeometry.CircleCenter( FPoints[0], FPoints[1], FPoints[2], ref focus ))
							{
								prepareMainPen();
								System.Drawing.Point centrePoint = (FParent as DRAROVEL_EditorHelper)
									.Viewer.MapToScreen(focus);
								System.Drawing.Point radiusPoint = (FParent as DRAROVEL_EditorHelper)
									.Viewer.MapToScreen(focus);
								System.Drawing.Point first = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[2] );
								// The radius is measured in screen pixels, from the mapped centre
								// to the mapped cursor point, so it matches the screen-space
								// centre passed to CanvasDrawArc.
								int radius = global::Internal.EditorGeometry.IntDistance(radiusPoint, first );
								FRenderer.CanvasDrawLine( pt2.X, pt2.Y, centrePoint.X, centrePoint.Y );
								global::Internal.EditorGeometry.ArcAngles( FPoints[0], FPoints[2], FPoints[1], focus, ref angleStart, ref angleStop );
								// The start angle and the sweep (angleStop minus angleStart) are
								// converted to degrees and negated. For example, a start of π/2
								// and a stop of π give a start of -90 and a sweep of -90.
								FRenderer.CanvasDrawArc( centrePoint.X, centrePoint.Y, radius, (float)( -LorlaRel.RTL.__Global.RadToDeg( angleStart ) ), (float)( -LorlaRel.RTL.__Global.RadToDeg( angleStop - angleStart ) ));
							}
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartSecondEnd:
						{
							// The three points are fitted in click order: start, second, and the
							// cursor as the end.
							ok = vvArc.FitIntoThreePoints( new DRAROVEL_Point[]{ FPoints[0], FPoints[1], FPoints[2] } );
							prepareHelperPen();
							FRenderer.CanvasDrawLine( pt1.X, pt1.Y, pt2.X, pt2.Y );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartCenterEnd:
						{
							ok = vvArc.FitStartCenterEnd( FPoints[0], FPoints[1], FPoints[2] ) ;
							prepareHelperPen();
							FRenderer.CanvasDrawLine( pt1.X, pt1.Y, pt2.X, pt2.Y );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartCenterAngle:
						{
							// The angle input is the direction from the fixed centre to the
							// cursor.
							param = global::Internal.EditorGeometry.Angle( CenterPoint, FPoints[2], true );
							ok = vvArc.FitStartCenterAngle( FPoints[0], FPoints[1], param );
							prepareHelperPen();
							FRenderer.CanvasDrawLine( pt1.X, pt1.Y, pt2.X, pt2.Y );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartCenterChord:
						{
							// In the chord modes, the chord length is the distance from the start
							// point to the cursor.
							svX = global::Internal.EditorGeometry.Distance( StartPoint, FPoints[2] );
							ok = vvArc.FitStartCenterChord( StartPoint, CenterPoint, svX );
							prepareHelperPen();
							// Unlike the other fitted modes, this helper line runs from the start
							// point, pt0, to the cursor.
							FRenderer.CanvasDrawLine( pt0.X, pt0.Y, pt2.X, pt2.Y );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartEndAngle:
						{
							// The angle input is the direction from the start point toward the
							// cursor.
							param = global::Internal.EditorGeometry.Angle( StartPoint, FPoints[2], true );
							ok = vvArc.FitStartEndAngle( StartPoint, EndPoint, param );
							prepareHelperPen();
							FRenderer.CanvasDrawLine( pt1.X, pt1.Y, pt2.X, pt2.Y );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartEndRadius:
						{
							// The radius input is the distance from the end point to the cursor.
							svY = global::Internal.EditorGeometry.Distance( EndPoint, FPoints[2] );
							ok = vvArc.FitStartEndRadius( StartPoint, EndPoint, svY ) ;
							prepareHelperPen();
							FRenderer.CanvasDrawLine( pt1.X, pt1.Y, pt2.X, pt2.Y );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmCenterStartEnd:
						{
							// The center-first modes call the same start-center fits with the
							// named fields. Only the click order, set in collectPoints, differs
							// from the start-center modes.
							ok = vvArc.FitStartCenterEnd( StartPoint, CenterPoint, FPoints[2] );
							prepareHelperPen();
							FRenderer.CanvasDrawLine( pt1.X, pt1.Y, pt2.X, pt2.Y );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmCenterStartAngle:
						{
							param = global::Internal.EditorGeometry.Angle( StartPoint, FPoints[2], true );
							ok = vvArc.FitStartCenterAngle( StartPoint, CenterPoint, param );
							prepareHelperPen();
							FRenderer.CanvasDrawLine( pt1.X, pt1.Y, pt2.X, pt2.Y );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmCenterStartChord:
						{
							svX = global::Internal.EditorGeometry.Distance( StartPoint, FPoints[2] );
							ok = vvArc.FitStartCenterChord( StartPoint, CenterPoint, svX );
							prepareHelperPen();
							FRenderer.CanvasDrawLine( pt1.X, pt1.Y, pt2.X, pt2.Y );
						}
							break ;
				}
				if (ok)
				{
					// Holding Ctrl snaps the fitted arc's angle. addArc applies the same snap, so
					// the preview matches the committed result.
					if ((FParent as DRAROVEL_EditorHelper).CtrlPressed)
							global::Internal.CircularArcSnap.SnapArcAngle( ref vvArc );
					prepareMainPen();
					// The preview passes a fixed 45 to Linearize, whereas addArc passes a value
					// derived from the arc's sweep.
					useArray = vvArc.Linearize( 45 );
					// A null result gives a length of zero, so no vertex is mapped and an empty
					// array is passed on.
					System.Drawing.Point[] arr1;int len3 = useArray== null?0:useArray.Length;
					arr1 = new System.Drawing.Point[len3];
					for( int ii__=0; ii__<len3; ii__++)
					{
						arr1[ii__] = (FParent as DRAROVEL_EditorHelper)
							.Viewer.MapToScreen(useArray[ii__]);
					}
					FRenderer.CanvasDrawPolyLine( arr1 );
				}
			}
		}

		/// <summary>
		/// Commits the arc for the current mode into the edited shape, and wraps all insertions in
		/// beginUpdatingEditor and endUpdatingEditor. DoMouseUp calls it once FPoints[0..2] hold
		/// the three inputs. FLastPoint ends up equal to FPoints[1], which the fitted modes replace
		/// with the arc's end point on success.
		/// </summary>
		private void addArc(
			System.Drawing.Point mousePosition
		)
		{
			int i ;
			double angleStart, angleStop, angleStep, angle ;
			int arcPointCount ;
			double param ;
			double svY, svX ;
			double rotation ;
			DRAROVEL_Point3D pt ;
			double sinRot, cosRot ;
			double sinPhi, cosPhi ;
			bool ok ;
			double angleTurn;
			DRAROVEL_Point focus ;
			global::Internal.CircularArc vvArc;
			global::Internal.ArcLinearizationParams arcParams ;
		  {
				pt = new DRAROVEL_Point3D();
				sinRot = 0 ;
				cosRot = 0 ;
				sinPhi = 0 ;
				cosPhi = 0 ;
				angleStart = 0 ;
				angleStop = 0 ;
				focus = new DRAROVEL_Point();
				vvArc = new global::Internal.CircularArc();
				beginUpdatingEditor();
				arcParams = new global::Internal.ArcLinearizationParams();
				arcParams.ofB = 45;
				arcParams.nf8 = 0.1;
				vvArc.SetParams( arcParams );
				applyLockedParams();
				ok = false ;
				switch ( FMode )
				{
						case DRAROVEL_EditorToolArcMode.AmStartEndSecond:
						{
							// A full turn from 0 is the default if CircleCenter fails; focus then
							// keeps its initial value.
							angleStart = 0 ;
							angleStop = 2 * Math.PI ;
							rotation = 0 ;

							// The arguments are ordered start, second (FPoints[2]), end
							// (FPoints[1]), matching the ArcAngles call in drawModifiedArc.
							if ( global::Internal.EditorGeometry.CircleCenter( FPoints[0], FPoints[2], FPoints[1], ref focus ) )
							{
								global::Internal.EditorGeometry.ArcAngles( FPoints[0], FPoints[2], FPoints[1], focus, ref angleStart,
									ref angleStop );
							}

							// svX is the radius, the distance from the centre to the second point.
							svX = global::Internal.EditorGeometry.Distance( focus, FPoints[2] );
							// rotation is 0, so sinRot is 0 and cosRot is 1, and the formulas
							// below reduce to X = r·cosφ + cx and Y = −r·sinφ + cy.
							LorlaRel.RTL.__Global.SinCos( -rotation, ref sinRot, ref cosRot );
							param = angleStop - angleStart;
							// Shifting the difference by two whole turns (±4π) keeps the
							// dividend's sign equal to the difference's sign before FloatMod
							// reduces it by one full turn.
							if( param > 0)
								angleTurn = global::Internal.EditorGeometry.FloatMod( (
									angleStop - angleStart + (4 * Math.PI) ) , ( 2 * Math.PI ) );
							else
								angleTurn = global::Internal.EditorGeometry.FloatMod( (
									angleStop - angleStart - (4 * Math.PI) ) , ( 2 * Math.PI ) );
							// A sweep of a whole turn reduces to 0. It is restored to a full
							// circle unless the start and stop angles are actually equal.
							if (angleTurn == 0 && angleStop != angleStart )
							{
								angleTurn = 2 * Math.PI;
							}
							// The density is 90 vertices per full turn, rounded, with a floor of
							// 4. A sweep of π gives 45, while a sweep of 0.1 rad gives about 1.4,
							// which is raised to 4.
							arcPointCount = (int)LorlaRel.RTL.__Global.RoundS(System.Math.Abs(angleTurn) / (2 * Math.PI) * 90);
							arcPointCount = System.Math.Max( 4, arcPointCount);
							angleStep = angleTurn / (arcPointCount);
							// The angle walks from angleStart in equal steps. Because the loop
							// runs to arcPointCount inclusive, it yields arcPointCount + 1
							// vertices, for example 46 for a half circle, covering both ends.
							angle = angleStart;
							// multiply points
							for(i=0; i<=arcPointCount;i++)
							{
								LorlaRel.RTL.__Global.SinCos(angle, ref sinPhi, ref cosPhi);
								pt.Y = -svX * sinPhi * cosRot + svX * cosPhi * sinRot + focus.Y;
								pt.X = svX * cosPhi * cosRot + svX * sinPhi * sinRot + focus.X;
								pt.Z = 0;
								if (i == 0)
									Editor.InsertPointEx( Editor.PointPos, pt );
								else
									Editor.InsertPoint(Editor.PointPos + 1, pt );
								angle += angleStep;
							}
							// Here FPoints[1] is the clicked end point. DoMouseUp copies it to
							// FPoints[0] to start the next arc.
							FLastPoint = FPoints[1];
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartSecondEnd:
						{
							ok = vvArc.FitIntoThreePoints( new DRAROVEL_Point[]{ FPoints[0], FPoints[1], FPoints[2] } );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartCenterEnd:
						{
							ok = vvArc.FitStartCenterEnd( FPoints[0], FPoints[1], FPoints[2] );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartCenterAngle:
						{
							param = global::Internal.EditorGeometry.Angle( CenterPoint, FPoints[2], true );
							ok = vvArc.FitStartCenterAngle( FPoints[0], FPoints[1], param );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartCenterChord:
						{
							svX = global::Internal.EditorGeometry.Distance( StartPoint, FPoints[2] );
							ok = vvArc.FitStartCenterChord( StartPoint, CenterPoint, svX);
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartEndAngle:
						{
							param = global::Internal.EditorGeometry.Angle( StartPoint, FPoints[2], true );
							ok = vvArc.FitStartEndAngle( StartPoint, EndPoint, param);
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmStartEndRadius:
						{
							svY = global::Internal.EditorGeometry.Distance( EndPoint, FPoints[2] );
							ok = vvArc.FitStartEndRadius( StartPoint, EndPoint, svY );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmCenterStartEnd:
						{
							ok = vvArc.FitStartCenterEnd( StartPoint, CenterPoint, FPoints[2] );
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmCenterStartAngle:
						{
							param = global::Internal.EditorGeometry.Angle( StartPoint, FPoints[2], true );
							ok = vvArc.FitStartCenterAngle( StartPoint, CenterPoint, param);
						}
							break ;
						case DRAROVEL_EditorToolArcMode.AmCenterStartChord:
						{
							svX = global::Internal.EditorGeometry.Distance( StartPoint, FPoints[2] );
							ok = vvArc.FitStartCenterChord( StartPoint, CenterPoint, svX );
						}
							break ;
				}

				// All fitted modes share this commit path, and it runs only when their fit
				// succeeded.
				if (ok)
				{
					if ((FParent as DRAROVEL_EditorHelper).CtrlPressed)
							global::Internal.CircularArcSnap.SnapArcAngle( ref vvArc );
					param = vvArc.EndAngle - vvArc.StartAngle;
					if( param > 0)
						angleTurn = global::Internal.EditorGeometry.FloatMod( (vvArc.EndAngle - vvArc.StartAngle + (4 * Math.PI) ) , ( 2 * Math.PI ) );
					else
						angleTurn = global::Internal.EditorGeometry.FloatMod( (vvArc.EndAngle - vvArc.StartAngle - (
							4 * Math.PI) ) , ( 2 * Math.PI ) );
					if (angleTurn == 0 )
					{
						if (angleStop != angleStart)
							angleTurn = 2 * Math.PI;
					}
					else if (angleTurn < 0)
					{
						angleTurn = ( 2 * Math.PI) - angleTurn;
					}
					// This uses the same density rule as the start-end-second branch: 90 per full
					// turn, with a floor of 4.
					arcPointCount = (int)LorlaRel.RTL.__Global.RoundS(System.Math.Abs(angleTurn) / (2 * Math.PI) * 90);
					arcPointCount = System.Math.Max( 4, arcPointCount);
					// multiply points
					DRAROVEL_Point[] FPointsArc = vvArc.Linearize( arcPointCount );
					int len5 = FPointsArc== null?0:FPointsArc.Length;
					int i__;
					int len6__ = len5 - 1;
					// Each linearized point is lifted to 3D with Z forced to 0, then inserted the
					// same way as in the start-end-second branch.
					for(i__=0; i__<=len6__;i__++)
					{
						pt = __Global.GisPoint3DFrom2D(FPointsArc[i__]);
						pt.Z = 0;
						if (i__ == 0)
							Editor.InsertPointEx(Editor.PointPos, pt );
						else
							Editor.InsertPoint(Editor.PointPos + 1, pt );
					}
					// The fitted arc's end point, not the clicked cursor, becomes FPoints[1].
					// After DoMouseUp copies it to FPoints[0], the next arc starts exactly where
					// this one ended.
					FPoints[1] = vvArc.EndPoint( true );
					FLastPoint = FPoints[1];
				}
				// This closes the update opened at the top of the method, on both the success and
				// failure paths of the fit.
				endUpdatingEditor();
			}
		}

		/// <summary>
		/// Chooses the prompt from FMode and FPointsCount: 0 asks for the first input, 1 for the
		/// second, and any higher count for the third. The order mirrors the slot assignment in
		/// collectPoints; for example, start-end-second asks for the end point before the second
		/// point.
		/// </summary>
		private void notifyStage()
		{
			switch ( FMode )
			{
					case DRAROVEL_EditorToolArcMode.AmStartEndSecond:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_LAST_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_SECOND_POINT ));
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartSecondEnd:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_SECOND_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_LAST_POINT ));
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartCenterEnd:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CENTER_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_LAST_POINT ));
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartCenterAngle:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CENTER_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_ANGLE ));
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartCenterChord:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CENTER_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CHORD ));
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartEndAngle:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_LAST_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_ANGLE ));
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartEndRadius:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_LAST_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_RADIUS ));
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmCenterStartEnd:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CENTER_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_LAST_POINT ));
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmCenterStartAngle:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CENTER_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_ANGLE ));
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmCenterStartChord:
					{
						if (0 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CENTER_POINT ));
						else if (1 == FPointsCount)
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ));
						else
							notifyAction(__Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CHORD ));
					}
						break ;
			}
		}

		/// <summary>
		/// Copies FPoints[index] into the named field for the mode's slot order. Modes whose third
		/// input is an angle, chord or radius record only indices 0 and 1, because that input is
		/// read from FPoints[2] directly. Indices outside 0..2 are ignored.
		/// </summary>
		private void collectPoints( int index )
		{
			DRAROVEL_Point pt = FPoints[index];
			switch ( FMode )
			{
					case DRAROVEL_EditorToolArcMode.AmStartEndSecond:
					{
						if ( index == 0 )
							StartPoint = pt;
						else if (index == 1)
							EndPoint = pt;
						else if (index == 2)
							SecondPoint = pt;
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartSecondEnd:
					{
						if ( index == 0 )
							StartPoint = pt;
						else if (index == 1)
							SecondPoint = pt;
						else if (index == 2)
							EndPoint = pt;
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartCenterEnd:
					{
						if ( index == 0 )
							StartPoint = pt;
						else if (index == 1)
							CenterPoint = pt;
						else if (index == 2)
							EndPoint = pt;
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartCenterAngle:
					{
						if ( index == 0 )
							StartPoint = pt;
						else if( index == 1)
							CenterPoint = pt;
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartCenterChord:
					{
						if ( index == 0 )
							StartPoint = pt;
						else if (index == 1)
							CenterPoint = pt;
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartEndAngle:
					{
						if ( index == 0 )
							StartPoint = pt;
						else if (index == 1)
							EndPoint = pt;
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmStartEndRadius:
					{
						if ( index == 0 )
							StartPoint = pt;
						else if (index == 1)
							EndPoint = pt;
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmCenterStartEnd:
					{
						if ( index == 0 )
							CenterPoint = pt;
						else if (index == 1)
							StartPoint = pt;
						else if (index == 2)
							EndPoint = pt;
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmCenterStartAngle:
					{
						if ( index == 0 )
							CenterPoint = pt;
						else if (index == 1)
							StartPoint = pt;
					}
						break ;
					case DRAROVEL_EditorToolArcMode.AmCenterStartChord:
					{
						if ( index == 0 )
							CenterPoint = pt;
						else if (index == 1)
							StartPoint = pt;
					}
						break ;
			}
		}

        /// <summary>
        ///   <para>
        ///     Arc editing mode.
        ///   </para>
        /// </summary>
        public DRAROVEL_EditorToolArcMode  Mode
		{
			get {
				return getMode();
			}
			set {
				// setMode only stores the value. It does not reset FPointsCount or refresh the
				// prompt.
				setMode( value );
			}
		}

		#endregion Global
		#region Protected
		internal void setMode( DRAROVEL_EditorToolArcMode value )
		{
			FMode = value ;
		}

		internal DRAROVEL_EditorToolArcMode getMode()
		{
			return FMode ;
		}

		/// <inheritdoc/>
		protected internal override
			 void init (
				  )
		{
			FName = "Arc tool" ;
			  // There are four slots: three inputs plus the cursor. After the third press,
			  // DoMouseMove writes FPoints[3].
			  System.Array.Resize(ref FPoints, 4);
			FPointsCount = 0 ;
			base.init( ) ;
			// The prompt is issued after base initialization, so the first-input request matches
			// the current mode.
			notifyStage();
		}

        /// <inheritdoc/>
		protected internal override
			 void restoreState (
				   DRAROVEL_Point[] _points
				  )
		{
		}

        #endregion Protected

		#region Public

		/// <inheritdoc/>
		public override void
			 DoMouseDown( System.Drawing.Point _pt )
		{
			// A press records a new point and advances FPointsCount. DoMouseUp then overwrites the
			// same slot with the release position.
			DRAROVEL_Point p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap(_pt);
			FPoints[FPointsCount] = p ;

			FPointsCount++;
			notifyStage();
		}

		/// <inheritdoc/>
		public override void
			 DoMouseMove (
				System.Drawing.Point _pt
				)
		{
			// Writes the cursor into the slot just past the fixed points, which the preview and
			// the distance label read. FPointsCount is unchanged.
			DRAROVEL_Point p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap(_pt);
			FPoints[FPointsCount] = p ;
		}

		/// <inheritdoc/>
		public override void
			 DoMouseUp(
				System.Drawing.Point _pt
				)
		{
			DRAROVEL_Point p ;
			// A count of 3 means the third press has happened. The count is dropped to 2 so the
			// release position lands in FPoints[2], the third input that addArc reads.
			if( FPointsCount == 3 )
			{
				FPointsCount = FPointsCount - 1 ;
				p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap(_pt);
				FPoints[FPointsCount] = p ;
				addArc( _pt );
				// Restarts with one fixed point: FPoints[1], which addArc sets to the fitted end
				// when the fit succeeds, becomes the new first point, so the next arc chains on.
				FPointsCount = 1;
				FPoints[0] = FPoints[FPointsCount];
				notifyStage();
			}
			else
			{
				p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap(_pt);
				// Before the third press, the release replaces the point stored by the matching
				// press.
				FPoints[FPointsCount -1 ] = p ;
			}
			// This runs after either branch. After a commit FPointsCount is 1, so the chained
			// first point is recorded as the mode's first field: the start, or the center in
			// center-first modes.
			collectPoints( FPointsCount - 1);
		}

		/// <inheritdoc/>
		public override void
			 DoCanvasPaint (
				  )
		{
			// Nothing is previewed until a point is fixed, since drawDistance reads
			// FPoints[FPointsCount - 1].
			if( FPointsCount == 0 )
				return;
			applyLockedParams();
			drawHelpers();
			drawDistance();

			//currently drawing arc - find arc points
			if( FPointsCount == 2 )
			{
				// With two fixed points, FPoints[2] is the cursor, which supplies the three inputs
				// that drawModifiedArc reads.
				drawModifiedArc();
			}
		}

        /// <inheritdoc/>
		override public DRAROVEL_EditorToolAbstract.MetaClass GetMetaClass()
		{
			// Returns the shared metaclass instance, whose @new creates another
			// DRAROVEL_EditorToolArc.
			return DRAROVEL_EditorToolArc.MetaClass.Instance;
		}

		/// <summary>
		///   Constructor.
		/// </summary>
		public DRAROVEL_EditorToolArc(
		)
		: base()
		{
		}

		#endregion Public

		#region MetaClass

		/// <summary>
		///   Implementation of singleton Metaclass.
		/// </summary>
		public class MetaClass : DRAROVEL_EditorToolAbstract.MetaClass
		{
			/// <summary>
			///   Implementation of singleton Metaclass.
			/// </summary>
			public readonly static new MetaClass Instance = new DRAROVEL_EditorToolArc.MetaClass() ;

			/// <summary>
			///   Protected constructor.
			/// </summary>
			protected internal MetaClass()
				: base()
			{
			}
			static MetaClass()
			{
			}

			/// <inheritdoc/>
			override public System.Type ActualType()
			{
				return typeof ( DRAROVEL_EditorToolArc ) ;
			}

			/// <inheritdoc/>
			override public object @new()
			{
				return new DRAROVEL_EditorToolArc() ;
			}

		}

		#endregion MetaClass
	}
}
