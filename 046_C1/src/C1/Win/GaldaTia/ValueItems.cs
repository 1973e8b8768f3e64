/*
 * Maps a column's raw string values to display values, which may be text or images, and draws,
 * hit-tests and cycles those values as plain content, a radio group or a checkbox. ValueItems
 * holds the settings and a ValueItemCollection of ValueItem pairs. Each item points back to its
 * ValueItems, which passes change notices on to the owner column. When no item matches, lookups
 * ask the column's DropDown if it translates values, and they append any pair found to the list.
 * LayoutItems computes the radio layout, and both painting and hit testing use it, so clicks land
 * on the items as drawn. Image display values are saved as an index into the frame's image
 * collection and are restored when items are attached.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Localization;
using System.Drawing.Imaging;
using C1.Win.GaldaTia.Util;

namespace C1.Win.GaldaTia
{
	#region ValueItems

	[TypeConverter(typeof(GenericTypeConverter))]
	[Editor(typeof(ValueItemsUITypeEditor), typeof(UITypeEditor))]
	public class ValueItems
	{
		/// <summary>
		/// Supplies the DropDown used by lookups, the frame used for drawing and the change
		/// notifications. It is null for instances made by the parameterless constructor, such as
		/// Clone results, until AttachToColumn runs.
		/// </summary>
		internal C1DataColumn OwnerColumn;
		private bool m_annotatePicture;
		private bool m_bCycleOnClick;
		private PresentationEnum m_presentation;
		private bool m_bTranslate;
		private bool m_bValidate;
		private ValueItemCollection m_collValues;
		/// <summary>
		/// Index into m_collValues that is used when a value has no matching item; -1 means there
		/// is no default.
		/// </summary>
		private int m_nDefaultItem = -1;
		/// <summary>
		/// -1 means no limit; see LimitToMaxComboItems.
		/// </summary>
		private int m_intMaxComboItems = -1;

		#region ctors
		private const AlignVertEnum DefaultRBAlignX = AlignVertEnum.Center;

		internal ValueItems()
		{
			// The collection gets this instance as owner, so items added later through Add get
			// their Owner set.
			this.m_collValues = new ValueItemCollection(this);
		}

		internal ValueItems( C1DataColumn ownerCol)
		{
			this.m_collValues = new ValueItemCollection(this);
			this.OwnerColumn = ownerCol;
		}
		#endregion

		#region public

		/// <summary>
		/// Returns a string containing Value/DisplayValue pairs
		/// </summary>
		/// <returns>A string containing Value/DisplayValue pairs</returns>
		public override string ToString()
		{
			// Returns only the name of the Presentation value, for example "RadioButton".
			return (this.m_presentation.ToString());
		}

		/// <summary>
		/// AttachOwner on each item reads OwnerColumn.frame, so the column must already belong to a
		/// frame. Items with a stored image index get their image back from the frame here.
		/// </summary>
		internal void AttachToColumn(C1DataColumn col)
		{
			OwnerColumn = col;
			m_collValues.SetOwner(this);
			// Reapplying the current presentation shows the filter dropdown for combo
			// presentations. For other presentations the old and new values are equal, so nothing
			// is hidden.
			_SetPresentation(m_presentation);
		}

		/// <summary>
		/// A copy with its own item list (items are copied too), not attached to any column.
		/// </summary>
		internal ValueItems Clone()
		{
			// The copy has no OwnerColumn, so it must be attached before anything that reaches the
			// column, such as the Presentation or Translate setters or a DropDown lookup.
			ValueItems copy = new ValueItems();
			copy.CopySettingsFrom(this);
			return copy;
		}

		/// <summary>
		/// Takes over the settings and a copy of the items of another ValueItems; the owner column
		/// stays.
		/// </summary>
		internal void CopySettingsFrom(ValueItems other)
		{
			// Fields are assigned directly rather than through the setters, so no change
			// notification or filter dropdown update happens here.
			m_annotatePicture = other.m_annotatePicture;
			m_bCycleOnClick = other.m_bCycleOnClick;
			m_presentation = other.m_presentation;
			m_bTranslate = other.m_bTranslate;
			m_bValidate = other.m_bValidate;
			m_nDefaultItem = other.m_nDefaultItem;
			m_intMaxComboItems = other.m_intMaxComboItems;
			// The list is rebuilt with new ValueItem objects holding the same Value and
			// DisplayValue references, so an image display value is shared with the source item.
			m_collValues.Clear();
			foreach (ValueItem item in other.m_collValues)
				m_collValues.Add(new ValueItem(item.Value, item.DisplayValue));
		}

		internal void Invalidate()
		{
			// Unlike _OnChanged, this is a no-op for a detached instance.
			if ( this.OwnerColumn != null ) 
				this.OwnerColumn.OnColumnChanged();
		}

		internal bool IsComboPresentation()
		{	 
			return this.m_presentation == PresentationEnum.ComboBox ||
				this.m_presentation == PresentationEnum.SortedComboBox;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string getValue( string dispValue )
		{
			// Reverse lookup from display text to raw value. The first item whose
			// DisplayValue.ToString() equals dispValue exactly, case included, wins. An image
			// display value is compared through its ToString text.
			foreach ( ValueItem vi in this.m_collValues ) 
			{
				if ( vi.DisplayValue != null && vi.DisplayValue.ToString() == dispValue )
					return vi.Value;
			}
			
			// Reached only when no item matched, and OwnerColumn must then be non-null. A
			// non-empty answer from the DropDown is cached as a new item in the column's
			// ValueItems, so the next lookup finds it in the loop. An empty answer means not
			// found, and the input comes back unchanged.
			if ( this.OwnerColumn.DropDown != null && this.OwnerColumn.DropDown.ValueTranslate )
			{
				string val = this.OwnerColumn.DropDown.GetValueFromText( dispValue );
				if ( val.Length > 0 )
				{
					ValueItem valItem = new ValueItem(val, dispValue);
					this.OwnerColumn.ValueItems.Values.Add(valItem);
					return val;
				}
			}

			return dispValue;
		}

		/// <summary>
		/// Same search as getValue, but it reports whether a translation was found. On false, value
		/// is dispValue itself.
		/// </summary>
		internal bool TryGetValueFromDisplay( string dispValue, out string value )
		{
			foreach ( ValueItem vi in this.m_collValues ) 
			{
				if ( vi.DisplayValue != null && vi.DisplayValue.ToString() == dispValue )
				{
					value = vi.Value;
					return true;
				}
			}
			
			if ( this.OwnerColumn.DropDown != null && this.OwnerColumn.DropDown.ValueTranslate )
			{
				string val = this.OwnerColumn.DropDown.GetValueFromText( dispValue );
				if ( val.Length > 0 )
				{
					ValueItem valItem = new ValueItem(val, dispValue);
					this.OwnerColumn.ValueItems.Values.Add(valItem);
					value = val;
					return true;
				}
			}

			value = dispValue;
			return false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public ValueItem TranslateValue( string Value )
		{
			// Forward lookup from raw value to item. The loop does not break, so the last match
			// wins: with ("1","A") and ("1","B"), "1" yields the "B" item.
			ValueItem vi = null; 
			foreach ( ValueItem viTest in this.m_collValues ) 
			{
				if ( viTest.Value == Value ) 
					vi = viTest;
			}

			// GetValueForText maps a raw value to display text. A non-empty result becomes a new
			// (Value, text) item in the column's list, so later calls find it directly.
			if ( vi == null && this.OwnerColumn.DropDown !=null && this.OwnerColumn.DropDown.ValueTranslate )
			{
				string val = "";
				val = this.OwnerColumn.DropDown.GetValueForText(Value);

				if ( val.Length > 0 )
				{
					vi = new ValueItem(Value, val);
					this.OwnerColumn.ValueItems.Values.Add(vi);
				}

			}

			// The indexer returns null for an index out of range, so a DefaultItem beyond Count
			// yields null rather than an exception.
			if ( vi == null && m_nDefaultItem != -1)
			{
				vi = m_collValues[ m_nDefaultItem ];
			}

			return vi;
		}

		/// <summary>
		/// Used for click cycling. A matched value moves to the following item; with items a, b, c,
		/// "b" gives c. After the last item, "c" gives a when CycleOnClick is set and null
		/// otherwise. An unmatched value gives the default item if one is set, else the first item,
		/// or null for an empty list.
		/// </summary>
		internal ValueItem GetNextItem(string Value)
		{
			ValueItem vi = null; 
			foreach ( ValueItem viTest in this.m_collValues ) 
			{
				if ( viTest.Value == Value ) 
					vi = viTest;
			}

			if ( vi == null && m_nDefaultItem != -1)
			{
				vi = m_collValues[m_nDefaultItem];
			}
			else if ( vi != null )
			{
				int index = m_collValues.IndexOf(vi);
				if ( index < m_collValues.Count - 1 )
					vi = m_collValues[index + 1];
				else 
					if ( m_bCycleOnClick )
					vi = m_collValues[0];
				else
					vi = null;
			}
			else if ( this.m_collValues.Count > 0 )
				vi = this.m_collValues[0];

			return vi;
		}


		/// <summary>
		/// Sets only Y. Center adds one pixel: with a cell top of 10, cell height 20 and box height
		/// 13, Y = 10 + 3 + 1 = 14. Any other enum value leaves Y as it was.
		/// </summary>
		private void AlignVert( ref Rectangle RB, ref Rectangle cellRect, AlignVertEnum align )
		{
			switch (align)
			{
				case AlignVertEnum.Top:
					RB.Y = cellRect.Top;
					break;
				case AlignVertEnum.Center:
					RB.Y = cellRect.Top + (cellRect.Height - RB.Height)/2 + 1;
					break;
				case AlignVertEnum.Bottom:
					RB.Y = cellRect.Bottom - RB.Height;
					break;
			}
		}
		
		/// <summary>
		/// Sets only X. Near and Far ignore pad, while General and Center both centre and then add
		/// pad. For a cell with left 0 and width 100 and a box 13 wide, X = 43 + pad.
		/// </summary>
		private void AlignHoriz( ref Rectangle RB, ref Rectangle inCellRect, AlignHorzEnum align, int pad = 0)
		{
			Rectangle cellRect = inCellRect;

			switch (align)
			{
				case AlignHorzEnum.Near:
					RB.X = cellRect.Left;
					break;
				case AlignHorzEnum.Far:
					RB.X = cellRect.Right - RB.Width;
					break;
				case AlignHorzEnum.General: // or center
				case AlignHorzEnum.Center:
					RB.X = cellRect.Left + (cellRect.Width - RB.Width) / 2 + pad;
					break;
			}

		}

		/// <summary>
		/// Enabled and pad matter only for checkboxes; bDrawBackground and bDrawImageValue matter
		/// only for the content path.
		/// </summary>
		internal void Draw( Graphics g, string Val, Rectangle rt, Style styItemCell, bool Enabled, int pad = 0, bool bDrawBackground = true, bool bDrawImageValue = false )
		{
			if ( m_presentation == PresentationEnum.RadioButton )
			{
				DrawRadioButtons( g, Val, rt, styItemCell );
			}
			else if ( m_presentation == PresentationEnum.CheckBox )
			{
				DrawCheckBox( g, Val, rt, styItemCell, Enabled, pad );
			}
			else
			{
				DrawContent( g, Val, rt, styItemCell, bDrawBackground, bDrawImageValue );
			}
		}

		/// <summary>
		/// With Translate on, the result may be an Image or null; otherwise it is the raw string.
		/// </summary>
		private object GetDisplayValue( ValueItem vi )
		{
			if ( this.Translate )
			{
					return vi.DisplayValue;
			}

			return vi.Value;
		}

		/// <summary>
		/// Calculates the bounds of each radio item and returns the offset of the whole group
		/// that results from the cell's horizontal and vertical alignment.
		/// </summary>
		internal Point LayoutItems( Graphics g, Style styItemCell, Rectangle RBRect, out List<Rectangle> bounds )
		{
			// Pre-sizing with empty rectangles lets both layout passes assign bounds[i] by index.
			bounds = new List<Rectangle>(m_collValues.Count);
			for ( int i=0; i<m_collValues.Count; i++ )
				bounds.Add(new Rectangle());
			// The number of item rows that fit: a 60-pixel rect with a 13-pixel font gives 60 / 15
			// = 4. NoWrap forces a single horizontal row, and a rect shorter than one row is
			// clamped to 1.
			int vertItems = RBRect.Height / (styItemCell.Font.Height + 2);
			if ( styItemCell.Wrap == TextWrapping.NoWrap )
				vertItems = 1;
			if ( vertItems < 1 )
				vertItems = 1;
			int rbHeight = 0;
			Rectangle rct = Rectangle.Empty;
			for ( int i=0; i<m_collValues.Count; i++ )
			{
				object itemVal = GetDisplayValue(m_collValues[i]);
				if ( itemVal == null )
					itemVal = "";

				Size valSize = Size.Empty;

				// Images use their pixel size. Empty text gets zero width but the height of "X",
				// so it still takes up a row.
				if ( itemVal is Image )
				{
					valSize.Width = (itemVal as Image).Width;
					valSize.Height = (itemVal as Image).Height;
				}
				else if ( itemVal.ToString() == "" )
				{
					SizeF textMeasured = g.MeasureString("X", styItemCell.Font);
					valSize.Width = 0;
					valSize.Height = (int) textMeasured.Height;
				}
				else
				{
					SizeF textMeasured = g.MeasureString(itemVal.ToString(), styItemCell.Font);
					valSize.Width = (int) textMeasured.Width;
					valSize.Height = (int) textMeasured.Height;
				}
				valSize.Height += 2; // allow for the rectangle that represents the center of the RB to be
									 // bigger than the font height
				valSize.Width += 1; // for right column edge
				// Horizontal mode places the items side by side. Each item is as wide as its
				// content plus 14 pixels for the radio glyph and gap that PaintRadioItems
				// reserves. In vertical mode rbHeight instead collects the widest content width.
				if ( vertItems == 1 )
				{
					rct.Width = valSize.Width + 14;
					rct.Height = valSize.Height;
					bounds[i] = rct;	// store the layout for this item
					rct.X = rct.Right;
				}
				else 
				{
					if ( valSize.Width > rbHeight )
						rbHeight = valSize.Width;
				}
			}

			// if we are doing vertical layout, recalc here and re-store the layout
			if ( vertItems != 1 )
			{
				// Vertical mode uses columns of equal width (widest content + 14) and rows of font
				// height + 1. A new column starts at Y 0 once the next slot's bottom would pass
				// RBRect.Height. With a height of 40 and a 13-pixel font, rows are 14 tall, and
				// the third item starts a new column.
				rbHeight += 14; // add offset width
				int maxBottom = 0;
				int vertHeight = styItemCell.Font.Height + 1;
				for ( int i=0; i<m_collValues.Count; i++ )
				{
					rct.Width = rbHeight;
					rct.Height = vertHeight;
					if ( rct.Bottom > maxBottom ) maxBottom = rct.Bottom;
					bounds[i] = rct;
					rct.Y += vertHeight;
					if ( rct.Bottom > RBRect.Height )
					{
						rct.Y = 0;
						rct.X += rbHeight;
					}
				}
				// This height makes rct.Bottom equal maxBottom, while rct.Right is the right edge
				// of the last column; the alignment step uses only these two edges.
				rct.Height = maxBottom - rct.Top;
			}
			else if ( bounds.Count > 0)
			{	// simpler calc when vertItems == 1		
				// The group spans from the first item's left edge to the last item's right edge
				// and is one row high.
				rct.X = bounds[0].X;
				rct.Y = bounds[0].Y;
				rct.Width = bounds[bounds.Count-1].Right - rct.X;
				rct.Height = bounds[0].Height;
			}
			// Get the overall horizontal and vertical alignments of all the items -
			// we'll use this in the value hit test to calc the proper offset for comparison
			Point AlignPoint = Point.Empty;
			// Only leftover space is distributed. For a 200-pixel-wide rect and a group right edge
			// of 120, Center gives X 40 and Far gives X 80, while Near and General give 0.
			// Vertically, Center and Bottom work the same way and Top gives 0.
			if ( rct.Right < RBRect.Width )
			{
				if ( styItemCell.HorizontalAlignment == AlignHorzEnum.Center )
				{
					AlignPoint.X = (RBRect.Width-rct.Right)/2;
				}
				else 
				{
					if ( styItemCell.HorizontalAlignment == AlignHorzEnum.Far )
						AlignPoint.X = (RBRect.Width-rct.Right);
				}
			}
			if ( rct.Bottom < RBRect.Height )
			{
				if ( styItemCell.VerticalAlignment == AlignVertEnum.Center )
				{
					AlignPoint.Y = (RBRect.Height-rct.Bottom)/2;
				}
				else if ( styItemCell.VerticalAlignment == AlignVertEnum.Bottom )
				{
					AlignPoint.Y = (RBRect.Height-rct.Bottom);
				}
			}
			return AlignPoint;
		}

		internal int PaintRadioItems( Graphics g, string Val, Rectangle rt, Style styItemCell, bool bTrackMouse )
		{
			int radioPressed = -1;
			// With no items, the value is drawn as plain text.
			if ( this.m_collValues.Count < 1 )
			{
				styItemCell.DrawTextCell(g, rt, Val);
				return radioPressed;
			}

			// limit painting to the cell rect, since we won't have the afforded protection of the grid clip region
			using ( Region saveRegion = g.Clip )
			{
				// Drawing is limited to the intersection of the current clip and the cell, and the
				// saved clip is put back after the loop.
				RectangleF tempClippingRegion = g.ClipBounds;
				tempClippingRegion.Intersect(rt);
				g.SetClip(tempClippingRegion);
				List<Rectangle> rbBounds;
				Point 	alignPoint	= LayoutItems(g, styItemCell, rt, out rbBounds );
				// TranslateValue already falls back to the default item. Items are compared by
				// reference below, so when values are duplicated only the last matching item shows
				// as checked.
				ValueItem vi = TranslateValue( Val );
				if ( vi == null && DefaultItem != -1 )
					vi = this.m_collValues[DefaultItem];

				for ( int i = 0; i < this.m_collValues.Count; i++ )
				{
					Rectangle rect = rbBounds[i];
					// Layout bounds are relative to the rect. The cell origin and alignment offset
					// are added exactly as in GetItemAt, so hit testing matches what is painted.
					rect.Y += rt.Top + alignPoint.Y;
					rect.X += rt.Left + alignPoint.X;
					ButtonState state = ButtonState.Normal;

					if ( this.m_collValues[i] == vi )
						state = ButtonState.Checked;

					Rectangle RBRect = rect;
					// The glyph is 13×13 at the item's left edge and centred in the row; a
					// 17-pixel row moves it down 2.
					RBRect.Width = 13;
					RBRect.Height = 13;
					if ( RBRect.Height < rect.Height )
						RBRect.Y += (rect.Height - RBRect.Height) / 2;
					// The mouse position is converted to the frame's client coordinates. Over the
					// glyph the state is Hot, and it becomes Pressed while the left button is
					// down.
					if ( bTrackMouse && ThemedRenderer.IsSupported )
					{
						LicenseLevel mouseState = LicenseLevel.Normal;
						Point pt = Control.MousePosition;
						Point relPt = OwnerColumn.frame.PointToClient(pt);
						if (RBRect.Contains(relPt))
						{
							mouseState = LicenseLevel.Hot;
							if (Control.MouseButtons == MouseButtons.Left)
							{
								mouseState = LicenseLevel.Pressed;
							}
						}

						CheckState checkState = CheckState.Unchecked;
						if (state == ButtonState.Checked)
							checkState = CheckState.Checked;

						OwnerColumn.frame.rendererHelper.DrawCheckBox(g, RBRect, mouseState, checkState);
					}
					else
					{
                        // The unthemed path draws a flat radio button one pixel wider than the
                        // themed box.
                        RBRect.Width += 1;
						ControlPaint.DrawRadioButton(g, RBRect, ButtonState.Flat | state);
					}

					object itemVal = this.GetDisplayValue(this.m_collValues[i]);
					if ( itemVal == null )
						itemVal = "";

					// Content goes to the right of the 14-pixel glyph area, and images are
					// stretched to fill it.
					rect.X += 14;
					rect.Width -= 14;

					if ( itemVal is Image )
					{
						g.DrawImage(itemVal as Image, rect);
					}
					else
					{
                        using (SolidBrush textBrush = new SolidBrush(styItemCell.ForeColor))
                        {
                            g.DrawString(itemVal.ToString(), styItemCell.Font, textBrush, rect);
                        }
					}
				}
				g.Clip = saveRegion;
			}
			return radioPressed;
		}

		internal void DrawRadioButtons( Graphics g, string Val, Rectangle rt, Style styItemCell )
		{
			// The cell background is rendered only while the frame's viewManager is not already
			// drawing.
			if (!OwnerColumn.frame.viewManager.IsDrawing)
				styItemCell.Render(g, rt, "");

			// apply intra-cell padding
			Margins pd = styItemCell.Padding;
			// Padding shrinks the rect on all sides: 100×20 with a padding of 2 on each side
			// becomes 96×16, moved by (2, 2).
			rt = new Rectangle(rt.X + pd.Left, rt.Y + pd.Top, rt.Width - (pd.Left + pd.Right), rt.Height - (pd.Top + pd.Bottom ));

			PaintRadioItems( g, Val, rt, styItemCell, true );
		}

		internal void DrawContent(Graphics g, string Val, Rectangle rt, Style styItemCell, bool bDrawBackground = true, bool drawImageValue = false )
		{

			object dispValue = null;
			// The order is matched item, then the default item if it lies within range, then the
			// raw value.
			ValueItem vi = TranslateValue( Val );

			if ( vi != null )
			{
				dispValue =  GetDisplayValue( vi );
			}
			else 
			{
				if ( DefaultItem != -1 && DefaultItem < this.m_collValues.Count )
				{

					vi =  m_collValues[ DefaultItem ];
					dispValue = this.GetDisplayValue(vi);
				}
				else
				{
					dispValue = Val;
				}
			}

			string str = "";
            // An image becomes the style's ForegroundImage, and text is drawn beside it only when
            // AnnotatePicture is set, in which case the raw value is used.
            if (dispValue is Image)
			{
				styItemCell.ForegroundImage = (Image)dispValue;
				if(AnnotatePicture)
					str = Val;
			}
			else if (!drawImageValue || Val != "")
			{
				// The cast requires the display value to be a string or null. When drawImageValue
				// is set and Val is empty, the text stays empty.
				str = (string)dispValue;
			}

            Styles.DrawCellFlags flags = Styles.DrawCellFlags.All;

            // When background drawing is requested and the style is plain Control colour without a
            // gradient, only border and content are drawn; every other case draws all parts.
            if ((styItemCell.BackColor == SystemColors.Control &&
                styItemCell.GradientMode == GradientModeEnum.None) & bDrawBackground)
            {
                flags = Styles.DrawCellFlags.Border | Styles.DrawCellFlags.Content;
            }

            styItemCell.DrawTextCellWithFlags(g, rt, str, flags);
		}

		internal static bool IsTrueValue(string str)
		{
			// The input must not be null. "YES" and "-1" count as true; "0", "no" and anything
			// else count as false.
			str = str.ToLower();
			return str == "true" || str == "1" || str == "yes" || str == "-1";
		}

		internal void DrawCheckBox(Graphics g, string inVal, Rectangle rt, Style styItemCell, bool bEnabled, int pad = 0)
		{
			if (!OwnerColumn.frame.viewManager.IsDrawing)
			{
                styItemCell.Render(g, rt, "");
			}

			// State text comes from the matched item's display string if it is a string, otherwise
			// from the raw value, and is upper-cased. For an item ("1","Yes"), the value "1" gives
			// "YES" and so Checked.
			ValueItem vi = TranslateValue(inVal);

			// The box size starts at the scroll-bar arrow height, capped by the cell and later by
			// the glyph image size.
			int newCBWidth = Math.Min(SystemInformation.VerticalScrollBarArrowHeight, rt.Width);
			int newCBHeight = Math.Min(SystemInformation.VerticalScrollBarArrowHeight, rt.Height);

			string tempVal;

			// get value from associated ValueItem or from column value
			if (vi != null && vi.DisplayValue is string)
				tempVal = ((string)vi.DisplayValue).ToUpper();
			else
				tempVal = inVal.ToUpper();

			CheckState checkState = CheckState.Checked;

			if (tempVal == "INDETERMINATE")
				checkState = CheckState.Indeterminate;
			else if (!IsTrueValue(tempVal))
				checkState = CheckState.Unchecked;

			Image CBImage = OwnerColumn.frame.Glyphs[GlyphType.CheckBoxChecked];
			
			if (checkState == CheckState.Unchecked)
				CBImage = OwnerColumn.frame.Glyphs[GlyphType.CheckBoxUnchecked];
			else if (checkState == CheckState.Indeterminate)
				CBImage = OwnerColumn.frame.Glyphs[GlyphType.CheckBoxIndeterminate];

			if (CBImage != null)
			{
				newCBWidth = Math.Min(CBImage.Width, newCBWidth);
				newCBHeight = Math.Min(CBImage.Height, newCBHeight);
			}
            
			// A zero dimension means nothing can be drawn. After padding and alignment, a negative
			// size also stops drawing.
			if (newCBHeight == 0 || newCBWidth == 0) 
				return;	// nothing can be rendered

			// apply intra-cell padding
			Margins pd = styItemCell.Padding;
			rt = new Rectangle(rt.X + pd.Left, rt.Y + pd.Top, rt.Width - (pd.Left + pd.Right), rt.Height - (pd.Top + pd.Bottom ));

			// bounding rect of the checkbox
			Rectangle CBRect = new Rectangle(rt.X, rt.Y, newCBWidth, newCBHeight);

			AlignVert(ref CBRect, ref rt, styItemCell.VerticalAlignment);
			AlignHoriz(ref CBRect, ref rt, styItemCell.HorizontalAlignment, pad);

			if (CBRect.Width < 0 || CBRect.Height < 0)
				return;

			if ( CBImage != null )
			{
				// draw using image
				if (styItemCell.Locked || !bEnabled)
				{
					// A locked cell or disabled grid draws a grayscale copy of the glyph, which is
					// disposed right after drawing.
					using (Image disabledCBImage = ImageExtensions.ToGrayscale(CBImage))
						g.DrawImage(disabledCBImage, CBRect);
				}
				else
				{
                    g.DrawImage(CBImage, CBRect);
                    return;
				}
			}
			else
			{
				// Draw using ControlPaint.DrawCheckBox
				// prepare style
				ButtonState CBStyle;

				// Indeterminate maps to Checked|Inactive, and a locked cell or disabled grid adds
				// Inactive.
				if (tempVal == "INDETERMINATE")
					CBStyle = ButtonState.Checked | ButtonState.Inactive;
				else if (!IsTrueValue(tempVal))
					CBStyle = ButtonState.Normal;
				else
					CBStyle = ButtonState.Checked;

				if (styItemCell.Locked || !bEnabled)
					CBStyle |= ButtonState.Inactive;

				if ( ThemedRenderer.IsSupported )
				{
					// draw inner rect with "mouseover" image for focused cell
					LicenseLevel cbConstraints = LicenseLevel.Normal;
					Point pt = new Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
					Point relPt = OwnerColumn.frame.PointToClient(pt);
                    // The hot area is the box inset by one pixel on each side. Disabled then
                    // overrides Hot and Pressed, and the themed helper receives checkState rather
                    // than CBStyle.
                    Rectangle rClT = new Rectangle(CBRect.Left + 1, CBRect.Top + 1, newCBWidth - 2, newCBHeight - 2);
					if (rClT.Contains(relPt))
					{
						cbConstraints = LicenseLevel.Hot;
						if (Control.MouseButtons == MouseButtons.Left)
						{
							cbConstraints = LicenseLevel.Pressed;
						}
					}

					if (styItemCell.Locked || !bEnabled)
						cbConstraints = LicenseLevel.Disabled;

					OwnerColumn.frame.rendererHelper.DrawTriStateCheckBox(g, CBRect, cbConstraints, checkState);
					return;
				}

				ControlPaint.DrawCheckBox(g, CBRect, ButtonState.Flat | CBStyle);
			}
		}

		/// <summary>
		/// Returns true for a point on any radio item or inside the checkbox; other presentations
		/// never handle the hit.
		/// </summary>
		internal bool HitTest( Point pt, Rectangle b, Graphics g, Style s, int pad = 0 )
		{
			bool handled = false;
			switch ( this.Presentation )
			{
				case PresentationEnum.RadioButton:
					handled = this.GetItemAt(pt.X, pt.Y, b, g, s) != null; 
					break;
				case PresentationEnum.CheckBox:
					handled = this.CheckBoxHitTest( pt, b, g, s, pad);
					break;
			}
			return handled;
		}

		/// <summary>
		/// The geometry mirrors DrawCheckBox. Here the size comes only from the scroll-bar arrow
		/// height and the cell rectangle taken from the style.
		/// </summary>
		internal bool CheckBoxHitTest( Point pt, Rectangle inb, Graphics g, Style s, int pad = 0 )
		{
			if ( this.Presentation == PresentationEnum.CheckBox)
			{
				// apply intra-cell padding
				Rectangle b = s.GetCellRectangle(inb);

				int newCBWidth = Math.Min( SystemInformation.VerticalScrollBarArrowHeight, b.Width);
				int newCBHeight = Math.Min( SystemInformation.VerticalScrollBarArrowHeight, b.Height);

				if (newCBHeight == 0 || newCBWidth == 0)	// irrelevant if nothing to display
					return false;
				
				Rectangle CBRect = new Rectangle(b.X, b.Y, newCBWidth, newCBHeight );	// bounding rect of the checkbox

				AlignVert(ref CBRect, ref b, s.VerticalAlignment);
				AlignHoriz(ref CBRect, ref b, s.HorizontalAlignment, pad);

				// return true when hit
				if ( CBRect.Contains(pt) )
					return true;
			}
			return false;
		}
		/// <summary>
		/// Finds the radio item at the specified point.
		/// </summary>
		/// <returns>The ValueItem that was hit, or null if none.</returns>
		internal ValueItem GetItemAt( int x, int y, Rectangle b, Graphics g, Style s )
		{
			ValueItem hitItem = null;
			List<Rectangle> bounds;
			// This uses the same layout and offset arithmetic as PaintRadioItems. The first
			// rectangle containing the point wins.
			Point alignPoint = this.LayoutItems(g, s, b, out bounds);

			// hit test the individual elements
			for ( int i = 0; i < this.m_collValues.Count; i++ )
			{
				Rectangle rect = bounds[i];
				rect.Y += b.Top + alignPoint.Y;
				rect.X += b.Left + alignPoint.X;

				if ( rect.Contains(x, y) )
				{
					hitItem = this.m_collValues[i];
					break;
				}
			}

			return hitItem;
		}
		#endregion

		#region internal
		private void _OnChanged()
		{
			// OwnerColumn must be non-null here, unlike in Invalidate.
			OwnerColumn.OnColumnChanged();
		}

		#endregion
		#region XML Serialization Properties

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("ValueItems.AnnotatePicture", "True to display both value and display value.")]
		public bool AnnotatePicture
		{
			get
			{
				return m_annotatePicture;
			}
			set
			{
				// Notification happens only on an actual change.
				if (m_annotatePicture != value)
				{
                    m_annotatePicture = value;
					_OnChanged();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("ValueItems.CycleOnClick", "Sets or retrieves whether user can cycle through values by clicking on a cell in the column.")]
		public bool CycleOnClick
		{
			get
			{
				return this.m_bCycleOnClick;
			}
			set
			{
				// This is read by GetNextItem, and setting it raises no change notification.
				this.m_bCycleOnClick = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(-1)]
		[C1Description("ValueItems.DefaultItem", "Sets or retrieves the index of default ValueItem or -1 if no default.")]
		public int DefaultItem
		{
			get
			{
				return this.m_nDefaultItem;
			}
			set
			{
                if (m_nDefaultItem != value)
                {
                    // Only the upper bound is checked, and only once the column belongs to a
                    // frame. A value set before the items exist, as during loading, is accepted.
                    if (OwnerColumn != null && OwnerColumn.frame != null && value > m_collValues.Count - 1)
                    {
                        throw new ArgumentOutOfRangeException(Strings.InvalidArgument);
                    }
                    m_nDefaultItem = value;
                    _OnChanged();
                }
			}
		}

		[XmlAttribute]
		[DefaultValue(-1)]
		[C1Description("ValueItems.MaxComboItems", "Sets or retrieves the maximum number of visible rows displayed in a dropdown combobox.")]
		public int MaxComboItems
		{
			get
			{
				return m_intMaxComboItems;
			}
			set
			{
				m_intMaxComboItems = value;
			}
		}

		internal int LimitToMaxComboItems( int nCount )
		{
			// A count of 20 with MaxComboItems 8 gives 8. A negative MaxComboItems returns the
			// count unchanged, and 0 gives 0.
			if ( MaxComboItems < 0 )
				return nCount;
			// set the return drop down list height to the lower of either the collection size or the limiting, MaxComboItems
			return Math.Min( nCount, MaxComboItems );
		}

		/// <summary>
		/// Entering a combo presentation shows the column's filter dropdown, and leaving one hides
		/// it; other changes leave it alone. OwnerColumn must be set.
		/// </summary>
		private void _SetPresentation( PresentationEnum p )
		{
			PresentationEnum oldPRes = m_presentation;
			m_presentation = p;
			if ( m_presentation == PresentationEnum.ComboBox || m_presentation == PresentationEnum.SortedComboBox )
			{
				OwnerColumn.SetFilterDropdownVisible(true);
			}
			else
			{
				if ( oldPRes == PresentationEnum.ComboBox || oldPRes == PresentationEnum.SortedComboBox )
					OwnerColumn.SetFilterDropdownVisible(false);
			}
		}
		[XmlAttribute]
		[DefaultValue(PresentationEnum.Normal)]
		[C1Description("ValueItems.Presentation", "Sets or retrieves how ValueItems are displayed.")]
		public PresentationEnum Presentation
		{
			get
			{
				return m_presentation;
			}
			set
			{
                if (m_presentation != value)
                {
                    // The presentation is applied before the column is notified.
                    _SetPresentation(value);
                    _OnChanged();
                }
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("ValueItems.Translate", "Sets or retrieves whether or not data values in the column are translated using ValueItems.")]
		public bool Translate
		{
			get
			{
				return m_bTranslate;
			}
			set
			{
                if (m_bTranslate != value)
                {
                    m_bTranslate = value;
                    // The column's filter object is dropped whenever translation toggles, which
                    // requires an owner column.
                    OwnerColumn.filterImpl = null;
                    _OnChanged();
                }
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("ValueItems.Validate", "Sets or retrieves whether input values are validated using the ValueItemCollection.")]
		public bool Validate
		{
			get
			{
				return m_bValidate;
			}
			set
			{
				// This is stored only, with no change notification.
				m_bValidate = value;
			}
		}

		#endregion
		#region Non-serializable
		/// <summary>
		/// Sets or retrieves the ValueList in the ValueItems.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[C1Description("ValueItems.Values", "Returns a collection of Value/DisplayValue pairs.")]
		public ValueItemCollection Values
		{
			get
			{
				return m_collValues;
			}
			set
			{
				// The collection is swapped as is; its Owner and its items' owners are only
				// relinked by AttachToColumn through SetOwner.
				m_collValues = value;
			}
		}
		#endregion
		#region Converter property shadow
		/// <summary>
		/// The designer serializes the items through this property, which uses the same backing
		/// field as Values, as content with ValueItem elements.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[CollectionElementType(typeof(ValueItem))]
		[TypeSerialization(TypeSerialization.FullName)]
		protected ValueItemCollection internalValues
		{
			get
			{
				return m_collValues;
			}
			set
			{
				m_collValues = value;
			}
		}
		#endregion
	}
	#endregion

	#region ValueItemCollection
	[Editor(typeof(ValueItemCollectionUITypeEditor), typeof(UITypeEditor))]
	public class ValueItemCollection : System.Collections.CollectionBase
	{
        /// <summary>
		/// Initialize a new instance of the ValueItemCollection class.
		/// </summary>
		public ValueItemCollection()
		{
		}

		/// <summary>
		/// Each item added through Add or OnInsert gets this as its Owner.
		/// </summary>
		internal ValueItems Owner;


		internal ValueItemCollection(ValueItems vis)
		{
			Owner = vis;
		}

		internal void SetOwner(ValueItems vis)
		{
			// AttachOwner needs the owner's column and frame, and it restores image display values
			// from their stored index.
			Owner = vis;
			foreach ( object val in this )
			{
				((ValueItem)val).AttachOwner(Owner);
			}
		}

		/// <summary>
		/// Gets or sets the ValueItem at the specified index.
		/// </summary>
		public ValueItem this[int index]
		{
			get
			{
                // An index out of range returns null instead of throwing, which the DefaultItem
                // lookups rely on.
                if ((index < 0) || (index > InnerList.Count - 1))
                {
                    return null;
                }
				return (ValueItem)(InnerList[index]);
			}
			set
			{
				InnerList[index] = value;
			}
		}

		/// <summary>
		/// Adds a "ValueItem" to the ValueItemCollection.
		/// </summary>
		/// <param name="vi"></param>
		public int Add(ValueItem vi)
		{
			// Add writes to InnerList directly, so the CollectionBase insert hooks do not run and
			// the owner is set here instead.
			vi.Owner = this.Owner;
			return(InnerList.Add(vi));
		}

		/// <summary>
		/// This runs for insertions made through CollectionBase's IList members.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			((ValueItem)value).Owner = this.Owner;
		}

		/// <summary>
		/// Inserts a ValueItem into the ValueItemCollection at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="vi"></param>
		public void Insert(int index, ValueItem vi)
		{
			// Going straight to InnerList skips OnInsert, so Owner is not assigned here.
			InnerList.Insert(index, vi);
		}

		/// <summary>
		/// Returns the index of the specified ValueItem.
		/// </summary>
		/// <param name="vi"></param>
		public int IndexOf(ValueItem vi)
		{
			return(InnerList.IndexOf(vi));
		}
	}
	#endregion

	#region ValueItem
	/// <summary>
	/// ValueItem for combo and radio buttons.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ValueItem
	{
		/// <summary>
		/// Receives Invalidate calls when Value or DisplayValue changes.
		/// </summary>
		internal ValueItems Owner;
		private string m_val;
		private object m_disp;
		/// <summary>
		/// Index of the image display value in the frame's imageCollection, kept for serialization.
		/// 0 means nothing is restored in AttachOwner.
		/// </summary>
		private int m_nImgIdx;

		private void OnChanged()
		{
			if (Owner != null)
				Owner.Invalidate();
		}

		public ValueItem()
		{
			Value = "";
			this.m_disp = "";
		}

		public ValueItem(string value, object displayValue)
		{
			// Value goes through its setter, which notifies only if an owner is already set.
			Value = value;
			this.m_disp = displayValue;
		}

		internal void AttachOwner(ValueItems vis)
		{
			this.Owner = vis;
			// This needs Owner.OwnerColumn and its frame to be non-null.
			BaseGrid.Frame grid = Owner.OwnerColumn.frame;
			if ( this.m_nImgIdx != 0 )
			{
				// recover the image
				this.m_disp = grid.imageCollection[this.m_nImgIdx];
			}
		}

		public override string ToString()
		{
			// The result is, for example, "1 (Yes)", or just the value when there is no display
			// value.
			string text = this.Value;
			if ( this.m_disp != null )
				text += " (" + this.m_disp.ToString() + ")";
			return(text);
		}

		/// <summary>
		/// Sets or retrieves the unformatted value of this ValueItem.
		/// </summary>
		[XmlAttribute]
		[C1Description("ValueItem.Value", "Sets or retrieves the raw (untranslated) value of this item.")]
		public string Value
		{
			get
			{
				return(m_val);
			}
			set
			{
                if (m_val != value)
                {
                    m_val = value;
                    OnChanged();
                }
			}
		}

		/// <summary>
		/// Sets or retrieves the formatted value (what is displayed) of this ValueItem.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), TypeConverter(typeof(BitmapTypeConverter)), Editor(typeof(ImageEditor), typeof(UITypeEditor))]
		[C1Description("ValueItem.DisplayValue", "Sets or retrieves the formatted (display) value of this item.")]
		public object DisplayValue
		{
			get
			{
                return m_disp;
			}
			set
			{
                // On object, != compares references, so assigning an equal but distinct string
                // still counts as a change.
                if (m_disp != value)
                {
                    m_disp = value;
                    OnChanged();
                }
			}
		}

		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		protected int ImgIdx
        {
			get
			{
				// This is recomputed on every read from the current display image. A non-image
				// gives 0, while an image needs the owner column's frame to look up its index.
				m_nImgIdx = 0;
				System.Drawing.Image tempImg = m_disp as System.Drawing.Image;
				if ( tempImg != null )
				{
					m_nImgIdx = this.Owner.OwnerColumn.frame.imageCollection.IndexOfImage(tempImg);
				}
				return m_nImgIdx;
			}
			set
			{
				m_nImgIdx = value;
			}
		}

		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue("")]
		protected string dispVal
		{
			get
			{
				// Only string display values are written here; images come out as "" and are saved
				// through ImgIdx. The setter stores the value without notifying.
				if ( this.m_disp != null && this.m_disp.GetType() == typeof(string) )
					return this.m_disp.ToString();

				return "";
			}
			set
			{
				this.m_disp = value;
			}
		}
	}
	#endregion
}
