/*
 * Plays back a recorded NMEA log file as though it were a serial GPS source. Open checks the file,
 * opens it read-only and sets State to Paused. Read then sets Playing and loops: it reads 250-byte
 * chunks, optionally copies them to LogStream, hands the decoded text to GetFirstNmeaString, and
 * waits until at least MinimumTimePerRead has passed or for as long as State is Paused. Stop,
 * Pause and Unpause change State from other threads, and _LogFileStreamLock keeps seeks, length
 * queries and the closing of the stream from interleaving with reads. A .gz file is decompressed
 * to a temp file, which is deleted when EmulationFile changes again or when the object is
 * disposed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Text;
using System.Threading;

namespace DALRINOR.GPS
{
    internal class SerialPortEmulator 
        : NMEAProvider, INotifyPropertyChanged
    {
        #region Constant Declarations
        /// <summary>
        /// This is the chunk size for each read; with the default one-second MinimumTimePerRead,
        /// playback runs at about 250 bytes per second.
        /// </summary>
        private const int BYTES_PER_SECOND = 250;
        #endregion

        #region Private Variable Declarations
        private TimeSpan                    _MinimumTimePerRead;
        /// <summary>
        /// A tick copy of _MinimumTimePerRead for the read loop and Stop; only the
        /// MinimumTimePerRead setter keeps the two in step.
        /// </summary>
        private long                        _MinimumTimeTicks;
        private String                      _EmulationFile;
        /// <summary>
        /// True when _EmulationFile is a decompressed temp copy that must be deleted once it is
        /// replaced.
        /// </summary>
        private Boolean                     _EmulationFileIsTmp;
        /// <summary>
        /// Null while closed; IsPortOpen is derived from this.
        /// </summary>
        private FileStream                  _LogFileStream;
        /// <summary>
        /// Shared by the read loop and the property accessors on other threads, which all touch
        /// _LogFileStream.
        /// </summary>
        private object                      _LogFileStreamLock = new object();
        private Encoding                    _ASCIIEncoding;
        private EmulationState              _State;
        #endregion

        public SerialPortEmulator(SynchronizationContext context)
            : base(context)
        {
            _ASCIIEncoding = System.Text.Encoding.GetEncoding("ASCII");
            // Set through the property so that _MinimumTimeTicks is filled as well.
            MinimumTimePerRead = TimeSpan.FromSeconds(1.0);
        }
        ~SerialPortEmulator()
        {
            Dispose();
        }

        #region Public Properties
        /// <summary>
        /// The emulator always reports 4800, and the setter is a no-op.
        /// </summary>
        public override Int32 BaudRate
        {
            get { return 4800; }
            set { /* Don't care */ }
        }

        public override Boolean IsPortOpen
        {
            get { return (null != _LogFileStream); }
        }

        public String EmulationFile
        {
            [DebuggerStepThrough]
            get { return _EmulationFile; }
            set
            {
                // Assigning the current value does nothing, so no file is reopened and no event is
                // raised.
                if (_EmulationFile == value)
                    return;
                // The previous temp copy is deleted before the new value is applied; a failed
                // delete is only traced.
                if (!String.IsNullOrEmpty(_EmulationFile) && _EmulationFileIsTmp)
                {
                    // Clean up the temp file.
                    try { File.Delete(_EmulationFile); }
                    catch (Exception ex)
                    { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to delete the temp file '" + _EmulationFile + "': " + ex.ToString(), typeof(SerialPortEmulator).Name); }
                    _EmulationFileIsTmp = false;
                }
                // The path is cleared first, so the recursive assignment below does not delete the
                // temp file it has just written.
                _EmulationFile = String.Empty;
                // For example, "log.nmea.gz" is decompressed as text into a new temp file, the
                // temp flag is set, and the assignment recurses with the temp path, which takes
                // the else branch. A null value throws here.
                if (value.EndsWith(".gz", StringComparison.OrdinalIgnoreCase))
                {
                    // Gzipped file, decompress it.
                    String tmp = Path.GetTempFileName();
                    using(FileStream logfs = File.Open(value, FileMode.Open, FileAccess.Read))
                    using(GZipStream gzstream = new GZipStream(logfs, CompressionMode.Decompress))
                    using(StreamReader reader = new StreamReader(gzstream))
                        File.WriteAllText(tmp, reader.ReadToEnd());
                    // Tag it for deletion afterwards.
                    _EmulationFileIsTmp = true;

                    EmulationFile = tmp;
                }
                else
                {
                    _EmulationFile = value;
                    // An open stream is swapped for one on the new file under the lock, so the
                    // read loop never sees a half-replaced stream.
                    if (IsPortOpen)
                    {
                        // This is important: if we're emulating we need to
                        //  reset the connection on the filestream.
                        lock (_LogFileStreamLock)
                        {
                            FileStream oldStream = _LogFileStream;
                            this.Open();
                            // The old stream is disposed only if Open actually produced a
                            // different stream.
                            if (!Object.ReferenceEquals(oldStream, _LogFileStream))
                                oldStream.Dispose();
                        }
                    }
                    OnPropertyChanged("EmulationFile");
                    OnPropertyChanged("EmulationFileLength");
                }
            }
        }

        /// <summary>
        /// Gives the open stream's length, otherwise the size of the file on disk, otherwise 0 when
        /// there is no path or no file.
        /// </summary>
        public long EmulationFileLength
        {
            [DebuggerStepThrough]
            get
            {
                lock (_LogFileStreamLock)
                {
                    // If the file stream is open and emulating, use it.
                    if (IsPortOpen)
                        return _LogFileStream.Length;
                    else if (!String.IsNullOrEmpty(this.EmulationFile)
                        && File.Exists(this.EmulationFile))
                    {
                        FileInfo fi = new FileInfo(_EmulationFile);
                        return fi.Length;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Reads 0 while closed. Writes are ignored while closed or when out of [0, Length]; with a
        /// 1000-byte file, 1200 is ignored, while 1000 is accepted and ends playback at the next
        /// loop check.
        /// </summary>
        public long EmulationFilePosition
        {
            [DebuggerStepThrough]
            get
            {
                lock (_LogFileStreamLock)
                {
                    if (IsPortOpen)
                        return _LogFileStream.Position;
                }
                return 0;
            }
            set
            {
                lock (_LogFileStreamLock)
                {
                    if (IsPortOpen)
                    {
                        // Make sure the value is in range, or scoot.
                        if (value < 0 || value > _LogFileStream.Length)
                        {
                            return;
                        }
                        _LogFileStream.Position = value;
                        OnPropertyChanged("EmulationFilePosition");
                    }
                }
            }
        }

        public TimeSpan MinimumTimePerRead
        {
            [DebuggerStepThrough]
            get
            {
                return _MinimumTimePerRead;
            }
            set
            {
                // The ticks are updated together with the TimeSpan, because the read loop and Stop
                // use only the ticks.
                if (_MinimumTimePerRead != value)
                {
                    _MinimumTimePerRead = value;
                    _MinimumTimeTicks = _MinimumTimePerRead.Ticks;
                    OnPropertyChanged("MinimumTimePerRead");
                }
            }
        }

        /// <summary>
        /// A millisecond view that is rounded by Convert.ToInt32; for example, 1 s reads as 1000,
        /// and writing 1000 again changes nothing. A change raises both this notification and
        /// MinimumTimePerRead's.
        /// </summary>
        public Int32 MinimumTimePerReadMS
        {
            get
            {
                return Convert.ToInt32(_MinimumTimePerRead.TotalMilliseconds);
            }
            set
            {
                if (Convert.ToInt32(_MinimumTimePerRead.TotalMilliseconds) != value)
                {
                    TimeSpan temp = TimeSpan.FromMilliseconds(value);
                    this.MinimumTimePerRead = temp;
                    OnPropertyChanged("MinimumTimePerReadMS");
                }
            }
        }

        public override String Port
        {
            get { return "COMEmulated"; }
            set { /* Don't care */ }
        }

        /// <summary>
        /// The read loop checks this on every pass; Stopped ends it and Paused holds it in its wait
        /// loop.
        /// </summary>
        public EmulationState State
        {
            [DebuggerStepThrough]
            get
            {
                return _State;
            }
            set
            {
                if (_State != value)
                {
                    _State = value;
                    OnPropertyChanged("State");
                }
            }
        }

        #endregion

        #region Port Manipulation Methods
        /// <summary>
        /// The file is opened with FileShare.Read, so other readers can open it too. Failures,
        /// including a missing path, are passed to ThrowHelper with the file name.
        /// </summary>
        protected override void Open()
        {
            try
            {
                if (String.IsNullOrEmpty(this.EmulationFile))
                {
                    throw new InvalidOperationException("No GPS Emulation File specified.");
                }
                if (!File.Exists(this.EmulationFile))
                {
                    throw new FileNotFoundException("File not found.", this._EmulationFile);
                }
                _LogFileStream = File.Open(_EmulationFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                // The emulator starts paused; Read sets Playing when it begins.
                this.State = EmulationState.Paused;
                OnPropertyChanged("IsPortOpen");
                OnPropertyChanged("EmulationFilePosition");
            }
            catch (Exception ex)
            {
                this.ThrowHelper("Couldn't open GPS emulation log file '" + _EmulationFile + "'.", ex);
            }
        }

        /// <summary>
        /// Has no effect while closed; an open read loop then sleeps in 100 ms steps until State
        /// changes.
        /// </summary>
        internal void Pause()
        {
            try
            {
                if (IsPortOpen)
                    this.State = EmulationState.Paused;
            }
            catch (Exception ex)
            {
                this.ThrowHelper("Failed pausing the serial port emulator.", ex);
            }
        }

        protected override void Read()
        {
            try
            {
                // This represents what could be left over from a request
                //  for bytes that started in the middle of an NMEA string.
                //  Coalesce the left-overs into the NMEA string, parse and repeat.
                string leftOverString = "";
                // About 250 bytes/second is what a connected unit delivers.
                byte[] readBytes = new byte[BYTES_PER_SECOND];
                // Entering Read overrides the Paused state set by Open.
                this.State = EmulationState.Playing;
                // The length is taken once, so data appended to the file during playback is not
                // read.
                long len = _LogFileStream.Length;
                while (_State != EmulationState.Stopped && (_LogFileStream.Position < len))
                {
                    // The deadline is fixed before reading, so the read and parse time counts
                    // toward the minimum interval.
                    long targetTicks = DateTime.UtcNow.Ticks + _MinimumTimeTicks;
                    int readCount = 0;
                    // Always read as many bytes as possible.
                    lock (_LogFileStreamLock)
                    {
                        // Done under the lock so that a position set from another thread cannot
                        // land in the middle of a read.
                        readCount = _LogFileStream.Read(readBytes, 0, BYTES_PER_SECOND);
                        OnPropertyChanged("EmulationFilePosition");
                    }
                    if (readCount <= 0)
                        break; // For some reason we've been unable to read any data, so just get the heck outta Dodge.
                    if (LogGpsData)
                        this.LogStream.Write(readBytes, 0, readCount);
                    // A sentence split across two chunks is kept in leftOverString until the rest
                    // arrives.
                    leftOverString += _ASCIIEncoding.GetString(readBytes, 0, readCount);
                    string strtmp = String.Empty;
                    // GetFirstNmeaString is called again and again until it returns its input
                    // unchanged, so one chunk can yield several sentences.
                    while (leftOverString != strtmp)
                    {
                        strtmp = leftOverString;
                        leftOverString = this.GetFirstNmeaString(leftOverString);
                    }
                    long currentTicks = DateTime.UtcNow.Ticks;
                    // The wait polls in 100 ms steps, so each pass can run up to about 100 ms past
                    // the minimum, and it lasts indefinitely while State is Paused.
                    while (currentTicks < targetTicks 
                        || _State == EmulationState.Paused)
                    {
                        System.Threading.Thread.Sleep(100); // Sleep for 100ms.
                        currentTicks = DateTime.UtcNow.Ticks;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ThrowHelper("An unhandled error occurred while reading/parsing GPS log data.", ex);
            }
        }

        /// <summary>
        /// Sets Stopped, sleeps for one minimum read interval (ticks / 10000 gives ms, so 1 s gives
        /// 1000) to let Read notice, then closes the stream under the lock.
        /// </summary>
        internal override void Stop()
        {
            try
            {
                // Wait for the minimum time per read so the Read() loop can notice
                //  the Stopped State and exit.
                int minReadDelayMS = (int)(_MinimumTimeTicks / 10000);
                this.State = EmulationState.Stopped;
                System.Threading.Thread.Sleep(minReadDelayMS); // Allow for Read() to exit.
                lock (_LogFileStreamLock)
                {
                    if (null != _LogFileStream)
                    {
                        // Seeking to the end also makes the read loop's position check fail if it
                        // is still running.
                        _LogFileStream.Seek(_LogFileStream.Length, SeekOrigin.Begin);
                        _LogFileStream.Dispose();
                    }
                    _LogFileStream = null;
                }
                OnPropertyChanged("IsPortOpen");
                OnPropertyChanged("EmulationFileLength");
                OnPropertyChanged("EmulationFilePosition");
            }
            catch (Exception ex)
            {
                this.ThrowHelper("Failed stopping the processing of GPS log data.", ex);
            }
        }

        /// <summary>
        /// Has no effect while closed; it lets a paused read loop continue once its deadline has
        /// passed.
        /// </summary>
        internal void Unpause()
        {
            try
            {
                if (IsPortOpen)
                    this.State = EmulationState.Playing;
            }
            catch (Exception ex)
            {
                this.ThrowHelper("Failed unpausing the serial port emulator.", ex);
            }
        }

        #endregion

        #region Event Implementors
        #region PropertyChanged
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The explicit interface event forwards to the public event, so both share one handler
        /// list.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            [DebuggerStepThrough]
            add { PropertyChanged += value; }
            [DebuggerStepThrough]
            remove { PropertyChanged -= value; }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handlers are copied first, so an unsubscribe between the null check and the call
            // cannot leave a null delegate.
            PropertyChangedEventHandler handlers = PropertyChanged;
            if (null != handlers)
            {
                SendOrPostCallback callback = delegate { handlers(this, new PropertyChangedEventArgs(propertyName)); };
                // Without ExecutionContext the handlers run at once on the calling thread, often
                // the read thread; otherwise they are posted to that context.
                if (null == ExecutionContext)
                    callback(null);
                else
                    ExecutionContext.Post(callback, null);
            }
        }
        #endregion // PropertyChanged
        #endregion // Event Implementors

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Skip if IsDisposed == true (was disposed previously), or 
                //  IsDisposing == true (being examined from another thread).
                if (System.Object.Equals(this.IsDisposed, true) || System.Object.Equals(this.IsDisposing, true))
                    return;
                // Make sure there's a lock.
                System.Threading.Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                // Lock until the object is disposed (probably by the using() {} statement).
                lock (_DisposeLock)
                {
                    IsDisposing = true;
                    // Do children
                    this.OnDisposing();
                    // Setting the path to empty is what deletes a decompressed temp file; any
                    // exception is traced so that disposal can continue.
                    try { this.EmulationFile = String.Empty; }
                    catch (Exception ex)
                    { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set EmulationFile to '' (to nuke any possible temp files.): " + ex.ToString(), typeof(SerialPortEmulator).Name); }
                    IsDisposing = false;
                }
            }
            base.Dispose(disposing);
        }
        #endregion // Overrides

        #region Inner Class Declarations
        /// <summary>
        /// Stopped is the default value (0), so a new emulator reports Stopped until Open sets
        /// Paused.
        /// </summary>
        internal enum EmulationState
        {
            Stopped,
            Playing,
            Paused
        }
        #endregion // Inner Class Declarations
    } // SerialPortEmulator class.
} // Namespace DALRINOR.GPS
