// Stand-in for the vendor's C1.Win.C1Tile assembly: a scrolling panel of picture tiles in groups; clicking a tile
// raises TileClicked. Only the members that the parts call; written from those callers.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Tile
{
    public enum LayoutOrientation { Horizontal, Vertical }

    public class Tile
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
        public int IntValue { get; set; }
    }

    /// <summary>The tiles' common look; kept as given.</summary>
    public class Template
    {
        public string Name { get; set; }
        public Collection<ImageElement> Elements { get; } = new Collection<ImageElement>();
    }

    public class ImageElement
    {
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
    }

    public class TileCollection : ObservableCollection<Tile> { }

    public class Group
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public TileCollection Tiles { get; } = new TileCollection();
    }

    public class TileEventArgs : EventArgs
    {
        public TileEventArgs(Tile tile) { Tile = tile; }
        public Tile Tile { get; }
    }

    public class C1TileControl : FlowLayoutPanel
    {
        readonly ObservableCollection<Group> _groups = new ObservableCollection<Group>();
        LayoutOrientation _orientation;

        public C1TileControl()
        {
            AutoScroll = true;
            _groups.CollectionChanged += (s, e) =>
            {
                foreach (var g in e.NewItems?.OfType<Group>() ?? Enumerable.Empty<Group>()) g.Tiles.CollectionChanged += (a, b) => Rebuild();
                Rebuild();
            };
        }

        public Collection<Group> Groups => _groups;
        public Template DefaultTemplate { get; } = new Template();
        public Font GroupFont { get; set; }
        public Size TileSize { get; set; } = new Size(64, 64);
        public LayoutOrientation Orientation
        {
            get => _orientation;
            set { _orientation = value; FlowDirection = value == LayoutOrientation.Vertical ? FlowDirection.LeftToRight : FlowDirection.TopDown; }
        }
        public event EventHandler<TileEventArgs> TileClicked;

        /// <summary>
        /// Every tile becomes a bare PictureBox, so group captions, tile Text and DefaultTemplate
        /// never appear, unlike C1TileControl, which draws them.
        /// </summary>
        void Rebuild()
        {
            SuspendLayout();
            Controls.Clear();
            foreach (var tile in _groups.SelectMany(g => g.Tiles))
            {
                var box = new PictureBox { Image = tile.Image, Size = TileSize, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle, Name = tile.Name ?? "" };
                var t = tile;
                box.Click += (s, e) => TileClicked?.Invoke(this, new TileEventArgs(t));
                Controls.Add(box);
            }
            ResumeLayout();
        }
    }
}

namespace C1.Win.C1TileControl
{
    /// <summary>The tile control's design-time namespace; the parts only import it.</summary>
    internal static class NamespaceAnchor { }
}
