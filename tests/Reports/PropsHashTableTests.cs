using C1.Win.BeldaTor;
using Xunit;

namespace Tests.Reports
{
    public class PropsHashTableTests
    {
        [Fact]
        public void DeletingAKeyKeepsTheFollowingOnes()
        {
            var table = new PropsHashTable<string>();
            table.SetPropValue(3, "a");
            table.SetPropValue(5, "b");
            table.SetPropValue(7, "c");
            // Deleting the middle key shifts the ones after it, so the index of 7 is looked up
            // again rather than assumed.
            table.DeletePropValue(5);
            Assert.Equal(new[] { 3, 7 }, table.Keys);
            Assert.Equal("c", table.Values[table.GetPropIndex(7)]);
            table.DeletePropValue(3);
            Assert.Equal(new[] { 7 }, table.Keys);
            Assert.Equal(new[] { "c" }, table.Values);
        }
    }
}
