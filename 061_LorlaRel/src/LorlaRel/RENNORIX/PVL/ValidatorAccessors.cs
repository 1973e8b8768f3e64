/*
 * Static wrapper methods that read and write validator properties by calling the target's own
 * fget_/fset_ or get/set methods on IGIS_Validator<T>, IGIS_TextValidator, IGIS_ValueValidator and
 * TValidatorControl. Each method takes the target as self and forwards one call, with no checks,
 * caching or state of its own. A null self therefore throws NullReferenceException at the
 * forwarded call. Any validation happens, if at all, inside the target's methods.
 */
namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// T is fixed on the class rather than on each method, so callers write
    /// ValidatorAccessors&lt;string&gt;.GetIsValid(v), and each T yields its own closed type.
    /// </summary>
    public class ValidatorAccessors<T>
    {
        /// <summary>
        /// Returns whatever delegate fget_ValidationMethod yields, null included; nothing here
        /// checks self or the result.
        /// </summary>
        public static DRAROVEL_ValidationMethod<T> GetValidationMethod(IGIS_Validator<T> self)
        {
            return self.fget_ValidationMethod();
        }

        /// <summary>
        /// Passes value to fset_ValidationMethod unchanged, so a null delegate is forwarded as is.
        /// </summary>
        public static void SetValidationMethod(IGIS_Validator<T> self, DRAROVEL_ValidationMethod<T> value)
        {
            self.fset_ValidationMethod(value);
        }

        /// <summary>
        /// IsValid has only this getter wrapper; the class offers no setter for it.
        /// </summary>
        public static bool GetIsValid(IGIS_Validator<T> self)
        {
            return self.fget_IsValid();
        }
    }

    public class TextValidatorAccessors
    {
        public static bool GetAllowEmpty(IGIS_TextValidator self)
        {
            return self.fget_AllowEmpty();
        }

        /// <summary>
        /// Stores the flag as given; this wrapper does not test the current Text against it.
        /// </summary>
        public static void SetAllowEmpty(IGIS_TextValidator self, bool value)
        {
            self.fset_AllowEmpty(value);
        }

        public static bool GetAllowWhiteSpace(IGIS_TextValidator self)
        {
            return self.fget_AllowWhiteSpace();
        }

        public static void SetAllowWhiteSpace(IGIS_TextValidator self, bool value)
        {
            self.fset_AllowWhiteSpace(value);
        }

        public static string GetText(IGIS_TextValidator self)
        {
            return self.fget_Text();
        }

        /// <summary>
        /// Forwards the string unchanged, so null or empty text reaches fset_Text without any test
        /// here.
        /// </summary>
        public static void SetText(IGIS_TextValidator self, string value)
        {
            self.fset_Text(value);
        }
    }

    /// <summary>
    /// Precision travels as a byte, which allows 0 to 255, while the bounds and the value travel as
    /// doubles.
    /// </summary>
    public class ValueValidatorAccessors
    {
        public static byte GetPrecision(IGIS_ValueValidator self)
        {
            return self.fget_Precision();
        }

        /// <summary>
        /// Because the parameter is a byte, a constant such as 300 will not compile here and must
        /// be narrowed by the caller first.
        /// </summary>
        public static void SetPrecision(IGIS_ValueValidator self, byte value)
        {
            self.fset_Precision(value);
        }

        public static double GetMinValue(IGIS_ValueValidator self)
        {
            return self.fget_MinValue();
        }

        /// <summary>
        /// Nothing here compares the new minimum with MaxValue, so setting MinValue to 10 while
        /// MaxValue is 5 is forwarded unchanged.
        /// </summary>
        public static void SetMinValue(IGIS_ValueValidator self, double value)
        {
            self.fset_MinValue(value);
        }

        public static double GetMaxValue(IGIS_ValueValidator self)
        {
            return self.fget_MaxValue();
        }

        public static void SetMaxValue(IGIS_ValueValidator self, double value)
        {
            self.fset_MaxValue(value);
        }

        public static double GetValue(IGIS_ValueValidator self)
        {
            return self.fget_Value();
        }

        /// <summary>
        /// Forwards value to fset_Value without clamping it between MinValue and MaxValue.
        /// </summary>
        public static void SetValue(IGIS_ValueValidator self, double value)
        {
            self.fset_Value(value);
        }
    }

    /// <summary>
    /// Internal helpers that expose event slots and the control of a TValidatorControl. The OnChange and
    /// OnKeyPress pairs use different members from the handler pairs, so do not treat them as
    /// interchangeable.
    /// </summary>
    internal class PvlControlAccessors
    {
        /// <summary>
        /// Reads the wrapped control through getControl rather than through an fget_ member.
        /// </summary>
        public static DRAROVEL_PvlControl GetControl(global::Internal.TValidatorControl self)
        {
            return self.getControl();
        }

        public static DRAROVEL_PvlEvent GetOnChange(global::Internal.TValidatorControl self)
        {
            return self.fget_OnChange();
        }

        /// <summary>
        /// Writes through fset_OnChange, whereas SetChangeHandler goes through setChangeEvent.
        /// </summary>
        public static void SetOnChange(global::Internal.TValidatorControl self, DRAROVEL_PvlEvent value)
        {
            self.fset_OnChange(value);
        }

        public static DRAROVEL_PvlKeyPressEvent GetOnKeyPress(global::Internal.TValidatorControl self)
        {
            return self.fget_OnKeyPress();
        }

        public static void SetOnKeyPress(global::Internal.TValidatorControl self, DRAROVEL_PvlKeyPressEvent value)
        {
            self.fset_OnKeyPress(value);
        }

        /// <summary>
        /// This reads through getChangeEvent, not fget_OnChange, so it can differ from GetOnChange.
        /// </summary>
        public static DRAROVEL_PvlEvent GetChangeHandler(global::Internal.TValidatorControl self)
        {
            return self.getChangeEvent();
        }

        /// <summary>
        /// Counterpart of GetChangeHandler; a value stored here through setChangeEvent is read back
        /// with getChangeEvent.
        /// </summary>
        public static void SetChangeHandler(global::Internal.TValidatorControl self, DRAROVEL_PvlEvent value)
        {
            self.setChangeEvent(value);
        }

        public static DRAROVEL_PvlKeyPressEvent GetKeyPressHandler(global::Internal.TValidatorControl self)
        {
            return self.getKeyPressEvent();
        }

        /// <summary>
        /// Writes through setKeyPressEvent, the counterpart of GetKeyPressHandler, and not through
        /// fset_OnKeyPress.
        /// </summary>
        public static void SetKeyPressHandler(global::Internal.TValidatorControl self, DRAROVEL_PvlKeyPressEvent value)
        {
            self.setKeyPressEvent(value);
        }
    }
}
