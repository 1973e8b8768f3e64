namespace VELVATEC.DBEntities
{
    /// <summary>
    /// The namespace of the database entities that the Brirotra bridge importer imports; none of its members is called yet.
    /// </summary>
    public static class DBEntities
    {
    }
}

namespace VELVATEC.DBEntities.FW_Enums
{
    /// <summary>
    /// The namespace of the framework enums that the Brirotra bridge importer imports; none of its members is called yet.
    /// </summary>
    public static class FWEnums
    {
    }
}
