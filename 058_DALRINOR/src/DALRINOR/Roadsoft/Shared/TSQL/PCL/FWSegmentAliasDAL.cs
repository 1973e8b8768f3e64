using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data;

namespace DALRINOR.Roadsoft.Shared.TSQL.PCL
{
    /// <summary>
    /// Reads the default alias name of a segment and caches it per segment id in a static
    /// dictionary.
    /// </summary>
    public class FWSegmentAliasDAL : DALBase, IFWSegmentAliasDAL
    {
        /// <summary>
        /// Only rows with fDefault=1 are selected, so a segment without a default alias returns no
        /// row.
        /// </summary>
        private const string RETRIEVE_BY_ID = @"SELECT
      [FWSegID]
      ,[ID]
      ,[PDir]
      ,[Name]
      ,[Type]
      ,[SDir]
      ,[FullName]
      ,[fDefault]
      ,[fUser]
      ,[SearchName]
        FROM [dbo].[FW_AliasFWSeg] WHERE [FWSegID]=@ID AND fDefault=1";

        /// <summary>
        /// cache of retrieved segment aliases in memory
        /// </summary>
        private static readonly Dictionary<int, FWSegmentAlias> _SegmentAliasCache = new Dictionary<int, FWSegmentAlias>();


        public FWSegmentAliasDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }


        /// <summary>
        /// Returns an alias without a name when no default alias exists; nothing is cached in that
        /// case. Only FullName is copied to the returned alias.
        /// </summary>
        public FWSegmentAlias Retrive(int fwSegID)
        {
            FWSegmentAlias fsa;

            if (!_SegmentAliasCache.TryGetValue(fwSegID, out fsa))
            {
                using (DataTable table = DALUtils.Inline.GetDataTable(ConnectionProvider, RETRIEVE_BY_ID,
                    "@ID", fwSegID))
                {
                    // If several default aliases exist, whichever row comes first is used, since
                    // the query has no ordering.
                    if (table.Rows.Count == 0)
                        return new FWSegmentAlias();
                    DataRow row = table.Rows[0];
                    fsa = new FWSegmentAlias() { Name = row["FullName"].ToString() };

                    _SegmentAliasCache.Add(fwSegID, fsa);
                }
            }
            return fsa;
        }
    }
}
