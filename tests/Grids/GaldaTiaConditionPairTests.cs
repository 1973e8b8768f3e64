using C1.Win.GaldaTia;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaConditionPairTests
    {
        [Fact]
        public void EditingAClonedFilterLeavesTheOriginalAsItWas()
        {
            var pair = new ConditionPair();
            pair.First.Operator = ConditionOperator.Equals;
            pair.First.Parameter = 5;

            ConditionPair copy = pair.Clone();
            copy.First.Operator = ConditionOperator.NotEquals;

            Assert.Equal(5, copy.First.Parameter);
            Assert.True(pair.MatchesItem(5));
        }
    }
}
