using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// The road part of <see cref="SharedRoadsoftUtils.GetCostPerLaneMile"/>: the surface of the given width,
        /// at the surface cost per square yard, without shoulders.
        /// </summary>
        public static double GetCostPerLaneMileNoShoulder(double roadWidth, double surfaceSqYd)
        {
            return SharedRoadsoftUtils.GetCostPerLaneMile(roadWidth, surfaceSqYd, 0, 0, 0);
        }

        /// <summary>
        /// The shoulder part of <see cref="SharedRoadsoftUtils.GetCostPerLaneMile"/>: the left and right shoulders
        /// of the given widths, at the shoulder cost per square yard.
        /// </summary>
        public static double GetShoulderCostPerMile(double leftShoulderWidth, double rightShoulderWidth, double shoulderSqYd)
        {
            return SharedRoadsoftUtils.GetCostPerLaneMile(0, 0, leftShoulderWidth, rightShoulderWidth, shoulderSqYd);
        }
    }
}
