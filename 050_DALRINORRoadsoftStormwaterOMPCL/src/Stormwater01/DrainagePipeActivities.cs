/*
 * Defines the project, work order and inspection entities for drainage pipes under the first
 * stormwater schema. Each maps to a table named after its class. All three take their module
 * settings from the pipe context's DrainagePipe set, so they follow the pipe module's
 * configuration. The inspection's second type argument binds it to the pipe work order.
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
    /// Maps to the DrainagePipeProject table under schema version ONE and appears in the interface
    /// as "Project".
    /// </summary>
    [Table("DrainagePipeProject", StormwaterSchemaVersion.ONE)]
	[DisplayName("Project")]
	public class DrainagePipeProject : UtilityProjectBase<DrainagePipeProject>
    {
		public DrainagePipeProject()
            : base(PlaceHolder(), App.DrainageStructure.PipeDBContext.DrainagePipe.ModuleSettings) {}

        private static DBSet<DrainagePipeProject> PlaceHolder()
        {
            throw new NotImplementedException();
        }
    }
	#endregion Project


	#region WorkOrder


	/// <summary>
	/// Used when modifying <see cref="WorkOrder" /> records associated with a
	/// DrainagePipe asset.
	///
	/// </summary>
	[DisplayName("Work Order")]
    [Table("DrainagePipeWorkOrder", StormwaterSchemaVersion.ONE, IsDataCollectEditable = true)]
    public class DrainagePipeWorkOrder : UtilityWorkOrderBase<DrainagePipeWorkOrder>
    {
		/// <summary>
		/// Stores rows through the pipe context's work order set and uses the DrainagePipe set's
		/// module settings.
		/// </summary>
		public DrainagePipeWorkOrder()
            : base(App.DrainageStructure.PipeDBContext.DrainagePipeWorkOrder, App.DrainageStructure.PipeDBContext.DrainagePipe.ModuleSettings) {}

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
	/// a DrainagePipe asset.
	/// </summary>
	[DisplayName("Inspection")]
    [Table("DrainagePipeInspection", StormwaterSchemaVersion.ONE, IsDataCollectEditable = true)]
    public class DrainagePipeInspection : InspectionBase<DrainagePipeInspection,
				    DrainagePipeWorkOrder>
    {
		/// <summary>
		/// Pairs pipe inspections with DrainagePipeWorkOrder and stores them through the pipe
		/// context's inspection set.
		/// </summary>
		public DrainagePipeInspection()
            : base(App.DrainageStructure.PipeDBContext.DrainagePipeInspection, App.DrainageStructure.PipeDBContext.DrainagePipe.ModuleSettings) {}
	}
	#endregion Inspection
}
