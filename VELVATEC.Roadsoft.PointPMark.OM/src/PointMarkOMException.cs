using System;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    public class PointMarkOMException : Exception
    {
        public PointMarkOMException(string message) : base(message)
        {
        }
    }
}
