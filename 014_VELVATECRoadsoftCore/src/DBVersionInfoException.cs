/*
 * Exception type for DBVersionInfo failures, derived from CoreException; the parameterless
 * constructor supplies a fixed default message, and every constructor ends in the base
 * message-plus-inner-exception constructor.
 */
using System;

namespace VELVATEC.Roadsoft.Core
{
  public class DBVersionInfoException : CoreException
  {
    private static string _DefaultMessage = "An unspecified VELVATEC.Roadsoft.Core.DBVersionInfo exception has occured";

    public DBVersionInfoException()
      : this(_DefaultMessage) { }

    public DBVersionInfoException(string message)
      : this(message, (Exception) null) { }

    public DBVersionInfoException(string message, Exception innerException)
      : base(message, innerException) { }
  }
}
