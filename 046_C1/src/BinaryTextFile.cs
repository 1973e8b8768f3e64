/*
 * Wraps a single FileStream opened on a stored path and layers optional StreamReader,
 * BinaryReader, StreamWriter and BinaryWriter objects over it, so one file can be read or written
 * as text lines and as binary values. Open checks the path and whether the file exists, then
 * creates the stream. When the stream flag is set, it also builds the readers and writers that the
 * access mode allows; otherwise callers add them afterwards through the Create methods. Every
 * read, write and seek throws if the layer it needs is null. All layers share one file position.
 * CloseAll closes the writers, then the readers, then the stream.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using C1.Win.GaldaTia.Localization;

internal class BinaryTextFile
{
	#region ** fields

	/// <summary>
	/// The one stream that every reader and writer below wraps, so they all share a single file
	/// position and seeking through any of them moves it for the others.
	/// </summary>
	private FileStream _fs;
	string _path;
	StreamReader _sr;
	BinaryReader _br;
	BinaryWriter _bw;
	StreamWriter _sw;
	/// <summary>
	/// Decides whether Open builds readers and writers itself; each OpenRead, OpenWrite,
	/// OpenReadWrite, CreateWrite and CreateNewWrite call overwrites it before opening.
	/// </summary>
	bool _useStreamReader;
	/// <summary>
	/// Read only by CreateTextWriter; the writers that Open builds use the StreamWriter default
	/// encoding instead.
	/// </summary>
	System.Text.Encoding _enc;
	#endregion
	#region ** constructor and destructor

	internal BinaryTextFile()
	{
		this.Init();
	}

	internal BinaryTextFile(string path)
	{
		this.Init();
		// Set after Init because Init clears the path.
		_path = path;
	}

	internal BinaryTextFile(string path, System.Text.Encoding enc)
	{
		this.Init();
		_path = path;
		_enc = enc;
	}

	/// <summary>
	/// Resets the stream handles and the path but leaves the encoding and the stream flag as they
	/// are.
	/// </summary>
	private void Init()
	{
		_fs = null;
		_sr = null;
		_br = null;
		_bw = null;
		_sw = null;
		_path = "";
	}

	#endregion
	#region ** Explicitly open & close a file.

	/// <summary>
	/// The method calls the FileStream constructor and can open a file with a given 
	/// filemode, access rights FileAccess, and sharing FileShare.
	/// </summary>
	internal SortDirection2 Open(FileMode fm, FileAccess fa, FileShare fs)
	{
		// A path is required; without one Open throws rather than returning a status.
		if (_path == "")
		{
			throw new Exception(Strings.FilePathNotInitialized);
		}

		bool makeFile = false;
		// These modes may create the file, so a missing file is not an error for them.
		if (fm == FileMode.Create || fm == FileMode.CreateNew || fm == FileMode.Append
			|| fm == FileMode.OpenOrCreate)
		{
			makeFile = true;
		}

		// For modes that cannot create a file, a missing file returns FileNotFound without
		// attempting to open it.
		if (!System.IO.File.Exists(_path))
		{
			if (!makeFile)
			{
				return SortDirection2.FileNotFound;
			}
		}

		try
		{
			_fs = new FileStream(_path, fm, fa, fs);
		}
		catch
		{
			// If the constructor throws, _fs still holds whatever an earlier Open left, so this
			// closes that stream; any exception from the constructor, not only a sharing conflict,
			// is reported as FileLocked.
			if (_fs != null)
			{
				_fs.Close();
			}
			return SortDirection2.FileLocked;
		}

		// Without the flag only the FileStream exists, and callers add the readers or writers they
		// need through the Create methods.
		if (!_useStreamReader)
		{
			return SortDirection2.Success;
		}

		// Readers are built only when the access allows reading and writers only when it allows
		// writing; for example OpenRead yields _sr and _br while _sw and _bw stay null.
		switch (fa)
		{
			case FileAccess.Read:
				_sr = new StreamReader(_fs);
				_br = new BinaryReader(_fs);

				break;

			case FileAccess.ReadWrite:
				_sr = new StreamReader(_fs);
				_br = new BinaryReader(_fs);
				_sw = new StreamWriter(_fs);
				_bw = new BinaryWriter(_fs);

				break;

			case FileAccess.Write:
				_sw = new StreamWriter(_fs);
				_bw = new BinaryWriter(_fs);

				break;

			default:
				break;
		}

		return SortDirection2.Success;
	}

	internal SortDirection2 OpenRead(bool useStreamReader)
	{
		_useStreamReader = useStreamReader;
		return this.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
	}

	internal SortDirection2 OpenWrite(bool useStreamReader)
	{
		_useStreamReader = useStreamReader;
		return this.Open(FileMode.Open, FileAccess.Write, FileShare.Write);
	}

	internal SortDirection2 OpenReadWrite(bool useStreamReader)
	{
		_useStreamReader = useStreamReader;
		// Uses OpenOrCreate, so unlike OpenRead and OpenWrite this succeeds on a missing file by
		// creating it.
		return this.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
	}

	internal SortDirection2 CreateWrite(bool useStreamReader)
	{
		_useStreamReader = useStreamReader;
		// Create truncates an existing file to zero length or makes a new one.
		return this.Open(FileMode.Create, FileAccess.Write, FileShare.Write);
	}
	/// <summary>
	/// A convenient method that creates a file or overwrites it if it exists.
	/// </summary>
	internal SortDirection2 CreateNewWrite(bool useStreamReader)
	{
		_useStreamReader = useStreamReader;
		// Passes the same arguments as CreateWrite, so the two behave identically.
		return this.Open(FileMode.Create, FileAccess.Write, FileShare.Write);
	}
	#endregion

	#region ** methods for StreamReader

	/// <summary>
	/// Reads raw bytes through the reader's underlying stream, bypassing the StreamReader's
	/// character buffer; _sr only has to exist. Returns null when nothing was read, as at end of
	/// file; otherwise the buffer has length elements, of which only the first read are filled.
	/// </summary>
	internal byte[] ReadBlockAt(long position, long length, out long read)
	{
		if (position < 0 || length < 0)
		{
			throw new ArgumentOutOfRangeException();
		}

		if (_sr == null)
		{
			throw new Exception(Strings.StreamReaderNotInitialized);
		}

		byte[] buffer = new byte[length];
		_sr.BaseStream.Seek(position, SeekOrigin.Begin);
		read = _sr.BaseStream.Read(buffer, 0, (int)length);
		if (read <= 0)
		{
			return null;
		}
		else
		{
			return buffer;
		}
	}

	/// <summary>
	/// Same as ReadBlockAt but continues from the current stream position.
	/// </summary>
	internal byte[] ReadBlock(long length, out long read)
	{
		if (length < 0)
		{
			throw new ArgumentOutOfRangeException();
		}

		if (_sr == null)
		{
			throw new Exception(Strings.StreamReaderNotInitialized);
		}

		byte[] buffer = new byte[length];
		read = _sr.BaseStream.Read(buffer, 0, (int)length);
		if (read <= 0)
		{
			return null;
		}
		else
		{
			return buffer;
		}
	}
	#endregion

	#region ** methods for BinaryReader

	internal byte[] ReadByteArrayAt(long position, int length)
	{
		return (byte[])this.ReadValue(position, length, EditMode.Bytes);
	}

	internal byte[] ReadByteArray(int length)
	{
		return this.ReadByteArrayAt(-1, length);
	}

	internal char[] ReadCharArrayAt(long position, int length)
	{
		return (char[])this.ReadValue(position, length, EditMode.Chars);
	}

	internal char[] ReadCharArray(int length)
	{
		return this.ReadCharArrayAt(-1, length);
	}

	internal Int16 ReadInt16At(long position)
	{
		return (Int16)this.ReadValue(position, 0, EditMode.Int16);
	}

	internal Int16 ReadInt16()
	{
		return this.ReadInt16At(-1);
	}

	internal Int32 ReadInt32At(long position)
	{
		return (Int32)this.ReadValue(position, 0, EditMode.Int32);
	}

	internal Int32 ReadInt32()
	{
		return this.ReadInt32At(-1);
	}

	internal Int64 ReadInt64At(long position)
	{
		return (Int64)this.ReadValue(position, 0, EditMode.Int64);
	}

	internal Int64 ReadInt64()
	{
		return this.ReadInt64At(-1);
	}

	internal bool ReadBooleanAt(long position)
	{
		return (bool)this.ReadValue(position, 0, EditMode.Boolean);
	}

	internal bool ReadBoolean()
	{
		return this.ReadBooleanAt(-1);
	}

	internal float ReadSingleAt(long position)
	{
		return (float)this.ReadValue(position, 0, EditMode.Single);
	}

	internal float ReadSingle()
	{
		return this.ReadSingleAt(-1);
	}

	internal double ReadDoubleAt(long position)
	{
		return (double)this.ReadValue(position, 0, EditMode.Double);
	}

	internal double ReadDouble()
	{
		return this.ReadDoubleAt(-1);
	}

	internal byte ReadByteAt(long position)
	{
		return (byte)this.ReadValue(position, 0, EditMode.Byte);
	}

	internal byte ReadByte()
	{
		return this.ReadByteAt(-1);
	}

	internal char ReadCharAt(long position)
	{
		return (char)this.ReadValue(position, 0, EditMode.Char);
	}

	internal char ReadChar()
	{
		return this.ReadCharAt(-1);
	}

	/// <summary>
	/// Shared by all typed Read methods. A negative position means read from the current position,
	/// which the wrappers without At request by passing -1. length is used only for Bytes and
	/// Chars.
	/// </summary>
	private object ReadValue(long position, int length, EditMode BT)
	{
		if (_br == null)
		{
			throw new Exception(Strings.BinaryReaderNotInitialized);
		}

		if (position >= 0)
		{
			// Example: ReadInt32At(8) seeks to byte 8 and consumes bytes 8 to 11, leaving the
			// position at 12 for a following ReadInt32.
			_br.BaseStream.Seek(position, SeekOrigin.Begin);
		}

		object value = new object();

		// BinaryReader decodes numbers little-endian. Char and Chars decode through the reader's
		// encoding, UTF-8 since it was created without one, so a single char may span several
		// bytes.
		switch (BT)
		{
			case EditMode.Boolean:
				value = _br.ReadBoolean();
				break;

			case EditMode.Int32:
				value = _br.ReadInt32();
				break;

			case EditMode.Int64:
				value = _br.ReadInt64();
				break;

			case EditMode.Int16:
				value = _br.ReadInt16();
				break;

			case EditMode.Single:
				value = _br.ReadSingle();
				break;

			case EditMode.Double:
				value = _br.ReadDouble();
				break;

			case EditMode.Byte:
				value = _br.ReadByte();
				break;

			case EditMode.Char:
				value = _br.ReadChar();
				break;

			case EditMode.Bytes:
				value = _br.ReadBytes(length);
				break;

			case EditMode.Chars:
				value = _br.ReadChars(length);
				break;

			default:
				break;
		}

		return value;
	}

	internal bool IsBinaryEndOfFile()
	{
		// PeekChar returns -1 at end of stream without moving the position.
		return _br.PeekChar() == -1;
	}

	internal long GetBinaryPosition()
	{
		return _br.BaseStream.Position;
	}
	#endregion

	#region ** methods for BinaryWriter

	internal void WriteInt16At(long position, Int16 value)
	{
		this.WriteValue(position, value, EditMode.Int16);
	}

	internal void WriteInt32At(long position, Int32 value)
	{
		this.WriteValue(position, value, EditMode.Int32);
	}

	internal void WriteInt64At(long position, Int64 value)
	{
		this.WriteValue(position, value, EditMode.Int64);
	}

	internal void WriteBooleanAt(long position, bool value)
	{
		this.WriteValue(position, value, EditMode.Boolean);
	}

	internal void WriteByteAt(long position, byte value)
	{
		this.WriteValue(position, value, EditMode.Byte);
	}

	internal void WriteByteArrayAt(long position, byte[] value)
	{
		this.WriteValue(position, value, EditMode.Bytes);
	}

	internal void WriteCharAt(long position, char value)
	{
		this.WriteValue(position, value, EditMode.Char);
	}

	internal void WriteCharArrayAt(long position, char[] value)
	{
		this.WriteValue(position, value, EditMode.Chars);
	}

	internal void WriteDoubleAt(long position, double value)
	{
		this.WriteValue(position, value, EditMode.Double);
	}

	internal void WriteSingleAt(long position, float value)
	{
		this.WriteValue(position, value, EditMode.Single);
	}

	/// <summary>
	/// Unlike ReadValue there is no current-position mode: every write needs an explicit offset of
	/// zero or more and seeks there first, and writing past the end extends the file.
	/// </summary>
	private void WriteValue(long position, object value, EditMode BT)
	{
		if (position < 0)
		{
			throw new ArgumentOutOfRangeException();
		}

		if (_bw == null)
		{
			throw new Exception(Strings.BinaryWriterNotInitialized);
		}

		_bw.BaseStream.Seek(position, SeekOrigin.Begin);

		switch (BT)
		{
			case EditMode.Int16:
				_bw.Write((Int16)value);
				break;

			case EditMode.Int32:
				_bw.Write((Int32)value);
				break;

			case EditMode.Int64:
				_bw.Write((Int64)value);
				break;

			case EditMode.Boolean:
				_bw.Write((bool)value);
				break;

			case EditMode.Byte:
				_bw.Write((byte)value);
				break;

			case EditMode.Bytes:
				_bw.Write((byte[])value);
				break;

			case EditMode.Char:
				_bw.Write((char)value);
				break;

			case EditMode.Chars:
				_bw.Write((char[])value);
				break;

			case EditMode.Double:
				_bw.Write((double)value);
				break;

			case EditMode.Single:
				_bw.Write((float)value);
				break;

			default:
				break;
		}

		// Flushing after every value pushes the bytes into the shared stream, so a reader on the
		// same file sees them at once.
		_bw.Flush();
	}
	#endregion

	#region ** positioning stream

	/// <summary>
	/// Sets the position within the current stream of BinaryReader to the beginning of the stream.
	/// </summary>
	internal long RewindBinaryReader()
	{
		if (_br == null)
		{
			throw new Exception(Strings.BinaryReaderNotInitialized);
		}

		return _br.BaseStream.Seek(0, SeekOrigin.Begin);
	}
	/// <summary>
	/// Sets the position within the current stream of BinaryReader to the end of the stream.
	/// </summary>
	internal long SeekBinaryEnd()
	{
		if (_br == null)
		{
			throw new Exception(Strings.BinaryReaderNotInitialized);
		}

		return _br.BaseStream.Seek(0, SeekOrigin.End);
	}
	/// <summary>
	/// Sets the position within the current stream of BinaryReader.
	/// </summary>
	internal long SeekBinaryAt(long position)
	{
		if (position < 0)
		{
			throw new ArgumentOutOfRangeException();
		}

		if (_br == null)
		{
			throw new Exception(Strings.BinaryReaderNotInitialized);
		}

		return _br.BaseStream.Seek(position, SeekOrigin.Begin);
	}
	/// <summary>
	/// Sets the position within the current stream of StreamReader to the beginning of the stream.
	/// </summary>
	internal long SeekTextStart()
	{
		if (_sr == null)
		{
			throw new Exception(Strings.StreamReaderNotInitialized);
		}

		long newPosition = _sr.BaseStream.Seek(0, SeekOrigin.Begin);
		// The StreamReader keeps decoded characters from the old position; discarding them makes
		// the next ReadLine start at the new offset.
		_sr.DiscardBufferedData();
		return newPosition;
	}
	/// <summary>
	/// Sets the position within the current stream of StreamReader to the end of the stream.
	/// </summary>
	internal long SeekTextEnd()
	{
		if (_sr == null)
		{
			throw new Exception(Strings.StreamReaderNotInitialized);
		}

		long newPosition = _sr.BaseStream.Seek(0, SeekOrigin.End);
		_sr.DiscardBufferedData();
		return newPosition;
	}
	/// <summary>
	/// Sets the position within the current stream of StreamReader.
	/// </summary>
	internal long SeekTextAt(long position)
	{
		if (position < 0)
		{
			throw new ArgumentOutOfRangeException();
		}

		if (_sr == null)
		{
			throw new Exception(Strings.StreamReaderNotInitialized);
		}

		// The position is a byte offset into the file, not a character index.
		long newPosition = _sr.BaseStream.Seek(position, SeekOrigin.Begin);
		_sr.DiscardBufferedData();
		return newPosition;
	}
	#endregion
	#region ** methods for StreamReader and StreamWriter

	internal bool HasMoreText()
	{
		if (_sr == null)
		{
			throw new Exception(Strings.StreamReaderNotInitialized);
		}

		// Peek returns -1 once no characters remain, so this is false at end of file and on an
		// empty file.
		return _sr.Peek() > -1;
	}

	internal string ReadFirstLine()
	{
		if (_sr == null)
		{
			throw new Exception(Strings.StreamReaderNotInitialized);
		}

		_sr.BaseStream.Seek(0, SeekOrigin.Begin);	// Must do, because we might have written some lines.
		_sr.DiscardBufferedData();
		// Returns null when the file is empty.
		return _sr.ReadLine();
	}

	internal string ReadNextLine()
	{
		if (_sr == null)
		{
			throw new Exception(Strings.StreamReaderNotInitialized);
		}

		// Continues after the last line read and returns null once the end is reached.
		return _sr.ReadLine();
	}

	internal long SeekTextReaderEnd()
	{
		if (_sr == null)
		{
			throw new Exception(Strings.StreamReaderNotInitialized);
		}

		long newPosition = _sr.BaseStream.Seek(0, SeekOrigin.End);
		_sr.DiscardBufferedData();
		return newPosition;
	}

	internal void WriteNewLine()
	{
		if (_sw == null)
		{
			throw new Exception(Strings.StreamWriterNotInitialized);
		}

		// Every text write appends at the end of the file, whatever position earlier reads or
		// seeks left. The flush that follows empties the writer's buffer, so the next seek cannot
		// leave buffered text behind.
		_sw.BaseStream.Seek(0, SeekOrigin.End);
		_sw.WriteLine();
		_sw.Flush();
	}

	internal void WriteLine(string s)
	{
		if (_sw == null)
		{
			throw new Exception(Strings.StreamWriterNotInitialized);
		}

		_sw.BaseStream.Seek(0, SeekOrigin.End);
		_sw.WriteLine(s);
		_sw.Flush();
	}

	internal void WriteBytes(byte[] value)
	{
		if (_sw == null)
		{
			throw new Exception(Strings.StreamWriterNotInitialized);
		}

		_sw.BaseStream.Seek(0, SeekOrigin.End);
		// The bytes go straight to the stream as they are, skipping the writer's encoding.
		_sw.BaseStream.Write(value, 0, value.Length);
		_sw.Flush();
	}

	internal void WriteBytesLine(byte[] value)
	{
		if (_sw == null)
		{
			throw new Exception(Strings.StreamWriterNotInitialized);
		}

		_sw.BaseStream.Seek(0, SeekOrigin.End);
		_sw.BaseStream.Write(value, 0, value.Length);
		// The raw bytes are followed by the writer's line terminator, so a file can mix encoded
		// text lines and raw byte lines.
		_sw.WriteLine();
		_sw.Flush();
	}
	#endregion

	#region ** properties

	internal string FilePath
	{
		get { return _path; }
		set { _path = value; }
	}

	/// <summary>
	/// The same flag the Open helpers take as a parameter; setting it matters only before calling
	/// Open directly.
	/// </summary>
	internal bool CreateStreamsOnOpen
	{
		get { return _useStreamReader; }
		set { _useStreamReader = value; }
	}
	#endregion

	#region ** readers and writers

	/// <summary>
	/// These wrap the stream from the last successful Open and are meant for use after opening with
	/// the flag off, as GridExporter does.
	/// </summary>
	internal void CreateTextReader()
	{
		_sr = new StreamReader(_fs);
	}

	internal void CreateBinaryReader()
	{
		_br = new BinaryReader(_fs);
	}

	internal void CreateTextWriter()
	{
		// Only this factory honours the encoding given to the constructor.
		if (_enc != null)
		{
			_sw = new StreamWriter(_fs, _enc);
		}
		else
		{
			_sw = new StreamWriter(_fs);
		}
	}

	internal void CreateBinaryWriter()
	{
		_bw = new BinaryWriter(_fs);
	}
	#endregion

	#region ** close

	internal void CloseTextReader()
	{
		if (_sr != null)
		{
			// Closing a reader or writer also closes the shared FileStream, so once any one layer
			// is closed the others can no longer be used.
			_sr.Close();
			_sr = null;
		}
	}

	internal void CloseBinaryReader()
	{
		if (_br != null)
		{
			_br.Close();
			_br = null;
		}
	}

	internal void CloseTextWriter()
	{
		if (_sw != null)
		{
			_sw.Close();
			_sw = null;
		}
	}

	internal void CloseBinaryWriter()
	{
		if (_bw != null)
		{
			_bw.Close();
			_bw = null;
		}
	}

	internal void CloseAll()
	{
		// Writers are closed first so their buffered data reaches the file while the stream is
		// still open.
		this.CloseTextWriter();
		CloseBinaryWriter();
		this.CloseTextReader();
		this.CloseBinaryReader();

		if (_fs != null)
		{
			_fs.Close();
			// Nulling the stream lets the object be opened again later.
			_fs = null;
		}
	}
	#endregion
}
