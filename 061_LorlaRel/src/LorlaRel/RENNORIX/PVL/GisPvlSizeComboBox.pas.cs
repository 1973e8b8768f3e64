namespace LorlaRel.RENNORIX.PVL {

    /// <summary>
    /// </summary>
    public interface IGIS_PvlSizeComboBox : LorlaRel.RENNORIX.PVL.IGIS_PvlCustomComboBox {
        /// <summary>
        /// Fill widgets.
        /// </summary>
        /// <param name="_forSymbol">
        ///   if true, then fill for symbol
        /// </param>
        /// <param name="_forLine">
        ///   if true, then fill for line
        /// </param>
        /// <param name="_field">
        ///   is possible to select a field
        /// </param>
        /// <param name="_renderer">
        ///   is possible to select a field with Undefined
        ///   options
        /// </param>
        void Fill(
           bool _forSymbol,
           bool _forLine,
           bool _field,
           bool _renderer
        );
        /// <summary>
        /// Fill List of RealWorld Units into combobox.
        /// </summary>
        /// <param name="_field">
        ///   is possible to select a field
        /// </param>
        void FillRealWorldUnits(
           bool _field
        );
        /// <summary>
        /// Fill list of Aggregation into combobox.
        /// </summary>
        void FillAggregation(
        );
    }//~iterface IGIS_PvlSizeComboBox
} // namespace LorlaRel.RENNORIX.PVL
