/*
 * Holds per-slave photolog settings in a serializable map keyed by slave info. Any property change
 * on a stored slave settings object is raised again here as a "SlaveSettings" change. Handlers are
 * attached on add and after deserialization, and detached on remove and dispose.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using Microsoft.SqlServer.MessageBox;
using System.ComponentModel;
using System.Collections.ObjectModel;
using DALRINOR.Common.DB.PCL;
using System;
using System.Threading;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.Plugins.Properties;
using VELVATEC.Roadsoft.Shared;
using System.Data.Common;
using DALRINOR.Entity.Storage.TSQL;


namespace VELVATEC.Roadsoft.Core.Plugins
{
    [Serializable]
    public class PhotologMasterModuleSettings : ModuleSettingsBase
    {
        private Dictionary<PhotologSlaveModuleInfo, PhotologSlaveSettings> _SlaveSettings;

        #region Constructors
        public PhotologMasterModuleSettings() : base()
        { 
            _SlaveSettings = new Dictionary<PhotologSlaveModuleInfo, PhotologSlaveSettings>();
        }

        /// <summary>
        /// Dictionary fills its entries only in OnDeserialization, so calling it here first lets
        /// the keys be enumerated to reattach each change handler.
        /// </summary>
        [OnDeserialized]
        private void OnDeserializedReHook(StreamingContext contextIsUseless)
        {
            _SlaveSettings.OnDeserialization(contextIsUseless);
            foreach (PhotologSlaveModuleInfo info in _SlaveSettings.Keys)
            {
                this._SlaveSettings[info].PropertyChanged += slaveSettings_PropertyChanged;
            }
        }
        #endregion Constructors

        private void slaveSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("SlaveSettings");
        }

        /// <summary>
        /// An unknown info is ignored, and no change notification is raised for it.
        /// </summary>
        public void RemoveSlaveSettings(PhotologSlaveModuleInfo moduleInfo)
        {
            if (_SlaveSettings.ContainsKey(moduleInfo))
            {
                _SlaveSettings[moduleInfo].PropertyChanged -= slaveSettings_PropertyChanged;
                _SlaveSettings.Remove(moduleInfo);
                this.OnPropertyChanged("SlaveSettings");
            }
        }


        #region Properties
        /// <summary>
        /// Each call wraps the live dictionary in a new read-only view, so later adds and removes
        /// show through while callers cannot modify it.
        /// </summary>
        public ReadOnlyDictionary<PhotologSlaveModuleInfo, PhotologSlaveSettings> SlaveSettings
        {
            get
            {
                return new ReadOnlyDictionary<PhotologSlaveModuleInfo, PhotologSlaveSettings>(this._SlaveSettings);
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Dictionary.Add throws ArgumentException when the info is already a key;
        /// RegisterSlaveModuleSettings checks for this first.
        /// </summary>
        public void AddSlaveSettings(PhotologSlaveModuleInfo moduleI, PhotologSlaveSettings settings)
        {
            settings.PropertyChanged += slaveSettings_PropertyChanged;
            this._SlaveSettings.Add(moduleI, settings);
            this.OnPropertyChanged("SlaveSettings");
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A second or concurrent dispose returns here and skips base.Dispose too.
                if (this.IsDisposed == true || this.IsDisposing == true) return;
                // CompareExchange sets the lock object only while it is still null, so every
                // thread locks the same instance.
                Interlocked.CompareExchange(ref this._DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    this.IsDisposing = true;
                    this.OnDisposing();

                    foreach (PhotologSlaveModuleInfo info in _SlaveSettings.Keys)
                    {
                        this._SlaveSettings[info].PropertyChanged -= slaveSettings_PropertyChanged;
                    }

                    this.IsDisposing = false;
                }
            }
            base.Dispose(disposing);
        }
        #endregion Methods
    }
}
