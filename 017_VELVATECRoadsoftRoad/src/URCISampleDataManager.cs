/*
 * Tracks the URCI sample currently shown, together with its view manager, and turns sample changes
 * into events. Setting CurrentSample moves the PropertyChanged subscription from the old sample to
 * the new one and loads the new sample's data if needed. It then raises PropertyChanged and
 * SampleSelectionChanged. Later property changes on the sample are forwarded as SampleDataChanged.
 */
using System;                           // EventArgs, EventHandlder
using System.ComponentModel;            // INotifyPropertyChanged
using System.Runtime.CompilerServices;  // For the [CallerMemberName] attribute

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    public class URCISampleDataManager : INotifyPropertyChanged
    {
        private URCISample _CurrentSample;
        private ViewManager _ViewManager;

        #region --- constructors ---
        public URCISampleDataManager(ViewManager viewManager, URCISample sample)
        {
            _ViewManager = viewManager;
            CurrentSample = sample;
        }
        #endregion --- constructors ---

        #region --- properties ---
        public URCISample CurrentSample
        {
            get
            {
                return _CurrentSample;
            }
            set
            {
                // Assigning the sample that is already current does nothing and raises no events.
                if ( _CurrentSample != value )
                {
                    if ( _CurrentSample != null )
                        _CurrentSample.PropertyChanged -= new PropertyChangedEventHandler(_CurrentSample_PropertyChanged);

                    _CurrentSample = value;

                    // A null value throws here, after the old sample has already been unhooked and
                    // replaced.
                    if ( _CurrentSample.DataLoaded == false )
                        _CurrentSample.Load();

                    OnPropertyChanged("CurrentSample");
                    OnSampleSelectionChanged();

                    // The subscription is made last, so changes raised during Load or by the
                    // notifications above are not forwarded as SampleDataChanged.
                    _CurrentSample.PropertyChanged += new PropertyChangedEventHandler(_CurrentSample_PropertyChanged);
                }
            }
        }

        public bool JurisdictionIsRenteno
        {
            get
            {
                return _ViewManager.CurrentFrameworkIsRenteno;
            }
        }

        public ViewManager ViewManager
        {
            get
            {
                return _ViewManager;
            }
        }
        #endregion --- properties ---

        #region --- events ---

        public event EventHandler SampleSelectionChanged;

        private void OnSampleSelectionChanged()
        {
            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            EventHandler handler = SampleSelectionChanged;
            if ( handler != null )
                handler(this, EventArgs.Empty);
        }

        public event EventHandler SampleDataChanged;

        private void OnSampleDataChanged()
        {
            EventHandler handler = SampleDataChanged;
            if ( handler != null )
                handler(this, EventArgs.Empty);
        }

        private void _CurrentSample_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSampleDataChanged();
        }
        #endregion --- events ---

        #region --- INotifyPropertyChanged Members ---

        /// <summary>
        /// Keeps the event's backing field, and with it the subscribers, out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if ( handler != null )
                handler(this, new PropertyChangedEventArgs(propertyName));
        }


        #endregion
    }
}
