namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// A PVL object with a native control: the common base of the PVL control interfaces
    /// (IGIS_PvlControl, IGIS_PvlViewerBmp) that DRAROVEL_PvlObject implements.
    /// </summary>
    public interface IGIS_PvlObject : IGIS_PvlBase
    {
    }
}
