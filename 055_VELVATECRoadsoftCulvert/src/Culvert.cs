/*
 * Declares shared culvert-module types: a print-request delegate that takes a culvert ID, the
 * modes an activity form can load in, and an internal update delegate that carries
 * UpdateCulvertEventArgs.
 */
using System.Xml.Serialization;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
    public delegate void PrintCulvertRequestedEventHandler(int culvertID);

    public enum ActivityFormLoad
    {
        RatingAdd,
        RatingEdit,
        MaintenanceAdd,
        MaintenanceEdit,
        WorkOrderAdd,
        WorkOrderEdit,
        ScheduledMaintenanceEdit
    }

    internal delegate void UpdateCulvertEventHandler(UpdateCulvertEventArgs e);
}
