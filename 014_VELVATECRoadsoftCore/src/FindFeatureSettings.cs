using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DALRINOR.Common;
using DALRINOR.DockPanelSuite;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Generic look/feel settings for dialog that allows user to find a ROW segment.  Used to persist form position in between invocations
    /// </summary>

    [Serializable()]
    public class FindFeatureSettings : INotifyPropertyChanged, IDisposable
    {
        FormState _FormState;
        FindFormSelectionOption _SelectionOption;
        string _SearchBy;
        /// <summary>
        /// Zooming to the selection is on by default, until a saved setting overrides it.
        /// </summary>
        bool _ZoomToSelection = true;

        #region Properties

        /// <summary>
        /// Each setter raises PropertyChanged only when the value actually changes, so assigning
        /// the same value does not trigger a save or rebind.
        /// </summary>
        public string SearchBy
        {
            get { return _SearchBy; }
            set
            {
                if (_SearchBy != value)
                {
                    _SearchBy = value;
                    OnPropertyChanged("SearchBy");
                }
            }
        }

        public FindFormSelectionOption SelectionOption
        {
            get { return _SelectionOption; }
            set
            {
                if (_SelectionOption != value)
                {
                    _SelectionOption = value;
                    OnPropertyChanged("SelectionOption");
                }
            }
        }
        public bool ZoomToSelection
        {
            get { return _ZoomToSelection; }
            set
            {
                if (_ZoomToSelection != value)
                {
                    _ZoomToSelection = value;
                    OnPropertyChanged("ZoomToSelection");
                }
            }
        }

        #endregion

        #region WindowLocation

        public virtual FormState FindFormState
        {
            get { return _FormState; }
            set
            {
                // The old handler must be removed before the field is replaced, or the previous
                // FormState would keep raising change notifications into this instance.
                if (_FormState != value)
                {
                    var curFs = _FormState;
                    if (curFs != null)//unsubscribe our event handler
                        curFs.PropertyChanged -= _FindFormState_PropertyChanged;
                    _FormState = value;
                    var newFs = _FormState;
                    if (newFs != null)//subscribe to FormState events
                        newFs.PropertyChanged += _FindFormState_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// FormState changes can arrive in quick bursts while a window is moved or resized. The
        /// first change queues a single delayed notification 500 ms out on the current
        /// synchronization context, and further changes while one is pending raise nothing extra,
        /// so listeners see one FindFormState change per burst.
        /// </summary>
        void _FindFormState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var action = @"FindFormState_PropertyChanged";
            if (!DelayedEventHandler.DelayedEvent(this, action))
                DelayedEventHandler.DelayedEvent(this, action, SynchronizationContext.Current, 500, () => OnPropertyChanged("FindFormState"));
        }

        /// <summary>Bind a form with the window layout state to this instance</summary>
        public void HookUpFormState(Form form)
        {
            // When no FormState was deserialized, assigning through the FindFormState setter
            // creates one for the form and subscribes to its changes. Otherwise the saved state is
            // bound to the new form and applied, so the window reopens where it was left.
            if (_FormState == null)//if no formStates have been serialized previously, invoke binding setter
                FindFormState = new FormState(form);
            else
            {
                _FormState.BindTo(form);
                _FormState.Apply(null);
            }
        }

        #endregion

        #region INotifyPropertyChanged impl

        /// <summary>
        /// The event is marked NonSerialized so that serializing these settings never pulls in
        /// whatever objects are listening.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler ev = PropertyChanged;
            if (ev != null)
                ev(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Events are not serialized, so the subscription to the restored FormState is lost on
        /// deserialization. It is rebuilt here, because writing the field directly bypasses the
        /// setter's subscribe logic.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext contextIsUseless)
        {
            if (_FormState != null)
                _FormState.PropertyChanged += _FindFormState_PropertyChanged;
        }

        #endregion

        /// <summary>
        /// Comes from components and IDispsable implementation and is used to track
        /// whether or not the object has been disposed or not.
        /// Used in the Dispose() method to check whether the object is already being
        /// disposed or has already been disposed, and will immediately return if it is.
        /// </summary>
        [NonSerialized]
        private bool _Disposed = false;

        /// <summary>
        /// Comes from components and used to track whether this instance is currently
        /// in the process of Dispose()ing.  
        /// </summary>
        [NonSerialized]
        private bool _IsDisposing = false;

        /// <summary>
        /// Comes from components as part of the IDispsable implementation.
        /// Object used for thread synchronization while disposing.
        /// </summary>
        [NonSerialized]
        protected object _DisposeLock;

        /// <summary>
        /// OnDisposing can only be invoked once.  
        /// This field keeps track of the dispose invocation, and which is checked in OnDisposing() to make sure it isnt invoked twice
        /// </summary>
        [NonSerialized]
        private bool _OnDisposingRaised = false;

        /// <summary>
        /// Occurs after this instance has been disposed and all underlying data has been cleaned up
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Disposed;

        /// <summary>
        /// Occurs immediately before disposing of any underlying data for this instance
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Disposing;

        ///<summary>Identifies whether or not this instance has been disposed</summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool IsDisposed
        {
            get { return _Disposed; }
        }

        /// <summary>Identifies whether or not this instance is in the process of being disposed</summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool IsDisposing
        {
            get { return _IsDisposing; }
            protected set { _IsDisposing = value; }
        }

        /// <summary>Disposes of any underlying data for this instance</summary>
        public void Dispose()
        {
            Dispose(true); //I am calling you from Dispose, it's safe
            GC.SuppressFinalize(this); //Remove me from the Finalization queue 
        }
        void IDisposable.Dispose()
        {
            Dispose();  //interface imp calls the above impl of Dispose()
        }
        /// <summary>
        /// Overridable dispose() implementation.  Raises the Disposing event, disposes of the bound form state, marks this instance as disposed
        /// and then raises the Disposed event.
        /// </summary>
        /// <param name="disposing">true if this object is disposing, false if this is being called from within the finalizer</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Repeat calls return at once, so the Disposing and Disposed events are raised at
                // most once along this path.
                if (Equals(_Disposed, true)) //Avoid double disposing anyway
                    return;
                // The lock object is created lazily. CompareExchange installs it only if it is
                // still null, so racing callers end up locking the same object.
                Interlocked.CompareExchange(ref _DisposeLock, new Object(), null);  //interlocked in-place assignment for thread safety
                lock (_DisposeLock)  //lock while disposing
                {
                    _IsDisposing = true;
                    OnDisposing();

                    try
                    {
                        // Setting FindFormState to null after disposing it also unsubscribes the
                        // change handler. Any exception is traced and swallowed, so the instance
                        // is still marked disposed and Disposed is still raised.
                        if (_FormState != null)
                        {
                            _FormState.Dispose();
                            FindFormState = null;
                        }
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine(@"Swallowed exception (" + e.GetType().Name + @") setting FormState = null: " + e, GetType().Name);
                    }

                    _Disposed = true;
                    _IsDisposing = false;
                    OnDisposed();
                }
            }
        }

        /// <summary>Overridable event invocation, do not invoke directly but through base.Dispose() during your Dispose(bool disposing) event implementation</summary>
        protected virtual void OnDisposed()
        {
            EventHandler ev = Disposed;
            if (ev != null) ev(this, EventArgs.Empty);
        }
        /// <summary>Overridable event invocation, do not invoke directly but through base.Dispose() during your Dispose(bool disposing) event implementation</summary>
        protected virtual void OnDisposing()
        {
            // The flag is set only after the handlers run, so an exception from a handler leaves
            // it unset.
            if (_OnDisposingRaised)
                return;
            EventHandler ev = Disposing;
            if (ev != null) ev(this, EventArgs.Empty);
            _OnDisposingRaised = true;
        }

    }
}
