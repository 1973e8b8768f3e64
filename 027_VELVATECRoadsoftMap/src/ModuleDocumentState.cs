using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Map
{
    /// <summary>
    /// Whether a module's form opens floating or docked as a document; kept per module in the user settings.
    /// </summary>
    [Serializable]
    public class ModuleDocumentState
    {
        public ModuleDocumentState()
        {
        }

        public ModuleDocumentState(RoadsoftModuleType module, bool floating)
        {
            Module = module;
            Floating = floating;
        }

        public RoadsoftModuleType Module { get; set; }

        public bool Floating { get; set; }
    }

    /// <summary>
    /// The saved document states, one per module; the indexer gives null for a module that has none yet.
    /// </summary>
    [Serializable]
    public class ModuleDocumentStates : List<ModuleDocumentState>
    {
        public ModuleDocumentState this[RoadsoftModuleType module]
        {
            get { return this.FirstOrDefault(state => state.Module == module); }
        }
    }
}
