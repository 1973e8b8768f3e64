using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A lens of a signal (SIGNAL_Lens) and the date it went in.
    /// </summary>
    public class Lens
    {
        private Lens _Backup;

        /// <summary>The lens with the given ID (SIGNAL_Lens_Select: the columns SIGNAL_Lens_Update saves).</summary>
        public static Lens GetLens(int lensID, int signalID)
        {
            using (DataTable dt = DAL.OMDAL.Lens.GetLens(lensID, signalID))
            {
                return dt.Rows.Count > 0 ? FromRow(dt.Rows[0]) : null;
            }
        }

        /// <summary>The lenses of a signal (SIGNAL_Lens_List).</summary>
        public static List<Lens> GetLensList(int signalID)
        {
            var list = new List<Lens>();
            using (DataTable dt = DAL.OMDAL.Lens.GetLensList(signalID))
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(FromRow(row));
                }
            }
            return list;
        }

        private static Lens FromRow(DataRow row)
        {
            return new Lens(row["ID"].ToValueOrDefault<int>(), row["SignalID"].ToValueOrDefault<int>(),
                            Lookups.LightStyleLookup.GetByID(row["LightStyle"].ToValueOrDefault<int>()),
                            row["EffectiveDate"].ToValueOrDefault<DateTime>());
        }

        /// <summary>Keeps the values, so that CancelEdit can put them back.</summary>
        public void BeginEdit()
        {
            _Backup = (Lens)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Backup != null)
            {
                LightStyle = _Backup.LightStyle;
                EffectiveDate = _Backup.EffectiveDate;
                _Backup = null;
            }
        }

        /// <summary>Ends the edit and saves the lens.</summary>
        public void EndEdit()
        {
            _Backup = null;
            Save();
        }

        public void Save()
        {
            DAL.OMDAL.Lens.Save(this);
        }

        public void Delete()
        {
            DAL.OMDAL.Lens.Delete(ID);
        }

        /// <summary>Deletes every lens of the signal.</summary>
        public void DeleteBySignal(int signalID)
        {
            DAL.OMDAL.Lens.DeleteBySignal(signalID);
        }

        public Lens(int id, int signalID, LightStyleLookupValue lightStyle, DateTime effectiveDate)
        {
            ID = id;
            SignalID = signalID;
            LightStyle = lightStyle;
            EffectiveDate = effectiveDate;
        }

        public int ID { get; set; }
        public int SignalID { get; set; }
        public LightStyleLookupValue LightStyle { get; set; }
        public DateTime EffectiveDate { get; set; }
    }
}
