/*
 * A WinForms panel that hosts a map viewer, turning keyboard, mouse, paint, resize and gesture
 * window messages into calls on the inner viewer fGIS_IView and the helper fWndHelper. Most public
 * members here forward to fGIS_IView. The mouse down, move and up handlers share state across one
 * press: the drag flags zoomDragging, zoomWindowDragging and FEditingDragging, the anchor
 * FStartPosition, and the last recorded point FFirstZoomPoint, where int.MinValue in X means no
 * point is recorded. The constructor tries the SkiaSharp renderer, then SharpDX, then the WinForms
 * renderer. Dispose frees owned objects once, guarded by controlDisposed.
 */
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms {
    /// <summary>
    ///   Control designed to display a map which can be added to any form.  
    /// </summary>
    public partial class DRAROVEL_ViewerWnd : System.Windows.Forms.Panel, LorlaRel.RENNORIX.IGIS_Viewer,
        global::LorlaRel.RENNORIX.IGIS_ViewerParent, LorlaRel.RENNORIX.IGIS_ViewerWnd {
        /// <summary>
        /// For internal use. 
        /// </summary>
        /// <param name="_e">
        /// event arguments
        /// </param>
        protected override void OnKeyUp( System.Windows.Forms.KeyEventArgs _e ) {
            // The custom FOnKeyUp handler runs first. If it sets Handled, base.OnKeyUp is skipped,
            // so the control's standard KeyUp event is not raised for that key.
            if ( FOnKeyUp != null ) {
                FOnKeyUp( this, _e );
                if ( _e.Handled )
                    return;
            }

            base.OnKeyUp( _e );
        }

        /// <summary> 
        /// On mouse down.
        /// </summary>
        /// <param name="_e"> 
        /// event arguments
        /// </param>
        protected override void OnMouseDown( System.Windows.Forms.MouseEventArgs _e ) {
            // During a non-tiled paint a press only asks the helper to cancel the update if it
            // can, and is then dropped. base.OnMouseDown is not reached on this path, so the
            // MouseDown event is not raised.
            if ( !TiledPaint && InPaint ) {
                fWndHelper.UpdateCancelOptional();
                return;
            }

            // The base call comes before the empty check, so MouseDown subscribers are notified
            // even when the viewer has nothing to show.
            base.OnMouseDown( _e );
            if ( IsEmpty )
                return;

            // if gesture is active ignore it due to glitches
            if ( fWndHelper.GestureActive() )
                return;

            // The pointer timing is prepared before GetPointerMode reads the pointer kind. The
            // same order is used in the move and up handlers.
            PreparePointerTime();

            // If the optional cancel reports that it stopped an update, the press is consumed and
            // no drag or edit starts.
            if ( !TiledPaint && fWndHelper.UpdateCancelOptional() )
                return;

            // The coordinates come from the event. Key and button state below are read from the
            // static Control.ModifierKeys and Control.MouseButtons instead, so they reflect the
            // state at the moment of handling.
            int x = _e.X;
            int y = _e.Y;

            DRAROVEL_PointerMode pmode = GetPointerMode();

            // 3D view: in Select mode the press goes to the gesture helper. In other 3D modes,
            // only the configured button reaches Viewer3D, with coordinates narrowed to short. The
            // return keeps the 2D logic and the IsBusy check from running in 3D.
            if ( View3D ) {
                if ( FViewer3D.Mode == DRAROVEL_Viewer3DMode.Select ) {
                    // Each flag uses the pattern (state & bit) == 0 == false, which is true when
                    // the bit is set. For example, with Shift held, ModifierKeys & Shift is
                    // non-zero, the inner test yields false, and the flag becomes true.
                    fWndHelper.GestureMouseDown(
                        ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift )
                        == 0 ) == false,
                        ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt )
                        == 0 ) == false,
                        ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control )
                        == 0 ) == false,
                        ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left )
                        == 0 ) == false,
                        ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right )
                        == 0 ) == false,
                        ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle )
                        == 0 ) == false,
                        ( pmode == DRAROVEL_PointerMode.Touch ),
                        ( pmode == DRAROVEL_PointerMode.Pen ),
                        x,
                        y
                        );
                } else {
                    // The configured button is compared with _e.Button. Other buttons do nothing
                    // in non-select 3D modes.
                    if ( _e.Button == button ) {
                        FViewer3D.DoMouseDown( ( short )x, ( short )y );
                    }
                }

                return;
            }

            // The busy check applies only to the 2D path, because 3D has already returned.
            if ( IsBusy )
                return;

            // The gesture helper sees every 2D press before the button filter below, including
            // presses of buttons that do not match the configured one.
            fWndHelper.GestureMouseDown(
                ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle )
                == 0 ) == false,
                ( pmode == DRAROVEL_PointerMode.Touch ),
                ( pmode == DRAROVEL_PointerMode.Pen ),
                x,
                y
                );

            // A Left, Middle or Right press that differs from the configured button, which the
            // constructor sets to Left, ends here. Other values such as the X buttons match no
            // case and fall through unfiltered.
            switch ( _e.Button ) {
                case System.Windows.Forms.MouseButtons.Left:
                    if ( button != System.Windows.Forms.MouseButtons.Left ) return;
                    break;
                case System.Windows.Forms.MouseButtons.Middle:
                    if ( button != System.Windows.Forms.MouseButtons.Middle ) return;
                    break;
                case System.Windows.Forms.MouseButtons.Right:
                    if ( button != System.Windows.Forms.MouseButtons.Right ) return;
                    break;
            }

            // The viewer mode decides which drag flag a press arms. Select and any other unlisted
            // mode leave every flag unset through the default branch.
            switch ( fMode ) {
                case DRAROVEL_ViewerMode.Drag:
                    zoomDragging = true;
                    ChangeCursor3Helper( x, y );
                    break;

                case DRAROVEL_ViewerMode.Zoom:
                    zoomWindowDragging = true;
                    ChangeCursor3Helper( x, y );
                    break;

                // ZoomEx reuses zoomWindowDragging like Zoom. The move and up handlers tell the
                // two apart by fMode.
                case DRAROVEL_ViewerMode.ZoomEx:
                    zoomWindowDragging = true;
                    ChangeCursor3Helper( x, y );
                    break;

                case DRAROVEL_ViewerMode.Edit:
                    // Editing starts only for the first pointer down (DownCount == 1), so an extra
                    // touch during a gesture does not restart the editor's drag.
                    if ( fWndHelper.GestureState.DownCount == 1 ) {
                        FEditingDragging = true;
                        ChangeCursor3Helper( x, y );

                        Editor.PointerMode = pmode;
                        // Unlike the gesture flags, the second argument is (state & Control) == 0
                        // == true. It is true when Control is not held.
                        Editor.MouseBegin( LorlaRel.RTL.__Global.Point( x, y ),
                            ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control )
                            == 0 ) == true
                        );
                    }

                    break;

                default:
                    return;
            }
        }

        /// <summary> 
        /// On mouse move.
        /// </summary>
        /// <param name="_e"> 
        /// event arguments
        /// </param>
        protected override void OnMouseMove( System.Windows.Forms.MouseEventArgs _e ) {
            // Timing and gesture tracking run for every move before any filter, including 3D moves
            // and moves during a paint.
            PreparePointerTime();

            int x = _e.X;
            int y = _e.Y;

            DRAROVEL_PointerMode pmode = GetPointerMode();

            // The same set-bit flags as in OnMouseDown, sent to the gesture helper for each move.
            fWndHelper.GestureMouseMove(
                ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right )
                == 0 ) == false,
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle )
                == 0 ) == false,
                ( pmode == DRAROVEL_PointerMode.Touch ),
                ( pmode == DRAROVEL_PointerMode.Pen ),
                x,
                y
                );

            // When no modifier or button is held but a pan or zoom drag flag is still set, the
            // move returns here. base.OnMouseMove is not raised, and the flags are not reset,
            // because the reset below is never reached on this path.
            if ( !(
                ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift )
                == 0 ) == false
                ||
                ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt )
                == 0 ) == false
                ||
                ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control )
                == 0 ) == false
                ||
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left )
                == 0 ) == false
                ||
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right )
                == 0 ) == false
                ||
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle )
                == 0 ) == false
                ) )
                if ( zoomWindowDragging || zoomDragging )
                    return;

            // While a non-tiled paint is running, moves stop after gesture tracking and the
            // MouseMove event is not raised.
            if ( !TiledPaint && InPaint )
                return;

            // 3D view: the base call sits in finally, so MouseMove is raised even if
            // Viewer3D.DoMouseMove throws.
            if ( View3D ) {
                try {
                    if ( _e.Button == button ) {
                        Viewer3D.DoMouseMove( ( short )x, ( short )y );
                    }
                } finally {
                    base.OnMouseMove( _e );
                }

                return;
            }

            // With no mouse button held, all three drag flags are cleared, so each mode case below
            // returns at its flag check.
            if ( !(
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left )
                == 0 ) == false
                ||
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right )
                == 0 ) == false
                ||
                ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle )
                == 0 ) == false
                ) ) {
                zoomDragging = false;
                zoomWindowDragging = false;
                FEditingDragging = false;
            }

            // Every early return inside the mode switch passes through the finally, so the
            // MouseMove event is still raised.
            try {
                switch ( fMode ) {
                    case DRAROVEL_ViewerMode.Drag:
                        if ( !zoomDragging )
                            return;

                        // Pan ignores points outside the client area. The tests use > Width and >
                        // Height, so x equal to Width still counts as inside.
                        if ( x < 0 || y < 0 || x > Width || y > Height )
                            return;

                        // The drag offset is the anchor minus the current point. For example,
                        // anchor (100,80) and pointer (110,70) give DoDrag(-10, 10).
                        fWndHelper.DoDrag(
                            FStartPosition.X - x,
                            FStartPosition.Y - y
                            );
                        ChangeCursor3Helper( x, y );
                        break;

                    case DRAROVEL_ViewerMode.Zoom:
                        if ( !zoomWindowDragging )
                            return;

                        // The zoom rectangle is clamped into the client area. A negative
                        // coordinate becomes 0, and one beyond Width or Height becomes RoundS of
                        // that size minus 1. A value equal to Width or Height is left as it is.
                        if ( x < 0 ) x = 0;
                        if ( y < 0 ) y = 0;

                        if ( x > Width )
                            x = ( int )( LorlaRel.RTL.__Global.RoundS( Width ) - 1 );
                        if ( y > Height )
                            y = ( int )( LorlaRel.RTL.__Global.RoundS( Height ) - 1 );

                        // If a point was recorded on an earlier move, the previous rubber band,
                        // from that point to the anchor, is invalidated so it is redrawn away.
                        if ( FFirstZoomPoint.X != int.MinValue ) {
                            invalidate( FFirstZoomPoint.X, FFirstZoomPoint.Y,
                                FStartPosition.X - FFirstZoomPoint.X,
                                FStartPosition.Y - FFirstZoomPoint.Y );
                            ChangeCursor3Helper( FStartPosition.X, FStartPosition.Y );
                        }

                        // prevent for too small zoom window 
                        if ( LorlaRel.RTL.__Global.Sqrt(
                            LorlaRel.RTL.__Global.Sqr( FStartPosition.X - x ) +
                            LorlaRel.RTL.__Global.Sqr( FStartPosition.Y - y ) ) < TwipsToPixels( MinZoomSize )
                            )
                            return;

                        // This runs only after the too-small test passes. A window shorter than
                        // TwipsToPixels(MinZoomSize) returns before FFirstZoomPoint is updated,
                        // leaving the old point in place. A new random colour is chosen on each
                        // accepted move. Next(0x00FFFFFF) keeps the top byte zero, so the alpha
                        // part of the ARGB value is zero.
                        System.Random rnd = new System.Random();
                        FRectangleColor = System.Drawing.Color.FromArgb( rnd.Next( 0x00FFFFFF ) );

                        // invalidate takes a corner plus width and height, here anchor minus
                        // current. Both can be negative when the pointer is left of or above the
                        // anchor.
                        invalidate( x, y,
                            FStartPosition.X - x,
                            FStartPosition.Y - y );
                        // The current point is recorded so the next move can erase this band and
                        // mouse up can zoom to it.
                        FFirstZoomPoint.X = x;
                        FFirstZoomPoint.Y = y;

                        break;

                    case DRAROVEL_ViewerMode.ZoomEx:
                        if ( !zoomWindowDragging )
                            return;

                        if ( FFirstZoomPoint.X != int.MinValue ) {
                            // ZoomEx derives a factor from vertical travel since the last move: z
                            // = (1 + |dy| / Height)^10, with * 1.0 forcing floating-point
                            // division. For example, Height 500 and dy 25 give 1.05^10 ≈ 1.629.
                            double z = LorlaRel.RTL.__Global.Power( 1.0 +
                                    ( LorlaRel.RTL.__Global.Abs( y - FFirstZoomPoint.Y ) * 1.0 / Height ), 10 );

                            // With no vertical travel z is exactly 1.0. The method then returns
                            // without recording the point, so a purely horizontal move keeps the
                            // old reference.
                            if ( z == 1.0 )
                                return;

                            // Moving up, where the previous Y is larger, inverts the factor. The
                            // 1.629 example becomes about 0.614.
                            if ( FFirstZoomPoint.Y > y )
                                z = 1.0 / z;

                            // Each zoom step is anchored at the press position FStartPosition. The
                            // steps are incremental because the reference point is updated after
                            // each move.
                            fWndHelper.DoZoom(
                                FStartPosition.X,
                                FStartPosition.Y,
                                z,
                                false,
                                false
                                );
                        }


                        // On the first move after a press with no recorded point, the point is
                        // only stored. No zoom happens yet.
                        FFirstZoomPoint.X = x;
                        FFirstZoomPoint.Y = y;

                        break;

                    case DRAROVEL_ViewerMode.Edit:
                        if ( !FEditingDragging )
                            return;

                        // The dragging track is drawn only when the editor asks for it. Unlike
                        // invalidate, invalidate_ex receives the two corner points directly.
                        if ( Editor.ShowDraggingTrack ) {
                            if ( FFirstZoomPoint.X != int.MinValue ) {
                                invalidate_ex(
                                    FFirstZoomPoint.X,
                                    FFirstZoomPoint.Y,
                                    FStartPosition.X,
                                    FStartPosition.Y
                                    );
                                ChangeCursor3Helper( FStartPosition.X, FStartPosition.Y );
                            }

                            rnd = new System.Random();
                            FRectangleColor = System.Drawing.Color.FromArgb( rnd.Next( 0x00FFFFFF ) );

                            invalidate_ex( x, y,
                                FStartPosition.X,
                                FStartPosition.Y );
                        }

                        // The point is recorded whether or not a track is shown, so a later move
                        // can erase the correct area.
                        FFirstZoomPoint.X = x;
                        FFirstZoomPoint.Y = y;

                        // The editor gets every move while an edit drag is active, after any track
                        // invalidation.
                        Editor.MouseMove( LorlaRel.RTL.__Global.Point( x, y ) );

                        break;
                }
            } finally {
                // The base call is in finally, so MouseMove fires after each mode path, including
                // its early returns.
                base.OnMouseMove( _e );
            }
        }

        /// <summary>
        /// On mouse up.
        /// </summary>
        /// <param name="_e"> 
        /// event arguments
        /// </param>
        protected override void OnMouseUp( System.Windows.Forms.MouseEventArgs _e ) {
            // Everything runs inside try/finally, so MouseUp is raised even for an empty or busy
            // viewer, or when a mode case returns early.
            try {
                if ( IsEmpty )
                    return;

                // A release while busy is dropped before any handling, so drag flags set by the
                // press stay set.
                if ( IsBusy ) // if busy then ignore
                    return;

                PreparePointerTime();


                int x = _e.X;
                int y = _e.Y;

                DRAROVEL_PointerMode pmode = GetPointerMode();


                // 3D view: in Select mode the release ends the gesture only when no gesture count
                // remains. Other 3D modes pass a release of the configured button to Viewer3D.
                if ( View3D ) {
                    if ( FViewer3D.Mode == DRAROVEL_Viewer3DMode.Select ) {
                        // mouse end fired only when fist finger on screen is released
                        if ( fWndHelper.GestureState.GestureCnt > 0 )
                            return;

                        // The same set-bit flags as in OnMouseDown, followed by GestureEnd, for
                        // the 3D select gesture.
                        fWndHelper.GestureMouseUp(
                            ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift )
                            == 0 ) == false,
                            ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt )
                            == 0 ) == false,
                            ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control )
                            == 0 ) == false,
                            ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left )
                            == 0 ) == false,
                            ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right )
                            == 0 ) == false,
                            ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle )
                            == 0 ) == false,
                            ( pmode == DRAROVEL_PointerMode.Touch ),
                            ( pmode == DRAROVEL_PointerMode.Pen ),
                            x,
                            y
                        );
                        fWndHelper.GestureEnd(
                            true     // always start animation
                            );
                    } else {
                        if ( _e.Button == button ) {
                            Viewer3D.DoMouseUp();
                        }
                    }

                    return;
                }

                // Only the configured button finishes a mode action. A return inside a case also
                // skips GestureMouseUp and GestureEnd below. For example, a Drag-mode release with
                // zoomDragging unset never reaches them.
                if ( _e.Button == button ) {
                    switch ( fMode ) {
                        // In Select mode, when onDblClk is set, the viewport is centred on the map
                        // point under the cursor, converted through ScreenToMap.
                        case DRAROVEL_ViewerMode.Select:
                            // mouse double click
                            if ( onDblClk )
                                CenterViewport( ScreenToMap(
                                    LorlaRel.RTL.__Global.Point( x, y ) ) );

                            break;

                        // Ending a pan clears the flag, runs the fit-screen animation and then
                        // schedules a delayed update.
                        case DRAROVEL_ViewerMode.Drag:
                            if ( !zoomDragging )
                                return;

                            zoomDragging = false;
                            fWndHelper.FitScreenAnimation();
                            fWndHelper.UpdateDelayed();

                            break;

                        case DRAROVEL_ViewerMode.Zoom:
                            if ( !zoomWindowDragging )
                                return;

                            zoomWindowDragging = false;

                            // The Zoom window zooms to the rectangle between the anchor and the
                            // last recorded point. With X at int.MinValue, no zoom or update
                            // happens, but the flag is still cleared.
                            if ( FFirstZoomPoint.X != int.MinValue ) {
                                fWndHelper.DoZoom(
                                    FStartPosition.X,
                                    FStartPosition.Y,
                                    FFirstZoomPoint.X,
                                    FFirstZoomPoint.Y
                                );
                                fWndHelper.UpdateDelayed();
                            }

                            break;

                        // Ending ZoomEx needs no final zoom, because the zoom was applied step by
                        // step during the moves. It only animates the fit and schedules an update.
                        case DRAROVEL_ViewerMode.ZoomEx:
                            if ( !zoomWindowDragging )
                                return;

                            zoomWindowDragging = false;
                            fWndHelper.FitScreenAnimation();
                            fWndHelper.UpdateDelayed();

                            break;

                        // The editor's MouseEnd gets the release point before FEditingDragging is
                        // cleared. If MouseEnd throws, the flag stays set.
                        case DRAROVEL_ViewerMode.Edit:
                            if ( !FEditingDragging )
                                return;

                            Editor.MouseEnd( LorlaRel.RTL.__Global.Point( x, y ) );

                            FEditingDragging = false;

                            break;
                    }
                }

                // The gesture helper gets the release for the 2D path, after the mode handling,
                // for any button whose case did not return.
                fWndHelper.GestureMouseUp(
                    ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift )
                    == 0 ) == false,
                    ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt )
                    == 0 ) == false,
                    ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control )
                    == 0 ) == false,
                    ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left )
                    == 0 ) == false,
                    ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right )
                    == 0 ) == false,
                    ( ( System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle )
                    == 0 ) == false,
                    ( pmode == DRAROVEL_PointerMode.Touch ),
                    ( pmode == DRAROVEL_PointerMode.Pen ),
                    x,
                    y
                );
                fWndHelper.GestureEnd(
                    true
                    );
            } finally {
                base.OnMouseUp( _e );
            }
        }

        /// <summary> 
        /// On paint event handling.
        /// </summary> 
        /// <param name="_e"> 
        /// event arguments
        /// </param>
        protected override void OnPaintBackground( System.Windows.Forms.PaintEventArgs _e ) {
            // Outside design mode, when SharpDX bitmap caching or SkiaSharp rendering is active,
            // the background erase is skipped and the whole client area is left to the paint pass.
            // The WinForms renderer and the designer keep the standard erase.
            if ( DesignMode || ( !isDXrendering && !isSrendering ) ) {
                base.OnPaintBackground( _e );
            }
        }

        /// <summary> 
        /// On paint event handling.
        /// </summary> 
        /// <param name="_e"> 
        /// event arguments
        /// </param>
        protected override void OnPaint( System.Windows.Forms.PaintEventArgs _e ) {
            // The control paints only while the inner viewer's Parent is this control. After the
            // viewer is reparented, WinForms paint requests here do nothing.
            if ( !object.ReferenceEquals( fGIS_IView.Parent, this ) )
                return;

            // Re-entrancy guard: a nested OnPaint during a paint returns at once. The counter goes
            // up before the try and down in the outer finally, so an exception or early return
            // cannot leave it raised.
            if ( paintOperationStackLevel > 0 )
                return;

            paintOperationStackLevel++;
            try {
                try {
                    // The return in design mode still passes through the outer finally, which
                    // decrements the counter.
                    if ( DesignMode )
                        return;

                    // 3D drawing is delegated entirely to the 3D viewer, with none of the 2D paint
                    // state or hourglass handling below.
                    if ( View3D ) {
                        FViewer3D.ControlRepaint();
                        return;
                    }

                    // The paint state carries this control and the paint arguments through
                    // prepare, paint and finish. It is passed by ref so each step works on the
                    // same instance.
                    WindowPaintState s;
                    s = new WindowPaintState();
                    s.uq = this;
                    s._e = _e;

                    try {
                        // The bitmap cache is trimmed only after prepare_paint succeeds.
                        // TiledPaint then picks the tiled or the whole-canvas path.
                        if ( prepare_paint( ref s ) ) {
                            fRenderer.OptimizeBitmapCache();
                            if ( !TiledPaint ) {
                                paintToCanvas( ref s );
                            } else {
                                paintTiledToCanvas( ref s );
                            }
                        }
                    } finally {
                        // finish_paint and the hourglass restart run even when prepare_paint fails or the
                        // pass throws, so paint state is released on every path.
                        finish_paint( ref s );
                        HourglassRestart();
                    }
                } catch ( System.Exception e ) {
                    // Any exception from the paint pass, including one from finish_paint, is
                    // reported through NotifyPaintException and not rethrown. Its boolean result
                    // is ignored here.
                    NotifyPaintException( "PaintException", e );
                }
            } finally {
                paintOperationStackLevel--;
            }
        }

        /// <summary> 
        /// On resize event handling.
        /// </summary> 
        /// <param name="_e"> 
        /// event arguments
        /// </param>
        protected override void OnResize( System.EventArgs _e ) {
            // Resize order: prepare, copy KeepScale into the helper, cancel a pending update,
            // invalidate the whole control, and schedule a delayed update only when layers exist.
            // The Resize event is raised last.
            PrepareResize();

            fWndHelper.KeepScale = KeepScale;

            fWndHelper.UpdateCancel();
            Invalidate();
            if ( !IsEmpty ) {
                fWndHelper.UpdateDelayed();
            }

            base.OnResize( _e );
        }

        /// <summary>
        /// For Internal use.
        /// </summary>
        /// <param name="_e">Event arguments.</param>
        public void DoMouseDown( System.Windows.Forms.MouseEventArgs _e ) {
            // This public entry routes a mouse event through the protected override, so the
            // gesture, mode and subclass handling run as for a real press. DoMouseUp and
            // DoMouseMove do the same for release and move.
            OnMouseDown( _e );
        }

        /// <summary>
        /// For Internal use.
        /// </summary>
        /// <param name="_e">Event arguments.</param>
        public void DoMouseUp( System.Windows.Forms.MouseEventArgs _e ) {
            OnMouseUp( _e );
        }

        /// <summary>
        /// For Internal use.
        /// </summary>
        /// <param name="_e">Event arguments.</param>
        public void DoMouseMove( System.Windows.Forms.MouseEventArgs _e ) {
            OnMouseMove( _e );
        }

        /// <summary>
        /// For Internal use.
        /// </summary>
        /// <param name="_e">Event arguments.</param>
        protected internal virtual void OnTapSingle( LorlaRel.RTL.DRAROVEL_TapEventArgs _e ) {
            // Raises the handler stored in FOnTapSimple. Nothing happens when it is unassigned.
            // The double and long tap methods below follow the same pattern with their own fields.
            if ( FOnTapSimple != null )
                FOnTapSimple( this, _e );
        }


        /// <summary>
        /// For Internal use.
        /// </summary>
        /// <param name="_e">Event arguments.</param>
        protected internal virtual void OnTapDouble( LorlaRel.RTL.DRAROVEL_TapEventArgs _e ) {
            if ( FOnTapDouble != null )
                FOnTapDouble( this, _e );
        }


        /// <summary>
        /// For Internal use.
        /// </summary>
        /// <param name="_e">Event arguments.</param>
        protected internal virtual void OnTapLong( LorlaRel.RTL.DRAROVEL_TapEventArgs _e ) {
            if ( FOnTapLong != null )
                FOnTapLong( this, _e );
        }


        /// <summary>
        /// For internal use. 
        /// </summary>
        /// <param name="_m">
        /// event arguments
        /// </param>
        protected override void WndProc( ref System.Windows.Forms.Message _m ) {
            // Handle gesture messages: WM_GESTURENOTIFY and WM_GESTURE
            switch ( _m.Msg ) {
                // The gesture notify message is answered by configuring gestures for the current
                // view, 3D or drag. The message then still goes on to base.WndProc.
                case 0x011A /*WM_GESTURENOTIFY*/:
                    {
                        if ( View3D )
                            GestureConfigure3D();
                        else
                            GestureConfigureDrag();
                        break;
                    }
                // For the gesture message, the DefWndProc overload used here returns a bool. When
                // it returns true, the message counts as handled and base.WndProc is not called.
                case 0x0119 /*WM_GESTURE*/:
                    {
                        if ( DefWndProc( ref _m ) )
                            return;
                        break;
                    }
                default:
                    break;
            }

            // All other messages, and any gesture message DefWndProc did not consume, get standard
            // Control processing.
            base.WndProc( ref _m );
        }
    }

    partial class DRAROVEL_ViewerWnd
    {
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public DRAROVEL_ViewerWnd() {
            // Global WinForms utilities, string localisation and the shared factories are set up
            // before the inner viewer is created.
            LorlaRel.RENNORIX.GisWindowsFormsUtils.Initialize();

            InitializationThreadID = 0;

            LorlaRel.RENNORIX.__Global.SelfLocalizeStrings();


            // The bitmap factory and the timer factory are process-wide statics. Each is installed
            // only when unset, so the first control created sets them and later instances reuse
            // them.
            if ( LorlaRel.RENNORIX.__Global.NativeBitmapFactory == null ) {
                LorlaRel.RENNORIX.__Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal();
            }

            if ( LorlaRel.RTL.__Global.TimerHelper == null ) {
                LorlaRel.RTL.__Global.TimerHelper = new LorlaRel.RTL.DRAROVEL_TimerFactoryWinForms();
            }


            paintOperationStackLevel = 0;

            // The inner viewer is built with this control as its parent interface. OnPaint later
            // checks fGIS_IView.Parent against this control.
            fGIS_IView = new LorlaRel.RENNORIX.DRAROVEL_Viewer( this as LorlaRel.RENNORIX.IGIS_ViewerParent );
            // The IncrementalPaint setter runs twice, with true and then false, leaving the
            // property false.
            IncrementalPaint = true;
            IncrementalPaint = false;


            paintBuffer = null;
            paintBufferRebuilded = false;

            paintBufferTemp = null;

            // renderer related
            FRenderContext = new DRAROVEL_RendererContext();
            rtcDrawControls = new DRAROVEL_RendererContext();
            rtcProjMarker = new DRAROVEL_RendererContext();

            // Renderers are registered before the IsRegistered checks below, which choose among
            // them.
            LorlaRel.RENNORIX.__Global.SelfRegisterRenderers();

            fRenderer = null;

            // Feature Flags

            useSharpDXBitmapCache = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean( "DRAROVEL_ViewerWnd.Paint.SharpDX.Full", true );
            // Both SharpDX feature flags come from metadata keys and default to true when a key is
            // absent.
            useSharpDXSWRenderTarget = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean(
                "DRAROVEL_ViewerWnd.Paint.SharpDX.RenderTargetType.Software", true
            );

            // Approximate text follows the bitmap cache flag, so turning the cache off also turns
            // approximate text off.
            useSharpDXApproxText = useSharpDXBitmapCache;


            // renderer choice
            try {
                // SkiaSharp is preferred when registered. If creating it throws, it is removed
                // from the renderer manager so later lookups skip it, and fRenderer is reset so
                // the SharpDX attempt runs.
                if ( LorlaRel.RENNORIX.__Global.RendererManager().IsRegistered( "DRAROVEL_RendererSkiaSharp" ) ) {
                    fRenderer = createRendererSkiaSharp();
                    isSrendering = true;
                    isDXrendering = false;
                }
            } catch ( System.Exception ) {
                LorlaRel.RENNORIX.__Global.RendererManager().Remove( "DRAROVEL_RendererSkiaSharp" );
                fRenderer = null;
            }

            if ( fRenderer == null ) {
                try {
                    // SharpDX is tried only if SkiaSharp did not produce a renderer. isDXrendering
                    // follows useSharpDXBitmapCache, so with caching off SharpDX draws without the
                    // DX paint flags.
                    if ( LorlaRel.RENNORIX.__Global.RendererManager().IsRegistered( "DRAROVEL_RendererSharpDX" ) ) {
                        fRenderer = createRendererSharpDX();
                        isDXrendering = useSharpDXBitmapCache;
                        isSrendering = false;
                    }
                } catch ( System.Exception ) {
                    LorlaRel.RENNORIX.__Global.RendererManager().Remove( "DRAROVEL_RendererSharpDX" );
                    fRenderer = null;
                }
            }


            // If neither renderer was created, the WinForms renderer is used and every SharpDX and
            // SkiaSharp flag is forced off, which later re-enables background erase and double
            // buffering.
            if ( fRenderer == null ) {
                fRenderer = new DRAROVEL_RendererWinForms();
                useSharpDXBitmapCache = false;
                isDXrendering = false;
                useSharpDXApproxText = false;
                useSharpDXSWRenderTarget = false;
                isSrendering = false;
            }


            // Caches start empty and both the full-repaint and invalid-buffer flags are set, so
            // the first paint rebuilds everything.
            dx_bmpCached = null;
            paintBufferCached = null;
            fullRepaintNeeded = true;
            bufferInvalid = true;


            // A Direct2D factory is created for every renderer choice. A software, GDI-compatible
            // render target is requested only when DX rendering and the software flag are both on.
            // Otherwise only the pixel format with premultiplied alpha is given.
            dx_factory = new global::SharpDX.Direct2D1.Factory();
            if ( isDXrendering && useSharpDXSWRenderTarget ) {
                dx_renderProps = new global::SharpDX.Direct2D1.RenderTargetProperties(
                    global::SharpDX.Direct2D1.RenderTargetType.Software,
                    new global::SharpDX.Direct2D1.PixelFormat(
                        global::SharpDX.DXGI.Format.Unknown,
                        global::SharpDX.Direct2D1.AlphaMode.Premultiplied
                    ),
                    0, 0,
                    global::SharpDX.Direct2D1.RenderTargetUsage.GdiCompatible,
                    global::SharpDX.Direct2D1.FeatureLevel.Level_DEFAULT
                );

            } else {
                dx_renderProps = new global::SharpDX.Direct2D1.RenderTargetProperties(
                    new global::SharpDX.Direct2D1.PixelFormat(
                    global::SharpDX.DXGI.Format.Unknown,
                        global::SharpDX.Direct2D1.AlphaMode.Premultiplied
                    )
                );
            }


            dx_factoryWic = null;
            dx_decoderWic = null;
            dx_frameWic = null;
            dx_converterWic = null;

            dx_WicLock = null;

            HandleCreated += HandleCreatedEvent;
            HandleDestroyed += HandleDestroyedEvent;


            // The window helper gets the inner viewer and three callbacks: update, synchronize and
            // tap. It must exist before any mouse, resize or paint handler runs.
            fWndHelper = new DRAROVEL_ViewerWndHelper(
                fGIS_IView, UpdateHandler,
                SynchronizeHandler, DoTap );

            FBasemaphelper = new DRAROVEL_BasemapHelper( this as IGIS_Viewer, new DRAROVEL_ViewerBmp() );
            fTilerHelper = null;

            tilerHlpLocked = false;

            // The same graticule helper instance is stored in both fGraticuleHelper and
            // fGraticule. Dispose frees both fields.
            fGraticuleHelper = new DRAROVEL_GraticuleHelper( fGIS_IView );
            fGraticule = fGraticuleHelper;


            forcedGestureDrag = false;
            forcedGestureDragResizePending = false;

            // The chained assignment clears all three drag flags together.
            zoomDragging =
                zoomWindowDragging =
                FEditingDragging
                = false;

            // default for delegates is null
            FOnKeyDown = null;
            // All key, paint and update event delegates start unassigned, so each raising site
            // checks for null first.
            FOnKeyPress = null;
            FOnKeyUp = null;
            FOnBeforePaint = null;
            FOnBeforePaintRenderer = null;
            FOnAfterPaint = null;
            FOnAfterPaintRenderer = null;
            FOnPaintExtra = null;
            FOnBeforeUpdate = null;
            FOnUpdate = null;
            FOnAfterUpdate = null;

            renderResolution = 1.0;

            // The border style is stored in a field here, not applied through a base property.
            BackColor = System.Drawing.SystemColors.Window;

            borderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

            // Every mode cursor starts as the system default cursor.
            FPanningCursor = System.Windows.Forms.Cursors.Default;
            FZoomingCursor = System.Windows.Forms.Cursors.Default;
            FZoomingCenterCursor = System.Windows.Forms.Cursors.Default;
            FZoomingInCursor = System.Windows.Forms.Cursors.Default;
            FZoomingOutCursor = System.Windows.Forms.Cursors.Default;
            FHelpCursor = System.Windows.Forms.Cursors.Default;
            FMeasuringCursor = System.Windows.Forms.Cursors.Default;
            FInfoCursor = System.Windows.Forms.Cursors.Default;
            FEditingCursor = System.Windows.Forms.Cursors.Default;
            FQuestionCursor = System.Windows.Forms.Cursors.Default;
            FExportingCursor = System.Windows.Forms.Cursors.Default;
            FWaitCursor = System.Windows.Forms.Cursors.Default;
            FCutPolygonCursor = System.Windows.Forms.Cursors.Default;

            // The viewer starts in Select mode, where mouse down arms no drag.
            fMode = DRAROVEL_ViewerMode.Select;

            // wheelZoomRatio starts at 75. This file does not use it.
            wheelZoomRatio = 75;

            onDblClk = false;

            // Left is the configured button that the mouse handlers compare against.
            button = System.Windows.Forms.MouseButtons.Left;
            // DoubleBuffered is off for SharpDX caching and SkiaSharp, which draw their own
            // surface, and on for the WinForms renderer.
            if ( isDXrendering ) {
                DoubleBuffered = false;

            } else if ( isSrendering ) {
                DoubleBuffered = false;
            } else {
                DoubleBuffered = true;
            }


            // ResizeRedraw invalidates the whole control on every resize, in addition to the
            // explicit Invalidate in OnResize.
            ResizeRedraw = true;

            // Size is set after fWndHelper exists, so any resize handling started by this
            // assignment finds the helper ready.
            Size = new System.Drawing.Size( 100, 100 );

            // FFirstZoomPoint starts at (0,0), not at the int.MinValue marker the mouse handlers
            // test for.
            FStartPosition = new System.Drawing.Point( 0, 0 );
            FFirstZoomPoint = new System.Drawing.Point( 0, 0 );

            controlDisposed = false;
        }

        /// <summary>
        ///   For internal use.
        /// </summary>
        /// <param name="_disposing">
        ///  True if managed object should be also disposed.
        /// </param>
        protected override void Dispose( bool _disposing ) {
            // Dispose runs its freeing block once. While a paint is in progress it returns before
            // setting controlDisposed and before base.Dispose, so a later call can dispose fully.
            if ( !controlDisposed ) {
                if ( InPaint )
                    return;
                controlDisposed = true;

                object o;

                // The 3D viewer is freed first when the 3D view is active.
                if ( View3D ) {
                    o = FViewer3D;
                    LorlaRel.RTL.__Global.FreeObject( ref o );
                    FViewer3D = ( IGIS_Viewer3D )o;
                }

                // Each cursor is copied into an object variable, freed through FreeObject by ref,
                // and cast back. Whatever FreeObject writes back is stored in the field.
                if ( FPanningCursor != null ) { o = FPanningCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FPanningCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FZoomingCursor != null ) { o = FZoomingCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FZoomingCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FZoomingCenterCursor != null ) { o = FZoomingCenterCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FZoomingCenterCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FZoomingInCursor != null ) { o = FZoomingInCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FZoomingInCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FZoomingOutCursor != null ) { o = FZoomingOutCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FZoomingOutCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FHelpCursor != null ) { o = FHelpCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FHelpCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FMeasuringCursor != null ) { o = FMeasuringCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FMeasuringCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FInfoCursor != null ) { o = FInfoCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FInfoCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FEditingCursor != null ) { o = FEditingCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FEditingCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FQuestionCursor != null ) { o = FQuestionCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FQuestionCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FExportingCursor != null ) { o = FExportingCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FExportingCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FWaitCursor != null ) { o = FWaitCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FWaitCursor = ( System.Windows.Forms.Cursor )o; };
                if ( FCutPolygonCursor != null ) { o = FCutPolygonCursor; LorlaRel.RTL.__Global.FreeObject( ref o ); FCutPolygonCursor = ( System.Windows.Forms.Cursor )o; };
                o = FAfterPaintLayer; LorlaRel.RTL.__Global.FreeObject( ref o ); FAfterPaintLayer = ( object )o;

                // Cached paint buffers and WIC resources are released before the Direct2D factory.
                o = paintBufferCached; LorlaRel.RTL.__Global.FreeObject( ref o ); paintBufferCached = ( DRAROVEL_Bitmap )o;
                dx_WicShutDown( true );

                o = dx_factory; LorlaRel.RTL.__Global.FreeObject( ref o ); dx_factory = ( global::SharpDX.Direct2D1.Factory )o;

                // The three renderer contexts created in the constructor are freed together.
                o = FRenderContext; LorlaRel.RTL.__Global.FreeObject( ref o ); FRenderContext = ( DRAROVEL_RendererContext )o;
                o = rtcDrawControls; LorlaRel.RTL.__Global.FreeObject( ref o ); rtcDrawControls = ( DRAROVEL_RendererContext )o;
                o = rtcProjMarker; LorlaRel.RTL.__Global.FreeObject( ref o ); rtcProjMarker = ( DRAROVEL_RendererContext )o;


                o = FBasemaphelper; LorlaRel.RTL.__Global.FreeObject( ref o ); FBasemaphelper = ( DRAROVEL_BasemapHelper )o;
                o = fTilerHelper; LorlaRel.RTL.__Global.FreeObject( ref o ); fTilerHelper = ( DRAROVEL_TilerHelper )o;

                o = fGraticuleHelper; LorlaRel.RTL.__Global.FreeObject( ref o ); fGraticuleHelper = ( DRAROVEL_GraticuleHelper )o;
                o = fGraticule; LorlaRel.RTL.__Global.FreeObject( ref o ); fGraticule = ( DRAROVEL_Graticule )o;

                // The window helper and graticule helpers, built around fGIS_IView, are freed
                // before fGIS_IView itself.
                o = fWndHelper; LorlaRel.RTL.__Global.FreeObject( ref o ); fWndHelper = ( DRAROVEL_ViewerWndHelper )o;
                o = fGIS_IView; LorlaRel.RTL.__Global.FreeObject( ref o ); fGIS_IView = ( DRAROVEL_Viewer )o;

                o = paintBuffer; LorlaRel.RTL.__Global.FreeObject( ref o ); paintBuffer = ( DRAROVEL_Bitmap )o;

                // The renderer is freed last, after everything that draws through it.
                o = fRenderer; LorlaRel.RTL.__Global.FreeObject( ref o ); fRenderer = ( DRAROVEL_RendererAbstract )o;
            }

            // base.Dispose runs on a repeat call too, but not on the early return taken during a
            // paint.
            base.Dispose( _disposing );
        }

        /// <summary>
        ///   Get the time of the last change. Can be use as a faster alternative on the SyncObj.
        /// </summary>
        public long ChangeHash() {
            // The change hash is read straight from the inner viewer, with nothing added by this
            // control.
            long retHash = fGIS_IView.ChangeHash();

            return retHash;
        }

        /// <summary>
        ///  For internal use.
        /// </summary>
        /// <param name="_control">
        ///   IGIS_Subscribe object.
        /// </param>
        public void Subscribe( global::LorlaRel.RENNORIX.IGIS_Subscribe _control ) {
            // Subscription management and notification are kept entirely in the inner viewer.
            fGIS_IView.Subscribe( _control );
        }

        /// <summary>
        ///   For Internal use.
        /// </summary>
        /// <param name="_control">
        ///   IGIS_Subscribe object.
        /// </param>
        public void UnSubscribe( global::LorlaRel.RENNORIX.IGIS_Subscribe _control ) {
            fGIS_IView.UnSubscribe( _control );
        }

        /// <summary>
        ///   For Internal use.
        /// </summary>
        /// <param name="_event">
        ///   Notified event.
        /// </param>
        /// <param name="_context">
        ///   DRAROVEL_Uid for DRAROVEL_Layer, else null.
        /// </param>
        public void NotifySubscribers(
            int _event,
            object _context
        ) {
            fGIS_IView.NotifySubscribers( _event, _context );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_message">
        ///   message
        /// </param>
        /// <param name="_exception">
        ///   exception
        /// </param>
        /// <returns>
        ///   true if viewer is configured for paint exception and its one of the predefine ones 
        ///   (E.g. broken component)
        /// </returns>
        public bool NotifyPaintException( string _message, System.Exception _exception ) {
            // The inner viewer decides whether the exception counts as a configured paint
            // exception. OnPaint calls this and ignores the result.
            bool ret = fGIS_IView.NotifyPaintException( _message, _exception );
            return ret;
        }

        /// <summary>
        ///  For internal use.
        /// </summary>
        public void Lock() {
            // Lock and the Unlock overloads forward as matching pairs to the inner viewer.
            // Unlock(bool) also passes the redraw choice.
            fGIS_IView.Lock();
        }

        /// <summary>
        ///  For internal use.
        /// </summary>
        public void Unlock() {
            fGIS_IView.Unlock();
        }

        /// <summary>
        ///  For internal use.
        /// </summary>
        /// <param name="_redraw">
        ///   redraw flag;
        /// </param>
        public void Unlock( bool _redraw ) {
            fGIS_IView.Unlock( _redraw );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        public void Interrupt() {
            // Interrupt sets, and Interrupted reads, the interruption state held by the inner
            // viewer.
            fGIS_IView.Interrupt();
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <returns>
        /// True if interrupted, false otherwise.
        /// </returns>
        public bool Interrupted() {
            bool ret = fGIS_IView.Interrupted();
            return ret;
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <returns>
        /// True if hourglass is active, false otherwise.
        /// </returns>
        public bool HourglassActive() {
            // Hourglass state is owned by the inner viewer. OnPaint calls HourglassRestart after
            // each 2D paint pass.
            bool ret = fGIS_IView.HourglassActive();
            return ret;
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        public void HourglassPrepare() {
            fGIS_IView.HourglassPrepare();
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        public void HourglassRelease() {
            fGIS_IView.HourglassRelease();
        }

        /// <summary>
        ///  For internal use.
        /// </summary>
        /// <returns>
        ///  True if hourglass has changed its state.
        /// </returns>
        public bool HourglassShake() {
            bool ret = fGIS_IView.HourglassShake();
            return ret;
        }

        /// <summary>
        ///  For internal use.
        /// </summary>
        public void HourglassRestart() {
            fGIS_IView.HourglassRestart();
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_sender">
        /// sender object
        /// </param>
        /// <param name="_text">
        /// helping text
        /// </param>
        public void BusyPrepare(
            object _sender,
            string _text
        ) {
            // The busy-progress calls forward unchanged to the inner viewer's busy handling.
            fGIS_IView.BusyPrepare( _sender, _text );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_sender">
        /// sender object(user parameter from BusyEvent)
        /// </param>
        public void BusyRelease(
            object _sender
        ) {
            fGIS_IView.BusyRelease( _sender );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_sender">
        /// sender object(user parameter from BusyEvent)
        /// </param>
        /// <param name="_pos">
        /// current position
        /// </param>
        /// <param name="_end">
        /// end position
        /// </param>
        /// <param name="_abort">
        /// if set the event is aborted
        /// </param>
        public void BusyShake(
            object _sender,
            long _pos,
            long _end,
            ref bool _abort
            ) {
            // _abort is passed by ref, so any abort decision made by the inner viewer flows back
            // to the caller.
            fGIS_IView.BusyShake( _sender, _pos, _end, ref _abort );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_sender">
        ///   sender
        /// </param>
        /// <param name="_e">
        ///   arguments
        /// </param>
        public void RaiseBusyEvent(
            object _sender,
            DRAROVEL_BusyEventArgs _e
        ) {
            fGIS_IView.RaiseBusyEvent( _sender, _e );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_sender">
        ///   sender
        /// </param>
        /// <param name="_e">
        ///   arguments
        /// </param>
        public void RaiseHelpEvent(
            object _sender,
            DRAROVEL_HelpEventArgs _e
        ) {
            fGIS_IView.RaiseHelpEvent( _sender, _e );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <returns>
        ///   BusyEvent procedure
        /// </returns>
        public global::LorlaRel.RENNORIX.DRAROVEL_BusyEvent AssignedBusyEvent() {
            // The assigned busy and help handlers come from the inner viewer, not from fields of
            // this control.
            LorlaRel.RENNORIX.DRAROVEL_BusyEvent ret = fGIS_IView.AssignedBusyEvent();
            return ret;
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <returns>
        ///   HelpEvent procedure
        /// </returns>
        public global::LorlaRel.RENNORIX.DRAROVEL_HelpEvent AssignedHelpEvent() {
            LorlaRel.RENNORIX.DRAROVEL_HelpEvent ret = fGIS_IView.AssignedHelpEvent();
            return ret;
        }

        /// <summary>
        ///   For internal use.
        /// </summary>
        /// <returns>
        /// Memory object containing old state.
        /// </returns>
        public object StorePaintState() {
            // The state object from StorePaintState is meant to go back to RestorePaintState,
            // which takes it by ref so the inner viewer can replace it.
            object ret = fGIS_IView.StorePaintState();
            return ret;
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_state">
        /// Memory object containing old state.
        /// </param>
        public void RestorePaintState( ref object _state ) {
            fGIS_IView.RestorePaintState( ref _state );
        }

        /// <summary>
        ///   For internal use.
        /// </summary>
        public void BeginPaintInternal() {
            // Begin and end of internal painting forward as a pair to the inner viewer.
            fGIS_IView.BeginPaintInternal();
        }

        /// <summary>
        ///  For internal use.
        /// </summary>
        public void EndPaintInternal() {
            fGIS_IView.EndPaintInternal();
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_interrupt">
        /// indicates whether to interrupt
        /// </param>
        /// <returns>
        /// true or false.
        /// </returns>
        public bool SynchronizePaint(
           bool _interrupt
        ) {
            // Close uses the result: false stops the close before the inner viewer is touched.
            bool ret = fGIS_IView.SynchronizePaint( _interrupt );
            return ret;
        }

        /// <summary>
        ///   For internal use.
        /// </summary>
        public void ReParentLock() {
            // During reparenting the tiler helper, when present, is suspended after the inner
            // viewer locks, and ReParentUnlock resumes it.
            fGIS_IView.ReParentLock();

            if ( fTilerHelper != null )
                fTilerHelper.Suspend( true );
        }

        /// <summary>
        ///   For internal use.
        /// </summary>
        public void ReParentUnlock() {
            fGIS_IView.ReParentUnlock();

            if ( fTilerHelper != null )
                fTilerHelper.Continue();
        }

        /// <summary>
        ///  For internal use.
        /// </summary>
        /// <param name="_parent">
        ///   New parent
        /// </param>
        /// <returns>
        ///   Old parent.
        /// </returns>
        public global::LorlaRel.RENNORIX.IGIS_ViewerParent ReParent(
            global::LorlaRel.RENNORIX.IGIS_ViewerParent _parent
        ) {
            // Returns the previous parent reported by the inner viewer. After a reparent away from
            // this control, OnPaint stops drawing.
            LorlaRel.RENNORIX.IGIS_ViewerParent ret = fGIS_IView.ReParent( _parent );
            return ret;
        }

        /// <summary>
        ///  For internal use.
        /// </summary>
        /// <param name="_layer">
        ///   layer to be added
        /// </param>
        /// <returns>
        ///   reference to this IGIS Viewer.
        /// </returns>
        public IGIS_Viewer AttachLayer(
            DRAROVEL_LayerAbstract _layer
        ) {
            IGIS_Viewer ret;

            // The returned viewer reference comes from the inner viewer.
            ret = fGIS_IView.AttachLayer( _layer );

            return ret;
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_path">
        /// url path to the first layer
        /// </param>
        ///<exception cref="LorlaRel.RENNORIX.EGIS_Exception">See exception description.</exception>
        public void Open(
            string _path
        ) {
            // Both Open overloads forward to the inner viewer, which owns layer loading and its
            // error behaviour.
            fGIS_IView.Open( _path );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_path">
        /// url path to the first layer.
        /// </param>
        /// <param name='_strict'>
        /// if false, omit error and return empty layer; 
        /// additionally if path is empty omits opening a layer
        /// </param>
        ///<exception cref="LorlaRel.RENNORIX.EGIS_Exception">See exception description.</exception>
        public void Open(
            string _path,
            bool _strict
        ) {
            fGIS_IView.Open( _path, _strict );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_configFile">
        /// configuration file to read from
        /// </param>
        /// <param name="_path">
        /// path to the first layer
        /// </param>
        public void OpenEx(
            global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _configFile,
            string _path
        ) {
            // Both OpenEx overloads pass the config object and path through unchanged.
            fGIS_IView.OpenEx( _configFile, _path );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_configFile">
        /// configuration file to read from
        /// </param>
        /// <param name="_path">
        /// path to the first layer
        /// </param>
        /// <param name='_strict'>
        /// if false, omit error and return empty layer; 
        /// additionally if path is empty omits opening a layer
        /// </param>
        public void OpenEx(
            global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _configFile,
            string _path,
            bool _strict
        ) {
            fGIS_IView.OpenEx( _configFile, _path, _strict );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        ///<exception cref="LorlaRel.RENNORIX.EGIS_Exception">See exception description.</exception>
        public void Close() {
            // In 3D a busy 3D viewer makes Close return without closing anything. Otherwise the 3D
            // viewer is freed before the 2D close.
            if ( View3D ) {
                if ( ( FViewer3D as DRAROVEL_Viewer3DBase ).IsBusy ) return;

                object o;
                o = FViewer3D;
                LorlaRel.RTL.__Global.FreeObject( ref o );
                FViewer3D = ( IGIS_Viewer3D )o;
            }

            // If paint synchronisation fails, the inner viewer is left open.
            if ( !SynchronizePaint( false ) )
                return;

            // This is the only forwarder here that checks fGIS_IView for null before using it.
            if ( fGIS_IView != null )
                fGIS_IView.Close();
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        ///<exception cref="LorlaRel.RENNORIX.EGIS_Exception">See exception description.</exception>
        public void ReadConfig() {
            // Configuration read, reread and write are handled entirely by the inner viewer.
            fGIS_IView.ReadConfig();
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        ///<exception cref="LorlaRel.RENNORIX.EGIS_Exception">See exception description.</exception>
        public void RereadConfig() {
            fGIS_IView.RereadConfig();
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        ///<exception cref="LorlaRel.RENNORIX.EGIS_Exception">See exception description.</exception>
        public void WriteConfig() {
            fGIS_IView.WriteConfig();
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_layer">
        /// layer to be added.
        /// </param>
        ///<exception cref="LorlaRel.RENNORIX.EGIS_Exception">See exception description.</exception>
        public void Add(
            DRAROVEL_LayerAbstract _layer
        ) {
            // Adding a layer forwards directly with no local bookkeeping.
            fGIS_IView.Add( _layer );
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        /// <param name="_name">
        /// name of the searched layer 
        /// </param>
        /// <returns> 
        /// The layer corresponding to the indicated name or null if name not found.
        /// </returns>
        public LorlaRel.RENNORIX.DRAROVEL_LayerAbstract Get(
            string _name
        ) {
            LorlaRel.RENNORIX.DRAROVEL_LayerAbstract ret;

            // The lookup result, including null for an unknown name, comes straight from the inner
            // viewer.
            ret = fGIS_IView.Get( _name );

            return ret;
        }
    }

}
