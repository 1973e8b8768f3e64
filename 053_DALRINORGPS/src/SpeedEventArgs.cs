/*
 * Carries a Speed to event handlers; the constructor rejects null, so handlers can read Speed
 * without a null check.
 */
using System;
using System.Diagnostics;

namespace DALRINOR.GPS
{
    public class SpeedEventArgs :
        EventArgs
    {
        #region Private Variable Declarations
        private readonly Speed _Speed;
        #endregion

        #region Public Properties
        public Speed Speed { [DebuggerStepThrough] get { return _Speed; } }
        #endregion

        public SpeedEventArgs(Speed speed)
        {
            if (speed == null) { throw new ArgumentNullException("speed", "Parameter 'speed' can not be null."); }
            _Speed = speed;
        }
    } // class SpeedEventArgs
} // namespace DALRINOR.GPS
