using System;
using System.IO;
using System.Drawing;


using LorlaRel.RTL;

namespace LorlaRel.RTL
{
    /// <summary>
    ///  Common TPersistent class of LorlaRel.
    /// </summary>
    public class TPersistent
    {
        /// <summary>
        /// The base implementation does nothing; derived classes have to override it to copy any
        /// state.
        /// </summary>
        public virtual void Assign( TPersistent _val )
        {}
    }

    /// <summary>
    /// Extend functionality to stream object.
    /// </summary>
    public static class TStreamExtender
    {
        /// <summary>
        /// Size of the stream.
        /// </summary>
        /// <returns>
        /// Size of stream.
        /// </returns>
        public static Int64 Size( this Stream _part )
        {
            Int64 result;
            result = _part.Length;
            return result;
        }

        /// <summary>
        /// Set size of the stream.
        /// </summary>
        /// <param name="_size">
        /// new size
        /// </param>
        public static void SetSize( this Stream _part, Int64 _size )
        {
            // Shrinking truncates the data; if Position is past the new length, the stream moves
            // it back to the end.
            _part.SetLength( _size );
        }

        /// <summary>
        /// Read bytes from the stream.
        /// </summary>
        /// <param name="_buffer">
        /// buffer where bytes will be stored. buffer must be initialized before use.
        /// </param>
        /// <param name="_count">
        /// bytes count to be read.
        /// </param>
        /// <returns>
        /// number of bytes actually read
        /// </returns>
        public static Int32 Read(this Stream _part, byte[] _buffer, Int32 _count)
        {
            Int32 result;
            // Always reads into offset 0; the result may be less than _count, and 0 means the end
            // of the stream.
            result = _part.Read(_buffer, 0, _count);
            return result;
        }

        /// <summary>
        /// Write bytes to the stream.
        /// </summary>
        /// <param name="_buffer">
        /// buffer where bytes will be taken from.
        /// </param>
        /// <param name="_count">
        /// bytes count to be written.
        /// </param>
        /// <returns>
        /// number of bytes actually written (0 if writing failed)
        /// </returns>
        public static Int32 Write(this Stream _part, byte[] _buffer, Int32 _count)
        {
            // Any exception from the underlying write is swallowed and reported as 0, so callers
            // must check the return value to detect failure.
            try
            {
                // Always writes from offset 0 of the buffer; _count must not exceed the buffer
                // length.
                _part.Write(_buffer, 0, _count);
                return _count;
            }
            catch (Exception unused)
            {
                return 0;
            }
        }

        /// <summary>
        /// Read bytes from the stream.
        /// </summary>
        /// <param name="_buffer">
        /// buffer where bytes will be stored.
        /// </param>
        /// <param name="_count">
        /// bytes count to be read.
        /// </param>
        /// <returns>
        /// number of bytes actually read
        /// </returns>
        public static Int32 ReadBuffer(this Stream _part, ref byte[] _buffer, Int32 _count)
        {
            Int32 result;
            // The buffer is passed by ref but is never replaced, so it must already be allocated
            // with at least _count bytes.
            result = _part.Read(_buffer, _count);
            return result;
        }

        /// <summary>
        /// Write bytes to the stream.
        /// </summary>
        /// <param name="_buffer">
        /// buffer where bytes will be taken from.
        /// </param>
        /// <param name="_count">
        /// bytes count to be written.
        /// </param>
        /// <returns>
        /// number of bytes actually written
        /// </returns>
        public static Int32 WriteBuffer(this Stream _part, byte[] _buffer, Int32 _count)
        {
            Int32 result;
            // Goes through the Write extension, so failures come back as 0 and are not thrown.
            result = _part.Write(_buffer, _count);
            return result;
        }

        /// <summary>
        /// Copy some bytes from source stream to this stream.
        /// </summary>
        /// <param name="_source">
        /// source stream
        /// </param>
        /// <param name="_count">
        /// number of bytes to be copied (0 means the whole source stream from its beginning)
        /// </param>
        /// <returns>
        /// number of bytes to be copied
        /// </returns>
        public static Int64 CopyFrom(this Stream _part, Stream _source, Int64 _count)
        {
            // Copies in chunks of at most 0xF000 (61440) bytes, so a 150000-byte copy runs as
            // 61440 + 61440 + 27120 and the buffer never grows past one chunk.
            Int32 lenBuf, rLen;
            byte[] buf;
            Int64 result;

            // Zero means the whole source, so the source is rewound first; the source must then be
            // seekable. An empty source gives a count of 0 and a zero-length buffer, and nothing
            // is copied.
            if (_count == 0)
            {
                _source.Position = 0;
                _count = _source.Length;
            }

            // The result is the requested count, not the bytes actually transferred.
            result = _count;

            // Values above 0xF000 are capped before the cast, so the cast to Int32 cannot
            // overflow.
            if (_count > 0xF000)
                lenBuf = 0xF000;
            else
                lenBuf = (Int32)_count;

            buf = new byte[lenBuf];
            // A negative _count is not checked here; casting it to Int32 for the buffer size makes
            // the array allocation throw.
            while (_count != 0)
            {
                if (_count > lenBuf)
                    rLen = lenBuf;
                else
                    rLen = (Int32)_count;
                // Only the bytes actually read are written; the copy stops at the end of the source.
                rLen = _source.ReadBuffer(ref buf, rLen);
                if (rLen == 0)
                    break;
                _part.WriteBuffer(buf, rLen);
                _count -= rLen;
            }
            return result;
        }
    }

    /// <summary>
    /// Extend functionality to MemoryStream object.
    /// </summary>
    public static class TMemoryStreamExtender
    {
        /// <summary>
        /// Get memory buffer.
        /// </summary>
        /// <returns>
        /// Raw buffer
        /// </returns>
        public static Byte[] Memory( this MemoryStream _part )
        {
            // GetBuffer returns the internal array, not a copy: its length can exceed the stream
            // Length, and it throws if the stream was created over a buffer that is not publicly
            // visible.
            Byte[] result;
            result = _part.GetBuffer();
            return result;
        }
    }

    /// <summary>
    /// Common bitmap information of LorlaRel.
    /// </summary>
    public struct TBitmapInfo
    {
        /// <summary>
        /// Info header.
        /// </summary>
        public TBitmapInfoHeader  bmiHeader;
        /// <summary>
        /// Color palette
        /// </summary>
        public uint[] bmiColors;

        /// <summary>
        /// Create bitmap information with a 256 entries palette.
        /// </summary>
        public TBitmapInfo()
        {
            // The palette is allocated with 256 entries up front so that palette indexes 0..255
            // can be written without further allocation.
            bmiHeader = default(TBitmapInfoHeader);
            bmiColors = new uint[256];
        }
    }

    /// <summary>
    /// Defines the structure of HTTP settings for services.
    /// </summary>
    public struct DRAROVEL_HttpSettings
    {
        /// <summary>
        /// Create default settings.
        /// </summary>
        /// <returns>Default settings</returns>
        public static DRAROVEL_HttpSettings CreateDefault()
        {
            DRAROVEL_HttpSettings self;
            self.UseCache       = false;
            // Zero means the default timeout, not no timeout.
            self.Timeout        = 0 ;
            self.Agent          = "";
            // Referer alone stays null, while the other strings default to empty; code that reads
            // it has to allow for null.
            self.Referer        = null;
            self.User           = "";
            self.Pass           = "";
            self.ProxyServer    = "";
            self.ProxyPort      = 0;
            self.ProxyUser      = "";
            self.ProxyPass      = "";
            self.ProxyDomain    = "";
            return self;
        }

        /// <summary>
        /// If true then use the local cache.
        /// </summary>
        public  bool   UseCache;

        /// <summary>
        /// HTTP connection timeout. 0 for default.
        /// </summary>
        public  int    Timeout;

        /// <summary>
        /// User agent.
        /// </summary>
        public string  Agent;

        /// <summary>
        /// Referer.
        /// </summary>
        public string  Referer;

        /// <summary>
        /// User name for server authentication.
        /// </summary>
        public string  User;

        /// <summary>
        /// Password for server authentication.
        /// </summary>
        public string  Pass;

        /// <summary>
        /// Proxy server name.
        /// </summary>
        public string  ProxyServer;

        /// <summary>
        /// Proxy port.
        /// </summary>
        public int     ProxyPort;


        /// <summary>
        /// Proxy user name.
        /// </summary>
        public string  ProxyUser;

        /// <summary>
        /// Proxy password.
        /// </summary>
        public string  ProxyPass;

        /// <summary>
        /// Proxy domain name.
        /// </summary>
        public string   ProxyDomain;
    }

    /// <summary>
    /// User specified timer.
    /// </summary>
    public abstract class DRAROVEL_TimerAbstract
    {
        /// <summary>
        /// Create timer.
        /// </summary>
        protected internal DRAROVEL_TimerAbstract()
        {}

        /// <summary>
        /// Get native timer object.
        /// </summary>
        protected internal abstract object    fget_NativeTimer (                        ) ;
        /// <summary>
        /// Get timer enabled state.
        /// </summary>
        protected internal abstract bool      fget_Enabled     (                         ) ;
        /// <summary>
        /// Set timer enabled state.
        /// </summary>
        /// <param name="_value">
        ///  new state
        /// </param>
        protected internal abstract void      fset_Enabled     ( bool     _value         ) ;
        /// <summary>
        /// Get timer interval in miliseconds.
        /// </summary>
        protected internal abstract uint      fget_Interval    (                         ) ;
        /// <summary>
        /// Set timer interval in miliseconds.
        /// </summary>
        /// <param name="_value">
        ///  interval in ms
        /// </param>
        protected internal abstract void      fset_Interval    ( uint     _value         ) ;
        /// <summary>
        /// Set timer OnTime event.
        /// </summary>
        protected internal abstract void      fadd_OnTimer     ( TNotifyEvent _value     ) ;
        /// <summary>
        /// Set timer OnTime event.
        /// </summary>
        protected internal abstract void      fremove_OnTimer  ( TNotifyEvent _value     ) ;

        /// <summary>
        ///   Native time object.
        /// </summary>
        /// <remarks>
        ///   The type depends on current platform.
        /// </remarks>
        public object    NativeTimer
        {
          // The object type depends on the timer implementation, so callers must cast it to the
          // platform type themselves.
          get 
          { 
            return fget_NativeTimer() ;
          }
        }

        /// <summary>
        /// Enable or disable timer. 
        /// </summary>
        public bool      Enabled
        {
            get { return fget_Enabled(); }
            set { fset_Enabled(value); }
        }

        /// <summary>
        /// Interval of ticks in milliseconds.
        /// </summary>
        public uint      Interval
        {
            get { return fget_Interval(); }
            set { fset_Interval(value); }
        }

        /// <summary>
        /// Raised each time when the Interval times out.
        /// </summary>
        public event TNotifyEvent OnTimer
        {
          // Event accessors forward to the implementation, so the subscribers are stored by the
          // concrete timer, not by this class.
          add { fadd_OnTimer    (value); }
          remove { fremove_OnTimer (value); }
        }


    }

    /// <summary>
    /// Abstract timer factory.
    /// </summary>
    public abstract class DRAROVEL_TimerFactory
    {
        /// <summary>
        /// Create factory.
        /// </summary>
        protected internal DRAROVEL_TimerFactory()
        {}

        /// <summary>
        /// Create timer.
        /// </summary>
        /// <returns>
        /// Timer
        /// </returns>
        public abstract DRAROVEL_TimerAbstract DoCreate() ;

        
    }

}
