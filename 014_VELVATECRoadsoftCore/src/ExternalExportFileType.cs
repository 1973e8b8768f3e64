/*
 * Output file formats, each with a display text; the values are implicit, from 0 to 6.
 */
using System.ComponentModel;
using DALRINOR.Common.PCL;

namespace VELVATEC.Roadsoft.Core
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter<ExternalExportFileType>))]
    public enum ExternalExportFileType
    {
        [Description("Shapefile - ESRI Shapefile")] Shapefile,
        [Description("KML - Google Earth Keyhole Markup Language file")] KML,
        [Description("CSV - Comma-Separated Values file")] CSV,
        [Description("TXT - Tab-Delimited text file")] TXT,
        [Description("DBF - Database file")] DBF,
        [Description("XML - Extensible Markup Language file")] XML,
        [Description("ESRI File Geodatabase")]  Geodatabase,
        /// <summary>
        /// Shares the value 0 with Shapefile, so the two compare equal.
        /// </summary>
        ProjectsShapefile = Shapefile // chosen: the road project search exports its projects as a shapefile
    }
}
