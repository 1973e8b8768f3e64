/*
 * Reads and saves one culvert through two dbo stored procedures, using the connection provider
 * held by the base class. GetCulvert sends only the culvert ID and returns the procedure's result
 * table as is. Save flattens a Culvert object into one long parameter list, including the IDs of
 * its nested lookup objects and its scheduled maintenance details. The class keeps no state beyond
 * the inherited connection provider, so its two methods can be called in any order.
 */
namespace VELVATEC.Roadsoft.Culvert
{
    using System.Data;
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.Extensions.PCL;
    using VELVATEC.Roadsoft.Culvert.OM.PCL;
    using VELVATEC.Common.DB.DALUtils;

    /// <summary>
    /// Microsoft SQL Server specific Culvert Data Access Layer
    /// </summary>
    public class CulvertDAL : DALBase, ICulvertDAL
    {
        ///<summary>
        /// Construct a CulvertDAL
        ///</summary>
        ///<param name="connectionProvider"></param>
        public CulvertDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        /// <summary>
        /// Return Culvert data for the specified CulvertID
        /// </summary>
        /// <param name="culvertID">The CulvertID</param>
        /// <returns>The Culvert data table</returns>
        public DataTable GetCulvert(int culvertID)
        {
            // Procedure parameters follow the procedure name as name and value pairs; here the
            // only pair is the culvert ID. The boolean before the procedure name is true here but
            // false in Save, so copy the right one when adding calls.
            return Procs.GetDataTable(ConnectionProvider, true, "dbo.Culvert_Select", "@CulvertID", culvertID);
        }

        /// <summary>
        /// Save Culvert data
        /// </summary>
        /// <param name="culvert">The Culvert data object</param>
        public void Save(OM.PCL.Culvert culvert)
        {
            // Each parameter name is followed directly by its value, so adding or removing one
            // without its partner shifts every later pair. Several names differ from the property
            // they carry: @SizeUnit gets HeightUnit and @CovrUnit gets DepthOfCoverUnit. Waterway,
            // the entrance and exit structures, MaterialSubtype, Owner, Custodian and
            // scheduledMaintenance with its Activity and MaterialSubtype are read through .ID. If
            // any of them is null, a NullReferenceException is thrown before the procedure runs.
            // WallThicknessNote is the only value passed through ToSafeString.
            Procs.ExecuteNonQuery(
                ConnectionProvider,
                false,
                "dbo.Culvert_Update",
                "@ID", culvert.ID,
                "@UserCvrtNo", culvert.UserCulvertNo,
                "@Waterway", culvert.Waterway.ID,
                "@SkewAngle", culvert.SkewAngle,
                "@NumCulvs", culvert.NumberOfCulverts,
                "@DateBuilt", culvert.DateBuilt,
                "@fINLkesAct", culvert.IsInlandLakesAct,
                "@fWetProAct", culvert.IsWetlandProtectionAct,
                "@sDesc", culvert.Description,
                "@EntrStruct", culvert.EntranceStructure.ID,
                "@ExitStruct", culvert.ExitStructure.ID,
                "@Memo", culvert.Memo,
                "@Height", culvert.Height,
                "@Width", culvert.Width,
                "@SizeUnit", culvert.HeightUnit,
                "@WidthUnit", culvert.WidthUnit,
                "@Length", culvert.Length,
                "@LengthUnit", culvert.LengthUnit,
                "@Span", culvert.Span,
                "@SpanUnit", culvert.SpanUnit,
                "@Rise", culvert.Rise,
                "@RiseUnit", culvert.RiseUnit,
                "@DepthCovr", culvert.DepthOfCover,
                "@CovrUnit", culvert.DepthOfCoverUnit,
                "@UpRoadElev", culvert.UpstreamRoadSurfaceElevation,
                "@DnRoadElev", culvert.DownstreamRoadSurfaceElevation,
                "@UpInvertElev", culvert.UpstreamInvertElevation,
                "@DnInvertElev", culvert.DownstreamInvertElevation,
                "@ElevUnit", culvert.ElevationUnit,
                "@SMActivity", culvert.scheduledMaintenance.Activity.ID,
                "@SMMonth", culvert.scheduledMaintenance.Month,
                "@SMYear", culvert.scheduledMaintenance.Year,
                "@MaterialType", culvert.MaterialType,
                "@MaterialSubType", culvert.MaterialSubtype.ID,
                "@ShapeType", culvert.ShapeType,
                "@SMMaterialType", culvert.scheduledMaintenance.MaterialType,
                "@SMMaterialSubType", culvert.scheduledMaintenance.MaterialSubtype.ID,
                "@WallThickness", culvert.WallThickness,
                "@WallThicknessUnit", culvert.WallThicknessUnit,
                "@WallThicknessNote", culvert.WallThicknessNote.ToSafeString(),
                "@OwnerCode", culvert.Owner.ID,
                "@CustodianCode", culvert.Custodian.ID,
                "@InspectionFrequency", culvert.InspectionFrequency,
                "@NextInspectionYear", culvert.NextInspectionYear);
        }
    }
}
