/*
 * Defines the rows of the TimeUnit lookup table. SeedValues supplies nine rows with IDs from 0
 * (Undefined) to 8 (Decade), ordered from the shortest span to the longest. Values gives one
 * lookup over the table that every instance shares, read through SharedDAL.OM's connection
 * provider. Undefined is created once and reused, so it is the same object whether it is reached
 * through the property or through SeedValues.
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
    [Table("TimeUnit", "zShared", TableAttribute.InheritanceRule.Inherit, IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public sealed class TimeUnitLookupValue : BaseLookupValue<TimeUnitLookupValue>
    {
        #region Fields
        private static TimeUnitLookupValue _Undefined;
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
                // that same object, so the connection provider in place at that first read is
                // kept.
                return _LengthUnitLookupValue ?? (_LengthUnitLookupValue = new EntityMirrorLookup<TimeUnitLookupValue>(new DBSet<TimeUnitLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }
        public GlobalLengthUnit Value { get { return (GlobalLengthUnit)ID; } }
        public static TimeUnitLookupValue Undefined
        {
            // ID 0 is the unset unit, cached so that SeedValues and callers share one object.
            get { return _Undefined ?? (_Undefined = new TimeUnitLookupValue(0, "Undefined", "N/A")); }
        }
        #endregion

        #region Constructor
        public TimeUnitLookupValue() : base(DBSetInternal) { }
        public TimeUnitLookupValue(int id, string description, string abbreviation) : base(DBSetInternal)
        {
            ID = id;
            Description = description;
            Abbreviation = abbreviation;
        }
        /// <summary>
        /// Does the same work as the (id, description, abbreviation) overload, with the description
        /// passed first. Both pass DBSetInternal to the base.
        /// </summary>
        public TimeUnitLookupValue(string description, string abbreviation, int id) : base(DBSetInternal)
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
            public static bool FilterCuFtCuYds(TimeUnitLookupValue lk)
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
        /// Only Undefined carries an abbreviation. Rows 1 to 8 are built new on each call, and IDs
        /// rise in list order, with Second as 1 and Decade as 8.
        /// </summary>
        public override IEnumerable<LookupValue> SeedValues()
        {
            return new List<LookupValue> {
                Undefined,
                new TimeUnitLookupValue(1,"Second", ""),
                new TimeUnitLookupValue(2,"Minute", ""),
                new TimeUnitLookupValue(3,"Hour", ""),
                new TimeUnitLookupValue(4,"Day", ""),
                new TimeUnitLookupValue(5,"Week", ""),
                new TimeUnitLookupValue(6,"Month", ""),
                new TimeUnitLookupValue(7,"Year", ""),
                new TimeUnitLookupValue(8,"Decade", ""),
            };
        }
        #endregion
    }
}
