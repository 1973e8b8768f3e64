using DALRINOR.Common.PCL;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.Forms
{
    /// <summary>
    /// A binding dock content whose settings are a Roadsoft module's (the field view settings of its
    /// grids and property grid).
    /// </summary>
    public class RoadsoftBindingDockContent : BindingDockContent
    {
        public RoadsoftBindingDockContent(IRoadsoftModuleSettings settings)
            : base(settings)
        {
        }

        /// <summary>The window's settings as the module's settings, or null when it has none.</summary>
        protected IRoadsoftModuleSettings RoadsoftSettings => Settings as IRoadsoftModuleSettings;
    }
}
