/*
 * Reading CreateSqlScript or Name throws NotSupportedException, because Initialize always throws
 * before either value is set.
 */
using System;

namespace DALRINOR.Entity.Storage
{
    public class StoredProcInitializer : SQLInitializer
	{
        protected override void Initialize()
        {
            throw new NotSupportedException("Stored procedure initialization is not supported.");
        }
    }
}
