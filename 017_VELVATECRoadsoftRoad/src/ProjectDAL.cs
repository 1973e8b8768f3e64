/*
 * Reads road projects and their links from the database, using inline SQL through Inline and
 * stored procedures through Procs, always with the connection provider passed to the constructor.
 * Most reads return raw DataTables, while GetSegmentIDs and CheckForLinkedPlanner reduce the
 * results to an ID list or a single name. Deletion goes through a stored procedure that receives
 * the project's ID and status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Road
{
    public class ProjectDAL : DALBase, IProjectDAL
    {
        public ProjectDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)  
        {
        }
        #region IProjectDAL Members

        public System.Data.DataTable GetProject(int projectID)
        {
            string sql =
                    @"SELECT * FROM dbo.PROJECT WHERE ID=@ProjectID";
            return Inline.GetDataTable(ConnectionProvider, true, sql,
                "@ProjectID", projectID);
        }

        public System.Data.DataTable GetProjects()
        {
            string sql =
                    @"SELECT * FROM dbo.PROJECT";
            return Inline.GetDataTable(ConnectionProvider, true, sql);
        }

        public System.Data.DataTable GetProjectsForGrid()
        {

                // Every row starts with IsSelected true, and friendly display columns sit beside
                // the raw codes and dates under plain names. Because the joins are inner, a
                // project with no matching status, treatment or surface subtype row is left out,
                // as are projects with an ID of zero or less.
                string sql = 
@"SELECT CAST(1 AS bit) AS IsSelected, p.ID as ID, ProjectNum as 'Project #/ID', Location, surf.Description as 'Surface Subtype', treat.Description as 'Treatment', 
	zStatus.Description as Status, StartDate as 'Start Date', FinishDate as 'Completed Date', EstimCosts as 'Est. Costs', TotalCosts as 'Total Costs', 
	Rating, p.Status AS StatusCode, p.ActivityID AS TreatmentCode, ProjectNum, StartDate, FinishDate,
	p.SubTypeID as SurfSubTypeCode, p.Description, Year(StartDate) as 'StartYear', Year(FinishDate) as 'FinishYear'
FROM dbo.PROJECT p
   inner join dbo.zlkPROJ_Status zStatus on zStatus.Code = p.Status 
   inner join dbo.ROAD_zlk_Treatment treat on treat.ActivityID = p.ActivityID 
   inner join dbo.ROAD_zlk_SurfaceSubType surf on surf.Code = p.SubTypeID 
WHERE p.ID>0 
ORDER BY ProjectNum, Location";

                return Inline.GetDataTable(ConnectionProvider, true, sql);

        }

        public string CheckForLinkedPlanner(int projectID)
        {
            string sql = @"SELECT p.[PlannerID], p.[Name]
                     FROM [dbo].[Planner_Project_Link] pl
                     Join [dbo].[Planner_Project] pp On pp.ProjectID = pl.ProjectID
                     Join [dbo].[Planner] p On p.PlannerID = pp.PlannerID
                     Where pl.[RoadProjectID] = @ProjectID";

            DataTable dt = Inline.GetDataTable(ConnectionProvider, true, sql,
                "@ProjectID", projectID);

            // With no linked planner the result is an empty string. Without an ORDER BY, when
            // several planners are linked, the returned name is whichever row comes first.
            if (dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                return dt.Rows[0].Field<string>("Name").Trim();
            }



        }

        public System.Data.DataTable GetSegmentUIDs(int projectID)
        {
            return Procs.GetDataTable(ConnectionProvider, "PROJ_GetSegmentUIDs",
                "@ProjectID", projectID);
        }

        public List<int> GetSegmentIDs(int projectID)
        {
            // The road segments lying wholly inside one of the project's ranges (the test the
            // orphaned project segment repair uses).
            string sql = @"SELECT DISTINCT seg.ID
FROM dbo.PROJ_Segment f INNER JOIN dbo.ROAD_Segment seg ON f.PRNo=seg.PRNo
WHERE f.ProjectID=@ProjectID AND seg.bmp>=f.Bmp AND seg.emp<=f.Emp";
            DataTable dt = Inline.GetDataTable(ConnectionProvider, true, sql,
                "@ProjectID", projectID);
            var ids = new List<int>();
            foreach (DataRow row in dt.Rows)
                ids.Add(Convert.ToInt32(row[0]));
            return ids;
        }

        public void Delete(Project project)
        {
            // The project's status is passed with its ID to the delete procedure.
            Procs.ExecuteNonQuery(ConnectionProvider, "dbo.PROJ_Delete_Project",
                "@ID", project.ID,
                "@Status", project.Status);
        }

        public void Save(Project _Project)
        {
            throw new NotImplementedException("Project Save not implemented for Roadsoft.");
        }

        public void AddSegment(int projectID, int segmentID)
        {
            throw new NotImplementedException("Project AddSegment not implemented for Roadsoft.");
        }

        public void RemoveSegment(int projectID, int prno, decimal bmp, decimal emp)
        {
            throw new NotImplementedException("Project RemoveSegment not implemented for Roadsoft.");
        }

        #endregion
    }
}
