using System;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// A lookup for the zlkWO_Status table
    /// </summary>
    public class StatusLookup : Lookup<StatusLookupValue>
    {
        /// <summary>
        /// The Default Constructor
        /// </summary>
        public StatusLookup() : base("SELECT Code, Description, Abbreviation FROM zlkWO_Status ORDER BY Code ", SharedDAL.OM.ConnectionProvider) { }

        /// <summary>
        /// A lookup enumeration for the Status Lookup, based of of the WO_Status lookup code
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// The Open Status Code
            /// </summary>
            Open = 0,
            /// <summary>
            /// The OnHold Status Code
            /// </summary>
            OnHold = 1,
            /// <summary>
            /// The Complete Status Code
            /// </summary>
            Complete = 2
        }
    }

    /// <summary>
    /// A lookup value for the zlkWO_Status table, looked up from the OM DB
    /// </summary>
    public class StatusLookupValue : LookupValue
    {
        /// <summary>
        /// A constructor for loading - Do not use for general purposes
        /// </summary>
        public StatusLookupValue() { }
        /// <summary>
        /// A constructor used in loading
        /// </summary>
        /// <param name="id">The id of the lookup value</param>
        /// <param name="desc">The description of the lookup value</param>
        /// <param name="abbreviation">The abbreviation of the lookup value</param>
        public StatusLookupValue(int id, string desc, string abbreviation)
            : base(id, desc)
        {
            // _Abbreviation is readonly and set only here, so an instance made by the
            // parameterless constructor keeps a null Abbreviation.
            _Abbreviation = abbreviation;
        }

        private  readonly string _Abbreviation;
        /// <summary>
        /// Get - The abbreviation of the lookup value
        /// </summary>
        public string Abbreviation
        {
            [DebuggerStepThrough]
            get { return _Abbreviation; }
        }

        #region Convert Methods
        /// <summary>
        /// Returns this same instance typed as StatusLookupValue rather than the base LookupValue.
        /// No copy is made. The Status enum values 0, 1 and 2 are meant to match Code values in
        /// zlkWO_Status, so keep them in step.
        /// </summary>
        public StatusLookupValue Self
        {
            get { return this; }
        }
        #endregion
    }
}
