/*
 * Maps the road module's OtherRating records onto two stored procedures through the connection
 * provider given to the base class. Delete removes a record by ID, and Save creates or updates one
 * and returns the int ID that the procedure yields.
 */
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.Extensions;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Data Access Layer for the 
    /// OtherRating the Road Module
    /// </summary>
    public class OtherRatingDAL : DALBase, IOtherRatingDAL
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public OtherRatingDAL( IDBConnectionProvider connectionProvider)
            : base( connectionProvider)
        {
        }

        #endregion

        #region DataSet CRUD

        /// <summary>
        /// Delete a OtherRating by ID
        /// </summary>
        public void Delete( int id )
        {
            // Executes the delete procedure with the record ID as its only parameter. Nothing is
            // returned, so the caller cannot tell from here whether a row was removed.
            DALUtils.Procs.ExecuteNonQuery( ConnectionProvider,
                                            "dbo.ROAD_OtherRatingsDelete",
                                            "@ID", id );
        }

        /// <summary>
        /// Save an OtherRating
        /// </summary>
        public int Save( OtherRating otherRating )
        {
            // One procedure handles both create and update, chosen by the @ID passed in. The three
            // ratings are narrowed to byte before being sent. The scalar result is cast straight
            // to int, so a null or non-int result raises an exception at the cast.
            return ( int ) DALUtils.Procs.GetScalar( ConnectionProvider,
                                                     "dbo.ROAD_OtherRatingsCreateUpdate",
                                                     "@ID", otherRating.ID,
                                                     "@SegmentID", otherRating.SegmentID,
                                                     "@RatingDate", otherRating.Date,
                                                     "@BaseRating", ( byte ) otherRating.BaseRating,
                                                     "@DrainRating", ( byte ) otherRating.DrainRating,
                                                     "@RideRating", ( byte ) otherRating.RideRating );
        }

        #endregion
    }
}
