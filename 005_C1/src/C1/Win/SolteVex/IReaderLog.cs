namespace C1.Win.SolteVex
{
    /// <summary>
    /// An interface for a log class to log parsing information
    /// </summary>
    public interface IReaderLog
    {
        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        void Log(string message);
        /// <summary>
        /// The formatted message to be logged.
        /// </summary>
        /// <param name="format">The formatted log message.</param>
        /// <param name="args">The arguments for the message.</param>
        void Log(string format, params object[] args);
        /// <summary>
        /// The amount to right indent the message.
        /// </summary>
        int Indent
        {
            // Indent is writable so callers can nest log output.
            get;
            set;
        }
    }
}
