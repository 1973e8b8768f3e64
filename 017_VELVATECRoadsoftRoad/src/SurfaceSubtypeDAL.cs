/*
 * Reads and writes surface subtype records through stored procedures, using the connection
 * provider handed to DALBase. Insert and Update send the same width, curve and MIRE values, but
 * only Insert sends @SurfTypeID and reads back a new @Code. LoadFromID maps one result row into a
 * SurfaceSubtype, and Delete removes a record by its ID.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Road.OM;
using System.Data;
using System.Data.SqlClient;

namespace VELVATEC.Roadsoft.Road
{
    public class SurfaceSubtypeDAL : DALBase, ISurfaceSubtypeDAL
    {
        public SurfaceSubtypeDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) { }

        /// <summary>
        /// Writes a new surface subtype through the insert procedure and returns the same instance
        /// with its ID assigned from the procedure's output @Code.
        /// </summary>
        public SurfaceSubtype Insert(SurfaceSubtype surfaceSubtype)
        {
            // Passed apart from the name/value pairs so its Direction can be set to Output and its
            // value read after the call.
            var newID = new SqlParameter("@Code", SqlDbType.SmallInt) { Direction = ParameterDirection.Output };
            Procs.ExecuteNonQueryWithOutput(ConnectionProvider, "dbo.ROAD_zlk_SurfaceSubTypeInsert", new[] { newID },
                "@SurfTypeID", surfaceSubtype.SurfTypeID,
                "@Description", surfaceSubtype.Description,
                "@Abbreviation", surfaceSubtype.Abbreviation,
                "@DefRoadWidth", surfaceSubtype.DefaultRoadWidth,
                "@DefLSWidth", surfaceSubtype.DefaultLeftShoulderWidth,
                "@DefRSWidth", surfaceSubtype.DefaultRightShoulderWidth,
                "@CurveID", surfaceSubtype.CurveID,
                "@MIRESurfaceType", surfaceSubtype.MireSurfaceType);

            // The smallint code is widened to the int ID, and the same object is changed in place
            // and returned, so the caller's reference now carries the new ID.
            surfaceSubtype.ID = System.Convert.ToInt32(newID.Value);

            return surfaceSubtype;
        }

        public SurfaceSubtype LoadFromID(int subtypeID)
        {
            DataTable dt = Procs.GetDataTable(ConnectionProvider, "dbo.ROAD_SurfaceSubtype_Load",
                "@subtypeID", subtypeID);

            // Both zero rows and more than one row give null rather than an exception, so callers
            // must check for null.
            if (dt.Rows.Count != 1)
                return null;

            DataRow row = dt.Rows[0];

            // Field<T> unboxes directly, so each column type must match exactly (smallint to
            // short, tinyint to byte, and so on) and these columns must not be null, or an
            // InvalidCastException is raised.
            short SubtypeID = row.Field<short>("ID");
            string Description = row.Field<string>("Description");
            string Abbreviation = row.Field<string>("Abbreviation");
            short SurfTypeID = row.Field<short>("SurfTypeID");
            string SurfaceType = row.Field<string>("SurfaceType");
            byte RatingType = row.Field<byte>("RatingType");
            decimal DefRoadWidth = row.Field<decimal>("DefRoadWidth");
            decimal DefLSWidth = row.Field<decimal>("DefLSWidth");
            decimal DefRSWidth = row.Field<decimal>("DefRSWidth");
            short CurveID = row.Field<short>("CurveID");
            string Curve = row.Field<string>("Curve");
            bool Archive = row.Field<bool>("Archive");

            // MIRE surface type
            // Since this is possibly null I'm using this extension method
            byte MIRESurfaceType = row["MIRESurfaceType"].ToValueOrDefault<byte>();

            return new SurfaceSubtype(SubtypeID, Description, Abbreviation, SurfTypeID,
                SurfaceType, RatingType, DefRoadWidth, DefLSWidth, DefRSWidth,
                CurveID, Curve, Archive, MIRESurfaceType);
        }

        public void Update(SurfaceSubtype surfaceSubtype)
        {
            // Keyed by @Code, the same name Insert uses for its output; no @SurfTypeID is sent, so
            // the parent surface type is not among the values passed.
            Procs.ExecuteNonQuery(ConnectionProvider, "dbo.ROAD_zlk_SurfaceSubTypeUpdate",
                "@Code", surfaceSubtype.ID,
                "@Description", surfaceSubtype.Description,
                "@Abbreviation", surfaceSubtype.Abbreviation,
                "@DefRoadWidth", surfaceSubtype.DefaultRoadWidth,
                "@DefLSWidth", surfaceSubtype.DefaultLeftShoulderWidth,
                "@DefRSWidth", surfaceSubtype.DefaultRightShoulderWidth,
                "@CurveID", surfaceSubtype.CurveID,
                "@MIRESurfaceType", surfaceSubtype.MireSurfaceType);
        }

        public void Delete(SurfaceSubtype surfaceSubtype)
        {
            // Only the ID is read from the object; none of its other values are sent.
            Procs.ExecuteNonQuery(ConnectionProvider, "ROAD_zlk_SurfaceSubtypeDelete",
                "@SurfSubtypeID", surfaceSubtype.ID);
        }
    }
}
