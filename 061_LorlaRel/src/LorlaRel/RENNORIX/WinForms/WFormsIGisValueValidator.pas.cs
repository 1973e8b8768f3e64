namespace LorlaRel.RENNORIX.WinForms {
    /// <summary>
    /// </summary>
    public interface IGIS_ValueValidator {
        /// <summary>
        /// Min value accepted.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_MinVal(
           double _value
        );
        /// <summary>
        /// Min value accepted.
        /// </summary>
        double fget_MinVal(
        );
        /// <summary>
        /// Max value accepted.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_MaxVal(
           double _value
        );
        /// <summary>
        /// Max value accepted.
        /// </summary>
        double fget_MaxVal(
        );
                
        /// <summary>
        /// Current Value
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        double fget_Value(
        );
        /// <summary>
        /// Current Value
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Value(
           double _value
        );
        /// <summary>
        /// Precision
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Precision(
           int _value
        );
        /// <summary>
        /// Precision
        /// </summary>
        int fget_Precision(
        );

        /// <summary>
        /// If current Value is valid.
        /// </summary>
        /// <returns>
        ///   true if the value is valid
        /// </returns>
        bool Valid(
        );

        /// <summary>
        /// Precision
        /// </summary>
        int Precision {
            // The properties repeat the fget and fset methods above; an implementation should back
            // both with the same storage.
            get;
            set;
        }

        /// <summary>
        /// Min value accepted.
        /// </summary>
        double MinVal {
            get;
            set;
        }

        /// <summary>
        /// Max value accepted.
        /// </summary>
        double MaxVal {
            get;
            set;
        }

        /// <summary>
        /// Current Value
        /// </summary>
        double Value {
            get;
            set;
        }
    } // ~interface IGIS_ValueValidator
} // namespace LorlaRel.RENNORIX.WinForms
