using System;

namespace C1.Win.Chart.Interaction
{
    /// <summary>
    /// Provides data for the position changed event of the line marker.
    /// </summary>
    public class PositionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the X coordinate of the position.
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Gets or sets the Y coordinate of the position.
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// Initializes a new instance of PositionChangedEventArgs.
        /// </summary>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        public PositionChangedEventArgs(int x, int y)
        {
            // Stored as given. The line marker code raises this with pixel coordinates of the
            // marker point, not data values.
            X = x;
            Y = y;
        }
    }
}
