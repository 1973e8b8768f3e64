/*
 * Draws a circular colour picker and handles mouse input on it. PreparePalette fills a 1530-entry
 * hue ring once, in the constructor. PrepareWheel renders the shaded disc from that ring into
 * fWheel on the first paint or after a resize. Each OnPaint then copies fWheel to fCanvas, adds
 * the marker and draws the result. The mouse handlers move the marker only inside the disc and
 * raise ColorChanged. Color reads a colour back from the marker with GetColor and places the
 * marker from a colour with SetColor, so the marker coordinates are the only selection state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using RTL = LorlaRel.RTL;

namespace Internal
{
	[ToolboxItem(false)]
	internal class ColorWheel : System.Windows.Forms.Control
	{
		internal struct RainbowStep
		{
			public byte g;
			public int seq;
			public byte r;
			public byte b;
		}

		/// <summary>
		/// Hue ring indexed by ColorAtAngle; it must be filled before any disc is drawn or colour
		/// looked up.
		/// </summary>
		private M7H[] fPalette = null;
		private bool fPrepared = false;
		private Bitmap fWheel = null;
		private Bitmap fCanvas = null;
		private int fMarkerX = 0;
		private int fMarkerY = 0;
		private bool fDragging = false;
		private LorlaRel.RENNORIX.DRAROVEL_Color fColor;
		private EventHandler fOnChange = null;

		/// <summary>
		/// Turns the marker position back into a colour. The disc centre is at Width/2, Height/2
		/// (7-pixel margin), and dy grows upward. Distance is divided by the horizontal radius and
		/// capped at 1. Each channel is 255 minus radius times the palette entry, so the centre is
		/// white and the rim is the complement of the entry. For example, at the right edge the
		/// angle is 0 and the entry is 765 (0,255,255), which gives 255,0,0.
		/// </summary>
		internal LorlaRel.RENNORIX.DRAROVEL_Color GetColor()
		{
			var self = this;
			M7H col;
			var center_x = (self.Width - 14) / 2.0;
			var center_y = (self.Height - 14) / 2.0;
			double dx, dy;

			dy = center_y - fMarkerY + 7;
			dx = fMarkerX - center_x - 7;

			col = self.ColorAtAngle(RTL.__Global.ArcTan2(dy, dx));

			var radius = RTL.__Global.Sqrt(dx * dx + dy * dy) / center_x;
			if (radius > 1)
				radius = 1;

			var c = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(
				(byte)(RTL.__Global.RoundS(255 - radius * col.WNMj)),
				(byte)(RTL.__Global.RoundS(255 - radius * col.jNMM)),
				(byte)(RTL.__Global.RoundS(255 - radius * col.KNMa))
				);

			return c;
		}

		/// <summary>
		/// Places the marker from the colour's HSV form. Hue is treated as a fraction of a full
		/// turn and saturation as the distance from the centre in units of (Width-14)/2; value is
		/// not used. Width/2 here matches GetColor's centre, because (Width-14)/2 + 7 = Width/2.
		/// </summary>
		internal void SetColor(LorlaRel.RENNORIX.DRAROVEL_Color _value)
		{
			var self = this;
			double hue = 0.0, saturation = 0.0, value = 0.0;

			_value.ToHSV(ref hue, ref saturation, ref value);

			var angle = Math.PI * 2 * hue;

			var sin = saturation * Math.Sin(angle);
			var cos = saturation * Math.Cos(angle);

			var a = (self.Width - 14) / 2.0;

			fMarkerX = (int)RTL.__Global.RoundS(
				cos * a +
				self.Width / 2.0
				);

			fMarkerY = (int)RTL.__Global.RoundS(
				self.Height / 2.0 -
				sin * a);

			self.Invalidate();
		}

		/// <summary>
		/// Walks six runs of 255 single steps starting from red. Green rises (entry 255 is yellow),
		/// red falls (510 green), blue rises (765 cyan), green falls (1020 blue), red rises (1275
		/// magenta), then blue falls. Entry 1529 ends at 255,0,1, so the ring closes just before
		/// entry 0.
		/// </summary>
		internal void PreparePalette()
		{
			ColorWheel.RainbowStep cur;
			int i;
			ColorWheel.RainbowStep tmp = new ColorWheel.RainbowStep();
			cur = tmp;
			var count = 255 * 6;
			Array.Resize(ref fPalette, count);

			cur.seq = 0;

			cur.seq = 0;
			cur.r = 255;
			cur.g = 0;
			cur.b = 0;

			fPalette[0].WNMj = cur.r;
			fPalette[0].jNMM = cur.g;
			fPalette[0].KNMa = cur.b;

			count = 6 * 255 - 1;

			for (i = 1; i <= count; i++)
			{
				switch (cur.seq)
				{
					case 0: IncGreen(ref cur); break;
					case 1: DecRed(ref cur); break;
					case 2: IncBlue(ref cur); break;
					case 3: DecGreen(ref cur); break;
					case 4: IncRed(ref cur); break;
					case 5: DecBlue(ref cur); break;
				}

				fPalette[i].WNMj = cur.r;
				fPalette[i].jNMM = cur.g;
				fPalette[i].KNMa = cur.b;
			}
		}

		/// <summary>
		/// Maps an ArcTan2 angle in [-π, π] onto the ring: -π gives entry 0 and 0 gives entry 765.
		/// π gives 1530, which is past the end and wraps to entry 0.
		/// </summary>
		internal M7H ColorAtAngle(double _angle)
		{
			int pos;

			pos = (int)(RTL.__Global.FloorS((Math.PI + _angle) / (Math.PI * 2) * 6 * 255));
			if (pos < (255 * 6))
				return fPalette[pos];
			else
				return fPalette[0];
		}

		/// <summary>
		/// Same disc test as GetColor, but with the centre rounded to whole pixels; a point at
		/// distance exactly 1 counts as inside.
		/// </summary>
		internal bool IsInside(int _x, int _y)
		{
			var self = this;
			int center_x, center_y;
			int dx, dy;
			double lenght;
			bool result = true;
			center_x = (int)RTL.__Global.RoundS((self.Width - 14) / 2.0);
			center_y = (int)RTL.__Global.RoundS((self.Height - 14) / 2.0);

			dx = _x - center_x - 7;
			dy = center_y - _y + 7;
			lenght = RTL.__Global.Sqrt(dx * dx + dy * dy) / center_x;
			if (lenght > 1)
				result = false;

			return result;
		}

		internal void PrepareWheel()
		{
			var self = this;

			// Every pixel outside the disc, including the 7-pixel margin, keeps this background
			// colour because the loop below skips it.
			fWheel = new Bitmap(self.Width, self.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			var bmp = System.Drawing.Graphics.FromImage(fWheel);
			bmp.Clear(self.BackColor);
			bmp.Dispose();

			System.Drawing.Imaging.BitmapData bd;
			var center_x = (int)RTL.__Global.RoundS((self.Width - 14) / 2.0);
			var center_y = (int)RTL.__Global.RoundS((self.Height - 14) / 2.0);

			bd = fWheel.LockBits(
				new Rectangle(0, 0, self.Width, self.Height),
				System.Drawing.Imaging.ImageLockMode.ReadWrite,
				fWheel.PixelFormat);

			try
			{
				int dy, dx;
				double radius;
				double angle;
				M7H col;

				var count = fWheel.Height - 7 - 1;
				for (var y = 7; y <= count; y++)
				{
					var pixel = bd.Scan0 + y * bd.Stride;
					dy = center_y - y + 7;

					var count1 = fWheel.Width - 7 - 1;
					for (var x = 7; x <= count1; x++)
					{
						dx = x - center_x - 7;

						radius = RTL.__Global.Sqrt(dx * dx + dy * dy) / center_x;
						if (radius > 1)
							continue;

						angle = RTL.__Global.ArcTan2(dy, dx);
						col = self.ColorAtAngle(angle);

						// Format24bppRgb stores each pixel as blue, green, red, so offset 0 takes
						// KNMa and offset 2 takes WNMj; the shading formula matches GetColor.
						System.Runtime.InteropServices.Marshal.WriteByte(pixel, 3 * x, (byte)(255 - RTL.__Global.RoundS(radius * col.KNMa)));
						System.Runtime.InteropServices.Marshal.WriteByte(pixel, 3 * x + 1, (byte)(255 - RTL.__Global.RoundS(radius * col.jNMM)));
						System.Runtime.InteropServices.Marshal.WriteByte(pixel, 3 * x + 2, (byte)(255 - RTL.__Global.RoundS(radius * col.WNMj)));
					}
				}
			}
			finally
			{
				fWheel.UnlockBits(bd);
			}
			// The wheel is built at the current size; OnPaint rebuilds it when the control size
			// no longer matches.
			fCanvas = new Bitmap(self.Width, self.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

			fPrepared = true;
		}

		/// <summary>
		/// Redraws the whole canvas from fWheel, then adds four arms. Each arm is a 3-pixel-wide
		/// black bar with a white core, leaving a 3 by 3 gap over the chosen pixel. fWheel and
		/// fCanvas must already exist.
		/// </summary>
		internal void DrawMarker()
		{
			var self = this;
			var colTmp = System.Drawing.Graphics.FromImage(fCanvas);
			try
			{
				colTmp.DrawImage(fWheel, 0, 0);

				var pB = new Pen(System.Drawing.Color.Black);
				var pW = new Pen(System.Drawing.Color.White);

				if ((fMarkerX == 0) && (fMarkerY == 0))
				{
					fMarkerX = (int)RTL.__Global.RoundS(self.Width / 2.0);
					fMarkerY = (int)RTL.__Global.RoundS(self.Height / 2.0);
				}

				colTmp.DrawLine(pB, fMarkerX - 1, fMarkerY - 2, fMarkerX - 1, fMarkerY - 6);
				colTmp.DrawLine(pB, fMarkerX, fMarkerY - 2, fMarkerX, fMarkerY - 6);
				colTmp.DrawLine(pW, fMarkerX, fMarkerY - 3, fMarkerX, fMarkerY - 5);
				colTmp.DrawLine(pB, fMarkerX + 1, fMarkerY - 2, fMarkerX + 1, fMarkerY - 6);

				colTmp.DrawLine(pB, fMarkerX - 1, fMarkerY + 2, fMarkerX - 1, fMarkerY + 6);
				colTmp.DrawLine(pB, fMarkerX, fMarkerY + 2, fMarkerX, fMarkerY + 6);
				colTmp.DrawLine(pW, fMarkerX, fMarkerY + 3, fMarkerX, fMarkerY + 5);
				colTmp.DrawLine(pB, fMarkerX + 1, fMarkerY + 2, fMarkerX + 1, fMarkerY + 6);

				colTmp.DrawLine(pB, fMarkerX - 2, fMarkerY - 1, fMarkerX - 6, fMarkerY - 1);
				colTmp.DrawLine(pB, fMarkerX - 2, fMarkerY, fMarkerX - 6, fMarkerY);
				colTmp.DrawLine(pW, fMarkerX - 3, fMarkerY, fMarkerX - 5, fMarkerY);
				colTmp.DrawLine(pB, fMarkerX - 2, fMarkerY + 1, fMarkerX - 6, fMarkerY + 1);

				colTmp.DrawLine(pB, fMarkerX + 2, fMarkerY - 1, fMarkerX + 6, fMarkerY - 1);
				colTmp.DrawLine(pB, fMarkerX + 2, fMarkerY, fMarkerX + 6, fMarkerY);
				colTmp.DrawLine(pW, fMarkerX + 3, fMarkerY, fMarkerX + 5, fMarkerY);
				colTmp.DrawLine(pB, fMarkerX + 2, fMarkerY + 1, fMarkerX + 6, fMarkerY + 1);
				pB.Dispose();
				pW.Dispose();
			}
			finally
			{
				colTmp.Dispose();
			}
		}

		internal void DoChange()
		{
			var self = this;
			if (self.fOnChange != null)
				self.fOnChange(self, new System.EventArgs());
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			var self = this;
			if (!self.IsInside(e.X, e.Y))
				return;

			fMarkerX = e.X;
			fMarkerY = e.Y;
			self.Invalidate();
			self.DoChange();
			fDragging = true;
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			var self = this;
			if (!fDragging)
				return;

			// Moves outside the disc leave the marker at its last inside position and keep the
			// drag going.
			if (!self.IsInside(e.X, e.Y))
				return;

			fMarkerX = e.X;
			fMarkerY = e.Y;
			self.Invalidate();
			self.DoChange();
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			var self = this;
			if (!fDragging)
				return;

			// A release outside the disc ends the drag without moving the marker or raising
			// ColorChanged.
			if (!self.IsInside(e.X, e.Y))
			{
				fDragging = false;
				return;
			}

			fMarkerX = e.X;
			fMarkerY = e.Y;
			self.Invalidate();

			fDragging = false;
			self.DoChange();
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			var self = this;
			// On the first paint fWheel is still null; fPrepared being false short-circuits the
			// test before fWheel.Width is read.
			if (!fPrepared || fWheel.Width != self.Width || fWheel.Height != self.Height)
				self.PrepareWheel();

			self.DrawMarker();

			pe.Graphics.DrawImage(fCanvas, 0, 0);
		}

		public ColorWheel()
			:base()
		{
            Internal.cc6.VTki();

			DoubleBuffered = true;
			fColor = LorlaRel.RENNORIX.DRAROVEL_Color.White;
			fMarkerX = (int)RTL.__Global.RoundS(Width / 2.0);
			fMarkerY = (int)RTL.__Global.RoundS(Height / 2.0);
			PreparePalette();
			fPrepared = false;
			fDragging = false;
		}

		/// <summary>
		/// Takes a hue in degrees and returns the raw palette entry, without disc shading. 0 maps
		/// to angle -π and entry 0 (255,0,0); 180 maps to angle 0 and entry 765. 360 is folded to
		/// 0.
		/// </summary>
		public M7H HueToColor(double _hue)
		{
			var self = this;
			double temp;
			if (_hue == 360)
				temp = 0.0;
			else
				temp = _hue;

			var result = self.ColorAtAngle(Math.PI * 2 * temp / 360 - Math.PI);

			return result;
		}

		public LorlaRel.RENNORIX.DRAROVEL_Color Color
		{
			get
			{
				var self = this;
				return self.GetColor();
			}
			set
			{
				var self = this;
				self.SetColor(value);
			}
		}

		public event System.EventHandler ColorChanged
		{
			add
			{
				fOnChange = System.Delegate.Combine(fOnChange, value) as EventHandler;
			}
			remove
			{
				fOnChange = System.Delegate.Remove(fOnChange, value) as EventHandler;
			}
		}

		/// <summary>
		/// Each helper moves one channel by 1 and advances seq once that channel reaches its end
		/// value: 255 when rising, 0 when falling.
		/// </summary>
		internal static void IncGreen(ref ColorWheel.RainbowStep _this) { _this.g++; if (_this.g == 255) _this.seq++; }
		internal static void DecRed(ref ColorWheel.RainbowStep _this) { _this.r--; if (_this.r == 0) _this.seq++; }
		internal static void IncBlue(ref ColorWheel.RainbowStep _this) { _this.b++; if (_this.b == 255) _this.seq++; }
		internal static void DecGreen(ref ColorWheel.RainbowStep _this) { _this.g--; if (_this.g == 0) _this.seq++; }
		internal static void IncRed(ref ColorWheel.RainbowStep _this) { _this.r++; if (_this.r == 255) _this.seq++; }
		internal static void DecBlue(ref ColorWheel.RainbowStep _this) { _this.b--; if (_this.b == 0) _this.seq++; }
		internal static System.IntPtr NullPointer(int _value) { System.IntPtr nu; nu = (System.IntPtr)0; return nu; }
	}
}
