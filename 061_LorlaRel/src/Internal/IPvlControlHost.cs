/*
 * Declares what a host of a PVL control must supply: the control and its owner control, get and
 * set pairs for a current, a primary and a secondary event and key-press handler, and the DoEvent
 * and DoKeyPress methods.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
    internal interface IPvlControlHost
    {
        DRAROVEL_PvlControl GetControl();

        void SetEvent(DRAROVEL_PvlEvent value);

        DRAROVEL_PvlEvent GetEvent();

        void SetKeyPress(DRAROVEL_PvlKeyPressEvent value);

        DRAROVEL_PvlKeyPressEvent GetKeyPress();

        void DoEvent();

        /// <summary>
        /// The character is passed by ref, so an implementation can change the value the caller
        /// sees afterwards.
        /// </summary>
        void DoKeyPress(ref char value);

        DRAROVEL_PvlControl GetOwnerControl();

        DRAROVEL_PvlEvent GetPrimaryEvent();

        void SetPrimaryEvent(DRAROVEL_PvlEvent value);

        DRAROVEL_PvlKeyPressEvent GetPrimaryKeyPress();

        void SetPrimaryKeyPress(DRAROVEL_PvlKeyPressEvent value);

        DRAROVEL_PvlEvent GetSecondaryEvent();

        void SetSecondaryEvent(DRAROVEL_PvlEvent value);

        DRAROVEL_PvlKeyPressEvent GetSecondaryKeyPress();

        void SetSecondaryKeyPress(DRAROVEL_PvlKeyPressEvent value);
    }
}
