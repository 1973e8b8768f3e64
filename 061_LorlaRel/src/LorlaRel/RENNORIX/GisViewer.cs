namespace LorlaRel.RENNORIX {
	using System;
	using System.Linq;

	using LorlaRel.RTL;

	/// <summary>
	///   Exception class for LorlaRel NG.
	/// </summary>
	public class EGIS_Exception : Exception {
		/// <summary>
		///   Error number.
		/// </summary>
		public int ErrNo;

		/// <summary>
		///   Reference to message table if any.
		/// </summary>
		public String RefString;

		/// <summary>
		///   Reference to message table code if any.
		/// </summary>
		public int RefCode;
	}

	/// <summary>
	///   Exception class for LorlaRel NG which is raised during paint event.
	/// </summary>
	public class EGIS_PaintException : EGIS_Exception {
		/// <summary>
		///   Reference to layer which raised an exception.
		/// </summary>
		public String Layer;

		/// <summary>
		///   Message from exception.
		/// </summary>
		public String ExceptionMessage;
	}
}
