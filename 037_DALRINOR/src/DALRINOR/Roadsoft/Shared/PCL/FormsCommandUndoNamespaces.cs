namespace DALRINOR.Roadsoft.Shared.PCL.Forms
{
    /// <summary>
    /// The namespace of the shared form helpers that the point marking custom fields form imports; none of its members is called yet.
    /// </summary>
    public static class SharedFormsNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.PCL.CommandUndo
{
    /// <summary>
    /// The namespace of the shared undo commands that the point marking custom fields form imports; none of its members is called yet.
    /// </summary>
    public static class SharedCommandUndoNamespace
    {
    }
}
