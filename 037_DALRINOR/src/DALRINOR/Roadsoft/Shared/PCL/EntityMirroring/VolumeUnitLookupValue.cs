/*
 * Defines the rows of the VolumeUnit lookup table. It has six seeded units, one lookup over the
 * table shared through Values, and one named filter. A caller passes
 * FilterHelpers.FilterKeys.FilterCuFtCuYds to IsInFilter, which sends it to a predicate that
 * switches on ID cast to GlobalVolumeUnit. Undefined is created once and reused by SeedValues.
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
    [Table("VolumeUnit", "zShared", TableAttribute.InheritanceRule.Inherit, IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public sealed class VolumeUnitLookupValue : BaseLookupValue<VolumeUnitLookupValue>
    {
        #region Fields
        private static VolumeUnitLookupValue _Undefined;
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
                // The first read builds an EntityMirrorLookup over a new DBSet bound to
                // SharedDAL.OM's connection provider. Later reads return that same object.
                return _LengthUnitLookupValue ?? (_LengthUnitLookupValue = new EntityMirrorLookup<VolumeUnitLookupValue>(new DBSet<VolumeUnitLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }
        public GlobalLengthUnit Value { get { return (GlobalLengthUnit)ID; } }
        public static VolumeUnitLookupValue Undefined
        {
            // ID 0 is the unset unit, cached so that SeedValues and callers share one object.
            get { return _Undefined ?? (_Undefined = new VolumeUnitLookupValue(0, "Undefined", "N/A")); }
        }
        #endregion

        #region Constructor
        public VolumeUnitLookupValue() : base(DBSetInternal) { }
        public VolumeUnitLookupValue(int id, string description, string abbreviation) : base(DBSetInternal)
        {
            ID = id;
            Description = description;
            Abbreviation = abbreviation;
        }
        /// <summary>
        /// Does the same work as the (id, description, abbreviation) overload, with the description
        /// passed first. Both pass DBSetInternal to the base.
        /// </summary>
        public VolumeUnitLookupValue(string description, string abbreviation, int id) : base(DBSetInternal)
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
            /// <summary>
            /// Passes Undefined, CubicFeet and CubicYard, and fails Gallons, Liters and CubicMeter.
            /// Any ID without a case throws ArgumentOutOfRangeException, so seeded IDs must equal
            /// the GlobalVolumeUnit values they stand for.
            /// </summary>
            public static bool FilterCuFtCuYds(VolumeUnitLookupValue lk) => (GlobalVolumeUnit)lk.ID switch
            {
                GlobalVolumeUnit.Undefined => true,
                GlobalVolumeUnit.Gallons => false,
                GlobalVolumeUnit.Liters => false,
                GlobalVolumeUnit.CubicFeet => true,
                GlobalVolumeUnit.CubicMeter => false,
                GlobalVolumeUnit.CubicYard => true,
                _ => throw new ArgumentOutOfRangeException(),
            };

            public static class FilterKeys
            {
                /// <summary>
                /// nameof keeps the key equal to the method name that IsInFilter matches on.
                /// </summary>
                public const string FilterCuFtCuYds = nameof(FilterCuFtCuYds);
            }
        }
        #endregion

        /// <summary>
        /// Only the FilterCuFtCuYds key is handled. Any other key throws NotImplementedException
        /// instead of returning false.
        /// </summary>
        public override bool IsInFilter(string filterKey) => filterKey switch
        {
            FilterHelpers.FilterKeys.FilterCuFtCuYds => FilterHelpers.FilterCuFtCuYds(this),
            _ => throw new NotImplementedException(),
        };

        /// <summary>
        /// List order is not ID order: Cubic Meter (ID 5) comes before Cubic Yard (ID 4). A caller
        /// that needs ID order must sort the rows itself.
        /// </summary>
        public override IEnumerable<LookupValue> SeedValues()
        {
            return new List<LookupValue> {
                Undefined,
                new VolumeUnitLookupValue(1,"Gallons", "gal"),
                new VolumeUnitLookupValue(2,"Liters", "ltr"),
                new VolumeUnitLookupValue(3,"Cubic Feet", "cu ft"),
                new VolumeUnitLookupValue(5,"Cubic Meter", "cu m"),
                new VolumeUnitLookupValue(4,"Cubic Yard", "cu yds"),};
        }
        #endregion
    }
}
