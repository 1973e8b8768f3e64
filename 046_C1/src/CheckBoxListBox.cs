/*
 * Owner-draws a list box whose items can show a check box, keeping each item's CheckState in a
 * dictionary keyed by the item object itself rather than by its index. Clicks on the glyph, the
 * space bar and SetItemChecked all go through SetCheckState, which updates the dictionary, raises
 * ItemCheck2 and repaints only that row. OnDrawItem reads the same dictionary to pick the glyph
 * and, for checked items, the bold font. Typed characters build an incremental search string that
 * resets after a pause, and Ctrl+Up/Down jump between checked items. Row height is recomputed
 * whenever check boxes are toggled or the font changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

internal class CheckBoxListBox : ListBox
{
   private StringFormat _sf;
   /// <summary>
   /// Index of the selected item when the left press landed on its glyph, else -1; OnMouseUp
   /// toggles only when the release matches it.
   /// </summary>
   private int _mouseDownIndex;
   private bool _checkBoxes;
   private Font _bold;
   /// <summary>
   /// Time of the last key press; a gap over 400 ms clears _searchString.
   /// </summary>
   private DateTime _searchTime;
   /// <summary>
   /// Check state per item object, created lazily. Unchecked items are removed rather than stored,
   /// so a missing key reads as Unchecked, and equal items share one entry and always show the same
   /// state.
   /// </summary>
   private Dictionary<object, CheckState> _checkedList;
   private bool disposed;
   private const int SearchDelay = 400;
   private const int CheckBoxMargin = 3;
   private bool _checkedBold = true;
   private string _searchString = string.Empty;
   /// <summary>
   /// Glyph size shared by all instances, measured once on first use by CheckBoxSize and never
   /// re-measured.
   /// </summary>
   private static Size _checkBoxSize = Size.Empty;

   public CheckBoxListBox()
   {
   this._sf = new StringFormat();
   this._sf.LineAlignment = StringAlignment.Center;
   // Centered LineAlignment with NoWrap keeps each item's text on one vertically centered line.
   this._sf.FormatFlags |= StringFormatFlags.NoWrap;

   this._bold = new System.Drawing.Font(this.Font, FontStyle.Bold);
   this.IntegralHeight = false;

   // OwnerDrawFixed routes painting through OnDrawItem with a single ItemHeight for every row,
   // which UpdateItemHeight sets.
   this.DrawMode = DrawMode.OwnerDrawFixed;
   UpdateItemHeight();
   }

   protected override void Dispose(bool disposing)
   {
   // The flag stops a second Dispose call from disposing _bold again.
   if (disposed)
   return;

   if (disposing)
   {
   _bold.Dispose();
   disposed = true;
   }
   base.Dispose(disposing);
   }

   [DefaultValue(DrawMode.OwnerDrawFixed)]
   public DrawMode ItemDrawMode
   {
   get { return base.DrawMode; }
   set { base.DrawMode = value; }
   }

   [DefaultValue(false)]
   public bool ShowCheckBoxes
   {
   get { return _checkBoxes; }
   set
   {
   if (value != _checkBoxes)
   {
   _checkBoxes = value;
   // Row height depends on whether a glyph must fit, so it is recomputed before the repaint.
   UpdateItemHeight();
   this.Invalidate();
   }
   }
   }

   [DefaultValue(true)]
   public bool BoldCheckedItems
   {
   get { return _checkedBold; }
   set
   {
   if (value != _checkedBold)
   {
   _checkedBold = value;
   this.Invalidate();
   }
   }
   }

   /// <returns>True if the specified item is checked.</returns>
   public bool IsChecked(string name)
   {
   // Looks up by item object, so the name must equal an item to hit; Indeterminate reads as false.
   return GetItemCheckState(name) == CheckState.Checked;
   }

   /// <returns>True if the item at the specified index is checked.</returns>
   public bool IsItemChecked(int index)
   {
   return GetCheckState(index) == CheckState.Checked;
   }

   /// <summary>
   /// Programmatically set the checked status of an item.
   /// </summary>
   public void SetItemChecked(int index, bool value)
   {
   SetCheckState(index, value ? CheckState.Checked : CheckState.Unchecked);
   }

   /// <summary>
   /// Gets the CheckState of an item.
   /// </summary>
   public CheckState GetCheckState(int index)
   {
   return GetItemCheckState(Items[index]);
   }

   /// <summary>
   /// Programmatically set the CheckState of an item.
   /// </summary>
   public void SetCheckState(int index, CheckState value)
   {
   CheckState oldValue = GetCheckState(index);
   // An unchanged state raises no event and causes no repaint.
   if (value != oldValue)
   {
   SetItemCheckState(Items[index], value);
   ItemCheckEventArgs args = new ItemCheckEventArgs(index, oldValue, value);
   // Raised after the dictionary is updated, so handlers calling GetCheckState see the new state.
   OnItemCheck(args);

   // only invalidate a single rectangle
   Rectangle r = GetItemRectangle(index);
   Invalidate(r);
   }
   }

   public void AddItemsWithChecks(Dictionary<string, bool> items)
   {
   // Replaces every earlier check state, so items already in the list read as Unchecked
   // afterwards; no ItemCheck2 events are raised here.
   _checkedList = new Dictionary<object, CheckState>();

   string[] keys = items.Keys.ToArray();
   Items.AddRange(keys);

   // Check states are keyed by the newly added keys themselves, wherever they land in Items.
   for (int i = 0; i < items.Count; i++)
   {
   // Only true entries are stored, since an absent key already means Unchecked.
   if (items[keys[i]])
   _checkedList[keys[i]] = CheckState.Checked;
   }

   this.Invalidate();
   }

   public event FilterChangedHandler ItemCheck2;

   /// <returns>Text value for a listbox item.</returns>
   protected virtual string GetItemText(object item)
   {
   return item.ToString();
   }

   /// <returns>CheckState for the specified item.</returns>
   protected virtual CheckState GetItemCheckState(object item)
   {
   if (_checkedList == null)
   _checkedList = new Dictionary<object, CheckState>();
   CheckState state = CheckState.Unchecked;
   // When the item is absent, TryGetValue writes default(CheckState), which is Unchecked.
   _checkedList.TryGetValue(item, out state);
   return state;
   }

   /// <summary>
   /// Programmatically set the CheckState of an item.
   /// </summary>
   protected virtual void SetItemCheckState(object item, CheckState value)
   {
   if (_checkedList == null)
   _checkedList = new Dictionary<object, CheckState>();

   // Removing on Unchecked keeps the dictionary holding only Checked and Indeterminate items.
   if (value == CheckState.Unchecked)
   {
   if (_checkedList.ContainsKey(item))
   _checkedList.Remove(item);
   }
   else _checkedList[item] = value;
   }

   /// <summary>
   /// Raises the ItemCheck2 event.
   /// </summary>
   protected virtual void OnItemCheck(ItemCheckEventArgs e)
   {
   if (ItemCheck2 != null)
   ItemCheck2(this, e);
   }

   protected override void OnDrawItem(DrawItemEventArgs e)
   {
   // Skips the -1 index that can arrive when the list has no items.
   if (e.Index > -1 && e.Index < Items.Count)
   {
   object item = Items[e.Index];
   string text = this.GetItemText(item);
   CheckState state = GetItemCheckState(item);

   // e.ForeColor already reflects the selected or normal text color for this row.
   using (SolidBrush b = new SolidBrush(e.ForeColor))
   {
   e.DrawBackground();

   if (_checkBoxes)
   {
   // The grown rectangle includes the 3-pixel margin on every side, so text starts after glyph
   // plus 6 pixels; a 13x13 glyph gives a 19-pixel-wide box and shifts the text 19 pixels right.
   Rectangle cr = GetCheckBoxRect(e.Bounds, true);
   DrawCheckBox(e.Graphics, cr, state);

   Rectangle r = e.Bounds;
   r.X += cr.Width;
   r.Width -= cr.Width;
   Font f = (state == CheckState.Checked && _checkedBold) ? _bold : this.Font;
   e.Graphics.DrawString(text, f, b, r, _sf);
   }
   else e.Graphics.DrawString(text, this.Font, b, e.Bounds, _sf);
   }
   }
   }

   protected override void OnFontChanged(EventArgs e)
   {
   // Row height and the bold copy both derive from Font, so both are rebuilt before base raises
   // FontChanged.
   UpdateItemHeight();

   if (_bold != null)
   _bold.Dispose();
   _bold = new System.Drawing.Font(this.Font, FontStyle.Bold);

   base.OnFontChanged(e);
   }

   protected override void OnMouseDown(MouseEventArgs e)
   {
   _mouseDownIndex = -1;
   int index = this.SelectedIndex;
   // Tests the glyph of the currently selected item, so the press only counts when it falls inside
   // that item's check box.
   if (index > -1 && this._checkBoxes && e.Button == MouseButtons.Left)
   {
   Rectangle r = GetItemRectangle(index);
   // Passing false gives the bare glyph without margin, so clicks in the margin do not toggle.
   Rectangle cb = GetCheckBoxRect(r, false);
   if (cb.Contains(e.X, e.Y))
   _mouseDownIndex = index;
   }
   base.OnMouseDown(e);
   }

   protected override void OnMouseUp(MouseEventArgs e)
   {
   // Toggles only when press and release both hit the glyph of the same selected item; a selection
   // change in between cancels it.
   if (this._checkBoxes && e.Button == MouseButtons.Left && this.SelectedIndex == _mouseDownIndex)
   {
   int index = this.SelectedIndex;
   if (index > -1)
   {
   Point p = new Point(e.X, e.Y);
   Rectangle r = GetItemRectangle(index);
   Rectangle cb = GetCheckBoxRect(r, false);
   if (cb.Contains(p))
   {
   SetItemChecked(index, !IsItemChecked(index));
   }
   }
   }
   base.OnMouseUp(e);
   }

   protected override void OnKeyPress(KeyPressEventArgs e)
   {
   base.OnKeyPress(e);
   // A pause over 400 ms or any control character starts a new search.
   if (DateTime.Now.Subtract(_searchTime).TotalMilliseconds > 400 || e.KeyChar < ' ')
   _searchString = string.Empty;
   _searchTime = DateTime.Now;
   if (!e.Handled)
   {
   // Space toggles only while no search is in progress, otherwise it becomes search text. Every
   // selected item takes the inverse of the SelectedIndex item's state, so a mixed selection
   // becomes uniform.
   if (e.KeyChar == ' ' && this._checkBoxes && SelectedItem != null && _searchString.Length == 0)
   {
   bool check = !IsItemChecked(this.SelectedIndex);
   foreach (int i in SelectedIndices)
   {
   SetItemChecked(i, check);
   }
   e.Handled = true;
   return;
   }
   else if (e.KeyChar >= ' ')
   {
   // Quick typing accumulates, e.g. "a" then "b" searches for "ab" anywhere in an item's text, not
   // only as a prefix.
   _searchString += e.KeyChar.ToString();
   int itemIndex = GetSearchIndex();
   if (itemIndex >= 0)
   {
   this.SelectedIndex = itemIndex;
   e.Handled = true;
   }
   }
   }
   }

   private int GetSearchIndex()
   {
   // Search wraps around starting at the current selection, e.g. 5 items and selection 3 are
   // checked in the order 3, 4, 0, 1, 2, so extending a match keeps the current item selected.
   int start = Math.Max(0, this.SelectedIndex);
   for (int i = 0; i < Items.Count; i++)
   {
   int index = (start + i) % Items.Count;
   if (Items[index].ToString().IndexOf(_searchString, StringComparison.OrdinalIgnoreCase) > -1)
   return index;
   }
   return -1;
   }

   protected override void OnKeyDown(KeyEventArgs e)
   {
   // Ctrl+Up/Down move the selection to the nearest checked item above or below; with none, the
   // selection stays but the key is still marked handled.
   if (this._checkBoxes && e.Modifiers == Keys.Control)
   {
   switch (e.KeyCode)
   {
   case Keys.Up:
   for (int i = this.SelectedIndex - 1; i >= 0; i--)
   {
   if (IsItemChecked(i))
   {
   this.SelectedIndex = i;
   break;
   }
   }
   e.Handled = true;
   break;

   case Keys.Down:
   for (int i = this.SelectedIndex + 1; i < Items.Count; i++)
   {
   if (IsItemChecked(i))
   {
   this.SelectedIndex = i;
   break;
   }
   }
   e.Handled = true;
   break;
   }
   }
   base.OnKeyDown(e);
   }

   private Rectangle GetCheckBoxRect(Rectangle r, bool growing)
   {
   // Places the glyph box at r's left edge, centered vertically. growing keeps the 3-pixel margin
   // for layout; otherwise it shrinks back to the glyph for hit tests. E.g. a 13x13 glyph in a
   // 25-high row gives a 19x19 box at Y+3, or 13x13 at X+3, Y+6.
   Rectangle cr = new Rectangle(Point.Empty, CheckBoxSize);
   cr.Inflate(3, 3);
   cr.X = r.X;
   cr.Y = r.Y + (r.Height - cr.Height) / 2;
   if (!growing)
   cr.Inflate(-3, -3);
   return cr;
   }

   private void UpdateItemHeight()
   {
   // With check boxes the row must hold the glyph plus both margins, e.g. max(15, 13 + 6) = 19 for
   // a 15-pixel font; without them the font height plus 2.
   ItemHeight = (_checkBoxes)
   ? Math.Max(this.Font.Height, CheckBoxSize.Height + (3 * 2))
   : this.Font.Height + 2;
   }

   private static Size CheckBoxSize
   {
   get
   {
   if (_checkBoxSize.IsEmpty)
   {
   // The themed glyph size is measured on a 1x1 bitmap's Graphics, so no control surface is
   // needed; without visual styles a fixed 13x13 is used.
   if (Application.RenderWithVisualStyles)
   {
   using (Bitmap b = new Bitmap(1, 1))
   {
   using (Graphics g = Graphics.FromImage(b))
   {
   _checkBoxSize = CheckBoxRenderer.GetGlyphSize(g, CheckBoxState.CheckedNormal);
   }
   }
   }
   else
   {
   _checkBoxSize = new Size(13, 13);
   }
   }
   return _checkBoxSize;
   }
   }

   private static void DrawCheckBox(Graphics g, Rectangle r, CheckState c)
   {
   if (Application.RenderWithVisualStyles)
   {
   var state = c == CheckState.Checked
   ? CheckBoxState.CheckedNormal
   : (c == CheckState.Unchecked)
   ? CheckBoxState.UncheckedNormal
   : CheckBoxState.MixedNormal;

   // Themed glyphs draw at their native size, so the location is offset to center the glyph in r.
   // This reads _checkBoxSize directly, which is already filled because OnDrawItem calls
   // GetCheckBoxRect first.
   r.Offset((r.Width - _checkBoxSize.Width) / 2, (r.Height - _checkBoxSize.Height) / 2);
   CheckBoxRenderer.DrawCheckBox(g, r.Location, state);
   }
   else
   {
   // Classic drawing scales to r; Indeterminate is shown with the Inactive look.
   var state = ButtonState.Normal;
   if (c == CheckState.Checked)
   state = ButtonState.Checked;
   if (c == CheckState.Indeterminate)
   state = ButtonState.Inactive;
   ControlPaint.DrawCheckBox(g, r, state);
   }
   }
}
