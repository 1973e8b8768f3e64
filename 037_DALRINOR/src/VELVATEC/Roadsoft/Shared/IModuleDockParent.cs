using System;
using DALRINOR.Roadsoft.Shared.PCL;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// A module's docked main window, as the map program binds it: which module it shows and
    /// where it is docked.
    /// </summary>
    public interface IModuleDockParent
    {
        RoadsoftModuleType Module { get; }
        DockState DockState { get; }
        event EventHandler DockStateChanged;
    }
}
