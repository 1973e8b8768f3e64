namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// A printer that a viewer's Print(IGIS_Printer) hands to its print manager; the WinForms
    /// printer is DRAROVEL_Printer.
    /// </summary>
    public interface IGIS_Printer
    {
    }
}
