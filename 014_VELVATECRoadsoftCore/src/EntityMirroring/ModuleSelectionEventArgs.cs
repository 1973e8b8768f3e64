/*
 * Carries the selection that ModuleSelectionManager passes to listeners of its SelectionChanged
 * event.
 */
using System;

namespace VELVATEC.Roadsoft.Core.EntityMirroring {
    public sealed class ModuleSelectionEventArgs : EventArgs {
        public ModuleSelectionEventArgs(ModuleSelection selection) {
            // The manager can pass null or ModuleSelection.EmptySelection here, so listeners
            // should check for both.
            Selection = selection;
        }
        public ModuleSelection Selection { get; set; }
    }
}
