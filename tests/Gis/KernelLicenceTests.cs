using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class KernelLicenceTests
    {
        [Fact]
        public void KernelObjectIsRefusedByTheLicenceCheck()
        {
            // Every kernel object runs the licence check when it is built; the hidden string table
            // it needs is not in this build, so the check refuses with the kernel's own error.
            var ex = Assert.Throws<EGIS_Exception>(() => new DRAROVEL_SemivarianceLinear());
            Assert.Contains("hidden string table", ex.Message);
        }

        [Fact]
        public void CommonExtentIsTheOverlapAndEmptyWhenExtentsAreApart()
        {
            var a = __Global.GisExtent(0, 0, 10, 10);
            var common = __Global.GisCommonExtent(a, __Global.GisExtent(5, -5, 20, 4));
            Assert.Equal(new[] { 5.0, 0, 10, 4 }, new[] { common.XMin, common.YMin, common.XMax, common.YMax });

            var apart = __Global.GisCommonExtent(a, __Global.GisExtent(11, 11, 12, 12));
            Assert.Equal(new[] { 0.0, 0, 0, 0 }, new[] { apart.XMin, apart.YMin, apart.XMax, apart.YMax });
        }
    }
}
