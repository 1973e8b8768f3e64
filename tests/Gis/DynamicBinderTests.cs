using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using BranoMex.Oxygene.Dynamic;
using Xunit;

namespace Tests.Gis
{
    public class DynamicBinderTests
    {
        [Fact]
        public void MemberReadIsBoundByNameIgnoringCase()
        {
            var site = CallSite<Func<CallSite, object, object>>.Create(
                OxygeneBinder.InvokeMember(OxygeneBinderFlags.ConstrainedToRuntime1, "LENGTH", null, null));
            Assert.Equal(5, site.Target(site, "hello"));
        }

        [Fact]
        public void IndexedAssignmentWritesThroughTheDefaultIndexer()
        {
            var list = new System.Collections.Generic.List<int> { 1, 2, 3 };
            var args = new[] { new OxygeneArgument(OxygeneArgumentMode.None), new OxygeneArgument(OxygeneArgumentMode.None) };
            var site = CallSite<Func<CallSite, object, object, object, object>>.Create(
                OxygeneBinder.InvokeMember(OxygeneBinderFlags.ResultDiscarded, null, null, args));
            site.Target(site, list, 1, 20);
            Assert.Equal(20, list[1]);
        }

        [Fact]
        public void BinaryOperationPromotesMixedOperands()
        {
            var site = CallSite<Func<CallSite, object, object, object>>.Create(
                OxygeneBinder.BinaryOperation(OxygeneBinderFlags.None, ExpressionType.Add, null, null));
            Assert.Equal(7L, site.Target(site, 3, 4L));
        }
    }
}
