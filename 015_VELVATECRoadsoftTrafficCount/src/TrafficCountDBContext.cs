/*
 * Database context exposing one set of traffic count custom-field add-on records, built from a
 * connection provider and its language service.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class TrafficCountDBContext : DBContext
    {
		public DBSet<TrafficCountCustomFieldsAddOn> TrafficCountCustomFields {get; set; }
		
		public TrafficCountDBContext(IDBConnectionProvider connectionProvider)
			: base(connectionProvider, connectionProvider.LanguageService)
		{ }
    }
}
