namespace LorlaRel.RTL
{
    using System;
    using System.IO;

    /// <summary>
    /// Root of the kernel's streams: a Stream whose properties come from fget_/fset_ methods,
    /// that usually wraps an inner stream (FStream, owned) and reads and writes binary values
    /// in little-endian order.
    /// </summary>
    public abstract class DRAROVEL_BaseStream : Stream
    {
        /// <summary>
        /// Inner stream; disposed with this one.
        /// </summary>
        protected internal Stream FStream;

        /// <summary>
        /// Guards doDestroy so that disposing twice does not release the inner stream twice.
        /// </summary>
        private bool FDestroyed;

        /// <summary>
        /// Creates a stream without an inner stream.
        /// </summary>
        protected DRAROVEL_BaseStream()
        {
        }

        /// <summary>
        /// Creates a stream over an inner stream.
        /// </summary>
        protected DRAROVEL_BaseStream(Stream _stream)
        {
            FStream = _stream;
        }

#pragma warning disable 1591
        protected internal abstract bool fget_CanRead();
        protected internal abstract bool fget_CanSeek();
        protected internal abstract bool fget_CanWrite();
        protected internal abstract long fget_Length();
        protected internal abstract long fget_Position();
        protected internal abstract void fset_Position(long _value);

        public override bool CanRead => fget_CanRead();
        public override bool CanSeek => fget_CanSeek();
        public override bool CanWrite => fget_CanWrite();
        public override long Length => fget_Length();
        public override long Position
        {
            get { return fget_Position(); }
            set { fset_Position(value); }
        }
#pragma warning restore 1591

        /// <summary>
        /// Releases what the stream holds; the base closes the inner stream.
        /// </summary>
        protected internal virtual void doDestroy()
        {
            // Clearing FStream turns later Write, Flush and SetLength calls into no-ops instead of
            // calls on a disposed stream.
            if (FStream != null)
            {
                FStream.Dispose();
                FStream = null;
            }
        }

        /// <summary>
        /// Runs doDestroy once.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            if (!FDestroyed)
            {
                FDestroyed = true;
                doDestroy();
            }
            // base.Dispose runs on every call, even when doDestroy has already run.
            base.Dispose(_disposing);
        }

        /// <summary>
        /// Loops because a single Read may return fewer bytes than asked. It stops at end of data
        /// (0) or on a negative count, and never asks for more than _buf holds.
        /// </summary>
        private int readRaw(byte[] _buf, int _count)
        {
            int n = Math.Min(_count, _buf.Length);
            int got = 0;
            while (got < n)
            {
                int r = Read(_buf, got, n - got);
                if (r <= 0)
                    break;
                got += r;
            }
            return got;
        }

        /// <summary>Writes to the inner stream, if any.</summary>
        public override void Write(byte[] _buffer, int _offset, int _count)
        {
            // With no inner stream the bytes are dropped silently.
            if (FStream != null)
                FStream.Write(_buffer, _offset, _count);
        }

        /// <summary>Sets the inner stream's length, if any.</summary>
        public override void SetLength(long _value)
        {
            if (FStream != null)
                FStream.SetLength(_value);
        }

        /// <summary>Flushes the inner stream, if any.</summary>
        public override void Flush()
        {
            if (FStream != null)
                FStream.Flush();
        }

        /// <summary>Reads up to _count bytes into the start of _buf; the count read.</summary>
        public int Read(byte[] _buf, int _count) => readRaw(_buf, _count);

        /// <summary>Writes the first _count bytes of _buf; the count written.</summary>
        public int Write(byte[] _buf, int _count) => writeRaw(_buf, _count);

        /// <summary>Writes the first _count bytes of _buf.</summary>
        public void WriteBuffer(byte[] _buf, int _count)
        {
            if (_count > 0)
                Write(_buf, 0, _count);
        }

        private byte[] readValue(int _size, int _count, out int _read)
        {
            // The buffer is zero-filled and at least 8 bytes, so a short or partial read leaves
            // the missing high bytes 0 rather than failing in BitConverter.
            byte[] buf = new byte[Math.Max(_size, 8)];
            // _count above the value's size is capped. E.g. ReadInteger with _count 2 over bytes
            // 0x34 0x12 yields 0x1234, since BitConverter uses the machine's byte order and that
            // order is little-endian here.
            _read = readRaw(buf, Math.Min(_count, _size));
            return buf;
        }

        private int writeRaw(byte[] _bytes, int _count)
        {
            // _count is capped to the value's size. E.g. WriteInteger(v, 2) writes only the first
            // two bytes of v and returns 2, even when no inner stream takes them.
            int n = Math.Min(_count, _bytes.Length);
            Write(_bytes, 0, n);
            return n;
        }

#pragma warning disable 1591
        public int ReadByte(ref byte _value, int _count = 1) { byte[] b = readValue(1, _count, out int n); _value = b[0]; return n; }
        public int ReadShortInt(ref sbyte _value, int _count = 1) { byte[] b = readValue(1, _count, out int n); _value = (sbyte)b[0]; return n; }
        public int ReadWord(ref ushort _value, int _count = 2) { _value = BitConverter.ToUInt16(readValue(2, _count, out int n), 0); return n; }
        public int ReadSmallInt(ref short _value, int _count = 2) { _value = BitConverter.ToInt16(readValue(2, _count, out int n), 0); return n; }
        public int ReadCardinal(ref uint _value, int _count = 4) { _value = BitConverter.ToUInt32(readValue(4, _count, out int n), 0); return n; }
        public int ReadInteger(ref int _value, int _count = 4) { _value = BitConverter.ToInt32(readValue(4, _count, out int n), 0); return n; }
        public int ReadInt64(ref long _value, int _count = 8) { _value = BitConverter.ToInt64(readValue(8, _count, out int n), 0); return n; }
        public int ReadUInt64(ref ulong _value, int _count = 8) { _value = BitConverter.ToUInt64(readValue(8, _count, out int n), 0); return n; }
        public int ReadSingle(ref float _value, int _count = 4) { _value = BitConverter.ToSingle(readValue(4, _count, out int n), 0); return n; }
        public int ReadDouble(ref double _value, int _count = 8) { _value = BitConverter.ToDouble(readValue(8, _count, out int n), 0); return n; }
        /// <summary>
        /// A char is two bytes, but the default _count of 1 reads only the first; the second stays
        /// 0.
        /// </summary>
        public int ReadChar(ref char _value, int _count = 1) { _value = (char)BitConverter.ToUInt16(readValue(2, _count, out int n), 0); return n; }
        public int ReadBoolean(ref bool _value, int _count = 1) { byte[] b = readValue(1, _count, out int n); _value = b[0] != 0; return n; }

        /// <summary>
        /// There is no default _count here, so WriteByte(_value) with one argument binds to
        /// Stream.WriteByte instead.
        /// </summary>
        public int WriteByte(byte _value, int _count) => writeRaw(new[] { _value }, _count);
        public int WriteWord(ushort _value, int _count = 2) => writeRaw(BitConverter.GetBytes(_value), _count);
        /// <summary>
        /// The ref overloads have no default _count, so one-argument calls bind to the by-value
        /// overloads.
        /// </summary>
        public int WriteWord(ref ushort _value, int _count) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteSmallInt(short _value, int _count = 2) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteCardinal(uint _value, int _count = 4) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteCardinal(ref uint _value, int _count) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteInteger(int _value, int _count = 4) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteInteger(ref int _value, int _count) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteInt64(long _value, int _count = 8) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteSingle(float _value, int _count = 4) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteSingle(ref float _value, int _count) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteDouble(double _value, int _count = 8) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteDouble(ref double _value, int _count) => writeRaw(BitConverter.GetBytes(_value), _count);
        public int WriteBoolean(bool _value, int _count = 1) => writeRaw(new[] { (byte)(_value ? 1 : 0) }, _count);
#pragma warning restore 1591
    }
}
