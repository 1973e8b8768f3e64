/*
 * Holds the layout state that the partial class's sizing code shares, and rebuilds the child list
 * only when the element is dirty and the owner is not loading.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.C1SplitContainer;
using C1.Win.C1SplitContainer.Localization;

#region ** SplitContainerElement

internal partial class SplitContainerElement : BasePanel
{
	#region ** fields

	private C1SplitContainer _owner;

	private List<C1SplitterPanel> _resizableVerticalPanels = new List<C1SplitterPanel>();
	private List<C1SplitterPanel> _resizableHorizontalPanels = new List<C1SplitterPanel>();

	private int _splitterWidth;
	private int _distanceBetweenPanels;
	private int _stripArea;
	private int _freeWidth;
	private int _freeHeight;
	private int _totalWidth;
	private int _totalHeight;

	#endregion ** fields

	#region ** constructor

	internal SplitContainerElement(C1SplitContainer owner)
	{
		_owner = owner;
	}

	#endregion ** constructor

	#region ** object model

	internal C1SplitContainer SplitContainer
	{
		get
		{
			return _owner;
		}
	}

	#endregion ** object model

	#region ** overrides
	public override void Layout(Graphics g)
	{
		// While loading, or when nothing has changed, the whole layout is skipped, including
		// base.Layout. The children are rebuilt first, so base.Layout runs on the current list.
		if (!_owner.IsLoading && IsDirty)
		{
			RebuildChildren();
			base.Layout(g);
		}
	}
	#endregion ** overrides
}

#endregion ** SplitContainerElement
