using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.Collections.Generic;
using System.ComponentModel;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Surface type entity model
    /// </summary>
    [DisplayName("Surface Type")]
    [Table("UtilitySurfaceType", "zShared", IncludeCustomFieldsTable = false, IncludeSettingsTable = false)]
    public sealed class UtilitySurfaceType : SurfaceTypeBase<UtilitySurfaceType>
    {
        #region Lookup property
        /// <summary>
        /// Shared by all instances and built lazily on first read of Values.
        /// </summary>
        private static EntityMirrorLookup<UtilitySurfaceType> _UtilitySurfaceType;
        /// <summary>
        /// The standard lookup class for this entity which is the default context when binding or providing keys for UI business logic
        /// </summary>
        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            get
            {
                // Without a lock, two threads reading first at once may each build a lookup, and
                // the last one assigned is kept.
                if (_UtilitySurfaceType == null)
                {
                    _UtilitySurfaceType = new EntityMirrorLookup<UtilitySurfaceType>(new DBSet<UtilitySurfaceType>(SharedDAL.OM.ConnectionProvider));
                    // The base class is hooked to the same instance that Values returns.
                    base.LookupHookup = _UtilitySurfaceType;
                }

                return _UtilitySurfaceType;
            }
        }
        #endregion


        /// <summary>
        /// Empty constructor required for database operations
        /// </summary>
        public UtilitySurfaceType() : base(DBSetInternal) { }

        /// <summary>
        /// Constructor for Seed method
        /// </summary>
        /// <param name="id">unique lookup value id that represents the lookup value</param>
        /// <param name="description">lookup description</param>
        /// <param name="abbreviation">lookup abbreviation</param>
        public UtilitySurfaceType(int id, string description, string abbreviation)
            : base(DBSetInternal)
        {
            this.ID = id;
            this.Description = description;
            this.Abbreviation = abbreviation;
        }

        /// <summary>
        /// Represents an undefined type
        /// </summary>
        public static UtilitySurfaceType Undefined { get { return BaseLookupValue<UtilitySurfaceType>.UndefinedInternal; } }


        /// <summary>
        /// Initial system lookup values
        /// </summary>
        public override IEnumerable<LookupValue> SeedValues()
        {

            var result = new List<LookupValue>();
            // Base seeds come first, so any value the base supplies keeps its place ahead of IDs 1
            // to 5.
            result.AddRange(base.SeedValues());

            // These IDs are stored keys, so changing one breaks rows that already refer to it.
            result.Add(new UtilitySurfaceType(1, "Unimproved Earth", "UnEarth"));
            result.Add(new UtilitySurfaceType(2, "Concrete", "Concr"));
            result.Add(new UtilitySurfaceType(3, "Asphalt", "Asph"));
            result.Add(new UtilitySurfaceType(4, "Water", "Water"));
            result.Add(new UtilitySurfaceType(5, "Structure", "Struc"));

            return result;
        }


    }
}
