using System.Diagnostics.CodeAnalysis;
using System;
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
    ///   Event arguments class for event related to Paint Exception 
    /// </summary>
    public class DRAROVEL_PaintExceptionRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The paint exception carried by this event. It is set once in the constructor and exposed
        /// read-only.
        /// </summary>
        internal EGIS_PaintException paintException;

        /// <summary>
        ///   Create an event argument for DRAROVEL_Viewer
        /// </summary>
        /// <param name="_event">
        ///   event that trigger event
        /// </param>
        /// <param name="_exception">
        ///   exception object
        /// </param>
        public DRAROVEL_PaintExceptionRoutedEventArgs( RoutedEvent _event , EGIS_PaintException _exception )
            : base(_event)
        {
            this.paintException = _exception;
        }

        /// <summary>
        ///   Read-only exception object.
        /// </summary>
        public EGIS_PaintException Exception
        {
            get { return paintException; }
        }
    }
}
