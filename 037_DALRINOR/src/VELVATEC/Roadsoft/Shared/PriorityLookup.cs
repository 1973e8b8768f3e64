using System;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// A lookup for the WO_Priority tables
    /// </summary>
    public class PriorityLookup : Lookup<PriorityLookupValue>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public  PriorityLookup() : base("SELECT Code, Description, Abbreviation FROM zlkWO_Priority ORDER BY Code ", SharedDAL.OM.ConnectionProvider) { }
    }

    /// <summary>
    /// A lookup value for the zlkWO_Priority table from the OM DB
    /// </summary>
    public class PriorityLookupValue : LookupValue
    {
        /// <summary>
        /// A constructor used in loading ths lookup
        /// </summary>
        public PriorityLookupValue() { }
        /// <summary>
        /// A constructor used in loading this lookup
        /// </summary>
        /// <param name="id">The id of the lookup value</param>
        /// <param name="desc">The description of the lookup value</param>
        /// <param name="abbreviation">The abbreviation of the lookup value</param>
        public PriorityLookupValue(int id, string desc, string abbreviation)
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
        /// Returns this same instance typed as PriorityLookupValue rather than the base
        /// LookupValue. No copy is made.
        /// </summary>
        public PriorityLookupValue Self
        {
            get { return this; }
        }
        #endregion
    }
}
