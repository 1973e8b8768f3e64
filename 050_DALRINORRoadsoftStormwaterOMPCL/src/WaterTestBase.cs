/*
 * Gives water-test activity records a beaker icon and shows each record as its occurrence date.
 * The storage set and module settings pass straight through to ActivityBase, which supplies
 * OccurrenceDate.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    [DALRINOR.Common.Extensions.PCL.Icon("beaker", typeof(Properties.Resources))]
    public abstract class WaterTestBase<T> : ActivityBase<T> 
        where T : ActivityBase<T>, new() 
    {
        protected WaterTestBase(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings)
            : base(dbSet, moduleSettings)
        {
        }

        /// <summary>
        /// Hidden from property browsers.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override string DisplayValue
        {
            get
            {
                // The "d" format gives the current culture's short date pattern, with no time
                // part.
                return OccurrenceDate.ToString("d");
            }
        }
    }
}
