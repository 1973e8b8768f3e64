using System;
using System.Drawing;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// The look of a document object. A property left unset is taken from the owner's ambient parent
	/// style, and at the document's root from the defaults.
	/// </summary>
	public class Style
	{
		static readonly Font DefaultFont = new Font("Arial", 10f);

		Font _font;
		Color _textColor = Color.Empty;
		Color _backColor = Color.Empty;
		IImageAlign _imageAlign;
		static readonly IImageAlign DefaultImageAlign = new ImageAlign();

		/// <summary>
		/// The object whose look this style gives (an <see cref="IStyleOwner"/>).
		/// </summary>
		public object Owner { get; set; }

		public Font Font
		{
			get { return _font ?? (Parent != null ? Parent.Font : DefaultFont); }
			set { _font = value; }
		}

		public Color TextColor
		{
			get { return !_textColor.IsEmpty ? _textColor : (Parent != null ? Parent.TextColor : Color.Black); }
			set { _textColor = value; }
		}

		public Color BackColor
		{
			get { return !_backColor.IsEmpty ? _backColor : (Parent != null ? Parent.BackColor : Color.Transparent); }
			set { _backColor = value; }
		}

		/// <summary>
		/// Gets or sets how images are placed in their area.
		/// </summary>
		public IImageAlign ImageAlign
		{
			get { return _imageAlign ?? (Parent != null ? Parent.ImageAlign : DefaultImageAlign); }
			set { _imageAlign = value; }
		}

		Style Parent
		{
			get
			{
				var owner = Owner as IStyleOwner;
				return owner != null ? owner.GetAmbientParentStyle() : null;
			}
		}

		/// <summary>
		/// Resets all properties to unset.
		/// </summary>
		public void Clear()
		{
			_font = null;
			_textColor = Color.Empty;
			_backColor = Color.Empty;
			_imageAlign = null;
		}
	}
}

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A fill of an area.
	/// </summary>
	public abstract class C1Brush
	{
	}

	/// <summary>
	/// A fill of one color.
	/// </summary>
	public class C1SolidBrush : C1Brush
	{
		public C1SolidBrush(System.Drawing.Color color)
		{
			Color = color;
		}

		public System.Drawing.Color Color { get; private set; }

		public void SetColor(System.Drawing.Color color)
		{
			Color = color;
		}
	}
}
