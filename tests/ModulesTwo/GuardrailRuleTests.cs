using System.Collections.Generic;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Guardrail;
using Xunit;

namespace Tests.ModulesTwo
{
	public class GuardrailRuleTests
	{
		// A guardrail filter on route and milepoint ranges ("PR~from~to") picks guardrails by their reference
		// route and the milepoint where they end, from the start of a range up to (not at) its end; the ranges
		// are joined with OR inside one group.
		[Fact]
		public void RouteRangeCriteriaMatchGuardrailEnds()
		{
			var field = new FilterField("PRMP", "GRAIL", "Route and milepoint", FilterFieldType.Value, FilterFieldFormat.Decimal, 1,
				false, true, "=", "Location", "", false);
			var criteria = new GuardrailFilterCriteria(field, "=", new List<string> { "1234~0.5~2.25", "99~1~3" }, new List<string> { "a", "b" }, 1);
			Assert.Equal("(GRAIL.RefPRNo=1234 AND GRAIL.RefEndMP >= 0.5 AND GRAIL.RefEndMP < 2.25 OR (GRAIL.RefPRNo=99 AND GRAIL.RefEndMP >= 1 AND GRAIL.RefEndMP < 3))",
				criteria.SqlWhereString);
		}
	}
}
