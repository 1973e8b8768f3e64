/*
 * Defines the section loss rating lookup value type and a lookup filled from Code and description
 * rows of zlkBRIDGE_SectionLossRating, sorted by description. DAL.OMDAL must be assigned before
 * construction, because its ConnectionProvider is read here.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class SectionLossRatingLookupValue : LookupValue
    {
        public SectionLossRatingLookupValue() { }
        public SectionLossRatingLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class SectionLossRatingLookup : Lookup<SectionLossRatingLookupValue>
    {
        public SectionLossRatingLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_SectionLossRating ORDER BY description", 
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }
}
