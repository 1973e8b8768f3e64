namespace LorlaRel.RENNORIX.PVL {

    /// <summary>
    /// </summary>
    public interface IGIS_Validator<T> {
        /// <summary>
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.PVL.DRAROVEL_ValidationMethod<T> fget_ValidationMethod(
        );
        /// <summary>
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_ValidationMethod(
           LorlaRel.RENNORIX.PVL.DRAROVEL_ValidationMethod<T> _value
        );
        /// <summary>
        /// Start validation now
        /// </summary>
        void Validate(
        );
        /// <summary>
        /// True if the validated text is valid.
        /// </summary>
        bool fget_IsValid(
        );
    }
    /// <summary>
    /// Numeric validation over a double value; the range lies between MinValue and MaxValue, and
    /// Precision is a byte, so it ranges from 0 to 255 digits.
    /// </summary>
    public interface IGIS_ValueValidator : IGIS_Validator<double> {
        /// <summary>
        /// Min value allowed
        /// </summary>
        /// <param name="_value">
        ///   min value
        /// </param>
        void fset_MinValue(
           double _value
        );
        /// <summary>
        /// Min value allowed
        /// </summary>
        double fget_MinValue(
        );
        /// <summary>
        /// Max value allowed
        /// </summary>
        /// <param name="_value">
        ///   max value
        /// </param>
        void fset_MaxValue(
           double _value
        );
        /// <summary>
        /// Max value allowed
        /// </summary>
        double fget_MaxValue(
        );

        /// <summary>
        /// Current value
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        double fget_Value(
        );
        /// <summary>
        /// Current value
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Value(
           double _value
        );
        /// <summary>
        /// Number of digits after comma
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Precision(
           byte _value
        );
        /// <summary>
        /// Number of digits after comma
        /// </summary>
        byte fget_Precision(
        );

        /// <summary>
        /// True if value is valid.
        /// </summary>
        /// <param name="_value">
        ///   obtained value
        /// </param>
        /// <returns>
        ///   true if value is vaid
        /// </returns>
        bool TryGetValue(
           out double _value
        );

        /// <summary>
        /// Current value
        /// </summary>
        double Value {
            // The Value property mirrors fget_Value and fset_Value, so implementations have to
            // keep the two paths consistent.
            get;
            set;
        }

        /// <summary>
        /// Min value allowed; mirrors fget_MinValue and fset_MinValue.
        /// </summary>
        double MinValue { get; set; }

        /// <summary>
        /// Max value allowed; mirrors fget_MaxValue and fset_MaxValue.
        /// </summary>
        double MaxValue { get; set; }

        /// <summary>
        /// Number of digits after comma; mirrors fget_Precision and fset_Precision.
        /// </summary>
        byte Precision { get; set; }
    }
} // namespace LorlaRel.RENNORIX.PVL
