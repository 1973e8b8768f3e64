namespace LorlaRel.RENNORIX
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Text;

	using LorlaRel.RTL;


	

	/// <summary>
	/// Structure to more elegant <b>Buffer</b> and <b>Memory</b> using access.
	/// </summary>
	public partial class DRAROVEL_Bytes
	{
		internal byte[] memory;
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_mem">array to be access</param>
		/// <param name="_pos">initial access position</param>

		public
			DRAROVEL_Bytes( byte[] _mem, int _pos )
		{
			memory = _mem ;
			position = _pos ;
			// A null array gives size 0.
			size  = ( memory == null ) ? 0 : memory.Length ;
			doInit(  ) ;
		}

		internal void doInit(  ) { }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_mem">array to be access</param>
		/// <param name="_pos">initial access position</param>
		/// <param name="_size">size to be used</param>
		public
			DRAROVEL_Bytes( IntPtr _mem, int _pos, int _size )
		{
			// The bytes are copied, so later changes to the unmanaged memory are not seen here.
			Array.Resize<byte>( ref memory, _size ) ;
			Marshal.Copy( _mem, memory, 0, _size );

			position = _pos ;
			size = _size ;
			doInit(  ) ;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_mem">memory to be access</param>
		/// <param name="_pos">initial access position</param>
		/// <param name="_size">size to be used</param>
		public
			DRAROVEL_Bytes( byte[] _mem, int _pos, int _size  )
		{
			// Size may differ from the array length, and the read bounds use size.
			memory = _mem ;
			position = _pos ;
			size  = _size ;
			doInit(  ) ;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_size">memory size</param>
		public
			DRAROVEL_Bytes( int _size )
		{
			ReallocMem( _size ) ;
			position = 0 ;
			size  = _size ;
			doInit(  ) ;
		}

		internal int position;
		internal int size;
		internal bool flag;

		// Recreate memory and cut given slice.
		//   _pos    new access position
		//   _count  size of memory to be retained
		//   _size   size of new memory.
		public void Recreate( int _pos,
							  int _count,
							  int _size)
		{
			byte[] arr = null ;
			// The bytes kept run from Position to Size, capped at _count: with Size 100, Position
			// 90 and _count 20, 10 bytes land at _pos in a new array of _size bytes. When nothing
			// is left to copy, memory is kept as is and only position and size change.
			int l = LorlaRel.RTL.__Global.Min(_count, Size - Position);
			if( l > 0 )
			{
				Array.Resize<byte>( ref arr, _size );
				Buffer.BlockCopy( memory , Position , arr , _pos , l ) ;
				memory = arr ;
			}

			position = _pos ;
			// Size becomes the full array length, even if a constructor set it smaller.
			size  = memory == null ? 0 : memory.Length ;
		}

		/// <summary>
		/// Recreate memory and copy data from given array.
		/// </summary>
		/// <param name="_mem">array to be copies from</param>
		/// <param name="_pos">position of data in destination</param>
		/// <param name="_size">size in of data in destination</param>
		public void Recreate( byte[] _mem,
							  int _pos,
							  int _size)
		{
			// The array only grows here, but size is set to _size below and may be less than the
			// array length. Data is always copied to index 0, whatever _pos is.
			if (Size < _size)
				ReallocMem(_size);
			if ( _mem != null )
				Buffer.BlockCopy( _mem , 0 , memory , 0 , _size );
			position = _pos ;
			size  = _size ;
		}


		/// <summary>
		/// Reset values.
		/// </summary>
		public
			void Reset(  )
		{
			memory = null;
			position = -1;
			size  = 0;
		}

		/// <summary>
		/// Realloc memory.
		/// </summary>
		/// <param name="_size">size of memory to be allocated</param>
		public
			void ReallocMem( int _size )
		{
			// Existing bytes are kept up to the new size; a size of 0 gives an empty array, and a
			// negative size throws.
			Array.Resize<byte>( ref memory, _size ) ;
			size  = memory == null ? 0 : memory.Length ;
		}

		/// <summary>
		/// Save memory data.
		/// </summary>
		/// <param name="_dst">destination memory</param>
		/// <param name="_dstOffset">destination memory offset</param>
		/// <param name="_srcOffset">source memory offset</param>
		/// <param name="_count">number of bytes to copy</param>
		public
		void CopyTo( byte[] _dst ,
					 int _dstOffset,
					 int _srcOffset,
					 int _count )
		{
			// The count is cut to the bytes left after Position; with Size 64, Position 60 and
			// _count 8, 4 bytes are copied.
			int l = Math.Min( _count, Size - Position ) ;
			if( l > 0 )
				Buffer.BlockCopy( memory , Position + _srcOffset , _dst , _dstOffset , l ) ;
		}

		/// <summary>
		/// Load memory data.
		/// </summary>
		/// <param name="_src">source memory</param>
		/// <param name="_srcOffset">source memory offset</param>
		/// <param name="_dstOffset">destination memory offset</param>
		/// <param name="_count"> number of bytes to copy</param>
		public
			void CopyFrom( byte[] _src  ,
						   int _srcOffset,
						   int _dstOffset ,
						   int _count )
		{
			int l = Math.Min(_count, Size - Position);
			if( l > 0 )
			{
				int pos = Position + _dstOffset ;
				Buffer.BlockCopy( _src , _srcOffset , memory , pos , l ) ;
			}
		}

		/// <summary>
		/// Read byte value from position.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		/// <returns>value readed</returns>
		public byte ReadByte( int _off )
		{
			byte result ;
			// An offset at or past Size returns 0 instead of throwing.
			if( Position + _off < Size )
				result = memory[Position + _off ];
			else
				result = 0 ;
			return result ;
		}

		/// <summary>
		/// Read w value from position.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		/// <returns>value readed</returns>
		public ushort ReadWord( int _off )
		{
			ushort result ;
			if( Position + _off < Size )
				result = BitConverter.ToUInt16( memory , Position + _off ) ;
			else
				result = 0 ;
			return result ;
		}

		/// <summary>
		/// Read Int32 value from position.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		/// <returns>value readed</returns>
		public int ReadInt32( int _off )
		{
			int result ;
			if( Position + _off < Size )
				result = BitConverter.ToInt32( memory , Position + _off ) ;
			else
				result = 0 ;
			return result ;
		}

		/// <summary>
		/// Read UInt32 value from position.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		/// <returns>value readed</returns>
		public uint ReadUInt32( int _off )
		{
			uint result ;
			if( Position + _off < Size )
				result = BitConverter.ToUInt32( memory , Position + _off ) ;
			else
				result = 0 ;
			return result ;
		}

		/// <summary>
		/// Read double value from position.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		/// <returns>value readed</returns>
		public double ReadDouble( int _off )
		{
			double result ;
			if( Position + _off < Size )
				result = BitConverter.ToDouble( memory , Position + _off ) ;
			else
				result = 0 ;
			return result ;
		}

		/// <summary>
		/// Read Single value from position.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		/// <returns>value readed</returns>
		public float ReadSingle( int _off )
		{
			float result ;
			if( Position + _off < Size )
				result = BitConverter.ToSingle ( memory , Position + _off ) ;
			else
				result = 0 ;
			return result ;
		}

		/// <summary>
		/// Write byte value to position.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		/// <param name="_val">value to be written</param>
		public void WriteByte( int _off, byte _val )
		{
			// Writes check no bounds, so an offset past the array throws.
			memory[Position + _off ] = (byte)(_val & 0xFF );
		}

		/// <summary>
		/// Write int32 value to position.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		/// <param name="_val">value to be written</param>
		public void WriteInt32( int _off , int _val )
		{
			// Written low byte first whatever the platform, while the BitConverter reads and
			// WriteDouble use the machine byte order.
			int pos = Position + _off ;
			memory[ pos    ] = (byte)(  _val        & 0xFF );
		    memory[ pos + 1] = (byte)( (_val >> 8)  & 0xFF );
		    memory[ pos + 2] = (byte)( (_val >> 16) & 0xFF );
		    memory[ pos + 3] = (byte)( (_val >> 24) & 0xFF );
		}

		/// <summary>
		/// Write double value to position.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		/// <param name="_val">value to be written</param>
		public void WriteDouble( int _off, double _val )
		{
			Buffer.BlockCopy( BitConverter.GetBytes( _val ) , 0 , memory , Position
						 	  + _off , 8 ) ;
		}

		/// <summary>
		/// Increment int32 value.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		public void Inc( int _off )
		{
			int val = ReadInt32(_off) + 1;
			WriteInt32(_off, val);
		}

		/// <summary>
		/// Decrement int32 value.
		/// </summary>
		/// <param name="_off">offset of given data</param>
		public void Dec( int _off )
		{
			int val = ReadInt32(_off) - 1;
			WriteInt32(_off, val);
		}

		/// <summary>
		/// Internal array.
		/// </summary>
		public byte[] Memory
		{
			get {
				return memory ;
			}
		}

		/// <summary>
		/// Gets or sets current access position.
		/// </summary>
		public int Position
		{
			get
			{
				return position ;
			}
			set {
				position = value;
			}
		}

		/// <summary>
		/// Read only size of internal array.
		/// </summary>
		public int Size
		{
			get
			{
				return size ;
			}
		}
	}

	/// <summary>
	/// Class to overwrite the .NET 3.5 missed functionality of implementing the
	/// stateless communication in DataProtocol between DLL and EXE
	/// </summary>
	public class DRAROVEL_OleStream : Stream
	{
		internal System.Runtime.InteropServices.ComTypes.IStream stream;
		internal bool canRead;
		internal bool canSeek;
		internal bool canWrite;

		/// <summary>
		/// Returns the length of the stream.
		/// </summary>
		/// <returns></returns>
		protected internal long fget_Length()
		{
			// The length is found by seeking to the end and back; at position 10 in a 250-byte
			// stream this returns 250 and leaves the position at 10.
			long curPos  = Seek( 0 , SeekOrigin.Current ) ;
			long endPos = Seek( 0 , SeekOrigin.End ) ;
			Seek( curPos , SeekOrigin.Begin ) ;
			return endPos ;
		}

		/// <summary>
		/// Calculates and returns current object position in the file
		/// </summary>
		/// <returns></returns>
		protected internal long fget_Position()
		{
			long curPos  = Seek( 0 , SeekOrigin.Current ) ;
			return curPos ;
		}

		/// <summary>
		/// Sets current object position in the file.
		/// </summary>
		/// <param name="_pos"></param>
		protected internal void fset_Position( long _pos )
		{
			Seek( _pos, SeekOrigin.Begin ) ;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_stream">COM stream object to be embeded.</param>
		public DRAROVEL_OleStream      ( System.Runtime
		                                  .InteropServices
		                                  .ComTypes
		                                  .IStream _stream )
		{
			// All three capability flags are set true whatever the COM stream supports.
			this.stream = _stream ;
			this.canRead  = true ;
			this.canSeek = true ;
			this.canWrite = true ;
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override int Read( byte[] _buffer ,
		                          int _offset   ,
		                          int _count    )
		{
			IntPtr pTotal = Marshal.AllocHGlobal( 4 ) ;
			try
			{
				// IStream.Read always fills the array from index 0, so a nonzero offset reads into
				// a temporary array and copies it over; Math.Max keeps a negative count from
				// failing the allocation.
				byte[] buf = ( _offset == 0 ) ? _buffer : new byte[ Math.Max( _count, 0 ) ] ;
				stream.Read( buf , _count , pTotal ) ;

				int total = Marshal.ReadInt32( pTotal );
				// Fewer bytes than _count may be read, and 0 is returned at the end of the stream.
				if ( buf != _buffer && total > 0 )
					Buffer.BlockCopy( buf , 0 , _buffer , _offset , total ) ;
				return total ;
			}
			finally
			{
				Marshal.FreeHGlobal( pTotal );
			}
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override void Write( byte[] _buffer ,
		                            int _offset   ,
		                            int _count    )
		{
			// The count of bytes actually written is neither checked nor returned.
			IntPtr pTotal = Marshal.AllocHGlobal( 4 ) ;
			try
			{
				byte[] buf = _buffer ;
				// With offset 0 the caller's array goes to COM directly, and only _count bytes of
				// it are written.
				if ( _offset != 0 && _count > 0 )
				{
					buf = new byte[ _count ] ;
					Buffer.BlockCopy( _buffer , _offset , buf , 0 , _count ) ;
				}
				stream.Write( buf , _count , pTotal ) ;
			}
			finally
			{
				Marshal.FreeHGlobal( pTotal );
			}
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override long Seek( long _offset, SeekOrigin _origin )
		{
			IntPtr pNewPosition = Marshal.AllocHGlobal( sizeof( Int64 ) ) ;
			try
			{
				// The SeekOrigin values Begin, Current and End are 0, 1 and 2, the same as
				// STREAM_SEEK_SET, STREAM_SEEK_CUR and STREAM_SEEK_END, so the cast passes them
				// through unchanged.
				stream.Seek( _offset, (int)_origin, pNewPosition );
				return Marshal.ReadInt64( pNewPosition );
			}
			finally
			{
				Marshal.FreeHGlobal( pNewPosition );
			}
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override void Flush( )
		{
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override void SetLength( long _val )
		{
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override bool CanRead
		{
			get
			{
				return canRead ;
			}
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override bool CanSeek
		{
			get
			{
				return canSeek ;
			}
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override bool CanWrite
		{
			get
			{
				return canWrite ;
			}
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override long Length
		{
			get
			{
				return fget_Length() ;

			}
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override long Position
		{
			get
			{
				return fget_Position() ;
			}
			set
			{
				fset_Position( value ) ;
			}
		}

		/// <summary>
		/// Size of stream.
		/// </summary>
		public long Size
		{
			get
			{
				return fget_Length();
			}
		}
	}

	/// <summary>
	/// Class to keep base passwords.
	/// </summary>
	public class DRAROVEL_PasswordList : DRAROVEL_ThreadClass
	{
		// List of passwords
		internal LorlaRel.RTL.TStringList passwords;

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		protected internal override void doDestroy()
		{
			{ object obj = passwords; LorlaRel.RTL.__Global.FreeObject(ref obj); passwords = (LorlaRel.RTL.TStringList)obj; }
			// The list is freed before the base class frees the lock.
			base.doDestroy();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public DRAROVEL_PasswordList()
		{
			passwords = new LorlaRel.RTL.TStringList();
		}

		//It clears the list of password.
		/// <summary>
		/// Clear the whole list of passwords.
		/// </summary>
		public void Clear()
		{
			DRAROVEL_PasswordList thisUL = this;
			thisUL.LockThread();
			try
			{
				passwords.Clear();
			}
			finally
			{
				thisUL.UnlockThread();
			}
		}

		/// <summary>
		/// Merge with other list of passwords.
		/// </summary>
		/// <param name="_lst">object to be mereged with</param>
		public void Merge( DRAROVEL_PasswordList _lst )
		{
			DRAROVEL_PasswordList thisUL = this;
			if( _lst == null )
				return ;

			thisUL.LockThread();
			try
			{
				for( int i = 0; i <= _lst.passwords.Count - 1; i++ )
				{
					// Each name from _lst overwrites the value of the same name here. Only this
					// list's lock is held while _lst is read.
					string lKey = _lst.passwords.get_Names( i ) ;
					this.passwords.set_Values( lKey , _lst.passwords.get_Values(lKey) ) ;
				}
			}
			finally
			{
				thisUL.UnlockThread();
			}
		}

		/// <summary>
		/// Add a password.
		/// </summary>
		/// <param name="_name">the name of the password domain; usually file
		///      path or url-part</param>
		/// <param name="_key">a key (like username for example) to be used; it can
		///      be empty string</param>
		/// <param name="_value">password!</param>
		public void Add( string _name, string _key, string _value )
		{
			DRAROVEL_PasswordList thisUL = this;
			thisUL.LockThread();
			try
			{
				// An empty value is never stored, and any entry already under the key stays.
				if( !LorlaRel.RTL.__Global.IsStringEmpty( _value ) )
					passwords.set_Values( LorlaRel.RTL.__Global.UpperCase( _name + "." + _key ), _value ) ;
			}
			finally
			{
				thisUL.UnlockThread();
			}
		}

		//Gets a password for a given resource.<br /> _name - the name of the
		//password domain; usually file path or url-part
		//_key - a key (like username for example) to be used; it can be empty
		//string
		/// <summary>
		/// Get a password for a given resource.
		/// </summary>
		/// <param name="_name">the name of the password domain</param>
		/// <param name="_key">a key (like username for example) to be used;
		///      it can be empty string</param>
		/// <returns>password</returns>
		public string Get( string _name, string _key )
		{
			DRAROVEL_PasswordList thisUL = this;
			thisUL.LockThread();
			try
			{
				return this.passwords.get_Values( LorlaRel.RTL.__Global.UpperCase( _name + "." + _key ) ) ;
			}
			finally
			{
				thisUL.UnlockThread();
			}
		}

		/// <summary>
		/// Check if the password matches the pasword from the database.
		/// </summary>
		/// <param name="_name">the name of the password domain; usually file
		///      path or url-part</param>
		/// <param name="_key">
		///       a key (like username for example) to be used; it can be empty string
		///      </param>
		/// <param name="_value">password to check against the password from the database</param>
		/// <returns>true if _value matches password in database</returns>
		public bool Check( string _name, string _key, string _value )
		{
			DRAROVEL_PasswordList thisUL = this;
			thisUL.LockThread();
			try
			{
				// Name and key ignore case, but the password itself is compared exactly.
				return this.passwords.get_Values( LorlaRel.RTL.__Global.UpperCase(_name+"."+_key) ) == _value ;
			}
			finally
			{
				thisUL.UnlockThread();
			}
		}
	}

	/// <summary>
	/// Class to keep registered file aliases details.
	/// </summary>
	public class DRAROVEL_AliasList : DRAROVEL_ThreadClass
	{
		internal LorlaRel.RTL.TStringList aliases;

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		protected internal override void doDestroy()
		{
			{ object obj = aliases; LorlaRel.RTL.__Global.FreeObject(ref obj); aliases = (LorlaRel.RTL.TStringList)obj; }
			base.doDestroy();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public DRAROVEL_AliasList()
		{
			aliases = new LorlaRel.RTL.TStringList();
		}

		//It clears the list of aliases.
		/// <summary>
		/// Clear the whole list of aliases.
		/// </summary>
		public void Clear()
		{
			DRAROVEL_AliasList thisUL = this;
			thisUL.LockThread();
			try
			{
				aliases.Clear() ;
			}
			finally
			{
				thisUL.UnlockThread();
			}
		}

		/// <summary>
		/// Add an alias.
		/// </summary>
		/// <param name="_alias">file alias</param>
		/// <param name="_value">actual value</param>
		public void Add( string _alias, string _value )
		{
			DRAROVEL_AliasList thisUL = this;
			thisUL.LockThread();
			try
			{
				// An empty value is never stored; aliases are matched without regard to case.
				if( !LorlaRel.RTL.__Global.IsStringEmpty( _value ) )
					aliases.set_Values( LorlaRel.RTL.__Global.UpperCase(_alias), _value ) ;
			}
			finally
			{
				thisUL.UnlockThread();
			}
		}

		/// <summary>
		/// Gets an actual value of the alias.
		/// </summary>
		/// <param name="_alias">alias to resolve</param>
		/// <returns>alias value or empty string if not found.</returns>
		public string Get( string _alias )
		{
			DRAROVEL_AliasList thisUL = this;
			thisUL.LockThread();
			try
			{
				return this.aliases.get_Values( LorlaRel.RTL.__Global.UpperCase(_alias) ) ;
			}
			finally
			{
				thisUL.UnlockThread();
			}
		}

		/// <summary>
		/// Resolve all aliases found in the entry string.
		/// </summary>
		/// <param name="_string">string to be desolved</param>
		/// <returns>resolved string</returns>
		public string Resolve( string _string )
		{
			DRAROVEL_AliasList thisUL = this;
			thisUL.LockThread();
			try
			{
				// The lock is held for the whole resolution, so Add and Clear wait until it ends.
				return __Global.TemplateProducer( _string , this.aliases , null , true ) ;
			}
			finally
			{
				thisUL.UnlockThread();
			}
		}
	}

	/// <summary>
	/// Base class for thread-basic storage.
	/// </summary>
	public class DRAROVEL_ThreadStorage : DRAROVEL_Object
	{
		internal uint threadId;
		internal DRAROVEL_AliasList aliasList;

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		protected internal override void doDestroy()
		{
			{ object obj = aliasList; LorlaRel.RTL.__Global.FreeObject(ref obj); aliasList = (DRAROVEL_AliasList)obj; }
			base.doDestroy();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public DRAROVEL_ThreadStorage()
		{
			aliasList = new DRAROVEL_AliasList();
			// The id is that of the thread that runs the constructor.
			threadId = (uint)(LorlaRel.RTL.__Global.GetCurrentThreadId());
		}

		/// <summary>
		/// ID of stored thread.
		/// </summary>
		public uint ThreadId
		{
			get
			{
				return threadId ;
			}
		}

		/// <summary>
		/// List of aliases.
		/// </summary>
		public DRAROVEL_AliasList GisAliasList
		{
			get
			{
				return aliasList ;
			}
		}
	}
}
