using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using C1.Framework;
using C1.Win.BrataRel;
using C1.Win.BrataRel.Design;

/// <summary>
/// Designer context. 
/// </summary>
internal class InputPanelDesignContext
{
	private C1.Win.BrataRel.BrataRel _bratarel;
	private BrataRelDesigner _designer;
	private IDesignerHost _host;
	private IComponentChangeService _comSvc;
	private ISelectionService _selSvc;
	private IMenuCommandService _menuSvc;
	private BehaviorService _behSvc;
	private IDesignerSerializationService _dsSvc;
	private IEventBindingService _evtSvc;
	private DesignerActionUIService _dauSvc;
	private InputComponent _inputComponent;
	private List<InputComponent> _inputComponents;
	private bool _isDirty;
	private bool _hasPanel;
	private List<ComponentHitArea> _inputRects;
	private List<ComponentHitArea> _headerRects;
	private List<ComponentHitArea> _layoutRects;
	private int _rectIndex;
	private readonly IDesignerEventService _designerEventService;
	private bool _hasInputComponent;

	/// <summary>
	/// Initializes services.
	/// </summary>
	/// <param name="site"></param>
	private InputPanelDesignContext(ISite site)
	{
		// Every service is looked up here; Create returns null unless most of them are found, so
		// the properties can be used without null checks after a successful Create.
		_host = (IDesignerHost)site.GetService(typeof(IDesignerHost));
		_comSvc = (IComponentChangeService)site.GetService(typeof(IComponentChangeService));
		_selSvc = (ISelectionService)site.GetService(typeof(ISelectionService));
		_menuSvc = (IMenuCommandService)site.GetService(typeof(IMenuCommandService));
		_behSvc = (BehaviorService)site.GetService(typeof(BehaviorService));
		_dsSvc = (IDesignerSerializationService)site.GetService(typeof(IDesignerSerializationService));
		_evtSvc = (IEventBindingService)site.GetService(typeof(IEventBindingService));
		_dauSvc = (DesignerActionUIService)site.GetService(typeof(DesignerActionUIService));			
		_designerEventService = (IDesignerEventService)site.GetService(typeof(IDesignerEventService));

		_inputComponents = new List<InputComponent>();
		_inputRects = new List<ComponentHitArea>();
		_headerRects = new List<ComponentHitArea>();
		_layoutRects = new List<ComponentHitArea>();
	}

	/// <summary>
	/// Returns component and initiates designer services.
	/// </summary>
	/// <param name="bratarel"></param>
	/// <param name="designer"></param>
	/// <returns></returns>
	internal static InputPanelDesignContext Create(C1.Win.BrataRel.BrataRel bratarel, BrataRelDesigner designer)
	{
		// A control with no site is not on a design surface, so no context can be built and null
		// is returned.
		ISite site = ((System.ComponentModel.Component)bratarel).Site;
		if (site != null)
		{
			InputPanelDesignContext context = new InputPanelDesignContext(site);
			// The designer event service is left out of this check, so DesignerEventService may
			// still be null on a context that was returned.
			if (context.ChangeService != null &&
				context.DesignerHost != null &&
				context.SelectionService != null &&
				context.MenuCommandService != null &&
				context.BehaviorService != null &&
				context.SerializationService != null &&
				context.EventBindingService != null &&
				context.DesignerActionUiService != null)
			{
				// The panel and designer are set only once every required service is present, so a
				// context handed out always has both.
				context._bratarel = bratarel;
				context._designer = designer;
				return context;
			}
		}
		return null;
	}

	/// <summary>
	/// Input panel control.
	/// </summary>
	internal C1.Win.BrataRel.BrataRel InputPanel
	{
		get { return _bratarel; }
	}

	/// <summary>
	/// Extended designer.
	/// </summary>
	internal BrataRelDesigner PanelDesigner
	{
		get { return _designer; }
	}

	/// <summary>
	/// IDesignerEventService service.
	/// </summary>
	internal IDesignerEventService DesignerEventService
	{
		get { return _designerEventService; }
	}

	/// <summary>
	/// IDesignerHost service.
	/// </summary>
	internal IDesignerHost DesignerHost
	{
		get { return _host; }
	}

	/// <summary>
	/// IComponentChangeService service.
	/// </summary>
	internal IComponentChangeService ChangeService
	{
		get { return _comSvc; }
	}

	/// <summary>
	/// ISelectionService service.
	/// </summary>
	internal ISelectionService SelectionService
	{
		get { return _selSvc; }
	}

	/// <summary>
	/// IMenuCommandService service.
	/// </summary>
	internal IMenuCommandService MenuCommandService
	{
		get { return _menuSvc; }
	}

	/// <summary>
	/// BehaviorService service.
	/// </summary>
	internal BehaviorService BehaviorService
	{
		get { return _behSvc; }
	}

	/// <summary>
	/// IDesignerSerializationService service.
	/// </summary>
	internal IDesignerSerializationService SerializationService
	{
		get { return _dsSvc; }
	}

	/// <summary>
	/// IEventBindingService service.
	/// </summary>
	internal IEventBindingService EventBindingService
	{
		get { return _evtSvc; }
	}

	/// <summary>
	/// DesignerActionUIService service.
	/// </summary>
	internal DesignerActionUIService DesignerActionUiService
	{
		get { return _dauSvc; }
	}

	/// <summary>
	/// Active input component.
	/// </summary>
	internal InputComponent ActiveComponent
	{
		get { return _inputComponent; }
		set { _inputComponent = value; }
	}

	/// <summary>
	/// Tracked input components.
	/// </summary>
	internal List<InputComponent> Components
	{
		get { return _inputComponents; }
	}

	/// <summary>
	/// Updating flag.
	/// </summary>
	internal bool IsUpdating
	{
		// The backing field names do not match these property names; use the property names.
		get { return _isDirty; }
		set { _isDirty = value; }
	}

	/// <summary>
	/// Refreshing flag.
	/// </summary>
	internal bool IsRefreshing
	{
		get { return _hasPanel; }
		set { _hasPanel = value; }
	}

	/// <summary>
	/// Pending change flag.
	/// </summary>
	internal bool HasPendingChange
	{
		get { return _hasInputComponent; }
		set { _hasInputComponent = value; }
	}

	/// <summary>
	/// Input panel location within adorner window coordinates.
	/// </summary>
	internal Point AdornerOffset
	{
		// This is recomputed on every read, so it follows the panel when it moves or the adorner
		// window scrolls.
		get { return this._behSvc.ControlToAdornerWindow(this._bratarel); }
	}

	/// <summary>
	/// Primary hit areas of InputComponents.
	/// </summary>
	internal List<ComponentHitArea> PrimaryHitAreas
	{
		get { return _inputRects; }
	}

	/// <summary>
	/// Secondary hit areas of InputComponents.
	/// </summary>
	internal List<ComponentHitArea> SecondaryHitAreas
	{
		get { return _headerRects; }
	}

	/// <summary>
	/// Tertiary hit areas of InputComponents.
	/// </summary>
	internal List<ComponentHitArea> TertiaryHitAreas
	{
		get { return _layoutRects; }
	}

	/// <summary>
	/// Pending value.
	/// </summary>
	internal int PendingValue
	{
		get { return _rectIndex; }
		set { _rectIndex = value; }
	}

	/// <summary>
	/// Adds rectangle and it`s component to the list.
	/// </summary>
	/// <param name="rects"></param>
	/// <param name="component"></param>
	/// <param name="rect"></param>
	internal void AddHitArea(List<ComponentHitArea> rects, InputComponent component, Rectangle rect)
	{
		rects.Add(new ComponentHitArea(component, rect));
	}

	/// <summary>
	/// Determines if a point exists in a rects list.
	/// </summary>
	/// <param name="rects"></param>
	/// <param name="point"></param>
	/// <returns></returns>
	internal bool ContainsPoint(List<ComponentHitArea> rects, Point point)
	{
		// The first hit ends the loop; an empty list gives false.
		bool found = false;
		for (int i = 0; i < rects.Count; i++)
		{
			if (rects[i].Contains(point))
			{
				found = true;
				break;
			}
		}
		return found;
	}

	/// <summary>
	/// Determines if a point exists in a rects list and gets associated inputComponent.
	/// </summary>
	/// <param name="rects"></param>
	/// <param name="point"></param>
	/// <param name="inputComponent"></param>
	/// <returns></returns>
	internal bool TryGetComponentAt(List<ComponentHitArea> rects, Point point, ref C1.Win.BrataRel.InputComponent inputComponent)
	{
		// When several areas overlap the point, the one added first wins. inputComponent is left
		// unchanged when there is no hit.
		bool found = false;
		for (int i = 0; i < rects.Count; i++)
		{
			if (rects[i].Contains(point))
			{
				found = true;
				inputComponent = rects[i].Component;
				break;
			}
		}
		return found;
	}

	/// <summary>
	/// Notifies the IComponentChangeService that this component (and specified property) is about to change.
	/// </summary>
	/// <param name="component">Component to notify changing.</param>
	/// <param name="pd">Optional property descriptor.</param>
	/// <returns>True if service notified, false if the change was refused.</returns>
	internal bool TryComponentChanging(System.ComponentModel.Component component, System.ComponentModel.PropertyDescriptor pd)
	{
		try
		{
			// The change service throws InvalidOperationException or CheckoutException when the change
			// is refused, for example a read-only or checked-in file. The message is shown and false returned so
			// callers can drop the edit.
			_comSvc.OnComponentChanging(component, pd);
		}
		catch (InvalidOperationException e)
		{
			_designer.DisplayExceptionMessage(e);
			return false;
		}
		catch (CheckoutException e)
		{
			_designer.DisplayExceptionMessage(e);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Notifies the IComponentChangeService that the specified component has changed.
	/// </summary>
	/// <param name="component">Component to notify changed.</param>
	/// <param name="pd">Optional property descriptor.</param>
	internal void NotifyComponentChanged(System.ComponentModel.Component component, System.ComponentModel.PropertyDescriptor pd)
	{
		// Old and new values are passed as null, so listeners learn only that the property
		// changed, not the values.
		_comSvc.OnComponentChanged(component, pd, null, null);
	}

	internal void InvalidateComponent(InputComponent inputComponent)
	{
		// The bounds are in panel coordinates and are shifted into adorner-window coordinates
		// before invalidating.
		Rectangle r = this.InputPanel.GetBounds(inputComponent.XInputElement);
		Point pt = this.BehaviorService.ControlToAdornerWindow(this.InputPanel);
		r.Offset(pt.X, pt.Y);
		// The margin covers the selection border drawn outside the component. With a zoom that
		// scales 2 to 2, it is 3 + 2 = 5 pixels on each side.
		int borderWidth = 3 + this.InputPanel.Zoom(2);
		r.Inflate(borderWidth, borderWidth);
		this.BehaviorService.Invalidate(r);
	}

	internal bool ContainsComponent(InputComponent component)
	{
		// This compares references, so a different instance that looks equal is not matched.
		bool found = false;
		for (int i = 0; i < _inputComponents.Count; i++)
		{
			if (_inputComponents[i] == component)
			{
				found = true;
				break;
			}
		}

		return found;
	}

	/// <summary>
	/// Determines wether InputComponents are input panel children,
	/// or are hosted in a layout panels and if a specified InputComponent
	/// exists on a _inputComponents list.
	/// </summary>
	/// <param name="component"></param>
	/// <returns></returns>
	internal bool IsComponentHostedInPanel(InputComponent component)
	{
		bool found = false;
		for (int i = 0; i < _inputComponents.Count; i++)
		{
			InputComponent c = _inputComponents[i];
			// Any tracked component outside the panel that is also not in a layout panel makes the
			// whole check false, even when the asked-for component is in the list.
			if (!(c.Parent is C1.Win.BrataRel.BrataRel) && !c.XInputElement.IsHostedInLayoutPanel)
			{
				return false;
			}
			if (c == component)
			{
				found = true;
			}
		}

		return found;
	}

	/// <summary>
	/// Determines if debugging.
	/// </summary>
	/// <returns></returns>
	internal bool CheckDebugMode()
	{
		return IsDebugMode(_host);
	}

	/// <summary>
	/// Determines whether the IDE debugger is active for the given designer host.
	/// </summary>
	/// <param name="host"></param>
	/// <returns></returns>
	internal static bool IsDebugMode(IDesignerHost host)
	{
		// EnvDTE is reached only through reflection, so nothing is referenced at compile time. Any
		// step that cannot be resolved gives false, meaning not debugging.
		ITypeResolutionService typeResolver = host.GetService(typeof(ITypeResolutionService)) as ITypeResolutionService;
		if (typeResolver == null)
		{
			return false;
		}
		Assembly envDte = typeResolver.GetAssembly(new AssemblyName() { Name = "EnvDTE" }, false);
		if (envDte == null)
		{
			return false;
		}
		Type projectItemType = envDte.GetType("EnvDTE.ProjectItem", false, false);
		Type projectType = envDte.GetType("EnvDTE.Project", false, false);
		Type dteType = envDte.GetType("EnvDTE._DTE", false, false);
		// _DTE may resolve as a type with no members; DTE is tried then.
		if (dteType == null || dteType.GetTypeInfo().DeclaredMembers.Count() == 0)
		{
			dteType = envDte.GetType("EnvDTE.DTE", false, false);
		}
		Type debuggerType = envDte.GetType("EnvDTE.Debugger", false, false);
		Type debugModeType = envDte.GetType("EnvDTE.dbgDebugMode", false, false);
		if (projectItemType == null || projectType == null || dteType == null || debuggerType == null || debugModeType == null)
		{
			return false;
		}
		object projectItem = host.GetService(projectItemType);
		if (projectItem == null)
		{
			return false;
		}
		object project = projectItemType.GetMethod("get_ContainingProject").Invoke(projectItem, null);
		object dte = projectType.GetMethod("get_DTE").Invoke(project, null);
		MethodInfo getDebugger = dteType.GetMethod("get_Debugger");
		if (getDebugger == null)
		{
			return false;
		}
		object debugger = getDebugger.Invoke(dte, null);
		object currentMode = debuggerType.GetMethod("get_CurrentMode").Invoke(debugger, null);
		// Every debugger mode except design mode, including break and run, counts as debugging.
		return Enum.GetName(debugModeType, currentMode) != "dbgDesignMode";
	}

	/// <summary>
	/// Hit rectangle and a component it belongs to.
	/// </summary>
	internal class ComponentHitArea
	{
		private InputComponent _component;
		private Rectangle _rectangle;

		internal ComponentHitArea(InputComponent component, Rectangle rect)
		{
			_component = component;
			_rectangle = rect;
		}

		internal InputComponent Component
		{
			get { return _component; }
		}

		internal Rectangle Bounds
		{
			get { return _rectangle; }
		}

		internal bool Contains(Point point)
		{
			return _rectangle.Contains(point);
		}
	}
}
