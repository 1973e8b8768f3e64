using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk.Edit
{
    /// <summary>
    /// Tells that the coordinate under the pointer changed.
    /// </summary>
    public delegate void CoordinateChangedEventHandler(ICoordinateProvider provider, VELVATECPoint coordinate);

    /// <summary>
    /// Something that follows a coordinate on the map (the pointer's, the centre's) and tells when it changes.
    /// </summary>
    public interface ICoordinateProvider
    {
        event CoordinateChangedEventHandler CoordinateChanged;

        /// <summary>
        /// The coordinate in degrees of WGS 84.
        /// </summary>
        VELVATECPoint Coordinate { get; }

        /// <summary>
        /// The centre of the map in degrees of WGS 84.
        /// </summary>
        VELVATECPoint CenterCoordinate { get; }

        /// <summary>
        /// The coordinate in the map's units.
        /// </summary>
        VELVATECPoint CoordinateInMapUnits { get; }

        DRAROVEL_CSUnits CoordinateUnits { get; }

        DRAROVEL_CSCoordinateSystem CoordinateSystem { get; }
    }
}
