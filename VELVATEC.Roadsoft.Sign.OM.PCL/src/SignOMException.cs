using System;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// An error of the sign object model (a support or sign that could not be saved or adjusted).
    /// </summary>
    public class SignOMException : Exception
    {
        public SignOMException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
