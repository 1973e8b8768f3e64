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
    ///   Event arguments class for event related to help request 
    /// </summary>
    public class DRAROVEL_HelpRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The help section name, passed through unchanged and possibly null.
        /// </summary>
        internal string helpSection ;

        /// <summary>
        ///   Create an event argument for DRAROVEL_Viewer
        /// </summary>
        /// <param name="_event">
        ///   event that trigger event
        /// </param>
        /// <param name="_name">
        ///   section
        /// </param>
        public DRAROVEL_HelpRoutedEventArgs( RoutedEvent _event , string _name )
            : base(_event)
        {
            helpSection = _name;
        }

        /// <summary>
        ///   Read-only help section name.
        /// </summary>
        public string Name
        {
            get { return helpSection; }
        }
    }
}
