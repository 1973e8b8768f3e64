/*
 * Defines the channel rating lookup value type and a lookup filled from Code and description rows
 * of zlkBRIDGE_ChannelRtg, sorted by description. DAL.OMDAL must be assigned before construction,
 * because its ConnectionProvider is read here.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class ChannelRatingLookupValue : LookupValue
    {
        public ChannelRatingLookupValue() { }
        public ChannelRatingLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class ChannelRatingLookup : Lookup<ChannelRatingLookupValue>
    {
        public ChannelRatingLookup()
            : base("SELECT Code, description FROM zlkBRIDGE_ChannelRtg ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
}
