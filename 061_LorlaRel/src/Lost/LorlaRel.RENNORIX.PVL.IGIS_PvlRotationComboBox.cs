namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Platform peer of DRAROVEL_PvlRotationComboBox: a combo box of rotation angles.
    /// </summary>
    public interface IGIS_PvlRotationComboBox : IGIS_PvlCustomComboBox
    {
        /// <summary>
        /// Fills the list of angles.
        /// </summary>
        /// <param name="_field">
        ///   if true, a field can be selected as well
        /// </param>
        void Fill(
           bool _field
        );
    }
}
