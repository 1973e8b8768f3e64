using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>A colour of a <see cref="RibbonColorPalette"/>, with the name and description its swatch's tooltip shows.</summary>
    public class RibbonColorPaletteEntry
    {
        public RibbonColorPaletteEntry()
        {
        }

        public RibbonColorPaletteEntry(Color color, string colorName, string description)
        {
            Color = color;
            ColorName = colorName;
            Description = description;
        }

        public Color Color { get; set; }

        public string ColorName { get; set; }

        public string Description { get; set; }
    }

    /// <summary>The colours a colour picker offers, in order.</summary>
    public class RibbonColorPalette : Collection<RibbonColorPaletteEntry>
    {
    }

    /// <summary>
    /// A button that drops down a palette of colours; picking a swatch sets <see cref="Color"/>.
    /// </summary>
    public class RibbonColorPicker : RibbonItem
    {
        private readonly RibbonColorPalette _palette = new RibbonColorPalette();
        private Color _color = Color.Empty;

        /// <summary>Occurs when another colour is picked.</summary>
        public event EventHandler SelectedColorChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonColorPicker"/> class with the standard colours.
        /// </summary>
        public RibbonColorPicker()
        {
            foreach (KnownColor k in new[] { KnownColor.DarkRed, KnownColor.Red, KnownColor.Orange, KnownColor.Yellow, KnownColor.LightGreen,
                KnownColor.Green, KnownColor.LightBlue, KnownColor.Blue, KnownColor.DarkBlue, KnownColor.Purple })
                _palette.Add(new RibbonColorPaletteEntry(Color.FromKnownColor(k), k.ToString(), null));
        }

        /// <summary>Gets the colours of the palette.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonColorPalette Palette
        {
            get { return _palette; }
        }

        /// <summary>Gets or sets the picked colour.</summary>
        public Color Color
        {
            get { return _color; }
            set
            {
                if (_color == value)
                    return;
                _color = value;
                OnChanged(false);
                SelectedColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override Element CreateElement()
        {
            return new XRibbonColorPicker(this);
        }
    }

    /// <summary>The element of a <see cref="RibbonColorPicker"/>: its label and arrow; its pane is the palette.</summary>
    public class XRibbonColorPicker : XRibbonDropDownBase
    {
        private readonly LabelElement _label;

        internal XRibbonColorPicker(RibbonColorPicker picker)
            : base(picker)
        {
            _label = new LabelElement(this) { Text = picker.Text };
            _butLabelPanel.Children.Add(_label);
            _dropPart = new LabelElement(this) { Text = "\u25BE" };
            _butLabelPanel.Children.Add(_dropPart);
            Children.Add(_butLabelPanel);
        }

        public override bool DropDownIsEmpty
        {
            get { return ((RibbonColorPicker)RibbonItem).Palette.Count == 0; }
        }

        internal override XRibbonDropDownPane CreateDropDownPane()
        {
            return new PaletteHost(this);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                IsDroppedDown = !IsDroppedDown;
        }
    }
}

/// <summary>The pane of a colour picker: the palette's swatches (<see cref="ColorPaletteGrid"/>).</summary>
internal class PaletteHost : C1.Win.Ribbon.XRibbonDropDownPane
{
    private readonly ColorPaletteGrid _grid;

    internal PaletteHost(C1.Win.Ribbon.XRibbonColorPicker owner)
        : base(owner)
    {
        _grid = new ColorPaletteGrid(this);
        Children.Add(_grid);
        C1.Win.Ribbon.RibbonColorPicker picker = (C1.Win.Ribbon.RibbonColorPicker)owner.RibbonItem;
        _grid.ColorPalette = picker.Palette;
        _grid.SelectedColor = picker.Color;
        _grid.Rebuild(owner.ActiveRibbonStyle);
    }

    /// <summary>The picker's item (what the swatches scale their sizes with).</summary>
    internal C1.Win.Ribbon.IRibbonItem RibbonItem
    {
        get { return OwnerItem; }
    }

    /// <summary>The grid's selected swatch is the picker's colour.</summary>
    internal void UpdateCustomColor()
    {
        if (_grid != null)
            ((C1.Win.Ribbon.RibbonColorPicker)OwnerItem).Color = _grid.SelectedColor;
    }

    /// <summary>A swatch was picked: the pane closes.</summary>
    internal void Close()
    {
        OwnerDropDown.IsDroppedDown = false;
    }
}
