/*
 * Acts as the Sidewalk module's registry of lookup lists, each held in a static field and built on
 * first read from an App.OM source with its own name and edit flags. Because the fields are
 * static, every caller shares the same lists until ResetLookups clears them, and the next read
 * then builds a new one. FindValuesByType and its generic form look up a list by comparing the
 * requested type with the runtime type of each list in a fixed order, and they throw
 * NotImplementedException when none matches. The class also raises LookupEditorRequested for
 * callers asking for an editor, and it converts implicitly to the module's
 * EntityMirrorLookupManager.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    public class Lookups : ILookupManager
    {
        /// <summary>
        /// Created once as the class loads and returned by Instance, which has no setter.
        /// </summary>
        private static Lookups _Instance  = new Lookups();

        // Used to access the project containing Lookups
        public static EntityMirrorLookupManager CustomLookupManager => App.OM.Sidewalk.LookupManager;

        #region BaseLookups

        /// <summary>
        /// Returns the Lookup Instance.
        /// </summary>
        public static Lookups Instance
        {
            get { return _Instance; }
        }

        /// <summary>
        /// Perform cleanup of Lookups due to requirement of Entity that hasn't been setup.
        /// </summary>
        public static void ResetLookups()
        {
            // Only drops the cached lists. Nothing is rebuilt here; each property creates a new
            // list from App.OM on its next read, and code that already holds a list keeps the old
            // object.
            _ActivityLookup = null;
            _ADAComplianceLookup = null;
            _ConditionLookup = null;
            _CurbRampLookup = null;
            _MaterialLookup = null;
            _ObstructionLookup = null;
            _OwnerMaintainerLookup = null;
            _RelationToStreetLookup = null;
            _SideOfStreetLookup = null;
            _WorkReasonLookup = null;
            _WorkOrderStatusLookup = null;
            _WorkOrderPriorityLookup = null;
            _WorkAuthorizationLookup = null;
        }

        #endregion

        #region Work Order Lookups

        /// <summary>
        /// Backing caches for the lazy properties below. Null means "not built yet", and
        /// ResetLookups sets every one back to null.
        /// </summary>
        private static EntityMirrorLookup<Condition> _ConditionLookup;
        private static EntityMirrorLookup<CurbRampLookupValue> _CurbRampLookup;
        private static EntityMirrorLookup<SidewalkMaterialLookupValue> _MaterialLookup;
        private static EntityMirrorLookup<ObstructionLookupValue> _ObstructionLookup;
        private static EntityMirrorLookup<RelationToStreetLookupValue> _RelationToStreetLookup;
        private static EntityMirrorLookup<SideOfStreet> _SideOfStreetLookup;
        private static EntityMirrorLookup<ADACompliance> _ADAComplianceLookup;
        private static EntityMirrorLookup<Activity> _ActivityLookup;
        private static EntityMirrorLookup<WorkReason> _WorkReasonLookup;
        /// <summary>
        /// Status and priority are plain Lookup lists built from App.OM.ConnectionProvider rather
        /// than mirrored lists, so they get no LookupName or edit flags.
        /// </summary>
        private static Lookup<WorkOrderStatusLookupValue> _WorkOrderStatusLookup;
        private static Lookup<WorkOrderPriorityLookupValue> _WorkOrderPriorityLookup;
        private static EntityMirrorLookup<WorkAuthorization> _WorkAuthorizationLookup;
        private static EntityMirrorLookup<OwnerMaintainer> _OwnerMaintainerLookup;

        /// <summary>
        /// Each property uses the ?? pattern. The first read creates the list and stores it in the
        /// field, and later reads return that same object. Only Condition sets an ascending
        /// SortOrder.
        /// </summary>
        [Editable(true)]
        public static EntityMirrorLookup<Condition> ConditionLookup => _ConditionLookup ?? (_ConditionLookup =
            new EntityMirrorLookup<Condition>(App.OM.Condition) { LookupName = "Condition", SortOrder = System.ComponentModel.ListSortDirection.Ascending });

        [Editable(true)]
        public static EntityMirrorLookup<CurbRampLookupValue> CurbRampLookup => _CurbRampLookup ?? (_CurbRampLookup =
            new EntityMirrorLookup<CurbRampLookupValue>(App.OM.CurbRamp) { LookupName = "Curb/Ramp" });

        [Editable(true)]
        public static EntityMirrorLookup<SidewalkMaterialLookupValue> MaterialLookup => _MaterialLookup ?? (_MaterialLookup =
            new EntityMirrorLookup<SidewalkMaterialLookupValue>(App.OM.Material) { LookupName = "Material" });

        /// <summary>
        /// Obstruction is the only list that sets RaiseListChangedEvents and explicitly allows
        /// edit, add and remove.
        /// </summary>
        [Editable(true)]
        public static EntityMirrorLookup<ObstructionLookupValue> ObstructionLookup => _ObstructionLookup ?? (_ObstructionLookup =
            new EntityMirrorLookup<ObstructionLookupValue>(App.OM.ObstructionLookupValue) { LookupName = "Obstruction", RaiseListChangedEvents = true, AllowEdit = true, AllowNew = true, AllowRemove = true });

        [Editable(true)]
        public static EntityMirrorLookup<RelationToStreetLookupValue> RelationToStreetLookup => _RelationToStreetLookup ?? (_RelationToStreetLookup =
            new EntityMirrorLookup<RelationToStreetLookupValue>(App.OM.RelationToStreet) { LookupName = "Relation to Street" });

        /// <summary>
        /// Side of Street and ADA Compliance turn off editing, adding and removing and also set
        /// IsEditable to false, matching their Editable(false) attribute.
        /// </summary>
        [Editable(false)]
        public static EntityMirrorLookup<SideOfStreet> SideOfStreetLookup => _SideOfStreetLookup ?? (_SideOfStreetLookup =
            new EntityMirrorLookup<SideOfStreet>(App.OM.SideOfStreet) { LookupName = "Side of Street", AllowEdit = false, AllowNew = false, AllowRemove = false, IsEditable = false });

        [Editable(false)]
        public static EntityMirrorLookup<ADACompliance> ADAComplianceLookup => _ADAComplianceLookup ?? (_ADAComplianceLookup =
            new EntityMirrorLookup<ADACompliance>(App.OM.ADACompliance) { LookupName = "ADA Compliance", AllowEdit = false, AllowNew = false, AllowRemove = false, IsEditable = false });

        [Editable(true)]
        public static EntityMirrorLookup<Activity> ActivityLookup => _ActivityLookup ?? (_ActivityLookup =
            new EntityMirrorLookup<Activity>(App.OM.Activity) { LookupName = "Activity" });

        [Editable(true)]
        public static EntityMirrorLookup<WorkReason> WorkReasonLookup => _WorkReasonLookup ?? (_WorkReasonLookup =
            new EntityMirrorLookup<WorkReason>(App.OM.WorkReason) { LookupName = "Work Order Reason" });

        public static Lookup<WorkOrderStatusLookupValue> WorkOrderStatusLookup => _WorkOrderStatusLookup ?? (_WorkOrderStatusLookup =
            new Lookup<WorkOrderStatusLookupValue>(App.OM.ConnectionProvider));

        public static Lookup<WorkOrderPriorityLookupValue> WorkOrderPriorityLookup => _WorkOrderPriorityLookup ?? (_WorkOrderPriorityLookup =
            new Lookup<WorkOrderPriorityLookupValue>(App.OM.ConnectionProvider));

        [Editable(true)]
        public static EntityMirrorLookup<WorkAuthorization> WorkAuthorizationLookup => _WorkAuthorizationLookup ?? (_WorkAuthorizationLookup =
            new EntityMirrorLookup<WorkAuthorization>(App.OM.WorkAuth) { LookupName = "Work Authorization" });

        [Editable(true)]
        public static EntityMirrorLookup<OwnerMaintainer> OwnerMaintainerLookup => _OwnerMaintainerLookup ?? (_OwnerMaintainerLookup =
            new EntityMirrorLookup<OwnerMaintainer>(App.OM.OwnerMaintainer) { LookupName = "Owner/Maintainer" });

        #endregion

        #region ILookupManager

        public event EventHandler<string> LookupEditorRequested;

        /// <summary>
        /// Only passes the lookup name on to subscribers. If nothing is subscribed, the
        /// null-conditional call does nothing.
        /// </summary>
        public void RequestLookupEditor(string name)
        {
            LookupEditorRequested?.Invoke(this, name);
        }

        #endregion

        public RoadsoftModuleType ModuleType => RoadsoftModuleType.Sidewalk;

        public object[] FindValuesByType(Type type)
        {
            // The argument must be the list's own type, for example
            // typeof(EntityMirrorLookup<CurbRampLookupValue>), not the value type. Each GetType
            // call first reads the property, so testing in order builds every list up to the
            // match. Work reason, ADA compliance and both work-order lists have no branch here and
            // end in NotImplementedException.
            if (type == ConditionLookup.GetType())
                return ConditionLookup.ToArray();
            else if (type == CurbRampLookup.GetType())
                return CurbRampLookup.ToArray();
            else if (type == ObstructionLookup.GetType())
                return ObstructionLookup.ToArray();
            else if (type == RelationToStreetLookup.GetType())
                return RelationToStreetLookup.ToArray();
            else if (type == ActivityLookup.GetType())
                return ActivityLookup.ToArray();
            else if (type == WorkAuthorizationLookup.GetType())
                return WorkAuthorizationLookup.ToArray();
            else if (type == OwnerMaintainerLookup.GetType())
                return OwnerMaintainerLookup.ToArray();
            else if (type == MaterialLookup.GetType())
                return MaterialLookup.ToArray();
            else if (type == SideOfStreetLookup.GetType())
                return SideOfStreetLookup.ToArray();
            else
                throw new NotImplementedException();
        }

        public EntityMirrorLookup<T> FindValuesByType<T>()
            where T : BaseLookupValue<T>, ILookupValue, IEntityModel, IDatabaseEntity, new()
        {
            // Checks the same nine lists in the same order as the non-generic overload. With T =
            // ObstructionLookupValue, typeof(EntityMirrorLookup<ObstructionLookupValue>) matches
            // the third test and the cast returns ObstructionLookup.
            if(typeof(EntityMirrorLookup<T>) == ConditionLookup.GetType())
            {
                return ConditionLookup as EntityMirrorLookup<T>;
            }else if(typeof(EntityMirrorLookup<T>) == CurbRampLookup.GetType())
            {
                return CurbRampLookup as EntityMirrorLookup<T>;
            }else if (typeof(EntityMirrorLookup<T>) == ObstructionLookup.GetType())
            {
                return ObstructionLookup as EntityMirrorLookup<T>;
            }else if(typeof(EntityMirrorLookup<T>) == RelationToStreetLookup.GetType())
            {
                return RelationToStreetLookup as EntityMirrorLookup<T>;
            }else if(typeof(EntityMirrorLookup<T>) == ActivityLookup.GetType())
            {
                return ActivityLookup as EntityMirrorLookup<T>;
            }else if(typeof(EntityMirrorLookup<T>) == WorkAuthorizationLookup.GetType())
            {
                return WorkAuthorizationLookup as EntityMirrorLookup<T>;
            }else if(typeof(EntityMirrorLookup<T>) == OwnerMaintainerLookup.GetType())
            {
                return OwnerMaintainerLookup as EntityMirrorLookup<T>;
            }
            else if (typeof(EntityMirrorLookup<T>) == MaterialLookup.GetType())
            {
                return MaterialLookup as EntityMirrorLookup<T>;
            }
            else if (typeof(EntityMirrorLookup<T>) == SideOfStreetLookup.GetType())
            {
                return SideOfStreetLookup as EntityMirrorLookup<T>;
            }
            else
            {
                // Reached for a T whose mirrored list is not in the chain above, for example
                // WorkReason or ADACompliance.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Ignores the converted instance and always returns App.OM.Sidewalk.LookupManager, so
        /// converting even a null Lookups yields that manager.
        /// </summary>
        public static implicit operator EntityMirrorLookupManager(Lookups self) => CustomLookupManager;
        public string Name => "Sidewalk";
    }
}
