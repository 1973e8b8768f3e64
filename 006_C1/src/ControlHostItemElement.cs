/*
 * Wraps a Windows Forms control in a ribbon element through a nested GalleryHostElement child
 * created in Initialize. Size changes requested through ApplyHostSize are either applied at once
 * or stored and applied on the next Layout. ApplyStyle2 shrinks the control to a medium item
 * height when it is collapsed into a popup and restores the saved height and width on the next
 * normal pass. Tooltip text is registered with the XView that currently hosts the element and is
 * moved again whenever the control's parent changes. Dispose detaches and disposes the hosted
 * control and any panel created for a gallery.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using C1.Framework;
using C1.Win.Ribbon;


internal class ControlHostItemElement : XRibbonElement
{
	GalleryHostElement _chControlHost;
	XView _tooltipView;
	/// <summary>
	/// _bSizeSpecified and _szSpecified hold a size request deferred to the next Layout.
	/// </summary>
	bool _bSizeSpecified;
	int _szSpecified;
	bool _bSelectiveAutoWidth;
	/// <summary>
	/// -1 means no height has been saved. Otherwise it holds the height to restore once the element
	/// is no longer collapsed.
	/// </summary>
	int _szAutoHeight = -1;
	/// <summary>
	/// The width to restore after the collapsed state, where -1 stands for auto width.
	/// </summary>
	int _cxValueSpecified = -1;

	internal ControlHostItemElement( IRibbonItem item ) : base( item )
	{
		IsCompactHost = true;
		SetRefreshSuppressed( true, false );
	}

	protected override void Initialize()
	{
		base.Initialize ();
		_chControlHost = new GalleryHostElement( this );
		Children.Add( _chControlHost );
	}

	internal override void Dispose()
	{
		Control control = HostedControl;
		if (control != null)
		{
			HostItem.HostControlDisconnectToolTip(control);
			HostedControl = null;
			control.Parent = null;
			control.Dispose();
			_chControlHost.ReleaseHostPanel();
		}
		base.Dispose();
	}

	public override bool IsDraggable { get { return false; } }

	internal override bool IsTrackBar { get { return true; } }

	protected override AccessibleObject AccObject 
	{ 
		get
		{
			return _chControlHost.Control.AccessibilityObject;
		} 
	}

	internal ControlHostElement HostElement
	{
		get { return _chControlHost; }
	}

	internal Control HostedControl
	{
		get { return _chControlHost.Control; }
		set
		{
			Control ctrl = _chControlHost.Control;
			if( ctrl != null )
			{
				// The ParentChanged subscription moves with the control, so only the control
				// currently hosted reports parent changes.
				ctrl.ParentChanged -= new EventHandler( OnHostControlParentChanged );
			}
			_chControlHost.Control = value;
			if (value != null)
			{
				value.ParentChanged += new EventHandler(OnHostControlParentChanged);
			}
		}
	}

	internal override string ToolTip
	{
		get
		{
			return base.ToolTip;
		}
		set
		{
			// Nothing happens unless the text changes. A view that no longer hosts this element
			// loses the old registration. The new view is remembered only for non-empty text.
			if(base.ToolTip != value)
			{
				base.ToolTip = value;
				XView tooltipView = this.HostControl as XView;

				// Kill old state
				if (tooltipView != _tooltipView && _tooltipView != null)
				{
					_tooltipView.EffectiveTooltip.SetToolTip(HostedControl, null);
					_tooltipView = null;
				}

				// Set new state
				if (tooltipView != null)
				{
					tooltipView.EffectiveTooltip.SetToolTip(HostedControl, value);
					if (!string.IsNullOrEmpty(value))
						_tooltipView = tooltipView;
					else
						_tooltipView = null;
				}
			}
		}
	}

	public override void Layout( Graphics g )
	{
		if( _bSizeSpecified )
		{
			ApplyHostSize( _szSpecified, true );
			_bSizeSpecified = false;
		}
		base.Layout( g );
	}

	internal void ApplyHostSize( int cxHeight = -1, bool bAvoidResize = false )
	{
		// With bAvoidResize the size is applied now: first the control's current size for
		// auto-sized axes, then an explicit height if one is given. Without it the request is
		// stored and Layout applies it. For example, ApplyHostSize(40) stores 40, and the next
		// Layout calls ApplyHostSize(40, true), which uses SetHeight(40) under AutoHeight and
		// Height = 40 otherwise.
		if( bAvoidResize )
		{
			if( _chControlHost.AutoSize )
			{
				// Check Control.Size or Element.AutoSize+Element.Size values.
				Rectangle rcBounds = _chControlHost.ContentBounds;
				rcBounds.Size = HostedControl.Size;
				if( _chControlHost.AutoHeight )
				{
					_chControlHost.SetHeight( rcBounds.Height );
				}
				if( _chControlHost.AutoWidth )
				{
					_chControlHost.SetWidth( rcBounds.Width );
				}
			}
			// If specified explicitly use it.
			if( cxHeight != -1 )
			{
				if( _chControlHost.AutoHeight )
				{
					_chControlHost.SetHeight( cxHeight );
				}
				else
				{
					_chControlHost.Height = cxHeight;
				}
			}
			_bSizeSpecified = false; // reset internal size flag when Layout() is invoked.
		}
		else
		{
			// Next Layout() call will use intrnal size state.
			_bSizeSpecified = true;
			_szSpecified = cxHeight;
			Invalidate();
		}
	}

	internal override void ApplyStyle2( XStyleSet styleSet )
	{
		Style = styleSet[ XCommonStyles.SpreadContents ];
		// Reset height with Layout.
		Height = -1;
		// Reset width
		if( _bSelectiveAutoWidth )
		{
			Width = _cxValueSpecified;
		}
		if( IsInGroup || IsInToolBarOrConfig )
		{
			if( !IsInConfigToolBar && IsCollapsedToPopup )
			{
				// The height in use is saved only once, so repeated collapsed passes keep the
				// original value.
				if( _szAutoHeight == -1 )
				{
					// Use current control size.
					_szAutoHeight = _chControlHost.AutoHeight ? _chControlHost.Height : HostedControl.Size.Height;
				}
				// The height is the medium item height less two device pixels. For example, 22
				// logical units with LogicalToDeviceUnits(1) equal to 1 gives 20.
				Height = RibbonItem.LogicalToDeviceUnits( ActiveRibbonStyle.ConstSet[ StyleConst.MediumItemHeight ] )
					- ( 2 * RibbonItem.LogicalToDeviceUnits( 1 ) );
				if( !IsRefreshSuppressed )
				{
					// Unless refresh is suppressed, the current width is saved (-1 under auto
					// width) and Width is set to 0; the next ApplyStyle2 restores it through
					// _cxValueSpecified.
					_bSelectiveAutoWidth = true;
					_cxValueSpecified = base.AutoWidth ? -1 : Width;
					Width = 0;
				}
				// Apply size for the control inside.
				// -1 forces to use current value
				ApplyHostSize( -1, true );
				return; // no need to run default handling.
			}
		}
		// Set the data for the child
		if( _szAutoHeight != -1 )
		{
			ApplyHostSize( _szAutoHeight, true );
		}
		_szAutoHeight = -1; // reset
	}
	/// <exclude/>
	protected override void RescaleConstantsForDpi(int prevFontDpi, int newFontDpi)
	{
		base.RescaleConstantsForDpi(prevFontDpi, newFontDpi);
		var ribCtl = this.RibbonItem as RibbonControlHost;
		var control = this.HostElement;
		// The host item's logical size is converted to device units again. Zero or negative sizes
		// leave the host element unchanged.
		if (ribCtl != null && control != null)
		{
			if(ribCtl.Width > 0)
			{
				control.Width = RibbonItem.LogicalToDeviceUnits(ribCtl.Width);
			}
			if(ribCtl.Height > 0)
			{
				control.Height = RibbonItem.LogicalToDeviceUnits(ribCtl.Height);
			}
		}
	}

	public override void OnGotFocus( EventArgs e )
	{
		// Focus is passed straight on to the hosted control.
		HostedControl.Focus();
		base.OnGotFocus( e );
	}

	void OnHostControlParentChanged(object sender, EventArgs e)
	{
		// Only a non-empty tooltip is moved. The registration leaves the old view and goes to
		// whichever XView hosts the element after the parent change.
		if (this.ToolTip.Length != 0)
		{
			if (_tooltipView != null)
			{
				_tooltipView.EffectiveTooltip.SetToolTip(HostedControl, null);
				_tooltipView = null;
			}
			XView tooltipView = this.HostControl as XView;
			if (tooltipView != null)
			{
				tooltipView.EffectiveTooltip.SetToolTip(this.HostedControl, this.ToolTip);
				_tooltipView = tooltipView;
			}
		}
	}

	RibbonControlHost HostItem
	{
		get { return (RibbonControlHost)RibbonItem; }
	}

	class GalleryHostElement : ControlHostElement // ControlHost with diabled state rendering and without Control stealing.
	{
		Control _panel;
		readonly ControlHostItemElement _owner;

		public GalleryHostElement( ControlHostItemElement owner )
		{
			_owner = owner;
		}
		/// <summary>
		/// The hosted control's Enabled flag mirrors this element's IsEnabled state, so a disabled
		/// ribbon item also disables the control inside it.
		/// </summary>
		public override void ApplyStyle()
		{
			// make it possible to "visually" disable inner control.
			if( Control != null )
			{
				Control.Enabled = IsEnabled;
			}
		}

		public void ReleaseHostPanel()
		{
			if( _panel != null )
			{
				_panel.Parent = null;
				_panel.Dispose();
			}
		}

		protected override Control HostPanel
		{
			get
			{
				// Gallery needs a parent.
				if( ( _owner.RibbonItem.Owner is RibbonGallery )
					&& _panel == null )
				{
					_panel = new Panel() { Tag = this, Margin = Padding.Empty };
				}
				return _panel;
			}
		}
	}
}
