using System;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// Provides a schema agnostic storage for queries
    /// </summary>
    [Obsolete("Use the ISQLLanguageService interface to get queries locally rather than a bag passed around.")]
    public class QueryBag
    {
        /// <summary>
        /// Provides a schema agnostic storage for queries
        /// </summary>
        public QueryBag(string create, string createOrUpdate, string retrieve, string update, string delete, string retrieveByID, string createIdentityInsert, string createWithID)
        {
            Create = create;
            CreateOrUpdate = createOrUpdate;
            Retrieve = retrieve;
            Update = update;
            Delete = delete;
            RetrieveByID = retrieveByID;
            // The createWithID argument is accepted but not stored anywhere.
            CreateIdentityInsert = createIdentityInsert;
        }
        /// <summary>
        /// A create query
        /// </summary>
        public string Create { get; }

        /// <summary>
        /// A create or update query
        /// </summary>
        public string CreateOrUpdate { get; }

        /// <summary>
        /// A retreive query
        /// </summary>
        public string Retrieve { get; }

        /// <summary>
        /// A get entity by its Id
        /// </summary>
        public string RetrieveByID { get; }

        /// <summary>
        /// An update query
        /// </summary>
        public string Update { get; }

        /// <summary>
        /// A delete query
        /// </summary>
        public string Delete { get; }

        /// <summary>
        /// A create query that allows for a custom value for the entities Id to be specified
        /// </summary>
        public string CreateIdentityInsert { get; }
    }
}
