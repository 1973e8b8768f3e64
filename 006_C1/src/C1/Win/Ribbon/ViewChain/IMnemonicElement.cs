/// <summary>
/// An element that acts on its mnemonic key (the character after '&amp;' in its text).
/// </summary>
internal interface IMnemonicElement
{
    /// <summary>
    /// Acts as if the element were clicked; returns whether the key was handled.
    /// </summary>
    bool HandleMnemonic();
}
