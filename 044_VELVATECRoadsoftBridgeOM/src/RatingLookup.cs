/*
 * Defines the rating lookup value type and a lookup filled from Code and description rows of
 * zlkBRIDGE_Rating, sorted by description. DAL.OMDAL must be set before construction.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class RatingLookupValue : LookupValue
    {
        public RatingLookupValue() { }
        public RatingLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class RatingLookup : Lookup<RatingLookupValue>
    {
        public RatingLookup() : base("SELECT Code, description FROM zlkBRIDGE_Rating ORDER BY description", DAL.OMDAL.ConnectionProvider) { }
    }
}
