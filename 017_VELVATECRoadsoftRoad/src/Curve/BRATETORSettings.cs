/*
 * Holds the options for a curve rating run as a plain value type: two text settings, a fiscal year
 * end date and three on/off flags, each exposed through a get/set property that stores the value
 * with no checks.
 */
using System;

namespace VELVATEC.Roadsoft.Road.Curve
{
    public struct BRATETORSettings
    {
        string _InferTreatments;
        public string InferTreatments
        {
            get { return _InferTreatments; }
            set { _InferTreatments = value; }
        }

        string _RatingYear;
        public string RatingYear
        {
            get { return _RatingYear; }
            set { _RatingYear = value; }
        }

        /// <summary>
        /// As a struct, a default instance has null strings, false flags and DateTime.MinValue
        /// here, and assigning an instance copies all six values.
        /// </summary>
        DateTime _FiscalEnd;
        public DateTime FiscalEnd
        {
            get { return _FiscalEnd; }
            set { _FiscalEnd = value; }
        }

        bool _UseRounding;
        public bool UseRounding
        {
            get { return _UseRounding; }
            set { _UseRounding = value; }
        }

        bool _InitialAge;
        public bool InitialAge
        {
            get { return _InitialAge; }
            set { _InitialAge = value; }
        }

        bool _SinglePointMethod;
        public bool SinglePointMethod
        {
            get { return _SinglePointMethod; }
            set { _SinglePointMethod = value; }
        }
    }
}
