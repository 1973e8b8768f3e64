namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Platform peer of DRAROVEL_PvlModalButton: a push button (caption, default) that closes its
    /// modal form.
    /// </summary>
    public interface IGIS_PvlModalButton : IGIS_PvlButton
    {
    }
}
