/*
 * Exception that can carry the View it concerns; each constructor chains into the three-argument
 * one, which alone stores the view.
 */
namespace VELVATEC.Roadsoft.Core
{
	public class ViewException : CoreException
	{
		private readonly View _View;

		private static string _DefaultMessage => "An unspecified VELVATEC.Roadsoft.Core.View exception has occured";

		public View View => _View;

		public ViewException() : this(_DefaultMessage, null, null)
		{
		}

		public ViewException(string message) : this(message, null, null)
		{
		}

		public ViewException(string message, System.Exception innerException) : this(message, null, innerException)
		{
		}

		public ViewException(string message, View view) : this(message, view, null)
		{
		}

		/// <summary>
		/// Shorter overloads pass null for omitted arguments, so View can be null.
		/// </summary>
		public ViewException(string message, View view, System.Exception innerException) : base(message, innerException)
		{
			_View = view;
		}
	}
}
