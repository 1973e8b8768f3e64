/*
 * Stores one user's per-module form settings (dock layout XML, form state, find-feature and report
 * settings) and saves them as indented XML in dbo.UserModuleSettings, keyed by user ID, module ID
 * and the settings type's full name. LoadFromDatabase reads that row and prefers XML over the
 * older binary blob. Blob data is rewritten as XML, and a default instance is written back when
 * decoding fails. After loading, Initialize supplies the module manager and module, which Save and
 * the form-state change handler need. Changes inside child settings objects are batched and
 * re-raised as PropertyChanged on this object, and Dispose detaches and disposes those children.
 */
using System;
using System.Linq;
using System.IO;

namespace VELVATEC.Roadsoft.Core
{
    using System;
    using DALRINOR.Roadsoft.Shared.PCL;
    using System.Xml.Serialization;
    using System.Xml;
    using Reports;
    using System.ComponentModel;
    using DateTime = System.DateTime;
    using System.Runtime.CompilerServices;
    using System.Data;
    using System.Threading;
    using DALRINOR.Common;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.PCL;
    using DALRINOR.Common.DB.PCL;
    using System.Diagnostics;
    using System.Reflection;
    using VELVATEC.Common.DB;
    using System.Runtime.Serialization;

    /// <summary>
    /// Runtime-serializable: fields tied to the running session (module, manager, timing state,
    /// dispose flags, events) are marked NonSerialized. Subclasses are created through
    /// Activator.CreateInstance(Type) in LoadFromDatabase, so each needs a public parameterless
    /// constructor.
    /// </summary>
    [Serializable]
    public abstract class ModuleSettingsBase : IModuleSettings, INotifyPropertyChanged, IDisposable
    {
        private DALRINOR.DockPanelSuite.FormState _ModuleFormState;
        private FindFeatureSettings _FindFeatureFormSettings;
        private bool _FormStateReset;
        private bool _FormStateIsFloating;
        private VELVATEC.Roadsoft.Core.Reports.ReportEngineSettings _ReportFormSettings;
        private string _DockPanelStateXML;

        [NonSerialized]
        private DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType _Module;
        [NonSerialized]
        private IModuleManager _ModuleManager;
        /// <summary>
        /// Non-null while a wait for ModuleFormState changes is running. The change handler treats
        /// it as the "wait in progress" flag, and the completion callback clears it.
        /// </summary>
        [NonSerialized]
        private ThreadStart _ModuleFormState_DelayedEventHandler;
        /// <summary>
        /// UTC time of the latest ModuleFormState change seen during a wait. The waiting thread
        /// reads it under _ModuleFormState_LastChangeLock.
        /// </summary>
        [NonSerialized]
        private DateTime _ModuleFormState_LastChangeTime;

        private object _ModuleFormState_LastChangeLock = new object();

        #region Constructor
        protected ModuleSettingsBase()
        {
        }
        #endregion
        #region Methods: ( + ) Public

        /// <summary>
        /// loads a module settings info from database.
        /// </summary>
        public static object LoadFromDatabase(RoadsoftModuleType module, Type settingsType)
        {
            // The row key is the current global user, module.ID and settingsType.FullName, so it
            // must match the runtime type name that SaveToDatabase writes. The result is null when
            // nothing is stored, and also when decoding fails.
            byte[] serializedBlob = null;
            string xml = string.Empty;
            string sql = "SELECT SettingsBlob, SettingsData FROM dbo.UserModuleSettings\r\n" +
                "WHERE UserID=@UserID AND ModuleID=@ModuleID AND PluginName=@PluginName";
            DALBase.ExecuteDbTransaction(transaction =>
                {
                    var row = DALUtils.Inline.GetDataRow(transaction, sql, "@UserID",
                        CoreUtils.GlobalUserInfo.ID, "@ModuleID", module.ID, "@PluginName", settingsType.FullName);
                    if(row != null)
                    {
                        if(row["SettingsBlob"] != DBNull.Value)
                        {
                            serializedBlob = (byte[])row["SettingsBlob"];
                        }
                        if(row["SettingsData"] != DBNull.Value)
                        {
                            xml = row["SettingsData"].ToSafeString();
                        }
                    }
                },
                CoreUtils.GlobalUserInfo.ConnectionInfo);
            // No row, or a row with both columns NULL or empty, returns null without writing
            // anything.
            if(xml.IsNullOrEmpty() && serializedBlob == null)
            {
                return null;
            }
            object ret = null;
            // XML takes priority. The blob is decoded only when the XML column is empty, so a row
            // holding both is always read from XML.
            if (!xml.IsNullOrEmpty())
            {
                try
                {
                    // Actually having an empty resulting XML from serialization IS NOT an error, historically;
                    // the deserialize upon 0-length string raises XmlException which we end up ignoring and 
                    // creating a new settings block return - we don't want to generate hundreds of
                    // trace messages on that. So, test for an empty xml.
                    if (!xml.IsNullOrEmpty())
                    {
                        using (StringReader sr = new StringReader(xml))
                        {
                            // The serializer is built for the requested type, so the XML must have
                            // been produced by ToXML on that same concrete class.
                            XmlSerializer s = new XmlSerializer(settingsType);
                            ret = s.Deserialize(sr);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to deserialize settings data from xml: " + ex.ToHumanReadableString(), typeof(ModuleSettingsBase).Name);
                    // After a bad XML read, the stored row is replaced with a freshly constructed
                    // instance's XML, so the next load gets defaults, but this call still returns
                    // null.
                    ret = null;
                    // soft fail i.e. continue with default settings and delete existing if found
                    try
                    {
                        // If construction or the save throws, the error is only traced and the
                        // method still returns null.
                        var dummy = (ModuleSettingsBase)Activator.CreateInstance(settingsType);
                        SaveToDatabase(module, dummy); // saving blank as default
                    }
                    catch (Exception ex2)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex2.GetType().Name + ") Saving default settings to db: " + ex2.ToHumanReadableString(), typeof(ModuleSettingsBase).Name);
                    }
                }
            }
            else 
            {
                // can only get here if xml is null/empty
                // try blob serialized if present and/or we didn't get xml serialization
                try
                {
                    // Decoded blob data is written straight back. SaveToDatabase stores NULL in
                    // SettingsBlob, so later loads take the XML path. A blob that does not decode
                    // to a ModuleSettingsBase fails the cast and falls into the catch below.
                    ret = serializedBlob.DeserializeByteArray();
                    SaveToDatabase(module, (ModuleSettingsBase)ret);
                }
                catch(Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to deserialize settings data from blob: " + ex.ToHumanReadableString(), typeof(ModuleSettingsBase).Name);
                    ret = null;
                    // soft fail i.e. continue with default settings and delete existing if found
                    try
                    {
                        var dummy = (ModuleSettingsBase)Activator.CreateInstance(settingsType);
                        SaveToDatabase(module, dummy); // saving blank as default
                    }
                    catch (Exception ex2)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex2.GetType().Name + ") Saving default settings to db: " + ex2.ToHumanReadableString(), typeof(ModuleSettingsBase).Name);
                    }
                }
            }
            return ret;
        }

        // throws exceptions... but probably shouldn't
        private static void SaveToDatabase(RoadsoftModuleType module, ModuleSettingsBase settings) 
        {
            // Photolog and PhotologMaster settings are never written, and that includes default
            // rewrites from LoadFromDatabase and delayed writes from Save.
            if(module == RoadsoftModuleType.Photolog || module == RoadsoftModuleType.PhotologMaster)
            {
                return;
            }
            // Serialization happens before the transaction opens, so a serializer failure throws
            // before any database work.
            var xml = settings.ToXML();
            // The delete and insert run as one batch inside one transaction, so this path leaves
            // exactly one row for the key. SettingsBlob is set to NULL on every save.
            var sql = "DELETE FROM dbo.UserModuleSettings WHERE UserID=@UserID AND ModuleID=@ModuleID AND PluginName=@PluginName;\r\n" +
                "INSERT INTO dbo.UserModuleSettings (UserID, ModuleID, PluginName, SettingsBlob, SettingsData)\r\n" +
                "SELECT @UserID, @ModuleID, @PluginName, NULL, @xml";
            DALBase.ExecuteDbTransaction(transaction =>
                {
                    DALUtils.Inline.ExecuteNonQuery(transaction, sql, 
                        "@UserID", CoreUtils.GlobalUserInfo.ID, 
                        "@ModuleID", module.ID, 
                        "@PluginName", settings.GetType().FullName, 
                        "@xml", xml);
                },
                CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        /// <summary>
        /// Deletes the current user's stored row. The key uses the runtime type of the passed
        /// object, so a subclass instance deletes that subclass's row. The in-memory object is left
        /// unchanged.
        /// </summary>
        public static void DeleteSavedSettings(ModuleSettingsBase settings, RoadsoftModuleType module)
        {
            DALBase.ExecuteDbTransaction(transaction =>
            {
                DALUtils.Inline.ExecuteNonQuery(transaction, "\r\n" +
                    "DELETE FROM [UserModuleSettings]\r\n" +
                    "WHERE [UserID] = @UserID\r\n" +
                    "AND [ModuleID] = @ModuleID\r\n" +
                    "AND [PluginName] = @PluginName", "@UserID", CoreUtils.GlobalUserInfo.ID, "@ModuleID", module.ID, "@PluginName", settings.GetType().FullName);
            },
            CoreUtils.GlobalUserInfo.ConnectionInfo);
        }
        #endregion
        #region Properties: ( + ) Public

        [Browsable(false)]
        public string DockPanelStateXML
        {
            get { return this._DockPanelStateXML; }
            set
            {
                // Notifies only when the string actually differs. String comparison is by value.
                if (_DockPanelStateXML != value)
                {
                    _DockPanelStateXML = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public FindFeatureSettings FindFeatureFormSettings
        {
            get
            {
                // Creates the default through the setter rather than the field, so the new
                // instance gets its PropertyChanged subscription. A read therefore never returns
                // null.
                if (_FindFeatureFormSettings == null)
                {
                    this.FindFeatureFormSettings = new FindFeatureSettings();
                }
                return this._FindFeatureFormSettings;
            }

            set
            {
                // Reference comparison. The old instance is unsubscribed before replacement so it
                // stops reporting here. This setter raises no notification of its own.
                if (_FindFeatureFormSettings != value)
                {
                    if (_FindFeatureFormSettings != null)
                    {
                        _FindFeatureFormSettings.PropertyChanged -= _FindFeatureFormSettings_PropertyChanged;
                    }
                    _FindFeatureFormSettings = value;
                    if (_FindFeatureFormSettings != null)
                    {
                        _FindFeatureFormSettings.PropertyChanged += _FindFeatureFormSettings_PropertyChanged;
                    }
                }
            }
        }

        [Browsable(false)]
        public bool FormStateReset
        {
            get { return this._FormStateReset; }

            set
            {
                if (_FormStateReset != value)
                {
                    _FormStateReset = value;
                    // Setting true discards the form state (the next ModuleFormState read builds a
                    // fresh default) and clears floating. Setting false changes only the flag.
                    if (_FormStateReset)
                    {
                        ModuleFormState = null;

                        FormStateIsFloating = false;
                    }
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public bool FormStateIsFloating
        {
            get { return this._FormStateIsFloating; }

            set
            {
                if (_FormStateIsFloating != value)
                {
                    _FormStateIsFloating = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType Module
        {
            get { return this._Module; }
            // Excluded from both XML and runtime serialization, so a loaded instance keeps the
            // default value until Initialize runs.
            protected set
            {
                if (_Module != value)
                {
                    _Module = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public IModuleManager ModuleManager
        {
            get { return this._ModuleManager; }
            protected set
            {
                if (_ModuleManager != value)
                {
                    _ModuleManager = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public virtual DALRINOR.DockPanelSuite.FormState ModuleFormState
        {
            get
            {
                if (_ModuleFormState == null)
                {
                    // Same lazy pattern as FindFeatureFormSettings: going through the setter
                    // attaches the change handler to the new FormState.
                    this.ModuleFormState = new DALRINOR.DockPanelSuite.FormState();
                }
                return this._ModuleFormState;
            }

            set
            {
                // Only the subscription is swapped here. A ModuleFormState notification comes only
                // from the delayed change handler below.
                if (_ModuleFormState != value)
                {
                    if (_ModuleFormState != null)
                    {
                        _ModuleFormState.PropertyChanged -= this._ModuleFormState_PropertyChanged;
                    }
                    _ModuleFormState = value;
                    if (_ModuleFormState != null)
                    {
                        _ModuleFormState.PropertyChanged += this._ModuleFormState_PropertyChanged;
                    }
                }
            }
        }

        [Browsable(false)]
        public ReportEngineSettings ReportFormSettings
        {
            get
            {
                if (_ReportFormSettings == null)
                {
                    this.ReportFormSettings = new ReportEngineSettings();
                }
                return this._ReportFormSettings;
            }

            set
            {
                if (_ReportFormSettings != value)
                {
                    if (_ReportFormSettings != null)
                    {
                        _ReportFormSettings.PropertyChanged -= _ReportFormSettings_PropertyChanged;
                    }
                    _ReportFormSettings = value;
                    if (_ReportFormSettings != null)
                    {
                        _ReportFormSettings.PropertyChanged += _ReportFormSettings_PropertyChanged;
                    }
                }
            }
        }

        private void _FindFeatureFormSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string val = "FindFeatureFormSettings_PropertyChanged";
            // The two-argument DelayedEvent call is checked first. Only when it returns false is a
            // 500 ms delayed notification registered under the same key on the current
            // SynchronizationContext, raising PropertyChanged for "FindFeatureFormSettings".
            if (!DelayedEventHandler.DelayedEvent(this, val))
            {
                DelayedEventHandler.DelayedEvent(this, val, SynchronizationContext.Current, 500, delegate
                {
                    this.OnPropertyChanged("FindFeatureFormSettings");
                });
            }
        }

        private void _ModuleFormState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // While a wait is already running, a change only refreshes the timestamp, so a burst
            // of changes produces one notification.
            if (_ModuleFormState_DelayedEventHandler != null)
            {
                lock (_ModuleFormState_LastChangeLock)
                {
                    _ModuleFormState_LastChangeTime = DateTime.UtcNow;
                }
                return;
            }
            _ModuleFormState_DelayedEventHandler = () =>
            {
                // The waiter polls every 100 ms and stops once 250 ms pass with no new change.
                // Example: a change at 0 ms and another at 150 ms are checked at about 100 (gap
                // 100), 200 (gap 50), 300 (gap 150) and 400 (gap 250, exit).
                TimeSpan ts = TimeSpan.Zero;
                do 
                {
                    Thread.Sleep(100);
                    DateTime lastChange;
                    lock (_ModuleFormState_LastChangeLock)
                    {
                        lastChange = _ModuleFormState_LastChangeTime;
                    }
                    ts = DateTime.UtcNow.Subtract(lastChange);
                } while (ts.TotalMilliseconds < 250);
            };

            // Runs on the worker thread when the wait ends. EndInvoke completes the asynchronous
            // call, and nothing is posted once disposal has begun or finished.
            AsyncCallback callback = ar =>
                {
                    _ModuleFormState_DelayedEventHandler.EndInvoke(ar);

                    if (IsDisposing | IsDisposed)
                    {
                        return;
                    }
                    SendOrPostCallback cb = (o) => 
                    {
                        OnPropertyChanged("ModuleFormState");
                    };

                    // Posting to the view manager's UI context makes listeners run there rather
                    // than on the worker thread. This needs ModuleManager, which Initialize sets.
                    ModuleManager.ViewManager.UIContext.Post(cb, null);

                    // Clearing both fields lets the next change start a new wait.
                    _ModuleFormState_LastChangeTime = DateTime.MinValue;
                    _ModuleFormState_DelayedEventHandler = null;
                };
            // Stamped before the wait starts so the first poll measures from this change. With the
            // MinValue left by a previous cycle, the loop would see a huge gap and end after its
            // first sleep.
            _ModuleFormState_LastChangeTime = DateTime.UtcNow;
            // Delegate BeginInvoke runs the waiter on a thread-pool thread and calls the callback
            // when the waiter returns.
            _ModuleFormState_DelayedEventHandler.BeginInvoke(callback, null);
        }

        private void _ReportFormSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string val = "_ReportFormSettings_PropertyChanged";
            // Same batching as the find-feature handler, with its own key and a 500 ms delay,
            // raising PropertyChanged for "ReportFormSettings".
            if (!DelayedEventHandler.DelayedEvent(this, val))
            {
                DelayedEventHandler.DelayedEvent(this, val, SynchronizationContext.Current, 500, delegate
                {
                    this.OnPropertyChanged("ReportFormSettings");
                });
            }
        }
        #endregion
        #region Virtual Methods: ( + ) Protected
        /// <summary>
        /// Empty hooks for subclasses to override; nothing in this class calls them.
        /// </summary>
        protected virtual void AttachConnectionInfoHandlers() 
        {
        }
        protected virtual void AttachUserInfoHandlers()
        {
        }
        protected virtual void DetachConnectionInfoHandlers()
        {
        }
        protected virtual void DetachUserInfoHandlers()
        {
        }
        #endregion
        #region Methods: ( + ) Virtual, Public

        /// <summary>
        /// ModuleManager calls this method when ModuleSettings is loaded
        /// </summary>
        public virtual void Initialize(IModuleManager moduleManager, 
            DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType module)
        {
            // Both values are non-serialized, so this must run after every load before Save or a
            // ModuleFormState change uses them.
            this.ModuleManager = moduleManager;
            this.Module = module;
        }
        #endregion
        #region Methods: ( + ) Virtual, Public
        /// <summary>
        /// after settings is changed, call this method to take it in effect
        /// and update stored settings.
        /// </summary>
        public virtual void Save()
        {
            // The key is built from the module name, so repeated Save calls for one module share a
            // key; the extra true argument goes to both calls. The database write is queued 1500
            // ms later on the current SynchronizationContext and serializes the object as it is
            // when the delegate runs.
            var saveOp = this._Module.Name + ".ModuleSettings.Save";
            if (!DelayedEventHandler.DelayedEvent(this, saveOp, true))
            {
                DelayedEventHandler.DelayedEvent(this, saveOp, SynchronizationContext.Current, 1500, delegate
                {
                    SaveToDatabase(this._Module, this);
                }, true);
            }
        }
        #endregion
        #region Methods: ( + ) Private
        private string ToXML()
        {
            string sRet = string.Empty;
            // The runtime type is used so subclass properties are written. XmlIgnore members such
            // as Module, ModuleManager and the dispose state are left out.
            var s = new XmlSerializer(this.GetType());
            using (StringWriter sr = new StringWriter())
            {
                var settings = new XmlWriterSettings();
                settings.Indent = true;
                using (XmlWriter w = XmlWriter.Create(sr, settings))
                {
                    s.Serialize(w, this);
                    sRet = sr.ToString();
                }
            }
            return sRet;
        }
        #endregion
        #region Methods: (+) Event Handlers and Notification Methods
        [OnDeserialized]
        private void OnDeserialized(StreamingContext contextIsUseless)
        {
            // Field-based runtime deserialization skips property setters, so the three child
            // change handlers are attached here. XML deserialization goes through the setters and
            // attaches them there instead.
            if (_ModuleFormState != null)
            {
                _ModuleFormState.PropertyChanged += this._ModuleFormState_PropertyChanged;
            }

            if (_FindFeatureFormSettings != null)
            {
                _FindFeatureFormSettings.PropertyChanged += this._FindFeatureFormSettings_PropertyChanged;
            }

            if (_ReportFormSettings != null)
            {
                _ReportFormSettings.PropertyChanged += this._ReportFormSettings_PropertyChanged;
            }
        }
        #endregion
        #region Methods: (+) Standard Notifications
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters pass nothing. The
        /// child handlers pass names explicitly because they run inside delegates.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Forwards to the public event so the interface and class views share one handler list.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
        }
        #endregion
        #region Fields
        [NonSerialized]
        private bool _Disposed;
        [NonSerialized]
        private bool _IsDisposing;
        /// <summary>
        /// Created on the first Dispose call through Interlocked.CompareExchange.
        /// </summary>
        [NonSerialized]
        protected object _DisposeLock;
        /// <summary>
        /// Makes sure Disposing is raised at most once.
        /// </summary>
        [NonSerialized]
        private bool _OnDisposingRaised;
        #endregion
        [field: NonSerialized]
        public event EventHandler Disposed;
        [field: NonSerialized]
        public event EventHandler Disposing;

        [XmlIgnore]
        [Browsable(false)]
        public bool IsDisposed { get { return this._Disposed; } }
        [XmlIgnore]
        [Browsable(false)]
        public bool IsDisposing
        {
            get { return this._IsDisposing; }
            protected set { this._IsDisposing = value; }
        }

        public void Dispose()
        {
            // Dispose(false) does nothing in this class, so all cleanup happens through this path.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void IDisposable.Dispose()
        {
            Dispose();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Repeated calls return immediately once disposal has finished.
                if (Equals(this._Disposed, true))
                {
                    return;
                }
                // Installs a lock object only if none exists, so concurrent first callers lock the
                // same instance.
                Interlocked.CompareExchange(ref this._DisposeLock, new object(), null);
                lock (this._DisposeLock)
                {
                    this._IsDisposing = true;
                    this.OnDisposing();
                    try
                    {
                        // Reading the property rather than the field yields a non-null instance,
                        // creating a blank one if needed. Setting null through the setter
                        // unsubscribes it before it is disposed.
                        var mfs = this.ModuleFormState;
                        this.ModuleFormState = null;
                        mfs.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") setting ModuleFormState = null: " + ex.ToString(), GetType().Name);
                    }
                    // Each child is cleaned up in its own try block, so a failure in one still
                    // lets the others and the final flags run.
                    try
                    {
                        if (this._FindFeatureFormSettings !=  null)
                        {
                            this._FindFeatureFormSettings.Dispose();
                        }
                        // Assigning null through the setter detaches this object's handler from
                        // the disposed child.
                        this.FindFeatureFormSettings = null;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Disposing of FindFeatureFormSettings: " + ex.ToHumanReadableString(), typeof(ModuleSettingsBase).Name);
                    }
                    try
                    {
                        if (this._ReportFormSettings != null)
                        {
                            this._ReportFormSettings.Dispose();
                        }
                        this.ReportFormSettings = null;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Disposing of ReportFormSettings: " + ex.ToHumanReadableString(), typeof(ModuleSettingsBase).Name);
                    }

                    // The flags are set before Disposed is raised, so handlers see IsDisposed true
                    // and IsDisposing false.
                    this._Disposed = true;
                    this._IsDisposing = false;

                    this.OnDisposed();
                }
            }   
        }

        protected virtual void OnDisposed()
        {
            if (this.Disposed != null)
            {
                this.Disposed(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDisposing()
        {
            // Guards against raising Disposing more than once, including when a subclass calls
            // this itself.
            if (this._OnDisposingRaised)
            {
                return;
            }
            if (this.Disposing != null)
            {
                this.Disposing(this, EventArgs.Empty);
            }
            this._OnDisposingRaised = true;
        }

    }
}
