using System;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// A lookup for the zlk_VolumeUnits
    /// </summary>
    public class VolumeUnitsLookup : Lookup<VolumeUnitLookupValue>
    {
        /// <summary>
        /// A default constructor
        /// </summary>
        public  VolumeUnitsLookup() : base("SELECT Code, Description, Abbreviation FROM zlk_VolumeUnits ORDER BY Code ", SharedDAL.OM.ConnectionProvider) { }
    }

    /// <summary>
    /// A lookup value for the zlk_VolumeUnits table, from the OM database
    /// </summary>
    public class VolumeUnitLookupValue : LookupValue
    {
        #region Members

        readonly string _Abbreviation;
        /// <summary>
        /// Built once on first read and shared: every caller gets the same instance, with id 0,
        /// description Undefined and abbreviation N/A.
        /// </summary>
        private static VolumeUnitLookupValue _Undefined;

        #endregion

        #region Static Methods and Properties

        /// <summary>
        /// Gets an Undefined Unittype
        /// </summary>
        public static VolumeUnitLookupValue Undefined
        {
            get { return _Undefined ?? (_Undefined = new VolumeUnitLookupValue(0, "Undefined", "N/A")); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// A constructor for loading - Do not use for general purposes
        /// </summary>
        public VolumeUnitLookupValue() { }

        /// <summary>
        /// A constructor used in loading
        /// </summary>
        /// <param name="id">The id of the lookup value</param>
        /// <param name="desc">The description of the lookup value</param>
        public VolumeUnitLookupValue(int id, string desc) : base(id, desc) { }

        /// <summary>
        /// A constructor used in loading
        /// </summary>
        /// <param name="id">The id of the lookup value</param>
        /// <param name="desc">The description of the lookup value</param>
        /// <param name="abbreviation">The abbreviation of the lookup value</param>
        public VolumeUnitLookupValue(int id, string desc, string abbreviation)
            : base(id, desc)
        {
            // Only this constructor sets _Abbreviation. The parameterless and two-argument
            // constructors leave Abbreviation null.
            _Abbreviation = abbreviation;
        }

        #endregion

        #region Public Properties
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
        /// Gets the instance as this type
        /// </summary>
        public VolumeUnitLookupValue Self
        {
            // Returns this same instance typed as VolumeUnitLookupValue. No copy is made.
            get { return this; }
        }
        #endregion

        #endregion
    }
}
