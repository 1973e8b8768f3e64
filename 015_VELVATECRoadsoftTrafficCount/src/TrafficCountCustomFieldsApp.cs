/*
 * Holds the single TrafficCountDBContext that custom-field code reads; DBContext stays null until
 * Initialize runs.
 */
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class TrafficCountCustomFieldsApp
    {
        public static TrafficCountDBContext DBContext { get; private set; }

        public static void Initialize(IDBConnectionProvider connectionProvider)
        {
            DBContext = new TrafficCountDBContext(connectionProvider);
        }
    }
}
