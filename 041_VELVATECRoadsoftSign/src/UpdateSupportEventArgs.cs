/*
 * Event data that carries a Support object. The object is set in the constructor and can be
 * replaced later through the property setter.
 */
using System;
using System.Diagnostics;
using VELVATEC.Roadsoft.Sign.PCL.OM;

namespace VELVATEC.Roadsoft.Sign
{
    internal class UpdateSupportEventArgs : EventArgs
    {
        private Support _Support;

        public UpdateSupportEventArgs(Support support)
        {
            _Support = support;
        }

        public Support Support
        {
            [DebuggerStepThrough]
            get
            {
                return _Support;
            }
            set
            {
                if (_Support != value)
                {
                    _Support = value;
                }
            }
        }
    }
}
