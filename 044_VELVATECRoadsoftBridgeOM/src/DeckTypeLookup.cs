/*
 * Defines the deck type lookup value type and a lookup filled from Code and description rows of
 * zlkBRIDGE_DeckType, sorted by description. DAL.OMDAL must be set before construction.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Bridge.OM;
namespace VELVATEC.Roadsoft.Bridge.OM
{
    public class DeckTypeLookupValue : LookupValue
    {
        public DeckTypeLookupValue() { }
        public DeckTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    public class DeckTypeLookup : Lookup<DeckTypeLookupValue>
    {
        public DeckTypeLookup() 
            : base("SELECT Code, description FROM zlkBRIDGE_DeckType ORDER BY description", DAL.OMDAL.ConnectionProvider)
        {
        }
    }
}
