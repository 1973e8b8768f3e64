/*
 * Event data that wraps the Driveway object an update concerns.
 */
namespace VELVATEC.Roadsoft.Driveway
{
    using VELVATEC.Roadsoft.Driveway.OM;

    internal class UpdateDrivewayEventArgs : System.EventArgs
    {
        #region Declaration

        private Driveway _Driveway;

        #endregion


        #region Constructor

        /// <summary>
        /// Stores the given Driveway as it is; there is no null check.
        /// </summary>
        public UpdateDrivewayEventArgs(Driveway Driveway)
        {
            _Driveway = Driveway;
        } // End Constructor

        #endregion


        #region Properties

        public Driveway Driveway
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _Driveway;
            }
            // The private setter replaces the field only when the reference differs. Nothing else
            // writes the field, so the value from the constructor remains.
            private set
            {
                if (_Driveway != value)
                {
                    _Driveway = value;
                }
            }
        }

        #endregion
    }
}
