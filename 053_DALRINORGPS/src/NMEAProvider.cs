using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using DALRINOR.GPS.Linq;

namespace DALRINOR.GPS {
	/// <summary>
	/// Subclasses open the port and read. This class cuts sentences out of the buffer, tracks the
	/// last-data time, writes the compressed log and shuts down after errors.
	/// </summary>
	internal abstract class NMEAProvider : IDisposable {
		private long _TimeSinceLastEvent;
		private bool _HasTimedOut;
		private bool _LogGpsData;
		private string _LogPath;
		private GZipStream _LogStream;

		private SynchronizationContext _UIContext;	// The exception events must be forwarded to the correct thread that owns the NMEAProvider and NMEAParser classes
		#region Events

		// Raised when there is raw data from the GPS to report
		public event GpsDataHandler RawGpsData;

		/// <summary>
		/// Every handler receives the same args instance.
		/// </summary>
		protected void OnRawGpsData(GpsEventType type, string sentence) {
			GpsDataHandler d = RawGpsData;
			if (d != null) {
				GpsEventArgs args = new GpsEventArgs(type, sentence);
				d(this, args);
			}
		}

		#endregion // Events

		private int _TimeoutSeconds = 5;

		#region Constructors

		protected NMEAProvider() {
		}

		protected NMEAProvider(SynchronizationContext context) : this() {
			this._UIContext = context;
		}

		#endregion // Constructors

		#region Properties

		abstract public int BaudRate {
			get;
			set;
		}

		// The synchroniszation context on which the events must be raised.
		internal SynchronizationContext ExecutionContext {
			[DebuggerStepThrough]
			get { return _UIContext; }
			[DebuggerStepThrough]
			set { _UIContext = value; }
		}

		/// <summary>
		/// Indicates if the provider still communicating with the device.
		/// </summary>
		abstract public bool IsPortOpen {
			get;
		}

		abstract public string Port {
			get;
			set;
		}

		protected bool HasTimedOut {
			get { return this._HasTimedOut; }
			set { this._HasTimedOut = value; }
		}

		public bool LogGpsData {
			[DebuggerStepThrough]
			get { return this._LogGpsData; }
			set {
				if (_LogGpsData != value) {
					_LogGpsData = value;
				}
			}
		}

		/// <summary>
		/// If the _LogPath variable has a value, simply returns that. If you attempt to return the variable when it is null-or-empty, a new log path will be created and returned
		/// </summary>
		public string LogPath {
			get {
				if (string.IsNullOrEmpty(this._LogPath)) {	// Default the path
					// The name is fixed on first read, so it carries the date of that read and is
					// reused afterwards.
					string logfileName = DateTime.Now.ToString("yyyy_MM_dd") + "-GPS.log.gz";
					this._LogPath = Path.Combine(GpsUtils.LocalAppDataPath, logfileName);
				}
				return this._LogPath;
			}
			set {
				if (_LogPath != value) {
					this._LogPath = value;
					if (this._LogGpsData && this._LogStream != null) {  // If we're logging data and our stream has been opened, then we need to close it because LogData forces a new FileStream to be opened
						this.LogStream = null;
					}
				}
			}
		}

		protected GZipStream LogStream {
			get {
				if (this._LogStream == null) {
					// The file is opened lazily on first access. FileShare.None holds it
					// exclusively, and Append makes each reopen add a fresh gzip stream after the
					// earlier data.
					FileStream fs = File.Open(this.LogPath, FileMode.Append, FileAccess.Write, FileShare.None);
					this._LogStream = new GZipStream(fs, CompressionMode.Compress);
				}
				return this._LogStream;
			}
			set {
				// Setting null flushes and disposes the current stream, and the next read opens a
				// new one at the current LogPath.
				if (this._LogStream != value) {
					if (this._LogStream != null) {
						this._LogStream.Flush();
						this._LogStream.Dispose();
					}
					this._LogStream = value;
				}
			}
		}

		public int TimeoutSeconds {
			[DebuggerStepThrough]
			get { return this._TimeoutSeconds; }
			set {
				if (this._TimeoutSeconds != value) {
					this._TimeoutSeconds = value;
				}
			}
		}

		/// <summary>
		/// This holds a DateTime.Now.Ticks timestamp of the last sentence, not an elapsed span.
		/// </summary>
		protected long TimeSinceLastEvent {
			get { return this._TimeSinceLastEvent; }
			set { this._TimeSinceLastEvent = value; }
		}

		#endregion // Properties

		#region Methods

		abstract protected void Open();

		abstract protected void Read();

		abstract internal void Stop();

		/// <summary>
		/// Takes the buffered text and returns the rest. Once a sentence is cut off, the rest
		/// starts at the next '$'; otherwise it is the whole text without line breaks. A sentence
		/// is only emitted when the following '$' has arrived, so the newest one waits in the
		/// buffer.
		/// </summary>
		protected string GetFirstNmeaString(string rawNMEAData) {
			// It's possible to have carriage returns sprinkled around a sentence (specifically, the space between sentences) due to the manner in which we're reading.
			// So get rid of them as we're building our buffer, which lets us evaluate the string more easily.
			rawNMEAData = rawNMEAData.Replace("\n", string.Empty).Replace("\r", string.Empty);

			int idx = rawNMEAData.IndexOf("$");
			if (idx < 0 || idx == rawNMEAData.Length - 2)	// 2 char due to 0-based and we also need a char after the $ char
				return rawNMEAData;

			int nextIdx = rawNMEAData.IndexOf("$", idx + 1);
			if (nextIdx > -1) {
				string sentence = rawNMEAData.Substring(idx, nextIdx - idx).Trim();	// Could have leading or trailing space characters, which screw up the substring method with respect to field positions (e.g., if trailing spaces exist, the last field will be delimited with a trailing space
				if (sentence.StartsWith("$")) {
					this._HasTimedOut = false;	// Just got data from the GPS, so we're communicating with it
					this._TimeSinceLastEvent = DateTime.Now.Ticks;
					// A sentence with a bad checksum is dropped without an event, but the timeout
					// state has already been reset above.
					if (GpsUtils.CheckNmeaSentenceChecksum(sentence))
						OnRawGpsData(sentence.ToSentenceType(), sentence);
				}
				// Any text before the first '$' is dropped along with the emitted sentence.
				return rawNMEAData.Substring(nextIdx);
			}
			return rawNMEAData;
		}

		/// <summary>
		/// Starts an infinite loop reading NMEA 0183 strings.
		/// </summary>
		internal void Start() {
			// Reset before Open and Read so that state from an earlier run does not carry over.
			this._TimeSinceLastEvent = DateTime.Now.Ticks;
			this._HasTimedOut = false;
			Open();
			Read();
		}

		/// <summary>
		/// Creates a VelvatecGpsException and stops processing
		/// </summary>
		protected void ThrowHelper(string message, Exception ex) {
			// The message is built here, on the calling thread, before posting.
			VelvatecGpsException velvatecEx = new VelvatecGpsException(message, ex);
			string exString = velvatecEx.ToString();

			// Raising the event makes the data is available for logging, so it will get saved prior to us shutting down the comm port.
			SendOrPostCallback d = delegate (object state) {
				OnRawGpsData(GpsEventType.Exception, exString);
				
				try {
					Stop();	// Stop processing GPS data from the provider; the user would have to restart
				}
				catch { /* Deliberately ignore an exception from closing the port. We're already in bad shape. */ }
			};
			// ExecutionContext must be set. Post is asynchronous, so the event and Stop run later
			// on that context while this method returns at once.
			this._UIContext.Post(d, null);
		}


		#region IDisposable pattern

		[field: NonSerialized] public event EventHandler Disposed;

		[field: NonSerialized] public event EventHandler Disposing;

		[Browsable(false)]
		public bool IsDisposed { get { return this._Disposed; } }

		[Browsable(false)]
		public bool IsDisposing {
			[DebuggerStepThrough]
			get { return this._IsDisposing; }
			[DebuggerStepThrough]
			protected set { this._IsDisposing = value; }
		}

		[NonSerialized]
		private bool _Disposed;
		[NonSerialized]
		private bool _IsDisposing;
		[NonSerialized]
		protected object _DisposeLock;
		[NonSerialized]
		private bool _OnDisposingRaised;

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);            
		}

		void IDisposable.Dispose() {
			this.Dispose();
		}


		protected virtual void Dispose(bool disposing) {
			// With disposing false, nothing is released.
			if (disposing) {
				// Repeat calls return here once disposal has finished.
				if (object.Equals(this._Disposed, true)) return;

				// Creates the lock object only once, even when several threads race here.
				Interlocked.CompareExchange(ref this._DisposeLock, new Object(), null);
				lock (_DisposeLock) {
					_IsDisposing = true;

					this.OnDisposing();

					try {
						// Stop runs before the log is closed. Failures in either are only traced,
						// so they do not stop disposal.
						this.Stop();
					}
					catch (Exception ex) {
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to 'stop' the GPS COM port: " + ex.ToString(), typeof(SerialPortHelper).Name);
						/* We're going down - don't care about exceptions anymore. */
					}

					try {				 
						this.LogStream = null;  // Cleanup the log file
					}
					catch (Exception ex) {
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close the GPS gzip stream (" + this._LogPath + "): " + ex.ToString(), typeof(SerialPortHelper).Name);
						/* It was already not open: swallow this exception */
					}

					// The flag is set before Disposed is raised, so handlers see IsDisposed as
					// true.
					this._Disposed = true;
					_IsDisposing = false;

					this.OnDisposed();
				}
			}
		}

		protected virtual void OnDisposed() {
			EventHandler d = Disposed;
			if (d != null)
				d(this, System.EventArgs.Empty);
		}


		protected virtual void OnDisposing() {
			// Raised at most once per instance.
			if (this._OnDisposingRaised) return;

			EventHandler d = Disposing;
			if (d != null)
				d(this, System.EventArgs.Empty);
			this._OnDisposingRaised = true;
		}

		#endregion // IDisposable pattern

		#endregion // Methods
	}
}
