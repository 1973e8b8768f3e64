/*
 * Binary reader and writer subclasses whose disposal never calls the base class, so a using block
 * around either leaves the wrapped stream open for further use by its owner.
 */
using System.IO;
using System.Text;

namespace Internal
{
    class TLeaveOpenBinaryReader : BinaryReader
    {
        public TLeaveOpenBinaryReader(Stream input, Encoding encoding, bool leaveOpen)
            : base(input, encoding, leaveOpen)
        {
        }

        public TLeaveOpenBinaryReader(Stream input, Encoding encoding)
            : base(input, encoding)
        {
        }

        public TLeaveOpenBinaryReader(Stream input)
            : base(input)
        {
        }

        #region protected

            protected override void Dispose(bool disposing)
            {
                // Skipping the base Dispose means the stream is neither closed nor released here,
                // even when leaveOpen is false.
                return;
            }

        #endregion // protected
    }
    class TLeaveOpenBinaryWriter : BinaryWriter
    {
        public TLeaveOpenBinaryWriter(Stream output, Encoding encoding, bool leaveOpen)
            : base(output, encoding, leaveOpen)
        {
        }

        public TLeaveOpenBinaryWriter(Stream output, Encoding encoding)
            : base(output, encoding)
        {
        }

        public TLeaveOpenBinaryWriter(Stream output)
            : base(output)
        {
        }

        /// <summary>
        /// The base parameterless constructor writes to Stream.Null.
        /// </summary>
        public TLeaveOpenBinaryWriter()
            : base()
        {
        }

        #region protected

            protected override void Dispose(bool disposing)
            {
                // As with the reader, the base Dispose is skipped, so the stream stays open.
                return;
            }

        #endregion // protected
    }
}
