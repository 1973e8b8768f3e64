using System;
using System.Windows;
using System.Windows.Media;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Provide information about basemap in viewer.
	/// </summary>
	public class DRAROVEL_BasemapHelper : DRAROVEL_ObjectDisposable
	{
		#region Private

		#region event functions

		# pragma warning disable 1591

			protected internal override void doDestroy()
			{
				object obj ;

				// Set the stop flag and wait for the worker before freeing anything, because the
				// worker may still use fStack and the critical sections.
				iTerminate = true;
				WaitFor();

				// FreeObject takes a ref object, so each field goes through obj and is assigned
				// back from it.
				obj = fStack ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				fStack = ( TStack<DRAROVEL_BasemapHelperRequest> )obj ;
				obj = sCriticalSection ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				sCriticalSection = ( TCriticalSection )obj ;
				obj = rCriticalSection ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				rCriticalSection = ( TCriticalSection )obj ;
				// oViewer is the same object as fCallingObject (see the constructor), so it is
				// only cleared here and freed once through fCallingObject.
				oViewer = null;
				LorlaRel.RTL.__Global.FreeObject( ref fCallingObject ) ;
				obj = tmpBitmap ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				tmpBitmap = ( DRAROVEL_Bitmap )obj ;
				base.doDestroy();
			}

		#pragma warning restore 1591

		#endregion event functions

		#region Other

		internal   TCriticalSection     sCriticalSection ; // global access critical section
		internal   TCriticalSection     rCriticalSection ; // request access critical section
		internal   bool           bRunning;     // if work thread is running
		internal   bool           iTerminate;   // if need to terminate thread
		internal   object           fCallingObject;    // calling object on terminate callback
		internal   IGIS_Viewer           oParent       ;
		internal   IGIS_Viewer           oViewer       ;
		internal   TStack<DRAROVEL_BasemapHelperRequest>  fStack         ;   // pending requests
		internal   DRAROVEL_Bitmap           tmpBitmap     ;
		internal   DRAROVEL_Extent           oDstExtent    ;
		internal   Guid           uidInputHash  ;
		internal   DRAROVEL_Point          oRotationPoint;
		internal   double           tmpRotationAngle;
		internal   long           iChangeHash   ;
		internal   int            iActive       ;
		internal   long           iTimestampHash ;
		internal   int            nextTryTick   ;  // after a failed draw, no draw is tried before this tick

		#endregion Other

		#endregion Private
		#region Public

		#region Constructors


			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="_wnd">
			/// parent viewer
			/// </param>
			/// <param name="_bmp">
			/// <para>
			/// DRAROVEL_ViewerBmp
			/// </para>
			/// <para>
			/// DRAROVEL_ViewerMap
			/// </para>
			/// </param>
			public DRAROVEL_BasemapHelper( IGIS_Viewer _wnd, object _bmp )
			{
				global::Internal.cc6.VTki() ;

				oParent         = _wnd ;
				iTerminate      = false;
				fCallingObject  = _bmp;
				// Throws InvalidCastException if _bmp does not implement IGIS_Viewer.
				oViewer         = ( IGIS_Viewer )_bmp ;
				oViewer.RestrictedDrag = false;
				// This viewer's item list will not free the layers it holds.
				oViewer.Items.OwnsObjects = false;

				tmpBitmap       = new DRAROVEL_Bitmap() ;
				oDstExtent      = __Global.GisNoWorld() ;
				sCriticalSection = new TCriticalSection();
				rCriticalSection = new TCriticalSection();
				fStack           = new TStack<DRAROVEL_BasemapHelperRequest>();
			}

		#endregion Constructors

		#region Properties


			public DRAROVEL_Bitmap Bitmap
			{
				get { return tmpBitmap ; }
			}

			public DRAROVEL_Extent Extent
			{
				get { return oDstExtent ; }
			}

			public Guid Hash
			{
				get { return uidInputHash ; }
			}

		#endregion Properties

		#region Public Methods

			/// <summary>
			/// Create bitmap tiles request for fast display.
			/// </summary>
			/// <param name="_width">
			/// width of image in pixels
			/// </param>
			/// <param name="_height">
			/// height of image in pixels
			/// </param>
			/// <param name="_extent">
			/// extent of image in map coordinates
			/// </param>
			/// <param name="_rotation_point">
			/// rotation point in map coordinates
			/// </param>
			/// <param name="_rotation_angle">
			/// rotation angle in degrees
			/// </param>
			public void Request( int _width, int _height, DRAROVEL_Extent _extent, DRAROVEL_Point _rotation_point, double _rotation_angle )
			{
				Request( _width, _height, _extent, _rotation_point, _rotation_angle, false );
			}

			/// <summary>
			/// Create bitmap tiles request for fast display.
			/// </summary>
			/// <param name="_width">
			/// width of image in pixels
			/// </param>
			/// <param name="_height">
			/// height of image in pixels
			/// </param>
			/// <param name="_extent">
			/// extent of image in map coordinates
			/// </param>
			/// <param name="_rotation_point">
			/// rotation point in map coordinates
			/// </param>
			/// <param name="_rotation_angle">
			/// rotation angle in degrees
			/// </param>
			/// <param name="_rotation_fast">
			/// if true, create bitmap without rotation, for GisRotatePoint2Matrix and GisRotateMatrix2Point conversion
			/// </param>
			public void Request( int _width, int _height, DRAROVEL_Extent _extent, DRAROVEL_Point _rotation_point, double _rotation_angle, bool _rotation_fast )
			{
				DRAROVEL_Extent    srcExtent ;
				double scale_x    = 0       ;
				double scale_y    = 0       ;
				double tilescale_x = 0       ;
				double tilescale_y = 0       ;
				double tolerance  = 0       ;
				double distance   = 0       ;
				System.Drawing.Rectangle r    = new System.Drawing.Rectangle()    ;
				int i         = 0       ;
				DRAROVEL_Layer layer     = null    ;
				DRAROVEL_Extent limit_ext = new DRAROVEL_Extent();
				bool basemap_is_next = false;
				DRAROVEL_BasemapHelperRequest item = new DRAROVEL_BasemapHelperRequest();
				int num_active_layers = 0;

				if(__Global.GisIsEmptyExtent(_extent))
					return;

				if (oParent.IsEmpty)
					return;

				// do we allow incremental?
				if (!oParent.IncrementalPaint)
					return;

				// first item is not a basemap
				if (!((DRAROVEL_Layer)oParent.Items[0]).Basemap && iActive==0)
					return;

				// if something is wrong
				if (_width==0 || _height==0)
					return;

				// valid extent
				if ( oParent.CS.EPSG > 0 )
					limit_ext = oParent.CS.ValidityExtent;
				else
					limit_ext = oParent.Extent;

				// count number of active layers
				num_active_layers = 0;
				// Only the run of basemap layers at the top of the list is counted. The loop stops
				// at the first layer that is not a basemap.
				basemap_is_next = oParent.IncrementalPaint ;

				for ( i = 0 ; i <= oParent.Items.Count - 1 ; i ++ )
				{
					layer = (DRAROVEL_Layer)oParent.Items[i];

					if(basemap_is_next && layer.Basemap )
					{
						if (layer.Active)
							num_active_layers++;
					}
					else
						break;
				}

				if (num_active_layers==0)
					return;

				// calculate the clipping
				srcExtent = _extent ;

					// Map units per pixel. Times 256 gives the map size of one tile. For example,
					// 1000 units over 500 px gives 2 units/px, so a tile is 512 units.
					tilescale_x  = ( srcExtent.XMax - srcExtent.XMin )/(double)_width ;
					tilescale_y  = ( srcExtent.YMax - srcExtent.YMin )/(double)_height  ;
					scale_x  = tilescale_x * 256 ;
					scale_y  = tilescale_y * 256 ;

					// Fast rotation is used only when the rotation point lies inside the requested
					// extent.
					if (__Global.GisIsPointInsideExtent(_rotation_point, _extent))
						item.RotationFast = _rotation_fast;
					else
						item.RotationFast = false ;

					if (item.RotationFast)
					{
						// Take the square around the rotation point whose half-side is the
						// distance to the farthest corner, so any angle stays covered. For
						// example, extent 0..100 x 0..50 with point (50,25) gives a half-side of
						// about 55.9.
						distance = __Global.GisPoint2Point( _rotation_point, __Global.GisPoint( srcExtent.XMin, srcExtent.YMin ) );
						distance = LorlaRel.RTL.__Global.Max( distance, __Global.GisPoint2Point( _rotation_point, __Global.GisPoint( srcExtent.XMin, srcExtent.YMax ) ) );
						distance = LorlaRel.RTL.__Global.Max( distance, __Global.GisPoint2Point( _rotation_point, __Global.GisPoint( srcExtent.XMax, srcExtent.YMax ) ) );
						distance = LorlaRel.RTL.__Global.Max( distance, __Global.GisPoint2Point( _rotation_point, __Global.GisPoint( srcExtent.XMax, srcExtent.YMin ) ) );
						srcExtent.XMin = _rotation_point.X - distance ;
						srcExtent.XMax = _rotation_point.X + distance ;
						srcExtent.YMin = _rotation_point.Y - distance ;
						srcExtent.YMax = _rotation_point.Y + distance ;
					}

				// Tile columns count from the limit's XMin and rows count down from its YMax, with
				// one tile of margin on each side. For example, XMin 1000, XMax 2000, limit XMin 0
				// and tile 512 give columns 0..4.
				r = LorlaRel.RTL.__Global.Rect( (int)LorlaRel.RTL.__Global.TruncS(  ( srcExtent.XMin - limit_ext.XMin - scale_x ) / scale_x ),
											   (int)LorlaRel.RTL.__Global.TruncS( -( srcExtent.YMax - limit_ext.YMax + scale_y ) / scale_y ),
											   (int)LorlaRel.RTL.__Global.TruncS(  ( srcExtent.XMax - limit_ext.XMin + scale_x ) / scale_x ),
											   (int)LorlaRel.RTL.__Global.TruncS( -( srcExtent.YMin - limit_ext.YMax - scale_y ) / scale_y ) );

				// Rows grow downward, so Bottom gives the lower Y and Top gives the upper Y.
				item.Extent = __Global.GisExtent( limit_ext.XMin + r.Left   * scale_x,
												  limit_ext.YMax - r.Bottom * scale_y,
												  limit_ext.XMin + r.Right  * scale_x,
												  limit_ext.YMax - r.Top    * scale_y );

				// Widen by one tile on each side where the source reaches or passes the grid edge.
				if ( srcExtent.XMin <= item.Extent.XMin)
					r = LorlaRel.RTL.__Global.Rect( r.Left - 1, r.Top                 , r.Right              , r.Bottom            );

				if ( srcExtent.YMin <= item.Extent.YMin)
					r = LorlaRel.RTL.__Global.Rect( r.Left    , r.Top                 , r.Right              , r.Bottom       + 1 );

				if (srcExtent.XMax >= item.Extent.XMax)
					r = LorlaRel.RTL.__Global.Rect( r.Left    , r.Top                 , r.Right         + 1  , r.Bottom            );

				if ( srcExtent.YMax >= item.Extent.YMax)
					r = LorlaRel.RTL.__Global.Rect( r.Left    , r.Top            - 1  , r.Right              , r.Bottom            );

				// recalculate the limits
				item.Extent = __Global.GisExtent( limit_ext.XMin + r.Left   * scale_x,
												  limit_ext.YMax - r.Bottom * scale_y,
												  limit_ext.XMin + r.Right  * scale_x,
												  limit_ext.YMax - r.Top    * scale_y );

				// Then make sure at least half a tile of margin remains on every side.
				if ( srcExtent.XMin - item.Extent.XMin < scale_x / 2)
					r = LorlaRel.RTL.__Global.Rect( r.Left - 1, r.Top                 , r.Right              , r.Bottom            );

				if ( srcExtent.YMin - item.Extent.YMin < scale_y / 2)
					r = LorlaRel.RTL.__Global.Rect( r.Left    , r.Top                 , r.Right              , r.Bottom       + 1 );

				if (item.Extent.XMax  -  srcExtent.XMax < scale_x / 2)
					r = LorlaRel.RTL.__Global.Rect( r.Left    , r.Top                 , r.Right         + 1  , r.Bottom            );

				if ( item.Extent.YMax  -   srcExtent.YMax < scale_y / 2)
					r = LorlaRel.RTL.__Global.Rect( r.Left    , r.Top            - 1  , r.Right              , r.Bottom            );

				// recalculate the limits
				item.Extent = __Global.GisExtent( limit_ext.XMin + r.Left   * scale_x,
					                              limit_ext.YMax - r.Bottom * scale_y,
					                              limit_ext.XMin + r.Right  * scale_x,
					                              limit_ext.YMax - r.Top    * scale_y );

				// The bitmap always holds whole 256-pixel tiles.
				item.Width = ( r.Right  - r.Left ) * 256;
				item.Height = ( r.Bottom -  r.Top  ) * 256;

				// In fast mode the bitmap is stored unrotated, with a zero point and angle.
				if (item.RotationFast)
				{
					item.RotationPoint.X = 0;
					item.RotationPoint.Y = 0;
					item.RotationAngle = 0;
				}
				else
				{
					item.RotationPoint = _rotation_point;
					item.RotationAngle = _rotation_angle;
				}

				// A tenth of a pixel in map units, used when comparing extents.
				tolerance = ( item.Extent.XMax - item.Extent.XMin ) / item.Width / 10 ;

				// there is not change - not required generate request
				if ( item.Width == tmpBitmap.Width &&
					item.Height             == tmpBitmap.Height     &&
					__Global.GisIsSameExtent( item.Extent, oDstExtent, tolerance )                 &&
					__Global.GisIsSamePoint( item.RotationPoint, oRotationPoint)          &&
					item.RotationAngle         == tmpRotationAngle     &&
					iChangeHash       == oParent.ChangeHash() &&
					iActive == num_active_layers )
					return ;

				iChangeHash = oParent.ChangeHash();

				rCriticalSection.Enter();
				try
					{
						// Only the newest request is kept; older pending ones are dropped.
						fStack.Clear();

						// insert it into list
						fStack.Push( item );
					}
				finally
					{
						rCriticalSection.Leave();
					}

				// Only one worker is started at a time; a new item waits in fStack.
				if ( bRunning )
					return ;

				// Set before the thread starts; WaitFor polls this flag.
				bRunning = true ;
				var thread =  new global::Internal.BasemapThread( true );
				thread.helper = this;
				// The thread object frees itself and no reference to it is kept.
				thread.FreeOnTerminate = true;
				thread.Start();
			}


			/// <summary>
			/// Close current request and restart a new one from scratch.
			/// </summary>
			public void Reset()
			{
				sCriticalSection.Enter();
				try
				{
					// A request is already pending, so nothing is added.
					if (fStack.Count>0)
						return;

					// Zeroing the hash makes the unchanged-state test fail, unless ChangeHash
					// itself returns 0. The last size, extent and rotation are then requested
					// again.
					iChangeHash    = 0;
					Request(tmpBitmap.Width, tmpBitmap.Height, oDstExtent, oRotationPoint, tmpRotationAngle, false);
				}
				finally
				{
					sCriticalSection.Leave();
				}
			}

			/// <summary>
			/// Begin safely accessing a bitmap.
			/// Most be end with UnlockBitmap.
			/// </summary>
			public void LockBitmap()
			{
				// Must be paired with UnlockBitmap. While held, Reset and Active block on the same
				// section.
				sCriticalSection.Enter();
			}

			/// <summary>
			/// End of safely accessing a bitmap.
			/// </summary>
			public void UnlockBitmap()
			{
				sCriticalSection.Leave();
			}

			/// <summary>
			/// True if there are any existing basemap active on the viewer.
			/// </summary>
			/// <returns>
			/// True if exists.
			/// </returns>
			public bool Active()
			{
				int i = 0;
				bool basemap_is_next = false;
				DRAROVEL_Layer layer = null;
				bool result = false ;

				sCriticalSection.Enter();
				try
				{
					// Returns false until an extent has been stored.
					if (__Global.GisIsEmptyExtent(oDstExtent))
						return false;

					basemap_is_next = oParent.IncrementalPaint;

					for ( i = 0 ; i <= oParent.Items.Count - 1 ; i ++ )
					{
						layer = (DRAROVEL_Layer)oParent.Items[i];

						if(basemap_is_next && layer.Basemap )
						{
							if (layer.Active)
							{
								result= true;
								break;
							}
						}
						else
							break;
					}
				}
				finally
				{
					sCriticalSection.Leave();
				}

				return result ;
			}

			/// <summary>
			/// Wait for completion of any request.
			/// </summary>
			public void WaitFor()
			{
				// Polls every 10 ms with no timeout.
				while (bRunning)
					LorlaRel.RTL.__Global.Sleep(10);
			}

		#endregion Public Methods

		#endregion Public
	}
}
