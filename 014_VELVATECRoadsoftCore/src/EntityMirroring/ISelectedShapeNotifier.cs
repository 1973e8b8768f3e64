/*
 * Gives the selected mirrorable shape and its module manager, and raises an event when the
 * selection changes.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public interface ISelectedShapeNotifier
    {
        EntityMirrorRoadsoftModuleManager ModuleManager { get; }
        IMirrorableShapeEntity SelectedShape { get; }
        event System.EventHandler SelectedShapeChanged;
    }
}
