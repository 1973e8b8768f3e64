using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_BufferedFileStream : DRAROVEL_BufferedStream
	{
		internal String fFileName;
		protected internal void doCreate( String _filename, DRAROVEL_StreamMode _mode, DRAROVEL_ReadWriteEvent _onread, DRAROVEL_ReadWriteEvent _onwrite )
		{
			fFileName = _filename ;
			try
			{
				// Create and Append open the file for writing. Any other mode opens it for reading
				// with PatrolRead on, which lets the file be pre-read in the background.
				if ( _mode == DRAROVEL_StreamMode.Create )
					FStream = new DRAROVEL_FileStream( fFileName, 0xFF10  ) ;
				else
				if ( _mode == DRAROVEL_StreamMode.Append )
					FStream = new DRAROVEL_FileStream( fFileName, 0x0042 ) ;
				else
				{
					FStream = new DRAROVEL_FileStream( fFileName, 0x0040 );
					((DRAROVEL_FileStream)FStream).PatrolRead = true ;
				}
			}
			catch ( Exception e)
			{
				// The file name goes with the error, so the failing path is reported.
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEMAPPING ) + ", " + e.Message, fFileName, 0 );
			}
			// The size is cached once at open. The buffer starts empty.
			FFileSize = FStream.Size() ;
			FBufLen = 0;
			FBufPos = 0;
		}
		/// <summary>
		/// Pending buffered writes must be flushed before the base class frees the underlying
		/// stream.
		/// </summary>
		protected internal override void doDestroy()
		{
			flushWriteBuffer();
			base.doDestroy();
		}
		public DRAROVEL_BufferedFileStream( String _filename, DRAROVEL_StreamMode _mode, DRAROVEL_ReadWriteEvent _onread, DRAROVEL_ReadWriteEvent _onwrite)
		: base(_onread, _onwrite)
		{
			doCreate( _filename, _mode, null, null );
		}
		public DRAROVEL_BufferedFileStream( String _filename, DRAROVEL_StreamMode _mode)
		{
			doCreate( _filename, _mode, null, null );
		}
		/// <summary>
		/// Return underlying file path.
		/// </summary>
		public String Path
		{
			get
			{
				return fFileName ;
			}
		}
	}
}
namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Stores feature records in a temporary file. Each record is a 4-byte length followed by its
	/// bytes. The dictionary maps each id to the offset of that record.
	/// </summary>
	public class DRAROVEL_TemporaryFileStream : DRAROVEL_ObjectDisposable
	{
		 internal DRAROVEL_BufferedFileStream fFileStream;
		 internal TDictionary<Int64, Int64> fFeaturesPositions;
		 internal Byte[] fBuffer;
		 internal Byte[] fBuffer3d;
		/// <summary>
		/// Destroy the instance.
		/// </summary>
		protected internal override void doDestroy()
		{
			Clear();
			object obj = fFeaturesPositions;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			fFeaturesPositions = (TDictionary<Int64, Int64>)obj;
			// The path is taken before the stream is freed. The file can only be deleted once its
			// stream has been released.
			string tmpFile = fFileStream.Path ;
			obj = fFileStream;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			fFileStream = (DRAROVEL_BufferedFileStream)obj;
			LorlaRel.RTL.__Global.DeleteFile( tmpFile );
			fBuffer = null;
			fBuffer3d = null;
			base.doDestroy();
		}
		public DRAROVEL_TemporaryFileStream( String _file )
		{
			fFileStream = new DRAROVEL_BufferedFileStream( __Global.GetTempFileName() , DRAROVEL_StreamMode.Create);
			fFileStream.FlushBuffer() ;
			fFeaturesPositions = new TDictionary<Int64, Int64>();
			fBuffer = new Byte[16];
			fBuffer3d = new Byte[32];
		}
		public void AddFeature( Int64 _id, Byte[] _data )
		{
			int len ;
			// Records are appended at the current position. SetFilePosition moves this position,
			// and GetFeature leaves it after the last record read.
			Int64 position = fFileStream.Position;
			len = _data == null ? 0 : _data.Length ;
			fFileStream.WriteInteger( len );
			// A null array is stored as a record of length 0.
			fFileStream.WriteBuffer( _data, _data == null ? 0 : _data.Length) ;
			// Dictionary.Add throws on a duplicate id. The record is written to the file before
			// this call, so its bytes stay there unreferenced.
			fFeaturesPositions.Add( _id, position );
		}
		public void AddFeature( Int64 _id, DRAROVEL_Point _data )
		{
			// A 2D point is 16 bytes: X, then Y, each an 8-byte double.
			Byte[] bytes = BitConverter.GetBytes(_data.X);
			Buffer.BlockCopy(bytes, 0, fBuffer, 0, 8);
			bytes = BitConverter.GetBytes(_data.Y) ;
			Buffer.BlockCopy(bytes, 0, fBuffer, 8, 8) ;
			AddFeature( _id, fBuffer );
		}
		public void AddFeature( Int64 _id, DRAROVEL_Point3D _data )
		{
			Byte[] bytes = BitConverter.GetBytes(_data.X);
			Buffer.BlockCopy(bytes, 0, fBuffer3d, 0, 8);
			bytes = BitConverter.GetBytes(_data.Y) ;
			Buffer.BlockCopy(bytes, 0, fBuffer3d, 8, 8) ;
			bytes = BitConverter.GetBytes(_data.Z) ;
			Buffer.BlockCopy(bytes, 0, fBuffer3d, 16, 8) ;
			bytes = BitConverter.GetBytes(_data.M) ;
			Buffer.BlockCopy(bytes, 0, fBuffer3d, 24, 8) ;
			AddFeature( _id, fBuffer3d );
		}
		public Boolean GetFeature( Int64 _id, ref Byte[] _data )
		{
			Int32 len = 0;
			Int64 position;
			Boolean result = false;
			if ( fFeaturesPositions.TryGetValue(_id, out position) )
			{
				result = true;
				// The stream position stays after this record, so the next AddFeature writes from
				// here.
				fFileStream.Position = position;
				fFileStream.ReadInteger( ref len );
				_data = new Byte[len];
				fFileStream.ReadBuffer( ref _data, len );
				return result;
			}
			return result;
		}
		public Boolean GetFeature2D( Int64 _id, ref DRAROVEL_Point _data )
		{
			Boolean result = GetFeature( _id, ref fBuffer );
			_data.X = BitConverter.ToDouble( fBuffer, 0 ) ;
			_data.Y = BitConverter.ToDouble( fBuffer, 8 ) ;
			return result;
		}
		public Boolean GetFeature3D( Int64 _id, ref DRAROVEL_Point3D _data )
		{
			Boolean result = GetFeature( _id, ref fBuffer3d );
			_data.X = BitConverter.ToDouble( fBuffer3d, 0 ) ;
			_data.Y = BitConverter.ToDouble( fBuffer3d, 8 ) ;
			_data.Z = BitConverter.ToDouble( fBuffer3d, 16 ) ;
			_data.M = BitConverter.ToDouble( fBuffer3d, 24 ) ;
			return result;
		}
		/// <summary>
		/// Only the id index is cleared. The bytes already in the file stay there.
		/// </summary>
		public void Clear()
		{
			fFeaturesPositions.Clear();
			fFileStream.FlushBuffer();
		}
		public void SetFilePosition( Int64 _position )
		{
			fFileStream.Position = _position;
		}
	}
}
namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_TextStreamReader : DRAROVEL_ObjectDisposable
	{
		 internal Int32 fCodePage;
		 internal Boolean fFixCodePage;
		 internal Stream fStream;
		 internal System.Text.Encoding fEncoding;
		 internal Boolean FEof;
		 internal Boolean FBOM;
		 internal Byte[] char1;
		 internal Byte[] chaR;
		 internal Int32 fBufEnd;
		 internal Int32 fBufPos;
		 internal Int32 _cnt;
		  internal void set_cp( Int32 a )
		 {
			 fCodePage = a;
			 object enc = fEncoding;
			 LorlaRel.RTL.__Global.FreeObject( ref enc );
			 fEncoding = (System.Text.Encoding)enc;
			 fEncoding = System.Text.Encoding.GetEncoding( fCodePage );
		 }
		 internal void changeCP( )
		 {
			 // This fallback runs once per reader, and only when FixCodePage is set. It swaps
			 // between UTF-8 and the system code page. _cnt records that the swap has been done,
			 // so a later decoding failure is not retried.
			 if( !fFixCodePage || _cnt != 0 )
				 return ;
			 if( this.CodePage == 65001 )
				 this.CodePage = __Global.GisSystemCodePage( ) ;
			 else
			 if( this.CodePage == __Global.GisSystemCodePage( ) )
				 this.CodePage = 65001 ;
			 _cnt = this.CodePage;
		 }
		 internal void fillChar( )
		 {
			 // This refills the whole 32768-byte buffer, and the read position restarts at 0. The
			 // result is 0 only at the end of the stream.
			 fBufEnd = TStreamExtender.Read(fStream, chaR, 32768) ;
			 fBufPos = 0;
		 }
		///<summary>
		///     Destroy the instance.
		///     Should be called by Dispose() method.
		///     </summary>
		protected internal override void doDestroy()
		{
			 chaR = null;
			 char1 = null;
			base.doDestroy();
		}
		 ///<summary>
		 ///     Create an instance.
		 ///     </summary>
		 ///<param name="_stream">
		 ///     stream to be used
		 ///     </param>
		public DRAROVEL_TextStreamReader( Stream _stream )
		{
			fStream = _stream;
			FEof = false;
			FBOM = false;
			fEncoding = System.Text.Encoding.ASCII;
			chaR = new Byte[32768];
			char1 = new Byte[32768];
			fillChar();
			fCodePage = 0;
			// A byte-order mark is recognised only when more than two bytes were read. The mark is
			// skipped by moving fBufPos past it: 3 bytes for UTF-8, 2 bytes for UTF-16. Without a
			// mark the code page stays 0, and ReadLine uses the single-byte path.
			if( fBufEnd > 2 )
			{
				if( ( chaR[0] == 0xEF && chaR[1] == 0xBB ) && chaR[2] == 0xBF )
				{
					this.CodePage = 65001;
					fBufPos = 3;
					FBOM = true;
				}
				else if( chaR[0] == 0xFE && chaR[1] == 0xFF )
				{
					this.CodePage = 1201;
					fBufPos = 2;
					FBOM = true;
				}
				else if( chaR[0] == 0xFF && chaR[1] == 0xFE )
				{
					this.CodePage = 1200;
					fBufPos = 2;
					FBOM = true;
				}
				else
				{
					fCodePage = 0;
				}
			}
			// Set only after BOM detection. This keeps the detected code page from being treated
			// as a forced one.
			fFixCodePage = false;
			_cnt = 0;
		}
		///<summary>
		///     ReadBuffer char stream from file
		///     </summary>
		///<returns>
		///     string
		///     </returns>
		public String ReadLine( )
		{
			Byte vChar, vChar1, v;
			Int32 poz = 0;
			// UTF-16 little-endian reads two bytes per character, with the high byte second. A
			// line ends at LF. CR is dropped. NUL and character 26 (Ctrl-Z) end the line without
			// being stored.
			if( fCodePage == 1200 )
			{
				while( true )
				{
					if (fBufPos < fBufEnd)
					{
						if (poz >= 32768)
							break;
						v = chaR[fBufPos];
						vChar1 = chaR[fBufPos + 1];
						fBufPos += 2;
						// Only characters with a zero high byte can be control characters. Every
						// other pair is copied through unchanged.
						if (vChar1 <= 0)
						{
							switch (v)
							{
								case 10:
									break;
								case 13:
									continue;
								default:
									switch (v)
									{
										case 0:
										case 26: break;
										default:
											char1[poz] = v;
											poz++;
											char1[poz] = vChar1;
											poz++;
											continue;
									}

									break;
							}
							break;
						}
						char1[poz] = v;
						poz++;
						char1[poz] = vChar1;
						poz++;
						continue;
					}
					else {
						fillChar ();
						if (fBufEnd == 0) {
							FEof = true;
							break;
						}
					}
				}
			}
			else
			{
				// UTF-16 big-endian: the same rules, with the high byte first.
				if (fCodePage == 1201) {
					while (true) {
						if (fBufPos < fBufEnd) {
							if (poz >= 32768)
								break;
							v = chaR [fBufPos];
							vChar1 = chaR [fBufPos + 1];
							fBufPos += 2;
							if (v <= 0) {
								switch (vChar1) {
									case 10:
										break;
									case 13:
										continue;
									default:
										switch (vChar1) {
											case 0:
											case 26: break;
											default:
												char1 [poz] = v;
												poz++;
												char1 [poz] = vChar1;
												poz++;
												continue;
										}

										break;
								}
								break;
							} else {
								char1 [poz] = v;
								poz++;
								char1 [poz] = vChar1;
								poz++;
							}
						} else {
							fillChar ();
							if (fBufEnd == 0) {
								FEof = true;
								break;
							}
						}
					}
				} else {
					while (true) {
						if (fBufPos < fBufEnd) {
							vChar = chaR [fBufPos];
							fBufPos++;
							switch (vChar) {
								case 10:
									break;
								case 13:
									// do nothing
									continue;
								default:
									switch (vChar) {
										case 0:
										case 26: break;
										default:
											// The single-byte path limits a line to the 32768-byte
											// char1 buffer. Past 31768 bytes it also stops at the
											// next ASCII byte. That stop point cannot split a
											// multi-byte UTF-8 sequence, so the rest comes back on
											// the next call as a new line.
											if (poz < 32768) {
												char1 [poz] = vChar;
												poz++;
												if (poz > 31768 && vChar < 127)
													break;
											} else
												break;

											continue;
									}
						
									break;
							}
					
							break;
						} else {
							fillChar ();
							if (fBufEnd == 0) {
								FEof = true;
								break;
							}
						}
					}
				}
			}
			// If decoding throws, the reader swaps code pages once through changeCP and decodes
			// again. A second failure propagates.
			try
			{
				return fEncoding.GetString( char1, 0, poz );
			}
			catch ( Exception )
			{
				changeCP( );
				return fEncoding.GetString( char1, 0, poz );
			}
		}
		 ///<summary>
		 ///     Read XML header.
		 ///     </summary>
		 ///<returns>
		 ///     string
		 ///     </returns>
		public String ReadXMLHeader( )
		{
			Byte vChar, vChar1, v;
			Int32 poz = 0;
			if( fCodePage == 1200 )
			{
				while( true )
				{
					if (fBufPos < fBufEnd)
					{
						v = chaR[fBufPos];
						vChar1 = chaR[fBufPos + 1];
						fBufPos += 2;
						if (vChar1 <= 0)
						{
							switch (v)
							{
								case 10:
									break;
								case 13:
									continue;
								default:
									switch (v)
									{
										case 0:
										case 26: break;
										default:
											char1[poz] = v;
											poz++;
											char1[poz] = vChar1;
											poz++;
											// The header ends at the first '>' (62), which is kept
											// in the result. It also ends at a line break.
											if (v == 62)
												break;

											continue;
									}

									break;
							}
							break;
						}
						char1[poz] = v;
						poz++;
						char1[poz] = vChar1;
						poz++;
						continue;
					}
					else {
						fillChar ();
						if (fBufEnd == 0) {
							FEof = true;
							break;
						}
					}
				}
			}
			else
			{
				if (fCodePage == 1201) {
					while (true) {
						if (fBufPos < fBufEnd) {
							v = chaR [fBufPos];
							vChar1 = chaR [fBufPos + 1];
							fBufPos += 2;
							if (v <= 0) {
								switch (vChar1) {
									case 10:
										break;
									case 13:
										continue;
									default:
										switch (vChar1) {
											case 0:
											case 26: break;
											default:
												char1 [poz] = v;
												poz++;
												char1 [poz] = vChar1;
												poz++;
												if (vChar1 == 62)
													break;

												continue;
										}

										break;
								}
								break;
							} else {
								char1 [poz] = v;
								poz++;
								char1 [poz] = vChar1;
								poz++;
							}
						} else {
							fillChar ();
							if (fBufEnd == 0) {
								FEof = true;
								break;
							}
						}
					}
				} else {
					while (true) {
						if (fBufPos < fBufEnd) {
							vChar = chaR [fBufPos];
							fBufPos++;
							switch (vChar) {
								case 10:
									break;
								case 13:
									// do nothing
									continue;
								default:
									switch (vChar) {
										case 0:
										case 26: break;
										default:
											if (poz < 32768) {
												char1 [poz] = vChar;
												poz++;
												if (vChar == 62)
													break;
												if (poz > 31768 && vChar < 127)
													break;
											} else
												break;

											continue;
									}
						
									break;
							}
					
							break;
						} else {
							fillChar ();
							if (fBufEnd == 0) {
								FEof = true;
								break;
							}
						}
					}
				}
			}
			try
			{
				return fEncoding.GetString( char1, 0, poz );
			}
			catch ( Exception )
			{
				changeCP( );
				return fEncoding.GetString( char1, 0, poz );
			}
		}
		 ///<summary>
		 ///     Read buffer from stream.
		 ///     </summary>
		 ///<returns>
		 ///     string
		 ///     </returns>
		public String ReadBuffer( )
		{
			Byte vChar, vChar1;
			Int32 poz = 0;
			if( fCodePage == 1200)
			{
				while( true )
				{
					if (fBufPos < fBufEnd) {
						vChar = chaR [fBufPos];
						vChar1 = chaR [fBufPos + 1];
						// ReadBuffer ignores line breaks and returns raw chunks. For UTF-16 each
						// chunk holds at most 32768 bytes. For other code pages it also stops
						// after 31768 bytes at an ASCII byte.
						if (poz < 32767) {
							fBufPos += 2;
							char1 [poz] = vChar;
							poz++;
							char1 [poz] = vChar1;
							poz++;
							continue;
						}
						break;
					} else {
						fillChar ();
						if (fBufEnd == 0) {
							FEof = true;
							break;
						}
					}
				}
			}
			else
			{
				if (fCodePage == 1201) {
					while (true) {
						if (fBufPos < fBufEnd) {
							vChar = chaR [fBufPos];
							vChar1 = chaR [fBufPos + 1];
							if (poz < 32767) {
								fBufPos += 2;
								char1 [poz] = vChar;
								poz++;
								char1 [poz] = vChar1;
								poz++;
							} else
								break;
						} else {
							fillChar ();
							if (fBufEnd == 0) {
								FEof = true;
								break;
							}
						}
					}
				} else {
					while (true) {
						if (fBufPos < fBufEnd) {
							vChar = chaR [fBufPos];
							if (poz < 32768) {
								fBufPos++;
								char1 [poz] = vChar;
								poz++;
								if (poz > 31768 && vChar < 127)
									break;
							} else
								break;
						} else {
							fillChar ();
							if (fBufEnd == 0) {
								FEof = true;
								break;
							}
						}
					}
				}
			}
			try
			{
				return fEncoding.GetString( char1, 0, poz );
			}
			catch ( Exception )
			{
				changeCP( );
				return fEncoding.GetString( char1, 0, poz );
			}
		}
		 ///<summary>
		 ///     EOF marker.
		 ///     </summary>
		 ///<returns>
		 ///     bool
		 ///     </returns>
		public Boolean Eof( )
		{
			return FEof;
		}
		 ///<summary>
		 ///     CodePage to be used
		 ///     </summary>
		///<value>
		///     int
		///     </value>
		public Int32 CodePage
		{
			get
			{
				return fCodePage;
			}
			set
			{
				 set_cp( value );
			}
		}
		///<summary>
		///     Force codepage.
		///     </summary>
		///<value>
		///     bool
		///     </value>
		public Boolean FixCodePage
		{
			get
			{
				return fFixCodePage;
			}
			set
			{
				fFixCodePage = value;
			}
		}
	}
}
#if SECOND_COPY // second copy of Internal.PatrolReader and its thread, built from src/Internal/FileBundle.cs
namespace Internal
{
	/// <summary>
	/// Reads each queued file once from start to end at lower priority. The data is discarded. Read
	/// errors are ignored.
	/// </summary>
	internal class PatrolReaderThread : LorlaRel.RTL.TThread
	{
		private PatrolReader fOwner;
		private string fPath;
		protected internal override void Execute()
		{
      var buf = new byte[65537];

			try
			{
        while ( fOwner.Count > 0 )
        {
          fPath = fOwner.Next();
					if (LorlaRel.RENNORIX.__Global.SafeFileExists( fPath ))
					{
            try
            {
							var fs = new LorlaRel.RENNORIX.DRAROVEL_FileStream(fPath, 0x40u);
							try
							{
              var maxpos = fs.Size;
              while (fs.Position < maxpos)
              {
                // The terminate flag is checked between reads, so disposing the owner stops work
                // within one 64 KB read.
                if (fOwner.fTerminated)
                  return;

                // If a removal happened and this file is back in the queue, reading stops so that
                // the file is read again later. Otherwise the flag is cleared and reading goes on.
                if (fOwner.fRemoved)
                {
                  if ( fOwner.Exists( fPath ) )
                    break;

                  fOwner.fRemoved = false;
                }

                fs.Read( buf, 65536 ) ;
              }
							}
							finally
							{
								object stream = fs;
								LorlaRel.RTL.__Global.FreeObject( ref stream );
								fs = (LorlaRel.RENNORIX.DRAROVEL_FileStream)stream;
							}
						}
						catch
						{
							// do nothing
						}
					}
        }
      }
			finally
      {
        // The thread count must drop on every exit path. The owner's doDestroy waits for it to
        // reach zero.
        fOwner.Dec();
      }
		}
		public PatrolReaderThread(PatrolReader owner)
			: base(true)
		{
			fOwner = owner;
			Priority = LorlaRel.RTL.TThreadPriority.tpLower;
			FreeOnTerminate = true;
			// The count is raised in the constructor, before Start. This way doDestroy cannot see
			// zero while a thread is about to run.
			fOwner.Res();
		}
	}
	internal class PatrolReader : LorlaRel.RENNORIX.DRAROVEL_ThreadClass
	{
		internal int fThreadCount;
		internal LorlaRel.RTL.TStringList fFiles;
		internal bool fRemoved;
		internal bool fTerminated;
		internal int fEnabled;
		 /// Internal routine
		protected internal int getCount()
		{
			LockThread();
			try
			{
				return fFiles.Count;
			}
			finally
			{
				UnlockThread();
			}
		}
		protected internal override void doDestroy()
		{
			LockThread();
			try
			{
				fFiles.Clear();
				fTerminated = true;
			}
			finally
			{
				UnlockThread();
			}
			// This polls until every reader thread has called Dec. Only then is it safe to free
			// fFiles.
			while (fThreadCount > 0)
				LorlaRel.RTL.__Global.Sleep(5);
			object o = fFiles;
			LorlaRel.RTL.__Global.FreeObject(ref o);
			fFiles = (LorlaRel.RTL.TStringList)o;
			base.doDestroy();
		}
		public PatrolReader()
			: base()
		{
			fThreadCount = 0;
			fRemoved = false;
			fTerminated = false;
			fEnabled = 0;
			fFiles = new LorlaRel.RTL.TStringList();
		}
		public void Add(string path)
		{
			// The metadata switch is read once and cached. A value of 1 means enabled, and -1
			// means disabled.
			if (fEnabled == 0)
			{
				if (LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean("DRAROVEL_Stream.PatrolRead", false))
					fEnabled = 1;
				else
					fEnabled = -1;
			}
			if (fEnabled < 1)
				return;

			LockThread();
			try
			{
				var idx = fFiles.IndexOf(path);
				if (idx < 0)
					fFiles.Add(path);

				// A thread is started only when the queue grows from empty. A running thread
				// drains the rest.
				if (fFiles.Count == 1)
				{
					var thr = new PatrolReaderThread(this);
					thr.Start();
				}
			}
			finally
			{
				UnlockThread();
			}
		}
		public String Next()
		{
			String result;
			LockThread();
			try
			{
				if (fFiles.Count > 0)
				{
					result = fFiles[0];
					fFiles.Delete(0);
				}
				else
					result = "";
			}
			finally
			{
				UnlockThread();
			}
			return result;
		}
		public void Remove(string path)
		{
			LockThread();
			try
			{
				var idx = fFiles.IndexOf(path);
				if (idx >= 0)
				{
					fFiles.Delete(idx);
					fRemoved = true;
				}
			}
			finally
			{
				UnlockThread();
			}
		}
		public Boolean Exists(string path)
		{
			LockThread();
			try
			{
				return fFiles.IndexOf(path) >= 0;
			}
			finally
			{
				UnlockThread();
			}
		}
		public  void Res()
		{
			LockThread();
			try
			{
				fThreadCount++;
			}
			finally
			{
				UnlockThread();
			}
		}
		public  void Dec()
		{
			LockThread();
			try
			{
				fThreadCount--;
			}
			finally
			{
				UnlockThread();
			}
		}
		public int Count
		{
			get
			{
				return this.getCount();
			}
		}
	}
}
#endif
namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_StringFormat
	{
		internal static String sFormatNumber( String fmt, String val )
		{
			Int32 p;
			Int32 len;
			Int32 pZeros = 0;
			Int32 sign = 1;
			Int32 pAfter = 0;
			Int32 sAfter = 1;
			Boolean html_repl = false;
			Boolean toupper;
			Boolean tolower;
			Boolean first;
			tolower = false;
			toupper = false;
			first = true;
			Boolean noxml = false;
			// Each character of the pattern is read in turn. Digits before the first '$', 'S' or
			// 's' build the start position, and digits after it build the end position. A '-'
			// negates whichever of the two is still being built. 'H' turns on escaping of angle
			// brackets. Any other character stops parsing, and the pattern is returned unchanged.
			Int32 f = LorlaRel.RTL.__Global.StringLast(fmt);
			for ( p = 0; p <= f; p++ )
			{
				switch ( fmt[p] )
				{
					case '$':

						if ( first ) first = false;

					break;
					case 'S':

						toupper = true;
						if ( first ) first = false;

					break;
					case 's':

						tolower = true;
						if ( first ) first = false;

					break;
					case '-':

						if ( first ) sign = sign * ( -1 );
						else
						sAfter = sAfter * ( -1 );

					break;
					case 'H':

						html_repl = true;
					break;
					default:

						if ( fmt[p] >= '0' && fmt[p] <= '9' )
						{
							if ( first )
								pZeros = ( pZeros * 10 ) + ( fmt[p] - '0' );
							else
								pAfter = ( pAfter * 10 ) + ( fmt[p] - '0' );
						}
						else
						{
							noxml = true;
						}

					break;
				}

				if ( noxml )
					break;
			}
			// If the pattern contains anything outside this small set of characters, it is treated
			// as literal text and returned as is.
			if ( noxml )
				return fmt;

			// A zero start or end position means the value is passed whole. Start 1 and end 8192
			// cover any string up to 8192 characters. So "3" alone keeps everything, while "3$5"
			// keeps characters 3 to 5.
			if ( pZeros == 0 || pAfter == 0 )
			{
				pZeros = 1;
				pAfter = 8192;
			}
			pZeros = sign * pZeros;
			pAfter = sAfter * pAfter;
			var valstr = val ;
			Int32 lenVal = ( valstr == null ) ? 0 : valstr.Length;
			// A positive start counts from the left, one-based. A negative start counts from the
			// right. With a value of length 10 and start -3, p = 10 - 3 + 1 = 8, which selects the
			// last three characters.
			if ( pZeros > 0 )
				p = pZeros;
			else
				p = lenVal + pZeros + 1;

			// The length runs inclusively from p to the end position. For example, start 3 and end
			// 5 give len = 5 - 3 + 1 = 3. A negative end counts from the right. With length 10 and
			// end -1, the end is 10 - 1 + 1 = 10.
			if ( pAfter > 0 )
				len = pAfter - p + 1;
			else
				len = lenVal + pAfter + 1 - p + 1;

			// A start that falls before the first character is clamped to 1. The length is
			// shortened by the same amount, so the end position stays where it was.
			if ( p <= 0 )
			{
				len = len + p - 1;
				p = 1;
			}

			if ( len <= 0 )
				return "";

			// This converts the one-based start into the zero-based offset that Copy is given
			// here.
			p = p + ( 0 ) - 1;
			String result;
			if ( toupper )
				result = LorlaRel.RTL.__Global.UpperCase( LorlaRel.RTL.__Global.Copy(val, p, len) );
			else
				if ( tolower )
					result = LorlaRel.RTL.__Global.LowerCase( LorlaRel.RTL.__Global.Copy(val, p, len) );
				else
					result = LorlaRel.RTL.__Global.Copy(val, p, len);

			if ( html_repl )
			{
				result 
					= result.Replace( new string( (char)(60), 1) ,  "&lt;" );
				result 
					= result.Replace( new string( (char)(62), 1) , "&gt;" );
			}
			return result;
		}
		internal static String sFormatXML( String fmt, Boolean isTrue )
		{
			Int32 p;
			Int32 pos0 = -1 ;
			Int32 len0 = 0 ;
			Int32 pos1 = -1 ;
			Int32 len1 = 0 ;
			Boolean part0 = true ;
			Int32 f = LorlaRel.RTL.__Global.StringLast(fmt);
			// The boolean pattern has the form "true-text;false-text". The first ';' switches to
			// the second part. Any later ';' is counted as part of the false text.
			for ( p = 0; p <= f; p++ )
			{
				switch ( fmt[p] )
				{
					case ';':

						if( part0 )
							part0 = false;
						else
							len1++;

					break;
					default:

						if( part0 )
						{
							if( pos0 == -1 )
								pos0 = p;

							len0++;
						}
						else
						{
							if( pos1 == -1 )
								pos1 = p;

							len1++;
						}

					break;
				}
			}
			String result;
			// If a part is empty, its start stays at -1 and its length at 0.
			if ( isTrue )
				result = LorlaRel.RTL.__Global.Copy( fmt, pos0, len0 );
			else
				result = LorlaRel.RTL.__Global.Copy( fmt, pos1, len1 );

			return result;
		}
		 /// <summary>
		 /// Formats a value.
		 /// </summary>
		 /// <param name="_format">
		 /// the format to apply
		 /// </param>
		 /// <param name="_value">
		 /// the value to format
		 /// </param>
		 /// <returns>
		 /// a string containing the formatting specified
		 /// </returns>
		public static String Format( String _format, Object _value)
		{
			String result = default(String);
			try
			{
				// With no format, double and single values are written with "G15". This avoids the
				// round-off digits that the default conversion can show.
				if (LorlaRel.RTL.__Global.IsStringEmpty(_format))
				{
					var varType = LorlaRel.RTL.__Global.VarTypeEx(_value);
					switch (varType)
					{
						case 10:
						case 11:
							var d = LorlaRel.RTL.__Global.VarToDouble(_value);
							result = d.ToString("G15");
							
							break;
						default:
							result = LorlaRel.RTL.__Global.VarToString(_value);
							break;
					}
				}
				else
				{
					var varType = LorlaRel.RTL.__Global.VarTypeEx(_value);
					// Integer kinds 2 and 3 go through the substring pattern, not a numeric format
					// string. Type codes that are not listed leave the result null.
					switch (varType)
					{
						case 1: //Empty
							result = "";
							break;
						case 2:
							result = sFormatNumber(_format, LorlaRel.RTL.__Global.VarToString(_value));
							break;
						case 3:
							result = sFormatNumber(_format, LorlaRel.RTL.__Global.VarToString(_value));
							break;
						case 4: //Date
							result = LorlaRel.RTL.__Global.VarToDateTime(_value).ToString(_format);
							break;
						case 5: //Boolean
							result = sFormatXML(_format, LorlaRel.RTL.__Global.VarToBoolean(_value));
							break;
						case 6: //Int
							var varInt = LorlaRel.RTL.__Global.VarToInt32(_value);
							result = varInt.ToString(_format);
							break;
						case 7: //UInt
							result = LorlaRel.RTL.__Global.VarToUInt32(_value).ToString(_format);
							break;
						case 10: //Double
							var dd = LorlaRel.RTL.__Global.VarToDouble(_value);
							result = dd.ToString(_format);
							break;
						case 11: //Single
							dd = LorlaRel.RTL.__Global.VarToDouble(_value);
							result = dd.ToString(_format);
							break;
						case 8: //Int64
							result = LorlaRel.RTL.__Global.VarToInt64(_value).ToString(_format);
							break;
						case 9: //UInt64
							result = LorlaRel.RTL.__Global.VarToUInt64(_value).ToString(_format);
							break;
					}
				}
			}
			catch (Exception)
			{
				result = "ERR";
			}
			return result;
		}
		public DRAROVEL_StringFormat()
		{
		}
	}
}
