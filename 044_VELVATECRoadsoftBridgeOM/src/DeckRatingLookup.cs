/*
 * Defines the deck rating lookup value type and a lookup filled from Code and description rows of
 * zlkBRIDGE_DeckRtg, sorted by description. DAL.OMDAL must be assigned before construction,
 * because its ConnectionProvider is read here.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class DeckRatingLookupValue : LookupValue
    {
        public DeckRatingLookupValue() { }
        public DeckRatingLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class DeckRatingLookup : Lookup<DeckRatingLookupValue>
    {
        public DeckRatingLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_DeckRtg ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
}
