using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A map layer read from a file; the kernel picks the reader by the file's extension.
    /// </summary>
    public class FileMapLayer : MapLayer, IFileMapLayer
    {
        /// <summary>
        /// The files that make up a shapefile beside its .shp.
        /// </summary>
        private static readonly string[] ShapeFileCompanions = { ".shx", ".dbf", ".prj", ".cpg", ".sbn", ".sbx" };

        private readonly string _Filename;
        private readonly FileLayerFormat _LayerFormat;

        protected FileMapLayer(string filename)
        {
            if (string.IsNullOrEmpty(filename)) throw new ArgumentNullException("filename");
            _Filename = filename;
            _LayerFormat = FileLayerFormat.GuessLayerFormat(Path.GetExtension(filename));
            Name = Path.GetFileNameWithoutExtension(filename);
            DisplayName = Name;
            DRAROVEL_Layer layer = DRAROVEL_Utils.GisCreateLayer(Name, filename);
            if (layer == null) throw new MapLayerException("No reader for '" + filename + "'.");
            DRAROVELLayer = layer;
            Type = layer is DRAROVEL_LayerVector ? LayerType.Vector : LayerType.Raster;
        }

        public string Filename { get { return _Filename; } }

        public FileLayerFormat LayerFormat { get { return _LayerFormat; } }

        /// <summary>
        /// The file's path, kept relative to the file's own folder.
        /// </summary>
        public DALRINOR.Common.PCL.RelativeFilePath.RelativeFilePath RelativePathInfo
        {
            get
            {
                var path = new DALRINOR.Common.PCL.RelativeFilePath.RelativeFilePath();
                path.Repath(Path.GetDirectoryName(_Filename), _Filename, DALRINOR.Common.PCL.RelativeFilePath.PathType.Auto);
                return path;
            }
        }

        /// <summary>
        /// Opens the file as a layer.
        /// </summary>
        public static FileMapLayer Load(string filename)
        {
            FileMapLayer layer = new FileMapLayer(filename);
            layer.OpenLayer();
            return layer;
        }

        /// <summary>
        /// True when the file is there and its format is one the layers read.
        /// </summary>
        public static bool CanOpen(string filename, FileLayerFormats format)
        {
            return !string.IsNullOrEmpty(filename) && format != FileLayerFormats.None && File.Exists(filename);
        }

        public override bool CanOpen()
        {
            return CanOpen(_Filename, _LayerFormat.Format);
        }

        /// <summary>
        /// Opens the kernel layer given.
        /// </summary>
        public static void OpenLayer(ref DRAROVEL_Layer layer)
        {
            DRAROVEL_Layer kernelLayer = layer as DRAROVEL_Layer;
            if (kernelLayer == null) throw new MapLayerException("Layer not open.");
            if (!kernelLayer.IsOpened) kernelLayer.Open();
        }

        /// <summary>
        /// The file of the layer and, for a shapefile, those of its companions that are there.
        /// </summary>
        public static IEnumerable<string> GetAllFilenames(IFileMapLayer layer)
        {
            if (layer == null) throw new ArgumentNullException("layer");
            List<string> files = new List<string>();
            if (string.IsNullOrEmpty(layer.Filename)) return files;
            files.Add(layer.Filename);
            if (layer.LayerFormat != null && layer.LayerFormat.Format == FileLayerFormats.DRAROVEL_FileShapeFileType)
            {
                foreach (string extension in ShapeFileCompanions)
                {
                    string companion = Path.ChangeExtension(layer.Filename, extension);
                    if (File.Exists(companion)) files.Add(companion);
                }
            }
            return files;
        }

        public IEnumerable<string> GetAllFilenames()
        {
            return GetAllFilenames(this);
        }

        /// <summary>
        /// Makes an empty file layer of the format, with the fields, and opens it.
        /// </summary>
        public static FileMapLayer CreateFileLayer(string path, FileLayerFormat format, DRAROVEL_ShapeType shapeType, DRAROVEL_Extent extent, IEnumerable<DRAROVEL_FieldInfo> fields)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
            if (format == null || format.Format == FileLayerFormats.None) throw new ArgumentException("A file format is needed.", "format");
            string name = Path.GetFileNameWithoutExtension(path);
            using (DRAROVEL_LayerVector source = new DRAROVEL_LayerVector())
            {
                source.Name = name;
                source.Open();
                if (fields != null)
                {
                    foreach (DRAROVEL_FieldInfo field in fields)
                    {
                        source.AddField(field.Name, field.FieldType, field.Width, field.Decimal);
                    }
                }
                DRAROVEL_LayerVector target = DRAROVEL_Utils.GisCreateLayer(name, path) as DRAROVEL_LayerVector;
                if (target == null) throw new MapLayerException("No vector writer for '" + path + "'.");
                try
                {
                    target.ImportLayer(source, extent, shapeType, string.Empty, false);
                }
                finally
                {
                    target.Dispose();
                }
            }
            return Load(path);
        }

        public override object Clone()
        {
            FileMapLayer clone = new FileMapLayer(_Filename);
            CreateDeepCopy(clone, true);
            return clone;
        }
    }
}
