using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// The values a new signal of one device starts with; the direction faces and lenses are kept
    /// as comma-separated lists of their codes.
    /// </summary>
    public class SignalDefault
    {
        /// <summary>
        /// An empty set of defaults: strings are "", dates are DateTime.MinValue and Manufacturer
        /// is null.
        /// </summary>
        public SignalDefault()
        {
        }

        /// <summary>The defaults of the device (SIGNAL_Defaults_Select: the columns SIGNAL_Defaults_Insert saves).</summary>
        public SignalDefault(Int16 deviceID)
        {
            // DeviceID is kept even when the device has no defaults row.
            DeviceID = deviceID;
            using (DataTable dt = DAL.OMDAL.SignalDefault.GetSignalDefault(deviceID))
            {
                // With no row, the flags, dates, Manufacturer and lists keep their initial values.
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    UseAsNewSignal = row["UseAsNewSignal"].ToValueOrDefault<bool>();
                    UseDefaults = row["UseDefaults"].ToValueOrDefault<bool>();
                    DateIntoOpr = row["DateIntoOpr"].ToValueOrDefault<DateTime>();
                    SignalMeterNo = row["SignalMeterNo"].ToValueOrDefault<string>() ?? "";
                    // The manufacturer code sits in column "Mfr".
                    Manufacturer = Lookups.ManufacturerLookup.GetByID(row["Mfr"].ToValueOrDefault<int>());
                    ModelNo = row["ModelNo"].ToValueOrDefault<string>() ?? "";
                    TrafCtlOrderNo = row["TrafCtlOrderNo"].ToValueOrDefault<string>() ?? "";
                    DirFacesCsvList = row["DirFacesList"].ToValueOrDefault<string>() ?? "";
                    LensDate = row["LensDate"].ToValueOrDefault<DateTime>();
                    LensCsvList = row["LensList"].ToValueOrDefault<string>() ?? "";
                }
            }
            // This is a second read, against the device table, made even when no defaults row
            // exists. The ?? guards against an unknown device, whose names are null.
            var device = new DeviceCategory(deviceID);
            DeviceDescr = device.Device ?? "";
            CategoryDescr = device.Category ?? "";
        }

        public void Save()
        {
            DAL.OMDAL.SignalDefault.Save(this);
        }

        public void Delete()
        {
            DAL.OMDAL.SignalDefault.Delete(DeviceID);
        }

        /// <summary>
        /// Separate from Save: only this call and UpdateLens write the two lists.
        /// </summary>
        public void UpdateDirFaces()
        {
            DAL.OMDAL.SignalDefault.UpdateDirFaces(this);
        }

        public void UpdateLens()
        {
            DAL.OMDAL.SignalDefault.UpdateLens(this);
        }

        public Int16 DeviceID { get; set; }
        /// <summary>The device's and its category's names (zlkSIGNAL_Device), shown with the defaults.</summary>
        public string DeviceDescr { get; set; } = "";
        public string CategoryDescr { get; set; } = "";
        public bool UseAsNewSignal { get; set; }
        public bool UseDefaults { get; set; }
        public DateTime DateIntoOpr { get; set; }
        public string SignalMeterNo { get; set; } = "";
        public ManufacturerLookupValue Manufacturer { get; set; }
        public string ModelNo { get; set; } = "";
        public string TrafCtlOrderNo { get; set; } = "";
        public string DirFacesCsvList { get; set; } = "";
        public DateTime LensDate { get; set; }
        public string LensCsvList { get; set; } = "";
    }
}
