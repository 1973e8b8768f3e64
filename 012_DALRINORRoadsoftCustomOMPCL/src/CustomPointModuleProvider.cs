/*
 * Makes sure a global application exists before the mirror module provider is built over the
 * custom point context, and on dispose undoes that only if this type created it.
 */
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Custom.OM.PCL.Properties;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01;
using System;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    public class CustomPointModuleProvider : EntityMirrorModuleProvider
    {
        public CustomPointModuleProvider()
            : base(InitCustomPoint(), Resources.ResourceManager)
        {
            Disposed += EntityMirrorCustomPointProvider_Disposed;
        }

        /// <summary>
        /// Static and shared by all providers, so it holds only the last application this type
        /// created.
        /// </summary>
        private static object createdApplication;
        /// <summary>
        /// Static because it runs as a base-constructor argument, before the instance exists; an
        /// application already set by the host is left in place and createdApplication stays
        /// unchanged.
        /// </summary>
        private static CustomPointDBContext InitCustomPoint()
        {
            if (null == App.Application)
            {
                var application = new UtilityAppStandard(EntityMirrorArchitecture.DefaultLanguageService);
                createdApplication = application;
                App.Application = application;
            }

            return App.CustomPoint.DBContext;
        }

        /// <summary>
        /// Clearing the global application this provider created on dispose means the next provider
        /// creates a new one; an application supplied by the host is kept.
        /// </summary>
        private void EntityMirrorCustomPointProvider_Disposed(object sender, EventArgs e)
        {
            if (createdApplication != null && ReferenceEquals(App.Application, createdApplication))
            {
                createdApplication = null;
                App.Application = null;
            }
        }
    }
}
