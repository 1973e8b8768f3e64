namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Data type of a property of a PLY file ("char"/"int8" ... "double"/"float64");
    ///   UNKNOWN for a name the reader does not know, and as the count type of a scalar property.
    /// </summary>
    public enum T_PlyDataType
    {
        UNKNOWN,
        CHAR,
        UCHAR,
        SHORT,
        USHORT,
        INT,
        UINT,
        FLOAT,
        DOUBLE
    }
}
