/*
 * Lists colour ramps from the global ramp list as an owner-drawn drop-down, each item showing a
 * gradient strip and the ramp name. Fill keeps only ramps whose MapType shares a flag with
 * ColorSchemas. It renders one strip bitmap per kept ramp into ffRamps, adds the names to Items
 * and records each item's list position in fIndexes. DrawItemEvent and Value both look ramps up
 * through fIndexes. Setting Mode, ColorSchemas or Reverse to a different value runs Fill again.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
	[ToolboxItem(false)]
	public class DRAROVEL_ColorRampComboBox : ComboBox
	{
		internal TObjectList<object> ffRamps;
		internal DRAROVEL_ColorMapMode fMode;
		internal DRAROVEL_ColorSchema fSchema;
		/// <summary>
		/// Maps a combo item index to its index in the global ramp list; ffRamps follows the same
		/// item order.
		/// </summary>
		internal int[] fIndexes;
		internal bool fReverse;

		/// <summary>
		/// Both widths are measured on the first draw that needs them and then kept; dummy is one
		/// space wide and serves as padding.
		/// </summary>
		internal int fNamesMaxWidth;
		internal int dummy;
		internal void _SetMode(DRAROVEL_ColorMapMode _value)
		{
			if (_value != fMode)
			{
				fMode = _value;
				Fill();
			}
		}

		internal void _SetSchema(DRAROVEL_ColorSchema _value)
		{
			if (_value != fSchema)
			{
				fSchema = _value;
				Fill();
			}
		}

		internal void _SetReverse(bool _value)
		{
			if (_value != fReverse)
			{
				fReverse = _value;
				Fill();
			}
		}

		internal void DrawItemEvent(object _sender,DrawItemEventArgs _e)
		{
			if (_e.Index == -1)
				return;

			var colSchemes = 1;

			var index = fIndexes[_e.Index];
			var colSch = LorlaRel.RENNORIX.__Global.GisColorRampList()[index];

			if (colSch.Map != null)
				colSchemes = colSch.Map.Length;
			else
				colSchemes = 0;

			if (colSchemes == 0)
				return;

			//Calculate dummy string length
			if (dummy == 0)
				dummy = (int)RTL.__Global.RoundS(_e.Graphics.MeasureString(new string(' ', 1), _e.Font).Width);

            //Calculate names max width
            if (fNamesMaxWidth == 0)
            {
                for (var i = 0; i < this.Items.Count; i++)
                    fNamesMaxWidth = (int)RTL.__Global.Max(fNamesMaxWidth, RTL.__Global.RoundS(_e.Graphics.MeasureString(LorlaRel.RENNORIX.__Global.GisColorRampList()[fIndexes[i]].Name, _e.Font).Width));
            }

			_e.Graphics.FillRectangle(new SolidBrush(_e.BackColor), _e.Bounds);
			_e.Graphics.DrawRectangle(new Pen(_e.BackColor, 1), _e.Bounds);

			var bmp = ffRamps[_e.Index] as Bitmap;

			// Nearest-neighbour sampling keeps each column's colour when the one-pixel-tall strip
			// is stretched to item height; compositing returns to SourceOver before the text is
			// drawn.
			_e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			_e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
			_e.Graphics.CompositingMode = CompositingMode.SourceCopy;

			_e.Graphics.DrawImage(bmp, 
				_e.Bounds.Left + 1, _e.Bounds.Top + 1,
				_e.Bounds.Width - 1 - fNamesMaxWidth - 2 * dummy,
				_e.Bounds.Height - 1
				);

			_e.Graphics.CompositingMode = CompositingMode.SourceOver;

			var oStringFmt = new StringFormat();
			if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
				oStringFmt.Alignment = StringAlignment.Far;
			else
				oStringFmt.Alignment = StringAlignment.Near;

			var name = LorlaRel.RENNORIX.__Global.GisColorRampList()[index].Name;
			// The name column starts one padding width left of the right edge minus the widest
			// name; a sample string's height centres the text vertically.
			var colRect = new RectangleF(
				(_e.Bounds.Right - fNamesMaxWidth - dummy),
				(_e.Bounds.Top + (RTL.__Global.RoundS((_e.Bounds.Height - _e.Graphics.MeasureString(@"Ay", _e.Font).Height) / 2))),
				fNamesMaxWidth,
				_e.Bounds.Height
			);
			_e.Graphics.DrawString(name, _e.Font, new SolidBrush(_e.ForeColor), colRect, oStringFmt);
			_e.DrawFocusRectangle();
		}

		internal DRAROVEL_Color _GDIToGIS(int _value)
		{
			var r = RTL.__Global.GetRValue((uint)_value);
			var g = RTL.__Global.GetGValue((uint)_value);
			var b = RTL.__Global.GetBValue((uint)_value);

			var colr = DRAROVEL_Color.FromRGB(r, g, b);
			return colr;
		}

		/// <summary>
		/// Fills _rect column by column from _colorfrom toward _colorTo. Column t gets start +
		/// ceil(step * t) for each channel, clamped to 0..255, where step is the channel difference
		/// divided by the width. For red 0 to 255 over 100 columns, step is 2.55: column 1 gets 3
		/// and the last column, 99, gets 253. Any mode other than Continuous fills the rectangle
		/// with the start colour.
		/// </summary>
		internal void _DrawColors(System.Drawing.Graphics _bmp, Rectangle _rect, DRAROVEL_Color _colorfrom, DRAROVEL_Color _colorTo, DRAROVEL_ColorMapMode _mode)
		{
			int cr, cg, cb;

			var r1 = _colorfrom.R;
			var r2 = _colorTo.R;

			var g1 = _colorfrom.G;
			var g2 = _colorTo.G;

			var b1 = _colorfrom.B;
			var b2 = _colorTo.B;
			var colWidth = _rect.Right - _rect.Left;
			// Keeps the step division defined; at zero width the loop below draws nothing.
			if (colWidth == 0)
				colWidth = 1;

			double rs, gs, bs;

			rs = 1.0 * ((r2 - r1)) / colWidth;
			gs = 1.0 * ((g2 - g1)) / colWidth;
			bs = 1.0 * ((b2 - b1)) / colWidth;

			if (_mode == DRAROVEL_ColorMapMode.Continuous)
			{
				var tmp = 0;
				for (var i = _rect.Left; i <= _rect.Right - 1; i++)
				{
					var r = r1 + (int)RTL.__Global.CeilS(rs * tmp);
					if (r > 255)
						cr = 255;
					else if (r < 0)
						cr = 0;
					else
						cr = r;

					var g = g1 + (int)RTL.__Global.CeilS(gs * tmp);
					if (g > 255)
						cg = 255;
					else if (g < 0)
						cg = 0;
					else
						cg = g;

					var b = b1 + (int)RTL.__Global.CeilS(bs * tmp);
					if (b > 255)
						cb = 255;
					else if (b < 0)
						cb = 0;
					else
						cb = b;

					_bmp.DrawLine(new System.Drawing.Pen(System.Drawing.Color.FromArgb(cr, cg, cb), 1), i, _rect.Top, i, _rect.Bottom);

					tmp++;
				}
			}
			else
				_bmp.FillRectangle(new SolidBrush(RTL.__Global.WinFormsColor(_colorfrom)), _rect);
		}

		protected override void Dispose(bool _disposing)
		{
			object o = ffRamps;
			RTL.__Global.FreeObject(ref o);
			ffRamps = (TObjectList<object>)o;
			base.Dispose(_disposing);
		}

		public DRAROVEL_ColorRampComboBox()
			:base()
		{
            global::Internal.cc6.VTki();

			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.DrawItem += new DrawItemEventHandler(this.DrawItemEvent);

			ffRamps = null;
			fIndexes = null;
			fMode = DRAROVEL_ColorMapMode.Continuous;
			fSchema = DRAROVEL_ColorSchema.Diverging | DRAROVEL_ColorSchema.Miscellaneous | DRAROVEL_ColorSchema.Qualitative | DRAROVEL_ColorSchema.Sequential;
			fNamesMaxWidth = 0;
			dummy = 0;
		}

		public void Fill()
		{
			var self = this;

			Bitmap bxm;
			DRAROVEL_ColorMap[] fcm;
			DRAROVEL_ColorMap colbeg, colend;

			object o = ffRamps;
			RTL.__Global.FreeObject(ref o);
			ffRamps = (TObjectList<object>)o;
			SelectedIndex = -1;

			// The count is read again after Init, so a list initialised here is listed in this
			// pass.
			var colSchemes = LorlaRel.RENNORIX.__Global.GisColorRampList().Count;
			if (colSchemes == 0)
			{
				LorlaRel.RENNORIX.__Global.GisColorRampList().Init();
				colSchemes = LorlaRel.RENNORIX.__Global.GisColorRampList().Count;
			}
			
			//fill all
			ffRamps = new TObjectList<object>(true);

			for (var i = 0; i <= colSchemes - 1; i++)
			{
				if ((LorlaRel.RENNORIX.__Global.GisColorRampList()[i].MapType & fSchema) == 0)
					continue;

				// Each strip is one pixel tall and as wide as the control when Fill runs. A map
				// entry's Index is a percentage of that width, so Index 50 on a 200-pixel control
				// starts at x = 100.
				bxm = new Bitmap(self.Width, 1);
				var graphics = Graphics.FromImage(bxm);

				//get real color map
				fcm = LorlaRel.RENNORIX.__Global.GisColorRampList()[i].RealizeColorMap(self.Mode, 0, this.fReverse);

				var colCount = (fcm != null) ? fcm.Length : 0;
				for (var j = 0; j <= colCount - 2; j++)
				{
					colbeg = fcm[j];
					colend = fcm[j + 1];

					var colPosX = RTL.__Global.RoundS(1.0 * ((self.Width)) * colbeg.Index / 100);
					var colPosXEnd = RTL.__Global.RoundS(1.0 * ((self.Width)) * colend.Index / 100);
					self._DrawColors(graphics, new System.Drawing.Rectangle((int)colPosX, 0, (int)(colPosXEnd - colPosX), 1),
						colbeg.RGB, colend.RGB, self.fMode);
				}
				graphics.Dispose();
				ffRamps.Add(bxm);

				// Lets pending window messages run at list entries 0, 20, 40 and so on while
				// strips are built.
				if ((i % 20) == 0)
					Application.DoEvents();
			}

			var cnt = ffRamps.Count;
			// One slot per kept ramp. The loop below applies the same MapType filter, so item
			// indexes run 0..cnt-1 in step with ffRamps.
			Array.Resize(ref fIndexes, cnt);

			//fill combobox
			self.BeginUpdate();
			try
			{
				self.Items.Clear();

				for (var i = 0; i <= colSchemes - 1; i++)
				{
					if ((LorlaRel.RENNORIX.__Global.GisColorRampList()[i].MapType & fSchema) == 0)
						continue;

					var index = self.Items.Add(LorlaRel.RENNORIX.__Global.GisColorRampList()[i].Name);
					fIndexes[index] = i;
				}
			}
			finally
			{
				self.EndUpdate();
			}
		}

		public DRAROVEL_ColorMap[] Value(int _subClass = -1)
		{
			var self = this;
			// Returns null when nothing is selected. Otherwise the selected ramp is realised again
			// with the current Mode, the given subclass and Reverse.
			if ((SelectedIndex >= 0) && (SelectedIndex < LorlaRel.RENNORIX.__Global.GisColorRampList().Count))
			{
				var index = fIndexes[SelectedIndex];
				var fcm = LorlaRel.RENNORIX.__Global.GisColorRampList()[index].RealizeColorMap(self.Mode, _subClass, fReverse);
				return fcm;
			}
			else
				return null;
		}

		public DRAROVEL_ColorMapMode Mode
		{
			get
			{
				return fMode;
			}
			set
			{
				var self = this;
				self._SetMode(value);
			}
		}

		public DRAROVEL_ColorSchema ColorSchemas
		{
			get
			{
				return fSchema;
			}
			set
			{
				var self = this;
				self._SetSchema(value);
			}
		}

		public bool Reverse
		{
			get
			{
				return fReverse;
			}
			set
			{
				var self = this;
				self._SetReverse(value);
			}
		}
	}
}
