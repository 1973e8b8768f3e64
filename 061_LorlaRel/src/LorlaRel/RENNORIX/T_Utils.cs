using System ;
using System.Collections.Generic ;
using System.Linq ;
using System.Runtime;
using System.Security.Cryptography ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
	#region T_EventManager

		/// <summary>
		///   Manager of events raised when processing any job.
		///   When UseProgressStep is set, only every ProgressStep part of the progress raises the busy event.
		/// </summary>
		internal class T_EventManager : DRAROVEL_Object
		{

#region internal class fields

			/// <summary>
			///   Default value for ProgressStep property.
			/// </summary>
			public const double DEFAULT_PROGRESS_STEP =
				                     0.01 ;

			/// <summary>
			///   Default value for UseProgressStep property.
			/// </summary>
			public const bool DEFAULT_USE_PROGRESS_STEP =
				                                     false ;

			/// <summary>
			///   Internal; Current step number.
			/// </summary>
			internal int             FCurrentStep ;

			/// <summary>
			///   Internal; Total number of steps.
			/// </summary>
			internal int             FStepCount ;

			/// <summary>
			///   Internal; Real progress step.
			/// </summary>
			internal double          FProgressStep ;

			/// <summary>
			///   Internal; Maximum position for current progress.
			/// </summary>
			internal long            FEndCurrent ;

			/// <summary>
			///   Internal; If true UseProgressStep will be used if active.
			/// </summary>
			internal bool            FUseProgressStep ;

			/// <summary>
			///   Internal; Busy event handler.
			/// </summary>
			internal DRAROVEL_BusyEvent  FBusyEvent ;

			/// <summary>
			///   Internal; Aggregated field for process progress.
			/// </summary>
			internal long progressInterval ;

			/// <summary>
			///   Internal; Position in global scale
			/// </summary>
			internal long posGlobal ;

			/// <summary>
			///   Internal; Base position for current step
			/// </summary>
			internal long posBase ;

			/// <summary>
			///   Internal; Final end value (position) for progress.
			/// </summary>
			internal long endGLobal ;
#endregion // internal class fields

		#region Internal methods

				/// <summary>
				///   IncrementStep current step number by 1
				/// </summary>
				internal void incrementStep()
				{
					// When the caller starts more steps than were announced, StepCount grows so
					// that CurrentStep never exceeds it. For example, starting from 0/1, the first
					// start gives 1/1 and the second gives 2/2.
					if( FCurrentStep == FStepCount )
						FStepCount = FStepCount + 1 ;

					FCurrentStep = FCurrentStep + 1 ;
				}


				/// <summary>
				///   Must be called after FEndCurrent is changed.
				/// </summary>
				internal void updateFieldsAfterEndCurrentChanged(
				)
				{
					// This assumes every step has the same length FEndCurrent. For example, with
					// EndCurrent 100, StepCount 3 and CurrentStep 2, endGLobal is 300 and posBase
					// is 100.
					endGLobal = FEndCurrent * FStepCount ;
					posBase = FEndCurrent * ( FCurrentStep - 1 ) ;
					// With ProgressStep 0.01 and endGLobal 300 this gives 3. The lower bound of 1
					// keeps the modulo in EventProgress from dividing by zero. A later change to
					// ProgressStep or StepCount has no effect here until EndCurrent is assigned
					// again.
					progressInterval = LorlaRel.RTL.__Global.Max( 1, LorlaRel.RTL.__Global.RoundS( ( endGLobal * FProgressStep ) ) ) ;
				}


				/// <summary>
				///  Raise the BusyEvent.
				/// </summary>
				/// <param name="_sender">
				///   sender object
				/// </param>
				/// <param name="_pos">
				///   current position
				/// </param>
				/// <param name="_end">
				///   end position
				/// </param>
				/// <returns>
				///   <c>true</c> if job is aborted by user, otherwise <c>false</c>
				/// </returns>
				internal bool raiseBusyEvent( object _sender, long _pos, long _end )
				{
				bool           abort ;
				DRAROVEL_BusyEventArgs e ;
				bool            result ;

					result = false ;
					if( FBusyEvent != null  )
					{
						abort = false ;
						// Abort starts false, and the handler may set e.Abort to request a stop.
						// With no handler attached, the result is always false.
						e = new DRAROVEL_BusyEventArgs( _pos, _end, abort ) ;
						FBusyEvent( _sender, e ) ;
						result = e.Abort ;
					}

					return result ;
				}


				internal long fget_EndCurrent()
				{
				long	Result ;


					Result = FEndCurrent ;
					return Result ;
				}


				internal void fset_EndCurrent( long _value )
				{
T_EventManager	_T_EventManager_this ;


					_T_EventManager_this = this ;

					// A value of zero or below is ignored, so the previous end and the derived
					// positions stay in force. This keeps endGLobal positive for the division in
					// ProgressValue.
					if( _value > 0 )
					{
						FEndCurrent = _value ;
						_T_EventManager_this.
							updateFieldsAfterEndCurrentChanged() ;
					}
				}


				internal double fget_ProgressValue()
				{
				double	Result ;


					// The cast avoids integer division. For example, posGlobal 150 of 300 gives
					// 0.5, which ProgressInteger reports as 50.
					Result = posGlobal / (double)endGLobal ;
					return Result ;
				}


				internal int fget_ProgressInteger()
				{
T_EventManager	_T_EventManager_this ;
int	Result ;


					_T_EventManager_this = this ;

					Result = (int)LorlaRel.RTL.__Global.RoundS(
					              _T_EventManager_this.ProgressValue * 100
					         ) ;
					return Result ;
				}
#endregion // Internal methods

#region public constructor

			/// <summary>
			///  Default constructor.
			/// </summary>
			public T_EventManager(
			)
			{
				// FProgressStep must be set before Initialize, because the EndCurrent assignment
				// there derives progressInterval from it.
				FProgressStep = DEFAULT_PROGRESS_STEP ;
				FUseProgressStep = false ;

				Initialize() ;
			}
#endregion // public constructor
#region Consumer methods

				/// <summary>
				///  Starts a new step and raises the busy event.
				/// </summary>
				/// <returns>
				///   <c>true</c>if event is aborted
				/// </returns>
				public bool EventStart(
				)
				{
				T_EventManager	_T_EventManager_this ;
				bool	Result ;


					_T_EventManager_this = this ;

					// Unlike the overload taking _end, this one does not recompute posBase or
					// endGLobal; they keep the values from the last EndCurrent assignment.
					_T_EventManager_this.incrementStep() ;

					Result = _T_EventManager_this.raiseBusyEvent( this, posBase, endGLobal ) ;
					return Result ;
				}


				/// <summary>
				///  Starts a new step with a new endpoint and raises the busy event.
				/// </summary>
				/// <param name="_end">
				///  for current step
				/// </param>
				/// <returns>
				///   <c>true</c> if event is aborted
				/// </returns>
				public bool EventStart(
					long _end
				)
				{
				T_EventManager	_T_EventManager_this ;
				bool	Result ;


					_T_EventManager_this = this ;

					// The step is incremented before EndCurrent is assigned so that posBase is
					// computed for the new step number.
					_T_EventManager_this.incrementStep() ;

					_T_EventManager_this.EndCurrent = _end ;

					Result = _T_EventManager_this.raiseBusyEvent( this, posBase, endGLobal ) ;
					return Result ;
				}


				/// <summary>
				///   Call progress event
				/// </summary>
				/// <param name="_pos">
				///   current position for current step
				/// </param>
				/// <returns>
				///   <c>true</c> if event is aborted
				/// </returns>
				public bool EventProgress(
					long _pos
				)
				{
				T_EventManager	_T_EventManager_this ;
				bool	Result ;


					_T_EventManager_this = this ;

					// _pos is relative to the current step. posGlobal places it on the scale
					// covering all steps.
					posGlobal = posBase + _pos ;

					if( FUseProgressStep
					  )
					{
						// The test uses posGlobal, not _pos, so with an interval of 3 the events
						// fire at global positions 3, 6, 9 and so on. _pos equal to FEndCurrent
						// always fires, so the end of each step is reported.
						if(
						    ( ( posGlobal % progressInterval ) == 0
						      ) ||
						    ( _pos == FEndCurrent
						      )
						  )
							Result = _T_EventManager_this.raiseBusyEvent( this, posGlobal, endGLobal ) ;
						else
							Result = false ;
					}
					else
						Result = _T_EventManager_this.raiseBusyEvent( this, posGlobal, endGLobal ) ;

					return Result ;
				}


				/// <summary>
				///   Final event; raised only on the last step.
				/// </summary>
				/// <returns>
				///   <c>true</c> if event is aborted
				/// </returns>
				public bool EventEnd(
				)
				{
				T_EventManager	_T_EventManager_this ;
				bool	Result ;


					_T_EventManager_this = this ;

					// Only the last announced step raises the final event, with -1 passed as both
					// position and end.
					if(
					    ( _T_EventManager_this.CurrentStep == FStepCount
					      )
					  )
						Result = _T_EventManager_this.raiseBusyEvent( this, (-1), (-1) ) ;
					else
						Result = false ; // main event not called

					return Result ;
				}
				#endregion // Consumer methods

#region methods

		/// <summary>
		///   Reset values to defaults. Useful for reusing the object.
		/// </summary>
		    public void Initialize( )
		    {
T_EventManager	_T_EventManager_this ;


				_T_EventManager_this = this ;

				// The counters are reset before EndCurrent is assigned, because the setter derives
				// posBase from FCurrentStep; with step 0 that gives -100 until the next
				// assignment. ProgressStep and UseProgressStep are not reset.
				FCurrentStep = 0 ;
				FStepCount = 1 ;
				posGlobal = 0 ;
				_T_EventManager_this.EndCurrent = 100 ;
			}
				#endregion // methods

#region properties

			/// <summary>
			///   Internal; Current step number.
			/// </summary>
			public int CurrentStep
			{
				get {
						return FCurrentStep ;
				}
			}

			/// <summary>
			///   Internal; Maximum value for current progress.
			/// </summary>
			public long EndCurrent
			{
				get {
							T_EventManager	_T_EventManager_this ;


							_T_EventManager_this = this ;

							return _T_EventManager_this.fget_EndCurrent() ;
				}
				set {
							T_EventManager	_T_EventManager_this ;


							_T_EventManager_this = this ;

							_T_EventManager_this.fset_EndCurrent( value ) ;
					}
			}

			/// <summary>
			///   Internal; Total number of steps.
			/// </summary>
			public int StepCount
			{
				get {
						return FStepCount ;
				}
				set {
							// Changing StepCount does not update endGLobal until EndCurrent is
							// assigned again.
							FStepCount = value ;
					}
			}

			/// <summary>
			///   Internal; Part of the whole progress after which a progress event is raised.
			/// </summary>
			public double ProgressStep
			{
				get {
						return FProgressStep ;
				}
				set {
							FProgressStep = value ;
					}
			}

			/// <summary>
			///   Internal; If true, progress events are raised only every ProgressStep.
			/// </summary>
			public bool UseProgressStep
			{
				get {
						return FUseProgressStep ;
				}
				set {
							FUseProgressStep = value ;
					}
			}

			/// <summary>
			///   Internal; Current progress as a fraction of the whole.
			/// </summary>
			public double ProgressValue
			{
				get {
							T_EventManager	_T_EventManager_this ;


							_T_EventManager_this = this ;

							return _T_EventManager_this.fget_ProgressValue() ;
				}
			}

			/// <summary>
			///   Internal; Current progress in percent.
			/// </summary>
			public int ProgressInteger
			{
				get {
							T_EventManager	_T_EventManager_this ;


							_T_EventManager_this = this ;

							return _T_EventManager_this.fget_ProgressInteger() ;
				}
			}
			#endregion // properties



#region public events

			/// <summary>
			///   Internal; Busy event.
			/// </summary>
			public event DRAROVEL_BusyEvent BusyEvent
			{
				add
				{
					FBusyEvent = Delegate.Combine( FBusyEvent, value ) as DRAROVEL_BusyEvent ;
				}
				remove
				{
					// Removing the last handler leaves FBusyEvent null, which raiseBusyEvent
					// checks for.
					FBusyEvent = Delegate.Remove( FBusyEvent, value ) as DRAROVEL_BusyEvent ;
				}
			}
		#endregion // events
		}
	#endregion // T_EventManager

	#region T_ContourItem

		/// <summary>
		///   Contour item descriptor.
		/// </summary>
		internal class T_ContourItem : DRAROVEL_Object
		{

		#region Internal class fields

			/// <summary>
			///   Is this contour successfully merged with others?
			/// </summary>
			internal bool FUsed ;

			/// <summary>
			///   Contour level in elevation.
			/// </summary>
			internal double FLevel ;

			/// <summary>
			///   Number of points currently used.
			/// </summary>
			internal int FPoints ;

			/// <summary>
			///   Allocated number of points.
			/// </summary>
			internal int FMaxPoints ;

			/// <summary>
			///   X of last point.
			/// </summary>
			internal double FTailX ;

			/// <summary>
			///   High region on left?
			/// </summary>
			internal bool FLeftIsHigh ;

			/// <summary>
			///   Internal. Array of X coordinates.
			/// </summary>
			internal float[] FX ;

			/// <summary>
			///   Internal. Array of Y coordinates.
			/// </summary>
			internal float[] FY ;
#endregion // Internal class fields

		#region Internal methods

			/// <summary>
			///   Ensures that the coordinate arrays can hold the given number of points.
			/// </summary>
			/// <param name="_newPoints">
			///   number of points required
			/// </param>
			protected internal void makeRoomFor(
				int _newPoints
			)
			{
				if( _newPoints > FMaxPoints
				  )
				{
					// The arrays grow to twice the request plus 50, so a first request for 1 point
					// allocates 52. Array.Resize allocates when FX or FY is still null and keeps
					// the existing points otherwise.
					FMaxPoints = _newPoints * 2 + 50 ;
					System.Array.Resize( ref FX, FMaxPoints ) ;
					System.Array.Resize( ref FY, FMaxPoints ) ;
				}
			}


			/// <summary>
			///   Computes the distance squared between two points.
			/// </summary>
			/// <param name="_x0">
			///   x coordinate of the first point
			/// </param>
			/// <param name="_y0">
			///   y coordinate of the first point
			/// </param>
			/// <param name="_x1">
			///   x coordinate of the second point
			/// </param>
			/// <param name="_y1">
			///   y coordinate of the second point
			/// </param>
			/// <returns>
			///   Distance squared between the points.
			/// </returns>
			protected internal double distanceSqr(
				double _x0,
				double _y0,
				double _x1,
				double _y1
			)
			{
			double	distX ;
			double	distY ;
			double	Result ;


					distX = _x0 - _x1 ;
					distY = _y0 - _y1 ;
					Result = distX * distX + distY * distY ;

				return Result ;
			}


			/// <summary>
			///   Finds which ends of this and the other contour meet.
			///   Values returned:
			///   0 - no match found
			///   1 - this.last, other.first
			///   2 - this.first, other.last
			///   3 - this.last, other.last
			///   4 - this.first, other.first
			/// </summary>
			/// <param name="_ax0">
			///   x coordinate of this start point
			/// </param>
			/// <param name="_ay0">
			///   y coordinate od this start point
			/// </param>
			/// <param name="_ax1">
			///   x coordinate of this end point
			/// </param>
			/// <param name="_ay1">
			///   y coordinate od this end point
			/// </param>
			/// <param name="_bx0">
			///   x coordinate of the start point of other
			/// </param>
			/// <param name="_by0">
			///   y coordinate of the start of other
			/// </param>
			/// <param name="_bx1">
			///   x coordinate of the end point of other
			/// </param>
			/// <param name="_by1">
			///   y coordinate of the end of other
			/// </param>
			/// <returns>
			///   Merging case (0=no results, 1to 4 - result case).
			/// </returns>
			protected internal int mergeCase(
				double _ax0,
				double _ay0,
				double _ax1,
				double _ay1,
				double _bx0,
				double _by0,
				double _bx1,
				double _by1
			)
			{
T_ContourItem	_T_ContourItem_this ;
double	best ;
int	 result ;
				double winner ;
				double dist ;
int	Result ;


				_T_ContourItem_this = this ;

				// This is a squared distance, so ends within 0.0001 units count as meeting, the
				// same tolerance addSegment uses per coordinate.
				best = 0.00000001 ;

				result = 1 ;

				winner = _T_ContourItem_this.distanceSqr(
				            _ax1, _ay1, _bx0, _by0
				          ) ;

				dist = _T_ContourItem_this.distanceSqr(
				            _ax0, _ay0, _bx1, _by1
				          ) ;
				// The comparisons are strict, so on a tie the earlier case keeps priority, in the
				// order 1, 2, 3, 4.
				if( dist < winner
				  )
				{
					winner = dist;
					result = 2 ;
				}

				dist = _T_ContourItem_this.distanceSqr(
				            _ax1, _ay1, _bx1, _by1
				          ) ;
				if( dist < winner
				  )
				{
					winner = dist;
					result = 3 ;
				}

				dist = _T_ContourItem_this.distanceSqr(
				            _ax0, _ay0, _bx0, _by0
				          ) ;
				if( dist < winner
				  )
				{
					winner = dist;
					result = 4 ;
				}

				if( winner > best
				  )
					result = 0 ;

				Result = result ;

				return Result ;
			}


			/// <inheritdoc/>
			protected internal override void doDestroy(
			)
			{
					FX = null ;
					FY = null ;

				base.doDestroy() ;
			}
		#endregion // Internal methods

#region public constructors

			/// <summary>
			///  Default constructor.
			/// </summary>
			/// <param name="_level">
			///   contour level
			/// </param>
			public T_ContourItem(
				double  _level
			)
			{
				FLevel   = _level ;
				FUsed    = false ;

				FPoints    = 0 ;
				FMaxPoints = 0 ;
				FX         = null ;
				FY         = null ;
				FTailX     = 0 ;
				FLeftIsHigh = false ;
			}
			#endregion // public constructors
#region Methods

			/// <summary>
			///   Adds a segment from start to end
			/// </summary>
			/// <param name="_XStart">
			///   x coordinate of start of a segment
			/// </param>
			/// <param name="_YStart">
			///   y coordinate of start of a segment
			/// </param>
			/// <param name="_XEnd">
			///   x coordinate of end of a segment
			/// </param>
			/// <param name="_YEnd">
			///   y coordinate of end of a segment
			/// </param>
			/// <param name="_leftHigh">
			///   high region on left?
			/// </param>
			/// <returns>
			///   <c>true</c> if the segment was added
			/// </returns>
			public bool addSegment(
				double _XStart,
				double _YStart,
				double _XEnd,
				double _YEnd,
				bool _leftHigh
			)
			{
T_ContourItem	_T_ContourItem_this ;
bool	valid ;
bool	eq ;
bool	Result ;


				_T_ContourItem_this = this ;

				valid = false ;

				_T_ContourItem_this.makeRoomFor( FPoints + 1 ) ;

				if( FPoints == 0
				  )
				{
					// The first segment stores both of its points, and its _leftHigh alone decides
					// FLeftIsHigh for the whole contour.
					FPoints = 2 ;
					FX[ 0 ] = (float)_XStart ;
					FY[ 0 ] = (float)_YStart ;
					FX[ 1 ] = (float)_XEnd ;
					FY[ 1 ] = (float)_YEnd ;
					FUsed = true ;
					FTailX = FX[ 1 ] ;
					FLeftIsHigh = _leftHigh ;
					valid = true ;
					Result = valid ;
					return Result ;
				}

				// Segments attach only at the tail, matching either their start or their end
				// within 0.0001 on each axis. A segment that meets only the head is rejected, and
				// the method returns false.
				eq = ( ( LorlaRel.RTL.__Global.Abs(
				           FX[ FPoints - 1 ] - _XStart
				         ) < 0.0001
				       ) &&
				       ( LorlaRel.RTL.__Global.Abs(
				           FY[ FPoints - 1 ] - _YStart
				         ) < 0.0001
				       ) ) ;

				if( eq
				  )
				{
					FX[ FPoints ] = (float)_XEnd ;
					FY[ FPoints ] = (float)_YEnd ;
					FUsed = true ;
					FTailX = _XEnd ;
					FPoints++ ;
					valid = true ;
				}
				else
				{
					eq = ( ( LorlaRel.RTL.__Global.Abs(
					           FX[ FPoints - 1 ] - _XEnd
					         ) < 0.0001
					       ) &&
					       ( LorlaRel.RTL.__Global.Abs(
					           FY[ FPoints - 1 ] - _YEnd
					         ) < 0.0001
					       ) ) ;
					if( eq
					  )
					{
						// The segment meets the tail with its end, so its start is appended, in
						// effect walking it backwards.
						FX[ FPoints ] = (float)_XStart ;
						FY[ FPoints ] = (float)_YStart ;
						FUsed = true ;
						FTailX = _XStart ;
						FPoints++ ;
						valid = true ;
					}
				}

				Result = valid ;
				return Result ;
			}


			/// <summary>
			///   Merging with given contour.
			///   Remember that this procedure destroys the merged in contour (other).
			/// </summary>
			/// <param name="_other">
			///   other contour to be added to current one
			/// </param>
			/// <returns>
			///   <c>true</c> if this still lives (subject to disappear over last level compare)
			/// </returns>
			public bool Merge(
				T_ContourItem _other
			)
			{
T_ContourItem	_T_ContourItem_this ;
int	i, res ;
bool	live ;
int	len ;
bool	Result ;


				_T_ContourItem_this = this ;

				live = false ;

				// Levels must match exactly. Otherwise nothing changes and false is returned. Both
				// contours must hold at least one point, since their first and last points are
				// read. Merge never frees _other; the caller keeps ownership.
				if( _other.FLevel != FLevel
				  )
				{
					Result = live ;
					return Result ;
				}

				res = _T_ContourItem_this.mergeCase(
				          FX[ 0 ], FY[ 0 ], FX[ FPoints - 1 ],
				          FY[ FPoints - 1 ], _other.FX[ 0 ], _other.FY[ 0 ],
				          _other.FX[ _other.FPoints - 1 ],
				          _other.FY[ _other.FPoints - 1 ]
				        ) ;

				if( res == 1
				  )
				{
					// Case 1: other's first point duplicates this tail, so only other[1..] is
					// appended. For example, 3 points plus 4 points gives 6.
					_T_ContourItem_this.makeRoomFor( FPoints + _other.FPoints - 1 ) ;
					len = _other.FPoints - 1 ;
					System.Array.Copy(_other.FX, 1, FX, FPoints, len );
					len = _other.FPoints - 1 ;
					System.Array.Copy(_other.FY, 1, FY, FPoints, len );
					FPoints += _other.FPoints - 1 ;
					FUsed = true ;
					FTailX = FX[ FPoints - 1 ] ;
					live = true ;
				}
				else if( res == 2
				       )
				{
					_T_ContourItem_this.makeRoomFor( FPoints + _other.FPoints - 1 ) ;
					len = _other.FPoints - 1 ;
					// Case 2: existing points shift right to make room. Array.Copy handles the
					// overlapping source and destination as if through a temporary buffer. Other's
					// last point is dropped as a duplicate of this head.
					System.Array.Copy(
					  FX, 0, FX, len, FPoints
					) ;
					len = _other.FPoints - 1 ;
					System.Array.Copy(
					  FY, 0, FY, len, FPoints
					) ;
					len = _other.FPoints - 1 ;
					System.Array.Copy(_other.FX, 0, FX, 0, len);
					len = _other.FPoints - 1 ;
					System.Array.Copy(_other.FY, 0, FY, 0, len);
					FPoints += _other.FPoints - 1 ;
					FUsed = true ;
					FTailX = FX[ FPoints - 1 ] ;
					live = true ;
				}
				else if( res == 3
				       )
				{
					_T_ContourItem_this.makeRoomFor( FPoints + _other.FPoints - 1 ) ;
					// Case 3: other is appended reversed, starting from its second-to-last point,
					// because its last point equals this tail.
					for( i = 0 ; i <= _other.FPoints - 2 ; i ++ )
					{
						FX[ i +          FPoints ] = (float)( _other.FX[ _other.FPoints - i - 2 ] ) ;
						FY[ i +          FPoints ] = (float)( _other.FY[ _other.FPoints - i - 2 ] ) ;
					}
					FPoints += _other.FPoints - 1 ;
					FUsed = true ;
					FTailX = FX[ FPoints - 1 ] ;
					live = true ;
				}
				else if( res == 4
				       )
				{
					_T_ContourItem_this.makeRoomFor( FPoints + _other.FPoints - 1 ) ;
					len = _other.FPoints - 1 ;
					System.Array.Copy(
					  FX, 0, FX, len, FPoints
					) ;
					len = _other.FPoints - 1 ;
					System.Array.Copy(
					  FY, 0, FY, len, FPoints
					) ;
					// Case 4: after the shift, other is written reversed into the front, from
					// other[n-1] down to other[1]; other[0] duplicates this head. The merged
					// contour keeps this contour's FLeftIsHigh.
					for( i = 0 ; i <= _other.FPoints - 2 ; i ++ )
					{
						FX[ i ] = (float)( _other.FX[ _other.FPoints - i - 1 ] ) ;
						FY[ i ] = (float)( _other.FY[ _other.FPoints - i - 1 ] ) ;
					}
					FPoints += _other.FPoints - 1 ;
					FUsed = true ;
					FTailX = FX[ FPoints - 1 ] ;
					live = true ;
				}

				Result = live ;
				return Result ;
			}


			/// <summary>
			///  Prepares current contour for ejection.
			///  Reverses the point order if the high region lies on the left.
			/// </summary>
			public void PrepareEjection(
			)
			{
double	swapValueX ;
double	swapValueY ;
int i ;

				if( FLeftIsHigh
				  )
				{
					// This reverses in place; for 5 points, 0 swaps with 4 and 1 swaps with 3, and
					// the middle point stays put. Calling it twice restores the original order.
					for( i = 0 ; i <= ( FPoints / 2 )- 1 ; i ++ )
					{
						swapValueX = FX[ i ] ;
						FX[ i ] = FX[ FPoints - i - 1 ] ;
						FX[ FPoints - i - 1 ] = (float)swapValueX ;
						swapValueY = FY[ i ] ;
						FY[ i ] = FY[ FPoints - i - 1 ] ;
						FY[ FPoints - i - 1 ] = (float)swapValueY ;
					}
				}
			}
		#endregion // methods
		}
	#endregion // T_ContourItem

	#region T_ContourLevel

		/// <summary>
		///   Control object for a contour level.
		/// </summary>
		internal class T_ContourLevel : DRAROVEL_Object
		{
#region protected fields

			/// <summary>
			///   Contour level, in elevation.
			/// </summary>
			protected internal double       FLevel ;

			/// <summary>
			///   Number of useable entries in list.
			/// </summary>
			protected internal int          FEntryMax ;

			/// <summary>
			///   Number of entries used.
			/// </summary>
			protected internal int          FEntryCount ;

			/// <summary>
			///   List of contours, sorted by the x coordinate of the last point.
			/// </summary>
			protected internal LorlaRel.RTL.TList<T_ContourItem>   FContours;
#endregion // protected fields

#region protected methods

			protected internal T_ContourItem fget_GetContour(
				int _i
			)
			{
			T_ContourItem	Result ;


						Result = FContours[ _i ] ;
				return Result ;
			}


			/// <inheritdoc/>
			protected internal override void doDestroy(
			)
			{
			int	cnt ;


					// Only the first FEntryCount items are freed, so FEntryCount must always equal
					// the list length. InsertContour and RemoveContour keep the two in step.
					cnt = FEntryCount - 1 ;
					for( int i = 0;i <= cnt ; i ++ )
					{
						LorlaRel.RTL.__Global.FreeObjectNotNil( FContours[ i ] ) ;
					}
					object __object1 = FContours ; LorlaRel.RTL.__Global.FreeObject( ref __object1 ) ; FContours = (LorlaRel.RTL.TList<T_ContourItem>)__object1 ;
					base.doDestroy() ;
			}
#endregion // protected methods

#region public constructors

			/// <summary>
			///  Default constructor.
			/// </summary>
			/// <param name="_level">
			///   Contour level in elevation.
			/// </param>
			public T_ContourLevel(
				double  _level
			)
			{
				FLevel   = _level ;

				FEntryMax   = 0 ;
				FEntryCount = 0 ;
				FContours   = new LorlaRel.RTL.TList< T_ContourItem >();
			}
			#endregion // public constructors
#region Methods

			/// <summary>
			///   Changes contour order if current been changed
			/// </summary>
			/// <param name="_changed">
			///   Index of the one that been changed
			/// </param>
			public void AdjustContour(
				int _changed
			)
			{
T_ContourItem         temp ;

				// This restores the FTailX order after one contour's tail moved, assuming all
				// other entries are already sorted. Only one of the two loops can move the entry.
				while( ( _changed > 0
				       ) &&
				       ( FContours[ _changed ].FTailX <
				         FContours[ _changed - 1 ].FTailX
				       )
				     )
				{
					temp = FContours[ _changed ] ;
					FContours[ _changed ] = FContours[ _changed - 1 ] ;
					FContours[ _changed - 1 ] = temp ;

					_changed = _changed - 1 ;
				}

				while( ( _changed < FEntryCount - 1
				       ) &&
				       ( FContours[ _changed ].FTailX >
				         FContours[ _changed + 1 ].FTailX
				       )
				     )
				{
					temp = FContours[ _changed ] ;
					FContours[ _changed ] = FContours[ _changed + 1 ] ;
					FContours[ _changed + 1 ] = temp ;

					_changed = _changed + 1 ;
				}
			}


			/// <summary>
			///   Removes the merged contour from list
			/// </summary>
			/// <param name="_target">
			///   Index of the Result of merging two contours
			/// </param>
			public void RemoveContour(
				int _target
			)
			{
					// The removed item is not freed, and entries above _target shift down by one
					// index.
					FContours.RemoveAt( _target ) ;
					FEntryCount = FEntryCount - 1 ;

			}


			/// <summary>
			///   Finds the adjacent contour for a chain siting on current level.
			/// </summary>
			/// <param name="_fX">
			///   x coordinate of the last point of the contour
			/// </param>
			/// <param name="_fY">
			///   y coordinate of the last point of the contour
			/// </param>
			/// <returns>
			///   Index of a contour or -1 if there are no matching contours ending at a specified point.
			/// </returns>
			public int FindContour(
				double _fX,
				double _fY
			)
			{
int	low ;
int	high ;
int	ix, Result ;
double		dist ;


				Result = (-1) ;

				low = 0 ;
				high = FEntryCount - 1 ;
				// The bisection stops only on an exact FTailX match; the 0.0001 tolerance applies
				// only while scanning the neighbours of that match. An empty level returns -1.
				while( high >= low )
				{
					ix = ( high + low ) / 2 ;
					dist = FContours[ ix ].FTailX ;
					if( dist < _fX
					  )
						low = ix + 1 ;
					else if( dist > _fX
					  )
						high = ix - 1 ;
					else
					{
						// The scan first steps back to the first tail within tolerance, then walks
						// forward and returns the first one whose last Y also matches.
						while( ( ix > 0
						       ) &&
						       ( LorlaRel.RTL.__Global.Abs(
						           FContours[ ix - 1 ].FTailX - _fX
						         ) < 0.0001
						       )
						     )
							ix = ix - 1 ;

						while( ( ix < FEntryCount
						       ) &&
						       ( LorlaRel.RTL.__Global.Abs(
						           FContours[ ix ].FTailX - _fX
						         ) < 0.0001
						       )
						     )
						{
							if( LorlaRel.RTL.__Global.Abs(
							      FContours[ ix ].FY[ FContours[ ix ].FPoints - 1 ] - _fY
							    ) < 0.0001
							  )
							{
								Result = ix ;
								return Result ;
							}
							ix = ix + 1 ;
						}

						Result = (-1) ;
						return Result ;
					}
				}

				return Result ;
			}


			/// <summary>
			///   Inserts contour to a level
			/// </summary>
			/// <param name="_newContour">
			///   Contour to be inserted
			/// </param>
			/// <returns>
			///   Index of the inserted element
			/// </returns>
			public int InsertContour(
				T_ContourItem  _newContour
			)
			{
int	low, high ;
int	ix, Result ;
double		dist ;


				low = 0 ;
				high = FEntryCount - 1 ;
				while( high >= low )
				{
					ix = ( high + low ) / 2 ;
					dist = FContours[ ix ].FTailX ;
					if( dist < _newContour.FTailX
					  )
						low = ix + 1 ;
					else if( dist > _newContour.FTailX
					       )
						high = ix - 1 ;
					else
					{
						// On an equal tail, the new contour goes in at the probed index, ahead of
						// that entry. For example, tails 1, 3, 5 with a new tail of 4 give index
						// 2. The returned index is the one to pass to AdjustContour later.
						high = ix - 1 ;
						break ;
					}
				}

				FContours.Insert( high + 1, _newContour ) ;
				FEntryCount = FEntryCount + 1 ;

				Result = high + 1 ;
				return Result ;
			}
			#endregion // methods
#region Properties

			/// <summary>
			///   Contour level, in elevation.
			/// </summary>
			public double Level
			{
				get {
						return FLevel ;
				}
			}

			/// <summary>
			///   Number of contours in this level.
			/// </summary>
			public int ContourCount
			{
				get {
						return FEntryCount ;
				}
			}

			/// <summary>
			///   Contour array property.
			/// </summary>
			[System.Runtime.CompilerServices.IndexerName("Contour")]
			public T_ContourItem this[ int _i ]
			{
				get {
							T_ContourLevel	_T_ContourLevel_this ;


							_T_ContourLevel_this = this ;

							return _T_ContourLevel_this.fget_GetContour(
							         _i
							       ) ;
				}
			}
			#endregion // Properties
		}
	#endregion // T_ContourLevel

	#region T_ContourWriterInfo


		/// <summary>
		/// This is a plain value holder. Copying it shares the GeoTransform array and the VLayer
		/// reference.
		/// </summary>
		internal struct T_ContourWriterInfo
		{

				public object VLayer ;
				public double[] GeoTransform ;
				public string ElevField ;
				public bool Smooth ;
				public int SmoothFactor ;
				public double MinSize ;
		}
	#endregion // T_ContourWriterInfo

} // LorlaRel.RENNORIX
