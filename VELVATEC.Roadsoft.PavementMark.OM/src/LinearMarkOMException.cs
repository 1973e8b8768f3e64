using System;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>An error of the linear marking object model (a segment or shape it cannot find or reload).</summary>
    public class LinearMarkOMException : Exception
    {
        public LinearMarkOMException(string message) : base(message) { }

        public LinearMarkOMException(string message, Exception innerException) : base(message, innerException) { }
    }
}
