/*
 * An entity that can be mirrored: selectable, an entity model and a database entity, with its
 * module's portable settings.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IMirrorableEntity : ISelectable, IEntityModel, IDatabaseEntity
    {
        IModuleSettingsPortable ModuleSettings { get; }
    }
}
