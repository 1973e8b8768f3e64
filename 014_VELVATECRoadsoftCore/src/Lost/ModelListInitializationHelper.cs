using VELVATEC.Roadsoft.Shared.Forms.EntityMirroring;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// A module's list window of sub-assets or activities, with the dock state it opens in by default.
    /// </summary>
    public class ModelListInitializationHelper
    {
        public ModelListInitializationHelper(ModelListContentBase content, DockState defaultDockState)
        {
            Content = content;
            DefaultDockState = defaultDockState;
        }

        public ModelListContentBase Content { get; }

        public DockState DefaultDockState { get; }
    }
}
