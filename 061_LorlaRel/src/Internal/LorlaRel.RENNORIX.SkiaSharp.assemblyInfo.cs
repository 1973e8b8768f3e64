using System;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.SkiaSharp;

#region Internal
#region Class Internal.T_FontSkia
namespace Internal
{
	class T_FontSkia : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{

		/// <summary>
		///   Memory font.
		/// </summary>
		public SkiaSharp.SKFont Font ;
		/// <summary>
		///   Memory cached canvas paint.
		/// </summary>
		public SkiaSharp.SKPaint Paint ;
		/// <summary>
		///   Face.
		/// </summary>
		string FName ;
		/// <summary>
		///   Size.
		/// </summary>
		int FSize ;
		/// <summary>
		///   Style.
		/// </summary>
		LorlaRel.RENNORIX.DRAROVEL_FontStyle FStyle ;
		/// <summary>
		///   Color.
		/// </summary>
		LorlaRel.RENNORIX.DRAROVEL_Color FColor ;
		/// <summary>
		///   True if any value changed since the last synchronization.
		/// </summary>
		bool FChanged ;

		/// <summary>
		///   Change face value.
		/// </summary>
		/// <param name="_value">
		///   new value
		/// </param>
		protected internal void setName(string _value)
		{
			if (FName != _value)
			{
				FName = _value;
				FChanged = true;
			}
		}

		/// <summary>
		///   Change font size value.
		/// </summary>
		/// <param name="_value">
		///   new value
		/// </param>
		protected internal void setSize(int _value)
		{
			if (FSize != _value)
			{
				FSize = _value;
				FChanged = true;
			}
		}

		/// <summary>
		///   Change font style value.
		/// </summary>
		/// <param name="_value">
		///   new value
		/// </param>
		protected internal void setStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle _value)
		{
			if (FStyle != _value)
			{
				FStyle = _value;
				FChanged = true;
			}
		}

		/// <summary>
		///   Change font color value.
		/// </summary>
		/// <param name="_value">
		///   new value
		/// </param>
		protected internal void setColor(LorlaRel.RENNORIX.DRAROVEL_Color _value)
		{
			if (FColor != _value)
			{
				FColor = _value;
				FChanged = true;
			}
		}
		#region private
		#region public

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			object lo_font = Font;
			LorlaRel.RTL.__Global.FreeObject(ref lo_font);
			Font = (SkiaSharp.SKFont)(lo_font);

			base.doDestroy();
		}


		/// <summary>
		///   Internal representation of the font class.
		/// </summary>
		public T_FontSkia()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			string l0 = "Arial";
			FName = l0;
			FSize = 9;
			LorlaRel.RENNORIX.DRAROVEL_FontStyle laValue;
			laValue = default(LorlaRel.RENNORIX.DRAROVEL_FontStyle);
			FStyle = laValue;

            Font = new SkiaSharp.SKFont();
            Font.Typeface = SkiaSharp.SKTypeface.FromFamilyName(FName, SkiaSharp.SKFontStyle.Normal);
            Font.Size = 13.0f;

            Paint = new SkiaSharp.SKPaint(Font);
            Paint.IsAntialias = true;
            Paint.Style = SkiaSharp.SKPaintStyle.Fill;
            Paint.Color = new SkiaSharp.SKColor((byte)255, (byte)255, (byte)255);
            FChanged = false;
		}

		public SkiaSharp.HarfBuzz.SKShaper GetShaper()
		{
			if (LorlaRel.RENNORIX.SkiaSharp.__Global.oDictionary == null)
				LorlaRel.RENNORIX.SkiaSharp.__Global.oDictionary = new LorlaRel.RTL.TDictionary<nint, SkiaSharp.HarfBuzz.SKShaper>();

			SkiaSharp.HarfBuzz.SKShaper shaper;
			if( !LorlaRel.RENNORIX.SkiaSharp.__Global.oDictionary.TryGetValue( (nint)(Paint.Typeface.Handle), out shaper ))
			{
				shaper = new SkiaSharp.HarfBuzz.SKShaper(Paint.Typeface);
				LorlaRel.RENNORIX.SkiaSharp.__Global.oDictionary.Add( (nint)(Paint.Typeface.Handle), shaper );
			}

			return shaper;
			
		}

		/// <summary>
		///   Synchronizes memory font with current font values.
		/// </summary>
		/// <param name="_renderer">
		///   renderer
		/// </param>
		/// <param name="_canvas">
		///   canvas API wrapper
		/// </param>
		public void Sync(LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _renderer, LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas)
		{
			T_FontSkia i = this;
			if (!FChanged)
				return;

			  Font.Typeface = SkiaSharp.SKTypeface.FromFamilyName(i.fget_Name(), SkiaSharp.SKFontStyle.Normal);
			  if ((i.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) != 0 && (i.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) != 0)
			  {
					  Font.Typeface = SkiaSharp.SKTypeface.FromFamilyName(i.fget_Name(), SkiaSharp.SKFontStyle.BoldItalic);
			  }
			  else
			  if ((i.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) != 0)
			  {
					  Font.Typeface = SkiaSharp.SKTypeface.FromFamilyName(i.fget_Name(), SkiaSharp.SKFontStyle.Bold);
			  }
			  else
			  if ((i.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) != 0)
			  {
					  Font.Typeface = SkiaSharp.SKTypeface.FromFamilyName(i.fget_Name(), SkiaSharp.SKFontStyle.Italic);
			  }
			Font.Size = (float)i.Size;
				object lo = Paint;
				LorlaRel.RTL.__Global.FreeObject(ref lo);
				Paint = (SkiaSharp.SKPaint)lo;
				Paint = new SkiaSharp.SKPaint(Font);
				Paint.IsAntialias = true;
				Paint.Style = SkiaSharp.SKPaintStyle.Fill;
				Paint.Color = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor(i.FColor);
			Paint.TextSize = (float)i.Size;
			Paint.TextEncoding = SkiaSharp.SKTextEncoding.Utf16;

			FChanged = false;
		}

		/// <summary>
		///   Synchronizes memory font with current font values.
		/// </summary>
		/// <param name="_renderer">
		///   renderer
		/// </param>
		/// <param name="_canvas">
		///   canvas API wrapper
		/// </param>
		/// <param name="_char">
		///   wchar to sync for
		/// </param>
		public void SyncChar(LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _renderer, LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas, char _char)
		
		{
			T_FontSkia i = this;
			SkiaSharp.SKTypeface typeface;

			SkiaSharp.SKFontStyle style = SkiaSharp.SKFontStyle.Normal;

			if ((i.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) != 0 && (i.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) != 0)
			{
				style = SkiaSharp.SKFontStyle.BoldItalic;
			}
			else
			if ((i.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) != 0)
			{
				style = SkiaSharp.SKFontStyle.Bold;
			}
			else
			if ((i.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) != 0)
			{
				style = SkiaSharp.SKFontStyle.Italic;
			}

			typeface = SkiaSharp.SKFontManager.Default.MatchCharacter( i.fget_Name(), style, null, 
				(int)_char );

			if( typeface != null && typeface != Font.Typeface ) 
				Font.Typeface = typeface;
			else if( !FChanged )
				return;

			Font.Size = (float)i.Size;
				object lo = Paint;
				LorlaRel.RTL.__Global.FreeObject(ref lo);
				Paint = (SkiaSharp.SKPaint)lo;
				Paint = new SkiaSharp.SKPaint(Font);
				Paint.IsAntialias = true;
				Paint.Style = SkiaSharp.SKPaintStyle.Fill;
				Paint.Color = LorlaRel.RENNORIX.SkiaSharp.__Global.SkiaColor(i.FColor);
			Paint.TextSize = (float)i.Size;
			Paint.TextEncoding = SkiaSharp.SKTextEncoding.Utf16;

			FChanged = false;
		}
		[System.Runtime.CompilerServices.SpecialName()]
		public string fget_Name()
		{
			return FName;
		}
		[System.Runtime.CompilerServices.SpecialName()]
		public void fset_Name(string _value)
		{
			T_FontSkia i = this;
			i.setName(_value);
		}

		/// <summary>
		///   Font size.
		/// </summary>
		public int Size
		{
			get
			{
				return FSize;
			}
			set
			{
				T_FontSkia i = this;
				i.setSize(value);
			}
		}

		/// <summary>
		///   Font style.
		/// </summary>
		public LorlaRel.RENNORIX.DRAROVEL_FontStyle Style
		{
			get
			{
				return FStyle;
			}
			set
			{
				T_FontSkia i = this;
				i.setStyle(value);
			}
		}

		/// <summary>
		///   Font color.
		/// </summary>
		public LorlaRel.RENNORIX.DRAROVEL_Color Color
		{
			get
			{
				return FColor;
			}
			set
			{
				T_FontSkia i = this;
				i.setColor(value);
			}
		}
		#endregion public
		#endregion private
	}
	#endregion Class Internal.T_FontSkia
}
#endregion Internal
