/*
 * Exception with a message, optionally wrapping an inner exception as its cause.
 */
namespace PrireTec.Libraries.Math.Optimization
{
	public class ReferencedServiceException : System.SystemException
	{
		public ReferencedServiceException(string message) : base(message) { }
		public ReferencedServiceException(string s, System.Exception e) : base(s, e) { }
	}
}
