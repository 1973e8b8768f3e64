using System;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Adds nothing to Exception; both constructors pass their arguments straight to the base.
    /// </summary>
    public class CulvertOMException : Exception
    {
        public CulvertOMException(string message) : base(message)
        {
        }

        public CulvertOMException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
