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

		/// <summary>
		///   Create the exception. The message is a resource text (its leading number is the
		///   error number) formatted with the reference text (%s) and code (%d).
		/// </summary>
		/// <param name="_message">message or resource text</param>
		/// <param name="_ref">reference text, e.g. a file path</param>
		/// <param name="_code">reference code</param>
		public EGIS_Exception( String _message, String _ref, int _code )
			: base( LorlaRel.RTL.__Global.Format( _message, new object[] { _ref, _code } ) ) {
			RefString = _ref;
			RefCode = _code;
			int i = 0;
			while ( ( _message != null ) && ( i < _message.Length ) && char.IsDigit( _message[i] ) )
				i++;
			if ( i > 0 )
				int.TryParse( _message.Substring( 0, i ), out ErrNo );
		}

		/// <summary>
		///   Create the exception as above, raised because of _inner.
		/// </summary>
		/// <param name="_message">message or resource text</param>
		/// <param name="_ref">reference text, e.g. a file path</param>
		/// <param name="_code">reference code</param>
		/// <param name="_inner">exception that caused this one</param>
		public EGIS_Exception( String _message, String _ref, int _code, Exception _inner )
			: base( LorlaRel.RTL.__Global.Format( _message, new object[] { _ref, _code } ), _inner ) {
			RefString = _ref;
			RefCode = _code;
			int i = 0;
			while ( ( _message != null ) && ( i < _message.Length ) && char.IsDigit( _message[i] ) )
				i++;
			if ( i > 0 )
				int.TryParse( _message.Substring( 0, i ), out ErrNo );
		}

		/// <summary>
		///   Create the exception with no message.
		/// </summary>
		public EGIS_Exception() {
		}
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

		/// <summary>
		///   Create the exception for a layer whose paint raised _exception.
		/// </summary>
		/// <param name="_layer">name of the layer</param>
		/// <param name="_exception">exception raised during the paint</param>
		public EGIS_PaintException( String _layer, Exception _exception ) {
			Layer = _layer;
			ExceptionMessage = _exception.Message;
		}
	}
}
