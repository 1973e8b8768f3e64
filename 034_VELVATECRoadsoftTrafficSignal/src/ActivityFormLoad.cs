/*
 * Declares the modes a form can be loaded in, covering add, edit and assignment actions, with each
 * member's integer value fixed explicitly from 0 to 15.
 */
namespace VELVATEC.Roadsoft.TrafficSignal
{
    public enum ActivityFormLoad
    {
        LensAdd = 0,
        LensEdit = 1,
        DefaultLensAdd = 2,
        DirectionEdit = 3,
        DefaultDirectionAdd = 4,
        ParticipationAdd = 5,
        ParticipationEdit = 6,
        DeviceAdd = 7,
        DeviceEdit = 8,
        InspectionAdd = 9,
        InspectionEdit = 10,
        PoleAssignment = 11,
        PoleTwoAssignment = 12,
        SpanAssignment = 13,
        WorkOrderAdd = 14,
        WorkOrderEdit = 15
    }
}
