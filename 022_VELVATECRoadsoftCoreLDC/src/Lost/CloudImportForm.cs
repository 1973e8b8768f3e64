using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.LDC
{
    /// <summary>
    /// Lists the exports waiting in the cloud and downloads the chosen one into a local folder;
    /// DownloadedFileLocation is the downloaded file after OK.
    /// </summary>
    public class CloudImportForm : Form
    {
        private readonly bool _MobileExports;
        private readonly ListBox _FilesListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Button _OkButton = new Button { Text = "Download", Enabled = false };
        private string _DownloadFolder;

        /// <param name="mobileExports">True for the exports of the mobile collector, else those of the data collector
        /// (the meaning of the flag is a guess: the caller passes false).</param>
        /// <param name="downloadFolder">The folder the export is downloaded into; the temporary import folder when empty.</param>
        public CloudImportForm(bool mobileExports, string downloadFolder)
        {
            _MobileExports = mobileExports;
            _DownloadFolder = downloadFolder;
            Text = "Import from the Cloud";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 260);

            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(_OkButton);
            Controls.Add(_FilesListBox);
            Controls.Add(buttons);
            CancelButton = cancel;
            AcceptButton = _OkButton;

            _FilesListBox.SelectedIndexChanged += (s, e) => _OkButton.Enabled = _FilesListBox.SelectedItem != null;
            _OkButton.Click += _OkButton_Click;
        }

        /// <summary>The downloaded export; null until a download succeeded.</summary>
        public string DownloadedFileLocation { get; private set; }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                IEnumerable<string> files = _MobileExports
                    ? await CloudServices.ListAvailableExportsFromMobiletoRoadsoft()
                    : (await CloudServices.ListAvailableExportsFromLDCToRoadsoft()).Keys;
                _FilesListBox.Items.AddRange(files.Cast<object>().ToArray());
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                DialogResult = DialogResult.Cancel;
            }
        }

        private async void _OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(_DownloadFolder) || !Directory.Exists(_DownloadFolder))
                    _DownloadFolder = SharedUtils.CreateTempDirectoryForLDCImportsAndExports(SharedUtils.LDCImportExportStep.CloudImport, false);

                UseWaitCursor = true;
                FileInfo file = await CloudServices.DownloadFile((string)_FilesListBox.SelectedItem, _DownloadFolder);
                DownloadedFileLocation = file.FullName;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                UseWaitCursor = false;
            }
        }
    }
}
