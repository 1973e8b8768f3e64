/*
 * Holds the host application and lazily opens one line context and one point context on its
 * connection provider and language service. Both contexts are cached in static fields, so
 * Application must be set before the first DBContext read.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;
using System;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    static public partial class App
    {
        static private IUtilityApp _Application = null;
        static public IUtilityApp Application
        {
            get { return _Application; }
            set
            {
                _Application = value;
                // Any assignment, null included, disposes both cached contexts and drops them, so
                // the next DBContext read builds a fresh context on the new application.
                App.CustomPoint.Clear();
                App.CustomLine.Clear();
            }
        }

        private static event EventHandler PowerUserStatusChanged;
        
        static public class CustomLine
        {
            static private CustomLineDBContext _CustomLine;
            static public CustomLineDBContext DBContext { get { return _CustomLine ?? (_CustomLine = new CustomLineDBContext(Application.ConnectionProvider, Application.LanguageService)); } }
            static public void Clear() { _CustomLine?.Dispose(); _CustomLine = null; }
        }

        static public class CustomPoint
        {
            static private CustomPointDBContext _CustomPoint;
            static public CustomPointDBContext DBContext { get { return _CustomPoint ?? (_CustomPoint = new CustomPointDBContext(Application.ConnectionProvider, Application.LanguageService)); } }
            static public void Clear() { _CustomPoint?.Dispose(); _CustomPoint = null; }
        }
    }
}
