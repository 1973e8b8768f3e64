using System;

namespace VELVATEC.Roadsoft.TalvaDor
{
	/// <summary>
	/// Custom exception intended only for signaling exceptional conditions specific to the operation of the 
	/// VELVATEC.Roadsoft.TalvaDor application module.
	/// </summary>
	class TalvaDorModuleException : Exception
	{
		#region Fields
		/// <summary>
		/// Message used by the parameterless constructor. The other constructors pass theirs
		/// straight to Exception.
		/// </summary>
		private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.TalvaDor exception has occured";
		#endregion

		#region Constructors
		public TalvaDorModuleException() : base(_DefaultMessage) {  }

		public TalvaDorModuleException(string message) : base(message) { }

		public TalvaDorModuleException(string message, Exception innerException) : base(message, innerException) { }
		#endregion

	}
}
