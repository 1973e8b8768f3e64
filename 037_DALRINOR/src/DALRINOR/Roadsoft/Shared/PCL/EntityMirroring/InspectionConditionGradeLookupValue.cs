/*
 * Defines the inspection condition-grade lookup, which maps to table "ConditionGrade" in schema
 * "zShared". The lookup holds grades 1 through 5 plus Undefined. All instances share one lookup
 * object, built lazily over a DBSet that reads through the shared connection provider. SeedValues
 * supplies the six starting rows, and DefaultOrder sorts by ID. Two constructors take the same
 * three values in different argument orders.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Properties;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
	[Table("ConditionGrade", "zShared", TableAttribute.InheritanceRule.None, IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
	public sealed class InspectionConditionGradeLookupValue : BaseLookupValue<InspectionConditionGradeLookupValue>
	{
        /// <summary>
        /// The rating scale text is repeated word for word in LATEST_FIELD_DESCRIPTION; only the
        /// opening sentence differs, so edits to the scale must be made in both constants.
        /// </summary>
        public const string FIELD_DESCRIPTION = @"Asset condition rating based on quantitative measures (example: 5% of the asset needs minor maintenance).

Condition Rating:
1 - New or Excellent - Requires normal maintenance
2 - Minor Deterioration - Requires minor maintenance (5%)
3 - Moderate deterioration - Requires significant maintenance (10 -20%)
4 - Significant deterioration - Requires significant renewal/upgrade (20 -40%)
5 - Unserviceable - Over 50% of the asset requires replacement
";

        public const string LATEST_FIELD_DESCRIPTION = @"Receives value from the latest asset inspection record. 

Condition Rating:
1 - New or Excellent - Requires normal maintenance
2 - Minor Deterioration - Requires minor maintenance (5%)
3 - Moderate deterioration - Requires significant maintenance (10 -20%)
4 - Significant deterioration - Requires significant renewal/upgrade (20 -40%)
5 - Unserviceable - Over 50% of the asset requires replacement
";
		[Browsable(false)]
		public override IEnhancedLookup<EnhancedLookupValue> Values
		{
			// The lookup is built on the first read and kept in a static field, so every instance
			// returns the same object and the DBSet is created only once.
			get { return _InspectionConditionGradeLookupValue ?? (_InspectionConditionGradeLookupValue = new EntityMirrorLookup<InspectionConditionGradeLookupValue>(new DBSet<InspectionConditionGradeLookupValue>(SharedDAL.OM.ConnectionProvider))); }
		}
        private static IEnhancedLookup<EnhancedLookupValue> _InspectionConditionGradeLookupValue;

		public InspectionConditionGradeLookupValue() : base(DBSetInternal)
		{
        }

		/// <summary>
		/// Argument order here is (description, abbreviation, id), which SeedValues uses; the next
		/// overload takes id first, and the differing parameter types keep the two apart.
		/// </summary>
		public InspectionConditionGradeLookupValue(string description, string abbreviation, int id) : base(DBSetInternal)
		{
            Description = description;
			Abbreviation = abbreviation;
			ID = id;
        }

		public InspectionConditionGradeLookupValue(int id, string description, string abbreviation) : base(DBSetInternal)
		{
			Description = description;
			Abbreviation = abbreviation;
			ID = id;
		}

		public static	InspectionConditionGradeLookupValue Undefined { get; } = UndefinedInternal;

		public override string DefaultOrder(LookupValue lv, ListSortDirection sortOrder)
		{
			// Sorting goes by the numeric ID rather than the text, so grades come out in rating
			// order, 1 to 5, ascending.
			return OrderHelper.OrderByID(lv, sortOrder);
		}

		public override IEnumerable<LookupValue> SeedValues()
		{
			// Undefined comes first; in each graded row the ID matches the leading digit of its
			// description and abbreviation, e.g. ID 3 pairs with "3-Moderate Deterioration" and
			// "3-Mod".
			return new List<LookupValue> { Undefined,
				new InspectionConditionGradeLookupValue("1-New or Excellent","1-New/Ex",1),
				new InspectionConditionGradeLookupValue("2-Minor Deterioration","2-Minor",2),
				new InspectionConditionGradeLookupValue("3-Moderate Deterioration","3-Mod",3),
				new InspectionConditionGradeLookupValue("4-Significant Deterioration","4-Signif",4),
				new InspectionConditionGradeLookupValue("5-Unserviceable","5-Unserv",5)
			};
		}

	}
}
