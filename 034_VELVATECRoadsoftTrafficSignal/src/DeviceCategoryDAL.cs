/*
 * Reads and writes device category rows through stored procedures. GetDevice fetches rows by a
 * short code, and Save sends a DeviceCategory's fields to an update procedure. Both use the
 * connection provider handed to the constructor.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.TrafficSignal.OM;
using System.Data.SqlClient;
using VELVATEC.Common.DB.DALUtils;
using System.Data;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    public class DeviceCategoryDAL : DALBase, IDeviceCategoryDAL
    {
        #region  ---- Constructors ----

        /// <summary>
        /// The provider is handed to DALBase and read back through ConnectionProvider in both
        /// methods below.
        /// </summary>
        public DeviceCategoryDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        public DataTable GetDevice(short code)
        {
            // Parameters follow the name-then-value pair layout, so a code of 5 is sent as @Code =
            // 5. The read passes AlwaysUseFullDB as true, the same flag CrewListDAL names
            // explicitly.
            return Procs.GetDataTable(this.ConnectionProvider, AlwaysUseFullDB: true,
                storedProcName: "zlkSIGNAL_Device_Select",
                inputParameters: new object[] { "@Code", code });
        }

        /// <summary>
        /// Write the values in the device category object into the database.
        /// </summary>
        /// <param name="devCat"></param>
        public void Save(DeviceCategory devCat)
        {
            // insert the parameters for the stored procedure.
            object[] SignalParams = new object[]
			{
				"@Code", devCat.DeviceID,
                "@Device", devCat.Device,
                "@DevAbbrev", devCat.DevAbbrev,
                "@Category", devCat.Category,
                "@CatAbbrev", devCat.CatAbbrev,
                "@Lens", devCat.LensApplies,
                "@DirFaces", devCat.DirFacesApplies,
                "@Timing", devCat.TimingApplies
            };

            // add device
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.zlkSIGNAL_Device_Update", SignalParams);

        }
    }
}
