namespace DALRINOR.Common.UI
{
    /// <summary>
    /// The namespace of the UI helpers that the road module's shoulder and project segment map forms import; none of its members is called yet.
    /// </summary>
    public static class UINamespace
    {
    }
}

namespace DALRINOR.Common.Excel
{
    /// <summary>
    /// The namespace of the Excel helpers that the road module form imports; none of its members is called yet.
    /// </summary>
    public static class ExcelNamespace
    {
    }
}
