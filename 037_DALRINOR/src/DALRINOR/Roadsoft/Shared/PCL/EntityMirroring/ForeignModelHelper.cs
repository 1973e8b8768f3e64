/*
 * Relays the lifecycle events of an IForeignModelHandler to one method per event, passing the
 * module's current selection as the parent model. The constructor subscribes four handlers and
 * Dispose removes the same four, so while the helper is not disposed the handler keeps it
 * referenced. On creating, a new inspection copies condition grade and probability of failure from
 * the latest existing one, and a new work order is filled from the selection. On delete, the link
 * between the selection and the deleted model is removed, while the created and saved events reach
 * empty methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Carries the affected model, the models passed alongside it and the relationship resolver,
    /// which the delete path uses to reach the junction table.
    /// </summary>
    public class ForeignModelEventArgs : EventArgs
    {
        public ForeignModelEventArgs(object model, IEnumerable<object> currentModels, IRelationshipResolver relationship)
        {
            Model = model;
            CurrentModels = currentModels;
            Resolver = relationship;
        }

        public object Model { get; }

        public IEnumerable<object> CurrentModels { get; }

        public IRelationshipResolver Resolver { get; }
    }

    public class ForeignModelHelper<T> : IDisposable where T : MirrorableShapeBaseModel<T>, new()
    {
        private readonly IForeignModelHandler _ModelHandler;
        private readonly IModuleSelection<T> _Selection;

        public ForeignModelHelper(IForeignModelHandler modelHandler, IModuleSelection<T> selection)
        {
            _ModelHandler = modelHandler;
            _Selection = selection;
            modelHandler.ForeignModelCreated += ModuleDockParent_ForeignModelCreated;
            modelHandler.ForeignModelSaved += ModuleDockParent_ForeignModelSaved;
            modelHandler.ForeignModelCreating += ModuleDockParent_ForeignModelCreating;
            modelHandler.ForeignModelDeleted += ModuleDockParent_ForeignModelDeleted;
        }

        private void ModuleDockParent_ForeignModelDeleted(object sender, ForeignModelEventArgs e)
        {
            // Each relay reads CurrentModuleSelection when the event fires, so the parent is
            // whatever is selected at that moment.
            ForeignModelDeleted(_Selection.CurrentModuleSelection, e);
        }

        private void ModuleDockParent_ForeignModelCreating(object sender, ForeignModelEventArgs e)
        {
            ForeignModelCreating(_Selection.CurrentModuleSelection, e);
        }

        private void ModuleDockParent_ForeignModelSaved(object sender, ForeignModelEventArgs e)
        {
            ForeignModelSaved(_Selection.CurrentModuleSelection, e);
        }

        private void ModuleDockParent_ForeignModelCreated(object sender, ForeignModelEventArgs e)
        {
            ForeignModelCreated(_Selection.CurrentModuleSelection, e);
        }

        public void ForeignModelCreating(T currentModuleSelection, ForeignModelEventArgs args)
        {
            // With no current models the new inspection keeps its own values. Otherwise the entry
            // with the latest OccurrenceDate is chosen, and every entry is cast to IInspection, so
            // a list holding any other type throws InvalidCastException.
            if (args.Model.GetType().IsRoadsoftInspectionType() && args.CurrentModels.Any())
            {
                IInspection current = (IInspection) args.CurrentModels.OrderByDescending(ob => ((IInspection) ob).OccurrenceDate).First();
                IInspection model = (IInspection) args.Model;
                model.ConditionGrade = current.ConditionGrade;
                model.ProbabilityOfFailure = current.ProbabilityOfFailure;
            }

            if (args.Model.GetType().IsRoadsoftWorkOrderType())
            {
                IWorkOrder model = (IWorkOrder)args.Model;
                // The work order is filled from the selection, which must implement
                // ITypeCategoryEntity, together with an empty activity context list.
                IEnumerable<ITypeCategoryEntity> workActivityContext = new List<ITypeCategoryEntity>();
                model.PopulateWorkOrderItems((ITypeCategoryEntity)currentModuleSelection, workActivityContext);
            }
        }

        public void ForeignModelCreated(T currentModuleSelection, ForeignModelEventArgs args)
        {
        }

        public void ForeignModelSaved(T currentModuleSelection, ForeignModelEventArgs foreignModelEventArgs)
        {
        }

        public void ForeignModelDeleted(T currentModuleSelection, ForeignModelEventArgs args)
        {
            // Removal goes through the resolver's junction table with the selection's DBSet
            // connection provider, and runs only when there is no junction table or the default
            // one is used.
            if (!args.Resolver.RelData.HasJunctionTable || args.Resolver.RelData.JunctionTable.IsDefaultJunctionTable)
            {
                args.Resolver.RelData.JunctionTable.RemoveLink(currentModuleSelection, (IEntityModel)args.Model, ((IDAL)currentModuleSelection.DBSet).ConnectionProvider);
            }
        }

        public void Dispose()
        {
            _ModelHandler.ForeignModelCreated -= ModuleDockParent_ForeignModelCreated;
            _ModelHandler.ForeignModelSaved -= ModuleDockParent_ForeignModelSaved;
            _ModelHandler.ForeignModelCreating -= ModuleDockParent_ForeignModelCreating;
            _ModelHandler.ForeignModelDeleted -= ModuleDockParent_ForeignModelDeleted;
        }
    }
}
