/*
 * Holds shared delete, update and retrieve query rewrites that make data collect tables
 * soft-delete rows, flag updates and hide deleted rows. InitializeLDCCrudMechanics stores the
 * set's connection provider in static state, clears the three cached mechanics, and then reads the
 * lazy properties so that new mechanics are built and attached to that set. The delete and
 * retrieve rewrites first check that the table really has an IsDeleted column, and they leave the
 * query unchanged when it does not. Because of this shared static state, the provider assignment
 * must come before the property reads.
 */
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{// PCL
    /// <summary>
    /// Static class holding CrudMechanic definitions for data collect tables
    /// </summary>
    public static class LDCCrudMechanicHelper
    {
        /// <summary>
        ///     Applied to tables to flag deleted records & remove records that are still new
        /// </summary>
        static CrudMechanic _DeleteReplace;
        static CrudMechanic DeleteReplace
        {
            get
            {
                if (_DeleteReplace == null)
                {
                    // The provider is copied into a local so the lambda keeps the provider of the
                    // set being initialized, even after ConnectionProvider is reassigned for a
                    // later set.
                    var provider = ConnectionProvider;
                    _DeleteReplace = new CrudMechanic(CrudOp.DELETE, QueryTerm.BASE)
                    {
                        QueryCustomization = (initializer, service, originalQuery, whereString) =>
                        {
                            // Without an IsDeleted column the table cannot soft-delete, so the
                            // generated DELETE is kept unchanged.
                            if (CrudHelper.ColumnExists((EntityDBInitializer)initializer, provider, service, LDCExportTables.IsDeleted.Name))
                            {
                                if (!whereString.IsNullOrEmpty())
                                {
                                    // Every matching row is marked IsDeleted=1 first. Rows that
                                    // are also IsNew=1 were never exported, so they are then
                                    // physically removed.
                                    return ("UPDATE " + service.TableKey(initializer.Table) + @"
                              SET " + LDCExportTables.IsDeleted.Name + @"=1 
                              WHERE " + whereString + @";
                              DELETE FROM " + service.TableKey(initializer.Table) + @" 
                              WHERE " + whereString + " AND " + LDCExportTables.IsNew.Name + "=1;");
                                }
                                else
                                {
                                    // With no where clause, rows are matched by the key column's
                                    // parameter. For a key named Id, this gives "WHERE Id=@Id" in
                                    // both statements.
                                    return ("UPDATE " + service.TableKey(initializer.Table) + @"
                              SET " + LDCExportTables.IsDeleted.Name + @"=1 
                              WHERE " + initializer.KeyPair.Value.Name + "=@" + initializer.KeyPair.Value.Name + ";" + @"
                              DELETE FROM " + service.TableKey(initializer.Table) + @" 
                              WHERE " + initializer.KeyPair.Value.Name + "=@" + initializer.KeyPair.Value.Name + " AND " + LDCExportTables.IsNew.Name + "=1;");
                                }
                            }

                            return originalQuery;
                        }
                    };
                }
                return _DeleteReplace;
            }
        }

        /// <summary>
        ///     Applied to tables that use IsUpdated field - updates IsUpdated to true whenever a table is updated
        /// </summary>
        static CrudMechanic _UpdateSet;
        static CrudMechanic UpdateSet
        {
            get
            {
                if (_UpdateSet == null)
                {
                    _UpdateSet = new CrudMechanic(CrudOp.UPDATE, QueryTerm.UPDATE)
                    {
                        UpdateCustomization = (originalQuery, parameters) =>
                        {
                            // The parameter name is appended first and then its value, 1, which
                            // sets IsUpdated to true.
                            parameters.Add("@" + LDCExportTables.IsUpdated.Name);
                            parameters.Add(1);

                            // The flag is injected right after SET. For example, "UPDATE t SET
                            // a=@a" becomes "UPDATE t SET IsUpdated=@IsUpdated, a=@a".
                            return originalQuery.Replace("SET", "SET " + LDCExportTables.IsUpdated.Name + "=@" + LDCExportTables.IsUpdated.Name + ",");
                        }
                    };
                }
                return _UpdateSet;
            }
        }

        /// <summary>
        ///     Applied to tables to hide deleted records
        /// </summary>
        static CrudMechanic _RetrieveWhere;
        static CrudMechanic RetrieveWhere
        {
            get
            {
                if (_RetrieveWhere == null)
                {
                    var provider = ConnectionProvider;
                    _RetrieveWhere = new CrudMechanic(CrudOp.RETRIEVE, QueryTerm.WHERE)
                    {
                        QueryCustomization = (initializer, service, originalQuery, whereString) =>
                        {
                            if (CrudHelper.ColumnExists((EntityDBInitializer)initializer, provider, service, LDCExportTables.IsDeleted.Name))
                                originalQuery += " AND " + service.TableKey(initializer.Table) + ".[" + LDCExportTables.IsDeleted.Name + "]=0 ";

                            return originalQuery;
                        }
                    };
                }
                return _RetrieveWhere;
            }
        }

        /// <summary>
        ///     Add IsNew, IsDeleted, IsUpdated to the CrudMechanic
        /// </summary>
        /// <param name="dbSet"></param>
        public static void InitializeLDCCrudMechanics(IDBSet dbSet)
        {
            // The crud lambdas capture this provider when they are built below, so each set
            // keeps the provider assigned for it.
            ConnectionProvider = dbSet.ConnectionProvider;

            //safety
            _DeleteReplace = null;
            // Clearing the caches forces the getters below to rebuild, so the new lambdas capture
            // the provider that was just assigned.
            _UpdateSet = null;
            _RetrieveWhere = null;

            dbSet.AddBuilder(DeleteReplace);
            dbSet.AddBuilder(UpdateSet);
            dbSet.AddBuilder(RetrieveWhere);
        }

        /// <summary>
        /// This is shared by all sets and is only read while a mechanic is being built.
        /// </summary>
        static IDBConnectionProvider ConnectionProvider { get; set; }


        public static void InitializeLDCCrudMechanics(IEnumerable<IDBSet> dbContextDBSets)
        {
            foreach (var dbSet in dbContextDBSets)
            {
                // Only tables flagged as data-collect editable get the mechanics. All other sets
                // are left unchanged.
                if (dbSet.EntityInitializer.Table.IsDataCollectEditable)
                    InitializeLDCCrudMechanics(dbSet);
            }
        }
    }
}
