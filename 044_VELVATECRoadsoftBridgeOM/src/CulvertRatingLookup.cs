/*
 * Defines the culvert rating lookup value type and a lookup filled from Code and description rows
 * of zlkBRIDGE_CulvertRtg, sorted by description. DAL.OMDAL must be assigned before construction,
 * because its ConnectionProvider is read here.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class CulvertRatingLookupValue : LookupValue
    {
        public CulvertRatingLookupValue() { }
        public CulvertRatingLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class CulvertRatingLookup : Lookup<CulvertRatingLookupValue>
    {
        public CulvertRatingLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_CulvertRtg ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
}
