/*
 * Lists the intersection layout categories as a byte-backed enum, each member carrying display
 * text in a Description attribute.
 */
using DALRINOR.Common.PCL;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Intersection.OM
{
    /// <summary>
    /// TypeDescriptor lookups for Geometry return the attached converter type, parameterized on
    /// this enum.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter<Geometry>))]
    public enum Geometry : byte
    {
        /// <summary>
        /// Undefined is the first member, so it has value 0 and is what a default or unset Geometry
        /// reads as.
        /// </summary>
        [Description("Undefined")]
        Undefined,

        [Description("T-Intersection")]
        TIntersection,

        [Description("Y-Intersection")]
        YIntersection,

        [Description("Cross-Intersection (4 legs)")]
        FourLeg,

        [Description("5+ Legs")]
        FivePlusLegs,

        [Description("Roundabout")]
        Roundabout,

        [Description("Other circular (rotaries, traffic circles)")]
        OtherCircular,

        [Description("Non-Conventional")]
        NonConventional,

        [Description("Midblock Pedestrian Crossing")]
        MidPedCross,

        [Description("Over/Underpass")]
        OverUnderpass,
    }
}
