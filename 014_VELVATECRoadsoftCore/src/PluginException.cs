/*
 * Exception type for plugin failures, derived directly from Exception; the parameterless
 * constructor uses a fixed default message, and all constructors end in the base
 * message-plus-inner-exception constructor.
 */
using System;

namespace VELVATEC.Roadsoft.Core
{
  public class PluginException : Exception
  {
    private static string _DefaultMessage = "An unspecified plugin exception has occured";

    public PluginException()
      : this(_DefaultMessage) { }

    public PluginException(string message)
      : this(message, (Exception) null) { }

    public PluginException(string message, Exception innerException)
      : base(message, innerException) { }
  }
}
