/*
 * Exception that carries an Issue string beside the usual message, so callers can tell which
 * configuration problem occurred; each constructor sets Issue, and the first leaves the base
 * message at its default.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL.Reports.Exceptions
{
   public class InvalidReportConfigurationException : Exception
   {
      public string Issue { get; }

      public InvalidReportConfigurationException(string issue)
      {
         Issue = issue;
      }

      public InvalidReportConfigurationException(string issue, string message) : base(message)
      {
         Issue = issue;
      }

      public InvalidReportConfigurationException(string issue, string message, Exception innerException) : base(
         message,
         innerException)
      {
         Issue = issue;
      }
   }
}
