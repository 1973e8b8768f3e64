using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>A label, a path box and a browse button that picks a file or a folder.</summary>
    public class FileDirectoryChooser : UserControl
    {
        public enum BrowsingType
        {
            File,
            Directory
        }

        private readonly Label _Label = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly TextBox _PathBox = new TextBox { Dock = DockStyle.Fill };
        private readonly Button _BrowseButton = new Button { Text = "...", AutoSize = true, Anchor = AnchorStyles.Right };

        public FileDirectoryChooser()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.Controls.Add(_Label, 0, 0);
            layout.Controls.Add(_PathBox, 1, 0);
            layout.Controls.Add(_BrowseButton, 2, 0);
            Controls.Add(layout);
            Height = 29;

            _PathBox.TextChanged += (s, e) => OnPathChanged(EventArgs.Empty);
            _BrowseButton.Click += (s, e) => Browse();
        }

        public event EventHandler PathChanged;

        [DefaultValue("")]
        public string Label
        {
            get { return _Label.Text; }
            set { _Label.Text = value; }
        }

        [DefaultValue("")]
        public string Path
        {
            get { return _PathBox.Text; }
            set { _PathBox.Text = value ?? string.Empty; }
        }

        public BrowsingType BrowseType { get; set; }

        /// <summary>The title of the browse dialog.</summary>
        public string BrowseCaption { get; set; } = string.Empty;

        /// <summary>The file types offered (File browsing), e.g. "Shape files|*.shp".</summary>
        public string BrowseFileFilter { get; set; } = string.Empty;

        protected virtual void OnPathChanged(EventArgs e) => PathChanged?.Invoke(this, e);

        /// <summary>Opens the file or folder dialog; a pick becomes the Path.</summary>
        public void Browse()
        {
            if (BrowseType == BrowsingType.Directory)
            {
                using (var dialog = new FolderBrowserDialog { Description = BrowseCaption, SelectedPath = Path })
                {
                    if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    {
                        Path = dialog.SelectedPath;
                    }
                }
            }
            else
            {
                using (var dialog = new OpenFileDialog { Title = BrowseCaption, Filter = BrowseFileFilter, FileName = Path })
                {
                    if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    {
                        Path = dialog.FileName;
                    }
                }
            }
        }
    }
}
