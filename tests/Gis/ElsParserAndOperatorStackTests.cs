using System;
using System.Reflection;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class ElsParserAndOperatorStackTests
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static object New(string type) =>
            Activator.CreateInstance(typeof(DRAROVEL_MemoryStream).Assembly.GetType("LorlaRel.RENNORIX." + type, true), true);

        static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, all).Invoke(target, args);

        static bool Parse(object parser, string text)
        {
            var args = new object[] { text, 0, 0 };
            return (bool)Call(parser, "Parse", args);
        }

        [Theory]
        [InlineData("DRAW(1", " 2)")]
        [InlineData("FOR(", ")")]
        public void ElsParserTakesAListThatContinuesInTheNextString(string first, string second)
        {
            var parser = New("T_elsParser");
            Assert.True(Parse(parser, first));
            Assert.True(Parse(parser, second));
        }

        [Fact]
        public void ElsParserRejectsAnEmptyListAfterAForWithAValue()
        {
            Assert.False(Parse(New("T_elsParser"), "FOR(2) COLOR()"));
        }

        [Fact]
        public void ElsParserKeepsTheCommandAfterACommentLine()
        {
            const string text = "DRAW(1,2)\n;note\nLINE(1)";
            Assert.Equal("D(1,2)L(1)", Call(New("T_elsParser"), "Compactify", text));
            Assert.Equal("DRAW(1,2)\r\nLINE(1)\r\n", Call(New("T_elsParser"), "Expand", text));
        }

        [Fact]
        public void OperatorStackTakesAPushAfterAPopOnEmpty()
        {
            var stack = New("T_OperatorStack");
            Call(stack, "Pop");
            var op = Enum.ToObject(stack.GetType().GetMethod("Top", all).ReturnType, 0);
            Call(stack, "Push", op);
            Assert.Equal(1, stack.GetType().GetProperty("Count", all).GetValue(stack));
        }
    }
}
