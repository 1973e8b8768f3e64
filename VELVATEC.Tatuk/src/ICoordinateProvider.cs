namespace VELVATEC.Tatuk
{
    /// <summary>Raised when the coordinate of an <see cref="ICoordinateProvider"/> changes.</summary>
    public delegate void CoordinateChangedEventHandler(ICoordinateProvider provider, VELVATECPoint coordinate);

    /// <summary>
    /// A source of a current coordinate (for example the mouse position on a map), in WGS 84 degrees;
    /// <see cref="VELVATECPoint.Empty"/> when there is none.
    /// </summary>
    public interface ICoordinateProvider
    {
        event CoordinateChangedEventHandler CoordinateChanged;

        VELVATECPoint Coordinate { get; }
    }
}
