/*
 * Connects a value validator to an edit control. The base helper gives empty text and font
 * operations. The edit helper reads and writes the control's text and fonts, and puts its own
 * change and key-press handlers in place of the control's. Each event is checked or filtered first
 * and then passed on to the handler the control had before, with the control as sender.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    public partial class DRAROVEL_ValueValidatorEditableControlHelper
      :
        DRAROVEL_ValueValidator
    {
        /// <summary>
        /// The control the helper serves; it is passed as the sender when the saved handlers are
        /// invoked.
        /// </summary>
        internal DRAROVEL_PvlControl m_Parent ;
        /// <summary>
        /// Handlers the control had before the helper took over; they are invoked after validation,
        /// and may be null.
        /// </summary>
        internal DRAROVEL_PvlEvent   e_Change ;
        internal DRAROVEL_PvlKeyPressEvent e_KeyPress ;

        protected internal override
          void invalidate(
              ) {}

        protected internal override
          void setText(
              string     _text
          ) { return ; }

        protected internal override
          string getText(
          ) { String result = "" ; return result ; }

        protected internal override
          void setFontAlarm(
          ) {}

        protected internal override
          void setFontDefault(
          ) {}

        /// <summary>
        /// Validates the new text first, which sets the alarm or default font, and then runs the
        /// saved change handler.
        /// </summary>
        protected internal
        void doChange(
            object _sender
        ) {doChangeValue();
           if (e_Change!=null)
             e_Change(m_Parent);
        }

        /// <summary>
        /// Drops a key the value cannot contain (sets it to #0), then hands the key to the
        /// control's own key handler, with the parent control as sender, as doChange does.
        /// </summary>
        protected internal
        void doKeyPress(
            object _sender,
            ref char _char
        ) {if (!acceptKey(_char))
             _char = '\0';
           if (e_KeyPress!=null)
             e_KeyPress(m_Parent, ref _char);
        }

        public DRAROVEL_ValueValidatorEditableControlHelper(
            DRAROVEL_PvlControl _parent
        ): base (
        )             {
                      m_Parent     = _parent;
        }
    }

    public class DRAROVEL_ValueValidatorEditHelper
      :
        DRAROVEL_ValueValidatorEditableControlHelper
    {
        /// <summary>
        /// The constructor takes only DRAROVEL_PvlEdit, so these casts hold as long as m_Parent is
        /// not replaced.
        /// </summary>
        protected internal override
          void setText(
              string _text
          ) {
              ((DRAROVEL_PvlEdit)m_Parent).Text = _text ;
        }

        protected internal override
          string getText(
          ) {
              String result = ((DRAROVEL_PvlEdit)m_Parent).Text ;
              return result ;
        }

        protected internal override
          void setFontAlarm(
          ) {
              ((DRAROVEL_PvlEdit)m_Parent).SetFontAlarm() ;
        }

        protected internal override
          void setFontDefault(
          ) {
              ((DRAROVEL_PvlEdit)m_Parent).SetFontDefault() ;
        }

        public DRAROVEL_ValueValidatorEditHelper(
            DRAROVEL_PvlEdit _parent
        ): base (
               _parent
               )            {
                     // The control's existing handlers are saved before the helper's own are
                     // assigned; in the other order the helper would chain to itself and the
                     // original handlers would be lost.
                     e_Change   = ((DRAROVEL_PvlEdit)m_Parent).OnChange ;
                     e_KeyPress = ((DRAROVEL_PvlEdit)m_Parent).OnKeyPress;
                     ((DRAROVEL_PvlEdit)m_Parent).OnKeyPress
                                = doKeyPress ;
                     ((DRAROVEL_PvlEdit)m_Parent).OnChange
                                = doChange ;

        }
    }
}
