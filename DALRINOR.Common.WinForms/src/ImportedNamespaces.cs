namespace DALRINOR.Common.WinForms.Interfaces
{
    /// <summary>
    /// The namespace of the WinForms interfaces that the core plug-ins' module managers (024) import; none of its members is called yet.
    /// </summary>
    public static class WinFormsInterfaces
    {
    }
}

namespace DALRINOR.Common.WinForms.Controls.SPG
{
    /// <summary>
    /// The namespace of the property-grid controls (and of DALRINOR.Common.WinForms.Controls above it) that the core plug-ins' PhotologModuleManager (024) imports; none of its members is called yet.
    /// </summary>
    public static class SPGControls
    {
    }
}

namespace DALRINOR.Common.WinForms.Properties
{
    /// <summary>
    /// The namespace of the common WinForms resources that the crash module's ImportCrashForm (032) imports; none of its members is called yet.
    /// </summary>
    public static class WinFormsProperties
    {
    }
}

namespace DALRINOR.Common.WinForms.Forms
{
    /// <summary>
    /// The namespace of the common forms that the linear pavement-mark data manager (011) imports; none of its members is called yet.
    /// </summary>
    public static class CommonWinFormsForms
    {
    }
}

namespace DALRINOR.Common.WinForms.DropDownForm
{
    /// <summary>
    /// The namespace of the drop-down form that the road module's UserDefinedForm (017) imports; none of its members is called yet.
    /// </summary>
    public static class DropDownFormHelpers
    {
    }
}
