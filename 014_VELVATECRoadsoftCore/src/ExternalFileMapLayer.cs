namespace VELVATEC.Roadsoft.Core {
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.PCL;
    using DALRINOR.Common.PCL.RelativeFilePath;
    using DALRINOR.Common.Utils;
    using DALRINOR.Roadsoft.Shared.PCL;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using System.IO;
    using LorlaRel.RENNORIX;
    using VELVATEC.Common.DB.DALUtils;
    using VELVATEC.Roadsoft.Shared;
    using VELVATEC.Tatuk;
    /// <summary>
    /// A map layer backed by a GIS file on disk, identified by its path relative to the shared
    /// application data folder, with its settings and last legend path stored in the database.
    /// </summary>
    public sealed class ExternalFileMapLayer : RSMapLayer, IFileMapLayer {
        private readonly RelativeFilePath _RelativeFileLocation;
        private FileLayerFormat _FileLayerFormat;

        /// <summary>
        /// Order matters: the path must be set before CanOpen and OpenLayer can find the file, and
        /// Load runs last so the database settings apply to an already opened layer.
        /// </summary>
        private ExternalFileMapLayer(
            string filename, 
            int id)
            : base(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.External, id) {
                _RelativeFileLocation = new RelativeFilePath();
                // Subscribed before Repath so the first path assignment also sets the layer format
                // that CanOpen depends on.
                _RelativeFileLocation.PropertyChanged += _RelativeFileLocation_PropertyChanged;
                _RelativeFileLocation.Repath(Core.CoreUtils.SharedAppDataPath, filename, PathType.Auto);

                if (CanOpen()) {
                    OpenLayer();
                }

                // Applied, Saved and Loaded all persist the legend path, so the database keeps the
                // most recent legend file used by this layer.
                LegendManager.Applied += LegendManager_SaveLegendPath;
                LegendManager.Saved += LegendManager_SaveLegendPath;
                LegendManager.Loaded += LegendManager_SaveLegendPath;
                LegendManager.Cleared += LegendManager_Cleared;
                LegendManager.PropertyChanged += LegendManager_PropertyChanged;

                // With DEFAULT_LAYERID this returns at once, so a layer that has no database row
                // is still usable.
                Load(id);
        }

        private void _RelativeFileLocation_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Any change to the path drops the current LorlaRel layer so a new one is built for
            // the new file or format.
            DRAROVELLayer = null;
            if (_RelativeFileLocation.IsValid()) {
                // If RelativeFileLocation has changed, either because the file name has changed
                // or the layer format (i.e. LayerFormat) has changed, we must reset the DRAROVELLayer
                // so that a new layer is created.

                string extension = Path.GetExtension(_RelativeFileLocation.AbsolutePath);
                // The format is chosen only from the file extension, not from the file contents.
                _FileLayerFormat = FileLayerFormat.GuessLayerFormat(extension);

                OnPropertyChanged("Filename");
            }
            else {
                // The specified file name is no longer valid, as such, set the LayerFormat to 'None'.

                _FileLayerFormat = FileLayerFormat.Create(FileLayerFormats.None);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the filename on disk of this layer.
        /// </summary>
        /// <value>
        /// A file path.
        /// </value>
        public string Filename {
            get { return _RelativeFileLocation.AbsolutePath; }
            set {
                // Setting the same path again does nothing, so DisplayName is kept and no change
                // event is raised.
                if (_RelativeFileLocation.AbsolutePath != value) {
                    // Redetermines the path for this file if the path in the current file is
                    // a descendant of the new path.  If it is not a descendant, similar to
                    // doing a 'SaveAs' command on a file.

                    string pathToUpdate = System.IO.Path.GetDirectoryName(value);
                    // The new file's own folder is used as the base, so the path stays relative
                    // only when the file lies under that folder.
                    _RelativeFileLocation.Repath(pathToUpdate, value, PathType.Auto);

                    // Renaming the file also renames the layer to the file name without its
                    // extension, which overwrites any display name set by hand.
                    DisplayName = System.IO.Path.GetFileNameWithoutExtension(_RelativeFileLocation.AbsolutePath);
                }
            }
        }

        public FileLayerFormat LayerFormat {
            [DebuggerStepThrough]
            get { return _FileLayerFormat; }
        }

        public RelativeFilePath RelativePathInfo {
            [DebuggerStepThrough]
            get { return _RelativeFileLocation; }
        }

        public override bool CanOpen() {
            return FileMapLayer.CanOpen(Filename, _FileLayerFormat.Format);
        }

        public override object Clone() {
            // The copy reopens the file and reloads its settings from the database under the same
            // ID before the deep copy is taken.
            ExternalFileMapLayer fileMapLayer = new ExternalFileMapLayer(this.Filename, ID);
            this.CreateDeepCopy(fileMapLayer);
            return fileMapLayer;
        }

        [DebuggerStepThrough]
        public IEnumerable<string> GetAllFilenames() {
            return FileMapLayer.GetAllFilenames(this);
        }
        
        public static ExternalFileMapLayer Load(string filename) {
            return Load(filename, DEFAULT_LAYERID);
        }

        /// <summary>
        /// Null or empty file names are rejected here; any other path is accepted even if the file
        /// is missing.
        /// </summary>
        public static ExternalFileMapLayer Load(string filename, int id) {
            if (string.IsNullOrEmpty(filename)) {
                throw new ArgumentNullException("filename");
            }
            return new ExternalFileMapLayer(filename, id);
        }

        /// <summary>
        /// Reads the same row as the base class, then also restores the last saved legend file if
        /// it still exists on disk.
        /// </summary>
        protected override void Load(int id) {
            if (id == DEFAULT_LAYERID) {
                return;
            }

            string legendPath = "";

            using (DataTable dataTable = Procs.GetDataTable(Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "VIEW_SelectViewLayer", "@ID", id))
            {
                if (dataTable == null || dataTable.Rows.Count <= 0) {
                    throw new MapLayerException("Failed to load information using 'VIEW_SelectViewLayer' for ID#" + id);
                }
                if (dataTable.Rows.Count > 1) {
                    throw new MapLayerException("More than one row returned from 'VIEW_SelectViewLayer' for ID#" + id);
                }

                base.Load(dataTable);
                // An older database has no LastSavedLegendPath column; reading it then throws and
                // the legend path stays empty.
                try
                {
                    legendPath = dataTable.Rows[0]["LastSavedLegendPath"].ToSafeString();
                }
                catch (Exception)
                {
                    //This may cause an exception until the database gets the updated schema
                }
            }

            // A legend file that was moved or deleted is skipped rather than raising an error.
            if (!legendPath.IsNullOrEmpty() && File.Exists(legendPath))
            {
                // A legend file that cannot be read is ignored, so the layer still loads.
                try
                {
                    LegendManager.Load(legendPath);
                }
                catch (Exception)
                {
                    //This may cause an exception if for some reason the file didn't get copied
                }
            }
        }

        public override void OpenLayer() {
            LorlaRel.RENNORIX.DRAROVEL_Layer layer = DRAROVELLayer;
            // OpenLayer may replace the layer object through the ref argument, so the result is
            // written back to DRAROVELLayer.
            FileMapLayer.OpenLayer(ref layer);
            this.DRAROVELLayer = layer;
        }

        /// <summary>
        /// Runs outside any transaction, so the update is committed straight away and is not rolled
        /// back with a layer save.
        /// </summary>
        private void SaveLegendPath(string path)
        {
            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                        "UPDATE VIEW_LayersExternal SET LastSavedLegendPath=@Path WHERE ViewLayerID=@ViewLayerID",
                                                        "@Path", path, "@ViewLayerID", this.ID);
        }

        private void LegendManager_Cleared(object sender, EventArgs e)
        {
            try
            {
                // Unlike the other handlers this writes the path even when it is empty, which
                // clears the stored legend path.
                SaveLegendPath(LegendManager.SavedLegendPath);
            }
            catch (Exception exceptionToDisplay)
            {
                CommonUtils.DisplayException(exceptionToDisplay);
            }
        }
        private void LegendManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only a non-empty path is written, so clearing the property does not erase the
                // stored value.
                if (e.PropertyName == "SavedLegendPath" && !LegendManager.SavedLegendPath.IsNullOrEmpty())
                {
                    SaveLegendPath(LegendManager.SavedLegendPath);
                }
            }
            catch (Exception exceptionToDisplay)
            {
                CommonUtils.DisplayException(exceptionToDisplay);
            }
        }
        private void LegendManager_SaveLegendPath(object sender, EventArgs e)
        {
            try
            {
                if (!LegendManager.SavedLegendPath.IsNullOrEmpty())
                {
                    SaveLegendPath(LegendManager.SavedLegendPath);
                }
            }
            catch (Exception exceptionToDisplay)
            {
                CommonUtils.DisplayException(exceptionToDisplay);
            }
        }

        /// <summary>
        /// Returns a value indicating if this instance is equal to another.
        /// </summary>
        /// <param name="obj">An object to compare with this instance. </param>
        /// <returns>true if this instance is equal to the other object; false otherwise.</returns>
        public override bool Equals(object obj) { return Equals(obj as ExternalFileMapLayer); }

        /// <summary>
        /// Returns a value indicating if this instance is equal to another.
        /// </summary>
        /// <param name="other">An object to compare with this instance. </param>
        /// <returns>true if this instance is equal to the other object; false otherwise.</returns>
        public override bool Equals(MapLayer other) { return Equals(other as ExternalFileMapLayer); }

        /// <summary>
        /// Returns a value indicating if this instance is equal to another.
        /// </summary>
        /// <param name="other">An object to compare with this instance. </param>
        /// <returns>true if this instance is equal to the other object; false otherwise.</returns>
        public bool Equals(FileMapLayer other) {
            // Two layers are equal here when their absolute paths match without regard to case, as
            // Windows paths do.
            return !ReferenceEquals(other, null) &&
                RelativePathInfo.AbsolutePath.Equals(other.RelativePathInfo.AbsolutePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns a value indicating if this instance is equal to another.
        /// </summary>
        /// <param name="other">An object to compare with this instance. </param>
        /// <returns>true if this instance is equal to the other object; false otherwise.</returns>
        public bool Equals(ExternalFileMapLayer other) {
            // Both the base checks on layer type and name and the case-insensitive path must
            // match.
            return !ReferenceEquals(other, null) &&
                   base.Equals(other) &&
                   RelativePathInfo.AbsolutePath.Equals(other.RelativePathInfo.AbsolutePath, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator ==(ExternalFileMapLayer lhs, ExternalFileMapLayer rhs) {
            if (ReferenceEquals(lhs, null)) {
                return ReferenceEquals(rhs, null);
            }
            return lhs.Equals(rhs);
        }

        public static bool operator !=(ExternalFileMapLayer lhs, ExternalFileMapLayer rhs) { return !(lhs == rhs); }

        /// <summary>
        /// The hash comes from the base class while equality compares paths, so layers that are
        /// equal can still hash differently.
        /// </summary>
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString() {
            string filename = String.IsNullOrEmpty(Filename) ? "no file specified" : Filename;
            return String.Format("RSFileMapLayer : {0} ({1} on {2}, connected as {3})", 
                DisplayName, filename, Core.CoreUtils.GlobalUserInfo.ConnectionInfo.Database, 
                Core.CoreUtils.GlobalUserInfo.ToString(), Core.CoreUtils.GlobalUserInfo.ConnectionInfo.Server);
        }
    }
}
