using System;
using System.Collections.Generic;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_3DFlyOver : DRAROVEL_BaseObjectDisposable
    {
        #region Privates

            /// <summary>
            /// All cameras as added, in the user's order, including inactive ones; indexers, moves
            /// and saving work on this list.
            /// </summary>
            internal List<DRAROVEL_3DCamera> cams  ;
            /// <summary>
            /// Only the active cameras, copied from cams by PreparePath; playback and MoveToStart
            /// index this list, so edits to cams take effect only after PreparePath runs again.
            /// </summary>
            internal List<DRAROVEL_3DCamera> cams1 ;
            /// <summary>
            /// Per-interval speed multipliers used when AutoSpeed is set; rebuilt by PreparePath.
            /// </summary>
            internal List<double>        spds  ;
            internal DRAROVEL_InterpolatedPath interp     ;
            internal DRAROVEL_InterpolatedPath interp_rot ;

            internal LorlaRel.RTL.DRAROVEL_Timer fTimer ;
            internal int fiInterval ;

            /// <summary>
            /// Elapsed playback time in milliseconds, the same unit as interp.Span; zero means not
            /// started, nonzero with the timer off means paused.
            /// </summary>
            internal double fiCumulativeTime  ;
            /// <summary>
            /// M of the camera rotation captured by Start and written back on every frame that
            /// takes rotation from the rotational path.
            /// </summary>
            internal double fRotationMadeStart;

            /// <summary>
            /// Holds the ShowReferencePoint value that was in effect before playback, to be
            /// restored afterwards.
            /// </summary>
            internal bool fHideReferencePoint;
            /// <summary>
            /// Guards against a timer tick arriving while the previous frame is still being drawn.
            /// </summary>
            internal bool fProcessing       ;
            /// <summary>
            /// Per-axis tolerance for "same" and "isClose", recomputed by each AddCamera from the
            /// viewer extent; zero means only exact equality matches.
            /// </summary>
            internal double fCloseEnough    ;

            internal IGIS_Viewer fViewer        ;
            internal IGIS_ViewerWnd fViewerWnd  ;
            internal DRAROVEL_3DPathType fPathType  ;
            internal double fTimeSpan           ;
            internal bool fLoop                 ;
            internal int fFPS                   ;
            internal double fSpeedFactor        ;
            internal bool fAutoSpeed            ;

    	internal LorlaRel.RTL.TNotifyEvent fFinished ;

            // Check if a 3D flover is running.
            internal bool getRunning(  )
            {
                return fTimer.Enabled ;
            }

            // Get number of cameras.
            internal int getCount(  )
            {
                return cams.Count ;
            }

            // Get the specified camera information.
            internal DRAROVEL_3DCamera getCameras( int _idx )

            {
                DRAROVEL_3DCamera cam = cams[_idx] ;
                return cam ;
            }

            // Get specified camera active state.
            internal bool getCamerasActive( int _idx )
            {
                bool res = cams[_idx].Active ;
                return res ;
            }

            // Set specified camera active state.
            internal void setCamerasActive( int _idx , bool _value )
            {
                DRAROVEL_3DCamera cam = cams[_idx];
                cam.Active = _value;
                cams    [_idx] = cam;
            }

            // Get specified camera name.
            internal string getCamerasName( int _idx )
            {
                string res = cams[_idx].Name ;
                return res ;
            }

            // Set specified camera name.
            internal void setCamerasName( int _idx , string _value )
            {
                DRAROVEL_3DCamera cam = cams[_idx];
                cam.Name = _value;
                cams    [_idx] = cam;
            }

            // Get FPS.
            internal int getFPS(  )
            {
                int res = fFPS ;
                return res ;
            }

            // Set FPS.
            internal void setFPS( int _value )
            {
                // from 1 fps to 60 is enough; 120 the max
                if ( ( _value > 0 ) &&
                     ( _value < 120 )
                   )
                   fFPS = _value ;
            }

            // Get TimeSpan.
            internal double getTimeSpan(  )
            {
                double res = fTimeSpan ;
                return res ;
            }

            // Set TimeSpan.
            internal void setTimeSpan( double _value )
            {

                if ( _value <= 0 )
                    return ;
                fTimeSpan = _value ;

            }



            // Get Speed Factor.
            internal double getSpeedFactor(  )
            {
                double res = fSpeedFactor ;
                return res ;
            }

            // Set Speed Factor.
            internal void setSpeedFactor( double _value )
            {

                if ( _value <= 0 )
                    return ;
                fSpeedFactor = _value ;

            }

            internal void fTimerProc(Object _sender) {
                {
                    // TimerContext is a struct passed by value, so only the reference to this
                    // flyover carries changes out of updateCumulativeTime.
                    TimerContext wX = default(TimerContext);
                    DRAROVEL_3DFlyOver FF = this;
                    wX.ff = this;
                    double time = fiCumulativeTime;
                    wX.idx = interp.NextPoint(time);
                    // A frame is still in progress: advance the clock only, so playback speed does
                    // not drop when drawing is slow.
                    if (fProcessing)
                    {
                        updateCumulativeTime(wX);
                        return;
                    }

                    fProcessing = true;
                    FF.ViewerWnd.Viewer3D.Lock();
                    DRAROVEL_3DCamera next = cams1[wX.idx];
                    DRAROVEL_3DCamera prev;
                    // On a looped path, segment 0 runs from the last camera back to the first.
                    if ((FF.Looped) && (wX.idx == 0))
                        // get last
                        prev = cams1[cams1.Count - 1];
                    else
                        prev = cams1[wX.idx - 1];
                    // position
                    // check if the distance is quite small and use an original one
                    DRAROVEL_Point3D posnew;
                    // Interpolating between two nearly equal positions adds nothing, so the stored
                    // camera position is used directly.
                    if (isClose(wX, prev.PositionEx, next.PositionEx))
                        posnew = next.PositionEx;
                    else
                        posnew = interp.Calculate(time);
                    FF.ViewerWnd.Viewer3D.CameraPositionEx = posnew;
                    // rotation
                    if (isClose(wX, prev.Reference, next.Reference))
                    {
                        // just calculate rotation as a look at point with offset
                        DRAROVEL_Point3D point = next.Reference;
                        DRAROVEL_Point3D rotation = FF.ViewerWnd.Viewer3D.CameraRotation;
                        // Horizontal distance to the reference point; together with the height
                        // difference it gives the pitch in the next line.
                        double distance = RTL.__Global.Sqrt(RTL.__Global.Sqr(posnew.X - point.X) + RTL.__Global.Sqr(posnew.Y - point.Y));
                        rotation.X = RTL.__Global.ArcTan2((posnew.Z - point.Z), distance);
                        // Heading measured from +Y toward +X. For example, a point straight ahead
                        // along +Y gives atan2(0, 10) = 0, and one at -X gives -π/2, which is then
                        // moved into the range 0 to 2π as 3π/2.
                        rotation.Z = RTL.__Global.ArcTan2((point.X - posnew.X), (point.Y - posnew.Y));
                        if (rotation.Z < 0)
                            rotation.Z += System.Math.PI * 2;
                        FF.ViewerWnd.Viewer3D.CameraRotation = rotation;
                    }
                    else
                    {
                        // use rotational path
                        posnew = interp_rot.Calculate(time);
                        // The measure part of the interpolated point is not interpolated; it is
                        // restored from the value captured at Start.
                        posnew.M = fRotationMadeStart; // unused Measure holds a linear part
                        FF.ViewerWnd.Viewer3D.CameraRotation = posnew;
                    }

                    // Unlock must happen before fProcessing is cleared, so that a queued tick
                    // cannot lock the viewer a second time.
                    this.ViewerWnd.Viewer3D.Unlock();
                    fProcessing = false;
                    updateCumulativeTime(wX);
                    // Looping subtracts the span instead of setting zero, keeping the overshoot so
                    // frame timing stays even across the wrap.
                    if (fiCumulativeTime > interp.Span)
                    {
                        if (FF.Looped)
                            fiCumulativeTime -= interp.Span;
                        else
                        {
                            // Pause must come first: Reset does nothing while the timer is still
                            // enabled.
                            FF.Pause();
                            FF.Reset();
                            // Only a non-looped run finishes, so looped playback never raises
                            // FinishedEvent.
                            if (fFinished != null)
                                fFinished(this);
                        }
                    }
                }

            }

            // Initialize private information about cameras.
            internal void doPrepareCams(  ) {
                cams   = new List<DRAROVEL_3DCamera>();
                cams1  = new List<DRAROVEL_3DCamera>();
                spds   = new List<double>();
                // The timer is disabled before the handler is attached, so no tick can fire before
                // a path exists.
                fTimer = new LorlaRel.RTL.DRAROVEL_Timer();fTimer.Enabled = false;
    fTimer.OnTimer += fTimerProc;
                fPathType = DRAROVEL_3DPathType.CubicSplines;
                // Seconds; PreparePath converts it to milliseconds for the interpolator span.
                fTimeSpan = 10; // seconds
                fLoop = false;
                fFPS = 30;
                fSpeedFactor = 1;
                fAutoSpeed = false;
                fiCumulativeTime = 0;
                fProcessing = false;
            }

            // Hide 3D vector shapes and lock updates.
            internal void doUpdatesBegin(  )
            {
                DRAROVEL_3DFlyOver FF = this;
                // Must be paired with doUpdatesEnd; Start and Restart call this and Pause calls
                // the other.
                FF.ViewerWnd.Viewer3D.LockUpdates();
                fHideReferencePoint = FF.ViewerWnd.Viewer3D.ShowReferencePoint;
                FF.ViewerWnd.Viewer3D.ShowReferencePoint = false;
            }

            // End update lock and show 3D vector shapes.
            internal void doUpdatesEnd(  )
            {
                DRAROVEL_3DFlyOver FF = this;

                FF.ViewerWnd.Viewer3D.ShowReferencePoint = fHideReferencePoint;
                FF.ViewerWnd.Viewer3D.UnlockUpdates();
            }

            // Check if flyover is possible.
            internal bool checkReady(  )
            {
                DRAROVEL_3DFlyOver FF = this;

                bool result = false ;

                if ( FF.ViewerWnd == null )
                    return result ;
                if ( !FF.ViewerWnd.View3D )
                    return result ;
                if ( interp == null )
                    return result ;
                if ( !interp.Closed )
                    return result ;
                result = true ;
                return result ;
            }

            // Free an owned object and clear the reference.
            private static void freeObject<T>( ref T _obj ) where T : class
            {
                object obj = _obj ;
                RTL.__Global.FreeObject( ref obj ) ;
                _obj = (T)obj ;
            }

            // Destroy an instance.
            protected internal override void doDestroy()
            {
                freeObject( ref cams ) ;
                freeObject( ref cams1 ) ;
                freeObject( ref spds ) ;
                freeObject( ref interp ) ;
                freeObject( ref interp_rot ) ;
                freeObject( ref fTimer ) ;
                base.doDestroy() ;
            }

        #endregion // Privates


      #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_3DFlyOver()
            :base()
        {
            // The license check runs before any state is created.
            Internal.TLicense.Verify() ;
            doPrepareCams() ;
        }

      #endregion Constructors


        #region Public methods

            /// <summary>
            /// Create and add a new camera based on a current 3D viewer position.
            /// </summary>
            public void GrabCamera() {

                DRAROVEL_3DFlyOver FF = this;



                if ( FF.ViewerWnd == null)
                    return ;
                if ( !FF.ViewerWnd.View3D )
                    return ;

                DRAROVEL_3DCamera cam;

                // The number comes from the current count, so after deletions a grabbed camera can
                // repeat an existing name.
                cam.Name     = "Camera " + RTL.__Global.IntToStr(cams.Count + 1);
                cam.Active   = true;
                cam.Position = FF.ViewerWnd.Viewer3D.CameraPosition;
                cam.PositionEx = FF.ViewerWnd.Viewer3D.CameraPositionEx;
                cam.Rotation = FF.ViewerWnd.Viewer3D.CameraRotation;

                cam.Reference = FF.ViewerWnd.Viewer3D.ReferencePoint;

                FF.AddCamera(cam);
            }

            /// <summary>
            /// Insert new fly over camera to internal collection. Position
            /// and rotation are mandatory.
            /// </summary>
            /// <param name="_cam">
            /// camera structure
            /// </param>
            public void AddCamera( DRAROVEL_3DCamera _cam ) {

                DRAROVEL_3DFlyOver FF = this;

                if (FF.Viewer != null)
                {
                    DRAROVEL_Extent ext = FF.Viewer.Extent ;
                    // Tolerance is a millionth of the extent diagonal. For example, an extent of
                    // 3000 by 4000 has a 5000 diagonal, which gives 0.005.
                    fCloseEnough = RTL.__Global.Sqrt(RTL.__Global.Sqr(ext.XMax - ext.XMin) +
                                RTL.__Global.Sqr(ext.YMax - ext.YMin)) / 1e+6 ;
                }
                else
                    fCloseEnough = 0 ;



                // Only the last camera is compared, so an exact repeat is dropped only when it
                // directly follows its twin.
                if ( cams.Count > 0 ) {
                    DRAROVEL_3DCamera last = cams[cams.Count-1] ;

                    if ( same( _cam.PositionEx, last.PositionEx ) &&
                         same( _cam.Rotation  , last.Rotation   )
                       ) return ;
                 }

                 cams.Add( _cam ) ;
            }

            /// <summary>
            /// Remove specified camera from collection.
            /// </summary>
            /// <param name="_idx">
            /// index in the collection
            /// </param>
            public void DeleteCamera( int _idx ) {
                if ((_idx < 0) || (_idx >= cams.Count))
                  return ;
                cams.RemoveAt(_idx);
            }

            /// <summary>
            /// In-place move of a camera position in a collection.
            /// </summary>
            /// <param name="_from">
            /// source index
            /// </param>
            /// <param name="_to">
            /// destination index to be moved
            /// </param>
            public void MoveCamera( int _from, int _to ) {

                if ((_from < 0) || (_from >= cams.Count))
                  return ;
                if ((_to < 0) || (_to >= cams.Count))
                  return ;
                if (_from == _to)
                   return ;

                // After RemoveAt the list is one shorter, and _to is at most the new count, so
                // Insert stays in range even when moving to the end.
                DRAROVEL_3DCamera tmp = cams[_from];
                cams.RemoveAt(_from);
                cams.Insert(_to, tmp);
            }

            /// <summary>
            /// In-place move of a camera up in a collection.
            /// </summary>
            /// <param name="_idx">
            /// index in the collection
            /// </param>
            public void MoveCameraUp( int _idx ) {
                DRAROVEL_3DFlyOver FF = this;

                // For index 0 this asks for -1, which MoveCamera ignores.
                FF.MoveCamera(_idx, _idx - 1);
            }

            /// <summary>
            /// In-place move of a camera down in a collection.
            /// </summary>
            /// <param name="_idx">
            /// index in the collection
            /// </param>
            public void MoveCameraDown( int _idx ) {
                DRAROVEL_3DFlyOver FF = this;

                FF.MoveCamera(_idx, _idx + 1);
            }

            /// <summary>
            /// Remove all cameras from collection.
            /// </summary>
            public void Clear(  ) {
                cams.Clear();
            }

            /// <summary>
            /// Initialize the interpolation path according to interpolation
            /// type.
            /// </summary>
            public void PreparePath(  )
               {
                   DRAROVEL_3DFlyOver FF = this;

                   PathContext ctx = default(PathContext);
                   int i;
                   double dtmp;

                   dtmp = 0;
                   ctx.ff = this;
                   // The path and camera lists are rebuilt below, so they cannot be swapped while
                   // the timer reads them.
                   if ( FF.Running )
                       return ;

                   // Rewinds the clock so the next Start begins at the new path's origin.
                   FF.Reset();
                   cams1.Clear();
                   for( i = 0 ; i <= cams.Count - 1 ; ++i )
                   {
                       if ( !cams[i].Active )
                           continue ;

                       cams1.Add( cams[i] ) ;
                   }

                   freeObject( ref interp ) ;
                   freeObject( ref interp_rot ) ;
                   switch ( fPathType )
                   {
                       case DRAROVEL_3DPathType.Linear :
                           {
                               interp = new DRAROVEL_LinearPath() ;
                               interp_rot = new DRAROVEL_LinearPath() ;
                           }
                           break ;
                       case DRAROVEL_3DPathType.CubicSplines :
                           {
                               interp = new DRAROVEL_CubicSplines() ;
                               interp_rot = new DRAROVEL_CubicSplines() ;
                           }
                           break ;
                   }

                   // Duplicates are allowed here because addCameraPoint removes a point only when
                   // both position and rotation repeat.
                   interp.AllowDuplicates = true ;
                   interp.Tolerance       = fCloseEnough ;
                   // Span is in milliseconds. For example, a TimeSpan of 10 gives 10000 ms; at 30
                   // FPS each tick adds 33 ms, so about 303 ticks cover the path at speed 1.
                   interp.Span            = 1000 * fTimeSpan ;
                   interp.Looped          = FF.Looped ;
                   interp.LevelIntervals  = true ;

                   interp_rot.AllowDuplicates = true ;
                   // Tolerance for the rotational path is 2π·1e-6 radians, so it does not depend
                   // on map units.
                   interp_rot.Tolerance       = 6.283185307179587e-6 ; // radians
                   interp_rot.Span            = interp.Span ;
                   interp_rot.Looped          = interp.Looped ;
                   interp_rot.LevelIntervals  = true ;
                   interp_rot.Rotation        = true ;

                   // calculate dist between two cameras only
                   for ( ctx.i = 0 ; ctx.i <= cams1.Count - 1 ; ++ctx.i )
                       addCameraPoint( ref ctx ) ;
                   interp.Close() ;
                   // Closed after the position path, which it takes as an argument.
                   interp_rot.Close( interp ) ;
                   // With fewer than two active cameras there are no intervals and the speed table
                   // is not rebuilt.
                   if ( cams1.Count < 2 )
                       return ;

                   spds.Clear();

                   {
                       LorlaRel.RTL.TList<double> __list = new LorlaRel.RTL.TList<double>() ;
                       try {
                   interp.GetIntervals( ref __list , ref dtmp ) ;

                   // Each speed is the interval count times the interval share of the total, so
                   // the speeds average 1. For example, with three entries where entries 1 and 2
                   // are 100 and 300 and the total is 400, the speeds are 0.75 and 2.25.
                   if ( FF.Looped )
                   {
                       // the last one in the collection is the duration between last and first point
                       spds.Add( __list.Count*__list[__list.Count-1]/dtmp) ;
                       for ( i = 1 ; i <= __list.Count-2 ; ++i )
                           spds.Add( __list.Count*__list[i]/(dtmp));


                   }
                   else
                   {
                       // the first one in the collection is the duration between original - 0 and first point
                       spds.Add( 0 ) ;
                       for ( i = 1 ; i <= __list.Count-1 ; ++i )
                            spds.Add( __list.Count*__list[i]/(dtmp) );
                   }
                   } finally { freeObject( ref __list ) ; } // try
                   }

               }

            /// <summary>
            /// Move instantly to a selected camera position.
            /// </summary>
            /// <param name="_idx">
            /// camera index
            /// </param>
            public void MoveToCamera( int _idx ) {

                DRAROVEL_3DFlyOver FF = this;

                // Uses cams, not cams1, so it works before PreparePath and reaches inactive
                // cameras too; an index out of range throws from the list.
                if ( !FF.ViewerWnd.View3D )
                    return ;
                if ( FF.Running )
                    return ;
                if ( fProcessing )
                    return ;
                FF.ViewerWnd.Viewer3D.Lock()
;

                FF.ViewerWnd.Viewer3D.CameraPositionEx = cams[_idx].PositionEx;
                FF.ViewerWnd.Viewer3D.CameraRotation   = cams[_idx].Rotation;

                FF.ViewerWnd.Viewer3D.Unlock()
;
            }

            /// <summary>
            /// Move instantly to a first camera position.
            /// </summary>
            public void MoveToStart(  ) {

                DRAROVEL_3DFlyOver FF = this;

                if ( !FF.checkReady() )
                    return ;

                if ( FF.Running )
                    return ;
                // Needs the active-camera list built by PreparePath.
                if ( cams1.Count == 0 )
                    return ;
                if ( fProcessing )
                    return ;

                FF.ViewerWnd.Viewer3D.Lock()
;

                FF.ViewerWnd.Viewer3D.CameraPositionEx = cams1[0].PositionEx;
                FF.ViewerWnd.Viewer3D.CameraRotation   = cams1[0].Rotation;

                FF.ViewerWnd.Viewer3D.Unlock()
;
            }

            /// <summary>
            /// Start flyover movement.
            /// </summary>
            public void Start(  ) {

                DRAROVEL_3DFlyOver FF = this;

                if ( !FF.checkReady() )
                    return ;
                if ( FF.Running )
                    return ;
                // A paused run has nonzero time and must be continued with Restart or cleared with
                // Stop.
                if ( fiCumulativeTime > 0 )
                    return ;
                // One camera gives no path to fly, so the view just jumps to it.
                if ( cams1.Count < 2 )
                {
                    FF.MoveToStart();
                    return ;
                }

                // Captured before playback so every frame on the rotational path keeps this M.
                fRotationMadeStart = FF.ViewerWnd.Viewer3D.CameraRotation.M;
                FF.doUpdatesBegin();

                // Tick length in milliseconds. For example, 30 FPS gives round(33.33) = 33, and 60
                // FPS gives 17.
                fiInterval  = (int)RTL.__Global.RoundS( 1000.0 / FF.FPS ) ;
                fTimer.Interval = (uint)fiInterval ;
                fTimer.Enabled = true ;
            }

            /// <summary>
            /// Stop flyover movement.
            /// </summary>
            public void Stop(  ) {

                DRAROVEL_3DFlyOver FF = this;

                // Pause restores the view state; Reset afterwards works only once the timer is
                // off.
                if ( FF.Running )
                    FF.Pause() ;

                FF.Reset();
            }

            /// <summary>
            /// Pause flyover movement.
            /// </summary>
            public void Pause(  ) {

                DRAROVEL_3DFlyOver FF = this;

                if ( !FF.Running )
                    return ;

                fTimer.Enabled = false ;
                FF.doUpdatesEnd();
            }

            /// <summary>
            /// Restart paused flyover movement.
            /// </summary>
            public void Restart(  ) {

                DRAROVEL_3DFlyOver FF = this;

                if ( !FF.checkReady() )
                    return ;
                if ( FF.Running )
                    return ;
                // Zero time means nothing was paused; a fresh run goes through Start.
                if ( fiCumulativeTime == 0 )
                    return ;

                FF.doUpdatesBegin() ;
                // Reuses the interval set by Start, so an FPS change during a pause takes effect
                // only at the next Start.
                fTimer.Enabled = true ;
            }

            /// <summary>
            /// Reset counter and jump to starting position.
            /// </summary>
            public void Reset(  ) {

                DRAROVEL_3DFlyOver FF = this;

                // The clock is read by every tick, so it is not rewound while playing.
                if ( FF.Running )
                    return ;

                fiCumulativeTime = 0 ;
            }

            /// <summary>
            /// Save flyover details to shapefile structure.
            /// </summary>
            /// <param name="_layer">
            /// where the points and attribute information will be saved
            /// </param>
            public void SaveToLayer( DRAROVEL_LayerVector _layer ) {
                // An empty collection leaves the layer untouched, without even opening it.
                if ( cams.Count == 0 )
                    return ;

                _layer.Open() ;
                // Fields are created only when missing, so saving again into the same layer reuses
                // its schema.
                if ( _layer.FindField( "NAME" ) < 0 )
                     _layer.AddField( "NAME", DRAROVEL_FieldType.String, 64, 0 ) ;
                if ( _layer.FindField( "ACTIVE" ) < 0 )
                     _layer.AddField( "ACTIVE", DRAROVEL_FieldType.Boolean, 0, 0 ) ;
                if ( _layer.FindField( "ROT_X" ) < 0 )
                     _layer.AddField( "ROT_X", DRAROVEL_FieldType.Float, 0, 0 ) ;
                if ( _layer.FindField( "ROT_Y" ) < 0 )
                     _layer.AddField( "ROT_Y", DRAROVEL_FieldType.Float, 0, 0 ) ;
                if ( _layer.FindField( "ROT_Z" ) < 0 )
                     _layer.AddField( "ROT_Z", DRAROVEL_FieldType.Float, 0, 0 ) ;
                if ( _layer.FindField( "REF_X" ) < 0 )
                     _layer.AddField( "REF_X", DRAROVEL_FieldType.Float, 0, 0 ) ;
                if ( _layer.FindField( "REF_Y" ) < 0 )
                     _layer.AddField( "REF_Y", DRAROVEL_FieldType.Float, 0, 0 ) ;
                if ( _layer.FindField( "REF_Z" ) < 0 )
                     _layer.AddField( "REF_Z", DRAROVEL_FieldType.Float, 0, 0 ) ;

                for ( int i = 0 ; i <= cams.Count - 1 ; ++i )
                {
                    DRAROVEL_3DCamera cam = cams[i] ;
                    // The camera position is stored as the point geometry; rotation and reference
                    // go into attributes. The rotation M is not written.
                    DRAROVEL_Shape shp = _layer.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZM ) ;
                    shp.AddPart();
                    shp.AddPoint3D( cam.PositionEx );
                    shp.SetField( "NAME"  , cam.Name   );
                    shp.SetField( "ACTIVE", cam.Active );
                    shp.SetField( "ROT_X", cam.Rotation.X );
                    shp.SetField( "ROT_Y", cam.Rotation.Y );
                    shp.SetField( "ROT_Z", cam.Rotation.Z );
                    shp.SetField( "REF_X", cam.Reference.X );
                    shp.SetField( "REF_Y", cam.Reference.Y );
                    shp.SetField( "REF_Z", cam.Reference.Z );
                }
            }

            /// <summary>
            /// Load flyover details from shapefile structure (overwrites
            /// current collection).
            /// </summary>
            /// <param name="_layer">
            /// from where the points and attribute information will be loaded
            /// </param>
            public void LoadFromLayer( DRAROVEL_LayerVector _layer ) {
                DRAROVEL_3DFlyOver FF = this;

                // The current cameras are cleared first, so a failure part way leaves only what
                // was read so far.
                FF.Clear();
                _layer.Open();

                DRAROVEL_LayerVectorEnumerator en = _layer.Loop().GetEnumerator() ;
                while ( en.MoveNext() ) {
                    DRAROVEL_Shape shp = en.GetCurrent() ;
                    DRAROVEL_3DCamera cam = new DRAROVEL_3DCamera() ;
                    cam.PositionEx = shp.GetPoint3D(0, 0);
                    cam.Name   = RTL.__Global.VarToString (shp.GetField("NAME"  ));
                    cam.Active = RTL.__Global.VarToBoolean(shp.GetField("ACTIVE"));
                    DRAROVEL_Point3D pt = new DRAROVEL_Point3D() ;
                    pt.X = RTL.__Global.VarToDouble(shp.GetField("ROT_X"));
                    pt.Y = RTL.__Global.VarToDouble(shp.GetField("ROT_Y"));
                    pt.Z = RTL.__Global.VarToDouble(shp.GetField("ROT_Z"));
                    cam.Rotation = pt;
                    pt.X = RTL.__Global.VarToDouble(shp.GetField("REF_X"));
                    pt.Y = RTL.__Global.VarToDouble(shp.GetField("REF_Y"));
                    pt.Z = RTL.__Global.VarToDouble(shp.GetField("REF_Z"));
                    cam.Reference = pt;
                    // Going through AddCamera recomputes the tolerance and drops consecutive
                    // duplicates, so the count can be lower than the shape count.
                    FF.AddCamera(cam);
                }
            }

            /// <summary>
            /// Save flyover details to a text file.
            /// </summary>
            /// <param name="_path">
            /// path to a text file
            /// </param>
            public void SaveToFile(String _path)
            {

                // An empty collection writes no file at all.
                if (cams.Count == 0)
                    return;
                global::Internal.FlyFileWriter ss_ = new global::Internal.FlyFileWriter();
                try
                {
                    ss_.FlyOver = this;

                    ss_.SaveToFile(_path);

                }
                finally
                {
                    freeObject( ref ss_ );
                }
            }

            /// <summary>
            /// Load flyover details from a text file (overwrites
            /// current collection).
            /// </summary>
            /// <param name="_path">
            /// path to a text file
            /// </param>
            public void LoadFromFile(String _path)
            {

                DRAROVEL_3DFlyOver FF = this;

                // The collection is cleared before reading, so a failed load leaves it empty or
                // partly filled.
                FF.Clear();
                global::Internal.FlyFileWriter ss_ = new global::Internal.FlyFileWriter();
                try
                {
                    ss_.FlyOver = this;

                    ss_.LoadFromFile(_path);

                }
                finally
                {
                    freeObject( ref ss_ );
                }

            }
        #endregion // Public methods

        #region Properties

            /// <summary>
            /// <para>
            /// Check if a 3D flover is in progress.
            /// </para>
            /// <para>
            /// Read Only.
            /// </para>
            /// </summary>
            public bool Running
            {
                get {
                    return getRunning();
                }
            } // Running

            /// <summary>
            /// <para>
            /// Number of cameras.
            /// </para>
            /// </summary>
            public int Count
            {
                get {
                    return getCount();
                }
            } // Count

            /// <summary>
            /// <para>
            /// Get specified camera.
            /// </para>
            /// </summary>
            /// <exception cref="Exception">
            /// when index is outside of the bounds
            /// </exception>
            [System.Runtime.CompilerServices.IndexerName("Camera")]
            public DRAROVEL_3DCamera this[ int _idx]
            {
                get {
                    return getCameras( _idx ) ;
                }
            } // this

            /// <summary>
            /// <para>
            /// Get or set camera active state.
            /// </para>
            /// </summary>
            /// <exception cref="Exception">
            /// when index is outside of the bounds
            /// </exception>
            [System.Runtime.CompilerServices.SpecialName]
            public bool get_CameraActive(int _idx)
            {
                return getCamerasActive(_idx);
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void set_CameraActive(int _idx, bool value)
            {
                setCamerasActive(_idx, value);
            }

            /// <summary>
            /// <para>
            /// Get or set camera name.
            /// </para>
            /// </summary>
            /// <exception cref="Exception">
            /// when index is outside of the bounds
            /// </exception>
            [System.Runtime.CompilerServices.SpecialName]
            public string get_CameraName(int _idx)
            {
                return getCamerasName(_idx);
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void set_CameraName(int _idx, string value)
            {
                setCamerasName(_idx, value);
            }

            /// <summary>
            /// <para>
            /// Get or set path interpolation type.
            /// </para>
            /// </summary>
            public DRAROVEL_3DPathType PathType
            {
                get {
                    return fPathType ;
                }
                set {
                        // Takes effect at the next PreparePath; the current path is not rebuilt.
                        fPathType = value ;
                }
            } // PathType

            /// <summary>
            /// <para>
            /// Get or set speed of movement; 30 is optimal.
            /// </para>
            /// </summary>
            public int FPS
            {
                get {
                    return getFPS();
                }
                set {
                    setFPS( value ) ;
                }
            } // FPS

            /// <summary>
            /// <para>
            /// Get or set time span in second between cameras [s].
            /// </para>
            /// </summary>
            public double TimeSpan
            {
                get {
                    return getTimeSpan();
                }
                set {
                    setTimeSpan( value ) ;
                }
            } // TimeSpan

            /// <summary>
            /// <para>
            /// Get or set speed factor (default is 100% with a FPS) .
            /// </para>
            /// </summary>
            public double SpeedFactor
            {
                get {
                    return getSpeedFactor();
                }
                set {
                    setSpeedFactor( value ) ;
                }
            } // SpeedFactor

            /// <summary>
            /// <para>
            /// Get or set if active, the speed factor is variable between cameras
            /// depending on a distance
            /// </para>
            /// </summary>
            public bool AutoSpeed
            {
                get {
                    return fAutoSpeed ;
                }
                set {
                        fAutoSpeed = value ;
                }
            } // AutoSpeed

            /// <summary>
            /// <para>
            /// Get or set loop when reaching the last camera in a collection.
            /// </para>
            /// </summary>
            public bool Looped
            {
                get {
                    return fLoop ;
                }
                set {
                        // The path copies this value in PreparePath, but the timer reads it
                        // directly for wrapping and for the segment before camera 0. Change it
                        // only together with PreparePath.
                        fLoop = value ;
                }
            } // Looped

            /// <summary>
            /// <para>
            /// The viewer's object to be flyovered.
            /// </para>
            /// </summary>
            public IGIS_Viewer Viewer
            {
                get {
                    return fViewer;
                }
                set {
                    fViewer = value;
                }
            } // Viewer

            /// <summary>
            /// <para>
            /// The viewer's control to be flyovered.
            /// </para>
            /// </summary>
            public IGIS_ViewerWnd ViewerWnd
            {
                get {
                    return fViewerWnd;
                }
                set {
                    fViewerWnd = value;
                }
            } // ViewerWnd


            /// <summary>
            /// When the last camera will be processed.
            /// </summary>
            public event LorlaRel.RTL.TNotifyEvent FinishedEvent
            {
                add
                {
                    fFinished = (LorlaRel.RTL.TNotifyEvent)(System.Delegate.Combine(fFinished, value));
                }
                remove
                {
                    // The handler is invoked only when a non-looped run passes its span.
                    fFinished = (LorlaRel.RTL.TNotifyEvent)(System.Delegate.Remove(fFinished, value));
                }
            }
        #endregion // Properties

        #region Structs
    /// <summary>
    /// Carries the flyover and the loop index into the static addCameraPoint by reference.
    /// </summary>
    internal struct PathContext
    {
        public DRAROVEL_3DFlyOver ff;
        public int i;
    }
    internal static double cameraDistance(ref PathContext a, int _idx1, int _idx2)
    {
            DRAROVEL_Point3D p1 = a.ff.cams1[_idx1].PositionEx ;
            DRAROVEL_Point3D p2 = a.ff.cams1[_idx2].PositionEx ;

            double dist = __Global.GisPoint2Point3D( p1, p2 ) ;
            return dist ;
    }
    internal static void addCameraPoint(ref PathContext a)
    {
            bool add2;
            bool add1;
            // Both paths get a point for every active camera, so their indices stay aligned.
            add1 = a.ff.interp.AddPoint( a.ff.cams1[a.i].PositionEx );
                 add2 = a.ff.interp_rot.AddPoint( a.ff.cams1[a.i].Rotation );
                 // When both paths report a repeat, the two points are removed together, keeping
                 // the paths the same length.
                 if ( add1 && add2 )
                 {
                     // means the same positions and rotations, delete and skip
                     a.ff.interp.DeleteLast() ;
                     a.ff.interp_rot.DeleteLast() ;
                     return;
                 }

                 double dist ;
                 // Raises the interval to at least the distance the reference point moved. A
                 // camera that stays still while its look-at target moves still gets a share of
                 // the span.
                 if ( ( a.i > 0 ) &&
                      ( a.ff.interp.LastInterval < ( dist = __Global.GisPoint2Point3D( a.ff.cams1[a.i].Reference,
                                                                      a.ff.cams1[a.i-1].Reference ) ) ) )
                    a.ff.interp.LastInterval = dist ;
    }
    #endregion // Structs
    #region Privates
        // Update cumulative time.
        internal static void updateCumulativeTime( TimerContext a )
        {
            // calc and accumulate the interval

            if ( a.ff.AutoSpeed )
                a.spd = a.ff.spds[a.idx] ;
            else
                a.spd = 1 ;

            // Increment in milliseconds. For example, speed factor 2, segment speed 0.75 and a 33
            // ms interval add 49.5 ms per tick.
            a.ff.fiCumulativeTime += a.ff.fSpeedFactor * a.spd * a.ff.fiInterval ;
        }

        // Compare two points if are quite close.
        internal static bool isClose( TimerContext a, DRAROVEL_Point3D _p1, DRAROVEL_Point3D _p2 )
        {
            bool result = false ;

            // Per-axis box test with inclusive bounds, not a Euclidean distance.
            if ( ( RTL.__Global.Abs(_p1.X - _p2.X) <= a.ff.fCloseEnough ) &&
                  ( RTL.__Global.Abs(_p1.Y - _p2.Y) <= a.ff.fCloseEnough ) &&
                  ( RTL.__Global.Abs(_p1.Z - _p2.Z) <= a.ff.fCloseEnough ) )
               result = true ;

            return result ;
        }

        // Compare two points if are the same.
        internal bool same( DRAROVEL_Point3D _p1, DRAROVEL_Point3D _p2 )
        {
            bool result = false ;

            // Same test as isClose but read directly from the instance; AddCamera uses it on
            // rotations too, with the same linear tolerance.
            if ( (RTL.__Global.Abs(_p1.X - _p2.X) <= fCloseEnough) &&
                 (RTL.__Global.Abs(_p1.Y - _p2.Y) <= fCloseEnough) &&
                 (RTL.__Global.Abs(_p1.Z - _p2.Z) <= fCloseEnough) )
                   result = true ;

            return result ;
        }
        internal struct TimerContext
        {
            public DRAROVEL_3DFlyOver ff;
            public double spd;
            public int idx;
        }

        #endregion Privates
   }
}
