using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
    public partial class DRAROVEL_ViewerWnd
    {
        /// <summary>
        ///   Handlers of AfterPaint.
        /// </summary>
        private PaintEventHandler FOnAfterPaintForms;

        /// <summary>
        /// Invoked after viewer is repainted, with the drawing surface as a Graphics; handed on
        /// to AfterPaintEvent.
        /// </summary>
        public event PaintEventHandler AfterPaint {
            add {
                if ( FOnAfterPaintForms == null )
                    AfterPaintEvent += doAfterPaintForms;
                FOnAfterPaintForms += value;
            }
            remove {
                FOnAfterPaintForms -= value;
                if ( FOnAfterPaintForms == null )
                    AfterPaintEvent -= doAfterPaintForms;
            }
        }

        private void doAfterPaintForms( object _sender, DRAROVEL_PaintEventArgs _e )
        {
            PaintEventHandler handler = FOnAfterPaintForms;
            Graphics grph = _e.Graphics as Graphics;
            if ( handler != null && grph != null )
                handler( _sender, new PaintEventArgs( grph, ClientRectangle ) );
        }
    }
}
