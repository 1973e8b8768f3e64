/*
 * Lookup over a table's Code, Description and Inactive columns, with the ordering text passed
 * separately to the base; create, update and delete are handed to the value's own methods.
 */
using DALRINOR.Common.DB.PCL;
using System;
using System.ComponentModel;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public sealed class InactiveLookup<T> : EnhancedLookup<T> where T : InactiveLookupValue, new()
    {
        public InactiveLookup(String tableName, String ordering)
            : base("SELECT Code, Description, Inactive FROM " + tableName, ordering, SharedDAL.OM.ConnectionProvider)
        { this.Table = tableName; }

        public override String Table { get; }
        public override void Delete(T val) { val.Delete(); }
        public override bool LookupValueInUse(EnhancedLookupValue val) { return val.IsInUse(); }
        public override void Update(T val) { val.Update(); }
        public override T Create(ref T val)
        {
            // The ref parameter is replaced with the instance Create returns.
            val = (T)val.Create();
            return val;
        }
        public override T Default() { return new T(); }
    }
}
