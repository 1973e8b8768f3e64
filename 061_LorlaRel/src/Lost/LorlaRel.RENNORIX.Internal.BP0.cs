namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Auxiliary drawing object of a GDI+ canvas (DRAROVEL_CanvasInternal creates it with the
    /// canvas and frees it with it; nothing else reads it).
    /// </summary>
    internal class BP0 : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
    }
}
