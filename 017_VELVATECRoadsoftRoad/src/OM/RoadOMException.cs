using System;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// General error of the road object model, for example a query that returns other than the
    /// one row expected.
    /// </summary>
    public class RoadOMException : Exception
    {
        public RoadOMException(string message) : this(message, null) { }

        public RoadOMException(string message, Exception innerException) : base(message, innerException) { }
    }
}
