using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using LorlaRel.RTL;
using Rectangle = System.Drawing.Rectangle;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using Point = System.Windows.Point;

namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    ///   Event arguments class for event related to HierarchyGroup 
    /// </summary>
    public class DRAROVEL_HierarchyGroupRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The hierarchy group the event refers to, set once and exposed read-only.
        /// </summary>
        internal IGIS_HierarchyGroup group;

        /// <summary>
        ///   Create an event argument for DRAROVEL_Viewer
        /// </summary>
        /// <param name="_event">
        ///   event that trigger event
        /// </param>
        /// <param name="_group">
        ///   hierarchy group
        /// </param>
        public DRAROVEL_HierarchyGroupRoutedEventArgs( RoutedEvent _event , IGIS_HierarchyGroup _group )
            : base(_event)
        {
            this.group = _group;
        }

        /// <summary>
        ///   Read-only hierarchy group.
        /// </summary>
        public IGIS_HierarchyGroup Group
        {
            get { return group; }
        }
    }
}
