using System;
using System.Text;

namespace DALRINOR.ExceptionHandling.WinForms
{
    /// <summary>
    /// What is known of an exception when it is shown: the program and its version, the system,
    /// the time and the chain of exceptions (outermost first, each with type, text and stack).
    /// </summary>
    public class ExceptionData
    {
        public ExceptionData(Exception exception, string applicationName, string applicationVersion)
        {
            Exception = exception;
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
            OSVersion = Environment.OSVersion.VersionString;
            Time = DateTime.Now;
        }

        public Exception Exception { get; }
        public string ApplicationName { get; }
        public string ApplicationVersion { get; }
        public string OSVersion { get; }
        public DateTime Time { get; }

        public override string ToString()
        {
            var text = new StringBuilder();
            text.AppendLine(string.Format("{0} {1} on {2} at {3:u}", ApplicationName, ApplicationVersion, OSVersion, Time));
            for (var inner = Exception; inner != null; inner = inner.InnerException)
            {
                text.AppendLine(string.Format("Exception Type: {0}{3}   Exception Text: {1}{3}   Stack: {2}",
                    inner.GetType().Name, inner.Message, inner.StackTrace, Environment.NewLine));
            }

            return text.ToString();
        }
    }
}
