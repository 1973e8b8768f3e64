namespace VO.ActivityTracking
{
    /// <summary>
    /// Supplies tracker configuration without the shared layer owning client host state.
    /// Implementations may read live values on every access (the bearer token can rotate
    /// after a refresh), callers must not cache them.
    /// </summary>
    public interface IActivityContext
    {
        /// <summary>Server base URL. Null disables sending; events persist.</summary>
        string BaseUrl { get; }

        /// <summary>Current API token; sent as "Authorization: Bearer {token}". Resolved per call, never cached.</summary>
        string BearerToken { get; }

        /// <summary>Host/application version, e.g. "5.8.1" or "24.2.0.3". Null is allowed.</summary>
        string AppVersion { get; }

        /// <summary>"revit" / "plant3d" / "desktop".</summary>
        string Client { get; }

        /// <summary>Host-wide switch; false makes every track call return immediately.</summary>
        bool Enabled { get; }

        /// <summary>
        /// Stamped onto every event at enqueue time.
        /// </summary>
        int ContractVersion { get; }
    }
}
