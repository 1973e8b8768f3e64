namespace C1.Win.C1Chart
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Creates an instance of a class of this namespace inside a separate application domain.
    /// </summary>
    public class AppDomainProxy<TAppClass> : IDisposable
    {
        private AppDomain _domain;
        private bool _disposed;

        /// <summary>
        /// The object created inside the separate application domain.
        /// </summary>
        protected TAppClass Processor;

        /// <summary>
        /// Creates the proxy, loading the class from the assembly file.
        /// </summary>
        public AppDomainProxy(string AppName)
        {
            // A null name falls back to the generic type name, which is also used as the type to
            // instantiate.
            if (AppName == null)
                AppName = typeof(TAppClass).Name;
            CreateProcessor(AppName, true);
        }

        /// <summary>
        /// Creates the proxy, loading the class from the assembly file or by assembly name.
        /// </summary>
        public AppDomainProxy(string AppName, bool FromFile)
        {
            if (AppName == null)
                AppName = typeof(TAppClass).Name;
            CreateProcessor(AppName, FromFile);
        }

        // unloads the application domain
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_domain != null)
                {
                    try
                    {
                        // Unload may throw; the error is ignored so disposal, including from the
                        // finalizer, always completes.
                        AppDomain.Unload(_domain);
                    }
                    catch
                    {
                    }
                    _domain = null;
                }
                _disposed = true;
            }
        }

        ~AppDomainProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Unloads the application domain.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        // creates the domain and the processor object inside it
        private bool CreateProcessor(string appName, bool fromFile)
        {
            bool result = false;
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationName = appName;
            // Shadow copying is turned off, so the domain loads the assembly file in place.
            setup.ShadowCopyFiles = "false";
            try
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                // Load by file path or by full assembly name, depending on fromFile.
                string asmName = fromFile ? asm.Location : asm.FullName;
                _domain = AppDomain.CreateDomain(appName + "AppDomain", asm.Evidence, setup);
                // The type is looked up in this class's namespace under the application name, so
                // that name must match a class there.
                string typeName = GetType().Namespace + "." + setup.ApplicationName;
                if (fromFile)
                    Processor = (TAppClass)_domain.CreateInstanceFromAndUnwrap(asmName, typeName);
                else
                    Processor = (TAppClass)_domain.CreateInstanceAndUnwrap(asmName, typeName);
                result = true;
            }
            catch (Exception)
            {
                // On failure Processor stays unset, and the result of this call is ignored by the
                // constructors.
                result = false;
            }
            return result;
        }
    }
}
