/*
 * Gives utility projects a base that passes the data set and module settings straight to
 * ProjectBase and overrides Statuses to return the application's shared static project-status
 * lookup on every read.
 */
namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    using DALRINOR.Entity.Storage;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

    public abstract class UtilityProjectBase<T> : ProjectBase<T>
        where T : UtilityProjectBase<T>, new()
    {
        protected UtilityProjectBase(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings)
            : base(dbSet, moduleSettings)
        {
        }

        public override EntityMirrorLookup<ProjectStatusLookupValue> Statuses
        {
            get { return App.StaticLookups.ProjectStatuses; }
        }
    }
}
