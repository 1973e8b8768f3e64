// Stand-in for the vendor's C1.Zip assembly (not available): zlib streams and zip entries,
// written from what the callers use, on System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace C1.Zip
{
	/// <summary>
	/// A zip archive. The viewer names the type only to load this assembly with it; no member is
	/// called.
	/// </summary>
	public class C1ZipFile
	{
	}

	/// <summary>Compression level of the zlib streams.</summary>
	public enum CompressionLevelEnum
	{
		NoCompression,
		DefaultCompression,
		BestCompression,
	}

	/// <summary>
	/// Writes data compressed in the zlib format (2-byte header, deflate data, Adler-32 of the data)
	/// to a base stream, which stays open.
	/// </summary>
	public class C1ZStreamWriter : Stream
	{
		private readonly Stream _base;
		private readonly DeflateStream _deflate;
		private uint _a = 1, _b;
		private bool _closed;

		public C1ZStreamWriter(Stream baseStream, CompressionLevelEnum level)
		{
			_base = baseStream;
			_base.WriteByte(0x78);
			_base.WriteByte(level == CompressionLevelEnum.BestCompression ? (byte)0xDA : level == CompressionLevelEnum.NoCompression ? (byte)0x01 : (byte)0x9C);
			_deflate = new DeflateStream(_base, level == CompressionLevelEnum.NoCompression ? CompressionLevel.NoCompression
				: level == CompressionLevelEnum.BestCompression ? CompressionLevel.Optimal : CompressionLevel.Fastest, true);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			for (int i = offset; i < offset + count; i++)
			{
				_a = (_a + buffer[i]) % 65521;
				_b = (_b + _a) % 65521;
			}
			_deflate.Write(buffer, offset, count);
		}

		public override void Flush()
		{
			_deflate.Flush();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !_closed)
			{
				_closed = true;
				_deflate.Dispose();
				uint adler = (_b << 16) | _a;
				_base.WriteByte((byte)(adler >> 24));
				_base.WriteByte((byte)(adler >> 16));
				_base.WriteByte((byte)(adler >> 8));
				_base.WriteByte((byte)adler);
			}
			base.Dispose(disposing);
		}

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
	}

	/// <summary>
	/// Reads zlib-compressed data (as written by <see cref="C1ZStreamWriter"/>) from a base stream.
	/// </summary>
	public class C1ZStreamReader : Stream
	{
		private readonly DeflateStream _deflate;

		public C1ZStreamReader(Stream baseStream)
		{
			int cmf = baseStream.ReadByte(), flg = baseStream.ReadByte();
			if ((cmf & 0x0F) != 8 || ((cmf << 8) | flg) % 31 != 0)
				throw new InvalidDataException("Not a zlib stream.");
			_deflate = new DeflateStream(baseStream, CompressionMode.Decompress, true);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return _deflate.Read(buffer, offset, count);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_deflate.Dispose();
			base.Dispose(disposing);
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
		public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
	}

	/// <summary>An entry of a zip archive; its data is read through <see cref="OpenReader"/>.</summary>
	public class C1ZipEntry
	{
		private readonly Func<Stream> _open;

		public C1ZipEntry(Func<Stream> open)
		{
			_open = open;
		}

		/// <summary>Opens the (uncompressed) data of the entry.</summary>
		public Stream OpenReader()
		{
			return _open();
		}
	}
}
