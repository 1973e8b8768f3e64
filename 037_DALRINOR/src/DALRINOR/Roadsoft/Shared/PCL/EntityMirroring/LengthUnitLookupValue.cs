/*
 * Defines the rows of the LengthUnit lookup table, with nine seeded units whose IDs run from 0 to
 * 8. Undefined, Inches, Feet and Meters are kept as cached static instances. String-keyed filters
 * choose subsets of units: a caller takes a name from FilterHelpers.FilterKeys and passes it to
 * IsInFilter, which sends it to the matching predicate. Every predicate switches on ID cast to
 * GlobalLengthUnit. Values gives one lookup over the table that all instances share.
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
    [Table("LengthUnit", "zShared", TableAttribute.InheritanceRule.Inherit, IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public sealed class LengthUnitLookupValue : BaseLookupValue<LengthUnitLookupValue>
    {
        #region Fields
        private static LengthUnitLookupValue _Undefined;
        private static LengthUnitLookupValue _Inches;
        private static LengthUnitLookupValue _Meters;
        private static LengthUnitLookupValue _Feet;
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
                return _LengthUnitLookupValue ?? (_LengthUnitLookupValue = new EntityMirrorLookup<LengthUnitLookupValue>(new DBSet<LengthUnitLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }
        /// <summary>
        /// The filters use this same cast. Each seeded ID must therefore equal the value of the
        /// GlobalLengthUnit member it stands for, or a filter will judge the row under the wrong
        /// unit.
        /// </summary>
        public GlobalLengthUnit Value { get { return (GlobalLengthUnit)ID; } }
        public static LengthUnitLookupValue Undefined
        {
            // ID 0 is the unset unit, cached so that SeedValues and callers share one object.
            get { return _Undefined ?? (_Undefined = new LengthUnitLookupValue(0, "Undefined", "N/A")); }
        }
        #endregion

        #region Constructor
        public LengthUnitLookupValue() : base(DBSetInternal) { }
        public LengthUnitLookupValue(int id, string description, string abbreviation) : base(DBSetInternal)
        {
            ID = id;
            Description = description;
            Abbreviation = abbreviation;
        }
        /// <summary>
        /// Does the same work as the (id, description, abbreviation) overload, with the description
        /// passed first. Both pass DBSetInternal to the base.
        /// </summary>
        public LengthUnitLookupValue(string description, string abbreviation, int id) : base(DBSetInternal)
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
            /// Undefined always passes, so a row with no unit chosen stays selectable. Miles,
            /// Millimeters and Kilometers are left out. Any ID without a case throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public static bool FilterYaFeInMeCe(LengthUnitLookupValue lk) => (GlobalLengthUnit)lk.ID switch
            {
                GlobalLengthUnit.Undefined => true,
                GlobalLengthUnit.Inches => true,
                GlobalLengthUnit.Feet => true,
                GlobalLengthUnit.Yards => true,
                GlobalLengthUnit.Miles => false,
                GlobalLengthUnit.Millimeters => false,
                GlobalLengthUnit.Centimeters => true,
                GlobalLengthUnit.Meters => true,
                GlobalLengthUnit.Kilometers => false,
                _ => throw new ArgumentOutOfRangeException(),
            };

            /// <summary>
            /// Same as FilterYaFeInMeCe except that Yards is also false. That leaves Undefined,
            /// Inches, Feet, Centimeters and Meters.
            /// </summary>
            public static bool FilterInFeCeMe(LengthUnitLookupValue lk) => (GlobalLengthUnit)lk.ID switch
            {
                GlobalLengthUnit.Undefined => true,
                GlobalLengthUnit.Inches => true,
                GlobalLengthUnit.Feet => true,
                GlobalLengthUnit.Yards => false,
                GlobalLengthUnit.Miles => false,
                GlobalLengthUnit.Millimeters => false,
                GlobalLengthUnit.Centimeters => true,
                GlobalLengthUnit.Meters => true,
                GlobalLengthUnit.Kilometers => false,
                _ => throw new ArgumentOutOfRangeException(),
            };

            /// <summary>
            /// Drops Meters as well, so only Undefined, Inches, Feet and Centimeters pass.
            /// </summary>
            public static bool FilterInFeCe(LengthUnitLookupValue lk) => (GlobalLengthUnit)lk.ID switch
            {
                GlobalLengthUnit.Undefined => true,
                GlobalLengthUnit.Inches => true,
                GlobalLengthUnit.Feet => true,
                GlobalLengthUnit.Yards => false,
                GlobalLengthUnit.Miles => false,
                GlobalLengthUnit.Millimeters => false,
                GlobalLengthUnit.Centimeters => true,
                GlobalLengthUnit.Meters => false,
                GlobalLengthUnit.Kilometers => false,
                _ => throw new ArgumentOutOfRangeException(),
            };

            /// <summary>
            /// For example, Feet gives true and Inches gives false. Only Undefined, Feet and Meters
            /// pass.
            /// </summary>
            public static bool FilterFeMe(LengthUnitLookupValue lk) => (GlobalLengthUnit)lk.ID switch
            {
                GlobalLengthUnit.Undefined => true,
                GlobalLengthUnit.Inches => false,
                GlobalLengthUnit.Feet => true,
                GlobalLengthUnit.Yards => false,
                GlobalLengthUnit.Miles => false,
                GlobalLengthUnit.Millimeters => false,
                GlobalLengthUnit.Centimeters => false,
                GlobalLengthUnit.Meters => true,
                GlobalLengthUnit.Kilometers => false,
                _ => throw new ArgumentOutOfRangeException(),
            };

            public static class FilterKeys
            {
                /// <summary>
                /// nameof makes each key equal to its method's name. Renaming a method therefore
                /// changes its key, and IsInFilter's cases change with it.
                /// </summary>
                public const string FilterYaFeInMeCe = nameof(FilterYaFeInMeCe),
                    FilterInFeCeMe = nameof(FilterInFeCeMe),
                    FilterInFeCe = nameof(FilterInFeCe),
                    FilterFeMe = nameof(FilterFeMe);
            }
        }
        #endregion

        /// <summary>
        /// A key with no case throws NotImplementedException instead of returning false, so callers
        /// must pass one of the FilterKeys constants.
        /// </summary>
        public override bool IsInFilter(string filterKey) => filterKey switch
        {
            FilterHelpers.FilterKeys.FilterYaFeInMeCe => FilterHelpers.FilterYaFeInMeCe(this),
            FilterHelpers.FilterKeys.FilterInFeCeMe => FilterHelpers.FilterInFeCeMe(this),
            FilterHelpers.FilterKeys.FilterInFeCe => FilterHelpers.FilterInFeCe(this),
            FilterHelpers.FilterKeys.FilterFeMe => FilterHelpers.FilterFeMe(this),
            _ => throw new NotImplementedException(),
        };

        /// <summary>
        /// Inches, Feet and Meters come from their cached properties, so the seeded rows are the
        /// same objects those properties return. Each ID from 0 to 8 is used once.
        /// </summary>
        public override IEnumerable<LookupValue> SeedValues()
        {
            return new List<LookupValue> {
                Undefined,
                Inches,
                Feet,
                new LengthUnitLookupValue(3,"Yards", "yd"),
                new LengthUnitLookupValue(4,"Miles", "mi"),
                new LengthUnitLookupValue(5,"Millimeter", "ml"),
                new LengthUnitLookupValue(6,"Centimeters", "cm"),
                Meters,
                new LengthUnitLookupValue(8,"Kilometers", "km"),
            };
        }
        /// <summary>
        /// Each of these three properties builds its instance on first read and keeps it in the
        /// matching static field.
        /// </summary>
        public static LengthUnitLookupValue Inches { get { return _Inches ?? (_Inches = new LengthUnitLookupValue(1, "Inches", "in")); } }
        public static LengthUnitLookupValue Meters { get { return _Meters ?? (_Meters = new LengthUnitLookupValue(7, "Meters", "m")); } }
        public static LengthUnitLookupValue Feet { get { return _Feet ?? (_Feet = new LengthUnitLookupValue(2, "Feet", "ft")); } }
        #endregion
    }
}
