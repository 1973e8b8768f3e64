using System;
using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// The album that an album chooser has chosen.
    /// </summary>
    public class PhotoStoreAlbumInfoEventArgs : EventArgs
    {
        public PhotoStoreAlbumInfoEventArgs(PhotoStoreAlbumInfo albumInfo)
        {
            AlbumInfo = albumInfo;
        }

        public PhotoStoreAlbumInfo AlbumInfo { get; private set; }
    }

    public delegate void PhotoStoreAlbumChooserEventHandler(PhotoStoreAlbumChooserCreator sender, PhotoStoreAlbumInfoEventArgs args);

    public partial class PhotoStoreAlbumChooserCreator
    {
        private bool _IncludeCreateNew = true;

        /// <summary>Raised when another album is chosen.</summary>
        public event PhotoStoreAlbumChooserEventHandler SelectedAlbumInfoChanged;

        /// <summary>Whether the list offers CreateNewInfo, to name a new album (true unless set).</summary>
        public bool IncludeCreateNew
        {
            get { return _IncludeCreateNew; }
            set { _IncludeCreateNew = value; }
        }

        protected virtual void OnSelectedAlbumInfoChanged()
        {
            PhotoStoreAlbumChooserEventHandler handler = SelectedAlbumInfoChanged;
            if (handler != null)
                handler(this, new PhotoStoreAlbumInfoEventArgs(SelectedAlbumInfo));
        }
    }
}
