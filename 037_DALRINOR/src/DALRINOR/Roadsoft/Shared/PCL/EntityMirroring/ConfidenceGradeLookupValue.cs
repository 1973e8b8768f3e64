/*
 * Read-only lookup over the zShared.ConfidenceGrade table, holding a 1-5 grade of how confident a
 * user is in a rated value, plus an Undefined entry with ID 0. Seed rows are ordered by ID, and
 * the shared Undefined object from the base class is reused instead of being redeclared. Values
 * returns one cached EntityMirrorLookup, so every instance, including the Undefined one, queries
 * through the same lookup object.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// ReadDataOnly marks the table as data that is read rather than edited, and the extra settings
    /// and custom-field tables are turned off.
    /// </summary>
    [Table("ConfidenceGrade", "zShared", TableAttribute.InheritanceRule.None, IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    [TableInitialization(ReadDataOnly = true)]
    [Description("Confidence Grade values are a 1-5 grade of how confident you are in your rating.")]
    public sealed class ConfidenceGradeLookupValue : BaseLookupValue<ConfidenceGradeLookupValue>
    {
        #region Constants
        /// <summary>
        /// Help text for fields that take a confidence grade. Its five grades line up with seed IDs
        /// 1 through 5.
        /// </summary>
        public const string FIELD_DESCRIPTION = "Confidence in the accuracy of the associated data field.\r\n" +
            "\r\n" +
            "Confidence Grade:\r\n" +
            "\r\n" +
            "1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%.\r\n" +
            "2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%.\r\n" +
            "3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%.\r\n" +
            "4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%.\r\n" +
            "5 - All data estimated -Estimations made for all data in this category.\r\n";
        #endregion Constants

        #region Static Entities
        public static ConfidenceGradeLookupValue Undefined
        {
            get
            {
                // Returns the base class's cached Undefined instance for this type, with ID 0,
                // description "Undefined" and abbreviation "Undef".
                return UndefinedInternal;
            }
        }
        #endregion Static Entities

        #region Static Query
        /// <summary>
        /// Shared across all instances and filled the first time Values is read.
        /// </summary>
        private static EntityMirrorLookup<ConfidenceGradeLookupValue> _ConfidenceGradeLookupInternal;
        #endregion Static Query

        #region Constructors
        /// <summary>
        /// Parameterless construction is needed by the generic new() constraint; it binds to the
        /// per-type static DBSet.
        /// </summary>
        public ConfidenceGradeLookupValue() : base(DBSetInternal) { }

        /// <summary>
        /// Both overloads set the same three fields; only the parameter order differs.
        /// </summary>
        public ConfidenceGradeLookupValue(string description, string abbreviation, int id) : base(DBSetInternal)
        {
            Description = description;
            Abbreviation = abbreviation;
            ID = id;
        }
        /// <summary>
        /// Add constructor with ID first to distinguish itself from constructors with
        /// both as strings
        /// </summary>
        /// <param name="id"></param>
        /// <param name="description"></param>
        /// <param name="abbreviation"></param>
        public ConfidenceGradeLookupValue(int id, string description, string abbreviation) : base(DBSetInternal)
        {
            Description = description;
            Abbreviation = abbreviation;
            ID = id;
        }

        #endregion

        #region Base Lookup Overrides
        public override string DefaultOrder(LookupValue lv, System.ComponentModel.ListSortDirection sortOrder)
        {
            // Sorts by ID rather than by text, so "1 - Highly Reliable" stays ahead of "5 - All
            // Data Estimated" whichever way the descriptions would sort alphabetically.
            return LookupValue.OrderHelper.OrderByID(lv, sortOrder);
        }

        public override IEnumerable<LookupValue> SeedValues()
        {
            // Six rows: Undefined (ID 0) followed by grades 1-5. Abbreviations run from "High" for
            // grade 1 down to "Low" for grade 5.
            return new List<LookupValue>
            {
                UndefinedInternal,
                new ConfidenceGradeLookupValue("1 - Highly Reliable (+/-2%)", "High",  1),
                new ConfidenceGradeLookupValue("2 - Reliable (+/-10%)",       "ModHigh",  2),
                new ConfidenceGradeLookupValue("3 - Uncertain (+/-25%)",      "Mod",  3),
                new ConfidenceGradeLookupValue("4 - Very Uncertain (+/-40%)", "ModLow",  4),
                new ConfidenceGradeLookupValue("5 - All Data Estimated",      "Low",  5)
            };
        }
        #endregion

        #region Values override
        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            // This DBSet is built from the connection provider alone, separate from DBSetInternal,
            // and the lookup is cached after the first read.
            get
            {
                // we want static query, but this system requires an instance of a value
                //
                return _ConfidenceGradeLookupInternal ?? (_ConfidenceGradeLookupInternal = new EntityMirrorLookup<ConfidenceGradeLookupValue>(new DBSet<ConfidenceGradeLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }
        #endregion
    }
}
