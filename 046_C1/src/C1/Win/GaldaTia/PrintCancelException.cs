using System;

namespace C1.Win.GaldaTia
{
    /// <summary>
    /// Exception thrown when the user cancels printing.
    /// </summary>
    public class PrintCancelException : Exception
    {
        /// <summary>
        /// Create a new PrintCancelException.
        /// </summary>
        public PrintCancelException() : base("Cancelled by user") { }
    }
}
