/*
 * Exposes a grid style's border as an editable type, side widths and color. Each change is stored
 * back into the owning GridStyle's Border attribute, and BorderChangeNotified is raised only when
 * a setter actually changes something. Reads go through GetCurrentStyle, which caches the
 * BorderBase fetched from the style until ReplaceBorder clears that cache. A type change, or a
 * width or color change on a style with no local border, builds a new BorderBase subclass through
 * ReplaceBorder and stores it with SetAttribute; width and color changes on a local border edit
 * the cached object in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using C1.Win.GaldaTia.Styles;
using System.Drawing.Printing;
using C1.Win.GaldaTia.Localization;
namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Class used to set and get cell's border properties.
	/// </summary>
	[TypeConverter(typeof(GenericTypeConverter))]
	public class GridBorders
	{
		/// <summary>
		/// Builds a new instance for the given style instead of using this one, then writes a
		/// border rebuilt from that style's current type, margins and color back into the style.
		/// </summary>
		internal GridBorders Create(GridStyle style)
		{
			GridBorders result = new GridBorders(style);
			result.InitializeBorder();
			return result;
		}

		internal GridBorders(GridStyle style)
			: base()
		{
			this.style = style;
		}

		/// <summary>
		/// Add and remove use a compare-and-swap loop: the new delegate is stored only if the field
		/// still holds the value that was read, otherwise the loop retries, so concurrent
		/// subscriptions are not lost.
		/// </summary>
		internal event ValueChangedHandler BorderChangeNotified
		{
			add
			{
				ValueChangedHandler eventHandler = this.BorderChanged;
				ValueChangedHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					ValueChangedHandler value2 = (ValueChangedHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange<ValueChangedHandler>(ref this.BorderChanged, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
			remove
			{
				ValueChangedHandler eventHandler = this.BorderChanged;
				ValueChangedHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					ValueChangedHandler value2 = (ValueChangedHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange<ValueChangedHandler>(ref this.BorderChanged, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
		}

		private void RaiseBorderChanged()
		{
			if (this.BorderChanged != null)
			{
				this.BorderChanged(this, new EventArgs());
			}
		}

		private void InitializeBorder()
		{
			BorderBase borderData = this.GetCurrentStyle();
			this.SetBorderType(borderData, borderData.BorderType);
		}

		/// <summary>
		/// These three setters each keep two settings of the current border and replace the third.
		/// </summary>
		private void SetBorderType(BorderBase border, BorderTypeEnum borderType)
		{
			this.ReplaceBorder(borderType, border.GetMargins(), border.GetColor());
		}

		private void SetBorderMargins(Margins margins)
		{
			BorderBase borderData = this.GetCurrentStyle();
			this.ReplaceBorder(borderData.BorderType, margins, borderData.GetColor());
		}

		private void SetBorderColor(Color color)
		{
			BorderBase borderData = this.GetCurrentStyle();
			this.ReplaceBorder(borderData.BorderType, borderData.GetMargins(), color);
		}

		/// <summary>
		/// Clearing the cache first makes the next GetCurrentStyle read back the object stored
		/// here. Only Flat, RaisedBevel and InsetBevel receive the margins and color; the other
		/// types use their own defaults, None gets a plain BorderBase, and a value matching no case
		/// stores null.
		/// </summary>
		private void ReplaceBorder(BorderTypeEnum borderType, Margins margins, Color color)
		{
			this.border = null;
			BorderBase borderData = null;
			switch (borderType)
			{
			case BorderTypeEnum.None:
				borderData = new BorderBase();
				break;
			case BorderTypeEnum.Flat:
				borderData = new FlatBorder(color, margins.Left, margins.Right, margins.Top, margins.Bottom);
				break;
			case BorderTypeEnum.Raised:
				borderData = new RaisedBorder();
				break;
			case BorderTypeEnum.Inset:
				borderData = new InsetBorder();
				break;
			case BorderTypeEnum.Groove:
				borderData = new GrooveBorder();
				break;
			case BorderTypeEnum.Fillet:
				borderData = new FilletBorder();
				break;
			case BorderTypeEnum.RaisedBevel:
				borderData = new RaisedBevelBorder(color, margins.Left, margins.Right, margins.Top, margins.Bottom);
				break;
			case BorderTypeEnum.InsetBevel:
				borderData = new InsetBevelBorder(color, margins.Left, margins.Right, margins.Top, margins.Bottom);
				break;
			}
			this.style.SetAttribute(AttributeFlags.Border, borderData);
		}

		/// <summary>
		/// Draws nothing when the style yields no border.
		/// </summary>
		internal void Draw(Graphics graphics, Rectangle bounds)
		{
			BorderBase border = this.GetCurrentStyle();
			if (border != null)
			{
				border.DrawBorder(graphics, bounds);
			}
		}

		/// <summary>
		/// Fetches the Border attribute once and reuses it until ReplaceBorder clears the cache.
		/// </summary>
		internal BorderBase GetCurrentStyle()
		{
			if (this.border == null)
			{
				this.border = (BorderBase)this.style.GetAttribute(AttributeFlags.Border);
			}
			return this.border;
		}

		private bool HasLocalBorder
		{
			get
			{
				return this.style.HasLocalAttribute(AttributeFlags.Border);
			}
		}

		/// <summary>
		/// With nothing cached, InitializeBorder stores a rebuilt border on the style and clears
		/// the cache again, so the final call returns that new object.
		/// </summary>
		private BorderBase EnsureBorder()
		{
			if (this.border == null)
			{
				this.InitializeBorder();
			}
			return this.GetCurrentStyle();
		}

		/// <summary>
		/// Gets or sets the border style.
		/// </summary>
		[C1Description("Style.BorderType", "Sets or retrieves the type of border.")]
		public BorderTypeEnum BorderType
		{
			get
			{
				return this.GetCurrentStyle().BorderType;
			}
			// Keeps the current margins and color; assigning the same type does nothing and raises
			// no event.
			set
			{
				BorderBase border = this.GetCurrentStyle();
				if (border.BorderType != value)
				{
					this.SetBorderType(border, value);
					this.RaiseBorderChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the left border width.
		/// </summary>
		[C1Description("Style.Left", "Sets or retrieves the width of the left border.")]
		public int Left
		{
			get
			{
				return this.GetCurrentStyle().GetMargins().Left;
			}
			// Ignored when the width is unchanged or the type is None. If the style has its own
			// border, the cached object takes the new margins in place; otherwise a new border of
			// the same type and color is stored with them. Example: changing Left from 1 to 3 on a
			// Flat border leaves it Flat with Left 3 and the other sides as they were read.
			set
			{
				BorderBase border = this.EnsureBorder();
				Margins size = border.GetMargins();
				if (size.Left != value && border.BorderType != BorderTypeEnum.None)
				{
					size.Left = value;
					if (this.HasLocalBorder)
					{
						this.GetCurrentStyle().SetMargins(size);
					}
					else
					{
						this.SetBorderMargins(size);
					}
					this.RaiseBorderChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the right border width.
		/// </summary>
		[C1Description("Style.Right", "Sets or retrieves the width of the right border.")]
		public int Right
		{
			get
			{
				return this.GetCurrentStyle().GetMargins().Right;
			}
			// Same rules as Left, applied to the right side.
			set
			{
				BorderBase border = this.EnsureBorder();
				Margins size = border.GetMargins();
				if (size.Right != value && border.BorderType != BorderTypeEnum.None)
				{
					size.Right = value;
					if (this.HasLocalBorder)
					{
						this.GetCurrentStyle().SetMargins(size);
					}
					else
					{
						this.SetBorderMargins(size);
					}
					this.RaiseBorderChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the top border width.
		/// </summary>
		[C1Description("Style.Top", "Sets or retrieves the width of the top border.")]
		public int Top
		{
			get
			{
				return this.GetCurrentStyle().GetMargins().Top;
			}
			// Same rules as Left, applied to the top side.
			set
			{
				BorderBase border = this.EnsureBorder();
				Margins size = border.GetMargins();
				if (size.Top != value && border.BorderType != BorderTypeEnum.None)
				{
					size.Top = value;
					if (this.HasLocalBorder)
					{
						this.GetCurrentStyle().SetMargins(size);
					}
					else
					{
						this.SetBorderMargins(size);
					}
					this.RaiseBorderChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the bottom border width.
		/// </summary>
		[C1Description("Style.Bottom", "Sets or retrieves the width of the bottom border.")]
		public int Bottom
		{
			get
			{
				return this.GetCurrentStyle().GetMargins().Bottom;
			}
			// Same rules as Left, applied to the bottom side.
			set
			{
				BorderBase border = this.EnsureBorder();
				Margins size = border.GetMargins();
				if (size.Bottom != value && border.BorderType != BorderTypeEnum.None)
				{
					size.Bottom = value;
					if (this.HasLocalBorder)
					{
						this.GetCurrentStyle().SetMargins(size);
					}
					else
					{
						this.SetBorderMargins(size);
					}
					this.RaiseBorderChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the border.
		/// </summary>
		[C1Description("Style.Color", "Sets or retrieves the color of the border.")]
		public Color Color
		{
			get
			{
				return this.GetCurrentStyle().GetColor();
			}
			// Runs for a None border too; without a local border, ReplaceBorder then builds a
			// plain BorderBase that is not given the color.
			set
			{
				BorderBase border = this.EnsureBorder();
				if (border.GetColor() != value)
				{
					if (this.HasLocalBorder)
					{
						border.SetColor(value);
					}
					else
					{
						this.SetBorderColor(value);
					}
					this.RaiseBorderChanged();
				}
			}
		}

		private GridStyle style;

		/// <summary>
		/// Cached Border attribute; null means it must be fetched again.
		/// </summary>
		private BorderBase border;

		private ValueChangedHandler BorderChanged;
	}
}
