/*
 * Holds the module provider registry and default SQL language service for entity mirroring.
 * Initialize sets them once, and it also installs the UI helper that RoadsoftUIHelper forwards
 * every call to.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public static class EntityMirrorArchitecture
    {
        public static void Initialize(RoadsoftUIHelper.IRoadsoftUIHelper uiHelper, IEntityMirroModuleProviderManager registry, ISQLLanguageService current)
        {
            RoadsoftUIHelper.Helper = uiHelper;
            ModuleProviderRegistry = registry;
            DefaultLanguageService = current;
        }

        public static ISQLLanguageService DefaultLanguageService{ get; private set; }

        public static IEntityMirroModuleProviderManager ModuleProviderRegistry { get; private set; }
    }
}
