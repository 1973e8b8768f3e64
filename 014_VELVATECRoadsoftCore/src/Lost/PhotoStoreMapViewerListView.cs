using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// The photos a list shows now.
    /// </summary>
    public class PhotoStoreFilesEventArgs : EventArgs
    {
        public PhotoStoreFilesEventArgs(IEnumerable<IPhotoStoreFile> files)
        {
            Files = files;
        }

        public IEnumerable<IPhotoStoreFile> Files { get; private set; }
    }

    public delegate void PhotoStoreFilesEventHandler(object sender, PhotoStoreFilesEventArgs args);

    /// <summary>
    /// A map of the view's layers above a list of photos: the list shows the photos taken within the
    /// map's visible extent and the photos without a position, and follows the map as it moves.
    /// </summary>
    public class PhotoStoreMapViewerListView : UserControl
    {
        private readonly DRAROVEL_ViewerWnd _Viewer;
        private readonly PhotoStoreListView _ListView;
        private readonly Dictionary<IPhotoStoreFile, Coordinate2D> _Photos = new Dictionary<IPhotoStoreFile, Coordinate2D>();
        private List<IPhotoStoreFile> _PhotosInView = new List<IPhotoStoreFile>();
        private Func<PhotoStoreListViewItem, string> _LabelMaker;
        private Func<PhotoStoreListViewItem, bool> _CheckedDecider;
        private Func<PhotoStoreListViewItem, string> _NameMaker;

        public PhotoStoreMapViewerListView()
        {
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            _Viewer = new DRAROVEL_ViewerWnd { Dock = DockStyle.Fill };
            _ListView = new PhotoStoreListView { Dock = DockStyle.Fill, HideSelection = false };
            split.Panel1.Controls.Add(_Viewer);
            split.Panel2.Controls.Add(_ListView);
            Controls.Add(split);
            _Viewer.VisibleExtentChangeEvent += (s, e) => UpdatePhotosInView();
        }

        /// <summary>Raised when the list shows other photos.</summary>
        public event PhotoStoreFilesEventHandler PhotosInViewChanged;

        /// <summary>The photo store the photos come from.</summary>
        public PhotoStoreManager PSManager { get; set; }

        /// <summary>The map.</summary>
        public DRAROVEL_ViewerWnd Viewer
        {
            get { return _Viewer; }
        }

        /// <summary>The list of the photos.</summary>
        public PhotoStoreListView ListView
        {
            get { return _ListView; }
        }

        public bool ShowCheckboxes
        {
            get { return _ListView.CheckBoxes; }
            set { _ListView.CheckBoxes = value; }
        }

        public bool ShowGroups
        {
            get { return _ListView.ShowGroups; }
            set { _ListView.ShowGroups = value; }
        }

        public bool ShowNonTaggedGroupFirst
        {
            get { return _ListView.ShowNonTaggedGroupFirst; }
            set { _ListView.ShowNonTaggedGroupFirst = value; }
        }

        /// <summary>The photos the list shows now.</summary>
        public IEnumerable<IPhotoStoreFile> PhotosInView
        {
            get { return _PhotosInView; }
        }

        /// <summary>
        /// Shows the visible layers of <paramref name="mapLayers"/> (copies of them, as the module minimap
        /// does) in the view's coordinate system, at <paramref name="extent"/>.
        /// </summary>
        public void SetLayers(RSMapLayerBindingList mapLayers, Extent extent)
        {
            _Viewer.Lock();
            try
            {
                _Viewer.Close();
                IGIS_Viewer mainViewer = mapLayers.Select(l => l.Viewer).FirstOrDefault(v => v != null);
                if (mainViewer != null)
                    _Viewer.SetCSByEPSG(mainViewer.CS.EPSG);
                foreach (RSMapLayer layer in Enumerable.Reverse(mapLayers))
                {
                    if (layer.Visible)
                        ((RSMapLayer)layer.Clone()).AddLayerToViewer(_Viewer);
                }
                _Viewer.VisibleExtent = extent;
            }
            finally
            {
                _Viewer.Unlock();
            }
            UpdatePhotosInView();
        }

        /// <summary>
        /// Takes <paramref name="photos"/> in place of the photos held, and lists those in view as
        /// PhotoStoreListView.SetPhotos makes its items.
        /// </summary>
        public void SetPhotos(IEnumerable<IPhotoStoreFile> photos, Func<PhotoStoreListViewItem, string> labelMaker,
                              Func<PhotoStoreListViewItem, bool> checkedDecider, Func<PhotoStoreListViewItem, string> nameMaker)
        {
            _LabelMaker = labelMaker;
            _CheckedDecider = checkedDecider;
            _NameMaker = nameMaker;
            _Photos.Clear();
            if (photos != null)
            {
                foreach (IPhotoStoreFile photo in photos)
                    _Photos[photo] = photo.Location;
            }
            _PhotosInView = null;
            UpdatePhotosInView();
        }

        /// <summary>The list's item of the photo (the same FSID), or null.</summary>
        public PhotoStoreListViewItem GetListViewItem(IPhotoStoreFile photo)
        {
            return _ListView.GetListViewItem(photo);
        }

        private void UpdatePhotosInView()
        {
            List<IPhotoStoreFile> inView = _Photos.Where(p => IsInView(p.Value)).Select(p => p.Key).ToList();
            if (_PhotosInView != null && inView.SequenceEqual(_PhotosInView))
                return;
            _PhotosInView = inView;
            _ListView.SetPhotos(inView, _LabelMaker, _CheckedDecider, _NameMaker);
            PhotoStoreFilesEventHandler handler = PhotosInViewChanged;
            if (handler != null)
                handler(this, new PhotoStoreFilesEventArgs(inView));
        }

        /// <summary>Whether a photo taken at <paramref name="location"/> (degrees) is listed: in the visible extent, or without a position.</summary>
        private bool IsInView(Coordinate2D location)
        {
            if (double.IsNaN(location.X) || double.IsNaN(location.Y))
                return true;
            if (_Viewer.CS == null || _Viewer.IsEmpty)
                return false;
            // FromWGS takes radians.
            DRAROVEL_Point point = _Viewer.CS.FromWGS(DRAROVEL_Utils.GisPoint(location.X * Math.PI / 180, location.Y * Math.PI / 180));
            Extent extent = _Viewer.VisibleExtent;
            return point.X >= extent.XMin && point.X <= extent.XMax && point.Y >= extent.YMin && point.Y <= extent.YMax;
        }
    }
}
