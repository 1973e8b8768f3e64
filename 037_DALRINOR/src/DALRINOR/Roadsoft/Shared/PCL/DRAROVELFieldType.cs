namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// GIS field data types, numbered 0..7.
    /// </summary>
    public enum DRAROVELFieldType
    {
        gisFieldTypeString = 0,
        gisFieldTypeNumber = 1,
        gisFieldTypeFloat  = 2,
        gisFieldTypeBoolean = 3,
        gisFieldTypeDate = 4,
        /// <summary>
        /// Numbers measured as an area, a distance and a length.
        /// </summary>
        gisFieldTypeArea = 5,
        gisFieldTypeDistance = 6,
        gisFieldTypeLength = 7,
        String = gisFieldTypeString,
        ftDate = gisFieldTypeDate, ftNumber = gisFieldTypeNumber, // the names 015's custom fields give them
        DateTime = gisFieldTypeDate, TGISINTEGER = gisFieldTypeNumber, TGISDOUBLE = gisFieldTypeFloat, // the names the culvert and sidewalk custom fields give them (chosen aliases)
        Number = gisFieldTypeNumber,
        FTInteger = gisFieldTypeNumber,
        Date = gisFieldTypeDate,
        Int = gisFieldTypeNumber,
        Float = gisFieldTypeFloat,
        GISDate = gisFieldTypeDate, Integer = gisFieldTypeNumber, Numeric = gisFieldTypeNumber, Year = gisFieldTypeDate, // the names 034's and 036's custom fields give them (chosen aliases)
        ftString = gisFieldTypeString // the name the linear marking custom fields give it
    }
}
