// Stand-in for ComponentOne's C1.Zip: a reader for zlib-framed (RFC 1950) deflate data.
using System;
using System.IO;
using System.IO.Compression;

namespace C1.Zip
{
    /// <summary>Reads the decompressed bytes of a zlib stream (2-byte header, deflate data, Adler-32).</summary>
    public class C1ZStreamReader : Stream
    {
        private readonly DeflateStream inflater;

        public C1ZStreamReader(Stream baseStream)
        {
            int cmf = baseStream.ReadByte();
            int flg = baseStream.ReadByte();
            if (cmf < 0 || flg < 0 || (cmf & 0x0F) != 8 || ((cmf << 8) | flg) % 31 != 0 || (flg & 0x20) != 0)
                throw new InvalidDataException("No zlib header.");
            inflater = new DeflateStream(baseStream, CompressionMode.Decompress, true);
        }

        public override int Read(byte[] buffer, int offset, int count) => inflater.Read(buffer, offset, count);
        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing) inflater.Dispose();
            base.Dispose(disposing);
        }
    }
}
