/*
 * Defines the project, work order and inspection entities for drainage basins under the first
 * stormwater schema. Each class is mapped to its own table through the Table attribute. Each takes
 * the module settings of the basin context's DrainageBasin set, so all three activities share the
 * basin module's configuration. The inspection is typed against the basin work order, which ties
 * the two together.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using static DALRINOR.Roadsoft.Stormwater.OM.PCL.App.DrainageStructure;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.BaseShapeLayer;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater;


namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
	#region Project


    /// <summary>
    /// Maps to the DrainageBasinProject table under schema version ONE and appears as "Project".
    /// </summary>
    [Table("DrainageBasinProject", StormwaterSchemaVersion.ONE)]
	[DisplayName("Project")]
	public class DrainageBasinProject : UtilityProjectBase<DrainageBasinProject>
	{
		public DrainageBasinProject()
            : base(PlaceHolder(), App.DrainageStructure.BasinDBContext.DrainageBasin.ModuleSettings)
		{
		}

        private static DBSet<DrainageBasinProject> PlaceHolder()
        {
            throw new NotImplementedException();
        }

	}
	#endregion Project


	#region WorkOrder


	/// <summary>
	/// Used when modifying <see cref="WorkOrder" /> records associated with a
	/// DrainageBasin asset.
	///
	/// </summary>
	[DisplayName("Work Order")]
    [Table("DrainageBasinWorkOrder", StormwaterSchemaVersion.ONE, IsDataCollectEditable = true)]
    public class DrainageBasinWorkOrder : UtilityWorkOrderBase<DrainageBasinWorkOrder>
	{
		/// <summary>
		/// Takes the basin context's work order set for storage and the DrainageBasin set's
		/// settings, not settings of its own.
		/// </summary>
		public DrainageBasinWorkOrder()
            : base(App.DrainageStructure.BasinDBContext.DrainageBasinWorkOrder,
				   App.DrainageStructure.BasinDBContext.DrainageBasin.ModuleSettings) {}

		#region SedimentRemoved

		private Double _SedimentRemoved;

		#endregion

		#region WaterRemoved

		private Double _WaterRemoved;

		#endregion
    }
    #endregion WorkOrder

	#region Inspection


	/// <summary>
	/// Used when modifying <see cref="Inspection" /> records associated with
	/// a DrainageBasin asset.
	/// </summary>
	[DisplayName("Inspection")]
    [Table("DrainageBasinInspection", StormwaterSchemaVersion.ONE, IsDataCollectEditable = true)]
    public class DrainageBasinInspection : InspectionBase<DrainageBasinInspection,
        DrainageBasinWorkOrder>
    {
		/// <summary>
		/// Built on InspectionBase with DrainageBasinWorkOrder as its work order type, so basin
		/// inspections pair only with basin work orders. Storage is the basin context's inspection
		/// set.
		/// </summary>
		public DrainageBasinInspection()
            : base(App.DrainageStructure.BasinDBContext.DrainageBasinInspection,
				   App.DrainageStructure.BasinDBContext.DrainageBasin.ModuleSettings) {}
	}
	#endregion Inspection
}
