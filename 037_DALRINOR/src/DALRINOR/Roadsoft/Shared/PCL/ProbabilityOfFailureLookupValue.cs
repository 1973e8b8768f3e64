/*
 * Defines the five-level probability-of-failure lookup as a persistent lookup value type, built
 * the same way as the consequence-of-failure lookup. Rows are read through a lazily built lookup
 * shared by the whole type, ordered by ID, and seeded with Undefined plus IDs 1 to 5. Two help
 * texts are kept: one for the plain field and one for a field whose value comes from the latest
 * asset inspection record. Seed descriptions are built from ProbabilityOfFailure enum member
 * names.
 */
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity.Storage;
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [Table("ProbabilityOfFailure", "zShared", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public sealed class ProbabilityOfFailureLookupValue : BaseLookupValue<ProbabilityOfFailureLookupValue>
    {
        /// <summary>
        /// Null until Values is first read; after that it holds the one lookup shared by all
        /// instances.
        /// </summary>
        private static IEnhancedLookup<EnhancedLookupValue> _ProbabilityOfFailureLookupValue;

        /// <summary>
        /// The scale numbers in this text correspond to the seeded IDs 1 to 5.
        /// </summary>
        public const string FIELD_DESCRIPTION =
@"A determination based on factors such as asset age, condition of asset, failure history, historical knowledge, experiences with that type of asset, and knowledge regarding how that type of asset is likely to fail.

Probability of Failure

1 - Improbable - Asset use loss in over 20 years
2 - Remote - Asset use loss within 10-20 years
3 - Occasional - Asset use loss within 6-10 years
4 - Probably - Asset use loss within 3-5 years
5 - Imminent - Asset use loss within 2 years
";

        /// <summary>
        /// Same scale as FIELD_DESCRIPTION, with a lead sentence for fields filled from the latest
        /// inspection record.
        /// </summary>
        public const string LATEST_FIELD_DESCRIPTION =
@"Receives value from the latest asset inspection record. 

Probability of Failure:

1 - Improbable - Asset use loss in over 20 years
2 - Remote - Asset use loss within 10-20 years
3 - Occasional - Asset use loss within 6-10 years
4 - Probably - Asset use loss within 3-5 years
5 - Imminent - Asset use loss within 2 years
";

        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            get
            {
                // Built once, on first read, over a DBSet on SharedDAL.OM.ConnectionProvider, and
                // reused by every instance.
                return _ProbabilityOfFailureLookupValue ?? (_ProbabilityOfFailureLookupValue = new EntityMirrorLookup<ProbabilityOfFailureLookupValue>(new DALRINOR.Entity.Storage.DBSet<ProbabilityOfFailureLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }
               
        public override string DefaultOrder(LookupValue lv, ListSortDirection sortOrder)
        {
            // Sorting by ID keeps the scale in its 1 to 5 order rather than alphabetical order.
            return LookupValue.OrderHelper.OrderByID(lv, sortOrder);
        }

        /// <summary>
        /// The parameter order here is description, abbreviation, id, while the next overload takes
        /// id first; both set the same three values after the base receives DBSetInternal.
        /// </summary>
        public ProbabilityOfFailureLookupValue(string description, string abbreviation, int id)
            : base(DBSetInternal)
        {
            ID = id;
            this.Description = description;
            this.Abbreviation = abbreviation;
        }

        public ProbabilityOfFailureLookupValue(int id, string description, string abbreviation)
            : base(DBSetInternal)
        {
            ID = id;
            this.Description = description;
            this.Abbreviation = abbreviation;
        }

        public ProbabilityOfFailureLookupValue()
            : base(DBSetInternal)
        {
        }

        [Browsable(false)]
        public static ProbabilityOfFailureLookupValue Undefined
        {
            // Returns the base class's UndefinedInternal, which SeedValues lists first.
            get { return UndefinedInternal; }
        }

        /// <summary>
        /// This table has a no-identity key so we must explicitly give IDs corresponding to the
        /// row number to match the current state. If user defined options become necessary then
        /// this table can be extended to a BaseLookup basic type, then we should check the table
        /// for a count of zero manually ourselves and insert seeds if that particular hack is
        /// still necessary.
        /// </summary>
        /// <returns></returns>
		public override IEnumerable<LookupValue> SeedValues()
		{
			// Descriptions come from enum names via ToString, so renaming an enum member changes
			// the seeded text; for example, ID 4 becomes "4 - Probable" with abbreviation
			// "4-Prob".
			return new List<LookupValue>()
					{
						Undefined,
						new ProbabilityOfFailureLookupValue()
						{
							ID = 1,
							Description = string.Format("1 - {0}", ProbabilityOfFailure.Improbable.ToString()),
							Abbreviation = "1-Improb"
						},
						new ProbabilityOfFailureLookupValue()
						{
							ID = 2,
							Description = string.Format("2 - {0}", ProbabilityOfFailure.Remote.ToString()),
							Abbreviation = "2-Remote"
						},
						new ProbabilityOfFailureLookupValue()
						{
							ID = 3,
							Description = string.Format("3 - {0}", ProbabilityOfFailure.Occasional.ToString()),
							Abbreviation = "3-Occas"
						},
						new ProbabilityOfFailureLookupValue()
						{
							ID = 4,
							Description = string.Format("4 - {0}", ProbabilityOfFailure.Probable.ToString()),
							Abbreviation = "4-Prob"
						},
						new ProbabilityOfFailureLookupValue()
						{
							ID = 5,
							Description = string.Format("5 - {0}", ProbabilityOfFailure.Imminent.ToString()),
							Abbreviation = "5-Immin"
						}

					};
		}
    }
}
