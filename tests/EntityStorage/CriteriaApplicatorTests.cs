using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using Xunit;

namespace Tests.EntityStorage
{
	public class CriteriaApplicatorTests
	{
		public class Segment
		{
			public int Lanes { get; set; }
		}

		/// <summary>The search-and-filter control hands its builder to the applicator through the interface.</summary>
		[Fact]
		public void RangeAppliedThroughTheInterfaceFiltersTheList()
		{
			// Segment has one property, so the builder is expected to yield exactly one criteria
			// item.
			var builder = EntityCriteriaBuilder<object>.Initialize(new Segment());
			var lanes = builder.CriteriaItems.Single();
			lanes.IsEnabled = true;
			lanes.MinValue = 2;
			lanes.MaxValue = 3;

			IEntityCriteriaApplicator<object> applicator = new EntityCriteriaApplicator<object>();
			int changed = 0;
			applicator.CriteriaChanged += (s, e) => changed++;
			applicator.ApplyCriteria(builder);

			// With the range 2 to 3, the records with 1 and 4 are dropped and 3 is kept.
			// ApplyCriteria raises CriteriaChanged once.
			var kept = applicator.FilterItems(new[] { new Segment { Lanes = 1 }, new Segment { Lanes = 3 }, new Segment { Lanes = 4 } });
			Assert.Equal(1, changed);
			Assert.Equal(new[] { 3 }, kept.Select(s => s.Lanes));
		}
	}
}
