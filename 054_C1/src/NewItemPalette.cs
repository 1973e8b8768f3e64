/*
 * A top-most tool window that lists the new item types an input component offers and lets the user
 * drag one onto the design surface. LoadItems fills the owner-drawn list from
 * GetEditorNewItemTypes. DrawItem paints each row as an icon column plus a text area. A mouse
 * press on a row starts a drag-and-drop operation. While the drag runs, the design context is
 * flagged as having a pending change and the input panel accepts drops.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Text;
using global::System.Drawing.Design;
using global::System.ComponentModel;
using global::C1.Framework;
using global::System.Drawing;
using global::System.Windows.Forms;
using global::System.Diagnostics;
using global::System.Reflection;
using global::System.Windows.Forms.Design;
using global::System.IO;
using global::C1.Win.BrataRel;
using global::C1.Win.BrataRel.Design;

internal class NewItemPalette : Form
{
    private const int _typeImageWidth = 16;
    private const int _typeImageMarginLeft = 4;
    private const int _typeImageMarginTop = 1;
    private const int _typeItemAreaWidth = 24;
    private const int _typeItemMarginRight = 2;
    private const int _typeItemMarginBottom = 2;
    private const int _typeItemMarginTop = 1;
    private const int _typeItemSize = 18;
    private const int _popupWidth = 240;
    private const int _popupHeight = 160;
    /// <summary>
    /// Extended window style that makes the form a tool window, which keeps it out of the taskbar
    /// and the Alt+Tab list.
    /// </summary>
    private const int WS_EX_TOOLWINDOW = 0x80;

    private readonly ListBox _listBox;
    private InputPanelDesignContext _service;

    internal NewItemPalette(InputPanelDesignContext service)
    {
        _service = service;

        this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        this.SetStyle(ControlStyles.Opaque, true);
        this.TopMost = true;
        this.ShowInTaskbar = false;
        this.Size = new Size(InputUtil.Scale(_popupHeight), InputUtil.Scale(_popupWidth));
        _listBox = new ListBox {
            Dock = DockStyle.Fill,
            DrawMode = DrawMode.OwnerDrawVariable,
            ItemHeight = InputUtil.Scale(_typeItemSize)
        };
        _listBox.DrawItem += _listBox_DrawItem;
        _listBox.MouseDown += _listBox_MouseDown;
        this.Controls.Add(_listBox);
    }

    protected override void Dispose(bool disposing)
    {
        // The IsDisposed check keeps a second Dispose call from touching the list again.
        if (disposing && !_listBox.IsDisposed)
        {
            _listBox.DrawItem -= _listBox_DrawItem;
            _listBox.MouseDown -= _listBox_MouseDown;
            _listBox.Items.Clear();
            _listBox.Dispose();
        }

        base.Dispose(disposing);
    }

    private void _listBox_MouseDown(object sender, MouseEventArgs e)
    {
        if (_listBox.Items.Count == 0)
        {
            return;
        }

        int index = _listBox.IndexFromPoint(e.X, e.Y);
        // A negative index means the press was not on a row.
        if (index < 0)
        {
            return;
        }
        var item = (BrataRelDesigner.TypeItem)_listBox.Items[index];

        // grab a data object from the source list

        IDataObject data = new DataObject();

        // The drop target receives the item's Type under the Serializable format and its ItemType
        // under the Text format.
        data.SetData(DataFormats.Serializable, item.Type);
        data.SetData(DataFormats.Text, item.ItemType);

        _service.HasPendingChange = true;
        bool oldAllowDrop = _service.InputPanel.AllowDrop;
        _service.InputPanel.AllowDrop = true;

        // DoDragDrop blocks until the drop finishes or is cancelled, so AllowDrop and
        // HasPendingChange are restored only after the drag is over.
        DoDragDrop(data, DragDropEffects.All);
        _service.InputPanel.AllowDrop = oldAllowDrop;
        _service.HasPendingChange = false;
    }

    private void _listBox_DrawItem(object sender, DrawItemEventArgs e)
    {
        if (e.Index != -1)
        {
            BrataRelDesigner.TypeItem item = (BrataRelDesigner.TypeItem)_listBox.Items[e.Index];

            // Row layout at scale 1 for row bounds (0, 0, 240, 18): icon (4, 1, 16, 16), icon
            // column r2 (0, 0, 24, 18), text area (24, 0, 216, 18) and text rectangle r3 (26, 0,
            // 214, 17).
            Rectangle r1 = new Rectangle(
                e.Bounds.X + InputUtil.Scale(_typeImageMarginLeft), 
                e.Bounds.Y + InputUtil.Scale(_typeImageMarginTop), 
                InputUtil.Scale(_typeImageWidth), 
                InputUtil.Scale(_typeImageWidth));
            
            Rectangle r2 = e.Bounds;
            r2.Width = InputUtil.Scale(_typeItemAreaWidth);
            
            e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Window, r2);
            e.Graphics.DrawImage(item.TypeImage, r1);
            
            Rectangle textBounds = e.Bounds;
            textBounds.X = r2.Right;
            textBounds.Width -= r2.Width;

            Rectangle r3 = new Rectangle(
                textBounds.X + InputUtil.Scale(_typeItemMarginRight), 
                textBounds.Y, 
                textBounds.Width - InputUtil.Scale(_typeItemMarginRight), 
                textBounds.Height - InputUtil.Scale(_typeImageMarginTop));
            
            Color c;
            // Only the text area shows the selection highlight; the icon column keeps the window
            // background in both branches.
            if ((e.State & DrawItemState.Selected) ==  DrawItemState.Selected)
            {
                c = SystemColors.HighlightText;
                e.Graphics.FillRectangle(SystemBrushes.Highlight, textBounds);
            }
            else
            {
                c = SystemColors.WindowText;
                e.Graphics.FillRectangle(SystemBrushes.Window, textBounds);
            }

            TextFormatFlags fmt = TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(e.Graphics, item.TypeName, e.Font, r3, c, fmt);
        }
    }

    public void LoadItems(IInputComponent component)
    {
        // Appends to the existing list without clearing it, so calling it again adds the same
        // types once more.
        foreach (NewItemType t in component.GetEditorNewItemTypes())
        {
            _listBox.Items.Add(new BrataRelDesigner.TypeItem(t));
        }
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams cp = base.CreateParams;
            cp.ExStyle |= WS_EX_TOOLWINDOW;
            return cp;
        }
    }
}
