using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Driveway.OM
{
    /// <summary>A driveway type code (Driveway.DriveType).</summary>
    public class DriveTypeLookupValue : LookupValue
    {
        public DriveTypeLookupValue() { }
        public DriveTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>A driveway surface type code (Driveway.SurfType).</summary>
    public class DrivewaySurfaceTypeLookupValue : LookupValue
    {
        /// <summary>The value with code 0, which stands for a surface type not set.</summary>
        public static readonly DrivewaySurfaceTypeLookupValue UndefinedValue = new DrivewaySurfaceTypeLookupValue(0, "Undefined");

        public DrivewaySurfaceTypeLookupValue() { }
        public DrivewaySurfaceTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>A culvert type (material) code (Driveway.CulvType).</summary>
    public class CulvertTypeLookupValue : LookupValue
    {
        public CulvertTypeLookupValue() { }
        public CulvertTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>A culvert end structure code (Driveway.CulvEntr and Driveway.CulvExit).</summary>
    public class EndStructureLookupValue : LookupValue
    {
        public EndStructureLookupValue() { }
        public EndStructureLookupValue(int id, string desc) : base(id, desc) { }
    }
}
