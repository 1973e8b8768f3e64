namespace C1.TalreNex.Debug
{
	/// <summary>
	/// Debug output helpers. The methods perform no output.
	/// </summary>
	internal class DebugUtils
	{
		/// <summary>
		/// Accepts a message; nothing is written.
		/// </summary>
		public static void WriteMessage(string message) {
		}

        /// <summary>
        /// Accepts a format string and its arguments; nothing is written.
        /// </summary>
        public static void WriteFormatted(string format, params object[] args) {
        }
	}
}
