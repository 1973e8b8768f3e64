/*
 * Wraps one Culvert instance as event data for UpdateCulvertEventHandler. The instance is exposed
 * through a property that can be read or replaced after construction.
 */
using System;

namespace VELVATEC.Roadsoft.Culvert
{
    using VELVATEC.Roadsoft.Culvert.OM.PCL;

    class UpdateCulvertEventArgs : EventArgs
    {
        private Culvert _Culvert;

        public UpdateCulvertEventArgs(Culvert culvert)
        {
            _Culvert = culvert;
        }

        public Culvert Culvert
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _Culvert; }
            set
            {
                if (_Culvert != value)
                    _Culvert = value;
            }
        }
    }
}
