namespace VELVATEC.Roadsoft.Utils
{
    /// <summary>
    /// The namespace of the Roadsoft utilities that the strategy treatment visibility form imports; none of its members is called yet.
    /// </summary>
    public static class RoadsoftUtilsNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Road.Controls
{
    /// <summary>
    /// The namespace of the road module's controls that the strategy treatment visibility form imports; none of its members is called yet.
    /// </summary>
    public static class ControlsNamespace
    {
    }
}
