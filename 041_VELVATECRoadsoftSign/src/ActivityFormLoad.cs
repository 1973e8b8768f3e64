/*
 * Lists the add and edit modes for inspection, maintenance and work order records.
 */
namespace VELVATEC.Roadsoft.Sign {
    public enum ActivityFormLoad {
        InspectionAdd, InspectionEdit, MaintenanceAdd, MaintenanceEdit, WorkOrderAdd, WorkOrderEdit
    };
}
