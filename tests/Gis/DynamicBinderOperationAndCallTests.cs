using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using BranoMex.Oxygene.Dynamic;
using Xunit;

namespace Tests.Gis
{
    public class DynamicBinderOperationAndCallTests
    {
        public class Target
        {
            public string Pick(int count = 1, string text = "x")
            {
                return text + count;
            }

            public int Pick(long a, int b)
            {
                return 1;
            }

            public int Pick(int a, long b)
            {
                return 2;
            }
        }

        static object Binary(ExpressionType op, object left, object right)
        {
            var site = CallSite<Func<CallSite, object, object, object>>.Create(
                OxygeneBinder.BinaryOperation(OxygeneBinderFlags.None, op, null, null));
            return site.Target(site, left, right);
        }

        [Fact]
        public void ShiftsOfAnInt64TakeAnInt32Count()
        {
            Assert.Equal(20L, Binary(ExpressionType.LeftShift, 5L, 2));
            Assert.Equal(5L, Binary(ExpressionType.RightShift, 20L, 2));
        }

        [Fact]
        public void ConvertingABoolToBoolKeepsTheValue()
        {
            var site = CallSite<Func<CallSite, object, bool>>.Create(
                OxygeneBinder.Convert(OxygeneBinderFlags.None, typeof(bool)));
            Assert.True(site.Target(site, true));
        }

        [Fact]
        public void AConversionThatCannotBeBuiltThrowsItsOwnError()
        {
            var site = CallSite<Func<CallSite, object, int>>.Create(
                OxygeneBinder.Convert(OxygeneBinderFlags.None, typeof(int)));
            Assert.Throws<InvalidOperationException>(() => site.Target(site, DateTime.Now));
        }

        [Fact]
        public void DefaultIndexOfAStringThenOfAListUsesEachTypesOwnIndexer()
        {
            var args = new[] { new OxygeneArgument(OxygeneArgumentMode.None) };
            foreach (var binder in new CallSiteBinder[] {
                OxygeneBinder.InvokeMember(OxygeneBinderFlags.ConstrainedToRuntime1, null, null, args),
                new BranoMex.Elements.Dynamic.OxygeneGetIndexBinder(OxygeneBinderFlags.None, null, args, null) })
            {
                var site = CallSite<Func<CallSite, object, object, object>>.Create(binder);
                Assert.Equal('b', site.Target(site, "abc", 1));
                Assert.Equal(30, site.Target(site, new List<int> { 10, 20, 30 }, 2));
            }
        }

        [Fact]
        public void DefaultIndexAssignmentToAStringBuilderThenToAListUsesEachTypesOwnIndexer()
        {
            var args = new[] { new OxygeneArgument(OxygeneArgumentMode.None), new OxygeneArgument(OxygeneArgumentMode.None) };
            var site = CallSite<Func<CallSite, object, object, object, object>>.Create(
                OxygeneBinder.InvokeMember(OxygeneBinderFlags.ResultDiscarded, null, null, args));
            var text = new System.Text.StringBuilder("abc");
            var list = new List<int> { 1, 2, 3 };
            site.Target(site, text, 0, 'x');
            site.Target(site, list, 1, 20);
            Assert.Equal("xbc", text.ToString());
            Assert.Equal(20, list[1]);
        }

        [Fact]
        public void AnArgumentThatDoesNotFitTheFirstDefaultedParameterGoesToTheNextOne()
        {
            var site = CallSite<Func<CallSite, object, object, object>>.Create(
                OxygeneBinder.InvokeMember(OxygeneBinderFlags.None, "Pick", null, null));
            Assert.Equal("hello1", site.Target(site, new Target(), "hello"));
        }

        [Fact]
        public void AnAmbiguousCallNamesTheCandidateMethods()
        {
            var site = CallSite<Func<CallSite, object, object, object, object>>.Create(
                OxygeneBinder.InvokeMember(OxygeneBinderFlags.None, "Pick", null, null));
            var error = Assert.Throws<OxygeneAmbigiousOverloadException>(() => site.Target(site, new Target(), 1, 2));
            Assert.Contains("Int32 Pick(Int64, Int32)", error.ToString());
            Assert.Contains("Int32 Pick(Int32, Int64)", error.ToString());
        }
    }
}
