using System;
using System.ComponentModel;
using System.IO;

namespace DALRINOR.Common.PCL.RelativeFilePath
{
    /// <summary>
    /// How a file's path is kept: relative to a base folder, absolute, or relative only when the
    /// file lies under the base folder (Auto).
    /// </summary>
    public enum PathType
    {
        Auto,
        Absolute,
        Relative
    }

    /// <summary>
    /// A file path kept against a base folder, so a file under that folder is still found when
    /// the folder moves.
    /// </summary>
    public class RelativeFilePath : INotifyPropertyChanged
    {
        private string _BasePath = string.Empty;
        private string _RelativePath = string.Empty;
        private string _AbsolutePath = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public string BasePath { get { return _BasePath; } }

        /// <summary>
        /// The path as kept: relative to <see cref="BasePath"/>, or absolute when the file does not
        /// lie under it (or the path type asks for absolute).
        /// </summary>
        public string RelativePath { get { return _RelativePath; } }

        public string AbsolutePath { get { return _AbsolutePath; } }

        /// <summary>
        /// Sets the file: <paramref name="path"/> is absolute, or relative to
        /// <paramref name="basePath"/>.
        /// </summary>
        public void Repath(string basePath, string path, PathType pathType)
        {
            basePath = basePath ?? string.Empty;
            string absolute = string.IsNullOrEmpty(path)
                ? string.Empty
                : Path.GetFullPath(Path.IsPathRooted(path) ? path : Path.Combine(basePath, path));
            string relative = absolute;
            if (pathType != PathType.Absolute && absolute.Length > 0 && basePath.Length > 0)
            {
                string root = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (absolute.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    relative = absolute.Substring(root.Length);
                else if (pathType == PathType.Relative)
                    throw new ArgumentException("The file " + absolute + " does not lie under " + basePath + ".", "path");
            }

            _BasePath = basePath;
            _RelativePath = relative;
            if (_AbsolutePath != absolute)
            {
                _AbsolutePath = absolute;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs("AbsolutePath"));
            }
        }

        /// <summary>
        /// Finds the file of <paramref name="path"/> under another folder: the path's file name with as much of
        /// its folders as lie under that folder too, the longest such tail first. True when the file is found there;
        /// <paramref name="result"/> then holds its path, otherwise the file name under the folder.
        /// </summary>
        public static bool Repath(string path, string newBasePath, out string result)
        {
            string[] parts = (path ?? string.Empty).Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, '\\' },
                StringSplitOptions.RemoveEmptyEntries);
            result = parts.Length == 0 ? string.Empty : Path.Combine(newBasePath ?? string.Empty, parts[parts.Length - 1]);
            for (int first = 0; first < parts.Length; first++)
            {
                string candidate = Path.Combine(newBasePath ?? string.Empty, string.Join(Path.DirectorySeparatorChar.ToString(), parts, first, parts.Length - first));
                if (File.Exists(candidate))
                {
                    result = candidate;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when a path is set and its file exists.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(_AbsolutePath) && File.Exists(_AbsolutePath);
        }
    }
}
