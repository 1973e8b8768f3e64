using System.Drawing;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        // The good/fair/poor colors the dashboards draw conditions with (ModuleDashboardInfoBase.GoodFairPoorColorValues:
        // "#189F74", "#EEE640", "#8E2E29").
        public static readonly Color GoodColor = Color.FromArgb(0x18, 0x9F, 0x74);
        public static readonly Color FairColor = Color.FromArgb(0xEE, 0xE6, 0x40);
        public static readonly Color PoorColor = Color.FromArgb(0x8E, 0x2E, 0x29);
    }
}
