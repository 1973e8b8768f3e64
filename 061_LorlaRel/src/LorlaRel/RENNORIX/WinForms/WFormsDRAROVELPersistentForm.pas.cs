namespace LorlaRel.RENNORIX.WinForms {
    using System;

    /// <summary>
    /// Event trigered when form is loaded.
    /// </summary>
    public delegate String DRAROVEL_PersistentFormLoadEvent(String _key);

    /// <summary>
    /// Event trigered when form is saved.
    /// </summary>
    public delegate void DRAROVEL_PersistentFormSaveEvent(String _key, String _value);
} // namespace LorlaRel.RENNORIX.WinForms
