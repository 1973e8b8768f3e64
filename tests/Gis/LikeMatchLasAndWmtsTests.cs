using System;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

namespace Tests.Gis
{
    public class LikeMatchLasAndWmtsTests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;

        /// <summary>
        /// Takes instance members of any visibility; a missing name makes GetMethod return null,
        /// and Invoke then throws.
        /// </summary>
        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// The pattern ABC has no wildcards, so it must match the whole text; _abc is one character
        /// longer and must fail.
        /// </summary>
        [Theory]
        [InlineData("Internal.SqlLikeMatcher", "Prepare", "Match")]
        [InlineData("Internal.iA0", "h5K0", "z5K3")]
        public void LikeMatchStaysAnchoredAfterALeadingUnderscore(string type, string prepare, string match)
        {
            object matcher = Activator.CreateInstance(kernel.GetType(type, true), true);
            Call(matcher, prepare, "ABC");
            Assert.True((bool)Call(matcher, match, "abc"));
            Assert.False((bool)Call(matcher, match, "_abc"));
        }

        /// <summary>
        /// 0x12 &gt;&gt; 3 &amp; 7 = 2 for format 0, and 0x0021 &gt;&gt; 4 &amp; 15 = 2 for format
        /// 6. The getter must return that shifted count, not the masked bits.
        /// </summary>
        [Theory]
        [InlineData("LorlaRel.RENNORIX.TLAS_PointDataRecordFormat0", "Flags", (byte)0x12)]
        [InlineData("LorlaRel.RENNORIX.TLAS_PointDataRecordFormat6", "Flags", (ushort)0x0021)]
        [InlineData("Internal.LasPoint0", "ReturnFlags", (byte)0x12)]
        [InlineData("Internal.LasPoint6", "ReturnFlags", (ushort)0x0021)]
        public void NumberOfReturnsIsACount(string type, string field, object flags)
        {
            object point = Activator.CreateInstance(kernel.GetType(type, true), true);
            // The boxed byte or ushort matches the width of each type's flag field.
            point.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(point, flags);
            Assert.Equal((byte)2, Call(point, "GetNumberOfReturns"));
        }

        [Fact]
        public void WmtsCapabilitiesCanBeReadTwice()
        {
            const string xml = "<Capabilities xmlns:ows=\"http://www.opengis.net/ows/1.1\"><ows:OperationsMetadata>" +
                               "<ows:Operation name=\"GetTile\"><ows:DCP><ows:HTTP/></ows:DCP></ows:Operation>" +
                               "</ows:OperationsMetadata></Capabilities>";
            object client = Activator.CreateInstance(kernel.GetType("Internal.DRAROVEL_WmtsClient", true), true);
            // Executing twice on one client must replace the parsed operations rather than append
            // to them, so the count stays 1.
            for (int i = 0; i < 2; i++)
                Call(client, "Execute", "", new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            object capabilities = client.GetType().GetField("FCapabilities", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(client);
            object metadata = capabilities.GetType().GetField("FOperationsMetadata", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(capabilities);
            object operations = metadata.GetType().GetField("FOperations", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(metadata);
            Assert.Equal(1, operations.GetType().GetProperty("Count").GetValue(operations));
        }
    }
}
