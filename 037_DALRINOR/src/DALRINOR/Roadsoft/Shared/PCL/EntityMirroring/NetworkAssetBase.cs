/*
 * Provides the common state of network assets: a descriptive location, a memo, a type lookup, and
 * collections of work orders and inspections. Collection setters and change handlers keep every
 * current work order subscribed to its delete and completion events. Once
 * IsDatabaseStateInitialized is true, changes to either collection save the asset. When a work
 * order completes, the user is offered a new inspection seeded from the most recent one, and it is
 * saved and added if accepted. Delete and Dispose are applied to every child work order and
 * inspection before the asset itself.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using DALRINOR.Entity.View.CopyPaste;
using DALRINOR.MapComponent;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Base class for all Roadsoft Desktop Network Asset Types.
    /// </summary>
    public abstract class NetworkAssetBase<T, TProject, TWorkOrder, TInspection>
                           : MirrorableShapeBaseModel<T>
                           , ITypeCategoryEntity
                           , INetworkAsset<TProject, TWorkOrder, TInspection>
        where TProject : ProjectBase<TProject>, new()
        where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
        where TInspection : InspectionBase<TInspection, TWorkOrder>, new()
        where T : MirrorableShapeBaseModel<T>, INetworkAsset, IMirrorableShapeEntity, new()
    {
        /// <summary>
        /// Names "Type" as the property that EntityHostedLookupValue resolves against for this
        /// asset type.
        /// </summary>
        public class TypeRedirect : EntityHostedLookupValue<T, TypeRedirect>.IPropertyNameRedirect
        {
            public string PropertyName
            {
                get
                {
                    return "Type";
                }

            }
        }

        #region Public Properties

        public abstract bool IsLinearReferenced
        {
            get;
            set;
        }

        [Browsable(false)]
        public EntityMirrorLookup<ConfidenceGradeLookupValue>
                                        ConfidenceGradeLookup
        {
            get
            {
                // The lookup is created on first read and kept in a static field. It is therefore
                // shared by all instances of the closed generic type and built with the connection
                // provider of the first instance that read it.
                return _ConfidenceGradeLookupInternal
                    ?? (_ConfidenceGradeLookupInternal =
                    new EntityMirrorLookup<ConfidenceGradeLookupValue>(new DBSet<ConfidenceGradeLookupValue>(_DBSet.ConnectionProvider)));
            }
        }

        [Display(Order = 4)]
        [DisplayName("Administrative Information")]
        [View(ViewType.JustTitle)]
        public string AdministrativeInformation
        {
            get { return "Administrative Information"; }
        }

        [ReportDefault(false)]
        [ShapeField(DRAROVELFieldType.gisFieldTypeString, 255, 0, false, "Label")]
        [Column("DescriptiveLocation", SqlDbType.VarChar, 255)]
        [View(ViewType.JustString)]
        [DisplayName("Location")]
        [Abbreviation("Loctn")]
        [StringLength(255, MinimumLength = 0)]
        [Description("Additional asset location information.")]
        public string DescriptiveLocation
        {
            get
            {
                return _DescriptiveLocation;
            }

            set
            {
                _DescriptiveLocation = value;
                OnPropertyChanged("DescriptiveLocation");
            }
        }

        [Browsable(false)]
        public override string DisplayValue
        {
            get
            {
                // The type's display name is joined with the location. For example, the location
                // "Near bridge" gives "<type display name> Near bridge".
                return GetType().DisplayName() + " " + DescriptiveLocation;
            }
        }

        [Browsable(false)]
        [Foreign("3EE4C5BA-D44F-475A-AE7C-581A5B71D29C", "Inspections")]
        public ObservableCollection<TInspection> Inspections
        {
            get
            {
                return _Inspections;
            }

            set
            {
                // The collection handler is moved from the old collection to the new one, so only
                // the current list triggers saves.
                if (_Inspections != null)
                {
                    _Inspections.CollectionChanged -= _Inspections_CollectionChanged;
                }

                _Inspections = value;

                if (_Inspections != null)
                {
                    _Inspections.CollectionChanged += _Inspections_CollectionChanged;
                }

                OnPropertyChanged("Inspections");
            }
        }

        private void _Inspections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Saves wait until database state is initialized, so the collections assigned in the
            // constructor and during loading do not write.
            if (IsDatabaseStateInitialized)
            {
                Save();
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<LengthUnitLookupValue>
                                        LengthUnitLookup
        {
            get
            {
                // This returns the shared value set of the length-unit lookup, cast to the mirror
                // lookup type.
                return (EntityMirrorLookup<LengthUnitLookupValue>)LengthUnitLookupValue.Undefined.Values;
            }
        }

        [Column("Memo", SqlDbType.VarChar)]
        [View(ViewType.FullSize)]
        [DisplayName("Memo")]
        [Description("Additional information for this asset.")]
        [Parent("AdministrativeInformation")]
        public String Memo
        {
            get
            {
                return _Memo;
            }
            set
            {
                _Memo = value;
                OnPropertyChanged("Memo");
            }
        }

        [Browsable(false)]
        public virtual TInspection MostRecent
        {
            get
            {
                // Returns null when there are no inspections. Because the sort is stable, ties on
                // OccurrenceDate go to the earliest in collection order.
                return Inspections.OrderByDescending(si => si.OccurrenceDate).FirstOrDefault();
            }
        }

        #region Navigatable Properties for bound DataGrids
        [RoadsoftLabelField]
        [View(ViewType.Lookup)]
        [LookupProperty("Types", true)]
        [ForeignLookup("_Types")]
        [DisplayName("Type")]
        public virtual EntityHostedLookupValue<T, TypeRedirect> Type
        {
            get
            {
                return _Type;
            }

            set
            {
                _Type = value;
                OnPropertyChanged("Type");
            }
        }

        [Browsable(false)]
        public override IEnumerable<object> WorkOrdersBase
        {
            get
            {
                // Work orders are yielded lazily from the current collection each time this is
                // enumerated.
                foreach (TWorkOrder t in WorkOrders)
                {
                    yield return t;
                }
            }
        }

        [Browsable(false)]
        [Foreign("3EE4C5BA-D44F-475A-AE7C-581A5B71D29C", "WorkOrders")]
        public ObservableCollection<TWorkOrder> WorkOrders
        {
            get
            {
                return _WorkOrders;
            }

            set
            {
                // Delete and completion handlers are detached from every old work order and
                // attached to every new one. This keeps each work order in the current list
                // subscribed once, alongside the collection handler.
                if (_WorkOrders != null)
                {
                    foreach (TWorkOrder wo in _WorkOrders)
                    {
                        wo.DeleteRequested -= WorkOrder_DeleteRequested;
                        wo.WorkOrderCompleted -= WorkOrder_WorkOrderCompleted;
                    }
                    _WorkOrders.CollectionChanged -= _WorkOrders_CollectionChanged;
                }

                _WorkOrders = value;

                if (_WorkOrders != null)
                {
                    foreach (TWorkOrder wo in _WorkOrders)
                    {
                        wo.DeleteRequested += WorkOrder_DeleteRequested;
                        wo.WorkOrderCompleted += WorkOrder_WorkOrderCompleted;
                    }
                    _WorkOrders.CollectionChanged += _WorkOrders_CollectionChanged;
                }

                OnPropertyChanged("WorkOrders");
            }
        }
        #endregion

        #endregion

        //======== Private Data ====================================================================

        #region Private Data

        private static EntityMirrorLookup<ConfidenceGradeLookupValue>
                                                _ConfidenceGradeLookupInternal;

        private string _DescriptiveLocation = "";

        private ObservableCollection<TInspection> _Inspections;

        private String _Memo = "";

        private ObservableCollection<TProject> _Projects
            = new ObservableCollection<TProject>();

        private EntityHostedLookupValue<T, TypeRedirect> _Type
            = EntityHostedLookupValue<T, TypeRedirect>.Undefined;

        private ObservableCollection<TWorkOrder> _WorkOrders;

        #endregion

        //======== Constructors ====================================================================

        #region Constructors

        protected NetworkAssetBase(RoadsoftShapeDBSet<T> dbSet) : base(dbSet)
        {
            // Assigning through the setters attaches the collection and per-item handlers from the
            // start.
            WorkOrders = new ObservableCollection<TWorkOrder>();
            Inspections = new ObservableCollection<TInspection>();
        }

        #endregion

        //======== Public Methods ===================================================================

        #region Public Methods
        public override void DatabaseStateInitialized()
        {
            base.DatabaseStateInitialized();
        }
        public override void Delete()
        {
            // Child work orders and inspections are deleted before the asset's own row.
            foreach (TWorkOrder wo in WorkOrders)
            {
                wo.Delete();
            }

            foreach (TInspection insp in Inspections)
            {
                insp.Delete();
            }

            base.Delete();
        }
        public override void Dispose()
        {
            foreach (TWorkOrder wo in WorkOrders)
            {
                wo.Dispose();
            }
            foreach (TInspection insp in Inspections)
            {
                insp.Dispose();
            }
            base.Dispose();
        }
        public override void Save()
        {
            base.Save();
        }
        public override void Update()
        {
            base.Update();
        }
        #endregion
        #region Public Event Handlers

        private void _WorkOrders_CollectionChanged(
            object sender,
            NotifyCollectionChangedEventArgs e)
        {
            // Added work orders gain handlers and removed ones lose them. A Reset, as raised by
            // Clear, carries neither list, so no subscriptions change here.
            if (e.NewItems != null)
            {
                foreach (TWorkOrder newWO in e.NewItems)
                {
                    newWO.DeleteRequested += WorkOrder_DeleteRequested;
                    newWO.WorkOrderCompleted += WorkOrder_WorkOrderCompleted;
                }
            }

            if (e.OldItems != null)
            {
                foreach (TWorkOrder oldWO in e.OldItems)
                {
                    oldWO.DeleteRequested -= WorkOrder_DeleteRequested;
                    oldWO.WorkOrderCompleted -= WorkOrder_WorkOrderCompleted;
                }
            }


            if (IsDatabaseStateInitialized)
            {
                Save();
            }
        }

        private void WorkOrder_DeleteRequested(object sender,
            ForeignObjectActionRequestEventArgs<TWorkOrder> e)
        {
        }

        /*=====[ Workorders and Inspections ]=================================================*/

        public override async void WorkOrder_WorkOrderCompleted(
            object sender,
            EventArgs e)
        {
            // The sender must be a TWorkOrder. The new inspection copies its assignee and
            // occurrence date.
            TWorkOrder wo = (TWorkOrder)sender;
            TInspection insp = new TInspection() { InspectorName = wo.AssignedTo, OccurrenceDate = wo.OccurrenceDate };
            // With prior inspections, the condition grade and probability of failure are carried
            // over from the most recent one.
            if (Inspections.Any())
            {
                insp.ConditionGrade = this.MostRecent.ConditionGrade;
                insp.ProbabilityOfFailure = this.MostRecent.ProbabilityOfFailure;
            }

            insp.DatabaseStateInitialized();

            // The inspection is shown in the add dialog. Because the method is async void,
            // exceptions after this await are not returned to the caller.
            DALRINOR.Entity.View.Core.DialogResult dialogResult = await UIHelper.AddItem(_RSDBSet.ModuleSettings, insp);

            // The inspection is kept only on Yes or OK. Adding it also triggers the collection
            // handler's save when initialized, followed by the explicit save.
            if (dialogResult == Entity.View.Core.DialogResult.Yes || dialogResult == Entity.View.Core.DialogResult.OK)
            {
                insp.Save();

                Inspections.Add(insp);

                Save();
            }
        }

        #region Administrative Properties
        [Browsable(false)]
        string ITypeCategoryEntity.TypeCategoryName
        {
            get
            {
                // The type category reported through the interface is the Type lookup's
                // description.
                return Type.Description;
            }
        }

        #endregion
        #endregion
    }
}
