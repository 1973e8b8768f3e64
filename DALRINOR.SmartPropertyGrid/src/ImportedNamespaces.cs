namespace SmartPropertyGrid.EditableTypes
{
    /// <summary>
    /// The namespace of the EditableTypes helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class EditableTypesNamespace
    {
    }
}

namespace SmartPropertyGrid.InstanceUITypeEditors
{
    /// <summary>
    /// The namespace of the InstanceUITypeEditors helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class InstanceUITypeEditorsNamespace
    {
    }
}
