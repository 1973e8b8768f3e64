using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Curve;

namespace VELVATEC.Roadsoft.Road
{
	/// <summary>
	/// Performs DB routines for curves.
	/// </summary>
	public class CurveDAL : DALBase, ICurveDAL
	{
    /// <summary>
    /// Sentinel ID for a curve that has no database ID yet; Load maps every negative ID to it and
    /// Save treats it as a new curve.
    /// </summary>
    public static readonly short DEFAULT_CURVE_ID = -1;
    
    #region Constructors
		public CurveDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
		{
		}
		#endregion

		#region Public Procedures
    public OM.Curve Load(short curveID)
    {		
      DataTable table = Procs.GetDataTable(ConnectionProvider, true, "ROAD_GetCurve", new object[] {"@CurveID", curveID} );
      // Exactly one row is required; zero or several rows throw with the count in the message.
      if (table.Rows.Count != 1)
        throw new RoadOMException(table.Rows.Count.ToString() + " rows returned when 1 was expected.");
      DataRow row = table.Rows[0];
      OM.Curve curve = new OM.Curve();
      // Any negative requested ID becomes DEFAULT_CURVE_ID, so the data from that row gets saved
      // under a new ID.
      curve.ID = (curveID < 0) ? DEFAULT_CURVE_ID : curveID;
      curve.Description = row["Description"].ToString();
      curve.CriticalDistressPoint = Convert.ToInt16(row["cDP"]);
      curve.CurveModel = Convert.ToByte(row["CurveModel"]);
      curve.RatingScale = Convert.ToInt16(row["NumPoints"]);
      // CurveDetail takes the curve, so the fields set above are assigned before it is built, and
      // the BRATETOR map is built from the detail.
      curve.CurveDetail = new CurveDetail(curve);
      curve.BRATETORRatingMap = VELVATEC.Roadsoft.Road.Curve.CurveFunctions.BuildBRATETORRatingMap(curve.CurveDetail, curve.CriticalDistressPoint);
      // A null or zero Alpha falls back to defaults: Alpha 1, DSL from the first BRATETOR map entry,
      // and cDP' equal to cDP.
      if (!row.IsNull("Alpha") && Convert.ToDouble(row["Alpha"]) != 0)
      {
        curve.Alpha = Convert.ToDouble(row["Alpha"]);
        curve.DSL = Convert.ToDouble(row["DSL"]);
        curve.CriticalDistressPointPrime = Convert.ToDouble(row["cDPPrime"]);
      }
      else
      {
        curve.Alpha = 1;
        curve.DSL = curve.BRATETORRatingMap[0].BRATETOR;
        curve.CriticalDistressPointPrime = curve.CriticalDistressPoint;
      }
      return curve;
    }

    public void Delete(short curveID)
    {
      Procs.ExecuteNonQuery(ConnectionProvider, "ROAD_Curve_Delete", new object[] { "@id", curveID });
    }
    
    public void Save(OM.Curve curve)
    {
      try
      {
        // A new curve gets the highest existing ID plus one, e.g. IDs 1, 2 and 5 give 6. With no
        // curves the new ID is 1.
        if (curve.ID == DEFAULT_CURVE_ID)
        {
          using (DataTable allCurves = Procs.GetDataTable(ConnectionProvider, "dbo.ROAD_GetCurves"))
          {
            curve.ID = (short)(from row in allCurves.AsEnumerable()
                               select (short)row["ID"] + 1).DefaultIfEmpty(1).Max();
          }
        }
        // A CurveModel of 0 means none was chosen, so SuggestedModel is used. The model is
        // 1-based, which is why ModelCurvePopt is indexed with CurveModel - 1.
        curve.CurveModel = (curve.CurveModel == 0) ? curve.SuggestedModel : curve.CurveModel;

        object[] parameters = new object[] { "@id", curve.ID,
                                             "@Description", curve.Description,
                                             "@CurveModel", curve.CurveModel,
                                             "@NumPoints", curve.RatingScale,
                                             "@cDP", curve.CriticalDistressPoint,
                                             "@Alpha", curve.ModelCurvePopt[curve.CurveModel - 1][0],
                                             "@DSL", curve.ModelCurvePopt[curve.CurveModel - 1][1],
                                             "@cDPPrime", curve.ModelCurvePopt[curve.CurveModel - 1][2] };
        Procs.ExecuteNonQuery(ConnectionProvider,"ROAD_Curve_Update", parameters);
        // The detail rows are saved after the curve row and take the curve's possibly new ID.
        curve.CurveDetail.CurveID = curve.ID;
        curve.CurveDetail.Save();
      }
      catch (Exception ex)
      {
        // Errors are shown to the user and not rethrown, so a caller cannot tell whether the save
        // succeeded.
        CommonUtils.DisplayException(ex);
      }

    }

		/// <summary>
		/// Get a list of info used to update the curve list.
		/// </summary>
		/// <returns>List of curves.</returns>
		public DataTable GetCurveList()
		{
			DataTable curves = new DataTable();
      try
      {
        // On failure the empty table created above is returned after the error is shown.
        curves = Procs.GetDataTable(ConnectionProvider, "dbo.ROAD_GetCurves");
        // Remove any curves that were added incorrectly from this list.
        foreach (DataRow row in curves.Select("ID = 30"))
        {
          row.Delete();
        }
        // Commits the deletions so the rows leave the table and are not just marked Deleted.
        curves.AcceptChanges();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex);
      }
			return curves;
		}

		#endregion
	}
}
