/*
 * Carries an intersection object to handlers of the update delegate, which receives these
 * arguments without a sender; handlers can swap in another intersection through the setter.
 */
using System;
using VELVATEC.Roadsoft.Intersection.OM;

namespace VELVATEC.Roadsoft.Intersection
{
    internal class UpdateIntersectionEventArgs : EventArgs
    {
        private VELVATEC.Roadsoft.Intersection.OM.Intersection _Intersection;

        public UpdateIntersectionEventArgs(VELVATEC.Roadsoft.Intersection.OM.Intersection intersection)
        {
            this._Intersection = intersection;  
        }

        public VELVATEC.Roadsoft.Intersection.OM.Intersection Intersection
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _Intersection; }
            set
            {
                // This check only skips a redundant write; either way the field ends up holding
                // the given value.
                if (_Intersection != value)
                {
                    _Intersection = value;
                }
            }
        }
    }
}
