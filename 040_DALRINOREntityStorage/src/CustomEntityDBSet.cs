/*
 * Gives CustomEntityInstance rows a DBSet that is also marked ICustomFieldCompatibleLinq; both
 * constructors pass their arguments straight to DBSet, which needs a connection provider and an
 * SQL language service.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DALRINOR.Entity.Storage
{
    public class CustomEntityDBSet : DBSet<CustomEntityInstance>, ICustomFieldCompatibleLinq
    {
        private readonly List<Type> _CompatibleTypes = new List<Type>();

        /// <summary>
        /// Two param Constructor
        /// </summary>
        /// <param name="connectionProvider"></param>
        /// <param name="languageService"></param>
        public CustomEntityDBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService)
            : base(connectionProvider, languageService) { }

        /// <summary>
        /// Same as the two-argument form, but also hands an EntityDBInitializer unchanged to the
        /// base constructor.
        /// </summary>
        public CustomEntityDBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService, EntityDBInitializer entityInitializer)
            : base(connectionProvider, languageService, entityInitializer) { }
    }
}
