/*
 * Strategy models are database rows identified by Guid, each paired with an in-memory strategy
 * object. EntityMirrorExtendibleStrategyModel supplies name and description columns and Guid-based
 * equality. StrategyModel<TModel, TStrategy> keeps one static ToolBox per closed generic type:
 * Register stores a strategy for a model, and the Strategy property looks it up on first use and
 * caches it. RegisteredStrategyUnloadedException reports a model whose strategy is not loaded,
 * citing its Guid, name and description.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
    public abstract class EntityMirrorExtendibleStrategyModel : DatabaseEntity, System.IEquatable<EntityMirrorExtendibleStrategyModel>
    {
        [StringLength(100, MinimumLength = 3)]
        [Column(nameof(DisplayName), System.Data.SqlDbType.VarChar, 100)]
        [DisplayName("Name")]
        public virtual string DisplayName { get; set; } = "";

        [Column(nameof(DetailedDescription), System.Data.SqlDbType.VarChar)]
        [DisplayName("Detailed Description")]
        public string DetailedDescription { get; set; } = "";

        protected EntityMirrorExtendibleStrategyModel(IStorageContext storageContext, IDBSet dbSet) : base(storageContext,
            dbSet)
        {
        }

        protected EntityMirrorExtendibleStrategyModel()
        {
        }

        /// <summary>
        /// Two models with the same Guid are equal even if they are different instances or have
        /// different IDs.
        /// </summary>
        public bool Equals(EntityMirrorExtendibleStrategyModel other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return Guid == other.Guid;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The object overload also requires the exact same runtime type, which the typed
            // overload above does not check.
            if (obj.GetType() != GetType()) return false;

            return Equals((EntityMirrorExtendibleStrategyModel) obj);
        }

        public override int GetHashCode()
        {
            // Hashes only the Guid, matching Equals, and replaces the base Guid-plus-ID hash; a
            // null Guid hashes to 0.
            return Guid?.GetHashCode() ?? 0;
        }

        public static bool operator ==(EntityMirrorExtendibleStrategyModel left, EntityMirrorExtendibleStrategyModel right)
        {
            // object.Equals handles null on either side and then calls the virtual Equals(object),
            // so two nulls compare equal.
            return Equals(left, right);
        }

        public static bool operator !=(EntityMirrorExtendibleStrategyModel left, EntityMirrorExtendibleStrategyModel right)
        {
            return !Equals(left, right);
        }
    }

    public class RegisteredStrategyUnloadedException : System.Exception
    {
        public RegisteredStrategyUnloadedException(EntityMirrorExtendibleStrategyModel strategy) : base(
                "Strategy has not yet been loaded during this runtime. " +
                "Please load all registered strategies before using or validating the framework. " +
                $@"Strategy Identifier: '{strategy.Guid}' {System.Environment.NewLine} " +
                $@"Strategy Name: '{strategy.DisplayName}' {System.Environment.NewLine} " +
                $@"Strategy Description '{strategy.DetailedDescription}'")
        {

        }
    }

    public abstract class StrategyModel<TModel, TStrategy> : EntityMirrorExtendibleStrategyModel where TModel : StrategyModel<TModel, TStrategy>, new()
    {
        /// <summary>
        /// Static in a generic class, so each TModel and TStrategy pair has its own toolbox, shared
        /// by all of its instances.
        /// </summary>
        internal static StrategyToolBox<TModel, TStrategy> ToolBox { get; } = new StrategyToolBox<TModel, TStrategy>();

        private TStrategy _Strategy;
        
        public static void Register(TModel model, TStrategy strategy)
        {
            ToolBox.Register(model, strategy);
        }

        /// <summary>
        /// Looked up with this instance as TModel and stored in _Strategy; a null result is not
        /// cached, so the lookup repeats on the next access.
        /// </summary>
        public TStrategy Strategy => _Strategy ?? (_Strategy = ToolBox.GetValueOrThrow(this as TModel));


        protected StrategyModel()
        {
        }

        protected StrategyModel(IStorageContext storageContext, IDBSet dbSet) : base(storageContext, dbSet)
        {
        }
    }
}
