using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
    public partial class InterchangeModuleDockParent
    {
        /// <summary>
        /// Keeps the module info that the module manager hands on when the module is shown again; the window
        /// keeps it as its constructor does (the interchange has no feature of its own on the map to select).
        /// </summary>
        public void SetCurrentModuleInfo(ModuleInfo info)
        {
            this._ModuleInfo = info;
        }
    }
}
