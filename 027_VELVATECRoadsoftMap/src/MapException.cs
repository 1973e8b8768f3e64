using System;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Map
{
	/// <summary>
	/// Indicates an error in the Roadsoft Map program. The parameterless constructor uses a fixed default message.
	/// </summary>
	public class MapException
		:CoreException
	{
		public MapException()
			:this(_DefaultMessage, null)
		{ }

		public MapException(string message)
			:this(message, null)
		{ }

		public MapException(string message, Exception innerException)
			:base(message, innerException)
		{ }


		static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Map exception has occured";
	}
}
