using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Driveway.OM
{
    /// <summary>
    /// Groups the data access objects of the driveway entities behind one connection provider.
    /// </summary>
    public interface IDrivewayOMDataAccessLayer : IDAL
    {
        IDrivewayDAL Driveway { get; }
        IDrivewayLocationDAL DrivewayLocation { get; }
        IDrivewayDefaultDAL DrivewayDefault { get; }
    }

    /// <summary>Reads and writes the inventory of one driveway (dbo.Driveway).</summary>
    public interface IDrivewayDAL : IDAL
    {
        DataTable GetDriveway(int drivewayID);
        /// <summary>Stores a new driveway and returns its new ID.</summary>
        int Insert(Driveway driveway);
        void Update(Driveway driveway);
    }

    /// <summary>Reads the route location of driveways and removes driveways.</summary>
    public interface IDrivewayLocationDAL : IDAL
    {
        void Delete(int drivewayID);
        DataTable GetDrivewayLocation(int drivewayID);
        DataTable GetDrivewayLocationsOnPr(int prno);
    }

    /// <summary>Reads and stores the driveway defaults of a data collector.</summary>
    public interface IDrivewayDefaultDAL : IDAL
    {
        DataTable GetDrivewayDefault();
        void Save(DrivewayDefault drivewayDefault);
    }

    /// <summary>The driveway defaults a data collector keeps; the callers read no member of it.</summary>
    public class DrivewayDefault
    {
    }
}
