/*
 * Gives drainage pipes a module provider, creating the application object if absent and passing
 * its pipe database context and this assembly's resources to the base.
 */
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;

using resx = DALRINOR.Roadsoft.Stormwater.OM.PCL.Properties.Resources;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    public class DrainagePipeModuleProvider : EntityMirrorModuleProvider
	{
		private static DrainagePipeDBContext InitDrainagePipe()
		{
			if(App.Application == null)
			{
				App.Application = new UtilityAppStandard(EntityMirrorArchitecture.DefaultLanguageService);
			}

			return App.DrainageStructure.PipeDBContext;
		}

		/// <summary>
		/// InitDrainagePipe runs before the base constructor because its result is an argument.
		/// </summary>
		public DrainagePipeModuleProvider() : base(InitDrainagePipe(), resx.ResourceManager) { }
	}
}
