/*
 * Defines the project, work order and inspection entities for drainage structures under the first
 * stormwater schema. The work order and inspection add decimal columns that property grids group
 * under label-only header properties: each column names its header through the Parent attribute.
 * Both also implement the associated-model contract. Create and EndEdit persist through Save, and
 * DefaultModel builds a fresh, initialized record for a given association ID. The work order also
 * has a lazily built, type-wide lookup of reasons and sorts its lists newest first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.BaseShapeLayer;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater;
using static DALRINOR.Roadsoft.Stormwater.OM.PCL.App.DrainageStructure;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
	#region Project
    /// <summary>
    /// Maps to the DrainageStructureProject table under schema version ONE.
    /// </summary>
    [Table("DrainageStructureProject", StormwaterSchemaVersion.ONE)]
	[DisplayName("Project")]
	public class DrainageStructureProject : UtilityProjectBase<DrainageStructureProject>
	{
		/// <summary>
		/// Module settings come from the main drainage structure context's DrainageStructure set.
		/// </summary>
		public DrainageStructureProject()
			: base(PlaceHolder(), App.DrainageStructure.DBContext.DrainageStructure.ModuleSettings)
		{
		}
        private static DBSet<DrainageStructureProject> PlaceHolder()
        {
            throw new NotImplementedException();
        }

	}
	#endregion Project

	#region WorkOrder
	/// <summary>
	/// Used when modifying <see cref="WorkOrder" /> records associated with a
	/// DrainageStructure asset.
	///
	/// </summary>
	[DisplayName("Work Order")]
    [Table("DrainageStructureWorkOrder", StormwaterSchemaVersion.ONE, IsDataCollectEditable = true)]
    public class DrainageStructureWorkOrder : UtilityWorkOrderBase<DrainageStructureWorkOrder>,
        IAssociatedModel<DrainageStructureWorkOrder>, IAssociatedModel
	{
		/// <summary>
		/// Storage is the structure context's work order set, and settings are those of the
		/// DrainageStructure asset set.
		/// </summary>
		public DrainageStructureWorkOrder()
            : base(App.DrainageStructure.DBContext.DrainageStructureWorkOrder, App.DrainageStructure.DBContext.DrainageStructure.ModuleSettings)
		{
		}

		#region CleanoutInformation

		/// <summary>
		/// Group property that is a header used for structuring data group
		/// in the PropertyGrid controls provided by the form library.
		/// 
		/// </summary>
		[Display(Order = 13)]
		[DisplayName("Cleanout Information")]
		[View(ViewType.LabelOnly, Width = 3)]
		public string CleanoutInformation
		{
			get
			{
				// The returned text is the header caption; the property stores no data and has no
				// column.
				return "Cleanout Information";
			}
		}
		#endregion

		#region SedimentRemoved

		private Double _SedimentRemoved;

		/// <summary>
		/// Stored as decimal(19,4) but exposed as Double. Range allows -1 through 9999 cubic yards.
		/// Parent places it under the Cleanout Information header, in second position.
		/// </summary>
		[ReportConfiguration(DefaultIndex = 9)]
		[View(ViewType.LabelEdit, Width = 3)]
		[Display(Order = 2)]
		[Column("SedimentRemoved", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		[DisplayName("Sediment Removed (cubic yards)")]
		[Description("Total cubic yards of sediment removed while completing this work order.")]
		[Range(-1d, 9999d)]
		[Parent("CleanoutInformation")]
		public Double SedimentRemoved
		{
			get { return _SedimentRemoved; }
			set
			{
				_SedimentRemoved = value;
				// Raising the change notification is what lets bound grids and the entity base see
				// the new value.
				OnPropertyChanged("SedimentRemoved");
			}
		}
		#endregion

		#region WaterRemoved

		private Double _WaterRemoved;

		/// <summary>
		/// Same storage and range as SedimentRemoved, -1 through 9999, but in gallons and third
		/// under the cleanout header.
		/// </summary>
		[ReportConfiguration(DefaultIndex = 10)]
		[View(ViewType.LabelEdit, Width = 3)]
		[Display(Order = 3)]
		[Column("WaterRemoved", SqlDbType.Decimal, Precision = 19, Scale = 4)]
		[DisplayName("Water Removed (gallons)")]
		[Description("Total gallons of water removed while completing this work order.")]
		[Range(-1d, 9999d)]
		[Parent("CleanoutInformation")]
		public Double WaterRemoved
		{
			get { return _WaterRemoved; }
			set
			{
				_WaterRemoved = value;
				OnPropertyChanged("WaterRemoved");
			}
		}
		#endregion

		#region ReasonsLookup

		/// <summary>
		/// Provides IEnumerable collection access to all possible values.
		/// </summary>
		[Browsable(false)]
		// ReSharper disable RedundantNameQualifier
		public EntityHostedLookup<DrainageStructureWorkOrder,
			WorkOrderBase<DrainageStructureWorkOrder>.ReasonRedirect> ReasonsLookup
		{ 
            get
            {
                // The cache field is static, so the first access on any work order builds the
                // lookup and every instance then reuses it.
                if (_ReasonsLookup == null)
                {
                    // The helper is asked for keyed values where both the owner and the value type
                    // are DrainageStructureWorkOrder, for the "Reason" field.
                    _ReasonsLookup = new EntityHostedLookup<DrainageStructureWorkOrder,
                        WorkOrderBase<DrainageStructureWorkOrder>.ReasonRedirect>
                        (App.DrainageStructure.DBContext.EntityKeyedLookupHelper(typeof(DrainageStructureWorkOrder),
                                          typeof(DrainageStructureWorkOrder), "Reason"));
                }
                return _ReasonsLookup;
            }
		}
		/// <summary>
		/// Shared by all DrainageStructureWorkOrder instances; null until ReasonsLookup is first
		/// read.
		/// </summary>
		private static EntityHostedLookup<DrainageStructureWorkOrder,
			WorkOrderBase<DrainageStructureWorkOrder>.ReasonRedirect> _ReasonsLookup;
		// ReSharper restore RedundantNameQualifier
		#endregion
        
        #region IAssociatedModel
        public void BeginEdit()
        {
            
        }

        public void CancelEdit()
        {
            
        }

        /// <summary>
        /// Creating a record and ending an edit both go through Save, so a new record is stored at
        /// once.
        /// </summary>
        public void Create()
        {
            Save();
        }

        public void EndEdit()
        {
            Save();
        }

        /// <summary>
        /// Builds a blank work order for an asset. DatabaseStateInitialized runs first. The
        /// DrainageStructure with the given ID is then retrieved, and its work order items are
        /// filled from it with an empty category list. For ID 12, the model is pre-filled from
        /// structure 12.
        /// </summary>
        public DrainageStructureWorkOrder DefaultModel(int assocationID)
        {
            var model = new DrainageStructureWorkOrder();
            model.DatabaseStateInitialized();
            var assoicatedAsset = App.DrainageStructure.DBContext.DrainageStructure.Retrieve(assocationID);
            model.PopulateWorkOrderItems(assoicatedAsset, new List<ITypeCategoryEntity>());
            return model;
        }

        /// <summary>
        /// Forwards the non-generic interface call to the typed DefaultModel.
        /// </summary>
        object IAssociatedModel.DefaultModel(int associationID)
        {
            return DefaultModel(associationID);
        }

        /// <summary>
        /// Sorts newest entry first. Entries dated 2, 5 and 3 come back as 5, 3, 2.
        /// </summary>
        public override IEnumerable<DrainageStructureWorkOrder> DefaultOrder(IEnumerable<DrainageStructureWorkOrder> items)
        {
            return items.OrderByDescending(rt => rt.EntryDate);
        }

        public event EventHandler IsDirtyChanged;

        public bool IsValid(out string reason)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
    #endregion WorkOrder

	#region Inspection
	/// <summary>
	/// Used when modifying <see cref="Inspection" /> records associated with
	/// a DrainageStructure asset.
	/// </summary>
    [Table("DrainageStructureInspection", StormwaterSchemaVersion.ONE, IsDataCollectEditable = true)]
    [DisplayName("Inspection")]
    public class DrainageStructureInspection : InspectionBase<DrainageStructureInspection,
        DrainageStructureWorkOrder>, IAssociatedModel<DrainageStructureInspection>, IAssociatedModel
    {
        #region Fields
        /// <summary>
        /// Backing fields for the two inspection measurements, each exposed as a decimal(19,4)
        /// column.
        /// </summary>
        private Double _Turbidity;
        private Double _SedimentBuildupDepth;
        #endregion

        /// <summary>
        /// Uses the structure context's inspection set and the DrainageStructure module settings.
        /// </summary>
        public DrainageStructureInspection()
            : base(App.DrainageStructure.DBContext.DrainageStructureInspection, App.DrainageStructure.DBContext.DrainageStructure.ModuleSettings)
        {
        }

        #region Properties

        #region WaterTestInformation


        /// <summary>
		/// Groups all of the water test columns into a single segment
		/// of the PropertyGrid
		/// </summary>
		/// <remarks>
		/// This is not a type of inspection. Rather, this is grouping columns
		/// that can be associated with an inspection so that when they appear
		/// in the PropertyGrid they are organized/ordered in a particular way.
		/// </remarks>
		[Display(Order = 5)]
		[DisplayName("Water Test Information")]
		[View(ViewType.LabelOnly, Width = 3)]
		public string WaterTestInformation
		{
			get
			{
				// Header caption only; Display order 5 puts this group before the cleanout group,
				// which has order 6.
				return "Water Test Information";
			}
		}
		#endregion

        #region CleanoutInformation
        /// <summary>
        /// Groups all of the cleanout columns into a single segment
        /// of the PropertyGrid
        /// </summary>
        /// <remarks>
        /// This is not a type of inspection. Rather, this is grouping columns
        /// that can be associated with an inspection so that when they appear
        /// in the PropertyGrid they are organized/ordered in a particular way.
        /// </remarks>
        [Display(Order = 6)]
        [DisplayName("Cleanout Information")]
        [View(ViewType.LabelOnly, Width = 3)]
        public string CleanoutInformation
        {
            get
            {
                return "Cleanout Information";
            }
        }

        #region Turbidity
        /// <summary>
        /// Range -1 through 999 NTU, listed under the water test header, and sixth in default
        /// reports.
        /// </summary>
        [ReportConfiguration(DefaultIndex = 6)]
        [View(ViewType.LabelEdit, Width = 3)]
        [Display(Order = 3)]
        [Column("Turbidity", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Turbidity")]
        [Description("Water test result in nephelometric turbidity units.")]
        [Range(-1d, 999d)]
        [Parent("WaterTestInformation")]
        public Double Turbidity
        {
            get { return _Turbidity; }
            set
            {
                _Turbidity = value;
                OnPropertyChanged("Turbidity");
            }
        }
        #endregion

        #region SedimentBuildupDepth

        /// <summary>
        /// Listed under the cleanout header with range -1 through 999 inches. Its
        /// ReportConfiguration DefaultIndex is 7.
        /// </summary>
        [ReportConfiguration(DefaultIndex = 7)]
        [DisplayName("Sediment Depth (inches)")]
        [View(ViewType.LabelEdit, Width = 3)]
        [Display(Order = 5)]
        [Column("SedimentBuildupDepth", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [Range(-1d, 999d)]
        [Description("Measurement of sediment found inside this asset.")]
        [Parent("CleanoutInformation")]
        public Double SedimentBuildupDepth
        {
            get { return _SedimentBuildupDepth; }
            set
            {
                _SedimentBuildupDepth = value;
                OnPropertyChanged("SedimentBuildupDepth");
            }
        }
        #endregion
        #endregion
        #endregion


        public void BeginEdit()
        {
            
        }

        public void CancelEdit()
        {
            
        }

        /// <summary>
        /// Create and EndEdit both persist through Save, as in the work order.
        /// </summary>
        public void Create()
        {
            Save();
        }

        public void EndEdit()
        {
            Save();
        }

        /// <summary>
        /// Unlike the work order's version, this reads no asset: the association ID is not used,
        /// and the model is only initialized.
        /// </summary>
        public DrainageStructureInspection DefaultModel(int assocationID)
        {
            var model = new DrainageStructureInspection();
            model.DatabaseStateInitialized();
            return model;
        }

        /// <summary>
        /// Non-generic interface entry that returns the typed default model.
        /// </summary>
        object IAssociatedModel.DefaultModel(int associationID)
        {
            return DefaultModel(associationID);
        }

        public event EventHandler IsDirtyChanged;
        public bool IsValid(out string reason)
        {
            throw new NotImplementedException();
        }
    }
	#endregion Inspection
}
