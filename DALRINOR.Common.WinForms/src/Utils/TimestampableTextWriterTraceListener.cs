using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DALRINOR.Common.Utils
{
    /// <summary>
    /// A text trace listener that starts each line with the time when TraceOutputOptions holds DateTime,
    /// and leaves out the messages whose category is in IgnoredCategories.
    /// </summary>
    public class TimestampableTextWriterTraceListener : TextWriterTraceListener
    {
        private bool _AtLineStart = true;

        public TimestampableTextWriterTraceListener()
        {
        }

        /// <summary>Writes to the file at fileName (appended).</summary>
        public TimestampableTextWriterTraceListener(string fileName)
            : base(fileName)
        {
        }

        /// <summary>Categories whose messages are not written.</summary>
        public HashSet<string> IgnoredCategories { get; } = new HashSet<string>();

        public override void Write(string message, string category)
        {
            if (!IgnoredCategories.Contains(category ?? string.Empty))
            {
                base.Write(message, category);
            }
        }

        public override void WriteLine(string message, string category)
        {
            if (!IgnoredCategories.Contains(category ?? string.Empty))
            {
                base.WriteLine(message, category);
            }
        }

        public override void Write(string message)
        {
            WriteStamp();
            _AtLineStart = false;
            base.Write(message);
        }

        public override void WriteLine(string message)
        {
            WriteStamp();
            _AtLineStart = false;
            base.WriteLine(message);
            _AtLineStart = true;
        }

        private void WriteStamp()
        {
            if (_AtLineStart && (TraceOutputOptions & TraceOptions.DateTime) != 0 && Writer != null)
            {
                Writer.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " ");
            }
        }
    }
}
