/*
 * Fetches full names for PR numbers from PRName_View and copies them onto the caller's PR objects.
 * RetrivePRs builds one IN-list query, runs it through the stored connection provider and maps
 * each row to a new PR. LoadPRNames keys the given objects by PRNo and assigns the returned names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Shared.TSQL.PCL
{
    public partial class PRDAL : IPRDAL, IDAL
    {
        private IDBConnectionProvider _ConnectionProvider;
        private Dictionary<int, PR> _LoadedPRs = new Dictionary<int, PR>();

        private readonly string GET_PRS =
            @"SELECT prs.PRNo, prs.FullName FROM PRName_View prs WHERE prs.PRNo IN ";

        public PRDAL(IDBConnectionProvider connectionProvider)
        {
            _ConnectionProvider = connectionProvider;
        }

        public IDBConnectionProvider ConnectionProvider
        {
            get { return _ConnectionProvider; }
        }

        public void LoadPRNames(IEnumerable<PR> prs)
        {
            // Duplicate PRNo values make ToDictionary throw; PRs with no matching row keep their
            // current Name.
            Dictionary<int, PR> prDict = prs.ToDictionary(kvp => kvp.PRNo, kvp => kvp);
            IEnumerable<PR> retrievedPRs = RetrivePRs(prDict.Keys);
            foreach (PR pr in retrievedPRs)
            {
                prDict[pr.PRNo].Name = pr.Name;
            }
        }

        public IEnumerable<PR> RetrivePRs(IEnumerable<int> prs)
        {
            // Returning early avoids sending an empty "IN ()" list.
            if (!prs.Any())
            {
                return new List<PR>();
            }

            StringBuilder queryBuilder = new StringBuilder(GET_PRS).Append("(");
            foreach (int pr in prs)
            {
                queryBuilder.Append(pr).Append(", ");
            }
            // Drops the trailing ", ": for [3, 7] the text "(3, 7, " becomes "(3, 7)".
            queryBuilder.Remove(queryBuilder.Length - 2, 2)
                .Append(")");

            DataTable dataTable = DALUtils.Inline.GetDataTable(ConnectionProvider, true, queryBuilder.ToString());

            List<PR> returnList = new List<PR>();
            foreach (DataRow row in dataTable.Rows)
            {
                // Columns are read by position, so they must follow the SELECT order.
                PR tempPR = new PR(Int32.Parse(row.ItemArray[0].ToString()), row.ItemArray[1].ToString());
                returnList.Add(tempPR);
            }

            return returnList.AsEnumerable().Cast<PR>();
        }
    }
}
