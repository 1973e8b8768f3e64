/*
 * Reads a single point-marking row from dbo.PMARK_Point by ID and writes a PointMark object's
 * values back into that row. Save only updates, so a PointMark whose ID has no row changes
 * nothing. The lookup-valued properties Color, MarkType and Material are stored by their IDs.
 */
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.PointPMark.OM;

namespace VELVATEC.Roadsoft.PointPMark
{
    public class PointMarkDAL : DALBase, IPointMarkDAL
    {
        public PointMarkDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public System.Data.DataTable GetPointMark(int pmarkID)
        {
            // Returns an empty table when no row has this ID.
            string sql = @"SELECT * FROM dbo.PMARK_Point WHERE ID=@ID ";

            return DALUtils.Inline.GetDataTable(ConnectionProvider, true, sql, "@ID", pmarkID);
        }

        public void Save(VELVATEC.Roadsoft.PointPMark.OM.PointMark pointMark)
        {
            // Several columns differ from the parameter and property names. ColorID takes
            // Color.ID, Applied takes DateApplied, Offset takes LateralOffset, UserReference takes
            // UserReferenceDistance, and ScheduledReplaceYear takes ScheduledReplacementYear. The
            // FROM names the same table being updated, so only the row matching ID changes.
            string sql = @"UPDATE dbo.PMARK_Point SET 
                           AreaOfMaterial=@AreaOfMaterial,
                           BlackContrast=@BlackContrast,
                           ColorID=@Color,
                           Condition=@Condition,
                           Applied=@DateApplied,
                           Description=@Description,
                           InspectionDate=@InspectionDate,
                           LaneDirection=@LaneDirection,
                           Offset=@LateralOffset,
                           Length=@Length,
                           LengthUnit=@LengthUnit,
                           MarkType=@MarkType,
                           Material=@Material,
                           MaterialThickness=@MaterialThickness,
                           Memo=@Memo,
                           OffsetSide=@OffsetSide,
                           OffsetUnit=@OffsetUnit,
                           ProjectID=@ProjectID,
                           Recessed=@Recessed,
                           ScheduledReplaceYear=@ScheduledReplaceYear,
                           UserReference=@UserReference,
                           UserRefUnit=@UserRefUnit,
                           Width=@Width,
                           WidthUnit=@WidthUnit
                        FROM PMARK_Point
                        WHERE ID=@ID";

            // Color, MarkType and Material are dereferenced for their IDs while the argument list
            // is built. If any of them is null, a NullReferenceException is thrown before any SQL
            // runs.
            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, false, sql,
                "@ID", pointMark.ID,
                "@AreaOfMaterial", pointMark.AreaOfMaterial,
                "@BlackContrast", pointMark.BlackContrast,
                "@Color", pointMark.Color.ID,
                "@Condition", pointMark.Condition,
                "@DateApplied", pointMark.DateApplied,
                "@Description", pointMark.Description,
                "@InspectionDate", pointMark.InspectionDate,
                "@LaneDirection", pointMark.LaneDirection,
                "@LateralOffset", pointMark.LateralOffset,
                "@Length", pointMark.Length,
                "@LengthUnit", pointMark.LengthUnit,
                "@MarkType", pointMark.MarkType.ID,
                "@Material", pointMark.Material.ID,
                "@MaterialThickness", pointMark.MaterialThickness,
                "@Memo", pointMark.Memo,
                "@OffsetSide", pointMark.OffsetSide,
                "@OffsetUnit", pointMark.OffsetUnit,
                "@ProjectID", pointMark.ProjectID,
                "@Recessed", pointMark.Recessed,
                "@ScheduledReplaceYear", pointMark.ScheduledReplacementYear,
                "@UserReference", pointMark.UserReferenceDistance,
                "@UserRefUnit", pointMark.UserReferenceUnit,
                "@Width", pointMark.Width,
                "@WidthUnit", pointMark.WidthUnit
                );
        }
    }
}
