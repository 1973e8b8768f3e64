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
    ///   Event arguments class for event related to layer change
    /// </summary>
    public class DRAROVEL_LayerRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The layer the event refers to, set once and exposed read-only.
        /// </summary>
        internal DRAROVEL_Layer  _layer ;

        /// <summary>
        ///   Create an event argument for DRAROVEL_Viewer
        /// </summary>
        /// <param name="_event">
        ///   event that trigger event
        /// </param>
        /// <param name="_layer">
        ///   current layer
        /// </param>
        public DRAROVEL_LayerRoutedEventArgs( RoutedEvent _event , DRAROVEL_Layer _layer )
            : base(_event)
        {
            this._layer = _layer;
        }

        /// <summary>
        ///   Read-only current layer.
        /// </summary>
        public DRAROVEL_Layer Layer
        {
            get { return _layer; }
        }
    }
}
