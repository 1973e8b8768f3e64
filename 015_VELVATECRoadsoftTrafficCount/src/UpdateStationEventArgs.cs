/*
 * Carries one Station to handlers of the station-update delegate. The object is held by reference,
 * and a handler may replace it through the Station setter.
 */
using System;

using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    internal class UpdateStationEventArgs : EventArgs
    {
        /// <summary>
        /// private data memeber
        /// </summary>
        private Station _Station;

        /// <summary>
        /// constructor method
        /// </summary>
        /// <param name="station"></param>
        public UpdateStationEventArgs( Station station )
        {
            _Station = station;
        }


        /// <summary>
        /// properties
        /// </summary>
        public Station Station
        {
            get { return ( _Station ); }
            set
            {
                // Assigns only when the new value differs as judged by the != operator for
                // Station.
                if ( _Station != value )
                {
                    _Station = value;
                }
            }
        }
    }
}
