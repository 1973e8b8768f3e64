namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Resolution record of a GDI+ canvas: the horizontal DPI of its graphics, rounded, as
    /// DRAROVEL_CanvasInternal creates it.
    /// </summary>
    internal class QPX : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal readonly int Dpi;

        internal QPX(int _dpi)
        {
            Dpi = _dpi;
        }
    }
}
