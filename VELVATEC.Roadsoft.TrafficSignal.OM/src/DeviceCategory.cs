using System;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A signal device and its category (zlkSIGNAL_Device), with which activities apply to it.
    /// </summary>
    public class DeviceCategory
    {
        /// <summary>
        /// The device with the given code, read through zlkSIGNAL_Device_Select. Which columns of that
        /// procedure's row hold which value no file shows, so the device can't be read here.
        /// </summary>
        public DeviceCategory(Int16 deviceID)
        {
            throw new NotSupportedException("DeviceCategory(short): the columns of the zlkSIGNAL_Device_Select row are lost.");
        }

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
