/*
 * Defines two event argument types for this assembly. One carries a signal location ID and the
 * other a Signal object. Each takes its value in the constructor, and handlers can replace it
 * through the setter.
 */
using System;
using VELVATEC.Roadsoft.TrafficSignal.OM;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    internal class TrafficSignalLocationEditEventArgs : EventArgs
    {
        private int _LocationID;

        public TrafficSignalLocationEditEventArgs(int locationid)
        {
            _LocationID = locationid;
        }
        public int LocationID
        {
            get { return _LocationID; }
            set
            {
                // Assigns only when the value differs, so an unchanged value leaves the field
                // untouched.
                if (_LocationID != value)
                {
                    _LocationID = value;
                }
            }
        }
    }

    internal class UpdateTrafficSignalEventArgs:EventArgs
    {
        private Signal _Signal;

        public UpdateTrafficSignalEventArgs(Signal signal)
        {
            _Signal = signal;
        }
        public Signal Signal
        {
            get { return _Signal; }
            set 
            { 
                if(_Signal!=value)
                {
                    _Signal = value;
                }
            }
        } 
       
    }
}
