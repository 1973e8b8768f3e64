namespace SmartPropertyGrid
{
    /// <summary>
    /// The namespace of the property grid helpers that the core's View imports; none of its members is called yet.
    /// </summary>
    public static class PropertyGridHelpers
    {
    }
}

namespace SmartPropertyGrid.PropertySpecs
{
    /// <summary>
    /// The namespace of the property specifications that the core's View imports; none of its members is called yet.
    /// </summary>
    public static class PropertySpecHelpers
    {
    }
}

namespace DALRINOR.SmartPropertyGrid.UI.DropDown
{
    /// <summary>
    /// The namespace of the property grid's drop-down UI that the guardrail module's dashboard info (036) imports; none of its members is called yet.
    /// </summary>
    public static class DropDownUIHelpers
    {
    }
}
