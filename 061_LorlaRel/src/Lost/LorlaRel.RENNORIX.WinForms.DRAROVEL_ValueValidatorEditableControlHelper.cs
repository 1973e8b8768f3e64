using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Value validator bound to an editable WinForms control (the edit and combo box helpers): it
    /// filters the keys typed, checks the text on every change and shows invalid text in red.
    /// </summary>
    public abstract class DRAROVEL_ValueValidatorEditableControlHelper : LorlaRel.RENNORIX.PVL.DRAROVEL_ValueValidator
    {
        protected internal Control FParentControl;

        protected DRAROVEL_ValueValidatorEditableControlHelper(Control _parent)
            : base()
        {
            FParentControl = _parent;
        }

        /// <summary>
        /// Colour of the control's text.
        /// </summary>
        protected internal abstract void setFontColor(Color _color);

        protected internal override void setFontAlarm()
        {
            setFontColor(Color.Red);
        }

        protected internal override void setFontDefault()
        {
            setFontColor(SystemColors.WindowText);
        }

        /// <summary>
        /// Drops a key the value cannot contain.
        /// </summary>
        protected internal void doKeyPress(object _sender, KeyPressEventArgs _e)
        {
            if (!acceptKey(_e.KeyChar))
                _e.Handled = true;
        }

        protected internal void doChange(object _sender, EventArgs _e)
        {
            doChangeValue();
        }
    }
}
