namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Kind of the values in a PVL grid column (DRAROVEL_PvlGridColumn.FieldType); it sets the
    /// column's format and input pattern.
    /// </summary>
    public enum DRAROVEL_PvlGridColumnType
    {
        String,
        Integer,
        Float,
        Number,
        Logical,
        Boolean,
        Date,
        Time,
        Guid,
        Color,
        Enum,
        Text
    }
}
