using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    /// <summary>
    /// This class is a bare bones provider definition that is used to hand the Entity Mirror system
    /// key meta information about StormWater OM's DrainageBasin.
    /// </summary>
    public class DrainageBasinModuleProvider : EntityMirrorModuleProvider
    {
        /// <summary>
        /// Builds the context passed to the base constructor. It is static because base constructor
        /// arguments are evaluated before the instance exists.
        /// </summary>
        private static DrainageBasinDBContext InitDrainageBasin()
        {
            // Creates the application only when none is set, so an already configured application
            // is kept and not replaced.
            if (App.Application == null)
            {
                App.Application = new UtilityAppStandard(EntityMirrorArchitecture.DefaultLanguageService);
            }

            // Depends on App.DrainageStructure being reachable once App.Application is set.
            return App.DrainageStructure.BasinDBContext;
        }

        public DrainageBasinModuleProvider() : base(InitDrainageBasin(),
            Properties.Resources.ResourceManager)
        {}

    }
}
