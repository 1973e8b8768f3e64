/*
 * Defines the rows of the CapacityUnit lookup table. SeedValues supplies three starting rows with
 * IDs 0 to 2: Undefined, acre-feet and acre-inch. Values gives one lookup over the table that
 * every instance shares, read through SharedDAL.OM's connection provider. Undefined is created
 * once and reused, so SeedValues and other callers get the same object.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    [Table("CapacityUnit", "zShared", TableAttribute.InheritanceRule.Inherit, IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public sealed class CapacityUnitLookupValue : BaseLookupValue<CapacityUnitLookupValue>
    {
        #region Fields
        private static CapacityUnitLookupValue _Undefined;
        /// <summary>
        /// Static, so every instance shares it; it stays null until Values is first read.
        /// </summary>
        private static IEnhancedLookup<EnhancedLookupValue> _LengthUnitLookupValue = null;
        #endregion

        #region Properties
        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            get
            {
                // The first read builds an EntityMirrorLookup over a new DBSet. Later reads return
                // that same object, so the connection provider in place at that first read is the
                // one kept.
                return _LengthUnitLookupValue ?? (_LengthUnitLookupValue = new EntityMirrorLookup<CapacityUnitLookupValue>(new DBSet<CapacityUnitLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }
        public GlobalLengthUnit Value { get { return (GlobalLengthUnit)ID; } }
        public static CapacityUnitLookupValue Undefined
        {
            // ID 0 is the unset unit. Because it is cached, SeedValues puts this exact instance
            // first in its list rather than a fresh copy.
            get { return _Undefined ?? (_Undefined = new CapacityUnitLookupValue(0, "Undefined", "N/A")); }
        }
        #endregion

        #region Constructor
        public CapacityUnitLookupValue() : base(DBSetInternal) { }
        public CapacityUnitLookupValue(int id, string description, string abbreviation) : base(DBSetInternal)
        {
            ID = id;
            Description = description;
            Abbreviation = abbreviation;
        }
        /// <summary>
        /// Does the same work as the (id, description, abbreviation) overload, with the description
        /// passed first. Both set ID, Description and Abbreviation and pass DBSetInternal to the
        /// base.
        /// </summary>
        public CapacityUnitLookupValue(string description, string abbreviation, int id) : base(DBSetInternal)
        {
            Description = description;
            Abbreviation = abbreviation;
            ID = id;
        }
        #endregion

        #region Methods
        #region FilterHelpers
        public static class FilterHelpers
        {
            public static bool FilterCuFtCuYds(CapacityUnitLookupValue lk)
            {
                throw new ArgumentOutOfRangeException();
            }
        }
        #endregion

        public override bool IsInFilter(string filterKey)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Undefined comes from the cached property, and the other two rows are built new on every
        /// call.
        /// </summary>
        public override IEnumerable<LookupValue> SeedValues()
        {
            return new List<LookupValue> {
                Undefined,
                new CapacityUnitLookupValue(1,"Acre-feet", "ac-ft"),
                new CapacityUnitLookupValue(2,"Acre-inch", "ac-in"),
            };
        }
        #endregion
    }
}
