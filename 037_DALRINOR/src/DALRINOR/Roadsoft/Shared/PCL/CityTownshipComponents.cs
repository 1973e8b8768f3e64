/*
 * Defines two lookups, city/township and ownership; each pairs a value type with a static "Other"
 * placeholder of id 0 and a Lookup whose base receives a SQL query ordered by description and the
 * shared SharedDAL.OM connection provider.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class CityTownshipLookupValue : LookupValue
    {
        public CityTownshipLookupValue() : base()
        {
            // empty constructor
        }

        public CityTownshipLookupValue(int id, string desc) : base(id, desc)
        {
            // empty constructor
        }

        /// <summary>
        /// One static instance shared by all callers, with id 0 and description "Other".
        /// </summary>
        public static readonly CityTownshipLookupValue UndefinedValue = new CityTownshipLookupValue(0, "Other");
    }

    public class CityTownshipLookup : Lookup<CityTownshipLookupValue>
    {
        /// <summary>
        /// FIPSCODE is aliased to code so this result has the same code and description columns as
        /// the ownership query.
        /// </summary>
        public CityTownshipLookup() :
             base("SELECT FIPSCODE as code, description FROM zlkFW_FIPS ORDER BY description", SharedDAL.OM.ConnectionProvider)
        {
        }
    }

    public class CityTownshipOwnershipLookupValue : LookupValue
    {
        public CityTownshipOwnershipLookupValue() : base()
        {
            // empty constructor
        }

        public CityTownshipOwnershipLookupValue(int id, string desc) : base(id, desc)
        {
            // empty constructor
        }

        public static readonly CityTownshipOwnershipLookupValue UndefinedValue = new CityTownshipOwnershipLookupValue(0, "Other");
    }

    public class CityTownshipOwnershipLookup : Lookup<CityTownshipOwnershipLookupValue>
    {
        public CityTownshipOwnershipLookup() :
             base("SELECT code, description FROM zlkROAD_Ownership ORDER BY description", SharedDAL.OM.ConnectionProvider)
        {
        }
    }
}
