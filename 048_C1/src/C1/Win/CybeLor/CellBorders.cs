/*
 * Exposes the border stored in a style entry's Border attribute as editable properties. The
 * current BorderBase is read from the entry on first use and then reused until the border type
 * changes. Changing the type builds a new border object of the matching class, writes it back into
 * the entry and clears the cached one. Width and color setters instead change the existing border
 * object in place. Every effective change raises BorderModified.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using C1.Win.CybeLor.Localization;
using AttributeFlags = C1.Win.GaldaTia.Styles.AttributeFlags;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Represents borders for a cell or a region of cells.
	/// </summary>
	[TypeConverter(typeof(GenericTypeConverter))]
	public class CellBorders
	{
		/// <summary>
		/// Only stores the entry; the border is not read until a member first needs it.
		/// </summary>
		internal CellBorders(StyleEntry entry)
		{
			this._entry = entry;
		}

		/// <summary>
		/// Returns a new wrapper around the given entry and stores in that entry a freshly built
		/// border of the same type, margins and color, so the new wrapper does not share the
		/// earlier border object.
		/// </summary>
		internal CellBorders CreateBorders(StyleEntry entry)
		{
			CellBorders borders = new CellBorders(entry);
			borders.ReapplyBorder();
			return borders;
		}

		StyleEntry _entry = null;
		private BorderBase _border = null;

		/// <summary>
		/// Occurs when a border setting changes.
		/// </summary>
		internal event BorderChangedHandler BorderModified;
		private void OnBorderModified()
		{
			if (BorderModified != null)
				BorderModified(this, new EventArgs());
		}
		
		/// <summary>
		/// Lazily reads the Border attribute. The cache stays valid until ReplaceBorder sets it to
		/// null, so the next call picks up the newly stored object. If the entry has no border,
		/// null comes back, and only Draw checks for that.
		/// </summary>
		internal BorderBase GetBorderStyle()
		{
			if (_border == null)
			{
				_border = (BorderBase)_entry.GetAttribute(AttributeFlags.Border);
			}
			return _border;
		}

		private void ReapplyBorder()
		{
			BorderBase border = GetBorderStyle();
			ApplyBorder(border);
		}

		private void ApplyBorder(BorderBase border)
		{
			ReplaceBorder(border.BorderType, border.GetMargins(), border.GetColor());
		}

		private void SetBorderType(BorderTypeEnum type)
		{
			BorderBase border = GetBorderStyle();
			ReplaceBorder(type, border.GetMargins(), border.GetColor());
		}

		/// <summary>
		/// Only the Flat, RaisedBevel and InsetBevel types receive the margins and color. The other
		/// types are built with parameterless constructors, so earlier widths and color are not
		/// passed on to them. A type value outside these cases stores null.
		/// </summary>
		private void ReplaceBorder(BorderTypeEnum type, Margins margins, Color color)
		{
			// Clearing the cache first makes sure that the next GetBorderStyle returns the object
			// stored below rather than the replaced one.
			_border = null;

			BorderBase border = null;
			switch (type)
			{
				case BorderTypeEnum.None:
					border = new BorderBase();
					break;
				case BorderTypeEnum.Flat:
					border = new FlatBorder(color, margins.Left, margins.Right, margins.Top, margins.Bottom);
					break;
				case BorderTypeEnum.Raised:
					border = new RaisedBorder();
					break;
				case BorderTypeEnum.Inset:
					border = new InsetBorder();
					break;
				case BorderTypeEnum.Groove:
					border = new GrooveBorder();
					break;
				case BorderTypeEnum.Fillet:
					border = new FilletBorder();
					break;
				case BorderTypeEnum.RaisedBevel:
					border = new RaisedBevelBorder(color, margins.Left, margins.Right, margins.Top, margins.Bottom);
					break;
				case BorderTypeEnum.InsetBevel:
					border = new InsetBevelBorder(color, margins.Left, margins.Right, margins.Top, margins.Bottom);
					break;
			}
			_entry.SetAttribute(AttributeFlags.Border, border);
		}

		internal void Draw(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
		{
			BorderBase border = GetBorderStyle();
			if (border != null)
			{
				border.Draw(g, bounds);
			}
		}

		#region Public interface
		/// <summary>
		/// Sets or retrieves the type of the border.
		/// </summary>
		public BorderTypeEnum BorderType
		{
			get
			{
				return GetBorderStyle().BorderType;
			}
			set
			{
				// The border is rebuilt only on a real change, and the event fires after the new
				// object is already in the entry.
				if (GetBorderStyle().BorderType != value)
				{
					SetBorderType(value);
					OnBorderModified();
				}
			}
		}
		/// <summary>
		/// Sets or retrieves the width of the left border.
		/// </summary>
		[C1Description("CellBorders.Left", "Sets or retrieves the width of the left border.")]
		public int Left
		{
			get
			{
				return GetBorderStyle().GetMargins().Left;
			}
			set
			{
				BorderBase border = GetBorderStyle();
				// The edited margins are written back through SetMargins, so the border itself
				// records the new width.
				Margins margins = border.GetMargins();
				if (margins.Left != value)
				{
					// A width change on a border of type None is ignored and raises no event. For
					// example, setting Left to 2 on a None border leaves the getter returning the
					// old value.
					if (border.BorderType != BorderTypeEnum.None)
					{
						margins.Left = value;
						GetBorderStyle().SetMargins(margins);
						OnBorderModified();
					}
				}
			}
		}

		/// <summary>
		/// Sets or retrieves the width of the right border.
		/// </summary>
		[C1Description("CellBorders.Right", "Sets or retrieves the width of the right border.")]
		public int Right
		{
			get
			{
				return GetBorderStyle().GetMargins().Right;
			}
			set
			{
				BorderBase border = GetBorderStyle();
				Margins margins = border.GetMargins();
				if (margins.Right != value)
				{
					if (border.BorderType != BorderTypeEnum.None)
					{
						margins.Right = value;
						GetBorderStyle().SetMargins(margins);
						OnBorderModified();
					}
				}
			}
		}

		/// <summary>
		/// Sets or retrieves the width of the top border.
		/// </summary>
		[C1Description("CellBorders.Top", "Sets or retrieves the width of the top border.")]
		public int Top
		{
			get
			{
				return GetBorderStyle().GetMargins().Top;
			}
			set
			{
				BorderBase border = GetBorderStyle();
				Margins margins = border.GetMargins();
				if (margins.Top != value)
				{
					if (border.BorderType != BorderTypeEnum.None)
					{
						margins.Top = value;
						GetBorderStyle().SetMargins(margins);
						OnBorderModified();
					}
				}
			}
		}

		/// <summary>
		/// Sets or retrieves the width of the bottom border.
		/// </summary>
		[C1Description("CellBorders.Bottom", "Sets or retrieves the width of the bottom border.")]
		public int Bottom
		{
			get
			{
				return GetBorderStyle().GetMargins().Bottom;
			}
			set
			{
				BorderBase border = GetBorderStyle();
				Margins margins = border.GetMargins();
				if (margins.Bottom != value)
				{
					if (border.BorderType != BorderTypeEnum.None)
					{
						margins.Bottom = value;
						GetBorderStyle().SetMargins(margins);
						OnBorderModified();
					}
				}
			}
		}

		/// <summary>
		/// Sets or retrieves the color of the border.
		/// </summary>
		[C1Description("CellBorders.Color", "Sets or retrieves the color of the border.")]
		public System.Drawing.Color Color
		{
			get
			{
				return GetBorderStyle().GetColor();
			}
			set
			{
				BorderBase border = GetBorderStyle();
				// The color is changed on the current border object without rebuilding it, and the
				// event fires only when the value actually differs.
				if (border.GetColor() != value)
				{
					border.SetColor(value);
					OnBorderModified();
				}
			}
		}
		#endregion Public interface

	}
}
