using System;
namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Flags: values combine, so Shapefile | Data is 3.
    /// </summary>
    [Flags]
    public enum Importable
    {
        /// <summary>
        /// Zero means nothing is importable; test with HasFlag only for the nonzero flags.
        /// </summary>
        Unspecified = 0,
        Shapefile = 1,
        Data = 2,
        /// <summary>The layer is loaded whole by its module's plug-in (the map viewer hands such imports to the plug-in).</summary>
        StaticLayer = 4
    }
}
