/*
 * A design-mode-aware ribbon element for the configuration toolbar that accepts drops of draggable
 * non-group elements and hit-tests its ribbon children from the topmost down.
 */
using System.Windows.Forms;
using System.Drawing;
using C1.Framework;
using C1.Win.Ribbon;

internal class ConfigToolBarElement : XRibbonElement
{
	internal ConfigToolBarElement( IRibbonItem item ) : base( item )
	{
	}

	public override bool IsDraggable { get { return false; } }

	public override bool CanAcceptDrop( XRibbonElement element )
	{
		// Any draggable element can be dropped here except a ToolBarGroup.
		return element.IsDraggable && !( element is ToolBarGroup );
	}

	public override Element HitTest( Point pt )
	{
		if( !IsInDesignMode() )
			return base.HitTest( pt );
		if( !Visible )
			return null;
		// The point is shifted into this element's coordinates; children are tested from last to
		// first, and only XRibbonElement children count.
		pt.Offset( -Bounds.X, -Bounds.Y );
		for( int i = Children.Count - 1; i >= 0; i-- )
		{
			Element child = Children[ i ];
			if( child is XRibbonElement )
			{
				Element hit = child.HitTest( pt );
				if( hit != null )
					return hit;
			}
		}
		return null;
	}

	internal override void ApplyStyle2( XStyleSet styleSet )
	{
		// The height comes from the tab area height before the style and the base handling are
		// applied.
		Height = RibbonItem.LogicalToDeviceUnits( styleSet.RibbonStyle.ConstSet[ StyleConst.TabAreaHeight ] );
		Style = styleSet[ XRibbonStyles.ConfigToolBar ];
		base.ApplyStyle2( styleSet );
	}

	protected override void OnStateChanged( Element.ElementFlags oldFlags )
	{
		base.OnStateChanged( oldFlags );
		if( IsHot != ( ( (int)oldFlags & (int)Element.ElementFlags.HotMask ) == (int)Element.ElementFlags.HotMask ) )
			UpdateHotState();
	}
}
