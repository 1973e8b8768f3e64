/*
 * Data access for map annotations: list them all, build them from a DataTable or from the full
 * map, insert, fetch one as a DataTable, read its tags, update and delete.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IMapAnnotationDAL: IDAL
    {
        List<MapAnnotation> RetrieveList();
        List<MapAnnotation> RetrieveListFromDT(DataTable table);
        /// <summary>
        /// Takes no table argument, unlike RetrieveListFromDT.
        /// </summary>
        List<MapAnnotation> RetrieveFullMapListFromDT();
        
        MapAnnotation Insert(MapAnnotation MapAnnotation);
        DataTable GetMapAnnotation(int mapAnnotationID);
        /// <summary>
        /// The tags linked to one annotation: Code and Description.
        /// </summary>
        DataTable GetTags(int mapAnnotationID);
        
        void Update(MapAnnotation MapAnnotation);
        
        void Delete(MapAnnotation MapAnnotation);
    }
}
