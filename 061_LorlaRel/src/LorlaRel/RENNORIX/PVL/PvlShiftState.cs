/*
 * Packs the modifier keys, pressed buttons, double-click and pointer mode into one integer bit
 * mask. The bits are 1 Shift, 2 Alt, 4 Ctrl, 8 left, 16 right, 32 middle, 64 double-click, 128
 * touch and 256 pen. Modifiers come from Control.ModifierKeys at call time, not from the event.
 * For example, a Ctrl+left double-click in mouse mode gives 4+8+64 = 76.
 */
using System.IO.Compression;

using System.Windows.Forms;
using System.Windows;
using System.Media;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

using System.Data.SqlClient;


using LorlaRel.RTL;
using System.Drawing;

namespace LorlaRel.RENNORIX.PVL {
    internal static class PvlShiftState {
        internal static int FromMouse( System.Windows.Forms.MouseEventArgs _mouse) {
            int res = 0;

            // shift or ctrl, alt
            if ( ( System.Windows.Forms.Control.ModifierKeys & Keys.Shift) > 0 ) {
                res |= 1 ;
            }
            if ( ( System.Windows.Forms.Control.ModifierKeys & Keys.Alt) > 0 ) {
                res |= 2 ;
            }
            if ( ( System.Windows.Forms.Control.ModifierKeys & Keys.Control) > 0 ) {
                res |= 4 ;
            }

            // buttons
            if ( ( _mouse.Button & MouseButtons.Left)   > 0 ) {
                res |= 8 ;
            }
            if ( ( _mouse.Button & MouseButtons.Right)  > 0 ) {
                res |= 16 ;
            }
            if ( ( _mouse.Button & MouseButtons.Middle) > 0 ) {
                res |= 32 ;
            }

             // Only a count of exactly 2 sets the bit; a triple click does not.
             if ( _mouse.Clicks == 2 ) {
                 res |= 64 ;
             }

           if ( __Global.GetPointerMode() == DRAROVEL_PointerMode.Touch ) {
               res |= 128 ;
           }

           if ( __Global.GetPointerMode() == DRAROVEL_PointerMode.Pen ) {
               res |= 256 ;
           }

             return res;
        }

        /// <summary>
        /// Builds the same mask from a tap event. Bit 64 is never set here, because no click count
        /// is read.
        /// </summary>
        internal static int FromTap( LorlaRel.RTL.DRAROVEL_TapEventArgs _mouse) {

            int res = 0;

            // shift or ctrl, alt
            if ( ( System.Windows.Forms.Control.ModifierKeys & Keys.Shift) > 0 ) {
                res |= 1 ;
            }
            if ( ( System.Windows.Forms.Control.ModifierKeys & Keys.Alt) > 0 ) {
                res |= 2 ;
            }
            if ( ( System.Windows.Forms.Control.ModifierKeys & Keys.Control) > 0 ) {
                res |= 4 ;
            }

            // buttons
            if ( ( _mouse.Buttons & MouseButtons.Left)   > 0 ) {
                res |= 8 ;
            }
            if ( ( _mouse.Buttons & MouseButtons.Right)  > 0 ) {
                res |= 16 ;
            }
            if ( ( _mouse.Buttons & MouseButtons.Middle) > 0 ) {
                res |= 32 ;
            }

           if ( __Global.GetPointerMode() == DRAROVEL_PointerMode.Touch ) {
               res |= 128 ;
           }

           if ( __Global.GetPointerMode() == DRAROVEL_PointerMode.Pen ) {
               res |= 256 ;
           }

            return res;
        }
    }
}
