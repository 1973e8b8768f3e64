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
    ///   Event arguments class for event related to BusyEvent 
    /// </summary>
    public class DRAROVEL_BusyRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Progress values as given by the raiser; no relation between pos and endPos is checked.
        /// </summary>
        internal long pos;
        internal long endPos;
        /// <summary>
        /// The only field handlers can change. Through Abort it lets a handler ask the raiser to
        /// stop.
        /// </summary>
        internal bool abort;

        /// <summary>
        ///   Create an event argument for DRAROVEL_Viewer
        /// </summary>
        /// <param name="_event">
        ///   event that trigger event
        /// </param>
        /// <param name="_pos">
        ///   current position
        /// </param>
        /// <param name="_end">
        ///   end position
        /// </param>
        public DRAROVEL_BusyRoutedEventArgs(RoutedEvent _event, long _pos, long _end)
            : base(_event)
        {
            this.pos = _pos;
            this.endPos = _end;
            // A new event starts with no abort request.
            this.abort = false;
        }

        /// <summary>
        ///   Create an event argument for DRAROVEL_Viewer
        /// </summary>
        /// <param name="_event">
        ///   event that trigger event
        /// </param>
        /// <param name="_pos">
        ///   current position
        /// </param>
        /// <param name="_end">
        ///   end position
        /// </param>
        /// <param name="_abort">
        ///   abort
        /// </param>
        public DRAROVEL_BusyRoutedEventArgs(RoutedEvent _event, long _pos, long _end, bool _abort )
            : base(_event)
        {
            this.pos = _pos;
            this.endPos = _end;
            this.abort = _abort;
        }

        /// <summary>
        ///   Read-only current position.
        /// </summary>
        public long Pos
        {
            get { return pos; }
        }

        /// <summary>
        ///   Read-only end position.
        /// </summary>
        public long EndPos
        {
            get { return endPos; }
        }

        /// <summary>
        ///   If true abort processing.
        /// </summary>
        public bool Abort
        {
            // Handlers may set this to true. It is up to the raiser to read it back after the
            // event.
            get { return abort; }
            set { abort = value; }
        }
    }
}
