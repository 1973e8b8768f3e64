/*
 * Event data that carries a DataTable for a print request.
 */
using System.Data;

namespace VELVATEC.Roadsoft.Driveway
{
    internal class PrintRequestedEventArgs : System.EventArgs
    {
        #region Declaration

        private DataTable _Table;

        #endregion


        #region Constructor

        public PrintRequestedEventArgs(DataTable table)
        {
            _Table = table;
        } // End Constructor

        #endregion


        #region Properties
        
        public DataTable Table
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _Table;
            }
            // The private setter assigns only when the reference differs. The constructor writes
            // the field directly, so the table stays as given at construction.
            private set
            {
                if (_Table != value)
                {
                    _Table = value;
                }
            }
        }

        #endregion
    }
}
