using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Driveway.OM
{
    /// <summary>A driveway type code (Driveway.DriveType).</summary>
    public class DriveTypeLookupValue : DefaultLookupValue
    {
        public DriveTypeLookupValue() { }
        public DriveTypeLookupValue(int id, string desc) : base(id, desc) { }

        public override IEnhancedLookup Lookup { get { return Lookups.DriveTypeLookup; } }

        public override String Table { get { return Lookups.DriveTypeTable; } }
    }

    /// <summary>A driveway surface type code (Driveway.SurfType), an entry of zlkDW_SurfaceType.</summary>
    public class DrivewaySurfaceTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkDW_SurfaceType";

        /// <summary>The value with code 0, which stands for a surface type not set.</summary>
        public static readonly DrivewaySurfaceTypeLookupValue UndefinedValue = new DrivewaySurfaceTypeLookupValue(0, "Undefined");

        public DrivewaySurfaceTypeLookupValue() { }
        public DrivewaySurfaceTypeLookupValue(int id, string desc) : base(id, desc) { }

        public override IEnhancedLookup Lookup { get { return Lookups.DrivewaySurfaceTypeLookup; } }

        public override String Table { get { return TABLE; } }
    }

    /// <summary>A culvert type (material) code (Driveway.CulvType).</summary>
    public class CulvertTypeLookupValue : DefaultLookupValue
    {
        public CulvertTypeLookupValue() { }
        public CulvertTypeLookupValue(int id, string desc) : base(id, desc) { }

        public override IEnhancedLookup Lookup { get { return Lookups.CulvertTypeLookup; } }

        public override String Table { get { return Lookups.CulvertTypeTable; } }
    }

    /// <summary>A culvert end structure code (Driveway.CulvEntr and Driveway.CulvExit).</summary>
    public class EndStructureLookupValue : DefaultLookupValue
    {
        public EndStructureLookupValue() { }
        public EndStructureLookupValue(int id, string desc) : base(id, desc) { }

        public override IEnhancedLookup Lookup { get { return Lookups.EndStructureLookup; } }

        public override String Table { get { return Lookups.EndStructureTable; } }
    }
}
