/*
 * A module's saved window state: a dock panel XML string, a reset flag and a floating flag, plus
 * its form state. Initialize binds the settings to a manager and a module type; Save writes them.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.ComponentModel;
using DALRINOR.DockPanelSuite;

namespace VELVATEC.Roadsoft.Core
{
    public interface IModuleSettings
        : INotifyPropertyChanged
    {
        #region Properties

        string DockPanelStateXML { get; set; }
        Boolean FormStateReset { get; set; }
        Boolean FormStateIsFloating { get; set; } //Allows us to maintain floating window state between sessions
        IModuleManager ModuleManager { get; }
        FormState ModuleFormState { get; }
        #endregion

        void Save();
        void Initialize( IModuleManager moduleManager, RoadsoftModuleType module );

    }
}
