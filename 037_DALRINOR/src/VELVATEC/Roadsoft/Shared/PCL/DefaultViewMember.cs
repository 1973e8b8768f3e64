using System;

namespace VELVATEC.Roadsoft.Shared.PCL
{
    /// <summary>
    /// The default views a layer belongs to, and how it shows in them; a layer default combines
    /// several (Label | Map). Stored as a SmallInt in zlkMAP_LayerDefaults.DefaultViewMember and
    /// passed as @ViewDefault when the default views are made.
    /// </summary>
    [Flags]
    public enum DefaultViewMember : short
    {
        None = 0,
        Road = 1,
        Stormwater = 2,
        Wastewater = 4,
        WaterSupply = 8,
        Gas = 16,
        Power = 32,
        Broadband = 64,
        Custom = 128,
        DistrictMaintenance = 256,
        Label = 512,
        Map = 1024,
        PointReference = 2048,
        ModuleToolImageDefault = 4096,
        All = Road | Stormwater | Wastewater | WaterSupply | Gas | Power | Broadband | Custom | DistrictMaintenance
    }
}
