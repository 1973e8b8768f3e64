using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// A tag that map annotations can be found by.
    /// </summary>
    public class TagLookupValue : LookupValue
    {
        public TagLookupValue() : base() { }
        public TagLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// The map annotation tags of MapAnnotation_zlk_Tag, sorted by description.
    /// </summary>
    public class TagLookup : Lookup<TagLookupValue>
    {
        public TagLookup() :
            base("SELECT Code, Description FROM [dbo].[MapAnnotation_zlk_Tag] ORDER BY Description", SharedDAL.OM.ConnectionProvider)
        {
        }
    }
}
