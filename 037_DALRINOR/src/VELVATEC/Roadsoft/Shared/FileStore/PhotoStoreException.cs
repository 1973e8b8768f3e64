using System;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
	/// <summary>
	/// An error of the photo store; the modules derive their own photo store errors from it.
	/// </summary>
	public class PhotoStoreException : Exception
	{
		public PhotoStoreException(string message)
			: base(message)
		{
		}

		public PhotoStoreException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
