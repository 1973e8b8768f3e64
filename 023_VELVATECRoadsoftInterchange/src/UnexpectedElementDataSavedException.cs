using System;
using System.Diagnostics;
namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// UnexpectedElementDataSavedExceptions will be thrown from the Element.SaveData() method implementations when
	/// an unexpected condition arises during the saving of an element.
	/// </summary>
	public class UnexpectedElementDataSavedException : Exception
	{
		/// <summary>
		/// Used by the parameterless constructor when no message is given.
		/// </summary>
		private static string _DefaultMessage = "An unspecified exception has occured related to saving element data.";
		/// <summary>
		/// Null unless a constructor taking an element was used; readonly, so it is fixed once the
		/// exception is built.
		/// </summary>
		private readonly ElementBase _Element = null;

		/// <summary>
		/// Initializes a new UnexpectedElementDataSavedException class with a default message.
		/// </summary>
		[DebuggerStepThrough]
		public UnexpectedElementDataSavedException()
			: this( _DefaultMessage, null, null )
		{ }

		/// <summary>
		/// Initializes a new UnexpectedElementDataSavedException class with the specified message.
		/// </summary>
		/// <param name="message">
		/// The text describing the exception.
		/// </param>
		[DebuggerStepThrough]
		public UnexpectedElementDataSavedException( string message )
			: this( message, null, null )
		{ }

		/// <summary>
		/// Initializes a new UnexpectedElementDataSavedException class with the specified message
		/// and inner exception.
		/// </summary>
		/// <param name="message">
		/// The text describing the exception.
		/// </param>
		/// <param name="innerException">
		/// A reference to an inner exception.
		/// </param>
		[DebuggerStepThrough]
		public UnexpectedElementDataSavedException( string message, Exception innerException )
			: this( message, null, innerException )
		{ }

		/// <summary>
		/// Initializes a new UnexpectedElementDataSavedException class with the specified message and element.
		/// </summary>
		/// <param name="message">
		/// The text describing the exception.
		/// </param>
		/// <param name="element">
		/// The element setting the state of this exception.
		/// </param>
		[DebuggerStepThrough]
		public UnexpectedElementDataSavedException( string message, ElementBase element )
			: this( message, element, null )
		{ }

		/// <summary>
		/// Initializes a new UnexpectedElementDataSavedException class with the specified message, element, and inner exception.
		/// </summary>
		/// <param name="message">
		/// The text describing the exception.
		/// </param>
		/// <param name="element">
		/// The element setting the state of this exception.
		/// </param>
		/// <param name="innerException">
		/// A reference to an inner exception.
		/// </param>
		[DebuggerStepThrough]
		public UnexpectedElementDataSavedException( string message, ElementBase element, Exception innerException )
			: base( message, innerException )
		{ _Element = element; }

		/// <summary>
		/// Gets element associated to this exception.
		/// </summary>
		public ElementBase Element { [DebuggerStepThrough] get { return _Element; } }
	}
}
