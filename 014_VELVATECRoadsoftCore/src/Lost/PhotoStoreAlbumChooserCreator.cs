using System;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Chooses an album of the photo store, or (with CreateNewInfo chosen) names a new album that
    /// CreateAlbum creates. The albums are listed when the control is first shown.
    /// </summary>
    public partial class PhotoStoreAlbumChooserCreator : UserControl
    {
        private readonly ComboBox _AlbumComboBox;
        private readonly TextBox _NewAlbumTextBox;

        public PhotoStoreAlbumChooserCreator()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1, AutoSize = true };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            _AlbumComboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            _NewAlbumTextBox = new TextBox { Dock = DockStyle.Fill, Visible = false };
            _AlbumComboBox.SelectedIndexChanged += (s, e) => { _NewAlbumTextBox.Visible = SelectedAlbumInfo == PhotoStoreAlbumInfo.CreateNewInfo; OnSelectedAlbumInfoChanged(); };
            layout.Controls.Add(_AlbumComboBox, 0, 0);
            layout.Controls.Add(_NewAlbumTextBox, 1, 0);
            Controls.Add(layout);
        }

        /// <summary>The photo store whose albums are listed.</summary>
        public PhotoStoreManager PSManager { get; set; }

        /// <summary>Whether the list offers the photos that are in no album.</summary>
        public bool IncludeUndefined { get; set; }

        /// <summary>The chosen album; CreateNewInfo while a new album is being named.</summary>
        public PhotoStoreAlbumInfo SelectedAlbumInfo
        {
            get { return _AlbumComboBox.SelectedItem as PhotoStoreAlbumInfo; }
        }

        /// <summary>Whether a name is given for the new album.</summary>
        public bool IsValidNewAlbum()
        {
            return _NewAlbumTextBox.Text.Trim().Length > 0;
        }

        /// <summary>Creates the named album and chooses it.</summary>
        public void CreateAlbum()
        {
            PhotoStoreAlbumInfo album = PhotoStoreAlbum.CreateAlbum(PSManager.ConnectionProvider, _NewAlbumTextBox.Text.Trim());
            _NewAlbumTextBox.Text = string.Empty;
            _AlbumComboBox.Items.Add(album);
            _AlbumComboBox.SelectedItem = album;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            if (IncludeCreateNew)
            {
                _AlbumComboBox.Items.Add(PhotoStoreAlbumInfo.CreateNewInfo);
                _AlbumComboBox.SelectedIndex = 0;
            }
            try
            {
                LoadAlbums();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void LoadAlbums()
        {
            if (PSManager == null)
                return;
            if (IncludeUndefined)
                _AlbumComboBox.Items.Add(new PhotoStoreAlbumInfo(0, "Undefined")); // name chosen: the photos in no album (AlbumID 0)
            foreach (PhotoStoreAlbumInfo album in PhotoStoreAlbum.GetAlbumInfos(PSManager.ConnectionProvider))
                _AlbumComboBox.Items.Add(album);
            if (_AlbumComboBox.SelectedIndex < 0 && _AlbumComboBox.Items.Count > 0)
                _AlbumComboBox.SelectedIndex = 0;
        }
    }
}
