/*
 * Holds one speed in km/h, mph and knots. Whichever setter is used stores that value and
 * recalculates the other two, so all three always describe the same speed. Equality and hashing
 * use only the mph value.
 */
using System;
using System.Diagnostics;

namespace DALRINOR.GPS
{
    public class Speed
    {
        #region Private Variable Declarations
        private Double _Knots;
        private Double _MPH;
        private Double _KMH;
        #endregion

        public Speed()
        {
        }

        #region Public Properties
        public Double KMH 
        {
            [DebuggerStepThrough]
            get { return _KMH; }
            set
            {
                // Assigning the same value does not recalculate anything. For example, 100 km/h
                // gives about 62.14 mph and 54.00 knots.
                if (_KMH != value)
                {
                    // Treat this as the driver setter;
                    //  do conversion from here to others.
                    _KMH = value;
                    _MPH = _KMH * 0.621371192;
                    _Knots = _KMH * 0.539956803;
                }
            }
        }
        public Double Knots 
        {
            [DebuggerStepThrough]
            get { return _Knots; }
            set
            {
                // For example, 10 knots gives about 11.51 mph and exactly 18.52 km/h.
                if (_Knots != value)
                {
                    // Treat this as the driver setter;
                    //  do conversion from here to others.
                    _Knots = value;
                    _MPH = _Knots * 1.15077945;
                    _KMH = _Knots * 1.852;
                }
            }
        }
        public Double MPH 
        {
            [DebuggerStepThrough]
            get { return _MPH; }
            set
            {
                // For example, 60 mph gives about 96.56 km/h and 52.14 knots.
                if (_MPH != value)
                {
                    // Treat this as the driver setter;
                    //  do conversion from here to others.
                    _MPH = value;
                    _KMH = _MPH * 1.609344;
                    _Knots = _MPH * 0.868976242;
                }
            }
        }
        #endregion // Public Properties

        #region Public Methods
        public override bool Equals(object obj)
        {
            return Equals(obj as Speed);
        }
        public bool Equals(Speed other)
        {
            if (null == (object)other)
                return false;
            // This is an exact double comparison, so setting KMH to 1.609344 gives about
            // 0.9999999996 mph, which does not equal a Speed whose MPH was set to 1.
            return _MPH.Equals(other._MPH);
        }

        [DebuggerStepThrough]
        public static bool operator ==(Speed lhs, Speed rhs)
        {
            if (Object.ReferenceEquals(lhs, null))
                return Object.ReferenceEquals(rhs, null);
            return lhs.Equals(rhs);
        }

        [DebuggerStepThrough]
        public static bool operator !=(Speed lhs, Speed rhs)
        {
            return !(lhs == rhs);
        }

        [DebuggerStepThrough]
        public override int GetHashCode()
        {
            // Hashing on the same field as Equals keeps equal speeds in the same hash bucket.
            return _MPH.GetHashCode();
        }

        [DebuggerStepThrough]
        public override string ToString()
        {
            // Writes each unit on its own line with two decimals, as in "MPH: 62.14".
            return String.Format("MPH: {0:0.00}{3}KM/H:{1:0.00}{3}Knots:{2:0.00}", this.MPH, this.KMH, this.Knots, Environment.NewLine);
        }

        #endregion
    }
}
