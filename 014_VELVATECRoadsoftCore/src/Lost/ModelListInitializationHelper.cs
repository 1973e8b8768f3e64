using DALRINOR.Entity.View.WinForms;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// A module's list window of sub-assets or activities, with the dock state it opens in by default.
    /// </summary>
    public class ModelListInitializationHelper
    {
        public ModelListInitializationHelper(BindingDockContent content, DockState defaultDockState)
        {
            Content = content;
            DefaultDockState = defaultDockState;
        }

        public BindingDockContent Content { get; } // a list window, or another bound window such as the sidewalk obstructions

        public DockState DefaultDockState { get; }
    }
}
