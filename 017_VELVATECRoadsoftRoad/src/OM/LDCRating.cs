using System.Data;
using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A rating of a segment taken with the data collector (LDC). The road module neither loads nor stores
    /// these itself: its data access refuses every call.
    /// </summary>
    public class LDCRating
    {
    }

    public interface ILDCRatingDAL : IAssetActivityDAL<LDCRating>
    {
        DataTable GetRatings(int ratingSegID);
        void Delete(int id);
        int Save(LDCRating rating);
    }
}
