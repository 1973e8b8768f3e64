using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.Forms.EntityMirroring
{
    /// <summary>
    /// The list window of one kind of activity (<typeparamref name="T"/>) of the bound asset, found through the
    /// relationship resolver. Its buttons stay disabled until Permissions grants read/write access.
    /// </summary>
    public class ActivityContent<T> : ModelListContentBase
    {
        public ActivityContent(IRelationshipResolver resolver, IRoadsoftModuleSettings settings)
            : base(resolver, ModulePermissions.None, settings, resolver.PropertyDisplayName)
        {
        }
    }
}
