using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A map layer whose shapes are stored in a database.
    /// </summary>
    public interface ISqlMapLayer
    {
        /// <summary>
        /// The name of the layer in the database.
        /// </summary>
        string LayerName { get; }

        /// <summary>
        /// The database the layer is stored in.
        /// </summary>
        IDBConnectionProvider ConnectionInfo { get; }
    }
}
