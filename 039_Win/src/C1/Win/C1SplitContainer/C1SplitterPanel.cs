using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.C1SplitContainer.Design;
using C1.Win.C1SplitContainer.Localization;

namespace C1.Win.C1SplitContainer
{
	/// <summary>
	/// Represents a panel of a <see cref="C1SplitContainer"/> control.
	/// </summary>
	[ToolboxItem(false)]
	[Designer(typeof(SplitterPanelDesigner))]
	public class C1SplitterPanel : ThemeScrollableControl
	{
		#region Constructor

		static C1SplitterPanel()
		{
			// The non-public ShouldSerialize methods of Control are looked up once for the type. A
			// lookup that finds nothing leaves null, and callers then treat the property as
			// explicitly set on the nested container.
			_shouldSerializeBackColor = typeof(Control).GetMethod(
				"ShouldSerializeBackColor",
                BindingFlags.NonPublic | BindingFlags.Instance);
			_shouldSerializeForeColor = typeof(Control).GetMethod(
				"ShouldSerializeForeColor",
                BindingFlags.NonPublic | BindingFlags.Instance);
			_shouldSerializeFont = typeof(Control).GetMethod(
				"ShouldSerializeFont",
                BindingFlags.NonPublic | BindingFlags.Instance);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1SplitterPanel"/> class.
		/// </summary>
		public C1SplitterPanel()
			: base()
		{
			_panelHost = new PanelHost2(this);
			// The panel itself never takes focus; TabStop is forced off as well, and the TabStop
			// property always reports false.
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// Padding starts at DefaultPadding, which matches ShouldSerializePadding and
			// ResetPadding.
			this.Padding = DefaultPadding;
			// An empty caption keeps _hasHeaderText false, so a new panel starts without a header.
			base.Text = string.Empty;
			base.TabStop = false;
			// This seeds the tracked visibility before any SetVisibleCore call.
			_visibleState = Visible;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Releases all resources used by this <see cref="C1SplitterPanel"/> control.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (CloseButtonStyle != null)
				{
					CloseButtonStyle.Dispose();
				}
				// The panel removes itself from the container's panel list. Clearing the reference
				// afterwards makes IsLayoutLocked true, so later property changes no longer reach
				// the container.
				if (_splitContainer != null)
				{
					PanelCollection panels = _splitContainer.Panels;
					if (panels != null)
					{
						// Remove is called only when the list has entries.
						if (panels.Count > 0)
						{
							panels.Remove(this);
						}
					}
					_splitContainer = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Appearance Properties

		/// <summary>
		/// Indicates the styles of the CloseButton.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitContainer.CloseButtonStyle", "The close button styles.")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CloseButtonStyle CloseButtonStyle
		{
			get
			{
				// The style is attached lazily on first read, to whatever container is set at that
				// moment.
				if (_closeButtonStyle.Owner == null)
				{
					_closeButtonStyle.AttachTo(_splitContainer);
				}
				return _closeButtonStyle;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the CloseButtonStyle property should be persisted.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeCloseButtonStyle()
		{
			return CloseButtonStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets the CloseButtonStyle to default value.
		/// </summary>
		protected void ResetCloseButtonStyle()
		{
			CloseButtonStyle.Reset();
		}

		/// <summary>
		///Gets reference to parent C1SplitContainer.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public C1SplitContainer SplitContainer
		{
			get { return _splitContainer; }
		}

		/// <summary>
		///Gets or sets a value indicating whether this control should redraw its surface using a secondary buffer to reduce or prevent flicker.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DoubleBuffered
		{
			get { return base.DoubleBuffered; }
			set { base.DoubleBuffered = value; }
		}

		/// <summary>
		/// Gets or sets the border color of a C1SplitterPanel.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitterPanel.BorderColor", "Specifies the border color of a C1SplitterPanel.")]
		[Localizable(true)]
		public override Color BorderColor
		{
			get { return base.BorderColor; }
			set
			{
				if (base.BorderColor != value)
				{
					base.BorderColor = value;
					// The border colour is not drawn at width 0, so a refresh is requested only
					// when a border exists.
					if (_borderWidth > 0)
					{
						OnParentLayoutChanged();
					}
				}
			}
		}

		/// <summary>
		/// Returns the panel's own border colour, or the container's FixedLineColor when the
		/// panel's colour is Color.Empty.
		/// </summary>
		internal Color GetEffectiveBorderColor()
		{
			Color result = BorderColor;
			if (result.IsEmpty && _splitContainer != null)
			{
				result = _splitContainer.FixedLineColor;
			}
			return result;
		}

		/// <summary>
		/// Gets a value indicating whether the border color should be persisted.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBorderColor()
		{
			return !BorderColor.IsEmpty;
		}

		/// <summary>
		/// Resets the BorderColor to default value.
		/// </summary>
		public void ResetBorderColor()
		{
			BorderColor = Color.Empty;
		}

		/// <summary>
		/// Gets or sets the border width of a C1SplitterPanel.
		/// </summary>
		[C1Category("Layout")]
        [C1Description("C1SplitterPanel.BorderWidth", "Specifies the border width of a C1SplitterPanel.")]
        [DefaultValue(0)]
		[Localizable(true)]
		public int BorderWidth
		{
			get { return _borderWidth; }
			set
			{
				if (value < 0)
				{
					value = 0;
				}
				// The width is clamped to 0..SplitterDefaults.ScaledButtonSize; for example, -3
				// becomes 0.
				if (value > SplitterDefaults.ScaledButtonSize)
				{
					value = SplitterDefaults.ScaledButtonSize;
				}
				if (_borderWidth != value)
				{
					_borderWidth = value;
					OnLayoutChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the space between the borders and the controls within the C1SplitterPanel. 
		/// </summary>
		[C1Category("Layout")]
		[C1Description("C1SplitterPanel.Padding", "The interior spacing of the C1SplitterPanel.")]
		[Localizable(true)]
		public new Padding Padding
		{
			get { return base.Padding; }
			set { base.Padding = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the Padding property should be persisted.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializePadding()
		{
			return Padding != DefaultPadding;
		}

		/// <summary>
		/// Resets the Padding to default value.
		/// </summary>
		public void ResetPadding()
		{
			Padding = DefaultPadding;
		}

		/// <summary>
		/// Indicates whether the Close button should appear in the panel header.
		/// </summary>
		/// <remarks>
		///This property must be set to true to allow the Close button to appear in the panel header.
		///In addition, the closeButtonClick event handler should be responsible for processing the click event,
		///which will occur when the user clicks the Close button.
		///</remarks>
		[C1Category("Behavior")]
        [C1Description("C1SplitterPanel.ShowCloseButton", "Indicates whether the Close button should appear in the panel header.")]
        [DefaultValue(false)]
		public bool ShowCloseButton
		{
			get { return _showCloseButton; }
			set
			{
				if (_showCloseButton != value)
				{
					_showCloseButton = value;
					OnLayoutChanged();
				}
			}
		}

		/// <summary>
		/// The text associated with the Close button.
		/// </summary>
		[C1Category("Behavior")]
        [C1Description("C1SplitterPanel.CloseButtonToolTip", "Tooltip text for the Close button.")]
        [DefaultValue("")]
		[Localizable(true)]
		public string CloseButtonToolTip
		{
			get { return _closeButtonToolTip;  }
			set
			{
				// Null is stored as an empty string, so the getter never returns null.
				if (value == null)
				{
					value = String.Empty;
				}
				_closeButtonToolTip = value;
			}
		}


		/// <summary>
		///Indicates whether a panel can be collapsed when its splitter is double-clicked. 
		///</summary>
		[C1Category("Behavior")]
        [C1Description("C1SplitterPanel.Collapsible", "Indicates whether the panel can be collapsed.")]
        [DefaultValue(false)]
		public bool Collapsible
		{
			get { return _collapsible; }
			set
			{
				if (_collapsible != value)
				{
					_collapsible = value;
					OnLayoutChanged();
				}
			}
		}

		/// <summary>
		/// Indicates whether a panel is in the collapsed state.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Collapsed
		{
			// A collapsed panel is a hidden one. This reads the tracked visibility rather than
			// querying Visible; the setter writes Visible directly.
			get { return !_visibleState; }
			set { Visible = !value; }
		}

		/// <summary>
		/// Tooltip text for the expanding handle of the panel in collapsed state.
		/// </summary>
		[C1Category("Behavior")]
        [C1Description("C1SplitterPanel.CollapsedToolTip", "Tooltip text for the expanding handle of the panel in collapsed state.")]
        [DefaultValue("")]
		[Localizable(true)]
		public string CollapsedToolTip
		{
			get { return _collapsedToolTip; }
			set
			{
				// Null is stored as an empty string, so the getter never returns null.
				if (value == null)
				{
					value = String.Empty;
				}
				_collapsedToolTip = value;
			}
		}

		/// <summary>
		/// Tooltip text for the collapsing handle of the panel in expanded state.
		/// </summary>
		[C1Category("Behavior")]
        [C1Description("C1SplitterPanel.CollapsingToolTip", "Tooltip text for the collapsing handle of the expanded panel.")]
        [DefaultValue("")]
		[Localizable(true)]
		public string CollapsingToolTip
		{
			get { return _collapsingToolTip; }
			set
			{
				// Null is stored as an empty string, so the getter never returns null.
				if (value == null)
				{
					value = String.Empty;
				}
				_collapsingToolTip = value;
			}
		}

		/// <summary>
		/// Indicates whether the panel should be resized while the user is dragging the splitter.
		/// </summary>
		[C1Category("Behavior")]
        [C1Description("C1SplitterPanel.ResizeWhileDragging", "Indicates whether the panel should be resized while the user is dragging the splitter.")]
        [DefaultValue(false)]
		[Localizable(true)]
		public bool ResizeWhileDragging
		{
			get { return _resizeWhileDragging; }
			set { _resizeWhileDragging = value; }
		}

		#endregion

		#region Layout Properties
		/// <summary>
		/// Specifies which panel border is docked to its parent C1SplitContainer.
		/// </summary>
		[C1Category("Layout")]
        [C1Description("C1SplitterPanel.Dock", "Specifies which panel border is docked to its parent C1SplitContainer.")]
        [DefaultValue(PanelDockStyle.Top)]
		[Localizable(true)]
		public PanelDockStyle Dock
		{
			get { return _dock; }
			set
			{
				if (_dock != value)
				{
					_dock = value;
					// Listeners are notified before the container relays out.
					OnDockChanged(new System.EventArgs());
					OnLayoutChanged();
				}
			}
		}

		/// <summary>
		/// Proportional size of a panel in respect to a whole remained area.
		/// </summary>
		[C1Category("Layout")]
		[C1Description("C1SplitterPanel.SizeRatio", "Specifies the size of a panel as percentage of the whole remaining area.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		public double SizeRatio
		{
			get { return _sizeRatio; }
			set
			{
				// The value is clamped to 0..100 and then rounded to three decimals, so 12.34567
				// is stored as 12.346 and -5 becomes 0.
				if (value < 0.0)
				{
					value = 0.0;
				}
				if (value > 100.0)
				{
					value = 100.0;
				}
				// round to avoid too small sizeratio value
				// it cause JumpDown
				value = Math.Round(value, 3);
				if (_sizeRatio != value)
				{
					_sizeRatio = value;
					if (!IsLayoutLocked)
					{
						// _isSyncingSize breaks the loop between this setter and the Height/Width
						// setters, which write SizeRatio back. While no available size has been
						// measured (0), the ratio is only stored.
						if (!_isSyncingSize && _availableSize > 0)
						{
							_isSyncingSize = true;
							// The ratio is a percentage of the available size. For example, a
							// ratio of 33.333 over 600 pixels gives round(199.998) = 200.
							var bounds = (int)Math.Round(value * _availableSize * 0.01);
							if (IsHorizontalDock)
							{
                                Height = bounds;
							}
							else
							{
								Width = bounds;
							}
							_isSyncingSize = false;
						}
						// Only one path requests the relayout: this one when the size is relative,
						// and the Height/Width setters when it is fixed.
						if (_keepRelativeSize)
						{
							OnLayoutChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the SizeRatio property should be persisted.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSizeRatio()
		{
			// The ratio is persisted only when it differs from the default of 50.
			return _sizeRatio != 50.0;
		}

		/// <summary>
		/// Resets the SizeRatio to default value.
		/// </summary>
		public void ResetSizeRatio()
		{
			SizeRatio = 50.0;
		}

		/// <summary>
		/// Indicates whether the panel tries to keep its relative size when the owner container is resized.
		/// </summary>
		[C1Category("Layout")]
        [C1Description("C1SplitterPanel.KeepRelativeSize", "Indicates whether the panel tries to keep its relative size when the owner container is resized.")]
        [DefaultValue(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool KeepRelativeSize
		{
			get { return _keepRelativeSize; }
			set
			{
				if (_keepRelativeSize != value)
				{
					if (IsLayoutLocked)
					{
						_keepRelativeSize = value;
					}
					else if (value)
					{
						double sizeRatio = SizeRatio;
						_keepRelativeSize = true;
						// Setting the stored ratio to -1 guarantees that the SizeRatio setter sees
						// a change, because that setter clamps to 0..100 and never stores -1. The
						// saved ratio is then applied again and the panel is resized from it.
						_sizeRatio = -1.0;
						SizeRatio = sizeRatio;
					}
					else
					{
						if (IsHorizontalDock)
						{
							// The current height must be read before the flag is cleared, because
							// EffectiveHeight reports the host's live height only while
							// KeepRelativeSize is true.
							var currHeight = EffectiveHeight;
							_keepRelativeSize = false;
							// The Height setter clamps at 0, so -1 never survives it. The
							// assignment below therefore always counts as a change and stores the
							// captured height as the fixed size.
							_height = -1;
							Height = currHeight;
						}
						else
						{
							// As in the horizontal case, the live width is captured first and the
							// Width setter is then forced to see a change.
							var currWidth = EffectiveWidth;
							_keepRelativeSize = false;
							_width = -1;
							Width = currWidth;
						}
					}
				}
			}
		}

		/// <summary>
		/// Indicates whether the panel can be resized with a splitter.
		/// </summary>
		[C1Category("Behavior")]
        [C1Description("C1SplitterPanel.Resizable", "Indicates whether the panel can be resized with a splitter.")]
        [DefaultValue(true)]
		public bool Resizable
		{
			get { return _resizable; }
			set
			{
				if (_resizable != value)
				{
					_resizable = value;
					OnLayoutChanged();
				}
			}
		}

		/// <summary>
		///Gets or sets the height of the panel.
		/// </summary>
		[C1Category("Layout")]
        [C1Description("C1SplitterPanel.Height", "Specifies the height of the panel.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		public new int Height
		{
			get 
			{
                // The value read back is the outer size: the client height, plus the border on
                // both sides, plus the collapsing handle when a later panel is visible, plus the
                // header height when there is caption text. It can therefore differ from the value
                // last assigned, which is kept in _height. For example, a base height of 100, a
                // border of 2 and a header of 20 give 124.
                var val = base.Height + _borderWidth * 2;
                var parent = _splitContainer;
                if (parent != null)
                {
                    if (IsHorizontalDock && HasVisiblePanelAbove())
                    {
                        val += parent.CollapsingHandleSize;
                    }
                    if (HasHeaderText)
                    {
                        val += parent.HeaderHeight;
                    }
                }
                return val;
			}
			set
			{
				if (value < 0)
				{
					value = 0;
				}
                // The minimum is enforced only once the panel is attached and the container is not
                // loading. Values restored during load are kept as stored, even when they are
                // below MinHeight.
                if (!IsLayoutLocked && value < _minHeight)
                {
                    value = _minHeight;
                }
                if (_height != value)
                {
                    _height = value;
                    if (!IsLayoutLocked && IsHorizontalDock)
                    {
                        if (!_isSyncingSize && _availableSize > 0)
                        {
                            _isSyncingSize = true;
                            // A fixed height is mirrored into SizeRatio; for example, 100 pixels
                            // of 400 available gives 25.0. Only Top and Bottom docks do this,
                            // since height is their sizing axis.
                            SizeRatio = (value * 100.0) / _availableSize;
                            _isSyncingSize = false;
                        }
                        // With a relative size, the SizeRatio setter above has already requested
                        // the relayout.
                        if (!_keepRelativeSize)
                        {
                            OnLayoutChanged();
                        }
                    }
                }
            }
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeHeight()
        {
            // Top and Bottom panels always persist their height because it is their sizing axis;
            // other panels persist it only when it differs from 100.
            return _height != 100 || IsHorizontalDock;
        }
        public void ResetHeight()
        {
            Height = 100;
        }
        /// <summary>
        /// While the panel is sized relatively and an available size is known, the panel host's
        /// live height is used; otherwise the stored _height is used.
        /// </summary>
        internal int EffectiveHeight { get { return IsHorizontalDock && _keepRelativeSize && _availableSize > 0 ? _panelHost.Height : _height ; } }

		/// <summary>
		/// Gets or sets the width of the panel.
		/// </summary>
		[C1Category("Layout")]
        [C1Description("C1SplitterPanel.Width", "Specifies the width of the panel.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		public new int Width
		{
			get 
			{
                // Like Height, but only the border and the collapsing handle are added; the header
                // is not counted in the width.
                var val = base.Width + _borderWidth * 2;
                var parent = _splitContainer;
                if (parent != null && IsSideDocked && HasVisiblePanelAbove())
                {
                    val += parent.CollapsingHandleSize;
                }
                return val;
			}
			set
			{
				if (value < 0)
				{
					value = 0;
				}
				// As with the height, the minimum is skipped while layout is locked, so loaded
				// values are kept.
				if (!IsLayoutLocked && value < _minWidth)
				{
					value = _minWidth;
				}
				if (_width != value)
				{
					_width = value;
					if (!IsLayoutLocked && IsSideDocked)
					{
                        if (!_isSyncingSize && _availableSize > 0)
                        {
                            _isSyncingSize = true;
                            // For example, 150 pixels of 600 available gives a ratio of 25.0.
                            SizeRatio = (value * 100.0) / _availableSize;
                            _isSyncingSize = false;
                        }
                        if (!_keepRelativeSize)
                        {
                            OnLayoutChanged();
                        }
                    }
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeWidth()
		{
			// Left and Right panels always persist their width; other panels persist it only when
			// it differs from 200.
			return _width != 200 || IsSideDocked;
		}
		public void ResetWidth()
		{
			Width = 200;
		}
        /// <summary>
        /// While the panel is sized relatively and an available size is known, the panel host's
        /// live width is used; otherwise the stored _width is used.
        /// </summary>
        internal int EffectiveWidth { get { return IsSideDocked && _keepRelativeSize && _availableSize > 0 ? _panelHost.Width : _width; } }

		/// <summary>
		///Specifies the minimum height of the panel.
		/// </summary>
		[C1Category("Layout")]
        [C1Description("C1SplitterPanel.MinHeight", "Specifies the minimum height of the panel.")]
        [DefaultValue(40)]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		public int MinHeight
		{
			get { return _minHeight; }
			set
			{
				_minHeight = Math.Max(0, value);
				// When the current height is below the new minimum, a fixed-size or side-docked
				// panel is raised to it through the Height setter. A relatively sized horizontal
				// panel is left to the container's relayout instead.
				if (EffectiveHeight < _minHeight)
				{
					if (!_keepRelativeSize || IsSideDocked)
					{
						Height = _minHeight;
					}
                    else
                    {
                        this.OnLayoutChanged();
                    }
				}
			}
		}

		/// <summary>
		/// Specifies the minimum width of the panel.
		/// </summary>
		[C1Category("Layout")]
        [C1Description("C1SplitterPanel.MinWidth", "Specifies the minimum width of the panel.")]
        [DefaultValue(40)]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		public int MinWidth
		{
			get { return _minWidth; }
			set
			{
				_minWidth = Math.Max(0, value);
				// Mirrors MinHeight: a fixed-size or horizontal panel is widened directly, and a
				// relatively sized side panel is left to the relayout.
				if (EffectiveWidth < _minWidth)
				{
					if (!_keepRelativeSize || IsHorizontalDock)
					{
						Width = _minWidth;
					}
                    else
                    {
                        this.OnLayoutChanged();
                    }
				}
			}
		}

		#endregion

		#region Header Properties

		/// <summary>
		/// Gets or sets the panel caption.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitterPanel.Text", "Specifies the panel caption.")]
		[Browsable(true)]
		[DefaultValue("")]
		[Localizable(true)]
		[Bindable(true)]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				// Null is treated as an empty string, which also means no header.
				if (value == null)
				{
					value = String.Empty;
				}
				if (Text != value)
				{
					base.Text = value;
					bool hadHeaderText = _hasHeaderText;
					_hasHeaderText = value.Length > 0;
					// Only text appearing or disappearing changes the panel's height, because the
					// header is counted in Height, so only that needs a full relayout. Changing
					// one non-empty caption to another only refreshes.
					if (hadHeaderText ^ _hasHeaderText)
					{
						OnLayoutChanged();
					}
					else
					{
						OnParentLayoutChanged();
					}
				}
			}
		}

		/// <summary>
		/// The background color of the panel header.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitterPanel.HeaderBackColor", "The background color of the panel header.")]
		[Localizable(true)]
		public Color HeaderBackColor
		{
			get { return _headerBackColor; }
			set
			{
				if (_headerBackColor != value)
				{
					_headerBackColor = value;
					if (!IsLayoutLocked)
					{
						// IsLayoutLocked being false means _splitContainer is set here.
						if (_splitContainer.UpdateNestedContainers)
						{
							PropagateNestedAppearance(ChangeKind.HeaderBackColor);
						}
						OnParentLayoutChanged();
					}
				}
			}
		}
		/// <summary>
		/// Returns the effective header background: the panel's own colour, or the container's
		/// HeaderBackColor when unset. Nested containers receive this value.
		/// </summary>
		internal Color GetEffectiveHeaderBackColor()
		{
			Color result = _headerBackColor;
			if (result.IsEmpty && _splitContainer != null)
			{
				result = _splitContainer.HeaderBackColor;
			}
			return result;
		}

		/// <summary>
		/// Gets a value indicating whether the HeaderBackColor property should be persisted.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHeaderBackColor()
		{
			return !HeaderBackColor.IsEmpty;
		}

		/// <summary>
		/// Resets the HeaderBackColor to default value.
		/// </summary>
		public void ResetHeaderBackColor()
		{
			HeaderBackColor = Color.Empty;
		}

		/// <summary>
		/// The foreground color of the panel header.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitterPanel.HeaderForeColor", "The foreground color of the panel header.")]
		[Localizable(true)]
		public Color HeaderForeColor
		{
			get { return _headerForeColor; }
			set
			{
				if (_headerForeColor != value)
				{
					_headerForeColor = value;
					if (!IsLayoutLocked)
					{
						// IsLayoutLocked being false means _splitContainer is set here.
						if (_splitContainer.UpdateNestedContainers)
						{
							PropagateNestedAppearance(ChangeKind.HeaderForeColor);
						}
						OnParentLayoutChanged();
					}
				}
			}
		}
		/// <summary>
		/// Returns the effective header foreground: the panel's own colour, or the container's
		/// HeaderForeColor when unset. Nested containers receive this value.
		/// </summary>
		internal Color GetEffectiveHeaderForeColor()
		{
			Color result = _headerForeColor;
			if (result.IsEmpty && _splitContainer != null)
			{
				result = _splitContainer.HeaderForeColor;
			}
			return result;
		}

		/// <summary>
		/// Gets a value indicating whether the HeaderForeColor property should be persisted.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHeaderForeColor()
		{
			return !HeaderForeColor.IsEmpty;
		}

		/// <summary>
		/// Resets the HeaderForeColor to default value.
		/// </summary>
		public void ResetHeaderForeColor()
		{
			HeaderForeColor = Color.Empty;
		}

		/// <summary>
		///Specifies alignment of the panel caption text.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitterPanel.HeaderTextAlign", "Specifies alignment of the panel caption text.")]
		[DefaultValue(PanelTextAlign.Left)]
		[Localizable(true)]
		public PanelTextAlign HeaderTextAlign
		{
			get { return _headerTextAlign; }
			set
			{
				if (_headerTextAlign != value)
				{
					_headerTextAlign = value;
					if (!IsLayoutLocked)
					{
						OnParentLayoutChanged();
					}
				}
			}
		}
		/// <summary>
		///Specifies the color of a horizontal line that appears below the panel header.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitterPanel.HeaderLineColor", "Specifies the color of a horizontal line that appears below the panel header.")]
		[Localizable(true)]
		public Color HeaderLineColor
		{
			get { return _headerLineColor; }
			set
			{
				if (_headerLineColor != value)
				{
					_headerLineColor = value;
					if (_splitContainer != null)
					{
						// The header line is drawn only when the container has LineBelowHeader
						// set, so otherwise no refresh is requested.
						if (_splitContainer.LineBelowHeader)
						{
							OnParentLayoutChanged();
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns the panel's header line colour, or the container's FixedLineColor when unset.
		/// </summary>
		internal Color GetEffectiveHeaderLineColor()
		{
			Color result = _headerLineColor;
			if (result.IsEmpty && _splitContainer != null)
			{
				result = _splitContainer.FixedLineColor;
			}
			return result;
		}
		
		/// <summary>
		/// Gets a value indicating whether the HeaderLineColor property should be persisted.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHeaderLineColor()
		{
			return !HeaderLineColor.IsEmpty;
		}

		/// <summary>
		/// Resets the HeaderLineColor to default value.
		/// </summary>
		public void ResetHeaderLineColor()
		{
			HeaderLineColor = Color.Empty;
		}
		/// <summary>
		/// The background color of a close button area of the C1SplitterPanel header.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitContainer.HeaderButtonBackColor", "The background color of a close button area of the C1SplitterPanel header.")]
		[Localizable(true)]
		public Color HeaderButtonBackColor
		{
			get { return _headerButtonBackColor; }
			set
			{
				if (_headerButtonBackColor != value)
				{
					_headerButtonBackColor = value;
					if (_splitContainer != null)
					{
						// This refreshes only under the same LineBelowHeader condition as the
						// header line colour.
						if (_splitContainer.LineBelowHeader)
						{
							OnParentLayoutChanged();
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns the panel's header button background, or the container's HeaderButtonBackColor
		/// when unset.
		/// </summary>
		internal Color GetEffectiveHeaderButtonBackColor()
		{
			Color result = _headerButtonBackColor;
			if (result.IsEmpty && _splitContainer != null)
			{
				result = _splitContainer.HeaderButtonBackColor;
			}
			return result;
		}
		
		/// <summary>
		/// Gets a value indicating whether the HeaderButtonBackColor property should be persisted.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeHeaderButtonBackColor()
		{
			return !HeaderButtonBackColor.IsEmpty;
		}

		/// <summary>
		/// Resets the HeaderButtonBackColor to default value.
		/// </summary>
		public void ResetHeaderButtonBackColor()
		{
			HeaderButtonBackColor = Color.Empty;
		}


		#endregion

		#region Hiden Properties
		/// <summary>
		/// Gets or sets the coordinates of the upper-left corner of the control relative to the upper-left corner of its container.
		/// </summary>
		[Browsable(false)]
		[Localizable(false)]
		public new Point Location
		{
			get { return base.Location; }
			set
			{
				base.Location = value;
			}
		}

		/// <summary>
		/// Gets or sets the size of the control.
		/// </summary>
		[Browsable(false)]
		[Localizable(false)]
		public new Size Size
		{
			get { return base.Size; }
			set
			{
				base.Size = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether control's elements are aligned to support locales using right-to-left fonts.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override RightToLeft RightToLeft
		{
			get
			{
				return base.RightToLeft;
			}
			// Assignments are ignored. The getter returns the base value, which Windows Forms
			// inherits from the parent unless it is set.
			set
			{
			}
		}


		/// <summary>
		/// Gets or sets the space around the C1SplitterPanel. 
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(false)]
		public new Padding Margin
		{
			get
			{
				return base.Margin;
			}
			// Assignments are ignored; the base margin is always reported.
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the edges of the container to which the C1SplitterPanel is bound.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override AnchorStyles Anchor
		{
			get
			{
				return base.Anchor;
			}
			// Assignments are ignored; the base anchor is always reported.
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the C1SplitterPanel is resized to fit the smallest size that encloses all the contents.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			// Assignments are ignored; the base value is always reported.
			set
			{
			}
		}


		/// <summary>
		/// Gets or sets the maximum size the C1SplitterPanel can be resized to.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size MaximumSize
		{
			get
			{
				return base.MaximumSize;
			}
			// Assignments are ignored; the base maximum size is always reported.
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the minimum size the C1SplitterPanel can be resized to.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size MinimumSize
		{
			get
			{
				return base.MinimumSize;
			}
			// Assignments are ignored; the base minimum size is always reported.
			set
			{
			}
		}



		/// <summary>
		/// Gets or sets a value indicating whether the user can give the focus to this control using the TAB key.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(false)]
		new public bool TabStop
		{
			// This always returns false, and assignments are ignored.
			get { return false; }
			set { }
		}

		#endregion

		#region Events




		/// <summary>
		/// Occurs when the Close button is clicked in the panel header.
		/// </summary>
		/// <remarks>
		/// By setting the ShowCloseButton property to true, the Close button in the panel header will be activated
		/// and you will need to hook up this event handler. Typically, in the handler, you should find a dialog 
		/// box that is assigned to the panel and hide it. The default behavior of the Close button does nothing.
		/// </remarks>
		[C1Category("Action")]
        [C1Description("C1SplitterPanel.CloseButtonClick", "Occurs when the Close button is clicked in the panel header.")]
        public event EventHandler CloseButtonClick;

		/// <summary>
		/// Raises the CloseButtonClick event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected virtual void OnCloseButtonClick(EventArgs e)
		{
			if (CloseButtonClick != null)
			{
				CloseButtonClick(this, e);
			}
		}

		internal void RaiseCloseButtonClick()
		{
			OnCloseButtonClick(EventArgs.Empty);
		}

		/// <summary>
		///Occurs when the panel header is clicked.
		/// </summary>
		[C1Category("Action")]
        [C1Description("C1SplitterPanel.HeaderClick", "Occurs when the panel header is clicked.")]
        public event EventHandler HeaderClick;

		/// <summary>
		/// Raises the HeaderClick event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected virtual void OnHeaderClick(EventArgs e)
		{
			if (HeaderClick != null)
			{
				HeaderClick(this, e);
			}
		}

		internal void RaiseHeaderClick()
		{
			OnHeaderClick(EventArgs.Empty);
		}

		/// <summary>
		///Occurs when the panel header is double-clicked.
		/// </summary>
		[C1Category("Action")]
        [C1Description("C1SplitterPanel.HeaderDoubleClick", "Occurs when the panel header is double-clicked.")]
        public event EventHandler HeaderDoubleClick;

		/// <summary>
		/// Raises the HeaderDoubleClick event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected virtual void OnHeaderDoubleClick(EventArgs e)
		{
			if (HeaderDoubleClick != null)
			{
				HeaderDoubleClick(this, e);
			}
		}

		internal void RaiseHeaderDoubleClick()
		{
			OnHeaderDoubleClick(EventArgs.Empty);
		}

		/// <summary>
		/// Occurs when background of the panel header should be repainted.
		/// </summary>
		[C1Category("Appearance")]
        [C1Description("C1SplitterPanel.DrawHeader", "Occurs when background of the panel header should be repainted.")]
        public event DrawHeaderEventHandler DrawHeader;

		/// <summary>
		/// Raises the DrawHeader event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected virtual void OnDrawHeader(DrawHeaderEventArgs e)
		{
			if (DrawHeader != null)
			{
				DrawHeader(this, e);
			}
		}

		internal void RaiseDrawHeader(DrawHeaderEventArgs e)
		{
			OnDrawHeader(e);
		}

		/// <summary>
		/// Occurs when the panel splitter should be repainted.
		/// </summary>
		[C1Category("Appearance")]
        [C1Description("C1SplitterPanel.DrawSplitter", "Occurs when the panel splitter should be repainted.")]
        public event DrawSplitterEventHandler DrawSplitter;

		/// <summary>
		/// Raises the DrawSplitter event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected virtual void OnDrawSplitter(DrawSplitterEventArgs e)
		{
			if (DrawSplitter != null)
			{
				DrawSplitter(this, e);
			}
		}

		internal void RaiseDrawSplitter(DrawSplitterEventArgs e)
		{
			OnDrawSplitter(e);
		}

		/// <summary>
		/// Occurs when the Location property value changes.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler LocationChanged;

		/// <summary>
		/// Occurs when the Parent property changes.
		/// </summary>
		/// <remarks>
		/// The ParentChanged event is typically used to add a handler for the Click or GotFocus 
		/// event for a control. A common reason to add these event handlers is to enable the 
		/// deactivation of an object when it is not being actively used.
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler ParentChanged;

		/// <summary>
		/// Occurs when a new window region has been defined for the control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler RegionChanged;

		#endregion

		#region Overriden Methods

		/// <summary>
		/// This member overrides Control.CreateParams.
		/// </summary>
		protected override CreateParams CreateParams
		{
			[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
			get
			{
				CreateParams createParams = base.CreateParams;
				// FixedSingle adds a bit to the window style and Fixed3D adds one to the extended
				// style. Any other value leaves the parameters as the base class built them.
				switch (this.BorderStyle)
				{
					case BorderStyle.FixedSingle:
					createParams.Style |= 0x800000;
					break;
					case BorderStyle.Fixed3D:
					createParams.ExStyle |= 0x200;
					break;
				}
				return createParams;
			}
		}

		/// <summary>
		/// Overrides Control.OnVisibleChanged.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged(EventArgs e)
		{
            base.OnVisibleChanged(e);
            // Visibility changes affect the other panels, since collapsing handles are counted for
            // visible later panels, so the container relays out.
            OnLayoutChanged();
			// Windows Forms reports Visible as false while a parent is hidden, so this stores the
			// effective state after SetVisibleCore has stored the requested one.
			_visibleState = Visible;
		}

		/// <summary>
		/// Overrides Control.SetVisibleCore.
		/// </summary>
		/// <param name="value"></param>
		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value);
			// This records the requested value, which can differ from what Visible reports while
			// an ancestor is hidden.
			_visibleState = value;
		}

		/// <summary>
		/// Overrides Control.OnControlAdded.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			// IsLayoutLocked being false means _splitContainer is set here. Nested containers are
			// styled only when the container has UpdateNestedContainers set.
			if (!IsLayoutLocked && _splitContainer.UpdateNestedContainers)
			{
				var nested = e.Control as C1SplitContainer;
				if (nested != null)
				{
					if (nested.IsInDesignMode)
					{
						// In the designer, the nested container is forced to fill the panel
						// through its property descriptor so the change is recorded. At run time,
						// only containers already docked to Fill are styled.
						TypeDescriptor.GetProperties(nested).Find("Dock", false).SetValue(nested, DockStyle.Fill);
						UpdateNestedContainerVisualProperties(nested);
					}
					else if (nested.Dock == DockStyle.Fill)
					{
						UpdateNestedContainerVisualProperties(nested);
					}
				}
				UpdateRegion();

			}
		}



		/// <summary>
		/// Overrides Control.OnSizeChanged.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The rounded region depends on the size, so it is rebuilt on every resize.
			UpdateRegion();
			Invalidate();
		}

		private void UpdateRegion()
		{
			// The previous region is disposed before it is replaced. With no container, or with
			// Corners at 0 or below, the panel stays unclipped.
			if (Region != null)
			{
				Region.Dispose();
			}
			Region = null;
			if (SplitContainer != null)
			{
                if(SplitContainer.Corners > 0)
                {
                    var rc = ClientRectangle;
                    // The path uses the full control size rather than the client area, so the
                    // region covers the border as well.
                    rc.Width = Size.Width;
                    rc.Height = Size.Height;
                    // The path is disposed as soon as the region has been built from it.
                    using (GraphicsPath path = DrawUtil.CreatePath(new Corners(0, 0, SplitContainer.Corners, SplitContainer.Corners), false, rc))
                    {
                        Region = new Region(path);
                    }
                }
			}
		}

		#endregion

		#region Internal properties

		internal bool IsLayoutLocked
		{
			// This is true before the panel is attached and while the container is loading. In
			// that state setters only store values and skip size syncing, minimum checks and
			// relayout requests.
			get { return _splitContainer == null || _splitContainer.IsLoading; }
		}

		internal bool IsInDesignMode
		{
			get { return this.DesignMode; }
		}


		internal PanelHost2 PanelElement
		{
			get { return _panelHost; }
		}

		/// <summary>
		/// The area the container gives the panel: the bounds of its element.
		/// </summary>
		internal Rectangle ChildrenBounds
		{
			get { return _panelHost.Bounds; }
		}

		/// <summary>
		/// The panel's current extent across, as laid out.
		/// </summary>
		internal int ContentWidth
		{
			get { return _panelHost.Width; }
		}

		/// <summary>
		/// The panel's current extent down, as laid out.
		/// </summary>
		internal int ContentHeight
		{
			get { return _panelHost.Height; }
		}

		/// <summary>
		/// The width last assigned, before the header, border and handle are added.
		/// </summary>
		internal int _OriginalWidth
		{
			get { return _width; }
		}

		/// <summary>
		/// The height last assigned, before the header, border and handle are added.
		/// </summary>
		internal int _OriginalHeight
		{
			get { return _height; }
		}

		/// <summary>
		/// Gets a value indicating whether the panel header is visible.
		/// </summary>
		internal bool  HasHeaderText
		{
			get { return _hasHeaderText; }
		}

		internal bool IsRightToLeft
		{
			get { return base.RightToLeft == RightToLeft.Yes; }
		}
		#endregion

		#region Internal Dock properties

		internal bool IsSideDocked
		{
			get { return (_dock == PanelDockStyle.Left || _dock == PanelDockStyle.Right); }
		}

        internal bool IsHorizontalDock
        {
			get { return (_dock == PanelDockStyle.Top || _dock == PanelDockStyle.Bottom); }
		}

		/// <summary>
		/// Gets effective dock value accounting for the possibility that the parent object's layout might be RTL
		/// </summary>
		internal PanelDockStyle LayoutDockStyle
		{
			get 
			{
				// Left and Right swap when the container lays out right to left; Top and Bottom
				// never change.
				var result = _dock;
				if (result == PanelDockStyle.Left || result == PanelDockStyle.Right)  
				{	// is the C1Splitcontainer RTL?
					if (_splitContainer != null && _splitContainer.IsRightToLeft) 				
						result = (result == PanelDockStyle.Left ) ? PanelDockStyle.Right : PanelDockStyle.Left ;
				}
				return result;
			}
		}

        internal int PrimaryOffset
        {
            get
            {
                return _primaryOffset;
            }
            set { _primaryOffset = value; }
        }

        internal int SecondaryOffset
        {
            get
            {
                return _secondaryOffset;
            }
            set { _secondaryOffset = value; }
        }

        internal int AvailableSize
        {
            get
            {
                return _availableSize;
            }
            set { _availableSize = value; }
        }
        
        internal int SlotIndex
        {
            get { return _slotIndex; }
            set { _slotIndex = value; }
        }

		#endregion

		#region Private methods

        /// <summary>
        /// Determines whether the panel is collapsible and a panel following it in the container is visible.
        /// </summary>
        internal bool HasVisiblePanelAbove()
        {
            // The panels after this one in the collection are scanned from the end, and the result
            // is true when at least one of them is visible. It is false for a non-collapsible
            // panel, for the last panel, and when this panel is not in the collection. For
            // example, with panels A, B and C where only C is visible, A and B get true and C gets
            // false.
            if (_collapsible && _splitContainer != null)
            {
                bool v = false;
                var panels = _splitContainer.Panels;
                for (int i = panels.Count - 1; i >= 0; --i)
                {
                    C1SplitterPanel panel = panels[i];
                    if (panel == this)
                    {
                        return v;
                    }
                    if (panel.Visible)
                    {
                        v = true;
                    }
                }
            }
            return false;
        }


		internal void AttachToContainer(C1SplitContainer c)
		{
			// The reference is replaced even with null. The panel is added to the container's
			// controls only when it is not already a child, so it is never added twice.
			_splitContainer = c;
			if (c != null)
			{
				if (Parent != c)
				{
					c.Controls.Add(this);
					UpdateRegion();
				}
			}
		}

        /// <summary>
        /// Asks the parent container to arrange the panels again.
        /// </summary>
        private void OnLayoutChanged()
        {
            if (!IsLayoutLocked)
            {
                // A full relayout of all panels; it does nothing while layout is locked.
                _splitContainer.RelayoutElements();
            }
        }

        /// <summary>
        /// Asks the parent container to refresh the panels and updates the panel region.
        /// </summary>
        private void OnParentLayoutChanged()
        {
            if (!IsLayoutLocked)
            {
                // A lighter refresh that keeps the arrangement and only rebuilds this panel's
                // region; it does nothing while layout is locked.
                _splitContainer.RefreshLayout();
                UpdateRegion();
            }
        }

		internal void PropagateNestedAppearance(ChangeKind propertyType)
		{
			// Only nested containers docked to Fill receive propagated changes.
			foreach (object obj in Controls)
			{
				C1SplitContainer c = obj as C1SplitContainer;
				if (c != null)
				{
					if (c.Dock == DockStyle.Fill)
					{
						InvalidateNestedContainerProperty(propertyType, c);
					}
				}
			}
		}

		private void InvalidateNestedContainerProperty(ChangeKind propertyType, C1SplitContainer c)
		{
			IComponentChangeService ccs = null;
			PropertyDescriptor prop = null;
			switch (propertyType)
			{
				case ChangeKind.Layout:
					// For the reset kinds, the reset is wrapped in designer notifications only in
					// design mode and when a component change service is found; otherwise it is a
					// plain reset.
					if (c.IsInDesignMode)
					{
						ccs = (IComponentChangeService)c.Site.GetService(typeof(IComponentChangeService));
					}
					if (ccs == null)
					{
						c.ResetVisualStyle();
					}
                    else
                    {
                        // Resetting the visual style is reported to the designer as a change of
                        // UseParentVisualStyle.
                        prop = TypeDescriptor.GetProperties(c)["UseParentVisualStyle"];
                        ccs.OnComponentChanging(c, prop);
                        c.ResetVisualStyle();
                        ccs.OnComponentChanged(c, prop, null, null);
                    }
					break;
				case ChangeKind.BackColor:
					if (c.IsInDesignMode)
					{
						ccs = (IComponentChangeService)c.Site.GetService(typeof(IComponentChangeService));
					}
					if (ccs == null)
					{
						c.ResetBackColor();
					}
                    else
                    {
                        prop = TypeDescriptor.GetProperties(c)["BackColor"];
                        ccs.OnComponentChanging(c, prop);
                        c.ResetBackColor();
                        ccs.OnComponentChanged(c, prop, null, null);
                    }
					break;
				case ChangeKind.ForeColor:
					if (c.IsInDesignMode)
					{
						ccs = (IComponentChangeService)c.Site.GetService(typeof(IComponentChangeService));
					}
					if (ccs == null)
					{
						c.ResetForeColor();
					}
                    else
                    {
                        prop = TypeDescriptor.GetProperties(c)["ForeColor"];
                        ccs.OnComponentChanging(c, prop);
                        c.ResetForeColor();
                        ccs.OnComponentChanged(c, prop, null, null);
                    }
					break;
				case ChangeKind.Font:
					if (c.IsInDesignMode)
					{
						ccs = (IComponentChangeService)c.Site.GetService(typeof(IComponentChangeService));
					}
					if (ccs == null)
					{
						c.ResetFont();
					}
                    else
                    {
                        prop = TypeDescriptor.GetProperties(c)["Font"];
                        ccs.OnComponentChanging(c, prop);
                        c.ResetFont();
                        ccs.OnComponentChanged(c, prop, null, null);
                    }
					break;
				case ChangeKind.BoldHeaderFont:
					// For value kinds, the container's current value is copied. At design time
					// this goes through the property descriptor so the designer records it.
					if (!c.IsInDesignMode)
					{
						c.BoldHeaderFont = _splitContainer.BoldHeaderFont;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["BoldHeaderFont"];
						prop.SetValue(c, _splitContainer.BoldHeaderFont);
					}
					break;
				case ChangeKind.BorderColor:
					if (!c.IsInDesignMode)
					{
						c.BorderColor = _splitContainer.BorderColor;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["BorderColor"];
						prop.SetValue(c, _splitContainer.BorderColor);
					}
					break;
				case ChangeKind.CloseButtonToolTip:
					if (!c.IsInDesignMode)
					{
						c.CloseButtonToolTip = _splitContainer.CloseButtonToolTip;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["CloseButtonToolTip"];
						prop.SetValue(c, _splitContainer.CloseButtonToolTip);
					}
					break;
				case ChangeKind.CollapsedToolTip:
					if (!c.IsInDesignMode)
					{
						c.CollapsedToolTip = _splitContainer.CollapsedToolTip;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["CollapsedToolTip"];
						prop.SetValue(c, _splitContainer.CollapsedToolTip);
					}
					break;
				case ChangeKind.CollapsingAreaColor:
					if (!c.IsInDesignMode)
					{
						c.CollapsingAreaColor = _splitContainer.CollapsingAreaColor;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["CollapsingAreaColor"];
						prop.SetValue(c, _splitContainer.CollapsingAreaColor);
					}
					break;
				case ChangeKind.CollapsingCueColor:
					if (!c.IsInDesignMode)
					{
						c.CollapsingCueColor = _splitContainer.CollapsingCueColor;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["CollapsingCueColor"];
						prop.SetValue(c, _splitContainer.CollapsingCueColor);
					}
					break;
				case ChangeKind.CollapsingToolTip:
					if (!c.IsInDesignMode)
					{
						c.CollapsingToolTip = _splitContainer.CollapsingToolTip;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["CollapsingToolTip"];
						prop.SetValue(c, _splitContainer.CollapsingToolTip);
					}
					break;
				case ChangeKind.EnlargeCollapsingHandle:
					if (!c.IsInDesignMode)
					{
						c.EnlargeCollapsingHandle = _splitContainer.EnlargeCollapsingHandle;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["EnlargeCollapsingHandle"];
						prop.SetValue(c, _splitContainer.EnlargeCollapsingHandle);
					}
					break;
				case ChangeKind.FixedLineColor:
					if (!c.IsInDesignMode)
					{
						c.FixedLineColor = _splitContainer.FixedLineColor;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["FixedLineColor"];
						prop.SetValue(c, _splitContainer.FixedLineColor);
					}
					break;
				case ChangeKind.FixedLineWidth:
					if (!c.IsInDesignMode)
					{
						c.FixedLineWidth = _splitContainer.FixedLineWidth;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["FixedLineWidth"];
						prop.SetValue(c, _splitContainer.FixedLineWidth);
					}
					break;
				case ChangeKind.HeaderBackColor:
					if (!c.IsInDesignMode)
					{
						// The header colours pass on this panel's effective colour rather than the
						// container's raw value.
						c.HeaderBackColor = GetEffectiveHeaderBackColor();
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["HeaderBackColor"];
						prop.SetValue(c, GetEffectiveHeaderBackColor());
					}
					break;
				case ChangeKind.HeaderForeColor:
					if (!c.IsInDesignMode)
					{
						c.HeaderForeColor = GetEffectiveHeaderForeColor();
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["HeaderForeColor"];
						prop.SetValue(c, GetEffectiveHeaderForeColor());
					}
					break;
				case ChangeKind.HeaderHeight:
					if (!c.IsInDesignMode)
					{
						c.HeaderHeight = _splitContainer.HeaderHeight;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["HeaderHeight"];
						prop.SetValue(c, _splitContainer.HeaderHeight);
					}
					break;
				case ChangeKind.HeaderLineWidth:
					if (!c.IsInDesignMode)
					{
						c.HeaderLineWidth = _splitContainer.HeaderLineWidth;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["HeaderLineWidth"];
						prop.SetValue(c, _splitContainer.HeaderLineWidth);
					}
					break;
				case ChangeKind.HeaderTextOffset:
					if (!c.IsInDesignMode)
					{
						c.HeaderTextOffset = _splitContainer.HeaderTextOffset;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["HeaderTextOffset"];
						prop.SetValue(c, _splitContainer.HeaderTextOffset);
					}
					break;
				case ChangeKind.LineBelowHeader:
					if (!c.IsInDesignMode)
					{
						c.LineBelowHeader = _splitContainer.LineBelowHeader;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["LineBelowHeader"];
						prop.SetValue(c, _splitContainer.LineBelowHeader);
					}
					break;
				case ChangeKind.SplitterColor:
					if (!c.IsInDesignMode)
					{
						c.SplitterColor = _splitContainer.SplitterColor;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["SplitterColor"];
						prop.SetValue(c, _splitContainer.SplitterColor);
					}
					break;
				case ChangeKind.SplitterMovingColor:
					if (!c.IsInDesignMode)
					{
						c.SplitterMovingColor = _splitContainer.SplitterMovingColor;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["SplitterMovingColor"];
						prop.SetValue(c, _splitContainer.SplitterMovingColor);
					}
					break;
				case ChangeKind.SplitterMovingOpacity:
					if (!c.IsInDesignMode)
					{
						c.SplitterMovingOpacity = _splitContainer.SplitterMovingOpacity;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["SplitterMovingOpacity"];
						prop.SetValue(c, _splitContainer.SplitterMovingOpacity);
					}
					break;
				case ChangeKind.SplitterWidth:
					if (!c.IsInDesignMode)
					{
						c.SplitterWidth = _splitContainer.SplitterWidth;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["SplitterWidth"];
						prop.SetValue(c, _splitContainer.SplitterWidth);
					}
					break;
				case ChangeKind.ToolTipGradient:
					if (!c.IsInDesignMode)
					{
						c.ToolTipGradient = _splitContainer.ToolTipGradient;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["ToolTipGradient"];
						prop.SetValue(c, _splitContainer.ToolTipGradient);
					}
					break;
				case ChangeKind.ToolTipBackColor:
					// The tooltip kinds are assigned directly in both modes.
					c.ToolTipBackColor = _splitContainer.ToolTipBackColor;
					break;
				case ChangeKind.ToolTipForeColor:
					c.ToolTipForeColor = _splitContainer.ToolTipForeColor;
					break;
				case ChangeKind.ToolTipFont:
					c.ToolTipFont = _splitContainer.ToolTipFont;
					break;
				case ChangeKind.ToolTipBorder:
					c.ToolTipBorder = _splitContainer.ToolTipBorder;
					break;
				case ChangeKind.ToolTipBorderColor:
					c.ToolTipBorderColor = _splitContainer.ToolTipBorderColor;
					break;
				case ChangeKind.ToolTipShadow:
					c.ToolTipShadow = _splitContainer.ToolTipShadow;
					break;
				case ChangeKind.ToolTipRoundedCorners:
					c.ToolTipRoundedCorners = _splitContainer.ToolTipRoundedCorners;
					break;
				case ChangeKind.ToolTipUseFading:
					c.ToolTipUseFading = _splitContainer.ToolTipUseFading;
					break;
				case ChangeKind.UseSizingCursor:
					if (!c.IsInDesignMode)
					{
						c.UseSizingCursor = _splitContainer.UseSizingCursor;
					}
					else
					{
						prop = TypeDescriptor.GetProperties(c)["UseSizingCursor"];
						prop.SetValue(c, _splitContainer.UseSizingCursor);
					}
					break;

			}
		}

		internal void SyncNestedAppearance()
		{
			// Without a container this does nothing; only Fill-docked nested containers are
			// updated.
			if (_splitContainer != null)
			{
				foreach (object obj in Controls)
				{
					C1SplitContainer ctrl = obj as C1SplitContainer;
					if (ctrl != null)
					{
						if (ctrl.Dock == DockStyle.Fill)
						{
							UpdateNestedContainerOptions(ctrl);
						}
					}
				}
			}
		}

		private void UpdateNestedContainerOptions(C1SplitContainer c)
		{
            bool inheritBackColor = false;
            bool inheritForeColor = false;
            bool inheritFont = false;
            
            // A property whose ShouldSerialize returns false has not been set on the nested
            // container, so it takes the container's value. Explicitly set values are kept.
            if (_shouldSerializeBackColor != null)
                if (!(bool)_shouldSerializeBackColor.Invoke(c, new object[] { }))
                    inheritBackColor = true;
            
            if (_shouldSerializeForeColor != null)
                if (!(bool)_shouldSerializeForeColor.Invoke(c, new object[] { }))
                    inheritForeColor = true;
            
            if (_shouldSerializeFont != null)
                if (!(bool)_shouldSerializeFont.Invoke(c, new object[] { }))
                    inheritFont = true;
            
            // At design time, values go through property descriptors so the designer records them;
            // at run time they are assigned directly.
            if (!c.IsInDesignMode)
			{
				if (inheritBackColor)
				{
						c.BackColor = _splitContainer.BackColor ;
				}
                if (inheritForeColor)
                {
						c.ForeColor = _splitContainer.ForeColor ;
				}
                if (inheritFont)
				{
						c.Font = _splitContainer.Font ;
				}
                // This turns UseParentVisualStyle off, whereas
                // UpdateNestedContainerVisualProperties turns it on.
                c.UseParentVisualStyle = false;
			}
			else
			{
				if (inheritBackColor)
				{
					TypeDescriptor.GetProperties(c).Find("BackColor", false).SetValue(c, _splitContainer.BackColor); 
				}
                if (inheritForeColor)
				{
					TypeDescriptor.GetProperties(c).Find("ForeColor", false).SetValue(c, _splitContainer.ForeColor); 
				}
                if (inheritFont)
				{
					TypeDescriptor.GetProperties(c).Find("Font", false).SetValue(c, _splitContainer.Font); 
				}
				TypeDescriptor.GetProperties(c).Find("UseParentVisualStyle", false).SetValue(c, false);
            }
		}

		internal void CopyAppearanceToNested()
		{
			// Without a container this does nothing; only Fill-docked nested containers are
			// updated.
			if (_splitContainer != null)
			{
				foreach (object obj in Controls)
				{
					C1SplitContainer ctrl = obj as C1SplitContainer;
					if (ctrl != null)
					{
						if (ctrl.Dock == DockStyle.Fill)
						{
							UpdateNestedContainerVisualProperties(ctrl);
						}
					}
				}
			}
		}

		private void UpdateNestedContainerVisualProperties(C1SplitContainer child)
		{
			C1SplitContainer parent = _splitContainer;
			if (!child.IsInDesignMode)
			{
				// Resetting the colours and font lets the nested container take them from its
				// parent control again, since these are ambient properties in Windows Forms.
				child.ResetBackColor();
				child.ResetForeColor();
				child.ResetFont();
				child.BoldHeaderFont = parent.BoldHeaderFont;
				child.BorderColor = parent.BorderColor;
				child.CloseButtonToolTip = parent.CloseButtonToolTip;
				child.CollapsedToolTip = parent.CollapsedToolTip;
				child.CollapsingAreaColor = parent.CollapsingAreaColor;
				child.CollapsingCueColor = parent.CollapsingCueColor;
				child.CollapsingToolTip = parent.CollapsingToolTip;
				child.EnlargeCollapsingHandle = parent.EnlargeCollapsingHandle;
				child.FixedLineColor = parent.FixedLineColor;
				child.FixedLineWidth = parent.FixedLineWidth;
				// The header colours use this panel's effective values, so a colour set on the
				// panel wins over the container's.
				child.HeaderBackColor = GetEffectiveHeaderBackColor();
				child.HeaderForeColor = GetEffectiveHeaderForeColor();
				child.HeaderHeight = parent.HeaderHeight;
				child.HeaderLineWidth = parent.HeaderLineWidth;
				child.HeaderTextOffset = parent.HeaderTextOffset;
				child.LineBelowHeader = parent.LineBelowHeader;
				child.SplitterColor = parent.SplitterColor;
				child.SplitterMovingColor = parent.SplitterMovingColor;
				child.SplitterMovingOpacity = parent.SplitterMovingOpacity;
				child.SplitterWidth = parent.SplitterWidth;
				child.ToolTipGradient = parent.ToolTipGradient;
		
				child.UseParentVisualStyle = true;
				child.UseSizingCursor = parent.UseSizingCursor;
			}
			else
			{
				// this is implemented in design-time. To set propertes in Properties window.
				IComponentChangeService ccs = (IComponentChangeService)child.Site.GetService(typeof(IComponentChangeService));
				PropertyDescriptor prop;
				// The resets are wrapped in change notifications so the designer records them. If
				// that path throws, the properties are reset without notifications.
				try
				{
					prop = TypeDescriptor.GetProperties(child)["BackColor"];
					ccs.OnComponentChanging(child, prop);
					child.ResetBackColor();
					ccs.OnComponentChanged(child, prop, null, null);
					prop = TypeDescriptor.GetProperties(child)["ForeColor"];
					ccs.OnComponentChanging(child, prop);
					child.ResetForeColor();
					ccs.OnComponentChanged(child, prop, null, null);
					prop = TypeDescriptor.GetProperties(child)["Font"];
					ccs.OnComponentChanging(child, prop);
					child.ResetFont();
					ccs.OnComponentChanged(child, prop, null, null);
				}
				catch
				{
					child.ResetBackColor();
					child.ResetForeColor();
					child.ResetFont();
				}

				prop = TypeDescriptor.GetProperties(child)["BoldHeaderFont"];
				prop.SetValue(child, parent.BoldHeaderFont);

				prop = TypeDescriptor.GetProperties(child)["BorderColor"];
				prop.SetValue(child, parent.BorderColor);

				prop = TypeDescriptor.GetProperties(child)["CloseButtonToolTip"];
				prop.SetValue(child, parent.CloseButtonToolTip);

				prop = TypeDescriptor.GetProperties(child)["CollapsedToolTip"];
				prop.SetValue(child, parent.CollapsedToolTip);

				prop = TypeDescriptor.GetProperties(child)["CollapsingAreaColor"];
				prop.SetValue(child, parent.CollapsingAreaColor);

				prop = TypeDescriptor.GetProperties(child)["CollapsingCueColor"];
				prop.SetValue(child, parent.CollapsingCueColor);

				prop = TypeDescriptor.GetProperties(child)["CollapsingToolTip"];
				prop.SetValue(child, parent.CollapsingToolTip);

				prop = TypeDescriptor.GetProperties(child)["EnlargeCollapsingHandle"];
				prop.SetValue(child, parent.EnlargeCollapsingHandle);

				prop = TypeDescriptor.GetProperties(child)["FixedLineColor"];
				prop.SetValue(child, parent.FixedLineColor);

				prop = TypeDescriptor.GetProperties(child)["FixedLineWidth"];
				prop.SetValue(child, parent.FixedLineWidth);

				prop = TypeDescriptor.GetProperties(child)["HeaderBackColor"];
				prop.SetValue(child, GetEffectiveHeaderBackColor());

				prop = TypeDescriptor.GetProperties(child)["HeaderForeColor"];
				prop.SetValue(child, GetEffectiveHeaderForeColor());

				prop = TypeDescriptor.GetProperties(child)["HeaderHeight"];
				prop.SetValue(child, parent.HeaderHeight);

				prop = TypeDescriptor.GetProperties(child)["HeaderLineWidth"];
				prop.SetValue(child, parent.HeaderLineWidth);

				 prop = TypeDescriptor.GetProperties(child)["HeaderTextOffset"];
				prop.SetValue(child, parent.HeaderTextOffset);

				prop = TypeDescriptor.GetProperties(child)["LineBelowHeader"];
				prop.SetValue(child, parent.LineBelowHeader);

				 prop = TypeDescriptor.GetProperties(child)["SplitterColor"];
				prop.SetValue(child, parent.SplitterColor);

				 prop = TypeDescriptor.GetProperties(child)["SplitterMovingColor"];
				prop.SetValue(child, parent.SplitterMovingColor);

				 prop = TypeDescriptor.GetProperties(child)["SplitterMovingOpacity"];
				prop.SetValue(child, parent.SplitterMovingOpacity);

				 prop = TypeDescriptor.GetProperties(child)["SplitterWidth"];
				prop.SetValue(child, parent.SplitterWidth);

				 prop = TypeDescriptor.GetProperties(child)["ToolTipGradient"];
				prop.SetValue(child, parent.ToolTipGradient);


				 prop = TypeDescriptor.GetProperties(child)["UseParentVisualStyle"];
				prop.SetValue(child, true);

				prop = TypeDescriptor.GetProperties(child)["UseSizingCursor"];
				prop.SetValue(child, parent.UseSizingCursor);
			}

			// The tooltip settings are assigned directly in both modes, not through property
			// descriptors.
			child.ToolTipBackColor = parent.ToolTipBackColor;
			child.ToolTipForeColor = parent.ToolTipForeColor;
			child.ToolTipFont = parent.ToolTipFont;
			child.ToolTipBorder = parent.ToolTipBorder;
			child.ToolTipBorderColor = parent.ToolTipBorderColor;
			child.ToolTipShadow = parent.ToolTipShadow;
			child.ToolTipRoundedCorners = parent.ToolTipRoundedCorners;
			child.ToolTipUseFading = parent.ToolTipUseFading;
		}
		#endregion

		#region Private fields

        private static readonly MethodInfo _shouldSerializeBackColor;
        private static readonly MethodInfo _shouldSerializeForeColor;
        private static readonly MethodInfo _shouldSerializeFont;
		private PanelHost2 _panelHost;

		private C1SplitContainer _splitContainer;
		private CloseButtonStyle _closeButtonStyle = new CloseButtonStyle();
		private Color _headerBackColor = Color.Empty;
		private Color _headerForeColor = Color.Empty;
		private Color _headerLineColor = Color.Empty;
		private Color _headerButtonBackColor = Color.Empty;
		private PanelDockStyle _dock;
		private int _borderWidth;
		private double _sizeRatio = 50.0;
		private int _height = 100;
		private int _width = 200;
		private int _minHeight = 40;
		private int _minWidth = 40;
		private PanelTextAlign _headerTextAlign;
		private string _closeButtonToolTip = String.Empty;
		private string _collapsedToolTip = String.Empty;
		private string _collapsingToolTip = String.Empty;
		private bool _showCloseButton;
		private bool _collapsible;
		private bool _resizable = true;
		private bool _visibleState;
		private bool _resizeWhileDragging;
		private bool _hasHeaderText;
		private bool _keepRelativeSize = true;
		private bool _isSyncingSize;
		private int _primaryOffset;
		private int _secondaryOffset;
		private int _availableSize;
        private int _slotIndex;

		#endregion
	}
}
