using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A signal device and its category (zlkSIGNAL_Device), with which activities apply to it.
    /// </summary>
    public class DeviceCategory
    {
        /// <summary>
        /// The device with the given code, read through zlkSIGNAL_Device_Select (the columns that
        /// zlkSIGNAL_Device_Update saves).
        /// </summary>
        public DeviceCategory(Int16 deviceID)
        {
            DeviceID = deviceID;
            using (DataTable dt = DAL.OMDAL.DeviceCategory.GetDevice(deviceID))
            {
                // With no row, only DeviceID is set: the four names stay null rather than "", and
                // the three flags stay false.
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    // A database null comes back as "", so names read here are never null.
                    Device = row["Device"].ToValueOrDefault<string>() ?? "";
                    DevAbbrev = row["DevAbbrev"].ToValueOrDefault<string>() ?? "";
                    Category = row["Category"].ToValueOrDefault<string>() ?? "";
                    CatAbbrev = row["CatAbbrev"].ToValueOrDefault<string>() ?? "";
                    // These flags tell whether lens, direction-face and timing entries apply to a
                    // device of this kind.
                    LensApplies = row["Lens"].ToValueOrDefault<bool>();
                    DirFacesApplies = row["DirFaces"].ToValueOrDefault<bool>();
                    TimingApplies = row["Timing"].ToValueOrDefault<bool>();
                }
            }
        }

        /// <summary>The device with the given code.</summary>
        public static DeviceCategory GetDevice(Int16 deviceID)
        {
            // Never returns null: an unknown code still gives an object, which is empty apart from
            // DeviceID.
            return new DeviceCategory(deviceID);
        }

        public void Save()
        {
            DAL.OMDAL.DeviceCategory.Save(this);
        }

        /// <summary>
        /// Builds a device from the values given, without reading the database. Null strings are
        /// kept as they are.
        /// </summary>
        public DeviceCategory(Int16 deviceID, string device, string category, string devAbbrev, string catAbbrev,
                              bool lensApplies, bool dirFacesApplies, bool timingApplies)
        {
            DeviceID = deviceID;
            Device = device;
            Category = category;
            DevAbbrev = devAbbrev;
            CatAbbrev = catAbbrev;
            LensApplies = lensApplies;
            DirFacesApplies = dirFacesApplies;
            TimingApplies = timingApplies;
        }

        public Int16 DeviceID { get; set; }
        public string Device { get; set; }
        public string DevAbbrev { get; set; }
        public string Category { get; set; }
        public string CatAbbrev { get; set; }
        public bool LensApplies { get; set; }
        public bool DirFacesApplies { get; set; }
        public bool TimingApplies { get; set; }
    }
}
