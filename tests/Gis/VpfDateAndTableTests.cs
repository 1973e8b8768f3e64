using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

namespace Tests.Gis
{
    public class VpfDateAndTableTests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;

        [Theory]
        [InlineData("Internal.VPFUtils", "BytesToDate")]
        [InlineData("Internal.Xuq", "XpDv")]
        [InlineData("LorlaRel.RENNORIX.DataUtils", "decodeDate")]
        public void ADateBeforeTheBaseKeepsItsTimeOfDay(string type, string method)
        {
            // All three decoders get the same text and must agree.
            var decode = kernel.GetType(type, true).GetMethod(method, BindingFlags.Public | BindingFlags.Static);
            // 1850 lies before the base date, and the 06:00 time of day must not be lost or
            // shifted.
            Assert.Equal(new DateTime(1850, 1, 1, 6, 0, 0),
                decode.Invoke(null, new object[] { Encoding.ASCII.GetBytes("18500101060000.00000") }));
        }

        [Fact]
        public void ATableWhoseLastColumnEndsWithColonAndHasNoRowsReadsAsEmpty()
        {
            // The last column definition ends with a colon before the semicolon. The file holds
            // only this header and no rows.
            string header = "L;Test;-;id=I,1,P,Row Identifier,-,-,-:;";
            string path = Path.GetTempFileName();
            // The file starts with the header length as a 4-byte integer in machine byte order,
            // followed by the header text.
            File.WriteAllBytes(path, BitConverter.GetBytes(header.Length).Concat(Encoding.ASCII.GetBytes(header)).ToArray());
            Type tableType = kernel.GetType("Internal.orM", true);
            var table = (IDisposable)Activator.CreateInstance(tableType, path);
            try
            {
                Assert.Empty((IEnumerable)tableType.GetMethod("ReadAll").Invoke(table, null));
            }
            finally
            {
                // The table is disposed before the delete so the file is no longer held open.
                table.Dispose();
                File.Delete(path);
            }
        }
    }
}
