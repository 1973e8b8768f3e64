/*
 * Reads and writes the culvert default values through two dbo stored procedures, using the
 * connection provider held by the base class. Unlike the single-culvert access class, neither call
 * takes an identifying key, and both use the Procs overload that has no boolean argument.
 */
namespace VELVATEC.Roadsoft.Culvert
{
    using System.Data;
    using DALRINOR.Common.DB.PCL;
    using VELVATEC.Roadsoft.Culvert.OM.PCL;
    using VELVATEC.Common.DB.DALUtils;

    /// <summary>
    /// Microsoft SQL Server specific CulvertDefault Data Access Layer
    /// </summary>
    public class CulvertDefaultDAL : DALBase, ICulvertDefaultDAL
    {

        ///<summary>
        /// Construct a CulvertDefaultDAL
        ///</summary>
        ///<param name="connectionProvider"></param>
        public CulvertDefaultDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        /// <summary>
        /// Return CulvertDefault data
        /// </summary>
        /// <returns>The CulvertDefault data table </returns>
        public DataTable GetCulvertDefault()
        {
            // The procedure is called with no parameters, so the returned table depends only on
            // what dbo.CulvertDefault_Select selects.
            return Procs.GetDataTable(ConnectionProvider, "dbo.CulvertDefault_Select");
        }

        /// <summary>
        /// Save CulvertDefault data
        /// </summary>
        /// <param name="culvertDefault">The CulvertDefault data object</param>
        public void Save(OM.PCL.CulvertDefault culvertDefault)
        {
            // No ID or key is sent; the values go to an upsert procedure as name and value pairs
            // that must stay aligned. Material and Shape feed @MaterialType and @ShapeType.
            // UseDefaults goes to @fUseDefaults. Waterway, MaterialSubtype and both structure
            // objects are read through .ID, so a null one throws before the call.
            Procs.ExecuteNonQuery(
                ConnectionProvider,
                "dbo.CulvertDefault_Upsert",
                "@Waterway", culvertDefault.Waterway.ID,
                "@MaterialType", culvertDefault.Material,
                "@MaterialSubType", culvertDefault.MaterialSubtype.ID,
                "@ShapeType", culvertDefault.Shape,
                "@SkewAngle", culvertDefault.SkewAngle,
                "@NumCulvs", culvertDefault.NumberOfCulverts,
                "@fInLkesAct", culvertDefault.IsInlandLakesAct,
                "@fWetProAct", culvertDefault.IsWetlandProtectionAct,
                "@sDesc", culvertDefault.Description,
                "@EntrStruct", culvertDefault.EntranceStructure.ID,
                "@ExitStruct", culvertDefault.ExitStructure.ID,
                "@Height", culvertDefault.Height,
                "@Width", culvertDefault.Width,
                "@SizeUnit", culvertDefault.HeightUnit,
                "@Length", culvertDefault.Length,
                "@LengthUnit", culvertDefault.LengthUnit,
                "@WidthUnit", culvertDefault.WidthUnit,
                "@Span", culvertDefault.Span,
                "@SpanUnit", culvertDefault.SpanUnit,
                "@Rise", culvertDefault.Rise,
                "@RiseUnit", culvertDefault.RiseUnit,
                "@DepthCovr", culvertDefault.DepthOfCover,
                "@CovrUnit", culvertDefault.DepthOfCoverUnit,
                "@fUseDefaults", culvertDefault.UseDefaults);
        }
    }
}
