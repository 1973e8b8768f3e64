using System;
using VELVATEC.Roadsoft.PointPMark.OM;

namespace VELVATEC.Roadsoft.PointPMark
{
    /// <summary>
    /// Carries the point marking that an update event refers to.
    /// </summary>
    internal class UpdatePointMarkEventArgs : EventArgs
    {
        public UpdatePointMarkEventArgs(PointMark pointMark)
        {
            PointMark = pointMark;
        }

        public PointMark PointMark { get; set; }
    }

    /// <summary>
    /// Delegate for notifying an observer of changes to a point marking.
    /// </summary>
    internal delegate void UpdatePointMarkEventHandler(UpdatePointMarkEventArgs e);
}
