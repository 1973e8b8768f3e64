using System;

namespace DALRINOR.Roadsoft.Shared.PCL.UserInterface
{
    /// <summary>
    /// A grid column's saved setting, kept with a form's serialized settings. The report form's settings name
    /// it; nothing reads a member of it yet.
    /// </summary>
    [Serializable]
    public class ColumnSetting
    {
    }
}
