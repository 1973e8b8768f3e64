using System;
using System.Collections.ObjectModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road {

    /// <summary>
    /// Data access layer for LDC Ratings.
    /// </summary>
    public class LDCRatingDAL : DALBase, ILDCRatingDAL {

        #region * * * Constructors * * *

        /// <summary>
        /// Create a new LDCRatingDAL object.
        /// </summary>
        /// <param name="connectionProvider">The connection provider to use for all database calls.</param>
        public LDCRatingDAL( IDBConnectionProvider connectionProvider )
            : base( connectionProvider ) {
            // Nothing to do here.
        }

        #endregion

        #region * * * ILDCRatingDAL Methods * * *

        /// <summary>
        /// Gets all rating sections for a LDCSegmentRating
        /// </summary>
        /// <param name="ratingSegID">Rating Segment ID</param>
        public DataTable GetRatings( int ratingSegID ) {
            // Ratings for an LDC segment are never read through this class; any call throws.
            throw new NotImplementedException( "GetRatings should only be called from LDC." );
        }

        #endregion

        #region * * * IAssetActivityDAL Members * * *

        /// <summary>
        /// None of the activity members work on this class. Each one throws, so LDCRating records
        /// must be loaded, saved and deleted by some other path.
        /// </summary>
        public ObservableCollection<LDCRating> LoadActivities( int assetID ) {
            throw new NotImplementedException( "LDCRating LoadActivities is not implemented." );
        }

        public ObservableCollection<LDCRating> LoadActivities( int assetID, int subAssetID ) {
            throw new NotImplementedException( "LDCRating LoadActivities is not implemented." );
        }

        public void Delete( Int32 id ) {
            throw new NotImplementedException( "LDCRating Delete is not implemented." );
        }

        public Int32 Save( LDCRating rating ) {
            throw new NotImplementedException( "LDCRating Save is not implemented." );
        }

        #endregion
    }
}
