using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the signal device categories (zlkSIGNAL_Device).
    /// </summary>
    public interface IDeviceCategoryDAL
    {
        DataTable GetDevice(short code);

        void Save(DeviceCategory devCat);
    }
}
