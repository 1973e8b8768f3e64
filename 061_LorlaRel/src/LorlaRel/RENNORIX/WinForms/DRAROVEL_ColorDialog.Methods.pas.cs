/*
 * Keeps one colour in step across a modal picker: a colour wheel, a brightness slider, an alpha
 * slider, a preview box, ARGB, HSL and hex text boxes, and a swatch palette that is hidden at
 * first. Execute fills the controls from a starting colour and shows the dialog, and AlphaColor
 * then reads the colour back from the preview. Each change handler rebuilds the colour from its
 * own input, writes it into the other controls and rewrites the hex text. The shared fUpdating
 * flag is set by lockUpdate and cleared by unlockUpdate. While it is set, the text-box handlers
 * ignore the TextChanged events that these code-driven writes raise. initForm, initControls and
 * doAfterInitForm build and size the layout, passing design pixel sizes through ppiFix.
 */
namespace LorlaRel.RENNORIX.WinForms {
	using System;

	using LorlaRel.RENNORIX;

	public partial class DRAROVEL_ColorDialog : DRAROVEL_ModalForm
	{
		/// <summary>
		/// The change paths store their result in the preview control, so this returns the latest
		/// colour, alpha included. The same value is exposed as AlphaColor.
		/// </summary>
		internal DRAROVEL_Color getAlphaColor()
		{
			return cpPreview.Color;
		}

		/// <summary>
		/// Call this before writing text boxes from code. Without it, each write would raise
		/// TextChanged and re-enter a text-box handler, which would recompute the colour halfway
		/// through an update.
		/// </summary>
		internal void lockUpdate()
		{
			 fUpdating = true; 
		}

		/// <summary>
		/// Each lockUpdate needs a matching call here, or the text boxes stop reacting to typing.
		/// The flag is a plain bool and does not count nesting, so the first unlock clears it.
		/// </summary>
		internal void unlockUpdate()
		{
			 fUpdating = false; 
		}

		internal bool isUpdateLocked()
		{
			 return fUpdating; 
		}

		/// <summary>
		/// Rewrites the hue, saturation and luminance boxes from the current red, green and blue
		/// text. If any of the three is not an integer from 0 to 255, nothing changes. It does not
		/// lock by itself, so callers lock first to keep the HSL boxes' handlers from running on
		/// these writes.
		/// </summary>
		internal void updateHSL()
		{
			// rgb only catches checkValue's output. The values are parsed again below.
			int rgb;
			if(!(checkValue( this.txtRed.Text, 255, out rgb ) &&
				checkValue( this.txtGreen.Text, 255, out rgb ) &&
				checkValue( this.txtBlue.Text, 255, out rgb )
			   )) return;

			// Parsing cannot fail here because all three strings passed checkValue. The byte casts
			// cannot truncate because each value is at most 255.
			byte r = (byte)LorlaRel.RTL.__Global.StrToInt( this.txtRed.Text );
			byte g = (byte)LorlaRel.RTL.__Global.StrToInt( this.txtGreen.Text );
			byte b = (byte)LorlaRel.RTL.__Global.StrToInt( this.txtBlue.Text );
			DRAROVEL_Color cl;
			cl = DRAROVEL_Color.FromRGB( r, g, b );

			double H = 0;
			double S = 0;
			double L = 0;
			cl.ToHSL( ref H, ref S, ref L );

			// The HSL components are multiplied by 360 and 100 before rounding, so a returned H of
			// 0.5 and S of 0.25 show as 180 and 25. This matches the 0..360 and 0..100 ranges that
			// the hue, saturation and luminance handlers accept.
			this.txtHue.Text = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.RoundS(360 * H)  );
			this.txtSat.Text = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.RoundS(100 * S) );
			this.txtLum.Text = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.RoundS(100 * L) );
		}

		/// <summary>
		/// Parses with TryStrToInt and accepts only integers from 0 to _max inclusive, returning
		/// the value in _ok. On any failure _ok is 0 and the result is false. With _max 255, "300"
		/// and "-1" both fail, while "0" and "255" pass.
		/// </summary>
		internal bool checkValue( string _valuestr, int _max, out int _ok )
		{
			int val = 0;
			_ok = 0;
			if( ! LorlaRel.RTL.__Global.TryStrToInt( _valuestr, out val ) )
				return false;
			if( ( val < 0 ) || ( val > _max ) )
				return false;
			_ok = val;
			return true;
		}

		/// <summary>
		/// Builds the preview colour from the alpha, red, green and blue text, then passes it on to
		/// the wheel and both sliders. It leaves the hex and HSL boxes alone, so callers refresh
		/// those afterwards.
		/// </summary>
		internal void updateFromARGB()
		{
			int a, r, g, b;
			// The && chain stops at the first invalid box, so nothing changes unless all four
			// values are integers from 0 to 255.
			if(!(checkValue( this.txtAlpha.Text, 255, out a ) &&
				checkValue( this.txtRed.Text, 255, out r ) &&
				checkValue( this.txtGreen.Text, 255, out g ) &&
				checkValue( this.txtBlue.Text, 255, out b)
			   )) return;

			this.cpPreview.Color = DRAROVEL_Color.FromARGB(
				(byte)a,
				(byte)r,
				(byte)g,
				(byte)b
			);

			double H = 0;
			double S = 0;
			double V = 0;
			// Only V of the HSV result is used, and it sets the brightness slider's position. The
			// wheel and both sliders take the colour itself. The alpha slider's position is
			// a/255.0, so an alpha of 51 gives 0.2 and 255 gives 1.0.
			this.cpPreview.Color.ToHSV(ref H, ref S, ref V );

			(this.pnlWheel as global::Internal.ColorWheel).Color = this.cpPreview.Color;
			(this.pnlBrightness as global::Internal.ColorSlider).Color = (this.pnlWheel as global::Internal.ColorWheel).Color;
			(this.pnlBrightness as global::Internal.ColorSlider).Value = V;
			(this.pnlAlpha as global::Internal.ColorSlider).Color = this.cpPreview.Color;
			(this.pnlAlpha as global::Internal.ColorSlider).Value = a / 255.0;
		}

		/// <summary>
		/// Turns the hue, saturation and luminance text into red, green and blue text, then calls
		/// updateFromARGB so the preview, wheel and sliders follow. It returns false and changes
		/// nothing when hue is outside 0..360 or either other value is outside 0..100. The wheel's
		/// HueToColor supplies a base colour for the hue. Its channels, divided by 255, are scaled
		/// by the chroma C and raised by m = L - C/2.
		/// </summary>
		internal bool updateFromHSL()
		{
			int h, s, l;
			if(!(checkValue( this.txtHue.Text, 360, out h ) &&
				checkValue( this.txtSat.Text, 100, out s ) &&
				checkValue( this.txtLum.Text, 100, out l )
			   )) return false;

			global::Internal.M7H clh = (pnlWheel as global::Internal.ColorWheel).HueToColor( 1.0 * h );

			double S = s/100.0;
			double L = l/100.0;
			// With s=100 and l=50, C = (1 - |0|) * 1 = 1 and m = 0, so the output equals the base
			// colour. With l=100, C = 0 and m = 1, so every channel becomes 255 whatever the hue.
			double C = (1 - LorlaRel.RTL.__Global.Abs(2 * L - 1)) * S;
			double m = L - C/2;

			double r = C * clh.WNMj/255.0;
			double g = C * clh.jNMM/255.0;
			double b = C * clh.KNMa/255.0;

			// Worked example: s=100 and l=25 give C=0.5 and m=0.25. A base channel of 255 then
			// yields round(255*0.75) = 191, and a base channel of 0 yields round(63.75) = 64.
			this.txtRed.Text = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.RoundS(255*(r+m)) );
			this.txtGreen.Text = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.RoundS(255*(g+m)) );
			this.txtBlue.Text = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.RoundS(255*(b+m)) );

			// The callers hold the update lock, so writing the RGB boxes above does not fire their
			// handlers. This call is what rebuilds the preview and sliders from those boxes.
			this.updateFromARGB();

			return true;
		}

		/// <summary>
		/// Replaces the palette's swatches with a fixed list of packed RGB values, added in the
		/// order written, then invalidates the control so it repaints. initControls calls it once,
		/// and the first palette radio button calls it again on each click.
		/// </summary>
		internal void fillPalette1()
		{
			(this.pnlPalette as global::Internal.ColorSelector).ClearColors();
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16761024 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16748688 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16736352 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16724016 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16711680 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15725567 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12441575 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 7057110  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 3244733  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 545180   ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12648384 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 9502608  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 6356832  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 3211056  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 65280    ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15595753 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12248243 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 7652470  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 3253076  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 27948    ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12632319 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 9474303  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 6316287  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 3158271  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 255      ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16250871 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 13421772 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 9868950  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 6513507  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 2434341  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16777152 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16777104 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16777056 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16777008 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16776960 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16707038 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16629381 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16616764 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15095053 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 10892803 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12648447 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 9502719  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 6356991  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 3211263  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 65535    ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15921399 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 13355490 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 10394312 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 7695281  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 5515151  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16761087 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16748799 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16736511 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16724223 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16711935 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16704985 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16559761 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16476746 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 14560550 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 10817301 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16777215 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 11579568 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 8421504  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 4210752  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 0        ) );
			(this.pnlPalette as global::Internal.ColorSelector).Invalidate();
		}

		/// <summary>
		/// Fills the palette with the second fixed list, using the same clear, add and invalidate
		/// sequence as fillPalette1.
		/// </summary>
		internal void fillPalette2()
		{
			(this.pnlPalette as global::Internal.ColorSelector).ClearColors();
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15595771 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 11723490 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 6734500  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 2925151  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 27948    ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15855350 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 14136792 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 14640560 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 14490743 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 9961539  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15595771 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 11783651 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 9213638  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 8935079  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 8458108  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16706530 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16495801 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16214177 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12917642 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 7995767  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15792616 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12248252 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 8113348  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 4432586  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 551084   ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16777164 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12773017 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 7915129  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 3253076  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 26679    ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16707801 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16632970 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16551257 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 14895667 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 11730944 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16777164 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 10607284 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 4306628  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 2916280  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 2438292  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15855350 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12437985 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 7645647  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 2854078  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 285325   ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16777172 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16701838 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16685353 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 14245646 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 10040324 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16183287 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12437985 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 6793679  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 1872025  ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 93273    ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16777138 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16698460 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 16616764 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 15743776 ) );
			(this.pnlPalette as global::Internal.ColorSelector).AddColor( DRAROVEL_Color.FromRGB( 12386342 ) );
			(this.pnlPalette as global::Internal.ColorSelector).Invalidate();
		}

		/// <summary>
		/// Shows or hides the swatch palette and switches the client width between iNarrowWidth and
		/// iWideWidth, keeping the height. It also flips the button's one-character caption between
		/// two symbols.
		/// </summary>
		internal void doExpandClick(System.Object _sender, System.EventArgs _event)
		{
			if (this.pnlPalette.Visible)
			{
				this.pnlPalette.Visible = false;

				// In right-to-left layout the form's right edge must stay where it is, so Left
				// moves by the width change. This reads ClientRectangle.Width before ClientSize is
				// reassigned. Example: Left 500, current width 470 and iNarrowWidth 300 give a new
				// Left of 670.
				if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
					this.Left = this.Left + (this.ClientRectangle.Width - this.iNarrowWidth);

				this.ClientSize = new System.Drawing.Size(this.iNarrowWidth, this.ClientSize.Height);

				this.btnExpand.Text = new string((char)62, 1);
			}
			else
			{
				this.pnlPalette.Visible = true;

				// This mirrors the collapse case, so the form grows toward the left. Example: Left
				// 670, current width 300 and iWideWidth 470 give a new Left of 500. The width must
				// again be read before ClientSize changes.
				if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
					this.Left = this.Left - (this.iWideWidth - this.ClientRectangle.Width);

				this.ClientSize = new System.Drawing.Size(this.iWideWidth, this.ClientSize.Height);

				this.btnExpand.Text = new string((char)60, 1);
			}
		}

		internal void doPalette1Click(System.Object _sender, System.EventArgs _event)
		{
			fillPalette1();
		}

		internal void doPalette2Click(System.Object _sender, System.EventArgs _event)
		{
			fillPalette2();
		}

		/// <summary>
		/// Runs when the wheel's colour changes. The wheel colour is darkened by the brightness
		/// value and joined with the alpha slider's value. The result is then written to the
		/// preview, the hex box, the ARGB boxes and the HSL boxes. The lock covers every write, so
		/// the text-box handlers return early instead of recomputing.
		/// </summary>
		internal void doWheelChange(System.Object _sender, System.EventArgs _event)
		{
			this.lockUpdate();
			DRAROVEL_Color cl = (this.pnlWheel as global::Internal.ColorWheel).Color;
			double V = (this.pnlBrightness as global::Internal.ColorSlider).Value;
			(this.pnlBrightness as global::Internal.ColorSlider).Color = cl;

			// Each channel is the wheel channel times V, floored, so V=0.5 and a channel of 255
			// give 127. V=1 leaves the wheel colour unchanged.
			byte r = (byte)LorlaRel.RTL.__Global.FloorS(V * cl.R);
			byte g = (byte)LorlaRel.RTL.__Global.FloorS(V * cl.G);
			byte b = (byte)LorlaRel.RTL.__Global.FloorS(V * cl.B);

			// The alpha slider is given the darkened colour so that its display matches, while its
			// position still decides alpha.
			cl = DRAROVEL_Color.FromRGB( r, g, b );
			(this.pnlAlpha as global::Internal.ColorSlider).Color = cl;

			V = (this.pnlAlpha as global::Internal.ColorSlider).Value;

			// Alpha is the slider value times 255, rounded, so 1.0 gives 255 and 0.2 gives 51.
			byte A = (byte)LorlaRel.RTL.__Global.RoundS( 255.0*V );

			this.cpPreview.Color = DRAROVEL_Color.FromARGB( A, r, g, b );

			// The hex box is rewritten from the preview's packed ARGB value. doHexChange sees the
			// lock and does not parse this text again.
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.txtAlpha.Text = LorlaRel.RTL.__Global.IntToStr( (int)A );
			this.txtRed.Text = LorlaRel.RTL.__Global.IntToStr( (int)r );
			this.txtGreen.Text = LorlaRel.RTL.__Global.IntToStr( (int)g );
			this.txtBlue.Text = LorlaRel.RTL.__Global.IntToStr( (int)b );
			// updateHSL must run after the red, green and blue boxes are written, because it reads
			// them.
			this.updateHSL();
			this.unlockUpdate();
		}

		/// <summary>
		/// Same computation as doWheelChange, except that the brightness slider's colour is not
		/// reassigned, because only its position changed.
		/// </summary>
		internal void doBrightnessChange(System.Object _sender, System.EventArgs _event)
		{
			this.lockUpdate();
			DRAROVEL_Color cl = (this.pnlWheel as global::Internal.ColorWheel).Color;
			double V = (this.pnlBrightness as global::Internal.ColorSlider).Value;

			byte r = (byte)LorlaRel.RTL.__Global.FloorS(V * cl.R);
			byte g = (byte)LorlaRel.RTL.__Global.FloorS(V * cl.G);
			byte b = (byte)LorlaRel.RTL.__Global.FloorS(V * cl.B);

			cl = DRAROVEL_Color.FromRGB( r, g, b );
			(this.pnlAlpha as global::Internal.ColorSlider).Color = cl;

			V = (this.pnlAlpha as global::Internal.ColorSlider).Value;

			byte A = (byte)LorlaRel.RTL.__Global.RoundS( 255.0*V );

			this.cpPreview.Color = DRAROVEL_Color.FromARGB( A, r, g, b );
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.txtAlpha.Text = LorlaRel.RTL.__Global.IntToStr( (int)A );
			this.txtRed.Text = LorlaRel.RTL.__Global.IntToStr( (int)r );
			this.txtGreen.Text = LorlaRel.RTL.__Global.IntToStr( (int)g );
			this.txtBlue.Text = LorlaRel.RTL.__Global.IntToStr( (int)b );
			this.updateHSL();
			this.unlockUpdate();
		}

		/// <summary>
		/// Only alpha changes here. Red, green and blue come from the colour last given to the
		/// alpha slider, so only the preview, hex and alpha boxes are rewritten. The RGB and HSL
		/// boxes are left alone because alpha does not affect them.
		/// </summary>
		internal void doAlphaChange(System.Object _sender, System.EventArgs _event)
		{
			this.lockUpdate();
			DRAROVEL_Color cl;
			byte A = (byte)LorlaRel.RTL.__Global.RoundS( 255.0 * (this.pnlAlpha as global::Internal.ColorSlider).Value );

			cl = (this.pnlAlpha as global::Internal.ColorSlider).Color;
			this.cpPreview.Color = DRAROVEL_Color.FromARGB(
				A,
				cl.R,
				cl.G,
				cl.B
			);

			this.txtHex.Text = LorlaRel.RTL.__Global.Format("%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.txtAlpha.Text = LorlaRel.RTL.__Global.IntToStr( (int)A );

			this.unlockUpdate();
		}

		/// <summary>
		/// Parses the hex text into four bytes. If parsing fails, it only turns the text red and
		/// returns, so half-typed input leaves the colour unchanged. On success it fills the four
		/// ARGB boxes, rebuilds the preview and sliders, refreshes HSL and rewrites the hex text
		/// from the preview.
		/// </summary>
		internal void doHexChange(System.Object _sender, System.EventArgs _event)
		{
			// Returns here whenever another handler is writing txtHex, which keeps those writes
			// from being parsed back in a loop.
			if ( this.isUpdateLocked())
				return;

			byte a, r, g, b;
			if (!__Global.local_HexStrToARGB( this.txtHex.Text, out a, out r, out g, out b))
			{
				this.txtHex.ForeColor = System.Drawing.Color.Red;
				return;
			}

			// The lock is taken only after a successful parse. Resetting ForeColor marks the text
			// as valid again after an earlier red.
			this.lockUpdate();
			this.txtHex.ForeColor = System.Drawing.Color.Black;

			this.txtAlpha.Text = LorlaRel.RTL.__Global.IntToStr( (int)a );
			this.txtRed.Text = LorlaRel.RTL.__Global.IntToStr( (int)r );
			this.txtGreen.Text = LorlaRel.RTL.__Global.IntToStr( (int)g );
			this.txtBlue.Text = LorlaRel.RTL.__Global.IntToStr( (int)b );

			this.updateFromARGB();
			this.updateHSL();
			// Writing txtHex under the lock replaces the typed text with the formatted preview
			// value without re-entering this handler.
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x", new System.Object[] {cpPreview.Color.ARGB});
			this.unlockUpdate();
		}

		/// <summary>
		/// Checks the alpha box, moves the alpha slider to value/255 (51 gives 0.2), rebuilds the
		/// colour through updateFromARGB and refreshes the hex box. HSL is not recomputed because
		/// alpha does not affect it.
		/// </summary>
		internal void doAlphaTextChange(System.Object _sender, System.EventArgs _event)
		{
			if( isUpdateLocked() ) return;

			int rgb;
			if (!checkValue( this.txtAlpha.Text, 255, out rgb))
			{
				this.txtAlpha.ForeColor = System.Drawing.Color.Red;
				return;
			}

			// StrToInt below cannot fail, because checkValue has already accepted the same text.
			this.lockUpdate();
			this.txtAlpha.ForeColor = System.Drawing.Color.Black;

			(this.pnlAlpha as global::Internal.ColorSlider).Value = LorlaRel.RTL.__Global.StrToInt(this.txtAlpha.Text)/255.0;
			
			this.updateFromARGB();

			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.unlockUpdate();
		}

		/// <summary>
		/// The red, green and blue handlers share one pattern. They skip while locked, and on
		/// invalid text they turn the box red and stop. Otherwise they lock, rebuild the preview
		/// and sliders from all four ARGB boxes, then refresh HSL and hex. If a different box holds
		/// invalid text, updateFromARGB and updateHSL change nothing, and hex is rewritten from the
		/// existing preview.
		/// </summary>
		internal void doRedChange(System.Object _sender, System.EventArgs _event)
		{
			if( isUpdateLocked() ) return;

			int rgb;
			if (!checkValue(this.txtRed.Text, 255, out rgb))
			{
				this.txtRed.ForeColor = System.Drawing.Color.Red;
				return;
			}

			this.lockUpdate();
			this.txtRed.ForeColor = System.Drawing.Color.Black;
			// updateFromARGB must run before the hex write, because that write reads the preview
			// colour it sets.
			this.updateFromARGB();
			this.updateHSL();
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.unlockUpdate();
		}

		/// <summary>
		/// Same steps as doRedChange, for the green box.
		/// </summary>
		internal void doGreenChange(System.Object _sender, System.EventArgs _event)
		{
			if( isUpdateLocked() ) return;

			int rgb;
			if (!checkValue(this.txtGreen.Text, 255, out rgb))
			{
				this.txtGreen.ForeColor = System.Drawing.Color.Red;
				return;
			}

			this.lockUpdate();
			this.txtGreen.ForeColor = System.Drawing.Color.Black;
			this.updateFromARGB();
			this.updateHSL();
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.unlockUpdate();
		}

		/// <summary>
		/// Same steps as doRedChange, for the blue box.
		/// </summary>
		internal void doBlueChange(System.Object _sender, System.EventArgs _event)
		{
			if( isUpdateLocked() ) return;

			int rgb;
			if (!checkValue( this.txtBlue.Text, 255, out rgb))
			{
				this.txtBlue.ForeColor = System.Drawing.Color.Red;
				return;
			}

			this.lockUpdate();
			this.txtBlue.ForeColor = System.Drawing.Color.Black;
			this.updateFromARGB();
			this.updateHSL();
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.unlockUpdate();
		}

		/// <summary>
		/// Checks hue against 0..360, then updateFromHSL rewrites red, green and blue and rebuilds
		/// the preview. The HSL boxes are not rewritten, so the typed values stay as entered rather
		/// than being rounded back.
		/// </summary>
		internal void doHueChange(System.Object _sender, System.EventArgs _event)
		{
			if( isUpdateLocked() ) return;

			int hsv;
			if (!checkValue(this.txtHue.Text, 360, out hsv))
			{
				this.txtHue.ForeColor = System.Drawing.Color.Red;
				return;
			}

			this.lockUpdate();
			this.txtHue.ForeColor = System.Drawing.Color.Black;
			this.updateFromHSL();
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.unlockUpdate();
		}

		/// <summary>
		/// Same as doHueChange, with saturation checked against 0..100.
		/// </summary>
		internal void doSatChange(System.Object _sender, System.EventArgs _event)
		{
			if( isUpdateLocked() ) return;

			int hsv;
			if (!checkValue(this.txtSat.Text, 100, out hsv))
			{
				this.txtSat.ForeColor = System.Drawing.Color.Red;
				return;
			}

			this.lockUpdate();
			this.txtSat.ForeColor = System.Drawing.Color.Black;
			this.updateFromHSL();
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.unlockUpdate();
		}

		/// <summary>
		/// Same as doHueChange, with luminance checked against 0..100.
		/// </summary>
		internal void doLumChange(System.Object _sender, System.EventArgs _event)
		{
			if( isUpdateLocked() ) return;

			int hsv;
			if (!checkValue(this.txtLum.Text, 100, out hsv))
			{
				this.txtLum.ForeColor = System.Drawing.Color.Red;
				return;
			}

			this.lockUpdate();
			this.txtLum.ForeColor = System.Drawing.Color.Black;
			this.updateFromHSL();
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.unlockUpdate();
		}

		/// <summary>
		/// Copies the clicked swatch's red, green and blue into the text boxes and rebuilds
		/// everything from them. The current alpha is kept.
		/// </summary>
		internal void doPaletteClick(System.Object _sender, System.EventArgs _event)
		{
			DRAROVEL_Color cl = (this.pnlPalette as global::Internal.ColorSelector).Color;
			this.lockUpdate();

			int rgb;
			// If the alpha box holds invalid text, updateFromARGB would refuse all four values.
			// Alpha therefore falls back to 255 and a full slider.
			if (!checkValue(this.txtAlpha.Text, 255, out rgb))
			{
				(this.pnlAlpha as global::Internal.ColorSlider).Value = 1;
				this.txtAlpha.Text = LorlaRel.RTL.__Global.IntToStr(255);
			}

			this.txtRed.Text = LorlaRel.RTL.__Global.IntToStr( (int)cl.R );
			this.txtGreen.Text = LorlaRel.RTL.__Global.IntToStr( (int)cl.G );
			this.txtBlue.Text = LorlaRel.RTL.__Global.IntToStr( (int)cl.B );
			this.updateFromARGB();
			this.updateHSL();
			this.txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x",
				new System.Object[] { this.cpPreview.Color.ARGB});

			this.unlockUpdate();
		}

		/// <summary>
		/// ppiFix scales design pixel sizes for the current display. The height set here is replaced
		/// later in doAfterInitForm.
		/// </summary>
		protected internal override void initForm()
		{
			this.ClientSize = new System.Drawing.Size(this.ppiFix(390), this.ppiFix(314));

			this.ActiveControl = (System.Windows.Forms.Control)btnOK;
			this.Name  = "DRAROVEL_ColorDialog";


			Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_COLOR );
		}

		/// <summary>
		/// Creates the child controls and lays them out from top to bottom, tracking the next top
		/// position in pos. Each control is placed through PlaceControl with the form's RightToLeft
		/// setting and, for most controls, a neighbouring control. The method then attaches the
		/// change handlers, fills the first palette and computes the two form widths. btnOK,
		/// btnCancel and btnHelp are positioned here but not created in this method.
		/// </summary>
		protected internal override void initControls()
		{
			int pos;
			int fieldW = 30;
			System.Windows.Forms.AnchorStyles AnchorStyles1;
			System.Windows.Forms.AnchorStyles AnchorStyles2;
			System.Windows.Forms.AnchorStyles AnchorStyles3;
			System.Windows.Forms.AnchorStyles AnchorStyles4;

			// Left and Right are swapped in right-to-left layout so each control stays attached to
			// the mirrored edge. AnchorStyles1 is top-near, 2 is top-far, 3 is bottom-near and 4
			// is bottom-far.
			if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
			{
				AnchorStyles1 = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
				AnchorStyles2 = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
				AnchorStyles3 = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
				AnchorStyles4 = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			}
			else
			{
				AnchorStyles1 = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
				AnchorStyles2 = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
				AnchorStyles3 = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
				AnchorStyles4 = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			}

			btnExpand = new System.Windows.Forms.Button();
			pnlWheel = new global::Internal.ColorWheel();
			pnlBrightness = new global::Internal.ColorSlider();
			pnlAlpha = new global::Internal.ColorSlider();
			lblPreview = new System.Windows.Forms.Label();
			cpPreview = new DRAROVEL_ColorPreview();
			lblAlpha = new System.Windows.Forms.Label();
			txtAlpha = new System.Windows.Forms.TextBox();
			lblRed = new System.Windows.Forms.Label();
			txtRed = new System.Windows.Forms.TextBox();
			lblGreen = new System.Windows.Forms.Label();
			txtGreen = new System.Windows.Forms.TextBox();
			lblBlue = new System.Windows.Forms.Label();
			txtBlue = new System.Windows.Forms.TextBox();
			lblHue = new System.Windows.Forms.Label();
			txtHue = new System.Windows.Forms.TextBox();
			lblSat = new System.Windows.Forms.Label();
			txtSat = new System.Windows.Forms.TextBox();
			lblLum = new System.Windows.Forms.Label();
			txtLum = new System.Windows.Forms.TextBox();
			lblHex = new System.Windows.Forms.Label();
			txtHex = new System.Windows.Forms.TextBox();
			rbnPalette1 = new System.Windows.Forms.RadioButton();
			rbnPalette2 = new System.Windows.Forms.RadioButton();
			pnlPalette = new global::Internal.ColorSelector();

			Controls.Add((System.Windows.Forms.Control)btnExpand) ;
			Controls.Add( pnlWheel ) ;
			Controls.Add( pnlBrightness ) ;
			Controls.Add( pnlAlpha ) ;
			Controls.Add( (System.Windows.Forms.Control)lblPreview ) ;
			Controls.Add( (System.Windows.Forms.Control)cpPreview ) ;
			Controls.Add( (System.Windows.Forms.Control)txtAlpha ) ;
			Controls.Add( (System.Windows.Forms.Control)lblAlpha ) ;
			Controls.Add( (System.Windows.Forms.Control)txtRed ) ;
			Controls.Add( (System.Windows.Forms.Control)lblRed ) ;
			Controls.Add( (System.Windows.Forms.Control)lblGreen ) ;
			Controls.Add( (System.Windows.Forms.Control)lblBlue ) ;
			Controls.Add( (System.Windows.Forms.Control)lblHue ) ;
			Controls.Add( (System.Windows.Forms.Control)lblSat ) ;
			Controls.Add( (System.Windows.Forms.Control)lblLum ) ;
			Controls.Add( (System.Windows.Forms.Control)txtGreen ) ;
			Controls.Add( (System.Windows.Forms.Control)txtBlue ) ;
			Controls.Add( (System.Windows.Forms.Control)txtHue ) ;
			Controls.Add( (System.Windows.Forms.Control)txtSat ) ;
			Controls.Add( (System.Windows.Forms.Control)txtLum ) ;
			Controls.Add( (System.Windows.Forms.Control)lblHex ) ;
			Controls.Add( (System.Windows.Forms.Control)txtHex ) ;
			Controls.Add( (System.Windows.Forms.Control)rbnPalette2 ) ;
			Controls.Add( (System.Windows.Forms.Control)rbnPalette1 ) ;
			Controls.Add( pnlPalette ) ;

			btnExpand.Height = ppiFix( 24 );
			// Each bottom button sits ppiFix(8) above the current client bottom. btnExpand is
			// anchored bottom-far, so it follows the bottom edge when doAfterInitForm later
			// changes the height.
			btnExpand.Top = this.ClientRectangle.Height - btnExpand.Height - ppiFix( 8 ) ;
			btnExpand.Anchor = AnchorStyles4;
			__Global.PlaceControl(RightToLeft, null, btnExpand, -ppiFix(8), ppiFix(24));

			btnExpand.Text = new string((char)62, 1);
			btnExpand.TabIndex = 3;
			btnExpand.Click += doExpandClick;

			btnCancel.Height = ppiFix( 24 );
			btnCancel.Top = this.ClientRectangle.Height - btnCancel.Height - ppiFix( 8 ) ;
			// Cancel is placed with btnExpand as its reference, and OK with Cancel, so the three
			// buttons form one row.
			__Global.PlaceControl(RightToLeft, btnExpand, btnCancel, -ppiFix(8), ppiFix(80));
			btnCancel.TabIndex = 2;

			btnOK.Height = ppiFix( 24 );
			btnOK.Top = this.ClientRectangle.Height - btnOK.Height - ppiFix( 8 ) ;
			__Global.PlaceControl(RightToLeft, btnCancel, btnOK, -ppiFix(8), ppiFix(80));
			btnOK.TabIndex = 1;

			btnHelp.Height = ppiFix( 24 );
			btnHelp.Top = this.ClientRectangle.Height - btnHelp.Height - ppiFix( 8 ) ;
			__Global.PlaceControl(RightToLeft, null, btnHelp, ppiFix(8), ppiFix(80));
			btnHelp.TabIndex = 0;
			// Help is shown only when a help handler is set. Execute repeats this check after it
			// assigns helpEvent.
			btnHelp.Visible = helpEvent != null ;

			pos = ppiFix( 8 ) ;

			pnlWheel.Anchor = AnchorStyles1;
			pnlWheel.Top = pos ;
			pnlWheel.Height = ppiFix(202);
			__Global.PlaceControl(RightToLeft, null, pnlWheel, ppiFix(8), ppiFix(202));
			pnlWheel.TabStop = false;
			(pnlWheel as global::Internal.ColorWheel).ColorChanged += doWheelChange;
			// pos advances by each control's height plus a gap, so the brightness and alpha
			// sliders stack under the wheel and share its width.
			pos = pos + pnlWheel.Height + ppiFix( 8 ) ;

			pnlBrightness.Top = pos ;
			pnlBrightness.Anchor = AnchorStyles1;
			pnlBrightness.Height = ppiFix(24);
			__Global.PlaceControl(RightToLeft, null, pnlBrightness, ppiFix(8), pnlWheel.Width);
			pnlBrightness.TabStop = false;
			(pnlBrightness as global::Internal.ColorSlider).Change += doBrightnessChange;

			pos = pos + pnlBrightness.Height + ppiFix( 8 ) ;

			pnlAlpha.Anchor = AnchorStyles1;
			pnlAlpha.Top = pos ;
			pnlAlpha.Height = ppiFix(24);
			__Global.PlaceControl(RightToLeft, null, pnlAlpha, ppiFix(8), pnlWheel.Width);
			(pnlAlpha as global::Internal.ColorSlider).Alpha = true;
			pnlAlpha.TabStop = false;
			(pnlAlpha as global::Internal.ColorSlider).Change += doAlphaChange;
			// pos returns to just below the wheel's top to start the right-hand column with the
			// preview and text boxes.
			pos = pnlWheel.Top + ppiFix( 10 ) ;

			lblPreview.Anchor = AnchorStyles1;
			lblPreview.Top = pos ;
			lblPreview.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_PREVIEW );
			lblPreview.Size = lblPreview.PreferredSize;
			__Global.PlaceControl(RightToLeft, pnlWheel, lblPreview, ppiFix(16), lblPreview.Width);
			pos = pos + lblPreview.Height + ppiFix( 2 ) ;

			cpPreview.Anchor = AnchorStyles1;
			cpPreview.Top = pos ;
			cpPreview.Height = ppiFix(50);
			__Global.PlaceControl(RightToLeft, pnlWheel, cpPreview, ppiFix(16), ppiFix(150));
			cpPreview.TabStop = false;
			cpPreview.Dialog = false;
			pos = pos + cpPreview.Height + ppiFix( 8 ) ;

			txtAlpha.Anchor = AnchorStyles1;
			txtAlpha.Top = pos ;
			// Text boxes sit ppiFix(82) from the wheel. Their labels start ppiFix(16) from the
			// wheel and are ppiFix(63) wide, and 16 + 63 = 79 leaves a 3-pixel gap at design size.
			__Global.PlaceControl(RightToLeft, pnlWheel, txtAlpha, ppiFix(82), ppiFix(fieldW));

			txtAlpha.TextChanged += doAlphaTextChange;

			lblAlpha.Anchor = AnchorStyles1;
			lblAlpha.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_ALPHA );
			lblAlpha.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lblAlpha.Size = lblAlpha.PreferredSize;
			__Global.AlignVertically(lblAlpha, txtAlpha);

			__Global.PlaceControl(RightToLeft, pnlWheel, lblAlpha, ppiFix(16), ppiFix(64-1));
			pos = pos + txtAlpha.Height + ppiFix( 6 ) ;

			txtRed.Anchor = AnchorStyles1;
			txtRed.Top = pos ;
			__Global.PlaceControl(RightToLeft, pnlWheel, txtRed, ppiFix(82), ppiFix(fieldW));

			txtRed.TextChanged += doRedChange;

			lblRed.Anchor = AnchorStyles1;
			lblRed.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_RED );
			lblRed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lblRed.Size = lblRed.PreferredSize;
			__Global.AlignVertically(lblRed, txtRed);

			__Global.PlaceControl(RightToLeft, pnlWheel, lblRed, ppiFix(16), ppiFix(64-1));
			pos = pos + txtRed.Height + ppiFix( 6 ) ;

			txtGreen.Anchor = AnchorStyles1;
			txtGreen.Top = pos ;
			__Global.PlaceControl(RightToLeft, pnlWheel, txtGreen, ppiFix(82), ppiFix(fieldW));

			txtGreen.TextChanged += doGreenChange;

			lblGreen.Anchor = AnchorStyles1;
			lblGreen.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_GREEN );
			lblGreen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lblGreen.Size = lblGreen.PreferredSize;
			__Global.AlignVertically(lblGreen, txtGreen);

			__Global.PlaceControl(RightToLeft, pnlWheel, lblGreen, ppiFix(16), ppiFix(64-1));
			pos = pos + txtGreen.Height + ppiFix( 6 ) ;

			txtBlue.Anchor = AnchorStyles1;
			txtBlue.Top = pos ;
			__Global.PlaceControl(RightToLeft, pnlWheel, txtBlue, ppiFix(82), ppiFix(fieldW));

			txtBlue.TextChanged += doBlueChange;

			lblBlue.Anchor = AnchorStyles1;
			lblBlue.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_BLUE );
			lblBlue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lblBlue.Size = lblBlue.PreferredSize;
			__Global.AlignVertically(lblBlue, txtBlue);

			__Global.PlaceControl(RightToLeft, pnlWheel, lblBlue, ppiFix(16), ppiFix(64-1));

			// The hue column restarts at the red row, just below alpha, so hue, saturation and
			// luminance line up with red, green and blue. They are placed ppiFix(51) beyond
			// txtRed.
			pos = txtAlpha.Top + txtAlpha.Height + ppiFix( 6 ) ;

			txtHue.Anchor = AnchorStyles1;
			txtHue.Top = pos ;
			__Global.PlaceControl(RightToLeft, txtRed, txtHue, ppiFix(50+1), ppiFix(fieldW));

			txtHue.TextChanged += doHueChange;

			lblHue.Anchor = AnchorStyles1;
			lblHue.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HUE );
			lblHue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lblHue.Size = lblHue.PreferredSize;
			__Global.AlignVertically(lblHue, txtHue);

			__Global.PlaceControl(RightToLeft, txtRed, lblHue, ppiFix(6-1), ppiFix(43));
			pos = pos + txtHue.Height + ppiFix( 6 ) ;

			txtSat.Anchor = AnchorStyles1;
			txtSat.Top = pos ;
			__Global.PlaceControl(RightToLeft, txtRed, txtSat, ppiFix(50+1), ppiFix(fieldW));

			txtSat.TextChanged += doSatChange;

			lblSat.Anchor = AnchorStyles1;
			lblSat.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_SAT );
			lblSat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lblSat.Size = lblSat.PreferredSize;
			__Global.AlignVertically(lblSat, txtSat);

			__Global.PlaceControl(RightToLeft, txtRed, lblSat, ppiFix(6-1), ppiFix(43));
			pos = pos + txtSat.Height + ppiFix( 6 ) ;

			txtLum.Anchor = AnchorStyles1;
			txtLum.Top = pos ;
			__Global.PlaceControl(RightToLeft, txtRed, txtLum, ppiFix(50+1), ppiFix(fieldW));

			txtLum.TextChanged += doLumChange;

			lblLum.Anchor = AnchorStyles1;
			lblLum.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_LUM );
			lblLum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lblLum.Size = lblLum.PreferredSize;
			__Global.AlignVertically(lblLum, txtLum);

			__Global.PlaceControl(RightToLeft, txtRed, lblLum, ppiFix(6-1), ppiFix(43));
			pos = pos + txtLum.Height + ppiFix( 6 ) ;

		    txtHex.Anchor = AnchorStyles1;
		    txtHex.Top = pos;
			// txtHex spans from the first text column to the far edge of the second. Its width
			// comes from the outer corner of whichever box is outermost in the current direction.
			if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
				__Global.PlaceControl(RightToLeft, pnlWheel, txtHex, ppiFix(82), __Global.RightBottomCorner(txtBlue).X - txtLum.Left);
			else
				__Global.PlaceControl(RightToLeft, pnlWheel, txtHex, ppiFix(82), __Global.RightBottomCorner(txtLum).X - txtBlue.Left);
			txtHex.TextChanged += doHexChange;

		    lblHex.Anchor = AnchorStyles1;
		    lblHex.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_COLOR_CONTROL_HEX);
			lblHex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    lblHex.Size = lblHex.PreferredSize;
			__Global.AlignVertically(lblHex, txtHex);

			__Global.PlaceControl(RightToLeft, pnlWheel, lblHex, ppiFix(16), ppiFix(64-1));

			// The preview label and box are widened to reach from lblHex's near edge to txtHex's
			// far edge, covering the whole right column.
			if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
			{
				lblPreview.Width = __Global.RightBottomCorner(lblHex).X - txtHex.Left;
				lblPreview.Left = txtHex.Left;
				cpPreview.Width = __Global.RightBottomCorner(lblHex).X - txtHex.Left;
				cpPreview.Left = lblPreview.Left;
			}
			else
			{
				lblPreview.Width = __Global.RightBottomCorner(txtHex).X - lblHex.Left;
				lblPreview.Left = lblHex.Left;
				cpPreview.Width = __Global.RightBottomCorner(txtHex).X - lblHex.Left;
				cpPreview.Left = lblPreview.Left;
			}

			pos = lblPreview.Top ;

			rbnPalette1.Anchor = AnchorStyles1;
			rbnPalette1.Top = pos ;
			rbnPalette1.Text = new string((char)49, 1);
			rbnPalette1.Size = rbnPalette1.PreferredSize;
			__Global.PlaceControl(RightToLeft, cpPreview, rbnPalette1, ppiFix(16), ppiFix(30));

			// Palette 1 starts checked to match the fillPalette1 call below.
			rbnPalette1.Checked = true;
			rbnPalette1.Click += doPalette1Click;

			rbnPalette2.Anchor = AnchorStyles1;
			rbnPalette2.Top = pos ;
			rbnPalette2.Text = new string((char)50, 1);
			rbnPalette2.Size = rbnPalette2.PreferredSize;
			__Global.PlaceControl(RightToLeft, rbnPalette1, rbnPalette2, ppiFix(1), ppiFix(30));

			rbnPalette2.Checked = false;
			rbnPalette2.Click += doPalette2Click;

			pos = pos + rbnPalette1.Height + ppiFix( 4 ) ;

			pnlPalette.Anchor = AnchorStyles1;
			pnlPalette.Top = pos ;
			// The palette runs from just below the radio buttons down to the bottom of the alpha
			// slider, so it ends level with the left column.
			pnlPalette.Height = pnlAlpha.Top + pnlAlpha.Height - pnlPalette.Top;
			__Global.PlaceControl(RightToLeft, cpPreview, pnlPalette, ppiFix(16), ppiFix(160-5));
			(pnlPalette as global::Internal.ColorSelector).SetBoxSize( ppiFix(17), ppiFix(17) );
			(pnlPalette as global::Internal.ColorSelector).Change += doPaletteClick;
			// Hidden until the expand button is clicked. iWideWidth below reserves its width.
			pnlPalette.Visible = false;
			pnlPalette.TabStop = false;

			fillPalette1();

			// The narrow width is the left margin, the wheel, the 82 gap, the hex box and the
			// right margin. With a wheel width of 202 and a hex width of 70, that is
			// 8+202+82+70+16 = 378. A palette width of 155 then gives a wide width of 378+155+8 =
			// 541.
			iNarrowWidth = ppiFix(8) + pnlWheel.Width + ppiFix(82) + txtHex.Width + ppiFix(16);
			iWideWidth = iNarrowWidth + pnlPalette.Width + ppiFix(8);
		}

		/// <summary>
		/// Sets the final height to the alpha slider's bottom plus a gap, the button row and a
		/// bottom margin. Before scaling, the alpha bottom is 8+202+8+24+8+24 = 274, and 274+8+24+8
		/// = 314.
		/// </summary>
		protected internal override void doAfterInitForm()
		{
			this.ClientSize = new System.Drawing.Size(this.iNarrowWidth, pnlAlpha.Top + pnlAlpha.Height + ppiFix(8) + btnOK.Height + ppiFix(8) );

		}

		/// <summary>
		/// Fills the wheel, sliders, preview and text boxes from _color with updates locked, so no
		/// text-box handler fires while they are filled. It then shows the dialog modally and
		/// returns its result, after which AlphaColor holds the chosen colour. Help visibility is
		/// set again because helpEvent may differ from when the controls were built.
		/// </summary>
		public System.Windows.Forms.DialogResult Execute(DRAROVEL_Color _color, LorlaRel.RENNORIX.DRAROVEL_HelpEvent _onhelp)
		{
			double H = 0;
			double S = 0;
			double V = 0;

			this.helpEvent = _onhelp ;
			this.btnHelp.Visible = this.helpEvent != null ;

			this.lockUpdate();

			// Only V is used, and it sets the brightness slider. The alpha slider's position is
			// A/255.0, so an alpha of 51 gives 0.2.
			_color.ToHSV(ref H, ref S, ref V);

			(this.pnlWheel as global::Internal.ColorWheel).Color = _color;
			(this.pnlBrightness as global::Internal.ColorSlider).Color = (this.pnlWheel as global::Internal.ColorWheel).Color;
			(this.pnlBrightness as global::Internal.ColorSlider).Value = V;
			(this.pnlAlpha as global::Internal.ColorSlider).Color = _color;
			(this.pnlAlpha as global::Internal.ColorSlider).Value = ((uint)(_color.A)) / 255.0;
			this.cpPreview.Color = _color;


			txtHex.Text = LorlaRel.RTL.__Global.Format( "%.8x", new System.Object[] {_color.ARGB});
			this.txtAlpha.Text = LorlaRel.RTL.__Global.IntToStr( (int)_color.A );
			this.txtRed.Text = LorlaRel.RTL.__Global.IntToStr( (int)_color.R );
			this.txtGreen.Text = LorlaRel.RTL.__Global.IntToStr( (int)_color.G );
			this.txtBlue.Text = LorlaRel.RTL.__Global.IntToStr( (int)_color.B );
			// updateHSL runs last because it reads the RGB boxes filled just above.
			this.updateHSL();
			this.unlockUpdate();

			this.ActiveControl = (System.Windows.Forms.Control)btnOK;

			System.Windows.Forms.DialogResult res = ShowDialog();

			return res ;
		}

		/// <summary>
		/// Passes a null help handler, which hides the help button.
		/// </summary>
		public System.Windows.Forms.DialogResult Execute(DRAROVEL_Color _color)
		{
			return Execute(_color, null);
		}

		/// <summary>
		/// Read after Execute returns. It reflects the preview colour at the time the dialog
		/// closed.
		/// </summary>
		public DRAROVEL_Color AlphaColor
		{
			get { 
				return getAlphaColor();
			}
		}

		public class MetaClass : LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm.MetaClass
		{
			/// <summary>
			/// Created once by the static constructor. GetMetaClass returns this same object for
			/// every dialog.
			/// </summary>
			public static readonly MetaClass Instance;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				Instance = new MetaClass();
			}

			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_ColorDialog);
			}

			public override object @new()
			{
				return new DRAROVEL_ColorDialog();
			}

			public override object @new(bool _sizeable)
			{
				return new DRAROVEL_ColorDialog(_sizeable);
			}

		}

		public override LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		public DRAROVEL_ColorDialog()
		{
		}

		/// <summary>
		/// The size flag is passed straight to the base modal form.
		/// </summary>
		public DRAROVEL_ColorDialog(bool _sizeable) : base(_sizeable)
		{
		}

	}
}
