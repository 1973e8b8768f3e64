using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.Design;

using C1.Util.Styles;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Wraps one Style2 and forwards drawing, measuring and attribute access to it; every
	/// property reads or writes an attribute on that node.
	/// </summary>
	[
		TypeConverter(typeof(c1ChartTypeConverter))
	]
	public class baseChartStyle
	{
		private baseChartBorder _border;
		private Style2 _style, _default;
		private const string _DEFAULT_STYLE = ".default";
		private StyleChangedHandler2 _styleChanged;
		private Image _img;

		/// <summary>
		/// Subscribes to the node's Changed event so node edits are re-raised as ChartStyleChanged
		/// from this wrapper.
		/// </summary>
		internal baseChartStyle(Style2 s)
		{
			_style = s;
			_border = new baseChartBorder(this);

			_style.StyleChanged3 += new StyleChangedHandler(this.s_StyleChanged);
		}
		internal baseChartStyle(Style2 s, bool visible)
		{
			_style = s;
			_border = new baseChartBorder(this, visible);

			_style.StyleChanged3 += new StyleChangedHandler(this.s_StyleChanged);
		}
		
		/// <summary>
		/// Add and remove retry with CompareExchange until no other thread swapped the delegate in
		/// between, so concurrent subscribers are not lost.
		/// </summary>
		internal event StyleChangedHandler2 StyleChanged
		{
			add
			{
				StyleChangedHandler2 handler; 
				StyleChangedHandler2 curHandler = _styleChanged; 
				do 
				{ 
					handler = curHandler; 
					StyleChangedHandler2 newHandler = (StyleChangedHandler2)Delegate.Combine(handler, value); 
					curHandler = System.Threading.Interlocked.CompareExchange<StyleChangedHandler2>(ref _styleChanged, newHandler, handler); 
				} 
				while (curHandler != handler); 
			}
			remove
			{
				StyleChangedHandler2 handler; 
				StyleChangedHandler2 curHandler = _styleChanged; 
				do 
				{ 
					handler = curHandler; 
					StyleChangedHandler2 newHandler = (StyleChangedHandler2)Delegate.Remove(handler, value); 
					curHandler = System.Threading.Interlocked.CompareExchange<StyleChangedHandler2>(ref _styleChanged, newHandler, handler); 
				} 
				while (curHandler != handler); 
			}
		}

		private void OnStyleChanged(ChartStyleEventArgs e)
		{
			// The null check guards against raising with no subscribers; the field is read twice,
			// so a removal between the check and the call can race.
			if (_styleChanged != null)
				_styleChanged(this, e);
		}

		private void s_StyleChanged(object sender, DataEventArgs a)
		{
			ChartStyleEventArgs nevent = new ChartStyleEventArgs(this, a);
			this.OnStyleChanged(nevent);
		}

		public virtual void Draw(Graphics g, Rectangle r, string s, Image img)
		{
			_style.DrawTextAndImage(g, r, s, img);
		}

		public virtual void Draw(Graphics g, Rectangle r, string s, Image img, Double orientationAngle)
		{
			_style.DrawRotatedTextAndImage(g, r, s, img, orientationAngle);
		}

		public virtual void Draw(Graphics g, Rectangle r, string s, Image img, Double orientationAngle, PointF orientationPivot)
		{
			_style.DrawRotatedContent(g, r, s, img, orientationAngle, orientationPivot);
		}

		internal void DrawContent(Graphics g, Rectangle r, string s)
		{
			DrawContent(g, r, s, null);
		}

		public virtual void DrawContent(Graphics g, Rectangle r, string s, Image img)
		{
			_style.DrawContent(g, r, s, img);
		}

		public virtual void DrawNoBorder(Graphics g, Rectangle r, string s, Image img)
		{
			_style.DrawFrame(g, r, s, img);
		}

		public virtual void DrawBorder(Graphics g, Rectangle r)
		{
			_style.DrawBackground(g, r);
		}

		internal Style2 GetStyleNode()
		{
			return _style;
		}

		public int GetWidth(Graphics g, int height, string str, Image img)
		{
			return _style.MeasureTextAt(g, height, str, img);
		}
		public int GetHeight(Graphics g, int width, string str, Image img)
		{
			return _style.MeasureTextWidth(g, width, str, img);
		}

		public SizeF GetSize(Graphics g, SizeF sz, string str, Image img)
		{
			return _style.MeasureContentSize(g, sz, str, img);
		}

		/// <summary>
		/// Integer overload measures in floating point and truncates, so a width of 10.9 comes back
		/// as 10.
		/// </summary>
		public Size GetSize(Graphics g, Size sz, string str, Image img)
		{
			SizeF fsz = new SizeF(sz.Width, sz.Height);
			fsz = GetSize(g, fsz, str, img);
			return new Size((int)fsz.Width, (int)fsz.Height);
		}

		internal int GetContentWidth(Graphics g, int height, string str)
		{
			return GetContentWidth(g, height, str, null);
		}
		internal int GetContentHeight(Graphics g, int width, string str)
		{
			return GetContentHeight(g, width, str, null);
		}

		public int GetContentWidth(Graphics g, int height, string str, Image img)
		{
			return _style.MeasureTextExtentAt(g, height, str, img);
		}
		public int GetContentHeight(Graphics g, int width, string str, Image img)
		{
			return _style.CalculateTextFit(g, width, str, img);
		}

		public SizeF GetContentSize(Graphics g, SizeF sz, string str, Image img)
		{
			return _style.MeasureContentFit(g, sz, str, img);
		}

		public Size GetContentSize(Graphics g, Size sz, string str, Image img)
		{
			SizeF fsz = new SizeF(sz.Width, sz.Height);
			fsz = GetContentSize(g, fsz, str, img);
			return new Size((int)fsz.Width, (int)fsz.Height);
		}

		public Rectangle GetInnermostRect(Rectangle r)
		{
			return _style.GetContentRectangle(r);
		}

		/// <summary>
		/// Only the 90 and 270 rotations count as vertical; the VerticalText attribute is not
		/// consulted.
		/// </summary>
		public bool IsVertical()
		{
			C1.Util.Styles.RotationEnum rot = (C1.Util.Styles.RotationEnum)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Rotation);
			return (rot == C1.Util.Styles.RotationEnum.Rotate90 || rot == C1.Util.Styles.RotationEnum.Rotate270);
		}

		/// <summary>
		/// Unsubscribes before removing the node from its repository, so no change event from the
		/// removal reaches this wrapper.
		/// </summary>
		internal void Detach()
		{
			_style.StyleChanged3 -= new StyleChangedHandler(this.s_StyleChanged);
			_style.GetSheet().RemoveStyle(_style);
		}

		internal C1.Util.Styles.AlignHorzEnum ParseHorzAlign(string name)
		{
			return _style.GetHorizontalAlignment(name);
		}

		#region Properties
		//
		// Properties
		//
		[
			LocalizedDescription("Gets the border object"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		public baseChartBorder Border
		{
			get
			{
				return _border;
			}
		}

		internal bool HasBorder()
		{
			// A shared border keeps its state on the style node, so presence is the attribute;
			// otherwise any style but None counts as a border.
			if (_border.IsShared)
			{
				return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
			}
			else
			{
				return !(Border.BorderStyle == BorderStyleEnum.None);
			}
		}
		internal bool HasOwnBorder()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
		}
		internal void ClearBorder()
		{
			if (_border.IsShared)
			{
				_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.Border);
			}
			else
			{
				Border.BorderStyle = BorderStyleEnum.None;
			}
		}

		[
			LocalizedDescription("Gets or sets the backcolor"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		public Color BackColor
		{
			get
			{
				// The cast assumes the BackColor attribute always holds a SolidBrush, as the
				// setter stores.
				return ((SolidBrush)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor)).Color;
			}
			set
			{
				// An empty color on a style whose name starts with "Control" falls back to the
				// system control color instead of being stored as empty.
				if (value.IsEmpty && _style.Name.StartsWith("Control"))
				{
					value = SystemColors.Control;
				}				
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor, new SolidBrush(value));
			}
		}
		internal bool HasBackColor()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor);
		}
		internal void ResetBackColor()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor);
		}

		[
			LocalizedDescription("Gets or sets the forecolor"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		public Color ForeColor
		{
			get
			{
				return ((SolidBrush)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.ForeColor)).Color;
			}
			set
			{
				if (value.IsEmpty && _style.Name.StartsWith("Control"))
				{
					value = SystemColors.ControlText;
				}				
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.ForeColor, new SolidBrush(value));
			}
		}
		internal bool HasForeColor()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.ForeColor);
		}
		internal void ResetForeColor()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.ForeColor);
		}

		[
			LocalizedDescription("Gets the font object"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		public Font Font
		{
			get
			{
				return (Font)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Font);
			}
			set
			{
				// The font is passed through the size limiter before it is stored, so the stored
				// font can differ from the one assigned.
				value = ChartMath.LimitFontSize(value);
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.Font, value);
			}
		}
		internal bool HasFont()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.Font);
		}
		internal void ResetFont()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.Font);
		}

		[
			LocalizedDescription("Gets or sets the opaqueness of the background"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		public bool Opaque
		{
			get
			{
				return (bool)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Opaque);
			}
			set
			{
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.Opaque, value);
			}
		}
		internal bool HasOpaque()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.Opaque);
		}
		internal void ResetOpaque()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.Opaque);
		}

		[
			LocalizedDescription("Gets or sets the text horizontal alignment"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		internal C1.Util.Styles.AlignHorzEnum HorizontalAlignment
		{
			get
			{
				return (C1.Util.Styles.AlignHorzEnum)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignHorz);
			}
			set
			{
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignHorz, value);
			}
		}
		internal bool HasTextHorizontalAlignment()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.AlignHorz);
		}
		internal void ResetTextHorizontalAlignment()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.AlignHorz);
		}

		[
			LocalizedDescription("Gets or sets the text vertical alignment"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		internal C1.Util.Styles.AlignVertEnum TextVerticalAlignment
		{
			get
			{
				return (C1.Util.Styles.AlignVertEnum)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignVert);
			}
			set
			{
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignVert, value);
			}
		}
		internal bool HasTextVerticalAlignment()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.AlignVert);
		}
		internal void ResetTextVerticalAlignment()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.AlignVert);
		}

		[
			LocalizedDescription("Gets or sets the image alignment"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		internal C1.Util.Styles.AlignImageEnum AlignImage
		{
			get
			{
				return (C1.Util.Styles.AlignImageEnum)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignImage);
			}
			set
			{
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.AlignImage, value);
			}
		}
		internal bool HasImageAlignment()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.AlignImage);
		}
		internal void ResetImageAlignment()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.AlignImage);
		}

		[
			LocalizedDescription("Gets or sets the text orientation"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		internal C1.Util.Styles.RotationEnum TextRotation
		{
			get
			{
				return (C1.Util.Styles.RotationEnum)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Rotation);
			}
			set
			{
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.Rotation, value);
			}
		}
		internal bool HasTextRotation()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.Rotation);
		}
		internal void ResetTextRotation()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.Rotation);
		}

		[
			LocalizedDescription("Gets or sets whether text automatically wraps"),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		public bool Autowrap
		{
			get
			{
				return (bool)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Wrap);
			}
			set
			{
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.Wrap, value);
			}
		}
		internal bool HasAutowrap()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.Wrap);
		}
		internal void ResetAutowrap()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.Wrap);
		}

		[LocalizedDescription("Gets or sets whether text is displayed vertically.  VerticalText allows some double byte characters to be rendered from top to bottom instead of left to right. For single byte characters VerticalText appears as rotated text, 90 degrees in the clockwise direction."),
			LocalizedCategory("Appearance"),
			RefreshProperties(RefreshProperties.Repaint)
		]
		public bool VerticalText
		{
			get { return (bool)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.VerticalText); }
			set { _style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.VerticalText, value); }
		}
		internal bool HasVerticalText()
		{
			return _style.HasAttribute(C1.Util.Styles.StyleAttributesEnum.VerticalText);
		}
		internal void ResetVerticalText()
		{
			_style.RemoveAttribute(C1.Util.Styles.StyleAttributesEnum.VerticalText);
		}
		#endregion

		/// <summary>
		/// True when the node holds any attribute of its own.
		/// </summary>
		internal bool HasDependents()
		{
			return _style.GetAttributeCount() != 0;
		}

		internal void ReleaseStyle()
		{
			_style.ClearAttributes();
		}

		/// <summary>
		/// Unhooks the old node first so it no longer raises events here, and syncs the border to
		/// the new node before hooking it.
		/// </summary>
		internal void SetStyleNode(Style2 c)
		{
			if (_style != null)
			{
				_style.StyleChanged3 -= new StyleChangedHandler(this.s_StyleChanged);
			}
			this._style = c;
			this._border.SyncColor(); // sync border
			_style.StyleChanged3 += new StyleChangedHandler(this.s_StyleChanged);
			Style2 obj = _style.GetParent();
			// Picks up an existing ".default" parent only once; a _default already set is kept.
			if ((obj != null) && (!obj.Equals(_style)))
			{
				string defaultStyleName = _style.GetName() + _DEFAULT_STYLE;
				if ((obj.GetName() == defaultStyleName) && (_default == null))
				{
					StyleManager sg = _style.GetSheet();
					_default = sg.GetStyle(defaultStyleName);
				}
			}
		}

		internal void SetStyleNodeByName(string name, Style2 s)
		{
			// The name is resolved in the repository of the node passed in, not the current one;
			// nothing happens while no node is attached.
			if (_style != null)
			{
				Style2 basestyle = s.GetSheet().GetStyle(name);
				this.SetStyleNode(basestyle);
			}
		}

		internal void SetStyleNodeKeepName(Style2 c)
		{
			string name = _style.Name;
			this.SetStyleNodeByName(name, c);
		}

		internal string GetStyleName()
		{
			return _style.Name;
		}

		/// <summary>
		/// Reuses an existing style of that name, otherwise adds one parented to this node; a null
		/// name always adds a new style.
		/// </summary>
		internal baseChartStyle CreateChildStyle(string name, bool visible)
		{
			StyleManager sg = _style.GetSheet();
			Style2 style = null;
			if (name != null && sg.ContainsStyle(name))
			{
				style = sg.GetStyle(name);
			}
			else
			{
				style = sg.CreateStyle(name, _style);
			}
			baseChartStyle cs = new baseChartStyle(style, visible);
			// The constructor has already subscribed, so this second subscription makes the child
			// raise each change twice.
			cs._style.StyleChanged3 += new StyleChangedHandler(cs.s_StyleChanged);

			return cs;
		}
		
		internal baseChartStyle CreateChildStyle(string name)
		{
			return CreateChildStyle(name, true);
		}
		
		/// <summary>
		/// Moves this node's own attributes into a "&lt;name&gt;.default" parent and clears them,
		/// so they become inherited defaults that later settings override.
		/// </summary>
		public void setAsDefaultStyle(bool accumulate)
		{
			string defaultStyleName = _style.GetName() + _DEFAULT_STYLE;
			if (_default != null)
			{
				// The cached default is reused only while it is still this node's parent under the
				// expected name; otherwise it is dropped and rebuilt below.
				if (_default.GetName() == defaultStyleName && _default.Equals(_style.GetParent()))
				{
					// With accumulate set, old default attributes stay and the copied ones are
					// added over them.
					if(!accumulate)
						_default.ClearAttributes();
					_style.CopyAttributesTo(_default);
					_style.ResetAttributes();
				}
				else
				{
					_default = null;
				}
			}
			if (_default == null)
			{
				StyleManager sg = _style.GetSheet();
				// The new default is inserted between this node and its former parent, so the
				// inheritance chain keeps the old ancestors.
				_default = sg.CreateStyle(defaultStyleName, _style.GetParent());
				_style.CopyAttributesTo(_default);
				_style.SetParent(_default, false);
				_style.ResetAttributes();
			}
		}
		public void setAsDefaultStyle()
		{
			setAsDefaultStyle(false);
		}

		#region C1Chart2D Styles

		/// <summary>
		/// Gets or sets the background color for the area.
		/// </summary>
		/// <value>A value of type Color that represent the color of the background area.</value>
		public Color BackColor2
		{
			get { return (Color)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor2); }
			set { _style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.BackColor2, value); }
		}

		/// <summary>
		/// Gets or sets the gradient style applied to background.
		/// </summary>
		/// <value>A GradientStyleEnum value that represent the gradient style used to fill the background.</value>
		internal C1.Win.C1Themes.Shared.C1MapGradientStyle GradientStyle
		{
			get { return (C1.Win.C1Themes.Shared.C1MapGradientStyle)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.GradientStyle); }
			set 
			{ 
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.GradientStyle, value);
				// Gradient and hatch exclude each other: setting a gradient other than None resets
				// the hatch to None.
				if (value != C1.Win.C1Themes.Shared.C1MapGradientStyle.None && HatchStyle != C1.Util.Styles.HatchStyleEnum.None)
				{
					_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.HatchStyle, C1.Util.Styles.HatchStyleEnum.None);
				}
			}
		}

		/// <summary>
		/// Gets or sets the hatch style applied to background.
		/// </summary>
		/// <value>A HatchStyleEnum that represent the hatch style used to fill the background.</value>
		internal C1.Util.Styles.HatchStyleEnum HatchStyle
		{
			get { return (C1.Util.Styles.HatchStyleEnum)_style.GetAttribute(C1.Util.Styles.StyleAttributesEnum.HatchStyle); }
			set 
			{ 
				_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.HatchStyle, value);
				// The reverse of the rule in GradientStyle: a hatch other than None resets the
				// gradient to None.
				if (value != C1.Util.Styles.HatchStyleEnum.None && GradientStyle != C1.Win.C1Themes.Shared.C1MapGradientStyle.None)
				{
					_style.SetAttribute(C1.Util.Styles.StyleAttributesEnum.GradientStyle, C1.Win.C1Themes.Shared.C1MapGradientStyle.None);
				}
			}
		}

		public Image Image
		{
			get { return _img; }
			set
			{
				// The change event fires only when a different image reference is assigned.
				if (value != _img)
				{
					_img = value;
					this.OnStyleChanged(new ChartStyleEventArgs(this));
				}
			}
		}

		#endregion
	}
}
