/*
 * Removes every asset tied to the current segment, `_FWSegment.ID`, inside a transaction the
 * caller supplies. For each asset kind, one SQL batch deletes the geometry rows first, then the
 * feature rows, then the asset rows. The eight batches run one after another on the same
 * transaction. This method never commits or rolls back; that stays with the caller, so a failure
 * part way leaves the transaction's outcome to the caller.
 */
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using DALRINOR.Common.Extensions;
using DALRINOR.Entity;
using DALRINOR.Roadsoft.Shared.PCL;
using Microsoft.SqlServer.MessageBox;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    public partial class MapFWEdit : RSLDCBaseForm
    {
        void DeleteAssets(SqlTransaction trans)
        {
            // The order inside the batch matters. The `_GEO` rows are found only by joining
            // through `_FEA` (on UID) and `SIGN_Support` (on ID). If either parent were deleted
            // first, those joins would match nothing and the `_GEO` and `_FEA` rows for this
            // segment would remain.
            string sql = 
                @"DELETE geo
		                  FROM RSUser.TTK_Sign_GEO AS geo
			                  INNER JOIN RSUser.TTK_Sign_FEA shp ON geo.UID=shp.UID
                           INNER JOIN dbo.SIGN_Support s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID;
	
	                     DELETE shp FROM RSUser.TTK_Sign_FEA AS shp 
                           INNER JOIN dbo.SIGN_Support s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID; 

                        DELETE FROM dbo.SIGN_Support WHERE FWSegID = @FWSegID ";
            // The segment ID is bound as a parameter rather than placed into the SQL text. Every
            // batch below binds it the same way.
            DAL.Inline.ExecuteNonQuery(trans, sql,
            "@FWSegID", _FWSegment.ID);
            // Linear pavement markings follow the same geo, feature, asset pattern. This batch
            // also clears `LMARK_Inspection` and `LMARK_ProjectFWSegMst` rows keyed directly by
            // `FWSegID`. Those two tables are not joined to the map tables, so their position at
            // the end does not affect the earlier joins.
            sql =
                @"DELETE geo
		                  FROM RSUser.TTK_PMARKL_GEO AS geo
			                  INNER JOIN RSUser.TTK_PMARKL_FEA shp ON geo.UID=shp.UID
                           INNER JOIN dbo.LMARK_LinearSegment s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID;
	
	                     DELETE shp FROM RSUser.TTK_PMARKL_FEA AS shp 
                           INNER JOIN dbo.LMARK_LinearSegment s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID; 

                        DELETE FROM dbo.LMARK_LinearSegment WHERE FWSegID = @FWSegID; 
                        DELETE FROM dbo.LMARK_Inspection WHERE FWSegID = @FWSegID;
                        DELETE FROM dbo.LMARK_ProjectFWSegMst WHERE FWSegID = @FWSegID;
                        ";
            // Runs on the same transaction as the sign batch, so both sets of deletes fall under
            // the caller's single commit or rollback.
            DAL.Inline.ExecuteNonQuery(trans, sql,
                "@FWSegID", _FWSegment.ID);
            // Culverts use the same three-step order: geometry, feature, then the `CULVERT` rows
            // the joins depend on.
            sql =
                @"DELETE geo
		                  FROM RSUser.TTK_Culvert_GEO AS geo
			                  INNER JOIN RSUser.TTK_Culvert_FEA shp ON geo.UID=shp.UID
                           INNER JOIN dbo.CULVERT s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID;
	
	                     DELETE shp FROM RSUser.TTK_Culvert_FEA AS shp 
                           INNER JOIN dbo.CULVERT s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID; 

                        DELETE FROM dbo.CULVERT WHERE FWSegID = @FWSegID ";
            DAL.Inline.ExecuteNonQuery(trans, sql,
            "@FWSegID", _FWSegment.ID);

            // Driveways follow the same three-step order.
            sql =
                @"DELETE geo
		                  FROM RSUser.TTK_Driveway_GEO AS geo
			                  INNER JOIN RSUser.TTK_Driveway_FEA shp ON geo.UID=shp.UID
                           INNER JOIN dbo.Driveway s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID;
	
	                     DELETE shp FROM RSUser.TTK_Driveway_FEA AS shp 
                           INNER JOIN dbo.Driveway s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID; 

                        DELETE FROM dbo.Driveway WHERE FWSegID = @FWSegID ";
            DAL.Inline.ExecuteNonQuery(trans, sql,
            "@FWSegID", _FWSegment.ID);
            // Point pavement markings follow the same three-step order.
            sql =
                @"DELETE geo
		                  FROM RSUser.TTK_PMarkP_GEO AS geo
			                  INNER JOIN RSUser.TTK_PMarkP_FEA shp ON geo.UID=shp.UID
                           INNER JOIN dbo.PMARK_Point s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID;
	
	                     DELETE shp FROM RSUser.TTK_PMarkP_FEA AS shp 
                           INNER JOIN dbo.PMARK_Point s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID; 

                        DELETE FROM dbo.PMARK_Point WHERE FWSegID = @FWSegID ";
            DAL.Inline.ExecuteNonQuery(trans, sql,
            "@FWSegID", _FWSegment.ID);
            // Traffic count stations follow the same three-step order against `TCOUNT_Station`.
            sql =
                @"DELETE geo
		                  FROM RSUser.TTK_TrafficCount_GEO AS geo
			                  INNER JOIN RSUser.TTK_TrafficCount_FEA shp ON geo.UID=shp.UID
                           INNER JOIN dbo.TCOUNT_Station s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID;
	
	                     DELETE shp FROM RSUser.TTK_TrafficCount_FEA AS shp 
                           INNER JOIN dbo.TCOUNT_Station s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID; 

                        DELETE FROM dbo.TCOUNT_Station WHERE FWSegID = @FWSegID ";
            DAL.Inline.ExecuteNonQuery(trans, sql,
            "@FWSegID", _FWSegment.ID);
            // Sidewalks follow the same three-step order.
            sql =
                @"DELETE geo
		                  FROM RSUser.TTK_Sidewalk_GEO AS geo
			                  INNER JOIN RSUser.TTK_Sidewalk_FEA shp ON geo.UID=shp.UID
                           INNER JOIN dbo.Sidewalk s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID;
	
	                     DELETE shp FROM RSUser.TTK_Sidewalk_FEA AS shp 
                           INNER JOIN dbo.Sidewalk s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID; 

                        DELETE FROM dbo.Sidewalk WHERE FWSegID = @FWSegID ";
            DAL.Inline.ExecuteNonQuery(trans, sql,
            "@FWSegID", _FWSegment.ID);
            // `Grail` assets follow the same three-step order.
            sql =
                @"DELETE geo
		                  FROM RSUser.TTK_Grail_GEO AS geo
			                  INNER JOIN RSUser.TTK_Grail_FEA shp ON geo.UID=shp.UID
                           INNER JOIN dbo.Grail s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID;
	
	                     DELETE shp FROM RSUser.TTK_Grail_FEA AS shp 
                           INNER JOIN dbo.Grail s ON s.ID=shp.ID
		                  WHERE s.FWSegID = @FWSegID; 

                        DELETE FROM dbo.Grail WHERE FWSegID = @FWSegID ";
            DAL.Inline.ExecuteNonQuery(trans, sql,
            "@FWSegID", _FWSegment.ID);
            // Storm drainage structures are linked by `[Network].[PointReference]`, not by an
            // `FWSegID` column. The segment ID is matched against `LinkID`, and features are
            // matched through `AssetID`. `PointReference` rows are deleted last because the two
            // map-table deletes join through them.
            sql =
                @"DELETE geo
		                  FROM RSUser.TTK_Storm_DrainageStructure_GEO AS geo
			                  INNER JOIN RSUser.TTK_Storm_DrainageStructure_FEA shp ON geo.UID=shp.UID
                           INNER JOIN [Network].[PointReference] s ON s.AssetID=shp.ID
		                  WHERE s.LinkID = @FWSegID;
	
	                     DELETE shp FROM RSUser.TTK_Storm_DrainageStructure_FEA AS shp 
                           INNER JOIN [Network].[PointReference] s ON s.AssetID=shp.ID
		                  WHERE s.LinkID = @FWSegID; 

                        DELETE FROM [Network].[PointReference] WHERE LinkID = @FWSegID ";
            // This is the final batch. When it returns, every listed asset table has been cleared
            // for this segment within the caller's open transaction.
            DAL.Inline.ExecuteNonQuery(trans, sql,
            "@FWSegID", _FWSegment.ID);
        }
    }
}
