namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// </summary>
    public interface IGIS_PvlTrackBar : LorlaRel.RENNORIX.PVL.IGIS_PvlControl {
        /// <summary>
        /// Minimum allowed position of the slider.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        int fget_Minimum(
        );
        /// <summary>
        /// Minimum allowed position of the slider.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Minimum(
           int _value
        );
        /// <summary>
        /// Maximum allowed position of the slider.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        int fget_Maximum(
        );
        /// <summary>
        /// Maximum allowed position of the slider.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Maximum(
           int _value
        );
        /// <summary>
        /// Position from DRAROVEL_PvlTrackBar.Minimum to
        /// DRAROVEL_PvlTrackBar.Maximum.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        int fget_Position(
        );
        /// <summary>
        /// Position from DRAROVEL_PvlTrackBar.Minimum to
        /// DRAROVEL_PvlTrackBar.Maximum.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Position(
           int _value
        );
        /// <summary>
        /// OnChange event.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange(
        );
        /// <summary>
        /// OnChange event.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_OnChange(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
        );

    }//~iterface IGIS_PvlTrackBar
} // namespace LorlaRel.RENNORIX.PVL
