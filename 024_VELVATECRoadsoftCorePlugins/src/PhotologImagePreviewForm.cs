/*
 * Shows the image of one photolog entry in a dockable form. Assigning a different entry to
 * PhotologInfo calls ShowPreviewImage, which frees the image already on screen, builds a path from
 * the entry's ImagePath and ImageName, loads the file into the picture box when it exists, and
 * puts that path in the status label. RepathPLImage maps a file name onto the photostore that
 * PLManager reports for the user; when none is set it raises OptionsRequest so a listener can ask
 * for one. Dispose raises IsDisposing while its teardown runs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    public partial class PhotologImagePreviewForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Backing field for PhotologInfo; it is only changed through that setter, so the preview
        /// is reloaded whenever it changes.
        /// </summary>
        private PhotologEntry _PhotologInfo;

        #region Events

        /// <summary>
        /// Raised when a photostore location is needed but has not been set, so a subscriber can
        /// open the options.
        /// </summary>
        internal event EventHandler OptionsRequest;

        private void OnOptionsRequest()
        {
            // Copying the delegate to a local first means a subscriber removed between the check
            // and the call cannot cause a call on null.
            EventHandler handler = OptionsRequest;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region Constructor / Dispose
        public PhotologImagePreviewForm()
        {
            InitializeComponent();
            _ViewPLSelectionImageButton.Image = Properties.Resources.image;            
        }

        internal PhotologModuleManager PLManager
        {
            get;
            set;
        }


        internal PhotologSlaveSettings Settings
        {
            get;
            set;
        }

        public PhotologEntry PhotologInfo
        {
            get { return _PhotologInfo; }
            set
            {
                // Assigning the entry that is already shown skips reloading the image from disk.
                if (_PhotologInfo != value)
                {
                    _PhotologInfo = value;
                    ShowPreviewImage();
                }
            }
        }

        #endregion

        #region Private / Internal methods
        private void _ViewPLSelectionImageButton_Click(object sender, EventArgs e)
        {
            try
            {
                var manager = this.PLManager;
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }

        }

        /// <summary>
        /// Returns plPath's file name rooted in the user's photostore, or an empty string when no
        /// photostore is set or the repath fails. hush only hides the message boxes; OptionsRequest
        /// is raised either way when the photostore is empty.
        /// </summary>
        private string RepathPLImage(string plPath, bool hush)
        {
            string repathedPlPath = string.Empty;
            var photostorePath = PLManager.GetUsersPhotostore();
            if (photostorePath.IsNullOrEmpty())
            {
                if (!hush)
                    MessageBox.Show(this, "Please specify a local photostore location.", "Photostore Not Specified:", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                OnOptionsRequest();
            }
            else
            {
                // Only the file name is passed on, so "C:\old\img1.jpg" is looked up as "img1.jpg"
                // under the photostore path.
                var repathSucessful = DALRINOR.Common.PCL.RelativeFilePath.RelativeFilePath.Repath(Path.GetFileName(plPath), photostorePath, out repathedPlPath);
                if (!repathSucessful)
                {
                    if (!hush)
                    {
                        var msg = string.Format("Unable to repath the photolog image path: {0}" +
                                                "    {1}{0}" +
                                                "To your specified photostore location: {0}" +
                                                "    {2}{0}",
                                                Environment.NewLine, Path.GetFileName(plPath), photostorePath);

                        MessageBox.Show(this, msg, "Unable to open photolog image:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Reset so a failed repath always returns an empty string, whatever the out
                    // value held.
                    repathedPlPath = string.Empty;
                }
            }
            return repathedPlPath;
        }

        private void ShowPreviewImage()
        {        
            // The old image is detached before it is disposed, so the picture box never paints a
            // disposed image and the file it was loaded from is released.
            if (_PreviewPictureBox.Image != null)
            {
                var tempImage = _PreviewPictureBox.Image;
                _PreviewPictureBox.Image = null;
                tempImage.Dispose();
            }
            this._StatusLabel.Text = string.Empty;

            // With no entry the form is left with an empty picture and a blank status.
            if (PhotologInfo == null)
                return;
            
   

            // Only the file-name part of ImageName is kept: ImagePath "D:\photos" and ImageName
            // "run1\img7.jpg" give "D:\photos\img7.jpg".
            string plPath = PhotologInfo.ImagePath + @"\" + Path.GetFileName(PhotologInfo.ImageName);
            if (plPath.IsNullOrEmpty())
            {
                this._StatusLabel.Text = "[Not Found] " + Path.GetFileName(PhotologInfo.ImagePath);
                return;
            }

            // When the file is missing the picture stays empty, but the status label still shows
            // the path that was tried.
            if (File.Exists(plPath))
            {
                _PreviewPictureBox.Image = Image.FromFile(plPath);
            }

            _StatusLabel.Text = plPath;
        }
     
        #endregion

        #region Dispose implementation
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // IsDisposing is true only while the base disposal runs and is reset afterwards.
                IsDisposing = true;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            IsDisposing = false;
        }        

        [BrowsableAttribute(false)]
        public bool IsDisposing
        {
            [DebuggerStepThrough]
            get
            {
                return _IsDisposing;
            }
            [DebuggerStepThrough]
            protected set
            {
                _IsDisposing = value;
            }
        }
        [NonSerialized]
        private bool _IsDisposing;

        #endregion
    }
}
