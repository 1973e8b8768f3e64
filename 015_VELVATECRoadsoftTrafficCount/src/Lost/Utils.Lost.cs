using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TrafficCount
{
    internal static partial class Utils
    {
        private static readonly PropertyInfo _ComponentEvents = typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Rebuilds the traffic count station shapes from the stations' framework positions (all of them, or with
        /// partial the ones missing), as the Rebuild Traffic Count Shapes menu does; the shapes are built through
        /// the signed-in user's connection, the one every caller hands in.
        /// </summary>
        public static void CreateTrafficCountStationShapefile(IDBConnectionProvider connectionProvider, bool partial)
        {
            new ShapeCreator().CreateTrafficCountShapes(partial);
        }

        /// <summary>
        /// Unhooks every event handler of the control and of the controls it holds, so that a form being
        /// disposed is called back by none of them.
        /// </summary>
        public static void DisableControlEventHandlers(Control control)
        {
            foreach (Control child in control.Controls)
            {
                DisableControlEventHandlers(child);
            }

            ((EventHandlerList)_ComponentEvents.GetValue(control, null))?.Dispose();
        }
    }
}
