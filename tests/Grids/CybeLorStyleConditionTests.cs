extern alias CybeLor;
using Xunit;
using CellStyleFlag = CybeLor::C1.Win.CybeLor.CellStyleFlag;
using Style = CybeLor::C1.Win.CybeLor.Style;

namespace Tests.Grids
{
    public class CybeLorStyleConditionTests
    {
        // A style with text rules of its own still takes a matching rule of the style it inherits from.
        [Fact]
        public void ConditionRuleOfTheParentStyleMatches()
        {
            var table = new CybeLor::StyleContext();
            var parent = new Style(table.Add("Parent", table.GetStyle("Normal")), null);
            var child = new Style(table.Add("Child", parent.Attributes), null);
            var late = new Style();
            parent.SetTextCondition(CellStyleFlag.AllCells, "^late$", late);
            child.SetTextCondition(CellStyleFlag.AllCells, "^early$", new Style());

            Assert.True(child.FindStyle(out Style match, CellStyleFlag.NormalCell, "late"));
            Assert.Same(late, match);
        }
    }
}
