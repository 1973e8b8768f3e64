/*
 * Draws and drives the header strip of a contextual tab group. It is a StackPanel whose only child
 * is a text label, and UpdateStyle colors the strip and the label from TabColor. ApplyStyleSet
 * sizes and styles it from the ribbon's style set. The color, font and text color setters compare
 * against the stored value and ask the owning ribbon control to update or restyle only when the
 * value changes. The mouse handlers make the header act like a tab: a left click selects the
 * group's first visible, enabled tab, and right-button events go to the minimized drop-down of a
 * MellaRa ribbon.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Framework;

namespace C1.Win.Ribbon
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class XRibbonContextualTabGroup : StackPanel, IRibbonElement, IToolTipElement
	{
		IRibbonItem _ribbonItem;
		LabelElement _lblText;
		RibbonTabGroupPanel _cbSubControls;
		Font _font;
		/// <summary>
		/// Starts as Orange, so a new header uses the orange brush, line and text colors in
		/// UpdateStyle until TabColor changes.
		/// </summary>
		RibbonTabColor _color = RibbonTabColor.Orange;
		/// <summary>
		/// Transparent means no custom text color has been set; UpdateStyle then takes the fore
		/// color from TabColor or from the disabled-text color.
		/// </summary>
		Color _foreColor = Color.Transparent;
		string _tooltipText = string.Empty;
		/// <summary>
		/// Backs VisibleWhenHeaders and is true by default, so the header is shown whenever a
		/// MellaRa ribbon shows its contextual group headers.
		/// </summary>
		bool _isCustomTabGroup = true;

		internal XRibbonContextualTabGroup( IRibbonItem item )
		{
			HitTestable = true;
			_ribbonItem = item;
			_lblText = new LabelElement( null );
			// Only the label is added to Children; the tab group panel is created with this header
			// as its owner but is reached only through BodyElement.
			_cbSubControls = new RibbonTabGroupPanel( this );
			Children.Add( _lblText );
		}

		internal bool VisibleWhenHeaders
		{
			get { return _isCustomTabGroup; }
			set { _isCustomTabGroup = value; }
		}
        
        [Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TextElement TextElement
		{
			get { return _lblText; }
		}

		internal RibbonTabGroupPanel BodyElement
		{
			get { return _cbSubControls; }
		}

		internal RibbonTabColor TabColor
		{
			get { return _color; }
			set
			{
				if( _color != value )
				{
					_color = value;
					ReapplyStyle();
				}
			}
		}

		/// <summary>
		/// Setting a new font calls Update rather than ReapplyStyle; ApplyStyleSet reads GroupFont
		/// and puts it on the label's text style.
		/// </summary>
		internal Font GroupFont
		{
			get
			{
				return _font;
			}
			set
			{
				if( _font != value )
				{
					_font = value;
					Update();
				}
			}
		}

		internal Color TextColor
		{
			get
			{
				return _foreColor;
			}
			set
			{
				if( _foreColor != value )
				{
					_foreColor = value;
					ReapplyStyle();
				}
			}
		}

		/// <summary>
		/// Gets the object which owns current UI component.
		/// </summary>
		public IRibbonItem RibbonItem
		{
			get { return _ribbonItem; }
		}

		internal string Text
		{
			get
			{
				return _lblText.Text;
			}
			set
			{
				// A null value is stored as empty text. The ribbon control is refreshed only when
				// the text actually changes and the header is visible.
				if( value == null )
					value = string.Empty;
				if( _lblText.Text != value )
				{
					_lblText.Text = value;
					IRibbonControl rc = _ribbonItem.RibbonControl;
					if( rc != null && Visible )
						rc.Update( false, true );
				}
			}
		}

		/// <summary>
		/// Gets or sets the tool tip text.
		/// </summary>
		public string ToolTipText
		{
			get { return _tooltipText; }
			set
			{
				if( value == null )
					value = string.Empty;
				_tooltipText = value;
			}
		}

		internal bool IsInDesignMode()
		{
			IRibbonControl rc = _ribbonItem.RibbonControl;
			return ( rc != null && rc.DesignMode );
		}

		internal RibbonStyle ControlStyle
		{
			get
			{
				IRibbonControl rc = _ribbonItem.RibbonControl;
				if( rc == null )
					return null;
				return rc.RibbonStyle;
			}
		}

		/// <summary>
		/// Returns the union of this header and the tab group panel horizontally, with the top line
		/// cut off. For example, a header at (10, 0, 100, 24), a panel at (5, 24, 120, 22) and a
		/// top line of 3 give left 5, right 125, and the rectangle (5, 3, 120, 24 - 3 + 22 - 1 =
		/// 42).
		/// </summary>
		internal Rectangle GetGroupBounds( RibbonStyle style )
		{
			// always returns client bounds.
			Rectangle rcGroup = GetBounds( null );
			Rectangle rcButtons = _cbSubControls.GetBounds( null );
			int topLineHeight = _ribbonItem.LogicalToDeviceUnits( style.ConstSet[ StyleConst.TabGroupTopLineHeight ] );
			int left = Math.Min( rcGroup.X, rcButtons.X );
			int right = Math.Max( rcGroup.Right, rcButtons.Right );
			return new Rectangle( left, rcGroup.Y + topLineHeight, right - left, rcGroup.Height - topLineHeight + rcButtons.Height - 1 );
		}

		/// <summary>
		/// Fills two named styles: ContextTabGroup for the header itself and TabGroupText for its
		/// label. It returns true for these two names and false for any other. A color without a
		/// case gets no brush and no line color.
		/// </summary>
		protected override bool UpdateStyle( DynamicStyle ds, Element te )
		{
			RibbonStyle rs = ( (XStyleSet)ds.Owner ).RibbonStyle;
			StyleColorSet colors = rs.ColorSet;
			string name = ds.Name;
			switch( name )
			{
				case "ContextTabGroup":
					// The top border thickness is the top-line height, which GetGroupBounds also
					// subtracts so the background starts under the line.
					ds.Border = new Thickness( 0, rs.ConstSet[ StyleConst.TabGroupTopLineHeight ], 0, 0 );
					StyleBrush background;
					StyleColor border;
					switch( ( (XRibbonContextualTabGroup)te ).TabColor )
					{
						case RibbonTabColor.Blue:
							background = StyleBrush.TabGroup_Blue;
							border = StyleColor.TabGroupLine_Blue;
							break;
						case RibbonTabColor.Cyan:
							background = StyleBrush.TabGroup_Cyan;
							border = StyleColor.TabGroupLine_Cyan;
							break;
						case RibbonTabColor.Green:
							background = StyleBrush.TabGroup_Green;
							border = StyleColor.TabGroupLine_Green;
							break;
						case RibbonTabColor.Orange:
							background = StyleBrush.TabGroup_Orange;
							border = StyleColor.TabGroupLine_Orange;
							break;
						case RibbonTabColor.Red:
							background = StyleBrush.TabGroup_Red;
							border = StyleColor.TabGroupLine_Red;
							break;
						case RibbonTabColor.Violet:
							background = StyleBrush.TabGroup_Violet;
							border = StyleColor.TabGroupLine_Violet;
							break;
						case RibbonTabColor.Yellow:
							background = StyleBrush.TabGroup_Yellow;
							border = StyleColor.TabGroupLine_Yellow;
							break;
						default:
							background = StyleBrush.None;
							border = StyleColor.None;
							break;
					}
					// The brush provider is built over GetGroupBounds, so one background spans
					// both the header and the panel below it.
					ds.BackBrushProvider = rs.BrushSet.CreateProvider( background, GetGroupBounds( rs ) );
					ds.BorderBrush = colors.GetBrush( border );
					return true;
				case "TabGroupText":
					if( TextColor != Color.Transparent )
					{
						// User has set use specific fore color 
						ds.ForeColor = TextColor;
					}
					else
					{
						if( te.IsEnabled )
						{
                            // The element being styled is the label, so its parent is this header.
                            // A color that has no case here leaves ForeColor unchanged.
                            switch ( ( (XRibbonContextualTabGroup)te.Parent ).TabColor)
							{
								case RibbonTabColor.Blue:
									ds.ForeColor = colors[ StyleColor.TabGroupText_Blue ];
									break;
								case RibbonTabColor.Cyan:
									ds.ForeColor = colors[ StyleColor.TabGroupText_Cyan ];
									break;
								case RibbonTabColor.Green:
									ds.ForeColor = colors[ StyleColor.TabGroupText_Green ];
									break;
								case RibbonTabColor.Orange:
									ds.ForeColor = colors[ StyleColor.TabGroupText_Orange ];
									break;
								case RibbonTabColor.Red:
									ds.ForeColor = colors[ StyleColor.TabGroupText_Red ];
									break;
								case RibbonTabColor.Violet:
									ds.ForeColor = colors[ StyleColor.TabGroupText_Violet ];
									break;
								case RibbonTabColor.Yellow:
									ds.ForeColor = colors[ StyleColor.TabGroupText_Yellow ];
									break;
							}
						}
						else
						{
							ds.ForeColor = colors[ StyleColor.DisabledText ];
						}
					}
					return true;

			}
			return false;
		}

        internal void ApplyStyleSet(XStyleSet styleSet)
        {
            RibbonStyle style = styleSet.RibbonStyle;
            Style = styleSet[XRibbonStyles.ContextTabGroup];
            // Set height and recalcualte the layout
            Height = RibbonItem.LogicalToDeviceUnits( style.ConstSet[ StyleConst.FormTitleHeight ] );

			Style textStyle = styleSet[ XRibbonStyles.TabGroupText ];
			if (GroupFont != null)
			{
				// The style is cloned first, so the custom font goes onto a copy rather than onto
				// the style held by the style set.
				textStyle = textStyle.Clone();
				textStyle.Font = GroupFont;
			}
			_lblText.Style = textStyle;
			_lblText.Height = -1;
            
            // Visibility is set only when the control is a MellaRa; for other hosts it is left
            // unchanged.
            MellaRa r = this.RibbonItem.RibbonControl as MellaRa;
            if (r != null)
            {
                if (r.ShowContextualGroupsHeaders == true)
                {
                    // When headers are shown, visibility follows VisibleWhenHeaders; when they are
                    // hidden, the header is always invisible.
                    Visible = this.VisibleWhenHeaders;
                }
                else
                {
                    Visible = false;
                }
            }
        }

		/// <summary>
		/// Does nothing without a ribbon control. Otherwise a visible header requests Update(true,
		/// true) and a hidden one requests Update(false).
		/// </summary>
		void Update()
		{
			IRibbonControl rc = _ribbonItem.RibbonControl;
			if( rc != null )
			{
				if( Visible )
				{
					rc.Update( true, true );
				}
				else
				{
					rc.Update( false );
				}
			}
		}

		void ReapplyStyle()
		{
			IRibbonControl rc = _ribbonItem.RibbonControl;
			// Skipped while the ribbon control is initializing. Otherwise it updates the control
			// and then marks this element dirty.
			if( rc != null && !rc.Initializing )
			{
				rc.Update( false);
				SetDirty();
			}
		}

		/// <summary>
		/// Restores a hidden ribbon layout, then selects the first tab in the group that is both
		/// visible and enabled. PerformClick runs in every case, even with no ribbon or no matching
		/// tab.
		/// </summary>
		internal void ActivateFirstTab() 
		{
			RibbonContextualTabGroup tabgroup = (RibbonContextualTabGroup)_ribbonItem;
			MellaRa ribbon = tabgroup.Ribbon;
			if( ribbon != null )
			{
                // Unhide the ribbon if required.
                if (ribbon.LayoutRoot.IsHidden)
                    ribbon.LayoutRoot.ToggleMinimized();
				// Hack; Click may be raised even when item is invisible
				// Thus, it is necessary to activate visible tab only.
				foreach( RibbonTab tab in tabgroup.Tabs )
				{
					if( tab.Visible && tab.Enabled )
					{
						ribbon.SelectedTab = tab;
						break;
					}
				}
			}
			tabgroup.PerformClick();
		}

#region Simulation of TabItem 

		/// <summary>
		/// Outside design mode, hit testing is left to the base class. In design mode the header
		/// returns itself for any point inside its bounds less its margins, so the label is never
		/// hit on its own.
		/// </summary>
		public override Element HitTest( Point pt )
		{
			if( !IsInDesignMode() )
				return base.HitTest( pt );
			if( !Visible || !this.Bounds.Contains( pt ) )
				return null;
			Rectangle rcBounds = RenderStyle.MarginsRtl.Deflate( this.Bounds );
			// Reject a point outside content area.
			if( !rcBounds.Contains( pt ) )
				return null;
			return this;
		}

		protected override void OnStateChanged( Element.ElementFlags oldFlags )
		{
			base.OnStateChanged( oldFlags );
			// The sync runs only when IsHot differs from the hot bits in the old flags, meaning
			// the hot state really changed.
			if( IsHot != ( ( (int)oldFlags & (int)( Element.ElementFlags.HotMask ) ) == (int)Element.ElementFlags.HotMask ) )
				SyncTabHotState();
		}

		public override void OnMouseDown( MouseEventArgs e )
		{
			// Presses are ignored unless the header is hot, so a press follows a hover or an
			// earlier mouse-up.
			if( IsHot )
			{
				base.OnMouseDown( e );
				if( e.Button == MouseButtons.Left )
				{
					ActivateFirstTab();
				}
				else if( e.Button ==  MouseButtons.Right)
				{
					MellaRa rbn =  _ribbonItem.RibbonControl as MellaRa;
					if (rbn != null)
						rbn.LayoutRoot.MinimizedDropDown.OnRightMouseDown( e );
				}
			}
		}

		public override void OnMouseUp( MouseEventArgs e )
		{
			if( !IsHot )
			{
				// Outside design mode, a mouse-up on a header that is not hot only makes it hot.
				// In design mode a left mouse-up activates the first tab instead.
				if( !IsInDesignMode() )
				{
					IsHot = true;
					return;
				}
				if( e.Button == MouseButtons.Left )
				{
					// Handle click.
					ActivateFirstTab();
				}
			}
            else if (e.Button == MouseButtons.Right)
            {
                MellaRa rbn = _ribbonItem.RibbonControl as MellaRa;
                if (rbn != null)
                    rbn.LayoutRoot.MinimizedDropDown.OnRightMouseUp( e );
            }
		}

		/// <summary>
		/// Forwards the hot state to the owning item as a mouse enter or leave, but only when that
		/// item is a RibbonTab.
		/// </summary>
		internal void SyncTabHotState()
		{
			// Pass on to the tab.
			RibbonTab tab = _ribbonItem as RibbonTab;
			if( tab != null )
			{
				if( IsHot )
					tab.OnMouseEnter();
				else
					tab.OnMouseLeave();
			}
		}
#endregion Simulation of TabItem 
	}
}
