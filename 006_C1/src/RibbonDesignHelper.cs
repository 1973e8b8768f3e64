/*
 * Holds the designer services and shared design-time state for a ribbon-style control view:
 * selection, hover, glyph adorners, drop downs and replaced clipboard commands. Create pulls ten
 * services from the control's site and returns null unless all of them are present. Glyphs and
 * callers update the selection and mark activity. A 100 ms WinForms timer then applies pending
 * glyph refreshes and deferred drop-down changes once 300 ms have passed with no new activity
 * while the process is in the foreground. Hit-testing helpers map the cursor into view-client or
 * adorner-window coordinates, and the change helpers wrap edits in
 * OnComponentChanging/OnComponentChanged calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.Ribbon;
using C1.Framework;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

/// <summary>
/// One instance serves one design view; the constructor is private, so instances come only from
/// Create.
/// </summary>
internal class RibbonDesignHelper
{
	#region constants

	/// <summary>
	/// Key stored in a MenuCommand's Properties to mark commands made by CreateCommand, which lets
	/// ReplaceStandardCommands recognize such replacements.
	/// </summary>
	const string c1ownerDataName = "c1owner";
	/// <summary>
	/// Key under which a replacement command keeps the command it displaced, so
	/// RestoreStandardCommands can put that command back.
	/// </summary>
	const string vsstdDataName = "vsstd";

	#endregion

	#region fields

	IDesignerHost _host;
	ISelectionService _sel;
	IComponentChangeService _cc;
	IDesignerSerializationService _des;
	IEventBindingService _evs;
	IMenuCommandService _mcs;
	BehaviorService _bs;
	DesignerActionUIService _actionUIService;
	IDesignerEventService _designerEvents;
	DesignerActionService _actionService;

	// Currently selected item.
	IRibbonItem _selectedItem;

	/// <summary>
	/// Parallel to _items by index: ReplaceItem copies _itemsBackup[i] into _items[i], so both
	/// lists must stay aligned and the backup list must be at least as long.
	/// </summary>
	List<IRibbonItem> _itemsBackup = new List<IRibbonItem>();
	List<IRibbonItem> _items = new List<IRibbonItem>();

	IRibbonItem _hoveredItem;
	IRibbonItem _pressedItem;

	// Adorners.
	RibbonDesignGlyph _selectionGlyph;
	ToolBarGlyph _primaryGlyph;
	ToggleGroupGlyph _secondaryGlyph;
	RibbonQatGlyph _groupGlyph;
	RibbonConfigToolBarGlyph _toolBarGlyph;
	TopToolBarGlyph _paneGlyph;
	RibbonBottomToolBarGlyph _containerGlyph;
	StatusPaneGlyph _extraGlyph;
	TextGlyph _textGlyph;

	IRibbonControl _ribbonControl;

	IFloatieController _floatie;
	XView _view;

	// Extra commands.
	MenuCommand _pasteCommand;
	MenuCommand _deleteCommand;
	MenuCommand _copyCommand;
	MenuCommand _cutCommand;

	DesignStateKind _designState;

	bool _isActive;
	bool _isSuspended;

	/// <summary>
	/// Created by StartTimer and disposed by StopTimer; a WinForms timer raises Tick on the UI
	/// thread.
	/// </summary>
	System.Windows.Forms.Timer _timer;

	// Time of the last activity, in ticks.
	long _lastActivityTicks;
	/// <summary>
	/// Set by MarkActivity and ClearSelection; OnTimerTick clears it when it applies every present
	/// glyph's pending state.
	/// </summary>
	bool _refreshPending;
	bool _timerStopped;

	// Drop down which is to be shown and the one which is to be closed.
	XRibbonDropDownBase _dropDown;
	XRibbonDropDownBase _previousDropDown;
	/// <summary>
	/// True when SetActiveDropDown has recorded a new drop down that ApplyDropDownChange or
	/// HideDropDown has not yet acted on.
	/// </summary>
	bool _dropDownChanged;
	bool _layoutDirty;
	bool _dropDownShown;

	/// <summary>
	/// Static, so the setting is shared by every helper in the process.
	/// </summary>
	static bool s_enabled = true;
	#endregion

	#region ctor

	/// <summary>
	/// Any service may come back null here; Create checks all of them before handing out the
	/// instance.
	/// </summary>
	private RibbonDesignHelper(ISite s)
	{
		_host = (IDesignerHost)s.GetService(typeof(IDesignerHost));
		_sel = (ISelectionService)s.GetService(typeof(ISelectionService));
		_cc = (IComponentChangeService)s.GetService(typeof(IComponentChangeService));
		_des = (IDesignerSerializationService)s.GetService(typeof(IDesignerSerializationService));
		_evs = (IEventBindingService)s.GetService(typeof(IEventBindingService));
		_mcs = (IMenuCommandService)s.GetService(typeof(IMenuCommandService));
		_bs = (BehaviorService)s.GetService(typeof(BehaviorService));
		_actionUIService = (DesignerActionUIService)s.GetService(typeof(DesignerActionUIService));
		_designerEvents = (IDesignerEventService)s.GetService(typeof(IDesignerEventService));
		_actionService = (DesignerActionService)s.GetService(typeof(DesignerActionService));
	}
	
	// Creates a services graph. Returns null in the case of failure or if the site is invalid.
	static internal RibbonDesignHelper Create(XView v, IFloatieController floatie)
	{
		// The cast requires the view to be a Control; a view with no site yields null.
		ISite s = ((Control)v).Site;

		if (s == null)
			return null;

		RibbonDesignHelper helper = new RibbonDesignHelper(s);

		// Check every service got here is valid.
		if (helper._sel != null &&
			helper._cc != null &&
			helper._host != null &&
			helper._mcs != null &&
			helper._bs != null &&
			helper._actionUIService != null &&
			helper._designerEvents != null &&
			helper._actionService != null &&
			helper._evs != null &&
			helper._des != null)
		{
			// Only a helper with every service gets its view and floatie; _ribbonControl stays
			// null when the view does not implement IRibbonControl.
			helper._view = v;
			helper._floatie = floatie;
			helper._ribbonControl = v as IRibbonControl;

			return helper;
		}

		return null;
	}

	#endregion

	#region services

	/// <summary>
	/// Read-only accessors for the services gathered in the constructor; Create returns no helper
	/// unless each of them is non-null.
	/// </summary>
	internal IDesignerHost DesignerHost
	{
		get
		{
			return _host;
		}
	}

	internal ISelectionService SelectionService
	{
		get
		{
			return _sel;
		}
	}

	internal IComponentChangeService ComponentChangeService
	{
		get
		{
			return _cc;
		}
	}

	internal IDesignerSerializationService SerializationService
	{
		get
		{
			return _des;
		}
	}

	internal IEventBindingService EventBindingService
	{
		get
		{
			return _evs;
		}
	}

	internal IMenuCommandService MenuCommandService
	{
		get
		{
			return _mcs;
		}
	}

	internal BehaviorService BehaviorService
	{
		get
		{
			return _bs;
		}
	}

	internal DesignerActionUIService ActionUIService
	{
		get
		{
			return _actionUIService;
		}
	}

	internal IDesignerEventService DesignerEventService
	{
		get
		{
			return _designerEvents;
		}
	}

	internal DesignerActionService ActionService
	{
		get
		{
			return _actionService;
		}
	}

	#endregion

	#region extra commands

	void OnCommand(object sender, EventArgs e)
	{
	}

	// Performs the creation of the command
	MenuCommand CreateCommand(CommandID id)
	{
		// The replacement is created disabled and hidden, and tagged with c1owner so it can be
		// told apart from the standard command.
		MenuCommand commandEdit = new MenuCommand(new EventHandler(OnCommand), id);

		commandEdit.Properties[c1ownerDataName] = this;
		commandEdit.Enabled = false;
		commandEdit.Visible = false;

		return commandEdit;
	}

	internal void ReplaceStandardCommands()
	{
		// Replacements are built on the first call and reused on later calls.
		if (_deleteCommand == null)
		{
			_pasteCommand = CreateCommand(StandardCommands.Paste);
			_deleteCommand = CreateCommand(StandardCommands.Delete);
			_copyCommand = CreateCommand(StandardCommands.Copy);
			_cutCommand = CreateCommand(StandardCommands.Cut);
		}

		IMenuCommandService service = _mcs;
		MenuCommand command = service.FindCommand(StandardCommands.Paste);


		// Swap only when the installed Paste is not already this helper's; when no Paste command
		// is registered, nothing is added.
		if (command != _pasteCommand)
		{
			if (command != null)
			{
				service.RemoveCommand(command);
				// If the found command is itself a replacement (it carries c1owner), its own
				// stored vsstd command is copied instead, so this helper keeps that earlier
				// original rather than the other replacement.
				_pasteCommand.Properties[vsstdDataName] = (command.Properties.Contains(c1ownerDataName)) ? ((MenuCommand)command.Properties[vsstdDataName]) : command;
				service.AddCommand(_pasteCommand);
			}
		}
		// Delete, Copy and Cut follow the same steps as Paste.
		command = service.FindCommand(StandardCommands.Delete);
		if (command != _deleteCommand)
		{
			if (command != null)
			{
				service.RemoveCommand(command);
				_deleteCommand.Properties[vsstdDataName] = (command.Properties.Contains(c1ownerDataName)) ? ((MenuCommand)command.Properties[vsstdDataName]) : command;
				service.AddCommand(_deleteCommand);
			}
		}

		command = service.FindCommand(StandardCommands.Copy);
		if (command != _copyCommand)
		{
			if (command != null)
			{
				service.RemoveCommand(command);
				_copyCommand.Properties[vsstdDataName] = (command.Properties.Contains(c1ownerDataName)) ? ((MenuCommand)command.Properties[vsstdDataName]) : command;
				service.AddCommand(_copyCommand);
			}
		}

		command = service.FindCommand(StandardCommands.Cut);
		if (command != _cutCommand)
		{
			if (command != null)
			{
				service.RemoveCommand(command);
				_cutCommand.Properties[vsstdDataName] = (command.Properties.Contains(c1ownerDataName)) ? ((MenuCommand)command.Properties[vsstdDataName]) : command;
				service.AddCommand(_cutCommand);
			}
		}
	}
	/// <summary>
	/// Reverses ReplaceStandardCommands: each command is swapped back only when this helper's
	/// replacement is the one installed, so a command that has since been replaced by someone else
	/// is left alone.
	/// </summary>
	internal void RestoreStandardCommands()
	{
		IMenuCommandService service = _mcs;
		MenuCommand command = service.FindCommand(StandardCommands.Paste);


		if (command == _pasteCommand)
		{
			service.RemoveCommand(command);
			service.AddCommand((MenuCommand)command.Properties[vsstdDataName]);
		}
		command = service.FindCommand(StandardCommands.Delete);
		if (command == _deleteCommand)
		{
			service.RemoveCommand(command);
			service.AddCommand((MenuCommand)command.Properties[vsstdDataName]);
		}

		command = service.FindCommand(StandardCommands.Copy);
		if (command == _copyCommand)
		{
			service.RemoveCommand(command);
			service.AddCommand((MenuCommand)command.Properties[vsstdDataName]);
		}

		command = service.FindCommand(StandardCommands.Cut);
		if (command == _cutCommand)
		{
			service.RemoveCommand(command);
			service.AddCommand((MenuCommand)command.Properties[vsstdDataName]);
		}
	}
	#endregion

	#region current glyph properties

	internal RibbonDesignGlyph SelectionState
	{
		get
		{
			return _selectionGlyph;
		}
		set
		{
			_selectionGlyph = value;
		}
	}
	internal IRibbonItem SelectedItem
	{
		get
		{
			return _selectedItem;
		}
		set
		{
			_selectedItem = value;
		}
	}

	/// <summary>
	/// Returns the live list, so callers edit it in place and must keep ItemsBackup aligned with
	/// it.
	/// </summary>
	internal List<IRibbonItem> Items
	{
		get
		{
			return _items;
		}
	}

	internal List<IRibbonItem> ItemsBackup
	{
		get
		{
			return _itemsBackup;
		}
	}

	internal IRibbonItem HoveredItem
	{
		get
		{
			return _hoveredItem;
		}
		set
		{
			_hoveredItem = value;
		}
	}
	internal IRibbonItem PressedItem
	{
		get
		{
			return _pressedItem;
		}
		set
		{
			_pressedItem = value;
		}
	}
	/// <summary>
	/// Hides the main floatie, converts bounds from view-client to screen coordinates and opens the
	/// shared in-place editor on the resolved selected item, then repaints the adorner window.
	/// </summary>
	internal void ShowInplaceEditor(string text, Rectangle bounds, Font font)
	{
		_floatie.HideMainFloatie();
		InplaceEditorForm x = _floatie.InplaceForm;
		Rectangle r = ((Control)_view).RectangleToScreen(bounds);

		x.ShowEditor((Component)ResolveItem(_selectedItem), text, r, font);

		// Hack: must free up mouse capture for edit to start
		System.Windows.Forms.Application.DoEvents();
		_bs.Invalidate();
	}

	/// <summary>
	/// Maps an item to the copy the designer works on. A QAT group button yields its inner group.
	/// An item with a RibbonQat anywhere in its owner chain is swapped for the first sync copy of
	/// its shared item whose owner chain has no RibbonQat; copies with no owner are skipped.
	/// Example: a button shown both in the QAT and in a ribbon group resolves to the group's copy.
	/// If no copy qualifies, the item itself is returned.
	/// </summary>
	internal IRibbonItem ResolveItem(IRibbonItem item)
	{
		if (item == null)
			return null;

		if (item is RibbonQatGroupButton)
			return ((RibbonQatGroupButton)item).InnerGroup;

		bool isInQat = false;
		IRibbonItem owner = item.Owner;

		while (owner != null)
		{
			if (owner is RibbonQat)
			{
				isInQat = true;
				break;
			}

			owner = owner.Owner;
		}

		// Only RibbonItem carries SharedItem; other items found under the QAT are returned
		// unchanged.
		if (isInQat && item is RibbonItem)
		{
			foreach (XRibbonElement el in ((RibbonItem)item).SharedItem.SyncElements)
			{
				isInQat = false;
				owner = el.RibbonItem.Owner;

				if (owner != null)
				{
					do
					{
						if (owner is RibbonQat)
						{
							isInQat = true;
							break;
						}

						owner = owner.Owner;
					}
					while (owner != null);

					if (!isInQat)
					{
						item = el.RibbonItem;
						break;
					}
				}
			}
		}

		return item;
	}
	/// <summary>
	/// Compares references only; two distinct items with equal content do not match.
	/// </summary>
	internal bool ContainsItem(IRibbonItem item)
	{
		for (int i = 0; i < _items.Count; i++)
		{
			if (_items[i] == item)
			{
				return true;
			}
		}
		return false;
	}

	internal TextGlyph TextEditorState
	{
		get
		{
			return _textGlyph;
		}
		set
		{
			_textGlyph = value;
		}
	}

	internal DesignStateKind DesignState
	{
		get
		{
			return _designState;
		}
		set
		{
			_designState = value;
		}
	}

	internal ToolBarGlyph PrimaryGlyph
	{
		get
		{
			return _primaryGlyph;
		}
		set
		{
			_primaryGlyph = value;
		}
	}

	internal ToggleGroupGlyph SecondaryGlyph
	{
		get
		{
			return _secondaryGlyph;
		}
		set
		{
			_secondaryGlyph = value;
		}
	}

	internal RibbonQatGlyph GroupGlyph
	{
		get
		{
			return _groupGlyph;
		}
		set
		{
			_groupGlyph = value;
		}
	}

	internal RibbonConfigToolBarGlyph ToolBarGlyph
	{
		get
		{
			return _toolBarGlyph;
		}
		set
		{
			_toolBarGlyph = value;
		}
	}

	internal TopToolBarGlyph PaneGlyph
	{
		get
		{
			return _paneGlyph;
		}
		set
		{
			_paneGlyph = value;
		}
	}

	internal RibbonBottomToolBarGlyph ContainerGlyph
	{
		get
		{
			return _containerGlyph;
		}
		set
		{
			_containerGlyph = value;
		}
	}

	internal StatusPaneGlyph ExtraGlyph
	{
		get
		{
			return _extraGlyph;
		}
		set
		{
			_extraGlyph = value;
		}
	}

	internal bool IsRefreshPending
	{
		get
		{
			return _refreshPending;
		}
		set
		{
			_refreshPending = value;
		}
	}

	/// <summary>
	/// Container selections are kept; any other selection is cleared.
	/// </summary>
	internal void ClearUnlessContainer()
	{
		if (_selectedItem is RibbonToggleGroup || _selectedItem is RibbonToolBar || _selectedItem is RibbonQat || _selectedItem is RibbonConfigToolBar
			|| _selectedItem is RibbonTopToolBar || _selectedItem is RibbonBottomToolBar || _selectedItem is C1StatusBar)
			return;

		ClearSelection();
	}
	/// <summary>
	/// Resets the selection and design state and lets each existing glyph refresh from the new
	/// state. It then marks a refresh pending so the next quiet timer tick applies the result.
	/// </summary>
	internal void ClearSelection()
	{
		_selectedItem = null;
		_designState = DesignStateKind.None;
		
		if (_secondaryGlyph != null)
			_secondaryGlyph.RefreshGroup();

		if (_primaryGlyph != null)
			_primaryGlyph.RefreshToolBar();

		if (_groupGlyph != null)
			_groupGlyph.ResolveQat();

		if (_toolBarGlyph != null)
			_toolBarGlyph.ResolveConfigToolBar();

		if (_paneGlyph != null)
			_paneGlyph.RefreshTopToolBar();

		if (_containerGlyph != null)
			_containerGlyph.ResolveBottomToolBar();

		if (_extraGlyph != null)
			_extraGlyph.RefreshPaneState();

		_refreshPending = true;
	}

	#endregion

	#region timer / drop downs

	/// <summary>
	/// Ticks every 100 ms; OnTimerTick does the deferred work.
	/// </summary>
	internal void StartTimer()
	{
		_timer = new System.Windows.Forms.Timer();

		_timer.Tick += new System.EventHandler(this.OnTimerTick);
		_timer.Interval = 100;	// 1/10 sec

		_timer.Enabled = true;
	}

	/// <summary>
	/// The _timerStopped flag turns a second call into a no-op, so the timer is disposed once;
	/// ticks already queued return early on the same flag.
	/// </summary>
	internal void StopTimer()
	{
		if (!_timerStopped)
		{
			_timerStopped = true;
			_timer.Dispose();
			_timer = null;
		}
	}

	private void OnTimerTick(object sender, EventArgs e)
	{
		// Nothing runs while stopped, while suspended or while the in-place editor is visible, so
		// glyphs and drop downs stay as they are during in-place editing.
		if (_timerStopped || _isSuspended || _floatie.InplaceFormVisible)
			return;

		// Hide the drop down when the application is not in the foreground.
		if (_dropDownShown && !ForegroundProcessChecker.IsForegroundProcess)
		{
			HideDropDown();
			return;
		}

		// Apply pending changes 300 ms after the last activity.
		if (DateTime.UtcNow.Ticks > _lastActivityTicks + 3000000L && ForegroundProcessChecker.IsForegroundProcess)
		{
			// DateTime ticks are 100 ns, so 3,000,000 ticks is 300 ms. With activity at time T,
			// the ticks at T+100 and T+200 ms do nothing, and the first tick after T+300 ms
			// applies. Glyph state is applied before the drop-down change.
			if (_refreshPending)
			{
				_refreshPending = false;

				if (_secondaryGlyph != null)
					_secondaryGlyph.ApplyGroup();

				if (_primaryGlyph != null)
					_primaryGlyph.ApplyToolBar();

				if (_groupGlyph != null)
					_groupGlyph.ApplyQat();

				if (_toolBarGlyph != null)
					_toolBarGlyph.ApplyConfigToolBar();

				if (_paneGlyph != null)
					_paneGlyph.ApplyTopToolBar();

				if (_containerGlyph != null)
					_containerGlyph.ApplyBottomToolBar();

				if (_extraGlyph != null)
					_extraGlyph.ApplyPaneState();
			}

			// Runs on every quiet foreground tick, even when no glyph refresh is pending.
			ApplyDropDownChange();
		}
	}

	/// <summary>
	/// Each call restarts the 300 ms quiet period and requests a glyph refresh.
	/// </summary>
	internal void MarkActivity()
	{
		_lastActivityTicks = DateTime.UtcNow.Ticks;
		_refreshPending = true;
	}

	internal bool IsActive
	{
		get
		{
			return _isActive;
		}
		set
		{
			_isActive = value;
		}
	}
	internal bool IsSuspended
	{
		get
		{
			return _isSuspended;
		}
		set
		{
			_isSuspended = value;
		}
	}

	// True while a drop down is shown.
	internal bool IsDropDownShown
	{
		get
		{
			return _dropDownShown;
		}
	}

	/// <summary>
	/// Records the wanted drop down without opening it; the switch happens on a later quiet tick.
	/// The current drop down is remembered for closing only if it is actually open. Example: A is
	/// open, B is set (previous = A), then C is set before a tick; B is not open, so previous stays
	/// A, and the tick closes A and opens C.
	/// </summary>
	internal void SetActiveDropDown(XRibbonDropDownBase dropDown)
	{
		if (dropDown != _dropDown)
		{
			_lastActivityTicks = DateTime.UtcNow.Ticks;

			if (_dropDown != null && _dropDown.IsDroppedDown)
				_previousDropDown = _dropDown;

			_dropDown = dropDown;
			_dropDownChanged = true;
		}
	}

	/// <summary>
	/// Closes the previous drop down before opening the new one; a null new drop down only closes.
	/// </summary>
	internal void ApplyDropDownChange()
	{
		if (_dropDownChanged)
		{
			_dropDownChanged = false;

			if (_previousDropDown != null)
			{
				_previousDropDown.IsDroppedDown = false;
				_previousDropDown = null;
				_dropDownShown = false;
			}

			if (_dropDown != null)
			{
				_dropDown.IsDroppedDown = true;
				_dropDownShown = true;
			}
		}
	}
	
	/// <summary>
	/// A pending change is undone first: the still-open previous drop down becomes current so that
	/// it is the one closed, and the not-yet-opened target is forgotten.
	/// </summary>
	private void HideDropDown()
	{
		if (_dropDownChanged)
		{
			_dropDown = _previousDropDown;
			_dropDownChanged = false;
			_previousDropDown = null;
		}

		if (_dropDown != null)
		{
			_dropDown.IsDroppedDown = false;
			_dropDown = null;
		}

		_dropDownShown = false;
	}
	#endregion
	#region hit testing

	internal IRibbonControl RibbonControl
	{
		get
		{
			return _ribbonControl;
		}
	}

	internal IFloatieController RibbonHost
	{
		get
		{
			return _floatie;
		}
	}

	internal XView DesignView
	{
		get
		{
			return _view;
		}
	}

	static internal bool IsEnabled
	{
		get
		{
			return s_enabled;
		}
		set
		{
			s_enabled = value;
		}
	}

	/// <summary>
	/// Offset of the view inside the behavior service's adorner window; adding it turns view-client
	/// coordinates into adorner coordinates.
	/// </summary>
	internal Point AdornerOrigin
	{
		get
		{
			return _bs.ControlToAdornerWindow((Control)_view);
		}
	}
	/// <summary>
	/// Tests against DisplayRectangle, in client coordinates.
	/// </summary>
	internal bool IsCursorInside()
	{
		Point p = ((Control)_view).PointToClient(Cursor.Position);
		return ((Control)_view).DisplayRectangle.Contains(p.X, p.Y);
	}
	/// <summary>
	/// The rect is in view-client coordinates. Subtracting the adorner window's screen origin from
	/// the screen cursor gives adorner coordinates, and subtracting the view's adorner offset gives
	/// client coordinates. Example: cursor (500,300), adorner origin (100,100) and view offset
	/// (20,30) give (380,170).
	/// </summary>
	internal bool IsCursorInRect(Rectangle rect)
	{
		Point p = Cursor.Position;
		Point s = _bs.AdornerWindowToScreen();
		Point loc = _bs.ControlToAdornerWindow((Control)_view);
		
		return rect.Contains(p.X - s.X - loc.X, p.Y - s.Y - loc.Y);
	}
	/// <summary>
	/// Hidden elements never match.
	/// </summary>
	internal bool IsCursorOverElement(Element element)
	{
		if (!element.IsVisible)
			return false;

		Point p = ((Control)_view).PointToClient(Cursor.Position);
		return _view.GetBounds(element).Contains(p);
	}

	internal bool IsCursorOverLabel(XRibbonElement element)
	{
		if (!element.IsVisible)
			return false;

		Point p = ((Control)_view).PointToClient(Cursor.Position);
		return element.GetLabelRect(_view).Contains(p);
	}

	internal bool IsCursorOverText(XRibbonElement element)
	{
		if (!element.IsVisible)
			return false;

		Point p = ((Control)_view).PointToClient(Cursor.Position);
		return element.GetTextRect(_view).Contains(p);
	}

	/// <summary>
	/// Matches only the check-box child of the check button, not the rest of the element.
	/// </summary>
	internal bool IsCursorOverCheckBox(XRibbonElement element)
	{
		if (element is XRibbonCheckBox && element.IsVisible)
		{
			Point p = ((Control)_view).PointToClient(Cursor.Position);
			CheckButtonElement cb = ((XRibbonCheckBox)element).CheckButton;

			if (_view.GetBounds(cb.Children[cb.CheckBoxIndex]).Contains(p))
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// A null drop down, an empty one, or a missing or hidden spot never matches.
	/// </summary>
	internal bool IsCursorOverDropDown(XRibbonDropDownBase dropDown)
	{
		if (dropDown != null && !dropDown.DropDownIsEmpty)
		{
			Element spot = dropDown.GetDropDownSpot();

			if (spot != null && spot.Visible)
			{
				Point p = ((Control)_view).PointToClient(Cursor.Position);

				if (_view.GetBounds(spot).Contains(p))
					return true;
			}
		}
		return false;
	}

	internal bool IsCursorOverContextualGroup(XRibbonContextualTabGroup group)
	{
		if (group.IsVisible && group.TextElement.Visible)
		{
			Point p = ((Control)_view).PointToClient(Cursor.Position);
			return _view.GetBounds(group.TextElement).Contains(p);
		}

		return false;
	}

	internal bool IsCursorOverTab(XRibbonTab tab)
	{
		if (tab.IsVisible && tab.TextElement.Visible)
		{
			Point p = ((Control)_view).PointToClient(Cursor.Position);
			return _view.GetBounds(tab.TextElement).Contains(p);
		}

		return false;
	}

	internal bool IsCursorOverGroupLabel(XRibbonGroup group)
	{
		if (group.IsVisible)
		{
			Point p = ((Control)_view).PointToClient(Cursor.Position);
			return _view.GetBounds(group.LabelElement).Contains(p);
		}

		return false;
	}
	/// <summary>
	/// Glyph bounds are in adorner coordinates, so the cursor is moved from view-client into
	/// adorner space before the test; zero-size glyphs never match.
	/// </summary>
	internal bool IsCursorOverGlyph(Glyph glyph)
	{
		if (glyph != null)
		{
			Rectangle r = glyph.Bounds;

			if (r.Width > 0 && r.Height > 0)
			{
				Point p = ((Control)_view).PointToClient(Cursor.Position);
				p.Offset(_bs.ControlToAdornerWindow((Control)_view));

				return r.Contains(p);
			}
		}
		return false;
	}

	/// <summary>
	/// A null glyph counts as Rectangle.Empty. The cursor position is computed only when at least
	/// one glyph has a positive size, and an empty rectangle contains no point, so absent glyphs
	/// cannot match.
	/// </summary>
	internal bool IsCursorOverAnyGlyph()
	{
		Rectangle ee = _primaryGlyph != null ? _primaryGlyph.Bounds : Rectangle.Empty;
		Rectangle ff = _secondaryGlyph != null ? _secondaryGlyph.Bounds : Rectangle.Empty;
		Rectangle gg = _groupGlyph != null ? _groupGlyph.Bounds : Rectangle.Empty;
		Rectangle hh = _toolBarGlyph != null ? _toolBarGlyph.Bounds : Rectangle.Empty;
		Rectangle ii = _paneGlyph != null ? _paneGlyph.Bounds : Rectangle.Empty;
		Rectangle jj = _containerGlyph != null ? _containerGlyph.Bounds : Rectangle.Empty;
		Rectangle kk = _extraGlyph != null ? _extraGlyph.Bounds : Rectangle.Empty;

		if (ee.Width > 0 && ee.Height > 0 ||
			ff.Width > 0 && ff.Height > 0 ||
			gg.Width > 0 && gg.Height > 0 ||
			hh.Width > 0 && hh.Height > 0 ||
			ii.Width > 0 && ii.Height > 0 ||
			jj.Width > 0 && jj.Height > 0 ||
			kk.Width > 0 && kk.Height > 0)
		{
			Point pt = ((Control)_view).PointToClient(Cursor.Position);
			pt.Offset(_bs.ControlToAdornerWindow((Control)_view));

			return ee.Contains(pt) ||
				ff.Contains(pt) ||
				gg.Contains(pt) ||
				hh.Contains(pt) ||
				ii.Contains(pt) ||
				jj.Contains(pt) ||
				kk.Contains(pt);
		}

		return false;
	}

	// (+) Glyph rect computing.

	internal Rectangle GetToolBarGrip(RibbonToolBar toolBar, bool toAdorner)
	{
		// The grip is a 15x15 square placed 2 px left of and 5 px above the element's top-left
		// corner: an element at (100,40) gives (98,35,15,15). toAdorner shifts the result into
		// adorner-window coordinates.
		Rectangle r = _view.GetBounds(toolBar.XRibbonElement);
		r = new Rectangle(r.X - 2, r.Y - 5, 15, 15);

		if (toAdorner)
			r.Offset(_bs.ControlToAdornerWindow((Control)_view));

		return r;
	}

	/// <summary>
	/// Uses a 7 px upward shift. When the group is the first item of a toolbar-like owner, the grip
	/// moves 17 px right (3 px space plus 14 px glyph width). Example: an element at (100,40) gives
	/// (115,33,15,15).
	/// </summary>
	internal Rectangle GetToggleGroupGrip(RibbonToggleGroup group, bool toAdorner)
	{
		Rectangle r = _view.GetBounds(group.XRibbonElement);
		r = new Rectangle(r.X - 2, r.Y - 7, 15, 15);

		IRibbonItem owner = ((IRibbonItem)group).Owner;

		if (owner is RibbonToolBar || owner is RibbonQat ||
			owner is RibbonConfigToolBar || owner is RibbonTopToolBar || owner is RibbonBottomToolBar)
		{
			if (((RibbonItemContainer)owner).Items.IndexOfRef(group) == 0)
				r.X += 3 + 14 /* space + glyph width*/;
		}

		if (toAdorner)
			r.Offset(_bs.ControlToAdornerWindow((Control)_view));

		return r;
	}

	internal Rectangle GetQatGrip(RibbonQat qat, bool toAdorner)
	{
		Rectangle r = _view.GetBounds(qat.XRibbonElement);
		r = new Rectangle(r.X - 2, r.Y - 5, 15, 15);

		if (toAdorner)
			r.Offset(_bs.ControlToAdornerWindow((Control)_view));

		return r;
	}

	internal Rectangle GetConfigToolBarGrip(RibbonConfigToolBar toolBar, bool toAdorner)
	{
		Rectangle r = _view.GetBounds(toolBar.XRibbonElement);
		r = new Rectangle(r.X - 2, r.Y - 7, 15, 15);

		if (toAdorner)
			r.Offset(_bs.ControlToAdornerWindow((Control)_view));

		return r;
	}

	internal Rectangle GetTopToolBarGrip(RibbonTopToolBar toolBar, bool toAdorner)
	{
		Rectangle r = _view.GetBounds(toolBar.XRibbonElement);
		r = new Rectangle(r.X - 2, r.Y - 7, 15, 15);

		if (toAdorner)
			r.Offset(_bs.ControlToAdornerWindow((Control)_view));

		return r;
	}

	internal Rectangle GetBottomToolBarGrip(RibbonBottomToolBar toolBar, bool toAdorner)
	{
		Rectangle r = _view.GetBounds(toolBar.XRibbonElement);
		r = new Rectangle(r.X - 2, r.Y - 7, 15, 15);

		if (toAdorner)
			r.Offset(_bs.ControlToAdornerWindow((Control)_view));

		return r;
	}

	/// <summary>
	/// Casts the view to C1StatusBar, so it works only for status bar views; it picks the left or
	/// right pane area and uses the 5 px upward shift.
	/// </summary>
	internal Rectangle GetStatusBarPaneGrip(bool rightPane, bool toAdorner)
	{
		XStatusBar q = ((C1StatusBar)_view).XStatusBar;
		Rectangle r = _view.GetBounds(!rightPane ? q.LeftPaneArea : q.RightPaneArea);
		r = new Rectangle(r.X - 2, r.Y - 5, 15, 15);

		if (toAdorner)
			r.Offset(_bs.ControlToAdornerWindow((Control)_view));

		return r;
	}

	// (-)Glyph rect computing.

	#endregion

	#region component change notifications

	internal PropertyDescriptor FindProperty(Component component, string name)
	{
		// Case-sensitive lookup; returns null when no such property exists.
		return TypeDescriptor.GetProperties(component).Find(name, false);
	}

	// 1. Notifies property change started.
	// 2. Returns a value indicating if property value can be changed at the context of its component.
	internal bool NotifyChanging(Component component, PropertyDescriptor property)
	{
		try
		{
			_cc.OnComponentChanging(component, property);
			return true;
		}
		catch (InvalidOperationException ex)
		{
			// Only InvalidOperationException is caught and shown through the floatie; other
			// exceptions propagate to the caller.
			_floatie.ShowError(ex);
			return false;
		}
	}

	// Fires OnComponentChanging for the designed control.
	// Returns false to indicate the error.
	internal bool NotifyChangingByName(string name)
	{
		// A null name means there is nothing to announce, which counts as success.
		if (name == null)
			return true;

		// If the name is not found, p is null and the change is announced for the whole component.
		PropertyDescriptor p = TypeDescriptor.GetProperties(_view).Find(name, false);

		return NotifyChanging((Component)_view, p);
	}

	internal void NotifyChanged(Component component, PropertyDescriptor property)
	{
		// Old and new values are passed as null; only the component and the member are reported.
		_cc.OnComponentChanged(component, property, null, null);
	}
	internal void NotifyChangedByName(string name)
	{
		// Unlike the changing variant, a null name sends no notification at all.
		if (name != null)
		{
			PropertyDescriptor p = TypeDescriptor.GetProperties(_view).Find(name, false);
			_cc.OnComponentChanged(_view, p, null, null);
		}
	}

	internal bool IsLayoutDirty
	{
		get
		{
			return _layoutDirty;
		}
		set
		{
			_layoutDirty = value;
		}
	}

	#endregion

	#region update text editor text

	internal void SetTextAndInvalidate(string text)
	{
		// Repaints only when the text actually changes; TextEditorState must be set first.
		if (_textGlyph.Text != text)
		{
			_textGlyph.Text = text;
			InvalidateRect(_textGlyph.GetTextBounds());
		}
	}
	#endregion

	#region invalidation

	// Invalidates so that background is adorned as well.
	internal void InvalidateItem(IRibbonItem item)
	{
		// The element is resolved first, so a group shown inside a drop-down pane invalidates its
		// group button. The bounds move to adorner coordinates and grow 3 px on each side: 100x20
		// at (10,10) after the offset becomes 106x26 at (7,7).
		Element el = ResolveElement(item.ThisElement);

		if (el.IsVisible)
		{
			Rectangle r = _view.GetBounds(el);
			r.Offset(_bs.ControlToAdornerWindow((Control)_view));
			r.Inflate(3, 3);
			
			_bs.Invalidate(r);
		}
	}

	/// <summary>
	/// Finds the first reference match in _items, restores the backup at that index and repaints
	/// both the outgoing and the restored item; a null or unknown item changes nothing.
	/// </summary>
	internal void ReplaceItem(IRibbonItem item)
	{
		if (item != null)
		{
			for (int i = 0; i < _items.Count; i++)
			{
				if (_items[i] == item)
				{
					IRibbonItem backup = _itemsBackup[i];
					_items[i] = backup;

					InvalidateItem(item);
					InvalidateItem(backup);

					return;
				}
			}
		}
	}

	#endregion

	#region navigation / item editor

	internal void InvalidateRect(Rectangle rect)
	{
		// Rectangle excludes its right and bottom edges, so each side grows by one pixel:
		// (10,10,20,5) invalidates a 21x6 area.
		rect.Width += 1;
		rect.Height += 1;
		_bs.Invalidate(rect);
	}

	internal Element ResolveElement(Element element)
	{
		// A group rendered inside a drop-down pane owned by a group button maps to that button;
		// any other element maps to itself.
		if (element is XRibbonGroup && element.Parent is XRibbonDropDownPane)
		{
			XRibbonGroupButton dd = ((XRibbonDropDownPane)element.Parent).OwnerDropDown as XRibbonGroupButton;

			if (dd != null)
				return dd;
		}

		return element;
	}

	internal void ClearGroupItems(RibbonGroup group)
	{
		// Each item clears its own collections on the design surface first. This runs before
		// NotifyChanging, so it happens even when the change is then refused.
		foreach (RibbonItem item in group.Items)
		{
			item.ClearCollectionsOnDesignSurface((IRibbonClientDesigner)_floatie);
		}

		PropertyDescriptor pd = TypeDescriptor.GetProperties(group).Find("Items", false);

		if (!NotifyChanging(group, pd))
			return;
		// ClearAndDispose runs between the changing and changed notifications for the Items
		// property.
		group.Items.ClearAndDispose();
		NotifyChanged(group, pd);
	}

	internal void ClearTabGroups(RibbonTab tab)
	{
		// Each group is emptied, with its own notifications, before the tab's Groups collection is
		// cleared.
		foreach (RibbonGroup group in tab.Groups)
		{
			ClearGroupItems(group);
		}

		PropertyDescriptor pd = TypeDescriptor.GetProperties(tab).Find("Groups", false);

		if (!NotifyChanging(tab, pd))
			return;
		tab.Groups.ClearAndDispose();
		NotifyChanged(tab, pd);
	}

	internal void ClearContextualTabs(RibbonContextualTabGroup tabGroup)
	{
		// Cascades through ClearTabGroups and ClearGroupItems, so the change service receives the
		// innermost notifications first.
		foreach (RibbonTab tab in tabGroup.Tabs)
		{
			ClearTabGroups(tab);
		}

		PropertyDescriptor pd = TypeDescriptor.GetProperties(tabGroup).Find("Tabs", false);

		if (!NotifyChanging(tabGroup, pd))
			return;
		tabGroup.Tabs.ClearAndDispose();
		NotifyChanged(tabGroup, pd);
	}
	
	#endregion
}
