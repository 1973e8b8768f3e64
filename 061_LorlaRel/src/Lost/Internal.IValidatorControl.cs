using System;

namespace Internal
{
    /// <summary>
    /// A PVL control as its validator (TValidator) sees it: its text, its change and key-press
    /// events, and the alarm colours that mark invalid text. TValidatorControl implements it.
    /// </summary>
    internal interface IValidatorControl
    {
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl getControl();
        void setChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value);
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent getChangeEvent();
        void setKeyPressEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent value);
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent getKeyPressEvent();
        void fset_OnKeyPress(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent value);
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent OnChange { get; set; }
        void DoChange();
        String getText();
        void setText(String value);
        void setFontAlarm();
        void setFontDefault();
        void setBackgroundAlarm();
        void setBackgroundDefault();
    }
}
