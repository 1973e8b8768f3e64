using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// An item of a PhotoStoreListView: one photo of the photo store.
    /// </summary>
    public class PhotoStoreListViewItem : ListViewItem
    {
        public PhotoStoreListViewItem(IPhotoStoreFile photoStoreFile)
        {
            if (photoStoreFile == null)
                throw new ArgumentNullException("photoStoreFile");
            PhotoStoreFile = photoStoreFile;
        }

        public IPhotoStoreFile PhotoStoreFile { get; private set; }
    }

    /// <summary>
    /// A list that shows photos of the photo store as large icons made of their thumbnails. Each item
    /// is a PhotoStoreListViewItem named after its photo's GUID unless SetPhotos is given another name.
    /// </summary>
    public class PhotoStoreListView : ListView
    {
        /// <summary>The width and height of the icons, in pixels (the size of the stored thumbnails).</summary>
        private const int IconSize = 128;

        private Func<PhotoStoreListViewItem, string> _LabelMaker;
        private Func<PhotoStoreListViewItem, bool> _CheckedDecider;
        private Func<PhotoStoreListViewItem, string> _NameMaker;

        public PhotoStoreListView()
        {
            View = View.LargeIcon;
            LargeImageList = new ImageList { ImageSize = new Size(IconSize, IconSize), ColorDepth = ColorDepth.Depth24Bit };
        }

        /// <summary>
        /// Whether the group of the photos without a position comes first where groups are shown.
        /// </summary>
        public bool ShowNonTaggedGroupFirst { get; set; }

        /// <summary>The photos shown, in list order.</summary>
        public IEnumerable<IPhotoStoreFile> Photos
        {
            get { return Items.Cast<PhotoStoreListViewItem>().Select(i => i.PhotoStoreFile).ToList(); }
        }

        /// <summary>Shows <paramref name="photos"/> in place of the photos shown, labelled by <paramref name="labelMaker"/>.</summary>
        public void SetPhotos(IEnumerable<IPhotoStoreFile> photos, Func<PhotoStoreListViewItem, string> labelMaker)
        {
            SetPhotos(photos, labelMaker, null, null);
        }

        /// <summary>
        /// Shows <paramref name="photos"/> in place of the photos shown: each item labelled by
        /// <paramref name="labelMaker"/>, checked where <paramref name="checkedDecider"/> says so and named by
        /// <paramref name="nameMaker"/> (null: the default of each).
        /// </summary>
        public void SetPhotos(IEnumerable<IPhotoStoreFile> photos, Func<PhotoStoreListViewItem, string> labelMaker,
                              Func<PhotoStoreListViewItem, bool> checkedDecider, Func<PhotoStoreListViewItem, string> nameMaker)
        {
            _LabelMaker = labelMaker;
            _CheckedDecider = checkedDecider;
            _NameMaker = nameMaker;
            BeginUpdate();
            try
            {
                ClearPhotos();
                if (photos != null)
                {
                    foreach (IPhotoStoreFile photo in photos)
                        AddPhoto(photo);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>Adds an item for the photo, made as SetPhotos last said.</summary>
        public PhotoStoreListViewItem AddPhoto(IPhotoStoreFile photo)
        {
            PhotoStoreListViewItem item = new PhotoStoreListViewItem(photo);
            item.Name = _NameMaker != null ? _NameMaker(item) : photo.GUID.ToString();
            item.Text = _LabelMaker != null ? _LabelMaker(item) : photo.OriginalFilename;
            item.ToolTipText = photo.OriginalFilename;
            if (_CheckedDecider != null)
                item.Checked = _CheckedDecider(item);
            Image thumbnail = photo.ToThumbnailImage();
            if (thumbnail != null)
            {
                LargeImageList.Images.Add(thumbnail);
                item.ImageIndex = LargeImageList.Images.Count - 1;
            }
            Items.Add(item);
            return item;
        }

        /// <summary>The item of the photo (the same FSID), or null.</summary>
        public PhotoStoreListViewItem GetListViewItem(IPhotoStoreFile photo)
        {
            if (photo == null)
                return null;
            return Items.Cast<PhotoStoreListViewItem>().FirstOrDefault(i => i.PhotoStoreFile.FSID == photo.FSID);
        }

        /// <summary>Removes every photo shown.</summary>
        public void ClearPhotos()
        {
            Items.Clear();
            LargeImageList.Images.Clear();
        }
    }
}
