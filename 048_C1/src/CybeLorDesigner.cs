/*
 * Designer for the CybeLor control that ties verbs, the smart-tag panel and per-split adorner
 * glyphs to the design host. Initialize creates the verbs and subscribes to the host's
 * LoadComplete and ComponentChanged events. When loading completes, OnHostLoaded fetches the
 * services again and builds one glyph per split. Changes to DataSource or DataView rebuild the
 * glyphs and replace the smart-tag list, and any other change to the control only refreshes the
 * panel. Every edit made outside the property grid ends with NotifyPropBagChanged, so the host
 * records the control as changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using C1.Win.CybeLor;
using C1.Win.CybeLor.Localization;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;

internal class CybeLorDesigner : System.Windows.Forms.Design.ControlDesigner
{
	#region private fields
	private Assembly m_assembly;
	private Control m_control;
			
	private DesignerVerb m_revrtAll, m_genFields, m_editColumns;
	private DesignerVerb m_saveLayout, m_loadLayout;
	
	private DesignerActionListCollection m_actions;

	private IDesignerHost m_host;
	private IComponentChangeService m_changeService;
	private ISelectionService m_selService;
	/// <summary>
	/// These three are internal so the action lists and glyphs can use them. They stay null until
	/// the host provides the services.
	/// </summary>
	internal System.Windows.Forms.Design.Behavior.BehaviorService behaviorService;
	internal DesignerActionUIService actionUIService;
	internal System.Windows.Forms.Design.Behavior.Adorner adorner;
	#endregion

	#region Initialize
	public CybeLorDesigner()
	{
	}

	/// <summary>
	/// Verbs are created first and their state is set at once. Services are fetched afterwards, and
	/// OnHostLoaded fetches them again once the host has finished loading.
	/// </summary>
	public override void Initialize(System.ComponentModel.IComponent component)
	{
		base.Initialize(component);

		m_control = this.Control;

		m_assembly = Assembly.GetAssembly(component.GetType());
		
		m_genFields = new DesignerVerb(DesignStrings.RetrieveFields, new EventHandler(HandleRetrieveFields));
		m_revrtAll = new DesignerVerb(DesignStrings.ClearFields, new EventHandler(HandleClearFields));
		m_editColumns = new DesignerVerb(DesignStrings.Design, new EventHandler(OnShowGridEditor));
		m_saveLayout = new DesignerVerb(DesignStrings.SaveLayout, new EventHandler(OnSaveLayout));
		m_loadLayout = new DesignerVerb(DesignStrings.LoadLayout, new EventHandler(OnLoadLayout));

		Verbs.Add(m_genFields);
		Verbs.Add(m_revrtAll);
		Verbs.Add(m_editColumns);
		Verbs.Add(m_saveLayout);
		Verbs.Add(m_loadLayout);
		Verbs.Add(new DesignerVerb(DesignStrings.AboutCybeLor, new EventHandler(HandleAbout)));

		UpdateVerbState();

		m_host = GetService(typeof(IDesignerHost)) as IDesignerHost;
		m_host.LoadComplete += new EventHandler(OnHostLoaded);

		//add event handler to watch for property value changes
		m_changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
		if(m_changeService != null)
		{
			m_changeService.ComponentChanged +=
				new ComponentChangedEventHandler(OnComponentChanged);
		}

		m_selService = (ISelectionService)GetService(typeof(ISelectionService));

		behaviorService = (System.Windows.Forms.Design.Behavior.BehaviorService)GetService(typeof(System.Windows.Forms.Design.Behavior.BehaviorService));

		actionUIService = (DesignerActionUIService)GetService(typeof(DesignerActionUIService));
	}

	/// <summary>
	/// Unhooks both event subscriptions and removes the adorner, disposing its glyphs, so that no
	/// handler keeps this designer alive.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if(disposing)
		{
			if(m_host != null)
			{
				m_host.LoadComplete -= new EventHandler(OnHostLoaded);
			}

			if(m_changeService != null)
			{
				m_changeService.ComponentChanged -=
					new ComponentChangedEventHandler(OnComponentChanged);
			}

			if(adorner != null && behaviorService != null)
			{
				behaviorService.Adorners.Remove(adorner);
				int glyphSize = adorner.Glyphs.Count;
				for(int i=0; i < glyphSize; i++) // need to dispose of the old ones
				{
					((ListGlyph)adorner.Glyphs[i]).Dispose();
				}
				adorner.Glyphs.Clear(); 
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Removes the ComponentChanged handler before adding it again, so it is attached only once. It
	/// then re-reads the services and builds the glyphs, now that the splits exist.
	/// </summary>
	void OnHostLoaded(object sender, EventArgs e)
	{
		//add event handler to watch for property value changes
		if(m_changeService != null)
		{
			m_changeService.ComponentChanged -=
				new ComponentChangedEventHandler(OnComponentChanged);
		}
		
		m_changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
		if(m_changeService != null)
		{
			m_changeService.ComponentChanged +=
				new ComponentChangedEventHandler(OnComponentChanged);
		}

		m_selService = (ISelectionService)GetService(typeof(ISelectionService));

		behaviorService = (System.Windows.Forms.Design.Behavior.BehaviorService)GetService(typeof(System.Windows.Forms.Design.Behavior.BehaviorService));

		actionUIService = (DesignerActionUIService)GetService(typeof(DesignerActionUIService));

		RebuildGlyphs();
	}

	/// <summary>
	/// Only events for this control matter. A new DataSource or DataView can change the splits and
	/// columns, so the glyphs and the smart-tag list are rebuilt. Any other change only refreshes
	/// the panel.
	/// </summary>
	private void OnComponentChanged(Object sender, ComponentChangedEventArgs e)
	{
		// Rebuild the split glyphs when the DataSource or DataView changes 
		if(e.Component == m_control)
		{
			if(e.Member != null)
			{
				if(e.Member.Name == "DataSource" || e.Member.Name == "DataView")
				{
					RebuildGlyphs();
					actionUIService.HideUI(m_control);
					ActionLists.Clear();
					ActionLists.Add(new C1.Win.CybeLor.Design.CybeLorActionList(this, m_control as CybeLor));
					actionUIService.Refresh(m_control);
				}
				else
					actionUIService.Refresh(m_control);
			}
			else
				actionUIService.Refresh(m_control);
		}
	}

	/// <summary>
	/// Removes and disposes the previous adorner's glyphs, then adds a new adorner with one
	/// ViewGlyph per split; for example, two splits give two glyphs. It does nothing until the
	/// behavior service is available.
	/// </summary>
	internal void RebuildGlyphs()
	{
		if(behaviorService == null) return;
		
		if(adorner != null)
		{
			behaviorService.Adorners.Remove(adorner);
			int glyphSize = adorner.Glyphs.Count;
			for(int i = 0; i < glyphSize; i++) // need to dispose of the old ones
			{
				((ListGlyph)adorner.Glyphs[i]).Dispose();
			}
			adorner.Glyphs.Clear(); 
		}

		adorner = new System.Windows.Forms.Design.Behavior.Adorner();     
		behaviorService.Adorners.Add(adorner);
        
		CybeLor grid = Control as CybeLor;

		for(int i = 0; i < grid.Splits.Count; i++)
		{
			adorner.Glyphs.Add(new ViewGlyph(grid.Splits[i], behaviorService, m_changeService, m_selService, this, adorner));
		}
	}
	#endregion

	#region ActionList
	public override System.ComponentModel.Design.DesignerActionListCollection ActionLists
	{
		get
		{
			if(m_actions == null)
			{
				m_actions = new DesignerActionListCollection();
				m_actions.Add(new C1.Win.CybeLor.Design.CybeLorActionList(this, (CybeLor)Control));
			}
			return m_actions;
		}		
	}
	#endregion

	/// <summary>
	/// Returning true passes mouse input to the control at design time. The current mouse position
	/// is converted to the split under it, and input is passed through only while the cursor is
	/// over that split's visible horizontal scroll bar. Everywhere else the base decision applies.
	/// </summary>
	protected override bool GetHitTest(System.Drawing.Point point)
	{
		System.Drawing.Point p = System.Windows.Forms.Control.MousePosition;
		CybeLor grid = Control as CybeLor;
		p = grid.PointToClient(p);

		int split = grid.SplitContaining(p.X, p.Y);
		if(split > -1)
		{
			Split split1 = grid.Splits[split];
			if(split1.HorizontalScrollBar.Visible)
			{
				p = grid.PointToScreen(p);
				p = split1.HorizontalScrollBar.ScrollBar.PointToClient(p);
				if(split1.HorizontalScrollBar.ScrollBar.ClientRectangle.Contains(p))
					return true;
			}
		}
		return base.GetHitTest(point);
	}

	/// <summary>
	/// Retrieve is enabled only with a DataSource, and Clear only while LayoutState is Modified.
	/// </summary>
	internal void UpdateVerbState()
	{
		CybeLor grid = Control as CybeLor;
		if(grid != null)
		{
			m_genFields.Enabled = grid.DataSource != null;
			m_revrtAll.Enabled = grid.LayoutState == LayoutEnum.Modified;
		}
	}

	/// <summary>
	/// Hides the smart-tag panel so that it does not stay open over the context menu.
	/// </summary>
	protected override void OnContextMenu(int x, int y)
	{
		UpdateVerbState();
		if(actionUIService != null)
			actionUIService.HideUI(m_control);
		base.OnContextMenu(x,y);
	}

    #region public CybeLor Events
	private void OnSaveLayout(Object sender, EventArgs e)
	{
		CybeLor grid = Control as CybeLor;
		if(grid != null)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = DesignStrings.LayoutFiles;
			sfd.RestoreDirectory = true;
			if(sfd.ShowDialog() == DialogResult.OK)
			{
				grid.SaveLayout(sfd.FileName , false);
			}
		}
	}

	/// <summary>
	/// Loading a layout changes the control without going through a property descriptor, so the
	/// change is reported explicitly afterwards.
	/// </summary>
	private void OnLoadLayout(Object sender, EventArgs e)
	{
		CybeLor grid = Control as CybeLor;
		if(grid != null)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = DesignStrings.LayoutFiles;
			ofd.RestoreDirectory = true;
			ofd.ValidateNames = true;
			if(ofd.ShowDialog() == DialogResult.OK)
			{
				grid.LoadLayout(ofd.FileName);
				NotifyPropBagChanged();
			}
		}
	}

	internal void HandleAbout(Object sender, System.EventArgs e)
	{
		C1.Util.Licensing.ProviderInfo.ShowAboutBox(m_control);
	}

	/// <summary>
	/// Regenerates the columns from the data source, refreshes the verb states and reports the
	/// change.
	/// </summary>
	internal void HandleRetrieveFields(Object sender, System.EventArgs e)
	{
		CybeLor grid = Control as CybeLor;
		if(grid != null)
		{
			grid.RebuildColumns(); 
			UpdateVerbState();
			NotifyPropBagChanged();
		}
	}

	internal void HandleClearFields(object sender, EventArgs e)
	{
		CybeLor grid = Control as CybeLor;
		if(grid != null)
		{
			grid.ClearFields(); 
			UpdateVerbState();
			NotifyPropBagChanged();
		}
	}

	/// <summary>
	/// Raises changing and then changed for PropBag with null old and new values. Every
	/// designer-side edit in this document ends here, so the host marks the control as modified.
	/// </summary>
	internal void NotifyPropBagChanged()
	{
		if(m_changeService != null)
		{
			PropertyDescriptor propDesc = TypeDescriptor.GetProperties(typeof(CybeLor))["PropBag"];

			m_changeService.OnComponentChanging(m_control, propDesc);
			m_changeService.OnComponentChanged(m_control, propDesc, null, null);
		}
	}
	
	internal void EditColumns()
	{
		this.OnShowGridEditor(this, new System.EventArgs());
	}

	/// <summary>
	/// Only an OK result from the column editor is reported as a change.
	/// </summary>
	private void OnShowGridEditor(Object sender, System.EventArgs e)
	{
		CybeLor grid = Control as CybeLor;

		if(grid == null)
			return;

		C1.Win.CybeLor.Design.GridColumnEditorForm2 dlg = new C1.Win.CybeLor.Design.GridColumnEditorForm2(grid); 
		DialogResult res = dlg.ShowDialog(); 
		if(res == DialogResult.OK)
		{
			NotifyPropBagChanged();
		}
	}

	#endregion
}
