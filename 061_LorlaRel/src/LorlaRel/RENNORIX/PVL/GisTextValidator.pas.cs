namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// Text validation for a string control; AllowEmpty and AllowWhiteSpace are independent flags,
    /// and Text holds the value that Validate checks.
    /// </summary>
    public interface IGIS_TextValidator : IGIS_Validator<string> {
        /// <summary>
        /// If control could be left empty
        /// </summary>
        /// <returns>
        ///   if true, then could be empty, otherwise cannot
        /// </returns>
        bool fget_AllowEmpty(
        );
        /// <summary>
        /// If control could be left empty
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_AllowEmpty(
           bool _value
        );
        /// <summary>
        /// If control could have whitespaces
        /// </summary>
        /// <returns>
        ///   if true, could have whitespace, otherwise cannot
        /// </returns>
        bool fget_AllowWhiteSpace(
        );
        /// <summary>
        /// If control could have whitespaces
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_AllowWhiteSpace(
           bool _value
        );
        /// <summary>
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        string fget_Text(
        );
        /// <summary>
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Text(
           string _value
        );
    }//~iterface IGIS_TextValidator
} // namespace LorlaRel.RENNORIX.PVL
