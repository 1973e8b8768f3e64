namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Platform peer of DRAROVEL_PvlSVGList: a list box whose items are SVG symbols.
    /// </summary>
    public interface IGIS_PvlSVGList : IGIS_PvlListBox
    {
    }
}
