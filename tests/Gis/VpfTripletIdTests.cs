using System.Reflection;
using Xunit;

namespace Tests.Gis
{
    public class VpfTripletIdTests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;

        [Theory]
        [InlineData("LorlaRel.RENNORIX.TripletId", "GetId")]
        [InlineData("Internal.NrO", "GetId")]
        public void ATripletIdWithAFourByteIdReadsAllFourBytes(string type, string method)
        {
            // Size code 3 in the top two bits means four little-endian bytes follow.
            byte[] raw = { 0xC0, 0x01, 0x02, 0x03, 0x04 };
            System.Type t = kernel.GetType(type, true);
            // The flags also find a non-public byte-array constructor.
            object id = System.Activator.CreateInstance(t, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                                                        null, new object[] { raw }, null);
            // Bytes 01 02 03 04 read little-endian give 0x04030201. The lead byte is left out of
            // the id.
            Assert.Equal(0x04030201, t.GetMethod(method).Invoke(id, null));
        }
    }
}
