/*
 * Stores, lists, loads and deletes a strategy's projects through stored procedures, keyed by
 * strategy ID and, for a single project, by project ID. GetList and Load build Project objects
 * from the returned rows using the same column mapping, and the two Save overloads write them back
 * with one procedure call per project.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using DALRINOR.Common.DB.PCL.DAL;


namespace VELVATEC.Roadsoft.Road.Strategies
{
    internal class ProjectDAL : DALRINOR.Common.DB.PCL.DALBase, IProjectDAL
    {
        public ProjectDAL(DALRINOR.Common.DB.PCL.IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {

        }

        public void Delete(int strategyID, int projectID)
        {
            Procs.ExecuteNonQuery(base.ConnectionProvider, "PM_Strategy_Project_Delete", "@StrategyID", strategyID, "@ProjectID", projectID);
        }

        /// <summary>
        /// Numeric columns are turned into text and parsed back, so each value must be accepted by
        /// int.Parse or decimal.Parse in the current culture. Every Project is stamped with the
        /// strategyID passed in.
        /// </summary>
        public List<Project> GetList(int strategyID)
        {
            using (var table = Procs.GetDataTable(base.ConnectionProvider, "PM_Strategy_Project_GetList", "@stratID", strategyID))
            {
                var fil = from m in table.AsEnumerable()
                          select new Project()
                          {
                              StrategyID = strategyID,
                              RoadOM = new global::VELVATEC.Roadsoft.Road.OM.Project((int)m["ProjectID"]),
                              Year = int.Parse(m["Year"].ToString()),
                              PRNo = int.Parse(m["PRNo"].ToString()),
                              Emp = decimal.Parse(m["Emp"].ToString()),
                              Bmp = decimal.Parse(m["Bmp"].ToString())
                          };
                // ToList runs the query inside the using block, before the table is disposed.
                return fil.ToList<Project>();
            }
        }

        public Project Load(int strategyID, int projectID)
        {
            using (var table = Procs.GetDataTable(base.ConnectionProvider, "PM_Strategy_Project_Load", "@StrategyID", strategyID, "@ProjectID", projectID))
            {
                // Only the first row is used. No row returns null, and the result carries the
                // requested strategy ID.
                if (table.Rows.Count > 0)
                {
                    DataRow row = table.Rows[0];

                    return new Project()
                    {
                        StrategyID = strategyID,
                        RoadOM = new global::VELVATEC.Roadsoft.Road.OM.Project((int)row["ProjectID"]),
                        Year = int.Parse(row["Year"].ToString()),
                        PRNo = int.Parse(row["PRNo"].ToString()),
                        Emp = decimal.Parse(row["Emp"].ToString()),
                        Bmp = decimal.Parse(row["Bmp"].ToString())
                    };
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Projects are saved one at a time in list order. An exception stops the loop, leaving
        /// earlier projects saved and later ones not.
        /// </summary>
        public void Save(List<Project> projs)
        {
            foreach (Project proj in projs)
            {
                Save(proj);
            }
        }

        /// <summary>
        /// Every field of the project is passed; which columns are inserted or updated is decided
        /// by PM_Strategy_Project_Save.
        /// </summary>
        public void Save(Project proj)
        {
            Procs.ExecuteNonQuery(base.ConnectionProvider, "PM_Strategy_Project_Save",
                "@StrategyID", proj.StrategyID,
                "@SubTypeID", proj.SubTypeID,
                "@TreatmentID", proj.TreatmentID,
                "@ProjectID", proj.ProjectID,
                "@Year", proj.Year,
                "@PRNo", proj.PRNo,
                "@BMP", proj.Bmp,
                "@EMP", proj.Emp
            );
        }
    }
}
