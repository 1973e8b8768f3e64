using System;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>
    /// Keeps the given exception as InnerException when built with the second constructor, so the
    /// cause survives.
    /// </summary>
    public class PointMarkOMException : Exception
    {
        public PointMarkOMException(string message) : base(message)
        {
        }

        public PointMarkOMException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
