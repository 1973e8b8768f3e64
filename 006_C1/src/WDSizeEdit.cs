/*
 * Provides size choices in two forms: SizePresetItem tiles for a fixed or custom pixel size, and a
 * PresetSizePanel row with three radio-style buttons for 16, 20 and 32. The panel keeps the
 * buttons mutually exclusive. Each button's Toggled event reaches _rb_CheckedChanged, which
 * unchecks the other buttons and raises SizeChanged. The buttons don't draw their own check
 * glyphs. Instead, each asks its parent panel for an image per CheckBoxState, and the panel draws
 * that image once as a circle bitmap and caches it by state.
 */
using static C1.Win.Ribbon.Localization.DesignStrings;
using System;
using System.Collections.Generic;
using System.Linq;
using C1.Framework;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

	internal class SizePresetItem : IconTextButton
	{
		internal SizePresetItem(Size size) : base()
		{
			_size = size;
			// Height comes first, so Size(32, 16) is shown as "16 x 32 px".
			PrimaryText = $"{size.Height} x {size.Width} px";
			SecondaryText = MiscStrings.Recommended;
		}
		#region CONSTRUCTORS
		/// <summary>
		/// The custom tile leaves PresetSize at the default Size of 0 x 0.
		/// </summary>
		internal SizePresetItem() : base()
		{
			PrimaryText = MiscStrings.Custom;
			SecondaryText = MiscStrings.Optional;
		}
		#endregion
		#region FIELDS
		readonly Size _size;
		#endregion
		#region PROPERTIES
		internal System.Drawing.Size PresetSize => _size;
		#endregion
	}

	internal class PresetSizePanel : RowPanel,IDisposable
	{
		#region FIELDS
		readonly SizeRadioButton _sm16;
		readonly SizeRadioButton _sm20;
		readonly SizeRadioButton _lg32;
		readonly Dictionary<CheckBoxState, Image> _imageCache;
		#endregion
		#region CONSTRUCTORS
		#region internal
		internal PresetSizePanel() : base()
		{
			_imageCache = new Dictionary<CheckBoxState, Image>();

			Style = new Style() { Margins = 4, VerticalAlignment = Alignment.CenterTop, ChildSpacing = new Size(4, 0) };
			var label = new TextElement() { Text = MiscStrings.PresetSize };
			Children.Add(label);

			_sm16 = new SizeRadioButton() { Label = MiscStrings.Size16 };
			_sm16.Toggled += _rb_CheckedChanged;
			Children.Add(_sm16);

			_sm20 = new SizeRadioButton() { Label = MiscStrings.Size20 };
			_sm20.Toggled += _rb_CheckedChanged;
			Children.Add(_sm20);

			_lg32 = new SizeRadioButton() { Label = MiscStrings.Size32 };
			_lg32.Toggled += _rb_CheckedChanged;
			Children.Add(_lg32);

		}
		#endregion
		#region Dispose
		protected override void FinalizeUI()
		{
			base.FinalizeUI();
			// Drops the cached entries. Only ClearImageCache disposes the bitmaps themselves.
			_imageCache.Clear();
		}
		/// <summary>
		/// Releases resources associated with the panel.
		/// </summary>
		public void Dispose()
		{
			// Disposes the Style of each direct child and of that child's own children, two levels
			// deep, then empties the image cache.
			if (this.HasChildren)
			{
				foreach (Element element in this.Children)
				{
					if (element.HasChildren)
					{
						foreach (Element c in element.Children)
						{
							c.Style?.Dispose();
						}
					}
					element.Style?.Dispose();
				}
			}
			_imageCache.Clear();
		}
		#endregion
		#endregion CONSTRUCTORS

		#region PROPERTIES
		#region public
		public int SelectedSize
		{
			get 
			{ 
				if (_sm16.Checked) return 16;
				if (_sm20.Checked) return 20;
				// Falls back to 32 whenever neither 16 nor 20 is checked, including when no button
				// is checked at all.
				return 32;
			}
			set
			{
				switch (value)
				{
					case 16: _sm16.Checked=true;break;
					case 20:_sm20.Checked=true;break;
					// Any value other than 16 or 20, such as 24 or 0, selects 32. Setting Checked
					// fires Toggled, which unchecks the other buttons and raises SizeChanged.
					default:_lg32.Checked=true;break;
				}
			}
		}
		#endregion
		#endregion

		#region METHODS
		#region public
		public Image GetCachedImage(CheckBoxState a)
		{
			// Draws the bitmap on the first request for a state and returns that same Image
			// afterwards. A state that GetImageInternal rejects throws before anything is cached.
			if (!_imageCache.ContainsKey(a))
				_imageCache.Add(a, GetImageInternal(a));
			return _imageCache[a];
		}

		public void ClearImageCache()
		{
			foreach (Image image in _imageCache.Values)
			{
				image.Dispose();
			}
			_imageCache.Clear();
		}
		#endregion
		#region private
		private Image GetImageInternal(CheckBoxState cbState)
		{
			#region checks
			var state = cbState;
			List<CheckBoxState> listCBS = new List<CheckBoxState>()
				{
					CheckBoxState.CheckedNormal,
					CheckBoxState.CheckedHot,
					CheckBoxState.CheckedPressed,
					CheckBoxState.UncheckedNormal,
					CheckBoxState.UncheckedHot,
					CheckBoxState.UncheckedPressed
				};
			// Only the six plain checked or unchecked states are accepted. Mixed and disabled
			// states throw an ArgumentException that lists the allowed ones.
			if (!listCBS.Any(x => x == state))
			{
				throw new ArgumentException($"Invalid function argument! Should be:{Environment.NewLine}{string.Join(Environment.NewLine, listCBS.Select(x => x.ToString()).ToArray())}");
			}
			#endregion

			var ans = Color.White;
			var bord = Color.Black;

			bool CBSChecked(CheckBoxState a)
			{
				switch (a)
				{
					case CheckBoxState.CheckedNormal:
					case CheckBoxState.CheckedHot:
					case CheckBoxState.CheckedPressed: return true;
					default: return false;
				}
			}
			// Checked states get a white circle with a black border and a black centre dot.
			// Unchecked states get the ring only.
			if (CBSChecked(cbState))
				return GetCircle(ans, bord, bord);
			return GetCircle(ans, bord);
		}

		Image GetCircle(Color fillcolor, Color stroke)
		{
			int h = ScaleToDeviceDPI(12);
			Bitmap ans = new Bitmap(h, h, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			using (var gr = Graphics.FromImage(ans))
			{
				gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				var bw = ScaleToDeviceDPI(1);
				using (Brush br = new SolidBrush(fillcolor))
				{
					// The ellipse spans h - bw pixels so that the pen of width bw stays inside the
					// bitmap's edge.
					gr.FillEllipse(br, 0, 0, ans.Width - bw, ans.Height - bw);
				}
				using (Pen pen = new Pen(stroke, bw))
				{
					gr.DrawEllipse(pen, 0, 0, ans.Width - bw, ans.Height - bw);
				}
			}
			return ans;
		}

		Image GetCircle(Color fillcolor, Color stroke, Color innercolor)
		{
			int h = ScaleToDeviceDPI(12);
			Bitmap ans = new Bitmap(h, h, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			using (var gr = Graphics.FromImage(ans))
			{
				gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				var bw = ScaleToDeviceDPI(1);
				using (Brush br = new SolidBrush(fillcolor))
				{
					gr.FillEllipse(br, 0, 0, ans.Width - bw, ans.Height - bw);
				}
				using (Pen pen = new Pen(stroke, bw))
				{
					gr.DrawEllipse(pen, 0, 0, ans.Width - bw, ans.Height - bw);
				}
				using (Brush br = new SolidBrush(innercolor))
				{
					var mr = ScaleToDeviceDPI(5);
					// Centres the dot. With h 12, mr 5 and bw 1, inner = (12 - 5 - 1) / 2 = 3.
					// With bw 2 the result is 2.5, which rounds to even, giving 2.
					var inner = (int)Math.Round((double)(h - mr - bw) / 2, MidpointRounding.ToEven);
					gr.FillEllipse(br, inner, inner, mr, mr);
				}
			}
			return ans;
		}

		private void _rb_CheckedChanged(object sender, EventArgs e)
		{
			var rb = sender as SizeRadioButton;
			// Reacts only to a button becoming checked. The unchecks done here fire Toggled again
			// but stop at this test.
			if (rb.Checked)
			{
				foreach (SizeRadioButton check in Children.Cast<Element>().Where(x => x is SizeRadioButton))
				{
					if (!ReferenceEquals(check, rb))
					{
						check.Checked = false;
					}
				}
				CheckedChanged();
			}
		}
		#endregion
		#region events
		public event EventHandler SizeChanged;

		void CheckedChanged()
		{
			SizeChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion
		#endregion
	}

	class SizeRadioButton : CheckButtonElement
	{
		internal SizeRadioButton()
		{
			HitTestable = true;
			CheckBoxIndex = 0;
			Style = new Style() { VerticalAlignment = Alignment.CenterTop };
			Children[0].Style = new Style();
			this._label = GetTextElement(true);
			_label.Style = new Style() { FontPadding = true };
		}
		
		public string Label { get => this._label.Text; set => this._label.Text = value; }
		
		#region event
		public event EventHandler Toggled;
		#endregion

		#region overrides
		protected override void OnCheckedChanged()
		{
			base.OnCheckedChanged();
			Toggled?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnClick()
		{
			// Clicks on an already checked button are ignored, so clicking a checked button can't
			// uncheck it.
			if (!Checked)
				base.OnClick();
		}
		#endregion

		#region fields
		readonly TextElement _label;
		#endregion
		#region methods
		public override Image GetCheckboxImage(CheckBoxState a)
		{
			// The button must sit inside a PresetSizePanel. Otherwise the cast yields null and
			// this call throws a NullReferenceException.
			return (GetParentOfType(typeof(PresetSizePanel)) as PresetSizePanel).GetCachedImage(a);
		}
		#endregion
	}
