using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class KernelResourceStringTests
    {
        [Fact]
        public void ResourceStringsHoldTheirDefaultWordingFromTheKernelsStart()
        {
            // Nothing but the kernel's own start sets them; an error text carries its four-digit code.
            Assert.Equal("OK", __Global.GIS_RS_BTN_OK);
            Assert.StartsWith("0001 ", __Global.GIS_RS_ERR_UNIMPLEMENTED);
            Assert.Equal(__Global.GIS_INI_CUSTOM, __Global.GIS_RS_GENERAL_CUSTOM);
        }
    }
}
