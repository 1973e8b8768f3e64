/*
 * Loads one intersection point by its string point id into an Intersection object and keeps it in
 * a static cache shared by all instances, so each id hits the database once per process. Retrieve
 * reads the first returned row and maps nulls to -1, 0 or empty text.
 */
using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using System;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Collections.Generic;
using System.Data;

namespace DALRINOR.Roadsoft.Shared.TSQL.PCL
{
    public class IntersectionDAL : DALBase, IIntersectionSharedDAL
    {
        private const string RETRIEVE_BY_ID = @"SELECT 
      [PRNo]
      ,[PtID]
      ,[ptType]
      ,[GS]
      ,[MP]
      ,[Name]  FROM [dbo].[FW_Intersection] WHERE [PtID]=@ID";

        /// <summary>
        /// cache of retrieved intersections in memory
        /// </summary>
        private static readonly Dictionary<string, Intersection> _IntersectionCache = new Dictionary<string, Intersection>();


        public IntersectionDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        public Intersection Retrieve(string pointId)
        {
            Intersection i;

            // Keys are matched by exact string, so ids that differ in case or padding are cached
            // as separate entries.
            if (!_IntersectionCache.TryGetValue(pointId, out i))
            {
                using (DataTable table = DALUtils.Inline.GetDataTable(ConnectionProvider, RETRIEVE_BY_ID,
                    "@ID", pointId))
                {
                    DataRow row = table.Rows[0];

                    i = new Intersection();
                    i.PRNo = (row["PRNo"] == DBNull.Value) ? -1 : (int)row["PRNo"];
                    i.PtID = (row["PtID"] == DBNull.Value) ? string.Empty : row["PtID"].ToString();
                    // The query returns ptType but the row is read as PtType; DataRow name lookup
                    // falls back to a case-insensitive match.
                    i.PtType = (byte)((row["PtType"] != DBNull.Value) ? (byte)row["PtType"] : -1);
                    i.GS = (byte)((row["GS"] != DBNull.Value) ? (byte)row["GS"] : 0);
                    i.MP = (row["MP"] == DBNull.Value) ? -1 : (decimal)row["MP"];
                    i.Name = (row["Name"] == DBNull.Value) ? "" : (string)row["Name"];

                    _IntersectionCache.Add(pointId, i);
                }
            }

            return i;
        }
    }
}
