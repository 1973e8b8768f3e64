#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// List of available aggregators.
    /// </summary>
    public struct DRAROVEL_AggregatorNames
    {
        /// <summary>
        /// These constants are internal, so code outside the assembly reaches the names only
        /// through the properties. Being const, they are compiled into callers inside the assembly.
        /// </summary>
        internal const string BINNING_HEXAGON_FLAT = "BinningHexagonFlat";
        internal const string BINNING_HEXAGON_POINTY = "BinningHexagonPointy";
        internal const string BINNING_SQUARE = "BinningSquare";
        internal const string CLUSTERING_HEXAGONAL_GRID_FLAT = "ClusteringHexagonalGridFlat";
        internal const string CLUSTERING_HEXAGONAL_GRID_POINTY = "ClusteringHexagonalGridPointy";
        internal const string CLUSTERING_MOVING_AVERAGE = "ClusteringMovingAverage";
        internal const string CLUSTERING_SQUARE_GRID = "ClusteringSquareGrid";
        internal const string SHAPE_REDUCTION = "ShapeReduction";

        /// <summary>
        /// The fget_ accessors let code inside the assembly read a name through a method call, the
        /// same path the public properties take.
        /// </summary>
        internal static string fget_BinningHexagonFlat()
        {
            return BINNING_HEXAGON_FLAT;
        }

        internal static string fget_BinningHexagonPointy()
        {
            return BINNING_HEXAGON_POINTY;
        }

        internal static string fget_BinningSquare()
        {
            return BINNING_SQUARE;
        }

        internal static string fget_ClusteringHexagonalGridFlat()
        {
            return CLUSTERING_HEXAGONAL_GRID_FLAT;
        }

        internal static string fget_ClusteringHexagonalGridPointy()
        {
            return CLUSTERING_HEXAGONAL_GRID_POINTY;
        }

        internal static string fget_ClusteringMovingAverage()
        {
            return CLUSTERING_MOVING_AVERAGE;
        }

        internal static string fget_ClusteringSquareGrid()
        {
            return CLUSTERING_SQUARE_GRID;
        }

        internal static string fget_ShapeReduction()
        {
            return SHAPE_REDUCTION;
        }

        /// <summary>
        /// Each property has only a getter, so callers cannot change the names.
        /// </summary>
        public static string BinningHexagonFlat
        {
            get { return fget_BinningHexagonFlat(); }
        }

        public static string BinningHexagonPointy
        {
            get { return fget_BinningHexagonPointy(); }
        }

        public static string BinningSquare
        {
            get { return fget_BinningSquare(); }
        }

        public static string ClusteringHexagonalGridFlat
        {
            get { return fget_ClusteringHexagonalGridFlat(); }
        }

        public static string ClusteringHexagonalGridPointy
        {
            get { return fget_ClusteringHexagonalGridPointy(); }
        }

        public static string ClusteringMovingAverage
        {
            get { return fget_ClusteringMovingAverage(); }
        }

        public static string ClusteringSquareGrid
        {
            get { return fget_ClusteringSquareGrid(); }
        }

        public static string ShapeReduction
        {
            get { return fget_ShapeReduction(); }
        }
    }

}
