/*
 * Holds a submission form's saved settings (last output path, submitter name, agency and email,
 * plus a nested FormState) and raises PropertyChanged whenever one of them changes, including
 * changes inside the FormState. The class is serializable, but its events and dispose flags are
 * excluded, so OnDeserialized must reattach the FormState handler after loading. Dispose detaches
 * and disposes the FormState under a lock, raising Disposing before that work and Disposed after
 * it.
 */
using System;
using DALRINOR.DockPanelSuite;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;

namespace VELVATEC.Roadsoft.TalvaDor
{
    [Serializable]
    public class SubmissionFormSettings : INotifyPropertyChanged, IDisposable
    {
        private FormState _FormState;
        private string _LastOutputPath;
        private string _SubmitterName;
        private string _SubmitterAgency;
        private string _SubmitterEmail;
        [NonSerialized]
        private bool _Disposed;
        [NonSerialized]
        private bool _IsDisposing;
        [NonSerialized]
        protected object _DisposeLock;
        [NonSerialized]
        private bool _OnDisposingRaised;

        public string LastOutputPath
        {
            get { return _LastOutputPath; }
            set
            {
                // The event fires only when the value actually differs, so assigning the same
                // string again raises nothing.
                if (_LastOutputPath != value)
                {
                    _LastOutputPath = value;
                    OnPropertyChanged();
                }
            }
        }
        public FormState MIREFormState
        {
            get
            {
                // The getter creates a FormState through the setter, so the change handler is
                // attached and the getter never returns null, even after the property was set to
                // null.
                if (_FormState == null)
                {
                    MIREFormState = new FormState();
                }
                return _FormState;
            }
            set
            {
                // The old instance is unsubscribed before it is replaced, so it stops forwarding
                // changes. Assigning the same instance does nothing, and this setter raises no
                // PropertyChanged of its own.
                if (_FormState != value)
                {
                    if (_FormState != null)
                    {
                        _FormState.PropertyChanged -= _FormState_PropertyChanged;
                    }
                    _FormState = value;
                    if (_FormState != null)
                    {
                        _FormState.PropertyChanged += _FormState_PropertyChanged;
                    }
                }
            }
        }
        private void _FormState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every nested change is forwarded under the single name "FormState", and the inner
            // property name is dropped.
            OnPropertyChanged("FormState");
        }

        public string SubmitterName
        {
            get { return _SubmitterName; }
            set
            {
                if (_SubmitterName != value)
                {
                    _SubmitterName = value;
                    OnPropertyChanged();
                }
            }
        }

        public string SubmitterAgency
        {
            get { return _SubmitterAgency; }
            set
            {
                if (_SubmitterAgency != value)
                {
                    _SubmitterAgency = value;
                    OnPropertyChanged();
                }
            }
        }
        
        public string SubmitterEmail
        {
            get { return _SubmitterEmail; }
            set
            {
                if (_SubmitterEmail != value)
                {
                    _SubmitterEmail = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Event fields are not serialized, so the subscription to _FormState is lost on load and
        /// is added back here.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext contextIsUseless)
        {
            //Reconnect
            if (_FormState != null)
            {
                _FormState.PropertyChanged += _FormState_PropertyChanged;
            }
        }

        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the name of the calling setter, so SubmitterName's setter
        /// raises "SubmitterName". The handler is copied to a local first, so an unsubscribe
        /// between the null check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [field: NonSerialized()]
        public event EventHandler Disposed;
        [field: NonSerialized()]
        public event EventHandler Disposing;

        [XmlIgnore]
        [Browsable(false)]
        public bool IsDisposed
        {
            get { return _Disposed; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool IsDisposing
        {
            [DebuggerStepThrough]
            get { return _IsDisposing; }
            [DebuggerStepThrough]
            protected set { _IsDisposing = value; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A second call returns here. Dispose(false) skips the whole body.
                if (_Disposed)
                {
                    return;
                }
                // A lock object is created only if none exists yet. Because the field is not
                // serialized, it starts out null again after deserialization.
                Interlocked.CompareExchange<object>(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    _IsDisposing = true;
                    OnDisposing();
                    try
                    {
                        // Reading through the getter creates a FormState if none existed, and that
                        // new one is then disposed. Setting the property to null first unhooks the
                        // handler. Any exception is traced and swallowed, so the flags are still
                        // set and Disposed is still raised.
                        FormState formState = MIREFormState;
                        MIREFormState = null;
                        formState.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") setting MIREFormState = null: " + ex.ToString(), GetType().Name);
                    }
                    _Disposed = true;
                    _IsDisposing = false;
                    OnDisposed();
                }
            }
        }

        protected virtual void OnDisposed()
        {
            EventHandler handler = Disposed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDisposing()
        {
            // This guard makes sure Disposing is raised at most once for the instance.
            if (_OnDisposingRaised)
            {
                return;
            }
            _OnDisposingRaised = true;
            EventHandler handler = Disposing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
