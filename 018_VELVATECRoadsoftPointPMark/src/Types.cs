
/*
 * Declares form load modes and a handler for requests to print one marking by ID.
 */
namespace VELVATEC.Roadsoft.PointPMark
{
	public enum ActivityFormLoad
	{ RatingAdd, RatingEdit, MaintenanceAdd, MaintenanceEdit, WorkOrderAdd, WorkOrderEdit, ScheduledMaintenanceEdit }
	public delegate void PrintPointMarkRequestedEventHandler(int PMarkID);
}
