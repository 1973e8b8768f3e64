/*
 * Reads sidewalk list rows from SQL Server by joining the Sidewalk table with the FEA table, and
 * picks rows by ID, route number, one UID or a set of UIDs. Each query is the shared DATA select
 * plus one WHERE suffix, sent through DAL.Inline on the connection owned by SharedDAL.OM. helper
 * then maps each returned row onto a new SidewalkListItem by reflection over its ColumnAttribute
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DAL = DALRINOR.Common.DB.PCL.DALUtils.DAL;

namespace DALRINOR.Roadsoft.Sidewalk.TSQL.PCL
{
    public class SidewalkListItemDAL : ISidewalkListItemDAL
    {
        private static List<SidewalkListItem> helper(DataTable dt)
        {
            List<SidewalkListItem> retVal = new List<SidewalkListItem>();
            List<PropertyInfo> props = typeof(SidewalkListItem).GetRuntimeProperties().Where(pi => pi.GetCustomAttributes<ColumnAttribute>().Any()).ToList();
            Func<DataRow, SidewalkListItem> MapEntryToModel = dr =>
            {
                SidewalkListItem model = new SidewalkListItem();
                var SetToVals = props.Select(pi => new
                {
                    pi,
                    val = DALRINOR.Common.DB.PCL.DAL.SQLConvert.ToDotNet(dr.Field<object>(pi.GetCustomAttribute<ColumnAttribute>().Name), pi.GetCustomAttribute<ColumnAttribute>().Type, pi.PropertyType)
                }).ToDictionary(kvp => kvp.pi, kvp => kvp.val);
                foreach (var pi in SetToVals.Keys)
                {
                    pi.SetValue(model, Convert.ChangeType(SetToVals[pi], pi.PropertyType));
                }

                return model;
            };

            foreach (var row in dt.Rows)
            {
                retVal.Add(MapEntryToModel((DataRow)row));
            }
            return retVal;
        }

        public DALRINOR.Common.DB.PCL.IDBConnectionProvider ConnectionProvider => SharedDAL.OM.ConnectionProvider;

        /// <summary>
        /// Every query starts with this select, so any column that helper maps must be listed here.
        /// </summary>
        private const String DATA = @"SELECT UID, S.ID, PRNo, BMP, EMP, FWSegID, s.Side, s.SideofStreetID FROM [dbo].[Sidewalk] S
                     INNER JOIN [RSUser].[TTK_Sidewalk_FEA] T ON T.ID = S.ID";
        private const String WHERE_UID = @" WHERE UID = @uid";
        /// <summary>
        /// {0} takes a comma-joined list of ids, and results are ordered by route number and then
        /// begin milepoint.
        /// </summary>
        private const String WHERE_IN_UID = @" WHERE UID IN ({0}) ORDER BY PRNo, BMP ";
        private const String WHERE_PRNO = @" WHERE PRNo = @prno ORDER BY BMP";
        private const String WHERE_IN_PRNOS = @" WHERE PRNo IN ({0}) ORDER BY PRNo, BMP ";
        public SidewalkListItem Retrieve(Int32 id)
        {
            // First throws when no row has this ID, whereas RetrieveByUID returns an empty item in
            // that case.
            return helper(DAL.Inline.GetDataTable(ConnectionProvider, true, DATA + " WHERE S.ID=@ID", "@ID", id)).First();
        }

        public SurroundingSidewalkLengths GetSurroundingSidewalks(SidewalkListItem sidewalk)
        {
            throw new NotImplementedException();
        }

        public SurroundingSidewalkLengths GetSurroundingSidewalks(SidewalkListItem sidewalk, Int32 prno, Int32 id, Decimal bmp, Decimal emp, Int32 side)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<SidewalkListItem> RetrieveByPR(Shared.PCL.PR pr)
        {
            // Gets all sidewalks on the route's PRNo, ordered by begin milepoint.
            return helper(DAL.Inline.GetDataTable(ConnectionProvider, true, DATA + WHERE_PRNO, "@prno", pr.PRNo));
        }

        public SidewalkListItem RetrieveByUID(Int32 uid)
        {
            // If no row matches, this returns a new empty SidewalkListItem rather than null.
            return (helper(DAL.Inline.GetDataTable(ConnectionProvider, true, DATA + WHERE_UID, "@uid", uid)).FirstOrDefault() ?? new SidewalkListItem());
        }

        public IEnumerable<SidewalkListItem> RetrieveByUIDs(IEnumerable<Int32> uids)
        {
            // The ids are written into the SQL text, not passed as parameters. For example, [3, 7]
            // becomes "WHERE UID IN (3, 7) ORDER BY PRNo, BMP".
            return helper(DAL.Inline.GetDataTable(ConnectionProvider, true, DATA + String.Format(WHERE_IN_UID, String.Join(", ", uids))));
        }
    }
}
