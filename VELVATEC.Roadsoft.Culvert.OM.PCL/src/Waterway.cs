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
        /// Fills CULV_Water from the names of the hydrography layer. How the layer's names are read
        /// and matched is lost with the assembly that held it.
        /// </summary>
        public static void LoadWaterwaysFromHydrographyLayer(IDBConnectionProvider connectionProvider)
        {
            throw new NotSupportedException("Waterway.LoadWaterwaysFromHydrographyLayer is lost.");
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
