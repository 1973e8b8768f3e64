namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// A vector in polar form, written from its caller (the Chamberlin trimetric projection's
    /// Project3D_Ref keeps one per control point): the distance from the control point to the
    /// projected point and the azimuth to it, the azimuth adjusted by the control point's own.
    /// A value type, so the array of three holds the vectors themselves.
    /// </summary>
    internal struct PolarVector
    {
        /// <summary>Distance (radians of arc).</summary>
        internal double I5AH;

        /// <summary>Azimuth (radians).</summary>
        internal double H5AA;
    }
}
