using System;
using System.Linq;
using Xunit;

namespace Tests.Gis
{
    // The DWG reader's Reed-Solomon decoder (Internal.WD5) is internal; it is built here with the
    // two codes the reader uses (QR.Fonts: polynomial 150, 8 parity pairs; 184, 2 pairs).
    public class ReedSolomonDecoderTests
    {
        [Theory]
        [InlineData(150u, 8)]
        [InlineData(184u, 2)]
        public void AByteBrokenInACodewordIsRepaired(uint polynomial, int capacity)
        {
            Type wd5 = typeof(LorlaRel.RENNORIX.__Global).Assembly.GetType("Internal.WD5", true);
            object decoder = Activator.CreateInstance(wd5, new object[] { polynomial, 8, capacity });
            // All zeros is a codeword of every such code; one broken byte must come back.
            byte[] block = new byte[255];
            block[10] = 0x5A;
            int result = (int)wd5.GetMethod("Qpgt").Invoke(decoder, new object[] { block });
            Assert.True(result >= 0);
            Assert.True(block.All(b => b == 0));
        }
    }
}
