using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// One direction a signal faces (SIGNAL_DirectionFaces).
    /// </summary>
    public class DirectionFaces
    {
        /// <summary>The directions a signal faces (SIGNAL_DirectionFaces_List: the ID and DirFaces that SIGNAL_DirectionFaces_Update saves).</summary>
        public static List<DirectionFaces> GetDirectionFacesList(int signalID)
        {
            var list = new List<DirectionFaces>();
            using (DataTable dt = DAL.OMDAL.DirectionFaces.GetDirectionFacesList(signalID))
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(new DirectionFaces
                    {
                        ID = row["ID"].ToValueOrDefault<int>(),
                        DirFaces = Lookups.DirFacesLookup.GetByID(row["DirFaces"].ToValueOrDefault<int>())
                    });
                }
            }
            return list;
        }

        public void Save()
        {
            DAL.OMDAL.DirectionFaces.Save(this);
        }

        /// <summary>Deletes the direction faces of the signal (SIGNAL_DirectionFaces_Delete takes the signal's ID).</summary>
        public void Delete(int signalID)
        {
            DAL.OMDAL.DirectionFaces.Delete(signalID);
        }

        public int ID { get; set; }
        public DirFacesLookupValue DirFaces { get; set; }
    }
}
