namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// GIS field data types, numbered 0..4.
    /// </summary>
    public enum DRAROVELFieldType
    {
        gisFieldTypeString = 0,
        gisFieldTypeNumber = 1,
        gisFieldTypeFloat  = 2,
        gisFieldTypeBoolean = 3,
        gisFieldTypeDate = 4,
        String = gisFieldTypeString,
        Number = gisFieldTypeNumber,
        FTInteger = gisFieldTypeNumber
    }
}
