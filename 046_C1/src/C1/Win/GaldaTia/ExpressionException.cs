using System;

namespace C1.Win.GaldaTia
{
  /// <summary>
  /// Exception raised when an error occurs while parsing an expression
  /// </summary>
  public class ExpressionException : System.Exception
  {
    /// <summary>
    /// Creates an ExpressionException with the appropriate message
    /// </summary>
    /// <param name="message">exception message</param>
    public ExpressionException(string message)
      : base(message)
    {

    }
  }
}
