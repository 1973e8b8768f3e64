using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.BrataRel.Localization;
using C1.Win.BrataRel.Design;

namespace C1.Win.BrataRel
{
	using C1.Win.C1SuperTooltip;

	/// <summary>
	///     Provides properties to customize appearance and behavior of the tooltips
	///     used for describing the on-screen keyboard.
	/// </summary>
	[TypeConverter(typeof(GenericExpandableConverter))]
	public class ToolTipSettings
	{
		/// <summary>
		/// Every property reads and writes straight through to this tooltip, so this class holds no
		/// copy of the current values; only the defaults and the "was set" flags live here.
		/// </summary>
		private C1SuperTooltipBase _toolTip;
		private Font _defaultFont;
		private ToolTipGradient _defaultBackgroundGradient = ToolTipGradient.Blue;
		private Color _defaultBorderColor = Color.Gray;
		private Color _defaultForeColor = SystemColors.InfoText;
		private Color _defaultBackColor = SystemColors.Info;
		private bool _defaultBorder = true;
		private bool _defaultShadow = true;
		private bool _defaultRoundedCorners = true;
		private bool _defaultUseFading = true;
		/// <summary>
		/// These flags record an explicit assignment, so a value that was set equal to its default
		/// is still serialized and still survives a later change of that default.
		/// </summary>
		private bool _backgroundGradientSet,
					 _shadowSet, 
					 _borderSet, 
					 _roundedCornersSet, 
					 _useFadingSet;

		/// <summary>
		/// The defaults are pushed into the tooltip here so that the property getters report them
		/// before any setter has run.
		/// </summary>
		internal ToolTipSettings(C1SuperTooltipBase toolTip, Font font)
		{
			_toolTip = toolTip;
			_defaultFont = font;

			toolTip.AutomaticDelay = 500;
			toolTip.AutoPopDelay = 5000;
			toolTip.BorderColor = _defaultBorderColor;
			toolTip.BackgroundGradient = _defaultBackgroundGradient;
			toolTip.Font = font;
		}


		#region Properties

		/// <summary>
		///     Gets or sets a value indicating whether the tooltip is currently active.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("ToolTipSettings.Active", "Gets or sets a value indicating whether the tooltip is currently active.")]
		[DefaultValue(true)]
		public bool Active
		{
			get { return _toolTip.Active; }
			set { _toolTip.Active = value; }
		}

		/// <summary>
		///     The automatic delay for the rich tooltip.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("ToolTipSettings.AutomaticDelay", "The automatic delay for the rich tooltip.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(500)]
		public int AutomaticDelay
		{
			get
			{
				return _toolTip.AutomaticDelay;
			}

			set
			{
				// A negative delay becomes the 500 ms default rather than being passed on to the
				// tooltip.
				if (value < 0)
					value = 500;
				// Assigning -1 makes AutoPopDelay fall back to 5000, so every change of
				// AutomaticDelay discards a custom AutoPopDelay; set AutoPopDelay after
				// AutomaticDelay or it is lost.
				_toolTip.AutomaticDelay = value;

				// Reset other properties that depend on AutomaticDelay.
				AutoPopDelay = -1;
			}
		}

		/// <summary>
		///     The period of time (in milliseconds) the tooltip remains visible if 
		///     the mouse pointer is stationary within a control.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("ToolTipSettings.AutoPopDelay", "The period of time (in milliseconds) the tooltip remains visible if the mouse pointer is stationary within a control.")]
		[DefaultValue(5000)]
		public int AutoPopDelay
		{
			get
			{
				return _toolTip.AutoPopDelay;
			}

			set
			{
				// A negative value means "use the default" and becomes 5000 ms; Load and the
				// AutomaticDelay setter both rely on this.
				if (value < 0)
					value = 5000;
				_toolTip.AutoPopDelay = value;
			}
		}

		/// <summary>
		///     Indicates whether a tooltip window is displayed even when its parent control 
		///     is not active.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("ToolTipSettings.ShowAlways", "Indicates whether a tooltip window is displayed even when its parent control is not active.")]
		[DefaultValue(false)]
		public bool ShowAlways
		{
			get
			{
				return _toolTip.ShowAlways;
			}

			set
			{
				_toolTip.ShowAlways = value;
			}
		}

		/// <summary>
		///     The time that passes before the tooltip appears.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("ToolTipSettings.InitialDelay", "The time that passes before the tooltip appears.")]
		public int InitialDelay
		{
			get { return _toolTip.InitialDelay; }
            set
            {
                // A negative value routes to the reset, which copies AutomaticDelay; with
                // AutomaticDelay at 500, setting -1 gives 500.
                if (value >= 0)
                {
                    _toolTip.InitialDelay = value;
                }
                else
                {
                    ResetInitialDelay();
                }
            }


		}

		/// <summary>
		///     Determines whether the InitialDelay property should be serialized.
		/// </summary>
		protected bool ShouldSerializeInitialDelay()
		{
			// InitialDelay has no fixed default; it counts as default while it equals
			// AutomaticDelay, so a changed AutomaticDelay turns an untouched InitialDelay into a
			// serialized one unless it is reset.
			return InitialDelay != AutomaticDelay;
		}

		/// <summary>
		///     This is called at Designtime
		/// </summary>
		protected void ResetInitialDelay()
		{
			InitialDelay = AutomaticDelay; // Use same initialDelay as automaticDelay
		}


		/// <summary>
		///     The length of time that must transpire before subsequent tooltip windows appear 
		///     as the mouse pointer moves from one control to another.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("ToolTipSettings.ReshowDelay", "The length of time that must transpire before subsequent tooltip windows appear as the mouse pointer moves from one control to another.")]
		public int ReshowDelay
		{
			get { return _toolTip.ReshowDelay; }
            set
            {
                // A negative value routes to the reset, which uses a fifth of AutomaticDelay.
                if (value >= 0)
                {
                    _toolTip.ReshowDelay = value;
                }
                else
                {
                    ResetReshowDelay();
                }
            }

        }

		/// <summary>
		///     Determines whether the ReshowDelay property should be serialized.
		/// </summary>
		protected bool ShouldSerializeReshowDelay()
		{
			// The implied default is a fifth of AutomaticDelay with integer division; for 500 that
			// is 100, and for 503 it is also 100.
			return ReshowDelay != AutomaticDelay / 5;
		}

		/// <summary>
		/// Resets ReshowDelay to its derived default.
		/// </summary>
		protected void ResetReshowDelay()
		{
			ReshowDelay = AutomaticDelay / 5;	// Use a fifth of automaticDelay
		}


		/// <summary>
		///     Specifies a background gradient for the tooltips.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.BackgroundGradient", "Specifies a background gradient for the tooltips.")]
		public ToolTipGradient BackgroundGradient
		{
			get
			{
				return _toolTip.BackgroundGradient;
			}

			set
			{
				_toolTip.BackgroundGradient = value;
				_backgroundGradientSet = true;
			}
		}

		/// <summary>
		///     Determines whether the BackgroundGradient property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeBackgroundGradient()
		{
			return _backgroundGradientSet;
		}

		/// <summary>
		///     This is called at Designtime through the PropertyGrid.
		/// </summary>
		protected void ResetBackgroundGradient()
		{
			// This writes the tooltip directly instead of going through the setter, because the
			// setter would set the flag again.
			_toolTip.BackgroundGradient = _defaultBackgroundGradient;
			_backgroundGradientSet = false;
		}


		/// <summary>
		///     The background color of the tooltip window.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.BackColor", "The background color of the tooltip window.")]
		public Color BackColor
		{
			get { return _toolTip.BackColor; }
			set
			{
				// Avoid bad transparency
				if (value.A < 255)
					value = _defaultBackColor;

				_toolTip.BackColor = value;
			}
		}


		/// <summary>
		///     Determines whether the BackColor property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeBackColor()
		{
			// Compared by value with Color's equality, so a named color and the same ARGB value
			// without a name count as different.
			return BackColor != _defaultBackColor;
		}

		/// <summary>
		///     This is called at Designtime through the PropertyGrid.
		/// </summary>
		protected void ResetBackColor()
		{
			BackColor = _defaultBackColor;
		}


		/// <summary>
		///     The foreground color of the tooltip window.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.ForeColor", "The foreground color of the tooltip window.")]
		public Color ForeColor
		{
			get { return _toolTip.ForeColor; }
			set { _toolTip.ForeColor = value; }
		}


		/// <summary>
		///     Determines whether the ForeColor property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeForeColor()
		{
			return ForeColor != _defaultForeColor;
		}

		/// <summary>
		///     This is called at Designtime through the PropertyGrid.
		/// </summary>
		protected void ResetForeColor()
		{
			ForeColor = _defaultForeColor;
		}


		/// <summary>
		///     The default font used to display the tooltip.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.Font", "The default font used to display the tooltip.")]
		public Font Font
		{
			get { return _toolTip.Font; }
			set { _toolTip.Font = value; }
		}


		/// <summary>
		///     Determines whether the Font property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeFont()
		{
			// The tooltip font is compared with the default font, so reassigning the default also
			// changes whether a font is saved.
			return !_defaultFont.Equals(Font);
		}

		/// <summary>
		///     This is called at Designtime through the PropertyGrid.
		/// </summary>
		protected void ResetFont()
		{
			Font = _defaultFont;
		}


		/// <summary>
		///     Indicates whether the tooltip window should display
		///     a shadow.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.Shadow", "Indicates whether the tooltip window should display a shadow.")]
		public bool Shadow
		{
			get
			{
				return _toolTip.Shadow;
			}

			set
			{
				_toolTip.Shadow = value;
				_shadowSet = true;
			}
		}

		/// <summary>
		///     Determines whether the Shadow property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeShadow()
		{
			return _shadowSet;
		}

		/// <summary>
		///     This is called at Designtime through the PropertyGrid.
		/// </summary>
		protected void ResetShadow()
		{
			// This writes the tooltip directly so that the flag is not set again by the setter.
			_toolTip.Shadow = _defaultShadow;
			_shadowSet = false;
		}


		/// <summary>
		///     Indicates whether the tooltip window should display
		///     a solid border.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.Border", "Indicates whether the tooltip window should display a solid border.")]
		public bool Border
		{
			get
			{
				return _toolTip.Border;
			}

			set
			{
				_toolTip.Border = value;
				_borderSet = true;
			}
		}

		/// <summary>
		///     Determines whether the Border property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeBorder()
		{
			return _borderSet;
		}

		/// <summary>
		///     This is called at Designtime through the PropertyGrid.
		/// </summary>
		protected void ResetBorder()
		{
			// This writes the tooltip directly so that the flag is not set again by the setter.
			_toolTip.Border = _defaultBorder;
			_borderSet = false;
		}


		/// <summary>
		///     The color of the border drawn around the tooltip 
		///     when the Border property is set to true.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.BorderColor", "The color of the border drawn around the tooltip when the Border property is set to true.")]
		public Color BorderColor
		{
			get { return _toolTip.BorderColor; }
			set { _toolTip.BorderColor = value;  }
		}


		/// <summary>
		///     Determines whether the BorderColor property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeBorderColor()
		{
			return BorderColor != _defaultBorderColor;
		}

		/// <summary>
		///     This is called at Designtime through the PropertyGrid.
		/// </summary>
		protected void ResetBorderColor()
		{
			BorderColor = _defaultBorderColor;
		}


		/// <summary>
		///     The background image displayed in tooltip window.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.BackgroundImage", "The background image displayed in tooltip window.")]
		[DefaultValue(null)]
		public Image BackgroundImage
		{
			get { return _toolTip.BackgroundImage; }
			set { _toolTip.BackgroundImage = value; }
		}

		/// <summary>
		///     The background image layout as defined in the C1.Win.BrataRel.InputImageLayout enumeration.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.BackgroundImageLayout", "The background image layout as defined in the InputImageLayout enumeration.")]
		[DefaultValue(InputImageLayout.TileStretch)]
		public InputImageLayout BackgroundImageLayout
		{
			get { return (InputImageLayout)_toolTip.BackgroundImageLayout; }
			set { _toolTip.BackgroundImageLayout = (ImageLayout)value; }
		}

		/// <summary>
		///     Indicates whether the tooltip is shown in a balloon shape.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.IsBalloon", "Indicates whether the tooltip is shown in a balloon shape.")]
		[DefaultValue(false)]
		public bool IsBalloon
		{
			get { return _toolTip.IsBalloon; }
			set { _toolTip.IsBalloon = value; }
		}

		/// <summary>
		///     Indicates whether the tooltip window has rounded corners.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.RoundedCorners", "Indicates whether the tooltip window has rounded corners.")]
		public bool RoundedCorners
		{
			get
			{
				return _toolTip.RoundedCorners;
			}

			set
			{
				_toolTip.RoundedCorners = value;
				_roundedCornersSet = true;
			}
		}

		/// <summary>
		///     Determines whether the RoundedCorners property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeRoundedCorners()
		{
			return _roundedCornersSet;
		}

		/// <summary>
		///     This is called at Designtime through the PropertyGrid.
		/// </summary>
		protected void ResetRoundedCorners()
		{
			// This writes the tooltip directly so that the flag is not set again by the setter.
			_toolTip.RoundedCorners = _defaultRoundedCorners;
			_roundedCornersSet = false;
		}


		/// <summary>
		///     Indicates whether ampersands in the text should be hidden.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.StripAmpersands", "Indicates whether ampersands in the text should be hidden.")]
		[DefaultValue(false)]
		public bool StripAmpersands
		{
			get
			{
				return _toolTip.StripAmpersands;
			}

			set
			{
				_toolTip.StripAmpersands = value;
			}
		}

		/// <summary>
		///     Indicates whether a fade effect should be used when displaying the tooltip.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.UseFading", "Indicates whether a fade effect should be used when displaying the tooltip.")]
		public bool UseFading
		{
			get
			{
				return _toolTip.UseFading;
			}

			set
			{
				_toolTip.UseFading = value;
				_useFadingSet = true;
			}
		}

		/// <summary>
		///     Determines whether the UseFading property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeUseFading()
		{
			return _useFadingSet;
		}

		/// <summary>
		///     This is called at Designtime through the PropertyGrid.
		/// </summary>
		protected void ResetUseFading()
		{
			// This writes the tooltip directly so that the flag is not set again by the setter.
			_toolTip.UseFading = _defaultUseFading;
			_useFadingSet = false;
		}


		/// <summary>
		///     Gets or sets the opacity of the tooltips.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("ToolTipSettings.Opacity", "Gets or sets the opacity of the tooltips.")]
		[TypeConverter(typeof(OpacityConverter))]
		[DefaultValue(1.0)]
		public double Opacity
		{
			get { return _toolTip.Opacity; }
			set { _toolTip.Opacity = value; }
		}

		/// <summary>
		///     Specifies whether the tooltip is visible to the mouse.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("ToolTipSettings.HitTestVisible", "Specifies whether the tooltip is visible to the mouse.")]
		[DefaultValue(false)]
		public bool HitTestVisible
		{
			get { return _toolTip.HitTestVisible; }
			set { _toolTip.HitTestVisible = value; }
		}


		/// <summary>
		///     The maximum width of the tooltips.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("ToolTipSettings.MaximumWidth", "The maximum width of the tooltips.")]
		[DefaultValue(0)]
		public int MaximumWidth
		{
			get { return _toolTip.MaximumWidth; }
			set { _toolTip.MaximumWidth = value; }
		}

		/// <summary>
		///     Collection of images that may be shown in the tooltips.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("ToolTipSettings.Images", "Collection of images that may be shown in the tooltips.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ImageCollection Images
		{
			// There is no setter; the collection is edited in place, which is why it carries
			// Content serialization visibility.
			get { return _toolTip.Images; }
		}

		/// <summary>
		///     Determines whether the Images property should be serialized by the
		///     PropertyGrid.
		/// </summary>
		protected bool ShouldSerializeImages()
		{
			return Images.Count > 0;
		}

		#endregion

		#region Serialization

		/// <summary>
		///     Loads tooltip settings from the specified XML node.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Load(XmlNode node)
		{
			// Every property is assigned or reset, so loading replaces the whole state rather than
			// merging into it; an absent attribute means default.
			Active = C1.Framework.XmlUtil.Read(node, "active", true);
			// AutomaticDelay must be loaded before AutoPopDelay, because its setter resets
			// AutoPopDelay to 5000.
			AutomaticDelay = C1.Framework.XmlUtil.Read(node, "automaticDelay", 500);
			AutoPopDelay = C1.Framework.XmlUtil.Read(node, "autoPopDelay", 5000);
			ShowAlways = C1.Framework.XmlUtil.Read(node, "showAlways", false);

			// InitialDelay and ReshowDelay derive their defaults from AutomaticDelay, so they have
			// to be read after it.
			string val;
			val = C1.Framework.XmlUtil.Read(node, "initialDelay", String.Empty);
			if (val.Length > 0)
				InitialDelay = int.Parse(val);
			else
				ResetInitialDelay();

			val = C1.Framework.XmlUtil.Read(node, "reshowDelay", String.Empty);
			if (val.Length > 0)
				ReshowDelay = int.Parse(val);
			else
				ResetReshowDelay();

			val = C1.Framework.XmlUtil.Read(node, "backgroundGradient", String.Empty);
			if (val.Length > 0)
				BackgroundGradient = (ToolTipGradient)Enum.Parse(typeof(ToolTipGradient), val);
			else
				ResetBackgroundGradient();

			// The hex form, which Save writes, is tried first; the decimal "backColor" attribute
			// is still accepted. For example, "FF0000FF" parses to the int for opaque blue.
			val = C1.Framework.XmlUtil.Read(node, "backColor0x", String.Empty);
			if (val.Length > 0)
				BackColor = Color.FromArgb(int.Parse(val, NumberStyles.AllowHexSpecifier));
			else
			{
				val = C1.Framework.XmlUtil.Read(node, "backColor", String.Empty);
				if (val.Length > 0)
					BackColor = Color.FromArgb(int.Parse(val));
				else
					ResetBackColor();
			}

			val = C1.Framework.XmlUtil.Read(node, "foreColor0x", String.Empty);
			if (val.Length > 0)
				ForeColor = Color.FromArgb(int.Parse(val, NumberStyles.AllowHexSpecifier));
			else
			{
				val = C1.Framework.XmlUtil.Read(node, "foreColor", String.Empty);
				if (val.Length > 0)
					ForeColor = Color.FromArgb(int.Parse(val));
				else
					ResetForeColor();
			}

			val = C1.Framework.XmlUtil.Read(node, "font", String.Empty);
			if (val.Length > 0)	
			{
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));
				// The invariant culture makes the font string independent of the machine's decimal
				// separator; Save uses the same culture.
				Font = (Font)converter.ConvertFromString(null, CultureInfo.InvariantCulture, val);
			}
			else
				ResetFont();

			XmlAttribute attr;
			// Raw attribute lookups keep "not present" apart from "false", so a missing value
			// resets the flag instead of setting it to false.
			attr = node.Attributes["shadow"];
			if (attr != null)
				Shadow = bool.Parse(attr.Value);
			else
				ResetShadow();

			attr = node.Attributes["border"];
			if (attr != null)
				Border = bool.Parse(attr.Value);
			else
				ResetBorder();

			val = C1.Framework.XmlUtil.Read(node, "borderColor0x", String.Empty);
			if (val.Length > 0)
				BorderColor = Color.FromArgb(int.Parse(val, NumberStyles.AllowHexSpecifier));
			else
			{
				val = C1.Framework.XmlUtil.Read(node, "borderColor", String.Empty);
				if (val.Length > 0)	
					BorderColor = Color.FromArgb(int.Parse(val));
				else
					ResetBorderColor();
			}

			// This is assigned unconditionally, so a missing image replaces any existing
			// background image.
			BackgroundImage = C1.Framework.XmlUtil.ReadImage(node, "backgroundImage");

			val = C1.Framework.XmlUtil.Read(node, "backgroundImageLayout", String.Empty);
			if (val.Length > 0)
				BackgroundImageLayout = (InputImageLayout)Enum.Parse(typeof(InputImageLayout), val);
			else
				BackgroundImageLayout = InputImageLayout.TileStretch;

			IsBalloon = C1.Framework.XmlUtil.Read(node, "isBalloon", false);

			attr = node.Attributes["roundedCorners"];
			if (attr != null)
				RoundedCorners = bool.Parse(attr.Value);
			else
				ResetRoundedCorners();

			StripAmpersands = C1.Framework.XmlUtil.Read(node, "stripAmpersands", false);

			attr = node.Attributes["useFading"];
			if (attr != null)
				UseFading = bool.Parse(attr.Value);
			else
				ResetUseFading();

			Opacity = C1.Framework.XmlUtil.Read(node, "opacity", 1.0);

			HitTestVisible = C1.Framework.XmlUtil.Read(node, "hitTestVisible", false);
			MaximumWidth = C1.Framework.XmlUtil.Read(node, "maximumWidth", 0);

			// The images are cleared before the child element is examined, so XML without an
			// "images" element leaves the collection empty.
			Images.Clear();
			// From here on, node refers to the images element, so no attribute of the settings
			// element may be read after this point.
			node = node.SelectSingleNode("images");
			if (node != null)
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.NodeType == XmlNodeType.Element)
					{
						ImageEntry entry = new ImageEntry();
						entry.Key = C1.Framework.XmlUtil.Read(child, "key", String.Empty);
						entry.Image = C1.Framework.XmlUtil.ReadImage(child, "image");
						// Entries without a key or without an image are skipped here, just as Save
						// skips them.
						if (entry.Key.Length > 0 && entry.Image != null)
							Images.Add(entry);
					}
				}
			}
		}

		/// <summary>
		///     Saves tooltip settings to the specified XML writer.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Save(XmlWriter writer)
		{
			// Each Write helper takes the value and its default, and presumably omits the
			// attribute when the two are equal; Load supplies the same defaults.
			writer.WriteStartElement("toolTipSettings");

			C1.Framework.XmlUtil.Write(writer, "active", Active, true);
			C1.Framework.XmlUtil.Write(writer, "automaticDelay", AutomaticDelay, 500);
			C1.Framework.XmlUtil.Write(writer, "autoPopDelay", AutoPopDelay, 5000);
			C1.Framework.XmlUtil.Write(writer, "showAlways", ShowAlways, false);

			// The delays are written only when they differ from their derived defaults, which Load
			// rebuilds through the reset methods.
			if (ShouldSerializeInitialDelay())
				writer.WriteAttributeString("initialDelay", InitialDelay.ToString());
			if (ShouldSerializeReshowDelay())
				writer.WriteAttributeString("reshowDelay", ReshowDelay.ToString());
			if (ShouldSerializeBackgroundGradient())
				writer.WriteAttributeString("backgroundGradient", BackgroundGradient.ToString());
			if (ShouldSerializeBackColor()) 
				writer.WriteAttributeString("backColor0x", BackColor.ToArgb().ToString("X8"));
			if (ShouldSerializeForeColor())
				writer.WriteAttributeString("foreColor0x", ForeColor.ToArgb().ToString("X8"));

			String data;
			if (ShouldSerializeFont())				
			{
				data = TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(null, CultureInfo.InvariantCulture, Font);
				writer.WriteAttributeString("font", data);
			}
			if (ShouldSerializeShadow())
				writer.WriteAttributeString("shadow", Shadow.ToString());
			if (ShouldSerializeBorder())
				writer.WriteAttributeString("border", Border.ToString());
			if (ShouldSerializeBorderColor())
				writer.WriteAttributeString("borderColor0x", BorderColor.ToArgb().ToString("X8"));
			if (BackgroundImage != null)
				C1.Framework.XmlUtil.WriteImage(writer, "backgroundImage", BackgroundImage);
			if (BackgroundImageLayout != InputImageLayout.TileStretch) 
				writer.WriteAttributeString("backgroundImageLayout", BackgroundImageLayout.ToString());

			C1.Framework.XmlUtil.Write(writer, "isBalloon", IsBalloon, false);

			if (ShouldSerializeRoundedCorners())
				writer.WriteAttributeString("roundedCorners", RoundedCorners.ToString());

			C1.Framework.XmlUtil.Write(writer, "stripAmpersands", StripAmpersands, false);

			if (ShouldSerializeUseFading())
				writer.WriteAttributeString("useFading", UseFading.ToString());

			C1.Framework.XmlUtil.Write(writer, "opacity", Opacity, 1.0);
			C1.Framework.XmlUtil.Write(writer, "hitTestVisible", HitTestVisible, false);
			C1.Framework.XmlUtil.Write(writer, "maximumWidth", MaximumWidth, 0);

			// The images element can be written with no entries if every entry lacks a key or an
			// image; Load then yields an empty collection.
			if (Images.Count > 0)
			{
				writer.WriteStartElement("images");
				foreach (ImageEntry entry in Images)
				{
					if (!String.IsNullOrEmpty(entry.Key) && entry.Image != null)
					{
						writer.WriteStartElement("imageEntry");
						writer.WriteAttributeString("key", entry.Key);
						C1.Framework.XmlUtil.WriteImage(writer, "image", entry.Image);
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		#endregion

		#region Defaults

		/// <summary>
		///     The default font; applied to the tooltip unless the font was changed.
		/// </summary>
		internal Font DefaultFont
		{
			get { return _defaultFont; }
			set
			{
				// The tooltip follows a new default only while the current font still equals the
				// old default; a font the user chose is kept.
				if (!ShouldSerializeFont())
					_toolTip.Font = value;
				// The stored default is updated last, because the check above has to compare
				// against the old default.
				_defaultFont = value;
			}
		}

		/// <summary>
		///     The default background gradient; applied unless the gradient was set.
		/// </summary>
		internal ToolTipGradient DefaultBackgroundGradient
		{
			get { return _defaultBackgroundGradient; }
			set
			{
				// The explicit-set flag, not value equality, decides whether the new default is
				// applied.
				if (!_backgroundGradientSet)
					_toolTip.BackgroundGradient = value;
				_defaultBackgroundGradient = value;
			}
		}

		/// <summary>
		///     The default background color; applied unless the color was changed.
		/// </summary>
		internal Color DefaultBackColor
		{
			get { return _defaultBackColor; }
			set
			{
				// The check runs against the old default, so it has to come before the assignment
				// that follows.
				if (!ShouldSerializeBackColor())
					_toolTip.BackColor = value;
				_defaultBackColor = value;
			}
		}

		/// <summary>
		/// This restores the same value the field initializer used.
		/// </summary>
		internal void ResetDefaultBackColor()
		{
			DefaultBackColor = SystemColors.Info;
		}

		/// <summary>
		///     The default foreground color; applied unless the color was changed.
		/// </summary>
		internal Color DefaultForeColor
		{
			get { return _defaultForeColor; }
			set
			{
				if (!ShouldSerializeForeColor())
					_toolTip.ForeColor = value;
				_defaultForeColor = value;
			}
		}

		internal void ResetDefaultForeColor()
		{
			DefaultForeColor = SystemColors.InfoText;
		}

		/// <summary>
		///     The default border color; applied unless the color was changed.
		/// </summary>
		internal Color DefaultBorderColor
		{
			get { return _defaultBorderColor; }
			set
			{
				if (!ShouldSerializeBorderColor())
					_toolTip.BorderColor = value;
				_defaultBorderColor = value;
			}
		}

		internal void ResetDefaultBorderColor()
		{
			DefaultBorderColor = Color.Gray;
		}

		/// <summary>
		///     The default border setting; applied unless the border was set.
		/// </summary>
		internal bool DefaultBorder
		{
			get { return _defaultBorder; }
			set
			{
				if (!_borderSet)
					_toolTip.Border = value;
				_defaultBorder = value;
			}
		}

		internal void ResetDefaultBorder()
		{
			DefaultBorder = true;
		}

		/// <summary>
		///     The default shadow setting; applied unless the shadow was set.
		/// </summary>
		internal bool DefaultShadow
		{
			get { return _defaultShadow; }
			set
			{
				if (!_shadowSet)
					_toolTip.Shadow = value;
				_defaultShadow = value;
			}
		}

		internal void ResetDefaultShadow()
		{
			DefaultShadow = true;
		}

		/// <summary>
		///     The default rounded corners setting; applied unless it was set.
		/// </summary>
		internal bool DefaultRoundedCorners
		{
			get { return _defaultRoundedCorners; }
			set
			{
				if (!_roundedCornersSet)
					_toolTip.RoundedCorners = value;
				_defaultRoundedCorners = value;
			}
		}

		internal void ResetDefaultRoundedCorners()
		{
			DefaultRoundedCorners = true;
		}

		/// <summary>
		///     The default fading setting; applied unless it was set.
		/// </summary>
		internal bool DefaultUseFading
		{
			get { return _defaultUseFading; }
			set
			{
				if (!_useFadingSet)
					_toolTip.UseFading = value;
				_defaultUseFading = value;
			}
		}

		internal void ResetDefaultUseFading()
		{
			DefaultUseFading = true;
		}

		#endregion
	}
}
