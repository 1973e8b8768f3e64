/*
 * Carries one StationDetailCount to handlers of the detail-update delegate. The object is held by
 * reference, and a handler may replace it through the Detail setter.
 */
using System;

using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    internal class UpdateDetailEventArgs : EventArgs
    {
        /// <summary>
        /// private data memeber
        /// </summary>
        private StationDetailCount _Detail;

        /// <summary>
        /// constructor method
        /// </summary>
        /// <param name="detail"></param>
        public UpdateDetailEventArgs( StationDetailCount detail )
        {
            _Detail = detail;
        }


        /// <summary>
        /// properties
        /// </summary>
        public StationDetailCount Detail
        {
            get { return ( _Detail ); }
            set
            {
                // Assigns only when the new value differs as judged by the != operator for
                // StationDetailCount.
                if ( _Detail != value )
                {
                    _Detail = value;
                }
            }
        }
    }
}
