namespace DALRINOR.Common.Forms
{
    /// <summary>
    /// The namespace of the common forms that the culvert form imports; none of its members is called yet.
    /// </summary>
    public static class CommonFormsNamespace
    {
    }
}

namespace DALRINOR.Common.Types
{
    /// <summary>
    /// The namespace of the common types that the culvert form imports; none of its members is called yet.
    /// </summary>
    public static class CommonTypesNamespace
    {
    }
}

namespace DALRINOR.Common.Dialog
{
    /// <summary>
    /// The namespace of the common dialogs that the culvert form imports; none of its members is called yet.
    /// </summary>
    public static class CommonDialogNamespace
    {
    }
}

namespace DALRINOR.Common.Dialog.InkEditors
{
    /// <summary>
    /// The namespace of the ink editor dialogs that the culvert form imports; none of its members is called yet.
    /// </summary>
    public static class InkEditorsNamespace
    {
    }
}

namespace DALRINOR.Common.Performance
{
    /// <summary>
    /// The namespace of the performance helpers that the culvert maintenance form imports; none of its members is called yet.
    /// </summary>
    public static class PerformanceNamespace
    {
    }
}
