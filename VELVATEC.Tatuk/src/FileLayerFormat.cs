using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// The file formats a file map layer can be read from or written to. Some formats stand under two names.
    /// </summary>
    public enum FileLayerFormats
    {
        None = 0,
        DRAROVEL_FileShapeFileType = 1,
        ShapeFile = DRAROVEL_FileShapeFileType,
        DRAROVEL_FileKMLType = 2,
        KML = DRAROVEL_FileKMLType
    }

    /// <summary>
    /// A file format of map layers: its name and the file extensions it is known by.
    /// </summary>
    public class FileLayerFormat
    {
        private static readonly FileLayerFormat[] _Formats =
        {
            new FileLayerFormat(FileLayerFormats.DRAROVEL_FileShapeFileType, "Shapefile", new[] { ".shp" }),
            new FileLayerFormat(FileLayerFormats.DRAROVEL_FileKMLType, "KML", new[] { ".kml" })
        };

        private static readonly FileLayerFormat _None = new FileLayerFormat(FileLayerFormats.None, "None", new string[0]);

        private readonly FileLayerFormats _Format;
        private readonly string _Name;
        private readonly string[] _Extensions;

        private FileLayerFormat(FileLayerFormats format, string name, string[] extensions)
        {
            _Format = format;
            _Name = name;
            _Extensions = extensions;
        }

        public FileLayerFormats Format { get { return _Format; } }

        public string Name { get { return _Name; } }

        /// <summary>
        /// The file extensions of the format, with their dots.
        /// </summary>
        public IEnumerable<string> Extensions { get { return _Extensions; } }

        /// <summary>
        /// The format of that kind.
        /// </summary>
        public static FileLayerFormat Create(FileLayerFormats format)
        {
            return _Formats.FirstOrDefault(f => f._Format == format) ?? _None;
        }

        /// <summary>
        /// The format a file extension (with or without its dot) is known by; the None format when no format has it.
        /// </summary>
        public static FileLayerFormat GuessLayerFormat(string extension)
        {
            if (string.IsNullOrEmpty(extension)) return _None;
            string ext = extension.StartsWith(".") ? extension : "." + extension;
            return _Formats.FirstOrDefault(f => f._Extensions.Any(e => string.Equals(e, ext, StringComparison.OrdinalIgnoreCase))) ?? _None;
        }

        /// <summary>
        /// Every format that files can be read from.
        /// </summary>
        public static IEnumerable<FileLayerFormat> GetLayerFormats()
        {
            return _Formats;
        }

        /// <summary>
        /// A file dialog filter listing every format, all of them first.
        /// </summary>
        public static string GetFormatsFilter()
        {
            string all = string.Join(";", _Formats.SelectMany(f => f._Extensions).Select(e => "*" + e));
            string each = string.Join("|", _Formats.Select(f => f._Name + " (" + string.Join(";", f._Extensions.Select(e => "*" + e)) + ")|" + string.Join(";", f._Extensions.Select(e => "*" + e))));
            return "All map files (" + all + ")|" + all + "|" + each;
        }

        public override string ToString() { return _Name; }
    }

    /// <summary>
    /// A map layer read from a file.
    /// </summary>
    public interface IFileMapLayer
    {
        string Filename { get; }

        FileLayerFormat LayerFormat { get; }
    }
}
