/*
 * Turns a stream of NMEA sentences from a serial-port reader or a file emulator into current
 * position, course, speed, precision and satellite-count values, and raises events as they change.
 * Start runs the provider's Start on a dedicated thread. Each raw sentence comes back through the
 * RawGpsData handler, which parses it by type and writes through private setters that raise the
 * events. Change, fix and timeout events are posted to EventExecutionContext, while the
 * port-exception, Disposing and Disposed events run inline on the calling thread. Once RMC
 * sentences have been seen they own the position, and GGA and then GLL are used only when nothing
 * better has arrived since the last Start.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace DALRINOR.GPS {
	public class GPS : IDisposable {

		public delegate void ComPortExceptionDelegate(string humanReadableException);
		public event EventHandler FixAcquired;
		public event EventHandler FixLost;
		public event EventHandler ComTimeout;
		public event ComPortExceptionDelegate ComPortExceptionOccurred;

	    /// <summary>
	    /// Unlike most events here, this one is invoked directly on the thread that delivered the
	    /// sentence, not posted to EventExecutionContext.
	    /// </summary>
	    private void OnComPortExceptionOccurred(string humanReadableException) {
	        if (this.ComPortExceptionOccurred != null) {
	            this.ComPortExceptionOccurred(humanReadableException);
	        }
	    }

		public event PositionDataHandler PositionChanged;
		public event CourseDataHandler CourseChanged;
		public event SpeedDataHandler SpeedChanged;
		internal event EventHandler NMEAProviderChanged;

		private bool _EmulateGPS;

        /// <summary>
        /// Only replaced through the NmeaProvider property, which keeps the RawGpsData subscription
        /// and disposal in step with the assignment.
        /// </summary>
        private NMEAProvider _NMEAProvider;
        private ThreadStart _NmeaThreadStart;
        /// <summary>
        /// Thread that runs the provider's Start. It is null until Start and again after Stop.
        /// </summary>
        private Thread _NmeaThread;

		private SynchronizationContext _EventExecutionContext;

		private Coordinate _Position;
		private Speed _Speed;

		/// <summary>
		/// NaN marks a value that no sentence has supplied yet.
		/// </summary>
		private double _Course = double.NaN;
        private double _HDOP = double.NaN;

        private double _VDOP = double.NaN;
        private double _PDOP = double.NaN;
        
        /// <summary>
        /// These flags record which sentence types have arrived since the last Start, and they
        /// decide which sentence supplies the position.
        /// </summary>
        private bool _HasGGA;
		private bool _HasGLL;
		private bool _HasGSA;
		private bool _HasGSV;
        private bool _HasRMC;
        
		/// <summary>
		/// When on, position updates that fall within the tolerance (in feet, default 10) of the
		/// last accepted position are dropped.
		/// </summary>
		private bool _LimitPositionalChange;
		private double _PositionalChangeToleranceFeet;
        /// <summary>
        /// Written by both GGA sentences and completed GSV runs, so it holds whichever of them
        /// arrived last.
        /// </summary>
        private int _NumOfSats;
        /// <summary>
        /// Kept across calls so the parts of a multi-sentence GSV run accumulate in one object.
        /// </summary>
        private readonly DALRINOR.GPS.Sentences.GPGSV _GSV = new DALRINOR.GPS.Sentences.GPGSV();

        #region Constructor

		public GPS() {
			this._Position = new Coordinate();
			this._LimitPositionalChange = true;
			this._PositionalChangeToleranceFeet = 10.0;

			// EmulateGPS is set before any context is stored, so the first provider is built with
			// a null context. The EventExecutionContext assignment that follows passes the real
			// context on to it.
			this.EmulateGPS = false;

			// Falls back to AsyncOperationManager's context when the constructing thread has none,
			// so the event raisers have somewhere to post.
			this.EventExecutionContext = SynchronizationContext.Current;
			if (this.EventExecutionContext == null) {
				this.EventExecutionContext = AsyncOperationManager.SynchronizationContext;
			}
		}

		#region Constructor Added 2/9/2012

		/// <summary>
		/// Constructor sets the Event Execution Context with one passed from another object.
		/// </summary>
		public GPS(SynchronizationContext context) : this() {
			if (context == null) {
				throw new ArgumentNullException("context", "Parameter 'context' can not be null.");
			}
			// Runs after the parameterless constructor, so the captured context is replaced and
			// the new one is pushed to the provider.
			this.EventExecutionContext = context;
		}

		#endregion Constructor Added 2/9/2012

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// These pass-through properties need an installed provider, which exists from construction
		/// until Dispose clears it.
		/// </summary>
		public int ComBaudRate {
			get {
				return this.NmeaProvider.BaudRate;
			}
			set {
				this.NmeaProvider.BaudRate = value;
			}
		}

		public string ComPort {
			get {
				return this.NmeaProvider.Port;
			}
			set {
				this.NmeaProvider.Port = value;
			}
		}

		public int ComPortTimeoutSeconds {
			get {
				return this.NmeaProvider.TimeoutSeconds;
			}
			set {
				this.NmeaProvider.TimeoutSeconds = value;
			}
		}

		public double Course {
			get {
				return this._Course;
			}
			// Because NaN compares unequal to itself, assigning NaN raises CourseChanged every
			// time. Other values raise it only when they differ from the stored course.
			private set {
				if (this._Course != value) {
					this._Course = value;
					this.OnCourseChanged(this._Course);
				}
			}
		}

		public bool EmulateGPS {
			get {
				return this._EmulateGPS;
			}
			set {
				// A restart happens only when the reader is live and the mode really changes. In
				// that case the old provider is stopped before it is replaced and disposed.
				bool restartProvider = this.IsComPortOpen && this._EmulateGPS != value;
				this._EmulateGPS = value;
				if (restartProvider) {
					this.Stop();
				}
                // A new provider is created on every assignment, even one with an unchanged value,
                // and the NmeaProvider setter disposes the previous one.
                if (this._EmulateGPS) {
                    this.NmeaProvider = new SerialPortEmulator(this.EventExecutionContext);
                    if (!string.IsNullOrEmpty(this.EmulationFile)) {
                        ((SerialPortEmulator)this.NmeaProvider).EmulationFile = this.EmulationFile;
                    }
                } else {
                    this.NmeaProvider = new SerialPortHelper(this.EventExecutionContext);
                }
                if (restartProvider) {
					this.Start();
				}
			}
		}

		/// <summary>
		/// Usable only while the emulator is installed; otherwise both accessors throw
		/// InvalidOperationException.
		/// </summary>
		public string EmulationFile {
			get {
				if (this.NmeaProvider is SerialPortEmulator) {
					return ((SerialPortEmulator) this.NmeaProvider).EmulationFile;
				} else {
					throw new InvalidOperationException("EmulationFile is not accessable when EmulateGPS is false.");
				}
			}
			set {
				if (this.NmeaProvider is SerialPortEmulator) {
					((SerialPortEmulator) this.NmeaProvider).EmulationFile = value;
                } else {
					throw new InvalidOperationException("EmulationFile is not accessable when EmulateGPS is false.");
				}
			}
		}

		internal SerialPortEmulator Emulator {
			get {
				// Returns null when not emulating. The cast relies on the EmulateGPS flag and the
				// provider type staying in step.
				if (this._EmulateGPS) {
					return (SerialPortEmulator) this.NmeaProvider;
				} else {
					return null;
				}
			}
		}

		public SynchronizationContext EventExecutionContext {
			get {
				return this._EventExecutionContext;
			}
			set {
				if (this._EventExecutionContext != value) {
					this._EventExecutionContext = value;
					// Propagated to the current provider so its own callbacks use the same
					// context.
					if (this.NmeaProvider != null) {
						this.NmeaProvider.ExecutionContext = value;
					}
				}
			}
		}

		public bool HasGGA {
			get {
				return this._HasGGA;
			}
		}

		public bool HasGLL {
			get {
				return this._HasGLL;
			}
		}

		public bool HasGSV {
			get {
				return this._HasGSV;
			}
		}

		public bool HasGSA {
			get {
				return this._HasGSA;
			}
		}

		public bool HasRMC {
			get {
				return this._HasRMC;
			}
		}

		public bool IsComPortOpen {
            get {
                // Also false when no provider is installed, as after Dispose.
                return this.NmeaProvider != null && this.NmeaProvider.IsPortOpen;
            }
        }

		public bool LimitPositionalChange {
			get {
				return this._LimitPositionalChange;
			}
			set {
				if (this._LimitPositionalChange != value) {
					this._LimitPositionalChange = value;
				}
			}
		}

		public bool LogGpsData {
			get {
				return this.NmeaProvider.LogGpsData;
			}
			set {
				this.NmeaProvider.LogGpsData = value;
			}
		}

		public string LogPath {
			get {
				return this.NmeaProvider.LogPath;
			}
			set {
				this.NmeaProvider.LogPath = value;
			}
		}

		private NMEAProvider NmeaProvider {
            get {
                return this._NMEAProvider;
            }
            set {
                if (this._NMEAProvider != value) {
                    // Replacing the provider detaches this object's handler from the old one and
                    // disposes it here. Setting null, as Dispose does, leaves no provider for the
                    // pass-through properties.
                    if (this._NMEAProvider != null) {
                        this._NMEAProvider.RawGpsData -= this._SerialPort_RawGpsData;
                        this._NMEAProvider.Dispose();
                    }
                    this._NMEAProvider = value;
                    if (this._NMEAProvider != null) {
                        this._NMEAProvider.RawGpsData += this._SerialPort_RawGpsData;
                    }
                    // Raised only when the instance actually changes.
                    this.OnNmeaProviderChanged();
                }

	        }
		}

		public Coordinate Position {
			get {
				return this._Position;
			}
			private set {
				if (this._Position != value) {
					// Fix events follow moves between Coordinate.Empty and a real position:
					// FixAcquired fires on leaving Empty and FixLost on entering it.
					if (this._Position.Equals(Coordinate.Empty)) {
						if (!value.Equals(Coordinate.Empty)) {
							this.OnFixAcquired();
						}
					} else {
						if (value.Equals(Coordinate.Empty)) {
							this.OnFixLost();
						}
					}

					if (this._LimitPositionalChange) {
						// Distance returns NaN when either side is Empty, so fix gains and losses
						// are never filtered out.
						double distance = GpsUtils.Distance(this._Position, value);
						if (!double.IsNaN(distance)) {
							// Distance is in meters and 3.2808399 converts it to feet. With the
							// 10-foot default, a point 2 m away is 6.56 ft and is dropped.
							double distanceFeet = distance * 3.28083990;
							if (distanceFeet <= this._PositionalChangeToleranceFeet) {
								Trace.WriteLine(String.Format("Delta ({0:0.0000}) from previous position is < {1:0.0000} feet. Not using position.", distanceFeet, this._PositionalChangeToleranceFeet), typeof(GPS).Name);
								// The stored position stays at the last accepted point, so slow
								// drift adds up. For points 1 m apart in a line, 3 m (9.84 ft) is
								// still dropped, and the point at 4 m (13.1 ft) is accepted.
								return;
							}
						}
					}

					this._Position = value;
					this.OnPositionChanged(this._Position);
				}
			}
		}

		public double PositionalChangeTolerance {
			get {
				return this._PositionalChangeToleranceFeet;
			}
			// Value is in feet and is compared with the converted distance; it is not
			// range-checked.
			set {
				if (this._PositionalChangeToleranceFeet != value) {
					this._PositionalChangeToleranceFeet = value;
				}
			}
		}

		public Speed Speed {
			get {
				return this._Speed;
			}
			private set {
				if (this._Speed != value) {
					this._Speed = value;
					this.OnSpeedChanged(this._Speed);
				}
			}
		}

		public double HDOP {
			get {
				return this._HDOP;
			}
		}

		public double VDOP {
			get {
				return this._VDOP;
			}
		}
		public double PDOP {
			get {
				return this._PDOP;
			}
		}
		public int NumOfSats {
			get {
				return this._NumOfSats;
			}
		}

		#endregion Public Properties

		#region private methods

		/// <summary>
		/// Runs on whichever thread the provider raises RawGpsData on. GP and GN talker forms of
		/// each sentence are handled alike.
		/// </summary>
		private void _SerialPort_RawGpsData(object sender, GpsEventArgs e) {
			switch (e.EventType) {
				case GpsEventType.GPRMC :
                case GpsEventType.GNRMC:
                    // Setting this flag stops later GGA and GLL sentences from writing the
                    // position until the next Start.
                    this._HasRMC = true;
					DALRINOR.GPS.Sentences.GPRMC gPRMC = new DALRINOR.GPS.Sentences.GPRMC(e.RawSentence);
					if (gPRMC != null) {
						this.Position = gPRMC.Position;
						this.Course = gPRMC.Course;
						this.Speed = new Speed() {Knots = gPRMC.SpeedKnots};
                        Trace.WriteLine("Processed RMC fix taken at " + gPRMC.TimeOfFixUTC.ToString(), typeof(GPS).Name);
                    }
					break;
				case GpsEventType.GPGGA :
                case GpsEventType.GNGGA:
                    this._HasGGA = true;
                    DALRINOR.GPS.Sentences.GPGGA gPGGA = new DALRINOR.GPS.Sentences.GPGGA(e.RawSentence);
					if (gPGGA != null) {
						// GGA supplies position and HDOP only while no RMC has been seen since
						// Start, but its satellite count is always taken.
						if (!this._HasRMC) {
                            Trace.WriteLine("Processed GGA fix taken at " + gPGGA.TimeOfFixUTC.ToString(), typeof(GPS).Name);
                            this.Position = gPGGA.Position;
							this._HDOP = gPGGA.HDOP;
						}

						this._NumOfSats = gPGGA.NumSats;
					}
					break;
				case GpsEventType.GPGLL :
                case GpsEventType.GNGLL:
                    this._HasGLL = true;
					// GLL is the last resort and is ignored once either RMC or GGA has arrived.
					if (!this._HasRMC && !this._HasGGA) {
                        DALRINOR.GPS.Sentences.GPGLL gPGLL = new DALRINOR.GPS.Sentences.GPGLL(e.RawSentence);
						if (gPGLL != null) {
                            Trace.WriteLine("Processed GLL fix taken at " + gPGLL.TimeOfFixUTC.ToString(), typeof(GPS).Name);
                            this.Position = gPGLL.Position;
						}
					}
					break;
				case GpsEventType.GPGSV:
                case GpsEventType.GNGSV:
                    this._HasGSV = true;
                    DALRINOR.GPS.Sentences.GPGSV gPGSV = this._GSV;
					// A run of GSV sentences fills one collector; the count is taken when the run
					// is complete.
					if (gPGSV.AddSentence(e.RawSentence)) {
						this._NumOfSats = gPGSV.SatsInView;
					}
					break;
				case GpsEventType.GPGSA:
                case GpsEventType.GNGSA:
                    this._HasGSA = true;
                    DALRINOR.GPS.Sentences.GPGSA gPGSA = new DALRINOR.GPS.Sentences.GPGSA(e.RawSentence);
					if (gPGSA != null) {
						// Overwrites any HDOP taken from GGA, so whichever sentence arrives last
						// wins.
						this._HDOP = gPGSA.HDOP;
						this._VDOP = gPGSA.VDOP;
						this._PDOP = gPGSA.PDOP;
					}
					break;
				case GpsEventType.TimeOut:
					// Clearing the position posts FixLost (if a fix was held) and PositionChanged
					// ahead of ComTimeout.
					this.Position = Coordinate.Empty;
					this.OnComTimeout();
					break;
				case GpsEventType.Exception:
					this.Position = Coordinate.Empty;
					// For this event type the raw sentence field carries the exception text, not
					// NMEA data.
					this.OnComPortExceptionOccurred(e.RawSentence);
					break;
				case GpsEventType.Unknown :
					break;
			}
		}

		#endregion private methods

		#region Public Methods

		public void Start() {
			// Uses the port and baud rate already held by the current provider.
			this.Start(this.ComPort, this.ComBaudRate);
		}

		public void Start(string serialPort, int baudRate) {
			try {
				this._HasGGA = this._HasGLL = this._HasGSA = this._HasGSV = this._HasRMC = false;
				// Flags and position are reset directly, bypassing the setter, so no FixLost or
				// PositionChanged is raised for the reset.
				this._Position = Coordinate.Empty;
                this.NmeaProvider.Port = serialPort;
                this.NmeaProvider.BaudRate = baudRate;
                // The provider's Start runs on its own named thread, and this method returns
                // without waiting for it.
                this._NmeaThreadStart = new ThreadStart(this.NmeaProvider.Start);
                this._NmeaThread = new Thread(this._NmeaThreadStart);
				this._NmeaThread.Name = "GPS Helper";
				this._NmeaThread.Start();
			} catch (Exception ex) {
				// Failures are wrapped and handed to ThrowHelper. When a context is set, they
				// surface on the context's thread rather than to this caller.
				this.ThrowHelper("Failed starting the NMEA Provider (" + this.NmeaProvider.GetType().Name + ")", ex);
			}
		}

		public void Stop() {
			try {
				// The provider is asked to stop before its thread is aborted. An exception from
				// either step is traced and swallowed.
				this.NmeaProvider.Stop();
				if (this._NmeaThread != null) this._NmeaThread.Abort();
				this._NmeaThread = null;
				this._NmeaThreadStart = null;
			} catch (Exception ex) {
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") stopping the NMEA Provider: " + ex.ToString(), typeof(GPS).Name);
			}
		}

		private void ThrowHelper(string message, Exception ex) {
			VelvatecGpsException gex = new VelvatecGpsException(message, ex);
			if (this.EventExecutionContext != null) {
				// Posting a delegate that throws moves the exception onto the context's thread. It
				// is thrown directly only when no context is set.
				this.EventExecutionContext.Post(delegate { throw gex; }, null);
			} else {
				throw gex;
			}
		}

		#endregion Public Methods

		#region Event Raisers

		protected virtual void OnComTimeout() {
			this.OnSimpleEvent(this.ComTimeout);
		}

		protected virtual void OnCourseChanged(double course) {
            // The handler list is copied to a local before the check, so an unsubscribe after the
            // check cannot null it before the posted call runs. Handlers run asynchronously on
            // EventExecutionContext.
            CourseDataHandler handlers = this.CourseChanged;
            if (handlers != null) {
			var args = new CourseEventArgs(course);
                this.EventExecutionContext.Post((state) => handlers(this, args), null);
            }
		}

		protected virtual void OnFixAcquired() {
            this.OnSimpleEvent(this.FixAcquired);
		}

		protected virtual void OnFixLost()
        {
            this.OnSimpleEvent(this.FixLost);
	    }
        
        protected virtual void OnPositionChanged(Coordinate position) {
            PositionDataHandler handlers = this.PositionChanged;
            if (handlers != null) {
			var args = new PositionEventArgs(position);
                this.EventExecutionContext.Post((state) => handlers(this, args), null);
		}
        }

		protected virtual void OnSpeedChanged(Speed speed) {
            SpeedDataHandler handlers = this.SpeedChanged;
            if (handlers != null) {
			var args = new SpeedEventArgs(speed);
                this.EventExecutionContext.Post((state) => handlers(this, args), null);
            }
		}

		protected virtual void OnNmeaProviderChanged() {
			this.OnSimpleEvent(this.NMEAProviderChanged);
		}

		/// <summary>
		/// Shared by the argument-less events, which all post with EventArgs.Empty.
		/// </summary>
		private void OnSimpleEvent(EventHandler handlers) {
			if (handlers != null) {
				this.EventExecutionContext.Post((state) => handlers(this, EventArgs.Empty), null);
			}
		}

		#endregion Event Raisers

		#region IDisposable

		[field: NonSerialized]
		public event EventHandler Disposed;
		[field: NonSerialized]
		public event EventHandler Disposing;

		[Browsable(false)]
		public bool IsDisposed {
			get {
				return this._Disposed;
			}
		}

		[Browsable(false)]
		public bool IsDisposing {
			get {
				return this._IsDisposing;
			}
			protected set {
				this._IsDisposing = value;
			}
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
			// The public method and the explicit IDisposable member both end up in Dispose(true).
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		void IDisposable.Dispose() {
			this.Dispose();
		}

		protected virtual void Dispose(bool disposing) {
			// Dispose(false) does nothing.
			if (disposing) {
				// Repeat calls after a completed dispose return at once.
				if (object.Equals(this._Disposed, true)) {
					return;
				}

				// Creates the lock object only if none exists yet, so concurrent callers lock the
				// same object.
				Interlocked.CompareExchange(ref this._DisposeLock, new object(), null);
				lock (this._DisposeLock) {
					this._IsDisposing = true;
					// OnDisposing raises Disposing at most once per instance.
					this.OnDisposing();
					try {
						// The reader thread is stopped before the provider is removed. Each step
						// traces and swallows its own exceptions so that Disposed is still raised.
						this.Stop();
					} catch (Exception exc) {
						Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") trying to Stop(): " + exc.ToString(), typeof(GPS).Name);
					}
					try {
					    var provider = this.NmeaProvider;
						this.NmeaProvider = null;
                        if (provider != null) {
                            provider.Dispose();
						}
					} catch (Exception exc) {
						Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") trying to dispose of the NMEA data provider: " + exc.ToString(), typeof(GPS).Name);
					}
					this._Disposed = true;
					this._IsDisposing = false;
					// Disposing and Disposed run synchronously on the disposing thread, not
					// through EventExecutionContext.
					this.OnDisposed();
				}
			}
		}

		protected virtual void OnDisposed() {
			if (this.Disposed != null) {
				this.Disposed(this, EventArgs.Empty);
			}
		}

		protected virtual void OnDisposing() {
			if (this._OnDisposingRaised) {
				return;
			}
			if (this.Disposing != null) {
				this.Disposing(this, EventArgs.Empty);
			}
			this._OnDisposingRaised = true;
		}

		#endregion IDisposable
	}
}
