/*
 * Maps a column's cell values to items and draws cells from them. ValueItems holds the display
 * settings and a ValueItemCollection of ValueItem pairs, each a raw string value and a display
 * object that may be text or an image. Changing an item or most display settings calls Refresh,
 * which tells the owning column through OnColumnChanged. Lookups turn a raw value into its item
 * and fall back to DefaultItem. Paint draws the cell as text, a check box or radio buttons laid
 * out by CalcSize, and GetItemAt reuses those rectangles for hit testing; AttachColumn reattaches
 * the items so stored image indexes become the frame's images again.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using C1.Win.CybeLor.Localization;
using C1.Win.GaldaTia.Util.Xml.Serialization;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Collection of ValueItems for a C1DataColumn.  This can be used to
	/// indicate what sort of editor should be used & enumerated values for
	/// combo & list boxes.
	/// </summary>
	[TypeConverter(typeof(GenericTypeConverter))]
	public class ValueItems
	{
		internal C1DataColumn column;
		/// <summary>
		/// Items are cloned into a new collection that has no owner, and column is left unset, so
		/// the copy refreshes nothing until AttachColumn is called.
		/// </summary>
		internal ValueItems Clone()
		{
			return new ValueItems()
			{
				values = this.values.Clone(),
				cycleOnClick = cycleOnClick,
				annotatePicture = annotatePicture,
				maxComboItems = maxComboItems,
				presentation = presentation,
				translate = translate,
				validate = validate
			};
		}

		/// <summary>
		/// Goes through the property setters, so their Refresh rules apply; the source pairs are
		/// appended as new ValueItem objects after any items already present.
		/// </summary>
		internal void CopySettingsFrom(ValueItems newValueItems)
		{
			CycleOnClick = newValueItems.CycleOnClick;
			AnnotatePicture = newValueItems.AnnotatePicture;
			MaxComboItems = newValueItems.MaxComboItems;
			Presentation = newValueItems.Presentation;
			Translate = newValueItems.Translate;
			Validate = newValueItems.Validate;
			this.values.CopyFrom(newValueItems.values);
		}

		int defaultItem = -1;
		private bool annotatePicture;

		///<exclude/>
		[
		System.Xml.Serialization.XmlAttribute(),
		DefaultValue(false),
		C1Description("ValueItems.AnnotatePicture", "True to display both value and display value.")
		]
		public bool AnnotatePicture
		{
			get { return this.annotatePicture; }
			set
			{
				if (annotatePicture != value)
				{
					annotatePicture = value;
					Refresh();
				}
			}
		}

		private bool cycleOnClick;

		///<exclude/>
		[
		System.Xml.Serialization.XmlAttribute(),
		DefaultValue(false),
		C1Description("ValueItems.CycleOnClick", "Sets or retrieves whether user can cycle through values by clicking on a cell in the column.")
		]
        internal bool CycleOnClick
		{
			get { return this.cycleOnClick; }
			set { this.cycleOnClick = value; }
		}

		///<exclude/>
		[
		System.Xml.Serialization.XmlAttribute(),
		DefaultValue(-1),
		C1Description("ValueItems.DefaultItem", "Sets or retrieves the index of default ValueItem or -1 if no default.")
		]
		public int DefaultItem
		{
			get { return this.defaultItem; }
			set
			{
				if (this.defaultItem != value)
				{
					// The check runs only once the column has a frame, and only against the upper
					// end: with three items, 3 throws, while -1 means no default item.
					if (this.column != null && this.column.frame != null && value > this.values.Count - 1)
						throw new ArgumentOutOfRangeException("InvalidArgument");
					this.defaultItem = value;
					Refresh();
				}
			}
		}

		private int maxComboItems = 5;

		///<exclude/>
		[
		System.Xml.Serialization.XmlAttribute(),
		DefaultValue(5)
		]
        internal int MaxComboItems
		{
			get { return this.maxComboItems; }
			set { this.maxComboItems = value; }
		}

		void setPresentation(PresentationEnum value)
		{
			this.presentation = value;
		}

		private PresentationEnum presentation;

		///<exclude/>
		[
		System.Xml.Serialization.XmlAttribute(),
		DefaultValue(PresentationEnum.Normal),
		C1Description("ValueItems.Presentation", "Sets or retrieves how ValueItems are displayed.")
		]
		public PresentationEnum Presentation
		{
			get { return this.presentation; }
			set
			{
				if (this.presentation != value)
				{
					this.setPresentation(value);
					Refresh();
				}
			}
		}

		private bool translate = false;

		///<exclude/>
		[
		System.Xml.Serialization.XmlAttribute(),
		DefaultValue(false),
		C1Description("ValueItems.Translate", "Sets or retrieves whether or not data values in the column are translated using ValueItems.")
		]
		public bool Translate
		{
			get { return this.translate; }
			// Refreshes even when the value is unchanged, unlike AnnotatePicture and Presentation.
			set
			{
				this.translate = value;
				Refresh();
			}
		}

		

		private bool validate = false;

		///<exclude/>
		[
		System.Xml.Serialization.XmlAttribute(),
		DefaultValue(false),
		C1Description("ValueItems.Validate", "Sets or retrieves whether input values are validated using the ValueItemCollection.")
		]
		public bool Validate
		{
			get { return this.validate; }
			set { this.validate = value; }
		}

		private ValueItemCollection values;

		///<exclude/>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("ValueItems.Values", "Returns a collection of Value/DisplayValue pairs.")
		]
		public ValueItemCollection Values
		{
			get { return this.values; }
		}

		///<exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), CollectionElementType(typeof(ValueItem))]
		[TypeSerialization(TypeSerialization.FullName)]
		protected ValueItemCollection internalValues
		{
			// This is the serialized view of the same collection; the setter swaps in a new
			// collection without setting its owner, which AttachColumn later does through
			// SetOwner.
			get { return this.values; }
			set { this.values = value; }
		}
		private const AlignVertEnum DefaultVerticalAlignment = AlignVertEnum.Center;
		/// <summary>
		/// Together with CheckBoxBorder, this insets the themed check box's hot-tracking area: a 13
		/// by 13 box at (x, y) is hot over an 11 by 11 area at (x + 1, y + 1).
		/// </summary>
		private const int CheckBoxMargin = 1;
		private const int CheckBoxBorder = 1;
		/// <summary>
		/// Item rectangles relative to the cell, filled by CalcSize and read by DrawRadioButtons
		/// and GetItemAt.
		/// </summary>
		private Rectangle[] itemRects = new Rectangle[50];
		internal ValueItems()
		{
			this.values = new ValueItemCollection(this);
		}
		internal ValueItems(C1DataColumn dcw)
		{
			this.values = new ValueItemCollection(this);
			this.column = dcw;
		}
		/// <summary>
		/// SetOwner reattaches every item, and that reads this column's frame to turn a nonzero
		/// stored image index back into an image, so dc must be non-null when items exist.
		/// </summary>
		internal void AttachColumn(C1DataColumn dc)
		{
			this.column = dc;
			this.values.SetOwner(this);
			setPresentation(this.presentation);
		}

		
		internal void Refresh()
		{
			if (this.column != null)
				this.column.OnColumnChanged();
		}


		internal string GetValueForDisplay(string valStr)
		{
			foreach (ValueItem dc in this.values)
			{
				// Reverse lookup from shown text: with an item ("1", "One"), "One" gives "1",
				// while "Two" has no match and comes back unchanged. The first matching item wins.
				if (dc.DisplayValue != null && dc.DisplayValue.ToString() == valStr)
					return dc.Value;
			}
			return valStr;
		}

		internal ValueItem FindItem(string valStr)
		{
			ValueItem vi = null;
			// The loop does not stop at a match, so the last item with the value is returned; with
			// no match the DefaultItem is used, and an index past the end gives null from the
			// indexer.
			foreach (ValueItem dc in this.values)
			{
				if (dc.Value == valStr)
				{
					vi = dc;
				}
			}
			if (vi == null && this.defaultItem != -1)
				vi = this.values[this.defaultItem];
			return vi;
		}

		internal ValueItem GetNextItem(string valStr)
		{
			ValueItem vi = null;
			foreach (ValueItem dc in this.values)
			{
				if (dc.Value == valStr)
				{
					vi = dc;
				}
			}
			// With items a, b, c: "a" gives b, and "c" gives a when CycleOnClick is set and null
			// otherwise. An unknown value gives the default item if one is set and a if not, and
			// an empty collection gives null.
			if (vi == null && this.defaultItem != -1)
				vi = this.values[this.defaultItem];
			else if (vi != null)
			{
				int index = this.values.IndexOf(vi);
				if (index < this.values.Count - 1)
					vi = this.values[index + 1];
				else if (this.cycleOnClick)
					vi = this.values[0];
				else
					vi = null;
			}
			else if (this.values.Count > 0)
				vi = this.values[0];
			return vi;
		}

		private void AlignVert(ref Rectangle r, ref Rectangle cellRect, AlignVertEnum align)
		{
			switch (align)
			{
				case AlignVertEnum.Top:
					r.Y = cellRect.Top;
					break;
				case AlignVertEnum.Center:
					// Centers with one extra pixel down: a 13-high box in a cell with top 10 and
					// height 20 lands at 10 + 3 + 1 = 14.
					r.Y = cellRect.Top + (cellRect.Height - r.Height) / 2 + 1;
					break;
				case AlignVertEnum.Bottom:
					r.Y = cellRect.Bottom - r.Height;
					break;
			}
		}
		private void AlignHorz(ref Rectangle r, ref Rectangle cellRect, AlignHorzEnum align)
		{
			switch (align)
			{
				case AlignHorzEnum.Near:
					r.X = cellRect.Left;
					break;
				// General is placed like Far, at the right edge.
				case AlignHorzEnum.General:
				case AlignHorzEnum.Far:
					r.X = cellRect.Right - r.Width;
					break;
				case AlignHorzEnum.Center:
					r.X = cellRect.Left + (cellRect.Width - r.Width) / 2;
					break;
			}
		}

		internal void Paint(Graphics g, string s, Rectangle r, Style ws)
		{
			if (this.presentation == PresentationEnum.RadioButton)
				PaintRadioItems(g, s, r, ws);
			else if (this.presentation == PresentationEnum.CheckBox)
				PaintCheckBox(g, s, r, ws);
			else
				PaintText(g, s, r, ws);
		}

		/// <summary>
		/// A matched item, or the default item when FindItem falls back to it, gives its display
		/// object; otherwise the raw string is returned.
		/// </summary>
		internal object GetItemObject(string value)
		{
			ValueItem vi = this.FindItem(value);
			if (vi != null)
			{
				return GetDisplayObject(vi);
			}
			return value;
		}
		private object GetDisplayObject(ValueItem vi)
		{
			// Translate decides whether the item shows its display value or its raw value.
			if (Translate) return vi.DisplayValue;
			return vi.Value;
		}

		/// <summary>
		/// Fills itemRects with each item's box relative to the cell and returns the offset for the
		/// cell's alignment. With a 13-pixel font, a cell 30 high has lpp = 30 / 15 = 2, so items
		/// stack in columns of equal width. A cell shorter than 15 has lpp = 1, so items sit in a
		/// single row, each one text width + 14 wide. The array holds 50 entries and grows here
		/// when there are more items.
		/// </summary>
		private Point CalcSize(Graphics g, Style ws, Rectangle r)
		{
			if (this.itemRects.Length < this.values.Count)
				this.itemRects = new Rectangle[this.values.Count];
			int lpp = r.Height / (ws.Font.Height + 2);
			if (lpp < 1)
				lpp = 1;

			int maxSizeY = 0;
			Rectangle box = Rectangle.Empty;
			for (int i = 0; i < this.values.Count; i++)
			{
				object val = GetDisplayObject(this.values[i]);
				if (val == null)
					val = "";
				Size sz = Size.Empty;
				if (val is Image)
				{
					sz.Width = (val as Image).Width;
					sz.Height = (val as Image).Height;
				}
				else
				{
					SizeF d = g.MeasureString(val.ToString(), ws.Font);
					sz.Width = (int)d.Width;
					sz.Height = (int)d.Height;
				}
				// Two pixels of height and one of width are added to every measured item.
				sz.Height += 2;
				sz.Width += 1;

				if (lpp == 1)
				{
					// The 14 leaves room for the 13-pixel radio button plus one pixel, the same
					// step DrawRadioButtons moves the text by.
					box.Width = sz.Width + 14;
					box.Height = sz.Height;
					this.itemRects[i] = box;
					box.X = box.Right;
				}
				else
				{
					if (sz.Width > maxSizeY)
						maxSizeY = sz.Width;
				}
			}
			if (lpp != 1)
			{
				// In the column layout each column is as wide as the widest item plus the button.
				// Items stack by font height + 1, and a new column starts at the top when the next
				// item would pass the cell's bottom.
				maxSizeY += 14;
				int maxHeight = 0;
				int lineHeight = ws.Font.Height + 1;
				for (int i = 0; i < this.values.Count; i++)
				{
					box.Width = maxSizeY;
					box.Height = lineHeight;
					if (box.Bottom > maxHeight)
						maxHeight = box.Bottom;
					this.itemRects[i] = box;
					box.Y += lineHeight;
					if (box.Bottom > r.Height)
					{
						box.Y = 0;
						box.X += maxSizeY;
					}
				}
				// maxHeight is the lowest item bottom, so box reaches down to the tallest column
				// for the vertical alignment below.
				box.Height = maxHeight - box.Top;
			}

			Point ofs = Point.Empty;
			// Offsets apply only when the items are smaller than the cell: with a cell 100 wide
			// and box.Right 60, Center gives an offset of 20 and Far gives 40; other alignments
			// keep 0.
			if (box.Right < r.Width)
			{
				// Center items in cell
				if (ws.HorizontalAlignment == AlignHorzEnum.Center)
					ofs.X = (r.Width - box.Right) / 2;
					// Right-align items in cell
				else if (ws.HorizontalAlignment == AlignHorzEnum.Far)
					ofs.X = r.Width - box.Right;
			}

			if (box.Bottom < r.Height)
			{
				// Center items in cell
				if (ws.VerticalAlignment == AlignVertEnum.Center)
					ofs.Y = (r.Height - box.Bottom) / 2;
					// Bottom-align items in cell
				else if (ws.VerticalAlignment == AlignVertEnum.Bottom)
					ofs.Y = r.Height - box.Bottom;
			}
			return ofs;
		}

		internal int DrawRadioButtons(Graphics g, string s, Rectangle r, Style ws)
		{
			int del = -1;

			// With no items the raw text is drawn as a plain cell.
			if (this.values.Count < 1)
			{
				ws.DrawCellDefault(g, r, s);
				return -1;
			}

			// The clip is narrowed to the cell so items that overflow it are cut off, and it is
			// restored before returning.
			Region saveClip = g.Clip;
			RectangleF newClip = g.ClipBounds;
			newClip.Intersect(r);
			g.IntersectClip(newClip);

			Point ofs = this.CalcSize(g, ws, r);

			ValueItem setVi = FindItem(s);
			if (setVi == null && this.DefaultItem != -1)
				setVi = this.values[this.DefaultItem];

			for (int i = 0; i < this.values.Count; i++)
			{
				Rectangle r2 = itemRects[i];
				r2.Y += r.Top + ofs.Y;
				r2.X += r.Left + ofs.X;

				ButtonState state = ButtonState.Normal;
				if (this.values[i] == setVi)
					state = ButtonState.Checked;
				Rectangle rButton = r2;
				rButton.Width = 13;
				rButton.Height = 13;

				if (VisualStyleHelper.VisualStylesSupported)
				{
					ButtonDrawState rState = ButtonDrawState.Normal;

					// With visual styles the button is drawn hot while the mouse, in frame client
					// coordinates, is over its 13 by 13 box, and pressed while the left button is
					// held there.
					Point p = Control.MousePosition;
					Point pp = column.frame.PointToClient(p);
					if (rButton.Contains(pp))
					{
						rState = ButtonDrawState.Hot;

						if (Control.MouseButtons == MouseButtons.Left)
							rState = ButtonDrawState.Pressed;
					}

					CheckState cState = CheckState.Unchecked;
					if (state == ButtonState.Checked)
						cState = CheckState.Checked;

					column.frame.Theme.DrawCheckBox(g, rButton, rState, cState);
				}
				else
				{
					// Without visual styles a flat radio button is drawn, checked for the current
					// item.
					ControlPaint.DrawRadioButton(g, rButton, ButtonState.Flat | state);
				}

				object strVal = GetDisplayObject(this.values[i]);
				if (strVal == null)
					strVal = "";

				// now advance past radio button
				r2.X += 14;
				r2.Width -= 14;

				if (strVal is Image)
				{
					g.DrawImage(strVal as Image, r2);
				}
				else
				{
					// The brush is created and disposed for each item's text.
					Brush b = new SolidBrush(ws.ForeColor);
					g.DrawString(strVal.ToString(), ws.Font, b, r2);
					b.Dispose();
				}
			}
			g.Clip = saveClip;
			return del;
		}

		internal void PaintRadioItems(Graphics g, string s, Rectangle cellRect, Style ws)
		{
			// The cell background is drawn first only when the focused view is not Dirty.
			if (!this.column.frame.Layout.FocusedView.Dirty)
				ws.DrawCellDefault(g, cellRect, "");
			DrawRadioButtons(g, s, cellRect, ws);
		}

		internal void PaintText(Graphics g, string s, Rectangle r, Style ws)
		{
			object strVal = null;
			// The shown object is the matching item's, then the default item's when its index is
			// in range, then the raw text.
			ValueItem vi = this.FindItem(s);
			if (vi != null)
				strVal = GetDisplayObject(vi);
			else if (this.DefaultItem != -1 && this.DefaultItem < this.values.Count)
			{
				vi = this.values[this.DefaultItem];
				strVal = GetDisplayObject(vi);
			}
			else
				strVal = s;

			string ss = "";
			// An image becomes the style's ForegroundImage, and the cell text is empty unless
			// AnnotatePicture asks for the raw value beside it; any other display object is cast
			// to string.
			if (strVal is System.Drawing.Image)
			{
				ws.ForegroundImage = (System.Drawing.Image)strVal;
				if (AnnotatePicture)
					ss = s;
			}
			else
				ss = (string)strVal;
			ws.DrawCellDefault(g, r, ss);
		}

		internal void PaintCheckBox(Graphics g, string s, Rectangle r, Style ws)
		{
			if (!this.column.frame.Layout.FocusedView.Dirty)
				ws.DrawCellDefault(g, r, "");

			ValueItem vi = this.FindItem(s);
			// The 13 by 13 box shrinks to the cell's size if the cell is smaller, and is then
			// aligned with the style's alignments.
			int w = Math.Min(13, r.Width);
			int h = Math.Min(13, r.Height);
			Rectangle rect = new Rectangle(r.X, r.Y, w, h);
			AlignVert(ref rect, ref r, ws.VerticalAlignment);
			AlignHorz(ref rect, ref r, ws.HorizontalAlignment);
			string strVal;
			// A string display value decides the state, otherwise the raw value does, compared in
			// invariant upper case. An item ("0", "No") and an empty value are unchecked,
			// "indeterminate" is checked and inactive, and anything else, such as "yes" or "-1",
			// is checked.
			if (vi != null && vi.DisplayValue is string)
				strVal = ((string)vi.DisplayValue).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			else
				strVal = s.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			ButtonState buttonState;
			if (strVal == "INDETERMINATE")
				buttonState = ButtonState.Checked | ButtonState.Inactive;
			else if (strVal == "FALSE" || strVal == "NO" || strVal.Length == 0 || strVal == "0")
				buttonState = ButtonState.Normal;
			else
				buttonState = ButtonState.Checked;
			// The themed check box is used only when FlatMode is System and visual styles are
			// supported; the hot area is the box inset by CheckBoxMargin and CheckBoxBorder.
			if (column.frame.FlatMode == FlatModeEnum.System && VisualStyleHelper.VisualStylesSupported)
			{
				ButtonDrawState rState = ButtonDrawState.Normal;

				Point p = new Point(Control.MousePosition.X, Control.MousePosition.Y);
				Point pp = column.frame.PointToClient(p);
				Rectangle rc = new Rectangle(rect.Left + CheckBoxMargin, rect.Top + CheckBoxMargin, w - CheckBoxMargin - CheckBoxBorder, h - CheckBoxMargin - CheckBoxBorder);
				if (rc.Contains(pp))
				{
					rState = ButtonDrawState.Hot;

					if (Control.MouseButtons == MouseButtons.Left)
						rState = ButtonDrawState.Pressed;
				}

				CheckState cState = CheckState.Checked;
				if (strVal == "INDETERMINATE")
					cState = CheckState.Indeterminate;
				else if (strVal == "FALSE" || strVal == "NO" || strVal == "" || strVal == "0")
					cState = CheckState.Unchecked;

				column.frame.Theme.DrawTriStateCheckBox(g, rect, rState, cState);
			}
			else
				ControlPaint.DrawCheckBox(g, rect, ButtonState.Flat | buttonState);
		}

		internal bool HitTestCheckBox(Point mp, Rectangle r, Graphics g, Style ws)
		{
			if (this.presentation == PresentationEnum.CheckBox)
			{
				// Hit testing uses the style's content rectangle and a full 13 by 13 box, aligned
				// the same way as in PaintCheckBox; any other presentation never hits.
				r = ws.GetContentRectangle(r);
				Rectangle rect = new Rectangle(r.X, r.Y, 13, 13);
				AlignVert(ref rect, ref r, ws.VerticalAlignment);
				AlignHorz(ref rect, ref r, ws.HorizontalAlignment);
				if (rect.Contains(mp))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the valueitem at the specified point in a list editor.
		/// </summary>
		internal ValueItem GetItemAt(int mx, int my, Rectangle r, Graphics g, Style ws)
		{
			ValueItem vi = null;
			// CalcSize is rerun with the same cell so the hit areas match where DrawRadioButtons
			// placed the items; the first item containing the point is returned, or null if none
			// does.
			Point ofs = this.CalcSize(g, ws, r);

			for (int i = 0; i < this.values.Count; i++)
			{
				Rectangle r2 = itemRects[i];
				r2.Y += r.Top + ofs.Y;
				r2.X += r.Left + ofs.X;
				if (r2.Contains(mx, my))
				{
					vi = this.values[i];
					break;
				}
			}
			return vi;
		}
	}
	/// <summary>
	/// Collection of ValueItem objects for a C1DataColumn.  This can be used to
	/// indicate what sort of editor should be used & enumerated values for
	/// combo & list boxes.
	/// </summary>
	public class ValueItemCollection : System.Collections.CollectionBase
	{
		internal ValueItems owner;
		internal ValueItemCollection() { }

		internal ValueItemCollection(ValueItems newParent)
		{
			this.owner = newParent;
		}

		/// <summary>
		/// Sets the owner and reattaches every item, which can turn stored image indexes into
		/// images.
		/// </summary>
		internal void SetOwner(ValueItems newParent)
		{
			this.owner = newParent;
			foreach (var item in this)
			{
				((ValueItem)item).Attach(this.owner);
			}
		}

		internal ValueItemCollection Clone()
		{
			// The new collection has no owner, and Add sets each cloned item's owner to that null
			// value.
			ValueItemCollection newValues = new ValueItemCollection();
			foreach (ValueItem valueItem in this)
			{
				newValues.Add(valueItem.Clone());
			}
			return newValues;
		}

		internal void CopyFrom(ValueItemCollection preValues)
		{
			// Only Value and DisplayValue are copied, into new items appended after the existing
			// ones; the new items get this collection's owner from Add.
			if (preValues.Count <= 0)
			{
				return;
			}
			for (var i = 0; i < preValues.Count; i++)
			{
				ValueItem valueItem = new ValueItem();

				valueItem.Value = preValues[i].Value;
				valueItem.DisplayValue = preValues[i].DisplayValue;
				this.Add(valueItem);
			}
		}
		/// <summary>
		/// Indexer built in to collection.
		/// </summary>
		public ValueItem this[int index]
		{
			get
			{
				// An out-of-range index gives null on read, while the setter stores through the
				// ArrayList, which throws for it.
				if (index < 0 || index > base.InnerList.Count - 1)
					return null;
				return (ValueItem)base.InnerList[index];
			}
			set
			{
				if (value != null)
					value.owner = this.owner;
				base.InnerList[index] = value;
			}
		}
		/// <summary>
		/// Add a new value item to the collection
		/// </summary>
		public int Add(ValueItem vi)
		{
			// Every way into the list (Add, Insert, the indexer setter and IList inserts through
			// OnInsert) gives the item this collection's owner.
			vi.owner = owner;
			return base.InnerList.Add(vi);
		}

		///<exclude/> 
		protected override void OnInsert(int index, object value)
		{
			((ValueItem)value).owner = this.owner;
		}

		/// <summary>
		/// Insert a new value item into the collection
		/// </summary>
		public void Insert(int index, ValueItem vi)
		{
			vi.owner = this.owner;
			base.InnerList.Insert(index, vi);
		}

		/// <summary>
		/// Get index of value item inside the collection
		/// </summary>
		public int IndexOf(ValueItem vi)
		{
			return base.InnerList.IndexOf(vi);
		}
	}

	/// <summary>
	/// An object class used by the ValueItemCollection class for a 
	/// value and display value pair.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ValueItem
	{
		internal ValueItems owner;

		private string value;
		void _fireValueItemPropertyValueChanged()
		{
			if (owner != null)
				owner.Refresh();
		}

		///<exclude/> 
		public ValueItem()
			: base()
		{
			this.value = "";
			this._displayValue = (object)"";
		}
		internal ValueItem Clone()
		{
			// The clone shares the owner and the display object with the original.
			return new ValueItem()
			{
				owner = this.owner,
				value = this.value,
				_displayValue = this._displayValue,
				imgIdx = this.imgIdx
			};
		}

		///<exclude/> 
		public ValueItem(string value, object displayValue)
			: base()
		{
			this.value = value;
			this._displayValue = displayValue;
		}

		internal void Attach(ValueItems newParentItems)
		{
			owner = newParentItems;
			// The owner must already have a column; an imgIdx of 0 means no image, so the display
			// value is left alone.
			C1.Win.CybeLor.ListBase.Frame frame = owner.column.frame;
			if (this.imgIdx != 0)
				this._displayValue = frame.ImageItems[this.imgIdx];
		}

		///<exclude/> 
		public override string ToString()
		{
			// Value "1" with display "One" gives "1 (One)"; a null display value gives just the
			// value.
			string s = value;
			if (this._displayValue != null)
				s = s + " (" + this._displayValue.ToString() + ")";
			return s;
		}

		///<exclude/> 
		[
		System.Xml.Serialization.XmlAttribute(),
		C1Description("ValueItems.Value", "Sets or retrieves the raw (untranslated) value of this item.")
		]
		public string Value
		{
			get { return this.value; }
			set
			{
				if (this.value != value)
				{
					this.value = value;
					_fireValueItemPropertyValueChanged();
				}
			}
		}

		///<exclude/> 
		[
		TypeConverter(typeof(C1.Win.CybeLor.BitmapTypeConverter)),
		Editor("System.Drawing.Design.ImageEditor, System.Drawing.Design", typeof(UITypeEditor)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		C1Description("ValueItems.DisplayValue", "Sets or retrieves the formatted (display) value of this item.")
		]
		public object DisplayValue
		{
			get { return this._displayValue; }
			set
			{
				// object != compares references, so a newly boxed number or a separately built
				// equal string still counts as a change and refreshes.
				if (this._displayValue != value)
				{
					this._displayValue = value;
					_fireValueItemPropertyValueChanged();
				}
			}
		}
		
		private int imgIdx = 0;

		/// these two are necessary for deserialization of the display value
		[
		System.Xml.Serialization.XmlAttribute(),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		DefaultValue(0)
		]
		protected int ImgIdx
		{
			get
			{
				// Recomputed on each read by looking up the display image in the frame's
				// ImageItems, which needs an owner with a column and frame; a display value that
				// is not an image gives 0.
				this.imgIdx = 0;
				Image img = this._displayValue as Image;
				if (img != null)
				{
					this.imgIdx = this.owner.column.frame.ImageItems.IndexOfImage(img);
				}
				return this.imgIdx;
			}
			set
			{
				this.imgIdx = value;
			}
		}
		
		private object _displayValue;

		[
		System.Xml.Serialization.XmlAttribute(),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		DefaultValue("")
		]
		protected string dispVal
		{
			get
			{
				// Only a string display value is written; the setter stores the text directly
				// without Refresh.
				if (_displayValue != null && _displayValue.GetType() == typeof(string))
					return _displayValue.ToString();
				return "";
			}
			set
			{
				_displayValue = value;
			}
		}
	}
}
