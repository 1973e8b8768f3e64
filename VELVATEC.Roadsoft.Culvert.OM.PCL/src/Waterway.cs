using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One waterway of CULV_Water (ID, Name).
    /// </summary>
    public class Waterway : CulvertModelBase
    {
        private short _ID;
        private string _Name;

        public short ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public string Name { get { return _Name; } set { SetField(ref _Name, value, nameof(Name)); } }

        public Waterway() { }

        /// <summary>A new waterway (ID 0 until it is saved).</summary>
        public Waterway(string name)
        {
            _Name = name;
        }

        /// <summary>Stores the waterway; a new one takes the ID the database gives it.</summary>
        public void Save()
        {
            ID = DAL.OMDAL.Waterway.Save(this);
        }

        public static void Delete(short id)
        {
            DAL.OMDAL.Waterway.Delete(id);
        }

        /// <summary>Whether a culvert refers to the waterway.</summary>
        public static bool InUse(short id)
        {
            return DAL.OMDAL.Waterway.InUse(id);
        }

        /// <summary>Whether another waterway (not the one with this ID; 0 for a new one) has the name.</summary>
        public static bool IsDuplicate(string name, short id = 0)
        {
            return DAL.OMDAL.Waterway.IsDuplicate(name, id);
        }

        /// <summary>
        /// Fills CULV_Water from the names of the hydrography layer's features (RSUser.TTK_FW_Hydro_FEA, which
        /// the culvert data manager makes sure is imported first): each name not blank and not yet a waterway is
        /// added once.
        /// </summary>
        public static void LoadWaterwaysFromHydrographyLayer(IDBConnectionProvider connectionProvider)
        {
            // column name chosen: Name, as CULV_Water's
            DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(connectionProvider,
                "INSERT INTO dbo.CULV_Water (Name) SELECT DISTINCT h.[Name] FROM RSUser.TTK_FW_Hydro_FEA h " +
                "WHERE h.[Name] IS NOT NULL AND h.[Name] <> '' AND NOT EXISTS (SELECT 1 FROM dbo.CULV_Water w WHERE w.Name = h.[Name])");
        }

        /// <summary>Every waterway of CULV_Water, sorted by name.</summary>
        public static List<Waterway> GetWaterways()
        {
            var list = new List<Waterway>();
            foreach (DataRow row in DAL.OMDAL.Waterway.GetWaterways().Rows)
            {
                list.Add(new Waterway { _ID = Convert.ToInt16(row["ID"]), _Name = row["Name"].ToString() });
            }
            return list;
        }
    }
}
