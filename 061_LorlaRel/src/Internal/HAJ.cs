/*
 * Declares a plain holder that pairs a name with a stream, and a BinaryReader whose Dispose
 * override is empty, so disposing the reader does not close the stream beneath it.
 */
using System.Text;
using System.IO;

#pragma warning disable 1591

namespace Internal {
	internal class StreamItem {
		internal string name;
		internal Stream stream;

		public StreamItem() {
		}
	}

	internal class NonClosingBinaryReader : BinaryReader {
		protected override void Dispose(bool disposing) {
		}

		public NonClosingBinaryReader(Stream input, Encoding encoding, bool leaveOpen)
			: base(input, encoding, leaveOpen)
		{
		}

		public NonClosingBinaryReader(Stream input, Encoding encoding)
			: base(input, encoding)
		{
		}

		public NonClosingBinaryReader(Stream input)
			: base(input)
		{
		}
	}
}
