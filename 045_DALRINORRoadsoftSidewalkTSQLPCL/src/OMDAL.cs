/*
 * Gives the T-SQL form of the sidewalk object-model data layer, built on a base that is handed the
 * T-SQL language service. The constructor stores the schema DAL and session id, and the list-item
 * DAL is created on first use. ParamBuild turns chosen column parameters of a model into the flat
 * name/value array used for parameterized queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using ISchemaDAL = DALRINOR.Common.DB.PCL.DALUtils.ISchemaDAL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using static DALRINOR.Roadsoft.Sidewalk.OM.PCL.DAL;

namespace DALRINOR.Roadsoft.Sidewalk.TSQL.PCL
{
    public class OMDAL : SidewalkOMDAL, IDAL
    {
        internal static Object[] ParamBuild<T>(String[] param, T item)
        {
            List<object> retVal = new List<object>();
            Dictionary<String, PropertyInfo> model = typeof(T).GetRuntimeProperties().Where(prop => prop.GetCustomAttribute(typeof(ColumnAttribute)) != null).
                ToDictionary(kvp => "@" + ((ColumnAttribute)kvp.GetCustomAttribute(typeof(ColumnAttribute))).Name, kvp => kvp);
            foreach (string p in param)
            {
                retVal.Add(p);
                retVal.Add(model[p].GetValue(item));
            }

            return retVal.ToArray();
        }

        private ISchemaDAL SchemaDAL { get; set; }



        public OMDAL(IDBConnectionProvider connectionInfo, ISchemaDAL schemaDAL, Guid session) : base(connectionInfo, TsqlLanguageService.Current, false)
        {
            SchemaDAL = schemaDAL;
            Session = session;
        }

        public override Guid Session { get; }

        private ISidewalkListItemDAL _SidewalkListItem;
        /// <summary>
        /// Built on first read and then reused, so every caller of this OMDAL shares one list-item
        /// DAL.
        /// </summary>
        public override ISidewalkListItemDAL SidewalkListItem => _SidewalkListItem ?? (_SidewalkListItem = new SidewalkListItemDAL());

        public bool IsMobile => false;
    }
}
