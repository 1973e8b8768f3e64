namespace DALRINOR.Common.Camera
{
    /// <summary>
    /// The namespace of the camera helpers that the sign search form imports; none of its members is called yet.
    /// </summary>
    public static class CameraUtils
    {
    }
}
