namespace DALRINOR.Entity.View.WinForms.Controllers
{
    /// <summary>
    /// The namespace of the view controllers that the sidewalk report engine imports; none of its members is called yet.
    /// </summary>
    public static class ControllersNamespace
    {
    }
}

namespace DALRINOR.Entity.View.WinForms.Forms
{
    /// <summary>
    /// The namespace of the view forms that the sidewalk report engine imports; none of its members is called yet.
    /// </summary>
    public static class FormsNamespace
    {
    }
}
