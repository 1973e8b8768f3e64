namespace LorlaRel.RENNORIX.WinForms {
    /// <summary>
    /// </summary>
    public interface IGIS_PersistentForm {
        /// <summary>
        /// Item's key value.
        /// </summary>
        /// <returns>
        /// Item's key value as string.
        /// </returns>
        string itemKey();
        /// <summary>
        /// Item's value.
        /// </summary>
        /// <returns>
        /// Item's value as string.
        /// </returns>
        string itemValue();
    } // IGIS_PersistentForm
} // namespace LorlaRel.RENNORIX.WinForms
