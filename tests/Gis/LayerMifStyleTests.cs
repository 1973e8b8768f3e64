using System;
using System.Reflection;
using Xunit;

namespace Tests.Gis
{
    public class LayerMifStyleTests
    {
        /// <summary>
        /// Every reflected type below is looked up in the assembly that defines __Global, so a type
        /// moved elsewhere makes GetType throw.
        /// </summary>
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;

        /// <summary>
        /// The keyword is upper case while each line is mixed case and starts at column zero, so
        /// the match must ignore case.
        /// </summary>
        [Theory]
        [InlineData("Pen (1,2,0)", "PEN")]
        [InlineData("Brush (2,16777215,0)", "BRUSH")]
        [InlineData("Symbol (35,0,12)", "SYMBOL")]
        public void MifStyleLineWithoutIndentationIsFound(string line, string keyword)
        {
            Type mif = kernel.GetType("LorlaRel.RENNORIX.DRAROVEL_LayerMIF", true);
            object args = Activator.CreateInstance(mif.GetNestedType("SetUpArgs", BindingFlags.NonPublic));
            args.GetType().GetField("line").SetValue(args, line);
            MethodInfo contains = mif.GetMethod("containsKeyword", BindingFlags.Static | BindingFlags.NonPublic);
            Assert.True((bool)contains.Invoke(null, new object[] { args, keyword }));
        }
    }
}
