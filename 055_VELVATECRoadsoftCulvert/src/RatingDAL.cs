/*
 * Reads, saves and deletes culvert ratings through stored procedures, using the connection
 * provider given to the constructor. Lists and single ratings come back as raw DataTables, while
 * Save and Delete take a Rating object and return nothing. The activity-interface members are not
 * implemented and throw NotSupportedException when called.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Data Access Layer for the Rating Class
    /// </summary>
    public class RatingDAL : DALBase, IRatingDAL, IAssetActivityDAL<Rating>
    {
        public RatingDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        { }

        public void Delete(Rating rating)
        {
            // Passes both the rating's own ID and the ID of the culvert that owns it.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "CulvertRating_Delete", "@ID", rating.ID, "@CulvertID", rating.CulvertID);
        }

        public DataTable GetRatings(int culvertID)
        {
            // The culvert ID is sent under the parameter name @ID, not @CulvertID as in the other
            // calls of this class.
            return Procs.GetDataTable(ConnectionProvider, true, "CulvertRating_List", "@ID", culvertID);
        }

        public DataTable GetRating(int culvertID, int ratingID)
        {
            return Procs.GetDataTable(ConnectionProvider, true, "dbo.CulvertRating_Select", "@CulvertID", culvertID, "@RatingID", ratingID);
        }

        public void Save(Rating rating)
        {
            // All rating fields go in one upsert call, and no ID is read back, so a caller saving
            // a new rating does not learn its new ID from here.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "dbo.CulvertRating_Upsert",
                "@CulvertID", rating.CulvertID, // Existing Culvert ID
                "@RatingID", rating.ID, // Existing Rating ID (not needed for insert)
                "@MaintDate", rating.Date,
                "@Rating", rating.CulvertRating,
                "@ChnnlRatng", rating.ChannelRating,
                "@WatrwayRtg", rating.WaterwayRating,
                "@Inspector", rating.Inspector,
                "@Memo", rating.Memo); 
        }

        #region IAssetActivityDAL

        public ObservableCollection<Rating> LoadActivities(int assetID)
        {
            // Ratings are listed through GetRatings; any call to these interface members throws.
            throw new NotSupportedException();
        }

        public ObservableCollection<Rating> LoadActivities(int assetID, int subAssetID)
        {
            throw new NotSupportedException();
        }

        public int Create(Rating rating)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
