/*
 * Moves routine maintenance records, their kinds and their road segments between the database and
 * the RoutineMaintenance object model, using the connection provider handed to DALBase. Each read
 * fills a DataTable, converts its rows to objects and disposes the table when the using block
 * ends. Maintenance rows all go through toRoutineMaintenance, which expects each row to carry the
 * kind's Kind, Name and Description columns next to the record's own columns. On writes, an ID of
 * zero or less means the object has not been saved yet. Store inserts such a record and writes the
 * new id back to the object, and the segment-linking Store overloads depend on that because they
 * call it before passing the id on. Deletes set the object's ID to -1 so it reads as unsaved
 * again.
 */
namespace VELVATEC.Roadsoft.Road;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.DB.PCL.DAL;
using DAL = DALRINOR.Common.DB.PCL.DALUtils.DAL;

public class RoutineMaintenanceDAL : DALBase, IRoutineMaintenanceDAL
{
    public RoutineMaintenanceDAL(IDBConnectionProvider connectionProvider)
        : base(connectionProvider)
    {
    }

    /// <summary>
    /// Returns null when the procedure yields no row; only the first row is used if several come
    /// back.
    /// </summary>
    public RoutineMaintenance LoadByID(int ID)
    {
        RoutineMaintenance routineMaintenance = null;
        using (DataTable table =
             DAL.Procs.GetDataTable(
                 ConnectionProvider,
                 true,
                 "RoutineMaintenance_LoadByID",
                 "@ID", ID)
        )
        {
            if (table.Rows.Count > 0)
            {
                // The requested ID is passed in, so the mapper takes the id from the argument and
                // does not read the row's ID column.
                routineMaintenance = toRoutineMaintenance(table.Rows[0], ID);
            }
        }
        return routineMaintenance;
    }

    public IEnumerable<RoutineMaintenance> GetAllRoutineMaintenance()
    {
        var result = new List<RoutineMaintenance>();

        using (DataTable scheduledTable =
              DAL.Procs.GetDataTable(ConnectionProvider,
               "dbo.RoutineMaintenance_GetAllRoutineMaintenance"))
        {
            foreach (DataRow row in scheduledTable.Rows)
            {
                // Here no id is passed, so the mapper falls back to the row's own ID column.
                RoutineMaintenance routineMaintenance = toRoutineMaintenance(row);
                if (routineMaintenance != null)
                    result.Add(routineMaintenance);
            }
        }
        return result;
    }

    /// <summary>
    /// Asks the procedure for the records matching a route number (PRNO) and its BMP to EMP range;
    /// the matching itself is done in the database.
    /// </summary>
    private IEnumerable<RoutineMaintenance> GetRoutineMaintenanceForSegment(RoutineMaintenance.Segment segment)
    {
        var result = new List<RoutineMaintenance>();

        using (DataTable scheduledTable =
              DAL.Procs.GetDataTable(ConnectionProvider,
               "dbo.RoutineMaintenance_GetRoutineMaintenanceForSegment", "@PRNo", segment.PRNO, "@Bmp", segment.BMP, "@Emp", segment.EMP))
        {
            foreach (DataRow row in scheduledTable.Rows)
            {
                RoutineMaintenance routineMaintenance = toRoutineMaintenance(row);
                if (routineMaintenance != null)
                    result.Add(routineMaintenance);
            }
        }
        return result;
    }

    public RoutineMaintenance.KindInformation GetKindByID(int id)
    {
        RoutineMaintenance.KindInformation result = null;

        // The id travels as a parameter rather than being joined into the SQL text.
        using (DataTable table =
               DAL.Inline.GetDataTable(ConnectionProvider,
               @"Select * FROM dbo.RoutineMaintenance_kind WHERE ID=@ID", "@ID", id))
        {
            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                // ToSafeString is applied to both text columns before they reach the
                // KindInformation constructor.
                string kind = row["Name"].ToSafeString();
                string description = row["Description"].ToSafeString();
                result = new RoutineMaintenance.KindInformation(id, kind, description);
            }
        }
        return result;
    }

    public IEnumerable<RoutineMaintenance.KindInformation> GetAllKinds()
    {
        var result = new List<RoutineMaintenance.KindInformation>();

        using (DataTable table =
               DAL.Inline.GetDataTable(ConnectionProvider, true, "RoutineMaintenance_GetAllKinds"))
        {
            foreach (DataRow row in table.Rows)
            {
                // Column names come from the RoutineMaintenance_kind metadata; the direct int cast
                // throws if the ID column holds anything other than an int.
                var kind = new RoutineMaintenance.KindInformation(
                     (int)row[RoutineMaintenance_kind.Column_ID.ColumnName],
                     row[RoutineMaintenance_kind.Column_Name.ColumnName].ToSafeString(),
                     row[RoutineMaintenance_kind.Column_Description.ColumnName].ToSafeString()
                    );
                result.Add(kind);
            }
        }
        return result;
    }

    public void Store(RoutineMaintenance routineMaintenance)
    {
        // An ID of zero or less marks a record that has never been stored, including one reset to
        // -1 by DeleteFromDatabase.
        if (routineMaintenance.ID <= 0)
        {
            // TimeCreated is DateTime.Today, so only the local date is saved; the update branch
            // below never sends it, so later saves leave it as it was.
            int ID = (int)DAL.Procs.GetScalar(ConnectionProvider, true,
             "RoutineMaintenance_Insert",
            "@Kind", routineMaintenance.Kind.ID,
            "@TimeCreated", DateTime.Today,
            "@Location", routineMaintenance.Location,
            "@Description", routineMaintenance.Description,
            "@StartDate", routineMaintenance.StartDate,
            "@FinishDate", routineMaintenance.FinishDate,
            "@SourceFund", routineMaintenance.SourceFund,
            "@Status", routineMaintenance.Status,
            "@EstimatedCosts", routineMaintenance.EstimatedCosts,
            "@TotalCosts", routineMaintenance.TotalCosts,
            "@Memo", routineMaintenance.Memo
            );
            // Writing the id back makes a second Store call take the update branch, and the
            // overloads below need it to link segments to the new row.
            routineMaintenance.ID = ID;
        }
        else
        {
            DAL.Procs.ExecuteNonQuery(ConnectionProvider, true,
            "RoutineMaintenance_Update",
            "@ID", routineMaintenance.ID,
            "@Kind", routineMaintenance.Kind.ID,
            "@Location", routineMaintenance.Location,
            "@Description", routineMaintenance.Description,
            "@StartDate", routineMaintenance.StartDate,
            "@FinishDate", routineMaintenance.FinishDate,
            "@SourceFund", routineMaintenance.SourceFund,
            "@Status", routineMaintenance.Status,
            "@EstimatedCosts", routineMaintenance.EstimatedCosts,
            "@TotalCosts", routineMaintenance.TotalCosts,
            "@Memo", routineMaintenance.Memo
            );
        }
    }

    public void Store(RoutineMaintenance routineMaintenance, Guid SessionID)
    {
        // The record is stored first so that a new one has a real ID before its segments are
        // linked to it.
        Store(routineMaintenance);
        DAL.Procs.ExecuteNonQuery(ConnectionProvider,true, "RoutineMaintenance_UpdateSegments", "@ID", routineMaintenance.ID, "@SessionID", SessionID);
    }

    public void Store(RoutineMaintenance routineMaintenance, Segment segment)
    {
        // Wraps a single segment in a one-element id list so it can go through the list overload.
        List<int> omSegmentIds = new List<int>();
        omSegmentIds.Add(segment.ID);

        Store(routineMaintenance, omSegmentIds);
    }

    public void Store(RoutineMaintenance routineMaintenance, List<int> omSegmentIds)
    {
        Store(routineMaintenance);
        // Guid.Empty stands in for the session here, and the segment ids go as one XML string
        // built by SharedUtils.CreateXmlIDString under the names Segments and SegmentID.
        DAL.Procs.ExecuteNonQuery(ConnectionProvider,true, "RoutineMaintenance_UpdateSegments", "@ID", routineMaintenance.ID, "@SessionID", Guid.Empty, "@SegmentIDs", SharedUtils.CreateXmlIDString(omSegmentIds, "Segments", "SegmentID"));
    }

    public void Store(RoutineMaintenance.KindInformation routineMaintenanceKind)
    {
        if (routineMaintenanceKind.ID <= 0)
        {
            // Unlike the maintenance insert, no new id is read back here, so the kind object keeps
            // the ID it had before the call.
            DAL.Procs.ExecuteNonQuery(ConnectionProvider, true,"RoutineMaintenance_KindInsert", "@Name", routineMaintenanceKind.Name, "@Description", routineMaintenanceKind.Description);
        }
        else
        {
            DAL.Procs.ExecuteNonQuery(ConnectionProvider, true,"RoutineMaintenance_KindUpdate", "@ID", routineMaintenanceKind.ID, "@Name", routineMaintenanceKind.Name,
                "@Description", routineMaintenanceKind.Description);
        }
    }

    public IEnumerable<RoutineMaintenance.Segment> GetSegments(int ID)
    {
        var result = new List<RoutineMaintenance.Segment>();

        using (DataTable table =
            DAL.Procs.GetDataTable(ConnectionProvider,
            "RoutineMaintenance_GetSegments", "@ID", ID)
        )
        {
            foreach (DataRow row in table.Rows)
            {
                // Each cast needs the exact column type: PRNo and UID must be int, BMP, EMP and
                // Width decimal, and the two descriptions string. A DBNull in any of them throws
                // InvalidCastException. Lanes is stored as a byte and widened to int.
                var segment = new RoutineMaintenance.Segment(
                    (int)row[RoutineMaintenance_Segment.Column_PRNo.ColumnName],
                    (decimal)row[RoutineMaintenance_Segment.Column_BMP.ColumnName],
                    (decimal)row[RoutineMaintenance_Segment.Column_EMP.ColumnName],
                    (int)row[RoutineMaintenance_Segment.Column_UID.ColumnName],
                     (string)row[RoutineMaintenance_Segment.Column_FromDesc.ColumnName],
                     (string)row[RoutineMaintenance_Segment.Column_ToDesc.ColumnName],
                     Convert.ToInt32((byte)row[RoutineMaintenance_Segment.Column_Lanes.ColumnName]),
                      (decimal)(row[RoutineMaintenance_Segment.Column_Width.ColumnName])
                    );
                result.Add(segment);
            }
        }
        return result;
    }

    /// <summary>
    /// Passes the segment on to the private range query; the empty list created first is replaced
    /// by that query's result.
    /// </summary>
    public IEnumerable<RoutineMaintenance> GetAllRoutineMaintenance(RoutineMaintenance.Segment segment)
    {
        IEnumerable<RoutineMaintenance> scheduled = new List<RoutineMaintenance>();
        scheduled = GetRoutineMaintenanceForSegment(segment);
        return scheduled;
    }


    public void DeleteFromDatabase(RoutineMaintenance routineMaintenance)
    {
        if (routineMaintenance.ID > 0)
        {
            // Only records with a positive ID reach the database; anything else is left untouched.
            DAL.Procs.ExecuteNonQuery(ConnectionProvider,true, "RoutineMaintenance_Delete", "@ID", routineMaintenance.ID);
            routineMaintenance.ID = -1;
        }
    }

    public void Delete(RoutineMaintenance.KindInformation kind)
    {
        if (kind.ID > 0)
        {
            // This uses the unqualified ExecuteNonQuery with CommandType.Text rather than a stored
            // procedure, building the statement from the table and column names in the
            // RoutineMaintenance_kind metadata and the integer id.
            ExecuteNonQuery(ConnectionProvider, "DELETE FROM " + RoutineMaintenance_kind.Table.TableName
                + " WHERE " + RoutineMaintenance_kind.Column_ID.ColumnName + " = " + kind.ID.ToString(), CommandType.Text);
            kind.ID = -1;
        }
    }

    /// <summary>
    /// An ID of -1 is the sentinel for "take the id from the row". Callers that already know the
    /// id, such as LoadByID, pass it in so the ID column is not read.
    /// </summary>
    private RoutineMaintenance toRoutineMaintenance(DataRow row, int ID = -1)
    {
        RoutineMaintenance.KindInformation kind = null;
        {
            // The kind is built from the Kind, Name and Description columns, so every procedure
            // that feeds this mapper must return those columns beside the maintenance columns.
            kind = new RoutineMaintenance.KindInformation((int)(row["Kind"]),
               row["Name"].ToSafeString(),
               row["Description"].ToSafeString());
        }
        if (ID == -1)
            ID = (int)(row["ID"]);
        return new RoutineMaintenance(ID, kind,
             row[RoutineMaintenance_scheduled.Column_Location.ColumnName].ToSafeString(),
             row[RoutineMaintenance_scheduled.Column_Description.ColumnName].ToSafeString(),
             (DateTime)row[RoutineMaintenance_scheduled.Column_StartDate.ColumnName],
             (DateTime)row[RoutineMaintenance_scheduled.Column_FinishDate.ColumnName],
            row[RoutineMaintenance_scheduled.Column_SourceFund.ColumnName].ToSafeString(),
            (RoutineMaintenance.StatusId)(int)((short)row[RoutineMaintenance_scheduled.Column_Status.ColumnName]),
            (long)row[RoutineMaintenance_scheduled.Column_EstimatedCosts.ColumnName],
            (long)row[RoutineMaintenance_scheduled.Column_TotalCosts.ColumnName],
             row[RoutineMaintenance_scheduled.Column_Memo.ColumnName].ToSafeString()
        );
    }
}
