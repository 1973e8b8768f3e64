/*
 * Defines the median lookup value type and the lookup that loads code and description rows from
 * zlkBRIDGE_Median, sorted by description, for Lookups.MedianLookup.
 */
namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class MedianLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        public MedianLookupValue()
        {
        }

        public MedianLookupValue(int id, string desc)
            : base(id, desc)
        {
        }
    }

    public class MedianLookup : DALRINOR.Common.DB.PCL.Lookup<MedianLookupValue>
    {
        public MedianLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_Median ORDER BY description",
                DAL.OMDAL.ConnectionProvider)
        {
        }
    }
}
