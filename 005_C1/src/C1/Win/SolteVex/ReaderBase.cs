using System.IO;
using System.Text;
using System;

namespace C1.Win.SolteVex
{
	/// <summary>
	/// Represents a custom exception that is thrown when an operation on a stream occurs.
	/// </summary>
	public class ReaderException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ReaderException"/> class.
		/// </summary>
		public ReaderException()
			: base("Invalid stream")
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ReaderException"/> class
		/// with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public ReaderException(string message)
			: base(message)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ReaderException"/> class
		/// with a formatted error message.
		/// </summary>
		/// <param name="message">A composite format message.</param>
		/// <param name="args">An array of objects to format.</param>
		public ReaderException(string message, params object[] args)
			: base(string.Format(message, args))
		{ }
	}

	/// <summary>
	/// Base class for Report readers.
	/// </summary>
	public abstract class ReaderBase : IDisposable
	{
		/// <summary>
		/// Reader log object
		/// </summary>
		private IReaderLog _log;
		private Stream _stream;

		/// <summary>
		/// Instance of BinaryReader object used for reading binary data
		/// </summary>
		protected BinaryReader Reader;

		/// <summary>
		/// Initializes new instance of ReaderBase class.
        /// </summary>
        /// <param name="stream">Stream from which all data will be read</param>
        /// <param name="log">Log instance into which all bad data will be logged</param>
		public ReaderBase(Stream stream, IReaderLog log)
		{
			// Eof, Offset and the length loop all read Position and Length, which need a seekable
			// stream; a null stream fails here with NullReferenceException.
			if (!stream.CanSeek)
				throw new ArgumentException();

			_log = log;
			_stream = stream;
			// BinaryReader disposes the stream with itself, so disposing this reader also closes
			// the caller's stream.
			Reader = new BinaryReader(stream, Encoding.Unicode);

			// call some initialization routine in derived class
			Init();
		}

		/// <summary>
		/// Initializes internal structures.
		/// </summary>
		protected abstract void Init();

		/// <summary>
		/// Reads a string prefixed with its 7-bit encoded length from the current stream.
		/// </summary>
		/// <returns>Read string</returns>
		internal string ReadPrefixedString()
		{
			// The length is a 7-bit varint: each byte adds its low 7 bits, and a set high bit
			// means another byte follows. For example 0x85 0x01 gives 5 + (1 << 7) = 133 bytes.
			int length = 0;
			int shiftCount = 0;
			byte b;

			// read length
			while (Stream.Position < Stream.Length)
			{
				b = Reader.ReadByte();
                length += ((b & 127) << shiftCount);
				if ((b & 128) == 0)
					break;
				shiftCount += 7;
			}

			// read string value
			byte[] bytes = Reader.ReadBytes(length);

			// encode string value and return it
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Read byte value from current stream.
		/// </summary>
		/// <returns>byte value</returns>
		internal byte ReadByteValue()
		{
			return Reader.ReadByte();
		}

		/// <summary>
		/// Read an int value from current stream.
		/// </summary>
		/// <returns>int value</returns>
		internal int ReadInt32Value()
		{
			return Reader.ReadInt32();
		}

		/// <summary>
		/// Read an in64 value from current stream.
		/// </summary>
		/// <returns>long value</returns>
		internal long ReadInt64Value()
		{
			return Reader.ReadInt64();
		}

		/// <summary>
		/// Read an ushort value from current stream.
		/// </summary>
		/// <returns>ushort value</returns>
		internal ushort ReadUInt16Value()
		{
			return Reader.ReadUInt16();
		}

		/// <summary>
		/// Read an float value from current stream.
		/// </summary>
		/// <returns>float value</returns>
		internal float ReadSingleValue()
		{
			return Reader.ReadSingle();
		}

		/// <summary>
		/// Read array of bytes from current stream.
		/// </summary>
		/// <param name="count">number to read</param>
		/// <returns>array fo bytes</returns>
		internal byte[] ReadBytes(int count)
		{
			byte[] res = new byte[count];
			// Read may return fewer bytes than requested near the end of the stream; the unread
			// tail of the array stays zero.
			Reader.Read(res, 0, count);
			return res;
		}

		/// <summary>
		/// Release unmanaged resources.
		/// </summary>
		public virtual void Dispose()
		{
			if (Reader != null)
			{
				Reader.Dispose();
				Reader = null;
			}
		}

		/// <summary>
		/// Determine if reader is at the end of stream or not.
		/// </summary>
		public bool Eof
		{
			get
			{
				return _stream.Position >= _stream.Length;
			}
		}

		/// <summary>
		/// Gets Report Log.
		/// </summary>
		public IReaderLog Log
		{
			get { return _log; }
		}

		/// <summary>
		/// Gets the current stream.
		/// </summary>
		public Stream Stream
		{
			get { return _stream; }
		}

		/// <summary>
		/// Gets offset of next datum.
		/// </summary>
		public long Offset
		{
			get { return _stream.Position; }
		}
	}
}
