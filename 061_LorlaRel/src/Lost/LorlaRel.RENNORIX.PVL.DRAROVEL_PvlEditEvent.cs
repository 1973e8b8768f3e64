namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Custom cell editing of a PVL grid column (DRAROVEL_PvlGridColumn.CustomEditEvent).
    /// </summary>
    /// <param name="_sender">sender object</param>
    public delegate void DRAROVEL_PvlEditEvent(
        object _sender
    );
}
