namespace LorlaRel.RTL
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Arguments of DRAROVEL_TapEvent: the buttons and keys down at the tap and its place.
    /// </summary>
    public class DRAROVEL_TapEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments of a tap.
        /// </summary>
        public DRAROVEL_TapEventArgs(MouseButtons _buttons, Keys _shift, int _x, int _y)
        {
            Buttons = _buttons;
            Shift = _shift;
            X = _x;
            Y = _y;
        }

        /// <summary>
        /// Mouse buttons down at the tap.
        /// </summary>
        public MouseButtons Buttons { get; }

        /// <summary>
        /// Keys down at the tap.
        /// </summary>
        public Keys Shift { get; }

        /// <summary>
        /// X of the tap in control pixels.
        /// </summary>
        public int X { get; }

        /// <summary>
        /// Y of the tap in control pixels.
        /// </summary>
        public int Y { get; }

        /// <summary>
        /// Set by a handler that consumed the tap.
        /// </summary>
        public bool Handled { get; set; }
    }
}
