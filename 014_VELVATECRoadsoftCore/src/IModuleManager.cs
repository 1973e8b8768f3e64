/*
 * The contract each module manager meets. It reports property changes, is disposable and names its
 * module through ImplementsModule, ModuleType and Name. Initialize takes a ViewManager before the
 * Show, Close and IsModuleOpen calls. It also exposes the module's settings, lookups, file
 * manager, filter builder and map layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DALRINOR.DockPanelSuite;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL.Enums;

namespace VELVATEC.Roadsoft.Core
{
    public interface IModuleManager
    : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Raised with the manager itself and the event arguments when the module's form opens.
        /// </summary>
        event ModuleFormOpenedEventHandler FormOpened;
        
        void Close();
        /// <summary>
        /// Returns the module's menu items, grouped by MenuType.
        /// </summary>
        Dictionary<MenuType, List<ToolStripItem>> GenerateMenus();
        RoadsoftModuleType ImplementsModule();
        void ImportStaticData();
        void Initialize( ViewManager viewManager );
        Boolean IsModuleOpen();
        void MultiEdit();
        void ProcessPostImport( object[] parms );
        void SetCurrentModuleInfo( ModuleInfo info );
        void Show();
        void Show(object args);
        void ShowDataInterface();
        /// <summary>
        /// Sits beside ShowDataInterface, as SupportsMultiEdit sits beside MultiEdit.
        /// </summary>
        bool SupportsDataInterface
        {
            get;
        }

        bool SupportsMultiEdit
        {
            get;
        }

        void Find();
        RSMapLayer MapLayer { get; }

        FilterBuilder FilterBuilder
        {
            get;
        }

        bool RentenoOnly { get; }
        string Name
        {
            get;
        }

        IModuleSettings Settings
        {
            get;
        }

        ViewManager ViewManager
        {
            get;
        }

        ILookupManager Lookups
        {
            get;
        }

        Shared.FileStore.PhotoStoreManager FileManager
        {
            get;
        }


        RoadsoftModuleType ModuleType { get; }

    }
}
