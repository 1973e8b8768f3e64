/*
 * Tracks how far a long operation has progressed against a total and decides how often callers
 * should report it. ShouldNotify starts the clock on its first call. It then waits for 200 ms or
 * 10 percent progress to fix a step size, after which it signals on every multiple of that step.
 * GetRemaining extrapolates elapsed time from the completed ratio. Max and Position are plain
 * values kept alongside and are not tied to the current count.
 */
using System;
using System.Linq;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace Internal
{
    /// <summary>
    ///   Progress state of an operation
    /// </summary>
    internal class T_Progress
    {
        private string FName ;
        private object FData ;
        /// <summary>
        /// Tick count at the first ShouldNotify call; 0 means not started.
        /// </summary>
        private uint FStartTick ;
        private int FPosition ;
        private int FMax ;
        private long FTotal ;
        private long FCurrent ;
        private double FRatio ;
        /// <summary>
        /// Notification step in items; 0 until the first threshold is reached.
        /// </summary>
        private int FStep ;

        protected internal long calcRemaining(  )
        {
            long result ;

            if ( FCurrent == 0L )
            {
                result = 0L ;
            }
            else
            {
                // Scales elapsed time by the remaining share: 2000 ms elapsed at ratio 0.25 gives
                // 2000 * 3 = 6000 ms. A zero current count returns 0, which avoids dividing by a
                // zero ratio.
                result = LorlaRel.RTL.__Global.RoundS( ( LorlaRel.RTL.__Global.GetTickCount() - FStartTick ) * ( 1.0 / FRatio - 1.0 ) ) ;
            }

            return result;
        }

        protected internal void updateCurrent( long _value )
        {
            FCurrent = _value ;
            // The constructor clamps the total to at least 1, but SetTotal does not. Changing the
            // total does not refresh the ratio until the next SetCurrent.
            FRatio = ( ( double )( FCurrent ) / ( double )( FTotal ) ) ;
        }

        protected internal bool ShouldNotify(  )
        {
            var result = false;

            if ( FStartTick == 0u )
            {
                FStartTick = LorlaRel.RTL.__Global.GetTickCount() ;
                result = true ;
            }
            else
            if ( FStep == 0 )
                {
                    if ( ( ( ( int ) ( LorlaRel.RTL.__Global.GetTickCount() - FStartTick ) > 200 ) || ( FRatio > 0.1 ) ) )
                {
                    // With total 1000, first reaching 150 gives FStep 150 and later notifications
                    // at 300, 450 and so on. If the current count is still 0 when the time passes,
                    // FStep stays 0 and this check repeats.
                    FStep = ( int ) ( GetCurrent(  ) ) ;
                    result = true ;
                }
                }
            else
                if ( GetCurrent(  ) % FStep == 0L ) result = true ;

            return result;
        }

        public T_Progress( string _name, long _total, object _data ) {
            FData = _data;
            FName = _name ;
            // Total is set before SetCurrent because the ratio divides by it.
            FTotal = Math.Max( 1L, _total ) ;
            SetCurrent( 0L ) ;
            FPosition = 0 ;
            FMax = 100 ;
            FStartTick = 0u ;
            FStep = 0 ;
        }

        /// <summary>
        ///   Maximum of the progress bar
        /// </summary>
        public Int32 Max {
            get {
                return FMax ;
            }
            set {
                FMax = value ;
            }
        }

        /// <summary>
        ///   Operation name
        /// </summary>
        public string Name {
            get {
                return FName ;
            }
            set {
                FName = value ;
            }
        }

        /// <summary>
        ///   Current position
        /// </summary>
        public Int32 Position {
            get {
                return FPosition ;
            }
            set {
                FPosition = value ;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public long GetCurrent( ) { 
            return FCurrent ; 
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetCurrent( long value ) { 
            updateCurrent( value ) ; 
        }

        [System.Runtime.CompilerServices.SpecialName]
        public object GetData( ) { 
            return FData ; 
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetData( object value ) { 
            FData = value ; 
        }

        [System.Runtime.CompilerServices.SpecialName]
        public long GetTotal( ) { 
            return FTotal ; 
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetTotal( long value ) { 
            FTotal = value ; 
        }

        [System.Runtime.CompilerServices.SpecialName]
        public long GetRemaining( ) {
            return calcRemaining(); 
        }

    }

}
