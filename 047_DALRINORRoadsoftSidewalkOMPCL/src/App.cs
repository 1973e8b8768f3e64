/*
 * Holds the single current sidewalk application in static state and exposes its data context and
 * settings as shortcuts.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    /// <summary>
    /// Application container holder
    /// </summary>
    public static class App
    {
        private static ISidewalkApp _Application;

        public static ISidewalkApp Application
        {
            get { return _Application; }
            // Assigning a new application disposes the previous one before replacing it.
            set
            {
                if (_Application != null)
                {
                    _Application.Dispose();
                }
                _Application = value;
            }
        }

        /// <summary>
        /// Reads through Application, so this and Settings throw NullReferenceException while
        /// Application is unset.
        /// </summary>
        public static SidewalkDBContext OM { get { return App.Application.OM; } }

        public static ISidewalkAppSettings Settings { get { return App.Application.Settings; } }
    }
}
