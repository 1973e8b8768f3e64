using C1.Win.BeldaTor;
using Xunit;

namespace Tests.Reports
{
    public class PaperSizeTests
    {
        [Fact]
        public void FindsPaperBySizeInAnyUnit()
        {
            // 297 x 210 mm is matched as A4 when the first argument is true. The same size in
            // another unit type is matched as A4Rotated when it is false.
            Assert.Equal(C1PaperSize.A4, C1PaperSizeConverter.FindPaper(true, new Unit(297, UnitTypeEnum.Mm), new Unit(210, UnitTypeEnum.Mm)).Size);
            Assert.Equal(C1PaperSize.A4Rotated, C1PaperSizeConverter.FindPaper(false, new Unit(1169, UnitTypeEnum.InHs), new Unit(827, UnitTypeEnum.InHs)).Size);
            // No paper matches 1 x 1 inch. The result is null, so Size is not read.
            Assert.Null(C1PaperSizeConverter.FindPaper(false, new Unit(1, UnitTypeEnum.Inch), new Unit(1, UnitTypeEnum.Inch)));
        }

        [Fact]
        public void FindsJapaneseSizesByTheirStandardDimensions()
        {
            Assert.Equal(C1PaperSize.JapaneseEnvelopeKakuNumber3, C1PaperSizeConverter.FindPaper(false, new Unit(216, UnitTypeEnum.Mm), new Unit(277, UnitTypeEnum.Mm)).Size);
            Assert.Equal(C1PaperSize.Japan2LPhoto, C1PaperSizeConverter.FindPaper(false, new Unit(127, UnitTypeEnum.Mm), new Unit(178, UnitTypeEnum.Mm)).Size);
        }
    }
}
