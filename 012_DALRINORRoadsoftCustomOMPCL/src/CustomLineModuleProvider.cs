using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01;
using System;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    //provider for custom module
	public class CustomLineModuleProvider : EntityMirrorModuleProvider
    {
		/// <summary>
		/// InitCustomLine runs before the base constructor, so the application and context exist
		/// before the base provider uses them.
		/// </summary>
		public CustomLineModuleProvider() : base(InitCustomLine(), Properties.Resources.ResourceManager)
		{
			Disposed += EntityMirrorCustomLineProvider_Disposed;
		}
		static private object createdApplication;
		static private CustomLineDBContext InitCustomLine()
		{
			// Creates a default application only when the host has not supplied one, so an
			// existing host application is kept.
			if (App.Application == null)
			{
				var application = new UtilityAppStandard(EntityMirrorArchitecture.DefaultLanguageService);
				createdApplication = application;
				App.Application = application;
			}
            return App.CustomLine.DBContext;
		}
		private void EntityMirrorCustomLineProvider_Disposed(object sender, EventArgs e)
		{
			// Disposing the provider nulls the application only when this provider created it. The setter then disposes both the
			// point and the line contexts, not only the line context.
			if (createdApplication != null && ReferenceEquals(App.Application, createdApplication))
			{
				createdApplication = null;
				App.Application = null;
			}
		}
	}
}
